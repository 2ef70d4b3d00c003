// Stand-in for Unity's UnityEngine.UI.ScrollRect: a scrolling view that scrolls nothing by itself.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
	}
}
