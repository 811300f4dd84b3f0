/*
 * Helpers for a recursive name search, fixed-width label wrapping and a carrier-network check.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace com.sytelor;

public static class GameUtility
{
    public static GameObject FindChild(Transform parent, string name)
    {
        // Searches depth-first, so a child's whole subtree is checked before its next sibling.
        // Returns null when no descendant matches.
        return parent.children.Select(child => child.gameObject.name == name ? child.gameObject : FindChild(child, name)).FirstOrDefault(found => found != null);
    }

    public static void LabelWarp(UILabel label, string text)
    {
        // For example, "abcdefghij" becomes "abcd\nefgh\nij". The lookahead adds no newline after
        // the last group, and existing newlines restart the count because . does not match them.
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
