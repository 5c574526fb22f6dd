// Stand-in for unity-webview (WebViewObject, with the LoadURLWithData of the game's fork):
// there is no web view on the stand-in device, so each call prints one line.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public delegate void Callback(string msg);

    public void Init(Callback cb = null)
    {
        Say("init");
    }

    public void LoadURL(string url)
    {
        Say("load " + url);
    }

    public void LoadURLWithData(string url)
    {
        Say("load-with-data " + url);
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        Say("margins " + left + "," + top + "," + right + "," + bottom);
    }

    public void SetVisibility(bool visibility)
    {
        Say("visible " + (visibility ? "true" : "false"));
    }

    void Say(string what)
    {
        UnityEngine.Engine.Print("[webview] " + gameObject.name + " " + what);
    }
}
