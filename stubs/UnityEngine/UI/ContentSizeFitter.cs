// Stand-in for Unity's UnityEngine.UI.ContentSizeFitter: a layout component that resizes nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ContentSizeFitter : UIBehaviour
	{
	}
}
