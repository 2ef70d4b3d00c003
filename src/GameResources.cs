/*
 * Keeps sprite arrays, cursor textures and object prefabs in one component, with name-keyed sprite
 * dictionaries left empty here. RealAwake keeps the object across scene loads and builds the
 * prefab lookup from the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameResources : MonoBehaviour
{
	public Sprite[] gui;
	public Sprite[] gamepadButtons;
	public Sprite[] gamepadCursors;
	public Sprite[] minimapImages;
	public Sprite[] stateIndicators;
	public Texture2D[] mouseCursors;
	public Dictionary<string, Sprite> hairDic = new Dictionary<string, Sprite>();
	public Dictionary<string, Sprite> headDic = new Dictionary<string, Sprite>();
	public Dictionary<string, Sprite> eyesDic = new Dictionary<string, Sprite>();
	public Dictionary<string, Sprite> bodyDic = new Dictionary<string, Sprite>();
	public Dictionary<string, Sprite> bodyGDic = new Dictionary<string, Sprite>();
	public Dictionary<string, Sprite> facialHairDic = new Dictionary<string, Sprite>();
	public Dictionary<string, Sprite> headPiecesDic = new Dictionary<string, Sprite>();
	public Dictionary<string, Sprite> itemDic = new Dictionary<string, Sprite>();
	public Dictionary<string, Sprite> objectDic = new Dictionary<string, Sprite>();
	public List<GameObject> objectPrefabList = new List<GameObject>();
	public Dictionary<string, GameObject> objectPrefabDic = new Dictionary<string, GameObject>();

	/// <summary>
	/// Must be called explicitly; clearing first lets a repeat call rebuild the lookup without
	/// stale entries.
	/// </summary>
	public void RealAwake()
	{
		DontDestroyOnLoad(base.gameObject);
		objectPrefabDic.Clear();
		foreach (GameObject objectPrefab in objectPrefabList)
		{
			// Keyed by prefab name; a repeated name overwrites, so the later list entry wins.
			objectPrefabDic[objectPrefab.name] = objectPrefab;
		}
	}
}
