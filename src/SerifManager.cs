/*
 * Drives the conversation window. When a character is tapped, CommonCharacterSerifAction picks a
 * per-character routine. That routine chooses a gray or colored portrait and a line from the Serif
 * dictionary, based on the stage number parsed from the scene name. EnableSerif opens the window,
 * raises the "会話" flag, enables the window collider and hides the regular buttons. LeftCharaSpeak
 * and RightCharaSpeak then light the speaker and dim the listener, and DisableSerif undoes all of
 * it and restores buttons. Start must run first, since it resolves the manager references these
 * methods use.
 */
using UnityEngine;
using System.Collections.Generic;

public class SerifManager : MonoBehaviour {

    BtnManager btnManager;
    FlagManager flagManager;
    ItemManager itemManager;
    /// <summary>
    /// Stage number taken from the scene name after its first two characters; the per-character
    /// routines compare it against fixed stage thresholds.
    /// </summary>
    int NowStage;
    public GameObject words;
    public GameObject wordsCollider;
    public UISprite lChara;
    public UISprite rChara;
    public UISprite lFace;
    public UISprite rFace;
    public UISprite namePlate;
    public UILabel wordsText;
    /// <summary>
    /// Keyed line texts read by the per-character routines; each key they use must be present
    /// before a tap, otherwise the Dictionary indexer throws KeyNotFoundException.
    /// </summary>
    public Dictionary<string, string> Serif = new Dictionary<string,string>();
    string _serifTest;
    public string serifTest
    {
        get { return _serifTest; }
        set { _serifTest = value; }
    }

    // Use this for initialization
    void Start ()
    {
        // Requires the scene name to be a two-character prefix followed by an integer, so a prefix
        // plus "07" parses to 7; any other name makes int.Parse throw here.
        NowStage = int.Parse(Application.loadedLevelName.Substring(2));
        btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
        flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
        wordsCollider = GameObject.Find("WordsCollider");
        itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
        // The window starts closed, so its collider stays off until EnableSerif turns it on.
        wordsCollider.collider.enabled = false;
        // Only the rabbit has a face overlay, so it starts hidden; SetRFace shows it again when
        // needed.
        if (rFace.gameObject.activeSelf)
        {
            rFace.gameObject.SetActive(false);
        }
    }

    public void CommonCharacterSerifAction(string _hit)
    {
        // The first ten characters of the hit name are dropped and the remainder names the
        // character. It is matched exactly, except for Dumdy and Trump6_, which use Contains so
        // that several variants share one routine.
        string charaName = _hit.Substring(10);

        //---すでに特別な処理を行っているため除外
        if (charaName == "DoorNub")
        {
            DoorNubSerif();
        }

        // The DoorNub test above stands apart from this chain, but "DoorNub" matches none of these
        // tests, so at most one routine runs per tap and an unmatched name opens nothing.
        if (charaName == "Caterpillar")
        {
            CaterpillarSerif();
        }
        else if (charaName == "Cat")
        {
            CatSerif();
        }
        else if (charaName.Contains("Dumdy"))
        {
            DumdySerif();
        }
        else if (charaName == "MoonRabbit")
        {
            MoonSerif();
        }
        else if (charaName == "HatMan")
        {
            HatManSerif();
        }
        else if (charaName.Contains("Trump6_"))
        {
            PenkiTrumpSerif();
        }
    }

