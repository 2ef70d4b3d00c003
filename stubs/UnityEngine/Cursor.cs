// Stand-in for Unity's UnityEngine.Cursor: keeps the cursor texture, visibility and lock mode that the game sets; nothing is drawn.
namespace UnityEngine
{
	public static class Cursor
	{
		private static bool s_Visible = true;
		private static Texture2D s_Texture;
		private static Vector2 s_Hotspot;
		private static CursorLockMode s_LockState;

		public static bool visible
		{
			get { return s_Visible; }
			set { s_Visible = value; }
		}

		public static CursorLockMode lockState
		{
			get { return s_LockState; }
			set { s_LockState = value; }
		}

		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
			// cursorMode is ignored here.
			s_Texture = texture;
			s_Hotspot = hotspot;
		}
	}
}
