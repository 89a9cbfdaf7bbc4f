/*
 * Shows battle result text on a TextMesh for one side, P1 if the object's name contains "_P1".
 * Word instances page through conditions. CountConditions counts pages, and each Text method
 * writes a word, then waits delayTime. WaitTime then shows the next condition or calls Finish.
 * Finish marks that side's text done in B_BattleCalc, blanks the text and clears the matching
 * health text.
 */
using UnityEngine;
using System.Collections;

public class E_TxtRGB : MonoBehaviour { 

	Audio_SFX sfx;

	//Color Variables
	int r, g, b, lastPerc;
	
	//Display Variables
	public bool isWord, isHealth;
	int hitCount, numPages;
	/// <summary>
	/// done makes the colour change at most once per cycle. Later pages keep the first page's
	/// colour until ClearText resets it.
	/// </summary>
	bool done, p1, pageCrit, pageSuper, pageMalady, pageSubMalady;
	TextMesh txt;
	float delayTime=0.5f;

	// Use this for initialization
	void Start () {
		sfx=GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
		txt=GetComponent<TextMesh>();	

		// Health changes are signed against this value. At 100, an HP of 75 shows "-75%".
		lastPerc=100;
		if(name.Contains("_P1")) {
			p1=true; 
		} else {
			p1=false;
		}
		ClearText();
	}
	
	void Update () {
		
	}
	
	void Finish() {
		// The done flag must be set first, because ClearText only blanks the text when that flag
		// is true for this side.
		PercDone(true);
		ClearText();
		ClearHP();
	}
	
	void PercDone(bool b) {
		if(isWord) {
			if(p1) {
				B_BattleCalc.percTextP1Done=b; 
			} else {
				B_BattleCalc.percTextP2Done=b;
			}
		}
	}

	void SetTextColor(string c) {
		// White is the default. Each key lowers some channels, so MoveCrit gives (255,140,40) and
		// MoveMiss gives grey (160,160,160).
		r = 255; g = 255; b = 255;
		if (c.Equals("MoveMiss") || c.Equals("MoveFail")) { r = 160; g = 160; b = 160; }
		else if (c.Equals("MoveCrit") || c.Equals("MoveBurn")) { g = 140; b = 40; }
		else if (c.Equals("MoveSuper")) { g = 60; b = 60; }
		else if (c.Equals("MoveWeak") || c.Equals("MoveFreeze")) { r = 110; g = 200; }
		else if (c.Equals("MovePoison")) { r = 190; g = 90; }
		else if (c.Equals("MoveStun") || c.Equals("MoveSleep")) { b = 90; }
		txt.color = new Color32((byte)r, (byte)g, (byte)b, 255);
	}

	void NewText(string t) {
		txt.text=t;
	}
	
	void ClearText() {
		// If this side's flag is false, the text and page state are left as they are. In Start,
		// that flag decides whether the mesh starts blank.
		if((p1 && B_BattleCalc.percTextP1Done) || (!p1 && B_BattleCalc.percTextP2Done)) {
			txt.text=" ";
			hitCount=0;
			numPages=0;
			done=false;
			pageCrit=false; pageSuper=false; pageMalady=false; pageSubMalady=false;
		}
	}
	
	void ClearHP() {
		if(p1) {
			GameObject.Find("TxtHealth_P1").SendMessage("ClearText");
		} else {
			GameObject.Find("TxtHealth_P2").SendMessage("ClearText");
		}
	}
	
	void Count(int c) { 
		hitCount=c; 
	}

	void CountConditions() {
		// Up to four pages are counted: crit, super or weak, malady and sub-malady. The P1 text
		// reads hitCriticalP2, and the P2 text reads hitCriticalP1.
		numPages=0;
		if((p1 && Globals.hitCriticalP2) || (!p1 && Globals.hitCriticalP1)) { numPages++; pageCrit=true; }	
		if(p1) {
			if(Globals.classMatchVs_P1.Equals("Super") || Globals.classMatchVs_P1.Equals("Weak")) { numPages++; pageSuper=true; }	
		} if(!p1) {
			if(Globals.classMatchVs_P2.Equals("Super") || Globals.classMatchVs_P2.Equals("Weak")) { numPages++; pageSuper=true;}	
	   }
		// A single space in the malady strings means no malady.
		if((p1 && !Globals.p1Malady.Equals(" ")) || (!p1 && !Globals.p2Malady.Equals(" "))) { numPages++; pageMalady=true; }	
		if((p1 && !Globals.p1SubMalady.Equals(" ")) || (!p1 && !Globals.p2SubMalady.Equals(" "))) { numPages++; pageSubMalady=true; }	
		// Any page marks this side's text as not done, which holds off ClearText until Finish.
		if(numPages>0) {
			PercDone(false);
		}
	}
	
