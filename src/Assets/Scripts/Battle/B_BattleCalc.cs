using UnityEngine;

/// <summary>
/// Static state for one battle turn. PlayTurn resolves the whole turn at once, then repeated
/// TurnResults calls play it back phase by phase.
/// </summary>
public class B_BattleCalc : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	/*++++++ This is the main turn manager, which determines the moves to run per turn ++++++*/
	#region MasterTurns
	public static int phaseStep = 1;
	/// <summary>
	/// Indexed by phaseStep - 1. Entries 0 to 7 belong to phases 1 to 8, and 8 and 9 are never set.
	/// </summary>
	public static bool[] skipPhase = new bool[10];
	public static int totalDamage;
	
	public static int totalP1HP;
	public static int totalP2HP;
	public static int startP1HP;
	public static int startP2HP;
	
	public static float percP1HP = 0.0f;
	public static float percP2HP = 0.0f;
	
	public static int p1_impact;
	public static int p2_impact;
	
	public static int selectedMove1;
	public static int selectedMove2;
	
	public static int swapTo1;
	public static int swapTo2;
	
	public static string atkr1;
	public static string atkr2;
	public static string defr1;
	public static string defr2;
	
	public static string p1ActiveMalady;
	public static string p2ActiveMalady;
	
	public static bool p1_KO = false;
	public static bool p2_KO = false;
	
	public static bool battleEnd = false;
	public static bool p1First = false;
	public static bool moveTextCalled = false;
	public static bool percTextP1Done = true;
	public static bool percTextP2Done = true;

	public static float hpBar1;
	public static float hpBar2;
	public static float hpTimer;
	public static float hpTotalTime;
	public static float drawTimeLimit;
	
	public static GameObject bt;
		
	// Turn 9/10 character SPD/PRI values
	public static bool p1_WillSwap = false;
	public static bool p2_WillSwap = false;
	
	public static int p1_SwapTo = 0;
	public static int p2_SwapTo = 0;
	
	public static int p1_SPD = 0;
	public static int p2_SPD = 0;
	
	public static int p1_Pri = 0;
	public static int p2_Pri = 0;
	
	public static int p1_Crit = 0;
	public static int p2_Crit = 0;
	
	public static string p1_AltStatU;
	public static string p2_AltStatU;
	public static string p1_AltStatT;
	public static string p2_AltStatT;
	
	public static string p1_Malady;
	public static string p2_Malady;
	public static string p1_Extra;
	public static string p2_Extra;
	
	public static bool p1_CritBonus = false;
	public static bool p2_CritBonus = false;
	
	public static int p1_MultiHits;
	public static int p2_MultiHits;
	
	public static bool p1_LockedOn = false;
	public static bool p2_LockedOn = false;
	
	public static bool p1_Evade = false;
	public static bool p2_Evade = false;
	
	public static int p1_Recover = 0;
	public static int p2_Recover = 0;
	
	public static string dataTurn = "TURN DATA: ";
	
	
	
	// This method runs at the start, and is responsible for gathering turn info
	public static void PlayTurn ()
	{
		// Game starts, gather turn information
		// Reset turn stats
		p1_Pri = 0;
		p2_Pri = 0;
		
		p1_Crit = 0;
		p2_Crit = 0;
		
		p1_AltStatU = string.Empty;
		p2_AltStatU = string.Empty;
		p1_AltStatT = string.Empty;
		p2_AltStatT = string.Empty;
		
		p1_Malady = string.Empty;
		p2_Malady = string.Empty;
		p1_Extra = string.Empty;
		p2_Extra = string.Empty;
		
		p1_CritBonus = false;
		p2_CritBonus = false;
		
		p1_MultiHits = 1;
		p2_MultiHits = 1;
		
		p1_LockedOn = false;
		p2_LockedOn = false;
		
		p1_Evade = false;
		p2_Evade = false;
		
		p1_Recover = 0;
		p2_Recover = 0;
		
		// Reset important variables
		phaseStep = 1;
		
		totalDamage = 0;
		
		p1_impact = 1;
		p2_impact = 1;
		
		p1_KO = false;
		p2_KO = false;
		battleEnd = false;
		
		p1_SwapTo = Globals.p1SwapTo;
		p2_SwapTo = Globals.p2SwapTo;
		
		p1ActiveMalady = "--";
		p2ActiveMalady = "--";
		
		totalP1HP = Globals.p1HPcur[Globals.p1PartyNum];
		totalP2HP = Globals.p2HPcur[Globals.p2PartyNum];
		
		startP1HP = totalP1HP;
		startP2HP = totalP2HP;
		
		hpBar1 = totalP1HP;
		hpBar2 = totalP2HP;
		
		hpTimer = 0.0f;
		hpTotalTime = 0.25f;
		
		bt = GameObject.Find ("BattleText");
		
		// Reset Globals variables
		Globals.hitFailedP1 = false;
		Globals.hitMissedP1 = false;
		Globals.hitCriticalP1 = false;
		
		Globals.hitFailedP2 = false;
		Globals.hitMissedP2 = false;
		Globals.hitCriticalP2 = false;
		
		// Load in turn 9/10 information to calculate turn/speed changes
		/***** Do Move Speed information *****/
		
		p1_WillSwap = Globals.p1WillSwap;
		p2_WillSwap = Globals.p2WillSwap;
		
		p1_SPD = Globals.p1StatSPD;
		p2_SPD = Globals.p2StatSPD;
		
		// A swapping side gets SPD 0, so only priority or Quick Strike can put it ahead.
		if (p1_WillSwap)
			p1_SPD = 0;
		
		if (p2_WillSwap)
			p2_SPD = 0;
		
		/***** Apply Priority change *****/
		
		PriorityCheck("p1"); p1_SPD += p1_Pri * 1000;
		PriorityCheck("p2"); p2_SPD += p2_Pri * 1000;
		
		/***** Check to see if SPD is equal (in case), add 1 to a random side, since game was built with random hits in mind *****/
		
		if (p1_SPD == p2_SPD)
		{
			if (p1_SPD > 0) {
				GameObject.Find("0MasterMind").SendMessage("HypeSlashReady");
			}
			
			if (Globals.GetRandom(1, 10) < 6)
				p1_SPD = p1_SPD + 1;
			else
				p2_SPD = p2_SPD + 1;
		}
		
		/***** Kick if they used Quick Strike *****/
		
		if (Globals.p1MoveName[Globals.p1SelectedMove].Equals ("Quick Strike")) {
			p1_SPD += 1000;
		}
		if (Globals.p2MoveName[Globals.p2SelectedMove].Equals ("Quick Strike")) {
			p2_SPD += 1000;
		}
		
		
		// Identify attacker as p1 or p2
		if (p1_SPD > p2_SPD)
		{
			p1First = true;
			
			// Identify attackers and defenders
			atkr1 = "p1";
			atkr2 = "p2";
			defr1 = "p2";
			defr2 = "p1";
			
			// We check for if they have chosen to swap or not
            if (p1_WillSwap)
                swapTo1 = p1_SwapTo;
            if (p2_WillSwap)
                swapTo2 = p2_SwapTo;
            
            // Check to see if they have chosen a move not to swap
			selectedMove1 = Globals.p1SelectedMove;
			selectedMove2 = Globals.p2SelectedMove;	
		}
		else
		{
			p1First = false;
			
			// Identify attackers and defenders
			atkr1 = "p2";
			atkr2 = "p1";
			defr1 = "p1";
			defr2 = "p2";
			
			// We check for if they have chosen to swap or not
            if (p2_WillSwap)
                swapTo1 = p2_SwapTo;
            if (p1_WillSwap)
                swapTo2 = p1_SwapTo;
			
			// Check to see if they have chosen a move not to swap
			selectedMove1 = Globals.p2SelectedMove;
			selectedMove2 = Globals.p1SelectedMove;
		}
		
		/***** Establish outcomes/"parameters" *****/
		OrderedBattleEvents ();
	}
	
	// This method runs depending on who is using the move, and how they are using it
	public static void UseMove (int mb, string atkr, string defr)
	{
		// Order matters. ExtraCalcs loads p1_Crit/p2_Crit, which CalcDamage reads for the critical
		// roll.
		totalDamage = 0;
		
		// If someone other than Tackle was used, update their GP by -1
		if (atkr.Equals ("p1") && !Globals.p1Tackle) {
			Globals.SetGP ("p1", Globals.p1GPcur [Globals.p1PartyNum, Globals.p1MoveGP] - 1);
		} else if (atkr.Equals ("p2") && !Globals.p2Tackle) {
			Globals.SetGP ("p2", Globals.p2GPcur [Globals.p2PartyNum, Globals.p2MoveGP] - 1);
		}
		
		// Code lines that check the status of the one who used the move
		AddBuffs (atkr, defr);
		
		// Code lines that check for other things and fire events
		ExtraCalcs (atkr, defr);
		
		// Code lines that check for any offensive/defensive buffs and their specified effect and crit chance
		CalcDamage (atkr, defr);
	}
	
	// This method checks for any buffs
	public static void AddBuffs (string atkr, string defr)
	{
		/***** We first perform OG damage calculation *****/
		if (atkr.Equals ("p1") && defr.Equals ("p2"))
		{
			if (Globals.p1HIT.Equals ("Contact")) {
				totalDamage += Globals.p1StatATK;
				totalDamage -= Globals.p2StatDEF;
			} else if (Globals.p1HIT.Equals ("Energy")) {
				totalDamage += Globals.p1StatEATK;
				totalDamage -= Globals.p2StatEDEF;
			}
		}
		else if (atkr.Equals ("p2") && defr.Equals ("p1"))
		{
			if (Globals.p2HIT.Equals ("Contact")) {
				totalDamage += Globals.p2StatATK;
				totalDamage -= Globals.p1StatDEF;
			} else if (Globals.p2HIT.Equals ("Energy")) {
				totalDamage += Globals.p2StatEATK;
				totalDamage -= Globals.p1StatEDEF;
			}
		}
		
		// Ability check
		AbilityCheck (atkr, defr);
		
		/***** Account for HIT type and POW *****/
		
		// If they use a status move, damage is null
		if (atkr.Equals("p1") && Globals.p1HIT.Equals("Status")) {
			totalDamage = 0;
			
			// We should set p1_impact/p2_impact to reflect effect
			if (defr.Equals("p1"))
				p1_impact = 0;
			else
				p2_impact = 0;
		}
		if (atkr.Equals("p2") && Globals.p2HIT.Equals("Status")) {
			totalDamage = 0;
			
			// We should set p1_impact/p2_impact to reflect effect
			if (defr.Equals("p1"))
				p1_impact = 0;
			else
				p2_impact = 0;
		}
		
		// If move is special and has no power, damage is null
		if (atkr.Equals ("p1") && Globals.p1POW == 0)
			totalDamage = 0;
		if (atkr.Equals ("p2") && Globals.p2POW == 0)
			totalDamage = 0;
		
		// Damage cannot be negative
		if (totalDamage < 0)
			totalDamage = 0;
	}
	
	// This method adds the priority of the selected move
	public static void PriorityCheck (string atkr)
	{
		string forMove = string.Empty;
		
		if (atkr.Equals ("p1"))
			forMove = Globals.p1MoveName [Globals.p1SelectedMove];
		else
			forMove = Globals.p2MoveName [Globals.p2SelectedMove];
		
		// Switches to MoveData only when another table is loaded. GetByRowCol reads whichever
		// table is current.
		if (!Globals.curCSV.Equals ("MoveData"))
			Globals.SetCSV (Globals.GetCSV ("MoveData"));
		
		string priVal = Globals.GetByRowCol (forMove, "Priority");
		
		if (atkr.Equals ("p1"))
			p1_Pri += Globals.ToInt (priVal);
		else
			p2_Pri += Globals.ToInt (priVal);
	}
	
	// This method checks for abilities
	public static void AbilityCheck (string atkr, string defr)
	{
	}
	
	// This method checks if there are any extra effects, since we need to perform calculations before damage impact
	public static void ExtraCalcs (string atkr, string defr)
	{
		bool isP1;
		
		if (atkr.Equals ("p1"))
			isP1 = true;
		else
			isP1 = false;
		
		string forMove = string.Empty;
		
		if (isP1)
			forMove = Globals.p1MoveName [Globals.p1SelectedMove];
		else
			forMove = Globals.p2MoveName [Globals.p2SelectedMove];
		
		if (!Globals.curCSV.Equals ("MoveData"))
			Globals.SetCSV (Globals.GetCSV ("MoveData"));
		
		// Save values of what will impact target here
		string csvCrit = Globals.GetByRowCol (forMove, "Critical");
		string csvAltU = Globals.GetByRowCol (forMove, "Altered Stats (User)");
		string csvAltT = Globals.GetByRowCol (forMove, "Altered Stats (Target)");
		string csvMal = Globals.GetByRowCol (forMove, "Malady");
		int csvMalChance = Globals.ToInt (Globals.GetByRowCol (forMove, "Chance"));
		string csvExtra = Globals.GetByRowCol (forMove, "Extra");
		
		if (isP1) {
			p1_Crit = Globals.ToInt (csvCrit);
			
			p1_AltStatU = csvAltU;
			p1_AltStatT = csvAltT;
			
			p1_Malady = csvMal;
			p1_Extra = csvExtra;
		} else {
			p2_Crit = Globals.ToInt (csvCrit);
			
			p2_AltStatU = csvAltU;
			p2_AltStatT = csvAltT;
			
			p2_Malady = csvMal;
			p2_Extra = csvExtra;
		}
	}
	
	// This is the actual damage est
	public static void CalcDamage (string atkr, string defr)
	{
		Globals.attacker = atkr;
		Globals.defender = defr;
		
		int p1Acc = 0, p2Acc = 0;
		
		// An accuracy of "--" is treated as 100.
		if (Globals.p1MoveACC.Equals ("--"))
			p1Acc = 100;
		else
			p1Acc = Globals.ToInt (Globals.p1MoveACC);
		
		if (Globals.p2MoveACC.Equals ("--"))
			p2Acc = 100;
		else
			p2Acc = Globals.ToInt (Globals.p2MoveACC);
		
		// Get damage from P1's side
		if (atkr.Equals ("p1") && defr.Equals ("p2"))
		{
			// Get a measure of how effective this move is
			GameObject.Find("P2_Pony").SendMessage("SyncImpact", p2_impact);
			
			// POW times matchup, truncated. POW 40 at 1.5 adds 60 to the base.
			totalDamage += (int)(Globals.p1POW * Globals.GetMatchUp());
			
			SetClassMatchVs (false);
			
			// Fail and miss flags land on the defender's side: p1 attacking sets the P2 flags. The
			// crit roll still runs after damage is zeroed, so a crit can be flagged on 0 damage.
			if (Globals.GetMatchUp() <= 0.0f) {
				Globals.hitFailedP2 = true;
				totalDamage = 0;
			}
			
			// Check if this move misses
			if (Globals.GetRandom(0, 100) > p1Acc) {
				Globals.hitMissedP2 = true;
				totalDamage = 0;
			}
			
			// Check if there's random change it was critical
			if (Globals.GetRandom(0, 100) <= CriticalRatio(p1_Crit)) {
				Globals.hitCriticalP1 = true;
				
				CriticalDamage(true);
			}
			
			// The multi-hit count multiplies after the critical bonus. A count of 0 leaves damage
			// as it is.
			if (Globals.multiHitCountP1 > 0) {
				totalDamage *= Globals.multiHitCountP1;
			}
			
			// Actual damage take place
			totalP2HP -= totalDamage;
			
			if (totalP2HP < 0)
				totalP2HP = 0;
			
			// Share of max HP lost this turn. Start 80, end 50 and max 100 give 30.
			Globals.percHP_P2 = (float)(startP2HP - totalP2HP) / Globals.p2HPmax * 100.0f;
			
			/***** If the move scores a critical hit, against any super-effective matchup, WOW!!! *****/
			
			if ((Globals.hitCriticalP1 && Globals.GetMatchUp() >= 2.0f) || (Globals.GetMatchUp() > 2.0f || Globals.percHP_P2 >= 75.0f))
			{
				GameObject.Find("P1_Pony").SendMessage("HypeSlashReady");
			}
		}
		else if (atkr.Equals ("p2") && defr.Equals ("p1"))
		{
			// Get a measure of how effective this move is
			GameObject.Find("P1_Pony").SendMessage("SyncImpact", p1_impact);
			
			totalDamage += (int)(Globals.p2POW * Globals.GetMatchUp());
			
			SetClassMatchVs (true);
			
			if (Globals.GetMatchUp() <= 0.0f) {
				Globals.hitFailedP1 = true;
				totalDamage = 0;
			}
			
			// Check if this move misses
			if (Globals.GetRandom(0, 100) > p2Acc) {
				Globals.hitMissedP1 = true;
				totalDamage = 0;
			}
			
			// Check if there's random change it was critical
			if (Globals.GetRandom(0, 100) <= CriticalRatio(p2_Crit)) {
				Globals.hitCriticalP2 = true;
				
				CriticalDamage(false);
			}
			
			if (Globals.multiHitCountP2 > 0) {
				totalDamage *= Globals.multiHitCountP2;
			}
			
			// Actual damage take place
			totalP1HP -= totalDamage;
			
			if (totalP1HP < 0)
				totalP1HP = 0;
			
			Globals.percHP_P1 = (float)(startP1HP - totalP1HP) / Globals.p1HPmax * 100.0f;
			
			/***** If the move scores a critical hit, against any super-effective matchup, WOW!!! *****/
			
			if ((Globals.hitCriticalP2 && Globals.GetMatchUp() >= 2.0f) || (Globals.GetMatchUp() > 2.0f || Globals.percHP_P1 >= 75.0f))
			{
				GameObject.Find("P2_Pony").SendMessage("HypeSlashReady");
			}
		}
		
		// Check for any special conditions on the move used
		CheckSpecialMove (atkr, defr);
		
		// We reset everything
		Globals.multiHitCountP1 = 0;
		Globals.multiHitCountP2 = 0;
		
		// Both impacts are recomputed from the last matchup and attacker.
		Impactor ("p1");
		Impactor ("p2");
	}
	
	// This method sets the match up into a readable format
	public static void SetClassMatchVs (bool p1)
	{
		float matchUp = Globals.GetMatchUp();
		
		if (p1)
		{
			// We set the matchup for P1 Class vs. P2's current Class
			
			if (matchUp <= 0.0f)
				Globals.classMatchVs_P1 = "Fail";
			else if (matchUp < 1.0f)
				Globals.classMatchVs_P1 = "Weak";
			else if (matchUp > 1.0f)
				Globals.classMatchVs_P1 = "Super";
			else
				Globals.classMatchVs_P1 = "Norm";
		}
		else
		{
			// We set the matchup for P2 Class vs. P1's current Class
			
			if (matchUp <= 0.0f)
				Globals.classMatchVs_P2 = "Fail";
			else if (matchUp < 1.0f)
				Globals.classMatchVs_P2 = "Weak";
			else if (matchUp > 1.0f)
				Globals.classMatchVs_P2 = "Super";
			else
				Globals.classMatchVs_P2 = "Norm";
		}
	}
	
	// Use integer returned from CSV file
	public static int CriticalRatio (int c)
	{
		// A ratio of 0 or any unlisted value gives 6. A ratio of 4 gives 100.
		if (c == 1)
			return 12;
		if (c == 2)
			return 25;
		if (c == 3)
			return 50;
		if (c == 4)
			return 100;
		
		return 6;
	}
	
	// Use critical damage (currently set to 150%)
	public static void CriticalDamage (bool p1)
	{
		float damageRatio = 1.5f;
		
		// If p1 or p2 has a crit bonus, increase the critical multiplier by another 50% for a total of 225%
		if ((p1 && p1_CritBonus) || (!p1 && p2_CritBonus))
			damageRatio = damageRatio * 1.5f;
		
		// Truncates. Damage 25 becomes 37 at 1.5, or 56 with the crit bonus at 2.25.
		totalDamage = (int)(totalDamage * damageRatio);
	}
	
	// This is to set impact, based on how well a match up performs out
	public static void Impactor (string defr)
	{
		// Impact is 2 when neutral, 4 when super effective, 1 when weak, and 0 for a status move,
		// miss or fail. Globals.attacker comes from the last CalcDamage.
		if (defr.Equals("p1"))
			p1_impact = 2;
		else
			p2_impact = 2;
		
		float matchUp = Globals.GetMatchUp();
		
		if (matchUp > 1.0f) {
			if (defr.Equals("p1"))
				p1_impact = 4;
			else
				p2_impact = 4;
		}
		
		if (matchUp < 1.0f) {
			if (defr.Equals("p1"))
				p1_impact = 1;
			else
				p2_impact = 1;
		}
		
		if (Globals.attacker.Equals("p1")) {
			if (Globals.p1HIT.Equals("Status") || Globals.hitMissedP2 || Globals.hitFailedP2)
			{
				if (defr.Equals("p1"))
					p1_impact = 0;
				else
					p2_impact = 0;
			}
		} else if (Globals.attacker.Equals("p2")) {
			if (Globals.p2HIT.Equals("Status") || Globals.hitMissedP1 || Globals.hitFailedP1)
			{
				if (defr.Equals("p1"))
					p1_impact = 0;
				else
					p2_impact = 0;
			}
		}
	}
	
	// Impact particles spawn
	public static void ImpactParticles (string who)
	{
		// Impact 0 spawns nothing. The z of -4 places the cloud behind the pony.
		int impact = 2;
		
		if (Globals.defender.Equals("p1"))
			impact = p1_impact;
		else
			impact = p2_impact;
		
		if (impact > 0)
		{
			Vector3 toSpawnP = GameObject.Find ("P1_Pos").transform.FindChild("Center").transform.position;
			
			if (Globals.defender.Equals("p2")) {
				toSpawnP = GameObject.Find ("P2_Pos").transform.FindChild("Center").transform.position;
			}
			
			// Determine which particle to spawn, based on affected pony/class
			string pCloud = "Particles/Parti_";
			string sCloud = "Particles/Parti_";
			
			if (Globals.attacker.Equals("p1")) {
				pCloud = pCloud + P_MoveData.GetMovePClass(Globals.p1MoveName[Globals.p1SelectedMove]);
				sCloud = sCloud + P_MoveData.GetMoveSClass(Globals.p1MoveName[Globals.p1SelectedMove]);
			} else if (Globals.attacker.Equals("p2")) {
				pCloud = pCloud + P_MoveData.GetMovePClass(Globals.p2MoveName[Globals.p2SelectedMove]);
				sCloud = sCloud + P_MoveData.GetMoveSClass(Globals.p2MoveName[Globals.p2SelectedMove]);
			}
			
			toSpawnP = new Vector3 (toSpawnP.x, toSpawnP.y, -4); // We do this to have it spawn behind pony
			
			if (who.Equals("p1") && !Globals.hitMissedP1 && !Globals.hitFailedP1)
				Globals.Spawn(pCloud, toSpawnP, new Vector3(0, 0, 0));
			
			if (who.Equals("p2") && !Globals.hitMissedP2 && !Globals.hitFailedP2)
				Globals.Spawn(sCloud, toSpawnP, new Vector3(0, 0, 0));
		}
	}
	
	// This method checks if there are any special conditions, named by move type
	public static void CheckSpecialMove (string atkr, string defr)
	{
	}
	
	// This method helps maintain order
	public static void CheckKO (bool prePhase6)
	{
		if (totalP1HP <= 0)
			p1_KO = true;
		if (totalP2HP <= 0)
			p2_KO = true;
		
		if (p1_KO || p2_KO)
		{
			if (prePhase6)
			{
				// A KO before phase 6 skips phases 6 to 8 (indexes 5 to 7).
				for (int i = 5; i <= 7; i++)
				{
					skipPhase[i] = true;
				}
			}
		}
	}
	
	public static void DrawConditions ()
	{
		// The p1KOs/p2KOs flags keep a pony from being knocked out twice. When both sides are at
		// 0, p2 is handled first.
		if (Globals.p2HPcur[Globals.p2PartyNum] <= 0 && !Globals.p2KOs[Globals.p2PartyNum]
				    || Globals.p1HPcur[Globals.p1PartyNum] <= 0 && !Globals.p1KOs[Globals.p1PartyNum])
		{
			if (Globals.p2HPcur[Globals.p2PartyNum] <= 0 && !Globals.p2Defeated)
			{
				Globals.KO("p2");
				SetPhase("KOP2");
				CloseMoveEffectText();
			}
			else if (Globals.p1HPcur[Globals.p1PartyNum] <= 0 && !Globals.p1Defeated)
			{
				Globals.KO("p1");
				SetPhase("KOP1");
				CloseMoveEffectText();
			}
		}
		else
		{
			// The effect text is shown once per hit. Phases 3 and 6 clear the flag.
			if (!moveTextCalled)
			{
				MoveEffectText ();
				
				moveTextCalled = true;
			}
		}
		
		if (Globals.phase.Equals("HitP1")) {
			DrawHealth ("p1");
		}
		
		if (Globals.phase.Equals("HitP2")) {
			DrawHealth ("p2");
		}
	}
	
	// The status texts that are accompanied by the move used
	public static void MoveEffectText()
	{
		string foundTxt = "TxtWord_";
		string foundTxtHealth = "TxtHealth_";
		bool p1AtkP2;
		
		// Any phase other than HitP1 or HitP2 uses the P2 texts.
		if (Globals.phase.Equals("HitP1"))
			p1AtkP2 = true;
		else if (Globals.phase.Equals("HitP2"))
			p1AtkP2 = false;
		else
			p1AtkP2 = false;
		
		if (p1AtkP2)
		{
			foundTxt += "P1";
			foundTxtHealth += "P1";
		}
		else
		{
			foundTxt += "P2";
			foundTxtHealth += "P2";
		}
		
		string toDo = "Text";
		
		if (p1AtkP2)
		{
			if (Globals.hitMissedP1)
				toDo += "Miss";
			else
				toDo += Globals.classMatchVs_P1;
		}
		else
		{
			if (Globals.hitMissedP2)
				toDo += "Miss";
			else
				toDo += Globals.classMatchVs_P2;
		}
		
		// A miss or Fail shows one message. Otherwise the condition list and the health texts run.
		if ((p1AtkP2 && Globals.hitMissedP1) || (!p1AtkP2 && Globals.hitMissedP2) || toDo.Contains ("TextFail")) {
			GameObject.Find(foundTxt).SendMessage(toDo);
		} else {
			GameObject.Find(foundTxt).SendMessage("CountConditions");
			GameObject.Find(foundTxt).SendMessage("NextCondition");
			
			GameObject.Find(foundTxtHealth).SendMessage("TextWeak");
			GameObject.Find(foundTxtHealth).SendMessage("TextHealthPerc", p1AtkP2);
		}
	}
	
	public static void CloseMoveEffectText ()
	{
	}
	
	public static void DrawHealth (string defr)
	{
		hpTotalTime = 0.25f;
		
		if ((defr.Equals("p1") && (Globals.hitFailedP1 || Globals.hitMissedP1)) || (defr.Equals("p2") && (Globals.hitFailedP2 || Globals.hitMissedP2))) {
			hpTotalTime = 1.0f;
		}
		
		// The timer is one frame's delta, not a running total, so each frame eases from the
		// current HP. At 60 fps over 0.25 s, each step covers about 6.7% of the remaining gap. A
		// miss or fail uses 1.0 s, which eases more slowly.
		hpTimer = Time.deltaTime;
		
		float progress = hpTimer / hpTotalTime;
		
		if (defr.Equals ("p1")) {
			if (totalP1HP <= hpBar1) {
				hpBar1 = Mathf.Lerp(Globals.p1HPcur[Globals.p1PartyNum], totalP1HP, progress);
				Globals.p1HPcur[Globals.p1PartyNum] = (int)hpBar1;
				
				if (hpBar1 <= totalP1HP) {
					Globals.p1HPcur[Globals.p1PartyNum] = totalP1HP;
					
					NextStep();
				}
			} else if (totalP1HP > hpBar1) {
				hpBar1 = Mathf.Lerp(Globals.p1HPcur[Globals.p1PartyNum], totalP1HP, progress);
				Globals.p1HPcur[Globals.p1PartyNum] = (int)hpBar1;
				
				if (hpBar1 >= totalP1HP) {
					Globals.p1HPcur[Globals.p1PartyNum] = totalP1HP;
					
					NextStep();
				}
			}
		} else {
			if (totalP2HP <= hpBar2) {
				hpBar2 = Mathf.Lerp(Globals.p2HPcur[Globals.p2PartyNum], totalP2HP, progress);
				Globals.p2HPcur[Globals.p2PartyNum] = (int)hpBar2;
				
				if (hpBar2 <= totalP2HP) {
					Globals.p2HPcur[Globals.p2PartyNum] = totalP2HP;
					
					NextStep();
				}
			} else if (totalP2HP > hpBar2) {
				hpBar2 = Mathf.Lerp(Globals.p2HPcur[Globals.p2PartyNum], totalP2HP, progress);
				Globals.p2HPcur[Globals.p2PartyNum] = (int)hpBar2;
				
				if (hpBar2 >= totalP2HP) {
					Globals.p2HPcur[Globals.p2PartyNum] = totalP2HP;
					
					NextStep();
				}
			}
		}
	}
	
	// Methods for gathering results and steps
	public static void OrderedBattleEvents ()
	{
		// All skip flags are cleared each turn before the swap checks.
		for (int i = 0; i < 10; i++)
		{
			skipPhase[i] = false;
		}
		
		// No swap for the first mover skips phase 1 (index 0).
		if ((atkr1.Equals("p1") && p1_WillSwap) || (atkr1.Equals("p2") && p2_WillSwap)) {
			Globals.SwapPonies(atkr1, swapTo1);
		} else {
			skipPhase[0] = true;
		}
		
		if ((atkr2.Equals("p1") && p1_WillSwap) || (atkr2.Equals("p2") && p2_WillSwap)) {
			Globals.SwapPonies(atkr2, swapTo2);
		} else {
			skipPhase[1] = true;
		}
		
		UseMove(selectedMove1, atkr1, defr1);
		
		CheckKO(true);
		
		if (!p1_Malady.Equals(" ")) {
		}
		
		if (!p2_Malady.Equals(" ")) {
		}
		
		CheckKO(true);
		// The second move is used only if its user isn't knocked out.
		if ((atkr2.Equals("p1") && !p1_KO) || (atkr2.Equals("p2") && !p2_KO))
		{
			UseMove(selectedMove2, atkr2, defr2);
			
			CheckKO(false);
			
			if (!p1_Malady.Equals(" ")) {
			}
			
			if (!p2_Malady.Equals(" ")) {
			}
			
			CheckKO(false);
		}
		
		// HP percentages are printed negated, as a loss.
		dataTurn = "TURN DATA: \nP1 MOVE: " + Globals.p1PrintedMove[Globals.p1SelectedMove] + " | " + Globals.classMatchVs_P2
			+ "\nP2 MOVE: " + Globals.p2PrintedMove[Globals.p2SelectedMove] + " | " + Globals.classMatchVs_P1
				+ "\nP1 SPD: " + p1_SPD + "  |  P2 SPD: " + p2_SPD
				+ "\nP1 Crit: " + Globals.hitCriticalP1 + "  |  P2 Crit: " + Globals.hitCriticalP2
				+ "\nP1 Miss: " + Globals.hitMissedP1 + "  |  P2 Miss: " + Globals.hitMissedP2
				+ "\nP1 FailRegister: " + Globals.hitFailedP1 + "  |  P2 FailRegister: " + Globals.hitFailedP2
				+ "\nP1 HP Start: " + startP1HP + "  |  P1 HP End: " + totalP1HP + "  |  %: " + (-1 * (int)(Globals.percHP_P1))
				+ "\nP2 HP Start: " + startP2HP + "  |  P2 HP End: " + totalP2HP + "  |  %: " + (-1 * (int)(Globals.percHP_P2)) 
				+ "\n~~~~~~~~~~~~~~~~~~~~~~";
		
		print(dataTurn);
	}
	
	public static void NextStep ()
	{
		// Steps 5 and 8 advance only when the text for the current hit is done. Anything outside 1
		// to 9 becomes 9, so a 10 set by EndAllSteps drops back to 9 on the next call.
		if (phaseStep == 5 || phaseStep == 8) {
			if (Globals.phase.Equals ("HitP1") && percTextP1Done)
				phaseStep++;
			if (Globals.phase.Equals ("HitP2") && percTextP2Done)
				phaseStep++;
		} else {
			phaseStep++;
		}
		
		if (phaseStep > 9 || phaseStep < 1)
			phaseStep = 9;
	}
	
	public static void EndSteps ()
	{
		phaseStep = 9;
	}
	
	public static void EndAllSteps ()
	{
		// NextStep never reaches 10 by itself.
		phaseStep = 10; // To close off battle, we need an extra step, not to overlap other parts of the code...
	}
	
	public static void SetPhase (string str)
	{
		GameObject.Find("0MasterMind").SendMessage("SetPhase", str);
		
		CloseMoveEffectText();
	}
	
	public static void TurnResults ()
	{
		Globals.turnOngoing = true;
		
		// We skip some phases if indicated
		if (!skipPhase[phaseStep - 1])
		{
			// Swapping phase
			if (phaseStep == 1) {
				// TurnResults is called repeatedly, so SetPhase fires only when the phase changes.
				if (!Globals.phase.Equals("Swap" + atkr1.ToUpper())) {
					SetPhase("Swap" + atkr1.ToUpper());
				}
			}
			if (phaseStep == 2) {
				if (!Globals.phase.Equals("Swap" + atkr2.ToUpper())) {
					SetPhase("Swap" + atkr2.ToUpper());
				}
			}
			
			// Attack phase 1
			if (phaseStep == 3) {
				if (!Globals.phase.Equals(atkr1.ToUpper() + "Attack")) {
					SetPhase(atkr1.ToUpper() + "Attack");
					
					moveTextCalled = false;
				}
			}
			if (phaseStep == 4) {
				
				if (!Globals.phase.Equals("Hit" + defr1.ToUpper())) {
					SetPhase("Hit" + defr1.ToUpper());
					
					// Gives steps 5 and 8 at most 180 calls to finish drawing.
					drawTimeLimit = 180;
				}
			}
			if (phaseStep == 5) {
				DrawConditions();
				
				drawTimeLimit = drawTimeLimit - 1;
			}
			
			// Attack phase 2
			if (phaseStep == 6) {
				if (!Globals.phase.Equals(atkr2.ToUpper() + "Attack")) {
					CloseMoveEffectText(); SetPhase(atkr2.ToUpper() + "Attack");
					
					moveTextCalled = false;
				}
			}
			if (phaseStep == 7) {
				if (!Globals.phase.Equals("Hit" + defr2.ToUpper())) {
					SetPhase("Hit" + defr2.ToUpper());
					
					drawTimeLimit = 180;
				}
			}
			if (phaseStep == 8) {
				DrawConditions();
				
				drawTimeLimit = drawTimeLimit - 1;
			}
		}
		else
		{
			NextStep(); // Terminator to skip phase...
		}
		
		// End turn
		if (phaseStep == 9) {
			if (!Globals.phase.Equals("EndTurns")) {
				CloseMoveEffectText();
				SetPhase ("EndTurns");
			}
		}
		
		// End match
		if (phaseStep == 10) {
			if (!Globals.phase.Equals("EndMatch")) {
				CloseMoveEffectText();
				SetPhase ("EndMatch");
			}
		}
		
		// We skip to next step if time is limited
		if (phaseStep == 5 || phaseStep == 8)
		{
			// When the countdown runs out, the step advances even if the HP bar hasn't settled.
			if (drawTimeLimit <= 0)
			{
				phaseStep ++;
			}
		}
		
		if (Globals.phase.Equals("EndTurns")) {
			// EndTurns switches straight to Stats and reopens action select in the same call.
			Globals.turnOngoing = false;
			SetPhase("Stats");
			
			// End turn procedures here
			GameObject.Find("0MasterMind").SendMessage("OpenActionSelect");
		} else if (Globals.phase.Equals("EndMatch")) {
			Globals.turnOngoing = false;
			
			if (Globals.p2Defeated)
			{
				SetPhase("WinP1");
				print("Winner!");
			}
			
			else if (Globals.p1Defeated)
			{
				SetPhase("WinP2");
				print("Loser!");
			}
		}
	}
	#endregion
}
