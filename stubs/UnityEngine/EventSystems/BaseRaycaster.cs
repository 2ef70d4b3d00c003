// Stand-in for Unity's UnityEngine.EventSystems.BaseRaycaster: a component that finds the UI objects under a screen point.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class BaseRaycaster : UIBehaviour
	{
		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

		public virtual int sortOrder
		{
			get { return 0; }
		}
	}
}
