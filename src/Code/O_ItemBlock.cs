using UnityEngine;

public class O_ItemBlock : MonoBehaviour {
    public bool copyReady;
    public string itemType;
    public string itemName;
    public bool hidden;
    public bool locked;
    public bool lightUp;
    private tk2dSpriteAnimator ani;
    private int itemID;
    private string readID = "Item_1";

    // When spawned on the scene...
    void Start () {
        itemID = Globals.ToInt(name.Substring(5, name.Length - 5));

        if (Saves.GetPickups(itemID) > 0) { Destroy(gameObject); }

        ani = GetComponent<tk2dSpriteAnimator>();

        // Why...?
        if (!copyReady)
        {
            Destroy(gameObject);
        }
        
        // Different animation colors depending on item's type.
        if (itemType.Equals("Norm")) { ani.Play("ItemCap_Grn"); }
        else if(itemType.Equals("Battle")) { ani.Play("ItemCap_Red"); }
        else if (itemType.Equals("Heal")) { ani.Play("ItemCap_Pnk"); }
        else if (itemType.Equals("Gem")) { ani.Play("ItemCap_Ylw"); }
        else if (itemType.Equals("Move")) { ani.Play("ItemCap_Blu"); }

	
	}
	
    // Update is called once per frame
	void Update () {
	
	}

    // If "pickup" is called by the playerPickupScript, this prefab will destroy itself.
    void Pickup()
    {
        Saves.SetPickup(itemID, true);
        Destroy(gameObject);
    }
    // Use when in reach of a readable sign (Hoof + trigger behind an NPC)
    void ReadMe()
    {
        if (copyReady)
        {
            Globals.textboxID = readID;
        }

        // Use this id for later places
        Globals.curWorldObj = name;
       
        // This node is for interactions, so the player gets a freebie turn.
        Globals.battleReady = false;
    }
}
