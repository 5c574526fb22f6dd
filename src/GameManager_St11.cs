/*
 * Runs one stage of a room-based puzzle scene. On start it activates the listed objects, moves to
 * the start room through BtnManager, and plays a scripted opening dialogue that UIAction advances.
 * Action routes each tapped object by its name to an inspection line or a toggle. The puzzle path
 * runs like this: talking to the caterpillar grants the pipe item and sets a flag, using the pipe
 * on "SetPipe" sets pipeSetFlag, and tapping "OpenPipe" opens the drawer and starts the clear
 * sequence. That sequence plays an animation and recolours sprites; once EndedClearAnime sets
 * clearFlag, closing the dialogue calls StageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager_St11 : MonoBehaviour
{
	#region フィールド
	// フラグマネージャー
	private FlagManager flagManager;
	// ボタンマネージャー
	private BtnManager btnManager;
	// セリフマネージャー
	private SerifManager serifManager;
	// アイテムマネージャー
	private ItemManager itemManager;
	// UIマネージャー
	private UIManager uiManager;
	// ステージマネージャー
	private StageManager stageManager;
	#endregion

	#region 変数等
	// 開始時の部屋番号
	public int startRoomNo;

	#region GameObject
	// ゲーム開始時のアクティブ切り替え
	public GameObject[] inActivs;
	// 色戻りパーティクル
	public GameObject particl;
	#region FirstRoom
	// カーテン
	public GameObject[] curtain;
	// 壁棚
	public tk2dSprite wallCloset;
	// 茶色棚
	public tk2dSprite blownShelf;
	// 郵便受け
	public tk2dSprite[] postCover;
	// 緑の箱
	public GameObject greenOpenBox;
	// 箱
	public tk2dSprite box;
	#endregion

	#region SecondRoom
	// テーブルのクロス
	public GameObject openTableCross;

	// パイプを持った芋虫くん
	public GameObject caterpillerHavePipe;

	// パイプ
	public GameObject pipe;

	// 開いた引き出し
	public GameObject openedBox;
	#endregion

	#region ColorAnime
	// 色付 背景
	public tk2dSprite[] bgRoom;

	// 色付 テーブル
	public tk2dSprite[] table;

	// 色なし 24カップ
	public tk2dSprite manyCups;

	// 24掛ける画像
	public GameObject multiplyImage;

	#endregion

	#region ClearAnime
	// クリアアニメーション
	public GameObject clearAnimation;
	#endregion

	#endregion
		
	#region Public
	#endregion

	#region Private
	// スタート時のセリフ用のフラグ
	private bool startSerifFlag;
	// スタート時のセリフのカウント
	private int startSerifCount;

	// パイプがハマっているか
	private bool pipeSetFlag;

	// ステージがクリアしているか
	private bool clearFlag;

	// カーテンのスイッチ
	private bool curtainSwitch;

	// 壁棚のスイッチ
	private bool wallClosetSwitch;

	// テーブルのクロスのスイッチ
	private bool openTableCrossSwitch;
	#endregion
	#endregion
	#region メソッド
	#region Awake
	/// <summary>
	/// Runs before any Start, so every object in inActivs is already active by the time Start and
	/// the StageStart coroutine run.
	/// </summary>
	private void Awake()
	{
		for (int i = 0; i < inActivs.Length; i++)
		{
			if (!inActivs[i].activeSelf)
			{
				inActivs[i].SetActive(true);
			}
		}
	}
	#endregion

	#region Start
	/// <summary>
	/// オブジェクトをロード&コルーチンStart
	/// </summary>
	private void Start()
	{

		// Each manager is found by its exact scene object name; GameObject.Find returns null for a
		// missing or inactive object, so any of these lines would then throw on GetComponent.
		flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
		btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
		serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
		itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();
		// Started by its string name, so the method name must stay "StageStart" for this call to
		// find it.
		StartCoroutine("StageStart");
	}
	#endregion

	#region StageStart
	private IEnumerator StageStart()
	{
		// When this resumes, every object active at scene load has already run Start, so the
		// managers found above are ready before the room move and, 1 s later, the opening
		// dialogue.
		yield return new WaitForSeconds(0.1f);
		StartRoomSet();
		yield return new WaitForSeconds(1.0f);
		SetStartSerif();
	}
	#endregion

	#region StartRoomSet
	/// <summary>
	/// スタートを設定
	/// </summary>
	private void StartRoomSet()
	{
		// Passes 0 as the first argument and the inspector-set startRoomNo as the target room.
		btnManager.TapMoveRoom(0, startRoomNo);
	}
	#endregion

	#region SetStartSerif
	/// <summary>
	/// スタート時のセリフ
	/// </summary>
	private void SetStartSerif()
	{
		btnManager.DisableDefece();
		// The key is built from the counter, so the opening reads "開始Serif0" through "開始Serif6",
		// seven lines in all, each shown before the speaker setup for that step.
		serifManager.SetText(serifManager.Serif["開始Serif" + startSerifCount]);
		// Trace: 0 opens the solo window, enables the advance button and sets startSerifFlag; 1, 2
		// and 4 change the right speaker; 3 and 5 match no case and keep the previous speaker; 6
		// hands the turn back to the left speaker and ends the sequence.
		switch (startSerifCount)
		{
			case 0:
				serifManager.EnableSerif("solo", "left");
				serifManager.EnabledAdbanceBtn();
				startSerifFlag = true;
				break;

			case 1:
				serifManager.RightCharaSpeak("hat", "hatman_gray");
				break;

			case 2:
				serifManager.RightCharaSpeak("moon", "moon_gray");
				break;

			case 4:
				serifManager.RightCharaSpeak("dumdy", "dumdy_gray");
				break;

			case 6:
				serifManager.LeftCharaSpeak();
				// 進むボタンのコライダー不可
				serifManager.DisabledAdbanceBtn();
				startSerifFlag = false;
				// Returns before the increment, so startSerifCount stays at 6, and with
				// startSerifFlag false UIAction no longer calls this method.
				return;
		}
		// カウントアップ
		startSerifCount++;
	}
	#endregion

	#region StageClear
	/// <summary>
	/// クリア時の処理
	/// </summary>
	public void StageClear()
	{
		// Reached from UIAction only after clearFlag is set. Unlike StartClearAnime, which touches
		// only btn[0] to btn[2], this hides every entry of btn.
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
	#endregion

	#region Action
	/// <summary>
	/// 説明対象を取得
	/// </summary>
	/// <param name="_hit">Hit.</param>
	public void Action(Transform _hit)
	{
		string name = _hit.name;
		// Branches are checked top to bottom by GameObject name. The Contains tests match the text
		// anywhere in the name, and "Charactor_" is tested first, so such names never reach later
		// branches. A name that matches no branch does nothing.
		if (_hit.name.Contains("Charactor_"))
		{
			SetCharactorsSerif(_hit);
		}
		else if (_hit.name == "Gimmic_UpClock")
		{
			// セット1
			ClockUpSerif();
		}
		else if (_hit.name == "Gimmic_UpBook")
		{
			//古びた本棚奥の本
			BookUpSerif();
		}
		else if (_hit.name == "Gimmic_UpWallCloset")
		{
			// 壁棚全体
			WallClosetSerif();
		}
		else if (_hit.name == "Gimmic_UpBlownShelf")
		{
			// 茶色棚
			BrownShelfSerif();
		}
		else if (_hit.name == "Gimmic_UpCandle")
		{
			// 黒い丸ろうそく
			CandleSerif();
		}
		else if (_hit.name == "Gimmic_UpBox")
		{
			BoxSerif();
		}
		else if (_hit.name.Contains("Curtain"))
		{
			// カーテンのセット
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

		#region セット1
		else if (_hit.name == "Gimmic_UpHouse")
		{
			HouseSerif();
		}
		else if (_hit.name == "Gimmic_UpTree")
		{
			TreeSerif();
		}
		#endregion

		#region セット2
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
			// Both cup objects share one inspection line.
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
		else if (_hit.name == "SetPipe")
		{
			// The tapped transform is passed so SetPipe can hide that object.
			SetPipe(_hit);
		}
		else if (_hit.name == "OpenPipe")
		{
			// 下引き出しを開ける
			StartCoroutine(OpenUnderBox(_hit));
		}
		#endregion
	}
	#endregion

	#region ItemUpAction
	/// <summary>
	/// アイテムを調べた時の処理
	/// </summary>
	/// <param name="_name">Name.</param>
	public void ItemUpAction(string _name)
	{
		// Only the "up_pipe" item has an inspection line; any other name is ignored.
		if (_name == "up_pipe")
		{
			PipeSerif();
		}
	}
	#endregion

	#region UIAction
	/// <summary>
	/// button処理
	/// </summary>
	/// <param name="_uiAction">UIaction.</param>
	public void UIAction(string _uiAction)
	{
		// 開始時セット
		if (_uiAction == "WordsAdbance" && startSerifFlag == true)
		{
			// "WordsAdbance" steps the opening only while startSerifFlag is true, which holds from
			// step 0 until step 6.
			SetStartSerif();
		}
		else if (_uiAction == "WordsClose" && clearFlag)
		{
			// Before EndedClearAnime sets clearFlag, "WordsClose" does nothing here.
			StageClear();
		}
	}
	#endregion

	#region SetPipe
	private void SetPipe(Transform _hit)
	{
		// Nothing changes unless itemManager.UseItemCheck returns true for "up_pipe". On success
		// the item view is turned off, the tapped slot is hidden and the fitted pipe object is
		// shown.
		if (itemManager.UseItemCheck("up_pipe", true))
		{
			itemManager.UseItemViewDisable("up_pipe");
			MyException.SetActive(_hit, false);
			MyException.Enable(pipe);
			serifManager.SetText(serifManager.Serif["ピッタリ"]);
			// In this class pipeSetFlag is read only by UnderBoxSerif, where it chooses the drawer
			// text; the OpenPipe branch of Action does not check it.
			pipeSetFlag = true;
		}
	}
	#endregion

	#region OpenUnderBox

	private IEnumerator OpenUnderBox(Transform _hit)
	{
		// EnableDefence is called before the drawer opens, and StartClearAnime calls it again.
		btnManager.EnableDefence();
		MyException.SetActive(_hit, false);
		openedBox.SetActive(true);
		AudioController.Play("ShelfSound");
		// The 0.8 s pause shows the opened drawer and plays its sound before the clear sequence
		// begins.
		yield return new WaitForSeconds(0.8f);
		StartClearAnime();
	}

	#endregion
		
	#region StartClearAnime
	/// <summary>
	/// ステージクリア時の処理
	/// </summary>
	private void StartClearAnime()
	{
		btnManager.EnableDefence();
		// btn[2] is hidden unconditionally, so btn must hold at least three entries; btn[0] and
		// btn[1] are hidden below only if active.
		btnManager.btn[2].SetActive(false);
		// Plays the "ClearAnimationLight" clip on the legacy Animation component. EndedClearAnime
		// is public and sets clearFlag, but nothing in this class calls it.
		clearAnimation.animation.Play("ClearAnimationLight");
		if (btnManager.gimmicUpFlg)
		{
			// Closes an open close-up view first, so the clear animation is not hidden behind it.
			btnManager.GimmicClose2();
		}
		if (btnManager.words.activeSelf)
		{
			btnManager.words.SetActive(false);
		}

		for (int i = 0; i < 2; i++)
		{
			if (btnManager.btn[i].activeSelf)
			{
				btnManager.btn[i].SetActive(false);
			}
		}
		StartCoroutine("ChangeSpirte");
	}
	#endregion

	#region ChangeSpirte
	/// <summary>
	/// 色をつける
	/// </summary>
	/// <returns>The spirte.</returns>
	private IEnumerator ChangeSpirte()
	{
		// After 1.5 s the view moves from the current btnManager.stateNo to room 4. btn[0] and
		// btn[1] are then hidden again after that move.
		yield return new WaitForSeconds(1.5f);
		btnManager.TapMoveRoom(btnManager.stateNo, 4);
		for (int i = 0; i < 2; i++)
		{
			if (btnManager.btn[i].activeSelf)
			{
				btnManager.btn[i].SetActive(false);
			}
		}
		// 色付に変更	
		for (int i = 0; i < bgRoom.Length; i++)
		{
			// Color takes 0–1 channels, so 144/255 ≈ 0.565, 159/255 ≈ 0.624 and blue 1.0 give each
			// background a blue tint at full alpha.
			bgRoom[i].color = new Color(144.0f / 255.0f, 159.0f / 255.0f, 1.0f, 1.0f);
		}
		for (int i = 0; i < table.Length; i++)
		{
			// 241/255 ≈ 0.945 and 219/255 ≈ 0.859, with blue 1.0, at full alpha.
			table[i].color = new Color(241.0f / 255.0f, 219.0f / 255.0f, 1.0f, 1.0f);
		}

		// 24カップの画像を変更
		manyCups.SetSprite("obj_24_cups_s");
		// 掛け算画像を表示
		multiplyImage.renderer.enabled = true;
	}
	#endregion

	#region EndedClearAnime
	/// <summary>
	/// クリア時のアニメーションが終わったら
	/// </summary>
	public void EndedClearAnime()
	{
		// Reopens the solo dialogue with the "色が戻った" line and sets clearFlag, so the next
		// "WordsClose" runs StageClear.
		btnManager.DisableDefece();
		serifManager.EnableSerif("solo", "left");
		serifManager.SetText(serifManager.Serif["色が戻った"]);
		clearFlag = true;
	}
	#endregion

	#region CurtainSwitch
	/// <summary>
	/// カーテンを開ける
	/// </summary>
	private void CurtainSwitch()
	{
		// curtainSwitch starts false, so the first tap hides curtain[0] and shows curtain[1], and
		// each later tap swaps them back. curtain needs at least two entries.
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
	#endregion

	#region WallClosetSwitch
	/// <summary>
	/// 壁棚を開ける
	/// </summary>
	private void WallClosetSwitch()
	{
		// wallClosetSwitch starts false, so the first tap shows "up_kabe_todana_01" and the next
		// shows "up_kabe_todana_02"; before any tap the sprite is whatever the scene set.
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
	#endregion

	#region OpenTablePipe
	/// <summary>
	/// テーブルクロスを開ける
	/// </summary>
	private void OpenTableCross()
	{
		// openTableCrossSwitch starts false, so the first tap disables openTableCross and the
		// second re-enables it.
		if (openTableCrossSwitch)
		{
			MyException.Enable(openTableCross);
			openTableCrossSwitch = false;
		}
		else
		{
			MyException.Disable(openTableCross);
			openTableCrossSwitch = true;
		}
	}
	#endregion

	#region SetCharactorsSerif
	/// <summary>
	/// キャラクターを調べた時のセリフ
	/// </summary>
	/// <param name="_hit">Hit.</param>
	private void SetCharactorsSerif(Transform _hit)
	{
		// The Contains check in Action guarantees the name has at least 10 characters, so
		// Substring(10) cannot throw. For example, "Charactor_Caterpillar" becomes "Caterpillar".
		// Only that name is handled.
		string charactorName = _hit.name.Substring(10);
		if (charactorName == "Caterpillar")
		{
			CaterpillerSerifSelecter();
		}

	}
	#endregion

	#region CaterpillerSerifSelecter
	/// <summary>
	/// 会話フラグに依て会話を変える
	/// </summary>
	private void CaterpillerSerifSelecter()
	{
		// The first talk runs the hand-over conversation, which sets "パイプGet", so every later talk
		// shows the shorter line.
		if (flagManager.Flag["パイプGet"])
		{
			CaterpillarSerif();
		}
		else
		{
			CaterpillerConversationserif();
		}
	}
	#endregion

	#region CaterpillarSerif
	/// <summary>
	/// パイプゲット後の芋虫くんのセリフ
	/// </summary>
	private void CaterpillarSerif()
	{
		serifManager.EnableSerif("pear", "left", "caterpiller");
		serifManager.RightCharaSpeak("caterpiller");
		serifManager.SetText(serifManager.Serif["芋虫Serif1"]);
	}
	#endregion

	#region CaterpillerConversationserif
	/// <summary>
	/// パイプを取った時の芋虫くんの会話
	/// </summary>
	private void CaterpillerConversationserif()
	{
		// Grants item 0, sets the flag, passes "up_pipe" to GimmicItemAction and hides the
		// caterpillar sprite that holds the pipe, then shows "芋虫Serif2".
		itemManager.ItemGet(0);

		flagManager.Flag["パイプGet"] = true;

		btnManager.GimmicItemAction("up_pipe");

		caterpillerHavePipe.SetActive(false);

		serifManager.EnableSerif("pear", "left", "caterpiller");
		serifManager.RightCharaSpeak("caterpiller");
		serifManager.SetText(serifManager.Serif["芋虫Serif2"]);
	}
	#endregion

	#region GetReturnGimmicActionName
	public void GetReturnGimmicActionName(string _name)
	{
	}
	#endregion

	#region ClockUpSerif
	/// <summary>
	/// 時計を調べた時のセリフ
	/// </summary>
	private void ClockUpSerif()
	{
		// Every inspection method below follows the same pattern: EnableUpSerif opens the close-up
		// dialogue, then one line is set by its key in serifManager.Serif.
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["古い時計"]);
	}
	#endregion

	#region BookUpSerif
	/// <summary>
	/// 本棚の本を調べたセリフ
	/// </summary>
	private void BookUpSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["本"]);
	}
	#endregion

	#region WallClosetSerif
	private void WallClosetSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["壁棚"]);
	}
	#endregion

	#region BrownShelfSerif
	private void BrownShelfSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["茶色棚"]);
	}
	#endregion

	#region CandleSerif
	private void CandleSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ロウソク"]);
	}
	#endregion

	#region BoxSerif
	private void BoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["箱"]);
	}
	#endregion

	#region WebSerif
	private void WebSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["蜘蛛の巣"]);
	}
	#endregion

	#region FlowerSerif
	private void FlowerSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["花畑"]);
	}
	#endregion

	#region PostSerif
	private void PostSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["郵便箱"]);
	}
	#endregion

	#region GreenBoxSerif
	private void GreenBoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["緑の箱"]);
	}
	#endregion

	#region HouseSerif
	private void HouseSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["鳥の巣"]);
	}
	#endregion

	#region TreeSerif
	private void TreeSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["模様が見える"]);
	}
	#endregion

	#region BalanceSerif
	private void BalanceSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["天秤"]);
	}
	#endregion 

	private void WaterWorksSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["水道"]);
	}

	#region CakeBoxSerif
	private void CakeBoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ケーキ箱"]);
	}
	#endregion

	#region TeaPotBoxSerif
	private void TeaPotBoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ティーポット"]);
	}
	#endregion

	#region UnderBoxSerif
	private void UnderBoxSerif()
	{
		serifManager.EnableUpSerif();
		if (pipeSetFlag)
		{
			// Shows the text with the handle once SetPipe has fitted the pipe, and the text
			// without it before then.
			serifManager.SetText(serifManager.Serif["光る引出し取手有"]);
		}
		else
		{
			serifManager.SetText(serifManager.Serif["光る引出し取手無"]);
		}
	}
	#endregion

	#region ManyCupsSerif
	/// <summary>
	/// 24カップを調べた時セリフ
	/// </summary>
	private void ManyCupsSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["24個カップ"]);
	}
	#endregion

	#region PipeSerif
	private void PipeSerif()
	{
		serifManager.EnableUpSerif();
		// Reached through ItemUpAction when the pipe item is inspected, not through Action.
		serifManager.SetText(serifManager.Serif["パイプ"]);
	}
	#endregion
	#endregion // メソッド
}
