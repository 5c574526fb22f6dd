/*
 * Switches the scene's ad slots between native banner and icon objects and web-view replacements,
 * following modes stored in PlayerPrefs, and opens wall screens on demand. Awake reads the global
 * "adEnable" switch, records display metrics on first launch and hides the escape UI when ads are
 * off. It then runs AdControllStart, which reads each enabled slot's mode and calls that slot's
 * controller. The controllers cache component references and, for "webview", destroy the native
 * object and start the web view; the public Show and Hide methods later dispatch on the same mode
 * fields using those cached references. Start looks up the wall objects that the pause handler and
 * MoreApp can switch on, and Update turns taps on the "MoreApp" and "StoreApp" colliders into
 * actions.
 */
using UnityEngine;

public class AdManager : MonoBehaviour {
  //_______________________________________________________
  //DebugMode作成→ファイル読み込みで起こる障害を探る

  public bool DebugMode = false;

  //_______________________________________________________
  //adcrops用プラグイン
  private AndroidJavaClass plugin;

  //_______________________________________________________
  //LeapAd表示機能　部位制御用
  //Icon==true
  public bool IconControll = false;
  //Banner==true
  public bool BannerControll = false;
  //BigBanner==true
  public bool BigBannerControll = false;

  //_______________________________________________________
  //表示ネンド部位テスト
  public string TargetIconBaseName;
  //情報格納
  public string TargetBannerBaseName;
  /// <summary>
  /// Base name passed to the second web-view banner by BannerController2.
  /// </summary>
  public string TargetBannerBaseName2;
  /// <summary>
  /// Base name passed to the web-view big banner by BigBannerController.
  /// </summary>
  public string TargetBigBannerBaseName;

  //_______________________________________________________
  //変数宣言
  //Action検索用
  private GameObject MoreAppBtn;

  //エスケープアイコン表示用
  private GameObject AdEscapeIcon;

  //ネンドアイコンを囲うフレーム
  private GameObject AdIconFrame;

  //Scene遷移において削除するアイコン改造性誕生
  private GameObject TargetIconBase;
  private GameObject TargetBannerBase;
  private GameObject TargetBigBannerBase;

  //エスケープ_OFF制御
  private GameObject EscapeWall;
  /// <summary>
  /// Component on Escape_wall, cached in Start; escape_wall_on is called on it right after the wall
  /// object is activated.
  /// </summary>
  private AdEscapeWall AEW;

  //for Pausemode
  private GameObject QuestionWall;

  //----------------------------------------------------------------
  private AdWebViewIcon adwebviewicon;
  /// <summary>
  /// Cached in IconController when AdNendIcon exists. AdShowIcon and AdHideIcon use it in both
  /// "nend" and "webview" modes.
  /// </summary>
  private NendAdIcon nendadicon;
  private NendAdIcon nendadicon2;

  /// <summary>
  /// Filled by the controllers from the scene objects of the matching names; each stays null when
  /// its object is absent.
  /// </summary>
  private NendAdBanner nendadbanner;
  private NendAdBanner nendadbanner2;
  private NendAdBanner nendmiddlebanner;
  private NendAdBanner nendbigbanner;

  /// <summary>
  /// Web-view slot components, set only when their slot's controller runs with mode "webview".
  /// </summary>
  private AdWebViewBanner adwebviewbanner;
  private AdWebViewBanner adwebviewbanner2;
  private AdWebViewBanner adwebviewbigbanner;

  //_______________________________________________________
  //広告ON/OFFチェック
  public bool AdFlg;

  //生成フラグ
  private bool IconOnFlg;
  /// <summary>
  /// Set in AdControllStart when a slot's native object is found; BigBannerOnFlg gates the
  /// big-banner branch of SceanMove.
  /// </summary>
  private bool BannerOnFlg;
  private bool BigBannerOnFlg;

  //メモリー移送用
  public string BannerMode1;
  /// <summary>
  /// Mode strings copied from PlayerPrefs in AdControllStart. The controllers and the Show and Hide
  /// methods switch on them, and any value other than "nend" or "webview" makes those methods do
  /// nothing.
  /// </summary>
  public string BannerMode2;
  public string BigBannerMode;
  public string IconadMode;

//-------------------------------------------------------
	//ToolsBaseにAdManagerを置くことで2扉のしくみができる

