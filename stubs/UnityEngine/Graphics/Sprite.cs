// Stand-in for Unity's UnityEngine.Sprite: a rectangle of a texture with its pivot and pixels per unit.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Texture2D texture;

		public Rect rect;

		public Vector2 pivot;

		public float pixelsPerUnit = 100f;

		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
				Vector3 center = new Vector3(size.x / 2f - pivot.x / pixelsPerUnit, size.y / 2f - pivot.y / pixelsPerUnit, 0f);
				return new Bounds(center, size);
			}
		}

		/// <summary>
		/// Unlike Unity, which throws for a pixelsPerUnit of zero or less, this takes any value.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite sprite = new Sprite();
			sprite.texture = texture;
			sprite.rect = rect;
			sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			sprite.pixelsPerUnit = pixelsPerUnit;
			return sprite;
		}
	}
}
