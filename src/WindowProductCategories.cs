/*
 * Lists product categories. On Start it fetches them, builds one item per category under this
 * window and hooks each item to the product center. It also closes itself when ModelManager raises
 * logout.
 */
using System.Collections.Generic;
using UnityEngine;
using UIFrameWork;
using com.sytelor;

public class WindowProductCategories : BaseWindow
{
    public static WindowProductCategories Instance;

    protected override void SetWindowID()
    {
        ID = WindowID.WindowID_ProductCategories;
    }

    void Start()
    {
        Instance = this;
        ModelManager.onLogoutEvent += OnCloseWindow;
        ModelManager.GetGoodsClasses(delegate (List<GoodsClassItemModel> goodsClasses)
        {
            GameObject prefab = Resources.Load<GameObject>("UI/CategoryItem");
            foreach (GoodsClassItemModel goodsClass in goodsClasses)
            {
                GameObject item = Instantiate(prefab, transform);
                // Item names follow the category ID, so a category with stc_id 1 becomes
                // Category_1.
                item.name = "Category_" + goodsClass.stc_id;
                item.GetComponent<UILabel>().text = goodsClass.stc_name;
                item.GetComponent<WindowWidget>().OnMouseClick = delegate (WindowWidget eventObj)
                {
                    // Each item's handler captures its own goodsClass, because a foreach variable
                    // is fresh on every iteration.
                    SwitchTweeners(false);
                    WindowProductCenter.Instance.CategoryButtonAction(Configuration.Prompts[PromptID.ProductCenter], goodsClass, true);
                };
            }
        });
    }

    public void SwitchTweeners(bool isShow)
    {
        GetComponent<TweenPosition>().Play(isShow);
    }

    public void OnCategoryBackClick()
    {
        WindowProductCenter.Instance.CategoryButtonAction(Configuration.Prompts[PromptID.Back]);
    }

    void OnCloseWindow()
    {
        WindowManager.Instance.CloseWindow(ID);
    }

    void OnDestroy()
    {
        // Unsubscribing stops a later logout from reaching a destroyed window.
        ModelManager.onLogoutEvent -= OnCloseWindow;
    }
}
