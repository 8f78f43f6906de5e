// Stand-in for Unity's physics: box colliders as world boxes from position and scale, rays against
// them (3D and, in x/y, 2D), and rigid bodies moved by their velocity each fixed step, with
// OnCollisionEnter sent to both sides when two colliders first overlap. No gravity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// The box here is centred on the transform and sized by its scale alone, with no rotation.
		/// A Unity BoxCollider adds its own center and size and turns with its object.
		/// </summary>
		internal Bounds box { get { return new Bounds (transform.position, Abs (transform.lossyScale)); } }
		internal static Vector3 Abs (Vector3 v) { return new Vector3 (Math.Abs (v.x), Math.Abs (v.y), Math.Abs (v.z)); }
	}

	public class BoxCollider : Collider { }

	public class Collider2D : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider2D : Collider2D { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool freezeRotation;
		[NonSerialized] internal Vector3 force;
		public void AddForce (Vector3 force) { this.force = this.force + force; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool (RaycastHit2D hit) { return hit.collider != null; }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		static IEnumerable<T> Live<T> () where T : Component
		{
			return Host.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ());
		}

		/// <summary>Distance along the ray to where it enters the box, or -1.</summary>
		internal static float Enter (Vector3 o, Vector3 d, Vector3 min, Vector3 max)
		{
			float t0 = 0, t1 = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (ds [i]) < 1e-9f) {
					if (os [i] < mins [i] || os [i] > maxs [i]) return -1;
					continue;
				}
				float a = (mins [i] - os [i]) / ds [i], b = (maxs [i] - os [i]) / ds [i];
				t0 = Math.Max (t0, Math.Min (a, b));
				t1 = Math.Min (t1, Math.Max (a, b));
			}
			return t0 <= t1 ? t0 : -1;
		}

		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance = float.MaxValue)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (BoxCollider c in Live<BoxCollider> ()) {
				if (!c.enabled) continue;
				Bounds b = c.box;
				float t = Enter (ray.origin, ray.direction, b.min, b.max);
				// As in Unity, a ray that starts inside a collider does not hit it (t is 0 there).
				if (t > 0 && t <= maxDistance && t < hit.distance)
					hit = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t };
			}
			return hit.collider != null;
		}

		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hit)
		{
			return Raycast (new Ray (start, end - start), out hit, Vector3.Distance (start, end));
		}

		public static void IgnoreCollision (Collider a, Collider b) { ignored.Add ((a, b)); ignored.Add ((b, a)); }

		internal static void Step ()
		{
			// Only velocity and accumulated force move a body here: there is no gravity, drag or
			// mass. In Unity, a Rigidbody falls by default and AddForce takes its mass into
			// account.
			foreach (Rigidbody r in Live<Rigidbody> ().ToList ()) {
				r.velocity = r.velocity + r.force * Time.deltaTime;
				r.force = Vector3.zero;
				r.transform.position = r.transform.position + r.velocity * Time.deltaTime;
			}
			List<Collider> all = Live<Collider> ().Where (c => c.enabled).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			foreach (Rigidbody r in Live<Rigidbody> ().ToList ())
				foreach (Collider a in r.gameObject.components.OfType<Collider> ().Where (all.Contains))
					foreach (Collider b in all) {
						if (b.gameObject == a.gameObject || ignored.Contains ((a, b)) || now.Contains ((b, a))) continue;
						Bounds x = a.box, y = b.box;
						Vector3 lo = new Vector3 (Math.Max (x.min.x, y.min.x), Math.Max (x.min.y, y.min.y), Math.Max (x.min.z, y.min.z));
						Vector3 hi = new Vector3 (Math.Min (x.max.x, y.max.x), Math.Min (x.max.y, y.max.y), Math.Min (x.max.z, y.max.z));
						if (lo.x > hi.x || lo.y > hi.y || lo.z > hi.z) continue;
						now.Add ((a, b));
						if (touching.Contains ((a, b)) || touching.Contains ((b, a))) continue;
						// Overlaps here only raise OnCollisionEnter. No contact response pushes
						// the bodies apart or changes their velocity, so a moving body passes on
						// through, where Unity's solver would stop or deflect it.
						var hit = new Collision { contacts = new[] { new ContactPoint { point = (lo + hi) / 2 } } };
						Host.Send (a.gameObject, "OnCollisionEnter", new object[] { hit }, false);
						Host.Send (b.gameObject, "OnCollisionEnter", new object[] { hit }, false);
					}
			touching = now;
		}

		internal static void Reset () { ignored.Clear (); touching.Clear (); }
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance)
		{
			var hit = new RaycastHit2D ();
			float best = float.MaxValue;
			Vector3 d = new Vector3 (direction.x, direction.y, 0).normalized;
			foreach (GameObject go in Host.objects.Where (o => o.activeInHierarchy))
				foreach (BoxCollider2D c in go.components.OfType<BoxCollider2D> ()) {
					if (!c.enabled) continue;
					Vector3 p = c.transform.position, s = Collider.Abs (c.transform.lossyScale) / 2;
					float t = Physics.Enter (new Vector3 (origin.x, origin.y, 0), d, new Vector3 (p.x - s.x, p.y - s.y, -1), new Vector3 (p.x + s.x, p.y + s.y, 1));
					if (t >= 0 && t <= distance && t < best) { best = t; hit.collider = c; }
				}
			return hit;
		}
	}
}
