/*
 * Places a battler's sprite and its emitter, focus point and shadow. Start finds the four children
 * by name and caches their positions. StandardPose, PreIntroPose and StatsMenuPose only recompute
 * those cached positions from scene anchors; PosePony then applies them and nudges them for each
 * character. The p1 flag picks the anchor and mirrors the horizontal offsets, and a pose method
 * must run before PosePony for a new placement to show.
 */
using UnityEngine;

public class P_PonyPositioning : MonoBehaviour
{
    private GameObject pony;
    private GameObject emitter;
    private GameObject focus;
    private GameObject shadow;

    /// <summary>
    /// Target positions shared by the pose methods, which write them, and PosePony, which applies
    /// and partly overwrites them.
    /// </summary>
    private Vector3 pPos;
    private Vector3 ePos;
    private Vector3 fPos;
    private Vector3 sPos;

    public bool p1 = false;
	
	/// <summary>
	/// When set, player 1's sprite uses the stats menu anchor instead of P1_Pos, while its helpers
	/// still follow P1_Pos.
	/// </summary>
	public bool inMenu = false;
	
    void Start()
    {
        pony = transform.FindChild("Pony").gameObject;
        emitter = transform.FindChild("Emitter").gameObject;
        focus = transform.FindChild("Focus").gameObject;
        shadow = transform.FindChild("Shadow").gameObject;

        pPos = pony.transform.position;
        sPos = shadow.transform.position;
        ePos = emitter.transform.position;
        fPos = focus.transform.position;
    }

    void Update()
    {
    }
	
	void StandardPose()
	{
		if (p1)
		{
			if (inMenu)
			{
				StatsMenuPose();
			}
			else
			{
				pPos = GameObject.Find("P1_Pos").transform.position;
			}
            ePos = GameObject.Find("P1_Pos").transform.FindChild("Emitter").transform.position;
            fPos = GameObject.Find("P1_Pos").transform.FindChild("Focus").transform.position;
            sPos = GameObject.Find("P1_Pos").transform.FindChild("Shadow").transform.position;
		}
		else
		{
			pPos = GameObject.Find("P2_Pos").transform.position;
            ePos = GameObject.Find("P2_Pos").transform.FindChild("Emitter").transform.position;
            fPos = GameObject.Find("P2_Pos").transform.FindChild("Focus").transform.position;
            sPos = GameObject.Find("P2_Pos").transform.FindChild("Shadow").transform.position;
		}
	}
	
	void PreIntroPose()
	{
        if (p1)
        {
            if (inMenu)
            {
                StatsMenuPose();
            }
            else
            {
                pPos = GameObject.Find("P1_Pos").transform.position;
            }
            // x is forced to -1.6 (player 2: 1.6) whatever the anchor or menu position gave,
            // keeping y and z; the helpers are offset from that point with mirrored x offsets.
            pPos = new Vector3(-1.6f, pPos.y, pPos.z);
            ePos = new Vector3(pPos.x + 0.24f, pPos.y + 0.22f, pPos.z - 1f);
            fPos = new Vector3(pPos.x + 0.1f, pPos.y + 0.12f, pPos.z - 1f);
            sPos = new Vector3(pPos.x + 0.03f, pPos.y + 0.04f, pPos.z + 0.1f);
        }
        else
        {
            pPos = GameObject.Find("P2_Pos").transform.position;
            pPos = new Vector3(1.6f, pPos.y, pPos.z);
            ePos = new Vector3(pPos.x - 0.24f, pPos.y + 0.22f, pPos.z - 1f);
            fPos = new Vector3(pPos.x - 0.1f, pPos.y + 0.12f, pPos.z - 1f);
            sPos = new Vector3(pPos.x - 0.03f, pPos.y + 0.04f, pPos.z + 0.1f);
        }
	}
	
	void StatsMenuPose()
	{
        // The anchor name ends in Globals.p1Size, so a scene object with that exact name must
        // exist; this pose ignores p1.
        pPos = GameObject.Find("StatsMenu_PonyPos_" + Globals.p1Size).transform.position;
	}

    void PosePony(string who)
    {
		// side is 1 for player 1 and -1 for player 2 and scales every x offset below, so
		// adjustments mirror between the sides.
		int side = -1;
		if (p1) { side = 1; }
		
        // Cached positions go on first, so Simber or any unlisted name keeps them unchanged.
        pony.transform.position = pPos;
        focus.transform.position = fPos;
        emitter.transform.position = ePos;
        shadow.transform.position = sPos;

        if (who.Equals("Simber"))
        {
        }
        else if (who.Equals("Orscina"))
        {
            pony.transform.position = new Vector3(pPos.x + (0.02f * side), pPos.y - 0.06f, pPos.z);

            // pPos takes the shifted position, so helper offsets are measured from the adjusted
            // sprite, and a second PosePony without a new pose shifts again. For player 1 at
            // (-1.6, 0, 0): sprite to (-1.58, -0.06), focus to (-1.51, 0.13).
            pPos = pony.transform.position;

            focus.transform.position = new Vector3(pPos.x + (0.07f * side), pPos.y + 0.19f, fPos.z);
            emitter.transform.position = new Vector3(pPos.x + (0.2f * side), ePos.y, ePos.z);
            shadow.transform.position = new Vector3(pPos.x - (0.01f * side), pPos.y + 0.08f, sPos.z);
        }
        else if (who.Equals("Sweet-Bot"))
        {
            pony.transform.position = new Vector3(pPos.x + (0.02f * side), pPos.y, pPos.z);

            pPos = pony.transform.position;

            focus.transform.position = new Vector3(pPos.x + (0.06f * side), pPos.y + 0.1f, fPos.z);
            emitter.transform.position = new Vector3(pPos.x + (0.15f * side), pPos.y + 0.14f, ePos.z);
            shadow.transform.position = new Vector3(pPos.x - (0.04f * side), sPos.y, sPos.z);
        }
        else if (who.Equals("Thestra"))
        {
            pony.transform.position = new Vector3(pPos.x + (0.02f * side), pPos.y, pPos.z);

            pPos = pony.transform.position;

            focus.transform.position = new Vector3(pPos.x + (0.05f * side), fPos.y, fPos.z);
            emitter.transform.position = new Vector3(pPos.x + (0.1f * side), pPos.y + 0.15f, ePos.z);
            shadow.transform.position = new Vector3(pPos.x - (0.02f * side), sPos.y, sPos.z);
        }
        else if (who.Equals("Vinerva"))
        {
            pony.transform.position = new Vector3(pPos.x + (0.05f * side), pPos.y, pPos.z);

            pPos = pony.transform.position;
			
            focus.transform.position = new Vector3(pPos.x - (0.01f * side), pPos.y + 0.27f, fPos.z);
            emitter.transform.position = new Vector3(pPos.x + (0.2f * side), pPos.y + 0.27f, ePos.z);
            shadow.transform.position = new Vector3(pPos.x - (0.02f * side), sPos.y, sPos.z);
        }
        else if (who.Equals("Xenoir"))
        {
            // Xenoir keeps the sprite and emitter where the pose put them; only the focus and
            // shadow move.
            pony.transform.position = new Vector3(pPos.x, pPos.y, pPos.z);

            pPos = pony.transform.position;

            focus.transform.position = new Vector3(pPos.x + (0.09f * side), pPos.y + 0.15f, fPos.z);
            emitter.transform.position = new Vector3(ePos.x, ePos.y, ePos.z);
            shadow.transform.position = new Vector3(pPos.x, sPos.y, sPos.z);
        }
    }
}
