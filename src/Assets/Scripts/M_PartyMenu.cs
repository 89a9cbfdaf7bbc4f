/*
 * Runs the party menu, where the first three ponies of a six-pony pool form the active party.
 * Start finds the scene objects by name and caches their text meshes and sprite animators, then
 * draws everything from Globals. Button handlers change Globals.ponyPoolP1 and
 * Globals.ponyPartyP1, and curPool holds the pool slot picked but not yet used. Each change ends
 * in RefreshMenu, which redraws the menu and clears that pick. PoolHighlights also runs every
 * frame, so the box highlights follow curPool straight away.
 */
using UnityEngine;
using System.Collections;

public class M_PartyMenu : MonoBehaviour {

	Audio_SFX sfx;
	GameObject swapOpt;
	TextMesh levelTxt;
	TextMesh ponyNameTxt;
	TextMesh itemTxt;
	TextMesh customizeTxt;
	tk2dSpriteAnimator classPIcon,
					   classSIcon,
					   battleItem,
					   partyGem0,
					   partyGem1,
					   partyGem2;

	/// <summary>
	/// Index i of each array matches the scene object named with suffix i+1: PonyPartyBox_1..3 and
	/// PonyPoolBox_1..6.
	/// </summary>
	tk2dSpriteAnimator[] ponyIcon = new tk2dSpriteAnimator[6],
						 ponyPartyIcon = new tk2dSpriteAnimator[3],
						 statusOrb = new tk2dSpriteAnimator[3];
	TextMesh[] numHpTxt = new TextMesh[3],
			   nicknamePartyTxt = new TextMesh[3],
			   nicknameTxt = new TextMesh[6];
	GameObject[] poolBox = new GameObject[6],
				 partyBox = new GameObject[3];
	/// <summary>
	/// Index of the picked pool slot, from 0 to 5, or -1 when nothing is picked; AlreadyInParty and
	/// SwapPoolSlots index the pool with it, so they must not run while it is -1.
	/// </summary>
	int curPool = -1;

	void Start () {
		// GameObject.Find returns null for a name that isn't in the scene, so renaming any of
		// these objects makes Start throw a NullReferenceException.
		sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
		levelTxt = GameObject.Find("Shade_PonyName").transform.FindChild("Text_Lvl").GetComponent<TextMesh>();
		ponyNameTxt = GameObject.Find("Shade_PonyName").transform.FindChild("Text_Name").GetComponent<TextMesh>();
		itemTxt = GameObject.Find("Icon_BattleItem").transform.FindChild("Bar_Item").transform.FindChild("Text").GetComponent<TextMesh>();
		customizeTxt = GameObject.Find("Btn_Customize").transform.FindChild("Text").GetComponent<TextMesh>();
		battleItem = GameObject.Find("Icon_BattleItem").GetComponent<tk2dSpriteAnimator>();
		classPIcon = GameObject.Find("PartyCount").transform.FindChild("PonyClassP").GetComponent<tk2dSpriteAnimator>();
		classSIcon = GameObject.Find("PartyCount").transform.FindChild("PonyClassS").GetComponent<tk2dSpriteAnimator>();
		partyGem0 = GameObject.Find("PartyCount").transform.FindChild("PartyGem0").GetComponent<tk2dSpriteAnimator>();
		partyGem1 = GameObject.Find("PartyCount").transform.FindChild("PartyGem1").GetComponent<tk2dSpriteAnimator>();
		partyGem2 = GameObject.Find("PartyCount").transform.FindChild("PartyGem2").GetComponent<tk2dSpriteAnimator>();

		for (int i = 0; i < 3; i++) {
			ponyPartyIcon[i] = GameObject.Find("PonyPartyBox_"+(i+1)).transform.FindChild("PonyIcon").GetComponent<tk2dSpriteAnimator>();
			statusOrb[i] = GameObject.Find("PonyPartyBox_"+(i+1)).transform.FindChild("StatusOrb").GetComponent<tk2dSpriteAnimator>();
			numHpTxt[i] = GameObject.Find("PonyPartyBox_"+(i+1)).transform.FindChild("TxtPartyHP").GetComponent<TextMesh>();
			nicknamePartyTxt[i] = GameObject.Find("PonyPartyBox_"+(i+1)).transform.FindChild("TxtPonyName").GetComponent<TextMesh>();
			partyBox[i] = GameObject.Find("PonyPartyBox_"+(i+1));
		}
		for (int i = 0; i < 6; i++) {
			ponyIcon[i] = GameObject.Find("PonyPoolBox_"+(i+1)).transform.FindChild("PonyIcon").GetComponent<tk2dSpriteAnimator>();
			nicknameTxt[i] = GameObject.Find("PonyPoolBox_"+(i+1)).transform.FindChild("TxtPonyName").GetComponent<TextMesh>();
			poolBox[i] = GameObject.Find("PonyPoolBox_"+(i+1));
		}
		transform.position = new Vector3(transform.position.x, transform.position.y, -5f);

		// Runs before the highlights because RefreshMenu resets curPool, and PoolHighlights reads
		// it.
		RefreshMenu();
		Globals.HideObject( GameObject.Find("Customize") );
		PoolHighlights();
	}
	void Update () {
		// GetKey is true on every frame the key is held, so holding Q refreshes the menu on each
		// of those frames.
		if (Input.GetKey(KeyCode.Q)) RefreshMenu();
		PoolHighlights();
	}
	void CancelOut () {
		sfx._Btn_Cancel();
		Globals.idleBtnTimerL = Time.time;
		GameObject.Find("0MasterMind").SendMessage("CancelPartyMenu");
	}

