// Stand-in for Unity's UnityEngine.UI.LayoutGroup, HorizontalOrVerticalLayoutGroup and VerticalLayoutGroup: layout components that lay out nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class LayoutGroup : UIBehaviour
	{
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}
}
