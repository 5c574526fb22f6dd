/*
 * Plays the true ending in stages. After the FadeAnime overlay fades out, Update turns the clock
 * hand while a countdown runs, and when it reaches 5 it starts ClockStart once. ClockStart rings
 * the alarm, fades out the sound, the clocks and the FadeAnimeBG layer, then runs Start_, which
 * steps through five captions and fades in two logos and the home button. Twenty Efect sprites
 * blink on their own endless coroutine loops from Start onward. SceneChange fades the overlay in
 * and loads Title.
 */
using UnityEngine;
using System.Collections;

public class TrueEnd : MonoBehaviour 
{
	private UISprite BtnHome; 
	private UISprite FadeAnime; 
	
	private tk2dSprite[] Logo=new tk2dSprite[2] ;
	private tk2dSprite[] Efect=new tk2dSprite[20];
	private GameObject Words;
	/// <summary>
	/// Holds one period per Efect sprite, indexed by the same a, so it needs as many entries as
	/// Efect has (20).
	/// </summary>
	float[] FadeTime = {0.77f,1.0f,0.8f,0.6f,0.77f,0.8f,0.6f,0.7f,0.7f,1.0f,1.2f,1.1f,1.1f,1.2f,0.9f,0.9f,0.95f,0.95f,0.85f,0.85f};
	
	private int TextNo = 1;

//story
	private tk2dSprite[] alarm_clock=new tk2dSprite[4];
	/// <summary>
	/// Countdown that drives both the hand angle and the alarm trigger; Cnt2 starts at 0 and goes
	/// negative.
	/// </summary>
	float Cnt = 10.0f;
	float Cnt2;
    bool moveOk=true;
	GameObject alarm_clock2;
    bool move = false;

	tk2dSprite FadeAnimeBG;
	static System.Action le;

	private AudioSource Mysound;
//--
	
	void Update()
	{
        if (move)
        {
            Cnt -= Time.deltaTime;
            Cnt2 -= Time.deltaTime;
            // The int casts truncate toward zero, so the angle moves in whole degrees: after 2.5 s
            // Cnt is 7.5 and Cnt2 is -2.5, giving 7 + (-2) = 5.
            alarm_clock2.transform.localRotation = Quaternion.Euler(0, 0, (int)Cnt + (int)Cnt2);
            if (moveOk)
            {
                // (int)Cnt is 5 while Cnt is between 5 and 6, about 4 to 5 s after move turns on;
                // moveOk keeps ClockStart from starting again on each of those frames.
                if ((int)Cnt == 5)
                {
                    StartCoroutine(ClockStart());
                    moveOk = false;
                }
            }
        }
	}
	
	void Start () 
	{
		PlayerPrefs.SetString("PlayName","End");
        //stagemanagerないからここで設定
		BtnHome = GameObject.Find("BtnHome").GetComponent<UISprite>() ;
		FadeAnime = GameObject.Find("FadeAnime").GetComponent<UISprite>() ;	
		Logo[0] = GameObject.Find("Logo0").GetComponent<tk2dSprite>() ;	
		Logo[1] = GameObject.Find("Logo1").GetComponent<tk2dSprite>() ;	
		Words = GameObject.Find("Words") ;
		Words.SetActive(false);
		
		alarm_clock2 = GameObject.Find("alarm_clock2");
		FadeAnimeBG = GameObject.Find("FadeAnimeBG").GetComponent<tk2dSprite>();
		alarm_clock[0] = GameObject.Find("alarm_clock").GetComponent<tk2dSprite>();
		for(int a = 0;a<alarm_clock.Length-1;a++)
		{
			// Entries 1 to 3 come from alarm_clock0 to alarm_clock2, so the last one is found
			// under the same name as the alarm_clock2 field.
			alarm_clock[a+1] = GameObject.Find("alarm_clock"+a).GetComponent<tk2dSprite>();
		}
		
		for(int a=0;a<Efect.Length;a++)
		{
			Efect[a] = GameObject.Find("Efect"+a.ToString()).GetComponent<tk2dSprite>();
				// Even sprites start by fading out and odd ones by fading in, so neighbours blink
				// out of step.
				if(a%2==0){
					StartCoroutine(GoAlpha0255(a));
				}
				else{
					StartCoroutine(GoAlpha2550(a));
				}
		}
		Mysound = this.gameObject.GetComponent<AudioSource>();
		

		//フェードインが終わったら、ストーリー読み始める
		StartCoroutine(UIGoAlpha0( FadeAnime, 1f,() => {
            // The countdown starts only once the overlay has finished fading, about 2 s after
            // Start.
            move = true;
			FadeAnime.gameObject.collider.enabled = false;
		}));
		
		//サーバーに各種情報を送る（無記名、ワンタイム）
		StartCoroutine("logToServer");
	}

	IEnumerator ClockStart(){
        Mysound.Play();
		alarm_clock[0].GetComponent<Animation>().Play ("Alarm");
		yield return new WaitForSeconds (1.0f) ;
		
		// SoundPanissing sets volume to sec minus elapsed time, so from 1.5 it reaches 0 after
		// about 3 s; Start_ begins only when FadeAnimeBG has fully faded.
		StartCoroutine( SoundPanissing(Mysound, 1.5f,() => {
		}));
		StartCoroutine( GoAlpha0 (FadeAnimeBG ,1.5f,() => {
			FadeAnimeBG.gameObject.collider.enabled = false;
			StartCoroutine(Start_()) ;
		}));
		
		
		for(int a = 0; a<alarm_clock.Length ;a++)
		{
			// The clock fades use sec 0.6 and end in about 1.2 s, well before the background fade
			// ends.
			StartCoroutine (GoAlpha0(alarm_clock[a],0.6f,()=>{	}));
		}
	}

