// Stand-in for UnityEngine.Physics2D: plain geometry over the enabled colliders of active objects. Rays and overlaps
// filter by the layer of the collider's object; triggers are hit too, and a ray that starts inside a collider hits it
// at distance 0, as Unity's defaults do. Step (run by the frame loop) moves Rigidbody2D bodies by their velocity, kept
// out of the solid (non-trigger) colliders that no body moves (walls, objects; bodies pass each other), and sends
// OnTriggerEnter2D/OnTriggerStay2D/OnTriggerExit2D where a trigger overlaps another collider (not one of its own
// object, nor one moved by the same Rigidbody2D, as in Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		static List<Collider2D> colliders = new List<Collider2D>();
		static List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		static HashSet<Pair> ignored = new HashSet<Pair>();
		static HashSet<Pair> contacts = new HashSet<Pair>();

		struct Pair : IEquatable<Pair>
		{
			public Collider2D a;
			public Collider2D b;

			public Pair(Collider2D a, Collider2D b)
			{
				// Unordered: the same two colliders make the same pair.
				bool swap = a.GetHashCode() > b.GetHashCode();
				this.a = swap ? b : a;
				this.b = swap ? a : b;
			}

			public bool Equals(Pair o)
			{
				return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b);
			}

			public override int GetHashCode()
			{
				return a.GetHashCode() * 31 + b.GetHashCode();
			}
		}

		// A new component: colliders and bodies are kept in the physics' lists.
		internal static void Attached(Component c)
		{
			if (c is Collider2D)
				colliders.Add((Collider2D)c);
			else if (c is Rigidbody2D)
				bodies.Add((Rigidbody2D)c);
		}

		// After the scene is emptied: only the colliders and bodies of live scene objects stay.
		internal static void Reset()
		{
			colliders.RemoveAll(c => c.destroyed || !c.gameObject.inScene);
			bodies.RemoveAll(b => b.destroyed || !b.gameObject.inScene);
			ignored.Clear();
			contacts.Clear();
		}

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
		{
			Pair p = new Pair(collider1, collider2);
			if (ignore)
				ignored.Add(p);
			else
				ignored.Remove(p);
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Vector2 dir = direction.normalized;
			colliders.RemoveAll(c => c.destroyed);
			foreach (Collider2D c in colliders)
			{
				if (!c.InWorld || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				float t = RayDistance(c, origin, dir);
				if (t >= 0f && t <= distance)
				{
					RaycastHit2D hit = new RaycastHit2D();
					hit.collider = c;
					hit.distance = t;
					hits.Add(hit);
				}
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits.ToArray();
		}

		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
			int n = Math.Min(hits.Length, results.Length);
			Array.Copy(hits, results, n);
			return n;
		}

		// The collider at a point, the nearest to the camera (lowest z) where several are.
		internal static Collider2D AtPoint(Vector2 point)
		{
			Collider2D found = null;
			foreach (Collider2D c in colliders)
			{
				if (c.InWorld && RayDistance(c, point, new Vector2(1f, 0f)) == 0f && (found == null || c.transform.position.z < found.transform.position.z))
					found = c;
			}
			return found;
		}

		// How far along the (unit) ray the collider's shape begins: 0 from inside, -1 if the ray misses it.
		static float RayDistance(Collider2D c, Vector2 origin, Vector2 dir)
		{
			Vector2 center = c.WorldCenter;
			CircleCollider2D circle = c as CircleCollider2D;
			if (circle != null)
			{
				float r = circle.WorldRadius;
				Vector2 m = origin - center;
				float cc = m.x * m.x + m.y * m.y - r * r;
				if (cc <= 0f)
					return 0f;
				float b = m.x * dir.x + m.y * dir.y;
				float disc = b * b - cc;
				if (b > 0f || disc < 0f)
					return -1f;
				return -b - (float)Math.Sqrt(disc);
			}
			BoxCollider2D box = c as BoxCollider2D;
			if (box == null)
				return -1f;
			Vector2 o = ToLocal(box, origin);
			Vector2 d = Rotate(dir, -Angle(box));
			Vector2 h = box.WorldHalfSize;
			float tmin = float.NegativeInfinity;
			float tmax = float.PositiveInfinity;
			if (!Slab(o.x, d.x, h.x, ref tmin, ref tmax) || !Slab(o.y, d.y, h.y, ref tmin, ref tmax))
				return -1f;
			if (tmax < 0f)
				return -1f;
			return Math.Max(tmin, 0f);
		}

		static bool Slab(float o, float d, float h, ref float tmin, ref float tmax)
		{
			if (Math.Abs(d) < 1e-9f)
				return o >= -h && o <= h;
			float t1 = (-h - o) / d;
			float t2 = (h - o) / d;
			if (t1 > t2)
			{
				float t = t1;
				t1 = t2;
				t2 = t;
			}
			tmin = Math.Max(tmin, t1);
			tmax = Math.Min(tmax, t2);
			return tmin <= tmax;
		}

		static float Angle(Collider2D c)
		{
			Quaternion q = c.transform.rotation;
			if (q.x == 0f && q.y == 0f && q.z == 0f)
				return 0f;
			Vector3 right = q * new Vector3(1f, 0f, 0f);
			return (float)Math.Atan2(right.y, right.x);
		}

		static Vector2 Rotate(Vector2 v, float angle)
		{
			if (angle == 0f)
				return v;
			float cs = (float)Math.Cos(angle);
			float sn = (float)Math.Sin(angle);
			return new Vector2(v.x * cs - v.y * sn, v.x * sn + v.y * cs);
		}

		// A world point in the box's own axes, from its centre.
		static Vector2 ToLocal(BoxCollider2D box, Vector2 p)
		{
			return Rotate(p - box.WorldCenter, -Angle(box));
		}

		static Vector2[] Corners(BoxCollider2D box)
		{
			Vector2 h = box.WorldHalfSize;
			float a = Angle(box);
			Vector2 c = box.WorldCenter;
			return new Vector2[]
			{
				c + Rotate(new Vector2(-h.x, -h.y), a),
				c + Rotate(new Vector2(h.x, -h.y), a),
				c + Rotate(new Vector2(h.x, h.y), a),
				c + Rotate(new Vector2(-h.x, h.y), a)
			};
		}

		// Whether two shapes overlap (touching edges do not).
		internal static bool Overlap(Collider2D x, Collider2D y)
		{
			CircleCollider2D cx = x as CircleCollider2D;
			CircleCollider2D cy = y as CircleCollider2D;
			if (cx != null && cy != null)
				return Vector2.Distance(cx.WorldCenter, cy.WorldCenter) < cx.WorldRadius + cy.WorldRadius;
			if (cx != null)
				return CircleBox(cx.WorldCenter, cx.WorldRadius, y as BoxCollider2D);
			if (cy != null)
				return CircleBox(cy.WorldCenter, cy.WorldRadius, x as BoxCollider2D);
			return BoxBox(x as BoxCollider2D, y as BoxCollider2D);
		}

		static bool CircleBox(Vector2 center, float radius, BoxCollider2D box)
		{
			if (box == null)
				return false;
			Vector2 p = ToLocal(box, center);
			Vector2 h = box.WorldHalfSize;
			Vector2 closest = new Vector2(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y));
			return Vector2.Distance(p, closest) < radius;
		}

		// Separating axes: the two boxes overlap unless one of their four edge directions parts them.
		static bool BoxBox(BoxCollider2D x, BoxCollider2D y)
		{
			if (x == null || y == null)
				return false;
			Vector2[] px = Corners(x);
			Vector2[] py = Corners(y);
			foreach (float a in new float[] { Angle(x), Angle(y) })
			{
				for (int i = 0; i < 2; i++)
				{
					Vector2 axis = Rotate(new Vector2(i == 0 ? 1f : 0f, i == 0 ? 0f : 1f), a);
					float minX, maxX, minY, maxY;
					Project(px, axis, out minX, out maxX);
					Project(py, axis, out minY, out maxY);
					if (maxX <= minY || maxY <= minX)
						return false;
				}
			}
			return true;
		}

		static void Project(Vector2[] points, Vector2 axis, out float min, out float max)
		{
			min = float.PositiveInfinity;
			max = float.NegativeInfinity;
			foreach (Vector2 p in points)
			{
				float d = p.x * axis.x + p.y * axis.y;
				min = Math.Min(min, d);
				max = Math.Max(max, d);
			}
		}

		// The physics part of a frame: bodies move, then trigger contacts are found and reported.
		internal static void Step()
		{
			bodies.RemoveAll(b => b.destroyed);
			List<Collider2D> unmoved = null;
			foreach (Rigidbody2D rb in bodies.ToArray())
			{
				if (rb.gameObject.activeInHierarchy && (rb.velocity.x != 0f || rb.velocity.y != 0f))
				{
					if (unmoved == null)
						unmoved = colliders.FindAll(c => c.InWorld && !c.isTrigger && c.GetComponentInParent<Rigidbody2D>() == null);
					Move(rb, rb.velocity * Time.deltaTime, unmoved);
				}
			}
			colliders.RemoveAll(c => c.destroyed && !Touching(c));
			List<Collider2D> live = colliders.FindAll(c => c.InWorld);
			int n = live.Count;
			Rect[] area = new Rect[n];
			object[] owner = new object[n];
			object[] body = new object[n];
			bool[] trigger = new bool[n];
			for (int i = 0; i < n; i++)
			{
				area[i] = Area(live[i]);
				owner[i] = live[i].gameObject;
				body[i] = live[i].GetComponentInParent<Rigidbody2D>();
				trigger[i] = live[i].isTrigger;
			}
			HashSet<Pair> now = new HashSet<Pair>();
			for (int i = 0; i < n; i++)
			{
				if (!trigger[i])
					continue;
				Rect a = area[i];
				for (int j = 0; j < n; j++)
				{
					Rect b = area[j];
					if (a.x + a.width <= b.x || b.x + b.width <= a.x || a.y + a.height <= b.y || b.y + b.height <= a.y)
						continue;
					// Two triggers meet once; colliders of one object or of one body do not meet.
					if (j == i || trigger[j] && j < i || owner[i] == owner[j] || body[i] != null && body[i] == body[j])
						continue;
					if (Overlap(live[i], live[j]))
					{
						Pair p = new Pair(live[i], live[j]);
						if (!ignored.Contains(p))
							now.Add(p);
					}
				}
			}
			foreach (Pair p in now)
				Send(p, contacts.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (Pair p in contacts)
			{
				if (!now.Contains(p))
					Send(p, "OnTriggerExit2D");
			}
			contacts = now;
			colliders.RemoveAll(c => c.destroyed);
		}

		// A body moves along x, then along y. A step that would take one of its solid colliders into a solid collider
		// that no body moves, and that it did not overlap already, is not taken: walls and solid objects stop it, and it
		// slides along them.
		static void Move(Rigidbody2D rb, Vector2 step, List<Collider2D> others)
		{
			List<Collider2D> own = colliders.FindAll(c => c.InWorld && !c.isTrigger && c.GetComponentInParent<Rigidbody2D>() == rb);
			foreach (Vector3 part in new Vector3[] { new Vector3(step.x, 0f, 0f), new Vector3(0f, step.y, 0f) })
			{
				if (part == Vector3.zero)
					continue;
				HashSet<Pair> before = Solid(own, others);
				rb.transform.position += part;
				if (!before.IsSupersetOf(Solid(own, others)))
					rb.transform.position -= part;
			}
		}

		static HashSet<Pair> Solid(List<Collider2D> own, List<Collider2D> others)
		{
			HashSet<Pair> met = new HashSet<Pair>();
			foreach (Collider2D a in own)
			{
				foreach (Collider2D b in others)
				{
					Pair p = new Pair(a, b);
					if (!ignored.Contains(p) && Overlap(a, b))
						met.Add(p);
				}
			}
			return met;
		}

		// The box around a collider's shape, in world axes.
		static Rect Area(Collider2D c)
		{
			CircleCollider2D circle = c as CircleCollider2D;
			if (circle != null)
			{
				Vector2 center = circle.WorldCenter;
				float r = circle.WorldRadius;
				return new Rect(center.x - r, center.y - r, r * 2f, r * 2f);
			}
			BoxCollider2D box = c as BoxCollider2D;
			if (box == null)
				return new Rect(0f, 0f, 0f, 0f);
			Vector2[] corners = Corners(box);
			float minX, maxX, minY, maxY;
			Project(corners, new Vector2(1f, 0f), out minX, out maxX);
			Project(corners, new Vector2(0f, 1f), out minY, out maxY);
			return new Rect(minX, minY, maxX - minX, maxY - minY);
		}

		static bool Touching(Collider2D c)
		{
			foreach (Pair p in contacts)
			{
				if (ReferenceEquals(p.a, c) || ReferenceEquals(p.b, c))
					return true;
			}
			return false;
		}

		// Each object's scripts hear of the other collider (disabled scripts too, as in Unity).
		static void Send(Pair p, string message)
		{
			Tell(p.a, p.b, message);
			Tell(p.b, p.a, message);
		}

		static void Tell(Collider2D self, Collider2D other, string message)
		{
			GameObject go = self.gameObject;
			if (go == null || go.destroyed)
				return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && mb.awoken)
					EngineLoop.Call(mb, message, other);
			}
		}
	}
}
