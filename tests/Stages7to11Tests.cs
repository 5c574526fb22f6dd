/*
 * Plays stages 7 to 11 through Play from their scene load to Play.Clears. Several scripts are
 * built by chaining Play.Taps sequences with Concat and Append into one command array, so the
 * order of those calls is the order of the taps. Each test checks one refused state before its
 * finishing move: a renderer still enabled, a collider still active, a flag still false or a
 * target still shown. Some checks read engine objects directly through Engine.FindAny instead of
 * through Play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Stages 7 to 11, each from its load to the clear, with one wrong move refused on the way.
public class Stages7to11Tests
{

    [Fact]
    public void Stage7CandleOnTheTreeSoilAwayAndRotationsClear()
    {
        Play.Run("load st7", "wait 1.5", "tap WordsClose", "tap Gimmic_UpCandle", "sprite Item0 aitmu_rousoku", "tap UpCandle",
            "tap BtnClose2", "tap Gimmic_UpTree", "tap CandleSetter");
        Assert.True(Engine.FindAny("TreeShadow").renderer.enabled);
        Play.Then("tap UseItem1", "tap CandleSetter");
        Assert.False(Engine.FindAny("TreeShadow").renderer.enabled);
        Assert.Equal("何かの模様が見えるわね・・・", Play.Label("WordsText"));
        Play.Then("tap Gimmic_UpRoadHole", "tap Soil");
        Assert.Equal("ここから光が出てるわ！", Play.Label("WordsText"));
        // Rotates buttons 0, 1 and 5 twice each, then waits three seconds before the cat sprite is
        // checked.
        Play.Then(Play.Taps("RotateBtn0", 2).Concat(Play.Taps("RotateBtn1", 2)).Concat(Play.Taps("RotateBtn5", 2)).Append("wait 3").ToArray());
        Assert.Equal("chara_tyesha_cat", Play.Sprite("ChangeSpriteImage1"));
        Play.Clears(7);
    }

    [Fact]
    public void Stage8MemoFromTheCatAndTheBottleDialClear()
    {
        Play.Run("load st8", "wait 1.5", "tap WordsClose", "sprite Item0 item_memo_st08", "tap Charactor_Cat", "tap WordsClose",
            "tap BtnClose2", "tap BgButtle2");
        // The cat's memo must be in slot 1 before the bottle dial is tried.
        Assert.Equal("item_memo_st08", Play.Sprite("UseItem1"));
        Play.Then(new[] { "tap BottomGlassBtn0" }.Concat(Play.Taps("BottomGlassBtn1", 2)).Concat(Play.Taps("TopGlassBtn2", 4))
            .Concat(Play.Taps("BottomGlassBtn3", 3)).Append("tap TopGlassBtn4").Concat(Play.Taps("BottomGlassBtn5", 4)).ToArray());
        Assert.False(Play.Printed("[audio] Match"));
        // Reads the stage flag dictionary to confirm that the bottle has not been flagged as open.
        Assert.False(Engine.FindAny("FlagManager").GetComponent<FlagManager>().Flag["ビン開"]);
        // The fifth tap on BottomGlassBtn5 completes the code; the eight second wait covers the
        // sequence that shows Spider1.
        Play.Then("tap BottomGlassBtn5", "wait 8");
        Assert.True(Engine.FindAny("Spider1").renderer.enabled);
        Play.Clears(8);
    }

    [Fact]
    public void Stage9FlowerCountOnThePostDialClear()
    {
        Play.Run(new[] { "load st9", "wait 1.5", "tap WordsClose", "tap Gimmic_UpFlower", "tap BtnClose", "tap Gimmic_UpPost" }
            .Concat(Play.Taps("PostBtn0", 6)).Concat(Play.Taps("PostBtn1", 5)).Concat(Play.Taps("PostBtn2", 7)).Concat(Play.Taps("PostBtn3", 5)).ToArray());
        Assert.Equal("5", Play.Sprite("Number3"));
        Assert.False(Play.Printed("[audio] Match"));
        // A sixth tap on PostBtn3 opens the post, so the Tenkey object becomes inactive.
        Play.Then("tap PostBtn3", "wait 2");
        Assert.False(Play.Active("Tenkey"));
        Play.Clears(9);
    }

    [Fact]
    public void Stage10ColourButtonsInTheNestClear()
    {
        Play.Run(new[] { "load st10", "wait 1.5", "tap WordsClose", "tap Gimmic_UpHouse" }
            .Concat(Play.Taps("ColorBtn0", 3)).Concat(Play.Taps("ColorBtn1", 6)).Append("tap ColorBtn2").Concat(Play.Taps("ColorBtn3", 3)).ToArray());
        Assert.True(Engine.FindAny("ColorBtn3").collider.enabled);
        Play.Then("tap ColorBtn3", "wait 3");
        // The fourth tap solves the nest, after which ColorBtn3 no longer takes taps and the
        // caterpillar appears.
        Assert.False(Engine.FindAny("ColorBtn3").collider.enabled);
        Assert.Equal("chara_imomusi", Play.Sprite("Catterpiller"));
        Play.Clears(10);
    }

    [Fact]
    public void Stage11PipeFromTheCaterpillarOpensTheDrawerClear()
    {
        Play.Run(new[] { "load st11", "wait 1.5" }.Concat(Play.Taps("WordsAdbance", 6)).Concat(new[] { "tap WordsClose",
            "sprite Item0 up_pipe", "tap Charactor_Caterpillar", "tap WordsClose", "tap BtnClose2", "tap Gimmic_UpUnderBox", "tap SetPipe" }).ToArray());
        Assert.True(Play.Printed("[label] WordsText: お誘いありがとう、皆がお茶会を\n続けられるように色を探してみるわ"));
        Assert.True(Play.Active("SetPipe"));
        // With the pipe selected the same tap fits it, and the target is hidden.
        Play.Then("tap UseItem1", "tap SetPipe");
        Assert.False(Play.Active("SetPipe"));
        Assert.Equal("ピッタリはまったわ！！", Play.Label("WordsText"));
        Play.Then("tap OpenPipe", "wait 2.5");
        Assert.True(Engine.FindAny("MultiplyImage").renderer.enabled);
        Play.Clears(11);
    }
}
