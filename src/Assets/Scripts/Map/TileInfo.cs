/*
 * Turns world positions into cells of a 160-by-160 tile grid and answers questions about those
 * cells: walkability, indoor or outdoor, nearby water, private property and prisons. Positions map
 * to a cell by adding .32, dividing by the .64 tile size and truncating, so each cell is centred
 * on a multiple of .64. Level setup calls DeterminePrivateProperty and DeterminePrisons to copy
 * owner and prison IDs from tiles onto agents, objects and items. SafeToWalk, PossibleToWalk and
 * the random-location finders combine those tile flags with Physics2D overlap tests, which all
 * share the hitsAlloc buffer. SetupWindow and PrisonWallDownCheck update shadows, pathfinding and
 * doors after walls change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using Pathfinding;

public partial class TileInfo : MonoBehaviour {
    /// <summary>
    /// Rebuilds the 3x3 block of wall tiles around a window cell and removes nearby shadows. The
    /// window's own shadow occupies the 2x2 block from (x, y) to (x+1, y+1), the same offset used
    /// for the shadow edits below.
    /// </summary>
    public void SetupWindow(int x, int y, bool destroyed) {
        TileData tileData = tileArray[x, y];

        // An intact window keeps the Window material, and a destroyed one becomes None so that
        // later wall checks treat the cell as empty.
        if (!destroyed) {
            tileData.wallMaterial = wallMaterialType.Window;
        }
        else if (destroyed) {
            tileData.wallMaterial = wallMaterialType.None;
        }

        // A destroyed window has no shadow, so its four shadow cells are cleared before the
        // neighbouring walls rebuild theirs.
        if (destroyed) {
            tilemapShadows.SetTile(x, y, 0, -1);
            tilemapShadows.SetTile(x + 1, y, 0, -1);
            tilemapShadows.SetTile(x, y + 1, 0, -1);
            tilemapShadows.SetTile(x + 1, y + 1, 0, -1);
        }

        // The flag stays set only while the nine SetupWallTile calls run, so that code reading it
        // can tell these rebuilds apart from ordinary wall setup. It must be cleared before the
        // shadow checks below.
        justSettingUpWindow = true;

        SetupWallTile(x, y, true);
        SetupWallTile(x + 1, y, true);
        SetupWallTile(x - 1, y, true);
        SetupWallTile(x, y + 1, true);
        SetupWallTile(x, y - 1, true);
        SetupWallTile(x + 1, y + 1, true);
        SetupWallTile(x + 1, y - 1, true);
        SetupWallTile(x - 1, y + 1, true);
        SetupWallTile(x - 1, y - 1, true);

        justSettingUpWindow = false;

        // With no wall above or below, the window sits in a horizontal run. An open end on the
        // right clears the right shadow column, and an open end on the left clears the left
        // column.
        if (!WallExist(x, y + 1, tileExistType.Shadow) && !WallExist(x, y - 1, tileExistType.Shadow)) {
            if (!WallExist(x + 1, y, tileExistType.Shadow)) {
                setShadow(x + 1, y, -1);
                setShadow(x + 1, y + 1, -1);
            }

            if (!WallExist(x - 1, y, tileExistType.Shadow)) {
                setShadow(x, y, -1);
                setShadow(x, y + 1, -1);
            }
        }
        else if (!WallExist(x + 1, y, tileExistType.Shadow) && !WallExist(x - 1, y, tileExistType.Shadow)) {

            // With no wall left or right, the window sits in a vertical run. An open top clears
            // three cells of the 2x2 block, and an open bottom clears the lower row.
            if (!WallExist(x, y + 1, tileExistType.Shadow)) {
                setShadow(x, y, -1);
                setShadow(x, y + 1, -1);
                setShadow(x + 1, y + 1, -1);
            }

            if (!WallExist(x, y - 1, tileExistType.Shadow)) {
                setShadow(x + 1, y, -1);
                setShadow(x, y, -1);
            }
        }

        // A window with no wall on any of its four sides loses all four shadow cells, whatever the
        // two branches above did.
        DestroyDoorAloneShadows(x, y);

        // Shadow edits only show after the tilemap is rebuilt, so this call must come after every
        // SetTile and setShadow call.
        tilemapShadows.Build();
    }
    /// <summary>
    /// Clears the whole 2x2 shadow block of a cell that has no shadow-casting wall on any of its
    /// four sides. Cells with even one neighbouring wall keep their shadows.
    /// </summary>
    public void DestroyDoorAloneShadows(int x, int y) {
        if (!WallExist(x + 1, y, tileExistType.Shadow) && !WallExist(x - 1, y, tileExistType.Shadow) && !WallExist(x, y + 1, tileExistType.Shadow) && !WallExist(x, y - 1, tileExistType.Shadow)) {
            setShadow(x, y, -1);
            setShadow(x, y + 1, -1);
            setShadow(x + 1, y, -1);
            setShadow(x + 1, y + 1, -1);
        }
    }
    /// <summary>
    /// Rescans the whole pathfinding graph on the object named "A*", then clears cantRegen so
    /// another rescan can be requested.
    /// </summary>
    public void Regen() {
        GameObject.Find("A*").GetComponent<AstarPath>().Scan();
        cantRegen = false;
    }
    /// <summary>
    /// Called when a wall cell goes down. Unless that cell is a corner or its prison has already
    /// been recorded, it frees the locked doors of the prison the cell belongs to.
    /// </summary>
    public void PrisonWallDownCheck(int x, int y) {
        bool open = false;

        TileData tileData = tileArray[x, y];

        // A wall both horizontally and vertically adjacent means a corner piece went down. That
        // does not count as a breach, so nothing is freed.
        if (WallExist(x + 1, y) || WallExist(x - 1, y)) {
            if (WallExist(x, y + 1) || WallExist(x, y - 1)) {
                open = true;
            }
        }

        // A prison and chunk pair already in prisonsBroken is freed only once. This check runs
        // only when the tile's prison ID is above zero.
        if (tileData.prison > 0) {
            foreach (PrisonBroken prisonBroken in prisonsBroken) {
                if (prisonBroken.prisonID == tileData.prison) {
                    if (prisonBroken.chunkID == tileData.chunkID) {
                        open = true;
                    }
                }
            }
        }

        // Records the breach first, so a second wall from the same prison and chunk hits the
        // duplicate check above.
        if (!open) {
            PrisonBroken newPrisonBroken = new PrisonBroken();
            newPrisonBroken.chunkID = tileData.chunkID;
            newPrisonBroken.prisonID = tileData.prison;
            prisonsBroken.Add(newPrisonBroken);

            List<ObjectReal> objectRealList = gc.objectRealList;
            for (int i = 0; i < objectRealList.Count; i++) {
                ObjectReal objectReal = objectRealList[i];
                if (objectReal.objectName == "Door") {
                    Door door = (Door)objectReal;
                    if (door.locked) {
                        if (door.prisonDoor == tileData.prison) {
                            if (door.startingChunk == tileData.chunkID) {

                                // FreeFromPrison runs only for doors that were tagged as prison
                                // objects and have not already been freed. prisonWallDown is set
                                // either way, so no door is freed twice.
                                if (door.prisonObject > 0 && !door.prisonWallDown) {
                                    door.FreeFromPrison("Wall");
                                }
                                door.prisonWallDown = true;
                            }
                        }
                    }
                }
            }
        }
    }
    //This gets data for a specified position from the 2D array
    public TileData GetTileData(Vector3 pos) {
        // Adding half a tile before dividing rounds to the nearest cell centre. For example, x =
        // 1.0 gives 1.32 / .64 = 2.06, which truncates to cell 2, centred at 1.28. Any x up to
        // -0.96 still truncates toward zero, to 0.
        int xNum = (int)((pos.x + .32f) / .64f);
        int yNum = (int)((pos.y + .32f) / .64f);

        // Clamping keeps any position, even far off the map, inside the 0 to 159 array range.
        if (xNum < 0) {
            xNum = 0;
        }
        else if (xNum > 159) {
            xNum = 159;
        }
        if (yNum < 0) {
            yNum = 0;
        }
        else if (yNum > 159) {
            yNum = 159;
        }

        // TileData is a reference type, so writing posX and posY stores the coordinates on the
        // shared array entry itself. Every later reader sees these values.
        TileData tileData = gc.tileInfo.tileArray[xNum, yNum];
        tileData.posX = xNum;
        tileData.posY = yNum;

        return tileData;
    }
    /// <summary>
    /// Returns the agent's tile and sets agent.nearWater to whether that tile or any of its eight
    /// neighbours has water.
    /// </summary>
    public TileData GetTileDataAndNearWater(Agent myAgent, Vector2 agentPos) {
        int posX = (int)((agentPos.x + .32f) / .64f);
        int posY = (int)((agentPos.y + .32f) / .64f);
        TileData tileData = null;
        // For level themes 0 and 1 without lakes, the water scan is skipped and nearWater is
        // always false.
        if ((gc.levelTheme == 0 || gc.levelTheme == 1) && !gc.loadLevel.hasLakes) {
            myAgent.nearWater = false;
            tileData = gc.tileInfo.tileArray[Mathf.Clamp(posX, 0, 159), Mathf.Clamp(posY, 0, 159)];
            tileData.posX = posX;
            tileData.posY = posY;
        }
        else {
            // Cells strictly inside the grid can look at all eight neighbours without going out of
            // range, so they index the array directly.
            if (posX > 0 && posX < 159 && posY > 0 && posY < 159) {
                if (gc.tileInfo.tileArray[posX, posY].water || gc.tileInfo.tileArray[posX + 1, posY + 1].water || gc.tileInfo.tileArray[posX + 1, posY - 1].water || gc.tileInfo.tileArray[posX + 1, posY].water
                    || gc.tileInfo.tileArray[posX - 1, posY + 1].water || gc.tileInfo.tileArray[posX - 1, posY - 1].water || gc.tileInfo.tileArray[posX - 1, posY].water || gc.tileInfo.tileArray[posX, posY + 1].water
                    || gc.tileInfo.tileArray[posX, posY - 1].water) {

                    myAgent.nearWater = true;
                }
                else {
                    myAgent.nearWater = false;
                }

                tileData = gc.tileInfo.tileArray[posX, posY];
                tileData.posX = posX;
                tileData.posY = posY;
            }
            else {
                // On the border, each neighbour index is clamped, so off-map neighbours fold back
                // onto edge cells. The if-chain stops at the first wet cell it finds.
                if (gc.tileInfo.tileArray[Mathf.Clamp(posX, 0, 159), Mathf.Clamp(posY, 0, 159)].water) {
                    myAgent.nearWater = true;
                }
                else if (gc.tileInfo.tileArray[Mathf.Clamp(posX + 1, 0, 159), Mathf.Clamp(posY + 1, 0, 159)].water) {
                    myAgent.nearWater = true;
                }
                else if (gc.tileInfo.tileArray[Mathf.Clamp(posX + 1, 0, 159), Mathf.Clamp(posY - 1, 0, 159)].water) {
                    myAgent.nearWater = true;
                }
                else if (gc.tileInfo.tileArray[Mathf.Clamp(posX + 1, 0, 159), Mathf.Clamp(posY, 0, 159)].water) {
                    myAgent.nearWater = true;
                }
                else if (gc.tileInfo.tileArray[Mathf.Clamp(posX - 1, 0, 159), Mathf.Clamp(posY + 1, 0, 159)].water) {
                    myAgent.nearWater = true;
                }
                else if (gc.tileInfo.tileArray[Mathf.Clamp(posX - 1, 0, 159), Mathf.Clamp(posY - 1, 0, 159)].water) {
                    myAgent.nearWater = true;
                }
                else if (gc.tileInfo.tileArray[Mathf.Clamp(posX - 1, 0, 159), Mathf.Clamp(posY, 0, 159)].water) {
                    myAgent.nearWater = true;
                }
                else if (gc.tileInfo.tileArray[Mathf.Clamp(posX, 0, 159), Mathf.Clamp(posY + 1, 0, 159)].water) {
                    myAgent.nearWater = true;
                }
                else if (gc.tileInfo.tileArray[Mathf.Clamp(posX, 0, 159), Mathf.Clamp(posY - 1, 0, 159)].water) {
                    myAgent.nearWater = true;
                }
                else {
                    myAgent.nearWater = false;
                }

                // The stored posX and posY here are the unclamped cell numbers, while the returned
                // entry is the clamped one.
                tileData = gc.tileInfo.tileArray[Mathf.Clamp(posX, 0, 159), Mathf.Clamp(posY, 0, 159)];
                tileData.posX = posX;
                tileData.posY = posY;
            }
        }

        return tileData;
    }
    /// <summary>
    /// Integer-cell version of GetTileData: it clamps both indices to 0 to 159 and stamps them on
    /// the shared entry.
    /// </summary>
    public TileData GetTileDataInt(int xPosition, int yPosition) {
        if (xPosition < 0) {
            xPosition = 0;
        }
        else if (xPosition > 159) {
            xPosition = 159;
        }
        if (yPosition < 0) {
            yPosition = 0;
        }
        else if (yPosition > 159) {
            yPosition = 159;
        }

        TileData tileData = gc.tileInfo.tileArray[xPosition, yPosition];
        tileData.posX = xPosition;
        tileData.posY = yPosition;

        return tileData;
    }
    /// <summary>
    /// Sets penaltyDelta to zero and reapplies the graph update on every floor-penalty object
    /// within 10 world units of the position, measured in 2D.
    /// </summary>
    public void RefreshPenalties(Vector3 nearPosition) {
        foreach (GameObject floorPenalty1 in gc.floorPenaltiesList) {
            if (Vector2.Distance(nearPosition, floorPenalty1.transform.position) < 10) {
                floorPenalty1.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
                floorPenalty1.GetComponent<GraphUpdateScene>().Apply();
            }
        }
    }
    /// <summary>
    /// Deactivates the lights that started in the given chunk, or only the indoor ones among them
    /// when onlyIndoors is true.
    /// </summary>
    public void TurnOffLights(int chunkID, bool onlyIndoors) {
        for (int l = 0; l < gc.lightRealsList.Count; l++) {
            if (gc.lightRealsList[l].startingChunk == chunkID) {

                // When onlyIndoors is false, the IsIndoors test is short-circuited and never runs.
                if (!onlyIndoors || gc.tileInfo.IsIndoors(gc.lightRealsList[l].tr.position)) {
                    gc.lightRealsList[l].gameObject.SetActive(false);
                }
            }
        }

        // Only the server in multiplayer sends the RPC, and it remembers the chunk in
        // lightsOffList. Clients and single-player games change only their local lights.
        if (gc.serverPlayer && gc.multiplayerMode && gc.playerAgent != null) {
            gc.playerAgent.objectMult.CallRpcTurnOffLights(chunkID, onlyIndoors);
            lightsOffList.Add(chunkID);
        }
    }
    /// <summary>
    /// Clear floors count as indoors by default.
    /// </summary>
    public bool IsIndoors(Vector3 pos) {
        return IsIndoors(pos, true);
    }
    /// <summary>
    /// Level shape 2 counts everywhere as indoors. Otherwise the cell's floor materials and floor
    /// tilemap decide, tested in the order below. The first rule that matches gives the answer.
    /// </summary>
    public bool IsIndoors(Vector3 pos, bool includeClearFloors) {
        if (gc.levelShape == 2) {
            return true;
        }

        int xPosition = (int)((pos.x + .32f) / .64f);
        int yPosition = (int)((pos.y + .32f) / .64f);

        if (xPosition < 0) {
            xPosition = 0;
        }
        else if (xPosition > 159) {
            xPosition = 159;
        }
        if (yPosition < 0) {
            yPosition = 0;
        }
        else if (yPosition > 159) {
            yPosition = 159;
        }

        floorMaterialType floorMaterial = tileArray[xPosition, yPosition].floorMaterial;
        floorMaterialType floorMaterial2 = tileArray[xPosition, yPosition].floorMaterial3;

        // floorMaterial3 is tested first. Any material on it except None, Canal, Pool,
        // CityParkFloor or DirtFloor makes the cell indoors, whatever the base floor material is.
        if (floorMaterial2 != floorMaterialType.None && floorMaterial2 != floorMaterialType.Canal && floorMaterial2 != floorMaterialType.Pool && floorMaterial2 != floorMaterialType.CityParkFloor && floorMaterial2 != floorMaterialType.DirtFloor) {
            return true;
        }
        else if (floorMaterial == floorMaterialType.Canal || floorMaterial == floorMaterialType.Pool || floorMaterial == floorMaterialType.CityParkFloor || floorMaterial == floorMaterialType.DirtFloor) {
            return false;
        }
        else if (tilemapFloors.GetTile(xPosition, yPosition, 0) > 0) {
            // A cell whose base material is not one of the outdoor types counts as indoors if it
            // has a tile above zero on the floor tilemap.
            return true;
        }
        else if (floorMaterial == floorMaterialType.ClearFloor) {
            // A clear floor with no floor tile depends on the caller. Every remaining case counts
            // as outdoors.
            if (includeClearFloors) {
                return true;
            }
            else {
                return false;
            }
        }
        else {
            return false;
        }
    }
    /// <summary>
    /// A point test, without a radius.
    /// </summary>
    public GameObject IsOverlapping(Vector2 pos, string myTag) {
        return IsOverlapping(pos, myTag, 0);
    }
    /// <summary>
    /// Returns the first collider at the point, or within circleRadius, that matches myTag, or
    /// null. Results go into the shared hitsAlloc buffer, so at most its length of colliders is
    /// seen, and the next overlap call overwrites them.
    /// </summary>
    public GameObject IsOverlapping(Vector2 pos, string myTag, float circleRadius) {
        int count = 0;
        // A radius of exactly zero chooses the point query, and any other value chooses the circle
        // query.
        if (circleRadius == 0) {
            count = Physics2D.OverlapPointNonAlloc(pos, hitsAlloc);
        }
        else {
            count = Physics2D.OverlapCircleNonAlloc(pos, circleRadius, hitsAlloc);
        }

        // Colliders are checked in the order Physics2D returns them. The first match wins, so it
        // is not always the nearest collider.
        for (int i = 0; i < count; i++) {
            Collider2D hit = hitsAlloc[i];
            // "Anything" is the widest preset: walls, objects, sprites, danger, holes, conveyor
            // belts, water and item images.
            if (myTag == "Anything") {
                if (hit.CompareTag("Wall") || hit.CompareTag("ObjectReal") || hit.CompareTag("ObjectRealSprite") || hit.CompareTag("Danger") || hit.CompareTag("Hole") || hit.CompareTag("ConveyorBelt") || hit.CompareTag("Water") || hit.CompareTag("ItemImage")) {
                    return hit.gameObject;
                }
            }
            else if (myTag == "PossibleToWalk") {
                // "PossibleToWalk" blocks only on solid things: walls, objects, object sprites and
                // holes.
                if (hit.CompareTag("Wall") || hit.CompareTag("ObjectReal") || hit.CompareTag("ObjectRealSprite") || hit.CompareTag("Hole")) {
                    return hit.gameObject;
                }
            }
            else if (myTag == "SafeToWalk") {
                // "SafeToWalk" is "Anything" without Water. Water tiles are left to the tile-flag
                // checks of the callers.
                if (hit.CompareTag("Wall") || hit.CompareTag("ObjectReal") || hit.CompareTag("ObjectRealSprite") || hit.CompareTag("Danger") || hit.CompareTag("Hole") || hit.CompareTag("ConveyorBelt") || hit.CompareTag("ItemImage")) {
                    return hit.gameObject;
                }
            }
            else {
                // Any other string is compared as a literal Unity tag.
                if (hit.CompareTag(myTag)) {
                    return hit.gameObject;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Finds a collider at the point with the given tag whose PlayfieldObject has the given
    /// objectName. With the default "Any", the first collider with that tag is returned.
    /// </summary>
    public GameObject IsOverlappingObject(Vector2 pos, string myTag, string objectName = "Any") {
        int count = Physics2D.OverlapPointNonAlloc(pos, hitsAlloc);

        for (int i = 0; i < count; i++) {
            Collider2D hit = hitsAlloc[i];
            if (hit.CompareTag(myTag)) {
                // GetComponent runs on every collider with the tag, before the name comparison.
                if (hit.GetComponent<PlayfieldObject>().objectName == objectName || objectName == "Any") {
                    return hit.gameObject;
                }
            }
        }

        return null;
    }
    /// <summary>
    /// Same as IsOverlappingObject, but reads the name through the ObjectSprite's playFieldObject,
    /// for colliders on object sprites.
    /// </summary>
    public GameObject IsOverlappingObjectSprite(Vector2 pos, string myTag, string objectName) {
        int count = Physics2D.OverlapPointNonAlloc(pos, hitsAlloc);

        for (int i = 0; i < count; i++) {
            Collider2D hit = hitsAlloc[i];
            if (hit.CompareTag(myTag)) {
                if (hit.GetComponent<ObjectSprite>().playFieldObject.objectName == objectName || objectName == "Any") {
                    return hit.gameObject;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the first wall, door or window collider at the point. Other tagged objects do not
    /// block here.
    /// </summary>
    public GameObject IsOverlappingBlocker(Vector2 pos) {
        int count = Physics2D.OverlapPointNonAlloc(pos, hitsAlloc);

        for (int i = 0; i < count; i++) {
            Collider2D hit = hitsAlloc[i];
            // Any collider tagged Wall is returned straight away. An ObjectReal is returned only
            // when its objectName is "Door" or "Window".
            if (hit.CompareTag("Wall")) {
                return hit.gameObject;
            }
            else if (hit.CompareTag("ObjectReal")) {
                string objectName = hit.GetComponent<PlayfieldObject>().objectName;
                if (objectName == "Door" || objectName == "Window") {
                    return hit.gameObject;
                }
            }
        }

        return null;
    }
    /// <summary>
    /// True when the point overlaps a wall, any ObjectReal or a hole, with no name filter on
    /// objects.
    /// </summary>
    public bool IsOverlappingBattlingAgent(Vector2 pos) {
        int count = Physics2D.OverlapPointNonAlloc(pos, hitsAlloc);

        for (int i = 0; i < count; i++) {
            Collider2D hit = hitsAlloc[i];
            if (hit.CompareTag("Wall")) {
                return true;
            }
            else if (hit.CompareTag("ObjectReal")) {
                return true;
            }
            else if (hit.CompareTag("Hole")) {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Spreads ownership at level setup in three passes: agents that protect property mark their
    /// owned tiles as private, objects and items take an owner from their tile, and locked doors
    /// mark their owner's tiles as private.
    /// </summary>
    public void DeterminePrivateProperty() {
        // Keeps each floor-penalty object from being zeroed and reapplied more than once, however
        // many of its tiles are visited.
        List<GameObject> floorPenaltiesChanged = new List<GameObject>();

        for (int a = 0; a < gc.agentList.Count; a++) {
            Agent myAgent = gc.agentList[a];

            // Only agents with this modifier and a nonzero owner ID mark tiles. Their tiles must
            // match both ownerID and startingChunk, so another building with the same owner ID in
            // a different chunk is not marked.
            if (myAgent.oma.modProtectsProperty == 1) { //Protects Property Modifier
                if (myAgent.ownerID > 0) {

                    // Both loops stop before levelSizeAxis * 16 - 1. For levelSizeAxis 10 they
                    // visit cells 0 to 158 on each axis.
                    int tileCount = loadLevel.levelSizeAxis * 16 - 1;
                    for (int x = 0; x < tileCount; x++) {
                        for (int y = 0; y < tileCount; y++) {

                            TileData curTileData = tileArray[x, y];

                            if (myAgent.ownerID == curTileData.owner) {
                                if (myAgent.startingChunk == curTileData.chunkID) {
                                    curTileData.privateProperty = myAgent.ownerID;
                                    curTileData.privateProperty2 = myAgent.ownerID;
                                    tilemapOverlays.SetTile(x, y, 0, 0);

                                    Vector2 curPos = new Vector2(x * .64f, y * .64f);
                                    // The tile's world centre is x * .64, y * .64. A FloorPenalty
                                    // collider there gets its pathfinding penalty removed.
                                    if (IsOverlapping(curPos, "FloorPenalty")) {
                                        GameObject new1 = IsOverlapping(curPos, "FloorPenalty");

                                        if (!floorPenaltiesChanged.Contains(new1)) {
                                            new1.GetComponent<GraphUpdateScene>().penaltyDelta = 0; //Only do this once so it doesn't mess up!
                                            new1.GetComponent<GraphUpdateScene>().Apply();
                                            floorPenaltiesChanged.Add(new1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Objects inherit the owner of the tile just below their anchor. The probe point drops .2,
        // or .16 for "N", and moves .02 outward for "W" and "E".
        List<ObjectReal> objectRealList = gc.objectRealList;
        for (int i = 0; i < objectRealList.Count; i++) {
            ObjectReal objectReal = objectRealList[i];
            if (objectReal != null) {
                Vector3 myVector;
                if (objectReal.direction == "W") {
                    myVector = new Vector3(objectReal.tr.position.x - .02f, objectReal.tr.position.y - .2f, objectReal.tr.position.z);
                }
                else if (objectReal.direction == "E") {
                    myVector = new Vector3(objectReal.tr.position.x + .02f, objectReal.tr.position.y - .2f, objectReal.tr.position.z);
                }
                else if (objectReal.direction == "N") {
                    myVector = new Vector3(objectReal.tr.position.x, objectReal.tr.position.y - .16f, objectReal.tr.position.z);
                }
                else {
                    myVector = new Vector3(objectReal.tr.position.x, objectReal.tr.position.y - .2f, objectReal.tr.position.z);
                }

                // These indices are not clamped, unlike those in GetTileData.
                int posX = (int)((myVector.x + .32f) / .64f);
                int posY = (int)((myVector.y + .32f) / .64f);
                TileData curTileData = tileArray[posX, posY];

                // Only objects still unowned inherit an owner, and never on HomeBase levels.
                if (curTileData.owner > 0 && objectReal.owner == 0 && gc.levelType != "HomeBase") {
                    objectReal.owner = curTileData.owner;
                }

                // A locked door marks every cell in its chunk owned by its owner as private, using
                // only privateProperty. The agent pass above also sets privateProperty2.
                if (objectReal.objectName == "Door") {
                    Door door = (Door)objectReal;
                    if (door.locked) {
                        int tileCount = loadLevel.levelSizeAxis * 16 - 1;
                        for (int x = 0; x < tileCount; x++) {
                            for (int y = 0; y < tileCount; y++) {

                                TileData curTileData1 = tileArray[x, y];
                                if (door.owner == curTileData1.owner) {
                                    if (door.startingChunk == curTileData1.chunkID) {
                                        curTileData1.privateProperty = door.owner;
                                        tilemapOverlays.SetTile(x, y, 0, 0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Items take a startingOwner from an owned tile only if they have none yet and their
        // invItem allows it.
        List<Item> itemList = gc.itemList;
        for (int i = 0; i < itemList.Count; i++) {
            Item item = itemList[i];

            Vector2 itemPos = item.tr.position;
            int posX = (int)((itemPos.x + .32f) / .64f);
            int posY = (int)((itemPos.y + .32f) / .64f);
            TileData curTileData = tileArray[posX, posY];

            if (curTileData.owner > 0 && item.startingOwner == 0 && item.invItem.canHaveStartingOwner) {
                item.startingOwner = curTileData.owner;
            }
        }
    }
    /// <summary>
    /// Copies tile prison IDs onto objects, items and agents, tags locked prison doors in the
    /// pathfinding graph, and draws overlay layer 1 on every prison cell.
    /// </summary>
    public void DeterminePrisons() {
        List<ObjectReal> objectRealList = gc.objectRealList;
        for (int i = 0; i < objectRealList.Count; i++) {
            ObjectReal objectReal = objectRealList[i];
            if (objectReal != null) {
                Vector2 myVector = objectReal.tr.position;

                // The rounded index picks the nearest cell centre, so a door on a cell boundary
                // can land in the cell beside its prison.
                int xNum = (int)((myVector.x + .32f) / .64f);
                int yNum = (int)((myVector.y + .32f) / .64f);

                TileData tileData = tileArray[xNum, yNum];

                if (objectReal.objectName == "Door") {
                    Door door = (Door)objectReal;
                    if (door.locked) {
                        // For a locked door not yet in a prison, the second try truncates without
                        // the half-tile offset. That lands in the lower-left neighbour whenever
                        // the rounded index went up. For example, x = 1.0 rounds to cell 2 but
                        // truncates to cell 1.
                        if (tileData.prison == 0) {
                            xNum = (int)(myVector.x / .64f);
                            yNum = (int)(myVector.y / .64f);
                            tileData = tileArray[xNum, yNum];

                            if (tileData.prison > 0) {
                                Debug.LogError("Error Set Prison on Second Try: " + door);
                            }
                        }

                        // Prison doors get graph tag 5 through their GraphUpdateScene, so
                        // pathfinding can treat them apart from other doors.
                        if (tileData.prison > 0) {
                            door.prisonDoor = tileData.prison;
                            door.graphUpdateScene.setTag = 5;
                            door.graphUpdateScene.Apply();
                        }
                    }
                }

                // Any object on a prison cell, doors included, gets prisonObject, which
                // PrisonWallDownCheck later reads on doors.
                if (tileData.prison > 0) {
                    if (objectReal.objectName == "Door") {
                        Debug.Log("Set Door Prison: " + objectReal + " - " + tileData.prison);
                    }

                    objectReal.prisonObject = tileData.prison;
                }
            }
        }

        List<Item> itemList = gc.itemList;
        for (int i = 0; i < itemList.Count; i++) {
            Item item = itemList[i];

            Vector2 itemPos = item.tr.position;
            int xNum = (int)((itemPos.x + .32f) / .64f);
            int yNum = (int)((itemPos.y + .32f) / .64f);
            TileData tileData = tileArray[xNum, yNum];

            if (tileData.prison > 0) {
                item.prisonObject = tileData.prison;
            }
        }

        // Agents standing on a prison cell become prisoners of that prison. Agents outside keep
        // their prisoner value.
        for (int c = 0; c < gc.agentList.Count; c++) {
            Agent myAgent = gc.agentList[c];
            if (myAgent != null) {
                Vector2 myVector = myAgent.tr.position;

                int xNum = (int)((myVector.x + .32f) / .64f);
                int yNum = (int)((myVector.y + .32f) / .64f);

                TileData tileData = tileArray[xNum, yNum];

                if (tileData.prison > 0) {
                    Debug.Log("Set Agent Prisoner: " + myAgent + " - " + tileData.prison);

                    myAgent.prisoner = tileData.prison;
                }
            }
        }

        // This loop covers the full levelSizeAxis * 16 range, one cell more per axis than the
        // private-property loops.
        for (int x = 0; x < loadLevel.levelSizeAxis * 16; x++) {
            for (int y = 0; y < loadLevel.levelSizeAxis * 16; y++) {
                if (tileArray[x, y].prison > 0) {
                    tilemapOverlays.SetTile(x, y, 1, 0);
                }
            }
        }
    }
    /// <summary>
    /// Lockdown zones separate tiles only while gc.lockdown is on. Otherwise any two tiles count as
    /// the same zone.
    /// </summary>
    public bool DifferentLockdownZones(TileData tileData1, TileData tileData2) {
        if (tileData1.lockdownZone != tileData2.lockdownZone) {
            if (gc.lockdown) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Strict check used for choosing safe targets. The first failing rule rejects the position, so
    /// the order only matters for speed. The overlap query comes last because it is the costliest.
    /// </summary>
    public bool SafeToWalk(Agent myAgent, Vector3 myPos) {
        TileData tileData = GetTileData(myPos);
        bool pass = true;

        if (tileData.hole) {
            pass = false;
        }
        else if (tileData.conveyorBelt) {
            pass = false;
        }
        else if (tileData.dangerousToWalk && (!tileData.spillOoze || !myAgent.preventStatusEffects)) {
            // Danger rejects the position unless it is an ooze spill and the agent ignores status
            // effects. Both must hold to pass.
            pass = false;
        }
        else if (tileData.solidObject) {
            pass = false;
        }
        else if (tileData.owner > 0 && tileData.owner != myAgent.ownerID) {
            // Owned cells pass only for an agent with the same owner ID that also started in that
            // cell's chunk.
            pass = false;
        }
        else if (tileData.owner > 0 && tileData.chunkID != myAgent.startingChunk) {
            // The lockdown test compares against the agent's current tile, so curTileData must
            // already be set.
            pass = false;
        }
        else if (DifferentLockdownZones(tileData, myAgent.curTileData)) {
            pass = false;
        }
        else if (tileData.prison > 0 && tileData.prison != myAgent.prisoner) {
            pass = false;
        }
        else if (tileData.prison > 0 && tileData.chunkID != myAgent.startingChunk) {
            pass = false;
        }
        else if (WallExist(tileData)) {
            // Prison cells need both the matching prisoner ID and the same chunk, like owned cells
            // above.
            pass = false;
        }
        else if (IsOverlapping(myPos, "SafeToWalk")) {
            // The tile flags cannot see dynamic colliders, so a physics query with the SafeToWalk
            // preset finishes the check.
            pass = false;
        }

        return pass;
    }
    /// <summary>
    /// Looser check for whether the agent can reach the position at all. Water, danger and
    /// ownership do not block, opened prisons and destroyed walls let agents through, and
    /// notRealObject cells ignore colliders.
    /// </summary>
    public bool PossibleToWalk(Agent myAgent, Vector3 myPos) {
        TileData tileData = GetTileData(myPos);
        bool pass = true;

        // A foreign prison blocks until it is opened. The agent's own prison blocks only when it
        // lies in another chunk and is not opened.
        if (tileData.prison > 0 && tileData.prison != myAgent.prisoner && !tileData.prisonOpened) {
            pass = false;
        }
        else if (tileData.prison > 0 && tileData.prison == myAgent.prisoner && tileData.chunkID != myAgent.startingChunk && !tileData.prisonOpened) {
            pass = false;
        }
        else if (DifferentLockdownZones(tileData, myAgent.curTileData)) {
            pass = false;
        }
        else if (tileData.hole || tileData.tracks || tileData.conveyorBelt) {
            pass = false;
        }
        else if (WallExist(tileData) && !tileData.destroyedWall) {
            // Tracks block here even though SafeToWalk ignores them.
            pass = false;
        }
        else if (IsOverlapping(myPos, "PossibleToWalk") && !tileData.notRealObject) {
            // The physics query runs only after every tile rule has passed, and notRealObject
            // cells skip its result.
            pass = false;
        }

        return pass;
    }
    /// <summary>
    /// Picks a random tile-aligned point for an agent to flee to. It clears the agent's final
    /// destination object first, so the new point is not overridden.
    /// </summary>
    public Vector2 GetFleeLocation(Agent fleeingAgent, Vector3 dangerPosition, bool fleeAnywhere) {
        fleeingAgent.SetFinalDestObject(null);
        float xPos = 0;
        float yPos = 0;

        // Snapping is (int)(value / .64) * .64. For example, 7.0 becomes 10.9, then 10, then 6.4.
        // The range stays one tile in from the level edges.
        if (fleeAnywhere) {
            xPos = (int)(UnityEngine.Random.Range(.64f, gc.loadLevel.levelSizePixels - .64f) / .64f) * .64f;
            yPos = (int)(UnityEngine.Random.Range(.64f, gc.loadLevel.levelSizePixels - .64f) / .64f) * .64f;
        }
        else {
            // On each axis, danger at or beyond the agent draws from the range between .64 and the
            // danger's coordinate. Danger behind the agent draws from the range between the agent
            // and the far edge.
            if (dangerPosition.x >= fleeingAgent.curPosition.x) {
                xPos = (int)(UnityEngine.Random.Range(.64f, dangerPosition.x) / .64f) * .64f;
            }
            if (dangerPosition.x < fleeingAgent.curPosition.x) {
                xPos = (int)(UnityEngine.Random.Range(fleeingAgent.curPosition.x, gc.loadLevel.levelSizePixels - .64f) / .64f) * .64f;
            }
            if (dangerPosition.y >= fleeingAgent.curPosition.y) {
                yPos = (int)(UnityEngine.Random.Range(.64f, dangerPosition.y) / .64f) * .64f;
            }
            if (dangerPosition.y < fleeingAgent.curPosition.y) {
                yPos = (int)(UnityEngine.Random.Range(fleeingAgent.curPosition.y, gc.loadLevel.levelSizePixels - .64f) / .64f) * .64f;
            }
        }

        return new Vector2(xPos, yPos);
    }
    /// <summary>
    /// Excludes owned tiles that are not the searcher's own and different lockdown zones.
    /// </summary>
    public Vector2 FindRandLocation(Agent searcher) {
        return FindRandLocation(searcher, false, false);
    }
    public Vector2 FindRandLocation(Agent searcher, bool includeOwned) {
        return FindRandLocation(searcher, includeOwned, false);
    }
    /// <summary>
    /// Tries up to 50 random tile-aligned points at least two tiles in from the edges and returns
    /// the first that passes every rule. If none passes, it returns the searcher's current
    /// position.
    /// </summary>
    public Vector2 FindRandLocation(Agent searcher, bool includeOwned, bool canDoDifferentLockdownZones) {
        searcher.SetFinalDestObject(null);
        int failCount = 0;
        while (failCount < 50) {
            failCount++;

            float posX = .64f * 2;
            float posX2 = gc.loadLevel.levelSizePixels - (.64f * 2);
            float posY = .64f * 2;
            float posY2 = gc.loadLevel.levelSizePixels - (.64f * 2);

            // HomeBase levels search a fixed box instead of the whole map.
            if (gc.levelType == "HomeBase") {
                posX = 42;
                posX2 = 69;
                posY = 39.5f;
                posY2 = 67;
            }

            // Both axes are snapped down to a multiple of .64 after the random draw, so results
            // sit on cell centres.
            Vector2 posToSearch = new Vector2((int)(UnityEngine.Random.Range(posX, posX2) / .64f) * .64f, (int)(UnityEngine.Random.Range(posY, posY2) / .64f) * .64f);

            bool notVectorToCheck = false;
            TileData tileData = GetTileData(posToSearch);
            if (tileData.hole) {
                notVectorToCheck = true;
            }
            else if (tileData.water) {
                notVectorToCheck = true;
            }
            else if (tileData.spillOil) {
                notVectorToCheck = true;
            }
            else if (tileData.conveyorBelt) {
                notVectorToCheck = true;
            }
            else if (tileData.dangerousToWalk && (!tileData.spillOoze || !searcher.preventStatusEffects)) {
                notVectorToCheck = true;
            }
            else if (tileData.solidObject) {
                notVectorToCheck = true;
            }
            else if (tileData.owner == 88 && searcher.ownerID == 0) { //Protect All Owners
                // Owner 88 cells are open to any searcher that has an owner ID and started in that
                // chunk. Other owned cells need the exact owner ID and the same chunk.
                // includeOwned is not read in this method.
                notVectorToCheck = true;
            }
            else if (tileData.owner == 88 && tileData.chunkID != searcher.startingChunk) {
                notVectorToCheck = true;
            }
            else if (tileData.owner > 0 && tileData.owner != 88 && tileData.owner != searcher.ownerID) { //Private properties
                // Owner 88 is excluded here, so this rule and the next apply only to ordinary
                // owned cells.
                notVectorToCheck = true;
            }
            else if (tileData.owner > 0 && tileData.owner != 88 && tileData.chunkID != searcher.startingChunk) {
                notVectorToCheck = true;
            }
            else if (DifferentLockdownZones(tileData, searcher.curTileData) && !canDoDifferentLockdownZones) {
                // The lockdown rule is skipped when the caller allows crossing zones.
                notVectorToCheck = true;
            }
            else if (tileData.prison > 0 && tileData.prison != searcher.prisoner) {
                notVectorToCheck = true;
            }
            else if (tileData.prison > 0 && tileData.chunkID != searcher.startingChunk) {
                notVectorToCheck = true;
            }
            else if (WallExist(tileData)) {
                notVectorToCheck = true;
            }
            else if (IsOverlapping(posToSearch, "Anything")) {
                notVectorToCheck = true;
            }
            else if (IsOverlapping(posToSearch, "Danger2")) {
                notVectorToCheck = true;
            }

            if (!notVectorToCheck) {
                return posToSearch;
            }
        }

        // This is the fallback after 50 failures. The Vector3 is converted to a Vector2 with z
        // dropped.
        return searcher.tr.position;
    }
    /// <summary>
    /// No spacing from nearby objects is required.
    /// </summary>
    public Vector2 FindRandLocationGeneral() {
        return FindRandLocationGeneral(0);
    }
    /// <summary>
    /// Picks a random open cell for no particular agent. With no agent to compare against, any
    /// owned, prison, ice or dangerous cell is rejected outright.
    /// </summary>
    public Vector2 FindRandLocationGeneral(float awayFromObjectsRadius) {
        int failCount = 0;
        while (failCount < 50) {
            failCount++;

            float posX = .64f * 2;
            float posX2 = gc.loadLevel.levelSizePixels - (.64f * 2);
            float posY = .64f * 2;
            float posY2 = gc.loadLevel.levelSizePixels - (.64f * 2);

            Vector2 posToSearch = new Vector2((int)(UnityEngine.Random.Range(posX, posX2) / .64f) * .64f, (int)(UnityEngine.Random.Range(posY, posY2) / .64f) * .64f);

            bool notVectorToCheck = false;
            TileData tileData = GetTileData(posToSearch);
            // Every owned cell is rejected here, including owner 88.
            if (tileData.owner > 0) {
                notVectorToCheck = true;
            }
            else if (tileData.prison > 0) {
                notVectorToCheck = true;
            }
            else if (tileData.hole) {
                notVectorToCheck = true;
            }
            else if (tileData.water) {
                notVectorToCheck = true;
            }
            else if (tileData.ice) {
                notVectorToCheck = true;
            }
            else if (tileData.conveyorBelt) {
                notVectorToCheck = true;
            }
            else if (tileData.dangerousToWalk) {
                notVectorToCheck = true;
            }
            else if (tileData.solidObject) {
                notVectorToCheck = true;
            }
            else if (WallExist(tileData)) {
                notVectorToCheck = true;
            }
            else if (IsOverlapping(posToSearch, "Anything")) {
                notVectorToCheck = true;
            }

            // The radius test runs only on cells that already passed. It uses the SafeToWalk
            // preset, so a point near water is still accepted.
            if (!notVectorToCheck && awayFromObjectsRadius > 0) {
                if (IsOverlapping(posToSearch, "SafeToWalk", awayFromObjectsRadius)) {
                    notVectorToCheck = true;
                }
            }

            if (!notVectorToCheck) {
                return posToSearch;
            }
        }

        // After 50 failures the result is Vector2.zero, so callers must treat the origin as
        // "nothing found".
        return Vector2.zero;
    }
}
