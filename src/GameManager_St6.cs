/*
 * Runs one puzzle stage: after a short delay it moves to the starting room and plays a two-line
 * opening dialogue, then routes taps, item close-ups and dialogue buttons to small handlers. Most
 * handlers open the close-up text box and show one fixed entry of serifManager.Serif. The puzzle
 * is four mushrooms: GetMash adds one to the inventory, and SetMash places held ones into holes
 * and counts them. At four placements, CheckSetMash either opens the box and starts the clear
 * animation or resets the holes and returns the items. After EndedClearAnime sets clearFlag,
 * closing the dialogue calls StageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager_St6 : MonoBehaviour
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
	/// <summary>
	/// Hole sprites 0 to 3; CheckSetMash wants hole i to show set_kinoko_0(i+1), and mash_s is a
	/// parallel array whose renderers are switched along with the holes.
	/// </summary>
	public tk2dSprite[] mashHole;
	public GameObject[] mash_s;
	public tk2dSprite bgRoom3;
	public GameObject greenOpenBox;
	public GameObject multiplyImage;
	public GameObject clearAnimation;
	/// <summary>
	/// True only while the opening dialogue waits for its second line; UIAction tests it before
	/// catSerifFlag, so the opening takes an advance press first.
	/// </summary>
	private bool startSerifFlag;
	private int startSerifCount;
	/// <summary>
	/// Mushrooms placed since the last reset; reaching 4 triggers CheckSetMash, and ResetMash sets
	/// it back to 0.
	/// </summary>
	private int setMashCount;
	private bool clearFlag;
	/// <summary>
	/// Starts false, so the first curtain tap disables curtain[0] and enables curtain[1].
	/// </summary>
	private bool curtainSwitch;
	private bool wallClosetSwitch;
	private bool catSerifFlag;
	private int catSerifCount;

	/// <summary>
	/// Activating these before any Start runs lets later GameObject.Find calls locate them, since
	/// Find skips inactive objects.
	/// </summary>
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
		// Each manager is found by exact object name; if one is missing or inactive, Find returns
		// null and GetComponent throws.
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
		// The 0.1 s wait moves the room change out of Start; the further 1.0 s delays the first
		// line until after the move.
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
		// With count 0 it shows 開始Serif0 in a solo box, enables the advance button, raises
		// startSerifFlag and increments to 1; with count 1 it shows 開始Serif1, hides the advance
		// button, clears the flag and returns before incrementing.
		btnManager.DisableDefece();
		serifManager.SetText(serifManager.Serif["開始Serif" + startSerifCount.ToString()]);
		if (startSerifCount == 0) {
			serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
			serifManager.EnabledAdbanceBtn();
			startSerifFlag = true;
		} else if (startSerifCount == 1) {
			serifManager.DisabledAdbanceBtn();
			startSerifFlag = false;
			return;
		}
		startSerifCount++;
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
		// The first matching test wins; the Contains tests for Charactor_, Curtain, GetMash and
		// UpSetMash accept any name holding those substrings, so Charactor_Cat reaches
		// SetCharactorsSerif.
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
		} else if (_hit.name.Contains("GetMash")) {
			GetMash(_hit);
		} else if (_hit.name.Contains("UpSetMash")) {
			SetMash(_hit);
		}
	}

	/// <summary>UPされた物に対応</summary>
	/// <param name="_name">UPされた物</param>
	public void ItemUpAction (string _name)
	{
		if (_name == "set_kinoko_01_gray") {
			TriangleMashSerif();
		} else if (_name == "set_kinoko_02_gray") {
			CircleMashSerif();
		} else if (_name == "set_kinoko_03_gray") {
			LineMashSerif();
		} else if (_name == "set_kinoko_04_gray") {
			ZigzagMashSerif();
		}
	}
	/// <summary>セリフのボタン</summary>
	/// <param name="_uiAction">UIAction.</param>
	public void UIAction (string _uiAction)
	{
		// One branch per press: an advance continues the opening dialogue if it is active,
		// otherwise the cat dialogue; a close ends the stage only after clearFlag is set.
		if (_uiAction == "WordsAdbance" && startSerifFlag) {
			SetStartSerif();
		} else if (_uiAction == "WordsAdbance" && catSerifFlag) {
			CatSerif();
		} else if (_uiAction == "WordsClose" && clearFlag) {
			StageClear();
		}
	}
	#endregion
	#region//キノコ
	/// <summary>キノコを拾う</summary>
	private void GetMash (Transform _hit)
	{
		// The name must be GetMash followed only by digits or int.Parse throws; GetMash2 yields 2,
		// which adds item 2 and shows the LineMashSerif text.
		int hitnumber = int.Parse(_hit.name.Substring("GetMash".Length));

		MyException.SetActive(_hit, false);
		itemManager.ItemGet(hitnumber);
		GetMashSerifs(hitnumber);
	}
	/// <summary>キノコを設置する</summary>
	private void SetMash (Transform _hit)
	{
		// For UpSetMash3 the hole index is 3. The mushroom placed is the first of 01 to 04 that
		// UseItemCheck accepts, whichever hole was tapped; the hole takes its sprite and the
		// tapped collider is turned off.
		int hitnumber = int.Parse(_hit.name.Substring("UpSetMash".Length));
		if (itemManager.UseItemCheck("set_kinoko_01_gray", true)) {
			itemManager.UseItemViewDisable("set_kinoko_01_gray");
			mashHole[hitnumber].SetSprite("set_kinoko_01_gray");
			mash_s[hitnumber].renderer.enabled = true;
			_hit.renderer.enabled = true;
			_hit.collider.enabled = false;
			setMashCount++;
		} else if (itemManager.UseItemCheck("set_kinoko_02_gray", true)) {
			itemManager.UseItemViewDisable("set_kinoko_02_gray");
			mashHole[hitnumber].SetSprite("set_kinoko_02_gray");
			mash_s[hitnumber].renderer.enabled = true;
			_hit.renderer.enabled = true;
			_hit.collider.enabled = false;
			setMashCount++;
		} else if (itemManager.UseItemCheck("set_kinoko_03_gray", true)) {
			itemManager.UseItemViewDisable("set_kinoko_03_gray");
			mashHole[hitnumber].SetSprite("set_kinoko_03_gray");
			mash_s[hitnumber].renderer.enabled = true;
			_hit.renderer.enabled = true;
			_hit.collider.enabled = false;
			setMashCount++;
		} else if (itemManager.UseItemCheck("set_kinoko_04_gray", true)) {
			itemManager.UseItemViewDisable("set_kinoko_04_gray");
			mashHole[hitnumber].SetSprite("set_kinoko_04_gray");
			mash_s[hitnumber].renderer.enabled = true;
			_hit.renderer.enabled = true;
			_hit.collider.enabled = false;
			setMashCount++;
		}
		// If no mushroom passes the check, nothing is placed and the count is unchanged; the
		// arrangement is judged only on the fourth placement.
		if (setMashCount == 4) {
			CheckSetMash();
		}
	}
	/// <summary>キノコを拾う時のセリフ</summary>
	private void GetMashSerifs (int _mashNo)
	{
		if (_mashNo == 0) {
			btnManager.GimmicItemAction("set_kinoko_01_gray");
			TriangleMashSerif();
		} else if (_mashNo == 1) {
			btnManager.GimmicItemAction("set_kinoko_02_gray");
			CircleMashSerif();
		} else if (_mashNo == 2) {
			btnManager.GimmicItemAction("set_kinoko_03_gray");
			LineMashSerif();
		} else if (_mashNo == 3) {
			btnManager.GimmicItemAction("set_kinoko_04_gray");
			ZigzagMashSerif();
		}
	}
	/// <summary>キノコを四つ設置したか調べる</summary>
	private void CheckSetMash ()
	{
		// Each hole must show the mushroom numbered one more than its index; swapping holes 0 and
		// 1, for example, fails and runs ResetMash.
		if (
			mashHole[0].GetCurrentSpriteDef().name == "set_kinoko_01_gray" &&
			mashHole[1].GetCurrentSpriteDef().name == "set_kinoko_02_gray" &&
			mashHole[2].GetCurrentSpriteDef().name == "set_kinoko_03_gray" &&
			mashHole[3].GetCurrentSpriteDef().name == "set_kinoko_04_gray") {
			StartCoroutine("OpenBox");
		} else {
			StartCoroutine("ResetMash");
		}
	}
	/// <summary>設置に失敗した時</summary>
	private IEnumerator ResetMash ()
	{
		// Input is blocked during the 1.5 s message. Then every hole is hidden with its collider
		// re-enabled, all four mushrooms return in the order 2, 3, 1, 0, and the count goes to 0.
		// mash_s needs at least as many entries as mashHole.
		btnManager.EnableDefence();
		serifManager.SetText(serifManager.Serif["間違えた"]);
		yield return new WaitForSeconds(1.5f);
		for (int i = 0; i < mashHole.Length; ++i) {
			mashHole[i].renderer.enabled = false;
			mashHole[i].collider.enabled = true;
			mash_s[i].renderer.enabled = false;
		}
		itemManager.ItemGet(2);
		itemManager.ItemGet(3);
		itemManager.ItemGet(1);
		itemManager.ItemGet(0);
		setMashCount = 0;
		serifManager.SetText(serifManager.Serif["光る箱"]);
		btnManager.DisableDefece();
	}
	/// <summary>設置成功で箱を開ける</summary>
	private IEnumerator OpenBox ()
	{
		// Blocks input, shows the opened box and plays ShelfSound; the clear sequence starts one
		// second later, and EndedClearAnime is where input is released again.
		btnManager.EnableDefence();
		greenOpenBox.renderer.enabled = true;
		serifManager.SetText(serifManager.Serif["箱が開いた"]);
		AudioController.Play("ShelfSound");
		yield return new WaitForSeconds(1.0f);
		StartClearAnime();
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
		// Runs 1.5 s into the clear animation; RoadHole must be active for Find to return it.
		yield return new WaitForSeconds(1.5f);
		//裏に穴追加
		GameObject.Find("RoadHole").renderer.enabled = true;
		//背景色変える
		bgRoom3.color = new Color(164.0f / 255.0f, 180.0f / 255.0f, 212.0f / 255.0f);
		multiplyImage.renderer.enabled = true;
	}
	/// <summary>クリア演出が終わった後の処理</summary>
	public void EndedClearAnime ()
	{
		// Releases input, shows the closing line in a solo box and sets clearFlag so the next
		// WordsClose press reaches StageClear.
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
		// wallClosetSwitch starts false, so the first tap shows up_kabe_todana_01 and later taps
		// alternate with _02.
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
		if (hitname == "Cat") {
			CatSerif();
		}
	}
	/// <summary>猫選択時のセリフ</summary>
	private void CatSerif ()
	{
		// Count 0 shows 猫Serif0, opens a pair box with the cat on the right and raises
		// catSerifFlag; count 1 shows the next line; count 2 shows the last, hides the advance
		// button, resets the count to 0 and clears the flag, so tapping the cat again restarts.
		serifManager.SetText(serifManager.Serif["猫Serif" + catSerifCount.ToString()]);
		if (catSerifCount == 0) {
			serifManager.EnableSerif("pear", "right", "cat_gray", "cat");
			serifManager.EnabledAdbanceBtn();
			catSerifFlag = true;
		}
		if (catSerifCount == 2) {
			serifManager.DisabledAdbanceBtn();
			catSerifCount = 0;
			catSerifFlag = false;
			return;
		}
		catSerifCount++;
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
		serifManager.SetText(serifManager.Serif["木の穴"]);
	}
	/// <summary>緑の箱</summary>
	private void GreenBoxSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["光る箱"]);
	}
	#endregion
	#region//きのこアップされた時
	/// <summary>三角きのこ</summary>
	private void TriangleMashSerif ()
	{
		// Shared by pickup through GetMashSerifs and by item close-up through ItemUpAction.
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["三角きのこ"]);
	}
	/// <summary>丸きのこ</summary>
	private void CircleMashSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["丸きのこ"]);
	}
	/// <summary>ラインきのこ</summary>
	private void LineMashSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ラインきのこ"]);
	}
	/// <summary>ジグザグきのこ</summary>
	private void ZigzagMashSerif ()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ジグザグきのこ"]);
	}
	#endregion
}
