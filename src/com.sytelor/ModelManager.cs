/*
 * Turns server lists and login into callbacks for the windows. Requests run synchronously, so each
 * callback fires before its method returns, and lists fall back to empty on any failure.
 */
using System;
using System.Collections.Generic;

namespace com.sytelor;

public static class ModelManager
{
    public static Action onLogoutEvent;

    public static void OnLogin(string account, string password, bool keepPassword, Action<KeyValuePair<bool, TokenResponseModel>> callback)
    {
        KeyValuePair<bool, TokenResponseModel> tokenKV = ModelInfo.Request<TokenResponseModel>("login", "&account=" + Uri.EscapeDataString(account) + "&password=" + Uri.EscapeDataString(password));
        if (tokenKV.Key)
        {
            ModelInfo.Token = tokenKV.Value.token;
            LoginInfo.Record(account, password, keepPassword);
        }
        // The callback always gets a model. When nothing came back, it is a fresh one with errcode
        // 0 and no message.
        callback(new KeyValuePair<bool, TokenResponseModel>(tokenKV.Key, tokenKV.Value ?? new TokenResponseModel()));
    }

    public static void GetFilterProducts(string search, GoodsClassItemModel goodsClass, Action<List<GoodsCommonItemModel>> callback)
    {
        // Refetches all goods on each call. An empty search matches every name, and a null class
        // matches every category.
        callback(GetList<GoodsCommonItemModel>("goods").FindAll(goods => goods.goods_name.Contains(search, StringComparison.OrdinalIgnoreCase) && (goodsClass == null || goods.stc_id == goodsClass.stc_id)));
    }

    public static void GetFavoriteProducts(Action<List<GoodsCommonItemModel>> callback)
    {
        callback(GetList<GoodsCommonItemModel>("favorites"));
    }

    public static void GetGoodsClasses(Action<List<GoodsClassItemModel>> callback)
    {
        callback(GetList<GoodsClassItemModel>("goods_classes"));
    }

    public static List<T> GetList<T>(string path)
    {
        KeyValuePair<bool, ListResponseModel<T>> listKV = ModelInfo.Request<ListResponseModel<T>>(path, string.Empty);
        return (listKV.Key ? listKV.Value.data : null) ?? new List<T>();
    }

    public static void Logout()
    {
        // Only raises the event; closing windows is left to its subscribers.
        onLogoutEvent?.Invoke();
    }
}
