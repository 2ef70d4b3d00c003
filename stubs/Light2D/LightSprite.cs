// Stand-in for Light2D's LightSprite: a light's sprite, colour, material and update flags, kept as set; nothing is lit.
using UnityEngine;

namespace Light2D
{
	public class LightSprite : MonoBehaviour
	{
		public Color Color = Color.white;

		public Sprite Sprite;

		public Material Material;

		public bool alphaChanged;

		public bool animatedLight;

		public bool animatedSimple;

		public bool bulletChanges;

		public bool mustForceUpdate;

		public bool rogueLight;
	}
}
