/*
 * Redraws the player's current and maximum GP for the selected move every frame. Objects whose
 * name contains BoxV spread the values over several child text meshes. Other objects show a single
 * line, which reads Moveset outside the Battle scene. The color follows the remaining GP ratio and
 * is forced to white outside Battle.
 */
using UnityEngine;

public class T_TxtGP : MonoBehaviour {
	private bool 		vertical;
	
	private string 		txt;
	private string 		txtCur;
	private string 		txtMax;

	private TextMesh	txtGP;
	
	private byte r;
	private byte g;
	private byte b;
	
	void Start() {
		txtGP = transform.FindChild("GP_Txt1").GetComponent<TextMesh>();
		if (name.Contains("BoxV")) {
			vertical = true;
		} else {
			vertical = false;
		}
		
		r = 255;
		g = 255;
		b = 255;

		HorizontalGP();
	}
	
	void Update() {
		if (vertical) {
			VerticalGP();
		} else {
			HorizontalGP();
		}

		ColorSwap();
		ColorGP();
	}

	void ChangeColorGP(byte rd, byte gn, byte bu) {
		r = rd;
		g = gn;
		b = bu;
	}
	
	void ColorGP() {
		txtGP.color = new Color32(r, g, b, 255);
		if (vertical) {
			transform.FindChild("GP_Txt2").GetComponent<TextMesh>().color = new Color32(r, g, b, 255);
			transform.FindChild("GP_TxtU").GetComponent<TextMesh>().color = new Color32(r, g, b, 255);
			transform.FindChild("GP_Txt3").GetComponent<TextMesh>().color = new Color32(r, g, b, 255);
		}
	}
	
	void ColorSwap() {
		// The cast makes this a float division: 3 of 20 gives 0.15 and falls in the first band, 7
		// of 20 gives 0.35 and falls in the second, and anything above 0.4 stays white.
		float gp = Globals.p1GPcur[Globals.p1PartyNum, Globals.p1SelectedMove] / (float) Globals.p1GPmax;
		
		if (gp <= .2f) {
			ChangeColorGP(255, 68, 68);
		} else if (gp <= .4f) {
			ChangeColorGP(255, 190, 70);
		} else {
			ChangeColorGP(255, 255, 255);
		}

		if (!Globals.cScene.Equals("Battle")) {
			ChangeColorGP(255, 255, 255); // overrides
		}
	}
	
	void HorizontalGP() {
		// The {0:00} format pads to at least two digits, so 5 prints as 05 and 123 as 123.
		txtCur = string.Format("{0:00}", Globals.p1GPcur[Globals.p1PartyNum, Globals.p1SelectedMove]);
		txtMax = string.Format("{0:00}", Globals.p1GPmax);

		txt = "GP: " + txtCur + "/" + txtMax;
		
		if (!Globals.cScene.Equals("Battle")) {
			txtGP.text = "Moveset";
		} else {
			txtGP.text = txt;
		}
	}
	
	void VerticalGP() {
		txtCur = string.Format("{0:00}", Globals.p1GPcur[Globals.p1PartyNum, Globals.p1SelectedMove]);
		txtMax = string.Format("{0:00}", Globals.p1GPmax);
		
		transform.FindChild("GP_Txt2").GetComponent<TextMesh>().text = txtCur;
		transform.FindChild("GP_Txt3").GetComponent<TextMesh>().text = txtMax;
		
		txtGP.text = "GP:";
	}
	
	void LocalizeGP() {
	}
}
