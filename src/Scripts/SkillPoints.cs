/*
 * Awards skill points to player agents and handles the level-ups they cause. AddPoints filters out
 * non-player agents, game-over and level transitions; in multiplayer it forwards awards for remote
 * players through an RPC on the server or drops them on other clients, then starts AddPointsLate
 * as a coroutine. AddPointsLate waits out some delays and paused time, then turns the string type
 * into a base amount through a lazily built static dictionary. It scales that amount by traits and
 * floor depth and adds it to the per-player session total. If the total reaches findLevelThreshold
 * for the current level, it raises the level, grants rewards and healing, and may raise a stat.
 * The justGainedLevel flag is set on a level-up and cleared 0.1 seconds later by
 * CancelJustGainedLevel.
 */
using System;
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
public class SkillPoints : MonoBehaviour
{
	/// <summary>
	/// Caches the controller singleton and the Agent on the same GameObject; every other method
	/// dereferences both, so this must run before any award arrives.
	/// </summary>
	void Awake()
	{
		this.gc = GameController.gameController;
		this.agent = base.GetComponent<Agent>();
	}

	/// <summary>
	/// Resets only this component's per-level counters; the session totals and levels are left
	/// untouched.
	/// </summary>
	public void RevertAllVars()
	{
		this.levelsGained = 0;
		this.justGainedLevel = false;
	}

	/// <summary>
	/// Uses extraNum 1, which the count-based and tiered cases below treat as one item or tier 1.
	/// </summary>
	public void AddPoints(string pointsType)
	{
		this.AddPoints(pointsType, 1);
	}

	/// <summary>
	/// isPlayer is both the player test (greater than zero) and the index into the sessionData
	/// arrays, so only player agents can be awarded.
	/// </summary>
	public void AddPoints(string pointsType, int extraNum)
	{
		if (this.agent.isPlayer > 0 && !this.gc.mainGUI.questNotification.gameIsOver && !this.gc.levelTransitioning)
		{
			if (this.gc.multiplayerMode)
			{
				// On the server, an award for a player it does not control is sent through
				// objectMult's RPC and the method returns without adding anything locally.
				if (this.gc.serverPlayer && !this.agent.localPlayer)
				{
					this.agent.objectMult.CallRpcAddSkillPoints(pointsType, extraNum);
					return;
				}

				


				// A client ignores awards for agents it does not control.
				if (!this.gc.serverPlayer && !this.agent.localPlayer)
				{
					return;
				}
				// A client also ignores awards while the initial character select is open.
				if (!this.gc.serverPlayer && this.gc.mainGUI.doingInitialCharacterSelect)
				{
					return;
				}
			}
			// Run as a coroutine so the waits in AddPointsLate can delay the award without
			// blocking the caller.
			base.StartCoroutine(this.AddPointsLate(pointsType, extraNum));
		}
	}

