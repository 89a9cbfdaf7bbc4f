/*
 * Behaviour whose Start and Update callbacks are empty, so it does nothing.
 */
using UnityEngine;

public class RPS_EnemyCon : MonoBehaviour {
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
	}
}
