/*
 * Battle tests that play the game as a player would. Each test restarts from the Title scene
 * through Battle, sends text commands (seed, click, wait) to Program.Command, and then checks the
 * lines Host.Log collected for shown texts and played sounds. They also check the static battle
 * state in Globals and B_BattleCalc. Battle picks the seed and the parties, Turn plays one full
 * turn and waits for it to settle, and Said looks up an exact log line. Some tests skip the menus:
 * they write move names, KOs or HP straight into Globals, set B_BattleCalc.phaseStep, or call
 * PlayTurn and the damage helpers directly to test one rule at a time.
 */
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

	/// <summary>
	/// Plays one turn through the menus. Btn_Fight opens the moves; the first click on
	/// Move&lt;n&gt; only picks it (the box asks to press it again) and the second click uses it.
	/// The log is cleared first, so Said and the text lists below see only this turn.
	/// </summary>
	static void Turn(int move = 1)
	{
		Host.Log.Clear();
		Program.Command("click Btn_Fight");
		Program.Command("click Move" + move);
		Program.Command("click Move" + move);
		// Waits in half-second steps, at most 40 of them (20 seconds of game time). It stops early
		// once the phase is Stats or any phase starting with Win, such as WinP1.
		for (int i = 0; i < 40 && !(Globals.phase == "Stats" || Globals.phase.StartsWith("Win")); i++) Program.Command("wait 0.5");
	}

	/// <summary>
	/// Matches a whole log line exactly, not a part of one.
	/// </summary>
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
		// Each battle text line starts with the 16 characters of "text TxtBattle: ", so Length >
		// 17 drops the lines that set the box to empty or to a single character and keeps the real
		// messages.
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
		// Worked through: Flamethrower does 105 - 80 = 25 plus 45 x 0.5 = 22.5, kept as 22, so
		// Thestra's 160 HP drops by 47 to 113. Draco Claw does 110 - 75 = 35 plus 45 = 80, so
		// Simber's 140 falls to 60, which TxtHP shows as 60/140. Index 1 is the party slot of the
		// pony sent out on each side.
		Assert.Equal(140 - 80, Globals.p1HPcur[1]);
		Assert.True(Said("text TxtHP: 60/140"));
		// One use of Simber's first move leaves 14 GP in that move's slot.
		Assert.Equal(14, Globals.p1GPcur[1, 0]);
		// One hurt sound for each hit that landed, one per side.
		Assert.Equal(2, Host.Log.Count(l => l == "sound 00_SFX: pony_Hurt"));
		Assert.Equal("Stats", Globals.phase);

		// A Status move hurts no one; the hit after it still hurts, with its critical
		Battle(7);
		Turn(2);
		Assert.True(Host.Log.IndexOf("text TxtBattle: Rival Rowan's Xenoir used Confuse Ray!") < Host.Log.IndexOf("text TxtBattle: Orscina used Ice Beam!"));
		// Only the Ice Beam hit makes the hurt sound, and the critical sound comes after its text.
		Assert.Equal(1, Host.Log.Count(l => l == "sound 00_SFX: pony_Hurt"));
		Assert.True(Host.Log.IndexOf("sound 00_SFX: bat_HitCritical") > Host.Log.IndexOf("text TxtBattle: Orscina used Ice Beam!"));

		// A class that takes nothing from the move: the hit fails, and says so
		Battle(1, new[] { "Orscina", "Thestra", "Vinerva" }, new[] { "Vinerva", "Vinerva", "Vinerva" });
		// Thestra's Draco Claw against Vinerva's class gives the failed hit. Only the start of the
		// word object's name and the shown word are checked.
		Turn();
		Assert.True(Said("text TxtBattle: Thestra used Draco Claw!"));
		Assert.Contains(Host.Log, l => l.StartsWith("text TxtWord_") && l.EndsWith(": Failed..."));
	}

	[Fact]
	public void KnockingOutTheLastFoeWinsAndActionLeavesATitleBattleForTheTitle()
	{
		Battle(1, new[] { "Orscina", "Simber", "Vinerva" }, new[] { "Vinerva", "Vinerva", "Vinerva" });
		// Foe slots 0 and 2 are marked knocked out, so knocking out the Vinerva in slot 1 with
		// Simber's second move leaves the foe no pony to send.
		Globals.p2KOs[0] = Globals.p2KOs[2] = true;
		Turn(2);
		Assert.True(Said("text TxtBattle: The foe's Vinerva was knocked out!"));
		Assert.True(Said("text TxtBattle: You defeated Rival Rowan!"));
		Assert.True(Said("sound 00_BGM: battle_Victory"));
		Assert.Equal("WinP1", Globals.phase);
		// In a battle begun from the title menu, the Action button leads back to Title once the
		// three seconds have passed.
		Program.Command("click ActionButton");
		Program.Command("wait 3");
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void LosingTheLastPonyLosesAndActionLeavesAnAdventureBattleForTheWorld()
	{
		Battle(1, new[] { "Orscina", "Simber", "Vinerva" }, new[] { "Vinerva", "Vinerva", "Vinerva" });
		// Clearing menuBattle makes this an adventure battle, so the same Action button leads to
		// World instead of Title.
		Globals.menuBattle = false;
		Globals.p1KOs[0] = Globals.p1KOs[2] = true;
		// Simber, the only pony not marked out, has 1 HP, so the foe's hit this turn knocks it
		// out.
		Globals.p1HPcur[1] = 1;
		Turn();
		Assert.True(Said("text TxtBattle: Simber was knocked out!"));
		Assert.True(Said("text TxtBattle: All of your ponies are out of gems... You lost!"));
		Assert.True(Globals.p1Defeated);
		Program.Command("click ActionButton");
		Program.Command("wait 3");
		Assert.Equal("World", Application.loadedLevelName);
	}

	[Fact]
	public void AKnockedOutFoeIsFollowedByItsNextPony()
	{
		Battle(1, new[] { "Orscina", "Simber", "Vinerva" }, new[] { "Xenoir", "Vinerva", "Thestra" });
		// Only slot 0 is out, so after the Vinerva in slot 1 falls, Thestra in slot 2 takes its
		// place and shows its idle clip. The battle then goes on with the prompt rather than
		// ending in a win.
		Globals.p2KOs[0] = true;
		Turn(2);
		Assert.True(Said("text TxtBattle: The foe's Vinerva was knocked out!"));
		Assert.Equal(new[] { true, true, false }, Globals.p2KOs);
		Assert.Equal(("Thestra", 2), (Globals.p2Pony, Globals.p2PartyNum));
		Assert.Equal("Thestra_Idle", GameObject.Find("P2_Pony").transform.Find("Pony").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.False(Globals.p2Defeated);
		Assert.Equal("text TxtBattle: What will Simber do?", Host.Log.Last(l => l.StartsWith("text TxtBattle: ") && l.Length > 17));
	}

	[Fact]
	public void EveryMoveOfTheMovesetsPlaysItsMoveObjectAndHandsTheTurnOn()
	{
		// The 25 move names are played once for each side. Each side starts one fresh battle and
		// reuses it for all the moves.
		var moves = new[] { "Flamethrower", "Ember Tornado", "Flame Wing", "Fire Blast", "Tangle Vine", "Sonic Boom", "Giga Drain", "Vine Attack",
			"Waterjet", "Ice Beam", "Chroma Beam", "Aqua Pulse", "Missile Launch", "Lock-On", "Scatter Bomb", "Teleport",
			"Draco Claw", "Diamond Storm", "Rock Toss", "Bite", "Dark Stars", "Confuse Ray", "Toxic Sludge", "Quick Strike", "Tackle" };
		foreach (bool p1 in new[] { true, false })
		{
			Battle(1);
			foreach (var move in moves)
			{
				// The move name is written straight into the selected slot, skipping the menus,
				// and phaseStep is set to 3 before the pony gets the Attack message.
				if (p1) Globals.p1MoveName[Globals.p1SelectedMove] = move;
				else Globals.p2MoveName[Globals.p2SelectedMove] = move;
				B_BattleCalc.phaseStep = 3;
				GameObject.Find(p1 ? "P1_Pony" : "P2_Pony").SendMessage("Attack");
				Assert.Equal("MoveObj_" + move, Globals.curMoveObj);
				// A short wait lets the move object appear in the scene.
				Program.Command("wait 0.02");
				Assert.NotNull(GameObject.Find("MoveObj_" + move));
				// Waits in tenths of a second, at most 100 of them (10 seconds), until the move
				// object is gone. The extra second after that gives the turn time to reach step 5.
				for (int i = 0; i < 100 && GameObject.Find("MoveObj_" + move) != null; i++) Program.Command("wait 0.1");
				Program.Command("wait 1");
				Assert.True(GameObject.Find("MoveObj_" + move) == null, move + " never ends");
				// the move moved the turn on to the hit (4) and then past it (5)
				Assert.True(B_BattleCalc.phaseStep == 5, move + " stopped at step " + B_BattleCalc.phaseStep);
			}
		}
	}

	[Fact]
	public void AMovesPartsFinishTheirWayBeforeTheTurnGoesOn()
	{
		Battle(1);
		// Starts a move for the first pony as the test above does, without waiting.
		void Cast(string move)
		{
			Globals.p1MoveName[Globals.p1SelectedMove] = move;
			B_BattleCalc.phaseStep = 3;
			GameObject.Find("P1_Pony").SendMessage("Attack");
		}
		// Waterjet's cast comes to its place beside the pony before the jet is tossed (step 4)
		Cast("Waterjet");
		// Waits in 0.02-second steps, at most 100 of them (2 seconds), until the turn leaves step
		// 3, so the check below runs just as the jet is tossed.
		for (int i = 0; i < 100 && B_BattleCalc.phaseStep == 3; i++) Program.Command("wait 0.02");
		// The Cast child must sit 0.5 left of the pony's x, compared to 3 decimal places.
		Assert.Equal(GameObject.Find("P1_Pony").transform.position.x - 0.5f, GameObject.Find("MoveObj_Waterjet").transform.Find("Cast").position.x, 3);
		// Three seconds let Waterjet finish before the next move is cast.
		Program.Command("wait 3");
		// a Scatter Bomb's bomb spins once its arc has landed, a second after it is thrown
		Cast("Scatter Bomb");
		// Checks every 0.02 seconds, at most 100 times, for the thrown bomb's clone.
		for (int i = 0; i < 100 && GameObject.Find("MoveObj_Scatter Bomb_Sub(Clone)") == null; i++) Program.Command("wait 0.02");
		// At 0.6 seconds after the bomb appears, its one-second arc has not landed yet, so the
		// E_Rotate2D on its Toss child must still be disabled.
		Program.Command("wait 0.6");
		Assert.False(GameObject.Find("MoveObj_Scatter Bomb_Sub(Clone)").transform.Find("Toss").GetComponent<E_Rotate2D>().enabled);
	}

	[Fact]
	public void EqualSpeedsPlayTheHypeSlashForBothThenTheTurnGoesOn()
	{
		// With Simber on both sides the speeds match. The hype slash must sound exactly once and
		// before the player's move text, and the foe still plays its move.
		Battle(1, new[] { "Orscina", "Simber", "Vinerva" }, new[] { "Simber", "Simber", "Simber" });
		Turn();
		Assert.Equal(1, Host.Log.Count(l => l == "sound 00_SFX: bat_HypeSlash"));
		int hype = Host.Log.IndexOf("sound 00_SFX: bat_HypeSlash");
		Assert.True(hype < Host.Log.IndexOf("text TxtBattle: Simber used Flamethrower!"));
		Assert.True(Said("text TxtBattle: Rival Rowan's Simber used Flame Wing!"));
		Assert.Equal("Stats", Globals.phase);
	}

	[Fact]
	public void ADevastatingHitPlaysTheHypeSlashForTheAttackerBeforeItsMove()
	{
		Battle(1, new[] { "Orscina", "Simber", "Vinerva" }, new[] { "Vinerva", "Vinerva", "Vinerva" });
		Turn(2);
		// The order required is the move text, then the hype slash, then Simber's cry.
		int used = Host.Log.IndexOf("text TxtBattle: Simber used Ember Tornado!");
		int hype = Host.Log.IndexOf("sound 00_SFX: bat_HypeSlash");
		Assert.True(used >= 0 && hype > used);
		Assert.True(Host.Log.IndexOf("sound 00_SFX: cry_Simber") > hype);
		Assert.True(Said("text TxtBattle: A devastating hit!"));
		Assert.Equal("Stats", Globals.phase);
	}

	[Fact]
	public void AMoveWithNoGPLeftStartsNoTurn()
	{
		Battle(1, new[] { "Orscina", "Simber", "Vinerva" }, new[] { "Vinerva", "Vinerva", "Vinerva" });
		// With no GP left in the first move, the two clicks start no attack and the phase stays
		// Stats.
		Globals.p1GPcur[1, 0] = 0;
		Turn();
		Assert.DoesNotContain(Host.Log, l => l.Contains(" used "));
		Assert.Equal("Stats", Globals.phase);

		// With one GP back, a single click plays the move, and its GP goes from 1 to 0.
		Globals.p1GPcur[1, 0] = 1;
		Program.Command("click Move1");
		Program.Command("wait 8");
		Assert.True(Said("text TxtBattle: Simber used Flamethrower!"));
		Assert.Equal(0, Globals.p1GPcur[1, 0]);
	}

	[Fact]
	public void TurnOrderFollowsPriorityAndQuickStrikeBeforeSpeedAndASwapGoesLast()
	{
		Battle(1, new[] { "Orscina", "Sweet-Bot", "Vinerva" }, new[] { "Xenoir", "Xenoir", "Xenoir" });
		// Gives both sides the named moves in slot 0 and calls PlayTurn straight away, with no
		// menus and no waiting. atkr1 then names the side that acts first.
		void Play(string p1Move, string p2Move, bool p1Swaps)
		{
			Globals.p1MoveName[0] = p1Move;
			Globals.p2MoveName[0] = p2Move;
			Globals.p1SelectedMove = Globals.p2SelectedMove = 0;
			Globals.p1WillSwap = p1Swaps;
			Globals.p2WillSwap = false;
			B_BattleCalc.PlayTurn();
		}
		Play("Bite", "Bite", false);
		Assert.Equal("p2", B_BattleCalc.atkr1);           // Xenoir's SPD 110 over Sweet-Bot's 85
		Play("Teleport", "Bite", false);
		Assert.Equal("p1", B_BattleCalc.atkr1);           // priority 1
		Play("Teleport", "Quick Strike", false);
		Assert.Equal("p2", B_BattleCalc.atkr1);           // Quick Strike goes before priority
		Play("Quick Strike", "Quick Strike", false);
		Assert.Equal("p2", B_BattleCalc.atkr1);           // both: SPD decides
		// SPD 500 would put Sweet-Bot well ahead of Xenoir's 110, so only the swap can place p1
		// second.
		Globals.p1StatSPD = 500;
		Play("Bite", "Bite", true);
		Assert.Equal("p2", B_BattleCalc.atkr1);           // the side that swaps goes last
	}

	[Fact]
	public void DamageIsNothingOnAMissOrAClassThatCannotBeHitAndCriticalsMultiplyIt()
	{
		Battle(1, new[] { "Orscina", "Simber", "Vinerva" }, new[] { "Xenoir", "Vinerva", "Thestra" });
		Globals.p1MoveName[0] = "Flamethrower";
		Globals.p2MoveName[0] = "Draco Claw";     // Draco on Simber's Air: 1, on Fire: 1
		Globals.p1SelectedMove = Globals.p2SelectedMove = 0;
		// SetMoveData fills the move data from the names above. ACC is overridden after that call,
		// so the move goes in with ACC 0 and must miss.
		Globals.SetMoveData();
		Globals.p1MoveACC = "0";
		B_BattleCalc.PlayTurn();
		Assert.True(Globals.hitMissedP2);
		Assert.Equal(B_BattleCalc.startP2HP, B_BattleCalc.totalP2HP);

		Globals.p1MoveName[0] = "Draco Claw";     // Vinerva's Magic takes nothing from Draco
		Globals.SetMoveData();
		B_BattleCalc.PlayTurn();
		Assert.True(Globals.hitFailedP2);
		Assert.Equal("Fail", Globals.classMatchVs_P2);
		Assert.Equal(B_BattleCalc.startP2HP, B_BattleCalc.totalP2HP);

		// Critical stages 0 to 4 map to 6, 12, 25, 50 and 100, each stage about double the one
		// before.
		Assert.Equal(new[] { 6, 12, 25, 50, 100 }, new[] { 0, 1, 2, 3, 4 }.Select(B_BattleCalc.CriticalRatio));
		B_BattleCalc.totalDamage = 40;
		// Worked: without the bonus, 40 becomes 60 (x 1.5). The second call starts from that 60,
		// and with the bonus it becomes 135 (x 2.25).
		B_BattleCalc.p1_CritBonus = false;
		B_BattleCalc.CriticalDamage(true);
		Assert.Equal(60, B_BattleCalc.totalDamage);
		B_BattleCalc.p1_CritBonus = true;
		B_BattleCalc.CriticalDamage(true);
		Assert.Equal(135, B_BattleCalc.totalDamage);
	}
}
