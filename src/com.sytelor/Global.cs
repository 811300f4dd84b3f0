/*
 * Holds app-wide settings and state: prompt texts keyed by PromptID, the server base address, the
 * UI root, the splash object, cached store info, and the login state that Reset clears.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.sytelor;

public enum PromptID
{
    FailureLogin,
    SearchProductNone,
    ReminderWifi,
    ReminderWifiNull,
    Download,
    Cancel,
    Favorites,
    ExitFavorites,
    NoneFavorites,
    ProductCenter,
    Back
}

public static class Configuration
{
    /// <summary>
    /// Request URLs append the path directly to this address, so it must end with a slash.
    /// </summary>
    public static string ServerAddress = "http://127.0.0.1:8765/";

    /// <summary>
    /// Every PromptID value has an entry here, so indexing by any of them does not throw.
    /// </summary>
    public static Dictionary<PromptID, string> Prompts = new Dictionary<PromptID, string>
    {
        { PromptID.FailureLogin, "登录失败" },
        { PromptID.SearchProductNone, "没有找到商品" },
        { PromptID.ReminderWifi, "下载全部？" },
        { PromptID.ReminderWifiNull, "非Wi-Fi，用流量下载？" },
        { PromptID.Download, "下载" },
        { PromptID.Cancel, "取消" },
        { PromptID.Favorites, "我的收藏" },
        { PromptID.ExitFavorites, "退出收藏" },
        { PromptID.NoneFavorites, "没有收藏" },
        { PromptID.ProductCenter, "产品中心" },
        { PromptID.Back, "返回" }
    };
}

public static class Global
{
    public static Transform UIRoot;
    public static bool AutoLogin;
    public static GameObject Splash;
    public static StoreInfoResponseModel Store;
    public static Lean.LeanLocalization LeanLocalization = new Lean.LeanLocalization();

    public static void Reset()
    {
        AutoLogin = false;
        Store = null;
        ModelInfo.Token = null;
    }

    public static void DestorySplash()
    {
        // The null check and the reset make repeated calls harmless.
        if (Splash != null)
        {
            Object.Destroy(Splash);
            Splash = null;
        }
    }
}
