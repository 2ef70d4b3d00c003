// Stand-in for Unity's UnityEngine.UI.Graphic: a UI element's colour and rectangle; draws nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		public bool raycastTarget = true;

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}

		/// <summary>
		/// Axis-aligned box that ignores rotation, unlike Unity's rect hit test, which follows a
		/// rotated rect.
		/// </summary>
		internal bool ContainsScreenPoint(Vector2 point)
		{
			RectTransform rt = rectTransform;
			if (rt == null)
			{
				return false;
			}
			Rect r = rt.rect;
			Vector3 p = rt.position;
			Vector3 s = rt.lossyScale;
			float xMin = p.x + Mathf.Min(r.xMin * s.x, r.xMax * s.x);
			float xMax = p.x + Mathf.Max(r.xMin * s.x, r.xMax * s.x);
			float yMin = p.y + Mathf.Min(r.yMin * s.y, r.yMax * s.y);
			float yMax = p.y + Mathf.Max(r.yMin * s.y, r.yMax * s.y);
			return point.x >= xMin && point.x <= xMax && point.y >= yMin && point.y <= yMax;
		}
	}
}
