/*
 * Runs one puzzle room: Action dispatches taps by object name to handlers that show dialogue,
 * toggle the curtains and wall closet, pick up the match box, or turn the four dials of a lock.
 * Solving the lock opens the shelf and enables the match box. A tap on SetFire that passes
 * ItemManager's match check lights the fires and starts the clear chain: StartClearAnime, then
 * ChangeSpirteImages, then EndedClearAnime, which sets clearFlag so the next WordsClose reaches
 * StageClear. Dialogue and input blocking go through the managers found in Start.
 */
using UnityEngine;
using System.Collections;

public class GameManager_St4 : MonoBehaviour
{    
    FlagManager flagManager;
    BtnManager btnManager;
    SerifManager serifManager;
    ItemManager itemManager;
    UIManager uiManager;
    StageManager stageManager;
    public GameObject[] inActivs;
    public GameObject particl;
    public GameObject[] curtain;
    public tk2dSprite wallCloset;
    public tk2dSprite blownShelf;
    public GameObject tenkey;
    /// <summary>
    /// Four dial digit sprites indexed by the digit at the end of a tenkey button name;
    /// alphabetCount holds each dial's current value, kept in the range 0 to 8.
    /// </summary>
    public tk2dSprite[] alphabet;
    int[] alphabetCount = new int[4];
    /// <summary>
    /// Target dial values, compared position by position in AnswerChecker.
    /// </summary>
    int[] answer = { 2, 4, 7, 1 };
    bool curtainSwitch = true;
    public GameObject openShelfTenkey;
    public tk2dSprite matchBox;
    /// <summary>
    /// Paired with upFire by index: the fire loops run to upFire.Length, so this array needs at
    /// least that many entries.
    /// </summary>
    public tk2dSprite[] bgFire;
    public tk2dSpriteCollectionData test;
    public tk2dSprite[] upFire;
    /// <summary>
    /// Each entry gets the sprite named by spriteName at the same index, so spriteName must be at
    /// least as long.
    /// </summary>
    public tk2dSprite[] changeSpriteImages;
    public GameObject clearAnimation;
    bool startSerifFlag = false;
    int startSerifCount = 0;
    int matchCount;
    public string[] spriteName;
    bool clearFlag = false;
    bool wallClosetSwitch = true;