	public IEnumerator AddPointsLate(string pointsType, int extraNum)
	{
		// These three types are counted only after a 0.3 second delay.
		if (pointsType == "DestructionPoints" || pointsType == "DestructionPoints2" || pointsType == "FireExtinguishPoints")
		{
			yield return new WaitForSeconds(0.3f);
		}
		// In single player a paused game yields one frame and then continues even if still paused;
		// in multiplayer it polls every 0.2 seconds until the time scale is nonzero again.
		if (Time.timeScale == 0f && !this.gc.multiplayerMode)
		{
			yield return null;
		}
		else
		{
			while (Time.timeScale == 0f)
			{
				yield return new WaitForSeconds(0.2f);
			}
		}
		// num is the amount to award, and flag marks the destruction and extinguish types, whose
		// awards are counted but never animated or announced.
		int num = 0;
		bool flag = false;
		if (pointsType != null)
		{
			// Built on the first award and shared by every instance; a type missing from it leaves
			// num at 0, and the award is then dropped by the num != 0 check.
			if (SkillPoints.stringToEnum == null)
			{
				SkillPoints.stringToEnum = new Dictionary<string, int>(60)
				{
					{ "KillPoints", 0 },
					{ "KillPointsInnocent", 1 },
					{ "KnockOutPoints", 2 },
					{ "KnockOutPointsInnocent", 3 },
					{ "KillPointsRival", 4 },
					{ "KnockOutPointsRival", 5 },
					{ "ArrestedPoints", 6 },
					{ "ArrestedPointsInnocent", 7 },
					{ "IndirectlyKill", 8 },
					{ "IndirectlyKillInnocent", 9 },
					{ "IndirectlyKillRival", 10 },
					{ "FindTreasure", 11 },
					{ "FreedSlave", 12 },
					{ "FreedPrisoner", 13 },
					{ "Enslaved", 14 },
					{ "StealPoints", 15 },
					{ "StealPointsNegative", 16 },
					{ "PickpocketPoints", 17 },
					{ "LockpickPoints", 18 },
					{ "UnlockSafePoints", 19 },
					{ "DisarmDetonatorPoints", 20 },
					{ "HackPoints", 21 },
					{ "RemoveWindowPoints", 22 },
					{ "PoisonAirPoints", 23 },
					{ "TamperGeneratorPoints", 24 },
					{ "TamperPoliceBoxPoints", 25 },
					{ "TamperLaserEmitterPoints", 26 },
					{ "TamperSatelliteDishPoints", 27 },
					{ "RemoveSlaveHelmetPoints", 28 },
					{ "DestructionPoints", 29 },
					{ "DestructionPoints2", 30 },
					{ "FireExtinguishPoints", 31 },
					{ "WonElectionPoints", 32 },
					{ "NotAlertedBonus", 33 },
					{ "NoKillBonus", 34 },
					{ "CompleteMission", 35 },
					{ "CompleteMissionReduced", 36 },
					{ "CompleteMissionFindBombs", 37 },
					{ "TwoPlayerWinner1", 38 },
					{ "TwoPlayerWinner2" , 39 },
					{ "Destruction", 40 },
					{ "NoDestruction", 41 },
					{ "StoleLots", 42 },
					{ "OnlyFists", 43 },
					{ "NoGuns", 44 },
					{ "NoAngerLevel", 45 },
					{ "NoKillLevel", 46 },
					{ "Massacre", 47 },
					{ "ManySleeping", 48 },
					{ "TimeBonus", 49 },
					{ "NoDamageTaken", 50 },
					{ "ElectabilityBonus", 51 },
					{ "KilledRobot", 52 },
					{ "BigQuestBonusFloor", 53 },
					{ "BigQuestBonusSlums", 54 },
					{ "BigQuestBonusIndustrial", 55 },
					{ "BigQuestBonusPark", 56 },
					{ "BigQuestBonusDowntown", 57 },
					{ "BigQuestBonusUptown", 58 },
					{ "BigQuestBonusGame", 59 }
				};
			}
			
			if (SkillPoints.stringToEnum.TryGetValue(pointsType, out int enumVal))
			{
				switch (enumVal)
				{
					case 0:
						num = 50;
						break;
					// Agents with TheLaw lose points unless oma.superSpecialAbility is set:
					// LessArrestXPLoss halves the loss to -20 and NoArrestXPLoss removes it, with
					// LessArrestXPLoss checked first if both traits are present. Every other agent
					// gets 10.
					case 1:
						if (this.agent.statusEffects.hasTrait("TheLaw") && this.agent.statusEffects.hasTrait("LessArrestXPLoss") && !this.agent.oma.superSpecialAbility)
						{
							num = -20;
						}
						else if (this.agent.statusEffects.hasTrait("TheLaw") && this.agent.statusEffects.hasTrait("NoArrestXPLoss") && !this.agent.oma.superSpecialAbility)
						{
							num = 0;
						}
						else if (this.agent.statusEffects.hasTrait("TheLaw") && !this.agent.oma.superSpecialAbility)
						{
							num = -40;
						}
						else
						{
							num = 10;
						}
						break;
					case 2:
						num = 75;
						break;
					// Same ladder as case 1: -40, -20 with LessArrestXPLoss, 0 with
					// NoArrestXPLoss, otherwise 10.
					case 3:
						if (this.agent.statusEffects.hasTrait("TheLaw") && this.agent.statusEffects.hasTrait("LessArrestXPLoss") && !this.agent.oma.superSpecialAbility)
						{
							num = -20;
						}
						else if (this.agent.statusEffects.hasTrait("TheLaw") && this.agent.statusEffects.hasTrait("NoArrestXPLoss") && !this.agent.oma.superSpecialAbility)
						{
							num = 0;
						}
						else if (this.agent.statusEffects.hasTrait("TheLaw") && !this.agent.oma.superSpecialAbility)
						{
							num = -40;
						}
						else
						{
							num = 10;
						}
						break;
					case 4:
						num = 150;
						break;
					case 5:
						num = 150;
						break;
					case 6:
						num = 100;
						break;
					// Same ladder with doubled penalties: -80, -40 with LessArrestXPLoss, 0 with
					// NoArrestXPLoss, otherwise 10.
					case 7:
						if (this.agent.statusEffects.hasTrait("TheLaw") && this.agent.statusEffects.hasTrait("LessArrestXPLoss") && !this.agent.oma.superSpecialAbility)
						{
							num = -40;
						}
						else if (this.agent.statusEffects.hasTrait("TheLaw") && this.agent.statusEffects.hasTrait("NoArrestXPLoss") && !this.agent.oma.superSpecialAbility)
						{
							num = 0;
						}
						else if (this.agent.statusEffects.hasTrait("TheLaw") && !this.agent.oma.superSpecialAbility)
						{
							num = -80;
						}
						else
						{
							num = 10;
						}
						break;
					case 8:
						num = 30;
						break;
					// Same ladder with smaller penalties: -30, -15, 0, otherwise 10.
					case 9:
						if (this.agent.statusEffects.hasTrait("TheLaw") && this.agent.statusEffects.hasTrait("LessArrestXPLoss") && !this.agent.oma.superSpecialAbility)
						{
							num = -15;
						}
						else if (this.agent.statusEffects.hasTrait("TheLaw") && this.agent.statusEffects.hasTrait("NoArrestXPLoss") && !this.agent.oma.superSpecialAbility)
						{
							num = 0;
						}
						else if (this.agent.statusEffects.hasTrait("TheLaw") && !this.agent.oma.superSpecialAbility)
						{
							num = -30;
						}
						else
						{
							num = 10;
						}
						break;
					case 10:
						num = 90;
						break;
					case 11:
						num = 100;
						// The treasure stat is counted here, before the amount is scaled or
						// checked.
						this.gc.stats.AddToStat(this.agent, "TreasuresFound", 1);
						break;
					case 12:
						// Scaled by the count in extraNum, so three freed gives 150; counts above
						// one switch to the plural type name used in the display text.
						num = 50 * extraNum;
						if (extraNum > 1)
						{
							pointsType = "FreedSlaves";
						}
						break;
					case 13:
						// 20 per prisoner, for example 60 for three, with the same plural rename.
						num = 20 * extraNum;
						if (extraNum > 1)
						{
							pointsType = "FreedPrisoners";
						}
						break;
					case 14:
						num = 30;
						break;
					case 15:
						{
							// extraNum is a tier from 1 to 3 giving 10, 20 or 30; any other value
							// leaves 0, so nothing is awarded.
							if (extraNum == 1)
							{
								num = 10;
							}
							else if (extraNum == 2)
							{
								num = 20;
							}
							else if (extraNum == 3)
							{
								num = 30;
							}
							break;
						}
					case 16:
						// TheLaw ladder by tier, skipped for agents with NoStealPenalty: for
						// example tier 2 gives -10 with LessArrestXPLoss, 0 with NoArrestXPLoss,
						// -20 with TheLaw alone and +20 for everyone else.
						if (this.agent.statusEffects.hasTrait("TheLaw") && this.agent.statusEffects.hasTrait("LessArrestXPLoss") && !this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("NoStealPenalty"))
						{
							if (extraNum == 1)
							{
								num = -5;
							}
							else if (extraNum == 2)
							{
								num = -10;
							}
							else if (extraNum == 3)
							{
								num = -15;
							}
						}
						else if (this.agent.statusEffects.hasTrait("TheLaw") && this.agent.statusEffects.hasTrait("NoArrestXPLoss") && !this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("NoStealPenalty"))
						{
							num = 0;
						}
						else if (this.agent.statusEffects.hasTrait("TheLaw") && !this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("NoStealPenalty"))
						{
							if (extraNum == 1)
							{
								num = -10;
							}
							else if (extraNum == 2)
							{
								num = -20;
							}
							else if (extraNum == 3)
							{
								num = -30;
							}
						}
						else if (extraNum == 1)
						{
							num = 10;
						}
						else if (extraNum == 2)
						{
							num = 20;
						}
						else if (extraNum == 3)
						{
							num = 30;
						}
						break;
					case 17:
						// Same trait ladder as case 16 with fixed values: -10, 0, -15, otherwise
						// 15.
						if (this.agent.statusEffects.hasTrait("TheLaw") && this.agent.statusEffects.hasTrait("LessArrestXPLoss") && !this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("NoStealPenalty"))
						{
							num = -10;
						}
						else if (this.agent.statusEffects.hasTrait("TheLaw") && this.agent.statusEffects.hasTrait("NoArrestXPLoss") && !this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("NoStealPenalty"))
						{
							num = 0;
						}
						else if (this.agent.statusEffects.hasTrait("TheLaw") && !this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("NoStealPenalty"))
						{
							num = -15;
						}
						else
						{
							num = 15;
						}
						break;
					case 18:
						num = 20;
						break;
					case 19:
						num = 20;
						break;
					case 20:
						num = 20;
						break;
					case 21:
						num = 20;
						break;
					case 22:
						num = 20;
						break;
					case 23:
						num = 20;
						break;
					case 24:
						num = 20;
						break;
					case 25:
						num = 20;
						break;
					case 26:
						num = 20;
						break;
					case 27:
						num = 20;
						break;
					case 28:
						num = 20;
						break;
					case 29:
						// Destruction types award small amounts and set flag, so they still add to
						// the total and can cause a level-up but show no bar animation or status
						// text.
						num = 1;
						flag = true;
						break;
					case 30:
						num = 2;
						flag = true;
						break;
					case 31:
						num = 5;
						flag = true;
						break;
					case 32:
						num = 1000;
						break;
					case 33:
						num = 100;
						break;
					case 34:
						num = 100;
						break;
					case 35:
						// Every tier from 1 to 5 gives 300; any other extraNum leaves 0 and no
						// award.
						if (extraNum == 1)
						{
							num = 300;
						}
						else if (extraNum == 2)
						{
							num = 300;
						}
						else if (extraNum == 3)
						{
							num = 300;
						}
						else if (extraNum == 4)
						{
							num = 300;
						}
						else if (extraNum == 5)
						{
							num = 300;
						}
						break;
					case 36:
						// Every tier from 1 to 5 gives 150; any other extraNum leaves 0 and no
						// award.
						if (extraNum == 1)
						{
							num = 150;
						}
						else if (extraNum == 2)
						{
							num = 150;
						}
						else if (extraNum == 3)
						{
							num = 150;
						}
						else if (extraNum == 4)
						{
							num = 150;
						}
						else if (extraNum == 5)
						{
							num = 150;
						}
						break;
					case 37:
						num = 700;
						break;
					case 38:
						num = 200;
						break;
					case 39:
						num = 200;
						break;
					case 40:
						num = 200;
						break;
					case 41:
						num = 200;
						break;
					case 42:
						num = 200;
						break;
					case 43:
						num = 200;
						break;
					case 44:
						num = 200;
						break;
					case 45:
						num = 100;
						break;
					case 46:
						num = 100;
						break;
					case 47:
						num = 100;
						break;
					case 48:
						num = 100;
						break;
					case 49:
						num = 100;
						break;
					case 50:
						num = 100;
						break;
					case 51:
						num = 100;
						break;
					case 52:
						num = 1000;
						break;
					case 53:
						num = 300;
						break;
					case 54:
						num = 500;
						break;
					case 55:
						num = 500;
						break;
					case 56:
						num = 500;
						break;
					case 57:
						num = 500;
						break;
					case 58:
						num = 500;
						break;
					case 59:
						num = 1000;
						break;
				}
			}
		}





		// A zero amount, whether from an unknown type or an unmatched tier, ends the coroutine
		// with no effect.
		if (num != 0)
		{
			// Trait bonuses apply only to gains, so penalties are not enlarged. Both traits stack
			// with truncation after each step, for example 100 becomes 130 and then 195.
			if (num > 0)
			{
				if (this.agent.statusEffects.hasTrait("MoreSkillPoints"))
				{
					num = (int)((float)num * 1.3f);
				}
				if (this.agent.statusEffects.hasTrait("MoreSkillPoints2"))
				{
					num = (int)((float)num * 1.5f);
				}
			}
			// Depth scaling adds 7.5% for each floor past the first, with the floor clamped to
			// 1–16; at floor 5 the factor is 1.3, so 50 becomes 65. This also scales penalties, so
			// -40 becomes -52.
			float num2 = 0.075f;
			int num3 = Mathf.Clamp(this.gc.sessionDataBig.curLevelEndless, 1, 16);
			if (this.gc.sessionDataBig.challenges.Contains("QuickGame"))
			{
				num2 *= 1.5f;
				num3 = Mathf.Clamp(this.gc.sessionDataBig.curLevelEndless, 1, 11);
			}
			num = (int)((float)num * (1f + (float)(num3 - 1) * num2));
			this.gc.sessionData.skillPoints[this.agent.isPlayer] += num;
			Color32 color;
			// A penalty is shown in red, and the total is raised back to the previous level's
			// threshold if it falls below it, so a penalty can never cost a level.
			if (num < 0)
			{
				color = new Color32(byte.MaxValue, 0, 0, byte.MaxValue);
				if (this.gc.sessionData.skillPoints[this.agent.isPlayer] < this.findLevelThreshold(this.gc.sessionData.skillLevel[this.agent.isPlayer] - 1))
				{
					this.gc.sessionData.skillPoints[this.agent.isPlayer] = this.findLevelThreshold(this.gc.sessionData.skillLevel[this.agent.isPlayer] - 1);
				}
			}
			else
			{
				// Gains are shown in gold.
				color = new Color32(byte.MaxValue, 216, 0, byte.MaxValue);
			}
			// A single if, so one award raises at most one level even if it crosses several
			// thresholds; a later award checks again.
			if (this.gc.sessionData.skillPoints[this.agent.isPlayer] >= this.findLevelThreshold(this.gc.sessionData.skillLevel[this.agent.isPlayer]))
			{
				this.gc.audioHandler.Play(this.agent, "LevelUp");
				if (this.agent.isPlayer == 1)
				{
					// Only player 1 triggers the alienFX level effect.
					this.gc.alienFX.GainLevel();
				}
				this.gc.sessionData.skillLevel[this.agent.isPlayer]++;
				this.levelsGained++;
				this.gc.sessionData.levelsGained[this.agent.isPlayer]++;
				this.justGainedLevel = true;
				// justGainedLevel stays true for 0.1 seconds so other code can detect the
				// level-up.
				base.StartCoroutine(this.CancelJustGainedLevel());
				if (this.gc.unlocks.CanDoUnlocks())
				{
					// With MoreSkillPoints2 a level-up gives 2 nuggets instead of 3.
					if (this.agent.statusEffects.hasTrait("MoreSkillPoints2"))
					{
						this.gc.unlocks.AddNuggets(2);
						this.gc.spawnerMain.SpawnStatusText(this.agent, "ItemPickupSlower", "Nuggets", "Item", "Add2Nuggets", string.Empty);
					}
					else
					{
						this.gc.unlocks.AddNuggets(3);
						this.gc.spawnerMain.SpawnStatusText(this.agent, "ItemPickupSlower", "Nuggets", "Item", "Add3Nuggets", string.Empty);
					}
				}
				this.agent.objectMult.SendChatAnnouncement("LevelUp", this.gc.sessionData.skillLevel[this.agent.isPlayer].ToString(), string.Empty);
				if (this.agent.localPlayer)
				{
					// Empties the local skill bar's fill by setting its x scale to 0, since the
					// points now count toward the next level.
					this.agent.skillBar.dTr.localScale = new Vector3(0f, this.agent.skillBar.dTr.localScale.y, this.agent.skillBar.dTr.localScale.z);
				}
				if (!this.agent.finishedLevel)
				{
					this.gc.spawnerMain.SpawnStatusText(this.agent, "LevelUp", "LevelUp", "Interface");
				}
				// With this trait, every even new level raises one random stat below 3. While
				// possessing or transforming, the stat goes to the matching backup agent, chosen
				// by isPlayer in single player and by playerColor in multiplayer.
				if (this.agent.statusEffects.hasTrait("IncreaseStatEvery2Levels"))
				{
					Agent agent = this.agent;
					if (this.agent.possessing || this.agent.transforming)
					{
						if (!this.gc.multiplayerMode)
						{
							if (this.agent.isPlayer == 1)
							{
								agent = this.gc.backupAgent1;
							}
							if (this.agent.isPlayer == 2)
							{
								agent = this.gc.backupAgent2;
							}
							if (this.agent.isPlayer == 3)
							{
								agent = this.gc.backupAgent3;
							}
							if (this.agent.isPlayer == 4)
							{
								agent = this.gc.backupAgent4;
							}
						}
						else
						{
							if (this.agent.playerColor == 1)
							{
								agent = this.gc.backupAgent1;
							}
							if (this.agent.playerColor == 2)
							{
								agent = this.gc.backupAgent2;
							}
							if (this.agent.playerColor == 3)
							{
								agent = this.gc.backupAgent3;
							}
							if (this.agent.playerColor == 4)
							{
								agent = this.gc.backupAgent4;
							}
						}
					}
					// The outer test ensures at least one stat is below 3, so the loop keeps
					// redrawing until it picks a stat that can still rise.
					if (this.gc.sessionData.skillLevel[this.agent.isPlayer] % 2 == 0 && (agent.strengthStatMod != 3 || agent.enduranceStatMod != 3 || agent.accuracyStatMod != 3 || agent.speedStatMod != 3))
					{
						string text;
						bool flag2 = false;
						do
						{
							text = this.gc.Choose<string>("Strength", "Endurance", new string[]
							{
								"Accuracy",
								"Speed"
							});
							flag2 = true;
							if (text == "Strength" && agent.strengthStatMod == 3)
							{
								flag2 = false;
							}
							else if (text == "Endurance" && agent.enduranceStatMod == 3)
							{
								flag2 = false;
							}
							else if (text == "Accuracy" && agent.accuracyStatMod == 3)
							{
								flag2 = false;
							}
							else if (text == "Speed" && agent.speedStatMod == 3)
							{
								flag2 = false;
							}
						}
						while (!flag2);
						string a;
						if ((a = text) != null)
						{
							if (a == "Strength")
							{
								// The status text appears over this.agent even when the stat was
								// raised on the backup agent.
								agent.SetStrength(agent.strengthStatMod + 1, true);
								this.gc.spawnerMain.SpawnStatusText(this.agent, "BuffSpecial", "Strength", "BuffSpecial", string.Empty);
							}
							else if (a == "Endurance")
							{
								agent.SetEndurance(agent.enduranceStatMod + 1, true);
								this.gc.spawnerMain.SpawnStatusText(this.agent, "BuffSpecial", "Endurance", "BuffSpecial", string.Empty);
							}
							else if (a == "Accuracy")
							{
								agent.SetAccuracy(agent.accuracyStatMod + 1, true);
								this.gc.spawnerMain.SpawnStatusText(this.agent, "BuffSpecial", "Accuracy", "BuffSpecial", string.Empty);
							}
							else if (a == "Speed")
							{
								agent.SetSpeed(agent.speedStatMod + 1, true);
								this.gc.spawnerMain.SpawnStatusText(this.agent, "BuffSpecial", "Speed", "BuffSpecial", string.Empty);
							}
						}
					}
				}
				// A level-up fully heals a living agent unless the demo is over. While possessing,
				// the matching backup agent's health is set to its maximum instead; otherwise
				// ChangeHealth is given healthMax.
				if (this.agent.health > 0f && !this.gc.menuGUI.demoOver)
				{
					if (this.agent.possessing)
					{
						if (!this.gc.multiplayerMode)
						{
							if (this.agent.isPlayer == 1)
							{
								this.gc.backupAgent1.health = this.gc.backupAgent1.healthMax;
							}
							if (this.agent.isPlayer == 2)
							{
								this.gc.backupAgent2.health = this.gc.backupAgent2.healthMax;
							}
							if (this.agent.isPlayer == 3)
							{
								this.gc.backupAgent3.health = this.gc.backupAgent3.healthMax;
							}
							if (this.agent.isPlayer == 4)
							{
								this.gc.backupAgent4.health = this.gc.backupAgent4.healthMax;
							}
						}
						else
						{
							if (this.agent.playerColor == 1)
							{
								this.gc.backupAgent1.health = this.gc.backupAgent1.healthMax;
							}
							if (this.agent.playerColor == 2)
							{
								this.gc.backupAgent2.health = this.gc.backupAgent2.healthMax;
							}
							if (this.agent.playerColor == 3)
							{
								this.gc.backupAgent3.health = this.gc.backupAgent3.healthMax;
							}
							if (this.agent.playerColor == 4)
							{
								this.gc.backupAgent4.health = this.gc.backupAgent4.healthMax;
							}
						}
						this.gc.spawnerMain.SpawnStatusText(this.agent, "HealthUpSlower", "FullHealth", "StatusEffect");
					}
					else
					{
						this.agent.statusEffects.ChangeHealth(this.agent.healthMax);
					}
				}
				// Only the local player sees the award, and flagged destruction awards are never
				// shown. Four-player mode uses floating text, and other modes animate the skill
				// bar with true for a level-up.
				if (this.agent.localPlayer && !flag)
				{
					if (this.gc.fourPlayerMode)
					{
						this.SpawnSkillPointsStatusText(pointsType, num);
					}
					else
					{
						this.agent.skillBar.StartChange(true);
						this.agent.skillBar.StartAnim(num, pointsType, color);
					}
				}
				// The big quest result text is spawned after the level-up, with true marking that
				// a level was gained.
				if (this.agent.completingBigQuestLevel)
				{
					this.gc.quests.SpawnBigQuestCompletedText2(this.agent, true);
				}
				else if (this.agent.failingBigQuestLevel)
				{
					this.gc.quests.SpawnBigQuestFailedText2(this.agent, true);
				}
			}
			else if (this.agent.localPlayer && !flag)
			{
				if (this.gc.fourPlayerMode)
				{
					this.SpawnSkillPointsStatusText(pointsType, num);
					if (this.agent.completingBigQuestLevel)
					{
						this.gc.quests.SpawnBigQuestCompletedText2(this.agent, false);
					}
					else if (this.agent.failingBigQuestLevel)
					{
						this.gc.quests.SpawnBigQuestFailedText2(this.agent, false);
					}
				}
				else
				{
					this.agent.skillBar.StartChange(false);
					this.agent.skillBar.StartAnim(num, pointsType, color);
				}
			}
			// Refreshes the skill text for every nonzero award, flagged ones included.
			if (this.agent.localPlayer)
			{
				this.agent.skillBar.UpdateSkillText();
			}
		}
	}

