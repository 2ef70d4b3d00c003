// Stand-in for Unity's UnityEngine.UI.ScrollRect: keeps the scroll position that the game sets; scrolls nothing by itself.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		public float verticalNormalizedPosition;
	}
}
