/*
 * Plays a vine attack: a straight vine shot from the attacker's emitter, a burst of five timed
 * sub-hits, and a plant hit on the target, after which the object destroys itself. Start places
 * the parts, then sets two timers: one clears the cast clip at 0.42 s and one starts the cast at
 * 0.5 s. Act("Cast") goes straight to Toss, which fires the shot and sets phase 2. In FixedUpdate,
 * phase 2 re-aims the shot until its clip ends and then calls PreHit. PreHit sets phase 3 and
 * starts the sub-hit timers; the second moves the phase to 4 and the third calls Act("Hit"), which
 * sets phase 5. Phase 5 waits for the plant and vine clips to stop, tells the acting pony to
 * advance a second time, and destroys the object.
 */
using UnityEngine;
using System.Collections;

/// Move: Vine Attack
public class MoveAni_VineAttack : MonoBehaviour {

    private GameObject bCam;
    private Audio_SFX sfx;
    private GameObject pony1, pony2;
    private GameObject objCast, objToss, objHit;
    private tk2dSpriteAnimator aniBG;
    private tk2dSpriteAnimator aniCast, aniToss;
    private tk2dSpriteAnimator aniHit;
    private tk2dSpriteAnimator aniSubHit1, aniSubHit2, aniSubHit3, aniSubHit4, aniSubHit5;
    /// <summary>
    /// Moves 0, 1, 2, 3, 4, 5; phases 1 and 3 have no work in FixedUpdate. Phase 1 lasts only
    /// inside one Act call, and phase 3 lasts until the SubHit2 timer.
    /// </summary>
    private int phase;
    public bool p1 = true;

    // Use this for initialization
    void Start () {
        name = "MoveObj_Vine Attack";

        // Overwrites the inspector value, so the acting side always comes from Globals.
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

        // Five sub-hit animators under Hit, each started by its own SubHit timer after PreHit.
        aniSubHit1 = objHit.transform.FindChild("SubHit1").GetComponent<tk2dSpriteAnimator>();
        aniSubHit2 = objHit.transform.FindChild("SubHit2").GetComponent<tk2dSpriteAnimator>();
        aniSubHit3 = objHit.transform.FindChild("SubHit3").GetComponent<tk2dSpriteAnimator>();
        aniSubHit4 = objHit.transform.FindChild("SubHit4").GetComponent<tk2dSpriteAnimator>();
        aniSubHit5 = objHit.transform.FindChild("SubHit5").GetComponent<tk2dSpriteAnimator>();

        // Needs pony1 and pony2 to be found first, because it reads their positions and Emitter
        // children.
        PositionParts();

        Wait(0.5f, "DelayStart");
        // Fires before the 0.5 s cast timer; in this class aniCast is only ever given the "0"
        // clip.
        Wait(0.42f, "DelayCast");
    }

    void FixedUpdate()
    {
        // Never matched for a whole step, because Act("Cast") moves straight on to phase 2 in the
        // same call.
        if (phase == 1)
        {
        }
        else if (phase == 2)
        {
            // Re-aims every step while the vine travels; the aim stops 0.8 short of the target
            // (see ResetTargets).
            ResetTargets();

            // Projectile loop
            if (!aniToss.IsPlaying("Vine Attack"))
            {
                // The vine clip ending, not the collision, is what moves the attack to the sub-hit
                // stage.
                Act("PreHit");
            }
        }
        else if (phase == 4)
        {
            // Projectile loop
            if (!aniToss.IsPlaying("Vine Attack_2"))
            {
                // When the retract clip "Vine Attack_2" ends, both vine layers are cleared to "0".
                objToss.transform.FindChild("Toss2").GetComponent<tk2dSpriteAnimator>().Play("0");
                aniToss.Play("0");
            }
        }
        else if (phase == 5)
        {
            // Projectile loop
            if (!aniToss.IsPlaying("Vine Attack_2"))
            {
                objToss.transform.FindChild("Toss2").GetComponent<tk2dSpriteAnimator>().Play("0");
                aniToss.Play("0");
            }

            // Needs both clips stopped, so the object stays alive until the slower of the plant
            // and the vine retract finishes.
            if (!aniHit.IsPlaying("Plant") && !aniToss.IsPlaying("Vine Attack_2"))
            {
                // Call on saved player to move its turn along.
                aniHit.Play("0");
                // This is the second CallNextStep for this attack; the first was sent when the hit
                // started.
                CallNextStep();
                Finished();
            }
        }
    }

    // Action to perform. Called multiple times depending on the phase of the animation.
    void Act(string who)
    {
        if (who.Equals("Cast"))
        {
            phase = 1;
            aniCast.Play("0");
            // Cast has no stage of its own here and chains directly into Toss.
            Act("Toss");
        }
        else if (who.Equals("Toss"))
        {
            phase = 2;
            objToss.transform.FindChild("Toss2").GetComponent<tk2dSpriteAnimator>().Play("Vine Attack");
            aniToss.Play("Vine Attack");
            objToss.SendMessage("TossOn", p1);
            // Turning this component on starts the straight-line motion of the projectile.
            objToss.GetComponent<E_StraightShot>().enabled = true;

            // Who to target?
            if (p1) { objToss.SendMessage("SetTarget", pony2.transform.position.x); }
            else { objToss.SendMessage("SetTarget", pony1.transform.position.x); }

            CamMove();
        }
        else if (who.Equals("Reach"))
        {
            // Set on every HitBox, so a late message puts the phase back to 2 whatever it was
            // before.
            phase = 2;
        }
        else if (who.Equals("PreHit"))
        {
            phase = 3;

            objToss.transform.FindChild("Toss2").GetComponent<tk2dSpriteAnimator>().Play("Vine Attack_3");
            aniToss.Play("Vine Attack_2");

            // Play each sub-hit
            for (int a = 0; a < 5; a++) { Wait((0.1f * (a + 1)), "SubHit" + (a + 1)); }
        }
        else if (who.Equals("Hit"))
        {
            phase = 5;

            // Playing "Plant" here is what the phase 5 check waits on before the object finishes.
            aniHit.Play("Plant");

            CallNextStep();
        }
    }

