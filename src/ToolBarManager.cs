/*
 * Positions the toolbars in Awake. It centers the footer banner at the bottom screen edge and
 * places the bottom toolbar according to whether ads are on. Both the bottom and top toolbars are
 * then offset by the stored ToolPos value.
 */
using UnityEngine;

public class ToolBarManager : MonoBehaviour {

    GameObject FooterBannerBase;
    GameObject BottomToolbar;
    GameObject TopToolBar;
    GameObject WordsText;

    int BannerSize_x;
    int BannerSize_Y;
    Vector3 ToolBarPos;

    void Awake()
    {
        BottomToolbar = GameObject.Find("BottomToolbar");
        TopToolBar = GameObject.Find("TopToolbar");
        FooterBannerBase = GameObject.Find("FooterBannerBase");
        WordsText = GameObject.Find("WordsText");
        //初期化時、中心にすることで分かりやすく
        Vector3 _worldPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2f, 0f, 0f));
        // Only x and y change; the banner keeps its own depth.
        FooterBannerBase.transform.position = new Vector3(_worldPos.x, _worldPos.y, FooterBannerBase.transform.position.z);

        // With ads off, the toolbar sits on the bottom edge. Otherwise it is raised by the banner
        // height times WebDpiRatio in screen pixels, so height 50 with ratio 2 gives 100. An unset
        // WebDpiRatio reads as 0, which also yields the bottom edge.
        if (PlayerPrefs.GetString("adEnable", "adon") != "adon")
        {
            ToolBarPos =  Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, 0f, 0f));
        }
        else
        {
            ToolBarPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, FooterBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * PlayerPrefs.GetFloat("WebDpiRatio"), 0f));
        }
        // Adds to the anchor's existing offset rather than replacing it.
        BottomToolbar.GetComponent<UIAnchor>().pixelOffset += Vector2.up * (ToolBarPos.y + PlayerPrefs.GetInt("ToolPos"));

        //抜け道判定が出た場合の最上部ツールバーをUIで作成した場合　の位置修正
        Vector3 _TopToolBarPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height,0f));        
        // The top toolbar is checked for null, but the bottom toolbar and banner are used without
        // a check and must exist.
        if (TopToolBar != null)
        {
            TopToolBar.transform.position = new Vector3(0f, _TopToolBarPos.y + PlayerPrefs.GetInt("ToolPos"), TopToolBar.transform.position.z);
        }
    }

    void BottomToolBarAnchor()
    {
        BottomToolbar.transform.position = new Vector3(BottomToolbar.transform.position.x,ToolBarPos.y + PlayerPrefs.GetInt("ToolPos"), BottomToolbar.transform.position.z);
        //_WordsTextは場合によってはない（バニーの確認だけですと、w_textが実装されていないため）
        if (WordsText != null)
        {
            // The offset grows by the frame's screen height each time this runs, since += is used.
            Camera _nowCamera = GameObject.Find("tk2dCamera").camera;
            Vector3 _wordsCPos = _nowCamera.WorldToScreenPoint(GameObject.Find("WordsCharaFrame").transform.position);
            WordsText.GetComponent<UIAnchor>().pixelOffset += Vector2.up * _wordsCPos.y;
        }
    }
}
