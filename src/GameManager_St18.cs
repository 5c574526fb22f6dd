using UnityEngine;
using System.Collections;

public class GameManager_St18 : MonoBehaviour
{
	/// <summary>
	/// Found by GameObject name in Start, so they are null until Start has run.
	/// </summary>
	private FlagManager flagManager;
	private BtnManager btnManager;
	private SerifManager serifManager;
	private ItemManager itemManager;
	private UIManager uiManager;
	private StageManager stageManager;

	public int startRoomNo;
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
	public GameObject tenkey;
	public tk2dSprite[] tenkeyNumber;
	public GameObject[] tenkeyBtn;
	public tk2dSprite[] crown;

	public tk2dSprite bgRoom6;
	public tk2dSprite bgForest6;
	public GameObject multiply;
	public GameObject clearAnimation;

	/// <summary>
	/// Tap count for each of the four tenkey buttons, always kept in the range 0 to 3; it also
	/// chooses the mark sprite shown on that button.
	/// </summary>
	private int[] touchCount = new int[ 4 ];
	/// <summary>
	/// Target value for each button. Button 0 must be tapped three times, button 1 once, button 2
	/// twice and button 3 three times.
	/// </summary>
	private int[] answer = new int[ 4 ]{ 3, 1, 2, 3 };
	private bool startSerifFlag;
	private int startSerifCount;
	/// <summary>
	/// Number of buttons whose count equals the answer. It is set back to zero after every failed
	/// check, so each check counts from zero.
	/// </summary>
	private int matchCount;
	private bool clearFlag;

	/// <summary>
	/// The three toggles start false, so the first tap on each object gives the "else" branch of
	/// its switch method.
	/// </summary>
	private bool curtainSwitch;
	private bool wallClosetSwitch;
	private bool openTableCrossSwitch;
	
