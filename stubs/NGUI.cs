// Stand-in for NGUI: the widgets the app calls, driven by the engine's messages.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

public class UIInput : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue = string.Empty;

    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue != (value ?? string.Empty))
            {
                mValue = value ?? string.Empty;
                EventDelegate.Execute(onChange);
            }
        }
    }

    public void Submit()
    {
    }
}

public class UIToggle : MonoBehaviour
{
    public bool value;

    void OnClick() => value = !value;
}

public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;

    /// <summary>
    /// Jumps straight to the end position, unlike NGUI, whose tween moves there over its duration.
    /// </summary>
    public void Play(bool forward) => transform.localPosition = forward ? to : from;

    public void PlayForward() => Play(true);

    public void PlayReverse() => Play(false);
}

public class UIEventListener : MonoBehaviour
{
    public System.Action<GameObject, bool> onSelect;

    public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();

    void OnSelect(bool selected) => onSelect?.Invoke(gameObject, selected);
}

public class EventDelegate
{
    System.Action mCallback;

    public static void Add(List<EventDelegate> list, System.Action callback) => list.Add(new EventDelegate { mCallback = callback });

    public static void Execute(List<EventDelegate> list) => list.ForEach(del => del.mCallback());
}
