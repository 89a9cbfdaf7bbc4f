/*
 * Plays a three-pulse water attack from whichever pony Globals.activeP1Move marks as the caster.
 * Start finds the camera, both ponies, the background tint and the child sprites, and places them
 * on the caster; after 0.25 s a coroutine starts the cast. FixedUpdate then steps through an
 * integer phase. Once the cast splash plays, three tosses are scheduled 0.2 s apart and re-aimed
 * at the opponent on every physics step. Each HitBox call raises a shared hit counter that moves
 * the splash to the matching toss; the first hit notifies the caster, and after the third the
 * object destroys itself once its splash ends.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_AquaPulse : MonoBehaviour
{
    GameObject bCam;
    Audio_SFX sfx;

    GameObject pony1;
    GameObject pony2;

    GameObject objCast;
    GameObject objToss1;
    GameObject objToss2;
    GameObject objToss3;
    GameObject objHit;

    tk2dSpriteAnimator aniBG;
    tk2dSpriteAnimator aniCast;
    tk2dSpriteAnimator aniToss1;
    tk2dSpriteAnimator aniToss2;
    tk2dSpriteAnimator aniToss3;
    tk2dSpriteAnimator aniHit;

    /// <summary>
    /// Stage of the move: 0 until DelayStart fires, 1 during the cast splash, 2 while tosses fly, 3
    /// after the first hit and 4 after the third hit.
    /// </summary>
    int phase;
    /// <summary>
    /// Count of HitBox calls. Its value picks which toss the splash lands on, so it must stay in
    /// step with Toss1 to Toss3.
    /// </summary>
    int hits;

    /// <summary>
    /// Start overwrites this from Globals.activeP1Move, so the inspector value has no effect.
    /// </summary>
    public bool p1 = true;

    void Start () {
    name = "MoveObj_Aqua Pulse";

    p1 = Globals.activeP1Move;

        bCam = GameObject.Find("0BattleCam");
        sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
        pony1 = GameObject.Find("P1_Pony");
        pony2 = GameObject.Find("P2_Pony");

        objCast = transform.FindChild("Cast").gameObject;
        objHit = transform.FindChild("Hit").gameObject;

        objToss1 = transform.FindChild("Toss1").gameObject;
        objToss2 = transform.FindChild("Toss2").gameObject;
        objToss3 = transform.FindChild("Toss3").gameObject;

		aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
        aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
        aniHit = objHit.GetComponent<tk2dSpriteAnimator>();

        aniToss1 = objToss1.GetComponent<tk2dSpriteAnimator>();
        aniToss2 = objToss2.GetComponent<tk2dSpriteAnimator>();
        aniToss3 = objToss3.GetComponent<tk2dSpriteAnimator>();

        PositionParts();
        // Until WaitTime calls Act("Cast"), phase stays 0 and FixedUpdate does nothing.
        Wait(0.25f, "DelayStart");
    }

    void FixedUpdate()
    {
        //phase1
        if (phase == 1)
        {
            if (aniCast.IsPlaying("Splash"))
            {
                // Act sets phase to 2, so the tosses are scheduled only once even though this
                // check runs on every physics step.
                Act("Toss");
            }
        }
        //phase2
        else if (phase == 2)
        {
            // This runs every step, so all three tosses, including ones not launched yet, follow
            // the opponent's current x until the first hit leaves phase 2.
            ResetTargets();
            if (!aniCast.IsPlaying("Splash"))
            {
                // After the splash clip ends, the cast sprite is parked on clip "0"; the request
                // repeats each step while phase stays 2.
                aniCast.Play("0");
            }
        }
		
		//phase3
        if (phase == 3)
        {
            // The tint-out request repeats on every step from the first hit until the third.
            aniBG.Play("Tint_Aqua_Out");
        }
        //phase4
        else if (phase == 4)
        {
            if (!aniHit.IsPlaying("Splash"))
            {
                // The final splash has ended. The caster's next step is requested with a 0.3 s
                // wait, and this object is destroyed, so FixedUpdate stops running.
                CallNextStepW(0.3f);
                aniHit.Play("0");
                Finished();
            }
        }
    }

    /// <summary>
    /// Cast, Toss, Hit1 and Hit3 change phase. Toss1 to Toss3 and Hit2 only drive sprites, and any
    /// other name, such as Hit4 from a fourth HitBox call, matches nothing.
    /// </summary>
    void Act(string who)
    {
        if (who.Equals("Cast"))
        {
            phase = 1;
            aniCast.Play("Splash");
            aniBG.Play("Tint_Aqua_In");
            CamMove(1);
        }
        else if (who.Equals("Toss"))
        {
            phase = 2;
            SpawnMany(3, 0.2f, "Toss");
        }
        else if (who.Equals("Toss1"))
        {
            aniToss1.Play("Aqua Pulse");
            // Each toss is told the caster's side and given a first target. ResetTargets keeps
            // refreshing that target while phase is 2.
            objToss1.SendMessage("TossOn", p1);
            objToss1.GetComponent<E_StraightShot>().enabled = true;
            if (p1)
            {
                objToss1.SendMessage("SetTarget", pony2.transform.position.x);
            }
            else
            {
                objToss1.SendMessage("SetTarget", pony1.transform.position.x);
            }
        }
        else if (who.Equals("Toss2"))
        {
            aniToss2.Play("Aqua Pulse");
            objToss2.SendMessage("TossOn", p1);
            objToss2.GetComponent<E_StraightShot>().enabled = true;
            if (p1)
            {
                objToss2.SendMessage("SetTarget", pony2.transform.position.x);
            }
            else
            {
                objToss2.SendMessage("SetTarget", pony1.transform.position.x);
            }
        }
        else if (who.Equals("Toss3"))
        {
            aniToss3.Play("Aqua Pulse");
            objToss3.SendMessage("TossOn", p1);
            objToss3.GetComponent<E_StraightShot>().enabled = true;
            if (p1)
            {
                objToss3.SendMessage("SetTarget", pony2.transform.position.x);
            }
            else
            {
                objToss3.SendMessage("SetTarget", pony1.transform.position.x);
            }
        }
        else if (who.Equals("Hit1"))
        {
            phase = 3;
            objHit.transform.position = objToss1.transform.position;
            aniToss1.Play("0");
            aniHit.Play("Splash");
            // Part 2 points the camera at the side being hit: Enemy when P1 casts, Player
            // otherwise.
            CamMove(2);
            // Only the first hit notifies the caster here; the last hit does it with a delay from
            // FixedUpdate.
            CallNextStep();
        }
        else if (who.Equals("Hit2"))
        {
            // The second hit only moves and replays the shared splash sprite; phase stays 3.
            objHit.transform.position = objToss2.transform.position;
            aniToss2.Play("0");
            aniHit.Play("Splash");
        }
        else if (who.Equals("Hit3"))
        {
            phase = 4;
            objHit.transform.position = objToss3.transform.position;
            aniToss3.Play("0");
            aniHit.Play("Splash");
        }
    }
	
    void HitBox()
    {

        hits++;
        // The counter maps arrivals to steps: the first call gives Hit1, the second Hit2 and the
        // third Hit3.
        Act("Hit" + hits);
    }

    /// <summary>
    /// Part 1 centers the camera for the cast; any other value points it at the side being hit.
    /// </summary>
    void CamMove(int part)
    {
        if (part == 1)
        {
            bCam.SendMessage("CameraAction", "Middle");
        }
        else if (p1)
        {
            bCam.SendMessage("CameraAction", "Enemy");
        }
        else
        {
            bCam.SendMessage("CameraAction", "Player");
        }
    }

    void CallNextStep()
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

    void CallNextStepW(float wt)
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

    void Finished()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// All three tosses start at the cast sprite's spot, the caster's Emitter child, so their
    /// flights begin from the same point.
    /// </summary>
    void PositionParts()
    {
        if (p1)
        {
            objCast.transform.position = pony1.transform.FindChild("Emitter").transform.position;

            objToss1.transform.position = objCast.transform.position;
            objToss2.transform.position = objCast.transform.position;
            objToss3.transform.position = objCast.transform.position;
        }
        else
        {
            // A P2 caster's cast and toss sprites are mirrored; the Hit sprite is left unflipped.
            FlipAni();
            
            objCast.transform.position = pony2.transform.FindChild("Emitter").transform.position;

            objToss1.transform.position = objCast.transform.position;
            objToss2.transform.position = objCast.transform.position;
            objToss3.transform.position = objCast.transform.position;
        }
    }

    void FlipAni()
    {
        objCast.GetComponent<tk2dSprite>().FlipX = true;

        objToss1.GetComponent<tk2dSprite>().FlipX = true;
        objToss2.GetComponent<tk2dSprite>().FlipX = true;
        objToss3.GetComponent<tk2dSprite>().FlipX = true;
    }

    void SpawnMany(int count, float delay, string obj)
    {
        if (obj.Equals("Toss"))
        {
            for (int i = 0; i < count; i++)
            {
                // Delays grow linearly. With count 3 and delay 0.2, the tosses fire at 0.2, 0.4
                // and 0.6 s under the labels DelaySpawn_Toss1 to DelaySpawn_Toss3. Only the "Toss"
                // kind is handled.
                Wait(delay * (i + 1), "DelaySpawn_Toss" + (i + 1));
            }

        }
    }
    void ResetTargets()
    {
        if (p1)
        {
            objToss1.SendMessage("SetTarget", pony2.transform.position.x);
        }
        else
        {
            objToss1.SendMessage("SetTarget", pony1.transform.position.x);
        }
        if (p1)
        {
            objToss2.SendMessage("SetTarget", pony2.transform.position.x);
        }
        else
        {
            objToss2.SendMessage("SetTarget", pony1.transform.position.x);
        }
        if (p1)
        {
            objToss3.SendMessage("SetTarget", pony2.transform.position.x);
        }
        else
        {
            objToss3.SendMessage("SetTarget", pony1.transform.position.x);
        }
    }
	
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
        // Each label maps to one Act call; an unknown label ends the coroutine without effect.
        if (str.Equals("DelayStart"))
        {
            Act("Cast");
        }
        else if (str.Equals("DelaySpawn_Toss1"))
        {
            Act("Toss1");
        }
        else if (str.Equals("DelaySpawn_Toss2"))
        {
            Act("Toss2");
        }
        else if (str.Equals("DelaySpawn_Toss3"))
        {
            Act("Toss3");
        }
    }
}
