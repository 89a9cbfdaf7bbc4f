/*
 * Drives a fill bar each frame. It computes a 0 to 1 fraction from global HP or experience values,
 * chosen by the object's name and its parent's name. It writes that fraction into the clipped
 * sprite's rectangle width, then plays a color animation picked from the same fraction. For player
 * and enemy HP bars it also sets the global low-HP flags at 0.3 or less. The two public flags
 * override the global landscape setting for the orientation suffix.
 */
using UnityEngine;

public class M_FillMeter : MonoBehaviour {
	
	private tk2dSpriteAnimator ani;
	public bool forcePortrait;
	public bool forceLandscape;
	
	void Start () {
		ani = GetComponent<tk2dSpriteAnimator>();
	}
	
	void Update () {
		DrawFill();
	}
	
	private void DrawFill() {
		float fillVar = 0;
		string fillType = "0";
		if (name.Equals("HPBar")) {
			if (transform.parent.name.Contains("PlayerBox")) {
				// Reads the active party member's HP; e.g. 30 current of 100 max gives 0.3, which
				// is at the threshold, so p1MAL is set.
				fillVar = (float)Globals.p1HPcur[Globals.p1PartyNum]/Globals.p1HPmax;
				fillType = "HP_Player";
				if (fillVar <= 0.3f) { Globals.p1MAL = true; }
				else { Globals.p1MAL = false; }
			}
			else if (transform.parent.name.Contains("EnemyBox")) {
				fillVar = (float)Globals.p2HPcur[Globals.p2PartyNum]/Globals.p2HPmax;
				fillType = "HP_Enemy";
				if (fillVar <= 0.3f) { Globals.p2MAL = true; }
				else { Globals.p2MAL = false; }
			} else if (transform.parent.name.Contains("PonyPartyBox_")) {
				fillVar = 1;
				fillType = "HP_Enemy";
				if (fillVar <= 0.3f) { Globals.p1MAL = true; }
				else { Globals.p1MAL = false; }
			} else {
				//is a 'loose' hp bar
				fillVar = (float)Globals.p1HPcur[Globals.p1PartyNum]/Globals.p1HPmax;
				fillType = "HP_Player";
			}
		} else if (name.Equals("EXPBar")) {
			fillVar = (float)Globals.cExp/Globals.mExp;
			fillType = "EXP_Battle";
		} else if (name.Equals("PartyExpFill")) {
			fillVar = (float)Globals.cExp/Globals.mExp;
			fillType = "EXP_Party";
		}
		Rect dRect = GetComponent<tk2dClippedSprite>().ClipRect;
		// Rect is a struct, so the edited copy must be assigned back to ClipRect for the new width
		// to take effect.
		dRect.width = fillVar;
		GetComponent<tk2dClippedSprite>().ClipRect = dRect;
		ColorFill(fillType,dRect.width);
	}
	
	private void ColorFill(string c, float fv) {
		string colorAni = string.Empty;
		// Type "0", like EXP_Party, leaves the name empty, so only the orientation letter is
		// played.
		if (c.Equals("0")) {}
		else if (c.Contains("HP_")) {
			colorAni = "HP_";
			if (fv <= 0.1f) { colorAni += "R_"; }
			else if (fv <= 0.3f) { colorAni += "Y_"; }
			else if (fv <= 0.8f) { colorAni += "G2_"; }
			else { colorAni += "G_"; }
			
			if (c.Contains("_Player")) { colorAni += "Player_"; }
			else if (c.Contains("_Enemy")) { colorAni += "Enemy_"; }
		} else if (c.Contains("EXP_Battle")) {
			colorAni = "EXP_";
			// Below 0.8 the battle EXP name is just "EXP_" plus orientation; e.g. 0.96 gives
			// EXP_Almost_ with L or P.
			if (fv >= 0.95f) { colorAni += "Almost_"; }
			else if (fv >= 0.8f) { colorAni += "High_"; }
		} else if (c.Contains("EXP_Party")) {
			
		}
		//place orientation appendage (shifts animation upward)
		if (forcePortrait) { colorAni += "P"; }
		else if (forceLandscape) { colorAni += "L"; }
		else if (Globals.landscape) { colorAni += "L"; }
		else { colorAni += "P"; }
		ani.Play(colorAni);
	}
}