    void DoorNubSerif()
    {
        if (NowStage <= 5)
        {
            // Opens a two-character window with the left side lit, then RightCharaSpeak switches
            // the light and name plate to the right character. No character name is passed, so
            // RightCharaSpeak logs its missing-name message but keeps the portrait EnableSerif
            // already set.
            EnableSerif("pear", "left", "doornub_gray");
            RightCharaSpeak("doornub");
            SetText(Serif["ドアノブSerif0"]);
        }
        else if (NowStage >= 6)
        {
            EnableSerif("pear", "left", "doornub");
            RightCharaSpeak("doornub");
            SetText(Serif["ドアノブSerif1"]);
        }
    }
    void CaterpillarSerif()
    {
        // Stage 11 opens no window at all, so the <= 11 branch below in effect covers stages up to
        // 10.
        if (NowStage == 11)
        {
            return;
        }
        if (NowStage <= 11)
        {
            EnableSerif("pear", "left", "caterpiller_gray");
            RightCharaSpeak("caterpiller");
            SetText(Serif["芋虫Serif0"]);
        }
        else if (NowStage >= 12)
        {
            EnableSerif("pear", "left", "caterpiller");
            RightCharaSpeak("caterpiller");
            SetText(Serif["芋虫Serif1"]);
        }
    }
    void CatSerif()
    {
        // Stages 6 and 8 return here, and stages up to 5 match neither branch below, so the cat
        // only talks on stage 7 and from stage 9 on.
        if (NowStage == 6|| NowStage == 8)
        {
            return;
        }
        if (NowStage == 7)
        {
            // Starting from the right side makes EnableSerif itself call RightCharaSpeak with the
            // "cat" plate, so no separate call follows.
            EnableSerif("pear", "right", "cat_gray", "cat");
            SetText(Serif["猫Serif2"]);
        }
        else if(NowStage >= 9)
        {
            EnableSerif("pear", "right", "cat", "cat");
            SetText(Serif["猫Serif3"]);
        }
    }
    void DumdySerif()
    {
        if (NowStage == 23)
        {
            return;
        }
        if (NowStage <= 14)
        {
            EnableSerif("pear", "left", "dumdy_gray");
            RightCharaSpeak("dumdy");
            SetText(Serif["ダムディSerif0"]);
        }
        else
        {
            EnableSerif("pear", "left", "dumdy");
            RightCharaSpeak("dumdy");
            SetText(Serif["ダムディSerif1"]);
        }
    }
    void MoonSerif()
    {
        // Stage 22 is skipped; stages up to 15 are gray, 16 and above colored.
        if (NowStage == 22)
        {
            return;
        }
        if (NowStage <= 15)
        {
            EnableSerif("pear", "left", "moon_gray");
            RightCharaSpeak("moon");
            SetText(Serif["三月兎Serif0"]);
        }
        else
        {
            EnableSerif("pear", "left", "moon");
            RightCharaSpeak("moon");
            SetText(Serif["三月兎Serif1"]);
        }
    }
    void HatManSerif()
    {
        // Stage 14 is skipped, so the gray branch covers stage 13 and below plus stage 15.
        if (NowStage == 14)
        {
            return;
        }
        if (NowStage <= 15)
        {
            EnableSerif("pear", "left", "hatman_gray");
            RightCharaSpeak("hat");
            SetText(Serif["帽子屋Serif0"]);
        }
        else if (NowStage >= 16)
        {
            EnableSerif("pear", "left", "hatman");
            RightCharaSpeak("hat");
            SetText(Serif["帽子屋Serif1"]);
        }
    }
    void PenkiTrumpSerif()
    {
        // Stage 21 is skipped; stages up to 17 are gray, 18 and above colored.
        if (NowStage == 21)
        {
            return;
        }
        if (NowStage <= 17)
        {
            EnableSerif("pear", "left", "penkitrump_gray");
            RightCharaSpeak("trump");
            SetText(Serif["トランプ兵Serif0"]);
        }
        else
        {
            EnableSerif("pear", "left", "penkitrump");
            RightCharaSpeak("trump");
            SetText(Serif["トランプ兵Serif1"]);
        }
    }















    //--------外部から読み込んだセリフをセットする
    public void SetText(string _text)
    {
        // Replaces the whole label text; nothing is appended.
        wordsText.text = _text;
    }


