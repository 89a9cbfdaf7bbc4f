/*
 * Runs the battle screen. Start sets up the battle state in Globals, finds the scene objects by
 * name, picks the arena background and starts the phase machine by sending "ActPhase" to this
 * GameObject. Each FixedUpdate sends "ActPhase" again, advances turn results while a turn is
 * ongoing and checks the Escape key. The remaining methods are called by name through SendMessage
 * to show and hide menus with Globals.ShowObject and HideObject, cycle the active party member and
 * commit turns. State is shared through static fields on Globals and B_BattleCalc, so menu methods
 * expect Start to have run first.
 */
using UnityEngine;
using System.Collections;

public class MM_BattleCon : MonoBehaviour {

	GameObject bCam;
	Audio_BGM bgm;
	Audio_SFX sfx;

	GameObject battleActions;
	GameObject fightMenu;
	GameObject moveInfo;
	GameObject statsMenu;
	GameObject capsMenu;
	GameObject vsSymbol;
	GameObject battleText;
	GameObject actionBtn;
	GameObject runBtn;
	tk2dSpriteAnimator arenaBackground;

	/// <summary>
	/// Party slot saved when the fight, stats or bag menu opens, so that cancelling or committing a
	/// move can swap p1 back to it.
	/// </summary>
	int prevSelectedPony;
	/// <summary>
	/// Escape state from the previous fixed step, so that holding the key calls Btn_Run only once
	/// per press.
	/// </summary>
	bool escapeHeld;

	void Start () {

		Globals.SetScene ("Battle");
		Globals.SetupBattle ();

		arenaBackground = GameObject.Find ("1Background").GetComponent<tk2dSpriteAnimator> ();
		bCam = GameObject.Find ("0BattleCam");
		bgm = GameObject.Find ("00_BGM").GetComponent<Audio_BGM> ();
		sfx = GameObject.Find ("00_SFX").GetComponent<Audio_SFX> ();
		
		battleActions = GameObject.Find ("BattleActions");
		vsSymbol = GameObject.Find ("BattleSymbol");
		fightMenu = GameObject.Find ("FightMenu");
		moveInfo = GameObject.Find ("MoveInfo");
		statsMenu = GameObject.Find ("PonyStatsMenu");
		capsMenu = GameObject.Find ("InventoryMenu");
		battleText = GameObject.Find ("BattleText");
		actionBtn = GameObject.Find ("ActionButton");
		runBtn = GameObject.Find ("RunButton");
		
		// Selects and highlights move 0 for p1, so a move is always selected before the first
		// press.
		HighlightMoveButton (0);
		
		Globals.p1StartingTurn = false;

		// Set before BattleSetup, which sends "TotalPhaseReset", and before the first "ActPhase".
		B_BattleCalc.phaseStep = 1;

		BattleSetup ();

		SendMessage ("ActPhase");
	
	}

	void FixedUpdate(){
		SendMessage ("ActPhase");

		if(Globals.turnOngoing){
			B_BattleCalc.TurnResults ();
		}
		
		// Once idleBtnTimer passes 8, the idle reference time is set to now on every fixed step.
		if(Globals.idleBtnTimer > 8f){
			Globals.idleBtnTimerL = Time.time;
		}
		
		//if escape key is ever pressed
		if (Input.GetKey (KeyCode.Escape) && !escapeHeld) {
			Btn_Run();
		}
		escapeHeld = Input.GetKey (KeyCode.Escape);
		
		// Sends "HypeBoth" on every fixed step while A is held, not just once per press.
		if (Input.GetKey (KeyCode.A)) {
			GameObject.Find("Hype_Slash").SendMessage("HypeBoth");
		}
	}

	void HighlightMoveButton(int mb){
		Globals.SetMoveBtnColors ();

		// mb is 0-based and button names are 1-based, so mb = 2 finds "Move3".
		string mBtn = "Move"+(mb+1);

		if(GameObject.Find("Moves")){
			GameObject.Find(mBtn).GetComponent<tk2dSpriteAnimator>().Play("MoveBtnS");
		}
		Globals.SetSelectedMove (mb, "p1");
	}

