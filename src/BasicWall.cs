/*
 * Fills a rectangular area of the wall tilemap for a spawner, choosing tile indices by wall name
 * and level theme. On hole levels it turns border areas into holes. GetInfo caches the game
 * controller, helper components and tilemaps from the shared script object, and must run before
 * Spawn. Spawn walks every 0.64-unit cell under the spawner's rectangle, writes a tile index to
 * the tilemap and material fields into the matching TileData entry, then marks the spawner as
 * spawned. For Border spawners on hole levels it calls CreateHole to instantiate hole objects,
 * then trims their colliders away from edges whose chunkE, chunkW, chunkN or chunkS flag is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using UnityEngine.SceneManagement;

public class BasicWall : MonoBehaviour
{
    /// <summary>
    /// Set only by GetInfo; Spawn and CreateHole dereference it, so GetInfo has to run before
    /// either of them.
    /// </summary>
    GameController gc;
    /// <summary>
    /// These public references are overwritten by GetInfo with components fetched from the game
    /// controller's script object, replacing any values assigned in the inspector.
    /// </summary>
    public RandomSelection rnd;
    public GameObject chunkPrefab;
    public LoadLevel loadLevel;
    public TileInfo tileInfo;
    /// <summary>
    /// Tilemaps copied from TileInfo. Spawn writes wall tiles to tilemapWalls, hole tiles to
    /// tilemapFloors and the tile under kept border walls to tilemapFloors2. tilemapFloors3 and
    /// tilemapFloors4 are cached but not written by Spawn.
    /// </summary>
    public tk2dTileMap tilemapWalls;
    public tk2dTileMap tilemapFloors;
    public tk2dTileMap tilemapFloors2;
    public tk2dTileMap tilemapFloors3;
    public tk2dTileMap tilemapFloors4;

    /// <summary>
    /// Looks up the game controller singleton and pulls RandomSelection, LoadLevel and TileInfo
    /// from its script object. It then copies the five tilemap references from TileInfo so that
    /// Spawn can reach them directly.
    /// </summary>
    public void GetInfo()
    {
        gc = GameController.gameController;
        rnd = gc.scriptObject.GetComponent<RandomSelection>();
        loadLevel = gc.scriptObject.GetComponent<LoadLevel>();
        tileInfo = gc.scriptObject.GetComponent<TileInfo>();
        tilemapWalls = tileInfo.tilemapWalls;
        tilemapFloors = tileInfo.tilemapFloors;
        tilemapFloors2 = tileInfo.tilemapFloors2;
        tilemapFloors3 = tileInfo.tilemapFloors3;
        tilemapFloors4 = tileInfo.tilemapFloors4;
    }

    /// <summary>
    /// Places tiles over the rectangle centered on myPos, where myScale gives the size in tiles and
    /// one tile spans 0.64 world units. wallName picks the material, and a null or unrecognized
    /// name writes tile index 0. If any cell maps past index 159 on either axis, it sets
    /// spawner.spawned and returns early.
    /// </summary>
    public void Spawn(SpawnerBasic spawner, string wallName, Vector2 myPos, Vector2 myScale)
    {
        Chunk activeChunk = spawner.startingChunkReal;
        bool borderFront = true;
        // When extraVar is 1, a 50% roll skips the whole placement, and spawner.spawned is then
        // left unchanged.
        if (spawner.extraVar == 1 && gc.percentChance(50))
        {
            borderFront = false;
        }
        // All tile writes, the spawned flag and hole creation happen inside this block.
        if (borderFront)
        {
            // Each half-extent is half the scale in tiles times 0.64. For example, myPos.x 0 with
            // myScale.x 3 gives minX -0.96 and maxX 0.96.
            float minX = myPos.x - (myScale.x / 2 * 0.64f);
            float maxX = myPos.x + (myScale.x / 2 * 0.64f);
            float minY = myPos.y - (myScale.y / 2 * 0.64f);
            float maxY = myPos.y + (myScale.y / 2 * 0.64f);
            int wallx;
            int wally;
            // Column and row counters of the current cell, used to detect edge cells. The row
            // counter is reset after each column.
            int encaseIndexX = 0;
            int encaseIndexY = 0;
            float newX = maxX - minX;
            float newY = maxY - minY;
            // For example, a width of 1.92 divided by 0.64 gives numTilesX 3. Rounding absorbs
            // float error from the subtraction.
            int numTilesX = Mathf.RoundToInt(newX / 0.64f);
            int numTilesY = Mathf.RoundToInt(newY / 0.64f);
            bool wallNotCave = true;
            // Cell centers start half a tile in from the edge. With minX -0.96 the loop visits
            // -0.64, 0 and 0.64, and stops at 0.96 because iX < maxX fails there.
            for (float iX = minX + 0.32f; iX < maxX; iX += 0.64f)
            {
                // encaseIndexY advances together with iY in the iterator, so it counts rows within
                // the current column.
                for (float iY = minY + 0.32f; iY < maxY; encaseIndexY++, iY += 0.64f)
                {
                    bool dontSpawnHole = false;
                    // With startingChunk 0, an edge cell keeps its wall when the flag for that
                    // side or corner is set. For example, the top row is kept with chunkN set, and
                    // the top-right cell is kept with chunkNE set.
                    if (gc.holeLevel && spawner.startingChunk == 0)
                    {
                        if (encaseIndexX == numTilesX - 1 && spawner.chunkE == true)
                        {
                            dontSpawnHole = true;
                        }
                        if (encaseIndexX == 0 && spawner.chunkW == true)
                        {
                            dontSpawnHole = true;
                        }
                        if (encaseIndexY == numTilesY - 1 && spawner.chunkN == true)
                        {
                            dontSpawnHole = true;
                        }
                        if (encaseIndexY == 0 && spawner.chunkS == true)
                        {
                            dontSpawnHole = true;
                        }
                        if (encaseIndexX == numTilesX - 1 && encaseIndexY == numTilesY - 1 && spawner.chunkNE == true)
                        {
                            dontSpawnHole = true;
                        }
                        if (encaseIndexX == 0 && encaseIndexY == numTilesY - 1 && spawner.chunkNW == true)
                        {
                            dontSpawnHole = true;
                        }
                        if (encaseIndexX == numTilesX - 1 && encaseIndexY == 0 && spawner.chunkSE == true)
                        {
                            dontSpawnHole = true;
                        }
                        if (encaseIndexX == 0 && encaseIndexY == 0 && spawner.chunkSW == true)
                        {
                            dontSpawnHole = true;
                        }
                    }
                    else if (gc.holeLevel)
                    {
                        if (encaseIndexX == numTilesX - 1)
                        {
                            dontSpawnHole = true;
                        }
                        if (encaseIndexX == 0)
                        {
                            dontSpawnHole = true;
                        }
                        if (encaseIndexY == numTilesY - 1)
                        {
                            dontSpawnHole = true;
                        }
                        if (encaseIndexY == 0)
                        {
                            dontSpawnHole = true;
                        }
                    }
                    // Rounding to two decimals writes back into the loop variables. This stops
                    // repeated += 0.64 from drifting and pushing a center across a tile boundary
                    // before GetTileAtPosition converts it to a tile column and row.
                    iX = Mathf.Round(iX * 100) / 100;
                    iY = Mathf.Round(iY * 100) / 100;
                    tilemapWalls.GetTileAtPosition(new Vector2(iX, iY), out wallx, out wally);
                    // An index above 159 on either axis logs an error, marks the spawner spawned
                    // and abandons the remaining cells, including any hole creation.
                    if (wallx > 159 || wally > 159)
                    {
                        Debug.LogError(this + " (Wall) out of bounds in " + spawner.startingChunkReal);
                        spawner.spawned = true;
                        return;
                    }
                    int tileX = 0;
                    int tileY = 0;
                    // Per-cell record whose material fields are kept in step with the tile written
                    // to the tilemap.
                    TileData tileScript = tileInfo.tileArray[wallx, wally];
                    // A null wallName skips all material handling and writes tile index 0.
                    if (wallName != null)
                    {
                        // An empty name writes tile index 0 without touching tileScript.
                        if (wallName == "")
                        {
                            tilemapWalls.SetTile(wallx, wally, 0, 0);
                        }
                        else if (wallName == "Normal")
                        {
                            // tileX is the tile index written to the wall map and stored as
                            // wallMaterialOffset, and tileY is stored as wallMaterialOffsetTop. A
                            // levelTheme outside 0 to 5 leaves both at 0.
                            switch (gc.levelTheme)
                            {
                                case 0:
                                    tileX = 0;
                                    tileY = 0;
                                    break;
                                case 1:
                                    tileX = 116;
                                    tileY = 259;
                                    break;
                                case 2:
                                    tileX = 148;
                                    tileY = 329;
                                    break;
                                case 3:
                                    tileX = 156;
                                    tileY = 399;
                                    break;
                                case 4:
                                    tileX = 164;
                                    tileY = 469;
                                    break;
                                case 5:
                                    tileX = 292;
                                    tileY = 1603;
                                    break;
                            }
                            // Normal writes the wall map and the three wall fields but, unlike
                            // Border, does not set wallFrontVariation.
                            tilemapWalls.SetTile(wallx, wally, 0, tileX);
                            tileScript.wallMaterialOffset = tileX;
                            tileScript.wallMaterialOffsetTop = tileY;
                            tileScript.wallMaterial = wallMaterialType.Normal;
                        }
                        else if (wallName == "Border")
                        {
                            // Border uses its own per-theme pair. On hole levels, each cell may
                            // become a hole instead of a wall.
                            switch (gc.levelTheme)
                            {
                                case 0:
                                    tileX = 72;
                                    tileY = 140;
                                    break;
                                case 1:
                                    tileX = 244;
                                    tileY = 1015;
                                    break;
                                case 2:
                                    tileX = 220;
                                    tileY = 1085;
                                    break;
                                case 3:
                                    tileX = 228;
                                    tileY = 1155;
                                    break;
                                case 4:
                                    tileX = 236;
                                    tileY = 1225;
                                    break;
                                case 5:
                                    tileX = 300;
                                    tileY = 1673;
                                    break;
                            }

                            if (gc.holeLevel == true)
                            {
                                // Since wallNotCave is never set false in this method, a cell
                                // becomes a hole only when startingChunk is 0 and the cell was not
                                // flagged above. Flagged cells, and every cell of a spawner with
                                // another startingChunk, get a border wall instead.
                                if (wallNotCave == false || (dontSpawnHole == false && spawner.startingChunk == 0))
                                {
                                    // The wall map is left untouched for hole cells; only the
                                    // floor map and the floor fields of tileScript change.
                                    int tileDarkness = 192;
                                    tileScript.hole = true;
                                    tilemapFloors.SetTile(wallx, wally, 0, 1);
                                    tileScript.floorMaterialOffset = tileDarkness;
                                    tileScript.floorMaterial = floorMaterialType.Hole;
                                }
                                else
                                {
                                    tilemapWalls.SetTile(wallx, wally, 0, tileX);
                                    tileScript.wallMaterialOffset = tileX;
                                    tileScript.wallMaterialOffsetTop = tileY;
                                    tileScript.wallFrontVariation = true;
                                    // Kept border walls on startingChunk 0 also get tile 1 on the
                                    // second floor map.
                                    if (spawner.startingChunk == 0 && gc.holeLevel == true)
                                    {
                                        tilemapFloors2.SetTile(wallx, wally, 0, 1);
                                    }
                                }
                            }
                            else
                            {
                                tilemapWalls.SetTile(wallx, wally, 0, tileX);
                                tileScript.wallMaterialOffset = tileX;
                                tileScript.wallMaterialOffsetTop = tileY;
                                tileScript.wallFrontVariation = true;
                            }
                            // Set for every Border cell, whether it became a hole or a wall.
                            tileScript.wallMaterial = wallMaterialType.Border;
                        }
                        else if (wallName == "Wood")
                        {
                            switch (gc.levelTheme)
                            {
                                case 0:
                                    tileX = 36;
                                    tileY = 70;
                                    break;
                                case 1:
                                    tileX = 130;
                                    tileY = 539;
                                    break;
                                case 2:
                                    tileX = 172;
                                    tileY = 609;
                                    break;
                                case 3:
                                    tileX = 180;
                                    tileY = 679;
                                    break;
                                case 4:
                                    tileX = 188;
                                    tileY = 749;
                                    break;
                                case 5:
                                    tileX = 276;
                                    tileY = 1484;
                                    break;
                            }
                            tilemapWalls.SetTile(wallx, wally, 0, tileX);
                            tileScript.wallMaterialOffset = tileX;
                            tileScript.wallMaterialOffsetTop = tileY;
                            tileScript.wallMaterial = wallMaterialType.Wood;
                        }
                        else if (wallName == "Steel")
                        {
                            switch (gc.levelTheme)
                            {
                                case 0:
                                    tileX = 108;
                                    tileY = 210;
                                    break;
                                case 1:
                                    tileX = 138;
                                    tileY = 819;
                                    break;
                                case 2:
                                    tileX = 196;
                                    tileY = 868;
                                    break;
                                case 3:
                                    tileX = 204;
                                    tileY = 917;
                                    break;
                                case 4:
                                    tileX = 212;
                                    tileY = 966;
                                    break;
                                case 5:
                                    tileX = 284;
                                    tileY = 1554;
                                    break;
                            }
                            tilemapWalls.SetTile(wallx, wally, 0, tileX);
                            tileScript.wallMaterialOffset = tileX;
                            tileScript.wallMaterialOffsetTop = tileY;
                            tileScript.wallMaterial = wallMaterialType.Steel;
                        }
                        else if (wallName == "Cave")
                        {
                            // Cave, Hedge and Glass each use one tile pair whatever the theme.
                            // Cave records the Steel material and Hedge records Wood.
                            tileX = 252;
                            tileY = 1295;
                            tilemapWalls.SetTile(wallx, wally, 0, tileX);
                            tileScript.wallMaterialOffset = tileX;
                            tileScript.wallMaterialOffsetTop = tileY;
                            tileScript.wallMaterial = wallMaterialType.Steel;
                        }
                        else if (wallName == "Hedge")
                        {
                            tileX = 260;
                            tileY = 1365;
                            tilemapWalls.SetTile(wallx, wally, 0, tileX);
                            tileScript.wallMaterialOffset = tileX;
                            tileScript.wallMaterialOffsetTop = tileY;
                            tileScript.wallMaterial = wallMaterialType.Wood;
                        }
                        else if (wallName == "Glass")
                        {
                            tileX = 268;
                            tileY = 1435;
                            tilemapWalls.SetTile(wallx, wally, 0, tileX);
                            tileScript.wallMaterialOffset = tileX;
                            tileScript.wallMaterialOffsetTop = tileY;
                            tileScript.wallMaterial = wallMaterialType.Glass;
                            // Glass also sets a level-wide flag on the controller.
                            gc.levelHasGlassWall = true;
                        }
                        else if (wallName == "Bars")
                        {
                            // Bars and barbed wire write only tile data, and only on the server
                            // player, leaving the wall tilemap cell unchanged. barsOwner records
                            // the spawner's owner ID.
                            if (gc.serverPlayer)
                            {
                                tileScript.wallMaterialOffset = 0;
                                tileScript.wallMaterialOffsetTop = 0;
                                tileScript.wallMaterial = wallMaterialType.Bars;
                                tileScript.barsOwner = spawner.ownedByID;
                            }
                        }
                        else if (wallName == "BarbedWire")
                        {
                            if (gc.serverPlayer)
                            {
                                tileScript.wallMaterialOffset = 0;
                                tileScript.wallMaterialOffsetTop = 0;
                                tileScript.wallMaterial = wallMaterialType.BarbedWire;
                                tileScript.barsOwner = spawner.ownedByID;
                            }
                        }
                        else
                        {
                            // Unrecognized names write tile index 0, the same as the empty name.
                            tilemapWalls.SetTile(wallx, wally, 0, 0);
                        }
                    }
                    else
                    {
                        tilemapWalls.SetTile(wallx, wally, 0, 0);
                    }
                }
                // The column is finished, so advance the column counter and restart the row
                // counter for the next column.
                encaseIndexX++;
                encaseIndexY = 0;
            }
            // Set after every cell is written and before any hole object is created.
            spawner.spawned = true;
            // Hole objects are created only for spawners whose type is Border on hole levels.
            if (spawner.type == "Border" && gc.holeLevel == true)
            {
                Hole hole = null;
                BoxCollider2D holeBoxCollider = null;
                // CreateHole runs when startingChunk is 0.
                if (spawner.startingChunk == 0 || wallNotCave == false)
                {
                    hole = CreateHole(spawner, myPos, myScale);
                    holeBoxCollider = hole.GetComponent<BoxCollider2D>();
                }
                if (gc.holeLevel == true && wallNotCave == true)
                {
                    // Each set side flag trims one tile off that side: the size drops by 0.64 and
                    // the center moves 0.32 away from that side, so the opposite edge stays put.
                    // For example, a 1.92-wide collider centered at 0 with chunkE set becomes 1.28
                    // wide centered at -0.32, and its right edge moves from 0.96 to 0.32, matching
                    // the kept wall column.
                    if (spawner.chunkE)
                    {
                        holeBoxCollider.size = new Vector2(holeBoxCollider.size.x - 0.64f, holeBoxCollider.size.y);
                        // The collider sits on the hole's root object, so moving its transform
                        // moves the whole hole, including its HoleNoWalkZone child.
                        holeBoxCollider.transform.position = new Vector2(holeBoxCollider.transform.position.x - 0.32f, holeBoxCollider.transform.position.y);
                    }
                    if (spawner.chunkW)
                    {
                        holeBoxCollider.size = new Vector2(holeBoxCollider.size.x - 0.64f, holeBoxCollider.size.y);
                        holeBoxCollider.transform.position = new Vector2(holeBoxCollider.transform.position.x + 0.32f, holeBoxCollider.transform.position.y);
                    }
                    if (spawner.chunkN)
                    {
                        holeBoxCollider.size = new Vector2(holeBoxCollider.size.x, holeBoxCollider.size.y - 0.64f);
                        holeBoxCollider.transform.position = new Vector2(holeBoxCollider.transform.position.x, holeBoxCollider.transform.position.y - 0.32f);
                    }
                    if (spawner.chunkS)
                    {
                        holeBoxCollider.size = new Vector2(holeBoxCollider.size.x, holeBoxCollider.size.y - 0.64f);
                        holeBoxCollider.transform.position = new Vector2(holeBoxCollider.transform.position.x, holeBoxCollider.transform.position.y + 0.32f);
                    }
                    // With no side flag set, a corner flag is handled with two holes. The first
                    // loses the top or bottom row, and the second keeps the full original height
                    // but loses the column on the corner's side, so only the corner cell is left
                    // uncovered.
                    if (spawner.chunkE == false && spawner.chunkW == false && spawner.chunkN == false && spawner.chunkS == false)
                    {
                        if (spawner.chunkNE == true)
                        {
                            holeBoxCollider.size = new Vector2(holeBoxCollider.size.x, holeBoxCollider.size.y - 0.64f);
                            holeBoxCollider.transform.position = new Vector2(holeBoxCollider.transform.position.x, holeBoxCollider.transform.position.y - 0.32f);
                            // hole2 is placed by CreateHole, then resized and repositioned
                            // relative to the first collider after that collider was trimmed.
                            Hole hole2 = CreateHole(spawner, myPos, myScale);
                            // For example, a 1.92 by 1.92 collider at (0,0) with chunkNE becomes
                            // 1.92 by 1.28 at (0,-0.32). hole2 becomes 1.28 by 1.92 at (-0.32,0),
                            // which leaves the top-right 0.64 square uncovered.
                            hole2.GetComponent<BoxCollider2D>().size = new Vector2(holeBoxCollider.size.x - 0.64f, holeBoxCollider.size.y + 0.64f);
                            hole2.GetComponent<BoxCollider2D>().transform.position = new Vector2(holeBoxCollider.transform.position.x - 0.32f, holeBoxCollider.transform.position.y + 0.32f);
                        }
                        if (spawner.chunkNW == true)
                        {
                            holeBoxCollider.size = new Vector2(holeBoxCollider.size.x, holeBoxCollider.size.y - 0.64f);
                            holeBoxCollider.transform.position = new Vector2(holeBoxCollider.transform.position.x, holeBoxCollider.transform.position.y - 0.32f);
                            Hole hole2 = CreateHole(spawner, myPos, myScale);
                            hole2.GetComponent<BoxCollider2D>().size = new Vector2(holeBoxCollider.size.x - 0.64f, holeBoxCollider.size.y + 0.64f);
                            hole2.GetComponent<BoxCollider2D>().transform.position = new Vector2(holeBoxCollider.transform.position.x + 0.32f, holeBoxCollider.transform.position.y + 0.32f);
                        }
                        if (spawner.chunkSE == true)
                        {
                            holeBoxCollider.size = new Vector2(holeBoxCollider.size.x, holeBoxCollider.size.y - 0.64f);
                            holeBoxCollider.transform.position = new Vector2(holeBoxCollider.transform.position.x, holeBoxCollider.transform.position.y + 0.32f);
                            Hole hole2 = CreateHole(spawner, myPos, myScale);
                            hole2.GetComponent<BoxCollider2D>().size = new Vector2(holeBoxCollider.size.x - 0.64f, holeBoxCollider.size.y + 0.64f);
                            hole2.GetComponent<BoxCollider2D>().transform.position = new Vector2(holeBoxCollider.transform.position.x - 0.32f, holeBoxCollider.transform.position.y - 0.32f);
                        }
                        if (spawner.chunkSW == true)
                        {
                            holeBoxCollider.size = new Vector2(holeBoxCollider.size.x, holeBoxCollider.size.y - 0.64f);
                            holeBoxCollider.transform.position = new Vector2(holeBoxCollider.transform.position.x, holeBoxCollider.transform.position.y + 0.32f);
                            Hole hole2 = CreateHole(spawner, myPos, myScale);
                            hole2.GetComponent<BoxCollider2D>().size = new Vector2(holeBoxCollider.size.x - 0.64f, holeBoxCollider.size.y + 0.64f);
                            hole2.GetComponent<BoxCollider2D>().transform.position = new Vector2(holeBoxCollider.transform.position.x + 0.32f, holeBoxCollider.transform.position.y - 0.32f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Instantiates the hole prefab at myPos, sizes its colliders from myScale, registers it with
    /// the main spawner, parents it under holesNest and returns its Hole component. For example,
    /// myScale (4,3) gives a 1.92 by 1.44 collider and a 2.56 by 2.08 no-walk zone.
    /// </summary>
    public Hole CreateHole(SpawnerBasic spawner, Vector2 myPos, Vector2 myScale)
    {
        Vector3 wallPos = new Vector3(myPos.x, myPos.y, -0.7f);
        GameObject hole = Instantiate(gc.spawnerMain.holePrefab, wallPos, Quaternion.Euler(0, 0, 0));
        Hole holeScript = hole.GetComponent<Hole>();
        BoxCollider2D holeBoxCollider = hole.GetComponent<BoxCollider2D>();
        // This tests the z component of this object's rotation quaternion, not an angle. When that
        // component is positive, the scale axes are swapped, so the width comes from myScale.y.
        if (gameObject.transform.rotation.z > 0)
        {
            // The width loses one full tile, half on each side, and the height loses 0.48.
            holeBoxCollider.size = new Vector2((myScale.y * 0.64f) - 0.64f, (myScale.x * 0.64f) - (0.48F));
        }
        else
        {
            holeBoxCollider.size = new Vector2((myScale.x * 0.64f) - 0.64f, (myScale.y * 0.64f) - (0.48F));
        }

        // Raising the center by 0.24 after cutting the height by 0.48 keeps the top edge at the
        // top of the full area and lifts the bottom edge by 0.48.
        hole.transform.position = new Vector3(hole.transform.position.x, hole.transform.position.y + 0.24f, hole.transform.position.z);
        // The prefab must have a HoleNoWalkZone child, or the lookup fails. Its collider is made
        // one tile larger on each axis than the main collider.
        BoxCollider2D holeCollider = hole.transform.Find("HoleNoWalkZone").GetComponent<BoxCollider2D>();
        holeCollider.size = new Vector2(hole.GetComponent<BoxCollider2D>().size.x + 0.64f, hole.GetComponent<BoxCollider2D>().size.y + 0.64f);
        gc.spawnerMain.SpawnDanger(holeScript, "Hole", "HoleSize");
        // SetParent with one argument keeps the hole's world position, so its placement is
        // unchanged by grouping it under holesNest.
        hole.transform.SetParent(gc.holesNest.transform);
        return holeScript;
    }
}
