/*
 * Trigger block tied to an NPC by the first two characters of its name. An edge block sends "No
 * Block Detected" to its parent's NPCBlockCheck when a collider whose name contains that id plus
 * "_NPCman" enters. Blocks with "Node" in their name return before the edge check.
 */
using UnityEngine;

public class O_NPCBlock : MonoBehaviour {
    public bool copyReady;
    public bool vision;
    public bool isEdge;
    public bool active;
    private string npcID = "";
    private bool isNode;

	// Use this for initialization
	void Start () {
        // npcID stays empty without copyReady, but the edge check below also requires copyReady.
        if(copyReady) { npcID = name.Substring(0, 2); }
        if(name.Contains("Node")) { isNode = true; }
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter(Collider other)
    {
        if(active && copyReady && vision && !isNode && other.name.Equals("DoorCenterBox")) {
        }

        if (name.Contains("Node"))
        {
            isNode = true;
            return;
        }

        // Edge Detect block.
        if (isEdge && copyReady && !isNode)
        {
            // Example: a block named "A3_Edge" gets npcID "A3" and reacts to a collider named
            // "A3_NPCman".
            if(other.name.Contains(npcID + "_NPCman")) {
                transform.parent.SendMessage("NPCBlockCheck", "No Block Detected");
            }
            // Printed for every collider that enters an edge block, whether or not the name
            // matched.
            print("No Block Detected (NPC Block) - " + name);
        }
    }
    void OnTriggerStay(Collider other)
    {
    }

}
