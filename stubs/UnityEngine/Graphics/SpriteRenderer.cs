// Stand-in for Unity's UnityEngine.SpriteRenderer: keeps its sprite and colour; draws nothing.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		public Color color = Color.white;

		protected override Vector3 localSize
		{
			get { return sprite != null ? sprite.bounds.size : Vector3.zero; }
		}
	}
}
