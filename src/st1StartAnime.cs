/*
 * Holds the steps of the stage 1 opening, in which the room turns monochrome: each method swaps
 * sprites to gray versions by name, plays a sound, or hides a tint overlay. Start turns on the
 * button defence after 0.1 seconds. CallSt1 closes the sequence by sending StartStage to the game
 * manager.
 */
using UnityEngine;
using System.Collections;

public class st1StartAnime : MonoBehaviour {

	public BtnManager btnManager;
	public GameObject gameManager;
	public tk2dSprite[] bgroom;

	/// <summary>
	/// Overlays are disabled per room side, index 0 for the left room and 1 for the right.
	/// </summary>
	public tk2dSprite[] multipulyImage;

	public tk2dSprite[] curtain;
	public tk2dSprite table;
	public tk2dSprite book;
	public tk2dSprite chiar;
	public tk2dSprite glassTable;
	public tk2dSprite buttole;
	public tk2dSprite clock;
	public tk2dSprite box;
	public tk2dSprite shelf;
	public tk2dSprite[] candle;
	public tk2dSprite door;
	public GameObject rabbit;


	// Use this for initialization
	void Start () {
		StartCoroutine ("AllDefenceOn");
	}

	IEnumerator AllDefenceOn(){
		yield return new WaitForSeconds(0.1f);
		btnManager.EnableDefence();
	}

	//カーテンにまつわるメソッド
	void OpenCurtains(){
		AudioController.Play ("curtainSound");
		MyException.Disable(curtain[1].gameObject);
	}
	
	void ChageColorCurtain(){
		// Indices 0 to 2 of curtain must be assigned.
		curtain[0].SetSprite("obj_katen_02_gray");
		curtain[1].SetSprite("obj_katen_01_gray");
		curtain[2].SetSprite("obj_katen_bou_gray");
	}
	
	//机の上にあるものをモノクロ化
	void ChangeColorBookTable(){
		table.SetSprite("obj_hon_tukue_gray");
		book.SetSprite("obj_hon_gray");
	}
	
	void ChangeColorChiar(){
		chiar.SetSprite("obj_isu_gray");
	}
	
	void ChangeColorBGLeftRoom(){
		multipulyImage[0].renderer.enabled = false;
		// White with full alpha removes any tint, so the sprite shows in its own colours once the
		// overlay is off.
		bgroom[0].color = new Color(1f,1f,1f,1f);
	}

	void GoToRightRoom(){
		// Hands the move to BtnManager.ArrowMove with the direction "Right".
		btnManager.ArrowMove("Right");
	}
	void ChangeColorGlassTableButtole(){
		glassTable.SetSprite("obj_garasu_gray");
		buttole.SetSprite("obj_bin_gray");
	}
	
	void ChangeColorClock(){
		clock.SetSprite("obj_tokei_gray");
	}
	
	void ChangeColorShelf(){
		shelf.SetSprite("obg_tana_gray");
	}
	
	void ChangeColorBox(){
		box.SetSprite("obj_hako_gray");
	}
	
	//ろうそくをモノクロ化
	void ChangeColorCandls(){
		candle[0].SetSprite("up_rousoku_gray_02");
		candle[1].SetSprite("up_rousoku_gray_01");
		candle[2].SetSprite("up_rousoku_kakusu_gray");
	}

	//ドアにまつわるメソッド
	void OpenDoor(){
		AudioController.Play ("openDoor");
		// OpenDoor and CloseDoor swap between the 02 and 01 door sprites, and ChangeColorDoor sets
		// the gray 01 frame.
		door.SetSprite("anime_chara_doanobu_02");
	}
	
	void CloseDoor(){
		AudioController.Play ("CloseDoor");
		door.SetSprite("anime_chara_doanobu_01");
	}
	
	void ChangeColorDoor(){
		door.SetSprite("anime_chara_doanobu_gray_01");
	}

	//逃げるウサギのサウンド
	void PlayRunAwayRabbitSound(){
		AudioController.Play ("RunAwayRabbit");
	}
	
	void ChangeColorBGRightRoom(){
		multipulyImage[1].renderer.enabled = false;
		bgroom[1].color = new Color(1f,1f,1f,1f);
	}
	
	void DisableRabbit(){
		// Deactivates the whole rabbit object, not just its renderer.
		rabbit.SetActive (false);
	}

	void CallSt1(){
		//ゲームマネージャに、モノクロ化アニメーションが終了したというメッセージを送る
		gameManager.SendMessage ("StartStage");
	}
}
