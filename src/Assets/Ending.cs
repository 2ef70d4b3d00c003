/*
 * Runs the end-of-game cinematic on top of the shared GameController. A good ending starts with
 * StartCinematics on the server or in single-player, or StartCinematicsClient on a multiplayer
 * client. StartCinematics launches two coroutines together: EndingCinematicStart freezes and
 * clears the level, and EndingCinematic gathers a crowd at the podium, plays the winner's speech
 * and then the narration. StartCinematics2 does the same cleanup but runs the shorter
 * EndingCinematic2 instead. Both endings reach MusicEnd and ShowCreditsList, and CreditsFinished
 * closes the level. The coroutines coordinate through the fields endingState, readyForDancing,
 * endingMusic, the crowd lists and each agent's oma.endingCrowdAgent marker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-scene controller for the ending, reached through fields on GameController; most work runs in
/// coroutines on this MonoBehaviour, so stopping or disabling it halts the sequence.
/// </summary>
public class Ending : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake from the static GameController instance, so that instance must exist before
    /// this component wakes.
    /// </summary>
    private GameController gc;
    /// <summary>
    /// Agents chosen to walk to the podium. The server fills it with FindCrowdAgents; clients
    /// rebuild it from agents whose oma.endingCrowdAgent is above zero. It is left empty when fewer
    /// than three can be found.
    /// </summary>
    public List<Agent> crowdAgents = new List<Agent>();
    /// <summary>
    /// Crowd agents that have reached their spot and turned to face the winner. The server adds to
    /// it in WalkToPodium; clients rebuild it from agents whose oma.endingCrowdAgent equals 2.
    /// Speech branches and FindRandomCrowdPeople draw their speakers from it.
    /// </summary>
    public List<Agent> crowdAgentsListening = new List<Agent>();
    public string tutorialPart;
    /// <summary>
    /// Filled by WaitForPlayerAgent once a real player agent exists.
    /// </summary>
    public Agent agent;
    /// <summary>
    /// The agent giving the victory speech. The camera follows it and crowd agents turn toward it,
    /// and CheckForWinnerAgentNull watches it for destruction during multiplayer.
    /// </summary>
    public Agent winnerAgent;
    /// <summary>
    /// Passed as the speaker to every DialogueBox.ShowText call in the narration sequences.
    /// </summary>
    public Agent tutorialAgent;
    /// <summary>
    /// Three slots filled by FindRandomCrowdPeople for crowd reaction lines. Any slot can stay null
    /// when too few distinct listeners exist, so every caller null-checks before speaking.
    /// </summary>
    public Agent randomCrowdPerson1;
    public Agent randomCrowdPerson2;
    public Agent randomCrowdPerson3;
    public float timeCheck;
    public int tutorialPeopleKilled;
    public bool noTeleport;
    /// <summary>
    /// Progress marker: 1 once EndingCinematicStart has run, 2 once credits are shown, 3 after
    /// CreditsFinished. CheckForWinnerAgentNull polls only while it is below 2.
    /// </summary>
    public int endingState;
    /// <summary>
    /// Set after the narration ends. It switches SetDancingWhenPossible from forcing dancing off to
    /// letting idle crowd agents dance, and it releases MusicEnd to start the credits track.
    /// </summary>
    public bool readyForDancing;
    /// <summary>
    /// True from the start of MusicEnd until 1.5 seconds after the closing sound is played; the
    /// cinematics wait on it before they flag dancing.
    /// </summary>
    public bool endingMusic;
    /// <summary>
    /// Set once MusicEnd has begun, so CheckForWinnerAgentNull does not start the closing music a
    /// second time.
    /// </summary>
    public bool startedEndingMusic;
    /// <summary>
    /// Set only by StartCinematics2.
    /// </summary>
    public bool badEnding;
    /// <summary>
    /// Handles kept so CheckForWinnerAgentNull can stop both ending coroutines if the winner
    /// disappears.
    /// </summary>
    public Coroutine endingCoroutine;
    public Coroutine endingCoroutine2;
    public Coroutine setDancingCoroutine;
    public Coroutine dialogueBoxCoroutine;

    private void Awake()
    {
        // Awake runs before any Start, so gc is ready when other components call into this one.
        gc = GameController.gameController;
    }

    private void Start()
    {
        StartCoroutine(WaitForPlayerAgent());
    }

    /// <summary>
    /// Polls once per frame until the controller holds a player agent that is not the temporary
    /// placeholder named "TempPlayerAgent", then stores it.
    /// </summary>
    private IEnumerator WaitForPlayerAgent()
    {
        while (gc.playerAgent == null)
        {
            yield return null;
        }
        while (gc.playerAgent.name == "TempPlayerAgent")
        {
            yield return null;
        }
        agent = gc.playerAgent;
    }

    /// <summary>
    /// "Small" selects the child named DialogueBox2 under the main GUI; any other value, including
    /// "Large", selects the one named DialogueBox. All three references are updated together so
    /// gc.dialogueBox, mainGUI.dialogueBox and mainGUI.dialogueBoxScript point at the same box.
    /// </summary>
    public void SetDialogueBox(string boxType)
    {
        if (boxType == "Small")
        {
            gc.dialogueBox = gc.mainGUI.transform.Find("DialogueBox2").GetComponent<DialogueBox>();
            gc.mainGUI.dialogueBox = gc.dialogueBox.gameObject;
            gc.mainGUI.dialogueBoxScript = gc.dialogueBox.GetComponent<DialogueBox>();
        }
        else
        {
            gc.dialogueBox = gc.mainGUI.transform.Find("DialogueBox").GetComponent<DialogueBox>();
            gc.mainGUI.dialogueBox = gc.dialogueBox.gameObject;
            gc.mainGUI.dialogueBoxScript = gc.dialogueBox.GetComponent<DialogueBox>();
        }
    }

    /// <summary>
    /// Client-side counterpart of StartCinematics. It freezes only this machine's player agent and
    /// releases only object interactions held by local players. It hides the interface, removes
    /// buffs and points the camera at the winner, and does no saving, music or crowd work.
    /// </summary>
    public void StartCinematicsClient(Agent myWinnerAgent)
    {
        Debug.Log("StartCinematicsClient " + myWinnerAgent + " - " + myWinnerAgent.agentName);
        gc.playerAgent.stopTime = true;
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            // Only interactions owned by a local player are stopped; justPressedInteract is
            // cleared so the held key does not immediately start a new interaction.
            if (gc.objectRealList[i].interactingAgent != null)
            {
                Agent interactingAgent = gc.objectRealList[i].interactingAgent;
                if (interactingAgent.localPlayer)
                {
                    gc.objectRealList[i].StopInteraction();
                    interactingAgent.mainGUI.invInterface.justPressedInteract = false;
                }
            }
        }
        gc.cinematics.cinematicPlayer = gc.playerAgent;
        gc.cinematics.canSkip = false;
        gc.cinematics.StartCinematic();
        gc.cinematics.currentCinematic = "Ending";
        gc.cinematics.HideInterface();
        for (int j = 0; j < gc.playerAgentList.Count; j++)
        {
            if (gc.playerAgentList[j].localPlayer)
            {
                // Clears special-ability and armor displays (body and head) from the buff display
                // of each local player before the cutscene.
                gc.playerAgentList[j].inventory.buffDisplay.RemoveSpecialAbility();
                gc.playerAgentList[j].inventory.buffDisplay.RemoveArmor("Armor");
                gc.playerAgentList[j].inventory.buffDisplay.RemoveArmor("ArmorHead");
            }
        }
        gc.cinematics.cameraFocus = myWinnerAgent.transform;
        Debug.Log("StartCinematicsClient2 " + myWinnerAgent + " - " + myWinnerAgent.agentName);
    }

    /// <summary>
    /// Entry point for the good ending on the server or in single-player. It freezes one, two or
    /// four player agents according to the mode, silences every object, and invalidates the save
    /// except on consoles. On a multiplayer server it also copies nextCharacter into
    /// currentCharacter slot by slot, then starts the cleanup and cinematic coroutines in the same
    /// frame.
    /// </summary>
    public void StartCinematics(Agent myWinnerAgent)
    {
        Debug.Log("StartCinematics " + myWinnerAgent + " - " + myWinnerAgent.agentName);
        gc.playerAgent.stopTime = true;
        if (gc.coopMode || gc.fourPlayerMode)
        {
            // Co-op freezes the second player; four-player mode also freezes the third and fourth.
            gc.playerAgent2.stopTime = true;
            if (gc.fourPlayerMode)
            {
                gc.playerAgent3.stopTime = true;
                gc.playerAgent4.stopTime = true;
            }
        }
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            gc.audioHandler.StopSoundsOnDeath(gc.objectRealList[i]);
        }
        if (!gc.consoleVersion)
        {
            gc.saveGame.Invalidate(gc.multiplayerMode);
        }
        if (gc.serverPlayer && gc.multiplayerMode)
        {
            // Index-by-index copy, so nextCharacter must be at least as long as currentCharacter.
            for (int j = 0; j < gc.networkManagerExtra.currentCharacter.Count; j++)
            {
                gc.networkManagerExtra.currentCharacter[j] = gc.networkManagerExtra.nextCharacter[j];
            }
        }
        // Each handle is stored only after StartCoroutine returns, which runs the coroutine up to
        // its first yield first.
        endingCoroutine = StartCoroutine(EndingCinematicStart(myWinnerAgent));
        endingCoroutine2 = StartCoroutine(EndingCinematic(myWinnerAgent));
    }

    /// <summary>
    /// Freezes the world for the ending once the level has finished loading. It plays the speech
    /// music, resets the ending state and crowd lists, and applies the mayor-enslaved outcome. On
    /// the server it disables hazards and removes fires and item effects. Every machine then stops
    /// local interactions, destroys all bullets and starts the "Ending" cinematic with the camera
    /// on the winner.
    /// </summary>
    public IEnumerator EndingCinematicStart(Agent myWinnerAgent)
    {
        Debug.Log("EndingCinematicStart " + myWinnerAgent + " - " + myWinnerAgent.agentName);
        // Waits one frame at a time until the level reports loadComplete; nothing else in this
        // coroutine runs before then.
        if (!gc.loadComplete)
        {
            while (!gc.loadComplete)
            {
                yield return null;
            }
        }
        if (gc.musicOn)
        {
            gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["SpeechMain"];
            gc.audioHandler.MusicPlay();
        }
        winnerAgent = myWinnerAgent;
        // The watchdog runs only in multiplayer and stays active until endingState reaches 2.
        StartCoroutine(CheckForWinnerAgentNull());
        endingState = 1;
        readyForDancing = false;
        endingMusic = false;
        startedEndingMusic = false;
        crowdAgents.Clear();
        crowdAgentsListening.Clear();
        // The handle is dropped here; EndingCinematic starts a fresh SetDancingWhenPossible later.
        setDancingCoroutine = null;
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            if (gc.playerAgentList[i].localPlayer)
            {
                gc.playerAgentList[i].statusEffects.RemoveAllStatusEffects(false);
                // Removes all status effects from local players and calls ExitBox, both with
                // false.
                gc.playerAgentList[i].statusEffects.ExitBox(false);
            }
        }
        // Only the first agent flagged as mayor is checked; the break ends the search whether or
        // not the turnover is applied. "Enslaved" is set only if that mayor is alive and has at
        // least one slave owner.
        for (int j = 0; j < gc.agentList.Count; j++)
        {
            Agent myAgent = gc.agentList[j];
            if (myAgent.isMayor)
            {
                if (myAgent.slaveOwners.Count > 0 && !myAgent.dead)
                {
                    SetMayorTurnover("Enslaved");
                }
                break;
            }
        }
        if (gc.serverPlayer)
        {
            if (gc.multiplayerMode)
            {
                // In multiplayer every other player agent's objectMultAgent.netAgent is pointed at
                // the winner.
                for (int k = 0; k < gc.playerAgentList.Count; k++)
                {
                    if (gc.playerAgentList[k] != winnerAgent)
                    {
                        gc.playerAgentList[k].objectMultAgent.netAgent = winnerAgent;
                    }
                }
            }
            for (int l = 0; l < gc.objectRealList.Count; l++)
            {
                ObjectReal mor6 = gc.objectRealList[l];
                // Security cameras, laser emitters and fire spewers that are still intact and
                // working are made non-functional; broken or already disabled ones are left alone.
                if (mor6.objectName == "SecurityCam" || mor6.objectName == "LaserEmitter" || mor6.objectName == "FireSpewer")
                {
                    if (!mor6.destroyed && mor6.functional)
                    {
                        mor6.MakeNonFunctional(null);
                    }
                    continue;
                }
                // Any hydrant not destroyed is cast to FireHydrant and made non-functional,
                // whatever its current state.
                if (mor6.objectName == "FireHydrant" && !mor6.destroyed)
                {
                    FireHydrant myHydrant = (FireHydrant)mor6;
                    myHydrant.MakeNonFunctional(null);
                    continue;
                }
            }
            // Always takes the head of the list and then removes it. Exceptions from DestroyMe are
            // swallowed, so the entry is still removed and the loop shrinks the list by one each
            // pass. It ends when the list is empty even if some destructions fail.
            while (gc.firesList.Count > 0)
            {
                Fire fir1 = gc.firesList[0];
                try
                {
                    fir1.DestroyMe();
                }
                catch
                {
                }
                gc.firesList.Remove(fir1);
            }
            // Server only: switches off each item's state indicator, stops its audio and clears
            // its flashing and dangerous sprite flags.
            for (int m = 0; m < gc.itemList.Count; m++)
            {
                Item item = gc.itemList[m];
                if (item.stateIndicator != null)
                {
                    item.stateIndicator.StateIndicatorOff();
                }
                item.StopItemAudio();
                item.objectSprite.flashingRepeatedly = false;
                item.objectSprite.dangerous = false;
            }
        }
        // Same release step as for objects, applied to agents: only interactions with a local
        // player are ended, and that player's interact flag is reset.
        for (int n = 0; n < gc.agentList.Count; n++)
        {
            if (gc.agentList[n].interactingAgent != null)
            {
                Agent interactingAgent = gc.agentList[n].interactingAgent;
                if (interactingAgent.localPlayer)
                {
                    gc.agentList[n].StopInteraction();
                    interactingAgent.mainGUI.invInterface.justPressedInteract = false;
                }
            }
        }
        for (int num = 0; num < gc.objectRealList.Count; num++)
        {
            if (gc.objectRealList[num].interactingAgent != null)
            {
                Agent interactingAgent = gc.objectRealList[num].interactingAgent;
                if (interactingAgent.localPlayer)
                {
                    gc.objectRealList[num].StopInteraction();
                    interactingAgent.mainGUI.invInterface.justPressedInteract = false;
                }
            }
        }
        // Same drain-from-the-front pattern as the fire list: a bullet whose DestroyMe throws is
        // still removed, so the loop always empties bulletList.
        while (gc.bulletList.Count > 0)
        {
            Bullet bulletR = gc.bulletList[0];
            try
            {
                bulletR.DestroyMe();
            }
            catch
            {
            }
            gc.bulletList.Remove(bulletR);
        }
        // The gameplay camera follows the winner, while the cinematic's player stays the local
        // player agent.
        gc.cameraScript.playerAgent = winnerAgent;
        gc.cinematics.cinematicPlayer = gc.playerAgent;
        gc.cinematics.canSkip = false;
        gc.cinematics.StartCinematic();
        gc.cinematics.currentCinematic = "Ending";
        gc.cinematics.HideInterface();
        for (int num2 = 0; num2 < gc.playerAgentList.Count; num2++)
        {
            if (gc.playerAgentList[num2].localPlayer)
            {
                gc.playerAgentList[num2].inventory.buffDisplay.RemoveSpecialAbility();
                gc.playerAgentList[num2].inventory.buffDisplay.RemoveArmor("Armor");
                gc.playerAgentList[num2].inventory.buffDisplay.RemoveArmor("ArmorHead");
            }
        }
        Debug.Log("EndingCinematicStart 2 " + myWinnerAgent + " - " + myWinnerAgent.agentName);
    }

    /// <summary>
    /// Main good-ending sequence. After loading it applies exit unlocks, tells multiplayer clients
    /// to start the cinematic, and places the winner on the podium. It then gathers a crowd, waits
    /// up to 25 seconds for at least three listeners, and plays the winner's speech with crowd
    /// lines only if a crowd arrived in time. The narration follows, chosen by the outcome, then
    /// music, dancing and credits. endingState becomes 2 at the end.
    /// </summary>
    public IEnumerator EndingCinematic(Agent myWinnerAgent)
    {
        Debug.Log("EndingCinematic " + myWinnerAgent + " - " + myWinnerAgent.agentName);
        gc.cinematics.cameraFocus = myWinnerAgent.transform;
        if (!gc.loadComplete)
        {
            while (!gc.loadComplete)
            {
                yield return null;
            }
        }
        gc.exitPoint.DoExitUnlocks();
        // In single-player it skips a frame and then waits until no quest notification is on
        // screen before moving on.
        if (!gc.multiplayerMode)
        {
            yield return null;
            while (gc.mainGUI.questNotification.messageOnScreen)
            {
                yield return null;
            }
        }
        winnerAgent = myWinnerAgent;
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            // Only the multiplayer server sends the RPC, through the winner's objectMult, so
            // clients run their own client-side start.
            winnerAgent.objectMult.CallRpcStartEndingCinematic();
        }
        Podium thePodium = null;
        Vector3 podiumPos = Vector3.zero;
        // Uses the first object named "Podium"; podiumPos stays at the origin until one is found.
        for (int j = 0; j < gc.objectRealList.Count; j++)
        {
            if (gc.objectRealList[j].objectName == "Podium")
            {
                thePodium = (Podium)gc.objectRealList[j];
                podiumPos = thePodium.tr.position;
                break;
            }
        }
        if (winnerAgent.localPlayer)
        {
            // Only the machine that owns the winner moves it, to 0.32 above the podium's position
            // while keeping its z.
            winnerAgent.tr.position = new Vector3(podiumPos.x, podiumPos.y + 0.32f, winnerAgent.tr.position.z);
        }
        gc.cinematics.cameraFocus = thePodium.cameraFocus;
        yield return null;
        // Rotation is issued a frame after the teleport, once the new position is in place.
        if (winnerAgent.localPlayer)
        {
            winnerAgent.movement.RotateToPosition(podiumPos);
        }
        // Crowd spots lie in a box below the podium. For a podium at (10, 20), x runs from 8 to 12
        // and y from 15 (maxY) to 19 (minY). Random.Range is called with maxY first, so the lower
        // y bound comes first.
        float minX = podiumPos.x - 2f;
        float maxX = podiumPos.x + 2f;
        float minY = podiumPos.y - 1f;
        float maxY = podiumPos.y - 5f;
        // Every agent stops its current path and has its gang reset to 0 before the crowd is
        // chosen.
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            gc.agentList[i].movement.PathStop();
            gc.agentList[i].gang = 0;
        }
        yield return new WaitForSeconds(0.2f);
        if (gc.serverPlayer)
        {
            // Widens the search radius from 20 to 30 to 40 until at least three agents are found.
            // FindCrowdAgents adds to the existing list without duplicates, so each wider pass
            // keeps the earlier finds. For example, two agents within 20 plus two more within 30
            // give four, so the 40 pass is skipped.
            FindCrowdAgents(20f, minX, maxX, minY, maxY);
            if (crowdAgents.Count < 3)
            {
                FindCrowdAgents(30f, minX, maxX, minY, maxY);
            }
            if (crowdAgents.Count < 3)
            {
                FindCrowdAgents(40f, minX, maxX, minY, maxY);
            }
            // With fewer than three even at radius 40, the list is emptied and the ending runs
            // with no crowd, no speech and the "no one nearby" narration.
            if (crowdAgents.Count < 3)
            {
                crowdAgents.Clear();
            }
            else
            {
                for (int i = 0; i < crowdAgents.Count; i++)
                {
                    Agent agent = crowdAgents[i];
                    // Each crowd agent gets its own random spot inside the box, remembered in
                    // podiumPos so WalkToPodium can re-path to it.
                    Vector2 myVector = new Vector2(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(maxY, minY));
                    agent.SetFinalDestPosition(myVector);
                    agent.podiumPos = myVector;
                    agent.SetFinalDestObject(null);
                    agent.pathing = 1;
                    agent.SetTraversable("AttackFlee");
                    agent.dontWalkGang = false;
                    // Started on the crowd agent itself, so that agent's lifetime governs the
                    // walk. The endingCrowdAgent value 1 marks it as crowd for clients;
                    // WalkToPodium raises it to 2 on arrival.
                    agent.StartCoroutine(WalkToPodium(agent));
                    agent.oma.endingCrowdAgent = 1;
                }
            }
        }
        else if (gc.playerAgent != winnerAgent)
        {
            // A non-winner player on a client is placed directly at a random crowd spot facing the
            // winner instead of walking there.
            Vector2 myVector = new Vector2(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(maxY, minY));
            gc.playerAgent.tr.position = myVector;
            gc.playerAgent.movement.RotateToObject(winnerAgent.gameObject);
        }
        // Runs every frame for as long as the level counts as loaded, keeping crowd dancing in
        // step with readyForDancing.
        setDancingCoroutine = StartCoroutine(SetDancingWhenPossible());
        winnerAgent.SayDialogue(false, "Ahem");
        // timeCheck2 counts scaled seconds spent waiting for listeners. Reaching maxTimeCheck (25)
        // means the crowd was too slow, and later branches treat that like having no crowd.
        float timeCheck2 = 0f;
        float maxTimeCheck = 25f;
        if (gc.serverPlayer)
        {
            // With no crowd the server waits a fixed 3 seconds. Otherwise it polls each frame
            // until three agents are listening or 25 seconds pass; WalkToPodium fills
            // crowdAgentsListening.
            if (crowdAgents.Count == 0)
            {
                yield return new WaitForSeconds(3f);
            }
            else
            {
                while (crowdAgentsListening.Count < 3 && timeCheck2 < maxTimeCheck)
                {
                    timeCheck2 += Time.deltaTime;
                    yield return null;
                }
            }
        }
        else
        {
            // Clients cannot see the server's lists, so after 3 seconds they rebuild crowdAgents
            // from the endingCrowdAgent markers synced on each agent.
            yield return new WaitForSeconds(3f);
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                if (gc.agentList[i].oma.endingCrowdAgent > 0)
                {
                    crowdAgents.Add(gc.agentList[i]);
                }
            }
            if (crowdAgents.Count != 0)
            {
                // Each frame the client rebuilds the listening list from agents marked 2 and stops
                // at three listeners or after 25 seconds, mirroring the server's wait.
                while (crowdAgentsListening.Count < 3 && timeCheck2 < maxTimeCheck)
                {
                    crowdAgentsListening.Clear();
                    for (int i = 0; i < gc.agentList.Count; i++)
                    {
                        if (gc.agentList[i].oma.endingCrowdAgent == 2)
                        {
                            crowdAgentsListening.Add(gc.agentList[i]);
                        }
                    }
                    timeCheck2 += Time.deltaTime;
                    yield return null;
                }
            }
        }
        float shortDelay = 4.5f;
        float longDelay = 5.5f;
        yield return new WaitForSeconds(2f);
        Debug.Log("EndingCinematic 2 " + myWinnerAgent + " - " + myWinnerAgent.agentName + " - " + crowdAgents.Count + " - " + timeCheck2);
        // The speech plays only with a crowd that gathered in time. On the server, timeCheck2
        // stays 0 when the crowd is empty, so the count check decides that case.
        if (crowdAgents.Count > 0 && timeCheck2 < maxTimeCheck)
        {
            bool changedCharacterBackData = false;
            // Cop2 and UpperCruster have no speech case of their own, so they borrow the Cop and
            // Hobo speeches. The flag makes sure the real name is put back after the switch.
            if (winnerAgent.agentName == "Cop2")
            {
                winnerAgent.agentName = "Cop";
                changedCharacterBackData = true;
            }
            else if (winnerAgent.agentName == "UpperCruster")
            {
                winnerAgent.agentName = "Hobo";
                changedCharacterBackData = true;
            }
            // Each case says the winner's numbered lines, "Win1" onward, spaced by shortDelay (4.5
            // s), longDelay (5.5 s) or fixed waits. Some cases insert crowd replies from
            // FindRandomCrowdPeople, and names without a case fall through with no speech.
            switch (winnerAgent.agentName)
            {
                case "Assassin":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Athlete":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    // Picks two distinct listeners afresh before each round of crowd replies, so
                    // different people may answer each time.
                    FindRandomCrowdPeople(2);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "AthleteCrowdWin1");
                    }
                    if (randomCrowdPerson2 != null)
                    {
                        randomCrowdPerson2.SayDialogue(false, "AthleteCrowdWin2");
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    FindRandomCrowdPeople(2);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "AthleteCrowdWin1");
                    }
                    if (randomCrowdPerson2 != null)
                    {
                        randomCrowdPerson2.SayDialogue(false, "AthleteCrowdWin2");
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win5");
                    yield return new WaitForSeconds(7f);
                    FindRandomCrowdPeople(2);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "AthleteCrowdWin1");
                    }
                    if (randomCrowdPerson2 != null)
                    {
                        randomCrowdPerson2.SayDialogue(false, "AthleteCrowdWin2");
                    }
                    yield return new WaitForSeconds(shortDelay);
                    break;
                case "Bartender":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(3f);
                    // Bartender picks two listeners once: the first answers after "Win2" and the
                    // second after "Win3".
                    FindRandomCrowdPeople(2);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "BartenderCrowdWin1");
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(3f);
                    if (randomCrowdPerson2 != null)
                    {
                        randomCrowdPerson2.SayDialogue(false, "BartenderCrowdWin2");
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(7f);
                    winnerAgent.SayDialogue(false, "Win5");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Businessman":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(longDelay);
                    // One listener is picked and gives both crowd replies.
                    FindRandomCrowdPeople(1);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "BusinessmanCrowdWin1");
                    }
                    yield return new WaitForSeconds(shortDelay);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "BusinessmanCrowdWin2");
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Cannibal":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(longDelay);
                    FindRandomCrowdPeople(1);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "CannibalCrowdWin1");
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(longDelay);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "CannibalCrowdWin2");
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win5");
                    yield return new WaitForSeconds(longDelay);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "CannibalCrowdWin3");
                    }
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Comedian":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(longDelay);
                    FindRandomCrowdPeople(3);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "ComedianCrowdWin1");
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(2f);
                    // Every agent listening laughs, each with a "Laugh_" line whose suffix comes
                    // from gc.Choose over 1 to 4, and the winner's laugh sound plays once.
                    for (int j = 0; j < crowdAgentsListening.Count; j++)
                    {
                        crowdAgentsListening[j].SayDialogue(false, "Laugh_" + gc.Choose(1, 2, 3, 4));
                    }
                    gc.audioHandler.Play(winnerAgent, "AgentLaugh");
                    yield return new WaitForSeconds(shortDelay);
                    break;
                case "Cop":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Doctor":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(longDelay);
                    FindRandomCrowdPeople(3);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "DoctorCrowdWin1");
                    }
                    if (randomCrowdPerson2 != null)
                    {
                        randomCrowdPerson2.SayDialogue(false, "DoctorCrowdWin2");
                    }
                    if (randomCrowdPerson3 != null)
                    {
                        randomCrowdPerson3.SayDialogue(false, "DoctorCrowdWin3");
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(longDelay);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "DoctorCrowdWin4");
                    }
                    if (randomCrowdPerson2 != null)
                    {
                        randomCrowdPerson2.SayDialogue(false, "DoctorCrowdWin5");
                    }
                    if (randomCrowdPerson3 != null)
                    {
                        randomCrowdPerson3.SayDialogue(false, "DoctorCrowdWin6");
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win5");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Firefighter":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Gangbanger":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "GangbangerB":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Gorilla":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(3f);
                    FindRandomCrowdPeople(3);
                    // Crowd members who are themselves gorillas are skipped, so only other agents
                    // react with question marks.
                    if (randomCrowdPerson1 != null && randomCrowdPerson1.agentName != "Gorilla")
                    {
                        randomCrowdPerson1.SayDialogue(false, "QuestionMarks");
                    }
                    if (randomCrowdPerson2 != null && randomCrowdPerson2.agentName != "Gorilla")
                    {
                        randomCrowdPerson2.SayDialogue(false, "QuestionMarks");
                    }
                    if (randomCrowdPerson3 != null && randomCrowdPerson3.agentName != "Gorilla")
                    {
                        randomCrowdPerson3.SayDialogue(false, "QuestionMarks");
                    }
                    yield return new WaitForSeconds(3f);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Hacker":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(7f);
                    FindRandomCrowdPeople(3);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "HackerCrowdWin1");
                    }
                    if (randomCrowdPerson2 != null)
                    {
                        randomCrowdPerson2.SayDialogue(false, "HackerCrowdWin2");
                    }
                    if (randomCrowdPerson3 != null)
                    {
                        randomCrowdPerson3.SayDialogue(false, "HackerCrowdWin3");
                    }
                    yield return new WaitForSeconds(shortDelay);
                    break;
                case "Hobo":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Scientist":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(shortDelay);
                    FindRandomCrowdPeople(2);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "ScientistCrowdWin1");
                    }
                    if (randomCrowdPerson2 != null)
                    {
                        randomCrowdPerson2.SayDialogue(false, "ScientistCrowdWin2");
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win5");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "ShapeShifter":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win5");
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win6");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Shopkeeper":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(longDelay);
                    // Three listeners are picked: the first gives the first two replies, and all
                    // three give the same final line.
                    FindRandomCrowdPeople(3);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "ShopkeeperCrowdWin1");
                    }
                    yield return new WaitForSeconds(shortDelay);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "ShopkeeperCrowdWin2");
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(longDelay);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "ShopkeeperCrowdWin3");
                    }
                    if (randomCrowdPerson2 != null)
                    {
                        randomCrowdPerson2.SayDialogue(false, "ShopkeeperCrowdWin3");
                    }
                    if (randomCrowdPerson3 != null)
                    {
                        randomCrowdPerson3.SayDialogue(false, "ShopkeeperCrowdWin3");
                    }
                    yield return new WaitForSeconds(shortDelay);
                    break;
                case "Slavemaster":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Soldier":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Thief":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Vampire":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(shortDelay);
                    // The three picked listeners answer one after another, 2 seconds apart.
                    FindRandomCrowdPeople(3);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "VampireCrowdWin1");
                    }
                    yield return new WaitForSeconds(2f);
                    if (randomCrowdPerson2 != null)
                    {
                        randomCrowdPerson2.SayDialogue(false, "VampireCrowdWin2");
                    }
                    yield return new WaitForSeconds(2f);
                    if (randomCrowdPerson3 != null)
                    {
                        randomCrowdPerson3.SayDialogue(false, "VampireCrowdWin3");
                    }
                    yield return new WaitForSeconds(shortDelay);
                    break;
                case "Werewolf":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(shortDelay);
                    // Same group laugh as the Comedian case, followed by one more winner line.
                    for (int j = 0; j < crowdAgentsListening.Count; j++)
                    {
                        crowdAgentsListening[j].SayDialogue(false, "Laugh_" + gc.Choose(1, 2, 3, 4));
                    }
                    gc.audioHandler.Play(winnerAgent, "AgentLaugh");
                    yield return new WaitForSeconds(3f);
                    winnerAgent.SayDialogue(false, "Win5");
                    yield return new WaitForSeconds(shortDelay);
                    break;
                case "Wrestler":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(shortDelay);
                    FindRandomCrowdPeople(3);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "WrestlerCrowdWin1");
                    }
                    if (randomCrowdPerson2 != null)
                    {
                        randomCrowdPerson2.SayDialogue(false, "WrestlerCrowdWin1");
                    }
                    if (randomCrowdPerson3 != null)
                    {
                        randomCrowdPerson3.SayDialogue(false, "WrestlerCrowdWin1");
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(shortDelay);
                    FindRandomCrowdPeople(3);
                    if (randomCrowdPerson1 != null)
                    {
                        randomCrowdPerson1.SayDialogue(false, "WrestlerCrowdWin2");
                    }
                    if (randomCrowdPerson2 != null)
                    {
                        randomCrowdPerson2.SayDialogue(false, "WrestlerCrowdWin2");
                    }
                    if (randomCrowdPerson3 != null)
                    {
                        randomCrowdPerson3.SayDialogue(false, "WrestlerCrowdWin2");
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(longDelay);
                    break;
                case "Zombie":
                    winnerAgent.SayDialogue(false, "Win1");
                    yield return new WaitForSeconds(shortDelay);
                    winnerAgent.SayDialogue(false, "Win2");
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win3");
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win4");
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win5");
                    yield return new WaitForSeconds(longDelay);
                    // Every listener except other zombies reacts with a "ZombieCrowdWin" line,
                    // suffix from gc.Choose over 1 to 3.
                    for (int j = 0; j < crowdAgentsListening.Count; j++)
                    {
                        if (crowdAgentsListening[j].agentName != "Zombie")
                        {
                            crowdAgentsListening[j].SayDialogue(false, "ZombieCrowdWin" + gc.Choose(1, 2, 3));
                        }
                    }
                    yield return new WaitForSeconds(longDelay);
                    winnerAgent.SayDialogue(false, "Win6");
                    yield return new WaitForSeconds(longDelay);
                    break;
                // A custom character has no scripted speech; its closing narration is chosen
                // below.
                case "Custom":
                    break;
            }
            // Restores the names swapped before the switch, so Cop2 and UpperCruster keep their
            // identity for the rest of the game.
            if (changedCharacterBackData)
            {
                if (winnerAgent.agentName == "Cop")
                {
                    winnerAgent.agentName = "Cop2";
                }
                else if (winnerAgent.agentName == "Hobo")
                {
                    winnerAgent.agentName = "UpperCruster";
                }
            }
        }
        // The narration uses the large box; SetDialogueBox must run before ShowDialogueBox so the
        // GUI shows the right panel.
        SetDialogueBox("Large");
        gc.mainGUI.ShowDialogueBox();
        // The mayor-turnover outcome stored on the winner is turned back into text. When it is
        // non-empty it selects an "Ending" + outcome dialogue entry shown before the rest of the
        // narration.
        string turnoverStr = winnerAgent.oma.convertIntToMayorTurnover(winnerAgent.oma.mayorTurnover);
        if (turnoverStr != string.Empty && turnoverStr != null )
        {
            dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Ending" + turnoverStr, "Dialogue")));
            // Each ShowText runs as its own coroutine; this loop waits each frame until the box
            // reports finished before the next line starts.
            while (!gc.dialogueBox.finished)
            {
                yield return null;
            }
        }
        // One opening line is chosen: no crowd first, then timeout, then a custom character,
        // otherwise the standard first line. The "no crowd" case wins even if the timeout was also
        // reached.
        if (crowdAgents.Count == 0)
        {
            dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("EndingNoOneNearby1", "Dialogue")));
            while (!gc.dialogueBox.finished)
            {
                yield return null;
            }
        }
        else if (timeCheck2 >= maxTimeCheck)
        {
            dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("EndingNoOneNearby3", "Dialogue")));
            while (!gc.dialogueBox.finished)
            {
                yield return null;
            }
        }
        else if (winnerAgent.agentName == "Custom")
        {
            dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("EndingDialogCustom", "Dialogue")));
            while (!gc.dialogueBox.finished)
            {
                yield return null;
            }
        }
        else
        {
            dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("EndingDialog1", "Dialogue")));
            while (!gc.dialogueBox.finished)
            {
                yield return null;
            }
        }
        dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("EndingDialog2", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("EndingDialog3", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("EndingDialog4", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("EndingDialog5", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        // The closing music starts after the fifth narration line, so its transition runs under
        // the last two lines.
        if (gc.musicOn)
        {
            StartCoroutine(MusicEnd());
        }
        dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("EndingDialog6", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("EndingDialog7", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        // Without a crowd, or after the timeout, an extra line is shown and credits follow after 1
        // second with no dancing. Otherwise the box closes, the code waits for the music
        // transition, flags dancing and gives 4 seconds of dancing before credits.
        if (crowdAgents.Count == 0 || timeCheck2 >= maxTimeCheck)
        {
            dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("EndingNoOneNearby2", "Dialogue")));
            while (!gc.dialogueBox.finished)
            {
                yield return null;
            }
            gc.mainGUI.HideDialogueBox();
            yield return new WaitForSeconds(1f);
        }
        else
        {
            gc.mainGUI.HideDialogueBox();
            if (gc.musicOn)
            {
                // If MusicEnd is still in its transition, waits until it clears endingMusic; with
                // no music, or the transition already done, a 0.5-second pause stands in.
                if (endingMusic)
                {
                    while (endingMusic)
                    {
                        yield return null;
                    }
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }
            // This also lets MusicEnd start the credits track, so dancing and credits music begin
            // together.
            readyForDancing = true;
            yield return new WaitForSeconds(4f);
        }
        gc.mainGUI.ShowCreditsList();
        endingState = 2;
    }

    /// <summary>
    /// Multiplayer-only watchdog for the winner vanishing, such as the winner's player leaving.
    /// Each frame until credits are shown it checks the winner. If the winner is gone it stops both
    /// ending coroutines, hides the dialogue, points the camera back at the local player, ensures
    /// the closing music runs, flags dancing and shows the credits directly.
    /// </summary>
    private IEnumerator CheckForWinnerAgentNull()
    {
        if (!gc.multiplayerMode)
        {
            yield break;
        }
        while (endingState < 2)
        {
            // A destroyed Unity object compares equal to null, so this also catches a winner whose
            // GameObject was destroyed.
            if (winnerAgent == null)
            {
                if (endingCoroutine != null)
                {
                    StopCoroutine(endingCoroutine);
                }
                if (endingCoroutine2 != null)
                {
                    StopCoroutine(endingCoroutine2);
                }
                gc.mainGUI.HideDialogueBox();
                Podium thePodium = null;
                Vector3 podiumPos = Vector3.zero;
                for (int j = 0; j < gc.objectRealList.Count; j++)
                {
                    if (gc.objectRealList[j].objectName == "Podium")
                    {
                        thePodium = (Podium)gc.objectRealList[j];
                        break;
                    }
                }
                gc.cameraScript.playerAgent = gc.playerAgent;
                // The music is started only if the interrupted cinematic had not started it yet,
                // so MusicEnd never runs twice from here.
                if (!startedEndingMusic && gc.musicOn)
                {
                    StartCoroutine(MusicEnd());
                }
                if (gc.musicOn)
                {
                    if (endingMusic)
                    {
                        while (endingMusic){
                            yield return null;
                        }
                    }
                    else
                    {
                        yield return new WaitForSeconds(0.5f);
                    }
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }
                readyForDancing = true;
                gc.mainGUI.ShowCreditsList();
                yield break;
            }
            yield return null;
        }
    }

    private IEnumerator MusicDrumTiming()
    {
        do
        {
            yield return new WaitForSeconds(3.933f);
        }
        while (!startedEndingMusic);
    }

    /// <summary>
    /// Handles the switch from speech music to credits music. It turns off looping so the current
    /// track runs out, then plays the "SpeechEnding" sound and holds endingMusic true for 1.5 more
    /// seconds. After that it waits for readyForDancing before starting the "Credits" track. The
    /// ending waits on endingMusic, and this coroutine waits on readyForDancing, which ties the two
    /// together.
    /// </summary>
    private IEnumerator MusicEnd()
    {
        startedEndingMusic = true;
        endingMusic = true;
        gc.musicPlayer.loop = false;
        while (gc.musicPlayer.isPlaying)
        {
            yield return null;
        }
        gc.audioHandler.MusicStop();
        gc.audioHandler.PlayMust(winnerAgent, "SpeechEnding");
        gc.musicPlayer.loop = false;
        yield return new WaitForSeconds(1.5f);
        endingMusic = false;
        while (!readyForDancing)
        {
            yield return null;
        }
        gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Credits"];
        gc.audioHandler.MusicPlay();
    }

    /// <summary>
    /// Adds to crowdAgents every agent that is not the winner, dead, an object agent, a hologram, a
    /// prisoner or owned by the winner. It must have an active brain or be a local player, and be
    /// within myDist of the winner or be a local player. Local players therefore always join,
    /// whatever the distance. Agents already in the list are skipped, so calls with growing radii
    /// accumulate.
    /// </summary>
    public void FindCrowdAgents(float myDist, float westPos, float eastPos, float southPos, float northPos)
    {
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = gc.agentList[i];
            if (agent != winnerAgent && !agent.dead && !agent.objectAgent && !agent.hologram && agent.prisoner == 0 && !agent.slaveOwners.Contains(winnerAgent) && (agent.brain.active || agent.isPlayer != 0 && agent.localPlayer) && !crowdAgents.Contains(agent) && (Vector2.Distance(agent.tr.position, winnerAgent.tr.position) < myDist || agent.isPlayer != 0 && agent.localPlayer))
            {
                crowdAgents.Add(agent);
            }
        }
    }

    /// <summary>
    /// Fills up to numPeople (1 to 3) distinct reaction speakers from the listeners. It prefers
    /// listeners without the "CantSpeakEnglish" trait, but uses everyone when too few qualify. Each
    /// slot gets up to 50 random draws, and draws after the 25th come from the full listener list.
    /// </summary>
    public void FindRandomCrowdPeople(int numPeople)
    {
        randomCrowdPerson1 = null;
        randomCrowdPerson2 = null;
        randomCrowdPerson3 = null;
        // Clients rebuild the listener list from the synced endingCrowdAgent markers before
        // picking.
        if (!gc.serverPlayer)
        {
            crowdAgentsListening.Clear();
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                if (gc.agentList[i].oma.endingCrowdAgent == 2)
                {
                    crowdAgentsListening.Add(gc.agentList[i]);
                }
            }
        }
        List<Agent> myCrowdAgentsListening = new List<Agent>();
        for (int i = 0; i < crowdAgentsListening.Count; i++)
        {
            if (!crowdAgentsListening[i].statusEffects.hasTrait("CantSpeakEnglish"))
            {
                myCrowdAgentsListening.Add(crowdAgentsListening[i]);
            }
        }
        // Falls back to all listeners when the trait filter leaves fewer than requested. For
        // example, with 3 listeners of whom 2 cannot speak English and numPeople 2, the filtered
        // list has 1, so all 3 are used.
        if (myCrowdAgentsListening.Count < numPeople)
        {
            myCrowdAgentsListening.Clear();
            for (int i = 0; i < crowdAgentsListening.Count; i++)
            {
                myCrowdAgentsListening.Add(crowdAgentsListening[i]);
            }
        }
        int timeout = 0;
        do
        {
            if (timeout > 25)
            {
                randomCrowdPerson1 = crowdAgentsListening[UnityEngine.Random.Range(0, crowdAgentsListening.Count)];
            }
            else
            {
                randomCrowdPerson1 = myCrowdAgentsListening[UnityEngine.Random.Range(0, myCrowdAgentsListening.Count)];
            }
            timeout++;
        } while (randomCrowdPerson1 == null && timeout < 50);
        timeout = 0;
        if (numPeople > 1)
        {
            do
            {
                if (timeout > 25)
                {
                    randomCrowdPerson2 = crowdAgentsListening[UnityEngine.Random.Range(0, crowdAgentsListening.Count)];
                }
                else
                {
                    randomCrowdPerson2 = myCrowdAgentsListening[UnityEngine.Random.Range(0, myCrowdAgentsListening.Count)];
                }
                // A draw equal to an earlier pick is discarded and retried. If there are not
                // enough distinct listeners, the slot stays null after 50 tries and callers skip
                // it.
                if (randomCrowdPerson1 == randomCrowdPerson2)
                {
                    randomCrowdPerson2 = null;
                }
                timeout++;
            } while (randomCrowdPerson2 == null && timeout < 50);
        }
        timeout = 0;
        if (numPeople > 2)
        {
            do
            {
                if (timeout > 25)
                {
                    randomCrowdPerson3 = crowdAgentsListening[UnityEngine.Random.Range(0, crowdAgentsListening.Count)];
                }
                else
                {
                    randomCrowdPerson3 = myCrowdAgentsListening[UnityEngine.Random.Range(0, myCrowdAgentsListening.Count)];
                }
                if (randomCrowdPerson1 == randomCrowdPerson3 || randomCrowdPerson2 == randomCrowdPerson3)
                {
                    randomCrowdPerson3 = null;
                }
                timeout++;
            } while (randomCrowdPerson3 == null && timeout < 50);
        }
    }

    /// <summary>
    /// On the server it walks crowdAgents, and on clients every agent marked as crowd. Before
    /// readyForDancing it forces dancing off. Afterward it stops agents that are walking from
    /// dancing and starts idle ones dancing, so late arrivals join in once they stop. The do-while
    /// runs at least once and keeps going while the level counts as loaded.
    /// </summary>
    private IEnumerator SetDancingWhenPossible()
    {
        do
        {
            if (gc.serverPlayer)
            {
                for (int j = 0; j < crowdAgents.Count; j++)
                {
                    if (readyForDancing)
                    {
                        if (crowdAgents[j].walking && crowdAgents[j].dancing)
                        {
                            crowdAgents[j].dancing = false;
                        }
                        else if (!crowdAgents[j].walking && !crowdAgents[j].dancing)
                        {
                            crowdAgents[j].dancing = true;
                        }
                    }
                    else if (crowdAgents[j].dancing)
                    {
                        crowdAgents[j].dancing = false;
                    }
                }
            }
            else
            {
                for (int j = 0; j < gc.agentList.Count; j++)
                {
                    if (gc.agentList[j].oma.endingCrowdAgent > 0)
                    {
                        if (readyForDancing)
                        {
                            if (gc.agentList[j].walking && gc.agentList[j].dancing)
                            {
                                gc.agentList[j].dancing = false;
                            }
                            else if (!gc.agentList[j].walking && !gc.agentList[j].dancing)
                            {
                                gc.agentList[j].dancing = true;
                            }
                        }
                        else if (gc.agentList[j].dancing)
                        {
                            gc.agentList[j].dancing = false;
                        }
                    }
                }
            }
            yield return null;
        }
        while (gc.loadComplete);
    }

    /// <summary>
    /// Tracks one crowd agent's trip to its assigned spot. It keeps setting the "AttackFlee"
    /// traversable mode until walking begins, then waits for the walk to end. After a 0.5-second
    /// pause it re-issues the path if the agent stopped more than 1 unit away, and waits until it
    /// is within 1 unit and standing still. It turns the agent toward the winner over ten frames
    /// before marking it as listening.
    /// </summary>
    private IEnumerator WalkToPodium(Agent myWalkingAgent)
    {
        while (!myWalkingAgent.walking)
        {
            myWalkingAgent.SetTraversable("AttackFlee");
            yield return null;
        }
        while (myWalkingAgent.walking)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        // Covers agents whose first path ended short of the spot; the same destination fields as
        // the initial order are set again.
        if (Vector2.Distance(myWalkingAgent.tr.position, myWalkingAgent.podiumPos) > 1f)
        {
            myWalkingAgent.SetFinalDestPosition(myWalkingAgent.podiumPos);
            myWalkingAgent.SetFinalDestObject(null);
            myWalkingAgent.pathing = 1;
        }
        while (Vector2.Distance(myWalkingAgent.tr.position, myWalkingAgent.podiumPos) > 1f)
        {
            yield return null;
        }
        while (myWalkingAgent.walking)
        {
            yield return null;
        }
        // The rotation is repeated on ten consecutive frames.
        for (int i = 0; i < 10; i++)
        {
            myWalkingAgent.movement.RotateToObject(winnerAgent.gameObject);
            yield return null;
        }
        // Adding to the local list feeds the server's wait; the marker value 2 lets clients count
        // this agent as listening.
        crowdAgentsListening.Add(myWalkingAgent);
        myWalkingAgent.oma.endingCrowdAgent = 2;
    }

    /// <summary>
    /// Called when the credits end. It sets endingState to 3 and finishes the level for every
    /// player. A multiplayer server does this through one RPC to everyone, and a multiplayer client
    /// does nothing here. Local modes call FinishLevel per player: one for single-player, two for
    /// co-op, and three or four in four-player mode depending on sessionDataBig.threePlayer.
    /// </summary>
    public void CreditsFinished()
    {
        endingState = 3;
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                gc.playerAgent.objectMult.CallRpcFinishLevelAll();
            }
        }
        else if (!gc.coopMode && !gc.fourPlayerMode)
        {
            gc.exitPoint.FinishLevel(gc.playerAgent);
        }
        else if (gc.coopMode)
        {
            gc.exitPoint.FinishLevel(gc.playerAgent);
            gc.exitPoint.FinishLevel(gc.playerAgent2);
        }
        else if (gc.fourPlayerMode)
        {
            gc.exitPoint.FinishLevel(gc.playerAgent);
            gc.exitPoint.FinishLevel(gc.playerAgent2);
            gc.exitPoint.FinishLevel(gc.playerAgent3);
            if (!gc.sessionDataBig.threePlayer)
            {
                gc.exitPoint.FinishLevel(gc.playerAgent4);
            }
        }
    }

    /// <summary>
    /// Bad-ending counterpart of StartCinematics. The freeze, sound stop, save invalidation,
    /// character copy and EndingCinematicStart cleanup are the same, but it sets badEnding and runs
    /// EndingCinematic2 instead of the podium speech.
    /// </summary>
    public void StartCinematics2(Agent myWinnerAgent)
    {
        gc.playerAgent.stopTime = true;
        if (gc.coopMode || gc.fourPlayerMode)
        {
            gc.playerAgent2.stopTime = true;
            if (gc.fourPlayerMode)
            {
                gc.playerAgent3.stopTime = true;
                gc.playerAgent4.stopTime = true;
            }
        }
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            gc.audioHandler.StopSoundsOnDeath(gc.objectRealList[i]);
        }
        badEnding = true;
        if (!gc.consoleVersion)
        {
            gc.saveGame.Invalidate(gc.multiplayerMode);
        }
        if (gc.serverPlayer && gc.multiplayerMode)
        {
            for (int j = 0; j < gc.networkManagerExtra.currentCharacter.Count; j++)
            {
                gc.networkManagerExtra.currentCharacter[j] = gc.networkManagerExtra.nextCharacter[j];
            }
        }
        endingCoroutine = StartCoroutine(EndingCinematicStart(myWinnerAgent));
        endingCoroutine2 = StartCoroutine(EndingCinematic2(myWinnerAgent));
    }

    /// <summary>
    /// Bad ending: after loading, it applies exit unlocks, blacks out the screen with the second
    /// fader and tells multiplayer clients to start it. It stops all paths, shows the five
    /// "HatGone" narration lines, and unlocks "BadEnding" once the third line finishes. It starts
    /// the closing music after the fourth, waits for the music transition and shows the credits. No
    /// crowd is gathered and readyForDancing is not set here.
    /// </summary>
    public IEnumerator EndingCinematic2(Agent myWinnerAgent)
    {
        gc.cinematics.cameraFocus = myWinnerAgent.transform;
        if (!gc.loadComplete)
        {
            while (!gc.loadComplete)
            {
                yield return null;
            }
        }
        yield return null;
        gc.exitPoint.DoExitUnlocks();
        // The fader's image is set to opaque black and its canvas group to full alpha, hiding the
        // scene for the whole narration.
        gc.mainGUI.fader2.GetComponent<Image>().color = new Color32(0, 0, 0, 255);
        gc.mainGUI.fader2.GetComponent<CanvasGroup>().alpha = 1f;
        winnerAgent = myWinnerAgent;
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                winnerAgent.objectMult.CallRpcStartEndingCinematic2();
            }
        }
        yield return null;
        for (int j = 0; j < gc.agentList.Count; j++)
        {
            gc.agentList[j].movement.PathStop();
        }
        SetDialogueBox("Large");
		gc.mainGUI.ShowDialogueBox();
        dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("HatGoneEndingDialog1", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("HatGoneEndingDialog2", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("HatGoneEndingDialog3", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        gc.unlocks.DoUnlock("BadEnding", "Extra");
        dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("HatGoneEndingDialog4", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        if (gc.musicOn)
        {
            StartCoroutine(MusicEnd());
        }
        dialogueBoxCoroutine = StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("HatGoneEndingDialog5", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        gc.mainGUI.HideDialogueBox();
        if (gc.musicOn)
        {
            if (endingMusic)
            {
                while (endingMusic)
                {
                    yield return null;
                }
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
        }
        gc.mainGUI.ShowCreditsList();
        endingState = 2;
    }

    /// <summary>
    /// Records how the mayor's hat changed hands, for every player agent. A multiplayer client only
    /// forwards "BoughtHat" to the server and ignores other values. Elsewhere the stored outcome,
    /// read from the first player agent, can protect itself: "Dead" or "KnockedOut" do not replace
    /// StoleHat, WonElection, ThreatenedMayor, BoughtHat, Zombified, AskedForHat or PlayedEvidence.
    /// "Zombified" does not replace that same set minus Zombified.
    /// </summary>
    public void SetMayorTurnover(string myTurnover)
    {
        Debug.Log("TURNOVER: " + myTurnover);
        if (gc.multiplayerMode && !gc.serverPlayer)
        {
            if (myTurnover == "BoughtHat")
            {
                gc.playerAgent.objectMult.CallCmdSetMayorTurnover(myTurnover);
            }
        }
        else
        {
            string newTurnover = myTurnover;
            string currentTurnover = gc.playerAgentList[0].oma.convertIntToMayorTurnover(gc.playerAgentList[0].oma.mayorTurnover);
            // Example: with "StoleHat" stored, a later "Dead" keeps "StoleHat". With "Enslaved"
            // stored, "Dead" replaces it because Enslaved is not protected. Any other new value,
            // such as "BoughtHat", always overwrites.
            if (myTurnover == "Dead" || myTurnover == "KnockedOut")
            {
                if (currentTurnover == "StoleHat" || currentTurnover == "WonElection" || currentTurnover == "ThreatenedMayor" || currentTurnover == "BoughtHat" || currentTurnover == "Zombified" || currentTurnover == "AskedForHat" || currentTurnover == "PlayedEvidence")
                {
                    newTurnover = currentTurnover;
                }
            }
            else if (myTurnover == "Zombified")
            {
                if (currentTurnover == "StoleHat" || currentTurnover == "WonElection" || currentTurnover == "ThreatenedMayor" || currentTurnover == "BoughtHat" || currentTurnover == "AskedForHat" || currentTurnover == "PlayedEvidence")
                {
                    newTurnover = currentTurnover;
                }
            }
            // Every player agent gets the same outcome, converted back to its integer form, so all
            // players share one ending text.
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                gc.playerAgentList[i].oma.mayorTurnover = gc.playerAgentList[i].oma.convertMayorTurnoverToInt(newTurnover);
            }
        }
    }
}
