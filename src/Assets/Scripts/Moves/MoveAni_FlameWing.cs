/*
 * Plays the Flame Wing move: a cast clip plays above the caster, then a projectile flies toward
 * the opposing pony, and where it lands a burst plays with four decor pieces before the object
 * destroys itself. Start positions the parts and schedules the cast through Wait and WaitTime. Act
 * sets the integer phase, and FixedUpdate uses it to wait out the cast clip, retarget the
 * projectile each step, and close the move when the hit clip stops. The caster's pony is told to
 * continue at launch and again at the end, when the fire tint fades.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveAni_FlameWing : MonoBehaviour
{
	public bool p1 = true;
	private GameObject bCam;
	private Audio_SFX sfx;
	private GameObject pony1;
	private GameObject pony2;
	private GameObject objCast;
	private GameObject objToss;
	private GameObject objHit;
	private GameObject objDecor1;
	private GameObject objDecor2;
	private GameObject objDecor3;
	private GameObject objDecor4;
	private tk2dSpriteAnimator aniBG;
	private tk2dSpriteAnimator aniCast;
	private tk2dSpriteAnimator aniToss;
	private tk2dSpriteAnimator aniHit;
	private tk2dSpriteAnimator aniDecor1;
	private tk2dSpriteAnimator aniDecor2;
	private tk2dSpriteAnimator aniDecor3;
	private tk2dSpriteAnimator aniDecor4;
	
	/// <summary>
	/// 1 during the cast clip, 2 while the projectile flies, and 3 while the burst plays.
	/// </summary>
	private int phase = 0;
	
	
	
	// === Setup ===========================================================
	void Start()
	{
		name = "MoveObj_Flame Wing";
		
		// Are you a player 1?!
		p1 = Globals.activeP1Move;
		
		// Find and cache references
		bCam = GameObject.Find("0BattleCam");
		sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
		pony1 = GameObject.Find("P1_Pony");
		pony2 = GameObject.Find("P2_Pony");
		objCast = transform.FindChild("Cast").gameObject;
		objHit = transform.FindChild("Hit").gameObject;
		objToss = transform.FindChild("Toss").gameObject;
		objDecor1 = objHit.transform.FindChild("Decor1").gameObject;
		objDecor2 = objHit.transform.FindChild("Decor2").gameObject;
		objDecor3 = objHit.transform.FindChild("Decor3").gameObject;
		objDecor4 = objHit.transform.FindChild("Decor4").gameObject;
		aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
		aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
		aniHit = objHit.GetComponent<tk2dSpriteAnimator>();
		aniToss = objToss.GetComponent<tk2dSpriteAnimator>();
		aniDecor1 = objDecor1.GetComponent<tk2dSpriteAnimator>();
		aniDecor2 = objDecor2.GetComponent<tk2dSpriteAnimator>();
		aniDecor3 = objDecor3.GetComponent<tk2dSpriteAnimator>();
		aniDecor4 = objDecor4.GetComponent<tk2dSpriteAnimator>();
		
		// Position points
		PositionParts();
		
		Wait(0.25f, "DelayStart");
	}
	
	// === Loop ============================================================
	void FixedUpdate()
	{
		if (phase == 1)
		{
			// Polled every fixed step. Act("Toss") moves phase to 2, so the toss starts once, on
			// the first step the cast clip is found stopped.
			if (!aniCast.IsPlaying("Flame Wing")) Act("Toss");
		}
		else if (phase == 2)
		{
			ResetTargets();
		}
		else if (phase == 3)
		{
			if (!aniHit.IsPlaying("Flame Wing"))
			{
				aniBG.Play("Tint_Fire_Out");
				CallNextStep();
				aniHit.Play("0");
				Finished();
			}
		}
	}
	
	
	// === Methods =========================================================
	
	void Act(string who)
	{
		// What object is calling for action?
		
		if (who.Equals("Cast"))
		{
			phase = 1;
			aniCast.Play("Flame Wing");
		}
		if (who.Equals("Toss"))
		{
			// Launch switches both the cast and toss clips to "0", then enables E_StraightShot and
			// targets the opposing pony's x as a float.
			phase = 2;
			CallNextStep();
			aniCast.Play("0");
			aniToss.Play("0");
			objToss.SendMessage("TossOn", p1);
			objToss.GetComponent<E_StraightShot>().enabled = true;

			if (p1) objToss.SendMessage("SetTarget", pony2.transform.position.x);
			else objToss.SendMessage("SetTarget", pony1.transform.position.x);
			CamMove();
		}
		if (who.Equals("Hit"))
		{
			phase = 3;
			
			sfx._Mov_FireSpawn();
			if (p1)
			{
				// The burst goes 0.1 from the projectile in x, plus for player 1 and minus for
				// player 2, keeping its own z. Its Decor children move with it.
				objHit.transform.position = new Vector3(objToss.transform.position.x + .1f,
				                                        objToss.transform.position.y,
				                                        objHit.transform.position.z);
			}
			else
			{
				objHit.transform.position = new Vector3(objToss.transform.position.x - .1f,
				                                        objToss.transform.position.y,
				                                        objHit.transform.position.z);
			}
			aniToss.Play("0");
			aniHit.Play("Flame Wing");
			aniBG.Play("Tint_Fire_In");
			// The decor pieces start only at impact, after the burst has been placed.
			FeatherDrop();
		}
	}
	
	
	// -- EVENTS (function, delay time) -------------------------------------
	private void HitBox()
	{
		// Each call runs the Hit stage at the projectile's position at that moment.
		Act ("Hit");
	}
	
	private void CamMove()
	{
		if (p1)
		{
			bCam.SendMessage("CameraAction", "Enemy");
		}
		else
		{
			bCam.SendMessage("CameraAction", "Player");
		}
	}
	
	private void CallNextStep()
	{
		if (p1)
		{	
			pony1.SendMessage("CallNextStep");
		}
		else
		{
			pony2.SendMessage("CallNextStep");
		}
	}
	
	private void CallNextStepW(float wt)
	{
		if (p1)
		{	
			pony1.SendMessage("CallNextStepW", wt);
		}
		else
		{
			pony2.SendMessage("CallNextStepW", wt);
		}
	}
	
	private void Finished()
	{
		Destroy(this.gameObject);
	}
	
	void PositionParts()
	{
		Vector3 pos1 = pony1.transform.position;
		Vector3 pos2 = pony2.transform.position;
		if (p1)
		{
			// The cast point is 0.15 above the caster's position. The projectile starts 0.15 from
			// it in x, mirrored for player 2.
			objCast.transform.position = new Vector3( pos1.x, pos1.y+.15f, objCast.transform.position.z);

			objToss.transform.position = new Vector3(objCast.transform.position.x + .15f,
			                                        objCast.transform.position.y,
			                                        objToss.transform.position.z);
		}
		else
		{
			// For a player 2 cast, sprites are flipped before positioning; the Decor pieces are
			// not flipped here.
			FlipAni();
			objCast.transform.position = new Vector3( pos2.x, pos2.y+.15f, objCast.transform.position.z);

			objToss.transform.position = new Vector3(objCast.transform.position.x - .15f,
			                                        objCast.transform.position.y,
			                                        objToss.transform.position.z);
		}
	}
	
	void FlipAni()
	{
		objCast.GetComponent<tk2dSprite>().FlipX = true;
		objHit.GetComponent<tk2dSprite>().FlipX = true;
		objToss.GetComponent<tk2dSprite>().FlipX = true;
	}
	
	/// <summary>
	/// Runs every fixed step of phase 2, sending the opposing pony's current x.
	/// </summary>
	void ResetTargets()
	{
		if(p1)
		{
			objToss.SendMessage("SetTarget", pony2.transform.position.x);
		}
		else
		{
			objToss.SendMessage("SetTarget", pony1.transform.position.x);
		}
	}
	
	void FeatherDrop()
	{
		// Each of the four pieces plays the same clip and has its E_BigGravityParticles component
		// enabled.
		aniDecor1.Play("Flame Wing");
		objDecor1.GetComponent<E_BigGravityParticles>().enabled = true;
		aniDecor2.Play("Flame Wing");
		objDecor2.GetComponent<E_BigGravityParticles>().enabled = true;
		aniDecor3.Play("Flame Wing");
		objDecor3.GetComponent<E_BigGravityParticles>().enabled = true;
		aniDecor4.Play("Flame Wing");
		objDecor4.GetComponent<E_BigGravityParticles>().enabled = true;
	}

	/// === SPAWNING controls ==============
	void Spawn(string obj, Vector3 pos)
	{
		Globals.Spawn(obj, pos, transform.position);
	}
	
	void Wait(float sec, string str)
	{
		StartCoroutine(WaitTime(sec, str));
	}
	
	IEnumerator WaitTime(float sec, string str)
	{
		yield return new WaitForSeconds(sec);
		// Only the DelayStart key is handled; any other key does nothing after its wait.
		if (str.Equals("DelayStart")) Act("Cast");
	}
}
