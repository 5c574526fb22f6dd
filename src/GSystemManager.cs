/*
 * Switches a stage between gravity and zero gravity and drives the visuals that go with it. Start
 * caches scene objects by name and starts LateStart, which 0.2 s later collects the forty
 * GravityItem objects and then hands off to DisableGravityItem to hide the ones this stage does
 * not use. GFlgChanger and GFlgChangerSilent write the shared gravity flag in FlagManager first,
 * then read it back through ChangeOnGravitySprite and ChangePhysicGravity, so that write must stay
 * first. Turning gravity off also pushes every gravity item upward and restarts the Accelarator
 * found on GravityItem0.
 */
using UnityEngine;
using System.Collections;

public class GSystemManager : MonoBehaviour {
    Accelarator AC;
    FlagManager FM;
    Animation GSysyemAnime;

    int NowStage;

    tk2dSprite ThisSprite;
    tk2dSprite[] gravityItem = new tk2dSprite[40];
    Rigidbody[] ravityItemRigid = new Rigidbody[40];
    tk2dSprite[] BottomFence = new tk2dSprite[9];

    /// <summary>
    /// Slots hidden on every stage by DisableGravityItem; each value must stay below 40, the length
    /// of gravityItem.
    /// </summary>
    int[] disableItemNo = new int[] { 3,6,7,13,14,17,18,21,22,37};

    GameObject gSwitch;
    /// <summary>
    /// Y component written to the global Physics.gravity while the flag is on, so it acts on every
    /// Rigidbody in the scene, not only the gravity items.
    /// </summary>
    public float GAcceleration = -98.1f;

    public float XAddForce;
    public float YAddForce;
    /// <summary>
    /// Upward force that AddStartAccelarate gives each item and the first small toolbox when
    /// gravity is switched off.
    /// </summary>
    float startAddForce = 1000.0f;
    tk2dSprite gLight;
    GameObject GSystemElecAnime;
    Vector3 gBallPostion;

    public GameObject[] smallToolBox;

	void Start ()
    {
        // Everything after the first two characters of the level name must be an integer, or
        // Int32.Parse throws and the rest of Start does not run. Stage 3 and above skip the switch
        // animations, and only stage 4 keeps items 23 to 35.
        NowStage = System.Int32.Parse(Application.loadedLevelName.Substring(2));
        GSysyemAnime = GetComponent<Animation>();
        AC = GameObject.Find("GravityItem0").GetComponent<Accelarator>();
        FM = GameObject.Find("FlagManager").GetComponent<FlagManager>();
        ThisSprite = GetComponent<tk2dSprite>();
        gLight = GameObject.Find("GLight").GetComponent<tk2dSprite>();

        gSwitch = GameObject.Find("GSwich");
        GSystemElecAnime = GameObject.Find("GSystemElecAnime");
        // Captured once so that BtnSpinForOFF can put GBall back here each time the gravity flag
        // is turned on.
        gBallPostion = GameObject.Find("GBall").transform.localPosition;

        for (int idx = 0; idx < BottomFence.Length; ++idx)
        {
            BottomFence[idx] = GameObject.Find("BottomFence" + idx).GetComponent<tk2dSprite>();
        }

        StartCoroutine("LateStart");
	}

    IEnumerator LateStart()
    {
        // GravityItem0 to GravityItem39 must all exist and be active at this point, because
        // GameObject.Find returns only active objects. They are collected here and deactivated
        // only afterwards, so the references stay valid after deactivation.
        yield return new WaitForSeconds(0.2f);
        for (int idx = 0; idx < gravityItem.Length; ++idx)
        {
            gravityItem[idx] = GameObject.Find("GravityItem" + idx).GetComponent<tk2dSprite>();
            ravityItemRigid[idx] = gravityItem[idx].GetComponent<Rigidbody>();
        }


        StartCoroutine("DisableGravityItem");
    }