	void Awake () {
    // Ads are on only when the stored "adEnable" string is exactly "adon"; a missing key reads as
    // an empty string and leaves them off.
    if (PlayerPrefs.GetString("adEnable") == "adon")
    {
      AdFlg = true;
    }
    else
    {
      AdFlg = false;
    }

    // Display metrics are measured once per install, and the "Dpi" key marks that this has been
    // done.
    if (!PlayerPrefs.HasKey("Dpi"))
    {
      GetDispInfo();
    }

    // Find runs twice, first as the existence test and then to cache the object. GameObject.Find
    // skips inactive objects, so an icon that is already hidden is left alone.
    if (AdFlg == false && GameObject.Find("AdEscapeIcon"))
    {
      //エスケープアイコン非表示
      AdEscapeIcon = GameObject.Find("AdEscapeIcon");
      AdEscapeIcon.SetActive(false);
    }

    if (AdFlg == false && GameObject.Find("AdIconFrame"))
    {
      //エスケープアイコン非表示
      AdIconFrame = GameObject.Find("AdIconFrame");
      AdIconFrame.SetActive(false);
    }

    // Runs last so the slot setup sees the final AdFlg value.
    AdControllStart();
  }

  //---------------------------------------------------------
  //pluginData
  private void AdControllStart()
  {
    //アイコン用
    if (IconControll && AdFlg == true)
    {
      //Mode check
      IconadMode = PlayerPrefs.GetString("IconadMode");
      // The icon slot is set up only when its native object AdNendIcon is in the scene;
      // IconController then also needs TargetIconBaseName.
      if (GameObject.Find("AdNendIcon") != null)
      {
        //Iconフラグ
        IconOnFlg = true;
        IconController();
      }
    }

    //バナー用
    if (BannerControll && AdFlg == true)
    {
      //Mode check
      BannerMode1 = PlayerPrefs.GetString("BannerMode1");

      // Both banner slots share the BannerControll switch, and each is set up only if its own
      // native object exists.
      if (GameObject.Find("NendAdBanner") != null)
      {
        BannerOnFlg = true;
        BannerController1();
      }
    }

    //バナー用
    if (BannerControll && AdFlg == true)
    {
      //Mode check
      BannerMode2 = PlayerPrefs.GetString("BannerMode2");

      if (GameObject.Find("NendAdBanner2") != null)
      {
        BannerOnFlg = true;
        BannerController2();
      }
    }

    //----------------------------------------------------
    //BigBanner
    if (BigBannerControll && AdFlg == true)
    {
      //Mode check
      BigBannerMode = PlayerPrefs.GetString("BigBannerMode");

      // The big banner is set up only when AdNendBigBanner exists, which BigBannerController
      // relies on for its first Find.
      if (GameObject.Find("AdNendBigBanner") != null)
      {
        BigBannerOnFlg = true;
        BigBannerController();
      }
    }
  }

