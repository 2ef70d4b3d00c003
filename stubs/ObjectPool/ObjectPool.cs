// Stand-in for the object pool script (ObjectPool, ObjectPoolExtensions): CreatePool keeps inactive copies of a prefab, Spawn reuses one or instantiates one, Recycle deactivates it and gives it back.
using System.Collections.Generic;
using UnityEngine;

public sealed class ObjectPool : MonoBehaviour
{
	private static ObjectPool _instance;

	private Dictionary<GameObject, List<GameObject>> pooledObjects = new Dictionary<GameObject, List<GameObject>>();

	private Dictionary<GameObject, GameObject> spawnedObjects = new Dictionary<GameObject, GameObject>();

	private List<GameObject> recycleLateObjects = new List<GameObject>();

	public static ObjectPool instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("ObjectPool").AddComponent<ObjectPool>();
			}
			return _instance;
		}
	}

	private void LateUpdate()
	{
		if (recycleLateObjects.Count > 0)
		{
			List<GameObject> objs = new List<GameObject>(recycleLateObjects);
			recycleLateObjects.Clear();
			foreach (GameObject obj in objs)
			{
				if (obj != null)
				{
					Recycle(obj);
				}
			}
		}
	}

	public static void CreatePool(GameObject prefab, int initialPoolSize)
	{
		if (prefab != null && !instance.pooledObjects.ContainsKey(prefab))
		{
			List<GameObject> list = new List<GameObject>();
			instance.pooledObjects.Add(prefab, list);
			bool active = prefab.activeSelf;
			prefab.SetActive(false);
			Transform parent = instance.transform;
			for (int i = 0; i < initialPoolSize; i++)
			{
				GameObject obj = Instantiate(prefab);
				obj.transform.parent = parent;
				list.Add(obj);
			}
			prefab.SetActive(active);
		}
	}

	public static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position, Quaternion rotation)
	{
		List<GameObject> list;
		GameObject obj = null;
		if (instance.pooledObjects.TryGetValue(prefab, out list))
		{
			while (obj == null && list.Count > 0)
			{
				obj = list[0];
				list.RemoveAt(0);
			}
			if (obj == null)
			{
				obj = Instantiate(prefab);
			}
			instance.spawnedObjects[obj] = prefab;
		}
		else
		{
			obj = Instantiate(prefab);
		}
		Transform tr = obj.transform;
		tr.parent = parent;
		tr.localPosition = position;
		tr.localRotation = rotation;
		obj.SetActive(true);
		return obj;
	}

	public static void Recycle(GameObject obj)
	{
		GameObject prefab;
		if (instance.spawnedObjects.TryGetValue(obj, out prefab))
		{
			instance.spawnedObjects.Remove(obj);
			instance.pooledObjects[prefab].Add(obj);
			obj.transform.parent = instance.transform;
			obj.SetActive(false);
		}
		else
		{
			Destroy(obj);
		}
	}

	public static void RecycleLate(GameObject obj)
	{
		instance.recycleLateObjects.Add(obj);
	}
}

public static class ObjectPoolExtensions
{
	public static void CreatePool(this GameObject prefab, int initialPoolSize)
	{
		ObjectPool.CreatePool(prefab, initialPoolSize);
	}

	public static void CreatePool<T>(this T prefab, int initialPoolSize) where T : Component
	{
		ObjectPool.CreatePool(prefab.gameObject, initialPoolSize);
	}

	public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
	{
		return ObjectPool.Spawn(prefab, null, position, rotation);
	}

	public static GameObject Spawn(this GameObject prefab, Vector3 position)
	{
		return ObjectPool.Spawn(prefab, null, position, prefab.transform.localRotation);
	}

	public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		return ObjectPool.Spawn(prefab.gameObject, null, position, rotation).GetComponent<T>();
	}

	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
	{
		return ObjectPool.Spawn(prefab.gameObject, null, position, prefab.transform.localRotation).GetComponent<T>();
	}

	public static void Recycle(this GameObject obj)
	{
		ObjectPool.Recycle(obj);
	}

	public static void Recycle<T>(this T obj) where T : Component
	{
		ObjectPool.Recycle(obj.gameObject);
	}
}
