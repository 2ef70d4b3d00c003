// Stand-in for Unity's UnityEngine.Collider2D: a 2D shape on a GameObject, registered with the Physics2D world; shapes other than circle and box count by their bounds.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		private bool m_IsTrigger;
		private Vector2 m_Offset;
		private PhysicsMaterial2D m_SharedMaterial;
		internal int m_Stamp;
		internal Vector2 m_CellMin;
		internal Vector2 m_CellMax;

		public Collider2D()
		{
			Physics2D.Register(this);
		}

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		public Vector2 offset
		{
			get { return m_Offset; }
			set { m_Offset = value; }
		}

		public PhysicsMaterial2D sharedMaterial
		{
			get { return m_SharedMaterial; }
			set { m_SharedMaterial = value; }
		}

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				Transform t = transform;
				while ((object)t != null)
				{
					Rigidbody2D rb = (Rigidbody2D)t.m_GameObject.GetComponent(typeof(Rigidbody2D));
					if ((object)rb != null)
						return rb;
					t = t.m_Parent;
				}
				return null;
			}
		}

		public Bounds bounds
		{
			get
			{
				Vector2 min;
				Vector2 max;
				WorldBounds(out min, out max);
				Vector3 c = transform.position;
				Bounds b = new Bounds();
				b.SetMinMax(new Vector3(min.x, min.y, c.z), new Vector3(max.x, max.y, c.z));
				return b;
			}
		}

		public bool OverlapPoint(Vector2 point)
		{
			return Geometry.Overlaps(this, point, 0f);
		}

		/// <summary>
		/// Unity answers from the contacts of the last physics step; this stub tests the two shapes
		/// for overlap at the moment of the call.
		/// </summary>
		public bool IsTouching(Collider2D collider)
		{
			return Geometry.Overlaps(this, collider);
		}

		/// <summary>
		/// A subclass that does not override this gets a zero-size box, whereas in Unity every
		/// collider type has its own shape.
		/// </summary>
		internal virtual Vector2 LocalSize()
		{
			return Vector2.zero;
		}

		// The collider's world shape: a circle (radius > 0) or an oriented box of half extents turned by angle degrees.
		internal virtual void WorldShape(out Vector2 center, out float radius, out Vector2 half, out float angle)
		{
			Transform t = transform;
			center = t.TransformPoint(m_Offset);
			Vector3 s = t.lossyScale;
			Vector2 size = LocalSize();
			half = new Vector2(Mathf.Abs(size.x * s.x) * 0.5f, Mathf.Abs(size.y * s.y) * 0.5f);
			angle = Angle(t);
			radius = 0f;
		}

		internal static float Angle(Transform t)
		{
			Quaternion q = t.rotation;
			if (q.x == 0f && q.y == 0f && q.z == 0f)
				return 0f;
			Vector3 r = q * Vector3.right;
			return Mathf.Atan2(r.y, r.x) * Mathf.Rad2Deg;
		}

		internal void WorldBounds(out Vector2 min, out Vector2 max)
		{
			Vector2 c;
			float r;
			Vector2 h;
			float a;
			WorldShape(out c, out r, out h, out a);
			if (r > 0f)
			{
				min = new Vector2(c.x - r, c.y - r);
				max = new Vector2(c.x + r, c.y + r);
				return;
			}
			float rad = a * Mathf.Deg2Rad;
			float cs = Mathf.Abs(Mathf.Cos(rad));
			float sn = Mathf.Abs(Mathf.Sin(rad));
			Vector2 e = new Vector2(h.x * cs + h.y * sn, h.x * sn + h.y * cs);
			min = c - e;
			max = c + e;
		}
	}
}
