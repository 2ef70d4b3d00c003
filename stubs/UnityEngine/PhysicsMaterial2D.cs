// Stand-in for Unity's UnityEngine.PhysicsMaterial2D: friction and bounciness kept (no solver uses them).
namespace UnityEngine
{
	public sealed class PhysicsMaterial2D : Object
	{
		public float friction = 0.4f;
		public float bounciness;

		public PhysicsMaterial2D()
		{
		}

		public PhysicsMaterial2D(string name)
		{
			this.name = name;
		}
	}
}
