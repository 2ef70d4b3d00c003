/*
 * Runs each agent's per-frame and physics-step logic. AgentUpdate counts down timers with
 * Time.deltaTime, keeps names and walking state in step across the network, and runs server-side
 * events: choosing a nearby arsonist, replacing a butler bot, ending holograms and dealing ooze
 * damage. For player 1 it also works out which world objects should glow because some player holds
 * an item that can be used on them. AgentFixedUpdate switches the wall-destroy detector on or off
 * by speed and then picks a movement routine, and OnCollisionEnter2D passes wall and object hits
 * to that detector while it is simulated. Several flags are read from oma's underscore fields on
 * the server and from the agent's own fields on clients.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class Agent : PlayfieldObject
{
	/// <summary>
	/// Called once per frame. Every timer here changes by Time.deltaTime, so the values are in
	/// seconds whatever the frame rate.
	/// </summary>
	public void AgentUpdate()
	{
		if (this.gc.multiplayerMode)
		{
			// A player keeps the placeholder name "PlayerrX" until playerUniqueNum becomes
			// nonzero, then becomes "Playerr" plus that number; for example 3 gives "Playerr3".
			if (this.isPlayer > 0)
			{
				if (this.playerUniqueNum != 0 && this.name == "PlayerrX")
				{
					this.name = "Playerr" + this.playerUniqueNum;
				}
			}
			else if (!this.gc.serverPlayer)
			{
				// On a client, a placeholder-named agent with a nonzero playerColor is a remote
				// player. It is added to playerAgentList once and given isPlayer 99, so on later
				// frames the branch above runs instead of this one.
				if (this.playerColor != 0 && this.name == "PlayerrX")
				{
					if (!this.gc.playerAgentList.Contains(this))
					{
						this.gc.playerAgentList.Add(this);
					}
					this.isPlayer = 99;
					base.StartCoroutine(this.WaitToGetNewClientInfo());
				}
				else if (this.name == "PlayerrX")
				{
					// Other placeholder-named agents are renamed to agentName followed by their
					// network id in parentheses.
					this.name = string.Concat(new object[]
					{
						this.agentName,
						" (",
						this.objectNetID,
						")"
					});
				}
			}
			// Walking state flows one way: the server copies walking into multWalking, and clients
			// copy it back for agents they do not drive locally. That means remote players, or any
			// agent while the client is not controlling.
			if (this.gc.serverPlayer && this.multWalking != this.walking)
			{
				this.multWalking = this.walking;
			}
			if (!this.gc.serverPlayer && !this.localPlayer && (this.playerColor != 0 || !this.gc.clientControlling))
			{
				this.walking = this.multWalking;
			}
		}
		this.timeSinceSpawn += Time.deltaTime;
		// The test is >= 0, so pause stops just below zero instead of at exactly zero.
		if (this.pause >= 0f)
		{
			this.pause -= Time.deltaTime;
		}
		if (this.recentlyKnockedBack > 0f)
		{
			this.recentlyKnockedBack -= Time.deltaTime;
		}
		if (this.cantShowHealthBar > 0f)
		{
			this.cantShowHealthBar -= Time.deltaTime;
		}
		if (this.investigatingCrime)
		{
			this.crimeInvestigationTime += Time.deltaTime;
		}
		if (this.justKnocked > 0f)
		{
			this.justKnocked -= Time.deltaTime;
		}
		if (this.fireChunkTime > 0f)
		{
			this.fireChunkTime -= Time.deltaTime;
		}
		// On the server the death state comes from oma._dead; clients use their own dead field.
		// The same split is used for werewolf, ghost and underwater state below.
		bool isDead = this.oma._dead;
		if (!this.gc.serverPlayer)
		{
			isDead = this.dead;
		}
		// Arsonist selection runs only on the server while needArsonist is positive. Each pick
		// adds one to needArsonist, and picking stops once it reaches 3.
		if (this.needArsonist > 0 && this.gc.serverPlayer)
		{
			if (this.arsonistAppearance > 0f)
			{
				this.arsonistAppearance -= Time.deltaTime;
			}
			if (this.needArsonist < 3 && this.arsonistAppearance <= 0f && this.gc.levelTheme != 5)
			{
				// Time builds up only while the cooldown has run out, and a scan happens every 5
				// seconds of it, only when this agent is outdoors.
				this.needArsonistTime += Time.deltaTime;
				if (this.needArsonistTime >= 5f)
				{
					this.needArsonistTime = 0f;
					if (!this.gc.tileInfo.IsIndoors(this.curPosition))
					{
						// Candidates are living NPCs within 5 units that are not quest-bound,
						// owned, employed, already arsonists, enforcers or firefighters. Agents
						// whose relationship to this agent is Aligned, Loyal or Submissive are
						// excluded. When this agent is a local player, a candidate must also be on
						// camera.
						List<Agent> candidates = new List<Agent>();
						for (int i = 0; i < this.gc.activeBrainAgentList.Count; i++)
						{
							Agent candidate = this.gc.activeBrainAgentList[i];
							relStatus relCode = candidate.relationships.GetRelCode(this);
							if (candidate.isPlayer == 0 && !candidate.dead && !candidate.objectAgent && !candidate.oma.rioter && !candidate.ghost && !candidate.inhuman && !candidate.usesNewHead && !candidate.zombified && !candidate.oma.hidden && !candidate.arsonist && !candidate.oma.secretWerewolf && candidate.ownerID == 0 && candidate.startingChunk == 0 && !candidate.enforcer && !candidate.arsonist && !candidate.activeArsonist && !candidate.firefighter && !candidate.hasEmployer && relCode != relStatus.Aligned && relCode != relStatus.Loyal && relCode != relStatus.Submissive && candidate.slaveOwners.Count == 0 && !this.disappeared && !this.teleporting && !this.finishedLevel)
							{
								if (!this.localPlayer || candidate.onCamera)
								{
									if (!candidate.QuestInvolvementFull() && Vector2.Distance(candidate.curPosition, this.curPosition) < 5f)
									{
										candidates.Add(candidate);
									}
								}
							}
						}
						if (candidates.Count > 0)
						{
							// Random.Range with int arguments leaves out its upper bound, so any
							// index from 0 to Count-1 can be picked.
							int index = UnityEngine.Random.Range(0, candidates.Count);
							Agent arsonistAgent = candidates[index];
							arsonistAgent.arsonist = true;
							this.needArsonist++;
							// The next pick waits 30 to 74 whole seconds, again because the upper
							// bound is left out, and then 5 more seconds of build-up.
							this.arsonistAppearance = (float)UnityEngine.Random.Range(30, 75);
							arsonistAgent.mustFlee = false;
							this.oma.NetworkbigQuestTarget1 = "x";
							if (!this.gc.quests.bigQuestObjectList.Contains(arsonistAgent))
							{
								this.gc.quests.bigQuestObjectList.Add(arsonistAgent);
							}
							arsonistAgent.isBigQuestObject = true;
							arsonistAgent.bigQuestType = this.bigQuest;
							// The arsonist's quest marker is forced visible only when some local
							// player is a firefighter.
							bool firefighterPlayer = false;
							for (int j = 0; j < this.gc.playerAgentList.Count; j++)
							{
								if (this.gc.playerAgentList[j].firefighter && this.gc.playerAgentList[j].localPlayer)
								{
									firefighterPlayer = true;
									break;
								}
							}
							if (firefighterPlayer)
							{
								arsonistAgent.noBigQuestMarker = false;
								arsonistAgent.showBigQuestMarker = true;
								arsonistAgent.bigQuestMarkerAlwaysSeen = true;
								arsonistAgent.SpawnNewMapMarker();
							}
							arsonistAgent.activeArsonist = true;
							arsonistAgent.noEnforcerAlert = true;
							arsonistAgent.oma.mustBeGuilty = true;
							// Three Molotov cocktails are added with pickup sounds switched off
							// just around AddItem, then switched back on.
							InvItem invItem = new InvItem();
							invItem.invItemName = "MolotovCocktail";
							invItem.SetupDetails(false);
							invItem.invItemCount = 3;
							arsonistAgent.inventory.DontPlayPickupSounds(true);
							arsonistAgent.inventory.AddItem(invItem);
							arsonistAgent.inventory.DontPlayPickupSounds(false);
							if (this.gc.multiplayerMode)
							{
								// In multiplayer an RPC asks clients to create the same quest
								// marker under the "Firefighter" label.
								this.gc.playerAgent.objectMult.CallRpcCreateBigQuestMarker(arsonistAgent.objectNetID, "Firefighter");
							}
							Debug.Log("Set Arsonist: " + arsonistAgent);
						}
					}
				}
			}
		}
		// On the server, once timeSinceCleaned passes 20 seconds, a butler bot spawns a
		// replacement, plays spawn effects and destroys itself. spawnedAnotherButlerBot stops a
		// second spawn on any later frame.
		if (this.butlerBot && this.gc.serverPlayer)
		{
			this.timeSinceCleaned += Time.deltaTime;
			if (this.timeSinceCleaned > 20f && !this.spawnedAnotherButlerBot)
			{
				this.gc.spawnerMain.SpawnButlerBot();
				this.spawnedAnotherButlerBot = true;
				this.SpawnParticleEffect("Spawn", this.tr.position);
				this.gc.audioHandler.Play(this, "SpawnOnClients");
				this.DestroyMe();
			}
		}
		bool isSecretWerewolf = this.oma._secretWerewolf;
		if (!this.gc.serverPlayer)
		{
			isSecretWerewolf = this.oma.secretWerewolf;
		}
		// Awareness alerts are tied to players with the WerewolfAwareness trait who are local,
		// alive and not ghosts. The one timer is advanced once per such player, so two qualifying
		// players make it grow twice as fast.
		if (isSecretWerewolf && !isDead && !this.transforming && !this.gc.cinematic && !this.zombified)
		{
			List<Agent> playerAgentList = this.gc.playerAgentList;
			for (int k = 0; k < playerAgentList.Count; k++)
			{
				Agent playerAgent = playerAgentList[k];
				if (playerAgent.statusEffects.hasTrait("WerewolfAwareness") && playerAgent.localPlayer && !playerAgent.dead && !playerAgent.ghost)
				{
					this.timeSinceWerewolfAlert += Time.deltaTime;
					float distance = Vector2.Distance(playerAgent.curPosition, this.curPosition);
					// The wait between alerts is distance/3, clamped to at least 0.5 s. At 6 units
					// an alert comes every 2 s, at 1 unit every 0.5 s, and at 9 units or more
					// never.
					if (distance < 9f && this.timeSinceWerewolfAlert >= Mathf.Clamp(distance / 3f, 0.5f, 5f))
					{
						this.gc.spawnerMain.SpawnStateIndicator(playerAgent, "WerewolfAwareness");
						this.timeSinceWerewolfAlert = 0f;
					}
				}
			}
		}
		// After RetreatIndoors, an agent that was fleeing danger and has retreated is sent back to
		// its starting position with a forced repath.
		if (this.retreatIndoorsCheck && !this.gc.tileInfo.IsIndoors(this.curPosition, false))
		{
			this.RetreatIndoors();
			if (this.mostRecentGoal == "FleeDanger" && this.retreatedIndoors)
			{
				this.finalDestPosition = this.startingPosition;
				this.pathfindingAI.rePath = true;
			}
		}
		// Ooze hurts only the agents this machine is in charge of: NPCs on the server and local
		// players. Ghosts, vanished, jumping or status-immune agents are skipped.
		if (this.curTileData.spillOoze)
		{
			if (!this.ghost && !this.disappeared && !this.preventStatusEffects && !this.jumped && (this.isPlayer == 0 || this.localPlayer) && (this.gc.serverPlayer || this.localPlayer))
			{
				this.oozeTime += Time.deltaTime;
				// NPCs on the server are made to run. They also retreat indoors when they have
				// starting chunk 0 or began outdoors.
				if (this.isPlayer == 0 && this.gc.serverPlayer)
				{
					this.tempRun = true;
					this.agentActive = true;
					if (this.startingChunk == 0 || !this.gc.tileInfo.IsIndoors(this.startingPosition, false))
					{
						this.RetreatIndoors();
					}
				}
				// Damage comes once oozeTime passes 1 s and then resets, so roughly one hit per
				// second: 3 health, or 1 under the LowHealth challenge.
				if (this.oozeTime > 1f)
				{
					// Attackers are cleared and the death cause set before health drops, so a kill
					// by this damage is recorded as Ooze by Nature.
					this.lastHitByAgent = null;
					this.justHitByAgent2 = null;
					if (!this.dead)
					{
						this.deathMethod = "Ooze";
						this.deathKiller = "Nature";
					}
					if (this.gc.challenges.Contains("LowHealth"))
					{
						this.statusEffects.ChangeHealth(-1f);
					}
					else
					{
						this.statusEffects.ChangeHealth(-3f);
					}
					this.gc.audioHandler.Play(this, "WithdrawalDamage");
					this.oozeTime = 0f;
				}
			}
		}
		else
		{
			// Off ooze, an agent that has retreated runs while outdoors and walks once indoors.
			if (this.retreatedIndoors)
			{
				if (this.gc.tileInfo.IsIndoors(this.curPosition, false))
				{
					this.tempRun = false;
				}
				else
				{
					this.tempRun = true;
				}
			}
			// Leaving ooze this frame (oozeTime still positive) turns running off, which overrides
			// the choice just made.
			if (this.oozeTime > 0f)
			{
				this.tempRun = false;
			}
			this.oozeTime = 0f;
		}
		if (this.inCombatRecentlyTime > 0f)
		{
			this.inCombatRecentlyTime -= Time.deltaTime;
			// inCombatRecently clears on the frame its timer crosses zero.
			if (this.inCombatRecentlyTime <= 0f)
			{
				this.inCombatRecently = false;
			}
		}
		if (this.hologram && this.gc.serverPlayer)
		{
			this.hologramTime -= Time.deltaTime;
			// When its time runs out on the server, a hologram is marked dead and made to
			// disappear, replicated through objectMult in multiplayer, with spawn effects.
			if (this.hologramTime <= 0f && !this.dead)
			{
				this.dead = true;
				this.statusEffects.Disappear();
				if (this.gc.multiplayerMode)
				{
					this.objectMult.Disappear();
				}
				this.SpawnParticleEffect("Spawn", this.tr.position);
				this.gc.audioHandler.Play(this, "SpawnOnClients");
			}
		}
		bool isGhost = this.oma._ghost;
		if (!this.gc.serverPlayer)
		{
			isGhost = this.ghost;
		}
		if (isGhost)
		{
			// Ghost positions are clamped on both axes to the range 0 to levelSizePixels.
			if (this.tr.position.x < 0f)
			{
				this.tr.position = new Vector3(0f, this.tr.position.y, this.tr.position.z);
			}
			else if (this.tr.position.x > (float)this.gc.loadLevel.levelSizePixels)
			{
				this.tr.position = new Vector3((float)this.gc.loadLevel.levelSizePixels, this.tr.position.y, this.tr.position.z);
			}
			if (this.tr.position.y < 0f)
			{
				this.tr.position = new Vector3(this.tr.position.x, 0f, this.tr.position.z);
			}
			else if (this.tr.position.y > (float)this.gc.loadLevel.levelSizePixels)
			{
				this.tr.position = new Vector3(this.tr.position.x, (float)this.gc.loadLevel.levelSizePixels, this.tr.position.z);
			}
		}
		if (this.isPlayer > 0 && this.gc.coopMode && this.ghost)
		{
			Agent otherPlayer = null;
			// In co-op, player 1's partner is playerAgent2 and player 2's is playerAgent. A ghost
			// teleports to its partner when farther away than 13.44, unless either player has
			// finished the level.
			if (this.isPlayer == 1)
			{
				otherPlayer = this.gc.playerAgent2;
			}
			else if (this.isPlayer == 2)
			{
				otherPlayer = this.gc.playerAgent;
			}
			if (Vector2.Distance(this.tr.position, otherPlayer.tr.position) > 13.44f && !this.finishedLevel && !otherPlayer.finishedLevel)
			{
				this.TeleportToOtherPlayer();
			}
		}
		// The glow pass runs only on player 1 and only while object glow is enabled. prevItemList2
		// to prevItemList4 hold snapshots of players 2 to 4.
		if (this.isPlayer == 1 && !this.gc.objectGlowDisabled)
		{
			// An empty snapshot is filled and forces a full recheck. While player 1's inventory is
			// empty the snapshot stays empty, so this happens every frame.
			if (this.prevItemList.Count == 0)
			{
				for (int l = 0; l < this.inventory.InvItemList.Count; l++)
				{
					this.prevItemList.Add(this.inventory.InvItemList[l]);
				}
				this.checkUseWithItemsAgain = true;
				if (this.gc.coopMode || this.gc.fourPlayerMode)
				{
					for (int m = 0; m < this.gc.playerAgent2.inventory.InvItemList.Count; m++)
					{
						this.prevItemList2.Add(this.gc.playerAgent2.inventory.InvItemList[m]);
					}
					this.checkUseWithItemsAgain = true;
					if (this.gc.fourPlayerMode)
					{
						for (int n = 0; n < this.gc.playerAgent3.inventory.InvItemList.Count; n++)
						{
							this.prevItemList3.Add(this.gc.playerAgent3.inventory.InvItemList[n]);
						}
						this.checkUseWithItemsAgain = true;
						for (int o = 0; o < this.gc.playerAgent4.inventory.InvItemList.Count; o++)
						{
							this.prevItemList4.Add(this.gc.playerAgent4.inventory.InvItemList[o]);
						}
						this.checkUseWithItemsAgain = true;
					}
				}
			}
			// Snapshots are compared by item name at each position, so swapping two items also
			// counts as a change.
			for (int p = 0; p < this.inventory.InvItemList.Count; p++)
			{
				if (this.inventory.InvItemList[p].invItemName != this.prevItemList[p].invItemName)
				{
					this.checkUseWithItemsAgain = true;
				}
			}
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				for (int q = 0; q < this.inventory.InvItemList.Count; q++)
				{
					if (this.gc.playerAgent2.inventory.InvItemList[q].invItemName != this.prevItemList2[q].invItemName)
					{
						this.checkUseWithItemsAgain = true;
					}
					if (this.gc.fourPlayerMode)
					{
						if (this.gc.playerAgent3.inventory.InvItemList[q].invItemName != this.prevItemList3[q].invItemName)
						{
							this.checkUseWithItemsAgain = true;
						}
						if (this.gc.playerAgent4.inventory.InvItemList[q].invItemName != this.prevItemList4[q].invItemName)
						{
							this.checkUseWithItemsAgain = true;
						}
					}
				}
			}
			// Clients also recheck when glowDirty has been set.
			if (this.gc.multiplayerMode && !this.gc.serverPlayer && this.glowDirty)
			{
				this.checkUseWithItemsAgain = true;
			}
			bool useCheckList = false;
			// With no inventory change but queued entries in objectRealCheckList, only those
			// queued objects are rechecked instead of all of gc.objectRealList.
			if (!this.checkUseWithItemsAgain && this.objectRealCheckList.Count != 0)
			{
				this.checkUseWithItemsAgain = true;
				useCheckList = true;
			}
			if (this.checkUseWithItemsAgain)
			{
				List<ObjectReal> objectList = this.gc.objectRealList;
				int objectCount = objectList.Count;
				if (useCheckList)
				{
					objectList = this.objectRealCheckList;
					objectCount = this.objectRealCheckList.Count;
				}
				List<InvItem> invItemList = this.inventory.InvItemList;
				int itemCount = invItemList.Count;
				for (int r = 0; r < objectCount; r++)
				{
					ObjectReal objectReal = objectList[r];
					// Objects with no sprite, or that are destroyed, burning or being interacted
					// with, are skipped, and their glow flags stay as they were.
					if (objectReal.objectSprite != null && !objectReal.destroyed && objectReal.fire == null && objectReal.interactingAgent == null)
					{
						// Slot 0 of the flag arrays belongs to player 1. Slot 1 is shared by all
						// other co-op players.
						objectReal.objectSprite.useWithItem[0] = false;
						objectReal.objectSprite.useWithItemB[0] = false;
						objectReal.objectSprite.useWithItem[1] = false;
						objectReal.objectSprite.useWithItemB[1] = false;
						bool hasUsableItem = false;
						bool hasSpecialItem = false;
						bool isDoor = false;
						bool isSafe = false;
						if (objectReal.objectName == "Door")
						{
							isDoor = true;
						}
						else if (objectReal.objectName == "Safe")
						{
							isSafe = true;
						}
						// Any usable item sets useWithItem. For a door the scan goes on until a
						// key is found, which also sets useWithItemB. For a safe it goes on until
						// a safe combination is found. For anything else it stops at the first
						// usable item.
						for (int j2 = 0; j2 < itemCount; j2++)
						{
							InvItem item = invItemList[j2];
							if (objectReal.playerHasUsableItem(item))
							{
								objectReal.objectSprite.useWithItem[0] = true;
								hasUsableItem = true;
								if (isDoor)
								{
									if (item.isKey)
									{
										objectReal.objectSprite.useWithItemB[0] = true;
										hasSpecialItem = true;
										break;
									}
								}
								else
								{
									if (!isSafe)
									{
										break;
									}
									if (item.isSafeCombination)
									{
										objectReal.objectSprite.useWithItemB[0] = true;
										hasSpecialItem = true;
										break;
									}
								}
							}
						}
						// Each break below leaves only the current co-op player's item list, so
						// the other players are still scanned.
						if (this.gc.coopMode || this.gc.fourPlayerMode)
						{
							for (int m2 = 0; m2 < this.gc.playerAgentList.Count; m2++)
							{
								Agent coopPlayer = this.gc.playerAgentList[m2];
								if (coopPlayer.isPlayer != 1)
								{
									List<InvItem> invItemList2 = coopPlayer.inventory.InvItemList;
									int count3 = invItemList2.Count;
									for (int k2 = 0; k2 < count3; k2++)
									{
										InvItem coopItem = invItemList2[k2];
										if (objectReal.playerHasUsableItem(coopItem))
										{
											objectReal.objectSprite.useWithItem[1] = true;
											hasUsableItem = true;
											if (isDoor)
											{
												if (coopItem.isKey)
												{
													objectReal.objectSprite.useWithItemB[1] = true;
													hasSpecialItem = true;
													break;
												}
											}
											else
											{
												if (!isSafe)
												{
													break;
												}
												if (coopItem.isSafeCombination)
												{
													objectReal.objectSprite.useWithItemB[1] = true;
													hasSpecialItem = true;
													break;
												}
											}
										}
									}
								}
							}
						}
						// When nobody has a usable item, any shader slot still showing UseWithItem
						// or UseWithItemB is set to Off and the renderer refreshed. Slots 1 to 3
						// are checked only in the matching co-op modes.
						if (!hasUsableItem && !hasSpecialItem && (objectReal.objectSprite.curShader[0] == "UseWithItem" || objectReal.objectSprite.curShader[0] == "UseWithItemB"))
						{
							objectReal.objectSprite.mustRefreshColor = true;
							objectReal.objectSprite.curShader[0] = "Off";
							objectReal.objectSprite.RefreshRenderer();
						}
						if (this.gc.coopMode || this.gc.fourPlayerMode)
						{
							if (!hasUsableItem && !hasSpecialItem && (objectReal.objectSprite.curShader[1] == "UseWithItem" || objectReal.objectSprite.curShader[1] == "UseWithItemB"))
							{
								objectReal.objectSprite.mustRefreshColor = true;
								objectReal.objectSprite.curShader[1] = "Off";
								objectReal.objectSprite.RefreshRenderer();
							}
							if (this.gc.fourPlayerMode)
							{
								if (!hasUsableItem && !hasSpecialItem && (objectReal.objectSprite.curShader[2] == "UseWithItem" || objectReal.objectSprite.curShader[2] == "UseWithItemB"))
								{
									objectReal.objectSprite.mustRefreshColor = true;
									objectReal.objectSprite.curShader[2] = "Off";
									objectReal.objectSprite.RefreshRenderer();
								}
								if (!hasUsableItem && !hasSpecialItem && (objectReal.objectSprite.curShader[3] == "UseWithItem" || objectReal.objectSprite.curShader[3] == "UseWithItemB"))
								{
									objectReal.objectSprite.mustRefreshColor = true;
									objectReal.objectSprite.curShader[3] = "Off";
									objectReal.objectSprite.RefreshRenderer();
								}
							}
						}
					}
				}
			}
			// After the pass, the queue and flags are reset and the snapshots retaken, so next
			// frame compares against the current inventories.
			if (this.objectRealCheckList.Count != 0)
			{
				this.objectRealCheckList.Clear();
			}
			this.checkUseWithItemsAgain = false;
			this.glowDirty = false;
			this.prevItemList.Clear();
			for (int s = 0; s < this.inventory.InvItemList.Count; s++)
			{
				this.prevItemList.Add(this.inventory.InvItemList[s]);
			}
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				this.prevItemList2.Clear();
				for (int t = 0; t < this.gc.playerAgent2.inventory.InvItemList.Count; t++)
				{
					this.prevItemList2.Add(this.gc.playerAgent2.inventory.InvItemList[t]);
				}
				if (this.gc.fourPlayerMode)
				{
					this.prevItemList3.Clear();
					for (int u = 0; u < this.gc.playerAgent3.inventory.InvItemList.Count; u++)
					{
						this.prevItemList3.Add(this.gc.playerAgent3.inventory.InvItemList[u]);
					}
					this.prevItemList4.Clear();
					for (int v = 0; v < this.gc.playerAgent4.inventory.InvItemList.Count; v++)
					{
						this.prevItemList4.Add(this.gc.playerAgent4.inventory.InvItemList[v]);
					}
				}
			}
		}
		if (this.objectAgent)
		{
			// On the server an object agent follows its object whenever that object moves.
			if (this.gc.serverPlayer && this.assignedObjectReal != null && this.assignedObjectReal.movingObject)
			{
				this.tr.position = this.assignedObjectReal.tr.position;
			}
			// Until hasObjectAgentFire is set, the link is redone every frame. The server
			// publishes both network ids, and the client looks the object up by id and links it
			// back to this agent.
			if (this.gc.multiplayerMode && !this.hasObjectAgentFire)
			{
				if (this.gc.serverPlayer)
				{
					this.assignedObjectReal.objectAgentID = this.objectNetID;
					this.assignedObjectRealID = this.assignedObjectReal.objectNetID;
				}
				else
				{
					GameObject gameObject = ClientScene.FindLocalObject(this.assignedObjectRealID);
					if (gameObject != null)
					{
						this.assignedObjectReal = gameObject.GetComponent<ObjectReal>();
						this.assignedObjectReal.objectAgent = this;
						this.assignedObjectReal.hasObjectAgent = true;
					}
				}
			}
		}
		if (this.gc.multiplayerMode)
		{
			// Rotation comes from the byte syncAngle for agents this machine does not drive:
			// remote players on the server, and on clients non-local players or any agent while
			// not client-controlling.
			if ((this.gc.serverPlayer && !this.localPlayer && this.isPlayer != 0) || (!this.gc.serverPlayer && !this.localPlayer && (!this.gc.clientControlling || this.isPlayer != 0)))
			{
				this.rb.rotation = this.movement.FindRotationFromByte(this.syncAngle);
			}
		}
		bool isUnderWater = this.oma._underWater;
		if (!this.gc.serverPlayer)
		{
			isUnderWater = this.underWater;
		}
		if (this.jumped)
		{
			// The jump animation takes priority over water handling. Water is entered or left when
			// the underwater state and the depth mask's active state disagree.
			this.agentSpriteAnimator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
			this.agentSpriteAnimator.enabled = true;
			this.agentSpriteAnimator.Play("AgentSpriteJump");
		}
		else if (isUnderWater && !this.depthMask.activeSelf && !this.jumped)
		{
			this.agentHitboxScript.EnterWater();
		}
		else if (!isUnderWater && this.depthMask.activeSelf && !this.jumped)
		{
			this.agentHitboxScript.ExitWater();
		}
		else if (isUnderWater && this.depthMask.activeSelf && !this.jumped && this.gc.multiplayerMode && this.agentSpriteAnimator.GetCurrentAnimatorStateInfo(0).IsName("AgentSpriteNoAnim") && this.onCamera)
		{
			this.agentHitboxScript.EnterWater(false);
		}
		// Once a dead body slows to 4 or less, the hitbox forgets the objects it hit and may hit
		// items again.
		if (isDead && this.agentHitboxScript.dontHitItems && this.rb.velocity.magnitude <= 4f)
		{
			this.agentHitboxScript.objectList.Clear();
			this.agentHitboxScript.dontHitItems = false;
		}
		// Runs once: a null justHitByAgent defaults to gc.dummyAgent. The flag is set even when
		// dummyAgent is null, so it is never tried again.
		if (!this.setInitialJustHitByAgent)
		{
			if (this.justHitByAgent == null && this.gc.dummyAgent != null)
			{
				this.justHitByAgent = this.gc.dummyAgent;
			}
			this.setInitialJustHitByAgent = true;
		}
		// While specialAttackTime is positive the held special ability is processed every frame.
		if (this.combat.specialAttackTime > 0f)
		{
			this.statusEffects.HeldSpecialAbility();
		}
	}

	/// <summary>
	/// Runs each physics step, but only for agents with an active brain or for dead agents during
	/// their first second (deadTime below 1).
	/// </summary>
	public void AgentFixedUpdate()
	{
		bool isDead = this.oma._dead;
		if (!this.gc.serverPlayer)
		{
			isDead = this.dead;
		}
		if (this.brain.active || (isDead && this.deadTime < 1f))
		{
			if (!this.ghost)
			{
				if (this.bouncy || this.chargingForward)
				{
					this.curWallDestroyVelocity = this.rb.velocity;
					float magnitude = this.curWallDestroyVelocity.magnitude;
					// The break speed is 17 minus breakSpeedModifier; a modifier of 2 gives 15.
					// Raycasts run if the current speed, either of the two previous speeds or
					// revertingMagnitude exceeds it.
					if (magnitude > (float)(0x11 - this.wallDestroyDetector.breakSpeedModifier) || this.wallDestroyDetector.previousMagnitude > (float)(0x11 - this.wallDestroyDetector.breakSpeedModifier) || this.wallDestroyDetector.previousPreviousMagnitude > (float)(0x11 - this.wallDestroyDetector.breakSpeedModifier) || (float)this.wallDestroyDetector.revertingMagnitude > (float)(0x11 - this.wallDestroyDetector.breakSpeedModifier))
					{
						this.wallDestroyDetector.RaycastCollisions();
					}
					// Positions are shifted into the detector's history before they are used next
					// step.
					this.wallDestroyDetector.previousPreviousPosition = this.previousPosition;
					this.wallDestroyDetector.previousPosition = this.tr.position;
					// Above a fixed 17, or while charging, outside a special lunge, the agent
					// moves to layer 10 with the detector colliders and continuous collision on.
					// If wallsStop is set, it moves back to layer 20 and the detector is reverted
					// instead.
					if ((magnitude > 17f || this.chargingForward) && !this.melee.specialLunge)
					{
						if (!this.wallDestroyDetector.wallsStop)
						{
							if (!this.testingNewWallDestroy)
							{
								this.go.layer = 10;
							}
							this.wallDestroyDetectorCollider.enabled = true;
							this.wallDestroyDetector.rb.simulated = true;
							this.wallDestroyDetector.mySmallerDetectorCollider.enabled = true;
							// Remote agents that were knocked back recently get agentCollider
							// switched back on.
							if ((this.gc.serverPlayer && !this.localPlayer && this.isPlayer != 0 && this.recentlyKnockedBack > 0f) || (!this.gc.serverPlayer && !this.localPlayer && this.recentlyKnockedBack > 0f))
							{
								this.agentCollider.enabled = true;
							}
							this.rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
						}
						else
						{
							this.go.layer = 20;
							this.wallDestroyDetector.DisableIfPossible();
							base.StartCoroutine(this.wallDestroyDetector.RevertWallDestroyDetector(false));
						}
					}
					else if (this.wallDestroyDetector.wallsStop || this.go.layer == 10 || this.wallDestroyDetectorCollider.enabled)
					{
						// Below the speed, any leftover detector state is reset to layer 20 and
						// reverted.
						this.wallDestroyDetector.wallsStop = false;
						this.go.layer = 20;
						this.wallDestroyDetector.DisableIfPossible();
						base.StartCoroutine(this.wallDestroyDetector.RevertWallDestroyDetector(false));
					}
				}
				else if (this.go.layer == 10)
				{
					// Agents that are neither bouncy nor charging but were left on layer 10 are
					// restored the same way.
					this.go.layer = 20;
					this.wallDestroyDetector.DisableIfPossible();
					base.StartCoroutine(this.wallDestroyDetector.RevertWallDestroyDetector(false));
				}
			}
			// Dizzy movement runs on the server, or on a client whose agent is out of control.
			// Otherwise local players use PlayerMovement and charging NPCs on the server are
			// pushed forward.
			if (this.dizzy && !isDead && !this.fakeDead && !this.frozen && !this.hasGettingArrestedByAgent && !this.hasGettingBitByAgent && (this.gc.serverPlayer || this.clientOutOfControl))
			{
				this.movement.DizzyMovement();
			}
			else if (this.isPlayer > 0 && !isDead && !this.fakeDead && this.localPlayer)
			{
				this.movement.PlayerMovement();
			}
			else if (this.isPlayer == 0 && this.gc.serverPlayer && this.chargingForward)
			{
				// The force of 54 uses the direction stored on the previous step, and the current
				// facing is then stored. The push therefore lags the agent's rotation by one
				// physics step.
				float angle = this.tr.eulerAngles.z - 90f;
				Vector3 direction = Quaternion.AngleAxis(angle, Vector3.forward) * Vector3.up;
				Vector2 normalized = direction.normalized;
				this.rb.AddForce(this.chargeDirection * 54f);
				this.chargeDirection = normalized;
			}
		}
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		// Hits count only while the detector body is simulated and the agent is not on layer 10.
		// Walls and both ObjectReal tags go to the same collided call.
		if (this.wallDestroyDetector.rb.simulated && this.go.layer != 10)
		{
			if (other.collider.CompareTag("Wall"))
			{
				this.wallDestroyDetector.collided(other.collider, false, true);
			}
			else if (other.collider.CompareTag("ObjectReal") || other.collider.CompareTag("ObjectRealSprite"))
			{
				this.wallDestroyDetector.collided(other.collider, false, true);
			}
		}
	}
}
