// Stand-in for Unity's UnityEngine.GameObject: name, tag, layer, active state, components, Find and tags.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsPrefab;
		internal bool m_DontDestroyOnLoad;
		internal int m_SceneHandle;
		private string m_Tag = "Untagged";
		private int m_Layer;

		public bool isStatic;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, null)
		{
		}

		public GameObject(string name, params Type[] components)
		{
			base.name = name;
			bool rect = false;
			if (components != null)
				foreach (Type t in components)
					if (t == typeof(RectTransform))
						rect = true;
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			m_SceneHandle = SceneManager.s_ActiveHandle;
			EngineLoop.s_GameObjects.Add(this);
			if (components != null)
				foreach (Type t in components)
					if (!typeof(Transform).IsAssignableFrom(t))
						AddComponent(t);
		}

		internal GameObject(string name, bool prefab) : this(name)
		{
			m_IsPrefab = prefab;
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public string tag
		{
			get { return m_Tag; }
			// Any string is stored here, including a tag that is not defined; Unity throws a
			// UnityException when the tag is not defined in the tag manager.
			set { m_Tag = value; }
		}

		public int layer
		{
			get { return m_Layer; }
			// Any int is stored, even one outside 0 to 31; Unity requires a layer in the range 0
			// to 31 and logs an error for any other value.
			set { m_Layer = value; }
		}

		public Scene scene
		{
			get { return SceneManager.SceneOf(this); }
		}

		internal bool IsPrefab()
		{
			return m_Transform.root.gameObject.m_IsPrefab;
		}

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed)
					return false;
				Transform t = m_Transform;
				while ((object)t != null)
				{
					GameObject go = t.m_GameObject;
					if (!go.m_ActiveSelf || go.m_IsPrefab)
						return false;
					t = t.m_Parent;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed)
				return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			bool now = activeInHierarchy;
			if (!was && now)
				EngineLoop.ActivateHierarchy(this);
			else if (was && !now)
				EngineLoop.DeactivateHierarchy(this);
		}

		public bool CompareTag(string tag)
		{
			// A plain string comparison, so a tag that is not defined just gives false; Unity logs
			// an error when asked to compare against a tag that is not defined.
			return m_Tag == tag;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (typeof(RectTransform).IsAssignableFrom(componentType))
			{
				if (m_Transform is RectTransform)
					return null;
				RectTransform rt = new RectTransform();
				rt.m_GameObject = this;
				m_Transform.ReplaceWith(rt);
				m_Components[m_Components.IndexOf(m_Transform)] = rt;
				m_Transform = rt;
				return rt;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			EngineLoop.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
				if (c.GetType().Name == type && !c.m_Destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			GetComponents(list);
			return list.ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component c in m_Components)
				if (c is T && !c.m_Destroyed)
					results.Add((T)(object)c);
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					list.Add(c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentInChildren(type, false);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (includeInactive || activeInHierarchy || IsPrefab())
			{
				Component c = GetComponent(type);
				if ((object)c != null)
					return c;
			}
			foreach (Transform child in m_Transform.m_Children)
			{
				if (!includeInactive && !child.m_GameObject.m_ActiveSelf)
					continue;
				Component c = child.m_GameObject.GetComponentInChildren(type, includeInactive);
				if ((object)c != null)
					return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			GetComponentsInChildren(includeInactive, list);
			return list.ToArray();
		}

		public void GetComponentsInChildren<T>(List<T> results)
		{
			GetComponentsInChildren(false, results);
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			List<Component> found = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, found);
			foreach (Component c in found)
				results.Add((T)(object)c);
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		private void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !m_ActiveSelf)
				return;
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					found.Add(c);
			foreach (Transform child in m_Transform.m_Children)
				child.m_GameObject.CollectInChildren(type, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		public T GetComponentInParent<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInParent(typeof(T), includeInactive);
		}

		public Component GetComponentInParent(Type type)
		{
			return GetComponentInParent(type, false);
		}

		public Component GetComponentInParent(Type type, bool includeInactive)
		{
			Transform t = m_Transform;
			while ((object)t != null)
			{
				if (includeInactive || t.m_GameObject.activeInHierarchy || IsPrefab())
				{
					Component c = t.m_GameObject.GetComponent(type);
					if ((object)c != null)
						return c;
				}
				t = t.m_Parent;
			}
			return null;
		}

		public T[] GetComponentsInParent<T>()
		{
			return GetComponentsInParent<T>(false);
		}

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Transform t = m_Transform;
			while ((object)t != null)
			{
				if (includeInactive || t.m_GameObject.activeInHierarchy || IsPrefab())
					foreach (Component c in t.m_GameObject.m_Components)
						if (c is T && !c.m_Destroyed)
							list.Add((T)(object)c);
				t = t.m_Parent;
			}
			return list.ToArray();
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = Messages.Send(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = Broadcast(methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		private bool Broadcast(string methodName, object parameter)
		{
			if (!activeInHierarchy)
				return false;
			bool received = Messages.Send(this, methodName, parameter);
			foreach (Transform child in m_Transform.m_Children.ToArray())
				received |= child.m_GameObject.Broadcast(methodName, parameter);
			return received;
		}

		public static GameObject Find(string name)
		{
			return EngineLoop.FindGameObject(name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws a
			// UnityException. Only objects that are active in the hierarchy match, and the first
			// match in the engine's object list wins.
			foreach (GameObject go in EngineLoop.s_GameObjects)
				if (go.m_Tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			// A tag that is not defined gives an empty array here, unlike Unity, which throws a
			// UnityException.
			foreach (GameObject go in EngineLoop.s_GameObjects)
				if (go.m_Tag == tag && go.activeInHierarchy)
					list.Add(go);
			return list.ToArray();
		}
	}
}
