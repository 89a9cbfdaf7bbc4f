/*
 * Plays a single-projectile charge move. After a short delay the camera turns to the target, the
 * toss object is launched straight at the opponent, and a HitBox message swaps it for the Tackle
 * impact clip. Phase goes 0 to 1 to 2 in one Act chain, then to 3 on impact. FixedUpdate keeps the
 * target current during phase 2 and destroys the object once the impact clip ends.
 * Globals.activeP1Move picks the caster side, which sets the emitter, the target, the camera
 * direction and the sign of the offsets.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_Tackle : MonoBehaviour {
	
	////// PUBLIC	//////
	public bool p1 = true;
	////// PRIVATE	//////
	private GameObject bCam;
	private Audio_SFX sfx;
	
	private GameObject pony1, pony2;
	
	private GameObject objCast, objToss, objHit;
	
	private tk2dSpriteAnimator aniBG, aniCast;
	private tk2dSpriteAnimator aniToss, aniHit;
	
	private int phase; // * 1cast, 2toss, 3hit then finish
	
	void Start () {
		name = "MoveObj_Tackle";
		
		// Replaces the inspector value with the active caster side.
		p1 = Globals.activeP1Move;
		bCam = GameObject.Find("0BattleCam");
		sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
		
		pony1 = GameObject.Find ("P1_Pony");
		pony2 = GameObject.Find ("P2_Pony");

		objCast = transform.FindChild("Cast").gameObject;
		objHit = transform.FindChild("Hit").gameObject;
		objToss = transform.FindChild("Toss").gameObject;
		
		aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
		aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
		
		aniHit = objHit.GetComponent<tk2dSpriteAnimator>();
		aniToss = objToss.GetComponent<tk2dSpriteAnimator>();
		
		PositionParts();
		
		// The camera cue at 0.35 s fires 0.15 s before the cast at 0.50 s, so the view is already
		// on the target when the toss launches.
		Wait(0.50f, "DelayStart");
		
		Wait(0.35f, "DelayCam");
		
	}
	
	void FixedUpdate () {
		
		// 1 cast
		if(phase == 1) {
			
			
			
		// 2 toss
		} else if(phase == 2) {
			
			// reset targets each frame
			ResetTargets();
			
		// 3
		} else if(phase == 3) {
			
			// Once the Tackle clip stops, the impact is cleared and the move object destroyed.
			if(aniHit.IsPlaying("Tackle") == false) {
				
				aniHit.Play("0");
				
				Finished();
				
			}
			
		}
		
	}
	
	void Act (string who) {
		
		if(who.Equals("Cast")) {
			
			phase = 1;
			
			Globals.bigLunge = true;
			
			// Cast falls straight through to Toss, so phase 1 never lasts a fixed step.
			Act("Toss");
			
			
		} else if(who.Equals("Toss")) {
			
			phase = 2;
			
			// Launching clears the toss clip, tells the toss which side cast it, enables its
			// E_StraightShot and sets the opponent's x; the caster's pony is then told to
			// continue.
			aniToss.Play("0");
			objToss.SendMessage("TossOn", p1);
			objToss.GetComponent<E_StraightShot>().enabled = true;
			if(p1)
				objToss.SendMessage("SetTarget", pony2.transform.position.x);
			else
				objToss.SendMessage("SetTarget", pony1.transform.position.x);
			
			CallNextStep();
			
		} else if(who.Equals("Hit")) {
			
			phase = 3;
			
			// The impact is placed 0.1 units past the toss in its direction of travel and keeps
			// its own z: a toss at x 3.0 gives a hit at 3.1 for P1 and 2.9 for P2.
			if(p1)
				objHit.transform.position = new Vector3((objToss.transform.position.x+0.1f), objToss.transform.position.y, objHit.transform.position.z);
			else
				objHit.transform.position = new Vector3((objToss.transform.position.x-0.1f), objToss.transform.position.y, objHit.transform.position.z);
				
			aniToss.Play("0");
			aniHit.Play("Tackle");
			
			// The caster's pony gets a second step callback at impact, after the one at launch.
			CallNextStep();
			
		}
		
	}
	
	void HitBox () {
		
		// Every HitBox message re-runs the impact, re-placing the hit and restarting its clip.
		Act("Hit");
		
	}
	
	void CamMove () {
		
		if(p1)
			bCam.SendMessage("CameraAction", "Enemy");
		else
			bCam.SendMessage("CameraAction", "Player");
		
	}
	
	void CallNextStep () {
		if(p1)
			pony1.SendMessage("CallNextStep");
		else
			pony2.SendMessage("CallNextStep");
	}
	void CallNextStepW (float wt) {
		if(p1)
			pony1.SendMessage("CallNextStepW", wt);
		else
			pony2.SendMessage("CallNextStepW", wt);
	}
	
	void Finished () {
		
		Destroy(gameObject);
		
	}
	
	////// SET UP //////
	
	void PositionParts () {
		
		if(p1) {
			
			objCast.transform.position = pony1.transform.FindChild("Emitter").transform.position;
			// The toss starts 0.15 units ahead of the emitter and keeps its own z; for example,
			// emitter x 2.0 gives 2.15 for P1 and 1.85 for P2.
			objToss.transform.position = new Vector3((objCast.transform.position.x+0.15f), objCast.transform.position.y, objToss.transform.position.z);
			
		} else {
			
			FlipAni();
			
			objCast.transform.position = pony2.transform.FindChild("Emitter").transform.position;
			objToss.transform.position = new Vector3((objCast.transform.position.x-0.15f), objCast.transform.position.y, objToss.transform.position.z);
			
		}
		
	}
	
	void FlipAni () {
		
		objCast.GetComponent<tk2dSprite>().FlipX = true;
		objHit.GetComponent<tk2dSprite>().FlipX = true;
		objToss.GetComponent<tk2dSprite>().FlipX = true;
		
	}
	
	////// SUPPORT //////
	
	void ResetTargets () {
		// Called on each fixed step of phase 2, so the toss follows the opponent's current x.
		if(p1)
			objToss.SendMessage("SetTarget", pony2.transform.position.x);
		else
			objToss.SendMessage("SetTarget", pony1.transform.position.x);
	}
	
	////// SUPPORT //////
	
	void Spawn(string obj, Vector3 pos) {
		
		Globals.Spawn(obj, pos, transform.position);
		
	}
	
	//---	Timer	-------------------------------------------------------------------//
	
	void Wait(float sec, string str) {
		StartCoroutine(WaitTime(sec, str));
	}
	
	private IEnumerator WaitTime(float sec, string str) {
		yield return new WaitForSeconds(sec);
		
		// DelayStart starts the cast and DelayCam turns the camera; any other key is ignored.
		if(str.Equals("DelayStart"))
			Act("Cast");
		else if(str.Equals("DelayCam"))
			CamMove();
		
	}
	
}
