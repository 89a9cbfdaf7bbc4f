/*
 * Plays a three-stage attack animation: a cast, then a lobbed projectile aimed at the opposing
 * pony, then a splash with dripping decor and a background tint, after which the object destroys
 * itself. Start reads which side is acting, caches the scene objects and child parts, mirrors them
 * for player two, and schedules the cast 0.25 s later. From then on, the phase number set by Act
 * drives FixedUpdate: 1 waits for the cast clip to end, 2 re-aims the projectile every step, and 3
 * waits for the splash clip to end. The HitBox message moves the sequence from 2 to 3, and the
 * acting pony is told to advance its turn once at the hit and once, delayed, at the end.
 */
using UnityEngine;
using System.Collections;

/// Move: Toxic Sludge
//  Desc: This object is a mess, but it works.
public class MoveAni_ToxicSludge : MonoBehaviour {

    /// <summary>
    /// Battle camera; CamMove sends it CameraAction so it looks at the side being hit.
    /// </summary>
    private GameObject bCam;
    private Audio_SFX sfx;
    private GameObject pony1, pony2;
    private GameObject objCast, objToss, objHit;
    private GameObject objDecor1, objDecor2, objDecor3;
    private tk2dSpriteAnimator aniBG;
    private tk2dSpriteAnimator aniCast, aniToss, aniHit;
    private tk2dSpriteAnimator aniDecor1, aniDecor2, aniDecor3;
    /// <summary>
    /// Stays 0 until the delayed cast sets it to 1; FixedUpdate ignores phase 0, so nothing happens
    /// during the opening delay.
    /// </summary>
    private int phase;
    public bool p1 = true;

    // Use this for initialization
    void Start () {
        name = "MoveObj_Toxic Sludge";

        // Overwrites the inspector value, so the side is always taken from Globals when the object
        // starts.
        p1 = Globals.activeP1Move;

        bCam = GameObject.Find("0BattleCam");
        sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();

        pony1 = GameObject.Find("P1_Pony");
        pony2 = GameObject.Find("P2_Pony");

        // The prefab must have children named Cast, Hit and Toss; if one is missing, FindChild
        // returns null and reading .gameObject throws.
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

        // Must run after objCast, objToss and objHit are assigned, because it reads and moves
        // them.
        PositionParts();

        // Only the player-two side turns spinRight off, so the tossed blob spins the other way
        // when thrown right to left.
        if (!p1)
        {
            objToss.GetComponent<E_Rotate2D>().spinRight = false;
        }

        // After 0.25 s, WaitTime maps "DelayStart" to Act("Cast"), which sets phase 1.
        Wait(0.25f, "DelayStart");
    }

