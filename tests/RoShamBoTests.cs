/*
 * Plays rock-paper-scissors battles against a rival in the RoShamBo scene and steers each round to
 * a chosen outcome. After the rounds, it checks the messages, sounds, sprites, level, lives and
 * the scene that follows. Round clears the log and waits for the countdown. It then reads the hand
 * under the enemy's arrow, clicks the hand that gives the wanted result and returns the enemy's
 * hand.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class RoShamBoTests
{
	// Waits for the countdown, then picks the hand that beats (+1), loses to (-1) or matches (0) the hand under the enemy's arrow.
	static int Round(int outcome)
	{
		Host.Log.Clear();
		// At most 200 frames; if the countdown never shows, the asserts below fail instead of the
		// test hanging.
		for (int i = 0; i < 200 && !Host.Log.Contains("text TxtCountdown: 3"); i++) Host.Frame();
		Program.Command("wait 0.5");
		Assert.DoesNotContain("text TxtCountdown: 2", Host.Log);   // the last round's countdown does not run on into this one
		int enemy = GameObject.Find("EnemyArrow").GetComponent<RPS_ArrowShifter>().btnTouch;
		// Hands are 1 Rock, 2 Paper and 3 Scissors, each beating the one before it in a cycle.
		// Enemy 3 with +1 gives (3-1+1+3)%3+1 = 1, Rock over Scissors. The +3 keeps the sum from
		// going negative: enemy 1 with -1 gives (0-1+3)%3+1 = 3, Scissors losing to Rock.
		int hand = (enemy - 1 + outcome + 3) % 3 + 1;
		Program.Command("click Btn_" + new[] { "Rock", "Paper", "Scissors" }[hand - 1]);
		Assert.Equal(enemy, Globals.p2Hand);
		Assert.Equal(hand, Globals.p1Hand);
		return enemy;
	}

	static string Clip(string name) => GameObject.Find(name).GetComponent<tk2dSpriteAnimator>().CurrentClip.name;

	[Fact]
	public void WinningThreeRoundsIsAVictoryThatGoesBackToTheWorld()
	{
		Fresh.Start("RoShamBo");
		Assert.Contains("text TxtBattle: A Rival Yotes has challenged you!", Host.Log);
		Round(0);
		Assert.DoesNotContain("sound 00_SFX: pony_Hurt", Host.Log);   // a draw hurts nobody
		Round(+1);
		Assert.Contains("sound 00_SFX: pony_Hurt", Host.Log);
		Assert.Equal(("PartyGem0", "PartyGemS"), (Clip("PartyGem2"), Clip("PartyGem1")));
		Round(+1);
		Round(+1);
		Assert.Contains("text TxtBattle: Victory is yours!", Host.Log);
		Assert.Contains("sound 00_BGM: battle_Victory", Host.Log);
		// Three wins after the draw end the match with level 2.
		Assert.Equal(2, Globals.level);
		Program.Command("wait 5");
		Assert.Equal("World", Application.loadedLevelName);
	}

	[Fact]
	public void LosingFourRoundsIsADefeatThatCostsTheLastLifeAndGoesBackToTheTitle()
	{
		Fresh.Start("RoShamBo");
		Round(-1);
		Assert.Equal("H_Hit1", Clip("HPSprite"));
		// Four losses in all end the match, with lives at 0.
		for (int i = 0; i < 3; i++) Round(-1);
		Assert.Contains("text TxtBattle: You were disgracefully beaten!", Host.Log);
		Assert.Equal(0, Globals.lives);
		Program.Command("wait 5");
		Assert.Equal("Title", Application.loadedLevelName);
	}
}