	void MoveButton(int mb){
		sfx._Btn_Pop ();
		Globals.idleBtnTimerL = Time.time;

		//if the already selected move is pressed again, the turn is played
		if(Globals.p1SelectedMove==mb && Globals.HasGP("p1")){
			if(GameObject.Find("P1_Stats") && GameObject.Find("P2_Stats")){
				GameObject.Find("P1_Stats").SendMessage("Hide");
				GameObject.Find("P2_Stats").SendMessage("Hide");
			}

			Globals.p1Tackle = false;
			if(Globals.p1MoveName[Globals.p1SelectedMove].Equals("Tackle")){
				Globals.p1Tackle = true;
			}

			Globals.p1MoveGP = mb;
			
			// p1StartingTurn stays true only while the two swap calls run. It is set back to false
			// after the turn is queued.
			Globals.p1StartingTurn = true;
			Globals.WillSwapToPony("p1",Globals.p1PartyNum);
			// Passes the slot now shown to WillSwapToPony, then swaps the display back to the slot
			// saved when the menu opened.
			Globals.SwapPonies ("p1",prevSelectedPony);

			//enemy firing
			SendMessage("AI_ChooseMove");
			//turn calc
			B_BattleCalc.PlayTurn ();
			SendMessage("SetPhase","TurnReady");

			Globals.p1StartingTurn = false;

		}
		
		// Runs after a commit as well, which also stores mb as the selected move again.
		if(GameObject.Find("FightMenu")){
			HighlightMoveButton(mb);
		}
	}
	

	void MoveButton1(){
		MoveButton (0);
	}
	
	void MoveButton2(){
		MoveButton (1);
	}
	
	void MoveButton3(){
		MoveButton (2);
	}

	void MoveButton4(){
		MoveButton (3);
	}

	void PrevMoves(){
		sfx._Btn_Normal ();
		Globals.idleBtnTimerL = Time.time;
		bCam.SendMessage ("CameraAction", "Player");
		// Party slots run 0 to 2. If p1PartyNum is 2 and slot 1 is KO'd, slot 0 is used if it is
		// alive, and otherwise p1 stays on 2. At slot 0 the index is -1, the `< 0` test
		// short-circuits and p1 stays on 0.
		int tempPartyPos = Globals.p1PartyNum - 1;
		if (tempPartyPos < 0 || Globals.p1KOs [tempPartyPos]) {
			if (Globals.p1PartyNum - 2 >= 0 && !Globals.p1KOs [Globals.p1PartyNum - 2]) {
				tempPartyPos = Globals.p1PartyNum - 2;
			} else {
				tempPartyPos = Globals.p1PartyNum;
			}
		}
		Globals.SwapPonies ("p1", tempPartyPos);

		Globals.GPTackleCheck ("p1");
		Globals.GPTackleCheck ("p2");

		//if the stats menu is still open, refresh
		if(GameObject.Find("PonyStatsMenu")){
			GameObject.Find("PonyStatsMenu").SendMessage("RefreshMenu");
		}
	}

	void NextMoves(){
		sfx._Btn_Normal ();
		Globals.idleBtnTimerL = Time.time;
		bCam.SendMessage ("CameraAction", "Player");
		// Mirrors PrevMoves. From slot 0 with slot 1 KO'd, slot 2 is used if it is alive. From
		// slot 2 the value 3 fails `> 2` before any array access.
		int tempPartyPos = Globals.p1PartyNum + 1;
		if (tempPartyPos > 2 || Globals.p1KOs [tempPartyPos]) {
			if (Globals.p1PartyNum + 2 <= 2 && !Globals.p1KOs [Globals.p1PartyNum + 2]) {
				tempPartyPos = Globals.p1PartyNum + 2;
			} else {
				tempPartyPos = Globals.p1PartyNum;
			}
		}
		Globals.SwapPonies ("p1",tempPartyPos);
		
		Globals.GPTackleCheck ("p1");
		Globals.GPTackleCheck ("p2");
		
		//if the stats menu is still open, refresh
		if(GameObject.Find("PonyStatsMenu")){
			GameObject.Find("PonyStatsMenu").SendMessage("RefreshMenu");
		}
	}

