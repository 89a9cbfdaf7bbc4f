/*
 * Plays a scatter-bomb effect that launches eight sub-objects from alignment points and counts
 * HitBox calls. At start it also picks a hidden multi-hit count for the attacking side, and it
 * reports the first hit to the 0MasterMind object. The phase integer, polled in FixedUpdate, goes
 * from cast to toss to hit reaction to finish. All delays run as string-keyed coroutines through
 * Wait.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_ScatterBomb : MonoBehaviour
{
	
	GameObject bCam;
	Audio_SFX sfx;
	GameObject pony1;
	GameObject pony2;
	GameObject objHit, objDecorH;
	tk2dSpriteAnimator aniBG, aniHit, aniDecorH;
	/// <summary>
	/// aligns starts at 1, so the spawn points used are Pos_01 to Pos_08.
	/// </summary>
	int phase, hits, spawns = 8, aligns = 1;
	public bool p1 = true;
	
	void Start () {
		name = "MoveObj_Scatter Bomb";
		p1 = Globals.activeP1Move;
		
		// Objects
		bCam = GameObject.Find("0BattleCam");
		sfx = GameObject.Find ("00_SFX").GetComponent<Audio_SFX>();
		pony1 = GameObject.Find("P1_Pony");
		pony2 = GameObject.Find("P2_Pony");
		objHit = transform.FindChild("Hit").gameObject;
		objDecorH = objHit.transform.FindChild("Decor").gameObject;
		aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
		aniHit = objHit.GetComponent<tk2dSpriteAnimator>();
		aniDecorH = objDecorH.GetComponent<tk2dSpriteAnimator>();
		
		// Positioning
		PositionParts();
		
		// Secret multiplier :3
		if ( p1 ) {
			// The count is stored in Globals for the attacking side, and the opposite side's
			// MultiHitIcon object is told to start.
			Globals.multiHitCountP1 = Globals.GetRandom (1, 5);
			GameObject.Find ("MultiHitIcon_P2").SendMessage ("HitStart");
		}
		else {
			Globals.multiHitCountP2 = Globals.GetRandom (1, 5);
			GameObject.Find ("MultiHitIcon_P1").SendMessage ("HitStart");
		}
		
		// Start
		Wait (0.05f, "DelayStart");
	}
	
	void FixedUpdate () {
		
		if ( phase == 1 ) {
			Act ("Toss");
		}
		else if ( phase == 2 ) {
			
		}
		else if ( phase == 3 ) {
			// Without a new hit, phase 3 replays the flame once and moves to phase 4, which
			// finishes the effect after that play.
			if ( !aniHit.IsPlaying( "Flame_Spawn" ) ) {
				aniHit.Play ("Flame_Spawn");
				phase = 4;
			}
		}
		else if ( phase == 4 ) {
			if ( !aniHit.IsPlaying( "Flame_Spawn" ) ) {
				aniBG.Play("Tint_Surge_Out");
				CallNextStepW (0.3f);
				aniHit.Play ("0");
				Finished ();
			}
		}
	}
	
	void Act ( string who ) {
		if ( who.Equals("Cast") ) {
			phase = 1;
		}
		
		if ( who.Equals("Toss") ) {
			phase = 2;
			// With eight spawns 0.025 seconds apart, launches fire from 0.025 to 0.2 seconds after
			// the toss.
			SpawnMany(spawns, 0.025f, "Toss");
		}
		
		if ( who.Contains("Hit") ) {
			phase = 3;
			if ( !aniHit.IsPlaying( "Flame_Spawn" ) ) {
				aniHit.Play ("Flame_Spawn");
			}
		}
		
		// Hit1 has already matched the Contains branch above. Only the first hit tints the
		// background, requests the attacker's next step after 0.2 seconds and sends MultiHit with
		// the side flag.
		if ( who.Equals("Hit1") ) {
			phase = 3;
			CallNextStepW (0.2f);
			aniBG.Play ("Tint_Surge_In");
			GameObject.Find("0MasterMind").SendMessage ("MultiHit", p1);
		}
		
		if ( who.Equals("Hit" + spawns) ) {
			phase = 4;
			// Hit8 forces phase 4 directly, so the effect ends when the current flame stops; the
			// smoke puff is scheduled 0.05 seconds later and runs only if the object still exists
			// then.
			Wait (0.05f, "DelaySmokeH");
		}
	}
	
	// ----- -----
	
	void HitBox () {
		hits++;
		Act("Hit" + hits);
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
			pony1.SendMessage("CallNextStep");
		}
		else {
			pony2.SendMessage("CallNextStep");
		}
	}
	
	void CallNextStepW ( float wt ) {
		if ( p1 ) {
			pony1.SendMessage("CallNextStepW", wt);
		}
		else {
			pony2.SendMessage("CallNextStepW", wt);
		}
	}
	
	void Finished () {
		Destroy (gameObject);
	}
	
	void PositionParts () {
		Vector3 pos1 = pony1.transform.position;
		Vector3 pos2 = pony2.transform.position;
		
		if ( p1 ) {
			transform.position = pony1.transform.FindChild("Emitter").transform.position;
			objHit.transform.position = new Vector3 (pos2.x, pos2.y + 0.15f, objHit.transform.position.z);
		}
		else {
			FlipAni ();
			transform.position = pony2.transform.FindChild("Emitter").transform.position;
			objHit.transform.position = new Vector3 (pos1.x, pos1.y + 0.15f, objHit.transform.position.z);
		}
	}
	void FlipAni () {
		objHit.GetComponent<tk2dSprite>().FlipX = true;
	}
	
	void SpawnMany ( int count, float delay, string obj ) {
		if ( obj.Equals("Toss") ) {
			for ( int i = 0; i < count; i++) {
				Wait (delay * (i + 1), "DelaySpawn_Toss");
			}
		}
	}
	
	void ArrangeSpawn () {
		string posChild = "Pos_0" + aligns;
		aligns++;
		
		// SPECIAL *FIRST INDEX ZERO*
		if ( aligns >= spawns ) {
			Wait (0.2f, "DelayCam");
		}
		
		Spawn ("MoveObj_Scatter Bomb_Sub", transform.FindChild("Alignment").transform.FindChild (posChild).transform.position);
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
		else if ( str.Equals("DelaySpawn_Toss") ) {
			ArrangeSpawn ();
		}
		else if ( str.Equals("DelayCam") ) {
			CamMove ();
		}
		else if ( str.Equals("DelaySmokeH") ) {
			objDecorH.GetComponent<E_SlowRise>().enabled = true;
			objDecorH.GetComponent<E_PlayThenDie>().enabled = true;
			aniDecorH.Play ("Puff_Black");
		}
	}
}
