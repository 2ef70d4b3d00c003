/*
 * Holds the per-agent state for the partial Agent class, which derives from PlayfieldObject:
 * references to helper components, colliders and UI pieces, numeric stats, many status flags,
 * target and timer fields, lists, and a set of static string-to-int tables. Fields start at the C#
 * defaults (0, false, null) unless they carry an initializer, and every List field is created
 * empty, so none of them is null once an Agent is constructed. Many properties store nothing on
 * the agent: their get and set pass straight through to objectMultAgent, or in one case oma, so
 * that object must exist before they are read or written. Where a value lives therefore differs by
 * member, for example frozen is a field here while dead is held on objectMultAgent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Networking;
using Rewired;
using Pathfinding;

public partial class Agent : PlayfieldObject
{
    /// <summary>
    /// References to the agent's helper components. Each starts null until something assigns it, so
    /// code reaching through one of these must run after assignment or test for null first.
    /// </summary>
    public AgentInteractions agentInteractions;
    public StatusEffects statusEffects;
    public Relationships relationships;
    public InvDatabase inventory;
    public Movement movement;
    public SkillPoints skillPoints;
    public InteractionHelper interactionHelper;
    public BoxCollider2D agentItemCollider;
    public Rigidbody2D agentItemColliderRb;
    public Collider2D myCollider2D;
    public Transform agentItemColliderTr;
    public Brain brain;
    public BrainUpdate brainUpdate;
    public Combat combat;
    public GoalDetails goalDetails;
    public PathfindingAI pathfindingAI;
    public Gun gun;
    public Melee melee;
    public Target target;
    public TargetImage targetImage;
    public TargetImage targetImageThrow;
    public Rigidbody2D rigidBody2D;
    public AgentHealthBar agentHealthBar;
    public GameObject playerIdentifier;
    public Transform playerIdentifierTr;
    public Light2D.LightSprite rogueLight;
    public Transform agentSpriteContainer;
    public Animator agentSpriteAnimator;
    public AgentSecurityBeams agentSecurityBeams;
    public Pathfinding.SimpleSmoothModifier simpleSmoothModifier;
    public float rotationThreshold;
    public float lerpRateRot;
    public int previousInfluenceAngle;
    /// <summary>
    /// A 64-bit unsigned value, so it can never hold a negative number; it stays 0 until assigned.
    /// </summary>
    public ulong steamID;
    /// <summary>
    /// A float that starts at 100, separate from the int currentHealth property (stored on
    /// objectMultAgent) and from healthMax (which starts at 0). Nothing here ties them together, so
    /// setting one leaves the others unchanged.
    /// </summary>
    public float health = 100f;
    /// <summary>
    /// These bools are plain fields on the agent, all false at construction. Similarly named states
    /// such as dead, knockedOut, sleeping and tripped are properties stored on objectMultAgent
    /// instead, so they are not set here.
    /// </summary>
    public bool walking;
    public bool jumped;
    public bool ghost;
    public bool frozen;
    public bool zombified;
    public int previousMostRecentGoalByte; // For MP Client when recyclingAgents are on
    /// <summary>
    /// An int rather than a bool, so it can take more than two values; it starts at 0.
    /// </summary>
    public int prisoner;
    public bool dismissed;
    public bool preventsMindControl;
    public bool preventStatusEffects;
    public bool multExitedLevel;
    public int clientPing;
    public NetworkVisibilityPlayer networkVisibilityPlayer;
    public NetworkVisibility2 networkVisibility2;
    public SaveCharacterData customCharacterData;
    public bool recyclingAgent; // When it's ready to be recycled in the future.
    public int agentID; // The main ID for agents.
    public bool agentActive; // In case agent not yet active using new spawning system
    public int isPlayer; // 0 == no, 1 == basic, 2 == backup. Generally regards agent in control
    public bool localPlayer; // We're the local player - added for 4-player
    public bool runningLocal;
    public int npcFromPreviousLevel;
    public string controllerType;
    public string controllerTypeSpecific;
    public CameraScript agentCamera;
    public SpecialAbilityIndicator specialAbilityIndicator;
    /// <summary>
    /// Starts at 0 while health starts at 100, so until both are set a ratio such as health /
    /// healthMax is 100f / 0f, which in C# float arithmetic is positive infinity rather than an
    /// exception.
    /// </summary>
    public float healthMax;
    public int enduranceStatMod;
    /// <summary>
    /// Whole-number speed stats, all starting at 0.
    /// </summary>
    public int speedMax;
    public int speedStatMod;
    public int specialWalkSpeed;
    /// <summary>
    /// strength and strengthMax both start at 20, so strength equals its maximum until one of them
    /// changes; strengthStatMod beside them starts at 0.
    /// </summary>
    public int strength = 20;
    public int strengthMax = 20;
    public int strengthStatMod;
    public int accuracyStatMod;
    /// <summary>
    /// Starts at 2 rather than 0, as an int.
    /// </summary>
    public int critChance = 2;
    /// <summary>
    /// Sight and hearing values start at 0 until assigned; a distance test such as dist &lt;
    /// LOSRange is false for every non-negative distance while the range is still 0.
    /// </summary>
    public float LOSRange;
    public float LOSCone;
    public float hearingRange;
    public int modMeleeSkill;
    public int modGunSkill;
    /// <summary>
    /// Starts at 99, unlike the other mod fields next to it, which start at 0.
    /// </summary>
    public int modLeashes = 99;
    public int modVigilant;
    public int modToughness;
    public int tiredness;
    /// <summary>
    /// Starts at 1 rather than 0.
    /// </summary>
    public int moneyTier = 1;
    /// <summary>
    /// Both coordinates default to 0, and a real destination at 0,0 looks the same in these fields.
    /// The hasFinalDestPosition and hasFinalDestObject bools are the separate flags beside them.
    /// </summary>
    public int finalDestX;
    public int finalDestY;
    public PlayfieldObject finalDestObject;
    public bool hasFinalDestPosition;
    public bool hasFinalDestObject;
    public bool newTargetPosition;
    /// <summary>
    /// An object reference with a separate bool beside it; the two fields are independent storage,
    /// so setting one does not change the other.
    /// </summary>
    public ObjectReal blockedByDoor;
    public bool isBlockedByDoor;
    public float blockedByDoorTime; // Time agent has been blocked by door.
    public ObjectReal assignedObject;
    public Interest interest;
    public PatrolPointInterest patrolPointInterest;
    public Bed chosenBed;
    public Chair chosenChair;
    public BarStool chosenBarStool;
    /// <summary>
    /// Starts at -1, which is not a valid list index; indexing a list with it before it is set
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public int curPatrolPoint = -1;
    public int totalPatrolPoints;
    /// <summary>
    /// Ids and slot numbers default to 0 until assigned.
    /// </summary>
    public int weaponUID;
    public int armorUID;
    public int weaponInvSlot;
    public bool invisible;
    public bool enraged;
    public bool outOfControl;
    public bool clientOutOfControl;
    public bool suicided;
    public bool justDied;
    public bool justDied2;
    public bool sleepKnockedOut;
    public bool knockedOutLocal;
    public bool resurrect;
    public bool dontHate;
    public bool haterated;
    public bool fakeDead;
    public bool bodyVanished;
    public bool finishedLevel;
    public bool finishedLevelImmediate;
    public bool finishedLevelRealMult;
    public bool stopTime;
    public bool overHole;
    public bool overWall;
    public bool overDanger;
    public bool shrunk;
    public bool underBox;
    public bool wantsToExit;
    public bool angryEnough;
    public DoorHelper frontDoorHelper;
    public bool reachedExit;
    public bool slaveWantsToExit;
    public bool wasInteractingFar;
    public bool wasInteractingCounter;
    public bool doorFollow;
    public bool answeringDoor;
    public bool canGoBetweenLevels;
    public bool cinematic;
    public bool alwaysRun;
    public bool lowerItemChance;
    public bool addedEndLevelTrait;
    public bool teleporting;
    public bool aboveTheLaw;
    public bool upperCrusty;
    public bool objectAgent;
    public bool tempDontMove;
    public bool tempDontMoveIncludingPlayer;
    public bool reversePatrol;
    public bool confused;
    public bool dizzy;
    public bool electrocuted;
    public bool shapeShifter;
    public bool possessing;
    public bool transforming;
    public bool wasTransforming;
    public bool wasPossessing;
    public bool wasPossessed;
    public bool wasPossessed2;
    public bool possessingAndDestroying;
    public bool inhuman;
    public bool enforcer;
    public bool shirtless;
    public bool pantsless;
    public bool settingNewHealth;
    public bool scary;
    public bool scary2;
    public bool usesNewHead;
    public bool retrievedAllData;
    public bool finalCheckBeforSceneChangeMult;
    public bool inactivePlayer;
    public bool disappearedArcade;
    public bool aboutToCombust;
    public bool glowDirty;
    public bool currentlySettingUpStats;
    public bool readyForObjects;
    public bool isHoisting;
    public bool slippedOnBananaPeel;
    public bool clientQuitting;
    public bool clientBeingKicked;
    public bool clientBeingBanned;
    public bool rogueVisionSeenDead;
    public bool dontStopForDanger;
    public bool spawnedInChunk;
    public bool enslavedByPlayer;
    public bool mutinous;
    public bool hasSecretHate;
    public bool choseSecretHate;
    public bool choseRandomAligned;
    public bool cannotSecretHate;
    public bool onIce;
    public bool zombieWhenDead;
    public bool hasLight;
    public bool checkedRogueVision;
    public bool hasRogueVision;
    public bool nearWater;
    public bool agentHealthBarIsActive;
    public bool notMovedSinceLastAIUpdate;
    public bool deadFiveSeconds;
    public bool lightingTypeMedNon;
    public bool loud;
    public bool needsCurAngle;
    public bool gangLeader;
    public bool hasMugged;
    public bool arenaBattler;
    public bool arenaBattleStarted;
    public bool arenaFighting;
    public bool sitAndListenToJoke;
    public bool guardingSomething;
    public bool didStartReal;
    public bool wanderRepath;
    public bool killerRobot;
    public bool copBot;
    public bool butlerBot;
    public bool hasDangerMajorMinor;
    public bool justStartedGameClient;
    public bool gotAdministerTreatment;
	public bool startedLocalPlayer;
    public bool firefighter;
    public bool fightsFires;
    public bool onFireServer;
    public bool initializingForPool;
    public bool retreatedIndoors;
    public bool retreatedDesperate;
    public bool retreatIndoorsCheck;
    public bool warZoneAgent;
    public bool warZoneHero;
    public bool warZoneOpponent;
    public bool dontChangeRelationships;
    public bool bountyHunter;
    public bool bountyHunterProjectileWeapon;
    public bool showingCursorText;
    public bool hasSecretKiller;
    public bool destroySlaveHelmetNoCauser;
    public bool spawnedAnotherButlerBot;
    public bool setUpBigQuestDetails;
    public bool justEndedTeleport;
    public bool alwaysActiveWanderFar;
    public bool noEnforcerAlert;
    public bool canChallengeToFight;
    public bool cantChallengeToFight;
    public bool originalWerewolf;
    public bool cantCannibalize;
    public bool AICanGo;
    public bool NPCChestIsSpecial;
    public bool readyToEnterLevel;
    public bool recentlyAddedStatusEffect;
    public bool onCameraOnce;
    public bool guardingMayor;
    public bool angryAtMayor;
    public bool isMayor;
    public bool dontWalkGang;
    public bool canHaveSuperSpecialAbility;
    public bool losCheckAtIntervals;
    public bool fleeDontMakeNoise;
    public bool specialAbilityAttack;
    public bool feelingLucky;
    public bool feelingUnlucky;
    public bool removedBigQuestMarkerSpecial;
    public bool settingRelsLate;
    public bool cantBump;
    public bool currentlyCannibalizing;
    public bool revertingAgent;
    public bool justHypnotized;
    public bool toiletTeleporting;
    public bool stoleStuff;
    public bool verifiedAgent;
    public bool dontRetrieveSessionData;
    public bool arsonist;
    public bool formerArsonist;
    public bool activeArsonist;
    public bool didArson;
    public bool hasSpecialAbilityArm2;
    public bool mustSpillMoney;
    public bool dontPickUpWeapons;
    public bool diminutive;
    /// <summary>
    /// The only bool field in the class with an initializer of true; every other bool field starts
    /// false.
    /// </summary>
    public bool updateNetworkVisibilityPlayer = true;
    public bool noRandomPeopleAligned;
    public bool usedAlarmButton;
    public bool fellInHoleLocal;
    public bool trippedLocal;
    public bool didShopDrops;
    public bool useQuickEscapeTeleporter;
    public bool usingAugmentationBooth;
    public bool secretShapeShifter;
    public bool sentJoinedGame;
    public bool blockWalking;
    public bool canStealProperty;
    public bool gibbed;
    public bool clientSpawnedAssassins;
    public bool clientRecentlyLandedOnLand;
    public bool clientRecentlyLandedOnWater;
    public bool turnOnCollisionMult2Running;
    public bool turnOnCollisionMult2RunAgain;
    public bool clonedAgent;
    /// <summary>
    /// Counters and timers that start at 0.
    /// </summary>
    public int pickpocketedTimes;
    public int justPlayedJumpIntoWater;
    public int stunLocked;
    public int lightBrightnessTiming;
    public int losCheckAtIntervalsTime;
    public int researchedAmount;
    public bool researchedFully;
    public bool researchedStatusEffect;
    public int needArsonist;
    public float needArsonistTime;
    public float arsonistAppearance;
    /// <summary>
    /// Starts at 99f rather than 0, so a comparison such as distanceFromMayor &lt; 5f is false
    /// until a smaller value is stored.
    /// </summary>
    public float distanceFromMayor = 99f;
    public int clientTeamSize;
    public int clientOtherTeamSize;
    public float fillWaterPistolClientTime;
    public bool hasLosMayor;
    public float fireChunkTime;
    public bool setInitialCategories;
    public int gaveBlood;
    public int bigQuestObjectCountTemp;
    public int bigQuestObjectCountTotalTemp;
    public bool completedBigQuestLevel;
    public bool completingBigQuestLevel;
    public bool failingBigQuestLevel;
    public float timeSinceCleaned;
    public float timeSinceWerewolfAlert;
    public int quitOnLevel;
    /// <summary>
    /// Agent references default to null, including the ones that point at other agents for
    /// protection, biting, arrest or possession.
    /// </summary>
    public Agent zombieSpiritAgent;
    public bool hasProtector;
    public int spawnedSupercops;
    public Agent protectingAgent;
    public float timeSinceSpawn;
    public int bloodTaken;
    public int cannibalizedAmount;
    public int countdownToInvisible;
    public float timeSinceLastTookDrugs;
    public int challengedToFight;
    public int challengedToFightAgentID;
    public Agent challengedToFightAgent;
    public ObjectReal hiddenInObject;
    public ObjectReal hiddenInBush;
    public InvItem interactingUsingItem;
    public PlayfieldObject wantsToExitLocation;
    public Agent bitingAgent;
    public Agent bitingTarget;
    public Agent cannibalizingTarget;
    public Agent arrestingAgent;
    public Agent gettingArrestedByAgent;
    public Agent stealingFromAgent;
    public Agent formerPossessor;
    public Agent listeningToAgentsJoke;
    public Agent listeningToAgentsJokeNPC;
    public Item goGettingTarget;
    public ObjectReal hoistingObject;
    public Quest lastTeleportedQuest;
    /// <summary>
    /// Float timers starting at 0; tranqTime beside them is an int, and tranqer holds the related
    /// Agent reference.
    /// </summary>
    public float deadTime;
    public float knockedOutTime;
    public float healthBeforeKnockout;
    public int tranqTime;
    public Agent tranqer;
    public float hologramTime;
    public bool hologram;
    public bool usingVoucher;
    public float pause;
    public int timeInWall;
    public int stealAttempts;
    public int investigation;
    public Agent investigationTarget;
    /// <summary>
    /// Integer investigation coordinates, 0 until set, next to the Agent reference
    /// investigationTarget.
    /// </summary>
    public int investigateX;
    public int investigateY;
    public bool investigatingCrime;
    public float crimeInvestigationTime;
    /// <summary>
    /// Owner ids default to 0 until assigned.
    /// </summary>
    public int ownerID;
    public int initialOwnerID;
    public int initialStartingChunk;
    public int patrolNum;
    public Agent following;
    public Agent employer;
    /// <summary>
    /// Float cooldowns starting at 0.
    /// </summary>
    public float attackCooldown;
    public float weaponCooldown;
    public bool jobTransitioning;
    public int justWarnedID;
    public float canWarnBestDist;
    public float curNoiseVol;
    public int windowClaim;
    public int prisonEscape;
    /// <summary>
    /// Four separate int counters that all start at 0; changing one leaves the others as they are.
    /// </summary>
    public int changeElectionPoints;
    public int changeElectionPoints2;
    public int changeElectionPoints3;
    public int changeElectionPoints4;
    public bool missionElectionBonus;
    /// <summary>
    /// Each list is created empty here, so calling Count or Add on it is valid right after
    /// construction.
    /// </summary>
    public List<Agent> losCheckAtIntervalsList = new List<Agent>();
    public List<Agent> slaveOwners = new List<Agent>();
    public List<Agent> formerSlaveOwners = new List<Agent>();
    public List<Agent> gangMembers = new List<Agent>();
    public Agent formerSlaveOwner;
    public bool gaveFreeSlave;
    public bool gotSlaveLegit;
    /// <summary>
    /// Gang-related ints that start at 0.
    /// </summary>
    public int gang;
    public int gangStalking;
    public int gangMugging;
    public int formerGang;
    /// <summary>
    /// These two start at -1 rather than the 0 used by the int fields around them, so a test
    /// against 0 or against any non-negative value is false for them until they are assigned.
    /// </summary>
    public int doingMugging = -1;
    public int copBotAccosting = -1;
    public bool inCombat;
    public bool inCombatRecently;
    public float inCombatRecentlyTime;
    public bool inFleeCombat;
    public bool wontFlee;
    public bool mustFlee;
    public bool dontLeavePost;
    /// <summary>
    /// The current and previous opponent are separate references; both start null.
    /// </summary>
    public Agent opponent;
    public Agent previousOpponent;
    public bool bloodyMessed;
    public bool critted;
    public bool setInitialJustHitByAgent;
    public Agent justHitByAgent;
    public Agent justHitByAgent2;
    public bool justHitByAgent3;
    public Agent lastHitByAgent;
    public Agent killedByAgent;
    public Agent killedByAgentIndirect;
    public Agent zombifiedByAgent;
    public Agent myBackupAgent;
    public bool killedOnClient;
    public int killsForEmployer;
    public bool cantSleep;
    public bool battlingBeforeTrip;
    public bool justGotUp;
    public bool hasWindow;
    public bool runBackToPosition;
    public bool goBackToPosition;
    public bool hasFled;
    public bool normalEndurance;
    public bool halfEndurance;
    public bool halfEndurancePlus;
    public bool halfEndurancePlus2;
    public bool chargingForward;
    public bool bouncy;
    public bool setupStats;
    public bool justSpawned;
    public bool justSpawnedFourPlayer;
    public bool justSpawnedMult;
    /// <summary>
    /// An int group number that starts at 0.
    /// </summary>
    public int myAIOffsetGroup;
    public float justKnocked;
    public bool isDummy;
    public bool isBackup;
    public bool previousActiveState;
    /// <summary>
    /// Float position copies that start at 0 until stored.
    /// </summary>
    public float curPosX;
    public float curPosY;
    public float jumpSpeed;
    public bool justLanded;
    public bool justLandedFrame;
    /// <summary>
    /// Three separate angle floats, all starting at 0.
    /// </summary>
    public float curAngle;
    public float previousAngle;
    public float previousPreviousAngle;
    public EventTriggerFloor assignedEventTrigger;
    public EventTriggerFloor assignedEventTrigger2;
    public ObjectReal assignedObjectReal;
    /// <summary>
    /// Lists of agents and their lists beside them all start empty.
    /// </summary>
    public List<Agent> freedAgents = new List<Agent>();
    public List<Agent> tattledOnAgents = new List<Agent>();
    public List<Agent> sawBiteList = new List<Agent>();
    public int lastDamageVal;
    /// <summary>
    /// The Water reference and the int id beside it are stored separately; both start empty or 0.
    /// </summary>
    public Water swimWater;
    public int swimWaterID;
    public float oozeTime;
    public float timeInWater; // How long the agent has been in the water
    public string personalObjectButtonsType;
    public ObjectReal curArsonTarget;
    public List<ObjectReal> arsonTargets = new List<ObjectReal>();
    /// <summary>
    /// An int that starts at 0.
    /// </summary>
    public int pathing;
    public bool turning;
    /// <summary>
    /// Goal and danger lists that start empty; categories and agentCategories below are two
    /// distinct string lists.
    /// </summary>
    public List<Desire> Desires = new List<Desire>();
    public List<Job> Jobs = new List<Job>();
    public List<Interest> interests = new List<Interest>();
    public List<PatrolPointInterest> patrolPointInterests = new List<PatrolPointInterest>();
    public List<DangerRel> dangerRels = new List<DangerRel>();
    public List<Danger> dangers = new List<Danger>();
    public List<Danger> dangersAvoid = new List<Danger>();
    public List<string> categories = new List<string>();
    public List<int> nearbyChunks = new List<int>();
    public List<string> agentCategories = new List<string>();
    /// <summary>
    /// An int angle that starts at 0.
    /// </summary>
    public int startingAngle;
    public string previousDefaultGoal;
    /// <summary>
    /// An enum field defaults to the value 0 of goalType, even when no named member has that value.
    /// </summary>
    public goalType previousDefaultGoalCode;
    public Noise mostRecentNoise;
    public PlayfieldObject mostRecentCleaningFocus;
    /// <summary>
    /// Stat baselines and the speed offset start at 0, while strength above starts at 20.
    /// </summary>
    public int AISpeedOffset;
    public int hue;
    public int enduranceStatDefault;
    public int strengthStatDefault;
    public int speedStatDefault;
    public int accuracyStatDefault;
    /// <summary>
    /// myQuests starts empty, and the single Quest references below it start null.
    /// </summary>
    public List<Quest> myQuests = new List<Quest>();
    public Quest curQuest;
    public Quest questGiverQuest;
    public Quest questEnderQuest;
    public Quest killForQuest;
    public Quest rescueForQuest;

    // -----------------------------------------------------
    // MULTIPLAYER VARIABLES
    // -----------------------------------------------------

    public int mult_PeerID;
    /// <summary>
    /// Multiplayer ints and bools that start at 0 or false. mult_NotPlayer and mult_IsPlayer are
    /// separate flags, so both are false until one of them is set.
    /// </summary>
    public int mult_ID;
	public int mult_MadePlayer;
	public int mult_LookAtX;
	public int mult_LookAtY;
    public int mult_Inputs;
	public int mult_FirstShot;
	public int mult_NoAI;
	public bool mult_NotPlayer;
	public bool mult_IsPlayer;
	public int mult_BulletAngle;
	public int mult_GhostID;
	public int mult_Moving;

    // -----------------------------------------------------

    public string playerUniqueID
    {
        // Reads the value from objectMultAgent; the agent holds no copy of its own.
        get
        {
            return objectMultAgent.playerUniqueID;
        }
        // Writes through NetworkplayerUniqueID rather than the plain member. Under UNET naming a
        // Network-prefixed setter is the SyncVar setter, and going through it is what records the
        // change for sending.
        set
        {
            objectMultAgent.NetworkplayerUniqueID = value;
        }
    }
    /// <summary>
    /// Passes through to objectMultAgent in the same way: reads use the plain member and writes use
    /// NetworkplayerUniqueNum.
    /// </summary>
    public int playerUniqueNum
    {
        get
        {
            return objectMultAgent.playerUniqueNum;
        }
        set
        {
            objectMultAgent.NetworkplayerUniqueNum = value;
        }
    }
    /// <summary>
    /// Collider objects, colliders and bodies are held in separate fields, one for the normal state
    /// and one for the dead state, all null until assigned.
    /// </summary>
    public GameObject agentHitboxGo;
    public GameObject agentColliderNormalGo;
    public GameObject agentColliderDeadGo;
    public BoxCollider2D agentColliderNormal;
    public BoxCollider2D agentColliderDead;
    public Rigidbody2D agentColliderNormalRb;
    public Rigidbody2D agentColliderDeadRb;
    public CircleCollider2D agentCollider;
    public WallDestroyDetector wallDestroyDetector;
    public AgentHitbox agentHitboxScript;
    public Transform agentSpriteTransform;
    public Transform agentMouseBoxTr;
    public AgentMouseBox agentMouseBoxNormal;
    public Rigidbody2D agentMouseBoxNormalRb;
    public AgentMouseBox agentMouseBoxDead;
    public Rigidbody2D agentMouseBoxDeadRb;
    public Transform agentHelperTr;
    /// <summary>
    /// Two A* Pathfinding Project Seeker components. A new path request on a Seeker cancels that
    /// Seeker's pending one, so keeping two lets one request run without cancelling the other.
    /// </summary>
    public Seeker pathSeeker;
    public Seeker noiseSeeker;
    public NoiseSeeker noiseSeekerScript;
    public HealthBar healthBar;
    public SkillBar skillBar;
    public OperatingBar operatingBar;
    public PlayerIndicator playerIndicator;
    public WholeBody wholeBody;
    public CircleCollider2D dangerDetector;
    public CircleCollider2D wallDestroyDetectorCollider;
    public GameObject depthMask;
    public TileData curTileData;
    public GameObject extraLight;
    /// <summary>
    /// Private per-instance colors. Color32 stores RGBA as bytes from 0 to 255, with 255 alpha
    /// meaning fully opaque; converted to Color, each channel is divided by 255, so 96 becomes
    /// about 0.376. These fields are neither static nor readonly, so each Agent holds its own
    /// copies.
    /// </summary>
    Color32 legsColorSoldier = new Color32(66, 101, 61, 255);
    Color32 legsColorGrey = new Color32(96, 96, 96, 255);
    Color32 legsColorDarkGrey = new Color32(81, 81, 81, 255);
    Color32 legsColorBlue = new Color32(47, 95, 173, 255);
    Color32 legsColorDarkBlue = new Color32(0, 73, 190, 255);
    Color32 legsColorBrown = new Color32(82, 74, 35, 255);
    Color32 legsColorLightBrown = new Color32(99, 87, 38, 255);
    Color32 legsColorRed = new Color32(142, 31, 31, 255);
    Color32 legsColorZombie = new Color32(71, 82, 35, 255);
    Color32 legsColorPurple = new Color32(94, 0, 94, 255);
    Color32 legsColorCyan = new Color32(33, 106, 100, 255);
    public bool testingNewWallDestroy;
    public bool testingNewClientLerps;
    public goalType testGoal;
    /// <summary>
    /// Holds a Unity Coroutine handle; it is null until assigned.
    /// </summary>
    Coroutine tempDontMoveCoroutine;
    /// <summary>
    /// Private counters and a flag that start at 0 and false.
    /// </summary>
    int teleportQuestNum;
    int teleportFailTries;
    bool teleportToOptionalQuest;
    public bool suiciding;
    /// <summary>
    /// Bools that sit beside the similarly named reference fields. Each is a separate field, so
    /// assigning a reference does not change its flag.
    /// </summary>
    public bool hasOpponent;
    public bool hasPreviousOpponent;
    public bool hasEmployer;
    public bool hasPreviousEmployer;
    public bool hasFormerEmployer;
    public bool hasJustHitByAgent;
    public bool hasArrestingAgent;
    public bool hasBitingAgent;
    public bool hasGettingArrestedByAgent;
    public bool hasGettingBitByAgent;
    public bool hasStealingFromAgent;
    public bool hasBitingTarget;
    public bool hasCannibalizingTarget;
    public bool hasGoGettingTarget;
    public bool hasFollowing;
    public int followingNum;
    /// <summary>
    /// A private int and two public flags for the light fade; both flags start false.
    /// </summary>
    int oldLightAlpha;
    public bool lightFadingIn;
    public bool lightFadingOut;
    public bool checkUseWithItemsAgain;
    /// <summary>
    /// Five lists, each created empty; the four prevItemList fields are distinct lists, not views
    /// of one list.
    /// </summary>
    public List<ObjectReal> objectRealCheckList = new List<ObjectReal>();
    public List<InvItem> prevItemList = new List<InvItem>();
    public List<InvItem> prevItemList2 = new List<InvItem>();
    public List<InvItem> prevItemList3 = new List<InvItem>();
    public List<InvItem> prevItemList4 = new List<InvItem>();
    /// <summary>
    /// Static, so it is built once when the Agent type is first initialized and shared by every
    /// instance. The collection initializer calls Add for each entry, so a repeated key would throw
    /// ArgumentException during static initialization and make the type unusable; values are not
    /// checked and may repeat. Keys use the default ordinal, case-sensitive comparer, so "A29N" and
    /// "a29n" are different keys. The indexer throws KeyNotFoundException for an absent key, while
    /// TryGetValue returns false and sets its out value to 0.
    /// </summary>
    static Dictionary<string, int> ats = new Dictionary<string, int>()
    {
        {"A29N",0},
        {"B41O",1},
        {"X65Z",2},
        {"P18Q",3},
        {"I42J",4},
        {"U80V",5},
        {"Z93A",6},
        {"Q99R",7},
        {"C29D",8},
        {"R95S",9},
        {"T22U",10},
        {"D54E",11},
        {"E59F",12},
        {"W30X",13},
        {"G75H",14},
        {"J89K",15},
        {"S30T",16},
        {"F10G",17},
        {"Y78Z",18},
        {"V48W",19},
        {"H67I",20},
        {"M14N",21},
        {"K08L",22},
        {"N10O",23},
        {"O67P",24},
        {"L34M",25},
        {"0x",26},
        {"1y",27},
        {"2z",28},
        {"3a",29},
        {"4b",30},
        {"5c",31},
        {"6d",32},
        {"7e",33},
        {"8f",34},
        {"9g",35},
        {"#h",36},
        {"@i",37},
        {"$j",38},
        {"!k",39},
        {"?l",40},
        {"&m",41},
        {"*n",42},
        {"=o",43},
        {"<p",44},
        {">q",45},
        {"Aw1ll",46},
        {"W8Wm3",47},
        {"P87p",48},
        {"A43a",49},
        {"S5s7",50},
        {"H67h",51},
        {"I48i",51},
        {"J89j",53},
        {"L90l",54},
        {"M12m",55},
        {"N54n",56},
        {"Q33q",57},
        {"T44t",58},
        {"D59d",59},
        {"B13b",60},
        {"C64c",61},
        {"K159k",62},
        {"E36e",63},
        {"F40f",64},
        {"G15g",65},
        {"R92r",66},
        {"V40v",67},
        {"U47u",68},
        {"X54x",69},
        {"O56o",70},
        {"Y96y",71},
        {"Z23z",72},
        {"Y0y",73},
        {"Z1z",74}
    };
    /// <summary>
    /// Shares many keys with ats but maps them to different numbers; for example "X65Z" is 2 in ats
    /// and 0 here. A key read from the wrong table therefore gives another number or no match, and
    /// keys that differ by one character, such as "0x" in ats and "0y" here, do not resolve across
    /// tables.
    /// </summary>
    static Dictionary<string, int> att = new Dictionary<string, int>()
    {
        {"X65Z",0},
        {"A29N",1},
        {"B41O",2},
        {"K08L",3},
        {"L34M",4},
        {"M14N",5},
        {"N10O",6},
        {"O67P",7},
        {"Z93A",8},
        {"Q99R",9},
        {"R95S",10},
        {"C29D",11},
        {"D54E",12},
        {"E59F",13},
        {"F10G",14},
        {"G75H",15},
        {"W30X",16},
        {"S30T",17},
        {"T22U",18},
        {"U80V",19},
        {"V48W",20},
        {"Y78Z",21},
        {"I42J",22},
        {"J89K",23},
        {"K159k",24},
        {"P18Q",25},
        {"H67I",26},
        {"0y",27},
        {"1z",28},
        {"2a",29},
        {"3b",30},
        {"4c",31},
        {"5d",32},
        {"6e",33},
        {"7f",34},
        {"8g",35},
        {"9h",36},
        {"#i",37},
        {"@j",38},
        {"$k",39},
        {"!l",40},
        {"?m",41},
        {"&n",42},
        {"*o",43},
        {"=p",44},
        {"<q",45},
        {">r",46},
        {"Aw1ll",47},
        {"W8Wm3",48},
        {"P87p",49},
        {"A43a",50},
        {"S5s7",51},
        {"H67h",52},
        {"I48i",53},
        {"J89j",54},
        {"L90l",55},
        {"M12m",56},
        {"N54n",57},
        {"Q33q",58},
        {"T44t",59},
        {"D59d",60},
        {"B13b",61},
        {"C64c",62},
        {"K158k",63},
        {"E36e",64},
        {"F40f",65},
        {"G15g",66},
        {"R92r",67},
        {"V40v",68},
        {"U47u",69},
        {"X54x",70},
        {"O56o",71},
        {"Y96y",72},
        {"Z23z",73}
    };
    /// <summary>
    /// Every key here also appears in ats with a different value; for example "0x" is 0 here and 26
    /// in ats.
    /// </summary>
    static Dictionary<string, int> atu = new Dictionary<string, int>()
    {
        {"0x",0},
        {"1y",1},
        {"2z",2},
        {"3a",3},
        {"4b",4},
        {"5c",5},
        {"6d",6},
        {"7e",7},
        {"8f",8},
        {"9g",9},
        {"#h",10},
        {"@i",11},
        {"$j",12},
        {"!k",13},
        {"?l",14},
        {"&m",15},
        {"*n",16},
        {"=o",17},
        {"<p",18},
        {">q",19},
        {"Aw1ll",20},
        {"W8Wm3",21},
        {"P87p",22},
        {"A43a",23},
        {"S5s7",24}
    };
    /// <summary>
    /// Uses the same key style as att, and some entries agree with it, such as "0y" being 27 in
    /// both. Others differ: "Z93A" is 8 in att and 3 here, so the two tables cannot be used in
    /// place of each other.
    /// </summary>
    static Dictionary<string, int> atv = new Dictionary<string, int>()
    {
        {"X65Z",0},
        {"A29N",1},
        {"B41O",2},
        {"Z93A",3},
        {"Q99R",4},
        {"R95S",5},
        {"K08L",6},
        {"N10O",7},
        {"O67P",8},
        {"L34M",9},
        {"M14N",10},
        {"C29D",11},
        {"D54E",12},
        {"E59F",13},
        {"F10G",14},
        {"G75H",15},
        {"W30X",16},
        {"S30T",17},
        {"T22U",18},
        {"U80V",19},
        {"V48W",20},
        {"Y78Z",21},
        {"I42J",22},
        {"J89K",23},
        {"K159k",24},
        {"H67I",25},
        {"P18Q",26},
        {"0y",27},
        {"1z",28},
        {"2a",29},
        {"3b",30},
        {"4c",31},
        {"5d",32},
        {"6e",33},
        {"7f",34},
        {"8g",35},
        {"9h",36},
        {"#i",37},
        {"@j",38},
        {"$k",39},
        {"!l",40},
        {"?m",41},
        {"&n",42},
        {"*o",43},
        {"=p",44},
        {"<q",45},
        {">r",46},
        {"Aw1ll",47},
        {"W8Wm3",48},
        {"P87p",49},
        {"A43a",50},
        {"S5s7",51},
        {"H67h",52},
        {"I48i",53},
        {"J89j",54},
        {"L90l",55},
        {"M12m",56},
        {"N54n",57},
        {"Q33q",58},
        {"T44t",59},
        {"D59d",60},
        {"B13b",61},
        {"C64c",62},
        {"K158k",63},
        {"E36e",64},
        {"F40f",65},
        {"G15g",66},
        {"R92r",67},
        {"V40v",68},
        {"U47u",69},
        {"X54x",70},
        {"O56o",71},
        {"Y96y",72},
        {"Z23z",73}
    };
    /// <summary>
    /// A separate static table with its own ordering; the same rules for unique keys and ordinal
    /// lookup apply as for ats.
    /// </summary>
    static Dictionary<string, int> atw = new Dictionary<string, int>()
    {
        {"A29N",0},
        {"B41O",1},
        {"C29D",2},
        {"Z93A",3},
        {"Q99R",4},
        {"D54E",5},
        {"E59F",6},
        {"K08L",7},
        {"N10O",8},
        {"O67P",9},
        {"L34M",10},
        {"M14N",11},
        {"R95S",12},
        {"W30X",13},
        {"S30T",14},
        {"Y78Z",15},
        {"G75H",16},
        {"F10G",17},
        {"T22U",18},
        {"Z22z",19},
        {"M80n",20},
        {"X65Z",21},
        {"J70j",22},
        {"F56f",23},
        {"U80V",24},
        {"C64c",25},
        {"P18Q",26},
        {"V48W",27},
        {"B13b",28},
        {"I42J",29},
        {"E36e",30},
        {"K158k",31},
        {"X1x",32},
        {"S5s7",33},
        {"W8Wm3",34},
        {"Q33q",35},
        {"Y0y",36},
        {"T44t",37},
        {"D59d",38},
        {"R92r",39},
        {"O56o",40},
        {"J89j",41},
        {"I48i",42},
        {"P87p",43},
        {"H67h",44},
        {"G15g",45},
        {"A43a",46},
        {"N54n",47},
        {"V40v",48},
        {"L90l",49},
        {"K159k",50},
        {"U47u",51},
        {"F40f",52},
        {"M12m",53}
    };
    /// <summary>
    /// Its keys partly overlap with ats but the values differ; for example "G15g" is 6 here and 65
    /// in ats.
    /// </summary>
    static Dictionary<string, int> atx = new Dictionary<string, int>()
    {
        {"A81a",0},
        {"B22b",1},
        {"C5c",2},
        {"D17d",3},
        {"E87e",4},
        {"F5f",5},
        {"G15g",6},
        {"H38h",7},
        {"I27i",8},
        {"J5j",9},
        {"K35k",10},
        {"L14l",11},
        {"M99m",12},
        {"N55n",13},
        {"O34o",14},
        {"P65p",15},
        {"Q15q",16},
        {"R16r",17},
        {"S103s",18},
        {"T36t",19},
        {"U5u",20},
        {"V20v",21},
        {"W37w",22},
        {"X50x",23},
        {"Y21y",24},
        {"Z62z",25},
        {"a28A",26},
        {"b24B",27},
        {"c20C",28},
        {"d35D",29},
        {"e32E",30},
        {"f15F",31},
        {"g31G",32},
        {"h5H",33},
        {"i37I",34},
        {"j5J",35},
        {"k13K",36},
        {"l23L",37},
        {"m15M",38},
        {"n19N",39},
        {"o16O",40},
        {"p24P",41},
        {"q14Q",42},
        {"r52R",43},
        {"s27S",44},
        {"t22T",45},
        {"u28U",46},
        {"v24V",47},
        {"w16W",48},
        {"x15X",49},
        {"y51Y",50},
        {"z28Z",51},
        {"0x",52},
        {"1y",53},
        {"2z",54},
        {"3a",55},
        {"4b",56},
        {"5c",57},
        {"6d",58},
        {"7e",59},
        {"8f",60},
        {"9g",61},
        {"#h",62},
        {"@i",63},
        {"$j",64},
        {"!k",65},
        {"?l",66},
        {"&m",67},
        {"*n",68},
        {"=o",69},
        {"<p",70},
        {">q",71},
        {"qA7q",72},
        {"cC3c",73}
    };
    /// <summary>
    /// A further static string-to-int table, built once and shared; its keys do not need to match
    /// those in the other tables.
    /// </summary>
    static Dictionary<string, int> aty = new Dictionary<string, int>()
    {
        {"A0a",0},
        {"B8b",1},
        {"C6c",2},
        {"D6d",3},
        {"E4e",4},
        {"F2f",5},
        {"G0g",6},
        {"H8h",7},
        {"I6i",8},
        {"J4j",9},
        {"K5k",10},
        {"L2l",11},
        {"M5m",12},
        {"N3n",13},
        {"O8o",14},
        {"P4p",15},
        {"Q3q",16},
        {"R6r",17},
        {"S8s",18},
        {"T0t",19},
        {"U6u",20},
        {"V5v",21},
        {"W5w",22},
        {"X1x",23},
        {"Y8y",24},
        {"Z5z",25},
        {"a5A",26},
        {"b0B",27},
        {"c9C",28},
        {"d6D",29},
        {"e5E",30},
        {"f9F",31},
        {"g8G",32},
        {"h3H",33},
        {"i2I",34},
        {"j6J",35},
        {"k5K",36},
        {"l8L",37},
        {"m0M",38},
        {"n3N",39},
        {"o7O",40},
        {"p6P",41},
        {"q3Q",42},
        {"r6R",43},
        {"s5S",44},
        {"t8T",45},
        {"u0U",46},
        {"v1V",47},
        {"w9W",48},
        {"x3X",49},
        {"y1Y",50},
        {"z4Z",51}
    };
    /// <summary>
    /// In C# source "\\5\\" is the three-character string made of a backslash, 5 and a backslash,
    /// so a lookup must pass single backslashes at run time. The key-uniqueness rule on Add applies
    /// here as it does for the other tables.
    /// </summary>
    static Dictionary<string, int> atz = new Dictionary<string, int>()
    {
        {"c9C",0},
        {"s2S",1},
        {"o4O",2},
        {"w6W",3},
        {"k8K",4},
        {"g5G",5},
        {"y7Y",6},
        {"_4_",7},
        {"!4!",8},
        {"m7M",9},
        {"|7|",10},
        {"~9~",11},
        {"d7D",12},
        {"p7P",13},
        {"x2X",14},
        {"k9K",15},
        {"h6H",16},
        {"_5_",17},
        {"u3U",18},
        {"%7%",19},
        {"}5}",20},
        {"l3L",21},
        {"i9I",22},
        {"t9T",23},
        {"n7N",24},
        {"f8F",25},
        {"q8Q",26},
        {"z4Z",27},
        {"W5w",28},
        {"P1p",29},
        {"#6#",30},
        {"S8s",31},
        {"I4i",32},
        {"K4k",33},
        {"V2v",34},
        {"O8o",35},
        {"j6J",36},
        {"+0+",37},
        {"D0d",38},
        {"A9a",39},
        {"E4e",40},
        {"T0t",41},
        {"A1a",42},
        {"N2n",43},
        {"r8R",44},
        {"M0m",44},
        {"e0E",46},
        {"F8f",47},
        {"L9l",48},
        {"b3B",49},
        {"z9Z",50},
        {"(5(",51},
        {"H4h",52},
        {"@0@",53},
        {"j7J",54},
        {"B9b",55},
        {"G5g",56},
        {"h4H",57},
        {"\\5\\",58},
        {"J9j",59},
        {"/5/",60},
        {"v2V",61},
        {"!3!",62},
        {"q2Q",63},
        {"K6k",64},
        {"C1c",65},
        {"e3E",66},
        {"]1]",67},
        {"f1F",68},
        {"a5A",69},
        {"$2$",70},
        {"<5<",71},
        {"d5D",72},
        {"M1m",73}
    };
    /// <summary>
    /// Reads and writes objectMultAgent.syncAngle directly, with no Network-prefixed setter.
    /// </summary>
    public int syncAngle
    {
        get
        {
            return objectMultAgent.syncAngle;
        }
        set
        {
            objectMultAgent.syncAngle = value;
        }
    }
    /// <summary>
    /// Unlike the properties around it, this one reads and writes through oma rather than
    /// objectMultAgent.
    /// </summary>
    public int influenceAngle
    {
        get
        {
            return oma.influenceAngle;
        }
        set
        {
            oma.influenceAngle = value;
        }
    }
    /// <summary>
    /// Passes straight through to objectMultAgent.multWalking in both directions.
    /// </summary>
    public bool multWalking
    {
        get
        {
            return objectMultAgent.multWalking;
        }
        set
        {
            objectMultAgent.multWalking = value;
        }
    }
    /// <summary>
    /// Reads agentName from objectMultAgent but writes through NetworkagentName, following the same
    /// pattern as playerUniqueID.
    /// </summary>
    public string agentName
    {
        get
        {
            return objectMultAgent.agentName;
        }
        set
        {
            objectMultAgent.NetworkagentName = value;
        }
    }
    /// <summary>
    /// The dead, knockedOut, sleeping, tripped, underWater and dancing states live on
    /// objectMultAgent, and their setters assign the plain member there.
    /// </summary>
    public bool dead
    {
        get
        {
            return objectMultAgent.dead;
        }
        set
        {
            objectMultAgent.dead = value;
        }
    }
    public bool knockedOut
    {
        get
        {
            return objectMultAgent.knockedOut;
        }
        set
        {
            objectMultAgent.knockedOut = value;
        }
    }
    public bool sleeping
    {
        get
        {
            return objectMultAgent.sleeping;
        }
        set
        {
            objectMultAgent.sleeping = value;
        }
    }
    public bool tripped
    {
        get
        {
            return objectMultAgent.tripped;
        }
        set
        {
            objectMultAgent.tripped = value;
        }
    }
    public bool underWater
    {
        get
        {
            return objectMultAgent.underWater;
        }
        set
        {
            objectMultAgent.underWater = value;
        }
    }
    public bool dancing
    {
        get
        {
            return objectMultAgent.dancing;
        }
        set
        {
            objectMultAgent.dancing = value;
        }
    }
    /// <summary>
    /// The arrested, fellInHole and disappeared states also pass through to objectMultAgent with
    /// plain assignment; fellInHoleLocal and the other local flags above are separate fields on the
    /// agent.
    /// </summary>
    public bool arrested
    {
        get
        {
            return objectMultAgent.arrested;
        }
        set
        {
            objectMultAgent.arrested = value;
        }
    }
    public bool fellInHole
    {
        get
        {
            return objectMultAgent.fellInHole;
        }
        set
        {
            objectMultAgent.fellInHole = value;
        }
    }
    public bool disappeared
    {
        get
        {
            return objectMultAgent.disappeared;
        }
        set
        {
            objectMultAgent.disappeared = value;
        }
    }
    /// <summary>
    /// Passes through to objectMultAgent, while previousMostRecentGoalByte above is a separate
    /// field kept on the agent.
    /// </summary>
    public int mostRecentGoalByte
    {
        get
        {
            return objectMultAgent.mostRecentGoalByte;
        }
        set
        {
            objectMultAgent.mostRecentGoalByte = value;
        }
    }
    /// <summary>
    /// An int passed through to objectMultAgent in both directions.
    /// </summary>
    public int playerColor
    {
        get
        {
            return objectMultAgent.playerColor;
        }
        set
        {
            objectMultAgent.playerColor = value;
        }
    }
    /// <summary>
    /// Reads the instance id from objectMultAgent and writes through NetworkassignedObjectRealID.
    /// It is stored separately from the assignedObjectReal field, so changing one does not update
    /// the other.
    /// </summary>
    public NetworkInstanceId assignedObjectRealID
    {
        get
        {
            return objectMultAgent.assignedObjectRealID;
        }
        set
        {
            objectMultAgent.NetworkassignedObjectRealID = value;
        }
    }
    /// <summary>
    /// A flag passed through to objectMultAgent with plain assignment.
    /// </summary>
    public bool isOperating
    {
        get
        {
            return objectMultAgent.isOperating;
        }
        set
        {
            objectMultAgent.isOperating = value;
        }
    }
    /// <summary>
    /// An int read from objectMultAgent.currentHealth and written through NetworkcurrentHealth. The
    /// float health field on the agent is separate storage.
    /// </summary>
    public int currentHealth
    {
        get
        {
            return objectMultAgent.currentHealth;
        }
        set
        {
            objectMultAgent.NetworkcurrentHealth = value;
        }
    }
}
