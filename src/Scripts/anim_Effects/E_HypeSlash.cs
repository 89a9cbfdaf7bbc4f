/*
 * Plays the hype-slash cut-in as a phase machine stepped in FixedUpdate. HypeSingle or HypeBoth
 * places the pony cards and sets phase 1. The phases then darken the background, slide the cards
 * in, stall, and throw them across the screen, before clearing and lightening the background. Each
 * phase's first tick, marked by newPhase, runs its setup block. Later ticks move the cards and
 * watch for the animation or position that moves to the next phase. The last phase sends
 * HypeSlashFinished to the ponies and returns to phase 0, which does nothing.
 */
using UnityEngine;

public class E_HypeSlash : MonoBehaviour {

	Audio_SFX sfx;
	public float speed;
	/// <summary>
	/// Start sets this to 0, so nothing plays until SpawnCards sets phase 1.
	/// </summary>
	int phase=1;

	//Object Variables
	tk2dSpriteAnimator aniBG, aniSlash, aniCardP1, aniCardP2;
	GameObject objCardP1, objCardP2;
	Vector3 targetPosP1, targetPosP2;

	//Misc
	bool newPhase, solo, soloP1; //solo for one pony only

	// Use this for initialization
	void Start () {
		sfx=GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
		objCardP1=transform.FindChild("Hype_Card_P1").gameObject;
		objCardP2=transform.FindChild("Hype_Card_P2").gameObject;
		aniBG=GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();		   
		aniCardP1=objCardP1.GetComponent<tk2dSpriteAnimator>();
		aniCardP1.Play("0");
		aniCardP2=objCardP2.GetComponent<tk2dSpriteAnimator>();
		aniCardP2.Play("0");
		aniSlash=GetComponent<tk2dSpriteAnimator>();
		aniSlash.Play("0");

		// The default is a single card for P1 until HypeSingle or HypeBoth says otherwise.
		solo=true;
		soloP1=true;
		speed=1;
		targetPosP1=transform.position;
		targetPosP2=targetPosP1;
		phase=0;
		newPhase=true;
	}
	
	void FixedUpdate () {
		//~~~~~~~~~~~~~~~~~~~~~~~~~~ Play Hype Slash
		if(phase==1) {
			// newPhase is set true on every change of phase, so this block runs once, on that
			// phase's first fixed step.
			if(newPhase) { newPhase=false;
				aniBG.Play("Tint_Darkness_In");
				ChoosePonyCards();
				sfx._Bat_Hype();
			} else {

			}		
			if(!aniBG.IsPlaying("Tint_Darkness_In")) { phase=2; newPhase=true; }

		} else if(phase==2) {
			if(newPhase) { newPhase=false;
				aniSlash.Play("HypeSlash_In");
				// Both targets are set even in solo mode, but only the shown card is moved below.
				MoveCard(1,true); MoveCard(1,false);
			} else {
				//Moving Pony
				if(solo) {
					if(soloP1) {
					MovingCard(true);
					} else {
					MovingCard(false); 
					}
				} else {
					MovingCard(true); MovingCard(false);
				}

			}
			if(!aniSlash.IsPlaying("HypeSlash_In")) { phase=3; newPhase=true; }

		} else if(phase==3) {
			if(newPhase) { newPhase=false;
				// Phase 3 starts the cry on the pony or ponies whose cards are shown.
				PonyCry();
				aniSlash.Play("HypeSlash_Stall");
				MoveCard(2,true); MoveCard(2,false);
			} else {
				//Moving Pony
				if(solo) {
					if(soloP1) {
					MovingCard(true);
					} else {
					MovingCard(false);
					}
				} else {
					MovingCard(true); MovingCard(false);
				}
			}
			if(!aniSlash.IsPlaying("HypeSlash_Stall")) { phase=4; newPhase=true; }

		} else if(phase==4) {
			if(newPhase) { newPhase=false;
				// Phase 4 sends each card past the centre to the far side: P1's card goes to x 1.6
				// and P2's to -1.6.
				MoveCard(3,true); MoveCard(3,false);
			} else {
				//Moving Pony
				if(solo) {
					if(soloP1) {
					MovingCard(true);
					} else {
					MovingCard(false);
					}
				} else {
					MovingCard(true); MovingCard(false);
				}
			}
			// Phase 4 ends on card position rather than on an animation.
			if(CardPointReached()) { phase=5; newPhase=true; }

		} else if(phase==5) {
			if(newPhase) { newPhase=false;
				aniCardP1.Play("0"); aniCardP2.Play("0");
				// Phase 5 hides the cards and moves straight to phase 6. Phase 6's setup runs on
				// the next fixed step.
				phase=6; newPhase=true;
			} else {

			}

		} else if(phase==6) {
			if(newPhase) { newPhase=false;
				aniSlash.Play("HypeSlash_Out");
			} else {
				
			}
			if(!aniSlash.IsPlaying("HypeSlash_Out")) { phase=7; newPhase=true; }

		} else if(phase==7) {
			if(newPhase) { newPhase=false;
				aniBG.Play("Tint_Darkness_Out");
				aniSlash.Play("0");
				aniCardP1.Play("0"); aniCardP2.Play("0");
				// Listeners are told at the start of the fade-out; phase 0 is only reached once
				// Tint_Darkness_Out stops.
				HypeSlashFinished();
			} else {

			}
			if(!aniBG.IsPlaying("Tint_Darkness_Out")) { phase=0; newPhase=true; }
		}
	}
	
