/*
 * On each frame, picks the orb clip from an HP fraction chosen by the parent's name: the player's
 * active pony, the enemy's active pony, or a party slot. At or below 0.1 it plays Status_RedHP, at
 * or below 0.3 Status_LowHP, and otherwise Status_HP.
 */
using UnityEngine;

public class M_StatusOrb : MonoBehaviour
{
    tk2dSpriteAnimator ani;

    void Start()
    {
        ani = GetComponent<tk2dSpriteAnimator>();
    }

    void Update()
    {
        DrawOrb();
    }

    void DrawOrb()
    {
        float fv = 0;
        string str = "";
        if (transform.parent.name.Contains("PlayerBox"))
        {
            fv = (float)Globals.p1HPcur[Globals.p1PartyNum] / Globals.p1HPmax;
            
        }else if (transform.parent.name.Contains("EnemyBox"))
        {
            fv = (float)Globals.p2HPcur[Globals.p2PartyNum] / Globals.p2HPmax;
        }
        else if (transform.parent.name.Contains("PonyPartyBox_"))
        {
            // Index 13 is the character after "PonyPartyBox_", read as a 1-based slot, so
            // PonyPartyBox_2 reads p1HPcur[1].
            fv = (float)Globals.p1HPcur[Globals.ToInt(transform.parent.name.Substring(13, 1)) - 1] / Globals.p1HPmax;
        }

        ColorOrb(fv, str);
    }
    void ColorOrb(float fv, string s)
    {

        string playstr = "Status_";
        if (fv <= 0.1f)
        {
            playstr += "RedHP";
        }
        else if (fv <= 0.3f)
        {
            playstr += "LowHP";
        }
        else
        {
            playstr += "HP";
        }
        ani.Play(playstr);

    }
}
