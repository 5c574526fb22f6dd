/*
 * Plays stages 21 to 24 through Play, with longer opening scripts in Play.Run that collect items
 * into fixed slots by setting their sprites and tapping the pickups. Each test makes one refused
 * move partway through: a wrong lid sequence, a clock set one hand short, a door knob target
 * tapped with no knob, or the candle used before Alice's shadow is cast. After it, the test
 * asserts that the scene stays unchanged, then plays the right sequence and checks the opened
 * sprite or the changed state before Play.Clears. Which UseItem number refers to which item
 * depends on the order of the sprite and pickup commands before it.
 */
using UnityEngine;
using Xunit;

// Stages 21-24 played from their start to the clear, each with one wrong move refused on the way.
public class Stages21to24Tests
{

    [Fact]
    public void Stage21SetsFourJewelsAfterThePotLidTurnsLeftRightLeftLeftRight()
    {
        // The lid is turned left, right, left, left, left, so its fifth turn breaks the sequence
        // named in the test.
        Play.Run("load st21", "wait 1.5", "tap WordsAdbance", "tap WordsAdbance", "tap WordsAdbance", "tap WordsAdbance", "tap WordsClose",
            "sprite Item1 Item_jewel_02", "tap Item1", "tap BtnClose2", "sprite Item4 cakeknife", "tap Item4", "tap BtnClose2",
            "tap Gimmic_UpApple", "tap UseItem2", "sprite Item0 Item_jewel_01", "tap Apple", "tap BtnClose2", "tap BtnClose",
            "sprite Item5 ladder", "tap Charactor_Trump6_0", "tap WordsAdbance", "tap WordsAdbance", "tap WordsClose",
            "tap UseItem3", "sprite Item3 Item_jewel_04", "tap GetItem3", "tap BtnClose2",
            "tap Gimmic_UpPot", "tap PotColliderLeft", "tap PotColliderRight", "tap PotColliderLeft", "tap PotColliderLeft", "tap PotColliderLeft");
        // After the wrong fifth turn the pot cover must still be active.
        Assert.True(Play.Active("PotCover"));
        // The accepted five turns, left, right, left, left, right, remove the cover.
        Play.Then("tap PotColliderLeft", "tap PotColliderRight", "tap PotColliderLeft", "tap PotColliderLeft", "tap PotColliderRight");
        Assert.False(Play.Active("PotCover"));
        Play.Then("sprite Item2 Item_jewel_03", "tap Item2", "tap BtnClose2", "tap BtnClose",
            "tap UseItem2", "tap SetJewel0", "tap UseItem1", "tap SetJewel1", "tap UseItem4", "tap SetJewel2", "tap UseItem3", "tap SetJewel3", "wait 1.5");
        Assert.Equal("glassdoor_open", Play.Sprite("Door"));
        Play.Clears(21);
    }

    [Fact]
    public void Stage22OpensTheClockAtSixFourFiveAndTheShelfWithItsKey()
    {
        Play.Run("load st22", "wait 1.5", "tap WordsAdbance", "tap WordsAdbance", "tap WordsAdbance", "tap WordsAdbance", "tap WordsAdbance", "tap WordsClose",
            "sprite Item1 coin", "tap Charactor_MoonRabbit", "tap WordsAdbance", "tap WordsAdbance", "tap WordsClose", "tap BtnClose2",
            "tap Gimmic_UpWarpShelfTop", "tap UseItem1", "tap Nail0", "tap Nail1", "tap Nail2", "tap Nail3", "tap BtnClose", "tap Gimmic_UpEvilClockBelly");
        Play.Then(Play.Taps("ClockPinBtnSeccond", 6));
        Play.Then(Play.Taps("ClockPinBtnLong", 5));
        // With six taps on the second hand, five on the long hand and five on the short hand, the
        // long hand is not yet right and no Match is printed.
        Play.Then(Play.Taps("ClockPinBtnShort", 5));
        Assert.False(Play.Printed("[audio] Match"));
        // Eleven more taps make sixteen on the long hand, which completes the clock code.
        Play.Then(Play.Taps("ClockPinBtnLong", 11));
        Play.Then("wait 2", "sprite Item0 up_kagi_gray", "tap Item0", "tap BtnClose2", "tap UseItem1", "tap OpenDoor", "wait 1.5");
        Assert.Equal("up_tokei_kaba_02", Play.Sprite("ClockCover"));
        Assert.Equal("up_yugami_tana_02", Play.Sprite("WarpShelfDoor"));
        Play.Clears(22);
    }

    [Fact]
    public void Stage23OpensTheDoorWithItsKnobAndTakesCode723()
    {
        // Tapping the knob target before any knob is held gives the refusal line checked next.
        Play.Run("load st23", "wait 1.5", "tap WordsClose", "tap Gimmic_UpWarpDoor", "tap SetWarpDoornub");
        Assert.Equal("この扉、ドアノブが付いていないわね", Play.Label("WordsText"));
        // The refused tap must leave the target's collider enabled, so it can be tapped again
        // later.
        Assert.True(Engine.FindAny("SetWarpDoornub").collider.enabled);
        Play.Then("tap BtnClose", "sprite Item0 door_knob", "tap GetDoorParts", "tap BtnClose2",
            "sprite Item1 napkin", "tap Charactor_Dumdy", "tap WordsAdbance", "tap WordsAdbance", "tap WordsClose", "tap BtnClose2",
            "tap Gimmic_UpWarpDoor", "tap UseItem1", "tap SetWarpDoornub", "wait 1.5", "tap UseItem2", "tap WarpDoorDust", "wait 2");
        Assert.Equal("up_door_2", Play.Sprite("WarpDoor"));
        Assert.False(Play.Active("WarpDoorDust"));
        Play.Then(Play.Taps("TenkeyBtn0", 7));
        Play.Then(Play.Taps("TenkeyBtn1", 2));
        // Enters the code as seven taps on button 0, two on button 1 and three on button 2.
        Play.Then(Play.Taps("TenkeyBtn2", 3));
        Play.Then("wait 1.5");
        Play.Clears(23);
    }

    [Fact]
    public void Stage24NeedsAliceShadowOnTheRabbitBeforeTheCandleClears()
    {
        Play.Run("load st24", "wait 1.5", "tap WordsAdbance", "tap WordsClose", "sprite Item0 aitmu_rousoku", "tap GetCandle", "tap BtnClose2",
            "tap Charactor_WhiteRabbit", "tap WordsClose", "tap UseItem1", "tap WhiteRabbit0");
        Assert.False(Play.Printed("[animation] ClearAnimation ClearAnimationLight"));
        Play.Then("tap UpAlice", "wait 2");
        // Tapping Alice turns the rabbit sprite's red channel to 0, the state the candle step
        // needs.
        Assert.Equal(0f, Engine.FindAny("WhiteRabbit").GetComponent<tk2dSprite>().color.r);
        Play.Then("tap WhiteRabbit0", "wait 2.5");
        Assert.Equal("serif_chara_usagi_03", Play.Sprite("WhiteRabbit"));
        // Seven advances are passed on to Play.Clears, and afterwards the label shows the final
        // line of the stage.
        Play.Clears(24, Play.Taps("WordsAdbance", 7));
        Assert.Equal("出口がないわ！！！", Play.Label("WordsText"));
    }
}
