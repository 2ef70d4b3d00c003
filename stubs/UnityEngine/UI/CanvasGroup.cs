// Stand-in for Unity's UnityEngine.CanvasGroup: keeps the alpha and raycast blocking of a group of UI elements.
namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;

		public bool blocksRaycasts = true;
	}
}
