/*
 * Taps named objects through the host and checks BtnManager's results: object activity, sprite
 * names, label text, colours, prefs and gravity. Each test starts a scene with Play.Run, waits out
 * its opening, then chains taps with Play.Then. Many chains close the words panel first, because
 * the room test shows that a move is ignored while dialogue is up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Taps through BtnManager: rooms, close-ups, dialogue, items, the clear, and stage 3's keypad and gravity switch.
public class BtnManagerTests
{
    static Color ColorOf(string name) { return Engine.FindAny(name).GetComponent<tk2dSprite>().color; }

    [Fact]
    public void StageOpensInItsStartRoomAndArrowsMoveBetweenRooms()
    {
        Play.Run("load st6", "wait 1.3");
        Assert.True(Play.Active("Room0"));
        // The opening dialogue is still up, so this first BtnRight leaves Room0 active.
        Play.Then("tap BtnRight");
        Assert.True(Play.Active("Room0"));
        Play.Then("tap WordsAdbance", "tap WordsClose", "tap BtnRight");
        Assert.True(Play.Active("Room1"));
        Assert.False(Play.Active("Room0"));
        // From Room1, the first left goes to Room0 and the second wraps round to Room3.
        Play.Then("tap BtnLeft", "tap BtnLeft");
        Assert.True(Play.Active("Room3"));
        Assert.False(Play.Active("Room0"));
    }

    [Fact]
    public void GimmicUpTapOpensACloseUpAndBtnCloseReturnsToTheRoom()
    {
        Play.Run("load st2", "wait 1.1", "tap WordsClose", "tap Gimmic_UpWallCloset");
        Assert.True(Play.Active("UpWallCloset"));
        // St2 has no GetReturnGimmicActionName, and BtnManager doesn't require one.
        Assert.False(Play.Printed("SendMessage GetReturnGimmicActionName has no receiver!"));
        Assert.True(Play.Active("BtnClose"));
        Assert.False(Play.Active("BtnLeft"));
        // The close-up brings up its own words, and these are closed before BtnClose.
        Play.Then("tap WordsClose", "tap BtnClose");
        Assert.False(Play.Active("UpWallCloset"));
        Assert.False(Play.Active("BtnClose"));
        Assert.True(Play.Active("BtnRight"));
    }

    [Fact]
    public void DialogueAdvancesClosesAndCharactersSpeak()
    {
        Play.Run("load st6", "wait 1.3");
        Assert.Equal("白黒の森だわ！", Play.Label("WordsText"));
        // A gimmick tap while words are showing leaves the current line in place.
        Play.Then("tap Gimmic_UpClock");
        Assert.Equal("白黒の森だわ！", Play.Label("WordsText"));
        Play.Then("tap WordsAdbance");
        Assert.Equal("大変！\nここも色が盗まれちゃったみたいね", Play.Label("WordsText"));
        Play.Then("tap WordsClose");
        Assert.False(Play.Active("Words"));
        // A character tap reopens the closed Words panel with that character's own line.
        Play.Then("tap Charactor_Caterpillar");
        Assert.True(Play.Active("Words"));
        Assert.Equal("タバコの煙みたいに白黒に\nなってしまったわい", Play.Label("WordsText"));
    }

    [Fact]
    public void PickedItemFillsABoxThatSelectsShowsAndCancels()
    {
        // The host command puts item_kagi on Item3 first, so the pick-up has a known sprite to
        // copy into the first box.
        Play.Run("load st2", "wait 1.1", "tap WordsClose", "sprite Item3 item_kagi", "tap Item3");
        Assert.Equal("item_kagi", Play.Sprite("UseItem1"));
        Assert.False(Engine.FindAny("Item3").renderer.enabled);
        // Taps on a filled box cycle: the first selects it (box on), the second opens ItemUp with
        // the item, and the third cancels both.
        Play.Then("tap UseItem1");
        Assert.Equal("item_box_on", Play.Sprite("UseItemBox1"));
        Play.Then("tap UseItem1");
        Assert.True(Play.Active("ItemUp"));
        Assert.Equal("item_kagi", Play.Sprite("ItemUp"));
        Play.Then("tap UseItem1");
        Assert.Equal("item_box_off", Play.Sprite("UseItemBox1"));
        Assert.False(Play.Active("ItemUp"));
    }

    [Fact]
    public void ItemBoxScrollsWithinItsLimits()
    {
        Play.Run("load st2", "wait 1.1");
        // Three left taps, each given 0.3 seconds to finish, push the box to its left limit.
        for (int i = 0; i < 3; i++) Play.Then("tap LeftArrow", "wait 0.3");
        Play.Then("show ItemBox");
        // show prints the object's state; after the three taps the line must end at x 230.
        Assert.EndsWith(" position=230,0", Engine.Log.Last());
        // Eight right taps are more than the box can take, so it must stop at -400.
        for (int i = 0; i < 8; i++) Play.Then("tap RightArrow", "wait 0.3");
        Play.Then("show ItemBox");
        Assert.EndsWith(" position=-400,0", Engine.Log.Last());
    }

    [Theory]
    [InlineData("btn_next", "st3")]
    [InlineData("btn_retry", "st2")]
    public void ClearButtonSavesShowsTheJointAndItsButtonsLoadTheNextOrSameStage(string button, string scene)
    {
        // Enters the code on the keypad inside the close-up, waits for the clear, then fires the
        // clip's last event by hand.
        Play.Run("load st2", "wait 1.1", "tap WordsClose", "tap Gimmic_UpWallCloset", "tap WordsClose",
            "tap UpTenkeyBtn0", "tap UpTenkeyBtn0", "tap UpTenkeyBtn0", "tap UpTenkeyBtn1", "tap DownTenkeyBtn2", "wait 4",
            "send ClearAnimation CallEndedAnimeMethod", "tap WordsClose");
        Assert.True(Play.Active("ClearBtn"));
        Play.Then("tap ClearBtn", "wait 0.1");
        // The clear is saved before the joint screen offers its next and retry buttons.
        Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage2"));
        Assert.True(Play.Active("Joint"));
        Play.Then("tap " + button, "wait 0.1");
        Assert.Equal(scene, Application.loadedLevelName);
        Play.Then("load StageSelect", "wait 0.1");
        // Back on StageSelect, the saved clear lights stage 2's star.
        Assert.True(Engine.FindAny("ClearStar2").renderer.enabled);
    }

    [Fact]
    public void Stage3KeypadKeyFlashesAndGravitySwitchToggles()
    {
        Play.Run("load st3", "wait 0.1", "tap ETBtn4");
        // A tapped key turns bright at once and fades back within 0.2 seconds.
        Assert.True(ColorOf("ETBtn4").r > 0.9f);
        Play.Then("wait 0.2");
        Assert.Equal(0.5019608f, ColorOf("ETBtn4").r);
        Play.Then("tap GSwich");
        // The gravity flag goes false and vertical gravity drops to zero; after three seconds, a
        // second tap brings gravity back downward.
        Assert.False(Engine.FindAny("FlagManager").GetComponent<FlagManager>().Flag["重力Flag"]);
        Assert.Equal(0f, Physics.gravity.y);
        Play.Then("wait 3", "tap GSwich");
        Assert.True(Physics.gravity.y < 0);
    }
}
