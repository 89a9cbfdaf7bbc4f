// The Battle scene: the two ponies and their places, the camera, the texts, meters and stat icons, the menus and their buttons.
using UnityEngine;
using static Example.Build;

namespace Example
{
	public static partial class Scenes
	{
		static void Battle()
		{
			Sound();
			Obj("0FollowSpot");
			Obj("0CenterSpot");
			var cam = Obj("0BattleCam", null, 0, 0, -10);
			cam.AddComponent<tk2dCamera>();
			cam.AddComponent<CameraShake>();
			cam.AddComponent<B_CamControl>();
			Obj("CenterCam", cam);
			Sprite("1BGTint", Sprite("1Background"));

			// the ponies: their places, hit boxes and sprites (built before the master mind, which shows them at its start)
			foreach (var side in new[] { "P1", "P2" })
			{
				// P1 stands at x -1 and P2 at x 1; place, hit box and pony share that x, so P2's
				// three all sit at (1, 0).
				float x = side == "P1" ? -1f : 1f;
				var place = Obj(side + "_Pos", null, x, 0);
				Places(place);
				Obj("Center", place);
				// The hit box is top-level, not under the place, so moving the place leaves it
				// behind.
				Box(Obj("HitBox" + side, null, x, 0), 0.6f, 0.8f);
				Pony(side + "_Pony", side == "P1", false, x);
			}
			// P_PonyAct finds this object by the name Hype_Slash to send HypeSingle and HypeBoth,
			// so the name must stay.
			var hype = Sprite("Hype_Slash");
			hype.AddComponent<E_HypeSlash>();
			Sprite("Hype_Card_P1", hype);
			Sprite("Hype_Card_P2", hype);

			// Built before the buttons below, which each send their message name to it; P_PonyAct
			// also finds it by the name 0MasterMind.
			var mm = Obj("0MasterMind");
			mm.AddComponent<MM_BattleCon>();
			mm.AddComponent<MM_PhaseCon>();
			mm.AddComponent<A_BattleAI>();

			var text = Sprite("BattleText");
			text.AddComponent<T_TxtBattle>();
			Sprite("Arrow", text);
			Text("TxtBattle", text);
			Sprite("BattleSymbol");
			Button("ActionButton", null, mm, "Btn_Action");
			Button("RunButton", null, mm, "Btn_Run");

			var actions = Obj("BattleActions");
			Button("Btn_Fight", actions, mm, "Btn_Fight");
			Button("Btn_Stats", actions, mm, "Btn_Stats");
			Button("Btn_Bag", actions, mm, "Btn_Bag");

			var fight = Obj("FightMenu");
			var moves = Obj("Moves", fight);
			// Move1 to Move4 send MoveButton1 to MoveButton4; Move2, for example, holds Move_Txt2,
			// Move_Txt2_1 and Move_Txt2_2.
			for (int i = 1; i <= 4; i++)
			{
				var move = Button("Move" + i, moves, mm, "MoveButton" + i);
				Obj("MoveTxt", move).AddComponent<T_TxtMoveBtn>();
				Text("Move_Txt" + i, move);
				Text("Move_Txt" + i + "_1", move);
				Text("Move_Txt" + i + "_2", move);
			}
			var gp = Obj("GPBox", fight);
			gp.AddComponent<T_TxtGP>();
			Text("GP_Txt1", gp);
			// Adds FightMenu_Prev and FightMenu_Next, whose PrevMoves and NextMoves buttons send
			// to the master mind.
			Menus.PonySwitch(fight, mm);
			Button("Btn_MoveInfo", fight, mm, "OpenMoveInfo");
			Button("Btn_CancelFight", fight, mm, "CancelFightMenu");

			var info = Obj("MoveInfo");
			var description = Obj("TxtMoveInfo", info);
			description.AddComponent<tk2dTextMesh>();
			description.AddComponent<T_TxtMoveInfo>();
			foreach (var icon in new[] { "ICO_Move1", "ICO_Move2", "Move_Description" }) Sprite(icon, info).AddComponent<M_ClassIcon>();
			Button("Btn_CancelInfo", info, mm, "CancelMoveInfo");
			// Both menus are top-level and their roots are not kept here; their buttons target the
			// menus themselves.
			Menus.StatsMenu();
			Menus.InventoryMenu();

			foreach (var side in new[] { "P1", "P2" })
			{
				Stats(side + "_Stats", side == "P1");
				Text("TxtWord_" + side).AddComponent<E_TxtRGB>().isWord = true;
				Text("TxtHealth_" + side).AddComponent<E_TxtRGB>().isHealth = true;
				var multi = Sprite("MultiHitIcon_" + side);
				multi.AddComponent<E_MultiHit>();
				multi.AddComponent<CameraShake>();
				Text("TxtMultiHit", multi);
			}
			// Only the player's box gets the TxtHP number text.
			HealthBox("PlayerBox", true);
			HealthBox("EnemyBox", false);
		}

