/*
 * Turns the object about z by speed degrees each fixed step. The sign of spinVal, set at Start or
 * by SpinLeft/SpinRight, picks the direction.
 */
using UnityEngine;

public class E_Rotate2D : MonoBehaviour {

	public float speed=6;
	public bool spinRight=true;
	int spinVal=-1;

	// Use this for initialization
	void Start () {
		if(!spinRight) { spinVal=1; }
	}
	
	void FixedUpdate () {
		transform.Rotate(0, 0, (speed*spinVal));
	}
	
	void SpinLeft() {
		spinRight=false;
		spinVal=1;
	}
	void SpinRight() {
		spinRight=true;
		spinVal=-1;
	}
}
