/*
 * Plays stages 16 to 20 through Play, mostly as dials or button sets that advance by one step per
 * tap. Each test first leaves one dial off, overshot past its target or entered in the wrong
 * order, and checks that the code is refused or that no "[audio] Match" line was printed. It then
 * finishes with the right taps and calls Play.Clears with the stage number. The tap counts in the
 * loops and the answer arrays are the whole solution, so changing a count changes which code is
 * entered.
 */
using UnityEngine;
using Xunit;

// Stages 16 to 20, each played from its start to the clear, with one wrong move refused on the way.
public class Stages16to20Tests
{

    [Fact]
    public void Stage16PaintsTheRosesInTheLidsOrderAfterAWrongOrderIsUndone()
    {
        Play.Run("load st16", "wait 1.5");
        // Eight dialogue advances come before WordsClose; the count has to match the stage's
        // opening text, or the close tap will hit an open dialogue.
        Play.Then(Play.Taps("WordsAdbance", 8));
        Play.Then("tap WordsClose", "sprite Item0 Item_penki_gray", "sprite Item1 up_penki_gray", "sprite Item2 up_penki_cover_01_gray",
            "tap GetPenki", "tap BtnClose2", "tap UseItem1", "tap UseItem1", "tap PenkiCoverOpen", "wait 1.5");
        Assert.Equal("どういう意味かしら？", Play.Label("WordsText"));
        Play.Then("tap BtnClose2", "tap Gimmic_UpRoseGarden", "tap UseItem1");
        // Painting roses 0 to 6 in index order is the wrong order: it ends on the refusal label,
        // and rose 6 is left on its unpainted rose_01_1 sprite.
        for (int rose = 0; rose < 7; rose++) Play.Then("tap RoseFlower" + rose);
        Assert.Equal("違うみたいね・・・", Play.Label("WordsText"));
        Assert.Equal("rose_01_1", Play.Sprite("RoseFlower6"));
        // The accepted order starts with rose 6 and then runs 3, 4, 5, 0, 1, 2.
        foreach (int rose in new[] { 6, 3, 4, 5, 0, 1, 2 }) Play.Then("tap RoseFlower" + rose);
        Assert.Equal("正解のようね！！", Play.Label("WordsText"));
        Play.Clears(16);
    }

    [Fact]
    public void Stage17SetsTheStainedGlassColoursAfterAnOvershotButtonWrapsRound()
    {
        Play.Run("load st17", "wait 1.5", "tap WordsClose", "sprite Item0 item_post_cover", "sprite Item1 up_post_cover_02",
            "tap GetPostRoof", "tap BtnClose2", "tap UseItem1", "tap UseItem1", "tap BrakePostRoof", "tap BtnClose2",
            "tap Gimmic_UpSignBoard", "tap UseItem1", "tap SetPostRoof");
        Assert.Equal("obj_kanban_02", Play.Sprite("BgSignBoard"));
        Play.Then("tap BtnClose", "tap Gimmic_UpStaindGlassBtns");
        // Overshoots the last button: StainBtn6 gets five taps before any other button.
        Play.Then(Play.Taps("StainBtn6", 5));
        int[] answer = { 8, 1, 7, 2, 3, 8 };
        // Buttons 0 to 5 get 8, 1, 7, 2, 3 and 8 taps from the answer array, so only button 6
        // remains to be set.
        for (int b = 0; b < 6; b++) Play.Then(Play.Taps("StainBtn" + b, answer[b]));
        Assert.False(Play.Printed("[audio] Match"));
        // Eight more taps bring StainBtn6 to 13 taps in all, which the success label then
        // confirms.
        Play.Then(Play.Taps("StainBtn6", 8));
        Assert.Equal("正解のようね！！", Play.Label("WordsText"));
        Play.Clears(17);
    }

    [Fact]
    public void Stage18OpensTheCrownWithTheFourMarksAfterAWrappedWrongMark()
    {
        Play.Run("load st18", "wait 1.5", "tap WordsClose", "tap Gimmic_UpCrown");
        // Six taps on the first mark button leave it on mark_2, the wrong mark checked next.
        Play.Then(Play.Taps("TenkeyBtn0", 6));
        Assert.Equal("mark_2", Play.Sprite("TenkeyNumber0"));
        Play.Then("tap TenkeyBtn1", "tap TenkeyBtn2", "tap TenkeyBtn2");
        // Marks 2 to 4 get 1, 2 and 3 taps, and the code is still refused because mark 1 is wrong.
        Play.Then(Play.Taps("TenkeyBtn3", 3));
        Assert.False(Play.Printed("[audio] Match"));
        // A seventh tap on TenkeyBtn0 completes the code, and after the wait the crown shows its
        // opened sprite.
        Play.Then("tap TenkeyBtn0", "wait 2");
        Assert.Equal("up_crown_02_gray", Play.Sprite("Crown0"));
        Play.Clears(18);
    }

    [Fact]
    public void Stage19OpensTheHeartBoxWithTheEightColoursAfterAnOvershotButtonWrapsRound()
    {
        Play.Run("load st19", "wait 1.5", "tap WordsClose", "sprite Item0 up_memo", "tap GetItemMemo");
        Assert.Equal("何かのメモのようね", Play.Label("WordsText"));
        Play.Then("tap BtnClose2", "tap Gimmic_UpHeartBox");
        // Overshoots the last heart button first with three taps.
        Play.Then(Play.Taps("HeartBtn7", 3));
        // Buttons 0 to 4 get three taps each, and buttons 5 and 6 get two each.
        for (int b = 0; b < 7; b++) Play.Then(Play.Taps("HeartBtn" + b, b < 5 ? 3 : 2));
        Assert.False(Play.Printed("[audio] Match"));
        // Five more taps bring HeartBtn7 to eight in all, which completes the code; the 2.5 second
        // wait lets the box open.
        Play.Then(Play.Taps("HeartBtn7", 5));
        Play.Then("wait 2.5");
        Assert.Equal("up_box", Play.Sprite("HeartBox"));
        Play.Clears(19);
    }

    [Fact]
    public void Stage20OpensTheBackStorageWithTheFourCountsAfterAnOvershotCountWrapsRound()
    {
        Play.Run("load st20", "wait 1.5", "tap WordsClose", "tap Gimmic_UpTrumpHint05");
        Assert.Equal("大きい物から先に塗るか", Play.Label("WordsText"));
        // CarpetCoverSwitch must be tapped before the storage opens, and the next check expects
        // CarpetCover1 to be active as a result.
        Play.Then("tap WordsClose", "tap BtnClose", "tap CarpetCoverSwitch", "tap Gimmic_UpBackStorage");
        Assert.True(Play.Active("CarpetCover1"));
        // Overshoots the fourth counter with three taps before the other three are set.
        Play.Then(Play.Taps("TenkeyBtn3", 3));
        int[] answer = { 10, 5, 4 };
        // Counters 0 to 2 get 10, 5 and 4 taps from the answer array.
        for (int b = 0; b < 3; b++) Play.Then(Play.Taps("TenkeyBtn" + b, answer[b]));
        Assert.False(Play.Printed("[audio] Match"));
        // Ten more taps make 13 on TenkeyBtn3, after which its display reads "2" and the code is
        // accepted.
        Play.Then(Play.Taps("TenkeyBtn3", 10));
        Assert.Equal("2", Play.Sprite("TenkeyNo3"));
        Play.Then("wait 2.5");
        Assert.True(Play.Active("BackStorageCover1"));
        Play.Clears(20);
    }
}
