/*
 * Bootstraps the UI at launch: a persistent root object records itself as Global.UIRoot, applies
 * the language, and either logs in with saved credentials or loads the login scene. Auto login
 * chains a token request and then a store info request; success opens the ad window when the store
 * has a poster, or the home window otherwise, and a failure at either step falls back to
 * LoadLogin. Logout events also route through GotoLogin, which resets global state before loading
 * the login scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UIFrameWork;
using com.sytelor;

public class WindowRoot : MonoBehaviour
{
    void Start()
    {
        // Kept across scene loads so the logout subscription stays alive.
        DontDestroyOnLoad(this);
        Global.UIRoot = transform;
        ModelManager.onLogoutEvent += GotoLogin;
        SetCurrentLanguage();
        if (LoginInfo.CanAutoLogin())
        {
            Global.AutoLogin = true;
            AutoLogin();
        }
        else
        {
            // The splash is destroyed right after the coroutine starts; LoadLogin checks
            // Global.Splash again before destroying it.
            CoroutineManager.Excute(LoadLogin());

            //loading end , dectroy splash
            if (Global.Splash != null)
            {
                Global.DestorySplash();
            }
        }
    }

    void SetCurrentLanguage()
    {
        // Only "en" and "zh" are mapped; any other code leaves the language and the recorded
        // setting unchanged.
        switch (Lean.LeanLocalization.CurrentLanguage)
        {
            case "en":
                Global.LeanLocalization.SetCurrentLanguage("English");
                LoginInfo.RecordLanguage();
                break;
            case "zh":
                Global.LeanLocalization.SetCurrentLanguage("Chinese");
                LoginInfo.RecordLanguage();
                break;
        }
    }

    void AutoLogin()
    {
        // Reads the saved account, password and keep-password flag; the store request starts only
        // after the token request succeeds.
        ModelManager.OnLogin(LoginInfo.Read().Account, LoginInfo.Read().Password, LoginInfo.Read().KeepPassword, delegate (KeyValuePair<bool, TokenResponseModel> tokenKV)
        {
            if (tokenKV.Key)
            {
                ModelInfo.GetStoreInfo(delegate (KeyValuePair<bool, StoreInfoResponseModel> storeKV)
                {
                    if (storeKV.Key)
                    {
                        Global.Store = storeKV.Value;
                        // With a poster the splash is left in place here; only the home branch
                        // destroys it.
                        if (storeKV.Value.HasPoster())
                        {
                            WindowManager.Instance.CreatWindow(WindowID.WindowID_Ad);
                        }
                        else
                        {
                            WindowManager.Instance.CreatWindow(WindowID.WindowID_Home);
                            Global.DestorySplash();
                        }
                    }
                    else
                    {
                        // Store error text is shown only when a response object exists.
                        if (storeKV.Value != null)
                        {
                            PopupsManager.ShowToastShortTime(storeKV.Value.errmsg);
                        }
                        CoroutineManager.Excute(LoadLogin());
                    }
                }, false);
            }
            else
            {
                // Prefers the server's error text and falls back to the configured login-failure
                // prompt.
                if (!string.IsNullOrEmpty(tokenKV.Value.errmsg))
                {
                    PopupsManager.ShowAlert(tokenKV.Value.errmsg, "知道了");
                }
                else
                {
                    PopupsManager.ShowAlert(Configuration.Prompts[PromptID.FailureLogin], "知道了");
                }
                CoroutineManager.Excute(LoadLogin());
                return;
            }
        });
    }

    void GotoLogin()
    {
        // Clears global state before the login scene loads.
        Global.Reset();
        CoroutineManager.Excute(LoadLogin());
        //loading end, dectroy splash
        if (Global.Splash != null)
        {
            Global.DestorySplash();
        }
    }

    IEnumerator LoadLogin()
    {
        // Loads the scene at build index 3 additively so the scenes already loaded stay, and opens
        // the login window once loading is done.
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(3, LoadSceneMode.Additive);
        yield return asyncOperation;
        if (asyncOperation.isDone)
        {
            WindowManager.Instance.CreatWindow(WindowID.WindowID_Login);

            //loading end, dectroy splash
            if (Global.Splash != null)
            {
                Global.DestorySplash();
            }
        }
    }
}
