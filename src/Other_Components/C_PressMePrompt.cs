/*
 * Plays a small arrow prompt once the global idle timer, measured from the time stored at start,
 * passes seven seconds.
 */
using UnityEngine;

public class C_PressMePrompt : MonoBehaviour {
    private tk2dSpriteAnimator ani;
    private float lastTime;
    void Start(){
        ani = GetComponent<tk2dSpriteAnimator>();
        Globals.idleBtnTimerL = Time.time;
    }
    void Update(){
        Globals.idleBtnTimer = Time.time - Globals.idleBtnTimerL;
        if(Globals.idleBtnTimer>7){
            Play();
        }
    }
    void Play(){
        ani.Play("ArrowTrans_Small");
    }
}
