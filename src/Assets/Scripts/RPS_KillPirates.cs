/*
 * Destroys its own GameObject on the first frame Globals.killPirates is true.
 */
using UnityEngine;

public class RPS_KillPirates : MonoBehaviour {
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
		if(Globals.killPirates)
		{
			Destroy(gameObject);
		}
		
	}
}
