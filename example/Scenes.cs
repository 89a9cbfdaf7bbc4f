// The scene builders: only what the scripts look up, the buttons a player presses and the project's components on them.
using UnityEngine;
using static Example.Build;

namespace Example
{
	public static partial class Scenes
	{
		public static void Build(string scene)
		{
			// An unknown scene name builds nothing.
			switch (scene)
			{
				case "Title": Title(true); break;
				// "Soon" builds the title layout without any buttons.
				case "Soon": Title(false); break;
				case "Battle": Battle(); break;
				case "RoShamBo": RoShamBo(); break;
				case "World": World(); break;
			}
		}

		// The music and sound players every scene holds (the first ones stay across scenes).
		static void Sound()
		{
			Audio<Audio_BGM>("00_BGM");
			Audio<Audio_SFX>("00_SFX");
		}

		// The menu's common part: the master mind, music and sound, the camera's spot.
		static GameObject Common()
		{
			Sound();
			Obj("0FollowSpot");
			return Obj("0MasterMind");
		}

		static void Title(bool buttons)
		{
			GameObject mm = Common();
			mm.AddComponent<MM_MainMenuCon>();
			Obj("GameAnalytics").AddComponent<GameAnalyticsScript>();
			var credits = Sprite("Credits_Btn");
			var board = Sprite("Credits_BackBoard");
			// Without buttons, the credits sprite and board still exist but carry no tk2dButton.
			if (!buttons) return;
			var play = Obj("Btn_Play");
			Button("Play", play, mm, "PlayGame");
			Button("Adventure", play, mm, "PlayAdventure");
			Button("Online", play, mm, "PlayOnline");
			credits.AddComponent<tk2dButton>().targetObject = mm;
			credits.GetComponent<tk2dButton>().messageName = "Btn_Credits";
			// Each button sends "Btn_" plus its name to the master mind, for example "Btn_Cancel".
			foreach (var name in new[] { "Cancel", "Facebook", "Twitter", "Blog", "Music1", "Music2" })
				Button(name, board, mm, "Btn_" + name);
			Text("Txt_Social", board).AddComponent<T_FlashText>();
			Text("Txt_Musicians", board).AddComponent<T_FlashText>();
		}
	}
}
