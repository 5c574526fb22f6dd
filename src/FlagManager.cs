using UnityEngine;
using System.Collections.Generic;

public class FlagManager : MonoBehaviour {

    //---ゲーム中のフラグ(キー名で管理)---
    public Dictionary<string, bool> Flag = new Dictionary<string, bool>();

    /// <summary>
    /// Filled in Awake so the keys exist before any Start reads them; Add throws on a duplicate
    /// key.
    /// </summary>
    void Awake()
    {
        //書き込まれる前に読まれるフラグは最初に入れておきます(無いキーを読むと例外になるため)
        //重力(trueで通常の重力、falseで無重力)
        Flag.Add("重力Flag", true);
        //会話ウィンドウ表示中か
        Flag.Add("会話", false);
        //St8 猫からメモを貰ったか
        Flag.Add("MemoGet", false);
        //St8 ビンが開いたか
        Flag.Add("ビン開", false);
        //St11 パイプを貰ったか
        Flag.Add("パイプGet", false);
        //St24 ウサギが黒いか
        Flag.Add("黒ウサギ", false);
    }
}
