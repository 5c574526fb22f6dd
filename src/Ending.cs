/*
 * Plays the closing story one caption per tap, then fades to a finish image and a review prompt.
 * Start fades the cover sprite out through UIManager's coroutines and then shows the first
 * caption. Each BtnTap call advances through endingtext and swaps the picture at set steps. The
 * last step starts EnableReview, which times the closing fades. The other coroutines open store,
 * mail and share links, and the local ones fade tk2d sprites at the same half speed that UIManager
 * uses.
 */
using System;
using System.Collections;
using UnityEngine;

public class Ending : MonoBehaviour
{
	public UIManager uiManager;
	
	// マップクリア後フェード.
	public UISprite fadeAnime;
	
	private tk2dSprite WordsClose;

	public GameObject reviewPopUp;
	
	public UISprite endingSprite;
	public GameObject tapBtn;
	public UILabel uitext;
	/// <summary>
	/// Nine captions indexed by tapCount from 0 to 8; BtnTap treats index 8 as the end of the
	/// story.
	/// </summary>
	string[] endingtext = new string[]{ 
		"危機一髪のところでアリス達は\n奇妙な空間から抜け出すことができました。"
		,"しかしアリス達が目にしたのは\n怒りに満ちた不思議の国の\n住人達でした。"
		,"なぜ色を盗んだんだと\n皆白うさぎを怒りました。"
		,"白うさぎは、不思議の国の\n住人達から色のないことを\n馬鹿にされたので、"
		,"みんなを困らせてやろうと\n思ってやったと言って\n謝りました。"
		,"それを聞いた不思議の国の\n住人達は、自分達も悪かった\nっと言って白うさぎを\n許しました。"
		,"不思議の国の住人達と\n仲直りした白うさぎは、\n帰り方のわからないアリスを\n元の世界に戻してあげました。"
		,"元の世界に帰ってきたアリスは\n嬉しそうにお姉さんに\n今見てきたことを話しました。"
		,"家に戻る二人の上には、\n大きな虹がかかっていました。"
	};
	
	public UISprite fin;
	public UISprite reviewPanel;
	
	public int BtnTapCnt;
	
	/// <summary>
	/// Set by the first SelectSecene call, so any later call returns before loading a scene again.
	/// </summary>
	bool Screenchenge;

	/// <summary>
	/// Activates the cover sprite early so that it hides the scene before Start begins fading it
	/// out.
	/// </summary>
	void Awake()
	{
		if(fadeAnime.gameObject.activeSelf == false)
		{
			fadeAnime.gameObject.SetActive(true);
		}
	}

	void Start(){
		// GoAlpha0 with 1.0 runs for about two seconds of real time because it advances by half of
		// each frame's delta; only after that does the first caption appear.
		StartCoroutine(uiManager.GoAlpha0(fadeAnime, 1.0f, () => 
		       {
				BtnTap();
			}
		));
		
		SetBgm();
	}
	
	void SetBgm(){
		AudioController.Play("EndingBgm");
	}
	
	void GoHome(){
		Debug.Log("aaa");
		StartCoroutine(SelectSecene("Title"));
	}

	public GameObject btns;

	/// <summary>
	/// Index of the caption to show next; it reaches 8 and stays there once the ending sequence
	/// starts.
	/// </summary>
	int tapCount  = 0;
	public void BtnTap(){
		// The first call comes from Start rather than from a tap, so it plays no sound.
		if(tapCount != 0)
		{
			AudioController.Play("CloseBtnSound");
		}
                       
		uitext.text = endingtext[tapCount];
		// Pictures change only at captions 1, 3, 5, 6 and 7; the other captions keep the previous
		// picture, so caption 2 still shows ed_img2.
		if(tapCount == 1)
		{
			endingSprite.spriteName = "ed_img2";
		}else if(tapCount == 3)
		{
			endingSprite.spriteName = "ed_img3";
		}else if(tapCount == 5)
		{
			endingSprite.spriteName = "ed_img4";
		}else if(tapCount == 6)
		{
			endingSprite.spriteName = "ed_img5";
		}else if(tapCount == 7)
		{
			endingSprite.spriteName = "ed_img6";
		}else if ( tapCount == 8 )
		{
			// Caption 8 has already been set above; returning before the increment keeps tapCount
			// at 8.
			tapBtn.SetActive(false);
			StartCoroutine("EnableReview");
			return;
		}
		tapCount++;
	}
	
	
	/// <summary>
	/// The 4 s wait counts from the start of the two fades, which run as separate coroutines; at
	/// half speed the 1.6 s fade of fin lasts about 3.2 s, so it finishes before the popup appears.
	/// </summary>
	IEnumerator EnableReview()
	{
		yield return new WaitForSeconds(1.5f);
		
		StartCoroutine(uiManager.GoAlpha255(fadeAnime, 1.0f, () => 
		       {
			}
		));
		
		StartCoroutine(uiManager.GoAlpha255(fin, 1.6f, () => 
		       {
			}
		));
		
		yield return new WaitForSeconds(4.0f);
		
		reviewPopUp.SetActive(true);
		StartCoroutine(uiManager.GoAlpha255(reviewPanel, 0.3f, () => 
		       {
			}
		));
	}
			
	
	IEnumerator SelectSecene(string SeceneName)
	{
		if(Screenchenge) yield break;
		Screenchenge = true;
		Application.LoadLevel(SeceneName);
	}
	
