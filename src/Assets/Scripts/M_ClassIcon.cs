/*
 * Each frame, plays the icon or description clip that matches this object's name, built from
 * player one's primary or secondary move class. "Normal" maps to its own clip names.
 */
using UnityEngine;

public class M_ClassIcon : MonoBehaviour {

	private tk2dSpriteAnimator ani;
	
	void Start () {
		ani = GetComponent<tk2dSpriteAnimator>();
	}
	
	void Update () {
		if (name.Equals("ICO_Move1")) {
			if (Globals.p1MovePclass.Equals("Normal")) { ani.Play("Ico_1Neu"); }
			else { ani.Play("Ico_" + Globals.p1MovePclass); }
		}
		else if (name.Equals("ICO_Move2")) {
			if (Globals.p1MoveSclass.Equals("Normal")) { ani.Play("Ico_1Neu"); }
			else { ani.Play("Ico_" + Globals.p1MoveSclass); }
		}
		else if (name.Equals("Move_Description")) {
			if (Globals.p1MovePclass.Equals("Normal")) { ani.Play("Description_Normal"); }
			else { ani.Play("Description_" + Globals.p1MovePclass); }
		}
	}
}