  //---------------------------------------------------------
  private void Start () {
    //adcrops_cheatTool用プラグインStart
    plugin = new AndroidJavaClass ("com.app.supp.shinrun.AdcropsCustomizeDemoActivity");


    //AdEscapeForPause--------------------------------------
    //プレハブ検索
    if (GameObject.Find("Escape_wall"))
    {
      //オブジェクト読み込み
      EscapeWall = GameObject.Find("Escape_wall");
      // EscapeWall and AEW are assigned only when Escape_wall is active at Start; the "EscapeWall"
      // cases in OnApplicationPause and MoreApp use both.
      AEW = GameObject.Find("Escape_wall").GetComponent<AdEscapeWall>();
    }

    //QuestionWall検索
    if (Application.loadedLevelName == "Title" || Application.loadedLevelName == "HappyEnd" || Application.loadedLevelName == "TrueEnd")
    {
      // QuestionWall is looked up only in the Title, HappyEnd and TrueEnd scenes, so the
      // "QuestionWall" mode cases rely on running in one of these scenes.
      QuestionWall = GameObject.Find("QuestionWall");
    }


    //広告フラグ判断、アクションボタン検索
    if (AdFlg == false && GameObject.Find("MoreApp"))
    {
      //消しておこう
      MoreAppBtn = GameObject.Find("MoreApp");
      // With ads off the MoreApp button is deactivated, so the Update raycast can no longer hit
      // it.
      MoreAppBtn.SetActive(false);
    }
  }
  //------------------------------------------------------
  private void Update () {

    //タイトル以外でのActionボタン==タイトルへ戻る
    if(Input.touchCount > 0)//タッチ中
    {
      // Acts once per tap, when the first touch ends, not while it is held.
      if(Input.GetTouch(0).phase == TouchPhase.Ended)
      {
        // Casts from the main camera through the touch point. Only 3D colliders are hit, and the
        // hit object's name picks the action.
        Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

        //処理
        RaycastHit hit = new RaycastHit();

        //ヒットしたら
        if (Physics.Raycast(ray, out hit))
        {
          switch (hit.transform.name)
          {
          case "MoreApp":
            Debug.Log("MoreApp == ON");
            MoreApp();
            break;
          case "StoreApp":
            Debug.Log("StoreApp == ON");
            // StoreApp opens a fixed address in the external browser.
            Application.OpenURL("http://bit.ly/1k6V9r7");
            break;
          default:
            break;
          }
        }
      }
    }
  }


  //OnApplicationPause
  void OnApplicationPause(bool Pause)
  {
    if (PlayerPrefs.GetString("adEnable") == "adon")
    {
      //Pause==falseでアプリが起動している状態になる
      if (Pause == false)
      {

        // On return to the foreground the stored "onPauseAdmode" picks what to show, defaulting to
        // "good" when the key is missing; unknown values show nothing.
        switch (PlayerPrefs.GetString ("onPauseAdmode" ,  "good"))
        {
        case "imobile" :
          //imobileインタースティシャル
          ImobileInterstitial imobileInterstitial = GameObject.Find("ImobileInterstitial").GetComponent<ImobileInterstitial> ();
          imobileInterstitial.Disp ();
          Debug.Log ("AdManager__Imobile==wall==ON");
          break;
        case "adcrops":
          //"ad_cropsClose"
          AndroidJavaClass plugin2 = new AndroidJavaClass ("com.app.supp.shinrun.AdcropsCustomizeDemoActivity");
          plugin2.CallStatic("adcrops");
          break;
        case "EscapeWall":
          //Escapewallを出す
          EscapeWall.SetActive(true);
          AEW.escape_wall_on();
          break;

        case "QuestionWall":
          QuestionWall.SetActive(true);
          break;
        case "appp" :
          //appp_cheatTool用プラグインStart_View
          AndroidJavaClass plugin4 = new AndroidJavaClass ("com.amoad.amoadsdk.unity.WallPlugin");
          AndroidJavaClass activity4   = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
          // The wall plugin takes the current Android activity, read from UnityPlayer's static
          // currentActivity field.
          AndroidJavaObject activity_obj4 = activity4.GetStatic<AndroidJavaObject> ("currentActivity");
          plugin4.CallStatic ("showWall", activity_obj4);
          break;
        case"good":
          //gooda_cheatTool用プラグインStart_View
          if(Application.loadedLevelName != "Title")
          {
            AndroidJavaClass plugin3 = new AndroidJavaClass ("jp.actkey.goodad.goodadunity");
            AndroidJavaClass activity3   = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity_obj3 = activity3.GetStatic<AndroidJavaObject> ("currentActivity");
            plugin3.CallStatic ("goodadon", activity_obj3); //gooda_cheatTool用プラグインStart_View
          }
          break;
        default :
          break;
        }
      }
    }
  }

