// Stand-in for Unity's UnityEngine.UI.CanvasScaler: keeps how its canvas would scale with the screen.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		public float matchWidthOrHeight;
	}
}