	void NextPonyKO(string user){
		// Takes the first slot that is not KO'd. If all three are KO'd, next stays at 0.
		int next = 0;
		if(user.Equals("p1")){
			//select next non KO'd pony for p1
			if(!Globals.p1KOs[0]){next = 0;}
			else if(!Globals.p1KOs[1]){next = 1;}
			else if(!Globals.p1KOs[2]){next = 2;}
			Globals.SwapPonies("p1",next);
		}
		else{
			//select next non KO'd pony for p2
			if(!Globals.p2KOs[0]){next = 0;}
			else if(!Globals.p2KOs[1]){next = 1;}
			else if(!Globals.p2KOs[2]){next = 2;}
			Globals.SwapPonies("p2",next);
		}
	}
	
	void Btn_Action(){
		Globals.idleBtnTimerL = Time.time;

		// The same button leaves the battle once either side is defeated, steps through a running
		// turn, and otherwise ends the current phase and forwards the press to the battle text.
		if(Globals.p1Defeated || Globals.p2Defeated){
			sfx._Btn_Normal();
			ExitBattle();
		}
		else if(Globals.turnOngoing){
			B_BattleCalc.NextStep ();
		}
		else{
			if(GameObject.Find("P1_Stats")){GameObject.Find("P1_Stats").SendMessage("Hide");}
			if(GameObject.Find("P2_Stats")){GameObject.Find("P2_Stats").SendMessage("Hide");}
			SendMessage("EndPhase");
			battleText.SendMessage("Btn_Action");
		}
	}
	
	void Btn_Fight(){
		sfx._Btn_Normal ();
		Globals.idleBtnTimerL = Time.time;
		bCam.SendMessage ("CamIdle", true);
		Btn_RunOff ();
		Globals.HideObject (battleActions);
		Globals.ShowObject (fightMenu);
		
		Globals.GPTackleCheck ("p1");
		Globals.GPTackleCheck ("p2");

		battleText.SendMessage ("ReadMoveSelect");
		// Saved before SetBattle, so that party cycling inside the fight menu can be undone.
		prevSelectedPony = Globals.p1PartyNum;
		Globals.SetBattle ();
	}
	
	void Btn_Stats(){
		sfx._Btn_Normal ();
		Globals.idleBtnTimerL = Time.time;
		prevSelectedPony = Globals.p1PartyNum;
		Globals.HideObject (battleActions);
		Btn_RunOff ();
		Globals.ShowObject (statsMenu);
		statsMenu.SendMessage ("RefreshMenu");
	}
	
	void Btn_Bag(){
		sfx._Btn_Normal ();
		Globals.idleBtnTimerL = Time.time;
		prevSelectedPony = Globals.p1PartyNum;
		Globals.HideObject (battleActions);
		Btn_RunOff ();
		Globals.ShowObject (capsMenu);
	}
	
	void Btn_Run(){
		sfx._Btn_Normal ();
		ExitBattle ();
	}

	void Btn_ActionOn(){
		Globals.ShowObject (actionBtn);
		actionBtn.GetComponent<tk2dSpriteAnimator>().Play ("Continue_L");
	}
	
	void Btn_ActionOff(){
		Globals.HideObject (actionBtn);
	}

	void Btn_RunOn(){
		// The run button appears only in wild battles or battles started from the menu.
		if(Globals.battleType.Equals("Wild") || Globals.menuBattle){
			Globals.ShowObject (runBtn);
			runBtn.GetComponent<tk2dSpriteAnimator>().Play ("Continue_L");
		}
	}
	
	void Btn_RunOff(){
		Globals.HideObject (runBtn);
	}

	/*
	 * Menu Stuff
	 */

	void OpenActionSelect(){
		Globals.idleBtnTimerL = Time.time;
		Globals.HideObject (vsSymbol);
		Globals.ShowObject (battleActions);
		battleText.SendMessage ("ReadActionSelect");
	}
	
	void OpenMoveInfo(){
		sfx._Btn_Normal ();
		Globals.idleBtnTimerL = Time.time;
		Globals.HideObject (fightMenu);
		Globals.ShowObject (moveInfo);
		battleText.SendMessage ("Hide");
		bCam.SendMessage ("CameraAction", "Middle");
		bCam.SendMessage ("CamIdle", false);
	}
	
