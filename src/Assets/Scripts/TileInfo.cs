/*
 * Keeps the level's tile grid: a TileData record for each cell plus several tk2d tilemap layers
 * (walls, wall tops, four floor layers, liquid, shadows, outside edges, overlays), and builds wall
 * and floor visuals from them. Awake allocates the square grid from LoadLevel.levelSizeAxis and
 * binds each tilemap by scene object name, so setup calls only work after Awake. SetupWallTiles
 * and SetupFloorTiles sweep the interior cells and hand each occupied one to SetupWallTile or
 * SetupFloorTile; SetupFloorTiles then runs the organic passes that rewrite edge and corner tiles
 * on the fourth floor layer. WallExist and FloorExist treat tile index -1 as an empty cell. Their
 * SameType and ShadowOtherWall modes compare against the cell at origX/origY, so callers must set
 * those two fields first.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class TileInfo : MonoBehaviour
{
    [HideInInspector]
    private GameController gc;
    /// <summary>
    /// Indexed [x, y], with levelSizeAxis*16 cells per side; every entry is filled with a fresh
    /// TileData in Awake, so lookups inside the grid never return null.
    /// </summary>
    [HideInInspector]
    public TileData [,] tileArray;
    [HideInInspector]
    public LoadLevel loadLevel;
    /// <summary>
    /// These references are reassigned in Awake through GameObject.Find, so values set in the
    /// Inspector are replaced at runtime.
    /// </summary>
    [Header("TileMaps")]
    public tk2dTileMap tilemapWalls;
    public tk2dTileMap tilemapWallTops;
    public tk2dTileMap tilemapFloors;
    public tk2dTileMap tilemapFloors2;
    public tk2dTileMap tilemapFloors3;
    public tk2dTileMap tilemapFloors4;
    public tk2dTileMap tilemapLiquid;
    public tk2dTileMap tilemapShadows;
    public tk2dTileMap tilemapOutsideW;
    public tk2dTileMap tilemapOutsideE;
    public tk2dTileMap tilemapOverlays;
    [Header("TileLogic")]
    [HideInInspector]
    public TileLogic tileLogic;
    [HideInInspector]
	private bool dynamicWallTops = true;
    [Header("Other Stuff")]
    public Sprite LightObstacleNormal;
    public Sprite LightObstacleNearDoor;
    [HideInInspector]
    public bool wallsDirtied;
    [HideInInspector]
    public int numWallsDirtied;
    /// <summary>
    /// Allocated once in Awake with room for 100 colliders each.
    /// </summary>
    private Collider2D[] hitsAlloc;
    private Collider2D[] hitsAlloc2;
    [HideInInspector]
    public List<PrisonBroken> prisonsBroken = new List<PrisonBroken>();
    [HideInInspector]
    public List<byte> changedLakeColor = new List<byte>();
    [HideInInspector]
    public List<string> simpleObjects = new List<string>();
    [HideInInspector]
    public List<TileData> conveyorBeltList = new List<TileData>();
    [HideInInspector]
    public List<string> doorLightObstacles = new List<string>();
    [HideInInspector]
    public List<OozeEdge> oozeEdges = new List<OozeEdge>();
    [HideInInspector]
    public List<Vector2> changedLakeColorTiles = new List<Vector2>();
    [HideInInspector]
    public List<Vector2> simpleObjectPositions = new List<Vector2>();
    [HideInInspector]
    public List<Vector2> bushShakingPositions = new List<Vector2>();
    [HideInInspector]
    public List<Vector2> lakeLightLocations = new List<Vector2>();
    [HideInInspector]
    public List<Vector2> destroyedWalls = new List<Vector2>();
    [HideInInspector]
    public List<Vector2> lakeTiles = new List<Vector2>();
    [HideInInspector]
    public List<Vector2> waterTiles = new List<Vector2>();
    [HideInInspector]
    public List<Vector2> oilTiles = new List<Vector2>();
    [HideInInspector]
    public List<Vector2> oozeTiles = new List<Vector2>();
    [HideInInspector]
    public List<Vector2> doorPositions = new List<Vector2>();
    [HideInInspector]
    public List<Vector2> windowPositionsNS = new List<Vector2>();
    [HideInInspector]
    public List<Vector2> windowPositionsEW = new List<Vector2>();
    [HideInInspector]
    public List<Vector2> minimapUpdates = new List<Vector2>();

    /// <summary>
    /// Exposes wallMaterialType.None as a constant under this nested name.
    /// </summary>
    public static class wallMaterials
    {
        public const wallMaterialType None = wallMaterialType.None;
    }
    [HideInInspector]
    public int conveyorBeltPosition;
    /// <summary>
    /// Set in Awake when the controller's lightingType is anything other than "Full"; it stays
    /// false otherwise.
    /// </summary>
    [HideInInspector]
    public bool noLightColliders;
    [HideInInspector]
    public bool justSetWallTop;
    [HideInInspector]
    public int oozeMinimapCount;
    [HideInInspector]
    public bool settingDoorFirstTime;
    /// <summary>
    /// Reference cell for the SameType and ShadowOtherWall checks in WallExist and FloorExist; both
    /// coordinates must point at a valid cell before those modes are used.
    /// </summary>
    [HideInInspector]
    public int origX;
    [HideInInspector]
    public int origY;
    [HideInInspector]
    public bool destroyingWallRpc;
    [HideInInspector]
    public bool endOfFrameBuild;
    [HideInInspector]
    public bool endOfFrameBuild2;
    [HideInInspector]
    public List<TileData> endOfFrameSetupTiles = new List<TileData>();
    [HideInInspector]
    public bool justSettingUpWindow;
    [HideInInspector]
    public bool cantRegen;
	[HideInInspector]
    public List<int> lightsOffList = new List<int>();
    [HideInInspector]
    public float lakeN;
    [HideInInspector]
    public float lakeS;
    [HideInInspector]
    public float lakeE;
    [HideInInspector]
    public float lakeW;
    [HideInInspector]
    public int lakeNTile;
    [HideInInspector]
    public int lakeSTile;
    [HideInInspector]
    public int lakeETile;
    [HideInInspector]
    public int lakeWTile;
    [HideInInspector]
    public List<int> lockdownZones = new List<int>();
    /// <summary>
    /// Runs the allocation before anything else in this component, so other scripts' Start methods
    /// find a filled grid. LoadLevel must sit on the same GameObject, because the grid size comes
    /// from its levelSizeAxis. For example, a levelSizeAxis of 2 gives a 32 by 32 grid.
    /// </summary>
    private void Awake()
    {
        gc = GameController.gameController;
        loadLevel = GetComponent<LoadLevel>();
        tileArray = new TileData[loadLevel.levelSizeAxis*16, loadLevel.levelSizeAxis*16];

        // Fills every slot so later code can read fields such as wallMaterial or organic on any
        // cell without null checks.
        for (int i = 0; i < loadLevel.levelSizeAxis * 16; i++)
        {
            for (int j = 0; j < loadLevel.levelSizeAxis * 16; j++)
            {
                tileArray[i, j] = new TileData();
            }
        }
        // Each tilemap is found by its exact scene object name; if an object is missing, Find
        // returns null and the GetComponent call throws.
        tilemapWalls = GameObject.Find("TileMapWalls").GetComponent<tk2dTileMap>();
        tilemapWallTops = GameObject.Find("TileMapWallTops").GetComponent<tk2dTileMap>();
        tilemapFloors = GameObject.Find("TileMapFloors").GetComponent<tk2dTileMap>();
        tilemapFloors2 = GameObject.Find("TileMapFloors2").GetComponent<tk2dTileMap>();
        tilemapFloors3 = GameObject.Find("TileMapFloors3").GetComponent<tk2dTileMap>();
        tilemapFloors4 = GameObject.Find("TileMapFloors4").GetComponent<tk2dTileMap>();
        tilemapLiquid = GameObject.Find("TileMapLiquid").GetComponent<tk2dTileMap>();
        tilemapShadows = GameObject.Find("TileMapShadows").GetComponent<tk2dTileMap>();
        tilemapOutsideW = GameObject.Find("TileMapOutsideW").GetComponent<tk2dTileMap>();
        tilemapOutsideE = GameObject.Find("TileMapOutsideE").GetComponent<tk2dTileMap>();
        tilemapOverlays = GameObject.Find("TileMapOverlays").GetComponent<tk2dTileMap>();
        tileLogic = gc.scriptObject.GetComponent<TileLogic>();
        hitsAlloc = new Collider2D[100];
        hitsAlloc2 = new Collider2D[100];
        // Only the exact string "Full" keeps light colliders enabled; any other lighting setting
        // turns them off.
        if (gc.lightingType != "Full")
        {
            noLightColliders = true;
        }
    }

    /// <summary>
    /// Starts the conveyor belt coroutine once; Start runs after every Awake, so the grid and
    /// tilemaps already exist by then.
    /// </summary>
    void Start()
    {
        StartCoroutine(StartConveyorBelts());
    }

    /// <summary>
    /// Visits every interior cell and either lays out its wall tile or spawns a bars or barbed wire
    /// object for it.
    /// </summary>
    public void SetupWallTiles()
    {
        // The loops run from 1 to size-2, so the outer ring of cells is skipped. That keeps any
        // neighbor lookup at x±1 or y±1 inside the array.
        int arraySize = loadLevel.levelSizeAxis * 16-1;
        for (int i = 1; i < arraySize; i++)
        {
            for (int j = 1; j < arraySize; j++)
            {
                // A cell counts as a wall here only when tilemapWalls already holds a tile at it,
                // not by its wallMaterial value.
                if (WallExist(i, j))
                {
                    SetupWallTile(i, j, false);
                }
                else
                {
                    wallMaterialType selectedWallMaterial = tileArray[i, j].wallMaterial;
                    // Door and Window cells have no wall tile yet still go through SetupWallTile,
                    // like drawn walls.
                    if (selectedWallMaterial == wallMaterialType.Door || selectedWallMaterial == wallMaterialType.Window)
                    {
                        SetupWallTile(i, j, false);
                    }
                    else if (selectedWallMaterial == wallMaterialType.Bars || selectedWallMaterial == wallMaterialType.BarbedWire)
                    {
                        // Bars and barbed wire become spawned objects instead of tiles; any other
                        // material on a cell with no wall tile is left alone.
                        GameObject selectedPrefab = null;
                        if (selectedWallMaterial == wallMaterialType.Bars)
                        {
                            selectedPrefab = loadLevel.barsPrefab;
                        }
                        else if (selectedWallMaterial == wallMaterialType.BarbedWire)
                        {
                            selectedPrefab = loadLevel.barbedWirePrefab;
                        }
                        Vector2 tempPos1 = tilemapWalls.GetTilePosition(i,j);
                        // The object is placed 0.32 units right of and above the position
                        // GetTilePosition returns for the cell.
                        Vector2 tempPos2 = new Vector2(tempPos1.x + 0.32f, tempPos1.y + 0.32f);
                        GameObject objectSpawned = null;
                        // With object pools enabled, the pool call takes only a name, prefab and
                        // position, so the object is parented to wallsNest afterwards. The
                        // Instantiate branch sets the same parent directly.
                        if (gc.objectPools)
                        {
                            if (selectedWallMaterial == wallMaterialType.Bars)
                            {
                                objectSpawned = gc.poolsScene.SpawnObjectReal("Bars", selectedPrefab, tempPos2);
                            }
                            else if (selectedWallMaterial == wallMaterialType.BarbedWire)
                            {
                                objectSpawned = gc.poolsScene.SpawnObjectReal("BarbedWire", selectedPrefab, tempPos2);
                            }
                            objectSpawned.transform.SetParent(gc.wallsNest.transform);
                        }
                        else
                        {
                            objectSpawned = Instantiate(selectedPrefab, tempPos2, Quaternion.identity, gc.wallsNest.transform) as GameObject;
                        }
                        //Created Object
                        objectSpawned.name = "(" + i + "." + j + ") " + selectedPrefab.name;
                        // Copies the cell's barsOwner and chunkID onto the spawned object, and
                        // names it after the cell, for example "(12.7) " followed by the prefab
                        // name. The object must carry an ObjectReal component, or the following
                        // lines throw.
                        ObjectReal createdObject = objectSpawned.GetComponent<ObjectReal>();
                        if (selectedWallMaterial == wallMaterialType.Bars)
                        {
                            createdObject.objectName = "Bars";
                        }
                        else if (selectedWallMaterial == wallMaterialType.BarbedWire)
                        {
                            createdObject.objectName = "BarbedWire";
                        }
                        createdObject.owner = tileArray[i, j].barsOwner;
                        createdObject.startingChunk = tileArray[i, j].chunkID;
                        
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets up floor layers 0, 3 and 4 separately for each interior cell, so one cell can get tiles
    /// on several layers. Layer 2 is not handled here.
    /// </summary>
    public void SetupFloorTiles()
    {
        int arraysize = loadLevel.levelSizeAxis * 16 - 1;
        for (int i = 1; i < arraysize; i++)
        {
            for (int j = 1; j < arraysize; j++)
            {
                if (FloorExist(i, j, 0))
                {
                    SetupFloorTile(i, j, 0);
                }
                if (FloorExist(i, j, 3))
                {
                    SetupFloorTile(i, j, 3);
                }
                if (FloorExist(i, j, 4))
                {
                    SetupFloorTile(i, j, 4);
                }
            }
        }
        // Runs only after every cell's layer 4 tile is placed, because the organic passes read
        // neighboring tile indices on tilemapFloors4.
        SetupOrganicTiles();
    }

    /// <summary>
    /// Cleans up the organic layer on tilemapFloors4 in two stages. First it removes organic cells
    /// whose tile index marks them as isolated or as a single-sided stub. Then it fills inside
    /// corners next to the remaining organic areas. All tile indices are read relative to a
    /// material's floorMaterialOffset4 base.
    /// </summary>
    public void SetupOrganicTiles()
    {
        int arraySize = loadLevel.levelSizeAxis * 16 - 1;
        //First pass
        for (int loops = 0; loops < 5; loops++)
        {
            for (int x = 1; x < arraySize; x++)
            {
                for (int y = 1; y < arraySize; y++)
                {
                    if (tileArray[x, y].organic)
                    {
                        int floorNum = tilemapFloors4.GetTile(x, y, 0);
                        int realFloorNum = tileArray[x, y].floorMaterialOffset4;

                        // A tile equal to the bare base offset loses its organic, lake, water and
                        // ice flags and is erased. Its neighbors are not recomputed in this case.
                        if (floorNum == realFloorNum)
                        {
                            tileArray[x, y].lake = false;
                            tileArray[x, y].water = false;
                            tileArray[x, y].ice = false;
                            tileArray[x, y].organic = false;
                            tilemapFloors4.SetTile(x, y, 0, -1);
                        }
                        // The base plus 1, 2, 4 or 8 also clears the cell. After that all eight
                        // surrounding organic cells are rebuilt with SetupFloorTile on layer 4, so
                        // they pick up an index that reflects the missing neighbor. For example,
                        // with a base of 100, a tile of 104 is erased and its organic neighbors
                        // are rebuilt.
                        if (floorNum == realFloorNum+1 || floorNum == realFloorNum+2 || floorNum == realFloorNum+4 || floorNum == realFloorNum+8)
                        {
                            tileArray[x, y].lake = false;
                            tileArray[x, y].water = false;
                            tileArray[x, y].ice = false;
                            tileArray[x, y].organic = false;
                            tilemapFloors4.SetTile(x, y, 0, -1);
                            if (tileArray[x, y + 1].organic)
                            {
                                SetupFloorTile(x, y + 1, 4);
                            }
                            if (tileArray[x + 1, y + 1].organic)
                            {
                                SetupFloorTile(x + 1, y + 1, 4);
                            }
                            if (tileArray[x + 1, y].organic)
                            {
                                SetupFloorTile(x + 1, y, 4);
                            }
                            if (tileArray[x + 1, y - 1].organic)
                            {
                                SetupFloorTile(x + 1, y - 1, 4);
                            }
                            if (tileArray[x, y - 1].organic)
                            {
                                SetupFloorTile(x, y - 1, 4);
                            }
                            if (tileArray[x - 1, y - 1].organic)
                            {
                                SetupFloorTile(x - 1, y - 1, 4);
                            }
                            if (tileArray[x - 1, y].organic)
                            {
                                SetupFloorTile(x - 1, y, 4);
                            }
                            if (tileArray[x - 1, y + 1].organic)
                            {
                                SetupFloorTile(x - 1, y + 1, 4);
                            }
                        }
                    }
                }
            }
        }
        //Second pass
        for (int i = 1; i < arraySize; i++)
        {
            for (int j = 1; j < arraySize; j++)
            {
                int realFloorNum = 0;
                // Covers organic cells at +x, -y and (+x,-y), with -x and +y not organic. The cell
                // itself is not organic, so it takes its base from the +x neighbor and becomes
                // base+20.
                if (!tileArray[i, j].organic && tileArray[i + 1, j].organic && tileArray[i, j - 1].organic && !tileArray[i - 1, j].organic && !tileArray[i, j + 1].organic && tileArray[i + 1, j - 1].organic)
                {
                    realFloorNum = tileArray[i + 1, j].floorMaterialOffset4;
                    tilemapFloors4.SetTile(i, j, 0, realFloorNum + 20);
                    // The +x neighbor becomes base+15 if it was base+13, or base+14 if it was
                    // base+12. For example, with a base of 100, 113 turns into 115.
                    if (tilemapFloors4.GetTile(i + 1, j, 0) == (realFloorNum + 13))
                    {
                        tilemapFloors4.SetTile(i + 1, j, 0, realFloorNum + 15);
                    }
                    else if (tilemapFloors4.GetTile(i + 1, j, 0) == (realFloorNum + 12))
                    {
                        tilemapFloors4.SetTile(i + 1, j, 0, realFloorNum + 14);
                    }
                    if (tilemapFloors4.GetTile(i, j - 1, 0) == (realFloorNum + 14))
                    {
                        tilemapFloors4.SetTile(i, j - 1, 0, realFloorNum + 15);
                    }
                    else if (tilemapFloors4.GetTile(i, j - 1, 0) == (realFloorNum + 12))
                    {
                        tilemapFloors4.SetTile(i, j - 1, 0, realFloorNum + 13);
                    }
                }
                // Covers organic cells at -x, -y and (-x,-y). The cell becomes base+21, with the
                // base taken from the -x neighbor; the same base is also used for the -y
                // neighbor's check.
                if (!tileArray[i, j].organic && tileArray[i - 1, j].organic && tileArray[i, j - 1].organic && !tileArray[i + 1, j].organic && !tileArray[i, j + 1].organic && tileArray[i - 1, j - 1].organic)
                {
                    realFloorNum = tileArray[i - 1, j].floorMaterialOffset4;
                    tilemapFloors4.SetTile(i, j, 0, realFloorNum + 21);
                    if (tilemapFloors4.GetTile(i - 1, j, 0) == (realFloorNum + 7))
                    {
                        tilemapFloors4.SetTile(i - 1, j, 0, realFloorNum + 15);
                    }
                    else if (tilemapFloors4.GetTile(i - 1, j, 0) == (realFloorNum + 6))
                    {
                        tilemapFloors4.SetTile(i - 1, j, 0, realFloorNum + 14);
                    }
                    if (tilemapFloors4.GetTile(i, j - 1, 0) == (realFloorNum + 14))
                    {
                        tilemapFloors4.SetTile(i, j - 1, 0, realFloorNum + 15);
                    }
                    else if (tilemapFloors4.GetTile(i, j - 1, 0) == (realFloorNum + 6))
                    {
                        tilemapFloors4.SetTile(i, j - 1, 0, realFloorNum + 7);
                    }
                }
                // Covers organic cells at +x, +y and (+x,+y). The cell becomes base+23, and the +x
                // and +y neighbors are remapped as shown.
                if (!tileArray[i, j].organic && tileArray[i + 1, j].organic && tileArray[i, j + 1].organic && !tileArray[i - 1, j].organic && !tileArray[i, j - 1].organic && tileArray[i + 1, j + 1].organic)
                {
                    realFloorNum = tileArray[i + 1, j].floorMaterialOffset4;
                    tilemapFloors4.SetTile(i, j, 0, realFloorNum + 23);
                    if (tilemapFloors4.GetTile(i + 1, j, 0) == (realFloorNum + 13))
                    {
                        tilemapFloors4.SetTile(i + 1, j, 0, realFloorNum + 15);
                    }
                    else if (tilemapFloors4.GetTile(i + 1, j, 0) == (realFloorNum + 9))
                    {
                        tilemapFloors4.SetTile(i + 1, j, 0, realFloorNum + 11);
                    }
                    if (tilemapFloors4.GetTile(i, j + 1, 0) == (realFloorNum + 11))
                    {
                        tilemapFloors4.SetTile(i, j + 1, 0, realFloorNum + 15);
                    }
                    else if (tilemapFloors4.GetTile(i, j + 1, 0) == (realFloorNum + 9))
                    {
                        tilemapFloors4.SetTile(i, j + 1, 0, realFloorNum + 13);
                    }
                }
                // Covers organic cells at -x, +y and (-x,+y). The cell becomes base+22, and the -x
                // and +y neighbors are remapped as shown.
                if (!tileArray[i, j].organic && tileArray[i - 1, j].organic && tileArray[i, j + 1].organic && !tileArray[i + 1, j].organic && !tileArray[i, j - 1].organic && tileArray[i - 1, j + 1].organic)
                {
                    realFloorNum = tileArray[i - 1, j].floorMaterialOffset4;
                    tilemapFloors4.SetTile(i, j, 0, realFloorNum + 22);
                    if (tilemapFloors4.GetTile(i - 1, j, 0) == (realFloorNum + 7))
                    {
                        tilemapFloors4.SetTile(i - 1, j, 0, realFloorNum + 15);
                    }
                    else if (tilemapFloors4.GetTile(i - 1, j, 0) == (realFloorNum + 3))
                    {
                        tilemapFloors4.SetTile(i - 1, j, 0, realFloorNum + 11);
                    }
                    if (tilemapFloors4.GetTile(i, j + 1, 0) == (realFloorNum + 11))
                    {
                        tilemapFloors4.SetTile(i, j + 1, 0, realFloorNum + 15);
                    }
                    else if (tilemapFloors4.GetTile(i, j + 1, 0) == (realFloorNum + 3))
                    {
                        tilemapFloors4.SetTile(i, j + 1, 0, realFloorNum + 7);
                    }
                }

            }
        }

    }

    /// <summary>
    /// Reassigns edge tiles for organic cells on tilemapFloors4 from which of their four orthogonal
    /// neighbors hold a tile. A second sweep then turns certain tiles into base+15 when nearby
    /// diagonal tiles fall in the base+15 to base+19 range.
    /// </summary>
    public void SetupOrganicTiles2()
    {
        int arraySize = loadLevel.levelSizeAxis * 16 - 1;

        for (int i = 1; i < arraySize; i++)
        {
            for (int j = 1; j < arraySize; j++)
            {
                int currentTile = tilemapFloors4.GetTile(i, j, 0);
                int realFloorNum = tileArray[i, j].floorMaterialOffset4;

                // Only organic cells whose current tile is the base plus 1, 2, 4, 5, 8 or 10 are
                // reconsidered. Other indices are kept as they are.
                if (tileArray[i, j].organic)
                {
                    if (currentTile == realFloorNum + 1 || currentTile == realFloorNum + 2 || currentTile == realFloorNum + 4 || currentTile == realFloorNum + 5 || currentTile == realFloorNum + 8 || currentTile == realFloorNum + 10)
                    {

                        // The eight tests below each match a different pattern of empty and filled
                        // orthogonal neighbors, so at most one of them fires per cell. Setting a
                        // tile never writes -1, so a SetTile here cannot change the emptiness seen
                        // by the later tests. Filled +y and +x with empty -y and -x gives base+9.
                        if ((tilemapFloors4.GetTile(i, j, 0) != -1) && (tilemapFloors4.GetTile(i, j + 1, 0) != -1) && (tilemapFloors4.GetTile(i + 1, j, 0) != -1) && (tilemapFloors4.GetTile(i, j - 1, 0) == -1) && (tilemapFloors4.GetTile(i - 1, j, 0) == -1))
                        {
                            tilemapFloors4.SetTile(i, j, 0, realFloorNum + 9);
                        }
                        // Filled +y and -x with empty +x and -y gives base+3.
                        if ((tilemapFloors4.GetTile(i, j, 0) != -1) && (tilemapFloors4.GetTile(i, j + 1, 0) != -1) && (tilemapFloors4.GetTile(i + 1, j, 0) == -1) && (tilemapFloors4.GetTile(i, j - 1, 0) == -1) && (tilemapFloors4.GetTile(i - 1, j, 0) != -1))
                        {
                            tilemapFloors4.SetTile(i, j, 0, realFloorNum + 3);
                        }

                        // Filled +x and -y with empty +y and -x gives base+12.
                        if ((tilemapFloors4.GetTile(i, j, 0) != -1) && (tilemapFloors4.GetTile(i, j + 1, 0) == -1) && (tilemapFloors4.GetTile(i + 1, j, 0) != -1) && (tilemapFloors4.GetTile(i, j - 1, 0) != -1) && (tilemapFloors4.GetTile(i - 1, j, 0) == -1))
                        {
                            tilemapFloors4.SetTile(i, j, 0, realFloorNum + 12);
                        }
                        // Filled -y and -x with empty +y and +x gives base+6.
                        if ((tilemapFloors4.GetTile(i, j, 0) != -1) && (tilemapFloors4.GetTile(i, j + 1, 0) == -1) && (tilemapFloors4.GetTile(i + 1, j, 0) == -1) && (tilemapFloors4.GetTile(i, j - 1, 0) != -1) && (tilemapFloors4.GetTile(i - 1, j, 0) != -1))
                        {
                            tilemapFloors4.SetTile(i, j, 0, realFloorNum + 6);
                        }

                        // Three filled sides each select one index: only -x empty gives base+13,
                        // only +x empty gives base+7, only -y empty gives base+11, and only +y
                        // empty gives base+14. Cells with all four sides filled or isolated cells
                        // keep their tile.
                        if ((tilemapFloors4.GetTile(i, j, 0) != -1) && (tilemapFloors4.GetTile(i, j + 1, 0) != -1) && (tilemapFloors4.GetTile(i + 1, j, 0) != -1) && (tilemapFloors4.GetTile(i, j - 1, 0) != -1) && (tilemapFloors4.GetTile(i - 1, j, 0) == -1))
                        {
                            tilemapFloors4.SetTile(i, j, 0, realFloorNum + 13);
                        }
                        if ((tilemapFloors4.GetTile(i, j, 0) != -1) && (tilemapFloors4.GetTile(i, j + 1, 0) != -1) && (tilemapFloors4.GetTile(i + 1, j, 0) == -1) && (tilemapFloors4.GetTile(i, j - 1, 0) != -1) && (tilemapFloors4.GetTile(i - 1, j, 0) != -1))
                        {
                            tilemapFloors4.SetTile(i, j, 0, realFloorNum + 7);
                        }

                        if ((tilemapFloors4.GetTile(i, j, 0) != -1) && (tilemapFloors4.GetTile(i, j + 1, 0) != -1) && (tilemapFloors4.GetTile(i + 1, j, 0) != -1) && (tilemapFloors4.GetTile(i, j - 1, 0) == -1) && (tilemapFloors4.GetTile(i - 1, j, 0) != -1))
                        {
                            tilemapFloors4.SetTile(i, j, 0, realFloorNum + 11);
                        }
                        if ((tilemapFloors4.GetTile(i, j, 0) != -1) && (tilemapFloors4.GetTile(i, j + 1, 0) == -1) && (tilemapFloors4.GetTile(i + 1, j, 0) != -1) && (tilemapFloors4.GetTile(i, j - 1, 0) != -1) && (tilemapFloors4.GetTile(i - 1, j, 0) != -1))
                        {
                            tilemapFloors4.SetTile(i, j, 0, realFloorNum + 14);
                        }

                    }
                }

            }
        }

            // This sweep starts only after the first has finished, so the diagonal checks see the
            // rewritten tiles. The neighbor ranges are measured against the current cell's own
            // base.
            for (int i = 1; i < arraySize; i++)
        {
            for (int j = 1; j < arraySize; j++)
            {
                int currentTile = tilemapFloors4.GetTile(i, j, 0);
                int realFloorNum = tileArray[i, j].floorMaterialOffset4;

                if (tileArray[i, j].organic)
                {
                    // A base+5 tile becomes base+15 when either -y diagonal or either +y diagonal
                    // holds a tile from base+15 to base+19. For example, with a base of 100, a
                    // tile of 105 next to 117 at (i+1, j-1) becomes 115.
                    if (currentTile == realFloorNum + 5)
                    {
                        if (tilemapFloors4.GetTile(i, j, 0) != -1)
                        {
                            if ((tilemapFloors4.GetTile(i + 1, j - 1, 0) >= realFloorNum + 15 && tilemapFloors4.GetTile(i + 1, j - 1, 0) <= realFloorNum + 19) || (tilemapFloors4.GetTile(i - 1, j - 1, 0) >= realFloorNum + 15 && tilemapFloors4.GetTile(i - 1, j - 1, 0) <= realFloorNum + 19))
                            {
                                tilemapFloors4.SetTile(i, j, 0, realFloorNum + 15);
                            }
                        }
                        if (tilemapFloors4.GetTile(i, j, 0) != -1)
                        {
                            if ((tilemapFloors4.GetTile(i + 1, j + 1, 0) >= realFloorNum + 15 && tilemapFloors4.GetTile(i + 1, j + 1, 0) <= realFloorNum + 19) || (tilemapFloors4.GetTile(i - 1, j + 1, 0) >= realFloorNum + 15 && tilemapFloors4.GetTile(i - 1, j + 1, 0) <= realFloorNum + 19))
                            {
                                tilemapFloors4.SetTile(i, j, 0, realFloorNum + 15);
                            }
                        }

                    }
                    // A base+10 tile needs both diagonals on the same x side, either both +x or
                    // both -x, to be in the base+15 to base+19 range before it becomes base+15.
                    if (currentTile == realFloorNum + 10)
                    {
                        if ((tilemapFloors4.GetTile(i, j, 0) != -1) && (tilemapFloors4.GetTile(i + 1, j + 1, 0) >= realFloorNum + 15 && tilemapFloors4.GetTile(i + 1, j + 1, 0) <= realFloorNum + 19) && (tilemapFloors4.GetTile(i + 1, j - 1, 0) >= realFloorNum + 15 && tilemapFloors4.GetTile(i + 1, j - 1, 0) <= realFloorNum + 19))
                        {
                            tilemapFloors4.SetTile(i, j, 0, realFloorNum + 15);
                        }
                        if ((tilemapFloors4.GetTile(i, j, 0) != -1) && (tilemapFloors4.GetTile(i - 1, j + 1, 0) >= realFloorNum + 15 && tilemapFloors4.GetTile(i - 1, j + 1, 0) <= realFloorNum + 19) && (tilemapFloors4.GetTile(i - 1, j - 1, 0) >= realFloorNum + 15 && tilemapFloors4.GetTile(i - 1, j - 1, 0) <= realFloorNum + 19))
                        {
                            tilemapFloors4.SetTile(i, j, 0, realFloorNum + 15);
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Decides by the stored material alone, without reading any tilemap, so it can disagree with
    /// the coordinate overloads whenever a cell's material and wall tile don't match.
    /// </summary>
    public bool WallExist(TileData myTileData)
    {
        if (myTileData.wallMaterial == wallMaterialType.None)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Uses the None mode: true only when tilemapWalls holds a tile at (x, y).
    /// </summary>
    public bool WallExist(int x, int y)
    {
        return WallExist(x, y, tileExistType.None);
    }

    /// <summary>
    /// Each mode asks a different question about the cell. SameType also requires the same wall
    /// material as the origX/origY cell. Shadow also counts Door and Window cells that have no wall
    /// tile. ShadowOtherWall looks for a wall tile of a different material than the origin cell.
    /// Coordinates are not range-checked.
    /// </summary>
    public bool WallExist(int x, int y, tileExistType type)
    {
        if (type == tileExistType.None)
        {
            if (tilemapWalls.GetTile(x, y, 0) != -1)
            {
                return true;
            }
            return false;
        }
        else if (type == tileExistType.SameType)
        {
            if (tilemapWalls.GetTile(x, y, 0) != -1 && tileArray[x, y].wallMaterial == tileArray[origX, origY].wallMaterial)
            {
                return true;
            }
            return false;
        }
        else if (type == tileExistType.Shadow)
        {
            if (tilemapWalls.GetTile(x, y, 0) != -1)
            {
                return true;
            }

            TileData checkedTile = tileArray[x, y];
            if ((checkedTile.wallMaterial == wallMaterialType.Door) || (checkedTile.wallMaterial == wallMaterialType.Window))
            {
                return true;
            }
            return false;
        }
        else if (type == tileExistType.ShadowOtherWall)
        {
            // A Door or Window on this cell or on the cell at x-1 rules the cell out before the
            // tile check. Reading x-1 means x must be at least 1.
            TileData checkedTile = tileArray[x, y];
            if ((checkedTile.wallMaterial == wallMaterialType.Door) || (checkedTile.wallMaterial == wallMaterialType.Window))
            {
                return false;
            }

            TileData checkedTile2 = tileArray[x - 1, y];
            if ((checkedTile2.wallMaterial == wallMaterialType.Door) || (checkedTile2.wallMaterial == wallMaterialType.Window))
            {
                return false;
            }

            // True only when a wall tile is present and its material differs from the origin
            // cell's material.
            if (tilemapWalls.GetTile(x, y, 0) != -1 && checkedTile.wallMaterial != tileArray[origX, origY].wallMaterial)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Shorthand for layer 0 in None mode.
    /// </summary>
    public bool FloorExist(int x, int y)
    {
        bool result = FloorExist(x, y, tileExistType.None, 0);
        return result;
    }

    public bool FloorExist(int x, int y, int layerNum)
    {
        bool result = FloorExist(x, y, tileExistType.None, layerNum);
        return result;
    }

    /// <summary>
    /// Chooses the tilemap and the matching TileData field from the layer number: 0 uses
    /// tilemapFloors and floorMaterial, 3 uses tilemapFloors3 and floorMaterial3, and 4 uses
    /// tilemapFloors4 and floorMaterial4. Any other layer, including 2, returns false. The Shadow
    /// modes act like None here.
    /// </summary>
    public bool FloorExist(int x, int y, tileExistType type, int layerNum)
    {
        if (layerNum == 0)
        {
            if (type == tileExistType.SameType)
            {
                if (tilemapFloors.GetTile(x, y, 0) != -1 && tileArray[x, y].floorMaterial == tileArray[origX, origY].floorMaterial)
                {
                    return true;
                }
                return false;
            }
            else if (tilemapFloors.GetTile(x, y, 0) != -1)
            {
                return true;
            }
            return false;
        }


        if (layerNum == 3)
        {
            if (type == tileExistType.SameType)
            {
                if (tilemapFloors3.GetTile(x, y, 0) != -1 && tileArray[x, y].floorMaterial3 == tileArray[origX, origY].floorMaterial3)
                {
                    return true;
                }
                return false;
            }
            else if (tilemapFloors3.GetTile(x, y, 0) != -1)
            {
                return true;
            }
            return false;
        }

        if (layerNum == 4)
        {
            TileData checkedTile = tileArray[x, y];
            TileData origTile = tileArray[origX, origY];
            if (type == tileExistType.SameType)
            {
                // On layer 4, SameType also requires the same direction as the origin cell, so
                // matching material that faces another way does not count as joined.
                if ((tilemapFloors4.GetTile(x, y, 0) != -1) && (checkedTile.floorMaterial4 == origTile.floorMaterial4) && (checkedTile.direction == origTile.direction))
                {
                    return true;
                }
                return false;
            }
            else if (tilemapFloors4.GetTile(x, y, 0) != -1)
            {
                return true;
            }
            return false;
        }

        // Reached only for layer numbers other than 0, 3 and 4.
        return false;

    }

    /// <summary>
    /// Writes a wall tile index built from tileNum. For tileNum 1, the result is 1 plus the cell's
    /// wallMaterialOffset plus a random pick parsed as an int, which throws if the picked string is
    /// not an integer. Above 3 the result is tileNum+4 with no material offset, so 5 becomes 9
    /// whatever the material. Any other value, such as 2 with an offset of 40, becomes tileNum plus
    /// the offset, giving 42.
    /// </summary>
    public void setWall(int x, int y, int tileNum)
    {
        TileData localTileData = tileArray[x, y];
        if (tileNum == 1)
        {
            tilemapWalls.SetTile(x, y, 0, tileNum + localTileData.wallMaterialOffset + int.Parse(gc.rnd.RandomSelect("WallTiles", "RandomFloorsWalls")));
        }
        else if (tileNum > 3)
        {
            tilemapWalls.SetTile(x, y, 0, tileNum + 4);
        }
        else
        {
            tilemapWalls.SetTile(x, y, 0, tileNum + localTileData.wallMaterialOffset);
        }

        // This reads the previous tileNum before it is overwritten below. When that earlier value
        // was 13, 14, 15, 22, 23, 26 or 27, the wall top at this cell is reset through
        // setWallTopSameY with -1. Swapping the order would test the new value instead.
        int storedNum = tileArray[x, y].wallTileBeforeOffset;
       
        if (storedNum == 13 || storedNum == 14 || storedNum == 15 || storedNum == 22 || storedNum == 23 || storedNum == 26 || storedNum == 27 )
        {
            setWallTopSameY(x, y, -1);
        }

        // Stores the raw tileNum without the offsets, so the next call compares against that value
        // and not against the tile index written above.
        localTileData.wallTileBeforeOffset = tileNum;
    }


    /// <summary>
    /// Selects how WallExist and FloorExist judge a cell. Only WallExist distinguishes Shadow and
    /// ShadowOtherWall.
    /// </summary>
    public enum tileExistType {
        None,
        SameType,
        Shadow,
        ShadowOtherWall
    }
}
