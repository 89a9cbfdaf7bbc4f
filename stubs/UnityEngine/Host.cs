// Stand-in for the Unity player loop: it holds the scene's objects, runs frames on a simulated clock
// (Awake, OnEnable, Start, FixedUpdate every 0.02 s, Update, coroutines, Destroy at the end of the frame),
// loads scenes through the builder the host program gives, and reports what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.02f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly HashSet<Component> awoken = new HashSet<Component>();
		static readonly HashSet<Component> started = new HashSet<Component>();
		static readonly List<Object> toDestroy = new List<Object>();
		static string levelToLoad;
		static bool building;

		// The host program's scene and prefab builders.
		public static Action<string> SceneBuilder;
		public static Func<string, GameObject> PrefabBuilder;
		// Where the reports go (standard output for the start); every report is also kept in Log.
		public static TextWriter Output;
		public static readonly List<string> Log = new List<string>();
		// Set once the game has called Application.Quit.
		public static bool QuitRequested;
		// Keys held by the host, with the time they are let go.
		internal static readonly Dictionary<KeyCode, float> heldKeys = new Dictionary<KeyCode, float>();

		// A text object's new text.
		internal static void NewText(Component text, string old, string value)
		{
			if (value != old && text.gameObject.inScene) Report("text " + text.name + ": " + value);
		}

		public static void Report(string line)
		{
			Log.Add(line);
			Output?.WriteLine(line);
		}

		// Wipes everything and builds the scene, as the player does at its start.
		public static void Start(string scene)
		{
			objects.Clear();
			coroutines.Clear();
			awoken.Clear();
			started.Clear();
			toDestroy.Clear();
			heldKeys.Clear();
			Log.Clear();
			QuitRequested = false;
			Time.time = 0f;
			levelToLoad = null;
			Load(scene);
		}

		public static void LoadLevel(string scene) => levelToLoad = scene;

		static void Load(string scene)
		{
			foreach (var go in objects.Where(o => o.transform.root.gameObject.keepOnLoad == false).ToList())
				Remove(go);
			Application.loadedLevelName = scene;
			Report("scene " + scene);
			building = true;
			try { SceneBuilder?.Invoke(scene); }
			finally { building = false; }
			foreach (var go in objects.ToList()) Awaken(go);
		}

		public static void HoldKey(KeyCode key, float seconds) => heldKeys[key] = Time.time + Math.Max(seconds, FrameTime / 2);

		// Runs the game for that long of game time.
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Frame();
		}

		static int frameCount;

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = FrameTime;
			EndOfFrame();    // what the host did between frames (a click) ends as the frame it happened in would
			foreach (var go in objects.ToList()) Awaken(go);
			foreach (var c in Live()) Begin(c);
			// FixedUpdate runs exactly once per frame here. Unity runs it as many times as the
			// fixed timestep needs, which can be none or several in one frame.
			foreach (var c in Live()) { Begin(c); Call(c, "FixedUpdate"); }
			Physics.Step();
			foreach (var c in Live()) { Begin(c); Call(c, "Update"); }
			foreach (var co in coroutines.ToList())
			{
				if (co.done || !coroutines.Contains(co) || co.lastFrame == frameCount) continue;
				if (co.waitingOn is float until && Time.time < until) continue;
				if (co.waitingOn is Coroutine inner && !inner.done) continue;
				Resume(co);
			}
			Time.time += FrameTime;
			foreach (var key in heldKeys.Where(k => k.Value <= Time.time).Select(k => k.Key).ToList()) heldKeys.Remove(key);
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach (var obj in toDestroy.ToList()) Remove(obj);
			toDestroy.Clear();
			if (levelToLoad != null)
			{
				string scene = levelToLoad;
				levelToLoad = null;
				Load(scene);
			}
		}

		// Start comes before a component's first update, also when it is switched on during the frame.
		static void Begin(MonoBehaviour c)
		{
			if (started.Contains(c) || !awoken.Contains(c) || c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy) return;
			started.Add(c);
			Call(c, "Start");
		}

		static IEnumerable<MonoBehaviour> Live() =>
			objects.Where(o => o.activeInHierarchy && !o.destroyed)
				.SelectMany(o => o.components.OfType<MonoBehaviour>().Where(c => c.enabled && !c.destroyed)).ToList();

		internal static void Register(GameObject go)
		{
			if (PrefabDepth > 0) return;
			go.inScene = true;
			objects.Add(go);
		}

		internal static int PrefabDepth;

		internal static void Added(Component c)
		{
			if (c.gameObject.inScene && !building && PrefabDepth == 0) Awaken(c.gameObject);
		}

		// Awake and OnEnable for the components of an active object (and its children) that have not had them.
		internal static void Awaken(GameObject go)
		{
			if (!go.inScene || go.destroyed || !go.activeInHierarchy) return;
			foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (awoken.Contains(c) || c.destroyed) continue;
				awoken.Add(c);
				Call(c, "Awake");
				if (c.enabled) Call(c, "OnEnable");
			}
			foreach (var child in go.transform.children.ToList()) Awaken(child.gameObject);
		}

		/// <summary>
		/// Deactivating or reactivating an object that has already woken calls neither OnDisable
		/// nor OnEnable here, though Unity calls both; only its coroutines stop.
		/// </summary>
		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (!go.inScene) return;
			if (go.activeInHierarchy && !was) Awaken(go);
			if (!go.activeInHierarchy && was)
				foreach (var co in coroutines.Where(c => c.owner.gameObject.transform.IsUnder(go.transform)).ToList())
					coroutines.Remove(co);
		}

		static bool IsUnder(this Transform t, Transform ancestor)
		{
			for (; t != null; t = t.parent) if (t == ancestor) return true;
			return false;
		}

		internal static List<T> All<T>() =>
			objects.Where(o => o.activeInHierarchy && !o.destroyed).SelectMany(o => o.components.OfType<T>()).ToList();

		public static GameObject Find(string name) =>
			objects.FirstOrDefault(o => o.name == name && !o.destroyed && o.activeInHierarchy);

		internal static void Destroy(Object obj)
		{
			if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		/// <summary>
		/// Removal calls neither OnDisable nor OnDestroy, while Unity calls both on a destroyed
		/// component.
		/// </summary>
		static void Remove(Object obj)
		{
			if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				coroutines.RemoveAll(co => co.owner == c);
				return;
			}
			var go = (GameObject)obj;
			foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
			go.transform.parent?.children.Remove(go.transform);
			go.destroyed = true;
			foreach (var comp in go.components) comp.destroyed = true;
			coroutines.RemoveAll(co => co.owner.gameObject == go);
			objects.Remove(go);
		}

		// Calls a lifecycle method; an exception is reported as Unity's console does and the game goes on.
		internal static void Call(Component c, string method)
		{
			var m = Method(c.GetType(), method, 0);
			if (m == null) return;
			try
			{
				var result = m.Invoke(c, null);
				if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		// Calls the named method on a component, with the value when it takes one; false when it has none.
		internal static bool Deliver(Component c, string method, object value, bool hasValue)
		{
			MethodInfo m = null;
			if (hasValue)
				m = Methods(c.GetType(), method).FirstOrDefault(x => x.GetParameters().Length == 1 &&
					(value == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
			m ??= Method(c.GetType(), method, 0);
			if (m == null && !hasValue) m = Methods(c.GetType(), method).FirstOrDefault(x => x.GetParameters().Length == 1);
			if (m == null) return false;
			var args = m.GetParameters().Length == 0 ? null : new[] { hasValue ? value : Default(m.GetParameters()[0].ParameterType) };
			try
			{
				var result = m.Invoke(c, args);
				if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		static object Default(Type t) => t.IsValueType ? Activator.CreateInstance(t) : null;

		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
		static MethodInfo[] Methods(Type type, string name)
		{
			if (!cache.TryGetValue((type, name), out var found))
			{
				var list = new List<MethodInfo>();
				for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
				cache[(type, name)] = found = list.ToArray();
			}
			return found;
		}
		static MethodInfo Method(Type type, string name, int parameters) => Methods(type, name).FirstOrDefault(m => m.GetParameters().Length == parameters);

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine) =>
			coroutines.RemoveAll(co => co.owner == owner && co.routine == routine);

		internal static void StopAllCoroutines(MonoBehaviour owner) => coroutines.RemoveAll(co => co.owner == owner);

		static void Resume(Coroutine co)
		{
			co.lastFrame = frameCount;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more)
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			object y = co.routine.Current;
			co.waitingOn = y switch
			{
				WaitForSeconds w => Time.time + w.seconds,
				IEnumerator inner => StartCoroutine(co.owner, inner),
				_ => y,
			};
		}

		// Copies an object with its children and components; references inside the copied hierarchy point at the copies.
		internal static GameObject Clone(GameObject source, Transform parent)
		{
			var map = new Dictionary<object, object>();
			var copy = CloneTree(source, parent, map, true);
			foreach (var pair in map)
				if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, bool top)
		{
			var go = new GameObject(top ? source.name + "(Clone)" : source.name);
			go.tag = source.tag;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.eulerAngles = source.transform.eulerAngles;
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				// Every field is copied, private ones too, and a list or a value-type array stays
				// shared with the source. Unity's Instantiate copies only serialized fields, each
				// into its own array or list.
				var copy = (Component)MemberwiseCopy.Invoke(c, null);
				copy.gameObject = go;
				copy.destroyed = false;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in source.transform.children) CloneTree(child.gameObject, go.transform, map, false);
			return go;
		}

		static readonly MethodInfo MemberwiseCopy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (var t = c.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(Object)) continue;
					var v = f.GetValue(c);
					if (v != null && map.TryGetValue(v, out var mapped)) f.SetValue(c, mapped);
					else if (v is Array a && a.GetType().GetElementType().IsClass)
					{
						var arr = (Array)a.Clone();
						for (int i = 0; i < arr.Length; i++)
							if (arr.GetValue(i) is object e && map.TryGetValue(e, out var me)) arr.SetValue(me, i);
						f.SetValue(c, arr);
					}
				}
		}

		// A prefab: built by the host program outside the scene.
		internal static GameObject BuildPrefab(string path)
		{
			PrefabDepth++;
			try { return PrefabBuilder?.Invoke(path); }
			finally { PrefabDepth--; }
		}
	}
}
