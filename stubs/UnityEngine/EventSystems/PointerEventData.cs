// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData: the pointer's position, button and scroll of a UI event.
namespace UnityEngine.EventSystems
{
	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left,
			Right,
			Middle
		}

		public Vector2 position;

		public InputButton button;

		public Vector2 scrollDelta;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}
}
