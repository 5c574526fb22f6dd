/*
 * Loads the scenes outside the stages by name and checks what each one shows. It covers the
 * title's first-run prefs, the opening's lines and images, the stage locks on StageSelect, and
 * each ending's last line and its way back to Title. Text and images are read from the label and
 * sprite components after each advance, and scene changes from Application.loadedLevelName.
 */
using UnityEngine;
using Xunit;

// Title, opening, stage select and endings, through the host's scene table.
public class SceneTests
{
    [Fact]
    public void TitleStoresFirstRunPrefsAndStartLoadsOpening()
    {
        Play.Run("load Title", "wait 0.5");
        // myHash must be a nine-digit number, and MyScore must be a stored zero, not just a
        // missing key that reads as zero.
        Assert.InRange(PlayerPrefs.GetInt("myHash"), 100000000, 999999999);
        Assert.True(PlayerPrefs.HasKey("MyScore") && PlayerPrefs.GetInt("MyScore") == 0);
        Assert.Equal(1, PlayerPrefs.GetInt("os"));
        Play.Then("tap BtnStart", "wait 1");
        Assert.Equal("Op", Application.loadedLevelName);
    }

    [Fact]
    public void OpeningAdvancesItsFifteenLinesThenLoadsStageOne()
    {
        Play.Run("load Op", "wait 2.5");
        Assert.Equal("アリスはその日、木陰で\n本を読んでいました。", Play.Label("WordsText"));
        string[] images = new string[15];
        for (int line = 2; line <= 15; line++)
        {
            Play.Then("send Opening AdbanceOpeningText");
            images[line - 1] = Engine.FindAny("OpeningImage").GetComponent<UISprite>().spriteName;
        }
        Assert.Equal("まずはこの部屋から出なければ・・・", Play.Label("WordsText"));
        Assert.Null(images[1]);
        Assert.Equal("op_img2", images[2]);
        Assert.Equal("op_img3", images[3]);
        Assert.Equal("op_img3", images[4]);
        Assert.Equal("op_img4", images[5]);
        Assert.Equal("op_img5", images[9]);
        Assert.Equal("op_img6", images[12]);
        // A sixteenth advance, past the last line, leads on to st1.
        Play.Then("send Opening AdbanceOpeningText", "wait 2.5");
        Assert.Equal("st1", Application.loadedLevelName);
    }

    [Fact]
    public void StageSelectShowsClearedStarsAndUnlocksTheNextStage()
    {
        Play.Run();
        // Only stage 4 is saved as cleared, so stage 5 unlocks and stage 6 stays covered.
        PlayerPrefs.SetString("ClearStage4", "Clear");
        Play.Then("load StageSelect", "wait 0.1");
        Assert.True(Engine.FindAny("ClearStar4").renderer.enabled);
        Assert.False(Engine.FindAny("ClearStar5").renderer.enabled);
        Assert.False(Play.Active("StCover5"));
        Assert.True(Play.Active("StCover6"));
        // A tap on a covered stage stays on StageSelect.
        Play.Then("tap st6", "wait 1");
        Assert.Equal("StageSelect", Application.loadedLevelName);
        Play.Then("tap st5", "wait 1");
        Assert.Equal("st5", Application.loadedLevelName);
    }

    [Fact]
    public void EndingAdvancesNineLinesToTheReviewPopUp()
    {
        Play.Run("load ED", "wait 2.5");
        Assert.Equal("危機一髪のところでアリス達は\n奇妙な空間から抜け出すことができました。", Play.Label("Uitext"));
        // Eight taps from the first line reach the ninth and last, which hides TapBtn.
        for (int i = 0; i < 8; i++) Play.Then("send Ending BtnTap");
        Assert.Equal("家に戻る二人の上には、\n大きな虹がかかっていました。", Play.Label("Uitext"));
        Assert.False(Play.Active("TapBtn"));
        Play.Then("wait 6");
        Assert.True(Play.Active("ReviewPopUp"));
    }

    [Theory]
    [InlineData("TrueEnd", 35, "お姉さんは優しく\n微笑んでアリスの話を\n聞いてくれました。")]
    [InlineData("BadEnd", 12, "女王様の問題を解くには\nもう一度、4つの部屋に戻って\nヒントを探してみるといいにゃ")]
    [InlineData("AnotherEnd", 20, "そしてアリスも\n不思議の国と共に\nいつまでも・・・")]
    public void OtherEndingsPlayToTheirHomeButtonAndReturnToTitle(string ending, int seconds, string lastLine)
    {
        // BtnHome is tapped at once, before the ending has played, and the scene must stay; only
        // after the given seconds is its collider enabled.
        Play.Run("load " + ending, "tap BtnHome", "wait " + seconds);
        Assert.Equal(ending, Application.loadedLevelName);
        Assert.Equal(lastLine, Play.Label("WordsText"));
        Assert.True(Engine.FindAny("BtnHome").collider.enabled);
        // SceneChange is sent directly, and six seconds later Title is loaded.
        Play.Then("send " + ending + " SceneChange", "wait 6");
        Assert.Equal("Title", Application.loadedLevelName);
    }
}
