// Stand-in for Unity's UnityEngine.RaycastHit2D: what a 2D ray or line query hit; true when it hit something.
namespace UnityEngine
{
	/// <summary>
	/// transform here is always the collider's, whereas Unity's gives the attached Rigidbody2D's
	/// transform when the collider has one.
	/// </summary>
	public struct RaycastHit2D
	{
		private Collider2D m_Collider;
		private Vector2 m_Point;
		private Vector2 m_Normal;
		private float m_Distance;
		private float m_Fraction;

		internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance, float fraction)
		{
			m_Collider = collider;
			m_Point = point;
			m_Normal = normal;
			m_Distance = distance;
			m_Fraction = fraction;
		}

		public Collider2D collider { get { return m_Collider; } }
		public Vector2 point { get { return m_Point; } set { m_Point = value; } }
		public Vector2 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public float fraction { get { return m_Fraction; } set { m_Fraction = value; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Rigidbody2D rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.m_Collider != null;
		}
	}
}
