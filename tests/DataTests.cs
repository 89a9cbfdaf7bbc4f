/*
 * Checks the battle data the game loads: setting up a battle fills the lead pony's stats, classes
 * and moves, and GetMatchUp multiplies the class cells of a move against a defender. The
 * constructor runs Fresh.Start, which sets the game's static fields back to their first values and
 * starts the title scene. The tests share that static state, so test parallelization is turned off
 * for the whole assembly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests
{
	public DataTests()
	{
		// xUnit builds a new instance for each Fact, so this reset runs before every test.
		Fresh.Start("Title");
	}

	[Fact]
	public void SetupBattleGivesTheLeadPonyItsDataAndPrintedMoves()
	{
		// The calls run in this order: a new game first, then the team, then the battle, and the
		// lead is expected to be Simber.
		Saves.NewGame(1);
		Globals.AssignPlayerTeam();
		Globals.SetupBattle();

		Assert.Equal("Simber", Globals.p1Pony);
		Assert.Equal(new[] { 140, 95, 75, 105, 80, 100 },
			new[] { Globals.p1HPmax, Globals.p1StatATK, Globals.p1StatDEF, Globals.p1StatEATK, Globals.p1StatEDEF, Globals.p1StatSPD });
		Assert.Equal(140, Globals.p1HPcur[1]);
		Assert.Equal(("Fire", "Air", "Med"), (Globals.p1ClassP, Globals.p1ClassS, Globals.p1Size));
		Assert.Equal(new[] { "Flamethrower", "Ember Tornado", "Flame Wing", "Fire Blast" }, Globals.p1MoveName);
		Assert.Equal(new[] { "Flamethrower", "Ember Tornado", "Flame Wing", "Fire Blast" }, Globals.p1PrintedMove);
		// Text sizes are held as strings, so the first move's size is compared as "32".
		Assert.Equal("32", Globals.p1MoveTextSize[0]);
		// the enemy's lead comes from the same data
		Assert.Equal(Globals.GetSpeciesByDex(Globals.GetDexBySpecies(Globals.p2Pony)), Globals.p2Pony);
	}

	[Fact]
	public void MatchUpMultipliesTheFourClassCells()
	{
		// With p1 attacking p2, GetMatchUp pairs p1's move classes with p2's pony classes.
		Globals.attacker = "p1";
		Globals.defender = "p2";
		Globals.p1MovePclass = "Fire";
		Globals.p1MoveSclass = "Air";
		Globals.p2ClassP = "Plant";
		Globals.p2ClassS = "Magic";
		// Fire>Plant 2, Fire>Magic 1, Air>Plant 2, Air>Magic 1
		Assert.Equal(4f, Globals.GetMatchUp());

		Globals.p2ClassP = "Aqua";
		Globals.p2ClassS = "Ice";
		// Fire>Aqua 0.5, Fire>Ice 2, Air>Aqua 1, Air>Ice 1
		Assert.Equal(1f, Globals.GetMatchUp());
		// The same match-up runs again under a culture that writes decimals with a comma, and it
		// must still give 1. The finally puts the culture back so later tests are not affected.
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");   // a comma for decimals
		try { Assert.Equal(1f, Globals.GetMatchUp()); }
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }

		// Normal against Ghost gives a 0 cell, and one zero makes the whole product 0; p2ClassS is
		// still Ice from above.
		Globals.p1MovePclass = "Normal";
		Globals.p1MoveSclass = "Normal";
		Globals.p2ClassP = "Ghost";
		Assert.Equal(0f, Globals.GetMatchUp());
	}
}
