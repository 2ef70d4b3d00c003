// Stand-in for Unity's UnityEngine.RigidbodyType2D: dynamic, kinematic or static body.
namespace UnityEngine
{
	public enum RigidbodyType2D
	{
		Dynamic,
		Kinematic,
		Static
	}
}
