// Stand-in for Unity's UnityEngine.Collision2D: what OnCollisionEnter2D/Stay2D/Exit2D receive about the other collider.
namespace UnityEngine
{
	public class Collision2D
	{
		internal Collider2D m_Collider;
		internal Collider2D m_OtherCollider;
		internal Vector2 m_RelativeVelocity;

		public Collider2D collider { get { return m_Collider; } }
		public Collider2D otherCollider { get { return m_OtherCollider; } }
		public Rigidbody2D rigidbody { get { return m_Collider.attachedRigidbody; } }
		public Rigidbody2D otherRigidbody { get { return m_OtherCollider.attachedRigidbody; } }
		public GameObject gameObject { get { return m_Collider.gameObject; } }
		public Transform transform { get { return m_Collider.transform; } }
		public Vector2 relativeVelocity { get { return m_RelativeVelocity; } }
		/// <summary>
		/// Always true here, unlike Unity, where an effector can turn the collision response off.
		/// </summary>
		public bool enabled { get { return true; } }
	}
}
