/*
 * Plays a water jet. A cast sprite slides out from the caster while an emitter sprite plays, then
 * a jet travels along x to the opponent and splashes. After a 0.25 s delay, FixedUpdate walks
 * phases 1 to 4: slide the cast until its clip ends, wait for the emit clip, move the jet each
 * step, and after the hit wait for the splash clip. HitBox moves the move into phase 4, plays the
 * hurt sounds and requests the caster's next step with a 0.3 s wait. The object destroys itself
 * when the hit clip finishes.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_AquaJet : MonoBehaviour
{
    GameObject bCam;
    Audio_SFX sfx;

    GameObject pony1;
    GameObject pony2;

    GameObject objCast;
    GameObject objEmit;
    GameObject objToss;
    GameObject objHit;

    tk2dSpriteAnimator aniBG;
    tk2dSpriteAnimator aniCast;
    tk2dSpriteAnimator aniEmit;
    tk2dSpriteAnimator aniToss;
    tk2dSpriteAnimator aniHit;

    /// <summary>
    /// 0 until DelayStart fires, 1 while the cast slides, 2 while waiting on the emit clip, 3 while
    /// the jet is in flight and 4 during the splash.
    /// </summary>
    int phase;

    public bool p1 = true;

    void Start () {
    name = "MoveObj_Waterjet";

    p1 = Globals.activeP1Move;

        bCam = GameObject.Find("0BattleCam");
        sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
        pony1 = GameObject.Find("P1_Pony");
        pony2 = GameObject.Find("P2_Pony");

        objCast = transform.FindChild("Cast").gameObject;
        objEmit = transform.FindChild("Emit").gameObject;
        objToss = transform.FindChild("Toss").gameObject;
        objHit = transform.FindChild("Hit").gameObject;

        aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
        aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
        aniEmit = objEmit.GetComponent<tk2dSpriteAnimator>();
        aniToss = objToss.GetComponent<tk2dSpriteAnimator>();
        aniHit = objHit.GetComponent<tk2dSpriteAnimator>();

        PositionParts();
        Wait(0.25f, "DelayStart");
    }

    void FixedUpdate()
    {
        //phase1
        if (phase == 1)
        {
            if (aniCast.IsPlaying("Waterjet"))
            {
                Vector3 destination;
                if (p1)
                {
                    // The destination is 0.5 from the caster on x (minus for P1, plus for P2) at
                    // the caster's height. From the 0.1 start set in PositionParts, that is a 0.4
                    // slide.
                    destination = new Vector3(pony1.transform.position.x - 0.5f, pony1.transform.position.y, objCast.transform.position.z);
                }
                else
                {
                    destination = new Vector3(pony2.transform.position.x + 0.5f, pony2.transform.position.y, objCast.transform.position.z);
                }
                // MoveTowards never overshoots. At 2 units per second and a 0.02 s step, the cast
                // moves 0.04 per step, so the 0.4 slide takes ten steps if the clip lasts that
                // long.
                objCast.transform.position = Vector3.MoveTowards(objCast.transform.position, destination, Time.deltaTime * 2f);
            }
            else
            {
                Act("Cast2");
            }
        }
        //phase2
        else if (phase == 2)
        {
            if (!aniEmit.IsPlaying("Waterjet_Emit")){
                // Act sets phase 3, and the separate if below then moves the jet in this same
                // step.
                Act("Toss");
            }
        }

        //phase3
        if (phase == 3)
        {
            SendToss();
        }
        //phase4
        else if (phase == 4)
        {
            if (!aniHit.IsPlaying("Waterjet"))
            {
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
            aniCast.Play("Waterjet");
            aniEmit.Play("Waterjet_Emit");
        }
        else if (who.Equals("Cast2"))
        {
            phase = 2;
        }
        else if (who.Equals("Toss"))
        {
            phase = 3;
            if (p1)
            {
                // The jet starts 0.5 from the emitter on x, plus for P1 and minus for P2, at the
                // emitter's height and depth.
                objToss.transform.position = new Vector3(objEmit.transform.position.x + 0.5f, objEmit.transform.position.y, objEmit.transform.position.z);
            }
            else
            {
                objToss.transform.position = new Vector3(objEmit.transform.position.x - 0.5f, objEmit.transform.position.y, objEmit.transform.position.z);
            }
            aniCast.Play("0");
            aniEmit.Play("0");
            aniToss.Play("Waterjet");
            // No shot component is enabled here; the jet is moved by SendToss from FixedUpdate.
            objToss.SendMessage("TossOn", p1);
            CamMove();
            CallNextStep();
        }
        else if (who.Equals("Hit"))
        {
            phase = 4;
            sfx._Mov_HurtCut();
            sfx._Mov_HurtSlash();
            objHit.transform.position = objToss.transform.position;
            aniToss.Play("0");
            aniHit.Play("Waterjet");
            // The caster's next step is requested with a 0.3 s wait as soon as the hit lands, not
            // when the splash ends.
            CallNextStepW(0.3f);
        }
    }

    void HitBox()
    {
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
            objEmit.transform.position = pony1.transform.FindChild("Emitter").transform.position;
            // The cast starts 0.1 from the caster on x and 0.05 below it, at this object's z;
            // phase 1 then slides it out to 0.5.
            objCast.transform.position = new Vector3(
                pony1.transform.position.x - 0.1f,
                pony1.transform.position.y - 0.05f,
                transform.position.z);
        }
        else
        {
            FlipAni();
            objEmit.transform.position = pony2.transform.FindChild("Emitter").transform.position;
            objCast.transform.position = new Vector3(
                pony2.transform.position.x + 0.1f,
                pony2.transform.position.y - 0.05f,
                transform.position.z);
        }
    }

    void FlipAni()
    {
        objCast.GetComponent<tk2dSprite>().FlipX = true;
        objEmit.GetComponent<tk2dSprite>().FlipX = true;
        objToss.GetComponent<tk2dSprite>().FlipX = true;
        objHit.GetComponent<tk2dSprite>().FlipX = true;
    }
    void SendToss()
    {
        Vector3 destination;
        if (p1)
        {
            // Only x changes. The jet keeps its launch height and depth and travels at 2 units per
            // second, so a 3-unit gap takes 1.5 s. Once x matches, the jet stays there until
            // HitBox changes the phase.
            destination = new Vector3(pony2.transform.position.x, objToss.transform.position.y, objToss.transform.position.z);
        }
        else
        {
            destination = new Vector3(pony1.transform.position.x, objToss.transform.position.y, objToss.transform.position.z);
        }
        objToss.transform.position = Vector3.MoveTowards(objToss.transform.position, destination, Time.deltaTime * 2f);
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
        // Only DelayStart is handled; any other label does nothing.
        if (str.Equals("DelayStart"))
        {
            Act("Cast");
        }
    }
}
