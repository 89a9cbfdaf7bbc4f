/*
 * Plays the Ember Tornado move: four projectiles leave the caster's Emitter point in quick
 * succession, and when the fourth lands a tornado grows on the target, holds, shrinks, and the
 * object destroys itself. String keys passed to Wait come back through WaitTime into Act, which
 * steps the integer phase. FixedUpdate reads phase to retarget the projectiles, run the grow and
 * shrink interpolation, and finish. HitBox counts landings, and its running total picks the Hit1
 * to Hit4 stage, so only the fourth landing starts the tornado.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveAni_EmberTornado : MonoBehaviour
{
	public bool p1 = true;
	private GameObject bCam;
	private Audio_SFX sfx;
	private GameObject pony1;
	private GameObject pony2;
	private GameObject objToss1;
	private GameObject objToss2;
	private GameObject objToss3;
	private GameObject objToss4;
	private GameObject objHit;
	private GameObject objDecor;
	private tk2dSpriteAnimator aniBG;
	private tk2dSpriteAnimator aniToss1;
	private tk2dSpriteAnimator aniToss2;
	private tk2dSpriteAnimator aniToss3;
	private tk2dSpriteAnimator aniToss4;
	private tk2dSpriteAnimator aniHit;
	private tk2dSpriteAnimator aniDecor;

	/// <summary>
	/// Stage of the move: 1 while projectiles fly, 2 after the first lands, 3 growing, 4 holding at
	/// full size, 5 shrinking, and 6 clearing and destroying.
	/// </summary>
	private int phase = 0;
	/// <summary>
	/// Count of HitBox calls so far. It is never reset, so it selects Hit1 through Hit4 in order.
	/// </summary>
	private int hits;

	private float sizeSpeed = 8;
	/// <summary>
	/// The scale the grow and shrink steps approach: 0.7 after GrowTornado and 0.1 after
	/// ShrinkTornado, with Decor's own z kept.
	/// </summary>
	private Vector3 targetSize;
	
	// === Setup ===========================================================
	void Start()
	{
		name = "MoveObj_Ember Tornado";

		// Are you a player 1?!
		p1 = Globals.activeP1Move;

		// Find and cache references
		bCam = GameObject.Find("0BattleCam");
		sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
		pony1 = GameObject.Find("P1_Pony");
		pony2 = GameObject.Find("P2_Pony");
		objDecor = transform.FindChild("Decor").gameObject;
		objHit = transform.FindChild("Hit").gameObject;
		objToss1 = transform.FindChild("Toss1").gameObject;
		objToss2 = transform.FindChild("Toss2").gameObject;
		objToss3 = transform.FindChild("Toss3").gameObject;
		objToss4 = transform.FindChild("Toss4").gameObject;
		aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
		aniDecor = objDecor.GetComponent<tk2dSpriteAnimator>();
		aniHit = objHit.GetComponent<tk2dSpriteAnimator>();
		aniToss1 = objToss1.GetComponent<tk2dSpriteAnimator>();
		aniToss2 = objToss2.GetComponent<tk2dSpriteAnimator>();
		aniToss3 = objToss3.GetComponent<tk2dSpriteAnimator>();
		aniToss4 = objToss4.GetComponent<tk2dSpriteAnimator>();
		
		// Position points
		PositionParts();
		
		Wait(0.25f, "DelayStart");
	}
	
	// === Loop ============================================================
	void FixedUpdate()
	{
		if (phase == 1)
		{
			// Every fixed step aims all four projectiles at the opposing pony's current position.
			// This lasts until the first landing moves the move on to phase 2.
			ResetTargets();
		}
		else if (phase == 2)
		{

		}
		else if (phase == 3)
		{
			// Growth is judged on Decor alone, and Decor moves at half speed, so Hit is nearer the
			// target when the loop ends. Inside FixedUpdate, Time.deltaTime is the fixed step, and
			// Lerp closes a fixed share of the gap each step. If the step were 0.02 s, Decor would
			// close 8% and Hit 16% per step, and a gap of 0.6 would need about 50 steps to fall
			// under 0.01.
			if (objDecor.transform.localScale.x < targetSize.x - 0.01f)
			{
				objHit.transform.localScale = Vector3.Lerp(objHit.transform.localScale, targetSize, Time.deltaTime * sizeSpeed);
				objDecor.transform.localScale = Vector3.Lerp(objDecor.transform.localScale, targetSize, Time.deltaTime * (sizeSpeed/2));
			}
			else
			{
				phase = 4;
				// Phase 4 does nothing in FixedUpdate, so the tornado holds its size until this
				// 0.2 s wait calls Act("Done").
				Wait (0.2f, "Shrink");
			}
		}
		else if (phase == 5)
		{
			// Mirror of the growth test: shrinking stops once Decor is within 0.01 above the 0.1
			// target.
			if (objDecor.transform.localScale.x > targetSize.x + 0.01f)
			{
				objHit.transform.localScale = Vector3.Lerp(objHit.transform.localScale, targetSize, Time.deltaTime * sizeSpeed);
				objDecor.transform.localScale = Vector3.Lerp(objDecor.transform.localScale, targetSize, Time.deltaTime * (sizeSpeed/2));
			}
			else
			{
				phase = 6;
			}
		}
		else if (phase == 6)
		{
			// On the first fixed step after shrinking ends, both clips switch to "0" and the
			// object is destroyed.
			aniHit.Play("0");
			aniDecor.Play("0");
			Finished();
		}
	}
	
	
	// === Methods =========================================================
	
	void Act(string who)
	{
		if (who.Equals("Cast"))
		{
			phase = 1;

			// Queues Toss1 to Toss4 at 0.025 s apart, while the camera moves to the middle right
			// away.
			SpawnMany(4, 0.025f, "Toss");
			CamMove(1);
		}
		else if (who.Equals("Toss1"))
		{
			aniToss1.Play("Ember Tornado");
			objToss1.SendMessage("TossOn", p1);
			// Each Toss stage plays its clip, passes the side flag with TossOn, enables
			// E_StraightShot, and sends the opposing pony's position as a Vector3 target.
			objToss1.GetComponent<E_StraightShot>().enabled = true;

			if (p1) objToss1.SendMessage("SetTarget", pony2.transform.position);
			else objToss1.SendMessage("SetTarget", pony1.transform.position);
		}
		else if (who.Equals("Toss2"))
		{
			aniToss2.Play("Ember Tornado");
			objToss2.SendMessage("TossOn", p1);
			objToss2.GetComponent<E_StraightShot>().enabled = true;

			if (p1) objToss2.SendMessage("SetTarget", pony2.transform.position);
			else objToss2.SendMessage("SetTarget", pony1.transform.position);
		}
		else if (who.Equals("Toss3"))
		{
			aniToss3.Play("Ember Tornado");
			objToss3.SendMessage("TossOn", p1);
			objToss3.GetComponent<E_StraightShot>().enabled = true;

			if (p1) objToss3.SendMessage("SetTarget", pony2.transform.position);
			else objToss3.SendMessage("SetTarget", pony1.transform.position);
		}
		else if (who.Equals("Toss4"))
		{
			aniToss4.Play("Ember Tornado");
			objToss4.SendMessage("TossOn", p1);
			objToss4.GetComponent<E_StraightShot>().enabled = true;

			if (p1) objToss4.SendMessage("SetTarget", pony2.transform.position);
			else objToss4.SendMessage("SetTarget", pony1.transform.position);
		}
		else if (who.Equals("Hit1"))
		{
			// The first landing stops the retargeting in FixedUpdate and sends the camera to the
			// target's side.
			phase = 2;
			aniToss1.Play("0");
			CamMove(2);
		}
		else if (who.Equals("Hit2"))
		{
			aniToss2.Play("0");
		}
		else if (who.Equals("Hit3"))
		{
			aniToss3.Play("0");
		}
		else if (who.Equals("Hit4"))
		{
			// Only the fourth landing starts growth; Hit2 and Hit3 only switch their projectile's
			// clip to "0".
			phase = 3;
			aniToss4.Play("0");
			GrowTornado();
			sfx._Mov_FireSpawn();
		}
		else if (who.Equals("Done"))
		{
			phase = 5;
			ShrinkTornado();
		}
	}
	
	
	// -- EVENTS (function, delay time) -------------------------------------
	private void HitBox()
	{
		// Each call adds one and runs "Hit" plus the total. A fifth call would give Hit5, which
		// matches no branch.
		hits++;
		Act ("Hit" + hits);
	}
	
	private void CamMove(int part)
	{
		if (part == 1)
		{
			bCam.SendMessage("CameraAction", "Middle");
		}
		else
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

			objHit.transform.position = new Vector3(pony2.transform.position.x, pony2.transform.position.y,
			                                        objHit.transform.position.z);
			// Decor sits on Hit's point, 0.1 further along z.
			objDecor.transform.position = new Vector3(objHit.transform.position.x, objHit.transform.position.y,
			                                        objHit.transform.position.z + .1f);

			objToss1.transform.position = pony1.transform.FindChild("Emitter").transform.position;
			objToss2.transform.position = objToss1.transform.position;
			objToss3.transform.position = objToss1.transform.position;
			objToss4.transform.position = objToss1.transform.position;

		}
		else
		{
			FlipAni();

			objHit.transform.position = new Vector3(pony1.transform.position.x, pony1.transform.position.y,
			                                        objHit.transform.position.z);
			objDecor.transform.position = new Vector3(objHit.transform.position.x, objHit.transform.position.y,
			                                        objHit.transform.position.z + .1f);

			objToss1.transform.position = pony2.transform.FindChild("Emitter").transform.position;
			objToss2.transform.position = objToss1.transform.position;
			objToss3.transform.position = objToss1.transform.position;
			objToss4.transform.position = objToss1.transform.position;
		}
	}
	
	void FlipAni()
	{
	}

	void GrowTornado()
	{
		targetSize = new Vector3(0.7f, 0.7f, objDecor.transform.localScale.z);

		aniHit.Play("Ember Tornado_Base");
		aniDecor.Play("Ember Tornado");
		aniBG.Play("Tint_Fire_In");

		CallNextStep();
	}
	
	void ShrinkTornado()
	{
		targetSize = new Vector3(0.1f, 0.1f, objDecor.transform.localScale.z);

		aniBG.Play("Tint_Fire_Out");
		CallNextStepW(0.1f);
	}
	
	void SpawnMany(int count, float delay, string obj)
	{
		if (obj.Equals ("Toss"))
		{
			for (int i = 0; i<count; i++)
			{
				// With count 4 and delay 0.025, the waits are 0.025, 0.05, 0.075 and 0.1 s, keyed
				// DelaySpawn_Toss1 to DelaySpawn_Toss4. Any obj other than "Toss" queues nothing.
				Wait (delay*(i+1), "DelaySpawn_Toss"+(i+1));
			}
		}
	}
	
	void ResetTargets()
	{
		if(p1)
		{
			objToss1.SendMessage("SetTarget", pony2.transform.position);
		}
		else
		{
			objToss1.SendMessage("SetTarget", pony1.transform.position);
		}
		if(p1)
		{
			objToss2.SendMessage("SetTarget", pony2.transform.position);
		}
		else
		{
			objToss2.SendMessage("SetTarget", pony1.transform.position);
		}
		if(p1)
		{
			objToss3.SendMessage("SetTarget", pony2.transform.position);
		}
		else
		{
			objToss3.SendMessage("SetTarget", pony1.transform.position);
		}
		if(p1)
		{
			objToss4.SendMessage("SetTarget", pony2.transform.position);
		}
		else
		{
			objToss4.SendMessage("SetTarget", pony1.transform.position);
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
		// Every toss key plays the fire sound before the exact match below runs its stage.
		if (str.StartsWith("DelaySpawn_Toss")) sfx._Mov_FireSpawn();
		if (str.Equals("DelaySpawn_Toss1")) Act ("Toss1");
		if (str.Equals("DelaySpawn_Toss2")) Act ("Toss2");
		if (str.Equals("DelaySpawn_Toss3")) Act ("Toss3");
		if (str.Equals("DelaySpawn_Toss4")) Act ("Toss4");
		if (str.Equals("Shrink")) Act ("Done");
	}
}
