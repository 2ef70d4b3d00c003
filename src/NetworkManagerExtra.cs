/*
 * Runs multiplayer on top of the NATTraversal network manager: it hosts or joins matches through
 * Unity matchmaking, Steam lobbies or console functions, admits players into four fixed slots, and
 * tears slots and agents down when players leave. Several parallel lists, each four entries long,
 * share per-slot state: slot i holds player color i+1, and slot 0 is the host. The add and
 * disconnect paths update these lists together. RealAwake has to run first to claim the static
 * instance and size the lists. OnServerAddPlayer then routes each player through coroutines that
 * wait for the level before spawning, while drops go through a grace-period coroutine that either
 * accepts a reconnect or frees the slot through DisconnectReal. Many started coroutines are
 * recorded in myCoroutineList so StartNewLevel can stop them between levels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Networking.Types;
using NATTraversal;
using System;
using System.Collections.Generic;
using UnityEngine.Networking.Match;
using Steamworks;
using System.Net.NetworkInformation;
using System.Net.Sockets;

public class NetworkManagerExtra : NATTraversal.NetworkManager
{

    /// <summary>
    /// Static instance claimed by the first RealAwake. Any later manager destroys itself while this
    /// is set, and DestroyNetworkManager clears it so a new manager can take over.
    /// </summary>
    public static NetworkManagerExtra networkManagerExtra;

	GameController gc;

    /// <summary>
    /// Slot selector for the player being added. 0 sends OnServerAddPlayer3 down the host path, and
    /// after the host is added it becomes 3 so later adds take the client path. A known connection
    /// in slot i&gt;0 sets it to i+2; WaitUntilLoadComplete maps that back to slot i with
    /// myPlayerNum-2 and to color i+1 with myPlayerNum-1. Example: slot 1 gives 3, which gives slot
    /// index 1 and color 2.
    /// </summary>
    public int playerNum;
    /// <summary>
    /// Players spawned this level, capped at 4 in WaitUntilLoadComplete. It stays 0 until the host
    /// is added, which is what the wrong-time wait in OnServerAddPlayer3 watches. It also picks a
    /// new client's default character.
    /// </summary>
    public int currentNum;

    /// <summary>
    /// Coroutine handles kept index-aligned with myCoroutineNames so StartNewLevel can stop and log
    /// them; entries may be null when StartCoroutine returned nothing.
    /// </summary>
    public List<Coroutine> myCoroutineList = new List<Coroutine>();
    public List<string> myCoroutineNames = new List<string>();

    /// <summary>
    /// Per-slot list filled to four entries by RealAwake; index i belongs to color i+1. An empty
    /// slot holds null here, -1 in playerControllerIDList and timeSinceLastPing, and true in
    /// colorsAvailable, and DisconnectReal resets these together.
    /// </summary>
    public List<NetworkConnection> networkConnectionList = new List<NetworkConnection>();
    public List<short> playerControllerIDList = new List<short>();
    /// <summary>
    /// Agents spawned this level in join order, cleared by StartNewLevel; unlike agentListSolid it
    /// is not indexed by slot, so lookups search it by playerColor.
    /// </summary>
    public List<Agent> agentList = new List<Agent>();
    /// <summary>
    /// Agent per slot that survives StartNewLevel, so a host agent can be reused on the next level
    /// and a filled entry marks a client as rejoining.
    /// </summary>
    public List<Agent> agentListSolid = new List<Agent>();

    /// <summary>
    /// True while a slot's color is free; WaitUntilLoadComplete takes the first true entry for a
    /// new client.
    /// </summary>
    public List<bool> colorsAvailable = new List<bool>();
    public List<string> nextCharacter = new List<string>();
    public List<string> currentCharacter = new List<string>();
    public List<bool> nextCharacterSuperSpecial = new List<bool>();
    /// <summary>
    /// -1 after RealAwake or a slot reset, and 0 for every slot after StartNewLevel.
    /// </summary>
    public List<float> timeSinceLastPing = new List<float>();
    public List<bool> verifiedList = new List<bool>();
    /// <summary>
    /// Unique IDs of players inside DisconnectWait's grace period. An ID placed in
    /// dontDisconnectIDs during that wait makes DisconnectWait treat the player as reconnected
    /// instead of freeing the slot; both lists lose the ID when the wait ends.
    /// </summary>
    public List<string> disconnectingIDs = new List<string>();
    public List<string> dontDisconnectIDs = new List<string>();

    /// <summary>
    /// Paired by index: a dropped connection and the other connection from the same client,
    /// recorded by OnServerDisconnect when the dropped one held no slot yet. WaitUntilLoadComplete
    /// swaps the pair in and removes both entries.
    /// </summary>
    private List<NetworkConnection> replacedDisconnects = new List<NetworkConnection>();
    private List<NetworkConnection> replacementConnections = new List<NetworkConnection>();

    private List<MatchInfoSnapshot> matchList = new List<MatchInfoSnapshot>();

	protected Callback<LobbyCreated_t> Callback_lobbyCreated; 
	protected Callback<LobbyMatchList_t> Callback_lobbyList; 
	protected Callback<LobbyEnter_t> Callback_lobbyEnter; 
	protected Callback<LobbyDataUpdate_t> Callback_lobbyInfo; 
	
	private ulong current_lobbyID;

	/// <summary>
	/// Lobbies from the latest Steam lobby list, created only on the Steam path of RealAwake;
	/// OnGetLobbyInfo matches data updates against it.
	/// </summary>
	private List<CSteamID> lobbyIDS;

    public bool checkedFacilitator = false;
    public bool canAddPlayer = false;
    public bool isServerTest = false;
    public float timeInLevel = 0f;

	public bool clientVerified = false;

    public bool awoken = false;

    /// <summary>
    /// One-shot flags set by AddPlayersNewLevel. dontNeedVerification is consumed at the start of
    /// OnServerAddPlayer; addingPlayersNewLevel is consumed by the host path of OnServerAddPlayer3
    /// when the local player didn't start.
    /// </summary>
    private bool addingPlayersNewLevel = false;
    private bool dontNeedVerification = false;
    public bool waitingForClientsToExitLevel = false;

    public bool matchCreated = false;
    public MatchInfo currentCreatedMatchInfo;

    public bool usingNATTraversal = false;

    /// <summary>
    /// Match settings kept by the CreateMatch methods and published by CreatedLobby once a lobby
    /// exists.
    /// </summary>
    public string savedMatchName;
    public string savedHostPlayerName;
    public string savedMatchPassword;
    public int savedMatchSize;

    /// <summary>
    /// Lobby this player created or entered; set by the lobby callbacks and reset to Nil when
    /// leaving.
    /// </summary>
    public CSteamID myLobby;

    public override void OnServerConnect(NetworkConnection conn) {
	    base.OnServerConnect(conn);
	    Debug.Log("*** SERVER CONNECTED ***");
		NetworkServer.RegisterHandler(MsgType.OtherTestMessage, OnTestMessage);
	}

	/// <summary>
	/// After the base connect it marks the facilitator check done, registers the test handler on
	/// this connection and starts the connection watchdog, recording it for StartNewLevel.
	/// </summary>
	public override void OnClientConnect(NetworkConnection conn) {
	    base.OnClientConnect(conn);
	    Debug.Log("ONCLIENTCONNECT " + conn);
	    checkedFacilitator = true;
        conn.RegisterHandler(MsgType.OtherTestMessage, OnTestMessage);

        Coroutine myCoroutine = StartCoroutine(CheckIfClientConnected());
        myCoroutineList.Add(myCoroutine);
        myCoroutineNames.Add("CheckIfClientConnected1");
	}

    /// <summary>
    /// Must run before the rest of the class is used. It finds gc through a GameObject named
    /// GameController, tunes the connection config, decides whether Steam is used, claims the
    /// static instance, sizes the slot lists and registers lobby callbacks.
    /// </summary>
    public void RealAwake()
    {
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        // Queue size, drop threshold and packet size are set here, before any host or client is
        // started from this manager.
        connectionConfig.MaxSentMessageQueueSize = 256;
        connectionConfig.NetworkDropThreshold = 20;
        connectionConfig.PacketSize = 1400;
		currentCreatedMatchInfo = null;
		// Steam is on by default; free, demo, debug and console builds turn it off, and that
		// choice decides below whether Steam callbacks are created.
		gc.sessionDataBig.usingSteam = true;
		useUnityMatchmaking = true;
        if (gc.freeVersion || gc.demoMode || gc.debugMode || gc.consoleVersion) {
			gc.sessionDataBig.usingSteam = false;
            if (!gc.consoleVersion)
            {
                useUnityMatchmaking = true;
            }
        }

        if (gc.sessionDataBig.usingSteam) {
			if (SteamManager.Initialized) {
				Debug.Log("Steam Initialized");
			}
		}

        usingNATTraversal = true;
        if (!usingNATTraversal && !gc.consoleVersion)
        {
            if (matchMaker == null && !gc.debugMode) {
                matchMaker = gameObject.AddComponent<NetworkMatch>();
            }
        }

        bool destroyed = false;

        Debug.Log("NetworkManager: Awake (First)");

        if (!gc.debugMode) {
            GetComponent<NetworkManagerHUD>().showGUI = false;
        }

        // In single-player the manager removes itself when session data exists, in debug mode or
        // once a game has started. Destroy takes effect at the end of the frame, so the method
        // keeps running; the destroyed flag is what skips the lobby setup at the end.
        if (gc.multiplayerMode == false) {
            if (gc.sessionData.gotData || gc.debugMode || gc.sessionDataBig.startedGame) {
                Debug.Log("NetworkManager Destroy");
                destroyed = true;
                Destroy(gameObject);
            }
        }

        // The first manager fills each per-slot list with four empty entries and takes the static
        // instance; a different manager arriving while one exists destroys itself.
        if (networkManagerExtra == null) {
            Debug.Log("NetworkManagerExtra Awake (Second)");
            networkManagerExtra = this;

            gc.networkManagerExtra = this;

            colorsAvailable.Clear();
            agentListSolid.Clear();
            verifiedList.Clear();
            for (int i = 0; i < 4; i++) {
                colorsAvailable.Add(true);
                networkConnectionList.Add(null);
                agentListSolid.Add(null);
                verifiedList.Add(false);
                playerControllerIDList.Add(-1);
                timeSinceLastPing.Add(-1);
                nextCharacter.Add(string.Empty);
                currentCharacter.Add(string.Empty);
                nextCharacterSuperSpecial.Add(false);
            }
            nextCharacter[0] = string.Empty;
            currentCharacter[0] = string.Empty;
            nextCharacterSuperSpecial[0] = false;
        }
        else if (networkManagerExtra != this) {
            Debug.Log("NetworkManager Destroy");
            destroyed = true;
            Destroy(gameObject);
        }

        awoken = true;

        // Console builds hand multiplayer setup to console functions; on Steam the four lobby
        // callbacks are created here and unregistered again in DestroyNetworkManager.
        if (!destroyed) {
			if (gc.consoleVersion)
			{
				gc.consoleFunctions.InitializeMultiplayer();
			} else if (gc.sessionDataBig.usingSteam) {
				lobbyIDS = new List<CSteamID>();
				Callback_lobbyCreated = Callback<LobbyCreated_t>.Create(OnLobbyCreated);
				Callback_lobbyList = Callback<LobbyMatchList_t>.Create(OnGetLobbiesList);
				Callback_lobbyEnter = Callback<LobbyEnter_t>.Create(OnLobbyEntered);
				Callback_lobbyInfo = Callback<LobbyDataUpdate_t>.Create(OnGetLobbyInfo);
			}
        }
    }

    /// <summary>
    /// Per-frame watchdog for a client that is not the server; it loops until stopped. A drop from
    /// the connected state starts a timer that keeps running while disconnected and resets on
    /// reconnection, and past 10 seconds MyClientDisconnect returns the player to the menu. A
    /// client that never connected leaves the timer at 0 and is not timed out here.
    /// </summary>
    public IEnumerator CheckIfClientConnected() {
        bool previousConnected = false;
        float myTimer = 0f;
        while (true) {
            if (!gc.serverPlayer) {
                if (client != null) {
                    if (client.isConnected && !previousConnected) {
                        Debug.Log("(Check) Client Connected");
                        previousConnected = true;
                        myTimer = 0f;
                    }
                    else if (!client.isConnected) {
						// The timeout test comes first, so once 10 seconds have built up the
						// branch fires without adding more time.
						if (myTimer > 10f) {
							Debug.Log("(Check) Client Left");
							MyClientDisconnect();
						}
						else if (previousConnected) {
							Debug.LogError("(Check) Client Disconnected");
							previousConnected = false;
							myTimer += Time.deltaTime;
							// When deltaTime is 0 a small fixed step is added so the timer still
							// advances.
							if (Time.deltaTime == 0f) {
								myTimer += 0.01666f;
							}
						}
						else if (myTimer > 0f) {
							myTimer += Time.deltaTime;
							if (Time.deltaTime == 0f) {
								myTimer += 0.01666f;
							}
						}
                    }
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Resets per-level counters and stops every tracked coroutine before a new level. Slot
    /// assignments in networkConnectionList, agentListSolid and colorsAvailable are kept, so
    /// returning players reuse their slots.
    /// </summary>
    public void StartNewLevel()
    {
        Debug.Log("NetworkManager: StartNewLevel");
        gc = GameController.gameController;

        playerNum = 0;
        currentNum = 0;
        waitingForClientsToExitLevel = false;

        agentList.Clear();
        // Ping timers restart at 0 for every slot, including empty ones, rather than -1.
        for (int i = 0; i < timeSinceLastPing.Count; i++) {
            timeSinceLastPing[i] = 0f;
        }

        Debug.Log("Coroutines Running: " + myCoroutineList.Count + " - " + myCoroutineNames.Count);
        // Printing is wrapped because the name list is walked by its own count, and a handle list
        // shorter than it would throw.
        try {
            for (int i = 0; i < myCoroutineNames.Count; i++) {
                if (myCoroutineList[i] != null) {
                    Debug.Log("" + myCoroutineNames[i]);
                }
            }
        }
        catch {
            Debug.Log("Couldn't print all Coroutines");
        }

        // Each stop is wrapped on its own so one failing entry doesn't leave the rest running.
        for (int i = 0; i < myCoroutineList.Count; i++) {
            try {
                StopCoroutine(myCoroutineList[i]);
            }
            catch {

            }
        }
        myCoroutineList.Clear();
        myCoroutineNames.Clear();

        disconnectingIDs.Clear();

        dontDisconnectIDs.Clear();
    }

    /// <summary>
    /// Re-adds every slot's connection after a level change. The flags are set before each call
    /// because OnServerAddPlayer clears dontNeedVerification at once.
    /// </summary>
    public void AddPlayersNewLevel() {
        foreach (NetworkConnection conn in networkConnectionList) {
            addingPlayersNewLevel = true;
            dontNeedVerification = true;
            OnServerAddPlayer(conn, 0);
        }
    }

    /// <summary>
    /// The first player while the menu is starting a game goes through OnServerAddPlayer2, which
    /// waits for canAddPlayer; everyone else goes straight to OnServerAddPlayer3. verifyPlayer is
    /// false only for a call made right after AddPlayersNewLevel set dontNeedVerification.
    /// </summary>
    public override void OnServerAddPlayer(NetworkConnection conn, short playerControllerId) {
        Debug.Log("OnServerAddPlayer: " + conn + " - " + playerControllerId);

        bool verifyPlayer = true;
        if (dontNeedVerification) {
            verifyPlayer = false;
        }
        dontNeedVerification = false;

        gc = GameController.gameController;

        Coroutine myCoroutine = null;

        if (playerNum == 0 && gc.menuGUI.startingGame) {
            myCoroutine = StartCoroutine(OnServerAddPlayer2(conn, playerControllerId, verifyPlayer));
            if (myCoroutine != null) {
                myCoroutineList.Add(myCoroutine);
                myCoroutineNames.Add("OnServerAddPlayer2");
            }
        } else {
            myCoroutine = StartCoroutine(OnServerAddPlayer3(conn, playerControllerId, verifyPlayer));
            if (myCoroutine != null) {
                myCoroutineList.Add(myCoroutine);
                myCoroutineNames.Add("OnServerAddPlayer3");
            }
        }
    }

    /// <summary>
    /// Waits for canAddPlayer and clears it at once. Coroutines run one after another within a
    /// frame, so each time the flag is raised only one waiting add proceeds.
    /// </summary>
    IEnumerator OnServerAddPlayer2(NetworkConnection conn, short playerControllerId, bool verifyPlayer) {
        Debug.Log("OnServerAddPlayer2: " + conn + " - " + playerControllerId);
        while (!canAddPlayer) {
            yield return null;
        }
        canAddPlayer = false;
        OnServerAddPlayer2_2(conn, playerControllerId, verifyPlayer);
    }

    public void OnServerAddPlayer2_2(NetworkConnection conn, short playerControllerId, bool verifyPlayer) {
        Coroutine myCoroutine = StartCoroutine(OnServerAddPlayer3(conn, playerControllerId, verifyPlayer));
        myCoroutineList.Add(myCoroutine);
        myCoroutineNames.Add("OnServerAddPlayer3");
    }

    /// <summary>
    /// Resolves a connection's slot and then either builds the host agent (playerNum 0) or passes a
    /// client to WaitUntilLoadComplete. A connection already stored in slot i&gt;0 gives playerNum
    /// i+2 and foundPreviousConnection true, so the client keeps its color and queued character. An
    /// unknown connection leaves playerNum as it was, which is 3 after the host has been added.
    /// </summary>
    IEnumerator OnServerAddPlayer3(NetworkConnection conn, short playerControllerId, bool verifyPlayer) {
        Debug.Log("OnServerAddPlayer3: " + conn + " - " + playerControllerId);
		Debug.Log("ADDED PLAYER");

		Debug.Log(playerNum + " - " + playerControllerId + " - " + conn);
		Debug.Log("networkConnectionList: - " + networkConnectionList.Count);

		for (int i = 0; i < networkConnectionList.Count; i++)
		{
			Debug.Log("conn: " + networkConnectionList[i]);
		}

		bool foundPreviousConnection = false;
		// Example: a returning client in slot 2 yields playerNum 4, while a connection found in
		// slot 0 leaves playerNum at 0 and takes the host path.
		for (int i = 0; i < networkConnectionList.Count; i ++) {
			if (conn == networkConnectionList[i]) {
  				playerNum = i;
  				if (i != 0)
  				{
  					playerNum = i + 2;
  				}
  				Debug.Log("PLAYER NUM CHOSEN: " + playerNum);
  				foundPreviousConnection = true;
				break;
			}
		}

        gc.serverPlayer = true;
        isServerTest = true;

		// A connection with a hostId other than -1 that arrives while playerNum is 0 would
		// otherwise take the host path. It waits frame by frame, re-resolving its slot each time,
		// until currentNum shows that the host has been added.
		if (playerNum == 0 && conn.hostId != -1)
		{
            Debug.LogError("CLIENT JOINED AT THE WRONG TIME");
            while (currentNum == 0) {
                yield return null;
                Debug.LogError("FIXING CLIENT");
				foundPreviousConnection = false;
				for (int i = 0; i < networkConnectionList.Count; i ++) {
					if (conn == networkConnectionList[i]) {
		  				playerNum = i;
		  				if (i != 0)
		  				{
		  					playerNum = i + 2;
		  				}
		  				Debug.Log("PLAYER NUM CHOSEN: " + playerNum);
		  				foundPreviousConnection = true;
						break;
					}
				}
				yield return null;
            }
		}

        if (playerNum == 0) {
            GameObject newObject = null;
            bool activeFirst = false;
            // A host agent left in slot 0 from the previous level is reused: it is moved to the
            // fixed start position, reactivated, re-run through its recycle setup and rotated,
            // instead of instantiating playerPrefab.
            if (agentListSolid[0] != null)
            {
                newObject = agentListSolid[0].gameObject;
                Agent tempAgent = newObject.GetComponent<Agent>();

                activeFirst = true;
                tempAgent.tr.position = new Vector3(7, 1, 0);
                newObject.SetActive(true);
                tempAgent.RecycleAwake();
                tempAgent.RecycleStart();
                tempAgent.tr.eulerAngles = new Vector3(0, 0, 270);
            }
            else
            {
                newObject = (GameObject)Instantiate(playerPrefab, new Vector3(7, 1, 0), Quaternion.Euler(0, 0, 270));
            }

            gc.CreateMultPlayerAgent(newObject, 1);

			Agent agent1 = newObject.GetComponent<Agent>();
            // playerNum becomes 3 here, so later adds for unknown connections take the client
            // path.
            playerNum += 3;
            agent1.playerColor = 1;
            colorsAvailable[0] = false;
			Debug.Log("IsPlayer (Host): " + agent1 + " - " + agent1.isPlayer);

			agent1.agentName = nextCharacter[0];
			agent1.agentRealName = gc.nameDB.GetName(agent1.agentName, "Agent");

			agent1.canHaveSuperSpecialAbility = nextCharacterSuperSpecial[0];

            newObject.GetComponent<ObjectMultAgent>().hostPlayer = true;

            currentNum += 1;
            // Slot 0 and color 1 are the host's, and the host's slot is marked verified.
            networkConnectionList[0] = conn;
			playerControllerIDList[0] = playerControllerId;
            agentList.Add(agent1);
			agentListSolid[0] = agent1;
			verifiedList[0] = true;
            // A fresh object is registered with AddPlayerForConnection. A reused one skips that
            // and instead reruns its local-player start and the host RPC.
            if (!activeFirst) {
                NetworkServer.AddPlayerForConnection(conn, newObject, playerControllerId);
            } else {
                agent1.objectMultAgent.OnStartLocalPlayer();
                agent1.objectMultAgent.CallRpcDoOnStartHost();
            }
			// If a fresh agent's local player didn't start, a re-add from AddPlayersNewLevel just
			// ends here. Otherwise registration is retried once after a one-second wait, followed
			// by another second.
			if (!agent1.startedLocalPlayer && !activeFirst) {
                if (addingPlayersNewLevel) {
                    addingPlayersNewLevel = false;
                    yield break;
                }
				else {
                	Debug.LogError("DIDN'T START LOCALPLAYER PROPERLY 2");
                	yield return new WaitForSeconds(1);
                	NetworkServer.AddPlayerForConnection(conn, newObject, playerControllerId);
                	yield return new WaitForSeconds(1);
                }
			}
			// The host add also refreshes the lobby's level name and up to three mutators from
			// gc.challenges; unused mutator keys are written as empty strings.
			gc.findFloorName();
			if (gc.sessionDataBig.usingSteam || gc.consoleVersion) {
				SetLobbyData("levelName", gc.floorNameNum);
				if (gc.challenges.Count > 0) {
					SetLobbyData("mutator1", gc.challenges[0]);
				}
				else {
					SetLobbyData("mutator1", string.Empty);
				}
				if (gc.challenges.Count > 1) {
					SetLobbyData("mutator2", gc.challenges[1]);
				}
				else {
					SetLobbyData("mutator2", string.Empty);
				}
				if (gc.challenges.Count > 2) {
					SetLobbyData("mutator3", gc.challenges[2]);
				}
				else {
					SetLobbyData("mutator3", string.Empty);
				}
			}
        } else {
            // Client agents are spawned only in multiplayer mode; otherwise the coroutine ends
            // without a spawn.
            if (gc.multiplayerMode)
            {
                OnServerAddPlayer3_2(conn, playerControllerId, foundPreviousConnection, playerNum, verifyPlayer);
            }
        }
        yield return null;
    }

    /// <summary>
    /// Starts WaitUntilLoadComplete for a client and records it so StartNewLevel can stop it.
    /// </summary>
    public void OnServerAddPlayer3_2(NetworkConnection conn, short playerControllerId, bool foundPreviousConnection, int myPlayerNum, bool verifyPlayer) {
        Coroutine myCoroutine = StartCoroutine(WaitUntilLoadComplete(conn, playerControllerId, foundPreviousConnection, playerNum, verifyPlayer));
        myCoroutineList.Add(myCoroutine);
        myCoroutineNames.Add("WaitUntilLoadComplete");
    }

    /// <summary>
    /// Spawns a client's agent once the host side is ready: it waits for loadCompleteEarly and for
    /// gc.playerAgent to exist and finish both starts. It then picks a spawn point and color,
    /// spawns, links relationships, copies level settings onto the agent's network component and
    /// ties the agent to the connection.
    /// </summary>
    IEnumerator WaitUntilLoadComplete(NetworkConnection conn, short playerControllerId, bool foundPreviousConnection, int myPlayerNum, bool verifyPlayer) {
        Debug.Log("Network WaitUntilLoadComplete: " + conn + " - " + playerControllerId + " - " + foundPreviousConnection + " - " + myPlayerNum);

        while (!gc.loadCompleteEarly || gc.playerAgent == null) {
            yield return null;
        }

        while (!gc.playerAgent.didStartReal || !gc.playerAgent.startedLocalPlayer) {
            yield return null;
        }

		// With no static chunk, HomeBase uses fixed points chosen by myPlayerNum (3, 4, or 5 and
		// above), while other levels wait for gc.startingPoint and offset x by 0.8 per player.
		// Example: myPlayerNum 4 gives startingPoint.x + 1.6 and startingPoint.y + 1.28.
		Vector3 spawnPoint = new Vector3(7f, 1f, 0);
		if (gc.staticChunk == string.Empty) {
			if (gc.levelType == "HomeBase") {
				if (myPlayerNum == 3) {
					spawnPoint = new Vector3(52.52f, 51.52f, 0f);
				} else if (myPlayerNum == 4) {
					spawnPoint = new Vector3(51.52f, 52.52f, 0f);
				} else if (myPlayerNum >= 5) {
					spawnPoint = new Vector3(52.52f, 52.52f, 0);
				}
			} else {
				bool foundStartingPoint = false;
				while (!foundStartingPoint) {
					yield return null;
					if (gc.startingPoint != null) {
						spawnPoint = new Vector3(gc.startingPoint.tr.position.x + (0.8f * (myPlayerNum - 2)), gc.startingPoint.tr.position.y + 1.28f, 0);
						foundStartingPoint = true;
					}
				}
			}
		}

		// If this connection was dropped in favor of another connection from the same client, the
		// replacement is used and the pair is removed from both lists.
		for (int i = 0; i < replacedDisconnects.Count; i ++) {
			if (replacedDisconnects[i] == conn) {
				Debug.Log("Replace with Punchthrough in WaitUntilLoadComplete: " + conn + " - " + replacementConnections[i]);
				conn = replacementConnections[i];
				replacedDisconnects.Remove(replacedDisconnects[i]);
				replacementConnections.Remove(replacementConnections[i]);
				break;
			}
		}

        Debug.Log("Network WaitUntilLoadComplete2: " + conn + " - " + playerControllerId + " - " + foundPreviousConnection + " - " + myPlayerNum);

        if (conn != null) {
            string myCharacterName = string.Empty;
            bool myCharacterSuperSpecial = false;
            // A returning player keeps the character queued in nextCharacter for its slot (index
            // myPlayerNum-2). A new player, or one with nothing queued, gets a default picked by
            // currentNum before it is incremented, so the first client after the host sees
            // currentNum 1.
            if (foundPreviousConnection && !(nextCharacter[myPlayerNum - 2] == string.Empty || nextCharacter[myPlayerNum - 2] == null)) {
                myCharacterName = nextCharacter[myPlayerNum - 2];
                myCharacterSuperSpecial = nextCharacterSuperSpecial[myPlayerNum - 2];
            } else {
                myCharacterName = "Rhianna";
                if (currentNum == 2) {
                    myCharacterName = "Louis";
                } else if (currentNum == 3) {
                    myCharacterName = "Garoda";
                }
            }

			if (currentNum < 4) {
				currentNum ++;
			}

			// newPlayerNum is the player color. A returning player reuses myPlayerNum-1, and a new
			// one takes the first true entry in colorsAvailable and claims that slot. Example:
			// with slot 0 the host's and slot 1 taken, index 2 is free, so the color is 3.
			int newPlayerNum = 0;
			if (foundPreviousConnection) {
				newPlayerNum = myPlayerNum - 1;
			}
			else {
				bool foundSpot = false;
				for (int i = 0; i < colorsAvailable.Count; i ++) {
					if (colorsAvailable[i]) {
						newPlayerNum = i + 1;
						colorsAvailable[i] = false;
						networkConnectionList[i] = conn;
						Debug.Log("Player " + i + " = " + conn);
						playerControllerIDList[i] = playerControllerId;
						timeSinceLastPing[i] = -1;
						foundSpot = true;
						break;
					}
				}
				// When no entry is marked free, the first of colors 2 to 4 that no agent in
				// gc.playerAgentList uses is claimed instead. If all three are in use,
				// newPlayerNum stays 0.
				if (!foundSpot) {
					List<int> usedColors = new List<int>();
					for (int i = 0; i < gc.playerAgentList.Count; i ++) {
						usedColors.Add(gc.playerAgentList[i].playerColor);
					}
					int myColor = 0;
					if (!(usedColors.Contains(2))) {
						myColor = 2;
					}
					else if (!(usedColors.Contains(3))) {
						myColor = 3;
					}
					else if (!(usedColors.Contains(4))) {
						myColor = 4;
					}
					if (myColor != 0) {
						newPlayerNum = myColor;
	    				colorsAvailable[myColor - 1] = false;
	    				networkConnectionList[myColor - 1] = conn;
						Debug.Log("Player " + (myColor - 1) + " = " + conn);
	    				playerControllerIDList[myColor - 1] = playerControllerId;
						timeSinceLastPing[myColor - 1] = -1;
					}
				}
			}
			// Outside HomeBase the spawn point is recomputed from the final color, 0.8 per color
			// above 1, replacing the earlier estimate. Example: color 3 gives startingPoint.x +
			// 1.6.
			if (gc.levelType != "HomeBase") {
				bool foundStartingPoint = false;
				while (!foundStartingPoint) {
					yield return null;
					if (gc.startingPoint != null) {
						spawnPoint = new Vector3(gc.startingPoint.tr.position.x + (0.8f * (newPlayerNum - 1)), gc.startingPoint.tr.position.y + 1.28f, 0);
						foundStartingPoint = true;
					}
				}
			}

			// A filled agentListSolid entry for this color means an agent already existed in the
			// slot. In that case the new agent is not registered through AddPlayerForConnection
			// below.
			bool windowOpen = false;
			if (agentListSolid[newPlayerNum - 1] != null) {
				windowOpen = true;
			}

			Agent newAgent = gc.spawnerMain.SpawnAgent(spawnPoint, myCharacterName, newPlayerNum, myCharacterSuperSpecial);
			gc.AddMultPlayerDetails(newAgent.gameObject, newAgent.playerColor + 1);

			Debug.Log("IsPlayer (Client): " + newAgent + " - " + newAgent.isPlayer + " - " + newPlayerNum + " - " + newAgent.UID);

			agentList.Add(newAgent);
			agentListSolid[newPlayerNum - 1] = newAgent;

			// Relationships are set up in both directions between the new agent and every other
			// agent in gc.playerAgentList.
			Relationships newRel1 = newAgent.GetComponent<Relationships>();
			foreach (Agent agentTrav2 in gc.playerAgentList) {
			    if (newAgent != agentTrav2) {
			        newRel1.SetupRelationshipOriginal(agentTrav2);
			        agentTrav2.relationships.SetupRelationshipOriginal(newAgent);
			    }
			}

            ObjectMultExtra objectMultTemp1 = newAgent.GetComponent<ObjectMultExtra>();
            ObjectMultExtraVars objectMultVarsTemp1 = newAgent.GetComponent<ObjectMultExtraVars>();
            ObjectMultAgent objectMultVarsTemp2 = newAgent.GetComponent<ObjectMultAgent>();
			// The level's seeds, difficulty, level numbers, feeling, tracks, type, theme, version,
			// pvp, game code and continues are copied onto the new agent's network component.
			// notReadyToEnterLevel starts true, and WaitForClientsToExitLevel2 disconnects a
			// player still flagged at a level change.
			objectMultVarsTemp2.NetworkrandomSeedLetter = gc.loadLevel.randomSeedLetter;
			objectMultVarsTemp2.NetworkrandomSeedNum = gc.loadLevel.randomSeedNum;
			objectMultVarsTemp2.clientDifficulty = gc.loadLevel.clientDifficulty;
			objectMultVarsTemp2.curLevel = gc.sessionDataBig.curLevel;
			Debug.Log("CURLEVEL TO CLIENT_5: " + gc.sessionDataBig.curLevel);
			objectMultVarsTemp2.curLevelEndless = gc.sessionDataBig.curLevelEndless;
			objectMultVarsTemp2.levelFeeling = objectMultVarsTemp2.convertLevelFeelingToInt(gc.levelFeeling);
			objectMultVarsTemp2.hasTracks = gc.loadLevel.hasTracks;
			objectMultVarsTemp2.levelType = objectMultVarsTemp2.convertLevelTypeToInt(gc.levelType);
			objectMultVarsTemp2.NetworkserverVersion = gc.version;
			objectMultVarsTemp2.pvp = gc.sessionDataBig.pvp;
			objectMultVarsTemp2.notReadyToEnterLevel = true;
			objectMultVarsTemp2.levelTheme = gc.levelTheme;
			objectMultVarsTemp2.NetworkgameCode = gc.sessionData.gameCode;
			objectMultVarsTemp2.continues = gc.sessionData.continues;
			if (gc.challenges.Contains("QuickGame")) {
				objectMultVarsTemp2.quickGame = true;
			}
			// FindNumPlayers counts non-null entries in networkConnectionList.
			if (FindNumPlayers() > 4) {
				objectMultVarsTemp2.serverInitiallyFull = true;
			}

            // When the slot was already filled, the new agent is hidden, its tracked object, agent
            // and item lists are cleared, the host's lists are refreshed, and client start is sent
            // by RPC at the spawn point.
            if (!windowOpen) {
                NetworkServer.AddPlayerForConnection(conn, newAgent.gameObject, playerControllerId);
            }
            else {
				newAgent.SetInvisible(true);
				newAgent.statusEffects.Disappear(true);
				newAgent.objectMultAgent.currentObjects.Clear();
				newAgent.objectMultAgent.currentObjectIDs.Clear();
				newAgent.objectMultAgent.currentAgents.Clear();
				newAgent.objectMultAgent.currentAgentIDs.Clear();
				newAgent.objectMultAgent.currentItems.Clear();
				newAgent.objectMultAgent.currentItemIDs.Clear();
				gc.playerAgent.objectMultAgent.RefreshAll();
                newAgent.objectMult.CallRpcDoOnStartClient(spawnPoint);
            }
			Debug.Log("HOSTID: " + conn.hostId + " - " + NetworkServer.connections.Count + " - " + networkConnectionList.Count);

			// Server connections found in no slot are collected and only logged; both steps catch
			// their own exceptions so the add still finishes.
			List<NetworkConnection> connBadList = new List<NetworkConnection>();
			try {
				for (int i = 0; i < NetworkServer.connections.Count; i ++) {
					if(!(networkConnectionList.Contains(NetworkServer.connections[i]))) {
						connBadList.Add(NetworkServer.connections[i]);
					}
				}
			}
			catch {
				Debug.LogError("ClearConnection List Error:");
			}
			for (int i = 0; i < connBadList.Count; i ++) {
				try {
					Debug.LogError("ClearConnection Disconnect: " + connBadList[i].hostId);
				}
				catch {
					Debug.LogError("ClearConnection Disconnect Error: " + i);
				}
			}

			// For a verified add, the new agent is marked not to retrieve session data.
			if (verifyPlayer) {
				newAgent.dontRetrieveSessionData = true;
			}
			// The lobby's curPlayers is refreshed from the number of filled connection slots.
			if (gc.sessionDataBig.usingSteam || gc.consoleVersion) {
				SetLobbyData("curPlayers", "" + FindNumPlayers());
			}

			newAgent.objectMult.CheckTimeSinceLastPing();
        }
    }

    /// <summary>
    /// Sets the waiting flag and starts the wait. The coroutine is not stored in myCoroutineList,
    /// so StartNewLevel does not stop it.
    /// </summary>
    public void WaitForClientsToExitLevel() {
        Debug.Log("WaitForClientsToExitLevel");
        waitingForClientsToExitLevel = true;
		Coroutine myCoroutine = StartCoroutine(WaitForClientsToExitLevel2());
	}

	/// <summary>
	/// Polls every frame, always at least once, until all player agents report multExitedLevel or
	/// 10 seconds pass. Players still flagged notReadyToEnterLevel are then disconnected through
	/// their color's slot, with color 0 skipped, and the scene changes.
	/// </summary>
	IEnumerator WaitForClientsToExitLevel2() {
		bool everyoneExited = false;
		float myTimer = 0f;
		do {
			everyoneExited = true;
			for (int i = 0; i < gc.playerAgentList.Count; i++) {
				if (!gc.playerAgentList[i].multExitedLevel) {
					everyoneExited = false;
				}
			}
			myTimer += Time.deltaTime;
			yield return null;
		} while (!everyoneExited && myTimer < 10);
		Debug.Log("Clients All Exited Level");
        waitingForClientsToExitLevel = false;

        for (int i = 0; i < gc.playerAgentList.Count; i++) {
            if (gc.playerAgentList[i].oma.notReadyToEnterLevel) {
                Debug.Log("Last minute kick: " + gc.playerAgentList[i] + " - " + gc.playerAgentList[i].playerColor);
                if (gc.playerAgentList[i].playerColor != 0) {
                    networkConnectionList[gc.playerAgentList[i].playerColor - 1].Disconnect();
                }
            }
        }

		SceneChange();
	}

    /// <summary>
    /// Stops the session coroutines first. It then changes level in place when noSceneChanges and
    /// awakenedObjects are set and no scene change is forced, and otherwise loads MainGame through
    /// the server.
    /// </summary>
    public void SceneChange() {
        Debug.Log("ServerChangeScene");
        gc.sessionData.StopAllCoroutines();
		gc.sessionDataBig.StopAllCoroutines();
        if (gc.noSceneChanges && gc.awakenedObjects && !gc.mustDoSceneChange) {
            gc.levelTransition.ChangeLevel();
        } else {
            ServerChangeScene("MainGame");
        }
    }

    /// <summary>
    /// Resets the level timer before the base handling and marks this side as the server after it.
    /// </summary>
    public override void OnServerSceneChanged(string sceneName) {
        Debug.Log("SERVER SCENE CHANGED");

		timeInLevel = 0f;
        base.OnServerSceneChanged(sceneName);

        gc.serverPlayer = true;
    }

    public override void OnClientNotReady(NetworkConnection conn) {
        Debug.Log("CLIENT NOT READY");
        base.OnClientNotReady(conn);
    }

    /// <summary>
    /// Restarts the watchdog for the new scene. Internet games use the base behavior. Other types
    /// ready the connection and request player 0 when there is no local player or none with a live
    /// GameObject.
    /// </summary>
    public override void OnClientSceneChanged(NetworkConnection conn) {
        Debug.Log("CLIENT SCENE CHANGED");
        Coroutine myCoroutine = StartCoroutine(CheckIfClientConnected());
        myCoroutineList.Add(myCoroutine);
        myCoroutineNames.Add("CheckIfClientConnected2");

        if (gc.sessionDataBig.multGameType == "Internet") {
			Debug.Log("ClientSceneChanged Method 1");
            base.OnClientSceneChanged(conn);
        }
        else {
			Debug.Log("ClientSceneChanged Method 2");
            ClientScene.Ready(conn);
            bool addPlayerSetting = ClientScene.localPlayers.Count == 0;
            bool hasRealPlayer = false;
            foreach (var localPlayer in ClientScene.localPlayers) {
                if (localPlayer.gameObject != null) {
                    hasRealPlayer = true;
                    break;
                }
            }
            if (!hasRealPlayer) {
                addPlayerSetting = true;
            }
            if (addPlayerSetting) {
                ClientScene.AddPlayer(0);
            }
        }
		timeInLevel = 0f;
    }

	/// <summary>
	/// Every slot holding the old connection is pointed at the new one, so slot lookups keep
	/// matching after a punchthrough replacement.
	/// </summary>
	public override void OnConnectionReplacedServer(NetworkConnection oldConnection, NetworkConnection newConnection) {
	    base.OnConnectionReplacedServer(oldConnection, newConnection);
	    Debug.Log("OnConnectionReplacedServer - " + oldConnection + " - " + newConnection);

		for (int i = 0; i < networkConnectionList.Count; i ++) {
			if (networkConnectionList[i] == oldConnection) {
				networkConnectionList[i] = newConnection;
				Debug.LogError("Replace with Punchthrough: " + i + " = " + newConnection);
			}
		}
	}

    /// <summary>
    /// With NAT traversal, a drop is first checked for another connection from the same client. If
    /// one exists it takes over the dropped connection's slot, or is queued for
    /// WaitUntilLoadComplete when the dropped one held no slot, and no grace period starts.
    /// Otherwise the base disconnect runs and DisconnectWait decides what happens to the slot.
    /// </summary>
    public override void OnServerDisconnect(NetworkConnection conn) {
		Debug.Log("OnServerDisconnect: " + conn);

		bool tryBaseCommand = true;
        if (usingNATTraversal) {
		    NetworkConnection myOtherConnection = checkForAnotherConnectionFromTheSameClient(conn, ConnectionType.UDP4MAPPED);
            if (myOtherConnection != null) {
                tryBaseCommand = false;

				bool foundConnection = false;
				for (int i = 0; i < networkConnectionList.Count; i++) {
					if (networkConnectionList[i] == conn) {
						networkConnectionList[i] = myOtherConnection;
                        Debug.Log(i + " = " + myOtherConnection);
						Debug.Log("Replace with Punchthrough in Disconnect: " + i + " = " + myOtherConnection);
						foundConnection = true;
					}
				}
				if (!foundConnection) {
					Debug.Log("ReplacementConnections: " + conn + " -> " + myOtherConnection);
					replacedDisconnects.Add(conn);
					replacementConnections.Add(myOtherConnection);
				}
                Debug.Log("New Connection Found: " + myOtherConnection);
                base.OnServerDisconnect(conn);
            }
        }

        if (tryBaseCommand) {
			Debug.Log("Start Disconnect: " + conn + " - " + conn.ToString().Contains("channel count: 0"));
            base.OnServerDisconnect(conn);
            Coroutine disconnectWaitCoroutine = StartCoroutine(DisconnectWait(conn));
            myCoroutineList.Add(disconnectWaitCoroutine);
            myCoroutineNames.Add("DisconnectWait");
        }
        // The host's object lists are refreshed on both paths.
        gc.playerAgent.objectMultAgent.RefreshAll();
    }

    /// <summary>
    /// Grace period for a dropped client. It finds the agent whose color matches the connection's
    /// slot, notifies clients by RPC, waits for loadCompleteEarly, then waits up to 4 seconds of
    /// fixed steps. After 2 seconds it looks the agent up again and sends a second notice. The wait
    /// ends early if the ID shows up in dontDisconnectIDs or the agent is quitting. Afterwards a
    /// listed ID counts as a reconnect; otherwise the slot is freed.
    /// </summary>
    IEnumerator DisconnectWait(NetworkConnection conn) {
		Debug.Log("DisconnectWait");
        Agent disconnectingAgent = null;
        bool dontDisconnect = false;
		string myPlayerUniqueID = string.Empty;
        // Slot i pairs with color i+1, so the agent in agentList with that color is the one
        // leaving. Exceptions from stale agents are swallowed, leaving disconnectingAgent null.
        for (int i = 0; i < networkConnectionList.Count; i ++) {
			if (conn == networkConnectionList[i]) {
			    try {
				    foreach (Agent agentTrav1 in agentList) {
				        if (agentTrav1 == gc.playerAgent) {
				            dontDisconnect = true;
				        }
				        else {
				            if (agentTrav1.playerColor == i + 1 && agentTrav1 != gc.playerAgent) {
				                disconnectingAgent = agentTrav1;
				                gc.playerAgent.objectMult.CallRpcDisconnectNotify(disconnectingAgent.playerUniqueID);
								myPlayerUniqueID = disconnectingAgent.playerUniqueID;
								if (!(disconnectingIDs.Contains(myPlayerUniqueID))) {
									disconnectingIDs.Add(myPlayerUniqueID);
								}
				            }
				        }
				    }
				}
				catch {

				}
			}
		}

		Debug.Log("Disconnecting Agent: " + disconnectingAgent);
        float waitTime = 0f;
        bool didSecondCheck = false;

		while (!gc.loadCompleteEarly) {
			yield return null;
		}
		Debug.Log("Disconnecting Agent (LoadCompleteEarly): " + disconnectingAgent);

        // Each fixed step adds deltaTime; setting waitTime to 4 ends the loop after the current
        // step.
        while (waitTime < 4f)
        {
            yield return new WaitForFixedUpdate();
			if (dontDisconnectIDs.Contains(myPlayerUniqueID))
			{
				waitTime = 4f;
			}
            else if (waitTime > 2f && !didSecondCheck)
            {
                didSecondCheck = true;
                for (int i = 0; i < networkConnectionList.Count; i++)
                {
                    if (conn == networkConnectionList[i])
                    {
                        try
                        {
                            foreach (Agent agentTrav1 in agentList)
                            {
                                if (agentTrav1 == gc.playerAgent)
                                {
                                    dontDisconnect = true;
                                }
                                else
                                {
                                    if (agentTrav1.playerColor == i + 1 && agentTrav1 != gc.playerAgent)
                                    {
                                        disconnectingAgent = agentTrav1;
                                        gc.playerAgent.objectMult.CallRpcDisconnectNotify2(disconnectingAgent.playerUniqueID);
                                        myPlayerUniqueID = disconnectingAgent.playerUniqueID;
                                        if (!(disconnectingIDs.Contains(myPlayerUniqueID)))
                                        {
                                            disconnectingIDs.Add(myPlayerUniqueID);
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                Debug.Log("Disconnecting Agent (2): " + disconnectingAgent);
            }
            if (disconnectingAgent != null && disconnectingAgent.clientQuitting)
            {
                waitTime = 4f;
            }
            waitTime += Time.deltaTime;
        }

		Debug.Log("Disconnecting Agent (Wait Time Over): " + disconnectingAgent);

		bool doReconnectMethod1 = false;
		if (doReconnectMethod1) {
			gc.playerAgent.objectMult.CallRpcSuccessfulReconnect(myPlayerUniqueID, 1);
		}
		else if (dontDisconnectIDs.Contains(myPlayerUniqueID)) {
			Debug.Log("Reconnect: " + myPlayerUniqueID);
			if (disconnectingAgent != null) {
				gc.playerAgent.objectMult.CallRpcSuccessfulReconnect(myPlayerUniqueID, 2);
			}
			yield return null;
		}
        else
        {
            gc = GameController.gameController;
            bool foundSomething = false;
            // A connection still in a slot has that slot freed. If it is not found, the first slot
            // with a null connection but a taken color is freed instead.
            for (int i = 0; i < networkConnectionList.Count; i++)
            {
                if (conn == networkConnectionList[i])
                {
                    Debug.Log("About to DisconnectReal: " + conn + " - " + i);
                    foundSomething = true;
                    DisconnectReal(conn);
                    break;
                }
            }

            bool disconnectedSomething = false;
            if (!foundSomething) {
                Debug.Log("Connection was null");
                for (int i = 0; i < networkConnectionList.Count; i++) {
                    if (networkConnectionList[i] == null && !(colorsAvailable[i])) {
                        DisconnectReal(i);
                        disconnectedSomething = true;
                        break;
                    }
                }
            }

			Debug.Log("Disconnect: " + myPlayerUniqueID + " - " + foundSomething + " - " + disconnectedSomething);
        }

		// The ID leaves both lists whichever branch ran, and the lobby's player count is
		// refreshed.
		dontDisconnectIDs.Remove(myPlayerUniqueID);
		disconnectingIDs.Remove(myPlayerUniqueID);
		if (gc.sessionDataBig.usingSteam || gc.consoleVersion) {
			SetLobbyData("curPlayers", "" + FindNumPlayers());
		}
    }

    /// <summary>
    /// Frees the first slot holding this connection; if no slot holds it, nothing happens.
    /// </summary>
    public void DisconnectReal(NetworkConnection myNetworkConnection) {
        int i = 0;
        for (i = 0; i < networkConnectionList.Count; i++) {
            if (networkConnectionList[i] == myNetworkConnection) {
                DisconnectReal(i);
                break;
            }
        }
    }

    /// <summary>
    /// Frees slot i and its agent. If the slot's agent is the host's own, matched by reference,
    /// name, isPlayer 1 or localPlayer, the host is kept. Instead, each of colors 2 to 4 that no
    /// agent in gc.playerAgentList uses is cleared, and the method returns before ExceedCheckLate.
    /// Otherwise slot i is reset, the agent is removed and destroyed, and its color is marked free.
    /// </summary>
    public void DisconnectReal(int i) {
        try {
            Agent disconnectingAgent = agentListSolid[i];
            Debug.Log("DisconnectReal " + disconnectingAgent + " - " + i);
            if (disconnectingAgent == gc.playerAgent || disconnectingAgent.name == "Playerr" || disconnectingAgent.isPlayer == 1 || disconnectingAgent.localPlayer) {
                Debug.Log("Host Disconnect Attempt? " + disconnectingAgent + " - " + gc.playerAgent + " - " + disconnectingAgent.isPlayer + " - " + disconnectingAgent.localPlayer);
                List<int> usedColors = new List<int>();
                for (int j = 0; j < gc.playerAgentList.Count; j++) {
                    usedColors.Add(gc.playerAgentList[j].playerColor);
                }
                if (!(usedColors.Contains(2))) {
                    colorsAvailable[1] = true;
                    networkConnectionList[1] = null;
                    agentListSolid[1] = null;
                    verifiedList[1] = false;
                    Debug.Log("Player " + 1 + " = null");
                    playerControllerIDList[1] = -1;
                    timeSinceLastPing[1] = -1;
                    gc.playerAgent.objectMult.CallRpcClearPlayerData(2);
                }
                if (!(usedColors.Contains(3))) {
                    colorsAvailable[2] = true;
                    networkConnectionList[2] = null;
                    agentListSolid[2] = null;
                    verifiedList[2] = false;
                    Debug.Log("Player " + 2 + " = null");
                    playerControllerIDList[2] = -1;
                    timeSinceLastPing[2] = -1;
                    gc.playerAgent.objectMult.CallRpcClearPlayerData(3);
                }
                if (!(usedColors.Contains(4))) {
                    colorsAvailable[3] = true;
                    networkConnectionList[3] = null;
                    agentListSolid[3] = null;
                    verifiedList[3] = false;
                    Debug.Log("Player " + 3 + " = null");
                    playerControllerIDList[3] = -1;
                    timeSinceLastPing[3] = -1;
                    gc.playerAgent.objectMult.CallRpcClearPlayerData(4);
                }

                return;
            }
            else {
                Debug.Log("" + disconnectingAgent.playerUniqueID + " - " + disconnectingAgent.playerColor + " - " + "Disconnected");
                networkConnectionList[i] = null;
                agentListSolid[i] = null;
                verifiedList[i] = false;
                Debug.Log("Player " + i + " = null");
                playerControllerIDList[i] = -1;
                timeSinceLastPing[i] = -1;
                agentList.Remove(disconnectingAgent);
                // Clients are told by RPC to clear data for this color before the agent is
                // destroyed.
                gc.playerAgent.objectMult.CallRpcClearPlayerData(disconnectingAgent.playerColor);
                // The freed color comes from the agent's playerColor, which equals i+1 when the
                // slot lists are in step.
                colorsAvailable[disconnectingAgent.playerColor - 1] = true;
                Debug.Log("Destroy Agent: " + disconnectingAgent);
                Destroy(disconnectingAgent.gameObject);
            }
        }

        catch {
            try {
                networkConnectionList[i] = null;
                Debug.Log("Player " + i + " = null");
            }
            catch {
                Debug.LogError("networkConnectionList error: " + i);
            }
            try {
                agentListSolid[i] = null;
                Debug.Log("Player " + i + " = null");
            }
            catch {
                Debug.LogError("agentListSolid error: " + i);
            }
            try {
                verifiedList[i] = false;
                Debug.Log("verifiedList " + i + " = false");
            }
            catch {
                Debug.LogError("verifiedList error: " + i);
            }
            try {
                playerControllerIDList[i] = -1;
            }
            catch {
                Debug.LogError("playerControllerIDList error: " + i);
            }
            try {
                timeSinceLastPing[i] = -1;
            }
            catch {
                Debug.LogError("timeSinceLastPing error: " + i);
            }
            try {
                gc.playerAgent.objectMult.CallRpcClearPlayerData(i + 1);
            }
            catch {
                Debug.LogError("RpcClearPlayerData error: " + i);
            }
            try {
                colorsAvailable[i] = true;
            }
            catch {
                Debug.LogError("colorsAvailable error: " + i);
            }
            try {
                Debug.Log("Remove Null");
                // If the slot had no agent, null entries are purged from agentList; otherwise that
                // agent is destroyed.
                Agent agentTrav = agentListSolid[i];
                if (agentTrav == null) {
                    // Removes one null per pass and rescans until none remain, since removing
                    // during the scan would shift indexes.
                    while (agentList.Contains(null)) {
                        for (int j = 0; j < agentList.Count; j++) {
                            if (agentList[j] == null) {
                                agentList.Remove(agentList[j]);
                                Debug.Log("Remove " + j);
                                break;
                            }
                        }
                    }
                }
                else {
                    Debug.Log("Destroy Agent in DisconnectReal: " + agentTrav + " - " + agentTrav.playerColor);
                    Destroy(agentTrav.gameObject);
                }
            }
            catch {
                Debug.LogError("agentList error: " + i);
            }

            Debug.Log("" + (i + 1) + " - Disconnected on Catch");
        }
        // Reached after both the normal and the fallback reset, but not after the host branch.
        StartCoroutine(ExceedCheckLate());
    }

    /// <summary>
    /// Waits one frame so this frame's Destroy calls have taken effect. It then recomputes
    /// gc.unlocks.CharactersExceed() and sends an RPC only when the result differs from the
    /// session's stored value.
    /// </summary>
    IEnumerator ExceedCheckLate()
    {
        yield return null;
        bool tempCheck = gc.unlocks.CharactersExceed();
        if (tempCheck != gc.sessionData.charactersExceed)
        {
            gc.playerAgent.objectMult.CallRpcCharactersExceed(tempCheck);
        }
    }

    public override void OnClientDisconnect(NetworkConnection conn) {
        Debug.Log("---------------------------OnClientDisconnect");
        base.OnClientDisconnect(conn);
        MyClientDisconnect();
    }

    /// <summary>
    /// Debug builds only log. Elsewhere, unless already on the title screen, the player goes to the
    /// main menu: the reason is Disconnected for a verified client and WrongPassword for one that
    /// never became verified.
    /// </summary>
    public void MyClientDisconnect()
    {
        gc = GameController.gameController;
        if (gc.debugMode)
        {
            Debug.LogError("DISCONNECTED FROM SERVER");
        }
        else
        {

            Debug.Log("DISCONNECTED FROM SERVER");
            if (!gc.menuGUI.titleScreen)
            {
                if (clientVerified)
                {
                    gc.loadLevel.QuitToMainMenu("Disconnected");
                }
                else
                {
                    gc.loadLevel.QuitToMainMenu("WrongPassword");
                }
            }
        }
    }

    /// <summary>
    /// Counts slots by connection; this is the value published as curPlayers.
    /// </summary>
    public int FindNumPlayers() {
        int myCount = 0;
        for (int i = 0; i < networkConnectionList.Count; i++) {
            if (networkConnectionList[i] != null) {
                myCount += 1;
            }
        }
        return myCount;
    }

    /// <summary>
    /// Counts slots by taken color. It can differ from FindNumPlayers when a color is taken but its
    /// connection is null, which is the case DisconnectWait's fallback looks for.
    /// </summary>
    public int FindNumPlayersMethod2() {
        int myCount = 0;
        for (int i = 0; i < colorsAvailable.Count; i++) {
            if (!colorsAvailable[i]) {
                myCount += 1;
            }
        }
        return myCount;
    }

    /// <summary>
    /// Order matters: the match is destroyed, clients are set not ready while the server still
    /// runs, the host stops, a NetworkMatch component is restored, and the manager is destroyed as
    /// host.
    /// </summary>
    public void StopHostingExtra() {
        Debug.Log("StopHostingExtra");
        DestroyMatch();
        if (usingNATTraversal || gc.consoleVersion)
        {
            NetworkServer.SetAllClientsNotReady();
        }
		StopHost();
        if (usingNATTraversal || gc.consoleVersion)
        {
            if (matchMaker == null && !gc.debugMode) {
                matchMaker = gameObject.AddComponent<NetworkMatch>();
            }
        }

		DestroyNetworkManager(true);
    }

    /// <summary>
    /// Stops the client, restores a NetworkMatch component and leaves the console or Steam lobby
    /// with any failure swallowed. It then destroys the manager without the host-only lobby leave.
    /// </summary>
    public void StopClientingExtra() {
        Debug.Log("StopClientingExtra");
        StopClient();
        if (usingNATTraversal || gc.consoleVersion)
        {
            if (matchMaker == null && !gc.debugMode) {
                matchMaker = gameObject.AddComponent<NetworkMatch>();
            }
        }
        try {
			if (gc.consoleVersion)
			{
				gc.consoleFunctions.LeaveLobby();
			}
			else if (gc.sessionDataBig.usingSteam) {
				try {
					if (SteamManager.Initialized) {
						SteamMatchmaking.LeaveLobby(myLobby);
						myLobby = CSteamID.Nil;
					}
				}
				catch {
				}
			}
		}
		catch {
		}
		DestroyNetworkManager(false);
    }

	/// <summary>
	/// Leaves the lobby (the Steam leave runs only for a host) and unregisters the lobby callbacks.
	/// It then clears dontDestroyOnLoad and the static instance and destroys this object, so a
	/// later manager can become the instance.
	/// </summary>
	public void DestroyNetworkManager(bool managerIsHost) {
		Debug.Log("DestroyNetworkManager");
		if (gc.sessionDataBig.usingSteam || gc.consoleVersion) {
			if (gc.consoleVersion)
			{
				gc.consoleFunctions.LeaveLobby();
			}
			else if (managerIsHost) {
				try {
					if (SteamManager.Initialized) {
						SteamMatchmaking.LeaveLobby(myLobby);
						myLobby = CSteamID.Nil;
					}
				}
				catch {
				}
			}
			
			if (gc.consoleVersion)
			{
				gc.consoleFunctions.UnregisterLobby();
			}
			else
			{
				Callback_lobbyCreated.Unregister();
				Callback_lobbyList.Unregister();
				Callback_lobbyEnter.Unregister();
				Callback_lobbyInfo.Unregister();
			}
		}
		dontDestroyOnLoad = false;
		networkManagerExtra = null;
		Destroy(gameObject);
	}

    /// <summary>
    /// Host shutdown in order: host hook, then server, then client.
    /// </summary>
    public void StopHost() {
        Debug.Log("StopHost");
        OnStopHost();
        StopServer();
        StopClient();
    }

    /// <summary>
    /// Returns at once when no server is active; otherwise it runs the stop hook, marks the network
    /// inactive, shuts the server down and stops the matchmaker.
    /// </summary>
    public void StopServer() {
        Debug.Log("StopHost");
        if (!NetworkServer.active) {
            return;
        }
        Debug.Log("StopHost2");
        OnStopServer();

        if (LogFilter.logDebug) {
            Debug.Log("NetworkManager StopServer");
        }

        isNetworkActive = false;
        NetworkServer.Shutdown();
        StopMatchMaker();
    }

    /// <summary>
    /// Disconnects and shuts down the client if one exists, then stops the matchmaker and destroys
    /// all client-side objects.
    /// </summary>
    public void StopClient() {
        Debug.Log("StopClient");
        OnStopClient();

        if (LogFilter.logDebug) {
            Debug.Log("NetworkManager StopClient");
        }

        isNetworkActive = false;
        if (client != null) {
            client.Disconnect();
            client.Shutdown();
            client = null;
        }

        StopMatchMaker();
        ClientScene.DestroyAllClientObjects();
    }

	void OnTestMessage(NetworkMessage netMsg)
	{
		Debug.Log("Received test message");
	}

	public override void OnServerReady(NetworkConnection conn)
	{
		base.OnServerReady(conn);
	}

	/// <summary>
	/// A guid of 0 reports that the facilitator connection failed.
	/// </summary>
	public override void OnDoneConnectingToFacilitator(UInt64 guid) {
		if (guid == 0) {
			Debug.Log ("Failed to connect to Facilitator");
		} else {
			Debug.Log ("Facilitator connected");
		}
	}

	public void SetupNewNatHelper() {
	}

	/// <summary>
	/// Saves the settings for CreatedLobby and starts hosting with the given password.
	/// </summary>
	public void CreateMatch(string matchName, int matchSize, string matchPassword) {
		savedMatchName = matchName;
		savedMatchPassword = matchPassword;
		savedMatchSize = matchSize;
		StartHostAll(matchName, (uint) matchSize, true, matchPassword, 0, 0, 0);
	}

    /// <summary>
    /// The real password is only saved; hosting starts with an empty one, and CreatedLobby later
    /// publishes a marker rather than the password when one is set.
    /// </summary>
    public void CreateMatchSteam(string matchName, string hostPlayerName, int matchSize, string matchPassword) {
		savedMatchName = matchName;
		savedHostPlayerName = hostPlayerName;
		savedMatchPassword = matchPassword;
		savedMatchSize = matchSize;
		matchPassword = string.Empty;
		StartHostAll(matchName, (uint) matchSize, true, matchPassword, 0, 0, 0);
    }

	/// <summary>
	/// Saves the settings and hands hosting to console functions, passing the password through.
	/// </summary>
	public void CreateMatchConsole(string matchName, string hostPlayerName, int matchSize, string matchPassword) {
		savedMatchName = matchName;
		savedHostPlayerName = hostPlayerName;
		savedMatchPassword = matchPassword;
		savedMatchSize = matchSize;
		gc.consoleFunctions.StartHost(matchName, matchSize, matchPassword);
	}

	/// <summary>
	/// With NAT traversal the client starts through StartClientAll; otherwise a NetworkMatch
	/// component is ensured and the match is joined through it. Both paths report back through
	/// OnMatchJoined.
	/// </summary>
	public void JoinMatch(UnityEngine.Networking.Match.MatchInfoSnapshot match, string xID) {
		gc.xID = xID;
		if (usingNATTraversal) {
			
			Debug.Log("JoinMatch");
			
			SetupNewNatHelper();

			gc.mainTimeScale = gc.selectedTimeScale;
			gc.multiplayerMode = true;

			StartClientAll (match, OnMatchJoined, xID, 0, 0);
		} else {
			if (matchMaker == null && !gc.debugMode) {
				matchMaker = gameObject.AddComponent<NetworkMatch>();
			}
			matchMaker.JoinMatch(match.networkId, xID, string.Empty, string.Empty, 0, 0, OnMatchJoined);
		}
	}

	/// <summary>
	/// Rebuilds the host's address from lobby keys written by CreatedLobby: matchID, guid, publicIP
	/// and internalIP. A missing or malformed value makes the parsing throw. xID is kept in gc, and
	/// an empty string is passed on.
	/// </summary>
	public void JoinMatchSteam(CSteamID matchSteam, string xID) {
		Debug.Log("JoinMatchSteam");
		
		ulong tempNetID = ulong.Parse(SteamMatchmaking.GetLobbyData (matchSteam, "matchID"));
		NetworkID myNetworkID = (UnityEngine.Networking.Types.NetworkID) Convert.ToUInt64(tempNetID);
		Debug.Log ("MATCHID: " + myNetworkID);
		gc.SetDTest();

		ulong myGUID = (ulong) long.Parse(SteamMatchmaking.GetLobbyData(matchSteam, "guid"));
		string myPublicIP = SteamMatchmaking.GetLobbyData(matchSteam, "publicIP");
		string myInternalIP = SteamMatchmaking.GetLobbyData(matchSteam, "internalIP");

		gc.xID = xID;
		xID = string.Empty;
		StartClientAll(myPublicIP, myInternalIP, 0, myGUID, myNetworkID, externalIPv6, getLocalIPv6(), OnMatchJoined, xID, 0, 0);
	}

	/// <summary>
	/// Reads the same keys as the Steam join from console lobby data and passes the password to the
	/// console client start.
	/// </summary>
	public void JoinMatchConsole(int matchConsoleID, string myPassword) {
		Debug.Log("JoinMatchSteam");
		
		ulong tempNetID = ulong.Parse(gc.consoleFunctions.GetLobbyData(matchConsoleID, "matchID"));
		NetworkID myNetworkID = (UnityEngine.Networking.Types.NetworkID) Convert.ToUInt64(tempNetID);

		ulong myGUID = (ulong) long.Parse(gc.consoleFunctions.GetLobbyData(matchConsoleID, "guid"));
		string myPublicIP = gc.consoleFunctions.GetLobbyData(matchConsoleID, "publicIP");
		string myInternalIP = gc.consoleFunctions.GetLobbyData(matchConsoleID, "internalIP");

		gc.consoleFunctions.StartClient(myPublicIP, myInternalIP, myGUID, myNetworkID, externalIPv6, getLocalIPv6(), myPassword);
	}

    /// <summary>
    /// Results arrive later through callbacks: console through its own functions, Steam through
    /// OnGetLobbiesList after a distance filter, and Unity matchmaking through OnMatchList. A
    /// regionSetting other than Far, Worldwide or Close adds no Steam filter.
    /// </summary>
    public void ListMatches() {
		Debug.Log("ListMatches");
		if (gc.consoleVersion)
		{
			gc.consoleFunctions.RequestLobbyList(gc.sessionDataBig.regionSetting);
		} else if (gc.sessionDataBig.usingSteam) {
			if (SteamManager.Initialized) {
				if (gc.sessionDataBig.regionSetting == "Far") {
					SteamMatchmaking.AddRequestLobbyListDistanceFilter (ELobbyDistanceFilter.k_ELobbyDistanceFilterFar);
				} else if (gc.sessionDataBig.regionSetting == "Worldwide") {
					SteamMatchmaking.AddRequestLobbyListDistanceFilter (ELobbyDistanceFilter.k_ELobbyDistanceFilterWorldwide);
				} else if (gc.sessionDataBig.regionSetting == "Close") {
					SteamMatchmaking.AddRequestLobbyListDistanceFilter (ELobbyDistanceFilter.k_ELobbyDistanceFilterClose);
				}
				SteamAPICall_t hSteamAPICall = SteamMatchmaking.RequestLobbyList();
			} else {
				gc.menuGUI.gameBrowserMessage.text = gc.nameDB.GetName("NotLoggedIntoSteam", "Interface");
			}
		} else {
            if (GetComponent<NetworkMatch>() != null) {
                GetComponent<NetworkMatch>().ListMatches(0, 100, string.Empty, false, 0, 0, OnMatchList);
            }
            else {
                Coroutine myCoroutine = StartCoroutine(ListMatchesAfterTicks());
                myCoroutineList.Add(myCoroutine);
                myCoroutineNames.Add("ListMatchesAfterTicks");
            }
		}
    }

    /// <summary>
    /// Waits each frame until a NetworkMatch component exists, then lists up to 100 matches.
    /// </summary>
    IEnumerator ListMatchesAfterTicks() {
        Debug.Log("List Matches Late");
        while (GetComponent<NetworkMatch>() == null) {
            yield return null;
        }
        GetComponent<NetworkMatch>().ListMatches(0, 100, string.Empty, false, 0, 0, OnMatchList);
    }

    /// <summary>
    /// Does nothing unless a match was created; otherwise it asks matchmaking to destroy it and
    /// clears the local match state.
    /// </summary>
    public void DestroyMatch() {
        Debug.Log("DestroyMatch");
        if (currentCreatedMatchInfo != null) {
            Debug.Log("DestroyMatch2");
            GetComponent<NetworkMatch>().DestroyMatch(currentCreatedMatchInfo.networkId, 0, OnDestroyMatch);
            matchCreated = false;
            currentCreatedMatchInfo = null;
        }
    }

    /// <summary>
    /// On success without NAT traversal or console, the server listens on port 9000 and hosts
    /// directly. In every success case the match info is stored, a lobby is requested and the menu
    /// starts watching for the host.
    /// </summary>
    public override void OnMatchCreate(bool success, string extendedInfo, MatchInfo myMatchInfo) {
		Debug.Log("OnMatchCreate: " + extendedInfo);
        if (usingNATTraversal || gc.consoleVersion)
        {
            base.OnMatchCreate(success, extendedInfo, myMatchInfo);
        }
        if (success) {
            Debug.Log("Create match succeeded");
			matchCreated = true;
            if (!usingNATTraversal && !gc.consoleVersion)  {
                NetworkServer.Listen(myMatchInfo, 9000);
                Utility.SetAccessTokenForNetwork(myMatchInfo.networkId, myMatchInfo.accessToken);
            }
            currentCreatedMatchInfo = myMatchInfo;

			// Lobby creation starts only after the match succeeds, and currentCreatedMatchInfo is
			// set before it because CreatedLobby reads its networkId.
			if (gc.consoleVersion)
			{
				gc.consoleFunctions.CreateLobby(savedMatchSize);
			} else if (gc.sessionDataBig.usingSteam) {
				SteamAPICall_t hSteamAPICall = SteamMatchmaking.CreateLobby(ELobbyType.k_ELobbyTypePublic, savedMatchSize);
			}

			gc.menuGUI.checkForHostStartedCoroutine = gc.menuGUI.StartCoroutine(gc.menuGUI.CheckForHostStarted());
			myCoroutineList.Add(gc.menuGUI.checkForHostStartedCoroutine);
			myCoroutineNames.Add("CheckForHostStarted");

            if (!usingNATTraversal  && !gc.consoleVersion) {
                StartHost(myMatchInfo);
            }
    	}
        else {
            Debug.LogError("Create match failed: " + extendedInfo);
			gc.menuGUI.CreateMatchFailed(extendedInfo);
        }
    }

    /// <summary>
    /// Does nothing unless console or Steam is in use; on Steam it writes to myLobby, so data only
    /// reaches a lobby once myLobby is set.
    /// </summary>
    public void SetLobbyData(string myKey, string myVal) {
		if (gc.consoleVersion)
		{
			gc.consoleFunctions.SetLobbyData(myKey, myVal);
		}
		else if (gc.sessionDataBig.usingSteam) {
			SteamMatchmaking.SetLobbyData (myLobby, myKey, myVal);
		}
    }

	/// <summary>
	/// Stores the lobby ID and publishes lobby data even when the result is not OK.
	/// </summary>
	private void OnLobbyCreated(LobbyCreated_t result) {
		if (result.m_eResult == EResult.k_EResultOK) {
			Debug.Log("Lobby created -- SUCCESS!");
		} else {
			Debug.Log("Lobby created -- failure ...");
		}
		myLobby = (CSteamID) result.m_ulSteamIDLobby;
		
		CreatedLobby();
	}

	/// <summary>
	/// Publishes the match settings, player counts, level and mutators, plus the matchID, guid and
	/// address keys that JoinMatchSteam reads back.
	/// </summary>
	public void CreatedLobby() {
		Debug.Log ("OnLobbyCreated: " + externalIP);
		SetLobbyData("ping", gc.sessionDataBig.fakePing);
		
		SetLobbyData("port", "" + networkPort);
		SetLobbyData("name", savedMatchName);
		SetLobbyData("hostName", savedHostPlayerName);
		
		SetLobbyData("version", gc.version);
		SetLobbyData("curPlayers", "1");
		SetLobbyData("maxPlayers", savedMatchSize.ToString());
		
		// Console lobbies receive the password itself. Steam lobbies receive an x marker when a
		// password is set, and the stored value otherwise.
		if (gc.consoleVersion)
		{
			SetLobbyData("password", savedMatchPassword);
		} else if (savedMatchPassword != string.Empty && savedMatchPassword != null) {
			SetLobbyData("password", "x");	
		}
		else {
			SetLobbyData("password", savedMatchPassword);	
		}
		
		SetLobbyData("levelName", gc.floorNameNum);
		if (gc.challenges.Count > 0) {
			SetLobbyData("mutator1", gc.challenges[0]);
		}
		else {
			SetLobbyData("mutator1", string.Empty);
		}
		if (gc.challenges.Count > 1) {
			SetLobbyData("mutator2", gc.challenges[1]);
		}
		else {
			SetLobbyData("mutator2", string.Empty);
		}
		if (gc.challenges.Count > 2) {
			SetLobbyData("mutator3", gc.challenges[2]);
		}
		else {
			SetLobbyData("mutator3", string.Empty);
		}

		Debug.Log ("MATCHID: " + matchID);
		SetLobbyData ("matchID", currentCreatedMatchInfo.networkId.ToString());
		
		SetLobbyData("guid", "" + natHelper.guid);
		SetLobbyData("publicIP", externalIP);
		SetLobbyData("internalIP", hostInternalIP);
	}

	public void SetDRunningTest() {
		StartCoroutine(SetDRunningTest2());
	}

	private IEnumerator SetDRunningTest2() {
		do {} while (gc.didSetD);
		yield return null;
	}

    /// <summary>
    /// On success the match list is passed to the menu; on failure the menu is told the listing
    /// failed.
    /// </summary>
    public void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matches) {
        base.OnMatchList(success, extendedInfo, matches);
        if (success) {
            gc.menuGUI.ListMatches(matches);
        }
        else if (!success) {
            Debug.LogError("List match failed: " + extendedInfo);
            gc.menuGUI.ListMatchesFailed(extendedInfo);
        }
    }

	List<CSteamID> matchesSteam = new List<CSteamID>();
	
	/// <summary>
	/// Clears the previous results and requests data for each lobby found. Entries reach the
	/// browser one at a time as OnGetLobbyInfo receives their data.
	/// </summary>
	private void OnGetLobbiesList(LobbyMatchList_t result) {
		matchesSteam.Clear();
		lobbyIDS.Clear();
		Debug.Log ("Listing Matches (Steam)...");
		Debug.Log("Found " + result.m_nLobbiesMatching + " lobbies!");
		if (result.m_nLobbiesMatching == 0) {
			gc.menuGUI.gameBrowserMessage.text = gc.nameDB.GetName("NoGamesFound", "Interface");
		} else {
			gc.menuGUI.gameBrowserMessage.text = string.Empty;
			for(int i = 0; i < result.m_nLobbiesMatching; i++) {
				CSteamID lobby = SteamMatchmaking.GetLobbyByIndex (i);
				lobbyIDS.Add (lobby);
				SteamMatchmaking.RequestLobbyData(lobby);
			}
		}
	}
	
	/// <summary>
	/// Adds a lobby once, and only when its version key is non-empty. The index given to the menu
	/// is its position in matchesSteam.
	/// </summary>
	private void OnGetLobbyInfo(LobbyDataUpdate_t result) {
		for (int i = 0; i < lobbyIDS.Count; i ++) {
			if (lobbyIDS[i].m_SteamID == result.m_ulSteamIDLobby && !matchesSteam.Contains(lobbyIDS[i]) && SteamMatchmaking.GetLobbyData(lobbyIDS[i], "version") != string.Empty) {
				matchesSteam.Add(lobbyIDS[i]);
				gc.menuGUI.ListIndividualMatchSteam(lobbyIDS[i], matchesSteam.Count - 1);
			}
		}
	}

    /// <summary>
    /// A join success on a side that already created a match is ignored. Without NAT traversal or
    /// console, the access token is set, the menu starts watching the connection and the client is
    /// started.
    /// </summary>
    public void OnMatchJoined(bool success, string extendedInfo, MatchInfo myMatchInfo) {
        if (usingNATTraversal || gc.consoleVersion)
        {
            base.OnMatchJoined(success, extendedInfo, myMatchInfo);
        }
        if (success) {
            Debug.Log("Join match succeeded");
            if (matchCreated) {
                Debug.LogWarning("Match already set up, aborting...");
                return;
            }
            
            if (!usingNATTraversal && !gc.consoleVersion) {
                Utility.SetAccessTokenForNetwork(myMatchInfo.networkId, myMatchInfo.accessToken);
                NetworkClient myClient = new NetworkClient();
                myClient.RegisterHandler(MsgType.Connect, OnConnected);
				gc.menuGUI.checkForInternetConnectCoroutine = gc.menuGUI.StartCoroutine(gc.menuGUI.CheckForInternetConnect());
				myCoroutineList.Add(gc.menuGUI.checkForInternetConnectCoroutine);
				myCoroutineNames.Add("CheckForInternetConnect");
                StartClient(myMatchInfo);
            }
        }
        else {
            Debug.LogError("Join match failed " + extendedInfo);
            gc.menuGUI.JoinMatchFailed(extendedInfo);
        }
    }

	/// <summary>
	/// The entered lobby becomes myLobby even when the enter response is a failure.
	/// </summary>
	private void OnLobbyEntered(LobbyEnter_t result) {
		current_lobbyID = result.m_ulSteamIDLobby;
		myLobby = (CSteamID) result.m_ulSteamIDLobby;
		if (result.m_EChatRoomEnterResponse == (int) EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess) {
			Debug.Log ("Lobby joined!");
		} else {
			Debug.Log ("Failed to join lobby.");
		}
	}

    /// <summary>
    /// Base handling runs only with NAT traversal or on console; the result is only logged.
    /// </summary>
    public void OnDestroyMatch(bool success, string extendedInfo) {
        if (usingNATTraversal || gc.consoleVersion)
        {
            base.OnDestroyMatch(success, extendedInfo);
        }
        if (success) {
            Debug.Log("Destroy match succeeded");
        }
        else {
            Debug.LogError("Destroy match failed " + extendedInfo);
        }
    }

    public void OnConnected(NetworkMessage msg) {
        Debug.Log("Connected!");
    }

    public void DisconnectEveryone() {

    }

}
