/*
 * Handles an agent dropping into a hole. FallInHole hides and disables the agent at once, adds one
 * to the hole's agentsInHole count, and starts AgentFell, which waits 1.5 seconds and then decides
 * the outcome. A player still in the level loses health; if still alive, the player is restored
 * and placed back at the last land position. Any other active agent is killed, and its keys are
 * dropped near the nearest player. The agentsInHole counter is shared by both methods and decides
 * whether trap doors close.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using UnityEngine.Networking;
using UnityEngine.UI;
using Object = System.Object;

public partial class Agent : PlayfieldObject {
	/// <summary>
	/// AgentFell switches these flags and components back on only for a surviving player. The
	/// increment of agentsInHole is undone by the decrement in AgentFell after the delay.
	/// </summary>
	public void FallInHole(Hole myHole)
	{
		fellInHole = true;
		fellInHoleLocal = true;
		myHole.agentsInHole++;
		fakeDead = true;
		bulletsCanPass = true;
		meleeCanPass = true;
		GetComponent<Rigidbody2D> ().isKinematic = true;
		agentCollider.enabled = false;
		EnableHitboxes (false);
		agentItemColliderTr.GetComponent<BoxCollider2D> ().enabled = false;
		if (gc.consoleVersion == false) {
			EnableMouseboxes (false);
		}
		disappeared = true;
		agentSpriteTransform.gameObject.SetActive (false);
		agentHitboxScript.shadowGO.SetActive (false);
		if (lightReal != null) {
			lightReal.gameObject.SetActive (false);
		}
		gun.enabled = false;
		melee.enabled = false;
		bodyVanished = true;
		gc.audioHandler.Play (this, "FallInHole");
		// The as-cast gives null when the hole's playfieldObject is not a TrapDoor, which skips
		// the trap door closing later.
		StartCoroutine (AgentFell (myHole, myHole.playfieldObject as TrapDoor));
	}

	private IEnumerator AgentFell(Hole myHole, TrapDoor trapDoor)
	{
		Agent agent = this;
		if (agent.isPlayer>0) {
			Debug.Log ("AgentFell: "+agent+" - "+agent.health);
		}
		// This is read before the delay. An agent already at zero health that will resurrect takes
		// no fall damage and gets no respawn effect.
		bool tookDamage=true;
		if (agent.health <= 0 && agent.resurrect) {
			tookDamage=false;
		}
		yield return new WaitForSeconds (1.5f);
		if (myHole != null) {
			myHole.agentsInHole--;
		}

		// Players who finished the level, and all non-players, take the else branch below.
		if (agent.isPlayer > 0 && agent.finishedLevel == false) {
			Debug.Log ("AgentFell2: "+agent+" - "+agent.health);
			if (agent.health > 0) {
				agent.deathMethod = "FellInHole";
				agent.deathKiller = "Self";
			}
			// A fall costs 30 health, or 15 under the LowHealth challenge. For example, a player
			// at 40 drops to 10, or to 25 with the challenge.
			if (tookDamage) {
				if (agent.gc.challenges.Contains ("LowHealth")) {
					agent.statusEffects.ChangeHealth (-15f);
				} else {
					agent.statusEffects.ChangeHealth (-30f);	
				}
			}
			agent.fakeDead = false;
			if (agent.ghost) {
				agent.SetOverHole (false);
				agent.fellInHole = false;
				agent.fellInHoleLocal = false;
			}
			// Restoring the player needs health above zero after the damage and a game that is not
			// over; otherwise the agent stays hidden.
			if (agent.health > 0 && agent.gc.mainGUI.questNotification.gameIsOver==false) {
				agent.bulletsCanPass = false;
				agent.meleeCanPass = false;
				agent.GetComponent<Rigidbody2D> ().isKinematic = false;
				agent.EnableColliderIfPossible ();
				EnableHitboxes (true);
				agent.agentItemColliderTr.GetComponent<BoxCollider2D> ().enabled = true;
				if (agent.gc.consoleVersion == false) {
					agent.EnableMouseboxes (true);
				}
				agent.disappeared = false;
				agent.agentSpriteTransform.gameObject.SetActive (true);
				agent.agentHitboxScript.wholeBodyAnim.gameObject.SetActive (false);
				agent.agentHitboxScript.shadowGO.SetActive (true);
				if (gc.coopMode == true || gc.fourPlayerMode == true || gc.multiplayerMode == true) {
					if (agent.isPlayer > 0 && agent.playerIdentifier != null) {
						agent.playerIdentifier.SetActive (true);
					}
				}
				if (agent.lightReal != null) {
					agent.lightReal.gameObject.SetActive (true);
				}
				agent.gun.enabled = true;
				agent.melee.enabled = true;
				agent.dead = false;
				agent.bodyVanished = false;
				agent.wholeBody.transform.Find ("WholeBodyContainer").transform.localScale = Vector3.one;

				agent.SetOverHole (false);
				agent.fellInHole = false;
				agent.fellInHoleLocal = false;
				// Trap doors close only when no agent is left in this hole. The server walks the
				// switch floor's own traps, while other machines scan every object named TrapDoor.
				// Any exception is logged, so the rest of the respawn still runs.
				try {
					if (trapDoor != null && myHole != null) {
						if (agent.gc.serverPlayer) {
							for (int i = 0; i < trapDoor.switchFloor.myTraps.Count; i++) {
								TrapDoor trapDoorSingle = (TrapDoor)trapDoor.switchFloor.myTraps [i];
								if (trapDoorSingle.opened) {
									if (myHole.agentsInHole == 0) {
										trapDoorSingle.CloseTrapDoor ();
									}
								}
							}
						} else {
							for (int i = 0; i < agent.gc.objectRealList.Count; i++) {
								if (agent.gc.objectRealList [i].objectName == "TrapDoor") {
									TrapDoor trapDoorSingle = (TrapDoor)agent.gc.objectRealList [i];
									if (trapDoorSingle.opened) {
										if (myHole.agentsInHole == 0) {
											trapDoorSingle.CloseTrapDoor ();
										}
									}
								}
							}
						}
					}
				} catch {
					Debug.LogError ("Trap Door FellInHole Error");
				}
				// When the last land position is a hole tile or overlaps a hole, a nearby location
				// is searched for instead of reusing it.
				if (agent.gc.tileInfo.GetTileData (agent.mostRecentLandPos2).hole) {
					agent.tr.position = agent.gc.tileInfo.FindLocationNearLocation (agent.mostRecentLandPos2, agent, 2f, 5f, true, false);
				} else if(agent.gc.tileInfo.IsOverlapping(agent.mostRecentLandPos2, "Hole"))
				{
					agent.tr.position = agent.gc.tileInfo.FindLocationNearLocation (agent.mostRecentLandPos2, agent, 2f, 5f, true, false);
				}
				else{
					agent.tr.position = agent.mostRecentLandPos2;
				}

				if (tookDamage)
				{
					agent.gc.spawnerMain.SpawnParticleEffect ("Spawn", agent.tr.position, 0f);
					agent.gc.audioHandler.Play (agent, "SpawnOnClients");
				}
			}
		} else if (agent.go != null) {
			if (agent.go.activeSelf) {
				if (agent.health > 0) {
					agent.deathMethod = "FellInHole";
					agent.deathKiller = "Self";
				}
				// The last agent that hit this one gets the kill. The -2000 change is applied only
				// while health is above zero.
				agent.justHitByAgent2 = agent.lastHitByAgent;
				if (agent.health > 0) {
					agent.statusEffects.ChangeHealth (-2000f);
				}
				agent.fakeDead = false;
				if (agent.butlerBot) {
					agent.gc.butlerBotList.Remove (agent);
					agent.gc.spawnerMain.SpawnButlerBot ();
				}
				for (int i = 0; i < agent.inventory.InvItemList.Count; i++) {
					InvItem invItem = agent.inventory.InvItemList [i];
					// Keys, key cards and safe combinations respawn beside the nearest player who
					// is neither dead nor a ghost. If no player qualifies, they go to
					// gc.playerAgent.
					if (invItem.invItemName == "Key" || invItem.invItemName == "KeyCard" || invItem.invItemName == "SafeCombination") {
						float distance = 1000000f;
						Agent player = agent.gc.playerAgent;
						for (int i2 = 0; i2 < agent.gc.playerAgentList.Count; i2++) {
							if (Vector2.Distance (agent.gc.playerAgentList [i2].tr.position, agent.tr.position) < distance && !agent.gc.playerAgentList [i2].dead && !agent.gc.playerAgentList [i2].ghost) {
								player = agent.gc.playerAgentList [i2];
								distance = Vector2.Distance (player.tr.position, agent.tr.position);
							}
						}
						Item item = agent.gc.spawnerMain.SpawnItem (agent.gc.tileInfo.FindLocationNearLocation (player.tr.position, player, .32f * 1f, .96f * 1f, true, false), invItem);
						item.SetCantPickUp (false);
						agent.gc.spawnerMain.SpawnParticleEffect ("Spawn", item.tr.position, 0f);
						agent.gc.audioHandler.Play (item, "Spawn");
						item.StartCoroutine (item.EnableCollidersAgain ());
					}
				}
			}
		}
	}
}