  //----------------------------------------------------------
  void MoreApp()
  {
    // Picks the wall by "WallMode", defaulting to "appp" when the key is unset; unknown values do
    // nothing.
    switch (PlayerPrefs.GetString ("WallMode" ,  "appp")) {//wallcheatTool用プラグインStart_View
    case "adcrops"://開発テスト用
      AndroidJavaClass plugin1 = new AndroidJavaClass ("com.app.supp.shinrun.AdcropsCustomizeDemoActivity");
      plugin1.CallStatic("adcrops");
      break;
    case "EscapeWall":
      //Escapewallを出す
      EscapeWall.SetActive(true);
      AEW.escape_wall_on();
      break;

    case "QuestionWall":
      QuestionWall.SetActive(true);
      break;
    case "appp":
      //appp_cheatTool用プラグインStart_View
      AndroidJavaClass plugin2 = new AndroidJavaClass ("com.amoad.amoadsdk.unity.WallPlugin");
      AndroidJavaClass activity2   = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
      AndroidJavaObject activity_obj2 = activity2.GetStatic<AndroidJavaObject> ("currentActivity");

      //プラグイン実行
      plugin2.CallStatic ("showWall", activity_obj2);
      break;
    default :
      break;
    }
  }

  public void BigBannerController()
  {
    // The native big banner is cached first so that AdShowBigBanner and AdHideBigBanner can use it
    // in "nend" mode.
    nendbigbanner = GameObject.Find("AdNendBigBanner").GetComponent<NendAdBanner>();

    switch (BigBannerMode)
    {
    case "nend":
      Debug.Log("AdManager__NEND_BigBanner_ON");
      break;
    case "webview":
      //デバイスサイズに合わせて比率を変更する
      Debug.Log("AdManager__WebView_BigBanner_ON");
      // In "webview" mode the native object is destroyed and the scene's AdWebViewBigBanner is
      // started at TargetBigBannerBaseName; later Show and Hide calls go to the web view.
      Destroy(GameObject.Find("AdNendBigBanner"));
      adwebviewbigbanner = GameObject.Find("AdWebViewBigBanner").GetComponent<AdWebViewBanner> ();
      //name,xsize,ysize,
      //nend 320 x 50
      //ad-stir 320 x 50
      adwebviewbigbanner.WebViewBannerDisp(TargetBannerBaseName: TargetBigBannerBaseName);
      break;
    default :
      break;
    }
  }

  public void BannerController1()
  {
    // Either banner controller refreshes both native banner references, so running both leaves
    // both cached.
    if (GameObject.Find("NendAdBanner")) {
      nendadbanner = GameObject.Find("NendAdBanner").GetComponent<NendAdBanner>();
    }
    if (GameObject.Find("NendAdBanner2")) {
      nendadbanner2 = GameObject.Find("NendAdBanner2").GetComponent<NendAdBanner>();
    }

    switch (BannerMode1)
    {
    case "nend":
      Debug.Log("AdManager__NEND_Banner_ON");
      break;
    case "webview":
      Debug.Log("AdManager_webviewbanner_Banner_ON");
      //デバイスサイズに合わせて比率を変更する
      Debug.Log("AdManager__WebView_Banner_ON");
      // Only the first slot's native banner is removed; the second slot follows BannerMode2 in
      // BannerController2.
      if (GameObject.Find("NendAdBanner") ) {
        Destroy(GameObject.Find("NendAdBanner"));
      }
      adwebviewbanner = GameObject.Find("AdWebViewBanner").GetComponent<AdWebViewBanner> ();
      //name,xsize,ysize,
      //nend 320 x 50
      //ad-stir 320 x 50
      adwebviewbanner.WebViewBannerDisp(TargetBannerBaseName: TargetBannerBaseName);
      break;
    default :
      break;
    }
  }

  public void BannerController2()
  {
    if (GameObject.Find("NendAdBanner")) {
      nendadbanner = GameObject.Find("NendAdBanner").GetComponent<NendAdBanner>();
    }
    if (GameObject.Find("NendAdBanner2")) {
      nendadbanner2 = GameObject.Find("NendAdBanner2").GetComponent<NendAdBanner>();
    }

    switch (BannerMode2)
    {
    case "nend":
      Debug.Log("AdManager__NEND_Banner_ON");
      break;
    case "webview":
      Debug.Log("AdManager_webviewbanner_Banner_ON");
      //デバイスサイズに合わせて比率を変更する
      Debug.Log("AdManager__WebView_Banner_ON");
      // Removes only the second slot's native banner, leaving the first slot as BannerMode1 set
      // it.
      if (GameObject.Find("NendAdBanner2") ) {
        Destroy(GameObject.Find("NendAdBanner2"));
      }
      adwebviewbanner2 = GameObject.Find("AdWebViewBanner2").GetComponent<AdWebViewBanner> ();
      //name,xsize,ysize,
      //nend 320 x 50
      //ad-stir 320 x 50
      adwebviewbanner2.WebViewBannerDisp(TargetBannerBaseName: TargetBannerBaseName2);
      break;
    default :
      break;
    }
  }

