// Stand-in for 2D Toolkit's tk2dBaseSprite and tk2dSprite: a sprite keeps its collection, sprite id, colour, scale and sorting order; nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;

	public int spriteId;

	public Color color = Color.white;

	public Vector3 scale = Vector3.one;

	public int SortingOrder;

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return tk2dSpriteCollectionData.GetSpriteDefinition(spriteId); }
	}

	/// <summary>
	/// The name is looked up in the one shared table whatever Collection holds, where tk2d searches
	/// the sprite's own collection.
	/// </summary>
	public int GetSpriteIdByName(string name)
	{
		return tk2dSpriteCollectionData.GetSpriteIdByName(name);
	}

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	public void SetSprite(string spriteName)
	{
		SetSprite(GetSpriteIdByName(spriteName));
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		Collection = newCollection;
		SetSprite(spriteName);
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		Collection = newCollection;
		SetSprite(newSpriteId);
	}

	public Bounds GetBounds()
	{
		Bounds bounds = CurrentSprite != null ? CurrentSprite.bounds : new Bounds(Vector3.zero, Vector3.zero);
		return new Bounds(Vector3.Scale(bounds.center, scale), Vector3.Scale(bounds.size, scale));
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}
