// Stand-in for Unity's UnityEngine.Application: data folders under GAME_DATA, platform facts, OpenURL that logs the address, and Quit that asks the Player to stop.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		private static string s_DataPath;

		// Set by Quit; the Player stops when it sees it.
		public static bool quitRequested { get; private set; }

		public static event Action quitting;

		private static string DataFolder()
		{
			if (s_DataPath == null)
			{
				string env = Environment.GetEnvironmentVariable("GAME_DATA");
				s_DataPath = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "game-data") : env;
				Directory.CreateDirectory(s_DataPath);
			}
			return s_DataPath;
		}

		public static string persistentDataPath { get { return DataFolder(); } }
		public static string dataPath { get { return DataFolder(); } }

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static string version { get { return "1.0"; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		public static void Quit()
		{
			if (quitRequested)
				return;
			quitRequested = true;
			foreach (MonoBehaviour mb in EngineLoop.s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.m_Awoken)
					Messages.Call(mb, "OnApplicationQuit", null);
			if (quitting != null)
				quitting();
		}
	}
}
