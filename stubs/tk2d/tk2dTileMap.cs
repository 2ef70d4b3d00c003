// Stand-in for 2D Toolkit's tk2dTileMap: keeps the tiles set on each layer and answers what is at a cell and where a cell lies (tiles of 0.64, cell 0 centred on the map's position); a tile of layer 0 has its tile prefab's copy (its collider) while it is set; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class tk2dTileMap : MonoBehaviour
{
	public int width = 256;

	public int height = 256;

	public Vector3 tileSize = new Vector3(0.64f, 0.64f, 0f);

	public Vector3 tileOrigin = new Vector3(-0.32f, -0.32f, 0f);

	public GameObject tilePrefab;

	private Dictionary<long, int> tiles = new Dictionary<long, int>();

	private Dictionary<long, GameObject> tileObjects = new Dictionary<long, GameObject>();

	public int NumColumns
	{
		get { return width; }
	}

	public int NumRows
	{
		get { return height; }
	}

	private static long Key(int x, int y, int layer)
	{
		return ((long)layer << 40) | ((long)(x & 0xFFFFF) << 20) | (long)(y & 0xFFFFF);
	}

	public void SetTile(int x, int y, int layer, int tile)
	{
		GameObject tileObject;
		if (layer == 0 && tilePrefab != null && tileObjects.TryGetValue(Key(x, y, 0), out tileObject) != tile >= 0)
		{
			if (tile < 0)
			{
				tileObjects.Remove(Key(x, y, 0));
				tileObject.SetActive(false);
				Destroy(tileObject);
			}
			else
			{
				tileObject = Instantiate(tilePrefab, GetTilePosition(x, y) - tileOrigin, Quaternion.identity, transform);
				tileObject.name = "(" + x + "." + y + ") " + tilePrefab.name;
				tileObjects[Key(x, y, 0)] = tileObject;
			}
		}
		if (tile < 0)
		{
			tiles.Remove(Key(x, y, layer));
		}
		else
		{
			tiles[Key(x, y, layer)] = tile;
		}
	}

	public int GetTile(int x, int y, int layer)
	{
		int tile;
		if (tiles.TryGetValue(Key(x, y, layer), out tile))
		{
			return tile;
		}
		return -1;
	}

	public void ClearTile(int x, int y, int layer)
	{
		SetTile(x, y, layer, -1);
	}

	public void Build()
	{
	}

	public Vector3 GetTilePosition(int x, int y)
	{
		return transform.position + tileOrigin + new Vector3(x * tileSize.x, y * tileSize.y, 0f);
	}

	public bool GetTileAtPosition(Vector3 position, out int x, out int y)
	{
		Vector3 local = position - transform.position - tileOrigin;
		x = Mathf.FloorToInt(local.x / tileSize.x);
		y = Mathf.FloorToInt(local.y / tileSize.y);
		return x >= 0 && x < width && y >= 0 && y < height;
	}
}
