// Stand-in for 2D Toolkit's tk2dTileMap: keeps the tiles set on each layer and answers what is at a cell and where a cell lies (tiles of 0.64, cell 0 centred on the map's position); a tile of layer 0 has its tile prefab's copy (its collider) while it is set and borders a cell without one (made at the end of the frame); nothing is drawn.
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

	private HashSet<long> changedCells = new HashSet<long>();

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
		if (tile < 0)
		{
			tiles.Remove(Key(x, y, layer));
		}
		else
		{
			tiles[Key(x, y, layer)] = tile;
		}
		if (layer == 0 && tilePrefab != null)
		{
			for (int i = x - 1; i <= x + 1; i++)
			{
				for (int j = y - 1; j <= y + 1; j++)
				{
					changedCells.Add(Key(i, j, 0));
				}
			}
		}
	}

	// The copies follow the tiles set this frame at its end, as tk2d builds the map's colliders anew after its tiles change.
	private void LateUpdate()
	{
		foreach (long cell in changedCells)
		{
			UpdateTileObject((int)((cell >> 20) & 0xFFFFF), (int)(cell & 0xFFFFF));
		}
		changedCells.Clear();
	}

	// As tk2d builds the colliders along the edges of the tiles, a tile has its copy where it borders a cell without a tile; one wholly
	// among others (inside a mass of wall) has none.
	private void UpdateTileObject(int x, int y)
	{
		bool edge = false;
		if (GetTile(x, y, 0) >= 0)
		{
			for (int i = x - 1; i <= x + 1; i++)
			{
				for (int j = y - 1; j <= y + 1; j++)
				{
					edge |= GetTile(i, j, 0) < 0;
				}
			}
		}
		GameObject tileObject;
		if (tileObjects.TryGetValue(Key(x, y, 0), out tileObject) != edge)
		{
			if (!edge)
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