    /// <summary>
    /// Switches on every listed object that starts inactive.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < inActivs.Length; i++)
        {
            if (!inActivs[i].activeSelf)
            {
                inActivs[i].SetActive(true);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Each manager is found by object name; if one is missing, Find returns null and the
        // GetComponent call throws.
        flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
        btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
        serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
        itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();

        StartCoroutine("StageStart");
    }

    IEnumerator StageStart()
    {
        yield return new WaitForSeconds(1.0f);
        SetStartSerif();
    }

    void SetStartSerif()
    {
        btnManager.DisableDefece();
        serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
        serifManager.SetText(serifManager.Serif["開始Serif0"]);
    }

    public void StageClear()
    {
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

    // タッチアクション
    public void Action(Transform _hit)
    {
        string name = _hit.name;

        // Branches are tested top to bottom; Charactor_, Curtain and TenkeyBtn match by substring,
        // so a name holding one of them takes the first such branch, and a name matching nothing
        // is ignored.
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
        else if (_hit.name == "Gimmic_UpMark")
        {
            MarkSerif();
        }
            // カーテン開く
        else if (_hit.name.Contains("Curtain"))
        {
            CurtainSwitch();
        }
            // 棚開く
        else if (_hit.name == "BigWallCloset")
        {
            WallClosetSwitch();
        }
        else if (_hit.name.Contains("TenkeyBtn"))
        {
            GetInputTouchBtn(_hit.name);
        }
        else if (_hit.name == "Item0")
        {
            GetMatchBox();
        }
        else if (_hit.name == "SetFire")
        {
            StartCoroutine("LightOn");
        }
    }

    // Items
    public void ItemUpAction(string _name)
    {
        if (_name == "up_matti_gray")
        {
            MatchBoxSerif();
        }
    }

    // 吹き出し
    public void UIAction(string _uiAction)
    {
        // WordsAdbance replays the opening line only while startSerifFlag is set; WordsClose
        // finishes the stage only after EndedClearAnime has set clearFlag.
        if (_uiAction == "WordsAdbance" && startSerifFlag)
        {
            SetStartSerif();
        }
        else if (_uiAction == "WordsClose" && clearFlag)
        {
            StageClear();
        }
    }

    // マッチ箱取得
    void GetMatchBox()
    {
        // Registers the match under the same name that ItemUpAction and LightOn test for, then
        // shows its pickup line.
        btnManager.GimmicItemAction("up_matti_gray");
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["Itemマッチ"]);
    }

    void GetInputTouchBtn(string _name)
    {
        AudioController.Play("TenkeySound");
        // Button names are T or B, then TenkeyBtn, then the dial index; the first ten characters
        // are that prefix, so TTenkeyBtn2 raises dial 2 and BTenkeyBtn0 lowers dial 0.
        int number = int.Parse(_name.Substring(10));
        if (_name.Substring(0, 1) == "T")
        {
            ChangeUpNumber(number);
        }
        else if (_name.Substring(0, 1) == "B")
        {
            ChangeDownNumber(number);
        }
    }

    void ChangeUpNumber(int _no)
    {
        // Counts wrap over nine values: raising 8 gives 9, which resets to 0; the sprite is then
        // chosen by the digit's text.
        alphabetCount[_no]++;
        if (alphabetCount[_no] >= 9)
        {
            alphabetCount[_no] = 0;
        }
        alphabet[_no].SetSprite(alphabetCount[_no].ToString());

        AnswerChecker();
    }

    void ChangeDownNumber(int _no)
    {
        // Lowering 0 gives -1, which wraps to 8.
        alphabetCount[_no]--;
        if (alphabetCount[_no] <= -1)
        {
            alphabetCount[_no] = 8;
        }
        alphabet[_no].SetSprite(alphabetCount[_no].ToString());

        AnswerChecker();
    }

    void AnswerChecker()
    {
        // Counts positions equal to answer; with the dials at 2, 4, 7, 1 all four match and the
        // lock opens, otherwise the count is cleared for the next try.
        for (int i = 0; i < answer.Length; i++)
        {
            if (answer[i] == alphabetCount[i])
            {
                matchCount++;
            }
        }

        if (matchCount == 4)
        {
            AudioController.Play("Match");
            MatchAnswer();
        }
        else
        {
            UnMatchAnswer();
        }


    }

    void MatchAnswer()
    {
        // The tenkey colliders go off first, so no further presses reach the dials while the shelf
        // opens.
        AllTenkeyColliderOff();
        StartCoroutine("OpenBlownShelf");
    }

    void UnMatchAnswer()
    {
        matchCount = 0;
    }

    void AllTenkeyColliderOff()
    {
        // Finds the four top and four bottom buttons by name; GameObject.Find returns only active
        // objects, and the tenkey is hidden later, in OpenBlownShelf.
        for (int i = 0; i < 4; i++)
        {
            GameObject.Find("TTenkeyBtn" + i).collider.enabled = false;
            GameObject.Find("BTenkeyBtn" + i).collider.enabled = false;
        }
    }

    IEnumerator OpenBlownShelf()
    {
        // Input is blocked through the half-second wait and released at the end.
        btnManager.EnableDefence();
        yield return new WaitForSeconds(0.5f);
        tenkey.SetActive(false);
        blownShelf.SetSprite("up_tyairo_tana_gray_02");
        openShelfTenkey.renderer.enabled = true;
        serifManager.SetText(serifManager.Serif["引出しが開いた"]);
        AudioController.Play("ShelfSound");
        MyException.Enable(matchBox.gameObject);
        btnManager.DisableDefece();
    }

    IEnumerator LightOn()
    {
        // Does nothing if the match check fails; otherwise it consumes the match view, shows each
        // fire pair and starts the clear sequence half a second later.
        if (itemManager.UseItemCheck("up_matti_gray", true))
        {
            AudioController.Play("FireOn");
            itemManager.UseItemViewDisable("up_matti_gray");
            for (int i = 0; i < upFire.Length; i++)
            {
                upFire[i].renderer.enabled = true;
                bgFire[i].renderer.enabled = true;
            }
            yield return new WaitForSeconds(0.5f);
            StartClearAnime();
        }
    }

    void ChageFireSprite ()
    {
        bgFire[0].Collection = test;
        bgFire[0].SetSprite(string.Empty);
    }
    
    void StartClearAnime()
    {
        // Input stays blocked from here until EndedClearAnime calls DisableDefece.
        btnManager.EnableDefence();
        btnManager.btn[2].SetActive(false);
        clearAnimation.animation.Play("ClearAnimationLight");
        if (btnManager.gimmicUpFlg)
        {
            btnManager.GimmicClose();
        }
        for (int i = 0; i < 2; i++)
        {
            if (btnManager.btn[i].activeSelf)
            {
                btnManager.btn[i].SetActive(false);
            }
        }

        StartCoroutine("ChangeSpirteImages");
    }

    IEnumerator ChangeSpirteImages()
    {
        // Waits 1.5 seconds into the clear animation, then swaps the images and sets every fire
        // pair to the up_hi sprite.
        yield return new WaitForSeconds(1.50f);
        for (int i = 0; i < changeSpriteImages.Length; i++)
        {
            changeSpriteImages[i].SetSprite(spriteName[i]);
        }
    
        for (int i = 0; i < upFire.Length; i++)
        {
            bgFire[i].SetSprite("up_hi");
            upFire[i].SetSprite("up_hi");
        }
    }

    /// <summary>
    /// Releases input, shows the closing line and sets clearFlag, which UIAction needs before
    /// WordsClose can call StageClear.
    /// </summary>
    public void EndedClearAnime()
    {
        btnManager.DisableDefece();
        serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
        serifManager.SetText(serifManager.Serif["色が戻った"]);
        clearFlag = true;
    }

    void CurtainSwitch()
    {
        // Alternates between the two curtain objects; because the switch starts true, the first
        // tap shows curtain 0 and hides curtain 1.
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
        // Because the switch starts true, the first tap shows the _02 closet sprite and the next
        // returns to _01.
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

    // キャラクター毎のセリフ設定
    void SetCharactorsSerif(Transform _hit)
    {
        // A name containing Charactor_ has at least ten characters, so Substring(10) cannot throw;
        // it returns the text after the first ten characters.
        string serifName = _hit.name.Substring(10);
    }

    void ClockUpSerif()
    {
        // Each Up handler opens the upper dialogue and shows one fixed line looked up by key in
        // serifManager.Serif.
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
        serifManager.SetText(serifManager.Serif["光るロウソク"]);
    }

    void BoxSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["箱"]);
    }

    void MarkSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["何の模様"]);
    }

    void MatchBoxSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["Itemマッチ"]);
    }
}
