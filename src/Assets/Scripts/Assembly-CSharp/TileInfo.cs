/*
 * Chooses tile indices for a level grid's floor, wall-top and shadow tilemaps and adjusts wall
 * sizes and door light obstacles from neighbouring tiles. SetupFloorTile looks at a cell's
 * neighbours through FloorExist to pick an edge or corner shape number. It passes that number to
 * setFloor, which adds the layer's material offset, sometimes adds a random variant from gc.rnd,
 * and records the shape number on the TileData. Conveyor belts work in two steps: the
 * StartConveyorBelts coroutine waits for gc.loadComplete and collects belt tiles into
 * conveyorBeltList, then each SetConveyorBelt call advances them one animation frame. Wall-border
 * and wall-over methods draw only when dynamicWallTops is set, each into its own layer of
 * tilemapWallTops, offset by the wall material of the tile below.
 */
using System.Collections;
using UnityEngine;

public partial class TileInfo : MonoBehaviour
{
	/// <summary>
	/// Writes the floor tile for layer 0, 3 or 4 into tilemapFloors, tilemapFloors3 or
	/// tilemapFloors4; any other layerNum writes nothing. The index is tileNum plus that layer's
	/// floorMaterialOffset, plus a parsed random variant for some shapes. For example, shape 1 on a
	/// plain floor with offset 40 gives 41 plus the variant.
	/// </summary>
	public void setFloor(int x, int y, int tileNum, int layerNum)
	{
		// On layer 0, hole and conveyor tiles add a "HoleTiles" variant only to shape 2. Water and
		// plain tiles add a "FloorTiles" variant only to shape 1. Ice that is not an IceRink gets
		// no variant.
		if (layerNum == 0)
		{
			TileData tileData = tileArray[x, y];
			if (tileData.hole)
			{
				if (tileNum == 2)
				{
					tilemapFloors.SetTile(x, y, 0, tileNum + tileData.floorMaterialOffset + int.Parse(gc.rnd.RandomSelect("HoleTiles", "RandomFloorsWalls")));
				}
				else
				{
					tilemapFloors.SetTile(x, y, 0, tileNum + tileData.floorMaterialOffset);
				}
			}
			else if (tileData.water)
			{
				if (tileNum == 1)
				{
					tilemapFloors.SetTile(x, y, 0, tileNum + tileArray[x, y].floorMaterialOffset + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
				}
				else
				{
					tilemapFloors.SetTile(x, y, 0, tileNum + tileData.floorMaterialOffset);
				}
			}
			else if (tileData.ice && tileData.floorMaterial != TileData.floorMaterialType.IceRink)
			{
				tilemapFloors.SetTile(x, y, 0, tileNum + tileData.floorMaterialOffset);
			}
			else if (tileData.conveyorBelt)
			{
				if (tileNum == 2)
				{
					tilemapFloors.SetTile(x, y, 0, tileNum + tileData.floorMaterialOffset + int.Parse(gc.rnd.RandomSelect("HoleTiles", "RandomFloorsWalls")));
				}
				else
				{
					tilemapFloors.SetTile(x, y, 0, tileNum + tileData.floorMaterialOffset);
				}
			}
			else if (tileNum == 1)
			{
				tilemapFloors.SetTile(x, y, 0, tileNum + tileData.floorMaterialOffset + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
			}
			else
			{
				tilemapFloors.SetTile(x, y, 0, tileNum + tileData.floorMaterialOffset);
			}
			// Keeps the shape number without the material offset.
			tileData.floorTileBeforeOffset = tileNum;
		}
		// Layer 3 differs from layer 0: water never gets a variant, and non-rink ice adds a
		// "FloorTiles" variant to shape 1.
		if (layerNum == 3)
		{
			TileData tileData2 = tileArray[x, y];
			if (tileData2.hole)
			{
				if (tileNum == 2)
				{
					tilemapFloors3.SetTile(x, y, 0, tileNum + tileData2.floorMaterialOffset3 + int.Parse(gc.rnd.RandomSelect("HoleTiles", "RandomFloorsWalls")));
				}
				else
				{
					tilemapFloors3.SetTile(x, y, 0, tileNum + tileData2.floorMaterialOffset3);
				}
			}
			else if (tileArray[x, y].water)
			{
				tilemapFloors3.SetTile(x, y, 0, tileNum + tileData2.floorMaterialOffset3);
			}
			else if (tileData2.ice && tileData2.floorMaterial3 != TileData.floorMaterialType.IceRink)
			{
				if (tileNum == 1)
				{
					tilemapFloors3.SetTile(x, y, 0, tileNum + tileArray[x, y].floorMaterialOffset3 + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
				}
				else
				{
					tilemapFloors3.SetTile(x, y, 0, tileNum + tileData2.floorMaterialOffset3);
				}
			}
			else if (tileArray[x, y].conveyorBelt)
			{
				if (tileNum == 2)
				{
					tilemapFloors3.SetTile(x, y, 0, tileNum + tileData2.floorMaterialOffset3 + int.Parse(gc.rnd.RandomSelect("HoleTiles", "RandomFloorsWalls")));
				}
				else
				{
					tilemapFloors3.SetTile(x, y, 0, tileNum + tileData2.floorMaterialOffset3);
				}
			}
			else if (tileNum == 1)
			{
				tilemapFloors3.SetTile(x, y, 0, tileNum + tileData2.floorMaterialOffset3 + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
			}
			else
			{
				tilemapFloors3.SetTile(x, y, 0, tileNum + tileData2.floorMaterialOffset3);
			}
			tileData2.floorTileBeforeOffset3 = tileNum;
		}
		// Layers 0 and 3 were handled above; only layer 4 continues from here.
		if (layerNum != 4)
		{
			return;
		}
		TileData tileData3 = tileArray[x, y];
		if (tileData3.hole)
		{
			if (tileNum == 2)
			{
				tilemapFloors4.SetTile(x, y, 0, tileNum + tileData3.floorMaterialOffset4 + int.Parse(gc.rnd.RandomSelect("HoleTiles", "RandomFloorsWalls")));
			}
			else
			{
				tilemapFloors4.SetTile(x, y, 0, tileNum + tileData3.floorMaterialOffset4);
			}
		}
		else if (tileData3.water)
		{
			// Pool water adds a "FloorTiles" variant to shape 1. Other water adds a "WaterTiles"
			// variant to shape 15 instead.
			if (tileData3.floorMaterial4 == TileData.floorMaterialType.Pool)
			{
				if (tileNum == 1)
				{
					tilemapFloors4.SetTile(x, y, 0, tileNum + tileArray[x, y].floorMaterialOffset4 + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
				}
				else
				{
					tilemapFloors4.SetTile(x, y, 0, tileNum + tileData3.floorMaterialOffset4);
				}
			}
			else if (tileNum == 15)
			{
				tilemapFloors4.SetTile(x, y, 0, tileNum + tileData3.floorMaterialOffset4 + int.Parse(gc.rnd.RandomSelect("WaterTiles", "RandomFloorsWalls")));
			}
			else
			{
				tilemapFloors4.SetTile(x, y, 0, tileNum + tileData3.floorMaterialOffset4);
			}
		}
		else if (tileData3.ice && tileData3.floorMaterial4 != TileData.floorMaterialType.IceRink)
		{
			// On layer 4, non-rink ice adds an "IceTiles" variant to shape 15 only.
			if (tileNum == 15)
			{
				tilemapFloors4.SetTile(x, y, 0, tileNum + tileData3.floorMaterialOffset4 + int.Parse(gc.rnd.RandomSelect("IceTiles", "RandomFloorsWalls")));
			}
			else
			{
				tilemapFloors4.SetTile(x, y, 0, tileNum + tileData3.floorMaterialOffset4);
			}
		}
		else if (tileData3.conveyorBelt)
		{
			if (tileNum == 2)
			{
				tilemapFloors4.SetTile(x, y, 0, tileNum + tileData3.floorMaterialOffset4 + int.Parse(gc.rnd.RandomSelect("HoleTiles", "RandomFloorsWalls")));
			}
			else
			{
				tilemapFloors4.SetTile(x, y, 0, tileNum + tileData3.floorMaterialOffset4);
			}
		}
		else if (tileNum == 1)
		{
			tilemapFloors4.SetTile(x, y, 0, tileNum + tileData3.floorMaterialOffset4 + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
		}
		else
		{
			tilemapFloors4.SetTile(x, y, 0, tileNum + tileData3.floorMaterialOffset4);
		}
		tileData3.floorTileBeforeOffset4 = tileNum;
	}

	/// <summary>
	/// A coroutine that yields one frame at a time until gc.loadComplete, so the grid is scanned
	/// only after loading finishes. tilesLength is levelSizeAxis*16-1; for example, levelSizeAxis
	/// 10 gives 159, so x and y run from 0 to 158.
	/// </summary>
	private IEnumerator StartConveyorBelts()
	{
		int tilesLength = loadLevel.levelSizeAxis * 16 - 1;
		while (!gc.loadComplete)
		{
			yield return null;
		}
		for (int i = 0; i < tilesLength; i++)
		{
			for (int j = 0; j < tilesLength; j++)
			{
				TileData td = tileArray[i, j];
				if (td.conveyorBelt)
				{
					// Stores the grid coordinates on each belt entry so SetConveyorBelt can
					// address its tile without scanning again.
					TileData tileData = td;
					tileData.posX = i;
					tileData.posY = j;
					conveyorBeltList.Add(tileData);
				}
			}
		}
	}

	/// <summary>
	/// Advances every collected belt one frame on tilemapFloors3, with conveyorBeltPosition cycling
	/// from 0 to 7. N counts up 608..615 and S counts down 615..608. E counts down 623..616 and W
	/// counts up 616..623. At position 3 this gives N 611, S 612, E 620, W 619. Any other direction
	/// string leaves its tile unchanged.
	/// </summary>
	public void SetConveyorBelt()
	{
		for (int i = 0; i < conveyorBeltList.Count; i++)
		{
			int posX = conveyorBeltList[i].posX;
			int posY = conveyorBeltList[i].posY;
			switch (conveyorBeltList[i].direction)
			{
			case "N":
				tilemapFloors3.SetTile(posX, posY, 0, 608 + conveyorBeltPosition);
				break;
			case "S":
				tilemapFloors3.SetTile(posX, posY, 0, 615 - conveyorBeltPosition);
				break;
			case "E":
				tilemapFloors3.SetTile(posX, posY, 0, 623 - conveyorBeltPosition);
				break;
			case "W":
				tilemapFloors3.SetTile(posX, posY, 0, 616 + conveyorBeltPosition);
				break;
			}
		}
		// All SetTile changes are applied with a single Build after the loop.
		tilemapFloors3.Build();
		conveyorBeltPosition++;
		// Wraps after frame 7, so the ninth call shows frame 0 again.
		if (conveyorBeltPosition >= 8)
		{
			conveyorBeltPosition = 0;
		}
	}

	public void setShadow(int x, int y, int tileNum)
	{
		tilemapShadows.SetTile(x, y, 0, tileNum);
	}

	/// <summary>
	/// Uses the wall material offset of the tile below (y-1), so y must be at least 1. The static
	/// top is drawn only when dynamicWallTops is false, but justSetWallTop and the shape number are
	/// recorded either way.
	/// </summary>
	public void setWallTop(int x, int y, int tileNum)
	{
		if (!dynamicWallTops)
		{
			tilemapWallTops.SetTile(x, y, 0, tileNum + tileArray[x, y - 1].wallMaterialOffsetTop);
		}
		justSetWallTop = true;
		tileArray[x, y].wallTileBeforeOffsetTop = tileNum;
	}

	/// <summary>
	/// Same as setWallTop but offsets by this tile's own material. It does not record
	/// wallTileBeforeOffsetTop.
	/// </summary>
	public void setWallTopSameY(int x, int y, int tileNum)
	{
		if (!dynamicWallTops)
		{
			tilemapWallTops.SetTile(x, y, 0, tileNum + tileArray[x, y].wallMaterialOffsetTop);
		}
		justSetWallTop = true;
	}

	/// <summary>
	/// Draws into layer 1 of tilemapWallTops and only in dynamic mode. None clears the cell with
	/// -1, and the shapes map to bases 0..6 plus the offset of the tile below. borderType values
	/// not listed leave the cell as it was.
	/// </summary>
	public void setWallBorderN(int x, int y, TileData.borderType myType)
	{
		if (!dynamicWallTops)
		{
			return;
		}
		int num = 1;
		switch (myType)
		{
		case TileData.borderType.None:
			tilemapWallTops.SetTile(x, y, num, -1);
			break;
		case TileData.borderType.All:
			tilemapWallTops.SetTile(x, y, num, tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.M:
			tilemapWallTops.SetTile(x, y, num, 1 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.ME:
			tilemapWallTops.SetTile(x, y, num, 2 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.MW:
			tilemapWallTops.SetTile(x, y, num, 3 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.E:
			tilemapWallTops.SetTile(x, y, num, 4 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.W:
			tilemapWallTops.SetTile(x, y, num, 5 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.EW:
			tilemapWallTops.SetTile(x, y, num, 6 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		}
	}

	/// <summary>
	/// Layer 2 of tilemapWallTops, with bases 7..13 in the same order as setWallBorderN.
	/// </summary>
	public void setWallBorderS(int x, int y, TileData.borderType myType)
	{
		if (!dynamicWallTops)
		{
			return;
		}
		int num = 2;
		switch (myType)
		{
		case TileData.borderType.None:
			tilemapWallTops.SetTile(x, y, num, -1);
			break;
		case TileData.borderType.All:
			tilemapWallTops.SetTile(x, y, num, 7 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.M:
			tilemapWallTops.SetTile(x, y, num, 8 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.ME:
			tilemapWallTops.SetTile(x, y, num, 9 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.MW:
			tilemapWallTops.SetTile(x, y, num, 10 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.E:
			tilemapWallTops.SetTile(x, y, num, 11 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.W:
			tilemapWallTops.SetTile(x, y, num, 12 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.EW:
			tilemapWallTops.SetTile(x, y, num, 13 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		}
	}

	/// <summary>
	/// Layer 3 of tilemapWallTops accepts only MAll, MN and MS (bases 14, 15, 16) or None.
	/// </summary>
	public void setWallBorderE(int x, int y, TileData.borderType myType)
	{
		if (!dynamicWallTops)
		{
			return;
		}
		int num = 3;
		switch (myType)
		{
		case TileData.borderType.None:
			tilemapWallTops.SetTile(x, y, num, -1);
			break;
		case TileData.borderType.MS:
			tilemapWallTops.SetTile(x, y, num, 16 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.MN:
			tilemapWallTops.SetTile(x, y, num, 15 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.MAll:
			tilemapWallTops.SetTile(x, y, num, 14 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		}
	}

	/// <summary>
	/// Layer 4 of tilemapWallTops mirrors setWallBorderE with bases 21, 22 and 23.
	/// </summary>
	public void setWallBorderW(int x, int y, TileData.borderType myType)
	{
		if (!dynamicWallTops)
		{
			return;
		}
		int num = 4;
		switch (myType)
		{
		case TileData.borderType.None:
			tilemapWallTops.SetTile(x, y, num, -1);
			break;
		case TileData.borderType.MS:
			tilemapWallTops.SetTile(x, y, num, 23 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.MN:
			tilemapWallTops.SetTile(x, y, num, 22 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.MAll:
			tilemapWallTops.SetTile(x, y, num, 21 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		}
	}

	/// <summary>
	/// Layer 5 of tilemapWallTops; only S (base 29) draws and None clears.
	/// </summary>
	public void setWallBorderSideE(int x, int y, TileData.borderType myType)
	{
		if (!dynamicWallTops)
		{
			return;
		}
		int num = 5;
		switch (myType)
		{
		case TileData.borderType.None:
			tilemapWallTops.SetTile(x, y, num, -1);
			break;
		case TileData.borderType.S:
			tilemapWallTops.SetTile(x, y, num, 29 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		}
	}

	/// <summary>
	/// Layer 6 of tilemapWallTops; only S (base 28) draws and None clears.
	/// </summary>
	public void setWallBorderSideW(int x, int y, TileData.borderType myType)
	{
		if (!dynamicWallTops)
		{
			return;
		}
		int num = 6;
		switch (myType)
		{
		case TileData.borderType.None:
			tilemapWallTops.SetTile(x, y, num, -1);
			break;
		case TileData.borderType.S:
			tilemapWallTops.SetTile(x, y, num, 28 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		}
	}

	/// <summary>
	/// Layer 7 of tilemapWallTops, with bases 35..38 for All, M, E and W.
	/// </summary>
	public void setWallOverN(int x, int y, TileData.borderType myType)
	{
		if (!dynamicWallTops)
		{
			return;
		}
		int num = 7;
		switch (myType)
		{
		case TileData.borderType.None:
			tilemapWallTops.SetTile(x, y, num, -1);
			break;
		case TileData.borderType.All:
			tilemapWallTops.SetTile(x, y, num, 35 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.M:
			tilemapWallTops.SetTile(x, y, num, 36 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.E:
			tilemapWallTops.SetTile(x, y, num, 37 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.W:
			tilemapWallTops.SetTile(x, y, num, 38 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		}
	}

	/// <summary>
	/// Layer 8 of tilemapWallTops, with bases 42..45 for All, M, E and W.
	/// </summary>
	public void setWallOverS(int x, int y, TileData.borderType myType)
	{
		if (!dynamicWallTops)
		{
			return;
		}
		int num = 8;
		switch (myType)
		{
		case TileData.borderType.None:
			tilemapWallTops.SetTile(x, y, num, -1);
			break;
		case TileData.borderType.All:
			tilemapWallTops.SetTile(x, y, num, 42 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.M:
			tilemapWallTops.SetTile(x, y, num, 43 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.E:
			tilemapWallTops.SetTile(x, y, num, 44 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		case TileData.borderType.W:
			tilemapWallTops.SetTile(x, y, num, 45 + tileArray[x, y - 1].wallMaterialOffsetTop);
			break;
		}
	}

	/// <summary>
	/// Picks a floor shape for one cell and hands it to setFloor. It reads x±1 and y±1, so the cell
	/// must not be on the grid's outer edge.
	/// </summary>
	public void SetupFloorTile(int x, int y, int layerNum)
	{
		// Organic tiles on layer 4 use a 4-bit neighbour mask instead: up is 1, left 2, down 4,
		// right 8. For example, organic neighbours above and to the right give 9, and the mask
		// always falls in 0..15.
		if (tileArray[x, y].organic && layerNum == 4)
		{
			int tileNum = 0;
			if (tileArray[x, y + 1].organic)
			{
				tileNum++;
			}
			if (tileArray[x - 1, y].organic)
			{
				tileNum += 2;
			}
			if (tileArray[x, y - 1].organic)
			{
				tileNum += 4;
			}
			if (tileArray[x + 1, y].organic)
			{
				tileNum += 8;
			}
			setFloor(x, y, tileNum, layerNum);
			return;
		}
		// The cell's coordinates are stored in fields before any FloorExist check runs.
		origX = x;
		origY = y;
		// All eight neighbours match, so the cell gets the full interior shape 1.
		if (FloorExist(x + 1, y + 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x + 1, y, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x + 1, y - 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x, y - 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x - 1, y - 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x - 1, y, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x - 1, y + 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x, y + 1, TileInfo.tileExistType.SameType, layerNum))
		{
			setFloor(x, y, 1, layerNum);
		}
		else if (!FloorExist(x + 1, y + 1, TileInfo.tileExistType.SameType, layerNum) && !FloorExist(x + 1, y, TileInfo.tileExistType.SameType, layerNum) && !FloorExist(x, y + 1, TileInfo.tileExistType.SameType, layerNum))
		{
			setFloor(x, y, 10, layerNum);
		}
		else if (!FloorExist(x - 1, y, TileInfo.tileExistType.SameType, layerNum) && !FloorExist(x - 1, y + 1, TileInfo.tileExistType.SameType, layerNum) && !FloorExist(x, y + 1, TileInfo.tileExistType.SameType, layerNum))
		{
			setFloor(x, y, 11, layerNum);
		}
		else if (!FloorExist(x + 1, y, TileInfo.tileExistType.SameType, layerNum) && !FloorExist(x + 1, y - 1, TileInfo.tileExistType.SameType, layerNum) && !FloorExist(x, y - 1, TileInfo.tileExistType.SameType, layerNum))
		{
			setFloor(x, y, 12, layerNum);
		}
		else if (!FloorExist(x, y - 1, TileInfo.tileExistType.SameType, layerNum) && !FloorExist(x - 1, y - 1, TileInfo.tileExistType.SameType, layerNum) && !FloorExist(x - 1, y, TileInfo.tileExistType.SameType, layerNum))
		{
			setFloor(x, y, 13, layerNum);
		}
		else if (!FloorExist(x + 1, y + 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x, y - 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x - 1, y, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x, y + 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x + 1, y, TileInfo.tileExistType.SameType, layerNum))
		{
			setFloor(x, y, 6, layerNum);
		}
		else if (!FloorExist(x - 1, y + 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x, y - 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x - 1, y, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x, y + 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x + 1, y, TileInfo.tileExistType.SameType, layerNum))
		{
			setFloor(x, y, 7, layerNum);
		}
		else if (!FloorExist(x + 1, y - 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x, y - 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x - 1, y, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x, y + 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x + 1, y, TileInfo.tileExistType.SameType, layerNum))
		{
			setFloor(x, y, 8, layerNum);
		}
		else if (!FloorExist(x - 1, y - 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x, y - 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x - 1, y, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x, y + 1, TileInfo.tileExistType.SameType, layerNum) && FloorExist(x + 1, y, TileInfo.tileExistType.SameType, layerNum))
		{
			setFloor(x, y, 9, layerNum);
		}
		else if (!FloorExist(x, y + 1, TileInfo.tileExistType.SameType, layerNum))
		{
			setFloor(x, y, 2, layerNum);
		}
		else if (!FloorExist(x, y - 1, TileInfo.tileExistType.SameType, layerNum))
		{
			setFloor(x, y, 3, layerNum);
		}
		else if (!FloorExist(x + 1, y, TileInfo.tileExistType.SameType, layerNum))
		{
			setFloor(x, y, 4, layerNum);
		}
		else if (!FloorExist(x - 1, y, TileInfo.tileExistType.SameType, layerNum))
		{
			setFloor(x, y, 5, layerNum);
		}
	}

	/// <summary>
	/// Treats the tile as a wall front when the wallTileBeforeOffsetTop of the tile above falls in
	/// 0..19, 36, 37, 40..43 or 45..61, each counted relative to this tile's wallMaterialOffset.
	/// With an offset of 100, 119 and 136 return true, while 120 and 144 return false.
	/// </summary>
	public bool isWallFront(int x, int y)
	{
		int num = tileArray[x, y].wallMaterialOffset;
		int wallTileBeforeOffsetTop = tileArray[x, y + 1].wallTileBeforeOffsetTop;
		if (wallTileBeforeOffsetTop >= num && wallTileBeforeOffsetTop <= 19 + num)
		{
			return true;
		}
		if (wallTileBeforeOffsetTop == 36 + num || wallTileBeforeOffsetTop == 37 + num || wallTileBeforeOffsetTop == 40 + num || wallTileBeforeOffsetTop == 41 + num || wallTileBeforeOffsetTop == 42 + num || wallTileBeforeOffsetTop == 43 + num || (wallTileBeforeOffsetTop >= 45 + num && wallTileBeforeOffsetTop <= 61 + num))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Resizes the wall on the tile below (y-1), and only if it has a wall of nonzero width. The
	/// clamps keep indices at 0 or above for small y.
	/// </summary>
	public void SetWallNearFrontY(int x, int y)
	{
		TileData tileData = tileArray[x, Mathf.Clamp(y - 1, 0, 999)];
		if (!WallExist(tileData) || !(tileData.wallSize.x != 0f))
		{
			return;
		}
		Vector2 vector = tileData.wallSize;
		Vector2 vector2 = tileData.wallOffset;
		TileData tileData2 = tileArray[x, Mathf.Clamp(y - 2, 0, 999)];
		bool flag = false;
		if (WallExist(tileData2) && tileData2.wallSize.x != 0f)
		{
			flag = true;
		}
		tileData2 = tileArray[x, Mathf.Clamp(y - 3, 0, 999)];
		bool flag2 = false;
		if (WallExist(tileData2) && tileData2.wallSize.x != 0f)
		{
			flag2 = true;
		}
		// Doors two or three tiles below are discounted only when y is above 3.
		if (y > 3)
		{
			if (tileArray[x, Mathf.Clamp(y - 2, 0, 999)].wallMaterial == TileData.wallMaterialType.Door)
			{
				flag = false;
			}
			if (tileArray[x, Mathf.Clamp(y - 3, 0, 999)].wallMaterial == TileData.wallMaterialType.Door)
			{
				flag2 = false;
			}
		}
		// Across the four branches, a wall two tiles below gives height 0.88 with offset 0.1;
		// otherwise the wall gets height 0.72 with offset 0.24. The wall's width and x offset are
		// kept.
		if (flag2 && flag)
		{
			vector = new Vector2(vector.x, 0.88f);
			vector2 = new Vector2(vector2.x, 0.1f);
		}
		else if (!flag2 && flag)
		{
			vector = new Vector2(vector.x, 0.88f);
			vector2 = new Vector2(vector2.x, 0.1f);
		}
		else if (flag2 && !flag)
		{
			vector = new Vector2(vector.x, 0.72f);
			vector2 = new Vector2(vector2.x, 0.24f);
		}
		else if (!flag2 && !flag)
		{
			vector = new Vector2(vector.x, 0.72f);
			vector2 = new Vector2(vector2.x, 0.24f);
		}
		tileData.wallSize = vector;
		tileData.wallOffset = vector2;
	}

	/// <summary>
	/// If the tile above (y+1, clamped to 160) has a nonzero-width wall whose height is exactly
	/// 0.48 or 0.32, this tile's wall gets height 0.8 and y offset 0.18. Otherwise this tile's
	/// existing values are written back unchanged.
	/// </summary>
	public void SetWallNearFrontY2(int x, int y)
	{
		TileData tileData = tileArray[x, Mathf.Clamp(y + 1, 0, 160)];
		TileData tileData2 = tileArray[x, y];
		if (WallExist(tileData) && tileData.wallSize.x != 0f)
		{
			Vector2 vector = tileData.wallSize;
			Vector2 vector2 = tileData.wallOffset;
			Vector2 wallSize = tileData2.wallSize;
			Vector2 wallOffset = tileData2.wallOffset;
			if (vector.y == 0.48f || vector.y == 0.32f)
			{
				wallSize = new Vector2(wallSize.x, 0.8f);
				wallOffset = new Vector2(wallOffset.x, 0.18f);
			}
			tileData2.wallSize = wallSize;
			tileData2.wallOffset = wallOffset;
		}
	}

	/// <summary>
	/// Each cell is handled once, keyed by the concatenated strings of x and y, unless
	/// settingDoorFirstTime is set; in that mode the key is neither checked nor recorded. Grid
	/// cells map to world points by multiplying by 0.64.
	/// </summary>
	public void DetermineDoorLightObstacle(int x, int y)
	{
		bool flag = false;
		bool flag2 = false;
		bool flag3 = false;
		if (doorLightObstacles.Contains(x.ToString() + y.ToString()) && !settingDoorFirstTime)
		{
			return;
		}
		if (!settingDoorFirstTime)
		{
			doorLightObstacles.Add(x.ToString() + y.ToString());
		}
		// A neighbour counts as a wall if a collider tagged "Wall" overlaps its point or its
		// TileData has a nonzero wallMaterial. Only as many hits as hitsAlloc holds are returned.
		int num = Physics2D.OverlapPointNonAlloc(new Vector2(x * 0.64f, (y + 1) * 0.64f), hitsAlloc);
		for (int i = 0; i < num; i++)
		{
			Collider2D collider2D = hitsAlloc[i];
			if (collider2D.CompareTag("Wall"))
			{
				flag = true;
			}
		}
		if (GetTileData(new Vector3(x * 0.64f, (y + 1) * 0.64f, 0f)).wallMaterial != 0)
		{
			flag = true;
		}
		num = Physics2D.OverlapPointNonAlloc(new Vector2((x + 1) * 0.64f, y * 0.64f), hitsAlloc);
		for (int j = 0; j < num; j++)
		{
			Collider2D collider2D2 = hitsAlloc[j];
			if (collider2D2.CompareTag("Wall"))
			{
				flag2 = true;
			}
		}
		if (GetTileData(new Vector2((x + 1) * 0.64f, y * 0.64f)).wallMaterial != 0)
		{
			flag2 = true;
		}
		num = Physics2D.OverlapPointNonAlloc(new Vector2((x - 1) * 0.64f, y * 0.64f), hitsAlloc);
		for (int k = 0; k < num; k++)
		{
			Collider2D collider2D3 = hitsAlloc[k];
			if (collider2D3.CompareTag("Wall"))
			{
				flag3 = true;
			}
		}
		if (GetTileData(new Vector2((x - 1) * 0.64f, y * 0.64f)).wallMaterial != 0)
		{
			flag3 = true;
		}
		// The swap below happens only when there is a wall above and no wall to the right or left.
		if (!flag || flag2 || flag3)
		{
			return;
		}
		// Every Wall collider on this cell gets its "LightObstacle" child switched to
		// LightObstacleNearDoor and moved to local y 0.4.
		num = Physics2D.OverlapPointNonAlloc(new Vector2(x * 0.64f, y * 0.64f), hitsAlloc);
		for (int l = 0; l < num; l++)
		{
			Collider2D collider2D4 = hitsAlloc[l];
			if (collider2D4.CompareTag("Wall"))
			{
				// A missing child or SpriteRenderer throws here; the exception is ignored, so the
				// remaining colliders are still processed.
				try
				{
					SpriteRenderer component = collider2D4.transform.Find("LightObstacle").GetComponent<SpriteRenderer>();
					component.sprite = LightObstacleNearDoor;
					component.transform.localPosition = new Vector3(component.transform.localPosition.x, 0.4f, component.transform.localPosition.z);
					// Deactivating and then reactivating the object runs its OnDisable and
					// OnEnable handlers.
					component.gameObject.SetActive(false);
					component.gameObject.SetActive(true);
				}
				catch
				{
				}
			}
		}
	}
}
