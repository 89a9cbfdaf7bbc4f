/*
 * Each frame this shows player one's or player two's level, chosen by whether the parent's name
 * contains Player.
 */
using UnityEngine;

public class T_TxtBattleLv : MonoBehaviour {
	void Start() {
		
	}
	
	void Update() {
		WriteText();
	}
	
	void WriteText() {
		string str = string.Empty;

		if (transform.parent.name.Contains("Player")) {
			str = string.Empty + Globals.p1Lv;
		} else {
			str = string.Empty + Globals.p2Lv;
		}
		
		TextEquals(str);
	}
	
	private void TextEquals(string txt) {
		GetComponent<TextMesh>().text = txt;

		// Only the text 100 gets font size 36, and every other level uses 42.
		if (txt.Equals("100")) {
			GetComponent<TextMesh>().fontSize = 36;
		} else {
			GetComponent<TextMesh>().fontSize = 42;
		}
	}
}
