// Stand-in for Unity's UnityEngine.CursorLockMode: whether the cursor is free, locked or kept in the window.
namespace UnityEngine
{
	public enum CursorLockMode
	{
		None,
		Locked,
		Confined
	}
}
