// Stand-in for the Unity engine's physics: box trigger colliders on the x-y plane, their enter/stay/exit
// messages every FixedUpdate, and a raycast straight into the scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);
		public Vector3 center { get; set; }

		internal bool Contains(Vector3 p)
		{
			Vector3 c = transform.position + center;
			// Only x and y are tested, so the box has no limit along z, unlike Unity's
			// three-dimensional box colliders.
			return System.Math.Abs(p.x - c.x) <= size.x / 2 && System.Math.Abs(p.y - c.y) <= size.y / 2;
		}

		internal bool Overlaps(BoxCollider o)
		{
			Vector3 a = transform.position + center, b = o.transform.position + o.center;
			return System.Math.Abs(a.x - b.x) < (size.x + o.size.x) / 2 - 1e-4f &&
				System.Math.Abs(a.y - b.y) < (size.y + o.size.y) / 2 - 1e-4f;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			// The ray's direction is ignored: the hit is the enabled box holding the origin with
			// the lowest z, where Unity casts along the direction.
			var found = Live().Where(b => b.Contains(ray.origin)).OrderBy(b => b.transform.position.z).FirstOrDefault();
			if (found == null) return false;
			hit.collider = found;
			return true;
		}

		static List<BoxCollider> Live() => Object.FindAll<BoxCollider>().Where(b => b.enabled).ToList();

		// One physics step: trigger messages to both objects of each pair of overlapping boxes.
		internal static void Step()
		{
			var live = Live();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
					if (live[i].gameObject != live[j].gameObject && live[i].Overlaps(live[j]))
						now.Add((live[i], live[j]));
			foreach (var pair in touching.ToList())
			{
				if (now.Contains(pair)) continue;
				touching.Remove(pair);
				if (pair.Item1 && pair.Item2) Both(pair, "OnTriggerExit");
			}
			foreach (var pair in now)
				Both(pair, touching.Add(pair) ? "OnTriggerEnter" : "OnTriggerStay");
		}

		static void Both((BoxCollider a, BoxCollider b) pair, string message)
		{
			Tell(pair.a, pair.b, message);
			Tell(pair.b, pair.a, message);
		}

		static void Tell(Collider to, Collider other, string message)
		{
			if (!to || !other) return;
			foreach (var c in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (c.enabled && !c.destroyed)
					try { Host.Deliver(c, message, other, true); }
					catch (System.Exception e) { Debug.LogError(e); }
		}
	}
}
