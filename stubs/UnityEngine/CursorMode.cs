// Stand-in for Unity's UnityEngine.CursorMode: how a cursor texture is drawn (nothing is drawn here).
namespace UnityEngine
{
	public enum CursorMode
	{
		Auto,
		ForceSoftware
	}
}
