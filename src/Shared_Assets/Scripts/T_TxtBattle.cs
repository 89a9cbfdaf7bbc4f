/*
 * Drives the battle message box. Each Read method builds a keyed line, shows the box and stops the
 * arrow. Reads that need a press then start the small arrow and send Btn_ActionOn to 0MasterMind.
 * Intro reads instead advance on their own after three seconds by sending Btn_Action to
 * 0MasterMind. Btn_Action hides the box only while the small arrow is running.
 */
using UnityEngine;
using System.Collections;

public class T_TxtBattle : MonoBehaviour {
	private GameObject 					mm;

	private tk2dSpriteAnimator 			ani;
	private tk2dSpriteAnimator 			aniArw;

	private TextMesh 					txt;
	
	void Start() {
		ani = GetComponent<tk2dSpriteAnimator>();
		aniArw = transform.FindChild("Arrow").GetComponent<tk2dSpriteAnimator>();

		txt = transform.FindChild("TxtBattle").GetComponent<TextMesh>();
		mm = GameObject.Find("0MasterMind");

		Hide();
	}

	void Update() {
		// Nothing yet
	}
	
	void Hide() {
		ani.Play("0");
		aniArw.Play("0");
		txt.text = " ";
	}

	void Show() {
		ani.Play("BattleText_L");
	}

//// Send To Master Mind
	void Btn_Action() {
		if (aniArw.IsPlaying("Arrow_Small")) {
			Hide();
		}
	}
	void Btn_On() {
		aniArw.Play("Arrow_Small");
		mm.SendMessage("Btn_ActionOn");
	}
	void Btn_Off() {
		mm.SendMessage("Btn_ActionOff");
	}
	void EndTurn() {
		mm.SendMessage("SetPhase", "Idle");
	}

	private void Wait(float sec, string str) {
		StartCoroutine(WaitTime(sec, str));
	}
	
	IEnumerator WaitTime(float sec, string str) {
		yield return new WaitForSeconds(sec);

		if (str == "AutoNext") {
			mm.SendMessage("Btn_Action");
		}
	}

//// Text
	private void Read(string str) {
		// Read("PlayerLose") looks up "<> BattleText_PlayerLose ----------", and the raw entry
		// goes through GetDecodedText before it is shown.
		string p = "<> BattleText_"+str+" ----------";
		Show();
		txt.text = Globals.GetDecodedText(Globals.GetText(p));
		// Because the arrow stops after every read, Btn_Action cannot hide the box until Btn_On or
		// a select read starts Arrow_Small again.
		aniArw.Play("0");
	}	
	private void ReadIntroP1() {
		string p = "PlayerIntro";

		int i = Globals.GetRandom(1,4);
		p += "" + i;
		
		Read(p);
		Wait(3f, "AutoNext");
	}
	private void ReadIntroP2() {		
		string p = Globals.battleType+"Intro";
		
		Read(p);
		Wait(3f, "AutoNext");
	}
	private void ReadWin() {
		string p = Globals.battleType+"Win";
		
		Read(p);
		Btn_On();
	}
	private void ReadLose() {
		Read("PlayerLose");
		Btn_On();
	}
	private void ReadPay() {
		Read("PlayerPay");
		Btn_On();
	}
	private void ReadExp() {
		Read("GetExp");
		Btn_On();
	}
	private void ReadActionSelect() {
		Read("P1ActionSelect");
		aniArw.Play("Arrow_Small");
		mm.SendMessage("Btn_RunOn");
	}
	private void ReadMoveSelect() {
		Read("MoveSelect");
		aniArw.Play("Arrow_Small");
	}
	private void ReadAttackP1() {
		Read("PlayerMove");
	}
	private void ReadAttackP2() {
		string p;

		if (Globals.battleType.Equals("Trainer")) {
			p = "Trainer";
		} else {
			p = "Wild";
		}

		p += "Move";
		Read(p);
	}
	private void ReadHit(string defr) {
		string p = "HitLight";

		float hp = 0f;
		if (defr.Equals("p1")) {
			hp = Globals.percHP_P1;
		} else {
			hp = Globals.percHP_P2;
		}

		// Picks a band from the defender's HP percent. Exactly 0 gives HitMiss or HitFail
		// depending on hitMissedCur, below 15 gives HitWeak, and 15 to 35 keeps HitLight. Above 35
		// and below 50 gives HitStrong, and 50 or more gives HitDevastate, so 40 gives HitStrong
		// and 35 gives HitLight.
		if (hp == 0) {
			if (Globals.hitMissedCur) {
				p = "HitMiss";
			} else {
				p = "HitFail";
			}
		} else if (hp < 15) {
			p = "HitWeak";
		} else if (hp > 35 && hp < 50) { 
			p = "HitStrong";
		} else if (hp >= 50) {
			p = "HitDevastate";
		}
		
		Read(p);
	}
	private void ReadSwapP1() {
		string p = "PlayerSwap";

		int i = Globals.GetRandom(1,4);
		p += "" + i;
		
		Read(p);
	}
	private void ReadSwapP2() {
		Read("TrainerSwap");
	}
	private void ReadKOP1() {
		Read("PlayerKO");
	}
	private void ReadKOP2() {
		Read("TrainerKO");
	}
}