	void NextCondition() {
		// Pages are shown in a fixed order: crit, then super or weak, then malady, then
		// sub-malady. Each flag is cleared once its page is shown.
		if(pageCrit && ((p1 && Globals.hitCriticalP2) || (!p1 && Globals.hitCriticalP1))) { 
					TextCrit(); 
					pageCrit=false;
		} else if(pageSuper && (p1 && Globals.classMatchVs_P1.Equals("Super"))) { 
					TextSuper(); 
					pageSuper=false;
		} else if(pageSuper && (p1 && Globals.classMatchVs_P1.Equals("Weak"))) { 
					TextWeak(); 
					pageSuper=false;
		} else if(pageSuper && (!p1 && Globals.classMatchVs_P2.Equals("Super"))) { 
					TextSuper(); 
					pageSuper=false;
		} else if(pageSuper && (!p1 && Globals.classMatchVs_P2.Equals("Weak"))) { 
					TextWeak(); 
					pageSuper=false;
		} else if(pageMalady && ((p1 && !Globals.p1Malady.Equals(" ")) || (!p1 && !Globals.p2Malady.Equals(" ")))) { 
					TextMalady(); 
					pageMalady=false;
		} else if(pageSubMalady && ((p1 && !Globals.p1SubMalady.Equals(" ")) || (!p1 && !Globals.p2SubMalady.Equals(" ")))) { 
					TextSubMalady(); 
					pageSubMalady=false;
		}
	}
	
	void TextHealthPerc(bool p1) {
		int p=(int)Globals.percHP_P1;
		if(!p1) { p=(int)Globals.percHP_P2; }
		
		string s=string.Empty;
		if(p>lastPerc) { s="+"; }
		if(p<lastPerc) { s="-"; }
		txt.text=s+p+"%";
		// A zero reading is blanked. For example, 0 HP against lastPerc 100 gives "-0%", which
		// becomes " ".
		if(txt.text.Equals("0%") || txt.text.Equals("+0%") || txt.text.Equals("-0%")) { txt.text=" "; }
	}

	void TextMiss() {
		if(!done) { 
			SendMessage("SetTextColor","MoveMiss");
			sfx._Bat_HitMiss();
			done=true; 
		}
		if(isWord) { txt.text="Miss!"; }
		Wait(delayTime,"Delay");
	}
	void TextFail() {
		if(!done) { 
			SendMessage("SetTextColor","MoveFail");
			done=true; 
		}
		if(isWord) { txt.text="Failed..."; }
		Wait(delayTime,"Delay");
	}
	void TextCrit() { 
		if(!done) { 
			SendMessage("SetTextColor","MoveCrit");
			done=true; 
		}
		if(isWord) { 
			txt.text="Critical!"; 
			// Count(3) before a crit shows "Critical! x3". With a count of 0 the suffix is left
			// off.
			if(hitCount>0) {
				txt.text+=" x"+hitCount;				
			}
		} //Multi-hit crit count!
		Wait(delayTime,"Delay");
	}
	void TextWeak() { 
		if(!done) { 
			SendMessage("SetTextColor","MoveWeak");
			done=true; 
		}
		if(isWord) { txt.text="Weak!"; }
		Wait(delayTime,"Delay");
	}

	void TextSuper() { 
		if(!done) { 
			SendMessage("SetTextColor","MoveSuper");
			done=true; 
		}
		if(isWord) { txt.text="Super!"; }
		Wait(delayTime,"Delay");
	}
	
	/// <summary>
	/// Malady pages change no text. They only spend a delay so the page count moves on.
	/// </summary>
	void TextMalady() {
		Wait(delayTime,"Delay");
	}
	
	void TextSubMalady() {
		Wait(delayTime,"Delay");
	}
	
	//Text Maladies~~~~~~~~~~~~

	void TextPoison() {
		if(!done) { 
			SendMessage("SetTextColor","MovePoison");
			done=true; 
		}
		if(isWord) {
			txt.text="Poisoned!";
		}
		Wait(delayTime,"Delay");
	}
	
	void TextBurn() {
		if(!done) { 
			SendMessage("SetTextColor","MoveBurn");
			done=true; 
		}
		if(isWord) {
			txt.text="Burned!";
		}
		Wait(delayTime,"Delay");
	}

	void TextStun() {
		if(!done) { 
			SendMessage("SetTextColor","MoveStun");
			done=true; 
		}
		if(isWord) {
			txt.text="Stunned!";
		}

		Wait(delayTime,"Delay");
	}
	
	void TextFreeze() {
		if(!done) { 
			SendMessage("SetTextColor","MoveFreeze");
			done=true; 
		}
		if(isWord) {
			txt.text="Frozen!";
		}
		Wait(delayTime,"Delay");
	}
	
	void TextSleep() {
		if(!done) { 
			SendMessage("SetTextColor","MoveSleep");
			done=true; 
		}
		if(isWord) {
			txt.text="Asleep!";
		}
		Wait(delayTime,"Delay");
	}

	//Text SubMaladies~~~~~

	void TextNorm() {
	}

	void Wait(float sec, string str) {
		StartCoroutine(WaitTime(sec,str));
	}
	IEnumerator WaitTime(float sec, string str) {			
		yield return new WaitForSeconds (sec);
		if(str.Equals("Delay")) {
			if(isWord) {
				// For example, crit plus super gives numPages 2. After the crit word, the delay
				// leaves 1 and shows Super, and the next delay reaches 0 and calls Finish. A word
				// shown with no counted pages drops to -1 and also finishes. Non-word instances
				// skip this block.
				numPages--;
				if(numPages>0) {
					NextCondition();
				} else if(numPages<=0) {
					Finish();
				}
			}
		}
	}
	
}
