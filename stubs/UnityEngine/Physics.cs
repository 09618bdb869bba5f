// Stand-in for the game engine's colliders (UnityEngine): 2D boxes and circles with raycasts and
// trigger enter/exit messages, and the 3D box collider the UI is pressed through.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal Vector2 Center => transform.position;
		internal Vector2 Scale => new Vector2(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
		internal bool Live => enabled && gameObject.activeInHierarchy;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		/// <summary>
		/// Boxes stay axis-aligned and ignore the transform's rotation, unlike Unity, which turns
		/// the collider with its object.
		/// </summary>
		internal Vector2 Half => new Vector2(size.x * Scale.x / 2f, size.y * Scale.y / 2f);
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float Radius => radius * Math.Max(Scale.x, Scale.y);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
	}

	public static class Physics2D
	{
		internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static IEnumerable<Collider2D> Live() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled);

		/// <summary>The nearest collider along the ray; one that holds the origin is hit at distance 0.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			Vector2 d = direction / direction.magnitude;
			Collider2D best = null;
			float bestDistance = float.MaxValue;
			foreach (Collider2D c in Live())
			{
				float distance = Distance(c, origin, d);
				if (distance < bestDistance)
				{
					best = c;
					bestDistance = distance;
				}
			}
			return new RaycastHit2D { collider = best };
		}

		static float Distance(Collider2D c, Vector2 o, Vector2 d)
		{
			Vector2 p = o - c.Center;
			if (c is CircleCollider2D circle)
			{
				float r = circle.Radius;
				if (p.magnitude <= r)
					return 0;
				float b = p.x * d.x + p.y * d.y, q = p.x * p.x + p.y * p.y - r * r, disc = b * b - q;
				return disc < 0 || -b - Mathf.Sqrt(disc) < 0 ? float.MaxValue : -b - Mathf.Sqrt(disc);
			}
			Vector2 h = ((BoxCollider2D)c).Half;
			float near = 0, far = float.MaxValue;
			for (int axis = 0; axis < 2; axis++)
			{
				float pa = axis == 0 ? p.x : p.y, da = axis == 0 ? d.x : d.y, ha = axis == 0 ? h.x : h.y;
				if (Math.Abs(da) < 1e-6f)
				{
					if (Math.Abs(pa) > ha)
						return float.MaxValue;
					continue;
				}
				float t1 = (-ha - pa) / da, t2 = (ha - pa) / da;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : float.MaxValue;
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D ca && b is CircleCollider2D cb)
				return (ca.Center - cb.Center).magnitude < ca.Radius + cb.Radius;
			if (a is BoxCollider2D ba && b is BoxCollider2D bb)
				return Math.Abs(ba.Center.x - bb.Center.x) < ba.Half.x + bb.Half.x && Math.Abs(ba.Center.y - bb.Center.y) < ba.Half.y + bb.Half.y;
			CircleCollider2D circle = a as CircleCollider2D ?? (CircleCollider2D)b;
			BoxCollider2D box = a as BoxCollider2D ?? (BoxCollider2D)b;
			Vector2 p = circle.Center - box.Center, h = box.Half;
			Vector2 nearest = new Vector2(Math.Clamp(p.x, -h.x, h.x), Math.Clamp(p.y, -h.y, h.y));
			return (p - nearest).magnitude < circle.Radius;
		}

		/// <summary>Colliders of one object and its children form one body and do not trigger each other.</summary>
		static bool SameBody(Transform a, Transform b)
		{
			for (Transform t = a; t != null; t = t.parent)
				if (t == b)
					return true;
			for (Transform t = b; t != null; t = t.parent)
				if (t == a)
					return true;
			return false;
		}

		/// <summary>
		/// Any overlapping pair with a trigger is reported, though Unity needs a Rigidbody2D on at
		/// least one of the two colliders before it sends trigger messages.
		/// </summary>
		internal static void Triggers()
		{
			List<Collider2D> live = Live().ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
					if ((live[i].isTrigger || live[j].isTrigger) && !SameBody(live[i].transform, live[j].transform) && Overlap(live[i], live[j]))
						now.Add((live[i], live[j]));
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
				Tell(pair, "OnTriggerEnter2D");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
				Tell(pair, "OnTriggerExit2D");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Tell((Collider2D a, Collider2D b) pair, string message)
		{
			// Disabled behaviours get no trigger message here, though Unity sends trigger messages
			// to disabled MonoBehaviours as well.
			foreach (var (to, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
				if (to.gameObject.activeInHierarchy)
					foreach (MonoBehaviour mb in to.gameObject.components.OfType<MonoBehaviour>().ToList())
						if (mb.enabled)
							Engine.Send(mb, message, other);
		}
	}

	/// <summary>A 3D box; the UI is pressed through these.</summary>
	public class BoxCollider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public bool Contains(Vector2 world)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 s = transform.lossyScale;
			return Math.Abs(world.x - c.x) <= Math.Abs(size.x * s.x) / 2f && Math.Abs(world.y - c.y) <= Math.Abs(size.y * s.y) / 2f;
		}
	}
}