  public void IconController()
  {
    // A null name skips all icon setup and only logs, so the icon fields stay unset.
    if(TargetIconBaseName != null)
    {
      // TargetIconBase is null if no active object has this name, and the "webview" branch below
      // sets its tag, so the name must resolve in that mode.
      TargetIconBase = GameObject.Find(TargetIconBaseName);
      Debug.Log("AdManager__" + TargetIconBaseName + " == Find == OK");


      if (GameObject.Find("AdNendIcon")) {
        nendadicon = GameObject.Find("AdNendIcon").GetComponent<NendAdIcon>();
      }
      if (GameObject.Find("AdNendIcon2")) {
        nendadicon2 = GameObject.Find("AdNendIcon2").GetComponent<NendAdIcon>();
      }

      Debug.Log("AdManager__IconAdMode" + PlayerPrefs.GetString ("IconadMode"));
      switch (IconadMode)
      {
      case "nend":
        Debug.Log("AdManager__NendIconOn");
        break;
      case "webview":
        //プレハブにタグを取り付ける
        //これでScene遷移でIconのHide&Destroyが行われなくなる
        TargetIconBase.tag = ("webicon");
        adwebviewicon = GameObject.Find("AdWebViewIcon").GetComponent<AdWebViewIcon>();
        //name,xsize,ysize,
        //nend 150 x 150
        //ad-stir 150 x 150
        adwebviewicon.WebIconDisp(TargetIconBaseName: TargetIconBaseName);
        Debug.Log("AdManager__WebIconOn");
        break;
      default :
        break;
      }
    }

    else
    {
      Debug.Log("TargetIconBaseName==Null!!");
    }
  }

  //全ての広告表示
  public void AdShowBanner()
  {
    // Each Show and Hide method checks the same flags as AdControllStart and uses the references
    // its controller cached, so it relies on that controller having run with the same mode.
    if (AdFlg && BannerControll)
    {
      switch (BannerMode1)
      {
      case "nend":
        nendadbanner.Show();
        break;
      case "webview":
        adwebviewbanner.VisibilityOn();
        break;
      default :
        break;
      }
    }}

  public void AdShowBanner2()
  {
    if (AdFlg && BannerControll)
    {
      switch (BannerMode2)
      {
      case "nend":
        nendadbanner2.Show();
        break;
      case "webview":
        adwebviewbanner2.VisibilityOn();
        break;
      default :
        break;
      }
    }}
  public void AdShowBigBanner()
  {
    if (AdFlg && BigBannerControll)
    {
      Debug.Log("BigBannerMode == "+BigBannerMode);
      switch (BigBannerMode)
      {
      case "nend":
        nendbigbanner.Show ();
        break;
      case "webview":
        adwebviewbigbanner.VisibilityOn();
        break;
      default :
        break;
      }
    }}

  public void AdShowIcon()
  {
    if (AdFlg && IconControll)
    {
      switch (IconadMode)
      {
      case "nend":
        nendadicon.Show();
        break;
      case "webview":
        // In "webview" icon mode both the native icon and the web-view icon are shown, and the
        // hide methods pair them the same way.
        nendadicon.Show();
        adwebviewicon.VisibilityOn();
        break;
      default :
        break;
      }
    }
  }

  public void AdShowIcon2()
  {
    if (AdFlg && IconControll)
    {
      switch (IconadMode)
      {
      case "nend":
        nendadicon2.Show();
        break;
      case "webview":
        nendadicon2.Show();
        // Both icon slots share the single web-view icon, so showing either slot turns it on.
        adwebviewicon.VisibilityOn();
        break;
      default :
        break;
      }
    }
  }

