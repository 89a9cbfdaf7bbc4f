/*
 * Colors a class icon each frame by how player one's current move classes match against this
 * icon's class, using factors from the "ClassMatch" CSV table. The primary and secondary move
 * classes each look up a factor by row and column, and their product picks the icon animation. A
 * neutral product of 1 shows cover sprites over the icon; any other product clears them.
 */
using UnityEngine;

public class M_ClassMatchUp : MonoBehaviour {

	private GameObject cover;
	private GameObject coverMe;
	private tk2dSpriteAnimator ani;
	private string myClass;
	private string moveClassP, moveClassS;

	void Start () {
		cover = transform.FindChild("ClassMatch_Cover").gameObject;
		coverMe = transform.FindChild("ClassMatch_CoverMe").gameObject;//<--layered over my current class icon as well
		ani = GetComponent<tk2dSpriteAnimator>();
		moveClassP = Globals.p1MovePclass;
		moveClassS = Globals.p1MoveSclass;
		myClass = name.Substring(10);
	}

	void Update () {
		Start();
		MatchUpAni();
	}

	private void MatchUpAni() {
		moveClassP = Globals.p1MovePclass;
		moveClassS = Globals.p1MoveSclass;
		myClass = name.Substring(11);
		string color = "B";
		string rowP = "A. " + moveClassP;
		string rowS = "A. " + moveClassS;
		string col = "D. " + myClass;//cols are caps every first letter.
		string factorP, factorS;
		float fullFactor = 1;

		// The ClassMatch table has to be made current here, before the GetByRowCol lookups below
		// read from it.
		Globals.SetCSV(Globals.GetCSV("ClassMatch"));

		// A Normal class adds no factor, so that slot leaves fullFactor unchanged.
		if (!rowP.Contains("Normal")) {
			factorP = CSVReader.GetByRowCol(rowP,col);
			fullFactor = Globals.ToFloat(factorP);
		}
		if (!rowS.Contains("Normal")) {
			factorS = CSVReader.GetByRowCol(rowS,col);
			fullFactor *= Globals.ToFloat(factorS);
		}

		// Example: factors 2 and 0.5 multiply to 1, so the icon stays "B" with covers shown; 2 and
		// 2 give 4, which is green; a factor of 0 anywhere gives blue.
		if (fullFactor >= 2) { color = "Grn"; }
		else if (fullFactor == 0) { color = "Blu"; }
		else if (fullFactor <= 0.5f) { color = "Red"; }
		else { color = "B"; }

		if (fullFactor != 1) { HideCover(); }
		else { ShowCover(); }

		ani.Play("Ico_2"+color);
	}
	
	private void HideCover() {
		cover.GetComponent<tk2dSpriteAnimator>().Play("0");
		ani.Play("0");
		coverMe.GetComponent<tk2dSpriteAnimator>().Play("0");
		ani.Play("0");
	}
	private void ShowCover() {
		cover.GetComponent<tk2dSpriteAnimator>().Play("Ico_2Cover");
		coverMe.GetComponent<tk2dSpriteAnimator>().Play("Ico_2Cover");
	}
}
