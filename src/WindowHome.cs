/*
 * Home window with two buttons. Product Center closes Home and opens the product center window.
 * Logout closes Home, then raises ModelManager's logout event.
 */
using UIFrameWork;
using com.sytelor;

public class WindowHome : BaseWindow
{
    protected override void SetWindowID()
    {
        ID = WindowID.WindowID_Home;
    }

    void Start()
    {
        GetWidget("ProductCenter_Button").OnMouseClick = OnProductCenterButtonClick;
        GetWidget("Logout_Button").OnMouseClick = OnLogoutButtonClick;
    }

    void OnProductCenterButtonClick(WindowWidget eventObj)
    {
        WindowManager.Instance.CloseWindow(ID);
        WindowManager.Instance.CreatWindow(WindowID.WindowID_ProductCenter);
    }

    void OnLogoutButtonClick(WindowWidget eventObj)
    {
        WindowManager.Instance.CloseWindow(ID);
        ModelManager.Logout();
    }
}