	/// <summary>
	/// Clears the flag after 0.1 seconds of scaled time, since WaitForSeconds counts scaled time.
	/// </summary>
	private IEnumerator CancelJustGainedLevel()
	{
		yield return new WaitForSeconds(0.1f);
		this.justGainedLevel = false;
		yield break;
	}

	/// <summary>
	/// The composed label is only written to the debug log; the spawned text gets pointsType and
	/// the amount as separate arguments, with the up or down style chosen by the sign.
	/// </summary>
	public void SpawnSkillPointsStatusText(string pointsType, int myPoints)
	{
		string name = this.gc.nameDB.GetName(pointsType, "Interface");
		if (myPoints >= 0)
		{
			name = name + " +" + myPoints;
			this.gc.spawnerMain.SpawnStatusText(this.agent, "SkillPointsUp", pointsType, "SkillPointsUp", myPoints.ToString());
			Debug.Log(name);
		}
		else
		{
			name = name + " " + myPoints;
			this.gc.spawnerMain.SpawnStatusText(this.agent, "SkillPointsDown", pointsType, "SkillPointsDown", myPoints.ToString());
		}
	}

	/// <summary>
	/// Returns the total points needed to leave skillLevel, as a base times the triangular number
	/// n(n+1)/2. With base 1000, levels 1, 2 and 3 need 1000, 3000 and 6000; QuickGame uses 800.
	/// Level 0 gives 0, which the penalty clamp relies on at the first level.
	/// </summary>
	public int findLevelThreshold(int skillLevel)
	{
		int num = 1000;
		if (this.gc.sessionDataBig.challenges.Contains("QuickGame"))
		{
			num = 800;
		}
		return num * (skillLevel * (skillLevel + 1) / 2);
	}

