/*
 * Prepares the title screen. It makes sure the myHash, MyScore and os preferences exist, posts
 * them with the item count to the server, and sometimes shows a promotional alert. After a short
 * delay boot may show an ad banner, running InstallCheck to attach an InstallCheckPlugin and then
 * ableDisplay to test whether the advertised package is installed.
 */
using UnityEngine;
using System.Collections;

public class TitleManager : MonoBehaviour
{

	InstallCheckPlugin IC;
	string URL;
	
	void Awake ()
	{
		// Awake runs before Start, so AdPackegeBg is already set when boot later moves it.
		AdPackegeBg = GameObject.Find ("AdPackegeBg");
		GameObject.Find ("LoadXml").SendMessage ("LoadingXml");
	}
	GameObject AdPackegeBg;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine ("boot");
		
		//myHash　なければ作る
		if (!PlayerPrefs.HasKey ("myHash")) {
			// 9桁のIntのランダムな値を入れる
			int nRand = Random.Range (111111111, 999999999);
			// Random.Range with ints excludes its upper bound, so the stored value lies between
			// 111111111 and 999999998.
			PlayerPrefs.SetInt ("myHash", nRand);
		}
		
		//MyScore　なければ作る
		if (!PlayerPrefs.HasKey ("MyScore")) {
			PlayerPrefs.SetInt ("MyScore", 0);
		}
		
		//os 　なければ作る
		if (!PlayerPrefs.HasKey ("os")) {
			PlayerPrefs.SetInt ("os", 1);
		}
		
		// サーバーにログを送る
		StartCoroutine ("logToServer");
		
		//Title画面に戻ったら、10%の確率で、アプリ紹介バナー
		if(Application.loadedLevelName=="Title")
		if(Random.Range(0,100)<10)
		NativeAlertObject.ShowAlert("aid=ALERT_ID");
	}
	

	
	public IEnumerator boot ()
	{
		yield return new WaitForSeconds (0.3f);
		Debug.Log ("MoveCheck ======= " + 0);
		//なにかの確率をクリアすると、起動時、拡散バナーを出すか否かの処理
		if(Random.Range(0,10)<PlayerPrefs.GetInt("actadrate"))
		{
			// The check above treats actadrate as a chance out of ten: a value of 3 lets draws 0,
			// 1 and 2 pass, or 30%. If the key is missing, GetInt gives 0 and no banner is ever
			// tried.
			InstallCheck();
			//広告のパッケージがインストールされていなければ
			if(!ableDisplay())
			{
				Debug.Log ("MoveCheck ======= " + 1);
				//バナー前に表示しているものを、広告コンテンツの下に表示
				AdPackegeBg.transform.localPosition=new Vector3(320,480,-300);
				//広告コンテンツのバナー表示
				GameObject.Find ("AdView").SendMessage ("AdViewDisp");
			}

		}
	}
	

	void InstallCheck ()
	{         
		URL = "http://game-server.example/monoqloalice/actad.php?os=" + PlayerPrefs.GetInt ("os") + "&version=" + PlayerPrefs.GetString ("version");
		IC = this.gameObject.AddComponent<InstallCheckPlugin> ();
	}
	
	
	//広告バナーを表示するか判別
	//広告のパッケージがインストール済みかみる
	//インストール済みならtrue、なければfalseを返す
	public bool ableDisplay ()
	{
				// IC is assigned only in InstallCheck, so this must run after it, as boot does.
				if (IC.isInstalled (PlayerPrefs.GetString ("actadPackage"))) {
					Debug.Log ("MoveCheck ======= " + 2);
					return true;
				}
		
				else {
					Debug.Log ("MoveCheck ======= " + 3);
						return false;
		}
	}
	
	
	// サーバーにplayデータを格納処理
	IEnumerator logToServer ()
	{
		WWWForm form = new WWWForm ();
		form.AddField ("myHash", PlayerPrefs.GetInt ("myHash"));
		form.AddField ("MyScore", PlayerPrefs.GetInt ("MyScore"));
		form.AddField ("os", PlayerPrefs.GetInt ("os"));
		form.AddField ("getitemcount", PlayerPrefs.GetInt ("GetItemCnt"));
		
		WWW www = new WWW ("http://game-server.example/monoqloalice/clear_update.php", form);
		yield return www;
	}
}
