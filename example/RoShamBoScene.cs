// The RoShamBo battle scene: the player's rock/paper/scissors buttons, the enemy's hands that its moving arrow passes over,
// the texts, the heart and the enemy's gems.
using UnityEngine;
using static Example.Build;

namespace Example
{
	public static partial class Scenes
	{
		static void RoShamBo()
		{
			Sound();
			Obj("NetworkManager");
			var mm = Obj("0MasterMind");
			mm.AddComponent<RPS_BattleCon>();
			foreach (var name in new[] { "TxtBattle", "TxtCountdown", "TxtPlayerBox", "TxtEnemyBox" }) Text(name);
			Shaking(Sprite("Sprite", Obj("VS_Enemy")));
			Shaking(Sprite("HPSprite"));
			Shaking(Obj("PlayerBox"));
			Shaking(Obj("EnemyBox"));
			var gems = Shaking(Obj("PartyCount"));
			for (int i = 0; i < 3; i++) Sprite("PartyGem" + i, gems);

			// the player's buttons below, the enemy's hands in a row where its arrow runs (x from 0.12 to 1.08)
			var player = Obj("PlayerButtons", null, 0, -0.5f);
			var enemy = Obj("EnemyButtons", null, 0, 0.36f);
			string[] hands = { "Rock", "Paper", "Scissors" };
			for (int i = 0; i < 3; i++)
			{
				var nul = Obj("Null_" + hands[i], player, 0.12f + 0.48f * i);
				Button("Btn_" + hands[i], nul, mm, "Btn_" + hands[i]);
				Cover(nul);
				nul = Obj("Null_" + hands[i], enemy, 0.12f + 0.48f * i);
				Box(Sprite("Btn_" + hands[i], nul), 0.3f, 0.3f);
				Cover(nul);
			}
			var arrow = Sprite("EnemyArrow");
			arrow.AddComponent<MeshRenderer>();
			Box(arrow, 0.05f, 0.05f);
			arrow.AddComponent<RPS_ArrowShifter>();
		}

		static GameObject Shaking(GameObject go)
		{
			go.AddComponent<CameraShake>();
			return go;
		}

		static void Cover(GameObject parent) => Sprite("Cover", parent).AddComponent<MeshRenderer>();
	}
}
