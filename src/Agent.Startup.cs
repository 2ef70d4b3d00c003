/*
 * Manages an agent's life cycle: it registers the agent with the shared game controller (`gc`),
 * caches its child components, resets it for reuse, and starts it once its identity is known.
 * `Awake` runs first on a fresh instance. It assigns an id, adds the agent to the controller's
 * lists and caches component and child references. `RecycleAwake` repeats the registration for a
 * pooled instance but relies on those cached references. `RevertAllVars` returns the agent's
 * fields to defaults and cascades the reset into its components. `Start` hands off to `StartReal`,
 * which calls `StartReal3` at once or through `StartReal2` after waiting for a name.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.Networking;

public partial class Agent : PlayfieldObject
{
	/// <summary>
	/// Resets the agent for reuse in a fixed order: the base class first, then this class's fields,
	/// then the component resets, then the physics and collider state. Most fields go to false,
	/// zero, empty, null or `None`, but several have other defaults: `health` 100, `strength` and
	/// `strengthMax` 20, `critChance` 2, `modLeashes` 99, `moneyTier` 1, `distanceFromMayor` 99 and
	/// `cantShowHealthBar` 1. A few flags, such as `updateNetworkVisibilityPlayer`,
	/// `availableBackupAgent` and `isBattling`, are set back to true.
	/// </summary>
	public void RevertAllVars()
	{
		// The base reset runs first, so the `PlayfieldObject` state is already cleared before the
		// agent's own fields are written.
		base.RevertAllVars();
		this.playerUniqueID = string.Empty;
		this.playerUniqueIDLocal = string.Empty;
		this.playerUniqueNum = 0;
		this.syncAngle = 0;
		this.previousRotation = Quaternion.identity;
		this.previousWalking = false;
		this.influenceAngle = 0;
		this.previousInfluenceAngle = 0;
		this.hasSpecialInvDatabase = false;
		this.health = 100f;
		this.walking = false;
		this.multWalking = false;
		this.agentName = string.Empty;
		this.agentOriginalName = string.Empty;
		this.diedOnClient = false;
		this.dead = false;
		this.knockedOut = false;
		this.knockedOutLocal = false;
		this.sleeping = false;
		this.tripped = false;
		this.trippedLocal = false;
		this.jumped = false;
		this.slippedOnBananaPeel = false;
		this.dancing = false;
		this.arrested = false;
		this.fellInHole = false;
		this.fellInHoleLocal = false;
		this.ghost = false;
		this.frozen = false;
		this.zombified = false;
		this.disappeared = false;
		this.mostRecentGoal = string.Empty;
		this.mostRecentGoalCode = goalType.None;
		this.mostRecentGoalByte = 0;
		this.previousMostRecentGoalByte = 0;
		this.job = string.Empty;
		this.jobCode = jobType.None;
		this.prisoner = 0;
		this.dismissed = false;
		this.playerColor = 0;
		// The assigned-object network id goes back to `NetworkInstanceId.Invalid` rather than a
		// zero id, which is kept in step with `assignedObjectReal` being nulled further down.
		this.assignedObjectRealID = NetworkInstanceId.Invalid;
		this.preventsMindControl = false;
		this.preventStatusEffects = false;
		this.isOperating = false;
		this.currentHealth = 0;
		this.multExitedLevel = false;
		this.multNextCharacter = string.Empty;
		this.clientPing = 0;
		this.agentRealName = string.Empty;
		this.agentActive = false;
		this.npcFromPreviousLevel = 0;
		this.playerDir = string.Empty;
		this.previousPlayerDir = string.Empty;
		this.startingDir = string.Empty;
		this.firstName = string.Empty;
		this.lastName = string.Empty;
		this.gender = string.Empty;
		this.healthMax = 0f;
		this.enduranceStatMod = 0;
		this.speedMax = 0;
		this.speedStatMod = 0;
		this.specialWalkSpeed = 0;
		this.strength = 20;
		this.strengthMax = 20;
		this.strengthStatMod = 0;
		this.accuracyStatMod = 0;
		this.critChance = 2;
		this.specialAbility = string.Empty;
		// These three sensing values match the ones `Awake` sets, so a recycled agent sees and
		// hears as far as a fresh one: 13.44 range, a 96 degree cone and 100 hearing range.
		this.LOSRange = 13.44f;
		this.LOSCone = 96f;
		this.hearingRange = 100f;
		this.modMeleeSkill = 0;
		this.modGunSkill = 0;
		this.modLeashes = 99;
		this.modVigilant = 0;
		this.modToughness = 0;
		this.tiredness = 0;
		this.moneyTier = 1;
		this.weapon = string.Empty;
		this.weaponType = string.Empty;
		this.armor = string.Empty;
		this.finalDestX = 0;
		this.finalDestY = 0;
		this.finalDestPosition = Vector3.zero;
		this.previousFinalDestPosition = Vector3.zero;
		this.finalDestObject = null;
		this.hasFinalDestPosition = false;
		this.hasFinalDestObject = false;
		this.newTargetPosition = false;
		this.blockedByDoor = null;
		this.isBlockedByDoor = false;
		this.blockedByDoorTime = 0f;
		this.assignedPos = Vector3.zero;
		this.assignedAgent = null;
		this.assignedObject = null;
		this.interest = null;
		this.patrolPointInterest = null;
		this.chosenBed = null;
		this.chosenChair = null;
		this.chosenBarStool = null;
		// The patrol index restarts at -1 with a point count of 0. `justWarnedID`, `doingMugging`,
		// `copBotAccosting` and `opponentID` are likewise reset to -1 rather than 0.
		this.curPatrolPoint = -1;
		this.totalPatrolPoints = 0;
		this.weaponUID = 0;
		this.armorUID = 0;
		this.weaponInvSlot = 0;
		this.invisible = false;
		this.enraged = false;
		this.outOfControl = false;
		this.clientOutOfControl = false;
		this.suicided = false;
		this.justDied = false;
		this.justDied2 = false;
		this.sleepKnockedOut = false;
		this.resurrect = false;
		this.dontHate = false;
		this.haterated = false;
		this.fakeDead = false;
		this.bodyVanished = false;
		this.finishedLevel = false;
		this.finishedLevelImmediate = false;
		this.finishedLevelRealMult = false;
		this.stopTime = false;
		this.overHole = false;
		this.overWall = false;
		this.overDanger = false;
		this.shrunk = false;
		this.underBox = false;
		this.wantsToExit = false;
		this.reachedExit = false;
		this.slaveWantsToExit = false;
		this.wasInteractingFar = false;
		this.wasInteractingCounter = false;
		this.doorFollow = false;
		this.answeringDoor = false;
		this.canGoBetweenLevels = false;
		this.cinematic = false;
		this.alwaysRun = false;
		this.lowerItemChance = false;
		this.addedEndLevelTrait = false;
		this.teleporting = false;
		this.aboveTheLaw = false;
		this.upperCrusty = false;
		this.tempDontMove = false;
		this.tempDontMoveIncludingPlayer = false;
		this.tempRun = false;
		this.reversePatrol = false;
		this.confused = false;
		this.dizzy = false;
		this.electrocuted = false;
		this.shapeShifter = false;
		this.possessing = false;
		this.wasTransforming = false;
		this.transforming = false;
		this.wasPossessing = false;
		this.wasPossessed = false;
		this.wasPossessed2 = false;
		this.possessingAndDestroying = false;
		this.inhuman = false;
		this.enforcer = false;
		this.shirtless = false;
		this.pantsless = false;
		this.settingNewHealth = false;
		this.scary = false;
		this.scary2 = false;
		this.usesNewHead = false;
		this.retrievedAllData = false;
		this.finalCheckBeforSceneChangeMult = false;
		this.inactivePlayer = false;
		this.disappearedArcade = false;
		this.aboutToCombust = false;
		this.glowDirty = false;
		this.currentlySettingUpStats = false;
		this.readyForObjects = false;
		this.isHoisting = false;
		this.clientQuitting = false;
		this.clientBeingKicked = false;
		this.clientBeingBanned = false;
		this.enslavedByPlayer = false;
		this.mutinous = false;
		this.hasSecretHate = false;
		this.choseSecretHate = false;
		this.choseRandomAligned = false;
		this.cannotSecretHate = false;
		this.onIce = false;
		this.hasLight = false;
		this.checkedRogueVision = false;
		this.hasRogueVision = false;
		this.lightingTypeMedNon = false;
		this.killerRobot = false;
		this.copBot = false;
		this.butlerBot = false;
		this.hasDangerMajorMinor = false;
		this.justStartedGameClient = false;
		this.gotAdministerTreatment = false;
		this.startedLocalPlayer = false;
		this.firefighter = false;
		this.fightsFires = false;
		this.onFireServer = false;
		this.initializingForPool = false;
		this.retreatedIndoors = false;
		this.retreatedDesperate = false;
		this.retreatIndoorsCheck = false;
		this.warZoneAgent = false;
		this.warZoneHero = false;
		this.warZoneOpponent = false;
		this.dontChangeRelationships = false;
		this.bountyHunter = false;
		this.bountyHunterProjectileWeapon = false;
		this.showingCursorText = false;
		this.hasSecretKiller = false;
		this.destroySlaveHelmetNoCauser = false;
		this.spawnedAnotherButlerBot = false;
		this.setUpBigQuestDetails = false;
		this.justEndedTeleport = false;
		this.alwaysActiveWanderFar = false;
		this.noEnforcerAlert = false;
		this.canChallengeToFight = false;
		this.cantChallengeToFight = false;
		this.originalWerewolf = false;
		this.cantCannibalize = false;
		this.AICanGo = false;
		this.NPCChestIsSpecial = false;
		this.readyToEnterLevel = false;
		this.recentlyAddedStatusEffect = false;
		this.onCameraOnce = false;
		this.guardingMayor = false;
		this.angryAtMayor = false;
		this.isMayor = false;
		this.dontWalkGang = false;
		this.canHaveSuperSpecialAbility = false;
		this.losCheckAtIntervals = false;
		this.fleeDontMakeNoise = false;
		this.specialAbilityAttack = false;
		this.feelingLucky = false;
		this.feelingUnlucky = false;
		this.removedBigQuestMarkerSpecial = false;
		this.settingRelsLate = false;
		this.cantBump = false;
		this.currentlyCannibalizing = false;
		this.justHypnotized = false;
		this.toiletTeleporting = false;
		this.stoleStuff = false;
		this.verifiedAgent = false;
		this.dontRetrieveSessionData = false;
		this.arsonist = false;
		this.activeArsonist = false;
		this.didArson = false;
		this.hasSpecialAbilityArm2 = false;
		this.mustSpillMoney = false;
		this.dontPickUpWeapons = false;
		this.diminutive = false;
		this.updateNetworkVisibilityPlayer = true;
		this.noRandomPeopleAligned = false;
		this.usedAlarmButton = false;
		this.didShopDrops = false;
		this.useQuickEscapeTeleporter = false;
		this.usingAugmentationBooth = false;
		this.secretShapeShifter = false;
		this.blockWalking = false;
		this.canStealProperty = false;
		this.gibbed = false;
		this.clientSpawnedAssassins = false;
		this.clientRecentlyLandedOnLand = false;
		this.clientRecentlyLandedOnWater = false;
		this.turnOnCollisionMult2Running = false;
		this.turnOnCollisionMult2RunAgain = false;
		this.clonedAgent = false;
		this.pickpocketedTimes = 0;
		this.justPlayedJumpIntoWater = 0;
		this.stunLocked = 0;
		this.lightBrightnessTiming = 0;
		this.losCheckAtIntervalsTime = 0;
		this.researchedAmount = 0;
		this.researchedFully = false;
		this.researchedStatusEffect = false;
		this.needArsonist = 0;
		this.needArsonistTime = 0f;
		this.arsonistAppearance = 0f;
		this.availableBackupAgent = true;
		this.distanceFromMayor = 99f;
		this.clientTeamSize = 0;
		this.clientOtherTeamSize = 0;
		this.fillWaterPistolClientTime = 0f;
		this.hasLosMayor = false;
		this.fireChunkTime = 0f;
		this.setInitialCategories = false;
		this.category1 = string.Empty;
		this.category2 = string.Empty;
		this.category3 = string.Empty;
		this.gaveBlood = 0;
		this.bigQuest = string.Empty;
		this.bigQuestObjectCountTemp = 0;
		this.bigQuestObjectCountTotalTemp = 0;
		this.completingBigQuestLevel = false;
		this.failingBigQuestLevel = false;
		this.completedBigQuestLevel = false;
		this.previousStatusEffectChange = string.Empty;
		this.timeSinceCleaned = 0f;
		this.timeSinceWerewolfAlert = 0f;
		this.quitOnLevel = 0;
		this.zombieSpiritAgent = null;
		this.hasProtector = false;
		this.spawnedSupercops = 0;
		this.protectingAgent = null;
		this.zombieReaction = string.Empty;
		this.timeSinceSpawn = 0f;
		this.bloodTaken = 0;
		this.cannibalizedAmount = 0;
		this.countdownToInvisible = 0;
		this.timeSinceLastTookDrugs = 0f;
		this.challengedToFight = 0;
		this.challengedToFightAgentID = 0;
		this.challengedToFightAgent = null;
		this.hiddenInObject = null;
		this.hiddenInBush = null;
		this.interactingUsingItem = null;
		this.wantsToExitLocation = null;
		this.bitingAgent = null;
		this.hasBitingAgent = false;
		this.bitingTarget = null;
		this.hasBitingTarget = false;
		this.cannibalizingTarget = null;
		this.hasCannibalizingTarget = false;
		this.arrestingAgent = null;
		this.hasArrestingAgent = false;
		this.gettingArrestedByAgent = null;
		this.hasGettingArrestedByAgent = false;
		this.stealingFromAgent = null;
		this.hasStealingFromAgent = false;
		this.formerPossessor = null;
		this.listeningToAgentsJoke = null;
		this.listeningToAgentsJokeNPC = null;
		this.goGettingTarget = null;
		this.hasGoGettingTarget = false;
		this.hoistingObject = null;
		this.rogueVisionSeenDead = false;
		this.dontStopForDanger = false;
		this.spawnedInChunk = false;
		this.underWater = false;
		this.lastTeleportedLocation = Vector2.zero;
		this.lastTeleportedQuest = null;
		this.curTraversable = string.Empty;
		this.deadTime = 0f;
		this.knockedOutTime = 0f;
		this.healthBeforeKnockout = 0f;
		this.tranqTime = 0;
		this.tranqer = null;
		this.hologramTime = 0f;
		this.hologram = false;
		this.usingVoucher = false;
		this.pause = 0f;
		this.timeInWall = 0;
		this.stealAttempts = 0;
		this.investigation = 0;
		this.investigationTarget = null;
		this.investigateX = 0;
		this.investigateY = 0;
		this.investigatePosition = Vector3.zero;
		this.investigatingCrime = false;
		this.crimeInvestigationTime = 0f;
		this.ownerID = 0;
		this.initialOwnerID = 0;
		this.initialStartingChunk = 0;
		this.patrolNum = 0;
		this.following = null;
		this.hasFollowing = false;
		this.previousFollowing = null;
		this.employer = null;
		this.hasEmployer = false;
		this.previousEmployer = null;
		this.hasPreviousEmployer = false;
		this.formerEmployer = null;
		this.hasFormerEmployer = false;
		this.attackCooldown = 0f;
		this.weaponCooldown = 0f;
		this.jobBig = string.Empty;
		this.jobBigCode = jobType.None;
		this.jobTransitioning = false;
		this.canWarn = null;
		this.justWarnedID = -1;
		this.canWarnBestDist = 0f;
		this.curNoiseVol = 0f;
		this.windowClaim = 0;
		this.prisonEscape = 0;
		this.changeElectionPoints = 0;
		this.changeElectionPoints2 = 0;
		this.changeElectionPoints3 = 0;
		this.changeElectionPoints4 = 0;
		this.missionElectionBonus = false;
		// Collections are emptied with `Clear` rather than replaced, so every list instance
		// created with the object lives on across recycles. Other holders of a reference see the
		// same now-empty list.
		this.losCheckAtIntervalsList.Clear();
		this.slaveOwners.Clear();
		this.formerSlaveOwners.Clear();
		this.gangMembers.Clear();
		this.formerSlaveOwner = null;
		this.podiumPos = Vector3.zero;
		this.gaveFreeSlave = false;
		this.gotSlaveLegit = false;
		this.gang = 0;
		this.gangStalking = 0;
		this.gangMugging = 0;
		this.formerGang = 0;
		this.doingMugging = -1;
		this.copBotAccosting = -1;
		this.inCombat = false;
		this.inCombatRecently = false;
		this.inCombatRecentlyTime = 0f;
		this.isBattling = true;
		this.inFleeCombat = false;
		this.wontFlee = false;
		this.mustFlee = false;
		this.dontLeavePost = false;
		this.opponent = null;
		this.opponentID = -1;
		this.hasOpponent = false;
		this.previousOpponent = null;
		this.hasPreviousOpponent = false;
		this.bloodyMessed = false;
		this.wanderFarDest = Vector3.zero;
		this.critted = false;
		this.hitByRocket = Vector3.zero;
		this.setInitialJustHitByAgent = false;
		// `justHitByAgent` is set to the controller's dummy agent rather than null, so this reset
		// depends on some agent named `DummyAgent` having already run `Awake` and filled
		// `gc.dummyAgent`. The second slot is set to null and the third to false.
		this.justHitByAgent = this.gc.dummyAgent;
		this.justHitByAgent2 = null;
		this.justHitByAgent3 = false;
		this.hasJustHitByAgent = false;
		this.lastHitByAgent = null;
		this.killedByAgent = null;
		this.killedByAgentIndirect = null;
		this.zombifiedByAgent = null;
		this.myBackupAgent = null;
		this.killedOnClient = false;
		this.killsForEmployer = 0;
		this.cantSleep = false;
		this.battlingBeforeTrip = false;
		this.justGotUp = false;
		this.hasWindow = false;
		this.runBackToPosition = false;
		this.goBackToPosition = false;
		this.hasFled = false;
		this.normalEndurance = false;
		this.halfEndurance = false;
		this.halfEndurancePlus = false;
		this.halfEndurancePlus2 = false;
		this.chargingForward = false;
		this.bouncy = false;
		this.setupStats = false;
		this.justSpawned = false;
		this.justSpawnedFourPlayer = false;
		this.justSpawnedMult = false;
		this.myAIOffsetGroup = 0;
		this.justKnocked = 0f;
		this.mostRecentLandPos = Vector3.zero;
		this.mostRecentLandPos2 = Vector3.zero;
		this.mostRecentLandPosLight = Vector3.zero;
		this.mostRecentLandPosLight2 = Vector3.zero;
		this.previousPosTileDataCheck = Vector3.zero;
		this.curWallDestroyVelocity = Vector2.zero;
		this.isDummy = false;
		this.previousActiveState = false;
		this.curRightAngle = Vector2.zero;
		this.curPosLateUpdate = Vector2.zero;
		this.zombieWhenDead = false;
		this.nearWater = false;
		this.agentHealthBarIsActive = false;
		this.notMovedSinceLastAIUpdate = false;
		this.deadFiveSeconds = false;
		this.loud = false;
		this.needsCurAngle = false;
		this.gangLeader = false;
		this.hasMugged = false;
		this.arenaBattler = false;
		this.arenaBattleStarted = false;
		this.arenaFighting = false;
		this.sitAndListenToJoke = false;
		this.guardingSomething = false;
		this.didStartReal = false;
		this.wanderRepath = false;
		this.curPosition = Vector2.zero;
		this.curPosX = 0f;
		this.curPosY = 0f;
		this.previousPosition = Vector2.zero;
		this.previousPositionTick = Vector3.zero;
		this.chargeDirection = Vector2.zero;
		this.jumpDirection = Vector2.zero;
		this.jumpEuler = Vector3.zero;
		this.jumpSpeed = 0f;
		this.justLanded = false;
		this.justLandedFrame = false;
		this.curAngle = 0f;
		this.previousAngle = 0f;
		this.previousPreviousAngle = 0f;
		this.deathMethod = string.Empty;
		this.deathMethodItem = string.Empty;
		this.deathMethodObject = string.Empty;
		this.deathKiller = string.Empty;
		this.assignedEventTrigger = null;
		this.assignedEventTrigger2 = null;
		this.assignedObjectReal = null;
		this.knockBackFrom = Vector3.zero;
		this.freedAgents.Clear();
		this.tattledOnAgents.Clear();
		this.sawBiteList.Clear();
		this.lastDamageVal = 0;
		this.cantShowHealthBar = 1f;
		this.swimWater = null;
		this.swimWaterID = 0;
		this.oozeTime = 0f;
		this.timeInWater = 0f;
		this.curArsonTarget = null;
		this.arsonTargets.Clear();
		this.pathing = 0;
		this.turning = false;
		this.curQuest = null;
		this.questGiverQuest = null;
		this.questEnderQuest = null;
		this.killForQuest = null;
		this.rescueForQuest = null;
		this.agentFamily = string.Empty;
		this.Desires.Clear();
		this.Jobs.Clear();
		this.interests.Clear();
		this.patrolPointInterests.Clear();
		this.dangerRels.Clear();
		this.dangers.Clear();
		this.dangersAvoid.Clear();
		this.categories.Clear();
		this.nearbyChunks.Clear();
		this.startingAngle = 0;
		this.defaultGoal = string.Empty;
		this.defaultGoalCode = goalType.None;
		this.mostRecentNoise = null;
		this.mostRecentCleaningFocus = null;
		this.AISpeedOffset = 0;
		this.hue = 0;
		this.enduranceStatDefault = 0;
		this.strengthStatDefault = 0;
		this.speedStatDefault = 0;
		this.accuracyStatDefault = 0;
		this.curQuest = null;
		this.questGiverQuest = null;
		this.questEnderQuest = null;
		this.killForQuest = null;
		this.rescueForQuest = null;
		this.myDialogueList.Clear();
		this.myDialogueType.Clear();
		this.annoyedGetOut = string.Empty;
		this.strike1 = string.Empty;
		this.strike2 = string.Empty;
		this.strike2Owner = string.Empty;
		this.mugMayor = string.Empty;
		// Movement physics goes back to the `"Normal"` mode before the component resets below.
		this.movement.SetPhysics("Normal");
		// Component resets run unless the agent is a player in demo mode. With `isPlayer` 1 and
		// `gc.demoMode` true, the condition is false and every component keeps its state. With
		// `isPlayer` 0, the components reset whatever the demo setting is.
		if (this.isPlayer == 0 || !this.gc.demoMode)
		{
			this.brain.RevertAllVars();
			this.statusEffects.RevertAllVars();
			this.pathfindingAI.RevertAllVars();
			this.relationships.RevertAllVars();
			this.brainUpdate.RevertAllVars();
			this.objectMult.RevertAllVars();
			// Object agents skip this group. Some of these references, such as `agentHitboxScript`
			// and `wallDestroyDetector`, are only cached by `Awake` for agents that are not object
			// agents, so this check has to stay in front of them.
			if (!this.objectAgent)
			{
				this.agentSecurityBeams.RevertAllVars();
				this.inventory.RevertAllVars();
				// The special inventory may not exist, so it is reset only when present.
				if (this.specialInvDatabase != null)
				{
					this.specialInvDatabase.RevertAllVars();
				}
				this.objectSprite.RevertAllVars();
				this.combat.RevertAllVars();
				this.agentHitboxScript.RevertAllVars();
				this.melee.RevertAllVars();
				// The melee hitbox has its own reset, separate from the melee component that owns
				// it.
				this.melee.meleeHitbox.RevertAllVars();
				this.gun.RevertAllVars();
				this.wallDestroyDetector.RevertAllVars();
			}
		}
		// This block does not depend on the demo-mode test above, so even a demo-mode player gets
		// its body, colliders and rigidbodies switched back on.
		if (!this.objectAgent)
		{
			// The body becomes dynamic again, and the hitboxes, item collider and sprite scale are
			// restored for a live, normal-sized agent.
			this.GetComponent<Rigidbody2D>().isKinematic = false;
			this.EnableHitboxes(true);
			this.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;
			this.agentSpriteTransform.localScale = Vector3.one;
			this.extraLight = null;
			// The second arm's sprite goes back to the sprite named `"Arm"`, looked up by name in
			// the sprite's own collection.
			this.melee.realArm2Sprite.SetSprite(this.melee.realArm2Sprite.GetSpriteIdByName("Arm"));
			this.myCollider2D.enabled = true;
			this.rb.simulated = true;
			this.EnableHitboxes(true);
			this.agentColliderNormalRb.simulated = true;
			this.agentColliderDeadRb.simulated = true;
			this.agentItemCollider.enabled = true;
			this.agentItemColliderRb.simulated = true;
			this.agentItemColliderTr.gameObject.SetActive(true);
			// Mouse boxes are simulated only on builds that are not the console version.
			if (!this.gc.consoleVersion)
			{
				this.SimulateMouseboxesRb(true);
			}
			// The danger detector and both wall-destroy colliders start switched off, while the
			// wall-destroy detector's rigidbody stays simulated.
			this.dangerDetector.enabled = false;
			this.wallDestroyDetectorCollider.enabled = false;
			this.wallDestroyDetector.rb.simulated = true;
			this.wallDestroyDetector.mySmallerDetectorCollider.enabled = false;
			// These relation setters run after the matching raw fields were already nulled above,
			// and only for agents that are not object agents.
			this.SetGettingArrestedByAgent(null);
			this.SetGettingBitByAgent(null);
			this.SetEmployer(null);
			this.SetPreviousEmployer(null);
			this.SetFormerEmployer(null);
			this.go.layer = 20;
			this.interactionHelper.RevertAllVars();
			this.skillPoints.RevertAllVars();
		}
	}

	/// <summary>
	/// Runs once on a fresh instance and sorts it by GameObject name into one of three roles. A
	/// regular agent takes the next id from `gc.agentCount` (post-increment, so a counter of 5
	/// gives id 5 and leaves 6) and joins both agent lists. A name containing `BackupAgent` gets no
	/// new id; it is filed in `agentDicWithBackups` under the `agentID` it already holds and joins
	/// only the with-backups list. The exact name `DummyAgent` becomes `gc.dummyAgent` and joins no
	/// list.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		// The dummy test is an exact match, so a name such as `DummyAgent(Clone)` fails it. Unless
		// it contains `BackupAgent`, it is registered as a regular agent.
		if (this.name != "DummyAgent" && !this.name.Contains("BackupAgent"))
		{
			this.agentID = this.gc.agentCount++;
			this.gc.agentList.Add(this);
			this.gc.agentListWithBackups.Add(this);
		}
		else if (this.name != "DummyAgent")
		{
			this.gc.agentDicWithBackups.Add(this.agentID, this);
			this.gc.agentListWithBackups.Add(this);
		}
		else
		{
			this.gc.dummyAgent = this;
			this.isDummy = true;
		}
		// The object-agent flag comes from the name and is only ever set to true here. It must be
		// decided before the `!objectAgent` block below, which it gates.
		if (this.name.Contains("ObjectAgent"))
		{
			this.objectAgent = true;
		}
		this.isAgent = true;
		this.relationships = base.GetComponent<Relationships>();
		this.LOSRange = 13.44f;
		this.LOSCone = 96f;
		this.hearingRange = 100f;
		this.statusEffects = base.GetComponent<StatusEffects>();
		this.relationships = base.GetComponent<Relationships>();
		// `inventory` and `agentInvDatabase` both point at the same `InvDatabase` component.
		this.inventory = base.GetComponent<InvDatabase>();
		this.agentInvDatabase = base.GetComponent<InvDatabase>();
		this.movement = base.GetComponent<Movement>();
		this.skillPoints = base.GetComponent<SkillPoints>();
		this.agentCollider = base.GetComponent<CircleCollider2D>();
		this.myCollider2D = base.GetComponent<Collider2D>();
		this.agentInteractions = new AgentInteractions();
		this.networkVisibility2 = base.GetComponent<NetworkVisibility2>();
		this.agentSecurityBeams = base.GetComponent<AgentSecurityBeams>();
		this.interactable = true;
		this.functional = true;
		this.wasOnCamera = true;
		if (!this.objectAgent)
		{
			// Lookups here depend on the prefab's child order and names. Child 0's first child
			// holds the hitbox, child 1 holds the interaction helper and child 2 holds the item
			// collider. Reordering or renaming these children in the prefab breaks these lookups.
			this.agentHitboxScript = this.tr.GetChild(0).transform.GetChild(0).GetComponent<AgentHitbox>();
			this.agentHitboxGo = this.tr.GetChild(0).transform.GetChild(0).gameObject;
			this.agentColliderNormalGo = this.agentHitboxScript.transform.Find("AgentHitboxColliders").transform.Find("AgentColliderNormal").gameObject;
			this.agentColliderDeadGo = this.agentHitboxScript.transform.Find("AgentHitboxColliders").transform.Find("AgentColliderDead").gameObject;
			this.agentColliderNormal = this.agentColliderNormalGo.GetComponent<BoxCollider2D>();
			this.agentColliderDead = this.agentColliderDeadGo.GetComponent<BoxCollider2D>();
			this.agentColliderNormalRb = this.agentColliderNormalGo.GetComponent<Rigidbody2D>();
			this.agentColliderDeadRb = this.agentColliderDeadGo.GetComponent<Rigidbody2D>();
			this.dangerDetector = this.tr.Find("DangerDetector").GetComponent<CircleCollider2D>();
			this.wallDestroyDetectorCollider = this.tr.Find("WallDestroyDetector").GetComponent<CircleCollider2D>();
			this.agentSpriteContainer = this.tr.GetChild(0);
			this.wallDestroyDetector = base.GetComponentInChildren<WallDestroyDetector>();
			this.agentMouseBoxTr = this.tr.Find("MouseBox").transform;
			this.agentMouseBoxNormal = this.agentMouseBoxTr.Find("MouseBoxNormal").GetComponent<AgentMouseBox>();
			this.agentMouseBoxDead = this.agentMouseBoxTr.Find("MouseBoxDead").GetComponent<AgentMouseBox>();
			this.interactionHelper = this.tr.GetChild(1).GetComponent<InteractionHelper>();
			this.agentItemCollider = this.tr.GetChild(2).GetComponent<BoxCollider2D>();
			this.agentItemColliderRb = this.agentItemCollider.GetComponent<Rigidbody2D>();
			this.agentItemColliderTr = this.tr.GetChild(2).transform;
			this.depthMask = this.tr.GetChild(0).Find("DepthMask").gameObject;
			this.agentHelperTr = this.tr.Find("AgentHelper").transform;
			this.rogueLight = this.agentHitboxScript.transform.Find("RogueLight").GetComponent<Light2D.LightSprite>();
			// The rogue light is marked as such, and the whole-body object gets back-references to
			// the controller and this agent before it is used.
			this.rogueLight.rogueLight = true;
			this.wholeBody = this.agentHitboxGo.transform.Find("WholeBody").GetComponent<WholeBody>();
			this.wholeBody.gc = this.gc;
			this.wholeBody.agent = this;
			this.playerIdentifier = this.sprTr.Find("PlayerIdentifier").gameObject;
			this.playerIdentifierTr = this.playerIdentifier.transform;
			this.agentSpriteTransform = this.tr.GetChild(0).GetChild(0).transform;
			this.agentSpriteAnimator = this.agentSpriteTransform.GetComponent<Animator>();
			// Animator shutdown is left to a coroutine rather than done inline here.
			base.StartCoroutine(this.TurnOffAnimatorLate());
			this.agentMouseBoxNormalRb = this.agentMouseBoxNormal.GetComponent<Rigidbody2D>();
			this.agentMouseBoxDeadRb = this.agentMouseBoxDead.GetComponent<Rigidbody2D>();
			this.simpleSmoothModifier = base.GetComponent<SimpleSmoothModifier>();
		}
		this.playfieldObjectType = "Agent";
		this.playfieldObjectAgent = this;
		// The lighting type drives two flags. `"Med"` or `"None"` sets `lightingTypeMedNon`, and
		// `"Full"` or `"Med"` sets `hasLight` below, so `"Med"` sets both.
		if (this.gc.lightingType == "Med" || this.gc.lightingType == "None")
		{
			this.lightingTypeMedNon = true;
		}
		this.brain = base.GetComponent<Brain>();
		this.brainUpdate = base.GetComponent<BrainUpdate>();
		this.combat = base.GetComponent<Combat>();
		this.goalDetails = base.GetComponent<GoalDetails>();
		this.pathfindingAI = base.GetComponent<PathfindingAI>();
		this.gun = base.GetComponentInChildren<Gun>();
		this.melee = base.GetComponentInChildren<Melee>();
		this.rigidBody2D = base.GetComponent<Rigidbody2D>();
		this.pathSeeker = base.GetComponent<Seeker>();
		this.rotationThreshold = 1f;
		this.lerpRateRot = 15f;
		if (this.gc.lightingType == "Full" || this.gc.lightingType == "Med")
		{
			this.hasLight = true;
		}
		// `doSmoothSync` is forced to false just before the test, so the else branch is the one
		// taken. It disables `smoothSync` when present and leaves `networkTransform` enabled.
		this.doSmoothSync = false;
		if (this.doSmoothSync)
		{
			this.networkTransform.enabled = false;
		}
		else if (this.smoothSync != null)
		{
			this.smoothSync.enabled = false;
		}
	}

	/// <summary>
	/// Re-registration for a pooled instance, using the same name rules and id counter as `Awake`:
	/// if `gc.agentCount` is 12, a recycled regular agent gets id 12. It does not look up
	/// components again and relies on the references `Awake` cached. It does not recompute
	/// `lightingTypeMedNon`, and it sets `hasLight` only for agents that are not object agents.
	/// </summary>
	public void RecycleAwake()
	{
		base.RecycleAwake();
		if (this.name != "DummyAgent" && !this.name.Contains("BackupAgent"))
		{
			this.agentID = this.gc.agentCount++;
			this.gc.agentList.Add(this);
			this.gc.agentListWithBackups.Add(this);
		}
		else if (this.name != "DummyAgent")
		{
			this.gc.agentDicWithBackups.Add(this.agentID, this);
			this.gc.agentListWithBackups.Add(this);
		}
		else
		{
			this.gc.dummyAgent = this;
			this.isDummy = true;
		}
		if (this.name.Contains("ObjectAgent"))
		{
			this.objectAgent = true;
		}
		this.wasOnCamera = true;
		if (!this.objectAgent)
		{
			this.agentHitboxScript.shadowGO.SetActive(true);
			// An agent that was hidden by rogue vision has the flag cleared, its color marked
			// dirty and its renderer set to `"Off"`.
			if (this.rogueVisionInvisible)
			{
				this.rogueVisionInvisible = false;
				this.objectSprite.agentColorDirty = true;
				this.objectSprite.SetRenderer("Off");
			}
			// Melee colliders start inactive on reuse.
			this.melee.meleeColliders.go.SetActive(false);
			if (this.gc.lightingType == "Full" || this.gc.lightingType == "Med")
			{
				this.hasLight = true;
			}
			base.StartCoroutine(this.TurnOffAnimatorLate());
		}
		// The tile lookup is wrapped in a catch that ignores any failure, so `curTileData` keeps
		// its earlier value when the lookup throws.
		try
		{
			this.curTileData = this.gc.tileInfo.GetTileData(this.tr.position);
		}
		catch
		{
		}
	}

	/// <summary>
	/// Unity calls `Start` only once per instance. An instance being set up for the pool clears the
	/// flag and returns without starting, so it gets `StartReal` only if some other code calls it.
	/// </summary>
	private void Start()
	{
		if (this.initializingForPool)
		{
			this.initializingForPool = false;
			return;
		}
		this.testingNewWallDestroy = true;
		this.testingNewClientLerps = false;
		// The whole-body object is hidden for living agents that are not object agents.
		if (!this.objectAgent && !this.dead)
		{
			this.wholeBody.gameObject.SetActive(false);
		}
		// `flag` records whether this instance is the local player and is used only in the log
		// line below.
		NetworkIdentity component = base.GetComponent<NetworkIdentity>();
		bool flag = false;
		if (component != null && component.isLocalPlayer)
		{
			flag = true;
		}
		// Logs diagnostic details only when the agent has no name yet. This is the same case in
		// which `StartReal` may defer the start.
		if (this.agentName == string.Empty || this.agentName == null)
		{
			Debug.Log(string.Concat(new object[]
			{
				"Start PlayerAgent: ",
				this,
				" - ",
				this.gc.serverPlayer,
				" - ",
				this.startedLocalPlayer,
				" - ",
				this.UID,
				" - ",
				this.playerColor,
				" - ",
				this.isPlayer,
				" - ",
				flag
			}));
		}
		this.StartReal();
	}

	/// <summary>
	/// Loops forever, one pass per frame. For player agents whose `playerColor` is not 1 it logs
	/// network authority details. `localAuthority` stays true once it is set.
	/// </summary>
	private IEnumerator Testt()
	{
		NetworkIdentity tempNetIdentity = base.GetComponent<NetworkIdentity>();
		bool localAuthority = false;
		while (true)
		{
			if (this.isPlayer != 0 && this.playerColor != 1)
			{
				if (tempNetIdentity != null && tempNetIdentity.isLocalPlayer)
				{
					localAuthority = true;
				}
				Debug.Log(string.Concat(new object[]
				{
					"ARR: ",
					this,
					" - ",
					this.isPlayer,
					" - ",
					this.playerColor,
					" - ",
					this.UID,
					" - ",
					this.objectMult.localPlayerAuthority,
					" - ",
					localAuthority
				}));
			}
			yield return null;
		}
	}

	/// <summary>
	/// Asks the save system for client data, then waits frame by frame. It stops waiting as soon as
	/// the client is no longer restoring a character or the data has loaded, and then calls
	/// `StartReal`.
	/// </summary>
	private IEnumerator StartRealWait()
	{
		Debug.LogError(string.Concat(new object[]
		{
			"STARTREALWAIT ",
			this,
			" - ",
			this.UID,
			" - ",
			this.playerColor
		}));
		this.gc.saveGame.LoadClient3();
		while (this.gc.clientRestoringCharacter && !this.gc.loadedClientData)
		{
			yield return null;
		}
		Debug.LogError(string.Concat(new object[]
		{
			"STARTREALFINISHED ",
			this,
			" - ",
			this.UID,
			" - ",
			this.playerColor
		}));
		this.StartReal();
		yield break;
	}

	/// <summary>
	/// Starts at once on the server, when the agent already has a name, or for the local player. In
	/// every other case (a remote client agent without a name) the start is deferred to a
	/// coroutine. That coroutine runs on `gc`, so it belongs to the controller and is not stopped
	/// when this agent's own GameObject is deactivated.
	/// </summary>
	public void StartReal()
	{
		if (this.gc.serverPlayer || ((this.agentName != string.Empty && this.agentName != null) || this.localPlayer))
		{
			this.StartReal3();
			return;
		}
		this.gc.StartCoroutine(this.StartReal2());
	}

	/// <summary>
	/// Hides the sprite container, then checks every frame until the agent has a name or becomes
	/// the local player. It calls `StartReal3` only if `didStartReal` is still false, so a start
	/// that already happened another way is not repeated. The container is not reactivated in this
	/// method.
	/// </summary>
	private IEnumerator StartReal2()
	{
		this.agentSpriteContainer.gameObject.SetActive(false);
		while (this.agentName == string.Empty || this.agentName == null)
		{
			if (this.localPlayer)
			{
				break;
			}
			yield return null;
		}
		if (!this.didStartReal)
		{
			this.StartReal3();
		}
		yield break;
	}


	[HideInInspector]
	public string playerUniqueIDLocal;



	/// <summary>
	/// Euler angles of zero give the identity rotation. `RevertAllVars` resets `syncAngle` but not
	/// this field.
	/// </summary>
	public Quaternion syncRotation = Quaternion.EulerRotation(Vector3.zero);

	public Quaternion previousRotation = Quaternion.identity;

	[HideInInspector]
	public bool previousWalking;



	/// <summary>
	/// This flag is reset to false, but the reset of `specialInvDatabase` depends on a null check
	/// of the reference, not on this flag.
	/// </summary>
	private bool hasSpecialInvDatabase;





	public string agentOriginalName = string.Empty;

	[HideInInspector]
	public bool diedOnClient;

















	/// <summary>
	/// The goal is held as both a string and a `goalType` code. `RevertAllVars` clears both, along
	/// with the goal byte fields.
	/// </summary>
	public string mostRecentGoal = string.Empty;

	public goalType mostRecentGoalCode = goalType.None;



	/// <summary>
	/// The job name and its `jobType` code form the same kind of pair, and are reset together to
	/// empty and `None`.
	/// </summary>
	public string job = string.Empty;

	public jobType jobCode = jobType.None;










	/// <summary>
	/// This field's initializer and `RevertAllVars` both leave it as an empty string.
	/// </summary>
	public string multNextCharacter = string.Empty;


	public string agentRealName = string.Empty;



	/// <summary>
	/// The current, previous and starting direction strings are all cleared to empty together on
	/// reset.
	/// </summary>
	public string playerDir = string.Empty;

	[HideInInspector]
	public string previousPlayerDir = string.Empty;

	[HideInInspector]
	public string startingDir = string.Empty;

	public string firstName = string.Empty;

	public string lastName = string.Empty;

	public string gender = string.Empty;











	/// <summary>
	/// The special ability starts empty on reset, while `specialAbilityAttack` and
	/// `hasSpecialAbilityArm2` are cleared separately.
	/// </summary>
	public string specialAbility = string.Empty;











	/// <summary>
	/// The weapon and armor names are reset along with `weaponUID`, `armorUID` and `weaponInvSlot`,
	/// which are reset to 0.
	/// </summary>
	public string weapon = string.Empty;

	public string weaponType = string.Empty;

	public string armor = string.Empty;



	/// <summary>
	/// Destination and previous destination start at the origin. `hasFinalDestPosition` tells
	/// whether this value is meaningful.
	/// </summary>
	public Vector3 finalDestPosition = Vector3.zero;

	public Vector3 previousFinalDestPosition = Vector3.zero;








	/// <summary>
	/// Assigned position, agent and object are cleared together on reset.
	/// </summary>
	public Vector3 assignedPos = Vector3.zero;

	[HideInInspector]
	public Agent assignedAgent;



















































	/// <summary>
	/// `tempRun` is reset together with the two temporary don't-move flags.
	/// </summary>
	public bool tempRun;






































































































































	/// <summary>
	/// Starts true both here and in `RevertAllVars`, unlike most flags in this class.
	/// </summary>
	public bool availableBackupAgent = true;








	/// <summary>
	/// The three category strings are cleared along with the `categories` list and
	/// `setInitialCategories`.
	/// </summary>
	public string category1 = string.Empty;

	public string category2 = string.Empty;

	public string category3 = string.Empty;


	/// <summary>
	/// The quest name is reset together with its temporary object counts and completion flags.
	/// </summary>
	public string bigQuest = string.Empty;






	/// <summary>
	/// The last status-effect change is held as a string and cleared to empty on reset.
	/// </summary>
	public string previousStatusEffectChange = string.Empty;








	public string zombieReaction = string.Empty;



























	/// <summary>
	/// The teleport location is reset to zero and `lastTeleportedQuest` to null.
	/// </summary>
	public Vector2 lastTeleportedLocation = Vector2.zero;


	public string curTraversable = string.Empty;
















	/// <summary>
	/// The investigation target and its position are reset together: position and tile coordinates
	/// go to zero and the target to null.
	/// </summary>
	public Vector3 investigatePosition = Vector3.zero;









	/// <summary>
	/// The previous follower is nulled on reset alongside `following` and `hasFollowing`.
	/// </summary>
	[HideInInspector]
	public Agent previousFollowing;



	/// <summary>
	/// The employer references are nulled on reset as raw fields. For agents that are not object
	/// agents, the matching setters are then called with null as well.
	/// </summary>
	[HideInInspector]
	public Agent previousEmployer;


	[HideInInspector]
	public Agent formerEmployer;




	public string jobBig = string.Empty;

	public jobType jobBigCode = jobType.None;


	/// <summary>
	/// The warning candidate is paired with `justWarnedID`, which starts at -1, and
	/// `canWarnBestDist`, which starts at 0.
	/// </summary>
	[HideInInspector]
	public Agent canWarn;
















	/// <summary>
	/// The podium position starts at the origin and is reset to it.
	/// </summary>
	public Vector3 podiumPos = Vector3.zero;












	/// <summary>
	/// Starts true both here and in `RevertAllVars`, unlike the other combat flags, which reset to
	/// false.
	/// </summary>
	public bool isBattling = true;






	/// <summary>
	/// The opponent id uses -1 with `opponent` null and `hasOpponent` false when there is no
	/// opponent.
	/// </summary>
	public int opponentID = -1;





	/// <summary>
	/// The far-wander destination starts at the origin and is reset to it.
	/// </summary>
	public Vector3 wanderFarDest = Vector3.zero;


	/// <summary>
	/// Held as a position vector and reset to zero.
	/// </summary>
	public Vector3 hitByRocket = Vector3.zero;
































	/// <summary>
	/// The four last-land positions all reset to zero together.
	/// </summary>
	public Vector3 mostRecentLandPos = Vector3.zero;

	public Vector3 mostRecentLandPos2 = Vector3.zero;

	public Vector3 mostRecentLandPosLight = Vector3.zero;

	public Vector3 mostRecentLandPosLight2 = Vector3.zero;

	/// <summary>
	/// Declared as `Vector2` but initialized from `Vector3.zero`, so the implicit conversion drops
	/// the z component.
	/// </summary>
	public Vector2 previousPosTileDataCheck = Vector3.zero;

	public Vector2 curWallDestroyVelocity = Vector2.zero;



	public Vector2 curRightAngle = Vector2.zero;

	/// <summary>
	/// The late-update position and current right angle both restart at zero.
	/// </summary>
	public Vector2 curPosLateUpdate = Vector2.zero;




















	/// <summary>
	/// The previous-position snapshots reset to zero together with `curPosition`, `curPosX` and
	/// `curPosY`.
	/// </summary>
	public Vector2 previousPosition = Vector2.zero;

	public Vector3 previousPositionTick = Vector3.zero;

	public Vector2 chargeDirection = Vector2.zero;

	public Vector2 jumpDirection = Vector2.zero;

	/// <summary>
	/// The jump direction, euler angles and speed all start at zero.
	/// </summary>
	public Vector3 jumpEuler = Vector3.zero;







	/// <summary>
	/// The four death strings (method, item, object and killer) are cleared together when the agent
	/// is reset.
	/// </summary>
	public string deathMethod = string.Empty;

	public string deathMethodItem = string.Empty;

	public string deathMethodObject = string.Empty;

	public string deathKiller = string.Empty;




	/// <summary>
	/// The knockback source point resets to zero.
	/// </summary>
	public Vector3 knockBackFrom = Vector3.zero;





	/// <summary>
	/// Starts at 1 both here and in `RevertAllVars`.
	/// </summary>
	public float cantShowHealthBar = 1f;














	/// <summary>
	/// The family string starts empty and is cleared on reset.
	/// </summary>
	public string agentFamily = string.Empty;











	/// <summary>
	/// The default goal is kept as a string and `goalType` pair, like the most recent goal, and
	/// both are reset together.
	/// </summary>
	public string defaultGoal = string.Empty;

	public goalType defaultGoalCode = goalType.None;









	/// <summary>
	/// Both dialogue lists are created once with the object and only cleared by `RevertAllVars`,
	/// never reallocated.
	/// </summary>
	public List<string> myDialogueList = new List<string>();

	public List<string> myDialogueType = new List<string>();

	public string annoyedGetOut = string.Empty;

	public string strike1 = string.Empty;

	public string strike2 = string.Empty;

	public string strike2Owner = string.Empty;

	/// <summary>
	/// `mugMayor` and the four strike and annoyance strings just above it are cleared to empty
	/// together at the end of `RevertAllVars`.
	/// </summary>
	public string mugMayor = string.Empty;
}
