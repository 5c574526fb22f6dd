/*
 * Runs one puzzle stage: it finds the shared managers at start, moves to the starting room, and
 * opens the first dialogue. Tapped objects are routed through Action by name to description
 * dialogues, toggles, the post-roof item exchange or the stained-glass colour buttons. When all
 * seven colour buttons reach their target values, a chain of timed coroutines plays the clear
 * animation, moves to room 6 and swaps sprites. EndedClearAnime then sets clearFlag, and closing
 * the next dialogue through UIAction calls StageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager_St17 : MonoBehaviour {

	// Managers
	private FlagManager flagManager;
	private BtnManager btnManager;
	private SerifManager serifManager;
	private ItemManager itemManager;
	private UIManager uiManager;
	private StageManager stageManager;

	// 開始時の部屋番号
	public int startRoomNo;
	
	// 初期状態でアクティブにするオブジェクト.
	public GameObject[] inActivs;

	// particle
	public GameObject particl;

	// curtain
	public GameObject[] curtain;

	// wall closet
	public tk2dSprite wallCloset;

	// blown shelf
	public tk2dSprite blownShelf;

	// post cover
	public tk2dSprite[] postCover;

	// signboard other
	public GameObject greenOpenBox;
	public tk2dSprite box;

	// under pipe
	public GameObject openTableCross;
	public GameObject underPipe;

	// rose flower
	public tk2dSprite[] roseFlower;
	public tk2dSprite[] bgRoseFlower;

	// post
	public tk2dSprite bgPost;

	// signboard
	public tk2dSprite bgSignBoard;

	// up post roof
	public GameObject upPostRoof;

	// on post roof
	public GameObject[] onPostRoof;

	// on post setter
	public GameObject onPostSetter;

	// on post getter
	public GameObject onPostGetter;

	// glass
	public tk2dSprite[] glass;
	public float[] glassR;
	public float[] glassG;
	public float[] glassB;

	// changing memorial board
	public tk2dSprite[] changeSpriteObjects;
	public string[] spriteName;

	// ClearAnimation
	public GameObject clearAnimation;

	// 開始時のセリフ
	private bool startSerifFlag;
	/// <summary>
	/// startSerifFlag lets a "WordsAdbance" UI action replay the opening line; startSerifCount is
	/// declared alongside it.
	/// </summary>
	private int startSerifCount;

	// post roof is broken flag
	private bool brokenRoofFlag;

	// pribing post roof
	private bool postRoofSetFlag;
	/// <summary>
	/// postRoofSetFlag and brokenRoofSetFlag record whether the intact or the broken roof was
	/// placed on the post by SetPostRoof.
	/// </summary>
	private bool brokenRoofSetFlag;

	// -- interior --
	
	// match
	private int[] stainCount = new int[7]; 
	/// <summary>
	/// Each stainCount entry holds the colour index of one stained-glass button and cycles through
	/// 0 to 8. The puzzle is solved when every entry equals the answer entry at the same index.
	/// </summary>
	private readonly int[] answer = {8, 1, 7, 2, 3, 8, 4};
	/// <summary>
	/// Counts matching entries during one AnswerChecker pass. UnMatch resets it to zero when the
	/// pass falls short of seven.
	/// </summary>
	private int matchCount;
	
	// clear flag
	private bool clearFlag;
	
	// curtain switch
	private bool curtainSwitch;
	
	// wallcloset switch
	private bool wallClosetSwitch;
	
	// openTableCross
	private bool openTableCrossSwitch;
	
	void Awake()
	{
		// シーン最初にアクティブにする処理
		for(int i=0; i < inActivs.Length; i++) {
			// Runs in Awake so the listed objects are already active before Start-time lookups
			// such as GameObject.Find, which only returns active objects.
			if(!inActivs[i].activeSelf) {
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
		
		// The coroutine is started by its name string, so renaming StageStart without updating
		// this string would stop the stage from starting.
		StartCoroutine("StageStart");
	}
	
	private IEnumerator StageStart() 
	{
		// The short delay runs the room move after other Start methods in the scene have had a
		// frame to run. The longer one lets the room settle before the first dialogue appears.
		yield return new WaitForSeconds(0.1f);
		StartRoomSet();
		
		yield return new WaitForSeconds(1.0f);
		SetStartSerif();
	}
	
	// 開始時の部屋のセット
	private void StartRoomSet() 
	{
		btnManager.TapMoveRoom(0, startRoomNo);
	}
	
	// ゲームスタート時のセリフ
	private void SetStartSerif() 
	{
		// Turns off the input block before the dialogue opens; StartClearAnime and Match turn it
		// on with EnableDefence.
		btnManager.DisableDefece();
		serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["次はどこ？"]);
	}
	
	// ステージクリア
	public void StageClear() 
	{
		btnManager.EnableClearBtn();
		if(btnManager.words.activeSelf) {
			btnManager.words.SetActive(false);	
		}
		
		// Hides every entry in the button array, so only the clear button enabled above stays
		// usable.
		for(int i=0; i < btnManager.btn.Length; i++)
		{
			if(btnManager.btn[i].activeSelf) {
				btnManager.btn[i].SetActive(false);
			}
		}
	}
	
	// 仕掛けやアイテムのタップアクション
	public void Action(Transform _hit)
	{
		string _name = _hit.name;
		// Checks run in order and the first match wins. The Contains tests here and for "Curtain",
		// "Gimmic_UpTrumpArmy" and "StainBtn" accept any name holding that text, unless an earlier
		// test already matched it.
		if(_hit.name.Contains("Charactor_")) {
			SetCharactorsSerif(_hit);
		}
		else if(_hit.name == "Gimmic_UpClock") {		
			ClockUpSerif();
		}
		else if(_hit.name == "Gimmic_UpBook") {
			BookUpSerif();
		}
		else if(_hit.name == "Gimmic_UpWallCloset") {
			WallClosetSerif();	
		}
		else if(_hit.name == "Gimmic_UpBlownShelf") 
		{
			BrownShelfSerif();
		}
		else if(_hit.name == "Gimmic_UpCandle") {
			CandleSerif();
		}
		else if(_hit.name == "Gimmic_UpBox") {
			BoxSerif();
		}
		else if(_hit.name.Contains("Curtain")) {
			CurtainSwitch();
		}
		else if(_hit.name == "BigWallCloset") {
			WallClosetSwitch();	
		}
		else if(_hit.name == "Gimmic_UpPost") {
			PostSerif();
		} 
		else if(_hit.name == "Gimmic_UpFlower") {
			FlowerSerif();	
		} 
		else if(_hit.name == "Gimmic_UpWeb") {
			WebSerif();	
		}
		else if(_hit.name == "Gimmic_UpGreenBox") {
			GreenBoxSerif();	
		}
		else if(_hit.name == "Gimmic_UpHouse") {
			HouseSerif();	
		}
		else if(_hit.name == "Gimmic_UpTree") {
			TreeSerif();	
		}
		else if(_hit.name == "Gimmic_UpBalance") {
			BalanceSerif();	
		}
		else if (_hit.name == "Gimmic_UpWaterWorks") {
			WaterWorksSerif();	
		}
		else if (_hit.name == "Gimmic_UpCakeBox") {
			CakeBoxSerif();	
		}
		else if (_hit.name == "Gimmic_UpTeaPot") {
			TeaPotBoxSerif();	
		}
		else if (_hit.name == "Gimmic_UpUnderBox") {
			UnderBoxSerif();	
		}
		else if (_hit.name == "Gimmic_UpLeft24Cups") {
			// Both cup objects share one description.
			ManyCupsSerif();	
		}
		else if (_hit.name == "Gimmic_UpRight24Cups") {
			ManyCupsSerif();	
		}
		else if (_hit.name == "TableCross") {
			OpenTableCross();	
		}
		else if (_hit.name == "Gimmic_UpSignBoard") {
			SingBoardSerif();
		}
		else if (_hit.name == "Gimmic_UpRoseGarden") {
			RoseGardenSerif();
		}
		else if (_hit.name.Contains("Gimmic_UpTrumpArmy")) {
			TrumpArmySerif();	
		}
		else if (_hit.name == "Gimmic_UpStaindGlassBtns") {
			StaindGlassSerif();	
		}
		else if (_hit.name == "Gimmic_UpStaindDoor") {
			StaindGlassDoorSerif();	
		}
		else if (_hit.name == "Gimmic_UpQueen") {
			QueenSerif();	
		}
		else if (_hit.name == "GetPostRoof") {
			// The four post-roof branches form an item cycle. GetPostRoof gives item 0,
			// BrakeDownPostRoof trades it for item 1, SetPostRoof places whichever is selected,
			// and ReGetPostRoof hands the right one back.
			GetPostRoof(_hit);	
		}
		else if (_hit.name == "SetPostRoof") {
			SetPostRoof(_hit);	
		}
		else if (_hit.name == "GetOnPostRoof") {
			ReGetPostRoof(_hit);
		}
		else if (_hit.name == "BrakePostRoof") {
			BrakeDownPostRoof(_hit);	
		}
		else if (_hit.name.Contains("StainBtn")) {
			ChangeSpriteColor(_hit);	
		}
	}
	
	// アイテム使用時のアクション
	public void ItemUpAction(string _name)
	{
		// Shows the description matching the item name: the intact post cover or the broken board.
		if(_name == "item_post_cover") {
			PostRoofSerif();
		}
		else if(_name == "up_post_cover_02") {
			BrokenPostRoofSerif();	
		}
	}
	
	// UIManagerからのアクション
	public void UIAction(string _uiAction)
	{
		if(_uiAction == "WordsAdbance") {
			if(startSerifFlag) {
				SetStartSerif();	
			}
		}
		else if(_uiAction == "WordsClose") {
			// clearFlag is set only by EndedClearAnime, so closing dialogue ends the stage only
			// after the clear animation has reported back.
			if(clearFlag) {
				StageClear();
			}
		}
	}
	
	// ポストの屋根を取る
	private void GetPostRoof(Transform _hit) 
	{
		// Hides the tapped roof and swaps the background post to its roofless sprite at 0.75
		// scale. It then adds item 0 and opens the gimmick view for it.
		MyException.SetActive(_hit, false);
		upPostRoof.SetActive(false);
		bgPost.SetSprite("obj_posuto_02");
		bgPost.transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);
		itemManager.ItemGet(0);
		
		btnManager.GimmicItemAction("item_post_cover");
		
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ポストの屋根Get"]);
	}
	
	// 屋根を壊して板をとる
	private void BrakeDownPostRoof(Transform _hit)
	{
		// Removes the intact cover from the item view, adds item 1 in its place and sets
		// brokenRoofFlag so later pickups return the broken board.
		MyException.SetActive(_hit, false);
		itemManager.UseItemViewDisable("item_post_cover");
		itemManager.ItemGet(1);
		
		btnManager.GimmicItemAction("up_post_cover_02");
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["穴あき板"]);
		brokenRoofFlag = true;
	}
	
	// ポストの屋根をセットする
	private void SetPostRoof(Transform _hit) 
	{
		// item_post_cover
		if(itemManager.UseItemCheck("item_post_cover", true)) 
		{
			itemManager.UseItemViewDisable("item_post_cover");
			AudioController.Play("ShelfSound");
			MyException.SetActive(_hit, false);
			onPostGetter.SetActive(true);
			onPostRoof[0].SetActive(true);
			bgSignBoard.SetSprite("obj_kanban_01");
			postRoofSetFlag = true;
		} 
		// up_post_cover_02
		else if(itemManager.UseItemCheck("up_post_cover_02", true))
		{
			itemManager.UseItemViewDisable("up_post_cover_02");
			AudioController.Play("ShelfSound");
			MyException.SetActive(_hit, false);
			onPostGetter.SetActive(true);
			onPostRoof[0].SetActive(true);
			// With the broken board placed, the renderer of the third onPostRoof object is
			// switched off and the signboard takes its second sprite.
			onPostRoof[2].renderer.enabled = false;
			bgSignBoard.SetSprite("obj_kanban_02");
			brokenRoofSetFlag = true;
		}
	}
	
	// ポストの屋根を取る
	private void ReGetPostRoof(Transform _hit) 
	{
		// Reverses SetPostRoof: it shows the setter again, removes the placed roof and restores
		// the plain signboard sprite.
		MyException.SetActive(_hit, false);
		onPostSetter.SetActive(true);
		onPostRoof[0].SetActive(false);
		bgSignBoard.SetSprite("obj_kanban");
		
		// brokenRoofFlag decides which item comes back, so once the roof is broken, item 1 is
		// always returned.
		if(brokenRoofFlag) {
			itemManager.ItemGet(1);
		} else {
			itemManager.ItemGet(0);
		}
	}
	
	// ボタンの色を変更する
	private void ChangeSpriteColor(Transform _hit) {
		// Reads the button number after the eight-character "StainBtn" prefix, so a name like
		// "StainBtn3" gives index 3. The text after the prefix must parse as an integer from 0 to
		// 6.
		int _num = int.Parse(_hit.name.Substring(8));
		
		AudioController.Play("TenkeySound");
		stainCount[_num]++;
		// Wraps the index after 8, so each button cycles through nine colours. Example: StainBtn3
		// at 8 goes to 9, resets to 0, and glass[5] is coloured from glassR[0], glassG[0] and
		// glassB[0].
		if(stainCount[_num] == 9)
		{
			stainCount[_num] = 0;
		}

		if(_num == 0)
		{
			// The RGB arrays hold 0–255 values and need at least nine entries. Dividing by 255
			// converts them to Unity's 0–1 colour range.
			glass[0].color = new Color(glassR[stainCount[_num]]/255, glassG[stainCount[_num]]/255, glassB[stainCount[_num]]/255, 1);
		}
		else if(_num == 1)
		{
			// Buttons 1, 2 and 6 each colour two panes, so the glass array needs ten sprites in
			// total, indices 0 to 9.
			glass[1].color = new Color(glassR[stainCount[_num]]/255, glassG[stainCount[_num]]/255, glassB[stainCount[_num]]/255, 1);
			glass[2].color = new Color(glassR[stainCount[_num]]/255, glassG[stainCount[_num]]/255, glassB[stainCount[_num]]/255, 1);
		}
		else if(_num == 2)
		{
			glass[3].color = new Color(glassR[stainCount[_num]]/255, glassG[stainCount[_num]]/255, glassB[stainCount[_num]]/255, 1);
			glass[4].color = new Color(glassR[stainCount[_num]]/255, glassG[stainCount[_num]]/255, glassB[stainCount[_num]]/255, 1);
		}
		else if(_num == 3)
		{
			glass[5].color = new Color(glassR[stainCount[_num]]/255, glassG[stainCount[_num]]/255, glassB[stainCount[_num]]/255, 1);
		}
		else if(_num == 4)
		{
			glass[6].color = new Color(glassR[stainCount[_num]]/255, glassG[stainCount[_num]]/255, glassB[stainCount[_num]]/255, 1);
		}
		else if(_num == 5)
		{
			glass[7].color = new Color(glassR[stainCount[_num]]/255, glassG[stainCount[_num]]/255, glassB[stainCount[_num]]/255, 1);
		}
		else if(_num == 6)
		{
			glass[8].color = new Color(glassR[stainCount[_num]]/255, glassG[stainCount[_num]]/255, glassB[stainCount[_num]]/255, 1);
			glass[9].color = new Color(glassR[stainCount[_num]]/255, glassG[stainCount[_num]]/255, glassB[stainCount[_num]]/255, 1);
		}
		// The whole answer is checked after every tap, so a solution is detected on the tap that
		// completes it.
		AnswerChecker();
	}
	
	// ステンドグラスパズル　正しい色配置なら正解
	private void AnswerChecker() {	
		// Compares all seven entries by index. For example, the stainCount values {8,1,7,2,3,8,4}
		// give seven matches.
		for(int i=0; i< stainCount.Length; i++)
		{
			if(stainCount[i] == answer[i])
			{
				matchCount ++;
			}
		}
		
		if(matchCount == 7)
		{
			AudioController.Play("Match");
			// Match is started by name, like the other coroutines here.
			StartCoroutine("Match");
		}
		else
		{
			UnMatch();
		}
	}
	
	private IEnumerator Match() {
		// Blocks input and shows the correct-answer line, then waits 1.2 seconds before the clear
		// effect starts.
		btnManager.EnableDefence();
		serifManager.SetText(serifManager.Serif["正解"]);

		yield return new WaitForSeconds(1.2f);
		StartClearAnime();
	}
	
	private void UnMatch() {
		matchCount = 0;
	}
	
	// ステージクリア演出開始
	private void StartClearAnime() {
		// Locks buttons and the item box for the length of the clear effect. btn[2] is hidden here
		// on its own, and btn[0] and btn[1] below, so the button array needs at least three
		// entries.
		btnManager.EnableDefence();
		itemManager.EnableItemBoxProtect();
		// オフトゥンボタン
		btnManager.btn[2].SetActive(false);
		
		clearAnimation.animation.Play("ClearAnimationLight");
		// Closes the gimmick close-up first if one is open.
		if(btnManager.gimmicUpFlg) {
			btnManager.GimmicClose2();
		}
		
		if(btnManager.words.activeSelf) {
			btnManager.words.SetActive(false);	
		}
		
		for(int i=0; i < 2; i++)
		{
			if(btnManager.btn[i].activeSelf) {
				btnManager.btn[i].SetActive(false);
			}
		}
		
		StartCoroutine("ChangeSpirte");
	}
	
	// アニメ状態でスプライトの変更。色が戻る。クリア演出終了
	private IEnumerator ChangeSpirte() {
		yield return new WaitForSeconds(1.5f);
		// After 1.5 seconds this moves from the current state to room 6 and hides the first two
		// buttons again.
		btnManager.TapMoveRoom(btnManager.stateNo, 6);
		
		for(int i=0; i < 2; i++)
		{
			if(btnManager.btn[i].activeSelf) {
				btnManager.btn[i].SetActive(false);
			}
		}
		// Each changeSpriteObjects entry takes the name at the same index of spriteName, so
		// spriteName must be at least as long.
		for(int i=0; i < changeSpriteObjects.Length; i++) {			
			changeSpriteObjects[i].SetSprite(spriteName[i]);
		}
	}
	
	// ClearAnimation 
	public void EndedClearAnime() {
		// Reopens input and shows the closing line. Setting clearFlag lets the next "WordsClose"
		// action call StageClear.
		btnManager.DisableDefece();
		serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["色が戻った"]);
		clearFlag = true;
	}
	
	// カーテン開閉
	private void CurtainSwitch() {
		// curtainSwitch starts false, so the first tap hides curtain[0] and shows curtain[1]. Each
		// later tap swaps them back.
		if(curtainSwitch) {
			MyException.Enable(curtain[0]);
			MyException.Disable(curtain[1]);
			curtainSwitch = false;
		} else {
			MyException.Disable(curtain[0]);
			MyException.Enable(curtain[1]);
			curtainSwitch = true;
		}
	}
	
	// 壁棚を開ける（閉める）
	private void WallClosetSwitch() {
		// The first tap shows the "_01" sprite and the next one shows "_02". The sprite set before
		// the first tap depends on the scene.
		if(wallClosetSwitch) {
			wallCloset.SetSprite("up_kabe_todana_02");
			wallClosetSwitch = false;
		} else {
			wallCloset.SetSprite("up_kabe_todana_01");
			wallClosetSwitch = true;
		}
	}
	
	// 上の床を開ける(☓を押したら開く)
	private void OpenTableCross() {
		// The first tap hides both the table cloth and the pipe object, and the second tap shows
		// them again.
		if(openTableCrossSwitch) {
			MyException.Enable(openTableCross);
			MyException.Enable(underPipe);
			openTableCrossSwitch = false;
		} else {
			MyException.Disable(openTableCross);
			MyException.Disable(underPipe);
			openTableCrossSwitch = true;
		}
	}
	
	// #########################################
	// ########## Serif Interriors #############
	
	// キャラクリックの時の触れ合い
	private void SetCharactorsSerif(Transform _hit) {
		// Removes the ten-character "Charactor_" prefix from the tapped name.
		string _name = _hit.name.Substring(10);
	}
	
	// ペン兵詳細(クリックした時解除)
	private void PenkiTrumpSerif() {
		// Opens a two-character dialogue with the grey image on the left and the "trump" speaker
		// on the right.
		serifManager.EnableSerif("pear", "left", "penkitrump_gray", string.Empty);
		serifManager.RightCharaSpeak("trump", string.Empty);
		serifManager.SetText(serifManager.Serif["トランプ兵Serif0"]);
	}
	
	public void GetReturnGimmicActionName(string _name)
	{
		// Only "UpQueen" is recognised; any other name does nothing.
		if(_name == "UpQueen") {
			QueenSerif();
			return;
		}
	}
	
	// #################################
	// ####### UP SERIFS ###############
	
	private void ClockUpSerif() {
		// Each description method below opens the close-up dialogue and shows the line stored
		// under its key in the Serif table.
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["古い時計"]);
	}
	
	private void BookUpSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["本"]);
	}
	
	private void WallClosetSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["壁棚"]);
	}
	
	private void BrownShelfSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["茶色棚"]);
	}
	
	private void CandleSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ロウソク"]);
	}
	
	private void BoxSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["箱"]);
	}
	
	private void PostSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["郵便箱"]);
	}
	
	private void FlowerSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["花畑"]);
	}
	
	private void WebSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["蜘蛛の巣"]);
	}
	
	private void HouseSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["鳥の巣"]);
	}
	
	private void TreeSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["模様が見える"]);
	}
	
	private void GreenBoxSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["緑の箱"]);
	}
	
	private void BalanceSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["天秤"]);
	}
	
	private void WaterWorksSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["水道"]);
	}
	
	private void CakeBoxSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ケーキ箱"]);
	}
	
	private void TeaPotBoxSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ティーポット"]);
	}
	
	private void UnderBoxSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["下の引出し"]);
	}
	
	private void ManyCupsSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["24個カップ"]);
	}
	
	private void PipeSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["パイプ"]);
	}
	
	private void SingBoardSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["看板"]);
	}
	
	private void RoseGardenSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["薔薇園"]);
	}
	
	private void TrumpArmySerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["トランプ兵"]);
	}
	
	private void StaindGlassSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["光るステンドグラス"]);
	}
	
	private void StaindGlassDoorSerif() {
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["グラス下扉"]);
	}
	
	private void QueenSerif() {
		// Unlike the other descriptions, this opens a two-character dialogue with the queen image
		// on the right.
		serifManager.EnableSerif("pear", "right", "queen_gray", "qween");
		serifManager.SetText(serifManager.Serif["女王"]);
	}
	
	// ############################
	// ##### ITEM ACTION ##########
	
	private void PostRoofSerif() {
		// Uses the same line as the one GetPostRoof shows when the cover is first picked up.
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ポストの屋根Get"]);	
	}
	
	private void BrokenPostRoofSerif() {
		// Shows the same line as BrakeDownPostRoof.
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["穴あき板"]);
	}
	

}
