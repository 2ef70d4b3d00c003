/*
 * Runs an agent's per-frame late update and three coroutines that place, reveal or move an agent.
 * AgentLateUpdate first refreshes the cached position and tile data (curPosLateUpdate,
 * curTileData). Every later step reads that cached data: water entry and exit, nudging or jumping
 * off water edges, effects taken from water contents, ice physics, recovery from being stuck in
 * walls, water damage for copBot or killerRobot agents, and sprite placement. On the host it also
 * pushes opponent, employer and following changes into oma's network IDs. justLanded is cleared
 * partway through each pass, so only the frame right after a landing sees it set.
 */
#pragma warning disable 0108
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

public partial class Agent : PlayfieldObject
{
	/// <summary>
	/// Static, so every Agent instance shares one count.
	/// </summary>
	public static int gangCount = 0;

	public void AgentLateUpdate ()
	{
		// Later steps can move the agent and update this value together with tr.position. The
		// final value is stored in previousPositionTick near the end.
		curPosLateUpdate = (Vector2)tr.position;
		overWall = false;
		// The server reads the death flag from oma._dead. Clients use their local dead field.
		bool myDeadBool = oma._dead;

		if (!gc.serverPlayer)
		myDeadBool = dead;

		// The tile lookup runs only for active or dead agents, only when slowAIWait is 0 or
		// agentActive is set, and only if the position changed since the last lookup. Otherwise
		// curTileData keeps its older value.
		if (brain.active || myDeadBool) {
			if (brainUpdate.slowAIWait == 0 || agentActive) {
				if (curPosLateUpdate != previousPosTileDataCheck) {
					previousPosTileDataCheck = curPosLateUpdate;
					curTileData = gc.tileInfo.GetTileDataAndNearWater (this, curPosLateUpdate);
					curChunk = curTileData.chunkID;
					curOwnerTile = curTileData.owner;
				}
			}
		}

		// Object agents skip everything below, including water, wall and sprite handling.
		if (objectAgent)
		return;

		bool oldUnderWater = oma._underWater;

		if (!gc.serverPlayer)
		oldUnderWater = underWater;

		// SetLightBrightness runs only when the counter is 0. The counter runs 0,1,2,3 and then
		// resets, so the call comes every 4th frame. With consoleVersion it runs 0,1 and resets,
		// so the call comes every 2nd frame.
		if (hasLight && onCamera && !objectAgent) {
			if (lightBrightnessTiming == 0) {
				SetLightBrightness(myDeadBool);
			}

			lightBrightnessTiming++;

			if ((lightBrightnessTiming > 1 && gc.consoleVersion) || (lightBrightnessTiming > 3)) {
				lightBrightnessTiming = 0;
			}
		}

		// Only gates the edge-probing branch below. It is turned off for player ghosts, for agents
		// that are neither near water nor under water, and, in multiplayer, for agents this
		// machine does not simulate or whose brain is inactive.
		bool safeToCheckWater = true;

		if (ghost && isPlayer != 0) {
			safeToCheckWater = false;
		}

		if (!nearWater && !oldUnderWater) {
			safeToCheckWater = false;
		}

		if (gc.multiplayerMode) {
			if (gc.serverPlayer && isPlayer != 0 && !localPlayer && !combat.clientBattle) {
				safeToCheckWater = false;
			}

			if (!gc.serverPlayer && !localPlayer && !combat.clientBattle) {
				safeToCheckWater = false;
			}

			if (!brain.active) {
				safeToCheckWater = false;
			}
		}

		// Dead agents, and agents a client does not own that are not jumping or in clientBattle,
		// only mirror water state changes. Player ghosts skip the hitbox calls but still get
		// SetOverHole.
		if (myDeadBool || (!gc.serverPlayer && !localPlayer && !jumped && !combat.clientBattle)) {
			if (curTileData.water && !oldUnderWater) {
				if (!ghost || isPlayer == 0) {
					agentHitboxScript.EnterWater();
				}

				SetOverHole (true);
			} else if (!curTileData.water && oldUnderWater) {
				if (!ghost || isPlayer == 0) {
					agentHitboxScript.ExitWater();
				}

				SetOverHole (false);
			}
		} else if (safeToCheckWater) {
			// Probes tiles 0.32 away: forwards at y-0.32, right at x-0.32 and left at x+0.32.
			TileData forwardsTileData = gc.tileInfo.GetTileData (new Vector3 (curPosLateUpdate.x, curPosLateUpdate.y - 0.32f, 0));
			TileData rightTileData = gc.tileInfo.GetTileData (new Vector3 (curPosLateUpdate.x - 0.32f, curPosLateUpdate.y, 0));
			TileData leftTileData = gc.tileInfo.GetTileData (new Vector3 (curPosLateUpdate.x + 0.32f, curPosLateUpdate.y, 0));

			// Under water, the forwards probe moves to y-0.48. The first dry tile in the order
			// forwards, current, right, left picks the response. On the landing frame the agent
			// shifts 0.32; on other frames it calls Jump(). For example, at y=5.0 with a dry tile
			// at y=4.52 and justLanded set, the agent moves to y=5.32.
			if (oldUnderWater && !jumped && !Tripped()) {
				forwardsTileData = gc.tileInfo.GetTileData (new Vector3 (curPosLateUpdate.x, curPosLateUpdate.y - 0.48f, 0));

				if (!forwardsTileData.water) {
					if (justLanded) {
						curPosLateUpdate = new Vector3 (curPosLateUpdate.x, curPosLateUpdate.y + 0.32f);
						tr.position = curPosLateUpdate;
					} else {
						Jump();
					}
				} else if (!curTileData.water) {
					if (justLanded) {
						curPosLateUpdate = new Vector3 (curPosLateUpdate.x, curPosLateUpdate.y - 0.32f);
						tr.position = curPosLateUpdate;
					} else {
						Jump();
					}
				} else if (!rightTileData.water) {
					if (justLanded) {
						curPosLateUpdate = new Vector3 (curPosLateUpdate.x + 0.32f, curPosLateUpdate.y);
						tr.position = curPosLateUpdate;
					} else {
						Jump();
					}
				} else if (!leftTileData.water) {
					if (justLanded) {
						curPosLateUpdate = new Vector3 (curPosLateUpdate.x - 0.32f, curPosLateUpdate.y);
						tr.position = curPosLateUpdate;
					} else {
						Jump();
					}
				}
			} else if (!jumped && !Tripped()) {
				if (forwardsTileData.water) {
					if (justLanded) {
						curPosLateUpdate = new Vector3 (curPosLateUpdate.x, curPosLateUpdate.y + 0.32f);
						tr.position = curPosLateUpdate;
					} else {
						Jump();
					}
				} else if (curTileData.water) {
					if (justLanded) {
						curPosLateUpdate = new Vector3 (curPosLateUpdate.x, curPosLateUpdate.y - 0.32f);
						tr.position = curPosLateUpdate;
					} else {
						Jump();
					}
				} else if (rightTileData.water) {
					if (justLanded) {
						curPosLateUpdate = new Vector3 (curPosLateUpdate.x + 0.32f, curPosLateUpdate.y);
						tr.position = curPosLateUpdate;
					} else {
						Jump();
					}
				} else if (leftTileData.water) {
					if (justLanded) {
						curPosLateUpdate = new Vector3 (curPosLateUpdate.x - 0.32f, curPosLateUpdate.y);
						tr.position = curPosLateUpdate;
					} else {
						Jump();
					}
				}
			}
		}

		// Water contents are applied only to a live, non-ghost, non-hologram, non-object agent
		// with an active brain that was already under water at the start of this frame.
		if (oldUnderWater && !myDeadBool && !ghost && !objectAgent && !hologram && brain.active) {
			bool insideSyringe = false;

			if (curTileData.waterReal != null) {
				// insideSyringe becomes true as soon as any content exists, which turns off the
				// WaterCannon refill below.
				foreach (string curContent in curTileData.waterReal.syringeContents) {
					insideSyringe = true;
					bool hasThisStatusEffect = false;

					for (int i = 0; i < statusEffects.StatusEffectList.Count; i ++) {
						StatusEffect sc = statusEffects.StatusEffectList [i];

						if (sc.statusEffectName ==  curContent) {
							hasThisStatusEffect = true;
						}
					}

					// preventStatusEffects blocks the effect, but the water pistol fill further
					// down still runs.
					if (preventStatusEffects) {
						hasThisStatusEffect = true;
					}

					if (!hasThisStatusEffect) {
						// After a new effect is added, every syringe content in this water is
						// identified, not only the current one.
						statusEffects.AddStatusEffectSpecial (curContent, null, curTileData.waterReal.causerAgent);

						if (curTileData.waterReal != null) {
							for (int i = 0; i < curTileData.waterReal.syringeContents.Count; i ++) {
								statusEffects.IdentifySyringe (curTileData.waterReal.syringeContents[i]);
							}
						}
					}

					if (isPlayer != 0) {
						InvItem foundItem = inventory.FindItem("WaterPistol");

						if (foundItem != null) {
							if (localPlayer) {
								if (!foundItem.isWeapon && curTileData.waterReal != null) {
									// The fill always uses the first content in the list,
									// whichever content the loop is on.
									foundItem.itemFunctions.AddToWaterPistol(foundItem, this, curTileData.waterReal.syringeContents[0], true, true);
								}
							} else {
								// For agents not local to this machine, the RPC is sent at most
								// about once per second, because fillWaterPistolClientTime counts
								// down by deltaTime. It is also sent at once on a landing frame.
								if (fillWaterPistolClientTime <= 0 || justLanded) {
									objectMult.CallRpcFillWaterPistol (curTileData.waterReal.syringeContents[0]);
									fillWaterPistolClientTime = 1;
								} else {
									fillWaterPistolClientTime -= Time.deltaTime;
								}
							}
						}
					}
				}

				// Same handling as the syringe loop, except that this loop adds nothing while
				// recentlyAddedStatusEffect is true.
				foreach (string curContent in curTileData.waterReal.effectContents) {
					insideSyringe = true;
					bool hasThisStatusEffect = false;

					for (int i = 0; i < statusEffects.StatusEffectList.Count; i ++) {
						StatusEffect sc = statusEffects.StatusEffectList [i];

						if (sc.statusEffectName ==  curContent) {
							hasThisStatusEffect = true;
						}
					}

					if (preventStatusEffects) {
						hasThisStatusEffect = true;
					}

					if (recentlyAddedStatusEffect) {
						hasThisStatusEffect = true;
					}

					if (!hasThisStatusEffect) {
						// On the host, a remote player gets the effect by RPC, and the
						// RecentlyAddedStatusEffect coroutine is started at the same time. Other
						// agents get the effect added directly.
						if (gc.multiplayerMode && gc.serverPlayer && playerColor != 0 && !localPlayer) {
							objectMult.CallRpcAddStatusEffectSpecial (curContent, objectNetID, true, NetworkInstanceId.Invalid, false);
							StartCoroutine (RecentlyAddedStatusEffect());
						} else {
							statusEffects.AddStatusEffectSpecial (curContent, null, curTileData.waterReal.causerAgent);
						}
					}

					if (isPlayer != 0) {
						InvItem foundItem = inventory.FindItem("WaterPistol");

						if (foundItem != null) {
							if (localPlayer) {
								if (!foundItem.isWeapon && curTileData.waterReal != null) {
									foundItem.itemFunctions.AddToWaterPistol(foundItem, this, curTileData.waterReal.effectContents[0], true, true);
								}
							} else {
								if (fillWaterPistolClientTime <= 0 || justLanded) {
									objectMult.CallRpcFillWaterPistol (curTileData.waterReal.effectContents[0]);
									fillWaterPistolClientTime = 1;
								} else {
									fillWaterPistolClientTime -= Time.deltaTime;
								}
							}
						}
					}
				}
			}

			// In water with no contents, an equipped WaterCannon is refilled to initCount on every
			// frame the agent stays there.
			if (statusEffects.hasSpecialAbility ("WaterCannon") && !insideSyringe && inventory.equippedSpecialAbility != null) {
				inventory.equippedSpecialAbility.invItemCount = inventory.equippedSpecialAbility.initCount;
			}
		}

		if (curTileData != null) {
			if (curTileData.water) {
				// This is set on every frame the agent is over water, not only on entry.
				SetOverHole (true);
			}

			if (curTileData.dangerousToWalk || curTileData.hole || curTileData.conveyorBelt || curTileData.incinerator || curTileData.futureHole) {
				overDanger = true;
			} else {
				overDanger = false;
			}

			// SetPhysics runs only on a transition, once into Ice and once back to Normal. Ghosts
			// always fall back to Normal.
			if (curTileData.ice && !onIce && !ghost) {
				onIce = true;
				movement.SetPhysics ("Ice");
			} else if (!curTileData.ice || ghost) {
				if (onIce) {
					onIce = false;
					movement.SetPhysics ("Normal");
				}
			}

			// Cleared here, after both nudge branches have read it, so it lasts a single pass.
			justLanded = false;

			// The wall check runs on the server for NPCs and local players, and on clients only
			// for local players. In debug mode, players are excluded.
			if (!gc.debugMode || isPlayer == 0) {
				if (gc.serverPlayer || localPlayer) {
					if (!gc.serverPlayer || isPlayer == 0 || localPlayer) {
						// A LockdownWall is checked even while brainUpdate.collidersEnabled is
						// false. If the colliders are off and the wall is not a LockdownWall,
						// timeInWall keeps its value.
						if (brainUpdate.collidersEnabled || curTileData.wallMaterial == wallMaterialType.LockdownWall) {
							if (curTileData.wallMaterial != wallMaterialType.None && !curTileData.destroyedWall) {
								if (curTileData.wallMaterial == wallMaterialType.Normal || curTileData.wallMaterial == wallMaterialType.Border || 
									curTileData.wallMaterial == wallMaterialType.Wood || curTileData.wallMaterial == wallMaterialType.Steel || 
									curTileData.wallMaterial == wallMaterialType.Glass || curTileData.wallMaterial == wallMaterialType.LockdownWall) {
									bool addInWall = false;

									// A destroyed window on the tile at posY-1 means the agent is
									// not counted as inside the wall. The posY != 0 guard keeps
									// the index from going below 0.
									if (curTileData.posY != 0) {
										if (gc.tileInfo.tileArray [curTileData.posX, curTileData.posY - 1].destroyedWindow) {
											addInWall = true;
										}
									}

									if (!addInWall) {
										overWall = true;

										if (!ghost) {
											if (curTileData.wallMaterial != wallMaterialType.LockdownWall || curTileData.lockdownWallJustWentUp) {
												// timeInWall counts frames. The limit is 5 frames
												// (60 for Border walls) divided by timeScale; for
												// example, at timeScale 0.5 a normal wall allows 10
												// frames. Once past the limit, the agent snaps to
												// mostRecentLandPosLight2, unless that value is
												// still Vector3.zero.
												timeInWall++;

												if (Time.timeScale != 0) {
													int timeInWallTime = 5;

													if (curTileData.wallMaterial == wallMaterialType.Border) {
														timeInWallTime = 60;
													}

													if (timeInWall >= timeInWallTime * (1/Time.timeScale) && mostRecentLandPosLight2 != Vector3.zero) {
														tr.position = mostRecentLandPosLight2;
														curPosLateUpdate = mostRecentLandPosLight2;
													}
												}
											}
										}
									}
								} else {
									// Any other wall material, no wall, or a destroyed wall resets
									// the frame counter.
									timeInWall = 0;
								}
							} else {
								timeInWall = 0;
							}
						}
					}
				}
			}

			// Water damage is simulated only where the agent is controlled. timeInWater collects
			// seconds. After more than 1 second, the last-hit references are cleared, so the death
			// is recorded as Water by Nature, and health drops by 2 in deep water (1 under the
			// LowHealth challenge) or by 1 in spilled water.
			if (copBot || killerRobot) {
				if ((localPlayer || (gc.serverPlayer && isPlayer == 0)) && !dead) {
					if (oldUnderWater) {
						timeInWater += Time.deltaTime;

						if (Time.timeScale != 0 && timeInWater > 1) {
							lastHitByAgent = null;
							justHitByAgent2 = null;

							if (!dead) {
								deathMethod = "Water";
								deathKiller = "Nature";
							}

							if (gc.challenges.Contains ("LowHealth")) {
								statusEffects.ChangeHealth (-1);
							} else {
								statusEffects.ChangeHealth (-2);
							}

							gc.audioHandler.Play(this, "WithdrawalDamage");
							timeInWater = 0;
						}
					} else if (curTileData.spillWater) {
						timeInWater += Time.deltaTime;

						if (Time.timeScale != 0 && timeInWater > 1) {
							lastHitByAgent = null;
							justHitByAgent2 = null;

							if (!dead) {
								deathMethod = "Water";
								deathKiller = "Nature";
							}

							if (gc.challenges.Contains ("LowHealth")) {
								statusEffects.ChangeHealth (-1);
							} else {
								statusEffects.ChangeHealth (-1);
							}

							gc.audioHandler.Play (this, "WithdrawalDamage");
							timeInWater = 0;
						}
					}
				}
			}
		}

		if (!objectAgent) {
			// Rotations are reset only when they are not already identity, for agents on camera,
			// in battle, or before loading has fully finished.
			if (onCamera || mostRecentGoalCode == goalType.Battle || !gc.loadCompleteReally) {
				if (agentSpriteContainer.rotation != Quaternion.identity) {
					agentSpriteContainer.rotation = Quaternion.identity;
					agentSpriteTransform.rotation = Quaternion.identity;
					agentItemColliderTr.rotation = Quaternion.identity;

					if (!gc.consoleVersion) {
						agentMouseBoxTr.rotation = Quaternion.identity;
					}

					if (isPlayer > 0) {
						interactionHelper.tr.rotation = Quaternion.identity;
					}
				}
			}
		}

		// Saved after any nudge or wall snap, so this holds the final position of the frame.
		previousPositionTick = curPosLateUpdate;

		if (!objectAgent && onCamera) {
			// Any exception inside this block is swallowed, and sprite placement is skipped for
			// that frame.
			try {
				float xPanic = 0;
				float yPanic = 0;

				// Lunging, being bitten, about to combust or electrocuted makes the sprite shake
				// by up to ±0.04 on each axis. Dead, zombified, frozen or arrested agents and a
				// paused game get no shake.
				if (objectMult.chargingSpecialLunge || objectMult.gettingBitByAgent != null || aboutToCombust || electrocuted) {
					if (!myDeadBool && !zombified && !frozen && !hasGettingArrestedByAgent && Time.timeScale != 0) {
						xPanic = Random.Range (-0.04f, 0.04f);
						yPanic = Random.Range (-0.04f, 0.04f);
					}
				}

				// The y value adds 0.08 plus localScale.x/3 - 0.33333, which is about 0 at scale 1
				// and 0.333 at scale 2. z equals -2 + (y - height*0.16)/1000; for example, y=10
				// with height 0 gives z = -1.99.
				Vector3 newSpriteContainerPos = new Vector3 (curPosLateUpdate.x + xPanic, curPosLateUpdate.y + 0.08f + yPanic + (agentSpriteTransform.localScale.x / 3 - 0.33333f), -2 + (((curPosLateUpdate.y - (curTileData.height * 0.16f)) * 100) / 100000));
				agentSpriteContainer.position = newSpriteContainerPos;

				if (!gc.consoleVersion) {
					// When the sprite is scaled above 1, the mouse box copies the sprite's offset
					// and scale. Otherwise it goes back to scale one with no scale offset. Its z
					// position is always kept.
					if (agentSpriteTransform.localScale.x > 1) {
						agentMouseBoxTr.position = new Vector3 (curPosLateUpdate.x + xPanic, curPosLateUpdate.y + 0.08f + yPanic + (agentSpriteTransform.localScale.x / 3 - 0.33333f), agentMouseBoxTr.position.z);
						agentMouseBoxTr.localScale = agentSpriteTransform.localScale;
					} else {
						agentMouseBoxTr.position = new Vector3 (curPosLateUpdate.x + xPanic, curPosLateUpdate.y + 0.08f + yPanic, agentMouseBoxTr.position.z);
						agentMouseBoxTr.localScale = Vector3.one;
					}
				}
			} catch {
			}
		}

		if (!objectAgent) {
			if (onCamera || gc.multiplayerMode) {
				if (gc.loadComplete && !myDeadBool) {
					if (brain.active || !gc.serverPlayer) {
						SetImageAngle ();
					}
				}
			}
		}

		// Runs on the host for NPCs only. Each reference is compared with its previous value, so
		// the network ID is written only on a change, and set to Invalid when the reference is
		// null.
		if (gc.multiplayerMode && gc.serverPlayer && isPlayer == 0) {
			if (opponent != previousOpponent) {
				SetPreviousOpponent (opponent);

				if (opponent == null) {
					oma.NetworkopponentID = NetworkInstanceId.Invalid;
				} else {
					oma.NetworkopponentID = opponent.objectNetID;
				}
			}

			if (employer != previousEmployer) {
				previousEmployer = employer;

				if (employer == null) {
					oma.NetworkemployerID = NetworkInstanceId.Invalid;
				} else {
					oma.NetworkemployerID = employer.objectNetID;
				}
			}

			if (following != previousFollowing) {
				previousFollowing = following;

				if (following == null) {
					oma.NetworkfollowingID = NetworkInstanceId.Invalid;
				} else {
					oma.NetworkfollowingID = following.objectNetID;
				}
			}
		}
	}

