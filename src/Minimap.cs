/*
 * Draws a 160 by 160 pixel picture of the level's tiles into a texture and keeps player markers
 * and start and end chunk icons placed over it. Two instances use this code: a small corner map
 * and a larger map. Awake resolves shared references and calls SetupPlayerMarkers to choose which
 * markers exist for the current play mode. Start finds the image and chunk icons and, on the small
 * map only, places the map once loading completes. UpdateMiniMap builds the whole texture and
 * gives one sprite to both instances, the per-tile methods patch it afterwards, and Update moves
 * the markers each frame by turning world positions into map pixels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Networking;

public partial class Minimap : MonoBehaviour
{
    private GameController gc;
    public GameResources gr;
    public GameObject go;
    private TileInfo tileInfo;
    public LoadLevel loadLevel;
    public Image image;

    /// <summary>
    /// Local modes use markers 1 to 4 directly. In multiplayer mode, network slots 1 to 4 drive
    /// playerMarker, playerMarker3, playerMarker4 and playerMarker5, and playerMarker2 stays
    /// hidden.
    /// </summary>
    public RectTransform playerMarker;
    public RectTransform playerMarker2;
    public RectTransform playerMarker3;
    public RectTransform playerMarker4;
    public RectTransform playerMarker5;

    /// <summary>
    /// Agents the markers follow in multiplayer mode. Update moves a marker only while its agent is
    /// non-null, so clearing an agent leaves its marker where it last was.
    /// </summary>
    public Agent playerMarkerAgent;
    public Agent playerMarker2Agent;
    public Agent playerMarker3Agent;
    public Agent playerMarker4Agent;
    public Agent playerMarker5Agent;

    private Image startingChunk;
    private Image endingChunk;
    /// <summary>
    /// Taken from the game controller in Start. On the larger instance this field refers to the
    /// instance itself, and that identity is how isMinimapBig gets set.
    /// </summary>
    private Minimap minimapBig;
    public bool isMinimapBig;

    /// <summary>
    /// Created in Start, so UpdateMiniMap and the per-tile methods need Start to have run before
    /// they are called.
    /// </summary>
    private Texture2D texture;

    public Canvas canvas;
    public CanvasGroup canvasGroup;

    /// <summary>
    /// Also used for bars, barbed wire, lockdown walls, ice and ooze, not only water.
    /// </summary>
    private Color waterColor;
    private Color windowColor;
    private Color blackColor;
    private Color grayColor;
    /// <summary>
    /// Captured in Awake before any repositioning. SetMinimapPosition2 uses it to restore the
    /// starting spot or to mirror it.
    /// </summary>
    private Vector3 originalPosition;

    public Camera myCamera;
    public AlertToggle alertToggle;
    public Color beigeColor;
    public List<QuestLocation> questLocationScripts = new List<QuestLocation>();
    public bool onCenter;
    public bool hovering;
    public float moveSpeed;
    public float manualZoom;
    public float initialManualZoom = 10f;
    public Vector3 posTarget;

    void Awake()
    {
        gc = GameController.gameController;
        gr = gc.gameResources;

        go = this.gameObject; // Alias

        // The small map carries its own Canvas and CanvasGroup. Any other name takes them from the
        // parent object, so the larger map has to sit directly under an object holding both.
        if (this.name == "Minimap")
        {
            canvas = this.GetComponent<Canvas>();
            canvasGroup = this.GetComponent<CanvasGroup>();
        }
        else // Name is MinimapBig
        {
            canvas = this.transform.parent.GetComponent<Canvas>();
            canvasGroup = this.transform.parent.GetComponent<CanvasGroup>();
        }

        tileInfo = gc.scriptObject.GetComponent<TileInfo>();
        loadLevel = gc.scriptObject.GetComponent<LoadLevel>();

        waterColor = new Color(0.25f, 0.25f, 0.25f, 1f);
        windowColor = new Color(0.375f, 0.375f, 0.375f, 1f);
        blackColor = Color.black;
        grayColor = Color.gray;
        originalPosition = this.transform.localPosition;

        // Called from Awake so the marker fields are filled before Start scales them.
        SetupPlayerMarkers();
    }

    public void SetupPlayerMarkers()
    {
        // Local modes: markers 1 to 4 are looked up and markers 3 and 4 get sprites 2 and 3.
        if (!gc.multiplayerMode)
        {
            playerMarker = transform.Find("PlayerMarker").GetComponent<RectTransform>();
            playerMarker2 = transform.Find("PlayerMarker2").GetComponent<RectTransform>();
            playerMarker3 = transform.Find("PlayerMarker3").GetComponent<RectTransform>();
            playerMarker4 = transform.Find("PlayerMarker4").GetComponent<RectTransform>();

            // On the larger map each marker keeps its sprite on a child named Image1. On the small
            // map the Image sits on the marker object itself.
            if (this.name.Contains("Big"))
            {
                playerMarker3.transform.Find("Image1").GetComponent<Image>().sprite = gr.minimapImages[2];
                playerMarker4.transform.Find("Image1").GetComponent<Image>().sprite = gr.minimapImages[3];
            }
            else
            {
                playerMarker3.GetComponent<Image>().sprite = gr.minimapImages[2];
                playerMarker4.GetComponent<Image>().sprite = gr.minimapImages[3];
            }

            // Single-player hides marker 2, while co-op and four-player leave it shown.
            if (!gc.coopMode && !gc.fourPlayerMode)
            {
                playerMarker2 = transform.Find("PlayerMarker2").GetComponent<RectTransform>();
                playerMarker2.gameObject.SetActive(false);
            }
        }
        
        // Multiplayer, or a session with no saved data, no debug mode and no started game, hides
        // every marker except the first. In multiplayer the hidden ones are turned back on later
        // through SetPlayerMarkerActive.
        if (gc.multiplayerMode || (!gc.sessionData.gotData && !gc.debugMode && !gc.sessionDataBig.startedGame))
        {
            playerMarker = transform.Find("PlayerMarker").GetComponent<RectTransform>();
            playerMarker3 = transform.Find("PlayerMarker3").GetComponent<RectTransform>();
            playerMarker4 = transform.Find("PlayerMarker4").GetComponent<RectTransform>();
            playerMarker5 = transform.Find("PlayerMarker5").GetComponent<RectTransform>();
            playerMarker3.gameObject.SetActive(false);
            playerMarker4.gameObject.SetActive(false);
            playerMarker5.gameObject.SetActive(false);

            playerMarker2 = transform.Find("PlayerMarker2").GetComponent<RectTransform>();
            playerMarker2.gameObject.SetActive(false);

            // In multiplayer, markers 3 and 4 take sprites 1 and 2, one index lower than in the
            // local branch above.
            if (gc.multiplayerMode)
            {
                if (this.name.Contains("Big"))
                {
                    playerMarker3.transform.Find("Image1").GetComponent<Image>().sprite = gr.minimapImages[1];
                    playerMarker4.transform.Find("Image1").GetComponent<Image>().sprite = gr.minimapImages[2];
                }
                else
                {
                    playerMarker3.GetComponent<Image>().sprite = gr.minimapImages[1];
                    playerMarker4.GetComponent<Image>().sprite = gr.minimapImages[2];
                }
            }
        }
        else if (gc.fourPlayerMode)
        {
            transform.Find("PlayerMarker5").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("PlayerMarker3").gameObject.SetActive(false);
            transform.Find("PlayerMarker4").gameObject.SetActive(false);
            transform.Find("PlayerMarker5").gameObject.SetActive(false);
        }
    }

    void Start()
    {
        minimapBig = gc.minimapBig;

        // Reference comparison: only the instance the controller stores as minimapBig counts as
        // the larger map.
        if (minimapBig == this)
        {
            isMinimapBig = true;
        }

        // The small map draws into a child named MinimapImage, and the larger map draws into the
        // Image on its own object.
        if (!isMinimapBig)
        {
            image = transform.Find("MinimapImage").GetComponent<Image>();
        }
        else
        {
            image = GetComponent<Image>();
        }

        // One pixel per tile of the 160 by 160 tile grid. Point filtering keeps each tile a
        // hard-edged square when the image is scaled up.
        texture = new Texture2D(160, 160);
        texture.filterMode = FilterMode.Point;

        startingChunk = transform.Find("StartingChunk").GetComponent<Image>();
        endingChunk = transform.Find("EndingChunk").GetComponent<Image>();

        // Display names for the chunk icons come from the name database under the "Interface"
        // category, keyed by each object's name.
        startingChunk.GetComponent<QuestMarkerSmall>().NetworkmarkerName = gc.nameDB.GetName(startingChunk.name, "Interface");
        endingChunk.GetComponent<QuestMarkerSmall>().NetworkmarkerName = gc.nameDB.GetName(endingChunk.name, "Interface");

        if (isMinimapBig == true)
        {
            // On the larger map, markers and chunk icons are drawn 1.5 times larger. Marker 2 is
            // scaled only in co-op or four-player mode, markers 3 and 4 in four-player or
            // multiplayer mode, and marker 5 only in multiplayer mode.
            float num = 1.5f;

            playerMarker.localScale = new Vector3(num, num, 1f);
            startingChunk.transform.localScale = new Vector3(num, num, 1f);
            endingChunk.transform.localScale = new Vector3(num, num, 1f);

            if (gc.coopMode || gc.fourPlayerMode)
            {
                playerMarker2.localScale = new Vector3(num, num, 1f);

                if (gc.fourPlayerMode)
                {
                    playerMarker3.localScale = new Vector3(num, num, 1f);
                    playerMarker4.localScale = new Vector3(num, num, 1f);
                }
            }

            if (gc.multiplayerMode)
            {
                playerMarker3.localScale = new Vector3(num, num, 1f);
                playerMarker4.localScale = new Vector3(num, num, 1f);
                playerMarker5.localScale = new Vector3(num, num, 1f);
            }
        }
        else
        {
            // Only the small map is repositioned. The larger map keeps its scene layout.
            SetMinimapPosition();
        }
    }

    public void SetMinimapPosition()
    {
        // StartCoroutine fails on an inactive GameObject, so the object has to be active before
        // the coroutine can start.
        go.SetActive(true); // Pre-emptively set minimap to active, since it gets set to the correct setting in SetMinimapPosition2()

        StartCoroutine(SetMinimapPosition2());
    }

    public IEnumerator SetMinimapPosition2()
    {
        // Always waits at least one frame. If loading is still running, it yields every frame
        // until gc.loadComplete becomes true.
        if (gc.loadComplete)
        {
            yield return null;
        }
        else
        {
            while (!gc.loadComplete)
            {
                yield return null;
            }
        }

        // On Normal levels only the first matching branch applies, so the order of the mode checks
        // decides the layout.
        if (gc.levelType == "Normal")
        {
            if (gc.menuGUI.titleScreen)
            {
                // The title screen restores the placement captured in Awake at normal size. The
                // map is opened only when the setting is AlwaysOn.
                transform.localPosition = originalPosition;
                transform.localScale = new Vector3(1f, 1f, 1f);
                if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
                {
                    gc.mainGUI.openedMinimap = true;
                    go.SetActive(true);
                    gc.mainGUI.SetInterfaceActive("Minimap", true);
                    canvasGroup.alpha = 1f;
                }
            }
            else if (gc.fourPlayerMode && gc.sessionDataBig.threePlayer && gc.splitScreenModeFourPlayer == "Split")
            {
                // Three-player split screen moves the map to (480, -270) and doubles its size.
                transform.localPosition = new Vector3(480f, -270f, originalPosition.z);
                transform.localScale = new Vector3(2f, 2f, 1f);
                if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
                {
                    gc.mainGUI.openedMinimap = true;
                    // During a cinematic the object stays inactive, but the GUI still records the
                    // map as opened.
                    if (!gc.cinematic)
                    {
                        go.SetActive(true);
                    }
                    gc.mainGUI.SetInterfaceActive("Minimap", true);
                    canvasGroup.alpha = 1f;
                }
            }
            else if (gc.fourPlayerMode && gc.sessionDataBig.threePlayer && gc.splitScreenModeFourPlayer != "Split")
            {
                // Three-player without split screen keeps x and negates y, mirroring the map's
                // vertical offset from its parent's center.
                transform.localPosition = new Vector3(originalPosition.x, -originalPosition.y, originalPosition.z);
                transform.localScale = new Vector3(1f, 1f, 1f);
                if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
                {
                    gc.mainGUI.openedMinimap = true;
                    if (!gc.cinematic)
                    {
                        go.SetActive(true);
                    }
                    gc.mainGUI.SetInterfaceActive("Minimap", true);
                    canvasGroup.alpha = 1f;
                }
            }
            else if (gc.fourPlayerMode && gc.splitScreenModeFourPlayer == "Split")
            {
                // Four-player split screen centers the map at (0, 0).
                transform.localPosition = new Vector3(0f, 0f, originalPosition.z);
                transform.localScale = new Vector3(1f, 1f, 1f);
                if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
                {
                    gc.mainGUI.openedMinimap = true;
                    if (!gc.cinematic)
                    {
                        go.SetActive(true);
                    }
                    gc.mainGUI.SetInterfaceActive("Minimap", true);
                    canvasGroup.alpha = 1f;
                }
            }
            else
            {
                // Co-op centers the map horizontally when split screen is on, or when the split
                // mode is "Split" with no ghost player. Single-player outside the title screen
                // matches neither branch, so its position and visibility stay as they were.
                if (gc.coopMode && ((gc.splitScreenMode == "Split" && gc.ghostPlayer == null) || gc.splitScreen))
                {
                    transform.localPosition = new Vector3(0f, originalPosition.y, originalPosition.z);
                    transform.localScale = new Vector3(1f, 1f, 1f);
                    if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
                    {
                        gc.mainGUI.openedMinimap = true;
                        if (!gc.cinematic)
                        {
                            go.SetActive(true);
                        }
                        gc.mainGUI.SetInterfaceActive("Minimap", true);
                        canvasGroup.alpha = 1f;
                    }
                }
                else if (gc.coopMode || gc.fourPlayerMode)
                {
                    // In the remaining co-op and four-player cases the map is forced closed,
                    // whatever the minimap setting says.
                    transform.localPosition = new Vector3(0f, originalPosition.y, originalPosition.z);
                    transform.localScale = new Vector3(1f, 1f, 1f);
                    gc.mainGUI.openedMinimap = false;
                    go.SetActive(false);
                    gc.mainGUI.SetInterfaceActive("Minimap", false);
                }
            }
        }
        else if (gc.levelType != "Tutorial")
        {
            // Other level types except Tutorial restore the original placement in single-player
            // and force the map closed in co-op or four-player. Tutorial levels skip all
            // positioning.
            if (!gc.coopMode && !gc.fourPlayerMode)
            {
                transform.localPosition = originalPosition;
                transform.localScale = new Vector3(1f, 1f, 1f);
                if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
                {
                    gc.mainGUI.openedMinimap = true;
                    go.SetActive(true);
                    gc.mainGUI.SetInterfaceActive("Minimap", true);
                    canvasGroup.alpha = 1f;
                }
            }
            else
            {
                transform.localPosition = new Vector3(0f, originalPosition.y, originalPosition.z);
                transform.localScale = new Vector3(1f, 1f, 1f);
                gc.mainGUI.openedMinimap = false;
                go.SetActive(false);
                gc.mainGUI.SetInterfaceActive("Minimap", false);
            }
        }

        // A cinematic overrides every branch above and leaves the map inactive.
        if (gc.cinematic)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Local counterpart of SetPlayerMarkerInactive. Here slot numbers map straight to markers 1 to
    /// 4, whereas the networked methods map slots 2 to 4 onto markers 3 to 5. The agent is cleared
    /// even when the marker reference is unset.
    /// </summary>
    public void SetPlayerMarkerInactiveLocal(int playerMarkerNum)
    {
        switch (playerMarkerNum)
        {
            case 1:
                playerMarkerAgent = null;
                if (playerMarker != null) { playerMarker.gameObject.SetActive(false); }
                break;
            case 2:
                playerMarker2Agent = null;
                if (playerMarker2 != null) { playerMarker2.gameObject.SetActive(false); }
                break;
            case 3:
                playerMarker3Agent = null;
                if (playerMarker3 != null) { playerMarker3.gameObject.SetActive(false); }
                break;
            case 4:
                playerMarker4Agent = null;
                if (playerMarker4 != null) { playerMarker4.gameObject.SetActive(false); }
                break;
        }
    }

    public void SetPlayerMarkerActive(Agent myAgent, int playerMarkerNum)
    {
        // An agent that has already finished the level gets no marker, and the slot keeps its
        // previous agent.
        if (myAgent.oma.finishedLevel) { return; }

        // The marker's QuestMarkerSmall name is set to the agent's unique player ID. Slot 2 drives
        // playerMarker3, so marker 2 is never used here.
        switch (playerMarkerNum)
        {
            case 1:
                playerMarkerAgent = myAgent;
                playerMarker.gameObject.SetActive(true);
                playerMarker.GetComponent<QuestMarkerSmall>().NetworkmarkerName = myAgent.playerUniqueID;
            break;
            case 2:
                playerMarker3Agent = myAgent;
                playerMarker3.gameObject.SetActive(true);
                playerMarker3.GetComponent<QuestMarkerSmall>().NetworkmarkerName = myAgent.playerUniqueID;
            break;
            case 3:
                playerMarker4Agent = myAgent;
                playerMarker4.gameObject.SetActive(true);
                playerMarker4.GetComponent<QuestMarkerSmall>().NetworkmarkerName = myAgent.playerUniqueID;
            break;
            case 4:
                playerMarker5Agent = myAgent;
                playerMarker5.gameObject.SetActive(true);
                playerMarker5.GetComponent<QuestMarkerSmall>().NetworkmarkerName = myAgent.playerUniqueID;
            break;
        }
    }

    /// <summary>
    /// Uses the same slot-to-marker mapping as SetPlayerMarkerActive. Clearing the agent also stops
    /// Update from moving that marker.
    /// </summary>
    public void SetPlayerMarkerInactive(int playerMarkerNum)
    {
        switch (playerMarkerNum)
        {
            case 1:
                playerMarkerAgent = null;
                if (playerMarker != null) { playerMarker.gameObject.SetActive(false); }
                break;
            case 2:
                playerMarker3Agent = null;
                if (playerMarker3 != null) { playerMarker3.gameObject.SetActive(false); }
                break;
            case 3:
                playerMarker4Agent = null;
                if (playerMarker4 != null) { playerMarker4.gameObject.SetActive(false); }
                break;
            case 4:
                playerMarker5Agent = null;
                if (playerMarker5 != null) { playerMarker5.gameObject.SetActive(false); }
                break;
        }
    }

    public void UpdateMiniMap()
    {
        // One pixel per tile. A cell that holds a wall tile is drawn black, and every other cell
        // is colored from its TileData.
        for (int x = 0; x < 160; x++)
        {
            for (int y = 0; y < 160; y++)
            {
                // A value other than -1 from GetTile on layer 0 counts as a wall tile here.
                if (tileInfo.tilemapWalls.GetTile(x, y, 0) != -1)
                {
                    texture.SetPixel(x, y, blackColor);
                }
                else
                {
                    TileData thisTileData = tileInfo.tileArray[x, y];
                    wallMaterialType wallMaterial = thisTileData.wallMaterial;
                    // Priority order: bars, barbed wire and lockdown walls first, then windows,
                    // then water, ice or ooze, and gray for everything else.
                    if (wallMaterial == wallMaterialType.Bars || wallMaterial == wallMaterialType.BarbedWire || wallMaterial == wallMaterialType.LockdownWall)
                    {
                        texture.SetPixel(x, y, waterColor);
                    }
                    else if (wallMaterial == wallMaterialType.Window)
                    {
                        texture.SetPixel(x, y, windowColor);
                    }
                    else if (thisTileData.water || thisTileData.ice || thisTileData.spillOoze)
                    {
                        texture.SetPixel(x, y, waterColor);
                    }
                    else
                    {
                        texture.SetPixel(x, y, grayColor);
                    }
                }
            }
        }

        // Apply uploads the pixel changes. The new sprite is shared by both instances, so the two
        // maps always show the same texture.
        texture.Apply();
        // The pivot sits at the bottom-left corner with 0.1 pixels per unit.
        Sprite miniMapSprite = Sprite.Create(texture, new Rect(0f, 0f, 160f, 160f), new Vector2(0f, 0f), 0.1f);
        this.image.sprite = miniMapSprite;
        minimapBig.image.sprite = miniMapSprite;

        // Walks the 10 by 10 grid of level chunks. Each chunk spans 16 tiles, which is 24 pixels
        // on the small map (16 × 1.5) and 80 on the larger map (16 × 5).
        for (int level_x = 0; level_x < 10; level_x++)
        {
            for (int level_y = 0; level_y < 10; level_y++)
            {
                // Tutorial and HomeBase levels skip the chunk lookup. HomeBase hides the start
                // icon, Tutorial places it from the starting point's world position, and both hide
                // the end icon. The same result is set again on all 100 iterations.
                if (gc.levelType == "Tutorial" || gc.levelType == "HomeBase")
                {
                    if (gc.levelType == "HomeBase")
                    {
                        startingChunk.gameObject.SetActive(false);
                        minimapBig.startingChunk.gameObject.SetActive(false);
                    }
                    else
                    {
                        // World units divided by 0.64 give tiles, then the tile count is
                        // multiplied by 1.5 for the small map or by 5 for the larger one, matching
                        // the scale in Update.
                        startingChunk.GetComponent<RectTransform>().anchoredPosition = new Vector2(gc.startingPoint.transform.position.x / 0.64f * 1.5f, gc.startingPoint.transform.position.y / 0.64f * 1.5f);
                        minimapBig.startingChunk.GetComponent<RectTransform>().anchoredPosition = new Vector2(gc.startingPoint.transform.position.x / 0.64f * 5f, gc.startingPoint.transform.position.y / 0.64f * 5f);
                    }

                    endingChunk.gameObject.SetActive(false);
                    minimapBig.endingChunk.gameObject.SetActive(false);
                    continue;
                }

                // Chunk (2, 3) is centered at (2·24+12, 240−72−12) = (60, 156) on the small map
                // and at (200, 520) on the larger one. Y is inverted, so chunk row 0 lands at the
                // top.
                if (loadLevel.mapChunkArray[level_x, level_y].special == "LevelStart")
                {
                    startingChunk.GetComponent<RectTransform>().anchoredPosition = new Vector2((float)(level_x * 24 + 12), (float)(240 - level_y * 24 - 12));
                    minimapBig.startingChunk.GetComponent<RectTransform>().anchoredPosition = new Vector2((float)(level_x * 16 * 5 + 16 * 5 / 2), (float)((10 - level_y) * 16 * 5 - 16 * 5 / 2));

                    // Both maps' icons are activated together, judged by the small map's icon
                    // state.
                    if (!startingChunk.gameObject.activeSelf)
                    {
                        startingChunk.gameObject.SetActive(true);
                        minimapBig.startingChunk.gameObject.SetActive(true);
                    }
                }

                if (loadLevel.mapChunkArray[level_x, level_y].special == "LevelEnd")
                {
                    endingChunk.GetComponent<RectTransform>().anchoredPosition = new Vector2((float)(level_x * 24 + 12), (float)(240 - level_y * 24 - 12));
                    minimapBig.endingChunk.GetComponent<RectTransform>().anchoredPosition = new Vector2((float)(level_x * 16 * 5 + 16 * 5 / 2), (float)((10 - level_y) * 16 * 5 - 16 * 5 / 2));

                    if (!endingChunk.gameObject.activeSelf)
                    {
                        endingChunk.gameObject.SetActive(true);
                        minimapBig.endingChunk.gameObject.SetActive(true);
                    }
                }
            }
        }

        // Level theme 5 hides the end icon even when a LevelEnd chunk was found.
        if (gc.levelTheme == 5)
        {
            endingChunk.gameObject.SetActive(false);
            minimapBig.endingChunk.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Changes the pixel without calling Apply. Call ApplyMinimapTexture after a batch of these to
    /// make the changes visible.
    /// </summary>
    public void UpdateMiniMapTileLight(int x, int y)
    {
        texture.SetPixel(x, y, grayColor);
    }

    /// <summary>
    /// Like UpdateMiniMapTileLight but uses waterColor, and it also needs a later
    /// ApplyMinimapTexture.
    /// </summary>
    public void UpdateMiniMapTileOozeLight(int x, int y)
    {
        texture.SetPixel(x, y, waterColor);
    }

    /// <summary>
    /// Uploads the texture and builds a new sprite on every call. For many tiles, the Light
    /// variants followed by a single ApplyMinimapTexture create only one sprite.
    /// </summary>
    public void UpdateMiniMapTile(int x, int y)
    {
        texture.SetPixel(x, y, grayColor);
        ApplyMinimapTexture();
    }

    /// <summary>
    /// Repeats the upload and sprite sharing done at the end of UpdateMiniMap, so both instances
    /// show the patched texture.
    /// </summary>
    public void ApplyMinimapTexture()
    {
        texture.Apply();
        Sprite miniMapSprite = Sprite.Create(texture, new Rect(0f, 0f, 160f, 160f), new Vector2(0f, 0f), 0.1f);
        this.image.sprite = miniMapSprite;
        minimapBig.image.sprite = miniMapSprite;
    }

    public void Update()
    {
        // Skips all marker work before game events start or while this instance's canvas is
        // disabled.
        if (!gc.gameEventsStarted || !canvas.enabled) { return; }
        
        // Pixels per tile: 1.5 on the small map and 5 on the larger one, the same factors used for
        // chunk icons.
        float num = 1.5f;
        if (isMinimapBig)
        {
            num = 5f;
        }

        if (!gc.multiplayerMode && gc.playerAgent != null)
        {
            // A player at world x = 6.4 is 10 tiles in (6.4 / 0.64), which places the marker at 15
            // pixels on the small map and 50 on the larger one.
            playerMarker.anchoredPosition = new Vector2(gc.playerAgent.tr.position.x / 0.64f * num, gc.playerAgent.tr.position.y / 0.64f * num);

            if (gc.coopMode || gc.fourPlayerMode)
            {
                playerMarker2.anchoredPosition = new Vector2(gc.playerAgent2.tr.position.x / 0.64f * num, gc.playerAgent2.tr.position.y / 0.64f * num);
                // Markers of players who finished the level or disappeared in arcade mode are
                // hidden. The active state is set again every frame, so a marker comes back as
                // soon as both flags clear.
                if (gc.playerAgent2.finishedLevel || gc.playerAgent2.disappearedArcade)
                {
                    playerMarker2.gameObject.SetActive(false);
                }
                else
                {
                    playerMarker2.gameObject.SetActive(true);
                }

                if (gc.fourPlayerMode)
                {
                    playerMarker3.anchoredPosition = new Vector2(gc.playerAgent3.tr.position.x / 0.64f * num, gc.playerAgent3.tr.position.y / 0.64f * num);
                    playerMarker4.anchoredPosition = new Vector2(gc.playerAgent4.tr.position.x / 0.64f * num, gc.playerAgent4.tr.position.y / 0.64f * num);

                    if (gc.playerAgent3.finishedLevel || gc.playerAgent3.disappearedArcade)
                    {
                        playerMarker3.gameObject.SetActive(false);
                    }
                    else
                    {
                        playerMarker3.gameObject.SetActive(true);
                    }

                    if (gc.playerAgent4.finishedLevel || gc.playerAgent4.disappearedArcade)
                    {
                        playerMarker4.gameObject.SetActive(false);
                    }
                    else
                    {
                        playerMarker4.gameObject.SetActive(true);
                    }
                }
            }
        }

        // Multiplayer moves only the markers whose agent has been assigned through
        // SetPlayerMarkerActive. Visibility is left to the activate and deactivate methods.
        if (gc.multiplayerMode)
        {
            if (playerMarkerAgent != null)
            {
                playerMarker.anchoredPosition = new Vector2(playerMarkerAgent.tr.position.x / 0.64f * num, playerMarkerAgent.tr.position.y / 0.64f * num);
            }

            if (playerMarker3Agent != null)
            {
                playerMarker3.anchoredPosition = new Vector2(playerMarker3Agent.tr.position.x / 0.64f * num, playerMarker3Agent.tr.position.y / 0.64f * num);
            }

            if (playerMarker4Agent != null)
            {
                playerMarker4.anchoredPosition = new Vector2(playerMarker4Agent.tr.position.x / 0.64f * num, playerMarker4Agent.tr.position.y / 0.64f * num);
            }

            if (playerMarker5Agent != null)
            {
                playerMarker5.anchoredPosition = new Vector2(playerMarker5Agent.tr.position.x / 0.64f * num, playerMarker5Agent.tr.position.y / 0.64f * num);
            }
        }
    }
}
