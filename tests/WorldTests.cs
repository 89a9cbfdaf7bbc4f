using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class WorldTests
{
	static void Adventure()
	{
		Fresh.Start("Title");
		// A fixed seed keeps each run the same.
		Program.Command("seed 3");
		Program.Command("click Adventure");
		// Gives the World level time to load before any check.
		Program.Command("wait 5");
	}

	// A short press: the first in a new direction turns the player, the next steps one tile.
	static void Press(string key, int times = 1)
	{
		for (int i = 0; i < times; i++)
		{
			// A 0.04 s hold makes a short press, and the 0.6 s wait lets each turn or step finish
			// before the next press.
			Program.Command("key " + key + " 0.04");
			Program.Command("wait 0.6");
		}
	}

	/// <summary>
	/// One press more than the tile count, since the first press in a new direction only turns the
	/// player: Walk("UpArrow", 2) presses three times, taking (5, 5) to (5, 7).
	/// </summary>
	static void Walk(string key, int tiles) => Press(key, tiles + 1);

	static (int, int) Tile()
	{
		var align = GameObject.Find("2_Player").GetComponent<C_TileAlignment>();
		return (align.curTileX, align.curTileY);
	}

	static string Icon() => GameObject.Find("ActionBtn_Icon").GetComponent<tk2dSpriteAnimator>().CurrentClip.name;

	static void Action() => Program.Command("click Action_Landscape");

	/// <summary>
	/// LINQ's Last with a predicate throws if no line for that name was logged.
	/// </summary>
	static string LastText(string name) => Host.Log.Last(l => l.StartsWith("text " + name + ": "));

	[Fact]
	public void TheMapComesInWithItsRouteCardAndMusic()
	{
		Adventure();
		Assert.Equal("World", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("PintoTown (Parent)(Clone)").transform.Find("NPCs/02_NPCman"));
		Assert.Contains("text TxtRoute: Pinto Town", Host.Log);
		Assert.Contains("sound 00_BGM: world_Meadow", Host.Log);
		Assert.Equal((5, 5), Tile());
	}

	[Fact]
	public void ArrowKeysWalkTileByTileBlockedByWallsAndNPCsAndZTogglesRunning()
	{
		Adventure();
		Program.Command("key Z");
		Assert.True(Globals.running);
		Program.Command("wait 0.2");
		Program.Command("key Z");
		Assert.False(Globals.running);
		Walk("LeftArrow", 1);                 // a wall at (4, 5)
		Assert.Equal((5, 5), Tile());
		Walk("UpArrow", 2);
		Assert.Equal((5, 7), Tile());
		Walk("RightArrow", 2);                // the NPC stands at (7, 7)
		Assert.Equal((6, 7), Tile());
	}

	[Fact]
	public void FacingASignAnItemOrAnNPCShowsItsActionIcon()
	{
		Adventure();
		// A single press only turns, so the player stays at (5, 5), now facing right.
		Press("RightArrow");
		Assert.Equal("Action_Read", Icon());
		Walk("DownArrow", 1);
		Assert.Equal("Action_Item", Icon());
		Walk("UpArrow", 3);
		// Facing nothing at (5, 7), the icon shows clip "0".
		Assert.Equal("0", Icon());
		Walk("RightArrow", 1);
		Assert.Equal("Action_Talk", Icon());
	}

	[Fact]
	public void ActionOpensTheTextBoxTurnsItsPagesAndClosesIt()
	{
		Adventure();
		Walk("UpArrow", 2);
		Walk("RightArrow", 1);
		Action();
		Assert.Equal("text TxtWorld: How the holy heck are you talking to me?", LastText("TxtWorld"));
		Assert.Equal("text TxtNameBox: Secretary", LastText("TxtNameBox"));
		Action();
		Assert.Equal("text TxtWorld: Oh. That's right! The new update includes dynamic talk detection zones.", LastText("TxtWorld"));
		Assert.True(Globals.lastTextPage);
		Action();
		Assert.False(Globals.textboxON);
		Assert.Null(GameObject.Find("WorldTextBox"));
		Press("RightArrow");                // walking again after the text
		Assert.Equal((6, 7), Tile());
		Action();
		// Clearing the log leaves only what the held Z produces.
		Host.Log.Clear();
		Program.Command("key Z 0.1");        // Z held turns one page only
		Assert.Equal(new[] { "text TxtWorld: Oh. That's right! The new update includes dynamic talk detection zones." }, Host.Log.Where(l => l.StartsWith("text TxtWorld")));
	}

	[Fact]
	public void AnItemIsPickedUp()
	{
		Adventure();
		Walk("DownArrow", 1);
		Action();
		Assert.Equal("text TxtWorld:  You picked up one item capsule!\n   It does nothing in this demo...", LastText("TxtWorld"));
		// The item object is gone only after a short wait.
		Program.Command("wait 0.1");
		Assert.Null(GameObject.Find("Item_1"));
		Assert.Equal(1, Saves.GetPickups(1));
		// Two more presses of Action to get past the text box before moving.
		Action();
		Action();
		Press("DownArrow");                  // the item's tile is free now
		Assert.Equal((5, 3), Tile());
	}

	[Fact]
	public void ATrainersTalkEndsInABattleThatReturnsToTheSameSpot()
	{
		Adventure();
		Walk("UpArrow", 3);
		Walk("LeftArrow", 1);
		Assert.Equal((4, 8), Tile());
		Action();
		Assert.Equal("text TxtWorld: Let's see what ya got youngster! Can you handle a pony expert?", LastText("TxtWorld"));
		Action();
		// The switch to the battle level takes a few seconds.
		Program.Command("wait 3");
		Assert.Equal("Battle", Application.loadedLevelName);
		Assert.Equal(("Trainer", "Rival Yotes"), (Globals.battleType, Globals.battleWho));
		Program.Command("wait 10");
		Program.Command("key Escape");       // leave the battle
		Program.Command("wait 5");
		Assert.Equal("World", Application.loadedLevelName);
		Assert.Equal((4, 8), Tile());
	}

	[Fact]
	public void AWildPonyStartsAWildBattle()
	{
		Adventure();
		Walk("DownArrow", 1);
		// The route goes (5, 5) to (5, 4) to (8, 4), and the next step down starts the battle.
		Walk("RightArrow", 3);
		Assert.Equal((8, 4), Tile());
		Walk("DownArrow", 1);
		Program.Command("wait 3");
		Assert.Equal("Battle", Application.loadedLevelName);
		Assert.Equal("Wild", Globals.battleType);
		Assert.Contains("sound 00_BGM: battle_Wild", Host.Log);
	}

	[Fact]
	public void ADoorLeadsToTheNextMapAndBack()
	{
		Adventure();
		// Four steps up from (5, 5) reach the door.
		Walk("UpArrow", 4);
		Program.Command("wait 3");
		Assert.Equal("PintoHouse", Globals.tileMapName);
		Assert.NotNull(GameObject.Find("PintoHouse (Parent)(Clone)"));
		Assert.Null(GameObject.Find("PintoTown (Parent)(Clone)"));
		Assert.Equal((5, 5), Tile());
		Walk("DownArrow", 2);
		Program.Command("wait 3");
		Assert.Equal("PintoTown", Globals.tileMapName);
		Assert.Equal((5, 5), Tile());
	}

	[Fact]
	public void TheMenuOpensTheBagTheGemsAndTheStats()
	{
		Adventure();
		Program.Command("click MenuBtn");
		Assert.NotNull(GameObject.Find("MenuItems"));
		Assert.True(Globals.paused);
		Program.Command("click Btn_Bag");
		Assert.NotNull(GameObject.Find("InventoryMenu(Clone)"));
		Program.Command("click Btn_CancelBag");
		Assert.Null(GameObject.Find("InventoryMenu(Clone)"));
		Program.Command("click Btn_Gems");
		Assert.Equal("Simber", GameObject.Find("PonyPartyBox_2").transform.Find("TxtPonyName").GetComponent<TextMesh>().text);
		// A move takes two clicks, first the pool box and then the party slot.
		Program.Command("click PonyPoolBox_5");     // Sweet-Bot, in the pool only, into the first party slot
		Program.Command("click PonyPartyBox_1");
		Assert.Equal(new[] { "Sweet-Bot", "Simber", "Vinerva" }, Globals.ponyPartyP1);
		Program.Command("click PonyPoolBox_4");     // Vinerva is in the party already: refused
		Program.Command("click PonyPartyBox_3");
		// A refused move only plays the cancel sound and leaves the slot as it was.
		Assert.Equal("sound 00_SFX: btn_Cancel", Host.Log.Last());
		Assert.Equal("Vinerva", Globals.ponyPartyP1[2]);
		Program.Command("click Btn_CancelParty");
		Assert.Null(GameObject.Find("PartyMenu(Clone)"));
		Program.Command("click Btn_Stats");
		Program.Command("wait 0.1");
		Assert.Equal("text Text_Species: Simber", LastText("Text_Species"));
		Assert.NotNull(GameObject.Find("Btn_Customize"));     // outside a battle
		Program.Command("click Btn_CancelStats");
		Program.Command("wait 0.1");
		Assert.Null(GameObject.Find("PonyStatsMenu(Clone)"));
		Assert.NotNull(GameObject.Find("PartyMenu(Clone)"));    // the stats close back to the gems
		Program.Command("click Btn_CancelParty");
		Program.Command("click Btn_MenuClose");
		Assert.Null(GameObject.Find("MenuItems"));
		Assert.False(Globals.paused);
	}

	[Fact]
	public void TheHexButtonsChangeTheLeadPonyAndSave()
	{
		Adventure();
		Program.Command("click MenuBtn");
		Program.Command("click Btn_HexNext");
		Assert.Equal(new[] { "Vinerva", "Orscina", "Simber" }, Globals.ponyPartyP1);
		Assert.Equal("text TxtHexName: Orscina", LastText("TxtHexName"));
		Assert.Equal("Orscina", Saves.GetPartyID(1));
		Program.Command("click Btn_HexPrev");
		Program.Command("click Btn_HexPrev");
		Assert.Equal(new[] { "Simber", "Vinerva", "Orscina" }, Globals.ponyPartyP1);
		Assert.Equal("Vinerva", Saves.GetPartyID(1));
	}

	[Fact]
	public void EscapeGoesBackToTheTitle()
	{
		Adventure();
		Program.Command("key Escape");
		Program.Command("wait 3");
		Assert.Equal("Title", Application.loadedLevelName);
	}
}
