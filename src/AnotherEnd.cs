/*
 * Plays an ending scene in a timed sequence. Start waits for the black FadeAnime overlay to fade
 * out, then runs Start_, which fades in Logo and Alice, steps the WordsText caption through three
 * lines and reveals the home button. SceneChange disables that button, fades the overlay back in,
 * shows AnnouncementText and reaches the Title scene through GoHome. A single logToServer post
 * starts from Start alongside the sequence. Each fade is a per-frame coroutine that calls an
 * optional callback when it ends, and later steps are chained through those callbacks.
 */
using UnityEngine;
using System.Collections;

public class AnotherEnd : MonoBehaviour 
{
	private UISprite BtnHome; 
	private UISprite FadeAnime; 
	
	private tk2dSprite Logo;
	private tk2dSprite Alice;
	private GameObject Words;
	
	UILabel AnnouncementText;

//--
	void Start () 
	{
		//名前に「Third」がつくプレイヤーの格納情報を消しておく
		PlayerPrefs.SetString("PlayName","Third");
		PlayerPrefs.SetString("ThirdFirst","");
		BtnHome = GameObject.Find("BtnHome").GetComponent<UISprite>() ;
		FadeAnime = GameObject.Find("FadeAnime").GetComponent<UISprite>() ;	
		
		Logo = GameObject.Find("Logo").GetComponent<tk2dSprite>() ;	
		Alice = GameObject.Find("Alice").GetComponent<tk2dSprite>() ;	
		Words = GameObject.Find("Words") ;
		// Words stays hidden until the Logo fade-in finishes, when its callback turns it back on.
		Words.SetActive(false);
		
		AnnouncementText = GameObject.Find("AnnouncementText").GetComponent<UILabel>();

		//フェードインが終わったら、ストーリー読み始める
		StartCoroutine(UIGoAlpha0( FadeAnime, 1f, () => {
			// The overlay's collider goes off only after it is transparent, so input under it
			// stays blocked for the whole fade.
			FadeAnime.gameObject.collider.enabled = false;
			StartCoroutine(Start_()) ;
		}));
		
		//サーバーに各種情報を送る（無記名、ワンタイム）
		StartCoroutine("logToServer");
	}

	IEnumerator Start_ () 
	{
		//ロゴと画像をフェードイン
		StartCoroutine( GoAlpha255( Logo,1f,() => {
			Words.SetActive(true);
		}));
		
		StartCoroutine( GoAlpha255( Alice,1f,() => {
			
		}));
				
		// Each caption holds for 3.5 s, so the button starts to appear about 11.5 s after Start_
		// begins; its collider is enabled only when that fade completes.
		yield return new WaitForSeconds (3.5f) ;
		GameObject.Find("WordsText").GetComponent<UILabel>().text = "人々にまつり上げられ\n不思議の国の女王となりました。";
		
		yield return new WaitForSeconds (3.5f) ;
		GameObject.Find("WordsText").GetComponent<UILabel>().text = "アリスの治めるようになった\n不思議の国は\nいつまでも、いつまでも栄えました。";
		
		yield return new WaitForSeconds (3.5f) ;
		GameObject.Find("WordsText").GetComponent<UILabel>().text = "そしてアリスも\n不思議の国と共に\nいつまでも・・・";

		yield return new WaitForSeconds (1.0f) ;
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
			
        // Alpha is reset to zero first, so the overlay starts fully transparent whatever value the
        // earlier fade left on it.
        FadeAnime.color = new Color(0,0,0,0);
        StartCoroutine( UIGoAlpha255(FadeAnime, 0.5f,() => 
        {
				AnnouncementText.enabled=true;
	            //ストーリー終わったら初めに戻る
	        	StartCoroutine("GoHome");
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
		// Each ending posts its own clearstage value, 2 here; the request is awaited but its
		// response is not read.
		form.AddField("clearstage", 2);
		
		WWW www = new WWW("http://game-server.example/monoqloalice/clear_update.php", form);
		yield return www;
	}

	//UISpriteのAlpha値変更
	public IEnumerator UIGoAlpha255( UISprite sprite, float sec, System.Action cb)
	{
		float aTime=0;
		while(aTime<sec)
		{
		// Elapsed time grows by half of deltaTime, so a fade lasts twice sec in real time: sec 1
		// takes about 2 s.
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
		// Alpha is sec minus elapsed time, so with the sec of 1 passed from Start it runs from 1
		// down to 0.
		sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec-aTime);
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
		sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec-aTime);
		yield return 0;
		}

	if(cb!=null)cb();
	yield return 0;
	}

}
