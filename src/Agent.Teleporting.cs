/*
 * Handles an agent's teleport from start to finish: checking whether it may teleport, choosing
 * where it lands, and running the vanish-and-reappear sequence. CanTeleport and
 * CanTeleportToObject return "Yes" or a reason code, and can speak a dialogue line and play a
 * failure sound. TeleportToObject runs both checks, and in full split-screen co-op it also checks
 * the partner. It moves an indoor target to its chunk's nearest outside door and searches for a
 * free spot before calling Teleport. Teleport2 hides the agent with TeleportEffects, waits, moves
 * the transform, waits again, then calls TeleportReturnEffects and starts TeleportEndFailSafe.
 * TeleportEffects sets the teleporting flag, and TeleportReturnEffects and the failsafe clear it.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Agent :PlayfieldObject
{
	/// <summary>
	/// Puts the agent into a vanished state: motion, pathing and charging stop, hit passability is
	/// set, fakeDead and teleporting are set. Most of these flags are reversed only by
	/// TeleportReturnEffects, so the two calls must be paired.
	/// </summary>
	public void TeleportEffects(Vector3 pos) {
		// In multiplayer the call is also forwarded through objectMult before the local effects
		// run.
		if (gc.multiplayerMode) {
			this.objectMult.TeleportEffects(pos);
		}
		this.Say(string.Empty);
		// A toilet teleport departs silently; the flag stays set until TeleportReturnEffects plays
		// the toilet exit sound and clears it.
		if (!this.toiletTeleporting) {
			this.gc.audioHandler.Play(this, "Spawn");
		}
		this.gc.spawnerMain.SpawnParticleEffect("Spawn", pos, 0f);
		this.rb.velocity = Vector2.zero;
		this.movement.StopChargingForward();
		if (this.stateIndicator != null) {
			this.stateIndicator.StateIndicatorDisappear();
		}
		this.gc.tileInfo.DirtyWalls();
		this.mainGUI.invInterface.justClosedInterface = false;
		this.mainGUI.invInterface.justPressedInteract = false;
		this.pathing = 0;
		this.movement.PathStop();
		// Only the machine that controls a player touches its inventory GUI. Keyboard players get
		// a dragged item put back, while other controllers have the thrown-item display hidden.
		if (this.isPlayer > 0) {
			if (this.localPlayer) {
				this.mainGUI.invInterface.HideTarget();
				if (this.controllerType == "Keyboard") {
					this.mainGUI.invInterface.PutDraggedItemBack();
				}
				else {
					this.mainGUI.invInterface.HideThrownItem();
				}
			}
		}
		else if (this.gc.serverPlayer) {
			this.SetBrainActive(false);
			if (this.brain.Goals.Count > 0) {
				this.brain.RemoveAllSubgoals(this.brain.Goals[0]);
			}
			this.brain.Goals.Clear();
			this.inCombat = false;
			this.inFleeCombat = false;
		}
		this.agentHitboxScript.wholeBodyMode = 0;
		// The collider is disabled here, and later lines set bulletsCanPass and meleeCanPass, so
		// the vanished agent stops taking hits.
		base.GetComponent<CircleCollider2D>().enabled = false;
		this.statusEffects.Disappear();
		base.GetComponent<Rigidbody2D>().isKinematic = false;
		this.mainGUI.invInterface.PutDraggedItemBack();
		// Every other agent's relationship toward this one loses both hasLOS and hasLOS360, so
		// line of sight has to be regained after the teleport.
		for (int i = 0; i < this.gc.agentList.Count; i++) {
			Agent agent = this.gc.agentList[i];
			if (agent != this) {
				Relationship relationship = agent.relationships.GetRelationship(this);
				relationship.hasLOS = false;
				relationship.hasLOS360 = false;
			}
		}
		// Sets the same short-lived justDied flags the death path uses, and starts JustDiedChange
		// on statusEffects to change them later.
		this.justDied = true;
		this.justDied2 = true;
		this.statusEffects.StartCoroutine(this.statusEffects.JustDiedChange());
		this.gun.gunContainerTr.transform.Find("GunContainer2").transform.localPosition = Vector3.zero;
		if (this.gun.visibleGun != null) {
			this.gun.HideGun();
		}
		this.statusEffects.ExitBox(false);
		this.statusEffects.RemoveInvisibleLimited();
		this.melee.meleeHitbox.SetDisabled();
		this.bulletsCanPass = true;
		this.meleeCanPass = true;
		this.fakeDead = true;
		this.agentSpriteTransform.gameObject.SetActive(true);
		// Teleport2 and the minimap logic read this flag, and TeleportReturnEffects and
		// TeleportEndFailSafe reset it.
		this.teleporting = true;
	}

	/// <summary>
	/// Reverses TeleportEffects at the destination: the hit flags are restored, the state indicator
	/// reappears, the weapons are re-enabled and the body scale is reset.
	/// </summary>
	public void TeleportReturnEffects(Vector3 pos) {
		if (gc.multiplayerMode) {
			this.objectMult.TeleportReturnEffects(pos);
		}
		// The toilet exit sound replaces the usual Spawn sound, and the flag set for the departure
		// is consumed here.
		if (this.toiletTeleporting) {
			this.gc.audioHandler.Play(this, "ToiletTeleportOut");
			this.toiletTeleporting = false;
		}
		else {
			this.gc.audioHandler.Play(this, "Spawn");
		}
		this.gc.spawnerMain.SpawnParticleEffect("Spawn", pos, 0f);
		if (this.stateIndicator != null) {
			this.stateIndicator.StateIndicatorReappear();
		}
		this.gc.tileInfo.DirtyWalls();
		this.bulletsCanPass = false;
		this.meleeCanPass = false;
		this.statusEffects.Reappear();
		this.gun.enabled = true;
		this.melee.enabled = true;
		this.bodyVanished = false;
		this.agentHitboxScript.wholeBodyMode = 1;
		this.wholeBody.transform.Find("WholeBodyContainer").transform.localScale = Vector3.one;
		// Only players get their rotation reset, to 270 degrees about z.
		if (this.isPlayer != 0) {
			this.tr.eulerAngles = new Vector3(0f, 0f, 270f);
		}
		this.fakeDead = false;
		this.teleporting = false;
		// Clears trip, jump, hole and over-wall state so none of it carries over from the
		// departure point.
		this.UnTrip();
		this.UnJump();
		this.SetOverHole(false);
		this.fellInHole = false;
		this.fellInHoleLocal = false;
		this.overWall = false;
	}

	/// <summary>
	/// Runs a timeline: hide at the current position, wait, move, wait, then reappear. With co-op,
	/// four-player or multiplayer players it also waits two frames first. It then waits 0.5 ×
	/// timeScale scaled seconds, which lasts 0.5 real seconds; for example, at timeScale 0.5 it
	/// waits 0.25 scaled seconds, which is 0.5 s real. The zero-timeScale branch keeps the wait
	/// from becoming zero.
	/// </summary>
	private System.Collections.IEnumerator Teleport2(Vector3 pos) {
		UnityEngine.Debug.Log("Teleport");
		this.TeleportEffects(this.tr.position);
		if ((this.gc.coopMode || this.gc.fourPlayerMode || this.gc.multiplayerMode) && this.isPlayer > 0) {
			yield return null;
			yield return null;
			if (Time.timeScale != 0f) {
				yield return new WaitForSeconds(0.5f * Time.timeScale);
			}
			else {
				yield return new WaitForSeconds(0.5f);
			}
		}
		else {
			yield return new WaitForSeconds(0.5f);
		}
		// The melee hitbox is disabled again right before the move, so it cannot act at the
		// destination.
		this.melee.meleeHitbox.SetDisabled();
		// The move happens while the agent is hidden, between the two waits.
		this.tr.position = pos;
		if (this.gc.loadComplete) {
			if (this.gc.coopMode || this.gc.fourPlayerMode) {
				base.StartCoroutine(this.DisplayPlayerIndicator(3f));
			}
		}
		// This second wait's condition covers co-op and multiplayer only, and its scaled value is
		// 0.7 × timeScale.
		if ((this.gc.coopMode || this.gc.multiplayerMode) && this.isPlayer > 0) {
			yield return null;
			yield return null;
			if (Time.timeScale != 0f) {
				yield return new WaitForSeconds(0.7f * Time.timeScale);
			}
			else {
				yield return new WaitForSeconds(0.7f);
			}
		}
		else {
			yield return new WaitForSeconds(0.7f);
		}
		// If the level finished during the waits, the agent is left in its vanished state and no
		// reappearance runs.
		if (!this.finishedLevel) {
			this.TeleportReturnEffects(pos);
			if (this.isPlayer > 0 && this.localPlayer) {
				// Releases each input-lock reason for this player. The slot index is isPlayer - 1,
				// so player 1 uses slot 0.
				this.gc.playerControl.SetCantPressGameplayButtons("Teleport", 0, this.isPlayer - 1);
				this.gc.playerControl.SetCantPressGameplayButtons("Trip", 0, this.isPlayer - 1);
				this.gc.playerControl.SetCantPressGameplayButtons("Jump", 0, this.isPlayer - 1);
				this.gc.playerControl.SetCantPressGameplayButtons("FellInHole", 0, this.isPlayer - 1);
				this.gc.playerControl.SetCantPressGameplayButtons("Charge", 0, this.isPlayer - 1);
				this.gc.playerControl.SetCantPressGameplayButtons("Bite", 0, this.isPlayer - 1);
				this.gc.playerControl.SetCantPressGameplayButtons("Frozen", 0, this.isPlayer - 1);
				this.gc.playerControl.SetCantPressGameplayButtons("Electrocuted", 0, this.isPlayer - 1);
				this.gc.playerControl.SetCantPressGameplayButtons("Dizzy", 0, this.isPlayer - 1);
				this.gc.playerControl.SetCantPressGameplayButtons("All", 0, this.isPlayer - 1);
			}
			// The failsafe repeats the unlock one frame later and adds "DizzyB".
			base.StartCoroutine(this.TeleportEndFailSafe());
			if (this.localPlayer) {
				// After 2 s the minimap is hidden, but only if the agent is not teleporting again.
				// Player 2 does this only when player 1 is dead or a ghost and not itself
				// teleporting.
				if (this.isPlayer == 1 && !this.teleporting) {
					yield return new WaitForSeconds(2f);
					this.gc.mainGUI.HideMinimap(true);
				}
				else if (this.isPlayer == 2 && !this.teleporting) {
					if (this.gc.playerAgent.dead || this.gc.playerAgent.ghost) {
						if (!this.gc.playerAgent.teleporting) {
							yield return new WaitForSeconds(2f);
							this.gc.mainGUI.HideMinimap(true);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets justEndedTeleport, releases the input locks a frame later, and clears teleporting.
	/// justEndedTeleport stays true across two yields. The frames after that only log the lock and
	/// teleport state.
	/// </summary>
	private System.Collections.IEnumerator TeleportEndFailSafe() {
		this.justEndedTeleport = true;
		this.melee.meleeHitbox.SetDisabled();
		yield return null;
		if (this.isPlayer > 0 && this.localPlayer) {
			this.gc.playerControl.SetCantPressGameplayButtons("Teleport", 0, this.isPlayer - 1);
			this.gc.playerControl.SetCantPressGameplayButtons("Trip", 0, this.isPlayer - 1);
			this.gc.playerControl.SetCantPressGameplayButtons("Jump", 0, this.isPlayer - 1);
			this.gc.playerControl.SetCantPressGameplayButtons("FellInHole", 0, this.isPlayer - 1);
			this.gc.playerControl.SetCantPressGameplayButtons("Charge", 0, this.isPlayer - 1);
			this.gc.playerControl.SetCantPressGameplayButtons("Bite", 0, this.isPlayer - 1);
			this.gc.playerControl.SetCantPressGameplayButtons("Frozen", 0, this.isPlayer - 1);
			this.gc.playerControl.SetCantPressGameplayButtons("Electrocuted", 0, this.isPlayer - 1);
			this.gc.playerControl.SetCantPressGameplayButtons("Dizzy", 0, this.isPlayer - 1);
			this.gc.playerControl.SetCantPressGameplayButtons("DizzyB", 0, this.isPlayer - 1);
			this.gc.playerControl.SetCantPressGameplayButtons("All", 0, this.isPlayer - 1);
		}
		this.teleporting = false;
		yield return null;
		this.justEndedTeleport = false;
		if (this.isPlayer > 0 && this.localPlayer) {
			UnityEngine.Debug.Log("Teleport End 1: " + this + this.gc.playerControl.cantPressGameplayButtonsP[this.isPlayer - 1] + this.gc.playerControl.cantPressGameplayButtons + " - " + this.teleporting + " - " + this.dead);
		}
		yield return null;
		if (this.isPlayer > 0 && this.localPlayer) {
			UnityEngine.Debug.Log("Teleport End 2: " + this + this.gc.playerControl.cantPressGameplayButtonsP[this.isPlayer - 1] + this.gc.playerControl.cantPressGameplayButtons + " - " + this.teleporting + " - " + this.dead);
		}
		yield return null;
		if (this.isPlayer > 0 && this.localPlayer) {
			UnityEngine.Debug.Log("Teleport End 3: " + this + this.gc.playerControl.cantPressGameplayButtonsP[this.isPlayer - 1] + this.gc.playerControl.cantPressGameplayButtons + " - " + this.teleporting + " - " + this.dead);
		}
		yield break;
	}

	/// <summary>
	/// Lets the overload choose the partner itself, with no specific target.
	/// </summary>
	public void TeleportToOtherPlayer() {
		this.TeleportToOtherPlayer(null);
	}

	/// <summary>
	/// Picks a partner to jump to. In co-op it is the other of the two players. In four-player or
	/// multiplayer it is specificOtherAgent, else the first other player who is neither dead nor a
	/// ghost, else any other player. Nothing happens without a playerIndicator or a partner.
	/// </summary>
	public void TeleportToOtherPlayer(Agent specificOtherAgent) {
		Agent agent = null;
		if (this.gc.coopMode) {
			if (this.isPlayer == 1) {
				agent = this.gc.playerAgent2;
			}
			else if (this.isPlayer == 2) {
				agent = this.gc.playerAgent;
			}
		}
		else if (this.gc.fourPlayerMode || this.gc.multiplayerMode) {
			agent = specificOtherAgent;
			if (agent == null) {
				for (int i = 0; i < this.gc.playerAgentList.Count; i++) {
					Agent livingPlayer = this.gc.playerAgentList[i];
					if (livingPlayer != this) {
						if (!livingPlayer.dead) {
							if (!livingPlayer.ghost) {
								agent = livingPlayer;
								break;
							}
						}
					}
				}
				if (agent == null) {
					for (int j = 0; j < this.gc.playerAgentList.Count; j++) {
						Agent anyPlayer = this.gc.playerAgentList[j];
						if (anyPlayer != this) {
							agent = anyPlayer;
							break;
						}
					}
				}
			}
		}
		if (this.playerIndicator != null) {
			if (agent != null) {
				// The indicator is placed 0.64 units above the old position before the jump. The
				// landing spot is searched 0.32 to 0.96 units from the partner.
				this.playerIndicator.tr.position = new Vector3(this.tr.position.x, this.tr.position.y + 0.64f, 0f);
				this.Teleport(this.gc.tileInfo.FindLocationNearLocation(agent.tr.position, agent, 0.32f, 0.96f, true, false), false, true);
				if (this.gc.loadComplete) {
					base.StartCoroutine(this.DisplayPlayerIndicator(3f));
				}
			}
		}
	}

	/// <summary>
	/// Returns "Yes" or a reason code. The rescue check runs first, and then the first failing
	/// check in the if/else chain wins. The mugging and cop-bot checks at the end run for ghosts
	/// too and can overwrite any earlier result. The TeleportAnytime trait skips every check except
	/// the "No" check, the hateful-agent check and the final mugging and cop-bot checks.
	/// </summary>
	public string CanTeleport(bool sayDialogue) {
		string result = "Yes";
		if (!this.statusEffects.hasTrait("TeleportAnytime")) {
			for (int i = 0; i < this.gc.agentList.Count; i++) {
				// Blocks while an employed agent is escorting a rescue quest that is neither
				// Failed nor Done, unless that agent's latest goal is DoJob. On clients the else
				// branch uses oma.rescuingForQuest instead.
				if (this.gc.agentList[i].rescueForQuest != null && this.gc.agentList[i].employer == this && this.gc.agentList[i].mostRecentGoalCode != goalType.DoJob) {
					if (this.gc.agentList[i].rescueForQuest.questStatus != "Failed" && this.gc.agentList[i].rescueForQuest.questStatus != "Done") {
						if (sayDialogue) {
							this.SayDialogue("CantTeleportRescuing");
						}
						result = "CantTeleportRescuing";
						break;
					}
				}
				else if (!this.gc.serverPlayer && this.gc.agentList[i].oma.rescuingForQuest) {
					if (this.gc.agentList[i].employer == this) {
						if (this.gc.agentList[i].mostRecentGoalCode != goalType.DoJob) {
							if (sayDialogue) {
								this.SayDialogue("CantTeleportRescuing");
							}
							result = "CantTeleportRescuing";
							break;
						}
					}
				}
			}
		}
		// Decides whether a level with a feeling counts as cleared. Killer is safe only when no
		// Robot is alive. Zombies is safe with the Zombify trait or when no living zombified agent
		// is left. Lockdown is safe when no living enforcer is left. Any other feeling stays
		// unsafe.
		bool levelIsSafe = false;
		if (this.gc.levelFeeling == "Killer") {
			levelIsSafe = true;
			for (int j = 0; j < this.gc.agentList.Count; j++) {
				if (this.gc.agentList[j].agentName == "Robot" && !this.gc.agentList[j].dead) {
					levelIsSafe = false;
				}
			}
		}
		else if (this.gc.levelFeeling == "Zombies") {
			if (this.statusEffects.hasTrait("Zombify")) {
				levelIsSafe = true;
			}
			bool zombiesRemain = false;
			for (int k = 0; k < this.gc.agentList.Count; k++) {
				if (this.gc.agentList[k].zombified && !this.gc.agentList[k].dead) {
					zombiesRemain = true;
					break;
				}
			}
			if (!zombiesRemain) {
				levelIsSafe = true;
			}
		}
		else if (this.gc.levelFeeling == "Lockdown") {
			bool enforcersRemain = false;
			for (int l = 0; l < this.gc.agentList.Count; l++) {
				if (this.gc.agentList[l].enforcer && !this.gc.agentList[l].dead) {
					enforcersRemain = true;
					break;
				}
			}
			if (!enforcersRemain) {
				levelIsSafe = true;
			}
		}
		// Cop bots are counted only for the Hacker big quest.
		bool copBotsRemain = false;
		if (this.bigQuest == "Hacker") {
			for (int m = 0; m < this.gc.agentList.Count; m++) {
				if (this.gc.agentList[m].copBot && !this.gc.agentList[m].dead) {
					copBotsRemain = true;
					break;
				}
			}
		}
		if (result == "Yes" && !this.ghost) {
			// The Hacker case speaks the shared dangerous-level line but returns its own code,
			// "CantTeleportDangerousLevel2".
			if (this.bigQuest == "Hacker" && this.oma.bigQuestObjectCount > 0 && !this.statusEffects.hasTrait("TeleportAnytime") && copBotsRemain) {
				if (sayDialogue) {
					this.SayDialogue("CantTeleportDangerousLevel");
				}
				result = "CantTeleportDangerousLevel2";
			}
			else if (this.gc.levelFeeling != string.Empty && this.gc.levelFeeling != null && (this.gc.levelFeeling != "FindBombs" || this.gc.quests.mainQuestList.Count != 0) && !levelIsSafe && !this.statusEffects.hasTrait("TeleportAnytime")) {
				if (sayDialogue) {
					this.SayDialogue("CantTeleportDangerousLevel");
				}
				result = "CantTeleportDangerousLevel";
			}
			else if (this.tr == null) {
				// A missing transform fails silently, and clearing sayDialogue also suppresses the
				// failure sound at the end.
				result = "No";
				sayDialogue = false;
			}
			else if (this.gc.tileInfo.IsIndoors(this.tr.position, false) && !this.statusEffects.hasTrait("TeleportAnytime")) {
				if (sayDialogue) {
					this.SayDialogue("CantTeleportIndoors");
				}
				result = "CantTeleportIndoors";
			}
			else if (this.gc.lockdown && !this.statusEffects.hasTrait("TeleportAnytime")) {
				if (sayDialogue) {
					this.SayDialogue("CantTeleportLockdown");
				}
				result = "CantTeleportLockdown";
			}
			else if (this.gc.levelTheme == 5 && !this.statusEffects.hasTrait("TeleportAnytime")) {
				if (sayDialogue) {
					this.SayDialogue("CantTeleportMayor");
				}
				result = "CantTeleportMayor";
			}
			else {
				for (int n = 0; n < this.gc.agentList.Count; n++) {
					if (this.gc.agentList[n].relationships.GetRel(this) == "Hateful") {
						if (!this.gc.agentList[n].dead) {
							// A hateful agent blocks only while alive, within 10.24 units (or at
							// any distance in the Tutorial), and either tripped or pursuing one of
							// the listed goals.
							if (Vector2.Distance(this.tr.position, this.gc.agentList[n].tr.position) < 10.24f || this.gc.levelType == "Tutorial") {
								if (this.gc.agentList[n].mostRecentGoal == "Battle" || this.gc.agentList[n].mostRecentGoal == "Flee" || this.gc.agentList[n].mostRecentGoal == "FleeDanger" || this.gc.agentList[n].mostRecentGoal == "Follow" || this.gc.agentList[n].mostRecentGoal == "DoJob" || this.gc.agentList[n].mostRecentGoal == "NoiseReact" || this.gc.agentList[n].mostRecentGoal == "WaitForDangerEnd" || this.gc.agentList[n].mostRecentGoal == "Investigate" || this.gc.agentList[n].mostRecentGoal == "Trip" || this.gc.agentList[n].mostRecentGoal == "RobotFollow" || this.gc.agentList[n].mostRecentGoal == "RobotClean" || this.gc.agentList[n].tripped) {
									if (sayDialogue) {
										this.SayDialogue("CantTeleportHatefulClose");
									}
									result = "CantTeleportHatefulClose";
									break;
								}
							}
						}
					}
				}
			}
		}
		// A member of the gang mugging the agent, or the cop bot accosting it, within 13.44 units
		// blocks regardless of the earlier result. The cop-bot check runs only when no mugging is
		// active.
		if (this.gangMugging != 0) {
			for (int i2 = 0; i2 < this.gc.agentList.Count; i2++) {
				Agent agent = this.gc.agentList[i2];
				if (agent.gang == this.gangMugging) {
					if (Vector2.Distance(agent.curPosition, this.curPosition) < 13.44f) {
						if (sayDialogue) {
							this.SayDialogue("CantTeleportHatefulClose");
						}
						result = "CantTeleportHatefulClose";
						break;
					}
				}
			}
		}
		else if (this.copBotAccosting != -1) {
			for (int i3 = 0; i3 < this.gc.agentList.Count; i3++) {
				Agent accostingCopBot = this.gc.agentList[i3];
				if (accostingCopBot.agentID == this.copBotAccosting) {
					if (Vector2.Distance(accostingCopBot.curPosition, this.curPosition) < 13.44f) {
						if (sayDialogue) {
							this.SayDialogue("CantTeleportHatefulClose");
						}
						result = "CantTeleportHatefulClose";
						break;
					}
				}
			}
		}
		// The failure sound plays once, whichever check failed.
		if (result != "Yes" && sayDialogue) {
			this.gc.audioHandler.Play(this, "CantDo");
		}
		return result;
	}

	/// <summary>
	/// A null object counts as "Yes". Targeting self or an object closer than 7 units fails. A
	/// ghost agent target overrides any earlier result without speaking a line, but the failure
	/// sound still plays.
	/// </summary>
	public string CanTeleportToObject(PlayfieldObject myObject, bool sayDialogue) {
		string result = "Yes";
		if (myObject == null) {
			return result;
		}
		if (myObject == this) {
			if (sayDialogue) {
				this.SayDialogue("CantTeleportToSelf");
			}
			result = "CantTeleportToSelf";
		}
		else if (Vector2.Distance(myObject.tr.position, this.tr.position) < 7f) {
			if (sayDialogue) {
				this.SayDialogue("CantTeleportTooCloseObject");
			}
			result = "CantTeleportTooCloseObject";
		}
		if (myObject.playfieldObjectType == "Agent" && myObject.playfieldObjectAgent.ghost) {
			result = "CantTeleportGhost";
		}
		if (result != "Yes" && sayDialogue) {
			this.gc.audioHandler.Play(this, "CantDo");
		}
		return result;
	}

	/// <summary>
	/// Searches widening rings around myLocation: 0.32–3, then 3–7, 7–11 and 11–15 units. A search
	/// result equal to the input position is treated as "nothing found" and moves to the next ring.
	/// </summary>
	public Vector2 FindTeleportLocation(Vector3 myLocation, string myDir) {
		bool foundLocation = false;
		int attempts = 0;
		Vector2 result = Vector2.zero;
		do {
			result = this.gc.tileInfo.FindLocationNearLocation(myLocation, null, 0.32f, 3f, true, true);
			if (result.x == myLocation.x && result.y == myLocation.y) {
				result = this.gc.tileInfo.FindLocationNearLocation(myLocation, null, 3f, 7f, true, true);
				if (result.x == myLocation.x && result.y == myLocation.y) {
					result = this.gc.tileInfo.FindLocationNearLocation(myLocation, null, 7f, 11f, true, true);
					if (result.x == myLocation.x && result.y == myLocation.y) {
						result = this.gc.tileInfo.FindLocationNearLocation(myLocation, null, 11f, 15f, true, true);
					}
				}
			}
			// With "S", a spot must lie more than 1 unit below and within 2 units horizontally.
			// For example, from (10,10) the spot (10.5, 8.7) passes because 8.7 < 9 and 8 < 10.5 <
			// 12. "N" mirrors this upward. Any other non-empty direction never passes.
			if (myDir != string.Empty) {
				if (myDir == "S") {
					if (result.y < myLocation.y - 1f && result.x > myLocation.x - 2f && result.x < myLocation.x + 2f) {
						foundLocation = true;
					}
				}
				else if (myDir == "N" && result.y > myLocation.y + 1f && result.x > myLocation.x - 2f && result.x < myLocation.x + 2f) {
					foundLocation = true;
				}
			}
			else {
				foundLocation = true;
			}
			attempts++;
		}
		while (!foundLocation && attempts < 50);
		return result;
	}

	/// <summary>
	/// Runs the checks in order: the agent's own teleport ability, the partner's in full
	/// split-screen co-op, and then the target. Only if all of them pass does it compute the
	/// landing spot and teleport.
	/// </summary>
	public void TeleportToObject(PlayfieldObject myObject) {
		if (this.CanTeleport(true) == "Yes") {
			bool otherCanTeleport = true;
			if (this.gc.splitScreenMode == "Full") {
				if (this.gc.coopMode) {
					Agent agent = this.gc.playerAgent2;
					if (this.isPlayer == 2) {
						agent = this.gc.playerAgent;
					}
					// The partner's check also speaks its own dialogue, because sayDialogue is
					// passed as true.
					if (agent.CanTeleport(true) != "Yes") {
						otherCanTeleport = false;
					}
				}
			}
			if (otherCanTeleport) {
				if (this.CanTeleportToObject(myObject, true) == "Yes") {
					Vector2 targetPos = Vector2.zero;
					// Real objects use startingPosition. A zero vector means "unset", so the code
					// falls back to the transform, which also applies to a real object that starts
					// exactly at the origin.
					if (myObject.isObjectReal) {
						targetPos = myObject.startingPosition;
					}
					if (targetPos == Vector2.zero) {
						targetPos = myObject.tr.position;
					}
					TileData tileData = this.gc.tileInfo.GetTileData(targetPos);
					string myDir = string.Empty;
					// The search looks north of the starting point and south of the exit.
					if (myObject == this.gc.startingPoint) {
						myDir = "N";
					}
					else if (myObject == this.gc.exitPoint) {
						myDir = "S";
					}
					// tileData was read at the original target, so the door search uses that
					// tile's chunk.
					if (this.gc.tileInfo.IsIndoors(targetPos)) {
						targetPos = this.FindClosestDoor(tileData.chunkID, targetPos);
					}
					Vector2 teleportPos = this.FindTeleportLocation(targetPos, myDir);
					// The Tutorial generator uses fixed landing coordinates instead of the search.
					if (this.gc.levelType == "Tutorial" && myObject.objectName == "Generator") {
						teleportPos = new Vector2(47.3f, 66.2f);
					}
					this.Teleport(teleportPos, true, false);
					// In co-op and four-player modes, TeleportMultiple also receives the same
					// landing position.
					if (this.gc.coopMode || this.gc.fourPlayerMode) {
						this.TeleportMultiple(teleportPos);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the nearest outside door of the given chunk, taken from the object list that
	/// includes destroyed objects. It falls back to originalPos in the Tutorial, when the chunk has
	/// no outside door, or when every door is 9999 or more units away.
	/// </summary>
	public Vector2 FindClosestDoor(int chunkID, Vector2 originalPos) {
		if (this.gc.levelType == "Tutorial") {
			return originalPos;
		}
		List<ObjectReal> list = new List<ObjectReal>();
		for (int i = 0; i < this.gc.objectRealListWithDestroyed.Count; i++) {
			ObjectReal objectReal = this.gc.objectRealListWithDestroyed[i];
			if (objectReal.objectName == "Door" && objectReal.startingChunk == chunkID) {
				list.Add(objectReal);
			}
		}
		if (list.Count > 0) {
			float closestDistance = 9999f;
			ObjectReal closestDoor = null;
			for (int j = 0; j < list.Count; j++) {
				// The cast assumes every object named "Door" is a Door.
				Door door = (Door)list[j];
				if (door.outsideDoor) {
					float distance = Vector2.Distance(originalPos, door.tr.position);
					if (distance < closestDistance) {
						closestDistance = distance;
						closestDoor = door;
					}
				}
			}
			if (closestDoor != null) {
				return closestDoor.tr.position;
			}
		}
		return originalPos;
	}
}
