/*
 * Runs the same stage flow as GameManager_St8, with a four-digit post puzzle in its place. Each
 * PostBtn press steps one digit from 0 to 9 in numberCount and shows it on the matching number
 * sprite. When the first four digits equal answer, OpenPost opens the post covers, swaps the key
 * panel for the opened cover and starts the clear animation. ChangeSpirte then recolors bgRoom2
 * and shows multiplyImage, and EndedClearAnime sets clearFlag so that closing the dialogue calls
 * StageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager_St9 : MonoBehaviour {
    private FlagManager flagManager;
    private BtnManager btnManager;
    private SerifManager serifManager;
    private ItemManager itemManager;
    private UIManager uiManager;
    private StageManager stageManager;

    public int startRoomNo;
    public GameObject[] inActivs;
    public GameObject particl;
    public GameObject[] curtain;
    public tk2dSprite wallCloset;
    public tk2dSprite blownShelf;
    public tk2dSprite box;
    public GameObject greenOpenBox;

    public GameObject tenkey;
    /// <summary>
    /// Digit sprites, indexed like numberCount; each shows the sprite named "0" to "9".
    /// </summary>
    public tk2dSprite[] number;
    /// <summary>
    /// Colliders of the digit buttons; all are disabled once the answer matches.
    /// </summary>
    public GameObject[] postBtn;
    public GameObject openCoverTenkey;
    /// <summary>
    /// Every cover gets the opened sprite in OpenPost.
    /// </summary>
    public tk2dSprite[] postCover;
    public tk2dSprite bgRoom2;
    public GameObject multiplyImage;

    public GameObject clearAnimation;

    bool startSerifFlag;
    int startSerifCount;
    int matchCount = 0;
    /// <summary>
    /// Has six slots, but AnswerChecker reads only indices 0 to 3, the length of answer.
    /// </summary>
    int[] numberCount = new int[6];
    /// <summary>
    /// Target digits for the first four buttons.
    /// </summary>
    int[] answer = new int[] { 6, 5, 7, 6 };
    bool clearFlag;

    bool curtainSwitch;
    bool wallClosetSwitch;

    void Awake()
    {
        for (int i = 0; i < inActivs.Length; i++)
        {
            // Switches every listed object on before Start runs the stage sequence.
            if (!inActivs[i].activeSelf) { inActivs[i].SetActive(true); }
        }
    }

    void Start()
    {
        // Each manager must exist and be active under this exact name, or GetComponent on the null
        // result throws NullReferenceException.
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
        btnManager.DisableDefece();
        serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
        serifManager.SetText(serifManager.Serif["次はどこ？"]);
    }

    public void StageClear()
    {
        btnManager.EnableClearBtn();
        if (btnManager.words.activeSelf) { btnManager.words.SetActive(false); }
        for (int i = 0; i < btnManager.btn.Length; i++)
        {
            if (btnManager.btn[i].activeSelf) { btnManager.btn[i].SetActive(false); }
        }
    }

    /// <summary>
    /// Same routing as St8, without the bottle branch. PostBtn is the last check, so an earlier
    /// Contains branch wins for names that fit both.
    /// </summary>
    public void Action(Transform _hit)
    {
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

        else if (_hit.name.Contains("PostBtn"))
        {
            GetInputTouchBtn(_hit.name);
        }

    }

    public void ItemUpAction(string _name)
    {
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

    void GetInputTouchBtn(string _name)
    {
        int pushedNo;
        // "PostBtn" is 7 characters, so "PostBtn2" parses to 2. The index must be valid for both
        // numberCount and number.
        pushedNo = int.Parse(_name.Substring(7));
            
            AudioController.Play("TenkeySound");
            // Digits only step up. Nine presses take a button from 0 to 9, and the tenth wraps it
            // back to 0.
            ChangeUpAlphabet(pushedNo);

    }

    void ChangeUpAlphabet(int _no)
    {
        numberCount[_no]++;
        // Wraps at 10: a digit at 9 goes to 10, then resets to 0.
        if (numberCount[_no] >= 10) { numberCount[_no] = 0; }
        number[_no].SetSprite(numberCount[_no].ToString());
        AnswerChecker();
    }

    void AnswerChecker()
    {
        for (int i = 0; i < answer.Length; i++)
        {
            // Matches only when the first four digits read 6, 5, 7, 6; slots 4 and 5 are never
            // compared.
            if (answer[i] == numberCount[i]) { matchCount++; }
        }

        if (matchCount == 4)
        {
            AudioController.Play("Match");
            MatchAnswer();
        }
        else { UnMatchAnswer(); }
    }

    void MatchAnswer()
    {
        AllTenkeyColliderOff();
        serifManager.SetText(serifManager.Serif["正解"]);
        StartCoroutine("OpenPost");
    }

    void UnMatchAnswer()
    {
        // Zeroing after each failure makes every check start its count from zero.
        matchCount = 0;
    }

    void AllTenkeyColliderOff()
    {
        // Blocks further presses once solved, so matchCount stays at 4.
        for (int i = 0; i < postBtn.Length; i++) { postBtn[i].collider.enabled = false; }
    }

    /// <summary>
    /// Input defence on; after 0.5 s the covers open with a sound, and the key panel is replaced by
    /// the opened cover; 1.2 s later the clear animation starts.
    /// </summary>
    IEnumerator OpenPost()
    {
        btnManager.EnableDefence();
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < postCover.Length; i++)
        {
            postCover[i].SetSprite("up_post_open");
        }

        AudioController.Play("ShelfSound");
        tenkey.SetActive(false);
        openCoverTenkey.renderer.enabled = true;
        
        yield return new WaitForSeconds(1.2f);
        StartClearAnime();
    }

    void StartClearAnime()
    {
        // Needs at least three btnManager.btn entries.
        btnManager.btn[2].SetActive(false);
        clearAnimation.animation.Play("ClearAnimationLight");
        if (btnManager.gimmicUpFlg) { btnManager.GimmicClose2(); }
        if (btnManager.words.activeSelf) { btnManager.words.SetActive(false); }
        for (int i = 0; i < 2; i++)
        {
            if (btnManager.btn[i].activeSelf) { btnManager.btn[i].SetActive(false); }
        }
        // The recolor happens 1.5 s into the clear animation.
        StartCoroutine("ChangeSpirte");
    }

    IEnumerator ChangeSpirte()
    {
        yield return new WaitForSeconds(1.5f);
        // Tints the room background with a fixed opaque color and shows the overlay image.
        bgRoom2.color = new Color(0.6431373f, 0.7058824f, 0.8313726f, 1.0f);
        multiplyImage.renderer.enabled = true;
    }

    public void EndedClearAnime()
    {
        btnManager.DisableDefece();
        serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
        // Sets clearFlag, so the next WordsClose calls StageClear.
        serifManager.SetText(serifManager.Serif["色が戻った"]);
        clearFlag = true;
    }

    void CurtainSwitch()
    {
        // The first tap, with the flag false, hides curtain[0] and shows curtain[1]; each later
        // tap swaps them back.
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
        // Alternates the closet sprite on each tap, beginning with _01.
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
    }

    void ClockUpSerif()
    {
        // Same pattern as the St8 handlers, some with keys of their own; each key must be present
        // in serifManager.Serif.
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
        serifManager.SetText(serifManager.Serif["光る郵便箱"]);
    }

    void FlowerSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["花数え"]);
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
}
