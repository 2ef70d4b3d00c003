// Stand-in for Unity's UnityEngine.UI.InputField: keeps the text typed or set (what its content type allows), focus while activated and selected, and onEndEdit.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string>
		{
		}

		public enum ContentType
		{
			Standard,
			IntegerNumber
		}

		public ContentType contentType;

		private string m_Text = string.Empty;

		// As Unity's, the text keeps only what the content type allows: for an integer, digits and a leading minus.
		public string text
		{
			get { return m_Text; }
			set
			{
				string kept = string.Empty;
				foreach (char c in value ?? string.Empty)
				{
					if (contentType == ContentType.Standard || (c >= '0' && c <= '9') || (c == '-' && kept.Length == 0))
					{
						kept += c;
					}
				}
				m_Text = kept;
			}
		}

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
