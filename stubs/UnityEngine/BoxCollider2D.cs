// Stand-in for Unity's UnityEngine.BoxCollider2D: a box of size around the offset, turned and scaled by the transform.
namespace UnityEngine
{
	public sealed class BoxCollider2D : Collider2D
	{
		private Vector2 m_Size = Vector2.one;

		public Vector2 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		internal override Vector2 LocalSize()
		{
			return m_Size;
		}
	}
}
