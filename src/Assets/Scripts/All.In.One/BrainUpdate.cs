/*
 * Runs one agent's AI each tick as a Unity component. Other code must call MyUpdate, since it is
 * not a Unity message. MyUpdate refreshes cached position and angle, decides whether a non-player
 * brain stays on, is throttled or is switched off by player distance, and if it runs calls
 * GoalArbitrate and processes brain.Goals[0]. GoalArbitrate scores candidate goals in the shared
 * desirability fields, and SwitchGoal replaces the head goal only when the winner or its target
 * changes. On a player agent, the NearbyChecks coroutine started by StartBrain or BeginWhenLoaded
 * rebuilds each player's nearbyChunks, which MyUpdate reads when deciding deactivation, and turns
 * level objects' physics on or off by player distance. Under the RogueVision challenge the same
 * loop also hides whatever no viewing player can see.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class BrainUpdate : MonoBehaviour
{
    /// <summary>
    /// Shared game controller. Awake caches it, and StartBrain reads it again both before and after
    /// its load wait.
    /// </summary>
    public GameController gc;

    /// <summary>
    /// Cached Agent on the same GameObject. Nearly every method reads and writes its fields, so the
    /// component only works next to an Agent.
    /// </summary>
    private Agent agent;

    /// <summary>
    /// Cached Brain on the same GameObject. brain.Goals[0] is the goal that runs, and its active
    /// flag is what deactivation switches.
    /// </summary>
    private Brain brain;

    /// <summary>
    /// Cached from gc in Awake. AssessDanger and the WaitForDangerEnd check use it for indoor
    /// tests.
    /// </summary>
    private TileInfo tileInfo;

    /// <summary>
    /// Cached transform. The code mostly reads positions through agent.tr, and tr is used for the
    /// right-vector and jump direction.
    /// </summary>
    public Transform tr;

    /// <summary>
    /// Cached GameObject reference, set once in Awake.
    /// </summary>
    public GameObject go;

    /// <summary>
    /// Cleared at the start of every NearbyChecks pass, together with the numbered slots below.
    /// </summary>
    public List<int> nearbyChunksObjects = new List<int>();

    /// <summary>
    /// The numbered nearbyChunksObjects fields hold chunk IDs, filled in order by
    /// SetNearbyChunksObjects, and -1 marks an empty slot. NearbyChecks resets all of them to -1
    /// before each rebuild. Slots 13 to 18 are only written in four-player mode.
    /// </summary>
    private int nearbyChunksObjects1;

    private int nearbyChunksObjects2;

    private int nearbyChunksObjects3;

    private int nearbyChunksObjects4;

    private int nearbyChunksObjects5;

    private int nearbyChunksObjects6;

    private int nearbyChunksObjects7;

    private int nearbyChunksObjects8;

    private int nearbyChunksObjects9;

    private int nearbyChunksObjects10;

    private int nearbyChunksObjects11;

    private int nearbyChunksObjects12;

    private int nearbyChunksObjects13;

    private int nearbyChunksObjects14;

    private int nearbyChunksObjects15;

    private int nearbyChunksObjects16;

    private int nearbyChunksObjects17;

    private int nearbyChunksObjects18;

    /// <summary>
    /// Set by BeginWhenLoaded and StartBrain when they begin, and cleared by RevertAllVars.
    /// </summary>
    public bool startedBrain;

    /// <summary>
    /// True when the level names a static chunk. It blocks brain switch-off and collider removal in
    /// MyUpdate, keeps every object active in NearbyChecks, and zeroes leash distance in
    /// GoalArbitrate.
    /// </summary>
    public bool chunkStatic;

    /// <summary>
    /// True only for the "Normal" level type. Outside it, objects stay active, danger fleeing is
    /// not scored, and leash 1 distance is never measured.
    /// </summary>
    public bool levelTypeNormal;

    /// <summary>
    /// Count of throttled ticks still owed. While it is above 0, MyUpdate only runs the current
    /// goal and returns early. The activation check sets it to 4 or 10, and switch-off clears it.
    /// </summary>
    public int slowAIWait;

    /// <summary>
    /// One-shot flag that keeps the brain on for a single update. MyUpdate clears it as soon as it
    /// is used.
    /// </summary>
    public bool activeNextUpdate;

    /// <summary>
    /// Cached from the NoCowards challenge in StartBrain. It zeroes flee desirability in
    /// GoalArbitrate and makes ReallyMinor dangers ignorable in AssessDanger.
    /// </summary>
    public bool noCowards;

    /// <summary>
    /// Cached from the ThiefNoSteal challenge in StartBrain. It stops Thief agents from starting
    /// the interval steal check in MyUpdate.
    /// </summary>
    public bool thiefNoSteal;

    /// <summary>
    /// Tracks whether TurnOffCollision or TurnOnCollision ran last. MyUpdate uses it to call each
    /// only on a change, and TurnOffCollisionLate checks it after its delay.
    /// </summary>
    public bool collidersEnabled;

    /// <summary>
    /// Guards against starting NearbyChecks twice when both StartBrain and BeginWhenLoaded reach
    /// their start point.
    /// </summary>
    private bool doingNearbyChecks;

    /// <summary>
    /// Working scores shared between GoalArbitrate and AssessDanger. curDesirability is the
    /// candidate being scored, and curDesirability2 the flee score per enemy. highestDesirability
    /// is the best so far in this arbitration.
    /// </summary>
    private float curDesirability;

    private float curDesirability2;

    private float highestDesirability;

    /// <summary>
    /// Best danger found by AssessDanger during one arbitration. GoalArbitrate clears it before
    /// assessing and reads it afterwards.
    /// </summary>
    private Danger topDanger;

    /// <summary>
    /// When set during danger scoring, it forces the FleeDanger score to 0 for this arbitration.
    /// GoalArbitrate resets it before each danger pass.
    /// </summary>
    private bool mustBeZero;

    private List<Danger> dangerCombinedList = new List<Danger>();

    /// <summary>
    /// Scratch goals that hold the winning candidate's target data while GoalArbitrate runs. They
    /// are cleared at the start of each arbitration and are never inserted into the brain. The
    /// switch at the end copies their fields into a freshly built goal.
    /// </summary>
    private GoalBattle tempGoalBattle = new GoalBattle();

    private GoalFlee tempGoalFlee = new GoalFlee();

    private GoalFleeDanger tempGoalFleeDanger = new GoalFleeDanger();

    private GoalTattle tempGoalTattle = new GoalTattle();

    private GoalFollow tempGoalFollow = new GoalFollow();

    private GoalInteract tempGoalInteract = new GoalInteract();

    private GoalWalkToExit tempGoalWalkToExit = new GoalWalkToExit();

    private GoalDoJob tempGoalDoJob = new GoalDoJob();

    private GoalNoiseReact tempGoalNoiseReact = new GoalNoiseReact();

    private GoalWaitForDangerEnd tempGoalWaitForDangerEnd = new GoalWaitForDangerEnd();

    private GoalPatrol tempGoalPatrol = new GoalPatrol();

    private GoalCuriousObject tempGoalCuriousObject = new GoalCuriousObject();

    private GoalInvestigate tempGoalInvestigate = new GoalInvestigate();

    private GoalSteal tempGoalSteal = new GoalSteal();

    private GoalBite tempGoalBite = new GoalBite();

    private GoalCannibalize tempGoalCannibalize = new GoalCannibalize();

    private GoalGoGet tempGoalGoGet = new GoalGoGet();

    private GoalRobotFollow tempGoalRobotFollow = new GoalRobotFollow();

    private GoalRobotClean tempGoalRobotClean = new GoalRobotClean();

    private GoalFindFire tempGoalFindFire = new GoalFindFire();

    private GoalCommitArson tempGoalCommitArson = new GoalCommitArson();

    private GoalGetElectionResults tempGoalGetElectionResults = new GoalGetElectionResults();

    /// <summary>
    /// Clears the start flags and the level-derived flags. Awake and RecycleStart only ever set
    /// chunkStatic and levelTypeNormal to true. Calling this before RecycleStart therefore lets a
    /// reused component drop a previous level's true values. Clearing doingNearbyChecks lets a
    /// later start launch NearbyChecks again.
    /// </summary>
    public void RevertAllVars()
    {
        startedBrain = false;
        chunkStatic = false;
        levelTypeNormal = false;
        slowAIWait = 0;
        doingNearbyChecks = false;
    }

    /// <summary>
    /// Caches components and controller references. gc must be assigned first, because tileInfo and
    /// both level flags are read through it. collidersEnabled starts true, so the first far-away
    /// update in MyUpdate is allowed to call TurnOffCollision.
    /// </summary>
    private void Awake()
    {
        gc = GameController.gameController;
        agent = GetComponent<Agent>();
        brain = GetComponent<Brain>();
        tileInfo = gc.tileInfo;
        go = gameObject;
        tr = transform;
        collidersEnabled = true;
        // A non-empty staticChunk name marks the level static. From then on, MyUpdate's switch-off
        // and far-collider paths are blocked for this agent.
        if (gc.staticChunk != string.Empty)
        {
            chunkStatic = true;
        }
        if (gc.levelType == "Normal")
        {
            levelTypeNormal = true;
        }
    }

    /// <summary>
    /// Re-derives the same flags as Awake for a component that is started again. It only ever sets
    /// them to true, so any stale true from earlier must already have been cleared, for example by
    /// RevertAllVars.
    /// </summary>
    public void RecycleStart()
    {
        collidersEnabled = true;
        if (gc.staticChunk != string.Empty)
        {
            chunkStatic = true;
        }
        if (gc.levelType == "Normal")
        {
            levelTypeNormal = true;
        }
    }

    /// <summary>
    /// Coroutine that polls gc.loadComplete every 0.1 seconds. It then starts NearbyChecks if this
    /// is a player agent with isPlayer exactly 1. doingNearbyChecks keeps this and StartBrain from
    /// running two loops for the same agent.
    /// </summary>
    public IEnumerator BeginWhenLoaded()
    {
        startedBrain = true;
        while (!gc.loadComplete)
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (gc.loadComplete && agent.isPlayer == 1 && !doingNearbyChecks)
        {
            StartCoroutine(NearbyChecks());
            doingNearbyChecks = true;
        }
    }

    public IEnumerator StartBrain(float AIOffset)
    {
        gc = GameController.gameController;
        // Challenge flags are read once per brain start and cached. Later code reads the cached
        // bools rather than searching gc.challenges every tick.
        if (gc.challenges.Contains("NoCowards"))
        {
            noCowards = true;
        }
        else
        {
            noCowards = false;
        }
        if (gc.challenges.Contains("ThiefNoSteal"))
        {
            thiefNoSteal = true;
        }
        else
        {
            thiefNoSteal = false;
        }
        // Every started brain adds 0.016 to the level's running total. For example, 50 brains
        // raise totalAISpeedOffset by 0.8.
        gc.loadLevel.totalAISpeedOffset += 0.016f;
        startedBrain = true;
        // Waits a frame at a time until loadCompleteReally is set, which is a separate flag from
        // the loadComplete that BeginWhenLoaded polls. A further fixed 0.1 second wait follows
        // before registration.
        while (!gc.loadCompleteReally)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.1f);
        gc = GameController.gameController;
        // An agent that was destroyed or deactivated during the wait is skipped entirely. It is
        // never put in an offset group and never starts NearbyChecks.
        if (agent != null && agent.gameObject.activeSelf)
        {
            // Round-robin over six groups: the agent joins the current group, then the index
            // advances. For example, an agent registered at index 5 joins group 5 and the next one
            // wraps to group 0. myAIOffsetGroup keeps the agent's assignment.
            gc.loadLevel.AIOffsetGroups[gc.loadLevel.curAIOffsetGroup].Add(agent);
            agent.myAIOffsetGroup = gc.loadLevel.curAIOffsetGroup;
            gc.loadLevel.curAIOffsetGroup++;
            if (gc.loadLevel.curAIOffsetGroup >= 6)
            {
                gc.loadLevel.curAIOffsetGroup = 0;
            }
            // Called after each registration. MyUpdate treats tileInfo.wallsDirtied as a reason to
            // clear notMovedSinceLastAIUpdate.
            gc.tileInfo.DirtyWalls();
            if (agent.isPlayer == 1 && !doingNearbyChecks)
            {
                StartCoroutine(NearbyChecks());
                doingNearbyChecks = true;
            }
        }
    }

    /// <summary>
    /// One AI tick for this agent. Any owed throttled ticks are spent first. Otherwise it caches
    /// position and angle, tunes multiplayer sync and interpolation, records the last safe ground,
    /// then follows one of four paths. Controlled players stay on. A non-server client that isn't
    /// controlling the agent keeps it on but drops far colliders. Object agents and holograms stay
    /// on. All other agents go through the switch-off, throttle or full-tick decision.
    /// </summary>
    public void MyUpdate()
    {
        // Throttled tick: the current goal keeps running, but there is no arbitration, position
        // refresh or activation check. Dead agents never take this path. The return also skips the
        // previous-state bookkeeping at the end, so the not-moved test compares against the last
        // full tick.
        if (slowAIWait > 0 && !agent.dead)
        {
            slowAIWait--;
            if (brain.Goals.Count > 0)
            {
                brain.Goals[0].Process();
            }
            return;
        }
        // Number of throttled ticks to queue when the agent stays on but no player is inside the
        // InFastAIBounds box: 4 normally, 10 when agentActive is false. For example, a value of 4
        // gives four goal-only ticks and then one full tick.
        int slowWaitTicks = 4;
        if (!agent.agentActive)
        {
            slowWaitTicks = 10;
        }
        // curAngle is refreshed only when the agent is on camera, is flagged as needing it, or is
        // active in multiplayer. Otherwise it keeps its last value, and the not-moved test below
        // then sees an unchanged angle.
        if (agent.onCamera || agent.needsCurAngle || (gc.multiplayerMode && brain.active))
        {
            agent.curAngle = agent.tr.eulerAngles.z;
        }
        if (brain.active)
        {
            agent.curRightAngle = tr.right;
        }
        // Fills curPosition and the separate X/Y floats that the box tests read (InFastAIBounds
        // and the Hobo and Cannibal scans). If reading agent.tr throws, the error is logged and
        // the component's own transform is used instead.
        try
        {
            agent.curPosition = agent.tr.position;
            agent.curPosX = agent.curPosition.x;
            agent.curPosY = agent.curPosition.y;
        }
        catch
        {
            Debug.Log("ERROR GETTING POSITION");
            agent.curPosition = base.transform.position;
            agent.curPosX = agent.curPosition.x;
            agent.curPosY = agent.curPosition.y;
        }
        // notMovedSinceLastAIUpdate can only become true when the walls are not dirtied, the agent
        // was active last update, and it is neither hate-rated nor dead. Position must equal
        // previousPosition and curAngle must equal both previousAngle and previousPreviousAngle.
        // Any turn within the last two full ticks clears it. The tile-data refresh further down
        // reads the result.
        if (gc.tileInfo.wallsDirtied || !agent.previousActiveState || agent.haterated || agent.dead)
        {
            agent.notMovedSinceLastAIUpdate = false;
        }
        else if (agent.previousPosition == agent.curPosition)
        {
            if (agent.previousAngle == agent.curAngle)
            {
                if (agent.previousPreviousAngle == agent.curAngle)
                {
                    agent.notMovedSinceLastAIUpdate = true;
                }
                else
                {
                    agent.notMovedSinceLastAIUpdate = false;
                }
            }
            else
            {
                agent.notMovedSinceLastAIUpdate = false;
            }
        }
        else
        {
            agent.notMovedSinceLastAIUpdate = false;
        }
        // Server side of multiplayer: the network transform sends 8 times a second (interval
        // 0.125) when a player other than the host's own is within 16 units, and once a second
        // otherwise. With only one player in the list, no one is checked and the one-second
        // interval applies.
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            bool noPlayerNearby = true;
            List<Agent> playerAgentList = gc.playerAgentList;
            if (playerAgentList.Count > 1)
            {
                for (int i = 0; i < playerAgentList.Count; i++)
                {
                    Agent otherPlayer = playerAgentList[i];
                    if (otherPlayer.agentID != gc.playerAgent.agentID && Vector2.Distance(otherPlayer.objectMultAgent.netAgent.curPosition, this.agent.curPosition) <= 16f)
                    {
                        noPlayerNearby = false;
                        break;
                    }
                }
            }
            if (noPlayerNearby)
            {
                float farInterval = 1f;
                if (agent.networkTransform.sendInterval != farInterval)
                {
                    agent.networkTransform.sendInterval = farInterval;
                }
            }
            else
            {
                float nearInterval = 1f / 8f;
                if (agent.networkTransform.sendInterval != nearInterval)
                {
                    agent.networkTransform.sendInterval = nearInterval;
                }
            }
        }
        // Interpolation falls as ping rises: 1 - ping/1000*2, clamped to 0.2..1. For example, 150
        // ms gives 0.7, and 400 ms or more gives the 0.2 floor. The server uses each remote
        // player's own clientPing, while a client applies its local player's ping to every other
        // agent.
        if (gc.multiplayerMode && agent != gc.playerAgent && gc.playerAgent != null && agent.networkTransform != null)
        {
            if (gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer)
            {
                agent.networkTransform.interpolateMovement = Mathf.Clamp(1f - agent.clientPing / 1000f * 2f, 0.2f, 1f);
            }
            else if (!gc.serverPlayer)
            {
                agent.networkTransform.interpolateMovement = Mathf.Clamp(1f - gc.playerAgent.clientPing / 1000f * 2f, 0.2f, 1f);
            }
        }
        // Two records of the last safe ground. mostRecentLandPos excludes holes, walls and danger,
        // while the Light pair only excludes holes and walls. Each shifts its old value into the
        // matching "2" field, so the two most recent qualifying positions stay available.
        if (!agent.overHole && !agent.overWall && !agent.overDanger)
        {
            agent.mostRecentLandPos2 = agent.mostRecentLandPos;
            agent.mostRecentLandPos = agent.curPosition;
        }
        if (!agent.overHole && !agent.overWall)
        {
            agent.mostRecentLandPosLight2 = agent.mostRecentLandPosLight;
            agent.mostRecentLandPosLight = agent.curPosition;
        }
        // Player agents in control keep their brain on, and take prisoner from the current tile:
        // the tile's prison value while it is closed, 0 once it has been opened.
        if (agent.isPlayer > 0 && !agent.outOfControl)
        {
            agent.SetBrainActive(active: true);
            if (!agent.curTileData.prisonOpened)
            {
                agent.prisoner = agent.curTileData.prison;
            }
            else
            {
                agent.prisoner = 0;
            }
        }
        else if (!gc.serverPlayer && !gc.clientControlling && !agent.clientOutOfControl)
        {
            // Applies on clients that are not the server and not controlling this agent. The brain
            // stays on, but beyond 16 units from the camera's player the colliders come off,
            // unless the agent is a killer robot, out of control, in a static level, moving faster
            // than 17 units per second or frozen. Returning within 16 units turns them back on.
            agent.SetBrainActive(active: true);
            if (Vector2.Distance(gc.cameraScript.playerAgent.curPosition, agent.curPosition) > 16f)
            {
                if (!agent.killerRobot && !agent.outOfControl && !chunkStatic && collidersEnabled && agent.rb.velocity.magnitude <= 17f && !agent.frozen)
                {
                    TurnOffCollision();
                }
            }
            else if (!collidersEnabled)
            {
                TurnOnCollision();
            }
        }
        else if (agent.objectAgent || agent.hologram)
        {
            // Object agents and holograms stay on unconditionally and skip all of the activation
            // and goal processing below.
            agent.SetBrainActive(active: true);
        }
        else
        {
            // NPC activation decision. canDeactivate says whether the brain may be switched off
            // this tick. If it stays false and every player is outside the InFastAIBounds box,
            // slowAIWait is set so the next ticks only process the current goal. Co-op and
            // four-player branches run only after loadComplete, and until then canDeactivate stays
            // false.
            bool canDeactivate = false;
            // Multiplayer: starts true and is cleared by the first player for whom the agent is
            // agentActive or within 16 units of that player. It is also cleared (unless testMe)
            // when that player's nearbyChunks contains this agent's chunk. With an empty player
            // list it stays true.
            if (gc.multiplayerMode)
            {
                canDeactivate = true;
                List<Agent> players = gc.playerAgentList;
                for (int j = 0; j < players.Count; j++)
                {
                    Agent player = players[j];
                    if (agent.agentActive)
                    {
                        canDeactivate = false;
                        break;
                    }
                    if (Vector2.Distance(agent.curPosition, player.curPosition) <= 16f)
                    {
                        canDeactivate = false;
                        break;
                    }
                    if (!gc.testMe && ContainsNearbyChunksAgents(player))
                    {
                        canDeactivate = false;
                        break;
                    }
                }
                if (!canDeactivate)
                {
                    bool inFastBounds = false;
                    for (int k = 0; k < players.Count; k++)
                    {
                        Agent myPlayer = players[k];
                        if (InFastAIBounds(myPlayer))
                        {
                            inFastBounds = true;
                            break;
                        }
                    }
                    if (!inFastBounds)
                    {
                        slowAIWait = slowWaitTicks;
                    }
                }
            }
            else if (!gc.coopMode && !gc.fourPlayerMode)
            {
                // Single player: switch-off needs the agent not agentActive, more than 16 units
                // from the player, and (unless testMe) absent from the player's nearbyChunks.
                // Example: agent at (0,0) and player at (14,3). The distance is about 14.3, so the
                // agent stays on. The player is outside the ±13 horizontal box, so slowAIWait is
                // set.
                if (agent.agentActive)
                {
                    canDeactivate = false;
                }
                else if (Vector2.Distance(agent.curPosition, gc.playerAgent.curPosition) > 16f)
                {
                    if (gc.testMe)
                    {
                        canDeactivate = true;
                    }
                    else if (!ContainsNearbyChunksAgents(gc.playerAgent))
                    {
                        canDeactivate = true;
                    }
                }
                if (!canDeactivate && !InFastAIBounds(gc.playerAgent))
                {
                    slowAIWait = slowWaitTicks;
                }
            }
            else if (gc.coopMode && gc.loadComplete)
            {
                // Co-op: the single-player test has to pass for both playerAgent and playerAgent2.
                // Failing it for either player keeps the agent on. Throttling needs both players
                // outside the fast box.
                if (agent.agentActive)
                {
                    canDeactivate = false;
                }
                else
                {
                    canDeactivate = true;
                    if (canDeactivate)
                    {
                        if (Vector2.Distance(agent.curPosition, gc.playerAgent.curPosition) > 16f)
                        {
                            if (gc.testMe)
                            {
                                canDeactivate = true;
                            }
                            else if (!ContainsNearbyChunksAgents(gc.playerAgent))
                            {
                                canDeactivate = true;
                            }
                            else
                            {
                                canDeactivate = false;
                            }
                        }
                        else
                        {
                            canDeactivate = false;
                        }
                    }
                    if (canDeactivate)
                    {
                        if (Vector2.Distance(agent.curPosition, gc.playerAgent2.curPosition) > 16f)
                        {
                            if (gc.testMe)
                            {
                                canDeactivate = true;
                            }
                            else if (!ContainsNearbyChunksAgents(gc.playerAgent2))
                            {
                                canDeactivate = true;
                            }
                            else
                            {
                                canDeactivate = false;
                            }
                        }
                        else
                        {
                            canDeactivate = false;
                        }
                    }
                }
                if (!canDeactivate && !InFastAIBounds(gc.playerAgent) && !InFastAIBounds(gc.playerAgent2))
                {
                    slowAIWait = slowWaitTicks;
                }
            }
            else if (gc.fourPlayerMode && gc.loadComplete)
            {
                // Four-player: the same test chained over players 1 to 4, stopping at the first
                // player who keeps the agent on. Player 4 is left out in a three-player session.
                if (agent.agentActive)
                {
                    canDeactivate = false;
                }
                else
                {
                    canDeactivate = true;
                    if (canDeactivate)
                    {
                        if (Vector2.Distance(agent.curPosition, gc.playerAgent.curPosition) > 16f)
                        {
                            if (gc.testMe)
                            {
                                canDeactivate = true;
                            }
                            else if (!ContainsNearbyChunksAgents(gc.playerAgent))
                            {
                                canDeactivate = true;
                            }
                            else
                            {
                                canDeactivate = false;
                            }
                        }
                        else
                        {
                            canDeactivate = false;
                        }
                    }
                    if (canDeactivate)
                    {
                        if (Vector2.Distance(agent.curPosition, gc.playerAgent2.curPosition) > 16f)
                        {
                            if (gc.testMe)
                            {
                                canDeactivate = true;
                            }
                            else if (!ContainsNearbyChunksAgents(gc.playerAgent2))
                            {
                                canDeactivate = true;
                            }
                            else
                            {
                                canDeactivate = false;
                            }
                        }
                        else
                        {
                            canDeactivate = false;
                        }
                    }
                    if (canDeactivate)
                    {
                        if (Vector2.Distance(agent.curPosition, gc.playerAgent3.curPosition) > 16f)
                        {
                            if (gc.testMe)
                            {
                                canDeactivate = true;
                            }
                            else if (!ContainsNearbyChunksAgents(gc.playerAgent3))
                            {
                                canDeactivate = true;
                            }
                            else
                            {
                                canDeactivate = false;
                            }
                        }
                        else
                        {
                            canDeactivate = false;
                        }
                    }
                    if (canDeactivate && !gc.sessionDataBig.threePlayer)
                    {
                        if (Vector2.Distance(agent.curPosition, gc.playerAgent4.curPosition) > 16f)
                        {
                            if (gc.testMe)
                            {
                                canDeactivate = true;
                            }
                            else if (!ContainsNearbyChunksAgents(gc.playerAgent4))
                            {
                                canDeactivate = true;
                            }
                            else
                            {
                                canDeactivate = false;
                            }
                        }
                        else
                        {
                            canDeactivate = false;
                        }
                    }
                }
                if (!canDeactivate && !InFastAIBounds(gc.playerAgent) && !InFastAIBounds(gc.playerAgent2) && !InFastAIBounds(gc.playerAgent3) && !gc.sessionDataBig.threePlayer && !InFastAIBounds(gc.playerAgent4))
                {
                    slowAIWait = slowWaitTicks;
                }
            }
            // A gang member stays on while any other member of the same gang still has an active
            // brain. This check runs only after loadCompleteReally.
            if (canDeactivate && agent.gang != 0 && gc.loadCompleteReally)
            {
                for (int l = 0; l < agent.gangMembers.Count; l++)
                {
                    Agent gangMember = agent.gangMembers[l];
                    if (gangMember.agentID != agent.agentID && gangMember.brain.active && gangMember.gang == agent.gang)
                    {
                        canDeactivate = false;
                        break;
                    }
                }
            }
            // Agents whose default goal is Investigate are never switched off here.
            if (canDeactivate && agent.defaultGoalCode == goalType.Investigate)
            {
                canDeactivate = false;
            }
            // One-shot override: it keeps the brain on for this tick and is cleared immediately,
            // so it must be set again to hold the agent on for longer.
            if (activeNextUpdate)
            {
                activeNextUpdate = false;
                canDeactivate = false;
            }
            // Switch-off path, only for agents that are not killer robots, are in control, are in
            // a non-static level, and are not pathing (pathing == 0). slowAIWait is reset so that
            // reactivation starts with a full tick. The server also drops colliders when the agent
            // is slower than 17 and not frozen. The return skips the previous-state bookkeeping at
            // the end.
            if (canDeactivate && !agent.killerRobot && !agent.outOfControl && !chunkStatic && agent.pathing == 0)
            {
                agent.SetBrainActive(active: false);
                slowAIWait = 0;
                if (gc.serverPlayer && collidersEnabled && agent.rb.velocity.magnitude <= 17f && !agent.frozen)
                {
                    TurnOffCollision();
                }
                return;
            }
            // The agent stays on, so colliders removed by an earlier switch-off or far-away check
            // are restored before its goal runs.
            if (!collidersEnabled)
            {
                TurnOnCollision();
            }
            // Full AI tick, only for agents that are alive, not frozen, not being bitten, not
            // charging forward and not hidden. canWarn is cleared every tick so that
            // GoalArbitrate's gang step can choose it fresh.
            if (!agent.dead && !agent.frozen && !agent.hasGettingBitByAgent && !agent.chargingForward && !agent.oma.hidden)
            {
                agent.SetBrainActive(active: true);
                agent.canWarn = null;
                agent.canWarnBestDist = 100000f;
                // Copied before the tile refresh just below, so curChunk and curOwnerTile reflect
                // the tile data from the previous lookup.
                agent.curChunk = agent.curTileData.chunkID;
                agent.curOwnerTile = agent.curTileData.owner;
                // Tile data is re-read only on ticks where slowAIWait was just set and the agent
                // has moved. MyUpdate refreshes curTileData at no other point.
                if (slowAIWait > 0 && !agent.notMovedSinceLastAIUpdate)
                {
                    agent.curTileData = gc.tileInfo.GetTileDataAndNearWater(agent, agent.curPosition);
                }
                // GoalArbitrate and Process both index brain.Goals[0], so an empty list gets a
                // plain Goal placeholder before either runs.
                if (brain.Goals.Count == 0)
                {
                    Goal firstGoal = new Goal();
                    brain.Goals.Add(firstGoal);
                }
                // Records a sighting for every agent in gc.lastSawAgentList except this one. Any
                // exception is swallowed, so a bad entry cannot abort the tick.
                try
                {
                    List<Agent> lastSawAgentList = gc.lastSawAgentList;
                    for (int m = 0; m < lastSawAgentList.Count; m++)
                    {
                        Agent sawAgent = lastSawAgentList[m];
                        if (sawAgent.agentID != agent.agentID)
                        {
                            agent.relationships.LastSaw(sawAgent);
                        }
                    }
                }
                catch
                {
                }
                // Interval scans for a few agent types, driven by losCheckAtIntervalsTime, which
                // grows by one per full tick. Hobo and Cannibal act when it passes 8, and Thief
                // and Vampire when it passes 9; each resets it to 0. losCheckAtIntervalsList is
                // cleared whenever the counter passes 9.
                if (agent.losCheckAtIntervals && agent.isPlayer == 0)
                {
                    agent.losCheckAtIntervalsTime++;
                    if (agent.losCheckAtIntervalsTime > 8)
                    {
                        // A Hobo without an employer looks for money inside the strict box ±5
                        // around it. The money must be in the same prison and in the same chunk
                        // when imprisoned, not fallen into a hole, not flagged
                        // dontStealFromGround, and in line of sight. A match saves the old default
                        // goal and switches to GoGet, which GoalArbitrate scores at 10.
                        if (agent.agentName == "Hobo")
                        {
                            agent.losCheckAtIntervalsTime = 0;
                            if (!agent.hasEmployer)
                            {
                                List<Item> moneyList = gc.moneyList;
                                int moneyIndex = 0;
                                while (moneyIndex < moneyList.Count)
                                {
                                    Item money = moneyList[moneyIndex];
                                    // A failing item only advances the index. The break after a
                                    // match means just the first qualifying item in gc.moneyList
                                    // is taken.
                                    if (money.fellInHole || money.curTileData.prison != agent.curTileData.prison || money.dontStealFromGround || ((agent.curTileData.prison > 0 && agent.curTileData.chunkID != money.curTileData.chunkID) || !(agent.curPosX - 5f < money.curPosition.x) || !(agent.curPosX + 5f > money.curPosition.x) || !(agent.curPosY - 5f < money.curPosition.y) || !(agent.curPosY + 5f > money.curPosition.y) || !agent.movement.HasLOSObjectNormal(money)))
                                    {
                                        moneyIndex++;
                                        continue;
                                    }
                                    agent.SetPreviousDefaultGoal(agent.defaultGoal);
                                    agent.SetDefaultGoal("GoGet");
                                    agent.SetGoGettingTarget(money);
                                    agent.stoleStuff = true;
                                    break;
                                }
                            }
                        }
                        else if (agent.agentName == "Cannibal")
                        {
                            // A Cannibal scans when it has no employer or its health is 15 or
                            // lower. Targets must be truly dead and not resurrecting, ghost,
                            // vanished, inhuman, uncannibalizable, being bitten, arrested,
                            // invisible, burning, or a knocked-out Cannibal. They must also share
                            // the prison value (and chunk when imprisoned), lie within ±5 and be
                            // visible, and the Cannibal itself must have no slave owners.
                            agent.losCheckAtIntervalsTime = 0;
                            if (!agent.hasEmployer || !(agent.health > 15f))
                            {
                                List<Agent> deadAgentList = gc.deadAgentList;
                                int deadIndex = 0;
                                while (deadIndex < deadAgentList.Count)
                                {
                                    Agent deadAgent = deadAgentList[deadIndex];
                                    try
                                    {
                                        // A match stores the previous default goal, sets
                                        // Cannibalize with this target, and turns off further
                                        // interval scans.
                                        if (!deadAgent.dead || deadAgent.resurrect || deadAgent.ghost || deadAgent.disappeared || deadAgent.inhuman || deadAgent.cantCannibalize || deadAgent.hasGettingBitByAgent || agent.prisoner != deadAgent.prisoner || agent.slaveOwners.Count != 0 || ((agent.prisoner > 0 && agent.curTileData.chunkID != deadAgent.curTileData.chunkID) || (deadAgent.agentName == "Cannibal" && deadAgent.KnockedOut())) || (deadAgent.arrested || deadAgent.invisible || !(agent.curPosX - 5f < deadAgent.curPosX) || !(agent.curPosX + 5f > deadAgent.curPosX) || !(agent.curPosY - 5f < deadAgent.curPosY) || !(agent.curPosY + 5f > deadAgent.curPosY) || !agent.movement.HasLOSAgent(deadAgent) || !(deadAgent.fire == null)))
                                        {
                                            deadIndex++;
                                            continue;
                                        }
                                        agent.SetPreviousDefaultGoal(agent.defaultGoal);
                                        agent.SetDefaultGoal("Cannibalize");
                                        agent.SetCannibalizingTarget(deadAgent);
                                        agent.losCheckAtIntervals = false;
                                    }
                                    catch
                                    {
                                        UnityEngine.Debug.LogError("Cannibalize Error: " + agent + " - " + deadAgent);
                                    }
                                    // This break ends the scan after the first candidate that
                                    // either matches or throws. Exceptions are logged rather than
                                    // propagated.
                                    break;
                                }
                            }
                        }
                    }
                    if (agent.losCheckAtIntervalsTime > 9)
                    {
                        // A Thief without an employer checks the agents queued in
                        // losCheckAtIntervalsList. A target qualifies when its relationship
                        // distance is under 4 and it has neither HonorAmongThieves trait. The
                        // relationship must not be Aligned, Loyal, Friendly or Hostile. The thief
                        // must be unowned, share the prison value (and chunk when imprisoned), and
                        // the target must be visible and not being arrested.
                        if (agent.agentName == "Thief" && !thiefNoSteal)
                        {
                            agent.losCheckAtIntervalsTime = 0;
                            if (!agent.hasEmployer)
                            {
                                for (int n = 0; n < agent.losCheckAtIntervalsList.Count; n++)
                                {
                                    Agent stealTarget = agent.losCheckAtIntervalsList[n];
                                    Relationship relationship = agent.relationships.GetRelationship(stealTarget);
                                    if (relationship.distance < 4f && !stealTarget.statusEffects.hasTrait("HonorAmongThieves") && !stealTarget.statusEffects.hasTrait("HonorAmongThieves2") && relationship.relTypeCode != relStatus.Aligned && relationship.relTypeCode != relStatus.Loyal && relationship.relTypeCode != relStatus.Friendly && relationship.relTypeCode != relStatus.Hostile && agent.slaveOwners.Count == 0 && agent.prisoner == stealTarget.prisoner && !stealTarget.invisible && !stealTarget.disappeared && (agent.prisoner <= 0 || agent.curTileData.chunkID == stealTarget.curTileData.chunkID) && !stealTarget.hasGettingArrestedByAgent)
                                    {
                                        // The first match starts a Steal default goal and stops
                                        // the interval scans. It also sets noEnforcerAlert and
                                        // mustBeGuilty. The old default goal is not stored here.
                                        agent.SetDefaultGoal("Steal");
                                        agent.SetStealingFromAgent(stealTarget);
                                        agent.losCheckAtIntervals = false;
                                        agent.noEnforcerAlert = true;
                                        agent.oma.mustBeGuilty = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (agent.agentName == "Vampire")
                        {
                            // A Vampire scans when it has no employer or its health is 15 or
                            // lower, using a radius of 5. Targets must be a non-player or this
                            // machine's local player, and not a Vampire, dizzy, dead, ghost,
                            // hologram, inhuman, zombified, vanished, being bitten or being
                            // arrested. A match also flags oma.hasAttacked.
                            agent.losCheckAtIntervalsTime = 0;
                            if (!agent.hasEmployer || !(agent.health > 15f))
                            {
                                for (int biteIndex = 0; biteIndex < agent.losCheckAtIntervalsList.Count; biteIndex++)
                                {
                                    Agent biteTarget = agent.losCheckAtIntervalsList[biteIndex];
                                    Relationship biteRel = agent.relationships.GetRelationship(biteTarget);
                                    if (biteRel.distance < 5f && biteRel.relTypeCode != relStatus.Aligned && biteRel.relTypeCode != relStatus.Loyal && biteRel.relTypeCode != relStatus.Friendly && biteRel.relTypeCode != relStatus.Hostile && biteTarget.agentName != "Vampire" && !biteTarget.hasGettingBitByAgent && !biteTarget.dizzy && (biteTarget.localPlayer || biteTarget.isPlayer == 0) && agent.prisoner == biteTarget.prisoner && !biteTarget.invisible && agent.slaveOwners.Count == 0 && (agent.prisoner <= 0 || agent.curTileData.chunkID == biteTarget.curTileData.chunkID) && !biteTarget.hasGettingArrestedByAgent && !biteTarget.dead && !biteTarget.ghost && !biteTarget.hologram && !biteTarget.disappeared && !biteTarget.inhuman && !biteTarget.zombified)
                                    {
                                        agent.SetPreviousDefaultGoal(agent.defaultGoal);
                                        agent.SetDefaultGoal("Bite");
                                        agent.SetBitingTarget(biteTarget);
                                        agent.losCheckAtIntervals = false;
                                        agent.noEnforcerAlert = true;
                                        agent.oma.mustBeGuilty = true;
                                        agent.oma.hasAttacked = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // The queued candidates are dropped once a scan step has passed 9, so the
                        // next scan only sees agents queued after this point.
                        agent.losCheckAtIntervalsList.Clear();
                    }
                }
                // Arbitration and goal processing wait for gc.loadComplete. Before that, a full
                // tick only refreshes state and sightings.
                if (gc.loadComplete)
                {
                    GoalArbitrate();
                    brain.Goals[0].Process();
                }
            }
            else if (agent.oma.hidden)
            {
                // A hidden agent keeps its brain on and records sightings, but does not arbitrate
                // or process goals in this branch. Its ambush check runs in the block below.
                agent.SetBrainActive(active: true);
                if (brain.Goals.Count == 0)
                {
                    Goal hiddenGoal = new Goal();
                    brain.Goals.Add(hiddenGoal);
                }
                try
                {
                    List<Agent> lastSawAgentList4 = gc.lastSawAgentList;
                    for (int sawIndex = 0; sawIndex < lastSawAgentList4.Count; sawIndex++)
                    {
                        Agent seenAgent = lastSawAgentList4[sawIndex];
                        if (seenAgent.agentID != agent.agentID)
                        {
                            agent.relationships.LastSaw(seenAgent);
                        }
                    }
                }
                catch
                {
                }
            }
            // Side effects for agents on this activation path whose brain ended active, skipped
            // during cinematics.
            if (brain.active && !gc.cinematic)
            {
                // A loud, non-ghost agent moving faster than 2 units per second makes a volume 0.5
                // "Normal" noise at its position on every such tick, on the server only.
                if (agent.loud && !agent.ghost)
                {
                    if (agent.rb.velocity.magnitude > 2f && gc.serverPlayer)
                    {
                        gc.spawnerMain.SpawnNoise(agent.curPosition, 0.5f, agent, "Normal", agent);
                    }
                }
                // The mayor writes each player's distance to it, and whether that player has
                // 360-degree sight of it, into the player's own fields every active tick.
                if (agent.isMayor)
                {
                    for (int playerIndex = 0; playerIndex < gc.playerAgentList.Count; playerIndex++)
                    {
                        Agent player = gc.playerAgentList[playerIndex];
                        player.distanceFromMayor = Vector2.Distance(player.curPosition, agent.curPosition);
                        player.hasLosMayor = player.movement.HasLOSAgent360(agent);
                    }
                }
                // On the server, a hidden non-player agent breaks cover when a player it can see
                // is within 3 units. Exceptions: a Thief facing a player with either
                // HonorAmongThieves trait, a Cannibal facing a non-hostile player, or an Aligned,
                // Loyal or Friendly relationship. Thieves then steal from that player, and others
                // add 5 hate.
                if (gc.serverPlayer && agent.oma.hidden && agent.isPlayer == 0)
                {
                    List<Agent> activeBrainAgentList = gc.activeBrainAgentList;
                    for (int activeIndex = 0; activeIndex < activeBrainAgentList.Count; activeIndex++)
                    {
                        Agent nearbyAgent = activeBrainAgentList[activeIndex];
                        if (agent.agentID != nearbyAgent.agentID && !nearbyAgent.dead && !nearbyAgent.ghost && !nearbyAgent.invisible && agent.prisoner == nearbyAgent.prisoner)
                        {
                            Relationship nearbyRel = agent.relationships.GetRelationship(nearbyAgent);
                            if (nearbyAgent.isPlayer != 0 && Vector2.Distance(nearbyAgent.curPosition, agent.curPosition) < 3f && agent.movement.HasLOSObject360(nearbyAgent) && ((agent.agentName != "Thief" || !nearbyAgent.statusEffects.hasTrait("HonorAmongThieves")) && (agent.agentName != "Thief" || !nearbyAgent.statusEffects.hasTrait("HonorAmongThieves2")) && ((agent.agentName != "Cannibal" || nearbyRel.relTypeCode == relStatus.Hostile) && nearbyRel.relTypeCode != relStatus.Aligned && nearbyRel.relTypeCode != relStatus.Loyal && nearbyRel.relTypeCode != relStatus.Friendly)))
                            {
                                Manhole manhole = agent.hiddenInObject as Manhole;
                                agent.statusEffects.BecomeNotHidden();
                                if (nearbyAgent.underBox)
                                {
                                    nearbyRel.sawUnderBox = true;
                                }
                                if (agent.agentName == "Thief")
                                {
                                    agent.SetDefaultGoal("Steal");
                                    agent.SetStealingFromAgent(nearbyAgent);
                                }
                                else
                                {
                                    agent.relationships.AddRelHate(nearbyAgent, 5);
                                }
                                agent.movement.RotateToObjectTr(nearbyAgent);
                                // Hiders that are not in a Manhole just turn to face the player.
                                // Only a Manhole hider goes on to leap.
                                if (manhole == null)
                                {
                                    continue;
                                }
                                // The leap aims from this agent to the player at speed 8 with
                                // pathing set to 1. The player becomes both the final destination
                                // position and object, the agent jumps, and the manhole reappears.
                                agent.jumpDirection = nearbyAgent.tr.position - tr.position;
                                agent.jumpSpeed = 8f;
                                agent.pathing = 1;
                                agent.SetFinalDestPosition(nearbyAgent.curPosition);
                                agent.SetFinalDestObject(nearbyAgent);
                                agent.noEnforcerAlert = true;
                                agent.oma.mustBeGuilty = true;
                                agent.Jump();
                                manhole.HoleAppear();
                            }
                        }
                    }
                }
            }
            // Slave helmet range check: finds the nearest non-teleporting owner. If that owner is
            // over 17 units away, and at least one owner was measured so the 10000 sentinel was
            // replaced, the helmet is destroyed and the agent takes 200 damage credited to the
            // first owner. The check is skipped while teleporting, fallen into a hole or in a
            // cinematic.
            if (agent.slaveOwners.Count > 0 && !agent.teleporting && !agent.FellInHole() && !gc.cinematic)
            {
                float closestOwnerDist = 10000f;
                List<Agent> slaveOwners = agent.slaveOwners;
                for (int ownerIndex = 0; ownerIndex < slaveOwners.Count; ownerIndex++)
                {
                    Agent owner = slaveOwners[ownerIndex];
                    if (agent.tr != null && owner.tr != null)
                    {
                        float ownerDist = Vector2.Distance(agent.tr.position, owner.tr.position);
                        if (ownerDist < closestOwnerDist && !owner.teleporting)
                        {
                            closestOwnerDist = ownerDist;
                        }
                    }
                }
                if (closestOwnerDist > 17f && closestOwnerDist != 10000f)
                {
                    // With Resurrection, the slave first turns Hateful with 5 hate toward every
                    // owner, and an agent named "Slave" switches to WanderFar. The helmet item is
                    // then destroyed both remotely and in the inventory.
                    if (agent.inventory.HasItem("SlaveHelmet"))
                    {
                        if (agent.statusEffects.hasStatusEffect("Resurrection"))
                        {
                            for (int hateIndex = 0; hateIndex < slaveOwners.Count; hateIndex++)
                            {
                                agent.relationships.SetRel(slaveOwners[hateIndex], "Hateful");
                                agent.relationships.SetRelHate(slaveOwners[hateIndex], 5);
                            }
                            if (agent.agentName == "Slave")
                            {
                                agent.SetDefaultGoal("WanderFar");
                            }
                        }
                        agent.DestroySlaveHelmetRemote(agent.inventory.FindItem("SlaveHelmet").tiedToItemCode);
                        agent.inventory.DestroyItem(agent.inventory.FindItem("SlaveHelmet"));
                    }
                    if (slaveOwners.Count > 0)
                    {
                        agent.lastHitByAgent = slaveOwners[0];
                        agent.justHitByAgent2 = slaveOwners[0];
                        agent.deathKiller = slaveOwners[0].agentName;
                    }
                    // A remote player agent on the server takes the 200 damage through an RPC.
                    // Every other case changes health directly.
                    if (gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer)
                    {
                        agent.objectMult.CallRpcChangeHealthFromServer(-200);
                    }
                    else
                    {
                        agent.statusEffects.ChangeHealth(-200f);
                    }
                    // If owners remain after the damage, a resurrecting slave turns on the first
                    // owner and drops its head armor. Otherwise an explosion spawns at its
                    // position: "Big" when the first owner has BiggerSlaveHelmetExplosions or is a
                    // Slavemaster using its super special ability, "Normal" otherwise. The owner
                    // list is then cleared and ChangeSlaveOwners is called.
                    if (agent.slaveOwners.Count > 0)
                    {
                        if (agent.statusEffects.hasStatusEffect("Resurrection"))
                        {
                            agent.relationships.SetRel(agent.slaveOwners[0], "Hateful");
                            agent.relationships.SetRelHate(agent.slaveOwners[0], 5);
                            agent.inventory.UnequipArmorHead();
                        }
                        else
                        {
                            Debug.Log("Slave Helmet Explosion 1: " + agent + " - " + agent.slaveOwners[0]);
                            if (agent.slaveOwners[0].statusEffects.hasTrait("BiggerSlaveHelmetExplosions") || (agent.slaveOwners[0].oma.superSpecialAbility && agent.slaveOwners[0].agentName == "Slavemaster"))
                            {
                                gc.spawnerMain.SpawnExplosion(agent.slaveOwners[0], agent.tr.position, "Big", chainReaction: true);
                            }
                            else
                            {
                                gc.spawnerMain.SpawnExplosion(agent.slaveOwners[0], agent.tr.position, "Normal", chainReaction: true);
                            }
                        }
                        agent.slaveOwners.Clear();
                        gc.playerAgent.objectMult.ChangeSlaveOwners(agent);
                    }
                }
            }
        }
        // Saved for the next full tick's not-moved test. previousPreviousAngle takes the old
        // previousAngle before that is overwritten, which gives the two-tick angle history the
        // test compares. justGotUp is cleared only after GoalArbitrate has read it.
        agent.previousActiveState = agent.brain.active;
        agent.previousPosition = agent.curPosition;
        agent.previousPreviousAngle = agent.previousAngle;
        agent.previousAngle = agent.curAngle;
        agent.justGotUp = false;
    }

    /// <summary>
    /// Endless coroutine on a player agent's component. Each pass clears every player's
    /// nearbyChunks and the object slots, then (unless testMe) rebuilds them per player with
    /// DoObjectChecks and adds fire chunks. After loadCompleteReally it turns each level object's
    /// colliders, physics, lights and particles on or off by player distance. Passes repeat every
    /// 0.1 seconds with Rogue Vision, which also runs RogueVisionChecks, and every 0.4 seconds
    /// without.
    /// </summary>
    public IEnumerator NearbyChecks()
    {
        while (true)
        {
            // Before loadComplete it waits a single frame and tries again.
            if (!gc.loadComplete)
            {
                yield return null;
                continue;
            }
            // Clearing and rebuilding happen in the same pass with no yield between them, so
            // MyUpdate never sees half-built lists. Under testMe the lists stay empty, which
            // matches MyUpdate skipping ContainsNearbyChunksAgents in that mode.
            agent.nearbyChunks.Clear();
            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.playerAgent2.nearbyChunks.Clear();
                if (gc.fourPlayerMode)
                {
                    gc.playerAgent3.nearbyChunks.Clear();
                    if (!gc.sessionDataBig.threePlayer)
                    {
                        gc.playerAgent4.nearbyChunks.Clear();
                    }
                }
            }
            else if (gc.multiplayerMode)
            {
                // In multiplayer, every other player's list is cleared too. Null entries and this
                // agent are skipped.
                List<Agent> playerAgentList = gc.playerAgentList;
                for (int j = 0; j < playerAgentList.Count; j++)
                {
                    Agent player = playerAgentList[j];
                    if (player != null && player.agentID != agent.agentID)
                    {
                        player.nearbyChunks.Clear();
                    }
                }
            }
            nearbyChunksObjects.Clear();
            // -1 marks a free slot for SetNearbyChunksObjects, so every slot is reset before the
            // chunks are gathered again.
            if (!gc.testMe)
            {
                nearbyChunksObjects1 = -1;
                nearbyChunksObjects2 = -1;
                nearbyChunksObjects3 = -1;
                nearbyChunksObjects4 = -1;
                nearbyChunksObjects5 = -1;
                nearbyChunksObjects6 = -1;
                nearbyChunksObjects7 = -1;
                nearbyChunksObjects8 = -1;
                nearbyChunksObjects9 = -1;
                nearbyChunksObjects10 = -1;
                nearbyChunksObjects11 = -1;
                nearbyChunksObjects12 = -1;
                nearbyChunksObjects13 = -1;
                nearbyChunksObjects14 = -1;
                nearbyChunksObjects15 = -1;
                nearbyChunksObjects16 = -1;
                nearbyChunksObjects17 = -1;
                nearbyChunksObjects18 = -1;
                // This agent's own chunks are always gathered, followed by the other local players
                // in co-op or four-player mode.
                DoObjectChecks(agent);
                if (gc.coopMode || gc.fourPlayerMode)
                {
                    DoObjectChecks(gc.playerAgent2);
                    if (gc.fourPlayerMode)
                    {
                        DoObjectChecks(gc.playerAgent3);
                        if (!gc.sessionDataBig.threePlayer)
                        {
                            DoObjectChecks(gc.playerAgent4);
                        }
                    }
                }
                else if (gc.multiplayerMode)
                {
                    // The server gathers chunks for every other player. A client only gathers for
                    // its own player, or for the camera's player once its own player has finished
                    // the level.
                    if (gc.serverPlayer)
                    {
                        List<Agent> playerAgentList2 = gc.playerAgentList;
                        for (int k = 0; k < playerAgentList2.Count; k++)
                        {
                            Agent otherPlayer = gc.playerAgentList[k];
                            if (otherPlayer != null && otherPlayer.agentID != agent.agentID)
                            {
                                DoObjectChecks(otherPlayer);
                            }
                        }
                    }
                    else if (gc.playerAgent.finishedLevel)
                    {
                        DoObjectChecks(gc.cameraScript.playerAgent);
                    }
                    else
                    {
                        DoObjectChecks(gc.playerAgent);
                    }
                }
                // Each fire reserves the chunk it belongs to, taken from its object's
                // startingChunk or else its agent's curChunk. A fire with neither is skipped, and
                // errors are logged per fire.
                for (int l = 0; l < gc.firesList.Count; l++)
                {
                    Fire fire = gc.firesList[l];
                    try
                    {
                        if (fire.objectReal != null)
                        {
                            SetNearbyChunksObjects(fire.objectReal.startingChunk);
                        }
                        else if (fire.agent != null)
                        {
                            SetNearbyChunksObjects(fire.agent.curChunk);
                        }
                    }
                    catch
                    {
                        Debug.LogError("NearbyChecks error updating fire: " + fire);
                    }
                }
            }
            // Object activation waits for loadCompleteReally and runs even under testMe, because
            // it reads player positions directly instead of the chunk slots.
            if (gc.loadCompleteReally)
            {
                for (int m = 0; m < gc.objectRealList.Count; m++)
                {
                    ObjectReal objectReal = gc.objectRealList[m];
                    try
                    {
                        // The server takes the destroyed state from ora._destroyed, and clients
                        // take it from objectReal.destroyed.
                        bool isDestroyed = objectReal.ora._destroyed;
                        if (!gc.serverPlayer)
                        {
                            isDestroyed = objectReal.destroyed;
                        }
                        // An ordinary object is active when a player is inside the ±16 box around
                        // it, the level is static or not Normal, or it is a quest object.
                        // Components are toggled only on a change of state or on the first pass
                        // (setInitialActiveness false). Objects already in the right state
                        // therefore cost only the box test.
                        if (!objectReal.collidersDontDisappear && !isDestroyed)
                        {
                            bool isNearby = false;
                            isNearby = ContainsNearbyChunksObjects(objectReal);
                            if (isNearby || chunkStatic || !levelTypeNormal || objectReal.isQuestObject)
                            {
                                if (!objectReal.activeObject || !objectReal.setInitialActiveness)
                                {
                                    if (objectReal.hasHitbox)
                                    {
                                        objectReal.objectHitbox.enabled = true;
                                    }
                                    if (objectReal.lightTemp != null)
                                    {
                                        objectReal.lightTemp.animator.enabled = true;
                                    }
                                    // Objects with a rigidbody resume physics only when
                                    // simulatedRb is set. Otherwise SimulateRb(false) keeps them
                                    // unsimulated, but they are still marked active.
                                    if (objectReal.rb != null)
                                    {
                                        objectReal.activeObject = true;
                                        if (objectReal.simulatedRb)
                                        {
                                            objectReal.SimulateRb(sim: true);
                                        }
                                        else
                                        {
                                            objectReal.SimulateRb(sim: false);
                                        }
                                    }
                                    if (objectReal.hasDanger)
                                    {
                                        objectReal.danger.dangerCollider.enabled = true;
                                    }
                                    if (objectReal.dangerHelper != null && objectReal.dangerHelper.hasDanger)
                                    {
                                        objectReal.dangerHelper.danger.dangerCollider.enabled = true;
                                    }
                                    if (objectReal.myParticleSystem != null && objectReal.ora.hasParticleEffect)
                                    {
                                        ParticleSystem.EmissionModule emission2 = objectReal.myParticleSystem.emission;
                                        emission2.enabled = true;
                                    }
                                    objectReal.setInitialActiveness = true;
                                    // objectRealListActive tracks the objects turned on here.
                                    // GoalArbitrate's arson search picks its candidates from this
                                    // list.
                                    gc.objectRealListActive.Add(objectReal);
                                }
                                objectReal.activeObject = true;
                            }
                            else
                            {
                                // Switch-off mirrors switch-on, with three differences: the hitbox
                                // stays enabled while the object is being attacked, particles stop
                                // whether or not hasParticleEffect is set, and onCamera is
                                // cleared.
                                if (objectReal.activeObject || !objectReal.setInitialActiveness)
                                {
                                    if (objectReal.hasHitbox && !objectReal.beingAttacked)
                                    {
                                        objectReal.objectHitbox.enabled = false;
                                    }
                                    if (objectReal.lightTemp != null)
                                    {
                                        objectReal.lightTemp.animator.enabled = false;
                                    }
                                    if (objectReal.rb != null)
                                    {
                                        objectReal.activeObject = false;
                                        objectReal.SimulateRb(sim: false);
                                    }
                                    if (objectReal.hasDanger)
                                    {
                                        objectReal.danger.dangerCollider.enabled = false;
                                    }
                                    if (objectReal.dangerHelper != null && objectReal.dangerHelper.hasDanger)
                                    {
                                        objectReal.dangerHelper.danger.dangerCollider.enabled = false;
                                    }
                                    if (objectReal.myParticleSystem != null)
                                    {
                                        ParticleSystem.EmissionModule emission = objectReal.myParticleSystem.emission;
                                        emission.enabled = false;
                                    }
                                    objectReal.setInitialActiveness = true;
                                    objectReal.onCamera = false;
                                    gc.objectRealListActive.Remove(objectReal);
                                }
                                objectReal.activeObject = false;
                            }
                        }
                        else if (objectReal.collidersDontDisappear)
                        {
                            // Objects whose colliders never disappear keep their hitboxes. Only
                            // physics simulation and danger colliders follow player distance,
                            // tracked by collidersDontDisappearActiveObject. activeObject stays
                            // true for these objects until they are destroyed.
                            if (!isDestroyed)
                            {
                                bool isNearbyCollider = ContainsNearbyChunksObjects(objectReal);
                                if (isNearbyCollider || chunkStatic || !levelTypeNormal || objectReal.isQuestObject)
                                {
                                    if (!objectReal.collidersDontDisappearActiveObject)
                                    {
                                        objectReal.collidersDontDisappearActiveObject = true;
                                        if (objectReal.simulatedRb)
                                        {
                                            objectReal.SimulateRb(sim: true);
                                        }
                                        else
                                        {
                                            objectReal.SimulateRb(sim: false);
                                        }
                                        if (objectReal.hasDanger)
                                        {
                                            objectReal.danger.dangerCollider.enabled = true;
                                        }
                                        if (objectReal.dangerHelper != null && objectReal.dangerHelper.hasDanger)
                                        {
                                            objectReal.dangerHelper.danger.dangerCollider.enabled = true;
                                        }
                                        gc.objectRealListActive.Add(objectReal);
                                    }
                                }
                                else if (objectReal.collidersDontDisappearActiveObject)
                                {
                                    objectReal.collidersDontDisappearActiveObject = false;
                                    if (objectReal.rb != null)
                                    {
                                        objectReal.SimulateRb(sim: false);
                                    }
                                    if (objectReal.hasDanger)
                                    {
                                        objectReal.danger.dangerCollider.enabled = false;
                                    }
                                    if (objectReal.dangerHelper != null && objectReal.dangerHelper.hasDanger)
                                    {
                                        objectReal.dangerHelper.danger.dangerCollider.enabled = false;
                                    }
                                    objectReal.onCamera = false;
                                    gc.objectRealListActive.Remove(objectReal);
                                }
                                if (!objectReal.activeObject)
                                {
                                    objectReal.activeObject = true;
                                }
                            }
                            else if (objectReal.activeObject)
                            {
                                objectReal.activeObject = false;
                            }
                        }
                    }
                    catch
                    {
                        Debug.LogError("NearbyChecks error updating object: " + objectReal);
                    }
                }
            }
            // Rogue Vision is decided once per agent after load: on when the RogueVision challenge
            // is active and the level is not HomeBase.
            if (!agent.checkedRogueVision && gc.loadComplete)
            {
                if (gc.challenges.Contains("RogueVision") && gc.levelType != "HomeBase")
                {
                    agent.hasRogueVision = true;
                }
                agent.checkedRogueVision = true;
            }
            // Errors in RogueVisionChecks are logged and the loop continues. The shorter 0.1
            // second wait makes the pass run four times as often as the 0.4 second one.
            if (agent.hasRogueVision)
            {
                try
                {
                    RogueVisionChecks();
                }
                catch
                {
                    Debug.LogError("RogueVisionChecks Error");
                }
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.4f);
            }
        }
    }

    /// <summary>
    /// True when otherAgent's nearbyChunks, rebuilt by NearbyChecks, contains this agent's
    /// curChunk. An empty list, as under testMe or before the first pass, returns false, which lets
    /// single-player switch-off go ahead.
    /// </summary>
    public bool ContainsNearbyChunksAgents(Agent otherAgent)
    {
        List<int> nearbyChunks = otherAgent.nearbyChunks;
        for (int i = 0; i < nearbyChunks.Count; i++)
        {
            if (nearbyChunks[i] == agent.curChunk)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Strict box test: the player must be within 13 units horizontally and 10 vertically of this
    /// agent. Example: with the agent at (0,0), a player at (12.9, -9.9) is inside, while a player
    /// at (13, 0) is outside because the bounds are exclusive.
    /// </summary>
    public bool InFastAIBounds(Agent myPlayer)
    {
        if (myPlayer.curPosX > agent.curPosX - 13f && myPlayer.curPosX < agent.curPosX + 13f && myPlayer.curPosY > agent.curPosY - 10f && myPlayer.curPosY < agent.curPosY + 10f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stores a chunk ID in the first slot that is free (-1) or already holds that ID. Slots fill
    /// in order and none is freed during a pass, so a repeated ID lands on its existing slot.
    /// Example: with slots [3, 7, -1, ...], adding 7 changes nothing and adding 9 fills slot 3.
    /// </summary>
    public void SetNearbyChunksObjects(int myChunkID)
    {
        if (nearbyChunksObjects1 == -1 || nearbyChunksObjects1 == myChunkID)
        {
            nearbyChunksObjects1 = myChunkID;
        }
        else if (nearbyChunksObjects2 == -1 || nearbyChunksObjects2 == myChunkID)
        {
            nearbyChunksObjects2 = myChunkID;
        }
        else if (nearbyChunksObjects3 == -1 || nearbyChunksObjects3 == myChunkID)
        {
            nearbyChunksObjects3 = myChunkID;
        }
        else if (nearbyChunksObjects4 == -1 || nearbyChunksObjects4 == myChunkID)
        {
            nearbyChunksObjects4 = myChunkID;
        }
        else if (nearbyChunksObjects5 == -1 || nearbyChunksObjects5 == myChunkID)
        {
            nearbyChunksObjects5 = myChunkID;
        }
        else if (nearbyChunksObjects6 == -1 || nearbyChunksObjects6 == myChunkID)
        {
            nearbyChunksObjects6 = myChunkID;
        }
        else if (nearbyChunksObjects7 == -1 || nearbyChunksObjects7 == myChunkID)
        {
            nearbyChunksObjects7 = myChunkID;
        }
        else if (nearbyChunksObjects8 == -1 || nearbyChunksObjects8 == myChunkID)
        {
            nearbyChunksObjects8 = myChunkID;
        }
        else if (nearbyChunksObjects9 == -1 || nearbyChunksObjects9 == myChunkID)
        {
            nearbyChunksObjects9 = myChunkID;
        }
        else if (nearbyChunksObjects10 == -1 || nearbyChunksObjects10 == myChunkID)
        {
            nearbyChunksObjects10 = myChunkID;
        }
        else if (nearbyChunksObjects11 == -1 || nearbyChunksObjects11 == myChunkID)
        {
            nearbyChunksObjects11 = myChunkID;
        }
        else if (nearbyChunksObjects12 == -1 || nearbyChunksObjects12 == myChunkID)
        {
            nearbyChunksObjects12 = myChunkID;
        }
        else
        {
            // With twelve slots full, IDs are dropped outside four-player mode. Four-player mode
            // continues into slots 13 to 18, and drops IDs once those are full as well.
            if (!gc.fourPlayerMode)
            {
                return;
            }
            if (nearbyChunksObjects13 == -1 || nearbyChunksObjects13 == myChunkID)
            {
                nearbyChunksObjects13 = myChunkID;
                return;
            }
            if (nearbyChunksObjects14 == -1 || nearbyChunksObjects14 == myChunkID)
            {
                nearbyChunksObjects14 = myChunkID;
                return;
            }
            if (nearbyChunksObjects15 == -1 || nearbyChunksObjects15 == myChunkID)
            {
                nearbyChunksObjects15 = myChunkID;
                return;
            }
            if (nearbyChunksObjects16 == -1 || nearbyChunksObjects16 == myChunkID)
            {
                nearbyChunksObjects16 = myChunkID;
                return;
            }
            if (nearbyChunksObjects17 == -1 || nearbyChunksObjects17 == myChunkID)
            {
                nearbyChunksObjects17 = myChunkID;
                return;
            }
            if (nearbyChunksObjects18 == -1 || nearbyChunksObjects18 == myChunkID)
            {
                nearbyChunksObjects18 = myChunkID;
                return;
            }
        }
    }

    /// <summary>
    /// True when any player is inside the inclusive ±16 box around the object's curPosition. It
    /// works on positions rather than chunk IDs. Example: with an object at (10,10), a player at
    /// (26,-6) is on the edge and counts.
    /// </summary>
    public bool ContainsNearbyChunksObjects(PlayfieldObject myObject)
    {
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            if (gc.playerAgentList[i].curPosX <= myObject.curPosition.x + 16f && gc.playerAgentList[i].curPosX >= myObject.curPosition.x - 16f && gc.playerAgentList[i].curPosY <= myObject.curPosition.y + 16f && gc.playerAgentList[i].curPosY >= myObject.curPosition.y - 16f)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Shows or hides on-camera agents, items, bullets and objects by whether a viewing player has
    /// 360-degree line of sight to them. Viewers are players flagged localPlayer plus the player at
    /// index myPlayerNum. Agents and items are hidden again whenever they are out of sight. Bullets
    /// and objects that have been seen once stay shown.
    /// </summary>
    public void RogueVisionChecks()
    {
        List<Agent> agentList = gc.agentList;
        List<Agent> playerAgentList = gc.playerAgentList;
        // myPlayerNum starts at 0, so the first entry of playerAgentList always counts as a
        // viewer. In multiplayer, once the local player has finished the level, the camera's
        // player index is used instead, and that player is given Rogue Vision, plus its light
        // under Full lighting.
        int myPlayerNum = 0;
        if (gc.multiplayerMode && gc.playerAgent.finishedLevel)
        {
            for (int i = 0; i < playerAgentList.Count; i++)
            {
                if (gc.cameraScript.playerAgent == playerAgentList[i])
                {
                    myPlayerNum = i;
                    if (!playerAgentList[i].hasRogueVision)
                    {
                        if (gc.lightingType == "Full")
                        {
                            playerAgentList[i].rogueLight.gameObject.SetActive(value: true);
                        }
                        playerAgentList[i].hasRogueVision = true;
                    }
                    break;
                }
            }
        }
        // Only agents currently on camera are processed. Each one is shown as soon as any viewer
        // sees it.
        for (int j = 0; j < agentList.Count; j++)
        {
            try
            {
                if (!agentList[j].onCamera)
                {
                    continue;
                }
                bool agentSeen = false;
                for (int k = 0; k < playerAgentList.Count; k++)
                {
                    if (playerAgentList[k].localPlayer || myPlayerNum == k)
                    {
                        // A dead non-player seen once is marked rogueVisionSeenDead and is never
                        // hidden again by this loop. Other dead agents are hidden until someone
                        // spots them. Viewers are checked in order, so one viewer's miss can hide
                        // an agent that a later viewer shows again in the same pass.
                        if (agentList[j].dead)
                        {
                            if (agentList[j].isPlayer == 0 && playerAgentList[k].movement.HasLOSObject360(agentList[j]))
                            {
                                agentList[j].rogueVisionSeenDead = true;
                                agentList[j].rogueVisionSeen = true;
                                agentSeen = true;
                                agentList[j].brainUpdate.RogueVisionVisible();
                            }
                            else if (!agentList[j].rogueVisionSeenDead && !agentSeen)
                            {
                                agentList[j].brainUpdate.RogueVisionInvisible();
                            }
                        }
                        else if (agentList[j].isPlayer == 0 && agentList[j].brain.active)
                        {
                            // Living non-players with an active brain are shown while any viewer
                            // sees them and hidden otherwise. Player agents and inactive brains
                            // are left as they are.
                            if (playerAgentList[k].movement.HasLOSObject360(agentList[j]))
                            {
                                agentSeen = true;
                                agentList[j].rogueVisionSeen = true;
                                agentList[j].brainUpdate.RogueVisionVisible();
                            }
                            else if (!agentSeen)
                            {
                                agentList[j].brainUpdate.RogueVisionInvisible();
                            }
                        }
                    }
                }
            }
            catch
            {
                Debug.LogError("RogueVisionChecks agent error: " + agentList[j]);
            }
        }
        // Items on camera are shown with their image, their shadow unless noShadow is set, and
        // their lights when seen, and hidden otherwise. rogueVisionInvisible means renderers are
        // only switched when the state changes.
        List<Item> itemList = gc.itemList;
        for (int l = 0; l < itemList.Count; l++)
        {
            try
            {
                Item item = itemList[l];
                if (!item.onCamera)
                {
                    continue;
                }
                bool itemSeen = false;
                for (int m = 0; m < playerAgentList.Count; m++)
                {
                    if (!playerAgentList[m].localPlayer && myPlayerNum != m)
                    {
                        continue;
                    }
                    if (playerAgentList[m].movement.HasLOSObject360(item))
                    {
                        itemSeen = true;
                        itemList[l].rogueVisionSeen = true;
                        if (item.rogueVisionInvisible)
                        {
                            item.rogueVisionInvisible = false;
                            item.itemImageReal.GetComponent<MeshRenderer>().enabled = true;
                            if (!item.invItem.noShadow)
                            {
                                item.shadowTr.GetComponent<MeshRenderer>().enabled = true;
                            }
                            if (item.lightTemp != null)
                            {
                                item.lightTemp.GetComponent<MeshRenderer>().enabled = true;
                            }
                            if (item.lightReal != null)
                            {
                                item.lightReal.gameObject.SetActive(value: true);
                            }
                        }
                    }
                    else if (!itemSeen && !item.rogueVisionInvisible)
                    {
                        item.rogueVisionInvisible = true;
                        item.itemImageReal.GetComponent<MeshRenderer>().enabled = false;
                        item.shadowTr.GetComponent<MeshRenderer>().enabled = false;
                        if (item.lightTemp != null)
                        {
                            item.lightTemp.GetComponent<MeshRenderer>().enabled = false;
                        }
                        if (item.lightReal != null)
                        {
                            item.lightReal.gameObject.SetActive(value: false);
                        }
                    }
                }
            }
            catch
            {
                Debug.LogError("RogueVisionChecks item error: " + itemList[l]);
            }
        }
        // A bullet is shown when a viewer sees it or its shooter is currently visible, unless it
        // is fake-destroyed or a Fire bullet. Bullets are processed even when off camera.
        List<Bullet> bulletList = gc.bulletList;
        for (int n = 0; n < bulletList.Count; n++)
        {
            try
            {
                bool bulletSeen = false;
                for (int playerIndex = 0; playerIndex < playerAgentList.Count; playerIndex++)
                {
                    if (!playerAgentList[playerIndex].localPlayer && myPlayerNum != playerIndex)
                    {
                        continue;
                    }
                    Bullet bullet = bulletList[n];
                    bool shooterVisible = false;
                    if (bullet.agent != null && !bullet.agent.rogueVisionInvisible)
                    {
                        shooterVisible = true;
                    }
                    // Once one viewer has shown the bullet, later viewers skip it unless the
                    // shooter is visible, in which case the same enabling steps simply run again.
                    if (((!playerAgentList[playerIndex].movement.HasLOSObject360(bullet) || bulletSeen) && !shooterVisible) || bullet.fakeDestroyed || bullet.bulletType == bulletStatus.Fire)
                    {
                        continue;
                    }
                    bulletSeen = true;
                    bulletList[n].rogueVisionSeen = true;
                    bullet.rogueVisionInvisible = false;
                    bullet.spr.GetComponent<MeshRenderer>().enabled = true;
                    if (bullet.lightTemp != null)
                    {
                        bullet.lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = true;
                    }
                    if (bullet.lightReal != null)
                    {
                        bullet.lightReal.gameObject.SetActive(value: true);
                    }
                    if (bullet.particles != null)
                    {
                        bullet.particles.gameObject.SetActive(value: true);
                    }
                }
                // A bullet is hidden only if no viewer saw it this pass and it was never seen
                // before. After rogueVisionSeen is set it is never hidden here.
                if (!bulletSeen && !bulletList[n].rogueVisionSeen && !bulletList[n].rogueVisionInvisible)
                {
                    bulletList[n].rogueVisionInvisible = true;
                    bulletList[n].spr.GetComponent<MeshRenderer>().enabled = false;
                    if (bulletList[n].lightTemp != null)
                    {
                        bulletList[n].lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = false;
                    }
                    if (bulletList[n].lightReal != null)
                    {
                        bulletList[n].lightReal.gameObject.SetActive(value: false);
                    }
                    if (bulletList[n].particles != null)
                    {
                        bulletList[n].particles.gameObject.SetActive(value: false);
                    }
                }
            }
            catch
            {
                Debug.LogError("RogueVisionChecks bullet error: " + bulletList[n]);
            }
        }
        // Objects are skipped once seen and visible. Otherwise they are shown on line of sight or
        // when alwaysVisibleRogueVision is set. An object shown by line of sight keeps
        // rogueVisionSeen set, and the hide step below then leaves it alone.
        List<ObjectReal> objectRealList = gc.objectRealList;
        for (int objectIndex = 0; objectIndex < objectRealList.Count; objectIndex++)
        {
            try
            {
                ObjectReal objectReal = objectRealList[objectIndex];
                if (objectReal.notRealObject || objectReal.notRealObject || !objectReal.onCamera || (objectReal.rogueVisionSeen && !objectReal.rogueVisionInvisible))
                {
                    continue;
                }
                bool objectSeen = false;
                for (int playerIndex = 0; playerIndex < playerAgentList.Count; playerIndex++)
                {
                    if (!playerAgentList[playerIndex].localPlayer && myPlayerNum != playerIndex)
                    {
                        continue;
                    }
                    if (playerAgentList[playerIndex].movement.HasLOSObject360(objectReal) || objectReal.alwaysVisibleRogueVision)
                    {
                        objectSeen = true;
                        objectReal.rogueVisionSeen = true;
                        if (objectReal.rogueVisionInvisible && !objectReal.objectSpriteNotActive)
                        {
                            objectReal.rogueVisionInvisible = false;
                            objectReal.rogueVisionUseFar = false;
                            objectReal.objectSprite.go.SetActive(value: true);
                            for (int spriteIndex = 0; spriteIndex < objectReal.extraSprites.Count; spriteIndex++)
                            {
                                objectReal.extraSprites[spriteIndex].go.SetActive(value: true);
                            }
                            if (objectReal.lightSprite != null)
                            {
                                objectReal.lightSprite.gameObject.SetActive(value: true);
                            }
                            bool destroyed2 = objectReal.destroyed;
                            if (objectReal.lightTemp != null && !destroyed2)
                            {
                                objectReal.lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = true;
                                objectReal.lightTemp.SetupLight();
                            }
                            if (objectReal.lightReal != null && !destroyed2)
                            {
                                objectReal.lightReal.gameObject.SetActive(value: true);
                            }
                            if (objectReal.attachedParticleEffect != null)
                            {
                                objectReal.attachedParticleEffect.gameObject.SetActive(value: true);
                            }
                        }
                        continue;
                    }
                    if (objectSeen)
                    {
                        continue;
                    }
                    // Far path: when no viewer sees the object, it is still shown if any of the
                    // first four player slots flagged in objectSprite.useWithItem2 is within 13.44
                    // units of it.
                    bool usedFar = false;
                    // Slots 0 to 3 index gc.playerAgentList directly. With fewer players, the
                    // out-of-range read throws and the empty catch moves on to the next slot.
                    for (int slot = 0; slot < 4; slot++)
                    {
                        try
                        {
                            if (objectReal.objectSprite.useWithItem2[slot] && Vector2.Distance(gc.playerAgentList[slot].curPosition, objectReal.curPosition) < 13.44f)
                            {
                                usedFar = true;
                                objectReal.rogueVisionUseFar = true;
                                objectReal.objectSprite.go.SetActive(value: true);
                                for (int spriteIndex = 0; spriteIndex < objectReal.extraSprites.Count; spriteIndex++)
                                {
                                    objectReal.extraSprites[spriteIndex].go.SetActive(value: true);
                                }
                                // Clients also re-apply lighting to an object shown through the
                                // far path.
                                if (!gc.serverPlayer)
                                {
                                    gc.spawnerMain.SetLighting(objectReal);
                                }
                                if (objectReal.lightSprite != null)
                                {
                                    objectReal.lightSprite.gameObject.SetActive(value: true);
                                }
                                bool destroyed = objectReal.destroyed;
                                if (objectReal.lightTemp != null && !destroyed)
                                {
                                    objectReal.lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = true;
                                    objectReal.lightTemp.SetupLight();
                                }
                                if (objectReal.lightReal != null && !destroyed)
                                {
                                    objectReal.lightReal.gameObject.SetActive(value: true);
                                }
                                if (objectReal.attachedParticleEffect != null)
                                {
                                    objectReal.attachedParticleEffect.gameObject.SetActive(value: true);
                                }
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Hides objects never seen and not shown by the far path, including ones the
                    // far path showed on an earlier pass but not on this one. An object with
                    // rogueVisionSeen set is never hidden here.
                    if ((!objectReal.rogueVisionInvisible && !objectReal.rogueVisionSeen && !usedFar) || (objectReal.rogueVisionUseFar && !usedFar && !objectReal.rogueVisionSeen))
                    {
                        objectReal.rogueVisionInvisible = true;
                        objectReal.rogueVisionUseFar = false;
                        if (!objectReal.objectSprite.didSetMaterials)
                        {
                            objectReal.objectSprite.StartLater();
                        }
                        objectReal.objectSprite.go.SetActive(value: false);
                        for (int spriteIndex = 0; spriteIndex < objectReal.extraSprites.Count; spriteIndex++)
                        {
                            objectReal.extraSprites[spriteIndex].go.SetActive(value: false);
                        }
                        if (objectReal.lightSprite != null)
                        {
                            objectReal.lightSprite.gameObject.SetActive(value: false);
                        }
                        bool destroyed3 = objectReal.destroyed;
                        if (objectReal.lightTemp != null && !destroyed3)
                        {
                            objectReal.lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = false;
                        }
                        if (objectReal.lightReal != null && !destroyed3)
                        {
                            objectReal.lightReal.gameObject.SetActive(value: false);
                        }
                        if (objectReal.attachedParticleEffect != null)
                        {
                            objectReal.attachedParticleEffect.gameObject.SetActive(value: false);
                        }
                    }
                }
            }
            catch
            {
                Debug.LogError("RogueVisionChecks object error: " + objectRealList[objectIndex]);
            }
        }
    }

    /// <summary>
    /// Hides this agent for Rogue Vision unless it is already hidden or is an object agent. It sets
    /// the flag, turns the sprite renderer off, disables its light and shadow, marks every
    /// ObjectInfo entry for this agent inactive, and refreshes the renderer last. Any failure is
    /// logged and swallowed.
    /// </summary>
    public void RogueVisionInvisible()
    {
        try
        {
            if (!agent.rogueVisionInvisible && !agent.objectAgent)
            {
                agent.SetRogueVisionInvisible(active: true);
                agent.objectSprite.SetRenderer("Off");
                if (agent.lightReal != null)
                {
                    agent.lightReal.gameObject.SetActive(value: false);
                }
                agent.agentHitboxScript.shadowGO.SetActive(value: false);
                List<ObjectInfo> objectInfoList = gc.objectInfoList;
                for (int i = 0; i < objectInfoList.Count; i++)
                {
                    ObjectInfo objectInfo = gc.objectInfoList[i];
                    if (objectInfo.playfieldObject == agent)
                    {
                        objectInfo.isActive = false;
                    }
                }
                agent.objectSprite.RefreshRenderer();
            }
        }
        catch
        {
            Debug.LogError("ROGUE VISION INVISIBLE FAIL");
        }
    }

    /// <summary>
    /// Undoes RogueVisionInvisible for a hidden non-object agent. The light returns only while the
    /// agent is not hidden in an object, and the shadow only when it is not underwater. Quest and
    /// non-quest markers come back with their text, and the renderer is refreshed last, after the
    /// flag is cleared.
    /// </summary>
    public void RogueVisionVisible()
    {
        try
        {
            if (agent.rogueVisionInvisible && !agent.objectAgent)
            {
                agent.SetRogueVisionInvisible(active: false);
                agent.objectSprite.SetRenderer("Off");
                if (agent.lightReal != null && !agent.oma.hidden)
                {
                    agent.lightReal.gameObject.SetActive(value: true);
                }
                if (!agent.underWater)
                {
                    agent.agentHitboxScript.shadowGO.SetActive(value: true);
                }
                if (agent.questObjectMarker != null)
                {
                    agent.questObjectMarker.mySprite.gameObject.SetActive(value: true);
                    if (agent.questObjectMarker.questMarkerText != null)
                    {
                        agent.questObjectMarker.questMarkerText.myText.gameObject.SetActive(value: true);
                    }
                }
                if (agent.nonQuestObjectMarker != null)
                {
                    agent.nonQuestObjectMarker.mySprite.gameObject.SetActive(value: true);
                    if (agent.nonQuestObjectMarker.questMarkerText != null)
                    {
                        agent.nonQuestObjectMarker.questMarkerText.myText.gameObject.SetActive(value: true);
                    }
                }
                agent.objectSprite.RefreshRenderer();
            }
        }
        catch
        {
            Debug.LogError("ROGUE VISION ERROR: " + agent);
        }
    }

    /// <summary>
    /// Takes the agent out of physics: collision detection is set to None, its colliders, hitboxes
    /// and detectors are disabled, and its rigidbodies stop simulating. TurnOffCollisionLate is
    /// then scheduled. HomeBase and Tutorial levels are exempt and nothing changes there.
    /// </summary>
    public void TurnOffCollision()
    {
        if (gc.levelType != "HomeBase" && gc.levelType != "Tutorial")
        {
            // In multiplayer the server also flags networkTransformOff for non-player agents, and
            // TurnOnCollision clears it again.
            if (gc.multiplayerMode && gc.serverPlayer && agent.isPlayer == 0)
            {
                agent.oma.networkTransformOff = true;
            }
            collidersEnabled = false;
            agent.rb.collisionDetectionMode = CollisionDetectionMode2D.None;
            agent.wallDestroyDetector.rb.collisionDetectionMode = CollisionDetectionMode2D.None;
            agent.agentCollider.enabled = false;
            agent.EnableHitboxes(enable: false);
            agent.agentItemCollider.enabled = false;
            agent.dangerDetector.enabled = false;
            agent.wallDestroyDetectorCollider.enabled = false;
            agent.wallDestroyDetector.mySmallerDetectorCollider.enabled = false;
            // Only the server stops simulating the main rigidbody. On clients agent.rb keeps
            // simulating while the other bodies stop.
            if (gc.serverPlayer)
            {
                agent.rb.simulated = false;
            }
            agent.agentColliderNormalRb.simulated = false;
            agent.agentColliderDeadRb.simulated = false;
            agent.agentItemColliderRb.simulated = false;
            agent.wallDestroyDetector.rb.simulated = false;
            if (!gc.consoleVersion)
            {
                agent.SimulateMouseboxesRb(sim: false);
            }
            // collidersEnabled is already false at this point, so the delayed step can tell
            // whether TurnOnCollision ran in the meantime.
            StartCoroutine(TurnOffCollisionLate());
        }
    }

    /// <summary>
    /// After one second, puts the rigidbodies to sleep only if collidersEnabled is still false. If
    /// TurnOnCollision ran during the wait, it does nothing.
    /// </summary>
    private IEnumerator TurnOffCollisionLate()
    {
        yield return new WaitForSeconds(1f);
        if (!collidersEnabled)
        {
            agent.rb.Sleep();
            agent.agentColliderNormalRb.Sleep();
            agent.agentColliderDeadRb.Sleep();
            agent.agentItemColliderRb.Sleep();
            agent.wallDestroyDetector.rb.Sleep();
            if (!gc.consoleVersion)
            {
                agent.agentMouseBoxNormalRb.Sleep();
                agent.agentMouseBoxDeadRb.Sleep();
            }
        }
    }

    /// <summary>
    /// Restores physics after TurnOffCollision. Collision detection is Discrete for the main body
    /// and Continuous for the wall-destroy detector body. Ordinary agents get colliders, hitboxes,
    /// detectors and simulation back. A Manhole hider keeps its hitboxes off, and a dead agent does
    /// not get its item collider.
    /// </summary>
    public void TurnOnCollision()
    {
        if (gc.multiplayerMode && gc.serverPlayer && agent.isPlayer == 0)
        {
            agent.oma.networkTransformOff = false;
        }
        collidersEnabled = true;
        agent.rb.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
        agent.wallDestroyDetector.rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
        // Ghosts, object agents and holograms skip this full restore. Ghosts get the reduced set
        // in the next branch, while object agents and holograms only have their collision modes
        // reset above.
        if (!agent.ghost && !agent.objectAgent && !agent.hologram)
        {
            agent.EnableColliderIfPossible();
            if (agent.oma.hidden)
            {
                if (agent.hiddenInObject != null)
                {
                    if (agent.hiddenInObject.objectName == "Manhole")
                    {
                        agent.EnableHitboxes(enable: false);
                    }
                    else
                    {
                        agent.EnableHitboxes(enable: true);
                    }
                }
                else
                {
                    agent.EnableHitboxes(enable: true);
                }
            }
            else
            {
                agent.EnableHitboxes(enable: true);
            }
            if (!agent.dead)
            {
                agent.agentItemCollider.enabled = true;
            }
            agent.dangerDetector.enabled = true;
            // Giant agents go through BecomeGiantLight. All others have the wall-destroy
            // detector's collider and body turned off, and the smaller detector collider is
            // disabled in both cases.
            if (agent.statusEffects.hasStatusEffect("Giant"))
            {
                agent.statusEffects.BecomeGiantLight();
            }
            else
            {
                agent.wallDestroyDetectorCollider.enabled = false;
                agent.wallDestroyDetector.rb.simulated = false;
            }
            agent.wallDestroyDetector.mySmallerDetectorCollider.enabled = false;
            agent.rb.simulated = true;
            agent.agentColliderNormalRb.simulated = true;
            agent.agentColliderDeadRb.simulated = true;
            agent.agentItemColliderRb.simulated = true;
            if (!gc.consoleVersion)
            {
                agent.SimulateMouseboxesRb(sim: true);
            }
        }
        else if (agent.ghost)
        {
            // Ghosts regain hitboxes, the danger detector and rigidbody simulation, but
            // EnableColliderIfPossible and the item collider are not touched.
            agent.EnableHitboxes(enable: true);
            agent.dangerDetector.enabled = true;
            agent.rb.simulated = true;
            agent.agentColliderNormalRb.simulated = true;
            agent.agentColliderDeadRb.simulated = true;
            agent.agentItemColliderRb.simulated = true;
            if (!gc.consoleVersion)
            {
                agent.SimulateMouseboxesRb(sim: true);
            }
        }
    }

    /// <summary>
    /// Builds proximity data for one player across every level chunk. A chunk enters
    /// myAgent.nearbyChunks when the player is within 16 units of one of its leash points: leash 1
    /// for every shape, leashes 2 and 3 for shapes 5 and 6, and leash 4 for shape 6. It enters the
    /// object slots within a slightly larger radius. Errors are logged per modifier object and for
    /// the pass as a whole.
    /// </summary>
    public void DoObjectChecks(Agent myAgent)
    {
        try
        {
            List<Chunk> levelChunks = gc.loadLevel.levelChunks;
            for (int i = 0; i < levelChunks.Count; i++)
            {
                Chunk chunk = levelChunks[i];
                bool addedNearby = false;
                bool addedObjects = false;
                // Each chunk is added at most once on this leash path; the addedNearby flag stops
                // the later leash tests once one has matched.
                if (Vector2.Distance(myAgent.curPosition, chunk.chunkLeash1Tr) <= 16f)
                {
                    addedNearby = true;
                    myAgent.nearbyChunks.Add(chunk.chunkID);
                }
                if (!addedNearby && (chunk.shape == 5 || chunk.shape == 6) && Vector2.Distance(myAgent.curPosition, chunk.chunkLeash2Tr) <= 16f)
                {
                    addedNearby = true;
                    myAgent.nearbyChunks.Add(chunk.chunkID);
                }
                if (!addedNearby && (chunk.shape == 5 || chunk.shape == 6) && Vector2.Distance(myAgent.curPosition, chunk.chunkLeash3Tr) <= 16f)
                {
                    addedNearby = true;
                    myAgent.nearbyChunks.Add(chunk.chunkID);
                }
                if (!addedNearby && chunk.shape == 6 && Vector2.Distance(myAgent.curPosition, chunk.chunkLeash4Tr) <= 16f)
                {
                    addedNearby = true;
                    myAgent.nearbyChunks.Add(chunk.chunkID);
                }
                // The object-slot radius is 16 plus twice this component's transform localScale.z,
                // measured to the chunk position or a leash point. For example, a scale z of 1
                // gives 18 units, 2 more than the nearbyChunks radius.
                if (Vector2.Distance(myAgent.curPosition, chunk.chunkPos) <= 16f + base.transform.localScale.z * 2f)
                {
                    addedObjects = true;
                    SetNearbyChunksObjects(chunk.chunkID);
                }
                if (!addedObjects && Vector2.Distance(myAgent.curPosition, chunk.chunkLeash1Tr) <= 16f + base.transform.localScale.z * 2f)
                {
                    addedObjects = true;
                    SetNearbyChunksObjects(chunk.chunkID);
                }
                if (!addedObjects && (chunk.shape == 5 || chunk.shape == 6) && Vector2.Distance(myAgent.curPosition, chunk.chunkLeash2Tr) <= 16f + base.transform.localScale.z * 2f)
                {
                    addedObjects = true;
                    SetNearbyChunksObjects(chunk.chunkID);
                }
                if (!addedObjects && (chunk.shape == 5 || chunk.shape == 6) && Vector2.Distance(myAgent.curPosition, chunk.chunkLeash3Tr) <= 16f + base.transform.localScale.z * 2f)
                {
                    addedObjects = true;
                    SetNearbyChunksObjects(chunk.chunkID);
                }
                if (!addedObjects && chunk.shape == 6 && Vector2.Distance(myAgent.curPosition, chunk.chunkLeash4Tr) <= 16f + base.transform.localScale.z * 2f)
                {
                    addedObjects = true;
                    SetNearbyChunksObjects(chunk.chunkID);
                }
                // Objects flagged makeObjectsHaveColliders also add chunks, to both the slots and
                // nearbyChunks. The first test measures the player to the chunk position with 16
                // plus twice the modifier's scale, and the leash tests measure from the modifier
                // itself with 13.44 plus twice its scale. nearbyChunks can end up holding an ID
                // twice, which membership tests ignore.
                List<PlayfieldObject> objectModifyEnvironmentList = gc.objectModifyEnvironmentList;
                for (int j = 0; j < objectModifyEnvironmentList.Count; j++)
                {
                    PlayfieldObject playfieldObject = objectModifyEnvironmentList[j];
                    bool addedByModifier = false;
                    try
                    {
                        if (!playfieldObject.makeObjectsHaveColliders)
                        {
                            continue;
                        }
                        if (Vector2.Distance(myAgent.curPosition, chunk.chunkPos) <= 16f + playfieldObject.tr.localScale.z * 2f)
                        {
                            addedByModifier = true;
                            SetNearbyChunksObjects(chunk.chunkID);
                            myAgent.nearbyChunks.Add(chunk.chunkID);
                        }
                        if (!addedByModifier && Vector2.Distance(playfieldObject.curPosition, chunk.chunkLeash1Tr) <= 13.44f + playfieldObject.tr.localScale.z * 2f)
                        {
                            addedByModifier = true;
                            SetNearbyChunksObjects(chunk.chunkID);
                            myAgent.nearbyChunks.Add(chunk.chunkID);
                        }
                        if (!addedByModifier && (chunk.shape == 5 || chunk.shape == 6) && Vector2.Distance(playfieldObject.curPosition, chunk.chunkLeash2Tr) <= 13.44f + playfieldObject.tr.localScale.z * 2f)
                        {
                            addedByModifier = true;
                            SetNearbyChunksObjects(chunk.chunkID);
                            myAgent.nearbyChunks.Add(chunk.chunkID);
                        }
                        if (!addedByModifier && (chunk.shape == 5 || chunk.shape == 6) && Vector2.Distance(playfieldObject.curPosition, chunk.chunkLeash3Tr) <= 13.44f + playfieldObject.tr.localScale.z * 2f)
                        {
                            addedByModifier = true;
                            SetNearbyChunksObjects(chunk.chunkID);
                            myAgent.nearbyChunks.Add(chunk.chunkID);
                        }
                        if (!addedByModifier && chunk.shape == 6 && Vector2.Distance(playfieldObject.curPosition, chunk.chunkLeash4Tr) <= 13.44f + playfieldObject.tr.localScale.z * 2f)
                        {
                            addedByModifier = true;
                            SetNearbyChunksObjects(chunk.chunkID);
                            myAgent.nearbyChunks.Add(chunk.chunkID);
                        }
                    }
                    catch
                    {
                        Debug.LogError("DoObjectChecks object error: " + playfieldObject);
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("DoObjectChecks Error");
        }
    }

    /// <summary>
    /// Chooses this tick's goal by scoring candidates in a fixed order. Each block sets
    /// curDesirability, and records chosenGoal and fills its temp goal when the score is at least
    /// highestDesirability. Many blocks run only while the best score is below their own, and since
    /// the comparison is &gt;=, a later block wins a tie. The switch at the end calls SwitchGoal
    /// only when the goal type or its target changes, so an unchanged goal keeps its running state.
    /// </summary>
    public void GoalArbitrate()
    {
        // All scratch state is cleared first, so no target picked in a previous arbitration leaks
        // into this one.
        curDesirability = 0f;
        curDesirability2 = 0f;
        highestDesirability = 0f;
        goalType chosenGoal = goalType.None;
        tempGoalBattle.battlingAgent = null;
        tempGoalFlee.fleeingAgent = null;
        tempGoalFleeDanger.danger = null;
        tempGoalFleeDanger.dangerPos = Vector3.zero;
        tempGoalFleeDanger.dangerType = string.Empty;
        tempGoalFleeDanger.dangerTypeCode = dangerStatus.None;
        tempGoalTattle.agent = null;
        tempGoalFollow.followingAgent = null;
        tempGoalInteract.interactingAgent = null;
        tempGoalWalkToExit.myObject = null;
        tempGoalDoJob.curJob = string.Empty;
        tempGoalDoJob.curJobCode = jobType.None;
        tempGoalDoJob.workingForAgent = null;
        tempGoalDoJob.assignedPos = Vector3.zero;
        tempGoalDoJob.assignedAgent = null;
        tempGoalDoJob.assignedObject = null;
        tempGoalNoiseReact.noise = null;
        tempGoalNoiseReact.noisePosition = Vector3.zero;
        tempGoalWaitForDangerEnd.danger = null;
        tempGoalPatrol.patrolPoint = null;
        tempGoalPatrol.patrolPointInterest = null;
        tempGoalCuriousObject.interest = null;
        tempGoalCuriousObject.playfieldObject = null;
        tempGoalInvestigate.investigatePosition = Vector3.zero;
        tempGoalFindFire.fire = null;
        tempGoalCommitArson.arsonObject = null;
        tempGoalSteal.stealingFromAgent = null;
        tempGoalBite.bitingTarget = null;
        tempGoalCannibalize.cannibalizingTarget = null;
        tempGoalGoGet.item = null;
        tempGoalGoGet.invItem = null;
        tempGoalRobotFollow.followingAgent = null;
        tempGoalRobotClean.cleaningObject = null;
        // A completed head goal is terminated and removed. An empty list then gets a placeholder,
        // so brain.Goals[0] stays valid for every check below.
        if (brain.Goals[0].goalStateCode == goalStatus.Completed)
        {
            brain.Goals[0].Terminate();
            brain.Goals.RemoveAt(0);
        }
        if (brain.Goals.Count == 0)
        {
            Goal emptyGoal = new Goal();
            brain.Goals.Add(emptyGoal);
        }
        if (highestDesirability < 100000f)
        {
            // Battle and flee scoring over the hate list. An enemy counts only when its brain and
            // object are active and it is not this agent, dead or a ghost. It must also share the
            // prison value and be Hostile, with either a known last-seen position or a hit on this
            // agent since the last arbitration.
            int myTeamSize = 1;
            int enemyTeamSize = 1;
            float battleScore = 0f;
            float fleeScore = 0f;
            float bestBattleScore = 0f;
            float bestFleeScore = 0f;
            Agent battleTarget = null;
            Agent fleeTarget = null;
            float distance = 0f;
            bool teamSizesSet = false;
            float hate = 0f;
            float homeDistance = 0f;
            List<Agent> hateList = this.agent.relationships.hateList;
            for (int i = 0; i < hateList.Count; i++)
            {
                Agent hated = hateList[i];
                if (!hated.brain.active || !hated.go.activeSelf || this.agent.agentID == hated.agentID || hated.objectMultAgent._dead || hated.ghost || this.agent.prisoner != hated.prisoner)
                {
                    continue;
                }
                Relationship rel = this.agent.relationships.GetRelationship(hated);
                if (rel.relTypeCode != relStatus.Hostile || (!(rel.lastSawPosition != Vector3.zero) && this.agent.justHitByAgent.agentID != hated.agentID))
                {
                    continue;
                }
                // Team sizes are taken once, from the first qualifying enemy, and reused for every
                // later enemy in the list.
                if (!teamSizesSet)
                {
                    teamSizesSet = true;
                    myTeamSize = this.agent.relationships.GetTeamSize(onlyInactive: true);
                    enemyTeamSize = hated.relationships.GetTeamSize(onlyInactive: true);
                }
                // justHitByAgent is reset to gc.dummyAgent at the end of this method, so this only
                // matches a hit recorded since the previous arbitration. That attacker's current
                // position becomes its last-seen position.
                if (this.agent.justHitByAgent.agentID == hated.agentID)
                {
                    rel.lastSawPosition = hated.curPosition;
                }
                distance = rel.distance;
                hate = rel.relHate;
                homeDistance = 0f;
                battleScore = this.agent.relationships.AssessBattle(hated, myTeamSize, enemyTeamSize, distance, hate, rel);
                fleeScore = this.agent.relationships.AssessFlee(hated, myTeamSize, enemyTeamSize, distance, hate, rel);
                // Flee score overrides, applied in order: mustFlee forces 999999 unless the agent
                // has slave owners. wontFlee (unless shrunk), being zombified, or facing an object
                // agent forces it to 0.
                if (this.agent.mustFlee && this.agent.slaveOwners.Count == 0)
                {
                    fleeScore = 999999f;
                }
                if (this.agent.wontFlee && !this.agent.shrunk)
                {
                    fleeScore = 0f;
                }
                if (this.agent.zombified)
                {
                    fleeScore = 0f;
                }
                if (hated.objectAgent)
                {
                    fleeScore = 0f;
                }
                // A thief facing its own victim with hate under 15 gives up: a Steal default goal
                // turns into WanderFar with stoleStuff set, and flee is forced to 999999 even
                // after the zero overrides above.
                if (this.agent.hasStealingFromAgent && hated.agentID == this.agent.stealingFromAgent.agentID && hate < 15f)
                {
                    if (this.agent.defaultGoalCode == goalType.Steal)
                    {
                        this.agent.SetDefaultGoal("WanderFar");
                        this.agent.stoleStuff = true;
                    }
                    fleeScore = 999999f;
                }
                // Home distance is recomputed per relationship once more than 10 cycles have
                // passed since the last check, and only when modLeashes is 1. It is the enemy's
                // distance to the nearest leash point of this agent's starting chunk, and it is 0
                // in static levels. Between recomputes the cached lastHomeCheckDistance is used. A
                // home distance of 20 or more blocks battle unless a rule below allows it.
                if (this.agent.modLeashes == 1 && rel.brainCyclesSinceLastHomeCheck > 10)
                {
                    rel.brainCyclesSinceLastHomeCheck = 0;
                    float leashDistance = 0f;
                    if (this.agent.hasStartingChunkReal)
                    {
                        if (levelTypeNormal)
                        {
                            leashDistance = Vector2.Distance(hated.curPosition, this.agent.startingChunkReal.chunkLeash1Tr);
                        }
                        if (this.agent.startingChunkReal.shape == 5 || this.agent.startingChunkReal.shape == 6)
                        {
                            float leash2Distance = Vector2.Distance(hated.curPosition, this.agent.startingChunkReal.chunkLeash2Tr);
                            if (leash2Distance < leashDistance)
                            {
                                leashDistance = leash2Distance;
                            }
                        }
                        if (this.agent.startingChunkReal.shape == 5 || this.agent.startingChunkReal.shape == 6)
                        {
                            float leash3Distance = Vector2.Distance(hated.curPosition, this.agent.startingChunkReal.chunkLeash3Tr);
                            if (leash3Distance < leashDistance)
                            {
                                leashDistance = leash3Distance;
                            }
                        }
                        if (this.agent.startingChunkReal.shape == 6)
                        {
                            float leash4Distance = Vector2.Distance(hated.curPosition, this.agent.startingChunkReal.chunkLeash4Tr);
                            if (leash4Distance < leashDistance)
                            {
                                leashDistance = leash4Distance;
                            }
                        }
                    }
                    // A leash distance of exactly 0 is treated as unset. Outside Normal levels
                    // leash 1 is never measured and no later leash can beat 0, so the agent's
                    // startingPosition is used instead.
                    if (leashDistance == 0f)
                    {
                        leashDistance = Vector2.Distance(hated.curPosition, this.agent.startingPosition);
                    }
                    if (chunkStatic)
                    {
                        leashDistance = 0f;
                    }
                    rel.lastHomeCheckDistance = leashDistance;
                    homeDistance = leashDistance;
                }
                else
                {
                    homeDistance = rel.lastHomeCheckDistance;
                    rel.brainCyclesSinceLastHomeCheck++;
                }
                // For employed agents facing a non-player, non-object enemy: home distance becomes
                // the distance to the employer while the enemy flees. Both scores drop to 0 when
                // the enemy is not battling, fleeing, biting, committing arson or tattling, or is
                // frozen, electrocuted or dizzy, unless it is the assigned target or just hit this
                // agent. If reading the enemy's goal throws, only the frozen, electrocuted or
                // dizzy part is applied.
                if (this.agent.hasEmployer && !hated.objectAgent && hated.isPlayer == 0)
                {
                    try
                    {
                        if (hated.brain.Goals[0].goalCode == goalType.Flee)
                        {
                            homeDistance = Vector2.Distance(this.agent.curPosition, this.agent.employer.curPosition);
                        }
                        if ((hated.brain.Goals[0].goalCode != goalType.Battle && hated.brain.Goals[0].goalCode != goalType.Flee && hated.brain.Goals[0].goalCode != goalType.Bite && hated.brain.Goals[0].goalCode != goalType.CommitArson && hated.brain.Goals[0].goalCode != goalType.Tattle) || hated.frozen || hated.electrocuted || hated.dizzy)
                        {
                            if (hated != this.agent.assignedAgent && this.agent.justHitByAgent.agentID != hated.agentID)
                            {
                                battleScore = 0f;
                                fleeScore = 0f;
                            }
                        }
                    }
                    catch
                    {
                        try
                        {
                            if (hated.frozen || hated.electrocuted || hated.dizzy)
                            {
                                if (hated != this.agent.assignedAgent && this.agent.justHitByAgent.agentID != hated.agentID)
                                {
                                    battleScore = 0f;
                                    fleeScore = 0f;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // An unemployed zombie does not battle a non-object enemy more than 6.72 units
                // away.
                if (this.agent.zombified && !hated.objectAgent && !this.agent.hasEmployer && distance > 6.72f)
                {
                    battleScore = 0f;
                }
                // Object agents whose object lets melee pass or is destroyed are not scored.
                // Enemies in a different lockdown zone during a lockdown are not scored either.
                if (hated.objectAgent && hated.assignedObjectReal != null && (hated.assignedObjectReal.meleeCanPass || hated.assignedObjectReal.destroyed))
                {
                    battleScore = 0f;
                    fleeScore = 0f;
                }
                if (gc.lockdown && gc.tileInfo.DifferentLockdownZones(this.agent.curTileData, hated.curTileData))
                {
                    battleScore = 0f;
                    fleeScore = 0f;
                }
                // Battle desirability needs the enemy within 21.6 and a battle score at least the
                // best so far. The agent must already be battling, or see or have just been hit by
                // the enemy within 13.44. Failing that, it counts when the agent follows through a
                // door that this enemy's front door helper let it through, or has an attack
                // cooldown running.
                bool battleDesired = false;
                curDesirability = 0f;
                curDesirability2 = 0f;
                if (battleScore >= bestBattleScore && distance < 21.6f)
                {
                    if (brain.Goals[0].goalCode != goalType.Battle && ((!rel.HasLOS(string.Empty) && this.agent.justHitByAgent.agentID != hated.agentID) || !(distance < 13.44f)))
                    {
                        if (brain.Goals[0].goalCode == goalType.Battle || (this.agent.doorFollow && hated.frontDoorHelper != null && hated.frontDoorHelper.penetratedAgent == this.agent))
                        {
                            curDesirability = battleScore;
                            battleDesired = true;
                        }
                        else if (this.agent.attackCooldown > 0f)
                        {
                            curDesirability = battleScore;
                            battleDesired = true;
                        }
                    }
                    else
                    {
                        curDesirability = battleScore;
                        battleDesired = true;
                    }
                }
                // Flee desirability needs the enemy within 21.6 and a flee score at least the best
                // so far. It is set when the enemy is out of sight without a fresh hit, or 13.44
                // or more away. Otherwise it is set when already fleeing, on attack cooldown, or
                // when this enemy is a theft victim with hate under 15.
                if (fleeScore >= bestFleeScore && distance < 21.6f)
                {
                    if (brain.Goals[0].goalCode != goalType.Flee && ((!rel.HasLOS(string.Empty) && this.agent.justHitByAgent.agentID != hated.agentID) || !(distance < 13.44f)))
                    {
                        curDesirability2 = fleeScore;
                    }
                    else if (brain.Goals[0].goalCode == goalType.Flee)
                    {
                        curDesirability2 = fleeScore;
                    }
                    else if (this.agent.attackCooldown > 0f)
                    {
                        curDesirability2 = fleeScore;
                    }
                    else if (this.agent.hasStealingFromAgent && hated.agentID == this.agent.stealingFromAgent.agentID && hate < 15f)
                    {
                        curDesirability2 = fleeScore;
                    }
                }
                // Overrides apply in order, each on top of the last. Enraged forces battle to 100,
                // and a shrunk agent facing an unshrunk enemy forces flee to 100. An unshrunk
                // agent that wants to battle a shrunk enemy, or a quest rescue target facing an
                // object agent, forces battle to 100.
                if (this.agent.enraged && (curDesirability > 0f || curDesirability2 > 0f))
                {
                    curDesirability = 100f;
                    curDesirability2 = 0f;
                }
                if (this.agent.shrunk && !hated.shrunk && (curDesirability > 0f || curDesirability2 > 0f))
                {
                    curDesirability = 0f;
                    curDesirability2 = 100f;
                }
                if (!this.agent.shrunk && hated.shrunk && (curDesirability > 0f || curDesirability2 > 0f) && battleDesired)
                {
                    curDesirability = 100f;
                    curDesirability2 = 0f;
                }
                if (this.agent.rescueForQuest != null && hated.objectAgent && battleDesired)
                {
                    curDesirability = 100f;
                    curDesirability2 = 0f;
                }
                // Prisoners always get battle 100 and killer robots are always fled at 100, even
                // when both scores were 0. Enemies being arrested or bitten zero both scores, and
                // noCowards removes flee.
                if (this.agent.prisoner > 0)
                {
                    curDesirability = 100f;
                    curDesirability2 = 0f;
                }
                if (hated.killerRobot)
                {
                    curDesirability = 0f;
                    curDesirability2 = 100f;
                }
                if (hated.hasGettingArrestedByAgent || hated.hasGettingBitByAgent)
                {
                    curDesirability = 0f;
                    curDesirability2 = 0f;
                }
                if (noCowards)
                {
                    curDesirability2 = 0f;
                }
                // Battle pick. Within 20 of home, or guarding the mayor, allows battle. An
                // employer allows it too, unless the agent is over 8 from home and the enemy's
                // last goal was Flee. Attack cooldown allows it, being more than 8 from the agent
                // it follows blocks it, and a burning enemy allows it regardless. Each later rule
                // overrides the earlier ones.
                if (curDesirability >= highestDesirability)
                {
                    bool canBattle = false;
                    if (homeDistance < 20f || this.agent.guardingMayor)
                    {
                        canBattle = true;
                    }
                    if (this.agent.hasEmployer)
                    {
                        canBattle = true;
                        if (homeDistance > 8f && hated.mostRecentGoalCode == goalType.Flee)
                        {
                            canBattle = false;
                        }
                    }
                    if (this.agent.attackCooldown > 0f)
                    {
                        canBattle = true;
                    }
                    if (this.agent.jobCode == jobType.Follow && this.agent.hasFollowing && Vector2.Distance(this.agent.curPosition, this.agent.following.curPosition) > 8f)
                    {
                        canBattle = false;
                    }
                    if (hated.onFireServer)
                    {
                        canBattle = true;
                    }
                    // The enemy is taken only if its raw battle score beats the best so far.
                    // highestDesirability then becomes this enemy's desirability, not its score.
                    if (canBattle && battleScore > bestBattleScore)
                    {
                        bestBattleScore = battleScore;
                        battleTarget = hated;
                        highestDesirability = curDesirability;
                        tempGoalBattle.battlingAgent = battleTarget;
                        chosenGoal = goalType.Battle;
                    }
                }
                // A flee pick needs flee desirability at least the current highest and at least
                // this enemy's battle desirability.
                if (!(curDesirability2 >= highestDesirability) || !(curDesirability2 >= curDesirability))
                {
                    continue;
                }
                bool canFlee = true;
                if (this.agent.jobCode == jobType.Follow && this.agent.hasFollowing && Vector2.Distance(this.agent.curPosition, this.agent.following.curPosition) > 8f)
                {
                    canFlee = false;
                }
                // A forced flee at 100 ignores the follow-distance block and records fleeTarget,
                // but still switches the goal only when its score beats bestFleeScore.
                if (curDesirability2 == 100f)
                {
                    canFlee = true;
                    fleeTarget = hated;
                }
                if (canFlee && fleeScore > bestFleeScore)
                {
                    bestFleeScore = fleeScore;
                    fleeTarget = hated;
                    highestDesirability = curDesirability2;
                    tempGoalFlee.fleeingAgent = fleeTarget;
                    chosenGoal = goalType.Flee;
                }
            }
        }
        // Danger fleeing is scored only for agents that are non-prisoners or have an owner, and
        // that are awake, in a Normal level, not zombified, not a ghost, and not flagged
        // hasDangerMajorMinor. It starts from any current FleeDanger goal, then AssessDanger
        // checks nearby dangers and fills topDanger.
        if ((this.agent.prisoner == 0 || this.agent.ownerID > 0) && !this.agent.sleeping && levelTypeNormal && !this.agent.zombified && !this.agent.ghost && !this.agent.hasDangerMajorMinor)
        {
            curDesirability = 0f;
            mustBeZero = false;
            // Keeping a current FleeDanger goal: a Minor, MajorMinor or Major danger within 21.6
            // scores 20. The score is 0 and locked by mustBeZero on MajorMinor dangers for exempt
            // agents: employees whose danger comes from their employer, a player or another
            // employee, agents with quest roles, cop bots, WerewolfB and war-zone agents.
            if (brain.Goals[0].goalCode == goalType.FleeDanger)
            {
                GoalFleeDanger goalFleeDanger = (GoalFleeDanger)brain.Goals[0];
                if ((goalFleeDanger.dangerTypeCode == dangerStatus.Minor || goalFleeDanger.dangerTypeCode == dangerStatus.MajorMinor || goalFleeDanger.dangerTypeCode == dangerStatus.Major) && Vector2.Distance(this.agent.curPosition, goalFleeDanger.dangerPos) < 21.6f)
                {
                    bool dangerFromPlayer = false;
                    bool dangerFromEmployee = false;
                    if (goalFleeDanger.danger.agent != null)
                    {
                        if (goalFleeDanger.danger.agent.isPlayer != 0)
                        {
                            dangerFromPlayer = true;
                        }
                        else if (goalFleeDanger.danger.agent.hasEmployer)
                        {
                            dangerFromEmployee = true;
                        }
                    }
                    if (goalFleeDanger.dangerTypeCode == dangerStatus.MajorMinor && ((this.agent.hasEmployer && (this.agent.employer == goalFleeDanger.danger.agent || dangerFromPlayer || dangerFromEmployee)) || this.agent.questGiverQuest != null || this.agent.questEnderQuest != null || this.agent.rescueForQuest != null || this.agent.copBot || this.agent.agentName == "WerewolfB" || this.agent.warZoneAgent))
                    {
                        curDesirability = 0f;
                        mustBeZero = true;
                    }
                    else
                    {
                        curDesirability = 20f;
                    }
                    if (goalFleeDanger.danger.agent != null && goalFleeDanger.agent.invisible)
                    {
                        curDesirability = 0f;
                        mustBeZero = true;
                    }
                }
                // A Prison danger scores 250 (20 for a Gorilla) unless the agent has retreated
                // indoors. A Spooked danger then scores 20, replacing either value above.
                if (goalFleeDanger.dangerTypeCode == dangerStatus.Prison && !this.agent.retreatedIndoors)
                {
                    curDesirability = (this.agent.agentName == "Gorilla") ? 20f : 250f;
                }
                if (goalFleeDanger.danger.dangerSizeCode == dangerSizeType.Spooked)
                {
                    curDesirability = 20f;
                }
            }
            // topDanger is cleared here, so AssessDanger's "no top danger yet" test starts fresh
            // for each arbitration.
            topDanger = null;
            List<Danger> dangerListNoCollider = gc.dangerListNoCollider;
            for (int j = 0; j < dangerListNoCollider.Count; j++)
            {
                Danger danger = dangerListNoCollider[j];
                // Dangers without colliders are tested by area. Box dangers use a strict
                // half-width and half-height box around their position. Others use distance to
                // their source under half the radius, so a radius of 6 means within 3 units.
                // Errors in the radius path are swallowed.
                if (danger.usingBox)
                {
                    if (agent.curPosX > danger.curPosition.x - danger.dangerHalfWidth && agent.curPosX < danger.curPosition.x + danger.dangerHalfWidth && agent.curPosY > danger.curPosition.y - danger.dangerHalfHeight && agent.curPosY < danger.curPosition.y + danger.dangerHalfHeight)
                    {
                        AssessDanger(danger);
                    }
                }
                else
                {
                    try
                    {
                        float dangerDistance = Vector2.Distance(agent.curPosition, danger.playfieldObject.curPosition);
                        if (dangerDistance < danger.dangerRadius / 2f)
                        {
                            AssessDanger(danger);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // The agent's own danger list is assessed after the shared list, so a qualifying major
            // danger here replaces any found above.
            List<Danger> combinedDangers = agent.dangers;
            for (int k = 0; k < combinedDangers.Count; k++)
            {
                Danger combinedDanger = combinedDangers[k];
                AssessDanger(combinedDanger);
            }
            // Scoring the chosen danger: a Prison danger for this agent's own escape prison and
            // starting chunk scores 250 (20 for a Gorilla). That applies to an unowned, unemployed
            // non-prisoner that is not following anyone or a rescue target. An accepted Rescue
            // quest targeting the agent drops this to 7.
            if (topDanger != null)
            {
                if (topDanger.dangerTypeCode == dangerStatus.Prison && topDanger.prison == agent.prisonEscape && topDanger.startingChunk == agent.startingChunk && agent.prisoner == 0 && brain.Goals[0].goalCode != goalType.Follow && !agent.hasEmployer && agent.rescueForQuest == null)
                {
                    curDesirability = (agent.agentName == "Gorilla") ? 20f : 250f;
                    List<Quest> mainQuestList = gc.quests.mainQuestList;
                    for (int l = 0; l < mainQuestList.Count; l++)
                    {
                        Quest quest = mainQuestList[l];
                        if (quest.questStatus != "NotAccepted" && quest.questType == "Rescue" && quest.questTarget1 == agent)
                        {
                            curDesirability = 7f;
                        }
                    }
                }
                else if (topDanger.dangerSizeCode == dangerSizeType.AnnoyedAgent)
                {
                    // Annoyed-agent dangers score 7 for employees and 30 for everyone else.
                    // Spooked dangers score 20, and other non-minor dangers 30.
                    if (agent.hasEmployer)
                    {
                        curDesirability = 7f;
                    }
                    else
                    {
                        curDesirability = 30f;
                    }
                }
                else if (topDanger.dangerSizeCode == dangerSizeType.Spooked)
                {
                    curDesirability = 20f;
                }
                else if (topDanger.dangerTypeCode != dangerStatus.Prison && topDanger.dangerTypeCode != dangerStatus.Minor && topDanger.dangerTypeCode != dangerStatus.ReallyMinor && topDanger.dangerSizeCode != dangerSizeType.AnnoyedAgent)
                {
                    curDesirability = 30f;
                }
                else if (topDanger.dangerTypeCode == dangerStatus.Minor || topDanger.dangerTypeCode == dangerStatus.ReallyMinor)
                {
                    // Minor dangers score 15 only for agents with no tie to the source. That means
                    // modToughness 0, unowned, unemployed, not following, no quest roles, and a
                    // relationship that is not Aligned, Loyal or Hostile. An agent standing on an
                    // owned tile of its starting chunk flees only if the source is also on an
                    // owned tile with the same prison value.
                    if (topDanger.agent != null && agent.modToughness == 0 && agent.slaveOwners.Count == 0 && agent.relationships.GetRelCode(topDanger.agent) != relStatus.Aligned && agent.relationships.GetRelCode(topDanger.agent) != relStatus.Loyal && agent.relationships.GetRelCode(topDanger.agent) != relStatus.Hostile && agent.questGiverQuest == null && agent.questEnderQuest == null && agent.killForQuest == null && agent.rescueForQuest == null && brain.Goals[0].goalCode != goalType.Follow && !agent.hasEmployer)
                    {
                        TileData curTileData = agent.curTileData;
                        if (curTileData.chunkID == agent.startingChunk && curTileData.owner > 0)
                        {
                            curTileData = topDanger.agent.curTileData;
                            if (curTileData.owner > 0 && agent.prisoner == topDanger.agent.prisoner)
                            {
                                curDesirability = 15f;
                            }
                        }
                        else
                        {
                            curDesirability = 15f;
                        }
                    }
                }
            }
            // An exemption set during danger assessment overrides every danger score above.
            if (mustBeZero)
            {
                curDesirability = 0f;
            }
            // FleeDanger wins at an equal or higher score. Its data comes from topDanger, or from
            // the running FleeDanger goal when there is none. A 0 score can still be recorded
            // while nothing has scored, and the Idle fallback replaces that later.
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                if (topDanger != null)
                {
                    tempGoalFleeDanger.danger = topDanger;
                    tempGoalFleeDanger.dangerType = topDanger.dangerType;
                    tempGoalFleeDanger.dangerTypeCode = topDanger.dangerTypeCode;
                    tempGoalFleeDanger.dangerPos = topDanger.tr.position;
                }
                else if (brain.Goals[0].goalCode == goalType.FleeDanger)
                {
                    GoalFleeDanger goalFleeDanger2 = (GoalFleeDanger)brain.Goals[0];
                    tempGoalFleeDanger.danger = goalFleeDanger2.danger;
                    tempGoalFleeDanger.dangerType = goalFleeDanger2.dangerType;
                    tempGoalFleeDanger.dangerTypeCode = goalFleeDanger2.dangerTypeCode;
                    tempGoalFleeDanger.dangerPos = goalFleeDanger2.dangerPos;
                }
                chosenGoal = goalType.FleeDanger;
            }
        }
        // Gang cohesion for gang members that have no employer and are not mugging (doingMugging
        // == -1). It finds the closest living, unemployed member of the same gang, and notes the
        // gang's mayor if there is one.
        if (agent.gang != 0 && agent.doingMugging == -1 && !agent.hasEmployer)
        {
            float closestGangDist = 9999f;
            Agent closestGangMember = null;
            List<Agent> gangMembers = agent.gangMembers;
            Agent gangMayor = null;
            float mayorDist = 0f;
            for (int m = 0; m < gangMembers.Count; m++)
            {
                Agent gangMember = gangMembers[m];
                if (gangMember.gang != agent.gang || gangMember.objectMultAgent._dead || gangMember.agentID == agent.agentID || gangMember.hasEmployer)
                {
                    continue;
                }
                float gangDist = Vector2.Distance(agent.curPosition, gangMember.curPosition);
                if (gangMember.isMayor)
                {
                    gangMayor = gangMember;
                    mayorDist = gangDist;
                }
                if (gangDist < closestGangDist)
                {
                    closestGangDist = gangDist;
                    closestGangMember = gangMember;
                }
            }
            // With a member found and no fight challenge pending, canWarn targets that member when
            // it is more than 3 units away (2 while already following). The mayor replaces it when
            // over 5 units away. canWarn feeds the Follow candidate next.
            if (closestGangDist != 9999f && agent.challengedToFight == 0)
            {
                float followDist = 3f;
                if (agent.mostRecentGoalCode == goalType.Follow)
                {
                    followDist = 2f;
                }
                if (closestGangDist > followDist)
                {
                    agent.canWarn = closestGangMember;
                }
                if (mayorDist > 5f)
                {
                    agent.canWarn = gangMayor;
                }
            }
        }
        // Follows canWarn at 10, only while nothing above has reached 10.
        if (agent.canWarn != null && highestDesirability < 10f)
        {
            curDesirability = 10f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                tempGoalFollow.followingAgent = agent.canWarn;
                chosenGoal = goalType.Follow;
            }
        }
        // An agent listening to another's joke follows that agent at 10, under the same below-10
        // rule.
        if (agent.listeningToAgentsJoke != null && highestDesirability < 10f)
        {
            curDesirability = 10f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                tempGoalFollow.followingAgent = agent.listeningToAgentsJoke;
                chosenGoal = goalType.Follow;
            }
        }
        // An ongoing Steal default goal scores 10 while no target already scored 10. It is
        // abandoned, falling back to a WanderFar default goal, when the target is invisible or
        // vanished, the thief is owned or employed, friendly with the target, or being arrested or
        // bitten.
        if (agent.defaultGoalCode == goalType.Steal && highestDesirability < 10f)
        {
            curDesirability = 10f;
            relStatus relCode = agent.relationships.GetRelCode(agent.stealingFromAgent);
            if (agent.stealingFromAgent.invisible || agent.stealingFromAgent.disappeared || agent.slaveOwners.Count > 0 || agent.hasEmployer || relCode == relStatus.Aligned || relCode == relStatus.Loyal || relCode == relStatus.Friendly || agent.hasGettingArrestedByAgent || agent.hasGettingBitByAgent)
            {
                curDesirability = 0f;
                agent.SetDefaultGoal("WanderFar");
            }
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                tempGoalSteal.stealingFromAgent = agent.stealingFromAgent;
                chosenGoal = goalType.Steal;
            }
        }
        // An ongoing Bite scores 10. It is abandoned, restoring the previous default goal, when
        // the target is invisible or vanished, the biter is owned or being arrested, or the
        // relationship is Aligned, Loyal or Friendly.
        if (agent.defaultGoalCode == goalType.Bite && highestDesirability < 10f)
        {
            curDesirability = 10f;
            relStatus relCode2 = agent.relationships.GetRelCode(agent.bitingTarget);
            if (agent.bitingTarget.invisible || agent.bitingTarget.disappeared || agent.slaveOwners.Count > 0 || relCode2 == relStatus.Aligned || relCode2 == relStatus.Loyal || relCode2 == relStatus.Friendly || agent.hasGettingArrestedByAgent)
            {
                curDesirability = 0f;
                agent.SetDefaultGoal(agent.previousDefaultGoal);
            }
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                tempGoalBite.bitingTarget = agent.bitingTarget;
                chosenGoal = goalType.Bite;
            }
        }
        // An ongoing Cannibalize scores 10. It is abandoned, restoring the previous default goal,
        // when the corpse vanished or the agent is owned.
        if (agent.defaultGoalCode == goalType.Cannibalize && highestDesirability < 10f)
        {
            curDesirability = 10f;
            if (agent.cannibalizingTarget.disappeared || agent.slaveOwners.Count > 0)
            {
                curDesirability = 0f;
                agent.SetDefaultGoal(agent.previousDefaultGoal);
            }
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                tempGoalCannibalize.cannibalizingTarget = agent.cannibalizingTarget;
                chosenGoal = goalType.Cannibalize;
            }
        }
        // An ongoing GoGet scores 10 while the item exists, has not fallen into a hole, and is
        // still active. Otherwise the previous default goal is restored.
        if (agent.defaultGoalCode == goalType.GoGet && highestDesirability < 10f)
        {
            curDesirability = 10f;
            if (agent.goGettingTarget == null)
            {
                curDesirability = 0f;
                agent.SetDefaultGoal(agent.previousDefaultGoal);
            }
            else if (agent.goGettingTarget.fellInHole || !agent.goGettingTarget.go.activeSelf)
            {
                curDesirability = 0f;
                agent.SetDefaultGoal(agent.previousDefaultGoal);
            }
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                tempGoalGoGet.item = agent.goGettingTarget;
                chosenGoal = goalType.GoGet;
            }
        }
        // Interact candidate for each player. It applies when the player's interaction target is
        // this agent's sprite object, or in multiplayer a remote player is this agent's
        // interactingAgent. It also applies when any other living member of this gang is being
        // interacted with; that member's interactor then takes over, and the last such member
        // wins.
        List<Agent> playerAgentList = gc.playerAgentList;
        for (int n = 0; n < playerAgentList.Count; n++)
        {
            Agent interactor = playerAgentList[n];
            bool remoteInteracting = false;
            if (gc.multiplayerMode && this.agent.interactingAgent == interactor && !interactor.localPlayer)
            {
                remoteInteracting = true;
            }
            bool gangInteracting = false;
            if (this.agent.gang != 0)
            {
                for (int memberIndex = 0; memberIndex < this.agent.gangMembers.Count; memberIndex++)
                {
                    Agent member = this.agent.gangMembers[memberIndex];
                    if (member.agentID != this.agent.agentID && member.interactingAgent != null && !member.objectMultAgent._dead)
                    {
                        gangInteracting = true;
                        interactor = member.interactingAgent;
                    }
                }
            }
            if (!(interactor.interactionHelper.interactionObject == this.agent.agentSpriteTransform.gameObject) && !remoteInteracting && !gangInteracting)
            {
                continue;
            }
            // Agents holding a questGiverQuest score 1000, enough to beat every goal below 1000.
            // All others score 9.2.
            if (this.agent.questGiverQuest != null)
            {
                curDesirability = 1000f;
            }
            else
            {
                curDesirability = 9.2f;
            }
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                tempGoalInteract.interactingAgent = interactor;
                chosenGoal = goalType.Interact;
            }
        }
        // Walking to an exit scores 200 when wanted. A rescue target heads for the start point
        // when extraVar is 0 and otherwise the exit. An escaping slave takes whichever of start
        // and exit is closer. A quest kill target goes to wantsToExitLocation or else the start.
        // Only the default case walks unescorted to the exit.
        if (this.agent.wantsToExit && highestDesirability < 200f)
        {
            curDesirability = 200f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                if (this.agent.rescueForQuest != null)
                {
                    if (this.agent.rescueForQuest.extraVar == 0)
                    {
                        tempGoalWalkToExit.myObject = gc.startingPoint;
                    }
                    else
                    {
                        tempGoalWalkToExit.myObject = gc.exitPoint;
                    }
                    tempGoalWalkToExit.escorting = true;
                }
                else if (this.agent.slaveWantsToExit)
                {
                    float startDist = Vector2.Distance(base.transform.position, gc.startingPoint.tr.position);
                    float exitDist = Vector2.Distance(base.transform.position, gc.exitPoint.tr.position);
                    if (startDist < exitDist)
                    {
                        tempGoalWalkToExit.myObject = gc.startingPoint;
                    }
                    else
                    {
                        tempGoalWalkToExit.myObject = gc.exitPoint;
                    }
                    tempGoalWalkToExit.escorting = true;
                }
                else if (this.agent.killForQuest != null)
                {
                    if (this.agent.wantsToExitLocation == null)
                    {
                        tempGoalWalkToExit.myObject = gc.startingPoint;
                    }
                    else
                    {
                        tempGoalWalkToExit.myObject = this.agent.wantsToExitLocation;
                    }
                    tempGoalWalkToExit.escorting = true;
                }
                else
                {
                    tempGoalWalkToExit.myObject = gc.exitPoint;
                    tempGoalWalkToExit.escorting = false;
                }
                chosenGoal = goalType.WalkToExit;
            }
        }
        // A slave with exactly one owner, who is a non-player, alive and fleeing from battle or
        // danger, starts following that owner. A slave following anyone other than its NPC owner
        // stops following.
        bool followOwner = false;
        if (this.agent.slaveOwners.Count == 1 && this.agent.challengedToFight == 0)
        {
            Agent slaveOwner = this.agent.slaveOwners[0];
            if (slaveOwner.isPlayer == 0)
            {
                if ((slaveOwner.mostRecentGoalCode == goalType.Flee || slaveOwner.mostRecentGoalCode == goalType.FleeDanger) && !slaveOwner.objectMultAgent._dead)
                {
                    followOwner = true;
                    this.agent.SetFollowing(slaveOwner);
                }
                else if (this.agent.hasFollowing && slaveOwner != this.agent.following)
                {
                    this.agent.SetFollowing(null);
                }
            }
        }
        // Following scores 200 for rescue targets, 10 when hostile to the followed agent, and 8
        // otherwise. It requires a Follow or None job, or the slave case above, with no big job,
        // and both sharing the prison value.
        if ((this.agent.jobCode == jobType.Follow || this.agent.jobCode == jobType.None || followOwner) && this.agent.jobBigCode == jobType.None && this.agent.hasFollowing && highestDesirability < 200f && this.agent.following.prisoner == this.agent.prisoner)
        {
            if (this.agent.rescueForQuest != null)
            {
                curDesirability = 200f;
            }
            else
            {
                curDesirability = (this.agent.relationships.GetRelCode(this.agent.following) == relStatus.Hostile) ? 10f : 8f;
            }
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                tempGoalFollow.followingAgent = this.agent.following;
                chosenGoal = goalType.Follow;
            }
        }
        // Jobs score 10. With no small job but a big one, the big job is copied into job and
        // jobCode here, so it stays the active job in later arbitrations.
        if ((this.agent.jobCode != jobType.None || (this.agent.jobBigCode != jobType.None && this.agent.jobCode == jobType.None)) && highestDesirability < 10f)
        {
            curDesirability = 10f;
            if (this.agent.jobCode == jobType.None)
            {
                this.agent.job = this.agent.jobBig;
                this.agent.jobCode = this.agent.jobBigCode;
            }
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                tempGoalDoJob.workingForAgent = this.agent.employer;
                tempGoalDoJob.curJob = this.agent.job;
                tempGoalDoJob.curJobCode = this.agent.jobCode;
                tempGoalDoJob.assignedPos = this.agent.assignedPos;
                tempGoalDoJob.assignedAgent = this.agent.assignedAgent;
                tempGoalDoJob.assignedObject = this.agent.assignedObject;
                chosenGoal = goalType.DoJob;
            }
        }
        // Firefighters with a special ability that has charges left head for the nearest fire at
        // 9.8. The fire must not be unquenchable, an item fire or already being destroyed, and
        // must be in the same lockdown zone. With no such fire the score stays 0.
        if (this.agent.firefighter && !this.agent.retreatedIndoors && highestDesirability < 9.8f)
        {
            curDesirability = 0f;
            Fire fire = null;
            float closestFireDist = 10000f;
            if (gc.firesList.Count > 0)
            {
                InvItem invItem = null;
                invItem = this.agent.inventory.equippedSpecialAbility;
                if (invItem != null && invItem.invItemCount != 0)
                {
                    for (int fireIndex = 0; fireIndex < gc.firesList.Count; fireIndex++)
                    {
                        Fire candidateFire = gc.firesList[fireIndex];
                        if (!candidateFire.neverGoOut && !candidateFire.itemFire && !candidateFire.destroying)
                        {
                            float fireDist = Vector2.Distance(candidateFire.tr.position, this.agent.tr.position);
                            if (fireDist < closestFireDist && !gc.tileInfo.DifferentLockdownZones(this.agent.curTileData, candidateFire.curTileData))
                            {
                                closestFireDist = fireDist;
                                fire = candidateFire;
                                curDesirability = 9.8f;
                            }
                        }
                    }
                }
            }
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                tempGoalFindFire.fire = fire;
                chosenGoal = goalType.FindFire;
            }
        }
        // An active arsonist holding a MolotovCocktail keeps its current target until it is
        // destroyed, and otherwise picks a new one. Having a target scores 10000, which beats
        // everything except the 1000000 and 10000000 tiers below.
        if (this.agent.arsonist && !this.agent.retreatedIndoors)
        {
            curDesirability = 0f;
            if (this.agent.activeArsonist)
            {
                bool hasTarget = false;
                if (this.agent.inventory.HasItem("MolotovCocktail"))
                {
                    if (this.agent.curArsonTarget != null)
                    {
                        if (this.agent.curArsonTarget.ora._destroyed)
                        {
                            this.agent.curArsonTarget = null;
                        }
                        else
                        {
                            hasTarget = true;
                        }
                    }
                    Agent firefighterPlayer = null;
                    float firefighterDist = 10000f;
                    for (int playerIndex = 0; playerIndex < gc.playerAgentList.Count; playerIndex++)
                    {
                        if (!(gc.playerAgentList[playerIndex].bigQuest == "Firefighter"))
                        {
                            continue;
                        }
                        Agent candidatePlayer = gc.playerAgentList[playerIndex];
                        float playerDist = Vector2.Distance(this.agent.curPosition, candidatePlayer.curPosition);
                        if (playerDist < firefighterDist)
                        {
                            firefighterDist = playerDist;
                            firefighterPlayer = candidatePlayer;
                        }
                    }
                    if (!hasTarget)
                    {
                        // Candidates come from the active objects list. They must burn, be
                        // destructible, accumulate damage and be real, be in the same lockdown
                        // zone, and not be a door, window or view blocker. They must also be off
                        // prison and private property, not already a fire source, not targeted
                        // before, not named like the last target, over 1.28 away and not already
                        // on fire.
                        List<ObjectReal> arsonCandidates = new List<ObjectReal>();
                        for (int objectIndex = 0; objectIndex < gc.objectRealListActive.Count; objectIndex++)
                        {
                            ObjectReal objectReal = gc.objectRealListActive[objectIndex];
                            if (!objectReal.fireProof && !objectReal.cantBeDestroyed && objectReal.damageAccumulates && !objectReal.notRealObject && !gc.tileInfo.DifferentLockdownZones(this.agent.curTileData, objectReal.curTileData) && objectReal.objectName != "Door" && objectReal.objectName != "Window" && !objectReal.blocksView && objectReal.prisonObject == 0 && objectReal.curTileData.privateProperty2 == 0 && !objectReal.canStartFireInObject && !this.agent.arsonTargets.Contains(objectReal))
                            {
                                bool sameAsLast = false;
                                if (this.agent.arsonTargets.Count > 0 && this.agent.arsonTargets[this.agent.arsonTargets.Count - 1].objectName == objectReal.objectName)
                                {
                                    sameAsLast = true;
                                }
                                if (!sameAsLast && Vector2.Distance(this.agent.curPosition, objectReal.curPosition) > 1.28f && objectReal.fire == null)
                                {
                                    bool validTarget = false;
                                    // Before the first arson, a candidate must also be within 8 of
                                    // the nearest player whose bigQuest is "Firefighter". After
                                    // that any candidate passes this step.
                                    if (!this.agent.didArson)
                                    {
                                        if (Vector2.Distance(objectReal.curPosition, firefighterPlayer.curPosition) < 8f)
                                        {
                                            validTarget = true;
                                        }
                                    }
                                    else
                                    {
                                        validTarget = true;
                                    }
                                    // Owned objects with a starting chunk also need a matching
                                    // living owner agent, or they are rejected.
                                    if (objectReal.owner != 0 && objectReal.startingChunk != 0)
                                    {
                                        bool ownerAlive = false;
                                        for (int agentIndex = 0; agentIndex < gc.agentList.Count; agentIndex++)
                                        {
                                            Agent owner = gc.agentList[agentIndex];
                                            if (owner.ownerID == objectReal.owner && owner.startingChunk == objectReal.owner && !owner.objectMultAgent._dead)
                                            {
                                                ownerAlive = true;
                                                break;
                                            }
                                        }
                                        if (!ownerAlive)
                                        {
                                            validTarget = false;
                                        }
                                    }
                                    if (validTarget)
                                    {
                                        arsonCandidates.Add(objectReal);
                                    }
                                }
                            }
                        }
                        // A random candidate is picked, with Random.Range's upper bound exclusive.
                        // It is recorded in arsonTargets so it is never picked again, and an
                        // object agent is spawned for it if missing.
                        if (arsonCandidates.Count > 0)
                        {
                            hasTarget = true;
                            this.agent.curArsonTarget = arsonCandidates[UnityEngine.Random.Range(0, arsonCandidates.Count)];
                            this.agent.arsonTargets.Add(this.agent.curArsonTarget);
                            if (this.agent.curArsonTarget.objectAgent == null)
                            {
                                this.agent.curArsonTarget.SpawnObjectAgent();
                            }
                            Debug.Log("Molotov Target: " + this.agent + " - " + this.agent.curArsonTarget);
                        }
                    }
                }
                if (hasTarget)
                {
                    curDesirability = 10000f;
                }
                if (curDesirability >= highestDesirability)
                {
                    highestDesirability = curDesirability;
                    tempGoalCommitArson.arsonObject = this.agent.curArsonTarget;
                    chosenGoal = goalType.CommitArson;
                }
            }
        }
        // Noise reaction runs only while nothing has scored 9.5 or more. Score = distance × 100 ×
        // (volume + 1)^1.5, so it grows with both distance and volume. Example: distance 4 at
        // volume 1 gives 4 × 100 × 2.83, about 1131.
        if (highestDesirability < 9.5f)
        {
            float noiseScore = 0f;
            float bestNoiseScore = 0f;
            float noiseDist = 0f;
            float crimeNoiseDist = 9999f;
            Noise bestNoise = null;
            float bestNoiseVol = 0f;
            bool windowChosen = false;
            Noise currentNoise = null;
            bool reactingToNoise = false;
            // The noise currently being reacted to, or a recent distraction noise, is scored first
            // as the baseline. A new noise must match or beat it to replace it.
            if (brain.Goals[0].goalCode == goalType.NoiseReact)
            {
                currentNoise = this.agent.mostRecentNoise;
                reactingToNoise = true;
            }
            else if (this.agent.mostRecentGoalCode == goalType.NoiseReact && this.agent.mostRecentNoise.distraction)
            {
                currentNoise = this.agent.mostRecentNoise;
            }
            // For the baseline, being the victim of a crime on that noise multiplies the score by
            // 200 and raises desirability to 9.5. Door-helper and alarm noises get a further ×10.
            if (currentNoise != null && (currentNoise.isActiveAndEnabled || reactingToNoise))
            {
                noiseDist = Vector2.Distance(this.agent.curPosition, currentNoise.curPosition);
                noiseScore = noiseDist * 100f * Mathf.Pow(this.agent.curNoiseVol + 1f, 1.5f);
                bool isVictim = false;
                List<NoiseCrime> noiseCrimes = currentNoise.noiseCrimes;
                for (int crimeIndex = 0; crimeIndex < noiseCrimes.Count; crimeIndex++)
                {
                    NoiseCrime noiseCrime = noiseCrimes[crimeIndex];
                    if (noiseCrime.victim == this.agent)
                    {
                        noiseScore = noiseDist * 100f * Mathf.Pow(this.agent.curNoiseVol + 1f, 1.5f);
                        noiseScore *= 200f;
                        crimeNoiseDist = noiseDist;
                        isVictim = true;
                    }
                }
                if (currentNoise.type == "DoorHelper" || currentNoise.type == "Alarm")
                {
                    noiseScore *= 10f;
                }
                curDesirability = isVictim ? 9.5f : 9f;
                bestNoise = currentNoise;
                bestNoiseScore = noiseScore;
                bestNoiseVol = this.agent.curNoiseVol;
            }
            // The noise loop overwrites noiseDist for every noise, so each noise's distance is
            // measured before any skip test.
            List<Noise> noiseList = gc.noiseList;
            for (int noiseIndex = 0; noiseIndex < noiseList.Count; noiseIndex++)
            {
                Noise candidate = noiseList[noiseIndex];
                noiseDist = Vector2.Distance(this.agent.curPosition, candidate.curPosition);
                // Skipped outright: noises made by this agent, noises whose state is not 0, every
                // noise while this agent is battling, and every noise while it is following
                // someone.
                if (!(candidate.agent != this.agent) || brain.Goals[0].goalCode == goalType.Battle || candidate.state != 0 || this.agent.hasFollowing)
                {
                    continue;
                }
                // While pathing (pathing == 1), quiet noises (volume 0, 0.2 or 0.5) are heard only
                // when they are BulletHitAgent and the agent is angryEnough. Agents with a Follow
                // job or a canWarn target hear nothing, and on tracks noises of volume 1 or less
                // are dropped.
                bool canHear = true;
                if (this.agent.pathing == 1)
                {
                    if (candidate.volume == 0f || candidate.volume == 0.2f || candidate.volume == 0.5f)
                    {
                        if (candidate.type != "BulletHitAgent")
                        {
                            canHear = false;
                        }
                        if (!this.agent.angryEnough)
                        {
                            canHear = false;
                        }
                    }
                    if (this.agent.jobCode == jobType.Follow)
                    {
                        canHear = false;
                    }
                    if (this.agent.canWarn != null)
                    {
                        canHear = false;
                    }
                    if (this.agent.curTileData.tracks && candidate.volume <= 1f)
                    {
                        canHear = false;
                    }
                }
                // Each noise is heard at most once per agent through agentsHeard.
                if (candidate.agentsHeard.Contains(this.agent))
                {
                    canHear = false;
                }
                // HearingBlocked lets through only non-silent BulletHitAgent noises. Volume 0.2
                // noises reach only agents whose last goal was Guard, and noises with a
                // targetAgent reach only that agent.
                if ((candidate.volume == 0f || candidate.type != "BulletHitAgent") && this.agent.statusEffects.hasStatusEffect("HearingBlocked"))
                {
                    canHear = false;
                }
                if (candidate.volume == 0.2f && this.agent.mostRecentGoalCode != goalType.Guard)
                {
                    canHear = false;
                }
                if (candidate.type == "Trespassing" && this.agent.jobCode == jobType.Follow)
                {
                    canHear = false;
                }
                if (candidate.targetAgent != null && candidate.targetAgent != this.agent)
                {
                    canHear = false;
                }
                if (candidate.type == "LoudGuy" && candidate.playfieldObject != null && this.agent.jobCode == jobType.Follow && candidate.playfieldObject.playfieldObjectType == "Agent")
                {
                    Agent loudAgent = (Agent)candidate.playfieldObject;
                    if (loudAgent.isPlayer > 0)
                    {
                        canHear = false;
                    }
                }
                if (this.agent.dancing && candidate.volume <= 1f && candidate.type != "BulletHitAgent")
                {
                    canHear = false;
                }
                if (candidate.type == "Flee" && this.agent.zombified)
                {
                    canHear = false;
                }
                // A joke is heard only from the same owner and prison context, or when the agent
                // is answering a door. The joke must be in the same chunk unless the noise tile is
                // unowned, on the same owner value, and in an open prison or one matching this
                // agent's prisoner value.
                if (candidate.type == "Joke" && ((this.agent.curTileData.chunkID != candidate.curTileData.chunkID && candidate.curTileData.owner != 0) || this.agent.curTileData.owner != candidate.curTileData.owner || (this.agent.prisoner != candidate.curTileData.prison && !candidate.curTileData.prisonOpened)) && !this.agent.answeringDoor)
                {
                    canHear = false;
                }
                bool doorHelperIgnored = false;
                // Door-helper noises reach only their own doorHelperAgent, in the same chunk and
                // owner and not imprisoned. doorHelperIgnored records the rejection for the
                // sleeping rule below.
                if (candidate.type == "DoorHelper")
                {
                    if (this.agent.curTileData.chunkID != candidate.curTileData.chunkID || this.agent.curTileData.owner != candidate.curTileData.owner || candidate.doorHelperAgent != this.agent || this.agent.prisoner != 0)
                    {
                        canHear = false;
                        doorHelperIgnored = true;
                    }
                }
                else if (candidate.type == "WindowHelper")
                {
                    // Window-helper noises are heard only by their own windowHelperAgent. That
                    // agent drops the noise when its paired outside noise is at least the noise's
                    // distance away.
                    Noise outsideNoise = null;
                    float outsideDist = 0f;
                    float windowNoiseDist = 0f;
                    if (!gc.tileInfo.IsIndoors(this.agent.curPosition) && candidate.windowHelperAgent != this.agent)
                    {
                        canHear = false;
                    }
                    else if ((this.agent.curTileData.chunkID == candidate.curTileData.chunkID && this.agent.curTileData.owner == candidate.curTileData.owner) || !(candidate.windowHelperAgent != this.agent))
                    {
                        if (candidate.windowHelperAgent != this.agent)
                        {
                            canHear = false;
                        }
                        else if (candidate.windowHelperAgent == this.agent && candidate.outsideWindowNoise != null)
                        {
                            outsideNoise = candidate.outsideWindowNoise;
                            outsideDist = Vector2.Distance(this.agent.curPosition, outsideNoise.curPosition);
                            windowNoiseDist = candidate.noiseDistance;
                            if (outsideDist >= windowNoiseDist)
                            {
                                canHear = false;
                            }
                        }
                    }
                    else
                    {
                        canHear = false;
                    }
                }
                else if (candidate.type == "Alarm" && (this.agent.startingChunk != candidate.playfieldObject.startingChunk || (this.agent.ownerID != candidate.curTileData.owner && this.agent.ownerID != 99) || (this.agent.startingSector != 0 && this.agent.startingSector != candidate.playfieldObject.startingSector)))
                {
                    // Alarms reach only agents from the alarm's starting chunk whose ownerID
                    // matches the tile owner or is 99, and, when the agent has a starting sector,
                    // from the same sector.
                    canHear = false;
                }
                // For a sleeping agent that is not hearing-blocked, a noise under volume 3 that is
                // not a window noise or a rejected door noise is heard exactly when it lies at x
                // below 4999 on an owned tile. Quiet window noises other than "RapOnWindow" wake
                // no one.
                if (this.agent.sleeping && candidate.type != "WindowHelper" && (candidate.type != "DoorHelper" || !doorHelperIgnored) && candidate.volume < 3f && !this.agent.statusEffects.hasStatusEffect("HearingBlocked"))
                {
                    canHear = candidate.curPosition.x < 4999f && candidate.curTileData.owner > 0;
                }
                else if (this.agent.sleeping && candidate.type == "WindowHelper" && candidate.type2 != "RapOnWindow" && candidate.volume < 3f)
                {
                    canHear = false;
                }
                // Range test: the noise's reach is capped by hearingRange, and bullet-made noises
                // also count within 10.8. Example: noiseDistance 12 with hearingRange 8 gives a
                // reach of 8.
                if (canHear && (noiseDist < Mathf.Clamp(candidate.noiseDistance, 0f, this.agent.hearingRange) || (candidate.bulletMadeNoise && noiseDist < 10.8f)))
                {
                    // Candidate noises start from the same distance-and-volume formula as the
                    // baseline.
                    noiseScore = noiseDist * 100f * Mathf.Pow(candidate.volume + 1f, 1.5f);
                    bool crimeVictim = false;
                    List<NoiseCrime> noiseCrimes2 = candidate.noiseCrimes;
                    for (int crimeIndex2 = 0; crimeIndex2 < noiseCrimes2.Count; crimeIndex2++)
                    {
                        NoiseCrime noiseCrime2 = noiseCrimes2[crimeIndex2];
                        // Each crime on the noise naming this agent as victim multiplies the score
                        // by 10 and marks crimeVictim, raising desirability from 9 to 9.5. The
                        // crime already being investigated at the same distance is skipped.
                        if (!(noiseCrime2.victim == this.agent) || (this.agent.investigatingCrime && noiseDist == crimeNoiseDist))
                        {
                            continue;
                        }
                        if (candidate.type == "BulletHitAgent" || candidate.type == "LoudGuy")
                        {
                            Relationship noiseRel = null;
                            noiseRel = (candidate.targetAgent != null) ? this.agent.relationships.GetRelationship(candidate.targetAgent) : this.agent.relationships.GetRelationship(candidate.agent);
                            if (noiseRel.relTypeCode != relStatus.Hostile)
                            {
                                if (candidate.targetAgent != null && candidate.type == "BulletHitAgent")
                                {
                                    noiseRel = this.agent.relationships.GetRelationship(candidate.agent);
                                    if (noiseRel.relTypeCode != relStatus.Aligned && noiseRel.relTypeCode != relStatus.Loyal && noiseRel.relTypeCode != relStatus.Friendly && (!this.agent.sleeping || candidate.volume >= 3f))
                                    {
                                        noiseScore *= 10f;
                                        crimeVictim = true;
                                    }
                                }
                            }
                            else
                            {
                                noiseScore *= 10f;
                                crimeVictim = true;
                            }
                        }
                        else
                        {
                            noiseScore *= 10f;
                            crimeVictim = true;
                        }
                    }
                    // Door-helper, alarm and joke noises each get ×10. A door or alarm noise
                    // scores 0 when a joke is already chosen, and a joke after a chosen door noise
                    // is set 1 above it, so the joke wins.
                    if (candidate.type == "DoorHelper")
                    {
                        noiseScore *= 10f;
                        if (bestNoise != null && bestNoise.type == "Joke")
                        {
                            noiseScore = 0f;
                        }
                    }
                    if (candidate.type == "Alarm")
                    {
                        noiseScore *= 10f;
                        if (bestNoise != null && bestNoise.type == "Joke")
                        {
                            noiseScore = 0f;
                        }
                    }
                    if (candidate.type == "Joke")
                    {
                        noiseScore *= 10f;
                        if (bestNoise != null && bestNoise.type == "DoorHelper")
                        {
                            noiseScore = bestNoiseScore + 1f;
                        }
                    }
                    // The candidate replaces the best noise when it scores at least as much, so
                    // among equal scores the later noise in gc.noiseList wins.
                    if (noiseScore >= bestNoiseScore)
                    {
                        curDesirability = crimeVictim ? 9.5f : 9f;
                        bestNoise = candidate;
                        bestNoiseScore = noiseScore;
                        bestNoiseVol = candidate.volume;
                    }
                    // A window noise for this agent, when no noise reaction is running, is forced
                    // in at about ten million. The next check lifts it to about a hundred million
                    // and sets windowChosen, so later window noises cannot displace it.
                    if (candidate.type == "WindowHelper" && candidate.windowHelperAgent == this.agent && !windowChosen && brain.Goals[0].goalCode != goalType.NoiseReact)
                    {
                        curDesirability = 9f;
                        bestNoise = candidate;
                        bestNoiseScore = 9.999999E+06f;
                        bestNoiseVol = candidate.volume;
                    }
                    if (candidate.type == "WindowHelper" && candidate.windowHelperAgent == this.agent && candidate.closestWindow != null && !windowChosen && brain.Goals[0].goalCode != goalType.NoiseReact && (bestNoise != null || (ObjectReal)candidate.closestWindow.windowHelper != candidate.windowHelperAgent.frontDoorHelper))
                    {
                        curDesirability = 9f;
                        bestNoise = candidate;
                        bestNoiseScore = 9.999999E+07f;
                        windowChosen = true;
                        bestNoiseVol = candidate.volume;
                    }
                }
            }
            // The winning noise and its volume are saved on the agent, and the baseline step at
            // the top of the next arbitration starts from them.
            if (curDesirability >= highestDesirability && bestNoise != null)
            {
                highestDesirability = curDesirability;
                tempGoalNoiseReact.noise = bestNoise;
                tempGoalNoiseReact.noisePosition = bestNoise.curPosition;
                chosenGoal = goalType.NoiseReact;
                this.agent.curNoiseVol = bestNoiseVol;
                this.agent.mostRecentNoise = bestNoise;
            }
        }
        // Waiting out a danger scores 6 for gas, fire, bad music or water dangers from the agent's
        // own starting chunk. The last qualifying danger in gc.dangerList becomes the one waited
        // on. With none, the score stays 0.
        if (gc.dangerList.Count > 0)
        {
            curDesirability = 0f;
            Danger waitDanger = null;
            List<Danger> dangerList = gc.dangerList;
            for (int dangerIndex = 0; dangerIndex < dangerList.Count; dangerIndex++)
            {
                Danger candidateDanger = dangerList[dangerIndex];
                if ((candidateDanger.dangerTypeCode == dangerStatus.Gas || candidateDanger.dangerTypeCode == dangerStatus.Fire || candidateDanger.dangerTypeCode == dangerStatus.BadMusic1 || candidateDanger.dangerTypeCode == dangerStatus.BadMusic2 || candidateDanger.dangerTypeCode == dangerStatus.Water) && candidateDanger.startingChunk == this.agent.startingChunk)
                {
                    bool shouldWait = true;
                    // Exemptions: outdoor fires, gas for gas-resistant or employed agents and for
                    // firefighters busy with a fire or battle, water for employees, and bad music
                    // for owned agents.
                    if (candidateDanger.dangerTypeCode == dangerStatus.Fire && candidateDanger.playfieldObject != null && !tileInfo.IsIndoors(candidateDanger.playfieldObject.tr.position))
                    {
                        shouldWait = false;
                    }
                    if (candidateDanger.dangerTypeCode == dangerStatus.Gas && (this.agent.statusEffects.hasStatusEffect("ResistGas") || this.agent.hasEmployer || (this.agent.firefighter && (this.agent.mostRecentGoalCode == goalType.FindFire || this.agent.mostRecentGoalCode == goalType.Battle))))
                    {
                        shouldWait = false;
                    }
                    if (candidateDanger.dangerTypeCode == dangerStatus.Water && this.agent.hasEmployer)
                    {
                        shouldWait = false;
                    }
                    if (candidateDanger.dangerTypeCode == dangerStatus.BadMusic1)
                    {
                        if (this.agent.ownerID != 0)
                        {
                            shouldWait = false;
                        }
                    }
                    else if (candidateDanger.dangerTypeCode == dangerStatus.BadMusic2 && this.agent.ownerID != 0)
                    {
                        shouldWait = false;
                    }
                    // A later qualifying danger overwrites waitDanger, so the last qualifying
                    // entry in gc.dangerList is the one waited on.
                    if (shouldWait)
                    {
                        curDesirability = 6f;
                        waitDanger = candidateDanger;
                    }
                }
            }
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                tempGoalWaitForDangerEnd.danger = waitDanger;
                chosenGoal = goalType.WaitForDangerEnd;
            }
        }
        // Guard scores 5 as a default goal unless the agent has fled, which the Flee switch case
        // sets.
        if (this.agent.defaultGoalCode == goalType.Guard && !this.agent.hasFled && highestDesirability < 5f)
        {
            curDesirability = 5f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                chosenGoal = goalType.Guard;
            }
        }
        // Patrol scores 5 using the interest whose patrol point number matches curPatrolPoint,
        // with the last match winning. Without a match no Patrol is chosen.
        if (this.agent.defaultGoalCode == goalType.Patrol && !this.agent.hasFled && highestDesirability < 5f)
        {
            curDesirability = 5f;
            PatrolPointInterest patrolPointInterest = null;
            List<PatrolPointInterest> patrolPointInterests = this.agent.patrolPointInterests;
            for (int patrolIndex = 0; patrolIndex < patrolPointInterests.Count; patrolIndex++)
            {
                PatrolPointInterest candidatePatrolInterest = patrolPointInterests[patrolIndex];
                if (candidatePatrolInterest.patrolPoint.pointNum == this.agent.curPatrolPoint)
                {
                    patrolPointInterest = candidatePatrolInterest;
                }
            }
            if (curDesirability >= highestDesirability && patrolPointInterest != null && patrolPointInterest.patrolPoint != null)
            {
                highestDesirability = curDesirability;
                tempGoalPatrol.patrolPointInterest = patrolPointInterest;
                tempGoalPatrol.patrolPoint = patrolPointInterest.patrolPoint;
                chosenGoal = goalType.Patrol;
            }
        }
        // Curiosity scoring: score = 30 × interestValue / (distance × 100), clamped to 0..3.
        // Example: value 10 at distance 0.5 gives 6, clamped to 3, and at distance 5 it gives 0.6.
        // A new interest is searched only while nothing has reached 3.
        if ((this.agent.defaultGoalCode == goalType.None || this.agent.defaultGoalCode == goalType.CuriousObject) && this.agent.interests.Count > 0)
        {
            curDesirability = 0f;
            float interestScore = 0f;
            float bestInterestScore = 0f;
            float interestDist = 0f;
            Interest interest = null;
            if (this.agent.interest == null)
            {
                if (highestDesirability < 3f)
                {
                    List<Interest> interests = this.agent.interests;
                    for (int interestIndex = 0; interestIndex < interests.Count; interestIndex++)
                    {
                        Interest candidateInterest = interests[interestIndex];
                        bool interestValid = true;
                        // An interest on an agent counts only once that agent is dead.
                        if (candidateInterest.playfieldObject.CompareTag("Agent"))
                        {
                            Agent interestAgent = (Agent)candidateInterest.playfieldObject;
                            if (!interestAgent.objectMultAgent._dead)
                            {
                                interestValid = false;
                            }
                        }
                        if (!interestValid)
                        {
                            continue;
                        }
                        interestDist = Vector2.Distance(this.agent.curPosition, candidateInterest.playfieldObject.curPosition);
                        // A sole interest is reset to its maximum value on every scan.
                        if (interests.Count == 1)
                        {
                            candidateInterest.interestValue = candidateInterest.interestValueMax;
                        }
                        interestScore = 30f * candidateInterest.interestValue / (interestDist * 100f);
                        if (interestScore > bestInterestScore)
                        {
                            curDesirability = Mathf.Clamp(interestScore, 0f, 3f);
                            interest = candidateInterest;
                            bestInterestScore = interestScore;
                        }
                    }
                }
            }
            else
            {
                // An interest already held scores 3 directly, with no distance scoring.
                curDesirability = 3f;
                interest = this.agent.interest;
            }
            if (curDesirability >= highestDesirability && interest != null && interest.playfieldObject != null)
            {
                highestDesirability = curDesirability;
                tempGoalCuriousObject.interest = interest;
                tempGoalCuriousObject.playfieldObject = interest.playfieldObject;
                chosenGoal = goalType.CuriousObject;
            }
        }
        // Investigating scores 0.9, below nearly every other candidate, so it runs only when
        // little else applies.
        if (this.agent.investigation > 0 && highestDesirability < 0.9f)
        {
            curDesirability = 0.9f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                tempGoalInvestigate.investigatePosition = this.agent.investigatePosition;
                chosenGoal = goalType.Investigate;
            }
        }
        // GetElectionResults and the wander defaults score 2 each, and only while nothing higher
        // has scored.
        if (this.agent.defaultGoalCode == goalType.GetElectionResults && highestDesirability < 2f)
        {
            curDesirability = 2f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                chosenGoal = goalType.GetElectionResults;
            }
        }
        if (this.agent.defaultGoalCode == goalType.Wander && highestDesirability < 2f)
        {
            curDesirability = 2f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                chosenGoal = goalType.Wander;
            }
        }
        // Reset on every arbitration. The WanderFar, GetElectionResults and NoiseReact cases below
        // set it again from gang members' goals.
        this.agent.dontWalkGang = false;
        // WanderFar scores 2 as a default goal. An enraged agent also takes it, at 7.
        if ((this.agent.defaultGoalCode == goalType.WanderFar && highestDesirability < 2f) || (this.agent.enraged && curDesirability < 7f))
        {
            curDesirability = this.agent.enraged ? 7f : 2f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                chosenGoal = goalType.WanderFar;
            }
        }
        if (this.agent.defaultGoalCode == goalType.WanderInOwnedProperty && highestDesirability < 2f)
        {
            curDesirability = 2f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                chosenGoal = goalType.WanderInOwnedProperty;
            }
        }
        // A Sleep default scores 1.1 unless the agent has talk text. Sleepless agents with
        // modLeashes 1 switch their default to Guard instead, which is scored from the next
        // arbitration. Other sleepless agents get no Sleep candidate.
        if (this.agent.defaultGoalCode == goalType.Sleep && highestDesirability < 1.1f && !this.agent.hasTalkText)
        {
            if (this.agent.cantSleep && this.agent.modLeashes == 1)
            {
                this.agent.SetDefaultGoal("Guard");
            }
            else if (!this.agent.cantSleep)
            {
                curDesirability = 1.1f;
                if (curDesirability >= highestDesirability)
                {
                    highestDesirability = curDesirability;
                    chosenGoal = goalType.Sleep;
                }
            }
        }
        // Sit, Dance, IceSkate, Swim, Joke and ListenToJokeNPC defaults all score 1.1, only while
        // nothing above has scored more.
        if (this.agent.defaultGoalCode == goalType.Sit && highestDesirability < 1.1f)
        {
            curDesirability = 1.1f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                chosenGoal = goalType.Sit;
            }
        }
        if (this.agent.defaultGoalCode == goalType.Dance && highestDesirability < 1.1f)
        {
            curDesirability = 1.1f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                chosenGoal = goalType.Dance;
            }
        }
        if (this.agent.defaultGoalCode == goalType.IceSkate && highestDesirability < 1.1f)
        {
            curDesirability = 1.1f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                chosenGoal = goalType.IceSkate;
            }
        }
        if (this.agent.defaultGoalCode == goalType.Swim && highestDesirability < 1.1f)
        {
            curDesirability = 1.1f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                chosenGoal = goalType.Swim;
            }
        }
        if (this.agent.defaultGoalCode == goalType.Joke && highestDesirability < 1.1f)
        {
            curDesirability = 1.1f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                chosenGoal = goalType.Joke;
            }
        }
        if (this.agent.defaultGoalCode == goalType.ListenToJokeNPC && highestDesirability < 1.1f)
        {
            curDesirability = 1.1f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                chosenGoal = goalType.ListenToJokeNPC;
            }
        }
        // DoNothing scores 1000000 while the agent is tripped, dizzy, electrocuted, being arrested
        // or joining a party. Only killer robots, butler bots and Cinematic can displace it.
        if (this.agent.Tripped() || this.agent.dizzy || this.agent.electrocuted || this.agent.hasGettingArrestedByAgent || this.agent.relationships.joiningParty)
        {
            curDesirability = 1000000f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                chosenGoal = goalType.DoNothing;
            }
        }
        // Killer robots score 10000000 and chase the nearest living, non-ghost player, falling
        // back to playerAgent. The first non-vanished hologram in gc.agentList replaces that
        // target if it is closer, and later holograms are not checked.
        if (this.agent.killerRobot)
        {
            curDesirability = 10000000f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                tempGoalRobotFollow.followingAgent = null;
                tempGoalRobotFollow.followingAgent = gc.playerAgent;
                // With more than one player, each living, non-ghost player closer than the best so
                // far becomes the target, so the nearest one wins.
                if (playerAgentList.Count > 1)
                {
                    float closestPlayerDist = 1000000f;
                    Agent closestPlayer = gc.playerAgent;
                    for (int playerIndex = 0; playerIndex < playerAgentList.Count; playerIndex++)
                    {
                        Agent player = playerAgentList[playerIndex];
                        if (Vector2.Distance(player.curPosition, this.agent.curPosition) < closestPlayerDist && !player.objectMultAgent._dead && !player.ghost)
                        {
                            closestPlayer = player;
                            closestPlayerDist = Vector2.Distance(closestPlayer.curPosition, this.agent.curPosition);
                            tempGoalRobotFollow.followingAgent = closestPlayer;
                        }
                    }
                }
                // The loop breaks at the first non-vanished hologram whether or not it was closer,
                // so only that one hologram is ever compared.
                List<Agent> agentList = gc.agentList;
                for (int agentIndex = 0; agentIndex < agentList.Count; agentIndex++)
                {
                    Agent hologram = agentList[agentIndex];
                    if (hologram.hologram && !hologram.disappeared)
                    {
                        if (Vector2.Distance(hologram.curPosition, this.agent.curPosition) < Vector2.Distance(tempGoalRobotFollow.followingAgent.curPosition, this.agent.curPosition))
                        {
                            tempGoalRobotFollow.followingAgent = hologram;
                        }
                        break;
                    }
                }
                if (tempGoalRobotFollow.followingAgent != null)
                {
                    this.agent.SetOpponent(tempGoalRobotFollow.followingAgent);
                    chosenGoal = goalType.RobotFollow;
                }
            }
        }
        // Butler bots score 10000000 and clean corpses. A corpse is valid when it is dead for 3 or
        // more seconds, not resurrecting, fallen or vanished, in the same lockdown zone and
        // outdoors.
        if (this.agent.butlerBot)
        {
            curDesirability = 10000000f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                tempGoalRobotClean.cleaningObject = null;
                bool findNewFocus = true;
                // The current focus is kept while it is still a valid corpse, so the bot does not
                // hop between corpses each arbitration.
                if (this.agent.mostRecentCleaningFocus != null && this.agent.mostRecentCleaningFocus.isAgent)
                {
                    Agent playfieldObjectAgent = this.agent.mostRecentCleaningFocus.playfieldObjectAgent;
                    if (playfieldObjectAgent.objectMultAgent._dead && !playfieldObjectAgent.resurrect && !playfieldObjectAgent.FellInHole() && !playfieldObjectAgent.disappeared && playfieldObjectAgent.deadTime >= 3f && !gc.tileInfo.DifferentLockdownZones(this.agent.curTileData, playfieldObjectAgent.curTileData) && !gc.tileInfo.IsIndoors(playfieldObjectAgent.curPosition))
                    {
                        findNewFocus = false;
                    }
                    else
                    {
                        findNewFocus = true;
                    }
                }
                // Otherwise the nearest valid non-player corpse is picked. With several butler
                // bots, a corpse already held by any bot's focus is skipped, as are corpses with
                // quest involvement.
                if (findNewFocus)
                {
                    float closestCorpseDist = 1000000f;
                    Agent closestCorpse = null;
                    for (int corpseIndex = 0; corpseIndex < gc.agentList.Count; corpseIndex++)
                    {
                        Agent corpse = gc.agentList[corpseIndex];
                        if (corpse.isPlayer != 0 || corpse.resurrect || !corpse.objectMultAgent._dead || corpse.FellInHole() || corpse.disappeared || !(corpse.deadTime >= 3f) || gc.tileInfo.DifferentLockdownZones(this.agent.curTileData, corpse.curTileData) || gc.tileInfo.IsIndoors(corpse.curPosition))
                        {
                            continue;
                        }
                        float corpseDist = Vector2.Distance(corpse.curPosition, this.agent.curPosition);
                        if (!(corpseDist < closestCorpseDist))
                        {
                            continue;
                        }
                        bool unclaimed = true;
                        // A corpse held as any butler bot's focus is marked claimed and skipped.
                        if (gc.butlerBotList.Count > 1)
                        {
                            for (int botIndex = 0; botIndex < gc.butlerBotList.Count; botIndex++)
                            {
                                if (gc.butlerBotList[botIndex].mostRecentCleaningFocus == corpse)
                                {
                                    unclaimed = false;
                                }
                            }
                        }
                        if (corpse.QuestInvolvementFull())
                        {
                            unclaimed = false;
                        }
                        if (unclaimed)
                        {
                            closestCorpseDist = corpseDist;
                            closestCorpse = corpse;
                        }
                    }
                    // With no corpse found, the focus is left as it was and the goal gets a null
                    // cleaning object.
                    if (closestCorpse != null)
                    {
                        this.agent.mostRecentCleaningFocus = closestCorpse;
                        tempGoalRobotClean.cleaningObject = closestCorpse;
                    }
                }
                else
                {
                    tempGoalRobotClean.cleaningObject = this.agent.mostRecentCleaningFocus;
                }
                // RobotClean is chosen even when no corpse was found.
                chosenGoal = goalType.RobotClean;
            }
        }
        // Idle fallback: when nothing raised highestDesirability above 0, Idle wins at 1. It also
        // replaces a 0-score FleeDanger, FindFire, CommitArson or WaitForDangerEnd recorded
        // earlier.
        if (highestDesirability == 0f)
        {
            curDesirability = 1f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                chosenGoal = goalType.Idle;
            }
        }
        // Cinematics score 1000000. Being later, this wins the tie with DoNothing, but the robot
        // tiers still beat it.
        if (gc.cinematic || this.agent.cinematic || (gc.levelType == "Tutorial" && this.agent.agentName == "ResistanceLeader"))
        {
            curDesirability = 1000000f;
            if (curDesirability >= highestDesirability)
            {
                highestDesirability = curDesirability;
                chosenGoal = goalType.Cinematic;
            }
        }
        // Moving off a noise reaction or a job cancels any search state indicator.
        if ((this.agent.mostRecentGoalCode == goalType.NoiseReact && chosenGoal != goalType.NoiseReact) || (this.agent.mostRecentGoalCode == goalType.DoJob && chosenGoal != goalType.DoJob))
        {
            CancelSearchStaticStateIndicator();
        }
        // A gang Assassin leaving battle starts a 10-arbitration countdown to permanent
        // invisibility.
        if (this.agent.mostRecentGoalCode == goalType.Battle && chosenGoal != goalType.Battle)
        {
            if (!this.agent.objectMultAgent._dead && this.agent.agentName == "Assassin" && this.agent.gang > 0)
            {
                this.agent.countdownToInvisible = 10;
            }
        }
        else if (this.agent.countdownToInvisible > 0)
        {
            // At 0 the Assassin becomes permanently invisible if it is alive, not zombified,
            // unowned and its new goal is not Battle, DoNothing, Interact or Cinematic. If it is
            // still alive but blocked, the countdown resets to 1 so it tries again next
            // arbitration.
            this.agent.countdownToInvisible--;
            if (this.agent.countdownToInvisible == 0)
            {
                if (!this.agent.objectMultAgent._dead && !this.agent.zombified && chosenGoal != goalType.Battle && chosenGoal != goalType.DoNothing && chosenGoal != goalType.Interact && chosenGoal != goalType.Cinematic && this.agent.slaveOwners.Count == 0)
                {
                    this.agent.statusEffects.AddStatusEffect("InvisiblePermanent");
                }
                else if (!this.agent.objectMultAgent._dead)
                {
                    this.agent.countdownToInvisible = 1;
                }
            }
        }
        // Applies the winner. Each case builds a new goal only when the type differs from
        // brain.Goals[0], or for targeted goals when the target changed. Starting a new type also
        // sets agentActive and cancels search indicators.
        switch (chosenGoal)
        {
            case goalType.Battle:
                // Starting a battle against this target, rather than switching target within one.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    // Shows the StartBattle indicator and runs HurtFriendCheck2 unless the agent
                    // was already battling or fleeing, the enemy is an object agent, or it just
                    // got up after battling before a trip. Rioters and war-zone agents only
                    // trigger it when a player is involved on the matching side.
                    if (this.agent.mostRecentGoalCode != goalType.Battle && this.agent.mostRecentGoalCode != goalType.Flee && !tempGoalBattle.battlingAgent.objectAgent && (!this.agent.justGotUp || !this.agent.battlingBeforeTrip) && (!this.agent.oma.rioter || this.agent.isPlayer != 0) && (!this.agent.warZoneAgent || tempGoalBattle.battlingAgent.isPlayer != 0) && (!tempGoalBattle.battlingAgent.oma.rioter || tempGoalBattle.battlingAgent.isPlayer != 0) && (!tempGoalBattle.battlingAgent.warZoneAgent || this.agent.isPlayer != 0))
                    {
                        bool showIndicator = true;
                        // Zombified agents show no indicator, except agents named "Zombie" under
                        // the ZombiesWelcome challenge.
                        if (this.agent.zombified)
                        {
                            showIndicator = false;
                            if (this.agent.agentName == "Zombie" && gc.challenges.Contains("ZombiesWelcome"))
                            {
                                showIndicator = true;
                            }
                        }
                        if (showIndicator)
                        {
                            gc.spawnerMain.SpawnStateIndicator(this.agent, "StartBattle");
                            if (tempGoalBattle.battlingAgent != null)
                            {
                                this.agent.relationships.HurtFriendCheck2(tempGoalBattle.battlingAgent);
                            }
                        }
                    }
                    this.agent.battlingBeforeTrip = false;
                    // canBeSetBack is cleared on this relationship once battle starts.
                    this.agent.relationships.GetRelationship(tempGoalBattle.battlingAgent).canBeSetBack = false;
                    if (this.agent.isPlayer == 0 && !tempGoalBattle.battlingAgent.objectAgent && (!this.agent.justGotUp || !this.agent.battlingBeforeTrip) && this.agent.SayDialogue("StartBattle") == string.Empty)
                    {
                        this.agent.Say(string.Empty);
                    }
                    if (this.agent.agentName == "Assassin" && this.agent.gang > 0)
                    {
                        this.agent.statusEffects.RemoveStatusEffect("InvisiblePermanent");
                    }
                    // With 360-degree sight of the enemy, a volume 1 noise is spawned at the
                    // enemy's position, credited to this agent.
                    if (this.agent.relationships.GetRelationship(tempGoalBattle.battlingAgent).hasLOS360)
                    {
                        Noise battleNoise = gc.spawnerMain.SpawnNoise(tempGoalBattle.battlingAgent.tr.position, 1f, this.agent, null, tempGoalBattle.battlingAgent);
                        battleNoise.playfieldObject = this.agent;
                    }
                    // Against a player, the anger stat and the Hostiled stat are each added once
                    // per relationship, guarded by didAnger and didHostile.
                    if (tempGoalBattle.battlingAgent.isPlayer > 0)
                    {
                        Relationship battleRel = this.agent.relationships.GetRelationship(tempGoalBattle.battlingAgent);
                        if (!battleRel.didAnger)
                        {
                            this.agent.relationships.AddToAngerStat(tempGoalBattle.battlingAgent, battleRel);
                        }
                        if (!battleRel.didHostile)
                        {
                            battleRel.didHostile = true;
                            gc.stats.AddToStat(tempGoalBattle.battlingAgent, "Hostiled");
                        }
                    }
                    // Werewolves transform when a battle starts: secret werewolves whenever they
                    // have a special ability, and original werewolves only when it is spent (count
                    // 0). Both transform when the ability is missing. WerewolfB, zombified and
                    // player agents never do.
                    if (this.agent.oma.secretWerewolf || this.agent.originalWerewolf)
                    {
                        if (this.agent.isPlayer == 0 && !this.agent.zombified && this.agent.agentName != "WerewolfB")
                        {
                            bool shouldTransform = false;
                            if (this.agent.inventory.equippedSpecialAbility != null)
                            {
                                if (this.agent.oma.secretWerewolf)
                                {
                                    shouldTransform = true;
                                }
                                else if (this.agent.inventory.equippedSpecialAbility.invItemCount == 0)
                                {
                                    shouldTransform = true;
                                }
                            }
                            else
                            {
                                shouldTransform = true;
                            }
                            if (shouldTransform)
                            {
                                this.agent.statusEffects.WerewolfTransformStart();
                                this.agent.objectMult.SpecialAbility("WerewolfTransform");
                            }
                        }
                    }
                    CancelSearchStaticStateIndicator();
                    // The new battle goal is built from the temp data. The agent is marked active,
                    // cantSleep is set, and it is flagged to run back to its position afterwards.
                    GoalBattle goalBattle = new GoalBattle();
                    goalBattle.battlingAgent = tempGoalBattle.battlingAgent;
                    SwitchGoal(goalBattle);
                    this.agent.agentActive = true;
                    this.agent.cantSleep = true;
                    this.agent.SetRunBackToPosition(run: true);
                }
                else
                {
                    // Same type: a new GoalBattle is built only for a different target. Otherwise
                    // the running goal keeps its state.
                    GoalBattle goalBattle2 = (GoalBattle)brain.Goals[0];
                    if (goalBattle2.battlingAgent != tempGoalBattle.battlingAgent)
                    {
                        GoalBattle goalBattle3 = new GoalBattle();
                        goalBattle3.battlingAgent = tempGoalBattle.battlingAgent;
                        SwitchGoal(goalBattle3);
                    }
                }
                break;
            case goalType.Flee:
                // Starting to flee: non-players speak their flee line unless they were already
                // fleeing, are fleeing an object agent, or are stealing. Original and secret
                // werewolves with a spent ability transform.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    if (this.agent.mostRecentGoalCode != goalType.Flee && this.agent.isPlayer == 0 && !tempGoalFlee.fleeingAgent.objectAgent && !this.agent.hasStealingFromAgent && this.agent.SayDialogue("FleeBattle") == string.Empty)
                    {
                        this.agent.Say(string.Empty);
                    }
                    if (this.agent.oma.secretWerewolf || this.agent.originalWerewolf)
                    {
                        if (this.agent.isPlayer == 0 && !this.agent.zombified && this.agent.agentName != "WerewolfB" && this.agent.inventory.equippedSpecialAbility.invItemCount == 0)
                        {
                            this.agent.statusEffects.WerewolfTransformStart();
                            this.agent.objectMult.SpecialAbility("WerewolfTransform");
                        }
                    }
                    CancelSearchStaticStateIndicator();
                    GoalFlee goalFlee = new GoalFlee();
                    goalFlee.fleeingAgent = tempGoalFlee.fleeingAgent;
                    SwitchGoal(goalFlee);
                    this.agent.agentActive = true;
                    this.agent.cantSleep = true;
                    this.agent.SetRunBackToPosition(run: true);
                    // hasFled is set here, which keeps Guard and Patrol from being chosen
                    // afterwards. Owned agents (ownerID not 0) that are not shrunk also switch
                    // their default goal to WanderFar.
                    this.agent.hasFled = true;
                    if (this.agent.defaultGoalCode != goalType.WanderFar && this.agent.ownerID != 0 && !this.agent.shrunk)
                    {
                        this.agent.SetDefaultGoal("WanderFar");
                    }
                }
                else
                {
                    GoalFlee goalFlee2 = (GoalFlee)brain.Goals[0];
                    if (goalFlee2.fleeingAgent != tempGoalFlee.fleeingAgent)
                    {
                        GoalFlee goalFlee3 = new GoalFlee();
                        goalFlee3.fleeingAgent = tempGoalFlee.fleeingAgent;
                        SwitchGoal(goalFlee3);
                    }
                }
                break;
            case goalType.FleeDanger:
                // A new FleeDanger goal carries the danger, its type and position. While the type
                // is unchanged, only a different danger object causes a switch.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    if (this.agent.mostRecentGoalCode != goalType.FleeDanger && this.agent.isPlayer == 0 && this.agent.SayDialogue("FleeDanger") == string.Empty)
                    {
                        this.agent.Say(string.Empty);
                    }
                    CancelSearchStaticStateIndicator();
                    GoalFleeDanger goalFleeDanger3 = new GoalFleeDanger();
                    goalFleeDanger3.danger = tempGoalFleeDanger.danger;
                    goalFleeDanger3.dangerType = tempGoalFleeDanger.dangerType;
                    goalFleeDanger3.dangerTypeCode = tempGoalFleeDanger.dangerTypeCode;
                    goalFleeDanger3.dangerPos = tempGoalFleeDanger.dangerPos;
                    SwitchGoal(goalFleeDanger3);
                    this.agent.agentActive = true;
                    this.agent.cantSleep = true;
                    this.agent.SetRunBackToPosition(run: true);
                }
                else
                {
                    GoalFleeDanger goalFleeDanger4 = (GoalFleeDanger)brain.Goals[0];
                    if (goalFleeDanger4.danger != tempGoalFleeDanger.danger)
                    {
                        GoalFleeDanger goalFleeDanger5 = new GoalFleeDanger();
                        goalFleeDanger5.danger = tempGoalFleeDanger.danger;
                        goalFleeDanger5.dangerType = tempGoalFleeDanger.dangerType;
                        goalFleeDanger5.dangerTypeCode = tempGoalFleeDanger.dangerTypeCode;
                        goalFleeDanger5.dangerPos = tempGoalFleeDanger.dangerPos;
                        SwitchGoal(goalFleeDanger5);
                    }
                }
                break;
            case goalType.WaitForDangerEnd:
                // WaitForDangerEnd is never rebuilt for a different danger while it is already
                // running.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalWaitForDangerEnd goalWaitForDangerEnd = new GoalWaitForDangerEnd();
                    goalWaitForDangerEnd.danger = tempGoalWaitForDangerEnd.danger;
                    SwitchGoal(goalWaitForDangerEnd);
                    this.agent.agentActive = true;
                }
                break;
            case goalType.Wander:
                // Wander, WanderInOwnedProperty, Idle, Cinematic, IceSkate and Swim start inactive
                // and take no target.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalWander goalWander = new GoalWander();
                    SwitchGoal(goalWander);
                    this.agent.agentActive = false;
                }
                break;
            case goalType.WanderFar:
                // Wandering far: a gang leader first releases every unemployed same-gang follower.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    if (this.agent.gangLeader)
                    {
                        for (int memberIndex = 0; memberIndex < this.agent.gangMembers.Count; memberIndex++)
                        {
                            Agent member = this.agent.gangMembers[memberIndex];
                            if (member.gang == this.agent.gang && member.agentID != this.agent.agentID && !member.hasEmployer)
                            {
                                member.SetFollowing(null);
                            }
                        }
                    }
                    GoalWanderFar goalWanderFar = new GoalWanderFar();
                    SwitchGoal(goalWanderFar);
                    // The agent goes inactive unless it has a kill or rescue quest role, is a gang
                    // Assassin, or has alwaysActiveWanderFar.
                    if (this.agent.killForQuest == null && this.agent.rescueForQuest == null && (this.agent.agentName != "Assassin" || this.agent.gang <= 0) && !this.agent.alwaysActiveWanderFar)
                    {
                        this.agent.agentActive = false;
                    }
                    else
                    {
                        this.agent.agentActive = true;
                    }
                }
                // Whether or not the goal changed, dontWalkGang is set while another living gang
                // member is reacting to a noise but not investigating a crime.
                if (this.agent.gang != 0)
                {
                    List<Agent> gangMembers2 = this.agent.gangMembers;
                    for (int memberIndex = 0; memberIndex < gangMembers2.Count; memberIndex++)
                    {
                        Agent member = gangMembers2[memberIndex];
                        if (member.gang == this.agent.gang && !member.objectMultAgent._dead && member != this.agent && member.mostRecentGoalCode == goalType.NoiseReact && !member.investigatingCrime)
                        {
                            this.agent.dontWalkGang = true;
                        }
                    }
                }
                break;
            case goalType.WanderInOwnedProperty:
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalWanderInOwnedProperty goalWanderInOwnedProperty = new GoalWanderInOwnedProperty();
                    SwitchGoal(goalWanderInOwnedProperty);
                    this.agent.agentActive = false;
                }
                break;
            case goalType.GetElectionResults:
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalGetElectionResults goalGetElectionResults = new GoalGetElectionResults();
                    SwitchGoal(goalGetElectionResults);
                    this.agent.agentActive = true;
                }
                // GetElectionResults applies the same gang rule as WanderFar, and the agent is
                // marked active when the goal starts.
                if (this.agent.gang != 0)
                {
                    List<Agent> gangMembers3 = this.agent.gangMembers;
                    for (int memberIndex = 0; memberIndex < gangMembers3.Count; memberIndex++)
                    {
                        Agent member = gangMembers3[memberIndex];
                        if (member.gang == this.agent.gang && !member.objectMultAgent._dead && member != this.agent && member.mostRecentGoalCode == goalType.NoiseReact && !member.investigatingCrime)
                        {
                            this.agent.dontWalkGang = true;
                        }
                    }
                }
                break;
            case goalType.WalkToExit:
                // WalkToExit copies the destination, escort flag and final destination position
                // from the temp goal, and the agent starts inactive.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalWalkToExit goalWalkToExit = new GoalWalkToExit();
                    goalWalkToExit.myObject = tempGoalWalkToExit.myObject;
                    goalWalkToExit.escorting = tempGoalWalkToExit.escorting;
                    goalWalkToExit.myFinalDestPosition = tempGoalWalkToExit.myFinalDestPosition;
                    SwitchGoal(goalWalkToExit);
                    this.agent.agentActive = false;
                }
                break;
            case goalType.Follow:
                // Follow is rebuilt whenever the followed agent differs, which covers canWarn,
                // joke listening and slave following, since all three share tempGoalFollow.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalFollow goalFollow = new GoalFollow();
                    goalFollow.followingAgent = tempGoalFollow.followingAgent;
                    SwitchGoal(goalFollow);
                    this.agent.agentActive = true;
                    this.agent.SetRunBackToPosition(run: true);
                }
                else
                {
                    GoalFollow goalFollow2 = (GoalFollow)brain.Goals[0];
                    if (goalFollow2.followingAgent != tempGoalFollow.followingAgent)
                    {
                        GoalFollow goalFollow3 = new GoalFollow();
                        goalFollow3.followingAgent = tempGoalFollow.followingAgent;
                        SwitchGoal(goalFollow3);
                    }
                }
                break;
            case goalType.DoJob:
                // Starting a job copies the employer, job, job code and assignments. The break
                // here returns before the change checks below.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalDoJob goalDoJob = new GoalDoJob();
                    goalDoJob.workingForAgent = tempGoalDoJob.workingForAgent;
                    goalDoJob.curJob = tempGoalDoJob.curJob;
                    goalDoJob.curJobCode = tempGoalDoJob.curJobCode;
                    goalDoJob.assignedPos = tempGoalDoJob.assignedPos;
                    goalDoJob.assignedAgent = tempGoalDoJob.assignedAgent;
                    goalDoJob.assignedObject = tempGoalDoJob.assignedObject;
                    SwitchGoal(goalDoJob);
                    this.agent.agentActive = true;
                    this.agent.SetRunBackToPosition(run: true);
                    break;
                }
                // Same type: a new GoalDoJob is built when the employer, job code, assigned
                // position, assigned agent or assigned object differs, tested in that order.
                GoalDoJob goalDoJob2 = (GoalDoJob)brain.Goals[0];
                if (goalDoJob2.workingForAgent != tempGoalDoJob.workingForAgent)
                {
                    GoalDoJob goalDoJob3 = new GoalDoJob();
                    goalDoJob3.workingForAgent = tempGoalDoJob.workingForAgent;
                    goalDoJob3.curJob = tempGoalDoJob.curJob;
                    goalDoJob3.curJobCode = tempGoalDoJob.curJobCode;
                    goalDoJob3.assignedPos = tempGoalDoJob.assignedPos;
                    goalDoJob3.assignedAgent = tempGoalDoJob.assignedAgent;
                    goalDoJob3.assignedObject = tempGoalDoJob.assignedObject;
                    SwitchGoal(goalDoJob3);
                }
                else if (goalDoJob2.curJobCode != tempGoalDoJob.curJobCode)
                {
                    GoalDoJob goalDoJob4 = new GoalDoJob();
                    goalDoJob4.workingForAgent = tempGoalDoJob.workingForAgent;
                    goalDoJob4.curJob = tempGoalDoJob.curJob;
                    goalDoJob4.curJobCode = tempGoalDoJob.curJobCode;
                    goalDoJob4.assignedPos = tempGoalDoJob.assignedPos;
                    goalDoJob4.assignedAgent = tempGoalDoJob.assignedAgent;
                    goalDoJob4.assignedObject = tempGoalDoJob.assignedObject;
                    SwitchGoal(goalDoJob4);
                }
                else if (goalDoJob2.assignedPos != tempGoalDoJob.assignedPos)
                {
                    GoalDoJob goalDoJob5 = new GoalDoJob();
                    goalDoJob5.workingForAgent = tempGoalDoJob.workingForAgent;
                    goalDoJob5.curJob = tempGoalDoJob.curJob;
                    goalDoJob5.curJobCode = tempGoalDoJob.curJobCode;
                    goalDoJob5.assignedPos = tempGoalDoJob.assignedPos;
                    goalDoJob5.assignedAgent = tempGoalDoJob.assignedAgent;
                    goalDoJob5.assignedObject = tempGoalDoJob.assignedObject;
                    SwitchGoal(goalDoJob5);
                }
                else if (goalDoJob2.assignedAgent != tempGoalDoJob.assignedAgent)
                {
                    GoalDoJob goalDoJob6 = new GoalDoJob();
                    goalDoJob6.workingForAgent = tempGoalDoJob.workingForAgent;
                    goalDoJob6.curJob = tempGoalDoJob.curJob;
                    goalDoJob6.curJobCode = tempGoalDoJob.curJobCode;
                    goalDoJob6.assignedPos = tempGoalDoJob.assignedPos;
                    goalDoJob6.assignedAgent = tempGoalDoJob.assignedAgent;
                    goalDoJob6.assignedObject = tempGoalDoJob.assignedObject;
                    SwitchGoal(goalDoJob6);
                }
                else if (goalDoJob2.assignedObject != tempGoalDoJob.assignedObject)
                {
                    GoalDoJob goalDoJob7 = new GoalDoJob();
                    goalDoJob7.workingForAgent = tempGoalDoJob.workingForAgent;
                    goalDoJob7.curJob = tempGoalDoJob.curJob;
                    goalDoJob7.curJobCode = tempGoalDoJob.curJobCode;
                    goalDoJob7.assignedPos = tempGoalDoJob.assignedPos;
                    goalDoJob7.assignedAgent = tempGoalDoJob.assignedAgent;
                    goalDoJob7.assignedObject = tempGoalDoJob.assignedObject;
                    SwitchGoal(goalDoJob7);
                }
                break;
            case goalType.NoiseReact:
                // A new noise reaction marks the agent active and sets goBackToPosition. Switching
                // between noises only replaces the goal.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalNoiseReact goalNoiseReact = new GoalNoiseReact();
                    goalNoiseReact.noise = tempGoalNoiseReact.noise;
                    goalNoiseReact.noisePosition = tempGoalNoiseReact.noisePosition;
                    SwitchGoal(goalNoiseReact);
                    this.agent.agentActive = true;
                    // goBackToPosition is set only when a noise reaction starts, not when it
                    // switches to another noise.
                    this.agent.goBackToPosition = true;
                }
                else
                {
                    GoalNoiseReact goalNoiseReact2 = (GoalNoiseReact)brain.Goals[0];
                    if (goalNoiseReact2.noise != tempGoalNoiseReact.noise)
                    {
                        GoalNoiseReact goalNoiseReact3 = new GoalNoiseReact();
                        goalNoiseReact3.noise = tempGoalNoiseReact.noise;
                        goalNoiseReact3.noisePosition = tempGoalNoiseReact.noisePosition;
                        SwitchGoal(goalNoiseReact3);
                    }
                }
                // While this agent reacts to a noise without investigating a crime, dontWalkGang
                // is set if another living member is wandering far or getting election results.
                if (this.agent.gang != 0)
                {
                    List<Agent> gangMembers4 = this.agent.gangMembers;
                    for (int memberIndex = 0; memberIndex < gangMembers4.Count; memberIndex++)
                    {
                        Agent member = gangMembers4[memberIndex];
                        if (member.gang == this.agent.gang && !member.objectMultAgent._dead && member != this.agent && (member.mostRecentGoalCode == goalType.WanderFar || member.mostRecentGoalCode == goalType.GetElectionResults) && !this.agent.investigatingCrime)
                        {
                            this.agent.dontWalkGang = true;
                        }
                    }
                }
                break;
            case goalType.CuriousObject:
                // CuriousObject starts inactive and is rebuilt only when the interest itself
                // changes.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalCuriousObject goalCuriousObject = new GoalCuriousObject();
                    goalCuriousObject.interest = tempGoalCuriousObject.interest;
                    goalCuriousObject.playfieldObject = tempGoalCuriousObject.playfieldObject;
                    SwitchGoal(goalCuriousObject);
                    this.agent.agentActive = false;
                }
                else
                {
                    GoalCuriousObject goalCuriousObject2 = (GoalCuriousObject)brain.Goals[0];
                    if (goalCuriousObject2.interest != tempGoalCuriousObject.interest)
                    {
                        GoalCuriousObject goalCuriousObject3 = new GoalCuriousObject();
                        goalCuriousObject3.interest = tempGoalCuriousObject.interest;
                        goalCuriousObject3.playfieldObject = tempGoalCuriousObject.playfieldObject;
                        SwitchGoal(goalCuriousObject3);
                    }
                }
                break;
            case goalType.Investigate:
                // Investigate is rebuilt whenever the investigation position changes.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalInvestigate goalInvestigate = new GoalInvestigate();
                    goalInvestigate.investigatePosition = tempGoalInvestigate.investigatePosition;
                    SwitchGoal(goalInvestigate);
                    this.agent.agentActive = true;
                }
                else
                {
                    GoalInvestigate goalInvestigate2 = (GoalInvestigate)brain.Goals[0];
                    if (goalInvestigate2.investigatePosition != tempGoalInvestigate.investigatePosition)
                    {
                        GoalInvestigate goalInvestigate3 = new GoalInvestigate();
                        goalInvestigate3.investigatePosition = tempGoalInvestigate.investigatePosition;
                        SwitchGoal(goalInvestigate3);
                    }
                }
                break;
            case goalType.FindFire:
                // FindFire and CommitArson are rebuilt when their fire or target object changes,
                // and start active.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalFindFire goalFindFire = new GoalFindFire();
                    goalFindFire.fire = tempGoalFindFire.fire;
                    SwitchGoal(goalFindFire);
                    this.agent.agentActive = true;
                }
                else
                {
                    GoalFindFire goalFindFire2 = (GoalFindFire)brain.Goals[0];
                    if (goalFindFire2.fire != tempGoalFindFire.fire)
                    {
                        GoalFindFire goalFindFire3 = new GoalFindFire();
                        goalFindFire3.fire = tempGoalFindFire.fire;
                        SwitchGoal(goalFindFire3);
                    }
                }
                break;
            case goalType.CommitArson:
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalCommitArson goalCommitArson = new GoalCommitArson();
                    goalCommitArson.arsonObject = tempGoalCommitArson.arsonObject;
                    SwitchGoal(goalCommitArson);
                    this.agent.agentActive = true;
                }
                else
                {
                    GoalCommitArson goalCommitArson2 = (GoalCommitArson)brain.Goals[0];
                    if (goalCommitArson2.arsonObject != tempGoalCommitArson.arsonObject)
                    {
                        GoalCommitArson goalCommitArson3 = new GoalCommitArson();
                        goalCommitArson3.arsonObject = tempGoalCommitArson.arsonObject;
                        SwitchGoal(goalCommitArson3);
                    }
                }
                break;
            case goalType.Steal:
                // Steal, Bite, Cannibalize and GoGet never rebuild for a new target while the same
                // type is running. Bite alone starts inactive.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalSteal goalSteal = new GoalSteal();
                    goalSteal.stealingFromAgent = tempGoalSteal.stealingFromAgent;
                    SwitchGoal(goalSteal);
                    this.agent.agentActive = true;
                }
                break;
            case goalType.Bite:
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalBite goalBite = new GoalBite();
                    goalBite.bitingTarget = tempGoalBite.bitingTarget;
                    SwitchGoal(goalBite);
                    this.agent.agentActive = false;
                }
                break;
            case goalType.Cannibalize:
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalCannibalize goalCannibalize = new GoalCannibalize();
                    goalCannibalize.cannibalizingTarget = tempGoalCannibalize.cannibalizingTarget;
                    SwitchGoal(goalCannibalize);
                    this.agent.agentActive = true;
                }
                break;
            case goalType.GoGet:
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalGoGet goalGoGet = new GoalGoGet();
                    goalGoGet.item = tempGoalGoGet.item;
                    SwitchGoal(goalGoGet);
                    this.agent.agentActive = true;
                }
                break;
            case goalType.Guard:
                // Guard, Sleep, Sit, Dance, Joke and ListenToJokeNPC start inactive, but stay
                // active when more than 0.4 units from startingPosition.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalGuard goalGuard = new GoalGuard();
                    SwitchGoal(goalGuard);
                    this.agent.agentActive = false;
                    // Example: an agent 0.5 units from its startingPosition starts Guard with
                    // agentActive true, while one 0.3 units away starts with it false.
                    if (Vector2.Distance(this.agent.curPosition, this.agent.startingPosition) > 0.4f)
                    {
                        this.agent.agentActive = true;
                    }
                }
                break;
            case goalType.Patrol:
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalPatrol goalPatrol = new GoalPatrol();
                    goalPatrol.patrolPoint = tempGoalPatrol.patrolPoint;
                    goalPatrol.patrolPointInterest = tempGoalPatrol.patrolPointInterest;
                    SwitchGoal(goalPatrol);
                    this.agent.agentActive = false;
                }
                else
                {
                    GoalPatrol goalPatrol2 = (GoalPatrol)brain.Goals[0];
                    if (goalPatrol2.patrolPointInterest != tempGoalPatrol.patrolPointInterest)
                    {
                        GoalPatrol goalPatrol3 = new GoalPatrol();
                        goalPatrol3.patrolPoint = tempGoalPatrol.patrolPoint;
                        goalPatrol3.patrolPointInterest = tempGoalPatrol.patrolPointInterest;
                        SwitchGoal(goalPatrol3);
                    }
                }
                break;
            case goalType.Interact:
                // Interact is rebuilt when a different agent interacts and starts active.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalInteract goalInteract = new GoalInteract();
                    goalInteract.interactingAgent = tempGoalInteract.interactingAgent;
                    SwitchGoal(goalInteract);
                    this.agent.agentActive = true;
                }
                else
                {
                    GoalInteract goalInteract2 = (GoalInteract)brain.Goals[0];
                    if (goalInteract2.interactingAgent != tempGoalInteract.interactingAgent)
                    {
                        GoalInteract goalInteract3 = new GoalInteract();
                        goalInteract3.interactingAgent = tempGoalInteract.interactingAgent;
                        SwitchGoal(goalInteract3);
                    }
                }
                break;
            case goalType.Idle:
                // Idle starts inactive. It is what the fallback picks when nothing else scored
                // above 0.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalIdle goalIdle = new GoalIdle();
                    SwitchGoal(goalIdle);
                    this.agent.agentActive = false;
                }
                break;
            case goalType.Cinematic:
                // Cinematic starts inactive, even though it scores 1000000.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalCinematic goalCinematic = new GoalCinematic();
                    SwitchGoal(goalCinematic);
                    this.agent.agentActive = false;
                }
                break;
            case goalType.Sleep:
                // Sleep starts inactive unless more than 0.4 units from startingPosition.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalSleep goalSleep = new GoalSleep();
                    SwitchGoal(goalSleep);
                    this.agent.agentActive = false;
                    if (Vector2.Distance(this.agent.curPosition, this.agent.startingPosition) > 0.4f)
                    {
                        this.agent.agentActive = true;
                    }
                }
                break;
            case goalType.Sit:
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalSit goalSit = new GoalSit();
                    SwitchGoal(goalSit);
                    this.agent.agentActive = false;
                    if (Vector2.Distance(this.agent.curPosition, this.agent.startingPosition) > 0.4f)
                    {
                        this.agent.agentActive = true;
                    }
                }
                break;
            case goalType.Dance:
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalDance goalDance = new GoalDance();
                    SwitchGoal(goalDance);
                    this.agent.agentActive = false;
                    if (Vector2.Distance(this.agent.curPosition, this.agent.startingPosition) > 0.4f)
                    {
                        this.agent.agentActive = true;
                    }
                }
                break;
            case goalType.IceSkate:
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalIceSkate goalIceSkate = new GoalIceSkate();
                    SwitchGoal(goalIceSkate);
                    this.agent.agentActive = false;
                }
                break;
            case goalType.Swim:
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalSwim goalSwim = new GoalSwim();
                    SwitchGoal(goalSwim);
                    this.agent.agentActive = false;
                }
                break;
            case goalType.Joke:
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalJoke goalJoke = new GoalJoke();
                    SwitchGoal(goalJoke);
                    this.agent.agentActive = false;
                    if (Vector2.Distance(this.agent.curPosition, this.agent.startingPosition) > 0.4f)
                    {
                        this.agent.agentActive = true;
                    }
                }
                break;
            case goalType.ListenToJokeNPC:
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalListenToJokeNPC goalListenToJokeNPC = new GoalListenToJokeNPC();
                    SwitchGoal(goalListenToJokeNPC);
                    this.agent.agentActive = false;
                    if (Vector2.Distance(this.agent.curPosition, this.agent.startingPosition) > 0.4f)
                    {
                        this.agent.agentActive = true;
                    }
                }
                break;
            case goalType.DoNothing:
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalDoNothing goalDoNothing = new GoalDoNothing();
                    SwitchGoal(goalDoNothing);
                    this.agent.agentActive = true;
                }
                break;
            case goalType.RobotFollow:
                // RobotFollow is rebuilt when the followed agent changes, for example when a
                // hologram becomes closer.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalRobotFollow goalRobotFollow = new GoalRobotFollow();
                    goalRobotFollow.followingAgent = tempGoalRobotFollow.followingAgent;
                    SwitchGoal(goalRobotFollow);
                    this.agent.agentActive = true;
                }
                else
                {
                    GoalRobotFollow goalRobotFollow2 = (GoalRobotFollow)brain.Goals[0];
                    if (goalRobotFollow2.followingAgent != tempGoalRobotFollow.followingAgent)
                    {
                        GoalRobotFollow goalRobotFollow3 = new GoalRobotFollow();
                        goalRobotFollow3.followingAgent = tempGoalRobotFollow.followingAgent;
                        SwitchGoal(goalRobotFollow3);
                    }
                }
                break;
            case goalType.RobotClean:
                // RobotClean is rebuilt when the cleaning object changes.
                if (chosenGoal != brain.Goals[0].goalCode)
                {
                    CancelSearchStaticStateIndicator();
                    GoalRobotClean goalRobotClean = new GoalRobotClean();
                    goalRobotClean.cleaningObject = tempGoalRobotClean.cleaningObject;
                    SwitchGoal(goalRobotClean);
                    this.agent.agentActive = true;
                }
                else
                {
                    GoalRobotClean goalRobotClean2 = (GoalRobotClean)brain.Goals[0];
                    if (goalRobotClean2.cleaningObject != tempGoalRobotClean.cleaningObject)
                    {
                        GoalRobotClean goalRobotClean3 = new GoalRobotClean();
                        goalRobotClean3.cleaningObject = tempGoalRobotClean.cleaningObject;
                        SwitchGoal(goalRobotClean3);
                    }
                    // Unlike most cases, agentActive is also set while the same RobotClean goal
                    // continues.
                    this.agent.agentActive = true;
                }
                break;
        }
        // Clears the just-hit record so the next arbitration only sees newer hits. The agentID
        // reads at the top rely on this being gc.dummyAgent rather than null.
        this.agent.justHitByAgent = gc.dummyAgent;
        this.agent.hasJustHitByAgent = false;
    }

    /// <summary>
    /// Replaces the head goal. It terminates and removes brain.Goals[0], so the list must not be
    /// empty when called. It then wires gc, agent and brain into the new goal and inserts it at
    /// index 0, so Process runs it next. The goal's name is recorded and mapped to
    /// mostRecentGoalCode.
    /// </summary>
    public void SwitchGoal(Goal newGoal)
    {
        // Terminate runs on the outgoing goal before the new one is wired in, so the old goal can
        // clean up while the agent's fields still describe it.
        brain.Goals[0].Terminate();
        brain.Goals.RemoveAt(0);
        newGoal.gc = this.gc;
        newGoal.agent = this.agent;
        newGoal.brain = this.brain;
        brain.Goals.Insert(0, newGoal);
        agent.mostRecentGoal = newGoal.goalName;
        // Names missing from this switch are recorded as goalType.None. Every goal type the
        // arbitration can choose needs a matching case here.
        switch (agent.mostRecentGoal)
        {
            case "Battle":
                agent.mostRecentGoalCode = goalType.Battle;
                break;
            case "Flee":
                agent.mostRecentGoalCode = goalType.Flee;
                break;
            case "FleeDanger":
                agent.mostRecentGoalCode = goalType.FleeDanger;
                break;
            case "Tattle":
                agent.mostRecentGoalCode = goalType.Tattle;
                break;
            case "Follow":
                agent.mostRecentGoalCode = goalType.Follow;
                break;
            case "Interact":
                agent.mostRecentGoalCode = goalType.Interact;
                break;
            case "WalkToExit":
                agent.mostRecentGoalCode = goalType.WalkToExit;
                break;
            case "DoJob":
                agent.mostRecentGoalCode = goalType.DoJob;
                break;
            case "NoiseReact":
                agent.mostRecentGoalCode = goalType.NoiseReact;
                break;
            case "WaitForDangerEnd":
                agent.mostRecentGoalCode = goalType.WaitForDangerEnd;
                break;
            case "Patrol":
                agent.mostRecentGoalCode = goalType.Patrol;
                break;
            case "CuriousObject":
                agent.mostRecentGoalCode = goalType.CuriousObject;
                break;
            case "Investigate":
                agent.mostRecentGoalCode = goalType.Investigate;
                break;
            case "Wander":
                agent.mostRecentGoalCode = goalType.Wander;
                break;
            case "Sleep":
                agent.mostRecentGoalCode = goalType.Sleep;
                break;
            case "Sit":
                agent.mostRecentGoalCode = goalType.Sit;
                break;
            case "DoNothing":
                agent.mostRecentGoalCode = goalType.DoNothing;
                break;
            case "RobotFollow":
                agent.mostRecentGoalCode = goalType.RobotFollow;
                break;
            case "RobotClean":
                agent.mostRecentGoalCode = goalType.RobotClean;
                break;
            case "Idle":
                agent.mostRecentGoalCode = goalType.Idle;
                break;
            case "Cinematic":
                agent.mostRecentGoalCode = goalType.Cinematic;
                break;
            case "Guard":
                agent.mostRecentGoalCode = goalType.Guard;
                break;
            case "WanderFar":
                agent.mostRecentGoalCode = goalType.WanderFar;
                break;
            case "WanderInOwnedProperty":
                agent.mostRecentGoalCode = goalType.WanderInOwnedProperty;
                break;
            case "Dance":
                agent.mostRecentGoalCode = goalType.Dance;
                break;
            case "IceSkate":
                agent.mostRecentGoalCode = goalType.IceSkate;
                break;
            case "Swim":
                agent.mostRecentGoalCode = goalType.Swim;
                break;
            case "Joke":
                agent.mostRecentGoalCode = goalType.Joke;
                break;
            case "ListenToJokeNPC":
                agent.mostRecentGoalCode = goalType.ListenToJokeNPC;
                break;
            case "Steal":
                agent.mostRecentGoalCode = goalType.Steal;
                break;
            case "FindFire":
                agent.mostRecentGoalCode = goalType.FindFire;
                break;
            case "Bite":
                agent.mostRecentGoalCode = goalType.Bite;
                break;
            case "Cannibalize":
                agent.mostRecentGoalCode = goalType.Cannibalize;
                break;
            case "GoGet":
                agent.mostRecentGoalCode = goalType.GoGet;
                break;
            case "GetElectionResults":
                agent.mostRecentGoalCode = goalType.GetElectionResults;
                break;
            case "CommitArson":
                agent.mostRecentGoalCode = goalType.CommitArson;
                break;
            default:
                agent.mostRecentGoalCode = goalType.None;
                break;
        }
        // Battle, Flee, DoJob and RobotFollow set relationships.lastSawGoalSpecial, and every
        // other goal clears it.
        if (agent.mostRecentGoalCode == goalType.Battle || agent.mostRecentGoalCode == goalType.Flee || agent.mostRecentGoalCode == goalType.DoJob || agent.mostRecentGoalCode == goalType.RobotFollow)
        {
            agent.relationships.lastSawGoalSpecial = true;
        }
        else
        {
            agent.relationships.lastSawGoalSpecial = false;
        }
        // In multiplayer the name is also encoded into mostRecentGoalByte.
        if (gc.multiplayerMode)
        {
            SendMostRecentGoalByte();
        }
    }

    /// <summary>
    /// Clears a searching state indicator when leaving NoiseReact, DoJob or any goal that switches.
    /// A static search is replaced immediately by spawning NoAnim. A running Search is only flagged
    /// setSearchToNoAnim. No indicator, or any other animation, is left alone.
    /// </summary>
    public void CancelSearchStaticStateIndicator()
    {
        if (!(agent.stateIndicator != null))
        {
            return;
        }
        // The static case is replaced at once, and the return keeps it from also being flagged
        // below.
        if (agent.stateIndicator.curAnim == "SearchStatic")
        {
            gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
            return;
        }
        // A running search is not interrupted here; setSearchToNoAnim is left for the indicator to
        // act on.
        StateIndicator state = agent.stateIndicator;
        if (state.curAnim == "Search")
        {
            state.setSearchToNoAnim = true;
        }
    }

    /// <summary>
    /// Encodes mostRecentGoal as a small integer in mostRecentGoalByte. RetrieveMostRecentGoalByte
    /// holds the inverse table, so the two must change together. Example: "Steal" encodes as 27,
    /// and 27 decodes back to "Steal" and goalType.Steal.
    /// </summary>
    public void SendMostRecentGoalByte()
    {
        // An empty or unknown name encodes as 0, which decodes to an empty name and goalType.None.
        switch (agent.mostRecentGoal)
        {
            case "":
                agent.mostRecentGoalByte = 0;
                break;
            case "Battle":
                agent.mostRecentGoalByte = 1;
                break;
            case "Flee":
                agent.mostRecentGoalByte = 2;
                break;
            case "FleeDanger":
                agent.mostRecentGoalByte = 3;
                break;
            case "Follow":
                agent.mostRecentGoalByte = 4;
                break;
            case "Interact":
                agent.mostRecentGoalByte = 5;
                break;
            case "WalkToExit":
                agent.mostRecentGoalByte = 6;
                break;
            case "DoJob":
                agent.mostRecentGoalByte = 7;
                break;
            case "NoiseReact":
                agent.mostRecentGoalByte = 8;
                break;
            case "WaitForDangerEnd":
                agent.mostRecentGoalByte = 9;
                break;
            case "Guard":
                agent.mostRecentGoalByte = 10;
                break;
            case "Patrol":
                agent.mostRecentGoalByte = 11;
                break;
            case "CuriousObject":
                agent.mostRecentGoalByte = 12;
                break;
            case "Investigate":
                agent.mostRecentGoalByte = 13;
                break;
            case "Wander":
                agent.mostRecentGoalByte = 14;
                break;
            case "WanderFar":
                agent.mostRecentGoalByte = 15;
                break;
            case "Sleep":
                agent.mostRecentGoalByte = 16;
                break;
            case "DoNothing":
                agent.mostRecentGoalByte = 17;
                break;
            case "RobotFollow":
                agent.mostRecentGoalByte = 18;
                break;
            case "Idle":
                agent.mostRecentGoalByte = 19;
                break;
            case "Cinematic":
                agent.mostRecentGoalByte = 20;
                break;
            case "WanderInOwnedProperty":
                agent.mostRecentGoalByte = 21;
                break;
            case "Tattle":
                agent.mostRecentGoalByte = 22;
                break;
            case "Dance":
                agent.mostRecentGoalByte = 23;
                break;
            case "Joke":
                agent.mostRecentGoalByte = 24;
                break;
            case "ListenToJokeNPC":
                agent.mostRecentGoalByte = 25;
                break;
            case "Sit":
                agent.mostRecentGoalByte = 26;
                break;
            case "Steal":
                agent.mostRecentGoalByte = 27;
                break;
            case "IceSkate":
                agent.mostRecentGoalByte = 28;
                break;
            case "Swim":
                agent.mostRecentGoalByte = 29;
                break;
            case "FindFire":
                agent.mostRecentGoalByte = 30;
                break;
            case "RobotClean":
                agent.mostRecentGoalByte = 31;
                break;
            case "Bite":
                agent.mostRecentGoalByte = 32;
                break;
            case "Cannibalize":
                agent.mostRecentGoalByte = 33;
                break;
            case "GoGet":
                agent.mostRecentGoalByte = 34;
                break;
            case "GetElectionResults":
                agent.mostRecentGoalByte = 35;
                break;
            case "CommitArson":
                agent.mostRecentGoalByte = 36;
                break;
            default:
                agent.mostRecentGoalByte = 0;
                break;
        }
    }

    /// <summary>
    /// Decodes mostRecentGoalByte back into both the goal name and its goalType, using the inverse
    /// of SendMostRecentGoalByte's table. Values outside 1 to 36 fall back to an empty name and
    /// goalType.None.
    /// </summary>
    public void RetrieveMostRecentGoalByte()
    {
        switch (agent.mostRecentGoalByte)
        {
            case 0:
                agent.mostRecentGoal = "";
                agent.mostRecentGoalCode = goalType.None;
                break;
            case 1:
                agent.mostRecentGoal = "Battle";
                agent.mostRecentGoalCode = goalType.Battle;
                break;
            case 2:
                agent.mostRecentGoal = "Flee";
                agent.mostRecentGoalCode = goalType.Flee;
                break;
            case 3:
                agent.mostRecentGoal = "FleeDanger";
                agent.mostRecentGoalCode = goalType.FleeDanger;
                break;
            case 4:
                agent.mostRecentGoal = "Follow";
                agent.mostRecentGoalCode = goalType.Follow;
                break;
            case 5:
                agent.mostRecentGoal = "Interact";
                agent.mostRecentGoalCode = goalType.Interact;
                break;
            case 6:
                agent.mostRecentGoal = "WalkToExit";
                agent.mostRecentGoalCode = goalType.WalkToExit;
                break;
            case 7:
                agent.mostRecentGoal = "DoJob";
                agent.mostRecentGoalCode = goalType.DoJob;
                break;
            case 8:
                agent.mostRecentGoal = "NoiseReact";
                agent.mostRecentGoalCode = goalType.NoiseReact;
                break;
            case 9:
                agent.mostRecentGoal = "WaitForDangerEnd";
                agent.mostRecentGoalCode = goalType.WaitForDangerEnd;
                break;
            case 10:
                agent.mostRecentGoal = "Guard";
                agent.mostRecentGoalCode = goalType.Guard;
                break;
            case 11:
                agent.mostRecentGoal = "Patrol";
                agent.mostRecentGoalCode = goalType.Patrol;
                break;
            case 12:
                agent.mostRecentGoal = "CuriousObject";
                agent.mostRecentGoalCode = goalType.CuriousObject;
                break;
            case 13:
                agent.mostRecentGoal = "Investigate";
                agent.mostRecentGoalCode = goalType.Investigate;
                break;
            case 14:
                agent.mostRecentGoal = "Wander";
                agent.mostRecentGoalCode = goalType.Wander;
                break;
            case 15:
                agent.mostRecentGoal = "WanderFar";
                agent.mostRecentGoalCode = goalType.WanderFar;
                break;
            case 16:
                agent.mostRecentGoal = "Sleep";
                agent.mostRecentGoalCode = goalType.Sleep;
                break;
            case 17:
                agent.mostRecentGoal = "DoNothing";
                agent.mostRecentGoalCode = goalType.DoNothing;
                break;
            case 18:
                agent.mostRecentGoal = "RobotFollow";
                agent.mostRecentGoalCode = goalType.RobotFollow;
                break;
            case 19:
                agent.mostRecentGoal = "Idle";
                agent.mostRecentGoalCode = goalType.Idle;
                break;
            case 20:
                agent.mostRecentGoal = "Cinematic";
                agent.mostRecentGoalCode = goalType.Cinematic;
                break;
            case 21:
                agent.mostRecentGoal = "WanderInOwnedProperty";
                agent.mostRecentGoalCode = goalType.WanderInOwnedProperty;
                break;
            case 22:
                agent.mostRecentGoal = "Tattle";
                agent.mostRecentGoalCode = goalType.Tattle;
                break;
            case 23:
                agent.mostRecentGoal = "Dance";
                agent.mostRecentGoalCode = goalType.Dance;
                break;
            case 24:
                agent.mostRecentGoal = "Joke";
                agent.mostRecentGoalCode = goalType.Joke;
                break;
            case 25:
                agent.mostRecentGoal = "ListenToJokeNPC";
                agent.mostRecentGoalCode = goalType.ListenToJokeNPC;
                break;
            case 26:
                agent.mostRecentGoal = "Sit";
                agent.mostRecentGoalCode = goalType.Sit;
                break;
            case 27:
                agent.mostRecentGoal = "Steal";
                agent.mostRecentGoalCode = goalType.Steal;
                break;
            case 28:
                agent.mostRecentGoal = "IceSkate";
                agent.mostRecentGoalCode = goalType.IceSkate;
                break;
            case 29:
                agent.mostRecentGoal = "Swim";
                agent.mostRecentGoalCode = goalType.Swim;
                break;
            case 30:
                agent.mostRecentGoal = "FindFire";
                agent.mostRecentGoalCode = goalType.FindFire;
                break;
            case 31:
                agent.mostRecentGoal = "RobotClean";
                agent.mostRecentGoalCode = goalType.RobotClean;
                break;
            case 32:
                agent.mostRecentGoal = "Bite";
                agent.mostRecentGoalCode = goalType.Bite;
                break;
            case 33:
                agent.mostRecentGoal = "Cannibalize";
                agent.mostRecentGoalCode = goalType.Cannibalize;
                break;
            case 34:
                agent.mostRecentGoal = "GoGet";
                agent.mostRecentGoalCode = goalType.GoGet;
                break;
            case 35:
                agent.mostRecentGoal = "GetElectionResults";
                agent.mostRecentGoalCode = goalType.GetElectionResults;
                break;
            case 36:
                agent.mostRecentGoal = "CommitArson";
                agent.mostRecentGoalCode = goalType.CommitArson;
                break;
            default:
                agent.mostRecentGoal = "";
                agent.mostRecentGoalCode = goalType.None;
                break;
        }
    }

    /// <summary>
    /// Decides whether this agent should flee one danger, and if so whether it becomes topDanger.
    /// GoalArbitrate calls it per nearby danger, and it reads and writes that method's
    /// curDesirability, mustBeZero and topDanger. A danger counts at once when already marked seen.
    /// Otherwise area dangers count by presence, and others only in line of sight. A list of vetoes
    /// follows, each able only to clear shouldFlee.
    /// </summary>
    public void AssessDanger(Danger danger)
    {
        bool shouldFlee = false;
        // A danger already marked seen in this agent's dangerRels counts without another sight
        // test.
        foreach (DangerRel dangerRel in agent.dangerRels)
        {
            if (dangerRel.myDanger == danger && dangerRel.seen)
            {
                shouldFlee = true;
            }
        }
        // Area dangers count on presence alone: gas, fire, targeted, bad music, water, and Prison
        // unless the agent retreated indoors. Any other danger needs line of sight to its
        // position.
        if (!shouldFlee)
        {
            if ((danger.dangerTypeCode == dangerStatus.Prison && !agent.retreatedIndoors) || danger.dangerTypeCode == dangerStatus.Gas || danger.dangerTypeCode == dangerStatus.Fire || danger.dangerTypeCode == dangerStatus.Targeted || danger.dangerTypeCode == dangerStatus.BadMusic1 || danger.dangerTypeCode == dangerStatus.BadMusic2 || danger.dangerTypeCode == dangerStatus.Water)
            {
                shouldFlee = true;
            }
            else if (agent.movement.HasLOSPositionNormal(danger.tr.position))
            {
                // The first sighting adds the danger's hate to its source agent. seen is set right
                // after, so the hate is added only once.
                foreach (DangerRel dangerRel2 in agent.dangerRels)
                {
                    if (dangerRel2.myDanger == danger)
                    {
                        if (!dangerRel2.seen && danger.agent != null && danger.dangerHate > 0)
                        {
                            agent.relationships.AddRelHate(danger.agent, danger.dangerHate);
                        }
                        dangerRel2.seen = true;
                    }
                }
                shouldFlee = true;
            }
        }
        // Area dangers from another starting chunk, or any area danger for an employed agent, are
        // ignored while the agent is outdoors.
        if (danger.dangerTypeCode == dangerStatus.Gas || danger.dangerTypeCode == dangerStatus.Fire || danger.dangerTypeCode == dangerStatus.BadMusic1 || danger.dangerTypeCode == dangerStatus.BadMusic2 || danger.dangerTypeCode == dangerStatus.Water)
        {
            if ((danger.startingChunk != agent.startingChunk || agent.hasEmployer) && !tileInfo.IsIndoors(agent.curPosition))
            {
                shouldFlee = false;
            }
        }
        // Gas is ignored by gas-resistant or employed agents and by firefighters busy with a fire
        // or a battle.
        if (danger.dangerTypeCode == dangerStatus.Gas && (agent.statusEffects.hasStatusEffect("ResistGas") || agent.hasEmployer || (agent.firefighter && (agent.mostRecentGoalCode == goalType.FindFire || agent.mostRecentGoalCode == goalType.Battle))))
        {
            shouldFlee = false;
        }
        // Water only counts for agents whose default goal is Swim and who have no employer. Bad
        // music is ignored by owned agents.
        if (danger.dangerTypeCode == dangerStatus.Water && (agent.defaultGoalCode != goalType.Swim || agent.hasEmployer))
        {
            shouldFlee = false;
        }
        if (danger.dangerTypeCode == dangerStatus.BadMusic1)
        {
            if (agent.ownerID != 0)
            {
                shouldFlee = false;
            }
        }
        else if (danger.dangerTypeCode == dangerStatus.BadMusic2 && agent.ownerID != 0)
        {
            shouldFlee = false;
        }
        // Outdoor fires, any fire for agents named "Firefighter", every danger while transforming,
        // noFlee dangers and Holes are all ignored.
        if (danger.dangerTypeCode == dangerStatus.Fire && danger.playfieldObject != null && !tileInfo.IsIndoors(danger.playfieldObject.tr.position))
        {
            shouldFlee = false;
        }
        if (danger.dangerTypeCode == dangerStatus.Fire && agent.agentName == "Firefighter")
        {
            shouldFlee = false;
        }
        if (agent.transforming)
        {
            shouldFlee = false;
        }
        if (danger.noFlee)
        {
            shouldFlee = false;
        }
        if (danger.dangerTypeCode == dangerStatus.Hole)
        {
            shouldFlee = false;
        }
        // fromPlayer and fromEmployee record whether the source is a player or an employed agent,
        // for the MajorMinor exemption below.
        bool fromPlayer = false;
        bool fromEmployee = false;
        if (danger.agent != null)
        {
            if (danger.agent.isPlayer != 0)
            {
                fromPlayer = true;
            }
            else if (danger.agent.hasEmployer)
            {
                fromEmployee = true;
            }
            // A MajorMinor danger is ignored when its source is already hostile, hid without this
            // agent seeing it, is under a box, or is invisible.
            if (danger.dangerTypeCode == dangerStatus.MajorMinor)
            {
                Relationship relationship = agent.relationships.GetRelationship(danger.agent);
                if (relationship != null && (relationship.relTypeCode == relStatus.Hostile || (danger.agent.hiddenInObject != null && !relationship.sawBecomeHidden) || danger.agent.underBox || danger.agent.invisible))
                {
                    shouldFlee = false;
                }
            }
        }
        // Exempt agents lock the arbitration's danger score to 0 through mustBeZero, whether or
        // not they would flee. These are employees whose danger comes from their employer, a
        // player or another employee, agents with quest roles, cop bots, WerewolfB and war-zone
        // agents.
        if (danger.dangerTypeCode == dangerStatus.MajorMinor && ((agent.hasEmployer && (agent.employer == danger.agent || fromPlayer || fromEmployee)) || agent.questGiverQuest != null || agent.questEnderQuest != null || agent.rescueForQuest != null || agent.copBot || agent.agentName == "WerewolfB" || agent.warZoneAgent))
        {
            curDesirability = 0f;
            mustBeZero = true;
        }
        // Dangers from another prison are ignored unless it is the agent's prisonEscape or the
        // agent has an owner. MajorMinor dangers also need an exact prison match.
        if (danger.prison != agent.prisoner && danger.prison != agent.prisonEscape && agent.ownerID == 0)
        {
            shouldFlee = false;
        }
        // A MajorMinor danger needs the danger's prison to equal this agent's prisoner value; the
        // prisonEscape exception above does not apply here.
        if (danger.dangerTypeCode == dangerStatus.MajorMinor && danger.prison != agent.prisoner)
        {
            shouldFlee = false;
        }
        if (danger.dangerTypeCode == dangerStatus.ReallyMinor && noCowards)
        {
            shouldFlee = false;
        }
        // Under noCowards, ReallyMinor dangers are ignored. Targeted dangers count only for agents
        // in their dangerTargets list.
        if (danger.dangerTypeCode == dangerStatus.Targeted && !danger.dangerTargets.Contains(agent))
        {
            shouldFlee = false;
        }
        // Selecting topDanger: a minor danger is taken only if no top danger exists yet,
        // curDesirability is still 0 (no score from a current FleeDanger goal), and its source is
        // not invisible or a ghost.
        if (shouldFlee)
        {
            if (danger.dangerTypeCode == dangerStatus.Minor || danger.dangerTypeCode == dangerStatus.ReallyMinor)
            {
                // Any other danger replaces the top danger, Prison dangers only while
                // curDesirability is 0. Among major dangers, the last one assessed wins.
                if (topDanger == null && curDesirability == 0f)
                {
                    bool visibleSource = true;
                    if (danger.agent != null)
                    {
                        if (danger.agent.invisible || danger.agent.ghost)
                        {
                            visibleSource = false;
                        }
                    }
                    if (visibleSource)
                    {
                        topDanger = danger;
                    }
                }
            }
            else if (danger.dangerTypeCode != dangerStatus.Minor && danger.dangerTypeCode != dangerStatus.ReallyMinor && (danger.dangerTypeCode != dangerStatus.Prison || curDesirability == 0f))
            {
                topDanger = danger;
            }
        }
    }
}