	void OpenStats() {
		// Slot 1 is the middle party slot; p1Pony is set before the message is sent, so the
		// receiver sees it.
		Globals.p1Pony = Globals.ponyPartyP1[1];
		GameObject.Find("0MasterMind").SendMessage("MenuBtn_Stats");
	
		CancelOut();
	}

	void RefreshMenu () {
		Saves.SyncAll();
		Globals.SwapPonies("p1",1);
		Globals.SetMoveBtnColors();
		ClassIcons();
		RefreshParty();
		// Every swap path ends here, so a pending pick never survives a change.
		curPool = -1;
	}

	// @ Pony Detail Buttons
	void Btn_Customize () {
		sfx._Btn_Pop();
		Globals.idleBtnTimerL = Time.time;
	}

	// @ Select & Swap
	int FindSwapPool (string s) {
		for (int i = 0; i < 6; i++) {
			if (Globals.ponyPoolP1[i].Equals(s)) return i;
		}
		return 0;
	}
	int FindSwapParty (string s) {
		for (int i = 0; i < 3; i++) {
			if (Globals.ponyPartyP1[i].Equals(s)) return i;
		}
		return 0;
	}
	bool AlreadyInParty () {
		for (int i = 0; i < 3; i++) {
			// Compares pony strings, so the check counts a pony as in the party whichever party
			// slot holds it.
			if (Globals.ponyPartyP1[i].Equals( Globals.ponyPoolP1[curPool] )) return true;
		}
		return false;
	}

	void SwapPoolSlots(int t) {
		sfx._Btn_Pop();
		Globals.idleBtnTimerL = Time.time;

		// Plain three-step exchange: with curPool 2 and t 4, entries 2 and 4 trade places, then
		// the pick is cleared.
		string tmp = Globals.ponyPoolP1[t];
		Globals.ponyPoolP1[t] = Globals.ponyPoolP1[curPool];
		Globals.ponyPoolP1[curPool] = tmp;
		curPool = -1;
		RefreshMenu();
	}

