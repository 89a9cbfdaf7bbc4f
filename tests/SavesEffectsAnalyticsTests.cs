/*
 * Checks saving and loading, a move's stat bonus, the parser for bonus strings and the analytics
 * events. Each test that reads Globals first resets the game's static state through Fresh.Start.
 * The FindStatMath test skips the reset because it sets only P_MoveEffects fields and reads them
 * straight back.
 */
using Example;
using UnityEngine;
using Xunit;

public class SavesEffectsAnalyticsTests
{
	[Fact]
	public void SavesRoundTripThroughPlayerPrefsAndTheSavedFile()
	{
		Fresh.Start("Title");
		Saves.NewGame(1);
		Saves.LoadGame();
		Assert.Equal(new[] { "Orscina", "Simber", "Vinerva" }, Globals.ponyPartyP1);
		Assert.Equal(("PintoTown", "A", 50, 290), (Globals.tileMapName, Globals.doorID, Globals.lvlExp, Globals.cExp));

		// Changes both Globals fields and per-slot save entries; SyncAll and SaveAll then write
		// them out.
		Globals.ponyPartyP1 = new[] { "Thestra", "Xenoir", "Simber" };
		Globals.maleAvatar = false;
		Globals.tileMapName = "PintoHouse";
		Globals.cExp = 300;
		Saves.SetGemNickname(19, "Sparky");
		Saves.SetOwnedGem(3, false);
		Saves.SetPickup(1, true);
		Saves.SetTrainerBeaten(2, true);
		Saves.SyncAll();
		Saves.SaveAll();
		// Written after SaveAll and before PlayerPrefs.Read, so the reload must drop it, along
		// with the cleared party and avatar.
		PlayerPrefs.SetString("1_PonyPartyID0", "Xenoir");   // not saved
		Globals.ponyPartyP1 = new string[3];
		Globals.maleAvatar = true;
		PlayerPrefs.Read();                 // what the next start reads
		Saves.LoadGame();
		Assert.Equal(new[] { "Thestra", "Xenoir", "Simber" }, Globals.ponyPartyP1);
		Assert.Equal(("PintoHouse", false, 300), (Globals.tileMapName, Globals.maleAvatar, Globals.cExp));
		// what only the save holds is kept by SyncAll
		Assert.Equal(("Sparky", false, true, 1, 1), (Saves.GetGemNickname(19), Saves.GetOwnedGem(3), Saves.GetOwnedGem(4), Saves.GetPickups(1), Saves.GetTrainers(2)));
	}

	[Fact]
	public void AMovesBonusOfPowChangesTheUsersPow()
	{
		Fresh.Start("Title");
		Saves.NewGame(1);
		Globals.AssignPlayerTeam();
		Globals.SetupBattle();
		// Slot index 2; SetSelectedMove puts its POW of 40 into p1POW, and SpecialMoveData then
		// applies the x1.5 bonus, 40*1.5 = 60.
		Globals.p1MoveGP = 2;                       // Simber's Flame Wing: POW 40, Extra Bonus_POW*1.5
		Globals.SetSelectedMove(2, "p1");
		Assert.Equal(40, Globals.p1POW);
		P_MoveEffects.p1Atkr = true;
		P_MoveEffects.SpecialMoveData("p1", "p2");
		Assert.Equal(60, Globals.p1POW);
	}

	[Fact]
	public void FindStatMathMultipliesAddsSubtractsOrSets()
	{
		// A bonus string gives the stat, an operator and a number. *1.5 gives 40*1.5 = 60, +020
		// gives 40+20 = 60 and -010 gives 40-10 = 30. =080 sets 80 outright and raises the stat's
		// flag. The last argument picks the fields written, such as POW_T for powStatT and
		// powStatT_N.
		P_MoveEffects.FindStatMath("Bonus_POW*1.5", 40, "POW_U");
		Assert.Equal(60f, P_MoveEffects.powStatU_N);
		P_MoveEffects.FindStatMath("Bonus_POW+020", 40, "POW_U");
		Assert.Equal(60f, P_MoveEffects.powStatU_N);
		P_MoveEffects.FindStatMath("Bonus_ATK-010", 40, "ATK_U");
		Assert.Equal(30f, P_MoveEffects.atkStatU_N);
		P_MoveEffects.FindStatMath("Bonus_POW=080", 40, "POW_T");
		Assert.Equal((true, 80f), (P_MoveEffects.powStatT, P_MoveEffects.powStatT_N));
	}

	[Fact]
	public void TrackProgressRecordsTheLevelAndOnlineMatchesAsDesignEvents()
	{
		Fresh.Start("Title");
		Globals.level = 3;
		Globals.onlineMatches = 2;
		// Fresh.Start emptied the event list, so only these two events, in this order, must
		// appear.
		GameObject.Find("GameAnalytics").SendMessage("TrackProgress");
		Assert.Equal(new[] { ("Experience Levels", 3f), ("Online Matches Played", 2f) },
			GameAnalyticsSDK.GameAnalytics.Events.ConvertAll(e => (e.Key, e.Value)));
	}
}
