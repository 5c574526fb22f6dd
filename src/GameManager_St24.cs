/*
 * Runs one stage's scene: at start it activates the listed objects, finds the manager components
 * by name, moves to the start room and plays a two-line intro dialogue. Taps reach Action, which
 * uses the tapped object's name to pick a dialogue line, a toggle or the candle puzzle, while
 * UIAction moves the intro and clear dialogues forward. The candle puzzle runs in a fixed order:
 * pick up the candle, use it on the Alice target to darken the rabbit, then use it on the rabbit.
 * That starts the clear animation, then the clear dialogue, and StageClear runs only after that
 * dialogue has reached its last line.
 */
using UnityEngine;
using System.Collections;
public class GameManager_St24 : MonoBehaviour {

	/* スクリプト用変数 */
	private FlagManager flagManager;
	private BtnManager btnManager;
	private SerifManager serifManager;
	private ItemManager itemManager;
	private UIManager uiManager;
	private StageManager stageManager;
	
	
	/////////////////////////
	//
	// Public 変数領域
	public GameObject[] inActivs;
	/// <summary>
	/// Passed as the second argument to btnManager.TapMoveRoom once StageStart's first delay has
	/// passed.
	/// </summary>
	public int startRoomNo;
	public GameObject particl;
	public GameObject[] curtain;
	public tk2dSprite wallCloset;
	public tk2dSprite blownShelf;
	public tk2dSprite[] postCover;
	public GameObject greenOpenBox;
	public tk2dSprite box;
	public GameObject openTableCross;
	public GameObject underPipe;
	public tk2dSprite whiteRabbit;
	public tk2dSprite bgWhiteRabbit;
	public tk2dSprite aliceShadow;
	/// <summary>
	/// Every object in this array is deactivated when the candle is picked up.
	/// </summary>
	public GameObject[] Candle;
	public GameObject effectRainbow;
	public GameObject clearAnimation;
	//
	/////////////////////////
	/////////////////////////
	//
	// Private 変数領域

	private bool startSerifFlag;
	/// <summary>
	/// Index of the next intro line; SetStartSerif builds the "開始Serif" key from it and then
	/// increments it.
	/// </summary>
	private int startSerifCount;
	/// <summary>
	/// Set by a successful UseCandleForAlice; UseCandleForRabbit requires it before the clear
	/// sequence can begin.
	/// </summary>
	private bool blackRabbitFlag;
	/// <summary>
	/// Counts rainbow plays in AwayRainbowEffect and is never reset, so it stays at 5 after the
	/// first run.
	/// </summary>
	private int playCount;
	private bool clearFlag;
	/// <summary>
	/// While true, a "WordsAdbance" UI action goes to ClearSerif instead of being ignored.
	/// </summary>
	private bool clearSerifFlag;
	/// <summary>
	/// Index of the next clear line; it stops at 7 because ClearSerif returns before incrementing.
	/// </summary>
	private int clearSerifCount;
	private bool wallClosetSwitch;
	private bool openTableCrossSwitch;
	/// <summary>
	/// Starts true, so the first curtain tap shows curtain[0] and hides curtain[1].
	/// </summary>
	private bool curtainSwitch = true;
	//
	/////////////////////////
	//-----------------------------------------------------
	//
	//非アクティブのオブジェクトをすべてアクティブにする
	void Awake () {
		// Runs in Awake, so these objects are active before any Start method runs. Every element
		// must be non-null or the loop throws.
		for(int i = 0 ; i < inActivs.Length; i++)
		{
			if(!inActivs[i].activeSelf)
			{
				inActivs[i].SetActive(true);
			}
		}
	}
	// Use this for initialization
	void Start () {
		
		/* スクリプト用変数 */
		flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
		btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
		serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
		itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();

		// The coroutine is started by its string name, so renaming StageStart without changing
		// this string would stop the stage from starting.
		StartCoroutine("StageStart");
	}

	IEnumerator StageStart()
	{
		// The tapped room is set only after this short wait, and the intro text appears one second
		// later.
		yield return new WaitForSeconds(0.1f);//タップセット遅延用
		
		StartRoomSet();
		
		yield return new WaitForSeconds(1f);
		
		SetStartSerif();    
	}

	//-------------------------------------
	//
	//インスピレーション及び開始SerifFlag
	void StartRoomSet()
	{
		//例:Tap_15_2 = 15
		btnManager.TapMoveRoom(0,startRoomNo);
	}

