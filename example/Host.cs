// The host: does the Unity player's part for the game's scripts. It knows which scripts each scene holds
// (the scenes themselves are not in the sources), fills a scene when it is loaded, and carries out the
// commands load, tap, wait, send, sprite and show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    static readonly string[] endings = { "ED", "TrueEnd", "BadEnd", "AnotherEnd" };

    // The build order, for LoadLevel(index) and loadedLevel.
    public static IEnumerable<string> BuildOrder()
    {
        yield return "Title";
        yield return "Op";
        yield return "StageSelect";
        for (int n = 1; n <= 25; n++) yield return "st" + n;
        foreach (string e in endings) yield return e;
    }

    // Which scripts each scene holds, on which objects. UIManager is in every scene.
    public static IEnumerable<KeyValuePair<string, string>> SceneTable(string scene)
    {
        yield return Pair("UIManager", "UIManager");
        // The webview ads AdManager drives; the inspector says which display themselves (inspectorValues).
        yield return Pair("AdWebViewBanner", "AdWebViewBanner");
        yield return Pair("AdWebViewBanner2", "AdWebViewBanner");
        yield return Pair("AdWebViewIcon", "AdWebViewIcon");
        // AdManager is on "Ad" in each scene; the title's comes after LoadXml, whose settings its Awake reads.
        if (scene != "Title") yield return Pair("Ad", "AdManager");
        if (scene == "Title")
        {
            yield return Pair("TitleManager", "TitleManager");
            yield return Pair("LoadXml", "LoadXml");
            yield return Pair("AdView", "AdView");
            yield return Pair("Ad", "AdManager");
            yield return Pair("SoundManager", "SoundManager");
        }
        else if (scene == "Op")
        {
            yield return Pair("Opening", "Opening");
        }
        else if (scene == "ED")
        {
            yield return Pair("Ending", "Ending");
        }
        else if (endings.Contains(scene))
        {
            yield return Pair(scene, scene);
            yield return Pair("SoundManager", "SoundManager");
        }
        else if (scene.StartsWith("st"))
        {
            string n = scene.Substring(2);
            if (Type.GetType("GameManager_St" + n + ", Game") != null) yield return Pair("GameManager", "GameManager_St" + n);
            yield return Pair("SerifDictionary", "SerifDictionary");
            yield return Pair("StageManager", "StageManager");
            yield return Pair("ToolBarManager", "ToolBarManager");
            yield return Pair("ClearAnimation", "ClearRainbowAnimeLight");
            if (n == "1") yield return Pair("StartRabbitAnime", "st1StartAnime");
            if (n == "3")
            {
                yield return Pair("TenkeyColorChange", "TenkeyColorChange");
                yield return Pair("GSystem", "GSystemManager");
            }
        }
    }

    static KeyValuePair<string, string> Pair(string objectName, string script)
    {
        return new KeyValuePair<string, string>(objectName, script);
    }

    // Objects every scene holds switched off: the Joint's Rectangle is shown by no script.
    static readonly string[] heldInactive = { "Rectangle" };
    // Renderers a scene holds switched off: the item box's four slots start empty (ItemManager reads a shown slot as full),
    // and the stage select's stars are lit by UIManager only for cleared stages.
    static IEnumerable<string> HeldHidden(string scene)
    {
        for (int n = 1; n <= 4; n++) yield return "UseItem" + n;
        if (scene == "StageSelect") for (int n = 1; n <= 25; n++) yield return "ClearStar" + n;
    }

    // Colliders a scene holds switched off until a script turns them on: the stage select's stages after the first
    // (UIManager opens the one after a cleared stage), an ending's BtnHome (on when the story ends), the title's AdView (on after 2 s).
    static IEnumerable<string> HeldUntappable(string scene)
    {
        if (scene == "StageSelect") for (int n = 2; n <= 25; n++) yield return "st" + n;
        if (scene == "TrueEnd" || scene == "BadEnd" || scene == "AnotherEnd") yield return "BtnHome";
        if (scene == "Title") yield return "AdView";
    }

    // Objects only the scripts make, never the scene: AdWebViewIcon makes its webview once, when Find gives none.
    static readonly string[] madeByScripts = { "webViewObjectIcon" };

    static void Fill(string scene)
    {
        foreach (string name in heldInactive) Engine.FindAny(name).SetActive(false);
        foreach (string name in HeldHidden(scene)) Engine.FindAny(name).renderer.enabled = false;
        foreach (string name in HeldUntappable(scene)) Engine.FindAny(name).collider.enabled = false;
        // A stage's item box starts where its scroll reaches both limits in steps of 90 (UIManager.ItemMove: 230, -400).
        if (scene.StartsWith("st")) Engine.FindAny("ItemBox").transform.localPosition = new Vector3(50, 0, 0);
        foreach (var entry in SceneTable(scene))
        {
            GameObject go = Engine.FindAny(entry.Key);
            Type type = Type.GetType(entry.Value + ", Game") ?? Type.GetType(entry.Value + ", Stubs");
            Component c = Engine.Attached(go, type) ?? go.AddComponent(type);
            foreach (var v in inspectorValues.Where(v => v.Key.StartsWith(entry.Key + ".")))
                type.GetField(v.Key.Substring(entry.Key.Length + 1)).SetValue(c, v.Value);
        }
    }

    // Array fields whose length the scene gives exactly (script.field = length); others get Engine.DefaultArrayLength.
    static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>
    {
        // St15 picks up one item per glass ball: Item0..Item2.
        { "GameManager_St15.glassBasll", 3 },
        // St22 turns its hands in loops up to seccondPin.Length, indexing 3-element start-angle arrays.
        { "GameManager_St22.seccondPin", 3 },
    };

    // Fields the scene fills from objects not named after the field (script.field = object name, + index for arrays).
    static readonly Dictionary<string, string> objectNames = new Dictionary<string, string>
    {
        // St6 SetMash turns on the tapped UpSetMash<k>'s renderer and off its collider; ResetMash undoes both through mashHole[k].
        { "GameManager_St6.mashHole", "UpSetMash" },
    };

    // Values the scene's inspector gives (object.field = value): the ad parts each "Ad" drives and the sprites they sit on;
    // the footer banners and the icon display themselves (the big banner waits for AdShowBigBanner).
    static readonly Dictionary<string, object> inspectorValues = new Dictionary<string, object>
    {
        { "Ad.IconControll", true }, { "Ad.BannerControll", true }, { "Ad.BigBannerControll", true },
        { "Ad.TargetIconBaseName", "AdIconFrame" }, { "Ad.TargetBannerBaseName", "FooterBannerBase" },
        { "Ad.TargetBannerBaseName2", "FooterBannerBase2" }, { "Ad.TargetBigBannerBaseName", "FooterBannerBase" },
        { "AdWebViewBanner.automaticDisplay", true }, { "AdWebViewBanner2.automaticDisplay", true }, { "AdWebViewIcon.automaticDisplay", true },
    };

    public static void Start()
    {
        Engine.Reset();
        Engine.ArrayLengths.Clear();
        foreach (var entry in arrayLengths) Engine.ArrayLengths[entry.Key] = entry.Value;
        Engine.ObjectNames.Clear();
        foreach (var entry in objectNames) Engine.ObjectNames[entry.Key] = entry.Value;
        Engine.MadeByScripts.UnionWith(madeByScripts);
        Engine.BuildOrder.Clear();
        Engine.BuildOrder.AddRange(BuildOrder());
        Engine.SceneLoader = Fill;
    }

    // Runs the commands; started with no scene, it loads "Title" first.
    public static void Run(IEnumerable<string> lines)
    {
        Start();
        bool first = true;
        foreach (string raw in lines)
        {
            string line = raw.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            if (first && !line.StartsWith("load ")) Engine.LoadLevel("Title");
            first = false;
            Execute(line);
        }
        if (first) Engine.LoadLevel("Title");
    }

    public static void Execute(string line)
    {
        string[] a = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        switch (a[0])
        {
        case "load":
            Engine.LoadLevel(a[1]);
            break;
        case "tap":
            Engine.Tap(a[1]);
            break;
        case "wait":
            Engine.Wait(float.Parse(a[1], CultureInfo.InvariantCulture));
            break;
        case "send":
            GameObject target = Engine.FindAny(a[1]);
            if (a.Length > 3) target.SendMessage(a[2], Argument(a[3]));
            else target.SendMessage(a[2]);
            break;
        case "sprite":
            Engine.FindAny(a[1]).GetComponent<tk2dSprite>().SetSprite(a[2]);
            break;
        case "show":
            Engine.Print("[show] " + Show(Engine.FindAny(a[1])));
            break;
        default:
            Engine.Print("[host] unknown command: " + line);
            break;
        }
    }

    static object Argument(string text)
    {
        int i;
        bool b;
        if (int.TryParse(text, out i)) return i;
        if (bool.TryParse(text, out b)) return b;
        return text;
    }

    public static string Show(GameObject go)
    {
        var parts = new List<string> { go.name, "active=" + go.activeSelf };
        var renderer = Engine.Attached<Renderer>(go);
        var collider = Engine.Attached<Collider>(go);
        var sprite = Engine.Attached<tk2dSprite>(go);
        var widget = Engine.Attached<UIWidget>(go);
        if (renderer != null) parts.Add("renderer=" + renderer.enabled);
        if (collider != null) parts.Add("collider=" + collider.enabled);
        if (sprite != null) parts.Add("sprite=" + sprite.GetCurrentSpriteDef().name + " alpha=" + sprite.color.a.ToString("0.00", CultureInfo.InvariantCulture));
        if (widget is UISprite ui) parts.Add("sprite=" + ui.spriteName);
        if (widget != null) parts.Add("alpha=" + widget.color.a.ToString("0.00", CultureInfo.InvariantCulture));
        if (widget is UILabel label) parts.Add("text=" + label.text);
        Vector3 p = go.transform.localPosition;
        if (p.x != 0 || p.y != 0) parts.Add("position=" + p.x.ToString(CultureInfo.InvariantCulture) + "," + p.y.ToString(CultureInfo.InvariantCulture));
        return string.Join(" ", parts);
    }
}
