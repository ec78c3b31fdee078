// Stand-in for the Unity engine: plain physics. Bodies move by velocity and gravity, overlapping
// colliders get trigger or collision messages, rays and sphere casts hit boxes and spheres.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Impulse }

	public class Rigidbody : Component
	{
		/// <summary>
		/// Physics.Step never turns a body by angularVelocity, unlike Unity, which rotates bodies
		/// by it.
		/// </summary>
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public float mass = 1;

		public Vector3 position { get { return transform.position; } }

		public void AddForce(Vector3 force, ForceMode mode) { velocity += force / mass; }
		public void WakeUp() { }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
					if (t.rigidbody != null) return t.rigidbody;
				return null;
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float d;
			Vector3 normal;
			if (!Cast(ray, 0, out d, out normal) || d > maxDistance) return false;
			hit = new RaycastHit { point = ray.GetPoint(d), normal = normal, distance = d, collider = this };
			return true;
		}

		internal abstract bool Cast(Ray ray, float radius, out float distance, out Vector3 normal);
		internal abstract Vector3 ClosestPoint(Vector3 p);
	}

	public class BoxCollider : Collider
	{
		/// <summary>
		/// There is no center field, so the box is always centred on its transform, while Unity's
		/// BoxCollider can be offset by center.
		/// </summary>
		public Vector3 size = Vector3.one;

		internal override bool Cast(Ray ray, float radius, out float distance, out Vector3 normal)
		{
			distance = 0; normal = Vector3.zero;
			Vector3 s = transform.lossyScale, o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 half = size / 2 + new Vector3(radius / Math.Abs(s.x), radius / Math.Abs(s.y), radius / Math.Abs(s.z));
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, hi = i == 0 ? half.x : i == 1 ? half.y : half.z;
				if (Math.Abs(di) < 1e-9f) { if (Math.Abs(oi) > hi) return false; continue; }
				float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
				if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = i; }
				far = Math.Min(far, Math.Max(t1, t2));
			}
			// As in Unity, a ray that starts inside a collider does not hit it.
			if (near > far || near < 0) return false;
			distance = near;
			Vector3 n = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
			float sign = Vector3.Dot(n, d) > 0 ? -1 : 1;
			normal = transform.TransformDirection(n * sign);
			return true;
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p), h = size / 2;
			return transform.TransformPoint(new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z)));
		}

		internal Vector3[] Corners()
		{
			var list = new List<Vector3>();
			for (int i = 0; i < 8; i++)
				list.Add(transform.TransformPoint(Vector3.Scale(size / 2, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1))));
			return list.ToArray();
		}
	}

	public class SphereCollider : Collider
	{
		// Unity's default: centred on its object, radius 0.5 before scale.
		internal Vector3 Center { get { return transform.position; } }
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return 0.5f * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }

		internal override bool Cast(Ray ray, float extra, out float distance, out Vector3 normal)
		{
			distance = 0; normal = Vector3.zero;
			float r = WorldRadius + extra;
			Vector3 oc = ray.origin - Center;
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
			float t = -b - (float)Math.Sqrt(Math.Max(disc, 0));
			if (disc < 0 || c < 0 || t < 0) return false;
			distance = t;
			normal = (ray.GetPoint(distance) - Center).normalized;
			return true;
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 d = p - Center;
			return d.magnitude <= WorldRadius ? p : Center + d.normalized * WorldRadius;
		}
	}

	public static class Physics
	{
		internal static readonly HashSet<Tuple<Collider, Collider>> Contacts = new HashSet<Tuple<Collider, Collider>>();

		static IEnumerable<Collider> Colliders() { return Host.Live().OfType<Collider>().Where(c => c.gameObject.activeInHierarchy); }

		internal static void Step(float dt)
		{
			// Bodies fall at a fixed -9.81 on y and keep moving through one another; overlaps
			// below only send messages, while Unity also pushes colliding bodies apart.
			foreach (var body in Host.Live().OfType<Rigidbody>().Where(b => !b.isKinematic && b.gameObject.activeInHierarchy).ToList())
			{
				body.velocity += new Vector3(0, -9.81f, 0) * dt;
				body.transform.position += body.velocity * dt;
			}

			var all = Colliders().ToList();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || !Overlap(a, b)) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					Notify(a, b, Contacts.Contains(pair) ? "Stay" : "Enter");
				}
			foreach (var gone in Contacts.Where(p => !now.Contains(p)).ToList())
				if (gone.Item1 && gone.Item2) Notify(gone.Item1, gone.Item2, "Exit");
			Contacts.Clear();
			Contacts.UnionWith(now);
		}

		static void Notify(Collider a, Collider b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				Host.Send(a.gameObject, "OnTrigger" + phase, b);
				Host.Send(b.gameObject, "OnTrigger" + phase, a);
				return;
			}
			Host.Send(a.gameObject, "OnCollision" + phase, new Collision { collider = b });
			Host.Send(b.gameObject, "OnCollision" + phase, new Collision { collider = a });
		}

		static bool Overlap(Collider a, Collider b)
		{
			var sa = a as SphereCollider;
			var sb = b as SphereCollider;
			if (sa != null && sb != null) return Vector3.Distance(sa.Center, sb.Center) <= sa.WorldRadius + sb.WorldRadius;
			if (sa != null || sb != null)
			{
				var sphere = sa ?? sb;
				var other = sa != null ? b : a;
				return Vector3.Distance(other.ClosestPoint(sphere.Center), sphere.Center) <= sphere.WorldRadius;
			}
			// Two boxes overlap here when the world-axis ranges of their corners overlap, so
			// turned boxes can count as touching when their faces do not meet. Unity tests the
			// real shapes.
			Vector3[] ca = ((BoxCollider)a).Corners(), cb = ((BoxCollider)b).Corners();
			Func<Vector3[], Func<Vector3, float>, Tuple<float, float>> range = (cs, f) => Tuple.Create(cs.Min(f), cs.Max(f));
			foreach (var f in new Func<Vector3, float>[] { v => v.x, v => v.y, v => v.z })
			{
				Tuple<float, float> x = range(ca, f), y = range(cb, f);
				if (x.Item2 < y.Item1 || y.Item2 < x.Item1) return false;
			}
			return true;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			var hits = Cast(new Ray(origin, direction), 0, distance, layerMask);
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance, int layerMask) { return Cast(ray, radius, distance, layerMask); }

		static RaycastHit[] Cast(Ray ray, float radius, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				float d;
				Vector3 n;
				if (c.Cast(ray, radius, out d, out n) && d <= maxDistance)
					hits.Add(new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = c });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}
}
