/*
 * Forwards OnClick messages to OnMouseClick, passing along the clicked widget.
 */
using UnityEngine;

namespace UIFrameWork;

public class WindowWidget : MonoBehaviour
{
    public System.Action<WindowWidget> OnMouseClick;

    void OnClick()
    {
        OnMouseClick?.Invoke(this);
    }
}
