/*
 * Points the game's web requests at one shared test server, then checks the requests it receives
 * and the pages and addresses the game opens. Server.Start starts that server on its first call
 * only, redirects both proxy settings to it and empties its request list, so each test that calls
 * it sees only its own requests. The tests load scenes with Play and tap the sharing, support and
 * review buttons. They then compare Server.Received and the [url] and [webview] lines in
 * Engine.Log with what the downloaded settings should produce.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

// The stand-in game server, started once for these tests, and the proxy setting that points the game at it:
// WWW reads http_proxy at each request; LoadXml's XmlReader goes through HttpClient.DefaultProxy, which .NET
// reads from the environment only once per process, so both are set.
static class Server
{
    /// <summary>
    /// Shared by every test in the process; until Start has run, it is null and Received would
    /// fail.
    /// </summary>
    static StandInGameServer server;

    public static void Start()
    {
        // Created once; later calls only re-point the proxies and clear the record, since another
        // test may have pointed the proxies elsewhere.
        if (server == null) server = StandInGameServer.Start(0);
        ProxyTo(server.Port);
        // Received is locked both here and in Received(), so clearing the list and copying it
        // never overlap.
        lock (server.Received) server.Received.Clear();
    }

    public static void ProxyTo(int port)
    {
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
    }

    /// <summary>
    /// Returns a copy, so callers can sort or search it while more requests are recorded.
    /// </summary>
    public static string[] Received() { lock (server.Received) return server.Received.ToArray(); }
}

// Settings download, the posts to the game's servers, sharing and support buttons, the hint page.
public class ServerTests
{
    // The query of the one URL opened that starts with prefix, decoded.
    static string Opened(string prefix)
    {
        // 6 is the length of "[url] "; for the line "[url] p?q=A%20B" with prefix "p?q=", the
        // rest, A%20B, decodes to A B. Single throws unless exactly one such URL was opened.
        return WebUtility.UrlDecode(Engine.Log.Single(l => l.StartsWith("[url] " + prefix)).Substring(6 + prefix.Length));
    }

    [Fact]
    public void TitleStoresTheDownloadedSettingsUnderLoadXmlsKeys()
    {
        Server.Start();
        Play.Run("load Title", "wait 0.5");
        // Every key that LoadXml writes must exist after the title's download.
        string[] keys = { "actadrate", "actadPackage", "bignendrate", "reviewdisp", "adEnable", "BannerMode", "BannerMode1", "BannerMode2",
            "BigBannerMode", "IconadMode", "WallMode", "onPauseAdmode", "ToolPos", "jointwaittime", "lineurl", "reviewurl" };
        Assert.All(keys, key => Assert.True(PlayerPrefs.HasKey(key), key));
        // Seven string settings are joined with spaces and compared in one go, so a single
        // mismatch shows all seven values.
        Assert.Equal("com.example.escapegame2 adon nend EscapeWall imobile http://line.example/app/alice http://store.example/app/alice",
            string.Join(" ", new[] { "actadPackage", "adEnable", "BannerMode2", "WallMode", "onPauseAdmode", "lineurl", "reviewurl" }.Select(PlayerPrefs.GetString)));
        Assert.Equal(1, PlayerPrefs.GetInt("reviewdisp"));
        Assert.Equal(1.5f, PlayerPrefs.GetFloat("jointwaittime"));
        // AdManager reads onpausead under that key: back from a pause, the i-mobile interstitial shows.
        Play.Then("send Ad OnApplicationPause false");
        Assert.True(Play.Printed("[ad] i-mobile show "));
        // A device whose locale writes decimals with a comma reads the server's dotted wait time the same.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Under de-DE a decimal is written 1,5, yet the reload must still store 1.5 from the
        // server's dotted text; the finally restores the culture even when loading throws.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Play.Run("load Title", "wait 0.5"); } finally { CultureInfo.CurrentCulture = culture; }
        Assert.Equal(1.5f, PlayerPrefs.GetFloat("jointwaittime"));
    }

    [Fact]
    public void WithNoServerTheTitleStillComesUp()
    {
        // Starting and stopping a server gives a port with nothing listening, so the download
        // fails.
        StandInGameServer gone = StandInGameServer.Start(0);
        gone.Stop();
        Server.ProxyTo(gone.Port);
        Play.Run("load Title", "wait 0.5");
        // The failure is caught and printed and no setting is stored, yet BtnStart still leads to
        // Op.
        Assert.Contains(Engine.Log, l => l.StartsWith("[exception] LoadXml.LoadingXml: HttpRequestException"));
        Assert.False(PlayerPrefs.HasKey("adEnable"));
        Play.Then("tap BtnStart", "wait 1");
        Assert.Equal("Op", Application.loadedLevelName);
    }

    [Fact]
    public void TitleStageEndingAndHintPostsReachTheServerWithTheirFields()
    {
        Server.Start();
        Play.Run();
        // A fixed myHash makes the posted bodies predictable.
        PlayerPrefs.SetInt("myHash", 123456789);
        // EnableClearBtn skips the puzzle; BadEnd is loaded afterwards for its own post.
        Play.Then("load Title", "wait 0.5", "load st2", "wait 1.5", "tap WordsClose",
            "send BtnManager EnableClearBtn", "tap ClearBtn", "wait 0.5", "load BadEnd", "wait 0.5");
        string[] posts =
        {
            "/game/init_and.php os=android&aid=YOUR_APP_ID&version=102",
            "/monoqloalice/clear_update.php myHash=123456789&MyScore=0&os=1&getitemcount=0",
            "/monoqloalice/hint_update.php myHash=123456789&os=1",
            "/app/charenge_update.php myHash=123456789&os=1&charengestage=2",
            "/app/clear_update.php myHash=123456789&os=1&clearstage=2",
            "/monoqloalice/clear_update.php myHash=123456789&os=1&clearstage=1",
        };
        // Both lists are sorted, so arrival order doesn't matter, but every post and its count do.
        Assert.Equal(posts.Order(), Server.Received().Order());
    }

    [Fact]
    public void BtnLineOpensTheLineUrlBuiltFromLineurl()
    {
        Server.Start();
        Play.Run("load Title", "wait 0.5", "tap BtnLine", "wait 0.5");
        // The opened address is decoded, so the share text is compared as plain text, ending in
        // the lineurl setting.
        Assert.Equal("『脱出ゲーム 脱出ゲーム 不思議の国のアリス』アプリ！！→http://line.example/app/alice", Opened("http://line.me/R/msg/text/?"));
    }

    [Fact]
    public void BtnTwitterTweetsTheShareServersAnswerForTheScore()
    {
        Server.Start();
        Play.Run("load Title", "wait 0.5");
        // MyScore is set after the title has loaded, so the request carries 120.
        PlayerPrefs.SetInt("MyScore", 120);
        Play.Then("tap BtnTwitter", "wait 0.5");
        // The score goes to the share server first, and the tweet text is the server's answer.
        Assert.Contains("/game/twitter/str_a.php com=1&point=120", Server.Received());
        Assert.Equal("『脱出ゲーム 不思議の国のアリス』で120点を獲得しました！ #脱出ゲーム", Opened("https://twitter.com/intent/tweet?&text="));
    }

    [Fact]
    public void BtnReportOpensTheSupportMail()
    {
        Server.Start();
        Play.Run("load Title", "wait 0.5", "tap BtnReport", "wait 0.5");
        Assert.Equal("脱出ゲーム 不思議の国のアリス：不具合報告ver102", Opened("mailto:support@mail.example?subject="));
    }

    [Fact]
    public void TrueEndsBtnReviewOpensTheStoreAndReturnsToTitle()
    {
        Server.Start();
        // The wait plays TrueEnd through to its ReviewPopUp; the cast to Vector2 drops z, so only
        // x and y are compared.
        Play.Run("load Title", "wait 0.5", "load TrueEnd", "wait 32");
        Assert.Equal(new Vector2(320, 480), (Vector2)Engine.FindAny("ReviewPopUp").transform.localPosition);
        Play.Then("tap BtnReview", "wait 1");
        Assert.True(Play.Printed("[url] http://store.example/app/alice"));
        // The BtnReview tap stores Fin under ReviewFin and returns to Title.
        Assert.Equal("Fin", PlayerPrefs.GetString("ReviewFin"));
        Assert.Equal("Title", Application.loadedLevelName);
    }

    [Fact]
    public void BtnHintShowsTheStagesHintPageAndBtnHintCloseHidesIt()
    {
        Server.Start();
        Play.Run("load st2", "wait 0.5");
        // The stage's hint page is loaded on entering st2, before any tap; BtnHint only makes it
        // visible.
        Assert.True(Play.Printed("[webview] webViewObjectMenu load-with-data http://ads.example/monoqloalice/hint_android.php?os=1&aid=YOUR_AID&stage=2"));
        Play.Then("tap BtnHint");
        Assert.True(Play.Printed("[webview] webViewObjectMenu visible true"));
        Play.Then("tap BtnHintClose");
        Assert.True(Play.Printed("[webview] webViewObjectMenu visible false"));
    }
}
