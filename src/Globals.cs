/*
 * Holds the game's shared state in static fields and provides static helpers that set up battles,
 * swap active ponies, record knockouts and fill text templates. SetupBattle picks or loads both
 * teams and resets each side's status and buffs. It then makes each of the three party slots
 * active in turn through SwapPonies, which reloads pony and move data through SetBattle, and fills
 * that slot's HP and GP. Both sides end on slot 1. Several helpers pick a side by the strings "p1"
 * and "p2". Class-match and species lookups share one CSV reader and reload it only when curCSV
 * names another table. Scene objects are reached by name through GameObject.Find and SendMessage.
 */
using UnityEngine;
using System.Collections.Generic;

public class Globals : MonoBehaviour {

public static bool autosave = false;
	
public static bool landscape = true;

public static bool bigLunge = false;

public static bool internetOn = false;

public static bool timeSynced = false;

public static bool paused = false;

public static float playtime = 1;

public static int pickFile = 1;

public static int playFile = 1;

public static int sfxCount = 0;

public static int bgmCount = 0;

/// <summary>
/// Name of the CSV table last requested through GetCSV. GetMatchUp, IsPonyWeakToThis and
/// GetSpeciesByDex compare against it so they reload the reader only when it holds a different
/// table.
/// </summary>
public static string curCSV = " ";

public static char[] delimiterChar = {'|'};

/// <summary>
/// Guard for PrintText: while true, further PrintText calls do nothing. PrintText sets it but never
/// clears it.
/// </summary>
public static bool tBoxOn = false;

public static bool demoV = false;

public static Vector3 savedXY = new Vector3(0f,0f,-5f);

/// <summary>
/// Current scene name. SetScene moves the old value into pScene, and SetupBattle treats "Battle" as
/// a retry of the same fight.
/// </summary>
public static string cScene = "Title";

public static string pScene = "Title";

public static string doorID = "A";

public static string doorFL = "_F1";

public static string tileMapName = "PintoTown";

public static string tileMapNameNext = "PintoTown";

public static bool forceDoorDirection = false;

public static int doorDirection = 1;

public static string routeName = "Pinto Town";

public static float blendShiftX = 0f;

public static float blendShiftY = 0f;

//Battle globals

public static bool inBattle = true;

public static bool battleStart = false;

public static bool menuBattle = false;

public static string battleWho = "Rival Yotes";

public static bool p1Defeated = false;

public static bool p2Defeated = false;

/// <summary>
/// Set by WillSwapToPony when a different slot is chosen; KO clears it for the side that was
/// knocked out.
/// </summary>
public static bool p1WillSwap = false;

public static bool p1MAL = false;

public static bool p1SLP = false;

public static bool p1Tackle = false;

public static int lastP1Pony;

public static bool p2WillSwap = false;

public static bool p2MAL = false;

public static bool p2SLP = false;

public static bool p2Tackle = false;

public static int lastP2Pony;

//Overworld Globals

public static int p1Direction = 1;

//Temp Globals

public static int lives = 1;

public static int level = 1;

public static int onlineMatches = 0;

public static bool panic = false;

public static int p1Hand = 1;

public static int p2Hand = 1;

public static int whichHand = 1;

public static int whichChose = 1;

public static bool waiting = false;

public static bool killPirates = false;

public static bool actPromptOn = false;

public static bool menuOn = false;

// ________________________________________________________________________
// = = = = = = = = = = = = = = WORLD GLOBALS = = = = = = = = = = = = = = = =
public static int roomW = 54;

public static int roomH = 46;

public static int wallBorderW = 1;

public static int wallBorderH = 1;

/// <summary>
/// Sized when the field is initialised, using roomW and roomH (declared above, so already 54 and
/// 46). Changing roomW or roomH later does not resize this array.
/// </summary>
public static bool[,] room = new bool[roomW,roomH];

/// <summary>
/// Chooses the player pronouns that GetDecodedText substitutes for &lt;his&gt;, &lt;he&gt;,
/// &lt;His&gt; and &lt;He&gt;.
/// </summary>
public static bool maleAvatar = true;

public static bool running = false;

public static bool surfing = false;

public static bool textboxON = false;

public static bool choiceBoxON = false;

public static string textboxID = "Demo";

public static string curWorldObj = System.String.Empty;

/// <summary>
/// Same as maleAvatar, but for the _2 pronoun tokens used for other characters.
/// </summary>
public static bool maleNPC = true;

public static bool lastTextPage = false;

//Battle triggering vars
public static string displayNameID = " ";

public static string battleType = "Trainer";

public static bool battleReady = false;

//Battle Text Globals
public static string phase = "IntroFade";

public static string curMoveObj = "MoveObj_";

/// <summary>
/// "p1" or "p2". GetMatchUp reads the move classes of this side and the pony classes of the
/// defender side.
/// </summary>
public static string attacker = "p1";

public static string defender = "p2";

public static bool phaseBegan = false;

public static bool phaseEnded = false;

public static bool turnOngoing = false;

public static float idleBtnTimer = 0f;

public static float idleBtnTimerL = 0f;

//P1 Globals

public static int p1SelectedMove = 0;

public static int p1Lv;

public static string p1ClassP;

public static string p1ClassS;

public static string p1TrainerName;

/// <summary>
/// Filled from Saves in SetupBattle and substituted for &lt;PonyName&gt;.
/// </summary>
public static string p1FullName;

public static string p1Name;

public static string p1Pony;

public static string p1NextPony;

public static string p1MoveACC;

public static string p1HIT;

public static string p1MovePclass;

public static string p1MoveSclass;

public static string p1MoveInfo;

public static string p1Ability;

public static string p1Size;

public static string p1Malady;

public static int p1HPmax;

public static int p1GPmax;

/// <summary>
/// Used by SetGP as the move column of p1GPcur, so it must stay within 0..3.
/// </summary>
public static int p1MoveGP = 0;

public static int p1POW;

/// <summary>
/// Active party slot, 0..2. It indexes ponyPartyP1 and p1KOs and selects the row of p1GPcur.
/// </summary>
public static int p1PartyNum;

/// <summary>
/// Slot shown before the last swap. WillSwapToPony compares against it, and DrawSwappedPony
/// refreshes it.
/// </summary>
public static int p1OldPartyNum;

public static int p1SwapTo;

public static int p1PoolNum;

public static int p1StatATK;

public static int p1StatDEF;

public static int p1StatEATK;

public static int p1StatEDEF;

public static int p1StatSPD;

public static int p1StatACC;

public static int p1StatEVA;

/// <summary>
/// Four move slots, indexed by p1SelectedMove. A "--" entry hides that slot's button in
/// SetMoveBtnColors.
/// </summary>
public static string[] p1MoveName = new string[4];

public static string[] p1PrintedMove = new string[4];

/// <summary>
/// Only player 1 has text-size strings. SetPrintedMoveNames fills them from "---------- MoveSize_"
/// keys.
/// </summary>
public static string[] p1MoveTextSize = new string[4];

public static string[] p1SubMalady = new string[9];

/// <summary>
/// Current HP for each of the three party slots, filled from p1HPmax during SetupBattle.
/// </summary>
public static int[] p1HPcur = new int[3];

/// <summary>
/// GP per [party slot, move slot]: 3 slots by 4 moves. HasGP reads [p1PartyNum, p1SelectedMove] and
/// SetGP writes [p1PartyNum, p1MoveGP].
/// </summary>
public static int[,] p1GPcur = new int[3,4];

public static float[] p1BuffATK = new float[3];

public static float[] p1BuffEATK = new float[3];

public static float[] p1BuffDEF = new float[3];

public static float[] p1BuffEDEF = new float[3];

public static float[] p1BuffSPD = new float[3];

public static float[] p1BuffEVA = new float[3];

public static float p1BuffACC = 0.0f;

public static int [] p1BuffStageATK = new int[3];

public static int [] p1BuffStageEATK = new int[3];

public static int [] p1BuffStageDEF = new int[3];

public static int [] p1BuffStageEDEF = new int[3];

public static int [] p1BuffStageSPD = new int[3];

public static int [] p1BuffStageEVA = new int[3];

public static int p1BuffStageACC = 0;

/// <summary>
/// Knocked-out flags per party slot. When all three are true, KO sets p1Defeated.
/// </summary>
public static bool[] p1KOs = new bool[3];

/// <summary>
/// Cleared together with p1KOs when a team is reused. For player 2, CheckNullPonies sets it on
/// empty party slots.
/// </summary>
public static bool[] p1NullGem = new bool[3];

public static bool activeP1Move = false;

//P2 Globals

public static int p2SelectedMove = 0;

public static int p2Lv;

public static string p2ClassP;

public static string p2ClassS;

public static string p2TrainerName;

public static string p2Name;

public static string p2Pony;

/// <summary>
/// Pony shown before the last SwapPonies on player 2's side, substituted for &lt;OldEnemyPony&gt;.
/// </summary>
public static string p2PrevPony;

public static string p2NextPony;

public static string p2MoveACC;

public static string p2HIT;

public static string p2MovePclass;

public static string p2MoveSclass;

public static string p2MoveInfo;

public static string p2Ability;

public static string p2Size;

public static string p2Malady;

public static int p2HPmax;

public static int p2GPmax;

public static int p2MoveGP = 0;

public static int p2POW;

public static int p2PartyNum;

public static int p2OldPartyNum;

public static int p2SwapTo;

public static int p2PoolNum;

public static int p2StatATK;

public static int p2StatDEF;

public static int p2StatEATK;

public static int p2StatEDEF;

public static int p2StatSPD;

public static int p2StatACC;

public static int p2StatEVA;

public static string[] p2MoveName = new string[4];

public static string[] p2PrintedMove = new string[4];

public static string[] p2SubMalady = new string[9];

public static int[] p2HPcur = new int[3];

public static int[,] p2GPcur = new int[3,4];

public static float[] p2BuffATK = new float[3];

public static float[] p2BuffEATK = new float[3];

public static float[] p2BuffDEF = new float[3];

public static float[] p2BuffEDEF = new float[3];

public static float[] p2BuffSPD = new float[3];

public static float[] p2BuffEVA = new float[3];

public static float p2BuffACC = 0.0f;

public static int [] p2BuffStageATK = new int[3];

public static int [] p2BuffStageEATK = new int[3];

public static int [] p2BuffStageDEF = new int[3];

public static int [] p2BuffStageEDEF = new int[3];

public static int [] p2BuffStageSPD = new int[3];

public static int [] p2BuffStageEVA = new int[3];

public static int p2BuffStageACC = 0;

public static bool[] p2KOs = new bool[3];

public static bool[] p2NullGem = new bool[3];

//Inventory Globals

public static int[] itemStock = new int[16];

/// <summary>
/// Fifteen entries, matching the loop bound in SetupWorld. itemStock, above, has sixteen and is not
/// cleared there.
/// </summary>
public static int[] itemCaps = new int[15];

public static int[] healthCaps = new int[25];

public static int[] battleEquips = new int[75];

public static int[] moveTutors = new int[100];

public static int[] captureGems = new int[20];

//Party Globals

public static string[] ponyPartyP1 = new string[3];

/// <summary>
/// Occupancy flags copied from Saves alongside the party IDs in AssignPlayerTeam.
/// </summary>
public static bool[] ponyPartyOcc = new bool[3];

/// <summary>
/// Six pool entries, from which PickRandomTeams draws three party members.
/// </summary>
public static string[] ponyPoolP1 = new string[6];

public static bool[] ponyPoolOcc = new bool[6];

public static List<string> txtList = new List<string>();

public static int miniPonyRotation = 1;

public static string[] ponyPartyP2 = new string[3];

public static string[] ponyPoolP2 = new string[6];

//Ranking Point System Globals

public static int lvlExp;

public static int cExp;

public static int mExp;

//Meters

public static float percHP_P1;

public static float percHP_P2;

// = = = = = = = = = = = = = ** CLASSMATCH ** = = = = = = = = = = = = = =
public static string classMatchVs_P1;

public static string classMatchVs_P2;

/// <summary>
/// While true, SetSelectedMove neither changes p1SelectedMove nor reloads move data for player 1.
/// </summary>
public static bool p1StartingTurn = false;

public static bool hitMissedCur = false;

public static bool hitCriticalP1 = false;
public static bool hitCriticalP2 = false;
public static bool hitMissedP1 = false;
public static bool hitFailedP1 = false;
public static bool hitMissedP2 = false;
public static bool hitFailedP2 = false;

public static int multiHitCountP1 = 0;
public static int multiHitCountP2 = 0;

public static bool hypeSlashOn = false;

public static float hypeValue = 0f;

public static int hypeMulti = 1; 

void Start () {
}

void Update () {

}

/// <summary>
/// Prepares a fight: loads English text, chooses teams on entry from another scene, resets both
/// sides' status and buffs, and fills HP and GP for every party slot.
/// </summary>
public static void SetupBattle() {
		
	// Loaded first so that the TextManager lookups in SetPrintedMoveNames, reached through
	// SwapPonies below, find their strings.
	TextManager.LoadLanguage("BGP_English");
	
	//Only pick new teams if we're coming from overworld.
	//This way we won't get a new team each time player loses a fight.
	if (!cScene.Equals("Battle")) {
		//New random trainer assignments
		PickRandomTeams();
		// Runs after PickRandomTeams, so player 1's random party is overwritten with the saved
		// party; only player 2 keeps the random draw.
		AssignPlayerTeam();
	}
	else {
		//Clear ko status from saved team so they're playable in the re-try
		for (int i = 0; i < 3; i++) {
			// A retry in the Battle scene keeps both parties, so only player 1's knockout flags
			// are cleared. Player 2's flags are not reset in this branch.
			p1KOs[i] = false;
			p1NullGem[i] = false;
		}
	}
	
	//RankingPointBonus Cutoffs
	cExp = 290;
	// Cutoff values for ranking-point bonuses, stored in cExp and mExp.
	mExp = 400;
	
	//Player Party Globals
	p1Lv = 50;
	p1WillSwap = false;
	p1SwapTo = 1;

	p1MAL = false;
	p1SLP = false;
	p1Tackle = false;
	p1Malady = " ";
	for (int i = 0; i < 9; i++) {
		p1SubMalady[i] = " ";
	}
	
	//Active Pony Buffs
	for (int i = 0; i < 3; i++) {
		p1BuffATK[i] = 0.0f;
		p1BuffStageATK[i] = 0;
	
		p1BuffEATK[i] = 0.0f;
		p1BuffStageEATK[i] = 0;
		
		p1BuffDEF[i] = 0.0f;
		p1BuffStageDEF[i] = 0;
	
		p1BuffEDEF[i] = 0.0f;
		p1BuffStageEDEF[i] = 0;
		
		p1BuffSPD[i] = 0.0f;
		p1BuffStageSPD[i] = 0;
		
		p1BuffEVA[i] = 0.0f;
		p1BuffStageEVA[i] = 0;
	}
	p1BuffACC = 0.0f;
	p1BuffStageACC = 0;
	
	p1Defeated = false;
	p1PartyNum = 1;
	p1OldPartyNum = 1;
	lastP1Pony = p1PartyNum;
	
	p1FullName = Saves.GetFullPonyName();
	
	// Index 1 matches p1PartyNum = 1 set just above, so the name and slot number agree.
	p1Pony = ponyPartyP1[1];
	p1Name = p1Pony;

	p2Defeated = false;
	p2PartyNum = 1;
	p2OldPartyNum = 1;
	
	p2MAL = false;
	p2SLP = false;
	p2Tackle = false;
	p2Malady = " ";
	for (int i = 0; i < 9; i++) {
		p2SubMalady[i] = " ";
	}
	
	//Active Pony Buffs
	for (int i = 0; i < 3; i++) {
		p2BuffATK[i] = 0.0f;
		p2BuffStageATK[i] = 0;
	
		p2BuffEATK[i] = 0.0f;
		p2BuffStageEATK[i] = 0;
		
		p2BuffDEF[i] = 0.0f;
		p2BuffStageDEF[i] = 0;
	
		p2BuffEDEF[i] = 0.0f;
		p2BuffStageEDEF[i] = 0;
		
		p2BuffSPD[i] = 0.0f;
		p2BuffStageSPD[i] = 0;
		
		p2BuffEVA[i] = 0.0f;
		p2BuffStageEVA[i] = 0;
	}
	p2BuffACC = 0.0f;
	p2BuffStageACC = 0;
	
	p2WillSwap = false;
	p2SwapTo = 1;
	p2Lv = 50;
	lastP2Pony = p2PartyNum;
	// Uses p2PartyNum, which was set to 1 above, so both sides start on the same slot index.
	p2Pony = ponyPartyP2[p2PartyNum];
	p2Name = p2Pony;

	// In the Battle scene, SetBattle also refreshes move buttons and highlighting, and both pony
	// objects are told to identify themselves. Elsewhere only the stats are loaded.
	if (cScene.Equals("Battle")) {	
		SetBattle();
		GameObject.Find("P1_Pony").SendMessage("IdentifyPony");
		GameObject.Find("P2_Pony").SendMessage("IdentifyPony");
	}
	else {
		SetPonyData();
	}
		
	// Each pass makes slot i active, so the max values read below come from that slot's fresh
	// setup. For example, i = 2 fills p1HPcur[2] and p1GPcur[2,0..3].
	for (int i = 0; i < 3; i++) {
		SwapPonies("p1", i);
		SwapPonies("p2", i);
		
		// Read after SwapPonies has reloaded slot i through SetBattle and SetPonyData.
		p1HPcur[i] = p1HPmax;
		p2HPcur[i] = p2HPmax;
		
		//Setup moves for both trainers
		for (int j = 0; j < 4; j++) {
			// Move j is loaded just before p1GPmax is read, so each move column receives the
			// maximum left by that move's data.
			P_MoveData.SetMoveData(p1MoveName[j], "p1");
			p1GPcur[i,j] = p1GPmax;
			
			P_MoveData.SetMoveData(p2MoveName[j], "p2");
			p2GPcur[i,j] = p2GPmax;
		}
	}
	
	//Reset to first pony
	SwapPonies("p1", 1);
	// Leaves slot 1 active on both sides. Each SwapPonies call also reruns SetBattle, so the move
	// UI matches that pony.
	SwapPonies("p2", 1);
}

/// <summary>
/// Zeroes every equip and unlock count array. Each loop bound equals its array's length. itemStock
/// is left unchanged.
/// </summary>
public static void SetupWorld() {
	//Reset all equips which change stats
	for (int i = 0; i < 15; i++) {
		itemCaps[i] = 0;
	}

	for (int i = 0; i < 25; i++) {
		healthCaps[i] = 0;
	}

	for (int i = 0; i < 75; i++) {
		battleEquips[i] = 0;
	}

	for (int i = 0; i < 100; i++) {
		moveTutors[i] = 0;
	}

	for (int i = 0; i < 20; i++) {
		captureGems[i] = 0;
	}
}

/// <summary>
/// Builds both random parties from the same six saved pool IDs. Each side shuffles its own index
/// list independently.
/// </summary>
public static void PickRandomTeams() {
	//Set a new random team from available ponies
	for (int i = 0; i < 6; i++) {
		ponyPoolP1[i] = Saves.GetPoolID(i);
		ponyPoolP2[i] = Saves.GetPoolID(i);
	}
	
	int[] tempSet1 = new int[6];
	int[] tempSet2 = new int[6];

	int randomIndex = GetRandom(1,5);

	int temp;
	
	//Set indices
	for (int i = 0; i < 6; i++) {
		// Start from the identity order 0..5. Because the shuffle only swaps entries, the result
		// stays a permutation, so the three party picks are always distinct pool slots.
		tempSet1[i] = i;
		tempSet2[i] = i;
	}
	
	//Shuffle indices
	for (int i = 0; i < 6; i++) {
		// GetRandom is inclusive, so any of the six positions, including i itself, can be swapped
		// in.
		randomIndex = GetRandom(0,5);
		temp = tempSet1[i];
		tempSet1[i] = tempSet1[randomIndex];
		tempSet1[randomIndex] = temp;
		
		randomIndex = GetRandom(0,5);
		temp = tempSet2[i];
		tempSet2[i] = tempSet2[randomIndex];
		tempSet2[randomIndex] = temp;
	}
	
	//Set party with the randomized teams
	for (int i = 0; i < 3; i++) {
		// The first three shuffled indices choose the party. For example, a shuffled set
		// {4,0,2,...} gives pool IDs 4, 0 and 2.
		ponyPartyP1[i] = Saves.GetPoolID(tempSet1[i]);
		ponyPartyP2[i] = Saves.GetPoolID(tempSet2[i]);
	}
}

/// <summary>
/// Copies player 1's saved pool and party (IDs and occupancy) into the globals and clears player
/// 1's knockout flags.
/// </summary>
public static void AssignPlayerTeam() {
	//Clear ko status from saved team so they're playable
	for (int i = 0; i < 3; i++) {
		p1KOs[i] = false;
		p1NullGem[i] = false;
	}
	
	for (int i = 0; i < 6; i++) {
		ponyPoolOcc[i] = Saves.GetPoolOcc(i);
		ponyPoolP1[i] = Saves.GetPoolID(i);
	}
	
	for (int i = 0; i < 3; i++) {
		ponyPartyOcc[i] = Saves.GetPartyOcc(i);
		ponyPartyP1[i] = Saves.GetPartyID(i);
	}
}

/// <summary>
/// Loads an opponent's pool and party from explicit names. Empty party entries are then marked
/// knocked out.
/// </summary>
public static void AssignChallengerTeam(string pool1, string pool2, string pool3, string pool4, string pool5, string pool6, string party1, string party2, string party3) {
	//Clear ko status from saved team so they're playable
	for (int i = 0; i < 3; i++) {
		p2KOs[i] = false;
		p2NullGem[i] = false;
	}

	ponyPoolP2[0] = pool1;
	ponyPoolP2[1] = pool2;
	ponyPoolP2[2] = pool3;
	ponyPoolP2[3] = pool4;
	ponyPoolP2[4] = pool5;
	ponyPoolP2[5] = pool6;
	
	ponyPartyP2[0] = party1;
	ponyPartyP2[1] = party2;
	ponyPartyP2[2] = party3;
	
	//Make any null party member ineligible
	CheckNullPonies();
}

/// <summary>
/// Each null or empty player-2 party slot counts as knocked out from the start, so it adds to
/// p2Defeated once the other slots fall.
/// </summary>
public static void CheckNullPonies() {
	for (int i = 0; i < 3; i++) {
		if (System.String.IsNullOrEmpty(ponyPartyP2[i])) {
			p2KOs[i] = true;
			p2NullGem[i] = true;
			// The slot is given a species name so name-based lookups have a value, while the KO
			// flag keeps the slot out of play.
			ponyPartyP2[i] = "Thestra";
		}
	}
}
	
public static void Pause (bool tf) {
	paused = tf;
}

public static int GetRandom(int min, int max) {
	// Unity's integer Random.Range excludes max, so the +1 makes both ends inclusive:
	// GetRandom(0,5) returns 0 to 5.
	return Random.Range(min,max+1);
}

public static int BinaryBool (bool b) {
	if (b == true) {
		return 1;
	}
	return 0;
}

/// <summary>
/// Only exactly 1 maps to true. For example, 2 and -1 both return false.
/// </summary>
public static bool BoolBinary (int b) {
	if (b == 1) {
		return true;
	}
	return false;
}

/// <summary>
/// Throws if the text is not an integer.
/// </summary>
public static int ToInt(string s) {
	return System.Int32.Parse(s);
}

public static float ToFloat(string s) {
	// InvariantCulture makes "1.5" parse with a period on any device locale. Non-numeric table
	// cells throw.
	return System.Single.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
}

/// <summary>
/// string.Replace replaces every occurrence. When there is no match, the input is returned as is.
/// </summary>
public static string ReplaceText(string dt, string ct, string rep) {
 	if( dt.Contains(ct) ) {
        return dt.Replace(ct, rep);
    } else {
    	return dt;
    }
}

public static void HideObject(GameObject gObj) {
	gObj.SetActive(false);
}

public static void ShowObject(GameObject gObj) {
 	gObj.SetActive(true);
}

/// <summary>
/// GetComponentsInChildren also covers gObj's own component, but by default it skips inactive
/// children.
/// </summary>
public static void DisableButtons(GameObject gObj) {
	foreach(tk2dButton btnComp in gObj.GetComponentsInChildren<tk2dButton>()) {
		btnComp.enabled = false;
	}
}

public static void EnableButtons(GameObject gObj) {
	foreach(tk2dButton btnComp in gObj.GetComponentsInChildren<tk2dButton>()) {
		btnComp.enabled = true;
	}
}

/// <summary>
/// Compares only x and y, within 0.0001, and ignores z. For example, (1, 2.00005, 0) and (1, 2, -5)
/// count as close.
/// </summary>
public static bool MovedClose(Vector3 pos1, Vector3 pos2) {
	if (System.Math.Abs(pos1.x - pos2.x) <= 0.0001f && System.Math.Abs(pos1.y - pos2.y) <= 0.0001f) {
		return true;
	}
	return false;
}

public static bool IsTileOccupied (int x, int y) {
	return false;
}

public static void SetBorders() {
}

/// <summary>
/// Prints text only when tBoxOn is false and an object named "0PrintBox" exists; the text is
/// fetched by key through TextManager.
/// </summary>
public static void PrintText(string talker) {
	//Only run if textbox is not on
	if (!tBoxOn && GameObject.Find("0PrintBox")) {
		tBoxOn = true;
		GameObject.Find("0PrintBox").SendMessage("PrintText", TextManager.GetText(talker));
	}
}

public static void SetCSV(TextAsset c) {
	CSVReader.Setup(c);
}

/// <summary>
/// pScene must take cScene before it is overwritten; otherwise the previous scene is lost.
/// </summary>
public static void SetScene(string s) {
	pScene = cScene;
	cScene = s;
	inBattle = s.Equals("Battle");
}

/// <summary>
/// Refreshes the active ponies' data and the move UI.
/// </summary>
public static void SetBattle() {
	//Make sure wc pony data is set
	SetPonyData();
	// SetMoveBtnColors walks p1SelectedMove through 0..3, so the resets to move 0 must come after
	// it.
	SetMoveBtnColors();
	SetSelectedMove(0, "p1");
	SetSelectedMove(0, "p2");
	SetPrintedMoveNames();
	
	GameObject.Find("0MasterMind").SendMessage("HighlightMoveButton", p1SelectedMove);
}

public static void GPTackleCheck(string user) {
}

/// <summary>
/// Makes party slot "who" active for one side and records the name used for the next or previous
/// pony. Any user other than "p1" is treated as player 2. Every call reruns SetBattle.
/// </summary>
public static void SwapPonies(string user, int who) {
	if (user.Equals("p1")) {
		p1Pony = ponyPartyP1[who];
		p1Name = p1Pony;
		p1PartyNum = who;
		p1NextPony = p1Pony;
	}
	else {
		// Saved before p2Pony changes, so <OldEnemyPony> names the pony being replaced.
		p2PrevPony = p2Pony;
		p2Pony = ponyPartyP2[who];
		p2Name = p2Pony;
		p2PartyNum = who;
		p2NextPony = p2Pony;
	}
	SetBattle();
}

/// <summary>
/// Queues a swap. Choosing the slot recorded in p1OldPartyNum or p2OldPartyNum cancels it; for
/// example, old slot 1 with who = 1 leaves WillSwap false.
/// </summary>
public static void WillSwapToPony(string user, int who) {
	if (user.Equals("p1")) {
		p1WillSwap = true;
		p1SwapTo = who;
		
		if (p1OldPartyNum == who) {
			p1WillSwap = false;
		}
	}
	else {
		p2WillSwap = true;
		p2SwapTo = who;
		if (p2OldPartyNum == who) {
			p2WillSwap = false;
		}
	}
}

/// <summary>
/// Asks the chosen side's pony object to redraw. The code after it updates both sides' OldPartyNum
/// whatever the user.
/// </summary>
public static void DrawSwappedPony(string user) {
	if (user.Equals("p1")) {
		GameObject.Find("P1_Pony").SendMessage("SwapPony");
	}
	else {
		GameObject.Find("P2_Pony").SendMessage("SwapPony");
	}
	
	//Cache switched pony
	p1OldPartyNum = p1PartyNum;
	// WillSwapToPony compares requests against these cached slots.
	p2OldPartyNum = p2PartyNum;
}

/// <summary>
/// Marks one side's active slot as knocked out and drops any pending swap, then checks both sides
/// for defeat.
/// </summary>
public static void KO (string who)
{
	if (who.Equals("p1")) {
		p1KOs[p1PartyNum] = true;
		p1WillSwap = false;
	} else {
		p2KOs[p2PartyNum] = true;
		p2WillSwap = false;
	}
	
	//Check for wins
	if (p2KOs[0] && p2KOs[1] && p2KOs[2])  {
		// Needs all three flags. A slot made empty by CheckNullPonies counts toward them.
		p2Defeated = true;
	}
	
	if (p1KOs[0] && p1KOs[1] && p1KOs[2]) {
		p1Defeated = true;
	}
}

/// <summary>
/// Calls SetStats for both sides before SetPonyData for both sides.
/// </summary>
public static void SetPonyData() {
	P_PonyData.SetStats(p1Pony, "p1");
	P_PonyData.SetStats(p2Pony, "p2");
		
	P_PonyData.SetPonyData(p1Pony, "p1");
	P_PonyData.SetPonyData(p2Pony, "p2");
}

public static void SetGP(string user, int val) {
	if (user.Equals("p1")) {
		// The move column comes from p1MoveGP, not p1SelectedMove.
		p1GPcur[p1PartyNum, p1MoveGP] = val;
	}
	else {
		p2GPcur[p2PartyNum, p2MoveGP] = val;
	}
}

/// <summary>
/// Sets a side's selected move index and reloads both sides' move data. Any user other than "p2"
/// counts as player 1.
/// </summary>
public static void SetSelectedMove(int mb, string user)
{
	if (user.Equals("p2")) {
		p2SelectedMove = mb;
	}
	else {
		// During player 1's starting turn, its selection stays fixed.
		if (!p1StartingTurn) {
			p1SelectedMove = mb;	
		}
	}
	
	// Reload is skipped only for a player-1 call during p1StartingTurn. A "p2" call always
	// reloads, for both sides.
	if ((user.Equals("p1") && p1StartingTurn) != true) {
		SetMoveData();
	}
}

/// <summary>
/// Loads each side's currently selected move by name.
/// </summary>
public static void SetMoveData() {
	P_MoveData.SetMoveData(p1MoveName[p1SelectedMove], "p1");
	P_MoveData.SetMoveData(p2MoveName[p2SelectedMove], "p2");
}

/// <summary>
/// For each of the four move slots, selects the move, plays a "MoveBtn_" + class animation on the
/// button named "Move1" to "Move4" under "Moves", and hides slots whose move is "--".
/// </summary>
public static void SetMoveBtnColors() {
	string ani;
	string objName;
	GameObject tempSprite;
	
	if (GameObject.Find("Moves")) {
		for (int i = 0; i < 4; i++) {
			SetSelectedMove(i, "p1");
		
			ani = "MoveBtn_" + p1MovePclass;
			
			// Button names are 1-based. For example, selected move 2 gives "Move3".
			objName = "Move" + (p1SelectedMove+1);
			
			//Grab proper sprite
			tempSprite = GameObject.Find("Moves").transform.FindChild(objName).gameObject;
	
			Globals.ShowObject(tempSprite);
			//Play a relevant animation
			tempSprite.GetComponent<tk2dSpriteAnimator>().Play(ani);
			
			// The button is shown and animated first, then hidden when the slot holds no move. If
			// p1StartingTurn is set, p1SelectedMove does not change, so all four passes address
			// the same button.
			if (p1MoveName[p1SelectedMove].Equals("--")) {
				Globals.HideObject(tempSprite);
			}
		}
	}
}

/// <summary>
/// Looks up display names for both sides' four moves and text sizes for player 1's moves. For
/// example, "Tackle" gives the keys "&lt;&gt; MoveName_Tackle" and "---------- MoveSize_Tackle".
/// </summary>
public static void SetPrintedMoveNames() {
	p1PrintedMove[0] = (TextManager.GetText("<> MoveName_" + p1MoveName[0]));
	p1PrintedMove[1] = (TextManager.GetText("<> MoveName_" + p1MoveName[1]));
	p1PrintedMove[2] = (TextManager.GetText("<> MoveName_" + p1MoveName[2]));
	p1PrintedMove[3] = (TextManager.GetText("<> MoveName_" + p1MoveName[3]));
	
	p2PrintedMove[0] = (TextManager.GetText("<> MoveName_" + p2MoveName[0]));
	p2PrintedMove[1] = (TextManager.GetText("<> MoveName_" + p2MoveName[1]));
	p2PrintedMove[2] = (TextManager.GetText("<> MoveName_" + p2MoveName[2]));
	p2PrintedMove[3] = (TextManager.GetText("<> MoveName_" + p2MoveName[3]));
	
	p1MoveTextSize[0] = (TextManager.GetText("---------- MoveSize_" + p1MoveName[0]));
	p1MoveTextSize[1] = (TextManager.GetText("---------- MoveSize_" + p1MoveName[1]));
	p1MoveTextSize[2] = (TextManager.GetText("---------- MoveSize_" + p1MoveName[2]));
	p1MoveTextSize[3] = (TextManager.GetText("---------- MoveSize_" + p1MoveName[3]));
}

public static string GetByRowCol (string row,string col) {
	return CSVReader.GetByRowCol(row,col);
}

public static TextAsset GetCSV(string c) {
	// Recorded before the table is returned, so later curCSV checks can skip reloading the same
	// table.
	curCSV = c;
	if (inBattle) {
		return CSV_Files.GetCSV(c);
	}
	else {
		return CSV_Files.GetCSV(c);
	}
}

public static string GetText(string k) {
	return TextManager.GetText(k);
}

/// <summary>
/// p == 1 counts player 1's knockouts. Any other value counts player 2's.
/// </summary>
public static int GetKOCount(int p) {
	int tempKO = 0;
	if (p == 1) {
		for (int i = 0; i < 3; i++) {
			if (p1KOs[i] == true) {
				tempKO++;
			} 
		}
	}
	else {
		for (int i = 0; i < 3; i++) {
			if (p2KOs[i] == true) {
				tempKO++;
			} 
		}
	}
	return tempKO;
}

/// <summary>
/// Expands the tokens in a text string into current names, move names, fixed reward numbers and
/// pronouns, one replacement after another.
/// </summary>
public static string GetDecodedText(string dt) {
	string ct = string.Empty;
	string rep = string.Empty;
	
	// "BT_" is removed only when the text starts with it, but ReplaceText then removes every
	// occurrence of it.
	if (dt.StartsWith("BT_")) {
		ct = "BT_";
		rep = string.Empty;
		dt = Globals.ReplaceText(dt, ct, rep);
	}
	
	ct = "<P1Name>";
	rep = p1TrainerName;
	dt = Globals.ReplaceText(dt, ct, rep);
	
	ct = "<P2Name>";
	rep = p2TrainerName;
	dt = Globals.ReplaceText(dt, ct, rep);

	ct = "<PonyName>";
	rep = p1FullName;
	dt = Globals.ReplaceText(dt, ct, rep);

	ct = "<PonyFormName>";
	rep = p1Pony;
	dt = Globals.ReplaceText(dt, ct, rep);
	
	ct = "<EnemyPonyName>";
	rep = p2Pony;
	dt = Globals.ReplaceText(dt, ct, rep);
	
	ct = "<OldEnemyPony>";
	rep = p2PrevPony;
	dt = Globals.ReplaceText(dt, ct, rep);
	
	ct = "<NewPony>";
	rep = p1NextPony;
	dt = Globals.ReplaceText(dt, ct, rep);
	
	ct = "<NewEnemyPony>";
	rep = p2NextPony;
	dt = Globals.ReplaceText(dt, ct, rep);
	
	ct = "<P1MoveName>";
	// Indexes the printed names by the current selection, so SetPrintedMoveNames must have run for
	// the current moves.
	rep = p1PrintedMove[p1SelectedMove];
	dt = Globals.ReplaceText(dt, ct, rep);
		
	ct = "<P2MoveName>";
	rep = p2PrintedMove[p2SelectedMove];
	dt = Globals.ReplaceText(dt, ct, rep);
		
	ct = "SS000_";
	rep = string.Empty;
	dt = Globals.ReplaceText(dt, ct, rep);
	
	//Route Changes
	ct = "<Exp>";
	// <Exp> and <Money> always become these fixed numbers.
	rep = "117";
	dt = Globals.ReplaceText(dt, ct, rep);

	ct = "<Money>";
	rep = "120";
	dt = Globals.ReplaceText(dt, ct, rep);
	
	//Player changes based on gender
	ct = "<his>";
	// Tokens are case-sensitive, so <his> and <His> are handled separately. With maleAvatar false,
	// "<His> pony" becomes "Her pony".
	if (maleAvatar) {
		rep = "his";
	}
	else {
		rep = "her";
	}
	dt = Globals.ReplaceText(dt, ct, rep);
	
	ct = "<he>";
	if (maleAvatar) {
		rep = "he";
	}
	else {
		rep = "she";
	}
	dt = Globals.ReplaceText(dt, ct, rep);
	
	ct = "<His>";
	if (maleAvatar) {
		rep = "His";
	}
	else {
		rep = "Her";
	}
	dt = Globals.ReplaceText(dt, ct, rep);
	
	ct = "<He>";
	if (maleAvatar) {
		rep = "He";
	}
	else {
		rep = "She";
	}
	dt = Globals.ReplaceText(dt, ct, rep);
	
	//Other character changes based on gender
	ct = "<his_2>";
	if (maleNPC) {
		rep = "his";
	}
	else {
		rep = "her";
	}
	dt = Globals.ReplaceText(dt, ct, rep);
	
	ct = "<he_2>";
	if (maleNPC) {
		rep = "he";
	}
	else {
		rep = "she";
	}
	dt = Globals.ReplaceText(dt, ct, rep);
	
	ct = "<His_2>";
	if (maleNPC) {
		rep = "His";
	}
	else {
		rep = "Her";
	}
	dt = Globals.ReplaceText(dt, ct, rep);
	
	ct = "<He_2>";
	if (maleNPC) {
		rep = "He";
	}
	else {
		rep = "She";
	}
	dt = Globals.ReplaceText(dt, ct, rep);
		
	return dt;
}

/// <summary>
/// Multiplies four ClassMatch cells: the attacker's primary and secondary move classes (rows "A.
/// ...") against the defender's primary and secondary pony classes (columns "D. ..."). For example,
/// cells 2, 1, 0.5 and 1 give 1.0.
/// </summary>
public static float GetMatchUp()
{
	string opClassP = "Normal";
	string opClassS = "Normal";
	string usrClassP = "Normal";
	string usrClassS = "Normal";
	
	//Grab the proper user and defender classes
	//Grab the user's class data
	if (attacker.Equals("p1")) {
		usrClassP = p1MovePclass;
		usrClassS = p1MoveSclass;
	} else {
		usrClassP = p2MovePclass;
		usrClassS = p2MoveSclass;
	}
	
	//Grab the op's class data
	if (defender.Equals("p1")) {
		opClassP = p1ClassP;
		opClassS = p1ClassS;
	} else {
		opClassP = p2ClassP;
		opClassS = p2ClassS;
	}
	
	string classRow1 = "A. " + usrClassP;
	string classRow2 = "A. " + usrClassS;
	
	string classCol1 = "D. " + opClassP;
	string classCol2 = "D. " + opClassS;
	
	string temp;
	float retVal = 1f;
	
	//Make sure we're viewing the ClassMatch data
	if (!curCSV.Equals("ClassMatch")) {
		// Another table may be loaded, for example after GetSpeciesByDex, so the reader is
		// switched back here.
		Globals.SetCSV(Globals.GetCSV("ClassMatch"));
	}
	
	//Check pClass vs. op's pClass
	temp = Globals.GetByRowCol(classRow1, classCol1);
	// The product starts at 1, so a single 0 cell makes the result 0.
	retVal *= Globals.ToFloat(temp);

	//Check pClass vs. op's sClass
	temp = Globals.GetByRowCol(classRow1, classCol2);
	retVal *= Globals.ToFloat(temp);
	
	//Check sClass vs. op's pClass
	temp = Globals.GetByRowCol(classRow2, classCol1);
	retVal *= Globals.ToFloat(temp);

	//Check sClass vs. op's sClass
	temp = Globals.GetByRowCol(classRow2, classCol2);
	retVal *= Globals.ToFloat(temp);

	return retVal;
}

//Helper function
public static bool IsPonyWeakToThis(string usr, string testClass) {
	// Tests one attacking class against a side's two pony classes using the ClassMatch table.
	string opClassP = "Normal";
	string opClassS = "Normal";
	
	//Grab the user's class data
	if (usr.Equals("p1")) {
		opClassP = p1ClassP; //Use ClassP and ClassS for comparisons
		opClassS = p1ClassS;
	} else {
		opClassP = p2ClassP;
		opClassS = p2ClassS;
	}
		
	string classRow1 = "A. " + testClass;
	
	string classCol1 = "D. " + opClassP;
	string classCol2 = "D. " + opClassS;
	
	string temp;
	float retVal = 1f;
	
	//Make sure we're viewing the ClassMatch data
	if (!curCSV.Equals("ClassMatch")) {
		Globals.SetCSV(Globals.GetCSV("ClassMatch"));
	}
	
	//Check pClass vs. targeted pony pClass
	temp = Globals.GetByRowCol(classRow1, classCol1);
	retVal *= Globals.ToFloat(temp);

	//Check pClass vs. targeted pony sClass
	temp = Globals.GetByRowCol(classRow1, classCol2);
	retVal *= Globals.ToFloat(temp);
	
	// Only a product above 1 counts as weak. For example, 2 × 0.5 = 1 gives false, while 2 × 1 = 2
	// gives true.
	if (retVal > 1f) {
		return true;
	}
	return false;
}

public static bool HasGP(string user)
{
	if (user.Equals("p1")) {
		// Tackle counts as usable even at 0 GP. An unknown user string falls through to false.
		if (p1GPcur[p1PartyNum,p1SelectedMove] > 0 || p1MoveName[p1SelectedMove].Equals("Tackle")) {
			return true;
		}
	}
	
	if (user.Equals("p2")) {
		if (p2GPcur[p2PartyNum,p2SelectedMove] > 0 || p2MoveName[p2SelectedMove].Equals("Tackle")) {
			return true;
		}
	}
	return false;
}

/// <summary>
/// Gives the same animation name that SetMoveBtnColors builds, using player 1's current move class.
/// </summary>
public static string GetMoveBtnColor(int mb)
{
	string retVal = "MoveBtn_";
	
	retVal += p1MovePclass;
	
	return retVal;
}

/// <summary>
/// Case-sensitive lookup over six hard-coded species names.
/// </summary>
public static int GetDexBySpecies (string pn) {
	//pn is Species Name string
	if (pn.Equals("Simber")) {
		return 20;
	} else if (pn.Equals("Vinerva")) {
		return 25;
	} else if (pn.Equals("Orscina")) {
		return 39;
	} else if (pn.Equals("Sweet-Bot")) {
		return 45;
	} else if (pn.Equals("Thestra")) {
		return 47;
	} else if (pn.Equals("Xenoir")) {
		return 55;
	} 
	// Any other name, including a near match that differs only in case, gets 1.
	return 1;
}

public static string GetSpeciesByDex (int pn) {
	if (!curCSV.Equals("PonyData")) {
		SetCSV(GetCSV("PonyData"));
	}
	// The dex number is used as the row key in text form, for example 20 becomes "20", and the
	// "Name" column is read. This leaves curCSV as "PonyData".
	return GetByRowCol(pn.ToString(),"Name");
}

public static Vector3 GetCenterCamPos() {
	return GameObject.Find("0FollowSpot").transform.position;
}

public static Vector3 GetGUICamPos() {
	return GameObject.Find("0GUICam").transform.position;
}

public static void LoadScene (string scene) {
	Application.LoadLevel(scene);
}

/// <summary>
/// Loads a prefab from Resources and places it. The folder and position are chosen by the first
/// substring that matches, in the order tested.
/// </summary>
public static void Spawn(string obj, Vector3 pos, Vector3 usr) {
	string path = string.Empty;
	Vector3 where = pos;
	
	if (obj.Contains("Tile_")) {
		path += "Tiles/TileAnimations/";
		
		//Place near usr
		where = new Vector3(where.x, where.y, usr.z - 0.1f);
		
		// A tile name without "Grass_G" leaves the path as just the "Tiles/TileAnimations/"
		// folder.
		if (obj.Contains("Grass_G")) {
			path += "Rustle_Grass_G";
		}
	}
	else if (obj.Contains("Fade_")) {
		where = GetCenterCamPos();
		where = new Vector3(where.x, where.y, -9.5f);
		path = "CamEffects/" + obj;
	}
	else if (obj.Contains("_Trans_")) {
		where = GetCenterCamPos();
		where = new Vector3(where.x, where.y, -9.5f);
		path = "CamEffects/" + obj;
	}
	else if (obj.Contains("MoveObj_")) {
		path = "Moves/" + obj;
	}
	else {
		path = obj;
	}

	// Instantiate is inherited from UnityEngine.Object, so this static method can call it without
	// an instance.
	Instantiate(Resources.Load(path), where, Quaternion.identity);
}
}
