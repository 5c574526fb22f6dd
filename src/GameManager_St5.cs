/*
 * Runs a room where repeated taps on a wall block break it open and reveal a button; pressing that
 * button opens a box, which leads to the clear sequence. Action dispatches taps by object name.
 * PlayBlockAnime counts hits in touchCount, and OpenBox sets openBoxFlag so UIAction's next
 * BtnClose starts StartClearAnime. The opening dialogue is two lines driven by startSerifCount and
 * startSerifFlag. Clearing ends when EndedClearAnime sets clearFlag and a WordsClose reaches
 * StageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager_St5 : MonoBehaviour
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
    public tk2dSprite bgWallBtn;
    /// <summary>
    /// Animated one after another on each block hit, each with an animation named FallDustAnime
    /// plus its index.
    /// </summary>
    public GameObject[] wallDust;
    /// <summary>
    /// Crack overlays: index 1 appears at the second hit, index 0 at the fourth.
    /// </summary>
    public GameObject[] crack;
    public GameObject wallButton;
    public tk2dSprite box;
    public tk2dSprite doorCharacter;
    public GameObject clearAnimation;

    bool startSerifFlag = false;
    int startSerifCount = 0;

    /// <summary>
    /// Block hits so far; the cracks and the button appear only at exactly 2, 4 and 6.
    /// </summary>
    int touchCount = 0;
    bool enableBtnFlag = false;

    bool openBoxFlag = false;
    bool clearFlag = false;
    bool curtainSwitch = false;
    bool wallClosetSwitch = false;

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
        // Each manager is found by object name; a missing one makes the GetComponent call throw.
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
        serifManager.SetText(serifManager.Serif["開始Serif" + startSerifCount]);

        // The first call opens the dialogue and the advance button and sets startSerifFlag so
        // UIAction forwards WordsAdbance, and the count becomes 1. The second call removes the
        // button, clears the flag and returns before incrementing, so later advances are ignored.
        if (startSerifCount == 0)
        {
            serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
            serifManager.EnabledAdbanceBtn();
            startSerifFlag = true;
        }
        else if (startSerifCount == 1)
        {
            serifManager.DisabledAdbanceBtn();
            startSerifFlag = false;
            return;
        }

        startSerifCount++;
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

        // Tested top to bottom; Charactor_ and Curtain match by substring, the other names must
        // match exactly, and unmatched names are ignored.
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
        else if (_hit.name == "Gimmic_UpWall")
        {
            WallSerif();
        }
            // カーテン開く
        else if (_hit.name.Contains("Curtain"))
        {
            CurtainSwitch();
        }
        else if (_hit.name == "BigWallCloset")
        {
            WallClosetSwitch();
        }
        else if (_hit.name == "UpBlock")
        {
            StartCoroutine(PlayBlockAnime(_hit));
        }
        else if (_hit.name == "WallButton")
        {
            // Disabling the collider before starting the coroutine keeps a second tap from running
            // OpenBox again.
            _hit.collider.enabled = false;
            StartCoroutine("OpenBox");
        }
    }

    // Items
    public void ItemUpAction(string _name)
    {
    }

    // 吹き出し
    public void UIAction(string _uiAction)
    {
        // BtnClose starts the clear sequence only after OpenBox has set openBoxFlag; WordsClose
        // calls StageClear only after EndedClearAnime sets clearFlag.
        if (_uiAction == "WordsAdbance" && startSerifFlag)
        {
            SetStartSerif();
        }
        else if (_uiAction == "BtnClose" && openBoxFlag)
        {
            StartClearAnime();
        }
        else if (_uiAction == "WordsClose" && clearFlag)
        {
            StageClear();
        }
    }

    IEnumerator PlayBlockAnime(Transform _hit)
    {
        // Input is blocked for the whole hit, dust delays included, and released at the end.
        btnManager.EnableDefence();
        AudioController.Play("BeetWall");
        touchCount++;
        for (int i = 0; i < wallDust.Length; i++)
        {
            // Each dust animation starts 0.2 seconds after the previous one, so with three dust
            // objects a hit takes 0.6 seconds before the count is checked.
            wallDust[i].animation.Play("FallDustAnime" + i);
            yield return new WaitForSeconds(0.2f);
        }
        if (touchCount == 2)
        {
            crack[1].renderer.enabled = true;
        }
        else if (touchCount == 4)
        {
            crack[0].renderer.enabled = true;
        }
        else if (touchCount == 6)
        {
            // At the sixth hit the block is hidden and the wall button and broken-wall background
            // appear; the extra 1.2 second wait keeps input blocked while the line shows, and hits
            // at odd counts only play dust.
            MyException.SetActive(_hit, false);
            MyException.Enable(wallButton);
            bgWallBtn.SetSprite("bg_kabe_burokku_s_02");
            serifManager.SetText(serifManager.Serif["ボタン？"]);
            enableBtnFlag = true;
            yield return new WaitForSeconds(1.20f);
        }
        btnManager.DisableDefece();
    }

    IEnumerator OpenBox()
    {
        // Closes the current gimmick view, opens the box view, waits one second, then shows the
        // open box; input stays blocked throughout.
        btnManager.EnableDefence();
        yield return new WaitForSeconds(0.5f);
        btnManager.GimmicClose();
        btnManager.GimmicAction("UpBox");
        serifManager.DisableUpSerif();
        yield return new WaitForSeconds(1.0f);
        box.SetSprite("up_hako_02");
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["箱が開いた"]);
        AudioController.Play("openDoor");
        openBoxFlag = true;
        btnManager.DisableDefece();
    }

    void StartClearAnime()
    {
        // Input stays blocked until EndedClearAnime releases it.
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
        // After 1.5 seconds the view moves right, buttons 0 and 1 are hidden again and the door
        // sprite changes.
        yield return new WaitForSeconds(1.50f);
        btnManager.ArrowMove("Right");
        for (int i = 0; i < 2; i++)
        {
            if (btnManager.btn[i].activeSelf)
            {
                btnManager.btn[i].SetActive(false);
            }
        }
        doorCharacter.SetSprite("anime_chara_doanobu_01");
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
        // Because the switch starts false, the first tap hides curtain 0 and shows curtain 1.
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
        // Because the switch starts false, the first tap shows the _01 sprite and the next shows
        // _02.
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
        // A name containing Charactor_ has at least ten characters, so Substring(10) cannot throw.
        string serifName = _hit.name.Substring(10);
    }

    void ClockUpSerif()
    {
        // Each Up handler opens the upper dialogue and shows one fixed line looked up by key.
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
        serifManager.SetText(serifManager.Serif["光る箱"]);
    }

    void MarkSerif()
    {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["何の模様"]);
    }

    void WallSerif()
    {
        serifManager.EnableUpSerif();
        // The line changes once the sixth block hit has set enableBtnFlag.
        if (enableBtnFlag)
        {
            serifManager.SetText(serifManager.Serif["ボタン？"]);
        }
        else
        {
            serifManager.SetText(serifManager.Serif["何か出てる"]);
        }
    }
}