	void GoReport(){
		StartCoroutine(Report());
	}
	
	void BtnMove(){
		//リセットボタンに移動
		Vector3 movePos = btns.transform.localPosition;
		movePos.y = 200;
		
		Go.to(btns.transform, 0.5f, new GoTweenConfig().localPosition(movePos,false)
			  .onComplete(c =>{
					reviewPopUp.SetActive(true);
				}
			)
			);
	}
	
	void ReviewClose(){
		AudioController.Play("btn");
		reviewPopUp.SetActive(false);
	}
	
	IEnumerator Review()
	{
		AudioController.Play("btn");
		yield return new WaitForSeconds(0.1f);
		// Storing ReviewFin before the store link opens stops UIManager.ReviewPopUp from moving
		// its popup into view again.
		String StorURL = PlayerPrefs.GetString("reviewurl");
		PlayerPrefs.SetString("ReviewFin", "Fin");
		Application.OpenURL(StorURL);
		reviewPopUp.SetActive(false);
	}
	
	IEnumerator Report()
	{
		AudioController.Play("btn");
		yield return new WaitForSeconds(0.3f);
		
		// 宛先のアドレス.
		string email = "support@mail.example";
		// 件名.
		string subject = "脱出ゲーム 不思議の国のアリス：不具合報告";
		
		subject = WWW.EscapeURL(subject).Replace("+", "%20");
		subject += "ver102";
		
		Application.OpenURL("mailto:" + email + "?subject=" + subject);
		
		reviewPopUp.SetActive(false);
	}
	
	IEnumerator Line()
	{
		AudioController.Play("btn");
		yield return new WaitForSeconds(0.3f);
		
		// The appended link comes from PlayerPrefs; if none is stored, the message simply ends at
		// the arrow.
		String MSG = "『脱出ゲーム 脱出ゲーム 不思議の国のアリス』アプリ！！→" + PlayerPrefs.GetString("lineurl", string.Empty);
		String URL = "http://line.me/R/msg/text/?" + WWW.EscapeURL(MSG);

	 	Application.OpenURL(URL);
	}
	
	IEnumerator Tweet()
	{
		AudioController.Play("btn");
		
		const string getMessageUrl = "http://share.example/game/twitter/str_a.php"; 
		
		WWWForm form = new WWWForm();
		// Posts com=1 and the saved MyScore (0 if unset); the response body becomes the tweet
		// text.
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
		if(PlayerPrefs.GetString("ReviewFin", string.Empty) ==string.Empty )
		{
		}
	}
	
	/// <summary>
	/// Alpha is written only while aTime / sec stays below 0.8, so with sec = 1 it climbs to about
	/// 0.79 and then holds there until the loop ends and the callback runs.
	/// </summary>
	IEnumerator GoAlpha204(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0; 
		
		while (aTime < sec)
		{
			aTime += Time.deltaTime/2;
			if( aTime / sec < 0.8f)
			{
				sprite.color =  new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime / sec);
			}
			yield return 0;
		}
		
		if(cb != null) {cb();}
		yield return 0;
	}
	
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb)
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
	/// A value of 255 fades in as aTime / sec; any other value fades out as sec - aTime, which ends
	/// at or below zero.
	/// </summary>
	IEnumerator GoAlpha_Tk2d(tk2dSprite sprite, float sec,int alpha, System.Action cb)
	{
		float aTime = 0; 
		
		while (aTime < sec)
		{
			aTime += Time.deltaTime/2;
			if(alpha == 255)
			{
				sprite.color =  new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime / sec);
			}else{
				sprite.color =  new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec - aTime);
			}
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
	
	// Uiのアルファ値を255に戻すためのコルーチン.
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
}
