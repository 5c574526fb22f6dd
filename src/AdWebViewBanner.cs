/*
 * Shows a footer web view banner whose place is derived from a tk2d sprite in the scene.
 * WebViewBannerDisp reads the DPI ratios and device string from PlayerPrefs, picks the base sprite
 * and page for one of two footer names, creates and loads a new web view, then sets its margins by
 * the Inspector-chosen size and position. It shows the banner at once only when automaticDisplay
 * is set; otherwise VisibilityOn does it later.
 */
using UnityEngine;

public class AdWebViewBanner : MonoBehaviour {

	[SerializeField]
    private AdWebViewBanner.BannerSize bannersize;

	[SerializeField]
	private DisplayPosition  displayposition;

	public bool automaticDisplay;

	string UrlAdWebViewBanner;

	WebViewObject webViewObjectBanner;

	int BannerSize_Y ;

	int BannerSize_x ;

	/// <summary>
	/// The four margins are fields, so a value that a branch does not reassign keeps whatever an
	/// earlier call left in it.
	/// </summary>
	int left;

	int top;

	int right;

	int bottom;

	GameObject AdWebViewBannerBase ;

	 enum  BannerSize{
		SIZE_320x50,
		SIZE_300x250
	}

	//位置の定数
	 enum  DisplayPosition{
		Top_Center,
		Bottom_Center,
		Custom
	}

	// Use this for initialization
	void Awake () {
	}
	void Start () {
	
	}
	
