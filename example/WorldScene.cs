// The World scene: the player and its pony with their probes, the HUD, text box, route card and menu, and a placeholder
// of the current map that the map transition replaces with the real one.
using UnityEngine;
using static Example.Build;

namespace Example
{
	public static partial class Scenes
	{
		static void World()
		{
			Sound();
			Obj("0FollowSpot");
			var cam = Obj("0WorldCam", null, 0, 0, -10);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			Maps.Placeholder(Globals.tileMapName);

			var player = Walker("2_Player", "Player");
			Box(player, 0.12f, 0.1f).center = new Vector3(0, 0.06f, 0);
			var probe = Obj("Probe", player);
			Box(probe, 0.06f, 0.06f);
			probe.AddComponent<C_ProbeMap>().p1Probe = true;
			Box(Obj("DoorCenterBox", player, 0, 0.06f), 0.04f, 0.04f);
			Obj("Follower", player, 0, 0.16f);
			player.AddComponent<A_PlayerAct>();
			Walker("2_Pony", "Untagged").AddComponent<A_PlayerPonyAct>();

			GameObject mm = null;      // the buttons' target, built last (see below)
			var hud = Obj("1HUD");
			Obj("MainPad", hud);
			var action = Button("Action_Landscape", hud, mm, "Btn_Action");
			Sprite("ActionBtn_Icon_Landscape", action);
			Sprite("ActionBtn_Icon", hud);
			Button("Btn_Run", hud, mm, "Btn_Run");
			Button("MenuBtn", hud, mm, "MenuBtn_Open");

			var box = Sprite("WorldTextBox");
			Sprite("Arrow", box).AddComponent<M_Arrow>();
			var txt = Obj("TxtWorld", box);
			txt.AddComponent<tk2dTextMesh>();
			txt.AddComponent<T_TxtAdventure>();
			Text("TxtNameBox", Sprite("NameBox", box));
			Sprite("ChoiceBox");

			var card = Sprite("RouteCard");
			card.AddComponent<tk2dClippedSprite>();
			Text("TxtShadow", Text("TxtRoute", card));
			card.AddComponent<M_RouteCard>();

			Sprite("PauseVeil");
			var items = Obj("MenuItems");
			Button("Btn_Bag", items, mm, "MenuBtn_Bag");
			Button("Btn_Gems", items, mm, "MenuBtn_Gems");
			Button("Btn_Stats", items, mm, "MenuBtn_Stats");
			foreach (var name in new[] { "ID", "Pedia", "Save", "Opt" }) Button("Btn_" + name, items, mm, "MenuBtn_" + name);
			Button("Btn_MenuClose", items, mm, "MenuBtn_Close");
			var hex = Obj("PartyHex", items);
			for (int i = 1; i <= 3; i++) Sprite("HexSlot" + i, hex);
			Text("TxtHexName", hex);
			Button("Btn_HexNext", hex, mm, "MenuBtn_HexNext");
			Button("Btn_HexPrev", hex, mm, "MenuBtn_HexPrev");

			// the master mind comes last, so that the text box and menu it hides at its start have started before
			mm = Obj("0MasterMind");
			var world = mm.AddComponent<MM_WorldCon>();
			world.csv_PonyData = (TextAsset)Resources.Load("PonyData");
			world.csv_MoveData = (TextAsset)Resources.Load("MoveData");
			world.csv_ClassMatch = (TextAsset)Resources.Load("ClassMatch");
			world.csv_BaseStats = (TextAsset)Resources.Load("BaseStats");
			foreach (var root in new[] { hud, items })
				foreach (var button in root.GetComponentsInChildren<tk2dButton>()) button.targetObject = mm;
		}

		// Something that stands on the tile map: its sprite, the decor under it, its tile alignment and depth.
		public static GameObject Walker(string name, string tag, GameObject parent = null)
		{
			var go = Sprite(name, parent);
			go.tag = tag;
			Sprite("TileDecor", go);
			go.AddComponent<C_TileAlignment>();
			go.AddComponent<C_AlignZ>();
			return go;
		}
	}
}
