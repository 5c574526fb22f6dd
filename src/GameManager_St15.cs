/*
 * Runs one puzzle stage in a room-exploration scene. Start looks up the scene's manager components
 * by object name, moves to the start room and then shows an opening line. Taps on scene objects
 * come in through Action, which picks a handler from the tapped object's name: prompt text,
 * toggles, glass-ball placement or keypad digits. UI events come in through UIAction and either
 * advance the rat dialogue or end the stage. When the keypad shows 2, 4, 7, the cake box opens and
 * the clear sequence runs; after EndedClearAnime sets clearFlag, closing the words window calls
 * StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class GameManager_St15 : MonoBehaviour
{
	/// <summary>
	/// These are looked up in Start by scene object name, and every handler below assumes they have
	/// been set.
	/// </summary>
	private FlagManager flagManager   ;
	private BtnManager  btnManager    ;
	private SerifManager serifManager  ;
	private ItemManager itemManager   ;
	private UIManager   uiManager     ;
	private StageManager   stageManager     ;
	
	public int startRoomNo;
	/// <summary>
	/// Awake turns these on before any Start runs, so they begin the stage active even if they were
	/// saved inactive in the scene.
	/// </summary>
	public GameObject[] inActivs;
	public GameObject particl;
	public GameObject[] curtain;
	public tk2dSprite wallCloset;
	public tk2dSprite blownShelf;
	public tk2dSprite[] postCover;
	public GameObject greenOpenBox;
	public tk2dSprite box;
	public GameObject openTableCross;
	public GameObject underPipe;
	public GameObject rat;
	public GameObject[] glassBasll;
	public GameObject tenkey;
	public tk2dSprite[] tenkeyNumber;
	public GameObject[] tenkeyBtn;
	public GameObject cakeBoxCover;
	public GameObject bgCakeBoxCover;
	public tk2dSprite[] changeSpriteObjects;
	public string[] spriteName;
	public GameObject clearAnimation;
	
	private bool startSerifFlag;
	private int startSerifCount;
	
	private bool setGlassBallFlag;
	/// <summary>
	/// Counts the glass balls placed; when it reaches 3, the placement target is turned off.
	/// </summary>
	private int setCount;
	private int matchCount;
	/// <summary>
	/// Holds the digit currently shown on each of the three keypad columns, cycling 0 to 9; the
	/// index comes from the button name's suffix.
	/// </summary>
	private int[] touchedCount = new int[3] ;
	/// <summary>
	/// SequenceEqual compares in order, so touchedCount must be exactly {2,4,7}; the same digits
	/// are the suffixes of the three glass-ball item names used in SetGlassBall.
	/// </summary>
	private int[] answer       = new int[]{ 2, 4, 7};
	/// <summary>
	/// EndedClearAnime sets this, and after that a WordsClose event in UIAction calls StageClear.
	/// </summary>
	private bool clearFlag;
	
	/// <summary>
	/// These toggles start false, so the first tap on each object takes its else branch.
	/// </summary>
	private bool curtainSwitch;
	private bool wallClosetSwitch;
	private bool openTableCrossSwitch;
	
	/// <summary>
	/// Stays true while the rat dialogue is running, so WordsAdbance goes to RatConversation;
	/// ratSerifCount picks the dialogue line.
	/// </summary>
	private bool ratSerifFlag;
	private int ratSerifCount;
	
	void Awake()
	{
		for(int i = 0; i < inActivs.Length; i++)
		{
			if(!inActivs[i].activeSelf)
			{
				inActivs[i].SetActive(true);
			}
		}
	}

    void Start()
    {
        flagManager = GameObject.Find("FlagManager") .GetComponent<FlagManager>();
		btnManager  = GameObject.Find("BtnManager")  .GetComponent<BtnManager>() ;
		serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
		itemManager = GameObject.Find("ItemManager") .GetComponent<ItemManager>();
		uiManager   = GameObject.Find("UIManager")   .GetComponent<UIManager>()  ;
		stageManager   = GameObject.Find("StageManager").GetComponent<StageManager>();

		StartCoroutine("StageStart");
    }

	private IEnumerator StageStart()
    {
		// Waits 0.1 s before the room move and another 1 s before the opening line, so the line
		// appears after the room has changed.
		yield return new WaitForSeconds(0.1f);
		StartRoomSet();
		yield return new WaitForSeconds(1.0f);
		SetStartSerif();
	}
	
	//初期ルームセット
	private void StartRoomSet()
	{
		// Moves from room 0 to the room set in the inspector.
		btnManager.TapMoveRoom(0, startRoomNo);
	}
	
	//起動セリフをセット
	private void SetStartSerif()
	{
		// Called at stage start and also from UIAction on WordsAdbance while startSerifFlag is
		// set; it shows the same line each time.
		btnManager.DisableDefece();
		serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["次はどこ？"]);
	}
	
	//ステージクリア
	public void StageClear()
	{
		// Reached only from UIAction once clearFlag is set; it shows the clear button and hides
		// the words panel and every button in btnManager.btn.
		btnManager.EnableClearBtn();
		if(btnManager.words.activeSelf)
		{
			btnManager.words.SetActive(false);
		}
		for(int i = 0; i < btnManager.btn.Length; i++)
		{
			if(btnManager.btn[i].activeSelf)
			{
				btnManager.btn[i].SetActive(false);
			}
		}
	}
    
    //アクションコントローラ
    public void Action(Transform _hit)
    {
    	// The first match wins, and the Contains checks match the text anywhere in the name, so
    	// for example both curtain halves go to CurtainSwitch.
    	if(_hit.name.Contains("Charactor_"))//キャラクタ系全般
    	{
    		SetCharactorsSerif(_hit);
    	}
    	else if(_hit.name == "Gimmic_UpClock")//白い時計
		{
			ClockUpSerif();
		}
		else if(_hit.name == "Gimmic_UpBook")//本
		{
			BookUpSerif();
		}
		else if(_hit.name == "Gimmic_UpWallCloset")//壁棚
		{
			WallClosetSerif();
		}
		else if(_hit.name == "Gimmic_UpBlownShelf")//茶色棚
		{
			BrownShelfSerif();
		}
		else if(_hit.name == "Gimmic_UpCandle")//ロウソク
		{
			CandleSerif();
		}
		else if(_hit.name == "Gimmic_UpBox")//箱
		{
			BoxSerif();
		}
		else if(_hit.name.Contains("Curtain"))//カーテン
		{
			CurtainSwitch();
		}
		else if(_hit.name == "BigWallCloset")//壁棚開閉
		{
			WallClosetSwitch();
		}
		else if(_hit.name == "Gimmic_UpPost")//郵便箱
		{
			PostSerif();
		}
		else if(_hit.name == "Gimmic_UpFlower")//花畑
		{
			FlowerSerif();
		}
		else if(_hit.name == "Gimmic_UpWeb")//蜘蛛の巣
		{
			WebSerif();
		}
		else if(_hit.name == "Gimmic_UpGreenBox")//緑の箱
		{
			GreenBoxSerif();
		}
		else if(_hit.name == "Gimmic_UpHouse")//鳥の巣
		{
			HouseSerif();
		}
		else if(_hit.name == "Gimmic_UpTree")//大樹
		{
			TreeSerif();
		}
		else if(_hit.name == "Gimmic_UpBalance")//天秤
		{
			BalanceSerif();
		}
		else if(_hit.name == "Gimmic_UpWaterWorks")//水道
		{
			WaterWorksSerif();
		}
		else if(_hit.name == "Gimmic_UpCakeBox")//光っているケーキ箱
		{
			CakeBoxSerif();
		}
		else if(_hit.name == "Gimmic_UpTeaPot")//紅茶ポット
		{
			TeaPotBoxSerif();
		}
		else if(_hit.name == "Gimmic_UpUnderBox")//下の引き出し
		{
			UnderBoxSerif();
		}
		else if(_hit.name == "Gimmic_UpLeft24Cups" || _hit.name == "Gimmic_UpRight24Cups")//24個のカップ
		{
			ManyCupsSerif();
		}
		else if(_hit.name == "Gimmic_UpRoseTea")//薔薇茶
		{
			RoseTeaSerif();
		}
		else if(_hit.name == "TableCross")//テーブルクロス開閉
		{
			OpenTableCross();
		}
		else if(_hit.name == "SetGlassBall")//ガラス玉をセット
		{
			SetGlassBall(_hit);
		}
		else if(_hit.name.Contains("TenkeyBtn"))
		{
			GetTouchedBtnNo(_hit);
		}
    }
    
    public void ItemUpAction(string _name)
    {
		// Contains matches every glass-ball item (_02, _04, _07), so each one shows the same
		// prompt.
		if(_name.Contains("item_glass_bease_0"))
		{
			GlassBallSerif();
		}
    }
    
    public void UIAction(string _uiAction)
    {
    	// startSerifFlag is checked before ratSerifFlag, so if both were set, the opening line
    	// would win.
    	if(_uiAction == "WordsAdbance" && startSerifFlag)
    	{
    		SetStartSerif();
    	}
    	else if(_uiAction == "WordsAdbance" && ratSerifFlag)
    	{
    		RatConversation();
    	}
    	else if(_uiAction == "WordsClose" && clearFlag)
    	{
    		StageClear();
    	}
    }
    
    private void SetGlassBall(Transform _hit)
    {
        // Each tap places at most one ball: it tries _02, then _04, then _07, and shows the
        // matching glassBasll slot. If no item qualifies, nothing changes.
        if(itemManager.UseItemCheck("item_glass_bease_02", true))
		{
			itemManager.UseItemViewDisable("item_glass_bease_02");
			serifManager.SetText(serifManager.Serif["数字が見えた"]);
			glassBasll[0].renderer.enabled = true;
			setCount ++;
			setGlassBallFlag = true;
		}
		else if(itemManager.UseItemCheck("item_glass_bease_04", true))
		{
			itemManager.UseItemViewDisable("item_glass_bease_04");
			serifManager.SetText(serifManager.Serif["数字が見えた"]);
			glassBasll[1].renderer.enabled = true;
			setCount ++;
			setGlassBallFlag = true;
		}
		else if(itemManager.UseItemCheck("item_glass_bease_07", true))
		{
			itemManager.UseItemViewDisable("item_glass_bease_07");
			serifManager.SetText(serifManager.Serif["数字が見えた"]);
			glassBasll[2].renderer.enabled = true;
			setCount ++;
			setGlassBallFlag = true;
		}
		
		// After the third ball the tapped target is turned off, so further taps never reach this
		// method.
		if(setCount == 3)
		{
			MyException.SetActive(_hit, false);
		}
	}
	
	private void GetTouchedBtnNo(Transform _hit)
	{
		// Substring(9) drops "TenkeyBtn", which is 9 characters, so "TenkeyBtn2" gives 2. A suffix
		// that isn't a number makes int.Parse throw, and a number outside 0 to 2 goes out of range
		// in SetTenkeyNumber.
		int no = int.Parse(_hit.name.Substring(9));
		
		AudioController.Play("TenkeySound");
		SetTenkeyNumber(no);
	}
	
	private void SetTenkeyNumber(int _no)
	{
		// The count increments and then wraps, so 9 becomes 10 and then 0. The sprite name is the
		// digit as text, for example "7".
		touchedCount[_no] ++;
		if(touchedCount[_no] == 10)
		{
			touchedCount[_no] = 0;
		}
		tenkeyNumber[_no].SetSprite(touchedCount[_no].ToString());
		AnswerChecker();
	}
	
	private void AnswerChecker()
	{
		// This check runs after every press, so the match fires the moment the last digit is
		// right; for example, {2,4,6} plus one press on column 2 gives {2,4,7}.
		if(touchedCount.SequenceEqual(answer))
		{
			AudioController.Play("Match");
			Match();
		}
	}
	
	private void Match()
	{
		serifManager.SetText(serifManager.Serif["正解"]);
		// Turning off the colliders stops later presses from changing digits or firing Match
		// again.
		AllTenkeyColliderDisable();
		StartCoroutine("OpenCakeBox");
	}
	
	private void AllTenkeyColliderDisable()
	{
		for(int i = 0; i < tenkeyBtn.Length; i++)
		{
			tenkeyBtn[i].collider.enabled = false;
		}
	}
	
	private IEnumerator OpenCakeBox()
	{
		btnManager.EnableDefence();
		
		yield return new WaitForSeconds(1.2f);
		
		AudioController.Play("ShelfSound");
		// After 1.2 s, the cover and its background are moved to fixed local positions, which
		// shows the box open.
		cakeBoxCover.transform.localPosition = new Vector3(0, 180, 0);
		bgCakeBoxCover.transform.localPosition = new Vector3(0, 570, 1);
		
		serifManager.SetText(serifManager.Serif["正解"]);
		
		yield return new WaitForSeconds(1.2f);
		
		StartClearAnime();
	}
	
	//ステージクリア時のアニメーションを開始
	private void StartClearAnime()
	{
		btnManager.EnableDefence();
		itemManager.EnableItemBoxProtect();
		
		// Button 2 is hidden outright here, while buttons 0 and 1 are hidden below only if they
		// are active.
		btnManager.btn[2].SetActive(false);
		
		clearAnimation.animation.Play("ClearAnimationLight");
		if(btnManager.gimmicUpFlg)
		{
			btnManager.GimmicClose2();
		}
		if(btnManager.words.activeSelf)
		{
			btnManager.words.SetActive(false);
		}
		for(int i = 0; i < 2; i++)
		{
			if(btnManager.btn[i].activeSelf)
			{
				btnManager.btn[i].SetActive(false);
			}
		}
		
		StartCoroutine("ChangeSpirte");
	}
	
	private IEnumerator ChangeSpirte()
	{
		yield return new WaitForSeconds(1.5f);
		
		// Moves from the current room to room 5; the hide loop runs again after the move so
		// buttons 0 and 1 end up hidden.
		btnManager.TapMoveRoom(btnManager.stateNo, 5);
		
		for(int i = 0; i < 2; i++)
		{
			if(btnManager.btn[i].activeSelf)
			{
				btnManager.btn[i].SetActive(false);
			}
		}
		
		// changeSpriteObjects and spriteName are paired by index, so spriteName needs at least as
		// many entries.
		for(int i = 0; i < changeSpriteObjects.Length; i++)
		{
			changeSpriteObjects[i].SetSprite(spriteName[i]);
		}
	}
	
	public void EndedClearAnime()
	{
		btnManager.DisableDefece();
		serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["色が戻った"]);
		
		// Set after the text, so the next WordsClose event calls StageClear.
		clearFlag = true;
	}
	
	private void CurtainSwitch()
	{
		// On the first tap curtain[0] is disabled and curtain[1] enabled; the next tap swaps them
		// back.
		if(curtainSwitch)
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
	
	private void WallClosetSwitch()
	{
		// The first tap sets sprite _01, and each later tap switches between _01 and _02.
		if(wallClosetSwitch)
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

	//テーブルクロス開閉
	private void OpenTableCross()
	{
		// The first tap hides the tablecloth and the pipe together; the next tap shows both again.
		if(openTableCrossSwitch)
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
    
    //キャラクタのセリフ
    private void SetCharactorsSerif(Transform _hit)
    {
    	// Substring(10) drops "Charactor_", which is 10 characters, so "Charactor_Rat" gives
    	// "Rat". This assumes the prefix is at the start of the name.
    	string name = _hit.name.Substring(10);
    	
    	if(name == "Rat")
    	{
    		RatConversation();
    	}
    }
    
    private void RatConversation()
    {
		// The key is built from the step number, from "眠り鼠会話0" to "眠り鼠会話4". The text is set before
		// the branches, so every step, including the last, shows its line.
		serifManager.SetText(serifManager.Serif["眠り鼠会話" + ratSerifCount]);
		// Step 0 opens the two-character window, shows the advance button and sets the flag. Steps
		// 1 and 2 only show text. Step 3 grants items 0 to glassBasll.Length-1 and hides btn[4].
		// Step 4 ends the dialogue.
		if(ratSerifCount == 0)
		{
			serifManager.EnableSerif( "pear", "left", "rat", string.Empty);
			serifManager.RightCharaSpeak("rat", string.Empty);
			
			serifManager.EnabledAdbanceBtn();
			ratSerifFlag = true;
		}
		else if(ratSerifCount == 3)
		{
			for(int i = 0; i < glassBasll.Length; i++)
			{
				itemManager.ItemGet(i);
			}
			btnManager.GimmicItemAction("item_glass_bease_02");
			btnManager.btn[4].SetActive(false);
		}
		else if(ratSerifCount == 4)
		{
			serifManager.DisabledAdbanceBtn();
			rat.SetActive(false);
			ratSerifFlag = false;
			// Returns without incrementing, so the count stays at 4. With the rat inactive and the
			// flag cleared, WordsAdbance no longer reaches this method.
			return;
		}
		
		ratSerifCount ++;
	}
	
	public void GetReturnGimmicActionName(string _name)
	{
	}
	
	//プロンプトセリフ
	private void ClockUpSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["古い時計"]);
	}
	
	private void BookUpSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["本"]);
	}

	private void WallClosetSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["壁棚"]);
	}
	
	private void BrownShelfSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["茶色棚"]);
	}
	
	private void CandleSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["ロウソク"]);
	}
	
	private void BoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["箱"]);
	}

	private void PostSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["郵便箱"]);
	}
	
	private void FlowerSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["花畑"]);
	}
	
	private void WebSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["蜘蛛の巣"]);
	}
	
	private void HouseSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["鳥の巣"]);
	}
	
	private void TreeSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["模様が見える"]);
	}
	
	private void GreenBoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["緑の箱"]);
	}
	
	private void BalanceSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["天秤"]);
	}
	
	private void WaterWorksSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["水道"]);
	}
	
	private void CakeBoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["光るケーキ箱"]);
	}
	
	private void TeaPotBoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["ティーポット"]);
	}
	
	private void UnderBoxSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["下の引出し"]);
	}
	
	private void ManyCupsSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["24個カップ"]);
	}
	
	private void PipeSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["パイプ"]);
	}
	
	
	private void GlassBallSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif["ガラス玉"]);
	}
	
	private void RoseTeaSerif()
	{
		// Once any ball is placed, the rose tea shows the same "数字が見えた" line as placement does.
		if(setGlassBallFlag)
		{
			serifManager.EnableUpSerif();
			serifManager.SetText( serifManager.Serif["数字が見えた"]);
		}
		else
		{
			serifManager.EnableUpSerif();
			serifManager.SetText( serifManager.Serif["薔薇茶"]);
		}
	}
}
