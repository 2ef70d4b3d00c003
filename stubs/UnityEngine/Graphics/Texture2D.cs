// Stand-in for Unity's UnityEngine.Texture2D: a grid of pixels in memory.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		private Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			// Out-of-range pixels are dropped here; Unity wraps or clamps them by the texture's
			// wrap mode.
			if (x >= 0 && x < width && y >= 0 && y < height)
			{
				pixels[y * width + x] = color;
			}
		}

		public void Apply()
		{
		}
	}
}
