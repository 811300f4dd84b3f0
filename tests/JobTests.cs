/*
 * Runs the app end to end against a local test server. Each test resets the engine, logs in
 * through the real windows by sending click and select messages, runs frames, and checks the
 * labels or names under a node.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using com.sytelor;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static JobTests()
    {
        // Starts the server on its own port and kills it when the process exits. It then polls the
        // store endpoint until it answers, so no test runs before the server is up.
        Process server = Process.Start("python3", System.AppContext.BaseDirectory + "../../../../stubs/server.py 8766");
        System.AppDomain.CurrentDomain.ProcessExit += delegate { server.Kill(); };
        Configuration.ServerAddress = "http://127.0.0.1:8766/";
        while (ModelInfo.Download("store", "") == null)
        {
        }
    }

    static void Start(string language = "en")
    {
        Engine.Roots.Clear();
        // Clearing the roots and the logout subscribers drops windows left over from the previous
        // test.
        ModelManager.onLogoutEvent = null;
        Lean.LeanLocalization.CurrentLanguage = language;
        new GameObject("UIRoot").AddComponent<WindowRoot>();
        Act();
    }

    static void Act(string name = "UIRoot", string value = null)
    {
        GameObject target = Engine.Find(name);
        // A value makes this a select followed by typing; without a value it is a click.
        target.SendMessage(value == null ? "OnClick" : "OnSelect", true);
        target.GetComponent<UIInput>()?.value = value;
        // Three frames let new windows run Start and Update and let coroutines advance one step
        // per frame.
        Engine.Frame();
        Engine.Frame();
        Engine.Frame();
    }

    static string Names(string parent)
    {
        // A child with a label reports its text; any other child reports its object name.
        return string.Join(",", Engine.Find(parent).transform.children.Select(child => child.GetComponent<UILabel>()?.text ?? child.gameObject.name));
    }

    static void Login(string account, string password)
    {
        // A fresh folder per login keeps saved login data from leaking between tests.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Start();
        Act("Account_Input", account);
        Act("Password_Input", password);
        Act("Keep_Toggle");
        Act("Login_Button");
        // Opens the product center only when Home is showing, so a failed login stays on the login
        // window.
        Engine.Find("ProductCenter_Button")?.SendMessage("OnClick");
        Act();
    }

    [Fact]
    public void StartMapsTheLanguageAndOpensLogin()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Start("fr");
        // French is expected to leave no language saved, while Chinese is expected to be saved as
        // Chinese.
        Assert.Null(LoginInfo.Read().Language);
        Start("zh");
        Assert.Equal("Chinese", LoginInfo.Read().Language);
        Assert.Equal("WindowID_Login", Names("UIRoot"));
    }

    [Fact]
    public void LoginAutoLoginAndAd()
    {
        Login("bob", "wrong");
        Assert.Equal("WindowID_Login,账号或密码错误", Names("UIRoot"));
        Login("bob", "bob123");
        Start();
        Assert.Equal("WindowID_Home", Names("UIRoot"));
        Login("alice", "alice123");
        Global.Splash = new GameObject("Splash");
        Start();
        Assert.Null(Engine.Find("Splash"));
        Act("Skip_Button");
        Assert.Equal("WindowID_Home", Names("UIRoot"));
        // The test expects the next start to show the error alert alongside the login window.
        LoginInfo.Record("alice", "old", true);
        Start();
        Assert.Equal("账号或密码错误,WindowID_Login", Names("UIRoot"));
    }

    [Fact]
    public void ListAndSearch()
    {
        Login("bob", "bob123");
        Act("Search_Input", "sofa");
        Assert.Equal("Leather Sofa,Corner Sofa", Names("Good_WrapContent"));
        Act("Search_Input", "chair");
        Assert.EndsWith(Configuration.Prompts[PromptID.SearchProductNone], Names("UIRoot"));
        Act("Cancel_Button");
        Assert.Equal(4, Names("Good_WrapContent").Split(',').Length);
    }

    [Fact]
    public void Download()
    {
        Login("bob", "bob123");
        Act("Download_Button");
        Assert.EndsWith(Configuration.Prompts[PromptID.ReminderWifi], Names("UIRoot"));
        Act("No_Button");
        // Switching to carrier data makes the download prompt ask about using mobile data instead.
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Act("Download_Button");
        Assert.EndsWith(Configuration.Prompts[PromptID.ReminderWifiNull], Names("UIRoot"));
        Act("Yes_Button");
        Assert.EndsWith("50%", Names("Download_Container"));
        Act();
        Act();
        Assert.Equal(6, Directory.GetFiles(Application.persistentDataPath, "*.png").Length);
        Assert.NotNull(Engine.Find("Download_Button"));
    }

    [Fact]
    public void Favorites()
    {
        Login("alice", "alice123");
        Act("Collect_Button");
        Assert.Equal("Leather Sofa,Oak Table", Names("Good_WrapContent"));
        ModelInfo.Token = null;
        WindowProductCenter.Instance.RefreshFavorite();
        Act("Back_Button");
        Assert.Equal("WindowID_ProductCenter", Names("UIRoot"));
        Assert.Equal(4, Names("Good_WrapContent").Split(',').Length);
    }

    [Fact]
    public void CategoriesBackAndLogout()
    {
        Login("bob", "bob123");
        Act("Series_Button");
        Act("Category_1");
        Assert.Contains(",Sofa,", Names("WindowID_ProductCenter"));
        Assert.Equal("Leather Sofa,Corner Sofa", Names("Good_WrapContent"));
        Act("Back_Button");
        Act("Back_Button");
        Assert.Equal("WindowID_Home", Names("UIRoot"));
        Act("ProductCenter_Button");
        Act("Series_Button");
        // Raising logout directly while the category list is open is expected to leave only the
        // login window.
        ModelManager.Logout();
        Act();
        Assert.Equal("WindowID_Login", Names("UIRoot"));
    }
}
