/*
 * Flashes a TextMesh between two RGB colors, or holds one color when steady is set. Start loads
 * the first color and calls DoColorSwap. When steady is false it starts WaitTime, which flips
 * isLitColor, applies the matching color and calls DoColorSwap again, so the cycle repeats every
 * speed seconds until steady becomes true.
 */
using UnityEngine;
using System.Collections;

public class T_FlashText : MonoBehaviour {
	private TextMesh txt;
	
	public bool steady;
	public float speed = .5f;
	
	public byte r1 = 255;
	public byte g1 = 255;
	public byte b1 = 255;
	public byte r2 = 255;
	public byte g2 = 255;
	public byte b2 = 255;
	private byte r;
	private byte g;
	private byte b;

	private bool isLitColor;
	
	void Start() {
		txt = GetComponent<TextMesh>();
		
		isLitColor = false;
		
		r = r1;
		g = g1;
		b = b1;
		
		// ColorT is not called here, so the text keeps its existing color until the first wait
		// ends, and the first flip then shows the second color.
		DoColorSwap();
	}
	
	void Update() {
	}

	void DoColorSwap() {
		if(!steady) {
			Wait(speed, "Color");
		} else {
			ChangeColorT(r2, g2, b2); //steady color
			ColorT();
		}
	}

	void ChangeColorT(byte rd, byte gn, byte bu) {
		r = rd;
		g = gn;
		b = bu;
	}

	void ColorT() {
		txt.color = new Color32(r, g, b, 255);
	}
	
	void ColorSwap() {
		if (isLitColor) {
			ChangeColorT(r2, g2, b2);
		} else {
			ChangeColorT(r1, g1, b1);
		}
	}
	
	/// <summary>
	/// Applies the color at once and also makes it the second flash color, so a running flash then
	/// alternates between the first color and this one.
	/// </summary>
	void SetColor(byte r0, byte g0, byte b0) {
		txt.color = new Color32(r0, g0, b0, 255); //default color
		
		SetFlashColor(r0, g0, b0);
	}

	void SetFlashColor(byte r0, byte g0, byte b0) {
		r2 = r0;
		g2 = g0;
		b2 = b0;
	}
	
	/// <summary>
	/// Names match exactly and case-sensitively, and an unlisted name changes nothing.
	/// </summary>
	void SetTextColor(string clr) {
		if (clr.Equals("Red")) {
			SetColor(255, 36, 36);
		} else if (clr.Equals("Orange")) {
			SetColor(250, 150, 32);
		} else if (clr.Equals("Yellow")) {
			SetColor(255, 240, 100);
		} else if (clr.Equals("SkyBlue")) {
			SetColor(36, 196, 255);
		} else if (clr.Equals("DarkBlue")) {
			SetColor(50, 88, 250);
		} else if (clr.Equals("Purple")) {
			SetColor(114, 68, 246);
		} else if (clr.Equals("MoveFail")) {
			SetColor(116, 126, 206);
		} else if (clr.Equals("MoveWeak")) {
			SetColor(255, 94, 118);
		} else if (clr.Equals("MoveSuper")) {
			SetColor(84, 255, 170);
		} else if (clr.Equals("MoveCrit")) {
			SetColor(255, 216, 88);
		} else if (clr.Equals("MoveMiss")) {
			SetColor(184, 184, 184);
		}
	}

	private void Wait(float sec, string str) {
		StartCoroutine(WaitTime(sec, str));
	}
	
	IEnumerator WaitTime(float sec, string str) {
		yield return new WaitForSeconds(sec);
		
		if (str == "Color") {
			isLitColor = !isLitColor;
			ColorSwap();
			ColorT();
			DoColorSwap();
		}
	}
}
