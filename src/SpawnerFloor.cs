/*
 * Stamps a floor type onto every tile under this spawner's renderer, then builds the level object
 * that goes with it and destroys the spawner. spawn walks the tile centres inside the renderer
 * bounds and turns the floor name into a material and an offset. It sets hazard flags on the
 * shared tileInfo grid and writes to one of three floor tilemaps, chosen by floorLayer, which the
 * cases overwrite as they run. SetExtraFloorParams records owner, prison and material for
 * base-layer and clear floors. After the loop, one hole, water, conveyor belt or owner-property
 * collider is spawned for the whole rectangle, using tile lists gathered during the loop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x02000079 RID: 121
public class SpawnerFloor : Spawner
{
	// Token: 0x04000717 RID: 1815
	public int prison;

	// Token: 0x04000718 RID: 1816
	public int floorLayer;

	// Token: 0x04000719 RID: 1817
	public string direction;

	// Token: 0x06000572 RID: 1394 RVA: 0x0003ED77 File Offset: 0x0003CF77
	protected override void Awake()
	{
		base.Awake();
		this.spawnerType = "Floor";
	}

	// Token: 0x06000573 RID: 1395 RVA: 0x0003ED90 File Offset: 0x0003CF90
	public override void spawn(string floorName)
	{
		// With theme 2, flame pits become holes here, before the FlamePit case can destroy them
		// for not being theme 1.
		if (this.gc.levelTheme == 2 && floorName == "FlamePit")
		{
			floorName = "Hole";
		}
		// The renderer's world-space bounds give the rectangle to fill, so the spawner must carry
		// a Renderer.
		Renderer component = base.transform.gameObject.GetComponent<Renderer>();
		float min = component.bounds.min.x;
		float max = component.bounds.max.x;
		float min2 = component.bounds.min.y;
		float max2 = component.bounds.max.y;
		// Filled by GetTileAtPosition on each step with the tile indices of the current point.
		int num = 0;
		int num2 = 0;
		// list and list2 hold conveyor tiles and their images in matching order, paired by index
		// later; list3 holds water tile indices to link to the Water object after the loop.
		List<TileData> list = new List<TileData>();
		List<GameObject> list2 = new List<GameObject>();
		List<Vector2> list3 = new List<Vector2>();
		// Done before the loop so every tile and the post-loop branch treat the area as Ice.
		if (floorName == "Water" && this.gc.loadLevel.WaterToIce())
		{
			floorName = "Ice";
		}
		// Starting half a tile (0.32) in and stepping a full tile (0.64) lands on tile centres;
		// bounds from 0 to 1.28 give x = 0.32 and 0.96, two columns.
		for (float num3 = min + 0.32f; num3 < max; num3 += 0.64f)
		{
			for (float num4 = min2 + 0.32f; num4 < max2; num4 += 0.64f)
			{
				int floorMaterialOffset = 0;
				// Rounding to two decimals keeps float drift from building up over many steps,
				// e.g. 0.32 + 0.64 + 0.64 snaps to 1.6.
				num3 = Mathf.Round(num3 * 100f) / 100f;
				num4 = Mathf.Round(num4 * 100f) / 100f;
				this.tilemapFloors.GetTileAtPosition(new Vector2(num3, num4), out num, out num2);
				// Any index above 159 aborts the whole spawn: tiles written in earlier iterations
				// stay, the spawner is marked spawned and destroyed.
				if (num > 159 || num2 > 159)
				{
					Debug.LogError(this + " (Floor) out of bounds in " + base.transform.parent.GetComponent<Chunk>());
					this.spawned = true;
					UnityEngine.Object.Destroy(base.gameObject);
					return;
				}
				// Names matched by no case keep offset 0 and material None.
				floorMaterialType floorMaterial = floorMaterialType.None;
				// Each case picks an offset and a material; some also set tile flags, floorLayer
				// or the tile lists.
				switch (floorName)
				{
				case "":
					floorMaterialOffset = 0;
					floorMaterial = floorMaterialType.None;
					break;
				case "Normal":
					// Normal's offset depends on the theme: themes 3 and 5 share one, theme 4 has
					// its own, the rest use 110.
					if (this.gc.levelTheme == 3 || this.gc.levelTheme == 5)
					{
						floorMaterialOffset = 924;
					}
					else if (this.gc.levelTheme == 4)
					{
						floorMaterialOffset = 1184;
					}
					else
					{
						floorMaterialOffset = 110;
					}
					floorMaterial = floorMaterialType.Normal;
					break;
				case "MetalFloor":
					floorMaterialOffset = 86;
					floorMaterial = floorMaterialType.MetalFloor;
					break;
				case "GreyTile":
					floorMaterialOffset = 13;
					floorMaterial = floorMaterialType.GreyTile;
					break;
				case "PurpleRug":
					floorMaterialOffset = 556;
					floorMaterial = floorMaterialType.PurpleRug;
					break;
				case "BlueRug":
					floorMaterialOffset = 252;
					floorMaterial = floorMaterialType.BlueRug;
					break;
				case "DarkBlueRug":
					floorMaterialOffset = 272;
					floorMaterial = floorMaterialType.DarkBlueRug;
					break;
				case "GreenRug":
					floorMaterialOffset = 212;
					floorMaterial = floorMaterialType.GreenRug;
					break;
				case "RedRug":
					floorMaterialOffset = 232;
					floorMaterial = floorMaterialType.RedRug;
					break;
				case "BathroomTile":
					floorMaterialOffset = 46;
					floorMaterial = floorMaterialType.BathroomTile;
					break;
				case "Checkerboard":
					floorMaterialOffset = 66;
					floorMaterial = floorMaterialType.Checkerboard;
					break;
				case "Checkerboard2":
					floorMaterialOffset = 1356;
					floorMaterial = floorMaterialType.Checkerboard2;
					break;
				case "OfficeFloor":
					floorMaterialOffset = 456;
					floorMaterial = floorMaterialType.OfficeFloor;
					break;
				case "CasinoFloor":
					floorMaterialOffset = 152;
					floorMaterial = floorMaterialType.CasinoFloor;
					break;
				case "HideoutFloor":
					floorMaterialOffset = 172;
					if (this.gc.levelTheme == 1)
					{
						floorMaterialOffset = 476;
					}
					floorMaterial = floorMaterialType.HideoutFloor;
					break;
				case "BankFloor":
					if (this.gc.levelTheme == 5)
					{
						floorMaterialOffset = 1356;
					}
					else
					{
						floorMaterialOffset = 172;
					}
					floorMaterial = floorMaterialType.BankFloor;
					break;
				case "HospitalFloor":
					floorMaterialOffset = 436;
					floorMaterial = floorMaterialType.HospitalFloor;
					break;
				case "ArmoryFloor":
					floorMaterialOffset = 172;
					floorMaterial = floorMaterialType.ArmoryFloor;
					break;
				case "PoliceStationFloor":
					floorMaterialOffset = 172;
					floorMaterial = floorMaterialType.PoliceStationFloor;
					break;
				case "FactoryFloor":
					floorMaterialOffset = 476;
					floorMaterial = floorMaterialType.FactoryFloor;
					break;
				case "DrugDenFloor":
					floorMaterialOffset = 496;
					floorMaterial = floorMaterialType.DrugDenFloor;
					break;
				case "PrisonFloor":
					floorMaterialOffset = 536;
					floorMaterial = floorMaterialType.PrisonFloor;
					break;
				case "CaveFloor":
					floorMaterialOffset = 736;
					floorMaterial = floorMaterialType.CaveFloor;
					break;
				case "DirtFloor":
					floorMaterialOffset = 756;
					floorMaterial = floorMaterialType.DirtFloor;
					break;
				case "Bathhouse":
					floorMaterialOffset = 824;
					floorMaterial = floorMaterialType.Bathhouse;
					break;
				case "DanceFloor":
					floorMaterialOffset = 844;
					floorMaterial = floorMaterialType.DanceFloor;
					break;
				case "Gym":
					floorMaterialOffset = 864;
					floorMaterial = floorMaterialType.Gym;
					break;
				case "Mall":
					floorMaterialOffset = 884;
					floorMaterial = floorMaterialType.Mall;
					break;
				case "Posh":
					floorMaterialOffset = 904;
					floorMaterial = floorMaterialType.Posh;
					break;
				case "WoodClean":
					floorMaterialOffset = 924;
					floorMaterial = floorMaterialType.WoodClean;
					break;
				case "WoodSlats":
					floorMaterialOffset = 944;
					floorMaterial = floorMaterialType.WoodSlats;
					break;
				// Bridge sets no offset and only flags the tile; the branch after the switch skips
				// tilemap writes for it.
				case "Bridge":
					floorMaterial = floorMaterialType.Bridge;
					this.tileInfo.tileArray[num, num2].bridge = true;
					break;
				case "IceRink":
					floorMaterialOffset = 984;
					this.tileInfo.tileArray[num, num2].ice = true;
					floorMaterial = floorMaterialType.IceRink;
					break;
				case "Pool":
					floorMaterialOffset = 1024;
					this.tileInfo.tileArray[num, num2].water = true;
					this.floorLayer = 2;
					floorMaterial = floorMaterialType.Pool;
					list3.Add(new Vector2((float)num, (float)num2));
					break;
				// Without canalHoles a canal behaves like water on the base layer. With them, the
				// tile is marked a hole and written to the base tilemap, and the layer-0 branch
				// below then runs for it as well.
				case "Canal":
					if (!this.gc.canalHoles)
					{
						floorMaterialOffset = 1004;
						this.tileInfo.tileArray[num, num2].water = true;
						this.floorLayer = 0;
						floorMaterial = floorMaterialType.Canal;
						list3.Add(new Vector2((float)num, (float)num2));
					}
					else
					{
						floorMaterialOffset = 1144;
						TileData tileData = this.tileInfo.tileArray[num, num2];
						tileData.hole = true;
						this.tilemapFloors.SetTile(num, num2, 0, 1);
						tileData.floorMaterialOffset = floorMaterialOffset;
						tileData.floorMaterial = floorMaterialType.Hole;
						this.floorLayer = 0;
					}
					break;
				case "CityParkFloor":
					if (this.gc.levelTheme == 3)
					{
						floorMaterialOffset = 1416;
					}
					else if (this.gc.levelTheme == 5)
					{
						floorMaterialOffset = 1396;
					}
					else
					{
						floorMaterialOffset = 1044;
					}
					floorMaterial = floorMaterialType.CityParkFloor;
					break;
				case "CleanTiles":
					floorMaterialOffset = 1064;
					floorMaterial = floorMaterialType.CleanTiles;
					break;
				case "DirtyTiles":
					floorMaterialOffset = 1084;
					floorMaterial = floorMaterialType.DirtyTiles;
					break;
				case "DanceFloorRaised":
					floorMaterialOffset = 1124;
					floorMaterial = floorMaterialType.DanceFloorRaised;
					break;
				case "CleanTilesRaised":
					floorMaterialOffset = 1104;
					floorMaterial = floorMaterialType.CleanTilesRaised;
					break;
				case "SmallTiles":
					floorMaterialOffset = 1164;
					floorMaterial = floorMaterialType.SmallTiles;
					break;
				case "ElectronicPlates":
					floorMaterialOffset = 1184;
					floorMaterial = floorMaterialType.ElectronicPlates;
					break;
				case "SolidPlates":
					floorMaterialOffset = 1204;
					floorMaterial = floorMaterialType.SolidPlates;
					break;
				case "Facility":
					floorMaterialOffset = 1224;
					floorMaterial = floorMaterialType.Facility;
					break;
				case "MetalPlates":
					floorMaterialOffset = 1244;
					floorMaterial = floorMaterialType.MetalPlates;
					break;
				case "Muted":
					floorMaterialOffset = 1264;
					floorMaterial = floorMaterialType.Muted;
					break;
				// Holes are kept only for themes 1, 2, 4 and 5; otherwise the spawner is destroyed
				// mid-loop without being marked spawned.
				case "Hole":
					if (this.gc.levelTheme != 1 && this.gc.levelTheme != 2 && this.gc.levelTheme != 4 && this.gc.levelTheme != 5)
					{
						UnityEngine.Object.Destroy(base.gameObject);
						return;
					}
					floorMaterialOffset = 192;
					this.tileInfo.tileArray[num, num2].hole = true;
					this.floorLayer = 2;
					floorMaterial = floorMaterialType.Hole;
					break;
				// Only theme 1 keeps flame pits. The server adds a FlameGrate object at the tile's
				// position (index × 0.64). A layer of -1 matches no tilemap branch below, so only
				// the dangerous flag is written.
				case "FlamePit":
					if (this.gc.levelTheme != 1)
					{
						UnityEngine.Object.Destroy(base.gameObject);
						return;
					}
					if (this.gc.serverPlayer)
					{
						ObjectReal objectReal = this.gc.spawnerMain.spawnObjectReal(new Vector2((float)num * 0.64f, (float)num2 * 0.64f), null, "FlameGrate");
						objectReal.extraVar = 1;
					}
					this.floorLayer = -1;
					this.tileInfo.tileArray[num, num2].dangerousToWalk = true;
					floorMaterial = floorMaterialType.FlamePit;
					break;
				case "ConveyorBelt":
					// Belts are kept for themes 1 and 2, or for theme 3 and above when the parent
					// chunk's description is "Mall"; theme 0 never qualifies.
					if (this.gc.levelTheme != 1 && this.gc.levelTheme != 2 && (this.gc.levelTheme < 3 || base.transform.parent.GetComponent<Chunk>().description != "Mall"))
					{
						UnityEngine.Object.Destroy(base.gameObject);
						return;
					}
					floorMaterialOffset = 628;
					this.tileInfo.tileArray[num, num2].conveyorBelt = true;
					list.Add(this.tileInfo.tileArray[num, num2]);
					// One image per tile, appended in step with list so index j in both refers to
					// the same tile.
					list2.Add(UnityEngine.Object.Instantiate<GameObject>(this.gc.spawnerMain.conveyorBeltImagePrefab, new Vector2((float)num * 0.64f, (float)num2 * 0.64f), Quaternion.Euler(0f, 0f, 0f)));
					this.floorLayer = 2;
					floorMaterial = floorMaterialType.ConveyorBelt;
					break;
				case "Water":
					floorMaterialOffset = 688;
					this.tileInfo.tileArray[num, num2].water = true;
					this.tileInfo.tileArray[num, num2].organic = true;
					this.floorLayer = 2;
					floorMaterial = floorMaterialType.Water;
					list3.Add(new Vector2((float)num, (float)num2));
					break;
				case "Ice":
					floorMaterialOffset = 712;
					this.tileInfo.tileArray[num, num2].ice = true;
					this.tileInfo.tileArray[num, num2].organic = true;
					this.floorLayer = 2;
					floorMaterial = floorMaterialType.Ice;
					break;
				// ArenaFloor sets no material, so SetExtraFloorParams below records it as None.
				case "ArenaFloor":
					floorMaterialOffset = 712;
					this.tileInfo.tileArray[num, num2].arenaFloor = true;
					break;
				case "BrickIndoor":
					floorMaterialOffset = 1376;
					floorMaterial = floorMaterialType.BrickIndoor;
					break;
				case "ClearFloor":
					floorMaterial = floorMaterialType.ClearFloor;
					break;
				// Same material as ClearFloor, but the branch below does not give it the 88
				// ownership mark.
				case "ClearFloor2":
					floorMaterial = floorMaterialType.ClearFloor;
					break;
				}
				// ClearFloor and ArenaFloor write no tilemap. They take owner 88 unless ownedByID
				// is already 55, then only record tile data.
				if (floorName == "ClearFloor" || floorName == "ArenaFloor")
				{
					if (this.ownedByID != 55)
					{
						this.ownedByID = 88;
					}
					this.SetExtraFloorParams(num, num2, floorMaterial);
				}
				else if (floorName == "ClearFloor2")
				{
					this.SetExtraFloorParams(num, num2, floorMaterial);
				}
				else if (floorName != "Bridge")
				{
					// Layer 0 goes to the base tilemap with owner and material set through
					// SetExtraFloorParams. Layers 1 and 2 use their own offset and material fields
					// and fill prison only when it is still 0. Any other layer value writes no
					// tile.
					if (this.floorLayer == 0)
					{
						this.tilemapFloors.SetTile(num, num2, 0, 1);
						this.tileInfo.tileArray[num, num2].floorMaterialOffset = floorMaterialOffset;
						this.SetExtraFloorParams(num, num2, floorMaterial);
					}
					else if (this.floorLayer == 1)
					{
						this.tilemapFloors3.SetTile(num, num2, 0, 1);
						this.tileInfo.tileArray[num, num2].floorMaterialOffset3 = floorMaterialOffset;
						this.tileInfo.tileArray[num, num2].floorMaterial3 = floorMaterial;
						if (this.tileInfo.tileArray[num, num2].prison == 0)
						{
							this.tileInfo.tileArray[num, num2].prison = this.prison;
						}
					}
					else if (this.floorLayer == 2)
					{
						this.tilemapFloors4.SetTile(num, num2, 0, 1);
						this.tileInfo.tileArray[num, num2].floorMaterialOffset4 = floorMaterialOffset;
						this.tileInfo.tileArray[num, num2].floorMaterial4 = floorMaterial;
						if (this.tileInfo.tileArray[num, num2].prison == 0)
						{
							this.tileInfo.tileArray[num, num2].prison = this.prison;
						}
					}
				}
			}
		}
		// Everything after this point spawns one object sized from the spawner's transform, not
		// one per tile.
		this.spawned = true;
		if (floorName == "Hole" || (floorName == "Canal" && this.gc.canalHoles))
		{
			// The coroutine runs on spawnerMain rather than this spawner, which is destroyed at
			// the end of spawn and would stop its own coroutines.
			this.gc.spawnerMain.StartCoroutine(this.gc.spawnerMain.SpawnHoleLate(null, base.transform.position, base.transform.localScale, base.transform.rotation, true, false));
		}
		else if (floorName == "Water" || floorName == "Canal" || floorName == "Pool")
		{
			// The chunk may sit on the parent or the grandparent. If neither has one, chunk stays
			// null.
			Chunk chunk = base.transform.parent.GetComponent<Chunk>();
			if (chunk == null)
			{
				chunk = base.transform.parent.transform.parent.GetComponent<Chunk>();
			}
			Water water = this.gc.spawnerMain.SpawnWater(null, base.transform.position, base.transform.localScale, base.transform.rotation, true, chunk);
			// Every queued water tile gets a reference and the UID of the single Water object; Ice
			// tiles were never queued.
			for (int i = 0; i < list3.Count; i++)
			{
				this.tileInfo.tileArray[(int)list3[i].x, (int)list3[i].y].waterReal = water;
				this.tileInfo.tileArray[(int)list3[i].x, (int)list3[i].y].waterRealID = water.UID;
			}
		}
		else if (floorName == "ConveyorBelt")
		{
			Chunk chunk2 = base.transform.parent.GetComponent<Chunk>();
			if (chunk2 == null)
			{
				chunk2 = base.transform.parent.transform.parent.GetComponent<Chunk>();
			}
			// Any value other than N, S, E or W, including empty, falls to the default and becomes
			// "S".
			string text = "N";
			switch (this.direction)
			{
			case "N":
				text = "N";
				break;
			case "S":
				text = "S";
				break;
			case "E":
				text = "E";
				break;
			case "W":
				text = "W";
				break;
			default:
				text = "S";
				break;
			}
			// The direction follows chunk mirroring and rotation unless skipRotations is set.
			// Reverse X swaps E and W, reverse Y swaps N and S, and rotate 1 maps N→W, W→S, S→E,
			// E→N. For example, "E" in a chunk with reversed X and rotate 1 becomes W, then S.
			if (chunk2.chunkDirX == "Reverse" && !this.skipRotations)
			{
				switch (text)
				{
				case "N":
					text = "N";
					break;
				case "S":
					text = "S";
					break;
				case "E":
					text = "W";
					break;
				case "W":
					text = "E";
					break;
				}
			}
			if (chunk2.chunkDirY == "Reverse" && !this.skipRotations)
			{
				switch (text)
				{
				case "N":
					text = "S";
					break;
				case "S":
					text = "N";
					break;
				case "E":
					text = "E";
					break;
				case "W":
					text = "W";
					break;
				}
			}
			if (chunk2.chunkRotate == 1 && !this.skipRotations)
			{
				switch (text)
				{
				case "N":
					text = "W";
					break;
				case "S":
					text = "E";
					break;
				case "E":
					text = "N";
					break;
				case "W":
					text = "S";
					break;
				}
			}
			GameObject gameObject = this.gc.spawnerMain.SpawnConveyorBelt(null, base.transform.position, base.transform.localScale, base.transform.rotation, text, true, chunk2).gameObject;
			ConveyorBelt component2 = gameObject.GetComponent<ConveyorBelt>();
			// Each belt tile takes the final direction, and its image is moved under the belt
			// object and added to imageList, relying on list and list2 having the same length and
			// order.
			for (int j = 0; j < list.Count; j++)
			{
				list[j].direction = text;
				list2[j].transform.SetParent(gameObject.transform);
				component2.imageList.Add(list2[j]);
			}
		}
		else if (floorName != "Ice" && floorName != "Bridge" && floorName != "CityParkFloor")
		{
			// Same ownership defaulting as SetExtraFloorParams: take ownerID if nothing is set
			// yet, otherwise 1.
			if (this.ownerID != 0 && this.ownedByID == 0)
			{
				this.ownedByID = this.ownerID;
			}
			else if (this.ownedByID == 0)
			{
				this.ownedByID = 1;
			}
			if (this.ownedByID != 0)
			{
				Vector3 vector = new Vector3(base.transform.position.x, base.transform.position.y, -0.7f);
				GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(this.gc.spawnerMain.ownerPropertyColliderPrefab, vector, Quaternion.Euler(0f, 0f, 0f));
				BoxCollider2D component3 = gameObject2.GetComponent<BoxCollider2D>();
				// A positive quaternion z means the spawner is rotated, so width and height swap.
				// Scale (3, 2) gives 1.92 × 1.28 unrotated, or 1.28 × 1.92 when rotated.
				if (base.transform.rotation.z > 0f)
				{
					component3.size = new Vector2(base.transform.localScale.y * 0.64f, base.transform.localScale.x * 0.64f);
				}
				else
				{
					component3.size = new Vector2(base.transform.localScale.x * 0.64f, base.transform.localScale.y * 0.64f);
				}
				gameObject2.transform.SetParent(this.gc.floorPenaltiesNest.transform);
				this.gc.ownerPropertyList.Add(gameObject2);
			}
		}
		// The spawner is removed on every path that reaches the end, after its objects are built.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	// Token: 0x06000574 RID: 1396 RVA: 0x0003F5D0 File Offset: 0x0003D7D0
	public void SetExtraFloorParams(int xPosition, int yPosition, floorMaterialType floorType)
	{
		TileData tileData = this.tileInfo.tileArray[xPosition, yPosition];
		// A tile holding the 88 mark is released to any spawner not itself marked 88.
		if (tileData.owner == 88 && this.ownedByID != 88)
		{
			tileData.owner = 0;
		}
		// A spawner marked 88 never overrides a tile that has an owner. For a tile owned by 5, a
		// ClearFloor spawner returns here and changes neither owner, prison nor material.
		if (tileData.owner != 0 && this.ownedByID == 88)
		{
			return;
		}
		if (this.ownerID != 0 && this.ownedByID == 0)
		{
			this.ownedByID = this.ownerID;
		}
		else if (this.ownedByID == 0)
		{
			this.ownedByID = 1;
		}
		tileData.owner = this.ownedByID;
		// Only the first spawner to reach a tile sets its prison value.
		if (tileData.prison == 0)
		{
			tileData.prison = this.prison;
		}
		tileData.floorMaterial = floorType;
	}
}
