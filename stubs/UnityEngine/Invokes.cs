// Stand-in for Unity's Invoke scheduler: calls a script's method by name after a delay, once or repeating.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A repeat rate of zero or less makes InvokeRepeating fire only once here, as Invoke does;
	/// Unity throws an exception for such a rate.
	/// </summary>
	internal static class Invokes
	{
		private class Entry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeat;
			public bool cancelled;
		}

		private static List<Entry> s_Entries = new List<Entry>();

		internal static void Add(MonoBehaviour mb, string methodName, float time, float repeat)
		{
			Entry e = new Entry();
			e.owner = mb;
			e.method = methodName;
			e.time = Time.time + time;
			e.repeat = repeat;
			s_Entries.Add(e);
		}

		internal static void Cancel(MonoBehaviour mb, string methodName)
		{
			foreach (Entry e in s_Entries)
				if ((object)e.owner == (object)mb && (methodName == null || e.method == methodName))
					e.cancelled = true;
		}

		internal static bool IsInvoking(MonoBehaviour mb, string methodName)
		{
			foreach (Entry e in s_Entries)
				if (!e.cancelled && (object)e.owner == (object)mb && (methodName == null || e.method == methodName))
					return true;
			return false;
		}

		internal static void Run()
		{
			if (s_Entries.Count == 0)
				return;
			foreach (Entry e in s_Entries.ToArray())
			{
				if (e.cancelled || e.time > Time.time)
					continue;
				if (e.owner.m_Destroyed)
				{
					e.cancelled = true;
					continue;
				}
				if (e.repeat > 0f)
					e.time += e.repeat;
				else
					e.cancelled = true;
				Messages.Call(e.owner, e.method, null);
			}
			s_Entries.RemoveAll(x => x.cancelled);
		}
	}
}
