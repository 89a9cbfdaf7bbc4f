/*
 * Keeps each save slot's game state in Unity PlayerPrefs, under keys that start with the slot
 * number, plus one shared "File" key that names the slot in use. NewGame fills a slot with default
 * values and then overwrites some of them with a preset team and preset progress. The Sync methods
 * copy fields from Globals into the slot named by Globals.playFile, and LoadGame copies a subset
 * back into Globals. The Set and Get methods read or write single keys on demand. Booleans are
 * stored as integers and read back as true when above zero, and SaveAll flushes pending writes
 * through PlayerPrefs.Save.
 */
using UnityEngine;

/// <summary>
/// Every method that does work here is static, so callers use the class name and need no instance;
/// Start and Update are empty.
/// </summary>
public class Saves : MonoBehaviour {
	void Start ()
	{
	}
	void Update ()
	{
	}
	// Erase PlayerPrefs
	public static void DeleteAll()
	{
		// Removes every key: all slots and the shared File key, not only the current slot.
		PlayerPrefs.DeleteAll();
	}
	// Save PlayerPrefs
	public static void SaveAll()
	{
		// The Set and Sync methods only change PlayerPrefs in memory; call this afterwards to
		// write the changes to disk at that point.
		PlayerPrefs.Save();
	}
	// Set New File
	public static void NewGame(int f)
	{
		// Save Occurred
		PlayerPrefs.SetInt("File",f);
		// Keys are the slot number, an underscore and a name, plus an index for arrays; for f = 3
		// this gives 3_FileExists here and 3_ItemCaps7 below, and the underscore keeps slot 1
		// apart from slot 11. FileDoesExist tests this FileExists flag.
		PlayerPrefs.SetInt(""+f+"_FileExists",1);
		PlayerPrefs.SetFloat(""+f+"_Playtime",0.0f);
		PlayerPrefs.SetInt(""+f+"_AutoSave",1);
		// Overworld
		PlayerPrefs.SetString(""+f+"_RoomID","PintoTown");
		PlayerPrefs.SetString(""+f+"_DoorID","A");
		// These loop bounds match the counts in SyncAll and LoadGame; if one is changed alone,
		// keys go unwritten or the loads run past the ends of the Globals arrays.
		for (int i= 0; i<15; i++) PlayerPrefs.SetInt(""+f+"_ItemCaps"+i,0);
		for (int i= 0; i<25; i++) PlayerPrefs.SetInt(""+f+"_HealthCaps"+i,0);
		for (int i= 0; i<75; i++) PlayerPrefs.SetInt(""+f+"_BattleEquips"+i,0);
		for (int i= 0; i< 100; i++) PlayerPrefs.SetInt(""+f+"_MoveTutors"+i,0);
		for (int i= 0; i< 20; i++) PlayerPrefs.SetInt(""+f+"_CaptureGems"+i,0);
		// Player
		PlayerPrefs.SetString(""+f+"_FullPonyName","Epona");
		PlayerPrefs.SetInt(""+f+"_Level", 1);
		PlayerPrefs.SetInt(""+f+"_Exp", 0);
		// GPMaxUnlocked and Equipped are written only here and through their Set methods; SyncAll
		// and LoadGame leave them alone.
		for (int i=0;i<4;i++) PlayerPrefs.SetInt(""+f+"_GPMaxUnlocked"+i,0);
		PlayerPrefs.SetString(""+f+"_Equipped","Battle Item");
		// Ponypedia
		for (int i = 0; i<60; i++)
		{
			PlayerPrefs.SetInt(""+f+"_OwnedPonyGems"+i,0);
			// Each of the 60 gem entries starts unowned, with the alt ability off, every stat at
			// 0, and all four move slots set to "----".
			PlayerPrefs.SetString(""+f+"_GemNicknames"+i,"Epona");
			PlayerPrefs.SetInt(""+f+"_GemAltAbilityOn"+i,0);
			PlayerPrefs.SetInt(""+f+"_GemStatHP"+i,0);
			PlayerPrefs.SetInt(""+f+"_GemStatATK"+i,0);
			PlayerPrefs.SetInt(""+f+"_GemStatDEF"+i,0);
			PlayerPrefs.SetInt(""+f+"_GemStatEATK"+i,0);
			PlayerPrefs.SetInt(""+f+"_GemStatEDEF"+i,0);
			PlayerPrefs.SetInt(""+f+"_GemStatSPD"+i,0);
			for(int j = 0;j<4;j++)
				PlayerPrefs.SetString(""+f+"_GemMovsets"+i+"_Slot_"+j,"----");
		}
		// Ponyteams
		for (int i = 0; i<3; i++)
		{
			// The three party slots and six pool slots start unoccupied, each with the same
			// default ID.
			PlayerPrefs.SetInt(""+f+"_PonyPartyOcc"+i,0);
			PlayerPrefs.SetString(""+f+"_PonyPartyID"+i,"Simber");
		}
		
		for (int i = 0; i<6; i++)
		{
			PlayerPrefs.SetInt(""+f+"_PonyPoolOcc"+i,0);
			PlayerPrefs.SetString(""+f+"_PonyPoolID"+i,"Simber");
		}
		PlayerPrefs.SetInt(""+f+"_MaleAvatar",1);
		// Player Travel Movements
		PlayerPrefs.SetInt(""+f+"_TravelMoveRide",0);
		PlayerPrefs.SetInt(""+f+"_TravelMoveSwim",0);
		PlayerPrefs.SetInt(""+f+"_TravelMoveSmash",0);
		PlayerPrefs.SetInt(""+f+"_TravelMoveFly",0);
		PlayerPrefs.SetInt(""+f+"_TravelMoveTeleport",0);
		PlayerPrefs.SetInt(""+f+"_TravelMoveBurrow",0);
		PlayerPrefs.SetInt(""+f+"_TravelMoveDissipate",0);
		// World Events
		for (int i = 0; i < 15; i++)
		{
			// Fifteen pickup flags and fifteen trainer flags start at 0; the Get methods read them
			// back as 0 and the Set methods flip them.
			PlayerPrefs.SetInt(""+f+"_ItemPickupID"+i,0);
		}
		for (int i = 0; i < 15; i++)
		{
			PlayerPrefs.SetInt(""+f+"_TrainersDefeatedID"+i,0);
		}
		// DEMO Data
		// Overworld
		for (int i= 0; i< 3; i++) PlayerPrefs.SetInt(""+f+"_HealthCaps"+i,3);
		// From here on, preset values overwrite the defaults above, so this block must stay after
		// them. Health caps 0 to 2 go from 0 to 3, capture gem 0 becomes 5, and below that the
		// level goes from 1 to 50 and exp from 0 to 290.
		PlayerPrefs.SetInt(""+f+"_CaptureGems0",5);
		// Player
		PlayerPrefs.SetInt(""+f+"_Level", 50);
		PlayerPrefs.SetInt(""+f+"_Exp", 290);
		// Ponypedia
		for (int i = 0; i<60; i++)
		{
			// All 60 gems are marked owned, but only indices 19, 24, 38, 44, 46 and 54 receive a
			// nickname and moves below; the rest keep the default nickname and "----" slots.
			PlayerPrefs.SetInt(""+f+"_OwnedPonyGems"+i,1);
		}
		PlayerPrefs.SetString(""+f+"_GemNicknames19","Simber");
		PlayerPrefs.SetString(""+f+"_GemMovsets19_Slot_0","Flamethrower");
        PlayerPrefs.SetString(""+f+"_GemMovsets19_Slot_1","Ember Tornado");
        PlayerPrefs.SetString(""+f+"_GemMovsets19_Slot_2","Flame Wing");
        PlayerPrefs.SetString(""+f+"_GemMovsets19_Slot_3","Fire Blast");
        PlayerPrefs.SetString(""+f+"_GemNicknames24","Vinerva");
		PlayerPrefs.SetString(""+f+"_GemMovsets24_Slot_0","Tangle Vine");
        PlayerPrefs.SetString(""+f+"_GemMovsets24_Slot_1","Sonic Boom");
        PlayerPrefs.SetString(""+f+"_GemMovsets24_Slot_2","Giga Drain");
        PlayerPrefs.SetString(""+f+"_GemMovsets24_Slot_3","Vine Attack");
		PlayerPrefs.SetString(""+f+"_GemNicknames38","Orscina");
		PlayerPrefs.SetString(""+f+"_GemMovsets38_Slot_0","Waterjet");
        PlayerPrefs.SetString(""+f+"_GemMovsets38_Slot_1","Ice Beam");
        PlayerPrefs.SetString(""+f+"_GemMovsets38_Slot_2","Chroma Beam");
        PlayerPrefs.SetString(""+f+"_GemMovsets38_Slot_3","Aqua Pulse");
        PlayerPrefs.SetString(""+f+"_GemNicknames44","Sweet-Bot");
		PlayerPrefs.SetString(""+f+"_GemMovsets44_Slot_0","Missile Launch");
        PlayerPrefs.SetString(""+f+"_GemMovsets44_Slot_1","Lock-On");
        PlayerPrefs.SetString(""+f+"_GemMovsets44_Slot_2","Scatter Bomb");
        PlayerPrefs.SetString(""+f+"_GemMovsets44_Slot_3","Teleport");
        PlayerPrefs.SetString(""+f+"_GemNicknames46","Thestra");
		PlayerPrefs.SetString(""+f+"_GemMovsets46_Slot_0","Draco Claw");
        PlayerPrefs.SetString(""+f+"_GemMovsets46_Slot_1","Diamond Storm");
        PlayerPrefs.SetString(""+f+"_GemMovsets46_Slot_2","Rock Toss");
        PlayerPrefs.SetString(""+f+"_GemMovsets46_Slot_3","Bite");
		PlayerPrefs.SetString(""+f+"_GemNicknames54","Xenoir");
		PlayerPrefs.SetString(""+f+"_GemMovsets54_Slot_0","Dark Stars");
        PlayerPrefs.SetString(""+f+"_GemMovsets54_Slot_1","Confuse Ray");
        PlayerPrefs.SetString(""+f+"_GemMovsets54_Slot_2","Toxic Sludge");
        PlayerPrefs.SetString(""+f+"_GemMovsets54_Slot_3","Quick Strike");
		// Ponyteams
		for (int i = 0; i<3; i++)
		{
			// All three party slots and all six pool slots become occupied, and their IDs use the
			// nicknames given to the gems above.
			PlayerPrefs.SetInt(""+f+"_PonyPartyOcc"+i,1);
		}
		PlayerPrefs.SetString(""+f+"_PonyPartyID0","Orscina");
		PlayerPrefs.SetString(""+f+"_PonyPartyID1","Simber");
		PlayerPrefs.SetString(""+f+"_PonyPartyID2","Vinerva");
		
		for (int i = 0; i<6; i++)
		{
			PlayerPrefs.SetInt(""+f+"_PonyPoolOcc"+i,1);
		}
		PlayerPrefs.SetString(""+f+"_PonyPoolID0","Simber");
		PlayerPrefs.SetString(""+f+"_PonyPoolID1","Thestra");
		PlayerPrefs.SetString(""+f+"_PonyPoolID2","Xenoir");
		PlayerPrefs.SetString(""+f+"_PonyPoolID3","Vinerva");
		PlayerPrefs.SetString(""+f+"_PonyPoolID4","Sweet-Bot");
		PlayerPrefs.SetString(""+f+"_PonyPoolID5","Orscina");

		// GetFile reads back the File key written at the start, so this prints f. Globals.playFile
		// is not changed here, so a caller must set it to f before LoadGame or any Set or Get call
		// reaches the new slot.
		print("New File: "+GetFile());
	}
	// Save All Parameters
	public static void SyncAll()
	{
		// Every Sync call builds its key from Globals.playFile, so that must name the intended
		// slot before this runs. Nothing here writes to disk; SaveAll does that.
		SyncFile();
		SyncTime();
		SyncAutoSave();
		SyncRoom();
		SyncDoor();
		for (int i=0;i<15;i++)
			SyncItemCaps(i);
		for (int i=0;i<25;i++)
			SyncHealthCaps(i);
		for (int i=0;i<75;i++)
			SyncBattleEquips(i);
		for (int i=0;i<100;i++)
			SyncMoveTutors(i);
		for (int i=0;i<20;i++)
			SyncCaptureGems(i);
		SyncFullPonyName();
		SyncLevel();
		SyncExp();
		for (int i=0;i<60;i++)
		{
			// SyncOwnedGems and SyncGemNicknames take their values from the same keys they write,
			// through GetOwnedGem and GetGemNickname, not from Globals. So these calls store what
			// the slot already holds.
			SyncOwnedGems(i);
			SyncGemNicknames(i);
		}
		for (int i = 0;i<3;i++)
		{
			SyncPartyOcc(i);
			SyncPartyIDs(i);
		}
		for (int i = 0; i<6; i++)
		{
			SyncPoolOcc(i);
			SyncPoolIDs(i);
		}
		SyncAvatar();
		for (int i=0;i<15;i++)
		{
			// Pickups and trainers work the same way: the value comes from the slot's own key via
			// GetPickups and GetTrainers.
			SyncPickups(i);
		}
		for (int i=0;i<15;i++)
		{
			SyncTrainers(i);
		}
		// Notify completion
		print("Saved.");
	}
	public static void SyncFile()
	{	PlayerPrefs.SetInt("File",Globals.playFile);
	}
	public static void SyncTime()
	{	PlayerPrefs.SetFloat(""+Globals.playFile+"_Playtime",Globals.playtime);
	}
	public static void SyncAutoSave()
	{	PlayerPrefs.SetInt(""+Globals.playFile+"_AutoSave",Globals.BinaryBool(Globals.autosave));
	}
	public static void SyncRoom()
	{	PlayerPrefs.SetString(""+Globals.playFile+"_RoomID",Globals.tileMapName);
	}
	public static void SyncDoor()
	{	PlayerPrefs.SetString(""+Globals.playFile+"_DoorID",Globals.doorID);
	}
	public static void SyncItemCaps(int i)
	{	PlayerPrefs.SetInt(""+Globals.playFile+"_ItemCaps"+i,Globals.itemCaps[i]);
	}
	public static void SyncHealthCaps(int i)
	{	PlayerPrefs.SetInt(""+Globals.playFile+"_HealthCaps"+i,Globals.healthCaps[i]);
	}
	public static void SyncBattleEquips(int i)
	{	PlayerPrefs.SetInt(""+Globals.playFile+"_BattleEquips"+i,Globals.battleEquips[i]);
	}
	public static void SyncMoveTutors(int i)
	{	PlayerPrefs.SetInt(""+Globals.playFile+"_MoveTutors"+i,Globals.moveTutors[i]);
	}
	public static void SyncCaptureGems(int i)
	{	PlayerPrefs.SetInt(""+Globals.playFile+"_CaptureGems"+i,Globals.captureGems[i]);
	}
	public static void SyncFullPonyName()
	{	PlayerPrefs.SetString(""+Globals.playFile+"_FullPonyName",Globals.p1FullName);
	}
	/// <summary>
	/// The level key is written from Globals.lvlExp, and LoadGame reads it back into that same
	/// field.
	/// </summary>
	public static void SyncLevel()
	{	PlayerPrefs.SetInt(""+Globals.playFile+"_Level",Globals.lvlExp);
	}
	public static void SyncExp()
	{	PlayerPrefs.SetInt(""+Globals.playFile+"_Exp",Globals.cExp);
	}
	public static void SyncOwnedGems(int i)
	{	PlayerPrefs.SetInt(""+Globals.playFile+"_OwnedPonyGems"+i,Globals.BinaryBool(GetOwnedGem(i)));
	}
	public static void SyncGemNicknames(int i)
	{	PlayerPrefs.SetString(""+Globals.playFile+"_GemNicknames"+i,GetGemNickname(i));
	}
	public static void SyncPartyOcc (int i)
	{	PlayerPrefs.SetInt(""+Globals.playFile+"_PonyPartyOcc"+i,Globals.BinaryBool(Globals.ponyPartyOcc[i]));
	}
	public static void SyncPartyIDs(int i)
	{	PlayerPrefs.SetString(""+Globals.playFile+"_PonyPartyID"+i,Globals.ponyPartyP1[i]);
	}
	public static void SyncPoolOcc (int i)
	{	PlayerPrefs.SetInt(""+Globals.playFile+"_PonyPoolOcc"+i,Globals.BinaryBool(Globals.ponyPoolOcc[i]));
	}
	public static void SyncPoolIDs(int i)
	{	PlayerPrefs.SetString(""+Globals.playFile+"_PonyPoolID"+i,Globals.ponyPoolP1[i]);
	}
	public static void SyncAvatar ()
	{	PlayerPrefs.SetInt(""+Globals.playFile+"_MaleAvatar",Globals.BinaryBool(Globals.maleAvatar));
	}
	public static void SyncPickups(int i)
	{	PlayerPrefs.SetInt(""+Globals.playFile+"_ItemPickupID"+i,GetPickups(i));
	}
	public static void SyncTrainers(int i)
	{	PlayerPrefs.SetInt(""+Globals.playFile+"_TrainersDefeatedID"+i,GetTrainers(i));
	}
	// Load Game
	public static void LoadGame()
	{
		// Open
		int f = Globals.playFile;
		// The slot comes from Globals.playFile, so that must be set first. Rewriting File makes
		// the loaded slot the one GetFile reports.
		PlayerPrefs.SetInt("File",f);
		// A missing int or float key reads as 0. So a slot that NewGame never created loads with
		// zero playtime, autosave off and zeroed counters.
		Globals.playtime = GetTime();
		Globals.autosave = GetAutoSave();
		Globals.tileMapName = GetRoom();
		Globals.doorID = GetDoor();
		// Each loop writes into an existing Globals array, which needs at least that many elements
		// (15 for itemCaps, for example). Otherwise an IndexOutOfRangeException stops the load
		// partway, leaving Globals half updated.
		for (int i= 0; i<15; i++) Globals.itemCaps[i]=GetItemCaps(i);
		for (int i= 0; i<25; i++) Globals.healthCaps[i]=GetHealthCaps(i);
		for (int i= 0; i<75; i++) Globals.battleEquips[i]=GetBattleEquips(i);
		for (int i= 0; i< 100; i++) Globals.moveTutors[i]=GetMoveTutors(i);
		for (int i= 0; i< 20; i++) Globals.captureGems[i]=GetCaptureGems(i);
		Globals.p1FullName = GetFullPonyName();
		Globals.lvlExp = GetLevel();
		Globals.cExp = GetExp();
		for (int i = 0;i<3;i++)
		{
			Globals.ponyPartyOcc[i] = GetPartyOcc(i);
			Globals.ponyPartyP1[i] = GetPartyID(i);
		}
		for (int i = 0; i<6; i++)
		{
			Globals.ponyPoolOcc[i] = GetPoolOcc(i);
			Globals.ponyPoolP1[i] = GetPoolID(i);
		}
		// Gem data, travel moves, pickups, trainers, GPMaxUnlocked and Equipped are not copied
		// into Globals; they are read from PlayerPrefs through the Get methods when needed.
		Globals.maleAvatar = GetAvatar();
	}
	/// <summary>
	/// Like every Set method, this writes straight to the current slot's key without touching
	/// Globals, and needs SaveAll to reach disk.
	/// </summary>
	public static void SetOwnedGem(int i,bool n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_OwnedPonyGems"+i,Globals.BinaryBool(n));
	}
	public static void SetGemNickname(int i, string s)
	{
		PlayerPrefs.SetString(""+Globals.playFile+"_GemNicknames"+i,s);
	}
	public static void SetGPMaxUnlocked(int i, bool n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_GPMaxUnlocked"+i,Globals.BinaryBool(n));
	}
	public static void SetEquipped(string s)
	{
		PlayerPrefs.SetString(""+Globals.playFile+"_Equipped",s);
	}
	// Pony Gem Abilities & Stats
	public static void SetGemAltAbility(int i, bool n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_GemAltAbilityOn"+i, Globals.BinaryBool(n));
	}
	public static void SetGemStatHP(int i, int n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_GemStatHP"+i,n);
	}
	public static void SetGemStatATK(int i, int n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_GemStatATK"+i,n);
	}
	public static void SetGemStatDEF(int i, int n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_GemStatDEF"+i,n);
	}
	public static void SetGemStatEATK(int i, int n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_GemStatEATK"+i,n);
	}
	public static void SetGemStatEDEF(int i, int n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_GemStatEDEF"+i,n);
	}
	public static void SetGemStatSPD(int i, int n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_GemStatSPD"+i,n);
	}
	// Pony Gem Movsets
	public static void SetGemMovset(int i, int j, string s )
	{
		// j is the move slot, 0 to 3 as NewGame seeds them; for gem 19, move slot 2, in save slot
		// 1, the key is 1_GemMovsets19_Slot_2.
		PlayerPrefs.SetString(""+Globals.playFile+"_GemMovsets"+i+"_Slot_"+j,s);
	}
	public static void SetTravelMoveRide(bool n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_TravelMoveRide",Globals.BinaryBool(n));
	}
	public static void SetTravelMoveSwim(bool n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_TravelMoveSwim",Globals.BinaryBool(n));
	}
	public static void SetTravelMoveSmash(bool n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_TravelMoveSmash",Globals.BinaryBool(n));
	}
	public static void SetTravelMoveFly(bool n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_TravelMoveFly",Globals.BinaryBool(n));
	}
	public static void SetTravelMoveTeleport(bool n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_TravelMoveTeleport",Globals.BinaryBool(n));
	}
	public static void SetTravelMoveBurrow(bool n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_TravelMoveBurrow",Globals.BinaryBool(n));
	}
	public static void SetTravelMoveDissipate(bool n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_TravelMoveDissipate",Globals.BinaryBool(n));
	}
	public static void SetPickup(int i, bool n)
		{PlayerPrefs.SetInt(""+Globals.playFile+"_ItemPickupID"+i,Globals.BinaryBool(n));
	}
	public static void SetTrainerBeaten(int i,bool n)
	{
		PlayerPrefs.SetInt(""+Globals.playFile+"_TrainersDefeatedID"+i,Globals.BinaryBool(n));
	}

