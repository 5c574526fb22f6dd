/*
 * Runs one stage of a tap-driven escape game: it activates hidden scene objects, moves to a
 * starting room, plays a scripted opening dialogue, and sends taps on scene objects to dialogue
 * lines, toggles, a paint pickup and a rose-colouring puzzle. Scene taps arrive in Action by
 * object name, item close-ups in ItemUpAction, and dialogue buttons in UIAction. The puzzle
 * records the order in which roses are coloured, checks it after the seventh, and on success runs
 * the clear animation and sprite swap. After EndedClearAnime sets clearFlag, closing the dialogue
 * calls StageClear. Manager references are looked up in Start, so the other methods need Start to
 * have run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class GameManager_St16 : MonoBehaviour {

	//参照用　
	FlagManager flagManager;
	BtnManager btnManager;
	SerifManager serifManager;
	ItemManager itemManager;
	UIManager uiManager;
	StageManager stageManager;

	//暗室からスタートする部屋
	public int startRoomNo = 0;
	//子要素の非表示物をインスペクターで入れてゲーム開始時に表示する
	public GameObject[]inActivs;
	//スモーク
	public GameObject particl;
	//カーテン
	public GameObject[]curtain;
	//壁棚
	public tk2dSprite wallCloset;
	//茶色と奥の棚（？）
	public tk2dSprite blownShelf;
	//郵便箱フタ
	public tk2dSprite[]postCover;
	//緑色の箱
	public GameObject greenOpenBox;
	//紙の箱
	public tk2dSprite box;
	//Wボード台下の矢印後ろにあるオブジェクト
	public GameObject openTableCross;
	//パイプ
	public GameObject underPipe;
	//色が光るバラ花
	public tk2dSprite[]roseFlower;
	//色の塗り潰し用
	public tk2dSprite[]bgRoseFlower;
	//クリア時に変更する絵
	public tk2dSprite[]changeSpriteObjects;
	//絵の名前郡
	public string[]spriteName;
	//クリア演出オブジェ
	public GameObject clearAnimation;


	//配列答えサイズ
	int[]playerAnswer = new int[7];
	/// <summary>
	/// Each entry is the rose index expected at that step, so the first rose coloured must be 6,
	/// the second 3, and so on; playerAnswer holds the player's seven picks in the same layout.
	/// </summary>
	int[]answer = {6,3,4,5,0,1,2};
	//スタートのセリフたちの参照用
	bool startSerifFlag = false;
	/// <summary>
	/// Index of the opening line being shown; SetStartSerif reads keys 開始Serif0 through 開始Serif8.
	/// </summary>
	int startSerifCount = 0;
	//花の数をカウントする変数
	int stainCount = 0;
	//花（答えで一致）をカウントする
	int matchCount = 0;
	//クリアフラグ
	bool clearFlag = false;
	//カーテンの切り替え切り替え
	bool curtainSwitch =false;
	//壁棚切り替え
	bool wallClosetSwitch = false;
	//テーブルクロス切り替え
	bool openTableCrossSwitch = false;


	/// <summary>
	/// Activates the objects in Awake, so they are already active when Start methods run;
	/// GameObject.Find only returns active objects. Entries that are already active are left as
	/// they are.
	/// </summary>
	void Awake(){
		for (int i1 = 0; i1 < inActivs.Length; i1++) {
			if(inActivs[i1].activeSelf == false){
				inActivs[i1].SetActive(true);
			}
		}
	}

	void Start () {
		// Each lookup is by exact object name; if an object is missing or renamed, Find returns
		// null and GetComponent throws.
		flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
		btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
		serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
		itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();

		StartCoroutine ("StageStart");

	}
	/// <summary>
	/// Waits 0.1 s before moving to the start room, then 1 s more before the first opening line
	/// appears.
	/// </summary>
	IEnumerator StageStart(){
		yield return new WaitForSeconds (0.1f);
		StartRoomSet ();
		yield return new WaitForSeconds (1.0f);
		SetStartSerif ();
	}
	//スタート時の部屋にいく
	void StartRoomSet () {
		btnManager.TapMoveRoom (0,startRoomNo);
	}
	//Start時の会話
	void SetStartSerif(){
		// Each call shows line startSerifCount and changes speakers only at counts 0, 1, 2, 5 and
		// 8; counts 3, 4, 6 and 7 keep the current speaker. Count 0 opens the two-character
		// window, shows the advance button and sets startSerifFlag, so UIAction sends every
		// WordsAdbance back here.
		btnManager.DisableDefece ();
		serifManager.SetText (serifManager.Serif ["開始Serif"+startSerifCount.ToString()]);
		if (startSerifCount == 0) {
			serifManager.EnableSerif("pear","right","penkitrump_gray","trump");
			serifManager.EnabledAdbanceBtn();
			startSerifFlag = true;
		}else if(startSerifCount == 1){
			serifManager.LeftCharaSpeak();
		}else if(startSerifCount == 2){
			serifManager.RightCharaSpeak("trump","penkitrump_gray");
		}else if(startSerifCount == 5){
			serifManager.LeftCharaSpeak();
		}else if(startSerifCount == 8){
			serifManager.RightCharaSpeak("trump","penkitrump_gray");
			serifManager.DisabledAdbanceBtn();
			startSerifFlag = false;
			// Returns before the increment, so the count stays at 8 and startSerifFlag is false;
			// later advances no longer reach this method.
			return;
		}
		//アドバンスボタン
		startSerifCount++;
	}
	//ステージクリア！！
	public void StageClear () {
		//クリア用トビラボタンの呼び出し
		btnManager.EnableClearBtn ();
		//ワーズオブジェクトがあればワーズを畳む
		if (btnManager.words.activeSelf == true) {
			btnManager.words.SetActive(false);
		}
		//アイテムを開いてたら閉じる
		for (int i1 = 0; i1 < btnManager.btn.Length; i1++) {
			// Unlike StartClearAnime, which checks only the first two, this loop hides every
			// active entry in btn.
			if (btnManager.btn[i1].activeSelf == true) {
				btnManager.btn [i1].SetActive (false);
			}
		}
	}
		
	//タップするとアクションする->PAで設定する
	public void Action (Transform _hit) {
		// Branches are tested from top to bottom and only the first match runs. The Contains tests
		// catch whole name families: any name holding Curtain toggles the curtains, and any name
		// holding RoseFlower goes to the puzzle. A name that matches nothing is ignored.
		string s = _hit.name;

		//キャラクターが呼び出すセリフ
		if (_hit.name.Contains ("Charactor_")) {
			SetCharactorsSerif (_hit);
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
		} else if (_hit.name.Contains ("Curtain")) {
			//カーテンのSW
			CurtainSwitch ();
		} else if (_hit.name == "BigWallCloset") {
			//壁の棚SW
			WallClosetSwitch ();
		} else if (_hit.name == "Gimmic_UpPost") {
			PostSerif ();
		} else if (_hit.name == "Gimmic_UpFlower") {
			FlowerSerif ();
		} else if (_hit.name == "Gimmic_UpWeb") {
			WebSerif ();
		} else if (_hit.name == "Gimmic_UpGreenBox") {
			GreenBoxSerif ();
		} else if (_hit.name == "Gimmic_UpHouse") {
			HouseSerif ();
		} else if (_hit.name == "Gimmic_UpTree") {
			TreeSerif ();
		} else if (_hit.name == "Gimmic_UpBalance") {
			BalanceSerif ();
		} else if (_hit.name == "Gimmic_UpWaterWorks") {
			WaterWorksSerif ();
		} else if (_hit.name == "Gimmic_UpCakeBox") {
			CakeBoxSerif ();
		} else if (_hit.name == "Gimmic_UpTeaPot") {
			TeaPotBoxSerif ();
		} else if (_hit.name == "Gimmic_UpUnderBox") {
			UnderBoxSerif ();
		} else if (_hit.name == "Gimmic_UpLeft24Cups") {
			// Both cup shelves share one line.
			ManyCupsSerif ();
		} else if (_hit.name == "Gimmic_UpRight24Cups") {
			ManyCupsSerif ();
		} else if (_hit.name == "TableCross") {
			OpenTableCross ();
		} else if (_hit.name == "Gimmic_UpSignBoard") {
			SingBoardSerif ();
		} else if (_hit.name == "Gimmic_UpRoseGarden") {
			RoseGardenSerif ();
		} else if (_hit.name.Contains("Gimmic_UpTrumpArmy")) {
			TrumpArmySerif ();
		} else if (_hit.name == "Gimmic_UpStaindGlassBtns") {
			StaindGlassSerif ();
		} else if (_hit.name == "Gimmic_UpStaindDoor") {
			StaindGlassDoorSerif ();
		} else if (_hit.name == "Gimmic_UpQueen") {
			QueenSerif ();
		} else if (_hit.name == "GetPenki") {
			GetPenki (_hit);
		} else if (_hit.name == "PenkiCoverOpen") {
			RemovePenkiCover ();
		} else if (_hit.name.Contains ("RoseFlower")) {
			StainingRose (_hit);
		}



	}

	//アイテム拡大画面でのアクションを設定
	public void ItemUpAction(string _name){
		// Names come from the item close-up view; any other name does nothing.
		if(_name == "Item_penki_gray"){
			ClosedPlnkiCanSerif();
		}else if (_name == "up_penki_gray") {
			OpenedPlnkiCanSerif ();			
		}else if (_name == "up_penki_cover_01_gray") {
			PenkiCanCoverSerif ();			
		}
	}


	//UIManageからActionを呼び出す
	public void UIAction(string _uiAction){
		//ワーズクローズでステージクリア
		if (_uiAction == "WordsAdbance" && startSerifFlag == true) {
			// WordsAdbance matters only while the opening dialogue runs. WordsClose calls
			// StageClear only once EndedClearAnime has set clearFlag, so closing the line shown
			// after the clear animation finishes the stage.
			SetStartSerif ();
		}else if(_uiAction == "WordsClose" && clearFlag == true) {
			StageClear();
		}
	}
	//アイテムを取得した時の取得演出
	void GetPenki(Transform _hit){
		// Hides the tapped can so it cannot be picked up a second time, then grants item 0 and
		// shows its close-up.
		MyException.SetActive (_hit, false);
		itemManager.ItemGet (0);
		//ギミックアイテム表示
		btnManager.GimmicItemAction ("Item_penki_gray");
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["ペンキGet"]);
	}

	void RemovePenkiCover(){
		// Takes the closed can out of the use view, grants items 1 and 2, then ScrollGetItem shows
		// the two new close-ups one after the other.
		itemManager.UseItemViewDisable ("Item_penki_gray");
		AudioController.Play ("ShelfSound");
		//アイテムをスクロールしながら差し替える
		itemManager.ItemGet (1);
		itemManager.ItemGet (2);
		//セリフ
		serifManager.SetText (serifManager.Serif ["フタを外した"]);
		StartCoroutine("ScrollGetItem");
	}

	IEnumerator ScrollGetItem(){
		// EnableDefence at the start and DisableDefece after the second close-up bracket the 1.2 s
		// sequence.
		btnManager.EnableDefence ();
		btnManager.GimmicItemAction ("up_penki_gray");
		OpenedPlnkiCanSerif ();
		yield return new WaitForSeconds(1.2f);
		btnManager.GimmicItemAction ("up_penki_cover_01_gray");
		PenkiCanCoverSerif ();
		btnManager.DisableDefece ();
	}

	//着色出来る花のアクション処理
	void StainingRose(Transform _hit){
		// Does something only when UseItemCheck accepts up_penki_gray.
		if (itemManager.UseItemCheck ("up_penki_gray",true)) {
			// RoseFlower is ten characters long, so Substring(10) leaves the digits: RoseFlower3
			// gives 3. The index must exist in both roseFlower and bgRoseFlower, and any non-digit
			// suffix makes int.Parse throw.
			int hitNumber = int.Parse (_hit.name.Substring (10));
			// Disabling the collider stops the same rose being coloured twice in one round;
			// UnMatch turns it back on.
			_hit.collider.enabled = false;
			//描画書き換え
			roseFlower [hitNumber].SetSprite ("rose_01_2");
			bgRoseFlower [hitNumber].SetSprite ("rose_01_2");
			playerAnswer [stainCount] = hitNumber;
			stainCount++;
			AnswerChecker ();
		}
	}
	//回答チェッカー	
	void AnswerChecker(){
		// The order is judged only on the seventh colouring. The order 6,3,4,5,0,1,2 scores 7 and
		// passes. 6,3,4,5,0,2,1 scores 5, and UnMatch then resets the round.
		if (stainCount != 7) {
			return;
		} else if (stainCount == 7) {
			//正解合ってるかどうかのチェック
			for (int i1 = 0; i1 < playerAnswer.Length;i1++) {
				if (playerAnswer [i1] == answer [i1]) {
					matchCount++;
				}
			}

			if (matchCount == 7) {
				AudioController.Play("Match");
				StartCoroutine("Match");
			} else {
				//花の数を０にする
				UnMatch ();
			}
		}
	}
	//正解したとき
	IEnumerator Match(){
		// Shows 正解 and waits 1.2 s before the clear animation starts.
		btnManager.EnableDefence ();
		serifManager.SetText (serifManager.Serif ["正解"]);
		yield return new WaitForSeconds (1.2f);
		StartClearAnime ();
	}
	//不正解のとき
	void UnMatch(){
		// Resets both counters and restores the uncoloured sprite and collider on every rose.
		// playerAnswer keeps its old values, but the next round overwrites it slot by slot from 0.
		matchCount = 0;
		stainCount = 0;
		for (int i1 = 0; i1 < roseFlower.Length; i1++) {
			roseFlower[i1].SetSprite ("rose_01_1");
			bgRoseFlower[i1].SetSprite ("rose_01_1");
			roseFlower [i1].collider.enabled = true;
		}
		serifManager.SetText (serifManager.Serif ["不正解"]);
	}
	//クリア演出
	void StartClearAnime () {
		// Hides btn[2] without a check and btn[0] and btn[1] only if they are active. It also
		// closes any open gimmick close-up and any open dialogue before the light animation plays.
		btnManager.EnableDefence ();
		itemManager.EnableItemBoxProtect ();
		btnManager.btn [2].SetActive (false);
		clearAnimation.animation.Play ("ClearAnimationLight");
		//ギミカルアップがあれば（なくてもｺｰﾙﾁｬｲ）
		if (btnManager.gimmicUpFlg) {
			btnManager.GimmicClose2 ();
		}
		//ワーズオブジェクトがあればワーズを畳む
		if (btnManager.words.activeSelf == true) {
			btnManager.words.SetActive(false);
		}
		for (int i1 = 0; i1 < 2; i1++) {
			if (btnManager.btn[i1].activeSelf == true) {
				btnManager.btn [i1].SetActive (false);
			}
		}
		StartCoroutine("ChangeSpirte");
	}

	//スプライトを描き換える
	IEnumerator ChangeSpirte () {
		// After 1.5 s it hides btn[0] and btn[1] again, then sets each changeSpriteObjects[i] to
		// spriteName[i]. spriteName needs at least as many entries as changeSpriteObjects.
		yield return new WaitForSeconds(1.5f);
		for (int i1 = 0; i1 < 2; i1++) {
			if (btnManager.btn[i1].activeSelf == true) {
				btnManager.btn [i1].SetActive (false);
			}
		}
		for (int i1 = 0; i1 < changeSpriteObjects.Length; i1++) {
			changeSpriteObjects [i1].SetSprite (spriteName[i1]);
		}
	}

	//演出終わり
	public void EndedClearAnime(){
		// Ends the block that Match and StartClearAnime turned on, shows the solo line and sets
		// clearFlag, so the next WordsClose in UIAction runs StageClear.
		btnManager.DisableDefece ();
		serifManager.EnableSerif ("solo", "left", string.Empty,string.Empty);
		serifManager.SetText (serifManager.Serif ["色が戻った"]);
		clearFlag = true;
	}

	//以下ギミックアクション
	//カーテン切り替え
	void CurtainSwitch () {
		// curtainSwitch starts false, so the first tap hides curtain[0] and shows curtain[1]; each
		// later tap swaps them back.
		if (curtainSwitch == true) {
			MyException.Enable(curtain [0]);
			MyException.Disable(curtain [1]);
			curtainSwitch = false;
		}else{
			MyException.Disable(curtain [0]);
			MyException.Enable(curtain [1]);			
			curtainSwitch = true;
		}
	}

	//壁の棚切り替え
	void WallClosetSwitch () {
		// The first tap sets up_kabe_todana_01, and each later tap alternates between the two
		// sprites.
		if (wallClosetSwitch == true) {
			wallCloset.SetSprite ("up_kabe_todana_02");
			wallClosetSwitch = false;
		}else{
			wallCloset.SetSprite ("up_kabe_todana_01");
			wallClosetSwitch = true;
		}	
	}

	//下の矢印隠れてるテーブル切り替え
	void OpenTableCross () {
		// The first tap hides both the table object and the pipe, and the next tap shows them
		// again.
		if (openTableCrossSwitch == true) {
			MyException.Enable(openTableCross);
			MyException.Enable(underPipe);
			openTableCrossSwitch = false;
		}else{
			MyException.Disable(openTableCross);
			MyException.Disable(underPipe);			
			openTableCrossSwitch = true;
		}	
	}



	//キャラクターのタップセリフ
	void SetCharactorsSerif(Transform _hit){
		// Charactor_ is ten characters long, so Charactor_Trump6_A gives Trump6_A. Only names
		// containing Trump6_ get a line.
		string charactorName = _hit.name.Substring (10);
		print ("charactorName ======= " + charactorName);
		if (charactorName.Contains ("Trump6_")) {
			PenkiTrumpSerif();
		}
	}

	//ペンキトランプセリフ
	void PenkiTrumpSerif () {
		serifManager.EnableSerif ("pear","left","penkitrump_gray",string.Empty);
		serifManager.RightCharaSpeak ("trump",string.Empty);
		serifManager.SetText (serifManager.Serif ["トランプ兵Serif0"]);
	}

	//アクション後のorアイテム取得後のアクション
	public void GetReturnGimmicActionName(string _name){
		// Only UpQueen is handled; other names are ignored.
		if (_name == "UpQueen") {
			QueenSerif ();			
		}
	}

	//以下ギミックアクションセリフ
	void ClockUpSerif () {
		// Each handler below opens the close-up dialogue and shows one keyed line from
		// serifManager.Serif.
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["古い時計"]);
	}
	void BookUpSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["本"]);
	}
	void WallClosetSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["壁棚"]);
	}
	void BrownShelfSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["茶色棚"]);
	}
	void CandleSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["ロウソク"]);
	}
	void BoxSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["箱"]);
	}
	void PostSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["郵便箱"]);
	}
	void FlowerSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["花畑"]);
	}
	void WebSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["蜘蛛の巣"]);
	}
	void HouseSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["鳥の巣"]);
	}
	void TreeSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["模様が見える"]);
	}
	void GreenBoxSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["緑の箱"]);
	}
	void BalanceSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["天秤"]);
	}
	void WaterWorksSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["水道"]);
	}
	void CakeBoxSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["ケーキ箱"]);
	}
	void TeaPotBoxSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["ティーポット"]);
	}
	void UnderBoxSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["下の引出し"]);
	}
	void ManyCupsSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["24個カップ"]);
	}
	void PipeSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["パイプ"]);
	}
	void SingBoardSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["看板"]);
	}
	void RoseGardenSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["光る薔薇園"]);
	}
	void TrumpArmySerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["トランプ兵"]);
	}
	void StaindGlassSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["ステンドグラス"]);
	}
	void StaindGlassDoorSerif () {
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["グラス下扉"]);
	}
	void QueenSerif () {
		// Unlike the close-up handlers, the queen uses the two-character window with the queen on
		// the right.
		serifManager.EnableSerif ("pear","right","queen_gray","qween");
		serifManager.SetText (serifManager.Serif ["女王"]);
	}

	//アイテム開いたとき
	void ClosedPlnkiCanSerif(){
		// Uses the same ペンキGet line that GetPenki shows on pickup.
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["ペンキGet"]);
	}
	void OpenedPlnkiCanSerif(){
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["フタを外した"]);
	}
	void PenkiCanCoverSerif(){
		serifManager.EnableUpSerif ();
		serifManager.SetText (serifManager.Serif ["どういう意味？"]);
	}



}