	/// <summary>
	/// Awake runs before any Start in the scene, so every listed object is active by the time the
	/// other startup code runs.
	/// </summary>
	private void Awake()
	{
		for( int i = 0 ; i < inActivs.Length ; i++ )
		{
			if( !inActivs[ i ].activeSelf )
			{
				inActivs[ i ].SetActive( true );
			}
		}	
	}
	
	
	private void Start()
	{
		// GameObject.Find returns null when no active object has the name, and GetComponent on
		// that would throw, so every manager must be present and active in the scene.
		flagManager = GameObject.Find( "FlagManager" ).GetComponent< FlagManager >();
		btnManager = GameObject.Find( "BtnManager" ).GetComponent< BtnManager >();
		serifManager = GameObject.Find( "SerifManager" ).GetComponent< SerifManager >();
		itemManager = GameObject.Find( "ItemManager" ).GetComponent< ItemManager >();
		uiManager = GameObject.Find( "UIManager" ).GetComponent< UIManager >();
		stageManager = GameObject.Find( "StageManager" ).GetComponent< StageManager >();
		// Started by name, so the string must match the coroutine method exactly.
		StartCoroutine( "StageStart" );
	}
	
	
	private IEnumerator StageStart()
	{
		// Moves to the first room 0.1 s after Start, then shows the opening line one second after
		// that.
		yield return new WaitForSeconds( 0.1f );
		StartRoomSet();
		yield return new WaitForSeconds( 1.0f );
		SetStartSerif();
	}
	
	
	private void StartRoomSet()
	{
		btnManager.TapMoveRoom( 0, startRoomNo );
	}
	
	
	private void SetStartSerif()
	{
		// Lifts the input block so the player can move on from the opening line.
		btnManager.DisableDefece();
		serifManager.EnableSerif( "solo", "left", string.Empty, string.Empty );
		serifManager.SetText( serifManager.Serif[ "次はどこ？" ] );
	}
	
	
	/// <summary>
	/// Runs after the final line is closed. It shows the clear button and hides the words window
	/// and every entry of btnManager.btn.
	/// </summary>
	public void StageClear()
	{
		btnManager.EnableClearBtn();
		if( btnManager.words.activeSelf )
		{
			btnManager.words.SetActive( false );
		}
		for( int i = 0 ; i < btnManager.btn.Length; i++ )
		{
			if( btnManager.btn[ i ].activeSelf )
			{
				btnManager.btn[ i ].SetActive( false );
			}
		}
	}

	
	/// <summary>
	/// Checks the tapped object's name in order and handles only the first match. The Contains
	/// tests match any name that holds the text, so a name with "Curtain" or "TenkeyBtn" anywhere
	/// in it takes that branch.
	/// </summary>
	public void Action( Transform _hit )
	{
		string name = _hit.name;
		/*キャラクターをタッチ********************************************************/
		if( _hit.name.Contains( "Charactor_" ) )
		{
			SetCharactorsSerif( _hit );
			return;
		}

		if( _hit.name == "Gimmic_UpClock" )
		{
			ClockUpSerif();
			return;
		}

		if( _hit.name == "Gimmic_UpBook" )
		{
			BookUpSerif();
			return;
		}

		if( _hit.name == "Gimmic_UpWallCloset" )
		{
			WallClosetSerif();
			return;
		}

		if( _hit.name == "Gimmic_UpBlownShelf" )
		{
			BrownShelfSerif();
			return;
		}

		if( _hit.name == "Gimmic_UpCandle" )
		{
			CandleSerif();
			return;
		}

		if( _hit.name == "Gimmic_UpBox" )
		{
			BoxSerif();
			return;
		}

		if( _hit.name.Contains( "Curtain" ) )
		{
			CurtainSwitch();
			return;
		}
		
		if( _hit.name == "BigWallCloset" )
		{
			WallClosetSwitch();
			return;
		}
		
		if( _hit.name == "Gimmic_UpPost" )
		{
			PostSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpFlower" )
		{
			FlowerSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpWeb" )
		{
			WebSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpGreenBox" )
		{
			GreenBoxSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpHouse" )
		{
			HouseSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpTree" )
		{
			TreeSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpBalance" )
		{
			BalanceSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpWaterWorks" )
		{
			WaterWorksSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpCakeBox" )
		{
			CakeBoxSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpTeaPot" )
		{
			TeaPotBoxSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpUnderBox" )
		{
			UnderBoxSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpLeft24Cups" )
		{
			ManyCupsSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpRight24Cups" )
		{
			ManyCupsSerif();
			return;
		}
		
		if( _hit.name == "TableCross" )
		{
			OpenTableCross();
			return;
		}

		if( _hit.name == "Gimmic_UpSignBoard" )
		{
			SingBoardSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpRoseGarden" )
		{
			RoseGardenSerif();
			return;
		}
		
		if( _hit.name.Contains( "Gimmic_UpTrumpArmy" ) )
		{
			TrumpArmySerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpStaindGlassBtns" )
		{
			StaindGlassSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpStaindDoor" )
		{
			StaindGlassDoorSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpQueen" )
		{
			QueenSerif();
			return;
		}
		
		if( _hit.name == "Gimmic_UpCrown" )
		{
			CrownSerif();
			return;
		}
		
		if( _hit.name.Contains( "TenkeyBtn" ) )
		{
			GetTouchedNo( _hit );
			return;
		}
	}
	
	
	public void ItemUpAction( string _name )
	{
	}
	
	
	/// <summary>
	/// clearFlag is set only in EndedClearAnime, so closing the words window finishes the stage
	/// only once the clear message has been shown.
	/// </summary>
	public void UIAction( string _uiAction )
	{
		if( _uiAction == "WordsAdbance" && startSerifFlag )
		{
			SetStartSerif();
		}
		else if( _uiAction == "WordsClose" && clearFlag )
		{
			StageClear();
		}
	}
	

	private void GetTouchedNo( Transform _hit )
	{
		// "TenkeyBtn" is nine characters long, so "TenkeyBtn2" gives 2. The suffix must be 0 to 3,
		// because it indexes both touchCount and tenkeyNumber.
		int no = int.Parse( _hit.name.Substring( 9 ) );
		AudioController.Play( "TenkeySound" );
		touchCount[ no ]++;
		// Counts go 0, 1, 2, 3 and then back to 0, so a fourth tap sets the button to zero again.
		if( touchCount[ no ] == 4 )
		{
			touchCount[ no ] = 0;
		}
		tenkeyNumber[ no ].SetSprite( "mark_" + touchCount[ no ] );
		AnswerChecker();
	}
	
	
	/// <summary>
	/// Runs after every tap. With touchCount {3,1,2,0} three entries match, the total is 3 and
	/// UnMatch sets it back to 0. Only {3,1,2,3} reaches 4.
	/// </summary>
	private void AnswerChecker()
	{
		for( int i = 0 ; i < touchCount.Length ; i++ )
		{
			if( touchCount[ i ] == answer[ i ] )
			{
				matchCount++;
			}
		}
		if( matchCount == 4 )
		{
			AudioController.Play( "Match" );
			Match();
		}
		else
		{
			UnMatch();
		}
	}
	
	
	private void Match()
	{
		// Turns off every tenkey collider so that no more taps can change the counts once the code
		// is solved.
		AllTenkeyBtnColliderDisable();
		StartCoroutine( "OpenCrown" );
	}
	
	
	private void UnMatch()
	{
		matchCount = 0;
	}
	
			
	private void AllTenkeyBtnColliderDisable()
	{
		for( int i = 0 ; i < tenkeyBtn.Length ; i++ )
		{
			tenkeyBtn[ i ].collider.enabled = false;
		}
	}
	
	
	/// <summary>
	/// Blocks buttons and the item box, shows the success line, hides the tenkey after 0.8 s, swaps
	/// every crown sprite, and then starts the clear animation 1.2 s later.
	/// </summary>
	private IEnumerator OpenCrown()
	{
		btnManager.EnableDefence();
		itemManager.EnableItemBoxProtect();
		serifManager.SetText( serifManager.Serif[ "正解" ] );
		yield return new WaitForSeconds( 0.8f );
		tenkey.SetActive( false );
		for( int i = 0; i < crown.Length; i++ )
		{
			crown[ i ].SetSprite( "up_crown_02_gray" );
		}
		yield return new WaitForSeconds( 1.2f );
		StartClearAnime();
	}
	
	
	private void StartClearAnime()
	{
		btnManager.EnableDefence();
		itemManager.EnableItemBoxProtect();
		// Hides button 2 here. The loop below hides buttons 0 and 1 if they are showing.
		btnManager.btn[ 2 ].SetActive( false );
		clearAnimation.animation.Play( "ClearAnimationLight" );
		// Closes any open close-up view before the animation plays.
		if( btnManager.gimmicUpFlg )
		{
			btnManager.GimmicClose2();
		}
		if( btnManager.words.activeSelf )
		{
			btnManager.words.SetActive( false );
		}
		for( int i = 0 ; i < 2 ; i++ )
		{
			if( btnManager.btn[ i ].activeSelf )
			{
				btnManager.btn[ i ].SetActive( false );
			}
		}
		// Started by name, so the string must match the ChangeSpirte method exactly.
		StartCoroutine( "ChangeSpirte" );
	}
	
	
	private IEnumerator ChangeSpirte()
	{
		yield return new WaitForSeconds( 1.5f );
		// After 1.5 s, moves from the current room to room 6. It then hides buttons 0 and 1 again,
		// because they are checked after the move as well.
		btnManager.TapMoveRoom( btnManager.stateNo, 6 );
		for( int i = 0; i < 2; i++ )
		{
			if( btnManager.btn[ i ].activeSelf )
			{
				btnManager.btn[ i ].SetActive( false );
			}
		}
		// Both room 6 backgrounds get the same tint, and the multiply overlay's renderer is
		// switched on.
		bgRoom6.color = new Color( 0.54901963f, 0.8235294f, 0.44313726f );
		bgForest6.color = new Color( 0.54901963f, 0.8235294f, 0.44313726f );
		multiply.renderer.enabled = true;
	}
	
	
	/// <summary>
	/// Public and not called in this class. It lifts the input block, shows the clear line and sets
	/// clearFlag, so the next WordsClose in UIAction calls StageClear.
	/// </summary>
	public void EndedClearAnime()
	{		
		btnManager.DisableDefece();
		serifManager.EnableSerif( "solo", "left", string.Empty, string.Empty );
		serifManager.SetText( serifManager.Serif[ "色が戻った" ] );
		clearFlag = true;
	}
	
	
	/// <summary>
	/// Shows one of the two curtain objects at a time. The first tap hides curtain[0] and shows
	/// curtain[1], and the second tap reverses that.
	/// </summary>
	private void CurtainSwitch()
	{
		if( curtainSwitch )
		{
			MyException.Enable( curtain[ 0 ] );
			MyException.Disable( curtain[ 1 ] );
			curtainSwitch = false;
		}
		else
		{
			MyException.Disable( curtain[ 0 ] );
			MyException.Enable( curtain[ 1 ] );
			curtainSwitch = true;
		}
	}
		
	
	/// <summary>
	/// The first tap sets sprite _01 and the next sets _02, and the taps keep alternating from
	/// there.
	/// </summary>
	private void WallClosetSwitch()
	{
		if( wallClosetSwitch )
		{
			wallCloset.SetSprite( "up_kabe_todana_02" );
			wallClosetSwitch = false;
		}
		else
		{
			wallCloset.SetSprite( "up_kabe_todana_01" );
			wallClosetSwitch = true;
		}
	}
	
	
	/// <summary>
	/// The table cloth and the pipe under it are always shown or hidden together. The first tap
	/// hides both.
	/// </summary>
	private void OpenTableCross()
	{
		if( openTableCrossSwitch )
		{
			MyException.Enable( openTableCross );
			MyException.Enable( underPipe );
			openTableCrossSwitch = false;
		}
		else
		{
			MyException.Disable( openTableCross );
			MyException.Disable( underPipe );
			openTableCrossSwitch = true;
		}
	}
	
	
	private void SetCharactorsSerif( Transform _hit )
	{
		string name = _hit.name.Substring( 10 );
	}
	
	
	/// <summary>
	/// Reopens the queen's dialogue when "UpQueen" is passed and ignores every other name.
	/// </summary>
	public void GetReturnGimmicActionName( string _name )
	{
		if( _name == "UpQueen" )
		{
			QueenSerif();
		}
	}

	
	private void ClockUpSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "古い時計" ] );
	}
	
	
	private void BookUpSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "本" ] );
	}
	
	
	private void WallClosetSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "壁棚" ] );
	}
	
	
	private void BrownShelfSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "茶色棚" ] );
	}
	
	
	private void CandleSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "ロウソク" ] );
	}
	
	
	private void BoxSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "箱" ] );
	}
	
	
	private void PostSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "郵便箱" ] );
	}
	
	
	private void FlowerSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "花畑" ] );
	}
	
	
	private void WebSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "蜘蛛の巣" ] );
	}
	
	
	private void HouseSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "鳥の巣" ] );
	}
	
	
	private void TreeSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "模様が見える" ] );
	}
	
	
	private void GreenBoxSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "緑の箱" ] );
	}
	

	private void BalanceSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "天秤" ] );
	}
	
	
	private void WaterWorksSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "水道" ] );
	}
	
	
	private void CakeBoxSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "ケーキ箱" ] );
	}
	
	
	private void TeaPotBoxSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "ティーポット" ] );
	}
	
	
	private void UnderBoxSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "下の引出し" ] );
	}
	
	
	private void ManyCupsSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "24個カップ" ] );
	}
	
	
	private void PipeSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "パイプ" ] );
	}
	
	
	private void SingBoardSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "看板" ] );
	}
	
	
	private void RoseGardenSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "薔薇園" ] );
	}
	
	
	private void TrumpArmySerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "トランプ兵" ] );
	}
	
	
	private void StaindGlassSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "ステンドグラス" ] );
	}
	
	
	private void StaindGlassDoorSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "グラス下扉" ] );
	}
	
	
	/// <summary>
	/// Unlike the close-up lines, it opens the two-speaker window on the right with the queen's
	/// image.
	/// </summary>
	private void QueenSerif(){
		serifManager.EnableSerif( "pear", "right", "queen_gray", "qween" );
		serifManager.SetText( serifManager.Serif[ "女王" ] );
	}
	
	
	private void CrownSerif(){
		serifManager.EnableUpSerif();
		serifManager.SetText( serifManager.Serif[ "光る王冠" ] );
	}
}