	void CancelFightMenu(){
		sfx._Btn_Cancel ();
		Globals.idleBtnTimerL = Time.time;
		Globals.HideObject (fightMenu);
		Globals.ShowObject (battleActions);
		// Cancelling undoes any party cycling done while the fight menu was open.
		Globals.SwapPonies ("p1",prevSelectedPony);
		battleText.SendMessage ("ReadActionSelect");

		GameObject.Find("P1_Stats").transform.FindChild ("PartyCount").SendMessage("Show");
		GameObject.Find("P2_Stats").transform.FindChild ("PartyCount").SendMessage("Show");
	}
	
	void CancelMoveInfo(){
		sfx._Btn_Cancel ();
		Globals.idleBtnTimerL = Time.time;
		Globals.HideObject (moveInfo);
		Globals.ShowObject (fightMenu);
		battleText.SendMessage ("ReadMoveSelect");
		bCam.SendMessage ("CamIdle", true);
	}
	
	void CancelStatsMenu(){
		sfx._Btn_Cancel ();
		Globals.idleBtnTimerL = Time.time;
		Globals.HideObject (statsMenu);
		Globals.ShowObject (battleActions);
		// The stats menu can also change the shown pony, so cancelling restores the saved slot.
		// The bag cancel below does not swap.
		Globals.SwapPonies ("p1",prevSelectedPony);
		battleText.SendMessage ("ReadActionSelect");

		GameObject.Find("P1_Stats").transform.FindChild ("PartyCount").SendMessage("Show");
		GameObject.Find("P2_Stats").transform.FindChild ("PartyCount").SendMessage("Show");
	}
	
	void CancelCapsMenu(){
		sfx._Btn_Cancel ();
		Globals.idleBtnTimerL = Time.time;
		Globals.HideObject (capsMenu);
		Globals.ShowObject (battleActions);
		battleText.SendMessage ("ReadActionSelect");

		GameObject.Find("P1_Stats").transform.FindChild ("PartyCount").SendMessage("Show");
		GameObject.Find("P2_Stats").transform.FindChild ("PartyCount").SendMessage("Show");
	}

	/*
	 * End Menu Stuff
	 */

	void BattleSetup(){

		// Meadow is the default arena. "Cave" is checked before "Houses", so a map name containing
		// both gets Cave_Dank.
		string arena = "Meadow";
		if(Globals.tileMapName.Contains("Cave")){
			arena = "Cave_Dank";
		}
		else if(Globals.tileMapName.Contains("Houses")){
			arena = "Gym_Iris";
		}
		arenaBackground.Play (arena);

		Globals.p2TrainerName = Globals.battleWho; //wild or someone
		
		SendMessage ("TotalPhaseReset");
	}
	
	void ExitBattle(){
		// Menu battles and games with no lives left return to the title screen. Every other battle
		// returns to the world.
		if (Globals.menuBattle || Globals.lives <= 0) {
			Spawn ("A_Trans_To_Title", new Vector3 (0, 0, -9));
		} else {
			Globals.Spawn("A_Trans_To_World", new Vector3(0,0,0), new Vector3(0,0,0));
		}
	}
	
	void Wait(float sec, string str){
		StartCoroutine (WaitTime (sec,str));
	}
	
	IEnumerator WaitTime(float sec, string str) {
		yield return new WaitForSeconds(sec);
	}
	
	/// <summary>
	/// Passes this object's position as the third argument to Globals.Spawn.
	/// </summary>
	void Spawn(string obj,Vector3 pos){
		Globals.Spawn (obj, pos, transform.position);
	}

	/// <summary>
	/// The icon shown is the one on the opposing side. When p1 is true, the P2 icon gets the count
	/// from multiHitCountP1.
	/// </summary>
	void MultiHit(bool p1){
		int hitCount = 0;
		if(p1){
			hitCount = Globals.multiHitCountP1;
		}
		else{
			hitCount = Globals.multiHitCountP2;
		}

		if(p1){
			GameObject.Find("MultiHitIcon_P2").SendMessage("MultiHit",hitCount);
			GameObject.Find("MultiHitIcon_P2").SendMessage("ViolentShake");
		}
		else{
			GameObject.Find("MultiHitIcon_P1").SendMessage("MultiHit",hitCount);
			GameObject.Find("MultiHitIcon_P1").SendMessage("ViolentShake");
		}
	}
}