    //----------有効化するセリフウィンドウ-----------
    public void EnableSerif(string _numberPeople = "solo", string _startSide = "left", string _characterName = "", string _namePlate="")
    { 
        // Marks a conversation as open for whoever reads this flag; DisableSerif clears it.
        flagManager.Flag["会話"] = true;
        words.SetActive(true);
        wordsCollider.collider.enabled = true;
        //独り言か、複数か
        if (_numberPeople == "solo")
        {
            SetCharaWhenSoloState();
        }
        else if (_numberPeople == "pear")
        {
            // In two-character mode both sides are shown and the start side decides which one is
            // lit. An unknown mode or side string only logs a message; the window still opens with
            // whatever layout the sprites already had.
            if (_startSide == "left")
            {
                SetCharaWhenPearState(_characterName);
                LeftCharaSpeak();
            }
            else if (_startSide == "right")
            {
                SetCharaWhenPearState(_characterName);
                RightCharaSpeak(_namePlate);
            }
            else
            {
                Debug.Log("どちらのキャラを明るくするのかが、設定できてないよ(スペルミス等確認)");
            }
        }
        else
        {
            Debug.Log("独り言か、会話か正常に設定できてないよ(スペルミス等確認)");
        }
        //キャラクターの設定が終わってから送ること
        btnManager.wordsClose.SetActive(true);
        // Hides every active regular button so only the close button is left while the window is
        // up; DisableSerif brings back buttons 0 and 1 and, depending on the gimmick flags, 2 or
        // 4.
        for (int i = 0; i < btnManager.btn.Length; i++)
        {
            if (btnManager.btn[i].activeSelf)
            {
                btnManager.btn[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Shows the window in one-character layout without touching the 会話 flag, the collider or the
    /// buttons, unlike EnableSerif.
    /// </summary>
    public void EnableUpSerif()
    {
        words.SetActive(true);
        SetCharaWhenSoloState();
    }
    public void DisableUpSerif()
    {
        if (words.activeSelf)
        {
            words.SetActive(false);
        }
    }

    //独り言状態時のセット
    void SetCharaWhenSoloState()
    {
        // Left character shown and lit, right one hidden; LeftCharaSpeak then skips tinting the
        // right side because it is inactive.
        if (!lChara.gameObject.activeSelf)
        {
            lChara.gameObject.SetActive(true);
        }
        if (rChara.gameObject.activeSelf)
        {
            rChara.gameObject.SetActive(false);
        }
        LeftCharaSpeak();
    }

    void SetCharaWhenPearState(string _name = "")
    {
        if (!lChara.gameObject.activeSelf)
        {
            lChara.gameObject.SetActive(true);
        }
        if (!rChara.gameObject.activeSelf)
        {
            rChara.gameObject.SetActive(true);
        }
        // With an empty name both sides are shown, but the right sprite, its mirroring and its
        // face keep their previous state.
        if (_name == string.Empty)
        {
            Debug.Log("左のキャラから会話スタートか、もしくはどのキャラクターをセットするのかが設定されてないよ！");
        }
        else
        {
            // Sprite names are "serif_chara_" plus the given name, so "cat" gives
            // "serif_chara_cat".
            rChara.spriteName = "serif_chara_" + _name;
            ReverseTrumpArmy(_name);
            SetRFace(_name);
        }
    }

    void ReverseTrumpArmy(string _name)
    {
        // Mirrors the right sprite horizontally only for the exact name "trump"; every other name
        // resets the scale to 1 so an earlier mirror does not carry over.
        if (_name == "trump")
        {
            rChara.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            rChara.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }


    //---食い違い解消のためにpublicにして、強引に切り替えられるようにしてあります
    public void LeftCharaSpeak()
    {
        // The lit side is drawn at full white and the listener at 0.588 gray, about 150 of 255;
        // the left side always carries the fixed "name_arisu" plate.
        namePlate.spriteName = "name_arisu";
        if (lChara.gameObject.activeSelf)
        {
            lChara.color = new Color(1f, 1f, 1f, 1f);
            lFace.color = new Color(1f, 1f, 1f, 1f);
        }
        if (rChara.gameObject.activeSelf)
        {
            rChara.color = new Color(0.588f, 0.588f, 0.588f, 1f);
            rFace.color = new Color(0.588f, 0.588f, 0.588f, 1f);
        }
    }
    public void RightCharaSpeak(string _namePlate ="", string _charaName = "")
    {
        //名前札がnullの場合はデバッグがは表示しますが。処理は続けていきます。
        if (_namePlate != string.Empty)
        {
            // The plate sprite is "name_" plus the argument; an empty argument keeps the previous
            // plate and only logs.
            namePlate.spriteName = "name_" + _namePlate;
        }
        else
        {
            Debug.Log("名札を設定し忘れてるよ");
        }
        // Given a character name, the right side is forced active, its sprite replaced and resized
        // to its native pixel size, and the face shown or hidden to match.
        if (_charaName != string.Empty)
        {
            if (!rChara.gameObject.activeSelf)
            {
                rChara.gameObject.SetActive(true);
            }
            rChara.spriteName = "serif_chara_" + _charaName;
            rChara.MakePixelPerfect();
            SetRFace(_charaName);
        }
        else
        {
            Debug.Log("そんな名前のキャラは存在しないよ。確認しよう");
        }
        // The left side is dimmed even when inactive, unlike LeftCharaSpeak, which checks activity
        // before tinting.
        lChara.color = new Color(0.588f, 0.588f, 0.588f, 1f);
        lFace.color = new Color(0.588f, 0.588f, 0.588f, 1f);
        // Because && stops at the first false test, the "黒ウサギ" flag is read only on stage 24. When
        // it holds and the plate is "whiteRabbit", the body turns black while the face stays
        // white.
        if (NowStage == 24&&flagManager.Flag["黒ウサギ"] && _namePlate == "whiteRabbit")
        {
            rChara.color = new Color(0f, 0f, 0f, 1f);
            rFace.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            rChara.color = new Color(1f, 1f, 1f, 1f);
            rFace.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    //----------------会話時に必要となるキャラの顔を表示する----------------------------------
    void SetRFace(string _name)
    {
        //ウサギだけ顔があります
        if (_name == "rabbit_02")
        {
            // Only the name "rabbit_02" shows the face overlay; any other name hides it.
            if (!rFace.gameObject.activeSelf)
            {
                rFace.gameObject.SetActive(true);
            }
        }
        else
        {
            if (rFace.gameObject.activeSelf)
            {
                rFace.gameObject.SetActive(false);
            }
        }
    }










    //--------ステージ付属のセリフ--------------------------
    public void EnableRabbid(int _colorNo = 2,int _faceNo=1)
    {
        // The number is appended after a fixed "0", so 2 and 1 give "chara_usagi_02" and
        // "usagi_face_01", and 10 would give "010". RightCharaSpeak gets no character name, so
        // these sprites stay as set and only its missing-name message is logged.
        rChara.spriteName = "chara_usagi_0" +_colorNo;
        rFace.spriteName = "usagi_face_0" + _faceNo;
        RightCharaSpeak("usagi");
    }
    public void EnableDoorKnob(int _colorNo = 1, int _faceNo = 1)
    {
        // Same pattern as EnableRabbid, with doorknob sprites and plate.
        rChara.spriteName = "chara_doorknob_0" + _colorNo;
        rFace.spriteName = "doorknob_face_0" + _faceNo;
        RightCharaSpeak("doorknob");
    }


    //-----前進ボタンの有効化と無効化(Actionジャンルで使われる)
    public void EnabledAdbanceBtn()
    {
        // Swaps the close button for the advance button and turns on the item box protection;
        // DisabledAdbanceBtn reverses each of the three steps.
        btnManager.wordsClose.SetActive(false);
        btnManager.wordsAdbance.SetActive(true);
        itemManager.EnableItemBoxProtect();
    }
    public void DisabledAdbanceBtn()
    {
        btnManager.wordsClose.SetActive(true);
        btnManager.wordsAdbance.SetActive(false);
        itemManager.DisableItemBoxProtect();
    }



    //会話ウィンドウ外の処理(会話フラグなどを無効化)
    public void DisableSerif()
    {
        // Reverses EnableSerif: clears the flag, hides the window and close button, and turns the
        // collider off.
        flagManager.Flag["会話"] = false;
        words.SetActive(false);
        btnManager.wordsClose.SetActive(false);
        wordsCollider.collider.enabled = false;
        //会話ウインドウが無くなったときに改めてギミック発覚するやつがあれば
        //表示してあげましょう
        if (!btnManager.btn[2].activeSelf && btnManager.gimmicUpFlg)
        {
            // Only one gimmick button is restored per call: button 2, with its collider and
            // sprite, wins over button 4 when both flags are set. The btn array needs at least
            // five entries.
            btnManager.btn[2].SetActive(true);
            btnManager.btn[2].collider.enabled = true;
            btnManager.btnSprite[2].enabled = true;
        }
        else if (!btnManager.btn[4].activeSelf && btnManager.gimmicItemUpFlg)
        {
            btnManager.btn[4].SetActive(true);
        }
        // Buttons 0 and 1 come back whether or not EnableSerif hid them.
        if (!btnManager.btn[0].activeSelf)
        {
            btnManager.btn[0].SetActive(true);
        }
        if (!btnManager.btn[1].activeSelf)
        {
            btnManager.btn[1].SetActive(true);
        }
    }

}
