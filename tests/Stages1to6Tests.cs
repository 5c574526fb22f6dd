/*
 * Plays stages 1, 2, 4, 5 and 6 through Play from the scene load to Play.Clears. Two helpers
 * shorten the scripts: Times repeats one command, and ShutThenOpened checks that an object's
 * sprite reads empty before its right move and shows the given sprite after it. Stages 2 and 4 are
 * dials with up and down buttons, where the first try is deliberately one step off. Stage 5 closes
 * the wall view too early, and stage 6 places mushrooms in the wrong order and checks that they
 * are handed back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Stages 1, 2, 4, 5 and 6 played through the host from load to the clear, each refusing one wrong move on the way.
public class Stages1to6Tests
{
    const string ClearClip = "[animation] ClearAnimation ClearAnimationLight";

    /// <summary>
    /// Sends the same command n times in a single Play.Then call; n of zero sends an empty array.
    /// </summary>
    static void Times(int n, string command) { Play.Then(Enumerable.Repeat(command, n).ToArray()); }


    // After the wrong move the object is still shut; the right one opens it.
    static void ShutThenOpened(string name, string sprite, params string[] rightMove)
    {
        // Expects the empty string from Play.Sprite for the object at this point, before rightMove
        // is played.
        Assert.Equal("", Play.Sprite(name));
        Play.Then(rightMove);
        Assert.Equal(sprite, Play.Sprite(name));
    }

    [Fact]
    public void Stage1RabbitClipThenShakenDownKeyOpensTheBookOnlyWhenSelected()
    {
        Play.Run("load st1", "wait 1.5");
        Assert.True(Play.Printed("[animation] StartRabbitAnime St1StartAnime"));
        // Feeds the stage 1 intro its animation events one by one, in the order listed, through
        // "send StartRabbitAnime"; the last one, CallSt1, hands control to the stage.
        foreach (string e in ("OpenCurtains ChageColorCurtain ChangeColorBookTable ChangeColorChiar ChangeColorBGLeftRoom GoToRightRoom " +
            "ChangeColorGlassTableButtole ChangeColorClock ChangeColorShelf ChangeColorBox ChangeColorCandls OpenDoor CloseDoor " +
            "ChangeColorDoor PlayRunAwayRabbitSound ChangeColorBGRightRoom DisableRabbit CallSt1").Split(' '))
            Play.Then("send StartRabbitAnime " + e);
        Assert.Equal("ここはどこかしら？", Play.Label("WordsText"));
        Times(7, "tap WordsAdbance");
        Play.Then("tap WordsClose");
        // Five curtain taps alternate 0, 1, 0, 1, 0 through i % 2, which is not enough to shake
        // the key loose.
        for (int i = 0; i < 5; i++) Play.Then("tap Curtain" + i % 2);
        Assert.True(Play.Active("NotFallKey"));
        // The sixth tap, on Curtain1, plus a 1.1 second wait drops the key, so NotFallKey becomes
        // inactive.
        Play.Then("tap Curtain1", "wait 1.1");
        Assert.False(Play.Active("NotFallKey"));
        // Taps the book with the key collected but not selected, which must leave the book shut.
        Play.Then("sprite Item0 up_kagi_gray", "tap Item0", "tap BtnClose2", "tap Gimmic_UpBook", "tap Book");
        ShutThenOpened("BgBook", "obj_hon_02_gray", "tap UseItem1", "tap Book", "wait 1.1");
        // The extra dialogue advance is passed on to Play.Clears for the text shown at the clear.
        Play.Clears(1, Play.Taps("WordsAdbance", 1));
    }

    [Fact]
    public void Stage2DialOpensTheWallClosetOnlyAt318()
    {
        Play.Run("load st2", "wait 1.5", "tap WordsClose", "tap Gimmic_UpWallCloset");
        // Three taps on the first up button and one each on the next two give a code the closet
        // refuses.
        Times(3, "tap UpTenkeyBtn0");
        Play.Then("tap UpTenkeyBtn1", "tap UpTenkeyBtn2", "wait 2.5");
        // Two taps on the third down button correct the last digit, and the closet opens.
        ShutThenOpened("WallCloset", "up_kabe_todana_02", "tap DownTenkeyBtn2", "tap DownTenkeyBtn2", "wait 2.5");
        Play.Clears(2);
    }

    [Fact]
    public void Stage4DialOpensTheShelfOnlyAt2471AndItsMatchLightsTheCandles()
    {
        // TTenkeyBtn0 is tapped twice, TTenkeyBtn1 four times and the last two once each, so the
        // third digit is not yet right.
        Play.Run("load st4", "wait 1.5", "tap WordsClose", "tap Gimmic_UpBlownShelf", "tap TTenkeyBtn0", "tap TTenkeyBtn0");
        Times(4, "tap TTenkeyBtn1");
        Play.Then("tap TTenkeyBtn2", "tap TTenkeyBtn3", "wait 1");
        // Three taps on the third bottom button fix that digit and open the shelf, which holds the
        // match.
        ShutThenOpened("BlownShelf", "up_tyairo_tana_gray_02", "tap BTenkeyBtn2", "tap BTenkeyBtn2", "tap BTenkeyBtn2", "wait 1");
        Play.Then("sprite Item0 up_matti_gray", "tap Item0", "tap BtnClose2", "tap BtnClose", "tap Gimmic_UpCandle",
            "tap UseItem1", "tap SetFire", "wait 1");
        Play.Clears(4);
    }

    [Fact]
    public void Stage5ClosingTheWallBeforeTheBoxOpensDoesNotClear()
    {
        Play.Run("load st5", "wait 1.5", "tap WordsAdbance", "tap WordsClose", "tap Gimmic_UpWall", "tap BtnClose");
        // Closing the wall before the box opens must hide UpWall and must not print the clear
        // animation.
        Assert.False(Play.Active("UpWall"));
        Assert.False(Play.Printed(ClearClip));
        Play.Then("tap Gimmic_UpWall");
        // Each of the six block taps is followed by a 2.3 second wait so that its movement
        // finishes before the next tap.
        for (int i = 0; i < 6; i++) Play.Then("tap UpBlock", "wait 2.3");
        Play.Then("wait 1.2", "tap WallButton", "wait 1.6");
        Assert.Equal("up_hako_02", Play.Sprite("Box"));
        Play.Then("tap BtnClose", "wait 2");
        Assert.Equal("anime_chara_doanobu_01", Play.Sprite("DoorCharacter"));
        Play.Clears(5);
    }

    static void Place(params int[] slots)
    {
        // Hole h receives the item in slot slots[h], so exactly four slot numbers are needed;
        // Place(2, 1, 3, 4) puts item 2 in hole 0.
        for (int hole = 0; hole < 4; hole++) Play.Then("tap UseItem" + slots[hole], "tap UpSetMash" + hole);
    }

    [Fact]
    public void Stage6WrongMushroomsAreHandedBackThenTheRightOrderOpensTheBox()
    {
        Play.Run("load st6", "wait 1.5", "tap WordsAdbance", "tap WordsClose");
        // Collects the four mushrooms into slots 0 to 3, with slot i holding sprite
        // set_kinoko_0(i+1)_gray.
        for (int i = 0; i < 4; i++) Play.Then("sprite Item" + i + " set_kinoko_0" + (i + 1) + "_gray", "tap GetMash" + i, "tap BtnClose2");
        Play.Then("tap Gimmic_UpGreenBox");
        Place(2, 1, 3, 4);
        Play.Then("wait 1.6");
        Assert.True(Play.Printed("[label] WordsText: 違うみたいね・・・"));
        // After the refusal, slot 1 shows the third mushroom's sprite, which shows how the
        // returned items now sit in the slots.
        Assert.Equal("set_kinoko_03_gray", Play.Sprite("UseItem1"));
        // The accepted order puts items 4, 3, 1 and 2 into holes 0 to 3.
        Place(4, 3, 1, 2);
        Play.Then("wait 3");
        Play.Clears(6);
    }
}
