/*
 * Reports a move's hit. Once TossOn arms the object for a side, touching the opposing side's
 * hitbox sends HitBox to its parent when subObj is set, or otherwise to the object named by
 * Globals.curMoveObj.
 */
using UnityEngine;

public class MoveAni_0TossTrigger : MonoBehaviour {

    bool p1;
    bool active;

    public bool subObj = false;

    void Start() {
        active = false;
    }
    void Update() {

    }
    void TossOn(bool fromP1) {
        active = true;
        p1 = fromP1;
    }
    void OnTriggerEnter(Collider other)
    {
        if (active)
        {
            if ((p1 && other.name.Equals("HitBoxP2")) || (!p1 && other.name.Equals("HitBoxP1")))
            {
                if (subObj)
                {
                    transform.parent.SendMessage("HitBox");
                }
                else
                {
                    GameObject.Find(Globals.curMoveObj).SendMessage("HitBox");
                }
            }
        }
        
    }
}