	void Btn_PoolSlotS1 () { 
		// Each pool button has three cases: pressing the picked slot again cancels the pick;
		// pressing another slot while one is picked swaps the two; otherwise this slot becomes the
		// pick. For example, pressing S3 then S5 swaps pool entries 2 and 4.
		if (curPool == 0) {
			curPool = -1;
			sfx._Btn_Cancel();
		}
		else if (curPool >= 0) { // Swap
			SwapPoolSlots(0);
		}
		else {
			curPool = 0;
			sfx._Btn_Normal();
		}
	}
	void Btn_PoolSlotS2 () { 
		if (curPool == 1) {
			curPool = -1;
			sfx._Btn_Cancel();
		}
		else if (curPool >= 0) { // Swap
			SwapPoolSlots(1);
		}
		else {
			curPool = 1;
			sfx._Btn_Normal();
		}
	}
	void Btn_PoolSlotS3 () { 
		if (curPool == 2) {
			curPool = -1;
			sfx._Btn_Cancel();
		}
		else if (curPool >= 0) { // Swap
			SwapPoolSlots(2);
		}
		else {
			curPool = 2;
			sfx._Btn_Normal();
		}
	}
	void Btn_PoolSlotS4 () { 
		if (curPool == 3) {
			curPool = -1;
			sfx._Btn_Cancel();
		}
		else if (curPool >= 0) { // Swap
			SwapPoolSlots(3);
		}
		else {
			curPool = 3;
			sfx._Btn_Normal();
		}
	}
	void Btn_PoolSlotS5 () { 
		if (curPool == 4) {
			curPool = -1;
			sfx._Btn_Cancel();
		}
		else if (curPool >= 0) { // Swap
			SwapPoolSlots(4);
		}
		else {
			curPool = 4;
			sfx._Btn_Normal();
		}
	}
	void Btn_PoolSlotS6 () { 
		if (curPool == 5) {
			curPool = -1;
			sfx._Btn_Cancel();
		}
		else if (curPool >= 0) { // Swap
			SwapPoolSlots(5);
		}
		else {
			curPool = 5;
			sfx._Btn_Normal();
		}
	}

	void Btn_SwapSlotS1 () {
		Globals.idleBtnTimerL = Time.time;
		// The && stops AlreadyInParty from running when curPool is -1, which would index the pool
		// at -1; copying a pony that is already in the party is refused with the cancel sound.
		if (curPool >= 0 && !AlreadyInParty()) {
			sfx._Btn_Pop();
			Globals.ponyPartyP1[0] = Globals.ponyPoolP1[curPool];
			RefreshMenu();
			SwapWorldSprite();
		} else {
			sfx._Btn_Cancel();
		}
		RefreshMenu();
	}
	void Btn_SwapSlotS2 () {
		Globals.idleBtnTimerL = Time.time;
		if (curPool >= 0 && !AlreadyInParty()) {
			sfx._Btn_Pop();
			Globals.ponyPartyP1[1] = Globals.ponyPoolP1[curPool];
			RefreshMenu();
			SwapWorldSprite();
		} else {
			sfx._Btn_Cancel();
		}		
		RefreshMenu();
	}
	void Btn_SwapSlotS3 () {
		Globals.idleBtnTimerL = Time.time;
		if (curPool >= 0 && !AlreadyInParty()) {
			sfx._Btn_Pop();
			Globals.ponyPartyP1[2] = Globals.ponyPoolP1[curPool];
			RefreshMenu();
			SwapWorldSprite();
		} else {
			sfx._Btn_Cancel();
		}	
		RefreshMenu();
	}

	void SwapParty_Next() {
		sfx._Btn_NextMoves();
		Globals.idleBtnTimerL = Time.time;

		string first = Globals.ponyPartyP1[0];
		string second = Globals.ponyPartyP1[1];
		string third = Globals.ponyPartyP1[2];
		// Rotates the party right: [A, B, C] becomes [C, A, B].
		Globals.ponyPartyP1[0] = third;
		Globals.ponyPartyP1[1] = first;
		Globals.ponyPartyP1[2] = second;

		SwapWorldSprite();
		RefreshMenu();
	}

