/*
 * Runs the stage-clear rainbow effect: clouds, rainbow and a light fade in through UIManager alpha
 * coroutines, while each sparkle loops fading in and out. FadeOutObject hides everything, and
 * SkipAnime stops the animation, fades out and then sends EndedClearAnime to the game manager.
 */
using UnityEngine;
using System.Collections;

public class ClearRainbowAnime : MonoBehaviour {
	public UIManager uiManager;
	public GameObject gameManager;

	/// <summary>
	/// Index layout used below: 0 and 1 are clouds, 2 and 3 the rainbow, 4 the spinning light, so
	/// at least five entries are needed.
	/// </summary>
	public tk2dSprite[] fadeInObjects;
	public tk2dSprite flashWhite;
	public tk2dSprite[] shinings = new tk2dSprite[15];

	void Start () {
		// Looks up Shining0 to Shining(n-1), n being the array length, which is 15 unless the
		// Inspector sets another size.
		for(int i = 0 ; i < shinings.Length ; i++){
			shinings [i] = GameObject.Find ("Shining" + i).GetComponent<tk2dSprite> ();
		}
		fadeInObjects[4].animation.Play ("SpinLight");

	}

	
	//光が瞬く真っ白WHITEアニメーション
	void FadeInWhite(){ // 光の点滅光景
		StartCoroutine (uiManager.GoAlpha_tk2d_255(flashWhite, 0.5f, ()=>{}) );
	}
	void FadeOutWhite(){ // 光の終わり
		StartCoroutine (uiManager.GoAlpha_tk2d_0(flashWhite, 0.5f, ()=>{}) );
	}
	IEnumerator StartCloudAnime(){//雲の光り輝く演出
		for(int i = 0 ; i < 2 ; i++){
			fadeInObjects [i].GetComponent<tk2dSpriteAnimator> ().Play ("CloudAnime");
			yield return new WaitForSeconds(0.2f);
		}
	}
	void FadeInCloud(){//雲の出現演出
		for(int i = 0 ; i < 2 ; i++)
			StartCoroutine (uiManager.GoAlpha_tk2d_255(fadeInObjects[i], 0.8f, ()=>{}) );
	}
	void FadeInRainbow(){//虹の出現演出

		AudioController.Play ("SkyOnRainbow");

		for(int i = 2 ; i < 4 ; i++)
			StartCoroutine (uiManager.GoAlpha_tk2d_255(fadeInObjects[i], 0.8f, ()=>{}) );
	}
	void FadeInLight(){//黄色い光の出現演出
		StartCoroutine (uiManager.GoAlpha_tk2d_255(fadeInObjects[4], 0.8f, ()=>{}) );
	}
	IEnumerator StartShiningAnime(){
		for(int i = 0 ; i < shinings.Length ; i++){
			// Starts one sparkle every 0.2 seconds, so with 15 the last begins 2.8 seconds in.
			StartCoroutine (ShingLight(i));
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	//言語マークの出現演出
	IEnumerator ShingLight(int _no){
		StartCoroutine (uiManager.GoAlpha_tk2d_255(shinings[_no], 0.5f, ()=>{}) );
		yield return new WaitForSeconds(0.8f);
		// The completion callback restarts this coroutine, so each sparkle repeats about every 1.3
		// seconds (0.8 wait plus 0.5 fade-out) while this object runs.
		StartCoroutine (uiManager.GoAlpha_tk2d_0(shinings[_no], 0.5f, ()=>{StartCoroutine(ShingLight(_no));}) );
	}
	
	//アニメの終了演出
	void FadeOutObject(){
		// Sparkles are hidden at once rather than faded, while their loops keep running.
		for(int i = 0 ; i < shinings.Length ; i++) shinings[i].renderer.enabled = false;
		
		for(int i = 2 ; i < 4 ; i++)
			StartCoroutine (uiManager.GoAlpha_tk2d_0(fadeInObjects[i], 0.5f, ()=>{}) );
		
		for(int i = 0 ; i < fadeInObjects.Length ; i++){
			if(i == 2 || i == 3) continue;
			StartCoroutine (uiManager.GoAlpha_tk2d_0(fadeInObjects[i], 1f, ()=>{}) );
		}
	}

	public IEnumerator SkipAnime(){
		//アニメーションの停止
		animation.Stop ();
		
		yield return new WaitForSeconds (1.5f);
		
		FadeOutObject();
		
		yield return new WaitForSeconds(0.5f);
		
		CallEndedAnimeMethod ();
	}
	
	//アニメーションが終了したことをゲームマネージャに伝え、
	//クリアボタンの表示とゲームのクリア言語を解放する処理に繋げる。
	void CallEndedAnimeMethod(){
		gameManager.SendMessage ("EndedClearAnime");
	} 
	
	

}
