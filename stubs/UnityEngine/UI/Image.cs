// Stand-in for Unity's UnityEngine.UI.Image: keeps the sprite and colour that the game sets; draws nothing.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		public Sprite sprite;

		public void SetNativeSize()
		{
			if (sprite != null)
			{
				rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
			}
		}
	}
}
