// The menus that the Battle scene holds and the World spawns (Menu/PonyStatsMenu, Menu/InventoryMenu): what their scripts
// look up, and their buttons.
using UnityEngine;
using static Example.Build;

namespace Example
{
	/// <summary>
	/// Each builder makes a fresh top-level object at the origin and adds its menu script last,
	/// after every child that script looks up.
	/// </summary>
	public static class Menus
	{
		// A sprite with a text child named Text.
		static GameObject Labeled(string name, GameObject parent)
		{
			var go = Sprite(name, parent);
			// Several children across a menu are named Text, so they are told apart by their
			// parent.
			Text("Text", go);
			return go;
		}

		public static GameObject StatsMenu()
		{
			var menu = Obj("PonyStatsMenu");
			Labeled("Shade_PonyStats", menu);
			var nick = Sprite("Shade_Nickname", menu);
			Text("Text_Lvl", nick);
			Text("Text_Name", nick);
			Sprite("PonyNameIcon", nick);
			Text("Text_Species", Sprite("Shade_SpeciesName", menu));
			Labeled("Bar_Item", Sprite("Icon_BattleItem", menu));
			Labeled("Bar_ClassP", Sprite("MenuIcon_ClassP", menu));
			Labeled("Bar_ClassS", Sprite("MenuIcon_ClassS", menu));
			Labeled("Bar_Status", Sprite("MenuIcon_Status", menu));
			Sprite("MenuIcon_HPBarOrb", menu);
			foreach (var name in new[] { "Label_Ability", "Badge_Ability", "Box_Ability", "Label_Weakness" }) Labeled(name, menu);
			// The customize button targets the menu itself, so its message goes to the menu's own
			// script.
			Text("Text", Button("Btn_Customize", menu, menu, "Btn_Customize"));
			// Seven stats each get a label and a number text, such as Text_ATK and Text_ATKNum;
			// the arrows below cover five of them, leaving out ACC and EVA.
			foreach (var stat in new[] { "ACC", "EVA", "ATK", "EATK", "DEF", "EDEF", "SPD" })
			{
				Text("Text_" + stat, menu);
				Text("Text_" + stat + "Num", menu);
			}
			Text("EXPStatText", menu);
			foreach (var stat in new[] { "ATK", "EATK", "DEF", "EDEF", "SPD" }) Sprite(stat + "StatArrow", menu);
			for (int i = 1; i <= 4; i++) Sprite("WeakIcon" + i, menu);
			var party = Obj("PonyMenu_PartyBar", menu);
			// Gems are numbered from 0, unlike the weak icons, which run from 1 to 4.
			for (int i = 0; i < 3; i++) Sprite("PartyGem" + i, party);
			foreach (var size in new[] { "Big", "Med", "Sml" }) Obj("StatsMenu_PonyPos_" + size, menu);
			// The menu pony takes p1 and inMenu true, so P_PonyAct shows the player's pony and
			// skips the battle poses; it is built at the origin, then moved under the menu.
			Scenes.Pony("PonyStatsMenu_Sprite", true, true).transform.parent = menu.transform;
			// Here the switch buttons send PrevMoves and NextMoves to this menu, not to a master
			// mind.
			PonySwitch(menu, menu);
			Button("Btn_CancelStats", menu, menu, "CancelOut");
			menu.AddComponent<M_PonyStatsMenu>();
			return menu;
		}

		// The previous/next pony buttons, each under a holder that shows or hides it.
		public static void PonySwitch(GameObject parent, GameObject target)
		{
			foreach (var way in new[] { "Prev", "Next" })
			{
				// Holder names follow the parent, such as PonyStatsMenu_Prev; the button inside is
				// named PrevMoves or NextMoves and sends that same message.
				var holder = Obj(parent.name + "_" + way, parent);
				Sprite("PonyIcon_Moves", Button(way + "Moves", holder, target, way + "Moves"));
				holder.AddComponent<M_BtnNextMove>();
			}
		}

		public static GameObject InventoryMenu()
		{
			var menu = Obj("InventoryMenu");
			foreach (var cat in new[] { "Cat_HealthCaps", "Cat_BattleItems", "Cat_MoveTutors", "Cat_ItemCaps", "Cat_CaptureGems" }) Labeled(cat, menu);
			// The six scroll sprites are plain sprites with no button script.
			foreach (var way in new[] { "End_U", "Page_U", "One_U", "End_D", "Page_D", "One_D" }) Sprite("ScrollBtn_" + way, menu);
			// Seven list rows, ListText1 to ListText7, with each ListIcon holding a ListedItem
			// sprite.
			for (int i = 1; i <= 7; i++)
			{
				Text("ListText" + i, menu);
				Sprite("ListedItem", Sprite("ListIcon" + i, menu));
			}
			foreach (var name in new[] { "Inventory_Label", "BigItemIcon", "Inventory_ItemInfo", "Shade_Capsule" }) Labeled(name, menu);
			Button("Btn_CancelBag", menu, menu, "CancelOut");
			menu.AddComponent<M_InventoryMenu>();
			return menu;
		}

		public static GameObject PartyMenu()
		{
			var menu = Obj("PartyMenu");
			var shade = Sprite("Shade_PonyName", menu);
			Text("Text_Lvl", shade);
			Text("Text_Name", shade);
			Labeled("Bar_Item", Sprite("Icon_BattleItem", menu));
			Text("Text", Button("Btn_Customize", menu, menu, "Btn_Customize"));
			Obj("Customize", menu);
			var count = Obj("PartyCount", menu);
			foreach (var part in new[] { "PonyClassP", "PonyClassS", "PartyGem0", "PartyGem1", "PartyGem2" }) Sprite(part, count);
			for (int i = 1; i <= 3; i++)
			{
				// The three party slots send Btn_SwapSlotS1 to Btn_SwapSlotS3, and the six pool
				// slots below send Btn_PoolSlotS1 to Btn_PoolSlotS6, all to the menu.
				var slot = Button("PonyPartyBox_" + i, menu, menu, "Btn_SwapSlotS" + i);
				Sprite("PonyIcon", slot);
				Sprite("StatusOrb", slot).AddComponent<M_StatusOrb>();
				Text("TxtPartyHP", slot);
				Text("TxtPonyName", slot);
			}
			for (int i = 1; i <= 6; i++)
			{
				var slot = Button("PonyPoolBox_" + i, menu, menu, "Btn_PoolSlotS" + i);
				Sprite("PonyIcon", slot);
				Text("TxtPonyName", slot);
			}
			Button("Btn_PartyPrev", menu, menu, "SwapParty_Prev");
			Button("Btn_PartyNext", menu, menu, "SwapParty_Next");
			Button("Btn_PartyStats", menu, menu, "OpenStats");
			Button("Btn_CancelParty", menu, menu, "CancelOut");
			menu.AddComponent<M_PartyMenu>();
			return menu;
		}
	}
}
