/*
 * Plays the Draco Claw move as a timed sequence on a spawned effect object. Start caches scene
 * objects and children, positions them for the casting side, then schedules the cast and a camera
 * move. Delays run through Wait and WaitTime, which turn a string key into an Act stage: Cast
 * leads to Toss after 0.25 s, and Toss leads to Hit after 0.4 s. The integer phase, set by Act,
 * tells FixedUpdate which clips to poll. When the hit clip ends in phase 3, the tint fades, the
 * caster's pony is told to continue, and the object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveAni_DracoClaw : MonoBehaviour
{
	public bool p1 = true;
	private GameObject bCam;
	private Audio_SFX sfx;
	private GameObject pony1;
	private GameObject pony2;
	private GameObject objCast;
	private GameObject objToss;
	private GameObject objHit;
	private tk2dSpriteAnimator aniBG;
	private tk2dSpriteAnimator aniCast;
	private tk2dSpriteAnimator aniToss;
	private tk2dSpriteAnimator aniHit;

	/// <summary>
	/// Stage of the move: 0 before the cast, 1 after Cast, 2 after Toss, 3 after Hit, and 4 once
	/// the ending has run.
	/// </summary>
	private int phase = 0;

	
	// === Setup ===========================================================
	void Start()
	{
		name = "MoveObj_Draco Claw";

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
		aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
		aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
		aniHit = objHit.GetComponent<tk2dSpriteAnimator>();
		aniToss = objToss.GetComponent<tk2dSpriteAnimator>();

		// Position points
		PositionParts();

		// Both waits start together, so the camera moves at 0.35 s, before the cast at 0.5 s; the
		// toss then comes at about 0.75 s and the hit at about 1.15 s.
		Wait(0.5f, "DelayStart");
		Wait(0.35f, "DelayCam");
	}
	
	// === Loop ============================================================
	void FixedUpdate()
	{
		if (phase == 1)
		{

		}
		else if (phase == 2)
		{
			// This check repeats every fixed step, so once the toss clip stops it is switched to
			// clip "0" and kept there.
			if (!aniToss.IsPlaying("Draco Claw")) aniToss.Play("0");

		}
		else if (phase == 3)
		{
			if (!aniToss.IsPlaying("Draco Claw")) aniToss.Play("0");
			if (!aniHit.IsPlaying("Draco Claw"))
			{
				// Setting phase first stops later fixed steps from repeating the tint,
				// CallNextStep and Destroy. Those steps can still run because Destroy only takes
				// effect at the end of the frame.
				phase = 4;
				aniBG.Play("Tint_Draco_Out");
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
			Globals.bigLunge = true;

			Wait(0.25f, "DelayToss");
		}
		if (who.Equals("Toss"))
		{
			phase = 2;
			aniToss.Play("Draco Claw");
			HitBox();
			aniBG.Play ("Tint_Draco_In");
			CallNextStep();
		}
		if (who.Equals("Hit"))
		{
			phase = 3;
			aniHit.Play("Draco Claw");
			sfx._Mov_HurtCut();
		}
	}
	
	
	// -- EVENTS (function, delay time) -------------------------------------
	private void HitBox()
	{
		Wait(0.4f, "DelayHit");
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
			objHit.transform.position = new Vector3(pony2.transform.position.x - 0.05f, pony2.transform.position.y + 0.15f,
			                                        objHit.transform.position.z);

			// The toss goes to a fixed world point, mirrored in x for player 2.
			objToss.transform.position = new Vector3(.75f, -0.17f, objToss.transform.position.z);
		}
		else
		{
			FlipAni();

			objHit.transform.position = new Vector3(pony1.transform.position.x + 0.05f, pony1.transform.position.y + 0.15f,
			                                        objHit.transform.position.z);

			objToss.transform.position = new Vector3(-.75f, -0.17f, objToss.transform.position.z);
		}
	}
	
	void FlipAni()
	{
		objCast.GetComponent<tk2dSprite>().FlipX = true;
		objHit.GetComponent<tk2dSprite>().FlipX = true;
		objToss.GetComponent<tk2dSprite>().FlipX = true;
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
		if (str.Equals("DelayToss")) Act("Toss");
		if (str.Equals("DelayHit")) Act ("Hit");
		if (str.Equals("DelayCam")) CamMove();
	}
}