	void HypeSingle(bool p1) {
		solo=true;
		soloP1=p1;
		SpawnCards();
	}
	
	void HypeBoth() {
		solo=false;
		SpawnCards();
	}
	
	void SpawnCards() {
		// Cards start off centre at x -2 and x 2, mirrored, keeping their own y and z.
		objCardP1.transform.position=new Vector3 (-2,objCardP1.transform.position.y,objCardP1.transform.position.z); 
		objCardP2.transform.position=new Vector3 (2,objCardP2.transform.position.y,objCardP2.transform.position.z);
		phase=1;
	}
	
	void ChoosePonyCards() {
		aniCardP1.Play("H_"+Globals.p1Pony);
		aniCardP2.Play("H_"+Globals.p2Pony);
	}
	
	/// <summary>
	/// speed is a single field shared by both cards, and both calls in a phase pass the same spd.
	/// The step number picks a speed and an x target. Step 1 gives 1×5 = 5 units per second toward
	/// x ±0.13. Step 2 gives 0.25×5 = 1.25 toward ±0.19. Step 3 gives 2×5 = 10 toward ∓1.6.
	/// </summary>
	void MoveCard(int spd, bool p1) {
		float xVal=0;

		if(spd==1) {
			speed=1;
			if(p1) { xVal=-.13f; } else { xVal=.13f; }
		} else if(spd==2) {
			speed=.25f;
			if(p1) { xVal=-.19f; } else { xVal=.19f; }
		} else {
			speed=2;
			if(p1) { xVal=1.6f; } else { xVal=-1.6f; }
		}
		speed*=5;

		if(p1) {
			targetPosP1=new Vector3 (xVal,objCardP1.transform.position.y,objCardP1.transform.position.z);
		} else {
			targetPosP2=new Vector3 (xVal,objCardP2.transform.position.y,objCardP2.transform.position.z);
		}
	}
	
	void MovingCard(bool p1) {
		if(p1) {
			// Inside FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 s step and speed
			// 5, the card moves at most 0.1 units per call and never overshoots its target.
			objCardP1.transform.position=Vector3.MoveTowards(objCardP1.transform.position, targetPosP1, Time.deltaTime*speed);
		} else {
			objCardP2.transform.position=Vector3.MoveTowards(objCardP2.transform.position, targetPosP2, Time.deltaTime*speed);
		}
	}
	
	bool CardPointReached() { //Check if the card pony has finished moving
		if(solo) {
			if(soloP1) {
				// The 1.59 threshold sits just below the 1.6 target, so reaching the target
				// counts.
				if(objCardP1.transform.position.x>=1.59f) { return true; }	
			} if(!soloP1) {
				if(objCardP2.transform.position.x<=-1.59f) { return true; }
			}
		} else {
			// In two-card mode only P1's card is checked. P2's card starts at the mirrored x and
			// heads to the mirrored target at the same speed.
			if(objCardP1.transform.position.x>=1.59f) { return true; }
		}
		return false;
	}

	 //~~~~~~~~~~~~~~~~~~~~~~~~~~~~ SENDMESSAGE 
	void PonyCry() {
		if(solo && soloP1) {
			GameObject.Find("P1_Pony").SendMessage("PonyCry");
		} else if(solo && !soloP1) {
			GameObject.Find("P2_Pony").SendMessage("PonyCry");
		} else if(!solo) {
			GameObject.Find("P1_Pony").SendMessage("PonyCry");
			GameObject.Find("P2_Pony").SendMessage("PonyCry");
		}
	}

	void HypeSlashFinished() {
		if(solo && soloP1) {
			// A solo slash passes true to its pony. Two-card mode passes false to both ponies and
			// also notifies 0MasterMind.
			GameObject.Find("P1_Pony").SendMessage("HypeSlashFinished",true);
		} else if(solo && !soloP1) {
			GameObject.Find("P2_Pony").SendMessage("HypeSlashFinished",true);
		} else if(!solo) {
			GameObject.Find("P1_Pony").SendMessage("HypeSlashFinished",false);
			GameObject.Find("P2_Pony").SendMessage("HypeSlashFinished",false);
			GameObject.Find("0MasterMind").SendMessage("HypeSlashFinished");
		}
	}
	
}
