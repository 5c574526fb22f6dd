/*
 * Plays stages 12 to 15 through the Play command helper, each as a fixed script of tap, wait and
 * sprite commands. The checks read a label text, a sprite name, whether an object is active, or
 * whether a line was printed. Each test first drives the puzzle one step short of its answer, or
 * makes one refused move, and asserts that the clear animation line has not been printed. It then
 * makes the finishing move and asserts the clear before calling Play.Clears with the stage number.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Stages 12-15 played from their start line to the clear, each with one wrong move refused on the way.
public class Stages12to15Tests
{
    const string ClearClip = "[animation] ClearAnimation ClearAnimationLight";

    /// <summary>
    /// Shared opening for every test in this class: loads the stage scene, waits, then closes the
    /// first dialogue so the room can be tapped.
    /// </summary>
    static void Start(int stage) { Play.Run("load st" + stage, "wait 1.5", "tap WordsClose"); }


    [Fact]
    public void Stage12TeapotDialOpensOnlyAt0609()
    {
        Start(12);
        Play.Then("tap Gimmic_UpTeaPot");
        // Taps TenkeyBtn1 six times and TenkeyBtn3 eight times, one tap short of the answer for
        // the third dial.
        Play.Then(Play.Taps("TenkeyBtn1", 6).Concat(Play.Taps("TenkeyBtn3", 8)).ToArray());
        // The third dial shows "8" after eight taps, and this position alone must not clear the
        // stage.
        Assert.Equal("8", Play.Sprite("TenkeyNo3"));
        Assert.False(Play.Printed(ClearClip));
        // The ninth tap on TenkeyBtn3 completes the code; the 1.5 second wait gives the success
        // line time to appear.
        Play.Then("tap TenkeyBtn3", "wait 1.5");
        Assert.Equal("正解のようね！！", Play.Label("WordsText"));
        Assert.True(Play.Printed(ClearClip));
        Play.Clears(12);
    }

    [Fact]
    public void Stage13BalanceTakesOnlyFiveHundredInTheSevenBottle()
    {
        Start(13);
        // The sprite commands put the two bottles into item slots 0 and 1, so UseItem1 and
        // UseItem2 refer to the 4 and 7 bottles.
        Play.Then("sprite Item0 up_bottle_4_MC", "sprite Item1 up_bottle_7_MC", "tap WaterCup400", "tap WaterCup700", "tap BtnClose2");
        // 4 bottle selected: fill, pour, fill, pour -> 7 holds 700, 4 holds 100.
        Play.Then("tap UseItem1", "tap GetWater", "wait 1.5", "tap itemCup700", "wait 1.5", "tap GetWater", "wait 1.5", "tap itemCup700", "wait 1.5");
        // Wrong amount on the balance: refused as too heavy, and the bottle is taken back.
        Play.Then("tap UseItem1", "tap UseItem1", "tap UseItem2", "tap SetCup", "wait 0.1");
        // The checked line is the refusal printed when too much water is on the balance, and no
        // clear may follow it.
        Assert.True(Play.Printed("[label] WordsText: 吊り合わないわ・・・\n量が多いみたいね"));
        Assert.False(Play.Printed(ClearClip));
        // Takes the cup back, empties it with ThrowWater and deselects, so the bottles can be
        // refilled from scratch.
        Play.Then("tap GetCup", "tap UseItem2", "tap ThrowWater", "wait 1.5", "tap UseItem2", "tap UseItem2");
        // 4 bottle again: pour its 100, fill, pour -> 7 holds 500.
        Play.Then("tap UseItem1", "tap itemCup700", "wait 1.5", "tap GetWater", "wait 1.5", "tap itemCup700", "wait 1.5");
        // The label reports both bottle amounts, which confirms the 7 bottle now holds 500 and the
        // 4 bottle is empty before the weighing.
        Assert.Equal("今「7」の瓶に 500 の水、\n「4」の瓶に 0 の水が入っているわ", Play.Label("WordsText"));
        Play.Then("tap UseItem1", "tap UseItem1", "tap UseItem2", "tap SetCup", "wait 1.5");
        Assert.True(Play.Printed("[label] WordsText: 吊り合ったみたいね"));
        Assert.True(Play.Printed(ClearClip));
        Play.Clears(13);
    }

    [Fact]
    public void Stage14HatterGivesThePenAndTheCompassOpensOnlyToNEWS()
    {
        Start(14);
        // Puts the memo and the feather into slots 0 and 1 and talks to the hatter, who needs
        // three dialogue advances.
        Play.Then("sprite Item0 up_memo_news", "sprite Item1 up_feather", "tap Charactor_HatMan");
        Play.Then(Play.Taps("WordsAdbance", 3));
        Play.Then("tap WordsClose", "tap BtnClose2", "tap Gimmic_UpHourGlass", "tap UseItem2", "tap SetFeater");
        // Tapping N then W is the wrong order, so the next checks expect the refusal line and the
        // first lamp still on its _01 sprite.
        Play.Then("tap BtnColliderN", "tap BtnColliderW");
        Assert.Equal("違うみたいね・・・", Play.Label("WordsText"));
        Assert.Equal("up_suna_lamp_01", Play.Sprite("Lamp0"));
        // N, E, W, S in order lights the fourth lamp (Lamp3) to _02, and the two second wait lets
        // the clear animation start.
        Play.Then("tap BtnColliderN", "tap BtnColliderE", "tap BtnColliderW", "tap BtnColliderS", "wait 2");
        Assert.Equal("up_suna_lamp_02", Play.Sprite("Lamp3"));
        Assert.True(Play.Printed(ClearClip));
        Play.Clears(14);
    }

    [Fact]
    public void Stage15DormouseGivesThreeBallsAndTheCakeBoxOpensOnlyAt247()
    {
        Start(15);
        // The three glass ball sprites go into slots 0 to 2, so UseItem1 to UseItem3 each set one
        // ball.
        Play.Then("sprite Item0 item_glass_bease_02", "sprite Item1 item_glass_bease_04", "sprite Item2 item_glass_bease_07", "tap Charactor_Rat");
        Play.Then(Play.Taps("WordsAdbance", 4));
        Play.Then("tap WordsClose", "tap Gimmic_UpRoseTea", "tap UseItem1", "tap SetGlassBall", "tap UseItem2", "tap SetGlassBall", "tap UseItem3", "tap SetGlassBall");
        // Once all three balls are set, both the dormouse and the SetGlassBall target are expected
        // to be inactive.
        Assert.False(Play.Active("Rat"));
        Assert.False(Play.Active("SetGlassBall"));
        Play.Then("tap BtnClose", "tap Gimmic_UpCakeBox");
        // Taps 2 on TenkeyBtn0, 4 on TenkeyBtn1 and 6 on TenkeyBtn2, so the third digit is one tap
        // short.
        Play.Then(Play.Taps("TenkeyBtn0", 2).Concat(Play.Taps("TenkeyBtn1", 4)).Concat(Play.Taps("TenkeyBtn2", 6)).ToArray());
        Assert.False(Play.Printed(ClearClip));
        // The seventh tap on TenkeyBtn2 completes the code; the three second wait covers the box
        // opening before the clear check.
        Play.Then("tap TenkeyBtn2", "wait 3");
        Assert.True(Play.Printed(ClearClip));
        Play.Clears(15);
    }
}
