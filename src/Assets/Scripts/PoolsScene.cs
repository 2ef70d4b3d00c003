/*
 * Keeps reusable pools of wall tiles, ObjectReal props and agents, so levels can be built and torn
 * down without destroying and re-creating GameObjects. It also registers the network spawn
 * handlers that route client-side spawns through those pools. Each pool pairs a list of instances
 * with a count and an iterator that says how many entries from the front are in use: spawning
 * takes the entry at the iterator, or instantiates one when the iterator has reached the count,
 * and resetting walks the in-use prefix, deactivates and reverts each entry, and lowers the
 * iterator. Removing a single live ObjectReal or agent resets it and moves it to the end of its
 * lists, so the in-use entries stay at the front. Awake must run before any wall is spawned,
 * because it builds the size and offset tables and the hundred wall slots. Multiplayer games on,
 * or just back from, the home base level use separate local pools for agents and ObjectReals,
 * chosen by the same test in spawn, reset and remove.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public partial class PoolsScene : MonoBehaviour
{
    /// <summary>
    /// Matches the shape of the unspawn handlers registered in Start: one spawned GameObject in,
    /// nothing returned.
    /// </summary>
    public delegate void UnSpawnDelegate(GameObject spawned);

    #region Variables

    /// <summary>
    /// Scene-wide instance. Awake sets it only when gc.loadPoolsScene is true, and a second
    /// PoolsScene that arrives while it is set destroys its own GameObject instead of replacing it.
    /// </summary>
    public static PoolsScene poolsScene;
    /// <summary>
    /// Controller cached in Awake. Nearly every spawn, reset and remove decision below reads its
    /// mode flags: multiplayerMode, serverPlayer, clientControlling, levelType,
    /// justCameFromHomeBase, levelTransitioning and consoleVersion.
    /// </summary>
    private GameController gc;
    /// <summary>
    /// Cached from gc.gameResources in Awake.
    /// </summary>
    private GameResources gr;

    //Light Obstacle Sprite
    public Sprite LightObstacle;

    /// <summary>
    /// Number of wall size entries in wallSize and wallInitial, set to 10 in Awake. It is also the
    /// number of lists DoInstantiate fills.
    /// </summary>
    [HideInInspector]
    public int numWallTypes;
    /// <summary>
    /// Number of entries in wallOffset, set to 8 in Awake. SpawnWall maps a match at index k to
    /// offset code k + 1 and leaves 0 for no match.
    /// </summary>
    [HideInInspector]
    public int numWallOffsets;
    /// <summary>
    /// Slot count for the arrays keyed by size and offset, 100 from Awake. SpawnWall's key is size
    /// index times 10 plus offset code, so the largest key is 9 * 10 + 8 = 98 and every key fits.
    /// </summary>
    [HideInInspector]
    public int bigNumWalls;

    /// <summary>
    /// Per size index, how many walls DoInstantiate pre-creates; the values come from the switch in
    /// Awake.
    /// </summary>
    [HideInInspector]
    public int[] wallInitial;
    /// <summary>
    /// Per key, how many walls exist in wallList[key]. It grows by one each time SpawnWall or
    /// DoInstantiate instantiates into that slot and is never lowered here.
    /// </summary>
    [HideInInspector]
    public int[] wallCount;
    /// <summary>
    /// Per key, how many walls from the front of wallList[key] are in use. SpawnWall hands out the
    /// entry at this index and advances it; ResetPool deactivates entries 0 to iterator - 1 and
    /// sets it back to 0.
    /// </summary>
    [HideInInspector]
    public int[] wallIterator;
    /// <summary>
    /// Per key, the prefab SpawnWall chose most recently; each call overwrites it.
    /// </summary>
    [HideInInspector]
    public GameObject[] wallPrefabs;
    /// <summary>
    /// Tile sizes that SpawnWall compares TileData.wallSize against; the matching index becomes the
    /// tens part of the key.
    /// </summary>
    [HideInInspector]
    public Vector2[] wallSize;
    /// <summary>
    /// Offsets that SpawnWall compares TileData.wallOffset against; a match at index k becomes the
    /// units part, k + 1.
    /// </summary>
    [HideInInspector]
    public Vector2[] wallOffset;
    /// <summary>
    /// Per key, the instantiated walls. Entries below wallIterator[key] are placed in the level;
    /// the rest are inactive and ready for reuse.
    /// </summary>
    [HideInInspector]
    public List<GameObject>[] wallList;
    /// <summary>
    /// Per key, the SpriteRenderer on each wall's LightObstacle child. SpawnWall appends one
    /// alongside each new wall, but only when lights are on (not console and not NLWalls), and
    /// ResetPool restores them.
    /// </summary>
    [HideInInspector]
    public List<SpriteRenderer>[] wallLightObstacleList;
    /// <summary>
    /// Prefab grid hidden from the Inspector. wallPrefabN is the base prefab for size index N - 1,
    /// and the _k suffix is the variant for offset index k - 1. SpawnWall picks from this grid
    /// unless consoleVersion or NLWalls is set.
    /// </summary>
    [HideInInspector]
    public GameObject wallPrefab1;
    [HideInInspector]
    public GameObject wallPrefab2;
    [HideInInspector]
    public GameObject wallPrefab3;
    [HideInInspector]
    public GameObject wallPrefab4;
    [HideInInspector]
    public GameObject wallPrefab5;
    [HideInInspector]
    public GameObject wallPrefab6;
    [HideInInspector]
    public GameObject wallPrefab7;
    [HideInInspector]
    public GameObject wallPrefab8;
    [HideInInspector]
    public GameObject wallPrefab9;
    [HideInInspector]
    public GameObject wallPrefab10;
    [HideInInspector]
    public GameObject wallPrefab1_1;
    [HideInInspector]
    public GameObject wallPrefab2_1;
    [HideInInspector]
    public GameObject wallPrefab3_1;
    [HideInInspector]
    public GameObject wallPrefab4_1;
    [HideInInspector]
    public GameObject wallPrefab5_1;
    [HideInInspector]
    public GameObject wallPrefab6_1;
    [HideInInspector]
    public GameObject wallPrefab7_1;
    [HideInInspector]
    public GameObject wallPrefab8_1;
    [HideInInspector]
    public GameObject wallPrefab9_1;
    [HideInInspector]
    public GameObject wallPrefab10_1;
    [HideInInspector]
    public GameObject wallPrefab1_2;
    [HideInInspector]
    public GameObject wallPrefab2_2;
    [HideInInspector]
    public GameObject wallPrefab3_2;
    [HideInInspector]
    public GameObject wallPrefab4_2;
    [HideInInspector]
    public GameObject wallPrefab5_2;
    [HideInInspector]
    public GameObject wallPrefab6_2;
    [HideInInspector]
    public GameObject wallPrefab7_2;
    [HideInInspector]
    public GameObject wallPrefab8_2;
    [HideInInspector]
    public GameObject wallPrefab9_2;
    [HideInInspector]
    public GameObject wallPrefab10_2;
    [HideInInspector]
    public GameObject wallPrefab1_3;
    [HideInInspector]
    public GameObject wallPrefab2_3;
    [HideInInspector]
    public GameObject wallPrefab3_3;
    [HideInInspector]
    public GameObject wallPrefab4_3;
    [HideInInspector]
    public GameObject wallPrefab5_3;
    [HideInInspector]
    public GameObject wallPrefab6_3;
    [HideInInspector]
    public GameObject wallPrefab7_3;
    [HideInInspector]
    public GameObject wallPrefab8_3;
    [HideInInspector]
    public GameObject wallPrefab9_3;
    [HideInInspector]
    public GameObject wallPrefab10_3;
    [HideInInspector]
    public GameObject wallPrefab1_4;
    [HideInInspector]
    public GameObject wallPrefab2_4;
    [HideInInspector]
    public GameObject wallPrefab3_4;
    [HideInInspector]
    public GameObject wallPrefab4_4;
    [HideInInspector]
    public GameObject wallPrefab5_4;
    [HideInInspector]
    public GameObject wallPrefab6_4;
    [HideInInspector]
    public GameObject wallPrefab7_4;
    [HideInInspector]
    public GameObject wallPrefab8_4;
    [HideInInspector]
    public GameObject wallPrefab9_4;
    [HideInInspector]
    public GameObject wallPrefab10_4;
    [HideInInspector]
    public GameObject wallPrefab1_5;
    [HideInInspector]
    public GameObject wallPrefab2_5;
    [HideInInspector]
    public GameObject wallPrefab3_5;
    [HideInInspector]
    public GameObject wallPrefab4_5;
    [HideInInspector]
    public GameObject wallPrefab5_5;
    [HideInInspector]
    public GameObject wallPrefab6_5;
    [HideInInspector]
    public GameObject wallPrefab7_5;
    [HideInInspector]
    public GameObject wallPrefab8_5;
    [HideInInspector]
    public GameObject wallPrefab9_5;
    [HideInInspector]
    public GameObject wallPrefab10_5;
    [HideInInspector]
    public GameObject wallPrefab1_6;
    [HideInInspector]
    public GameObject wallPrefab2_6;
    [HideInInspector]
    public GameObject wallPrefab3_6;
    [HideInInspector]
    public GameObject wallPrefab4_6;
    [HideInInspector]
    public GameObject wallPrefab5_6;
    [HideInInspector]
    public GameObject wallPrefab6_6;
    [HideInInspector]
    public GameObject wallPrefab7_6;
    [HideInInspector]
    public GameObject wallPrefab8_6;
    [HideInInspector]
    public GameObject wallPrefab9_6;
    [HideInInspector]
    public GameObject wallPrefab10_6;
    [HideInInspector]
    public GameObject wallPrefab1_7;
    [HideInInspector]
    public GameObject wallPrefab2_7;
    [HideInInspector]
    public GameObject wallPrefab3_7;
    [HideInInspector]
    public GameObject wallPrefab4_7;
    [HideInInspector]
    public GameObject wallPrefab5_7;
    [HideInInspector]
    public GameObject wallPrefab6_7;
    [HideInInspector]
    public GameObject wallPrefab7_7;
    [HideInInspector]
    public GameObject wallPrefab8_7;
    [HideInInspector]
    public GameObject wallPrefab9_7;
    [HideInInspector]
    public GameObject wallPrefab10_7;
    [HideInInspector]
    public GameObject wallPrefab1_8;
    [HideInInspector]
    public GameObject wallPrefab2_8;
    [HideInInspector]
    public GameObject wallPrefab3_8;
    [HideInInspector]
    public GameObject wallPrefab4_8;
    [HideInInspector]
    public GameObject wallPrefab5_8;
    [HideInInspector]
    public GameObject wallPrefab6_8;
    [HideInInspector]
    public GameObject wallPrefab7_8;
    [HideInInspector]
    public GameObject wallPrefab8_8;
    [HideInInspector]
    public GameObject wallPrefab9_8;
    [HideInInspector]
    public GameObject wallPrefab10_8;
    /// <summary>
    /// The same grid for the NL variants, picked whenever gc.consoleVersion or NLWalls is true.
    /// With either flag set, SpawnWall and ResetPool also skip the LightObstacle child.
    /// </summary>
    [HideInInspector]
    public GameObject wallPrefab1_NL;
    [HideInInspector]
    public GameObject wallPrefab2_NL;
    [HideInInspector]
    public GameObject wallPrefab3_NL;
    [HideInInspector]
    public GameObject wallPrefab4_NL;
    [HideInInspector]
    public GameObject wallPrefab5_NL;
    [HideInInspector]
    public GameObject wallPrefab6_NL;
    [HideInInspector]
    public GameObject wallPrefab7_NL;
    [HideInInspector]
    public GameObject wallPrefab8_NL;
    [HideInInspector]
    public GameObject wallPrefab9_NL;
    [HideInInspector]
    public GameObject wallPrefab10_NL;
    [HideInInspector]
    public GameObject wallPrefab1_NL_1;
    [HideInInspector]
    public GameObject wallPrefab2_NL_1;
    [HideInInspector]
    public GameObject wallPrefab3_NL_1;
    [HideInInspector]
    public GameObject wallPrefab4_NL_1;
    [HideInInspector]
    public GameObject wallPrefab5_NL_1;
    [HideInInspector]
    public GameObject wallPrefab6_NL_1;
    [HideInInspector]
    public GameObject wallPrefab7_NL_1;
    [HideInInspector]
    public GameObject wallPrefab8_NL_1;
    [HideInInspector]
    public GameObject wallPrefab9_NL_1;
    [HideInInspector]
    public GameObject wallPrefab10_NL_1;
    [HideInInspector]
    public GameObject wallPrefab1_NL_2;
    [HideInInspector]
    public GameObject wallPrefab2_NL_2;
    [HideInInspector]
    public GameObject wallPrefab3_NL_2;
    [HideInInspector]
    public GameObject wallPrefab4_NL_2;
    [HideInInspector]
    public GameObject wallPrefab5_NL_2;
    [HideInInspector]
    public GameObject wallPrefab6_NL_2;
    [HideInInspector]
    public GameObject wallPrefab7_NL_2;
    [HideInInspector]
    public GameObject wallPrefab8_NL_2;
    [HideInInspector]
    public GameObject wallPrefab9_NL_2;
    [HideInInspector]
    public GameObject wallPrefab10_NL_2;
    [HideInInspector]
    public GameObject wallPrefab1_NL_3;
    [HideInInspector]
    public GameObject wallPrefab2_NL_3;
    [HideInInspector]
    public GameObject wallPrefab3_NL_3;
    [HideInInspector]
    public GameObject wallPrefab4_NL_3;
    [HideInInspector]
    public GameObject wallPrefab5_NL_3;
    [HideInInspector]
    public GameObject wallPrefab6_NL_3;
    [HideInInspector]
    public GameObject wallPrefab7_NL_3;
    [HideInInspector]
    public GameObject wallPrefab8_NL_3;
    [HideInInspector]
    public GameObject wallPrefab9_NL_3;
    [HideInInspector]
    public GameObject wallPrefab10_NL_3;
    [HideInInspector]
    public GameObject wallPrefab1_NL_4;
    [HideInInspector]
    public GameObject wallPrefab2_NL_4;
    [HideInInspector]
    public GameObject wallPrefab3_NL_4;
    [HideInInspector]
    public GameObject wallPrefab4_NL_4;
    [HideInInspector]
    public GameObject wallPrefab5_NL_4;
    [HideInInspector]
    public GameObject wallPrefab6_NL_4;
    [HideInInspector]
    public GameObject wallPrefab7_NL_4;
    [HideInInspector]
    public GameObject wallPrefab8_NL_4;
    [HideInInspector]
    public GameObject wallPrefab9_NL_4;
    [HideInInspector]
    public GameObject wallPrefab10_NL_4;
    [HideInInspector]
    public GameObject wallPrefab1_NL_5;
    [HideInInspector]
    public GameObject wallPrefab2_NL_5;
    [HideInInspector]
    public GameObject wallPrefab3_NL_5;
    [HideInInspector]
    public GameObject wallPrefab4_NL_5;
    [HideInInspector]
    public GameObject wallPrefab5_NL_5;
    [HideInInspector]
    public GameObject wallPrefab6_NL_5;
    [HideInInspector]
    public GameObject wallPrefab7_NL_5;
    [HideInInspector]
    public GameObject wallPrefab8_NL_5;
    [HideInInspector]
    public GameObject wallPrefab9_NL_5;
    [HideInInspector]
    public GameObject wallPrefab10_NL_5;
    [HideInInspector]
    public GameObject wallPrefab1_NL_6;
    [HideInInspector]
    public GameObject wallPrefab2_NL_6;
    [HideInInspector]
    public GameObject wallPrefab3_NL_6;
    [HideInInspector]
    public GameObject wallPrefab4_NL_6;
    [HideInInspector]
    public GameObject wallPrefab5_NL_6;
    [HideInInspector]
    public GameObject wallPrefab6_NL_6;
    [HideInInspector]
    public GameObject wallPrefab7_NL_6;
    [HideInInspector]
    public GameObject wallPrefab8_NL_6;
    [HideInInspector]
    public GameObject wallPrefab9_NL_6;
    [HideInInspector]
    public GameObject wallPrefab10_NL_6;
    [HideInInspector]
    public GameObject wallPrefab1_NL_7;
    [HideInInspector]
    public GameObject wallPrefab2_NL_7;
    [HideInInspector]
    public GameObject wallPrefab3_NL_7;
    [HideInInspector]
    public GameObject wallPrefab4_NL_7;
    [HideInInspector]
    public GameObject wallPrefab5_NL_7;
    [HideInInspector]
    public GameObject wallPrefab6_NL_7;
    [HideInInspector]
    public GameObject wallPrefab7_NL_7;
    [HideInInspector]
    public GameObject wallPrefab8_NL_7;
    [HideInInspector]
    public GameObject wallPrefab9_NL_7;
    [HideInInspector]
    public GameObject wallPrefab10_NL_7;
    [HideInInspector]
    public GameObject wallPrefab1_NL_8;
    [HideInInspector]
    public GameObject wallPrefab2_NL_8;
    [HideInInspector]
    public GameObject wallPrefab3_NL_8;
    [HideInInspector]
    public GameObject wallPrefab4_NL_8;
    [HideInInspector]
    public GameObject wallPrefab5_NL_8;
    [HideInInspector]
    public GameObject wallPrefab6_NL_8;
    [HideInInspector]
    public GameObject wallPrefab7_NL_8;
    [HideInInspector]
    public GameObject wallPrefab8_NL_8;
    [HideInInspector]
    public GameObject wallPrefab9_NL_8;
    [HideInInspector]
    public GameObject wallPrefab10_NL_8;
    /// <summary>
    /// Per-material wall prefabs, lists, iterators and counts. Awake assigns the matching *Initial
    /// values, while the wall spawning and reset code below works through the arrays keyed by size
    /// and offset instead.
    /// </summary>
    public GameObject wallNormalPrefab;
    public GameObject wallNormalFrontPrefab;
    public GameObject wallBorderPrefab;
    public GameObject wallBorderFrontPrefab;
    public GameObject wallWoodPrefab;
    public GameObject wallWoodFrontPrefab;
    public GameObject wallSteelPrefab;
    public GameObject wallSteelFrontPrefab;
    public GameObject wallGlassPrefab;
    public GameObject wallGlassFrontPrefab;
    public GameObject wallNormalNoLightPrefab;
    public GameObject wallNormalFrontNoLightPrefab;
    public GameObject wallBorderNoLightPrefab;
    public GameObject wallBorderFrontNoLightPrefab;
    public GameObject wallWoodNoLightPrefab;
    public GameObject wallWoodFrontNoLightPrefab;
    public GameObject wallSteelNoLightPrefab;
    public GameObject wallSteelFrontNoLightPrefab;
    public GameObject wallGlassNoLightPrefab;
    public GameObject wallGlassFrontNoLightPrefab;
    public List<GameObject> wallNormalList = new List<GameObject>();
    public List<GameObject> wallNormalFrontList = new List<GameObject>();
    public List<GameObject> wallBorderList = new List<GameObject>();
    public List<GameObject> wallBorderFrontList = new List<GameObject>();
    public List<GameObject> wallWoodList = new List<GameObject>();
    public List<GameObject> wallWoodFrontList = new List<GameObject>();
    public List<GameObject> wallSteelList = new List<GameObject>();
    public List<GameObject> wallSteelFrontList = new List<GameObject>();
    public List<GameObject> wallGlassList = new List<GameObject>();
    public List<GameObject> wallGlassFrontList = new List<GameObject>();
    public List<SpriteRenderer> wallNormalLightObstacleList = new List<SpriteRenderer>();
    public List<SpriteRenderer> wallNormalLightObstacleFrontList = new List<SpriteRenderer>();
    public List<SpriteRenderer> wallBorderLightObstacleList = new List<SpriteRenderer>();
    public List<SpriteRenderer> wallBorderLightObstacleFrontList = new List<SpriteRenderer>();
    public List<SpriteRenderer> wallWoodLightObstacleList = new List<SpriteRenderer>();
    public List<SpriteRenderer> wallWoodLightObstacleFrontList = new List<SpriteRenderer>();
    public List<SpriteRenderer> wallSteelLightObstacleList = new List<SpriteRenderer>();
    public List<SpriteRenderer> wallSteelLightObstacleFrontList = new List<SpriteRenderer>();
    public List<SpriteRenderer> wallGlassLightObstacleList = new List<SpriteRenderer>();
    public List<SpriteRenderer> wallGlassLightObstacleFrontList = new List<SpriteRenderer>();
    public int wallNormalIterator;
    public int wallNormalFrontIterator;
    public int wallBorderIterator;
    public int wallBorderFrontIterator;
    public int wallWoodIterator;
    public int wallWoodFrontIterator;
    public int wallSteelIterator;
    public int wallSteelFrontIterator;
    public int wallGlassIterator;
    public int wallGlassFrontIterator;
    /// <summary>
    /// Set true in Awake when this instance becomes the singleton, and again at the end of
    /// DoInstantiate.
    /// </summary>
    public bool poolLoaded;
    private Transform tr;
    /// <summary>
    /// Parent for every wall instance: the WallsPool child, found in Awake.
    /// </summary>
    private Transform wallsPoolTr;
    /// <summary>
    /// The ObjectRealsPool child, looked up in Awake the same way.
    /// </summary>
    private Transform objectRealsPoolTr;
    public int wallNormalCount;
    public int wallNormalFrontCount;
    public int wallBorderCount;
    public int wallBorderFrontCount;
    public int wallWoodCount;
    public int wallWoodFrontCount;
    public int wallSteelCount;
    public int wallSteelFrontCount;
    public int wallGlassCount;
    public int wallGlassFrontCount;
    public int wallNormalInitial;
    public int wallNormalFrontInitial;
    public int wallBorderInitial;
    public int wallBorderFrontInitial;
    public int wallWoodInitial;
    public int wallWoodFrontInitial;
    public int wallSteelInitial;
    public int wallSteelFrontInitial;
    public int wallGlassInitial;
    public int wallGlassFrontInitial;
    /// <summary>
    /// Maps an ObjectReal prefab's asset id, as a string, to the prefab. Start fills it, and
    /// SpawnObjectRealClient reads it to pick the prefab for a client spawn.
    /// </summary>
    public Dictionary<string, GameObject> objectRealAssetIDDic = new Dictionary<string, GameObject>();

    // ObjectReal AssetID
    public NetworkHash128[] objectRealAssetId;

    //Pool walls
    public bool NLWalls;

    #region Agent Pooling
    /// <summary>
    /// Main agent pool. agentListGo and agentList are parallel lists of the same instances,
    /// agentCount tracks their length, and agentIterator counts how many from the front are in use.
    /// </summary>
    public int agentIterator;
    public int agentCount;
    public List<GameObject> agentListGo = new List<GameObject>();
    public List<Agent> agentList = new List<Agent>();
    /// <summary>
    /// A separate pool with the same layout, used for non-object agents when a multiplayer game is
    /// on the home base level or has just left it.
    /// </summary>
    public int agentLocalIterator;
    public int agentLocalCount;
    public List<GameObject> agentLocalListGo = new List<GameObject>();
    public List<Agent> agentLocalList = new List<Agent>();
    /// <summary>
    /// Pool for agents spawned under the name ObjectAgent, with the same layout;
    /// DoInstantiateAgents pre-fills it.
    /// </summary>
    public int objectAgentIterator;
    public int objectAgentCount;
    public List<GameObject> objectAgentListGo = new List<GameObject>();
    public List<Agent> objectAgentList = new List<Agent>();
    #endregion

    #region ObjectReal Pooling
    /// <summary>
    /// ObjectReal pools keyed by the name passed to SpawnObjectReal. RemoveObjectReal looks them up
    /// by ObjectReal.objectName, so the two must agree.
    /// </summary>
    public Dictionary<string, ObjectRealPool> objectRealPoolDic = new Dictionary<string, ObjectRealPool>();
    /// <summary>
    /// The same, for multiplayer games whose levelType is HomeBase or that have
    /// justCameFromHomeBase set.
    /// </summary>
    public Dictionary<string, ObjectRealPool> objectRealLocalPoolDic = new Dictionary<string, ObjectRealPool>();
    #endregion

    #endregion



    #region Setup
    /// <summary>
    /// Reads the controller, sets the pool sizes and builds the wall lookup tables. The singleton
    /// part runs only when gc.loadPoolsScene is set, but the tables and lists are built either way,
    /// so SpawnWall has its arrays even when that flag is off.
    /// </summary>
    void Awake()
    {
        // GameController.gameController must already be set, because gr and every later branch
        // read through gc.
        gc = GameController.gameController;
        gr = gc.gameResources;

        // Sizes for the per-material pools; nothing else in Awake reads them.
        wallNormalInitial = 1000;
        wallNormalFrontInitial = 1000;
        wallBorderInitial = 1500;
        wallBorderFrontInitial = 1500;
        wallWoodInitial = 500;
        wallWoodFrontInitial = 500;
        wallSteelInitial = 500;
        wallSteelFrontInitial = 500;
        wallGlassInitial = 500;
        wallGlassFrontInitial = 500;

        if (gc.loadPoolsScene)
        {
            // Destroy is deferred to the end of the frame, so the duplicate still runs the table
            // setup below on its own fields, while poolsScene keeps pointing at the first
            // instance.
            if (poolsScene != this && poolsScene != null)
            {
                // Destory Duplicate
                Destroy(gameObject);
            }
            else
            {
                poolsScene = this;

                tr = transform;
                // Find returns null when the child is missing, and reading .transform on that null
                // throws. Awake then stops before poolLoaded is set and before the wall tables are
                // built.
                wallsPoolTr = tr.Find("WallsPool").transform;
                objectRealsPoolTr = tr.Find("ObjectRealsPool").transform;

                // Marks that the singleton and its pool parents are in place.
                poolLoaded = true;
            }
        }

        // Ten sizes, eight offsets and 100 key slots; bigNumWalls explains why 100 covers every
        // key.
        numWallTypes = 10;
        numWallOffsets = 8;
        bigNumWalls = 100;

        // wallInitial and wallSize are indexed by size only, while the count, iterator, prefab and
        // list arrays are indexed by the combined key.
        wallInitial = new int[numWallTypes];

        wallCount = new int[bigNumWalls];
        wallIterator = new int[bigNumWalls];
        wallPrefabs = new GameObject[bigNumWalls];
        wallSize = new Vector2[numWallTypes];
        wallOffset = new Vector2[numWallOffsets];

        wallList = new List<GameObject>[bigNumWalls];
        wallLightObstacleList = new List<SpriteRenderer>[bigNumWalls];

        // Every key gets an empty list up front, so SpawnWall and ResetPool can index any slot
        // from 0 to 99 without a null check.
        for (int i = 0; i < bigNumWalls; ++i)
        {
            wallList[i] = new List<GameObject>();
            wallLightObstacleList[i] = new List<SpriteRenderer>();
        }

        // Fills wallSize and wallInitial per size index. Sizes 0 and 3 get the largest initial
        // counts (1000 each) and size 9 the smallest (10), 4310 walls across the ten entries.
        for (int i = 0; i < numWallTypes; ++i)
        {
            switch (i)
            {
                case 0:
                    wallSize[i] = new Vector2(0.641f, 0.44f);
                    wallInitial[i] = 1000;
                    break;
                case 1:
                    wallSize[i] = new Vector2(0.52f, 0.44f);
                    wallInitial[i] = 400;
                    break;
                case 2:
                    wallSize[i] = new Vector2(0.641f, 0.72f);
                    wallInitial[i] = 600;
                    break;
                case 3:
                    wallSize[i] = new Vector2(0.52f, 0.72f);
                    wallInitial[i] = 1000;
                    break;
                case 4:
                    wallSize[i] = new Vector2(0.52f, 0.88f);
                    wallInitial[i] = 100;
                    break;
                case 5:
                    wallSize[i] = new Vector2(0.4f, 0.72f);
                    wallInitial[i] = 700;
                    break;
                case 6:
                    wallSize[i] = new Vector2(0.4f, 0.64f);
                    wallInitial[i] = 100;
                    break;
                case 7:
                    wallSize[i] = new Vector2(0.4f, 0.88f);
                    wallInitial[i] = 300;
                    break;
                case 8:
                    wallSize[i] = new Vector2(0.4f, 0.44f);
                    wallInitial[i] = 100;
                    break;
                case 9:
                    wallSize[i] = new Vector2(0.4f, 0.48f);
                    wallInitial[i] = 10;
                    break;
            }
        }

        // Offset table. SpawnWall turns a match at index k into offset code k + 1; for example, a
        // tile offset of (0, 0.1) matches index 2 and gives code 3.
        for (int i = 0; i < numWallOffsets; ++i)
        {
            switch (i)
            {
                case 0:
                    wallOffset[i] = new Vector2(0.06f, 0.04f);
                    break;
                case 1:
                    wallOffset[i] = new Vector2(0f, 0.04f);
                    break;
                case 2:
                    wallOffset[i] = new Vector2(0f, 0.1f);
                    break;
                case 3:
                    wallOffset[i] = new Vector2(-0.06f, 0.04f);
                    break;
                case 4:
                    wallOffset[i] = new Vector2(-0.06f, 0.1f);
                    break;
                case 5:
                    wallOffset[i] = new Vector2(0.06f, 0.1f);
                    break;
                case 6:
                    wallOffset[i] = new Vector2(0.06f, 0.24f);
                    break;
                case 7:
                    wallOffset[i] = new Vector2(0f, 0.24f);
                    break;
            }
        }
    }

    /// <summary>
    /// Registers client-side spawn and unspawn handlers with UNET's ClientScene, so that when the
    /// server spawns one of these prefabs, the client builds it from a pool instead of
    /// instantiating it directly. It reads gc.spawnerMain and gc.gameResources, so both must be
    /// ready by the time Start runs.
    /// </summary>
    void Start()
    {
        #region Register Network Prefabs
        // Each handler pair is keyed by the prefab's NetworkIdentity asset id, stored in the
        // matching property.
        agentAssetId = gc.spawnerMain.agentPrefab.GetComponent<NetworkIdentity>().assetId;
        ClientScene.RegisterSpawnHandler(agentAssetId, SpawnAgentClient, UnSpawnAgentClient);

        itemAssetID = gc.spawnerMain.itemPrefab.GetComponent<NetworkIdentity>().assetId;
        ClientScene.RegisterSpawnHandler(itemAssetID, SpawnItemClient, UnSpawnItemClient);

        factoryObjectAssetID = gc.spawnerMain.factoryObjectPrefab.GetComponent<NetworkIdentity>().assetId;
        ClientScene.RegisterSpawnHandler(factoryObjectAssetID, SpawnFactoryObjectClient, UnSpawnFactoryObjectClient);

        fireAssetID = gc.spawnerMain.firePrefab.GetComponent<NetworkIdentity>().assetId;
        ClientScene.RegisterSpawnHandler(fireAssetID, SpawnFireClient, UnSpawnFireClient);

        gasAssetID = gc.spawnerMain.gasPrefab.GetComponent<NetworkIdentity>().assetId;
        ClientScene.RegisterSpawnHandler(gasAssetID, SpawnGasClient, UnSpawnGasClient);
       
        #region ObjectReal
        // objectRealAssetId is parallel to objectPrefabList: slot i holds prefab i's asset id, or
        // stays at the default hash when that prefab has no NetworkIdentity.
        objectRealAssetId = new NetworkHash128[gc.gameResources.objectPrefabList.Count];
        for (int i = 0; i < gc.gameResources.objectPrefabList.Count; i++)
        {
            GameObject obj = gc.gameResources.objectPrefabList[i];
            NetworkIdentity objNetwork = obj.GetComponent<NetworkIdentity>();

            // Prefabs without a NetworkIdentity get no handler and no dictionary entry, so client
            // spawns for them are not routed through the pool.
            if (objNetwork != null)
            {
                objectRealAssetId[i] = objNetwork.assetId;

                // Keyed by the id's string form so that SpawnObjectRealClient can find the prefab
                // from the hash it receives. Dictionary.Add throws if two prefabs share an asset
                // id, which stops the loop and leaves later prefabs unregistered.
                objectRealAssetIDDic.Add(objNetwork.assetId.ToString(), obj);

                ClientScene.RegisterSpawnHandler(objectRealAssetId[i], SpawnObjectRealClient, UnSpawnObjectRealClient);
            }
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// Coroutine that pre-creates the base wall prefab for each size index i into wallList[i] and
    /// wallCount[i], for i from 0 to 9, spreading the work over frames. With the counts from Awake,
    /// that is 4310 inactive walls parked at (-100, -100) under WallsPool, after which poolLoaded
    /// is set.
    /// </summary>
    IEnumerator DoInstantiate()
    {
        // Time budget in real seconds: once more than 20 ms have passed since the last yield, the
        // loop yields to the next frame. realtimeSinceStartup is not scaled by Time.timeScale, so
        // the budget holds even when the game is slowed or paused.
        float maxFrameTime = 0.02f;
        float lastYieldTime = Time.realtimeSinceStartup;
        int instantiatedSinceYield = 0;
        Vector3 poolPosition = new Vector3(-100f, -100f, 0f);

        for (int i = 0; i < numWallTypes; ++i)
        {
            GameObject wallPrefabTemp = null;
            switch (i)
            {
                case 0:
                    // Console builds or NLWalls pick the NL prefab, the same choice SpawnWall
                    // makes.
                    if (gc.consoleVersion == true || NLWalls == true)
                    {
                        wallPrefabTemp = wallPrefab1_NL;
                    }
                    else
                    {
                        wallPrefabTemp = wallPrefab1;
                    }
                    break;
                case 1:
                    if (gc.consoleVersion == true || NLWalls == true)
                    {
                        wallPrefabTemp = wallPrefab2_NL;
                    }
                    else
                    {
                        wallPrefabTemp = wallPrefab2;
                    }
                    break;
                case 2:
                    if (gc.consoleVersion == true || NLWalls == true)
                    {
                        wallPrefabTemp = wallPrefab3_NL;
                    }
                    else
                    {
                        wallPrefabTemp = wallPrefab3;
                    }
                    break;
                case 3:
                    if (gc.consoleVersion == true || NLWalls == true)
                    {
                        wallPrefabTemp = wallPrefab4_NL;
                    }
                    else
                    {
                        wallPrefabTemp = wallPrefab4;
                    }
                    break;
                case 4:
                    if (gc.consoleVersion == true || NLWalls == true)
                    {
                        wallPrefabTemp = wallPrefab5_NL;
                    }
                    else
                    {
                        wallPrefabTemp = wallPrefab5;
                    }
                    break;
                case 5:
                    if (gc.consoleVersion == true || NLWalls == true)
                    {
                        wallPrefabTemp = wallPrefab6_NL;
                    }
                    else
                    {
                        wallPrefabTemp = wallPrefab6;
                    }
                    break;
                case 6:
                    if (gc.consoleVersion == true || NLWalls == true)
                    {
                        wallPrefabTemp = wallPrefab7_NL;
                    }
                    else
                    {
                        wallPrefabTemp = wallPrefab7;
                    }
                    break;
                case 7:
                    if (gc.consoleVersion == true || NLWalls == true)
                    {
                        wallPrefabTemp = wallPrefab8_NL;
                    }
                    else
                    {
                        wallPrefabTemp = wallPrefab8;
                    }
                    break;
                case 8:
                    if (gc.consoleVersion == true || NLWalls == true)
                    {
                        wallPrefabTemp = wallPrefab9_NL;
                    }
                    else
                    {
                        wallPrefabTemp = wallPrefab9;
                    }
                    break;
                case 9:
                    if (gc.consoleVersion == true || NLWalls == true)
                    {
                        wallPrefabTemp = wallPrefab10_NL;
                    }
                    else
                    {
                        wallPrefabTemp = wallPrefab10;
                    }
                    break;
            }

            for (int j = 0; j < wallInitial[i]; ++j)
            {
                // wallList[i][j] is the entry just added only when the list was empty before this
                // loop started.
                wallList[i].Add(Instantiate(wallPrefabTemp, poolPosition, Quaternion.identity, wallsPoolTr));

                wallList[i][j].SetActive(false);
                // Counting the instance makes it available, because SpawnWall reuses entries while
                // wallIterator is below wallCount.
                wallCount[i]++;
                instantiatedSinceYield++;

                #region Break
                // The elapsed real time is checked after each instantiation. For example, if 25
                // walls take 21 ms, the 25th triggers a yield, and the clock restarts when the
                // coroutine resumes.
                float currentTime = Time.realtimeSinceStartup;
                if (currentTime - lastYieldTime > maxFrameTime)
                {
                    // Yielding null resumes on the next frame.
                    yield return null;

                    lastYieldTime = Time.realtimeSinceStartup;
                    instantiatedSinceYield = 0;
                }
                #endregion
            }
        }

        // One more frame passes before poolLoaded is set.
        yield return null;

        poolLoaded = true;
    }

    /// <summary>
    /// Places one wall at myPos and returns it. The tile's wallSize and wallOffset choose a key
    /// (size index * 10 + offset code) and a prefab; the next free instance under that key is
    /// reused, or a new one is instantiated when all are in use. Material sets the physics layer
    /// and object name, and isFront only changes the name. The wall is activated and its
    /// Pathfinding.GraphUpdateScene applied.
    /// </summary>
    public GameObject SpawnWall(bool isFront, wallMaterialType myWallMaterial, Vector3 myPos, TileData myTileData)
    {
        Vector2 newWallSize = myTileData.wallSize;
        GameObject wallPrefab = null;
        int wallSizeInt = 0;
        int wallOffsetInt = 0;
        // Unity's Vector2 == is approximate, so the tile size has to sit within a tiny tolerance
        // of an entry in wallSize. The ten sizes are all distinct, so the order of these tests
        // does not change the result.
        if (newWallSize == wallSize[0])
        {
            // Offsets are tested in index order. A match at index k selects prefab variant _(k+1)
            // and sets wallOffsetInt to k + 1, and the same ladder repeats for every size below.
            if (myTileData.wallOffset == wallOffset[0])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab1_NL_1;
                }
                else
                {
                    wallPrefab = wallPrefab1_1;
                }
                wallOffsetInt = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab1_NL_2;
                }
                else
                {
                    wallPrefab = wallPrefab1_2;
                }
                wallOffsetInt = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab1_NL_3;
                }
                else
                {
                    wallPrefab = wallPrefab1_3;
                }
                wallOffsetInt = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab1_NL_4;
                }
                else
                {
                    wallPrefab = wallPrefab1_4;
                }
                wallOffsetInt = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab1_NL_5;
                }
                else
                {
                    wallPrefab = wallPrefab1_5;
                }
                wallOffsetInt = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab1_NL_6;
                }
                else
                {
                    wallPrefab = wallPrefab1_6;
                }
                wallOffsetInt = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab1_NL_7;
                }
                else
                {
                    wallPrefab = wallPrefab1_7;
                }
                wallOffsetInt = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab1_NL_8;
                }
                else
                {
                    wallPrefab = wallPrefab1_8;
                }
                wallOffsetInt = 8;
            }
            else
            {
                // No offset matched, so the plain base prefab is used and wallOffsetInt stays 0.
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab1_NL;
                }
                else
                {
                    wallPrefab = wallPrefab1;
                }
            }
            // Size index 0, so keys in this branch run from 0 (no offset) to 8.
            wallSizeInt = 0;
        }
        else if (newWallSize == wallSize[3])
        {
            if (myTileData.wallOffset == wallOffset[0])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab4_NL_1;
                }
                else
                {
                    wallPrefab = wallPrefab4_1;
                }
                wallOffsetInt = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab4_NL_2;
                }
                else
                {
                    wallPrefab = wallPrefab4_2;
                }
                wallOffsetInt = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab4_NL_3;
                }
                else
                {
                    wallPrefab = wallPrefab4_3;
                }
                wallOffsetInt = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab4_NL_4;
                }
                else
                {
                    wallPrefab = wallPrefab4_4;
                }
                wallOffsetInt = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab4_NL_5;
                }
                else
                {
                    wallPrefab = wallPrefab4_5;
                }
                wallOffsetInt = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab4_NL_6;
                }
                else
                {
                    wallPrefab = wallPrefab4_6;
                }
                wallOffsetInt = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab4_NL_7;
                }
                else
                {
                    wallPrefab = wallPrefab4_7;
                }
                wallOffsetInt = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab4_NL_8;
                }
                else
                {
                    wallPrefab = wallPrefab4_8;
                }
                wallOffsetInt = 8;
            }
            else
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab4_NL;
                }
                else
                {
                    wallPrefab = wallPrefab4;
                }
            }
            // Size index 3 gives keys 30 to 38. For example, offset (0, 0.1) matches
            // wallOffset[2], which gives code 3 and key 33.
            wallSizeInt = 3;
        }
        else if (newWallSize == wallSize[5])
        {
            if (myTileData.wallOffset == wallOffset[0])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab6_NL_1;
                }
                else
                {
                    wallPrefab = wallPrefab6_1;
                }
                wallOffsetInt = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab6_NL_2;
                }
                else
                {
                    wallPrefab = wallPrefab6_2;
                }
                wallOffsetInt = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab6_NL_3;
                }
                else
                {
                    wallPrefab = wallPrefab6_3;
                }
                wallOffsetInt = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab6_NL_4;
                }
                else
                {
                    wallPrefab = wallPrefab6_4;
                }
                wallOffsetInt = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab6_NL_5;
                }
                else
                {
                    wallPrefab = wallPrefab6_5;
                }
                wallOffsetInt = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab6_NL_6;
                }
                else
                {
                    wallPrefab = wallPrefab6_6;
                }
                wallOffsetInt = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab6_NL_7;
                }
                else
                {
                    wallPrefab = wallPrefab6_7;
                }
                wallOffsetInt = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab6_NL_8;
                }
                else
                {
                    wallPrefab = wallPrefab6_8;
                }
                wallOffsetInt = 8;
            }
            else
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab6_NL;
                }
                else
                {
                    wallPrefab = wallPrefab6;
                }
            }
            wallSizeInt = 5;
        }
        else if (newWallSize == wallSize[2])
        {
            if (myTileData.wallOffset == wallOffset[0])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab3_NL_1;
                }
                else
                {
                    wallPrefab = wallPrefab3_1;
                }
                wallOffsetInt = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab3_NL_2;
                }
                else
                {
                    wallPrefab = wallPrefab3_2;
                }
                wallOffsetInt = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab3_NL_3;
                }
                else
                {
                    wallPrefab = wallPrefab3_3;
                }
                wallOffsetInt = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab3_NL_4;
                }
                else
                {
                    wallPrefab = wallPrefab3_4;
                }
                wallOffsetInt = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab3_NL_5;
                }
                else
                {
                    wallPrefab = wallPrefab3_5;
                }
                wallOffsetInt = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab3_NL_6;
                }
                else
                {
                    wallPrefab = wallPrefab3_6;
                }
                wallOffsetInt = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab3_NL_7;
                }
                else
                {
                    wallPrefab = wallPrefab3_7;
                }
                wallOffsetInt = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab3_NL_8;
                }
                else
                {
                    wallPrefab = wallPrefab3_8;
                }
                wallOffsetInt = 8;
            }
            else
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab3_NL;
                }
                else
                {
                    wallPrefab = wallPrefab3;
                }
            }
            wallSizeInt = 2;
        }
        else if (newWallSize == wallSize[1])
        {
            if (myTileData.wallOffset == wallOffset[0])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab2_NL_1;
                }
                else
                {
                    wallPrefab = wallPrefab2_1;
                }
                wallOffsetInt = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab2_NL_2;
                }
                else
                {
                    wallPrefab = wallPrefab2_2;
                }
                wallOffsetInt = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab2_NL_3;
                }
                else
                {
                    wallPrefab = wallPrefab2_3;
                }
                wallOffsetInt = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab2_NL_4;
                }
                else
                {
                    wallPrefab = wallPrefab2_4;
                }
                wallOffsetInt = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab2_NL_5;
                }
                else
                {
                    wallPrefab = wallPrefab2_5;
                }
                wallOffsetInt = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab2_NL_6;
                }
                else
                {
                    wallPrefab = wallPrefab2_6;
                }
                wallOffsetInt = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab2_NL_7;
                }
                else
                {
                    wallPrefab = wallPrefab2_7;
                }
                wallOffsetInt = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab2_NL_8;
                }
                else
                {
                    wallPrefab = wallPrefab2_8;
                }
                wallOffsetInt = 8;
            }
            else
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab2_NL;
                }
                else
                {
                    wallPrefab = wallPrefab2;
                }
            }
            wallSizeInt = 1;
        }
        else if (newWallSize == wallSize[7])
        {
            if (myTileData.wallOffset == wallOffset[0])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab8_NL_1;
                }
                else
                {
                    wallPrefab = wallPrefab8_1;
                }
                wallOffsetInt = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab8_NL_2;
                }
                else
                {
                    wallPrefab = wallPrefab8_2;
                }
                wallOffsetInt = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab8_NL_3;
                }
                else
                {
                    wallPrefab = wallPrefab8_3;
                }
                wallOffsetInt = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab8_NL_4;
                }
                else
                {
                    wallPrefab = wallPrefab8_4;
                }
                wallOffsetInt = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab8_NL_5;
                }
                else
                {
                    wallPrefab = wallPrefab8_5;
                }
                wallOffsetInt = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab8_NL_6;
                }
                else
                {
                    wallPrefab = wallPrefab8_6;
                }
                wallOffsetInt = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab8_NL_7;
                }
                else
                {
                    wallPrefab = wallPrefab8_7;
                }
                wallOffsetInt = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab8_NL_8;
                }
                else
                {
                    wallPrefab = wallPrefab8_8;
                }
                wallOffsetInt = 8;
            }
            else
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab8_NL;
                }
                else
                {
                    wallPrefab = wallPrefab8;
                }
            }
            wallSizeInt = 7;
        }
        else if (newWallSize == wallSize[4])
        {
            if (myTileData.wallOffset == wallOffset[0])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab5_NL_1;
                }
                else
                {
                    wallPrefab = wallPrefab5_1;
                }
                wallOffsetInt = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab5_NL_2;
                }
                else
                {
                    wallPrefab = wallPrefab5_2;
                }
                wallOffsetInt = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab5_NL_3;
                }
                else
                {
                    wallPrefab = wallPrefab5_3;
                }
                wallOffsetInt = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab5_NL_4;
                }
                else
                {
                    wallPrefab = wallPrefab5_4;
                }
                wallOffsetInt = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab5_NL_5;
                }
                else
                {
                    wallPrefab = wallPrefab5_5;
                }
                wallOffsetInt = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab5_NL_6;
                }
                else
                {
                    wallPrefab = wallPrefab5_6;
                }
                wallOffsetInt = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab5_NL_7;
                }
                else
                {
                    wallPrefab = wallPrefab5_7;
                }
                wallOffsetInt = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab5_NL_8;
                }
                else
                {
                    wallPrefab = wallPrefab5_8;
                }
                wallOffsetInt = 8;
            }
            else
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab5_NL;
                }
                else
                {
                    wallPrefab = wallPrefab5;
                }
            }
            wallSizeInt = 4;
        }
        else if (newWallSize == wallSize[6])
        {
            if (myTileData.wallOffset == wallOffset[0])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab7_NL_1;
                }
                else
                {
                    wallPrefab = wallPrefab7_1;
                }
                wallOffsetInt = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab7_NL_2;
                }
                else
                {
                    wallPrefab = wallPrefab7_2;
                }
                wallOffsetInt = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab7_NL_3;
                }
                else
                {
                    wallPrefab = wallPrefab7_3;
                }
                wallOffsetInt = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab7_NL_4;
                }
                else
                {
                    wallPrefab = wallPrefab7_4;
                }
                wallOffsetInt = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab7_NL_5;
                }
                else
                {
                    wallPrefab = wallPrefab7_5;
                }
                wallOffsetInt = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab7_NL_6;
                }
                else
                {
                    wallPrefab = wallPrefab7_6;
                }
                wallOffsetInt = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab7_NL_7;
                }
                else
                {
                    wallPrefab = wallPrefab7_7;
                }
                wallOffsetInt = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab7_NL_8;
                }
                else
                {
                    wallPrefab = wallPrefab7_8;
                }
                wallOffsetInt = 8;
            }
            else
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab7_NL;
                }
                else
                {
                    wallPrefab = wallPrefab7;
                }
            }
            wallSizeInt = 6;
        }
        else if (newWallSize == wallSize[8])
        {
            if (myTileData.wallOffset == wallOffset[0])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab9_NL_1;
                }
                else
                {
                    wallPrefab = wallPrefab9_1;
                }
                wallOffsetInt = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab9_NL_2;
                }
                else
                {
                    wallPrefab = wallPrefab9_2;
                }
                wallOffsetInt = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab9_NL_3;
                }
                else
                {
                    wallPrefab = wallPrefab9_3;
                }
                wallOffsetInt = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab9_NL_4;
                }
                else
                {
                    wallPrefab = wallPrefab9_4;
                }
                wallOffsetInt = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab9_NL_5;
                }
                else
                {
                    wallPrefab = wallPrefab9_5;
                }
                wallOffsetInt = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab9_NL_6;
                }
                else
                {
                    wallPrefab = wallPrefab9_6;
                }
                wallOffsetInt = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab9_NL_7;
                }
                else
                {
                    wallPrefab = wallPrefab9_7;
                }
                wallOffsetInt = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab9_NL_8;
                }
                else
                {
                    wallPrefab = wallPrefab9_8;
                }
                wallOffsetInt = 8;
            }
            else
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab9_NL;
                }
                else
                {
                    wallPrefab = wallPrefab9;
                }
            }
            wallSizeInt = 8;
        }
        else if (newWallSize == wallSize[9])
        {
            if (myTileData.wallOffset == wallOffset[0])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab10_NL_1;
                }
                else
                {
                    wallPrefab = wallPrefab10_1;
                }
                wallOffsetInt = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab10_NL_2;
                }
                else
                {
                    wallPrefab = wallPrefab10_2;
                }
                wallOffsetInt = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab10_NL_3;
                }
                else
                {
                    wallPrefab = wallPrefab10_3;
                }
                wallOffsetInt = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab10_NL_4;
                }
                else
                {
                    wallPrefab = wallPrefab10_4;
                }
                wallOffsetInt = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab10_NL_5;
                }
                else
                {
                    wallPrefab = wallPrefab10_5;
                }
                wallOffsetInt = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab10_NL_6;
                }
                else
                {
                    wallPrefab = wallPrefab10_6;
                }
                wallOffsetInt = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab10_NL_7;
                }
                else
                {
                    wallPrefab = wallPrefab10_7;
                }
                wallOffsetInt = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7])
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab10_NL_8;
                }
                else
                {
                    wallPrefab = wallPrefab10_8;
                }
                wallOffsetInt = 8;
            }
            else
            {
                if (gc.consoleVersion == true || NLWalls == true)
                {
                    wallPrefab = wallPrefab10_NL;
                }
                else
                {
                    wallPrefab = wallPrefab10;
                }
            }
            wallSizeInt = 9;
        }
        else
        {
            // A size outside the table is logged and built as the size 0 base prefab.
            // wallOffsetInt is still 0 here, so these walls share key 0 with plain size 0 walls.
            UnityEngine.Debug.LogError("NEW WALL: " + newWallSize);
            if (gc.consoleVersion == true || NLWalls == true)
            {
                wallPrefab = wallPrefab1_NL;
            }
            else
            {
                wallPrefab = wallPrefab1;
            }
            wallSizeInt = 0;
        }

        // Combines the two into the slot key; for example, size index 5 with offset code 6 gives
        // 56.
        wallSizeInt = (wallSizeInt * 10) + wallOffsetInt;

        // Records which prefab this key used most recently.
        wallPrefabs[wallSizeInt] = wallPrefab;

        GameObject tempWallGO = null;
        // Every instance under this key is in use (the iterator has caught up with the count), so
        // one more is instantiated at myPos and appended. The lookup after this block then picks
        // it up, because the appended entry sits at index wallIterator.
        if (wallIterator[wallSizeInt] >= wallCount[wallSizeInt])
        {
            tempWallGO = Instantiate(wallPrefab, myPos, Quaternion.identity, wallsPoolTr);
            wallList[wallSizeInt].Add(tempWallGO);

            // The LightObstacle child is looked up only when lights are on, so the light list
            // grows in step with wallList for this key only under that condition.
            if (gc.consoleVersion == false && NLWalls == false)
            {
                wallLightObstacleList[wallSizeInt].Add(tempWallGO.transform.Find("LightObstacle").GetComponent<SpriteRenderer>());
            }
            wallCount[wallSizeInt]++;
        }

        // Takes the entry at the iterator, whether it was just created or is a reused inactive
        // wall, and moves it to myPos.
        tempWallGO = wallList[wallSizeInt][wallIterator[wallSizeInt]];
        tempWallGO.transform.position = myPos;
        // Normal and Wood walls go on layer 8, Steel and Border on 9, and Glass on 21. A material
        // not listed here keeps whatever layer and name the instance already had.
        switch (myWallMaterial)
        {
            case wallMaterialType.Normal:
                tempWallGO.layer = 8;
                if (isFront == true)
                {
                    tempWallGO.name = "WallNormalFront";
                }
                else
                {
                    tempWallGO.name = "WallNormal";
                }
                break;
            case wallMaterialType.Wood:
                tempWallGO.layer = 8;
                if (isFront == true)
                {
                    tempWallGO.name = "WallWoodFront";
                }
                else
                {
                    tempWallGO.name = "WallWood";
                }
                break;
            case wallMaterialType.Steel:
                tempWallGO.layer = 9;
                if (isFront == true)
                {
                    tempWallGO.name = "WallSteelFront";
                }
                else
                {
                    tempWallGO.name = "WallSteel";
                }
                break;
            case wallMaterialType.Border:
                tempWallGO.layer = 9;
                if (isFront == true)
                {
                    tempWallGO.name = "WallBorderFront";
                }
                else
                {
                    tempWallGO.name = "WallBorder";
                }
                break;
            case wallMaterialType.Glass:
                tempWallGO.layer = 21;
                if (isFront == true)
                {
                    tempWallGO.name = "WallGlassFront";
                }
                else
                {
                    tempWallGO.name = "WallGlass";
                }
                break;
        }

        // The wall is active when its GraphUpdateScene is applied; ResetPool likewise applies it
        // before deactivating.
        tempWallGO.SetActive(true);
        tempWallGO.GetComponent<Pathfinding.GraphUpdateScene>().Apply();

        // Marks the entry as used. Here, only ResetPool gives entries back, by setting the
        // iterator to 0.
        wallIterator[wallSizeInt]++;

        return tempWallGO;
    }

    /// <summary>
    /// Clears every placed wall before the next level. For each of the 100 keys it walks the in-use
    /// entries, deactivates them and restores their LightObstacle child, then sets the iterator to
    /// 0. Instances stay in wallList and wallCount is unchanged, so the next SpawnWall calls reuse
    /// them instead of instantiating.
    /// </summary>
    public void ResetPool()
    {
        Vector2 bigOffset = new Vector2(0f, 0.56f);
        for (int i = 0; i < bigNumWalls; ++i)
        {
            // Only entries below wallIterator were handed out since the last reset; spare entries
            // are already inactive.
            for (int j = 0; j < wallIterator[i]; ++j)
            {
                // Apply runs while the wall is still active, before SetActive(false) hides it.
                wallList[i][j].GetComponent<Pathfinding.GraphUpdateScene>().Apply();
                wallList[i][j].SetActive(false);

                // With lights on, the renderer at index j goes back to the shared LightObstacle
                // sprite at local position (0, 0.56), so a reused wall starts from the same sprite
                // and placement.
                if (gc.consoleVersion == false && NLWalls == false)
                {
                    wallLightObstacleList[i][j].sprite = LightObstacle;
                    wallLightObstacleList[i][j].transform.localPosition = bigOffset;
                }
            }

            // Hands every entry back at once; the next SpawnWall for this key starts again from
            // index 0.
            wallIterator[i] = 0;
        }
    }
    #endregion

    #region Object Real
    /// <summary>
    /// Returns true for every name, so SpawnObjectReal takes the pooled path on every call.
    /// </summary>
    public bool CanPoolObject(string objectRealName)
    {
        return true;
    }

    /// <summary>
    /// Returns an ObjectReal instance for objectRealName, reusing an inactive one from that name's
    /// pool when there is one. The pool dictionary is chosen by game mode, a pool is created the
    /// first time a name is used, and reused objects are reactivated and run RecycleAwake and
    /// RecycleStart, which fresh instances do not get here. Objects flagged dontRecycleOrDestroy or
    /// mustDestroyNotRecycle are taken back out of the pool before returning, so later resets do
    /// not touch them.
    /// </summary>
    public GameObject SpawnObjectReal(string objectRealName, GameObject objectRealPrefab, Vector3 spawnPosition)
    {
        GameObject objectRealTemp = null;
        if (CanPoolObject(objectRealName) == true)
        {
            ObjectRealPool curPool = null;
            // Multiplayer games on, or just back from, the home base level use the local
            // dictionary; every other case, single player included, uses objectRealPoolDic.
            // ResetPoolObjectReal and RemoveObjectReal make the same choice, so an object is reset
            // in the pool it came from.
            if (gc.multiplayerMode == true)
            {
                if (gc.levelType == "HomeBase" || gc.justCameFromHomeBase == true)
                {
                    //RESPAWN LOCAL
                    try
                    {
                        // A missing key throws KeyNotFoundException, and the catch creates and
                        // registers an empty pool for this name.
                        curPool = objectRealLocalPoolDic[objectRealName];
                    }
                    catch
                    {
                        curPool = new ObjectRealPool();
                        objectRealLocalPoolDic.Add(objectRealName, curPool);
                    }
                }
                else
                {
                    try
                    {
                        curPool = objectRealPoolDic[objectRealName];
                    }
                    catch
                    {
                        curPool = new ObjectRealPool();
                        objectRealPoolDic.Add(objectRealName, curPool);
                    }
                }
            }
            else
            {
                try
                {
                    curPool = objectRealPoolDic[objectRealName];
                }
                catch
                {
                    curPool = new ObjectRealPool();
                    objectRealPoolDic.Add(objectRealName, curPool);
                }
            }

            ObjectReal objectReal = null;
            bool instantiateNew = false;
            // Every instance in this pool is in use, so a new one is instantiated at spawnPosition
            // with no rotation and appended to both parallel lists.
            if (curPool.objectIterator >= curPool.objectCount)
            {
                objectRealTemp = Instantiate(objectRealPrefab, spawnPosition, Quaternion.Euler(0f, 0f, 0f));
                curPool.objectGoList.Add(objectRealTemp);
                objectReal = objectRealTemp.GetComponent<ObjectReal>();
                curPool.objectRealList.Add(objectReal);
                curPool.objectCount++;
                instantiateNew = true;
            }

            if (instantiateNew == false)
            {
                // Pure local play (neither server nor controlling client) versus a networked
                // session; the two branches differ in when and for which objects the position is
                // set.
                if (gc.serverPlayer == false && gc.clientControlling == false)
                {
                    objectRealTemp = curPool.objectGoList[curPool.objectIterator];
                    // In Unity, a pooled GameObject that has been destroyed compares equal to
                    // null, so the slot is refilled with a fresh instance and the event is logged.
                    if (objectRealTemp == null)
                    {
                        #region Null
                        objectRealTemp = Instantiate(objectRealPrefab, spawnPosition, Quaternion.Euler(0f, 0f, 0f));
                        curPool.objectGoList[curPool.objectIterator] = objectRealTemp;
                        objectReal = objectRealTemp.GetComponent<ObjectReal>();
                        curPool.objectRealList[curPool.objectIterator] = objectReal;
                        instantiateNew = true;
                        UnityEngine.Debug.LogError("Pool Object Null, created new object: " + objectReal);
                        #endregion
                    }
                    else
                    {
                        #region Spawn Local
                        // Reuse: activate the object, then run RecycleAwake and RecycleStart on
                        // the pooled ObjectReal.
                        objectReal = curPool.objectRealList[curPool.objectIterator];
                        objectRealTemp.SetActive(true);

                        objectReal.RecycleAwake();
                        objectReal.RecycleStart();

                        // This test repeats the outer condition, so only simpleObject decides
                        // here. Other objects keep their old position, which ResetObjectReal
                        // parked at (-100, -100) unless a level transition was under way.
                        if (gc.serverPlayer == false && gc.clientControlling == false)
                        {
                            if (objectReal.simpleObject == true)
                            {
                                objectRealTemp.transform.position = spawnPosition;
                            }
                        }
                        #endregion
                    }
                }
                else
                {
                    #region Spawn Network
                    objectRealTemp = curPool.objectGoList[curPool.objectIterator];
                    if (objectRealTemp == null)
                    {
                        #region Null
                        objectRealTemp = Instantiate(objectRealPrefab, spawnPosition, Quaternion.Euler(0f, 0f, 0f));
                        curPool.objectGoList[curPool.objectIterator] = objectRealTemp;
                        objectReal = objectRealTemp.GetComponent<ObjectReal>();
                        curPool.objectRealList[curPool.objectIterator] = objectReal;
                        instantiateNew = true;
                        UnityEngine.Debug.LogError("Pool Object Null, created new object: " + objectReal);
                        #endregion
                    }
                    else
                    {
                        // In a networked session, every reused object is moved before activation
                        // and before the recycle calls.
                        objectRealTemp.transform.position = spawnPosition;
                        objectRealTemp.SetActive(true);
                        objectReal = curPool.objectRealList[curPool.objectIterator];
                        objectReal.RecycleAwake();
                        objectReal.RecycleStart();
                    }
                    #endregion
                }
            }

            // The returned object now counts as in use.
            curPool.objectIterator++;

            // Objects that must not be recycled are removed from both lists and both counters step
            // back, so the pool no longer holds them. For example, with 3 instances all in use, a
            // new one makes count 4 and iterator 4, and this block takes both back to 3.
            if (objectReal.dontRecycleOrDestroy == true || objectReal.mustDestroyNotRecycle == true)
            {
                curPool.objectGoList.Remove(objectRealTemp);
                curPool.objectRealList.Remove(objectReal);
                curPool.objectCount--;
                curPool.objectIterator--;
            }

            return objectRealTemp;
        }
        else
        {
            // Unpooled fallback: a plain instance with no pool bookkeeping.
            return Instantiate(objectRealPrefab, spawnPosition, Quaternion.Euler(0f, 0f, 0f));
        }
    }

    /// <summary>
    /// Waits until the end of the frame, then reactivates an object and runs its RecycleAwake and
    /// RecycleStart; this is the same reuse step SpawnObjectReal performs immediately.
    /// </summary>
    private IEnumerator WaitToRecycleObject(GameObject myObject, ObjectReal myObjectReal)
    {
        yield return new WaitForEndOfFrame();

        myObject.SetActive(true);
        myObjectReal.RecycleAwake();
        myObjectReal.RecycleStart();
    }

    /// <summary>
    /// Resets every in-use ObjectReal in each pool of the dictionary for the current mode, then
    /// marks each pool empty so the next spawns start from index 0. A failure on one object is
    /// logged with the pool's key, and the loop moves on.
    /// </summary>
    public void ResetPoolObjectReal()
    {
        Dictionary<string, ObjectRealPool> curPoolDic = objectRealPoolDic;
        if (gc.multiplayerMode == true)
        {
            if (gc.levelType == "HomeBase" || gc.justCameFromHomeBase == true)
            {
                //RESPAWN LOCAL
                curPoolDic = objectRealLocalPoolDic;
            }
            else
            {
                curPoolDic = objectRealPoolDic;
            }
        }
        foreach (KeyValuePair<string, ObjectRealPool> pair in curPoolDic)
        {
            ObjectRealPool curPool = pair.Value;

            // The count is captured first because each ResetObjectReal call lowers objectIterator.
            // For example, with 5 in use the loop still runs 5 times while the iterator drops from
            // 5 to 0.
            int iter = curPool.objectIterator;
            for (int i = 0; i < iter; ++i)
            {
                try
                {
                    ResetObjectReal(curPool.objectRealList[i], curPool);
                }
                catch
                {
                    Debug.LogError("Error in ResetObjectReal: " + curPool.objectRealList[i] + " - " + pair.Key);
                }
            }

            // Ensures the pool ends empty even when a failing reset skipped its own decrement.
            curPool.objectIterator = 0;
        }
    }

    /// <summary>
    /// Client-side counterpart that walks only objectRealPoolDic, never the home base local pools,
    /// and resets each in-use object the same way.
    /// </summary>
    public void ResetPoolObjectRealClient()
    {
        foreach (KeyValuePair<string, ObjectRealPool> pair in objectRealPoolDic)
        {
            ObjectRealPool curPool = pair.Value;

            // Captured before the loop for the same reason as in ResetPoolObjectReal.
            int iter = curPool.objectIterator;

            bool exec = false;
            for (int i = 0; i < iter; ++i)
            {
                ObjectReal obRe = curPool.objectRealList[i];
                exec = true;
                try
                {
                    ResetObjectReal(obRe, curPool);
                }
                catch
                {
                    Debug.LogError("Error in ResetObjectRealClient: " + obRe);
                }
            }

            // Only pools that had in-use entries are touched, and those end with iterator 0 even
            // if a reset failed.
            if (exec == true)
            {
                curPool.objectIterator = 0;
            }
        }
    }

    /// <summary>
    /// Returns one ObjectReal to its pool. It runs the object's graph update and deactivates it,
    /// reverts its inventory, sprite and own state, clears its network observers, parks it off the
    /// playfield and stops its coroutines. It then drops the object from the level chunks'
    /// important-object lists, unspawns it on a multiplayer server unless it is a simpleObject, and
    /// lowers the pool's iterator. It does not move the object within the pool lists;
    /// RemoveObjectReal does that.
    /// </summary>
    public void ResetObjectReal(ObjectReal myObjectReal, ObjectRealPool myPool)
    {
        // The nested tries swallow failures: an error in the graph update still lets the object
        // deactivate, and a missing go skips deactivation without stopping the rest of the reset.
        try
        {
            try
            {
                if (myObjectReal.graphUpdateScene.enabled == true)
                {
                    myObjectReal.graphUpdateScene.Apply();
                }
            }
            catch { }
            myObjectReal.go.SetActive(false);
        }
        catch
        {

        }

        // simpleObject is read before the RevertAllVars calls, so the unspawn decision below uses
        // the value the object had while it was live.
        bool netSpawnedIt = myObjectReal.simpleObject;
        if (myObjectReal.objectInvDatabase != null)
        {
            myObjectReal.objectInvDatabase.RevertAllVars();
        }

        if (myObjectReal.objectSprite != null)
        {
            myObjectReal.objectSprite.RevertAllVars();
        }

        myObjectReal.RevertAllVars();

        // playersObserving is emptied, and clearObservers is true only for the one
        // RebuildObservers(true) call between the two assignments.
        if (myObjectReal.objectMultObject != null)
        {
            myObjectReal.objectMultObject.playersObserving.Clear();
            myObjectReal.objectMultObject.clearObservers = true;
            myObjectReal.objectMultObject.networkIdentity.RebuildObservers(true);
            myObjectReal.objectMultObject.clearObservers = false;
        }

        // During a level transition the position is left alone.
        if (gc.levelTransitioning == false)
        {
            myObjectReal.tr.position = new Vector3(-100f, -100f, myObjectReal.tr.position.z);
        }

        myObjectReal.StopAllCoroutines();

        #region Remove from MapGenerator
        if (gc.levelTransitioning == false)
        {
            // The break only leaves the inner loop after removing the object from one chunk. The
            // outer loop continues, so the object is removed once from every chunk that lists it.
            for (int i = 0; i < gc.loadLevel.levelChunks.Count; ++i)
            {
                for (int j = 0; j < gc.loadLevel.levelChunks[i].importantObjects.Count; ++j)
                {
                    if (myObjectReal == gc.loadLevel.levelChunks[i].importantObjects[j])
                    {
                        gc.loadLevel.levelChunks[i].importantObjects.Remove(myObjectReal);
                        break;
                    }
                }
            }
        }
        #endregion

        #region Network
        // Only the multiplayer server unspawns, and only objects that are not simpleObject.
        if (gc.multiplayerMode == true)
        {
            if (gc.serverPlayer == true)
            {
                if (netSpawnedIt == false)
                {
                    NetworkServer.UnSpawn(myObjectReal.go);
                }
            }
        }
        #endregion

        // Floored at 0, so extra resets cannot drive the iterator negative.
        if (myPool.objectIterator > 0)
        {
            myPool.objectIterator--;
        }
    }

    /// <summary>
    /// Takes one live ObjectReal out of play during a level: resets it, then moves it to the end of
    /// both pool lists so the in-use entries stay together at the front. For example, with [A, B,
    /// C, D] and iterator 3, removing B leaves iterator 2 and lists [A, C, D, B], and the next
    /// spawn reuses D.
    /// </summary>
    public void RemoveObjectReal(ObjectReal myObjectReal)
    {
        Dictionary<string, ObjectRealPool> curPoolDic = objectRealPoolDic;
        // Same home base test as SpawnObjectReal, written as a single condition.
        if (gc.multiplayerMode == true && (gc.levelType == "HomeBase" || gc.justCameFromHomeBase == true))
        {
            //RESPAWN LOCAL
            curPoolDic = objectRealLocalPoolDic;
        }
        // The indexer throws KeyNotFoundException when no pool exists under objectName, so the
        // object must have been spawned under that same name.
        ObjectRealPool curPool = curPoolDic[myObjectReal.objectName];
        ResetObjectReal(myObjectReal, curPool);

        // Remove followed by Insert at Count moves the entry to the end. Both lists are moved so
        // their indexes keep lining up.
        curPool.objectRealList.Remove(myObjectReal);
        curPool.objectRealList.Insert(curPool.objectRealList.Count, myObjectReal);
        curPool.objectGoList.Remove(myObjectReal.go);
        curPool.objectGoList.Insert(curPool.objectGoList.Count, myObjectReal.go);
    }
    #endregion

    #region Agent Pooling

    /// <summary>
    /// Returns an agent from one of three pools, picked by name and mode: the ObjectAgent pool for
    /// that exact name, the local pool in multiplayer home base levels, and the main pool
    /// otherwise. Each pool grows by instantiating when its iterator reaches its count. Reused
    /// agents are reactivated with recyclingAgent set and RecycleAwake called, except in the main
    /// pool during pure local play, where WaitToRecycleAgent does that work at the end of the
    /// frame.
    /// </summary>
    public GameObject SpawnAgent(string agentName, Vector3 spawnPosition)
    {
        // Client spawns arrive with an empty name through SpawnAgentClient, so they do not land in
        // this pool.
        if (agentName == "ObjectAgent")
        {
            GameObject tempAgentGO = null;
            bool instantiateNew = false;
            // Object agents are created with no rotation, while the other two pools create agents
            // at 270 degrees about z.
            if (objectAgentIterator >= objectAgentCount)
            {
                tempAgentGO = Instantiate(gc.spawnerMain.objectAgentPrefab, spawnPosition, Quaternion.Euler(0f, 0f, 0f));
                objectAgentListGo.Add(tempAgentGO);
                Agent tempAgent = tempAgentGO.GetComponent<Agent>();
                objectAgentList.Add(tempAgent);
                objectAgentCount++;
                instantiateNew = true;
            }


            if (instantiateNew == false)
            {
                tempAgentGO = objectAgentListGo[objectAgentIterator];

                // A destroyed pooled agent is replaced in the same slot without a RecycleAwake
                // call, as with any fresh instance; unlike the other pools, nothing is logged.
                if (tempAgentGO == null)
                {
                    #region Null
                    tempAgentGO = Instantiate(gc.spawnerMain.objectAgentPrefab, spawnPosition, Quaternion.Euler(0f, 0f, 0f));
                    objectAgentListGo[objectAgentIterator] = tempAgentGO;
                    Agent tempAgent = tempAgentGO.GetComponent<Agent>();
                    objectAgentList[objectAgentIterator] = tempAgent;
                    instantiateNew = true;
                    #endregion
                }
                else
                {
                    #region Spawn Local
                    // Reused object agents get a new position, name and RecycleAwake, but their
                    // rotation is not reset.
                    tempAgentGO.transform.position = spawnPosition;
                    tempAgentGO.SetActive(true);
                    Agent tempAgent = objectAgentList[objectAgentIterator];
                    tempAgent.agentName = agentName;

                    // recyclingAgent is already true when RecycleAwake runs.
                    tempAgent.recyclingAgent = true;

                    tempAgent.RecycleAwake();
                    #endregion
                }
            }

            objectAgentIterator++;

            return tempAgentGO;
        }

        // The same home base test decides which iterator ResetAgent lowers later, so local agents
        // are counted back into agentLocalIterator.
        if (gc.multiplayerMode == true)
        {
            if (gc.levelType == "HomeBase" || gc.justCameFromHomeBase == true)
            {
                GameObject tempAgentGO2 = null;
                bool instantiateNew2 = false;
                if (agentLocalIterator >= agentLocalCount)
                {
                    // New local agents start at 270 degrees about z, like the main pool.
                    tempAgentGO2 = Instantiate(gc.spawnerMain.agentPrefab, spawnPosition, Quaternion.Euler(0f, 0f, 270f));
                    agentLocalListGo.Add(tempAgentGO2);
                    Agent tempAgent2 = tempAgentGO2.GetComponent<Agent>();
                    agentLocalList.Add(tempAgent2);
                    agentLocalCount++;
                    instantiateNew2 = true;
                }


                if (instantiateNew2 == false)
                {
                    tempAgentGO2 = agentLocalListGo[agentLocalIterator];

                    if (tempAgentGO2 == null)
                    {
                        #region Null
                        tempAgentGO2 = Instantiate(gc.spawnerMain.agentPrefab, spawnPosition, Quaternion.Euler(0f, 0f, 270f));
                        agentLocalListGo[agentLocalIterator] = tempAgentGO2;
                        Agent tempAgent2 = tempAgentGO2.GetComponent<Agent>();
                        agentLocalList[agentLocalIterator] = tempAgent2;
                        instantiateNew2 = true;
                        UnityEngine.Debug.LogError("Pool Agent Null, created new agent: " + tempAgent2);
                        #endregion
                    }
                    else
                    {
                        #region Spawn Local
                        tempAgentGO2.transform.position = spawnPosition;
                        // Rotation is reset to 270 degrees about z to match newly instantiated
                        // agents.
                        tempAgentGO2.transform.eulerAngles = new Vector3(0f, 0f, 270f);
                        tempAgentGO2.SetActive(true);
                        Agent tempAgent2 = agentLocalList[agentLocalIterator];
                        tempAgent2.agentName = agentName;

                        tempAgent2.recyclingAgent = true;

                        tempAgent2.RecycleAwake();
                        #endregion
                    }
                }

                agentLocalIterator++;

                return tempAgentGO2;
            }
        }


        // Main pool, used in single player and in multiplayer outside the home base level.
        GameObject tempAgentGO3 = null;
        bool instantiateNew3 = false;
        if (agentIterator >= agentCount)
        {
            tempAgentGO3 = Instantiate(gc.spawnerMain.agentPrefab, spawnPosition, Quaternion.Euler(0f, 0f, 270f));
            agentListGo.Add(tempAgentGO3);
            Agent tempAgent3 = tempAgentGO3.GetComponent<Agent>();
            agentList.Add(tempAgent3);
            agentCount++;
            instantiateNew3 = true;
        }


        if (instantiateNew3 == false)
        {
            // Pure local play: the slot is used without a null check, and the agent is neither
            // moved nor renamed here. Activation and the recycle calls wait for WaitToRecycleAgent
            // at the end of the frame.
            if (gc.serverPlayer == false && gc.clientControlling == false)
            {
                tempAgentGO3 = agentListGo[agentIterator];
                Agent tempAgent3 = agentList[agentIterator];
                tempAgent3.recyclingAgent = true;

                #region Spawn Local
                StartCoroutine(WaitToRecycleAgent(tempAgentGO3, tempAgent3));
                #endregion
            }
            else
            {
                tempAgentGO3 = agentListGo[agentIterator];

                // In networked play, a destroyed slot is refilled with a fresh instance and the
                // event is logged.
                if (tempAgentGO3 == null)
                {
                    #region Null
                    tempAgentGO3 = Instantiate(gc.spawnerMain.agentPrefab, spawnPosition, Quaternion.Euler(0f, 0f, 270f));
                    agentListGo[agentIterator] = tempAgentGO3;
                    Agent tempAgent3 = tempAgentGO3.GetComponent<Agent>();
                    agentList[agentIterator] = tempAgent3;
                    instantiateNew3 = true;
                    UnityEngine.Debug.LogError("Pool Agent Null, created new agent: " + tempAgent3);
                    #endregion
                }
                else
                {
                    #region Spawn Network
                    // Networked reuse sets position, rotation, activation, name and RecycleAwake
                    // in this call; RecycleStart is not called here.
                    tempAgentGO3.transform.position = spawnPosition;
                    tempAgentGO3.transform.eulerAngles = new Vector3(0f, 0f, 270f);
                    tempAgentGO3.SetActive(true);

                    Agent curAgent = agentList[agentIterator];
                    curAgent.agentName = agentName;
                    curAgent.recyclingAgent = true;

                    curAgent.RecycleAwake();
                    #endregion
                }
            }
        }

        // Counts the agent as in use for every branch of this pool, including the deferred local
        // one.
        agentIterator++;

        return tempAgentGO3;
    }

    /// <summary>
    /// Coroutine that only waits one frame.
    /// </summary>
    private IEnumerator Testt(GameObject myObject)
    {
        yield return null;
    }

    /// <summary>
    /// Debug coroutine: waits frame by frame while the agent's netId prints as 0, then logs the id,
    /// the object, the agent's name and its objectNetID.
    /// </summary>
    private IEnumerator Testt2(Agent myAgent, GameObject myObject)
    {
        while (myAgent.GetComponent<NetworkIdentity>().netId.ToString() == "0")
        {
            yield return null;
        }
        Debug.LogError("GOT: " + myAgent.GetComponent<NetworkIdentity>().netId + " - " + myObject + " - " + myAgent.agentName + " - " + myAgent.objectNetID);
        yield return null;
    }

    /// <summary>
    /// Deferred reuse for the main pool in local play. At the end of the frame the agent is
    /// activated and RecycleAwake runs with recyclingAgent still true; the flag is then cleared
    /// before RecycleStart.
    /// </summary>
    private IEnumerator WaitToRecycleAgent(GameObject myObject, Agent myAgent)
    {
        yield return new WaitForEndOfFrame();

        myObject.SetActive(true);
        myAgent.RecycleAwake();
        myAgent.recyclingAgent = false;
        myAgent.RecycleStart();
    }

    /// <summary>
    /// At the end of the frame, drops an agent with a nonzero playerColor from the main pool lists
    /// and lowers agentIterator and agentCount, each floored at 0, so the pool stops handing that
    /// agent out or resetting it.
    /// </summary>
    private IEnumerator CheckForPlayerAgent(GameObject myObject)
    {
        yield return new WaitForEndOfFrame();

        Agent myAgent = myObject.GetComponent<Agent>();
        if (myAgent.playerColor != 0)
        {
            agentList.Remove(myAgent);
            agentListGo.Remove(myObject);
            if (agentIterator > 0)
            {
                agentIterator--;
            }
            if (agentCount > 0)
            {
                agentCount--;
            }
        }
    }

    /// <summary>
    /// Pre-warms the ObjectAgent pool with 50 instances. It spawns them at (5, 5), flags them
    /// initializingForPool, then resets each one and takes it out of the controller's agent lists,
    /// dictionaries and AI offset group. Each reset lowers objectAgentIterator, so a pool that
    /// starts empty ends with count 50 and none in use. All of this runs in one frame, before the
    /// single yield.
    /// </summary>
    IEnumerator DoInstantiateAgents()
    {
        List<Agent> tempAgentTempList = new List<Agent>();

        // All 50 are spawned before any is reset. When the pool starts with every entry in use,
        // each call finds the iterator at the count and instantiates a new agent instead of
        // reusing one just spawned.
        for (int i = 0; i < 50; ++i)
        {
            GameObject agentGoTemp = SpawnAgent("ObjectAgent", new Vector3(5f, 5f, 0f));
            Agent agentTemp = agentGoTemp.GetComponent<Agent>();
            agentTemp.initializingForPool = true;
            tempAgentTempList.Add(agentTemp);
        }

        // The removals below leave the pooled agents out of the controller's live agent, brain,
        // fixed-update, dead and last-seen collections.
        for (int i = 0; i < tempAgentTempList.Count; ++i)
        {
            ResetAgent(tempAgentTempList[i]);
            gc.agentList.Remove(tempAgentTempList[i]);
            gc.agentListWithBackups.Remove(tempAgentTempList[i]);
            gc.agentDic.Remove(tempAgentTempList[i].agentID);
            gc.agentDicWithBackups.Remove(tempAgentTempList[i].agentID);
            gc.lastSawAgentList.Remove(tempAgentTempList[i]);
            gc.deadAgentList.Remove(tempAgentTempList[i]);
            gc.activeBrainAgentList.Remove(tempAgentTempList[i]);
            gc.activeBrainAgentListIDs.Remove(tempAgentTempList[i].agentID);
            gc.agentFixedUpdateList.Remove(tempAgentTempList[i]);

            // Failures from the AIOffsetGroups lookup or removal are ignored, so the loop carries
            // on with the remaining agents.
            try
            {
                gc.loadLevel.AIOffsetGroups[tempAgentTempList[i].myAIOffsetGroup].Remove(tempAgentTempList[i]);
            }
            catch
            {
            }
        }

        yield return null;
    }

    /// <summary>
    /// Takes a live agent out of play. Object agents and home base local agents are reset and moved
    /// to the end of their pool lists at once. Other agents may first disappear through
    /// statusEffects (and, on a loaded multiplayer server, a client RPC) and then go through
    /// RemoveAgent2 after a delay; otherwise RemoveAgent2 runs immediately.
    /// </summary>
    public void RemoveAgent(Agent myAgent)
    {
        if (myAgent.objectAgent == true)
        {
            #region Object Agent
            ResetAgent(myAgent);
            objectAgentList.Remove(myAgent);
            // Moving the reset agent to the end keeps the in-use agents at the front, as in
            // RemoveObjectReal.
            objectAgentList.Insert(objectAgentList.Count, myAgent);
            objectAgentListGo.Remove(myAgent.go);
            objectAgentListGo.Insert(objectAgentListGo.Count, myAgent.go);
            #endregion
        }
        else
        {
            #region Normal Agent
            // Same home base test as SpawnAgent, so the agent leaves the pool it was spawned from.
            if (gc.multiplayerMode == true)
            {
                if (gc.levelType == "HomeBase" || gc.justCameFromHomeBase == true)
                {
                    #region Local
                    ResetAgent(myAgent);
                    agentLocalList.Remove(myAgent);
                    agentLocalList.Insert(agentLocalList.Count, myAgent);
                    agentLocalListGo.Remove(myAgent.go);
                    agentLocalListGo.Insert(agentLocalListGo.Count, myAgent.go);
                    #endregion
                }
                else
                {
                    #region Server
                    // multiplayerMode is already true here. A server with a loaded level fades the
                    // agent out, tells clients over RPC and removes it after WaitToRemoveAgent;
                    // any other case, such as a client or a server still loading, removes it at
                    // once through RemoveAgent2.
                    if (gc.serverPlayer == true && gc.multiplayerMode == true && gc.loadComplete == true)
                    {
                        myAgent.statusEffects.Disappear(false, true);
                        myAgent.objectMult.CallRpcDisappearWarZoneSpecial();
                        StartCoroutine(WaitToRemoveAgent(myAgent));
                    }
                    else if (gc.multiplayerMode == false && gc.levelTransitioning == false && gc.loadComplete == true)
                    {
                        myAgent.statusEffects.Disappear(false, true);
                        StartCoroutine(WaitToRemoveAgentLocal(myAgent));
                    }
                    else
                    {
                        RemoveAgent2(myAgent);
                    }
                    #endregion
                }
            }
            else
            {
                #region Local
                // With multiplayerMode false, the second test decides: a loaded level that is not
                // transitioning fades the agent out and removes it after WaitToRemoveAgentLocal,
                // and any other state removes it at once.
                if (gc.serverPlayer == true && gc.multiplayerMode == true && gc.loadComplete == true)
                {
                    myAgent.statusEffects.Disappear(false, true);
                    myAgent.objectMult.CallRpcDisappearWarZoneSpecial();
                    StartCoroutine(WaitToRemoveAgent(myAgent));
                }
                else if (gc.multiplayerMode == false && gc.levelTransitioning == false && gc.loadComplete == true)
                {
                    myAgent.statusEffects.Disappear(false, true);
                    StartCoroutine(WaitToRemoveAgentLocal(myAgent));
                }
                else
                {
                    RemoveAgent2(myAgent);
                }
                #endregion
            }
            #endregion
        }
    }

    /// <summary>
    /// Waits up to 10 seconds in one-second steps, stopping early once loadComplete turns false or
    /// a level transition starts. RemoveAgent2 runs only if the level is still loaded and not
    /// transitioning, so an agent caught by a level change is not removed by this coroutine.
    /// </summary>
    private IEnumerator WaitToRemoveAgent(Agent myAgent)
    {
        for (int i = 0; i < 10; ++i)
        {
            yield return new WaitForSeconds(1f);
            if (gc.loadComplete == false || gc.levelTransitioning == true)
            {
                break;
            }
        }

        if (gc.loadComplete == true && gc.levelTransitioning == false)
        {
            RemoveAgent2(myAgent);
        }
    }

    /// <summary>
    /// Same as WaitToRemoveAgent, with a 5 second wait.
    /// </summary>
    private IEnumerator WaitToRemoveAgentLocal(Agent myAgent)
    {
        for (int i = 0; i < 5; ++i)
        {
            yield return new WaitForSeconds(1f);
            if (gc.loadComplete == false || gc.levelTransitioning == true)
            {
                break;
            }
        }

        if (gc.loadComplete == true && gc.levelTransitioning == false)
        {
            RemoveAgent2(myAgent);
        }
    }

    /// <summary>
    /// Resets the agent and moves it to the end of the main pool lists, keeping the in-use entries
    /// at the front.
    /// </summary>
    public void RemoveAgent2(Agent myAgent)
    {
        ResetAgent(myAgent);
        agentList.Remove(myAgent);
        agentList.Insert(agentList.Count, myAgent);
        agentListGo.Remove(myAgent.go);
        agentListGo.Insert(agentListGo.Count, myAgent.go);
    }

    /// <summary>
    /// Resets every in-use agent in the main pool and the ObjectAgent pool, logging and skipping
    /// failures. Only objectAgentIterator is set to 0 explicitly. agentIterator falls only by what
    /// ResetAgent takes off, and ResetAgent lowers no iterator for agents whose isPlayer is
    /// nonzero.
    /// </summary>
    public void ResetPoolAgent()
    {
        // Captured before the loop because each ResetAgent call can lower agentIterator.
        int iter = agentIterator;
        for (int i = 0; i < iter; ++i)
        {
            try
            {
                ResetAgent(agentList[i]);
            }
            catch
            {
                Debug.LogError("Error in ResetPoolAgent: " + agentList[i]);
            }
        }

        iter = objectAgentIterator;
        for (int i = 0; i < iter; ++i)
        {
            try
            {
                ResetAgent(objectAgentList[i]);
            }
            catch
            {
                Debug.LogError("Error in ResetPoolAgent2: " + objectAgentList[i]);
            }
        }

        objectAgentIterator = 0;
    }

    /// <summary>
    /// Resets every in-use agent in the home base local pool. Unlike ResetPoolAgent there is no
    /// try, so one failing reset stops the loop.
    /// </summary>
    public void ResetLocalPoolAgent()
    {
        int iter = agentLocalIterator;
        for (int i = 0; i < iter; ++i)
        {
            ResetAgent(agentLocalList[i]);
        }
    }

    /// <summary>
    /// Puts an agent back into a reusable state. Object agents are just deactivated, reverted and
    /// released from objectAgentIterator. Other agents are reverted, have combat, colliders,
    /// hitboxes, sprites, light and animation restored, stop their coroutines and leave the level
    /// chunks; non-players also release their pool slot and network observers. Finally the agent is
    /// unspawned on a multiplayer server or removed from the controller's registries.
    /// </summary>
    public void ResetAgent(Agent myAgent)
    {
        if (myAgent.objectAgent == true)
        {
            #region Object Agent
            myAgent.gameObject.SetActive(false);
            myAgent.RevertAllVars();
            if (objectAgentIterator > 0)
            {
                objectAgentIterator--;
            }
            #endregion
        }
        else
        {
            #region Normal Agent
            // revertingAgent stays true for the whole reset and is cleared on the last line.
            myAgent.revertingAgent = true;

            // Player agents (isPlayer nonzero) stay active and keep their pool slot and observers.
            if (myAgent.isPlayer == 0)
            {
                myAgent.gameObject.SetActive(false);
            }
            myAgent.RevertAllVars();
            myAgent.gun.enabled = true;
            myAgent.melee.enabled = true;
            myAgent.bulletsCanPass = false;
            myAgent.meleeCanPass = false;

            // FindSpeed runs after RevertAllVars, so it works from the reverted values.
            myAgent.FindSpeed();

            // An agent that fell into a hole has its hole flags cleared and its whole-body
            // animation set to Dead.
            if (myAgent.FellInHole() == true)
            {
                myAgent.SetOverHole(false);
                myAgent.fellInHole = false;
                myAgent.fellInHoleLocal = false;
                myAgent.agentHitboxScript.PlayWholeBodyAnim("Dead");
            }

            // The light is put back at local (0, 0, 1) and reactivated.
            if (myAgent.lightReal != null)
            {
                myAgent.lightReal.tr.localPosition = new Vector3(0f, 0f, 1f);
                myAgent.lightReal.gameObject.SetActive(true);
            }

            myAgent.EnableColliderIfPossible();

            myAgent.EnableHitboxes(true);
            myAgent.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;

            if (gc.consoleVersion == false)
            {
                myAgent.EnableMouseboxes(true);
            }

            myAgent.agentSpriteTransform.gameObject.SetActive(true);

            myAgent.agentHitboxScript.shadowGO.SetActive(true);

            // GetComponentInChildren without arguments returns only the first ParticleEffect found
            // on an active object, so at most one effect is recycled; a failure there is ignored.
            ParticleEffect tmpPE = myAgent.tr.GetComponentInChildren<ParticleEffect>();
            if (tmpPE != null)
            {
                try
                {
                    tmpPE.gameObject.Recycle();
                }
                catch
                {
                }
            }

            // Parked at (-100, -100), keeping its z, except during level transitions.
            if (gc.levelTransitioning == false)
            {
                myAgent.tr.position = new Vector3(-100f, -100f, myAgent.tr.position.z);
            }

            // DirtyWalls is called on every reset of a non-object agent.
            gc.tileInfo.DirtyWalls();

            myAgent.agentHitboxScript.wholeBodyMode = 1;

            // Coroutines are stopped on each component separately, because StopAllCoroutines only
            // affects the MonoBehaviour it is called on.
            myAgent.StopAllCoroutines();
            myAgent.objectMult.StopAllCoroutines();
            myAgent.objectMultAgent.StopAllCoroutines();
            myAgent.inventory.StopAllCoroutines();
            myAgent.melee.StopAllCoroutines();
            if (myAgent.hasSpecialInvDatabase == true && myAgent.specialInvDatabase != null)
            {
                myAgent.specialInvDatabase.StopAllCoroutines();
            }
            myAgent.relationships.StopAllCoroutines();
            myAgent.movement.StopAllCoroutines();
            myAgent.brainUpdate.StopAllCoroutines();
            myAgent.agentHitboxScript.hasSetup = false;
            myAgent.agentHitboxScript.SetupBodyStrings();

            #region Reset Observers
            // Same observer reset as in ResetObjectReal, for non-player agents only.
            if (myAgent.isPlayer == 0)
            {
                myAgent.objectMultAgent.playersObserving.Clear();
                myAgent.objectMultAgent.clearObservers = true;
                myAgent.objectMultAgent.networkIdentity.RebuildObservers(true);
                myAgent.objectMultAgent.clearObservers = false;
            }
            #endregion

            #region Remove from MapGenerator
            // Same chunk cleanup as ResetObjectReal: removed once from each chunk that lists the
            // agent, skipped during transitions.
            if (gc.levelTransitioning == false)
            {
                for (int i = 0; i < gc.loadLevel.levelChunks.Count; ++i)
                {
                    for (int j = 0; j < gc.loadLevel.levelChunks[i].importantObjects.Count; ++j)
                    {
                        if (myAgent == gc.loadLevel.levelChunks[i].importantObjects[j])
                        {
                            gc.loadLevel.levelChunks[i].importantObjects.Remove(myAgent);
                            break;
                        }
                    }
                }
            }
            #endregion

            #region Pool
            // Non-player agents release one slot in whichever pool SpawnAgent took them from under
            // the current mode, floored at 0. Moving the agent itself to the end of its list is
            // left to RemoveAgent and RemoveAgent2.
            if (myAgent.isPlayer == 0)
            {
                if (gc.multiplayerMode == true)
                {
                    if (gc.levelType == "HomeBase" || gc.justCameFromHomeBase == true)
                    {
                        if (agentLocalIterator > 0)
                        {
                            agentLocalIterator--;
                        }
                    }
                    else
                    {
                        if (agentIterator > 0)
                        {
                            agentIterator--;
                        }
                    }
                }
                else
                {
                    if (agentIterator > 0)
                    {
                        agentIterator--;
                    }
                }
            }
            #endregion

            #region Network
            // A multiplayer server unspawns non-player agents. Clients, and any reset of a player
            // agent, instead remove the agent from the controller's lists and dictionaries, and
            // from the quest lists unless a level transition is running.
            if (gc.multiplayerMode == true && gc.serverPlayer == true && myAgent.isPlayer == 0)
            {
                NetworkServer.UnSpawn(myAgent.go);
            }
            else if (gc.serverPlayer == false || myAgent.isPlayer != 0)
            {
                if (myAgent.melee != null)
                {
                    gc.playfieldObjectDic.Remove(myAgent.melee.UID);
                }
                gc.agentDic.Remove(myAgent.agentID);
                gc.agentDicWithBackups.Remove(myAgent.agentID);
                gc.agentList.Remove(myAgent);
                gc.agentListWithBackups.Remove(myAgent);
                gc.activeBrainAgentList.Remove(myAgent);
                gc.activeBrainAgentListIDs.Remove(myAgent.agentID);
                gc.agentFixedUpdateList.Remove(myAgent);
                gc.deadAgentList.Remove(myAgent);
                gc.lastSawAgentList.Remove(myAgent);

                if (gc.levelTransitioning == false)
                {
                    gc.quests.RemoveAgentFromQuestLists(myAgent);
                    gc.quests.bigQuestObjectList.Remove(myAgent);
                }
            }
            #endregion

            // End of the window opened at the start of the reset.
            myAgent.revertingAgent = false;
            #endregion
        }
    }

    /// <summary>
    /// Retires a playfield object. Item-tagged objects are blanked to the Clear sprite and
    /// deactivated at once, and on the server clients get the disappear RPC; then, for any object,
    /// WaitToRemovePlayfieldObject hands it back to ObjectPool after a delay.
    /// </summary>
    public void RemovePlayfieldObject(GameObject obj)
    {
        if (obj.tag == "Item")
        {
            Item objItem = obj.GetComponent<Item>();
            objItem.spriteName = "Clear";
            objItem.itemImageReal.SetSprite("Clear");
            obj.SetActive(false);

            if (gc.serverPlayer == true)
            {
                ObjectMultPlayfield objMultPlayfield = obj.GetComponent<ObjectMultPlayfield>();
                objMultPlayfield.CallRpcDisappearWarZoneSpecial();
            }
        }

        StartCoroutine(WaitToRemovePlayfieldObject(obj));
    }

    /// <summary>
    /// Waits up to 10 seconds in one-second steps, stopping early when the level unloads or
    /// transitions. Unlike the agent removal coroutines, it then recycles the object whatever the
    /// level state.
    /// </summary>
    private IEnumerator WaitToRemovePlayfieldObject(GameObject obj)
    {
        for (int i = 0; i < 10; ++i)
        {
            yield return new WaitForSeconds(1f);
            if (gc.loadComplete == false || gc.levelTransitioning == true)
            {
                break;
            }
        }

        // Any exception from ObjectPool.RecycleLate is swallowed.
        try
        {
            ObjectPool.RecycleLate(obj);
        }
        catch
        {

        }
    }
    #endregion

    #region Networking
    //Agent
    public NetworkHash128 agentAssetId { get; set; }
    /// <summary>
    /// Client spawn handler for the agent prefab. It goes through SpawnAgent with an empty name,
    /// which excludes the ObjectAgent pool; the position is passed on and the asset id is not used.
    /// </summary>
    public GameObject SpawnAgentClient(Vector3 position, NetworkHash128 assetId)
    {
        return SpawnAgent("", position);
    }
    /// <summary>
    /// Client unspawn handler; nothing happens while quitting to the main menu. Agents with a
    /// nonzero playerColor are destroyed outright instead of pooled, active non-player agents go
    /// through DestroyMe, and inactive ones are left as they are.
    /// </summary>
    public void UnSpawnAgentClient(GameObject spawned)
    {
        if (gc.loadLevel.quittingToMainMenu == false)
        {
            Agent spawnedAgent = spawned.GetComponent<Agent>();

            if (spawnedAgent.playerColor != 0)
            {
                Destroy(spawned);
            }
            else if (spawnedAgent.gameObject.activeSelf == true)
            {
                spawnedAgent.DestroyMe();
            }
        }
    }

    //Item
    public NetworkHash128 itemAssetID { get; set; }
    /// <summary>
    /// Client spawn handler for items. It takes an instance through itemPrefab.Spawn, blanks its
    /// image to Clear, and runs RecycleAwakeClient at the end of the frame, after this handler has
    /// already returned the object.
    /// </summary>
    public GameObject SpawnItemClient(Vector3 position, NetworkHash128 assetId)
    {
        GameObject temp = gc.spawnerMain.itemPrefab.Spawn(position).gameObject;
        Item tempItem = temp.GetComponent<Item>();
        tempItem.itemImageReal.SetSprite("Clear");

        StartCoroutine(SetupItem(tempItem));

        return temp;
    }

    /// <summary>
    /// Shared by the item and factory object spawn handlers.
    /// </summary>
    private IEnumerator SetupItem(Item myItem)
    {
        yield return new WaitForEndOfFrame();

        myItem.RecycleAwakeClient();
    }

    /// <summary>
    /// Only active items go through DestroyMe; an inactive one is left alone, and quitting to the
    /// main menu skips the work.
    /// </summary>
    public void UnSpawnItemClient(GameObject spawned)
    {
        if (gc.loadLevel.quittingToMainMenu == false)
        {
            if (spawned.gameObject.activeSelf == true)
            {
                spawned.GetComponent<Item>().DestroyMe();
            }
        }
    }

    //Factory Object
    public NetworkHash128 factoryObjectAssetID { get; set; }
    /// <summary>
    /// Same as SpawnItemClient, for the factory object prefab, which is also handled as an Item.
    /// </summary>
    public GameObject SpawnFactoryObjectClient(Vector3 position, NetworkHash128 assetId)
    {
        GameObject temp = gc.spawnerMain.factoryObjectPrefab.Spawn(position).gameObject;
        Item tempItem = temp.GetComponent<Item>();
        tempItem.itemImageReal.SetSprite("Clear");

        StartCoroutine(SetupItem(tempItem));

        return temp;
    }

    /// <summary>
    /// Debug coroutine: after one frame, logs the object and its NetworkIdentity netId.
    /// </summary>
    private IEnumerator Testt5(GameObject myObject)
    {
        yield return null;
        Debug.LogError("SPAWN ITEM: " + myObject + " - " + myObject.GetComponent<NetworkIdentity>().netId);
    }

    /// <summary>
    /// Same rules as UnSpawnItemClient.
    /// </summary>
    public void UnSpawnFactoryObjectClient(GameObject spawned)
    {
        if (gc.loadLevel.quittingToMainMenu == false)
        {
            if (spawned.gameObject.activeSelf == true)
            {
                spawned.GetComponent<Item>().DestroyMe();
            }
        }
    }

    //Fire
    public NetworkHash128 fireAssetID { get; set; }
    /// <summary>
    /// Client spawn handler for fire: an instance from firePrefab.Spawn, with RecycleAwakeClient
    /// deferred to the end of the frame.
    /// </summary>
    public GameObject SpawnFireClient(Vector3 position, NetworkHash128 assetId)
    {
        GameObject temp = gc.spawnerMain.firePrefab.Spawn(position).gameObject;
        Fire tempFire = temp.GetComponent<Fire>();

        StartCoroutine(SetupFire(tempFire));

        return temp;
    }

    private IEnumerator SetupFire(Fire myFire)
    {
        yield return new WaitForEndOfFrame();

        myFire.RecycleAwakeClient();
    }

    /// <summary>
    /// Unlike items, fire goes through DestroyMe whether or not it is active, except while quitting
    /// to the main menu.
    /// </summary>
    public void UnSpawnFireClient(GameObject spawned)
    {
        if (gc.loadLevel.quittingToMainMenu == false)
        {
            spawned.GetComponent<Fire>().DestroyMe();
        }
    }

    //Gas
    public NetworkHash128 gasAssetID { get; set; }
    /// <summary>
    /// Client spawn handler for gas, built the same way as fire.
    /// </summary>
    public GameObject SpawnGasClient(Vector3 position, NetworkHash128 assetId)
    {
        GameObject temp = gc.spawnerMain.gasPrefab.Spawn(position).gameObject;
        Gas tempGas = temp.GetComponent<Gas>();

        StartCoroutine(SetupGas(tempGas));

        return temp;
    }

    private IEnumerator SetupGas(Gas myGas)
    {
        yield return new WaitForEndOfFrame();

        myGas.RecycleAwakeClient();
    }

    /// <summary>
    /// Same rules as UnSpawnFireClient.
    /// </summary>
    public void UnSpawnGasClient(GameObject spawned)
    {
        if (gc.loadLevel.quittingToMainMenu == false)
        {
            spawned.GetComponent<Gas>().DestroyMe();
        }
    }

    //ObjectReal
    public GameObject SpawnObjectRealClient(Vector3 position, NetworkHash128 assetId)
    {
        // Client spawn handler for ObjectReals. The asset id picks the prefab registered in Start
        // (KeyNotFoundException if it was not registered), and the prefab's name becomes the pool
        // key, so removing the object later needs objectName to equal that name.
        GameObject tempPrefab = objectRealAssetIDDic[assetId.ToString()];

        return SpawnObjectReal(tempPrefab.name, tempPrefab, position);
    }

    /// <summary>
    /// Client unspawn handler. It is skipped while quitting to the main menu or when the object's
    /// objectName is empty; otherwise RemoveObjectReal resets the object and moves it to the end of
    /// its pool.
    /// </summary>
    public void UnSpawnObjectRealClient(GameObject spawned)
    {
        if (gc.loadLevel.quittingToMainMenu == false)
        {
            ObjectReal objectRealTemp = spawned.GetComponent<ObjectReal>();
            if (objectRealTemp.objectName != string.Empty)
            {
                RemoveObjectReal(objectRealTemp);
            }
        }
    }
    #endregion
}
