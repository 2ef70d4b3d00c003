using System;
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using Rewired;
using UnityEngine;
using UnityEngine.Networking;

public partial class StatusEffects : MonoBehaviour {
	public void ChangeHealth(float healthNum, PlayfieldObject damagerObject, NetworkInstanceId cameFromClient, float clientFinalHealthNum, string damagerObjectName, byte extraVar) {
		if (agent.teleporting && !agent.skillPoints.justGainedLevel) {
			return;
		}
		if (agent.ghost && agent.skillPoints.justGainedLevel) {
			return;
		}
		if (agent.dead && agent.skillPoints.justGainedLevel && !agent.teleporting && !agent.suicided && !agent.finishedLevel && !agent.finishedLevelImmediate && !agent.finishedLevelRealMult && !agent.oma.finishedLevel) {
			return;
		}
		if (agent.finishedLevel || agent.finishedLevelImmediate || agent.finishedLevelRealMult || agent.oma.finishedLevel) {
			if (!agent.suicided && healthNum < 0f) {
				return;
			}
		}
		if (agent.butlerBot) {
			return;
		}
		if (agent.hologram) {
			return;
		}
		if (gc.cinematic && gc.levelTheme == 5) {
			return;
		}
		float origHealthNum = healthNum;
		bool finalHealthKnockedOut = false;
		bool damageRelevant = false;
		if (healthNum < 0f) {
			float origHealthNumDebug = 0f;
			if (this.hasStatusEffect("Invincible") && !ignoreInvincible) {
				if (gc.debugMode) {
					origHealthNumDebug = healthNum;
				}
				healthNum = 0f;
			}
			if (agent.oma.superSpecialAbility || hasTrait("ChargeNoHealthLoss")) {
				if (agent.chargingForward) {
					healthNum *= 0.4f;
				}
			}
			if (agent.oma.hidden && !GotStatusEffectDamage()) {
				BecomeNotHidden();
			}
			if (damagerObject != null) {
				damageRelevant = true;
				ExitBox(true);
				if (!agent.oma.superSpecialAbility && !hasTrait("BumpsDontEndCamouflage")) {
					RemoveInvisibleLimited();
				}
			}
			if (agent.isPlayer > 0) {
				gc.playerControl.Vibrate(agent.isPlayer, Mathf.Clamp(-healthNum / 100f + 0.05f, 0f, 0.25f), Mathf.Clamp(-healthNum / 132f + 0.05f, 0f, 0.2f));
			}
			if (agent.justHitByAgent2 != null && agent.justHitByAgent2 != agent) {
				Relationship relationship = agent.relationships.GetRelationship(agent.justHitByAgent2);
				Relationship relationship2 = agent.justHitByAgent2.relationships.GetRelationship(agent);
				if (relationship != null && relationship2 != null) {
					if (!agent.justHitByAgent2.objectAgent && agent.deathMethod != "Bite") {
						bool flag = false;
						bool flag2 = true;
						if (damageRelevant) {
							if (damagerObject.playfieldObjectType == "Explosion") {
								Explosion explosion = (Explosion)damagerObject;
								if (explosion.explosionType != "Normal") {
									flag2 = false;
								}
							} else if (damagerObject.playfieldObjectType == "Fire") {
							    flag2 = false;
							}
						}
						if (flag2 && healthNum < 0f) {
							if (agent.isPlayer > 0 && agent.justHitByAgent2.isPlayer > 0 && !gc.pvp) {
								healthNum = 0f;
								finalHealthKnockedOut = true;
							}
							else {
								if (relationship.relTypeCode == relStatus.Aligned || relationship.relTypeCode == relStatus.Loyal) {
									if (agent.isPlayer == 0 && !agent.dead && healthNum != -200f) {
										healthNum = (float) Mathf.Clamp((int) (healthNum / 3f), -1000, -1);
										flag = true;
									}
								}
								if (relationship2.relTypeCode == relStatus.Aligned || relationship2.relTypeCode == relStatus.Loyal) {
									if (agent.justHitByAgent2.isPlayer == 0 && !agent.dead && healthNum != -200f && !flag) {
										healthNum = (float) Mathf.Clamp((int) (healthNum / 3f), -1000, -1);
									}
								}
							}
						}
					}
					if (!agent.suicided) {
						if (hasTrait("ChanceAttacksDoZeroDamage2")) {
							int num = agent.DetermineLuck(10, "ChanceAttacksDoZeroDamage");
							if (gc.percentChance(num)) {
								healthNum = 0f;
							}
						} else if (hasTrait("ChanceAttacksDoZeroDamage")) {
							int num2 = agent.DetermineLuck(5, "ChanceAttacksDoZeroDamage");
							if (gc.percentChance(num2)) {
								healthNum = 0f;
							}
						}
					}
					if (gc.serverPlayer) {
						if (agent.hasStealingFromAgent && agent.justHitByAgent2 == agent.stealingFromAgent) {
							agent.SetDefaultGoal("WanderFar");
						}
						if (healthNum < 0f && (relationship.relTypeCode == relStatus.Aligned || relationship.relTypeCode == relStatus.Submissive)) {
							relationship.damageDone += (int)(-(int)healthNum);
							if (!agent.justHitByAgent2.objectAgent) {
								if (agent.justHitByAgent2.mostRecentGoalCode == goalType.Battle) {
									relationship.hitNumberOfTimesInCombat++;
								}
								else {
									relationship.hitNumberOfTimes++;
								}
							}
							if (relationship.damageDone >= 10 && (relationship.hitNumberOfTimes > 4 || relationship.hitNumberOfTimesInCombat > 12) && agent.isPlayer == 0 && (agent.isPlayer != 0 || agent.justHitByAgent2.isPlayer != 0) || agent.killForQuest != null && agent.isPlayer == 0 && (agent.justHitByAgent2.isPlayer != 0 || agent.justHitByAgent2.hasEmployer) || agent.oma.didAsk && (agent.justHitByAgent2.isPlayer != 0 || agent.justHitByAgent2.hasEmployer)) {
								agent.relationships.SetRel(agent.justHitByAgent2, "Hateful");
								agent.relationships.SetRelHate(agent.justHitByAgent2, 5);
								if (agent.justHitByAgent2.isPlayer > 0) {
									agent.justHitByAgent2.relationships.SetRel(agent, "Hateful");
								}
								if (!agent.isMayor) {
									List<Agent> agentList = gc.agentList;
									for (int j = 0; j < agentList.Count; j++) {
										Agent agent2 = agentList[j];
										if (Vector2.Distance(agent2.curPosition, agent.curPosition) < agent2.LOSRange / agent.hardToSeeFromDistance) {
											relStatus relCode = agent2.relationships.GetRelCode(agent);
											if (relCode == relStatus.Aligned && agent2.movement.HasLOSObject360(agent)) {
												agent2.relationships.SetRel(agent.justHitByAgent2, "Hateful");
												agent2.relationships.SetRelHate(agent.justHitByAgent2, 5);
												if (agent.justHitByAgent2.isPlayer > 0) {
													agent.justHitByAgent2.relationships.SetRel(agent2, "Hateful");
												}
											}
											if (relCode == relStatus.Loyal) {
												relStatus relCode2 = agent2.relationships.GetRelCode(agent.justHitByAgent2);
												if (relCode2 != relStatus.Aligned && relCode2 != relStatus.Loyal && agent2.movement.HasLOSObject360(agent)) {
													agent2.relationships.SetRel(agent.justHitByAgent2, "Hateful");
													agent2.relationships.SetRelHate(agent.justHitByAgent2, 5);
													if (agent.justHitByAgent2.isPlayer > 0) {
														agent.justHitByAgent2.relationships.SetRel(agent2, "Hateful");
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			if (!GotStatusEffectDamage() || agent.health + healthNum <= 0f) {
				if (agent.isPlayer == 0 && agent.interactingAgent != null) {
					agent.StopInteraction();
				}
				if (this.hasStatusEffect("Dizzy")) {
					this.RemoveStatusEffect("Dizzy");
				}
				if (this.hasStatusEffect("Electrocuted")) {
					this.RemoveStatusEffect("Electrocuted");
				}
			}
			if (healthNum != -200f && healthNum != -2000f && !finalHealthKnockedOut) {
				if (agent.isPlayer > 0 && agent.localPlayer) {
					float healthDisplayNum = healthNum;
					if (origHealthNumDebug != 0f) {
						healthDisplayNum = origHealthNumDebug;
					}
					gc.alienFX.PlayerHurt(agent);
					if (agent.critted) {
						if (!agent.dead || agent.fakeDead) {
							gc.spawnerMain.SpawnStatusText(agent, "PlayerHealthDownCrit", Mathf.Abs(healthDisplayNum).ToString(), cameFromClient);
						}
					}
					else if (!agent.dead || agent.fakeDead) {
						gc.spawnerMain.SpawnStatusText(agent, "PlayerHealthDown", Mathf.Abs(healthDisplayNum).ToString(), cameFromClient);
					}
				}
				else {
					float healthDisplayNum2 = healthNum;
					if (clientFinalHealthNum != -999f) {
						healthDisplayNum2 = clientFinalHealthNum;
					}
					if (agent.critted) {
						if (!agent.dead || agent.fakeDead) {
							gc.spawnerMain.SpawnStatusText(agent, "NPCHealthDownCrit", Mathf.Abs(healthDisplayNum2).ToString(), cameFromClient);
						}
					}
					else if (!agent.dead || agent.fakeDead) {
						gc.spawnerMain.SpawnStatusText(agent, "NPCHealthDown", Mathf.Abs(healthDisplayNum2).ToString(), cameFromClient);
					}
				}
			}
			agent.critted = false;
			if (agent.health + healthNum <= 0f && !agent.dead) {
			}
			else {
				bool flag3 = false;
				if (damageRelevant && damagerObject.bulletType == bulletStatus.GhostBlaster) {
					agent.objectSprite.Flash("GhostBlaster");
					flag3 = true;
				}
				if (!flag3) {
					agent.objectSprite.Flash();
					if (gc.multiplayerMode && damageRelevant && damagerObjectName != "Bullet" && damagerObjectName != "Melee" && damagerObjectName != "Explosion") {
						agent.objectMult.AgentFlash();
					}
				}
			}
			if (gc.levelType == "Tutorial" && agent.isPlayer > 0) {
				gc.tutorial.LoseHealth();
			}
			if (agent.isPlayer > 0) {
				timeSinceLastDamaged = 0f;
			}
			if (agent.arenaBattler && !agent.arenaBattleStarted && gc.serverPlayer) {
				agent.arenaBattleStarted = true;
				for (int i = 0; i < agent.gc.objectRealList.Count; i++) {
					ObjectReal objectReal = agent.gc.objectRealList[i];
					if (objectReal.startingChunk == agent.startingChunk && objectReal.objectName == "EventTriggerFloor") {
						EventTriggerFloor eventTriggerFloor = (EventTriggerFloor)objectReal;
						if (eventTriggerFloor.triggerState == "Initial") {
							eventTriggerFloor.triggerState = "FightsOver";
						}
					}
				}
			}
			if (agent.challengedToFight > 0 && agent.justHitByAgent2 != null) {
				if (agent.justHitByAgent2.isPlayer != 0) {
					if (agent.challengedToFight == 1 || (agent.challengedToFight == 2 && (damagerObjectName == "Bullet" || damagerObjectName == "Explosion" ||
					                                                                      damagerObjectName == "Fire"))) {
						agent.challengedToFight = 0;
						agent.challengedToFightAgentID = 0;
						agent.challengedToFightAgent = null;
						agent.SetFollowing(null);
						agent.SayDialogue("NotFair");
					}
				}
				else {
					relStatus relCode3 = agent.justHitByAgent2.relationships.GetRelCode(agent.challengedToFightAgent);
					if (relCode3 == relStatus.Aligned || relCode3 == relStatus.Loyal) {
						agent.challengedToFight = 0;
						agent.challengedToFightAgentID = 0;
						agent.challengedToFightAgent = null;
						agent.SetFollowing(null);
						agent.SayDialogue("NotFair");
					}
				}
			}
		}
		else if (healthNum > 0f) {
			if (zombieResurrecting || healthNum == 1000f) {
				finalHealthKnockedOut = true;
			}
			if (!finalHealthKnockedOut) {
				if (healthNum == agent.healthMax && !agent.finishedLevel) {
					if (agent.skillPoints.justGainedLevel) {
						gc.spawnerMain.SpawnStatusText(agent, "HealthUpSlower", "FullHealth", "StatusEffect", cameFromClient);
					}
					else {
						gc.alienFX.GainHealth(agent);
						gc.spawnerMain.SpawnStatusText(agent, "HealthUp", "FullHealth", "StatusEffect", cameFromClient);
					}
				}
				else if (!agent.finishedLevel) {
					gc.alienFX.GainHealth(agent);
					gc.spawnerMain.SpawnStatusText(agent, "HealthUp", healthNum.ToString(), cameFromClient);
				}
			}
		}
		if (clientFinalHealthNum != -999f) {
			if (clientFinalHealthNum > 0f && agent.health < 0f) {
				agent.health = 0f;
			}
			agent.health += clientFinalHealthNum;
		}
		else {
			agent.health += healthNum;
		}
		bool relevantExtraVar = false;
		if (cameFromClient != NetworkInstanceId.Invalid && healthNum < 0f && agent.isPlayer == 0) {
			GameObject gameObject = NetworkServer.FindLocalObject(cameFromClient);
			Agent component = gameObject.GetComponent<Agent>();
			agent.justHitByAgent3 = true;
			if (!component.invisible) {
				agent.relationships.AddRelHate(component, Mathf.Clamp((int) Mathf.Abs(healthNum), 5, 200));
			}
			agent.justHitByAgent3 = false;
			if (extraVar == 1) {
				relevantExtraVar = true;
			}
		}
		if (!finalHealthKnockedOut || healthNum != 0f) {
			agent.objectMult.ChangeHealth(origHealthNum, damagerObject, cameFromClient, healthNum);
		}
		agent.SetBrainActive(true);
		if (hasTrait("FastWhenHealthLow") || hasTrait("FastWhenHealthLow2")) {
			agent.FindSpeed();
		}
		if (agent.health > agent.healthMax && !hasTrait("Supercharge")) {
			agent.health = agent.healthMax;
		}
		if (agent.health <= agent.healthMax && hasTrait("Supercharge")) {
			RemoveTrait("Supercharge");
		}
		if (agent.isPlayer > 0 && agent.localPlayer) {
			healthBar.StartChange();
		}
		if (agent.isPlayer == 0 || !agent.localPlayer) {
			if (agent.agentHealthBar != null) {
				agent.agentHealthBar.ChangeHealth();
			}
		}
		if (agent.isPlayer > 0 && agent.localPlayer &&
		    ((!agent.dead || agent.fakeDead) && healthNum != -200f && healthNum < 0f)) {
			gc.stats.AddToStat(agent, "DamageTaken", -((int) healthNum));
		}
		if (healthNum < 0f) {
			UseQuickEscapeTeleporter(false);
		}
		bool flag4 = true;
		bool flag5 = false;
		if (gc.multiplayerMode) {
			if (agent.isPlayer != 0 && !agent.localPlayer) {
				flag4 = false;
			}
			if (!gc.serverPlayer && agent.isPlayer == 0) {
				flag4 = true;
				flag5 = true;
			}
		}
		bool flag7 = false;
		bool flag8 = false;
		if (flag4) {
			if (agent.dead && agent.fakeDead) {
				flag7 = false;
			}
			else if (agent.dead) {
				flag7 = true;
			}
			if (agent.ghost && agent.isPlayer > 0 && agent.health > -40f) {
				flag7 = true;
			}
		}
		if (agent.sleepKnockedOut && agent.agentHitboxScript.wholeBodyAnimType == "Sleep") {
			agent.agentHitboxScript.PlayWholeBodyAnim("Dead");
		}
		if (agent.health <= 0f && !flag7 && flag4) {
			if (agent.KnockedOut() || agent.arrested || agent.FellInHole()) {
				if (this.hasStatusEffect("Resurrection") && agent.isPlayer == 0) {
					if (agent.FellInHole()) {
						this.RemoveStatusEffect("Resurrection", false);
					}
					else {
						this.RemoveStatusEffect("Resurrection");
					}
				}
			}
			if (this.hasStatusEffect("Resurrection") && agent.possessing) {
				for (int k = 0; k < StatusEffectList.Count; k++) {
					if (StatusEffectList[k].statusEffectName == "Resurrection" &&
					    !StatusEffectList[k].infiniteTime) {
						RemoveStatusEffect("Resurrection");
						break;
					}
				}
			}
			if (this.hasStatusEffect("Resurrection") || this.hasStatusEffect("ExtraLife") || agent.possessing) {
				if (!gc.mainGUI.menuGUI.endedGame && !flag5 && !agent.suicided) {
					agent.resurrect = true;
				}
			}
			if (!agent.resurrect) {
				if (!agent.zombified && agent.zombieWhenDead && agent.isPlayer == 0 && !agent.inhuman && !agent.FellInHole()) {
					if (agent.justHitByAgent2 != null && agent.justHitByAgent2.zombified) {
						agent.zombifiedByAgent = agent.justHitByAgent2;
					}
					agent.zombified = true;
					agent.resurrect = true;
					if (agent.nonQuestObjectMarker != null) {
						bool flag9 = true;
						for (int m = 0; m < gc.playerAgentList.Count; m++) {
							if (gc.playerAgentList[m].agentName == "Zombie") {
								flag9 = false;
							}
						}
						if (flag9) {
							UnityEngine.Object.Destroy(agent.nonQuestObjectMarker.gameObject);
						}
					}
				}
				if (agent.zombified && agent.isPlayer != 0 && !agent.suicided) {
					if (!agent.resurrect && agent.justHitByAgent2 != null && !agent.zombified && agent.justHitByAgent2.statusEffects.hasTrait("ResurrectionAllies") && !agent.justHitByAgent2.zombified && gc.percentChance(30)) {
						agent.resurrect = true;
					}
				}
			}
			else {
				if (agent.zombified && agent.employer != null) {
					agent.zombifiedByAgent = agent.employer;
				}
			}
			if (agent.transforming && agent.isPlayer > 0 && !flag5) {
				Debug.Log("Remove Werewolf (Dead)");
				if (gc.serverPlayer) {
					this.RemoveStatusEffect("WerewolfEffect");
					agent.objectMult.SpecialAbility("WerewolfTransformBackDead");
				}
				else {
					agent.objectMult.SpecialAbility("WerewolfTransformBackStartDead");
				}
			}
			agent.movement.StopChargingForward();
			if (agent.isPlayer > 0) {
				this.RechargeSpecialAbilityImmediate();
			}
			if (agent.KnockedOut()) {
				if (!gc.audioHandler.soundsPlaying.Contains("ChloroformAgent") && !agent.arrested) {
					gc.audioHandler.Play(agent, "AgentKnockOut");
				}
				if (!agent.arrested && !flag5 && !agent.FellInHole() && !agent.disappeared) {
					gc.spawnerMain.SpawnStateIndicator(agent, "DizzyStars");
				}
				agent.health = 0f;
				if (agent.sleeping) {
					agent.sleepKnockedOut = true;
				}
			}
			else {
				if (agent.agentName == "Robot") {
					gc.audioHandler.Play(agent, "RobotDeath");
				}
				else if (!agent.FellInHole()) {
					gc.audioHandler.Play(agent, "AgentDie");
				}
				if (agent.isPlayer != 0) {
					gc.audioHandler.Play(agent, "PlayerDeath");
					playedPlayerDeath = true;
				}
			}
			if (gc.levelType == "Tutorial") {
				gc.tutorial.KillAgent(agent);
			}
			if (cameFromClient == NetworkInstanceId.Invalid && damageRelevant && damagerObject.CompareTag("Bullet") &&
			    !damagerObject.nonLethal && agent.tickEndDamage == 0) {
				agent.rb.velocity = Vector2.zero;
				agent.rb.angularVelocity = 0f;
				agent.movement.KnockBackBullet(damagerObject.go, Mathf.Abs(healthNum) * 30f, false, damagerObject);
			}
			ExitBox(true);
			RemoveInvisibleLimited();
			bool flag12 = false;
			if(agent.justHitByAgent2 && agent.justHitByAgent2.agentName == "Custom") {
				agent.deathKiller = agent.justHitByAgent2.agentRealName;
				flag12 = true;
			}
			if(!flag12 && agent.killedByAgentIndirect && agent.killedByAgentIndirect.agentName == "Custom") {
				agent.deathKiller = agent.killedByAgentIndirect.agentRealName;
			}
			if ((!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode) || agent.isPlayer == 0 || agent.resurrect) {
				if (!gc.serverPlayer) {
					agent.killedOnClient = true;
				}
				SetupDeath(damagerObject, flag5);
				agent.pathing = 0;
				agent.movement.PathStop();
				agent.SetBrainActive(false);
				agent.brainUpdate.slowAIWait = 0;
				if (gc.serverPlayer) {
					if (agent.brain.Goals.Count > 0) {
						agent.brain.RemoveAllSubgoals(agent.brain.Goals[0]);
					}
					agent.brain.Goals.Clear();
				}
				agent.inCombat = false;
				agent.inFleeCombat = false;
				if (agent.isPlayer > 0) {
					agent.interactionHelper.gameObject.SetActive(false);
				}
				if (!agent.KnockedOut()) {
					gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
				}
				agent.relationships.SetAllRel2("Dead");
				agent.job = string.Empty;
				agent.jobCode = jobType.None;
				agent.jobBig = string.Empty;
				agent.jobBigCode = jobType.None;
				agent.SetFollowing(null);
				if (!agent.resurrect) {
					agent.SetEmployerNullLate();
				}
				agent.SetTraversable(string.Empty);
				if (agent.lightReal != null) {
					agent.lightReal.tr.localPosition = new Vector3(0f, -0.2f, 0f);
				}
				bool isInnocent = true;
				if (agent.justHitByAgent2 || agent.killedByAgentIndirect) {
					if (agent.justHitByAgent2) {
						agent.killedByAgent = agent.justHitByAgent2;
					}
					else if (agent.killedByAgentIndirect) {
						agent.killedByAgent = agent.killedByAgentIndirect;
					}
					Agent tempAgent = null;
					if (agent.killedByAgent.isPlayer > 0) {
						tempAgent = agent.killedByAgent;
					}
					else if (agent.killedByAgent.employer != null && agent.killedByAgent.employer.isPlayer > 0) {
						tempAgent = agent.killedByAgent.employer;
					}
					isInnocent = IsInnocent(tempAgent);
				}
				if (!flag5) {
					bool flag13 = false;
					if (agent.killedByAgentIndirect != null && agent.killedByAgentIndirect != agent) {
						if (agent.killedByAgentIndirect.zombified && agent.agentName == "Zombie") {
							flag13 = true;
						}
						agent.killedByAgent = agent.killedByAgentIndirect;
						if (agent.isPlayer == 0 && agent.killedByAgent.isPlayer != 0 && !flag13) {
							gc.stats.AddToStat(agent, "IndirectlyKilled", 1);
							if (isInnocent) {
								gc.stats.AddToStat(agent.killedByAgent, "InnocentsKilled", 1);
							}
							if (agent.startingChunkReal != null && agent.startingChunkReal.finalQuest != null &&
							    agent.killedByAgent.isPlayer != 0 && agent.startingChunkReal.finalQuest.questType != string.Empty) {
								agent.startingChunkReal.finalQuest.killedOnQuest[agent.killedByAgent.isPlayer] = true;
							}
						}
						if (agent.isPlayer == 0) {
							if (!agent.resurrect || agent.zombified) {
								if (!flag13 && agent.relationships.GetRel(agent.killedByAgent) != "Aligned") {
									if (KillerIsRival()) {
										agent.killedByAgent.skillPoints.AddPoints("IndirectlyKillRival");
									}
									else if (isInnocent) {
										agent.killedByAgent.skillPoints.AddPoints("IndirectlyKillInnocent");
									}
									else {
										agent.killedByAgent.skillPoints.AddPoints("IndirectlyKill");
									}
								}
							}
						}
					}
					else if (agent.justHitByAgent2 != null && agent.justHitByAgent2 != agent) {
						agent.killedByAgent = agent.justHitByAgent2;
						if (agent.killedByAgent.zombified && agent.agentName == "Zombie") {
							flag13 = true;
						}
						if (agent.isPlayer == 0 && agent.killedByAgent.isPlayer != 0 && !flag13 && !agent.arrested) {
							if (agent.KnockedOut()) {
								gc.stats.AddToStat(agent.killedByAgent, "KnockedOut", 1);
							}
							else {
								gc.stats.AddToStat(agent.killedByAgent, "Killed", 1);
								if (isInnocent) {
									gc.stats.AddToStat(agent.killedByAgent, "InnocentsKilled", 1);
								}
								if (agent.startingChunkReal != null && agent.startingChunkReal.finalQuest != null &&
								    agent.killedByAgent.isPlayer != 0 &&
								    agent.startingChunkReal.finalQuest.questType != string.Empty) {
									agent.startingChunkReal.finalQuest.killedOnQuest[agent.killedByAgent.isPlayer] = true;
								}
							}
						}
						if (agent.isPlayer == 0) {
							if (!agent.resurrect || agent.zombified) {
								if (!flag13) {
									if (agent.KnockedOut()) {
										if (agent.deathMethod == "Arrested") {
											if (isInnocent) {
												agent.killedByAgent.skillPoints.AddPoints("ArrestedPointsInnocent");
												gc.quests.AddBigQuestPoints(agent.killedByAgent, "ArrestInnocent");
												gc.quests.AddBigQuestPoints(agent.killedByAgent, agent, "Neutralize");
											}
											else {
												if (agent.relationships.GetRel(agent.killedByAgent) != "Aligned") {
													agent.killedByAgent.skillPoints.AddPoints("ArrestedPoints");
												}
												gc.quests.AddBigQuestPoints(agent.killedByAgent, "ArrestGuilty");
												gc.quests.AddBigQuestPoints(agent.killedByAgent, agent, "Neutralize");
											}
										}
										else if (KillerIsRival()) {
											if (agent.relationships.GetRel(agent.killedByAgent) != "Aligned") {
												agent.killedByAgent.skillPoints.AddPoints("KnockOutPointsRival");
											}
											gc.quests.AddBigQuestPoints(agent.killedByAgent, "KillGuilty");
											gc.quests.AddBigQuestPoints(agent.killedByAgent, agent, "Neutralize");
										}
										else if (isInnocent) {
											if (agent.relationships.GetRel(agent.killedByAgent) != "Aligned") {
												agent.killedByAgent.skillPoints.AddPoints("KnockOutPointsInnocent");
											}
											gc.quests.AddBigQuestPoints(agent.killedByAgent, "KillInnocent");
											gc.quests.AddBigQuestPoints(agent.killedByAgent, agent, "Neutralize");
										}
										else {
											if (agent.relationships.GetRel(agent.killedByAgent) != "Aligned") {
												agent.killedByAgent.skillPoints.AddPoints("KnockOutPoints");
											}
											gc.quests.AddBigQuestPoints(agent.killedByAgent, "KillGuilty");
											gc.quests.AddBigQuestPoints(agent.killedByAgent, agent, "Neutralize");
										}
									}
									else {
										if (KillerIsRival()) {
											if (agent.relationships.GetRel(agent.killedByAgent) != "Aligned") {
												agent.killedByAgent.skillPoints.AddPoints("KillPointsRival");
											}
											gc.quests.AddBigQuestPoints(agent.killedByAgent, "KillGuilty");
											gc.quests.AddBigQuestPoints(agent.killedByAgent, agent, "Dead");
											gc.quests.AddBigQuestPoints(agent.killedByAgent, agent, "Neutralize");
											gc.quests.AddBigQuestPoints(agent.killedByAgent, agent, "BloodlustKill");
										}
										else if (isInnocent) {
											if (agent.relationships.GetRel(agent.killedByAgent) != "Aligned") {
												agent.killedByAgent.skillPoints.AddPoints("KillPointsInnocent");
											}
											gc.quests.AddBigQuestPoints(agent.killedByAgent, "KillInnocent");
											gc.quests.AddBigQuestPoints(agent.killedByAgent, agent, "Dead");
											gc.quests.AddBigQuestPoints(agent.killedByAgent, agent, "Neutralize");
											gc.quests.AddBigQuestPoints(agent.killedByAgent, agent, "BloodlustKill");
										}
										else {
											if (agent.relationships.GetRel(agent.killedByAgent) != "Aligned") {
												agent.killedByAgent.skillPoints.AddPoints("KillPoints");
											}
											gc.quests.AddBigQuestPoints(agent.killedByAgent, "KillGuilty");
											gc.quests.AddBigQuestPoints(agent.killedByAgent, agent, "Dead");
											gc.quests.AddBigQuestPoints(agent.killedByAgent, agent, "Neutralize");
											gc.quests.AddBigQuestPoints(agent.killedByAgent, agent, "BloodlustKill");
										}
									}
								}
							}
						}
					}
					if (agent.killForQuest != null && agent.justHitByAgent2 != null && agent.justHitByAgent2.isPlayer > 0) {
						agent.killForQuest.playerTally[agent.justHitByAgent2.isPlayer - 1]++;
					}
					if (agent.justHitByAgent2 != null && agent.isPlayer == 0) {
						if (!agent.justHitByAgent2.resurrect || agent.justHitByAgent2.zombified) {
							if (!flag13) {
								if (agent.justHitByAgent2.zombified && agent.agentName == "Zombie") {
									flag13 = true;
								}
								if (agent.justHitByAgent2.employer != null && !flag13) {
									agent.justHitByAgent2.killsForEmployer++;
									gc.stats.AddToStat(agent.justHitByAgent2.employer, "IndirectlyKilled", 1);
									if (KillerIsRival()) {
										if (agent.killedByAgent.employer != null) {
											agent.killedByAgent.employer.skillPoints.AddPoints("IndirectlyKillRival");
										}
									}
									else if (isInnocent) {
										agent.justHitByAgent2.employer.skillPoints.AddPoints("IndirectlyKillInnocent");
									}
									else {
										agent.justHitByAgent2.employer.skillPoints.AddPoints("IndirectlyKill");
									}
									if (agent.startingChunkReal != null && agent.startingChunkReal.finalQuest != null &&
									    agent.startingChunkReal.finalQuest.questType != string.Empty) {
										agent.startingChunkReal.finalQuest.killedOnQuest[agent.justHitByAgent2.employer.isPlayer] = true;
									}
								}
								ActivateKillProfiter();
							}
						}
					}
					if (!agent.KnockedOut()) {
						RealKillRepercussions(flag5);
					}
					if (gc.serverPlayer) {
						if (agent.agentName == "Gangbanger" && agent.killedByAgent != null) {
							if (agent.killedByAgent.isPlayer != 0) {
								gc.sessionData.gangbangersKilled++;
								if (gc.sessionData.gangbangersKilled >= gc.unlocks.gangbangerUnlockAmount) {
									gc.unlocks.DoUnlock("GangbangerB", "Agent");
								}
								if (gc.multiplayerMode) {
									gc.playerAgent.objectMult.CallRpcUnlockProgressAll("GangbangerB", "Agent");
								}
							}
						}
						else if (agent.agentName == "Ghost") {
							gc.unlocks.DoUnlock("Werewolf", "Agent");
							if (gc.multiplayerMode) {
								gc.playerAgent.objectMult.CallRpcUnlockAll("Werewolf", "Agent");
							}
						}
						else if (agent.agentName == "Assassin") {
							gc.unlocks.DoUnlock("AssassinsEveryLevel", "Challenge");
							if (gc.multiplayerMode) {
								gc.playerAgent.objectMult.CallRpcUnlockAll("AssassinsEveryLevel", "Challenge");
							}
						}
						else {
							if ((agent.originalWerewolf || agent.oma.secretWerewolf) && agent.killedByAgent != null) {
								if (agent.killedByAgent.isPlayer != 0) {
									gc.unlocks.DoUnlockProgress("ManyWerewolf", "Challenge", 1);
									if (gc.multiplayerMode) {
										gc.playerAgent.objectMult.CallRpcUnlockProgressAll("ManyWerewolf", "Challenge");
									}
								}
							}
							else {
								if (agent.agentName == "OfficeDrone") {
									if (agent.oma.offeredOfficeDrone) {
										gc.ChangeStockPrice("Negative2");
									}
									else {
										gc.ChangeStockPrice("Negative");
									}
								}
							}
						}
					}
				}

				if (agent.protectingAgent != null) {
					agent.protectingAgent.hasProtector = false;
				}
			}
			else {
				Debug.Log("SETUPDEATH " + agent);
				SetupDeath(damagerObject, flag5);
				if (!agent.KnockedOut()) {
					if (gc.arcadeMode) {
						StartCoroutine(WaitForArcadeContinue());
					}
					else {
						StartCoroutine(WaitForGhostRespawn());
					}
				}
			}
		}
		else if (agent.KnockedOut() && agent.health <= -10f || ((agent.FellInHole() && agent.health <= 0f) || agent.burnt)) {
			if (flag4) {
				Debug.Log("Death Type 2: " + agent);
				if (!gc.serverPlayer && agent.isPlayer != 0 && agent.localPlayer) {
					agent.objectMult.CallCmdDieAfterKnockout();
				}
				if (agent.KnockedOut()) {
					if (gc.levelType == "Tutorial") {
						gc.tutorial.tutorialPeopleKilled++;
					}
				}
				agent.knockedOut = false;
				agent.knockedOutLocal = false;
				agent.sleepKnockedOut = false;
				if (gc.levelType == "Tutorial") {
					flag8 = true;
				}
				if (!agent.dead) {
					RealKillRepercussions(flag5);
				}
				gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
				agent.relationships.SetAllRel2("Dead");
				agent.job = string.Empty;
				agent.jobCode = jobType.None;
				agent.jobBig = string.Empty;
				agent.jobBigCode = jobType.None;
				agent.SetFollowing(null);
				if (!agent.resurrect) {
					agent.SetEmployerNullLate();
				}
				if (agent.isMayor) {
					gc.ending.SetMayorTurnover("Dead");
				}
				agent.SetTraversable(string.Empty);
				agent.agentHitboxScript.eyesWBGO.SetActive(true);
				if (agent.isPlayer > 0) {
					if (agent.possessing) {
						agent.resurrect = true;
					}
					SetupDeath(damagerObject, flag5);
					if (!agent.resurrect) {
						if (gc.coopMode || gc.multiplayerMode || (gc.fourPlayerMode && !gc.arcadeMode)) {
							if (agent.FellInHole()) {
								RespawnAsGhost();
							}
							else {
								StartCoroutine(WaitForGhostRespawn());
							}
						}
						else if (gc.arcadeMode) {
							Debug.Log("SETUPDEATH 2" + agent);
							StartCoroutine(WaitForArcadeContinue());
						}
					}
				}
				else {
					agent.Say();
					if (!agent.zombified && agent.zombieWhenDead && agent.isPlayer == 0 && !agent.inhuman && !agent.FellInHole() && !agent.burnt) {
						if (agent.justHitByAgent2 != null && agent.justHitByAgent2.zombified) {
							agent.zombifiedByAgent = agent.justHitByAgent2;
						}
						agent.zombified = true;
						agent.resurrect = true;
						if (agent.nonQuestObjectMarker != null) {
							bool flag15 = true;
							for (int num7 = 0; num7 < gc.playerAgentList.Count; num7++) {
								if (gc.playerAgentList[num7].agentName == "Zombie") {
									flag15 = false;
								}
							}
							if (flag15) {
								UnityEngine.Object.Destroy(agent.nonQuestObjectMarker.gameObject);
							}
						}
						StartCoroutine(ResurrectSequence());
					}
					else if (agent.resurrect && agent.isPlayer == 0 && !agent.FellInHole()) {
						StartCoroutine(ResurrectSequence());
					}
				}
				agent.agentHitboxScript.wholeBodyMode = 0;
				agent.agentHitboxScript.SetWBSprites();
			}
		}
		if (flag4) {
			if (agent.frozen && !agent.dead && healthNum <= 0f && agent.deathMethod != "Poison" && agent.deathMethod != "Nicotine" && agent.deathMethod != "Acid" && agent.deathMethod != "Cyanide") {
				this.RemoveStatusEffect("Frozen");
			}
			if (agent.frozen && agent.resurrect) {
				this.RemoveStatusEffect("Frozen");
				agent.frozen = false;
				agent.objectSprite.agentColorDirty = true;
			}
			if (agent.ghost && agent.dead) {
				if (gc.multiplayerMode) {
					agent.objectMult.Gib(2);
				}
				GhostGib();
			}
			else if (agent.frozen && agent.dead && !agent.KnockedOut() && !agent.FellInHole() && !agent.disappeared && !agent.resurrect && !agent.inhuman) {
				if (gc.serverPlayer || (!gc.serverPlayer && (agent.localPlayer || flag5))) {
					if (gc.multiplayerMode) {
						agent.objectMult.Gib(1);
					}
					IceGib();
				}
			}
			else if (agent.health <= -20f || healthNum <= -20f || ((origHealthNum <= -20f && healthNum <= 0f) || (gc.levelType == "Tutorial" && healthNum <= -10f || (flag8 || agent.bloodyMessed)))) {
				if (agent.dead && !agent.KnockedOut() && !agent.resurrect && !agent.FellInHole() && !agent.inhuman && !agent.disappeared && !relevantExtraVar) {
					bool flag17 = true;
					if (agent.justHitByAgent2 != null && (agent.justHitByAgent2.melee.successfullyBackstabbed || agent.justHitByAgent2.melee.successfullySleepKilled) && !agent.justHitByAgent2.statusEffects.hasTrait("BloodyMess")) {
						flag17 = false;
						agent.health = 0f;
					}
					if (flag17 && (gc.serverPlayer || (!gc.serverPlayer && (agent.localPlayer || flag5)) && !hasTrait("Resurrection"))) {
						if (gc.multiplayerMode && !dontDoBloodExplosion) {
							agent.objectMult.Gib(0);
						}
						NormalGib();
					}
				}
			}
			if (agent.frozen && agent.dead) {
				agent.frozen = false;
				agent.objectSprite.agentColorDirty = true;
			}
		}
		agent.bloodyMessed = false;
		agent.slippedOnBananaPeel = false;
		agent.justHitByAgent2 = null;
	}
}
