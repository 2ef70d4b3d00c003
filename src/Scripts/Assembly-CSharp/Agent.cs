/*
 * Finishes setting up an Agent once it is placed in a level. It registers the agent in multiplayer
 * bookkeeping, builds relationships in both directions with every other agent, picks its
 * identifier sprite, and spawns either a health bar or an operating bar with a player indicator.
 * It also starts the repeating network reports. Almost every step of StartReal3 sits in its own
 * try/catch that only logs a numbered error, so a failing step does not stop the steps after it.
 * Work that needs other state to exist is pushed into coroutines that wait for it: loadComplete,
 * loadCompleteEarly, dummyAgent, playerAgent, or a player ID arriving from the network.
 * RecycleStart reruns Start and resets each sub-component of a reused agent.
 */
using Pathfinding;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Agent : PlayfieldObject
{
    /// <summary>
    /// Runs the rest of agent initialization in a fixed order: network identity, relationships,
    /// identifiers, stats, UI bars, network reporting, brain, then visual state.
    /// currentlySettingUpStats is true for the whole body, and didStartReal only turns true once
    /// the end is reached.
    /// </summary>
    public void StartReal3()
    {
        // The sprite container may arrive inactive, so it is switched on before anything below
        // touches the sprites.
        if (agentSpriteContainer != null && !agentSpriteContainer.gameObject.activeSelf)
        {
            agentSpriteContainer.gameObject.SetActive(true);
        }
        // Both positions start at the spawn point; originalLocation is written only here in this
        // code.
        originalLocation = tr.position;
        curPosition = tr.position;
        currentlySettingUpStats = true;
        if (gc.multiplayerMode)
        {
            // Cached so later code and log lines can refer to this agent by its network id.
            objectNetID = GetComponent<NetworkIdentity>().netId;
            if (oma.hostPlayer)
            {
                gc.hostPlayer = this;
            }
            // The multiplayerMode test repeats the enclosing one; in effect the local player on
            // the server starts the wait for all players to finish or die.
            if (gc.serverPlayer && gc.multiplayerMode && localPlayer)
            {
                try
                {
                    objectMult.StartCoroutine(objectMult.WaitForEveryoneToFinishLevel());
                    objectMult.WaitForEveryoneToDie();
                }
                catch
                {
                    Debug.LogError("Agent Initialization Error 1");
                }
            }
            if (!gc.serverPlayer)
            {
                // A nonzero playerColor marks a networked player; the Contains check keeps
                // repeated starts from adding the same agent twice.
                if (playerColor != 0 && !gc.playerAgentList.Contains(this))
                {
                    gc.playerAgentList.Add(this);
                }
                // On a client, a remote player's isPlayer comes from its color: playerColor 1
                // gives isPlayer 3, and playerColor 4 gives 6. The GameObject is then renamed to
                // the player's unique ID.
                if (playerUniqueID.Contains("Playerr") && isPlayer == 0)
                {
                    isPlayer = playerColor + 2;
                    base.name = playerUniqueID;
                }
                // The placeholder "DummyAgent" gets no relationship lists.
                if (base.name != "DummyAgent")
                {
                    try
                    {
                        // The two list setups are guarded separately, so SetupRelationshipList2
                        // still runs if the first one throws.
                        relationships.SetupRelationshipList();
                    }
                    catch
                    {
                        Debug.LogError("Agent Initialization Error 2a " + this);
                    }
                    try
                    {
                        relationships.SetupRelationshipList2();
                    }
                    catch
                    {
                        Debug.LogError("Agent Initialization Error 2b " + this);
                    }
                    try
                    {
                        // For each other agent, relationships are set up in both directions, this
                        // toward it and it toward this, each in its own try. A failed pair logs
                        // both agents and the loop moves on; the outer catch only handles a
                        // failure in the loop itself.
                        for (int i = 0; i < gc.agentList.Count; i++)
                        {
                            Agent agent = gc.agentList[i];
                            if (this != agent)
                            {
                                try
                                {
                                    relationships.SetupRelationshipOriginal(agent);
                                }
                                catch
                                {
                                    Debug.LogError("Agent Initialization Error 2d " + this + " - " + agent);
                                }
                                try
                                {
                                    agent.relationships.SetupRelationshipOriginal(this);
                                }
                                catch
                                {
                                    Debug.LogError("Agent Initialization Error 2e " + this + " - " + agent);
                                }
                            }
                        }
                    }
                    catch
                    {
                        Debug.LogError("Agent Initialization Error 2c " + this);
                    }
                }
                // Agents not yet allowed into the level are made invisible and put into the
                // disappeared state until they enter.
                if (oma.notReadyToEnterLevel)
                {
                    try
                    {
                        SetInvisible(true);
                        statusEffects.Disappear(true);
                    }
                    catch
                    {
                        Debug.LogError("Agent Initialization Error 3");
                    }
                }
                // A dead body lets bullets through, except one that is teleporting or fell into a
                // hole.
                if (dead && !teleporting && !FellInHole())
                {
                    bulletsCanPass = true;
                }
                if (oma.hidden)
                {
                    // Hidden agents also lose their shadow, which would otherwise give away where
                    // they are.
                    agentHitboxScript.shadow.GetComponent<MeshRenderer>().enabled = false;
                }
                // Only non-player agents (playerColor 0) play the spawn particle and sound on
                // clients.
                if (oma.effectsOnSpawn && playerColor == 0)
                {
                    SpawnParticleEffect("Spawn", tr.position);
                    gc.audioHandler.Play(this, "Spawn");
                }
                // The oma flags are passed as they are now, so the fail-safe coroutine works with
                // the values seen at start.
                StartCoroutine(SpawnSyncvarsFailSafe(oma.hostPlayer, oma.notReadyToEnterLevel, oma.hidden, oma.effectsOnSpawn));
                if (dead)
                {
                    gun.HideGun();
                    melee.HideMelee();
                }
            }
            // Runs on server and clients alike, unlike the client-only block above.
            if (disappeared && dead)
            {
                try
                {
                    StartCoroutine(statusEffects.DisappearOnClient());
                }
                catch
                {
                    Debug.LogError("Agent Initialization Error 4");
                }
            }
        }
        // Non-player agents read the net id again and lose localPlayerAuthority if it was set.
        // Each change is logged together with the playerColor.
        if (gc.multiplayerMode && isPlayer == 0)
        {
            try
            {
                objectNetID = GetComponent<NetworkIdentity>().netId;
                if (GetComponent<NetworkIdentity>().localPlayerAuthority)
                {
                    GetComponent<NetworkIdentity>().localPlayerAuthority = false;
                    Debug.Log("Set LocalPlayerAuthority False: " + this + " - " + playerColor);
                }
            }
            catch
            {
                Debug.LogError("Agent Initialization Error 5");
            }
        }
        if (gc.multiplayerMode)
        {
            try
            {
                // && binds tighter than ||. On the server, only remote players lose their
                // collider. On a client, every agent that is not the local player loses it.
                if (gc.serverPlayer && !localPlayer && isPlayer != 0 || !gc.serverPlayer && !localPlayer)
                {
                    agentCollider.enabled = false;
                }
            }
            catch
            {
                Debug.LogError("Agent Initialization Error 6");
            }
        }
        // A default clone name or an empty name means the identity has not been applied yet. The
        // player number passed is the list size plus 2, so one registered player gives 3.
        if (gc.multiplayerMode && (base.name == "Agent(Clone)" || base.name == "AgentPlayer(Clone)" || base.name == string.Empty))
        {
            try
            {
                objectMultAgent.SetIdentity();
                gc.AddMultPlayerDetails(base.gameObject, gc.playerAgentList.Count + 2);
            }
            catch
            {
                Debug.LogError("Agent Initialization Error 7");
            }
        }
        // Dialogue loads once per session: the first agent with a nonzero agentID loads it and
        // sets the flag. If LoadDialogue throws, the flag stays false and the next agent tries
        // again.
        if (!gc.sessionDataBig.loadedDialogue && agentID != 0)
        {
            try
            {
                LoadDialogue();
                gc.sessionDataBig.loadedDialogue = true;
            }
            catch
            {
                Debug.LogError("Agent Initialization Error 8");
            }
        }
        try
        {
            description = gc.nameDB.GetName(agentName, "Description");
        }
        catch
        {
            Debug.LogError("Agent Initialization Error 9");
        }
        // Object agents skip the identifier sprite and the just-hit setup, since the tried fields
        // are only used for real agents.
        if (!objectAgent)
        {
            try
            {
                tk2dSprite component = playerIdentifier.GetComponent<tk2dSprite>();
                // In coop or four-player mode the sprite follows isPlayer, and isPlayer 5 reuses
                // the fourth sprite. In multiplayer the choice waits until the player ID arrives.
                // A single player shows sprite 1 only when the session option is on; everyone else
                // has the identifier hidden.
                if (isPlayer > 0)
                {
                    if (gc.coopMode || gc.fourPlayerMode)
                    {
                        if (isPlayer == 1)
                        {
                            component.SetSprite(component.GetSpriteIdByName("PlayerIdentifier1"));
                        }
                        else if (isPlayer == 2)
                        {
                            component.SetSprite(component.GetSpriteIdByName("PlayerIdentifier2"));
                        }
                        else if (isPlayer == 3)
                        {
                            component.SetSprite(component.GetSpriteIdByName("PlayerIdentifier3"));
                        }
                        else if (isPlayer == 4)
                        {
                            component.SetSprite(component.GetSpriteIdByName("PlayerIdentifier4"));
                        }
                        else if (isPlayer == 5)
                        {
                            component.SetSprite(component.GetSpriteIdByName("PlayerIdentifier4"));
                        }
                    }
                    else if (gc.multiplayerMode)
                    {
                        StartCoroutine(WaitToSetPlayerIdentifier());
                    }
                    else if (gc.sessionDataBig.showPlayerIdentifier)
                    {
                        component.SetSprite(component.GetSpriteIdByName("PlayerIdentifier1"));
                    }
                    else
                    {
                        component.gameObject.SetActive(false);
                    }
                }
                else
                {
                    component.gameObject.SetActive(false);
                }
            }
            catch
            {
                Debug.LogError("Agent Initialization Error 10");
            }
            try
            {
                // Waits for gc.dummyAgent to exist and then records it as the agent that last hit
                // this one.
                StartCoroutine(GetJustHitByAgentWhenPossible());
            }
            catch
            {
                Debug.LogError("Agent Initialization Error 11");
            }
        }
        // Only players take part in the big-quest status bookkeeping.
        if (isPlayer != 0)
        {
            StartCoroutine(SetBigQuestStatus());
        }
        // All AI targets and quest links start out empty before stats are set up.
        interest = null;
        patrolPointInterest = null;
        danger = null;
        curQuest = null;
        questGiverQuest = null;
        questEnderQuest = null;
        killForQuest = null;
        rescueForQuest = null;
        // These two kinds become kinematic, with hitboxes and the item collider disabled; only
        // ObjectAgent also loses its melee hitbox. Both let bullets and melee pass even when
        // objectAgent is set.
        if (agentName == "ObjectAgent" || agentName == "Hologram")
        {
            if (!objectAgent)
            {
                base.GetComponent<Rigidbody2D>().isKinematic = true;
                EnableHitboxes(false);
                agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = false;
                if (agentName == "ObjectAgent")
                {
                    melee.meleeHitbox.GetComponent<BoxCollider2D>().enabled = false;
                }
            }
            bulletsCanPass = true;
            meleeCanPass = true;
        }
        // setupStats guards against running stat setup a second time for an agent that already has
        // it.
        if (!setupStats && !objectAgent)
        {
            SetupAgentStats(string.Empty);
        }
        // NPCs and remote players get a health bar spawned from the prefab. A local player instead
        // gets an operating bar and a player indicator.
        if (isPlayer == 0 || !localPlayer)
        {
            GameObject gameObject = gc.spawnerMain.agentHealthBarPrefab.Spawn(tr.position);
            AgentHealthBar component2 = gameObject.GetComponent<AgentHealthBar>();
            component2.agent = this;
            component2.playfieldObject = this;
            component2.SetupStuff();
            agentHealthBar = component2;
        }
        else
        {
            GameObject gameObject2 = UnityEngine.Object.Instantiate(gc.spawnerMain.operatingBarPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f));
            OperatingBar component3 = gameObject2.GetComponent<OperatingBar>();
            // One shared screen uses the common operating bar nest. Split screen parents the bar
            // under that player's "Scaler/OperatingBarNest" and sets its layer. In coop without
            // four-player mode, isPlayer above 2 gets no parent here.
            if (!gc.coopMode && !gc.fourPlayerMode)
            {
                gameObject2.transform.SetParent(gc.operatingBarNest.transform);
            }
            else if (isPlayer == 1)
            {
                gameObject2.transform.SetParent(gc.worldSpaceGUIP1Tr.transform.Find("Scaler").transform.Find("OperatingBarNest"));
                gameObject2.layer = 1;
            }
            else if (isPlayer == 2)
            {
                gameObject2.transform.SetParent(gc.worldSpaceGUIP2Tr.transform.Find("Scaler").transform.Find("OperatingBarNest"));
                gameObject2.layer = 2;
            }
            else if (gc.fourPlayerMode)
            {
                if (isPlayer == 3)
                {
                    gameObject2.transform.SetParent(gc.worldSpaceGUIP3Tr.transform.Find("Scaler").transform.Find("OperatingBarNest"));
                    gameObject2.layer = 2;
                }
                else if (isPlayer == 4)
                {
                    gameObject2.transform.SetParent(gc.worldSpaceGUIP4Tr.transform.Find("Scaler").transform.Find("OperatingBarNest"));
                    gameObject2.layer = 2;
                }
            }
            component3.agent = this;
            component3.playfieldObject = this;
            operatingBar = component3;
            GameObject gameObject3 = UnityEngine.Object.Instantiate(gc.spawnerMain.playerIndicatorPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), gc.playerIndicatorNest.transform);
            PlayerIndicator component4 = gameObject3.GetComponent<PlayerIndicator>();
            component4.agent = this;
            component4.playfieldObject = this;
            playerIndicator = component4;
            // Networked players are styled by playerColor and labelled with playerUniqueID. Local
            // players are styled by isPlayer with a localized name. The pairs match in both paths:
            // 1 is cyan with minimap image 8, 2 green with 10, 3 magenta with 9, and 4 yellow with
            // 7.
            if (gc.multiplayerMode)
            {
                if (playerColor == 1)
                {
                    component4.transform.Find("Text").GetComponent<Text>().color = Color.cyan;
                    component4.transform.Find("Text").GetComponent<Text>().text = playerUniqueID;
                    component4.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[8];
                }
                else if (playerColor == 2)
                {
                    component4.transform.Find("Text").GetComponent<Text>().color = Color.green;
                    component4.transform.Find("Text").GetComponent<Text>().text = playerUniqueID;
                    component4.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[10];
                }
                else if (playerColor == 3)
                {
                    component4.transform.Find("Text").GetComponent<Text>().color = Color.magenta;
                    component4.transform.Find("Text").GetComponent<Text>().text = playerUniqueID;
                    component4.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[9];
                }
                else if (playerColor == 4)
                {
                    component4.transform.Find("Text").GetComponent<Text>().color = Color.yellow;
                    component4.transform.Find("Text").GetComponent<Text>().text = playerUniqueID;
                    component4.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[7];
                }
            }
            else if (isPlayer == 2)
            {
                component4.transform.Find("Text").GetComponent<Text>().color = Color.green;
                component4.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Player2", "Interface");
                component4.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[10];
            }
            else if (isPlayer == 3)
            {
                component4.transform.Find("Text").GetComponent<Text>().color = Color.magenta;
                component4.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Player3", "Interface");
                component4.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[9];
            }
            else if (isPlayer == 4)
            {
                component4.transform.Find("Text").GetComponent<Text>().color = Color.yellow;
                component4.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Player4", "Interface");
                component4.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[7];
            }
            else
            {
                component4.transform.Find("Text").GetComponent<Text>().color = Color.cyan;
                component4.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Player1", "Interface");
                component4.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[8];
            }
        }
        if (gc.multiplayerMode)
        {
            // The local player reports rotation every 0.1 s starting after 0.01 s, and a client
            // also reports walking. sentJoinedGame stays set on the agent, so the first start
            // announces "JoinedGame" and later levels announce "JoinedLevel".
            if (objectMultAgent.isLocalPlayer)
            {
                objectMult.InvokeRepeating("ProvideRotationToServer", 0.01f, 0.1f);
                if (!gc.serverPlayer)
                {
                    objectMult.InvokeRepeating("ProvideWalkingToServer", 0.01f, 0.1f);
                }
                Debug.Log("UNIQUEID: " + playerUniqueID + " - " + playerUniqueIDLocal + " - " + playerColor);
                if (!sentJoinedGame)
                {
                    objectMult.SendChatAnnouncement("JoinedGame", playerUniqueIDLocal, string.Empty);
                    sentJoinedGame = true;
                }
                else
                {
                    objectMult.SendChatAnnouncement("JoinedLevel", playerUniqueIDLocal, string.Empty);
                }
            }
            else if (gc.serverPlayer)
            {
                objectMult.InvokeRepeating("ProvideRotationToServer", 0.01f, 0.1f);
            }
        }
        gc.spawnerMain.SetLighting(this);
        // The brain starts for remote players on the server and for every agent on a client.
        // startedBrain is checked again after SetBrainActive so StartBrain is only started once,
        // with the level's AI speed offset.
        if (gc.multiplayerMode && !brainUpdate.startedBrain && ((gc.serverPlayer && !localPlayer && isPlayer != 0) || !gc.serverPlayer))
        {
            SetBrainActive(true);
            if (!brainUpdate.startedBrain)
            {
                StartCoroutine(brainUpdate.StartBrain(gc.loadLevel.totalAISpeedOffset));
            }
        }
        // Covers a plain networked NPC that is not a local player, dummy, backup, transforming or
        // possessing. Clients copy currentHealth into health before the bar refreshes. The object
        // is then renamed to the agent name plus its net id, for example "CopBot (12)".
        if (!transforming && !possessing && !wasPossessing && !localPlayer && agentHealthBar != null && playerColor == 0 && !isDummy && !base.name.Contains("Backup") && gc.multiplayerMode)
        {
            cantShowHealthBar = 1f;
            if (!gc.serverPlayer)
            {
                health = currentHealth;
            }
            agentHealthBar.ChangeHealth();
            base.name = agentName + " (" + objectNetID + ")";
        }
        // A knocked-out agent that is not arrested or disappeared gets dizzy stars; otherwise a
        // sleeping agent gets the sleep indicator.
        if (KnockedOut() && !arrested && !disappeared)
        {
            gc.spawnerMain.SpawnStateIndicator(this, "DizzyStars");
        }
        else if (sleeping)
        {
            gc.spawnerMain.SpawnStateIndicator(this, "Sleep");
        }
        // Only CopBot keeps its security beams; every other non-object agent has the beam
        // component and child object turned off.
        if (agentName == "CopBot")
        {
            agentSecurityBeams.enabled = true;
            tr.Find("AgentSecurityBeams").gameObject.SetActive(true);
            agentSecurityBeams.SetupParticleStuff();
        }
        else if (!objectAgent)
        {
            agentSecurityBeams.enabled = false;
            tr.Find("AgentSecurityBeams").gameObject.SetActive(false);
        }
        if (!objectAgent)
        {
            // Marks the sprite colors for recalculation now that setup has changed the agent's
            // state.
            objectSprite.agentColorDirty = true;
        }
        if (!gc.serverPlayer)
        {
            StartCoroutine(DoVisualStuffWhenLoaded());
        }
        // Clients hide the interaction helper of non-player agents.
        if (!gc.serverPlayer && playerColor == 0 && !objectAgent)
        {
            interactionHelper.gameObject.SetActive(false);
        }
        currentlySettingUpStats = false;
        didStartReal = true;
        if (gc.multiplayerMode && playerColor != 0)
        {
            Debug.Log(string.Concat(new object[]
            {
                "DIDSTARTREAL: ",
                this,
                " - ",
                playerUniqueID,
                " - ",
                playerUniqueIDLocal,
                " - ",
                playerColor,
                " - ",
                isPlayer," - ", UID
            }));
        }
    }

    public void RecycleStart()
    {
        // Deferred to a coroutine so the reset happens a frame later instead of inside the caller.
        StartCoroutine(RecycleStart2());
    }

    /// <summary>
    /// Waits one frame, reruns Start, and then resets the brain, its update loop and pathfinding.
    /// For non-object agents it also resets sprite, combat, inventory and status effects. A second
    /// frame passes before the special inventory is refilled, so the refill comes after the
    /// inventory reset.
    /// </summary>
    private IEnumerator RecycleStart2()
    {
        yield return null;
        Start();
        brain.RecycleStart();
        brainUpdate.RecycleStart();
        pathfindingAI.RecycleStart();
        if (!objectAgent)
        {
            objectSprite.RecycleStart();
            combat.RecycleStart();
            inventory.RecycleStartAgent();
            statusEffects.RecycleStart();
            yield return null;
            if (hasSpecialInvDatabase)
            {
                // The database is pointed back at this agent before it fills the special
                // inventory.
                specialInvDatabase.agent = this;
                specialInvDatabase.FillSpecialInv();
            }
        }
    }

    /// <summary>
    /// Runs only after the level has fully loaded. It puts an agent standing on a water tile into
    /// the water state. A sleeping, sitting, dancing or dead agent gets HitBoxMode.Tr, and sleepers
    /// also get a sleep indicator. The hitbox is refreshed in every case.
    /// </summary>
    private IEnumerator DoVisualStuffWhenLoaded()
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }
        if (curTileData.water)
        {
            agentHitboxScript.EnterWater();
        }
        if (sleeping || oma.sittingDir != 0 || dancing || dead)
        {
            if (sleeping)
            {
                gc.spawnerMain.SpawnStateIndicator(this, "Sleep");
            }
            agentHitboxScript.wholeBodyMode = HitBoxMode.Tr;
        }
        agentHitboxScript.MustRefresh();
    }

    /// <summary>
    /// Waits until loading completes and only then disables the sprite animator.
    /// </summary>
    private IEnumerator TurnOffAnimatorLate()
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }
        agentSpriteAnimator.enabled = false;
    }

    private IEnumerator GetJustHitByAgentWhenPossible()
    {
        while (gc.dummyAgent == null)
        {
            yield return null;
        }
        SetJustHitByAgent(gc.dummyAgent);
    }

    /// <summary>
    /// Waits 0.1 s and does nothing else.
    /// </summary>
    private IEnumerator TestStatusEffect()
    {
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// The wait ends as soon as either a unique number or a non-empty unique ID is present. The
    /// agent is then registered as a player, given isPlayer = playerColor + 2, renamed and given
    /// its identifier.
    /// </summary>
    private IEnumerator WaitToGetNewClientInfo()
    {
        while (playerUniqueNum == 0 && (playerUniqueID == string.Empty || playerUniqueID == null))
        {
            yield return null;
        }
        if (!gc.playerAgentList.Contains(this))
        {
            gc.playerAgentList.Add(this);
        }
        isPlayer = playerColor + 2;
        name = playerUniqueID;
        SetPlayerIdentifier();
    }

    /// <summary>
    /// Uses the same wait condition as WaitToGetNewClientInfo but only sets the identifier.
    /// </summary>
    private IEnumerator WaitToSetPlayerIdentifier()
    {
        while (playerUniqueNum == 0 && (playerUniqueID == string.Empty || playerUniqueID == null))
        {
            yield return null;
        }
        SetPlayerIdentifier();
    }

    /// <summary>
    /// Shows the identifier sprite that matches playerColor 1 to 4; any other color leaves the
    /// sprite unchanged but still active. It also turns on both minimap markers, starts the trait
    /// request, and calls GetPing every second starting at once.
    /// </summary>
    public void SetPlayerIdentifier()
    {
        Debug.Log("SetPlayerIdentifier " + this + " - " + playerColor);
        tk2dSprite component = sprTr.Find("PlayerIdentifier").GetComponent<tk2dSprite>();
        component.gameObject.SetActive(value: true);
        switch (playerColor)
        {
            case 1:
                component.SetSprite(component.GetSpriteIdByName("PlayerIdentifier1"));
                break;
            case 2:
                component.SetSprite(component.GetSpriteIdByName("PlayerIdentifier2"));
                break;
            case 3:
                component.SetSprite(component.GetSpriteIdByName("PlayerIdentifier3"));
                break;
            case 4:
                component.SetSprite(component.GetSpriteIdByName("PlayerIdentifier4"));
                break;
        }
        gc.minimap.SetPlayerMarkerActive(this, playerColor);
        gc.minimapBig.SetPlayerMarkerActive(this, playerColor);
        StartCoroutine(WaitToRetrieveTraits());
        InvokeRepeating("GetPing", -0.1f, 1f);
    }

    /// <summary>
    /// Waits for early load, then sets per-player quest strings in slots indexed by isPlayer - 1,
    /// so isPlayer 1 uses slot 0. A theme starts on levels 1, 4, 7, 10 and 13, or on 1, 3, 5, 7 and
    /// 9 with the QuickGame challenge.
    /// </summary>
    private IEnumerator SetBigQuestStatus()
    {
        while (!gc.loadCompleteEarly)
        {
            yield return null;
        }
        bool quickGame = gc.challenges.Contains("QuickGame");
        // On a client, a non-starting level with no theme status, or one reached after quitting on
        // a different level, gives QuestWaitForNextArea. For example, a normal game on level 5
        // with an empty status. A quitOnLevel of 0 means no recorded quit, so the mismatch test is
        // skipped then.
        if ((!quickGame && !gc.serverPlayer && (gc.sessionData.bigQuestStatusTheme[isPlayer - 1] == string.Empty || gc.sessionData.bigQuestStatusTheme[isPlayer - 1] == null || (gc.sessionDataBig.curLevel != quitOnLevel && quitOnLevel != 0)) && gc.sessionDataBig.curLevel != 1 && gc.sessionDataBig.curLevel != 4 && gc.sessionDataBig.curLevel != 7 && gc.sessionDataBig.curLevel != 10 && gc.sessionDataBig.curLevel != 13) || (quickGame && !gc.serverPlayer && (gc.sessionData.bigQuestStatusTheme[isPlayer - 1] == string.Empty || gc.sessionData.bigQuestStatusTheme[isPlayer - 1] == null || (gc.sessionDataBig.curLevel != quitOnLevel && quitOnLevel != 0)) && gc.sessionDataBig.curLevel != 1 && gc.sessionDataBig.curLevel != 3 && gc.sessionDataBig.curLevel != 5 && gc.sessionDataBig.curLevel != 7 && gc.sessionDataBig.curLevel != 9))
        {
            gc.sessionData.bigQuestStatusTheme[isPlayer - 1] = "QuestWaitForNextArea";
        }
        else if ((!quickGame && gc.sessionData.bigQuestStatusTheme[isPlayer - 1] != "QuestCompleted" && (gc.sessionDataBig.curLevel == 1 || gc.sessionDataBig.curLevel == 4 || gc.sessionDataBig.curLevel == 7 || gc.sessionDataBig.curLevel == 10 || gc.sessionDataBig.curLevel == 13)) || (quickGame && gc.sessionData.bigQuestStatusTheme[isPlayer - 1] != "QuestCompleted" && (gc.sessionDataBig.curLevel == 1 || gc.sessionDataBig.curLevel == 3 || gc.sessionDataBig.curLevel == 5 || gc.sessionDataBig.curLevel == 7 || gc.sessionDataBig.curLevel == 9)))
        {
            gc.sessionData.bigQuestStatusTheme[isPlayer - 1] = "QuestInProgress";
            gc.sessionData.bigQuestCountTheme[isPlayer - 1] = 0;
        }
        Debug.Log("SetBigQuestStatus " + this + " - " + gc.serverPlayer + " - " + gc.sessionData.bigQuestStatusGame[isPlayer - 1] + " - " + gc.sessionDataBig.curLevel + " - " + quitOnLevel);
        // Game-wide status is checked on clients, and on the server only after arriving by
        // elevator. Joining past level 1 without a usable status sets StartFromBeginning for an
        // elevator arrival and WaitForNextGame otherwise. yield break then skips the level-1 reset
        // below.
        if (!gc.serverPlayer || gc.loadLevel.didComeFromElevator)
        {
            if (gc.sessionData.bigQuestStatusGame[isPlayer - 1] == string.Empty || gc.sessionData.bigQuestStatusGame[isPlayer - 1] == null || (gc.sessionDataBig.curLevel != quitOnLevel && quitOnLevel != 0))
            {
                if (gc.sessionDataBig.curLevel != 1)
                {
                    if (gc.loadLevel.didComeFromElevator)
                    {
                        gc.sessionData.bigQuestStatusGame[isPlayer - 1] = "QuestStartFromBeginning";
                    }
                    else
                    {
                        gc.sessionData.bigQuestStatusGame[isPlayer - 1] = "QuestWaitForNextGame";
                    }
                    yield break;
                }
            }
        }
        // On level 1 any game status other than QuestCompleted restarts as QuestInProgress with
        // the count at 0.
        if (gc.sessionData.bigQuestStatusGame[isPlayer - 1] != "QuestCompleted" && gc.sessionDataBig.curLevel == 1)
        {
            gc.sessionData.bigQuestStatusGame[isPlayer - 1] = "QuestInProgress";
            gc.sessionData.bigQuestCountGame[isPlayer - 1] = 0;
        }
    }

    /// <summary>
    /// The server reads the round-trip time of each non-null connection in turn, and each read
    /// overwrites clientPing, so the last one read is kept. A client asks its own network client
    /// for the round-trip time.
    /// </summary>
    public void GetPing()
    {
        if (gc.serverPlayer)
        {
            for (int i = 0; i < NetworkServer.connections.Count; i++)
            {
                NetworkConnection networkConnection = NetworkServer.connections[i];
                if (networkConnection != null)
                {
                    byte b;
                    clientPing = NetworkTransport.GetCurrentRtt(NetworkServer.serverHostId, networkConnection.connectionId, out b);
                }
            }
        }
        else
        {
            clientPing = gc.networkManagerExtra.client.GetRTT();
        }
    }

    /// <summary>
    /// Waits until gc.playerAgent exists, because the request is sent through that agent's
    /// objectMult. It is sent only on a client for agents that are not the local player, using this
    /// agent's net id.
    /// </summary>
    private IEnumerator WaitToRetrieveTraits()
    {
        while (gc.playerAgent == null)
        {
            yield return null;
        }
        if (!gc.serverPlayer && !localPlayer)
        {
            gc.playerAgent.objectMult.CallCmdRetrieveTraits(objectNetID);
        }
    }
}
