// Stand-in for Unity's UnityEngine.PlayerPrefs: keys and values kept in the file PlayerPrefs.txt in persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> s_Values;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		private static Dictionary<string, object> Values()
		{
			if (s_Values != null)
				return s_Values;
			s_Values = new Dictionary<string, object>();
			if (!File.Exists(FilePath))
				return s_Values;
			foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3)
					continue;
				string key = Unescape(p[1]);
				string v = Unescape(p[2]);
				if (p[0] == "i")
					s_Values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f")
					s_Values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else
					s_Values[key] = v;
			}
			return s_Values;
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
				{
					b.Append(s[i]);
				}
			}
			return b.ToString();
		}

		public static void Save()
		{
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> e in Values())
			{
				string kind = e.Value is int ? "i" : e.Value is float ? "f" : "s";
				string v = e.Value is float ? ((float)e.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(e.Value, CultureInfo.InvariantCulture);
				b.Append(kind).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(FilePath, b.ToString(), Encoding.UTF8);
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			// Every set or delete rewrites the whole file at once here, whereas Unity keeps
			// changes in memory until Save is called or the application quits.
			Save();
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			if (Values().TryGetValue(key, out v) && v is int)
				return (int)v;
			return defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			Values()[key] = value;
			Save();
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			if (Values().TryGetValue(key, out v) && v is float)
				return (float)v;
			return defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
			Save();
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			if (Values().TryGetValue(key, out v) && v is string)
				return (string)v;
			return defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Values().ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values().Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			Values().Clear();
			Save();
		}
	}
}
