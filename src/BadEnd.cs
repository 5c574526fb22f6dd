/*
 * Plays the bad ending. Once the FadeAnime overlay fades out, Start_ reveals five blood sprites
 * one at a time, fades in the logo and cat, sets a hint caption, then fades the blood away and
 * brings up the home button. SceneChange fades the cat out and only then fades the overlay in,
 * shows AnnouncementText and returns to Title through GoHome. logToServer sends one anonymous
 * record alongside. Fades are per-frame coroutines that end with an optional callback.
 */
using UnityEngine;
using System.Collections;

public class BadEnd : MonoBehaviour 
{
	private UISprite BtnHome; 
	private UISprite FadeAnime; 
	
	private tk2dSprite Logo;
	private tk2dSprite Cat;
	private tk2dSprite CatMouse;
	private GameObject Words;
	/// <summary>
	/// The array is fixed at five entries, and Start looks them up as Blood0 to Blood4, so the
	/// scene must hold objects with exactly those names.
	/// </summary>
	private tk2dSprite[] Blood=new tk2dSprite[5];
	
	UILabel AnnouncementText;

//--
	void Start () 
	{
		PlayerPrefs.SetString("PlayName","Seconds");
        //stagemanagerないからここで設定
		BtnHome = GameObject.Find("BtnHome").GetComponent<UISprite>() ;
		FadeAnime = GameObject.Find("FadeAnime").GetComponent<UISprite>() ;	
		for(int a =0;a<Blood.Length;a++)
		{
			Blood[a] = GameObject.Find("Blood"+a.ToString()).GetComponent<tk2dSprite>() ;	
		}
		
		Logo = GameObject.Find("Logo").GetComponent<tk2dSprite>() ;	
		Cat = GameObject.Find("Cat").GetComponent<tk2dSprite>() ;	
		CatMouse = GameObject.Find("CatMouse").GetComponent<tk2dSprite>() ;	
		Words = GameObject.Find("Words") ;
		Words.SetActive(false);
		
		AnnouncementText = GameObject.Find("AnnouncementText").GetComponent<UILabel>();

		//フェードインが終わったら、ストーリー読み始める
		StartCoroutine(UIGoAlpha0( FadeAnime, 0.5f,() => {
			FadeAnime.gameObject.collider.enabled = false;
			StartCoroutine(Start_()) ;
		}));
		
		//サーバーに各種情報を送る（無記名、ワンタイム）
		StartCoroutine("logToServer");
	}

	IEnumerator Start_ () 
	{
		for(int a =0; a<Blood.Length; a++)
		{
			// Blood is revealed by enabling renderers, not by alpha, so each sprite appears at
			// once, one every 0.5 s, about 2.5 s before the logo starts.
			Blood[a].gameObject.renderer.enabled = true;
			yield return new WaitForSeconds (0.5f) ;
		}
		//ロゴと画像をフェードイン
		StartCoroutine( GoAlpha255( Logo,0.5f,() => {
			Words.SetActive(true);
		}));
		
		StartCoroutine( GoAlpha255( Cat,0.5f,() => {
			// The mouth sprite switches on only after the cat has fully faded in, about 1 s later
			// given the halved time step.
			CatMouse.gameObject.renderer.enabled = true;
		}));
				
		yield return new WaitForSeconds (4.0f) ;
		GameObject.Find("WordsText").GetComponent<UILabel>().text = "女王様の問題を解くには\nもう一度、4つの部屋に戻って\nヒントを探してみるといいにゃ";
		
		yield return new WaitForSeconds (1.5f) ;
		// All five blood fades and the button fade start in the same frame and run in parallel.
		for(int a =0; a<Blood.Length; a++)
		{
			StartCoroutine( GoAlpha0(Blood[a], 0.5f,() => {
				}));
		}
		StartCoroutine( UIGoAlpha255(BtnHome, 0.5f,() => {
			BtnHome.gameObject.collider.enabled = true;
		}));
		yield return new WaitForSeconds (1.0f) ;

	}

	void SceneChange()
	{
        //	ボタンの当たり判定一時消し
        BtnHome.gameObject.collider.enabled = false;
			
        //決定音効果
        SoundManager.Instance.PlaySE("Btn");
			

		// The overlay fade starts from the cat fade's callback, so the cat is gone (about 2 s for
		// sec 1) before the screen begins to darken.
		StartCoroutine( GoAlpha0( Cat, 1f,() => {
        StartCoroutine( UIGoAlpha255(FadeAnime, 0.5f,() => 
        {
				AnnouncementText.enabled=true;
	            //ストーリー終わったら初めに戻る
	        	StartCoroutine("GoHome");
        }));
		}));
	}
	
    //スタート画面へ
    IEnumerator GoHome()
    {
        yield return new WaitForSeconds (2.0f) ;
        Application.LoadLevel("Title");
    }

	// サーバーに無記名でplayデータを格納処理
	IEnumerator logToServer() 
	{
		WWWForm form = new WWWForm();
		// PHP側のハッシュ計算の仕様に合わせて、"int"で格納する
		form.AddField("myHash", PlayerPrefs.GetInt("myHash"));
		form.AddField("os", PlayerPrefs.GetInt("os"));
		// clearstage 1 sets this ending's record apart from the values the other endings post.
		form.AddField("clearstage", 1);
		
		WWW www = new WWW("http://game-server.example/monoqloalice/clear_update.php", form);
		yield return www;
	}

	//UISpriteのAlpha値変更
	public IEnumerator UIGoAlpha255( UISprite sprite, float sec, System.Action cb)
	{
		float aTime=0;
		while(aTime<sec)
		{
		// Elapsed time grows by half of deltaTime, so sec 0.5 takes about 1 s; the loop ends once
		// elapsed reaches sec.
		aTime +=Time.deltaTime/2;
		sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime/sec);
		yield return 0;
		}

	if(cb!=null)cb();
	yield return 0;
	}

	public IEnumerator UIGoAlpha0( UISprite sprite, float sec, System.Action cb)
	{
		float aTime=0;
		while(aTime<sec)
		{
		aTime +=Time.deltaTime/2;
		// Remaining time is divided by sec, so alpha runs from 1 to 0 for any sec.
		sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,(sec-aTime)/sec);
		yield return 0;
		}

	if(cb!=null)cb();
	yield return 0;
	}
	//---SpriteのAlpha値変更

	public IEnumerator GoAlpha255( tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime=0;
		while(aTime<sec)
		{
		aTime +=Time.deltaTime/2;
		sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime/sec);
		yield return 0;
		}

	if(cb!=null)cb();
	yield return 0;
	}
	
	public IEnumerator GoAlpha0( tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime=0;
		while(aTime<sec)
		{
		aTime +=Time.deltaTime/2;
		sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,(sec-aTime)/sec);
		yield return 0;
		}

	if(cb!=null)cb();
	yield return 0;
	}

}
