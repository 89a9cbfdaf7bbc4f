/*
 * Shows a party panel for player one or two, chosen by p1, that slides onscreen, waits, and slides
 * back off. RefreshParty sets three gem sprites from the KO flags, marks the active slot, and sets
 * two class icons from the active member's classes. Show refreshes and targets the onscreen point.
 * Update moves toward the target, and on arrival onscreen it starts a 3.5-second coroutine that
 * calls Hide unless a later Show set recalled.
 */
using UnityEngine;
using System.Collections;

public class M_PartyCount : MonoBehaviour {

	private tk2dSpriteAnimator aniGem1, aniGem2, aniGem3, aniClass1, aniClass2;
	private Vector3 onScreen, offScreen, targetPos;
	private bool moving, recalled;

	public bool p1;

	void Start() {
		aniGem1 = transform.FindChild("PartyGem0").GetComponent<tk2dSpriteAnimator>();
		aniGem2 = transform.FindChild("PartyGem1").GetComponent<tk2dSpriteAnimator>();
		aniGem3 = transform.FindChild("PartyGem2").GetComponent<tk2dSpriteAnimator>();
		aniClass1 = transform.FindChild("PonyClassP").GetComponent<tk2dSpriteAnimator>();
		aniClass2 = transform.FindChild("PonyClassS").GetComponent<tk2dSpriteAnimator>();
		onScreen = transform.parent.FindChild("Pos_PartyCount").transform.position;
		offScreen = transform.parent.FindChild("Off_PartyCount").transform.position;
		// Starts parked offscreen with moving false, so it stays hidden until Show.
		targetPos = offScreen;
		transform.position = targetPos;

		RefreshParty();
	}

	void Update() {
		//interpolate position
		if (moving) {
			// Moves 2.5 world units per second; the equality check succeeds because MoveTowards
			// returns the target itself once it is within the step.
			transform.position = Vector3.MoveTowards(transform.position, targetPos, (Time.deltaTime * 2.5f));
			if (transform.position == targetPos) {
				moving = false;
				if (targetPos == onScreen) { Wait(3.5f,"Hide"); }
			}
		}
	}

	private void RefreshParty() {
		//update balls
		if (p1) {
			if (Globals.p1KOs[0]) { aniGem1.Play("PartyGem0"); }
			else { aniGem1.Play("PartyGem1"); }
			// The active slot's PartyGemS replaces the KO or alive sprite set just before it.
			if (Globals.p1PartyNum == 0) { aniGem1.Play("PartyGemS"); }
			if (Globals.p1KOs[1]) { aniGem2.Play("PartyGem0"); }
			else { aniGem2.Play("PartyGem1"); }
			if (Globals.p1PartyNum == 1) { aniGem2.Play("PartyGemS"); }
			if (Globals.p1KOs[2]) { aniGem3.Play("PartyGem0"); }
			else { aniGem3.Play("PartyGem1"); }
			if (Globals.p1PartyNum == 2) { aniGem3.Play("PartyGemS"); }
		} else {
			if (Globals.p2KOs[0]) { aniGem1.Play("PartyGem0"); }
			else { aniGem1.Play("PartyGem1"); }
			if (Globals.p2PartyNum == 0) { aniGem1.Play("PartyGemS"); }
			if (Globals.p2KOs[1]) { aniGem2.Play("PartyGem0"); }
			else { aniGem2.Play("PartyGem1"); }
			if (Globals.p2PartyNum == 1) { aniGem2.Play("PartyGemS"); }
			if (Globals.p2KOs[2]) { aniGem3.Play("PartyGem0"); }
			else { aniGem3.Play("PartyGem1"); }
			if (Globals.p2PartyNum == 2) { aniGem3.Play("PartyGemS"); }
		}

		//update icons
		if ((p1 && Globals.p1KOs[Globals.p1PartyNum]) || (!p1 && Globals.p2KOs[Globals.p2PartyNum])) {
			aniClass1.Play("Ico_1Neu");
			aniClass2.Play("Ico_1Neu");
		} else {
			string class1 = "Ico_", class2 = "Ico_";
			if (p1) {
				class1 += Globals.p1ClassP;
				class2 += Globals.p1ClassS;
			} else {
				class1 += Globals.p2ClassP;
				class2 += Globals.p2ClassS;
			}
			if (class1.Contains("Normal")) { class1 = "Ico_1Neu"; }
			if (class2.Contains("Normal")) { class2 = "Ico_1Neu"; }
			// An empty class leaves only the prefix "Ico_", which maps to Ico_2B.
			if (class1.Equals("Ico_")) { class1 = "Ico_2B"; }
			if (class2.Equals("Ico_")) { class2 = "Ico_2B"; }//is ghost's shadow form
			aniClass1.Play(class1);
			aniClass2.Play(class2);
		}
	}

	private void Show() {
		RefreshParty();
		// A Show while resting onscreen means a Hide wait is still pending. recalled makes that
		// one wait skip its Hide, and Update starts a fresh 3.5-second wait because the position
		// already equals the target.
		if (targetPos == onScreen && !moving) { recalled = true; } //a hide is still pending

		targetPos = onScreen;
		moving = true;
	}

	private void Hide() {
		targetPos = offScreen;
		moving = true;
	}

	private void Wait(float sec, string str) {
		StartCoroutine(WaitTime(sec,str));
	}
	
	IEnumerator WaitTime(float sec, string str) {
		yield return new WaitForSeconds(sec);
		// Only the "Hide" key does anything; any other string just ends after the delay.
		if (str.Equals("Hide")) {
			if (!recalled)
				Hide();
			else
				recalled = false;
		}
	}
}
