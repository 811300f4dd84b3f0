/*
 * Gives each window a WindowID, set during Awake, and opens or closes windows by that ID.
 * WindowManager loads the prefab named after the ID under Global.UIRoot and finds open windows by
 * scanning the root's direct children.
 */
using System.Linq;
using UnityEngine;
using com.sytelor;

namespace UIFrameWork;

public enum WindowID
{
    WindowID_Login,
    WindowID_Home,
    WindowID_Ad,
    WindowID_ProductCenter,
    WindowID_ProductCategories
}

public enum WindowType
{
    Normal
}

public abstract class BaseWindow : MonoBehaviour
{
    public WindowID ID;
    public WindowType Type;

    protected void Awake()
    {
        // The ID is set before InitWindowOnAwake, so subclass setup can already read it.
        SetWindowID();
        InitWindowOnAwake();
    }

    protected abstract void SetWindowID();

    protected virtual void InitWindowOnAwake()
    {
    }

    public WindowWidget GetWidget(string name)
    {
        return GameUtility.FindChild(this.transform, name).GetComponent<WindowWidget>();
    }
}

public class WindowManager
{
    public static readonly WindowManager Instance = new WindowManager();

    public void CreatWindow(WindowID id)
    {
        // Opening an ID whose window is already open does nothing.
        if (FindWindow(id) == null)
        {
            // The prefab path is the enum name, so WindowID_Home loads UI/WindowID_Home.
            // Global.UIRoot must be set before this runs.
            Object.Instantiate(Resources.Load<GameObject>("UI/" + id), Global.UIRoot);
        }
    }

    public void CloseWindow(WindowID id)
    {
        BaseWindow window = FindWindow(id);
        if (window != null)
        {
            Object.Destroy(window.gameObject);
        }
    }

    BaseWindow FindWindow(WindowID id)
    {
        // Only direct children of the UI root are checked.
        return Global.UIRoot.children.Select(child => child.GetComponent<BaseWindow>()).FirstOrDefault(window => window != null && window.ID == id);
    }
}
