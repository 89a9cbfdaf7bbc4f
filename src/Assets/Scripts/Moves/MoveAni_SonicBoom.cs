/*
 * Plays a three-projectile ranged move as a small state machine driven by `phase`. A timed start
 * casts sparks, then three toss objects are launched 0.25 s apart toward the opponent, and each
 * hit message turns one toss into a burst until the third one ends the move. Coroutines started by
 * Wait trigger the cast and each launch, FixedUpdate advances phases by watching sprite clips, and
 * HitBox receives impacts in order. The caster side comes from Globals.activeP1Move and decides
 * the emitter pony, the target pony, where the camera looks and which pony gets the step
 * callbacks.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_SonicBoom : MonoBehaviour {
	
	////// PUBLIC	//////
	public bool p1 = true;
	////// PRIVATE	//////
	private GameObject bCam;
	private Audio_SFX sfx;
	
	private GameObject pony1, pony2;
	
	private GameObject objCast, objToss1, objToss2, objToss3, objHit1, objHit2;
	
	private tk2dSpriteAnimator aniBG, aniCast;
	private tk2dSpriteAnimator aniToss1, aniToss2, aniToss3, aniHit1, aniHit2;
	
	private int phase; // * 1cast, 2toss, 3hit12, 4hit3 then finish
	
	/// <summary>
	/// Count of HitBox messages received so far; the first three map to Hit1, Hit2 and Hit3 in Act.
	/// </summary>
	private int hits;
	
	void Start () {
		name = "MoveObj_Sonic Boom";
		
		// Overwrites the inspector value, so the caster side is taken from Globals every time the
		// move starts.
		p1 = Globals.activeP1Move;
		bCam = GameObject.Find("0BattleCam");
		sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
		
		pony1 = GameObject.Find ("P1_Pony");
		pony2 = GameObject.Find ("P2_Pony");

		// These child names must exist under the move object; FindChild returns null otherwise,
		// and reading .gameObject from it throws.
		objCast = transform.FindChild("Cast").gameObject;
		objHit1 = transform.FindChild("Hit1").gameObject;
		objHit2 = transform.FindChild("Hit2").gameObject;
		objToss1 = transform.FindChild("Toss1").gameObject;
		objToss2 = transform.FindChild("Toss2").gameObject;
		objToss3 = transform.FindChild("Toss3").gameObject;
		
		aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
		aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
		
		aniHit1 = objHit1.GetComponent<tk2dSpriteAnimator>();
		aniHit2 = objHit2.GetComponent<tk2dSpriteAnimator>();
		
		aniToss1 = objToss1.GetComponent<tk2dSpriteAnimator>();
		aniToss2 = objToss2.GetComponent<tk2dSpriteAnimator>();
		aniToss3 = objToss3.GetComponent<tk2dSpriteAnimator>();
		
		
		// Positioning runs before the delayed start, so the sparks and tosses already sit at the
		// caster's emitter when Cast plays.
		PositionParts();
		
		// After 0.25 s WaitTime calls Act("Cast"), which moves phase from 0 to 1; until then
		// FixedUpdate does nothing.
		Wait(0.25f, "DelayStart");
		
	}
	
	void FixedUpdate () {
		
		// 1 cast
		if(phase == 1) {
			
			// Act("Cast") has just started this clip, so this is true on the first fixed step of
			// phase 1 and the toss phase begins at once.
			if(aniCast.IsPlaying("Sparks_Lavender"))
				Act("Toss");
			
		// 2 toss
		} else if(phase == 2) {
			
			// reset targets each frame
			ResetTargets();
			
			// Checked on every fixed step of phase 2: once the sparks clip has stopped, the cast
			// sprite is switched to clip "0".
			if(aniCast.IsPlaying("Sparks_Lavender") == false)
				aniCast.Play("0");
			
		}
		
		// 3 hit 1-2
		if(phase == 3) {
			
			
			
		// 4
		} else if(phase == 4) {
			
			// Hit3 reused aniHit1 for the last burst, so its end marks the end of the move: the
			// pony gets a step callback delayed by 0.3 s, the burst is cleared, and the object
			// destroys itself.
			if(aniHit1.IsPlaying("Sonic Boom_Pur") == false) {
				CallNextStepW(0.3f);
				aniHit1.Play("0");
				Finished();
			}
			
		}
	}
	
	void Act (string who) {
		
		if(who.Equals("Cast")) {
			
			phase = 1;
			aniCast.Play("Sparks_Lavender");
			CamMove(1);
			
		} else if(who.Equals("Toss")) {
			
			phase = 2;
			
			
			// Phase 2 begins before any toss is launched; the launches themselves come later from
			// timers.
			SpawnMany(3, 0.25f, "Toss");
			
			
		} else if(who.Equals("Toss1")) {
			
			// Each toss plays its clip, is told the caster side, has its E_StraightShot enabled
			// and gets the opponent's current x as its target; Toss2 and Toss3 repeat this with
			// swapped clips.
			aniToss1.Play("Sonic Boom_W");
			objToss1.SendMessage("TossOn", p1);
			objToss1.transform.FindChild("TossFront").GetComponent<tk2dSpriteAnimator>().Play("Sonic Boom_R");
			objToss1.transform.FindChild("TossBack").GetComponent<tk2dSpriteAnimator>().Play("Sonic Boom_R");
			objToss1.GetComponent<E_StraightShot>().enabled = true;
			if(p1)
				objToss1.SendMessage("SetTarget", pony2.transform.position.x);
			else
				objToss1.SendMessage("SetTarget", pony1.transform.position.x);
			
		} else if(who.Equals("Toss2")) {
			
			aniToss2.Play("Sonic Boom_R");
			objToss2.SendMessage("TossOn", p1);
			objToss2.transform.FindChild("TossFront").GetComponent<tk2dSpriteAnimator>().Play("Sonic Boom_W");
			objToss2.transform.FindChild("TossBack").GetComponent<tk2dSpriteAnimator>().Play("Sonic Boom_W");
			objToss2.GetComponent<E_StraightShot>().enabled = true;
			if(p1)
				objToss2.SendMessage("SetTarget", pony2.transform.position.x);
			else
				objToss2.SendMessage("SetTarget", pony1.transform.position.x);
			
		} else if(who.Equals("Toss3")) {
			
			aniToss3.Play("Sonic Boom_W");
			objToss3.SendMessage("TossOn", p1);
			objToss3.transform.FindChild("TossFront").GetComponent<tk2dSpriteAnimator>().Play("Sonic Boom_R");
			objToss3.transform.FindChild("TossBack").GetComponent<tk2dSpriteAnimator>().Play("Sonic Boom_R");
			objToss3.GetComponent<E_StraightShot>().enabled = true;
			if(p1)
				objToss3.SendMessage("SetTarget", pony2.transform.position.x);
			else
				objToss3.SendMessage("SetTarget", pony1.transform.position.x);
			
		} else if(who.Equals("Hit1")) {
			
			// Leaving phase 2 here stops ResetTargets, so the remaining tosses keep the last
			// target they were sent.
			phase = 3;
			
			// The burst appears where the toss was at impact, and the toss and its front and back
			// sprites are cleared with clip "0".
			objHit1.transform.position = objToss1.transform.position;
			aniToss1.Play("0");
			aniHit1.Play("Sonic Boom_Pur");
			objToss1.transform.FindChild("TossFront").GetComponent<tk2dSpriteAnimator>().Play("0");
			objToss1.transform.FindChild("TossBack").GetComponent<tk2dSpriteAnimator>().Play("0");
			
			// The camera turns to the target side only on the first impact; Hit2 and Hit3 leave it
			// there.
			CamMove(2);
			
			CallNextStep();
			
		} else if(who.Equals("Hit2")) {
			
			// Hit2 uses its own burst object with the white clip and does not change the phase.
			objHit2.transform.position = objToss2.transform.position;
			aniToss2.Play("0");
			aniHit2.Play("Sonic Boom_Wht");
			objToss2.transform.FindChild("TossFront").GetComponent<tk2dSpriteAnimator>().Play("0");
			objToss2.transform.FindChild("TossBack").GetComponent<tk2dSpriteAnimator>().Play("0");
			
			
		} else if(who.Equals("Hit3")) {
			
			// Phase 4 makes FixedUpdate wait for this reused purple burst to finish before ending
			// the move.
			phase = 4;
			
			// objHit1 is moved from the first impact point to the third, replacing that earlier
			// burst.
			objHit1.transform.position = objToss3.transform.position;
			aniToss3.Play("0");
			aniHit1.Play("Sonic Boom_Pur");
			objToss3.transform.FindChild("TossFront").GetComponent<tk2dSpriteAnimator>().Play("0");
			objToss3.transform.FindChild("TossBack").GetComponent<tk2dSpriteAnimator>().Play("0");
			
		}
	}
	
	/// <summary>
	/// Nothing in this class calls HitBox; a SendMessage("HitBox") reaching this object drives it.
	/// A fourth message would build "Hit4", which Act ignores.
	/// </summary>
	void HitBox () {
		
		hits ++;
		Act("Hit"+hits);
		
	}
	
	void CamMove (int part) {
		
		// Part 1 centres the camera for the cast; any other part faces the target: "Enemy" when P1
		// casts, "Player" otherwise.
		if(part == 1)
			bCam.SendMessage("CameraAction", "Middle");
		else {
			if(p1)
				bCam.SendMessage("CameraAction", "Enemy");
			else
				bCam.SendMessage("CameraAction", "Player");
		}
		
	}
	
	void CallNextStep () {
		// Step callbacks go to the caster's pony, chosen by p1.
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
		
		// Both branches stack the three tosses on the caster's emitter; only the P2 branch first
		// mirrors the sprites for that side.
		if(p1) {
			
			objCast.transform.position = pony1.transform.FindChild("Emitter").transform.position;
			objToss1.transform.position = objCast.transform.position;
			objToss2.transform.position = objCast.transform.position;
			objToss3.transform.position = objCast.transform.position;
			
		} else {
			
			FlipAni();
			
			objCast.transform.position = pony2.transform.FindChild("Emitter").transform.position;
			objToss1.transform.position = objCast.transform.position;
			objToss2.transform.position = objCast.transform.position;
			objToss3.transform.position = objCast.transform.position;
			
		}
		
	}
	
	/// <summary>
	/// Only the cast and toss sprites are mirrored; the hit bursts keep their default facing.
	/// </summary>
	void FlipAni () {
		
		objCast.GetComponent<tk2dSprite>().FlipX = true;
		
		objToss1.GetComponent<tk2dSprite>().FlipX = true;
		objToss2.GetComponent<tk2dSprite>().FlipX = true;
		objToss3.GetComponent<tk2dSprite>().FlipX = true;
		
	}
	
	////// SUPPORT //////
	
	void SpawnMany (int count, float delay, string obj) {
		
		// Only the "Toss" kind is handled. With count 3 and delay 0.25, launch c (counting from 0)
		// waits 0.25*(c+1) s, giving DelaySpawn_Toss1 at 0.25, Toss2 at 0.50 and Toss3 at 0.75.
		if(obj.Equals("Toss")) {
			for(int c = 0; c < count; c ++) {
				Wait(delay * (c+1), ("DelaySpawn_Toss"+(c+1)));
			}
		}
		
	}
	
	/// <summary>
	/// Runs every fixed step of phase 2, so each toss keeps aiming at the opponent's current x if
	/// that pony moves; tosses not yet launched receive it too.
	/// </summary>
	void ResetTargets () {
		if(p1)
			objToss1.SendMessage("SetTarget", pony2.transform.position.x);
		else
			objToss1.SendMessage("SetTarget", pony1.transform.position.x);
		if(p1)
			objToss2.SendMessage("SetTarget", pony2.transform.position.x);
		else
			objToss2.SendMessage("SetTarget", pony1.transform.position.x);
		if(p1)
			objToss3.SendMessage("SetTarget", pony2.transform.position.x);
		else
			objToss3.SendMessage("SetTarget", pony1.transform.position.x);
	}
	
	////// SUPPORT //////
	
	void Spawn(string obj, Vector3 pos) {
		
		// Forwards the name and position to Globals.Spawn together with this object's own
		// position.
		Globals.Spawn(obj, pos, transform.position);
		
	}
	
	//---	Timer	-------------------------------------------------------------------//
	
	void Wait(float sec, string str) {
		StartCoroutine(WaitTime(sec, str));
	}
	
	/// <summary>
	/// Each key maps to one Act call, and unknown keys do nothing after the wait; destroying this
	/// object also stops any waits still pending.
	/// </summary>
	private IEnumerator WaitTime(float sec, string str) {
		yield return new WaitForSeconds(sec);
		
		if(str.Equals("DelayStart"))
			Act("Cast");
		else if(str.Equals("DelaySpawn_Toss1"))
			Act("Toss1");
		else if(str.Equals("DelaySpawn_Toss2"))
			Act("Toss2");
		else if(str.Equals("DelaySpawn_Toss3"))
			Act("Toss3");
	}
	
}
