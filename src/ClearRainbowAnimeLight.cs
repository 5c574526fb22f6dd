/*
 * Drives a lighter clear effect: the rainbow object starts inactive and is switched on and off, a
 * white flash fades in and out, and four sprites fade to transparent in two pairs.
 * CallEndedAnimeMethod then tells the game manager the effect is over.
 */
using UnityEngine;
using System.Collections;

public class ClearRainbowAnimeLight : MonoBehaviour {
	public UIManager uiManager;
	public GameObject gameManager;
	public tk2dSprite flashWhite;
	public GameObject rainbow;
	public tk2dSprite[] fadeOutObject;

	// Use this for initialization
	void Start () {
		if(rainbow.activeSelf) rainbow.SetActive (false);
		if(uiManager == null){
			uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		}
	}
	
	void ActiveOnRainbow(){
		if(!rainbow.activeSelf) rainbow.SetActive (true);
		// Fills uiManager and gameManager if the Inspector left them empty, so
		// CallEndedAnimeMethod has a target.
		GetManager ();
	}
	
	void GetManager(){
		if(uiManager == null){
			uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		}
		if(gameManager == null){
			gameManager=GameObject.Find("GameManager");
		}
	}
	
	void PlayRainbowSE(){
		AudioController.Play ("SkyOnRainbow");
	}
	
	void FadeInWhite(){
		StartCoroutine (uiManager.GoAlpha_tk2d_255(flashWhite, 0.3f, ()=>{}) );
	}

	IEnumerator FadeInRainbows(){
		for(int i = 0 ; i < 2 ; i++) StartCoroutine (uiManager.GoAlpha_tk2d_0(fadeOutObject[i], 0.5f, ()=>{}) );
		// Entries 0 and 1 fade first, and entries 2 and 3 start 0.2 seconds later.
		yield return new WaitForSeconds(0.2f);
		for(int i = 2 ; i < 4 ; i++) StartCoroutine (uiManager.GoAlpha_tk2d_0(fadeOutObject[i], 0.5f, ()=>{}) );
	}
	
	void FadeOutWhite(){
		StartCoroutine (uiManager.GoAlpha_tk2d_0(flashWhite, 0.3f, ()=>{}) );
	}
	
	void ActiveOffRainbow(){
		if(rainbow.activeSelf) rainbow.SetActive (false);
	}
	
	void CallEndedAnimeMethod(){
		gameManager.SendMessage ("EndedClearAnime");
	} 
}
