// Stand-in for Unity's UnityEngine.UI.ColorBlock: the colours a Selectable shows in its states.
namespace UnityEngine.UI
{
	public struct ColorBlock
	{
	}
}
