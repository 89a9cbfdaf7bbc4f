/*
 * While staying in the DoorCenterBox trigger, sets Globals.panic true unless killPirates is set,
 * or clears it when antiEvent is true.
 */
using UnityEngine;

public class RPS_EventCauser : MonoBehaviour {
	
	private bool antiEvent;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}

	void OnTriggerStay(Collider other)
	{
		if(other.name.Equals("DoorCenterBox"))
		{
			if(antiEvent)
			{
				Globals.panic = false;
			}else{
				if(!Globals.killPirates)
				{
					Globals.panic = true;
				}
			}
		}
		
	}
	
	void OnTriggerExit(Collider other)
	{
	}
}
