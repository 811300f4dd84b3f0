/*
 * The login button sends the account input, the password input and the first toggle's state to
 * ModelManager.OnLogin. Its callback either swaps this window for Home or shows an alert.
 */
using System.Collections.Generic;
using UIFrameWork;
using com.sytelor;

public class WindowLogin : BaseWindow
{
    protected override void SetWindowID()
    {
        ID = WindowID.WindowID_Login;
    }

    void Start()
    {
        GetWidget("Login_Button").OnMouseClick = OnLoginButtonClick;
    }

    string GetInputValue(string name)
    {
        return GameUtility.FindChild(this.transform, name).GetComponent<UIInput>().value;
    }

    void OnLoginButtonClick(WindowWidget eventObj)
    {
        ModelManager.OnLogin(GetInputValue("Account_Input"), GetInputValue("Password_Input"), GetComponentInChildren<UIToggle>().value, delegate (KeyValuePair<bool, TokenResponseModel> tokenKV)
        {
            if (tokenKV.Key)
            {
                WindowManager.Instance.CloseWindow(ID);
                WindowManager.Instance.CreatWindow(WindowID.WindowID_Home);
            }
            else
            {
                // A failure with no server message, including no response at all, falls back to
                // the FailureLogin prompt.
                PopupsManager.ShowAlert(string.IsNullOrEmpty(tokenKV.Value.errmsg) ? Configuration.Prompts[PromptID.FailureLogin] : tokenKV.Value.errmsg, "知道了");
            }
        });
    }
}
