// Stand-in for Unity's UnityEngine.Screen: a 1920 x 1080 screen that SetResolution changes, kept in PlayerPrefs for the next start as Unity's player keeps it.
namespace UnityEngine
{
	public static class Screen
	{
		private static int s_Width = PlayerPrefs.GetInt("Screenmanager Resolution Width", 1920);
		private static int s_Height = PlayerPrefs.GetInt("Screenmanager Resolution Height", 1080);
		private static bool s_FullScreen = PlayerPrefs.GetInt("Screenmanager Is Fullscreen mode", 1) == 1;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static float dpi { get { return 96f; } }

		public static bool fullScreen
		{
			get { return s_FullScreen; }
			set { s_FullScreen = value; }
		}

		/// <summary>
		/// When windowed, Unity reports the desktop's resolution here; this stub always reports the
		/// size last set, at a fixed 60 Hz.
		/// </summary>
		public static Resolution currentResolution
		{
			get
			{
				Resolution r = new Resolution();
				r.width = s_Width;
				r.height = s_Height;
				r.refreshRate = 60;
				return r;
			}
		}

		public static Resolution[] resolutions
		{
			get
			{
				int[][] sizes = { new[] { 1280, 720 }, new[] { 1366, 768 }, new[] { 1600, 900 }, new[] { 1920, 1080 } };
				Resolution[] list = new Resolution[sizes.Length];
				for (int i = 0; i < sizes.Length; i++)
				{
					list[i].width = sizes[i][0];
					list[i].height = sizes[i][1];
					list[i].refreshRate = 60;
				}
				return list;
			}
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
			s_FullScreen = fullscreen;
			PlayerPrefs.SetInt("Screenmanager Resolution Width", width);
			PlayerPrefs.SetInt("Screenmanager Resolution Height", height);
			PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", fullscreen ? 1 : 0);
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			// The refresh rate is ignored here.
			SetResolution(width, height, fullscreen);
		}
	}
}