		// Where a pony's emitter, focus and shadow stand.
		static void Places(GameObject parent)
		{
			// Offsets are local to the parent, and are used for both the side places and each
			// pony.
			Obj("Emitter", parent, 0.2f, 0.2f);
			Obj("Focus", parent, 0.1f, 0.1f);
			Obj("Shadow", parent, 0f, 0.04f);
		}

		/// <summary>
		/// Also builds the stats menu's pony with inMenu true; the sprite child must be named Pony,
		/// since P_PonyAct's Awake finds its animator under that name.
		/// </summary>
		public static GameObject Pony(string name, bool p1, bool inMenu, float x = 0)
		{
			var pony = Obj(name, null, x, 0);
			var sprite = Sprite("Pony", pony);
			sprite.AddComponent<MeshRenderer>();
			Places(pony);
			// Added before P_PonyAct, whose Awake looks this component up.
			var pose = pony.AddComponent<P_PonyPositioning>();
			pose.p1 = p1;
			pose.inMenu = inMenu;
			pony.AddComponent<P_PonyAct>();
			return pony;
		}

		// A side's stat icons and its party count.
		static void Stats(string name, bool p1)
		{
			var stats = Obj(name);
			for (int i = 1; i <= 4; i++)
			{
				var icon = Sprite("StatIcon_" + i, stats);
				var bar = Sprite("StatBar_" + i, icon);
				bar.AddComponent<tk2dClippedSprite>();
				var txt = Text("StatText_" + i, bar);
				txt.AddComponent<T_FadeText>();
				Text("Shadow", txt);
			}
			stats.AddComponent<B_BattleStatIcons>();
			Obj("Pos_PartyCount", stats);
			// The party count's off position lies 3 units outward: x -3 for P1, x 3 for P2.
			Obj("Off_PartyCount", stats, p1 ? -3 : 3);
			var count = Obj("PartyCount", stats);
			foreach (var part in new[] { "PartyGem0", "PartyGem1", "PartyGem2", "PonyClassP", "PonyClassS" })
				Sprite(part, count);
			count.AddComponent<M_PartyCount>().p1 = p1;
		}

		// A side's name, level, HP meter and status orb.
		static void HealthBox(string name, bool player)
		{
			var box = Obj(name);
			// The border sits under the HP bar, and both are clipped sprites.
			var bar = Sprite("HPBar", box);
			bar.AddComponent<tk2dClippedSprite>();
			bar.AddComponent<M_FillMeter>();
			var border = Sprite("HPBorder", bar);
			border.AddComponent<tk2dClippedSprite>();
			border.AddComponent<M_FillBorder>();
			Sprite("StatusOrb", box).AddComponent<M_StatusOrb>();
			// Gives TxtName_PlayerBox and TxtLv_PlayerBox, and the same pair for EnemyBox.
			Text("TxtName_" + name, box).AddComponent<T_TxtBattleName>();
			Text("TxtLv_" + name, box).AddComponent<T_TxtBattleLv>();
			if (player) Text("TxtHP", box).AddComponent<T_TxtBattleHP>();
		}
	}
}
