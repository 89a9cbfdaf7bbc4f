using UnityEngine;

public class O_InteractBlock : MonoBehaviour {
    public bool copyReady;
    public string readID = "";
    private string demoTxt = "";

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    // Use when in reach of a readable sign (Hoof + trigger behind an NPC)
    void ReadMe()
    {
        // The text ID is only set on ready blocks.
        if (copyReady)
        {
            Globals.textboxID = readID;
        }

        // This node is for interactions, so the player gets a freebie turn.
        Globals.battleReady = false;
    }
}
