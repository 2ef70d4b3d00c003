/*
 * Spits "FactoryObject" items from a wall-mounted tube and, once switched on, lays out a fire
 * danger zone and pathfinding tags in front of it; outside level themes 1 and 2 it removes itself
 * in Start. On the server, Start schedules SpitItem every 3 seconds, and the launch force comes
 * from the conveyor-belt distance that FindConveyorBelt measures from the tube's tile.
 * MakeFunctional leads through SwitchOn to SetupDanger, which walks tile by tile from
 * originalPosition to find a blocker and then sizes the spawned danger and the PathingHelper
 * child's collider to the span in between. Trap starts spewing and turns the tube into a moving
 * object, which ObjectUpdate slides sideways between the limits set by SetupDanger, reversing
 * through MyCollision. The spewing state lives in ora.objectInt1, not in a field of this class.
 */
using Pathfinding;
using System.Collections;
using UnityEngine;

public class Tube : ObjectReal
{
    /// <summary>
    /// Stored in ora.objectInt1 rather than a field; RevertAllVars sets it to 0, and StartSpewing
    /// sets it to 1 only on the server.
    /// </summary>
    public int state { get { return ora.objectInt1; } set { ora.objectInt1 = value; } }
    /// <summary>
    /// World position the moving danger had when SetupDanger ran; ObjectUpdate puts the danger and
    /// the pathing helper back here every frame while the tube moves.
    /// </summary>
    public Vector3 movingDangerPos;

    /// <summary>
    /// Set to state0Time in SetVars and to state1Time in StartSpewing.
    /// </summary>
    public float timeToNextstate;
    public float timeSinceLastBullet;
    /// <summary>
    /// Counts up in ObjectUpdate until it reaches 5 seconds; StartedFire resets it to 0 and later
    /// reads it to decide whether the fire sound should fade.
    /// </summary>
    public float timeSinceLastFlamethrowerFire;
    public float timeSinceLastPathChange;

    /// <summary>
    /// One of "N", "S", "E", "W", or "" after RevertAllVars; BecomeMovingObject sets it
    /// perpendicular to direction and MyCollision flips it.
    /// </summary>
    private string movementDirection;

    /// <summary>
    /// Picked at random between 1 and 3 seconds each time SetVars runs, so each spawn or recycle
    /// gets its own timing.
    /// </summary>
    public float state0Time;
    public float state1Time;

    public bool agentsCanMove;

    /// <summary>
    /// Set only when SetupDanger runs while movingObject is already true; ObjectUpdate skips the
    /// re-pinning step while this is null.
    /// </summary>
    private Danger movingDanger;
    /// <summary>
    /// First blocker found ahead of the tube along its facing; null means none was found within 100
    /// tiles, and SetupDanger then builds only a fixed 5-unit pathing strip.
    /// </summary>
    private GameObject myBlocker;
    /// <summary>
    /// Blocker bounding sideways travel on the positive side (east, or north), while
    /// myBlockerMoving2 bounds the negative side (west, or south).
    /// </summary>
    private GameObject myBlockerMoving1;
    private GameObject myBlockerMoving2;

    /// <summary>
    /// Travel limits for a moving tube. SetVars starts them at 99999 for north and east and 0 for
    /// south and west, and SetupDanger replaces them only for a tube that is already moving.
    /// </summary>
    private float northLimit;
    private float southLimit;
    private float eastLimit;
    private float westLimit;

    /// <summary>
    /// Tiles from the tube to the nearest conveyor belt within 3 tiles, or 4 when none is found,
    /// plus 0.5 when facing east or west; SpitItem multiplies it by 60 to get the launch force.
    /// </summary>
    private float conveyorBeltDist;

    /// <summary>
    /// Sets the defaults for a fresh or recycled tube; Awake and RecycleAwake both call it, so
    /// random timings and travel limits are chosen again on reuse.
    /// </summary>
    public void SetVars()
    {
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;

        interactable = false;
        hazardType = "NoFlee";
        fireProof = true;
        damageThreshold = 200;
        damageAccumulates = false;
        noInterest = true;
        attachedToWall = true;
        cantMakeFollowersAttack = true;

        // Both durations are drawn at random here, and the first countdown uses the state-0 one.
        state0Time = Random.Range(1.0f, 3.0f);
        state1Time = Random.Range(1.0f, 3.0f);
        timeToNextstate = state0Time;
        agentsCanMove = true;

        // Reset here so a recycled tube does not keep the travel bounds of its previous placement.
        eastLimit = 99999;
        northLimit = 99999;
        westLimit = 0;
        southLimit = 0;

        // The object's own collider starts disabled; bulletsCanPass lets shots go through the
        // tube.
        objectCollider.enabled = false;
        bulletsCanPass = true;
        hasUpdate = true;

        powerBoxShutDown = true;

    }

