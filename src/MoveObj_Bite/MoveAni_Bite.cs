/*
 * Plays a single bite projectile from the caster chosen by Globals.activeP1Move. Start positions
 * the parts and sets two timers: the cast gust starts at 0.42 s and the move proper at 0.5 s, when
 * the cast step passes straight on to the toss. While phase is 2, FixedUpdate re-aims the toss at
 * a point offset 0.2 from the opponent. HitBox places the lavender sparks just ahead of the toss,
 * plays the hit sounds and notifies the caster again. Once in phase 3, the object destroys itself
 * when the bite clip stops.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_Bite : MonoBehaviour
{
    GameObject bCam;
    Audio_SFX sfx;

    GameObject pony1;
    GameObject pony2;

    GameObject objCast;
    GameObject objToss;
    GameObject objHit;


    tk2dSpriteAnimator aniBG;
    tk2dSpriteAnimator aniCast;
    tk2dSpriteAnimator aniToss;
    tk2dSpriteAnimator aniHit;

    /// <summary>
    /// 0 until DelayStart fires, 2 while the bite travels and 3 after the hit; phase 1 is set and
    /// left within the same Act call.
    /// </summary>
    int phase;

    public bool p1 = true;

    void Start () {
    name = "MoveObj_Bite";

    p1 = Globals.activeP1Move;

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

        PositionParts();
        // DelayCast fires 0.08 s before DelayStart, so the gust is already playing when the toss
        // launches.
        Wait(0.5f, "DelayStart");
        Wait(0.42f, "DelayCast");
    }

    void FixedUpdate()
    {
        //phase1
        if (phase == 1)
        {
        }
        //phase2
        else if (phase == 2)
        {
            // On the next physics step this replaces the unshifted target sent in Act("Toss").
            ResetTargets();
            if (!aniCast.IsPlaying("Dark_Gust"))
            {
                aniCast.Play("0");
            }
        }
        else if (phase == 3)
        {
            if (!aniHit.IsPlaying("Sparks_Lavender"))
            {
                // Sparks and bite are checked separately. The sparks sprite can be parked while
                // the bite clip still runs, and the object is destroyed only once the bite stops.
                aniHit.Play("0");
            }
            if (!aniToss.IsPlaying("Bite"))
            {
                aniToss.Play("0");
                aniHit.Play("0");
                Finished();
            }
        }
    }

    void Act(string who)
    {
        if (who.Equals("Cast"))
        {
            phase = 1;
            // Calling straight on to Toss means phase 1 never lasts into a FixedUpdate.
            Act("Toss");
        }
        else if (who.Equals("Toss"))
        {
            phase = 2;
            aniToss.Play("Bite");
            objToss.SendMessage("TossOn", p1);
            objToss.GetComponent<E_StraightShot>().enabled = true;
            if (p1)
            {
                objToss.SendMessage("SetTarget", pony2.transform.position.x);
            }
            else
            {
                objToss.SendMessage("SetTarget", pony1.transform.position.x);
            }
            CamMove();
            // The caster is notified as soon as the bite launches, and again when it hits.
            CallNextStep();
        }
        else if (who.Equals("Hit"))
        {
            phase = 3;
            if (p1)
            {
                // The sparks sit 0.1 from the toss on x, keeping the sparks sprite's own z. A toss
                // at x 1.5 gives sparks at 1.6 for a P1 caster and 1.4 for P2.
                objHit.transform.position = new Vector3(objToss.transform.position.x + 0.1f, objToss.transform.position.y, objHit.transform.position.z);
            }
            else
            {
                objHit.transform.position = new Vector3(objToss.transform.position.x - 0.1f, objToss.transform.position.y, objHit.transform.position.z);
            }
            aniHit.Play("Sparks_Lavender");
			sfx._Mov_HurtSlash();
            sfx._Mov_DarkVoid();
            CallNextStep();
        }
    }

    void HitBox()
    {
        // Each call replays the whole hit step, which restarts the sparks and sounds and calls
        // CallNextStep again.
        Act("Hit");
    }

    void CamMove()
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

    void PositionParts()
    {
        if (p1)
        {
            objCast.transform.position = pony1.transform.FindChild("Emitter").transform.position;
            // The height is pinned to y 0.2 whatever the emitter's height. The toss then takes the
            // cast's x at y 0.24 and keeps its own z.
            objCast.transform.position = new Vector3(
                objCast.transform.position.x,
                0.2f,
                objCast.transform.position.z);
            objToss.transform.position = new Vector3(
                objCast.transform.position.x,
                0.24f,
                objToss.transform.position.z);
        }
        else
        {
            FlipAni();
            objCast.transform.position = pony2.transform.FindChild("Emitter").transform.position;
            objCast.transform.position = new Vector3(
                objCast.transform.position.x,
                0.2f,
                objCast.transform.position.z);
            objToss.transform.position = new Vector3(
                objCast.transform.position.x,
                0.24f,
                objToss.transform.position.z);
        }
    }

    void FlipAni()
    {
        objCast.GetComponent<tk2dSprite>().FlipX = true;
        objHit.GetComponent<tk2dSprite>().FlipX = true;
        objToss.GetComponent<tk2dSprite>().FlipX = true;
    }

    void ResetTargets()
    {
        if (p1)
        {
            // The target is shifted 0.2 on x. An opponent at 2.0 gives 1.8 for a P1 caster; an
            // opponent at -2.0 gives -1.8 for P2.
            objToss.SendMessage("SetTarget", pony2.transform.position.x - 0.2f);
        }
        else
        {
            objToss.SendMessage("SetTarget", pony1.transform.position.x + 0.2f);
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
        if (str.Equals("DelayStart"))
        {
            Act("Cast");
        }
        else if (str.Equals("DelayCast"))
        {
            aniCast.Play("Dark_Gust");
        }
    }
}
