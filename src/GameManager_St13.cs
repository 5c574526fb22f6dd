/*
 * Runs one puzzle stage built around two water bottles. On startup it activates the listed
 * objects, finds the manager objects by scene name, moves the view to a start room and shows an
 * opening narration. Each tap goes through Action, which matches the object's name and either
 * shows one line of dialogue or runs a puzzle step. cup400Value and cup700Value hold the water in
 * the 4 and 7 bottles; filling, emptying and pouring change them, and placing a bottle on the
 * balance runs ValueChecker. When the 7 bottle holds exactly 500, the clear animation plays and
 * sprites swap. After EndedClearAnime sets clearFlag, closing the words panel through UIAction
 * calls StageClear.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The scene needs active objects named FlagManager, BtnManager, SerifManager, ItemManager,
/// UIManager and StageManager. changeSpriteObjects and spriteName are read together by index.
/// </summary>
public class GameManager_St13 : MonoBehaviour
{

    /// <summary>
    /// フラグマネージャー
    /// </summary>
    FlagManager flagManager;

    /// <summary>
    /// ボタンマネージャー
    /// </summary>
    BtnManager btnManager;

    /// <summary>
    /// セリフマネージャー
    /// </summary>
    SerifManager serifManager;

    /// <summary>
    /// アイテムマネージャー
    /// </summary>
    ItemManager itemManager;

    /// <summary>
    /// UIマネージャー
    /// </summary>
    UIManager uiManager;

    /// <summary>
    /// ステージマネージャー
    /// </summary>
    StageManager stageManager;

    /// <summary>
    /// 初期表示の部屋を数値で入力してください
    /// 時計回りの数４つ→左０、上１、右２、下３
    /// </summary>
	public int startRoomNo;

	/// <summary>
	/// 起動時にアクティブにするオブジェクト
	/// </summary>
	public GameObject[] inActivs;

	/// <summary>
	/// パーティクル
	/// </summary>
	public GameObject particl;

	/// <summary>
	/// カーテン
	/// </summary>
	public GameObject[] curtain;

	/// <summary>
	/// 回復タンクの壁のスプライトを水道管にするスプライト
	/// </summary>
	public tk2dSprite wallCloset;

	/// <summary>
	/// 机にある普通の棚
	/// </summary>
	public tk2dSprite blownShelf;

	/// <summary>
	/// 左手前のポスト枠2つ、左奥のポスト枠2つ
	/// </summary>
	public tk2dSprite[] postCover;

	/// <summary>
	/// 緑色した開く箱
	/// </summary>
	public GameObject greenOpenBox;

	/// <summary>
	/// 箱入りケーキ
	/// </summary>
	public tk2dSprite box;

	/// <summary>
	/// テーブルのあみあみ
	/// </summary>
	public GameObject openTableCross;

	/// <summary>
	/// パイプ管
	/// </summary>
	public GameObject underPipe;

	/// <summary>
	/// カップを置く場所のカップ
	/// </summary>
	public GameObject getCup;

	/// <summary>
	/// カップをとる場所のカップ
	/// </summary>
	public GameObject setCup;

	/// <summary>
	/// カップの中心から少し左にずれているカップ
	/// </summary>
	public tk2dSprite bgRightCup;

	/// <summary>
	/// カップの中心から少し左にずれていて前にあるカップ
	/// </summary>
	public tk2dSprite rightCup;

	/// <summary>
	/// カップの中心にあるのカップ
	/// </summary>
	public tk2dSprite bigRightCup;

	/// <summary>
	/// 700のカップの水面
	/// </summary>
	public GameObject waterSurface700;

	/// <summary>
	/// 400のカップの水面
	/// </summary>
	public GameObject waterSurface400;

	/// <summary>
	/// 水道の流れ
	/// </summary>
	public tk2dSprite[] waterFlow700;

	/// <summary>
	/// 水道の流れ2
	/// </summary>
	public tk2dSprite[] waterFlow400;

	/// <summary>
	/// 水を溜める水道
	/// </summary>
	public tk2dSprite waterWorksFlow;

	/// <summary>
	/// 水を組む際の水道水
	/// </summary>
	public tk2dSprite getWaterCup700;

	/// <summary>
	/// 水を組む際の水道水２
	/// </summary>
	public tk2dSprite getWaterCup400;

	/// <summary>
	/// 捨てる際の水700
	/// </summary>
	public tk2dSprite[] throwWaterCup700;

	/// <summary>
	/// 捨てる際の水400
	/// </summary>
	public tk2dSprite[] throwWaterCup400;

	/// <summary>
	/// クリアアニメ後に変わるオブジェクト
	/// </summary>
    public tk2dSprite[] changeSpriteObjects;

	/// <summary>
	/// 変わるオブジェクトのスプライト
	/// </summary>
    public string[] spriteName;

	/// <summary>
	/// クリアする際に光るライト
	/// </summary>
    public GameObject clearAnimation;

	/// <summary>
	/// はじまりのセリフフラグ
	/// </summary>
    bool startSerifFlag;
    
	/// <summary>
	/// 一度しかスタートのセリフを使わないカウント
	/// </summary>
    int startSerifCount;

	/// <summary>
	/// カップ400に入っている現在値
	/// </summary>
	int cup400Value;

	/// <summary>
	/// カップ700に入っている現在値
	/// </summary>
	int cup700Value;

	/// <summary>
	/// 現在のカップ内の水の量
	/// </summary>
	int currentResult;

	/// <summary>
	/// クリアフラグ
	/// </summary>
	bool clearFlag;

	/// <summary>
	/// カーテンのボタンの切り替えフラグ
	/// カーテン閉ifalse
	/// カーテン開itrue
	/// </summary>
	bool curtainSwitch;

	/// <summary>
	/// 回復タンクの壁タンスのボタンの切り替えフラグ
	/// 水道管falsee
	/// 回復タンクtrue
	/// </summary>
	bool wallClosetSwitch;

	/// <summary>
	/// テーブル上のマス目のボタンの切り替えフラグ
	/// マス5個true
	/// 5個マスとパイプfalse
	/// </summary>
	bool openTableCrossSwitch;


	/// <summary>
	/// Runs before Start, so every object in inActivs is active before the managers are looked up
	/// and the first room is set. An unassigned array element makes this loop throw.
	/// </summary>
	void Awake()
	{

		//非アクティブのオブジェクトをアクティブにする
		for (int i = 0; i < inActivs.Length; i++)
		{

			// Only inactive objects are switched on; objects that are already active are left as
			// they are.
			if (!inActivs[i].activeSelf)
			{

				inActivs[i].SetActive(true);

			}

		}

	}

    /// <summary>
    /// GameObject.Find returns null when no active object has the given name, so each GetComponent
    /// call below throws if its manager is missing or inactive at this point.
    /// </summary>
    void Start()
    {

        // マネージャーをすべて取得
        //フラグマネージャー
        flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();

        //ボタン
        btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();

        //セリフ
        serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();

        //アイテム
        itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();

        //UI
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();

        //ステージ
        stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();


        // コルーチンステージスタートをここで一回呼ぶ
        StartCoroutine("StageStart");

    }

	/// <summary>
	/// ステージマネージャーから呼ばれるコールチン
	/// 初期表示を待つためここでコルーチンを一度呼ぶ
	/// </summary>
	/// <returns>The start.</returns>
    IEnumerator StageStart()
    {

        // Waits 0.1 s before moving to the start room and another 1 s before the narration.
        // WaitForSeconds uses scaled time, so a timeScale of zero would hold both steps.
        yield return new WaitForSeconds(0.1f);

        //スタートルームの設定
        StartRoomSet();

        // 一秒待つ
        yield return new WaitForSeconds(1.0f);

        // セリフのセット
        SetStartSerif();

    }

	/// <summary>
	/// 初期表示の設定
	/// </summary>
    void StartRoomSet()
    {

        //上に書いた部屋の番号を入力して、右回りで設定する
        btnManager.TapMoveRoom(0, startRoomNo);

    }

	/// <summary>
	/// 最初にナレーションでセリフを表示するメソッド
	/// </summary>
    void SetStartSerif()
    {

        //防御壁を無効化する
        btnManager.DisableDefece();

        //セリフの設定
        serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);

        //ナレーションのセリフ
        serifManager.SetText(serifManager.Serif["次はどこ？"]);

    }

	/// <summary>
	/// ステージをクリアした場合の表示などを一括でおこなう処理
	/// </summary>
    public void StageClear()
    {
        //クリアボタンの有効化
        btnManager.EnableClearBtn();

        // This runs only after closing the words panel with clearFlag set. It hides the panel and
        // every entry in btnManager.btn, while StartClearAnime hides only indices 0 to 2.
        if (btnManager.words.activeSelf)
        {

            // 言葉を消えている状態にする
            btnManager.words.SetActive(false);
        }

        // Loops over the whole btn array, so buttons added later are hidden here as well.
        for (int i = 0; i < btnManager.btn.Length; i++)
        {

            if (btnManager.btn[i].activeSelf)
            {

                btnManager.btn[i].SetActive(false);

            }

        }

    }

	/// <summary>
	/// オブジェクトをタップした場合にBUTTONから呼ばれる。
	/// タップした際に動かすオブジェクトはここに記述する。
	/// </summary>
	public void Action(Transform _hit)
    {

        // 人と話した場合の表示
        if (_hit.name.Contains("Charactor_"))
        {

            // メソッド内でCharactor_の部分をきってからのセリフを表示
            SetCharactorsSerif(_hit);

        }

        //古い時計
        else if (_hit.name == "Gimmic_UpClock")
        {

            // Branches are tested from top to bottom. The Charactor_ check above uses Contains, so
            // any name holding that text goes to SetCharactorsSerif, even if it also equals a
            // later exact name.
            ClockUpSerif();

        }

        //本
        else if (_hit.name == "Gimmic_UpBook")
        {

            BookUpSerif();
        }

        //壁棚
        else if (_hit.name == "Gimmic_UpWallCloset")
        {

            WallClosetSerif();

        }

        //茶色棚
        else if (_hit.name == "Gimmic_UpBlownShelf")
        {

            BrownShelfSerif();

        }

        //キャンドル
        else if (_hit.name == "Gimmic_UpCandle")
        {
            
            CandleSerif();
        }

        //箱
        else if (_hit.name == "Gimmic_UpBox")
        {

            BoxSerif();

        }

        //カーテンの切り替え
        else if (_hit.name.Contains("Curtain"))
        {

            // Any name containing Curtain lands here, so every curtain object flips the same
            // curtainSwitch state.
            CurtainSwitch();

        }

        //壁棚の切り替え
        else if (_hit.name == "BigWallCloset")
        {

            // The name is matched exactly here, so only the object named BigWallCloset flips the
            // wall sprite; Gimmic_UpWallCloset only shows dialogue.
            WallClosetSwitch();
        }

        //郵便箱
        else if (_hit.name == "Gimmic_UpPost")
        {

            PostSerif();

        }

        //花畑
        else if (_hit.name == "Gimmic_UpFlower")
        {

            FlowerSerif();

        }

        //蜘蛛の巣
        else if (_hit.name == "Gimmic_UpWeb")
        {

            WebSerif();
        }

        //緑の箱
        else if(_hit.name == "Gimmic_UpGreenBox")
        {

            GreenBoxSerif();
        }

        //家
        else if (_hit.name == "Gimmic_UpHouse")
        {

            HouseSerif();
        }

        //木
        else if (_hit.name == "Gimmic_UpTree")
        {

            TreeSerif();
        }
        //光る天秤
        else if (_hit.name == "Gimmic_UpBalance")
		{

            BalanceSerif();

		}

        //水道
        else if (_hit.name == "Gimmic_UpWaterWorks")
        {

            WaterWorksSerif();

        }

        //ケーキ箱
        else if (_hit.name == "Gimmic_UpCakeBox")
        {

            CakeBoxSerif();

        }

        //ティーポット
        else if (_hit.name == "Gimmic_UpTeaPot")
        {

            TeaPotBoxSerif();

        }

        //テープル下の引出し
        else if (_hit.name == "Gimmic_UpUnderBox")
        {

            UnderBoxSerif();

        }

        //24個カップ（左）
        else if (_hit.name == "Gimmic_UpLeft24Cups")
        {

            // The left and right cup groups share one line of dialogue.
            ManyCupsSerif();

        }


        //24個カップ（右）
        else if (_hit.name == "Gimmic_UpRight24Cups")
        {

            ManyCupsSerif();

        }

		//テーブル上のマスとパイプの切り替え
		else if(_hit.name == "TableCross")
		{

			// Toggles the table grid and the pipe together; see OpenTableCross.
			OpenTableCross();

		}

		//水カップ４００
		else if (_hit.name == "WaterCup400")
		{

			// Picking up a bottle from the scene; the 400 and 700 handlers differ only in item
			// index and names.
			GetWaterCup400(_hit);

		}

		//水カップ７００
		else if (_hit.name == "WaterCup700")
		{

			GetWaterCup700(_hit);

		}

		//カップをおく
		else if(_hit.name == "SetCup")
		{

			// Placing the held bottle on the balance; this is the only path that starts
			// ValueChecker.
			SetCup(_hit);

		}

		//カップをとる
		else if(_hit.name == "GetCup")
		{

			// Taking the placed bottle back; it frees the SetCup spot again.
			ReGetCup(_hit);

		}

		//水をくむ
		else if(_hit.name == "GetWater")
		{

			// Fills the bottle in use to its full amount at the tap.
			GetWatter();

		}


		//水を捨てる
		else if(_hit.name == "ThrowWater")
		{
			
			// Empties the bottle in use down the drain.
			ThrowWater();

		}

		else if(_hit.name.Contains("itemCup"))
		{

			// MoveWater drops the first seven characters, the length of itemCup. A name containing
			// that text has at least seven characters, so Substring cannot throw, but the
			// remainder must be 400 or 700 to pour.
			MoveWater(_hit);

		}

    }

	/// <summary>
	/// ボタンのアイテムボタンを押した際の挙動
	/// </summary>
	/// <param name="_name">Name.</param>
    public void ItemUpAction(string _name)
    {

        // Item-button names map to the same lines shown when a bottle is picked up; any other name
        // does nothing.
        if (_name == "up_bottle_7_MC")
        {
			Cup700Serif();
		}
        else if (_name == "up_bottle_4_MC")
        {

			Cup400Serif();
			
        }

    }

    #region UIクリアアニメーションからのメソッド

    /// <summary>
    /// UIボタンからのメソッド
    /// 最初のセリフが終わるのを待つ
    /// 最初のセリフが出終わっているのを確認して、演出上による不正を防ぐ
    /// 最初一度だけしか使わないようにする
    /// </summary>
    /// <param name="_uiAction">User interface action.</param>
    public void UIAction(string _uiAction)
    {

        // Advancing the words panel replays the opening narration only while startSerifFlag is
        // true. Closing it reaches StageClear only after EndedClearAnime has set clearFlag.
        if(_uiAction == "WordsAdbance" && startSerifFlag)
        {

            SetStartSerif();

        }
        else if (_uiAction == "WordsClose" && clearFlag)
        {

            StageClear();

        }

    }

	#endregion

	#region 梃子入れ中
	////////////水道

	/// <summary>
	/// 水４００カップをとる
	/// </summary>
	/// <param name="_hit">Hit.</param>
	void GetWaterCup400(Transform _hit)
	{

		// Hides the tapped bottle so it cannot be picked up twice. It then adds item 0, opens its
		// close-up view and shows its line.
		MyException.SetActive(_hit, false);

		// Index 0 is the 4 bottle and index 1 is the 7 bottle; ReGetCup uses the same pairing.
		itemManager.ItemGet(0);

		btnManager.GimmicItemAction("up_bottle_4_MC");

		Cup400Serif();

	}


	/// <summary>
	/// 水７００カップをとる
	/// </summary>
	/// <param name="_hit">Hit.</param>
	void GetWaterCup700(Transform _hit)
	{

		// Mirror of GetWaterCup400 for the 7 bottle, using item index 1.
		MyException.SetActive(_hit, false);

		itemManager.ItemGet(1);

		btnManager.GimmicItemAction("up_bottle_7_MC");

		Cup700Serif();

	}

	/// <summary>
	/// カップを置く
	/// </summary>
	/// <param name="_hit">Hit.</param>
	void SetCup(Transform _hit)
	{

		// The 4 bottle is checked before the 7 bottle, so at most one branch runs per tap. If
		// neither check passes, nothing happens and the spot stays active.
		if(itemManager.UseItemCheck("up_bottle_4_MC", true))
		{

			itemManager.UseItemViewDisable("up_bottle_4_MC");

			// Swaps which spot takes taps: the place spot goes off and the pick-up spot comes on,
			// so the two always alternate.
			_hit.collider.enabled = false;

			getCup.collider.enabled = true;

			bigRightCup.renderer.enabled = true;

			// ReGetCup and ValueChecker later read this sprite name back to learn which bottle
			// sits on the balance.
			bigRightCup.SetSprite("up_bottle_4");

			rightCup.renderer.enabled = true;

			rightCup.SetSprite("up_bottle_4");

			// Started by string name, so the coroutine's method name must stay ValueChecker.
			StartCoroutine("ValueChecker");

		}
		else if(itemManager.UseItemCheck("up_bottle_7_MC", true))
		{

			itemManager.UseItemViewDisable("up_bottle_7_MC");

			_hit.collider.enabled = false;

			getCup.collider.enabled = true;

			bigRightCup.renderer.enabled = true;

			bigRightCup.SetSprite("up_bottle_7");

			rightCup.renderer.enabled = true;

			rightCup.SetSprite("up_bottle_7");

			// Same check as the 4-bottle branch; only the 7 bottle can reach the clear path in
			// ValueChecker.
			StartCoroutine("ValueChecker");

		}

	}

	/// <summary>
	/// カップをとる
	/// </summary>
	/// <param name="_hit">Hit.</param>
	void ReGetCup(Transform _hit)
	{

		//置いてあるカップのスプライト名を取得
		string settingCupName = bigRightCup.GetCurrentSpriteDef().name;

		//400のカップだったら
		if(settingCupName == "up_bottle_4")
		{

			// The bottle goes back to the inventory and the place spot is live again. Water values
			// are not touched, so the bottle keeps its contents.
			itemManager.ItemGet(0);

			_hit.collider.enabled = false;

			setCup.collider.enabled = true;

			bigRightCup.renderer.enabled = false;

			rightCup.renderer.enabled = false;

		}
		//700のカップだったら
		else if(settingCupName == "up_bottle_7")
		{

			// If the sprite name matches neither bottle, neither branch runs and both spots keep
			// their state.
			itemManager.ItemGet(1);

			_hit.collider.enabled = false;

			setCup.collider.enabled = true;

			bigRightCup.renderer.enabled = false;

			rightCup.renderer.enabled = false;

		}

	}

	/// <summary>
	/// カーテン切り替え
	/// </summary>
	void CurtainSwitch()
	{

		// curtainSwitch starts false, so the first tap takes the else branch. That branch calls
		// Disable on curtain[0] and Enable on curtain[1]; each tap then flips the flag.
		if(curtainSwitch)
		{

			MyException.Enable(curtain[0]);

			MyException.Disable(curtain[1]);

			//false
			curtainSwitch = !curtainSwitch;
		}
		else
		{

			MyException.Disable(curtain[0]);

			MyException.Enable(curtain[1]);

			curtainSwitch = !curtainSwitch;
		}

	}

	/// <summary>
	/// スプライト切り替え
	/// bigWallCloset
	/// </summary>
	void WallClosetSwitch()
	{

		// wallClosetSwitch starts false, so the first tap sets up_kabe_todana_01 and the second
		// sets up_kabe_todana_02.
		if(wallClosetSwitch)
		{
			
			wallCloset.SetSprite("up_kabe_todana_02");
			
			//false
			wallClosetSwitch = !wallClosetSwitch;

		}
		else
		{
			
			wallCloset.SetSprite("up_kabe_todana_01");
			
			wallClosetSwitch = !wallClosetSwitch;
			
		}
	}

	/// <summary>
	/// スプライト切り替え
	/// TableCross
	/// </summary>
	void OpenTableCross()
	{

		// openTableCrossSwitch starts false, so the first tap disables openTableCross and
		// underPipe together, and the next tap enables both.
		if(openTableCrossSwitch)
		{

			MyException.Enable(openTableCross);

			MyException.Enable(underPipe);

			openTableCrossSwitch = !openTableCrossSwitch;

		}
		else
		{

			MyException.Disable(openTableCross);

			MyException.Disable(underPipe);

			openTableCrossSwitch = !openTableCrossSwitch;

		}

	}


	/// <summary>
	/// 値の判定
	/// ここでカップの値を比較して、はかりの増加スプライトを決める
	/// </summary>
	/// <returns>The checker.</returns>
	IEnumerator ValueChecker()
	{

		// Reads the name that SetCup has just written, so the check always matches the bottle that
		// was placed.
		string settingCupName = bigRightCup.GetCurrentSpriteDef().name;

		// The stage clears only when the 7 bottle holds exactly 500. Example: fill 4 and pour into
		// 7 (7: 400). Fill 4 and pour again (sum 800, 7: 700, 4: 100). Empty 7, then pour 4 into 7
		// (7: 100). Fill 4 and pour once more (7: 500).
		if(cup700Value < 500 && settingCupName == "up_bottle_7")
		{
			
			serifManager.SetText(serifManager.Serif["軽すぎ"]);

		}
		else if(cup700Value > 500 && settingCupName == "up_bottle_7")
		{
			
			serifManager.SetText(serifManager.Serif["重すぎ"]);

		}
		else if(cup700Value == 500 && settingCupName == "up_bottle_7")
		{
			
			serifManager.SetText(serifManager.Serif["バランスがとれた"]);

			AudioController.Play("Match");

			// The 1.2 s pause comes after the match line and sound and before StartClearAnime
			// raises the input guard.
			yield return new WaitForSeconds(1.2f);

			StartClearAnime();

		}
		else
		{

			// Reached whenever the 4 bottle is on the balance; it only writes to the console.
			print("軽すぎるよ！！！！！！");

		}

		// Runs after every branch, so the water report text is set after the balance line. In the
		// 500 case, this happens after the clear animation has already started.
		NowWaterValue();

	}


	/// <summary>
	/// 水の状態を喋る
	/// </summary>
	void NowWaterValue()
	{

		// Console output of both amounts, alongside the dialogue below.
		Debug.Log("カップ400の現在の水の体積 ========= " + cup400Value);
		Debug.Log("カップ700の現在の水の体積 ========= " + cup700Value);

		//セリフ
		serifManager.SetText("今「7」の瓶に " + cup700Value + " の水、\n「4」の瓶に " + cup400Value + " の水が入っているわ");

	}


	/// <summary>
	/// 水をくむ
	/// </summary>
	void GetWatter()
	{

		//カップ持っていて400なら
		if(itemManager.UseItemCheck("up_bottle_4_MC", true))
		{

			//400水があったら上へ
			if(cup400Value == 400)
			{

				// A full bottle is refused early, so no effect, sound or surface update runs.
				serifManager.SetText("もう瓶にはいっぱいの水が入っているわ");

				//ここで返す
				return;

			}

			StartCoroutine("WaterWorksFlowingEffect");

			// Filling sets the full amount rather than adding to it: a 4 bottle holding 100
			// becomes 400.
			cup400Value = 400;

			WaterSurfaceSetter();

			// Fades this bottle's stream sprite in and out while WaterWorksFlowingEffect fades the
			// tap sprite.
			StartCoroutine(GetWaterEffect(getWaterCup400));

			AudioController.Play("FlowingWater");

			NowWaterValue();
		}
		else if(itemManager.UseItemCheck("up_bottle_7_MC", true))
		{
			
			//水があったら上へ
			if(cup700Value == 700)
			{
				
				serifManager.SetText("もう瓶にはいっぱいの水が入っているわ");

				//ここで返す
				return;

			}
			
			// Mirror of the 4-bottle branch, filling to 700.
			StartCoroutine("WaterWorksFlowingEffect");

			cup700Value = 700;
			
			WaterSurfaceSetter();
			
			StartCoroutine(GetWaterEffect(getWaterCup700));

			AudioController.Play("FlowingWater");

			NowWaterValue();
		}
		else
		{

			// With no bottle in use, the tap still shows its flow and plays sound, but no value
			// changes.
			StartCoroutine("WaterWorksFlowingEffect");

			AudioController.Play("FlowingWater");

		}

		WaterSurfaceSetter();

	}


	/// <summary>
	/// 水を捨てる
	/// </summary>
	void ThrowWater()
	{
		//カップ持っていて400なら
		if(itemManager.UseItemCheck("up_bottle_4_MC", true))
		{

			// Emptying happens only when the bottle holds water; an empty bottle gets the hint
			// line instead.
			if(cup400Value != 0)
			{

				StartCoroutine(ThrowWaterEffect(throwWaterCup400));

				AudioController.Play("FlowingWater");

				// The value drops to 0 in the same frame the effect starts, so the surface and
				// report already show the empty state.
				cup400Value = 0;

				//サーフェスの掲示
				WaterSurfaceSetter();

				//状態を報告
				NowWaterValue();
			}
			else
			{

				serifManager.SetText("いらない水はここに流せそうね");

			}

		}
		else if(itemManager.UseItemCheck("up_bottle_7_MC", true))
		{
			
			// Mirror of the 4-bottle branch for the 7 bottle.
			if(cup700Value != 0)
			{

				StartCoroutine(ThrowWaterEffect(throwWaterCup700));

				AudioController.Play("FlowingWater");

				cup700Value = 0;
				
				//サーフェスの掲示
				WaterSurfaceSetter();
				
				//状態を報告
				NowWaterValue();
			}
			else
			{
				serifManager.SetText("いらない水はここに流せそうね");
			}


		}
		else
		{
			// No bottle in use: only the hint line is shown.
			serifManager.SetText("いらない水はここに流せそうね");
		}

		//水を何から捨てても水が移動する
		WaterSurfaceSetter();

	}


	/// <summary>
	/// 水を移動するメソッド
	/// </summary>
	/// <param name="_hit">Hit.</param>
	void MoveWater(Transform _hit)
	{
		//オブジェクトの名前の書き換え
		string objNamePlus = _hit.name.Substring(7);

		//4が入っている及び水700のカップを指さしていたら
		if(objNamePlus == "700" && itemManager.UseItemCheck("up_bottle_4_MC", true))
		{

			//水が入っているかの確認
			if(cup400Value != 0 && cup700Value != 700)
			{

				//流れるエフェクト
				AudioController.Play("FlowingWater");

				// Pouring the 4 bottle into the 7 bottle shows the waterFlow400 sprites.
				StartCoroutine("MoveWaterEffect700For400");

			}
			else
			{

				//カップ400に水が無い場合
				if(cup400Value == 0)
				{

					// This branch runs when the 4 bottle is empty, or when the 7 bottle is already
					// full at 700.
					serifManager.SetText("「4」の瓶に水が入っていないわ");
					
				}
				else
				{

					serifManager.SetText("一杯のようね。\nこれ以上はこぼれてしまうわ");
					
				}

				//これ以上はいずに返す
				return;

			}

			//カップ持ちの水値を更新
			cup700Value = CurrentResult();

			// 400 + 'x' >= 700
			if(cup700Value >= 700)
			{

				// 400 + 'x' = y
				// y - 700 = カップ400
				// 700を作る
				cup400Value = currentResult - 700;

				// y - カップ400 = 700;
				cup700Value = 700;

				// Overflow case: the 7 bottle is capped and the rest stays in the 4 bottle.
				// Example: 400 + 500 = 900, so the 4 bottle keeps 200 and the 7 bottle holds 700.
				NowWaterValue();


			}
			else
			{

				// Everything fits: the 7 bottle already holds the sum from CurrentResult, so the 4
				// bottle is emptied. Example: 400 + 100 leaves 500 in 7 and 0 in 4.
				cup400Value = 0;

				NowWaterValue();

			}

		}
		//7が入っている及び水400のカップを指さしていたら
		else if(objNamePlus == "400" && itemManager.UseItemCheck("up_bottle_7_MC", true))
		{

			//水が入っているかの確認
			if(cup700Value != 0 && cup400Value != 400)
			{

				//流れるエフェクト
				AudioController.Play("FlowingWater");

				// Pouring the 7 bottle into the 4 bottle shows the waterFlow700 sprites.
				StartCoroutine("MoveWaterEffect400For700");

			}
			else
			{
				
				//カップ700に水が無い場合
				if(cup700Value == 0)
				{
					
					// This branch runs when the 7 bottle is empty, or when the 4 bottle is already
					// full at 400.
					serifManager.SetText("「7」の瓶に水が入っていないわ");
					
				}
				else
				{
					
					serifManager.SetText("一杯のようね。\nこれ以上はこぼれてしまうわ");
					
				}

				//これ以上はいずに返す
				return;

			}
			
			//カップ持ちの水値を更新
			cup400Value = CurrentResult();

			//カップ700は空になる
			cup700Value = 0;

			//カップ400に移動
			if(cup400Value >= 400)
			{

				// カップ400　= y;
				cup700Value = currentResult - 400;

				// Overflow case: the surplus returns to the 7 bottle. Example: 700 + 100 = 800, so
				// the 7 bottle keeps 400 and the 4 bottle holds 400.
				cup400Value = 400;

				NowWaterValue();

			}
			else
			{



				// cup700Value was already set to 0 and cup400Value holds the whole sum. Example:
				// 300 + 0 leaves 300 in the 4 bottle.
				NowWaterValue();

			}

		}
		//指さしたものが違ったら
		else
		{

			// Reached when the tapped cup is the one in use, or when neither bottle is in use;
			// only the report is shown.
			NowWaterValue();

		}

		//水が移動するのでサーフェス表示
		WaterSurfaceSetter();

	}


	/// <summary>
	/// 値を元に戻す
	/// </summary>
	/// <returns>The result.</returns>
	int CurrentResult()
	{
		//現在値をカップの値を足して更新
		return currentResult = cup700Value + cup400Value;

	}


	#region 水があらわれるエフェクト

	/// <summary>
	/// 水道水水が出る出す
	/// </summary>
	/// <returns>The flowing effect.</returns>
	IEnumerator WaterWorksFlowingEffect()
	{

		//防御壁
		btnManager.EnableDefence();
		// Guards go up before any fade, so taps and the item box stay blocked for the whole 1.3 s
		// effect.
		itemManager.EnableItemBoxProtect();

		// The completion callback is empty; the waits below, not the callback, set when the
		// fade-out starts.
		StartCoroutine (uiManager.GoAlpha_tk2d_255 (waterWorksFlow, 0.3f, () => {
		
			//なにもなし

		}));

		yield return new WaitForSeconds(0.8f);

		StartCoroutine (uiManager.GoAlpha_tk2d_0 (waterWorksFlow, 0.3f, () => {
		
			//なにもなし
			
		}));

		yield return new WaitForSeconds(0.5f);

		// GetWatter starts this together with GetWaterEffect. With equal timings, both lower the
		// guards at about the same moment.
		btnManager.DisableDefece();
		itemManager.DisableItemBoxProtect();

	}

	/// <summary>
	/// 水を組むときのエフェクト
	/// </summary>
	/// <returns>The water effect.</returns>
	/// <param name="_sprite">Sprite.</param>
	IEnumerator GetWaterEffect(tk2dSprite _sprite)
	{

		//防御壁
		btnManager.EnableDefence();
		itemManager.EnableItemBoxProtect();

		StartCoroutine (uiManager.GoAlpha_tk2d_255 (_sprite, 0.3f, () => {
			
			//なにもなし
			
		}));

		yield return new WaitForSeconds(0.8f);

		StartCoroutine (uiManager.GoAlpha_tk2d_0 (_sprite, 0.3f, () => {
			
			//なにもなし
			
		}));

		yield return new WaitForSeconds(0.5f);

		btnManager.DisableDefece();
		itemManager.DisableItemBoxProtect();

	}


	/// <summary>
	/// 水を捨てる際のアニメーション
	/// </summary>
	/// <returns>The water effect.</returns>
	/// <param name="_sprite">Sprite.</param>
	IEnumerator ThrowWaterEffect(params tk2dSprite[] _sprite)
	{
		
		//防御壁
		btnManager.EnableDefence();
		// Every sprite in the array fades at the same time, using the same 0.3 s fades and 0.8/0.5
		// s waits as the tap effect.
		itemManager.EnableItemBoxProtect();

		//全部表示している
		for(int i = 0; i < _sprite.Length; i++)
		{

			StartCoroutine (uiManager.GoAlpha_tk2d_255 (_sprite[i], 0.3f, () => {
				
				//なにもなし
				
			}));

		}

		yield return new WaitForSeconds(0.8f);

		//全部消してる
		for(int i = 0; i < _sprite.Length; i++)
		{

			StartCoroutine (uiManager.GoAlpha_tk2d_0 (_sprite[i], 0.3f, () => {
				
				//なにもなし
				
			}));

		}

		yield return new WaitForSeconds(0.5f);

		btnManager.DisableDefece();
		itemManager.DisableItemBoxProtect();
		
	}


	/// <summary>
	/// カップ400を動かすエフェクト
	/// カップ700に水を入れ替える際のエフェクト
	/// </summary>
	/// <returns>The water effect.</returns>
	IEnumerator MoveWaterEffect400For700()
	{

		//防御壁
		btnManager.EnableDefence();
		// Same timing as ThrowWaterEffect, applied to the waterFlow700 sprites.
		itemManager.EnableItemBoxProtect();

		//全部表示
		for(int i = 0; i < waterFlow700.Length; i++)
		{

			StartCoroutine (uiManager.GoAlpha_tk2d_255 (waterFlow700[i], 0.3f, () => {

				//なにもなし

			}));

		}

		yield return new WaitForSeconds(0.8f);

		//全部消してる
		for(int i = 0; i < waterFlow700.Length; i++)
		{

			StartCoroutine (uiManager.GoAlpha_tk2d_0 (waterFlow700[i], 0.3f, () => {

				//なにもなし

			}));

		}

		yield return new WaitForSeconds(0.5f);

		itemManager.DisableItemBoxProtect();
		btnManager.DisableDefece();

	}

	/// <summary>
	/// カップ700-カップに400編入するエフェクト
	/// カップ400に水を入れ替える際のエフェクト
	/// </summary>
	/// <returns>The water effect.</returns>
	IEnumerator MoveWaterEffect700For400()
	{
		
		//防御壁
		btnManager.EnableDefence();
		// Same timing as ThrowWaterEffect, applied to the waterFlow400 sprites.
		itemManager.EnableItemBoxProtect();

		//全部表示
		for(int i = 0; i < waterFlow400.Length; i++)
		{
			
			StartCoroutine (uiManager.GoAlpha_tk2d_255 (waterFlow400[i], 0.3f, () => {
				
				//なにもなし
				
			}));
			
		}
		
		yield return new WaitForSeconds(0.8f);
		
		//全部消してる
		for(int i = 0; i < waterFlow400.Length; i++)
		{
			
			StartCoroutine (uiManager.GoAlpha_tk2d_0 (waterFlow400[i], 0.3f, () => {
				
				//なにもなし
				
			}));
			
		}
		
		yield return new WaitForSeconds(0.5f);
		
		itemManager.DisableItemBoxProtect();
		btnManager.DisableDefece();

	}


	/// <summary>
	/// 現在値に応じて水面の表示を切り替える
	/// </summary>
	void WaterSurfaceSetter()
	{

		// 400の場合
		if(cup400Value >= 400)
		{

			// The 4 bottle's surface shows only when it is full at 400; any partial amount hides
			// it.
			waterSurface400.renderer.enabled = true;

		}
		else
		{

			waterSurface400.renderer.enabled = false;

		}



		// 700の場合
		if(cup700Value >= 700)
		{

			// The 7 bottle's surface shows only at 700, so a winning 500 shows no surface.
			waterSurface700.renderer.enabled = true;

		}
		else
		{

			waterSurface700.renderer.enabled = false;
			
		}

	}

	#endregion

	/// <summary>
	/// 最後に色が元に戻る演出の大枠のメソッド
	/// このいなかでクリア反映処理は書かない
	/// </summary>
	void StartClearAnime()
	{

		//防御壁をつけて何もできなくする
		btnManager.EnableDefence();

		// btn[2] is hidden unconditionally here; btn[0] and btn[1] are hidden below only if they
		// are active.
		btnManager.btn[2].SetActive(false);
		
		// Plays the legacy Animation clip ClearAnimationLight, which must exist on
		// clearAnimation's Animation component.
		clearAnimation.animation.Play("ClearAnimationLight");
		
		//もし今アイテムボックスが表示されていたら
		if(btnManager.gimmicUpFlg)
		{
			
			// Closes an open close-up view so it is not left on screen during the animation.
			btnManager.GimmicClose2();
			
		}
		
		//ワードチェック アクティブならアクティブじゃなくす
		//もし出ていたら
		if(btnManager.words.activeSelf)
		{
			
			btnManager.words.SetActive(false);
			
		}
		
		for(int i = 0; i < 2; i++)
		{
			
			if(btnManager.btn[i].activeSelf)
			{
				
				btnManager.btn[i].SetActive(false);
				
			}
			
		}
		
		// ChangeSpirte waits 1.5 s before it moves the room and swaps sprites.
		StartCoroutine("ChangeSpirte");
		
	}

	/// <summary>
	/// 部屋4に戻しながら取るボタンをなくし、スプライトを変更する
	/// </summary>
	/// <returns>The spirte.</returns>
	IEnumerator ChangeSpirte()
	{

		// After the wait, the view moves from the current btnManager.stateNo to room 4.
		yield return new WaitForSeconds(1.5f);

		//部屋を戻す
		btnManager.TapMoveRoom(btnManager.stateNo, 4);

		//とるボタンをなくす
		for(int i = 0; i < 2; i++)
		{

			// Checked again after the room move, which runs after the first hiding in
			// StartClearAnime.
			if(btnManager.btn[i].activeSelf)
			{

				btnManager.btn[i].SetActive(false);

			}

		}

		//スプライトを変更
		for(int i = 0; i < changeSpriteObjects.Length; i++)
		{

			// spriteName is read with the same index, so it needs at least as many entries as
			// changeSpriteObjects, or this throws IndexOutOfRangeException.
			changeSpriteObjects[i].SetSprite(spriteName[i]);

		}

	}

	#region クリアアニメ後

	/// <summary>
	/// クリアアニメ後の処理
	/// </summary>
	public void EndedClearAnime()
	{

		//防御壁を解除する
		btnManager.DisableDefece();

		// Lowers the guard that StartClearAnime raised and shows the closing narration in the same
		// solo form as the opening line.
		serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);

		// clearFlag becomes true only after this line, so before that, closing the words panel
		// cannot reach StageClear.
		serifManager.SetText(serifManager.Serif["色が戻った"]);

		//クリアフラグを建てる
		clearFlag = true;

	}

	#endregion

	#endregion

	/// <summary>
	/// キャラクターをタップした際の処理
	/// </summary>
	/// <param name="_hit">Hit.</param>
	void SetCharactorsSerif(Transform _hit)
	{

		// Drops the first ten characters, the length of Charactor_. Action only calls this for
		// names containing that text, so the name is at least ten characters long.
		string charactarName = _hit.name.Substring(10);

	}

	/// <summary>
	/// ギミックアクション名を受け取る
	/// </summary>
	/// <param name="_name">Name.</param>
	public void GetReturnGimmicActionName(string _name)
	{

	}

	/// <summary>
	/// 時計に下時
	/// </summary>
	void ClockUpSerif()
	{

		// Each close-up handler from here down opens the panel with EnableUpSerif and then shows
		// one entry looked up by key in serifManager.Serif.
		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["古い時計"]);

	}

	/// <summary>
	/// 本の上セリフ
	/// </summary>
	void BookUpSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["本"]);

	}

	/// <summary>
	/// 棚の上
	/// </summary>
	void WallClosetSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["壁棚"]);


	}

	/// <summary>
	/// 角棚上
	/// </summary>
	void BrownShelfSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["茶色棚"]);

	}

	/// <summary>
	/// 火の上
	/// </summary>
	void CandleSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["ロウソク"]);
		
	}

	/// <summary>
	/// 箱の上
	/// </summary>
	void BoxSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["箱"]);
		
	}

	/// <summary>
	/// ポスト上
	/// </summary>
	void PostSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["郵便箱"]);
		
	}

	/// <summary>
	/// 花畑上
	/// </summary>
	void FlowerSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["花畑"]);
		
	}

	/// <summary>
	/// 蜘蛛の巣上
	/// </summary>
	void WebSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["蜘蛛の巣"]);

	}

	/// <summary>
	/// いえ上
	/// </summary>
	void HouseSerif()
	{

		serifManager.EnableUpSerif();

		// The house shows the line stored under the bird-nest key.
		serifManager.SetText(serifManager.Serif["鳥の巣"]);
		
	}

	/// <summary>
	/// 木上
	/// </summary>
	void TreeSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["模様が見える"]);

	}

	/// <summary>
	/// 緑の箱上
	/// </summary>
	void GreenBoxSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["緑の箱"]);

	}

	/// <summary>
	/// 天秤上
	/// </summary>
	void BalanceSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["光る天秤"]);

	}

	/// <summary>
	/// 水道上
	/// </summary>
	void WaterWorksSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["水道"]);

	}

	/// <summary>
	/// ケーキ箱上
	/// </summary>
	void CakeBoxSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["ケーキ箱"]);
		
	}

	/// <summary>
	///ティーポット上
	/// </summary>
	void TeaPotBoxSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["ティーポット"]);
		
	}

	/// <summary>
	/// テーブルした引出し上
	/// </summary>
	void UnderBoxSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["下の引出し"]);
		
	}

	/// <summary>
	/// コップ左上
	/// </summary>
	void ManyCupsSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["24個カップ"]);
		
	}

	/// <summary>
	/// パイプ上
	/// </summary>
	void PipeSerif()
	{

		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["パイプ"]);
		
	}

	/// <summary>
	/// 番目の皿上
	/// </summary>
	void HintDishSerif()
	{
		
		serifManager.EnableUpSerif();
		
		serifManager.SetText(serifManager.Serif["ヒント皿"]);
		
	}

	/// <summary>
	/// カップ4上
	/// </summary>
	void Cup400Serif()
	{

		// Shared by the scene pickup in GetWaterCup400 and the item button in ItemUpAction.
		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["コップ400Get"]);

	}

	/// <summary>
	/// カップ7上
	/// </summary>
	void Cup700Serif()
	{

		// Shared by the scene pickup in GetWaterCup700 and the item button in ItemUpAction.
		serifManager.EnableUpSerif();

		serifManager.SetText(serifManager.Serif["コップ700Get"]);

	}

}
