// Stand-in for the Unity player: loads the first scene and runs frames, driven by commands from --script FILE or standard input, until quit, Application.Quit or --frames N.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	private static int framesRun;
	private static int frameLimit = -1;

	// Commands come from the script, or from standard input unless it is a terminal and --frames is given. When they end, the Player
	// stops, unless --frames N is given: then it runs on to N frames in all. Without any command it runs until Application.Quit or N frames.
	public static int Main(string[] args)
	{
		string script = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--script" && i + 1 < args.Length)
			{
				script = args[++i];
			}
			else if (args[i] == "--frames" && i + 1 < args.Length)
			{
				frameLimit = int.Parse(args[++i]);
			}
			else if (args[i] == "--seed" && i + 1 < args.Length)
			{
				UnityEngine.Random.InitState(int.Parse(args[++i]));
			}
			else
			{
				Console.Error.WriteLine("usage: Player [--script FILE] [--frames N] [--seed N]");
				return 2;
			}
		}
		Scenes.Register();
		SceneManager.LoadScene(0);
		TextReader commands = script != null ? File.OpenText(script) : Console.IsInputRedirected || frameLimit < 0 ? Console.In : TextReader.Null;
		int lines = 0;
		string line;
		while (!Stopped() && (line = commands.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			lines++;
			Console.WriteLine("> " + line);
			if (!Run(line))
			{
				return 0;
			}
		}
		if (lines > 0 && frameLimit < 0)
		{
			return 0;
		}
		while (!Stopped())
		{
			Frame();
		}
		return 0;
	}

	private static bool Stopped()
	{
		return Application.quitRequested || (frameLimit >= 0 && framesRun >= frameLimit);
	}

	private static void Frame()
	{
		EngineLoop.RunFrame();
		framesRun++;
	}

	// Runs one command; false for quit.
	private static bool Run(string line)
	{
		string[] words = line.Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : string.Empty;
		switch (words[0])
		{
		case "frames":
			int n = int.Parse(arg);
			for (int i = 0; i < n && !Stopped(); i++)
			{
				Frame();
			}
			break;
		case "press":
			Input.Press(arg);
			break;
		case "hold":
			Input.Hold(arg);
			break;
		case "release":
			Input.Release(arg);
			break;
		case "mouse":
			Input.mousePosition = new Vector3(float.Parse(arg), float.Parse(words[2]), 0f);
			break;
		case "click":
			Click(line.Substring(line.IndexOf(' ') + 1).Trim());
			break;
		case "point":
			Point(line.Substring(line.IndexOf(' ') + 1).Trim());
			break;
		case "type":
			TypeText(arg, words.Length > 2 ? words[2] : string.Empty);
			break;
		case "screen":
			Screen();
			break;
		case "pos":
			Position(arg);
			break;
		case "agents":
			Agents();
			break;
		case "quit":
			Application.Quit();
			return false;
		default:
			Console.WriteLine("Player: unknown command " + words[0]);
			break;
		}
		return true;
	}

	// True when the object is NAME, or its path ends in NAME when NAME holds slashes.
	private static bool Named(GameObject go, string name)
	{
		if (name.IndexOf('/') < 0)
		{
			return go.name == name;
		}
		string[] parts = name.Split('/');
		Transform t = go.transform;
		for (int i = parts.Length - 1; i >= 0; i--)
		{
			if (t == null || t.name != parts[i])
			{
				return false;
			}
			t = t.parent;
		}
		return true;
	}

	// True when no disabled Canvas holds C (screen shows nothing under one).
	private static bool Shown(Component c)
	{
		return Array.TrueForAll(c.GetComponentsInParent<Canvas>(), canvas => canvas.enabled);
	}

	// NAME#N clicks the Nth of the shown Buttons named NAME (rows of a list share a name).
	private static void Click(string name)
	{
		int skip = 0;
		int at = name.LastIndexOf('#');
		if (at > 0 && int.TryParse(name.Substring(at + 1), out skip))
		{
			name = name.Substring(0, at);
			skip--;
		}
		foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
		{
			if (button.isActiveAndEnabled && Named(button.gameObject, name) && Shown(button) && skip-- <= 0)
			{
				if (!button.interactable)
				{
					Console.WriteLine("Player: the Button " + name + " is not interactable");
					return;
				}
				try
				{
					if (button.GetComponent<IPointerDownHandler>() != null)
					{
						Input.Press("Mouse0");
					}
					Point(button.gameObject);
					button.onClick.Invoke();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				return;
			}
		}
		Console.WriteLine("Player: no active Button named " + name);
	}

	// The pointer goes over GO: the pointer-enter handlers of GO and of the objects that hold it run, and with a mouse button down this
	// frame GO's pointer-down handlers.
	private static void Point(GameObject go)
	{
		PointerEventData data = new PointerEventData(EventSystem.current);
		data.position = Input.mousePosition;
		data.button = Input.GetMouseButtonDown(1) ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			foreach (IPointerEnterHandler handler in t.GetComponents<IPointerEnterHandler>())
			{
				handler.OnPointerEnter(data);
			}
		}
		if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
		{
			foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
			{
				handler.OnPointerDown(data);
			}
		}
	}

	// The pointer goes over the shown object NAME (an inventory or character slot).
	private static void Point(string name)
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.gameObject.activeInHierarchy && Named(t.gameObject, name) && Shown(t))
			{
				try
				{
					Point(t.gameObject);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				return;
			}
		}
		Console.WriteLine("Player: no active object named " + name);
	}

	// Prints the position of the active object named NAME, or of each whose name starts with NAME when it ends in *.
	private static void Position(string name)
	{
		if (name.EndsWith("*"))
		{
			foreach (Transform each in UnityEngine.Object.FindObjectsOfType<Transform>())
			{
				if (each.gameObject.activeInHierarchy && each.name.StartsWith(name.Substring(0, name.Length - 1)))
				{
					PrintPosition(each.name, each.gameObject);
				}
			}
			return;
		}
		PrintPosition(name, GameObject.Find(name));
	}

	// The position of GO, the active object NAME.
	private static void PrintPosition(string name, GameObject go)
	{
		if (go == null)
		{
			Console.WriteLine("Player: no active object named " + name);
			return;
		}
		Vector3 p = go.transform.position;
		Console.WriteLine(name + " at " + p.x.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + p.y.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
	}

	// Prints each active agent: its name and position, its health, whether it is knocked out, dead or a ghost, its relationship to player 1 and its goal.
	private static void Agents()
	{
		GameController gc = GameController.gameController;
		foreach (Agent agent in UnityEngine.Object.FindObjectsOfType<Agent>())
		{
			if (agent.objectAgent || !agent.gameObject.activeInHierarchy)
			{
				continue;
			}
			Vector3 p = agent.transform.position;
			StringBuilder sb = new StringBuilder();
			sb.Append("Agent ").Append(agent.name).Append(" at ").Append(p.x.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(p.y.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
			sb.Append(" health ").Append(agent.health.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture));
			if (agent.KnockedOut())
			{
				sb.Append(" knockedout");
			}
			else if (agent.dead)
			{
				sb.Append(" dead");
			}
			else if (agent.ghost)
			{
				sb.Append(" ghost");
			}
			if (gc != null && gc.playerAgent != null && agent != gc.playerAgent && agent.relationships != null)
			{
				sb.Append(" rel ").Append(agent.relationships.GetRel(gc.playerAgent));
			}
			if (agent.brain != null && agent.brain.Goals.Count > 0)
			{
				sb.Append(" goal ").Append(agent.brain.Goals[0].goalName);
			}
			Console.WriteLine(sb.ToString());
		}
	}

	private static void TypeText(string name, string text)
	{
		foreach (InputField field in UnityEngine.Object.FindObjectsOfType<InputField>())
		{
			if (field.isActiveAndEnabled && Named(field.gameObject, name))
			{
				try
				{
					field.text = text;
					field.onEndEdit.Invoke(field.text);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				return;
			}
		}
		Console.WriteLine("Player: no active InputField named " + name);
	}

	// Prints the active objects under each enabled Canvas (a disabled Canvas draws nothing under it), with the text of its Texts, then the active Texts outside any Canvas.
	private static void Screen()
	{
		StringBuilder sb = new StringBuilder();
		HashSet<Text> shown = new HashSet<Text>();
		foreach (Canvas canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
		{
			Transform p = canvas.transform.parent;
			if ((p != null && p.GetComponentInParent<Canvas>() != null) || !canvas.enabled)
			{
				continue;
			}
			sb.Append("Canvas ").Append(canvas.name).Append('\n');
			foreach (Transform child in canvas.transform)
			{
				Describe(child, 1, sb, shown);
			}
		}
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (!shown.Contains(text) && text.GetComponentInParent<Canvas>() == null && text.isActiveAndEnabled && text.text != string.Empty)
			{
				sb.Append("Text ").Append(text.name).Append(": ").Append(Quote(text.text)).Append('\n');
			}
		}
		Console.Write(sb.ToString());
	}

	private static void Describe(Transform t, int depth, StringBuilder sb, HashSet<Text> shown)
	{
		Canvas canvas = t.GetComponent<Canvas>();
		if (!t.gameObject.activeSelf || (canvas != null && !canvas.enabled))
		{
			return;
		}
		sb.Append(' ', depth * 2).Append(t.name);
		Text text = t.GetComponent<Text>();
		if (text != null && text.enabled)
		{
			shown.Add(text);
			if (text.text != string.Empty)
			{
				sb.Append(": ").Append(Quote(text.text));
			}
		}
		Button button = t.GetComponent<Button>();
		if (button != null && button.enabled)
		{
			sb.Append(" [button]");
		}
		InputField field = t.GetComponent<InputField>();
		if (field != null && field.enabled)
		{
			sb.Append(" [field ").Append(Quote(field.text)).Append(']');
		}
		sb.Append('\n');
		foreach (Transform child in t)
		{
			Describe(child, depth + 1, sb, shown);
		}
	}

	private static string Quote(string s)
	{
		return "\"" + s.Replace("\n", "\\n") + "\"";
	}
}