    // MoveData.cs sends this message when the projectile has reached its target.
    void HitBox()
    {
        // The collision only records arrival; the move goes on to the hit when the vine clip ends
        // in FixedUpdate.
        Act("Reach");
    }
    /// <summary>
    /// The player-one side looks at "Enemy" and the other side at "Player", so the camera looks at
    /// the targeted pony.
    /// </summary>
    void CamMove()
    {
        if (p1)
            bCam.SendMessage("CameraAction", "Enemy");
        else
            bCam.SendMessage("CameraAction", "Player");

    }

    /// Send message to next PonyPlayerScript (which will end its turn if the turn type is "firstStrike" or move to the next step).
    void CallNextStep()
    {
        if (p1)
            pony1.SendMessage("CallNextStep");
        else
            pony2.SendMessage("CallNextStep");
    }
    /// <summary>
    /// Not called anywhere in this class; it forwards a delay to the acting pony's CallNextStepW.
    /// </summary>
    void CallNextStepW(float wt)
    {
        if (p1)
            pony1.SendMessage("CallNextStepW", wt);
        else
            pony2.SendMessage("CallNextStepW", wt);
    }

    // End.
    void Finished()
    {
        Destroy(gameObject);
    }

    // Place the cast, projectile and hit parts between user and target.
    void PositionParts()
    {
        // These are copies taken once, before any part is moved, and are used to place Hit at the
        // target.
        Vector3 pos1 = pony1.transform.position;
        Vector3 pos2 = pony2.transform.position;

        if (p1)
        {
            // Cast starts at the acting pony's Emitter child and is then pinned to y 0.2, with
            // Toss just above at y 0.24.
            objCast.transform.position = pony1.transform.FindChild("Emitter").transform.position;
            objCast.transform.position = new Vector3(objCast.transform.position.x, 0.2f, objCast.transform.position.z);
            objToss.transform.position = new Vector3(objCast.transform.position.x, 0.24f, objToss.transform.position.z);
            // Example: a target at (1.0, -0.1) puts Hit at (0.97, 0.05); for player two the 0.03 x
            // offset is added instead of subtracted.
            objHit.transform.position = new Vector3(pos2.x - 0.03f, pos2.y + 0.15f, objHit.transform.position.z);
        }
        else
        {
            FlipAni();
            objCast.transform.position = pony2.transform.FindChild("Emitter").transform.position;
            objCast.transform.position = new Vector3(objCast.transform.position.x, 0.2f, objCast.transform.position.z);
            objToss.transform.position = new Vector3(objCast.transform.position.x, 0.24f, objToss.transform.position.z);
            objHit.transform.position = new Vector3(pos1.x + 0.03f, pos1.y + 0.15f, objHit.transform.position.z);
        }
    }

    /// <summary>
    /// Unlike Toxic Sludge, this also flips both vine layers, Toss and its Toss2 child.
    /// </summary>
    void FlipAni()
    {
        objCast.GetComponent<tk2dSprite>().FlipX = true;
        objHit.GetComponent<tk2dSprite>().FlipX = true;
        objToss.GetComponent<tk2dSprite>().FlipX = true;
        objToss.transform.FindChild("Toss2").GetComponent<tk2dSprite>().FlipX = true;
    }

    // Reset collider targets.
    void ResetTargets()
    {
        // Example: pony2 at x 1.2 gives a target of 0.4 for player one; pony1 at x -1.2 gives -0.4
        // for player two.
        if (p1) { objToss.SendMessage("SetTarget", (pony2.transform.position.x - 0.8f)); }
        else { objToss.SendMessage("SetTarget", (pony1.transform.position.x + 0.8f)); }
    }

    // Spawn particle at specified position.
    void Spawn(string obj, Vector3 pos)
    {
        Globals.Spawn(obj, pos, transform.position);
    }

    // Self explanatory.
    void Wait(float sec, string str)
    {
        StartCoroutine(WaitTime(sec, str));
    }
    /// <summary>
    /// Waits the given time, then picks an action from the tag; any tag not listed does nothing.
    /// </summary>
    IEnumerator WaitTime(float sec, string str)
    {
        yield return new WaitForSeconds(sec);
        if (str.Equals("DelayStart"))
            Act("Cast");
        else if (str.Equals("DelayCast"))
            aniCast.Play("0");
        else if (str.Equals("SubHit1"))
            aniSubHit1.Play("Vine Attack");
        else if (str.Equals("SubHit2"))
        {
            aniSubHit2.Play("Vine Attack");
            // Moves the phase from 3 to 4, so FixedUpdate starts clearing the vine once its
            // retract clip ends.
            phase = 4;
        }
        else if (str.Equals("SubHit3"))
        {
            aniSubHit3.Play("Vine Attack");
            // The third sub-hit triggers the plant hit, and phase 5 then leads to the finish.
            Act("Hit");
        }
        else if (str.Equals("SubHit4"))
            aniSubHit4.Play("Vine Attack");
        else if (str.Equals("SubHit5"))
            aniSubHit5.Play("Vine Attack");
    }
}
