/*
 * Plays a rock toss enemy move in phases. Start renames the object, caches the ponies, the camera,
 * the background tint, and the Cast, Toss and Hit parts with three rock decors. It places the
 * parts for the owning side and randomizes the lob. It then starts the toss a moment later. The
 * rock rises for 0.2 seconds and is then lobbed at the opposing pony, with its target refreshed
 * every physics step. On HitBox it twinkles at the impact point, vanishes and scatters three
 * falling rock pieces. It also vanishes and is destroyed if the current move object disappears.
 */
using UnityEngine;
using System.Collections;

public class EMv_RockToss : MonoBehaviour {
    // # SET UP # \\
    public bool p1 = true;
    /// <summary>
    /// rockType is a clip-name prefix: the toss plays rockType, vanishes with rockType+"2", and
    /// Start renames the object to "MoveObj_"+rockType.
    /// </summary>
    public string rockType = "Rock Toss_";

    private GameObject bCam;
    // # ATTRIBUTES # \\
    Audio_SFX sfx;
    private GameObject pony1, pony2, objCast, objToss, objHit, objDecor1, objDecor2, objDecor3;
    private tk2dSpriteAnimator aniBG, aniCast, aniToss, aniHit, aniDecor1, aniDecor2, aniDecor3;
    /// <summary>
    /// phase is 0 before the toss starts, 1 while waiting for the cast clip, 2 while the rock is in
    /// flight, and 3 during the hit twinkle.
    /// </summary>
    private int phase;

    // # SYSTEM # \\
    void Start () {
        name= "MoveObj_"+rockType;
        p1 = Globals.activeP1Move;
        bCam = GameObject.Find("0BattleCam");
        sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
        pony1 = GameObject.Find("P1_Pony");
        pony2 = GameObject.Find("P2_Pony");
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
        PositionParts();
        if(!p1){TossRotationFlip();}
        // Random spread: r=5 adds 0.05 to both the lob speed and the arc height, so successive
        // rocks fly differently.
        int r = Globals.GetRandom(1,17);
        objToss.GetComponent<E_LobArch>().speed += r*0.01f;
        objToss.GetComponent<E_LobArch>().arcHeight += r*0.01f;
        // The toss begins a moment after Start rather than inside it, through the DelayStart tag.
        Wait (0.001f,"DelayStart");
    }

    // # # # UPDATE FUNCTIONS # # # \\

    void FixedUpdate(){
        // Phase 1 hands over to the toss as soon as the cast clip stops playing.
        if(phase==1){
            if(!aniCast.IsPlaying("Rock Toss")){
                Act("Toss");
            }
        } else if(phase==2) {
            ResetTargets();
        } else if(phase==3) {
            // After the Twinkle clip ends, the hit animator is set to clip "0" each step.
            if(!aniHit.IsPlaying("Twinkle")){
                aniHit.Play("0");
            }
        }
        // When the current move object is gone, the rock is hidden at once and the object is
        // destroyed 0.2 seconds later.
        if(!GameObject.Find(Globals.curMoveObj)){
            VanishRocks();
            Wait(0.2f,"DelayKill");
        }
    }

    // # MAIN FUNCTIONS # \\
    void Act(string who){
        if(who.Equals("Cast")){
            phase = 1;
            aniCast.Play("0");
        }else if(who.Equals("Toss")){
            phase=2;
            aniCast.Play("0");
            // CreateToss starts a 0.2 second rise; ThrowToss then enables the lob arc.
            CreateToss();
            if(p1){
                objToss.SendMessage("SetTarget", pony2.transform.position.x);
            } else {
                objToss.SendMessage("SetTarget", pony1.transform.position.x);
            }
        }else if(who.Equals("Hit")){
            phase=3;
            if(p1){
                // The hit effect is placed 0.1 units past the rock in the direction of travel and
                // keeps its own z. For example, a rock at x 1.5 thrown by player 1 puts the hit at
                // 1.6.
                objHit.transform.position = new Vector3(objToss.transform.position.x+0.1f,objToss.transform.position.y,objHit.transform.position.z);
            } else {
                objHit.transform.position = new Vector3(objToss.transform.position.x-0.1f,objToss.transform.position.y,objHit.transform.position.z);
            }
            // The rock sprite switches to its vanish clip at the moment of impact.
            VanishRocks();
            aniHit.Play("Twinkle");
            DripDrop();
        }
    }
    void HitBox(){
        Act("Hit");
    }
    void CamMove(){

    }
    void CallNextStep(){

    }
    void CallNextStepW(float wt){

    }
    void Finished(){

    }

    // # Special FUNCTIONS # \\
    void PositionParts(){
        if(p1){
            // The cast sprite sits at x -0.4 for player 1 and +0.4 for player 2, and the rock
            // always starts at this object's position.
            objCast.transform.position = new Vector3 (-0.4f,0.0f,objCast.transform.position.z);
            objToss.transform.position = transform.position;
        } else {
            FlipAni();
            objCast.transform.position = new Vector3 (0.4f,0.0f,objCast.transform.position.z);
            objToss.transform.position = transform.position;
        }
    }

    void FlipAni(){
        objHit.GetComponent<tk2dSprite>().FlipX = true;
    }
    void TossRotationFlip(){
        objToss.GetComponent<E_Rotate2D>().spinRight = false;
    }
    void CreateToss(){
        aniToss.Play(rockType);
        objToss.SendMessage("TossOn", p1);
        objToss.GetComponent<E_SlowRise>().enabled = true;
        Wait(0.2f,"DelayToss");
    }
    void ThrowToss(){

        // The lob arc is enabled and given a fresh target in the same step, and the slow rise is
        // turned off once the arc starts.
        objToss.GetComponent<E_LobArch>().enabled = true;
        ResetTargets();
        objToss.GetComponent<E_SlowRise>().enabled = false;
        objToss.GetComponent<E_Rotate2D>().enabled = true;

    }
    void VanishRocks(){
        aniToss.Play(rockType+"2");
    }
    void ResetTargets(){
        if(p1){
            objToss.SendMessage("SetTarget", pony2.transform.position.x);
        } else {
            objToss.SendMessage("SetTarget", pony1.transform.position.x);
        }
    }
    /// <summary>
    /// Each of the three Hit children plays its own rock clip and falls under its gravity-particle
    /// component.
    /// </summary>
    void DripDrop(){
        aniDecor1.Play ("Rock_1");
        objDecor1.GetComponent<E_BigGravityParticles>().enabled = true;
        aniDecor2.Play ("Rock_2");
        objDecor2.GetComponent<E_BigGravityParticles>().enabled = true;
        aniDecor3.Play ("Rock_3");
        objDecor3.GetComponent<E_BigGravityParticles>().enabled = true;
    }


    // # PSEUDO FUNCTIONS # \\
    private void Spawn(string obj, Vector3 pos){
        Globals.Spawn(obj, pos, transform.position);
    }

    private void Wait(float sec, string str){
        StartCoroutine(WaitTime(sec, str));
    }

    IEnumerator WaitTime(float sec, string str){
        yield return new WaitForSeconds(sec);
        if(str.Equals("DelayStart")){
            Act("Toss");
        } else if(str.Equals("DelayToss")) {
            ThrowToss();
        } else if(str.Equals("DelayKill")) {
            Destroy(this.gameObject);
        }
    }
}
