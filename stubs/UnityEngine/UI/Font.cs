// Stand-in for Unity's UnityEngine.Font: a named font asset.
namespace UnityEngine
{
	public class Font : Object
	{
	}
}
