// Stand-in for Unity's UnityEngine.UI.Scrollbar: keeps the scroll value (0 to 1) and handle size that the game sets.
namespace UnityEngine.UI
{
	public class Scrollbar : Selectable
	{
		public float value;

		public float size = 0.2f;
	}
}
