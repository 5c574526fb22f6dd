/*
 * Runs stage 10: after moving to the configured start room it shows an opening line, then the
 * player taps four ColorBtn sprites to cycle each through an eight-colour palette. Solving needs
 * their indices to be 3, 6, 1 and 4. Start resolves six managers by name and launches StageStart;
 * taps arrive through Action and dialogue buttons through UIAction. A full match freezes the
 * buttons, plays the clear light, moves to room 2 and swaps the pipe and caterpillar sprites.
 * EndedClearAnime then sets clearFlag so closing the words calls StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager_St10 : MonoBehaviour {

	private FlagManager flagManager;
	private BtnManager btnManager;
	private SerifManager serifManager;
	private ItemManager itemManager;
	private UIManager uiManager;
	private StageManager stageManager;

	/// <summary>
	/// Destination room for TapMoveRoom 0.1 s after Start, with 0 as the source room.
	/// </summary>
	public int startRoomNo;
	public GameObject[] inActivs;

	public GameObject particl;	// 光の粒子

	public GameObject[] curtain;
	public tk2dSprite wallCloset;
	public tk2dSprite blownShelf;

	public tk2dSprite[] postCover;

	public GameObject greenOpenBox;
	public tk2dSprite box;

	public tk2dSprite[] butterfly;		// ちょう

	public tk2dSprite[] colorBtn;	// カラーボタン

	/// <summary>
	/// Palette channels on a 0 to 255 scale, divided by 255 when applied. ChangeSpriteColor indexes
	/// up to 7, so each array needs eight entries.
	/// </summary>
	public float[] rValue;
	public float[] gValue;
	public float[] bValue;

	public tk2dSprite catterpiller;		// 芋虫
	public tk2dSprite pipe;				// 土管

	public GameObject clearAnimation;

	private bool startSerifFlag;
	private int startSerifCount;

	/// <summary>
	/// colorCount holds each button's palette index, 0 to 7. answer is the target per button, and
	/// matchCount is reset to 0 after each failed check.
	/// </summary>
	private int[] colorCount = new int[4];
	private int[] answer = {3, 6, 1, 4};
	private int matchCount;

	private bool clearFlag;

	private bool curtainSwitch;
	private bool wallClosetSwitch;

	// Awake
	private void Awake(){
		for(int i = 0; i < inActivs.Length; i++){
			if(!inActivs[i].activeSelf){
				inActivs[i].SetActive(true);
			}
		}
	}

	// Use this for initialization
	private void Start () {
		this.flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
		this.btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
		this.serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
		this.itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		this.uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		this.stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();

		StartCoroutine("StageStart");
	}

	/// <summary>
	/// Moves to the start room after 0.1 s and shows the opening line a second later.
	/// </summary>
	private IEnumerator StageStart(){
		yield return new WaitForSeconds(0.1f);
		StartRoomSet();
		yield return new WaitForSeconds(1f);
		SetStartSerif();
	}

	// ルーム設定
	private void StartRoomSet(){
		// どのルームへ飛ぶか
		this.btnManager.TapMoveRoom(0, this.startRoomNo);
	}

	// セリフ開始
	private void SetStartSerif(){
		btnManager.DisableDefece();

		serifManager.EnableSerif("solo", "left" , string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["次はどこ？"]);
	}

	// ステージクリア
	public void StageClear(){
		btnManager.EnableClearBtn();

		// ワードを×
		if(btnManager.words.activeSelf){
			btnManager.words.SetActive(false);
		}

		// ボタンを非表示にする
		for(int i = 0; i < btnManager.btn.Length; i++){
			if(btnManager.btn[i].activeSelf){
				btnManager.btn[i].SetActive(false);
			}
		}
	}

	// Actionのbtnに触れたらここが呼ばれる
	public void Action(Transform _hit){
		// Gimmick close-ups match exact names; Charactor_, Curtain and ColorBtn match by
		// substring.
		if(_hit.name.Contains("Charactor_")){
			SetCharactorsSerif(_hit);
		} 
		// ギミックUp
		else if(_hit.name == "Gimmic_UpClock"){
			ClockUpSerif();
		} else if(_hit.name == "Gimmic_UpBook"){
			BookUpSerif();
		} else if(_hit.name == "Gimmic_UpWallCloset"){
			WallClosetSerif();
		} else if(_hit.name == "Gimmic_UpBlownShelf"){
			BrownShelfSerif();
		} else if(_hit.name == "Gimmic_UpCandle"){
			CandleSerif();
		} else if(_hit.name == "Gimmic_UpBox"){
			BoxSerif();
		} else if(_hit.name.Contains("Curtain")){
			CurtainSwitch();
		} else if(_hit.name == "BigWallCloset"){
			WallClosetSwitch();
		}
		else if(_hit.name == "Gimmic_UpPost"){
			PostSerif();
		} else if(_hit.name == "Gimmic_UpFlower"){
			FlowerSerif();
		} else if(_hit.name == "Gimmic_UpWeb"){
			WebSerif();
		} else if(_hit.name == "Gimmic_UpGreenBox"){
			GreenBoxSerif();
		} else if(_hit.name == "Gimmic_UpHouse"){
			HouseSerif();
		} else if(_hit.name == "Gimmic_UpTree"){
			TreeSerif();
		}
		else if(_hit.name.Contains("ColorBtn")){
			GetInputTouchBtn(_hit.name);
		}
	}

	// アイテム使った時のUIアクション
	public void ItemUpAction(string _name){
		
	}

	// UIアクション
	public void UIAction(string _uiAction){
		if(_uiAction == "WordsAdbance" && this.startSerifFlag){
			SetStartSerif();
		} else if(_uiAction == "WordsClose" && this.clearFlag){
			StageClear();
		} 
	}

	// ちょうの色を変える
	private void ChangeButterflyColor(){
		// Depends on btnManager.stateNo. Below 2 it hides both butterflies. At 2 it shows them in
		// palette colours 3 and 1, and at 3 it recolours them 6 and 4. These are the answer values
		// for buttons 0 and 2, then buttons 1 and 3.
		if(btnManager.stateNo < 2){
			MyException.SetActive(butterfly[0], false);
			MyException.SetActive(butterfly[1], false);
		} else if(btnManager.stateNo == 2){
			for(int i = 0; i < butterfly.Length; i++){
				if(!butterfly[i].gameObject.activeSelf){
					MyException.SetActive(butterfly[i], true);
				}
			}

			butterfly[0].color = new Color(rValue[3] / 255f, gValue[3] / 255f, bValue[3] / 255f, 1);
			butterfly[1].color = new Color(rValue[1] / 255f, gValue[1] / 255f, bValue[1] / 255f, 1);
		} else if(btnManager.stateNo == 3){
			butterfly[0].color = new Color(rValue[6] / 255f, gValue[6] / 255f, bValue[6] / 255f, 1);
			butterfly[1].color = new Color(rValue[4] / 255f, gValue[4] / 255f, bValue[4] / 255f, 1);
		}
	}

	// 入力ボタンに触れる
	private void GetInputTouchBtn(string _name){

		// Drops the 8-character ColorBtn prefix and parses the rest, so ColorBtn2 gives 2.
		// int.Parse throws on a non-number, and the index must be below four.
		int _no = int.Parse(_name.Substring(8));

		AudioController.Play("TenkeySound");
		ChangeSpriteColor(_no);
	}

	// テンキーの色を変える
	private void ChangeSpriteColor(int _no){
		// Advances the button's index and wraps 8 to 0, so a button at 7 shows palette entry 0.
		// Every tap then rechecks the whole answer.
		colorCount[_no] ++;

		if(colorCount[_no] >= 8){
			colorCount[_no] = 0;
		}

		colorBtn[_no].color = new Color(rValue[colorCount[_no]] / 255f, gValue[colorCount[_no]] / 255f, bValue[colorCount[_no]] / 255f, 1);

		AnswerChecker();
	}

	// 回答チェッカー
	private void AnswerChecker(){
		// Counts buttons whose index equals its answer. For example, indices {3, 6, 1, 0} give 3,
		// so UnMatchAnswer resets the count. Only {3, 6, 1, 4} reaches 4.
		for(int i = 0; i < answer.Length; i ++){
			if(answer[i] == colorCount[i]){
				matchCount ++;
			}
		}

		if(matchCount == 4){
			AudioController.Play("Match");
			StartCoroutine("MatchAnswer");
		} else {
			UnMatchAnswer();
		}
	}

	// 正解
	private IEnumerator MatchAnswer(){
		// Colliders go off first so further taps cannot change colorCount during the clear
		// sequence.
		AllTenkeyColliderOff();
		serifManager.SetText(serifManager.Serif["正解"]);
		yield return new WaitForSeconds(1f);
		StartClearAnime();
	}

	// 不正解
	private void UnMatchAnswer(){
		matchCount = 0;
	}

	// テンキーのコライダーを非表示にする
	private void AllTenkeyColliderOff(){
		for(int i = 0; i < colorBtn.Length; i ++){
			colorBtn[i].collider.enabled = false;
		}
	}

	// クリアアニメ開始
	private void StartClearAnime(){
		// Closes a gimmick close-up only if one is open, and hides the retry button, the words
		// panel and the first two buttons.
		btnManager.EnableDefence();

		// ２回目挑戦ボタンを非表示にする
		btnManager.btn[2].SetActive(false);

		clearAnimation.animation.Play("ClearAnimationLight");

		// ぎみッくの☓
		if(btnManager.gimmicUpFlg){
			btnManager.GimmicClose2();
		}

		// ワードを×
		if(btnManager.words.activeSelf){
			btnManager.words.SetActive(false);
		}

		// ボタンを非表示にする
		for(int i = 0; i < 2; i++){
			if(btnManager.btn[i].activeSelf){
				btnManager.btn[i].SetActive(false);
			}
		}

		StartCoroutine("ChangeSpirte");
	}

	// 1.5秒後にルームを移動して土管と芋虫のスプライトを変える
	private IEnumerator ChangeSpirte(){
		// Moves from the current room to room 2 and hides the first two buttons again after the
		// move.
		yield return new WaitForSeconds(1.5f);

		// ルーム設定
		this.btnManager.TapMoveRoom(this.btnManager.stateNo, 2);

		pipe.SetSprite("chara_imomusi_pipe");

		for(int i = 0; i < 2; i++){
			if(btnManager.btn[i].activeSelf){
				btnManager.btn[i].SetActive(false);
			}
		}

		catterpiller.SetSprite("chara_imomusi");
	}

	// クリアアニメ終了
	public void EndedClearAnime(){
		// Lifts the input block and sets clearFlag so the next WordsClose reaches StageClear.
		btnManager.DisableDefece();

		serifManager.EnableSerif("solo", "left" , string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["色が戻った"]);

		this.clearFlag = true;
	}

	// カーテンを操作する
	private void CurtainSwitch(){
		if(this.curtainSwitch){
			MyException.Enable(curtain[0]);
			MyException.Disable(curtain[1]);
			this.curtainSwitch = false;
		} else {
			MyException.Disable(curtain[0]);
			MyException.Enable(curtain[1]);
			this.curtainSwitch = true;
		}
	}

	// 壁棚を操作する
	private void WallClosetSwitch(){
		// Starts false, so the first tap shows _01 and the next _02.
		if(this.wallClosetSwitch){
			this.wallCloset.SetSprite("up_kabe_todana_02");
			this.wallClosetSwitch = false;
		} else {
			this.wallCloset.SetSprite("up_kabe_todana_01");
			this.wallClosetSwitch = true;
		}
	}



	// キャラクターセリフ
	private void SetCharactorsSerif(Transform _hit){
	}

	// ギミックUp
	private void ClockUpSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["古い時計"]);
	}
	private void BookUpSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["本"]);
	}
	private void WallClosetSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["壁棚"]);
	}
	private void BrownShelfSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["茶色棚"]);
	}
	private void CandleSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ロウソク"]);
	}
	private void BoxSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["箱"]);
	}
	private void PostSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["郵便箱"]);
	}
	private void FlowerSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["花畑"]);
	}
	private void WebSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["蜘蛛の巣"]);
	}
	private void HouseSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["光る鳥の巣"]);
	}
	private void TreeSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["模様が見える"]);
	}

	private void GreenBoxSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["緑の箱"]);
	}


}
