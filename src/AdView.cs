/*
 * Shows a web page in a native web view laid over this object's renderer and closes it when the
 * object is tapped. AdViewDisp finds the background, starts a two-second timer that enables the
 * collider, creates the WebViewObject and loads a page built from a fixed id and the stored
 * "version" string. It then sets margins so the view covers the renderer's on-screen rectangle.
 * OnMouseDown hides the view and moves the background.
 */
using UnityEngine;
using System.Collections;
using System;

public class AdView : MonoBehaviour {
  private GameObject AdPackegeBg;
  private String UrlAdview;
  private WebViewObject webViewObjectAdView;

  private void AdViewDisp()
  {
    AdPackegeBg = GameObject.Find("AdPackegeBg");
    StartCoroutine (AdWindowColider ());

    UrlAdview = "http://ads.example/app/adview.php?os=android&aid="+10130+"&version="+PlayerPrefs.GetString("version");
    // create webview programatically.
    webViewObjectAdView = (new GameObject("webViewObjectAdView")).AddComponent<WebViewObject>();
    webViewObjectAdView.Init(msg => {
      Debug.Log(string.Format("CallFromJS[{0}]", msg));
    });


    webViewObjectAdView.LoadURLWithData(@UrlAdview);
    // Margins count inward from each screen edge, e.g. bounds projecting to x 100..980 and y
    // 400..1500 on a 1080x1920 screen give left 100, top 420, right 100 and bottom 400.
    webViewObjectAdView.SetVisibility(true);

    //負荷をとる計算はUPDATEで行うのはよろしくない
    webViewObjectAdView.SetMargins((int)Camera.main.WorldToScreenPoint(new Vector3(renderer.bounds.min.x,0,0)).x,
                                   Screen.height - (int)Camera.main.WorldToScreenPoint(new Vector3(0,renderer.bounds.max.y,0)).y,
                                   Screen.width  - (int)Camera.main.WorldToScreenPoint(new Vector3(renderer.bounds.max.x,0,0)).x,
                                   (int)Camera.main.WorldToScreenPoint(new Vector3(0,renderer.bounds.min.y,0)).y);
  }

  private void OnMouseDown()
  {
    AudioController.Play("btn");
    webViewObjectAdView.SetVisibility(false);
    // The background is moved, not deactivated, so GameObject.Find can still locate it by name
    // later.
    AdPackegeBg.transform.position = new Vector3(1500, 480, -300);
  }

  public IEnumerator AdWindowColider ()
  {
    yield return new WaitForSeconds(2.0f);
    // Unity sends OnMouseDown only through an enabled collider, so if it started disabled, taps
    // can close the view only after this runs.
    collider.enabled = true;
  }
}
