/*
 * Picks an outline animation for an HP bar's border each frame from the clipped width of the
 * parent bar sprite, so the outline color follows how full the bar is. Borders not named HPBorder
 * keep type "0" and play the blank "0" animation.
 */
using UnityEngine;

public class M_FillBorder : MonoBehaviour {
	
	private tk2dSpriteAnimator ani;
	
	void Start () {
		ani = GetComponent<tk2dSpriteAnimator>();
	}
	
	void Update () {
		DrawBorder();
	}
	
	private void DrawBorder() {
		float fillVar = 0;
		string fillType = "0";
		if (name.Equals("HPBorder")) {
			fillVar = transform.parent.GetComponent<tk2dClippedSprite>().ClipRect.width;
			if (transform.parent.parent.name.Contains("PlayerBox"))
				fillType = "HP_Player";
			else if (transform.parent.parent.name.Contains("EnemyBox"))
				fillType = "HP_Enemy";
			else
				fillType = "HP_Player";
		}
		ColorOutline(fillType,fillVar);
	}
	
	private void ColorOutline(string c, float fv) {
		string colorAni = string.Empty;
		// Widths above 0.8 also map to blank, so an outline shows only at 0.8 or below. Example:
		// 0.25 under a PlayerBox gives HPBar_Y_Player_ plus the orientation letter.
		if (c.Equals("0") || fv > 0.8f ) { colorAni = "0"; }
		else if (c.Contains("HP_")) {
			colorAni = "HPBar_";
			if (fv <= 0.1f) { colorAni += "R_"; }
			else if (fv <= 0.3f) { colorAni += "Y_"; }
			else if (fv <= 0.8f) { colorAni += "G2_"; }
			
			if (c.Contains("_Player")) { colorAni += "Player_"; }
			else if (c.Contains("_Enemy")) { colorAni += "Enemy_"; }
		}
		//place orientation appendage (shifts animation upward)
		if (!colorAni.Equals("0")) {
			if (Globals.landscape) { colorAni += "L"; }
			else { colorAni += "P"; }
		}
		ani.Play(colorAni);
	}
}
