// Stand-in for Unity's player loop: the hook the Player drives (RunFrame, NewPrefab) and the script life cycle it runs.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static List<GameObject> s_GameObjects = new List<GameObject>();
		internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		private static List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		private static int s_Suspend;
		private static List<GameObject> s_PendingActivate = new List<GameObject>();
		private static List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
		private static bool s_Dirty;

		// Runs one frame of 1/60 s: scene loads asked for, Start of new scripts, FixedUpdate and physics, Update, coroutines, Invoke, animation events, LateUpdate, end-of-frame coroutines and destroys.
		public static void RunFrame()
		{
			SceneManager.ProcessPending();
			Time.BeginFrame();
			RunStarts();
			while (Time.NextFixedStep())
			{
				RunStarts();
				CallAll(ScriptMethods.FixedUpdate);
				Physics2D.Step(Time.fixedDeltaTime);
				Coroutines.Resume(Coroutines.Phase.Fixed);
				Time.EndFixedStep();
			}
			RunStarts();
			SendMouseDown();
			CallAll(ScriptMethods.Update);
			Coroutines.Resume(Coroutines.Phase.Update);
			Invokes.Run();
			Animator.Advance(Time.deltaTime);
			RunStarts();
			CallAll(ScriptMethods.LateUpdate);
			Coroutines.Resume(Coroutines.Phase.EndOfFrame);
			// Destroys wait here until after the end-of-frame coroutines have run. In Unity they
			// are carried out before rendering, so WaitForEndOfFrame coroutines there already find
			// the objects gone.
			ProcessDestroys();
			Input.EndFrame();
			Compact();
		}

		// Unity's mouse events: pressing the left button sends OnMouseDown to the objects of the nearest colliders under the pointer, as the camera tagged MainCamera sees it.
		private static void SendMouseDown()
		{
			// Unlike Unity, which checks every enabled camera, sends each event to a single hit
			// object and also sends OnMouseUp, OnMouseEnter, OnMouseOver, OnMouseExit and
			// OnMouseDrag, this sends only OnMouseDown. It goes to every collider tied at the
			// nearest depth.
			GameObject cam = GameObject.FindWithTag("MainCamera");
			if (!Input.GetMouseButtonDown(0) || cam == null)
				return;
			Collider2D[] hits = Physics2D.OverlapPointAll(cam.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition));
			float nearest = float.PositiveInfinity;
			foreach (Collider2D c in hits)
				nearest = Mathf.Min(nearest, c.transform.position.z);
			foreach (Collider2D c in hits)
				if (c.transform.position.z == nearest)
					c.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		}

		// Makes a prefab: a GameObject that is an asset, not in any scene. It and its children never run scripts and are not found by Find; Instantiate makes live copies.
		public static GameObject NewPrefab(string name)
		{
			return new GameObject(name, true);
		}

		internal static void Suspend()
		{
			s_Suspend++;
		}

		internal static void Resume()
		{
			s_Suspend--;
			if (s_Suspend > 0)
				return;
			List<GameObject> pending = new List<GameObject>(s_PendingActivate);
			s_PendingActivate.Clear();
			foreach (GameObject go in pending)
				if (!go.m_Destroyed && go.activeInHierarchy)
					ActivateHierarchy(go);
		}

		internal static bool Loading { get { return s_Suspend > 0; } }

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null)
				return;
			s_Behaviours.Add(mb);
			if (!c.m_GameObject.activeInHierarchy)
				return;
			if (s_Suspend > 0)
			{
				s_PendingActivate.Add(c.m_GameObject);
				return;
			}
			Awaken(mb);
		}

		private static void Awaken(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				s_PendingStart.Add(mb);
				Messages.Lifecycle(mb, ScriptMethods.Awake);
			}
			if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
			{
				mb.m_OnEnableCalled = true;
				Messages.Lifecycle(mb, ScriptMethods.OnEnable);
			}
		}

		private static void CollectActive(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform c in go.m_Transform.m_Children)
				if (c.m_GameObject.m_ActiveSelf)
					CollectActive(c.m_GameObject, list);
		}

		private static void CollectAll(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform c in go.m_Transform.m_Children)
				CollectAll(c.m_GameObject, list);
		}

		internal static void ActivateHierarchy(GameObject go)
		{
			if (s_Suspend > 0)
			{
				s_PendingActivate.Add(go);
				return;
			}
			List<GameObject> list = new List<GameObject>();
			CollectActive(go, list);
			foreach (GameObject g in list)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || mb.m_Destroyed || !g.activeInHierarchy)
						continue;
					Awaken(mb);
				}
			}
		}

		internal static void DeactivateHierarchy(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			CollectActive(go, list);
			foreach (GameObject g in list)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null)
						continue;
					Coroutines.StopAll(mb);
					if (mb.m_OnEnableCalled)
					{
						mb.m_OnEnableCalled = false;
						Messages.Lifecycle(mb, ScriptMethods.OnDisable);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if ((object)mb == null || mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
				return;
			if (mb.m_Enabled)
			{
				if (s_Suspend > 0)
					s_PendingActivate.Add(mb.m_GameObject);
				else
					Awaken(mb);
			}
			else if (mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				Messages.Lifecycle(mb, ScriptMethods.OnDisable);
			}
		}

		internal static void ParentChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (!wasActive && now)
				ActivateHierarchy(go);
			else if (wasActive && !now)
				DeactivateHierarchy(go);
		}

		private static void RunStarts()
		{
			if (s_PendingStart.Count == 0)
				return;
			MonoBehaviour[] pending = s_PendingStart.ToArray();
			s_PendingStart.Clear();
			foreach (MonoBehaviour mb in pending)
			{
				if (mb.m_Started || mb.m_Destroyed)
					continue;
				if (!mb.m_Enabled || !mb.m_GameObject.activeInHierarchy)
				{
					s_PendingStart.Add(mb);
					continue;
				}
				mb.m_Started = true;
				object r = Messages.Lifecycle(mb, ScriptMethods.Start);
				IEnumerator routine = r as IEnumerator;
				if (routine != null)
					mb.StartCoroutine(routine);
			}
		}

		private static void CallAll(int method)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_Started || !mb.m_Enabled || mb.m_Destroyed || !ScriptMethods.Has(mb, method) || !mb.m_GameObject.activeInHierarchy)
					continue;
				Messages.Lifecycle(mb, method);
			}
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, t <= 0f ? float.NegativeInfinity : Time.time + t));
		}

		internal static void ProcessDestroys()
		{
			if (s_DestroyQueue.Count == 0)
				return;
			List<KeyValuePair<Object, float>> due = new List<KeyValuePair<Object, float>>();
			List<KeyValuePair<Object, float>> keep = new List<KeyValuePair<Object, float>>();
			foreach (KeyValuePair<Object, float> e in s_DestroyQueue)
			{
				if (e.Value <= Time.time)
					due.Add(e);
				else
					keep.Add(e);
			}
			s_DestroyQueue = keep;
			foreach (KeyValuePair<Object, float> e in due)
				DestroyNow(e.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
				return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				DestroyGameObject(go);
				return;
			}
			Component c = obj as Component;
			if ((object)c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not allowed.");
					return;
				}
				DestroyComponent(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		private static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				Coroutines.StopAll(mb);
				Invokes.Cancel(mb, null);
				if (mb.m_OnEnableCalled)
				{
					mb.m_OnEnableCalled = false;
					Messages.Lifecycle(mb, ScriptMethods.OnDisable);
				}
				if (mb.m_Awoken)
					Messages.Lifecycle(mb, ScriptMethods.OnDestroy);
			}
			c.m_GameObject.m_Components.Remove(c);
			c.m_Destroyed = true;
			s_Dirty = true;
		}

		private static void DestroyGameObject(GameObject go)
		{
			if (go.activeInHierarchy)
				DeactivateHierarchy(go);
			List<GameObject> list = new List<GameObject>();
			CollectAll(go, list);
			foreach (GameObject g in list)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null)
						continue;
					Coroutines.StopAll(mb);
					Invokes.Cancel(mb, null);
					if (mb.m_Awoken && !mb.m_Destroyed)
						Messages.Lifecycle(mb, ScriptMethods.OnDestroy);
				}
			}
			Transform p = go.m_Transform.m_Parent;
			if ((object)p != null)
				p.m_Children.Remove(go.m_Transform);
			foreach (GameObject g in list)
			{
				foreach (Component c in g.m_Components)
					c.m_Destroyed = true;
				g.m_Destroyed = true;
			}
			s_Dirty = true;
		}

		private static void Compact()
		{
			if (!s_Dirty)
				return;
			s_Dirty = false;
			s_GameObjects.RemoveAll(g => g.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
		}

		internal static IEnumerable<Object> FindLive(Type type)
		{
			bool wantGameObject = type.IsAssignableFrom(typeof(GameObject));
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy)
					continue;
				if (wantGameObject)
				{
					yield return go;
					continue;
				}
				foreach (Component c in go.m_Components.ToArray())
					if (type.IsInstanceOfType(c) && !c.m_Destroyed)
						yield return c;
			}
		}

		internal static GameObject FindGameObject(string name)
		{
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in s_GameObjects)
					if (!go.m_Destroyed && go.name == name && go.activeInHierarchy)
						return go;
				return null;
			}
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in s_GameObjects)
			{
				if (go.m_Destroyed || go.name != parts[parts.Length - 1] || !go.activeInHierarchy)
					continue;
				Transform t = go.m_Transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0; i--)
				{
					t = t.m_Parent;
					if ((object)t == null || t.name != parts[i])
					{
						ok = false;
						break;
					}
				}
				if (ok && (!rooted || (object)t.m_Parent == null))
					return go;
			}
			return null;
		}

		internal static int RootIndex(GameObject go)
		{
			int i = 0;
			foreach (GameObject g in s_GameObjects)
			{
				if ((object)g == (object)go)
					return i;
				if (!g.m_Destroyed && (object)g.m_Transform.m_Parent == null && g.m_SceneHandle == go.m_SceneHandle)
					i++;
			}
			return i;
		}

		internal static void UnloadScene()
		{
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (go.m_Destroyed || (object)go.m_Transform.m_Parent != null || go.m_IsPrefab || go.m_DontDestroyOnLoad)
					continue;
				DestroyGameObject(go);
			}
			Compact();
		}
	}
}
