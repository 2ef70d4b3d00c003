// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData: the event system that an event belongs to.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public EventSystem eventSystem;

		public BaseEventData(EventSystem eventSystem)
		{
			this.eventSystem = eventSystem;
		}
	}
}
