/*
 * Runs a missile enemy move. Start caches the ponies, the Toss, Hit and Decor children and their
 * animators, mirrors sprites for player 2, turns the toss on, and enables the straight shot after
 * 0.4 seconds. Each physics step before a hit, it retargets the opposing pony and drops throttled
 * trail objects behind the missile. HitBox switches to the Missile Launch hit, a black puff and
 * decor effects, and the object is destroyed when that clip stops.
 */
using UnityEngine;
using System.Collections;

public class EMv_MissileLaunch : MonoBehaviour {
    // # SET UP # \\
    public bool p1 = true;


    // # ATTRIBUTES # \\
    Audio_SFX sfx;
    private GameObject pony1, pony2, objToss, objHit, objDecor;
    private tk2dSpriteAnimator aniToss, aniHit, aniDecor;
    private bool isHit;
    /// <summary>
    /// lastTime and waitTime throttle trail spawning so a trail is queued at most once per 0.1
    /// seconds of game time.
    /// </summary>
    private float lastTime, waitTime = 0.1f; // For Trail Effect Timer Func

    // # SYSTEM # \\
    void Start () {
        p1 = Globals.activeP1Move;
        pony1 = GameObject.Find("P1_Pony");
        pony2 = GameObject.Find("P2_Pony");
        objToss = transform.FindChild("Toss").gameObject;
        objHit = transform.FindChild("Hit").gameObject;
        objDecor = transform.FindChild("Decor").gameObject;
        aniToss = objToss.GetComponent<tk2dSpriteAnimator>();
        aniHit = objHit.GetComponent<tk2dSpriteAnimator>();
        aniDecor = objDecor.GetComponent<tk2dSpriteAnimator>();

        if(!p1){
            FlipAni();
        }
        objToss.SendMessage("TossOn", p1);
        // The straight-shot component stays off for the first 0.4 seconds.
        Wait(0.4f, "DelayShot");
    }

    // # # # UPDATE FUNCTIONS # # # \\

    void FixedUpdate(){
        if(isHit){
            if(!aniHit.IsPlaying("Missile Launch")){
                Destroy(gameObject);
            }
        } else {
            ResetTargets();
        }
        KillSwitch();
    }

    // # Special FUNCTIONS # \\
    void ResetTargets(){
        objToss.SendMessage("TossOn", p1);
        // Trails are spawned only while the toss is not playing its Missile Launch clip.
        if(!aniToss.IsPlaying("Missile Launch")){
            SpawnTrail();
        }
        if(p1){
            SendMessage("SetTarget", pony2.transform.position.x);
        } else {
            SendMessage("SetTarget", pony1.transform.position.x);
        }
    }
    void KillSwitch(){
        if(!GameObject.Find(Globals.curMoveObj)){
            Wait(0.5f,"DelayKill");
        }
    }


    // # MAIN FUNCTIONS # \\
    void HitBox(){
        GameObject.Find(Globals.curMoveObj).SendMessage("HitBox");
        aniToss.Play("0");
        aniHit.Play ("Missile Launch");
        aniDecor.Play ("Puff_Black");
        isHit = true;
        objDecor.GetComponent<E_SlowRise>().enabled = true;
        objDecor.GetComponent<E_PlayThenDie>().enabled = true;
        objDecor.GetComponent<E_BigGravityParticles>().enabled = true;
    }


    // # PSEUDO FUNCTIONS # \\
    void FlipAni(){
        objToss.GetComponent<tk2dSprite>().FlipX = true;
        objHit.GetComponent<tk2dSprite>().FlipX = true;
    }
    void SpawnTrail(){

        // Example: with lastTime 2.00 and waitTime 0.1, a call at 2.05 does nothing, while a call
        // at 2.11 queues a trail and sets lastTime to 2.11.
        if(Time.time-lastTime>waitTime){
            Wait(0.01f, "DelaySpawn_Trail");
            lastTime = Time.time;
        }
    }

    private void Spawn(string obj, Vector3 pos){
        Globals.Spawn(obj, pos, transform.position);
    }

    private void Wait(float sec, string str){
        StartCoroutine(WaitTime(sec, str));
    }

    IEnumerator WaitTime(float sec, string str){
        yield return new WaitForSeconds(sec);
        if(str.Equals("DelayKill")){
            Destroy(this.gameObject);
        } else if(str.Equals("DelayShot")){
            GetComponent<E_StraightShot>().enabled = true;
        } else if(str.Equals("DelaySpawn_Trail")){
            // The trail uses the missile's position 0.01 seconds after being queued, not its
            // position at the moment it was queued.
            Spawn("MoveObj_Missile Launch_Sub2", transform.position);
        }
    }
}
