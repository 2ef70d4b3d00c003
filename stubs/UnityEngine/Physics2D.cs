// Stand-in for Unity's UnityEngine.Physics2D: queries by plain geometry over the registered colliders, and a step that moves bodies and sends trigger and collision messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics2D
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		public static bool queriesHitTriggers = true;
		public static bool queriesStartInColliders = true;

		private static List<Collider2D> s_Colliders = new List<Collider2D>();
		private static List<Rigidbody2D> s_Bodies = new List<Rigidbody2D>();
		private static HashSet<long> s_Ignored = new HashSet<long>();
		private static Dictionary<long, Contact> s_Contacts = new Dictionary<long, Contact>();

		private const float Cell = 2f;
		private static Dictionary<long, List<Collider2D>> s_Grid = new Dictionary<long, List<Collider2D>>();
		private static List<Collider2D> s_Unbucketed = new List<Collider2D>();
		private static int s_Version;
		private static int s_GridVersion = -1;
		private static int s_Stamp;
		private static int s_GridFrame = -1;
		private static long s_GridStep = -1;

		private class Contact
		{
			public Collider2D a;
			public Collider2D b;
			public bool trigger;
			public bool seen;
		}

		internal static void Register(Collider2D c)
		{
			s_Colliders.Add(c);
			s_Version++;
		}

		internal static void Register(Rigidbody2D rb)
		{
			s_Bodies.Add(rb);
			s_Version++;
		}

		private static long CellKey(int x, int y)
		{
			return ((long)x << 32) | (uint)y;
		}

		// Colliders without a body are put in cells of a grid once a frame and step; those with a body are always looked at where they are now.
		private static void EnsureGrid()
		{
			if (s_GridVersion == s_Version && s_GridFrame == Time.frameCount && s_GridStep == Time.s_FixedSteps)
				return;
			s_GridVersion = s_Version;
			s_GridFrame = Time.frameCount;
			s_GridStep = Time.s_FixedSteps;
			s_Colliders.RemoveAll(x => x.m_Destroyed);
			s_Grid.Clear();
			s_Unbucketed.Clear();
			foreach (Collider2D c in s_Colliders)
			{
				if ((object)c.m_GameObject == null || (object)c.attachedRigidbody != null)
				{
					s_Unbucketed.Add(c);
					continue;
				}
				Vector2 min;
				Vector2 max;
				c.WorldBounds(out min, out max);
				c.m_CellMin = min;
				c.m_CellMax = max;
				int x0 = Mathf.FloorToInt(min.x / Cell);
				int y0 = Mathf.FloorToInt(min.y / Cell);
				int x1 = Mathf.FloorToInt(max.x / Cell);
				int y1 = Mathf.FloorToInt(max.y / Cell);
				if ((long)(x1 - x0 + 1) * (y1 - y0 + 1) > 256)
				{
					s_Unbucketed.Add(c);
					continue;
				}
				for (int x = x0; x <= x1; x++)
				{
					for (int y = y0; y <= y1; y++)
					{
						List<Collider2D> l;
						long k = CellKey(x, y);
						if (!s_Grid.TryGetValue(k, out l))
						{
							l = new List<Collider2D>();
							s_Grid[k] = l;
						}
						l.Add(c);
					}
				}
			}
		}

		private static List<Collider2D> Near(Vector2 min, Vector2 max)
		{
			EnsureGrid();
			if (float.IsInfinity(min.x) || float.IsInfinity(min.y) || float.IsInfinity(max.x) || float.IsInfinity(max.y) || float.IsNaN(min.x + min.y + max.x + max.y))
				return new List<Collider2D>(s_Colliders);
			List<Collider2D> list = new List<Collider2D>(s_Unbucketed);
			int x0 = Mathf.FloorToInt(min.x / Cell);
			int y0 = Mathf.FloorToInt(min.y / Cell);
			int x1 = Mathf.FloorToInt(max.x / Cell);
			int y1 = Mathf.FloorToInt(max.y / Cell);
			if ((long)(x1 - x0 + 1) * (y1 - y0 + 1) > 4096)
				return new List<Collider2D>(s_Colliders);
			int stamp = ++s_Stamp;
			for (int x = x0; x <= x1; x++)
			{
				for (int y = y0; y <= y1; y++)
				{
					List<Collider2D> l;
					if (!s_Grid.TryGetValue(CellKey(x, y), out l))
						continue;
					foreach (Collider2D c in l)
					{
						if (c.m_Stamp == stamp || c.m_CellMin.x > max.x || c.m_CellMax.x < min.x || c.m_CellMin.y > max.y || c.m_CellMax.y < min.y)
							continue;
						c.m_Stamp = stamp;
						list.Add(c);
					}
				}
			}
			return list;
		}

		private static long PairKey(Collider2D a, Collider2D b)
		{
			int x = a.GetInstanceID();
			int y = b.GetInstanceID();
			if (x > y)
			{
				int t = x;
				x = y;
				y = t;
			}
			return ((long)x << 32) | (uint)y;
		}

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
		{
			IgnoreCollision(collider1, collider2, true);
		}

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
		{
			long key = PairKey(collider1, collider2);
			if (ignore)
				s_Ignored.Add(key);
			else
				s_Ignored.Remove(key);
		}

		public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2)
		{
			return s_Ignored.Contains(PairKey(collider1, collider2));
		}

		private static bool Live(Collider2D c)
		{
			return !c.m_Destroyed && c.m_Enabled && (object)c.m_GameObject != null && c.m_GameObject.activeInHierarchy;
		}

		private static List<Collider2D> Candidates(int layerMask, Vector2 min, Vector2 max)
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (Collider2D c in Near(min, max))
			{
				if (!Live(c) || (layerMask & (1 << c.m_GameObject.layer)) == 0)
					continue;
				if (c.isTrigger && !queriesHitTriggers)
					continue;
				list.Add(c);
			}
			return list;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			return Raycast(origin, direction, distance, DefaultRaycastLayers);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<RaycastHit2D> hits = Cast(origin, direction, distance, layerMask);
			return hits.Count > 0 ? hits[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			return RaycastAll(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
		{
			return RaycastAll(origin, direction, distance, DefaultRaycastLayers);
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return Cast(origin, direction, distance, layerMask).ToArray();
		}

		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results)
		{
			return RaycastNonAlloc(origin, direction, results, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance)
		{
			return RaycastNonAlloc(origin, direction, results, distance, DefaultRaycastLayers);
		}

		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
		{
			return Fill(Cast(origin, direction, distance, layerMask), results);
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
		{
			return Linecast(start, end, DefaultRaycastLayers);
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			Vector2 d = end - start;
			List<RaycastHit2D> hits = Cast(start, d, d.magnitude, layerMask);
			return hits.Count > 0 ? hits[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end)
		{
			return LinecastAll(start, end, DefaultRaycastLayers);
		}

		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask)
		{
			Vector2 d = end - start;
			return Cast(start, d, d.magnitude, layerMask).ToArray();
		}

		public static Collider2D OverlapPoint(Vector2 point)
		{
			return OverlapPoint(point, DefaultRaycastLayers);
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			List<Collider2D> l = Overlap(point, 0f, layerMask);
			// Here the first collider found is returned, so when several overlap, the pick follows
			// the grid's order. Unity returns the one with the lowest Z, and OverlapCircle below
			// differs from it in the same way.
			return l.Count > 0 ? l[0] : null;
		}

		public static Collider2D[] OverlapPointAll(Vector2 point)
		{
			return OverlapPointAll(point, DefaultRaycastLayers);
		}

		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
		{
			return Overlap(point, 0f, layerMask).ToArray();
		}

		public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results)
		{
			return OverlapPointNonAlloc(point, results, DefaultRaycastLayers);
		}

		public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results, int layerMask)
		{
			return Fill(Overlap(point, 0f, layerMask), results);
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius)
		{
			return OverlapCircle(point, radius, DefaultRaycastLayers);
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			List<Collider2D> l = Overlap(point, radius, layerMask);
			return l.Count > 0 ? l[0] : null;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			return OverlapCircleAll(point, radius, DefaultRaycastLayers);
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
		{
			return Overlap(point, radius, layerMask).ToArray();
		}

		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results)
		{
			return OverlapCircleNonAlloc(point, radius, results, DefaultRaycastLayers);
		}

		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask)
		{
			return Fill(Overlap(point, radius, layerMask), results);
		}

		private static int Fill<T>(List<T> found, T[] results)
		{
			int n = found.Count < results.Length ? found.Count : results.Length;
			for (int i = 0; i < n; i++)
				results[i] = found[i];
			return n;
		}

		private static List<Collider2D> Overlap(Vector2 point, float radius, int layerMask)
		{
			List<Collider2D> result = new List<Collider2D>();
			Vector2 r = new Vector2(radius, radius);
			foreach (Collider2D c in Candidates(layerMask, point - r, point + r))
				if (Geometry.Overlaps(c, point, radius))
					result.Add(c);
			return result;
		}

		private static List<RaycastHit2D> Cast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Vector2 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f)
				return hits;
			Vector2 end = float.IsInfinity(distance) ? new Vector2(float.PositiveInfinity, 0f) : origin + dir * distance;
			foreach (Collider2D c in Candidates(layerMask, Vector2.Min(origin, end), Vector2.Max(origin, end)))
			{
				float t;
				Vector2 normal;
				if (!Geometry.Ray(c, origin, dir, distance, out t, out normal))
					continue;
				if (t == 0f && !queriesStartInColliders)
					continue;
				hits.Add(new RaycastHit2D(c, origin + dir * t, normal, t, float.IsInfinity(distance) || distance == 0f ? 0f : t / distance));
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}

		// One fixed step: bodies move by their velocity, then overlaps give OnTrigger*2D and OnCollision*2D messages.
		internal static void Step(float dt)
		{
			s_Bodies.RemoveAll(b => b.m_Destroyed);
			foreach (Rigidbody2D rb in s_Bodies.ToArray())
				if (!rb.m_Destroyed && rb.simulated && rb.m_GameObject.activeInHierarchy)
					rb.Step(dt);
			UpdateContacts();
		}

		// What Unity's solver does for a dynamic body, plainly: each of its solid colliders is pushed out of the solid colliders without a
		// body that it overlaps, the shortest way out (leaving Box2D's slop of overlap, so the contact stays), and the velocity into
		// them is dropped, so the body stops at a wall and slides along it.
		internal static void PushOut(Rigidbody2D rb)
		{
			foreach (Collider2D own in rb.m_GameObject.GetComponents<Collider2D>())
			{
				if (own.isTrigger || !Live(own))
					continue;
				for (int pass = 0; pass < 2; pass++)
				{
					Vector2 min;
					Vector2 max;
					own.WorldBounds(out min, out max);
					foreach (Collider2D c in Static(min, max))
					{
						Vector2 push;
						if ((s_Ignored.Count > 0 && s_Ignored.Contains(PairKey(own, c))) || !Geometry.Separate(own, c, out push) || push.magnitude <= Slop)
							continue;
						Vector2 n = push.normalized;
						push -= n * Slop;
						Vector3 p = rb.transform.position;
						rb.transform.position = new Vector3(p.x + push.x, p.y + push.y, p.z);
						float into = Vector2.Dot(rb.velocity, n);
						if (into < 0f)
							rb.velocity -= n * into;
					}
				}
			}
		}

		// Whether a collider without a body, of the layer mask, overlaps the circle (an A* graph's obstacle check, which hits triggers as queries do).
		internal static bool SolidAt(Vector2 point, float radius, int layerMask)
		{
			Vector2 r = new Vector2(radius, radius);
			foreach (Collider2D c in Static(point - r, point + r, queriesHitTriggers))
				if ((layerMask & (1 << c.m_GameObject.layer)) != 0 && Geometry.Overlaps(c, point, radius))
					return true;
			return false;
		}

		private static List<Collider2D> s_Static = new List<Collider2D>();

		// The live solid colliders (and triggers, when asked) without a body whose bounds touch these.
		private static List<Collider2D> Static(Vector2 min, Vector2 max, bool triggers = false)
		{
			EnsureGrid();
			s_Static.Clear();
			int stamp = ++s_Stamp;
			for (int x = Mathf.FloorToInt(min.x / Cell); x <= Mathf.FloorToInt(max.x / Cell); x++)
			{
				for (int y = Mathf.FloorToInt(min.y / Cell); y <= Mathf.FloorToInt(max.y / Cell); y++)
				{
					List<Collider2D> l;
					if (!s_Grid.TryGetValue(CellKey(x, y), out l))
						continue;
					foreach (Collider2D c in l)
					{
						if (c.m_Stamp == stamp || !Touch(min, max, c.m_CellMin, c.m_CellMax))
							continue;
						c.m_Stamp = stamp;
						if ((triggers || !c.isTrigger) && Live(c))
							s_Static.Add(c);
					}
				}
			}
			return s_Static;
		}

		private const float Slop = 0.005f;

		private class Mover
		{
			public Collider2D collider;
			public Rigidbody2D body;
			public Vector2 min;
			public Vector2 max;
		}

		private static void UpdateContacts()
		{
			EnsureGrid();
			List<Mover> movers = new List<Mover>();
			List<Mover> others = new List<Mover>();
			foreach (Collider2D c in s_Unbucketed)
			{
				if (c.m_Destroyed || !Live(c))
					continue;
				Mover m = new Mover();
				m.collider = c;
				m.body = c.attachedRigidbody;
				if ((object)m.body != null && !m.body.simulated)
					continue;
				c.WorldBounds(out m.min, out m.max);
				if ((object)m.body != null)
					movers.Add(m);
				else
					others.Add(m);
			}
			for (int i = 0; i < movers.Count; i++)
			{
				Mover a = movers[i];
				for (int k = i + 1; k < movers.Count; k++)
				{
					Mover b = movers[k];
					if ((object)a.body != (object)b.body && Touch(a.min, a.max, b.min, b.max))
						Pair(a.collider, a.body, b.collider, b.body);
				}
				foreach (Mover b in others)
					if (Touch(a.min, a.max, b.min, b.max))
						Pair(a.collider, a.body, b.collider, null);
				int stamp = ++s_Stamp;
				int x0 = Mathf.FloorToInt(a.min.x / Cell);
				int y0 = Mathf.FloorToInt(a.min.y / Cell);
				int x1 = Mathf.FloorToInt(a.max.x / Cell);
				int y1 = Mathf.FloorToInt(a.max.y / Cell);
				if ((long)(x1 - x0 + 1) * (y1 - y0 + 1) > 4096)
					continue;
				for (int x = x0; x <= x1; x++)
				{
					for (int y = y0; y <= y1; y++)
					{
						List<Collider2D> l;
						if (!s_Grid.TryGetValue(CellKey(x, y), out l))
							continue;
						foreach (Collider2D b in l)
						{
							if (b.m_Stamp == stamp || !Touch(a.min, a.max, b.m_CellMin, b.m_CellMax))
								continue;
							b.m_Stamp = stamp;
							if (!b.m_Destroyed && Live(b))
								Pair(a.collider, a.body, b, null);
						}
					}
				}
			}
			foreach (KeyValuePair<long, Contact> e in new List<KeyValuePair<long, Contact>>(s_Contacts))
			{
				Contact c = e.Value;
				if (c.seen && Live(c.a) && Live(c.b))
				{
					c.seen = false;
					Send(c, c.trigger ? "OnTriggerStay2D" : "OnCollisionStay2D");
					continue;
				}
				s_Contacts.Remove(e.Key);
				Send(c, c.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
			}
		}

		private static bool Touch(Vector2 amin, Vector2 amax, Vector2 bmin, Vector2 bmax)
		{
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y;
		}

		private static void Pair(Collider2D a, Rigidbody2D ra, Collider2D b, Rigidbody2D rb)
		{
			// No layer check is made for contacts, so a pair on layers that Unity's layer
			// collision matrix sets not to collide still gets messages here, while Unity skips
			// such a pair.
			long key = PairKey(a, b);
			if (s_Ignored.Count > 0 && s_Ignored.Contains(key))
				return;
			bool trigger = a.isTrigger || b.isTrigger;
			// Only a dynamic body makes a collision here, so a kinematic body never gets collision
			// messages against a static collider or another kinematic body. Unity also allows
			// those when Rigidbody2D.useFullKinematicContacts is set.
			if (!trigger && !Collides(ra, rb))
				return;
			if (!Geometry.Overlaps(a, b))
				return;
			Contact c;
			if (s_Contacts.TryGetValue(key, out c))
			{
				c.seen = true;
				return;
			}
			c = new Contact();
			c.a = a;
			c.b = b;
			c.trigger = trigger;
			c.seen = true;
			s_Contacts[key] = c;
			Send(c, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
		}

		private static bool Collides(Rigidbody2D a, Rigidbody2D b)
		{
			bool dynA = (object)a != null && a.bodyType == RigidbodyType2D.Dynamic;
			bool dynB = (object)b != null && b.bodyType == RigidbodyType2D.Dynamic;
			return dynA || dynB;
		}

		private static void Send(Contact c, string message)
		{
			if (c.trigger)
			{
				SendTo(c.a, message, c.b);
				SendTo(c.b, message, c.a);
				return;
			}
			SendTo(c.a, message, MakeCollision(c.b, c.a));
			SendTo(c.b, message, MakeCollision(c.a, c.b));
		}

		private static Collision2D MakeCollision(Collider2D other, Collider2D self)
		{
			Collision2D col = new Collision2D();
			col.m_Collider = other;
			col.m_OtherCollider = self;
			Rigidbody2D ro = other.attachedRigidbody;
			Rigidbody2D rs = self.attachedRigidbody;
			col.m_RelativeVelocity = ((object)ro != null ? ro.velocity : Vector2.zero) - ((object)rs != null ? rs.velocity : Vector2.zero);
			return col;
		}

		private static void SendTo(Collider2D self, string message, object arg)
		{
			if (self.m_Destroyed || (object)self.m_GameObject == null || self.m_GameObject.m_Destroyed)
				return;
			Messages.Send(self.m_GameObject, message, arg);
			Rigidbody2D rb = self.attachedRigidbody;
			if ((object)rb != null && (object)rb.m_GameObject != (object)self.m_GameObject && !rb.m_GameObject.m_Destroyed)
				Messages.Send(rb.m_GameObject, message, arg);
		}
	}
}
