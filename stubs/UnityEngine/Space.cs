// Stand-in for Unity's UnityEngine.Space: world or local coordinates for Transform moves.
namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}
}
