/*
 * Controls an ice beam enemy move. Start caches the ponies, the Toss, Hit and Decor children and
 * their animators, mirrors the toss and hit sprites for player 2, and turns the toss on. Update
 * retargets the opposing pony until HitBox arrives. After that, Frost_Hit and Frost_Puff play with
 * the decor's rise, particle and play-then-die effects. The object is destroyed once Frost_Hit
 * finishes.
 */
using UnityEngine;
using System.Collections;

public class EMv_IceBeam : MonoBehaviour {
    // # SET UP # \\
    public bool p1 = true;


    // # ATTRIBUTES # \\
    Audio_SFX sfx;
    private GameObject pony1, pony2, objToss, objHit, objDecor;
    private tk2dSpriteAnimator aniToss, aniHit, aniDecor;

    private bool isHit;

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
            // Only the toss and hit sprites are mirrored; the decor keeps its orientation.
            FlipAni();
        }
        objToss.SendMessage("TossOn", p1);
    }

    // # # # UPDATE FUNCTIONS # # # \\
    void Update(){
        if(isHit){
            // Destruction is tied to the Frost_Hit clip alone, not to the decor puff.
            if(!aniHit.IsPlaying("Frost_Hit")){
                Destroy(gameObject);
            }
        } else {
            ResetTargets();
        }
        KillSwitch();

    }

    // # Special FUNCTIONS # \\
    void FlipAni(){
        objToss.GetComponent<tk2dSprite>().FlipX = true;
        objHit.GetComponent<tk2dSprite>().FlipX = true;
    }

    void ResetTargets(){
        // TossOn is re-sent every frame with the side flag, not just once at start.
        objToss.SendMessage("TossOn", p1);
        if(p1){
            SendMessage("SetTarget", pony2.transform.position.x);
        } else {
            SendMessage("SetTarget", pony1.transform.position.x);
        }
    }
    void KillSwitch(){
        if(!GameObject.Find(Globals.curMoveObj)){
            // The move is destroyed 0.5 seconds after the current move object disappears.
            Wait(0.5f,"DelayKill");
        }
    }


    // # MAIN FUNCTIONS # \\
    void HitBox(){
        GameObject.Find(Globals.curMoveObj).SendMessage("HitBox");
        aniToss.Play("0");
        aniHit.Play ("Frost_Hit");
        aniDecor.Play ("Frost_Puff");
        isHit = true;
        objDecor.GetComponent<E_SlowRise>().enabled = true;
        objDecor.GetComponent<E_PlayThenDie>().enabled = true;
        objDecor.GetComponent<E_BigGravityParticles>().enabled = true;
    }


    // # PSEUDO FUNCTIONS # \\

    private void Wait(float sec, string str){
        StartCoroutine(WaitTime(sec, str));
    }

    IEnumerator WaitTime(float sec, string str){
        yield return new WaitForSeconds(sec);
        if(str.Equals("DelayKill")){
            Destroy(this.gameObject);
        }
    }
}
