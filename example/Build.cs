// Helpers for the scene and prefab builders: objects, placeholders for art and sound, buttons.
using System.Reflection;
using UnityEngine;

namespace Example
{
	static class Build
	{
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		// An object drawn by 2D Toolkit: a blank sprite with its animator.
		public static GameObject Sprite(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			var go = Obj(name, parent, x, y, z);
			go.AddComponent<tk2dSprite>();
			go.AddComponent<tk2dSpriteAnimator>();
			return go;
		}

		public static GameObject Text(string name, GameObject parent = null, float x = 0, float y = 0)
		{
			var go = Obj(name, parent, x, y);
			go.AddComponent<TextMesh>();
			go.AddComponent<MeshRenderer>();
			return go;
		}

		public static GameObject Button(string name, GameObject parent, GameObject target, string message)
		{
			var go = Sprite(name, parent);
			var button = go.AddComponent<tk2dButton>();
			button.targetObject = target;
			button.messageName = message;
			return go;
		}

		public static BoxCollider Box(GameObject go, float width, float height)
		{
			var box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(width, height, 1f);
			return box;
		}

		public static T Add<T>(GameObject go, bool enabled = true) where T : Behaviour
		{
			var c = go.AddComponent<T>();
			c.enabled = enabled;
			return c;
		}

		// A component that plays sounds: an AudioSource, and blank clips named after its clip fields.
		public static T Audio<T>(string name) where T : Component
		{
			var go = Obj(name);
			go.AddComponent<AudioSource>();
			var player = go.AddComponent<T>();
			foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (field.FieldType == typeof(AudioClip)) field.SetValue(player, new AudioClip(field.Name));
			return player;
		}
	}
}
