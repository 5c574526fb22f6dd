/*
 * Opens a web view over the area covered by the webbase sprite. escape_wall_on starts a coroutine
 * that waits briefly, creates a new web view object, loads the page, shows it and fits its margins
 * to the sprite's screen rectangle. VisibilityOff hides the most recently created view, so it
 * needs escape_wall_on to have run first.
 */
using UnityEngine;
using System.Collections;

public class AdEscapeWall : MonoBehaviour {

	public string UrlMenu;

	WebViewObject webViewObjectMenu;

	public Vector3 BasePos;

	public Vector3 BtnPos;

	BoxCollider boxCollider;
	
	public tk2dSprite webbase;
	
	public void Awake(){
	}
	
	public void Start(){
	}

	public void escape_wall_on(){
		StartCoroutine("escape_wall_disp");
	}

	IEnumerator escape_wall_disp() {
		Debug.Log("Escape_Wall_Start!!!!!");
		yield return new WaitForSeconds(0.001f);
		
		UrlMenu = "http://ads.example/ap_bana/escape_wall_and.php?os=1&aid=YOUR_AID";
		Debug.Log ("http://ads.example/ap_bana/escape_wall_and.php?os=1&aid=YOUR_AID");
		
		webViewObjectMenu = (new GameObject("webViewObjectMenu")).AddComponent<WebViewObject>();
		webViewObjectMenu.Init(
			cb: (msg)=>{
				Debug.Log(string.Format("CallFromJS[{0}]", msg));
			});
		
		webViewObjectMenu.LoadURLWithData(UrlMenu);
		
		webViewObjectMenu.SetVisibility(true);
		// Margins are pixel distances from each screen edge; top subtracts from Screen.height
		// because screen y counts up from the bottom, so a sprite top at y 900 on a 960-high
		// screen gives a top margin of 60.
		webViewObjectMenu.SetMargins((int)Camera.main.WorldToScreenPoint(new Vector3(webbase.renderer.bounds.min.x,0 , 0)).x,((Screen.height - (int)Camera.main.WorldToScreenPoint(new Vector3(0 , webbase.renderer.bounds.max.y, 0)).y)) , (Screen.width - (int)Camera.main.WorldToScreenPoint(new Vector3(webbase.renderer.bounds.max.x,0 , 0)).x),(int)Camera.main.WorldToScreenPoint(new Vector3(0 , webbase.renderer.bounds.min.y, 0)).y);
	}

	public void VisibilityOff(){
		webViewObjectMenu.SetVisibility(false);
	}

}
