/*
 * Plays a confusion-ray attack between the two ponies and then removes itself. Start finds scene
 * objects by name, places the cast and hit sprites for whichever side is attacking, and after a
 * 0.4 second delay runs Act, which chains Cast, Toss and Hit in one call and leaves phase at 3.
 * FixedUpdate then replays the hit animation until loopsLeft runs out, fades the background tint,
 * tells the attacking pony to continue and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_ConfuseRay : MonoBehaviour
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
        objHit;
    //Params
    private tk2dSpriteAnimator
        aniBG,
        aniCast,
        aniHit;
    private int
        phase,
        loopsLeft = 2;
    public bool
        p1 = true;
            
	// Use this for initialization
	void Start ()
    {
        name = "MoveObj_Confuse Ray";
        // This overwrites any value set on the public field, so the attacking side always comes
        // from Globals.activeP1Move.
        p1 = Globals.activeP1Move;

        bCam = GameObject.Find("0BattleCam");
        sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
        pony1 = GameObject.Find("P1_Pony");
        pony2 = GameObject.Find("P2_Pony");
        objCast = transform.FindChild("Cast").gameObject;
        objHit = transform.FindChild("Hit").gameObject;

        aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
        aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
        aniHit = objHit.GetComponent<tk2dSpriteAnimator>();

        PositionParts();
        // When player 2 attacks, the spin is reversed so it mirrors the flipped sprites.
        if (!p1) { objCast.GetComponent<E_Rotate2D>().spinRight = false; }

        Wait(0.4f, "DelayStart");
    }

    void FixedUpdate()
    {
        if (phase == 1)
        {
        }

        else if (phase == 2)
        {
        }

        else if (phase == 3)
        {
            // Trace with loopsLeft 2: the first play ends, so it replays and drops to 1, then
            // replays and drops to 0. When that play ends, this branch runs once before the object
            // is destroyed.
            if (!aniHit.IsPlaying("Confuse Ray") && loopsLeft <= 0)
            {
                aniBG.Play("Tint_Chaotic_Out");
                aniHit.Play("0");
                // The pony already got CallNextStep when the hit began, so it receives it twice
                // per move.
                CallNextStep();
                Finished();
            }

            else if (!aniHit.IsPlaying("Confuse Ray"))
            { aniHit.Play("Confuse Ray"); loopsLeft--; }
        }
    }

    //--------------------------------------------------------------//
    //Action loop.
    //--------------------------------------------------------------//
    void Act(string who)
    {
        if (who.Equals("Cast"))
        { //Cast loop
            phase = 1;
            aniCast.Play("Confuse Ray"); //LOOPING
            aniBG.Play("Tint_Chaotic_In");
            // Toss calls HitBox, which calls Act("Hit") in the same frame, so FixedUpdate never
            // sees phase 1 or 2.
            Act("Toss");
        }

        else if (who.Equals("Toss"))
        { //toss
            phase = 2;
            CamMove();
            HitBox();
        }

        else if (who.Equals("Hit"))
        { //Enemy hit
            phase = 3;
            aniHit.Play("Confuse Ray");
            CallNextStep();
        }
    }

    //--------------------------------------------------------------//
    //Functions.
    //--------------------------------------------------------------//
    void HitBox()
    {
        Act("Hit");
    }

    void CamMove()
    {
        // The camera turns to the side being hit, not the attacker.
        if (p1) { bCam.SendMessage("CameraAction", "Enemy"); }
        else { bCam.SendMessage("CameraAction", "Player"); }
    }

    void CallNextStep()
    {
        if(p1) { pony1.SendMessage("CallNextStep"); }
        else { pony2.SendMessage("CallNextStep"); }
    }

    void CallNextStepW(float wt)
    {
        if(p1) { pony1.SendMessage("CallNextStepW", wt); }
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
            objCast.transform.position = pony1.transform.FindChild("Emitter").transform.position;
            // This must run after the cast position is set, because the hit sprite copies its z.
            // The hit sprite sits 0.15 above the target pony.
            objHit.transform.position = new Vector3(pos2.x, pos2.y + 0.15f, objCast.transform.position.z);
        } 
        else
        {
            FlipAni();
            objCast.transform.position = pony2.transform.FindChild("Emitter").transform.position;
            objHit.transform.position = new Vector3(pos1.x, pos1.y + 0.15f, objCast.transform.position.z);
        }
    }

    void FlipAni()
    {
        objCast.GetComponent<tk2dSprite>().FlipX = true;
        objHit.GetComponent<tk2dSprite>().FlipX = true;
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

    IEnumerator WaitTime(float sec, string str)
    {
        yield return new WaitForSeconds(sec);
        // Only the "DelayStart" key starts the move; any other string just waits and does nothing.
        if (str.Equals("DelayStart"))
        { Act("Cast"); }
    }
}