	//-----------------------------------------
	//
	// ゲーム説明Serif
	// セリフ配列StartSerifNoAにＳerifをセットする
	void SetStartSerif()
	{
		//セリフ用ボタンリセット
		btnManager.DisableDefece();
		
		//配列[開始Serifn]セットしたSerifを設定
		serifManager.SetText(serifManager.Serif["開始Serif"+startSerifCount.ToString()]);
		
		//最初のSerif
		if(startSerifCount == 0){
			//話している吹き出しの位置
			serifManager.EnableSerif("solo","left","","");
			//進むボタンのセットしている場合のみ
			serifManager.EnabledAdbanceBtn();
			// While this flag is true, a "WordsAdbance" UI action calls this method again to show
			// the next line.
			startSerifFlag = true;
			}
			
		//最終Serif後に対しての意味限定
		//終了後ここの回避確認
		else if(startSerifCount == 1)
		{
			// Example: the call at about 1.1s shows "開始Serif0" and raises the flag, then the
			// advance tap shows "開始Serif1", hides the advance button and clears the flag.
			serifManager.DisabledAdbanceBtn();
			startSerifFlag = false;
		}
		
		// This also runs on the first call, which is how the second call reaches the count == 1
		// branch.
		startSerifCount++;
	}

	//----------------------------------------
	//
	/// ステージクリア処理
	public void StageClear()
	{
		//クリアボタンを表示
		btnManager.EnableClearBtn();
		
		//吹き出し非表示
		if(btnManager.words.activeSelf)
		{
		// The speech bubble is hidden so that only the clear button is left on screen.
		btnManager.words.SetActive(false);
		}
		
		//ボタンをすべて非表示
		for(int i = 0 ;i < btnManager.btn.Length ;i++)
		{
			if(btnManager.btn[i].activeSelf)
			{
				btnManager.btn[i].SetActive(false);
			}
		}
	}

