// Stand-in for Unity's UnityEngine.UI.GraphicRaycaster: finds the Graphics of its canvas whose rectangles hold the pointer, topmost first.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class GraphicRaycaster : BaseRaycaster
	{
		public override int sortOrder
		{
			get
			{
				Canvas canvas = GetComponent<Canvas>();
				return canvas != null ? canvas.sortingOrder : 0;
			}
		}

		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			Graphic[] graphics = GetComponentsInChildren<Graphic>();
			for (int i = graphics.Length - 1; i >= 0; i--)
			{
				Graphic graphic = graphics[i];
				if (graphic.raycastTarget && graphic.isActiveAndEnabled && !BlockedByGroup(graphic.transform) && graphic.ContainsScreenPoint(eventData.position))
				{
					// Only gameObject is filled in, whereas Unity's raycaster also sets the
					// module, depth, distance and sorting fields.
					RaycastResult result = default(RaycastResult);
					result.gameObject = graphic.gameObject;
					resultAppendList.Add(result);
				}
			}
		}

		private bool BlockedByGroup(Transform tr)
		{
			for (Transform t = tr; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && group.enabled && !group.blocksRaycasts)
				{
					return true;
				}
				if (t == transform)
				{
					break;
				}
			}
			return false;
		}
	}
}
