// Stand-in for Unity's UnityEngine.UI.MaskableGraphic: a Graphic that a mask can clip.
namespace UnityEngine.UI
{
	public class MaskableGraphic : Graphic
	{
	}
}
