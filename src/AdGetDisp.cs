/*
 * Measures the Android display on first launch and stores the density, two scale ratios and a
 * Tablet or Mobile class in PlayerPrefs. Awake skips the measurement once the "Dpi" key exists, so
 * later launches keep the stored values.
 */
using UnityEngine;
public class AdGetDisp : MonoBehaviour {
  void Awake ()
  {
    if (!PlayerPrefs.HasKey("Dpi"))
    {
      GetDispInfo();
    }
	}
	void GetDispInfo ()
  {
	    AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
	    AndroidJavaClass  player  = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
      AndroidJavaObject activity  = player.GetStatic<AndroidJavaObject>("currentActivity");

	    AndroidJavaObject windowmanager 	= activity.Call<AndroidJavaObject>("getWindowManager");
	    AndroidJavaObject windowdisplay   = windowmanager.Call<AndroidJavaObject>("getDefaultDisplay");

	    if (activity != null && windowmanager != null && windowdisplay != null)
	    {
	    windowdisplay.Call("getMetrics", metrics);
      float _dpiratio;
      float _webdpiratio;

      // densityDpi is a bucketed density. The known buckets get fixed ratios, with _dpiratio
      // scaling down to the 160 baseline and _webdpiratio scaling up from it.
      int _dpi = metrics.Get<int>("densityDpi");

      switch (_dpi) //Dpi毎の処理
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
      // Any other density is divided out directly, e.g. 213 gives 160/213 ≈ 0.751 and 213/160 ≈
      // 1.331.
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


      // Pixels divided by the physical dots per inch on each axis give inches, e.g. 1080x1920 at
      // 440 dpi is about 2.45 by 4.36 in.
      float _widthIN  = _widthPixels  / _xdpi;
      float _heightIN = _heightPixels / _ydpi;

      double _diagonalIN = Mathf.Sqrt((_widthIN * _widthIN ) + (_heightIN * _heightIN));

      // Diagonals above 6.5 inches count as Tablet, so the 2.45 by 4.36 example, with a diagonal
      // near 5.0, is stored as Mobile.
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
}
