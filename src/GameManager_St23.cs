/*
 * Runs one puzzle stage. On load it finds the shared manager objects by name, moves to the
 * starting room after a short delay, and opens the first dialogue line. Taps arrive through
 * Action, which picks a handler from the tapped object's name. Most handlers only show a line of
 * dialogue, and a few toggle sprites or objects. The puzzle goes in this order: pick up the door
 * knob, fit it to open the warped door, get the napkin from Dumdy's conversation, wipe the dust to
 * reveal the keypad, then set three dials. A match locks input and starts the clear animation;
 * once EndedClearAnime runs, closing the next dialogue through UIAction calls StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameManager_St23 : MonoBehaviour
{
    //宣言↓
    FlagManager flagManager;
    BtnManager btnManager;
    SerifManager serifManager;
    ItemManager itemManager;
    UIManager uiManager;
    StageManager stageManager;

    //1が良いかも(ドアが横に2つ並んでいるとき)
    public int startRoomNo;

    /// <summary>
    /// Objects that Awake forces active at load, whatever state the scene saved them in.
    /// </summary>
    public GameObject[] inActivs;

    public GameObject particl;

    public GameObject[] curtain;//カーテン
    public tk2dSprite wallCloset;//壁棚

    public tk2dSprite blownShelf;//茶色棚

    public tk2dSprite[] postCover;//ポストのカバー

    public GameObject greenOpenBox;//grrenrの蓋

    public tk2dSprite box;//失敗作の本

    public GameObject openTableCross;//さんとう台丸穴
    public GameObject underPipe;

    public tk2dSprite warpDoor;//歪みのドア
    public tk2dSprite bgWarpDoor;//歪みのドア
    public GameObject warpDoornub;//ドアにくっついてるドアノブ
    public GameObject bgWarpDoornub;//ドアにくっついてるドアノブ
    public tk2dSprite warpDoorDust;//ドアのノブを隠してるホコリ
    /// <summary>
    /// Keypad object shown by ClearnDustDoor once the napkin has been used on the dust.
    /// </summary>
    public GameObject up1Tenkey;
    public GameObject up2Tenkey;
    /// <summary>
    /// Digit displays indexed by dial number, the same index as touchCount, so each array needs at
    /// least three entries; GetTouchedNo updates both arrays on every tap.
    /// </summary>
    public tk2dSprite[] tenkeyNumber;
    public tk2dSprite[] up1TenkeyNumber;
    /// <summary>
    /// Keypad buttons whose colliders Match disables, so no tap can change the dials after the
    /// correct combination.
    /// </summary>
    public GameObject[] tenkeyBtn;//テンキーボタン

    /// <summary>
    /// Activated when the warped door opens and deactivated again by ChangeSpirte during the clear
    /// sequence.
    /// </summary>
    public GameObject bgOpenDoor0;

    public GameObject clearAnimation;

    //会話Flag
    bool startSerifFlag;//スタートの会話が終わっているかどうか
    int startSerifCount;
    /// <summary>
    /// Set once OpenWarpDoor has finished swapping the door sprites.
    /// </summary>
    bool openDoorFlag;
    //ゲーム
    int[] touchCount = new int[3];
    /// <summary>
    /// Combination the dials must show, compared in order by AnswerChecker.
    /// </summary>
    int[] answer = new int[] { 7, 2, 3 };
    int matchCount;
    /// <summary>
    /// Set by EndedClearAnime; only after this does a WordsClose action reach StageClear.
    /// </summary>
    bool clearFlag;

    //Gimmic切り分けflag
    bool curtainSwitch;
    bool wallClosetSwitch;
    bool openTableCrossSwitch;
    /// <summary>
    /// Set when Dumdy's conversation reaches its last step; after that, tapping Dumdy shows
    /// DumdySerif instead of restarting the conversation.
    /// </summary>
    bool getNapkinFlag;

    //Flag
    bool dumdySerifFlag;
    /// <summary>
    /// Conversation step. It picks the text key, so step 0 reads "ダムディ会話0", and it picks the side
    /// effect for that step. It ends at 3, after which DumdyConversation is no longer reached.
    /// </summary>
    int dumdySerifCount;

    //宣言↑

    void Awake()
    {
        // Any inactive entry is switched on before Start runs; a null entry in the array would
        // throw here.
        for (int i = 0; i < inActivs.Length; i++) {
            if (!inActivs[i].activeSelf) {
                inActivs[i].SetActive(true);
            }
        }
    }

    void Start()
    {
        // GameObject.Find matches only active objects by exact name, so a missing or inactive
        // manager makes GetComponent throw on null here.
        flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
        btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
        serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
        itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();


        // Started by string name, which is how StopCoroutine("StageStart") could target it.
        StartCoroutine("StageStart");
    }

    IEnumerator StageStart()
    {
        // Waits 0.1 s before the room move, then 1 s more before the opening line.
        yield return new WaitForSeconds(0.1f);
        StartRoomSet();
        yield return new WaitForSeconds(1f);
        SetStartSerif();
    }

    void StartRoomSet()
    {
        btnManager.TapMoveRoom(0, startRoomNo);
    }

    void SetStartSerif()
    {
        // Calls DisableDefece before opening the solo dialogue on the left; UIAction also comes
        // back here when startSerifFlag is set.
        btnManager.DisableDefece();

        serifManager.EnableSerif("solo", "left");
        serifManager.SetText(serifManager.Serif["次はどこ？"]);
    }

    public void StageClear()
    {
        // Shows the clear button, then hides the words panel and every entry of btnManager.btn.
        btnManager.EnableClearBtn();

        if (btnManager.words.activeSelf)
        {
            btnManager.words.SetActive(false);
        }

        for (int i = 0; i < btnManager.btn.Length; i++)
        {
            if (btnManager.btn[i].activeSelf)
            {
                btnManager.btn[i].SetActive(false);
            }
        }
    }

    public void Action(Transform _hit)
    {
        string name = _hit.name;

        // Branches are tested in order and the first match wins. The Contains checks
        // ("Charactor_", "Curtain", "Gimmic_UpTrumpArmy", "TenkeyBtn") match anywhere in the name,
        // while the rest need the exact name. A name that matches nothing does nothing.
        if (_hit.name.Contains("Charactor_"))
        {
            SetCharactorsSerif(_hit);
        }


        else if (_hit.name == "Gimmic_UpClock")
        {
            ClockUpSerif();
        }
        else if (_hit.name == "Gimmic_UpBook")
        {
            BookUpSerif();
        }
        else if (_hit.name == "Gimmic_UpWallCloset")
        {
            WallClosetSerif();
        }
        else if (_hit.name == "Gimmic_UpBlownShelf")
        {
            BrownShelfSerif();
        }
        else if (_hit.name == "Gimmic_UpCandle")
        {
            CandleSerif();
        }
        else if (_hit.name == "Gimmic_UpBox")
        {
            BoxSerif();
        }
        //Gimmic
        else if (_hit.name.Contains("Curtain"))
        {
            CurtainSwitch();
        }
        else if (_hit.name == "BigWallCloset")
        {
            WallClosetSwitch();
        }
        else if (_hit.name == "Gimmic_UpPost")
        {
            PostSerif();
        }
        else if (_hit.name == "Gimmic_UpFlower")
        {
            FlowerSerif();
        }
        else if (_hit.name == "Gimmic_UpWeb")
        {
            WebSerif();
        }
        else if (_hit.name == "Gimmic_UpGreenBox")
        {
            GreenBoxSerif();
        }
        else if (_hit.name == "Gimmic_UpHouse")
        {
            HouseSerif();
        }
        else if (_hit.name == "Gimmic_UpTree")
        {
            TreeSerif();
        }
        else if (_hit.name == "Gimmic_UpBalance")
        {
            BalanceSerif();
        }
        else if (_hit.name == "Gimmic_UpWaterWorks")
        {
            WaterWorksSerif();
        }
        else if (_hit.name == "Gimmic_UpCakeBox")
        {
            CakeBoxSerif();
        }
        else if (_hit.name == "Gimmic_UpTeaPot")
        {
            TeaPotBoxSerif();
        }
        else if (_hit.name == "Gimmic_UpUnderBox")
        {
            UnderBoxSerif();
        }
        else if (_hit.name == "Gimmic_UpLeft24Cups")
        {
            ManyCupsSerif();
        }
        else if (_hit.name == "Gimmic_UpRight24Cups")
        {
            ManyCupsSerif();
        }
        else if (_hit.name == "TableCross")
        {
            OpenTableCross();
        }
        else if (_hit.name == "Gimmic_UpSignBoard")
        {
            SingBoardSerif();
        }
        else if (_hit.name == "Gimmic_UpRoseGarden")
        {
            RoseGardenSerif();
        }
        else if (_hit.name.Contains("Gimmic_UpTrumpArmy"))
        {
            TrumpArmySerif();
        }
        else if (_hit.name == "Gimmic_UpStaindGlassBtns")
        {
            StaindGlassSerif();
        }
        else if (_hit.name == "Gimmic_UpStaindDoor")
        {
            StaindGlassDoorSerif();
        }
        else if (_hit.name == "Gimmic_UpQueen")
        {
            QueenSerif();
        }
        else if (_hit.name == "Gimmic_UpWarpShelfTop")
        {
            WarpShelfTopSerif();
        }
        else if (_hit.name == "Gimmic_UpWarpShelfBottom")
        {
            WarpShelfBottomSerif();
        }
        else if (_hit.name == "Gimmic_UpWarpDoor")
        {
            WarpDoorSerif();
        }
        else if (_hit.name == "Gimmic_UpEvilClockBelly")
        {
            DiagramSerif();
        }
        else if (_hit.name == "GetDoorParts")
        {
            GetDoorParts(_hit);
        }
        else if (_hit.name == "SetWarpDoornub")
        {
            SetWarpDoornub(_hit);
        }
        else if (_hit.name == "WarpDoorDust")
        {
            ClearnDustDoor();
        }
        else if (_hit.name.Contains("TenkeyBtn"))
        {
            GetTouchedNo(_hit);
        }
    }

    public void ItemUpAction(string _name)
    {
        // Called with an item name; names other than the two below are ignored.
        if (_name == "door_knob")
        {
            WarpDoornobSerif();
        }
        else if (_name == "napkin")
        {
            NapkinSerif();
        }
    }

    public void UIAction(string _uiAction)
    {
        //会話

        if (_uiAction == "WordsAdbance" && startSerifFlag)
        {
            SetStartSerif();
        }

        else if (_uiAction == "WordsAdbance" && dumdySerifFlag)
        {
            DumdyConversation();
        }

        else if (_uiAction == "WordsClose" && clearFlag)
        {
            StageClear();
        }
    }

    void GetDoorParts(Transform _hit)
    {
        // Hides the tapped pickup so it cannot be collected twice, adds item 0, and shows the knob
        // description.
        MyException.SetActive(_hit, false);
        itemManager.ItemGet(0);

        btnManager.GimmicItemAction("door_knob");

        WarpDoornobSerif();
    }

    void SetWarpDoornub(Transform _hit)
    {
        // Only when UseItemCheck reports door_knob does the knob get fitted; otherwise a fixed
        // line says the door has no knob.
        if (itemManager.UseItemCheck("door_knob"))
        {
            itemManager.UseItemViewDisable("door_knob");

            _hit.renderer.enabled = true;
            // Turning off the collider keeps the fitted knob from being tapped again and
            // restarting OpenWarpDoor.
            _hit.collider.enabled = false;

            bgWarpDoornub.SetActive(true);
            serifManager.SetText(serifManager.Serif["ピッタリ"]);

            StartCoroutine("OpenWarpDoor");
        }
        else
        {
            serifManager.SetText("この扉、ドアノブが付いていないわね");
        }
    }

    IEnumerator OpenWarpDoor()
    {
        // Input and the item box stay locked for the 1.2 s wait, then are released after the door
        // sprites change.
        btnManager.EnableDefence();

        itemManager.EnableItemBoxProtect();

        yield return new WaitForSeconds(1.2f);

        warpDoor.SetSprite("up_door_2");
        bgWarpDoor.SetSprite("obj_tobira_02");
        bgOpenDoor0.SetActive(true);
        warpDoornub.SetActive(false);
        bgWarpDoornub.SetActive(false);
        // Dust over the door appears only now, so ClearnDustDoor can have an effect only after the
        // door is open.
        MyException.SetActive(warpDoorDust, true);

        openDoorFlag = true;

        btnManager.DisableDefece();

        itemManager.DisableItemBoxProtect();

    }

    void ClearnDustDoor()
    {
        // Without napkin selected, tapping the dust does nothing.
        if (itemManager.UseItemCheck("napkin"))
        {

            itemManager.UseItemViewDisable("napkin");

            up1Tenkey.SetActive(true);

            // Fades the dust sprite over 0.8 s and deactivates it in the completion callback; the
            // keypad is already shown before the fade starts.
            StartCoroutine(uiManager.GoAlpha_tk2d_0(warpDoorDust, 0.8f, () =>
            {
                MyException.SetActive(warpDoorDust, false);
            }));
        }
    }

    void GetTouchedNo(Transform _hit)
    {
        // "TenkeyBtn" is nine characters long, so "TenkeyBtn2" gives dial 2. A non-numeric suffix
        // throws FormatException, and a number of 3 or more goes past touchCount.
        int _btnNo = int.Parse(_hit.name.Substring(9));//ボタンの右端開始位置のナンバー

        AudioController.Play("TenkeySound");
        touchCount[_btnNo]++;
        // Tapping a dial at 9 gives 10, which is reset to 0. The digit string is then used as the
        // sprite name on both displays.
        if (touchCount[_btnNo] == 10)
        {
            touchCount[_btnNo] = 0;
        }
        tenkeyNumber[_btnNo].SetSprite(touchCount[_btnNo].ToString());
        up1TenkeyNumber[_btnNo].SetSprite(touchCount[_btnNo].ToString());

        AnswerChecker();

    }

    void AnswerChecker()
    {
        // SequenceEqual needs the same length and the same values at each position, so all three
        // dials must be right at once.
        if (touchCount.SequenceEqual(answer))
        {
            AudioController.Play("Match");
            StartCoroutine("Match");
        }
    }

    IEnumerator Match()
    {

        // Locks input and the item box, and disables the keypad before the 1.2 s wait, so no
        // second tap can start Match again.
        btnManager.EnableDefence();

        itemManager.EnableItemBoxProtect();

        AllTenkeyBtnColliderDisable();

        serifManager.SetText(serifManager.Serif["正解"]);

        yield return new WaitForSeconds(1.2f);

        StartClearAnime();
    }

    void AllTenkeyBtnColliderDisable()
    {
        for (int i = 0; i < tenkeyBtn.Length; i++)
        {
            tenkeyBtn[i].collider.enabled = false;
        }
    }

    void StartClearAnime()
    {
        // Repeats the locks already set by Match, then hides btn[2] and starts the
        // ClearAnimationLight clip on clearAnimation.
        btnManager.EnableDefence();

        itemManager.EnableItemBoxProtect();

        btnManager.btn[2].SetActive(false); // テンキーボタンを消す

        clearAnimation.animation.Play("ClearAnimationLight");

        if (btnManager.gimmicUpFlg)
        {
            //Gimmicを見ている間にボタンが消えるため
            btnManager.GimmicClose2();
        }

        if (btnManager.words.activeSelf)
        {
            btnManager.words.SetActive(false);
        }

        // Only btn[0] and btn[1] are checked here, because btn[2] was already hidden above.
        for (int i = 0; i < 2; i++)
        {
            if (btnManager.btn[i].activeSelf)
            {
                btnManager.btn[i].SetActive(false);
            }
        }

        StartCoroutine("ChangeSpirte");

    }

    IEnumerator ChangeSpirte()
    {
        // After 1.5 s it swaps the background door to its open sprite and knob, then runs the same
        // hide check on btn[0] and btn[1], so buttons active at that moment are hidden too.
        yield return new WaitForSeconds(1.5f);

        bgOpenDoor0.SetActive(false);// 扉の完成状態

        bgWarpDoor.SetSprite("obj_tobira_02");//開いた扉

        bgWarpDoornub.SetActive(true);//開いた扉の取っ手

        for (int i = 0; i < 2; i++)
        {
            if (btnManager.btn[i].activeSelf)
            {
                btnManager.btn[i].SetActive(false);
            }
        }
    }

    public void EndedClearAnime()
    {
        // Releases input, shows the closing line, and sets clearFlag so the next WordsClose action
        // in UIAction calls StageClear.
        btnManager.DisableDefece();

        serifManager.EnableSerif("solo", "left");
        serifManager.SetText(serifManager.Serif["色が戻った"]);

        clearFlag = true;
    }
   




    void CurtainSwitch()
    {
        // Swaps which of curtain[0] and curtain[1] is enabled, so curtain needs at least two
        // entries. The first tap disables curtain[0] and enables curtain[1].
        if (curtainSwitch)
        {
            MyException.Enable(curtain[0]);
            MyException.Disable(curtain[1]);

            curtainSwitch = false;
        }
        else
        {
            MyException.Disable(curtain[0]);
            MyException.Enable(curtain[1]);

            curtainSwitch = true;
        }
    }

    void WallClosetSwitch()
    {
        // Alternates the closet sprite; the first tap shows up_kabe_todana_01.
        if (wallClosetSwitch)
        {
            wallCloset.SetSprite("up_kabe_todana_02");
            wallClosetSwitch = false;
        }
        else
        {
            wallCloset.SetSprite("up_kabe_todana_01");
            wallClosetSwitch = true;
        }
    }

    void OpenTableCross()
    {
        // openTableCross and underPipe are hidden or shown together; the first tap hides both.
        if (openTableCrossSwitch)
        {
            MyException.Enable(openTableCross);
            MyException.Enable(underPipe);

            openTableCrossSwitch = false;
        }
        else
        {
            MyException.Disable(openTableCross);
            MyException.Disable(underPipe);

            openTableCrossSwitch = true;
        }
    }

    void SetCharactorsSerif(Transform _hit)
    {
        // Drops the first ten characters, the length of "Charactor_", so "Charactor_Dumdy" yields
        // "Dumdy".
        string _name = _hit.name.Substring(10);

        if (_name.Contains("Dumdy"))
        {
            DumdySerifSelecter();
        }
        else if (_name.Contains("WhiteRabbit"))
        {
            WhiteRabbitSerif();
        }
    }

    void DumdySerifSelecter()
    {
        // Before the napkin has been handed over, a tap starts or continues the step-by-step
        // conversation.
        if (getNapkinFlag)
        {
            DumdySerif();
        }
        else
        {
            DumdyConversation();
        }
    }

    void DumdySerif()
    {
        serifManager.EnableSerif("pear", "left", "dumdy");

        serifManager.RightCharaSpeak("dumdy");
       
        serifManager.SetText(serifManager.Serif["ダムディSerif1"]);
     
    }

    void DumdyConversation()
    {
        // The text for the current step is set before the step's own actions. At step 0 the pair
        // dialogue and advance button appear, and dumdySerifFlag routes each WordsAdbance action
        // back here.
        serifManager.SetText(serifManager.Serif["ダムディ会話" + dumdySerifCount]);

        if (dumdySerifCount == 0)
        {
            serifManager.EnableSerif("pear", "right", "dumdy", "dumdy");
            serifManager.EnabledAdbanceBtn();

            dumdySerifFlag = true;
        }
        else if (dumdySerifCount == 1)
        {
            // Step 1 adds item 1, the napkin, and shows it through GimmicItemAction.
            itemManager.ItemGet(1);
            btnManager.GimmicItemAction("napkin");
        }
        else if (dumdySerifCount == 2)
        {
            // Step 2 removes the advance button and ends the conversation, so later taps on Dumdy
            // go to DumdySerif.
            serifManager.DisabledAdbanceBtn();
            getNapkinFlag = true;
            dumdySerifFlag = false;
        }

        dumdySerifCount++;
    }

    void WhiteRabbitSerif()
    {
        serifManager.EnableSerif("pear", "right", "rabbit_02", "whiteRabbit");
        serifManager.SetText(serifManager.Serif["虹うさぎ"]);
    }


    public void GetReturnGimmicActionName(string _name)
    {
    }

    void ClockUpSerif()
    {
        // Each of these handlers opens the up-view dialogue and shows the text stored under its
        // key.
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["古い時計"]);
    }

    void BookUpSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["本"]);
    }

    void WallClosetSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["壁棚"]);
    }

    void BrownShelfSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["茶色棚"]);
    }

    void CandleSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["ロウソク"]);
    }

    void BoxSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["箱"]);
    }

    void PostSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["郵便箱"]);
    }

    void FlowerSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["花畑"]);
    }

    void WebSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["蜘蛛の巣"]);
    }

    void HouseSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["鳥の巣"]);
    }

    void TreeSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["模様が見える"]);
    }

    void GreenBoxSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["緑の箱"]);
    }

    void BalanceSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["天秤"]);
    }

    void WaterWorksSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["水道"]);
    }

    void CakeBoxSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["ケーキ箱"]);
    }

    void TeaPotBoxSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["ティーポット"]);
    }

    void UnderBoxSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["下の引出し"]);
    }

    void ManyCupsSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["24個カップ"]);
    }

    void PipeSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["パイプ"]);
    }

    void SingBoardSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["看板"]);
    }

    void RoseGardenSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["薔薇園"]);
    }

    void TrumpArmySerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["トランプ兵"]);
    }

    void StaindGlassSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["ステンドグラス"]);
    }

    void StaindGlassDoorSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["光る扉"]);
    }

    void QueenSerif()
    {
        // Uses the paired character dialogue with the queen instead of the up view.
        serifManager.EnableSerif("pear", "right", "queen", "qween");
        serifManager.SetText(serifManager.Serif["女王"]);
    }

    void KeySerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["鍵"]);
    }

    void CoinSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["コイン"]);
    }

    void WarpShelfTopSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["歪み棚"]);
    }

    /// <summary>
    /// Shares its text with WarpShelfTopSerif.
    /// </summary>
    void WarpShelfBottomSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["歪み棚"]);
    }

    void ShelfNumberSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["数字の意味"]);
    }

    /// <summary>
    /// Shows the same text key as StaindGlassDoorSerif.
    /// </summary>
    void WarpDoorSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["光る扉"]);
    }

    void DiagramSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["回路図"]);
    }

    /// <summary>
    /// Reached both from GetDoorParts on pickup and from ItemUpAction when the knob is viewed in
    /// the item box.
    /// </summary>
    void WarpDoornobSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["ドアノブ"]);
    }

    void NapkinSerif()
    {
        // Reached from ItemUpAction when the napkin is viewed in the item box.
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["ナプキン"]);
    }

}
