/*
 * Shows popups under the UI root from one prefab holding a message and Yes and No buttons. A null
 * button name hides that button, and a click destroys the popup before running its action.
 */
using UnityEngine;
using UIFrameWork;

namespace com.sytelor;

public static class PopupsManager
{
    public static void ShowToastShortTime(string message)
    {
        // A toast has no buttons and is destroyed two seconds later.
        Object.Destroy(ShowConfirm(message, null, null, null, null), 2f);
    }

    public static void ShowAlert(string message, string buttonName)
    {
        // Only the Yes button shows, and clicking it just closes the popup.
        ShowConfirm(message, buttonName, null, null, null);
    }

    public static GameObject ShowConfirm(string message, string yesName, string noName, System.Action onYes, System.Action onNo)
    {
        GameObject popup = Object.Instantiate(Resources.Load<GameObject>("UI/Popup"), Global.UIRoot);
        popup.GetComponent<UILabel>().text = message;
        SetButton(popup, "Yes_Button", yesName, onYes);
        SetButton(popup, "No_Button", noName, onNo);
        return popup;
    }

    static void SetButton(GameObject popup, string buttonPath, string buttonName, System.Action action)
    {
        GameObject button = GameUtility.FindChild(popup.transform, buttonPath);
        button.SetActive(buttonName != null);
        button.GetComponent<UILabel>().text = buttonName;
        button.GetComponent<WindowWidget>().OnMouseClick = delegate (WindowWidget eventObj)
        {
            Object.Destroy(popup);
            action?.Invoke();
        };
    }
}