	IEnumerator Start_ () 
	{
		yield return new WaitForSeconds (1.0f) ;
		Words.SetActive(true);
		yield return new WaitForSeconds (3.5f) ;
		GameObject.Find("WordsText").GetComponent<UILabel>().text = "そこはウサギを\n追いかける前に居た\n川辺でした。";
		
		yield return new WaitForSeconds (3.5f) ;

		GameObject.Find("WordsText").GetComponent<UILabel>().text = "「おはよう、アリス」\nお姉さんが優しく声をかけます";
		
		yield return new WaitForSeconds (3.5f) ;
		GameObject.Find("WordsText").GetComponent<UILabel>().text = "「よく寝ていたわね\nそろそろお茶会の時間よ。」";
		
		yield return new WaitForSeconds (3.5f) ;
		GameObject.Find("WordsText").GetComponent<UILabel>().text = "アリスは起き上がり\nお姉さんにいま起こった\n不思議な出来事を話しました。";

		yield return new WaitForSeconds (3.5f) ;
		GameObject.Find("WordsText").GetComponent<UILabel>().text = "お姉さんは優しく\n微笑んでアリスの話を\n聞いてくれました。";

	
		yield return new WaitForSeconds (1.0f) ;

		//ロゴを2つフェードイン
		StartCoroutine( GoAlpha255( Logo[0],1f,() => {
			
		}));
		StartCoroutine( GoAlpha255( Logo[1],1f,() => {
			
		}));
		// The review popup is requested by message only once the button is visible and clickable.
		StartCoroutine( UIGoAlpha255(BtnHome, 1f,() => {
			BtnHome.gameObject.collider.enabled = true;

			//レビュー促すポップアップ表示
			GameObject.Find("UIManager").SendMessage("ReviewPopUp");
		}));
		yield return new WaitForSeconds (1.0f) ;
	}

	void SceneChange()
	{
        //	ボタンの当たり判定一時消し
        BtnHome.gameObject.collider.enabled = false;

        //決定音効果
        SoundManager.Instance.PlaySE("Btn");

		// Unlike the other endings, the Title scene loads straight from the fade callback with no
		// extra wait.
		FadeAnime.color = new Color(0,0,0,0);
        StartCoroutine( UIGoAlpha255(FadeAnime, 0.5f,() => 
        {
	        //ストーリー終わったらスタートに戻る
			Application.LoadLevel("Title");
        }));
	}

	// サーバーに無記名でplayデータを格納処理
	IEnumerator logToServer() 
	{
		WWWForm form = new WWWForm();
		// PHP側のハッシュ計算の仕様に合わせて、"int"で格納する
		form.AddField("myHash", PlayerPrefs.GetInt("myHash"));
		form.AddField("os", PlayerPrefs.GetInt("os"));
		form.AddField("clearstage", 3);
		
		WWW www = new WWW("http://game-server.example/monoqloalice/clear_update.php", form);
		yield return www;
	}

	//UISpriteのAlpha値変更
	public IEnumerator UIGoAlpha255( UISprite sprite, float sec, System.Action cb)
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

	public IEnumerator UIGoAlpha0( UISprite sprite, float sec, System.Action cb)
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
	//---SpriteのAlpha値変更

    //エフェクト

	IEnumerator GoAlpha0255(int i)
	{
		// Each cycle waits FadeTime, fades out, waits 1.2 times FadeTime, fades in, waits FadeTime
		// and then restarts itself. For index 0 (0.77 s) that is about 2.46 s between restarts,
		// and the loop keeps going for as long as the scene is loaded.
		yield return new WaitForSeconds (FadeTime[i]) ;
		StartCoroutine( GoAlpha0(Efect[i],FadeTime[i],() => {
			
		}));
		yield return new WaitForSeconds (FadeTime[i]*1.2f) ;
		StartCoroutine( GoAlpha255(Efect[i],FadeTime[i],() => {
			
		}));
		yield return new WaitForSeconds (FadeTime[i]) ;
		StartCoroutine (GoAlpha0255(i));
	}
	
	IEnumerator GoAlpha2550(int i)
	{
		
		yield return new WaitForSeconds (FadeTime[i]) ;
		StartCoroutine( GoAlpha255(Efect[i],FadeTime[i],() => {
			
		}));
		yield return new WaitForSeconds (FadeTime[i]*1.2f) ;
		StartCoroutine( GoAlpha0(Efect[i],FadeTime[i],() => {
			
		}));
		yield return new WaitForSeconds (FadeTime[i]) ;
		StartCoroutine (GoAlpha2550(i));
	}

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

	//だんだんと音を小さく消す処理
	public IEnumerator SoundPanissing( AudioSource audio, float sec, System.Action cb)
	{
		float aTime=0;
		while(aTime<sec)
		{
		aTime +=Time.deltaTime/2;
		audio.volume = sec-aTime;
		yield return 0;
		}

	if(cb!=null)cb();
	yield return 0;
	}

	static void lg()
	{
		Application.LoadLevel("Title");
	}

}
