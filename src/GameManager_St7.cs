/*
 * Runs a stage whose puzzle is six rotating dials. After the start delay it moves to the starting
 * room and shows one opening line, then routes taps by object name to handlers that clear soil,
 * take and place a candle, or turn a dial. Each dial turn advances that dial's count modulo four,
 * sets its rotation from angle and rechecks all six against answer; a full match hides the dials
 * and cover, then plays the clear animation. EndedClearAnime sets clearFlag, after which closing
 * the dialogue calls StageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager_St7 : MonoBehaviour
{
	private FlagManager flagManager;
	private BtnManager btnManager;
	private SerifManager serifManager;
	private ItemManager itemManager;
	private UIManager uiManager;
	private StageManager stageManager;
	public int startRoomNo;
	//ゲーム開始時にnullをエラー表示を回避するために追加
	/// <summary>非Activeになっているのにプレハブ化しにくく初めからアクティブにしておきたいObjectをここに登録しておく事にした</summary>
	public GameObject[] inActivs;
	public GameObject particl;
	public GameObject[] curtain;
	public tk2dSprite wallCloset;
	public tk2dSprite blownShelf;
	public tk2dSprite box;
	public GameObject greenOpenBox;
	public GameObject bgCandle;
	public GameObject upCandle;
	public GameObject bgFire;
	public GameObject upFire;
	public tk2dSprite treeShadow;
	public GameObject onTreeCandle;
	public GameObject[] rotateBtn;
	public tk2dSprite[] changeSpriteImage;
	public GameObject clearAnimation;
	private bool startSerifFlag;
	private int startSerifCount;
	/// <summary>
	/// Set by RemoveSoil and never cleared here; RoadHoleSerif uses it to choose its text.
	/// </summary>
	private bool removeSoilFlag;
	/// <summary>
	/// Set by SetCandle; TreeSerif uses it to choose its text.
	/// </summary>
	private bool setCandleFlag;
	/// <summary>
	/// Z rotation in degrees for each dial step 0 to 3.
	/// </summary>
	private float[] angle = new float[]{ 0.0f, 90.0f, 180.0f, 270.0f };
	/// <summary>
	/// Current step of each of the six dials, kept in 0 to 3.
	/// </summary>
	private int[] rotateCount = new int[6];
	/// <summary>
	/// Target step per dial: dials 0, 1 and 5 at step 2 (180°), the rest at step 0 (0°).
	/// </summary>
	private int[] answer = new int[] { 2, 2, 0, 0, 0, 2 };
	private int matchCount;
	private bool clearFlag;
	/// <summary>
	/// Starts true, so the first curtain tap enables curtain[0] and disables curtain[1].
	/// </summary>
	private bool curtainSwitch = true;
	private bool wallClosetSwitch;

	void Awake ()
	{
		for (int i = 0; i < inActivs.Length; ++i) {
			if (!inActivs[i].activeSelf) {
				inActivs[i].SetActive(true);
			}
		}
	}

	void Start ()
	{
		flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
		btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
		serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
		itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();
		StartCoroutine("StageStart");
	}
	//初期Serif設定
	IEnumerator StageStart ()
	{
		yield return new WaitForSeconds(0.1f);
		StartRoomSet();
		yield return new WaitForSeconds(1.0f);
		SetStartSerif();
	}
	//開始の部屋セット
	void StartRoomSet ()
	{
		btnManager.TapMoveRoom(0, startRoomNo);
	}
	//開始Serif
	void SetStartSerif ()
	{
		// Shows a single opening line in a solo box; no advance button is enabled here.
		btnManager.DisableDefece();
		serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["次はどこ？"]);
	}

	public void StageClear ()
	{
		btnManager.EnableClearBtn();
		//アップ削除
		if (btnManager.words.activeSelf) {
			btnManager.words.SetActive(false);
		}
		
		for (int i = 0; i < btnManager.btn.Length; i++) {
			if (btnManager.btn[i].activeSelf) {
				btnManager.btn[i].SetActive(false);
			}
		}
	}

	#region//タップ小分け
	/// <summary>タップ小分け</summary>
	/// <param name="_hit">タップされた物</param>
	public void Action (Transform _hit)
	{
		// The first match wins; names are compared exactly except the Contains tests for
		// Charactor_, Curtain and RotateBtn, so a name like RotateBtn3 reaches BtnRotate.
		string getName = _hit.name;
		if (_hit.name.Contains("Charactor_")) {
			SetCharactorsSerif(_hit);
		} else if (_hit.name == "Gimmic_UpClock") {
			ClockUpSerif();
		} else if (_hit.name == "Gimmic_UpBook") {
			BookUpSerif();
		} else if (_hit.name == "Gimmic_UpWallCloset") {
			WallClosetSerif();
		} else if (_hit.name == "Gimmic_UpBlownShelf") {
			BrownShelfSerif();
		} else if (_hit.name == "Gimmic_UpCandle") {
			CandleSerif();
		} else if (_hit.name == "Gimmic_UpBox") {
			BoxSerif();
		} else if (_hit.name.Contains("Curtain")) {
			CurtainSwitch();
		} else if (_hit.name == "BigWallCloset") {
			WallClosetSwitch();
		} else if (_hit.name == "Gimmic_UpPost") {
			PostSerif();
		} else if (_hit.name == "Gimmic_UpFlower") {
			FlowerSerif();
		} else if (_hit.name == "Gimmic_UpWeb") {
			WebSerif();
		} else if (_hit.name == "Gimmic_UpGreenBox") {
			GreenBoxSerif();
		} else if (_hit.name == "Gimmic_UpHouse") {
			HouseSerif();
		} else if (_hit.name == "Gimmic_UpTree") {
			TreeSerif();
		} else if (_hit.name == "Gimmic_UpRoadHole") {
			RoadHoleSerif();
		} else if (_hit.name == "Soil") {
			RemoveSoil(_hit);
		} else if (_hit.name == "UpCandle") {
			GetCandle(_hit);
		} else if (_hit.name == "CandleSetter") {
			SetCandle(_hit);
		} else if (_hit.name.Contains("RotateBtn")) {
			BtnRotate(_hit);
		}
	}

	/// <summary>UPされた物に対応</summary>
	/// <param name="_name">UPされた物</param>
	public void ItemUpAction (string _name)
	{
		if (_name == "aitmu_rousoku") {
			CandleSerif();
		}
	}
	/// <summary>セリフのボタン</summary>
	/// <param name="_uiAction">UIAction.</param>
	public void UIAction (string _uiAction)
	{
		if (_uiAction == "WordsAdbance" && startSerifFlag) {
			SetStartSerif();
		} else if (_uiAction == "WordsClose" && clearFlag) {
			StageClear();
		}
	}
	#endregion
	#region//土
	/// <summary>土どけ</summary>
	private void RemoveSoil (Transform _hit)
	{
		// Hides the soil, starts the particle object and hides Gimmic_UpRoadHole, which must be
		// active for Find to return it.
		MyException.SetActive(_hit, false);
		particl.SetActive(true);
		serifManager.SetText(serifManager.Serif["光る穴"]);
		GameObject.Find("Gimmic_UpRoadHole").renderer.enabled = false;
		removeSoilFlag = true;
	}
	#endregion
	#region//ろうそく
	/// <summary>ろうそくを取る</summary>
	private void GetCandle (Transform _hit)
	{
		// Moves the candle into item slot 0, hides both fire objects and the background candle,
		// then opens the close-up for aitmu_rousoku.
		MyException.SetActive(_hit, false);
		itemManager.ItemGet(0);
		bgFire.SetActive(false);
		upFire.SetActive(false);
		bgCandle.SetActive(false);		
		btnManager.GimmicItemAction("aitmu_rousoku");
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["明かりに使える"]);
	}
	/// <summary>ろうそくをセットする</summary>
	private void SetCandle (Transform _hit)
	{
		// Does nothing unless UseItemCheck accepts the candle; on success the setter is hidden,
		// the tree shadow removed and the candle on the tree shown.
		if (itemManager.UseItemCheck("aitmu_rousoku", true)) {
			itemManager.UseItemViewDisable("aitmu_rousoku");
			MyException.SetActive(_hit, false);
			treeShadow.renderer.enabled = false;
			onTreeCandle.SetActive(true);
			setCandleFlag = true;
			serifManager.SetText(serifManager.Serif["模様が見える"]);
		}
	}
	#endregion
	#region//ボタン回転
	/// <summary>ボタン回転</summary>
	private void BtnRotate (Transform _hit)
	{
		// For RotateBtn4 the index is 4; taps move its step to 1, 2 and 3, and the fourth wraps to
		// 0, giving angles 90, 180, 270 and 0. The index must be 0 to 5 and valid for rotateBtn.
		int hitnumber = int.Parse(_hit.name.Substring("RotateBtn".Length));
		AudioController.Play("TenkeySound");
		rotateCount[hitnumber]++;
		if (rotateCount[hitnumber] == 4) {
			rotateCount[hitnumber] = 0;
		}
		rotateBtn[hitnumber].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, angle[rotateCount[hitnumber]]);
		AnswerChecker();
	}
	/// <summary>簡易版回答者</summary>
	private void AnswerChecker ()
	{
		// Counts dials equal to their answer: rotateCount {2,2,0,0,0,2} gives 6 and starts the
		// clear, while {2,2,0,0,0,1} gives 5, so matchCount is zeroed before the next tap counts
		// again.
		for (int i = 0; i < rotateCount.Length; ++i) {
			if (rotateCount[i] == answer [i]) {
				matchCount++;
			}
		}
		if (matchCount == 6) {
			AudioController.Play("Match");
			StartCoroutine("MatchAnswer");
		} else {
			UnMatchAnswer();
		}
	}
	private IEnumerator MatchAnswer ()
	{
		// Blocks input and shows the correct-answer line; RotateBtns and HoleCover must be active
		// for Find to locate them, and the clear animation starts 1.2 s later.
		btnManager.EnableDefence();
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["正解"]);
		GameObject.Find("RotateBtns").SetActive(false);
		GameObject.Find("HoleCover").SetActive(false);
		yield return new WaitForSeconds(1.2f);
		StartClearAnime();
	}
	private void UnMatchAnswer ()
	{
		matchCount = 0;
	}
	#endregion
	#region//ClearAnime
	private void StartClearAnime ()
	{
		//光る箱を消す
		btnManager.btn[2].SetActive(false);
		clearAnimation.animation.Play("ClearAnimationLight");
		if (btnManager.gimmicUpFlg) {
			btnManager.GimmicClose();
		}
		// btn[2] was hidden above, so this loop checks only 0 and 1; btn needs at least three
		// entries.
		for (int i = 0; i < 2; ++i) {
			if (btnManager.btn[i].activeSelf) {
				//袋以外のアイテムボタン削除
				btnManager.btn[i].SetActive(false);
			}
		}
		StartCoroutine("ChangeSpirte");
	}
	IEnumerator ChangeSpirte ()
	{
		// Runs 1.5 s into the clear animation, then swaps two sprites to their cleared images.
		yield return new WaitForSeconds(1.5f);
		
		//スプライト変える
		changeSpriteImage[0].SetSprite("obj_nest_rainbow");
		changeSpriteImage[1].SetSprite("chara_tyesha_cat");
		
	}
	/// <summary>クリア演出が終わった後の処理</summary>
	public void EndedClearAnime ()
	{
		// Releases input, shows the closing line and sets clearFlag so the next WordsClose press
		// calls StageClear.
		btnManager.DisableDefece();
		serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["色が戻った"]);
		clearFlag = true;
	}
	#endregion
	#region//カーテンの処理
	/// <summary>カーテンを開けて猫判定復活、閉めて猫判定削除</summary>
	private void CurtainSwitch ()
	{
		if (curtainSwitch) {
			MyException.Enable(curtain[0]);
			MyException.Disable(curtain[1]);
			curtainSwitch = false;
		} else {
			MyException.Disable(curtain[0]);
			MyException.Enable(curtain[1]);
			curtainSwitch = true;
		}
	}
	#endregion
	#region//壁棚
	/// <summary>壁棚が変化</summary>
	private void WallClosetSwitch ()
	{
		if (wallClosetSwitch) {
			wallCloset.SetSprite("up_kabe_todana_02");
			wallClosetSwitch = false;
		} else {
			wallCloset.SetSprite("up_kabe_todana_01");
			wallClosetSwitch = true;
		}
	}
	#endregion
	#region//キャラクターセリフ
	/// <summary>キャラクターのセリフ</summary>
	private void SetCharactorsSerif (Transform _hit)
	{
		string hitname = _hit.name.Substring("Charactor_".Length);
		
	}
	#endregion
	#region//ギミックセリフ
	/// <summary>時計選択時のセリフ</summary>
	private void ClockUpSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["古い時計"]);
	}
	
	private void BookUpSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["本"]);
	}
	/// <summary>壁棚</summary>
	private void WallClosetSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["壁棚"]);
	}
	/// <summary>茶色棚</summary>
	private void BrownShelfSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["茶色棚"]);
	}
	/// <summary>ロウソク</summary>
	private void CandleSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ロウソク"]);
	}
	/// <summary>箱</summary>
	private void BoxSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["箱"]);
	}
	/// <summary>郵便箱</summary>
	private void PostSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["郵便箱"]);
	}
	/// <summary>花</summary>
	private void FlowerSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["花畑"]);
	}
	/// <summary>蜘蛛の巣</summary>
	private void WebSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["蜘蛛の巣"]);
	}
	/// <summary>鳥の家</summary>
	private void HouseSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["鳥の巣"]);
	}
	/// <summary>木</summary>
	private void TreeSerif ()
	{
		serifManager.EnableUpSerif();
		if (setCandleFlag) {
			serifManager.SetText(serifManager.Serif["模様が見える"]);
		} else {
			serifManager.SetText(serifManager.Serif["暗くて見えない"]);
		}
	}
	/// <summary>緑の箱</summary>
	private void GreenBoxSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["緑の箱"]);
	}
	/// <summary>下にある穴</summary>
	private void RoadHoleSerif ()
	{
		serifManager.EnableUpSerif();
		if (removeSoilFlag) {
			serifManager.SetText(serifManager.Serif["光る穴"]);
		} else {
			serifManager.SetText(serifManager.Serif["下に何か見える"]);
		}
	}
	#endregion
}
