// Stand-in for Unity's UnityEngine.UI.InputField: keeps the text typed or set, focus while activated and selected, and onEndEdit.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string>
		{
		}

		public string text = string.Empty;

		public SubmitEvent onEndEdit = new SubmitEvent();

		private bool activated;

		public bool isFocused
		{
			get { return activated && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject; }
		}

		public override void Select()
		{
			base.Select();
			activated = true;
		}

		public void ActivateInputField()
		{
			activated = true;
		}

		public void DeactivateInputField()
		{
			activated = false;
		}
	}
}
