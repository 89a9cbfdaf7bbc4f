// The prefab builder: what Resources.Load gives for a prefab's path. A path it doesn't know is missing art (a blank object).
using UnityEngine;
using static Example.Build;

namespace Example
{
	public static class Prefabs
	{
		public static GameObject Build(string path)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (path.StartsWith("CamEffects/A_Trans_To_")) return Transition(name);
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
	}
}
