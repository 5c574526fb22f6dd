using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game the way the host does: each line is a host command.
static class Play
{
    /// <summary>
    /// Mutes engine output and calls Host.Start before the commands. Then adds commands to the
    /// session already running.
    /// </summary>
    public static void Run(params string[] commands)
    {
        Engine.Out = TextWriter.Null;
        Host.Start();
        foreach (string c in commands) Host.Execute(c);
    }

    public static void Then(params string[] commands)
    {
        foreach (string c in commands) Host.Execute(c);
    }

    /// <summary>
    /// Taps gives n copies of "tap name"; n of 0 gives an empty array.
    /// </summary>
    public static string[] Taps(string name, int times) { return Enumerable.Repeat("tap " + name, times).ToArray(); }

    // The clear clip's last event, any more clear lines, the clear line closed and the clear button: the stage is saved as cleared.
    public static void Clears(int stage, params string[] lines)
    {
        // Waits 5 s before sending the clip's last event by hand.
        Then("wait 5", "send ClearAnimation CallEndedAnimeMethod");
        Then(lines);
        Then("tap WordsClose", "tap ClearBtn", "wait 0.5");
        Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage" + stage));
        Assert.True(Active("Joint"));
        // Fails on any exception logged during the whole session, not just during the clear.
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("[exception]"));
    }

    public static bool Printed(string line) { return Engine.Log.Contains(line); }

    public static string Label(string name) { return Engine.FindAny(name).GetComponent<UILabel>().text; }

    public static string Sprite(string name) { return Engine.FindAny(name).GetComponent<tk2dSprite>().GetCurrentSpriteDef().name; }

    public static bool Active(string name) { return Engine.FindAny(name).activeSelf; }
}
