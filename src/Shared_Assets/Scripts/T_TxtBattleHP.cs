/*
 * Each frame this shows player one's current/max HP and sets its colour from the width of the
 * sibling HPBar clip rectangle.
 */
using UnityEngine;

public class T_TxtBattleHP : MonoBehaviour {
	private tk2dClippedSprite 	hpBar;

	private byte r;
	private byte g;
	private byte b;

	private float waitTime;
	private float lastTime;
	
	void Start() {
		hpBar = transform.parent.FindChild("HPBar").GetComponent<tk2dClippedSprite>();
		
		r = 255;
		g = 255;
		b = 255;
		
		waitTime = .4f;
		lastTime = 0f;
	}
	
	void Update() {
		WriteText();
		ColorTimer();
		ColorHP();
	}
	
	void WriteText() {
		string str = string.Empty + Globals.p1HPcur[Globals.p1PartyNum] + "/" + Globals.p1HPmax;
		TextEquals(str);
	}
	
	private void TextEquals(string txt) {
		GetComponent<TextMesh>().text = txt;
	}
	
	void ChangeColor(byte rd, byte gn, byte bu) {
		r = rd;
		g = gn;
		b = bu;
	}
	
	void ColorHP() {
		GetComponent<TextMesh>().color = new Color32(r, g, b, 255);
	}
	
	/// <summary>
	/// At zero width the text stays red. Otherwise, every waitTime seconds a non-white colour
	/// returns to white, and white turns red (width ≤ 0.1, 0.2 s) or orange (width ≤ 0.3, 0.4 s),
	/// so the text blinks.
	/// </summary>
	void ColorTimer() {
		float hp = hpBar.ClipRect.width;
		
		if (hp <= 0f) {
			ChangeColor(255, 68, 68);
		} else if (Time.time-lastTime > waitTime) {
			lastTime = Time.time;
			if (r == 255 && g == 255 && b == 255) {
				if (hp <= .1f) {
					ChangeColor(255, 68, 68);
					waitTime = .2f;
				} else if (hp <= .3f) {
					ChangeColor(255, 190, 70);
					waitTime = .4f;
				}
			} else {
				ChangeColor(255, 255, 255);
			}
		}
	}
}
