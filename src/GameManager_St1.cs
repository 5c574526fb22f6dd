/*
 * Runs stage 1's puzzle: a looping glint marks a key, the sixth curtain tap makes it fall, tapping
 * it (Item0) sets getKey, and using the gray key item on the book starts the clear sequence. Start
 * looks up six managers by name and launches the intro and glint coroutines. Taps arrive through
 * Action and dialogue buttons through UIAction. The private flags and counters carry progress
 * between those calls. Clearing runs StartClearAnime, then EndedClearAnime and a two-line clear
 * dialogue, and closing the words calls StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager_St1 : MonoBehaviour {

	private FlagManager flagManager;
	private BtnManager btnManager;
	private SerifManager serifManager;
	private ItemManager itemManager;
	private UIManager uiManager;
	private StageManager stageManager;

	public GameObject[] inActivs;

	public GameObject[] bgParticl;	// パーティクル
	public GameObject startRabbitAnime;

	public GameObject[] curtain;
	public GameObject key;
	public tk2dSprite[] keyShining;

	public tk2dSprite book;
	public tk2dSprite bookAndTable;
	public tk2dSprite bgBook;	// 背景本
	public tk2dSprite table;	// テーブル
	public tk2dSprite blownShelf;	// EX棚

	public GameObject clearAnimation;
	public tk2dSprite bgImage;
	public tk2dSprite multiplyImage;

	private bool startSerifFlag;
	private int startSerifCount;

	private bool getKey;

	private bool clearFlag;
	private bool clearSerifFlag;
	private int clearSerifCount;

	private bool fallflag;
	private int switchCount;

	private bool curtainSwitch;
	private bool blownShelfSwitch;

	private bool leftFlag;
	private int leftSerifCount;

	// Awake
	private void Awake(){
		// Every listed object left inactive in the scene is switched on before any Start runs.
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

		StartCoroutine("StartAnime");

		StartCoroutine("StartKeyShining");
	}

	/// <summary>
	/// One cycle waits 0.2 s, then starts a 0.5 s fade-in on each glint at 0.2 s spacing. After 1 s
	/// it fades each out at 0.5 s spacing. The fades overlap because each runs as its own
	/// coroutine. With three glints a cycle takes 0.2 + 0.6 + 1 + 1.5 = 3.3 s before it restarts
	/// itself.
	/// </summary>
	private IEnumerator StartKeyShining(){
		yield return new WaitForSeconds(0.2f);
		for(int i = 0; i < keyShining.Length; i++){
			StartCoroutine(uiManager.GoAlpha_tk2d_255(keyShining[i], 0.5f, delegate{}));
			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds(1);
		for(int i = 0; i < keyShining.Length; i++){
			StartCoroutine(uiManager.GoAlpha_tk2d_0(keyShining[i], 0.5f, delegate{}));
			yield return new WaitForSeconds(0.5f);
		}

		StartCoroutine("StartKeyShining");
	}

	// 起動演出
	private IEnumerator StartAnime(){
		yield return new WaitForSeconds(1f);

		for(int i = 0; i < 2; i++){
			btnManager.btn[i].SetActive(false);
		}
		startRabbitAnime.animation.Play("St1StartAnime");
	}

	// ステージスタート
	public void StartStage(){
		btnManager.DisableDefece();

		for(int i = 0; i < 2; i++){
			btnManager.btn[i].SetActive(true);
		}

		bgParticl[0].SetActive(true);

		SetStartSerif();
	}

	// セリフ開始
	private void SetStartSerif(){

		serifManager.SetText(serifManager.Serif["開始Serif" + this.startSerifCount]);

		if(this.startSerifCount == 0){
			serifManager.EnableSerif("solo", "left" , string.Empty, string.Empty);
			serifManager.EnabledAdbanceBtn();

			this.startSerifFlag = true;
		} else if(this.startSerifCount == 1){
			serifManager.RightCharaSpeak("doornub", "doornub_gray");
		} else if(this.startSerifCount == 2){
			serifManager.LeftCharaSpeak();
		} else if(this.startSerifCount == 4){
			serifManager.RightCharaSpeak("doornub", "doornub_gray");
		} else if(this.startSerifCount == 7){
			serifManager.LeftCharaSpeak();
			serifManager.DisabledAdbanceBtn();
			this.startSerifFlag = false;
			return;
		}

		this.startSerifCount ++;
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
		// Dispatches on the tapped object's name. Charactor_ and Curtain match by substring, the
		// rest by exact name, and unmatched names are ignored.
		if(_hit.name.Contains("Charactor_")){
			SetCharactorsSerif(_hit);
		} else if(_hit.name == "Gimmic_UpClock"){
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
		} else if(_hit.name == "BlownShelf"){
			BlownShelfSwitch();
		} else if(_hit.name == "NotFallKey"){
			NotFallKeySerif();
		} else if(_hit.name == "Book"){
			StartCoroutine("OpenBook");
		} else if(_hit.name == "Item0"){
			GetKey();
		}
	}

	// アイテム使った時のUIアクション
	public void ItemUpAction(string _name){
		if(_name == "up_kagi_gray"){
			KeySerif();
		}
	}

	// UIアクション
	public void UIAction(string _uiAction){
		// Advance goes to whichever dialogue has its flag set, start first. Close ends the stage
		// only after EndedClearAnime has set clearFlag.
		if(_uiAction == "WordsAdbance" && this.startSerifFlag){
			SetStartSerif();
		} else if(_uiAction == "WordsAdbance" && this.clearSerifFlag){
			ClearSerif();
		} else if (_uiAction == "WordsClose" && this.clearFlag){
			StageClear();
		}
	}

	// 鍵を取る
	private void GetKey(){
		// getKey stops CurtainSwitch from shaking or hiding the key. The glints are switched off
		// here.
		btnManager.GimmicItemAction("up_kagi_gray");
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["鍵Get"]);
		DisableKeyShining();
		this.getKey = true;
	}

	// 鍵を光らせない
	private void DisableKeyShining(){
		for(int i = 0; i < this.keyShining.Length; i++){
			MyException.SetActive(this.keyShining[i], false);
		}
	}

	// クリアアニメ開始
	private void StartClearAnime(){
		btnManager.EnableDefence();

		// ２回目挑戦ボタンを非表示にする
		btnManager.btn[2].SetActive(false);

		clearAnimation.animation.Play("ClearAnimationLight");

		// ぎみッくの☓
		btnManager.GimmicClose();

		// ボタンを非表示にする
		for(int i = 0; i < 2; i++){
			if(btnManager.btn[i].activeSelf){
				btnManager.btn[i].SetActive(false);
			}
		}

		StartCoroutine("ChangeColorBGImage");
	}

	// 1.5秒後に背景画像を色変えして子のRenderをオンにする
	private IEnumerator ChangeColorBGImage(){
		yield return new WaitForSeconds(1.5f);
		// Warm tint of (255, 215, 161) / 255, about (1, 0.84, 0.63).
		this.bgImage.color = new Color(255 / 255f, 215 / 255f, 161 / 255f, 1f);
		multiplyImage.renderer.enabled = true;
	}

	// クリアアニメ終了
	public void EndedClearAnime(){
		// Shows the first clear line, lifts the input block and sets clearFlag, which arms
		// WordsClose.
		ClearSerif(); 
		btnManager.DisableDefece();
		this.clearFlag = true;
	}

	// クリアセリフ
	private void ClearSerif(){
		// At 0 it opens the window and enables advancing, then moves to 1. At 1 it shows the
		// second line, removes the advance button and clears clearSerifFlag without incrementing,
		// so only closing remains.
		serifManager.SetText(serifManager.Serif["クリアSerif" + this.clearSerifCount]);

		if(this.clearSerifCount == 0){
			this.clearSerifFlag = true;
			serifManager.EnableSerif("solo", "left" , string.Empty, string.Empty);
			serifManager.EnabledAdbanceBtn();
		} else if(this.clearSerifCount == 1){
			this.clearSerifFlag = false;
			serifManager.DisabledAdbanceBtn();
			return;
		}

		this.clearSerifCount ++;
	}

	// 本を開く
	private IEnumerator OpenBook(){
		// Acts only when UseItemCheck accepts the gray key. It switches both book sprites to open,
		// blocks input, and after one second starts the clear animation. Otherwise the tap does
		// nothing.
		if(itemManager.UseItemCheck("up_kagi_gray", true)){
			itemManager.UseItemViewDisable("up_kagi_gray");
			btnManager.EnableDefence();
			book.SetSprite("up_hon_gray_02");
			bgBook.SetSprite("obj_hon_02_gray");

			yield return new WaitForSeconds(1f);

			StartClearAnime();
		}
	}

	// 鍵を落とすためのカウント
	private IEnumerator CountGetKey(){
		// Trace from switchCount 0: curtain taps 1 to 5 skip the branch and raise it to 5. Tap 6
		// finds 5, removes the NotFallKey blocker, plays the fall animation under an input block
		// and sets fallflag. One second later it re-enables input and the key's collider, and only
		// then increments to 6, which ends CurtainSwitch's calls.
		if(this.switchCount == 5){
			GameObject.Find("NotFallKey").SetActive(false);
			key.animation.Play("st1fallAnime");
			btnManager.EnableDefence();
			this.fallflag = true;
			yield return new WaitForSeconds(1.0f);
			btnManager.DisableDefece();
			key.collider.enabled = true;
		} 
		this.switchCount ++;
	}

	// カーテンを操作する
	private void CurtainSwitch(){
		// Swaps the shown curtain object. Before the fall every tap shakes the key. After the
		// fall, until the key is taken, the key is shown with curtain[0] and hidden with
		// curtain[1].
		if(this.curtainSwitch){
			MyException.Enable(curtain[0]);
			MyException.Disable(curtain[1]);

			if(!this.fallflag && !this.getKey){
				key.animation.Play("shakeKey");
			} else if(this.fallflag && !this.getKey){
				MyException.Enable(key);
			}

			this.curtainSwitch = false;
		} else {
			MyException.Disable(curtain[0]);
			MyException.Enable(curtain[1]);

			if(!this.fallflag && !this.getKey){
				key.animation.Play("shakeKey");
			} else if(this.fallflag && !this.getKey){
				MyException.Disable(key);
			}

			this.curtainSwitch = true;
		}

		if(this.switchCount <= 5){
			StartCoroutine("CountGetKey");
		}
	}

	// ブラウンシェルフを操作する
	private void BlownShelfSwitch(){
		if(this.blownShelfSwitch){
			this.blownShelfSwitch = false;
			this.blownShelf.SetSprite("up_tyairo_tana_gray_01");
		} else {
			this.blownShelfSwitch = true;
			this.blownShelf.SetSprite("up_tyairo_tana_gray_02");
		}		
	}

	// キャラクターセリフ
	private void SetCharactorsSerif(Transform _hit){
		// Drops the 10-character Charactor_ prefix; only DoorNub reacts.
		string _name = _hit.name.Substring(10);

		switch(_name){
			// ドアノブ
			case "DoorNub":
				DoorNubSerif();
				break;
		}		
	}
	private void DoorNubSerif(){
		serifManager.EnableSerif("pear", "left" , "doornub_gray", string.Empty);
		serifManager.RightCharaSpeak("doornub", string.Empty);
		serifManager.SetText(serifManager.Serif["ドアノブSerif0"]);
	}

	// ギミックUp
	private void ClockUpSerif(){
		// Each close-up opens the up-view panel with the line stored under its key.
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["古い時計"]);
	}
	private void BookUpSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["光る本"]);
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
	private void KeySerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["鍵"]);
	}

	// 落ちてない鍵
	private void NotFallKeySerif(){
		serifManager.EnableSerif("solo", "left" , string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["落ちてない鍵"]);
	}

	// 左会話
	private void ConversationLeft(){
		serifManager.SetText(serifManager.Serif["左会話" + this.leftSerifCount]);

		if(this.leftSerifCount == 0){
			this.leftFlag = true;
		} else if(this.leftSerifCount == 1){
			serifManager.RightCharaSpeak(string.Empty, string.Empty);
		} else if(this.leftSerifCount == 2){
			serifManager.LeftCharaSpeak();
			serifManager.DisabledAdbanceBtn();
			this.leftFlag = false;
			this.leftSerifCount = 0;
			return;
		}

		this.leftSerifCount++;
	}
}
