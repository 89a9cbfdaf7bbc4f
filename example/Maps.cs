// The map prefabs 0Map/Demo/<name> (Parent): a 0.16 tile grid, doors with their spawn points, and for the town walls, a sign,
// an item, a plain NPC, a trainer, a wild pony and a patch of grass. Boxes for colliders, blank art.
using UnityEngine;
using static Example.Build;

namespace Example
{
	public static class Maps
	{
		/// <summary>
		/// The centre of tile (x, y) is x tile sizes plus half a tile across and y tile sizes plus
		/// half a tile up, so tile (0, 0) sits half a tile from the parent's origin on each axis.
		/// </summary>
		static Vector3 Tile(int x, int y) =>
			new Vector3(x * tk2dTileMap.TileSize + tk2dTileMap.TileSize / 2, y * tk2dTileMap.TileSize + tk2dTileMap.TileSize / 2, 0);

		/// <summary>
		/// Every placed thing is a blank sprite on a tile centre with a tag; only spawn points and
		/// NPC nodes pass box false and go without the 0.14 square collider.
		/// </summary>
		static GameObject At(string name, GameObject parent, int x, int y, string tag = "Untagged", bool box = true)
		{
			var go = Sprite(name, parent);
			go.transform.localPosition = Tile(x, y);
			go.tag = tag;
			if (box) Box(go, 0.14f, 0.14f);
			return go;
		}

		// What the World scene holds until the map transition brings the real map in.
		public static GameObject Placeholder(string name)
		{
			// The "(Parent)(Clone)" name is the one Host.Clone gives a copy of the map that Build
			// makes.
			var map = Obj(name + " (Parent)(Clone)");
			Obj(name + " (Earth)", map).AddComponent<tk2dTileMap>();
			return map;
		}

		public static GameObject Build(string name)
		{
			var map = Obj(name + " (Parent)");
			Obj(name + " (Earth)", map).AddComponent<tk2dTileMap>();
			var doors = Obj("Doors", map);
			var npcs = Obj("NPCs", map);
			// Any other name gets the house layout.
			if (name == "PintoTown")
			{
				At("A_DoorSpawn_F1", doors, 5, 5, box: false).AddComponent<O_DoorBlock>();
				Door(doors, "B_Door", 5, 9, "PintoHouse");
				// A column of seven walls, tiles (2, 3) up to (2, 9).
				for (int y = 3; y <= 9; y++) At("Wall", map, 2, y, "Wall");
				At("Wall", map, 4, 5, "Wall");
				At("Sign_Read", map, 6, 5, "Solid").AddComponent<O_InteractBlock>().readID = "Sign3";
				var item = At("Item_1", map, 5, 3).AddComponent<O_ItemBlock>();
				item.itemType = "Norm";
				NPC(npcs, "02", 7, 7, "Secratary_1", "Secretary", false);
				NPC(npcs, "03", 3, 8, "TownT", "Trainer", true);
				At("Grass_G", map, 8, 4, "Grass");
				// The wild pony is a Walker like the NPCs, so it gets their tile alignment and
				// depth, then is moved to tile (8, 3), just below the grass.
				var wild = Scenes.Walker("Wild_Grass", "Untagged", map);
				wild.transform.localPosition = Tile(8, 3);
				Box(wild, 0.14f, 0.14f);
				wild.AddComponent<A_WildPony>();
				Challenger(wild);
			}
			else
			{
				At("B_DoorSpawn_F1", doors, 5, 5, box: false).AddComponent<O_DoorBlock>();
				Door(doors, "A_Door", 5, 3, "PintoTown");
				for (int x = 3; x <= 7; x++) At("Wall", map, x, 8, "Wall");
			}
			// This runs once all parts exist, so it reaches blocks at any depth; doors set
			// copyReady themselves in Door.
			foreach (var block in map.GetComponentsInChildren<O_InteractBlock>()) block.copyReady = true;
			foreach (var block in map.GetComponentsInChildren<O_ItemBlock>()) block.copyReady = true;
			return map;
		}

		static void Door(GameObject doors, string name, int x, int y, string scene)
		{
			var door = At(name, doors, x, y).AddComponent<O_DoorBlock>();
			door.copyReady = true;
			door.doorScene = scene;
		}

		static void NPC(GameObject npcs, string id, int x, int y, string speech, string display, bool trainer)
		{
			// The node marks the NPC's tile; the Probe child's smaller 0.06 box is flagged as an
			// NPC probe.
			At(id + "_NPCNode_01", npcs, x, y, box: false);
			var npc = Scenes.Walker(id + "_NPCman", "NPC", npcs);
			Box(npc, 0.14f, 0.14f);
			var probe = Obj("Probe", npc);
			Box(probe, 0.06f, 0.06f);
			probe.AddComponent<C_ProbeMap>().npcProbe = true;
			var ai = npc.AddComponent<A_NPCAI>();
			ai.speechID = speech;
			ai.displayID = display;
			ai.trainer = trainer;
			if (trainer) Challenger(npc);
		}

		// The team a challenger brings.
		static void Challenger(GameObject go)
		{
			// Pool and party name the same three ponies.
			var info = go.AddComponent<B_ChallengerInfo>();
			(info.ponyPool_1, info.ponyPool_2, info.ponyPool_3) = ("Thestra", "Xenoir", "Sweet-Bot");
			(info.ponyParty_1, info.ponyParty_2, info.ponyParty_3) = ("Thestra", "Xenoir", "Sweet-Bot");
		}
	}
}
