// The scenes of the build, registered by name (build index 0 is StartScreen), and the helpers that make their objects and placeholder art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	public static void Register()
	{
		SceneManager.AddSceneBuilder("StartScreen", BuildStartScreen);
		SceneManager.AddSceneBuilder("MainGame", BuildMainGame);
		SceneManager.AddSceneBuilder("BetweenLevels", BuildBetweenLevels);
		SceneManager.AddSceneBuilder("MainGameTest", BuildMainGame);
	}

	private static void BuildBetweenLevels()
	{
		Obj("BetweenLevels").AddComponent<BetweenLevels>();
	}

	// A scene object, under parent when given.
	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent, false);
		}
		if (!active)
		{
			go.SetActive(false);
		}
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, bool active = true)
	{
		return Obj(name, parent.transform, active);
	}

	// A UI object: a RectTransform under parent.
	public static GameObject Ui(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null)
		{
			go.transform.SetParent(parent, false);
		}
		if (!active)
		{
			go.SetActive(false);
		}
		return go;
	}

	public static GameObject Ui(string name, GameObject parent, bool active = true)
	{
		return Ui(name, parent.transform, active);
	}

	public static Text Label(string name, Transform parent, string text = "")
	{
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Text Label(string name, GameObject parent, string text = "")
	{
		return Label(name, parent.transform, text);
	}

	// A button with an Image and a child "Text", as Unity's menu makes one; onClick calls click.
	public static Button Btn(string name, Transform parent, string label, UnityAction click)
	{
		GameObject go = Ui(name, parent);
		go.AddComponent<Image>().sprite = BlankSprite(name);
		Button b = go.AddComponent<Button>();
		Label("Text", go.transform, label);
		if (click != null)
		{
			b.onClick.AddListener(click);
		}
		return b;
	}

	public static Button Btn(string name, GameObject parent, string label, UnityAction click)
	{
		return Btn(name, parent.transform, label, click);
	}

	public static Image Img(string name, Transform parent)
	{
		Image i = Ui(name, parent).AddComponent<Image>();
		i.sprite = BlankSprite(name);
		return i;
	}

	public static Image Img(string name, GameObject parent)
	{
		return Img(name, parent.transform);
	}

	// A prefab: an asset that Instantiate copies; it and its children never run.
	public static GameObject Prefab(string name)
	{
		return EngineLoop.NewPrefab(name);
	}

	// Placeholder art: a sprite of a texture with no pixels.
	public static Sprite BlankSprite(string name)
	{
		Sprite s = Sprite.Create(BlankTexture(name), new Rect(0f, 0f, 0f, 0f), new Vector2(0.5f, 0.5f), 64f);
		s.name = name;
		return s;
	}

	public static Texture2D BlankTexture(string name)
	{
		Texture2D t = new Texture2D(0, 0);
		t.name = name;
		return t;
	}

	public static Sprite[] BlankSprites(string name, int count)
	{
		Sprite[] a = new Sprite[count];
		for (int i = 0; i < count; i++)
		{
			a[i] = BlankSprite(name + i);
		}
		return a;
	}

	public static AudioClip BlankClip(string name)
	{
		AudioClip c = new AudioClip();
		c.name = name;
		return c;
	}

	public static void BlankSprites(Dictionary<string, Sprite> dic, params string[] names)
	{
		foreach (string n in names)
		{
			dic[n] = BlankSprite(n);
		}
	}

	// What the editor holds in the inspector fields of a scene script that the code only uses as they are: each empty reference
	// to a GameObject, Transform or engine component points at the object of that name under the script's object, else at a new
	// child named after the field; a reference to a game script points at the one of that name or type under it, if any;
	// art and sound fields get blank placeholders. Fields the scene set itself are left as they are; prefab fields are the scene's to set.
	public static void Fill(Component c)
	{
		for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null || f.IsInitOnly || f.IsNotSerialized)
				{
					continue;
				}
				Type ft = f.FieldType;
				if (!typeof(UnityEngine.Object).IsAssignableFrom(ft) || (UnityEngine.Object)f.GetValue(c) != null || f.Name == "tr" || f.Name == "go")
				{
					continue;
				}
				UnityEngine.Object v = Placeholder(c.transform, f.Name, ft);
				if (v != null)
				{
					f.SetValue(c, v);
				}
			}
		}
	}

	private static UnityEngine.Object Placeholder(Transform tr, string field, Type ft)
	{
		string name = char.ToUpper(field[0]) + field.Substring(1);
		if (ft == typeof(Sprite))
		{
			return BlankSprite(name);
		}
		if (ft == typeof(Texture2D) || ft == typeof(Texture))
		{
			return BlankTexture(name);
		}
		if (ft == typeof(AudioClip))
		{
			return BlankClip(name);
		}
		if (ft == typeof(Font))
		{
			Font font = new Font();
			font.name = name;
			return font;
		}
		if (field.EndsWith("Prefab") || ft == typeof(GameController) || ft.IsAbstract || ft == typeof(Component) || ft == typeof(MonoBehaviour) || ft == typeof(Behaviour))
		{
			return null;
		}
		if (ft == typeof(GameObject) || ft == typeof(Transform) || ft == typeof(RectTransform))
		{
			Transform found = FindChild(tr, name) ?? FindChild(tr, field);
			if (found == null)
			{
				GameObject go = Ui(name, tr);
				go.AddComponent<CanvasGroup>();
				found = go.transform;
			}
			if (ft == typeof(GameObject))
			{
				return found.gameObject;
			}
			return found;
		}
		if (typeof(Component).IsAssignableFrom(ft))
		{
			Transform found = FindChild(tr, name) ?? FindChild(tr, field);
			bool gameScript = ft.Assembly == typeof(GameController).Assembly;
			Component comp = found != null ? found.GetComponent(ft) : gameScript ? tr.GetComponentInChildren(ft, true) : null;
			if (comp != null || gameScript)
			{
				return comp;
			}
			GameObject go = found != null ? found.gameObject : Ui(name, tr);
			if (typeof(tk2dBaseSprite).IsAssignableFrom(ft))
			{
				go.AddComponent<MeshRenderer>();
			}
			return go.AddComponent(ft);
		}
		return null;
	}

	// Children of go, each "Name" or "Name:Component": the objects that the scripts on go find by name in their Awake and Start.
	public static void Kids(GameObject go, string spec)
	{
		foreach (string kid in spec.Split(' '))
		{
			string[] parts = kid.Split(':');
			GameObject child = Ui(parts[0], go);
			for (int i = 1; i < parts.Length; i++)
			{
				Type t = Type.GetType("UnityEngine.UI." + parts[i] + ", Stubs") ?? Type.GetType("UnityEngine." + parts[i] + ", Stubs") ?? typeof(GameController).Assembly.GetType(parts[i]) ?? Type.GetType(parts[i] + ", Stubs");
				if (typeof(tk2dBaseSprite).IsAssignableFrom(t))
				{
					child.AddComponent<MeshRenderer>();
				}
				child.AddComponent(t);
			}
		}
	}

	// The first object of that name under tr, at any depth.
	public static Transform FindChild(Transform tr, string name)
	{
		foreach (Transform child in tr)
		{
			if (child.name == name)
			{
				return child;
			}
		}
		foreach (Transform child in tr)
		{
			Transform found = FindChild(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
