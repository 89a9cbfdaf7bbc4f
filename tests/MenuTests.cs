/*
 * Drives the battle menus through Program.Command clicks, then reads what the game wrote to
 * Host.Log or left in the scene. Each test starts a battle with fixed parties through
 * BattleTests.Battle and clicks buttons by name. Click waits 0.2 seconds after each batch of
 * clicks before the asserts run. The tests cover walking the party with the previous and next
 * buttons, the move info and stats panels, the class icons, the bag and the run button.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Both parties are fixed, so the names, stats and icons expected below follow from them; the
	/// selected pony starts at index 1, Simber.
	/// </summary>
	static void Battle() => BattleTests.Battle(8, new[] { "Orscina", "Simber", "Vinerva" }, new[] { "Xenoir", "Thestra", "Sweet-Bot" });

	static void Click(params string[] names)
	{
		foreach (var name in names) Program.Command("click " + name);
		Program.Command("wait 0.2");
	}

	/// <summary>
	/// Takes the most recent text line for the named object, so earlier values of the same object
	/// don't match; Last throws if none was written.
	/// </summary>
	static string LastText(string name) => Host.Log.Last(l => l.StartsWith("text " + name + ": "));

	[Fact]
	public void PreviousAndNextPonyWalkThePartySkippingAKnockedOutOne()
	{
		Battle();
		// The fight menu opens on index 1, so one Next lands on index 2.
		Click("Btn_Fight", "NextMoves");
		Assert.Equal(("Vinerva", 2), (Globals.p1Pony, Globals.p1PartyNum));
		Assert.Equal("text Move_Txt1: Tangle Vine", LastText("Move_Txt1"));
		Assert.Null(GameObject.Find("NextMoves"));       // nothing past the last pony
		GameObject.Find("0MasterMind").SendMessage("NextMoves");
		Assert.Equal(2, Globals.p1PartyNum);
		// With index 1 knocked out, Prev from 2 goes to 0, and Next from 0 goes back to 2.
		Globals.p1KOs[1] = true;
		Click("PrevMoves");
		Assert.Equal(("Orscina", 0), (Globals.p1Pony, Globals.p1PartyNum));
		Assert.Null(GameObject.Find("PrevMoves"));
		GameObject.Find("0MasterMind").SendMessage("PrevMoves");
		Assert.Equal(0, Globals.p1PartyNum);
		Click("NextMoves");
		Assert.Equal(2, Globals.p1PartyNum);
	}

	[Fact]
	public void MoveInfoShowsTheSelectedMovesDescriptionAndCancelsBack()
	{
		Battle();
		Click("Btn_Fight", "Move3", "Btn_MoveInfo");
		Assert.Equal("text TxtMoveInfo: A blazing wing strike that hits harder when it lands well.", LastText("TxtMoveInfo"));
		// The info panel replaces the fight menu, and its cancel brings the menu back with the
		// move prompt.
		Assert.Null(GameObject.Find("FightMenu"));
		Click("Btn_CancelInfo");
		Assert.NotNull(GameObject.Find("FightMenu"));
		Assert.Null(GameObject.Find("MoveInfo"));
		Assert.Equal("text TxtBattle: Pick a move. Press it again to use it.", LastText("TxtBattle"));
	}

	[Fact]
	public void StatsShowTheSelectedPonyAndCancelBackToTheOneShownBefore()
	{
		Battle();
		Click("Btn_Stats");
		Assert.Equal("text Text_Species: Simber", LastText("Text_Species"));
		// 95 and 100 are Simber's ATK and SPD, the same values DataTests reads after SetupBattle.
		Assert.Equal(new[] { "text Text_ATKNum: 95", "text Text_SPDNum: 100" }, new[] { LastText("Text_ATKNum"), LastText("Text_SPDNum") });
		// Both class labels write to objects named Text, so each is looked for anywhere in the log
		// rather than as the last line.
		Assert.Contains("text Text: Fire", Host.Log);
		Assert.Contains("text Text: Air", Host.Log);
		Click("NextMoves");
		Assert.Equal("text Text_Species: Vinerva", LastText("Text_Species"));
		// Sent straight to the panel without the button, at the last pony; the index must not move
		// past 2.
		GameObject.Find("PonyStatsMenu").SendMessage("NextMoves");     // past the last pony: it stays
		Assert.Equal(2, Globals.p1PartyNum);
		// Cancel brings back the pony shown before the panel opened, Simber, not the one browsed
		// to.
		Click("Btn_CancelStats");
		Assert.Null(GameObject.Find("PonyStatsMenu"));
		Assert.Equal("Simber", Globals.p1Pony);
		Assert.Equal("text TxtBattle: What will Simber do?", LastText("TxtBattle"));
	}

	[Fact]
	public void TheWeaknessesListedAreTheClassesThatHitBothOfThePonysClassesHarder()
	{
		Battle();
		Click("Btn_Stats");
		Assert.Equal("text Text: Weaknesses  x2", Host.Log.Last(l => l.StartsWith("text Text: Weaknesses")));
		// Reads the clip each of the four icon objects is playing.
		string Icon(int i) => GameObject.Find("WeakIcon" + i).GetComponent<tk2dSpriteAnimator>().CurrentClip.name;
		Assert.Equal(new[] { "Ico_Aqua", "Ico_Surge", "Ico_2B", "Ico_2B" }, Enumerable.Range(1, 4).Select(Icon));
		Click("NextMoves");      // Vinerva, Plant/Magic
		Assert.Equal("text Text: Weaknesses  x6", Host.Log.Last(l => l.StartsWith("text Text: Weaknesses")));
		Assert.Equal(new[] { "Ico_Fire", "Ico_Ice", "Ico_Toxic", "Ico_Air" }, Enumerable.Range(1, 4).Select(Icon));
	}

	[Fact]
	public void TheStatIconsShowTheListGivenAndTheMoveButtonsTheirTextSize()
	{
		Battle();
		var stats = GameObject.Find("P1_Stats");
		// SetList goes before Show, so the panel is drawn with the given list in its first slot.
		stats.SendMessage("SetList", "_SPD");
		stats.SendMessage("Show");
		Assert.Equal("100", stats.transform.Find("StatIcon_1/StatBar_1/StatText_1").GetComponent<TextMesh>().text);   // Simber's SPD

		Click("Btn_Fight");
		// Changed after the fight menu opens and before Move2 is clicked, so a fontSize of 9 means
		// the size is read at that click and parsed as a number despite the leading zero.
		Globals.p1MoveTextSize[0] = "09";     // a size padded to two digits
		Click("Move2");
		Assert.Equal(9, GameObject.Find("Move_Txt1").GetComponent<TextMesh>().fontSize);
	}

	[Fact]
	public void TheBagOpensAndCancelsBackToActionSelect()
	{
		Battle();
		Click("Btn_Bag");
		Assert.NotNull(GameObject.Find("InventoryMenu"));
		Assert.Null(GameObject.Find("BattleActions"));
		Click("Btn_CancelBag");
		Assert.Null(GameObject.Find("InventoryMenu"));
		Assert.NotNull(GameObject.Find("Btn_Fight"));
	}

	[Fact]
	public void RunLeavesATitleBattleForTheTitle()
	{
		Battle();
		Click("RunButton");
		// Three seconds gives the scene change time before the level name is checked.
		Program.Command("wait 3");
		Assert.Equal("Title", Application.loadedLevelName);
	}
}
