// Stand-in for Unity's UnityEngine.UI.SpriteState: the sprites a Selectable shows in its states.
namespace UnityEngine.UI
{
	public struct SpriteState
	{
		public Sprite highlightedSprite;
	}
}
