/*
 * Coroutines that hold multiplayer level-loading and level-ending work until the game controller
 * reports the needed stage, then apply it to this player's agent or to every player agent.
 * RetrieveLoadLevelStuff4 and RetrieveLoadLevelStuff5 apply level data that arrives over the
 * network; they share the setupRetrieveLoadLevelStuff flags, and the Stuff5 coroutine waits for
 * both the Stuff3 and Stuff4 flags before it starts WaitToSetupMore2. DelayedFinishLevel and
 * DelayedLevelEnd close out a floor by its game state, WaitToEnterLevel reveals the agent once
 * loading is far enough along, SpawnSuicidePlayers handles the all-dead outcome, and the two
 * follower coroutines spawn hired followers on the server or ask the server to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.Networking.NetworkSystem;
using UnityEngine.Networking.Types;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Applies liquid, ooze and door/window data for the level once loadLevel.readyForSetupMore2 is
	/// set, then asks for the next batch and starts a retry coroutine for it on multFailSafes.
	/// </summary>
	private IEnumerator RetrieveLoadLevelStuff4(Vector2[] waterArray, Vector2[] oilArray, Vector2[] oozeArray, Vector2[] doorPositionsArray, Vector2[] windowPositionsNSArray, Vector2[] windowPositionsEWArray)
	{
		// The got flag makes repeat deliveries of the same batch no-ops, so a retried message does
		// not spill liquid or clear walls twice.
		if (gotLoadLevelStuff4)
		{
			yield break;
		}

		Debug.Log("RetrieveLoadLevelStuff4 - " + gc.loadLevel.readyForSetupMore2 + " - " + this);
		// The flag is set before the wait, so a second call made while the first is still waiting
		// also exits at once.
		gotLoadLevelStuff4 = true;

		while (!gc.loadLevel.readyForSetupMore2)
		{
			yield return null;
		}

		Debug.Log("RetrieveLoadLevelStuff4 (2)");

		// Positions arrive in tile units and are scaled by 0.64 into world units, e.g. tile (3, 5)
		// becomes (1.92, 3.2).
		for (int i = 0; i < waterArray.Length; i++) {
			gc.tileInfo.SpillLiquid (new Vector2 (waterArray [i].x * 0.64f, waterArray [i].y * 0.64f), "Water", false);
		}
		for (int i2 = 0; i2 < oilArray.Length; i2++) {
			gc.tileInfo.SpillLiquid (new Vector2 (oilArray [i2].x * 0.64f, oilArray [i2].y * 0.64f), "Oil", false);
		}
		for (int i3 = 0; i3 < oozeArray.Length; i3++) {
			gc.tileInfo.SpillOoze (new Vector2 (oozeArray [i3].x * 0.64f, oozeArray [i3].y * 0.64f));
		}
		// Door and window positions are passed unscaled, since ClearDoorWindowWalls takes them as
		// they were sent.
		for (int i4 = 0; i4 < doorPositionsArray.Length; i4++) {
			gc.loadLevel.ClearDoorWindowWalls ("Door", doorPositionsArray [i4].x, doorPositionsArray [i4].y);
		}
		for (int i5 = 0; i5 < windowPositionsNSArray.Length; i5++) {
			gc.loadLevel.ClearDoorWindowWalls ("WindowNS", windowPositionsNSArray [i5].x, windowPositionsNSArray [i5].y);
		}
		for (int i6 = 0; i6 < windowPositionsEWArray.Length; i6++) {
			gc.loadLevel.ClearDoorWindowWalls ("WindowEW", windowPositionsEWArray [i6].x, windowPositionsEWArray [i6].y);
		}

		// Read by RetrieveLoadLevelStuff5, which will not continue until this flag and the Stuff3
		// flag are both true.
		setupRetrieveLoadLevelStuff4 = true;

		CallCmdRetrieveLoadLevelStuff5 ();

		gc.multFailSafes.StartCoroutine (gc.multFailSafes.RetryLoadLevelStuff5 (agent));
	}


	/// <summary>
	/// Applies object lists, bush and light state, challenges, seed, the characters-exceed flag and
	/// stock price, then waits for the Stuff3 and Stuff4 batches before moving on to
	/// WaitToSetupMore2.
	/// </summary>
	private IEnumerator RetrieveLoadLevelStuff5(string[] simpleObjectArray, Vector2[] simpleObjectPositionArray, Vector2[] bushShakingArray, int[] lightsOffArray, string[] challengesArray, string userSetSeed, bool charactersExceed, float stockPrice)
	{
		if (gotLoadLevelStuff5)
		{
			yield break;
		}

		Debug.Log("RetrieveLoadLevelStuff5 - " + gc.loadLevel.readyForSetupMore2 + " - " + this);
		gotLoadLevelStuff5 = true;

		while (!gc.loadLevel.readyForSetupMore2)
		{
			yield return null;
		}
		Debug.Log("RetrieveLoadLevelStuff5 (2) - ");

		// Simple objects are only added when this client is not controlling, so data that arrives
		// is not appended on top of the same lists.
		if (!gc.clientControlling) {
			for (int i = 0; i < simpleObjectArray.Length; i++) {
				gc.tileInfo.simpleObjects.Add (simpleObjectArray [i]);
			}
			for (int i2 = 0; i2 < simpleObjectPositionArray.Length; i2++) {
				gc.tileInfo.simpleObjectPositions.Add (simpleObjectPositionArray [i2]);
			}
		}

		for (int i3 = 0; i3 < bushShakingArray.Length; i3++) {
			gc.tileInfo.bushShakingPositions.Add (bushShakingArray [i3]);
		}
		for (int i4 = 0; i4 < lightsOffArray.Length; i4++) {
			// Each entry is passed to TurnOffLights with true; entries are not checked here.
			gc.tileInfo.TurnOffLights (lightsOffArray [i4], true);
		}


		// | FIX DISCREPENCY IN CHALLENGE COUNTS | //

		gc.sessionDataBig.challenges.Clear ();
		// Both session lists are emptied first so the received challenges replace the old set
		// rather than add to it.
		gc.sessionDataBig.originalChallenges.Clear ();

		for (int i = 0; i < challengesArray.Length; i++) {
			// The check skips a name that is already in the session list.
			if (!gc.sessionDataBig.challenges.Contains (challengesArray[i])) {
				gc.challenges.Add (challengesArray[i]);
				gc.originalChallenges.Add (challengesArray[i]);

				// The session lists are made to refer to the controller's own lists, so later
				// additions show up in both.
				gc.sessionDataBig.challenges = gc.challenges;
				gc.sessionDataBig.originalChallenges = gc.originalChallenges;
			}
		}

		gc.SetDailyRunText ();

		// | FIX DISCREPENCY IN CHALLENGE COUNTS | //


		gc.sessionDataBig.userSetSeed = userSetSeed;
		// Run settings come from the sender so every client uses the same seed, stock price and
		// character flag.
		gc.sessionData.charactersExceed = charactersExceed;
		gc.sessionData.stockPrice = stockPrice;


		// | CHANGE DAILY RUN TEXT | //

		gc.SetDailyRunText ();

		// | CHANGE DAILY RUN TEXT | //


		while (!setupRetrieveLoadLevelStuff3 || !setupRetrieveLoadLevelStuff4) {
			// The wait holds until the Stuff3 and Stuff4 setup steps have both finished, however
			// the batches happened to arrive.
			yield return null;
		}
		// Both flags are cleared before WaitToSetupMore2 starts, so the next level load has to set
		// them again.
		setupRetrieveLoadLevelStuff3 = false;
		setupRetrieveLoadLevelStuff4 = false;

		Debug.Log ("Ready to WaitToSetupMore2");
		StartCoroutine (WaitToSetupMore2());
	}


	/// <summary>
	/// Waits for gc.loadComplete and then ends the level for this agent: 1 kills the player, 2
	/// moves everyone to the finished state, 3 only marks the floor complete, and 4 starts the
	/// ending at the podium.
	/// </summary>
	private IEnumerator DelayedFinishLevel(int gameState)
	{
		while (!gc.loadComplete) {
			yield return null;
		}

		Debug.Log ("GameState: " + gameState);
		// While the client is still choosing a character, the game state is forced to 2 whatever
		// value was sent.
		if (gc.playerAgent.objectMult.waitingForClientCharacterSelection) {
			gameState = 2;
		}
		if (gameState == 1) {
			yield return new WaitForSeconds (1f);

			// In state 1 the agent dies after a one-second pause and the death notice is shown;
			// allDead records the outcome.
			agent.SuicideMult ();
			agent.stopTime = true;
			agent.fakeDead = false;
			StartCoroutine (gc.mainGUI.questNotification.Dead ());

			allDead = true;
		} else if (gameState == 2) {
			yield return new WaitForSeconds (1f);
			// The agent is moved to the exit point but keeps its own z, so its draw depth stays
			// the same.
			agent.tr.position = new Vector3 (gc.exitPoint.tr.position.x, gc.exitPoint.tr.position.y, agent.tr.position.z);
			gc.quests.floorComplete = true;
			agent.finishedLevel = true;
			agent.finishedLevelImmediate = true;
			gc.spawnerMain.SpawnParticleEffect ("Spawn", agent.tr.position, 0f);
			gc.audioHandler.Play (agent, "Spawn");
			// Turning off the collider and calling Disappear removes the agent from play, and
			// fakeDead keeps it counted as not alive.
			agent.GetComponent<CircleCollider2D> ().enabled = false;
			agent.statusEffects.Disappear ();
			CallCmdDisappearNoDead ();
			agent.stopTime = true;
			agent.fakeDead = true;
			gc.playerAgent.mainGUI.statsScreenScript.dontGiveBonuses = true;
			StartCoroutine (gc.playerAgent.mainGUI.ShowStatsScreenDelayed ());
			finishedLevelAll = true;

			// Every player agent is marked as finished, not only this one, so the whole party
			// leaves together.
			for (int i = 0; i < gc.playerAgentList.Count; i++) {
				gc.playerAgentList [i].fakeDead = true;
				gc.playerAgentList [i].finishedLevel = true;
				gc.playerAgentList [i].finishedLevelImmediate = true;
			}
		} else if (gameState == 3) { // NEXT LEVEL
			gc.quests.floorComplete = true;
		} else if (gameState == 4) { // OUTSIDE WORLD
			yield return new WaitForSeconds (1f);
			gc.quests.floorComplete = true;
			agent.finishedLevel = true;
			agent.finishedLevelImmediate = true;
			agent.stopTime = true;
			finishedLevelAll = true;
			gc.ending.enabled = true;
			// The agent closest to the first object named "Podium" is chosen; if players are 2 and
			// 5 units away, the one at 2 is picked. A player farther than 9999 units, or a level
			// with no podium, leaves closePlayerAgent null and skips the cinematics.
			float currDistance = 9999f;
			Agent closePlayerAgent = null;
			for (int i = 0; i < gc.objectRealList.Count; i++) {
				if (gc.objectRealList [i].objectName == "Podium") {
					for (int j = 0; j < gc.playerAgentList.Count; j++) {
						float dist = Vector2.Distance (gc.playerAgentList[j].tr.position, gc.objectRealList [i].tr.position);
						if (dist < currDistance) {
							currDistance = dist;
							closePlayerAgent = gc.playerAgentList [j];
						}
					}
					break;
				}
			}
			if (closePlayerAgent != null) {
				gc.ending.StartCinematics (closePlayerAgent);
			}
		}
	}


	/// <summary>
	/// Waits while the ending is in state 1 or 2, then finishes the level for all players, shows
	/// the stats screen and calls LevelEndTimeout.
	/// </summary>
	private IEnumerator DelayedLevelEnd()
	{
		while (gc.ending.endingState == 1 || gc.ending.endingState == 2) {
			yield return null;
		}

		for (int i = 0; i < gc.playerAgentList.Count; i++) {
			Agent activeAgent = gc.playerAgentList [i];
			// Only agents that are ghosts, knocked out, or not yet finished are made to disappear
			// here; all others keep their state.
			if (activeAgent.ghost || activeAgent.KnockedOut () || !(activeAgent.finishedLevel || activeAgent.finishedLevelImmediate)){
				if (gc.ending.endingState == 0) {
					if (!activeAgent.disappeared) {
						gc.spawnerMain.SpawnParticleEffect ("Spawn", activeAgent.tr.position, 0f);
						gc.audioHandler.Play (activeAgent, "Spawn");
					}
					gc.spawnerMain.SpawnStateIndicator (activeAgent, "NoAnim");
					// Only the local player's agent is moved to the exit point, since each client
					// positions its own agent.
					if (activeAgent.localPlayer) {
						activeAgent.tr.position = new Vector3 (gc.exitPoint.tr.position.x, gc.exitPoint.tr.position.y, activeAgent.tr.position.z);
					}
					activeAgent.GetComponent<CircleCollider2D> ().enabled = false;
					activeAgent.statusEffects.Disappear ();
					activeAgent.stopTime = true;
					if (activeAgent.localPlayer) {
						// A possessing agent is released: the server starts the depossess itself
						// and then calls SpecialAbility("Depossess"), while a client only calls
						// SpecialAbility("DepossessStart").
						if (activeAgent.possessing) {
							if (gc.serverPlayer) {
								activeAgent.statusEffects.DepossessStart (activeAgent.inventory.FindItem ("Depossessor"), false);
								activeAgent.objectMult.SpecialAbility ("Depossess");
							} else {
								activeAgent.objectMult.SpecialAbility ("DepossessStart");
							}
						}
						// Failures in the inventory interface are caught and logged, so the loop
						// still reaches the remaining agents.
						try {
							activeAgent.mainGUI.invInterface.HideTarget ();
							activeAgent.mainGUI.invInterface.PutDraggedItemBack ();
						} catch {
							Debug.LogError ("FinishLevelAll2 Error");
						}
					}
					if (!activeAgent.ghost && !activeAgent.KnockedOut ()) { // keep knockout live until return to laboratory
						activeAgent.mainGUI.HideEverything ();
						activeAgent.statusEffects.RechargeSpecialAbilityImmediate ();
						activeAgent.statusEffects.RemoveAllStatusEffectsNotBetweenLevels ();
						activeAgent.fakeDead = true;
					}
				} 
			}
			// Every agent in the list ends the loop marked as finished, including those skipped
			// above.
			activeAgent.finishedLevel = true;
			activeAgent.finishedLevelImmediate = true;
		}
		StartCoroutine (gc.playerAgent.mainGUI.ShowStatsScreenDelayed ());
		finishedLevelAll = true;
		LevelEndTimeout (true);
	}


	/// <summary>
	/// Waits for gc.loadCompleteEarly, then makes the agent visible, resets its hitbox and sprite,
	/// starts its brain and marks it ready to enter the level.
	/// </summary>
	private IEnumerator WaitToEnterLevel()
	{
		while (!gc.loadCompleteEarly) {
			yield return null;
		}

		agent.SetInvisible (false);
		agent.statusEffects.Reappear ();
		agent.agentHitboxScript.hasSetup = false;
		agent.agentHitboxScript.StartSetup2 ();
		agent.agentHitboxScript.prevDir = string.Empty;
		gc.spawnerMain.SpawnParticleEffect ("Spawn", agent.tr.position, 0f);
		gc.audioHandler.Play (agent, "Spawn");
		agent.SetBrainActive (true);
		agent.AgentOnCamera ();
		agent.AgentLateUpdate ();
		agent.oma.notReadyToEnterLevel = false;
		agent.readyToEnterLevel = true;
		agent.agentHitboxScript.SetCantShowHairUnderHeadPiece ();
		agent.agentHitboxScript.MustRefresh ();
		agent.objectSprite.agentColorDirty = true;
		agent.objectSprite.SetRenderer ("Off");
		LoadEquippedWeaponContent ();
		// justSpawnedMult stays true for one second after entry and is then cleared.
		agent.justSpawnedMult = true;

		yield return new WaitForSeconds (1f);

		agent.justSpawnedMult = false;
	}


	/// <summary>
	/// Waits for gc.loadCompleteReally and then applies the all-dead outcome: ghosts are gibbed
	/// unless the players suicided, and a local player who is still alive is cleared of finish
	/// flags and Invincible, then hit for 200 damage.
	/// </summary>
	private IEnumerator SpawnSuicidePlayers(bool suicided)
	{
		while (!gc.loadCompleteReally) {
			yield return null;
		}

		for (int i = 0; i < gc.playerAgentList.Count; i++) {
			Agent activeAgent = gc.playerAgentList [i];

			if (activeAgent == gc.playerAgent) {
				if (activeAgent.ghost && !suicided) {
					activeAgent.statusEffects.GhostGib ();
					gc.ScreenShake (0.5f, 40f, activeAgent.tr.position);
				} else if (!activeAgent.dead) {
					Debug.Log ("AllDead Failsafe");
					activeAgent.finishedLevel = false;
					activeAgent.finishedLevelImmediate = false;
					activeAgent.fakeDead = false;
					gc.finishedLevel = false;
					activeAgent.statusEffects.RemoveStatusEffect ("Invincible");
					activeAgent.statusEffects.ChangeHealth (-200f);
					gc.ScreenShake (0.5f, 40f, activeAgent.tr.position);
					gc.spawnerMain.SpawnNoise (activeAgent.tr.position, 3f, null, null, activeAgent);
				}
			} else {
				if (activeAgent.ghost && !suicided) {
					activeAgent.statusEffects.GhostGib ();
					gc.ScreenShake (0.5f, 40f, activeAgent.tr.position);
				}
			}
			// Each player ends with time stopped and fakeDead cleared, whatever branch ran above.
			activeAgent.stopTime = true;
			activeAgent.fakeDead = false;
		}

		for (int i = 0; i < gc.playerAgentList.Count; i++) {
			// Each player's queued next character is cleared before the death notice is shown.
			gc.playerAgentList [i].multNextCharacter = string.Empty;
		}

		StartCoroutine (gc.mainGUI.questNotification.Dead ());

		allDead = true;
	}


	/// <summary>
	/// After a one-frame wait, the server spawns one follower near the agent and hires it; a client
	/// instead sends a command so the server does it. In single-player mode nothing happens.
	/// </summary>
	private IEnumerator StartWithFollowersDelayed()
	{
		yield return null;

		if (gc.multiplayerMode) {
			if (gc.serverPlayer) {
				// The follower is placed at a free spot between 0.32 and 0.96 units from the agent
				// and can move between levels with it.
				Agent follower = gc.spawnerMain.SpawnAgent (gc.tileInfo.FindLocationNearLocation (agent.tr.position, agent, 0.32f, 0.96f, true, false), agent, agent.agentName, string.Empty, agent);
				follower.agentInteractions.HireUnofficially (follower, agent);
				follower.canGoBetweenLevels = true;
				// Pickup sounds are muted only while the random weapon is added, then turned back
				// on.
				follower.inventory.DontPlayPickupSounds (true);
				follower.inventory.AddRandWeapon ();
				follower.inventory.DontPlayPickupSounds (false);
				if (agent.statusEffects.hasTrait ("MoneyAtLevelStart") || agent.statusEffects.hasTrait ("MoneyAtLevelStart2")) {
					follower.AddMoneyAtPlayerStart ();
				}
			} else {
				CallCmdStartWithFollowers ();
			}
		}
	}


	/// <summary>
	/// Same as StartWithFollowersDelayed but spawns two followers on the server, and the money
	/// trait is checked on each follower rather than on the agent.
	/// </summary>
	private IEnumerator StartWithFollowers2Delayed()
	{
		yield return null;

		if (gc.multiplayerMode) {
			if (gc.serverPlayer) {
				for (int i = 0; i < 2; i++) {
					Agent follower = gc.spawnerMain.SpawnAgent (gc.tileInfo.FindLocationNearLocation (agent.tr.position, agent, 0.32f, 0.96f, true, false), agent, agent.agentName, string.Empty, agent);
					follower.agentInteractions.HireUnofficially (follower, agent);
					follower.canGoBetweenLevels = true;
					follower.inventory.DontPlayPickupSounds (true);
					follower.inventory.AddRandWeapon ();
					follower.inventory.DontPlayPickupSounds (false);
					if (follower.statusEffects.hasTrait ("MoneyAtLevelStart") || follower.statusEffects.hasTrait ("MoneyAtLevelStart2")) {
						follower.AddMoneyAtPlayerStart ();
					}
				}
			} else {
				CallCmdStartWithFollowers2 ();
			}
		}
	}

}