	/// <summary>
	/// Sets treasureVal to 1 on every ground item and every chest item whose value equals
	/// treasureVal; passing 1 changes nothing.
	/// </summary>
	public void RemoveTreasureVal(int treasureVal)
	{
		for (int i = 0; i < this.gc.itemList.Count; i++)
		{
			if (this.gc.itemList[i].invItem.treasureVal == treasureVal)
			{
				this.gc.itemList[i].invItem.treasureVal = 1;
			}
		}
		for (int j = 0; j < this.gc.chestList.Count; j++)
		{
			for (int k = 0; k < this.gc.chestList[j].objectInvDatabase.InvItemList.Count; k++)
			{
				if (this.gc.chestList[j].objectInvDatabase.InvItemList[k].treasureVal == treasureVal)
				{
					this.gc.chestList[j].objectInvDatabase.InvItemList[k].treasureVal = 1;
				}
			}
		}
	}

	

	private GameController gc;

	private Agent agent;

	/// <summary>
	/// Level-ups counted by this component; RevertAllVars sets it back to 0, while
	/// sessionData.levelsGained is kept per player.
	/// </summary>
	public int levelsGained;

	/// <summary>
	/// True from a level-up until CancelJustGainedLevel runs.
	/// </summary>
	public bool justGainedLevel;

	/// <summary>
	/// Maps award type names to the case numbers used in AddPointsLate; shared by every instance
	/// and built on first use.
	/// </summary>
	private static Dictionary<string, int> stringToEnum;
}