	/// <summary>
	/// The parameters are the flag values seen at spawn. After waiting up to two frames for
	/// loadCompleteEarly, each flag that was false then but is now true on oma gets its effect
	/// applied once.
	/// </summary>
	IEnumerator SpawnSyncvarsFailSafe (bool myHostPlayer, bool myNotReadyToEnterLevel, bool myHidden, bool myEffectsOnSpawn)
	{
		if (!gc.loadCompleteEarly)
		yield return null;
		if (!gc.loadCompleteEarly)
		yield return null;
		if (!myHostPlayer && oma.hostPlayer) {
			gc.hostPlayer = this;
		}

		// A failure here is logged as an error, and the remaining checks still run.
		try {
			if (!myNotReadyToEnterLevel && oma.notReadyToEnterLevel) {
				SetInvisible(true);
				statusEffects.Disappear(true);
			}
		} catch {
			Debug.LogError ("Agent Initialization Error 3");
		}

		if (!myHidden && oma.hidden) {
			agentHitboxScript.shadow.GetComponent<MeshRenderer>().enabled = false;
		}

		if (!myEffectsOnSpawn && oma.effectsOnSpawn && playerColor == 0) {
			SpawnParticleEffect ("Spawn", tr.position);
			gc.audioHandler.Play (this, "Spawn");
		}
	}