  //----------------------------------------------------------
  //全ての広告表示消去
  public void AdHideBanner()
  {
    if (AdFlg && BannerControll)
    {
      Debug.Log("BannerMode == " + BannerMode1);
      switch (BannerMode1)
      {
      case "nend":
        nendadbanner.Hide();
        break;
      case "webview":
        adwebviewbanner.VisibilityOff();
        break;
      default :
        break;
      }
    }
  }

  public void AdHideBanner2()
  {
    if (AdFlg && BannerControll)
    {
      Debug.Log("BannerMode == " + BannerMode2);
      switch (BannerMode2)
      {
      case "nend":
        nendadbanner2.Hide();
        break;
      case "webview":
        adwebviewbanner2.VisibilityOff();
        break;
      default :
        break;
      }
    }
  }

  public void AdHideBigBanner()
  {
    if (AdFlg && BigBannerControll)
    {
      Debug.Log("BigBannerMode == "+BigBannerMode);
      switch (BigBannerMode)
      {
      case "nend":
        nendbigbanner.Hide ();
        break;
      case "webview":
        adwebviewbigbanner.VisibilityOff();
        break;
      default :
        break;
      }
    }
  }

  public void AdHideIcon()
  {
    if (AdFlg && IconControll)
    {
      Debug.Log("IconadMode == " + IconadMode);
      switch (IconadMode)
      {
      case "nend":
        nendadicon.Hide();
        break;
      case "webview":
        nendadicon.Hide();
        adwebviewicon.VisibilityOff();
        break;
      default :
        break;
      }
    }
  }

  public void AdHideIcon2()
  {
    if (AdFlg && IconControll)
    {
      Debug.Log("IconadMode == " + IconadMode);
      switch (IconadMode)
      {
      case "nend":
        nendadicon2.Hide();
        break;
      case "webview":
        nendadicon2.Hide();
        adwebviewicon.VisibilityOff();
        break;
      default :
        break;
      }
    }
  }

  //----------------------------------------------------------
  //画面遷移時のアイコン&BigBannerの処理
  public void SceanMove()
  {
    // Only writes log lines. In "imobile" icon mode it prints the base's tag, which needs
    // TargetIconBase to have been found.
    if (AdFlg == true && IconadMode == "imobile" && IconControll)
    {
      Debug.Log ("AdManager__imobile_TargetIconBaseTag==" + TargetIconBase.tag);

      //今後アイコンは消えませんので

      Debug.Log ("AdManager__imobile_Icon_Hide&Destroy");
    }

    if (BigBannerMode == "imobile" && BigBannerOnFlg && BigBannerControll)
    {
      Debug.Log ("AdManager__imobile_BigBanner_Hide&Destroy");
    }
  }

  //使わん
  public void BigBannerShow()
  {
  }

  //使わん
  public void BigBannerHide()
  {
  }

  //使わん
  public void IconShow()
  {
  }

  //使わん
  public void IconHide()
  {
  }

  public void IconDestroy()
  {
  }

