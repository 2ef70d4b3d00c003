/*
 * Acts as a floor trigger whose role is chosen in Start from the chunk description and kept in the
 * networked triggerType. Only the arena role acts on entry. Once triggerState reads FightSignedUp,
 * an entering agent shuts the arena door, hardens the arena walls and turns off the chunk's laser
 * emitters. On the server, it also sets battlers hostile and runs ArenaCoroutine until one side is
 * down, then reopens the arena and sets the payout state. Clients mirror these steps through
 * ObjectAction messages. Shared state lives in ora fields, so server and clients read the same
 * values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventTriggerFloor : ObjectReal 
{
    /// <summary>
    /// triggerState and triggerType are written through the Network-prefixed ora setters, while the
    /// int and bool values use plain ora fields.
    /// </summary>
    public string triggerState
    {
        get { return ora.objectString1; }
        set { ora.NetworkobjectString1 = value; }        
    }

    public int triggerCount
    {
        get { return ora.objectInt1; }
        set { ora.objectInt1 = value; }
    }

    public bool triggerBool
    {
        get { return ora.bool1; }
        set { ora.bool1 = value; }
    }

    public int triggerInt
    {
        get { return ora.objectInt2; }
        set { ora.objectInt2 = value; }
    }

    public string triggerType
    {
        get { return ora.objectString2; }
        set { ora.NetworkobjectString2 = value; }
    }

    public Agent triggerAgent;
    /// <summary>
    /// Entry adds agents without a duplicate check, and exit removes them only while canExit is
    /// true.
    /// </summary>
    public List<Agent> agentsOnEventTrigger = new List<Agent>();
    /// <summary>
    /// These gate the two trigger callbacks. SetVars turns on entry only, and ArenaEnter turns both
    /// off.
    /// </summary>
    public bool canEnter;
    public bool canExit;
    /// <summary>
    /// Read when a fight ends: broken walls turn the result into Cheated even if every battler is
    /// down.
    /// </summary>
    public bool wallsBroken;

    public void SetVars()
    {
        notRealObject = true;
        interactable = false;
        mouseable = false;
        bulletsCanPass = true;
        meleeCanPass = true;
        noInterest = true;
        noShadow = true;
        GetComponent<BoxCollider2D>().size = new Vector2(0.64f, 0.64f);
        // Unlike the door helpers, the sprite keeps a 0.4 by 0.52 collider.
        objectSprite.GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.52f);
        hasLateUpdate = true;
        canEnter = true;
        powerBoxShutDown = true;
        importantToClient = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        // Stops a running ArenaCoroutine or wall setup, so a recycled trigger stops acting on old
        // agents.
        StopAllCoroutines();
        agentsOnEventTrigger = new List<Agent>();
        triggerState = string.Empty;
        triggerCount = 0;
        triggerBool = false;
        triggerInt = 0;
        triggerType = string.Empty;
        triggerAgent = null;
        canEnter = false;
        canExit = false;
        wallsBroken = false;
    }

    protected override void Awake()
    {
        base.Awake();
        SetVars();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();
    }

    protected override void Start()
    {
        base.Start();

        // Only the server resets the state to Initial; clients read the value from ora.
        if (gc.serverPlayer)
        {
            triggerState = "Initial";
        }
        
        // For example, in an Arena chunk the type becomes ArenaEnter. A client also waits for
        // loading and hardens the walls if a fight is already running when it joins.
        if (startingChunkRealDescription == "Arena")
        {
            triggerType = "ArenaEnter";
            if (!gc.serverPlayer)
            {
                StartCoroutine(SetArenaWallsInitialState());
            }
        }
        else if (startingChunkRealDescription == "DeportationCenter")
        {
            triggerType = "DeportationCenter";
        }
        else if (startingChunkRealDescription == "ConfiscationCenter")
        {
            triggerType = "ConfiscationCenter";
            MinimapDisplay();
        }
        else if (startingChunkRealDescription == "DanceClub")
        {
            triggerType = "MayorDancePosition";
        }
        else if (startingChunkRealDescription == "Bathhouse")
        {
            triggerType = "MayorSwimPosition";
        }
        else if (startingChunkRealDescription == "MayorOffice")
        {
            triggerType = "MayorOfficePosition";
        }
        else if (startingChunkRealDescription == "PodiumPark" && gc.serverPlayer)
        {
            if (extraVar == 0)
            {
                triggerType = "MayorElectionResultsPosition";
            }
            else if (extraVar == 1)
            {
                triggerType = "ClerkElectionResultsPosition";
            }
        }        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (canEnter && other.CompareTag("Agent"))
        {
            Agent agent = other.GetComponent<Agent>();
            agentsOnEventTrigger.Add(agent);
            DoTriggerEnter(agent);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (canExit && other.CompareTag("Agent"))
        {
            Agent agent = other.GetComponent<Agent>();
            agentsOnEventTrigger.Remove(agent);
            DoTriggerExit(agent);                
        }
    }

    public void DoTriggerEnter(Agent myAgent)
    {
        // Only ArenaEnter has an action, and only while the trigger is functional. DoTriggerExit
        // does nothing for any type.
        switch (triggerType)
        {
            case "ArenaEnter":
                if (functional)
                {
                    ArenaEnter(myAgent);
                }
                break;
            default:
                break;
        }
    }

    public void DoTriggerExit(Agent myAgent)
    {
        switch (triggerType)
        {
            default:
                break;
        }
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject) //Break if object is damaged
    {
        base.MakeNonFunctional(damagerObject);
        // Once functional is false, DoTriggerEnter no longer starts arena fights.
        if (functional)
        {
            functional = false;
        }
    }

    /// <summary>
    /// Scans every object for a Door in the same chunk that stands on an arena-floor tile,
    /// returning the first match or null. ArenaEnter calls CloseDoor on the result directly, so an
    /// arena chunk needs such a door.
    /// </summary>
    public Door FindArenaDoor()
    {
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            if (gc.objectRealList[i].objectName == "Door")
            {
                Door myDoor = (Door)gc.objectRealList[i];
                if (myDoor.startingChunkReal == startingChunkReal)
                {
                    TileData tileData = gc.tileInfo.GetTileData(myDoor.tr.position);
                    if (tileData.arenaFloor)
                    {
                        return myDoor;
                    }                        
                }
            }
        }
        return null;
    }

    public void ArenaEnter(Agent myAgent)
    {
        if (triggerState != "FightSignedUp")
        {
            return;
        }

        // With both flags off, later entries and exits are ignored; only SetVars turns canEnter
        // back on.
        canEnter = false;
        canExit = false;
        Door myDoor = null;
        myDoor = FindArenaDoor();
        myDoor.CloseDoor(myAgent);
        SetArenaWallsHard(); //Localplayer and server both do this

        //Disable all laser emitters
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            ObjectReal display = gc.objectRealList[i];
            if (display.objectName == "LaserEmitter" && display.startingChunk == startingChunk)
            {
                LaserEmitter laserEmitter2 = (LaserEmitter)display;
                if (!laserEmitter2.isOtherEmitter)
                {
                    laserEmitter2.LaserOff();
                }
            }
        }

        // The server tells clients to harden their walls, then sorts agents. Arena battlers in
        // this chunk and the entering agent become mutually Hateful at hate 5; these battlers will
        // not flee and are marked guilty. Every arena battler, in any chunk, gets arenaFighting.
        // Non-battlers on arena floor join the player team.
        if (gc.serverPlayer)
        {
            myAgent.objectMult.ObjectAction(objectNetID, "SetArenaWallsHard");

            List<Agent> arenaAgentList = new List<Agent>();
            List<Agent> playerTeamList = new List<Agent>();

            for (int i = 0; i < gc.agentList.Count; i++)
            {
                Agent myAgent2 = gc.agentList[i];
                if (myAgent2.arenaBattler)
                {
                    if (myAgent2.startingChunkReal == startingChunkReal)
                    {
                        myAgent2.relationships.SetRel(myAgent, "Hateful");
                        myAgent2.relationships.SetRelHate(myAgent, 5);
                        myAgent.relationships.SetRel(myAgent2, "Hateful");
                        myAgent.relationships.SetRelHate(myAgent2, 5);
                        myAgent2.wontFlee = true;
                        myAgent2.oma.mustBeGuilty = true; 
                        arenaAgentList.Add(myAgent2);
                    }
                    myAgent2.arenaFighting = true;
                }
                else
                {
                    if (myAgent2.curTileData.arenaFloor)
                    {
                        playerTeamList.Add(myAgent2);
                        myAgent2.arenaFighting = true;
                    }
                }
            }

            // The entering agent always joins the player team, even if its current tile is not
            // arena floor.
            if (!playerTeamList.Contains(myAgent))
            {
                playerTeamList.Add(myAgent);
            }

            gc.spawnerMain.SpawnNoise(tr.position, 1f, myAgent, "Normal", myAgent);

            triggerState = "FightStarted";
            // triggerCount holds the number of battlers at the start of the fight.
            triggerCount = arenaAgentList.Count;

            StartCoroutine(ArenaCoroutine(myAgent, arenaAgentList, playerTeamList, myDoor));
        }
        else
        {
            // A client sends ArenaEnter through objectMult and marks only its own agent as
            // fighting.
            myAgent.objectMult.ObjectAction(objectNetID, "ArenaEnter");
            myAgent.arenaFighting = true;
        }
    }

    /// <summary>
    /// Runs one check per frame. The do-while ends when every battler is dead or zombified, or
    /// every player-team member is dead. With no battlers, allDead stays true and the fight ends
    /// after one frame as a win.
    /// </summary>
    IEnumerator ArenaCoroutine(Agent myAgent, List<Agent> arenaAgentList, List<Agent> playerTeamList, Door myDoor)
    {
        bool allDead = false;
        bool playerTeamDead = false;
        int testCount = 0;
        float timeToCheer = 0;
        do
        {
            allDead = true;
            playerTeamDead = true;

            for (int i = 0; i < arenaAgentList.Count; i++)
            {
                if (!arenaAgentList[i].dead && !arenaAgentList[i].zombified)
                {
                    allDead = false;
                    break;
                }
            }

            for (int i = 0; i < playerTeamList.Count; i++)
            {
                if (!playerTeamList[i].dead)
                {
                    playerTeamDead = false;
                    break;
                }
            }

            // On the 20th pass only, the player team is rebuilt from non-battlers standing on
            // arena floor. This adds late arrivals and drops anyone who has left, including the
            // entering agent.
            testCount++;
            if (testCount == 20)
            {
                playerTeamList.Clear();
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent myAgent2 = gc.agentList[i];
                    if (myAgent2.curTileData.arenaFloor && !myAgent2.arenaBattler)
                    {
                        playerTeamList.Add(myAgent2);
                        myAgent2.arenaFighting = true;
                    }
                }
            }

            // Random.Range with ints returns 3, 4 or 5, so a random idle or noise-reacting unowned
            // onlooker in this chunk cheers every 3 to 5 seconds.
            timeToCheer -= Time.deltaTime;
            if (timeToCheer <= 0)
            {
                timeToCheer = UnityEngine.Random.Range(3, 6);
                List<Agent> arenaWatcherList = new List<Agent>();
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent myAgent2 = gc.agentList[i];
                    if (myAgent2.startingChunk == startingChunk && myAgent2.ownerID == 0)
                    {
                        if (myAgent2.mostRecentGoalCode == goalType.NoiseReact || myAgent2.mostRecentGoalCode == goalType.Idle)
                        {
                            arenaWatcherList.Add(myAgent2);
                        }
                    }
                }

                if (arenaWatcherList.Count > 0)
                {
                    Agent cheeringAgent = arenaWatcherList[UnityEngine.Random.Range(0, arenaWatcherList.Count)];
                    int randomCheer = gc.Choose(1, 2, new int[2] { 3, 4 });
                    cheeringAgent.SayDialogue("CheerFight_" + randomCheer);
                }
            }

            yield return null;
        }
        while (!allDead && !playerTeamDead);

        // After a 0.3 second pause, the door reopens and the walls are softened locally and on
        // clients.
        yield return new WaitForSeconds(0.3f);

        myDoor.OpenDoor(myAgent);
        SetArenaWallsNormal(); //Localplayer and server both do this            
        myAgent.objectMult.ObjectAction(objectNetID, "SetArenaWallsNormal");

        // Onlookers call the end of the fight, and those with no relationship to the entering
        // agent become Friendly.
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent myAgent2 = gc.agentList[i];
            if (myAgent2.startingChunk == startingChunk && myAgent2.ownerID == 0)
            {
                if (myAgent2.mostRecentGoalCode == goalType.NoiseReact || myAgent2.mostRecentGoalCode == goalType.Idle)
                {
                    int randomCheer = gc.Choose(1, 2, new int[2] { 3, 4 });
                    myAgent2.SayDialogue("CheerFightOver_" + randomCheer);
                    if (myAgent2.relationships.GetRelCode(myAgent) == relStatus.Null)
                    {
                        myAgent2.relationships.SetRel(myAgent, "Friendly");
                    }
                }
            }
        }

        // Both sides leave fighting mode, and their wall destroy detectors are disabled and then
        // reverted.
        for (int i = 0; i < arenaAgentList.Count; i++)
        {
            arenaAgentList[i].arenaFighting = false;
            arenaAgentList[i].wallDestroyDetector.DisableIfPossible();
            StartCoroutine(arenaAgentList[i].wallDestroyDetector.RevertWallDestroyDetector(true));
        }

        for (int i = 0; i < playerTeamList.Count; i++)
        {
            playerTeamList[i].arenaFighting = false;
            playerTeamList[i].wallDestroyDetector.DisableIfPossible();
            StartCoroutine(playerTeamList[i].wallDestroyDetector.RevertWallDestroyDetector(true));
        }

        // Outcomes are checked in order. All battlers down with intact walls gives NeedToPayOut
        // and unlocks WinArenaFight, directly for a local player or by RPC in multiplayer.
        // Otherwise, more than one player-team member or broken walls gives Cheated. Anything else
        // gives NoPayout. For example, beating every battler with an ally still pays out, but
        // losing with an ally is Cheated.
        if (allDead && !wallsBroken)
        {
            triggerState = "NeedToPayOut";

            for (int i = 0; i < playerTeamList.Count; i++)
            {
                Agent myAgent2 = playerTeamList[i];
                if (myAgent2.localPlayer)
                {
                    gc.unlocks.DoUnlockEarly("WinArenaFight", "Extra");
                }
                else if (gc.multiplayerMode)
                {
                    myAgent2.objectMult.CallRpcUnlockEarly("WinArenaFight", "Extra");
                }
            }
        }            
        else if (playerTeamList.Count > 1 || wallsBroken)
        {
            triggerState = "Cheated";
        }
        else
        {
            triggerState = "NoPayout";

            for (int i = 0; i < arenaAgentList.Count; i++)
            {
                Agent battler = arenaAgentList[i];
                // After a NoPayout, each surviving battler's Hostile relationships are reset to
                // Neutral with zero hate on both sides.
                if (battler.dead == false) //Set battlers who were knocked out back to a neutral state
                {
                    for (int j = 0; j < gc.agentList.Count; j++)
                    {
                        Agent emmy = gc.agentList[j];
                        if (battler.relationships.GetRelCode(emmy) == relStatus.Hostile)
                        {
                            battler.relationships.SetRel(emmy, "Neutral");
                            battler.relationships.SetRelHate(emmy, 0);
                            emmy.relationships.SetRel(battler, "Neutral");
                            emmy.relationships.SetRelHate(battler, 0);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Used by clients only: waits until loading completes, then hardens the walls if a fight is
    /// already running.
    /// </summary>
    IEnumerator SetArenaWallsInitialState()
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }

        if (triggerState == "FightStarted")
        {
            SetArenaWallsHard();
        }
    }

    /// <summary>
    /// Walls on layer 21 standing on arena floor move to layer 9. SetArenaWallsNormal moves back
    /// only arena walls whose name contains Glass.
    /// </summary>
    public void SetArenaWallsHard()
    {
        for (int i = 0; i < gc.wallsList.Count; i++)
        {
            if (gc.wallsList[i].layer == 21)
            {
                TileData topTileData = gc.tileInfo.GetTileData(gc.wallsList[i].transform.position);
                if (topTileData.arenaFloor)
                {
                    gc.wallsList[i].layer = 9;
                }
            }
        }
    }

    public void SetArenaWallsNormal()
    {
        for (int i = 0; i < gc.wallsList.Count; i++)
        {
            if (gc.wallsList[i].layer == 9)
            {
                TileData topTileData = gc.tileInfo.GetTileData(gc.wallsList[i].transform.position);
                if (topTileData.arenaFloor && gc.wallsList[i].name.Contains("Glass"))
                {
                    gc.wallsList[i].layer = 21;
                }
            }
        }
        // Also clears the local player's fighting flag on every machine that runs this.
        gc.playerAgent.arenaFighting = false;
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

        if (!noMoreObjectActions) //Do action here only if the localplayer didn't already initiate the action
        {
            switch (myAction)
            {
                case "ArenaEnter":
                    ArenaEnter(causerAgent);
                    break;
                case "SetArenaWallsHard":
                    // The server skips this because it already changed its walls in ArenaEnter.
                    if (!gc.serverPlayer)
                    {
                        SetArenaWallsHard();
                    }
                    break;
                case "SetArenaWallsNormal":
                    if (!gc.serverPlayer)
                    {
                        SetArenaWallsNormal();
                    }
                    break;
                default:
                    break;
            }
        }
        // The flag is cleared after every call, so it suppresses only the one action it was set
        // for.
        noMoreObjectActions = false;
    }
}
