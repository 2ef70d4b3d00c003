// Stand-in for Unity's UnityEngine.UI.Selectable: a UI element that can be selected, and the nearest one in a direction; keeps its settings.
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

		public Selectable FindSelectableOnUp()
		{
			// An explicit navigation mode gives null in all four directions here, whereas Unity
			// returns the selectable set for that direction.
			return (navigation.mode & Navigation.Mode.Vertical) != 0 ? FindSelectable(Vector3.up) : null;
		}

		public Selectable FindSelectableOnDown()
		{
			return (navigation.mode & Navigation.Mode.Vertical) != 0 ? FindSelectable(Vector3.down) : null;
		}

		public Selectable FindSelectableOnLeft()
		{
			return (navigation.mode & Navigation.Mode.Horizontal) != 0 ? FindSelectable(Vector3.left) : null;
		}

		public Selectable FindSelectableOnRight()
		{
			return (navigation.mode & Navigation.Mode.Horizontal) != 0 ? FindSelectable(Vector3.right) : null;
		}

		private Selectable FindSelectable(Vector3 dir)
		{
			// Distances are measured from this object's centre, whereas Unity measures from the
			// edge of its rectangle that faces the direction.
			Vector3 pos = transform.position;
			float maxScore = float.NegativeInfinity;
			Selectable best = null;
			foreach (Selectable sel in FindObjectsOfType<Selectable>())
			{
				if (sel == this || !sel.interactable || !sel.isActiveAndEnabled || sel.navigation.mode == Navigation.Mode.None)
				{
					continue;
				}
				Vector3 v = sel.transform.position - pos;
				float dot = Vector3.Dot(dir, v);
				if (dot <= 0f)
				{
					continue;
				}
				float score = dot / v.sqrMagnitude;
				if (score > maxScore)
				{
					maxScore = score;
					best = sel;
				}
			}
			return best;
		}
	}
}
