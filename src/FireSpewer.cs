/*
 * Runs a wall-mounted flame hazard that alternates between a quiet countdown (state 0) and a
 * spewing phase (state 1), which fires a fire bullet every 0.05 seconds along its facing
 * direction. StartLate waits for level setup, then seeds the phase lengths and rotates the object.
 * StartSetupDanger then marks the tiles in front as dangerous, finds where the flame ends and, for
 * a moving spewer on the server, scans sideways for two track limits. SetupDanger sizes the danger
 * and pathing-helper boxes from those results. ObjectUpdate drives the phases, freezes or releases
 * agents inside the danger and slides moving spewers between limit1 and limit2, with shared values
 * kept in the ora fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FireSpewer : ObjectReal
{
    //Variables you can set
    public float timeToNextstate;
    /// <summary>
    /// World position of the moving danger, saved by SetupDanger. While the spewer moves,
    /// ObjectUpdate writes it back to the danger and the pathing helper every frame.
    /// </summary>
    public Vector3 movingDangerPos;
    /// <summary>
    /// Where the flame stops: either the blocker found by StartSetupDanger or the last probed tile
    /// when the scan ran its full length. Vector2.zero makes SetupDanger skip building the danger.
    /// </summary>
    public Vector2 myBlockerPos;
    /// <summary>
    /// Despite the name, this is a countdown. ObjectUpdate subtracts frame time, spawns the next
    /// bullet when it reaches zero and reloads it with 0.05.
    /// </summary>
    public float timeSinceLastBullet;
    /// <summary>
    /// Seconds since a bullet was last fired. StartedFire resets it, and ObjectUpdate stops growing
    /// it once it reaches 5. StartedFire reads it to decide whether the fire sound should fade.
    /// </summary>
    public float timeSinceLastFlamethrowerFire;
    /// <summary>
    /// Countdown to the next server pass that freezes agents about to cross the flame. It is
    /// reloaded with 0.2 seconds.
    /// </summary>
    public float timeSinceLastPathChange;
    /// <summary>
    /// Direction the moving spewer travels along its track (N, S, E or W), perpendicular to its
    /// facing. It is empty until BecomeMovingObject sets it, and MyCollision reverses it.
    /// </summary>
    string movementDirection;
    /// <summary>
    /// Default phase lengths; StartLate replaces both with seeded random values between 1 and 3
    /// seconds.
    /// </summary>
    public float state0Time = 2;
    public float state1Time = 2;
    /// <summary>
    /// False while the server is holding agents still for the flame. The next idle phase releases
    /// them and sets it back to true.
    /// </summary>
    public bool agentsCanMove;
    /// <summary>
    /// Current phase, 0 for idle and 1 for spewing, stored in ora.objectInt1. StartSpewing and
    /// ObjectUpdate write it only on the server.
    /// </summary>
    public int state
    {
        get
        {
            return ora.objectInt1;
        }
        set
        {
            ora.objectInt1 = value;
        }
    }
    /// <summary>
    /// The danger built for a moving spewer, kept so ObjectUpdate can pin it in place each frame.
    /// </summary>
    Danger movingDanger;
    /// <summary>
    /// Backed by ora.vector2_1: the getter reads the plain field, while the setter goes through
    /// Networkvector2_1. The Vector2 cast drops z.
    /// </summary>
    public Vector3 particleStoppingPointFireSpewer
    {
    get
    {
    return (Vector3)ora.vector2_1;
    }
    set
    {
    ora.Networkvector2_1 = (Vector2)value;
    }
    }
    /// <summary>
    /// Position a client jumps to when the server's StartMoving action arrives. MyCollision sets it
    /// just before sending that action; it is held in ora.vector2_2, so z is lost.
    /// </summary>
    public Vector3 firstTrackPosition
    {
    get
    {
    return (Vector3)ora.vector2_2;
    }
    set
    {
    ora.Networkvector2_2 = (Vector2)value;
    }
    }
    /// <summary>
    /// Upper end of the track on the movement axis: x for spewers facing N or S, y for those facing
    /// E or W. 99999 means no bound was found on that side.
    /// </summary>
    public float limit1
    {
    get
    {
    return ora.objectFloat1;
    }
    set
    {
    ora.NetworkobjectFloat1 = value;
    }
    }
    /// <summary>
    /// Lower end of the track on the same axis; it stays 0 unless a scan finds a bound.
    /// </summary>
    public float limit2
    {
    get
    {
    return ora.objectFloat2;
    }
    set
    {
    ora.NetworkobjectFloat2 = value;
    }
    }
    /// <summary>
    /// The blocker in front of the flame, then the wall or object ending the track on the positive
    /// side and on the negative side.
    /// </summary>
    GameObject myBlocker;
    GameObject myBlockerMoving1;
    GameObject myBlockerMoving2;
    /// <summary>
    /// Gates ObjectUpdate on clients. A fixed spewer sets it at once, but a moving one waits for
    /// the server's first StartMoving so both sides start from the same track position.
    /// </summary>
    public bool clientCanStartMoving;

    /// <summary>
    /// Loop state shared by all the scans in StartSetupDanger; it is reset before each scan.
    /// </summary>
    bool foundWall;
    int stepCount;

    /// <summary>
    /// Applies fixed settings to a fresh or recycled instance. The special spawn chance is turned
    /// off only in tutorial levels.
    /// </summary>
    public void SetVars()
    {
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.2f;
        interactable = false;
        hazardType = "NoFlee";
        fireProof = true;
        noInterest = true;
        attachedToWall = true;
        state0Time = 2;
        state1Time = 2;
        // Starts in the idle phase with a full countdown.
        timeToNextstate = state0Time;
        damageThreshold = 15;
        agentsCanMove = true;

        if (gc.levelType == "Tutorial")
        {
            spawnChanceSpecial = false;
        }
        else
        {
            spawnChanceSpecial = true;
        }

        hasUpdate = true;
        needsParticleStoppingPoint = true;
    }

    /// <summary>
    /// Clears every per-instance value before the object is reused, including the track data, both
    /// helper children and any running coroutines.
    /// </summary>
    public override void RevertAllVars()
    {
        base.RevertAllVars();

        state = 0;

        timeSinceLastBullet = 0f;
        timeSinceLastFlamethrowerFire = 0f;
        timeSinceLastPathChange = 0f;
        movementDirection = string.Empty;

        movingDanger = null;

        particleStoppingPointFireSpewer = Vector3.zero;
        movingDangerPos = Vector3.zero;
        myBlockerPos = Vector2.zero;

        originalPosition = Vector3.zero;
        firstTrackPosition = Vector3.zero;
        // Restores the open-track defaults that the scans overwrite only when they find a bound.
        limit1 = 99999;
        limit2 = 0;


        myBlocker = null;
        myBlockerMoving1 = null;
        myBlockerMoving2 = null;
        clientCanStartMoving = false;

        foundWall = false;
        stepCount = 0;

        // Stops a StartLate or StartedFire coroutine left over from the previous use.
        StopAllCoroutines();
        dangerHelper.RevertAllVars();
        pathingHelper.RevertAllVars();
        // Re-enables the sprite's body, which SimulateRb may have put to sleep during teardown.
        objectSprite.rb.simulated = true;
    }

    //Call this once when the script instance is being loaded
    protected override void Awake()
    {
        // The helpers are found by child name, so the object must have children called
        // DangerHelper and PathingHelper. The rest of the class uses these cached references
        // directly.
        base.Awake();
        SetVars();
        dangerHelper = tr.Find("DangerHelper").GetComponent<PlayfieldObject>();
        pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
    }
    public override void RecycleAwake()
    {
        // The recycle path runs the same settings, and the already cached helpers only refresh
        // their own state.
        base.RecycleAwake();
        SetVars();
        dangerHelper.RecycleAwake();
        pathingHelper.RecycleAwake();
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        // The server resets the limits before any scan, so a side with no bound keeps 99999 or 0.
        if (gc.serverPlayer)
        {
            limit1 = 99999;
            limit2 = 0;
        }

        // Setup is deferred to a coroutine that polls until the level loader reports
        // startedSetupMore.
        StartCoroutine(StartLate());
    }

    /// <summary>
    /// Waits a frame at a time for the loader's startedSetupMore flag. It then records the placed
    /// position, decides whether the spewer moves, seeds its timing and rotation, and finishes with
    /// StartSetupDanger.
    /// </summary>
    IEnumerator StartLate()
    {
        while (!gc.loadLevel.startedSetupMore)
        {
            yield return null;
        }

        originalPosition = tr.position;

        // extraVar 1 marks a moving spewer. Such spewers leave clientCanStartMoving false until
        // the server's StartMoving action arrives.
        if (extraVar == 1)
        {
            BecomeMovingObject();
        }
        else
        {
            clientCanStartMoving = true;
        }

        // Seeding from the level seed, the endless level number and objectRealID makes every
        // machine draw the same phase lengths for this object, while different spewers draw
        // different ones.
        Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID);

        state0Time = Random.Range(1f, 3f);
        state1Time = Random.Range(1f, 3f);

        timeToNextstate = state0Time;


        // Maps facing to degrees: N 0, W 90, S 180, E 270. For E and W the danger helper also gets
        // a world rotation of 90 degrees.
        float myRotAmount = 0;

        if (direction == "N")
        {
            myRotAmount = 0;
        }
        else if (direction == "S")
        {

            myRotAmount = 180;
        }
        else if (direction == "E")
        {

            myRotAmount = 270;
            dangerHelper.tr.rotation = Quaternion.Euler(0f, 0f, 90);
        }
        else if (direction == "W")
        {

            myRotAmount = 90;
            dangerHelper.tr.rotation = Quaternion.Euler(0f, 0f, 90);
        }

        tr.rotation = Quaternion.Euler(0f, 0f, myRotAmount);
        // Resets the sprite's world rotation so it is drawn unrotated whatever the body's
        // rotation.
        spr.transform.rotation = Quaternion.Euler(0, 0, 0);


        StartSetupDanger();
    }

    /// <summary>
    /// Walks up to seven tiles from originalPosition in the facing direction and stops at the first
    /// blocker, marking each probed tile and its two side neighbours as dangerousToWalk. For a
    /// moving spewer on the server it then scans both ways along the track for limit1 and limit2.
    /// Finally it starts SpawnObjectAgentAtStart and, on the server, builds the danger.
    /// </summary>
    public void StartSetupDanger()
    {
        Vector2 lastChecked = Vector2.zero;

        stepCount = 0;
        foundWall = false;
        while (!foundWall && stepCount < 7)
        {
            stepCount++;

            Vector2 centerTarget = Vector2.zero;

            // Tiles are 0.64 apart, plus 0.08 further out. Example: facing E from x 1.28, step 2
            // probes x 1.28 + 1.28 + 0.08 = 2.64 at the same y.
            if (direction == "E")
            {
                centerTarget = new Vector2(originalPosition.x + (float)stepCount * .64f + .08f, originalPosition.y);
            }
            else if (direction == "W")
            {
                centerTarget = new Vector2(originalPosition.x - (float)stepCount * .64f - .08f, originalPosition.y);
            }
            else if (direction == "N")
            {
                centerTarget = new Vector2(originalPosition.x, originalPosition.y + (float)stepCount * .64f + .08f);
            }
            else if (direction == "S")
            {
                centerTarget = new Vector2(originalPosition.x, originalPosition.y - (float)stepCount * .64f - .08f);
            }

            myBlocker = gc.tileInfo.IsOverlappingBlocker(centerTarget);

            // Every probed tile is flagged, including one holding the blocker, so the marked band
            // is three tiles wide across the flame.
            gc.tileInfo.GetTileData(centerTarget).dangerousToWalk = true;

            if (direction == "E" || direction == "W")
            {
                gc.tileInfo.GetTileData(new Vector2(centerTarget.x, centerTarget.y + .64f)).dangerousToWalk = true;
                gc.tileInfo.GetTileData(new Vector2(centerTarget.x, centerTarget.y - .64f)).dangerousToWalk = true;
            }
            else
            {
                gc.tileInfo.GetTileData(new Vector2(centerTarget.x + .64f, centerTarget.y)).dangerousToWalk = true;
                gc.tileInfo.GetTileData(new Vector2(centerTarget.x - .64f, centerTarget.y)).dangerousToWalk = true;
            }

            // The first blocker ends the loop, and its transform position becomes the flame's end
            // point.
            if (myBlocker != null)
            {
                foundWall = true;
                myBlockerPos = myBlocker.transform.position;
            }

            lastChecked = centerTarget;
        }

        // stepCount passes 6 only when the seventh step ran, whether or not it hit something. The
        // end point is then the seventh probe position rather than a blocker's own position, and
        // stepCount is clamped to 6.
        if (stepCount > 6)
        {
            stepCount = 6;
            myBlockerPos = lastChecked;
        }


        // The track scan runs only on the server; other machines read limit1 and limit2 from the
        // ora floats.
        if (movingObject && gc.serverPlayer)
        {
            foundWall = false;
            stepCount = 0;
            // A spewer facing N or S slides along x, so the first scan runs toward +x for limit1.
            if (direction == "N" || direction == "S")
            {
                // Each step probes the track tile for a wall or object sprite. If that is empty,
                // it checks the backing tile behind the spewer (below for N, above for S). If the
                // backing tile is not wall, the previous step's backing tile is tested with no
                // offset. An in-line blocker gives a limit one tile short of it. Example: from x
                // 3.2 facing N, a wall at x 5.12 gives limit1 = 5.12 - 0.64 = 4.48.
                while (!foundWall && stepCount < 100)
                {
                    stepCount++;

                    Vector2 centerTarget = Vector2.zero;

                    centerTarget = new Vector2(originalPosition.x + (float)stepCount * .64f, originalPosition.y);

                    myBlockerMoving1 = gc.tileInfo.IsOverlapping(centerTarget, "Wall");

                    if (myBlockerMoving1 == null)
                    {
                        myBlockerMoving1 = gc.tileInfo.IsOverlapping(centerTarget, "ObjectRealSprite");
                    }

                    float offsetAmount = -.64f;
                    if (myBlockerMoving1 == null)
                    {
                        if (direction == "N")
                        {
                            centerTarget = new Vector2(originalPosition.x + (float)stepCount * .64f, originalPosition.y - .64f);
                        }
                        else if (direction == "S")
                        {
                            centerTarget = new Vector2(originalPosition.x + (float)stepCount * .64f, originalPosition.y + .64f);
                        }

                        if (!gc.tileInfo.IsOverlapping(centerTarget, "Wall"))
                        {
                            if (direction == "N")
                            {
                                centerTarget = new Vector2(originalPosition.x + ((float)stepCount - 1) * .64f, originalPosition.y - .64f);
                            }
                            else if (direction == "S")
                            {
                                centerTarget = new Vector2(originalPosition.x + ((float)stepCount - 1) * .64f, originalPosition.y + .64f);
                            }
                            // With offset 0 the limit sits on the last backing wall tile itself.
                            offsetAmount = 0;
                            myBlockerMoving1 = gc.tileInfo.IsOverlapping(centerTarget, "Wall");
                        }
                    }

                    // If nothing is found within 100 steps, limit1 keeps its earlier value.
                    if (myBlockerMoving1 != null)
                    {
                        foundWall = true;
                        limit1 = myBlockerMoving1.transform.position.x + offsetAmount;
                    }
                }

                // Same scan toward -x for limit2, with signs mirrored, so an in-line blocker gives
                // its x plus 0.64.
                foundWall = false;
                stepCount = 0;
                while (!foundWall && stepCount < 100)
                {
                    stepCount++;

                    Vector2 centerTarget = Vector2.zero;

                    centerTarget = new Vector2(originalPosition.x - (float)stepCount * .64f, originalPosition.y);

                    myBlockerMoving2 = gc.tileInfo.IsOverlapping(centerTarget, "Wall");

                    if (myBlockerMoving2 == null)
                    {
                        myBlockerMoving2 = gc.tileInfo.IsOverlapping(centerTarget, "ObjectRealSprite");
                    }


                    float offsetAmount = .64f;
                    if (myBlockerMoving2 == null)
                    {
                        if (direction == "N")
                        {
                            centerTarget = new Vector2(originalPosition.x - (float)stepCount * .64f, originalPosition.y - .64f);
                        }
                        else if (direction == "S")
                        {
                            centerTarget = new Vector2(originalPosition.x - (float)stepCount * .64f, originalPosition.y + .64f);
                        }

                        if (!gc.tileInfo.IsOverlapping(centerTarget, "Wall"))
                        {

                            if (direction == "N")
                            {
                                centerTarget = new Vector2(originalPosition.x - ((float)stepCount - 1) * .64f, originalPosition.y - .64f);
                            }
                            else if (direction == "S")
                            {
                                centerTarget = new Vector2(originalPosition.x - ((float)stepCount - 1) * .64f, originalPosition.y + .64f);
                            }
                            offsetAmount = 0;
                            myBlockerMoving2 = gc.tileInfo.IsOverlapping(centerTarget, "Wall");
                        }
                    }


                    if (myBlockerMoving2 != null)
                    {
                        foundWall = true;
                        limit2 = myBlockerMoving2.transform.position.x + offsetAmount;
                    }
                }
            }
            else
            {
                // Spewers facing E or W slide along y: +y for limit1, then -y for limit2. The
                // backing tile checked is to the west for E and to the east for W.
                while (!foundWall && stepCount < 100)
                {
                    stepCount++;

                    Vector2 checkPos = Vector2.zero;

                    checkPos = new Vector2(originalPosition.x, originalPosition.y + (float)stepCount * .64f);

                    myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkPos, "Wall");

                    if (myBlockerMoving1 == null)
                    {
                        myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkPos, "ObjectRealSprite");
                    }

                    float offsetAmount = -.64f;
                    if (myBlockerMoving1 == null)
                    {
                        if (direction == "E")
                        {
                            checkPos = new Vector2(originalPosition.x - .64f, originalPosition.y + (float)stepCount * .64f);
                        }
                        else if (direction == "W")
                        {
                            checkPos = new Vector2(originalPosition.x + .64f, originalPosition.y + (float)stepCount * .64f);
                        }

                        if (!gc.tileInfo.IsOverlapping(checkPos, "Wall"))
                        {
                            if (direction == "E")
                            {
                                checkPos = new Vector2(originalPosition.x - .64f, originalPosition.y + ((float)stepCount - 1) * .64f);
                            }
                            else if (direction == "W")
                            {
                                checkPos = new Vector2(originalPosition.x + .64f, originalPosition.y + ((float)stepCount - 1) * .64f);
                            }
                            offsetAmount = 0;
                            myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkPos, "Wall");
                        }
                    }

                    if (myBlockerMoving1 != null)
                    {
                        foundWall = true;
                        limit1 = myBlockerMoving1.transform.position.y + offsetAmount;
                    }
                }

                foundWall = false;
                stepCount = 0;
                // Mirror of the +y scan; limit2 ends at the lower end of the track.
                while (!foundWall && stepCount < 100)
                {
                    stepCount++;

                    Vector2 checkPos = Vector2.zero;

                    checkPos = new Vector2(originalPosition.x, originalPosition.y - (float)stepCount * .64f);

                    myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkPos, "Wall");

                    if (myBlockerMoving2 == null)
                    {
                        myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkPos, "ObjectRealSprite");
                    }

                    float offsetAmount = .64f;
                    if (myBlockerMoving2 == null)
                    {
                        if (direction == "E")
                        {
                            checkPos = new Vector2(originalPosition.x - .64f, originalPosition.y - (float)stepCount * .64f);
                        }
                        else if (direction == "W")
                        {
                            checkPos = new Vector2(originalPosition.x + .64f, originalPosition.y - (float)stepCount * .64f);
                        }

                        if (!gc.tileInfo.IsOverlapping(checkPos, "Wall"))
                        {
                            if (direction == "E")
                            {
                                checkPos = new Vector2(originalPosition.x - .64f, originalPosition.y - ((float)stepCount - 1) * .64f);
                            }
                            else if (direction == "W")
                            {
                                checkPos = new Vector2(originalPosition.x + .64f, originalPosition.y - ((float)stepCount - 1) * .64f);
                            }
                            offsetAmount = 0;
                            myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkPos, "Wall");
                        }
                    }

                    if (myBlockerMoving2 != null)
                    {
                        foundWall = true;

                        limit2 = myBlockerMoving2.transform.position.y + offsetAmount;
                    }
                }
            }
        }

        // Runs on every machine; the danger below is built only on the server.
        StartCoroutine(SpawnObjectAgentAtStart());

        if (gc.serverPlayer)
        {
            // A failure while building the danger is logged and not rethrown out of the StartLate
            // coroutine.
            try
            {
                SetupDanger();
            }
            catch
            {
                Debug.LogError("Couldn't set up danger: " + this);
            }
        }
    }

    /// <summary>
    /// Builds the collision areas from myBlockerPos. With no end point it only stretches the
    /// pathing helper into a fixed box. Otherwise it reuses or spawns the danger, sizes the pathing
    /// helper to the full distance and the danger slightly shorter, and for a moving spewer widens
    /// both to span the track.
    /// </summary>
    public void SetupDanger()
    {
        if (myBlockerPos == Vector2.zero)
        {
            // Fallback box of 1 by 5. For N, S and E it is centred half its length away from the
            // spewer.
            float length = 5;
            pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(1, length);

            if (direction == "S")
            {
                pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x, tr.position.y - length / 2);
            }
            else if (direction == "N")
            {
                pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x, tr.position.y + length / 2);
            }
            else if (direction == "E")
            {
                pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x + length / 2, tr.position.y);
            }
            else if (direction == "W")
            {
                pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x - length, tr.position.y);
            }
        }
        else
        {
            Danger myDanger = null;

            // Reusing an existing danger keeps repeated calls from spawning a second one; after
            // SwitchOff destroys it, a new one is spawned.
            if (dangerHelper.danger != null)
            {
                myDanger = dangerHelper.danger;
            }
            else
            {
                myDanger = gc.spawnerMain.SpawnDanger(dangerHelper, "FireSpewer", "Varied");
            }

            // The pathing box is 1 wide, the full distance long and centred halfway. Example:
            // spewer at (0,0) with end point (0,3.2) gives a 1 by 3.2 box at (0,1.6).
            float dist = Vector2.Distance(tr.position, myBlockerPos);


            BoxCollider2D helperBox = pathingHelper.GetComponent<BoxCollider2D>();
            BoxCollider2D myBox = myDanger.GetComponent<BoxCollider2D>();

            // The box is resized only when its length differs, so a repeat call with the same end
            // point leaves it alone.
            if (helperBox.size.y != dist)
            {
                helperBox.size = new Vector2(1f, dist);
                helperBox.transform.position = new Vector2((tr.position.x + myBlockerPos.x) / 2, (tr.position.y + myBlockerPos.y) / 2);
            }

            // The danger is 3 wide and trimmed at the spewer end. Example facing N with the end
            // point 3.2 above: length 3.2 - 0.32 = 2.88, centred 1.6 - 0.16 = 1.44 above the
            // spewer. Facing S trims 0.64 and shifts the centre 0.32 back up.
            if (direction == "N")
            {
                float adjustedDist = dist - .32f;
                if (adjustedDist != myBox.size.y)
                {
                    myBox.size = new Vector2(3f, adjustedDist);
                    myBox.transform.position = new Vector2((tr.position.x + myBlockerPos.x) / 2, (tr.position.y + myBlockerPos.y) / 2 - .16f);
                }
            }
            else if (direction == "S")
            {
                float adjustedDist = dist - .64f;
                if (adjustedDist != myBox.size.y)
                {
                    myBox.size = new Vector2(3f, adjustedDist);
                    myBox.transform.position = new Vector2((tr.position.x + myBlockerPos.x) / 2, (tr.position.y + myBlockerPos.y) / 2 + .32f);
                }
            }
            else if (direction == "E")
            {
                float adjustedDist = dist - .32f;
                if (adjustedDist != myBox.size.x)
                {
                    myBox.size = new Vector2(adjustedDist, 3f);
                    myBox.transform.position = new Vector2((tr.position.x + myBlockerPos.x) / 2 - .16f, (tr.position.y + myBlockerPos.y) / 2);
                }
            }
            else if (direction == "W")
            {
                float adjustedDist = dist - .32f;
                if (adjustedDist != myBox.size.y)
                {
                    myBox.size = new Vector2(adjustedDist, 3f);
                    myBox.transform.position = new Vector2((tr.position.x + myBlockerPos.x) / 2 + .16f, (tr.position.y + myBlockerPos.y) / 2);
                }
            }


            // For a moving spewer the danger spans the whole track, limit1 - limit2 across and
            // centred between the limits. Example: limits 4.48 and 1.28 give a box 3.2 across
            // centred at x 2.88. For N and S it also grows one tile along the flame; for E and W
            // it shifts 0.64 along x.
            if (movingObject)
            {

                if (direction == "N" || direction == "S")
                {
                    myDanger.GetComponent<BoxCollider2D>().size = new Vector2(limit1 - limit2, myDanger.GetComponent<BoxCollider2D>().size.y + .64f);
                    myDanger.GetComponent<BoxCollider2D>().transform.position = new Vector2((limit1 + limit2) / 2, myDanger.GetComponent<BoxCollider2D>().transform.position.y);
                }
                else
                {
                    myDanger.GetComponent<BoxCollider2D>().size = new Vector2(myDanger.GetComponent<BoxCollider2D>().size.x, limit1 - limit2);
                    myDanger.GetComponent<BoxCollider2D>().transform.position = new Vector2(myDanger.GetComponent<BoxCollider2D>().transform.position.x + .64f, (limit1 + limit2) / 2);
                }

                // The saved position and copied box let ObjectUpdate hold both in place while the
                // body travels.
                movingDanger = myDanger;
                movingDangerPos = myDanger.transform.position;
                pathingHelper.GetComponent<BoxCollider2D>().size = movingDanger.GetComponent<BoxCollider2D>().size;
                pathingHelper.GetComponent<BoxCollider2D>().transform.position = movingDanger.GetComponent<BoxCollider2D>().transform.position;
            }


            objectCollider.offset = new Vector2(0, -.06f);

            myDanger.curPosition = myDanger.tr.position;

            // Fixed spewers queue the spawner's post-load danger update and mark the danger
            // noFlee; moving spewers skip both.
            if (!movingObject)
            {
                UpdateDanger();

                myDanger.noFlee = true;
            }
        }
    }

    /// <summary>
    /// Triggering the trap starts a spewing phase at once and turns a fixed spewer into a moving
    /// one.
    /// </summary>
    public override void Trap(Agent myAgent)
    {
        base.Trap(myAgent);

        StartSpewing();

        if (!movingObject)
        {
            BecomeMovingObject();
        }
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
    }

    /// <summary>
    /// Handles StartMoving, which the server sends from MyCollision. The first one snaps this
    /// client to the server's recorded track position and unlocks ObjectUpdate, and later ones are
    /// ignored. noMoreObjectActions is cleared afterwards in every case.
    /// </summary>
    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

        if (noMoreObjectActions == false)
        {

            switch (myAction)
            {

                case "StartMoving":

                    if (!clientCanStartMoving)
                    {
                        clientCanStartMoving = true;
                        tr.position = firstTrackPosition;
                    }

                    break;
            }
        }

        noMoreObjectActions = false;
    }

    /// <summary>
    /// Turns this into a trigger on layer 23 that slides along its wall. Travel starts
    /// perpendicular to the facing: N goes E, S goes W, E goes N and W goes S.
    /// </summary>
    public void BecomeMovingObject()
    {
        movingObject = true;
        interactable = false;
        go.isStatic = false;
        objectCollider.isTrigger = true;
        go.layer = 23;

        noBrokenSprite = true;

        if (direction == "N")
        {
            movementDirection = "E";
        }
        else if (direction == "S")
        {
            movementDirection = "W";
        }
        else if (direction == "E")
        {
            movementDirection = "N";
        }
        else if (direction == "W")
        {
            movementDirection = "S";
        }

        FindColliderSize();
        SimulateRb(true, true);
    }

    /// <summary>
    /// Asks every agent whose pathing value is 1 to recompute its path.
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
    /// Reverses movementDirection when called with null (a track limit was passed) or with a real
    /// object that is neither notRealObject nor OnFloor. It then resizes the collider for the new
    /// direction. In multiplayer the server records its position and broadcasts StartMoving on each
    /// turn toward N or E.
    /// </summary>
    public void MyCollision(PlayfieldObject collidingObject)
    {
        bool turn = false;
        if (collidingObject == null)
        {
            turn = true;
        }
        else if (collidingObject.CompareTag("ObjectReal"))
        {
            ObjectReal myReal = (ObjectReal)collidingObject;
            if (!myReal.notRealObject && !myReal.OnFloor)
            {
                turn = true;
            }
        }
        else if (collidingObject.CompareTag("Agent"))
        {
            Agent myAgent = (Agent)collidingObject;
            if (!myAgent.objectAgent)
            {

            }
        }

        if (turn)
        {
            if (movementDirection == "N")
            {
                movementDirection = "S";
            }
            else if (movementDirection == "S")
            {
                movementDirection = "N";
            }
            else if (movementDirection == "E")
            {
                movementDirection = "W";
            }
            else if (movementDirection == "W")
            {
                movementDirection = "E";
            }

            FindColliderSize();

            // When a limit caused the turn, a turn toward N or E happens past limit2, so clients
            // snap to that end of the track.
            if (gc.serverPlayer && gc.multiplayerMode)
            {
                if (movementDirection == "N" || movementDirection == "E")
                {
                    firstTrackPosition = tr.position;
                    gc.playerAgent.objectMult.ObjectAction(objectNetID, "StartMoving");
                }
            }

        }
    }

    /// <summary>
    /// Collider size for each travel direction: N 0.32 by 0.28, S 0.32 by 0.64, E and W 0.64 by
    /// 0.24, all with zero offset.
    /// </summary>
    public void FindColliderSize()
    {

        if (movementDirection == "N")
        {
            objectCollider.size = new Vector2(.32f, .28f);
            objectCollider.offset = new Vector2(0, 0);
        }
        else if (movementDirection == "S")
        {
            objectCollider.size = new Vector2(.32f, .64f);
            objectCollider.offset = new Vector2(0, 0);
        }
        else
        {
            objectCollider.size = new Vector2(.64f, .24f);
            objectCollider.offset = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// A single hit of at least damageThreshold (15) destroys the spewer; smaller hits go only to
    /// the base class.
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
    /// Before the base teardown, fades the fire sound and lifts the forced stop and forced run from
    /// every agent in the danger's collider list, so none stays held once the spewer is gone.
    /// </summary>
    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        gc.audioHandler.Fade(this, "FireSpewerFire");

        if (dangerHelper.danger != null)
        {
            List<GameObject> collidingObjects = dangerHelper.danger.colliderList;

            for (int i = 0; i < collidingObjects.Count; i++)
            {
                GameObject myObject = collidingObjects[i];
                if (myObject != null)
                {
                    if (myObject.CompareTag("AgentSprite"))
                    {
                        Agent myAgent = myObject.GetComponent<ObjectSprite>().agent;
                        myAgent.SetTempDontMove(false);
                        myAgent.SetTempRun(false, 0);
                    }
                }
            }
        }

        base.DestroyMe(damagerObject);
        // SimulateRb disables and sleeps both bodies once the object is destroying or destroyed.
        SimulateRb(false, true);
    }

    /// <summary>
    /// Hands the danger to the spawner's UpdateDangerAfterLoad coroutine, run on this object.
    /// </summary>
    void UpdateDanger()
    {
        StartCoroutine(gc.spawnerMain.UpdateDangerAfterLoad(dangerHelper.danger));
    }

    /// <summary>
    /// Each bullet resets the timer, and bullets come every 0.05 s, so after 0.15 s the value
    /// exceeds 0.1 only if firing stopped. Example: last bullet at t=0, the check near t=0.15 sees
    /// about 0.15 and fades; during steady firing it sees at most about 0.05.
    /// </summary>
    public IEnumerator StartedFire(Bullet myBullet)
    {
        timeSinceLastFlamethrowerFire = 0;
        yield return new WaitForSeconds(.15f);

        if (timeSinceLastFlamethrowerFire > .1f)
        {
            gc.audioHandler.Fade(this, "FireSpewerFire");
        }
    }

    /// <summary>
    /// Decides whether an agent inside the danger should be held. Only non-player or out-of-control
    /// agents are considered, never those with dontStopForDanger or ghost. It returns true when the
    /// helper point placed by SetMustStopAgentHelperPos is across the line through curPosition,
    /// while the agent is still more than 0.96 away on the other side.
    /// </summary>
    public bool MustStop(Agent myAgent)
    {
        if (myAgent.isPlayer == 0 || myAgent.outOfControl)
        {

            if (myAgent.dontStopForDanger || myAgent.ghost)
            {
                return false;
            }
            SetMustStopAgentHelperPos(myAgent, direction);

            Vector3 myPosition = myAgent.agentHelperTr.position;
            Vector3 agentPos = myAgent.tr.position;

            // For N or S facing, the sides are compared on x. Example: curPosition.x 5, agent at
            // 3.5 and helper at 5.3 gives true; an agent already at 4.5 is within 0.96 and gets
            // false.
            if (direction == "N" || direction == "S")
            {
                if (myPosition.x > curPosition.x && agentPos.x < curPosition.x && curPosition.x - agentPos.x > .96f)
                {
                    return true;
                }
                else if (myPosition.x < curPosition.x && agentPos.x > curPosition.x && agentPos.x - curPosition.x > .96f)
                {
                    return true;
                }
            }
            else
            {
                if (myPosition.y > curPosition.y && agentPos.y < curPosition.y && curPosition.y - agentPos.y > .96f)
                {
                    return true;
                }
                else if (myPosition.y < curPosition.y && agentPos.y > curPosition.y && agentPos.y - curPosition.y > .96f)
                {
                    return true;
                }
            }
        }

        return false;

    }

    /// <summary>
    /// Begins a spewing phase with zeroed counters, so the first bullet and the first agent check
    /// happen on the next update. Only the server switches the phase.
    /// </summary>
    public void StartSpewing()
    {
        timeToNextstate = state1Time;
        timeSinceLastBullet = 0;
        timeSinceLastPathChange = 0;

        if (gc.serverPlayer)
        {
            state = 1;
        }
    }

    /// <summary>
    /// Flips between working and not; each path is guarded so a call that changes nothing does
    /// nothing.
    /// </summary>
    public void ToggleFunctional()
    {
        if (functional)
        {
            MakeNonFunctional(null);
        }
        else
        {
            MakeFunctional();
        }
    }

    /// <summary>
    /// Only an actual change from off to on rebuilds the danger.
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
    /// Only an actual change from on to off tears the danger down.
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

    /// <summary>
    /// Fades the sound. On the server it also releases agents held by the danger and destroys it,
    /// so SwitchOn must spawn a new one.
    /// </summary>
    public void SwitchOff()
    {
        gc.audioHandler.Fade(this, "FireSpewerFire");

        if (gc.serverPlayer)
        {
            if (dangerHelper.danger != null)
            {
                List<GameObject> collidingObjects = dangerHelper.danger.colliderList;

                for (int i = 0; i < collidingObjects.Count; i++)
                {
                    GameObject myObject = collidingObjects[i];
                    if (myObject != null)
                    {
                        if (myObject.CompareTag("AgentSprite"))
                        {
                            Agent myAgent = myObject.GetComponent<ObjectSprite>().agent;
                            myAgent.SetTempDontMove(false);
                            myAgent.SetTempRun(false, 0);
                        }
                    }
                }

                dangerHelper.danger.DestroyMe(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the danger from the stored end point and limits; errors are logged, not thrown.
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
    /// isSimulated is only recorded, in simulatedRb, when changeStatus is set. Whether both bodies
    /// simulate depends only on the object being active and neither destroying nor destroyed;
    /// otherwise both are also put to sleep.
    /// </summary>
    public override void SimulateRb(bool isSimulated, bool changeStatus)
    {
        if (changeStatus)
        {
            simulatedRb = isSimulated;
        }

        if (activeObject && !destroying && !destroyed)
        {
            rb.simulated = true;
            objectSprite.rb.simulated = true;
        }
        else
        {
            rb.simulated = false;
            objectSprite.rb.simulated = false;
            rb.Sleep();
            objectSprite.rb.Sleep();
        }
    }

    /// <summary>
    /// Per-frame driver. A client does nothing until clientCanStartMoving is set; after that, a
    /// working spewer runs the phase logic and then, if moving, the travel step.
    /// </summary>
    public override void ObjectUpdate()
    {
        if (gc.serverPlayer == false && clientCanStartMoving == false)
        {
            return;
        }

        if (destroyed == false && destroying == false && functional == true)
        {

            if (state == 0)
            {
                // The idle countdown runs only while the object is active, so an inactive spewer
                // stays in its phase.
                if (activeObject)
                {
                    timeToNextstate -= Time.deltaTime;
                }

                // Once 0.2 s of the idle phase has passed, the server releases agents frozen
                // during the last spewing phase, sets them running and records that agents may
                // move. Moving spewers skip this.
                if (gc.serverPlayer && timeToNextstate <= state0Time - .2f && agentsCanMove == false && movingObject == false)
                {
                    List<GameObject> collidingObjects = dangerHelper.danger.colliderList;

                    for (int i = 0; i < collidingObjects.Count; i++)
                    {
                        GameObject myObject = collidingObjects[i];
                        if (myObject != null)
                        {
                            if (myObject.CompareTag("AgentSprite"))
                            {
                                Agent myAgent = myObject.GetComponent<ObjectSprite>().agent;
                                myAgent.SetTempDontMove(false);
                                myAgent.SetTempRun(true, 0);
                            }
                        }
                    }

                    agentsCanMove = true;
                }


                // In the last half second before spewing, agents inside the danger repath and
                // those about to cross are frozen.
                if (timeToNextstate < .5f && gc.serverPlayer && movingObject == false)
                {
                    List<GameObject> collidingObjects = dangerHelper.danger.colliderList;

                    for (int i = 0; i < collidingObjects.Count; i++)
                    {
                        GameObject myObject = collidingObjects[i];
                        if (myObject != null)
                        {
                            if (myObject.CompareTag("AgentSprite"))
                            {
                                Agent myAgent = myObject.GetComponent<ObjectSprite>().agent;
                                myAgent.pathfindingAI.rePath = true;
                                if (MustStop(myAgent))
                                {
                                    myAgent.SetTempDontMove(true);
                                }
                            }
                        }
                    }
                }

                if (timeToNextstate <= 0)
                {
                    StartSpewing();
                }
            }
            else if (state == 1)
            {
                // All three counters run on every machine. Bullets and sound are produced locally,
                // while agent handling and the phase change happen only on the server.
                timeToNextstate -= Time.deltaTime;
                timeSinceLastBullet -= Time.deltaTime;
                timeSinceLastPathChange -= Time.deltaTime;

                if (timeSinceLastBullet <= 0)
                {
                    // One bullet every 0.05 s, spawned at the spewer and rotated to its facing
                    // with the same angles as StartLate.
                    timeSinceLastBullet = .05f;
                    Bullet myBullet = gc.spawnerMain.SpawnBullet(tr.position, bulletStatus.Fire, this);
                    float myRotAmount = 0;
                    if (direction == "N")
                    {
                        myRotAmount = 0;
                    }
                    else if (direction == "S")
                    {

                        myRotAmount = 180;
                    }
                    else if (direction == "E")
                    {

                        myRotAmount = 270;
                    }
                    else if (direction == "W")
                    {

                        myRotAmount = 90;
                    }
                    myBullet.tr.rotation = Quaternion.Euler(0f, 0f, myRotAmount);

                    gc.audioHandler.Play(this, "FireSpewerFire");



                    StartCoroutine(StartedFire(myBullet));
                }

                if (gc.serverPlayer)
                {
                    // Every 0.2 s the server freezes agents that MustStop and clears
                    // agentsCanMove, so the next idle phase releases them.
                    if (timeSinceLastPathChange <= 0)
                    {
                        timeSinceLastPathChange = .2f;
                        if (dangerHelper != null)
                        {
                            List<GameObject> collidingObjects = dangerHelper.danger.colliderList;

                            for (int i = 0; i < collidingObjects.Count; i++)
                            {
                                GameObject myObject = collidingObjects[i];
                                if (myObject != null)
                                {
                                    if (myObject.CompareTag("AgentSprite"))
                                    {
                                        Agent myAgent = myObject.GetComponent<ObjectSprite>().agent;
                                        if (MustStop(myAgent))
                                        {
                                            myAgent.SetTempDontMove(true);
                                        }
                                    }
                                }
                            }
                        }

                        agentsCanMove = false;
                    }

                    // At the end of the spewing phase, the idle countdown is reloaded and the
                    // phase returns to 0.
                    if (timeToNextstate <= 0)
                    {
                        timeToNextstate = state0Time;
                        if (gc.serverPlayer)
                        {
                            state = 0;
                        }
                    }
                }
            }

            // The counter stops growing at 5 during long pauses; StartedFire only compares it with
            // 0.1.
            if (timeSinceLastFlamethrowerFire < 5)
            {
                timeSinceLastFlamethrowerFire += Time.deltaTime;
            }

            if (movingObject)
            {
                // Sliding waits for gc.loadComplete and turns the body's simulation back on if it
                // was recorded as off.
                if (gc.loadComplete == true)
                {
                    if (simulatedRb == false)
                    {
                        SimulateRb(true, true);
                    }

                    // The vector is in local space, and Translate with Space.Self rotates it by
                    // the facing. Example: facing N (0 degrees), local right is world +x, so E
                    // uses +right; facing S (180), local right is world -x, so E uses -right.
                    // Either way the world motion matches movementDirection, and passing the limit
                    // on that axis reverses it through MyCollision(null).
                    Vector2 myMoveVector = new Vector2(0, 0);

                    if (movementDirection == "N")
                    {
                        if (direction == "W")
                        {
                            myMoveVector += Vector2.right;
                            if (tr.position.y > limit1)
                            {
                                MyCollision(null);
                            }
                        }
                        else
                        {
                            myMoveVector -= Vector2.right;
                            if (tr.position.y > limit1)
                            {
                                MyCollision(null);
                            }
                        }
                    }
                    else if (movementDirection == "S")
                    {
                        if (direction == "W")
                        {
                            myMoveVector -= Vector2.right;
                            if (tr.position.y < limit2)
                            {
                                MyCollision(null);
                            }
                        }
                        else
                        {
                            myMoveVector += Vector2.right;
                            if (tr.position.y < limit2)
                            {
                                MyCollision(null);
                            }
                        }
                    }
                    else if (movementDirection == "E")
                    {
                        if (direction == "N")
                        {
                            myMoveVector += Vector2.right;
                            if (tr.position.x > limit1)
                            {
                                MyCollision(null);
                            }
                        }
                        else
                        {
                            myMoveVector -= Vector2.right;
                            if (tr.position.x > limit1)
                            {
                                MyCollision(null);
                            }
                        }
                    }
                    else if (movementDirection == "W")
                    {
                        if (direction == "N")
                        {
                            myMoveVector -= Vector2.right;
                            if (tr.position.x < limit2)
                            {
                                MyCollision(null);
                            }
                        }
                        else
                        {
                            myMoveVector += Vector2.right;
                            if (tr.position.x < limit2)
                            {
                                MyCollision(null);
                            }
                        }
                    }

                    // Moves 3 units per second, which is 0.05 per frame at 60 frames a second.
                    tr.Translate(myMoveVector * Time.deltaTime * 3, Space.Self);

                    // z follows y: z = -2 + y / 1000, so y 10 gives -1.99.
                    tr.position = new Vector3(tr.position.x, tr.position.y, -2 + tr.position.y * 100f / 100000f);

                    // The danger and pathing helper are put back at the saved position every
                    // frame, so they stay over the whole track while the body slides.
                    if (movingDanger != null)
                    {
                        movingDanger.tr.position = movingDangerPos;
                        movingDanger.curPosition = movingDanger.tr.position;
                        pathingHelper.tr.position = movingDangerPos;
                    }
                }
            }
        }
    }
}
