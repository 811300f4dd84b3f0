/*
 * Fetches JSON from the server with a blocking HTTP GET, deserializes it into response models and
 * reports success as errcode 0. A failed download becomes a false flag and a null payload rather
 * than an exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace com.sytelor;

public static class ModelInfo
{
    public static string Token;
    static readonly HttpClient Client = new HttpClient();

    public static void GetStoreInfo(Action<KeyValuePair<bool, StoreInfoResponseModel>> callback, bool useCache)
    {
        // The cache is used only when useCache is set and Global.Store is already filled. A fresh
        // request does not store its result there.
        callback(useCache && Global.Store != null ? new KeyValuePair<bool, StoreInfoResponseModel>(true, Global.Store) : Request<StoreInfoResponseModel>("store", string.Empty));
    }

    public static KeyValuePair<bool, T> Request<T>(string path, string query) where T : ResponseModel
    {
        byte[] bytes = Download(path, query);
        T model = bytes == null ? null : JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes));
        // No bytes give false with a null model. A body with a nonzero errcode gives false along
        // with that model.
        return new KeyValuePair<bool, T>(model != null && model.errcode == 0, model);
    }

    public static byte[] Download(string path, string query)
    {
        try
        {
            // The query must begin with &, because the token parameter comes first. A null Token
            // sends an empty token.
            return Client.GetByteArrayAsync(Configuration.ServerAddress + path + "?token=" + Token + query).GetAwaiter().GetResult();
        }
        catch (Exception)
        {
            // Any exception, including one for a non-success HTTP status, yields null.
            return null;
        }
    }
}

public class ResponseModel
{
    public int errcode;
    public string errmsg;
}

public class TokenResponseModel : ResponseModel
{
    public string token;
}

public class StoreInfoResponseModel : ResponseModel
{
    public string poster;

    public bool HasPoster()
    {
        return !string.IsNullOrEmpty(poster);
    }
}

public class ListResponseModel<T> : ResponseModel
{
    public List<T> data;
}

public class GoodsCommonItemModel
{
    public string goods_name;
    public int stc_id;
}

public class GoodsClassItemModel
{
    public int stc_id;
    public string stc_name;
}
