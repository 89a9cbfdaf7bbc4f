/*
 * Runs a scatter bomb enemy move through four phases. After 0.4 seconds the lob arc is enabled
 * toward the opposing pony, offset by a random x. When an ArcDone message arrives, the bomb spins
 * and rolls toward the opponent's side. After a delay stretched by the same offset, it explodes
 * through HitBox, plays the Scatter Bomb clip and destroys itself when that ends. It is also
 * destroyed 0.1 seconds after the current move object disappears.
 */
using UnityEngine;
using System.Collections;

public class EMv_ScatterBomb : MonoBehaviour {
    // # SET UP # \\
    public bool p1 = true;


    // # ATTRIBUTES # \\
    Audio_SFX sfx;
    private GameObject pony1, pony2, objToss, objHit, objDecor;
    private tk2dSpriteAnimator aniToss, aniHit, aniDecor;
    /// <summary>
    /// targetX is an x offset added to the aimed pony position; it also lengthens or shortens the
    /// delay before the bomb goes off.
    /// </summary>
    private float targetX;
    /// <summary>
    /// phase is 1 while waiting to launch, 2 while arcing, 3 while rolling after the arc, and 4
    /// once exploded.
    /// </summary>
    private int phase = 1;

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
        // targetX starts at 0, so this sets it directly; a random value of 12 gives an offset of
        // 0.12 units.
        targetX += 0.01f*Globals.GetRandom(-30,30);
        Wait(0.4f, "DelayShot");
    }

    // # # # UPDATE FUNCTIONS # # # \\
    void FixedUpdate(){
        if(phase==3){
            if(p1){
                // In phase 3 the bomb moves 1 unit per second along x toward the opponent's side.
                transform.Translate(Time.deltaTime*1.0f,0.0f,0.0f);
            } else {
                transform.Translate(Time.deltaTime*-1.0f,0.0f,0.0f);
            }

        } else if(phase==4){
            if(!aniHit.IsPlaying("Scatter Bomb")){
                Destroy(gameObject);
            }
        } else {
            ResetTargets();
        }
        KillSwitch();
    }

    // # Special FUNCTIONS # \\

    void ResetTargets(){
        // Both targets are built each step, aimed 0.02 above the pony, offset by targetX, and
        // placed at the toss's z.
        Vector3 p1Target = new Vector3(pony1.transform.position.x+targetX, pony1.transform.position.y+0.02f, objToss.transform.position.z);
        Vector3 p2Target = new Vector3(pony2.transform.position.x+targetX, pony2.transform.position.y+0.02f, objToss.transform.position.z);
        if(p1){
            SendMessage("SetTarget", p2Target);
        } else {
            SendMessage("SetTarget", p1Target);
        }
    }
    void KillSwitch(){
        if(!GameObject.Find(Globals.curMoveObj)){
            Wait(0.1f,"DelayKill");
        }
    }

    void ArcDone(){
        phase = 3;
        objToss.GetComponent<E_Rotate2D>().enabled = true;
        // Example: targetX 0.12 gives a 1.37 second roll before StallHit; a negative offset
        // shortens it.
        Wait(1.25f+targetX,"StallHit");
    }

    // # MAIN FUNCTIONS # \\
    void HitBox(){
        // When called through StallHit, phase is already 4, so FixedUpdate destroys the object
        // after the Scatter Bomb clip.
        GameObject.Find(Globals.curMoveObj).SendMessage("HitBox");
        aniToss.Play("0");
        aniHit.Play ("Scatter Bomb");
        aniDecor.Play ("Puff_Black");
        objDecor.GetComponent<E_SlowRise>().enabled = true;
    }


    // # PSEUDO FUNCTIONS # \\
    void FlipAni(){
        objHit.GetComponent<tk2dSprite>().FlipX = true;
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
            phase = 2;
            GetComponent<E_LobArch>().enabled = true;
        } else if(str.Equals("StallHit")){
            phase = 4;
            HitBox();
        }
    }
}
