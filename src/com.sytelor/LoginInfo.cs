/*
 * Persists the last account, the keep-password choice and the language as JSON in the persistent
 * data folder. Every call reads the file afresh, and a missing file gives empty defaults.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace com.sytelor;

public class LoginInfo
{
    public string Account;
    public string Password;
    public bool KeepPassword;
    public string Language;

    static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "LoginInfo.json"); }
    }

    public static LoginInfo Read()
    {
        return File.Exists(FilePath) ? JsonConvert.DeserializeObject<LoginInfo>(File.ReadAllText(FilePath)) : new LoginInfo();
    }

    public static bool CanAutoLogin()
    {
        return Read().KeepPassword;
    }

    public static void Record(string account, string password, bool keepPassword)
    {
        // Reading first keeps the stored language while the login fields change.
        LoginInfo info = Read();
        info.Account = account;
        // The password is kept only when keepPassword is true; otherwise it is written as null.
        info.Password = keepPassword ? password : null;
        info.KeepPassword = keepPassword;
        info.Write();
    }

    public static void RecordLanguage()
    {
        LoginInfo info = Read();
        info.Language = Lean.LeanLocalization.CurrentLanguage;
        info.Write();
    }

    void Write()
    {
        File.WriteAllText(FilePath, JsonConvert.SerializeObject(this));
    }
}
