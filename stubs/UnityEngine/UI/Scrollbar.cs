// Stand-in for Unity's UnityEngine.UI.Scrollbar: keeps the scroll value (0 to 1) that the game sets.
namespace UnityEngine.UI
{
	public class Scrollbar : Selectable
	{
		public float value;
	}
}