	//--------------------------------------------
	//
	// セレブタップ時
	// ActionHitオブジェクトごとできることのまとめ
	public void Action(Transform _hit)
	{
		//=================================
		//キャラクター行動判定
		if(_hit.name.Contains("Charactor_"))
		{
			// The prefix is tested with Contains before any exact name, so an object whose name
			// contains "Charactor_" always goes here.
			SetCharactorsSerif(_hit);
			return;
		}
		
		//==================================
		//ギミックTouch判定
		if(_hit.name == "Gimmic_UpClock")
		{
			ClockUpSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpBook")
		{
			BookUpSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpWallCloset")
		{
			WallClosetSerif();
			return;
		}
		
		
		
		if(_hit.name == "Gimmic_UpBlownShelf")
		{
			BrownShelfSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpCandle")
		{
			CandleSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpBox")
		{
			BoxSerif();
			return;
		}
		
		// This is a substring match, so any tapped name containing "Curtain" toggles the curtains.
		if(_hit.name.Contains("Curtain"))
		{
			CurtainSwitch();
			return;
		}
		
		if(_hit.name == "BigWallCloset")
		{
			WallClosetSwitch();
			return;
		}

		
		if(_hit.name == "Gimmic_UpPost")
		{
			PostSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpFlower")
		{
			FlowerSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpWeb")
		{
			WebSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpGreenBox")
		{
			GreenBoxSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpHouse")
		{
			HouseSerif();
			return;
		}
		
		
		if(_hit.name == "Gimmic_UpTree")
		{
			TreeSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpBalance")
		{
			BalanceSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpWaterWorks")
		{
			WaterWorksSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpCakeBox")
		{
			CakeBoxSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpTeaPot")
		{
			TeaPotBoxSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpUnderBox")
		{
			UnderBoxSerif();
			return;
		}
		
		// The left and right cup objects share one dialogue line.
		if(_hit.name == "Gimmic_UpLeft24Cups")
		{
			ManyCupsSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpRight24Cups")
		{
			ManyCupsSerif();
			return;
		}
		
		if(_hit.name == "TableCross")
		{
			OpenTableCross();
			return;
		}
		
		if(_hit.name == "Gimmic_UpSignBoard")
		{
			SingBoardSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpRoseGarden")
		{
			RoseGardenSerif();
			return;
		}
		
		// This is a substring match, so several numbered trump-army objects can share one handler.
		if(_hit.name.Contains("Gimmic_UpTrumpArmy"))
		{
			TrumpArmySerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpStaindGlassBtns")
		{
			StaindGlassSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpStaindDoor")
		{
			StaindGlassDoorSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpQueen")
		{
			QueenSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpWarpShelfTop")
		{
			WarpShelfTopSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpWarpShelfBottom")
		{
			WarpShelfBottomSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpWarpDoor")
		{
			WarpDoorSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpEvilClockBelly")
		{
			DiagramSerif();
			return;
		}
		
		if(_hit.name == "Gimmic_UpHint")
		{
			HintSerif();
			return;
		}
		
		//-------------------------------
		
		// 特殊処理
		
		//アイテム取得(ロウソク)処理
		if(_hit.name == "GetCandle")
		{
			// The special item checks come after every gimmick name. They are exact matches, so
			// their order among themselves does not matter.
			GetCandle(_hit);
			return;
		}
		//アイテム使用（影生成）処理
		if(_hit.name == "UpAlice")
		{
			UseCandleForAlice(_hit);
			return;
		}
		
		//アイテム使用(影伸ばし）処理
		if(_hit.name == "WhiteRabbit0")
		{
			UseCandleForRabbit();
			return;
		}
	}


	//Action時のみ
	//ギミック動作などに介入
	public void ItemUpAction(string _name)
	{
		
		// Routes the candle item to the same line that is shown when the candle is picked up.
		if(_name == "aitmu_rousoku"){
		ItemCandleSerif();
		return;
		}
	}


	/// <summary>
	/// Dispatches button actions by name and state. The intro flag is checked before the clear
	/// flag, and "WordsClose" finishes the stage only once clearFlag is set.
	/// </summary>
	public void UIAction(string _uiAction)
	{
		// Wordsボタン進む
		if(_uiAction == "WordsAdbance" &&startSerifFlag)
		{
			//開始セリフ
			SetStartSerif();
			return;
		
		}
		
		if(_uiAction == "WordsAdbance" && clearSerifFlag)
		{
			ClearSerif();
			return;
		}
		//--------------------
		//ステージクリア
		
		if(_uiAction == "WordsClose" && clearFlag)
		{
			StageClear();
		}
	}

	
	//--------------------------------------
	//
	// 特殊処理
	//ロウソク取得処理
	private void GetCandle(Transform _hit)
	{
		// Hides the tapped pickup, adds item 0 to the inventory and notifies btnManager with the
		// candle's item name.
		MyException.SetActive(_hit,false);
		itemManager.ItemGet(0);
		//ギミック表示中なら小ギミック非表示に
		btnManager.GimmicItemAction("aitmu_rousoku");
		for(int i = 0;i < Candle.Length; i++)
		{
			Candle[i].SetActive(false);
		}

		ItemCandleSerif();
	}

	//影生成
	private void UseCandleForAlice(Transform _hit){
		// If the candle check fails, only the hint line is shown and no state changes.
		if(itemManager.UseItemCheck("aitmu_rousoku", true)){
			btnManager.EnableDefence();
			itemManager.EnableItemBoxProtect();
			
			// Turning off the collider stops the Alice target from being used a second time.
			_hit.collider.enabled = false;
			
			// The lambda runs after the 0.8s fade of aliceShadow. It blackens both rabbit sprites
			// and the right-hand dialogue character, starts the rainbow and sets the "黒ウサギ" flag
			// before input is unblocked again.
			StartCoroutine(uiManager.GoAlpha_tk2d_255(aliceShadow,0.8f,()=>{
				whiteRabbit.color = new Color(0,0,0);
				bgWhiteRabbit.color = new Color(0,0,0);
				serifManager.rChara.color = new Color(0,0,0);
				
				//アニメーションえんしゅつ
				StartCoroutine("AwayRainbowEffect");

				//セリフ
				serifManager.SetText("うさぎさんから変な虹が出てきたわ！");
				flagManager.Flag["黒ウサギ"] = true;

				btnManager.DisableDefece();
				itemManager.DisableItemBoxProtect();
				}));

			// This is set right after the fade starts, not inside the callback, so the rabbit step
			// can be taken before the fade has finished.
			blackRabbitFlag = true;


		}else{
		//ロウソク持ってないとき
		serifManager.SetText("私の影でウサギの体を黒くすれば助かるかもしれないわ。どうやれば影ができるかしら?");
		}
	}
	//虹生成アニメ
	IEnumerator AwayRainbowEffect(){
		
		// Plays the animation five times, 0.4s apart, for about 2s in total; playCount is not
		// reset, so another start plays nothing.
		while(playCount != 5){
			effectRainbow.animation.Play("st24RaibowEffect");
			yield return new WaitForSeconds(0.4f);
			playCount++;
		}
	}

	//影伸ばし
	private void UseCandleForRabbit()
	{
		
		// The candle check runs first, even when blackRabbitFlag is still false.
		if(itemManager.UseItemCheck("aitmu_rousoku", true) && blackRabbitFlag)
		{
			btnManager.EnableDefence();
			itemManager.EnableItemBoxProtect();
			// Clears the "黒ウサギ" flag that UseCandleForAlice set and then starts the clear
			// sequence.
			flagManager.Flag["黒ウサギ"] = false;
			StartClearAnime();
		}else
		{
			serifManager.SetText(serifManager.Serif["虹うさぎ"]);
		}
	}
	
	
	/// <summary>
	/// Input stays blocked from here until the callback in ReversToWhiteRabbit unblocks it.
	/// </summary>
	private void StartClearAnime(){
		btnManager.EnableDefence();
		itemManager.EnableItemBoxProtect();
		
		//質問ボタン非表示
		btnManager.btn[2].SetActive(false);
		
		clearAnimation.animation.Play("ClearAnimationLight");
		
		
		// Closes an open gimmick close-up so it does not cover the clear animation.
		if(btnManager.gimmicUpFlg)
		{
			btnManager.GimmicClose2();
		}
		
		//吹き出し非表示
		if(btnManager.words.activeSelf)
		{
		btnManager.words.SetActive(false);
		}
		
	
		// Hides only the first two buttons here; btn[2] was already hidden above.
		for(int i = 0 ;i < 2 ;i++)
		{
			if(btnManager.btn[i].activeSelf)
			{
			btnManager.btn[i].SetActive(false);
			}
		}
		
		StartCoroutine("ChangeSpirte");
	}
	
	//クリアアニメーション再生中に目立ちかねない大小ギミックボタンを消す
	
	IEnumerator ChangeSpirte(){
		// After half a second it hides the same two buttons again, in case they were shown during
		// the animation's start.
		yield return new WaitForSeconds(0.5f);
		for(int i = 0 ;i < 2 ;i++)
		{
			if(btnManager.btn[i].activeSelf)
			{
			btnManager.btn[i].SetActive(false);
			}
		}
		
		ReversToWhiteRabbit();
	}
	
	void ReversToWhiteRabbit()
	{
		// Fades aliceShadow out over 0.8s. The callback restores white colour on both rabbits and
		// the right character, swaps in the "serif_chara_usagi_03" sprite and unblocks input.
		StartCoroutine(uiManager.GoAlpha_tk2d_0(aliceShadow,0.8f,()=>
		{
			whiteRabbit.color = new Color(1,1,1);
			bgWhiteRabbit.color = new Color(1,1,1);
			serifManager.rChara.color = new Color(1,1,1);
			whiteRabbit.SetSprite("serif_chara_usagi_03");
			bgWhiteRabbit.SetSprite("serif_chara_usagi_03");
			btnManager.DisableDefece();
			itemManager.DisableItemBoxProtect();
		}));
	}
	
	/// <summary>
	/// Public entry that unblocks input and starts the clear dialogue at clearSerifCount 0.
	/// </summary>
	public void EndedClearAnime(){
		btnManager.DisableDefece();
		ClearSerif();
	}

	//----------クリアセリフ----------

	void ClearSerif()
	{
		//配列[クリアSerifn]セットしたSerifを設定
		serifManager.SetText(serifManager.Serif["クリアSerif"+clearSerifCount.ToString()]);
		
		//最初のSerif
		if(clearSerifCount == 0){
			//話している吹き出しの位置
			serifManager.EnableSerif("solo","left","","");
			//進むボタンのセットしている場合のみ
			serifManager.EnabledAdbanceBtn();
			// While this flag is true, each "WordsAdbance" action calls ClearSerif again.
			clearSerifFlag = true;
			}
			
		//右のキャラクターが喋る
		else if((clearSerifCount == 1 || clearSerifCount == 3))
		{
			serifManager.RightCharaSpeak("whiteRabbit","rabbit_01");
		}
		
		else if(clearSerifCount == 2 || clearSerifCount == 4)
		{
			serifManager.LeftCharaSpeak();
		}
		
		//終了後ここの回避確認
		else if(clearSerifCount == 7)
		{
			serifManager.DisabledAdbanceBtn();
			clearSerifFlag = false;
			clearFlag = true;
			return;
		}
		
		clearSerifCount++;
	}

	//-------------------------------
	//
	// ギミック開閉
	
	void CurtainSwitch(){
		// Each tap swaps which of the two curtain objects is enabled.
		if(curtainSwitch){
			MyException.Enable(curtain[0]);
			MyException.Disable(curtain[1]);
			curtainSwitch = false;
		}else{
			MyException.Disable(curtain[0]);
			MyException.Enable(curtain[1]);
			curtainSwitch = true;
		}
	}
	void WallClosetSwitch(){
		// The field starts false, so the first tap shows "up_kabe_todana_01" and later taps
		// alternate between the two sprites.
		if(wallClosetSwitch){
			wallCloset.SetSprite("up_kabe_todana_02");
			wallClosetSwitch = false;
		}else{
			wallCloset.SetSprite("up_kabe_todana_01");
			wallClosetSwitch = true;
		}
	}
	
	void OpenTableCross(){
		// The field starts false, so the first tap disables openTableCross and underPipe together,
		// and the next tap enables them again.
		if(openTableCrossSwitch){
			MyException.Enable(openTableCross);
			MyException.Enable(underPipe);
			openTableCrossSwitch = false;
		}else{
			MyException.Disable(openTableCross);
			MyException.Disable(underPipe);
			openTableCrossSwitch = true;
		}
	}
	
	
	//--------------------------------
	//
	// キャラクター喋る
	
	//1ステージ複数キャラクターが存在する場合
	// キャラクター名をスプライトの名前からしか判形できるか怪しい為切り分け処理が必要かも
	void SetCharactorsSerif(Transform _hit)
	{
		// Cuts off the first 10 characters, the length of "Charactor_". This works only when the
		// name starts with that prefix, which Action's Contains test does not enforce.
		string charName = _hit.name.Substring(10);
		if(charName.Contains("WhiteRabbit"))
		{
			WhiteRabbitSerif();
		}
	}
	
	void WhiteRabbitSerif()
	{
		btnManager.GimmicAction("UpWhiteRabbit");
		// Uses the two-character dialogue layout with the rabbit on the right, unlike the close-up
		// lines below that use EnableUpSerif.
		serifManager.EnableSerif("pear","right","rabbit_02","whiteRabbit");
		serifManager.SetText(serifManager.Serif["虹うさぎ"]);
	}
	
	//ギミック開く前に発火
	public void GetReturnGimmicActionName(string _name)
	{
	}
	
	//----------------------
	//
	// 行動別処理
	
	//-------------------------
	// ギミック見るセリフ
	
	
	void ClockUpSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["古い時計"]);
	}
	
	void BookUpSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["本"]);
	}
	
	void WallClosetSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["壁棚"]);
	}
	
	void BrownShelfSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["茶色棚"]);
	}
	
	void CandleSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ロウソク"]);
	}
	
	void BoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["箱"]);
	}
	
	void PostSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["郵便箱"]);
	}
	
	void FlowerSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["花畑"]);
	}
	
	void WebSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["蜘蛛の巣"]);
	}
	
	void HouseSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["鳥の巣"]);
	}
	
	void TreeSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["模様が見える"]);
	}
	
	void GreenBoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["緑の箱"]);
	}
	
	void BalanceSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["天秤"]);
	}
	
	void WaterWorksSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["水道"]);
	}
	
	void CakeBoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ケーキ箱"]);
	}
	
	void TeaPotBoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ティーポット"]);
	}
	
	void UnderBoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["下の引出し"]);
	}
	
	void ManyCupsSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["24個カップ"]);
	}
	
	void PipeSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["パイプ"]);
	}
	
	void SingBoardSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["看板"]);
	}
	
	void RoseGardenSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["薔薇園"]);
	}
	
	void TrumpArmySerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["トランプ兵"]);
	}
	
	void StaindGlassSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ステンドグラス"]);
	}
	
	void StaindGlassDoorSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["光る扉"]);
	}
	
	void QueenSerif()
	{
		//配置したキャラ処理
		serifManager.EnableSerif("pear","right","queen","qween");
		
		// Uses the two-character dialogue layout with the queen on the right instead of the
		// close-up bubble.
		serifManager.SetText(serifManager.Serif["女王"]);
	}
	
	void KeySerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["鍵"]);
	}
	
	void CoinSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["コイン"]);
	}
	
	void WarpShelfTopSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["歪み棚"]);
	}
	
	/// <summary>
	/// The top and bottom warped-shelf taps show the same "歪み棚" line.
	/// </summary>
	void WarpShelfBottomSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["歪み棚"]);
	}
	
	void ShelfNumberSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["数字の意味"]);
	}
	
	void WarpDoorSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["歪み扉"]);
	}
	
	void DiagramSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["回路図"]);
	}
	
	/// <summary>
	/// Called both when the candle is picked up and when the candle item is selected through
	/// ItemUpAction.
	/// </summary>
	void ItemCandleSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["アイテムロウソク"]);
	}
	
	/// <summary>
	/// Triggered by the "Gimmic_UpHint" object, which is the last gimmick name that Action checks.
	/// </summary>
	void HintSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ヒント"]);
	}
	
}
