/*
 * Plays the opening story. Start plays the music and fades fadeAnime out; when the fade finishes,
 * it enables the close button and shows the first line. Each later AdbanceOpeningText call shows
 * the next line of openingText and sometimes swaps the picture. After the last line, it disables
 * the button, fades back in and loads scene "st1".
 */
using UnityEngine;

public class Opening : MonoBehaviour {
    public UIManager uiManager;
    public UISprite fadeAnime;
    public UISprite wordsClose;
    public UILabel wordsText;
    public UISprite openingImage;
    /// <summary>
    /// Index of the next line to show; it doubles as the count of lines already shown.
    /// </summary>
    int tapCount;
    bool screenChanged;

    /// <summary>
    /// Fifteen lines, indexed 0 to 14 by tapCount.
    /// </summary>
    string[] openingText = new string[] 
    { 
		"アリスはその日、木陰で\n本を読んでいました。",
		"しかし、アリスは絵のない\n本を読んでもちっとも\n楽しくありません",
		"すると突然、色が消えて\n動けなくなってしまいました。",
		"色が消えて動けなくなった\nアリスに白いウサギが\nぶつかってきました。",
		"すると、アリスに色が戻り\n動けるようになりました",
		"不思議に思い、アリスは\n白うさぎに付いて行きました。",
		"白ウサギは、やがて\n穴の中に入って行きました。",
		"アリスは急いで追いかけます。",
		"穴の中を進んでいくと\n地面がなくなり\nアリスは下に真っ逆さま。",
		"穴に落ちてどれほど\n経ったでしょうか。",
		"アリスが地球の真中を\n通って反対側に\n出てしまうのではと考えた時、",
		"ズドンと\n体が地面につきました。",
		"アリスが落ちたのは\n見たこともない部屋の中。",
		"さて、\nこれからどうしましょう。",
		"まずはこの部屋から出なければ・・・",
    };

    void Awake()
    {
        // Makes sure the fade sprite is active before Start fades it out.
        if (!fadeAnime.gameObject.activeSelf) { fadeAnime.gameObject.SetActive(true); }
    }

	void Start () 
    {
        AudioController.Play("OpeningBgm");
        StartCoroutine(uiManager.GoAlpha0(fadeAnime, 1.0f, () =>
        {
            // Taps are enabled only after the fade-out, so nothing can advance during it.
            wordsClose.gameObject.collider2D.enabled = true;
            AdbanceOpeningText();
        }));

        print("openingtext Length" + openingText.Length);
	}

    public void AdbanceOpeningText()
    {
        // Skips the click sound on the first call, which comes from the fade callback rather than
        // a tap.
        if (tapCount != 0) { AudioController.Play("CloseBtnSound"); }

        if (tapCount == openingText.Length)
        {
            wordsClose.gameObject.collider2D.enabled = false;
            StartCoroutine(uiManager.GoAlpha255(fadeAnime, 1.0f, () =>
            {
                GoToSt1();
            }));
        }
        else
        {
            if (tapCount == 2) { openingImage.spriteName = "op_img2"; }
            else if (tapCount == 3) { openingImage.spriteName = "op_img3"; }
            else if (tapCount == 5) { openingImage.spriteName = "op_img4"; }
            else if (tapCount == 9) { openingImage.spriteName = "op_img5"; }
            else if (tapCount == 12) { openingImage.spriteName = "op_img6"; }
            wordsText.text = openingText[tapCount];
            tapCount++;
        }
    }

    void GoToSt1()
    {
        // Guards against loading the scene more than once if the fade callback fires again.
        if (screenChanged) { return; }
        screenChanged = true;
        Application.LoadLevel("st1");
    }
}
