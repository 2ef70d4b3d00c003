// Stand-in for Unity's UnityEngine.CircleCollider2D: a circle of radius around the offset, scaled by the transform.
namespace UnityEngine
{
	public sealed class CircleCollider2D : Collider2D
	{
		private float m_Radius = 0.5f;

		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		internal override void WorldShape(out Vector2 center, out float radius, out Vector2 half, out float angle)
		{
			Transform t = transform;
			center = t.TransformPoint(offset);
			Vector3 s = t.lossyScale;
			radius = m_Radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
			half = new Vector2(radius, radius);
			angle = 0f;
		}
	}
}