	// Get From Save
	public static int GetFile ()
		{	return PlayerPrefs.GetInt("File");
	}
	/// <summary>
	/// A key that was never set reads as 0, so a slot never passed to NewGame reports false.
	/// </summary>
	public static bool FileDoesExist(int f)
	{	if (PlayerPrefs.GetInt(""+f+"_FileExists")>0) return true; 
		else return false;
	}
	public static float GetTime ()
		{	return PlayerPrefs.GetFloat(""+Globals.playFile+"_Playtime");
	}
	/// <summary>
	/// Every boolean getter here uses the same greater-than-zero test, so any positive stored value
	/// counts as true and 0 or a negative counts as false.
	/// </summary>
	public static bool GetAutoSave ()
		{	if (PlayerPrefs.GetInt(""+Globals.playFile+"_AutoSave")>0) return true; 
		else return false;
	}
	public static string GetRoom ()
		{	return PlayerPrefs.GetString(""+Globals.playFile+"_RoomID");
	}
	public static string GetDoor()
		{	return PlayerPrefs.GetString(""+Globals.playFile+"_DoorID");
	}
	public static int GetItemCaps(int i)
		{	return PlayerPrefs.GetInt(""+Globals.playFile+"_ItemCaps"+i);
	}
	public static int GetHealthCaps(int i)
		{	return PlayerPrefs.GetInt(""+Globals.playFile+"_HealthCaps"+i);
	}
	public static int GetBattleEquips(int i)
		{	return PlayerPrefs.GetInt(""+Globals.playFile+"_BattleEquips"+i);
	}
	public static int GetMoveTutors(int i)
		{	return PlayerPrefs.GetInt(""+Globals.playFile+"_MoveTutors"+i);
	}
	public static int GetCaptureGems(int i)
		{	return PlayerPrefs.GetInt(""+Globals.playFile+"_CaptureGems"+i);
	}
	public static string GetFullPonyName ()
		{	return PlayerPrefs.GetString(""+Globals.playFile+"_FullPonyName");
	}
	public static int GetLevel()
		{	return PlayerPrefs.GetInt(""+Globals.playFile+"_Level");
	}
	public static int GetExp()
		{	return PlayerPrefs.GetInt(""+Globals.playFile+"_Exp");
	}
	/// <summary>
	/// Returns false for any index NewGame never wrote, which is any index outside 0 to 3, because
	/// the unset key reads as 0.
	/// </summary>
	public static bool GetGPMaxUnlocked(int i)
		{	if (PlayerPrefs.GetInt(""+Globals.playFile+"_GPMaxUnlocked"+i)>0) return true;
			else return false;
	}
	public static string GetEquipped()
		{	return PlayerPrefs.GetString(""+Globals.playFile+"_Equipped");
	}
	public static bool GetOwnedGem(int i)
		{	if (PlayerPrefs.GetInt(""+Globals.playFile+"_OwnedPonyGems"+i)>0) return true;
			else return false;
	}
	public static string GetGemNickname(int i)
		{	return PlayerPrefs.GetString(""+Globals.playFile+"_GemNicknames"+i);
	}
	// Pony Gem Abilities & Stats
	public static bool GetGemAbility(int i)
		{	if (PlayerPrefs.GetInt(""+Globals.playFile+"_GemAltAbilityOn"+i)>0) return true;
			else return false;
	}
	public static int GetGemStatHP(int i)
		{	return PlayerPrefs.GetInt(""+Globals.playFile+"_GemStatHP"+i);
	}
	public static int GetGemStatATK(int i)
		{	return PlayerPrefs.GetInt(""+Globals.playFile+"_GemStatATK"+i);
	}
	public static int GetGemStatDEF(int i)
		{	return PlayerPrefs.GetInt(""+Globals.playFile+"_GemStatDEF"+i);
	}
	public static int GetGemStatEATK(int i)
		{	return PlayerPrefs.GetInt(""+Globals.playFile+"_GemStatEATK"+i);
	}
	public static int GetGemStatEDEF(int i)
		{	return PlayerPrefs.GetInt(""+Globals.playFile+"_GemStatEDEF"+i);
	}
	public static int GetGemStatSPD(int i)
		{	return PlayerPrefs.GetInt(""+Globals.playFile+"_GemStatSPD"+i);
	}
	// Pony Gem Movsets
	public static string GetGemMoveSlot(int i, int j)
	{	return PlayerPrefs.GetString(""+Globals.playFile+"_GemMovsets"+i+"_Slot_"+j);
	}
	// Ponyteams
	public static bool GetPartyOcc (int i)
	{	if (PlayerPrefs.GetInt(""+Globals.playFile+"_PonyPartyOcc"+i)>0) return true;
		else return false;
	}
	/// <summary>
	/// Returns the stored name as written by NewGame, SetGemNickname-style callers or SyncPartyIDs;
	/// LoadGame copies these into Globals.ponyPartyP1.
	/// </summary>
	public static string GetPartyID (int i)
	{	return PlayerPrefs.GetString(""+Globals.playFile+"_PonyPartyID"+i);
	}
	public static bool GetPoolOcc (int i)
	{	if (PlayerPrefs.GetInt(""+Globals.playFile+"_PonyPoolOcc"+i)>0) return true;
		else return false;
	}
	public static string GetPoolID (int i)
	{	return PlayerPrefs.GetString(""+Globals.playFile+"_PonyPoolID"+i);
	}
	// Player Avatar
	public static bool GetAvatar ()
	{	if (PlayerPrefs.GetInt(""+Globals.playFile+"_MaleAvatar")>0) return true; 
		else return false;
	}
	// Player Travel Movements
	public static bool GetTravelMoveRide()
	{	if (PlayerPrefs.GetInt(""+Globals.playFile+"_TravelMoveRide")>0) return true;
		else return false;
	}
	public static bool GetTravelMoveSwim()
	{	if (PlayerPrefs.GetInt(""+Globals.playFile+"_TravelMoveSwim")>0) return true;
		else return false;
	}
	public static bool GetTravelMoveSmash()
	{	if (PlayerPrefs.GetInt(""+Globals.playFile+"_TravelMoveSmash")>0) return true;
		else return false;
	}
	public static bool GetTravelMoveFly()
	{	if (PlayerPrefs.GetInt(""+Globals.playFile+"_TravelMoveFly")>0) return true;
		else return false;
	}
	public static bool GetTravelMoveTeleport()
	{	if (PlayerPrefs.GetInt(""+Globals.playFile+"_TravelMoveTeleport")>0) return true;
		else return false;
	}
	public static bool GetTravelMoveBurrow()
	{	if (PlayerPrefs.GetInt(""+Globals.playFile+"_TravelMoveBurrow")>0) return true;
		else return false;
	}
	public static bool GetTravelMoveDissipate()
	{	if (PlayerPrefs.GetInt(""+Globals.playFile+"_TravelMoveDissipate")>0) return true;
		else return false;
	}
	// World Events
	public static int GetPickups (int i)
	{
		// Returns the raw stored int rather than a bool, unlike the other flag getters, so callers
		// compare the value themselves. SetPickup stores the result of Globals.BinaryBool under
		// this same key.
		return PlayerPrefs.GetInt(""+Globals.playFile+"_ItemPickupID"+i);
	}
	public static int GetTrainers(int i)
	{
		// Works the same way for trainer flags: an unset index reads as 0, and SetTrainerBeaten
		// writes the BinaryBool result under this key.
		return PlayerPrefs.GetInt(""+Globals.playFile+"_TrainersDefeatedID"+i);
	}
}
