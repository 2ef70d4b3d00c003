/*
 * Keeps an agent's timed status effects and permanent traits, and runs every health change given
 * to ChangeHealth through mitigation, relationship fallout, floating text, death or knockout, kill
 * credit, gibbing and resurrection. Each status effect in StatusEffectList is driven by its own
 * one-second UpdateStatusEffect coroutine, which applies DoStatusEffectTick and removes the effect
 * when its countdown drops below zero; adding an effect also puts a same-named Trait into
 * TraitList, so hasTrait sees active effects too. A fatal change in ChangeHealth goes to
 * SetupDeath, which strips effects and schedules ResurrectSequence, while dead players in shared
 * games go to the ghost-respawn or arcade-continue coroutines. Most state changes are echoed
 * through agent.objectMult, and server-only bookkeeping is gated on gc.serverPlayer.
 * Special-ability input, possession, biting, cannibalizing, hiding and box handling are here as
 * well.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using Rewired;
using UnityEngine;
using UnityEngine.Networking;

public partial class StatusEffects : MonoBehaviour {
	/// <summary>
	/// The GameController singleton, cached in Awake; branches on game mode, server role and level
	/// type all read it.
	/// </summary>
	public GameController gc;

	/// <summary>
	/// The Agent on the same GameObject, found in Awake; nearly every method reads or writes flags
	/// on it.
	/// </summary>
	public Agent agent;

	/// <summary>
	/// Active timed effects, with at most one entry per name because AddStatusEffect refreshes an
	/// existing entry instead of adding another. An entry stays alive only while its
	/// UpdateStatusEffect coroutine finds it in this list.
	/// </summary>
	public List<StatusEffect> StatusEffectList = new List<StatusEffect>();

	/// <summary>
	/// Holds real traits and a mirror entry for each status effect added by AddStatusEffect.
	/// RemoveStatusEffect deletes only a mirror marked addedInGame, so a same-named trait taken at
	/// character start survives the effect ending.
	/// </summary>
	public List<Trait> TraitList = new List<Trait>();

	/// <summary>
	/// Status-effect HUD for the local player's screen, found by SetupDisplays; it stays null for
	/// agents without a GUI, so every use is null-checked.
	/// </summary>
	public StatusEffectDisplay myStatusEffectDisplay;

	/// <summary>
	/// The child display named TraitDisplay in the same GUI; AddTrait and RemoveTrait update it
	/// only for the local player.
	/// </summary>
	public StatusEffectDisplay myTraitDisplay;

	/// <summary>
	/// Set by CanSpecialAttack to the agent or its aim target; cleared on release, and every
	/// StatusEffectsUpdate clears it while the equipped ability is not a weapon.
	/// </summary>
	public PlayfieldObject specialAttackAimObject;

	/// <summary>
	/// True for one second after DepossessStart, reset by EndRecentlyPossessed.
	/// </summary>
	public bool recentlyPossessed;

	/// <summary>
	/// Set while ResurrectSequence runs for a zombified agent; ChangeHealth then treats any heal as
	/// silent and shows no floating text.
	/// </summary>
	public bool zombieResurrecting;

	/// <summary>
	/// Counts seconds since the player last took damage; grows in StatusEffectsUpdate and resets to
	/// 0 on each hit, and is only touched for players.
	/// </summary>
	public float timeSinceLastDamaged;

	/// <summary>
	/// Set when ChangeHealth plays the PlayerDeath sound, handed to agent.objectMult.SetupDeath in
	/// SetupDeath and then cleared there.
	/// </summary>
	public bool playedPlayerDeath;

	/// <summary>
	/// When true, the Invincible effect no longer zeroes incoming damage.
	/// </summary>
	public bool ignoreInvincible;

	/// <summary>
	/// Suppresses only the networked Gib(0) call in ChangeHealth; the local NormalGib still runs.
	/// </summary>
	public bool dontDoBloodExplosion;

	/// <summary>
	/// Handle of the running GhostRespawnCountdown, kept so StopRespawnAsGhost can cancel it;
	/// GhostRespawnCountdown nulls it when it finishes.
	/// </summary>
	public Coroutine ghostRespawnCoroutine;

	/// <summary>
	/// Reset to 0 by RevertAllVars.
	/// </summary>
	private float timeUntilEffectTick;

	/// <summary>
	/// Runs before Start, so gc and agent are ready for SetupDisplays and for any other component
	/// calling in before Start.
	/// </summary>
	private void Awake()
	{
		gc = GameController.gameController;
		agent = GetComponent<Agent>();
	}

	/// <summary>
	/// Wires the HUD and then restores saved effects from gc.sessionData, choosing the slot in
	/// priority order: multiplayer slot by playerColor, local player slot by player number, or the
	/// NPC carried over from the previous level.
	/// </summary>
	private void Start()
	{
		SetupDisplays();
		// Multiplayer restore needs a nonzero playerColor, a filled slot for it, and either
		// session data or this client restoring its own player agent.
		if (gc.multiplayerMode && agent.playerColor != 0 && (gc.sessionData.gotData || (gc.clientRestoringCharacter && agent == gc.playerAgent)) && gc.sessionData.filled[agent.playerColor])
		{
			gc.sessionData.RetrieveStatusEffects(agent.playerColor, null);
		}
		else if (agent.isPlayer > 0 && gc.sessionData.gotData && agent.localPlayer && (!gc.fourPlayerMode || gc.sessionData.fourPlayerActive[agent.isPlayer - 1]))
		{
			// In four-player mode only active slots restore; the array is indexed isPlayer - 1
			// because player numbers start at 1.
			gc.sessionData.RetrieveStatusEffects(agent.isPlayer, null);
		}
		else if (agent.npcFromPreviousLevel > 0)
		{
			// Carried-over NPCs pass themselves as the target instead of a null agent.
			gc.sessionData.RetrieveStatusEffects(agent.npcFromPreviousLevel, agent);
		}
	}

	/// <summary>
	/// Finds the NonClickableGUI for this agent's player slot and pulls the two displays from it;
	/// agents that are not one of the player agents get no displays.
	/// </summary>
	public void SetupDisplays()
	{
		NonClickableGUI myNonClickableGUI = null;
		if (agent == gc.playerAgent)
		{
			myNonClickableGUI = gc.nonClickableGUI;
		}
		else if ((gc.coopMode || gc.fourPlayerMode) && agent == gc.playerAgent2)
		{
			// The second GUI serves player 2 in either co-op or four-player mode; players 3 and 4
			// exist only in four-player mode.
			myNonClickableGUI = gc.nonClickableGUI2;
		}
		else if (gc.fourPlayerMode && agent == gc.playerAgent3)
		{
			myNonClickableGUI = gc.nonClickableGUI3;
		}
		else if (gc.fourPlayerMode && agent == gc.playerAgent4)
		{
			myNonClickableGUI = gc.nonClickableGUI4;
		}
		// NPCs and remote agents stop here, leaving both displays null.
		if (myNonClickableGUI == null)
		{
			return;
		}
		// Includes inactive children; every display not named TraitDisplay becomes the status
		// display, so if several exist the last one found wins.
		foreach (StatusEffectDisplay statusEffectDisplay in myNonClickableGUI.GetComponentsInChildren<StatusEffectDisplay>(true))
		{
			if (statusEffectDisplay.name == "TraitDisplay")
			{
				myTraitDisplay = statusEffectDisplay;
			}
			else
			{
				myStatusEffectDisplay = statusEffectDisplay;
			}
		}
	}

	/// <summary>
	/// Central health change: negative healthNum is damage, positive is healing. Order matters:
	/// early exits, damage scaling, relationship effects and popups run before health is changed;
	/// clamping, death or knockout handling and gibbing run after. clientFinalHealthNum of -999
	/// means no value from the client, otherwise it is added instead of healthNum. justHitByAgent2
	/// must be set by the damage source before the call, since it drives kill credit, and it is
	/// cleared at the end.
	/// </summary>
	public void ChangeHealth(float healthNum, PlayfieldObject damagerObject, NetworkInstanceId cameFromClient, float clientFinalHealthNum, string damagerObjectName, byte extraVar) {
		// Teleporting agents ignore changes unless the level-up flag is set.
		if (agent.teleporting && !agent.skillPoints.justGainedLevel) {
			return;
		}
		// Ghosts and dead agents ignore changes while the level-up flag is set, except dead agents
		// that suicided, are teleporting or are finishing the level.
		if (agent.ghost && agent.skillPoints.justGainedLevel) {
			return;
		}
		if (agent.dead && agent.skillPoints.justGainedLevel && !agent.teleporting && !agent.suicided && !agent.finishedLevel && !agent.finishedLevelImmediate && !agent.finishedLevelRealMult && !agent.oma.finishedLevel) {
			return;
		}
		// After the level is finished only heals pass, unless the agent suicided.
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
		// The unscaled amount is kept for the gib threshold at the end and for
		// agent.objectMult.ChangeHealth.
		float origHealthNum = healthNum;
		// Marks a change that should show no popup; at the end it also skips the
		// agent.objectMult.ChangeHealth sync when the final amount is 0.
		bool finalHealthKnockedOut = false;
		bool damageRelevant = false;
		if (healthNum < 0f) {
			float origHealthNumDebug = 0f;
			// Invincible zeroes damage; in debug mode the original amount is saved so the player's
			// popup still shows it.
			if (this.hasStatusEffect("Invincible") && !ignoreInvincible) {
				if (gc.debugMode) {
					origHealthNumDebug = healthNum;
				}
				healthNum = 0f;
			}
			// Charging with the ability or trait takes 40% of the damage: a -20 hit becomes -8.
			if (agent.oma.superSpecialAbility || hasTrait("ChargeNoHealthLoss")) {
				if (agent.chargingForward) {
					healthNum *= 0.4f;
				}
			}
			// Taking damage unhides the agent unless it carries one of the damage-over-time
			// effects, so poison ticks do not pull it out of hiding.
			if (agent.oma.hidden && !GotStatusEffectDamage()) {
				BecomeNotHidden();
			}
			// A damager object means a real hit: it ends box cover and, unless the ability or
			// trait prevents it, limited camouflage.
			if (damagerObject != null) {
				damageRelevant = true;
				ExitBox(true);
				if (!agent.oma.superSpecialAbility && !hasTrait("BumpsDontEndCamouflage")) {
					RemoveInvisibleLimited();
				}
			}
			if (agent.isPlayer > 0) {
				// Rumble grows with damage and is clamped: a -10 hit gives 0.15 and about 0.126,
				// and the caps of 0.25 and 0.2 are reached at about -20.
				gc.playerControl.Vibrate(agent.isPlayer, Mathf.Clamp(-healthNum / 100f + 0.05f, 0f, 0.25f), Mathf.Clamp(-healthNum / 132f + 0.05f, 0f, 0.2f));
			}
			// Relationship rules need a different attacker and a relationship record in both
			// directions.
			if (agent.justHitByAgent2 != null && agent.justHitByAgent2 != agent) {
				Relationship relationship = agent.relationships.GetRelationship(agent.justHitByAgent2);
				Relationship relationship2 = agent.justHitByAgent2.relationships.GetRelationship(agent);
				if (relationship != null && relationship2 != null) {
					// Hits from object agents and bites skip the friendly-fire scaling.
					if (!agent.justHitByAgent2.objectAgent && agent.deathMethod != "Bite") {
						bool flag = false;
						bool flag2 = true;
						// Non-Normal explosions and fire keep full damage even between allies.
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
						// flag2 still holds unless the damager was a non-Normal explosion or fire,
						// and only negative amounts are scaled.
						if (flag2 && healthNum < 0f) {
							// Without PvP, player-on-player damage becomes 0 and the popup is
							// suppressed.
							if (agent.isPlayer > 0 && agent.justHitByAgent2.isPlayer > 0 && !gc.pvp) {
								healthNum = 0f;
								finalHealthKnockedOut = true;
							}
							else {
								// An NPC victim that is Aligned or Loyal to its attacker takes a
								// third, truncated toward zero and at least 1: -10 gives -3, -2
								// gives -1.
								if (relationship.relTypeCode == relStatus.Aligned || relationship.relTypeCode == relStatus.Loyal) {
									if (agent.isPlayer == 0 && !agent.dead && healthNum != -200f) {
										healthNum = (float) Mathf.Clamp((int) (healthNum / 3f), -1000, -1);
										flag = true;
									}
								}
								// Same reduction when the NPC attacker is friendly to the victim;
								// flag keeps a hit from being divided twice.
								if (relationship2.relTypeCode == relStatus.Aligned || relationship2.relTypeCode == relStatus.Loyal) {
									if (agent.justHitByAgent2.isPlayer == 0 && !agent.dead && healthNum != -200f && !flag) {
										healthNum = (float) Mathf.Clamp((int) (healthNum / 3f), -1000, -1);
									}
								}
							}
						}
					}
					if (!agent.suicided) {
						// Only one dodge roll is made, the stronger trait first, with a
						// luck-adjusted base chance of 10 or 5 percent; a suicide is never dodged.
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
					// Relationship bookkeeping below runs only on the server.
					if (gc.serverPlayer) {
						// A victim that was stealing from its attacker drops that and switches its
						// default goal to WanderFar.
						if (agent.hasStealingFromAgent && agent.justHitByAgent2 == agent.stealingFromAgent) {
							agent.SetDefaultGoal("WanderFar");
						}
						// Damage is tallied only while the victim is Aligned or Submissive toward
						// the attacker; hits are counted separately when the attacker's latest
						// goal is Battle.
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
							// The victim turns Hateful when an NPC took at least 10 damage over
							// more than 4 ordinary or more than 12 combat hits, or when a
							// kill-quest NPC or an agent with oma.didAsk is hit by a player or by
							// an agent with an employer. For example five hits of -2 give
							// damageDone 10 and hitNumberOfTimes 5.
							if (relationship.damageDone >= 10 && (relationship.hitNumberOfTimes > 4 || relationship.hitNumberOfTimesInCombat > 12) && agent.isPlayer == 0 && (agent.isPlayer != 0 || agent.justHitByAgent2.isPlayer != 0) || agent.killForQuest != null && agent.isPlayer == 0 && (agent.justHitByAgent2.isPlayer != 0 || agent.justHitByAgent2.hasEmployer) || agent.oma.didAsk && (agent.justHitByAgent2.isPlayer != 0 || agent.justHitByAgent2.hasEmployer)) {
								agent.relationships.SetRel(agent.justHitByAgent2, "Hateful");
								agent.relationships.SetRelHate(agent.justHitByAgent2, 5);
								if (agent.justHitByAgent2.isPlayer > 0) {
									agent.justHitByAgent2.relationships.SetRel(agent, "Hateful");
								}
								// Mayors do not spread the hatred to bystanders.
								if (!agent.isMayor) {
									List<Agent> agentList = gc.agentList;
									for (int j = 0; j < agentList.Count; j++) {
										Agent agent2 = agentList[j];
										// A bystander reacts only within its LOSRange divided by
										// the victim's hardToSeeFromDistance: a range of 13 with a
										// factor of 2 reaches 6.5 units.
										if (Vector2.Distance(agent2.curPosition, agent.curPosition) < agent2.LOSRange / agent.hardToSeeFromDistance) {
											relStatus relCode = agent2.relationships.GetRelCode(agent);
											// Aligned bystanders need line of sight; Loyal ones
											// also need line of sight and react only if they are
											// not themselves Aligned or Loyal toward the attacker.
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
			// A real hit, or a damage-over-time tick that would be fatal, breaks interactions and
			// clears Dizzy and Electrocuted.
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
			// No popup for the -200 and -2000 amounts (UpdateStatusEffect uses -200 for Cyanide
			// and Tranquilized endings) or for zeroed player-on-player hits.
			if (healthNum != -200f && healthNum != -2000f && !finalHealthKnockedOut) {
				if (agent.isPlayer > 0 && agent.localPlayer) {
					// Local players see the amount saved before Invincible zeroed it when one was
					// saved; other agents show the client's final number when one was sent.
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
			// The crit flag is consumed by this hit's popup.
			agent.critted = false;
			// The sprite flashes unless this hit is the one that takes a living agent to 0 or
			// below.
			if (agent.health + healthNum <= 0f && !agent.dead) {
			}
			else {
				bool flag3 = false;
				// Ghost blaster hits use their own flash style; other flashes are sent to other
				// machines only when the damager name is not Bullet, Melee or Explosion.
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
			// The first hit on an arena battler starts its fight once, moving Initial trigger
			// floors in its starting chunk to FightsOver; the flag keeps this from repeating.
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
			// A fight challenge is voided as unfair: with value 1 any player hit ends it, with
			// value 2 only a Bullet, Explosion or Fire hit does.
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
					// An NPC attacker that is Aligned or Loyal to the challenger also voids it.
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
			// A zombie rising or a heal of exactly 1000 shows no heal popup.
			if (zombieResurrecting || healthNum == 1000f) {
				finalHealthKnockedOut = true;
			}
			if (!finalHealthKnockedOut) {
				// A heal equal to healthMax is shown as full health, more slowly right after a
				// level-up.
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
		// When the client sent a final number and it is a heal, negative health is first reset to
		// 0: health -15 with +10 gives 10, not -5.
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
		// On the server, damage to an NPC that came from a client adds hate toward the sender's
		// agent equal to the damage clamped to 5..200: -3 adds 5, -50 adds 50. An extraVar of 1
		// later blocks the blood gib.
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
		// The sync is skipped only when the popup was suppressed and the final amount is 0.
		if (!finalHealthKnockedOut || healthNum != 0f) {
			agent.objectMult.ChangeHealth(origHealthNum, damagerObject, cameFromClient, healthNum);
		}
		// Any health change wakes the agent's brain.
		agent.SetBrainActive(true);
		if (hasTrait("FastWhenHealthLow") || hasTrait("FastWhenHealthLow2")) {
			agent.FindSpeed();
		}
		// Health above max survives only with Supercharge, and that trait is dropped as soon as
		// health is back at or below max, so it lasts only while overcharged.
		if (agent.health > agent.healthMax && !hasTrait("Supercharge")) {
			agent.health = agent.healthMax;
		}
		if (agent.health <= agent.healthMax && hasTrait("Supercharge")) {
			RemoveTrait("Supercharge");
		}
		if (agent.isPlayer > 0 && agent.localPlayer) {
			agent.healthBar.StartChange();
		}
		if (agent.isPlayer == 0 || !agent.localPlayer) {
			if (agent.agentHealthBar != null) {
				agent.agentHealthBar.ChangeHealth();
			}
		}
		// Damage statistics count only for local players that are alive or fake dead, and not for
		// the -200 amount.
		if (agent.isPlayer > 0 && agent.localPlayer &&
		    ((!agent.dead || agent.fakeDead) && healthNum != -200f && healthNum < 0f)) {
			gc.stats.AddToStat(agent, "DamageTaken", -((int) healthNum));
		}
		// Damage only arms the escape teleporter here; the item is used later in a call with
		// atEndOfFrame set.
		if (healthNum < 0f) {
			UseQuickEscapeTeleporter(false);
		}
		// flag4 means this machine decides death for the agent: not for remote players, but yes
		// for NPCs on a client. flag5 marks that client-side NPC copy and is passed on as
		// isClientNPC.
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
		// flag7 blocks the main death branch for agents already dead and not fake dead, and for
		// player ghosts still above -40 health.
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
		// A sleeping agent knocked out this way switches from the Sleep animation to Dead.
		if (agent.sleepKnockedOut && agent.agentHitboxScript.wholeBodyAnimType == "Sleep") {
			agent.agentHitboxScript.PlayWholeBodyAnim("Dead");
		}
		// Main death branch: health at or below 0 on an agent this machine may kill.
		if (agent.health <= 0f && !flag7 && flag4) {
			if (agent.KnockedOut() || agent.arrested || agent.FellInHole()) {
				// Knocked-out, arrested or fallen NPCs lose Resurrection, without the removal text
				// when they fell in a hole.
				if (this.hasStatusEffect("Resurrection") && agent.isPlayer == 0) {
					if (agent.FellInHole()) {
						this.RemoveStatusEffect("Resurrection", false);
					}
					else {
						this.RemoveStatusEffect("Resurrection");
					}
				}
			}
			// A possessing agent first loses one timed Resurrection; infinite ones stay.
			if (this.hasStatusEffect("Resurrection") && agent.possessing) {
				for (int k = 0; k < StatusEffectList.Count; k++) {
					if (StatusEffectList[k].statusEffectName == "Resurrection" &&
					    !StatusEffectList[k].infiniteTime) {
						RemoveStatusEffect("Resurrection");
						break;
					}
				}
			}
			// Resurrection, ExtraLife or possessing schedule a revival unless the game has ended,
			// this is a client NPC copy, or the agent suicided.
			if (this.hasStatusEffect("Resurrection") || this.hasStatusEffect("ExtraLife") || agent.possessing) {
				if (!gc.mainGUI.menuGUI.endedGame && !flag5 && !agent.suicided) {
					agent.resurrect = true;
				}
			}
			if (!agent.resurrect) {
				// NPCs flagged zombieWhenDead rise as zombies unless inhuman or fallen in a hole;
				// the quest marker is destroyed only when no player character is named Zombie.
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
				if (!agent.zombified && agent.isPlayer != 0 && !agent.suicided) {
					// A dead player has a 30 percent chance to rise when killed by a non-zombie
					// attacker with the ResurrectionAllies trait.
					if (!agent.resurrect && agent.justHitByAgent2 != null && !agent.zombified && agent.justHitByAgent2.statusEffects.hasTrait("ResurrectionAllies") && !agent.justHitByAgent2.zombified && gc.percentChance(30)) {
						agent.resurrect = true;
					}
				}
			}
			else {
				// A zombie already set to resurrect is credited to its employer when it has one.
				if (agent.zombified && agent.employer != null) {
					agent.zombifiedByAgent = agent.employer;
				}
			}
			// A transforming werewolf player turns back on death: the server removes the effect
			// itself, a client only requests it.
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
				// Dying refills the player's special ability at once.
				this.RechargeSpecialAbilityImmediate();
			}
			// Knockouts play the knockout sound unless chloroform is already sounding or the agent
			// is arrested, and pin health at 0 so later hits count down toward the -10 threshold.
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
			// A lethal, non-nonlethal bullet hit handled locally knocks the body back with force
			// |damage| * 30, so -10 pushes with 300; agents with tick end damage are excluded.
			if (cameFromClient == NetworkInstanceId.Invalid && damageRelevant && damagerObject.CompareTag("Bullet") &&
			    !damagerObject.nonLethal && agent.tickEndDamage == 0) {
				agent.rb.velocity = Vector2.zero;
				agent.rb.angularVelocity = 0f;
				agent.movement.KnockBackBullet(damagerObject.go, Mathf.Abs(healthNum) * 30f, false, damagerObject);
			}
			ExitBox(true);
			RemoveInvisibleLimited();
			bool flag12 = false;
			// Custom killers are named by their real name; the direct hitter wins over the
			// indirect killer.
			if(agent.justHitByAgent2 && agent.justHitByAgent2.agentName == "Custom") {
				agent.deathKiller = agent.justHitByAgent2.agentRealName;
				flag12 = true;
			}
			if(!flag12 && agent.killedByAgentIndirect && agent.killedByAgentIndirect.agentName == "Custom") {
				agent.deathKiller = agent.killedByAgentIndirect.agentRealName;
			}
			// Solo games, NPCs and agents about to resurrect are processed fully here; a dead
			// player in a shared game goes to the else branch and waits for a ghost respawn or
			// arcade continue.
			if ((!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode) || agent.isPlayer == 0 || agent.resurrect) {
				if (!gc.serverPlayer) {
					agent.killedOnClient = true;
				}
				SetupDeath(damagerObject, flag5);
				agent.pathing = 0;
				agent.movement.PathStop();
				agent.SetBrainActive(false);
				agent.brainUpdate.slowAIWait = 0;
				// Goal lists are cleared only on the server.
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
				// Innocence is judged against the player responsible, either the killer or the
				// killer's player employer; with neither, only the victim's own flags decide.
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
				// Kill credit is never given by client NPC copies.
				if (!flag5) {
					bool flag13 = false;
					// An indirect killer, set by damage-over-time effects or
					// AddStatusEffectSpecial, takes priority over the direct hitter.
					if (agent.killedByAgentIndirect != null && agent.killedByAgentIndirect != agent) {
						// A zombie killing an agent named Zombie earns no credit.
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
								// killedOnQuest is indexed by the player number.
								agent.startingChunkReal.finalQuest.killedOnQuest[agent.killedByAgent.isPlayer] = true;
							}
						}
						if (agent.isPlayer == 0) {
							if (!agent.resurrect || agent.zombified) {
								// Points are given only for a final death, or one that zombifies,
								// and never when the victim was Aligned with the killer.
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
						// Direct kills by a player count as KnockedOut or Killed statistics;
						// arrests count as neither.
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
									// Point category follows arrest, rival, innocent or plain;
									// Aligned victims give no skill points, but quest points are
									// still added.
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
										// A real death also adds Dead and BloodlustKill quest
										// points on top of the knockout ones.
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
						// The quest tally is indexed isPlayer - 1, unlike killedOnQuest.
						agent.killForQuest.playerTally[agent.justHitByAgent2.isPlayer - 1]++;
					}
					// A kill by a hired agent is also credited to its employer, and Killer
					// Profiter money is checked for any non-zombie attacker.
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
					// Witness hatred and the Wanted penalty apply only to real deaths, not
					// knockouts.
					if (!agent.KnockedOut()) {
						RealKillRepercussions(flag5);
					}
					// Server-only unlock and progress tracking for specific victim names, and
					// stock price changes for office drones.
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

				// Frees the protected agent so it can take another protector.
				if (agent.protectingAgent != null) {
					agent.protectingAgent.hasProtector = false;
				}
			}
			else {
				// Dead players in shared games: arcade mode offers a continue, other modes wait
				// for a ghost respawn.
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
			// Second branch, used when the main one is not: a knockout driven to -10 or below, a
			// fall into a hole at 0 or below, or a burnt agent becomes a real death. A knocked-out
			// agent at 0 hit for -10 dies here.
			if (flag4) {
				Debug.Log("Death Type 2: " + agent);
				// A client player tells the server about its own death after knockout.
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
					// In the tutorial flag8 forces the blood gib below.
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
				// Players resurrect if possessing; otherwise shared non-arcade games respawn them
				// as ghosts, at once after a fall into a hole and after the countdown otherwise.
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
					// NPCs may zombify here as in the main branch, and any pending resurrection
					// starts its sequence.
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
			// A frozen living agent is thawed by any non-healing change except the
			// damage-over-time deaths listed.
			if (agent.frozen && !agent.dead && healthNum <= 0f && agent.deathMethod != "Poison" && agent.deathMethod != "Nicotine" && agent.deathMethod != "Acid" && agent.deathMethod != "Cyanide") {
				this.RemoveStatusEffect("Frozen");
			}
			if (agent.frozen && agent.resurrect) {
				this.RemoveStatusEffect("Frozen");
				agent.frozen = false;
				agent.objectSprite.agentColorDirty = true;
			}
			// A dead ghost always bursts as a ghost gib.
			if (agent.ghost && agent.dead) {
				if (gc.multiplayerMode) {
					agent.objectMult.Gib(2);
				}
				GhostGib();
			}
			else if (agent.frozen && agent.dead && !agent.KnockedOut() && !agent.FellInHole() && !agent.disappeared && !agent.resurrect && !agent.inhuman) {
				// Frozen agents that really die shatter instead of bleeding, decided on the
				// server, the owning client or a client NPC copy.
				if (gc.serverPlayer || (!gc.serverPlayer && (agent.localPlayer || flag5))) {
					if (gc.multiplayerMode) {
						agent.objectMult.Gib(1);
					}
					IceGib();
				}
			}
			else if (agent.health <= -20f || healthNum <= -20f || ((origHealthNum <= -20f && healthNum <= 0f) || (gc.levelType == "Tutorial" && healthNum <= -10f || (flag8 || agent.bloodyMessed)))) {
				// The blood gib needs a large hit: health at -20 or below, a -20 or bigger hit
				// before or after scaling, -10 in the tutorial, or a forced mess. At 5 health a
				// -30 hit leaves -25 and gibs; at 3 health a -8 hit leaves -5 and does not.
				if (agent.dead && !agent.KnockedOut() && !agent.resurrect && !agent.FellInHole() && !agent.inhuman && !agent.disappeared && !relevantExtraVar) {
					bool flag17 = true;
					// A backstab or sleep kill leaves an intact body with health 0 unless the
					// attacker has BloodyMess.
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
		// Per-hit flags are cleared so the next call starts clean.
		agent.bloodyMessed = false;
		agent.slippedOnBananaPeel = false;
		agent.justHitByAgent2 = null;
	}

	/// <summary>
	/// Resets state for reuse; assigning new lists skips the text, reverting and network calls that
	/// removing entries would trigger, and StopAllCoroutines ends their update loops.
	/// </summary>
	public void RevertAllVars()
	{
		StopAllCoroutines();
		StatusEffectList = new List<StatusEffect>();
		TraitList = new List<Trait>();
		specialAttackAimObject = null;
		recentlyPossessed = false;
		zombieResurrecting = false;
		timeSinceLastDamaged = 0f;
		playedPlayerDeath = false;
		ignoreInvincible = false;
		dontDoBloodExplosion = false;
		ghostRespawnCoroutine = null;
		timeUntilEffectTick = 0f;
	}

	/// <summary>
	/// Displays are looked up again because the agent may now belong to a different player slot.
	/// </summary>
	public void RecycleStart()
	{
		SetupDisplays();
	}

	/// <summary>
	/// Linear search by name; true also for active status effects through their mirror entries.
	/// </summary>
	public bool hasTrait(string traitName)
	{
		for (int i = 0; i < TraitList.Count; i++)
		{
			if (TraitList[i].traitName == traitName)
			{
				return true;
			}
		}
		return false;
	}

	public void AddTrait(string traitName)
	{
		AddTrait(traitName, false);
	}

	/// <summary>
	/// A duplicate name is a no-op. addedInGame is true only after loading and not for starting
	/// traits; it decides whether a trait shows on the HUD and whether RemoveStatusEffect may
	/// delete it.
	/// </summary>
	public void AddTrait(string traitName, bool isStarting)
	{
		if (hasTrait(traitName))
		{
			return;
		}
		Trait trait = new Trait();
		trait.traitName = traitName;
		trait.addedInGame = gc.loadComplete && !isStarting;
		TraitList.Add(trait);
		if (traitName == "Diminutive")
		{
			agent.diminutive = true;
			agent.oma.diminutive = true;
			// Diminutive scales the sprite to two thirds while keeping its z scale; RemoveTrait
			// restores Vector3.one.
			agent.agentSpriteTransform.localScale = new Vector3(0.666666f, 0.666666f, agent.agentSpriteTransform.localScale.z);
		}
		else if (traitName == "Naked")
		{
			agent.shirtless = true;
			agent.oma.shirtless = true;
		}
		// Traits whose names contain FastWhenHealthLow change speed, so speed is recalculated at
		// once.
		if (traitName.Contains("FastWhenHealthLow"))
		{
			agent.FindSpeed();
		}
		// Skipped when a status effect of the same name exists, since the status display already
		// shows it.
		if (agent.isPlayer > 0 && agent.localPlayer && trait.addedInGame && myTraitDisplay != null && !hasStatusEffect(traitName))
		{
			myTraitDisplay.AddDisplayPiece(null, trait);
			myTraitDisplay.RefreshStatusEffectText();
		}
		agent.objectMult.AddTrait(traitName);
	}

	/// <summary>
	/// Removes the first trait with that name and undoes its side effects; unknown names do
	/// nothing.
	/// </summary>
	public void RemoveTrait(string traitName)
	{
		Trait trait = null;
		for (int i = 0; i < TraitList.Count; i++)
		{
			if (TraitList[i].traitName == traitName)
			{
				trait = TraitList[i];
				break;
			}
		}
		if (trait == null)
		{
			return;
		}
		TraitList.Remove(trait);
		if (traitName == "Diminutive")
		{
			agent.diminutive = false;
			agent.oma.diminutive = false;
			agent.agentSpriteTransform.localScale = Vector3.one;
		}
		else if (traitName == "Naked")
		{
			agent.shirtless = false;
			agent.oma.shirtless = false;
		}
		if (traitName.Contains("FastWhenHealthLow"))
		{
			agent.FindSpeed();
		}
		if (agent.isPlayer > 0 && agent.localPlayer && gc.loadComplete && myTraitDisplay != null)
		{
			myTraitDisplay.RemoveDisplayPiece(null, trait);
			myTraitDisplay.RefreshStatusEffectText();
		}
		agent.objectMult.RemoveTrait(traitName);
	}

	/// <summary>
	/// Always removes index 0 because each call shrinks the list; it ends because each call removes
	/// the entry it was given.
	/// </summary>
	public void RemoveAllTraits()
	{
		while (TraitList.Count > 0)
		{
			RemoveTrait(TraitList[0].traitName);
		}
	}

	/// <summary>
	/// Polls once a second while the trait remains in the list, recalculating speed for the
	/// low-health speed traits; it pauses while dead, a ghost, loading or with time stopped.
	/// </summary>
	public IEnumerator UpdateTrait(Trait myTrait)
	{
		while (TraitList.Contains(myTrait))
		{
			yield return new WaitForSeconds(1f);
			if (agent.dead || agent.ghost || !gc.loadComplete || Time.timeScale == 0f)
			{
				continue;
			}
			if (myTrait.traitName == "FastWhenHealthLow" || myTrait.traitName == "FastWhenHealthLow2")
			{
				agent.FindSpeed();
			}
		}
	}

	public bool hasStatusEffect(string statusEffectName)
	{
		for (int i = 0; i < StatusEffectList.Count; i++)
		{
			if (StatusEffectList[i].statusEffectName == statusEffectName)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The effects that deal damage over time; Cyanide is included although its tick deals nothing,
	/// since it kills when it expires.
	/// </summary>
	public bool GotStatusEffectDamage()
	{
		return hasStatusEffect("Poisoned") || hasStatusEffect("Acid") || hasStatusEffect("Nicotine") || hasStatusEffect("Cyanide") || hasStatusEffect("Withdrawal");
	}

	/// <summary>
	/// Any name not listed here, unknown names included, counts as positive.
	/// </summary>
	public bool isPositiveStatusEffect(string statusEffectName)
	{
		switch (statusEffectName)
		{
		case "Poisoned":
		case "Acid":
		case "Nicotine":
		case "Cyanide":
		case "Withdrawal":
		case "Dizzy":
		case "DizzyB":
		case "Electrocuted":
		case "Frozen":
		case "Paralyzed":
		case "Tranquilized":
		case "Slow":
		case "Shrunk":
		case "Weak":
		case "BadVision":
		case "HearingBlocked":
		case "Confused":
		case "DecreaseAllStats":
		case "FeelingUnlucky":
		case "InDebt":
		case "InDebt2":
		case "InDebt3":
		case "Wanted":
		case "ZombieSpirit":
		case "Enraged":
		case "Ghost":
			return false;
		}
		return true;
	}

	/// <summary>
	/// Default is 15 seconds; 9999 marks an effect as infinite in AddStatusEffect. NumbToPain
	/// halves negative durations by integer division: Dizzy 5 becomes 2, Poisoned 10 becomes 5,
	/// Electrocuted 2 becomes 1.
	/// </summary>
	public int GetStatusEffectTime(string statusEffectName)
	{
		int time = 15;
		switch (statusEffectName)
		{
		case "Electrocuted":
			time = 2;
			break;
		case "DizzyB":
			time = 3;
			break;
		case "Dizzy":
		case "Frozen":
		case "Paralyzed":
		case "Tranquilized":
			time = 5;
			break;
		case "Poisoned":
		case "Acid":
		case "Slow":
		case "Confused":
		case "Enraged":
		case "BadVision":
		case "HearingBlocked":
			time = 10;
			break;
		case "Cyanide":
			time = 8;
			break;
		case "Fast":
		case "Strength":
		case "Accurate":
		case "Giant":
		case "Shrunk":
		case "Invisible":
		case "Invincible":
		case "RegenerateHealth":
		case "ResistDamageSmall":
		case "ResistDamageMed":
		case "ResistDamageLarge":
		case "ResistBullets":
		case "ResistFire":
		case "ResistGas":
		case "IncreaseAllStats":
		case "DecreaseAllStats":
		case "AlwaysCrit":
		case "KillerThrower":
		case "ElectroTouch":
		case "Weak":
		case "Nicotine":
			time = 20;
			break;
		case "InvisibleLimited":
			time = 10;
			break;
		case "FeelingLucky":
		case "FeelingUnlucky":
			time = 60;
			break;
		case "InDebt":
		case "InDebt2":
		case "InDebt3":
		case "Wanted":
		case "AboveTheLaw":
		case "UpperCrusty":
		case "Ghost":
		case "InvisiblePermanent":
		case "Resurrection":
		case "ExtraLife":
		case "ZombieSpirit":
		case "Withdrawal":
		case "WerewolfEffect":
			time = 9999;
			break;
		}
		if (time != 9999 && !isPositiveStatusEffect(statusEffectName) && hasTrait("NumbToPain"))
		{
			time /= 2;
		}
		return time;
	}

	/// <summary>
	/// Remaining seconds of the first matching effect, or 0 when absent.
	/// </summary>
	public int GetStatusEffectTimeSpecific(string statusEffectName)
	{
		for (int i = 0; i < StatusEffectList.Count; i++)
		{
			if (StatusEffectList[i].statusEffectName == statusEffectName)
			{
				return StatusEffectList[i].curTime;
			}
		}
		return 0;
	}

	/// <summary>
	/// A specificTime of -1 means the default from GetStatusEffectTime.
	/// </summary>
	public void AddStatusEffect(string statusEffectName)
	{
		AddStatusEffect(statusEffectName, true, null, NetworkInstanceId.Invalid, false, -1);
	}

	public void AddStatusEffect(string statusEffectName, bool showText)
	{
		AddStatusEffect(statusEffectName, showText, null, NetworkInstanceId.Invalid, false, -1);
	}

	public void AddStatusEffect(string statusEffectName, Agent causingAgent)
	{
		AddStatusEffect(statusEffectName, true, causingAgent, NetworkInstanceId.Invalid, false, -1);
	}

	public void AddStatusEffect(string statusEffectName, int specificTime)
	{
		AddStatusEffect(statusEffectName, true, null, NetworkInstanceId.Invalid, false, specificTime);
	}

	/// <summary>
	/// Unlike the other overloads this one goes through AddStatusEffectSpecial for kill credit and
	/// network handling.
	/// </summary>
	public void AddStatusEffect(string statusEffectName, Agent causingAgent, Agent hitByAgent)
	{
		AddStatusEffectSpecial(statusEffectName, causingAgent, hitByAgent, true);
	}

	public void AddStatusEffect(string statusEffectName, bool showText, bool dontPrevent)
	{
		AddStatusEffect(statusEffectName, showText, null, NetworkInstanceId.Invalid, dontPrevent, -1);
	}

	/// <summary>
	/// Gas resistance, as trait or effect, blocks only Dizzy here.
	/// </summary>
	public void AddStatusEffect(string statusEffectName, bool checkResist, Agent causingAgent)
	{
		if (checkResist && !isPositiveStatusEffect(statusEffectName) && (hasTrait("ResistGas") || hasStatusEffect("ResistGas")) && statusEffectName == "Dizzy")
		{
			return;
		}
		AddStatusEffect(statusEffectName, true, causingAgent, NetworkInstanceId.Invalid, false, -1);
	}

	/// <summary>
	/// Adds a new effect or refreshes an existing one, then shows text and syncs. Null or empty
	/// names are ignored.
	/// </summary>
	public void AddStatusEffect(string statusEffectName, bool showText, Agent causingAgent, NetworkInstanceId cameFromClient, bool dontPrevent, int specificTime)
	{
		if (statusEffectName == null || statusEffectName == string.Empty)
		{
			return;
		}
		bool negative = !isPositiveStatusEffect(statusEffectName);
		// Negative effects are refused for agents set to prevent them, ghosts, objects and
		// holograms, and for invincible agents except debt and Wanted; dontPrevent skips this
		// check.
		if (!dontPrevent && negative && (agent.preventStatusEffects || agent.ghost || agent.objectAgent || agent.hologram || hasStatusEffect("Invincible") && statusEffectName != "InDebt" && statusEffectName != "InDebt2" && statusEffectName != "InDebt3" && statusEffectName != "Wanted"))
		{
			return;
		}
		// Dead agents accept only Ghost and Resurrection unless they are about to resurrect.
		if (agent.dead && !agent.resurrect && statusEffectName != "Ghost" && statusEffectName != "Resurrection")
		{
			return;
		}
		// Opposing pairs cancel silently, so the new effect replaces its opposite.
		if (statusEffectName == "Giant" && hasStatusEffect("Shrunk"))
		{
			RemoveStatusEffect("Shrunk", false);
		}
		else if (statusEffectName == "Shrunk" && hasStatusEffect("Giant"))
		{
			RemoveStatusEffect("Giant", false);
		}
		else if (statusEffectName == "Fast" && hasStatusEffect("Slow"))
		{
			RemoveStatusEffect("Slow", false);
		}
		else if (statusEffectName == "Slow" && hasStatusEffect("Fast"))
		{
			RemoveStatusEffect("Fast", false);
		}
		int time = specificTime;
		if (time == -1)
		{
			time = GetStatusEffectTime(statusEffectName);
		}
		StatusEffect statusEffect = null;
		for (int i = 0; i < StatusEffectList.Count; i++)
		{
			if (StatusEffectList[i].statusEffectName == statusEffectName)
			{
				statusEffect = StatusEffectList[i];
				break;
			}
		}
		if (statusEffect != null)
		{
			// A refresh only lengthens: Poisoned with 4 seconds left reapplied at 10 goes back to
			// 10, but 12 seconds left stays 12. Infinite effects never change time.
			if (!statusEffect.infiniteTime && time > statusEffect.curTime)
			{
				statusEffect.curTime = time;
				statusEffect.startTime = time;
				statusEffect.onDisplay = false;
			}
			if (causingAgent != null)
			{
				statusEffect.causingAgent = causingAgent;
			}
		}
		else
		{
			statusEffect = new StatusEffect();
			statusEffect.statusEffectName = statusEffectName;
			statusEffect.curTime = time;
			statusEffect.prevTime = time;
			statusEffect.startTime = time;
			statusEffect.infiniteTime = time == 9999;
			statusEffect.causingAgent = causingAgent;
			// These effects survive death in UpdateStatusEffect and SetupDeath.
			statusEffect.dontRemoveOnDeath = statusEffectName == "Ghost" || statusEffectName == "Resurrection" || statusEffectName == "ExtraLife" || statusEffectName.Contains("InDebt") || statusEffectName == "Wanted" || statusEffectName == "AboveTheLaw" || statusEffectName == "UpperCrusty" || statusEffectName == "ZombieSpirit";
			// Only invisibility effects end on knockout.
			statusEffect.removeOnKnockout = statusEffectName == "InvisibleLimited" || statusEffectName == "Invisible";
			// Infinite effects, Resurrection and ExtraLife are kept by
			// RemoveAllStatusEffectsNotBetweenLevels.
			statusEffect.keepBetweenLevels = statusEffect.infiniteTime || statusEffectName == "Resurrection" || statusEffectName == "ExtraLife";
			StatusEffectList.Add(statusEffect);
			// The mirror trait makes hasTrait true for the effect; a trait already present is left
			// alone and is not marked addedInGame.
			if (!hasTrait(statusEffectName))
			{
				Trait trait = new Trait();
				trait.traitName = statusEffectName;
				trait.addedInGame = true;
				TraitList.Add(trait);
			}
			// The agent's flags are set before the coroutine starts, so the first tick sees the
			// effect applied.
			SetStatusEffectOn(statusEffectName, causingAgent, true);
			StartCoroutine(UpdateStatusEffect(statusEffect, false));
			if (agent.isPlayer > 0 && agent.localPlayer && gc.loadComplete && myStatusEffectDisplay != null && statusEffectName != "Ghost")
			{
				myStatusEffectDisplay.AddDisplayPiece(statusEffect, null);
			}
			if (agent.inventory.buffDisplay != null)
			{
				agent.inventory.buffDisplay.AddStatusEffect();
			}
		}
		// The buff or debuff text is shown on refresh as well as on first add.
		if (showText && statusEffectName != "Ghost")
		{
			if (negative)
			{
				gc.spawnerMain.SpawnStatusText(agent, "Debuff", statusEffectName, "StatusEffect", cameFromClient);
			}
			else
			{
				gc.spawnerMain.SpawnStatusText(agent, "Buff", statusEffectName, "StatusEffect", cameFromClient);
			}
		}
		// A negative effect from another agent records it as the hitter for kill credit, unless
		// the target is already dead.
		if (negative && causingAgent != null && causingAgent != agent && !agent.dead)
		{
			agent.SetJustHitByAgent(causingAgent);
			agent.lastHitByAgent = causingAgent;
		}
		if (agent.isPlayer > 0 && agent.localPlayer && gc.loadComplete && myStatusEffectDisplay != null)
		{
			myStatusEffectDisplay.RefreshStatusEffectText();
		}
		// The sync is sent for refreshes too, with the original arguments.
		agent.objectMult.AddStatusEffect(statusEffectName, showText, causingAgent, cameFromClient, dontPrevent, specificTime);
	}

	public void AddStatusEffectSpecial(string statusEffectName, Agent causingAgent, Agent hitByAgent)
	{
		AddStatusEffectSpecial(statusEffectName, causingAgent, hitByAgent, true);
	}

	/// <summary>
	/// Records hitByAgent as indirect killer for negative effects and, on the server, adds 5 hate
	/// from a living NPC. The effect is applied only on the server or the owning client, and the
	/// server also sends an RPC to clients.
	/// </summary>
	public void AddStatusEffectSpecial(string statusEffectName, Agent causingAgent, Agent hitByAgent, bool showText)
	{
		if (statusEffectName == null || statusEffectName == string.Empty)
		{
			return;
		}
		if (hitByAgent != null && hitByAgent != agent && !isPositiveStatusEffect(statusEffectName))
		{
			agent.killedByAgentIndirect = hitByAgent;
			if (gc.serverPlayer && agent.isPlayer == 0 && !agent.dead)
			{
				agent.relationships.AddRelHate(hitByAgent, 5);
			}
		}
		if (causingAgent == null)
		{
			// With no causing agent, the hitter becomes the cause.
			causingAgent = hitByAgent;
		}
		if (gc.serverPlayer || agent.localPlayer)
		{
			AddStatusEffect(statusEffectName, showText, causingAgent, NetworkInstanceId.Invalid, false, -1);
		}
		if (gc.multiplayerMode && gc.serverPlayer)
		{
			NetworkInstanceId causingAgentID = NetworkInstanceId.Invalid;
			if (causingAgent != null)
			{
				causingAgentID = causingAgent.objectNetID;
			}
			agent.objectMult.CallRpcAddStatusEffectSpecial(statusEffectName, causingAgentID, showText, NetworkInstanceId.Invalid, false);
		}
	}

	/// <summary>
	/// Waits half a second, then applies with the causer as both cause and hitter.
	/// </summary>
	public IEnumerator AddStatusEffectDelayed(string statusEffectName, Agent causingAgent)
	{
		yield return new WaitForSeconds(0.5f);
		AddStatusEffectSpecial(statusEffectName, causingAgent, causingAgent, true);
	}

	public void RemoveStatusEffect(string statusEffectName)
	{
		RemoveStatusEffect(statusEffectName, true, NetworkInstanceId.Invalid);
	}

	public void RemoveStatusEffect(string statusEffectName, bool showText)
	{
		RemoveStatusEffect(statusEffectName, showText, NetworkInstanceId.Invalid);
	}

	/// <summary>
	/// Removes the first matching effect, its mirror trait when marked addedInGame, and its flags;
	/// unknown names do nothing.
	/// </summary>
	public void RemoveStatusEffect(string statusEffectName, bool showText, NetworkInstanceId cameFromClient)
	{
		StatusEffect statusEffect = null;
		for (int i = 0; i < StatusEffectList.Count; i++)
		{
			if (StatusEffectList[i].statusEffectName == statusEffectName)
			{
				statusEffect = StatusEffectList[i];
				break;
			}
		}
		if (statusEffect == null)
		{
			return;
		}
		StatusEffectList.Remove(statusEffect);
		for (int j = 0; j < TraitList.Count; j++)
		{
			if (TraitList[j].traitName == statusEffectName && TraitList[j].addedInGame)
			{
				TraitList.RemoveAt(j);
				break;
			}
		}
		SetStatusEffectOn(statusEffectName, statusEffect.causingAgent, false);
		if (agent.isPlayer > 0 && agent.localPlayer && gc.loadComplete && myStatusEffectDisplay != null)
		{
			myStatusEffectDisplay.RemoveDisplayPiece(statusEffect, null);
			myStatusEffectDisplay.RefreshStatusEffectText();
		}
		if (agent.inventory.buffDisplay != null)
		{
			agent.inventory.buffDisplay.RemoveStatusEffect();
		}
		// No removal text for dead agents or Ghost.
		if (showText && !agent.dead && statusEffectName != "Ghost")
		{
			gc.spawnerMain.SpawnStatusText(agent, "Canceled", statusEffectName, "StatusEffect", cameFromClient);
		}
		agent.objectMult.RemoveStatusEffect(statusEffectName, showText, cameFromClient);
	}

	public void RemoveAllStatusEffects()
	{
		RemoveAllStatusEffects(true);
	}

	/// <summary>
	/// Always removes index 0, which each call deletes, so the loop ends once the list is empty.
	/// </summary>
	public void RemoveAllStatusEffects(bool showText)
	{
		while (StatusEffectList.Count > 0)
		{
			RemoveStatusEffect(StatusEffectList[0].statusEffectName, showText);
		}
	}

	public void RemoveAllStatusEffectsNotBetweenLevels()
	{
		// Walks backwards so removals do not skip entries; the bound check guards against a
		// removal that shrank the list below i.
		for (int i = StatusEffectList.Count - 1; i >= 0; i--)
		{
			if (i < StatusEffectList.Count && !StatusEffectList[i].keepBetweenLevels)
			{
				RemoveStatusEffect(StatusEffectList[i].statusEffectName, false);
			}
		}
	}

	/// <summary>
	/// Applies or reverts an effect's flags on the agent; unlisted names only reach the brain check
	/// below.
	/// </summary>
	private void SetStatusEffectOn(string statusEffectName, Agent causingAgent, bool isOn)
	{
		switch (statusEffectName)
		{
		case "Frozen":
			agent.frozen = isOn;
			agent.oma.frozen = isOn;
			agent.objectSprite.frozen = isOn;
			agent.objectSprite.agentColorDirty = true;
			if (isOn)
			{
				agent.movement.PathStop();
				gc.audioHandler.Play(agent, "Freeze");
			}
			else
			{
				agent.objectSprite.SetRenderer("Off");
			}
			break;
		case "Shrunk":
			agent.shrunk = isOn;
			agent.oma.shrunk = isOn;
			agent.FindSpeed();
			break;
		case "Giant":
			agent.wallDestroyDetectorCollider.enabled = isOn;
			agent.FindSpeed();
			break;
		case "Electrocuted":
			agent.electrocuted = isOn;
			if (isOn)
			{
				gc.spawnerMain.SpawnStateIndicator(agent, "Electrocuted");
			}
			else
			{
				gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
			}
			break;
		case "Dizzy":
		case "DizzyB":
			// The removed entry is already out of the list, so the other dizzy effect keeps the
			// agent dizzy: removing Dizzy while DizzyB is active leaves dizzy true.
			agent.dizzy = isOn || hasStatusEffect("Dizzy") || hasStatusEffect("DizzyB");
			if (isOn)
			{
				gc.spawnerMain.SpawnStateIndicator(agent, "DizzyStars");
			}
			else if (!agent.dizzy && !agent.KnockedOut())
			{
				gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
			}
			break;
		case "Confused":
			agent.confused = isOn;
			break;
		case "Enraged":
			agent.enraged = isOn;
			break;
		case "Invisible":
		case "InvisibleLimited":
		case "InvisiblePermanent":
			// Invisibility stays on while any of the three invisibility effects remains.
			agent.SetInvisible(isOn || hasStatusEffect("Invisible") || hasStatusEffect("InvisibleLimited") || hasStatusEffect("InvisiblePermanent"));
			break;
		case "Fast":
		case "Slow":
		case "Paralyzed":
		case "Tranquilized":
		case "IncreaseAllStats":
		case "DecreaseAllStats":
			agent.FindSpeed();
			break;
		case "WerewolfEffect":
			agent.transforming = isOn;
			break;
		}
		// A non-dead NPC gets its brain back when paralysis or tranquilizer ends.
		if (!isOn && (statusEffectName == "Paralyzed" || statusEffectName == "Tranquilized") && agent.isPlayer == 0 && !agent.dead)
		{
			agent.SetBrainActive(true);
		}
	}

	/// <summary>
	/// Drives one effect once a second until it is removed. With fromPreviousLevel it first waits
	/// for the level to load and puts the carried entry back. A 10-second Poisoned entry ticks at
	/// curTime 10 down to 0 and ends when it reaches -1, so it ticks 11 times for 22 damage.
	/// </summary>
	public IEnumerator UpdateStatusEffect(StatusEffect myStatusEffect, bool fromPreviousLevel)
	{
		if (fromPreviousLevel)
		{
			while (!gc.loadComplete)
			{
				yield return null;
			}
			// Carried effects are added only if no entry of that name exists yet.
			if (!hasStatusEffect(myStatusEffect.statusEffectName))
			{
				StatusEffectList.Add(myStatusEffect);
			}
			SetStatusEffectOn(myStatusEffect.statusEffectName, myStatusEffect.causingAgent, true);
			if (agent.isPlayer > 0 && agent.localPlayer && myStatusEffectDisplay != null && myStatusEffect.statusEffectName != "Ghost" && !myStatusEffectDisplay.HasPiece(myStatusEffect.statusEffectName))
			{
				myStatusEffectDisplay.AddDisplayPiece(myStatusEffect, null);
				myStatusEffectDisplay.RefreshStatusEffectText();
			}
		}
		while (StatusEffectList.Contains(myStatusEffect))
		{
			yield return new WaitForSeconds(1f);
			if (!StatusEffectList.Contains(myStatusEffect))
			{
				break;
			}
			// Seconds spent loading, teleporting or finished do not count down.
			if (!gc.loadComplete || agent.teleporting || agent.finishedLevel)
			{
				continue;
			}
			// Death ends effects not flagged to survive it; knockout ends invisibility.
			if (agent.dead && !myStatusEffect.dontRemoveOnDeath)
			{
				RemoveStatusEffect(myStatusEffect.statusEffectName, false);
				break;
			}
			if (agent.KnockedOut() && myStatusEffect.removeOnKnockout)
			{
				RemoveStatusEffect(myStatusEffect.statusEffectName, false);
				break;
			}
			// Remote copies only follow; ticks and countdown run on the server or the owning
			// client.
			if (!gc.serverPlayer && !agent.localPlayer)
			{
				continue;
			}
			if (!agent.dead)
			{
				DoStatusEffectTick(myStatusEffect);
			}
			// Infinite effects tick but never count down.
			if (myStatusEffect.infiniteTime)
			{
				continue;
			}
			myStatusEffect.prevTime = myStatusEffect.curTime;
			myStatusEffect.curTime--;
			if (agent.isPlayer > 0 && agent.localPlayer && myStatusEffectDisplay != null)
			{
				myStatusEffectDisplay.RefreshStatusEffectText();
			}
			if (myStatusEffect.curTime < 0)
			{
				// Cyanide kills on expiry and ends without text; Tranquilized knocks NPCs out when
				// it runs out.
				if (myStatusEffect.statusEffectName == "Cyanide")
				{
					agent.deathMethod = "Cyanide";
					ChangeHealth(-200f);
				}
				if (myStatusEffect.statusEffectName == "Tranquilized" && agent.isPlayer == 0)
				{
					agent.knockedOut = true;
					agent.knockedOutLocal = true;
					agent.healthBeforeKnockout = agent.health;
					agent.deathMethod = "Tranquilized";
					ChangeHealth(-200f);
				}
				RemoveStatusEffect(myStatusEffect.statusEffectName, myStatusEffect.statusEffectName != "Cyanide");
				break;
			}
		}
	}

	/// <summary>
	/// Turns one second of an effect into a health change and sends it through ChangeHealth;
	/// effects not listed change nothing.
	/// </summary>
	private void DoStatusEffectTick(StatusEffect myStatusEffect)
	{
		float healthNum = 0f;
		switch (myStatusEffect.statusEffectName)
		{
		case "Poisoned":
			healthNum = -2f;
			break;
		case "Acid":
			healthNum = -3f;
			break;
		case "Nicotine":
		case "Withdrawal":
			healthNum = -1f;
			break;
		case "RegenerateHealth":
			healthNum = 2f;
			break;
		}
		if (healthNum == 0f)
		{
			return;
		}
		if (healthNum < 0f)
		{
			// Sets the death cause so a fatal tick is credited to the effect, and to its causer as
			// indirect killer.
			agent.deathMethod = myStatusEffect.statusEffectName == "Poisoned" ? "Poison" : myStatusEffect.statusEffectName;
			if (myStatusEffect.causingAgent != null && myStatusEffect.causingAgent != agent)
			{
				agent.killedByAgentIndirect = myStatusEffect.causingAgent;
				if (!myStatusEffect.causingAgent.objectAgent)
				{
					agent.deathKiller = myStatusEffect.causingAgent.agentName;
				}
			}
			// Withdrawal cannot kill: at health 1 the step becomes 0 and is skipped.
			if (agent.health + healthNum <= 0f && myStatusEffect.statusEffectName == "Withdrawal")
			{
				healthNum = -(agent.health - 1f);
			}
		}
		else if (agent.health >= agent.healthMax)
		{
			return;
		}
		if (healthNum != 0f)
		{
			ChangeHealth(healthNum);
		}
	}

	/// <summary>
	/// Per-frame upkeep: damage timer, stale biting links and a stale aim object.
	/// </summary>
	public void StatusEffectsUpdate()
	{
		if (agent.isPlayer > 0)
		{
			timeSinceLastDamaged += Time.deltaTime;
		}
		// The biting link is dropped once the agent dies, the target is gone, or the target is
		// dead and not being cannibalized.
		if (agent.hasBitingAgent && (agent.dead || agent.bitingAgent == null || agent.bitingAgent.dead && !agent.currentlyCannibalizing))
		{
			agent.SetBitingAgent(null);
		}
		if (specialAttackAimObject != null && (agent.inventory.equippedSpecialAbility == null || !agent.inventory.equippedSpecialAbility.isWeapon))
		{
			specialAttackAimObject = null;
		}
	}

	/// <summary>
	/// The short overloads pass -999 as no client value, no damager name and extraVar 0.
	/// </summary>
	public void ChangeHealth(float healthNum)
	{
		ChangeHealth(healthNum, null, NetworkInstanceId.Invalid, -999f, string.Empty, 0);
	}

	public void ChangeHealth(float healthNum, PlayfieldObject damagerObject)
	{
		ChangeHealth(healthNum, damagerObject, NetworkInstanceId.Invalid, -999f, string.Empty, 0);
	}

	public void ChangeHealth(float healthNum, PlayfieldObject damagerObject, NetworkInstanceId cameFromClient)
	{
		ChangeHealth(healthNum, damagerObject, cameFromClient, -999f, string.Empty, 0);
	}

	/// <summary>
	/// Marks the agent dead, strips effects that do not survive death, drops quest items and keys
	/// on the server, and then either starts resurrection or the solo death notice. The knockout
	/// state is read first because the steps below change the agent.
	/// </summary>
	public void SetupDeath(PlayfieldObject damagerObject, bool isClientNPC)
	{
		bool knockedOut = agent.KnockedOut();
		agent.dead = true;
		agent.justDied = true;
		agent.justDied2 = true;
		agent.deadTime = 0f;
		agent.knockedOutTime = 0f;
		// justDied and justDied2 clear 0.1 and 0.5 seconds later.
		StartCoroutine(JustDiedChange());
		StartCoroutine(EndJustHitByAgent());
		gc.audioHandler.StopSoundsOnDeath(agent);
		agent.bulletsCanPass = true;
		agent.gun.gunContainerTr.transform.Find("GunContainer2").transform.localPosition = Vector3.zero;
		agent.gun.HideGun();
		if (agent.gun.thrownItemTarget != null)
		{
			agent.gun.thrownItemTarget.SetActive(false);
		}
		agent.melee.meleeHitbox.SetDisabled();
		agent.agentItemColliderTr.gameObject.SetActive(false);
		agent.UnTrip();
		agent.UnJump();
		// Backwards walk with a bound check, as in RemoveAllStatusEffectsNotBetweenLevels.
		for (int i = StatusEffectList.Count - 1; i >= 0; i--)
		{
			if (i < StatusEffectList.Count && !StatusEffectList[i].dontRemoveOnDeath)
			{
				RemoveStatusEffect(StatusEffectList[i].statusEffectName, false);
			}
		}
		if (agent.hasBitingAgent)
		{
			agent.SetBitingAgent(null);
		}
		FreeSlavesOnDeath();
		if (gc.serverPlayer && agent.isPlayer == 0)
		{
			for (int k = 0; k < agent.inventory.InvItemList.Count; k++)
			{
				InvItem checkItem = agent.inventory.InvItemList[k];
				if (checkItem.questItem || checkItem.invItemName == "Key" || checkItem.invItemName == "KeyCard" || checkItem.invItemName == "SafeCombination")
				{
					agent.inventory.DropItem(checkItem);
				}
			}
		}
		if (gc.serverPlayer && agent.danger != null)
		{
			agent.danger.DestroyLate();
		}
		if (!gc.deadAgentList.Contains(agent))
		{
			gc.deadAgentList.Add(agent);
		}
		// A killer robot explodes only when no resurrection is pending.
		if (!agent.resurrect)
		{
			ExplodeAfterDeathChecks();
		}
		// Client NPC copies do not sync their death.
		if (!isClientNPC)
		{
			agent.objectMult.SetupDeath(knockedOut, agent.arrested, agent.resurrect, playedPlayerDeath);
		}
		playedPlayerDeath = false;
		for (int j = 0; j < gc.playerAgentList.Count; j++)
		{
			Agent playerAgent = gc.playerAgentList[j];
			if (playerAgent.localPlayer && playerAgent.interactionHelper.isActiveAndEnabled)
			{
				playerAgent.interactionHelper.StartCoroutine(playerAgent.interactionHelper.RefreshMe());
			}
		}
		if (agent.resurrect)
		{
			StartCoroutine(ResurrectSequence());
		}
		else if (agent.isPlayer > 0 && agent.localPlayer && !knockedOut && !gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode && !gc.arcadeMode)
		{
			StartCoroutine(gc.mainGUI.questNotification.Dead());
		}
	}

	/// <summary>
	/// Keeps justDied true for 0.1 seconds and justDied2 for 0.5 seconds after death.
	/// </summary>
	public IEnumerator JustDiedChange()
	{
		yield return new WaitForSeconds(0.1f);
		agent.justDied = false;
		yield return new WaitForSeconds(0.4f);
		agent.justDied2 = false;
	}

	/// <summary>
	/// Clears the hitter half a second after death if the agent is still dead.
	/// </summary>
	public IEnumerator EndJustHitByAgent()
	{
		yield return new WaitForSeconds(0.5f);
		if (agent.dead)
		{
			agent.SetJustHitByAgent(null);
		}
	}

	/// <summary>
	/// On the server, each agent owned by the dead agent loses it as an owner and remembers it as
	/// formerSlaveOwner; one left with no owners and still alive becomes Neutral toward it.
	/// </summary>
	public void FreeSlavesOnDeath()
	{
		if (!gc.serverPlayer)
		{
			return;
		}
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent slave = gc.agentList[i];
			if (slave != agent && slave.slaveOwners.Contains(agent))
			{
				slave.slaveOwners.Remove(agent);
				slave.formerSlaveOwner = agent;
				if (slave.slaveOwners.Count == 0 && !slave.dead)
				{
					slave.relationships.SetRel(agent, "Neutral");
				}
			}
		}
	}

	/// <summary>
	/// Only server-side real deaths of killer robots explode, half a second later and only if still
	/// dead, not resurrecting and not vanished.
	/// </summary>
	public void ExplodeAfterDeathChecks()
	{
		if (!gc.serverPlayer || agent.KnockedOut() || agent.FellInHole())
		{
			return;
		}
		if (agent.killerRobot)
		{
			StartCoroutine(ExplodeAfterDeath());
		}
	}

	private IEnumerator ExplodeAfterDeath()
	{
		yield return new WaitForSeconds(0.5f);
		if (agent.dead && !agent.resurrect && !agent.disappeared)
		{
			gc.spawnerMain.SpawnExplosion(agent, agent.tr.position, "Normal");
		}
	}

	/// <summary>
	/// Server-only: living non-player witnesses that were Aligned or Loyal to the victim and see it
	/// turn Hateful toward the killer. A player who kills an agent with TheLaw becomes Wanted
	/// unless AboveTheLaw.
	/// </summary>
	public void RealKillRepercussions(bool isClientNPC)
	{
		if (isClientNPC || !gc.serverPlayer)
		{
			return;
		}
		Agent killer = agent.killedByAgent;
		if (killer == null || killer == agent || killer.objectAgent)
		{
			return;
		}
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent witness = gc.agentList[i];
			if (witness == agent || witness == killer || witness.dead || witness.isPlayer != 0 || witness.objectAgent)
			{
				continue;
			}
			relStatus relCode = witness.relationships.GetRelCode(agent);
			if ((relCode == relStatus.Aligned || relCode == relStatus.Loyal) && witness.movement.HasLOSObject360(agent))
			{
				witness.relationships.SetRel(killer, "Hateful");
				witness.relationships.SetRelHate(killer, 5);
			}
		}
		if (killer.isPlayer > 0 && hasTrait("TheLaw") && !killer.statusEffects.hasStatusEffect("AboveTheLaw"))
		{
			killer.statusEffects.AddStatusEffect("Wanted");
		}
	}

	/// <summary>
	/// A hired killer is replaced by its player employer; the victim is a rival if Hostile toward
	/// that agent, flagged as guilty, or a kill-quest target.
	/// </summary>
	public bool KillerIsRival()
	{
		Agent killer = agent.killedByAgent;
		if (killer == null)
		{
			return false;
		}
		if (killer.employer != null && killer.employer.isPlayer > 0)
		{
			killer = killer.employer;
		}
		if (agent.relationships.GetRelCode(killer) == relStatus.Hostile)
		{
			return true;
		}
		return agent.oma.mustBeGuilty || agent.killForQuest != null;
	}

	/// <summary>
	/// Guilty flags, objects, zombies, ghosts and quest targets are never innocent; a
	/// forced-innocent flag wins next; then hostility toward the responsible player, then being
	/// enraged, makes the victim guilty.
	/// </summary>
	public bool IsInnocent(Agent otherAgent)
	{
		if (agent.oma.mustBeGuilty || agent.objectAgent || agent.zombified || agent.ghost || agent.killForQuest != null)
		{
			return false;
		}
		if (agent.oma.mustBeInnocent)
		{
			return true;
		}
		if (otherAgent != null && agent.relationships.GetRelCode(otherAgent) == relStatus.Hostile)
		{
			return false;
		}
		return !agent.enraged;
	}

	/// <summary>
	/// Pays 10 money to the player responsible, direct or through a hired agent, when that player
	/// has KillerProfiter and the victim is an NPC.
	/// </summary>
	public void ActivateKillProfiter()
	{
		Agent killer = agent.justHitByAgent2;
		if (killer == null)
		{
			return;
		}
		if (killer.employer != null)
		{
			killer = killer.employer;
		}
		if (killer.isPlayer > 0 && killer.statusEffects.hasTrait("KillerProfiter") && agent.isPlayer == 0)
		{
			killer.inventory.AddItem("Money", 10);
		}
	}

	/// <summary>
	/// gibbed makes each gib run once per death; Disappear(true) hides the body without touching
	/// the dead flag.
	/// </summary>
	public void NormalGib()
	{
		if (agent.gibbed)
		{
			return;
		}
		agent.gibbed = true;
		gc.spawnerMain.SpawnParticleEffect("BloodExplosion", agent.tr.position, 0f);
		gc.audioHandler.Play(agent, "AgentGib");
		gc.ScreenShake(0.2f, 20f, agent.tr.position, null);
		Disappear(true);
	}

	public void IceGib()
	{
		if (agent.gibbed)
		{
			return;
		}
		agent.gibbed = true;
		gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", agent.tr.position, 0f);
		gc.audioHandler.Play(agent, "IceBreak");
		Disappear(true);
	}

	/// <summary>
	/// Unlike the other gibs it marks the agent dead itself and removes the Ghost effect.
	/// </summary>
	public void GhostGib()
	{
		if (agent.gibbed)
		{
			return;
		}
		agent.gibbed = true;
		agent.dead = true;
		gc.spawnerMain.SpawnParticleEffect("BloodExplosionGhost", agent.tr.position, 0f);
		gc.audioHandler.Play(agent, "GhostGib");
		RemoveStatusEffect("Ghost", false);
		Disappear(true);
	}

	/// <summary>
	/// The inner coroutine handle is kept so StopRespawnAsGhost can cancel the countdown.
	/// </summary>
	public IEnumerator WaitForGhostRespawn()
	{
		ghostRespawnCoroutine = StartCoroutine(GhostRespawnCountdown());
		yield return ghostRespawnCoroutine;
	}

	/// <summary>
	/// After 2 seconds a player dead and not resurrecting respawns as a ghost only if another
	/// player is alive and not a ghost; when none is, the server shows the death notice.
	/// </summary>
	private IEnumerator GhostRespawnCountdown()
	{
		yield return new WaitForSeconds(2f);
		bool otherPlayerAlive = false;
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			Agent playerAgent = gc.playerAgentList[i];
			if (playerAgent != agent && !playerAgent.dead && !playerAgent.ghost)
			{
				otherPlayerAlive = true;
			}
		}
		ghostRespawnCoroutine = null;
		if (otherPlayerAlive && agent.dead && !agent.resurrect)
		{
			RespawnAsGhost();
		}
		else if (!otherPlayerAlive && gc.serverPlayer)
		{
			StartCoroutine(gc.mainGUI.questNotification.Dead());
		}
	}

	public void StopRespawnAsGhost()
	{
		if (ghostRespawnCoroutine != null)
		{
			StopCoroutine(ghostRespawnCoroutine);
			ghostRespawnCoroutine = null;
		}
	}

	/// <summary>
	/// Restarts the countdown only for a dead player that is not already a ghost.
	/// </summary>
	public void RestartRespawnAsGhost()
	{
		StopRespawnAsGhost();
		if (agent.dead && !agent.ghost)
		{
			StartCoroutine(WaitForGhostRespawn());
		}
	}

	public void RespawnAsGhost()
	{
		RespawnAsGhost(false, false);
	}

	/// <summary>
	/// Brings a dead player back as a ghost: death flags cleared, bullets and melee pass through,
	/// health 0, every effect replaced by the infinite Ghost effect, and fists equipped. noEffects
	/// skips the spawn particles and sound.
	/// </summary>
	public void RespawnAsGhost(bool newLevel, bool noEffects)
	{
		agent.dead = false;
		agent.bodyVanished = false;
		agent.bulletsCanPass = true;
		agent.meleeCanPass = true;
		agent.knockedOut = false;
		agent.knockedOutLocal = false;
		agent.gibbed = false;
		agent.gun.enabled = true;
		agent.melee.enabled = true;
		agent.SetOverHole(false);
		agent.fellInHole = false;
		agent.agentHitboxScript.dontHitItems = true;
		agent.burnt = false;
		agent.ghost = true;
		gc.deadAgentList.Remove(agent);
		// Effects are removed before Ghost is added, so Ghost is the only entry left.
		RemoveAllStatusEffects(false);
		AddStatusEffect("Ghost", false);
		agent.objectSprite.agentColorDirty = true;
		agent.health = 0f;
		agent.agentHitboxScript.ExitWater(false);
		agent.objectSprite.SetRenderer("Off");
		if (agent.lightReal != null)
		{
			agent.lightReal.tr.localPosition = new Vector3(0f, 0f, 1f);
			agent.lightReal.gameObject.SetActive(true);
		}
		agent.go.layer = 17;
		agent.agentItemColliderTr.gameObject.SetActive(false);
		agent.GetComponent<Rigidbody2D>().isKinematic = false;
		agent.EnableColliderIfPossible();
		agent.EnableHitboxes(true);
		if (!gc.consoleVersion)
		{
			agent.EnableMouseboxes(true);
		}
		agent.disappeared = false;
		agent.agentSpriteTransform.gameObject.SetActive(true);
		agent.agentHitboxScript.shadowGO.SetActive(true);
		if ((gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode) && agent.isPlayer > 0 && agent.playerIdentifier != null)
		{
			agent.playerIdentifier.gameObject.SetActive(true);
		}
		agent.agentHitboxScript.UpdateAnim();
		agent.inventory.equippedWeapon = agent.inventory.fist;
		if (!gc.agentFixedUpdateList.Contains(agent))
		{
			gc.agentFixedUpdateList.Add(agent);
		}
		if (!noEffects)
		{
			gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position, 0f);
			gc.audioHandler.Play(agent, "Spawn");
		}
		if (agent.isPlayer > 0 && agent.localPlayer)
		{
			agent.interactionHelper.gameObject.SetActive(true);
			agent.healthBar.StartChange();
		}
		agent.objectMult.RespawnAsGhost();
	}

	/// <summary>
	/// Reverses the ghost state and sets health to myHealth; the caller picks the amount.
	/// </summary>
	public void ReturnFromGhost(int myHealth)
	{
		agent.bulletsCanPass = false;
		agent.meleeCanPass = false;
		agent.ghost = false;
		RemoveStatusEffect("Ghost", false);
		agent.objectSprite.agentColorDirty = true;
		gc.audioHandler.Play(agent, "AgentRevive");
		agent.objectSprite.SetRenderer("Off");
		agent.go.layer = 20;
		agent.agentItemColliderTr.gameObject.SetActive(true);
		agent.agentHitboxScript.dontHitItems = false;
		agent.health = (float)myHealth;
		if (gc.serverPlayer && agent.hasDangerMajorMinor)
		{
			gc.spawnerMain.SpawnDanger(agent, "MajorMinor", "Huge");
		}
		if (agent.isPlayer > 0 && agent.localPlayer)
		{
			agent.healthBar.StartChange();
		}
		agent.objectMult.ReturnFromGhost(myHealth);
	}

	/// <summary>
	/// After 2 seconds the continue screen opens if another player is alive; otherwise the death
	/// notice plays.
	/// </summary>
	public IEnumerator WaitForArcadeContinue()
	{
		yield return new WaitForSeconds(2f);
		bool otherPlayerAlive = false;
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			Agent playerAgent = gc.playerAgentList[i];
			if (playerAgent != agent && !playerAgent.dead && !playerAgent.ghost)
			{
				otherPlayerAlive = true;
			}
		}
		if (otherPlayerAlive)
		{
			agent.mainGUI.arcadeGUI.GetComponent<ArcadeGUI>().OpenContinue();
		}
		else
		{
			StartCoroutine(gc.mainGUI.questNotification.Dead());
		}
	}

	/// <summary>
	/// Waits 2 seconds plus any pause, then resurrects only if the agent is still dead, still
	/// flagged and its body is intact.
	/// </summary>
	public IEnumerator ResurrectSequence()
	{
		zombieResurrecting = agent.zombified;
		yield return new WaitForSeconds(2f);
		while (Time.timeScale == 0f)
		{
			yield return null;
		}
		if (agent.dead && agent.resurrect && !agent.disappeared && !agent.FellInHole() && !agent.gibbed)
		{
			gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position, 0f);
			Resurrect(false);
		}
		zombieResurrecting = false;
	}

	/// <summary>
	/// Does nothing for living agents or after the level ends. A normal revival consumes one
	/// Resurrection, or failing that one ExtraLife, and restores full health; a knockout revival
	/// consumes nothing.
	/// </summary>
	public void Resurrect(bool fromKnockout)
	{
		if (!agent.dead || agent.finishedLevel)
		{
			return;
		}
		bool wasKnockedOut = agent.KnockedOut();
		agent.diedOnClient = false;
		agent.dead = false;
		agent.bodyVanished = false;
		agent.resurrect = false;
		agent.gibbed = false;
		agent.knockedOutTime = 0f;
		agent.deadTime = 0f;
		agent.gun.enabled = true;
		agent.melee.enabled = true;
		agent.bulletsCanPass = false;
		agent.meleeCanPass = false;
		gc.deadAgentList.Remove(agent);
		if (!gc.agentFixedUpdateList.Contains(agent))
		{
			gc.agentFixedUpdateList.Add(agent);
		}
		if (!fromKnockout && !wasKnockedOut)
		{
			if (hasStatusEffect("Resurrection"))
			{
				RemoveStatusEffect("Resurrection", false);
			}
			else if (hasStatusEffect("ExtraLife"))
			{
				RemoveStatusEffect("ExtraLife", false);
			}
		}
		if (wasKnockedOut || fromKnockout)
		{
			// Knockout revivals get a quarter of max health, truncated, at least 1: healthMax 50
			// gives 12, healthMax 3 gives 1.
			agent.health = Mathf.Max(1f, (float)(int)(agent.healthMax / 4f));
		}
		else
		{
			agent.health = agent.healthMax;
		}
		if (agent.FellInHole())
		{
			agent.SetOverHole(false);
			agent.fellInHole = false;
			agent.agentHitboxScript.PlayWholeBodyAnim("Dead");
			agent.wholeBody.transform.Find("WholeBodyContainer").transform.localScale = Vector3.one;
		}
		// Revived non-zombie NPCs start with reset relationships.
		if (agent.isPlayer == 0 && !agent.zombified)
		{
			agent.relationships.ResetAllRelationships();
		}
		if (agent.zombified)
		{
			gc.audioHandler.Play(agent, "AgentReviveZombie");
			// Custom characters already marked Zombify keep their name.
			if (agent.agentName != "Custom" || !hasTrait("Zombify"))
			{
				agent.agentRealName = gc.nameDB.GetName("Zombie", "Agent");
			}
			AddTrait("Zombify");
			AddTrait("FleshFeast");
			if (!gc.challenges.Contains("ZombiesWelcome"))
			{
				AddTrait("EveryoneHatesZombie");
			}
			AddTrait("DontHitOwnKind");
			AddTrait("ZombieArmy");
			AddTrait("CantSpeakEnglish");
			AddTrait("CantUseGuns");
			AddTrait("ResistBulletsTrait");
			agent.modMeleeSkill = 0;
			agent.modGunSkill = 0;
			agent.modToughness = 3;
			agent.modVigilant = 0;
			agent.cantChallengeToFight = true;
			if (agent.isPlayer == 0)
			{
				agent.relationships.SetAllRel("Hostile");
			}
		}
		else
		{
			gc.audioHandler.Play(agent, "AgentRevive");
		}
		agent.objectSprite.agentColorDirty = true;
		agent.objectSprite.SetRenderer("Off");
		agent.pathfindingAI.DoMustChangeDirection();
		gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
		if (agent.lightReal != null)
		{
			agent.lightReal.tr.localPosition = new Vector3(0f, 0f, 1f);
		}
		if (gc.serverPlayer && agent.hasDangerMajorMinor)
		{
			gc.spawnerMain.SpawnDanger(agent, "MajorMinor", "Huge");
		}
		agent.EnableColliderIfPossible();
		agent.EnableHitboxes(true);
		agent.agentItemColliderTr.gameObject.SetActive(true);
		agent.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;
		if (!gc.consoleVersion)
		{
			agent.EnableMouseboxes(true);
		}
		agent.disappeared = false;
		agent.agentSpriteTransform.gameObject.SetActive(true);
		agent.agentHitboxScript.shadowGO.SetActive(true);
		agent.agentHitboxScript.wholeBodyMode = 0;
		agent.agentHitboxScript.SetWBSprites();
		agent.SetJustHitByAgent(gc.dummyAgent);
		agent.knockedOut = false;
		agent.knockedOutLocal = false;
		agent.sleepKnockedOut = false;
		gc.tileInfo.DirtyWalls();
		if (agent.isPlayer > 0)
		{
			if (agent.localPlayer)
			{
				agent.interactionHelper.gameObject.SetActive(true);
				agent.healthBar.StartChange();
			}
		}
		else
		{
			agent.SetBrainActive(true);
			if (agent.agentHealthBar != null)
			{
				agent.agentHealthBar.ChangeHealth();
			}
		}
		agent.objectMult.Resurrect();
	}

	public void Disappear()
	{
		Disappear(false, false);
	}

	public void Disappear(bool noDead)
	{
		Disappear(noDead, false);
	}

	/// <summary>
	/// Hides the body and turns off hitboxes, light and identifier. noDead leaves the dead flag and
	/// dead list alone, and warZoneSpecial keeps the state indicator.
	/// </summary>
	public void Disappear(bool noDead, bool warZoneSpecial)
	{
		if (!noDead)
		{
			agent.dead = true;
			if (!gc.deadAgentList.Contains(agent))
			{
				gc.deadAgentList.Add(agent);
			}
		}
		agent.disappeared = true;
		agent.bodyVanished = true;
		agent.bulletsCanPass = true;
		agent.meleeCanPass = true;
		agent.agentSpriteTransform.gameObject.SetActive(false);
		agent.agentHitboxScript.shadowGO.SetActive(false);
		agent.EnableHitboxes(false);
		if (!gc.consoleVersion)
		{
			agent.EnableMouseboxes(false);
		}
		agent.agentItemColliderTr.gameObject.SetActive(false);
		if (agent.lightReal != null)
		{
			agent.lightReal.gameObject.SetActive(false);
		}
		if (agent.playerIdentifier != null)
		{
			agent.playerIdentifier.gameObject.SetActive(false);
		}
		if (agent.stateIndicator != null && !warZoneSpecial)
		{
			agent.stateIndicator.StateIndicatorDisappear();
		}
		// Only the local player's agent keeps its circle collider.
		if (agent.isPlayer == 0 || !agent.localPlayer)
		{
			agent.GetComponent<CircleCollider2D>().enabled = false;
		}
		ExitBox(false);
		agent.SetInvisible(false);
	}

	/// <summary>
	/// Waits for loading, then hides again an agent that still arrives dead and vanished.
	/// </summary>
	public IEnumerator DisappearOnClient()
	{
		while (!gc.loadComplete)
		{
			yield return null;
		}
		if (agent.disappeared && agent.dead)
		{
			Disappear();
		}
	}

	/// <summary>
	/// Undoes Disappear and takes the agent off the dead list; ghosts stay passable to bullets and
	/// melee and get no item collider.
	/// </summary>
	public void Reappear()
	{
		agent.dead = false;
		gc.deadAgentList.Remove(agent);
		agent.disappeared = false;
		agent.bodyVanished = false;
		agent.bulletsCanPass = agent.ghost;
		agent.meleeCanPass = agent.ghost;
		agent.agentSpriteTransform.gameObject.SetActive(true);
		if (!agent.underWater)
		{
			agent.agentHitboxScript.shadowGO.SetActive(true);
		}
		agent.EnableColliderIfPossible();
		agent.EnableHitboxes(true);
		if (!gc.consoleVersion)
		{
			agent.EnableMouseboxes(true);
		}
		if (!agent.ghost)
		{
			agent.agentItemColliderTr.gameObject.SetActive(true);
		}
		if (agent.lightReal != null)
		{
			agent.lightReal.gameObject.SetActive(true);
		}
		if ((gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode) && agent.isPlayer > 0 && agent.playerIdentifier != null)
		{
			agent.playerIdentifier.gameObject.SetActive(true);
		}
		agent.objectSprite.agentColorDirty = true;
		agent.agentHitboxScript.MustRefresh();
	}

	/// <summary>
	/// Living, visible agents vanish with a spawn effect and a stopped brain, and the disappearance
	/// is synced.
	/// </summary>
	public void Vanish()
	{
		if (agent.dead || agent.disappeared)
		{
			return;
		}
		gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position, 0f);
		gc.audioHandler.Play(agent, "Spawn");
		agent.SetBrainActive(false);
		Disappear();
		agent.objectMult.Disappear();
	}

	public void StopInteractionsDead()
	{
		if (agent.interactingAgent != null)
		{
			agent.StopInteraction();
		}
		if (agent.isPlayer > 0 && agent.localPlayer)
		{
			agent.worldSpaceGUI.HideObjectButtons();
			agent.mainGUI.invInterface.PutDraggedItemBack();
		}
	}

	/// <summary>
	/// True only when an ability is equipped with that exact name.
	/// </summary>
	public bool hasSpecialAbility(string abilityName)
	{
		InvItem specialAbility = agent.inventory.equippedSpecialAbility;
		if (specialAbility != null)
		{
			return specialAbility.invItemName == abilityName;
		}
		return false;
	}

	/// <summary>
	/// The new item starts with its initial count and replaces any equipped ability.
	/// </summary>
	public void GiveSpecialAbility(string abilityName)
	{
		if (abilityName == null || abilityName == string.Empty)
		{
			return;
		}
		InvItem specialAbility = new InvItem();
		specialAbility.invItemName = abilityName;
		specialAbility.agent = agent;
		specialAbility.ItemSetup(false);
		specialAbility.invItemCount = specialAbility.initCount;
		agent.inventory.equippedSpecialAbility = specialAbility;
		agent.specialAbility = abilityName;
		if (agent.isPlayer > 0 && agent.localPlayer && agent.inventory.buffDisplay != null)
		{
			agent.inventory.buffDisplay.AddSpecialAbility();
		}
	}

	/// <summary>
	/// Refills a spent or recharging ability and cancels limited camouflage.
	/// </summary>
	public void RechargeSpecialAbilityImmediate()
	{
		InvItem specialAbility = agent.inventory.equippedSpecialAbility;
		if (specialAbility == null)
		{
			return;
		}
		if (specialAbility.rechargingItem || specialAbility.invItemCount != specialAbility.initCount)
		{
			specialAbility.invItemCount = specialAbility.initCount;
			specialAbility.rechargingItem = false;
		}
		if (hasStatusEffect("InvisibleLimited"))
		{
			RemoveInvisibleLimited();
		}
	}

	/// <summary>
	/// Only melee-weapon abilities of living, non-ghost agents qualify; the target defaults to the
	/// agent itself, and a local player's aim target replaces it when found.
	/// </summary>
	public PlayfieldObject CanSpecialAttack(bool checkAim)
	{
		InvItem specialAbility = agent.inventory.equippedSpecialAbility;
		if (specialAbility == null || !specialAbility.isWeapon || specialAbility.itemType != "WeaponMelee" || agent.dead || agent.ghost)
		{
			return null;
		}
		specialAttackAimObject = agent;
		if (checkAim && agent.isPlayer > 0 && agent.localPlayer)
		{
			PlayfieldObject aimTarget = agent.movement.FindAimTarget();
			if (aimTarget != null)
			{
				specialAttackAimObject = aimTarget;
			}
		}
		return specialAttackAimObject;
	}

	/// <summary>
	/// Handles press of a non-weapon ability; while recharging, players hear the refusal sound
	/// instead.
	/// </summary>
	public void PressedSpecialAbility()
	{
		InvItem specialAbility = agent.inventory.equippedSpecialAbility;
		if (specialAbility == null || agent.dead || agent.ghost || specialAbility.isWeapon)
		{
			return;
		}
		if (specialAbility.rechargingItem)
		{
			if (agent.isPlayer > 0 && agent.localPlayer)
			{
				gc.audioHandler.Play(agent, "CantDo");
			}
			return;
		}
		switch (specialAbility.invItemName)
		{
		case "InvisibleLimitedItem":
			// Pressing again cancels camouflage early; the recharge starts only when it is
			// switched on.
			if (hasStatusEffect("InvisibleLimited"))
			{
				RemoveInvisibleLimited();
			}
			else
			{
				AddStatusEffect("InvisibleLimited");
				StartSpecialAbilityRecharge(specialAbility);
			}
			break;
		case "Charge":
			if (!agent.chargingForward)
			{
				agent.movement.StartChargingForward();
				StartSpecialAbilityRecharge(specialAbility);
			}
			break;
		case "WerewolfTransform":
			WerewolfTransformStart();
			break;
		case "TutorialAbility":
			gc.tutorial.UsedSpecialAbility();
			break;
		case "Laptop":
			specialAbility.invInterface = agent.mainGUI.invInterface;
			specialAbility.invInterface.ShowOrHideTarget(specialAbility);
			break;
		case "Lunge":
		case "WerewolfLunge":
			agent.melee.specialLunge = true;
			agent.melee.CheckAttack(false);
			break;
		// Picks the nearest pick-uppable, intact object within 1.28 units, parks it at (-10, -10)
		// while carried and equips a TossItem showing its sprite.
		case "Toss":
		{
			ObjectReal tossObject = null;
			float closestDist = 1.28f;
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				ObjectReal objectReal = gc.objectRealList[i];
				float dist = Vector2.Distance(agent.curPosition, objectReal.curPosition);
				if (objectReal.pickUppable && !objectReal.destroyed && dist < closestDist)
				{
					tossObject = objectReal;
					closestDist = dist;
				}
			}
			if (tossObject == null || agent.isHoisting)
			{
				if (agent.isPlayer > 0 && agent.localPlayer)
				{
					gc.audioHandler.Play(agent, "CantDo");
				}
				break;
			}
			tossObject.TossObjectPickUp();
			tossObject.tossedBy = agent;
			tossObject.tr.position = new Vector3(-10f, -10f, tossObject.tr.position.z);
			agent.hoistingObject = tossObject;
			agent.isHoisting = true;
			InvItem tossItem = agent.inventory.AddItem("TossItem", 1);
			tossItem.spriteName = tossObject.objectName;
			agent.inventory.EquipWeapon(tossItem, false);
			break;
		}
		case "ZombieSpit":
			agent.gun.spawnBullet(bulletStatus.ZombieSpit, null, -1, true);
			gc.audioHandler.Play(agent, "ZombieSpitFire");
			break;
		case "Joke":
			gc.audioHandler.Play(agent, "AgentJoke");
			agent.SayDialogue(true, "Joke_" + gc.Choose(1, 2, 3, 4, 5));
			StartCoroutine(Joke(gc.spawnerMain.SpawnNoise(agent.tr.position, 1f, agent, "Joke", agent)));
			break;
		case "Possess":
			// Pressing while possessing ends it; otherwise Possess shares the target search below.
			if (agent.possessing)
			{
				DepossessStart(null, false);
				break;
			}
			goto case "Bite";
		case "Enslave":
		case "Handcuffs":
		case "Bite":
		case "Cannibalize":
		{
			Agent target = null;
			float closestDist = 0.8f;
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent otherAgent = gc.agentList[i];
				float dist = Vector2.Distance(agent.curPosition, otherAgent.curPosition);
				// Nearest agent within 0.8 units; Cannibalize wants a dead body, the others a
				// living target, and targets already being bitten are skipped.
				if (otherAgent != agent && dist < closestDist && !otherAgent.objectAgent && !otherAgent.ghost && !otherAgent.hasGettingBitByAgent && otherAgent.dead == (specialAbility.invItemName == "Cannibalize") && !otherAgent.disappeared)
				{
					target = otherAgent;
					closestDist = dist;
				}
			}
			if (target == null)
			{
				if (agent.isPlayer > 0 && agent.localPlayer)
				{
					gc.audioHandler.Play(agent, "CantDo");
				}
			}
			else if (specialAbility.invItemName == "Bite")
			{
				StartBiting(target);
				StartCoroutine(Bite(target));
			}
			else if (specialAbility.invItemName == "Possess")
			{
				Possess(target);
			}
			else if (specialAbility.invItemName == "Enslave" || specialAbility.invItemName == "Handcuffs")
			{
				target.interactingAgent = agent;
				if (specialAbility.invItemName == "Enslave")
				{
					target.agentInteractions.EnslaveAgent(target);
				}
				else
				{
					target.agentInteractions.ArrestAgent(target);
				}
				// The arrest or enslavement finishes through the target's two-second Operating
				// coroutine.
				target.StartCoroutine(target.Operating(agent, specialAbility, 2f, false, specialAbility.invItemName == "Enslave" ? "Enslaving" : "Arresting"));
			}
			else
			{
				StartCannibalizing(target);
				StartCoroutine(Cannibalize(target));
			}
			break;
		}
		default:
			if (agent.isPlayer > 0 && agent.localPlayer)
			{
				gc.audioHandler.Play(agent, "CantDo");
			}
			break;
		}
	}

	/// <summary>
	/// Abilities with no recharge amount never start recharging.
	/// </summary>
	private void StartSpecialAbilityRecharge(InvItem specialAbility)
	{
		if (specialAbility.rechargeAmount > 0)
		{
			agent.inventory.RechargeItem(specialAbility, true);
		}
	}

	/// <summary>
	/// Holding the button keeps an active charge going.
	/// </summary>
	public void HeldSpecialAbility()
	{
		InvItem specialAbility = agent.inventory.equippedSpecialAbility;
		if (specialAbility == null || agent.dead || agent.ghost || specialAbility.isWeapon)
		{
			return;
		}
		if (specialAbility.invItemName == "Charge" && agent.chargingForward)
		{
			agent.movement.StartChargingForward();
		}
	}

	/// <summary>
	/// Releasing stops a charge and always clears the aim object.
	/// </summary>
	public void ReleasedSpecialAbility()
	{
		InvItem specialAbility = agent.inventory.equippedSpecialAbility;
		if (specialAbility == null)
		{
			return;
		}
		if (specialAbility.invItemName == "Charge" && agent.chargingForward)
		{
			agent.movement.StopChargingForward();
		}
		specialAttackAimObject = null;
	}

	/// <summary>
	/// Transforms once per living agent; the size and resistance effects last a fixed 20 seconds
	/// and bypass prevention.
	/// </summary>
	public void WerewolfTransformStart()
	{
		if (agent.dead || agent.transforming)
		{
			return;
		}
		gc.audioHandler.Play(agent, "WerewolfSlash");
		gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position, 0f);
		AddStatusEffect("WerewolfEffect", false);
		AddStatusEffect("Giant", false, null, NetworkInstanceId.Invalid, true, 20);
		AddStatusEffect("ResistDamageLarge", false, null, NetworkInstanceId.Invalid, true, 20);
		agent.objectMult.SpecialAbility("WerewolfTransform");
	}

	// The joke: the NPCs in earshot come and listen, then laugh, and those it goes down well with become friendly.
	private IEnumerator Joke(Noise noise)
	{
		List<Agent> listeners = new List<Agent>();
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent listener = gc.agentList[i];
			// Listeners are living, awake NPCs that can hear, are not hostile to the joker and are
			// inside the noise radius.
			if (listener.isPlayer == 0 && !listener.dead && !listener.ghost && !listener.objectAgent && listener.brain.active && !listener.statusEffects.hasStatusEffect("HearingBlocked") && listener.relationships.GetRelCode(agent) != relStatus.Hostile && Vector2.Distance(listener.curPosition, agent.curPosition) < noise.noiseDistance)
			{
				listener.listeningToAgentsJoke = agent;
				listeners.Add(listener);
			}
		}
		yield return new WaitForSeconds(2.5f);
		for (int i = 0; i < listeners.Count; i++)
		{
			Agent listener = listeners[i];
			listener.listeningToAgentsJoke = null;
			if (listener.dead)
			{
				continue;
			}
			listener.SayDialogue("Laugh_" + gc.Choose(1, 2, 3, 4));
			gc.audioHandler.Play(listener, "AgentLaugh");
			// Each listener rolls a luck-adjusted 20 percent chance, and only Neutral or Annoyed
			// listeners can become Friendly.
			if (gc.percentChance(agent.DetermineLuck(20, "Joke")) && (listener.relationships.GetRelCode(agent) == relStatus.Neutral || listener.relationships.GetRelCode(agent) == relStatus.Annoyed))
			{
				listener.relationships.SetRel(agent, "Friendly");
			}
		}
	}

	// Possession: the player takes the NPC's place and body, which leaves the floor until the player depossesses.
	public void Possess(Agent otherAgent)
	{
		gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position, 0f);
		gc.audioHandler.Play(agent, "Possess");
		// Only x and y are copied so the agent keeps its own depth.
		agent.tr.position = new Vector3(otherAgent.tr.position.x, otherAgent.tr.position.y, agent.tr.position.z);
		agent.possessing = true;
		otherAgent.statusEffects.Disappear();
		gc.spawnerMain.TransformAgent(agent, otherAgent.agentName, "Possessing");
	}

	/// <summary>
	/// Ends possession: a copy of the possessed body is spawned dizzy, the player turns back into
	/// its chosen character (index isPlayer - 1), and one charge of the item is used unless forced.
	/// </summary>
	public void DepossessStart(InvItem item, bool forced)
	{
		if (!agent.possessing)
		{
			return;
		}
		recentlyPossessed = true;
		StartCoroutine(EndRecentlyPossessed());
		agent.possessing = false;
		agent.wasPossessing = true;
		if (item != null && !forced && item.invItemCount > 0)
		{
			agent.inventory.SubtractFromItemCount(item, 1);
		}
		gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position, 0f);
		gc.audioHandler.Play(agent, "Spawn");
		gc.spawnerMain.SpawnAgent(agent.tr.position, agent, agent.agentName, "DepossessedAgent", agent).statusEffects.AddStatusEffect("Dizzy");
		gc.spawnerMain.TransformAgent(agent, new string[] { gc.sessionDataBig.newCharacter, gc.sessionDataBig.newCharacter2, gc.sessionDataBig.newCharacter3, gc.sessionDataBig.newCharacter4 }[agent.isPlayer - 1], "Possessing");
	}

	private IEnumerator EndRecentlyPossessed()
	{
		yield return new WaitForSeconds(1f);
		recentlyPossessed = false;
	}

	public void StartBiting(Agent otherAgent)
	{
		agent.bitingTarget = otherAgent;
		agent.SetBitingAgent(otherAgent);
		otherAgent.SetGettingBitByAgent(agent);
		agent.movement.PathStop();
		gc.audioHandler.Play(agent, "AgentAttack");
	}

	/// <summary>
	/// Up to 5 bites 0.4 seconds apart, each 5 damage, so at most 25; it stops early if the link
	/// breaks, either side dies, or they move more than 0.8 units apart.
	/// </summary>
	public IEnumerator Bite(Agent otherAgent)
	{
		int bites = 0;
		while (bites < 5 && agent.hasBitingAgent && !agent.dead && !otherAgent.dead && Vector2.Distance(agent.tr.position, otherAgent.tr.position) <= 0.8f)
		{
			yield return new WaitForSeconds(0.4f);
			if (!agent.hasBitingAgent || agent.dead || otherAgent.dead)
			{
				break;
			}
			otherAgent.deathMethod = "Bite";
			otherAgent.deathKiller = agent.agentName;
			otherAgent.justHitByAgent2 = agent;
			otherAgent.statusEffects.ChangeHealth(-5f, agent);
			// With BloodRestoresHealth each bite heals 3 while below max.
			if (agent.statusEffects.hasTrait("BloodRestoresHealth") && agent.health < agent.healthMax)
			{
				ChangeHealth(3f);
			}
			bites++;
		}
		agent.SetBitingAgent(null);
		otherAgent.SetGettingBitByAgent(null);
	}

	public void StartCannibalizing(Agent otherAgent)
	{
		agent.cannibalizingTarget = otherAgent;
		agent.hasCannibalizingTarget = true;
		agent.SetBitingAgent(otherAgent);
		otherAgent.SetGettingBitByAgent(agent);
		agent.movement.PathStop();
	}

	/// <summary>
	/// After 2 seconds the dead body in reach is consumed; eligible eaters heal the gap to max
	/// capped at 20: at 90 of 100 they gain 10.
	/// </summary>
	public IEnumerator Cannibalize(Agent otherAgent)
	{
		yield return new WaitForSeconds(2f);
		if (agent.hasBitingAgent && !agent.dead && otherAgent.dead && !otherAgent.disappeared && Vector2.Distance(agent.tr.position, otherAgent.tr.position) <= 0.8f)
		{
			gc.spawnerMain.SpawnParticleEffect("BloodExplosion", otherAgent.tr.position, 0f);
			otherAgent.statusEffects.Disappear();
			agent.cannibalizedAmount++;
			if (agent.health < agent.healthMax && (agent.agentName == "Cannibal" || hasTrait("CannibalizeRestoresHealth") || hasTrait("FleshFeast") || hasTrait("FleshFeast2")))
			{
				ChangeHealth(Mathf.Min(agent.healthMax - agent.health, 20f));
			}
			if (agent.isPlayer > 0)
			{
				agent.skillPoints.AddPoints("CannibalizePoints");
			}
		}
		agent.SetBitingAgent(null);
		agent.cannibalizingTarget = null;
		agent.hasCannibalizingTarget = false;
		otherAgent.SetGettingBitByAgent(null);
	}

	/// <summary>
	/// Hiding under a box makes the agent invisible until ExitBox.
	/// </summary>
	public void EnterBox()
	{
		agent.underBox = true;
		agent.SetInvisible(true);
		agent.objectSprite.agentColorDirty = true;
		agent.agentHitboxScript.MustRefresh();
		agent.objectMult.EnterBox();
	}

	/// <summary>
	/// Leaving the box keeps invisibility while any invisibility effect remains; dontSend skips the
	/// sync.
	/// </summary>
	public void ExitBox(bool dontSend)
	{
		if (!agent.underBox)
		{
			return;
		}
		agent.underBox = false;
		if (!hasStatusEffect("Invisible") && !hasStatusEffect("InvisibleLimited") && !hasStatusEffect("InvisiblePermanent"))
		{
			agent.SetInvisible(false);
		}
		agent.objectSprite.agentColorDirty = true;
		agent.agentHitboxScript.MustRefresh();
		if (!dontSend)
		{
			agent.objectMult.ExitBox();
		}
	}

	/// <summary>
	/// Leaves the box for half a second and re-enters if still alive and carrying a CardboardBox.
	/// </summary>
	public void TempExitBox()
	{
		if (agent.underBox)
		{
			ExitBox(false);
			StartCoroutine(ReenterBox());
		}
	}

	private IEnumerator ReenterBox()
	{
		yield return new WaitForSeconds(0.5f);
		if (!agent.underBox && !agent.dead && agent.inventory.HasItem("CardboardBox"))
		{
			EnterBox();
		}
	}

	/// <summary>
	/// Snaps the agent onto the hiding object, stops it and hides it; an NPC's light is turned off
	/// too.
	/// </summary>
	public void BecomeHidden(ObjectReal hiddenInObject)
	{
		agent.oma.hidden = true;
		agent.hiddenInObject = hiddenInObject;
		if (hiddenInObject.objectName == "Bush")
		{
			agent.hiddenInBush = hiddenInObject;
		}
		agent.tr.position = new Vector3(hiddenInObject.tr.position.x, hiddenInObject.tr.position.y, agent.tr.position.z);
		agent.rb.velocity = Vector2.zero;
		agent.SetInvisible(true);
		if (agent.lightReal != null && agent.isPlayer == 0)
		{
			agent.lightReal.gameObject.SetActive(false);
		}
		gc.audioHandler.Play(agent, "Hide");
		if (gc.multiplayerMode && !gc.serverPlayer)
		{
			agent.objectMult.CmdBecomeHidden();
		}
	}

	/// <summary>
	/// Does nothing unless hidden; stays invisible when another invisibility source or a box
	/// remains.
	/// </summary>
	public void BecomeNotHidden()
	{
		if (!agent.oma.hidden && agent.hiddenInObject == null)
		{
			return;
		}
		agent.oma.hidden = false;
		agent.hiddenInObject = null;
		agent.hiddenInBush = null;
		if (!hasStatusEffect("Invisible") && !hasStatusEffect("InvisibleLimited") && !hasStatusEffect("InvisiblePermanent") && !agent.underBox)
		{
			agent.SetInvisible(false);
		}
		if (agent.lightReal != null)
		{
			agent.lightReal.gameObject.SetActive(true);
		}
		if (gc.multiplayerMode && !gc.serverPlayer && agent.localPlayer)
		{
			agent.objectMult.CmdBecomeNotHidden();
		}
	}

	public void RemoveInvisibleLimited()
	{
		if (hasStatusEffect("InvisibleLimited"))
		{
			RemoveStatusEffect("InvisibleLimited");
		}
	}

	/// <summary>
	/// Enables wall destruction and widens the light to 1.5 scale.
	/// </summary>
	public void BecomeGiantLight()
	{
		agent.wallDestroyDetectorCollider.enabled = true;
		if (agent.lightReal != null)
		{
			agent.lightReal.tr.localScale = new Vector3(1.5f, 1.5f, 1f);
		}
	}

	/// <summary>
	/// Only players identify syringes, and each name is stored once.
	/// </summary>
	public void IdentifySyringe(string statusEffectName)
	{
		if (agent.isPlayer == 0 || statusEffectName == null || statusEffectName == string.Empty)
		{
			return;
		}
		if (!gc.syringesIdentified.Contains(statusEffectName))
		{
			gc.syringesIdentified.Add(statusEffectName);
		}
	}

	public void CreateBuffText(string buffText)
	{
		CreateBuffText(buffText, NetworkInstanceId.Invalid);
	}

	public void CreateBuffText(string buffText, NetworkInstanceId cameFromClient)
	{
		gc.spawnerMain.SpawnStatusText(agent, "Buff", buffText, "Interface", cameFromClient);
	}

	/// <summary>
	/// Two-phase use: a hit only sets a flag when health is above 0 and at most a quarter of max
	/// (at most 10 of 40), and a later call with atEndOfFrame uses the item.
	/// </summary>
	public void UseQuickEscapeTeleporter(bool atEndOfFrame)
	{
		if (agent.dead || agent.ghost || agent.isPlayer == 0 || agent.teleporting)
		{
			return;
		}
		InvItem teleporter = agent.inventory.FindItem("QuickEscapeTeleporter");
		if (teleporter == null)
		{
			return;
		}
		if (!atEndOfFrame)
		{
			if (agent.health > 0f && agent.health <= agent.healthMax / 4f)
			{
				agent.useQuickEscapeTeleporter = true;
			}
			return;
		}
		teleporter.itemFunctions.UseItem(teleporter, agent);
	}

	/// <summary>
	/// Picks one of six negative effects at random and applies it with default time.
	/// </summary>
	public void GiveRandomDartStatusEffect()
	{
		AddStatusEffect(gc.Choose<string>("Poisoned", "Dizzy", "Slow", "Confused", "Tranquilized", "Weak"));
	}

	public string ChooseRandomBadStatusEffect()
	{
		return gc.Choose<string>("Poisoned", "Dizzy", "Slow", "Confused", "Frozen", "Shrunk", "Weak", "Acid");
	}

	public string ChooseRandomDrugDealerStatusEffect()
	{
		return gc.Choose<string>("Fast", "Strength", "Accurate", "RegenerateHealth", "ResistDamageSmall", "Invincible");
	}
}