	/// <summary>
	/// Plays the leaving effects at the current position, waits, moves the agent to pos, waits
	/// again, then plays the arrival effects and unlocks input.
	/// </summary>
	IEnumerator TeleportEffectsStart (Vector3 pos)
	{
		Debug.Log ("Teleport");
		TeleportEffects (tr.position);

		if ((gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode) && isPlayer > 0) {
			yield return null;
			yield return null;

			// WaitForSeconds counts scaled time, so multiplying by timeScale gives about 0.5 real
			// seconds; at timeScale 0.5 it waits 0.25 scaled seconds. At timeScale 0 the plain 0.5
			// is used.
			if (Time.timeScale != 0) {
				yield return new WaitForSeconds (0.5f * Time.timeScale);
			} else {
				yield return new WaitForSeconds (0.5f);
			}
		} else {
			yield return new WaitForSeconds (0.5f);
		}

		// The melee hitbox is disabled before the agent is moved.
		melee.meleeHitbox.SetDisabled ();
		tr.position = pos;

		if (gc.loadComplete) {
			if (gc.coopMode || gc.fourPlayerMode) {
				StartCoroutine (DisplayPlayerIndicator (3));
			}
		}

		if ((gc.coopMode || gc.multiplayerMode) && isPlayer > 0) {
			yield return null;
			yield return null;

			if (Time.timeScale != 0) {
				yield return new WaitForSeconds (0.7f * Time.timeScale);
			} else {
				yield return new WaitForSeconds (0.7f);
			}
		} else {
			yield return new WaitForSeconds (0.7f);
		}

		// If the level has finished, the coroutine stops here, before the arrival effects, the
		// input unlocks and the fail-safe.
		if (finishedLevel) {
			yield break;
		}

		TeleportReturnEffects (pos);

		// Sets each named lock to 0 for this player's slot (isPlayer - 1), covering the teleport
		// and every other listed state.
		if (isPlayer > 0 && localPlayer) {
			gc.playerControl.SetCantPressGameplayButtons ("Teleport", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons ("Trip", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons ("Jump", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons ("FellInHole", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons ("Charge", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons ("Bite", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons ("Frozen", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons ("Electrocuted", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons ("Dizzy", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons ("All", 0, isPlayer - 1);
		}

		StartCoroutine (TeleportEndFailSafe ());

		// Player 1 hides the minimap 2 seconds later unless it is teleporting. Player 2 does so
		// only when the main player is dead or a ghost and neither of them is teleporting.
		if (localPlayer) {
			if (isPlayer == 1 && !teleporting) {
				yield return new WaitForSeconds (2);
				gc.mainGUI.HideMinimap (true);
			} else if (isPlayer == 2 && !teleporting) {
				if (gc.playerAgent.dead || gc.playerAgent.ghost) {
					if (!gc.playerAgent.teleporting) {
						yield return new WaitForSeconds (2);
						gc.mainGUI.HideMinimap (true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Waits one frame if loading has not fully finished, then scans objectRealList. The first free
	/// bed, chair or, for the Mayor, bar stool within 1.28 units and in line of sight, matching
	/// owner (or ownerID 0) and prison (or startingChunk 0), claims the agent. The break then ends
	/// the whole scan.
	/// </summary>
	IEnumerator SetBedAndChair ()
	{
		bool myLoadCompleteReally = gc.loadCompleteReally;
		if (!myLoadCompleteReally)
		yield return null;
		for (int i = 0; i < gc.objectRealList.Count; i++) {
			ObjectReal curObjectReal = gc.objectRealList [i];
			if (curObjectReal.objectName == "Bed") {
				if (gc.levelType != "HomeBase") {
					// The cast expects every object named Bed to be a Bed; any other type throws
					// InvalidCastException. The chair and bar stool casts below rely on the same
					// rule.
					Bed curBed = (Bed)curObjectReal;
					if (curBed.sleeperAgent == null) {
						if (Vector2.Distance (tr.position, curObjectReal.tr.position) < 1.28f) {
							if (movement.HasLOSObject360 (curObjectReal)) {
								if ((ownerID == curBed.owner || ownerID == 0) && (prisoner == curBed.prisonObject || startingChunk == 0)) {
									string chooseThis = gc.Choose ("NotSleep", "Sleep");
									chooseThis = "Sleep";
									if (chooseThis == "Sleep") {
										SetDefaultGoal ("Sleep");
										startingPosition = new Vector3 (curObjectReal.tr.position.x, curObjectReal.tr.position.y, 0);
										tr.position = startingPosition;
										curBed.SetSleeperAgent (this);
										chosenBed = curBed;
									}
									break;
								}
							}
						}
					}
				}
			}

			if (curObjectReal.objectName == "Chair" || curObjectReal.objectName == "Chair2") {
				if ((gc.levelType != "HomeBase")) {
					Chair curChair = (Chair)curObjectReal;
					if (curChair.sitterAgent == null) {
						if (Vector2.Distance (tr.position, curObjectReal.tr.position) < 1.28f) {
							if (movement.HasLOSObject360 (curObjectReal)) {
								// In a MovieTheater chunk the agent may sit in a chair owned by
								// anyone.
								if ((ownerID == curChair.owner || ownerID == 0 || startingChunkRealDescription == "MovieTheater") && (prisoner == curChair.prisonObject || startingChunk == 0)) {
									string chooseThis = gc.Choose ("NotSit", "Sit");
									chooseThis = "Sit";
									if (chooseThis == "Sit") {
										// An agent whose default goal is ListenToJokeNPC keeps
										// that goal and only sets sitAndListenToJoke.
										if (defaultGoalCode == goalType.ListenToJokeNPC) {
											sitAndListenToJoke = true;
										} else {
											SetDefaultGoal ("Sit");
										}
										startingPosition = new Vector3 (curObjectReal.tr.position.x, curObjectReal.tr.position.y, 0);
										tr.position = startingPosition;

										// The facing maps to an angle: N=90, S=270, E=0, W=180.
										// Any other value leaves startingAngle unchanged.
										switch (curObjectReal.direction) {
										case "N":
											startingAngle = 90;
											break;
										case "S":
											startingAngle = 270;
											break;
										case "E":
											startingAngle = 0;
											break;
										case "W":
											startingAngle = 180;
											break;
										}

										curChair.SetSitterAgent (this);
										chosenChair = curChair;
										startingDir = curChair.direction;
									}
									break;
								}
							}
						}
					}
				}
			}

			// Only an agent named Mayor uses bar stools, and inside a Bar chunk any owner's stool
			// is allowed.
			if (curObjectReal.objectName == "BarStool" && gc.levelType != "HomeBase" && agentName == "Mayor") {
				BarStool curBarStool = (BarStool)curObjectReal;

				if (curBarStool.sitterAgent == null) {
					if (Vector2.Distance (tr.position, curObjectReal.tr.position) < 1.28f) {
						if (movement.HasLOSObject360 (curObjectReal)) {
							if ((ownerID == curBarStool.owner || ownerID == 0 || startingChunkRealDescription == "Bar") && (prisoner == curBarStool.prisonObject || startingChunk == 0)) {
								string chooseThis = gc.Choose ("NotSit", "Sit");
								chooseThis = "Sit";
								if (chooseThis == "Sit") {
									if (defaultGoalCode == goalType.ListenToJokeNPC) {
										sitAndListenToJoke = true;
									} else {
										SetDefaultGoal ("Sit");
									}
									startingPosition = new Vector3 (curObjectReal.tr.position.x, curObjectReal.tr.position.y, 0);
									tr.position = startingPosition;

									switch (curObjectReal.direction) {
									case "N":
										startingAngle = 90;
										break;
									case "S":
										startingAngle = 270;
										break;
									case "E":
										startingAngle = 0;
										break;
									case "W":
										startingAngle = 180;
										break;
									}

									curBarStool.SetSitterAgent (this);
									chosenBarStool = curBarStool;
									startingDir = curBarStool.direction;
								}
								break;
							}
						}
					}
				}
			}
		}
	}
}
