/*
 * Starts the title or coming-soon scene and drives it with click, key and wait commands. It then
 * checks the resulting globals, log lines, opened URLs, saves and scene changes. Play resets the
 * game through Fresh.Start and runs its commands in order. Said asks whether a line appears
 * anywhere in the host log.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class TitleTests
{
	static void Play(string scene, params string[] commands)
	{
		Fresh.Start(scene);
		foreach (var c in commands) Program.Command(c);
	}

	static bool Said(string line) => Host.Log.Contains(line);

	[Fact]
	public void PlayStartsATrainerBattleAgainstTheRival()
	{
		Play("Title", "click Play", "wait 3");
		// The rival's party may hold only the six names listed.
		Assert.Equal(("Rival Rowan", "Trainer", true), (Globals.battleWho, Globals.battleType, Globals.menuBattle));
		Assert.All(Globals.ponyPartyP2, p => Assert.Contains(p, new[] { "Simber", "Thestra", "Xenoir", "Vinerva", "Sweet-Bot", "Orscina" }));
		Assert.True(Said("sound 00_SFX: btn_Start"));
		Assert.True(Said("sound 00_BGM: battle_Trainer"));
		Assert.Equal("Battle", Application.loadedLevelName);
	}

	[Fact]
	public void AdventureTakesTheSavedTeamAndARandomAvatarToTheWorld()
	{
		Play("Title", "click Adventure", "wait 3");
		Assert.Equal(new[] { "Orscina", "Simber", "Vinerva" }, Globals.ponyPartyP1);
		Assert.Contains(Globals.p1TrainerName, new[] { "Player Kari", "Player Niko" });
		// The avatar flag must agree with the chosen name: true exactly when it is Player Niko.
		Assert.Equal(Globals.p1TrainerName == "Player Niko", Globals.maleAvatar);
		Assert.Equal("World", Application.loadedLevelName);
	}

	[Fact]
	public void OnlineOnlyPlaysTheCancelSound()
	{
		Play("Title", "click Online", "wait 3");
		// The whole log is compared, so the click may add only the cancel sound, and no scene
		// loads within 3 seconds.
		Assert.Equal(new[] { "scene Title", "sound 00_BGM: menu_Title", "sound 00_SFX: btn_Cancel" }, Host.Log);
	}

	[Fact]
	public void CreditsBoardShowsItsLinksAndCancelHidesIt()
	{
		Play("Title", "click Credits_Btn");
		Assert.NotNull(GameObject.Find("Credits_BackBoard"));
		Assert.Null(GameObject.Find("Credits_Btn"));
		foreach (var b in new[] { "Facebook", "Twitter", "Blog", "Music1", "Music2" }) Program.Command("click " + b);
		// Counts opened links over either scheme: five buttons, five URLs.
		Assert.Equal(5, Host.Log.Count(l => l.StartsWith("url https://") || l.StartsWith("url http://")));
		Assert.True(Said("url https://twitter.com/exampledev"));
		Program.Command("click Cancel");
		Assert.Null(GameObject.Find("Credits_BackBoard"));
		Assert.NotNull(GameObject.Find("Credits_Btn"));
	}

	[Fact]
	public void AHiddenOrUnknownButtonIsSaidAndChangesNothing()
	{
		// Facebook sits on the credits board, so before the board opens it is reported the same
		// way as a name that doesn't exist.
		Play("Title", "click Facebook", "click Nowhere");
		Assert.Equal(new[] { "scene Title", "sound 00_BGM: menu_Title", "no button Facebook", "no button Nowhere" }, Host.Log);
	}

	[Fact]
	public void EscapeWipesTheSavesAndQuits()
	{
		Play("Title");
		// Saves first so the prefs file exists; Escape must then delete it and set File back to 0.
		PlayerPrefs.Save();
		Program.Command("key Escape");
		Assert.True(Said("quit") && Host.QuitRequested);
		Assert.Equal(0, PlayerPrefs.GetInt("File"));
		Assert.False(System.IO.File.Exists(PlayerPrefs.FilePath));
	}

	[Fact]
	public void SoonGoesBackToTheTitleAfterSixSecondsOrOnSpace()
	{
		// 5.8 seconds is short of six, so the scene is still Soon; the further 0.4 passes six.
		Play("Soon", "wait 5.8");
		Assert.Equal("Soon", Application.loadedLevelName);
		Program.Command("wait 0.4");
		Assert.Equal("Title", Application.loadedLevelName);

		// A second Play restarts the scene, so Space alone must leave it.
		Play("Soon", "key Space");
		Assert.Equal("Title", Application.loadedLevelName);
	}
}
