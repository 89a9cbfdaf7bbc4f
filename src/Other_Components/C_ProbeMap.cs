/*
 * Acts as a trigger probe for a map tile. An NPC probe reports to its parent whether an NPC node
 * or block marker or an obstacle was touched. A player probe tells ReadMe to talkable, readable or
 * item objects and shows the matching action icon through 0MasterMind. Every probe records whether
 * the tile is occupied, along with the touching object's name and tag. That state is pushed up the
 * parent chain every frame.
 */
using UnityEngine;

public class C_ProbeMap : MonoBehaviour {
    public bool isOccupied;
    public bool npcWalkable;
    public bool npcProbe;
    public bool p1Probe;
    public string objectName;
    public string objectTag;
    public Vector3 pos;

    void Start () {
        isOccupied = false;
        // A single space stands for "no object"; every reset uses the same marker.
        objectName = " ";
        objectTag = " ";
        pos = transform.position;
        npcWalkable = false;
    }

    void Update () {
        pos = transform.position;
        SyncWithTile();
    }

    void OnTriggerEnter(Collider other){
        if(npcProbe){
          // Only NPC probes report to the parent's NPCBlockCheck. A node or block marker passes
          // its name and marks the tile walkable. Walls, solids, NPCs, 2_Player or items pass "No
          // Block Detected" instead.
          if(other.name.Contains("_NPCNode") || other.name.Contains("_NPCBlock")){
            transform.parent.SendMessage("NPCBlockCheck", other.name);
            npcWalkable = true;
          } else if(other.tag.Equals("Wall") || other.tag.Equals("Solid") || other.tag.Equals("NPC") || other.name.Contains("2_Player") || other.name.Contains("Item")){
            transform.parent.SendMessage("NPCBlockCheck", "No Block Detected");
            npcWalkable = false;
            if(transform.parent.name.Contains("01_")){ print ("No Block Detected (Probe Map)"); }
          }
        }
    }

    void OnTriggerStay(Collider other){
        objectName = other.name;
        objectTag = other.tag;

        if(p1Probe){
          if(other.name.Contains("_NPCman") || other.name.Contains("_NPCpony")){
            other.SendMessage("ReadMe");
            GameObject.Find("0MasterMind").SendMessage("ActionIcon", "Talk");
            Globals.actPromptOn = true;
          } else if(other.name.Contains("Read")){
            other.SendMessage("ReadMe");
            GameObject.Find("0MasterMind").SendMessage("ActionIcon", "Read");
            Globals.actPromptOn = true;
          } else if(other.name.Contains("Item") && !other.name.Contains("HiddenItem")){
            other.SendMessage("ReadMe");
            GameObject.Find("0MasterMind").SendMessage("ActionIcon", "Item");
            Globals.actPromptOn = true;
          } else if(other.name.Contains("HiddenItem")){
            other.SendMessage("ReadMe");
            GameObject.Find("0MasterMind").SendMessage("ActionIcon", "Hidden");
            Globals.actPromptOn = true;
          } else if(other.tag.Equals("Wall")){
              GameObject.Find("0MasterMind").SendMessage("ActionIcon", "0");
          }
        }

        // Occupancy follows the last collider processed; untagged colliders leave the flag, name
        // and tag as they are.
        if(other.tag.Equals("Wall") || other.tag.Equals("Solid") || other.tag.Equals("NPC") || other.name.Contains("2_Player") || other.name.Contains("Item")){
            isOccupied = true;
        } else if(!other.tag.Equals("Untagged")){
            isOccupied = false;
            objectName = " ";
            objectTag = " ";
        }
    }

    void OnTriggerExit(Collider other){
        // Exit clears state only when the leaving collider's tag matches the recorded tag, so
        // another object leaving does not free the tile.
        if(other.tag.Equals(objectTag)){
            isOccupied = false;
            objectName = " ";
            objectTag = " ";
        }
        if(p1Probe){
            Globals.actPromptOn = false;
            GameObject.Find("0MasterMind").SendMessage("ActionIcon", "0");
        }
    }

    void ResetOcc(){
        isOccupied = false;
        objectName = " ";
        objectTag = " ";
        if(p1Probe){
            Globals.actPromptOn = false;
            GameObject.Find("0MasterMind").SendMessage("ActionIcon", "0");
        }
    }

    void SyncWithTile(){
        // Every frame the flag, name and tag are sent up the parent chain to whatever handles the
        // CheckProbe messages.
        SyncOccupied();
        SyncName();
        SyncTag();
    }
    void SyncOccupied(){
        SendMessageUpwards("CheckProbeOccupied",isOccupied);
    }
    void SyncName(){
        SendMessageUpwards("CheckProbeName",objectName);
    }
    void SyncTag(){
        SendMessageUpwards("CheckProbeTag",objectTag);
    }
}
