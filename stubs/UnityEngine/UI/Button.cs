// Stand-in for Unity's UnityEngine.UI.Button: a Selectable whose onClick holds the listeners that a click calls.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
