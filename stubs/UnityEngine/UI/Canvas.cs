// Stand-in for Unity's UnityEngine.Canvas: the root of a UI; keeps its settings and draws nothing.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public bool pixelPerfect;

		public bool overridePixelPerfect;

		public bool overrideSorting;

		public int sortingOrder;
	}
}