    /// <summary>
    /// Clears runtime state so a pooled tube can be reused.
    /// </summary>
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        state = 0;
        timeSinceLastBullet = 0;
        timeSinceLastFlamethrowerFire = 0;
        timeSinceLastPathChange = 0;

        movementDirection = "";
        movingDanger = null;
        movingDangerPos = Vector3.zero;
        originalPosition = Vector3.zero;

        myBlocker = null;
        myBlockerMoving1 = null;
        myBlockerMoving2 = null;
        conveyorBeltDist = 0;

        // Stops any pending StartedFire coroutine and the repeating SpitItem call, so a recycled
        // tube cannot keep spitting items from its old placement.
        StopAllCoroutines();
        CancelInvoke();

        // The PathingHelper child has its own state, which is reverted along with the tube's.
        pathingHelper.RevertAllVars();

    }

    protected override void Awake()
    {
        base.Awake();
        SetVars();
        // Looks up the child named "PathingHelper"; if no such child exists, Find returns null and
        // the GetComponent call throws.
        pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();
        pathingHelper.RecycleAwake();
    }

    /// <summary>
    /// Runs the base start, drops the tube outside themes 1 and 2, then orients it and schedules
    /// item spitting.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        if (gc.levelTheme != 1 && gc.levelTheme != 2)
        {
            // objectName is set before RemoveMe so the removal call sees the right name.
            objectName = "Tube";
            RemoveMe();
            return;
        }

        // Taken before any movement; every blocker scan in SetupDanger measures from this point,
        // not from the current position.
        originalPosition = tr.position;

        float rot = 0;
        // Rotates the whole tube about z to face its direction (N 0, W 90, S 180, E 270 degrees);
        // for N the sprite is nudged 0.16 back in z, and for S it is nudged 0.16 down in y.
        switch (direction)
        {
            case "N":
                rot = 0;
                objectSprite.tr.position = new Vector3(objectSprite.tr.position.x, objectSprite.tr.position.y, objectSprite.tr.position.z - 0.16f);
                break;
            case "S":
                rot = 180;
                objectSprite.tr.position = new Vector3(objectSprite.tr.position.x, objectSprite.tr.position.y - 0.16f, objectSprite.tr.position.z);
                break;
            case "E":
                rot = 270;
                break;
            case "W":
                rot = 90;
                break;
        }

        tr.rotation = Quaternion.Euler(0, 0, rot);
        // Puts the sprite back to identity rotation so the art stays upright while the parent
        // transform is rotated.
        spr.transform.rotation = Quaternion.Euler(0, 0, 0);

        FindConveyorBelt();

        // Only the server spawns items; the first call comes almost at once and later ones every 3
        // seconds until CancelInvoke in RevertAllVars or DestroyMe.
        if (gc.serverPlayer)
            InvokeRepeating("SpitItem", -0.1f, 3.0f);
    }

    /// <summary>
    /// Checks the tiles 1, 2 and 3 steps ahead of the tube's tile along its facing and keeps the
    /// first one that has a conveyor belt. For example, a north-facing tube with a belt at posY+2
    /// gets 2; an east-facing tube with a belt at posX+1 gets 1.5; an east-facing tube with no belt
    /// gets 4.5.
    /// </summary>
    public void FindConveyorBelt()
    {
        TileData myTileData = gc.tileInfo.GetTileData(tr.position);
        conveyorBeltDist = 4;
        if (direction == "N")
        {
            if (gc.tileInfo.tileArray[myTileData.posX, myTileData.posY + 1].conveyorBelt)
                conveyorBeltDist = 1;
            else if (gc.tileInfo.tileArray[myTileData.posX, myTileData.posY + 2].conveyorBelt)
                conveyorBeltDist = 2;
            else if (gc.tileInfo.tileArray[myTileData.posX, myTileData.posY + 3].conveyorBelt)
                conveyorBeltDist = 3;
        }
        else if (direction == "S")
        {
            if (gc.tileInfo.tileArray[myTileData.posX, myTileData.posY - 1].conveyorBelt)
                conveyorBeltDist = 1;
            else if (gc.tileInfo.tileArray[myTileData.posX, myTileData.posY - 2].conveyorBelt)
                conveyorBeltDist = 2;
            else if (gc.tileInfo.tileArray[myTileData.posX, myTileData.posY - 3].conveyorBelt)
                conveyorBeltDist = 3;
        }
        else if (direction == "E")
        {
            if (gc.tileInfo.tileArray[myTileData.posX + 1, myTileData.posY].conveyorBelt)
                conveyorBeltDist = 1;
            else if (gc.tileInfo.tileArray[myTileData.posX + 2, myTileData.posY].conveyorBelt)
                conveyorBeltDist = 2;
            else if (gc.tileInfo.tileArray[myTileData.posX + 3, myTileData.posY].conveyorBelt)
                conveyorBeltDist = 3;

            // Horizontal shots get an extra half tile of distance, and so half a tile's worth of
            // extra launch force in SpitItem.
            conveyorBeltDist += 0.5f;
        }
        else if (direction == "W")
        {
            if (gc.tileInfo.tileArray[myTileData.posX - 1, myTileData.posY].conveyorBelt)
                conveyorBeltDist = 1;
            else if (gc.tileInfo.tileArray[myTileData.posX - 2, myTileData.posY].conveyorBelt)
                conveyorBeltDist = 2;
            else if (gc.tileInfo.tileArray[myTileData.posX - 3, myTileData.posY].conveyorBelt)
                conveyorBeltDist = 3;

            conveyorBeltDist += 0.5f;
        }
    }

    /// <summary>
    /// Finds what stops the tube's output, then sizes the danger zone and the pathing helper to
    /// match and tags the pathfinding graph. Each step is 0.64 world units, and each scan is capped
    /// at 100 steps.
    /// </summary>
    public void SetupDanger()
    {
        bool foundBlocker = false;
        int checkCount = 0;
        // Walks one tile at a time ahead of originalPosition; north-facing probes sit 0.08 further
        // out. The loop ends at the first blocker, or after 100 tiles with myBlocker left null.
        while (!foundBlocker && checkCount < 100)
        {
            checkCount++;

            Vector2 checkForBlocker = Vector2.zero;
            if (direction == "E")
                checkForBlocker = new Vector2(originalPosition.x + (checkCount * 0.64f), originalPosition.y);
            else if (direction == "W")
                checkForBlocker = new Vector2(originalPosition.x - (checkCount * 0.64f), originalPosition.y);
            else if (direction == "N")
                checkForBlocker = new Vector2(originalPosition.x, originalPosition.y + (checkCount * 0.64f)+0.08f);
            else if (direction == "S")
                checkForBlocker = new Vector2(originalPosition.x, originalPosition.y - (checkCount * 0.64f));

            myBlocker = gc.tileInfo.IsOverlappingBlocker(checkForBlocker);

            if (myBlocker != null)
                foundBlocker = true;
        }

        if (checkCount > 6)
            checkCount = 6;


        // For a tube that is already moving, finds the sideways travel range perpendicular to its
        // facing, so that ObjectUpdate can reverse it at each end.
        if (movingObject)
        {
            foundBlocker = false;
            checkCount = 0;
            if (direction == "N" || direction == "S")
            {
                //Check east
                while (!foundBlocker && checkCount < 100)
                {
                    checkCount++;

                    Vector2 checkForBlocker = Vector2.zero;
                    checkForBlocker = new Vector2(originalPosition.x + (checkCount * 0.64f), originalPosition.y);
                    myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkForBlocker, "Wall");

                    if (myBlockerMoving1 == null)
                    {
                        myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkForBlocker, "ObjectRealSprite");
                    }

                    float addToBlocker = -0.64f;

                    if (myBlockerMoving1 == null)
                    {
                        //Check other tile
                        if (direction == "N")
                            checkForBlocker = new Vector2(originalPosition.x + (checkCount * 0.64f), originalPosition.y - (0.64f));
                        else if (direction == "S")
                            checkForBlocker = new Vector2(originalPosition.x + (checkCount * 0.64f), originalPosition.y + 0.64f);

                        if (!gc.tileInfo.IsOverlapping(checkForBlocker, "Wall"))
                        {
                            if (direction == "N")
                                checkForBlocker = new Vector2(originalPosition.x + ((checkCount - 1) * 0.64f), originalPosition.y - 0.64f);
                            else if (direction == "S")
                                checkForBlocker = new Vector2(originalPosition.x + ((checkCount - 1) * 0.64f), originalPosition.y + 0.64f);

                            myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkForBlocker, "Wall");
                            addToBlocker = 0;
                        }
                    }

                    if (myBlockerMoving1 != null)
                    {
                        foundBlocker = true;
                        eastLimit = myBlockerMoving1.transform.position.x + addToBlocker;
                    }
                }

                foundBlocker = false;
                checkCount = 0;
                //Check west
                while (!foundBlocker && checkCount < 100)
                {
                    checkCount++;

                    Vector2 checkForBlocker = Vector2.zero;
                    checkForBlocker = new Vector2(originalPosition.x - (checkCount * 0.64f), originalPosition.y);
                    myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkForBlocker, "Wall");

                    if (myBlockerMoving2 == null)
                    {
                        myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkForBlocker, "ObjectRealSprite");
                    }

                    float addToBlocker = 0.64f;

                    if (myBlockerMoving2 == null)
                    {
                        //Check other tile
                        if (direction == "N")
                            checkForBlocker = new Vector2(originalPosition.x - (checkCount * 0.64f), originalPosition.y - (0.64f));
                        else if (direction == "S")
                            checkForBlocker = new Vector2(originalPosition.x - (checkCount * 0.64f), originalPosition.y + 0.64f);

                        if (!gc.tileInfo.IsOverlapping(checkForBlocker, "Wall"))
                        {
                            if (direction == "N")
                                checkForBlocker = new Vector2(originalPosition.x - ((checkCount - 1) * 0.64f), originalPosition.y - 0.64f);
                            else if (direction == "S")
                                checkForBlocker = new Vector2(originalPosition.x - ((checkCount - 1) * 0.64f), originalPosition.y + 0.64f);

                            myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkForBlocker, "Wall");
                            addToBlocker = 0;
                        }
                    }

                    if (myBlockerMoving2 != null)
                    {
                        foundBlocker = true;
                        westLimit = myBlockerMoving2.transform.position.x + addToBlocker;
                    }
                }
            }
            else
            {
                //Check north
                while (!foundBlocker && checkCount < 100)
                {
                    checkCount++;

                    Vector2 checkForBlocker = Vector2.zero;
                    checkForBlocker = new Vector2(originalPosition.x, originalPosition.y + (checkCount * 0.64f));
                    myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkForBlocker, "Wall");

                    if (myBlockerMoving1 == null)
                    {
                        myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkForBlocker, "ObjectRealSprite");
                    }

                    float addToBlocker = -0.64f;

                    if (myBlockerMoving1 == null)
                    {
                        //Check other tile
                        if (direction == "E")
                            checkForBlocker = new Vector2(originalPosition.x - (0.64f), originalPosition.y + (checkCount * 0.64f));
                        else if (direction == "W")
                            checkForBlocker = new Vector2(originalPosition.x + 0.64f, originalPosition.y + (checkCount * 0.64f));

                        if (!gc.tileInfo.IsOverlapping(checkForBlocker, "Wall"))
                        {
                            if (direction == "E")
                                checkForBlocker = new Vector2(originalPosition.x - 0.64f, originalPosition.y + (checkCount - 1) * 0.64f);
                            else if (direction == "W")
                                checkForBlocker = new Vector2(originalPosition.x + 0.64f, originalPosition.y + (checkCount - 1) * 0.64f);

                            myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkForBlocker, "Wall");
                            addToBlocker = 0;
                        }
                    }

                    if (myBlockerMoving1 != null)
                    {
                        foundBlocker = true;
                        northLimit = myBlockerMoving1.transform.position.y + addToBlocker;
                    }
                }

                foundBlocker = false;
                checkCount = 0;
                //Check south
                while (!foundBlocker && checkCount < 100)
                {
                    checkCount++;

                    Vector2 checkForBlocker = Vector2.zero;
                    checkForBlocker = new Vector2(originalPosition.x, originalPosition.y - (checkCount * 0.64f));
                    myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkForBlocker, "Wall");

                    if (myBlockerMoving2 == null)
                    {
                        myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkForBlocker, "ObjectRealSprite");
                    }

                    float addToBlocker = 0.64f;

                    if (myBlockerMoving2 == null)
                    {
                        //Check other tile
                        if (direction == "E")
                            checkForBlocker = new Vector2(originalPosition.x - (0.64f), originalPosition.y - (checkCount * 0.64f));
                        else if (direction == "W")
                            checkForBlocker = new Vector2(originalPosition.x + 0.64f, originalPosition.y - (checkCount * 0.64f));

                        if (!gc.tileInfo.IsOverlapping(checkForBlocker, "Wall"))
                        {
                            if (direction == "E")
                                checkForBlocker = new Vector2(originalPosition.x - 0.64f, originalPosition.y - (checkCount - 1) * 0.64f);
                            else if (direction == "W")
                                checkForBlocker = new Vector2(originalPosition.x + 0.64f, originalPosition.y - (checkCount - 1) * 0.64f);

                            myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkForBlocker, "Wall");
                            addToBlocker = 0;
                        }
                    }

                    if (myBlockerMoving2 != null)
                    {
                        foundBlocker = true;
                        southLimit = myBlockerMoving2.transform.position.y + addToBlocker;
                    }
                }
            }
        }

        // With no blocker, only the pathing helper is used: a 1 by 5 box placed ahead of the tube
        // and tagged 3 in the graph. No danger is spawned in this case.
        if (myBlocker == null)
        {
            float pathingHelperSize = 5;
            pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(1, pathingHelperSize);
            if (direction == "S")
            {
                pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x, tr.position.y - (pathingHelperSize / 2));
            }
            else if (direction == "N")
            {
                pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x, tr.position.y + (pathingHelperSize / 2));
            }
            else if (direction == "E")
            {
                pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x + (pathingHelperSize / 2), tr.position.y);
            }
            else if (direction == "W")
            {
                pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x - (pathingHelperSize), tr.position.y);
            }

            pathingHelper.GetComponent<GraphUpdateScene>().setTag = 3;
            pathingHelper.GetComponent<GraphUpdateScene>().Apply();
        }
        else
        {
            // With a blocker, a FireSpewer danger is spawned and the pathing helper spans from the
            // tube to the blocker. Example: tube at (0,0) and blocker at (0,3.2) facing N give a
            // helper of 1 by 3.2 centred at (0,1.6), and a danger of 3 by 2.88 centred at
            // (0,1.44).
            Danger myDnager = gc.spawnerMain.SpawnDanger(dangerHelper, "FireSpewer", "Varied");
            pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(1f, Vector2.Distance(tr.position, myBlocker.transform.position));
            pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2, (tr.position.y + myBlocker.transform.position.y) / 2);
            if (direction == "N")
            {
                myDnager.GetComponent<BoxCollider2D>().size = new Vector2(3f, Vector2.Distance(tr.position, myBlocker.transform.position) - 0.32f);
                myDnager.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2, (tr.position.y + myBlocker.transform.position.y) / 2 - 0.16f);
            }
            else if (direction == "S")
            {
                myDnager.GetComponent<BoxCollider2D>().size = new Vector2(3f, Vector2.Distance(tr.position, myBlocker.transform.position) - 0.64f);
                myDnager.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2, (tr.position.y + myBlocker.transform.position.y) / 2 + 0.32f);
            }
            else if (direction == "E")
            {
                myDnager.GetComponent<BoxCollider2D>().size = new Vector2(Vector2.Distance(tr.position, myBlocker.transform.position) - 0.32f, 3);
                myDnager.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2 - 0.16f, (tr.position.y + myBlocker.transform.position.y) / 2);
            }
            else if (direction == "W")
            {
                myDnager.GetComponent<BoxCollider2D>().size = new Vector2(Vector2.Distance(tr.position, myBlocker.transform.position) - 0.32f, 3);
                myDnager.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2 + 0.16f, (tr.position.y + myBlocker.transform.position.y) / 2);
            }

            // A moving tube's danger is stretched to cover its whole travel range instead of one
            // column. Example: westLimit 2 and eastLimit 8 give a width of 6 centred at x 5, with
            // 0.64 added to the height.
            if (movingObject)
            {
                if (direction == "N" || direction == "S")
                {
                    myDnager.GetComponent<BoxCollider2D>().size = new Vector2(eastLimit - westLimit, myDnager.GetComponent<BoxCollider2D>().size.y + 0.64f);
                    myDnager.GetComponent<BoxCollider2D>().transform.position = new Vector2((eastLimit + westLimit) / 2, myDnager.GetComponent<BoxCollider2D>().transform.position.y);
                }
                else
                {
                    myDnager.GetComponent<BoxCollider2D>().size = new Vector2(myDnager.GetComponent<BoxCollider2D>().size.x, northLimit - southLimit);
                    myDnager.GetComponent<BoxCollider2D>().transform.position = new Vector2(myDnager.GetComponent<BoxCollider2D>().transform.position.x + 0.64f, (northLimit + southLimit) / 2);
                }

                // Kept so ObjectUpdate can re-pin the danger, and the pathing helper copies its
                // size and position so both cover the same area.
                movingDanger = myDnager;
                movingDangerPos = movingDanger.tr.position;

                pathingHelper.GetComponent<BoxCollider2D>().size = movingDanger.GetComponent<BoxCollider2D>().size;
                pathingHelper.GetComponent<BoxCollider2D>().transform.position = movingDanger.GetComponent<BoxCollider2D>().transform.position;
            }

            objectCollider.offset = new Vector2(0, -0.06f);

            // For a fixed tube, UpdateDanger first gives dangerHelper's danger a 100000 penalty
            // through the spawner's coroutine. The spawned danger is then applied with penalty 0
            // and tag 0, with penalties refreshed at dangerHelper's danger position in between,
            // and its curPosition is set to where it now sits.
            if (!movingObject)
            {
                UpdateDanger();

                myDnager.noFlee = true;

                myDnager.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
                myDnager.GetComponent<GraphUpdateScene>().Apply();
                gc.tileInfo.RefreshPenalties(dangerHelper.danger.tr.position);

                myDnager.GetComponent<GraphUpdateScene>().setTag = 0;
                myDnager.GetComponent<GraphUpdateScene>().Apply();


                myDnager.curPosition = myDnager.tr.position;
            }

            // The pathing helper is tagged 3 for a moving tube (the same tag as the no-blocker
            // strip) and 7 for a fixed one.
            if (movingObject)
            {
                pathingHelper.GetComponent<GraphUpdateScene>().setTag = 3;
            }
            else
            {
                pathingHelper.GetComponent<GraphUpdateScene>().setTag = 7;
            }
            pathingHelper.GetComponent<GraphUpdateScene>().Apply();
        }
    }

    /// <summary>
    /// Being triggered starts spewing and, the first time only, turns the tube into a moving
    /// object; the movingObject check keeps a later trigger from resetting the movement direction.
    /// </summary>
    public override void Trap(Agent myAgent)
    {
        base.Trap(myAgent);
        StartSpewing();

        if (!movingObject)
            BecomeMovingObject();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
    }

    /// <summary>
    /// Makes the tube a non-static trigger on layer 23 and picks a sideways movementDirection (N to
    /// E, S to W, E to N, W to S), then resizes the collider for that direction.
    /// </summary>
    public void BecomeMovingObject()
    {
        movingObject = true;
        interactable = false;
        go.isStatic = false;
        objectCollider.isTrigger = true;
        go.layer = 23;

        noBrokenSprite = true;

        switch (direction)
        {
            case "N":
                movementDirection = "E";
                break;
            case "S":
                movementDirection = "W";
                break;
            case "E":
                movementDirection = "N";
                break;
            case "W":
                movementDirection = "S";
                break;
        }

        FindColliderSize();
    }

    /// <summary>
    /// Sets rePath on every agent whose pathing value is 1, so those agents plan their routes
    /// again.
    /// </summary>
    public void ChangePathing()
    {
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            if (gc.agentList[i].pathing == 1)
            {
                gc.agentList[i].pathfindingAI.rePath = true;
            }
        }
    }

    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);
    }

    public override void ObjectCollideWall(GameObject collidingObject, bool isTrigger)
    {
        base.ObjectCollideWall(collidingObject, isTrigger);
    }

    /// <summary>
    /// A null argument means ObjectUpdate found a travel limit crossed, and the tube always turns
    /// around. A real object counts only if it is neither notRealObject nor OnFloor. After a
    /// reversal the collider is resized for the new direction.
    /// </summary>
    public void MyCollision(PlayfieldObject collidingObject)
    {
        bool turnAround = false;

        if (collidingObject == null)
        {
            turnAround = true;
        }
        else if (collidingObject.CompareTag("ObjectReal"))
        {
            ObjectReal collidingObjectReal = (ObjectReal)collidingObject;
            if (!collidingObjectReal.notRealObject && !collidingObjectReal.OnFloor)
            {
                turnAround = true;
            }
        }
        else if (collidingObject.CompareTag("Agent"))
        {
            Agent collidingAgent = (Agent)collidingObject;
            if (!collidingAgent.objectAgent)
            {
            }
        }

        if (turnAround)
        {
            // Swaps to the opposite direction; an empty movementDirection matches no branch and
            // stays empty.
            if (movementDirection == "N")
                movementDirection = "S";
            else if (movementDirection == "S")
                movementDirection = "N";
            else if (movementDirection == "E")
                movementDirection = "W";
            else if (movementDirection == "W")
                movementDirection = "E";

            FindColliderSize();
        }
    }

    /// <summary>
    /// N gives 0.32 by 0.28, S gives 0.32 by 0.64, and any other value, including "", gives 0.64 by
    /// 0.24; the offset is always reset to zero.
    /// </summary>
    public void FindColliderSize()
    {
        if (movementDirection == "N")
        {
            objectCollider.size = new Vector2(0.32f, 0.28f);
            objectCollider.offset = new Vector2(0, 0);
        }
        else if (movementDirection == "S")
        {
            objectCollider.size = new Vector2(0.32f, 0.64f);
            objectCollider.offset = new Vector2(0, 0);
        }
        else
        {
            objectCollider.size = new Vector2(0.64f, 0.24f);
            objectCollider.offset = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// damageAccumulates is false, so only a single hit of at least damageThreshold (200 from
    /// SetVars) destroys the tube: a 150 hit leaves it standing, a 200 hit destroys it.
    /// </summary>
    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    /// <summary>
    /// Fades the fire sound and clears the pathing helper's graph tag to 0 before the base destroy
    /// runs; CancelInvoke stops further SpitItem calls.
    /// </summary>
    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        gc.audioHandler.Fade(this, "FireSpewerFire");

        pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
        pathingHelper.GetComponent<GraphUpdateScene>().Apply();
        CancelInvoke();
        base.DestroyMe(damagerObject);
    }

    /// <summary>
    /// Gives dangerHelper's danger a 100000 graph penalty and passes it to the spawner's
    /// UpdateDangerAfterLoad coroutine, which runs on this component.
    /// </summary>
    void UpdateDanger()
    {
        dangerHelper.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 100000;
        StartCoroutine(gc.spawnerMain.UpdateDangerAfterLoad(dangerHelper.danger));
    }

    /// <summary>
    /// Agents with dontStopForDanger, or ghosts, never have to stop. Otherwise it returns true when
    /// the agent's helper, placed by SetMustStopAgentHelperPos, lies on the far side of the tube's
    /// axis from the agent and the agent is still more than 0.96 units away. Example: for a tube at
    /// x 5 facing N, an agent at x 3.9 with its helper at x 5.2 must stop, while an agent at x 4.5
    /// need not.
    /// </summary>
    public bool MustStop(Agent myAgent)
    {
        if (myAgent.dontStopForDanger || myAgent.ghost)
            return false;

        SetMustStopAgentHelperPos(myAgent, direction);

        // A north- or south-facing tube is crossed along x, so x is compared; an east- or
        // west-facing tube is crossed along y.
        if (direction == "N" || direction == "S")
        {
            if (myAgent.agentHelperTr.position.x > tr.position.x)
            {
                if (myAgent.tr.position.x < tr.position.x)
                {
                    if (tr.position.x - myAgent.tr.position.x > 0.96f)
                    {
                        return true;
                    }
                }
            }

            if (myAgent.agentHelperTr.position.x < tr.position.x)
            {
                if (myAgent.tr.position.x > tr.position.x)
                {
                    if (myAgent.tr.position.x - tr.position.x > 0.96f)
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            if (myAgent.agentHelperTr.position.y > tr.position.y)
            {
                if (myAgent.tr.position.y < tr.position.y)
                {
                    if (tr.position.y - myAgent.tr.position.y > 0.96f)
                    {
                        return true;
                    }
                }
            }

            if (myAgent.agentHelperTr.position.y < tr.position.y)
            {
                if (myAgent.tr.position.y > tr.position.y)
                {
                    if (myAgent.tr.position.y - tr.position.y > 0.96f)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The timers reset on every machine, but state becomes 1 only on the server.
    /// </summary>
    public void StartSpewing()
    {
        timeToNextstate = state1Time;
        timeSinceLastBullet = 0;
        timeSinceLastPathChange = 0;

        if (gc.serverPlayer)
            state = 1;
    }

    public void ToggleFunctional()
    {
        if (functional)
            MakeNonFunctional(null);
        else
            MakeFunctional();
    }

    /// <summary>
    /// Only a change from non-functional to functional calls SwitchOn, which runs SetupDanger
    /// again.
    /// </summary>
    public override void MakeFunctional()
    {
        base.MakeFunctional();

        if (!functional)
        {
            functional = true;
            SwitchOn();
        }
    }

    /// <summary>
    /// Only a change from functional to non-functional calls SwitchOff, which fades the fire sound.
    /// </summary>
    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);

        if (functional)
        {
            functional = false;
            SwitchOff();
        }
    }

    public void SwitchOff()
    {
        gc.audioHandler.Fade(this, "FireSpewerFire");

    }

    /// <summary>
    /// Any exception from SetupDanger is caught and logged by object name, so switching on never
    /// throws to the caller and the tube stays marked functional.
    /// </summary>
    public void SwitchOn()
    {
        try
        {
            SetupDanger();
        }
        catch
        {
            Debug.LogError("Couldn't set up danger: " + this);
        }
    }

    /// <summary>
    /// Runs on the repeating timer. It gives up while the tube is non-functional, before loading
    /// completes, or while it is not an active object.
    /// </summary>
    public void SpitItem()
    {
        if (!functional)
            return;

        if (!gc.loadComplete)
            return;

        if (!activeObject)
        {
            return;
        }

        //Count how many items from this tube - there's a max
        int countItems = 0;
        // Counts live items tagged with this tube; at 10 or more, no new item is spawned until
        // some are gone.
        foreach (Item i in gc.itemList)
        {
            if (i.cameFromTube == this)
            {
                countItems++;
            }
        }

        if (countItems >= 10)
        {
            return;
        }

        InvItem newItem = new InvItem();
        newItem.invItemName = "FactoryObject";
        newItem.SetupDetails(false);

        Vector3 itemPos = Vector3.zero;

        // The item appears 0.16 units ahead of the mouth along the facing, at z 0.
        switch (direction)
        {
            case "N":
                itemPos = new Vector3(tr.position.x, tr.position.y + 0.16f, 0);
                break;
            case "S":
                itemPos = new Vector3(tr.position.x, tr.position.y - 0.16f, 0);
                break;
            case "E":
                itemPos = new Vector3(tr.position.x + 0.16f, tr.position.y, 0);
                break;
            case "W":
                itemPos = new Vector3(tr.position.x - 0.16f, tr.position.y, 0);
                break;
        }

        Item myItem = gc.spawnerMain.SpawnItem(itemPos, newItem);
        // Launch force is 60 times conveyorBeltDist: a belt 2 tiles north gives 120, a belt 1 tile
        // east gives 90, and a north-facing tube with no belt nearby gives 240. cameFromTube is
        // set after spawning so the next count includes this item.
        myItem.movement.KnockBackBullet(go, 60 * conveyorBeltDist, false, this);
        myItem.cameFromTube = this;
        gc.audioHandler.Play(this, "SpitMeat");
    }

    /// <summary>
    /// Advances the fire timer and, for a moving tube after loading completes, slides it sideways
    /// at 3 units per second.
    /// </summary>
    public override void ObjectUpdate()
    {
        if (!destroyed && !destroying && functional)
        {
            if (timeSinceLastFlamethrowerFire < 5f)
                timeSinceLastFlamethrowerFire += Time.deltaTime;

            if (movingObject && gc.loadComplete)
            {
                Vector2 moveChange = new Vector2(0f, 0f);

                // The tube's z rotation makes its local right axis the world axis of travel, and
                // Translate works in local space. Example: direction W (90 degrees) maps local
                // right to world up, so moving N adds +right; direction E (270 degrees) maps it to
                // world down, so moving N subtracts it. Each case checks only the limit on its own
                // side, so a reversal does not trigger again on the next frame.
                switch (movementDirection)
                {
                    case "N":
                        if (direction == "W")
                        {
                            moveChange += Vector2.right;
                            if (tr.position.y > northLimit)
                                MyCollision(null);
                        }
                        else
                        {
                            moveChange -= Vector2.right;
                            if (tr.position.y > northLimit)
                                MyCollision(null);
                        }
                        break;
                    case "S":
                        if (direction == "W")
                        {
                            moveChange -= Vector2.right;
                            if (tr.position.y < southLimit)
                                MyCollision(null);
                        }
                        else
                        {
                            moveChange += Vector2.right;
                            if (tr.position.y < southLimit)
                                MyCollision(null);
                        }
                        break;
                    case "E":
                        if (direction == "N")
                        {
                            moveChange += Vector2.right;
                            if (tr.position.x > eastLimit)
                                MyCollision(null);
                        }
                        else
                        {
                            moveChange -= Vector2.right;
                            if (tr.position.x > eastLimit)
                                MyCollision(null);
                        }
                        break;
                    case "W":
                        if (direction == "N")
                        {
                            moveChange -= Vector2.right;
                            if (tr.position.x < westLimit)
                                MyCollision(null);
                        }
                        else
                        {
                            moveChange += Vector2.right;
                            if (tr.position.x < westLimit)
                                MyCollision(null);
                        }
                        break;
                }

                tr.Translate(moveChange * Time.deltaTime * 3);
                // Ties z to y (y 10 gives z -1.99).
                tr.position = new Vector3(tr.position.x, tr.position.y, -2 + (tr.position.y * 100 / 100000));

                // The danger and the pathing helper are re-pinned to the saved position every
                // frame, with curPosition kept in step.
                if (movingDanger != null)
                {
                    movingDanger.tr.position = movingDangerPos;
                    movingDanger.curPosition = movingDanger.tr.position;

                    pathingHelper.tr.position = movingDangerPos;
                }
            }
        }
    }



    /// <summary>
    /// Each call resets the fire timer and checks it 0.15 seconds later. If ObjectUpdate has
    /// advanced it past 0.1 without another StartedFire in between, the fire sound fades; calls
    /// every 0.05 seconds keep it playing.
    /// </summary>
    public IEnumerator StartedFire(Bullet myBullet)
    {
        timeSinceLastFlamethrowerFire = 0;
        yield return new WaitForSeconds(0.15f);
        if (timeSinceLastFlamethrowerFire > 0.1f)
        {
            gc.audioHandler.Fade(this, "FireSpewerFire");
        }
    }
}
