/*
 * Runs the battle's phase state machine, where a phase name plus begun and ended flags decide
 * which camera moves, text reads, menu toggles and pony messages fire. ActPhase runs the current
 * phase's entry actions once, then holds that phase until its ended flag is raised by SetPhase or
 * by a delayed DelayEnd. Timed follow-ups go through Wait, which starts a coroutine that acts on a
 * string key after the delay. Update does not advance phases; it copies the phase and both flags
 * into Globals each frame so other scripts can read them.
 */
using UnityEngine;
using System.Collections;

public class MM_PhaseCon : MonoBehaviour {
	
	GameObject bCam;
	Audio_BGM bgm;
	
	GameObject battleActions;
	GameObject fightMenu;
	GameObject moveInfo;
	GameObject statsMenu;
	GameObject capsMenu;
	GameObject vsSymbol;
	GameObject battleText;
	
	GameObject actionBtn;
	GameObject runBtn;
	
	/// <summary>
	/// ActPhase compares this name as a string, so a name that matches no branch falls through to
	/// the final else branch.
	/// </summary>
	private string phase = "IntroFade";
	/// <summary>
	/// True once the current phase's entry actions have run; clearing it makes them run again on
	/// the next ActPhase call.
	/// </summary>
	private bool phaseBegan = false;
	/// <summary>
	/// Raised by EndPhase; when ActPhase sees it, it clears phaseBegan, and the intro phases also
	/// move on to the next name.
	/// </summary>
	private bool phaseEnd = false;
	/// <summary>
	/// Set by HypeSlashReady and cleared by HypeSlashFinished; decides what TurnReady does on
	/// entry.
	/// </summary>
	private bool hypeReady = false;
	
	// Use this for initialization
	void Start () {
		// Objects are looked up once by exact scene name; GameObject.Find returns null for a
		// missing or inactive object, and the 00_BGM line then throws on GetComponent.
		bCam = GameObject.Find("0BattleCam");
		bgm = GameObject.Find("00_BGM").GetComponent<Audio_BGM>();
		battleActions = GameObject.Find("BattleActions");
		vsSymbol = GameObject.Find("BattleSymbol");
		fightMenu = GameObject.Find("FightMenu");
		moveInfo = GameObject.Find("MoveInfo");
		statsMenu = GameObject.Find("PonyStatsMenu");
		capsMenu = GameObject.Find("InventoryMenu");
		battleText = GameObject.Find("BattleText");
		
		actionBtn = GameObject.Find("ActionButton");
		runBtn = GameObject.Find("RunButton");
		hypeReady = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Only mirrors state; phase changes come from SetPhase and ActPhase.
		SyncGlobalPhase();
	}
	
	/// <summary>
	/// Returns to the first intro phase with both flags cleared, so the next ActPhase runs
	/// IntroFade from its start.
	/// </summary>
	void TotalPhaseReset(){
		phase = "IntroFade";
		phaseBegan = false;
		phaseEnd = false;
	}
	
	void StartPhase(){
		phaseEnd = false;
	}
	
	void EndPhase(){
		phaseEnd = true;
	}
	
	/// <summary>
	/// Marks the old phase ended and clears phaseBegan, so the next ActPhase call runs the new
	/// phase's entry actions. Its first step, StartPhase, lowers the phaseEnd left set here. The
	/// immediate sync lets Globals show the new name before the next Update.
	/// </summary>
	void SetPhase(string s)
	{
		phase = s;
		EndPhase();
		phaseBegan = false;
		SyncGlobalPhase();
	}

	void SyncGlobalPhase() {
		Globals.phase = phase;
		Globals.phaseBegan = phaseBegan;
		Globals.phaseEnded = phaseEnd;
	}
	
	void ActPhase()
	{
		// IntroFade ends itself in the same call: EndPhase sets phaseEnd, so it switches to
		// IntroP2 before returning, and its actions are not guarded by phaseBegan.
		if(phase=="IntroFade"){
			if(!phaseBegan){
				StartPhase();
			}
			
			bCam.SendMessage("CamIdle", false);
			
			Globals.ShowObject(vsSymbol);
			
			Globals.HideObject(battleActions);
			Globals.HideObject(fightMenu);
			Globals.HideObject(capsMenu);
			Globals.HideObject(statsMenu);
			Globals.HideObject(moveInfo);
			
			Globals.HideObject(actionBtn);
			Globals.HideObject(runBtn);
			
			EndPhase();
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false; phase = "IntroP2";}
		}
		else if(phase=="IntroP2"){
			
			// The first check lowers any leftover phaseEnd; the second still sees phaseBegan false
			// and runs the entry actions once. Later calls skip both until phaseEnd is raised
			// again.
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				battleText.SendMessage("ReadIntroP2");
				bCam.SendMessage("CameraAction", "IntroP2");
				GameObject.Find("P2_Pony").SendMessage("IntroSlide");	

			}
			