    IEnumerator DisableGravityItem()
    {
        yield return new WaitForSeconds(0.1f);
        // Items 23 to 35 stay active only on stage 4. The disableItemNo entries are then hidden on
        // every stage, stage 4 included.
        if (NowStage != 4)
        {
            for (int idx = 23; idx <= 35; ++idx)
            {
                gravityItem[idx].gameObject.SetActive(false);
            }
        }

        for (int idx = 0; idx < disableItemNo.Length; idx++)
        {
            gravityItem[disableItemNo[idx]].gameObject.SetActive(false);
        }
    }

    /* GSW関数 */
    public void GFlgChanger(bool _Swich)
    {      
        // The flag is written before anything reads it, because ChangeOnGravitySprite and
        // ChangePhysicGravity both pick their branch from this value.
        FM.Flag["重力Flag"] = _Swich;
 
        // The switch collider stays off until GSwitchColliderOffSomeTime turns it back on 2.5 s
        // later, so the switch cannot be pressed again while the change plays.
        gSwitch.collider.enabled = false;
        AudioController.Play("g_system");

        // True starts the OFF spin coroutine. False resets the accelerator timer, kicks every item
        // upward and sets AccelFlg only after the kick.
        if (_Swich)
        {
            StartCoroutine("BtnSpinForOFF");
            ChangeOnGravitySprite();
        }
        else
        {
            AC.AccelTime = 0;
            StartCoroutine("BtnSpinForOn");
            GetForceParameter();
            AddStartAccelarate();
            ChangeOnGravitySprite();
            AC.AccelFlg = true;
        }


        ChangePhysicGravity();
        StartCoroutine("GSwitchColliderOffSomeTime");
    }

    /// <summary>
    /// Runs the same sequence as GFlgChanger but does not play the g_system sound.
    /// </summary>
    public void GFlgChangerSilent(bool _Swich)
    {
        FM.Flag["重力Flag"] = _Swich;

        gSwitch.collider.enabled = false;

        if (_Swich)
        {
            StartCoroutine("BtnSpinForOFF");
            ChangeOnGravitySprite();
        }
        else
        {
            AC.AccelTime = 0;
            StartCoroutine("BtnSpinForOn");
            GetForceParameter();
            AddStartAccelarate();
            ChangeOnGravitySprite();
            AC.AccelFlg = true;
        }


        ChangePhysicGravity();
        StartCoroutine("GSwitchColliderOffSomeTime");
    }

    IEnumerator GSwitchColliderOffSomeTime()
    {
        yield return new WaitForSeconds(2.5f);
        gSwitch.collider.enabled = true;
    }

    public void SetItemColer(bool _Switch)
    {
        if (_Switch)
        {
            LightUpGravityItem();
        }
        else
        {
            LightDownGravityItem();
        }
    }



