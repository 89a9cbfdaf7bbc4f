/*
 * Each frame this builds a key from player one's selected move, passes it to Globals.GetText and
 * writes the result to the object named TxtMoveInfo.
 */
using UnityEngine;

public class T_TxtMoveInfo : MonoBehaviour {
	private string description;

	void Start() {
		description = string.Empty;
	}

	void Update() {
		DisplayDescription();
	}
	
	void DisplayDescription() {
		description = "<> MoveInfo_"+Globals.p1MoveName[Globals.p1SelectedMove];
		description = Globals.GetText(description);
		GameObject.Find("TxtMoveInfo").GetComponent<tk2dTextMesh>().text = description;
	}

}
