// Stand-in for Unity's UnityEngine.UI.Navigation: how a Selectable is reached with keys or a pad.
namespace UnityEngine.UI
{
	public struct Navigation
	{
		public enum Mode
		{
			None,
			Horizontal,
			Vertical,
			Automatic,
			Explicit
		}

		public Mode mode;
	}
}
