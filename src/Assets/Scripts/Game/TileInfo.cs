/*
 * Picks target points on the level grid for agent movement: random spots beside walls, spots near
 * a given position, points along a lost fugitive's last heading, wander and patrol spots, flee
 * spots and points inside an indoor chunk. Most finders share one shape. They draw up to 50 random
 * candidates, look up the tile with GetTileData, run an else-if chain of rejection rules (holes,
 * water, belts, danger, solid objects, ownership, prisons, lockdown zones, walls, overlaps) and
 * return the first survivor or a fallback. FindSearchLocation defers to FindWanderLocation on one
 * level feeling, and the flee finders fall back to FindRandLocation. DirtyWalls keeps wallsDirtied
 * set through a counter shared with its coroutine, and DetermineSwimInfo precomputes the waterEdge
 * flags and per-agent swim water that swim-mode wandering reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public partial class TileInfo : MonoBehaviour
{
    /// <summary>
    /// Returns a random grid point anywhere in the level that is free of ownership, prisons,
    /// hazards and objects. When awayFromObjectsRadius is positive, the point must also have a wall
    /// within that radius but no objects, items, holes, water or belts within it. Vector2.zero
    /// after 50 failed draws means no spot was found.
    /// </summary>
    public Vector2 FindRandLocationNearWall(float awayFromObjectsRadius)
    {
        for (int i = 0; i < 50; i++)
        {
            float min = 1.28f;
            float max = this.gc.loadLevel.levelSizePixels - 1.28f;
            float min2 = 1.28f;
            float max2 = this.gc.loadLevel.levelSizePixels - 1.28f;
            // Each axis is drawn in [1.28, levelSizePixels - 1.28] and truncated to a multiple of
            // 0.64; e.g. a draw of 5.0 gives (int)7.81 = 7, so 4.48.
            Vector2 vector = new Vector2((int)(UnityEngine.Random.Range(min, max) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(min2, max2) / 0.64f) * 0.64f);
            bool flag = false;
            TileData tileData = this.GetTileData(vector);
            // The last test is negated: a candidate is rejected when no wall lies within the
            // radius, so with a positive radius only spots beside a wall pass.
            if (awayFromObjectsRadius > 0f && (this.IsOverlapping(vector, "ObjectReal", awayFromObjectsRadius) || this.IsOverlapping(vector, "ObjectRealSprite", awayFromObjectsRadius) || this.IsOverlapping(vector, "ItemImage", awayFromObjectsRadius) || this.IsOverlapping(vector, "Hole", awayFromObjectsRadius) || this.IsOverlapping(vector, "Water", awayFromObjectsRadius) || this.IsOverlapping(vector, "ConveyorBelt", awayFromObjectsRadius) || !this.IsOverlapping(vector, "Wall", awayFromObjectsRadius)))
            {
                flag = true;
            }
            // Only the first matching rule in this chain runs, and each branch only sets the
            // rejection flag, so the order decides which later checks are skipped.
            if (tileData.owner > 0)
            {
                flag = true;
            }
            else if (tileData.prison > 0)
            {
                flag = true;
            }
            else if (tileData.hole)
            {
                flag = true;
            }
            else if (tileData.water)
            {
                flag = true;
            }
            else if (tileData.ice)
            {
                flag = true;
            }
            else if (tileData.conveyorBelt)
            {
                flag = true;
            }
            else if (tileData.dangerousToWalk)
            {
                flag = true;
            }
            else if (tileData.solidObject)
            {
                flag = true;
            }
            else if (this.IsOverlapping(vector, "Anything"))
            {
                flag = true;
            }
            else if (this.WallExist(tileData))
            {
                flag = true;
            }
            // Reached only for candidates not yet rejected; with a positive radius a wall is known
            // to overlap here, and a wall whose name contains Border still disqualifies the spot.
            if (!flag && !this.IsOverlapping(vector, "Wall", awayFromObjectsRadius).name.Contains("Border"))
            {
                return vector;
            }
        }
        return Vector2.zero;
    }

    /// <summary>
    /// Shorthand that keeps dangerous tiles unsafe by passing false for dontCareAboutDanger.
    /// </summary>
    public Vector2 FindLocationNearLocation(Vector2 pos, Agent myAgent, float rangeNear, float rangeFar, bool accountForObstacles, bool notInside = false)
    {
        return this.FindLocationNearLocation(pos, myAgent, rangeNear, rangeFar, accountForObstacles, notInside, false);
    }

    /// <summary>
    /// Offsets pos by a random amount between rangeNear and rangeFar on each axis separately, each
    /// with a random sign, so candidates fill a square ring. With pos (10,10), near 1 and far 2, x
    /// lands in [8,9] or [11,12]. Returns pos itself if all 50 candidates are rejected.
    /// </summary>
    public Vector2 FindLocationNearLocation(Vector2 pos, Agent myAgent, float rangeNear, float rangeFar, bool accountForObstacles, bool notInside, bool dontCareAboutDanger)
    {
        for (int i = 0; i < 50; i++)
        {
            float num = UnityEngine.Random.Range(rangeNear, rangeFar);
            float num2 = UnityEngine.Random.Range(rangeNear, rangeFar);
            if (this.gc.percentChance(50))
            {
                num = -num;
            }
            if (this.gc.percentChance(50))
            {
                num2 = -num2;
            }
            bool flag = false;
            Vector2 vector = new Vector2(pos.x + num, pos.y + num2);
            TileData tileData = this.GetTileData(vector);
            if (tileData.hole)
            {
                flag = true;
            }
            else if (tileData.water)
            {
                flag = true;
            }
            else if (tileData.conveyorBelt)
            {
                flag = true;
            }
            else if (tileData.dangerousToWalk && !dontCareAboutDanger && !tileData.spillOoze)
            {
                flag = true;
            }
            else if (tileData.solidObject)
            {
                flag = true;
            }
            else if (this.WallExist(tileData) && accountForObstacles)
            {
                flag = true;
            }
            else if (this.IsOverlapping(vector, "Anything") && accountForObstacles)
            {
                flag = true;
            }
            else if (this.IsOverlapping(vector, "Danger2") && accountForObstacles)
            {
                flag = true;
            }
            else if (myAgent != null && accountForObstacles)
            {
                if (tileData.prison != myAgent.prisoner && !tileData.prisonOpened)
                {
                    flag = true;
                }
                else if (!myAgent.movement.HasLOSPosition360IncludingObjects(vector))
                {
                    flag = true;
                }
            }
            else if (!accountForObstacles && (this.GetWallMaterial(vector.x, vector.y) == wallMaterialType.Border || this.IsOverlapping(vector, "Hole") || this.IsOverlapping(vector, "Water") || this.IsOverlapping(vector, "ConveyorBelt")))
            {
                flag = true;
            }
            // Applied after the chain, so notInside can reject a candidate that passed every other
            // rule: indoor spots, tiles with owner 55 and owned ClearFloor tiles are refused.
            if (notInside && (this.IsIndoors(vector) || tileData.owner == 55 || (tileData.floorMaterial == floorMaterialType.ClearFloor && tileData.owner != 0)))
            {
                flag = true;
            }
            if (!flag)
            {
                return vector;
            }
        }
        return pos;
    }

    /// <summary>
    /// Prefers the object's observeLocation, dropping its z, and falls back to curPosition while
    /// observeLocation is the zero vector.
    /// </summary>
    public Vector2 FindCuriousObjectLocation(PlayfieldObject myObject)
    {
        Vector2 result = myObject.curPosition;
        if (myObject.observeLocation != Vector3.zero)
        {
            result = myObject.observeLocation;
        }
        return result;
    }

    /// <summary>
    /// Projects a point ahead of the searcher along the angle at which it last saw the fugitive,
    /// 5.4 to 10 units away. Returns the first point that passes the walkability, ownership, prison
    /// and lockdown rules, or the searcher's own position after 50 tries.
    /// </summary>
    public Vector2 FindSearchLocation(Agent searcher, Agent fugitive)
    {
        // On this level feeling searching turns into wandering, which the full FindWanderLocation
        // overload then confines indoors.
        if (this.gc.levelFeeling == "HarmAtIntervals")
        {
            return this.FindWanderLocation(searcher, false);
        }
        searcher.SetFinalDestObject(null);
        Relationship relationship = searcher.relationships.GetRelationship(fugitive);
        float lastSawAngle = relationship.lastSawAngle;
        Vector2 lastSawPosition = relationship.lastSawPosition;
        float num = 5.4f;
        float num2 = 10f;
        int num3 = 0;
        for (int i = 0; i < 50; i++)
        {
            float d = UnityEngine.Random.Range(num, num2);
            searcher.agentHelperTr.position = searcher.curPosition;
            // agentHelperTr serves as a scratch transform placed on the searcher and turned by
            // lastSawAngle - 90 about z, so its local up points along lastSawAngle measured from
            // +x. Translating up by d gives the candidate; the helper's previous position and
            // rotation are overwritten.
            searcher.agentHelperTr.eulerAngles = new Vector3(0f, 0f, lastSawAngle - 90f);
            searcher.agentHelperTr.Translate(Vector2.up * d, Space.Self);
            Vector2 v = searcher.agentHelperTr.position;
            Vector2 vector = new Vector2(v.x, v.y);
            bool flag = false;
            TileData tileData = this.GetTileData(vector);
            if (tileData.hole)
            {
                flag = true;
            }
            else if (tileData.water)
            {
                flag = true;
            }
            else if (tileData.conveyorBelt)
            {
                flag = true;
            }
            else if (tileData.dangerousToWalk && (!tileData.spillOoze || !searcher.preventStatusEffects))
            {
                flag = true;
            }
            else if (tileData.solidObject)
            {
                flag = true;
            }
            else if (tileData.owner == 88 && searcher.ownerID == 0)
            {
                flag = true;
            }
            else if (tileData.owner == 88 && searcher.ownerID != 0 && tileData.chunkID != searcher.startingChunk)
            {
                flag = true;
            }
            else if (tileData.owner > 0 && tileData.owner != 88 && tileData.owner != searcher.ownerID)
            {
                flag = true;
            }
            else if (tileData.owner > 0 && tileData.owner != 88 && tileData.owner == searcher.ownerID && tileData.chunkID != searcher.startingChunk)
            {
                flag = true;
            }
            else if (this.DifferentLockdownZones(tileData, searcher.curTileData))
            {
                flag = true;
            }
            else if (tileData.prison > 0 && tileData.prison != searcher.prisoner)
            {
                flag = true;
            }
            else if (tileData.prison > 0 && tileData.prison == searcher.prisoner && tileData.chunkID != searcher.startingChunk)
            {
                flag = true;
            }
            else if (this.WallExist(tileData))
            {
                flag = true;
            }
            else if (this.IsOverlapping(vector, "Anything"))
            {
                flag = true;
            }
            else if (!searcher.movement.HasLOSPositionNormal(vector))
            {
                if (num3 < 2)
                {
                    num /= 1.4f;
                    num2 /= 1.4f;
                    num3++;
                    flag = true;
                }
                else
                {
                    vector = lastSawPosition;
                }
            }
            if (!flag)
            {
                return vector;
            }
        }
        return searcher.tr.position;
    }

    /// <summary>
    /// The shorter overloads fill in false for mustStayIndoors and mustBeOutdoors, and Vector2.zero
    /// for customPosition, which the full overload reads as no custom centre.
    /// </summary>
    public Vector2 FindWanderLocation(Agent searcher)
    {
        return this.FindWanderLocation(searcher, false);
    }

    public Vector2 FindWanderLocation(Agent searcher, bool wanderInOwnedProperty)
    {
        return this.FindWanderLocation(searcher, false, false, wanderInOwnedProperty, Vector2.zero);
    }

    public Vector2 FindWanderLocation(Agent searcher, bool wanderInOwnedProperty, Vector2 customPosition)
    {
        return this.FindWanderLocation(searcher, false, false, wanderInOwnedProperty, customPosition);
    }

    public Vector2 FindWanderLocation(Agent searcher, bool mustStayIndoors, bool mustBeOutdoors, bool wanderInOwnedProperty)
    {
        return this.FindWanderLocation(searcher, mustStayIndoors, mustBeOutdoors, wanderInOwnedProperty, Vector2.zero);
    }

    public Vector2 FindWanderLocation(Agent searcher, bool mustStayIndoors, bool wanderInOwnedProperty)
    {
        return this.FindWanderLocation(searcher, mustStayIndoors, false, wanderInOwnedProperty, Vector2.zero);
    }

    public Vector2 FindWanderLocation(Agent searcher, bool mustStayIndoors, bool wanderInOwnedProperty, Vector2 customPosition)
    {
        return this.FindWanderLocation(searcher, mustStayIndoors, false, wanderInOwnedProperty, customPosition);
    }

    /// <summary>
    /// Samples within about 5.4 units of a home point and returns the first acceptable spot the
    /// searcher cannot currently see, or its own position after 50 tries. Mode flags taken from the
    /// agent's goals change the rules: a pending Search subgoal also avoids Minor dangers, ice
    /// skating demands ice, and swimming demands interior tiles of the agent's own water.
    /// </summary>
    public Vector2 FindWanderLocation(Agent searcher, bool mustStayIndoors, bool mustBeOutdoors, bool wanderInOwnedProperty, Vector2 customPosition)
    {
        searcher.SetFinalDestObject(null);
        bool flag = false;
        bool flag2 = false;
        bool flag3 = false;
        // Only the first subgoal of the first goal is inspected for Search.
        if (searcher.brain.Goals[0].SubGoals.Count > 0 && searcher.brain.Goals[0].SubGoals[0].goalName == "Search")
        {
            flag = true;
        }
        // IceSkate and Swim are exclusive: swim mode is only checked when the most recent goal is
        // not skating.
        if (searcher.mostRecentGoalCode == goalType.IceSkate)
        {
            flag2 = true;
        }
        else if (searcher.mostRecentGoalCode == goalType.Swim)
        {
            flag3 = true;
        }
        bool flag4 = false;
        // The HarmAtIntervals feeling forces indoor results even when the caller did not ask for
        // it.
        if (this.gc.levelFeeling == "HarmAtIntervals" || mustStayIndoors)
        {
            flag4 = true;
        }
        // Home point order: startingPosition, replaced by a non-zero customPosition, but an agent
        // with startingChunk 0 centres on its current position regardless.
        Vector2 vector = searcher.startingPosition;
        if (customPosition != Vector2.zero)
        {
            vector = customPosition;
        }
        if (searcher.startingChunk == 0)
        {
            vector = searcher.tr.position;
        }
        for (int i = 0; i < 50; i++)
        {
            // After every ten failed tries the sampling box shifts one more unit toward +x and +y:
            // tries 0-10 use 0, 11-20 use 1, and so on up to 4 for tries 41-49.
            int num = 0;
            if (i > 10)
            {
                num = 1;
            }
            if (i > 20)
            {
                num = 2;
            }
            if (i > 30)
            {
                num = 3;
            }
            if (i > 40)
            {
                num = 4;
            }
            // Both box ends are clamped to [1.28, levelSizePixels - 1.28] and the draw is
            // truncated to the 0.64 grid. With centre x 20 on try 25 the range is [16.6, 27.4],
            // and a draw of 17.0 becomes 26 * 0.64 = 16.64.
            Vector2 vector2 = new Vector2((int)(UnityEngine.Random.Range(Mathf.Clamp(vector.x - 5.4f + num, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f), Mathf.Clamp(vector.x + 5.4f + num, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f)) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(Mathf.Clamp(vector.y - 5.4f + num, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f), Mathf.Clamp(vector.y + 5.4f + num, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f)) / 0.64f) * 0.64f);
            bool flag5 = false;
            TileData tileData = this.GetTileData(vector2);
            if (tileData.hole)
            {
                flag5 = true;
            }
            else if (!flag3 && tileData.water)
            {
                flag5 = true;
            }
            else if (tileData.conveyorBelt)
            {
                flag5 = true;
            }
            else if (tileData.dangerousToWalk && (!tileData.spillOoze || !searcher.preventStatusEffects))
            {
                flag5 = true;
            }
            else if (tileData.solidObject)
            {
                flag5 = true;
            }
            else if (flag2 && !tileData.ice)
            {
                flag5 = true;
            }
            else if (flag3 && (!tileData.water || tileData.waterEdge || tileData.waterRealID != searcher.swimWaterID))
            {
                flag5 = true;
            }
            else if (tileData.owner == 88 && searcher.ownerID == 0)
            {
                flag5 = true;
            }
            else if (tileData.owner == 88 && searcher.ownerID != 0 && tileData.chunkID != searcher.startingChunk)
            {
                flag5 = true;
            }
            else if (tileData.owner > 0 && tileData.owner != 88 && tileData.owner != searcher.ownerID && !wanderInOwnedProperty)
            {
                flag5 = true;
            }
            else if (tileData.chunkID != searcher.startingChunk && wanderInOwnedProperty)
            {
                flag5 = true;
            }
            else if (tileData.owner > 0 && tileData.owner != 88 && tileData.owner == searcher.ownerID && tileData.chunkID != searcher.startingChunk)
            {
                flag5 = true;
            }
            else if (this.DifferentLockdownZones(tileData, searcher.curTileData))
            {
                flag5 = true;
            }
            else if (tileData.prison > 0 && tileData.prison != searcher.prisoner)
            {
                flag5 = true;
            }
            else if (tileData.prison > 0 && tileData.prison == searcher.prisoner && tileData.chunkID != searcher.startingChunk)
            {
                flag5 = true;
            }
            else if (this.WallExist(tileData))
            {
                flag5 = true;
            }
            else if (this.IsOverlapping(vector2, "Anything") && !flag3)
            {
                flag5 = true;
            }
            else if (flag)
            {
                GameObject x = this.IsOverlapping(vector2, "Danger");
                if (x != null && x.GetComponent<Danger>().dangerType == "Minor")
                {
                    flag5 = true;
                }
            }
            // A spot the searcher already has line of sight to is rejected, so wanderers head out
            // of view; skaters, swimmers and agents that retreated indoors skip this.
            if (!flag5 && !flag2 && !flag3 && !searcher.retreatedIndoors && searcher.movement.HasLOSPosition360(vector2))
            {
                flag5 = true;
            }
            // The indoor and outdoor requirements are checked last and can reject an otherwise
            // valid spot. Asking for both rejects every spot and returns the agent's position.
            if (flag4 && !this.IsIndoors(vector2))
            {
                flag5 = true;
            }
            if (mustBeOutdoors && this.IsIndoors(vector2))
            {
                flag5 = true;
            }
            if (!flag5)
            {
                return vector2;
            }
        }
        return searcher.tr.position;
    }

    /// <summary>
    /// Like FindWanderLocation, but centred on startingPosition with no drifting box, and rejecting
    /// every owned or prison tile. If canBeInView is false, spots visible to the cop are refused;
    /// if true, spots closer than 4 units are refused instead.
    /// </summary>
    public Vector2 FindWanderLocationCop(Agent searcher, bool canBeInView)
    {
        searcher.SetFinalDestObject(null);
        for (int i = 0; i < 50; i++)
        {
            Vector2 vector = new Vector2((int)(UnityEngine.Random.Range(Mathf.Clamp(searcher.startingPosition.x - 5.4f, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f), Mathf.Clamp(searcher.startingPosition.x + 5.4f, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f)) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(Mathf.Clamp(searcher.startingPosition.y - 5.4f, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f), Mathf.Clamp(searcher.startingPosition.y + 5.4f, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f)) / 0.64f) * 0.64f);
            bool flag = false;
            TileData tileData = this.GetTileData(vector);
            // An ooze candidate tile for a cop without status protection triggers RetreatIndoors;
            // if that sets retreatedIndoors, the cop's current position is returned.
            if (tileData.spillOoze && !searcher.preventStatusEffects)
            {
                searcher.RetreatIndoors();
                if (searcher.retreatedIndoors)
                {
                    return searcher.curPosition;
                }
            }
            else if (tileData.hole)
            {
                flag = true;
            }
            else if (tileData.water)
            {
                flag = true;
            }
            else if (tileData.conveyorBelt)
            {
                flag = true;
            }
            else if (tileData.dangerousToWalk && (!tileData.spillOoze || !searcher.preventStatusEffects))
            {
                flag = true;
            }
            else if (tileData.solidObject)
            {
                flag = true;
            }
            else if (tileData.owner > 0)
            {
                flag = true;
            }
            else if (tileData.prison > 0)
            {
                flag = true;
            }
            else if (this.DifferentLockdownZones(tileData, searcher.curTileData))
            {
                flag = true;
            }
            else if (this.IsOverlapping(vector, "Anything"))
            {
                flag = true;
            }
            else if (this.WallExist(tileData))
            {
                flag = true;
            }
            else if (!canBeInView)
            {
                if (searcher.movement.HasLOSPosition360(vector))
                {
                    flag = true;
                }
            }
            else if (canBeInView && Vector2.Distance(searcher.curPosition, vector) < 4f)
            {
                flag = true;
            }
            if (!flag)
            {
                return vector;
            }
        }
        // After 50 failures without allowing visible spots, the search runs once more allowing
        // them. That second call cannot recurse again, so at worst it ends at curPosition.
        if (!canBeInView)
        {
            return this.FindWanderLocationCop(searcher, true);
        }
        return searcher.curPosition;
    }

    /// <summary>
    /// Unlike the other finders, this evaluates all 50 candidates and keeps a best one instead of
    /// returning the first valid spot. Without runFar it keeps the nearest valid spot outside the
    /// danger's safety radius. With runFar it samples the whole level, requires at least 30 units
    /// from the searcher, and keeps any candidate not nearer than the current pick.
    /// </summary>
    public Vector2 FindFleeDangerLocation(Agent searcher, Danger dangerSource, bool runFar)
    {
        searcher.SetFinalDestObject(null);
        // The initial pick matters. For runFar it is the current position, at distance 0, so the
        // first valid candidate always replaces it. Otherwise it is the origin, and a candidate
        // must be nearer to the searcher than the origin is.
        Vector2 vector = Vector2.zero;
        if (runFar)
        {
            vector = searcher.curPosition;
        }
        bool flag = false;
        Vector2 vector2 = Vector2.zero;
        float num = 0f;
        if (dangerSource != null)
        {
            flag = true;
            vector2 = dangerSource.tr.position;
            // Safety radius: half the danger radius for ReallyMinor dangers, 10 for all other
            // types, and 30 whenever the size is Spooked; e.g. a ReallyMinor danger of radius 8
            // gives 4.
            num = dangerSource.dangerRadius / 2f;
            if (dangerSource.dangerType != "ReallyMinor")
            {
                num = 10f;
            }
            if (dangerSource.dangerSizeCode == dangerSizeType.Spooked)
            {
                num = 30f;
            }
        }
        for (int i = 0; i < 50; i++)
        {
            Vector2 vector3 = Vector2.zero;
            if (flag)
            {
                if (!runFar)
                {
                    // GetFleeLocation is asked with false for the first 20 tries and with true for
                    // the rest.
                    if (i < 20)
                    {
                        vector3 = this.GetFleeLocation(searcher, vector2, false);
                    }
                    else
                    {
                        vector3 = this.GetFleeLocation(searcher, vector2, true);
                    }
                }
                else
                {
                    // runFar, and fleeing with no danger source, draw uniformly over the whole
                    // level on the 0.64 grid inside a 0.64 margin.
                    vector3 = new Vector2((int)(UnityEngine.Random.Range(0.64f, this.gc.loadLevel.levelSizePixels - 0.64f) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(0.64f, this.gc.loadLevel.levelSizePixels - 0.64f) / 0.64f) * 0.64f);
                }
            }
            else
            {
                vector3 = new Vector2((int)(UnityEngine.Random.Range(0.64f, this.gc.loadLevel.levelSizePixels - 0.64f) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(0.64f, this.gc.loadLevel.levelSizePixels - 0.64f) / 0.64f) * 0.64f);
            }
            bool flag2 = false;
            TileData tileData = this.GetTileData(vector3);
            if (tileData.hole)
            {
                flag2 = true;
            }
            else if (tileData.water)
            {
                flag2 = true;
            }
            else if (tileData.conveyorBelt)
            {
                flag2 = true;
            }
            else if (tileData.dangerousToWalk && (!tileData.spillOoze || !searcher.preventStatusEffects))
            {
                flag2 = true;
            }
            else if (tileData.solidObject)
            {
                flag2 = true;
            }
            else if (tileData.owner == 88 && searcher.ownerID == 0)
            {
                flag2 = true;
            }
            else if (tileData.owner == 88 && searcher.ownerID != 0 && tileData.chunkID != searcher.startingChunk)
            {
                flag2 = true;
            }
            else if (tileData.owner > 0 && tileData.owner != 88 && tileData.owner != searcher.ownerID)
            {
                flag2 = true;
            }
            else if (tileData.owner > 0 && tileData.owner != 88 && tileData.owner == searcher.ownerID && tileData.chunkID != searcher.startingChunk)
            {
                flag2 = true;
            }
            else if (this.DifferentLockdownZones(tileData, searcher.curTileData))
            {
                flag2 = true;
            }
            else if (tileData.prison > 0 && tileData.prison != searcher.prisoner)
            {
                flag2 = true;
            }
            else if (tileData.prison > 0 && tileData.prison == searcher.prisoner && tileData.chunkID != searcher.startingChunk)
            {
                flag2 = true;
            }
            else if (this.WallExist(tileData))
            {
                flag2 = true;
            }
            else if (this.IsOverlapping(vector3, "Anything"))
            {
                flag2 = true;
            }
            else if (runFar && Vector2.Distance(searcher.curPosition, vector3) < 30f)
            {
                flag2 = true;
            }
            if (!flag2)
            {
                bool flag3 = true;
                // Box-shaped dangers skip the radius test, so any valid candidate counts as
                // outside them.
                if (flag && !dangerSource.usingBox)
                {
                    float num2 = Vector2.Distance(vector3, vector2);
                    if (num2 > num)
                    {
                        flag3 = true;
                    }
                    else
                    {
                        flag3 = false;
                    }
                }
                if (flag3)
                {
                    // A candidate that ties the current pick's distance falls into the else
                    // branch, so only runFar takes it.
                    if (Vector2.Distance(searcher.curPosition, vector3) < Vector2.Distance(searcher.curPosition, vector))
                    {
                        if (!runFar)
                        {
                            vector = vector3;
                        }
                    }
                    else if (runFar)
                    {
                        vector = vector3;
                    }
                }
            }
        }
        // Only possible when no candidate was accepted and the initial pick was the origin,
        // meaning without runFar or with a searcher standing at the origin; FindRandLocation then
        // decides.
        if (vector == Vector2.zero)
        {
            return this.FindRandLocation(searcher);
        }
        return vector;
    }

    /// <summary>
    /// Flees a pursuer by accepting the first GetFleeLocation result that passes the usual tile
    /// rules. The spot must be at least 6 units from the pursuer and no nearer to it than the
    /// searcher is now. FindRandLocation is the fallback after 50 tries.
    /// </summary>
    public Vector2 FindFleeAgentLocation(Agent searcher, PlayfieldObject pursuer)
    {
        searcher.SetFinalDestObject(null);
        for (int i = 0; i < 50; i++)
        {
            Vector2 vector = Vector2.zero;
            // The first 20 tries ask GetFleeLocation with false, the rest with true.
            if (i < 20)
            {
                vector = this.GetFleeLocation(searcher, pursuer.curPosition, false);
            }
            else
            {
                vector = this.GetFleeLocation(searcher, pursuer.curPosition, true);
            }
            bool flag = false;
            TileData tileData = this.GetTileData(vector);
            if (tileData.hole)
            {
                flag = true;
            }
            else if (tileData.water)
            {
                flag = true;
            }
            else if (tileData.conveyorBelt)
            {
                flag = true;
            }
            else if (tileData.dangerousToWalk && (!tileData.spillOoze || !searcher.preventStatusEffects))
            {
                flag = true;
            }
            else if (tileData.solidObject)
            {
                flag = true;
            }
            else if (tileData.owner == 88 && searcher.ownerID == 0)
            {
                flag = true;
            }
            else if (tileData.owner == 88 && searcher.ownerID != 0 && tileData.chunkID != searcher.startingChunk)
            {
                flag = true;
            }
            else if (tileData.owner > 0 && tileData.owner != 88 && tileData.owner != searcher.ownerID)
            {
                flag = true;
            }
            else if (tileData.owner > 0 && tileData.owner != 88 && tileData.owner == searcher.ownerID && tileData.chunkID != searcher.startingChunk)
            {
                flag = true;
            }
            else if (this.DifferentLockdownZones(tileData, searcher.curTileData))
            {
                flag = true;
            }
            else if (tileData.prison > 0 && tileData.prison != searcher.prisoner)
            {
                flag = true;
            }
            else if (tileData.prison > 0 && tileData.prison == searcher.prisoner && tileData.chunkID != searcher.startingChunk)
            {
                flag = true;
            }
            else if (this.WallExist(tileData))
            {
                flag = true;
            }
            else if (this.IsOverlapping(vector, "Anything"))
            {
                flag = true;
            }
            else
            {
                // Example: with the searcher 8 from the pursuer, a spot 7 away is rejected and one
                // 9 away is accepted.
                float num = Vector2.Distance(pursuer.curPosition, vector);
                if (num < 6f)
                {
                    flag = true;
                }
                else if (num < Vector2.Distance(pursuer.curPosition, searcher.curPosition))
                {
                    flag = true;
                }
            }
            if (!flag)
            {
                return vector;
            }
        }
        return this.FindRandLocation(searcher);
    }

    /// <summary>
    /// Looks for an indoor point in the searcher's lockdown zone, widening the search by thisTry.
    /// Try 0 with a starting chunk object samples ±4 around it, and try 1 samples ±20 around
    /// startingPosition. Any other value, including 0 without that object, samples the whole level.
    /// Vector2.zero after 100 draws means nothing was found.
    /// </summary>
    public Vector2 FindSafeIndoorChunk(Agent searcher, int thisTry)
    {
        for (int i = 0; i < 100; i++)
        {
            float min;
            float max;
            float min2;
            float max2 = 0f;
            if (thisTry == 0 && searcher.hasStartingChunkReal)
            {
                min = Mathf.Clamp(searcher.startingChunkReal.transform.position.x - 4f, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f);
                max = Mathf.Clamp(searcher.startingChunkReal.transform.position.x + 4f, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f);
                min2 = Mathf.Clamp(searcher.startingChunkReal.transform.position.y - 4f, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f);
                max2 = Mathf.Clamp(searcher.startingChunkReal.transform.position.y + 4f, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f);
            }
            else if (thisTry == 1)
            {
                min = Mathf.Clamp(searcher.startingPosition.x - 20f, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f);
                max = Mathf.Clamp(searcher.startingPosition.x + 20f, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f);
                min2 = Mathf.Clamp(searcher.startingPosition.y - 20f, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f);
                max2 = Mathf.Clamp(searcher.startingPosition.y + 20f, 1.28f, this.gc.loadLevel.levelSizePixels - 1.28f);
            }
            else
            {
                min = 1.28f;
                max = this.gc.loadLevel.levelSizePixels - 1.28f;
                min2 = 1.28f;
                max2 = this.gc.loadLevel.levelSizePixels - 1.28f;
            }
            Vector2 vector = new Vector2((int)(UnityEngine.Random.Range(min, max) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(min2, max2) / 0.64f) * 0.64f);
            bool flag = false;
            TileData tileData = this.GetTileData(vector);
            Agent agent = null;
            if (this.IsIndoors(vector, false) && !this.DifferentLockdownZones(tileData, searcher.curTileData))
            {
                int num = 0;
                // Scans living, owned agents whose starting chunk is the sampled one. An occupant
                // is accepted if it does not protect property, if thisTry is 3 or more, or if it
                // is Aligned, Loyal or Friendly to the searcher; every other occupant met is
                // counted in num.
                for (int j = 0; j < this.gc.agentList.Count; j++)
                {
                    Agent agent2 = this.gc.agentList[j];
                    if (agent2.startingChunk == tileData.chunkID && agent2.ownerID != 0 && !agent2.dead)
                    {
                        if (agent2.oma.modProtectsProperty == 0 || thisTry >= 3)
                        {
                            flag = true;
                            agent = agent2;
                            break;
                        }
                        relStatus relCode = agent2.relationships.GetRelCode(searcher);
                        if (relCode == relStatus.Aligned || relCode == relStatus.Loyal || relCode == relStatus.Friendly)
                        {
                            flag = true;
                            agent = agent2;
                            break;
                        }
                        num++;
                    }
                }
                // This check runs before the flag check, so when no occupant was counted,
                // including when the first occupant was accepted, the chunk's own position is
                // returned. agent.startingPosition is returned only when a counted occupant came
                // before the accepted one or no chunk in levelChunks has that ID.
                if (num == 0)
                {
                    for (int k = 0; k < this.gc.loadLevel.levelChunks.Count; k++)
                    {
                        Chunk chunk = this.gc.loadLevel.levelChunks[k];
                        if (chunk.chunkID == tileData.chunkID)
                        {
                            return chunk.transform.position;
                        }
                    }
                }
            }
            if (flag)
            {
                return agent.startingPosition;
            }
        }
        return Vector2.zero;
    }

    public void DirtyWalls()
    {
        this.DirtyWalls(0.1f);
    }

    /// <summary>
    /// Each call raises numWallsDirtied and starts a timer, and wallsDirtied stays true until every
    /// outstanding timer has expired. Calls at 0 and 0.05 seconds with 0.1 each keep it true until
    /// about 0.15 seconds.
    /// </summary>
    public void DirtyWalls(float timeLength)
    {
        this.wallsDirtied = true;
        this.numWallsDirtied++;
        base.StartCoroutine(this.DirtyWalls2(timeLength));
    }

    /// <summary>
    /// Pairs with the increment made in DirtyWalls; the flag clears only when the count returns to
    /// zero.
    /// </summary>
    public IEnumerator DirtyWalls2(float timeLength)
    {
        yield return new WaitForSeconds(timeLength);
        this.numWallsDirtied--;
        if (this.numWallsDirtied == 0)
        {
            this.wallsDirtied = false;
        }
        yield break;
    }

    /// <summary>
    /// Run after the tile water flags and gc.watersList are filled. It marks shore tiles and binds
    /// each agent whose default goal is Swim to a body of water, which FindWanderLocation's swim
    /// rules then use.
    /// </summary>
    public void DetermineSwimInfo()
    {
        // Indices 1 to 158 leave out the outer ring so the i±1 and j±1 neighbour reads stay inside
        // an array at least 160 wide; outer-ring tiles are never marked. A water tile with any
        // non-water side neighbour becomes waterEdge; diagonals are not considered, and the flag
        // is only set, never cleared.
        for (int i = 1; i < 159; i++)
        {
            for (int j = 1; j < 159; j++)
            {
                if (this.tileArray[i, j].water && (!this.tileArray[i + 1, j].water || !this.tileArray[i - 1, j].water || !this.tileArray[i, j + 1].water || !this.tileArray[i, j - 1].water))
                {
                    this.tileArray[i, j].waterEdge = true;
                }
            }
        }
        for (int k = 0; k < this.gc.agentList.Count; k++)
        {
            Agent agent = this.gc.agentList[k];
            if (agent.defaultGoalCode == goalType.Swim)
            {
                // Prefers the water on the agent's own tile, else the water object whose transform
                // is nearest. With an empty watersList an error is logged and the agent's swim
                // water is left as it was.
                Water waterReal = this.gc.tileInfo.GetTileData(agent.tr.position).waterReal;
                if (waterReal != null)
                {
                    agent.swimWater = waterReal;
                    agent.swimWaterID = waterReal.UID;
                }
                else
                {
                    Water water = null;
                    float num = 9999f;
                    for (int l = 0; l < this.gc.watersList.Count; l++)
                    {
                        Water water2 = this.gc.watersList[l];
                        float num2 = Vector2.Distance(agent.tr.position, water2.tr.position);
                        if (num2 < num)
                        {
                            water = water2;
                            num = num2;
                        }
                    }
                    if (water != null)
                    {
                        agent.swimWater = water;
                        agent.swimWaterID = water.UID;
                    }
                    else
                    {
                        Debug.LogError(agent + " - NO WATER");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks the eight tiles one 0.64 step around myPos, not myPos itself, and answers false
    /// without looking when levelTheme is below 2.
    /// </summary>
    public bool WaterNearby(Vector3 myPos)
    {
        return this.gc.levelTheme >= 2 && (this.gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y + 0.64f)).water || this.gc.tileInfo.GetTileData(new Vector2(myPos.x + 0.64f, myPos.y + 0.64f)).water || this.gc.tileInfo.GetTileData(new Vector2(myPos.x - 0.64f, myPos.y + 0.64f)).water || this.gc.tileInfo.GetTileData(new Vector2(myPos.x + 0.64f, myPos.y)).water || this.gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y - 0.64f)).water || this.gc.tileInfo.GetTileData(new Vector2(myPos.x - 0.64f, myPos.y - 0.64f)).water || this.gc.tileInfo.GetTileData(new Vector2(myPos.x + 0.64f, myPos.y - 0.64f)).water || this.gc.tileInfo.GetTileData(new Vector2(myPos.x - 0.64f, myPos.y)).water);
    }

    /// <summary>
    /// Same test at 1.28, two steps out: only the eight axis and diagonal points of that ring are
    /// sampled, not every tile between them.
    /// </summary>
    public bool WaterNearby2(Vector3 myPos)
    {
        return this.gc.levelTheme >= 2 && (this.gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y + 1.28f)).water || this.gc.tileInfo.GetTileData(new Vector2(myPos.x + 1.28f, myPos.y + 1.28f)).water || this.gc.tileInfo.GetTileData(new Vector2(myPos.x - 1.28f, myPos.y + 1.28f)).water || this.gc.tileInfo.GetTileData(new Vector2(myPos.x + 1.28f, myPos.y)).water || this.gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y - 1.28f)).water || this.gc.tileInfo.GetTileData(new Vector2(myPos.x - 1.28f, myPos.y - 1.28f)).water || this.gc.tileInfo.GetTileData(new Vector2(myPos.x + 1.28f, myPos.y - 1.28f)).water || this.gc.tileInfo.GetTileData(new Vector2(myPos.x - 1.28f, myPos.y)).water);
    }
}
