/*
 * Component with empty Start and Update methods; it does nothing.
 */
using UnityEngine;

public class M_IdleSpriteAni : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