	public void WebViewBannerDisp(string TargetBannerBaseName){
		
		// PlayerPrefs.GetFloat returns 0 for a key never stored, which would make the scaled
		// banner size below zero pixels.
		Debug.Log ("TargetBannerBaseName:" + TargetBannerBaseName);
		
		//Dpi比を取得
		float PlayerdpiRatio = PlayerPrefs.GetFloat ("DpiRatio");
		
		//web用Dpiを取得
		float PlayerWebdpiRatio = PlayerPrefs.GetFloat ("WebDpiRatio");
		
		//AndroidかIphoneか判断
		string device = PlayerPrefs.GetString ("Device");
		
		
		// Only FooterBannerBase and FooterBannerBase2 assign AdWebViewBannerBase and pick a URL;
		// for any other name both fields keep their earlier values, so one of those names must
		// have been used before.
		if(GameObject.Find(TargetBannerBaseName) != null){
			Debug.Log ("AdWebViewBanner"+TargetBannerBaseName+" == Found");
			//フッタを持ってくる
			if(TargetBannerBaseName  == "FooterBannerBase"){
				AdWebViewBannerBase = GameObject.Find("FooterBannerBase");	
			}
			if(TargetBannerBaseName  == "FooterBannerBase2"){
				AdWebViewBannerBase = GameObject.Find("FooterBannerBase2");	
			}

		} else {
			Debug.Log ("AdWebViewBanner"+TargetBannerBaseName+" == NotFound");
		}
		
		//位置指定、Topからの位置を求める  スクリーン画面の高さ − Tk2dオブジェクトの高さ * ｗｅｂＤｐｉ比
		top = (int)(Screen.height - AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * PlayerWebdpiRatio);
		
		//画面横中心 （スクリーン画面の幅 − Tk2dオブジェクトの幅 * ｗｅｂＤｐｉ比） /２
		left = (int)((Screen.width - AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x * PlayerWebdpiRatio) * 0.5f);
		
		if(TargetBannerBaseName == "FooterBannerBase"){
			UrlAdWebViewBanner = "http://ads.example/monoqloalice/footer.php?aid=YOUR_AID&os=android&device="+device;
		}else if(TargetBannerBaseName == "FooterBannerBase2"){
			UrlAdWebViewBanner = "http://ads.example/monoqloalice/footer2.php?aid=YOUR_AID&os=android&device="+device;
		}			
		
		Debug.Log ("UrlAdWebViewBanner :" + UrlAdWebViewBanner);
		Debug.Log ("UrlAdWebViewBanner == " + UrlAdWebViewBanner );
		webViewObjectBanner = (new GameObject("webViewObjectBanner")).AddComponent<WebViewObject>();
		webViewObjectBanner.Init(
			cb: (msg)=>{
				Debug.Log(string.Format("CallFromJS[{0}]", msg));
			});
		
		webViewObjectBanner.LoadURLWithData (UrlAdWebViewBanner);
		
		// On entry top and left describe a centred footer: on a 720x1280 screen, a 320x100 sprite
		// with WebDpiRatio 1.5 gives top 1280-150 = 1130 and left (720-480)*0.5 = 120.
		switch (bannersize) {
			//もし、SizeX : 320のとき
			case BannerSize.SIZE_320x50:
				switch (displayposition) {
				// Top_Center reuses the footer offset as the bottom margin, so the view fills a
				// band of the banner's height from the top edge; right = left keeps it centred.
				case DisplayPosition.Top_Center:
					//左位置はそのまま
					//GameObject_Height分だけ、topを移動
					bottom = top;
					top = 0;
					right = left;
					webViewObjectBanner.SetMargins (left, top, right, bottom);
					break;	
				// Bottom_Center keeps the footer top, and bottom keeps its field value, which is 0
				// unless an earlier Top_Center or Custom call set it.
				case DisplayPosition.Bottom_Center:
					//左位置はそのまま
					right = left;
					webViewObjectBanner.SetMargins (left, top, right, bottom);
					break;	
				// Custom aligns the top-left corner to the base sprite's world bounds on screen
				// and sizes the view to half the untrimmed sprite size times WebDpiRatio; left 100
				// and width 200*0.5*1.5 = 150 on a 720-wide screen give right 470.
				case DisplayPosition.Custom:
					//左位置をbannerStaticのｘ座標に揃える
					left = (int)Camera.main.WorldToScreenPoint(new Vector3(AdWebViewBannerBase.renderer.bounds.min.x,0 , 0)).x;
					//上位置をbanner_staticのy座標に合わせる
					top = (int)(Screen.height - Camera.main.WorldToScreenPoint(new Vector3(0 ,AdWebViewBannerBase.renderer.bounds.max.y, 0)).y);
					//右位置をbanner_staticの右端に合わせる
					right = Screen.width - (left + (int)(AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x * 0.5 * PlayerWebdpiRatio));
					//下位置をbanner_staticの下端に合わせる。
					bottom = Screen.height - (top + (int)(AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * 0.5 * PlayerWebdpiRatio));
					//Webviewのmarginを設定
					webViewObjectBanner.SetMargins (left, top, right, bottom);
					break;
				}
				break;	
			case BannerSize.SIZE_300x250:
				
				switch (displayposition) {
				case DisplayPosition.Top_Center:
				//左位置はそのまま
					bottom = top;
					top = 0;
					right  = left;
					webViewObjectBanner.SetMargins(left, top, right, bottom);
					break;	
				case DisplayPosition.Bottom_Center:
					//左位置はそのまま
					right	= left;
					webViewObjectBanner.SetMargins(left, top, right, bottom);
					break;	
				// Here Custom takes left as Screen.width * DpiRatio - 300, so 720 * 0.5 gives 60;
				// top, right and bottom follow the 320x50 Custom rule.
				case DisplayPosition.Custom:
					//左位置はDpi比から算出
					left 	= (int)(Screen.width * PlayerdpiRatio - 300);
					//上位置をbanner_staticのy座標に合わせる
					top = (int)(Screen.height - Camera.main.WorldToScreenPoint(new Vector3(0 ,AdWebViewBannerBase.renderer.bounds.max.y, 0)).y);
					
					//右位置をbanner_staticの右端に合わせる
					right = Screen.width -( left + (int)(AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x * 0.5 * PlayerWebdpiRatio));
					//下位置をbanner_staticの下端に合わせる。
					bottom = Screen.height - (top + (int)(AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * 0.5 * PlayerWebdpiRatio));
					webViewObjectBanner.SetMargins (left, top, right, bottom);
					break;
				}
				break;
		}
		
		// Both visibility methods act on the view created by the latest call.
		if (automaticDisplay) {
			webViewObjectBanner.SetVisibility (true);	
		}
		
	}
	
	public void VisibilityOn(){
		webViewObjectBanner.SetVisibility(true);
	}
	
	public void VisibilityOff(){
		webViewObjectBanner.SetVisibility(false);
	}
}
