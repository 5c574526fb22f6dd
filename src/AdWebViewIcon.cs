/*
 * Places a single icon web view over a named sprite. WebIconDisp measures the sprite's on-screen
 * width, requests a page sized to it, fits margins to the sprite's screen rectangle and shows it
 * if automaticDisplay is set. The object name webViewObjectIcon guards against a second view, and
 * iconDestory removes that object so a later call can create a new one.
 */
using UnityEngine;

public class AdWebViewIcon : MonoBehaviour {

	public bool automaticDisplay;
	
	string UrlIcon;

	WebViewObject webViewObjectIcon;

	GameObject Adobject;
	
	
	
	void Awake() {
	}
	// Use this for initialization
	void Start () {
		
	}
	//Iconを表示 引数　スプライトで登録したオブジェクトの名前
	public void WebIconDisp(string TargetIconBaseName) {
		Adobject = GameObject.Find(TargetIconBaseName);

		// Pixel width of the sprite times DpiRatio; a sprite spanning 100 pixels with a ratio of
		// 1.5 sends iconsize 150.
		int SpriteSize = (int)((Camera.main.WorldToScreenPoint(new Vector3(Adobject.renderer.bounds.max.x, 0 , 0)).x - Camera.main.WorldToScreenPoint(new Vector3(Adobject.renderer.bounds.min.x,0 , 0)).x) * PlayerPrefs.GetFloat("DpiRatio") );

		// When an icon view already exists, this call changes nothing, not even its margins.
		if(GameObject.Find("webViewObjectIcon")==null){
			Debug.Log("AdWebViewIcon==DispStart");
			UrlIcon = "http://ads.example/monoqloalice/icon.php?os=android&aid=YOUR_AID&device="+PlayerPrefs.GetString ("Device")+"&iconsize="+SpriteSize;
			Debug.Log ("UrlIcon ==>" +UrlIcon);
			webViewObjectIcon = (new GameObject("webViewObjectIcon")).AddComponent<WebViewObject>();
			
			webViewObjectIcon.Init(
				cb: (msg)=>{
					Debug.Log(string.Format("CallFromJS[{0}]", msg));
				});
			
			webViewObjectIcon.LoadURL(UrlIcon);
			// Margins are distances from each screen edge, with top and bottom flipped from
			// Unity's bottom-up screen y.
			webViewObjectIcon.SetMargins((int)Camera.main.WorldToScreenPoint(new Vector3(Adobject.renderer.bounds.min.x,0 , 0)).x,((Screen.height - (int)Camera.main.WorldToScreenPoint(new Vector3(0 , Adobject.renderer.bounds.max.y, 0)).y)) , (Screen.width - (int)Camera.main.WorldToScreenPoint(new Vector3(Adobject.renderer.bounds.max.x,0 , 0)).x),(int)Camera.main.WorldToScreenPoint(new Vector3(0 , Adobject.renderer.bounds.min.y, 0)).y);
			Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaa" + (int)Camera.main.WorldToScreenPoint(new Vector3(Adobject.renderer.bounds.min.x,0 , 0)).x);
			Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaa" + (Screen.height - (int)Camera.main.WorldToScreenPoint(new Vector3(0 , Adobject.renderer.bounds.max.y, 0)).y));
			Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaa" + (Screen.width - (int)Camera.main.WorldToScreenPoint(new Vector3(Adobject.renderer.bounds.max.x,0 , 0)).x));
			Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaa" + (int)Camera.main.WorldToScreenPoint(new Vector3(0 , Adobject.renderer.bounds.min.y, 0)).y);
			
			if(this.automaticDisplay ){
				webViewObjectIcon.SetVisibility(true);
			}
		}
	}
	
	public void VisibilityOff(){
		webViewObjectIcon.SetVisibility(false);
	}
	
	public void VisibilityOn(){
		webViewObjectIcon.SetVisibility(true);
	}
	
	public void iconDestory(){
		Destroy(GameObject.Find("webViewObjectIcon"));
	}
}
