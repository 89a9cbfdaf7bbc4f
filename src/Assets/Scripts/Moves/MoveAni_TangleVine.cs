/*
 * Plays a vine move that appears at the opponent rather than at the caster. The whole move object
 * is moved onto the target pony, and the cast sprites play. Then a toss clip runs while five
 * sub-hit vines are triggered 0.1 s apart, and a Plant clip closes the move. Timers in WaitTime
 * drive the cast and the toss, while FixedUpdate moves from phase 2 to 5 when the toss clip ends
 * and finishes when Plant ends. HitBox does nothing, so the sequence runs on clip timing alone.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_TangleVine : MonoBehaviour {
	
	////// PUBLIC	//////
	public bool p1 = true;
	////// PRIVATE	//////
	private GameObject bCam;
	private Audio_SFX sfx;
	
	private GameObject pony1, pony2;
	
	private GameObject objCast, objToss, objHit;
	
	private tk2dSpriteAnimator aniBG, aniCast;
	private tk2dSpriteAnimator aniToss, aniHit;
	private tk2dSpriteAnimator aniSubHit1, aniSubHit2, aniSubHit3, aniSubHit4, aniSubHit5;
	
	private int phase; // * 1cast, 2toss, 5hit then finish
	
	void Start () {
		name = "MoveObj_Tangle Vine";
		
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
		aniSubHit1 = objHit.transform.FindChild("SubHit1").GetComponent<tk2dSpriteAnimator>();
		aniSubHit2 = objHit.transform.FindChild("SubHit2").GetComponent<tk2dSpriteAnimator>();
		aniSubHit3 = objHit.transform.FindChild("SubHit3").GetComponent<tk2dSpriteAnimator>();
		aniSubHit4 = objHit.transform.FindChild("SubHit4").GetComponent<tk2dSpriteAnimator>();
		aniSubHit5 = objHit.transform.FindChild("SubHit5").GetComponent<tk2dSpriteAnimator>();
		
		
		PositionParts();
		
		// The cast begins after 0.50 s; before that phase stays 0 and FixedUpdate does nothing.
		Wait(0.50f, "DelayCast");
		
	}
	
	void FixedUpdate () {
		
		// 1 cast
		if(phase == 1) {
			
			
			
		// 2 toss
		} else if(phase == 2) {
			
			// When the toss clip started by Act("Toss") ends, the hit phase starts.
			if(aniToss.IsPlaying("Tangle Vine") == false) {
				Act("Hit");
			}
			
		// 5
		} else if(phase == 5) {
			
			
			// In phase 5 the toss and its Toss2 child are cleared once their clip is done, checked
			// every fixed step until the move ends.
			if(aniToss.IsPlaying("Tangle Vine") == false) {
				objToss.transform.FindChild("Toss2").GetComponent<tk2dSpriteAnimator>().Play("0");
				aniToss.Play("0");
			}
			
			// When Plant ends, the pony is told to continue and the object is destroyed;
			// coroutines still waiting, such as late SubHit timers, stop with it.
			if(aniHit.IsPlaying("Plant") == false) {
				
				aniHit.Play("0");
				CallNextStep();
				
				Finished();
				
			}
			
		}
		
	}
	
	void Act (string who) {
		
		if(who.Equals("Cast")) {
			
			phase = 1;
			CamMove();
			
			AllCastOn();
			
			// The toss follows the cast by 0.10 s.
			Wait(0.10f, "DelayToss");
			
		} else if(who.Equals("Toss")) {
			
			phase = 2;
			
			// Sub-hits fire 0.1, 0.2, 0.3, 0.4 and 0.5 s after the toss starts, with t+1 giving
			// the keys SubHit1 to SubHit5.
			for(int t = 0; t < 5; t ++) {
				Wait((0.10f * (t+1)), "SubHit"+(t+1));
			}
			
			objToss.transform.FindChild("Toss2").GetComponent<tk2dSpriteAnimator>().Play("Tangle Vine");
			aniToss.Play("Tangle Vine");
			
			CallNextStep();
			
		} else if(who.Equals("Hit")) {
			
			// Phase jumps straight to 5, the value FixedUpdate checks for the ending.
			phase = 5;
			
			aniHit.Play("Plant");
			
			// The cast sprites switch to their closing clip at the same moment Plant starts.
			AllCastOff();
			
		}
		
	}
	
	void HitBox () {
		
		
		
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
			
			// The move is centred on the opponent, pony2 when P1 casts and pony1 otherwise; child
			// objects move with it and keep their offsets.
			transform.position = pony2.transform.position;
			
		} else {
			
			FlipAni();
			
			transform.position = pony1.transform.position;
			
		}
		
	}
	
	void FlipAni () {
		
		// Only Toss2 is mirrored, set to the opposite of Toss's current FlipX.
		objToss.transform.FindChild("Toss2").GetComponent<tk2dSprite>().FlipX = !objToss.GetComponent<tk2dSprite>().FlipX;
		
	}
	
	////// SUPPORT //////
	
	void AllCastOn () {
		
		aniCast.Play("Tangle Vine");
		objCast.transform.FindChild("Cast2").GetComponent<tk2dSpriteAnimator>().Play("Tangle Vine");
		objCast.transform.FindChild("Cast3").GetComponent<tk2dSpriteAnimator>().Play("Tangle Vine");
		
	}
	
	void AllCastOff () {
		
		aniCast.Play("Tangle Vine_2");
		objCast.transform.FindChild("Cast2").GetComponent<tk2dSpriteAnimator>().Play("Tangle Vine_2");
		objCast.transform.FindChild("Cast3").GetComponent<tk2dSpriteAnimator>().Play("Tangle Vine_2");
		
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
		
		// DelayStart chains a further 0.20 s wait before DelayCast; each SubHit key plays the Vine
		// Attack clip on its matching sprite.
		if(str.Equals("DelayStart"))
			Wait(0.20f, "DelayCast");
		else if(str.Equals("DelayCam"))
			CamMove();
		else if(str.Equals("DelayCast"))
			Act("Cast");
		else if(str.Equals("DelayToss"))
			Act("Toss");
		else if(str.Equals("SubHit1"))
			aniSubHit1.Play("Vine Attack");
		else if(str.Equals("SubHit2"))
			aniSubHit2.Play("Vine Attack");
		else if(str.Equals("SubHit3"))
			aniSubHit3.Play("Vine Attack");
		else if(str.Equals("SubHit4"))
			aniSubHit4.Play("Vine Attack");
		else if(str.Equals("SubHit5"))
			aniSubHit5.Play("Vine Attack");
		
	}
	
}
