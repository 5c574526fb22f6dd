/*
 * Checks ads, cross-promotion and display metrics by driving scenes through Play and reading the
 * lines that the ad, web view and plugin classes print into Engine.Log. Most tests start with
 * Play.Run, store the ad settings in PlayerPrefs before a scene loads, then assert the order or
 * presence of lines filtered by prefix. ClearAndHint and Walls are shared setups. ClearAndHint
 * takes stage 2 to its clear and through the hint page. Walls fires one command on the title for
 * each setting value, then checks that every value left its own trace.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Ads, cross-promotion and device metrics. The settings LoadXml would store are set directly.
public class AdTests
{
    // The key AdManager.cs:249 reads for the onpausead setting.
    const string PauseKey = "onPauseAdmode";

    // st2 past its start line to the clear, then the hint page opened and closed, with the ads set so.
    static void ClearAndHint(string adEnable, string mode)
    {
        // Play.Run with no commands gives a fresh host, so the prefs set below are already in
        // place when st2 loads and its ad setup reads them.
        Play.Run();
        PlayerPrefs.SetString("adEnable", adEnable);
        foreach (string key in new[] { "BannerMode1", "BannerMode2", "BigBannerMode", "IconadMode" }) PlayerPrefs.SetString(key, mode);
        // EnableClearBtn is sent straight to BtnManager, so the clear button comes up without
        // solving the stage; the hint page is then opened and closed, which is what hides and
        // restores the banners.
        Play.Then("load st2", "wait 1.5", "tap WordsClose", "send BtnManager EnableClearBtn", "tap ClearBtn", "wait 0.1", "tap BtnHint", "tap BtnHintClose");
        Assert.Empty(Lines("[exception]"));
    }

    /// <summary>
    /// Keeps the log's order, so Assert.Equal on the result checks both which lines appeared and in
    /// what sequence.
    /// </summary>
    static string[] Lines(string start) { return Engine.Log.Where(l => l.StartsWith(start)).ToArray(); }

    [Fact]
    public void NendAdsShowAtTheClearAndHideAroundTheHintPage()
    {
        ClearAndHint("adon", "nend");
        // The big banner shows at the clear, both footer banners hide when the hint page opens,
        // and on closing only NendAdBanner gets a show line; no footer show line comes before the
        // clear.
        Assert.Equal(new[] { "[ad] nend banner AdNendBigBanner show", "[ad] nend banner NendAdBanner hide",
            "[ad] nend banner NendAdBanner2 hide", "[ad] nend banner NendAdBanner show" }, Lines("[ad]"));
    }

    [Fact]
    public void WebviewAdsOpenTheirPagesWithDeviceAndSize()
    {
        ClearAndHint("adon", "webview");
        // Every footer load shares this prefix; the three expected are the first footer, the
        // second footer (its page name ends in 2), then the first footer again.
        const string page = "[webview] webViewObjectBanner load-with-data http://ads.example/monoqloalice/footer";
        Assert.Equal(new[] { page + ".php?aid=YOUR_AID&os=android&device=Mobile", page + "2.php?aid=YOUR_AID&os=android&device=Mobile",
            page + ".php?aid=YOUR_AID&os=android&device=Mobile" }, Lines(page));
        Assert.True(Play.Printed("[webview] webViewObjectIcon load http://ads.example/monoqloalice/icon.php?os=android&aid=YOUR_AID&device=Mobile&iconsize=50"));
        // The two footer banners show themselves; the big banner waits for the clear; the hint page hides them and brings them back.
        Assert.Equal(new[] { "true", "true", "true", "false", "false", "true" }, Lines("[webview] webViewObjectBanner visible").Select(l => l.Split(' ')[3]));
        Assert.True(Play.Printed("[webview] webViewObjectIcon visible true"));
    }

    [Fact]
    public void WithAdsOffNoAdShowsAndTheAdButtonsAreHidden()
    {
        ClearAndHint("adoff", "webview");
        // adoff must silence both the SDK lines and the two web view objects, even though every
        // mode key is set to webview.
        Assert.Empty(Lines("[ad]").Concat(Lines("[webview] webViewObjectBanner")).Concat(Lines("[webview] webViewObjectIcon")));
        Assert.False(Play.Active("AdEscapeIcon") || Play.Active("AdIconFrame") || Play.Active("MoreApp"));
    }

    // On the title with ads on: each mode in turn under the key, then the command; QuestionWall waits hidden.
    static void Walls(string key, string command, params string[] modes)
    {
        Play.Run();
        PlayerPrefs.SetString("adEnable", "adon");
        Play.Then("load Title", "wait 0.1");
        // QuestionWall is switched off first, so its activeSelf afterwards proves that the
        // QuestionWall mode turned it on.
        Engine.FindAny("QuestionWall").SetActive(false);
        foreach (string mode in modes)
        {
            // The key is rewritten before each command, and prefs persist across Then, so anything
            // run later in the same test still sees the last value.
            PlayerPrefs.SetString(key, mode);
            Play.Then(command, "wait 0.1");
        }
        // All five checks come after the loop, so each mode only has to leave its own trace
        // somewhere in the log.
        Assert.True(Play.Printed("[webview] webViewObjectMenu load-with-data http://ads.example/ap_bana/escape_wall_and.php?os=1&aid=YOUR_AID"));
        Assert.True(Play.Printed("[webview] webViewObjectMenu visible true"));
        Assert.True(Play.Active("QuestionWall"));
        Assert.True(Play.Printed("[android] com.amoad.amoadsdk.unity.WallPlugin showWall"));
        Assert.True(Play.Printed("[android] com.app.supp.shinrun.AdcropsCustomizeDemoActivity adcrops"));
    }

    [Fact]
    public void MoreAppFollowsWallModeAndStoreAppOpensItsUrl()
    {
        Walls("WallMode", "tap MoreApp", "EscapeWall", "QuestionWall", "appp", "adcrops");
        Play.Then("tap StoreApp");
        Assert.True(Play.Printed("[url] http://bit.ly/1k6V9r7"));
    }

    [Fact]
    public void ResumeShowsTheOnPauseAdOfTheSettings()
    {
        // Exactly one imobile show line is expected from the seven modes, and the good mode prints
        // nothing while on the title.
        Walls(PauseKey, "send Ad OnApplicationPause false", "imobile", "EscapeWall", "QuestionWall", "appp", "adcrops", "good");
        Assert.Single(Lines("[ad] i-mobile show"));
        const string goodad = "[android] jp.actkey.goodad.goodadunity goodadon";
        Assert.False(Play.Printed(goodad));
        // The pref still holds good, the last mode set, so the same pause sent on st2 must now
        // print the goodad line.
        Play.Then("load st2", "wait 0.1", "send Ad OnApplicationPause false");
        Assert.True(Play.Printed(goodad));
    }

    [Fact]
    public void CrossPromotionOpensOverAdPackegeBgAndATapClosesIt()
    {
        Play.Run("load Title", "wait 0.5");
        // With neither actadrate nor actadPackage stored, the title never touches the AdView web
        // view.
        Assert.Empty(Lines("[webview] webViewObjectAdView"));
        PlayerPrefs.SetInt("actadrate", 10);
        PlayerPrefs.SetString("actadPackage", "com.example.escapegame2");
        Play.Then("load Title", "wait 0.5");
        // The package is checked first; InstallCheckPlugin answers false here, so the promotion
        // goes ahead.
        Assert.True(Play.Printed("[android] InstallCheckPlugin isInstalled com.example.escapegame2 -> false"));
        Assert.True(Play.Printed("[webview] webViewObjectAdView load-with-data http://ads.example/app/adview.php?os=android&aid=10130&version=102"));
        Assert.True(Play.Printed("[webview] webViewObjectAdView visible true"));
        Assert.Equal(new Vector3(320, 480, -300), Engine.FindAny("AdPackegeBg").transform.localPosition);
        // A tap right after the page opens is ignored; only after two more seconds does a tap hide
        // it and move the backdrop out to x 1500.
        Play.Then("tap AdView");
        Assert.False(Play.Printed("[webview] webViewObjectAdView visible false"));
        Play.Then("wait 2", "tap AdView");
        Assert.True(Play.Printed("[webview] webViewObjectAdView visible false"));
        Assert.Equal(new Vector3(1500, 480, -300), Engine.FindAny("AdPackegeBg").transform.position);
    }

    /// <summary>
    /// The four values the first run is expected to store.
    /// </summary>
    static void AssertDisplayMetrics()
    {
        Assert.Equal(320, PlayerPrefs.GetInt("Dpi"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("DpiRatio"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("WebDpiRatio"));
        Assert.Equal("Mobile", PlayerPrefs.GetString("Device"));
    }

    [Fact]
    public void FirstRunStoresTheDisplayMetrics()
    {
        Play.Run("load StageSelect");
        AssertDisplayMetrics();
        // No scene in the sources places AdGetDisp: it is put on an object here.
        Play.Run();
        // The metrics are expected to be stored as soon as the component is added, with no command
        // in between.
        new GameObject("AdGetDisp").AddComponent<AdGetDisp>();
        AssertDisplayMetrics();
        // Only on the first run: a stored Dpi is kept and nothing is read again.
        Play.Run();
        // With Dpi already stored, StageSelect must skip the whole read, so DpiRatio stays absent.
        PlayerPrefs.SetInt("Dpi", 160);
        Play.Then("load StageSelect");
        Assert.False(PlayerPrefs.HasKey("DpiRatio"));
    }
}
