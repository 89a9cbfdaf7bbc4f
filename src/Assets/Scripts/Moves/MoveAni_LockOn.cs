/*
 * Plays a lock-on mark from the caster onto the other pony, driven by a phase number polled in
 * FixedUpdate. After 0.25 seconds the cast clip plays; when it ends the camera turns to the target
 * and the hit clip plays with the tint dimmed in. When the hit clip ends a decor clip plays on the
 * hit point and the caster pony is told to continue, and when the decor clip ends the tint fades,
 * both clips are cleared, the pony is told again and this object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_LockOn : MonoBehaviour {

	// components
	protected GameObject bCam;				// battle camera
	protected Audio_SFX sfx;
	protected GameObject pony1;
	protected GameObject pony2;
	
	// components
	protected GameObject objCast;			// attack object: where it starts
	protected GameObject objHit;			// where it end
	protected tk2dSpriteAnimator aniBG;
	protected tk2dSpriteAnimator aniCast;
	protected tk2dSpriteAnimator aniHit;
	protected tk2dSpriteAnimator aniDecor;
	
	// local variables
	public bool p1 = true;
	protected int phase;
	protected int loopsLeft = 2;

	/////////////////////////////////////////////// ANIMATION ///////////////////////////////////////////////
	
	void Start(){
		name = "MoveObj_Lock-On";
		p1 = Globals.activeP1Move;
		
		// locate components
		bCam = GameObject.Find("0BattleCam");
		sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
		pony1 = GameObject.Find("P1_Pony");
		pony2 = GameObject.Find("P2_Pony");
		
		objCast = transform.FindChild("Cast").gameObject;
		objHit = transform.FindChild("Hit").gameObject;

		aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
		aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
		aniHit = objHit.GetComponent<tk2dSpriteAnimator>();
		aniDecor = objHit.transform.FindChild("Decor").GetComponent<tk2dSpriteAnimator>();
		
		PositionParts ();
		Wait (0.25f,"DelayStart");
	}
	
	void FixedUpdate(){
		// Act("Toss") passes through phase 2 to phase 3 in the same call, so the camera turn and
		// hit clip follow the cast clip's end on one step.
		if (phase == 1) {
			if (!aniCast.IsPlaying ("Lock-On")) {
				Act ("Toss");
			}
		} else if (phase == 2) {
		
		} else if (phase == 3) {
			if (!aniHit.IsPlaying ("Lock-On")) {
				aniDecor.Play ("Lock-On");
				// Setting phase 4 keeps this branch from restarting the decor clip on later steps.
				phase = 4;
				CallNextStep();
			}
		} else if (phase == 4) {
			if (!aniDecor.IsPlaying ("Lock-On")) {
				aniBG.Play ("Tint_Dim_Out");
				aniHit.Play ("0");
				aniDecor.Play ("0");
				// Second CallNextStep of the move; the first went out when the decor clip began.
				CallNextStep ();
				Finished ();
			}
		}
	}
	
	///////////////////////////////////////////////// ACTION /////////////////////////////////////////////////
	
	void Act(string who){
		
		if (who.Equals("Cast")){
			phase = 1;
			aniCast.Play ("Lock-On");
		}
		
		else if (who.Equals("Toss")){
			phase = 2;
			CamMove();
			Act ("Hit");
		}
		
		else if (who.Equals("Hit")){
			phase = 3;
			aniHit.Play("Lock-On");
			aniBG.Play ("Tint_Dim_In");
		}
	}
	
	void HitBox(){
		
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

		if (p1){
			objCast.transform.position = pony1.transform.FindChild("Emitter").transform.position;
			// The hit point sits 0.2 above the target pony, at the cast point's depth.
			objHit.transform.position = new Vector3(pos2.x, pos2.y+0.2f, objCast.transform.position.z);
		}
		
		else{
			FlipAni();
			objCast.transform.position = pony2.transform.FindChild("Emitter").transform.position;
			objHit.transform.position = new Vector3(pos1.x, pos1.y+0.2f, objCast.transform.position.z);
		}
	}
	
	void FlipAni(){
		objCast.GetComponent<tk2dSprite>().FlipX = true;
		objHit.GetComponent<tk2dSprite>().FlipX = true;
	}
	
	/////////////////////////////////////////////// SPAWN OBJECTS ///////////////////////////////////////////////

	void Spawn(string obj, Vector3 pos){
		Globals.Spawn(obj,pos,transform.position);
	}
	
	/////////////////////////////////////////////// DELAY ACTION ///////////////////////////////////////////////
	
	void Wait(float sec, string str){
		StartCoroutine (WaitTime(sec,str));
	}
	
	IEnumerator WaitTime(float sec, string str){
		yield return new WaitForSeconds (sec);
		
		// Only the start is timed; every later step is driven by clips ending in FixedUpdate.
		if (str.Equals("DelayStart")){
			Act ("Cast");
		}
	}
}
