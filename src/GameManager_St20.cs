/*
 * Runs one puzzle stage: it sets up the scene, routes taps on named scene objects to dialogue,
 * toggles and a four-digit keypad, and plays the clear sequence. Start looks up the shared
 * managers by object name, then a coroutine moves to the start room and opens the first dialogue.
 * Action dispatches on the tapped object's name, and most targets just open a close-up dialogue.
 * Keypad taps cycle per-digit counters that are compared with a fixed answer after every tap. A
 * match runs a timed chain (OpenBackStorage, StartClearAnime, ChangeSpirte), then EndedClearAnime
 * sets clearFlag so closing the dialogue calls StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class GameManager_St20 : MonoBehaviour
{
	private FlagManager flagManager;
	private BtnManager btnManager;
	private SerifManager serifManager;
	private ItemManager itemManager;
	private UIManager uiManager;
	private StageManager stageManager;

	[SerializeField]
	public GameObject[] inActivs;
	[SerializeField]
	public int startRoomNo;
	[SerializeField]
	public GameObject particl;
	[SerializeField]
	public GameObject[] curtain;
	[SerializeField]
	public tk2dSprite wallCloset;
	[SerializeField]
	public tk2dSprite blownShelf;
	[SerializeField]
	public tk2dSprite[] postCover;
	[SerializeField]
	public GameObject greenOpenBox;
	[SerializeField]
	public tk2dSprite box;
	[SerializeField]
	public GameObject openTableCross;
	[SerializeField]
	public GameObject underPipe;
	[SerializeField]
	public GameObject[] carpetCover;
	[SerializeField]
	public GameObject openedCover;
	[SerializeField]
	public GameObject[] backStorageCover;
	[SerializeField]
	public GameObject tenkey;
	[SerializeField]
	public tk2dSprite[] tenkeyNo;
	[SerializeField]
	public GameObject[] tenkeyBtn;
	[SerializeField]
	public tk2dSprite queen;
	[SerializeField]
	public GameObject clearAnimation;


	bool startSerifFlag;
	private int startSerifCount;
	bool curtainSwitch = true;
	bool carpetSwitch;
	private bool clearFlag;
	bool wallClosetSwitch;
	bool openTableCrossSwitch;
	//This rihs value is a respect to TENKEY number on Scene.
	private int[] touchCount = new int[4];
	/// <summary>
	/// Compared element by element with touchCount, so the keypad opens only when the digits read
	/// 10, 5, 4, 2 from index 0 to 3.
	/// </summary>
	private int[] answer = new int[4] { 10,5,4,2 };

	void Awake()
	{
		// Turns on every listed object that is inactive, because Unity runs no Awake or Start on
		// inactive objects and GameObject.Find does not return them.
		for (int i = 0; i < inActivs.Length; i++)
		{
			if (!inActivs[i].activeSelf)
			{
				inActivs[i].SetActive(true);
			}
		}
	}

	void Start()
	{
		// Each lookup needs an active object with that exact name; if one is absent, GetComponent
		// is called on null and Start throws.
		flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
		btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
		serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
		itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();
		StartCoroutine("StageStart");
	}

	private IEnumerator StageStart()
	{
		// The short wait comes before the room move, and the longer one lets the room settle
		// before the opening dialogue appears.
		yield return new WaitForSeconds(0.1f);
		StartRoomSet();
		yield return new WaitForSeconds(1f);
		SetStartSerif();
	}

	void StartRoomSet()
	{
		btnManager.TapMoveRoom(0, startRoomNo);
	}

	private void SetStartSerif()
	{
		// Turns input back on before the solo dialogue opens, so the player can advance it.
		btnManager.DisableDefece();
		serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["次はどこ？"]);
	}

	public void StageClear()
	{
		// Shows the clear button, then hides the dialogue panel and every button in
		// btnManager.btn.
		btnManager.EnableClearBtn();
		if (btnManager.words.activeSelf)
		{
			btnManager.words.SetActive(false);
		}
		for (int i = 0; i < btnManager.btn.Length; i++)
		{
			if (btnManager.btn[i].activeSelf)
			{
				btnManager.btn[i].SetActive(false);
			}
		}

	}

	//This function called by BtnManager TAP action.
	public void Action(Transform _hit)
	{
		string hitName = _hit.name;
		// Order matters: the Contains checks match any name holding the text. A name containing
		// "Curtain" reaches CurtainSwitch only if no earlier exact name matched, and keypad
		// buttons are tested last. Unmatched names do nothing.
		if (_hit.name.Contains("Charactor_"))
		{
			SetCharactorsSerif(_hit);
		}
		else if (_hit.name == "Gimmic_UpClock")
		{
			ClockUpSerif();
		}
		else if (_hit.name == "Gimmic_UpBook")
		{
			BookUpSerif();
		}
		else if (_hit.name == "Gimmic_UpWallCloset")
		{
			WallClosetSerif();
		}
		else if (_hit.name == "Gimmic_UpBlownShelf")
		{
			BrownShelfSerif();
		}
		else if (_hit.name == "Gimmic_UpCandle")
		{
			CandleSerif();
		}
		else if (_hit.name == "Gimmic_UpBox")
		{
			BoxSerif();
		}
		else if (_hit.name.Contains("Curtain"))
		{
			CurtainSwitch();
		}
		else if (_hit.name == "BigWallCloset")
		{
			WallClosetSwitch();
		}
		else if (_hit.name == "Gimmic_UpPost")
		{
			PostSerif();
		}
		else if (_hit.name == "Gimmic_UpFlower")
		{
			FlowerSerif();
		}
		else if (_hit.name == "Gimmic_UpWeb")
		{
			WebSerif();
		}
		else if (_hit.name == "Gimmic_UpGreenBox")
		{
			GreenBoxSerif();
		}
		else if (_hit.name == "Gimmic_UpHouse")
		{
			HouseSerif();
		}
		else if (_hit.name == "Gimmic_UpTree")
		{
			TreeSerif();
		}
		else if (_hit.name == "Gimmic_UpBalance")
		{
			BalanceSerif();
		}
		else if (_hit.name == "Gimmic_UpWaterWorks")
		{
			WaterWorksSerif();
		}
		else if (_hit.name == "Gimmic_UpCakeBox")
		{
			CakeBoxSerif();
		}
		else if (_hit.name == "Gimmic_UpTeaPot")
		{
			TeaPotBoxSerif();
		}
		else if (_hit.name == "Gimmic_UpUnderBox")
		{
			UnderBoxSerif();
		}
		else if (_hit.name == "Gimmic_UpLeft24Cups")
		{
			ManyCupsSerif();
		}
		else if (_hit.name == "Gimmic_UpRight24Cups")
		{
			ManyCupsSerif();
		}
		else if (_hit.name == "TableCross")
		{
			OpenTableCross();
		}
		else if (_hit.name == "Gimmic_UpSignBoard")
		{
			SingBoardSerif();
		}
		else if (_hit.name == "Gimmic_UpRoseGarden")
		{
			RoseGardenSerif();
		}
		else if (_hit.name.Contains("Gimmic_UpTrumpHint0"))
		{
			TrumpArmyHint0Serif(_hit);
		}
		else if (_hit.name.Contains("Gimmic_UpTrumpArmyHint1"))
		{
			TrumpArmyHint1Serif();
		}
		else if (_hit.name == "Gimmic_UpStaindGlassBtns")
		{
			StaindGlassSerif();
		}
		else if (_hit.name == "Gimmic_UpStaindDoor")
		{
			StaindGlassDoorSerif();
		}
		else if (_hit.name == "Gimmic_UpQueen")
		{
			QueenSerif();
		}
		else if (_hit.name == "Gimmic_UpBackStorage")
		{
			BackStorageSerif();
		}
		else if (_hit.name == "CarpetCoverSwitch")
		{
			CarpetBackSideVisibleSwitch();
		}
		else if (_hit.name.Contains("TenkeyBtn"))
		{
			GetTouchedNo(_hit);
		}
	}

	//This function called bu ItemManager ItemUpAction method. (excute processing specific gimmic.)
	public void ItemUpAction(string _name)
	{
	}

	public void UIAction(string _uiAction)
	{
		if (_uiAction == "WordsAdbance")
		{
			// The opening dialogue is replayed on advance only while startSerifFlag is true.
			if (startSerifFlag)
			{
				SetStartSerif();
			}
		}
		else if (_uiAction == "WordsClose")
		{
			// clearFlag is set in EndedClearAnime, so closing the dialogue finishes the stage only
			// after the clear animation.
			if (clearFlag)
			{
				StageClear();
			}
		}
	}

	void CarpetBackSideVisibleSwitch()
	{
		// Shows exactly one of the two carpet cover objects and flips carpetSwitch each tap.
		if (!carpetSwitch)
		{
			carpetCover[0].SetActive(false);
			carpetCover[1].SetActive(true);
			carpetSwitch = true;
		}
		else
		{
			carpetCover[0].SetActive(true);
			carpetCover[1].SetActive(false);
			carpetSwitch = false;
		}
	}

	void GetTouchedNo(Transform _hit)
	{
		// Skips the 9-character "TenkeyBtn" prefix, so "TenkeyBtn2" gives index 2. The suffix must
		// be a number from 0 to 3, or int.Parse or the array access throws.
		int no = int.Parse(_hit.name.Substring(9));
		AudioController.Play("TenkeySound");
		touchCount[no]++;
		// Each digit cycles 0 to 10: a tap at 10 makes 11, which wraps to 0. The sprite is named
		// by the number, so sprites "0" to "10" must exist.
		if (touchCount[no]==11)
		{
			touchCount[no] = 0;
		}
		tenkeyNo[no].SetSprite(touchCount[no].ToString());
		AnswerChecker();
	}

	void AnswerChecker()
	{
		// Checked after every tap, so the match fires on the tap that completes the code.
		if (touchCount.SequenceEqual(answer))
		{
			AudioController.Play("Match");
			Match();
		}
	}

	void Match()
	{
		openedCover.renderer.enabled = true;
		// Disabling the colliders stops further taps from changing the counters once the code is
		// solved.
		AllTenkeyBtnColliderDisable();
		StartCoroutine("OpenBackStorage");
	}

	void AllTenkeyBtnColliderDisable()
	{
		for (int i = 0; i < tenkeyBtn.Length; i++)
		{
			tenkeyBtn[i].collider.enabled = false;
		}
	}

	IEnumerator OpenBackStorage()
	{
		// Input and the item box stay blocked through the two 1.2-second steps; EndedClearAnime
		// unblocks input.
		btnManager.EnableDefence();
		itemManager.EnableItemBoxProtect();
		serifManager.SetText(serifManager.Serif["正解"]);
		yield return new WaitForSeconds(1.2f);
		tenkey.SetActive(false);
		backStorageCover[0].SetActive(false);
		// Swaps the closed storage cover for the open one after the keypad is hidden.
		backStorageCover[1].SetActive(true);
		yield return new WaitForSeconds(1.2f);
		StartClearAnime();
	}

	void StartClearAnime()
	{
		btnManager.EnableDefence();
		itemManager.EnableItemBoxProtect();
		// Indexes btn[0] to btn[2], so BtnManager needs at least three buttons here.
		btnManager.btn[2].SetActive(false);
		clearAnimation.animation.Play("ClearAnimationLight");
		// Closes any open close-up view before the animation plays.
		if (btnManager.gimmicUpFlg)
		{
			btnManager.GimmicClose2();
		}
		if (btnManager.words.activeSelf)
		{
			btnManager.words.SetActive(false);
		}
		for (int i = 0; i < 2; i++)
		{
			if (btnManager.btn[i].activeSelf)
			{
				btnManager.btn[i].SetActive(false);
			}
		}
		StartCoroutine("ChangeSpirte");
	}

	IEnumerator ChangeSpirte()
	{
		yield return new WaitForSeconds(1.5f);
		// Hides the first two buttons again after 1.5 seconds, in case they came back during that
		// time, then changes the queen's sprite.
		for (int i = 0; i < 2; i++)
		{
			if (btnManager.btn[i].activeSelf)
			{
				btnManager.btn[i].SetActive(false);
			}
		}
		queen.SetSprite("serif_chata_ha_to");
	}

	/// <summary>
	/// Reopens the solo dialogue with input enabled and sets clearFlag, so the next WordsClose in
	/// UIAction calls StageClear.
	/// </summary>
	public void EndedClearAnime()
	{
		btnManager.DisableDefece();
		serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
		serifManager.SetText(serifManager.Serif["色が戻った"]);
		clearFlag = true;
	}

	void CurtainSwitch()
	{
		// curtainSwitch starts true, so the first tap enables curtain[0] and disables curtain[1].
		// Each tap flips between the two.
		if (curtainSwitch)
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

	void WallClosetSwitch()
	{
		// wallClosetSwitch starts false, so the first tap shows sprite 01 and the next shows 02.
		if (wallClosetSwitch)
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

	void OpenTableCross()
	{
		// openTableCrossSwitch starts false, so the first tap disables both the opened cloth and
		// the pipe under it. The next tap enables them again.
		if (openTableCrossSwitch)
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

	void SetCharactorsSerif(Transform _hit)
	{
		// Drops the 10-character "Charactor_" prefix, which assumes the name starts with it rather
		// than only containing it.
		string name = _hit.name.Substring(10);
	}

	//This function is called by OpenItemBox script.
	public void GetReturnGimmicActionName(string _name)
	{
		// Only "UpQueen" gets a response; any other name is ignored.
		if (_name == "UpQueen")
		{
			QueenSerif();
		}
	}

	void ClockUpSerif()
	{
		// Each close-up method below opens the close-up dialogue, then shows the text stored under
		// its key in serifManager.Serif.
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
		serifManager.SetText(serifManager.Serif["トランプ兵アップ"]);
	}

	void StaindGlassSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["ステンドグラス"]);
	}

	void StaindGlassDoorSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["グラス下扉"]);
	}

	void QueenSerif()
	{
		// Uses the paired layout with the queen's portrait on the right, unlike the close-up
		// dialogue.
		serifManager.EnableSerif("pear", "right", "queen_gray", "qween");
		serifManager.SetText(serifManager.Serif["女王"]);
	}

	void BackStorageSerif()
	{
		serifManager.EnableUpSerif();
		serifManager.SetText(serifManager.Serif["光る隠し庫"]);
	}

	void TrumpArmyHint0Serif(Transform _hit)
	{
		// Hint05 and Hint04 choose different portraits; any other name that reaches here opens no
		// new dialogue panel but still sets the hint text.
		if (_hit.name.Contains("Hint05"))
		{
			serifManager.EnableSerif("pear", "right", "penkitrump02", "trump");
		}
		else if (_hit.name.Contains("Hint04"))
		{
			serifManager.EnableSerif("pear", "right", "penkitrump", "trump");
		}
		serifManager.SetText(serifManager.Serif["トランプ兵ヒント0"]);
	}

	void TrumpArmyHint1Serif()
	{
		// Opens the paired layout with the trump portrait before showing the second hint.
		serifManager.EnableSerif("pear", "right", "trump", "trump");
		serifManager.SetText(serifManager.Serif["トランプ兵ヒント1"]);
	}
}
