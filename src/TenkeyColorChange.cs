/*
 * Gives visual and sound feedback on a numeric keypad. Start collects twelve key sprites and
 * twelve label sprites, using the elevator set on stage 3 and the normal set elsewhere.
 * TenkeyAction turns a tapped object's name into a key number, plays a sound, disables every key
 * collider and tints the key and label yellow. A coroutine turns them gray again after 0.1 seconds
 * and re-enables the colliders.
 */
using UnityEngine;
using System.Collections;

public class TenkeyColorChange : MonoBehaviour {

    //---判定や効果に必要なもの
    int NowStage;
    bool Push;
    int No;
    //---通常のデジタル入力ボタンの元データはtk2Dでとっています。
    tk2dSprite[] TBtn = new tk2dSprite[12];
    tk2dSprite[] T = new tk2dSprite[12];
    //___エレベーターのデジタル入力ボタンはUIで管理するため、データの取得が違います。
    tk2dSprite[] ETBtn = new tk2dSprite[12];
    tk2dSprite[] ET = new tk2dSprite[12];

	// Use this for initialization
	void Start () {
        // Same scene-name rule as the other managers: two characters, then the stage number.
        NowStage = int.Parse(Application.loadedLevelName.Substring(2));
        //ステージ3でボタンマネージャが爆発するので最初にnullいれて処理しときます。
        if (NowStage != 3)
        {
            // Every one of the named objects must exist in the scene, or the chained GetComponent
            // call on the null result throws NullReferenceException.
            for (int i = 0; i < TBtn.Length; i++)
            {
                TBtn[i] = GameObject.Find("TBtn" + i).GetComponent<tk2dSprite>();
                T[i] = GameObject.Find("T" + i).GetComponent<tk2dSprite>();
            }
        }
        else if (NowStage == 3)
        {
            for (int i = 0; i < ETBtn.Length; i++)
            {
                ETBtn[i] = GameObject.Find("ETBtn" + i).GetComponent<tk2dSprite>();
                ET[i] = GameObject.Find("ET" + i).GetComponent<tk2dSprite>();
            }
        }
	}
    public void TenkeyAction(Transform _hit)
    {
        string _charaName = _hit.name;
        // Name length gives the digit count: "TBtn7" has length 5 and yields key 7, "TBtn10" has
        // length 6 and yields 10. "ETBtn3" also has length 6, but its first four characters are
        // "ETBt", so it matches only the elevator tests, where length 6 means one digit and 7
        // means two.
        if (_charaName.Length == 5 && _charaName.Substring(0, 4) == "TBtn")
        {
            Push = true;
            No = int.Parse(_charaName.Substring(4));
            ColorChange(No);
        }
        if (_charaName.Length == 6 && _charaName.Substring(0, 4) == "TBtn")
        {
            Push = true;
            No = int.Parse(_charaName.Substring(4));
            ColorChange(No);
        }

        if (_charaName.Length == 6 && _charaName.Substring(0, 5) == "ETBtn")
        {
            Push = true;
            No = int.Parse(_charaName.Substring(5));
            print("dfadfae afaceave === " + 0);
            EColorChange(No);
        }
        if (_charaName.Length == 7 && _charaName.Substring(0, 5) == "ETBtn")
        {
            Push = true;
            No = int.Parse(_charaName.Substring(5));
            print("dfadfae afaceave === " + 1);
            EColorChange(No);
        }
    }

    //---ボタン11だけイレギュラーですが、再利用できるようにaddの後に減算ができるように追加してあります
    void ColorChange(int _No)
    {
        AudioController.Play("btn_tenkey");
        // All key colliders go off during the flash, so no other key can be pressed until
        // ReversColers turns them back on 0.1 seconds later.
        TenkeyCollierOff();
        TBtn[_No].color = new Color(YellowR, YellowG, YellowB, 1F);
        T[_No].color = new Color(YellowR, YellowG, YellowB, 1F);
        StartCoroutine(ReversColers(_No));
    }
    void EColorChange(int _No)
    {
        print("dfadfae afaceave === " + 0);
        AudioController.Play("btn_tenkey");
        ElevatorTenkeyCollierOff();
        print("dfadfae afaceave === " + 1);
        ETBtn[_No].color = new Color(YellowR, YellowG, YellowB, 1F);
        ET[_No].color = new Color(YellowR, YellowG, YellowB, 1F);
        print("dfadfae afaceave === " + 2);
        StartCoroutine(ReversColersElevator(_No));
    }
    IEnumerator ReversColers(int _No)
    {
        // After 0.1 seconds the sprites return to 0.502 gray, about 128 of 255, and the colliders
        // are re-enabled.
        yield return new WaitForSeconds(0.1f);
        TBtn[No].color = new Color(0.5019608F, 0.5019608F, 0.5019608F, 1F);
        T[No].color = new Color(0.5019608F, 0.5019608F, 0.5019608F, 1F);
        TenkeyCollierOn();
    }
    IEnumerator ReversColersElevator(int _No)
    {
        print("dfadfae afaceave === " + 3);
        yield return new WaitForSeconds(0.1f);
        ETBtn[_No].color = new Color(0.5019608F, 0.5019608F, 0.5019608F, 1F);
        ET[_No].color = new Color(0.5019608F, 0.5019608F, 0.5019608F, 1F);
        ElevatorTenkeyCollierOn();
    }

    void TenkeyCollierOn()
    {
        for (int i = 0; i < TBtn.Length; i++)
        {
            TBtn[i].collider.enabled = true;
        }
    }
    void TenkeyCollierOff()
    {
        for (int i = 0; i < TBtn.Length; i++)
        {
            TBtn[i].collider.enabled = false;
        }
    }
    void ElevatorTenkeyCollierOn()
    {
        // The elevator arrays also hold twelve entries, so TBtn.Length bounds this loop too.
        for (int i = 0; i < TBtn.Length; i++)
        {
            ETBtn[i].collider.enabled = true;
        }
    }
    void ElevatorTenkeyCollierOff()
    {
        for (int i = 0; i < TBtn.Length; i++)
        {
            ETBtn[i].collider.enabled = false;
        }
    }

    /// <summary>
    /// Flashes only key 11's sprite, with no sound, label or collider change.
    /// </summary>
    IEnumerator Btn11ColorChange()
    {
        TBtn[11].color = new Color(YellowR, YellowG, YellowB, 1F);
        yield return new WaitForSeconds(0.1f);
        TBtn[11].color = new Color(0.5019608F, 0.5019608F, 0.5019608F, 1F);
    }
    IEnumerator EBtn11ColorChange()
    {
        ETBtn[11].color = new Color(YellowR, YellowG, YellowB, 1F);
        yield return new WaitForSeconds(0.1f);
        ETBtn[11].color = new Color(0.5019608F, 0.5019608F, 0.5019608F, 1F);
    }

    //-------共通している色データ
    readonly float YellowR = 0.9607843F;
    readonly float YellowG = 0.9058824F;
    readonly float YellowB = 0.01568628F;
}
