/*
 * Sets up each scene, routes taps and changes scenes for any scene that holds this component.
 * Start branches on the loaded scene name. The stage select unlocks stages from saved clear flags,
 * and any scene not listed is treated as a stage: its number is parsed from the name to show hints
 * and the stage counter before the scene fades in. Update maps a click to an action by the name of
 * the object hit, trying the main camera, then the UI camera with 3D physics and then with 2D
 * physics. The screenchenge flag, shared by the scene-change coroutines, lets only the first
 * requested load go ahead; Ending also uses the public fade coroutines.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
	AdManager AM;
	Camera uICamera;
	
	int nowStage;
	
	// マップクリア後フェード.
	public UISprite fadeAnime;
	
	//ヒント用
	AdWebViewMenu hintObj;
	
	// アイテムボックス.
	GameObject itemBox;
	/// <summary>
	/// False while an item box tween runs, so arrow taps during the 0.2 s move are ignored.
	/// </summary>
	bool itemBoxMove = true;
	Vector3 itemBoxPos;
	
	// レビュー.
	public GameObject reviewPopUpObj;
	Vector3 reviewPos;
	
	// ステージ番号表示用.
	public tk2dSprite[] menuStageNo;
	
	// 再生成防止フラグ.
	bool screenchenge =false;
	
	// フェードコライダー.
	GameObject fadeCollider;

	void Start()
	{
		switch (Application.loadedLevelName)
		{
		case "Title": break;
		case "Op": break;
		case "StageSelect":
			AM = GameObject.Find("Ad").GetComponent<AdManager>();
			
			int ClearStage = PlayerPrefs.GetInt("ClearStage", 0);
			GameObject[] stageStArr = new GameObject[25];
			GameObject[] stageCoverArr = new GameObject[25];
			tk2dSprite[] stageNoArr = new tk2dSprite[25];
			GameObject[] clearStarArr = new GameObject[25];
			// Objects are found by names with 1-based suffixes, so index i holds st(i+1),
			// StCover(i+1), No(i+1) and ClearStar(i+1).
			for(int i = 0; i < stageStArr.Length; i++)
			{
				stageStArr[i] = GameObject.Find("st" + ( i + 1));
				stageCoverArr[i] = GameObject.Find("StCover" + ( i + 1));
				stageNoArr[i] = GameObject.Find("No" + ( i + 1 )).GetComponent<tk2dSprite>();
				clearStarArr[i] = GameObject.Find("ClearStar" + ( i + 1 ));
			}
			
			for(int i = 0; i < stageStArr.Length; i++)
			{
				String IsClear = PlayerPrefs.GetString("ClearStage" + ( i + 1), string.Empty);
				print("i ============" + ( i + 1 ) + "         " + IsClear);
				stageNoArr[i].SetSprite("st_serekuto_suji_" + ( i + 1 ));
				
				// A cleared stage shows its star and unlocks the next one by enabling that stage's
				// collider and hiding its cover; for example, ClearStage3 = Clear lights star 3
				// and opens st4. The last stage has no next stage, so the loop breaks there
				// instead of indexing element 25.
				if(IsClear == "Clear")
				{
					clearStarArr[i].renderer.enabled = true;
					if(i == 25 - 1)
					{
						break;
					}
					stageStArr[i+1].collider.enabled = true;
					stageCoverArr[i+1].SetActive(false);
				}
			}
			break;
		case "BadEnd": break;
		case "AnotherEnd": break;
		case "TrueEnd":
			reviewPopUpObj = GameObject.Find("ReviewPopUp");
			reviewPos = reviewPopUpObj.transform.localPosition;
			break;
		case "ED": break;
		default:
			uICamera = GameObject.Find("UICamera").camera;
			AM = GameObject.Find("Ad").GetComponent<AdManager>();
			
			// The stage number is whatever follows the first two characters of the scene name, so
			// st12 gives 12.
			nowStage = int.Parse(Application.loadedLevelName.Substring(2));
			fadeAnime = GameObject.Find("FadeAnime").GetComponent<UISprite>();
			hintObj = GameObject.Find("BtnHintClose").GetComponent<AdWebViewMenu>();
			hintObj.HintShow(nowStage);
			
			itemBox = GameObject.Find("ItemBox");
			fadeCollider = GameObject.Find ("FadeCollider");
			
			SetStageNoOnTool();
		
			// After the cover fades out (about 2.2 s for 1.1), it is hidden and the fade collider
			// is switched off, letting taps reach the stage.
			StartCoroutine(GoAlpha0(fadeAnime, 1.1f, () => 
		    {
				fadeAnime.gameObject.SetActive(false);
				fadeCollider.collider.enabled = false;
			}
			));
			break;
		}
	}
	
	// デバック用
	void TestMode(){
		for(int i = 0; i < 25; i++)
		{
			PlayerPrefs.SetString("ClearStage" + ( i + 1), "Clear");
		}
	}

	/// <summary>
	/// Digits go to two sprite slots: below 10 only slot 1 is set, so 7 puts 7 in slot 1; from 10
	/// upward the first two characters go to slots 0 and 1, so 12 puts 1 and 2 there.
	/// </summary>
	void SetStageNoOnTool(){
		String _nowStage = nowStage.ToString();
		if(nowStage < 10)
		{
			menuStageNo[1].SetSprite(_nowStage);
		}else if(nowStage >= 10){
			String _firstNo  = _nowStage.Substring(0,1);
			String _secondNo = _nowStage.Substring(1,1);
			
			menuStageNo[0].SetSprite(_firstNo);
			menuStageNo[1].SetSprite(_secondNo);
		}
	}
	
	void Update()
	{
		// Most branches return after acting; the stage-select branch does not return, so the UI
		// camera checks below still run after it.
		if(Input.GetMouseButtonDown(0))
		{
			if(Camera.main == null) return;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit rayHit;
			if(Physics.Raycast(ray, out rayHit, Mathf.Infinity))
			{
				var hitObj = rayHit.transform.name;
				if(hitObj == "BtnHome" || hitObj == "btn_home")
				{
					StartCoroutine(SelectSecene("Title"));
					return;
				}else if(hitObj == "BtnStart"){
					StartCoroutine(SelectSecene("Op"));
					return;
				}else if(hitObj == "BtnSelect" || hitObj == "btn_select"){
					StartCoroutine(SelectSecene("StageSelect"));
					return;
				}else if(hitObj == "BtnHint"){
					HintView(true);
					return;
				}else if(hitObj == "BtnHintClose"){
					HintView(false);
					return;
				}else if(hitObj == "btn_next"){
					StartCoroutine(Next_Secene());
					return;
				}else if(hitObj == "btn_retry"){
					StartCoroutine(Retry_Secene());
					return;
				}else if(hitObj == "BtnLine"){
					StartCoroutine(Line());
					return;
				}else if(hitObj == "BtnTwitter"){
					StartCoroutine(Tweet());
					return;
				}else if(hitObj == "BtnReport"){
					StartCoroutine(Report());
					return;
				}else if(hitObj == "BtnReview"){
					StartCoroutine(Review());
					return;
				}else if(hitObj == "BtnReviewClose"){
					ReviewClose();
					return;
				}else if(hitObj == "LeftArrow" || hitObj == "RightArrow"){ //アイテムウインドウの左右矢印処理.
					ItemMove(hitObj.Substring(0,1));
					return;
				}else if(hitObj.Substring(0,2) == "st"){ // ステージ選択.
					StartCoroutine(SelectSecene(hitObj));
				}
			}
			
			Vector3 touchedPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D hitObj2d = Physics2D.OverlapPoint(touchedPos);
			
			if(hitObj2d)
			{
			}
			
			// uICamera is set only in stage scenes, so the UI camera checks are skipped everywhere
			// else.
			if(uICamera == null) return;
			Ray uiRay = uICamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit uiRayHit;
			if(Physics.Raycast(uiRay, out uiRayHit, Mathf.Infinity))
			{
				var hitUiObj = uiRayHit.transform.name;
				if(hitUiObj == "BtnHome" || hitUiObj == "btn_home")
				{
					StartCoroutine(SelectSecene("Title"));
					return;
				}else if(hitUiObj == "BtnSelect" || hitUiObj == "btn_select"){
					StartCoroutine(SelectSecene("StageSelect"));
					return;
				}else if(hitUiObj == "BtnHint"){
					HintView(true);
					return;
				}else if(hitUiObj == "BtnHintClose"){
					HintView(false);
					return;
				}else if(hitUiObj == "BtnLine"){
					StartCoroutine(Line());
					return;
				}else if(hitUiObj == "BtnTwitter"){
					StartCoroutine(Tweet());
					return;
				}else if(hitUiObj == "BtnReport"){
					StartCoroutine(Report());
					return;
				}else if(hitUiObj == "BtnReview"){
					StartCoroutine(Review());
					return;
				}else if(hitUiObj == "BtnReviewClose"){
					ReviewClose();
					return;
				}
			}
			
			Vector3 uiTouchedPos = uICamera.ScreenToWorldPoint(Input.mousePosition);
			Collider2D uiHit2d = Physics2D.OverlapPoint(uiTouchedPos);
			
			if(uiHit2d)
			{
				print ("uiHit2D.name ======= " + uiHit2d.name);
				
				if(uiHit2d.name == "BtnReport")
				{
					StartCoroutine(Report());
					return;
				}else if ( uiHit2d.name == "BtnReview" )
				{
					StartCoroutine(Review());
					return;
				}else if(uiHit2d.name == "BtnReviewClose")
				{
					ReviewClose();
					return;
				}
			}
		}
	}
	
	
	IEnumerator Next_Secene()
	{
		// The cover is made opaque black before the guard, so even a repeated tap blanks the
		// screen.
		MyException.SetActive(fadeAnime,true);
		fadeAnime.color = new Color(0,0,0,1);
		
		if (screenchenge) yield break;
		AudioController.Play("StageClear");
		screenchenge = true;
		
		// The next scene in build order is loaded only while Joint is active; Joint is hidden and
		// the ad manager is notified first.
		if(GameObject.Find("Joint").activeSelf == true)
		{
			GameObject.Find("Joint").SetActive(false);
			AM.SceanMove();
			Application.LoadLevel(Application.loadedLevel + 1);
		}
	}
	
	/// <summary>
	/// Uses the same cover and guard as Next_Secene, but reloads the current level whether or not
	/// Joint exists, and sets the flag only after the Joint check.
	/// </summary>
	IEnumerator Retry_Secene()
	{
		MyException.SetActive(fadeAnime,true);
		fadeAnime.color = new Color(0,0,0,1);
		
		if (screenchenge) yield break;
		AudioController.Play("StageClear");
		
		if(GameObject.Find("Joint") != null)
		{
			if(GameObject.Find("Joint").activeSelf == true)
			{
				GameObject.Find("Joint").SetActive(false);
				AM.SceanMove();
			}
		}
		
		screenchenge = true;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void SeceneChange(string SeceneName){
		StartCoroutine(SelectSecene(SeceneName));
	}
	
	/// <summary>
	/// Sets the shared flag and enables the fade collider to block more taps, then takes one of
	/// three paths. If Rectangle is present, it also hides Rectangle, Joint and the big banner
	/// before fading. Otherwise it fades the cover if there is one. If neither applies, it waits
	/// 0.3 s. In the two fade paths the load runs in the callback after about 0.6 s.
	/// </summary>
	IEnumerator SelectSecene(string SeceneName)
	{
		if (screenchenge) yield break;
		AudioController.Play("moveBtn");
		screenchenge = true;
		
		if(fadeCollider)
		{
			fadeCollider.collider.enabled = true;
		}
		
		if(GameObject.Find("Rectangle"))
		{
			GameObject.Find("Rectangle").SetActive(false);
			GameObject.Find("Joint").SetActive(false);
			AM.BigBannerHide();
			
			StartCoroutine(GoAlpha255(fadeAnime, 0.3f, () => 
			{
				Application.LoadLevel(SeceneName);
			}
			));
		
			yield break;
		}
		
		if(fadeAnime != null)
		{
			fadeAnime.gameObject.SetActive(true);
			StartCoroutine(GoAlpha255(fadeAnime, 0.3f, () => 
			{
				Application.LoadLevel(SeceneName);
			}
			));
		
			yield break;
		}
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel(SeceneName);
	}
	
	// アイテムリストの矢印の処理
	void ItemMove(String Vectol){
		// Moves the box 90 units per tap between x = 230 and x = -400: L adds 90 and R subtracts
		// 90. The bounds are exact comparisons, and from 230 seven R taps reach 230 - 7 × 90 =
		// -400, so the box must stay on that grid to stop at the ends.
		if(itemBoxMove == false) return;
		
		itemBoxPos = itemBox.transform.localPosition;
		// Reset in the tween callback or when a bound is hit, so a second arrow tap waits until
		// the move has finished.
		itemBoxMove = false;
		
		if(Vectol == "L")
		{
			if(itemBoxPos.x == 230 )
			{
				itemBoxMove = true;
				return;
			}
			Go.to(itemBox.transform, 0.2f, new GoTweenConfig().localPosition(new Vector3( itemBoxPos.x + 90,itemBoxPos.y,itemBoxPos.z)).onComplete(c => 
						{
					itemBoxMove = true;
				}
						)
						);
		}
		else
		{
			if(itemBoxPos.x == -400 )
			{
				itemBoxMove = true;
				return;
			}
			Go.to(itemBox.transform, 0.2f, new GoTweenConfig().localPosition(new Vector3( itemBoxPos.x - 90,itemBoxPos.y,itemBoxPos.z)).onComplete(c => 
						{
					itemBoxMove = true;
				}
						)
						);
		}
	}
	
	
	// 公式HP表示.
	void HintView(bool IconView){
		AudioController.Play("moveBtn");
		// Turning the hint view on hides the ad icons; turning it off shows them again.
		if(IconView)
		{
			AM.IconHide();
			hintObj.SetVisibilityOn();
		}else
		{
			AM.IconShow();
			hintObj.SetVisibilityOff();
		}
	}
	
	// LINE投稿.
	IEnumerator Line()
	{
		AudioController.Play("moveBtn");
		yield return new WaitForSeconds(0.3f);
		
		String MSG = "『脱出ゲーム 脱出ゲーム 不思議の国のアリス』アプリ！！→" + PlayerPrefs.GetString("lineurl", string.Empty);
		String URL = "http://line.me/R/msg/text/?" + WWW.EscapeURL(MSG);

	 	Application.OpenURL(URL);
	}
	
	// Twitter投稿.
	IEnumerator Tweet()
	{
		AudioController.Play("moveBtn");
		
		const string getMessageUrl = "http://share.example/game/twitter/str_a.php"; 
		
		WWWForm form = new WWWForm();
		form.AddField("com",1);
		form.AddField("point",PlayerPrefs.GetInt("MyScore"));
		
		WWW www = new WWW(getMessageUrl, form);
		yield return www; 

		const string format  = "https://twitter.com/intent/tweet?&text={0}"; 
		
		string url = string.Format (format,WWW.EscapeURL ( www.text ));
		Application.OpenURL(url);
	}
	
	public void ReviewPopUp()
	{
		// The popup is moved into view only until a review has been opened, because Review stores
		// ReviewFin.
		if(PlayerPrefs.GetString("ReviewFin", string.Empty) ==string.Empty )
		{
			reviewPopUpObj.transform.localPosition = new Vector3(320,480,reviewPos.z);
		}
	}
	
	public void SetReport()
	{
		StartCoroutine("Report");
	}
	
	
	IEnumerator Report()
	{
		AudioController.Play("moveBtn");
		yield return new WaitForSeconds(0.3f);
		
		// 宛先のアドレス.
		string email = "support@mail.example";
		// 件名.
		string subject = "脱出ゲーム 不思議の国のアリス：不具合報告";
		
		subject = WWW.EscapeURL(subject).Replace("+", "%20");
		subject += "ver102";
		
		Application.OpenURL("mailto:" + email + "?subject=" + subject);
	}
	
	public void SetReview()
	{
		StartCoroutine("Review");
	}
	
	/// <summary>
	/// After the store link opens, ReviewClose hides the popup and loads Title, so opening a review
	/// also leaves the current scene.
	/// </summary>
	IEnumerator Review()
	{
		AudioController.Play("moveBtn");
		yield return new WaitForSeconds(0.3f);
		String StorURL = PlayerPrefs.GetString("reviewurl");
		PlayerPrefs.SetString("ReviewFin", "Fin");
		Application.OpenURL(StorURL);
		ReviewClose();
	}
	
	public void ReviewClose()
	{
		AudioController.Play("moveBtn");
		reviewPopUpObj.SetActive(false);
		Application.LoadLevel("Title");
	}
	
	/// <summary>
	/// Alpha is aTime / sec, and aTime grows by half the frame delta, so sec = 0.3 takes about 0.6
	/// s; the last frame writes an alpha of at least 1 before the callback runs.
	/// </summary>
	public IEnumerator GoAlpha255(UISprite sprite, float sec, System.Action cb)
	{
		float aTime = 0; 
		
		while (aTime < sec)
		{
			aTime += Time.deltaTime/2;
			sprite.color =  new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime / sec);
			yield return 0;
		}
		
		if(cb != null) {cb();}
		yield return 0;
	}
	
	/// <summary>
	/// Writes sec - aTime, which ends at or below 0; with sec = 1.1 the first frames stay above 1,
	/// so the visible fade starts after about 0.2 s.
	/// </summary>
	public IEnumerator GoAlpha0(UISprite sprite, float sec, System.Action cb)
	{
		float aTime = 0; 
		
		while (aTime < sec)
		{
			aTime += Time.deltaTime/2;
			sprite.color =  new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec - aTime);
			yield return 0;
		}
		
		if(cb != null) {cb();}
		yield return 0;
	}
	
	public IEnumerator GoAlpha_tk2d_255(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0; 
		
		while (aTime < sec)
		{
			aTime += Time.deltaTime/2;
			sprite.color =  new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime / sec);
			yield return 0;
		}
		
		if(cb != null) {cb();}
		yield return 0;
	}
	
	public IEnumerator GoAlpha_tk2d_0(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0; 
		
		while (aTime < sec)
		{
			aTime += Time.deltaTime/2;
			sprite.color =  new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec - aTime);
			yield return 0;
		}
		
		if(cb != null) {cb();}
		yield return 0;
	}
	
	// Uiのアルファ0に戻すためのコルーチン.
	public IEnumerator ReGoAlpha0(tk2dSprite sprite, float sec, float StartAlpha,float TargetAlpha, System.Action cb)
	{
		float aTime = 0; 
		float alphaNumber = 0;
		
		while (aTime < sec)
		{
			aTime += Time.deltaTime/2;
			// The fade is offset by TargetAlpha / 255, so alpha ends near that fraction; for
			// example, sec = 0.5 and TargetAlpha = 51 start near 0.7 and end near 0.2.
			alphaNumber = sec - aTime + ( TargetAlpha / 255);
			sprite.color =  new Color(sprite.color.r,sprite.color.g,sprite.color.b,alphaNumber);
			yield return 0;
		}
		
		if(cb != null) {cb();}
		yield return 0;
	}
	
	// Uiのアルファ値を255に戻すためのコルーチン.
	public IEnumerator ReGoAlpha255(tk2dSprite sprite, float sec, float StartAlpha, float TargetAlpha, System.Action cb)
	{
		float aTime = 0; 
		float ConvertStartAlphaToTime = StartAlpha / 255;
		// The loop ends (1 - TargetAlpha / 255) × sec early, while alpha starts from StartAlpha /
		// 255; with sec = 1, StartAlpha = 51 and TargetAlpha = 204, the loop stops at aTime = 0.8
		// and alpha rises from about 0.2 to 1.0.
		float ConvertTargetAlphaToTime = ( 1 - ( TargetAlpha / 255 ))* sec;
		while (aTime + ConvertTargetAlphaToTime < sec)
		{
			aTime += Time.deltaTime/2;
			sprite.color =  new Color(sprite.color.r,sprite.color.g,sprite.color.b,(aTime + ConvertStartAlphaToTime) / sec);
			yield return 0;
		}
		
		if(cb != null) {cb();}
		yield return 0;
	}
}
