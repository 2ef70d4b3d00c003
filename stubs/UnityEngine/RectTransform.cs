// Stand-in for Unity's UnityEngine.RectTransform: a Transform with a rectangle, anchors and pivot (no layout pass).
namespace UnityEngine
{
	/// <summary>
	/// Setting pivot keeps localPosition here, so when anchorMin and anchorMax differ
	/// anchoredPosition shifts; Unity keeps anchoredPosition and moves the object instead.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
		private Vector2 m_SizeDelta = new Vector2(100f, 100f);

		public Vector2 anchorMin
		{
			get { return m_AnchorMin; }
			set { Vector2 a = anchoredPosition; m_AnchorMin = value; anchoredPosition = a; }
		}

		public Vector2 anchorMax
		{
			get { return m_AnchorMax; }
			set { Vector2 a = anchoredPosition; m_AnchorMax = value; anchoredPosition = a; }
		}

		public Vector2 pivot
		{
			get { return m_Pivot; }
			set { m_Pivot = value; }
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}

		private Rect ParentRect()
		{
			RectTransform p = m_Parent as RectTransform;
			if ((object)p == null)
				return new Rect(0f, 0f, 0f, 0f);
			return p.rect;
		}

		private Vector2 AnchorReference()
		{
			Rect pr = ParentRect();
			Vector2 a = new Vector2(m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x, m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y);
			return new Vector2(pr.x + pr.width * a.x, pr.y + pr.height * a.y);
		}

		public Vector2 anchoredPosition
		{
			get { return (Vector2)m_LocalPosition - AnchorReference(); }
			set
			{
				Vector2 r = AnchorReference();
				m_LocalPosition = new Vector3(r.x + value.x, r.y + value.y, m_LocalPosition.z);
			}
		}

		public Rect rect
		{
			get
			{
				Rect pr = ParentRect();
				Vector2 size = new Vector2(pr.width * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x, pr.height * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y);
				return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
			}
		}
	}
}
