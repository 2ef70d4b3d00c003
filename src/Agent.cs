/*
 * Teleports a player to its next objective and keeps all the state needed for that: rotating
 * through main quests, alternating with the exit, retrying when too close, and pulling other local
 * or ghost players along. The teleport code reads and writes lastTeleportedLocation and
 * lastTeleportedQuest, and the other player branches read that location back. The rest of the
 * partial class covers related agent chores: flags for path targets and smoothing, short
 * coroutines that hold a flag or hitbox state for a fixed delay, conversions between job strings
 * and jobType, lockdowns, election points, trip and jump state, and a suicide flow. The suicide
 * flow differs between online, single and local co-op play and queues a retry when the player
 * can't die yet.
 */
global using jobType = Agent.jobType;
using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using Rewired;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public partial class Agent : PlayfieldObject
{
	public void TeleportToObjective()
	{
		// Teleporting to an objective is turned off entirely in the home base level.
		if (gc.levelType == "HomeBase")
		{
			return;
		}
		// Every other path needs CanTeleport(true) to return exactly "Yes"; any other answer
		// leaves the method silently. In the body, flag records whether a teleport happened, quest
		// is the chosen target, vector is the final landing point, and vector2 holds another
		// player's position.
		if (this.CanTeleport(true) == "Yes")
		{
			bool flag = false;
			Quest quest = null;
			Vector2 vector = Vector2.zero;
			Vector2 vector2 = Vector2.zero;
			// An online ghost player jumps to another player instead of an objective. The first
			// pass prefers a living, non-ghost player more than 13.44 units away; if there is
			// none, the second pass accepts any other player that far.
			if (gc.multiplayerMode && this.ghost)
			{
				Agent agent = null;
				for (int i = 0; i < gc.playerAgentList.Count; i++)
				{
					Agent agent2 = gc.playerAgentList[i];
					if (agent2 != this && !agent2.dead && !agent2.ghost && Vector2.Distance(this.tr.position, agent2.tr.position) > 13.44f)
					{
						agent = agent2;
						break;
					}
				}
				if (agent == null)
				{
					for (int j = 0; j < gc.playerAgentList.Count; j++)
					{
						Agent agent3 = gc.playerAgentList[j];
						if (agent3 != this && Vector2.Distance(this.tr.position, agent3.tr.position) > 13.44f)
						{
							agent = agent3;
							break;
						}
					}
				}
				if (agent == null)
				{
					gc.audioHandler.Play(this, "CantDo");
					this.SayDialogue("CantTeleportTooCloseObject");
					return;
				}
				// A player who is mid-teleport is still at its old position, so its recorded
				// destination is used instead.
				if (agent.teleporting)
				{
					vector2 = agent.lastTeleportedLocation;
				}
				else
				{
					vector2 = agent.tr.position;
				}
				// The distance is checked again against the resolved point, because
				// lastTeleportedLocation can be closer than the player's current position.
				if (Vector2.Distance(this.tr.position, vector2) > 13.44f)
				{
					this.Teleport(gc.tileInfo.FindLocationNearLocation(vector2, null, 0.32f, 1.28f, true, false), true, false);
					this.teleportFailTries = 0;
					return;
				}
				gc.audioHandler.Play(this, "CantDo");
				this.SayDialogue("CantTeleportTooCloseObject");
				return;
			}
			else if (gc.coopMode || (gc.fourPlayerMode && gc.splitScreenMode == "Split"))
			{
				Agent agent4 = null;
				int k = 0;
				while (k < gc.playerAgentList.Count)
				{
					agent4 = gc.playerAgentList[k];
					if (agent4 != this)
					{
						if (this.ghost)
						{
							if (agent4.teleporting)
							{
								vector2 = agent4.lastTeleportedLocation;
							}
							else
							{
								vector2 = agent4.tr.position;
							}
							// Ghosts only need to be more than 2 units away here, against 13.44 in
							// the split-screen cases below.
							if (Vector2.Distance(this.tr.position, vector2) > 2f)
							{
								this.Teleport(gc.tileInfo.FindLocationNearLocation(vector2, null, 0.32f, 1.28f, true, false), true, true);
								this.teleportFailTries = 0;
								return;
							}
							gc.audioHandler.Play(this, "CantDo");
							this.SayDialogue("CantTeleportTooCloseObject");
							return;
						}
						else
						{
							// Only living non-ghost players, or players who are teleporting, are
							// used as a point to jump to.
							if ((!agent4.dead && !agent4.ghost) || agent4.teleporting)
							{
								if (agent4.teleporting)
								{
									// A zero lastTeleportedLocation is treated as "not recorded",
									// so the player's current position is used instead.
									if (agent4.lastTeleportedLocation != Vector2.zero)
									{
										vector2 = agent4.lastTeleportedLocation;
									}
									else
									{
										vector2 = agent4.tr.position;
									}
								}
								else
								{
									vector2 = agent4.tr.position;
								}
								// With FullAndSplit split screen, the player always rejoins a
								// partner. In plain Split mode this happens only when the partner
								// is more than 13.44 units off. For example, with a partner 20
								// units away in Split co-op, the player lands near that partner
								// and the objective code is skipped.
								if ((gc.splitScreen && gc.splitScreenMode == "FullAndSplit") || (gc.splitScreen && gc.coopMode && gc.splitScreenMode == "Split" && Vector2.Distance(this.tr.position, vector2) > 13.44f) || (gc.splitScreen && gc.fourPlayerMode && gc.splitScreenMode == "Split" && Vector2.Distance(this.tr.position, vector2) > 13.44f))
								{
									this.Teleport(gc.tileInfo.FindLocationNearLocation(vector2, agent4, 0.32f, 1.28f, true, false), true, false);
									this.teleportFailTries = 0;
									return;
								}
								// On a shared full screen, if a partner can't teleport, the whole
								// teleport is abandoned so the players aren't split apart.
								if ((gc.coopMode && gc.splitScreenMode == "Full") || (gc.fourPlayerMode && gc.splitScreenModeFourPlayer == "Full"))
								{
									if (agent4.CanTeleport(true) != "Yes")
									{
										return;
									}
								}
							}
							// vector2 is cleared so the objective code below doesn't treat this
							// partner's position as a target.
							vector2 = Vector2.zero;
						}
					}
					k++;
				}
			}
			// flag2 becomes true while any main quest without a quest giver is still open, meaning
			// neither Done nor Failed.
			bool flag2 = false;
			if (gc.coopMode || gc.fourPlayerMode)
			{
				this.playerIndicator.tr.position = new Vector3(this.tr.position.x, this.tr.position.y + 0.64f, 0f);
			}
			for (int l = 0; l < gc.quests.mainQuestList.Count; l++)
			{
				Quest quest2 = gc.quests.mainQuestList[l];
				if (quest2 != null && quest2.questGiver == null && quest2.questStatus != "Done" && quest2.questStatus != "Failed")
				{
					flag2 = true;
				}
			}
			if (quest == null)
			{
				// Round-robin pick: starting at teleportQuestNum, at most Count entries are
				// examined, wrapping to 0. The first discovered, open quest is chosen, and the
				// index moves past it so the next call starts at the following quest. For example,
				// with 3 quests, index 2 and quest 2 Done: quest 2 is skipped, the index wraps to
				// 0, quest 0 is chosen and the index becomes 1.
				for (int m = 0; m < gc.quests.mainQuestList.Count; m++)
				{
					try
					{
						Quest quest3 = gc.quests.mainQuestList[this.teleportQuestNum];
						if (quest3.discovered && quest3.questStatus != "Done" && quest3.questStatus != "Failed")
						{
							quest = quest3;
							this.teleportQuestNum++;
							if (this.teleportQuestNum == gc.quests.mainQuestList.Count)
							{
								this.teleportQuestNum = 0;
							}
							break;
						}
						else
						{
							this.teleportQuestNum++;
							if (this.teleportQuestNum == gc.quests.mainQuestList.Count)
							{
								this.teleportQuestNum = 0;
							}
						}
					}
					catch
					{
						this.teleportQuestNum++;
						if (this.teleportQuestNum >= gc.quests.mainQuestList.Count)
						{
							this.teleportQuestNum = 0;
						}
					}
				}
			}
			// num is the radius used by the "too close" test (num + 3). It gives 10 units normally
			// and 14 when the chosen chunk's shape is 6.
			float num = 7f;
			if (quest != null)
			{
				if (quest.chosenChunk != null)
				{
					if (quest.chosenChunk.shape == 6)
					{
						num = 11f;
					}
					else
					{
						num = 7f;
					}
					// When no required quest remains, calls alternate between the chosen quest and
					// the exit. With teleportToOptionalQuest false, the quest is dropped and the
					// flag is set, so the exit branch below runs. The next call keeps the quest
					// and clears the flag.
					if (!flag2)
					{
						if (!this.teleportToOptionalQuest)
						{
							quest = null;
							this.teleportToOptionalQuest = true;
						}
						else
						{
							this.teleportToOptionalQuest = false;
						}
					}
					if (quest != null)
					{
						if (quest.questGiver != null)
						{
							// A quest giver is the target while the quest is NotAccepted or
							// Completed. In any other status the quest's chunk is the target.
							if (quest.questStatus == "NotAccepted" || quest.questStatus == "Completed")
							{
								// If the player is already within range, the method recurses with
								// teleportFailTries raised, so the rotation tries the next quest.
								// The depth is capped by the quest count: with 3 quests all
								// nearby, 3 retries run and then "too close" is reported.
								if (Vector2.Distance(quest.questGiver.tr.position, this.tr.position) < num + 3f)
								{
									if (gc.quests.mainQuestList.Count > 0 && this.teleportFailTries < gc.quests.mainQuestList.Count)
									{
										this.teleportFailTries++;
										this.TeleportToObjective();
										return;
									}
									this.teleportFailTries = 0;
									gc.audioHandler.Play(this, "CantDo");
									this.SayDialogue("CantTeleportTooCloseObject");
									return;
								}
								else
								{
									if (vector2 != Vector2.zero)
									{
										vector = gc.tileInfo.FindLocationNearLocation(vector2, null, 0.32f, 1.28f, true, true);
									}
									else
									{
										this.lastTeleportedQuest = quest;
										Vector2 vector3 = quest.questGiver.tr.position;
										// An indoor quest giver is reached through the nearest
										// door of its chunk rather than at its own position.
										if (gc.tileInfo.IsIndoors(vector3))
										{
											TileData tileData = gc.tileInfo.GetTileData(quest.questGiver.tr.position);
											vector3 = this.FindClosestDoor(tileData.chunkID, quest.questGiver.tr.position);
										}
										// The recorded location and quest are what partner players
										// read when they teleport to this player.
										this.lastTeleportedLocation = this.FindTeleportLocation(vector3, string.Empty);
										vector = this.lastTeleportedLocation;
									}
									this.Teleport(vector, true, false);
									flag = true;
								}
							}
							else if (Vector2.Distance(quest.chosenChunk.transform.position, this.tr.position) < num + 3f)
							{
								if (gc.quests.mainQuestList.Count > 0 && this.teleportFailTries < gc.quests.mainQuestList.Count)
								{
									this.teleportFailTries++;
									this.TeleportToObjective();
									return;
								}
								this.teleportFailTries = 0;
								gc.audioHandler.Play(this, "CantDo");
								this.SayDialogue("CantTeleportTooCloseObject");
								return;
							}
							else
							{
								if (vector2 != Vector2.zero)
								{
									vector = gc.tileInfo.FindLocationNearLocation(vector2, null, 0.32f, 1.28f, true, true);
								}
								else
								{
									this.lastTeleportedQuest = quest;
									Vector2 vector4 = this.FindClosestDoor(quest.chosenChunkID, quest.chosenChunk.transform.position);
									this.lastTeleportedLocation = this.FindTeleportLocation(vector4, string.Empty);
									vector = this.lastTeleportedLocation;
								}
								this.Teleport(vector, true, false);
								flag = true;
							}
						}
						else if (Vector2.Distance(quest.chosenChunk.transform.position, this.tr.position) < num + 3f)
						{
							if (gc.quests.mainQuestList.Count > 0 && this.teleportFailTries < gc.quests.mainQuestList.Count)
							{
								this.teleportFailTries++;
								this.TeleportToObjective();
								return;
							}
							this.teleportFailTries = 0;
							gc.audioHandler.Play(this, "CantDo");
							this.SayDialogue("CantTeleportTooCloseObject");
							return;
						}
						else
						{
							if (vector2 != Vector2.zero)
							{
								vector = gc.tileInfo.FindLocationNearLocation(vector2, null, 0.32f, 1.28f, true, true);
							}
							else
							{
								this.lastTeleportedQuest = quest;
								Vector2 vector5 = this.FindClosestDoor(quest.chosenChunkID, quest.chosenChunk.transform.position);
								this.lastTeleportedLocation = this.FindTeleportLocation(vector5, string.Empty);
								vector = this.lastTeleportedLocation;
							}
							this.Teleport(vector, true, false);
							flag = true;
						}
					}
				}
				else if (gc.levelTheme == 5)
				{
					this.lastTeleportedQuest = quest;
					Vector2 vector6 = quest.questTarget1.tr.position;
					if (gc.tileInfo.IsIndoors(vector6))
					{
						TileData tileData2 = gc.tileInfo.GetTileData(quest.questTarget1.tr.position);
						vector6 = this.FindClosestDoor(tileData2.chunkID, quest.questTarget1.tr.position);
					}
					this.lastTeleportedLocation = this.FindTeleportLocation(vector6, string.Empty);
					vector = this.lastTeleportedLocation;
					this.Teleport(vector, true, false);
					flag = true;
				}
			}
			// With no quest picked and no required quest left, the exit point becomes the target,
			// with a smaller threshold of 3 + 3 = 6 units.
			if (quest == null && !flag2 && gc.levelType != "Tutorial" && gc.levelType != "HomeBase")
			{
				num = 3f;
				if (Vector2.Distance(gc.exitPoint.tr.position, this.tr.position) < num + 3f)
				{
					if (gc.quests.mainQuestList.Count > 0 && this.teleportFailTries < gc.quests.mainQuestList.Count)
					{
						this.teleportFailTries++;
						this.TeleportToObjective();
						return;
					}
					this.teleportFailTries = 0;
					gc.audioHandler.Play(this, "CantDo");
					this.SayDialogue("CantTeleportTooCloseObject");
					return;
				}
				else
				{
					if (vector2 != Vector2.zero)
					{
						vector = gc.tileInfo.FindLocationNearLocation(vector2, null, 0.32f, 1.28f, true, true);
					}
					else
					{
						this.lastTeleportedQuest = quest;
						this.lastTeleportedLocation = this.FindTeleportLocation(gc.exitPoint.tr.position, "S");
						vector = this.lastTeleportedLocation;
					}
					this.Teleport(vector, true, false);
					flag = true;
				}
			}
			// Reaching this point ends any retry chain, so the next call starts counting afresh.
			this.teleportFailTries = 0;
			if (gc.levelType == "Tutorial")
			{
				// Only in these tutorial steps, and only while a Generator object is more than 8
				// units away, the player is moved to a fixed tutorial spot. Otherwise the "can't
				// do" sound plays with no dialogue.
				if (gc.tutorial.tutorialPart == "QuickTeleport" || gc.tutorial.tutorialPart == "CompleteMission")
				{
					for (int n = 0; n < gc.objectRealList.Count; n++)
					{
						if (gc.objectRealList[n].objectName == "Generator" && Vector2.Distance(this.tr.position, gc.objectRealList[n].tr.position) > 8f)
						{
							quest = gc.quests.unchangingQuestList[0];
							this.Teleport(new Vector2(47.3f, 66.2f));
							return;
						}
					}
				}
				gc.audioHandler.Play(this, "CantDo");
				return;
			}
			else
			{
				if (flag)
				{
					// After a successful teleport in co-op or four-player mode, other players are
					// brought along according to TeleportMultiple's rules.
					if (gc.coopMode || gc.fourPlayerMode)
					{
						if (vector != Vector2.zero)
						{
							this.TeleportMultiple(vector);
						}
					}
				}
				if (!flag)
				{
					gc.audioHandler.Play(this, "CantDo");
					this.SayDialogue("CantTeleportNoDiscoveries");
					return;
				}
				return;
			}
		}
	}

	/// <summary>
	/// Moves the other local players to the given point after this player teleports. In two-player
	/// co-op on a full shared screen, the partner always follows; otherwise the partner follows
	/// only if it is a ghost. In four-player mode with a full screen, every other player follows;
	/// otherwise only ghosts do. Each follower gets its own FindLocationNearLocation call, so the
	/// players may land on different nearby spots.
	/// </summary>
	public void TeleportMultiple(Vector2 myLocation)
	{
		if (gc.coopMode)
		{
			if (this.isPlayer == 1 && gc.splitScreenMode == "Full")
			{
				gc.playerAgent2.Teleport(gc.tileInfo.FindLocationNearLocation(myLocation, null, 0.32f, 1.28f, true, true), true, false);
				return;
			}
			if (this.isPlayer == 2 && gc.splitScreenMode == "Full")
			{
				gc.playerAgent.Teleport(gc.tileInfo.FindLocationNearLocation(myLocation, null, 0.32f, 1.28f, true, true), true, false);
				return;
			}
			if (this.isPlayer == 1 && gc.playerAgent2.ghost)
			{
				gc.playerAgent2.Teleport(gc.tileInfo.FindLocationNearLocation(myLocation, null, 0.32f, 1.28f, true, true), true, false);
				return;
			}
			if (this.isPlayer == 2 && gc.playerAgent.ghost)
			{
				gc.playerAgent.Teleport(gc.tileInfo.FindLocationNearLocation(myLocation, null, 0.32f, 1.28f, true, true), true, false);
				return;
			}
		}
		else if (gc.fourPlayerMode)
		{
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				Agent agent = gc.playerAgentList[i];
				if (agent != this)
				{
					if (gc.splitScreenModeFourPlayer == "Full")
					{
						agent.Teleport(gc.tileInfo.FindLocationNearLocation(myLocation, null, 0.32f, 1.28f, true, true), true, false);
					}
					else if (agent.ghost)
					{
						agent.Teleport(gc.tileInfo.FindLocationNearLocation(myLocation, null, 0.32f, 1.28f, true, true), true, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Points the quest rotation at a given main quest so the next TeleportToObjective call starts
	/// there. A quest with a giver also sets teleportToOptionalQuest, which keeps that quest
	/// instead of swapping it for the exit when no required quest is left. A quest not in the list
	/// changes nothing.
	/// </summary>
	public void SetTeleportQuest(Quest myQuest)
	{
		for (int i = 0; i < gc.quests.mainQuestList.Count; i++)
		{
			if (myQuest == gc.quests.mainQuestList[i])
			{
				this.teleportQuestNum = i;
				if (myQuest.questGiver != null)
				{
					this.teleportToOptionalQuest = true;
				}
			}
		}
	}

	/// <summary>
	/// Restarts the rotation from the first main quest.
	/// </summary>
	public void ResetTeleportQuest()
	{
		this.teleportQuestNum = 0;
	}

	/// <summary>
	/// newTargetPosition is raised only when the position differs from the previous one. Repeating
	/// the same position leaves the flag as it was, and this method never clears it.
	/// </summary>
	public void SetFinalDestPosition(Vector3 myPos)
	{
		this.hasFinalDestPosition = true;
		this.finalDestPosition = myPos;
		if (this.previousFinalDestPosition != myPos)
		{
			this.previousFinalDestPosition = this.finalDestPosition;
			this.newTargetPosition = true;
		}
	}

	/// <summary>
	/// Passing null, the default, clears the destination object.
	/// </summary>
	public void SetFinalDestObject(PlayfieldObject myObject = null)
	{
		this.finalDestObject = myObject;
		if (myObject == null)
		{
			this.hasFinalDestObject = false;
			return;
		}
		this.hasFinalDestObject = true;
		// The flag is raised only when both x and y differ from the previous target. For example,
		// a previous target of (1,2) and an object at (1,5) share x, so no new target is flagged.
		if (this.previousFinalDestPosition.x != myObject.curPosition.x && this.previousFinalDestPosition.y != myObject.curPosition.y)
		{
			this.previousFinalDestPosition = myObject.curPosition;
			this.newTargetPosition = true;
		}
	}

	/// <summary>
	/// Players always have path smoothing on. Other agents lose it while in a war zone, in combat
	/// or with followers. The component is only written when its state actually has to change.
	/// </summary>
	public void SetSimpleSmoothModifier()
	{
		bool flag = true;
		if (this.warZoneAgent || this.inCombat || this.hasFollowing)
		{
			flag = false;
		}
		if (this.isPlayer != 0)
		{
			flag = true;
		}
		if (flag)
		{
			if (!this.simpleSmoothModifier.enabled)
			{
				this.simpleSmoothModifier.enabled = true;
				return;
			}
		}
		else if (this.simpleSmoothModifier.enabled)
		{
			this.simpleSmoothModifier.enabled = false;
		}
	}

	public void SetFleeDontMakeNoise()
	{
		base.StartCoroutine(this.SetFleeDontMakeNoise2());
	}

	/// <summary>
	/// Holds fleeDontMakeNoise for 0.2 s. If this is called again within that time, the earlier
	/// coroutine clears the flag before the later window ends.
	/// </summary>
	private IEnumerator SetFleeDontMakeNoise2()
	{
		this.fleeDontMakeNoise = true;
		yield return new WaitForSeconds(0.2f);
		this.fleeDontMakeNoise = false;
		yield break;
	}

	/// <summary>
	/// The short delay comes before the player indicator is shown for 3 s.
	/// </summary>
	public IEnumerator JustTeleportedToOtherPlayer()
	{
		yield return new WaitForSeconds(0.1f);
		base.StartCoroutine(this.DisplayPlayerIndicator(3f));
		yield break;
	}

	public IEnumerator JustSpawned()
	{
		this.justSpawned = true;
		yield return new WaitForSeconds(0.2f);
		this.justSpawned = false;
		yield break;
	}

	public IEnumerator JustSpawnedFourPlayer()
	{
		this.justSpawnedFourPlayer = true;
		yield return new WaitForSeconds(0.2f);
		this.justSpawnedFourPlayer = false;
		yield break;
	}

	/// <summary>
	/// Hitboxes stay off for 0.3 s after spawning, then come back on unconditionally.
	/// </summary>
	public IEnumerator JustSpawnedNoHitbox()
	{
		this.EnableHitboxes(false);
		yield return new WaitForSeconds(0.3f);
		this.EnableHitboxes(true);
		yield break;
	}

	/// <summary>
	/// Each call zeroes the gun's extended-fire timer and then checks it after 0.15 s. If the timer
	/// has passed the threshold, or the agent has disappeared or is teleporting, all looping weapon
	/// sounds are faded.
	/// </summary>
	public IEnumerator StartedFire(bulletStatus bulletType)
	{
		this.gun.timeSinceLastExtendedFire = 0f;
		yield return new WaitForSeconds(0.15f);
		float num = 0.1f;
		// A ghost blaster on an agent that isn't a local player gets a 0.2 s threshold instead of
		// 0.1 s. This applies on clients, or on the server when the agent is a player.
		if (!this.localPlayer)
		{
			if (!gc.serverPlayer || this.isPlayer != 0)
			{
				if (bulletType == bulletStatus.GhostBlaster)
				{
					num = 0.2f;
				}
			}
		}
		if (this.gun.timeSinceLastExtendedFire > num || this.disappeared || this.teleporting)
		{
			gc.audioHandler.Fade(this, "FlamethrowerFire");
			gc.audioHandler.Fade(this, "FlamethrowerLoop");
			gc.audioHandler.Fade(this, "GhostGibberFire");
			gc.audioHandler.Fade(this, "GhostGibberLoop");
			gc.audioHandler.Fade(this, "LeafBlowerFire");
			gc.audioHandler.Fade(this, "LeafBlowerLoop");
			gc.audioHandler.Fade(this, "FireExtinguisherFire");
			gc.audioHandler.Fade(this, "FireExtinguisherLoop");
			gc.audioHandler.Fade(this, "WaterCannonFire");
			gc.audioHandler.Fade(this, "WaterCannonLoop");
			gc.audioHandler.Fade(this, "ResearchGunFire");
			gc.audioHandler.Fade(this, "ResearchGunLoop");
		}
		yield break;
	}

	/// <summary>
	/// After a 0.3 s delay the job string and its cached enum code are updated together, so they
	/// always match.
	/// </summary>
	public IEnumerator ChangeJobBig(string newJob)
	{
		yield return new WaitForSeconds(0.3f);
		this.jobBig = newJob;
		this.jobBigCode = this.GetJobCode(this.jobBig);
		yield break;
	}

	/// <summary>
	/// Converts in two steps: string to number through a table that is built on first use, then
	/// number to enum. Null, unknown strings and the empty string all give None.
	/// </summary>
	public Agent.jobType GetJobCode(string jobString)
	{
		Agent.jobType result = Agent.jobType.None;
		if (jobString != null)
		{
			if (aty == null)
			{
				aty = new Dictionary<string, int>(7)
				{
					{
						string.Empty,
						0
					},
					{
						"Follow",
						1
					},
					{
						"GoHere",
						2
					},
					{
						"Ruckus",
						3
					},
					{
						"Attack",
						4
					},
					{
						"LockpickDoor",
						5
					},
					{
						"HackSomething",
						6
					}
				};
			}
			int num;
			if (aty.TryGetValue(jobString, out num))
			{
				switch (num)
				{
				case 0:
					result = Agent.jobType.None;
					break;
				case 1:
					result = Agent.jobType.Follow;
					break;
				case 2:
					result = Agent.jobType.GoHere;
					break;
				case 3:
					result = Agent.jobType.Ruckus;
					break;
				case 4:
					result = Agent.jobType.Attack;
					break;
				case 5:
					result = Agent.jobType.LockpickDoor;
					break;
				case 6:
					result = Agent.jobType.HackSomething;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Turns the integer form of a job into its name. 0 gives "None", and any value outside 0–6
	/// gives an empty string.
	/// </summary>
	public string GetCodeFromJob(int jobInt)
	{
		string result = string.Empty;
		switch (jobInt)
		{
		case 0:
			result = "None";
			break;
		case 1:
			result = "Follow";
			break;
		case 2:
			result = "GoHere";
			break;
		case 3:
			result = "Ruckus";
			break;
		case 4:
			result = "Attack";
			break;
		case 5:
			result = "LockpickDoor";
			break;
		case 6:
			result = "HackSomething";
			break;
		}
		return result;
	}

	/// <summary>
	/// Finds the nearest alarm button that allows lockdowns, including destroyed objects, and
	/// triggers it. The 99999 starting distance lets any button qualify; if there are none, nothing
	/// happens.
	/// </summary>
	public void CauseLockdown()
	{
		float num = 99999f;
		AlarmButton alarmButton = null;
		for (int i = 0; i < gc.objectRealListWithDestroyed.Count; i++)
		{
			ObjectReal objectReal = gc.objectRealListWithDestroyed[i];
			if (objectReal.objectName == "AlarmButton" && objectReal != null)
			{
				// The cast relies on every object named AlarmButton being an AlarmButton.
				AlarmButton alarmButton2 = (AlarmButton)objectReal;
				float num2 = Vector2.Distance(this.curPosition, objectReal.curPosition);
				if (num2 < num && !alarmButton2.noLockdown)
				{
					alarmButton = alarmButton2;
					num = num2;
				}
			}
		}
		if (alarmButton != null)
		{
			alarmButton.DoLockdown();
		}
	}

	/// <summary>
	/// The server forwards this to a remote player's machine with this agent's network ID. Online,
	/// each machine's own player uses the first slot. Locally, players 1–4 each have their own
	/// flag, and any other player number sets nothing.
	/// </summary>
	public void SetChangeElectionPoints(Agent myPlayer)
	{
		if (gc.serverPlayer && !myPlayer.localPlayer)
		{
			myPlayer.objectMult.CallRpcChangeElectionPoints(this.objectNetID);
		}
		if (gc.multiplayerMode)
		{
			this.changeElectionPoints = 1;
			return;
		}
		if (myPlayer.isPlayer == 1)
		{
			this.changeElectionPoints = 1;
			return;
		}
		if (myPlayer.isPlayer == 2)
		{
			this.changeElectionPoints2 = 1;
			return;
		}
		if (myPlayer.isPlayer == 3)
		{
			this.changeElectionPoints3 = 1;
			return;
		}
		if (myPlayer.isPlayer == 4)
		{
			this.changeElectionPoints4 = 1;
		}
	}

	/// <summary>
	/// The server relays the change to a remote owner, then every machine adds the points to the
	/// score slot indexed by this agent's player number.
	/// </summary>
	public void ChangeMainElectionScore(int numPoints)
	{
		if (gc.serverPlayer && !this.localPlayer)
		{
			this.objectMult.CallRpcChangeMainElectionScore(numPoints);
		}
		gc.sessionData.electionScore[this.isPlayer] += numPoints;
	}

	public bool QuestInvolvementFull()
	{
		return this.questGiverQuest != null || this.questEnderQuest != null || this.rescueForQuest != null || this.killForQuest != null;
	}

	/// <summary>
	/// Tripping only starts from whole-body mode 0 and switches it to 2, so a trip during another
	/// whole-body state is ignored.
	/// </summary>
	public void Trip(Item causerObject)
	{
		if (!this.Tripped() && this.agentHitboxScript.wholeBodyMode == 0)
		{
			this.agentHitboxScript.MustRefresh();
			this.statusEffects.ExitBox(false);
			this.agentHitboxScript.wholeBodyMode = 2;
			this.movement.StopChargingForward();
			this.tripped = true;
			this.trippedLocal = true;
			this.wholeBody.damagerItem = causerObject;
			if (this.isPlayer > 0)
			{
				if (this.localPlayer)
				{
					gc.playerControl.SetCantPressGameplayButtons("Trip", 1, this.isPlayer - 1);
				}
			}
			else if (this.mostRecentGoal == "Battle")
			{
				// Non-player agents remember that they were battling so they can resume after the
				// trip.
				this.battlingBeforeTrip = true;
			}
		}
	}

	public void UnTrip()
	{
		if (this.Tripped())
		{
			this.tripped = false;
			this.trippedLocal = false;
		}
		// Button locks are lifted even if the agent wasn't tripped, so this is safe to call more
		// than once.
		if (this.isPlayer > 0 && this.localPlayer)
		{
			gc.playerControl.SetCantPressGameplayButtons("Trip", 0, this.isPlayer - 1);
		}
	}

	public void UnJump()
	{
		if (this.jumped)
		{
			this.jumped = false;
		}
		if (this.isPlayer > 0 && this.localPlayer)
		{
			gc.playerControl.SetCantPressGameplayButtons("Jump", 0, this.isPlayer - 1);
		}
	}

	/// <summary>
	/// The jumped guard stops the network jump and box exit from repeating while already airborne.
	/// </summary>
	public void Jump()
	{
		if (this.jumped)
		{
			return;
		}
		this.agentHitboxScript.MustRefresh();
		this.objectMult.Jump();
		this.statusEffects.ExitBox(false);
		this.movement.StopChargingForward();
		this.jumped = true;
		this.agentHitboxScript.ExitWater();
	}

	/// <summary>
	/// Acts on gc.playerAgent and its partners, not on this agent. A player is only killed when it
	/// is alive and not teleporting, or has just finished the level, and has not already suicided.
	/// Otherwise a waiting coroutine retries once, guarded by suiciding.
	/// </summary>
	public void Suicide()
	{
		Debug.Log(string.Concat(new object[]
		{
			"Suicide ",
			gc.playerAgent.dead,
			" - ",
			gc.playerAgent.finishedLevelImmediate,
			" - ",
			gc.playerAgent.suicided
		}));
		if (gc.multiplayerMode)
		{
			// Online, only the server acts. It announces the suicide, tells each remote player
			// through an RPC, marks them as suicided, then kills its own player through
			// SuicideMult. Clients return without doing anything.
			if (gc.serverPlayer)
			{
				if (((!gc.playerAgent.dead && !gc.playerAgent.teleporting) || gc.playerAgent.finishedLevelImmediate) && !gc.playerAgent.suicided)
				{
					gc.playerAgent.objectMult.SendChatAnnouncement("Suicided", string.Empty, string.Empty);
					for (int i = 0; i < gc.playerAgentList.Count; i++)
					{
						if (gc.playerAgentList[i] != gc.playerAgent)
						{
							gc.playerAgentList[i].objectMult.CallRpcSuicide(gc.menuGUI.demoOver);
							gc.playerAgentList[i].finishedLevel = false;
							gc.playerAgentList[i].finishedLevelImmediate = false;
							gc.playerAgentList[i].fakeDead = false;
							gc.playerAgentList[i].suicided = true;
						}
					}
					this.SuicideMult();
					return;
				}
				if (!gc.playerAgent.suiciding && gc.playerAgent.teleporting)
				{
					gc.playerAgent.StartCoroutine(gc.playerAgent.SuicideWhenPossible());
				}
			}
			return;
		}
		if (((!gc.playerAgent.dead && !gc.playerAgent.teleporting) || gc.playerAgent.finishedLevelImmediate) && !gc.playerAgent.suicided)
		{
			gc.playerAgent.finishedLevel = false;
			gc.playerAgent.finishedLevelImmediate = false;
			gc.playerAgent.fakeDead = false;
			gc.finishedLevel = false;
			gc.playerAgent.suicided = true;
			// Invincible is removed first so that the -200 health change actually kills. Ghosts
			// keep their existing death method.
			gc.playerAgent.statusEffects.RemoveStatusEffect("Invincible", false);
			if (!gc.playerAgent.ghost)
			{
				if (gc.levelFeelingsScript.giantBombsExploded)
				{
					gc.playerAgent.deathMethod = "GiantBomb";
					gc.playerAgent.deathKiller = "Self";
				}
				else
				{
					gc.playerAgent.deathMethod = "Suicide";
					gc.playerAgent.deathKiller = "Self";
				}
			}
			gc.playerAgent.statusEffects.ChangeHealth(-200f);
			gc.ScreenShake(0.5f, 40f, gc.playerAgent.tr.position, null);
			gc.spawnerMain.SpawnNoise(this.tr.position, 3f, null, null, this);
		}
		else if (!gc.playerAgent.suiciding)
		{
			gc.playerAgent.StartCoroutine(gc.playerAgent.SuicideWhenPossible());
		}
		// Local partners with a player number above 1 are handled the same way. Player 1 was
		// already marked suicided above, so the loop skips it.
		if (gc.coopMode || gc.fourPlayerMode)
		{
			for (int j = 0; j < gc.playerAgentList.Count; j++)
			{
				Agent agent = gc.playerAgentList[j];
				Debug.Log(string.Concat(new object[]
				{
					"Suicide Coop: ",
					agent,
					" - ",
					agent.dead,
					" - ",
					agent.finishedLevelImmediate,
					" - ",
					agent.suicided,
					" - ",
					agent.isPlayer
				}));
				if (((!agent.dead && !agent.teleporting) || agent.finishedLevelImmediate) && !agent.suicided)
				{
					agent.finishedLevel = false;
					agent.finishedLevelImmediate = false;
					agent.fakeDead = false;
					gc.finishedLevel = false;
					agent.suicided = true;
					if (agent.isPlayer > 1)
					{
						agent.statusEffects.RemoveStatusEffect("Invincible", false);
						if (!agent.ghost)
						{
							if (gc.levelFeelingsScript.giantBombsExploded)
							{
								agent.deathMethod = "GiantBomb";
								agent.deathKiller = "Self";
							}
							else
							{
								agent.deathMethod = "Suicide";
								agent.deathKiller = "Self";
							}
						}
						agent.statusEffects.ChangeHealth(-200f);
						gc.ScreenShake(0.5f, 40f, agent.tr.position, null);
						gc.spawnerMain.SpawnNoise(agent.tr.position, 3f, null, null, agent);
					}
				}
				else if (!agent.suiciding && agent.isPlayer > 1)
				{
					agent.StartCoroutine(agent.SuicideWhenPossible());
				}
			}
		}
	}

	/// <summary>
	/// The online version of the local kill. It also cancels resurrection, has the server declare
	/// everyone dead, and starts a 3 s fail-safe for the death notification. If the player has
	/// already suicided, it only queues a retry.
	/// </summary>
	public void SuicideMult()
	{
		Debug.Log(string.Concat(new object[]
		{
			"SuicideMult ",
			gc.playerAgent.suicided,
			" - ",
			gc.playerAgent.suiciding
		}));
		if (!gc.playerAgent.suicided)
		{
			gc.playerAgent.finishedLevel = false;
			gc.playerAgent.finishedLevelImmediate = false;
			gc.playerAgent.fakeDead = false;
			gc.finishedLevel = false;
			gc.playerAgent.suicided = true;
			gc.playerAgent.statusEffects.RemoveStatusEffect("Invincible", false);
			gc.playerAgent.resurrect = false;
			if (!gc.playerAgent.ghost)
			{
				if (gc.levelFeelingsScript.giantBombsExploded)
				{
					gc.playerAgent.deathMethod = "GiantBomb";
					gc.playerAgent.deathKiller = "Self";
				}
				else
				{
					gc.playerAgent.deathMethod = "Suicide";
					gc.playerAgent.deathKiller = "Self";
				}
			}
			gc.playerAgent.statusEffects.ChangeHealth(-200f);
			gc.ScreenShake(0.5f, 40f, gc.playerAgent.tr.position, null);
			gc.spawnerMain.SpawnNoise(this.tr.position, 3f, null, null, this);
			if (gc.serverPlayer)
			{
				this.objectMult.AllDead(true);
			}
			base.StartCoroutine(this.QuestNotificationFailSafe());
			return;
		}
		if (!gc.playerAgent.suiciding)
		{
			gc.playerAgent.StartCoroutine(gc.playerAgent.SuicideWhenPossible());
		}
	}

	/// <summary>
	/// If the game-over notification still hasn't appeared 3 s after a suicide, the death
	/// notification is started directly.
	/// </summary>
	private IEnumerator QuestNotificationFailSafe()
	{
		yield return new WaitForSeconds(3f);
		if (!this.mainGUI.questNotification.gameIsOver)
		{
			base.StartCoroutine(gc.mainGUI.questNotification.Dead());
		}
		yield break;
	}

	/// <summary>
	/// suiciding is set first so only one waiter runs. It polls every frame until the player is
	/// neither dead nor a ghost, then calls Suicide again unless the game is already over.
	/// </summary>
	private IEnumerator SuicideWhenPossible()
	{
		this.suiciding = true;
		while (this.dead || this.ghost)
		{
			yield return null;
		}
		if (!gc.mainGUI.questNotification.gameIsOver)
		{
			this.Suicide();
		}
		yield break;
	}

	/// <summary>
	/// The members have the implicit values 0–6 in this order, the same numbers GetJobCode's table
	/// and GetCodeFromJob's switch use.
	/// </summary>
	public enum jobType
	{
		None,
		Follow,
		GoHere,
		Ruckus,
		Attack,
		LockpickDoor,
		HackSomething
	}
}