			phaseBegan = true;
			// The intro chain runs IntroFade, IntroP2, IntroP1, then Stats, and each step after
			// the first waits for phaseEnd.
			if(phaseEnd){phaseBegan = false; phase = "IntroP1";}
		}
		else if(phase=="IntroP1"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				battleText.SendMessage("ReadIntroP1");
				bCam.SendMessage("CameraAction", "IntroP1");
				GameObject.Find("P1_Pony").SendMessage("IntroSlide");
				
			}
			
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false; phase = "Stats";}
		}
		else if(phase=="TurnReady"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				bCam.SendMessage("CamIdle", false);
				bCam.SendMessage("CameraAction", "Middle");
				battleText.SendMessage("Hide");
				Globals.HideObject(fightMenu);
				Globals.ShowObject(vsSymbol);
				
				GameObject.Find("TxtWord_P1").SendMessage("ClearText");
				GameObject.Find("TxtHealth_P1").SendMessage("ClearText");
				
				GameObject.Find("TxtWord_P2").SendMessage("ClearText");
				GameObject.Find("TxtHealth_P2").SendMessage("ClearText");

    			// With a hype slash armed, the turn waits for HypeSlashFinished, which schedules
    			// the same TurnReady follow-up; otherwise that follow-up fires after 0.6 seconds.
    			if (hypeReady) {
					HypeSlashBoth();
				} else {
					Wait(0.6f, "TurnReady");
				}
			}
			
			phaseBegan = true;
			// From here on, an ended phase keeps its name; clearing phaseBegan means the next call
			// reruns its entry actions unless SetPhase has changed the phase in between.
			if(phaseEnd){phaseBegan = false;}
		}
		else if(phase=="EndTurns"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				bCam.SendMessage("CameraAction", "Middle");
				battleText.SendMessage("Hide");
				Globals.ShowObject(vsSymbol);

			}
			
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
		else if(phase=="Stats"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				bCam.SendMessage("CameraAction", "Middle");
				battleText.SendMessage("ReadActionSelect");
				
				GameObject.Find("P1_Stats").SendMessage("Show");
				GameObject.Find("P2_Stats").SendMessage("Show");
				GameObject.Find("P1_Stats").transform.FindChild("PartyCount").SendMessage("Show");
				GameObject.Find("P2_Stats").transform.FindChild("PartyCount").SendMessage("Show");
				
				Globals.ShowObject(battleActions);
				
				Globals.HideObject(vsSymbol);
			}
			
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
		else if(phase=="Weather"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				bCam.SendMessage("CameraAction", "Middle");
				Globals.HideObject(battleActions);
				Globals.ShowObject(vsSymbol);
			}
			
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
		else if(phase=="Malady"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				bCam.SendMessage("CameraAction", "Middle");
				Globals.HideObject(battleActions);
				Globals.ShowObject(vsSymbol);
			}
			
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
		else if(phase=="SwapP1"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				battleText.SendMessage("ReadSwapP1");
				bCam.SendMessage("CameraAction", "Player");
				Wait(0.6f, "DrawSwapP1");
				GameObject.Find("P1_Stats").transform.FindChild("PartyCount").SendMessage("Show");
			}

			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
		else if(phase=="SwapP2"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				battleText.SendMessage("ReadSwapP2");
				bCam.SendMessage("CameraAction", "Enemy");
				Wait(0.6f, "DrawSwapP2");
				GameObject.Find("P2_Stats").transform.FindChild("PartyCount").SendMessage("Show");
			}

			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
		else if(phase=="P1Attack"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				battleText.SendMessage("ReadAttackP1");
				bCam.SendMessage("CameraAction", "Player");
				// The coroutine yields before doing anything, so Globals.attacker below is already
				// set when P1_Pony receives Attack 0.6 seconds later.
				Wait(0.6f, "P1Attack");
				Globals.attacker = "p1";
			}
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
		else if(phase=="P2Attack"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				battleText.SendMessage("ReadAttackP2");
				bCam.SendMessage("CameraAction", "Enemy");
				Wait(0.6f, "P2Attack");
				Globals.attacker = "p2";
			}
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
		else if(phase=="HitP1"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				Globals.hitMissedCur = false;
				
				// Copies P1's miss flag into the shared current-miss flag before ReadHit is sent,
				// so the text reads this hit's result.
				if(Globals.hitMissedP1){Globals.hitMissedCur = true;}
				
				battleText.SendMessage("ReadHit", "p1");
				Wait(0.6f, "HitP1");
				Globals.defender = "p1";
				B_BattleCalc.ImpactParticles("p1");
			}
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
		else if(phase=="HitP2"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				Globals.hitMissedCur = false;
				
				if(Globals.hitMissedP2){Globals.hitMissedCur = true;}
				
				battleText.SendMessage("ReadHit", "p2");
				Wait(0.6f, "HitP2");
				Globals.defender = "p2";
				B_BattleCalc.ImpactParticles("p2"); 
			}
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
		else if(phase=="KOP1"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				GameObject.Find("P1_Pony").SendMessage("PonyCry2", "KO");
				// The effect path is built from P1's KO count, for example a count of 2 gives
				// Effects/KO_2, spawned at the battle camera's CenterCam child.
				Spawn("Effects/KO_"+Globals.GetKOCount(1), bCam.transform.FindChild("CenterCam").transform.position);
				battleText.SendMessage("ReadKOP1");
				bCam.SendMessage("CameraAction", "Player");
				GameObject.Find("P1_Pony").SendMessage("KO");
				GameObject.Find("P1_Stats").transform.FindChild("PartyCount").SendMessage("Show");
				
				
				GameObject.Find("TxtWord_P1").SendMessage("ClearText");
				GameObject.Find("TxtHealth_P1").SendMessage("ClearText");
				
				GameObject.Find("TxtWord_P2").SendMessage("ClearText");
				GameObject.Find("TxtHealth_P2").SendMessage("ClearText");
			}
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
		else if(phase=="KOP2"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				GameObject.Find("P2_Pony").SendMessage("PonyCry2", "KO");
				Spawn("Effects/KO_"+Globals.GetKOCount(2), bCam.transform.FindChild("CenterCam").transform.position);
				battleText.SendMessage("ReadKOP2");
				bCam.SendMessage("CameraAction", "Enemy");
				GameObject.Find("P2_Pony").SendMessage("KO");
				GameObject.Find("P2_Stats").transform.FindChild("PartyCount").SendMessage("Show");
				
				GameObject.Find("TxtWord_P1").SendMessage("ClearText");
				GameObject.Find("TxtHealth_P1").SendMessage("ClearText");
				
				GameObject.Find("TxtWord_P2").SendMessage("ClearText");
				GameObject.Find("TxtHealth_P2").SendMessage("ClearText");
			}
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
		else if(phase=="WinP1"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				battleText.SendMessage("ReadWin");
				bCam.SendMessage("CameraAction", "Player");
				GameObject.Find("P1_Pony").SendMessage("Play", "EATK");
				
				bgm._Battle_Victory();
			}
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
		
		else if(phase=="WinP2"){
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				battleText.SendMessage("ReadLose");
				bCam.SendMessage("CameraAction", "Enemy");
				GameObject.Find("P2_Pony").SendMessage("Play", "EATK");
				
				bgm._Battle_Victory();
			}
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
		
		else{
			// Any phase name not listed above hides the battle text and sends CamIdle with true
			// once on entry.
			if(!phaseBegan){
				StartPhase();
			}
			
			if(!phaseBegan){
				battleText.SendMessage("Hide");
				bCam.SendMessage("CamIdle", true);
			}
			
			phaseBegan = true;
			if(phaseEnd){phaseBegan = false;}
		}
	}
	
	/// <summary>
	/// The key selects an action in WaitTime, and a key with no branch does nothing after the
	/// delay. No code here stops a pending wait, so a phase change in the meantime does not cancel
	/// it.
	/// </summary>
	void Wait(float sec, string str){
		StartCoroutine(WaitTime(sec, str));
	}
	
	IEnumerator WaitTime(float sec, string str){
		yield return new WaitForSeconds(sec);
		// DelayEnd is the only key that ends the current phase.
		if(str.Equals("DelayEnd")){EndPhase();}
		
		else if(str.Equals("TurnReady")){
			// Turn results are computed before both stat panels get Vanish; the loop runs for i =
			// 1 and 2, reaching P1_Stats and P2_Stats.
			B_BattleCalc.TurnResults();
			
			for(int i=1; i<3; i++){
				GameObject.Find("P"+i+"_Stats").SendMessage("Vanish");
			}
		}
		
		else if(str.Equals("P1Attack")){
			GameObject.Find("P1_Pony").SendMessage("Attack");
		}
		
		else if(str.Equals("P2Attack")){
			GameObject.Find("P2_Pony").SendMessage("Attack");
		}
		
		else if(str.Equals("HitP1")){
			GameObject.Find("P1_Pony").SendMessage("Hit");
		}
		
		else if(str.Equals("HitP2")){
			GameObject.Find("P2_Pony").SendMessage("Hit");
		}
		
		else if(str.Equals("DrawSwapP1")){
			// Globals draws the swapped pony before P1_Pony is sent PonyCry, 0.6 seconds after
			// SwapP1 began.
			Globals.DrawSwappedPony("p1");
			GameObject.Find("P1_Pony").SendMessage("PonyCry");
		}
		
		else if(str.Equals("DrawSwapP2")){
			Globals.DrawSwappedPony("p2");
			GameObject.Find("P2_Pony").SendMessage("PonyCry");
		}
	}
	
	/// <summary>
	/// Passes this controller's own position as the third argument to Globals.Spawn, next to the
	/// target position.
	/// </summary>
	void Spawn(string obj, Vector3 pos){Globals.Spawn(obj, pos, transform.position);}

	void HypeSlashReady(){
    	hypeReady = true;
	}

	void HypeSlashBoth(){
		// Only P1_Pony receives the message. TurnReady then waits for HypeSlashFinished.
		GameObject.Find("P1_Pony").SendMessage("HypeSlashBoth");
	}

	/// <summary>
	/// Schedules the TurnReady follow-up and clears hypeReady, so the next TurnReady entry takes
	/// the plain timed path.
	/// </summary>
	void HypeSlashFinished(){
		Wait(0.6f, "TurnReady");
		hypeReady = false;
	}
}
