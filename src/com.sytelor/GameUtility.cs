using System.Text.RegularExpressions;
using UnityEngine;

namespace com.sytelor;

public static class GameUtility
{
    public static GameObject FindChild(Transform parent, string name)
    {
        foreach (Transform child in parent.children)
        {
            GameObject found = child.gameObject.name == name ? child.gameObject : FindChild(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static void LabelWarp(UILabel label, string text)
    {
        label.text = Regex.Replace(text, "(.{4})(?=.)", "$1\n");
    }
}

public static class NetworkUtility
{
    public static bool IsCarrierDataNetwork
    {
        get { return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork; }
    }
}
