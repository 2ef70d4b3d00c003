// Stand-in for Unity's UnityEngine.CollisionDetectionMode2D: kept on a Rigidbody2D, unused without a solver.
namespace UnityEngine
{
	public enum CollisionDetectionMode2D
	{
		None = 0,
		Discrete = 0,
		Continuous = 1
	}
}
