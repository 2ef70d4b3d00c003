/*
 * Keeps the wall layer of the tile grid in step with its tilemaps, wall collider objects, shadows
 * and liquid spills as walls, doors and windows are built, toggled or destroyed. World positions
 * become grid indices by adding half a tile (0.32) and dividing by the tile size (0.64). Wall
 * removal and door toggling re-run SetupWallTile on the affected cells and their eight neighbours,
 * which works out each tile's front or top shape and its collider size and offset. During the
 * initial wall setup, changed tiles are queued in endOfFrameSetupTiles. Two end-of-frame
 * coroutines, guarded by the endOfFrameBuild flags, then build the queued colliders and rebuild
 * the shadow and wall-top tilemaps once per batch. Destroying a wall also clears nearby doors,
 * windows and wall-attached objects, stops fires on it, spawns wreckage in three timed stages,
 * sends the event over the network, and can seed ooze edges that ExpandOoze later grows tile by
 * tile.
 */
using Pathfinding;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


    public partial class TileInfo : MonoBehaviour
    {
        /// <summary>
        /// Works out the wall tiles, shadows and collider shape for grid cell (x, y). It first
        /// refreshes tile art when asked. It then sorts the cell into the front branch or the top
        /// branch by its wall tile index. Last, it narrows the width and handles corner pieces.
        /// Neighbours' flags are read, such as the row above for checkWallBelow and the side cells
        /// in SetWallSizeX. Because of this, callers run it over a whole block of cells after any
        /// change. The justSetWallTop flag is consumed here: it is reset at the end, except when
        /// the justSettingUpWindow early return is taken.
        /// </summary>
        public void SetupWallTile(int x, int y, bool doChange)
        {
            origX = x;
            origY = y;

            TileData tileData = this.tileArray[x, y];

            // While an end-of-frame build is pending, each changed cell is queued once so that
            // BuildAtEndOfFrame creates or updates its collider. The Contains check keeps one
            // entry per tile even when overlapping neighbour refreshes touch the same cell several
            // times in a frame.
            if (doChange && this.endOfFrameBuild && !this.endOfFrameSetupTiles.Contains(tileData))
            {
                this.endOfFrameSetupTiles.Add(tileData);
            }

            // Tile art and shadows are regenerated when doChange is false, or when a
            // shadow-casting wall still exists here. A doChange call on a cell with no wall skips
            // straight to the shape logic below.
            if (!doChange || this.WallExist(x, y, tileExistType.Shadow))
            {
                //setup the walls, but only if there isn't a door or window here
                wallMaterialType doorWindowChecker = tileData.wallMaterial;

                // Door and window cells keep their current wall tiles. Only the near-door
                // adjustment and the shadows below are applied to them.
                if (doorWindowChecker != wallMaterialType.Door && doorWindowChecker != wallMaterialType.Window)
                {
                    this.tileLogic.SetupWalls(x, y);
                }

                if (tileData.isNearDoor > 0)
                {
                    // The isNearDoor value itself, not just a yes/no flag, is passed on, so its
                    // size matters to setupWallNearDoor.
                    this.tileLogic.setupWallNearDoor(x, y, tileData.isNearDoor);
                }

                //setup the shadows
                this.tileLogic.SetupShadows(x, y);

                //remove some shadows near doors/windows
                if (doorWindowChecker == wallMaterialType.Door || doorWindowChecker == wallMaterialType.Window)
                {
                    // The probe is a single point at the tile's world centre (index times 0.64).
                    // OverlapPointNonAlloc writes hits into the shared hitsAlloc buffer and
                    // returns how many it wrote. Only the first num6 entries are valid, since
                    // later slots may hold colliders from earlier probes.
                    int num6 = Physics2D.OverlapPointNonAlloc(new Vector2((float)x * 0.64f, (float)y * 0.64f), this.hitsAlloc);

                    for (int i = 0; i < num6; i++)
                    {
                        Collider2D collider2D = this.hitsAlloc[i];

                        if (collider2D.CompareTag("ObjectReal"))
                        {
                            // Objects facing W and objects facing E both set shadow tile 26 on
                            // this cell. Any other direction leaves the shadow that SetupShadows
                            // chose.
                            if (collider2D.GetComponent<ObjectReal>().direction == "W")
                            {
                                this.setShadow(x, y, 26);
                            }
                            else if (collider2D.GetComponent<ObjectReal>().direction == "E")
                            {
                                this.setShadow(x, y, 26);
                            }
                        }
                    }
                }
            }

            //translates wall sprite sequence #s into what editor-created material the object needs
            int offsetValue = tileData.wallMaterialOffset;

            //get the wall tile here
            int wallTile = this.tilemapWalls.GetTile(x, y, 0);

            //check to see if the tile above this is a wall
            bool checkWallBelow = false;
            // A cell whose upper neighbour has wallTileBeforeOffsetTop 29 is kept out of the top
            // branch below. The y != 159 guard stops the y + 1 read at the top row: y = 159 never
            // looks above and leaves checkWallBelow false.
            if (y != 159 && this.tileArray[x, y + 1].wallTileBeforeOffsetTop == 29)
            {
                checkWallBelow = true;
            }

            // This return skips the shape, sizing and corner logic. It also skips the reset of
            // justSetWallTop at the end, so that flag stays set for the next call.
            if (this.justSettingUpWindow)
            {
                return;
            }

            //wall front
            if ((wallTile <= 7 + offsetValue && wallTile >= offsetValue) || wallTile == 20 || wallTile == 21 || wallTile == 24 || wallTile == 25 || wallTile == 28)
            {
                //if this wall has top piece check if the top is setting up or deleted
                if (tileData.wallSide == wallSideType.Front)
                {
                    // This branch is reached when the wall tile lies in the eight indices from
                    // offsetValue to offsetValue + 7, or is one of 20, 21, 24, 25 or 28. For
                    // example, offset 36 accepts 36 through 43. A cell that is already a front
                    // only gets its sizing refreshed here when justSetWallTop is set.
                    if (this.justSetWallTop)
                    {
                        TileData tileData2 = tileArray[x, y];

                        // A wallSize.x of zero marks a tile whose collider shape has been cleared.
                        // BuildWallObject skips such tiles, so resizing is only done for tiles
                        // that still have a live shape.
                        if (this.WallExist(tileData2) && tileData2.wallSize.x != 0f)
                        {
                            //change the sizing for near window front wall
                            Vector2 wallSize = tileData2.wallSize;
                            Vector2 wallOffset = tileData2.wallOffset;
                            // A front wall with isNearWindowS above zero is made 0.4 wide and 0.48
                            // tall and raised by 0.32. Otherwise it keeps its current size and
                            // offset before SetWallNearFrontY adjusts the height.
                            if (tileData.isNearWindowS > 0)
                            {
                                wallSize = new Vector2(0.4f, 0.48f);
                                wallOffset = new Vector2(0f, 0.32f);
                            }
                            tileData2.wallSize = wallSize;
                            tileData2.wallOffset = wallOffset;
                            this.SetWallNearFrontY(x, y);
                        }
                    }
                }
                //if this wall had a front piece, get rid of it
                else
                {
                    // The cell is becoming a front wall. If it was a top before, the old top shape
                    // is zeroed first so that no stale top collider size carries over.
                    if (tileData.wallSide == wallSideType.Top)
                    {
                        TileData tileData2 = this.tileArray[x, y];

                        if (this.WallExist(tileData2) && tileData2.wallSize.x != 0f)
                        {
                            tileData2.wallSize = Vector2.zero;
                            tileData2.wallOffset = Vector2.zero;
                        }
                    }

                    Vector2 wallPositionFront2 = (Vector2)this.tilemapWalls.GetTilePosition(x, y);
                    Vector2 wallRealPositionFront2 = new Vector2(wallPositionFront2.x + 0.32f, wallPositionFront2.y + 0.32f);

                    GameObject prefabToInst2 = this.loadLevel.wallNormalFrontPrefab;

                    // The material picks the prefab variant, with or without light colliders. None
                    // and Normal share the normal prefab. Materials not listed keep the default
                    // assigned just above.
                    if (this.noLightColliders)
                    {
                        prefabToInst2 = this.loadLevel.wallNormalNoLightPrefab;

                        if (tileData.wallMaterial == wallMaterialType.None)
                        {
                            prefabToInst2 = this.loadLevel.wallNormalFrontNoLightPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Normal)
                        {
                            prefabToInst2 = this.loadLevel.wallNormalFrontNoLightPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Wood)
                        {
                            prefabToInst2 = this.loadLevel.wallWoodFrontNoLightPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Border)
                        {
                            prefabToInst2 = this.loadLevel.wallBorderFrontNoLightPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Steel)
                        {
                            prefabToInst2 = this.loadLevel.wallSteelFrontNoLightPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Glass)
                        {
                            prefabToInst2 = this.loadLevel.wallGlassFrontNoLightPrefab;
                        }
                    }
                    else
                    {
                        if (tileData.wallMaterial == wallMaterialType.None)
                        {
                            prefabToInst2 = this.loadLevel.wallNormalFrontPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Normal)
                        {
                            prefabToInst2 = this.loadLevel.wallNormalFrontPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Wood)
                        {
                            prefabToInst2 = this.loadLevel.wallWoodFrontPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Border)
                        {
                            prefabToInst2 = this.loadLevel.wallBorderFrontPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Steel)
                        {
                            prefabToInst2 = this.loadLevel.wallSteelFrontPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Glass)
                        {
                            prefabToInst2 = this.loadLevel.wallGlassFrontPrefab;
                        }
                    }

                    // Base front shape: 0.641 wide, just over the 0.64 tile, and 0.44 tall,
                    // shifted up by 0.1. posX and posY are stored so BuildWallObject and the fire
                    // checks can find the tile's grid cell from the TileData alone.
                    tileData.wallSize = new Vector2(0.641f, 0.44f);
                    tileData.wallOffset = new Vector2(0f, 0.1f);
                    tileData.posX = x;
                    tileData.posY = y;

                    // Recording Front means the next call for this cell takes the first branch
                    // above and only refreshes sizing, instead of rebuilding the shape.
                    tileData.wallSide = wallSideType.Front;

                    // Same near-window and height adjustment as the refresh path above, applied to
                    // the newly set front shape.
                    if (this.justSetWallTop)
                    {
                        TileData tileData2 = tileArray[x, y];

                        //change the sizing for near window front wall
                        Vector2 wallSize = tileData2.wallSize;
                        Vector2 wallOffset = tileData2.wallOffset;
                        if (tileData.isNearWindowS > 0)
                        {
                            wallSize = new Vector2(0.4f, 0.48f);
                            wallOffset = new Vector2(0f, 0.32f);
                        }
                        tileData2.wallSize = wallSize;
                        tileData2.wallOffset = wallOffset;
                        this.SetWallNearFrontY(x, y);
                    }
                }
            }
            //wall top need a row below this wall to have a wall (not checking other flags until here for performance)
            else if (checkWallBelow == false && this.tilemapWalls.GetTile(x, y, 0) != -1)
            {
                //if the wall is setting up and there is already a wall object in the world
                if (tileData.wallSide == wallSideType.Top)
                {
                    // The top branch needs no blocking tile above (checkWallBelow false) and a
                    // non-empty wall tile, where -1 means empty. A cell already marked Top only
                    // gets its sizing refreshed, and only when justSetWallTop is set.
                    if (this.justSetWallTop)
                    {
                        TileData tileData2 = this.tileArray[x, y];

                        int itemCount = Physics2D.OverlapPointNonAlloc(new Vector2((float)x * 0.64f, (float)y * 0.64f), this.hitsAlloc);

                        if (this.WallExist(tileData2) && tileData2.wallSize.x != 0f)
                        {
                            // The refreshed top shape becomes 0.641 by 0.72 with a 0.04 upward
                            // offset. SetWallNearFrontY2 then adjusts it using nearby front walls.
                            Vector2 wallSize = tileData2.wallSize;
                            Vector2 wallOffset = tileData2.wallOffset;
                            wallSize = new Vector2(0.641f, 0.72f);
                            wallOffset = new Vector2(0f, 0.04f);
                            tileData2.wallSize = wallSize;
                            tileData2.wallOffset = wallOffset;
                            this.SetWallNearFrontY2(x, y);

                            // Door light obstacles are set up here only while the level is still
                            // loading, or when a door is being placed for the first time.
                            if (!this.gc.loadComplete || this.settingDoorFirstTime)
                            {
                                this.DetermineDoorLightObstacle(x, y);
                            }
                        }
                    }
                }
                else
                {

                    //if this wall had a front piece, get rid of it
                    if (tileData.wallSide == wallSideType.Front)
                    {
                        // The cell is becoming a top wall. If it was a front before, the front
                        // shape is zeroed first.
                        TileData tileData2 = tileArray[x, y];

                        if (this.WallExist(tileData2) && tileData2.wallSize.x != 0f)
                        {
                            tileData2.wallSize = Vector2.zero;
                            tileData2.wallOffset = Vector2.zero;
                        }
                    }

                    GameObject prefabToInst2 = this.loadLevel.wallNormalPrefab;

                    if (this.noLightColliders)
                    {
                        prefabToInst2 = this.loadLevel.wallNormalNoLightPrefab;

                        if (tileData.wallMaterial == wallMaterialType.None)
                        {
                            prefabToInst2 = this.loadLevel.wallNormalNoLightPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Normal)
                        {
                            prefabToInst2 = this.loadLevel.wallNormalNoLightPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Wood)
                        {
                            prefabToInst2 = this.loadLevel.wallWoodNoLightPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Border)
                        {
                            prefabToInst2 = this.loadLevel.wallBorderNoLightPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Steel)
                        {
                            prefabToInst2 = this.loadLevel.wallSteelNoLightPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Glass)
                        {
                            prefabToInst2 = this.loadLevel.wallGlassNoLightPrefab;
                        }
                    }
                    else
                    {
                        if (tileData.wallMaterial == wallMaterialType.None)
                        {
                            prefabToInst2 = this.loadLevel.wallNormalPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Normal)
                        {
                            prefabToInst2 = this.loadLevel.wallNormalPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Wood)
                        {
                            prefabToInst2 = this.loadLevel.wallWoodPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Border)
                        {
                            prefabToInst2 = this.loadLevel.wallBorderPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Steel)
                        {
                            prefabToInst2 = this.loadLevel.wallSteelPrefab;
                        }
                        else if (tileData.wallMaterial == wallMaterialType.Glass)
                        {
                            prefabToInst2 = this.loadLevel.wallGlassPrefab;
                        }
                    }

                    Vector2 wallPositionFront2 = (Vector2)this.tilemapWalls.GetTilePosition(x, y);
                    Vector2 wallRealPositionFront2 = new Vector2(wallPositionFront2.x + 0.32f, wallPositionFront2.y + 0.32f);

                    // Base top shape: a full tile (0.641 by 0.64) with no offset. justSetWallTop
                    // then stretches it to 0.72 tall as in the refresh path above.
                    tileData.wallSize = new Vector2(0.641f, 0.64f);
                    tileData.wallOffset = Vector2.zero;
                    tileData.posX = x;
                    tileData.posY = y;
                    tileData.wallSide = wallSideType.Top;

                    if (this.justSetWallTop)
                    {
                        TileData tileData2 = tileArray[x, y];

                        Vector2 wallSize = tileData2.wallSize;
                        Vector2 wallOffset = tileData2.wallOffset;
                        wallSize = new Vector2(0.641f, 0.72f);
                        wallOffset = new Vector2(0f, 0.04f);
                        tileData2.wallSize = wallSize;
                        tileData2.wallOffset = wallOffset;
                        this.SetWallNearFrontY2(x, y);
                    }
                }
            }

            //check to see if we need to shorten this wall top
            TileData tileData3 = tileArray[x, y];
            // SetWallSizeX narrows or widens the width according to the tile index and the side
            // neighbours. It is applied only to tiles that still have a live, non-zero shape.
            if (this.WallExist(tileData3) && tileData3.wallSize.x != 0f)
            {
                 this.SetWallSizeX(x, y);
            }

            //need to shorten some wall tops next to others
            int wallTile2 = this.tileArray[x, y].wallTileBeforeOffset;
            //there is actually no wall here

            if (!this.WallExist(x, y))
            {
                // A cell with no wall is treated as index 0, so none of the corner cases below
                // fire for it.
                wallTile2 = 0;
            }
            //tl corner
            if (wallTile2 == 13)
            {
                // Each listed index passes its own value to setWallTopSameY. Indices not listed
                // get no corner adjustment.
                this.setWallTopSameY(x, y, 8);
            }
            //tr corner
            else if (wallTile2 == 14)
            {
                this.setWallTopSameY(x, y, 10);
            }
            //bl corner
            else if (wallTile2 == 15)
            {
                this.setWallTopSameY(x, y, 11);
            }
            //tl steel
            else if (wallTile2 == 22)
            {
                this.setWallTopSameY(x, y, 10);
            }
            //bl steel
            else if (wallTile2 == 23)
            {
                this.setWallTopSameY(x, y, 11);
            }
            //bl wood
            else if (wallTile2 == 26)
            {
                this.setWallTopSameY(x, y, 11);
            }
            //tl wood
            else if (wallTile2 == 27)
            {
                this.setWallTopSameY(x, y, 10);
            }
            // justSetWallTop lasts for one call only: whatever set it affects just this setup
            // pass.
            this.justSetWallTop = false;
        }

        /// <summary>
        /// Sets only the width and x offset of the cell's collider shape from its pre-offset wall
        /// tile index. The height and y offset are kept. Indices that match none of the lists leave
        /// the shape unchanged.
        /// </summary>
        public void SetWallSizeX(int x, int y)
        {
            int wallTile2 = this.tileArray[x, y].wallTileBeforeOffset;

            TileData tileData = this.tileArray[x, y];
            // The neighbour indices are clamped to 0..159. At x = 0 the left neighbour is the cell
            // itself, and at x = 159 so is the right one.
            TileData tileData2 = tileArray[Mathf.Clamp(x + 1, 0, 159), y];
            TileData tileData3 = tileArray[Mathf.Clamp(x - 1, 0, 159), y];

            // small is true when the right neighbour is a door or window. small2 is true when the
            // left neighbour is one.
            bool small = (tileData2.wallMaterial == wallMaterialType.Door || tileData2.wallMaterial == wallMaterialType.Window);
            bool small2 = (tileData3.wallMaterial == wallMaterialType.Door || tileData3.wallMaterial == wallMaterialType.Window);

            Vector2 wallSize = tileData.wallSize;
            Vector2 wallOffset = tileData.wallOffset;

            //check to see if this wall top should be longer (since sprite doesn't extend that far on the right)
            //next to window or door
            if (wallTile2 == 1 || (wallTile2 == 2 && small2) || (wallTile2 == 3 && small) ||
                (wallTile2 == 5 || wallTile2 == 24 || wallTile2 == 25 || wallTile2 == 28 || wallTile2 == 29 || wallTile2 == 30 || wallTile2 == 31 || wallTile2 == 32 || wallTile2 == 33 || wallTile2 == 34 || wallTile2 == 35))
            {
                // Full width with no x offset. For example, index 2 with a door on its left
                // becomes 0.641 wide. Index 2 without one falls through to the left branch at
                // 0.52.
                wallSize = new Vector2(0.641f, wallSize.y);
                wallOffset = new Vector2(0f, wallOffset.y);

                tileData.wallSize = wallSize;
                tileData.wallOffset = wallOffset;
            }
            //single wall tops, majority will need to be shortened
            else if (wallTile2 == 0 || wallTile2 == 4 || wallTile2 == 9 || wallTile2 == 10 || wallTile2 == 11 || wallTile2 == 13 || wallTile2 == 14 || wallTile2 == 15 || wallTile2 == 26 || wallTile2 == 27)
            {
                // Narrow pieces are 0.4 wide and centred on the tile.
                wallSize = new Vector2(0.4f, wallSize.y);
                wallOffset = new Vector2(0f, wallOffset.y);

                tileData.wallSize = wallSize;
                tileData.wallOffset = wallOffset;
            }
            //left
            else if (wallTile2 == 2 || wallTile2 == 6 || wallTile2 == 18 || wallTile2 == 21 || wallTile2 == 22)
            {
                // 0.52 wide shifted right by 0.06, so the right edge sits at 0.06 + 0.26 = 0.32,
                // the tile's half width. The shape is flush with the right side and leaves a gap
                // on the left.
                wallSize = new Vector2(0.52f, wallSize.y);
                wallOffset = new Vector2(0.06f, wallOffset.y);
                tileData.wallSize = wallSize;
                tileData.wallOffset = wallOffset;
            }
            //right
            else if (wallTile2 == 3 || wallTile2 == 7 || wallTile2 == 19 || wallTile2 == 20 || wallTile2 == 23)
            {
                // The mirror of the branch above: shifted left by 0.06, so the left edge reaches
                // -0.32 and the gap is on the right.
                wallSize = new Vector2(0.52f, wallSize.y);
                wallOffset = new Vector2(-0.06f, wallOffset.y);
                tileData.wallSize = wallSize;
                tileData.wallOffset = wallOffset;
            }
        }


        /// <summary>
        /// Runs only after load. It removes at most one door or window, and at most one
        /// wall-attached object, within 1.28 (two tiles) of the world point. Each scan is skipped
        /// unless the grid cell under the point carries the matching near-door or near-attachment
        /// flag.
        /// </summary>
        public void DestroyDoorsWindowsNearWalls(float x, float y, Agent lastHitByAgent)
        {
            // World to grid: adding half a tile rounds to the nearest cell. For example, x = 1.0
            // gives 1.32 / 0.64 ≈ 2.06, which is cell 2, and x = 0.9 gives 1.22 / 0.64 ≈ 1.91,
            // which is cell 1.
            int getX = (int)((x + 0.32f) / 0.64f);
            int getY = (int)((y + 0.32f) / 0.64f);

            //destroy any doors near this wall
            if (this.gc.loadComplete && this.tileArray[getX, getY].isNearDoorGeneral)
            {
                // The first Door or Window in list order that lies within range is handled, then
                // the loop stops.
                List<ObjectReal> realList = this.gc.objectRealList;
                for (int i = 0; i < realList.Count; i++)
                {
                    ObjectReal objectReal = realList[i];

                    if (objectReal.objectName == "Door")
                    {
                        if (Vector2.Distance(objectReal.curPosition, new Vector2(x, y)) < 1.28f)
                        {
                            // The hitting agent is only written when one is given, so a null call
                            // keeps any earlier credit on the object.
                            if (lastHitByAgent != null)
                            {
                                objectReal.lastHitByAgent = lastHitByAgent;
                            }

                            objectReal.DestroyMe();
                            break;
                        }
                    }
                    else if (objectReal.objectName == "Window")
                    {
                        if (Vector2.Distance(objectReal.curPosition, new Vector2(x, y)) < 1.28f)
                        {
                            Window window = (Window)objectReal;

                            // Shards are spawned only for a window that is still intact. A broken
                            // one is removed without new shards.
                            if (!window.broken)
                            {
                                window.SpawnShards(null);
                            }

                            if (lastHitByAgent != null)
                            {
                                objectReal.lastHitByAgent = lastHitByAgent;
                            }

                            window.SpecialWindowDestroy(null);
                            break;
                        }
                    }
                }
            }

            //destroy any attached things near this wall
            if (this.gc.loadComplete && this.tileArray[getX, getY].isNearAttachedObject)
            {
                List<ObjectReal> realList = this.gc.objectRealList;
                for (int i = 0; i < realList.Count; i++)
                {
                    ObjectReal objectReal = realList[i];

                    if (objectReal.attachedToWall)
                    {
                        if (objectReal.objectName == "Crusher")
                        {
                            Crusher crusher = (Crusher)objectReal;

                            // For a crusher the distance is measured from its originalPosition
                            // rather than its curPosition.
                            if (Vector2.Distance(crusher.originalPosition, new Vector2(x, y)) < 1.28f)
                            {
                                if (lastHitByAgent != null)
                                {
                                    objectReal.lastHitByAgent = lastHitByAgent;
                                }

                                objectReal.DestroyMe();
                                break;
                            }
                        }
                        else if (Vector2.Distance(objectReal.curPosition, new Vector2(x, y)) < 1.28f)
                        {
                            if (lastHitByAgent != null)
                            {
                                objectReal.lastHitByAgent = lastHitByAgent;
                            }

                            objectReal.DestroyMe();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Convenience overload with no object position, no burn, no noise and no network origin or
        /// body.
        /// </summary>
        public void DestroyWallTileAtPosition(float x, float y, bool checkPrisonWallDown, Agent lastHitByAgent)
        {
            DestroyWallTileAtPosition(x, y, Vector3.zero, checkPrisonWallDown, lastHitByAgent, false, false, false, null);
        }

        /// <summary>
        /// Same as the overload above, but passes the burntDown flag through to the wreckage.
        /// </summary>
        public void DestroyWallTileAtPosition(float x, float y, bool checkPrisonWallDown, Agent lastHitByAgent, bool burntDown)
        {
            DestroyWallTileAtPosition(x, y, Vector3.zero, checkPrisonWallDown, lastHitByAgent, burntDown, false, false, null);
        }

        /// <summary>
        /// Clears the wall at a world position. The work is done in this order: nearby doors and
        /// windows (server only), tile removal, the collider list, and arena triggers. Everything
        /// after the destroyedWall check runs once per tile: particles, pathfinding graph update,
        /// fires, wreckage, networking, ooze and the saved position. A repeated call still clears
        /// tiles and collider entries, but spawns nothing new.
        /// </summary>
        public void DestroyWallTileAtPosition(float x, float y, Vector3 objectPos, bool checkPrisonWallDown, Agent lastHitByAgent, bool burntDown, bool makeNoise, bool cameFromOtherPlayer, Agent agentBody)
        {
            float yOffsetValue = 0f;
            // After load, the overlap probe is raised by 0.12 above the given point.
            if (this.gc.loadComplete)
            {
                yOffsetValue = 0.12f;
            }

            int getX = (int)((x + 0.32f) / 0.64f);
            int getY = (int)((y + 0.32f) / 0.64f);
            // The material offset is read before DestroyWallTile changes the cell, because the
            // wreckage type below is chosen from it.
            int tileOffsetType = this.tileArray[getX, getY].wallMaterialOffset;

            if (this.gc.serverPlayer)
            {
                this.DestroyDoorsWindowsNearWalls(x, y, lastHitByAgent);
            }

            //remove tiles
            DestroyWallTile(getX, getY, checkPrisonWallDown);

            // Finds the wall GameObject at the point. It is null when none overlaps, which then
            // skips deactivation and the object-based wreckage.
            GameObject wallsOverlapping = this.IsOverlapping(new Vector2(x, y + yOffsetValue), "Wall");

            //remove from colliders list
            foreach (ColliderInfo colInfo in this.gc.collidersList)
            {
                // Only the first matching entry is removed. The break also leaves the foreach
                // before the modified list could be enumerated again.
                if (colInfo.go == wallsOverlapping)
                {
                    this.gc.collidersList.Remove(colInfo);
                    break;
                }
            }

            TileData tileData = this.tileArray[getX, getY];

            //this wall is apart of an arena
            if (tileData.arenaFloor && this.gc.loadComplete)
            {
                // When an arena-floor wall breaks after load, every EventTriggerFloor from the
                // same chunk is disabled and marked wallsBroken.
                for (int i = 0; i < this.gc.objectRealList.Count; i++)
                {
                    ObjectReal tempReal = this.gc.objectRealList[i];

                    if (tempReal.startingChunk == tileData.chunkID && tempReal.objectName == "EventTriggerFloor")
                    {
                        EventTriggerFloor evenTriggerFloor = (EventTriggerFloor)tempReal;

                        evenTriggerFloor.MakeNonFunctional(null);
                        evenTriggerFloor.wallsBroken = true;
                    }
                }
            }

            // Guard so that particles, wreckage, fire stopping and network messages happen only
            // the first time this tile is destroyed.
            if (tileData.destroyedWall)
            {
                return;
            }

            tileData.destroyedWall = true;

            if (this.gc.loadComplete)
            {
                this.gc.spawnerMain.SpawnParticleEffect("WallDestroyed", new Vector2(x, y), 0f);
            }

            if (wallsOverlapping != null)
            {
                if (this.gc.loadComplete)
                {
                    // The pathfinding graph update is applied only after load, and before the
                    // object is deactivated.
                    wallsOverlapping.GetComponent<GraphUpdateScene>().Apply();
                }

                wallsOverlapping.SetActive(false);
            }

            //stop any fires which are on the destroyed walls, but only the server should stop
            if (this.gc.serverPlayer)
            {
                for (int i = 0; i < this.gc.firesList.Count; i++)
                {
                    Fire fire = this.gc.firesList[i];

                    // A fire is stopped if it burns the wall object itself, or if it sits on the
                    // same grid cell as the wall. Fires already being destroyed are left alone.
                    if (fire.burningObject == wallsOverlapping || (fire.curTileData.posX == tileData.posX && fire.curTileData.posY == tileData.posY))
                    {
                        if (!fire.destroying)
                        {
                            fire.timeLeft = 0f;
                            fire.DestroyMe();
                        }
                    }
                }
            }

            //determine the type of wreckage object we need to spawn
            string wreckageType = string.Empty;

            // Groups of material offsets map to a wreckage type. An offset not in any group leaves
            // the type empty, and the sprite names built in WallWreckage then start with just the
            // level name.
            if (tileOffsetType == 0 || tileOffsetType == 116 || tileOffsetType == 148 || tileOffsetType == 156 || tileOffsetType == 164 || tileOffsetType == 292)
            {
                wreckageType = "WallBrick";
            }
            else if (tileOffsetType == 36 || tileOffsetType == 130 || tileOffsetType == 172 || tileOffsetType == 180 || tileOffsetType == 188 || tileOffsetType == 276)
            {
                wreckageType = "WallWood";
            }
            else if (tileOffsetType == 108 || tileOffsetType == 138 || tileOffsetType == 196 || tileOffsetType == 204 || tileOffsetType == 212 || tileOffsetType == 284)
            {
                wreckageType = "WallSteel";
            }
            else if (tileOffsetType == 72 || tileOffsetType == 244 || tileOffsetType == 220 || tileOffsetType == 228 || tileOffsetType == 236 || tileOffsetType == 300)
            {
                wreckageType = "WallBorder";
            }
            else if (tileOffsetType == 252)
            {
                wreckageType = "WallCave";
            }
            else if (tileOffsetType == 268)
            {
                wreckageType = "WallGlass";
            }
            else if (tileOffsetType == 260)
            {
                wreckageType = "WallHedge";
            }

            //spawn wreckage
            bool alreadySpawnedWreckage = false;

            // When a wall object was found, its own transform position replaces objectPos. This
            // spawns the wreckage where the collider actually was and sends that position to other
            // players.
            if (this.gc.loadComplete && wallsOverlapping != null)
            {
                //set position
                objectPos = wallsOverlapping.transform.position;
                base.StartCoroutine(this.WallWreckage(objectPos, wreckageType, burntDown));
                alreadySpawnedWreckage = true;

                //share this over the network
                if (this.gc.multiplayerMode)
                {
                    if (this.gc.serverPlayer)
                    {
                        this.gc.playerAgent.objectMult.DestroyWall(new Vector2(x, y), objectPos, burntDown, makeNoise, agentBody);
                    }
                    else
                    {
                        this.gc.playerAgent.objectMult.DestroyWall(new Vector2(x, y), objectPos, burntDown, makeNoise, agentBody);
                    }
                }
            }
            else if (this.gc.loadComplete && wallsOverlapping == null && this.gc.multiplayerMode)
            {
                //share this over the network
                if (this.gc.serverPlayer)
                {
                    // No wall object was found, but the destruction is still shared, with
                    // Vector3.zero as the position. A receiver can read this as "no wreckage
                    // position".
                    this.gc.playerAgent.objectMult.DestroyWall(new Vector2(x, y), Vector3.zero, burntDown, makeNoise, agentBody);
                }
                else
                {
                    this.gc.playerAgent.objectMult.DestroyWall(new Vector2(x, y), Vector3.zero, burntDown, makeNoise, agentBody);
                }
            }

            if (this.gc.loadComplete)
            {
                // The destruction sounds are played here only for events that came from another
                // player, asked for noise, and carry a body to play on.
                if (this.gc.multiplayerMode && makeNoise && cameFromOtherPlayer && agentBody != null)
                {
                    this.gc.audioHandler.Play(agentBody, "WallDestroy");

                    if (wreckageType == "WallGlass")
                    {
                        this.gc.audioHandler.Play(agentBody, "WallDestroyGlass");
                    }
                }

                //handle the start of any ooze
                if (this.gc.serverPlayer && this.gc.levelFeeling == "Ooze")
                {
                    // Checks each of the four neighbours one tile (0.64) away. Each ooze-spilled
                    // neighbour gets a new edge with a lifetime from Random.Range(8, 15). The
                    // integer overload excludes the maximum, so the lifetime is 8 to 14 ExpandOoze
                    // steps.
                    if (this.GetTileData(new Vector3((x + 0.64f), y, 0f)).spillOoze)
                    {
                        OozeEdge oozeEdge = new OozeEdge();
                        oozeEdge.oozeEdgePosition = new Vector2(x + 0.64f, y);
                        oozeEdge.oozeEdgeTime = 0;
                        oozeEdge.oozeEdgeTimeLimit = UnityEngine.Random.Range(8, 15);
                        this.oozeEdges.Add(oozeEdge);
                    }

                    if (this.GetTileData(new Vector3((x - 0.64f), y, 0f)).spillOoze)
                    {
                        OozeEdge oozeEdge = new OozeEdge();
                        oozeEdge.oozeEdgePosition = new Vector2(x - 0.64f, y);
                        oozeEdge.oozeEdgeTime = 0;
                        oozeEdge.oozeEdgeTimeLimit = UnityEngine.Random.Range(8, 15);
                        this.oozeEdges.Add(oozeEdge);
                    }

                    if (this.GetTileData(new Vector3(x, (y + 0.64f), 0f)).spillOoze)
                    {
                        OozeEdge oozeEdge = new OozeEdge();
                        oozeEdge.oozeEdgePosition = new Vector2(x, y + 0.64f);
                        oozeEdge.oozeEdgeTime = 0;
                        oozeEdge.oozeEdgeTimeLimit = UnityEngine.Random.Range(8, 15);
                        this.oozeEdges.Add(oozeEdge);
                    }

                    if (this.GetTileData(new Vector3(x, (y - 0.64f),0f)).spillOoze)
                    {
                        OozeEdge oozeEdge = new OozeEdge();
                        oozeEdge.oozeEdgePosition = new Vector2(x, y - 0.64f);
                        oozeEdge.oozeEdgeTime = 0;
                        oozeEdge.oozeEdgeTimeLimit = UnityEngine.Random.Range(8, 15);
                        this.oozeEdges.Add(oozeEdge);
                    }
                }
            }

            // Fallback wreckage for callers that pass a position, for example a network message,
            // when no wall object was found here. Vector3.zero means that no position was
            // supplied.
            if (objectPos != Vector3.zero && !alreadySpawnedWreckage)
            {
                base.StartCoroutine(this.WallWreckage(objectPos, wreckageType, burntDown));
            }

            //save position
            if (this.gc.serverPlayer && this.gc.loadComplete)
            {
                // Only the server records destroyed wall positions, and only after load, so walls
                // removed during level setup are not saved.
                this.destroyedWalls.Add(new Vector2(x, y));
            }
        }

        /// <summary>
        /// Spawns three wreckage items 0.1 seconds apart, with sprites named wall type + level name
        /// + "Wreckage1", "Wreckage2" and "Wreckage3". For example, "WallWood" on theme 1 gives
        /// "WallWoodIndustrialWreckage1". Each stage is skipped if loadCompleteEarly is false when
        /// its wait ends.
        /// </summary>
        public IEnumerator WallWreckage(Vector3 otherPos, string wallType, bool burntDown)
        {
            //wait to not count loading walls
            yield return new WaitForSeconds(0.1f);

            if (this.gc.loadCompleteEarly)
            {
                string levelType = string.Empty;

                // Cave, glass and hedge wreckage ignore the level theme. Themes outside 0 to 5
                // also get no level name.
                if (wallType == "WallCave" || wallType == "WallGlass" || wallType == "WallHedge")
                {
                    levelType = string.Empty;
                }
                else if (this.gc.levelTheme == 0)
                {
                    levelType = string.Empty;
                }
                else if (this.gc.levelTheme == 1)
                {
                    levelType = "Industrial";
                }
                else if (this.gc.levelTheme == 2)
                {
                    levelType = "Outdoor";
                }
                else if (this.gc.levelTheme == 3)
                {
                    levelType = "Downtown";
                }
                else if (this.gc.levelTheme == 4)
                {
                    levelType = "Uptown";
                }
                else if (this.gc.levelTheme == 5)
                {
                    levelType = "Mayor";
                }
                
                // The same InvItem is set up once, and its sprite is reloaded for each stage
                // before spawning.
                InvItem newInvItem = new InvItem();
                newInvItem.invItemName = "Wreckage";
                newInvItem.SetupDetails(false);
                newInvItem.LoadItemSprite(wallType + levelType + "Wreckage1");

                //spawn_wreckage
                Item itemReal = this.gc.spawnerMain.SpawnWreckage(otherPos, newInvItem, null, null, burntDown);
                itemReal.wallType = wallType;

                //wait again
                yield return new WaitForSeconds(0.1f);

                if (this.gc.loadCompleteEarly)
                {
                    newInvItem.LoadItemSprite(wallType + levelType + "Wreckage2");
                    itemReal = this.gc.spawnerMain.SpawnWreckage(otherPos, newInvItem, null, null, burntDown);
                    itemReal.wallType = wallType;

                    //wait again
                    yield return new WaitForSeconds(0.1f);

                    if (this.gc.loadCompleteEarly)
                    {
                        newInvItem.LoadItemSprite(wallType + levelType + "Wreckage3");
                        itemReal = this.gc.spawnerMain.SpawnWreckage(otherPos, newInvItem, null, null, burntDown);
                        itemReal.wallType = wallType;
                    }
                }
            }
            yield break;
        }

        /// <summary>
        /// Clears the wall tile and its wall top one row up, plus the nearby shadow cells, and
        /// marks the cell as no longer front or top. It then re-runs SetupWallTile on the eight
        /// neighbours so that their shapes and shadows follow the new gap. DirtyWalls is called
        /// last so the changed shadows show.
        /// </summary>
        public void DestroyWallTile(int x, int y, bool checkPrisonWallDown)
        {
            // -1 empties a tile. The wall top belonging to a wall at row y sits on row y + 1 of
            // the tops map.
            tilemapWalls.SetTile(x, y, 0, -1);
            tilemapWallTops.SetTile(x, y + 1, 0, -1);

            if (this.dynamicWallTops)
            {
                //tops
                tilemapWallTops.SetTile(x, y + 1, 1, -1);
                tilemapWallTops.SetTile(x, y + 1, 2, -1);
                tilemapWallTops.SetTile(x, y + 1, 3, -1);
                tilemapWallTops.SetTile(x, y + 1, 4, -1);
                tilemapWallTops.SetTile(x, y + 1, 5, -1);
                tilemapWallTops.SetTile(x, y + 1, 6, -1);
                tilemapWallTops.SetTile(x, y + 1, 7, -1);
                tilemapWallTops.SetTile(x, y + 1, 8, -1);
                tilemapWallTops.SetTile(x, y + 1, 9, -1);
            }

            //shadows
            tilemapShadows.SetTile(x + 1, y, 0, -1);
            // Shadows are cleared to the right, above and above-right of the removed wall.
            tilemapShadows.SetTile(x, y + 1, 0, -1);
            tilemapShadows.SetTile(x + 1, y + 1, 0, -1);

            // Resetting wallSide means any later setup of this cell derives front or top from
            // scratch, instead of treating it as an existing piece.
            tileArray[x, y].wallSide = wallSideType.None;

            //build shadows/wall tops at end of frame, but only once (if the map is being initially loaded in)
            if (gc.loadLevel.setupInitialWalls)
            {
                // During the initial setup phase, the cell is queued for the minimap. Each
                // end-of-frame coroutine is started only if its flag is not already set, so many
                // removals in one frame share one build.
                this.minimapUpdates.Add(new Vector2(x, y));

                if (!this.endOfFrameBuild)
                {
                    this.endOfFrameBuild = true;
                    base.StartCoroutine(this.BuildAtEndOfFrame(x, y));
                }

                if (!this.endOfFrameBuild2)
                {
                    this.endOfFrameBuild2 = true;
                    base.StartCoroutine(this.BuildAtEndOfFrame2(x, y));
                }
            }

            //update walls next to this one
            SetupWallTile(x + 1, y, true);
            // All eight neighbours are refreshed with doChange true, which also queues them for
            // the end-of-frame collider build while one is pending. The removed cell itself is not
            // set up again.
            SetupWallTile(x - 1, y, true);
            SetupWallTile(x, y + 1, true);
            SetupWallTile(x, y - 1, true);
            SetupWallTile(x + 1, y + 1, true);
            SetupWallTile(x + 1, y - 1, true);
            SetupWallTile(x - 1, y + 1, true);
            SetupWallTile(x - 1, y - 1, true);

            //make sure the wall below from a prison door is removed
            if (checkPrisonWallDown && this.gc.serverPlayer)
            {
                // Only the server runs the prison wall check, and only when the caller asks for
                // it.
                this.PrisonWallDownCheck(x, y);
            }

            //set dirty to see the new shadows
            DirtyWalls();
        }

        /// <summary>
        /// Creates the wall collider object for a tile if it has none, then keeps its collider
        /// offset in step with the tile's wallOffset. Tiles with no material, a zero width or
        /// destroyedWall set are skipped.
        /// </summary>
        public void BuildWallObject(TileData myTileData)
        {
            if (myTileData.wallMaterial != wallMaterialType.None && myTileData.wallSize.x != 0f && !myTileData.destroyedWall)
            {
                //colliders
                if (myTileData.wallCollider == null)
                {
                    Vector3 tilePosition = gc.tileInfo.tilemapWalls.GetTilePosition(myTileData.posX, myTileData.posY);

                    // Tile positions are corners, so adding half a tile (0.32) on each axis gives
                    // the centre.
                    Vector2 wallRealPositionFront2 = new Vector2(tilePosition.x + 0.32f, tilePosition.y + 0.32f);

                    bool frontSide = false;
                    if (myTileData.wallSide == wallSideType.Front)
                    {
                        frontSide = true;
                    }

                    // The pool picks the object by material and by whether the tile is a front
                    // wall. The object is recorded in both wallsList and collidersList, which
                    // DestroyWallTileAtPosition later searches.
                    GameObject prefabToInst2 = gc.poolsScene.SpawnWall(frontSide, myTileData.wallMaterial, wallRealPositionFront2, myTileData);

                    gc.wallsList.Add(prefabToInst2);
                    myTileData.wallCollider = prefabToInst2.GetComponent<BoxCollider2D>();

                    ColliderInfo colInfo = new ColliderInfo();
                    colInfo.go = prefabToInst2;
                    colInfo.pos = wallRealPositionFront2;
                    colInfo.collider = myTileData.wallCollider;
                    gc.collidersList.Add(colInfo);
                }

                // Runs on every call, so an offset changed later by SetupWallTile reaches an
                // existing collider. Size is not synced here.
                if (myTileData.wallOffset != myTileData.wallCollider.offset)
                {
                    myTileData.wallCollider.offset = myTileData.wallOffset;
                }
            }
        }

        /// <summary>
        /// Waits for the end of the frame, marks walls dirty, and then builds colliders for every
        /// queued tile. The queue is drained only while both end-of-frame flags are still set.
        /// After that it is replaced with a fresh list, and endOfFrameBuild is cleared so the next
        /// removal can start a new batch.
        /// </summary>
        private IEnumerator BuildAtEndOfFrame(int x, int y)
        {
            yield return new WaitForEndOfFrame();
            DirtyWalls();

            if (this.endOfFrameBuild)
            {
                if (this.endOfFrameBuild2)
                {
                    for (int i = 0; i < this.endOfFrameSetupTiles.Count; i++)
                    {
                        gc.tileInfo.BuildWallObject(this.endOfFrameSetupTiles[i]);
                    }

                    this.endOfFrameSetupTiles = new List<TileData>();
                    this.endOfFrameBuild = false;
                }
            }


            yield return 0;
        }

        /// <summary>
        /// At the end of the frame, rebuilds the shadow and wall-top tilemaps once for the whole
        /// batch of changes, but only while the initial wall setup is active and the flag is still
        /// set. Clearing the flag lets the next removal schedule another rebuild.
        /// </summary>
        private IEnumerator BuildAtEndOfFrame2(int x, int y)
        {
            yield return new WaitForEndOfFrame();

            //if this is the setup phase of the initial wall placement, don't turn this off
            if (gc.loadLevel.setupInitialWalls && this.endOfFrameBuild2)
            {
                //bitmasked shadows
                tilemapShadows.Build();
                tilemapWallTops.Build();

                // All inputs are reset right after the rebuild.
                gc.inputHandler.ResetInputsAll();

                this.endOfFrameBuild2 = false;
            }

            yield return 0;
        }

        /// <summary>
        /// Returns the wall material of the grid cell nearest the world point, using the same
        /// half-tile rounding as the other position methods.
        /// </summary>
        public wallMaterialType GetWallMaterial(float x, float y)
        {
            int getX = (int)((x + 0.32f) / 0.64f);
            int getY = (int)((y + 0.32f) / 0.64f);

            return this.tileArray[getX, getY].wallMaterial;
        }

        /// <summary>
        /// Converts the world position to the nearest grid cell and hands the cell to ToggleDoor.
        /// </summary>
        public void ToggleDoorAtPosition(float x, float y, bool destroyed, bool open)
        {
            int getX = (int)((x + 0.32f) / 0.64f);
            int getY = (int)((y + 0.32f) / 0.64f);

            ToggleDoor(getX, getY, destroyed, open);
        }

        /// <summary>
        /// Sets the door cell's material from its state, refreshes the cell and its eight
        /// neighbours, and then clears shadows that the refresh may have left beside the door. The
        /// shadow map is rebuilt once at the end.
        /// </summary>
        public void ToggleDoor(int x, int y, bool destroyed, bool open)
        {
            //list of walls to update
            //x-1, y+1
            //x-1, y=0
            //x-1, y-1
            //x, y+1
            //x, y-1
            //x+1, y+1
            //x+1, y
            //x+1, y-1

            TileData tileData = this.tileArray[x, y];

            // Closed and intact gives Door, destroyed gives None, and open but intact gives
            // DoorOpen. A destroyed door becomes None even if open is also true.
            if (!open && !destroyed)
            {
                tileData.wallMaterial = wallMaterialType.Door;
            }
            else if(destroyed)
            {
                tileData.wallMaterial = wallMaterialType.None;
            }
            else
            {
                tileData.wallMaterial = wallMaterialType.DoorOpen;
            }

            // A destroyed door also loses the shadows on its own cell and the cells to the right,
            // above and above-right.
            if (destroyed)
            {
                //remove shadows
                tilemapShadows.SetTile(x, y, 0, -1);
                tilemapShadows.SetTile(x + 1, y, 0, -1);
                tilemapShadows.SetTile(x, y + 1, 0, -1);
                tilemapShadows.SetTile(x + 1, y + 1, 0, -1);
            }

            // The door cell is set up first so its new material is in place before the neighbours
            // read it.
            SetupWallTile(x, y, true);

            SetupWallTile(x + 1, y, true);
            SetupWallTile(x - 1, y, true);
            SetupWallTile(x, y + 1, true);
            SetupWallTile(x, y - 1, true);
            SetupWallTile(x + 1, y + 1, true);
            SetupWallTile(x + 1, y - 1, true);
            SetupWallTile(x - 1, y + 1, true);
            SetupWallTile(x - 1, y - 1, true);

            //fix any shadows we probably messed up
            //top/bottom walls
            if (!this.WallExist(x, y + 1, tileExistType.Shadow) && !this.WallExist(x, y - 1, tileExistType.Shadow))
            {
                //check right
                if (!WallExist(x + 1, y, tileExistType.Shadow))
                {
                    // Runs when neither the cell above nor the cell below casts a shadow. A side
                    // with no shadow-casting wall has its shadow column cleared: the right side
                    // clears (x+1, y) and (x+1, y+1), the left side clears (x, y) and (x, y+1).
                    this.setShadow(x + 1, y, -1);
                    this.setShadow(x + 1, y + 1, -1);
                }

                //check left
                if (!WallExist(x - 1, y, tileExistType.Shadow))
                {
                    this.setShadow(x, y, -1);
                    this.setShadow(x, y + 1, -1);
                }
            }
            //left/right walls
            else if (!this.WallExist(x + 1, y, tileExistType.Shadow) && !this.WallExist(x - 1, y, tileExistType.Shadow))
            {
                //check top
                if (!WallExist(x, y + 1, tileExistType.Shadow))
                {
                    // Runs when neither side neighbour casts a shadow, and the check moves to the
                    // vertical neighbours. No wall above clears the cell, the cell above and the
                    // cell above-right. No wall below clears the cell and the cell to its right.
                    this.setShadow(x, y, -1);
                    this.setShadow(x, y + 1, -1);
                    this.setShadow(x + 1, y + 1, -1);
                }

                //check bottom
                if (!WallExist(x, y - 1, tileExistType.Shadow))
                {
                    this.setShadow(x + 1, y, -1);
                    this.setShadow(x, y, -1);
                }
            }

            DestroyDoorAloneShadows(x, y);

            //update the shadows
            tilemapShadows.Build();
        }

        //window
        public void SetupWindowAtPosition(float x, float y, bool destroyed)
        {
            // Converts the world position to a grid cell, sets up the window there, and then
            // refreshes the wall one row below the window.
            int getX = (int)((x + 0.32f) / 0.64f);
            int getY = (int)((y + 0.32f) / 0.64f);

            SetupWindow(getX, getY, destroyed);
            this.SetupWallTile(getX, getY - 1, true);
        }
            //liquids
        public bool SpillLiquid(Vector3 pos, string liquidType, bool largeSpill)
        {
            // Marks the tile under the position as spilled with oil or water and draws it on the
            // liquid map. It returns false, and changes nothing, on walls, holes, water, lakes, or
            // a tile that already holds the same liquid.
            TileData tileData = this.GetTileData(pos);
            if (this.WallExist(tileData) || tileData.hole || tileData.water || tileData.lake)
            {
                return false;
            }
            Vector2 tilePos = new Vector2(tileData.posX, tileData.posY);
            // Oil replaces spilled water on the tile, and the tile moves from waterTiles to
            // oilTiles. Oil is drawn with liquid tile 1.
            if (liquidType == "Oil")
            {
                if (tileData.spillOil)
                {
                    return false;
                }
                if (tileData.spillWater)
                {
                    tileData.spillWater = false;
                    this.waterTiles.Remove(tilePos);
                }
                tileData.spillOil = true;
                this.oilTiles.Add(tilePos);
                this.tilemapLiquid.SetTile(tileData.posX, tileData.posY, 0, 1);
            }
            else
            {
                // Any liquidType other than "Oil" is treated as water. It replaces spilled oil the
                // same way and is drawn with liquid tile 0.
                if (tileData.spillWater)
                {
                    return false;
                }
                if (tileData.spillOil)
                {
                    tileData.spillOil = false;
                    this.oilTiles.Remove(tilePos);
                }
                tileData.spillWater = true;
                this.waterTiles.Add(tilePos);
                this.tilemapLiquid.SetTile(tileData.posX, tileData.posY, 0, 0);
            }
            // Large spills skip the per-tile Build, so that a batch of spills rebuilds the liquid
            // map only once.
            if (!largeSpill)
            {
                this.tilemapLiquid.Build();
            }
            return true;
        }

        /// <summary>
        /// Spills over a square of (2r+1)² cells around the position, where r = 1 + extraRadius.
        /// For example, extraRadius 0 gives a 3×3 block of 9 cells, and extraRadius -1 gives the
        /// centre cell only. Tiles that refuse the spill are skipped without affecting the rest.
        /// </summary>
        public void SpillLiquidLarge(Vector3 pos, string liquidType, bool fromExplosion, int extraRadius, bool buildNow)
        {
            int radius = 1 + extraRadius;
            for (int i = -radius; i <= radius; i++)
            {
                for (int j = -radius; j <= radius; j++)
                {
                    this.SpillLiquid(new Vector3(pos.x + i * 0.64f, pos.y + j * 0.64f, 0f), liquidType, true);
                }
            }
            // The map is rebuilt only when buildNow is set. Otherwise a later Build must show the
            // new tiles.
            if (buildNow)
            {
                this.tilemapLiquid.Build();
            }
        }

        /// <summary>
        /// Spills the centre first with an immediate build. For expandAmount above zero it then
        /// fills a square of radius expandAmount: expandAmount 2 covers 5×5 cells. The centre's
        /// second spill returns false because the tile already has that liquid.
        /// </summary>
        public void ExpandLiquid(Vector3 pos, string liquidType, int expandAmount)
        {
            this.SpillLiquid(pos, liquidType, false);
            if (expandAmount > 0)
            {
                this.SpillLiquidLarge(pos, liquidType, false, expandAmount - 1, true);
            }
        }

        /// <summary>
        /// Adds ooze to one tile, but not on walls, holes or tiles that already have ooze. The
        /// liquid map is not rebuilt here. ExpandOoze rebuilds it after each step.
        /// </summary>
        public void SpillOoze(Vector2 pos)
        {
            TileData tileData = this.GetTileData(pos);
            if (this.WallExist(tileData) || tileData.hole || tileData.spillOoze)
            {
                return;
            }
            tileData.spillOoze = true;
            this.oozeTiles.Add(new Vector2(tileData.posX, tileData.posY));
            this.tilemapLiquid.SetTile(tileData.posX, tileData.posY, 0, 2);
        }

        /// <summary>
        /// One growth step: each ooze edge ages by one and tries one random orthogonal neighbour. A
        /// free neighbour gets ooze and a new edge. An edge is dropped once its age reaches its
        /// lifetime. If the chosen neighbour is blocked, nothing spreads from that edge this step.
        /// </summary>
        public void ExpandOoze()
        {
            List<OozeEdge> newEdges = new List<OozeEdge>();
            // Walking backwards lets RemoveAt(i) drop an edge without skipping the next one.
            for (int i = this.oozeEdges.Count - 1; i >= 0; i--)
            {
                OozeEdge oozeEdge = this.oozeEdges[i];
                oozeEdge.oozeEdgeTime++;
                Vector2 edgePos = oozeEdge.oozeEdgePosition;
                Vector2[] nextPositions = new Vector2[]
                {
                    new Vector2(edgePos.x + 0.64f, edgePos.y),
                    new Vector2(edgePos.x - 0.64f, edgePos.y),
                    new Vector2(edgePos.x, edgePos.y + 0.64f),
                    new Vector2(edgePos.x, edgePos.y - 0.64f)
                };
                Vector2 nextPos = nextPositions[UnityEngine.Random.Range(0, 4)];
                TileData nextTile = this.GetTileData(nextPos);
                if (!nextTile.spillOoze && !this.WallExist(nextTile) && !nextTile.hole)
                {
                    this.SpillOoze(nextPos);
                    OozeEdge newEdge = new OozeEdge();
                    newEdge.oozeEdgePosition = nextPos;
                    newEdge.oozeEdgeTime = 0;
                    // New edges start at age 0 with a lifetime of 8 to 14 steps, because the
                    // integer Random.Range excludes 15.
                    newEdge.oozeEdgeTimeLimit = UnityEngine.Random.Range(8, 15);
                    newEdges.Add(newEdge);
                }
                if (oozeEdge.oozeEdgeTime >= oozeEdge.oozeEdgeTimeLimit)
                {
                    this.oozeEdges.RemoveAt(i);
                }
            }
            // Edges created this step are added after the loop, so they are not advanced until the
            // next call.
            this.oozeEdges.AddRange(newEdges);
            this.tilemapLiquid.Build();
        }

        /// <summary>
        /// Sets an oil tile alight once. The groundFire flag stops later spreads from spawning a
        /// second fire on the same tile. It returns whether a fire was spawned.
        /// </summary>
        public bool FireSpreadOil(TileData tileData, PlayfieldObject sourceObject)
        {
            if (tileData.spillOil && !tileData.groundFire)
            {
                tileData.groundFire = true;
                // The fire is placed at the tile's grid position times the 0.64 tile size.
                this.gc.spawnerMain.SpawnFire(sourceObject, new Vector3((float)tileData.posX * 0.64f, (float)tileData.posY * 0.64f, 0f), true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Marks the tile as a lake and as organic, frozen for "Ice" and water for any other
        /// colour, and draws it with liquid tile 0. Like SpillOoze, it does not rebuild the liquid
        /// map itself.
        /// </summary>
        public void CreateLakeTile(Vector2 pos, string lakeColor)
        {
            TileData tileData = this.GetTileData(pos);
            tileData.lake = true;
            tileData.organic = true;
            if (lakeColor == "Ice")
            {
                tileData.ice = true;
            }
            else
            {
                tileData.water = true;
            }
            this.lakeTiles.Add(new Vector2(tileData.posX, tileData.posY));
            this.tilemapLiquid.SetTile(tileData.posX, tileData.posY, 0, 0);
        }
    }
