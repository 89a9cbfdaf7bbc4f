/*
 * Each frame, shows or hides player one's next or previous party button and plays the front
 * animation of the pony it points to. Start finds the button child and its icon animator from this
 * object's name. BtnCheck works over party slots 0 to 2 and can skip past one knocked-out pony.
 */
using UnityEngine;

public class M_BtnNextMove : MonoBehaviour {

	private tk2dSpriteAnimator ani;
	private GameObject btn;
	public bool statsScreen;

	void Start () {
		// Any name without "Next" uses the PrevMoves child.
		if (name.Contains("Next")) {
			btn = transform.FindChild("NextMoves").gameObject;
			ani = transform.FindChild("NextMoves").transform.FindChild("PonyIcon_Moves").GetComponent<tk2dSpriteAnimator>();
		} else {
			btn = transform.FindChild("PrevMoves").gameObject;
			ani = transform.FindChild("PrevMoves").transform.FindChild("PonyIcon_Moves").GetComponent<tk2dSpriteAnimator>();
		}
	}

	void Update () {
		BtnCheck();
	}
	
	private void BtnCheck() {
		//hide at edges AND if there is no unKO'd pony
		if ((name.Contains("Next") && (Globals.p1PartyNum+1)>2) || (name.Contains("Prev") && (Globals.p1PartyNum-1)<0)) {
			//hide
			Globals.HideObject(btn);
		} else { //is between, or has next unKO
			Globals.ShowObject(btn);
			//unhide, check for unKO next pony
			int i = Globals.p1PartyNum;
			if (name.Contains("Next")) {
				i = Globals.p1PartyNum+1;
				if (Globals.p1KOs[i]) {
					// From slot 0, if slot 1 is knocked out and slot 2 is not, the target becomes
					// slot 2. Two knocked-out slots in a row hide the button.
					if ((i+1)<=2 && !Globals.p1KOs[i+1]) {
						i = (Globals.p1PartyNum+2);
					} else {
						Globals.HideObject(btn);
					}
				}
			} else if (name.Contains("Prev")) {
				i = Globals.p1PartyNum-1;
				if (Globals.p1KOs[i]) {
					if ((i-1)>=0 && !Globals.p1KOs[(i-1)]) {
						i = (Globals.p1PartyNum-2);
					} else {
						Globals.HideObject(btn);
					}
				}
			}
			// The animation plays only while GameObject.Find can locate an object with this name.
			if (GameObject.Find(name)) {
				ani.Play(Globals.ponyPartyP1[i] + "_Front");
			}
		}
	}
}