	void SwapParty_Prev() {
		sfx._Btn_NextMoves();
		Globals.idleBtnTimerL = Time.time;

		string first = Globals.ponyPartyP1[0];
		string second = Globals.ponyPartyP1[1];
		string third = Globals.ponyPartyP1[2];
		// Rotates the party left: [A, B, C] becomes [B, C, A].
		Globals.ponyPartyP1[0] = second;
		Globals.ponyPartyP1[1] = third;
		Globals.ponyPartyP1[2] = first;

		SwapWorldSprite();
		RefreshMenu();
	}

	void SwapWorldSprite() {
		GameObject.Find("2_Pony").SendMessage("SwitchPonySprite");
		GameObject.Find("0MasterMind").SendMessage("HexPortraits");
	}
	


	// @ Bar Icons
	void ClassIcons () {
		// Top
		levelTxt.text = "Level "+Globals.p1Lv; 
		ponyNameTxt.text = Globals.p1FullName;
		// A class of "Normal" uses the Ico_2B clip; any other class value X plays the clip
		// "Ico_X", so every class string needs a clip of that name.
		if (Globals.p1ClassP.Equals("Normal")) classPIcon.Play("Ico_2B");
										  else classPIcon.Play("Ico_"+ Globals.p1ClassP);
		if (Globals.p1ClassS.Equals("Normal")) classSIcon.Play("Ico_2B");
										  else classSIcon.Play("Ico_"+ Globals.p1ClassS);
	}

	// @ Portrait Icons
	void PoolHighlights() {
		for (int i = 0; i < 6; i++) {
			string stateStr = "PonyPoolBox";	

			// A pool pony that is in the party gets the _S style.
			if (Globals.ponyPartyP1[0].Equals(Globals.ponyPoolP1[i]) || 
				Globals.ponyPartyP1[1].Equals(Globals.ponyPoolP1[i]) || 
				Globals.ponyPartyP1[2].Equals(Globals.ponyPoolP1[i])) stateStr = "PonyPoolBox_S";
			// Checked after the party test, so the picked slot shows _C even when that pony is
			// also in the party.
			if (i == curPool) stateStr = "PonyPoolBox_C";
				
			poolBox[i].GetComponent<tk2dSpriteAnimator>().Play(stateStr);
		}
	}


	// @ Refreshing UI
	void RefreshParty () {
		// @ Party Count
		if (Globals.p1KOs[0]) partyGem0.Play("PartyGem0");
		else partyGem0.Play("PartyGem1");

		// A true KO flag for a slot plays PartyGem0; false plays PartyGem1.
		if (Globals.p1KOs[1]) partyGem1.Play("PartyGem0");
		else partyGem1.Play("PartyGem1");

		if (Globals.p1KOs[2]) partyGem2.Play("PartyGem0");
		else partyGem2.Play("PartyGem1");

		// @ Party Slots
		for (int i = 0; i < 3; i++) {
			// Clip names are built as the pony string plus "_Front", so each pony value must match
			// an existing animation.
			ponyPartyIcon[i].Play(Globals.ponyPartyP1[i]+"_Front");
			numHpTxt[i].text = "428/428";
			nicknamePartyTxt[i].text = Globals.ponyPartyP1[i];
		}
		// @ Backup Slots
		for (int i = 0; i < 6; i++) {
			ponyIcon[i].Play(Globals.ponyPoolP1[i]+"_Front");
			nicknameTxt[i].text = Globals.ponyPoolP1[i];
		}
		PoolHighlights();
	}

	// @ Wait
	void Wait(float sec, string str) { StartCoroutine(WaitTime(sec, str)); }
	/// <summary>
	/// Runs as a coroutine, so Wait returns at once and the check on str happens only after sec
	/// seconds.
	/// </summary>
	IEnumerator WaitTime(float sec, string str) {
		yield return new WaitForSeconds(sec);
		if (str.Equals("Ability")) {
		}
	}
}
