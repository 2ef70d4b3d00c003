// Stand-in for 2D Toolkit's tk2dSpriteCollectionData and tk2dSpriteDefinition: with blank placeholder art every sprite name exists, so all collections share one table of names and ids (id 0: the unnamed blank sprite).
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	private static List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition> { new tk2dSpriteDefinition { name = string.Empty } };

	private static Dictionary<string, int> spriteIds = new Dictionary<string, int> { { string.Empty, 0 } };

	public static int GetSpriteIdByName(string name)
	{
		int id;
		if (!spriteIds.TryGetValue(name, out id))
		{
			id = spriteDefinitions.Count;
			tk2dSpriteDefinition definition = new tk2dSpriteDefinition();
			definition.name = name;
			spriteDefinitions.Add(definition);
			spriteIds.Add(name, id);
		}
		return id;
	}

	public static tk2dSpriteDefinition GetSpriteDefinition(int id)
	{
		if (id < 0 || id >= spriteDefinitions.Count)
		{
			return null;
		}
		return spriteDefinitions[id];
	}
}

public class tk2dSpriteDefinition
{
	public string name;

	public Bounds bounds;
}
