/*
 * Registers an interstitial ad spot with the ad plugin when the object wakes and shows it on
 * request when ads are enabled; the plugin reports back through messages to the logging callbacks
 * below.
 */
using UnityEngine;

public class ImobileInterstitial : MonoBehaviour {
	
	private string gameobjectName;

	public string publisherId;
	
	public string mediaid;
	
	public string spotid;
	
	private bool ShowFlg;

	void Awake () {
		gameobjectName = gameObject.name;
		// Registers this object's name as observer before starting the spot, so the callbacks can
		// reach it; the three IDs must be set in the Inspector before Awake runs.
		IMobileSdkAdsUnityPlugin.addObserver (gameobjectName);
		IMobileSdkAdsUnityPlugin.register (publisherId,mediaid,spotid);
		IMobileSdkAdsUnityPlugin.start (spotid);
		}
	// Use this for initialization
	void Start () {
	
	}
	
	public void Disp(){
		if(PlayerPrefs.GetString("adEnable") == "adon"){
			
			Debug.Log("IMobileSdkAdsUnityPlugin.show==ID=="+spotid);
			IMobileSdkAdsUnityPlugin.show(spotid);
			Debug.Log("IMobileSdkAdsUnityPlugin.show!!!");
			
		}
	}

		void imobileSdkAdsDidReadyWithValue(string value) {
		Debug.Log("imobileSdkAdsSpotDidReady:"+value);
	}
	
	void imobileSdkAdsSpotDidFailWithValue(string value) {
		Debug.Log("imobileSdkAdsSpotDidFail:"+value);
	}
	
	void imobileSdkAdsSpotIsNotReady(string value) {
		Debug.Log("imobileSdkAdsSpotIsNotReady:"+value);
	}
	
	void imobileSdkAdsSpotDidClick(string value) {
		Debug.Log("imobileSdkAdsSpotDidClick:"+value);
	}
	
	void imobileSdkAdsSpotDidClose(string value) {
		Debug.Log("dev_imobileSdkAdsSpotDidClose:"+value);
	}
}
