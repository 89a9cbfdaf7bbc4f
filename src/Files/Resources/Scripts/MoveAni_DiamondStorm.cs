/*
 * Plays the Diamond Storm move as a phase-driven sequence. Start positions the parts for the
 * caster's side and schedules Cast after 0.35 s. In phase 1 the cast animation plays. When it
 * ends, Toss launches five gems on staggered timers and schedules the opponent's reaction and the
 * hit. During phase 2 each launched gem is retargeted every tick and takes a new random color
 * whenever its current color animation is no longer playing. The hit moves to phase 3, which
 * clears the gems, waits for the closing cast animation, then restores the tint and destroys the
 * object.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_DiamondStorm : MonoBehaviour
{
    //Utility
    private GameObject
        bCam;
    private Audio_SFX
        sfx;
    private GameObject
        pony1,
        pony2,
        objCast,
        objHit,
        objG1,
        objG2,
        objG3,
        objG4,
        objG5,
        objDecor1,
        objDecor2,
        objDecor3;
    //Params
    private tk2dSpriteAnimator
        aniBG,
        aniCast,
        aniCastW,
        aniHit,
        aniG1,
        aniG2,
        aniG3,
        aniG4,
        aniG5;
    private int
        phase;
    private float
        offX;
    /// <summary>
    /// pG holds each gem's start position, which is used both to reset the gem and as the base of
    /// its target.
    /// </summary>
    private Vector3
        pG1,
        pG2,
        pG3,
        pG4,
        pG5;
    /// <summary>
    /// sG holds the animation each gem is currently playing; ResetTargets checks it.
    /// </summary>
    private string
        sG1,
        sG2,
        sG3,
        sG4,
        sG5;
    /// <summary>
    /// bG is true once a gem has been launched, and only launched gems are recolored and reset.
    /// </summary>
    private bool
        bG1,
        bG2,
        bG3,
        bG4,
        bG5;
    public bool
        p1 = true;

    // Use this for initialization
    void Start()
    {
        name = "MoveObj_Diamond Storm";
        p1 = Globals.activeP1Move;

        bCam = GameObject.Find("0BattleCam");
        sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
        pony1 = GameObject.Find("P1_Pony");
        pony2 = GameObject.Find("P2_Pony");
        objCast = transform.FindChild("Cast").gameObject;
        objHit = transform.FindChild("Hit").gameObject;
        objG1 = objCast.transform.FindChild("Gem_1").gameObject;
        objG2 = objCast.transform.FindChild("Gem_2").gameObject;
        objG3 = objCast.transform.FindChild("Gem_3").gameObject;
        objG4 = objCast.transform.FindChild("Gem_4").gameObject;
        objG5 = objCast.transform.FindChild("Gem_5").gameObject;
        objDecor1 = transform.FindChild("Decor1").gameObject;
        objDecor2 = transform.FindChild("Decor2").gameObject;
        objDecor3 = transform.FindChild("Decor3").gameObject;

        aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
        aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
        aniHit = objHit.GetComponent<tk2dSpriteAnimator>();
        aniCastW = transform.FindChild("CastW").GetComponent<tk2dSpriteAnimator>();

        aniG1 = objG1.GetComponent<tk2dSpriteAnimator>();
        aniG2 = objG2.GetComponent<tk2dSpriteAnimator>();
        aniG3 = objG3.GetComponent<tk2dSpriteAnimator>();
        aniG4 = objG4.GetComponent<tk2dSpriteAnimator>();
        aniG5 = objG5.GetComponent<tk2dSpriteAnimator>();

        PositionParts();
        // offX is sent to the decor every tick, pointing toward the target's side.
        if (p1){ offX = 1.75f; } else { offX = -1.75f; }

        Wait(0.35f, "DelayStart");

        // These flags are cleared after scheduling, which is still in time because the coroutine
        // waits 0.35 s before anything can read them.
        bG1 = false;
        bG2 = false;
        bG3 = false;
        bG4 = false;
        bG5 = false;
    }

    void FixedUpdate()
    {
        if (phase == 1)
        {
            // Toss fires only once the first cast animation has finished.
            if (!aniCast.IsPlaying("Diamond Storm"))
            { Act("Toss"); }
        }

        else if(phase == 2)
        { ResetTargets(); }

        else if(phase == 3)
        {
            if (!aniCast.IsPlaying("Diamond Storm_2"))
            {
                // Finished destroys the object, so cleanup must come before it.
                aniBG.Play("Tint_Snow_Out");
                aniCastW.Play("Tint_Snow_Out");
                aniCast.Play("0");
                aniHit.Play("0");
                Finished();
            } 
        }

        // The decor is retargeted every tick, in every phase.
        DecorTarget();
    }

    //--------------------------------------------------------------//
    //Action loop.
    //--------------------------------------------------------------//
    void Act(string who)
    {
        if (who.Equals("Cast"))
        {
            phase = 1;
            aniCast.Play("Diamond Storm");
            aniBG.Play("Tint_Snow_In");
            aniCastW.Play("Tint_Snow_In");
            CamMove(1);
        }

        else if (who.Equals("Toss"))
        { 
            phase = 2;

            //Gem spawns
            Wait(0.001f, "Gem1");
            Wait(0.01f, "Gem2");
            Wait(0.15f, "Gem3");
            Wait(0.2f, "Gem4");
            Wait(0.1f, "Gem5");

            aniHit.Play("Sparks_Lavender");
            // The opponent reacts at 0.5 s and the hit lands at 1.5 s, independent of the gems'
            // progress.
            Wait(0.5f, "DelayReact");
            Wait(1.5f, "DelayHit");
            CamMove(2);
        }

        else if (who.Equals("Hit"))
        { 
            phase = 3;
            aniHit.Play("Sparks_Lavender");
            aniCast.Play("Diamond Storm_2");
            // Setting the gems to "0" ends the gem effect, and moving to phase 3 stops
            // ResetTargets from restarting them.
            aniG1.Play("0");
            aniG2.Play("0");
            aniG3.Play("0");
            aniG4.Play("0");
            aniG5.Play("0");
            // Control returns to the caster 0.1 s after the hit, while the closing animation still
            // plays.
            CallNextStepW(0.1f);
        }
    }

    //--------------------------------------------------------------//
    //Functions.
    //--------------------------------------------------------------//
    void HitBox()
    {
        Act("Hit");
    }

    void CamMove(int part)
    {
        // Part 1 centers the camera for the cast; any other part faces the target's side.
        if (part == 1) { bCam.SendMessage("CameraAction", "Middle"); }
        else if (p1) { bCam.SendMessage("CameraAction", "Enemy"); }
        else { bCam.SendMessage("CameraAction", "Player"); }
    }

    void CallNextStep()
    {
        if (p1) { pony1.SendMessage("CallNextStep"); }
        else { pony2.SendMessage("CallNextStep"); }
    }

    void CallNextStepW(float wt)
    {
        if (p1) { pony1.SendMessage("CallNextStepW", wt); }
        else { pony2.SendMessage("CallNextStepW", wt); }
    }

    void Finished()
    {
        Destroy(this.gameObject);
    }

    void PositionParts()
    {
        Vector3
            pos1 = pony1.transform.position,
            pos2 = pony2.transform.position,
            sPos1 = new Vector3(pos1.x + 0.35f, pos1.y, objCast.transform.position.z),
            sPos2 = new Vector3(pos2.x - 0.35f, pos2.y, objCast.transform.position.z),
            e1Pos = pony1.transform.FindChild("Emitter").transform.position,
            e2Pos = pony2.transform.FindChild("Emitter").transform.position;

        if (p1)
        {
            // The whole move is parked at a fixed point before the children are placed relative to
            // the ponies.
            gameObject.transform.position = new Vector3(0, 0.42f, -2);
            objCast.transform.position = sPos2;
            objHit.transform.position = new Vector3(pos2.x, pos2.y + 0.15f, objCast.transform.position.z);
            // The decor is placed behind the caster's emitter (emitter x −2 gives Decor1 at −3.1),
            // and only x changes.
            objDecor1.transform.position = new Vector3(e1Pos.x - 1.1f, objDecor1.transform.position.y, objDecor1.transform.position.z);
            objDecor2.transform.position = new Vector3(e1Pos.x - 0.7f, objDecor2.transform.position.y, objDecor2.transform.position.z);
            objDecor3.transform.position = new Vector3(e1Pos.x - 0.9f, objDecor3.transform.position.y, objDecor3.transform.position.z);
        }
        else
        {
            FlipAni();
            gameObject.transform.position = new Vector3(0, 0.42f, -2);
            objCast.transform.position = sPos1;
            objHit.transform.position = new Vector3(pos1.x, pos1.y + 0.15f, objCast.transform.position.z);
            objDecor1.transform.position = new Vector3(e2Pos.x + 1.1f, objDecor1.transform.position.y, objDecor1.transform.position.z);
            objDecor2.transform.position = new Vector3(e2Pos.x + 0.7f, objDecor2.transform.position.y, objDecor2.transform.position.z);
            objDecor3.transform.position = new Vector3(e2Pos.x + 0.9f, objDecor3.transform.position.y, objDecor3.transform.position.z);
        }

        // The gem start positions are captured after the cast object moves, so they follow the
        // target side.
        pG1 = objG1.transform.position;
        pG2 = objG2.transform.position;
        pG3 = objG3.transform.position;
        pG4 = objG4.transform.position;
        pG5 = objG5.transform.position;

        // Each gem starts out marked white, so the first ResetTargets pass only recolors a gem
        // once that animation is not playing.
        sG1 = "Diamond Storm_Wht";
        sG2 = "Diamond Storm_Wht";
        sG3 = "Diamond Storm_Wht";
        sG4 = "Diamond Storm_Wht";
        sG5 = "Diamond Storm_Wht";

        if (!p1)
        {
            // For the P2 caster the gem bases shift 0.5 left.
            pG1 = new Vector3(pG1.x - 0.5f, pG1.y, pG1.z);
            pG2 = new Vector3(pG2.x - 0.5f, pG2.y, pG2.z);
            pG3 = new Vector3(pG3.x - 0.5f, pG3.y, pG3.z);
            pG4 = new Vector3(pG4.x - 0.5f, pG4.y, pG4.z);
            pG5 = new Vector3(pG5.x - 0.5f, pG5.y, pG5.z);
        }
    }

    void FlipAni()
    {
        objCast.GetComponent<tk2dSprite>().FlipX = true;
        objHit.GetComponent<tk2dSprite>().FlipX = true;
        objDecor1.GetComponent<tk2dSprite>().FlipX = true;
        objDecor2.GetComponent<tk2dSprite>().FlipX = true;
        objDecor3.GetComponent<tk2dSprite>().FlipX = true;
        objG1.GetComponent<tk2dSprite>().FlipX = true;
        objG2.GetComponent<tk2dSprite>().FlipX = true;
        objG3.GetComponent<tk2dSprite>().FlipX = true;
        objG4.GetComponent<tk2dSprite>().FlipX = true;
        objG5.GetComponent<tk2dSprite>().FlipX = true;
    }

    void DecorTarget()
    {
        objDecor1.SendMessage("SetTarget", offX);
        objDecor2.SendMessage("SetTarget", offX);
        objDecor3.SendMessage("SetTarget", offX);
        transform.FindChild("DecorA").SendMessage("SetTarget", offX);
        transform.FindChild("DecorB").SendMessage("SetTarget", offX);
        transform.FindChild("DecorC").SendMessage("SetTarget", offX);
    }

    void ResetTargets()
    { 
        // A launched gem whose current color has stopped gets a new color and returns to its
        // start, so gems cycle until the hit.
        if (bG1 && !aniG1.IsPlaying(sG1))
        { aniG1.Play(GetGemColor(1)); ResetGem(1); }
        if (bG2 && !aniG2.IsPlaying(sG2))
        { aniG2.Play(GetGemColor(2)); ResetGem(2); }
        if (bG3 && !aniG3.IsPlaying(sG3))
        { aniG3.Play(GetGemColor(3)); ResetGem(3); }
        if (bG4 && !aniG4.IsPlaying(sG4))
        { aniG4.Play(GetGemColor(4)); ResetGem(4); }
        if (bG5 && !aniG5.IsPlaying(sG5))
        { aniG5.Play(GetGemColor(5)); ResetGem(5); }

        // Targets are 0.35 toward the target side and 0.62 above each gem's base.
        if (!p1)
        {
            objG1.SendMessage("SetTarget", new Vector3(pG1.x - 0.35f, pG1.y + 0.62f, pG1.z));
            objG2.SendMessage("SetTarget", new Vector3(pG2.x - 0.35f, pG2.y + 0.62f, pG2.z));
            objG3.SendMessage("SetTarget", new Vector3(pG3.x - 0.35f, pG3.y + 0.62f, pG3.z));
            objG4.SendMessage("SetTarget", new Vector3(pG4.x - 0.35f, pG4.y + 0.62f, pG4.z));
            objG5.SendMessage("SetTarget", new Vector3(pG5.x - 0.35f, pG5.y + 0.62f, pG5.z));
        }
        else 
        { 
            objG1.SendMessage("SetTarget", new Vector3(pG1.x + 0.35f, pG1.y + 0.62f, pG1.z));
            objG2.SendMessage("SetTarget", new Vector3(pG2.x + 0.35f, pG2.y + 0.62f, pG2.z));
            objG3.SendMessage("SetTarget", new Vector3(pG3.x + 0.35f, pG3.y + 0.62f, pG3.z));
            objG4.SendMessage("SetTarget", new Vector3(pG4.x + 0.35f, pG4.y + 0.62f, pG4.z));
            objG5.SendMessage("SetTarget", new Vector3(pG5.x + 0.35f, pG5.y + 0.62f, pG5.z));
        }
    }

    /// <summary>
    /// Enabling the shot component is what sets a gem moving; indexes outside 1–5 do nothing.
    /// </summary>
    void GemActivate(int g)
    {
        if (g == 1)
        { objG1.GetComponent<E_StraightShot>().enabled = true; }

        else if (g == 2)
        { objG2.GetComponent<E_StraightShot>().enabled = true; }

        else if (g == 3)
        { objG3.GetComponent<E_StraightShot>().enabled = true; }

        else if (g == 4)
        { objG4.GetComponent<E_StraightShot>().enabled = true; }

        else if (g == 5)
        { objG5.GetComponent<E_StraightShot>().enabled = true; }
    }

    string GetGemColor(int g)
    {
        string s = "Diamond Storm_";
        // Rolls 1–5 map to Blu, Red, Pnk, Ylw and Grn, and any other value gives Wht; for example,
        // 3 yields "Diamond Storm_Pnk".
        int rand = Globals.GetRandom(0, 7);

        if (rand == 1)
        { s += "Blu"; }
        else if (rand == 2)
        { s += "Red"; }
        else if (rand == 3)
        { s += "Pnk"; }
        else if (rand == 4)
        { s += "Ylw"; }
        else if (rand == 5)
        { s += "Grn"; }
        else { s += "Wht"; }

        // The chosen name is recorded so the next ResetTargets pass waits for this animation.
        if (g == 1) { sG1 = s; }
        else if (g == 2) { sG2 = s; }
        else if (g == 3) { sG3 = s; }
        else if (g == 4) { sG4 = s; }
        else if (g == 5) { sG5 = s; }

        return s;
    }

    void ResetGem(int g)
    {
        // This only moves the gem back to its base; the shot component stays enabled.
        if (g == 1) { objG1.transform.position = pG1; }
        else if (g == 2) { objG2.transform.position = pG2; }
        else if (g == 3) { objG3.transform.position = pG3; }
        else if (g == 4) { objG4.transform.position = pG4; }
        else if (g == 5) { objG5.transform.position = pG5; }
    }

    //--------------------------------------------------------------//
    //Utility.
    //--------------------------------------------------------------//
    void Spawn(string obj, Vector3 pos)
    {
        Globals.Spawn(obj, pos, transform.position);
    }

    void Wait(float sec, string str)
    {
        StartCoroutine(WaitTime(sec, str));
    }

    /// <summary>
    /// Each key either advances the move (Cast, hit, reaction) or launches one gem and sets its
    /// flag.
    /// </summary>
    IEnumerator WaitTime(float sec, string str)
    {
        yield return new WaitForSeconds(sec);
        if(str.Equals("DelayStart"))
        { Act("Cast"); }

        else if (str.Equals("DelayHit"))
        { HitBox(); }

        else if (str.Equals("DelayReact"))
        { CallNextStep(); }

        else if (str.Equals("Gem1"))
        { GemActivate(1); bG1 = true; }

        else if (str.Equals("Gem2"))
        { GemActivate(2); bG2 = true; }

        else if (str.Equals("Gem3"))
        { GemActivate(3); bG3 = true; }

        else if (str.Equals("Gem4"))
        { GemActivate(4); bG4 = true; }

        else if (str.Equals("Gem5"))
        { GemActivate(5); bG5 = true; }
    }
}
