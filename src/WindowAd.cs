/*
 * On Start, the ad window destroys the splash and wires the skip button, which closes this window
 * and opens Home.
 */
using UIFrameWork;
using com.sytelor;

public class WindowAd : BaseWindow
{
    protected override void SetWindowID()
    {
        ID = WindowID.WindowID_Ad;
    }

    void Start()
    {
        Global.DestorySplash();
        GetWidget("Skip_Button").OnMouseClick = OnSkipButtonClick;
    }

    void OnSkipButtonClick(WindowWidget eventObj)
    {
        WindowManager.Instance.CloseWindow(ID);
        WindowManager.Instance.CreatWindow(WindowID.WindowID_Home);
    }
}
