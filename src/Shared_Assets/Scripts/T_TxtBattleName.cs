/*
 * Each frame this writes player one's name when the parent's name contains Player, otherwise
 * player two's name.
 */
using UnityEngine;

public class T_TxtBattleName : MonoBehaviour {
	void Start() {
		
	}
	
	void Update() {
		WriteText();
	}
	
	void WriteText() {
		string str = string.Empty;

		if (transform.parent.name.Contains("Player")) {
			str = Globals.p1Name;
		} else {
			str = Globals.p2Name;
		}
		
		TextEquals(str);
	}
	
	private void TextEquals(string txt) {
		GetComponent<TextMesh>().text = txt;
	}
}
