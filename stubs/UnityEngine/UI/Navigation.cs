// Stand-in for Unity's UnityEngine.UI.Navigation: how a Selectable is reached with keys or a pad.
namespace UnityEngine.UI
{
	public struct Navigation
	{
		public enum Mode
		{
			None = 0,
			Horizontal = 1,
			Vertical = 2,
			Automatic = 3,
			Explicit = 4
		}

		public Mode mode;
	}
}
