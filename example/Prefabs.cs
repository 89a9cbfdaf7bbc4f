// The prefab builder: what Resources.Load gives for a prefab's path. A path it doesn't know is missing art (a blank object).
using System;
using System.Collections.Generic;
using UnityEngine;
using static Example.Build;

namespace Example
{
	public static class Prefabs
	{
		// The clips whose length the move scripts wait on (sparks, splashes, puffs that later hits use again).
		static Prefabs()
		{
			foreach (var clip in new[] { "Sparks_Lavender", "Waterjet", "Splash" }) tk2dSpriteAnimator.ClipLengths[clip] = 0.3f;
			tk2dSpriteAnimator.ClipLengths["Flame_Spawn"] = 0.5f;
			tk2dSpriteAnimator.ClipLengths["Puff_Black"] = 1f;
			tk2dSpriteAnimator.ClipLengths["Frost_Puff"] = 1f;
		}

		public static GameObject Build(string path)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (path.StartsWith("CamEffects/A_Trans_To_")) return Transition(name);
			if (path == "Menu/PonyStatsMenu") return Menus.StatsMenu();
			if (path == "Menu/InventoryMenu") return Menus.InventoryMenu();
			if (path == "Menu/PartyMenu") return Menus.PartyMenu();
			if (path.StartsWith("0Map/Demo/")) return Maps.Build(name.Replace(" (Parent)", ""));
			if (path.StartsWith("Moves/") && Moves.ContainsKey(name.Substring("MoveObj_".Length)))
				return Move(name, Moves[name.Substring("MoveObj_".Length)]);
			return null;
		}

		// A camera transition: Cam_Transition with its fades, symbol and flashes.
		static GameObject Transition(string name)
		{
			var go = Obj(name);
			go.AddComponent<Cam_Transition>();
			foreach (var part in new[] { "BackFade", "Symbol", "Flashes", "FrontFade" })
				Sprite(part, go);
			return go;
		}

