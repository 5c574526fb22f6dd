/*
 * Sets up each scene. For numbered stage scenes it parses the stage number, posts a one-time
 * challenge record, hides the between-stage joint panel and shows the stage number on it. Save
 * handles a stage clear: it records the clear locally and posts it. It then opens the joint panel
 * with a large ad banner or, on stage 25, fades the fade sprite in and loads the ending scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageManager : MonoBehaviour {

    //ジョイント
    AdManager AM;
    BtnManager btnManager;
    /// <summary>
    /// Digit sprites for the stage number: index 0 holds the tens digit, index 1 the units digit.
    /// </summary>
    public tk2dSprite[] jointStageNo = new tk2dSprite[2];
    public tk2dSprite FadeAnime;
    //---文字列処理----
    string AllClear = "";
    string ApplicationName;

    //---ステージ情報---
    int NowStage;
    int ClearStage;
    GameObject Rectangle;

    GameObject JointObj;
	// Use this for initialization
	void Start () {
        //AdMob
        AM = GameObject.Find("Ad").GetComponent<AdManager>();
        btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();

        //セーブステージを取ってStage回りの進行をする
        ClearStage = PlayerPrefs.GetInt("ClearStage",0);
        
        ApplicationName = Application.loadedLevelName.Substring(0, 2);
        // GameObject.Find returns only active objects, so this hides a Rectangle object if one is
        // active at start.
        if (GameObject.Find("Rectangle"))
        {
            GameObject.Find("Rectangle").SetActive(false);
        }
        // Named non-stage scenes skip all stage setup; every other scene name must be a
        // two-character prefix plus an integer, or int.Parse throws.
        switch (Application.loadedLevelName)
        {
            //ステージ進行に重要じゃないシーンもここに
            case "TrueEnd":
                break;
            case "StageSelect":
                break;
            case "Ending1":
                break;
            case "Ending2":
                break;
            case "Op":
                break;
            case "Result1":
                break;
            case "Result2":
                break;
                
            //Stageの処理はほかでは書きません
            default:
                NowStage = int.Parse(Application.loadedLevelName.Substring(2));

                //チャレンジ画面
                if (PlayerPrefs.GetString("CharengeStage"+NowStage.ToString(),string.Empty)==string.Empty)
                {
                    // The marker is written before the request is sent, so each stage posts its
                    // challenge record at most once per device, even if the request fails.
                    PlayerPrefs.SetString("CharengeStage" + NowStage.ToString(), "End");
                    StartCoroutine(logToCharengeServer());
                }

                FadeAnime = GameObject.Find("tk2dFade").GetComponent<tk2dSprite>();
                AM = GameObject.Find("Ad").GetComponent<AdManager>();
                JointObj = GameObject.Find("Joint");
                // The joint panel starts hidden; EnableJoint shows it after a clear.
                JointObj.SetActive(false);
                SetJointStageNo();
                break;
        }
	}

    void SetJointStageNo()
    {
        // Stage 7 sets index 1 to "7" and leaves index 0 untouched; stage 14 sets "1" and "4".
        // Only the first two characters of the number are shown.
        if (NowStage < 10)
        {
            jointStageNo[1].SetSprite(NowStage.ToString());
        }
        else if (NowStage >= 10)
        {
            string no = NowStage.ToString() ;
            //５でも双説題指ならなんか挿す、そうじゃないから2値で考えましょ
            string _firstNo = no.Substring(0, 1);
            string _lastNo = no.Substring(1,1);
            jointStageNo[0].SetSprite(_firstNo);
            jointStageNo[1].SetSprite(_lastNo);
        }
    }
    public void Save()
    {
        AudioController.Play("StageClear");
        if (btnManager.clearBtn.activeSelf)
        {
            btnManager.clearBtn.SetActive(false);
        }
        // The clear marker is written once per stage; a repeat clear keeps the existing value.
        if (PlayerPrefs.GetString("ClearStage"+NowStage.ToString(), string.Empty) == string.Empty)
        {
            PlayerPrefs.SetString("ClearStage" + NowStage.ToString(), "Clear");
        }
        StartCoroutine("logToServer");
        //次に進むかエンディング入かの選択的命令
        if (NowStage != 25)
        {
            StartCoroutine("EnableJoint");
        }
        else
        {
            // Stage 25 is the last: instead of the joint panel it fades FadeAnime in over 2
            // seconds of fade time and then loads the "ED" scene.
            StartCoroutine(GoAlpha255(FadeAnime, 2f, ()=>Application.LoadLevel("ED")));
        }
    }
    //簡易チャレンジ方フォーム連動---------------
    IEnumerator logToCharengeServer()
    {
        WWWForm form = new WWWForm();

        form.AddField("myHash",PlayerPrefs.GetInt("myHash"));
        form.AddField("os", PlayerPrefs.GetInt("os"));
        form.AddField("charengestage", NowStage);
		WWW www = new WWW("http://game-server.example/app/charenge_update.php", form);
		
		yield return www;
    }

    IEnumerator logToServer()
    {
        //ハッシュを送りましょう
        WWWForm form = new WWWForm();
        form.AddField("myHash",PlayerPrefs.GetInt("myHash"));
        form.AddField("os", PlayerPrefs.GetInt("os"));
        // While AllClear is empty, as its initializer leaves it, the cleared stage number is
        // included in the post.
        if (AllClear == string.Empty)
        {
            form.AddField("clearstage", NowStage);
        }
        WWW www = new WWW("http://game-server.example/app/clear_update.php",form);
        yield return www;
    }

    IEnumerator EnableJoint()
    {
        // Waits one frame before showing the ad and the panel.
        yield return null;
        AM.AdShowBigBanner();
        JointObj.SetActive(true);
    }

    //だんだん明るく
    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0.0f;

        //カメラを明るくする
        while (aTime < sec)
        {
            // Time advances at half speed, so the fade takes twice sec in real time. With sec 2 at
            // 60 fps, aTime grows about 0.0083 per frame and alpha reaches 1 after roughly 240
            // frames, about 4 seconds.
            aTime += Time.deltaTime / 2.0f;

            //spriteの倍率を加算して変更していく
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);

            yield return 0;
        }

        //FadeOutを知らせる
        if (cb != null)
        {
            // The callback runs only after the last alpha step, so a scene load starts once the
            // sprite is at full alpha.
            cb();
        }
        yield return 0;
    }
}
