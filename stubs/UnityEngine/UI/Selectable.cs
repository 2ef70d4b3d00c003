// Stand-in for Unity's UnityEngine.UI.Selectable: a UI element that can be selected; keeps its settings.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public enum Transition
		{
			None,
			ColorTint,
			SpriteSwap,
			Animation
		}

		public bool interactable = true;

		public Navigation navigation = new Navigation { mode = Navigation.Mode.Automatic };

		public Transition transition = Transition.ColorTint;

		public SpriteState spriteState;

		public virtual void Select()
		{
			if (EventSystem.current == null)
			{
				return;
			}
			EventSystem.current.SetSelectedGameObject(gameObject);
		}
	}
}
