// Stand-in for Unity's UnityEngine.Input: answers from what the Player holds, presses and releases (KeyCode names, button or Rewired action names); the Input Manager's Menu button is also the Escape key.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static HashSet<string> s_Held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		private static HashSet<string> s_Down = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		private static HashSet<string> s_Up = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		private static HashSet<string> s_PressedOnce = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Settable here so the Player can place the pointer; in Unity this property is read-only.
		/// </summary>
		public static Vector3 mousePosition { get; set; }

		// The name a KeyCode or a Unity key name ("left shift", "i", "joystick 1 button 0", ",") stands under; other names stay as they are.
		private static string Canon(string name)
		{
			KeyCode k;
			if (TryKey(name, out k))
				return k.ToString();
			return name;
		}

		private static bool TryKey(string name, out KeyCode key)
		{
			key = KeyCode.None;
			if (string.IsNullOrEmpty(name))
				return false;
			switch (name)
			{
			case ",": key = KeyCode.Comma; return true;
			case ".": key = KeyCode.Period; return true;
			case "/": key = KeyCode.Slash; return true;
			case ";": key = KeyCode.Semicolon; return true;
			case "'": key = KeyCode.Quote; return true;
			case "[": key = KeyCode.LeftBracket; return true;
			case "]": key = KeyCode.RightBracket; return true;
			case "-": key = KeyCode.Minus; return true;
			case "=": key = KeyCode.Equals; return true;
			case "`": key = KeyCode.BackQuote; return true;
			case "\\": key = KeyCode.Backslash; return true;
			case "enter": key = KeyCode.Return; return true;
			case "up": key = KeyCode.UpArrow; return true;
			case "down": key = KeyCode.DownArrow; return true;
			case "left": key = KeyCode.LeftArrow; return true;
			case "right": key = KeyCode.RightArrow; return true;
			}
			if (name.Length == 1 && name[0] >= '0' && name[0] <= '9')
			{
				key = KeyCode.Alpha0 + (name[0] - '0');
				return true;
			}
			string compact = name.Replace(" ", "");
			if (compact.Length == 0 || char.IsDigit(compact[0]) || compact[0] == '-')
				return false;
			return Enum.TryParse(compact, true, out key) && Enum.IsDefined(typeof(KeyCode), key);
		}

		// Player: holds NAME down until Release (down this frame).
		public static void Hold(string name)
		{
			name = Canon(name);
			if (s_Held.Add(name))
				s_Down.Add(name);
		}

		// Player: lets NAME go (up this frame).
		public static void Release(string name)
		{
			name = Canon(name);
			if (s_Held.Remove(name))
				s_Up.Add(name);
			s_PressedOnce.Remove(name);
		}

		// Player: presses NAME for one frame: down and held in the next frame, up in the one after.
		public static void Press(string name)
		{
			name = Canon(name);
			s_Held.Add(name);
			s_Down.Add(name);
			s_PressedOnce.Add(name);
		}

		public static bool IsHeld(string name)
		{
			return s_Held.Contains(Canon(name));
		}

		public static bool WasPressed(string name)
		{
			return s_Down.Contains(Canon(name));
		}

		public static bool WasReleased(string name)
		{
			return s_Up.Contains(Canon(name));
		}

		internal static void EndFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			foreach (string n in s_PressedOnce)
			{
				s_Held.Remove(n);
				s_Up.Add(n);
			}
			s_PressedOnce.Clear();
		}

		public static void ResetInputAxes()
		{
			s_Held.Clear();
			s_Down.Clear();
			s_Up.Clear();
			s_PressedOnce.Clear();
		}

		public static bool GetKey(KeyCode key) { return s_Held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key.ToString()); }
		public static bool GetKey(string name) { return IsHeld(name); }
		public static bool GetKeyDown(string name) { return WasPressed(name); }
		public static bool GetKeyUp(string name) { return WasReleased(name); }
		/// <summary>
		/// A button name that was never set up just reads as not held here; Unity throws an
		/// ArgumentException for a button that is not set up in the Input Manager.
		/// </summary>
		public static bool GetButton(string buttonName) { return IsHeld(buttonName); }
		public static bool GetButtonDown(string buttonName) { return WasPressed(buttonName) || (buttonName == "Menu" && WasPressed("Escape")); }
		public static bool GetButtonUp(string buttonName) { return WasReleased(buttonName); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		public static float GetAxis(string axisName)
		{
			// There is no sensitivity, gravity or dead zone, so the value jumps straight to 1, 0
			// or -1; Unity's GetAxis smooths toward the held value over several frames. For
			// example, holding both "Horizontal" and "-Horizontal" gives 1 - 1 = 0.
			float v = 0f;
			if (IsHeld(axisName))
				v += 1f;
			if (IsHeld("-" + axisName) || IsHeld(axisName + "Neg"))
				v -= 1f;
			return v;
		}

		public static float GetAxisRaw(string axisName)
		{
			return GetAxis(axisName);
		}

		public static bool anyKey { get { return s_Held.Count > 0; } }
		public static bool anyKeyDown { get { return s_Down.Count > 0; } }

		public static string[] GetJoystickNames()
		{
			// This always returns an empty array, as if no joystick were connected; Unity lists
			// the names of the connected controllers.
			return new string[0];
		}
	}
}
