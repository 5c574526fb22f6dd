/*
 * Pushes this rigidbody each physics step with the force held in GSystemManager, and resets its
 * speed to 50 along its current direction on each collision. All of it pauses while the
 * FlagManager entry 重力Flag is true. FixedUpdate applies the force, then the timer, then the stop
 * check.
 */
using UnityEngine;

public class Accelarator : MonoBehaviour {
	private GSystemManager GSM;
	private FlagManager FM;
	private float XSpeed;
	private float YSpeed;
	public float AccelTime;
	
	private Rigidbody ThisRigidBody;
	
	public bool AccelFlg = true;
	
	// Use this for initialization
	void Start () {
		GSM = GameObject.Find ("GSystem").GetComponent<GSystemManager>();
		FM = GameObject.Find("FlagManager").GetComponent<FlagManager>();
		ThisRigidBody = this.GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(FM.Flag["重力Flag"]){ return;}
		if(!AccelFlg){ return;}
		AddForce ();
		TimeCounter ();
		AccelStopper();
		
	}
	
	void AddStartAccelarate(){
		
	}
	
	/// <summary>
	/// Adds half of each step's delta, so the limit of 5 checked in AccelStopper is reached after
	/// about 10 seconds of pushing.
	/// </summary>
	void TimeCounter(){
		//0.5x2=1s秒
		AccelTime += Time.deltaTime/2;
	}
	
	void AddForce(){
		ThisRigidBody.rigidbody.AddForce (GSM.XAddForce, GSM.YAddForce, 0);
		XSpeed = ThisRigidBody.rigidbody.velocity.x;
		YSpeed = ThisRigidBody.rigidbody.velocity.y;
	}
	
	void AccelStopper(){
		// Only positive components are compared, so a velocity of -40 never trips it; once
		// AccelFlg is false, FixedUpdate returns before any step runs.
		if(XSpeed >= 30 || YSpeed >= 30 || AccelTime >= 5 ){
			AccelFlg = false;
		}
	}
	
	void OnCollisionEnter(Collision collision){
		if(!FM.Flag["重力Flag"]){
			ThisRigidBody.rigidbody.velocity = ThisRigidBody.rigidbody.velocity.normalized * 50;
		}
	}
}
