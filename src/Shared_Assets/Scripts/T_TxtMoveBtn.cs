/*
 * Each frame, fills the label of one of four move buttons, picking the slot from the parent's name
 * and finding the text meshes by global name.
 */
using UnityEngine;

public class T_TxtMoveBtn : MonoBehaviour {
	private TextMesh 	txt;
	private TextMesh 	txt1;
	private TextMesh 	txt2;

	void Start() {
	}

	void Update() {
		TitleMove();
	}

	void TitleMove() {
		string n = "Move_Txt1";
		int i = 0;
		
		// Digits are checked in order, so a name containing both 1 and 3 gets slot 0, and a name
		// with no digit also keeps slot 0.
		if (transform.parent.name.Contains("1")) {
			n = "Move_Txt1";
			i = 0;
		} else if (transform.parent.name.Contains("2")) {
			n = "Move_Txt2";
			i = 1;
		} else if (transform.parent.name.Contains("3")) {
			n = "Move_Txt3";
			i = 2;
		} else if (transform.parent.name.Contains("4")) {
			n = "Move_Txt4";
			i = 3;
		}
			
		txt = GameObject.Find(n).GetComponent<TextMesh>();
		txt1 = GameObject.Find(n+"_1").GetComponent<TextMesh>();
		txt2 = GameObject.Find(n+"_2").GetComponent<TextMesh>();

		// The font size is the first two characters minus a leading zero, so 08 gives 8 and 12
		// gives 12.
		string str = Globals.p1MoveTextSize[i].Substring(0,2);
        if(str.StartsWith("0"))
        	str = str.Substring(1, 1);

		txt.fontSize = Globals.ToInt(str);
		txt.text = Globals.p1PrintedMove[i];

		// Labels containing SS000_ are blanked and replaced by a two-line name from the text
		// table, shown at the same size.
		if (txt.text.Contains("SS000_")) {
			txt.text = string.Empty;
			txt1.text = Globals.GetText("<> MoveName_"+Globals.p1MoveName[i]+"_1");
			txt2.text = Globals.GetText("<> MoveName_"+Globals.p1MoveName[i]+"_2");
			txt1.fontSize = Globals.ToInt(str);
			txt2.fontSize = Globals.ToInt(str);
		} else {
			txt1.text = string.Empty;
			txt2.text = string.Empty;
		}
	}
	
	void FindTextChild() {
		
	}
}
