/*
 * Fires a beam built from fifteen spawned sub-objects, from the caster's emitter toward the
 * opponent. After 0.4 s the cast clip starts. On the next physics step the background tints, the
 * camera centers, the caster is notified, and the spawns are scheduled 0.05 s apart. Each HitBox
 * call replays the hit sprite placed on the target. The call whose count equals spawns moves to
 * the closing phase, which tints the background back, turns the camera and destroys the object
 * after the hit clip ends.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_ChromaBeam : MonoBehaviour
{
	GameObject bCam;
	Audio_SFX sfx;
	
	GameObject pony1;
	GameObject pony2;
	
	GameObject objCast;
	GameObject objHit;

    /// <summary>
    /// This sets the number of sub-beams spawned and also the hit count that ends the move; with
    /// 15, only the fifteenth HitBox call reaches phase 4.
    /// </summary>
    int spawns = 15;

	tk2dSpriteAnimator aniBG;
	tk2dSpriteAnimator aniCast;
	tk2dSpriteAnimator aniHit;
	
	int phase;
    int hits;

	public bool p1 = true;
	
	void Start () {
        name = "MoveObj_Chroma Beam";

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

        // A P2 caster reverses the spin of the cast and hit sprites, alongside the flip done in
        // PositionParts.
        if (!p1)
        {
            objCast.GetComponent<E_Rotate2D>().spinRight = false;
            objHit.GetComponent<E_Rotate2D>().spinRight = false;
        }

        Wait(0.4f, "DelayStart");
	}
	
	void FixedUpdate()
	{
		//phase1
		if(phase == 1)
		{
            Act("Toss");
		}
		//phase2
		else if(phase == 2)
		{

		}
		else if(phase == 3)
        {
            if (!aniHit.IsPlaying("Chroma Beam"))
            {
                aniHit.Play("0");
            }
        }
		else if(phase == 4)
		{
            if (!aniHit.IsPlaying("Chroma Beam"))
            {
                CallNextStepW(0.3f);
                aniHit.Play("0");
                Finished();
            }
		}
	}
	
    void Act(string who)
	{
        // The name is built before dispatch so the last hit is recognised, e.g. "Hit15" with 15
        // spawns.
        string hit= "Hit" + spawns;
		if(who.Equals("Cast"))
		{
            phase = 1;
            aniCast.Play("Chroma Beam");
		}
		else if(who.Equals("Toss"))
		{
			phase = 2;
            aniBG.Play("Tint_Light_In");
            SpawnMany(spawns, 0.05f, "Toss");
			CamMove(1);
            CallNextStep();
        }
        else if(who.Contains("Hit"))
        {
			phase = 3;
            aniHit.Play("Chroma Beam");
        }
        // This check is separate from the chain above. The last hit first sets phase 3 and plays
        // the hit clip, then is moved on to phase 4 here.
        if(who.Equals(hit)){
            phase = 4;
            aniBG.Play("Tint_Light_Out");
            CamMove(2);
        }
	}

    void HitBox()
    {
        hits++;
        Act("Hit" + hits);
    }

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
		if(p1)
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
        Vector3 pos1 = pony1.transform.position;
        Vector3 pos2 = pony2.transform.position;
		if (p1)
		{
			objCast.transform.position = pony1.transform.FindChild("Emitter").transform.position;
			// The hit sprite sits on the target pony, raised 0.15 and pushed 1.1 on z: a target at
			// (2, -0.5, 0) gives (2, -0.35, 1.1).
			objHit.transform.position = new Vector3(
				pos2.x,
                pos2.y + 0.15f,
				pos2.z + 1.1f);
		}
		else
		{
			FlipAni();
            objCast.transform.position = pony2.transform.FindChild("Emitter").transform.position;
            objHit.transform.position = new Vector3(
				pos1.x,
                pos1.y + 0.15f,
				pos1.z + 1.1f);
		}
	}
	
	void FlipAni()
	{
		objCast.GetComponent<tk2dSprite>().FlipX = true;
		objHit.GetComponent<tk2dSprite>().FlipX = true;
	}

    void SpawnMany(int count, float delay, string obj)
    {
        if (obj.Equals("Toss"))
        {
            for (int i = 0; i < count; i++)
            {
                // With count 15 and delay 0.05, the spawns fall at 0.05, 0.10 and so on up to 0.75
                // s. The end timer shares the last spawn's 0.75 s delay.
                Wait(delay * (i + 1), "DelaySpawn_Toss");
                if (i == count - 1)
                {
                    Wait(delay * (i + 1), "DelaySpawn_End");
                }
            }
            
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
        else if (str.Equals("DelaySpawn_End"))
        {
            aniCast.Play("0");
        }
        else if (str.Equals("DelaySpawn_Toss"))
        {
            // Each sub-beam spawns at the cast sprite's position at the moment its timer fires.
            Spawn("MoveObj_Chroma Beam_Sub", objCast.transform.position);
        }
    }
}
