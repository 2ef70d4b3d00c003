// Stand-in for cInput, the key-binding plug-in: ChangeKey binds an action to the next key pressed, GetText names an action's key.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class cInput
{
	private static Dictionary<string, string> s_Keys = new Dictionary<string, string>();
	private static string s_Waiting;
	private static GameObject s_Watcher;

	public static event Action OnKeyChanged;

	public static void ChangeKey(string action)
	{
		s_Waiting = action;
		if (s_Watcher == null)
		{
			s_Watcher = new GameObject("cInput");
			UnityEngine.Object.DontDestroyOnLoad(s_Watcher);
			s_Watcher.AddComponent<cInputWatcher>();
		}
	}

	public static string GetText(string action)
	{
		string key;
		if (s_Keys.TryGetValue(action, out key))
			return key;
		return "None";
	}

	internal static void CheckKeys()
	{
		if (s_Waiting == null)
			return;
		foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
		{
			if (k == KeyCode.None || !Input.GetKeyDown(k))
				continue;
			s_Keys[s_Waiting] = k.ToString();
			s_Waiting = null;
			if (OnKeyChanged != null)
				OnKeyChanged();
			return;
		}
	}
}

public class cInputWatcher : MonoBehaviour
{
	private void Update()
	{
		cInput.CheckKeys();
	}
}
