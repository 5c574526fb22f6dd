/*
 * Fetches a settings XML document from a remote server and copies its values into PlayerPrefs for
 * the rest of the game to read. The request is made synchronously inside LoadingXml, so the
 * calling frame waits on the network. Each value comes from the first matching child of the
 * settings root element. Integers and the wait time are stored only when they parse, while strings
 * are stored as they are. The closing Debug.Log block reads the stored values back, including two
 * escape keys that this class does not write.
 */
using System.Xml;
using System;
using System.Globalization;
using UnityEngine;

public class LoadXml : MonoBehaviour {
    string XMLFilePath;
    private string initpath = "init_and.php?";

    private int actadrate;
    private int bignendrate;
    private int reviewdisp;
    private int toolpos;
    private double jointwaittime;
    private string adEnable;
    private string bannermode;
    private string bigbannermode;
    private string iconadmode;
    private string wallmode;
    private string onpausead;

    private XmlDocument doc;
    private XmlNodeList nodeListtext;


    private void LoadingXml()
    {
        // The version is saved before the request, so it is stored even if loading fails. The same
        // number is sent in the query string.
        PlayerPrefs.SetString("version", "102");
        XMLFilePath = "http://config.example/game/" + initpath + "os=android&aid=YOUR_APP_ID&version=102";
        Debug.Log("LoadXml==XMLFilePath:" + XMLFilePath);

        // XMLファイルを読み込む
        doc = new XmlDocument();
        XmlReaderSettings readerSettings = new XmlReaderSettings();
        // With DTD processing prohibited, a document that contains a DTD makes the load throw
        // instead of being parsed.
        readerSettings.ProhibitDtd = true;
        using (XmlReader reader = XmlReader.Create(XMLFilePath, readerSettings))
        {
            doc.Load(reader);
        }


        // NodeListを取得する
        nodeListtext = doc.SelectNodes("settings/actadrate");
        // データの取得(actad) 
        if (Int32.TryParse(nodeListtext[0].InnerText, out actadrate))
        {
            // A value that fails to parse leaves any earlier actadrate in PlayerPrefs unchanged;
            // the same holds for the other numeric settings.
            PlayerPrefs.SetInt("actadrate", actadrate);
        }

        // データの取得(actadpackage) 
        nodeListtext = doc.SelectNodes("settings/actadpackage");
        // String settings are stored without checks. An element missing from the document makes
        // the [0] lookup fail, and then no later setting is written.
        PlayerPrefs.SetString("actadPackage", nodeListtext[0].InnerText);

        // データの取得(bignedn) 
        nodeListtext = doc.SelectNodes("settings/bignendrate");
        if (Int32.TryParse(nodeListtext[0].InnerText, out bignendrate))
        {
            PlayerPrefs.SetInt("bignendrate", bignendrate);
        }

        // データの取得(reviewdisp) 
        nodeListtext = doc.SelectNodes("settings/reviewdisp");
        if (Int32.TryParse(nodeListtext[0].InnerText, out reviewdisp))
        {
            PlayerPrefs.SetInt("reviewdisp", reviewdisp);
        }

        // データの取得(adenable) 
        nodeListtext = doc.SelectNodes("settings/adenable");
        PlayerPrefs.SetString("adEnable", nodeListtext[0].InnerText);

        // データの取得(bannermode) 
        nodeListtext = doc.SelectNodes("settings/bannermode");
        PlayerPrefs.SetString("BannerMode", nodeListtext[0].InnerText);

        // データの取得(bannermode1) 
        nodeListtext = doc.SelectNodes("settings/bannermode1");
        PlayerPrefs.SetString("BannerMode1", nodeListtext[0].InnerText);

        // データの取得(bannermode2) 
        nodeListtext = doc.SelectNodes("settings/bannermode2");
        PlayerPrefs.SetString("BannerMode2", nodeListtext[0].InnerText);

        // データの取得(bigbannermode) 
        nodeListtext = doc.SelectNodes("settings/bigbannermode");
        PlayerPrefs.SetString("BigBannerMode", nodeListtext[0].InnerText);

        // データの取得(iconadmode) 
        nodeListtext = doc.SelectNodes("settings/iconadmode");
        PlayerPrefs.SetString("IconadMode", nodeListtext[0].InnerText);

        // データの取得(wallmode) 
        nodeListtext = doc.SelectNodes("settings/wallmode");
        PlayerPrefs.SetString("WallMode", nodeListtext[0].InnerText);

        // データの取得(onpausead) 
        nodeListtext = doc.SelectNodes("settings/onpausead");
        PlayerPrefs.SetString("onPauseAdmode", nodeListtext[0].InnerText);

        // データの取得(toolpos) 
        nodeListtext = doc.SelectNodes("settings/toolpos");
        if (Int32.TryParse(nodeListtext[0].InnerText, out toolpos))
        {
            PlayerPrefs.SetInt("ToolPos", toolpos);
        }

        // データの取得(jointwaittime) 
        nodeListtext = doc.SelectNodes("settings/jointwaittime");
        // Invariant culture makes a value such as 0.5 parse the same way on devices whose locale
        // uses a comma as the decimal separator. The double is narrowed to float for PlayerPrefs.
        if (double.TryParse(nodeListtext[0].InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out jointwaittime))
        {
            PlayerPrefs.SetFloat("jointwaittime", (float)jointwaittime);
        }


        // データの取得(lineurl) 
        nodeListtext = doc.SelectNodes("settings/lineurl");
        PlayerPrefs.SetString("lineurl", nodeListtext[0].InnerText);

        // データの取得(reviewurl) 
        nodeListtext = doc.SelectNodes("settings/reviewurl");
        PlayerPrefs.SetString("reviewurl", nodeListtext[0].InnerText);


        // These lines read back from PlayerPrefs, so a missing int key logs 0 and a missing string
        // key logs an empty string.
        Debug.Log("actadrate=" + PlayerPrefs.GetInt("actadrate"));
        Debug.Log("actadPackage=" + PlayerPrefs.GetString("actadPackage"));
        Debug.Log("bignendrate=" + PlayerPrefs.GetInt("bignendrate"));
        Debug.Log("lineurl=" + PlayerPrefs.GetString("lineurl"));
        Debug.Log("reviewurl=" + PlayerPrefs.GetString("reviewurl"));
        Debug.Log("adEnable=" + PlayerPrefs.GetString("adEnable"));
        Debug.Log("WallMode=" + PlayerPrefs.GetString("WallMode"));
        Debug.Log("IconAdMode=" + PlayerPrefs.GetString("IconadMode"));
        Debug.Log("BannerMode=" + PlayerPrefs.GetString("BannerMode"));
        Debug.Log("BannerMode1=" + PlayerPrefs.GetString("BannerMode1"));
        Debug.Log("BannerMode2=" + PlayerPrefs.GetString("BannerMode2"));
        // escapeiconmode and escapewallmode are not written by this class, so they show whatever
        // was stored earlier, or 0.
        Debug.Log("escapeiconmode=" + PlayerPrefs.GetInt("escapeiconmode"));
        Debug.Log("escapewallmode=" + PlayerPrefs.GetInt("escapewallmode"));
        Debug.Log("ToolPos=" + PlayerPrefs.GetInt("ToolPos"));
        Debug.Log("reviewdisp=" + PlayerPrefs.GetInt("reviewdisp"));
        Debug.Log("onPauseAdmode=" + PlayerPrefs.GetString("onPauseAdmode"));
        Debug.Log("jointwaittime=" + PlayerPrefs.GetFloat("jointwaittime"));
    }
}
