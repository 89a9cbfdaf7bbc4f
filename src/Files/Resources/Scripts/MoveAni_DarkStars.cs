/*
 * Plays the Dark Stars move as a chain of timed steps. Start places the parts at the two ponies,
 * rolls a multi-hit count and schedules the Cast step. FixedUpdate then advances through phases 1
 * to 4. The Toss step places one sub-object per alignment point, and the last placement moves the
 * camera. Each HitBox call advances the hit count, and the final hit reports to the game
 * controller. Phase 4 waits for the cloud animation to end, then hands control back to the caster
 * and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_DarkStars : MonoBehaviour
{
    //Utility
    private GameObject
        bCam;
    private Audio_SFX
        sfx;
    private GameObject
        pony1,
        pony2,
        objHit,
        objDecorH;
    //Params
    private tk2dSpriteAnimator
        aniBG,
        aniHit,
        aniDecorH;
    /// <summary>
    /// phase selects the FixedUpdate branch. spawns is both the number of sub-objects placed and,
    /// minus one, the hit that ends the move. hits counts HitBox calls, and aligns indexes the next
    /// alignment point.
    /// </summary>
    private int
        phase,
        spawns = 8,
        hits,
        aligns;
    public bool
        p1 = true;

    // Use this for initialization
    void Start()
    {
        name = "MoveObj_Dark Stars";
        // Every side-dependent choice below (positions, flip, spin, camera, which pony and icon
        // get messages) reads p1.
        p1 = Globals.activeP1Move;

        bCam = GameObject.Find("0BattleCam");
        sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
        pony1 = GameObject.Find("P1_Pony");
        pony2 = GameObject.Find("P2_Pony");
        objHit = transform.FindChild("Hit").gameObject;
        objDecorH = objHit.transform.FindChild("Decor").gameObject;

        aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
        aniHit = objHit.GetComponent<tk2dSpriteAnimator>();
        aniDecorH = objDecorH.GetComponent<tk2dSpriteAnimator>();

        PositionParts();
        // For the P2 caster the hit effect spins the other way, to match the sprite flip done in
        // PositionParts.
        if (!p1) { objHit.GetComponent<E_Rotate2D>().spinRight = false; }

        if (p1) 
        {
            // The random multi-hit count is stored for the caster's side, while the opposing
            // side's icon is the one told to start.
            Globals.multiHitCountP1 = Globals.GetRandom(1, 5);
            GameObject.Find("MultiHitIcon_P2").SendMessage("HitStart");
        } 
        else 
        {
            Globals.multiHitCountP2 = Globals.GetRandom(1, 5);
            GameObject.Find("MultiHitIcon_P1").SendMessage("HitStart");
        }

        Wait(0.001f, "DelayStart");
    }

    void FixedUpdate()
    {
        // Phase 1 lasts a single tick, because Act("Toss") moves to phase 2 straight away.
        if (phase == 1)
        { Act("Toss"); }

        else if (phase == 2)
        {
        }

        else if (phase == 3)
        {
            // Phase 3 is set by the first hit; it restarts the cloud if needed and then waits in
            // phase 4.
            if (!aniHit.IsPlaying("Dark_Cloud"))
            { aniHit.Play("Dark_Cloud"); phase = 4; }   
        }

        else if (phase == 4)
        {
            if (!aniHit.IsPlaying("Dark_Cloud"))
            {
                // Finished destroys this object, so it must stay last, after the tint, the
                // hand-off and the animation reset.
                aniBG.Play("Tint_Dark_Out");
                CallNextStepW(0.3f);
                aniHit.Play("0");
                Finished();
            }
        }
    }

    //--------------------------------------------------------------//
    //Action loop.
    //--------------------------------------------------------------//
    void Act(string who)
    {
        if (who.Equals("Cast"))
        {
            phase = 1;
        }

        else if(who.Equals("Toss"))
        {
            phase = 2;
            // With spawns = 8 this schedules eight placements, 0.001 s apart.
            SpawnMany(spawns, 0.001f, "Toss");
        }

        else if (who.Contains("Hit"))
        {
            // The smoke puff starts 0.05 s after each hit, and the cloud is only restarted if it
            // is not already playing.
            Wait(0.05f, "DelaySmokeH");

            if (!aniHit.IsPlaying("Dark_Cloud"))
            { aniHit.Play("Dark_Cloud"); }
        }

        if(who.Contains("Hit1"))
        {
            phase = 3;
            aniBG.Play("Tint_Dark_In");
        }

        // With spawns = 8 the final key is "Hit7", so the seventh HitBox call ends the move and
        // sends p1 to the controller.
        if(who.Equals("Hit" + (spawns - 1))) 
        {
            phase = 4;
            CallNextStep();
            GameObject.Find("0MasterMind").SendMessage("MultiHit", p1);
        }
    }

    //--------------------------------------------------------------//
    //Functions.
    //--------------------------------------------------------------//
    void HitBox()
    {
        // Incrementing first makes the first call produce "Hit1".
        hits++;
        Act("Hit" + hits);
    }

    void CamMove()
    {
        if (p1) { bCam.SendMessage("CameraAction", "Enemy"); }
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
            pos2 = pony2.transform.position;

        if (p1)
        {
            transform.position = pony1.transform.FindChild("Emitter").transform.position;
            // The hit effect sits 0.15 above the opposing pony and keeps its own depth.
            objHit.transform.position = new Vector3(pos2.x, pos2.y + 0.15f, objHit.transform.position.z);
        }
        else
        {
            FlipAni();
            transform.position = pony2.transform.FindChild("Emitter").transform.position;
            objHit.transform.position = new Vector3(pos1.x, pos1.y + 0.15f, objHit.transform.position.z);
        }
    }

    void FlipAni()
    {
        objHit.GetComponent<tk2dSprite>().FlipX = true;
    }

    void SpawnMany(int count, float delay, string obj)
    {
        if (obj.Equals("Toss"))
        { for (int i = 0; i < count; i++) { Wait(delay * (i + 1), "DelaySpawn_Toss"); } }
    }

    //Arranges Decor in an even grid of a screen, via 'arrangement.'
    void ArrangeSpawn()
    {
        // Successive calls read Pos_00, Pos_01 … Pos_07 under Alignment; aligns advances before
        // the check.
        string arrange = "Pos_0" + aligns; aligns++;
        // Only the spawns-th placement schedules the camera move, 0.5 s later.
        if(aligns >= spawns)
        { Wait(0.5f, "DelayCam"); }
        Spawn("MoveObj_Dark Stars_Sub", transform.FindChild("Alignment").transform.FindChild(arrange).transform.position);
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
    /// Runs the step named by the key after the delay; a key with no matching branch does nothing.
    /// </summary>
    IEnumerator WaitTime(float sec, string str)
    {
        yield return new WaitForSeconds(sec);
        if(str.Equals("DelayStart"))
        { Act("Cast"); }

        else if (str.Equals("DelaySpawn_Toss"))
        { ArrangeSpawn(); }

        else if (str.Equals("DelayCam"))
        { CamMove(); }

        else if (str.Equals("DelaySmokeH"))
        { 
            objDecorH.GetComponent<E_SlowRise>().enabled = true; 
            objDecorH.GetComponent<E_PlayThenDie>().enabled = true;
            aniDecorH.Play("Puff_Black");
        }
    }
}
