/*
 * Plays a draining attack whose steps are started by timed coroutines and polled in FixedUpdate.
 * After a 0.4 second start the cast twinkle and plant tint begin, and 0.3 seconds later the toss
 * step turns the camera to the target, schedules five small twinkles, aims the decor objects and
 * lands the hit at once. The hit plays a dense twinkle on the target and tells the caster pony to
 * continue; when that clip ends the tint fades, the pony is told again and this object is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_GigaDrain : MonoBehaviour {

	// components
	protected GameObject bCam;				// battle camera
	protected Audio_SFX sfx;
	protected GameObject pony1;
	protected GameObject pony2;

	protected GameObject objCast;			// attack object: where it starts
	protected GameObject objHit;			// where it end
	protected GameObject objDecor1;			// smaller decors around target
	protected GameObject objDecor2;
	protected GameObject objDecor3;
	protected tk2dSpriteAnimator aniBG;
	protected tk2dSpriteAnimator aniCast;
	protected tk2dSpriteAnimator aniHit;
	protected tk2dSpriteAnimator aniSubHit1;
	protected tk2dSpriteAnimator aniSubHit2;
	protected tk2dSpriteAnimator aniSubHit3;
	protected tk2dSpriteAnimator aniSubHit4;
	protected tk2dSpriteAnimator aniSubHit5;
	
	// local variables
	public bool p1 = true;
	protected int phase;
	/// <summary>
	/// Horizontal value sent to every decor object by DecorTarget: 1.75 when pony1 casts, -1.75
	/// when pony2 casts.
	/// </summary>
	protected float offX;

	/////////////////////////////////////////////// ANIMATION ///////////////////////////////////////////////
	
	void Start(){
		name = "MoveObj_Giga Drain";
		p1 = Globals.activeP1Move;
		
		// locate components
		bCam = GameObject.Find("0BattleCam");
		sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
		pony1 = GameObject.Find("P1_Pony");
		pony2 = GameObject.Find("P2_Pony");

		objCast = transform.FindChild("Cast").gameObject;
		objHit = transform.FindChild("Hit").gameObject;
		objDecor1 = transform.FindChild("Decor1").gameObject;
		objDecor2 = transform.FindChild("Decor2").gameObject;
		objDecor3 = transform.FindChild("Decor3").gameObject;
		
		aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
		aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
		aniHit = objHit.GetComponent<tk2dSpriteAnimator>();
		aniSubHit1 = objHit.transform.FindChild("SubHit1").GetComponent<tk2dSpriteAnimator>();
		aniSubHit2 = objHit.transform.FindChild("SubHit2").GetComponent<tk2dSpriteAnimator>();
		aniSubHit3 = objHit.transform.FindChild("SubHit3").GetComponent<tk2dSpriteAnimator>();
		aniSubHit4 = objHit.transform.FindChild("SubHit4").GetComponent<tk2dSpriteAnimator>();
		aniSubHit5 = objHit.transform.FindChild("SubHit5").GetComponent<tk2dSpriteAnimator>();
		
		PositionParts();

		if (p1){
			offX = 1.75f;
		}
		else {
			offX = -1.75f;
		}

		Wait (0.4f,"DelayStart");
	}
	
	void FixedUpdate(){
		// Phase 1 has no polling work; the move to the toss step comes from the DelayToss
		// coroutine.
		if (phase == 1){

		}

		else if (phase == 2){
			DecorTarget();
		}
		
		else if (phase == 3){
			// When the dense twinkle stops the move ends; CallNextStep is sent here a second time,
			// after the one sent when the hit began.
			if (!aniHit.IsPlaying("Twinkle_Dense")){
				aniBG.Play("Tint_Plant_Out");
				aniHit.Play("0");
				CallNextStep();
				Finished();
			}
		}
	}
	
	///////////////////////////////////////////////// ACTION /////////////////////////////////////////////////
	
	void Act(string who){
		if (who.Equals("Cast")){
			phase = 1;
			aniCast.Play("Twinkle");
			aniBG.Play("Tint_Plant_In");
			Wait(0.3f,"DelayToss");
		}
		
		else if (who.Equals("Toss")){
			phase = 2;
			
			CamMove();
			// The i-th twinkle fires after 0.1*(i+1) seconds, so SubHit1 to SubHit5 play 0.1 to
			// 0.5 seconds after the toss.
			for (int i = 0; i < 5; i ++){
				Wait(0.1f*(i+1),"SubHit"+(i+1));
			}
			DecorTarget();
			// HitBox runs Act("Hit") before this call returns, so phase is already 3 by the next
			// fixed step.
			HitBox();
		}
		
		else if (who.Equals("Hit")){
			phase = 3;
			aniHit.Play("Twinkle_Dense");
			CallNextStep();
		}
	}
	
	void HitBox(){
		Act("Hit");
	}
	
	void CamMove(){
		if (p1){
			bCam.SendMessage("CameraAction","Enemy");
		}
		else {
			bCam.SendMessage("CameraAction","Player");
		}
	}
	
	void CallNextStep(){
		if (p1){
			pony1.SendMessage("CallNextStep");
		}
		else {
			pony2.SendMessage("CallNextStep");
		}
	}
	void CallNextStepW(float wt){
		if (p1){
			pony1.SendMessage("CallNextStepW", wt);
		}
		else {
			pony2.SendMessage("CallNextStepW", wt);
		}
	}

	void Finished(){
		Destroy (this.gameObject);
	}
	
	/////////////////////////////////////////////// SPAWN HANDLER ///////////////////////////////////////////////
	
	void PositionParts(){
		Vector3 pos1 = pony1.transform.position;
		Vector3 pos2 = pony2.transform.position;
		
		Vector3 pos1Cast = pony1.transform.FindChild("Emitter").transform.position;
		Vector3 pos2Cast = pony2.transform.FindChild("Emitter").transform.position;

		// The root goes to a fixed world point regardless of side; the children below are then
		// placed in world space.
		transform.position = new Vector3(0,0.42f,-2f);

		if (p1){
			objCast.transform.position = pony1.transform.FindChild("Emitter").transform.position;
			// The hit point sits 0.15 above the target pony, at the cast point's depth.
			objHit.transform.position = new Vector3(pos2.x, pos2.y+0.15f, objCast.transform.position.z);
			// Each decor keeps its own y and z and takes x from the caster's emitter: 1.1, 0.7 and
			// 0.9 lower for pony1, the same amounts higher for pony2.
			objDecor1.transform.position = new Vector3(pos1Cast.x-1.1f,objDecor1.transform.position.y,objDecor1.transform.position.z);
			objDecor2.transform.position = new Vector3(pos1Cast.x-0.7f,objDecor2.transform.position.y,objDecor2.transform.position.z);
			objDecor3.transform.position = new Vector3(pos1Cast.x-0.9f,objDecor3.transform.position.y,objDecor3.transform.position.z);
		}
		
		else{
			FlipAni();
			objCast.transform.position = pony2.transform.FindChild("Emitter").transform.position;
			objHit.transform.position = new Vector3(pos1.x, pos1.y+0.15f, objCast.transform.position.z);
			objDecor1.transform.position = new Vector3(pos2Cast.x+1.1f,objDecor1.transform.position.y,objDecor1.transform.position.z);
			objDecor2.transform.position = new Vector3(pos2Cast.x+0.7f,objDecor2.transform.position.y,objDecor2.transform.position.z);
			objDecor3.transform.position = new Vector3(pos2Cast.x+0.9f,objDecor3.transform.position.y,objDecor3.transform.position.z);
		}
	}
	
	void FlipAni(){
		objCast.GetComponent<tk2dSprite>().FlipX = true;
		objHit.GetComponent<tk2dSprite>().FlipX = true;
	}
	
	/////////////////////////////////////////////// DECOR ///////////////////////////////////////////////

	void DecorTarget(){
		// The same offX goes to the three placed decor objects and to the DecorA, DecorB and
		// DecorC children, to whatever components on them handle SetTarget.
		objDecor1.SendMessage("SetTarget", offX);
		objDecor2.SendMessage("SetTarget", offX);
		objDecor3.SendMessage("SetTarget", offX);
		
		transform.FindChild("DecorA").SendMessage("SetTarget", offX);
		transform.FindChild("DecorB").SendMessage("SetTarget", offX);
		transform.FindChild("DecorC").SendMessage("SetTarget", offX);
	}
	
	/////////////////////////////////////////////// SPAWN OBJECTS ///////////////////////////////////////////////
	
	void Spawn(string obj, Vector3 pos){
		Globals.Spawn(obj,pos,transform.position);
	}

	/////////////////////////////////////////////// DELAY ACTION ///////////////////////////////////////////////
	
	void Wait(float sec, string str){
		StartCoroutine (WaitTime(sec,str));
	}
	
	/// <summary>
	/// Each name maps to one step; if this object is destroyed before a SubHit wait fires, that
	/// twinkle never plays.
	/// </summary>
	IEnumerator WaitTime(float sec, string str){
		yield return new WaitForSeconds (sec);
		
		if (str.Equals("DelayStart")){
			Act ("Cast");
		}

		else if (str.Equals("DelayToss")){
			Act ("Toss");
		}
		
		else if (str.Equals("SubHit1")){
			aniSubHit1.Play ("Twinkle");
		}

		else if (str.Equals("SubHit2")){
			aniSubHit2.Play ("Twinkle");
		}
		
		else if (str.Equals("SubHit3")){
			aniSubHit3.Play ("Twinkle");
		}
		
		else if (str.Equals("SubHit4")){
			aniSubHit4.Play ("Twinkle");
		}
		
		else if (str.Equals("SubHit5")){
			aniSubHit5.Play ("Twinkle");
		}
	}
}