  /// <summary>
  /// Same measurement as AdGetDisp, storing Dpi, DpiRatio, WebDpiRatio and Device in PlayerPrefs,
  /// plus a log line for each Android object that is not found.
  /// </summary>
  private void GetDispInfo (){
    AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
    AndroidJavaClass  player  = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    AndroidJavaObject activity  = player.GetStatic<AndroidJavaObject>("currentActivity");
    if (activity == null)
    {
      Debug.Log ("aso_Activity object no found!");
    }

    AndroidJavaObject windowmanager 	= activity.Call<AndroidJavaObject>("getWindowManager");

    if (windowmanager == null)
    {
      Debug.Log ("aso_Window Manager object not found!");
    }

    AndroidJavaObject windowdisplay   = windowmanager.Call<AndroidJavaObject>("getDefaultDisplay");
    if (windowdisplay == null)
    {
      Debug.Log ("aso_Display object not found!");
    }

    if (activity != null && windowmanager != null && windowdisplay != null)
    {
      windowdisplay.Call("getMetrics", metrics);

      float _dpiratio;
      float _webdpiratio;

      int _dpi = metrics.Get<int>("densityDpi");

      // Fixed ratios for the common buckets, e.g. 240 gives 0.666 and 1.5; other densities use
      // 160/dpi and dpi/160.
      switch (_dpi)
      {

      case 120:
        _dpiratio = 1.333f;
        _webdpiratio = 0.75f;
        break;

      case 160:
        _dpiratio = 1f;
        _webdpiratio = 1f;
        break;

      case 240:
        _dpiratio = 0.666f;
        _webdpiratio= 1.5f;
        break;

      case 320:
        _dpiratio = 0.5f;
        _webdpiratio= 2f;
        break;

      case 480:
        _dpiratio = 0.333f;
        _webdpiratio = 3f;
        break;

      default:
        _dpiratio = 160f / _dpi;
        _webdpiratio= _dpi / 160f;
        break;
      }
       PlayerPrefs.SetInt(   "Dpi"     , _dpi        );   //DPIを保存
       PlayerPrefs.SetFloat( "DpiRatio", _dpiratio     );   //DpiRatioを取得
       PlayerPrefs.SetFloat( "WebDpiRatio", _webdpiratio ); //Webビューに適した比率を

      int _widthPixels  = metrics.Get<int>("widthPixels");
      int _heightPixels = metrics.Get<int>("heightPixels");

      float _xdpi = metrics.Get<float>("xdpi");
      float _ydpi = metrics.Get<float>("ydpi");


      float _widthIN  = _widthPixels  / _xdpi;
      float _heightIN = _heightPixels / _ydpi;

      double _diagonalIN = Mathf.Sqrt((_widthIN * _widthIN ) + (_heightIN * _heightIN));

      // A 6.5 inch diagonal is the dividing line, e.g. 1600x2560 at 320 dpi is 5 by 8 inches,
      // about 9.43, so Tablet.
      if (_diagonalIN > 6.5)
      {
         PlayerPrefs.SetString("Device","Tablet");
      }
      else
      {
         PlayerPrefs.SetString("Device","Mobile");
      }
    }
    else
    {
      return;
    }
  }

  //DebugParameter____________________________________________________________
  void OnGUI() {
    // When DebugMode is on, draws a centred column of the stored ad modes and display values, one
    // label every 60 pixels down from y=50.
    if (DebugMode)
    {
      GUIStyle style = new GUIStyle();
      style.fontSize = 25;
      style.alignment = TextAnchor.MiddleCenter;
      style.normal.textColor = Color.white;
      style.wordWrap = true;

      float deltaY = 60;
      float width = 300;
      float height = 40;
      float y = 50;
      // Centres the 300-pixel labels; Screen.width/2 is integer division, e.g. a width of 1080
      // gives 540 - 150 = 390.
      float x = (Screen.width / 2) - (width / 2);

      GUI.Label(new Rect(x, y, width, height), ("adEnable == "+PlayerPrefs.GetString("adEnable")), style);
      y += deltaY;
      GUI.Label(new Rect(x, y, width, height), ("bannermode == "+PlayerPrefs.GetString("BannerMode")), style);
      y += deltaY;
      GUI.Label(new Rect(x, y, width, height), ("bigbannermode == "+PlayerPrefs.GetString("BigBannerMode")), style);
      y += deltaY;
      GUI.Label(new Rect(x, y, width, height), ("iconadmode == "+PlayerPrefs.GetString("IconadMode")), style);
      y += deltaY;
      GUI.Label(new Rect(x, y, width, height), ("wallmode == "+PlayerPrefs.GetString("WallMode")), style);
      y += deltaY;

      //DPI
      GUI.Label(new Rect(x, y, width, height), ("Dpi == "+ PlayerPrefs.GetInt( "Dpi" ) ), style);
      y += deltaY;
      GUI.Label(new Rect(x, y, width, height), ("DpiRatio == "+ PlayerPrefs.GetFloat( "DpiRatio" ) ), style);
      y += deltaY;
      GUI.Label(new Rect(x, y, width, height), ("WebDpiRatio == "+ PlayerPrefs.GetFloat( "WebDpiRatio" ) ), style);
      y += deltaY;
      GUI.Label(new Rect(x, y, width, height), ("Device == "+ PlayerPrefs.GetString( "Device" )), style);
    }
  } //OnGUI終端
}
