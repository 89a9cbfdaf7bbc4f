/*
 * Plays the Fire Blast move: a projectile leaves the caster's Emitter point, and where it lands a
 * burst and a second toss clip play before the object destroys itself. Start positions the parts
 * and uses Wait to schedule the cast at 0.5 s and a smoke puff at 0.4 s; WaitTime turns those keys
 * into actions. Act moves the integer phase from 1 to 3. FixedUpdate retargets the projectile on
 * the opposing pony's x during phase 2 and ends the move once the hit clip stops in phase 3. The
 * caster's pony is told to continue twice, at launch and at impact.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveAni_FireBlast : MonoBehaviour
{
	public bool p1 = true;
	private GameObject bCam;
	private Audio_SFX sfx;
	private GameObject pony1;
	private GameObject pony2;
	private GameObject objCast;
	private GameObject objDecor;
	private GameObject objToss;
	private GameObject objToss2;
	private GameObject objHit;
	private tk2dSpriteAnimator aniBG;
	private tk2dSpriteAnimator aniCast;
	private tk2dSpriteAnimator aniDecor;
	private tk2dSpriteAnimator aniToss;
	private tk2dSpriteAnimator aniToss2;
	private tk2dSpriteAnimator aniHit;

	/// <summary>
	/// 0 before the cast, 2 while the projectile flies, and 3 after impact. Phase 1 only lasts
	/// inside the Cast call, since Cast calls Toss at once.
	/// </summary>
	private int phase = 0;


	// === Setup ===========================================================
	void Start()
	{
		name = "MoveObj_Fire Blast";
		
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
		objToss2 = transform.FindChild("Toss2").gameObject;
		objDecor = objCast.transform.FindChild("Decor").gameObject;
		aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
		aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
		aniHit = objHit.GetComponent<tk2dSpriteAnimator>();
		aniToss = objToss.GetComponent<tk2dSpriteAnimator>();
		aniToss2 = objToss2.GetComponent<tk2dSpriteAnimator>();
		aniDecor = objDecor.GetComponent<tk2dSpriteAnimator>();
		
		// Position points
		PositionParts();
		
		Wait(0.5f, "DelayStart");
		Wait(0.4f, "DelaySmoke");
	}
	
	// === Loop ============================================================
	void FixedUpdate()
	{
		if (phase == 1)
		{
		}
		else if (phase == 2)
		{
			ResetTargets();
		}
		else if (phase == 3)
		{
			if (!aniHit.IsPlaying("Fire Blast"))
			{
				aniHit.Play("0");
				// The move ends when the burst clip on Hit stops; the Toss2 clip is not checked.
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
			aniCast.Play("Fire Blast");
			sfx._Mov_FireSpawn();
			// Cast and Toss run in the same call, so the projectile launches on the same frame the
			// cast clip starts.
			Act ("Toss");
		}
		else if (who.Equals("Toss"))
		{
			phase = 2;
			aniToss.Play("Fire Blast");
			objToss.SendMessage("TossOn", p1);
			objToss.GetComponent<E_StraightShot>().enabled = true;

			// This move targets by x alone, sent as a float.
			if (p1) objToss.SendMessage("SetTarget", pony2.transform.position.x);
			else objToss.SendMessage("SetTarget", pony1.transform.position.x);

			// The tint clip is chosen by side: R for player 1 and L for player 2.
			if (p1) aniBG.Play ("Tint_ExplosiveR_In");
			else aniBG.Play("Tint_ExplosiveL_In");

			CamMove();
			CallNextStep();
		}
		else if (who.Equals("Hit"))
		{
			phase = 3;
			sfx._Mov_GroundBurst();
			// Toss2 takes over at the projectile's landing point while the projectile is switched
			// to clip "0". The burst is set 0.1 greater in x for player 1 and 0.1 less for player
			// 2, keeping its own z.
			objToss2.transform.position = objToss.transform.position;
			if (p1)
			{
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
			aniToss2.Play("Fire Blast_Toss");
			aniHit.Play("Fire Blast");
			
			if (p1) aniBG.Play ("Tint_ExplosiveR_Out");
			else aniBG.Play("Tint_ExplosiveL_Out");

			CallNextStep();
		}
	}
	
	
	// -- EVENTS (function, delay time) -------------------------------------
	private void HitBox()
	{
		// Each call runs the Hit stage, which moves phase to 3 and places the burst at the
		// projectile's position at that moment.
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
		if (p1)
		{
			objCast.transform.position = pony1.transform.FindChild("Emitter").transform.position;

			// The projectile starts 0.15 in x from the cast point, plus for player 1 and minus for
			// player 2, on its own z.
			objToss.transform.position = new Vector3(objCast.transform.position.x + .15f,
			                                        objCast.transform.position.y,
			                                        objToss.transform.position.z);
		}
		else
		{
			FlipAni();

			objCast.transform.position = pony2.transform.FindChild("Emitter").transform.position;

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
		objToss2.GetComponent<tk2dSprite>().FlipX = true;
	}
	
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
		if (str.Equals("DelayStart")) Act("Cast");
		if (str.Equals("DelaySmoke"))
		{
			// The smoke is a child of Cast, so it follows Cast's placement, and it starts 0.1 s
			// before the cast itself.
			aniDecor.Play("Puff_Black");
			objDecor.GetComponent<E_SlowRise>().enabled = true;
			objDecor.GetComponent<E_PlayThenDie>().enabled = true;
		}
	}
}
