/*
 * Runs another stage on the same manager framework. It activates the listed objects, moves to the
 * start room, and shows a single opening line. Action routes tapped objects by name to inspection
 * lines, toggles or a four-digit keypad. Each keypad tap steps one digit through 0–9, after which
 * all four digits are compared with a fixed answer. A full match locks the keypad, opens the
 * teapot cover and, after 1.2 s, starts the clear sequence, which applies inspector-set sprites
 * and dish colours; once clearFlag is set, closing the dialogue calls StageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager_St12 : MonoBehaviour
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
	/// <summary>
	/// One counter per keypad digit, each kept in 0–9; the index comes from the tapped button's
	/// name.
	/// </summary>
	private int[] touchedCount = new int[4];
	/// <summary>
	/// Digit i is correct when touchedCount[i] equals answer[i]; both arrays must have the same
	/// length.
	/// </summary>
	private int[] answer = new int[4]{ 0, 6, 0, 9 };
	/// <summary>
	/// Counts the digits that matched in the current check; only UnMatchAnswer resets it.
	/// </summary>
	private int matchCount;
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
	// テーブルクロス
	public GameObject openTableCross;

	// テーブルクロス下のパイプ
	public GameObject underPipe;

	#region Ridles
	// テンキー
	public tk2dSprite[] tenkeyNo;

	/// <summary>
	/// Every collider here is turned off once the answer matches.
	/// </summary>
	public tk2dSprite[] tenkeyBtn;	

	/// <summary>
	/// Index 0 is hidden and index 1 shown when the puzzle is solved.
	/// </summary>
	public GameObject[] teaPotCover;
	#endregion
	#endregion

	#region ColorAnime

	/// <summary>
	/// changeSpriteObjects[i] receives spriteName[i], so spriteName must be at least as long.
	/// </summary>
	public tk2dSprite[] changeSpriteObjects;
	// 色付 皿
	public tk2dSprite[] dish;

	public string[] spriteName;
	/// <summary>
	/// dishR, dishG and dishB give one 0–1 channel per entry of dish and must each be at least as
	/// long as dish.
	/// </summary>
	public float[] dishR;
	public float[] dishG;
	public float[] dishB;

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

		flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
		btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
		serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
		itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();
		// Started by its string name, so the method name must stay "StageStart".
		StartCoroutine("StageStart");
	}
	#endregion

	#region StageStart
	private IEnumerator StageStart()
	{
		// When this resumes, every object active at scene load has run Start, so the managers are
		// ready for the room move.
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
		btnManager.TapMoveRoom(0, startRoomNo);
	}
	#endregion

	#region SetStartSerif
	/// <summary>
	/// スタート時のセリフ
	/// </summary>
	private void SetStartSerif()
	{
		// This stage shows one line only. startSerifFlag is never set true in this class, so
		// "WordsAdbance" never calls this method again.
		btnManager.DisableDefece();
		serifManager.EnableSerif("solo", "left");
		serifManager.SetText(serifManager.Serif["次はどこ？"]);
	}
	#endregion

	#region StageClear
	/// <summary>
	/// クリア時の処理
	/// </summary>
	public void StageClear()
	{
		// Hides the words panel and every entry of btn once the stage is cleared.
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
		// Branches are checked in order by name; Contains tests match the text anywhere in the
		// name, and unmatched names do nothing.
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
		#endregion

		#region セット3
		else if (_hit.name == "Gimmic_UpHintDish")
		{
			HintDishSerif();
		}
		else if (_hit.name.Contains("TenkeyBtn"))
		{
			// Any name containing "TenkeyBtn" is treated as a keypad button.
			GetTouchedBtnNo(_hit);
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
			SetStartSerif();
		}
		else if (_uiAction == "WordsClose" && clearFlag)
		{
			// Runs only after EndedClearAnime has set clearFlag.
			StageClear();
		}
	}
	#endregion

	private void GetTouchedBtnNo(Transform _hit)
	{
		// Drops the nine characters of "TenkeyBtn" and parses the rest, so "TenkeyBtn2" gives 2. A
		// non-numeric remainder makes int.Parse throw, and the result must be 0–3 to index
		// touchedCount.
		int number = int.Parse(_hit.name.Substring(9));
		AudioController.Play("TenkeySound");
		ChangeTenkeyNoSprite(number);
	}

	#region テンキー

	private void ChangeTenkeyNoSprite(int _number)
	{
		// Steps the digit and wraps it: a count of 9 becomes 10, which is reset to 0.
		touchedCount[_number]++;
		if (touchedCount[_number] >= 10)
		{
			touchedCount[_number] = 0;
		}
		// The digit's sprite is named by its string, "0" to "9".
		tenkeyNo[_number].SetSprite(touchedCount[_number].ToString());
		// The check runs after every tap, so the puzzle is solved the moment the last digit is
		// set.
		AnswerChecker();
	}

	private void AnswerChecker()
	{
		// Adds one for each digit that equals its target. At start all digits are 0, so two of
		// them already match and the count is 2.
		for (int i = 0; i < touchedCount.Length; i++)
		{
			if (answer[i] == touchedCount[i])
			{
				matchCount++;
			}
		}

		// Only 4 means every digit matches: {0,6,0,9} gives 4, while {0,5,0,9} gives 3 and goes to
		// UnMatchAnswer.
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

	private void MatchAnswer()
	{
		// 他のテンキーコライダーオフ
		AllTenkeyColliderOff();
		// Turning the colliders off first stops further taps from changing digits during the solve
		// sequence; the coroutine is started by name.
		StartCoroutine("OpenTeaPotCover");
	}

	private void UnMatchAnswer()
	{
		// Resets the tally so the next check starts from zero; without this, matches from earlier
		// taps would pile up.
		matchCount = 0;
	}

	private void AllTenkeyColliderOff()
	{
		for (int i = 0; i < tenkeyBtn.Length; i++)
		{
			tenkeyBtn[i].collider.enabled = false;
		}
	}

	private IEnumerator OpenTeaPotCover()
	{
		btnManager.EnableDefence();
		MyException.Disable(teaPotCover[0]);
		MyException.Enable(teaPotCover[1]);
		serifManager.SetText(serifManager.Serif["正解"]);
		AudioController.Play("ShelfSound");
		// The 1.2 s pause shows the opened cover and the "正解" line before the clear sequence
		// begins.
		yield return new WaitForSeconds(1.2f);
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
		// btn[2] is hidden unconditionally, so btn needs at least three entries.
		btnManager.btn[2].SetActive(false);
		// Plays the "ClearAnimationLight" clip. EndedClearAnime is public and sets clearFlag, but
		// nothing in this class calls it.
		clearAnimation.animation.Play("ClearAnimationLight");
		if (btnManager.gimmicUpFlg)
		{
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
		yield return new WaitForSeconds(1.5f);
		// After 1.5 s the view moves from the current btnManager.stateNo to room 4, and btn[0] and
		// btn[1] are hidden again after the move.
		btnManager.TapMoveRoom(btnManager.stateNo, 4);
		for (int i = 0; i < 2; i++)
		{
			if (btnManager.btn[i].activeSelf)
			{
				btnManager.btn[i].SetActive(false);
			}
		}
		// 色付に変更	
		for (int i = 0; i < changeSpriteObjects.Length; i++)
		{
			// Sprite names come from the inspector and are applied by index.
			changeSpriteObjects[i].SetSprite(spriteName[i]); 
		}
		for (int i = 0; i < dish.Length; i++)
		{
			// Each dish gets its own inspector-set colour at full alpha.
			dish[i].color = new Color(dishR[i], dishG[i], dishB[i], 1.0f);
		}
	}
	#endregion

	#region EndedClearAnime
	/// <summary>
	/// クリア時のアニメーションが終わったら
	/// </summary>
	public void EndedClearAnime()
	{
		btnManager.DisableDefece();
		serifManager.EnableSerif("solo", "left");
		serifManager.SetText(serifManager.Serif["色が戻った"]);
		// Setting clearFlag lets the next "WordsClose" call StageClear.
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
		// later taps swap them back.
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
		// The first tap shows "up_kabe_todana_01" and the next shows "up_kabe_todana_02",
		// alternating after that.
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
		// The cloth and the pipe under it toggle together: the first tap disables both, and the
		// next re-enables both.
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
	#endregion

	#region SetCharactorsSerif
	/// <summary>
	/// キャラクターを調べた時のセリフ
	/// </summary>
	/// <param name="_hit">Hit.</param>
	private void SetCharactorsSerif(Transform _hit)
	{
		string charactorName = _hit.name.Substring(10);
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

	#region PostSerif
	private void PostSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["郵便箱"]);
	}
	#endregion

	#region FlowerSerif
	private void FlowerSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["花畑"]);
	}
	#endregion

	#region WebSerif
	private void WebSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["蜘蛛の巣"]);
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
		serifManager.SetText(serifManager.Serif["光るティーポット"]);
	}
	#endregion

	#region UnderBoxSerif
	private void UnderBoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["下の引出し"]);
	}
	#endregion

	#region ManyCupsSerif
	/// <summary>
	/// 24カップを調べた時セリフ
	/// </summary>
	private void ManyCupsSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["向きがバラバラ"]);
	}
	#endregion

	#region PipeSerif
	private void PipeSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["パイプ"]);
	}
	#endregion

	#region HintDishSerif
	private void HintDishSerif()
	{
		serifManager.EnableUpSerif();
		// Reached from the "Gimmic_UpHintDish" object.
		serifManager.SetText(serifManager.Serif["ヒント皿"]);
	}
	#endregion
	#endregion // メソッド
}
