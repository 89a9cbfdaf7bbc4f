// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
// Objects live in the scene that Host runs; messages are delivered by reflection as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object other ? this == other : o is null && this == null;
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj) => Host.Destroy(obj);
		internal static List<T> FindAll<T>() => Host.All<T>();
		/// <summary>
		/// Marks the root of the object's hierarchy, even when a child is given. Unity keeps only
		/// root objects this way and warns when given a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		/// <summary>
		/// Returns the copied GameObject even when the original is a Component, unlike Unity, which
		/// returns the matching component of the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			GameObject copy = Host.Clone(source, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Awaken(copy);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool keepOnLoad;
		internal bool inScene;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.Register(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			Host.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Host.Added(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Collect(transform, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, List<T> list)
		{
			if (!t.gameObject.activeSelf) return;
			list.AddRange(t.gameObject.components.OfType<T>());
			foreach (var child in t.children) Collect(child, list);
		}

		public void SendMessage(string methodName) => Send(methodName, null, false, false);
		public void SendMessage(string methodName, object value) => Send(methodName, value, true, false);
		public void SendMessageUpwards(string methodName) => Send(methodName, null, false, true);
		public void SendMessageUpwards(string methodName, object value) => Send(methodName, value, true, true);

		void Send(string methodName, object value, bool hasValue, bool upwards)
		{
			bool received = false;
			for (GameObject go = this; go != null; go = upwards ? go.transform.parent?.gameObject : null)
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed && Host.Deliver(c, methodName, value, hasValue)) received = true;
			}
			if (!received)
				Console.Error.WriteLine($"SendMessage {methodName} has no receiver! ({name})");
		}

		public static GameObject Find(string name) => Host.Find(name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
		public void SendMessageUpwards(string methodName) => gameObject.SendMessageUpwards(methodName);
		public void SendMessageUpwards(string methodName, object value) => gameObject.SendMessageUpwards(methodName, value);
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && gameObject.inScene && gameObject.activeInHierarchy && this is MonoBehaviour)
					Host.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine
	{
		internal readonly IEnumerator routine;
		internal readonly MonoBehaviour owner;
		internal object waitingOn;
		internal bool done;
		internal int lastFrame;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
		public void StopCoroutine(IEnumerator routine) => Host.StopCoroutine(this, routine);
		public void StopAllCoroutines() => Host.StopAllCoroutines(this);
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		Vector3 local;

		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		internal Vector3 eulerAngles { get; set; }
		internal Quaternion rotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 world = position;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				position = world;
			}
		}

		public Transform root => _parent == null ? this : _parent.root;

		public Vector3 localPosition { get => local; set => local = value; }
		public Vector3 position
		{
			// Parent rotation and scale are ignored here, unlike Unity, which applies both.
			get => _parent == null ? local : _parent.position + local;
			set => local = _parent == null ? value : value - _parent.position;
		}

		public Transform GetChild(int index) => children[index];

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);

		/// <summary>
		/// Does not turn the offset by the object's rotation, unlike Unity, whose Translate moves
		/// along the object's own axes by default.
		/// </summary>
		public void Translate(float x, float y, float z) => local += new Vector3(x, y, z);
		/// <summary>
		/// Only sums the angles, each kept by % between -360 and 360, and leaves rotation
		/// unchanged. Unity turns the rotation itself and reports angles from 0 to 360.
		/// </summary>
		public void Rotate(float x, float y, float z)
		{
			var e = eulerAngles + new Vector3(x, y, z);
			eulerAngles = new Vector3(e.x % 360f, e.y % 360f, e.z % 360f);
		}
	}
}
