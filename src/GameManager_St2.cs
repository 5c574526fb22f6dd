/*
 * Runs a stage built around one combination lock: Start finds the shared managers and, after one
 * second, opens the opening dialogue. Action routes each tapped object by name to a text line, the
 * curtain toggle or the up and down keys of three digit wheels. Each wheel steps through 0 to 8
 * and shows the matching sprite, and the lock opens when the wheels read 3, 1, 8. The lock then
 * disables its keys and opens the wall closet, and a timed coroutine chain plays the clear
 * animation and swaps six sprites. EndedClearAnime sets clearFlag, so the next dialogue close
 * calls StageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager_St2 : MonoBehaviour {

	FlagManager flagManager;
	BtnManager btnManager;
	SerifManager serifManager;
	ItemManager itemManager;
	UIManager uiManager;
	StageManager stageManager;

	public GameObject[] inActivs;
	public GameObject particl;

	public GameObject[] curtain;
	/// <summary>
	/// Starts false, so the first curtain tap hides curtain[0] and gimmic_UpGet and shows
	/// curtain[1]; the Get hotspot is reachable only while curtain[0] is shown.
	/// </summary>
	bool curtainSwitch;

	public tk2dSprite bgBook;
	public tk2dSprite table;

	public GameObject gimmic_UpGet;

	public tk2dSprite wallCloset;

	public GameObject tenkey;
	public tk2dSprite[] alphabet;

	public GameObject clearAnimation;

	public tk2dSprite[] chageColorObjects;

	/// <summary>
	/// Current digit of each wheel, kept in 0 to 8; each value is also the sprite name the wheel
	/// shows.
	/// </summary>
	int[] alphabetCount = new int[3];

	/// <summary>
	/// Target digits for wheels 0, 1 and 2.
	/// </summary>
	int[] answer = new int[]{
		3,
		1,
		8
	};

	bool startSerifFlag;
	int startSerifCount;
	int matchCount;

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
		
		// No room move happens here; the opening line appears after one second.
		yield return new WaitForSeconds(1.0f);
		
		SetStartSerif();
	}

	void SetStartSerif(){
		
		btnManager.DisableDefece();
		
		serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["次はどこ？"]);
	}

	public void StageClear(){
		
		//　添付ファイルの再生まで選択ボタン等は出ないようにする。クリック判定も。
		btnManager.EnableClearBtn();
		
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
		else if (_hit.name == "Gimmic_UpGet") {
			
			GetLightSerif();
		}
		else if (_hit.name.Contains("TenkeyBtn")) {
			
			GetInputTouchBtn(_hit);
		}
	}
	
	public void ItemUpAction(string _name){
		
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

	//以下関数処理
	//--------------------------------------------------------------------------------------------

	void GetInputTouchBtn(Transform _hit){

		AudioController.Play("TenkeySound");

		// "Up" is tested before "Down", and neither "DownTenkeyBtn" nor "UpTenkeyBtn" contains the
		// other word, so each key reaches only its own branch.
		if (_hit.name.Contains("Up")) {
		
			// Drops the 11-character "UpTenkeyBtn" prefix, so "UpTenkeyBtn2" moves wheel 2.
			int no = int.Parse(_hit.name.Substring(11));
			ChangeUpAlphabet(no);
		}
		else if (_hit.name.Contains("Down")) {
		
			// Drops the 13-character "DownTenkeyBtn" prefix, so "DownTenkeyBtn0" moves wheel 0.
			int no = int.Parse(_hit.name.Substring(13));
			ChangeDownAlphabet(no);
		}
	}

	void ChangeUpAlphabet(int _no){
		
		alphabetCount[_no]++;
		
		// Wraps forward, so a wheel at 8 moves to 0.
		if (alphabetCount[_no] >= 9) {
			
			alphabetCount[_no] = 0;
		}
		
		alphabet[_no].SetSprite(alphabetCount[_no].ToString());
		
		AnswerChecker();
	}
	
	void ChangeDownAlphabet(int _no){
		
		alphabetCount[_no]--;
		
		// Wraps backward, so a wheel at 0 goes to -1 and becomes 8.
		if (alphabetCount[_no] <= -1) {
			
			alphabetCount[_no] = 8;
		}
		
		alphabet[_no].SetSprite(alphabetCount[_no].ToString());
		
		AnswerChecker();
	}
	
	void AnswerChecker(){
		
		for (int i = 0; i < answer.Length; i++) {
			
			if (answer [i] == alphabetCount [i]) {
				
				matchCount++;
			}
		} 
		
		// All three wheels must match; any other count resets matchCount in UnMatchAnswer.
		if (matchCount == 3) {
			
			AudioController.Play("Match");
			
			MatchAnswer();
		}
		else {
			
			UnMatchAnswer();
		}
	}
	
	void MatchAnswer(){
		
		AllTenkeyColliderOff();
		StartCoroutine("OpenWallCloset");
	}
	
	void UnMatchAnswer(){
		
		matchCount = 0;
	}
	
	void AllTenkeyColliderOff(){
		
		// GameObject.Find returns only active objects, so all six keys must be active at this
		// point.
		for (int i = 0; i < 3; i++) {
			
			GameObject.Find("UpTenkeyBtn" + i.ToString()).collider.enabled = false;
			GameObject.Find("DownTenkeyBtn" + i.ToString()).collider.enabled = false;
		}
	}
	
	/// <summary>
	/// The closet opens 0.3 seconds after the match and the keypad is hidden; the clear animation
	/// starts 2 seconds later.
	/// </summary>
	IEnumerator OpenWallCloset(){
		
		btnManager.EnableDefence();
		
		yield return new WaitForSeconds(0.3f);
		
		wallCloset.SetSprite("up_kabe_todana_02");
		tenkey.SetActive(false);
		
		AudioController.Play("ShelfSound");
		
		yield return new WaitForSeconds(2.0f);
		
		StartClearAnime();
	}
	
	void StartClearAnime(){

		// btn[2] is hidden without a check, while btn[0] and btn[1] are hidden only if they are
		// active.
		btnManager.btn[2].SetActive(false);
		
		clearAnimation.animation.Play("ClearAnimationLight");
		
		if (btnManager.gimmicUpFlg) {
			
			btnManager.GimmicClose();
		}
		
		for (int i = 0; i < 2; i++) {
			
			if (btnManager.btn[i].activeSelf) {
				
				btnManager.btn[i].SetActive(false);
			}
		}
		
		StartCoroutine("ChangeObjectColor");
	}
	
	IEnumerator ChangeObjectColor(){
		
		// The swap happens 1.5 seconds into the clear animation, and chageColorObjects needs at
		// least six entries.
		yield return new WaitForSeconds(1.5f);
		
		chageColorObjects[0].SetSprite("obj_hon");
		chageColorObjects[1].SetSprite("obj_hon_tukue_gray");
		chageColorObjects[2].SetSprite("obj_isu");
		chageColorObjects[3].SetSprite("obj_katen_02");
		chageColorObjects[4].SetSprite("obj_katen_01");
		chageColorObjects[5].SetSprite("obj_katen_bou");
	}
	
	public void EndedClearAnime(){
		
		btnManager.DisableDefece();
		
		serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["色が戻った"]);
		
		// Must be set last, so StageClear runs only when the player closes this final line of
		// dialogue.
		clearFlag = true;
	}
	
	void CurtainSwitch(){
		
		if (curtainSwitch) {

			MyException.Enable(curtain[0]);
			MyException.Disable(curtain[1]);
			MyException.Enable(gimmic_UpGet);
			curtainSwitch = false;
		}
		else {

			MyException.Disable(curtain[0]);
			MyException.Enable(curtain[1]);
			MyException.Disable(gimmic_UpGet);
			curtainSwitch = true;
		}
	}
	
	//以下セリフ
	//------------------------------------------------------------------------------------------------
	
	void SetCharactorsSerif(Transform _hit){
		
		// Removes the 10-character "Charactor_" prefix; the Contains check in Action guarantees
		// the name is long enough.
		string objName = _hit.name.Substring(10);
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
		serifManager.SetText (serifManager.Serif ["光る壁戸棚"]);		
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
	
	void GetLightSerif(){
		
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["Getの意味とは"]);
	}

}
