/*
 * Runs one stage as a set of tap-driven puzzles: Start locates the shared manager objects by name,
 * moves to the starting room and opens the opening dialogue. Action receives every tapped
 * transform and routes it by object name to a text line, a visual toggle, the memo pickup or the
 * colour-button puzzle. Each colour button cycles through six colours, and after every tap the
 * first eight buttons are compared with the stored answer. A full match locks the buttons and runs
 * a timed chain of coroutines that opens the heart box, plays the clear animation and tints room
 * 7. EndedClearAnime then sets clearFlag, so the next dialogue close calls StageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager_St19 : MonoBehaviour {

	FlagManager flagManager;
	BtnManager btnManager;
	SerifManager serifManager;
	ItemManager itemManager;
	UIManager uiManager;
	StageManager stageManager;

	public int startRoomNo;

	/// <summary>
	/// Any of these objects that start inactive are switched on in Awake, before any Start method
	/// runs.
	/// </summary>
	public GameObject[] inActivs;
	public GameObject particl;

	public GameObject[] curtain;
	/// <summary>
	/// Starts true, so the first curtain tap shows curtain[0] and hides curtain[1]; every later tap
	/// swaps them back.
	/// </summary>
	bool curtainSwitch = true;

	public tk2dSprite wallCloset;
	bool wallClosetSwitch;

	public tk2dSprite blownShelf;
	public tk2dSprite[] postCover;
	public GameObject greenOpenBox;
	public tk2dSprite box;

	public GameObject openTableCross;
	bool openTableCrossSwitch;
	public GameObject underPipe;

	public tk2dSprite bgHeartBox;
	public tk2dSprite heartBox;

	public GameObject[] clearLamp;

	/// <summary>
	/// Current colour step of each heart button, kept in 0 to 5 by GetTouchedNo; only indices 0 to
	/// 7 are compared with the answer.
	/// </summary>
	int[] touchCount = new int[10];

	public tk2dSprite[] colorBtn;
	public tk2dSprite[] miniColorBtn;
	/// <summary>
	/// Colour channels on a 0 to 255 scale, indexed by colour step, so each array needs at least
	/// six entries; step 5 is also the colour every button takes once the box opens.
	/// </summary>
	public float[] btnR;
	public float[] btnG;
	public float[] btnB;

	/// <summary>
	/// Required colour step for heart buttons 0 to 7: the first five must sit on step 3 and the
	/// last three on step 2.
	/// </summary>
	int[] answer = new int[]{
		3,
		3,
		3,
		3,
		3,
		2,
		2,
		2
	};

	bool startSerifFlag;
	int startSerifCount;
	/// <summary>
	/// Number of buttons matching the answer in the current check; it is set back to zero after any
	/// check that does not reach 8.
	/// </summary>
	int matchCount;

	public tk2dSprite bgRoom7;
	public GameObject multiply;

	public GameObject clearAnimation;
	bool clearFlag;

	void Awake(){

		for (int i = 0; i < inActivs.Length; i++) {

			if (!inActivs[i].activeSelf) {
			
				inActivs[i].SetActive(true);
			}
		}
	}

	void Start(){

		flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
		btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
		serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
		itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();

		StartCoroutine("StageStart");
	}

	IEnumerator StageStart(){

		// The short wait comes before the room move and the longer wait before the dialogue, so
		// the opening text appears about 1.1 seconds after the stage starts.
		yield return new WaitForSeconds(0.1f);

		StartRoomSet();

		yield return new WaitForSeconds(1.0f);

		SetStartSerif();
	}

	void StartRoomSet(){

		// Moves from room 0 to the room set in the inspector.
		btnManager.TapMoveRoom(0, startRoomNo);
	}

	void SetStartSerif(){

		btnManager.DisableDefece();

		serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["次はどこ？"]);
	}

	public void StageClear(){
		
		//　添付ファイルの再生まで選択ボタン等は出ないようにする。クリック判定も。
		btnManager.EnableClearBtn();
		
		// Hides the dialogue object and then every button that btnManager holds.
		if (btnManager.words.activeSelf) {
			btnManager.words.SetActive(false);
		}
		
		for(int i = 0; i < btnManager.btn.Length; i++){
			
			if (btnManager.btn[i].activeSelf) {
				
				btnManager.btn[i].SetActive(false);
			}
		}
	}

	public void Action(Transform _hit){

		string action = _hit.name;

		// Branches are tested in order and the first match wins, so the broad Contains checks for
		// "Charactor_", "Curtain", "Gimmic_UpTrumpArmy" and "HeartBtn" catch any name that
		// contains those substrings.
		if (_hit.name.Contains("Charactor_")) {
			
			SetCharactorsSerif(_hit);
		}
		else if (_hit.name == "Gimmic_UpClock") {
			
			ClockUpSerif();
		}
		else if (_hit.name == "Gimmic_UpBook") {

			BookUpSerif();
		}
		else if (_hit.name == "Gimmic_UpWallCloset") {
			
			WallClosetSerif();
		}
		else if (_hit.name == "Gimmic_UpBlownShelf") {

			BrownShelfSerif();
		}
		else if (_hit.name == "Gimmic_UpCandle") {
			
			CandleSerif();
		}
		else if (_hit.name == "Gimmic_UpBox") {
			
			BoxSerif();
		}
		else if (_hit.name.Contains("Curtain")) {

			CurtainSwitch();
		}

		else if (_hit.name == "BigWallCloset") {
			
			WallClosetSwitch();
		}
		else if (_hit.name == "Gimmic_UpPost") {

			PostSerif();
		}
		else if (_hit.name == "Gimmic_UpFlower") {

			FlowerSerif();
		}
		else if (_hit.name == "Gimmic_UpWeb") {

			WebSerif();
		}
		else if (_hit.name == "Gimmic_UpGreenBox") {
			
			GreenBoxSerif();
		}
		else if (_hit.name == "Gimmic_UpHouse") {
			
			HouseSerif();
		}
		else if (_hit.name == "Gimmic_UpTree") {
			
			TreeSerif();
		}
		else if (_hit.name == "Gimmic_UpBalance") {
			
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
		else if (_hit.name == "Gimmic_UpHeartBox") {
			
			HeartBoxSerif();
		}

		else if (_hit.name == "GetItemMemo") {

			GetMemo(_hit);
		}
		else if (_hit.name.Contains("HeartBtn")) {
			
			GetTouchedNo(_hit);
		}
	}

	public void ItemUpAction(string _name){
		
		if (_name == "up_memo") {
			
			MemoSerif();
		}
	}

	public void UIAction(string _uiAction){

		// startSerifFlag has to be true for a dialogue advance to replay the opening line, and
		// clearFlag has to be true for a dialogue close to end the stage.
		if (_uiAction == "WordsAdbance" && startSerifFlag) {

			SetStartSerif();
		}
		else if (_uiAction == "WordsClose" && clearFlag) {

			StageClear();
		}
	}

	void GetMemo(Transform _hit){

		// Hides the memo in the scene, adds item 0, reports "up_memo" as the selected item, then
		// shows the memo text; ItemUpAction shows the same text again later.
		MyException.SetActive(_hit, false);
		itemManager.ItemGet(0);
		btnManager.GimmicItemAction("up_memo");
		MemoSerif();
	}

	float ToMax1(float _value){
		
		// Turns a 0 to 255 channel value into the 0 to 1 range Color uses, for example 159 / 255
		// gives about 0.624.
		return _value / 255;
	}

	void GetTouchedNo(Transform _hit){

		AudioController.Play("TenkeySound");

		// Drops the 8-character "HeartBtn" prefix, so "HeartBtn3" gives button 3; int.Parse throws
		// if anything other than digits follows the prefix.
		int no = int.Parse(_hit.name.Substring(8));

		touchCount[no]++;

		// Steps run 0 to 5 and wrap, so the sixth tap on a button at step 5 returns it to step 0.
		if (touchCount[no] == 6) {

			touchCount[no] = 0;
		}

		// The large button and its small copy always get the same colour, taken from the channel
		// arrays at the new step.
		colorBtn[no].color = new Color(ToMax1(btnR[touchCount[no]]), ToMax1(btnG[touchCount[no]]), ToMax1(btnB[touchCount[no]]));
		miniColorBtn[no].color = new Color(ToMax1(btnR[touchCount[no]]), ToMax1(btnG[touchCount[no]]), ToMax1(btnB[touchCount[no]]));

		AnswerChecker();
	}

	void AnswerChecker(){

		// The answer is checked after every tap, so the puzzle completes on the first tap that
		// brings all eight buttons to their target steps.
		for (int i = 0; i < touchCount.Length; i++) {

			// ひとつ分が未使用のため
			if (i == 8) {
				
				break;
			}

			if (touchCount [i] == answer [i]) {

				matchCount++;
			}
		} 

		// All eight compared buttons must match; one wrong button sends the count to UnMatch and
		// back to zero.
		if (matchCount == 8) {
			
			AudioController.Play("Match");

			Match();
		}
		else {
			
			UnMatch();
		}
	}

	void Match(){
		
		// Turns off the colliders first, so no further tap can change a colour while the opening
		// sequence runs.
		AllTenkeyBtnColliderDisable();
		StartCoroutine("OpenHeartBox");
	}

	void UnMatch(){
		
		matchCount = 0;
	}

	void AllTenkeyBtnColliderDisable(){
		
		for (int i = 0; i < colorBtn.Length; i++) {

			colorBtn[i].collider.enabled = false;
		}
	}

	void AllChangeBtnColorToGreen(){
		
		for (int i = 0; i < colorBtn.Length; i++) {

			// Sets every large button to colour step 5; the small copies are hidden instead in
			// OpenHeartBox.
			colorBtn[i].color = new Color(ToMax1(btnR[5]), ToMax1(btnG[5]), ToMax1(btnB[5]));
		}
	}

	/// <summary>
	/// Timeline after a match: the "正解" text appears at once, the gimmick view closes at 0.8
	/// seconds, the box opens and the lamps light at 2.0 seconds, and the clear animation starts at
	/// 3.2 seconds.
	/// </summary>
	IEnumerator OpenHeartBox(){

		btnManager.EnableDefence();
		itemManager.EnableItemBoxProtect();
		serifManager.SetText(serifManager.Serif["正解"]);

		yield return new WaitForSeconds(0.8f);

		btnManager.GimmicClose();

		yield return new WaitForSeconds(1.2f);
		
		heartBox.SetSprite("up_box");
		bgHeartBox.SetSprite("bg_rose_mark_02");
		AllChangeBtnColorToGreen();
		
		// The clear lamps become visible by enabling their renderers, which leaves the objects
		// themselves active.
		for (int i = 0; i < clearLamp.Length; i++) {
			
			clearLamp[i].renderer.enabled = true;
		}
		
		for (int i = 0; i < miniColorBtn.Length; i++) { 

			miniColorBtn[i].gameObject.SetActive(false);
		}

		yield return new WaitForSeconds(1.2f);

		StartClearAnime();
	}

	void StartClearAnime(){
		
		btnManager.EnableDefence();
		itemManager.EnableItemBoxProtect();
		
		// btn[2] is hidden without a check, while btn[0] and btn[1] below are hidden only if they
		// are active.
		btnManager.btn[2].SetActive(false);
		
		clearAnimation.animation.Play("ClearAnimationLight");
		
		// Closes the gimmick view only if btnManager reports that one is open.
		if (btnManager.gimmicUpFlg) {
			
			btnManager.GimmicClose2();
		}

		if (btnManager.words.activeSelf) {
			
			btnManager.words.SetActive(false);
		}
		
		for (int i = 0; i < 2; i++) {
			
			if (btnManager.btn[i].activeSelf) {
				
				btnManager.btn[i].SetActive(false);
			}
		}

		StartCoroutine("ChangeSpirte");
	}

	IEnumerator ChangeSpirte(){

		// Runs 1.5 seconds after the clear animation starts; the room move below starts from
		// btnManager.stateNo.
		yield return new WaitForSeconds(1.5f);

		btnManager.TapMoveRoom(btnManager.stateNo, 7);

		// The first two buttons are hidden again after the room move.
		for (int i = 0; i < 2; i++) {
			
			if (btnManager.btn[i].activeSelf) {
				
				btnManager.btn[i].SetActive(false);
			}
		}

		// ToMax1 turns (255, 159, 159) into about (1, 0.624, 0.624) for room 7's background.
		bgRoom7.color = new Color(ToMax1(255), ToMax1(159), ToMax1(159));
		multiply.renderer.enabled = true;
	}

	public void EndedClearAnime(){

		btnManager.DisableDefece();
		
		serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["色が戻った"]);

		// Must be set last, so StageClear runs only when the player closes this final line of
		// dialogue.
		clearFlag = true;
	}

	//＊＊＊＊＊ここから個別アクション＊＊＊＊＊

	void CurtainSwitch(){
		
		if (curtainSwitch) {

			MyException.Enable(curtain[0]);
			MyException.Disable(curtain[1]);
			curtainSwitch = false;
		}
		else {

			MyException.Disable(curtain[0]);
			MyException.Enable(curtain[1]);
			curtainSwitch = true;
		}
	}

	void WallClosetSwitch(){

		// Starts false, so the first tap on the closet shows sprite _01 and the next one shows
		// _02.
		if (wallClosetSwitch) {

			wallCloset.SetSprite("up_kabe_todana_02");
			wallClosetSwitch = false;
		}
		else {

			wallCloset.SetSprite("up_kabe_todana_01");
			wallClosetSwitch = true;
		}
	}

	void OpenTableCross(){

		// Starts false, so the first tap hides the tablecloth and the pipe under it together, and
		// the next tap shows both again.
		if (openTableCrossSwitch) {

			MyException.Enable(openTableCross);
			MyException.Enable(underPipe);
			openTableCrossSwitch = false;
		}
		else {

			MyException.Disable(openTableCross);
			MyException.Disable(underPipe);
			openTableCrossSwitch = true;
		}
	}


	void SetCharactorsSerif(Transform _hit){
		
		// Removes the 10-character "Charactor_" prefix; the Contains check in Action guarantees
		// the name is long enough.
		string objName = _hit.name.Substring(10);
	}

	public void GetReturnGimmicActionName(string _name){
		
		// Only "UpQueen" is handled here; any other name does nothing.
		if (_name == "UpQueen") {
			
			QueenSerif();
		}
	}

	void ClockUpSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["古い時計"]);
	}

	void BookUpSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["本"]);		
	}

	void WallClosetSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["壁棚"]);		
	}

	void BrownShelfSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["茶色棚"]);
	}

	void CandleSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["ロウソク"]);
	}

	void BoxSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["箱"]);
	}

	void PostSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["郵便箱"]);
	}

	void FlowerSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["花畑"]);
	}

	void WebSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["蜘蛛の巣"]);
	}

	void HouseSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["鳥の巣"]);
	}

	void TreeSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["模様が見える"]);
	}

	void GreenBoxSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["緑の箱"]);
	}

	void BalanceSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["天秤"]);
	}

	void WaterWorksSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["水道"]);
	}

	void CakeBoxSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["ケーキ箱"]);
	}

	void TeaPotBoxSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["ティーポット"]);
	}

	void UnderBoxSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["下の引出し"]);
	}

	void ManyCupsSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["24個カップ"]);		
	}

	void PipeSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["パイプ"]);
	}

	void SingBoardSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["看板"]);
	}

	void RoseGardenSerif(){

		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["薔薇園"]);
	}

	void TrumpArmySerif(){

		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["トランプ兵"]);
	}

	void StaindGlassSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["ステンドグラス"]);
	}

	void StaindGlassDoorSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["グラス下扉"]);
	}

	void QueenSerif(){
		
		// Unlike the other lines, this one opens the two-speaker dialogue on the right with the
		// queen's images rather than the close-up text box.
		serifManager.EnableSerif("pear", "right", "queen_gray", "qween");
		serifManager.SetText (serifManager.Serif ["女王"]);
	}

	void HeartBoxSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["光る箱"]);
	}

	void MemoSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["メモ"]);
	}

}
