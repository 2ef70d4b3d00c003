/*
 * Runs one player's arcade join and continue panel in four-player mode, with a string gameState
 * that Update polls every frame. Awake caches child objects and localized messages, and RealStart
 * must come after it, since RealStart reads the agent from the parent MainGUI and places the panel
 * by player number. Players join through OpenCharacterSelect, SelectedCharacter,
 * SelectedCharacter2 and then StartGame. They leave through EndGame, which opens the continue
 * screen, or through RemovePlayer. These paths share gc.playerAgentList,
 * gc.sessionData.fourPlayerActive and the camera target, which CanGiveCamera picks, and
 * savedTraits carries traits from one run across a continue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance exists per player panel, and each works only on its own agent.
/// </summary>
public class ArcadeGUI : MonoBehaviour
{

	public GameController gc;
	public Transform tr;
	public Agent agent;
	public Canvas canvas;

	/// <summary>
	/// Holds "PressStart", "Continue", "CharacterSelect" or "InGame"; Update compares these strings
	/// exactly, so a new state also needs a branch there.
	/// </summary>
	public string gameState;

	/// <summary>
	/// Counts down real seconds on the continue screen and is shown floored in continueCountText.
	/// </summary>
	private float countdownTime;
	private string countdownTimeSeconds;

	/// <summary>
	/// Seconds of demo-mode play left before TimedOut; StartGame resets it to gameTimeOutStandard,
	/// which Awake sets to 60.
	/// </summary>
	public float gameTimeOut;
	public float gameTimeOutStandard;

	private bool canJoin;

	public GameObject pressStartHolder;
	public GameObject continueHolder;
	public GameObject characterSelectHolder;

	private string pressStartMessage;
	private string waitMessage;
	private string continueMessage;

	public Text pressStartText;
	public Text continueText;
	public Text continueCountText;
	public Text bigPressStartText;

	/// <summary>
	/// Nothing in this class sets it back to false, so each instance requests a demo restart at
	/// most once.
	/// </summary>
	private bool restartingDemo;

	/// <summary>
	/// Filled in EndGame with traits flagged addedInGame, reapplied in SelectedCharacter2, and
	/// cleared there and in RemovePlayer.
	/// </summary>
	public List<Trait> savedTraits = new List<Trait>();

	// Use this for initialization
	void Awake()
	{
		// Needs GameController.gameController to be set already; if a child named "PressStart",
		// "Continue" or "CharacterSelect" is missing, Find returns null and the next member access
		// throws.
		gc = GameController.gameController;
		tr = transform;

		canvas = GetComponent<Canvas>();

		pressStartHolder = tr.Find("PressStart").gameObject;
		continueHolder = tr.Find("Continue").gameObject;
		characterSelectHolder = tr.Find("CharacterSelect").gameObject;

		pressStartText = pressStartHolder.transform.Find("PressStartText").GetComponent<Text>();
		continueText = continueHolder.transform.Find("ContinueText").GetComponent<Text>();
		continueCountText = continueHolder.transform.Find("ContinueCountText").GetComponent<Text>();

		// The messages are fetched once; Update then switches pressStartText between
		// pressStartMessage and waitMessage.
		pressStartMessage = gc.nameDB.GetName("PressStart", "Interface") + " - " + gc.nameDB.GetName("ArcadeFreePlay", "Interface");
		waitMessage = gc.nameDB.GetName("ArcadeWait", "Interface");
		continueMessage = gc.nameDB.GetName("ArcadeContinue", "Interface");

		pressStartText.text = pressStartMessage;
		continueText.text = continueMessage;

		bigPressStartText = gc.mainGUI.transform.Find("PressStart").GetComponent<Text>();

		gameTimeOutStandard = 60;
	}

	public void RealStart()
	{
		// Update does nothing until this sets agent.
		agent = transform.GetComponentInParent<MainGUI>().agent;

		// Puts the panel in a screen quadrant: odd players on the left, even on the right, players
		// 1 and 2 at y -115 and players 3 and 4 at y -655; any other number leaves the position as
		// it is.
		if (agent.isPlayer == 1)
		{
			tr.localPosition = new Vector2(-480, -115);
			pressStartText.transform.localPosition = new Vector2(-174, 140);
		}
		if (agent.isPlayer == 2)
		{
			tr.localPosition = new Vector2(480, -115);
			pressStartText.transform.localPosition = new Vector2(156, 140);
		}
		if (agent.isPlayer == 3)
		{
			tr.localPosition = new Vector2(-480, -655);
			pressStartText.transform.localPosition = new Vector2(-174, -310);
		}
		if (agent.isPlayer == 4)
		{
			tr.localPosition = new Vector2(480, -655);
			pressStartText.transform.localPosition = new Vector2(156, -310);
		}

		CloseCharacterSelect();
		CloseContinue();

		OpenPressStart();

		// On the attract level every panel removes its player at once, so only the press-start
		// prompts are live; on other levels setup waits for the load to finish.
		if (gc.levelType != "Attract")
		{
			StartCoroutine(WaitForLoadComplete());
		}
		else
		{
			RemovePlayer();
		}
	}

	/// <summary>
	/// Polls once per frame until gc.loadComplete, then decides whether this player belongs in the
	/// session.
	/// </summary>
	IEnumerator WaitForLoadComplete()
	{
		while (!gc.loadComplete)
		{
			yield return null;
		}

		if (!gc.arcadeMode)
		{
			// Outside arcade mode, only player 4 of a three-player session is removed.
			if (gc.sessionDataBig.threePlayer && agent.isPlayer == 4)
			{
				RemovePlayer();
				agent.mainGUI.HideToolbarAndOtherInfo();
			}
		}
		else
		{
			if (agent.isPlayer == 1)
			{
				// True when no slot in fourPlayerActive is set. Player 1 goes to character select
				// if nobody was active and no one pressed start from attract, or if player 1
				// pressed start.
				bool everyoneIsFalse = true;

				for (int i = 0; i < gc.sessionData.fourPlayerActive.Length; i++)
				{
					if (gc.sessionData.fourPlayerActive[i])
					{
						everyoneIsFalse = false;
					}
				}

				if ((everyoneIsFalse && gc.sessionDataBig.fourPlayerStarted == 0) || gc.sessionDataBig.fourPlayerStarted == 1)
				{
					RemovePlayer();
					ClosePressStart();

					if (gc.arcadeMode)
					{
						OpenCharacterSelect();
					}
				}
				else
				{
					if (gc.sessionData.fourPlayerActive[agent.isPlayer - 1])
					{
						ClosePressStart();
						StartGame();
					}
					else
					{
						RemovePlayer();
						agent.mainGUI.HideToolbarAndOtherInfo();
					}
				}
			}
			else
			{
				// Example: fourPlayerStarted = 3 and slots [true, false, true, false] send player
				// 1 into the game, player 3 to character select, and remove players 2 and 4.
				if (gc.sessionDataBig.fourPlayerStarted == agent.isPlayer)
				{
					RemovePlayer();
					ClosePressStart();
					OpenCharacterSelect();
					agent.mainGUI.HideToolbarAndOtherInfo();
				}
				else
				{
					if (gc.sessionData.fourPlayerActive[agent.isPlayer - 1])
					{
						ClosePressStart();
						StartGame();
					}
					else
					{
						RemovePlayer();
						agent.mainGUI.HideToolbarAndOtherInfo();
					}
				}
			}

			Agent newCameraAgent = CanGiveCamera(true);

			if (newCameraAgent != null)
			{
				gc.cameraScript.playerAgent = newCameraAgent;
			}

			// Waits one frame before setting fourPlayerStarted back to 0, so panels whose
			// coroutines resume in the same frame still see the value.
			yield return null;

			gc.sessionDataBig.fourPlayerStarted = 0;
		}
	}

	public void OpenPressStart()
	{
		Debug.Log("OPEN PRESS START");

		// Outside arcade mode the prompt stays hidden, but gameState still becomes "PressStart".
		if (gc.arcadeMode)
		{
			pressStartHolder.SetActive(true);
		}
		else
		{
			pressStartHolder.SetActive(false);
		}

		gameState = "PressStart";
	}

	public void ClosePressStart()
	{
		pressStartHolder.SetActive(false);
	}

	public void OpenContinue()
	{
		Debug.Log("OPEN CONTINUE");
		continueHolder.SetActive(true);

		// Starts at 10.999 so the floored display reads 10 for almost a full second: floor(10.999)
		// = 10, and after 0.5 s, floor(10.499) = 10.
		countdownTime = 10.999f;
		continueCountText.text = 10 + string.Empty;

		gameState = "Continue";
	}

	public void CloseContinue()
	{
		continueHolder.SetActive(false);
	}

	public void OpenCharacterSelect()
	{
		characterSelectHolder.SetActive(true);

		// AddPlayer puts the agent back in playerAgentList while the player chooses, so
		// CanJoinGame and the camera search count it.
		countdownTime = 0f;
		gameState = "CharacterSelect";

		AddPlayer();

		agent.mainGUI.ShowScrollingMenuPersonal("CharacterSelect", null);
	}

	public void CloseCharacterSelect()
	{
		agent.mainGUI.HideScrollingMenuPersonal();
	}

	public void StartGame()
	{
		CloseCharacterSelect();
		gameState = "InGame";

		agent.disappearedArcade = false;

		// Marks this player's slot active; RemovePlayer and EndGame clear it.
		gc.sessionData.fourPlayerActive[agent.isPlayer - 1] = true;

		agent.mainGUI.ShowToolbarAndOtherInfo();

		gameTimeOut = gameTimeOutStandard;
	}

	public void EndGame()
	{
		Debug.Log("END GAME");

		// A suicide ends the run for everyone. For each listed player the loop starts a Dead
		// notification, stops time and clears fakeDead, and no continue screen opens.
		if (agent.suicided)
		{
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				StartCoroutine(gc.mainGUI.questNotification.Dead());
				gc.playerAgentList[i].stopTime = true;
				gc.playerAgentList[i].fakeDead = false;
				agent.disappearedArcade = true;
			}
		}
		else
		{
			// Keeps traits gained during play so SelectedCharacter2 can reapply them after a
			// continue.
			for (int i = 0; i < agent.statusEffects.TraitList.Count; i++)
			{
				Trait trait = agent.statusEffects.TraitList[i];

				if (trait.addedInGame)
				{
					savedTraits.Add(trait);
				}
			}

			agent.disappearedArcade = true;
			gc.sessionData.fourPlayerActive[agent.isPlayer - 1] = false;
			agent.mainGUI.HideToolbarAndOtherInfo();
			OpenContinue();

			// Points the camera at the first listed player who is live, meaning not dead, ghost,
			// disappearedArcade or finishedLevel.
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				Agent a = gc.playerAgentList[i];

				if (!a.dead && !a.ghost && !a.disappearedArcade && !a.finishedLevel)
				{
					gc.cameraScript.playerAgent = gc.playerAgentList[i];
					break;
				}
			}

			Agent newCameraAgent = CanGiveCamera(true);

			if (newCameraAgent != null)
			{
				gc.cameraScript.playerAgent = newCameraAgent;
				gc.cameraScript.fastLerpTime = 1f;
			}
		}
	}

	public Agent CanGiveCamera()
	{
		return CanGiveCamera(false);
	}

	/// <summary>
	/// With fromHere set and a live current camera target, returns null, meaning keep the camera.
	/// Otherwise it returns the first live listed player other than this agent, or null if there is
	/// none. The overload without a parameter skips the current-target check.
	/// </summary>
	public Agent CanGiveCamera(bool fromHere)
	{
		bool keepLooking = true;

		if (gc.cameraScript.playerAgent != null && fromHere)
		{
			Agent foundCameraAgent = gc.cameraScript.playerAgent;

			if (!foundCameraAgent.dead && !foundCameraAgent.ghost && !foundCameraAgent.disappearedArcade && !foundCameraAgent.finishedLevel)
			{
				keepLooking = false;
				return null;
			}
		}

		if (keepLooking)
		{
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				Agent a = gc.playerAgentList[i];

				if (a != agent && !a.dead && !a.ghost && !a.disappearedArcade && !a.finishedLevel)
				{

					return gc.playerAgentList[i];
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Demo-mode idle timeout: plays the spawn effect and sound, hides this player's UI, and sends
	/// the panel back to press start.
	/// </summary>
	public void TimedOut()
	{
		gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position);
		gc.audioHandler.Play(agent, "Spawn");

		agent.mainGUI.HideEverything();

		CloseCharacterSelect();
		agent.mainGUI.HideToolbarAndOtherInfo();
		CloseContinue();
		OpenPressStart();
		RemovePlayer();
	}

	public void AddPlayer()
	{
		agent.inactivePlayer = false;

		if (!gc.playerAgentList.Contains(agent))
		{
			gc.playerAgentList.Add(agent);
		}
	}

	public void RemovePlayer()
	{
		// Wipes the player's session data, so a player who rejoins starts from nothing.
		gc.sessionData.ClearDataIndividual(agent.isPlayer);

		agent.skillPoints.levelsGained = 0;
		gc.sessionData.levelsGained[agent.isPlayer] = 0;
		savedTraits.Clear();

		agent.inactivePlayer = true;
		agent.disappearedArcade = true;
		gc.sessionData.fourPlayerActive[agent.isPlayer - 1] = false;
		agent.SetInvisible(true);
		agent.statusEffects.Disappear(true);

		// Only the server player destroys the agent's danger object.
		if (gc.serverPlayer && agent.danger != null)
		{
			agent.danger.DestroyLate();
		}

		// Setting dead and removing the agent from the list keeps it out of CanGiveCamera,
		// CanJoinGame and the other player-list loops.
		agent.dead = true;
		gc.playerAgentList.Remove(agent);

		Agent newCameraAgent = CanGiveCamera(true);
		if (newCameraAgent != null)
		{
			gc.cameraScript.playerAgent = newCameraAgent;
			gc.cameraScript.fastLerpTime = 1f;
		}

		Debug.Log("REMOVE PLAYER");
	}

	public void SelectedCharacter(string characterClass)
	{
		CloseCharacterSelect();

		Agent closestAgent = null;
		// Starts at 10000 so any listed player wins the first comparison; if the list is empty the
		// agent keeps its position.
		float distance = 10000f;
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			Agent candidateAgent = gc.playerAgentList[i];

			float candidateDistance = Vector2.Distance(gc.cameraScript.tr.position, candidateAgent.tr.position);

			if (candidateDistance < distance)
			{
				distance = candidateDistance;
				closestAgent = candidateAgent;
			}
		}

		if (closestAgent != null)
		{
			agent.tr.position = gc.tileInfo.FindLocationNearLocation(closestAgent.tr.position, closestAgent, 0.32f, 1.28f, true);
		}

		StartCoroutine(SelectedCharacter2(characterClass));
	}

	public IEnumerator SelectedCharacter2(string characterClass)
	{
		// Waits one frame, then resets the agent completely before turning it into the chosen
		// class.
		yield return null;

		agent.RevertAllVars();
		agent.statusEffects.RemoveAllStatusEffects();
		agent.statusEffects.RemoveAllTraits();

		// In debug mode the inventory is kept.
		if (!gc.debugMode)
		{
			agent.inventory.ClearInventory(true);
		}

		agent.inventory.equippedWeapon = agent.inventory.fist;
		agent.inventory.equippedSpecialAbility = null;
		agent.inventory.equippedArmor = null;
		agent.inventory.equippedArmorHead = null;
		agent.inventory.defaultArmorHead = null;
		agent.inventory.startingHeadPiece = string.Empty;

		agent.inventory.buffDisplay.RemoveArmor("Armor");
		agent.inventory.buffDisplay.RemoveArmor("ArmorHead");
		agent.inventory.buffDisplay.RemoveSpecialAbility();
		agent.inventory.equippedSpecialAbility = null;

		agent.statusEffects.Reappear();

		agent.gun.enabled = true;
		agent.melee.enabled = true;
		agent.bulletsCanPass = false;
		agent.meleeCanPass = false;
		agent.FindSpeed();

		if (agent.FellInHole())
		{
			agent.SetOverHole(false);
			agent.fellInHole = false;
			agent.fellInHoleLocal = false;
			agent.agentHitboxScript.PlayWholeBodyAnim("Dead");
		}

		agent.cantShowHealthBar = 1f;
		agent.objectSprite.SetRenderer("Off");
		gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");

		if (agent.lightReal != null)
		{
			agent.lightReal.tr.localPosition = new Vector3(0f, 0f, 1f);
		}
		agent.EnableColliderIfPossible();
		agent.EnableHitboxes(true);
		agent.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;

		if (!gc.consoleVersion)
		{
			agent.EnableMouseboxes(true);
		}

		agent.disappeared = false;
		agent.agentSpriteTransform.gameObject.SetActive(true);
		agent.agentHitboxScript.shadowGO.SetActive(true);

		if (agent.lightReal != null)
		{
			agent.lightReal.gameObject.SetActive(true);
		}
		agent.playerIdentifier.SetActive(true);
		agent.interactionHelper.gameObject.SetActive(true);

		agent.knockedOut = false;
		agent.knockedOutLocal = false;
		gc.tileInfo.DirtyWalls();

		agent.agentHitboxScript.wholeBodyMode = 1;

		agent.StartCoroutine(agent.JustSpawnedFourPlayer());

		agent.relationships.RelList.Clear();
		agent.relationships.RelList2.Clear();

		// Fills RelList2 with 150 blank Relationship entries before the relationships are reset
		// and set up.
		for (int i = 0; i < 150; i++)
		{
			agent.relationships.RelList2.Add(new Relationship());
		}

		agent.relationships.ResetAllRelationships();
		agent.relationships.SetupRelationshipList();
		agent.relationships.hateList.Clear();
		agent.relationships.loyalList.Clear();
		agent.relationships.alignedList.Clear();
		agent.relationships.alignedLoyalList.Clear();

		// hasSetup is cleared before TransformAgent and again after it, and StartSetup2 then
		// reruns hitbox setup for the new class.
		agent.agentHitboxScript.hasSetup = false;

		gc.spawnerMain.TransformAgent(agent, characterClass);

		agent.agentSpriteTransform.gameObject.SetActive(true);
		agent.agentHitboxScript.hasSetup = false;
		agent.agentHitboxScript.StartSetup2();
		agent.agentHitboxScript.prevDir = string.Empty;

		gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position);
		gc.audioHandler.Play(agent, "Spawn");

		agent.StartCoroutine(agent.DisplayPlayerIndicator(2f));

		agent.playerIndicator.tr.position = new Vector3(agent.tr.position.x, agent.tr.position.y + 0.64f, 0f);

		agent.objectSprite.agentColorDirty = true;

		// Adds each saved trait the agent lacks and marks every matching entry addedInGame, so a
		// later EndGame saves it again.
		for (int i = 0; i < savedTraits.Count; i++)
		{
			if (!agent.statusEffects.hasTrait(savedTraits[i].traitName))
			{
				agent.statusEffects.AddTrait(savedTraits[i].traitName);

				for (int i2 = 0; i2 < agent.statusEffects.TraitList.Count; i2++)
				{
					Trait trait = agent.statusEffects.TraitList[i2];

					if (trait.traitName == savedTraits[i].traitName)
					{
						trait.addedInGame = true;
					}
				}
			}
		}

		savedTraits.Clear();

		Agent newCameraAgent = CanGiveCamera(true);

		// CanGiveCamera(true) returns null both when the current target is live and when no other
		// live player exists, so in either case the camera follows the respawned agent.
		if (newCameraAgent == null)
		{
			gc.cameraScript.playerAgent = agent;
			gc.cameraScript.fastLerpTime = 1f;
		}

		StartGame();
	}

	/// <summary>
	/// Returns false outside arcade mode. It also returns false, and shows the wait message, while
	/// loading, when every listed player has finished the level, when the quest sheet is open, when
	/// any player has suicided, or when the menu is open. An empty player list does not count as
	/// all finished.
	/// </summary>
	bool CanJoinGame()
	{
		if (!gc.arcadeMode)
		{
			return false;
		}

		bool allTrue = true;
		bool suicided = false;

		if (gc.playerAgentList.Count == 0)
		{
			allTrue = false;
		}
		else
		{
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				if (!gc.playerAgentList[i].finishedLevel)
				{
					allTrue = false;
				}

				if (gc.playerAgentList[i].suicided)
				{
					suicided = true;
				}
			}
		}

		if (!gc.loadComplete || allTrue || gc.mainGUI.openedQuestSheet || suicided || gc.menuGUI.onMenu)
		{
			pressStartText.text = waitMessage;
			return false;
		}

		return true;
	}

	public void SetTextColor()
	{
		float hue = 0f;

		// Each player gets a fixed hue; an unknown player number keeps hue 0.
		switch (agent.isPlayer)
		{
			case 1:
				hue = 0.525f;
				break;
			case 2:
				hue = 0.305f;
				break;
			case 3:
				hue = 0.825f;
				break;
			case 4:
				hue = 0.12f;
				break;
		}

		float speed = 1f;
		float speed2 = 1f;

		// (sin + 1) / 2 makes the saturation pulse between 0 and 1 in real time, with a period of
		// 2π/5, about 1.26 s.
		float sin = Mathf.Sin(speed * Time.realtimeSinceStartup * 5);

		// On the attract level, player 1's panel also pulses the big central prompt at hue 0.12.
		if (gc.levelType == "Attract" && agent.isPlayer == 1)
		{
			hue = 0.12f;
			bigPressStartText.color = HSBColor.ToColor(new HSBColor(hue, (speed2 * 1) * ((sin + 1f) / 2f), 1));
		}

		pressStartText.color = HSBColor.ToColor(new HSBColor(hue, (speed2 * 1) * ((sin + 1f) / 2f), 1));

		continueText.color = pressStartText.color;
		continueCountText.color = pressStartText.color;
	}

	// Update is called once per frame
	void Update()
	{
		// Stays idle until RealStart has set agent, and while the canvas is disabled.
		if (agent == null || !canvas.enabled)
		{
			return;
		}

		SetTextColor();

		if (gc.fourPlayerMode)
		{
			if (gc.demoMode)
			{
				// In demo mode only player 1's panel watches for every player having left; it then
				// restarts the game once.
				if (agent.isPlayer == 1)
				{
					if (gc.loadComplete && !gc.loadLevel.recentlyStartedLevel && !gc.levelTransitioning && !gc.loadLevel.restartingGame && gc.playerAgentList.Count == 0 && gc.levelType != "Attract" && !restartingDemo)
					{
						restartingDemo = true;
						gc.loadLevel.RestartGame(201);
					}
				}
			}

			//PRESS START
			if (gameState == "PressStart")
			{
				if (CanJoinGame())
				{
					pressStartText.text = pressStartMessage;
					canJoin = true;

					// Reads this player's menu button through its Rewired player. On the attract
					// level it records who pressed and starts the game from the menu; elsewhere it
					// goes straight to character select.
					if (gc.playerControl.rewiredPlayer[agent.isPlayer - 1].GetButtonDown(gc.playerControl.menuJStr[agent.isPlayer - 1]))
					{
						if (gc.levelType == "Attract")
						{
							gc.sessionDataBig.fourPlayerStarted = agent.isPlayer;
							gc.sessionDataBig.nextLevelType = string.Empty;
							gc.menuGUI.PressedStartGame(1);
						}
						else
						{
							ClosePressStart();
							OpenCharacterSelect();
						}
					}
				}
				else
				{
					pressStartText.text = waitMessage;

				}
			}
			else if (gameState == "Continue")
			{
				if (CanJoinGame())
				{
					if (countdownTime > 0f)
					{
						if (Time.timeScale != 0f)
						{
								// Dividing by timeScale turns scaled delta into real time, so the
								// countdown keeps real seconds in slow motion. Example: timeScale
								// 0.5 and deltaTime 0.008 subtract 0.016. At timeScale 0 it
								// pauses.
								countdownTime -= Time.deltaTime * (1f / Time.timeScale);
						}

						// % 60 has no effect because the countdown starts below 11.
						countdownTimeSeconds = Mathf.Floor(countdownTime % 60).ToString();
						continueCountText.text = countdownTimeSeconds + string.Empty;

						// Running out of time drops the player back to press start.
						if (countdownTime <= 0f)
						{
							CloseContinue();
							OpenPressStart();
							RemovePlayer();
						}
						else
						{
							// On the continue screen, either the menu button or the interact
							// button continues.
							if (gc.playerControl.rewiredPlayer[agent.isPlayer - 1].GetButtonDown(gc.playerControl.menuJStr[agent.isPlayer - 1]) || gc.playerControl.rewiredPlayer[agent.isPlayer - 1].GetButtonDown(gc.playerControl.interactStr[agent.isPlayer - 1]))
							{
								CloseContinue();
								OpenCharacterSelect();
							}
						}
					}
				}
				else
				{
					pressStartText.text = waitMessage;
				}
			}
			else if (gameState == "InGame")
			{
				// Only demo mode has an idle timeout, and players who have finished the level
				// don't count down.
				if (!agent.finishedLevel)
				{
					if (gc.demoMode)
					{
						if (Time.timeScale != 0f)
						{
								gameTimeOut -= Time.deltaTime * (1f / Time.timeScale);
						}

						if (gameTimeOut <= 0f)
						{
							TimedOut();
						}
					}
				}
			}
		}
	}
}
