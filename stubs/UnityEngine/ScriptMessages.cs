// Stand-in for Unity's message calls: finds a script's methods by name (private ones too) and calls them, logging what they throw.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class ScriptMethods
	{
		internal const int Awake = 0;
		internal const int OnEnable = 1;
		internal const int Start = 2;
		internal const int FixedUpdate = 3;
		internal const int Update = 4;
		internal const int LateUpdate = 5;
		internal const int OnDisable = 6;
		internal const int OnDestroy = 7;

		internal static readonly string[] Names = { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDisable", "OnDestroy" };

		private static Dictionary<Type, MethodInfo[]> s_Cache = new Dictionary<Type, MethodInfo[]>();

		internal static MethodInfo Get(Type type, int method)
		{
			MethodInfo[] m;
			if (!s_Cache.TryGetValue(type, out m))
			{
				m = new MethodInfo[Names.Length];
				for (int i = 0; i < Names.Length; i++)
					m[i] = Messages.Find(type, Names[i], 0);
				s_Cache[type] = m;
			}
			return m[method];
		}

		internal static bool Has(MonoBehaviour mb, int method)
		{
			return Get(mb.GetType(), method) != null;
		}
	}

	internal static class Messages
	{
		private static Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static MethodInfo[] FindAll(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!s_Cache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo[]>();
				s_Cache[type] = byName;
			}
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
						continue;
					bool hidden = false;
					foreach (MethodInfo o in list)
						if (o.GetParameters().Length == m.GetParameters().Length && o.GetBaseDefinition() == m.GetBaseDefinition())
							hidden = true;
					if (!hidden)
						list.Add(m);
				}
			}
			found = list.ToArray();
			byName[name] = found;
			return found;
		}

		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			foreach (MethodInfo m in FindAll(type, name))
				if (m.GetParameters().Length == parameters)
					return m;
			return null;
		}

		private static MethodInfo FindFor(Type type, string name, object value)
		{
			MethodInfo none = null;
			foreach (MethodInfo m in FindAll(type, name))
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(p[0].ParameterType) != null : p[0].ParameterType.IsInstanceOfType(value)))
					return m;
				if (p.Length == 0)
					none = m;
			}
			return none;
		}

		internal static object Invoke(Object target, MethodInfo m, object value)
		{
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, target);
				return null;
			}
		}

		internal static object Lifecycle(MonoBehaviour mb, int method)
		{
			MethodInfo m = ScriptMethods.Get(mb.GetType(), method);
			if (m == null)
				return null;
			return Invoke(mb, m, null);
		}

		internal static object Call(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindFor(mb.GetType(), name, value);
			if (m == null)
				return null;
			return Invoke(mb, m, value);
		}

		internal static bool Has(MonoBehaviour mb, string name)
		{
			return FindAll(mb.GetType(), name).Length > 0;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			List<Component> components = go.m_Components;
			Component[] copy = null;
			for (int i = 0; i < (copy == null ? components.Count : copy.Length); i++)
			{
				MonoBehaviour mb = (copy == null ? components[i] : copy[i]) as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed)
					continue;
				MethodInfo m = FindFor(mb.GetType(), name, value);
				if (m == null)
					continue;
				if (copy == null)
					copy = components.ToArray();
				received = true;
				Invoke(mb, m, value);
			}
			return received;
		}
	}
}
