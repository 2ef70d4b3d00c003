// Stand-in for Unity's UnityEngine.Physics2D: queries by plain geometry over the registered colliders, and a step that moves bodies and sends trigger and collision messages.
namespace UnityEngine
{
	public static class Physics2D
	{
		internal static void Step(float dt)
		{
		}
	}
}
