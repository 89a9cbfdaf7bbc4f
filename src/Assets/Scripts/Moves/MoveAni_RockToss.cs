/*
 * Plays a thrown-rock attack. A cast phase summons rock sub-objects, then one projectile rises, is
 * lobbed at the opponent and bursts on hit. The side comes from Globals.activeP1Move and decides
 * the flips, spin, offsets and targets. Steps run from the phase integer checked in FixedUpdate
 * plus string-keyed coroutines: DelayStart runs Cast after 0.25 seconds, and DelayToss throws the
 * rock 0.5 seconds after it appears. HitBox moves to phase 3, and the object destroys itself when
 * Twinkle ends.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_RockToss : MonoBehaviour {

	GameObject bCam;
	Audio_SFX sfx;
	GameObject pony1;
	GameObject pony2;
	GameObject objCast, objHit , objToss;
	GameObject objDecor1, objDecor2, objDecor3;
	tk2dSpriteAnimator aniBG, aniCast, aniHit, aniToss;
	tk2dSpriteAnimator aniDecor1, aniDecor2, aniDecor3;
	int phase;
	public bool p1 = true;
	
	void Start () {
		name = "MoveObj_Rock Toss";
		p1 = Globals.activeP1Move;
		
		// Objects
		bCam = GameObject.Find("0BattleCam");
		sfx = GameObject.Find ("00_SFX").GetComponent<Audio_SFX>();
		
		pony1 = GameObject.Find("P1_Pony");
		pony2 = GameObject.Find("P2_Pony");
		
		objCast = transform.FindChild("Cast").gameObject;
		objHit = transform.FindChild("Hit").gameObject;
		objToss = transform.FindChild("Toss").gameObject;
		
		objDecor1 = objHit.transform.FindChild("Decor1").gameObject;
		objDecor2 = objHit.transform.FindChild("Decor2").gameObject;
		objDecor3 = objHit.transform.FindChild("Decor3").gameObject;
		
		aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
		aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
		aniHit = objHit.GetComponent<tk2dSpriteAnimator>();
		aniToss = objToss.GetComponent<tk2dSpriteAnimator>();

		aniDecor1 = objDecor1.GetComponent<tk2dSpriteAnimator>();
		aniDecor2 = objDecor2.GetComponent<tk2dSpriteAnimator>();
		aniDecor3 = objDecor3.GetComponent<tk2dSpriteAnimator>();
		
		// All in Position?
		PositionParts();
		// For P2, E_Rotate2D.spinRight is cleared; for P1 it keeps whatever value the component
		// already holds.
		if ( !p1 ) {
			TossRotationFlip();
		}
		
		// Start
		Wait (0.25f, "DelayStart");
	}
	
	void FixedUpdate () {
		
		if ( phase == 1 ) {
			// Cast switches aniCast to clip 0, so unless something else starts Rock Toss on it,
			// this check passes on the next fixed step.
			if ( !aniCast.IsPlaying("Rock Toss") ) {
				Act("Toss");
			}
		}
		else if ( phase == 2 ) {
			
			// Keeps resending the opponent's current x to the projectile while it rises and flies.
			ResetTargets();
		}
		else if ( phase == 3 ) {
			if ( !aniHit.IsPlaying("Twinkle") ) {
				aniBG.Play ("Tint_Earth_Out");
				aniHit.Play ("0");
				Finished ();
			}
			
		}
	}
	
	void Act ( string who ) {
		if ( who.Equals("Cast") ) {
			phase = 1;
			aniCast.Play ("0");
			SummonAll ();
			aniBG.Play("Tint_Esper_In");
		}
		
		if ( who.Equals("Toss") ) {
			phase = 2;
			aniCast.Play ("0");
			CreateToss ();
			// This first target is sent before ThrowToss runs; ThrowToss and phase 2 send it
			// again, so the lob follows the opponent's position at and after the throw.
			if ( p1 ) {
				objToss.SendMessage ("SetTarget", pony2.transform.position.x);
			}
			else {
				objToss.SendMessage ("SetTarget", pony1.transform.position.x);
			}
			
		}
		
		if ( who.Equals("Hit") ) {
			phase = 3;
			if ( p1 ) {
				objHit.transform.position = new Vector3 (objToss.transform.position.x + 0.1f, objToss.transform.position.y, objHit.transform.position.z);
			}
			else {
				objHit.transform.position = new Vector3 (objToss.transform.position.x - 0.1f, objToss.transform.position.y, objHit.transform.position.z);
			}
			// On impact the projectile swaps to its second rock clip and the twinkle is placed 0.1
			// units past it in the direction of travel. The falling debris then starts, and the
			// attacker's next step is requested after 0.2 seconds.
			VanishRocks ();
			aniHit.Play ("Twinkle");
			aniBG.Play ("Tint_Earth_In");
			DripDrop ();
			CallNextStepW (0.2f);
		}
	}
	
	// ----- -----
	
	void HitBox () {
		Act("Hit");
	}
	
	void CamMove () {
		if ( p1 ) {
			bCam.SendMessage("CameraAction", "Enemy");
		}
		else {
			bCam.SendMessage("CameraAction", "Player");
		}
	}
	
	void CallNextStep () {
		if ( p1 ) {
			pony1.SendMessage( "CallNextStep" );
		}
		else {
			pony2.SendMessage( "CallNextStep" );
		}
	}
	
	void CallNextStepW ( float wt ) {
		if ( p1 ) {
			pony1.SendMessage( "CallNextStepW", wt );
		}
		else {
			pony2.SendMessage( "CallNextStepW", wt );
		}
	}
	
	void Finished () {
		Destroy (gameObject);
	}
	
	void PositionParts () {
		if ( p1 ) {
			// The cast point is a fixed world x of -0.4 or 0.4 at y 0, not tied to the pony; the
			// projectile starts at the same x and y but keeps its own z.
			objCast.transform.position = new Vector3 (-0.4f, 0, objCast.transform.position.z);
			objToss.transform.position = new Vector3 (objCast.transform.position.x, objCast.transform.position.y, objToss.transform.position.z);
		}
		else {
			FlipAni ();
			objCast.transform.position = new Vector3 (0.4f, 0, objCast.transform.position.z);
			objToss.transform.position = new Vector3 (objCast.transform.position.x, objCast.transform.position.y, objToss.transform.position.z);
		}
	}
	void FlipAni () {
		objHit.GetComponent<tk2dSprite>().FlipX = true;
	}
	
	void TossRotationFlip () {
		objToss.GetComponent<E_Rotate2D>().spinRight = false;
	}
	
	void CreateToss () {
		aniToss.Play ("Rock Toss_R");
		objToss.SendMessage ("TossOn", p1);
		objToss.GetComponent<E_SlowRise>().enabled = true;
		// Between here and ThrowToss, E_SlowRise lifts the rock for 0.5 seconds; ThrowToss then
		// replaces it with E_LobArch and E_Rotate2D.
		Wait (0.5f, "DelayToss");
	}
	
	void ThrowToss () {
		objToss.GetComponent<E_LobArch>().enabled = true;
		ResetTargets();
		objToss.GetComponent<E_SlowRise>().enabled = false;
		objToss.GetComponent<E_Rotate2D>().enabled = true;
		CamMove ();
		aniBG.Play("Tint_Esper_Out");
		CallNextStep ();
	}
	
	void VanishRocks () {
		aniToss.Play ("Rock Toss_R2");
	}
	
	void ResetTargets () {
		if ( p1 ) {
			objToss.SendMessage ("SetTarget", pony2.transform.position.x);
		}
		else {
			objToss.SendMessage ("SetTarget", pony1.transform.position.x);
		}
	}
	
	void DripDrop () {
		// Heavy Drop Grav
		aniDecor1.Play ("Rock_1");
		objDecor1.GetComponent<E_BigGravityParticles>().enabled = true;
		aniDecor2.Play ("Rock_2");
		objDecor2.GetComponent<E_BigGravityParticles>().enabled = true;
		aniDecor3.Play ("Rock_3");
		objDecor3.GetComponent<E_BigGravityParticles>().enabled = true;
	}
	
	void SummonAll () {
		Vector3 pos = objCast.transform.position;
		float offX, offY;
		int rand;
		// This loop runs once and the next one twice, giving one Sub and two Sub2 spawns; pos is
		// reassigned on each pass, so every offset adds to the previous spawn's position rather
		// than to the cast point.
		for ( int i = 0; i < 1; i++) {
			offX = Globals.GetRandom(i, 12) * 0.01f;
			offY = Globals.GetRandom(i, 6) * 0.01f;
			
			// ODD AND EVEN HANDLER >>>
			rand = Globals.GetRandom(2, 7);
			// Offsets are scaled by 0.01: for example, random values 5 and 3 with an even rand
			// give offX -0.05 and offY 0.03, placing the spawn left of and above the previous
			// point.
			if ( rand % 2 == 0 ) {
				offX *= -1;
			}
			pos = new Vector3 (pos.x + offX, pos.y + offY, pos.z);
			
			Spawn ("MoveObj_Rock Toss_Sub", pos);
		}
		
		for ( int i = 0; i < 2; i++) {
			offX = Globals.GetRandom(i, 12) * 0.01f;
			offY = Globals.GetRandom(i, 6) * 0.01f;
			
			// ODD AND EVEN HANDLER >>>
			rand = Globals.GetRandom(2, 8);
			if ( rand % 2 == 0 ) {
				offX *= -1;
			}
			pos = new Vector3 (pos.x + offX, pos.y + offY, pos.z);
			
			Spawn ("MoveObj_Rock Toss_Sub2", pos);
		}
	}
	
	// ----- -----
	
	void Spawn ( string obj, Vector3 pos ) {
		Globals.Spawn(obj, pos, transform.position);
	}
	
	void Wait ( float sec, string str ) {
		StartCoroutine (WaitTime (sec, str));
	}
	
	IEnumerator WaitTime ( float sec, string str ) {
		yield return new WaitForSeconds (sec);
		if ( str.Equals("DelayStart") ) {
			Act("Cast");
		}
		else if ( str.Equals("DelayToss") ) {
			ThrowToss ();
		}
	}
}