    void FixedUpdate()
    {
        if (phase == 1)
        {
            // Act("Toss") changes the phase to 2 at once, so this branch fires only once per cast.
            if (!aniCast.IsPlaying("Toxic Sludge"))
            {
                Act("Toss");
            }
        }
        else if (phase == 2)
        {
            // The target x is sent again every physics step while the projectile is in flight, so
            // it follows the opposing pony's current position.
            ResetTargets();
        }
        else if (phase == 3)
        {
            if (!aniHit.IsPlaying("Toxic Sludge"))
            {
                // Reached only after HitBox has set phase 3; the tint played here reverses the
                // Tint_Toxic_In started by the hit.
                aniBG.Play("Tint_Toxic_Out");

                // Call on saved player to move its turn along.
                CallNextStepW(0.3f);

                // Returns the hit animator to the "0" clip before the whole object is destroyed.
                aniHit.Play("0");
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
            aniCast.Play("Toxic Sludge");
        }
        else if (who.Equals("Toss"))
        {
            phase = 2;
            aniCast.Play("0");
            aniToss.Play("Toxic Sludge");
            // Passes the side flag to the projectile's TossOn handler, and 0.4 s later ThrowToss
            // enables its arc motion.
            objToss.SendMessage("TossOn", p1);
            Wait(0.4f, "DelayToss");

            // Who to target
            if (p1) { objToss.SendMessage("SetTarget", pony2.transform.position.x); }
            else { objToss.SendMessage("SetTarget", pony1.transform.position.x); }

            CamMove();
        }
        else if (who.Equals("Hit"))
        {
            phase = 3;

            // Puts the splash 0.1 units past the projectile in the direction of travel: a toss at
            // x 0.9 gives a splash at 1.0 for player one and 0.8 for player two.
            if (p1) { objHit.transform.position = new Vector3(objToss.transform.position.x + 0.1f, objToss.transform.position.y, objHit.transform.position.z); }
            else { objHit.transform.position = new Vector3(objToss.transform.position.x - 0.1f, objToss.transform.position.y, objHit.transform.position.z); }

            aniToss.Play("0");
            aniHit.Play("Toxic Sludge");
            aniBG.Play("Tint_Toxic_In");
            // The drip decor children hang under Hit, so they start at the splash position that
            // was just set.
            DripDrop();

            // Call on saved player to move its turn along.
            CallNextStep();
        }
    }

    // MoveData.cs sends this message when the projectile has reached its target.
    void HitBox()
    {
        // Can arrive at any time; it always jumps straight to the hit stage, whatever the current
        // phase.
        Act("Hit");
    }
    /// <summary>
    /// The player-one side looks at "Enemy" and the other side at "Player", so the camera looks at
    /// whichever pony is targeted.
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
        // Always goes to the acting pony, not to the target.
        if (p1)
            pony1.SendMessage("CallNextStep");
        else
            pony2.SendMessage("CallNextStep");
    }
    /// <summary>
    /// Same as CallNextStep, but forwards a wait in seconds for the pony to apply; the finish uses
    /// 0.3.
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
        // Destroys the whole move object with all its child parts.
        Destroy(gameObject);
    }

    // Place the cast and projectile parts on the user's side.
    void PositionParts()
    {
        // Example for player one: Cast goes to (-0.4, -0.03) and Toss starts 0.15 above it at
        // (-0.4, 0.12); player two mirrors the x to 0.4. Both keep their own z.
        if (p1)
        {
            objCast.transform.position = new Vector3(-0.4f, -0.03f, objCast.transform.position.z);
            objToss.transform.position = new Vector3(objCast.transform.position.x, objCast.transform.position.y + 0.15f, objToss.transform.position.z);
        }
        else
        {
            // Flips only Cast and Hit; the projectile is mirrored through its spin direction in
            // Start instead.
            FlipAni();
            objCast.transform.position = new Vector3(0.4f, -0.03f, objCast.transform.position.z);
            objToss.transform.position = new Vector3(objCast.transform.position.x, objCast.transform.position.y + 0.15f, objToss.transform.position.z);
        }
    }

    void FlipAni()
    {
        objCast.GetComponent<tk2dSprite>().FlipX = true;
        objHit.GetComponent<tk2dSprite>().FlipX = true;
    }

    // Turn on projectile script.
    void ThrowToss()
    {
        // ResetTargets runs right after enabling, so the arc has a target from its first step.
        objToss.GetComponent<E_LobArch>().enabled = true;
        ResetTargets();
    }

    // Reset collider targets.
    void ResetTargets()
    {
        if (p1) { objToss.SendMessage("SetTarget", pony2.transform.position.x); }
        else { objToss.SendMessage("SetTarget", pony1.transform.position.x); }
    }

    // Gravity drip decor goes here.
    void DripDrop()
    {
        // Decor1 plays the "_1" clip while Decor2 and Decor3 both play "_2"; each one's gravity
        // particle script is switched on after its clip starts.
        aniDecor1.Play("Toxic Sludge_1");
        objDecor1.GetComponent<E_BigGravityParticles>().enabled = true;

        aniDecor2.Play("Toxic Sludge_2");
        objDecor2.GetComponent<E_BigGravityParticles>().enabled = true;

        aniDecor3.Play("Toxic Sludge_2");
        objDecor3.GetComponent<E_BigGravityParticles>().enabled = true;
    }

    // Spawn particle at specified position.
    void Spawn(string obj, Vector3 pos)
    {
        // The third argument is this object's position, sent along with the requested spawn
        // position.
        Globals.Spawn(obj, pos, transform.position);
    }

    // Self explanatory.
    void Wait(float sec, string str)
    {
        StartCoroutine(WaitTime(sec, str));
    }
    /// <summary>
    /// Waits the given time, then picks an action from the tag; any other tag just ends the
    /// coroutine and does nothing.
    /// </summary>
    IEnumerator WaitTime(float sec, string str)
    {
        yield return new WaitForSeconds(sec);
        if (str.Equals("DelayStart"))
            Act("Cast");
        else if (str.Equals("DelayToss"))
            ThrowToss();
    }
}
