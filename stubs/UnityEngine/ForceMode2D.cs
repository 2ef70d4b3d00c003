// Stand-in for Unity's UnityEngine.ForceMode2D: a force over the step or an impulse at once.
namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force,
		Impulse
	}
}
