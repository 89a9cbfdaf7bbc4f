using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class BattleTests
{
	// Title, Play, then the intro texts until the action select; the teams are set before the Battle scene starts.
	public static void Battle(int seed, string[] p1 = null, string[] p2 = null)
	{
		Fresh.Start("Title");
		Program.Command("seed " + seed);
		Program.Command("click Play");
		if (p1 != null) Globals.ponyPartyP1 = p1;
		if (p2 != null) Globals.ponyPartyP2 = p2;
		Program.Command("wait 12");
	}

	static void Turn(int move = 1)
	{
		Program.Command("click Btn_Fight");
		Program.Command("click Move" + move);
		Program.Command("click Move" + move);
		for (int i = 0; i < 40 && !(Globals.phase == "Stats" || Globals.phase.StartsWith("Win")); i++) Program.Command("wait 0.5");
	}

	static bool Said(string line) => Host.Log.Contains(line);

	[Fact]
	public void ATurnPlaysBothAttacksInSpeedOrderWithDamageFromTheDataThenActionSelectAgain()
	{
		Battle(8, new[] { "Orscina", "Simber", "Vinerva" }, new[] { "Xenoir", "Thestra", "Sweet-Bot" });
		Assert.True(Said("text TxtBattle: Rival Rowan wants to battle! Rival Rowan sends out Thestra!"));
		Assert.Contains(Host.Log, l => l.StartsWith("text TxtBattle: ") && l.EndsWith("Simber!"));
		Assert.True(Said("text TxtBattle: What will Simber do?"));
		Host.Log.Clear();

		Turn();
		var texts = Host.Log.Where(l => l.StartsWith("text TxtBattle: ") && l.Length > 17).ToList();
		Assert.True(Said("text Move_Txt1: Flamethrower"));
		// Simber (SPD 100) before Thestra (SPD 80)
		Assert.Equal(new[] {
			"text TxtBattle: Pick a move. Press it again to use it.",
			"text TxtBattle: Simber used Flamethrower!",
			"text TxtBattle: It hit.",
			"text TxtBattle: Rival Rowan's Thestra used Draco Claw!",
			"text TxtBattle: A devastating hit!",
			"text TxtBattle: What will Simber do?" }, texts);
		// Flamethrower: E.ATK 105 - E.DEF 80, plus POW 45 x 0.5 (Fire on Draco/Earth); Draco Claw: ATK 110 - DEF 75, plus POW 45 x 1
		Assert.Equal(160 - 47, Globals.p2HPcur[1]);
		Assert.Equal(140 - 80, Globals.p1HPcur[1]);
		Assert.True(Said("text TxtHP: 60/140"));
		Assert.Equal(14, Globals.p1GPcur[1, 0]);
		Assert.Equal("Stats", Globals.phase);
	}
}
