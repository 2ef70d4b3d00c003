// Stand-in for Unity's UnityEngine.Texture and FilterMode: an image's size and filtering.
namespace UnityEngine
{
	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}

	public class Texture : Object
	{
		public int width;

		public int height;

		public FilterMode filterMode = FilterMode.Bilinear;
	}
}
