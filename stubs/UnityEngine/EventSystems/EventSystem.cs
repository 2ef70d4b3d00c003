// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the selected UI object and raycasts of the UI under the pointer.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		private static EventSystem s_Current;

		private GameObject m_CurrentSelected;

		public static EventSystem current
		{
			get
			{
				if (s_Current == null)
				{
					s_Current = FindObjectOfType<EventSystem>();
				}
				return s_Current;
			}
			set
			{
				s_Current = value;
			}
		}

		public GameObject currentSelectedGameObject
		{
			get { return m_CurrentSelected; }
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			m_CurrentSelected = selected;
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			List<BaseRaycaster> raycasters = new List<BaseRaycaster>();
			foreach (BaseRaycaster raycaster in FindObjectsOfType<BaseRaycaster>())
			{
				if (raycaster.isActiveAndEnabled)
				{
					raycasters.Add(raycaster);
				}
			}
			// Only the raycasters are ordered, by sortOrder highest first, and the results are
			// left in the order they were added; Unity instead sorts the gathered results with its
			// own raycast comparer.
			raycasters.Sort((a, b) => b.sortOrder.CompareTo(a.sortOrder));
			foreach (BaseRaycaster raycaster in raycasters)
			{
				raycaster.Raycast(eventData, raycastResults);
			}
		}
	}
}