		// Each move object: its script, and the parts that script looks up. After a part's path, its effects:
		// S straight shot, L lob arch (A one that says when its arc is done), R spin, U slow rise, G gravity, D play then die (capitals start switched off,
		// the script switches them on; small letters start on), T a toss that hits the other side's hit box, t the
		// same for a sub-object's toss, which tells its parent.
		static readonly Dictionary<string, (Type script, string root, string parts)> Moves = new Dictionary<string, (Type, string, string)>
		{
			["Flamethrower"] = (typeof(MoveAni_Flamethrower), "", "Cast Cast/Decor:UD Hit Hit/Decor:UD"),
			["Flamethrower_Sub"] = (typeof(EMv_Flamethrower), "s", "Toss:t Hit Decor:UGD"),
			["Ember Tornado"] = (typeof(MoveAni_EmberTornado), "", "Decor Hit Toss1:ST Toss2:ST Toss3:ST Toss4:ST"),
			["Flame Wing"] = (typeof(MoveAni_FlameWing), "", "Cast Hit Hit/Decor1:G Hit/Decor2:G Hit/Decor3:G Hit/Decor4:G Toss:ST"),
			["Fire Blast"] = (typeof(MoveAni_FireBlast), "", "Cast Cast/Decor:UD Hit Toss:ST Toss2"),
			["Tangle Vine"] = (typeof(MoveAni_TangleVine), "", "Cast Cast/Cast2 Cast/Cast3 Hit Hit/SubHit1 Hit/SubHit2 Hit/SubHit3 Hit/SubHit4 Hit/SubHit5 Toss Toss/Toss2"),
			["Sonic Boom"] = (typeof(MoveAni_SonicBoom), "", "Cast Hit1 Hit2 Toss1:ST Toss1/TossFront Toss1/TossBack Toss2:ST Toss2/TossFront Toss2/TossBack Toss3:ST Toss3/TossFront Toss3/TossBack"),
			["Giga Drain"] = (typeof(MoveAni_GigaDrain), "", "Cast Decor1:l Decor2:l Decor3:l DecorA:l DecorB:l DecorC:l Hit Hit/SubHit1 Hit/SubHit2 Hit/SubHit3 Hit/SubHit4 Hit/SubHit5"),
			["Vine Attack"] = (typeof(MoveAni_VineAttack), "", "Cast Hit Hit/SubHit1 Hit/SubHit2 Hit/SubHit3 Hit/SubHit4 Hit/SubHit5 Toss:ST Toss/Toss2"),
			["Waterjet"] = (typeof(MoveAni_AquaJet), "", "Cast Emit Hit Toss:T"),
			["Ice Beam"] = (typeof(MoveAni_IceBeam), "", "Cast Cast/Cast2 Cast/Decor:UD Hit Hit/Decor:UD"),
			["Ice Beam_Sub"] = (typeof(EMv_IceBeam), "s", "Toss:t Hit Decor:UGD"),
			["Chroma Beam"] = (typeof(MoveAni_ChromaBeam), "", "Cast:R Hit:R"),
			["Chroma Beam_Sub"] = (typeof(EMv_ChromaBeam), "s", "Toss:t Hit"),
			["Aqua Pulse"] = (typeof(MoveAni_AquaPulse), "", "Cast Hit Toss1:ST Toss2:ST Toss3:ST"),
			["Missile Launch"] = (typeof(MoveAni_MissileLaunch), "", Alignment + " Hit Hit/Decor:UD"),
			["Missile Launch_Sub"] = (typeof(EMv_MissileLaunch), "s", "Toss:t Hit Decor:UGD"),
			["Missile Launch_Sub2"] = (null, "d", ""),
			["Lock-On"] = (typeof(MoveAni_LockOn), "", "Cast Hit Hit/Decor"),
			["Scatter Bomb"] = (typeof(MoveAni_ScatterBomb), "", Alignment + " Hit Hit/Decor:UD"),
			["Scatter Bomb_Sub"] = (typeof(EMv_ScatterBomb), "A", "Toss:R Hit Decor:U"),
			["Teleport"] = (typeof(MoveAni_Teleport), "", "Cast"),
			["Draco Claw"] = (typeof(MoveAni_DracoClaw), "", "Cast Hit Toss"),
			["Diamond Storm"] = (typeof(MoveAni_DiamondStorm), "", "Cast Cast/Gem_1:ST Cast/Gem_2:ST Cast/Gem_3:ST Cast/Gem_4:ST Cast/Gem_5:ST CastW Decor1:l Decor2:l Decor3:l DecorA:l DecorB:l DecorC:l Hit"),
			["Rock Toss"] = (typeof(MoveAni_RockToss), "", "Cast Hit Hit/Decor1:G Hit/Decor2:G Hit/Decor3:G Toss:LRUT"),
			["Rock Toss_Sub"] = (typeof(EMv_RockToss), "", "Cast Hit Hit/Decor1:G Hit/Decor2:G Hit/Decor3:G Toss:LRUt"),
			["Rock Toss_Sub2"] = (typeof(EMv_RockToss), "", "Cast Hit Hit/Decor1:G Hit/Decor2:G Hit/Decor3:G Toss:LRUt"),
			["Bite"] = (typeof(MoveAni_Bite), "", "Cast Hit Toss:ST"),
			["Dark Stars"] = (typeof(MoveAni_DarkStars), "", Alignment + " Hit:R Hit/Decor:UD"),
			["Dark Stars_Sub"] = (typeof(EMv_DarkStars), "s", "Toss:Rt Hit Decor:UD"),
			["Confuse Ray"] = (typeof(MoveAni_ConfuseRay), "", "Cast:R Hit"),
			["Toxic Sludge"] = (typeof(MoveAni_ToxicSludge), "", "Cast Hit Hit/Decor1:G Hit/Decor2:G Hit/Decor3:G Toss:LRT"),
			["Quick Strike"] = (typeof(MoveAni_QuickStrike), "", "Cast Hit Toss:ST"),
			["Tackle"] = (typeof(MoveAni_Tackle), "", "Cast Hit Toss:ST"),
		};

		// The places a move's sub-objects are spread over.
		const string Alignment = "Alignment Alignment/Pos_00 Alignment/Pos_01 Alignment/Pos_02 Alignment/Pos_03 Alignment/Pos_04 Alignment/Pos_05 Alignment/Pos_06 Alignment/Pos_07 Alignment/Pos_08";

		static GameObject Move(string name, (Type script, string root, string parts) move)
		{
			var go = Sprite(name);
			if (move.script != null) go.AddComponent(move.script);
			Effects(go, move.root);
			foreach (var part in move.parts.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] spec = part.Split(':');
				string[] path = spec[0].Split('/');
				var parent = path.Length > 1 ? go.transform.Find(string.Join("/", path, 0, path.Length - 1)).gameObject : go;
				Effects(Sprite(path[path.Length - 1], parent), spec.Length > 1 ? spec[1] : "");
			}
			return go;
		}

		static void Effects(GameObject go, string flags)
		{
			foreach (char f in flags)
			{
				bool on = char.IsLower(f);
				switch (char.ToUpper(f))
				{
					case 'S': Add<E_StraightShot>(go, on); break;
					case 'L': Add<E_LobArch>(go, on); break;
					case 'A': Add<E_LobArch>(go, false).finishCheck = true; break;
					case 'R': Add<E_Rotate2D>(go, on); break;
					case 'U': Add<E_SlowRise>(go, on); break;
					case 'G': Add<E_BigGravityParticles>(go, on); break;
					case 'D': Add<E_PlayThenDie>(go, on); break;
					case 'T':
						go.AddComponent<MoveAni_0TossTrigger>().subObj = on;
						Box(go, 0.1f, 0.1f);
						break;
				}
			}
		}
	}
}
