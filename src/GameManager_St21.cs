/*
 * Runs one puzzle stage. On load it moves to the start room and plays an opening dialogue. After
 * that, every object tap, item close-up and dialogue button goes to a handler that shows lines
 * from SerifManager, swaps scenery or hands out items. The puzzles chain through shared fields:
 * talking to the trump soldier gives the ladder, the ladder reaches the yellow jewel, the knife
 * opens the apple for the blue jewel, and five correct lid turns reveal the red jewel. Setting all
 * four jewels opens the door and starts the clear animation; EndedClearAnime then sets clearFlag
 * so closing the dialogue calls StageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager_St21 : MonoBehaviour
{
		//各マネージャー取得変数
		private FlagManager flagManager;
		/// <summary>
		/// Filled by Start through GameObject.Find, so none of the handlers below can run safely
		/// before Start has completed.
		/// </summary>
		private BtnManager btnManager;
		private SerifManager serifManager;
		private ItemManager itemManager;
		private UIManager uiManager;
		private StageManager stageManager;

		//--------------------------------------------------
		//開始室設定
		//--------------------------------------------------
		public int startRoomNo;

		//--------------------------------------------------
		//OBJ変数
		//--------------------------------------------------
		//非表示オブジェクト
		public GameObject[] inActivs;
		//ギミックOBJ（カーテン・戸棚・カバー・十字架テーブルの差し替え用）
		public GameObject particl;
		public GameObject[] curtain;
		public tk2dSprite wallCloset;
		public tk2dSprite blownShelf;
		public tk2dSprite[] postCover;
		public GameObject greenOpenBox;
		public tk2dSprite box;
		public GameObject openTableCross;
		public GameObject underPipe;
		public GameObject setladder;
		public GameObject bgApple;
		public tk2dSprite potCover;
		public GameObject bgPotCover;
		public GameObject[] potCollider;
		public GameObject redDia;
		public GameObject[] setDia;
		public tk2dSprite door;
		public GameObject clearAnimation;

		//--------------------------------------------------
		//会話系フラグ・カウント変数
		//--------------------------------------------------
		private bool startSerifFlag;
		/// <summary>
		/// Step of the opening dialogue; it selects the text key and the setup done at steps 0, 2
		/// and 4.
		/// </summary>
		private int startSerifCount;

		//穴隠しポット用変数
		private int tapCount;
		/// <summary>
		/// Current lid sprite index, kept in the range 0 to 3 by wrapping in RotateCover.
		/// </summary>
		private int capNo;
		/// <summary>
		/// Consecutive correct lid taps; reaching 5 solves the pot.
		/// </summary>
		private int matchCount;
		/// <summary>
		/// Jewels placed in the door slots; the door opens when this equals 4.
		/// </summary>
		private int setDiaCount;
		/// <summary>
		/// Set by EndedClearAnime so that a later WordsClose press from UIAction calls StageClear.
		/// </summary>
		private bool clearFlag;
		/// <summary>
		/// Each of these switches starts false, so the first tap on its object takes the else
		/// branch of its toggle method.
		/// </summary>
		private bool curtainSwitch;
		private bool wallClosetSwitch;
		private bool openTableCrossSwitch;
		/// <summary>
		/// Once set, taps on the painting soldier show a single fixed line instead of replaying the
		/// ladder conversation.
		/// </summary>
		private bool getladderFlag;
		/// <summary>
		/// Holds one "left" or "right" per tap and is compared index by index with answer, which
		/// has the same length of 5.
		/// </summary>
		private string[] playerAnswer = new string[5];
		private string[] answer = new string[] {"left", "right", "left", "left", "right"};		//答え蛇口 玉 蛇口 蛇口 玉
		private bool penkiSerifFlag;
		/// <summary>
		/// Step of the soldier conversation that hands over the ladder.
		/// </summary>
		private int penkiSerifCount;

		/// <summary>
		/// Awake runs before Start, so these objects are already active when the managers are
		/// looked up and the stage coroutine begins.
		/// </summary>
		void Awake ()
		{
				//Inactiveにしているオブジェクトを起動させる。（スクリプト使用するため）
				for (int i = 0; i < inActivs.Length; i++) {
						if (!inActivs [i].activeSelf) {
								inActivs [i].SetActive (true);
						}
				}
		}

		// Use this for initialization
		void Start ()
		{
				flagManager = GameObject.Find ("FlagManager").GetComponent<FlagManager> ();
				btnManager = GameObject.Find ("BtnManager").GetComponent<BtnManager> ();
				serifManager = GameObject.Find ("SerifManager").GetComponent<SerifManager> ();
				itemManager = GameObject.Find ("ItemManager").GetComponent<ItemManager> ();
				uiManager = GameObject.Find ("UIManager").GetComponent<UIManager> ();
				stageManager = GameObject.Find ("StageManager").GetComponent<StageManager> ();

				// Started by its string name; the coroutine waits before touching the room or the
				// dialogue.
				StartCoroutine ("StageStart");
		}

		//--------------------------------------------------
		//ステージ開始処理系
		//--------------------------------------------------
		IEnumerator StageStart ()
		{
				// A short wait before moving to the start room, then a one second wait before the
				// first line of dialogue.
				yield return new WaitForSeconds (0.1f);

				StartRoomSet ();
				yield return new WaitForSeconds (1.0f);
				SetStartSerif ();
		}

		//スタート地点設定
		void StartRoomSet ()
		{
				// Moves from room 0 to the room set in the inspector.
				btnManager.TapMoveRoom (0, startRoomNo);
		}

		//開始時の処理
		void SetStartSerif ()
		{
				// Advanced step by step: UIAction calls this again on each WordsAdbance press
				// while startSerifFlag is set. The text key is built from the count, so steps 0 to
				// 4 show five lines in order.
				btnManager.DisableDefece ();
				serifManager.SetText (serifManager.Serif ["開始Serif" + startSerifCount]);
				if (startSerifCount == 0) {
						// Step 0 opens the two-character layout and the advance button, and raises
						// startSerifFlag so advance presses come back here.
						serifManager.EnableSerif ("pear", "right", "queen", "qween");
						serifManager.EnabledAdbanceBtn ();
						startSerifFlag = true;
				} else if (startSerifCount == 2) {
						serifManager.LeftCharaSpeak ();
				} else if (startSerifCount == 4) {
						// Step 4 closes the sequence and returns before the increment, so
						// startSerifCount stays at 4.
						serifManager.DisabledAdbanceBtn ();
						startSerifFlag = false;
						return;
				}

				startSerifCount++;
		}

		//ステージクリア
		public void StageClear ()
		{
				// Shows the clear button and hides the dialogue object and every button in
				// btnManager.btn that is still active.
				btnManager.EnableClearBtn ();
				if (btnManager.words.activeSelf) {
						btnManager.words.SetActive (false);
				}
				for (int i = 0; i < btnManager.btn.Length; i++) {
						if (btnManager.btn [i].activeSelf) {
								btnManager.btn [i].SetActive (false);
						}
				}
		}

		//オブジェクトアクション
		public void Action (Transform _hit)
		{
				// Tested in order, first match wins. Most branches need an exact name, but the
				// Charactor_, Curtain, Gimmic_UpTrumpArmy, PotCollider and SetJewel branches only
				// need the name to contain that text, so they catch whole families of objects.
				string name = _hit.name;
				if (_hit.name.Contains ("Charactor_")) {
						SetCharactorsSerif (_hit);
				} else if (_hit.name == "Gimmic_UpClock") {
						ClockUpSerif ();
				} else if (_hit.name == "Gimmic_UpBook") {
						BookUpSerif ();
				} else if (_hit.name == "Gimmic_UpWallCloset") {
						WallClosetSerif ();
				} else if (_hit.name == "Gimmic_UpBlownShelf") {
						BrownShelfSerif ();
				} else if (_hit.name == "Gimmic_UpCandle") {
						CandleSerif ();
				} else if (_hit.name == "Gimmic_UpBox") {
						BoxSerif ();
				} else if (_hit.name.Contains ("Curtain")) {
						CurtainSwitch ();
				} else if (_hit.name == "BigWallCloset") {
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
						// Both cup stacks share the same line of dialogue.
						ManyCupsSerif ();
				} else if (_hit.name == "Gimmic_UpRight24Cups") {
						ManyCupsSerif ();
				} else if (_hit.name == "TableCross") {
						OpenTableCross ();
				} else if (_hit.name == "Gimmic_UpSignBoard") {
						SingBoardSerif ();
				} else if (_hit.name == "Gimmic_UpRoseGarden") {
						RoseGardenSerif ();
				} else if (_hit.name.Contains ("Gimmic_UpTrumpArmy")) {
						TrumpArmySerif ();
				} else if (_hit.name == "Gimmic_UpStaindGlassBtns") {
						StaindGlassSerif ();
				} else if (_hit.name == "Gimmic_UpStaindDoor") {
						StaindGlassDoorSerif ();
				} else if (_hit.name == "Gimmic_UpQueen") {
						QueenSerif ();
				} else if (_hit.name == "Gimmic_UpPot") {
						PotSerif ();
				} else if (_hit.name == "Gimmic_UpApple") {
						AppleSerif ();
				} else if (_hit.name == "Gimmic_UpHintFlower") {
						HintFlowerSerif ();
				} else if (_hit.name == "Item4") {
						GetKnife (_hit);
				} else if (_hit.name == "Item1") {
						GetPurpleDia ();
				} else if (_hit.name == "GetItem3") {
						GetYellowDia (_hit);
				} else if (_hit.name == "Apple") {
						GetBlueDia (_hit);
				} else if (_hit.name == "Item2") {
						GetRedDia (_hit);
				} else if (_hit.name.Contains ("PotCollider")) {
						RotateCover (_hit);
				} else if (_hit.name.Contains ("SetJewel")) {
						DiaSetter (_hit);
				}
		}

		//アイテムUP時のアクション
		public void ItemUpAction (string _name)
		{
				// Runs when an item is shown in close-up; each item name maps to its description
				// line.
				if (_name == "Item_jewel_01") {
						BlueDiaSerif ();
				} else if (_name == "Item_jewel_02") {
						PurpleDiaSerif ();
				} else if (_name == "Item_jewel_03") {
						RedDiaSerif ();
				} else if (_name == "Item_jewel_04") {
						YellowDiaSerif ();
				} else if (_name == "ladder") {
						LadderSerif ();
				} else if (_name == "cakeknife") {
						KnifeSerif ();
				}
		}

		//ボタンアクション
		public void UIAction (string _uiAction)
		{
				// startSerifFlag is checked before penkiSerifFlag, so the opening dialogue takes
				// the advance button whenever both are raised.
				if (_uiAction == "WordsAdbance" && startSerifFlag) {
						SetStartSerif ();
				} else if (_uiAction == "WordsAdbance" && penkiSerifFlag) {
						PenkiTrumpConversation ();
				} else if (_uiAction == "WordsClose" && clearFlag) {
						StageClear ();
				}
		}

		//--------------THINGS--------------
		//アイテム入手系
		void GetKnife (Transform _hit)
		{
				// The knife needs no condition and is handed out on the first tap.
				btnManager.GimmicItemAction ("cakeknife");
				KnifeSerif ();
		}

		//宝石取得
		void GetPurpleDia ()
		{
				btnManager.GimmicItemAction ("Item_jewel_02");
				PurpleDiaSerif ();
				serifManager.SetText ("紫色の宝石を見つけたわ！");
		}

		void GetYellowDia (Transform _hit)
		{
				// Only when the ladder check passes: the jewel object is hidden, the ladder is
				// used up, item 3 is granted and the ladder sprite appears in the scene. Otherwise
				// a single-character line is shown.
				if (itemManager.UseItemCheck ("ladder", true)) {
						MyException.SetActive (_hit, false);
						itemManager.UseItemViewDisable ("ladder");
						itemManager.ItemGet (3);
						btnManager.GimmicItemAction ("Item_jewel_04");
						setladder.renderer.enabled = true;
						YellowDiaSerif ();
						serifManager.SetText ("黄色の宝石が取れたわ！");
				} else {
						serifManager.EnableSerif ("solo", "left", string.Empty, string.Empty);
						serifManager.SetText (serifManager.Serif ["高くて取れない"]);
				}
		}

		void GetBlueDia (Transform _hit)
		{
				// Without the knife nothing happens at all, not even a line of dialogue.
				if (itemManager.UseItemCheck ("cakeknife", true)) {
						//宝石入手後、リンゴ回避
						itemManager.UseItemViewDisable ("cakeknife");
						// Hiding the background apple stops the apple from being tapped again
						// after the jewel is taken.
						bgApple.SetActive (false);
						itemManager.ItemGet (0);
						btnManager.GimmicItemAction ("Item_jewel_01");
						BlueDiaSerif ();
						serifManager.SetText ("りんごの中から\n青い宝石が出てきたわ！");
				}
		}

		/// <summary>
		/// No condition: the jewel object is hidden as soon as it is taken.
		/// </summary>
		void GetRedDia (Transform _hit)
		{
				MyException.SetActive (_hit, false);
				btnManager.GimmicItemAction ("Item_jewel_03");
				RedDiaSerif ();
				serifManager.SetText ("ティーポットの中に\n赤い宝石が入っていたわ！");
		}

		//----カバー回転処理
		void RotateCover (Transform _hit)
		{
				// "PotCollider" is 11 characters long, so this keeps the suffix after it, expected
				// to be "Left" or "Right".
				string side = _hit.name.Substring (11);
				if (side == "Left") {
						// Wraps through 0 to 3. Example: capNo 0 with a Left tap becomes -1, is
						// reset to 3, and the sprite "teapot_lid3" is shown. Right from 3 becomes
						// 4 and wraps to 0.
						capNo--;
						if (capNo <= -1) {
								capNo = 3;
						}
						potCover.SetSprite ("teapot_lid" + capNo);
						playerAnswer [tapCount] = "left";
						tapCount++;
				} else if (side == "Right") {
						capNo++;
						if (capNo >= 4) {

								capNo = 0;
						}
						potCover.SetSprite ("teapot_lid" + capNo);
						playerAnswer [tapCount] = "right";
						tapCount++;
				}
				// Runs after every tap, including a name whose suffix is neither Left nor Right;
				// in that case tapCount is not advanced.
				AnswerChecker ();
		}

		void AnswerChecker ()
		{
				// Checks only the newest tap against the answer at the same position. A wrong tap
				// resets the whole attempt and is not kept as a new first tap. Example: left,
				// right, right fails on the third tap, and the next tap is compared with answer[0]
				// again.
				if (playerAnswer [tapCount - 1] == answer [tapCount - 1]) {
						matchCount++;
				} else {
						UnMatch ();
				}
				if (matchCount == 5) {
						AudioController.Play ("Match");
						Match ();
				}
		}

		void Match ()
		{
				// Turning off the lid tap objects ends the puzzle, so tapCount cannot grow past
				// the five answer slots.
				for (int i = 0; i < potCollider.Length; i++) {
						potCollider [i].SetActive (false);
				}
				serifManager.SetText (serifManager.Serif ["正解"]);
				MyException.SetActive (potCover, false);
				bgPotCover.SetActive (false);
				// Reveals the red jewel object, which GetRedDia hands out when it is tapped.
				redDia.SetActive (true);
		}

		void UnMatch ()
		{
				// Clears the count, the write index and all recorded taps so the next tap starts
				// again at position 0.
				matchCount = 0;
				tapCount = 0;
				for (int i = 0; i < playerAnswer.Length; i++) {
						playerAnswer [i] = string.Empty;
				}

		}

		//穴はめ込み------------
		void DiaSetter (Transform _hit)
		{
				// "SetJewel" is 8 characters long, so the slot number follows it. Slots 0 to 3
				// take the blue, purple, red and yellow jewels in that order.
				int no = int.Parse (_hit.name.Substring (8));
				if (no == 0) {
						// The sound plays on any slot tap, even when the matching jewel is not
						// held and nothing is placed.
						AudioController.Play ("ShelfSound");
						SetBlueDia (_hit);
				} else if (no == 1) {
						AudioController.Play ("ShelfSound");
						SetPurpleDia (_hit);
				} else if (no == 2) {
						AudioController.Play ("ShelfSound");
						SetRedDia (_hit);
				} else if (no == 3) {
						AudioController.Play ("ShelfSound");
						SetYellowDia (_hit);
				}
				// Checked after every slot tap, so the door opens on the tap that places the
				// fourth jewel.
				DiaSetCounter ();
		}

		void SetBlueDia (Transform _hit)
		{
				// Each setter shows the slot's jewel, uses up the item and counts it, but only
				// when the check for that jewel passes.
				if (itemManager.UseItemCheck ("Item_jewel_01", true)) {
						_hit.renderer.enabled = true;
						itemManager.UseItemViewDisable ("Item_jewel_01");
						setDiaCount++;
				}
		}

		void SetPurpleDia (Transform _hit)
		{
				if (itemManager.UseItemCheck ("Item_jewel_02", true)) {
						_hit.renderer.enabled = true;
						itemManager.UseItemViewDisable ("Item_jewel_02");
						setDiaCount++;
				}
		}

		void SetRedDia (Transform _hit)
		{
				if (itemManager.UseItemCheck ("Item_jewel_03", true)) {
						_hit.renderer.enabled = true;
						itemManager.UseItemViewDisable ("Item_jewel_03");
						setDiaCount++;
				}
		}

		void SetYellowDia (Transform _hit)
		{
				if (itemManager.UseItemCheck ("Item_jewel_04", true)) {
						_hit.renderer.enabled = true;
						itemManager.UseItemViewDisable ("Item_jewel_04");
						setDiaCount++;
				}
		}

		/// <summary>
		/// Compares with exactly 4, the number of jewel setters above.
		/// </summary>
		void DiaSetCounter ()
		{
				if (setDiaCount == 4) {
						StartCoroutine ("OpenDoor");
				}
		}

		/// <summary>
		/// 4点はめこみ後扉が開きクリアアニメーション発動。
		/// </summary>
		IEnumerator OpenDoor ()
		{
				// Input protection is turned on first so that nothing can be tapped while the door
				// opens.
				btnManager.EnableDefence ();
				itemManager.EnableItemBoxProtect ();
				serifManager.SetText (serifManager.Serif ["扉が開いた"]);
				door.SetSprite ("glassdoor_open");

				// Hides the slot objects so they can no longer be tapped after the door is open.
				for (int i = 0; i < setDia.Length; i++) {
						setDia [i].SetActive (false);
				}

				// Gives the open-door sprite 1.2 seconds on screen before the clear animation
				// begins.
				yield return new WaitForSeconds (1.2f);
				StartClearAnime ();
		}

		void StartClearAnime ()
		{
				btnManager.EnableDefence ();
				itemManager.EnableItemBoxProtect ();
				// btn[2] is hidden outright; buttons 0 and 1 are hidden only if they are active.
				btnManager.btn [2].SetActive (false);
				clearAnimation.animation.Play ("ClearAnimationLight");

				if (btnManager.gimmicUpFlg) {
						// Closes an open close-up view so it does not cover the animation.
						btnManager.GimmicClose2 ();
				}

				if (btnManager.words.activeSelf) {
						btnManager.words.SetActive (false);
				}

				for (int i = 0; i < 2; i++) {
						if (btnManager.btn [i].activeSelf) {
								btnManager.btn [i].SetActive (false);
						}
				}
				// Runs the same hiding of buttons 0 and 1 again after a delay.
				StartCoroutine ("ChangeSpirte");
		}

		IEnumerator ChangeSpirte ()
		{
				// After 1.5 seconds, hides buttons 0 and 1 again in case they were shown while the
				// animation was starting.
				yield return new WaitForSeconds (1.5f);
				for (int i = 0; i < 2; i++) {
						if (btnManager.btn [i].activeSelf) {
								btnManager.btn [i].SetActive (false);
						}
				}
		}

		/// <summary>
		/// クリアアニメーションの終了処理。
		/// </summary>
		public void EndedClearAnime ()
		{
				// Public entry point for the end of the clear animation. It lifts input
				// protection, shows one last line and arms clearFlag for StageClear.
				btnManager.DisableDefece ();
				serifManager.EnableSerif ("solo", "left", string.Empty, string.Empty);
				serifManager.SetText (serifManager.Serif ["色が戻った"]);
				clearFlag = true;
		}

	    //------緞帳処理
		void CurtainSwitch ()
		{
				// Swaps which of the two curtain objects is enabled on each tap.
				if (curtainSwitch) {
						MyException.Enable (curtain [0]);
						MyException.Disable (curtain [1]);
						curtainSwitch = false;
				} else {
						MyException.Disable (curtain [0]);
						MyException.Enable (curtain [1]);
						curtainSwitch = true;
				}
		}

		//------
		void WallClosetSwitch ()
		{
				// Alternates the closet sprite between two frames; the first tap shows frame 01.
				if (wallClosetSwitch) {
						wallCloset.SetSprite ("up_kabe_todana_02");
						wallClosetSwitch = false;
				} else {
						wallCloset.SetSprite ("up_kabe_todana_01");
						wallClosetSwitch = true;
				}
		}

		//------
		void OpenTableCross ()
		{
				// Shows or hides the table cover and the pipe under it together, so they always
				// share the same state.
				if (openTableCrossSwitch) {
						MyException.Enable (openTableCross);
						MyException.Enable (underPipe);
						openTableCrossSwitch = false;
				} else {
						MyException.Disable (openTableCross);
						MyException.Disable (underPipe);
						openTableCrossSwitch = true;
				}
		}

		//--------------CAHARACTERS--------------
		void SetCharactorsSerif (Transform _hit)
		{
				// Strips the "Charactor_" prefix; only names containing "Trump6_" after it get a
				// response.
				string hitName = _hit.name.Substring ("Charactor_".Length);

				if (hitName.Contains ("Trump6_")) {
						PenkiTrumpSerifSelecter ();
				}
		}

		/// <summary>
		/// 文字の分岐元。
		/// </summary>
		void PenkiTrumpSerifSelecter ()
		{
				// Before the ladder is given, a tap starts or continues the conversation;
				// afterwards it shows a single line.
				if (getladderFlag) {
						PenkiTrumpSerif ();
				} else {
						PenkiTrumpConversation ();
				}
		}

		/// <summary>
		/// 踏み台ゲットした後のセリフ。
		/// </summary>
		void PenkiTrumpSerif ()
		{
				serifManager.EnableSerif ("pear", "left", "penkitrump", string.Empty);
				serifManager.RightCharaSpeak ("trump", string.Empty);
				serifManager.SetText (serifManager.Serif ["トランプ兵Serif1"]);
		}

		/// <summary>
		/// 踏み台入手のための会話。
		/// </summary>
		void PenkiTrumpConversation ()
		{
				// Each call shows the line keyed by the current step and then advances the step.
				// Step 0 opens the dialogue and raises penkiSerifFlag so UIAction routes advance
				// presses back here. Step 1 grants item 5 and the ladder and hides btn[4]. Step 2
				// closes the dialogue and sets getladderFlag, which leaves the count at 3 so the
				// conversation cannot repeat.
				serifManager.SetText (serifManager.Serif ["トランプ兵" + penkiSerifCount.ToString ()]);
				if (penkiSerifCount == 0) {
						serifManager.EnableSerif ("pear", "left", "penkitrump", string.Empty);
						serifManager.RightCharaSpeak ("trump", string.Empty);
						serifManager.EnabledAdbanceBtn ();
						penkiSerifFlag = true;
				} else if (penkiSerifCount == 1) {
						itemManager.ItemGet (5);
						btnManager.GimmicItemAction ("ladder");
						btnManager.btn [4].SetActive (false);
				} else if (penkiSerifCount == 2) {
						serifManager.DisabledAdbanceBtn ();
						getladderFlag = true;
						penkiSerifFlag = false;
				}
				penkiSerifCount++;
		}

		/// <summary>
		/// OBJの戻り値。
		/// </summary>
		/// <param name="_name">Name.</param>
		public void GetReturnGimmicActionName (string _name)
		{
				// Only "UpQueen" is handled; any other name is ignored.
				if (_name == "UpQueen") {
						QueenSerif ();
				}
		}

		//--------------GIMMICK--------------
		//OBJセリフ
		void ClockUpSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["古い時計"]);
		}

		void BookUpSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["本"]);
		}

		void WallClosetSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["壁棚"]);
		}

		void BrownShelfSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["茶色棚"]);
		}

		void CandleSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["ロウソク"]);
		}

		void BoxSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["箱"]);
		}

		void PostSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["郵便箱"]);
		}

		void FlowerSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["花畑"]);
		}

		void WebSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["蜘蛛の巣"]);
		}

		void HouseSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["鳥の巣"]);
		}

		void TreeSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["模様が見える"]);
		}

		void GreenBoxSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["緑の箱"]);
		}

		void BalanceSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["天秤"]);
		}

		void WaterWorksSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["水道"]);
		}

		void CakeBoxSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["ケーキ箱"]);
		}

		void TeaPotBoxSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["ティーポット"]);
		}

		void UnderBoxSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["下の引出し"]);
		}

		void ManyCupsSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["24個カップ"]);
		}

		void PipeSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["パイプ"]);
		}

		void SingBoardSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["看板"]);
		}

		void RoseGardenSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["薔薇園"]);
		}

		void TrumpArmySerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["トランプ兵"]);
		}

		void StaindGlassSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["ステンドグラス"]);
		}

		void StaindGlassDoorSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["光る扉"]);
		}

		void QueenSerif ()
		{
				// Unlike the close-up lines around it, the queen opens the two-character layout
				// also used by the opening dialogue.
				serifManager.EnableSerif ("pear", "right", "queen", "qween");
				serifManager.SetText (serifManager.Serif ["女王"]);
		}

		void BlueDiaSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["青い宝石"]);
		}

		void PurpleDiaSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["紫色宝石"]);
		}

		void RedDiaSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["赤色宝石"]);
		}

		void YellowDiaSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["黄色宝石"]);
		}

		void KnifeSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["ナイフ"]);
		}

		void LadderSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["踏み台"]);
		}

		void AppleSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["りんご"]);
		}

		void HintFlowerSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["ヒント花"]);
		}

		void PotSerif ()
		{
				serifManager.EnableUpSerif ();
				serifManager.SetText (serifManager.Serif ["ポット"]);
		}
}
