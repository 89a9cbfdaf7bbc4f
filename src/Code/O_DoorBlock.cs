/*
 * Turns a trigger into a map door. On Start, the door letter and the floor suffix are read from
 * the GameObject name. When a collider named DoorCenterBox enters a door that has copyReady set
 * and is not a spawn point, the door writes the next scene, door id, floor and optional facing
 * direction into Globals and spawns the "A_Trans_To_Map" transition.
 */
using UnityEngine;

public class O_DoorBlock : MonoBehaviour {
    public bool copyReady;
    public string doorScene = "";
    public bool whiteFade;
    public bool forceDirection;
    /// <summary>
    /// Used only when forceDirection is set; otherwise Globals.forceDoorDirection is cleared and
    /// this value is not sent.
    /// </summary>
    public int nextDirection = 5;
    private bool spawnPoint;
    private string doorID = "A";
    private string floor = "";

	// Use this for initialization
	void Start ()
    {
        // Makes sure "_F" is present, so the IndexOf below cannot return -1. Example: "B_Door"
        // becomes "B_Door_F1", which gives doorID "B" and floor "_F1".
        if (!name.Contains("_F")) { name += "_F1"; }

        doorID = name.Substring(0, 1);
        floor = name.Substring(name.IndexOf("_F"));

        if (name.Contains("Spawn"))
        {
            spawnPoint = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
	}

    // Change scenes when the player walks over the door.
    void OnTriggerEnter(Collider other)
    {
        // Spawn-point doors never trigger a scene change; they only mark where the player arrives.
        if (copyReady && !spawnPoint && other.name.Equals("DoorCenterBox"))
        {
            Globals.tileMapNameNext = doorScene;
            Globals.doorID = doorID;
            Globals.doorFL = floor;

            // The flag is set or cleared on every door use, so a forced direction from an earlier
            // door does not carry over.
            if (forceDirection)
            {
                Globals.forceDoorDirection = true;
                Globals.doorDirection = nextDirection;
            }
            else { Globals.forceDoorDirection = false; }

            if (whiteFade) { Globals.Spawn("A_Trans_To_Map", new Vector3(0, 0, 0), new Vector3(0, 0, 0)); }
            else { Globals.Spawn("A_Trans_To_Map", new Vector3(0, 0, 0), new Vector3(0, 0, 0)); }
        }
    }
}