    void LightUpGravityItem()
    {
        // Needs LateStart to have filled gravityItem first, because the entries are null until
        // then. Hidden items keep their colour.
        for (int idx = 0; idx < gravityItem.Length; ++idx)
        {
            if (gravityItem[idx].gameObject.activeSelf)
            {
                gravityItem[idx].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
        }
    }

    void LightDownGravityItem()
    {
        for (int idx = 0; idx < gravityItem.Length; ++idx)
        {
            if (gravityItem[idx].gameObject.activeSelf)
            {
                // Each channel is 86/255, about 0.34, which dims active items to dark grey at full
                // alpha.
                gravityItem[idx].color = new Color(86.0f / 255.0f, 86.0f / 255.0f, 86.0f / 255.0f, 1.0f);
            }
        }
    }


    public IEnumerator BtnSpinForOn()
    {
        // Stage 3 and above play no switch animation.
        if (NowStage >= 3)
        {
            yield break;
        }
        GSysyemAnime.Play("GSystemSwichingOnAnime");
        yield return new WaitForSeconds(0.5f);


        // After the 0.5 s wait the light fades out. Only when the fade ends is the electric effect
        // hidden and the OFF animation started.
        StartCoroutine(GoAlpha0(gLight, 0.5f, () => 
        {
            GSystemElecAnime.renderer.enabled = false;
            GSysyemAnime.Play("GSystemOFFAnime");     
        })
        );

        yield return null;
    }


    public IEnumerator BtnSpinForOFF()
    {
        if (NowStage >= 3)
        {
            yield break;
        }
        // Puts GBall back at its Start position before the animation plays.
        GameObject.Find("GBall").transform.localPosition = gBallPostion;
        GSysyemAnime.Play("GSystemSwichingOFFAnime");
        yield return new WaitForSeconds(0.5f);

        StartCoroutine(GoAlpha255(gLight, 0.5f, () => 
        {
            GSystemElecAnime.renderer.enabled = true;
            GSysyemAnime.Stop("GSystemOFFAnime");
        })
        );


        yield return null;
    }


    void AddStartAccelarate()
    {
        for (int idx = 0; idx < ravityItemRigid.Length; ++idx)
        {
            if (ravityItemRigid[idx] != null)
            {              
                // Items without a Rigidbody have a null entry and are skipped. Deactivated items
                // are not filtered out here.
                ravityItemRigid[idx].AddForce(new Vector3(0, startAddForce, 0));
            }
        }

        if (smallToolBox[0] != null)
        {
            smallToolBox[0].rigidbody.AddForce(new Vector3(0, startAddForce, 0));
            // Keeps the current direction of motion but sets the speed to 50. A body at rest stays
            // at rest, because the normalized zero vector is zero.
            smallToolBox[0].rigidbody.velocity = smallToolBox[0].rigidbody.velocity.normalized * 50;
        }
    }

    void GetForceParameter()
    {
        // Random.Range with int arguments excludes the upper bound, so each value is a whole
        // number from 5 to 9.
        XAddForce = Random.Range(5, 10);
        YAddForce = Random.Range(5, 10);
    }

    public void ChangePhysicGravity()
    {
        // On: gravity is (0, GAcceleration, 0), and the fences get no bounce and full static
        // friction, so items settle. Off: gravity is zero, and the fences become fully bouncy and
        // frictionless, so items keep rebounding.
        if (FM.Flag["重力Flag"])
        {
            Physics.gravity = new Vector3(0, GAcceleration, 0);
            ChangeBounciness(0);
            ChangeStaticFriction(1.0f);
        }
        else
        {
            Physics.gravity = Vector3.zero;
            ChangeBounciness(1.0f);
            ChangeStaticFriction(0.0f);
        }

    }

    void ChangeBounciness(float _Number)
    {
        for (int idx = 0; idx < BottomFence.Length; ++idx)
        {         
            BottomFence[idx].collider.material.bounciness = _Number;
        }
    }

    void ChangeStaticFriction(float _Number)
    {
        for (int idx = 0; idx < BottomFence.Length; ++idx)
        {
            BottomFence[idx].collider.material.staticFriction = _Number;
        }
    }

    void ChangeOnGravitySprite()
    {
        if (FM.Flag["重力Flag"])
        {
            // Exactly one of the two toolbox objects is active: index 1 while gravity is on, index
            // 0 while it is off.
            smallToolBox[0].SetActive(false);
            smallToolBox[1].SetActive(true);
        }
        else
        {
            smallToolBox[0].SetActive(true);
            smallToolBox[1].SetActive(false);
        }    
    }

    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;
        // aTime grows by half the frame time, so the fade takes twice sec. With sec 0.5 at 60 fps,
        // aTime rises about 0.0083 a frame, and alpha reaches 1 after about one second.
        while (aTime < sec)
        {
            // 経過時間
            aTime += Time.deltaTime / 2;
            // 不透明になっていく
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
            yield return 0;
        }
        // cb runs once, after the loop ends, which lets callers chain the next step onto the end
        // of the fade.
        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }

    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;
        // Mirrors GoAlpha255: alpha falls from 1 toward 0 over about twice sec seconds.
        while (aTime < sec)
        {
            // 経過時間
            aTime += Time.deltaTime / 2;
            // 透明になっていく
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1.0f - aTime / sec);
            yield return 0;
        }
        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }
}
