/*
 * Runs one stage of room interactions and a six-dial puzzle. Start finds the scene's managers,
 * then a coroutine moves to the start room and shows an opening line. Taps come in through Action,
 * ItemUpAction and UIAction, which route by object name or action string to handlers; most of
 * these just show a line from serifManager.Serif. Solving the dials runs a timed reveal and then
 * the clear animation. EndedClearAnime sets clearFlag, so that the next WordsClose reaches
 * StageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager_St8 : MonoBehaviour {
    private FlagManager flagManager;
    private BtnManager btnManager;
    private SerifManager serifManager;
    private ItemManager itemManager;
    private UIManager uiManager;
    private StageManager stageManager;

    public int startRoomNo;
    /// <summary>
    /// Every object listed here is switched on in Awake, whatever its active state in the scene.
    /// </summary>
    public GameObject[] inActivs;
    public GameObject particl;
    public GameObject[] curtain;
    public tk2dSprite wallCloset;
    public tk2dSprite blownShelf;
    public tk2dSprite box;
    public GameObject greenOpenBox;
    /// <summary>
    /// One sprite per dial, indexed like alphabetCount; each shows the sprite named by its dial's
    /// current value, "0" to "11".
    /// </summary>
    public tk2dSprite[] alphabet;
    public GameObject[] glassBtn;
    public GameObject[] spider;
    /// <summary>
    /// After clearing, ChangeSpirte gives changeSpriteImage[i] the sprite spriteName[i], so
    /// spriteName needs at least as many entries.
    /// </summary>
    public tk2dSprite[] changeSpriteImage;
    public string[] spriteName;
    public GameObject clearAnimation;

    bool startSerifFlag;
    int startSerifCount;
    /// <summary>
    /// Filled by AnswerChecker. UnMatchAnswer zeroes it after every failed check, so each new check
    /// counts from zero.
    /// </summary>
    int matchCount = 0;
    /// <summary>
    /// Current value of each of the six dials, kept in 0 to 11; all start at 0.
    /// </summary>
    int[] alphabetCount = new int[6];
    /// <summary>
    /// Target value for each dial, compared index by index with alphabetCount.
    /// </summary>
    int[] answer = new int[] { 11, 10, 4, 9, 1, 7 };
    /// <summary>
    /// Set only by EndedClearAnime; UIAction checks it before calling StageClear.
    /// </summary>
    bool clearFlag;

    /// <summary>
    /// Toggle states for the curtain pair and the wall closet sprite; both start false.
    /// </summary>
    bool curtainSwitch;
    bool wallClosetSwitch;

    void Awake() 
    {
        for (int i = 0; i < inActivs.Length; i++) 
        {
            // Awake runs before Start, so these objects are already active when the stage sequence
            // begins.
            if (!inActivs[i].activeSelf) { inActivs[i].SetActive(true); }
        }
    }

    void Start()
    {
        // GameObject.Find matches exact names and only finds active objects. If a manager is
        // missing or inactive, GetComponent is called on null and throws NullReferenceException.
        flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
        btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
        serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
        itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();

        // The coroutine is started by its name string, so renaming StageStart breaks this without
        // a compile error.
        StartCoroutine("StageStart");
    }

    IEnumerator StageStart()
    {
        // Waits 0.1 s before moving to the start room, then 1 s more before showing the first
        // line.
        yield return new WaitForSeconds(0.1f);
        StartRoomSet();
        yield return new WaitForSeconds(1.0f);
        SetStartSerif();
    }

    void StartRoomSet()
    {
        btnManager.TapMoveRoom(0, startRoomNo);
    }

    void SetStartSerif()
    {
        // Also called from UIAction on WordsAdbance while startSerifFlag is set, which shows the
        // same line again.
        btnManager.DisableDefece();
        serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
        serifManager.SetText(serifManager.Serif["次はどこ？"]);
    }

    public void StageClear()
    {
        btnManager.EnableClearBtn();
        // Hides the words panel and every entry of btnManager.btn that is currently active,
        // leaving the clear button enabled.
        if (btnManager.words.activeSelf) { btnManager.words.SetActive(false); }
        for (int i = 0; i < btnManager.btn.Length; i++)
        {
            if (btnManager.btn[i].activeSelf) { btnManager.btn[i].SetActive(false); }
        }
    }

    public void Action(Transform _hit)
    {
        // Contains checks (Charactor_, Curtain, GlassBtn) match anywhere in a name, so when a name
        // fits several branches, the earliest one wins. Names that match no branch are ignored.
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
        else if (_hit.name == "BgButtle2")
        {
            // This one object opens two different views, depending on whether the dials have been
            // solved.
            ButtoleUpSelector();
        }


        else if (_hit.name.Contains("GlassBtn"))
        {
            GetInputTouchBtn(_hit.name);
        }

    }

    public void ItemUpAction(string _name)
    {
        // Only the memo item has a handler; any other item name does nothing.
        if (_name == "item_memo_st08")
        {
            MemoSerif();
        }
    }

    public void UIAction(string _uiAction)
    {
        if (_uiAction == "WordsAdbance")
        {
            if (startSerifFlag) { SetStartSerif(); }
        }
        else if (_uiAction == "WordsClose")
        {
            if (clearFlag) { StageClear(); }
        }
    }

    void ButtoleUpSelector()
    {
        // MatchAnswer sets this flag. After that the bottle view opens; before it, the dial panel
        // opens.
        if (flagManager.Flag["ビン開"]) { ButtoleSerif(); }
        else { TenkeySerif(); }
    }

    void GetInputTouchBtn(string _name)
    {
        // "GlassBtnTop" is 11 characters, so "GlassBtnTop3" parses to 3, and "GlassBtnBottom" is
        // 14. The suffix must be a number from 0 to 5; anything else makes int.Parse or the array
        // index throw.
        if (_name.Contains("Top"))
        {
            int pushedNo = int.Parse(_name.Substring(11));
            Debug.Log("--------> Top pushedNo ===== " + pushedNo);
            ChangeUpAlphabet(pushedNo);
        }
        else if (_name.Contains("Bottom"))
        {
            int pushedNo = int.Parse(_name.Substring(14));
            Debug.Log("--------> Bottom pushedNo ===== " + pushedNo);
            ChangeDownAlphabet(pushedNo);
        }
        // The key sound plays for every GlassBtn name, even one with neither Top nor Bottom.
        AudioController.Play("TenkeySound");
    }

    void ChangeUpAlphabet(int _no)
    {
        // Steps up with wraparound: a dial at 11 goes to 12, then resets to 0.
        alphabetCount[_no]++;
        if (alphabetCount[_no] >= 12) { alphabetCount[_no] = 0; }
        alphabet[_no].SetSprite(alphabetCount[_no].ToString());
        AnswerChecker();
    }

    void ChangeDownAlphabet(int _no)
    {
        // Steps down with wraparound: a dial at 0 goes to -1, then is set to 11.
        alphabetCount[_no]--;
        if (alphabetCount[_no] <= -1) { alphabetCount[_no] = 11; }
        alphabet[_no].SetSprite(alphabetCount[_no].ToString());
        AnswerChecker();
    }

    void AnswerChecker()
    {
        // Counts how many dials equal their target; this runs after every single press.
        for (int i = 0; i < answer.Length; i++)
        {
            if(answer[i] == alphabetCount[i]) { matchCount++; }
        }

        // Passes only when all six match, that is, alphabetCount reads {11, 10, 4, 9, 1, 7}.
        if (matchCount == 6)
        {
            AudioController.Play("Match");
            MatchAnswer();
        }
        else { UnMatchAnswer(); }
    }

    void MatchAnswer()
    {
        // Turns off every dial's collider, so no more presses arrive and matchCount is never reset
        // after a match.
        AllTenkeyColliderOff();
        flagManager.Flag["ビン開"] = true;
        serifManager.SetText(serifManager.Serif["正解"]);
        // Started by name string, like StageStart.
        StartCoroutine("OpenFreeSpider");
    }

    void UnMatchAnswer()
    {
        matchCount = 0;
    }

    void AllTenkeyColliderOff()
    {
        for(int i=0;i<glassBtn.Length;i++) { glassBtn[i].collider.enabled = false; }
    }

    /// <summary>
    /// Timed reveal, about six seconds in all: input defence on; after 1 s the bottle view; after 1
    /// s spider[0] shows for 1 s; then the view switches to the web, where spider[1] appears with a
    /// line; 1.5 s later the clear animation starts.
    /// </summary>
    IEnumerator OpenFreeSpider()
    {
        btnManager.EnableDefence();
        yield return new WaitForSeconds(1.0f);

        btnManager.GimmicAction("UpButtle2");
        yield return new WaitForSeconds(1.0f);

        spider[0].renderer.enabled = true;
        yield return new WaitForSeconds(1.0f);

        spider[0].renderer.enabled = false;
        yield return new WaitForSeconds(1.0f);

        btnManager.GimmicClose2();
        btnManager.GimmicAction("UpWeb");
        yield return new WaitForSeconds(0.5f);

        spider[1].renderer.enabled = true;
        serifManager.SetText(serifManager.Serif["蜘蛛帰る"]);

        yield return new WaitForSeconds(1.5f);
        StartClearAnime();
    }

    void StartClearAnime()
    {
        // Uses btn[0] to btn[2], so btnManager.btn needs at least three entries.
        btnManager.btn[2].SetActive(false);
        clearAnimation.animation.Play("ClearAnimationLight");
        // Closes an open gimmick view only when gimmicUpFlg reports that one is up.
        if (btnManager.gimmicUpFlg) { btnManager.GimmicClose2(); }
        if (btnManager.words.activeSelf) { btnManager.words.SetActive(false); }
        for (int i = 0; i < 2; i++)
        {
            if (btnManager.btn[i].activeSelf) { btnManager.btn[i].SetActive(false); }
        }

        // ChangeSpirte waits 1.5 s, so the sprite swap lands while the clear animation is already
        // playing.
        StartCoroutine("ChangeSpirte");
    }

    IEnumerator ChangeSpirte()
    {
        yield return new WaitForSeconds(1.5f);
        // Pairs each image with the name at the same index; a shorter spriteName throws
        // IndexOutOfRangeException.
        for (int i = 0; i < changeSpriteImage.Length; i++)
        {
            changeSpriteImage[i].SetSprite(spriteName[i]);
        }
    }

    public void EndedClearAnime()
    {
        // Shows the closing line and sets clearFlag; closing that dialogue then reaches StageClear
        // through UIAction.
        btnManager.DisableDefece();
        serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
        serifManager.SetText(serifManager.Serif["色が戻った"]);
        clearFlag = true;
    }

    void CurtainSwitch()
    {
        // Swaps which of the two curtain objects is shown. The first tap, with the flag false,
        // hides curtain[0] and shows curtain[1].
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
        // Alternates sprites; the first tap, with the flag false, sets the _01 sprite.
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

    void SetCharactorsSerif(Transform _hit)
    {
        // Strips the 10-character "Charactor_" prefix, so "Charactor_Cat" gives "Cat"; no other
        // character name has a handler.
        string CharaName = _hit.name.Substring(10);
        if (CharaName == "Cat") { CatSerifSelecter(); }
    }

    void CatSerifSelecter()
    {
        // The first talk hands over the memo and sets MemoGet, so every later talk gets the other
        // line.
        if (flagManager.Flag["MemoGet"])
        {
            CatSerif();
        }
        else
        {
            CatConversationserif();
        }
    }

    void CatSerif()
    {
        serifManager.EnableSerif("pear", "left", "cat", string.Empty);
        serifManager.RightCharaSpeak("cat", string.Empty);
        serifManager.SetText(serifManager.Serif["猫Serif3"]);
    }

    void CatConversationserif()
    {
        // Adds item 0, shows the memo pickup and records MemoGet in one step, so it only happens
        // on the first talk.
        itemManager.ItemGet(0);
        btnManager.GimmicItemAction("item_memo_st08");
        flagManager.Flag["MemoGet"] = true;
        serifManager.EnableSerif("pear", "left", "cat", string.Empty);
        serifManager.RightCharaSpeak("cat", string.Empty);
        serifManager.SetText(serifManager.Serif["猫から貰う"]);
    }

    void ClockUpSerif()
    {
        // Every inspection handler below follows this pattern: open the dialogue for the close-up
        // view, then show the line stored under its key.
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
        serifManager.SetText(serifManager.Serif["光る蜘蛛の巣"]);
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

    void MemoSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["なんのメモ？"]);
    }
    
    void ButtoleSerif()
    {
        // Opens the same view that OpenFreeSpider opens after the puzzle is solved.
        btnManager.GimmicAction("UpButtle2");
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["ビン"]);
    }

    void TenkeySerif()
    {
        // Opens the dial panel whose GlassBtn presses reach GetInputTouchBtn.
        btnManager.GimmicAction("UpTenkey");
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["答えは何？"]);
    }
}
