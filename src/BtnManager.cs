/*
 * Takes each left-click on a stage screen, casts a ray to the first collider hit, and routes the
 * tap by the hit object's name. Conversation buttons, close buttons, room arrows, the clear
 * button, item slots, pickable items, close-up triggers, characters, and stage 3's keypad and
 * gravity switch each go to their manager. The tap is then also sent to the GameManager object as
 * "Action", except while a conversation is open. The class also tracks which of the four rooms is
 * shown and opens and closes the gimmick and item close-ups. Objects it later hides are found
 * first and cached, because Find cannot see inactive ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class BtnManager : MonoBehaviour {

    /// <summary>
    /// Held as a plain GameObject and reached only through SendMessage, since the script on it
    /// differs from stage to stage.
    /// </summary>
    GameObject gameManager;
    FlagManager flagManager;
    SerifManager serifManager;
    ItemManager itemManager;
    StageManager stageManager;
    //---ステージ3だけ(ゲームマネージャの代わりにここから呼びます)
    TenkeyColorChange tenkeyColorChange;
    /// <summary>
    /// Set only on stage 3, like tenkeyColorChange; both stay null elsewhere and are used only
    /// behind NowStage == 3 checks.
    /// </summary>
    GSystemManager gSystemManager;
    int NowStage;

    //---ボタン 0:左矢印 1:右矢印 2:ギミックUPの× 3:その他 4:アイテムUPの×
    public GameObject[] btn;
    public tk2dSprite[] btnSprite;
    readonly string[] btnName = { "BtnLeft", "BtnRight", "BtnClose", "Btn3", "BtnClose2" };
    //---会話ウィンドウ
    public GameObject words;
    public GameObject wordsClose;
    public GameObject wordsAdbance;
    //---クリアボタン
    public GameObject clearBtn;

    //---ギミックUP中か、アイテムUP中か
    public bool gimmicUpFlg;
    public bool gimmicItemUpFlg;
    //---今いる部屋の番号(時計回り 左0、上1、右2、下3)
    public int stateNo;

    //---開いているギミックUP(一度非表示にするとFindで探せないので覚えておきます)
    GameObject gimmicUpObj;
    Dictionary<string, GameObject> gimmicUpObjs = new Dictionary<string, GameObject>();
    Dictionary<int, GameObject> rooms = new Dictionary<int, GameObject>();
    //---アイテムUPのスプライトと、そのスプライト名(閉じる時にアイテムマネージャへ渡す)
    tk2dSprite itemUp;
    string itemUpName = string.Empty;

    //---防御壁(有効な間はタップを受け付けない)
    bool defenceFlg;

    // Use this for initialization
    void Start ()
    {
        // Reads what follows the first two characters of the scene name, so "st12" gives 12; a
        // remainder that is not an integer makes int.Parse throw.
        NowStage = int.Parse(Application.loadedLevelName.Substring(2));
        gameManager = GameObject.Find("GameManager");
        flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
        serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
        itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
        stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();
        if (NowStage == 3)
        {
            tenkeyColorChange = GameObject.Find("TenkeyColorChange").GetComponent<TenkeyColorChange>();
            gSystemManager = GameObject.Find("GSystem").GetComponent<GSystemManager>();
        }

        // Sized from btnName, so index i always means btnName[i]; each named button must be active
        // here, or Find returns null and GetComponent throws.
        btn = new GameObject[btnName.Length];
        btnSprite = new tk2dSprite[btnName.Length];
        for (int i = 0; i < btn.Length; i++)
        {
            btn[i] = GameObject.Find(btnName[i]);
            btnSprite[i] = btn[i].GetComponent<tk2dSprite>();
        }
        words = GameObject.Find("Words");
        wordsClose = GameObject.Find("WordsClose");
        wordsAdbance = GameObject.Find("WordsAdbance");
        clearBtn = GameObject.Find("ClearBtn");
        itemUp = GameObject.Find("ItemUp").GetComponent<tk2dSprite>();

        //非アクティブだとFindで見つからないので、見つけてから隠します
        if (words.activeSelf)
        {
            words.SetActive(false);
        }
        if (wordsClose.activeSelf)
        {
            wordsClose.SetActive(false);
        }
        if (wordsAdbance.activeSelf)
        {
            wordsAdbance.SetActive(false);
        }
        if (clearBtn.activeSelf)
        {
            clearBtn.SetActive(false);
        }
        if (btn[2].activeSelf)
        {
            btn[2].SetActive(false);
        }
        if (btn[4].activeSelf)
        {
            btn[4].SetActive(false);
        }
        if (itemUp.gameObject.activeSelf)
        {
            itemUp.gameObject.SetActive(false);
        }
    }

    void Update ()
    {
        //防御壁が有効な間は何もしない
        if (defenceFlg)
        {
            // While the defence is on, nothing can be tapped, not even the conversation buttons.
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (Camera.main == null) return;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayHit;
            // Physics.Raycast skips disabled colliders, so an object whose collider is switched
            // off cannot be tapped; the nearest hit is the one handled.
            if (Physics.Raycast(ray, out rayHit, Mathf.Infinity))
            {
                TapAction(rayHit.transform);
            }
        }
    }

    //---タップされたものに応じて処理を振り分ける
    void TapAction(Transform _hit)
    {
        string hitName = _hit.name;

        //会話中は会話ウィンドウのボタンだけ
        if (flagManager.Flag["会話"])
        {
            if (hitName == "WordsAdbance")
            {
                gameManager.SendMessage("UIAction", "WordsAdbance");
            }
            else if (hitName == "WordsClose")
            {
                serifManager.DisableSerif();
                gameManager.SendMessage("UIAction", "WordsClose");
            }
            // Returning here keeps every tap made during a conversation, including taps on the
            // window buttons, from reaching the GameManager's "Action".
            return;
        }

        //ギミックUPの×
        if (hitName == "BtnClose")
        {
            GimmicClose();
            serifManager.DisableUpSerif();
            gameManager.SendMessage("UIAction", "BtnClose");
        }
        //アイテムUPの×
        else if (hitName == "BtnClose2")
        {
            // The item name is passed first because GimmicItemClose clears itemUpName to empty.
            itemManager.BtnClose2Push(itemUpName);
            GimmicItemClose();
        }
        //部屋移動の矢印
        else if (hitName == "BtnLeft" || hitName == "BtnRight")
        {
            // Strips "Btn", so "BtnLeft" gives "Left" and "BtnRight" gives "Right".
            ArrowMove(hitName.Substring(3));
        }
        //クリアボタン
        else if (hitName == "ClearBtn")
        {
            stageManager.Save();
        }
        //アイテムボックス(UseItem1～4)
        else if (hitName.Length == 8 && hitName.StartsWith("UseItem"))
        {
            // The length check admits a single character after "UseItem", so "UseItem3" gives slot
            // 3 and "UseItem10" is not treated as a slot.
            itemManager.UseItem(int.Parse(hitName.Substring(7)));
        }
        //拾えるアイテム(Item+番号) ゲームマネージャが消してしまう前に拾います
        else if (IsItemName(hitName))
        {
            // "Item12" gives item 12; ItemGet runs before the "Action" forward below.
            itemManager.ItemGet(int.Parse(hitName.Substring(4)));
        }
        //ギミックUP(Gimmic_UpXXX → UpXXXを開く)
        else if (hitName.Length > 9 && hitName.StartsWith("Gimmic_Up"))
        {
            // Drops "Gimmic_", so "Gimmic_UpBox" opens "UpBox"; the length test needs at least one
            // character after "Gimmic_Up".
            string upName = hitName.Substring(7);
            //ギミック開く前に発火(St11～St24のみ受け取ります)
            gameManager.SendMessage("GetReturnGimmicActionName", upName, SendMessageOptions.DontRequireReceiver);
            GimmicAction(upName);
        }
        //キャラクター
        else if (hitName.Length > 10 && hitName.StartsWith("Charactor_"))
        {
            serifManager.CommonCharacterSerifAction(hitName);
        }
        //ステージ3のテンキー
        else if (NowStage == 3 && (hitName.StartsWith("TBtn") || hitName.StartsWith("ETBtn")))
        {
            tenkeyColorChange.TenkeyAction(_hit);
        }
        //ステージ3の重力スイッチ
        else if (NowStage == 3 && hitName == "GSwich")
        {
            // Sets gravity to the opposite of the current flag, so each tap flips it.
            gSystemManager.GFlgChanger(!flagManager.Flag["重力Flag"]);
        }

        //タップされたものはすべてゲームマネージャへ
        gameManager.SendMessage("Action", _hit);
    }

    //Item+数字だけの名前か
    bool IsItemName(string _name)
    {
        // Accepts "Item" followed only by one or more digits: "Item7" passes, while "Item" and
        // "ItemBox" do not.
        if (_name.Length <= 4 || !_name.StartsWith("Item"))
        {
            return false;
        }
        for (int i = 4; i < _name.Length; i++)
        {
            if (_name[i] < '0' || _name[i] > '9')
            {
                return false;
            }
        }
        return true;
    }


    //---部屋移動----------------------------------
    public void TapMoveRoom(int _from, int _to)
    {
        if (Room(_from).activeSelf)
        {
            Room(_from).SetActive(false);
        }
        // Room caches whatever Find returns, so each RoomN must be active the first time it is
        // looked up; a cached null makes this line throw.
        Room(_to).SetActive(true);
        stateNo = _to;
        ShowArrows();
    }

    //部屋(Room+番号 一度非表示にするとFindで探せないので覚えておきます)
    GameObject Room(int _no)
    {
        if (!rooms.ContainsKey(_no))
        {
            rooms.Add(_no, GameObject.Find("Room" + _no));
        }
        return rooms[_no];
    }

    //左右の矢印で隣の部屋へ(時計回り 左0、上1、右2、下3)
    public void ArrowMove(string _direction)
    {
        if (_direction == "Right")
        {
            // Clockwise step: from room 3, (3 + 1) % 4 = 0.
            TapMoveRoom(stateNo, (stateNo + 1) % 4);
        }
        else if (_direction == "Left")
        {
            // Adding 3 instead of subtracting 1 keeps the result non-negative, because C#'s %
            // keeps the sign of the left operand: from room 0, (0 + 3) % 4 = 3.
            TapMoveRoom(stateNo, (stateNo + 3) % 4);
        }
    }

    void ShowArrows()
    {
        for (int i = 0; i < 2; i++)
        {
            if (!btn[i].activeSelf)
            {
                btn[i].SetActive(true);
            }
        }
    }

    void HideArrows()
    {
        for (int i = 0; i < 2; i++)
        {
            if (btn[i].activeSelf)
            {
                btn[i].SetActive(false);
            }
        }
    }

    //---ギミックUP--------------------------------
    public void GimmicAction(string _upName)
    {
        //別のギミックUPが開いていたら閉じてから
        if (gimmicUpObj != null && gimmicUpObj.activeSelf)
        {
            // Only one close-up is shown at a time; the previous one is hidden but stays in the
            // cache.
            gimmicUpObj.SetActive(false);
        }
        if (!gimmicUpObjs.ContainsKey(_upName))
        {
            // Find sees only active objects, so a close-up must be active when it is first opened;
            // otherwise null is cached and SetActive below throws.
            gimmicUpObjs.Add(_upName, GameObject.Find(_upName));
        }
        gimmicUpObj = gimmicUpObjs[_upName];
        gimmicUpObj.SetActive(true);
        gimmicUpFlg = true;
        //会話中なら×は会話が終わってから(SerifManager.DisableSerifで表示されます)
        if (!flagManager.Flag["会話"] && !btn[2].activeSelf)
        {
            btn[2].SetActive(true);
        }
        HideArrows();
    }

    //ギミックUPを閉じて部屋に戻る(開いていなければ何もしない)
    public void GimmicClose()
    {
        // The guard also keeps gimmicUpObj from being used before any close-up has been opened.
        if (!gimmicUpFlg)
        {
            return;
        }
        gimmicUpObj.SetActive(false);
        gimmicUpFlg = false;
        if (btn[2].activeSelf)
        {
            btn[2].SetActive(false);
        }
        ShowArrows();
    }

    //アイテムUPが開いていたらそれも閉じる
    public void GimmicClose2()
    {
        // The item close-up is closed first; each call does nothing if its panel is not open.
        GimmicItemClose();
        GimmicClose();
    }

    //---アイテムUP--------------------------------
    public void GimmicItemAction(string _spriteName)
    {
        // Stored so that a tap on BtnClose2 can hand it to ItemManager.BtnClose2Push.
        itemUpName = _spriteName;
        if (!itemUp.gameObject.activeSelf)
        {
            itemUp.gameObject.SetActive(true);
        }
        itemUp.SetSprite(_spriteName);
        gimmicItemUpFlg = true;
        if (!btn[4].activeSelf)
        {
            btn[4].SetActive(true);
        }
    }

    //アイテムUPを閉じる(開いていなければ何もしない)
    public void GimmicItemClose()
    {
        if (!gimmicItemUpFlg)
        {
            return;
        }
        itemUp.gameObject.SetActive(false);
        gimmicItemUpFlg = false;
        itemUpName = string.Empty;
        if (btn[4].activeSelf)
        {
            btn[4].SetActive(false);
        }
        //アイテムUPのセリフも消す
        if (!flagManager.Flag["会話"])
        {
            serifManager.DisableUpSerif();
        }
    }

    //---防御壁------------------------------------
    public void EnableDefence()
    {
        // While this is set, Update returns before reading the mouse, so taps made in the meantime
        // are lost rather than queued.
        defenceFlg = true;
    }
    public void DisableDefece()
    {
        defenceFlg = false;
    }

    //---クリアボタン------------------------------
    public void EnableClearBtn()
    {
        if (!clearBtn.activeSelf)
        {
            clearBtn.SetActive(true);
        }
    }
}
