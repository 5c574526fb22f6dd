/*
 * Shows a hint page for a stage in a web view below the toolbar and hides the ad icon and banners
 * while it is open. HintShow records positions and starts HintView, which logs the view to the
 * server and creates the web view. SetVisibilityOn and SetVisibilityOff must come after it, since
 * they use that view and the saved positions.
 */
using UnityEngine;
using System.Collections;

public class AdWebViewMenu : MonoBehaviour {

	AdManager AM;

	string UrlMenu;

	WebViewObject webViewObjectMenu;

	Vector3 MyPos;
	//アニメーション用の定数


	Vector3 BasePos;

	Vector3 BtnPos;

	tk2dSprite Btnbg;
	
	void Start () {
		AM = GameObject.Find ("Ad").GetComponent<AdManager>();
	}

	public void HintShow(int StNo){
		//ヒントメニューの原点位置
		MyPos = gameObject.transform.position;
		
		//startPoint：Menuの位置座標を取得
		BasePos = Camera.main.ScreenToWorldPoint (new Vector3(transform.position.x,transform.position.y, 0));
		
		//endPoint：ボタンの位置取得しておく
		BtnPos = Camera.main.ScreenToWorldPoint (new Vector3(Screen.width ,Screen.height, 0));
		
		StartCoroutine("HintView" , StNo);
	}
	
	public IEnumerator HintView(int StageNo) {
		tk2dSprite Toolbarbg = GameObject.Find ("Toolbarbg").GetComponent<tk2dSprite> ();
		StartCoroutine(logToServer());
		UrlMenu = "http://ads.example/monoqloalice/hint_android.php?os=1&aid=YOUR_AID&stage="+StageNo;
		webViewObjectMenu = (new GameObject("webViewObjectMenu")).AddComponent<WebViewObject>();
		webViewObjectMenu.Init(
			cb: (msg)=>{
				Debug.Log(string.Format("CallFromJS[{0}]", msg));
			});
		
		webViewObjectMenu.LoadURLWithData(UrlMenu);
		
		// The top margin is the toolbar sprite's untrimmed height, leaving the toolbar uncovered.
		webViewObjectMenu.SetMargins(0, (int)Toolbarbg.GetUntrimmedBounds().size.y, 0, 0);
		yield return 0;
	}
	
	public void SetVisibilityOn(){

		if(PlayerPrefs.GetString ("adEnable") == "adon"){
			AM.IconHide();
			AM.AdHideBanner();
			AM.AdHideBanner2();
		}

		//メニューを画面外の右下から座標を描いて表示する
		transform.position = new Vector3(BtnPos.x ,BtnPos.y,transform.position.z);

		webViewObjectMenu.SetVisibility(true);
	}

	public void SetVisibilityOff(){
		// Restores the position saved by HintShow; afterwards only the icon and the first banner
		// are shown again, not the second banner.
		transform.position = MyPos;

		webViewObjectMenu.SetVisibility(false);

		if(PlayerPrefs.GetString ("adEnable") == "adon"){
			AM.IconShow();
			AM.AdShowBanner();
		}
	}

	IEnumerator logToServer() {
		/* POST データ送信 */
		WWWForm form = new WWWForm();
		// Sends the stored myHash and os integers; the response is awaited but not read.
		form.AddField( "myHash", PlayerPrefs.GetInt ("myHash" ));
		form.AddField( "os", PlayerPrefs.GetInt ("os") );

		WWW www = new WWW("http://ads.example/monoqloalice/hint_update.php", form);
	
		yield return www;
	}
}
