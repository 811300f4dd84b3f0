/*
 * Drives a product browsing window: it fetches product lists from ModelManager by search text and
 * category, or fetches the favorites list, and hands each list to a MultipleWrapContent that fills
 * item prefabs on demand through InitializeItem. Start wires the widgets, picks the download
 * indicator from AssetManager's progress and loads the first list; search input, category
 * selection and the favorites toggle each refetch and call InsProducts again. _curGoodList keeps
 * the last list fetched outside favorites mode so leaving favorites can restore it without a
 * fetch, while _showGoodList is whatever is currently displayed. The back button's handler and
 * label are swapped between home navigation, favorites exit and category back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UIFrameWork;
using com.sytelor;

public class WindowProductCenter : BaseWindow
{
    /// <summary>
    /// Set in InitWindowOnAwake so code outside this window can reach the live instance.
    /// </summary>
    public static WindowProductCenter Instance;

    WindowWidget _backButton;
    UILabel _backLabel;

    GameObject _downloadContainer;
    WindowWidget _downloadButton;
    UILabel _downloadLabel;

    WindowWidget _collectButton;
    UILabel _titleLabel;
    WindowWidget _categoryButton;
    UIInput _searchInput;
    TweenPosition _searchTween;
    WindowWidget _searchCancelButton;
    GameObject _balckBg;

    MultipleWrapContent _goodsContent;
    [HideInInspector]
    public bool IsFavorite = false;
    [HideInInspector]
    string _curSearchStr = string.Empty;
    /// <summary>
    /// Last list fetched outside favorites mode; CloseCollect redisplays it.
    /// </summary>
    List<GoodsCommonItemModel> _curGoodList;
    /// <summary>
    /// The list currently bound to the wrap content; InitializeItem reads items from it.
    /// </summary>
    List<GoodsCommonItemModel> _showGoodList;
    public List<GoodsCommonItemModel> CurGoodList
    {
        get { return _curGoodList; }
    }
    /// <summary>
    /// Category filter passed to every GetFilterProducts call, where null means no category; it is
    /// updated only when a category fetch returns.
    /// </summary>
    public GoodsClassItemModel _curGoodsClass = null;

    protected override void SetWindowID()
    {
        ID = WindowID.WindowID_ProductCenter;
    }

    protected override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        Instance = this;
        Type = WindowType.Normal;
    }

    void Start()
    {
        // Unsubscribed in OnDestroy; a logout closes this window.
        ModelManager.onLogoutEvent += OnCloseWindow;
        
        InitMainWidgets();
        // At exactly 0 or 1 the download button is shown; any fraction in between shows the
        // percentage label instead, which Update then keeps current.
        if (AssetManager.Instance.Progress == 0f || AssetManager.Instance.Progress == 1f)
        {
            SwitchDownloadIcon(false);
        }
        else
        {
            SwitchDownloadIcon(true);
        }

        ModelManager.GetFilterProducts(_curSearchStr, _curGoodsClass, delegate (List<GoodsCommonItemModel> allproducts)
        {
            // A null or empty result is only logged here; the list is still passed on to
            // InsProducts.
            if (allproducts == null || allproducts.Count < 1)
            {
                Debug.Log("Data loading failed!");
            }

            InsProducts(allproducts, delegate ()
            {
                PopupsManager.ShowToastShortTime(Configuration.Prompts[PromptID.SearchProductNone]);
            });
        });
    }

    /// <summary>
    /// Shows either the download button or the progress label, never both.
    /// </summary>
    void SwitchDownloadIcon(bool isLoading)
    {
        if (isLoading)
        {
            _downloadButton.gameObject.SetActive(false);
            _downloadLabel.gameObject.SetActive(true);
        }
        else
        {
            _downloadButton.gameObject.SetActive(true);
            _downloadLabel.gameObject.SetActive(false);
        }
    }


    void Update()
    {
        // Runs only while the percentage label is visible; once progress reaches 1 the button
        // returns. Example: progress 0.374 gives 37.4, which the int cast truncates to "37%".
        if (_downloadLabel.gameObject.activeSelf)
        {
            if (AssetManager.Instance.Progress == 1f)
            {
                SwitchDownloadIcon(false);
            }
            else
            {
                _downloadLabel.text = (int)(AssetManager.Instance.Progress * 100f) + "%";
            }
        }
    }

    /// <summary>
    /// Finds child widgets by name and attaches handlers; Start calls it before anything else reads
    /// these fields.
    /// </summary>
    void InitMainWidgets()
    {
        _backButton = GetWidget("Back_Button");
        if (_backButton != null)
        {
            _backButton.OnMouseClick = OnBackButtonClick;
        }
        _backLabel = _backButton.GetComponentInChildren<UILabel>();

        _downloadContainer = GameUtility.FindChild(this.transform, "Download_Container");
        // Saved so CategoryButtonAction can move the container onto the collect button's spot and
        // later put it back.
        _downloadPosition = _downloadContainer.transform.localPosition;

        _downloadButton = GetWidget("Download_Button");
        if (_downloadButton != null)
        {
            _downloadButton.OnMouseClick = OnDownloadButtonClick;
            // Both download widgets start hidden; Start then shows one of them.
            _downloadButton.gameObject.SetActive(false);
        }

        _downloadLabel = GameUtility.FindChild(this.transform, "Download_Label").GetComponent<UILabel>();
        if (_downloadLabel != null)
        {
            _downloadLabel.gameObject.SetActive(false);
        }

        _categoryButton = GetWidget("Series_Button");
        if (_categoryButton != null)
        {
            _categoryButton.OnMouseClick = OnCategoryButtonClick;
        }

        _collectButton = GetWidget("Collect_Button");
        if (_collectButton != null)
        {
            _collectButton.OnMouseClick = OnCollectButtonClick;
        }

        _titleLabel = GameUtility.FindChild(this.transform, "Title_Label").GetComponent<UILabel>();

        _searchInput = GameUtility.FindChild(this.transform, "Search_Input").GetComponent<UIInput>();
        if (_searchInput != null)
        {
            // Focus changes drive the search bar slide animation, while text changes trigger a new
            // fetch through OnSearch.
            UIEventListener.Get(_searchInput.gameObject).onSelect = SearchInputSelectStatus;
            EventDelegate.Add(_searchInput.onChange, OnSearch);
        }

        _searchCancelButton = GetWidget("Cancel_Button");
        if (_searchCancelButton != null)
        {
            _searchCancelButton.OnMouseClick = OnSearchCancelButtonClick;
        }

        _searchTween = _searchInput.GetComponentInChildren<TweenPosition>();
        _goodsContent = GameUtility.FindChild(this.transform, "Good_WrapContent").GetComponent<MultipleWrapContent>();
    }

    /// <summary>
    /// The bar only animates when the field is empty: gaining focus slides it out and shows the
    /// cancel button, losing focus slides it back and hides the button. With text present it stays
    /// open.
    /// </summary>
    void SearchInputSelectStatus(GameObject go, bool state)
    {
        if (state == false)
        {
            if (string.IsNullOrEmpty(_searchInput.value))
            {
                _searchTween.PlayReverse();
                _searchCancelButton.gameObject.SetActive(false);
            }
        }
        else
        {
            if (string.IsNullOrEmpty(_searchInput.value))
            {
                _searchTween.PlayForward();
                _searchCancelButton.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Collapses the search bar and empties the field before submitting it.
    /// </summary>
    void OnSearchCancelButtonClick(WindowWidget eventObj)
    {
        _searchTween.PlayReverse();
        _searchCancelButton.gameObject.SetActive(false);
        _searchInput.value = null;
        _searchInput.Submit();
    }

    void OnSearch()
    {
        // A value that is exactly one newline is ignored, so the current list and search text stay
        // as they are.
        if (_searchInput.value.Equals("\n"))
        {
            return;
        }
        _curSearchStr = _searchInput.value;

        // Refetches with the new text and the current category filter.
        ModelManager.GetFilterProducts(_curSearchStr, _curGoodsClass, delegate (List<GoodsCommonItemModel> goodsList)
        {
            InsProducts(goodsList, delegate ()
            {
                PopupsManager.ShowToastShortTime(Configuration.Prompts[PromptID.SearchProductNone]);
            });
        });
    }

    /// <summary>
    /// Binds a list to the wrap content; the callback is handed to InitializeProducts together with
    /// the list.
    /// </summary>
    public void InsProducts(List<GoodsCommonItemModel> goodList, Action callback = null)
    {
        if (!IsFavorite)
        {
            _curGoodList = goodList;
        }
        _showGoodList = goodList;
        // The wrap content indexes downward from 0, so a list of 12 gives indices -12 to 0.
        _goodsContent.minIndex = -goodList.Count;
        _goodsContent.maxIndex = 0;
        _goodsContent.InitializeProducts(goodList, callback);
        _goodsContent.onInitializeItem = InitializeItem;
    }

    void InitializeItem(Transform go, int realIndex)
    {
        // realIndex indexes straight into the shown list, so it must stay within that list's range.
        go.GetComponent<ProductPrefab>().Produt = _showGoodList[realIndex];
    }

    /// <summary>
    /// Picks the prompt by whether a carrier data network is in use; the full download starts only
    /// on confirm, and switching to the label first lets Update show its progress.
    /// </summary>
    void OnDownloadButtonClick(WindowWidget eventObj)
    {
        string message = string.Empty;
        if (NetworkUtility.IsCarrierDataNetwork)
        {
            message = Configuration.Prompts[PromptID.ReminderWifiNull];
        }
        else
        {
            message = Configuration.Prompts[PromptID.ReminderWifi];
        }

        PopupsManager.ShowConfirm(message, Configuration.Prompts[PromptID.Download], Configuration.Prompts[PromptID.Cancel], delegate ()
        {
            SwitchDownloadIcon(true);
            AssetManager.Instance.DownloadAllProductsAndPavings();

        }, null);
    }

#region Favorite
    /// <summary>
    /// Hides the category, download and search controls and points the back button to CloseCollect.
    /// IsFavorite is set before the fetch so the favorites list does not overwrite _curGoodList.
    /// </summary>
    void OnCollectButtonClick(WindowWidget eventObj)
    {
        _titleLabel.text = Configuration.Prompts[PromptID.Favorites];
        _categoryButton.gameObject.SetActive(false);
        _downloadContainer.SetActive(false);
        _searchInput.gameObject.SetActive(false);

        _backButton.OnMouseClick = CloseCollect;
        _backLabel.text = Configuration.Prompts[PromptID.ExitFavorites];

        _collectButton.gameObject.SetActive(false);
        IsFavorite = true;
        ModelManager.GetFavoriteProducts(delegate (List<GoodsCommonItemModel> favorites)
        {
            InsProducts(favorites, delegate ()
            {
                PopupsManager.ShowToastShortTime(Configuration.Prompts[PromptID.NoneFavorites]);
            });

        });
    }

    /// <summary>
    /// Reloads favorites with no empty-list toast; public so callers outside this window can
    /// refresh the view.
    /// </summary>
    public void RefreshFavorite()
    {
        ModelManager.GetFavoriteProducts(delegate (List<GoodsCommonItemModel> favorites)
        {
            InsProducts(favorites);
        });
    }

    /// <summary>
    /// Undoes OnCollectButtonClick and redisplays _curGoodList without a refetch, so the search or
    /// category list shown before favorites comes back.
    /// </summary>
    void CloseCollect(WindowWidget eventObj)
    {
        _titleLabel.text = Configuration.Prompts[PromptID.ProductCenter];
        _categoryButton.gameObject.SetActive(true);
        _downloadContainer.SetActive(true);
        _searchInput.gameObject.SetActive(true);

        InsProducts(_curGoodList, delegate ()
        {
            PopupsManager.ShowToastShortTime(Configuration.Prompts[PromptID.SearchProductNone]);
        });

        _backButton.OnMouseClick = OnBackButtonClick;
        _backLabel.text = Configuration.Prompts[PromptID.Back];


        _collectButton.gameObject.SetActive(true);
        IsFavorite = false;
    }
    #endregion Favorite

    void OnBackButtonClick(WindowWidget eventObj)
    {
        WindowManager.Instance.CloseWindow(WindowID.WindowID_ProductCenter);
        // False here means the categories window was created earlier, so it is closed as well.
        if (!isFirstShowCategories)
        {
            WindowManager.Instance.CloseWindow(WindowID.WindowID_ProductCategories);
        }

        WindowManager.Instance.CreatWindow(WindowID.WindowID_Home);
    }

    /// <summary>
    /// Stays true until the categories window is first created; after that the existing window is
    /// shown again through its tweeners.
    /// </summary>
    private bool isFirstShowCategories = true;
    void OnCategoryButtonClick(WindowWidget eventObj)
    {
        if (isFirstShowCategories)
        {
            WindowManager.Instance.CreatWindow(WindowID.WindowID_ProductCategories);
            isFirstShowCategories = false;
        }
        else
        {
            WindowProductCategories.Instance.SwitchTweeners(true);
        }
    }

    Vector3 _downloadPosition = Vector3.zero;
    /// <summary>
    /// Sets the title from the category, showing the default title when it is null. When
    /// changeBackEvent is true, back goes to OnCategoryBackClick, the collect button is hidden and
    /// the download container moves into its spot. When it is false, home navigation and the saved
    /// position are restored.
    /// </summary>
    public void CategoryButtonAction(string backName, GoodsClassItemModel curGoodsClass = null, bool changeBackEvent = false)
    {
        if (curGoodsClass == null)
        {
            _titleLabel.text = Configuration.Prompts[PromptID.ProductCenter];
        }
        else
        {
            _titleLabel.text = curGoodsClass.stc_name;
        }

        _backLabel.text = backName;
        GameUtility.LabelWarp(_backLabel, backName);

        ModelManager.GetFilterProducts(_curSearchStr, curGoodsClass, delegate (List<GoodsCommonItemModel> products)
        {
            // Stored only when the fetch returns, so later searches use the new category.
            _curGoodsClass = curGoodsClass;
            InsProducts(products, delegate ()
            {
                PopupsManager.ShowToastShortTime(Configuration.Prompts[PromptID.SearchProductNone]);
            });
        });

        if (changeBackEvent)
        {
            _backButton.OnMouseClick = OnCategoryBackClick;
            _collectButton.gameObject.SetActive(false);
            _downloadContainer.transform.localPosition = _collectButton.transform.localPosition;
        }
        else
        {
            _backButton.OnMouseClick = OnBackButtonClick;
            _collectButton.gameObject.SetActive(true);
            _downloadContainer.transform.localPosition = _downloadPosition;
        }
    }

    /// <summary>
    /// Hands back navigation to the categories window.
    /// </summary>
    void OnCategoryBackClick(WindowWidget eventObj)
    {
        WindowProductCategories.Instance.OnCategoryBackClick();
    }

    /// <summary>
    /// Logout handler subscribed in Start.
    /// </summary>
    void OnCloseWindow()
    {
        WindowManager.Instance.CloseWindow(ID);
    }
    void OnDestroy()
    {
        ModelManager.onLogoutEvent -= OnCloseWindow;
    }
}
