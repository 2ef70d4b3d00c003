// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: loads scenes by name or index through the builders the Player registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Only one load waits at a time: a second LoadScene or LoadSceneAsync before ProcessPending
	/// runs replaces the first, whose AsyncOperation is dropped without Finish, while Unity queues
	/// async loads and completes each in turn.
	/// </summary>
	public static class SceneManager
	{
		private static List<string> s_Names = new List<string>();
		private static Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
		private static Dictionary<int, string> s_HandleNames = new Dictionary<int, string>();
		internal static int s_ActiveHandle = 1;
		private static int s_NextHandle = 1;
		private static string s_Pending;
		private static AsyncOperation s_PendingOperation;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		// Registers the code that builds the scene of that name (its GameObjects and components); its build index is the order of registration.
		public static void AddSceneBuilder(string name, Action build)
		{
			if (!s_Builders.ContainsKey(name))
				s_Names.Add(name);
			s_Builders[name] = build;
		}

		public static int sceneCountInBuildSettings { get { return s_Names.Count; } }

		public static Scene GetActiveScene()
		{
			return new Scene(s_ActiveHandle);
		}

		internal static Scene SceneOf(GameObject go)
		{
			return new Scene(go.m_DontDestroyOnLoad ? -1 : go.m_SceneHandle);
		}

		internal static string NameOf(int handle)
		{
			if (handle == -1)
				return "DontDestroyOnLoad";
			string name;
			if (s_HandleNames.TryGetValue(handle, out name))
				return name;
			return "";
		}

		internal static int IndexOf(int handle)
		{
			return s_Names.IndexOf(NameOf(handle));
		}

		public static void LoadScene(string sceneName)
		{
			LoadSceneAsync(sceneName);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			LoadSceneAsync(sceneBuildIndex);
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= s_Names.Count)
			{
				Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			return LoadSceneAsync(s_Names[sceneBuildIndex]);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			if (!s_Builders.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			s_Pending = sceneName;
			s_PendingOperation = new AsyncOperation();
			return s_PendingOperation;
		}

		internal static void ProcessPending()
		{
			if (s_Pending == null)
				return;
			string name = s_Pending;
			AsyncOperation op = s_PendingOperation;
			s_Pending = null;
			s_PendingOperation = null;
			EngineLoop.ProcessDestroys();
			EngineLoop.UnloadScene();
			int handle = ++s_NextHandle;
			s_HandleNames[handle] = name;
			s_ActiveHandle = handle;
			Time.LevelLoaded();
			int first = EngineLoop.s_GameObjects.Count;
			EngineLoop.Suspend();
			try
			{
				s_Builders[name]();
				for (int i = first; i < EngineLoop.s_GameObjects.Count; i++)
					foreach (Component c in EngineLoop.s_GameObjects[i].m_Components)
						if (c is MonoBehaviour)
							Cloner.Normalize(c);
				for (int i = first; i < EngineLoop.s_GameObjects.Count; i++)
				{
					GameObject go = EngineLoop.s_GameObjects[i];
					if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null && go.activeInHierarchy)
						EngineLoop.ActivateHierarchy(go);
				}
			}
			finally
			{
				EngineLoop.Resume();
			}
			op.Finish();
			if (sceneLoaded != null)
				sceneLoaded(new Scene(handle), LoadSceneMode.Single);
		}
	}
}
