using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.Networking;


[NetworkSettings(channel = 3, sendInterval = 0.1f)]
public partial class PlayfieldObject : MonoBehaviour
{
    /// <summary>
    /// Key of this object in gc.playfieldObjectDic, taken from gc.UIDCount in Awake; RevertAllVars
    /// does not reset it, so a recycled object keeps the same key.
    /// </summary>
    public int UID;
    /// <summary>
    /// Labels of the buttons offered while an agent interacts. ShowObjectButtons hands this list to
    /// the GUI together with buttonsExtra and buttonPrices, and DetermineButtons clears all three
    /// at once.
    /// </summary>
    public List<string> buttons = new List<string>();
    public List<string> buttonsExtra = new List<string>();
    public List<int> buttonPrices = new List<int>();
    public bool mouseable = true;
    public int curChunk;
    public int curOwnerTile;
    /// <summary>
    /// Chunk the object started in, when known. DestroyKeyItem reads its description, and falls
    /// back to searching gc.loadLevel.levelChunks by startingChunk when this is null.
    /// </summary>
    public Chunk startingChunkReal;
    public bool hasStartingChunkReal;
    public string chunkFunctionType;
    public string scenarioChoice;
    /// <summary>
    /// Net ID used to name this object in commands and RPCs such as CmdInteractFar, CmdStopInteract
    /// and the chest and quest-marker RPCs; RevertAllVars sets it to NetworkInstanceId.Invalid.
    /// </summary>
    public NetworkInstanceId objectNetID;
    /// <summary>
    /// Fallback name store. The objectName getter returns it when the generic component cannot be
    /// read, and the setter writes it when the hole or generic component cannot be written.
    /// </summary>
    public string objectName2;
    public float timer = -1f;
    /// <summary>
    /// Toggled only by FakeSetActive and FakeSetInactive in this class.
    /// </summary>
    public bool fakeActive;
    /// <summary>
    /// Divisor applied to an observer's LOSRange in FindDamage and EnslaveAnnoy: with LOSRange 10 a
    /// value of 2 limits the seeing distance to 5, while the default 1 leaves it at 10.
    /// </summary>
    public float hardToSeeFromDistance = 1f;
    public bool immediateInteractions;
    /// <summary>
    /// When true, StopInteraction does not turn the agent to face this object.
    /// </summary>
    public bool justInteractedImmediate;
    public NetworkVisibility networkVisibility;

    public NetworkIdentity networkIdentity;
    public ObjectMult objectMult;
    public ObjectMultExtra objectMultExtra;
    public ObjectMultExtraVars objectMultExtraVars;
    public ObjectMultUnreliable objectMultUnreliable;
    public ObjectMultReliableFragmented objectMultReliableFragmented;
    public ObjectMultObject objectMultObject;
    public ObjectMultItem objectMultItem;
    public ObjectMultPlayfield objectMultPlayfield;
    public ObjectMultAgent objectMultAgent;

    /// <summary>
    /// Per-kind network components cached in Awake. Each shared property below reads only the one
    /// chosen by the is* flags and ignores the others.
    /// </summary>
    public ObjectMultObject ora;
    public ObjectMultAgent oma;
    public ObjectMultItem oia;
    public ObjectMultFire ofa;
    public ObjectMultGas osa;
    public ObjectMultHole oha;
    public ObjectMultGeneric oga;

    public InvDatabase playerInvDatabase;
    public InvDatabase objectInvDatabase;
    public InvDatabase agentInvDatabase;
    public InvDatabase specialInvDatabase;
    public GameObject specialInvDatabasePrefab;
    public MainGUI mainGUI;
    public WorldSpaceGUI worldSpaceGUI;
    public PlayfieldObjectInteractions playfieldObjectInteractions;
    public int buttonsBeforePush;
    public GraphUpdateScene graphUpdateScene;
    public Shader defaultShader;
    public NetworkTransform networkTransform;
    public NetworkTransformMod networkTransformMod;
    public Smooth.SmoothSync smoothSync;
    public ParticleEffect particleEffect;
    public bool particleEffectGetsDeattached;
    public bool particleEffectAttached;
    public bool dontDestroyOnLevelEnd;
    public GameController gc;
    public GameResources gr;
    public Transform tr;
    public Rigidbody2D rb;
    public GameObject go;
    public tk2dSprite spr;
    public Transform sprTr;
    public ObjectSprite objectSprite;
    public Danger danger;
    public AudioSource audioSource;
    public GameObject soundHelper;
    public Fire fire;
    public Fire destroyedByFire;
    public LightReal lightReal;
    public LightReal lightRealSpecial;
    public LightTemp lightTemp;
    public QuestMarker questObjectMarker;
    public QuestMarker nonQuestObjectMarker;
    public QuestMarker homeBaseMarker;
    public Agent counterAgent;
    public PlayfieldObject knockedByObject;
    public Agent commander;
    public string description;
    public Vector2 curPosition;
    public Vector3 originalLocation;
    public Vector3 observeLocation;
    public Quaternion tickEndRotation;
    public Color defaultColor;
    public string playfieldObjectType;
    public Agent interactingAgent;
    public TalkText talkText;
    /// <summary>
    /// Recreated with four entries by both Awake and RevertAllVars, like visibleToMultPlayer.
    /// </summary>
    public ObjectInfo[] objectInfo;
    public bool showingObjectInfo;
    public StateIndicator stateIndicator;
    public bool[] visibleToMultPlayer;
    public bool simpleObject;
    public bool tempNoInteractions;
    public bool tempNoMeleeHits;
    public bool notRealObject;
    public bool bulletsCanPass;
    public bool meleeCanPass;
    public bool blocksView;
    public string hazardType;
    public bulletStatus bulletType;
    public float observeDistance;
    public bool important;
    public bool chestReal;
    public float aimAtAngle;
    public float aimAtDistance;
    public bool spawnChanceSpecial;
    public bool dontSpawn;
    public bool burnt;
    public bool makeObjectsHaveColliders;
    public bool hasInteracted;
    public bool rogueVisionInvisible;
    public bool rogueVisionUseFar;
    public bool rogueVisionSeen;
    public bool lowInteractionPriority;
    public string ambientAudio;
    public bool specialCaseAmbient;
    public bool hasDanger;
    public bool dangerWasEnabled;
    public bool hasTalkText;
    public bool hackingToolUsed;
    public bool hiredHackerHacking;
    public bool justStoppedOperating;
    public bool spawnedExplosion;
    public int hasStatusText;
    public bool nonLethal;
    public bool buttonsHaveTooltips;
    public byte lightAlpha;
    public int extraVar;
    public int questTrigger;
    public GameObject audioObject;
    /// <summary>
    /// Final damage of the last FindDamage call against this target, written on the damaged agent
    /// or ObjectReal outside test runs.
    /// </summary>
    public int damagedAmount;
    /// <summary>
    /// Shotgun damage banked by FindDamage during a tick; TickEndDamage applies the sum in one call
    /// and then resets it to 0.
    /// </summary>
    public int tickEndDamage;
    /// <summary>
    /// Stored alongside the banked damage; when it is true TickEndAftermath skips the knockback.
    /// </summary>
    public bool tickEndDamageFromClient;
    /// <summary>
    /// Added to the ObjectReal's damageTotal in the shotgun threshold check of TickEndDamage and
    /// reset to 0 at the end of every TickEndDamage call.
    /// </summary>
    public int damageThisTick;
    /// <summary>
    /// Last damager whose hit was banked. FindDamage checks its bulletType to decide whether
    /// another shotgun pellet may be banked, and TickEndDamage passes it on as the damage source.
    /// </summary>
    public PlayfieldObject tickEndObject;
    public Bullet tickEndBullet;
    /// <summary>
    /// When set, TickEndDamage runs the shotgun threshold check, treating this object as an
    /// ObjectReal, and then clears it.
    /// </summary>
    public bool shotgunHitsThisTick;
    public float recentlyKnockedBack;
    public bool importantToClient;
    public bool onCamera;
    public bool wasOnCamera;
    public bool tempRun;
    public bool hasOptionalQuest;
    /// <summary>
    /// Typed references to this object as its subclass; FindDamage and the destroy methods use the
    /// one matching the is* flags.
    /// </summary>
    public bool noAngerOnHit;
    public Agent playfieldObjectAgent;
    public ObjectReal playfieldObjectReal;
    public Item playfieldObjectItem;
    public Bullet playfieldObjectBullet;
    public Melee playfieldObjectMelee;
    public Noise playfieldObjectNoise;
    public Explosion playfieldObjectExplosion;
    public Fire playfieldObjectFire;
    public Gas playfieldObjectGas;
    /// <summary>
    /// Kind flags. In the shared properties the first true one in the order Agent, ObjectReal, Item
    /// or Wreckage, Fire, Gas, Hole picks the backing component; the damage and destroy code also
    /// branches on them.
    /// </summary>
    public bool isAgent;
    public bool isItem;
    public bool isWreckage;
    public bool isObjectReal;
    public bool isBullet;
    public bool isMelee;
    public bool isNoise;
    public bool isExplosion;
    public bool isFire;
    public bool isGas;
    public bool isHole;
    /// <summary>
    /// Read by OnDestroy: when either flag is set on an ObjectReal, the object is not taken out of
    /// its ObjectRealPool.
    /// </summary>
    public bool dontRecycleOrDestroy;
    public bool mustDestroyNotRecycle;
    public bool hasObjectAgentFire;
    public bool hasWallFire;
    public Fire objectAgentFire;
    public bool isQuestObject;
    public bool isBigQuestObject;
    public string bigQuestType;
    public bool noBigQuestMarker;
    public bool showBigQuestMarker;
    public bool bigQuestMarkerAlwaysSeen;
    public bool doSmoothSync;
    /// <summary>
    /// Set for half a second by ServerSaysStopOperating. The Operating loop stops when it sees it
    /// and clears it on exit.
    /// </summary>
    public bool serverSaysStopOperating;
    public bool hasSpecialInvDatabase;
    public bool dontPlayMultAudio;
    /// <summary>
    /// When true, HideChest and HideNPCChest close the whole inventory rather than only the chest
    /// panel.
    /// </summary>
    public bool exitingRange;
    protected bool noMoreObjectActions;
    /// <summary>
    /// Guards RemoveObjectRealLate. Both DestroyMe and DestroyObjectExtras start that coroutine for
    /// an ObjectReal, and the flag lets only the first run its body until it finishes.
    /// </summary>
    private bool removingObjectRealLate;
    /// <summary>
    /// State of the current Operating run, namely who operates, with which item and under which bar
    /// label; all three are set when Operating starts.
    /// </summary>
    public Agent operatingAgent;
    public InvItem operatingItem;
    public string operatingBarType;
    /// <summary>
    /// Fixed steps counted by Operating; the cancel paths set it to 50 and the end of the run sets
    /// it back to 0.
    /// </summary>
    private int firstTicks;
    /// <summary>
    /// Seconds elapsed in the current Operating run. StopInteraction refuses to end a local
    /// player's operation while this is 0.8 or less, unless justStoppedOperating is set.
    /// </summary>
    private float timeOperating;
    /// <summary>
    /// True for a single frame after FinishedOperating is called.
    /// </summary>
    public bool justFinishedOperating;
    /// <summary>
    /// While true, which TempNoOperating arranges for one frame, a new Operating run ends at once.
    /// </summary>
    public bool tempNoOperating;
    /// <summary>
    /// Seconds left on the countdown driven by TimeCountdown; -1 means that no countdown is
    /// running.
    /// </summary>
    public int timeCountdownClock;
    public List<string> potentialQuestTypes = new List<string>();
    /// <summary>
    /// Lets TickEndAftermath and TickEndDamage shake the screen and spawn blood. StopTickEndShakes
    /// turns it off for three frames after each aftermath, so several hits in a row shake only
    /// once.
    /// </summary>
    private bool tickEndShakes = true;

    /// <summary>
    /// Name of the object, read from the ObjectMult component chosen by the is* flags in the order
    /// Agent, ObjectReal, Item or Wreckage, Fire, Gas, Hole, then generic. Because the first match
    /// wins, an object with both isAgent and isObjectReal set reads the agent component.
    /// </summary>
    public string objectName
    {
        get
        {
            if (isAgent)
            {
                return oma.objectName;
            }
            else if (isObjectReal)
            {
                return ora.objectName;
            }
            else if (isItem || isWreckage)
            {
                return oia.objectName;
            }
            else if (isFire)
            {
                return ofa.objectName;
            }
            else if (isGas)
            {
                return osa.objectName;
            }
            else if (isHole)
            {
                // When the hole component cannot be read, for instance because it is missing, the
                // getter reports the fixed name Hole instead of throwing.
                try
                {
                    return oha.objectName;
                }
                catch
                {
                    return "Hole";
                }
            }
            else
            {
                // Any other kind tries the generic component and falls back to objectName2 if that
                // access throws.
                try
                {
                    return oga.objectName;
                }
                catch
                {
                    return objectName2;
                }
            }
        }
        // Writes through the Network-prefixed setter of the same component the getter reads. When
        // the hole or generic component cannot be written the value goes to objectName2; a generic
        // object then reads it back, while a hole still reports Hole.
        set
        {
            if (isAgent)
            {
                oma.NetworkobjectName = value;
            }
            else if (isObjectReal)
            {
                ora.NetworkobjectName = value;
            }
            else if (isItem || isWreckage)
            {
                oia.NetworkobjectName = value;
            }
            else if (isFire)
            {
                ofa.NetworkobjectName = value;
            }
            else if (isGas)
            {
                osa.NetworkobjectName = value;
            }
            else if (isHole)
            {
                try
                {
                    oha.NetworkobjectName = value;
                }
                catch
                {
                    objectName2 = value;
                }
            }
            else
            {
                try
                {
                    oga.NetworkobjectName = value;
                }
                catch
                {
                    objectName2 = value;
                }
            }
        }
    }



    /// <summary>
    /// Quest number on the backing component. Unlike objectName there is no fallback, so a hole or
    /// generic object without its component throws here.
    /// </summary>
    public int questNum
    {
        get
        {
            if (isAgent)
            {
                return oma.questNum;
            }
            else if (isObjectReal)
            {
                return ora.questNum;
            }
            else if (isItem || isWreckage)
            {
                return oia.questNum;
            }
            else if (isFire)
            {
                return ofa.questNum;
            }
            else if (isGas)
            {
                return osa.questNum;
            }
            else if (isHole)
            {
                return oha.questNum;
            }
            else
            {
                return oga.questNum;
            }
        }
        // Writes the component field directly, not through a Network-prefixed setter as
        // objectName, startingChunkRealDescription and startingPosition do.
        set
        {
            if (isAgent)
            {
                oma.questNum = value;
            }
            else if (isObjectReal)
            {
                ora.questNum = value;
            }
            else if (isItem || isWreckage)
            {
                oia.questNum = value;
            }
            else if (isFire)
            {
                ofa.questNum = value;
            }
            else if (isGas)
            {
                osa.questNum = value;
            }
            else if (isHole)
            {
                oha.questNum = value;
            }
            else
            {
                oga.questNum = value;
            }
        }
    }

    /// <summary>
    /// Same dispatch as questNum. RevertAllVars and RecycleAwake set it to true.
    /// </summary>
    public bool functional
    {
        get
        {
            if (isAgent)
            {
                return oma.functional;
            }
            else if (isObjectReal)
            {
                return ora.functional;
            }
            else if (isItem || isWreckage)
            {
                return oia.functional;
            }
            else if (isFire)
            {
                return ofa.functional;
            }
            else if (isGas)
            {
                return osa.functional;
            }
            else if (isHole)
            {
                return oha.functional;
            }
            else
            {
                return oga.functional;
            }
        }
        set
        {
            if (isAgent)
            {
                oma.functional = value;
            }
            else if (isObjectReal)
            {
                ora.functional = value;
            }
            else if (isItem || isWreckage)
            {
                oia.functional = value;
            }
            else if (isFire)
            {
                ofa.functional = value;
            }
            else if (isGas)
            {
                osa.functional = value;
            }
            else if (isHole)
            {
                oha.functional = value;
            }
            else
            {
                oga.functional = value;
            }
        }
    }

    /// <summary>
    /// Same dispatch as questNum; RevertAllVars sets it back to false.
    /// </summary>
    public bool hackable
    {
        get
        {
            if (isAgent)
            {
                return oma.hackable;
            }
            else if (isObjectReal)
            {
                return ora.hackable;
            }
            else if (isItem || isWreckage)
            {
                return oia.hackable;
            }
            else if (isFire)
            {
                return ofa.hackable;
            }
            else if (isGas)
            {
                return osa.hackable;
            }
            else if (isHole)
            {
                return oha.hackable;
            }
            else
            {
                return oga.hackable;
            }
        }
        set
        {
            if (isAgent)
            {
                oma.hackable = value;
            }
            else if (isObjectReal)
            {
                ora.hackable = value;
            }
            else if (isItem || isWreckage)
            {
                oia.hackable = value;
            }
            else if (isFire)
            {
                ofa.hackable = value;
            }
            else if (isGas)
            {
                osa.hackable = value;
            }
            else if (isHole)
            {
                oha.hackable = value;
            }
            else
            {
                oga.hackable = value;
            }
        }
    }

    /// <summary>
    /// Same dispatch as questNum; RevertAllVars sets it back to true.
    /// </summary>
    public bool interactable
    {
        get
        {
            if (isAgent)
            {
                return oma.interactable;
            }
            else if (isObjectReal)
            {
                return ora.interactable;
            }
            else if (isItem || isWreckage)
            {
                return oia.interactable;
            }
            else if (isFire)
            {
                return ofa.interactable;
            }
            else if (isGas)
            {
                return osa.interactable;
            }
            else if (isHole)
            {
                return oha.interactable;
            }
            else
            {
                return oga.interactable;
            }
        }
        set
        {
            if (isAgent)
            {
                oma.interactable = value;
            }
            else if (isObjectReal)
            {
                ora.interactable = value;
            }
            else if (isItem || isWreckage)
            {
                oia.interactable = value;
            }
            else if (isFire)
            {
                ofa.interactable = value;
            }
            else if (isGas)
            {
                osa.interactable = value;
            }
            else if (isHole)
            {
                oha.interactable = value;
            }
            else
            {
                oga.interactable = value;
            }
        }
    }

    /// <summary>
    /// Set by Interact and InteractFar and cleared by StopInteraction. DestroyAgentExtras also
    /// clears it on every object or agent whose interacting player is being removed.
    /// </summary>
    public bool someoneInteracting
    {
        get
        {
            if (isAgent)
            {
                return oma.someoneInteracting;
            }
            else if (isObjectReal)
            {
                return ora.someoneInteracting;
            }
            else if (isItem || isWreckage)
            {
                return oia.someoneInteracting;
            }
            else if (isFire)
            {
                return ofa.someoneInteracting;
            }
            else if (isGas)
            {
                return osa.someoneInteracting;
            }
            else if (isHole)
            {
                return oha.someoneInteracting;
            }
            else
            {
                return oga.someoneInteracting;
            }
        }
        set
        {
            if (isAgent)
            {
                oma.someoneInteracting = value;
            }
            else if (isObjectReal)
            {
                ora.someoneInteracting = value;
            }
            else if (isItem || isWreckage)
            {
                oia.someoneInteracting = value;
            }
            else if (isFire)
            {
                ofa.someoneInteracting = value;
            }
            else if (isGas)
            {
                osa.someoneInteracting = value;
            }
            else if (isHole)
            {
                oha.someoneInteracting = value;
            }
            else
            {
                oga.someoneInteracting = value;
            }
        }
    }

    /// <summary>
    /// Same dispatch as questNum; MakeChestNonInteractable sets it to true once a chest has been
    /// emptied.
    /// </summary>
    public bool noHighlighting
    {
        get
        {
            if (isAgent)
            {
                return oma.noHighlighting;
            }
            else if (isObjectReal)
            {
                return ora.noHighlighting;
            }
            else if (isItem || isWreckage)
            {
                return oia.noHighlighting;
            }
            else if (isFire)
            {
                return ofa.noHighlighting;
            }
            else if (isGas)
            {
                return osa.noHighlighting;
            }
            else if (isHole)
            {
                return oha.noHighlighting;
            }
            else
            {
                return oga.noHighlighting;
            }
        }
        set
        {
            if (isAgent)
            {
                oma.noHighlighting = value;
            }
            else if (isObjectReal)
            {
                ora.noHighlighting = value;
            }
            else if (isItem || isWreckage)
            {
                oia.noHighlighting = value;
            }
            else if (isFire)
            {
                ofa.noHighlighting = value;
            }
            else if (isGas)
            {
                osa.noHighlighting = value;
            }
            else if (isHole)
            {
                oha.noHighlighting = value;
            }
            else
            {
                oga.noHighlighting = value;
            }
        }
    }

    /// <summary>
    /// Chunk ID the object started in. DestroyKeyItem matches keys against it and uses it to look
    /// up the chunk description when startingChunkReal is null.
    /// </summary>
    public int startingChunk
    {
        get
        {
            if (isAgent)
            {
                return oma.startingChunk;
            }
            else if (isObjectReal)
            {
                return ora.startingChunk;
            }
            else if (isItem || isWreckage)
            {
                return oia.startingChunk;
            }
            else if (isFire)
            {
                return ofa.startingChunk;
            }
            else if (isGas)
            {
                return osa.startingChunk;
            }
            else if (isHole)
            {
                return oha.startingChunk;
            }
            else
            {
                return oga.startingChunk;
            }
        }
        set
        {
            if (isAgent)
            {
                oma.startingChunk = value;
            }
            else if (isObjectReal)
            {
                ora.startingChunk = value;
            }
            else if (isItem || isWreckage)
            {
                oia.startingChunk = value;
            }
            else if (isFire)
            {
                ofa.startingChunk = value;
            }
            else if (isGas)
            {
                osa.startingChunk = value;
            }
            else if (isHole)
            {
                oha.startingChunk = value;
            }
            else
            {
                oga.startingChunk = value;
            }
        }
    }

    /// <summary>
    /// Sector the object started in; DestroyKeyItem matches a key by sector only when this value is
    /// not 0.
    /// </summary>
    public int startingSector
    {
        get
        {
            if (isAgent)
            {
                return oma.startingSector;
            }
            else if (isObjectReal)
            {
                return ora.startingSector;
            }
            else if (isItem || isWreckage)
            {
                return oia.startingSector;
            }
            else if (isFire)
            {
                return ofa.startingSector;
            }
            else if (isGas)
            {
                return osa.startingSector;
            }
            else if (isHole)
            {
                return oha.startingSector;
            }
            else
            {
                return oga.startingSector;
            }
        }
        set
        {
            if (isAgent)
            {
                oma.startingSector = value;
            }
            else if (isObjectReal)
            {
                ora.startingSector = value;
            }
            else if (isItem || isWreckage)
            {
                oia.startingSector = value;
            }
            else if (isFire)
            {
                ofa.startingSector = value;
            }
            else if (isGas)
            {
                osa.startingSector = value;
            }
            else if (isHole)
            {
                oha.startingSector = value;
            }
            else
            {
                oga.startingSector = value;
            }
        }
    }

    /// <summary>
    /// When an ObjectReal is the damager, FindDamage uses its value as the base damage.
    /// </summary>
    public int hazardDamage
    {
        get
        {
            if (isAgent)
            {
                return oma.hazardDamage;
            }
            else if (isObjectReal)
            {
                return ora.hazardDamage;
            }
            else if (isItem || isWreckage)
            {
                return oia.hazardDamage;
            }
            else if (isFire)
            {
                return ofa.hazardDamage;
            }
            else if (isGas)
            {
                return osa.hazardDamage;
            }
            else if (isHole)
            {
                return oha.hazardDamage;
            }
            else
            {
                return oga.hazardDamage;
            }
        }
        set
        {
            if (isAgent)
            {
                oma.hazardDamage = value;
            }
            else if (isObjectReal)
            {
                ora.hazardDamage = value;
            }
            else if (isItem || isWreckage)
            {
                oia.hazardDamage = value;
            }
            else if (isFire)
            {
                ofa.hazardDamage = value;
            }
            else if (isGas)
            {
                osa.hazardDamage = value;
            }
            else if (isHole)
            {
                oha.hazardDamage = value;
            }
            else
            {
                oga.hazardDamage = value;
            }
        }
    }

    /// <summary>
    /// Description of the starting chunk. determineMoneyCost compares an agent's value with
    /// MovieTheater to raise a Clerk's prices.
    /// </summary>
    public string startingChunkRealDescription
    {
        get
        {
            if (isAgent)
            {
                return oma.startingChunkRealDescription;
            }
            else if (isObjectReal)
            {
                return ora.startingChunkRealDescription;
            }
            else if (isItem || isWreckage)
            {
                return oia.startingChunkRealDescription;
            }
            else if (isFire)
            {
                return ofa.startingChunkRealDescription;
            }
            else if (isGas)
            {
                return osa.startingChunkRealDescription;
            }
            else if (isHole)
            {
                return oha.startingChunkRealDescription;
            }
            else
            {
                return oga.startingChunkRealDescription;
            }
        }
        set
        {
            if (isAgent)
            {
                oma.NetworkstartingChunkRealDescription = value;
            }
            else if (isObjectReal)
            {
                ora.NetworkstartingChunkRealDescription = value;
            }
            else if (isItem || isWreckage)
            {
                oia.NetworkstartingChunkRealDescription = value;
            }
            else if (isFire)
            {
                ofa.NetworkstartingChunkRealDescription = value;
            }
            else if (isGas)
            {
                osa.NetworkstartingChunkRealDescription = value;
            }
            else if (isHole)
            {
                oha.NetworkstartingChunkRealDescription = value;
            }
            else
            {
                oga.NetworkstartingChunkRealDescription = value;
            }
        }
    }

    /// <summary>
    /// Starting position; the setter goes through the Network-prefixed setter, like objectName.
    /// </summary>
    public Vector2 startingPosition
    {
        get
        {
            if (isAgent)
            {
                return oma.startingPosition;
            }
            else if (isObjectReal)
            {
                return ora.startingPosition;
            }
            else if (isItem || isWreckage)
            {
                return oia.startingPosition;
            }
            else if (isFire)
            {
                return ofa.startingPosition;
            }
            else if (isGas)
            {
                return osa.startingPosition;
            }
            else if (isHole)
            {
                return oha.startingPosition;
            }
            else
            {
                return oga.startingPosition;
            }
        }
        set
        {
            if (isAgent)
            {
                oma.NetworkstartingPosition = value;
            }
            else if (isObjectReal)
            {
                ora.NetworkstartingPosition = value;
            }
            else if (isItem || isWreckage)
            {
                oia.NetworkstartingPosition = value;
            }
            else if (isFire)
            {
                ofa.NetworkstartingPosition = value;
            }
            else if (isGas)
            {
                osa.NetworkstartingPosition = value;
            }
            else if (isHole)
            {
                oha.NetworkstartingPosition = value;
            }
            else
            {
                oga.NetworkstartingPosition = value;
            }
        }
    }


    /// <summary>
    /// Returns the shared state to the values a reused object needs, so a recycled object starts
    /// clean. It leaves UID, the cached components and the is* flags untouched, and the shared
    /// properties rely on those to find their backing component. Lists and arrays are replaced with
    /// new instances rather than cleared, so anything still holding the old ones keeps their
    /// contents.
    /// </summary>
    public virtual void RevertAllVars()
    {
        curChunk = 0;
        curOwnerTile = 0;
        startingChunkReal = null;
        hasStartingChunkReal = false;
        chunkFunctionType = "";
        scenarioChoice = "";
        // Fetched here so the objectMultPlayfield.RevertAllVars call at the end can run even when
        // Awake did not cache the reference.
        if (objectMultPlayfield == null)
            { objectMultPlayfield = GetComponent<ObjectMultPlayfield> (); }
        objectNetID = NetworkInstanceId.Invalid;
        // The objectName setter throws for an agent, ObjectReal, item, fire or gas whose backing
        // component is missing, so the reset is wrapped to let the remaining resets run.
        try
        {
            objectName = "";
        }
        catch
        {
        }
        // These assignments go through the dispatch properties, so they reset fields on the
        // backing ObjectMult component rather than on this class.
        functional = true;
        hackable = false;
        interactable = true;
        startingChunk = 0;
        startingChunkRealDescription = "";
        startingSector = 0;
        startingPosition = Vector2.zero;
        hazardDamage = 0;
        someoneInteracting = false;
        noHighlighting = false;
        fakeActive = false;
        immediateInteractions = false;
        justInteractedImmediate = false;
        playerInvDatabase = null;
        buttons = new List<string>();
        buttonsExtra = new List<string>();
        buttonPrices = new List<int>();
        buttonsBeforePush = 0;
        defaultShader = null;
        particleEffect = null;
        particleEffectGetsDeattached = false;
        particleEffectAttached = false;
        dontDestroyOnLevelEnd = false;
        danger = null;
        audioSource = null;
        soundHelper = null;
        fire = null;
        destroyedByFire = null;
        lightRealSpecial = null;
        lightTemp = null;
        questObjectMarker = null;
        nonQuestObjectMarker = null;
        homeBaseMarker = null;
        counterAgent = null;
        knockedByObject = null;
        commander = null;
        originalLocation = Vector3.zero;
        description = "";
        interactingAgent = null;
        talkText = null;
        objectInfo = new ObjectInfo[4];
        showingObjectInfo = false;
        stateIndicator = null;
        visibleToMultPlayer = new bool[4];
        mouseable = true;
        simpleObject = false;
        tempNoInteractions = false;
        tempNoMeleeHits = false;
        bulletsCanPass = false;
        meleeCanPass = false;
        blocksView = false;
        hazardType = "";
        bulletType = bulletStatus.None;
        observeDistance = 0;
        observeLocation = Vector3.zero;
        timer = -1;
        important = false;
        chestReal = false;
        aimAtAngle = 0;
        aimAtDistance = 0;
        spawnChanceSpecial = false;
        dontSpawn = false;
        burnt = false;
        hardToSeeFromDistance = 1f;
        makeObjectsHaveColliders = false;
        hasInteracted = false;
        rogueVisionInvisible = false;
        rogueVisionUseFar = false;
        rogueVisionSeen = false;
        lowInteractionPriority = false;
        specialCaseAmbient = false;
        curPosition = Vector2.zero;
        hasDanger = false;
        dangerWasEnabled = false;
        hasTalkText = false;
        hackingToolUsed = false;
        hiredHackerHacking = false;
        justStoppedOperating = false;
        spawnedExplosion = false;
        hasStatusText = 0;
        nonLethal = false;
        buttonsHaveTooltips = false;
        lightAlpha = 0;
        extraVar = 0;
        questTrigger = 0;
        audioObject = null;
        damagedAmount = 0;
        tickEndDamage = 0;
        tickEndDamageFromClient = false;
        damageThisTick = 0;
        tickEndObject = null;
        tickEndBullet = null;
        tickEndRotation = Quaternion.identity;
        shotgunHitsThisTick = false;
        recentlyKnockedBack = 0;
        onCamera = false;
        wasOnCamera = false;
        tempRun = false;
        hasOptionalQuest = false;
        noAngerOnHit = false;
        potentialQuestTypes = new List<string>();
        noMoreObjectActions = false;
        removingObjectRealLate = false;
        operatingAgent = null;
        operatingItem = null;
        operatingBarType = "";
        firstTicks = 0;
        justFinishedOperating = false;
        // -1 means no countdown, the value TimeCountdown checks before it ticks.
        timeCountdownClock = -1;
        tickEndShakes = false;
        hasObjectAgentFire = false;
        hasWallFire = false;
        objectAgentFire = null;
        isQuestObject = false;
        isBigQuestObject = false;
        noBigQuestMarker = false;
        bigQuestType = "";
        serverSaysStopOperating = false;
        dontPlayMultAudio = false;
        // The playfield network component resets its own state last, after this object's fields.
        if (objectMultPlayfield != null)
        {
            objectMultPlayfield.RevertAllVars();
        }
        exitingRange = false;
    }

    /// <summary>
    /// Caches the GameController, its resources and every network and ObjectMult component,
    /// registers the object under a new UID and finds the sprite among the children. The shared
    /// properties depend on the ObjectMult references cached here.
    /// </summary>
    protected virtual void Awake()

    {
        gc = GameController.gameController;
        gr = gc.gameResources;
        objectMult = GetComponent<ObjectMult>();
        objectMultExtra = GetComponent<ObjectMultExtra>();
        objectMultExtraVars = GetComponent<ObjectMultExtraVars>();
        objectMultUnreliable = GetComponent<ObjectMultUnreliable>();
        objectMultReliableFragmented = GetComponent<ObjectMultReliableFragmented>();
        objectMultPlayfield = GetComponent<ObjectMultPlayfield>();
        objectMultAgent = GetComponent<ObjectMultAgent>();
        networkTransform = GetComponent<NetworkTransform>();
        networkTransformMod = GetComponent<NetworkTransformMod>();
        smoothSync = GetComponent<Smooth.SmoothSync>();
        networkVisibility = GetComponent<NetworkVisibility>();
        networkIdentity = GetComponent<NetworkIdentity>();
        oma = GetComponent<ObjectMultAgent>();
        ora = GetComponent<ObjectMultObject>();
        oia = GetComponent<ObjectMultItem>();
        ofa = GetComponent<ObjectMultFire>();
        osa = GetComponent<ObjectMultGas>();
        oha = GetComponent<ObjectMultHole>();
        oga = GetComponent<ObjectMultGeneric>();
        // In single player the network transform components are switched off so that they do not
        // move the transform.
        if (!gc.multiplayerMode)
        {
            if (networkTransform != null)
            {
                networkTransform.enabled = false;
            }
            if (networkTransformMod != null)
            {
                networkTransformMod.enabled = false;
            }
        }
        importantToClient = true;
        if (mainGUI == null)
            { mainGUI = gc.mainGUI; }
        if (worldSpaceGUI == null)
            { worldSpaceGUI = gc.worldSpaceGUI; }
        // Post-increment: with UIDCount at 41 this object gets UID 41 and the counter moves to 42.
        UID = gc.UIDCount++;
        // Objects named DummyAgent or containing BackupAgent are left out of the dictionary.
        // Dictionary.Add throws on a key already present, so every registered UID must be unused.
        if (this.name != "DummyAgent" && !this.name.Contains("BackupAgent"))
        {
            gc.playfieldObjectDic.Add(this.UID, this);
        }
        go = gameObject;

        tr = transform;
        rb = GetComponent<Rigidbody2D>();
        objectInfo = new ObjectInfo[4];
        visibleToMultPlayer = new bool[4];
        // A client that has finished loading asks its player agent to refresh the glow whenever a
        // new object appears.
        if (!gc.serverPlayer && gc.loadComplete)
        {
            gc.playerAgent.glowDirty = true;
        }
        playfieldObjectInteractions = new PlayfieldObjectInteractions();
        defaultColor = Color.white;
        // Most objects keep their sprite on child 0. An object without children throws here and
        // keeps spr, sprTr and objectSprite null; the catch lets Awake go on.
        try
        {
            sprTr = tr.GetChild(0).transform;
            spr = tr.GetChild(0).GetComponent<tk2dSprite>();
            objectSprite = tr.GetChild(0).GetComponent<ObjectSprite>();
        }
        catch
        {
        }
        try
        {
            // An ObjectReal whose sprite sits one level deeper takes it from the grandchild, but
            // only when child 0 yielded none.
            if (CompareTag("ObjectReal") && base.transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>() != null)
            {
                if (spr == null)
                    spr = base.transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
            }

            // Agents take the sprite, its transform and its ObjectSprite from the grandchild,
            // overwriting whatever child 0 gave.
            if (CompareTag("Agent"))
            {
                sprTr = tr.GetChild(0).transform.GetChild(0).transform;
                spr = tr.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
                objectSprite = tr.GetChild(0).transform.GetChild(0).GetComponent<ObjectSprite>();
            }
        }
        catch
        {
        }
        // GetComponent returns null when the component is absent, so graphUpdateScene may remain
        // null.
        try
        {
            graphUpdateScene = GetComponent<GraphUpdateScene>();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Run when a pooled object is reused, in place of the full Awake setup. It only restores
    /// functional and asks a loaded client to refresh its player's glow.
    /// </summary>
    public virtual void RecycleAwake()
    {
        functional = true;
        if (!gc.serverPlayer && gc.loadComplete)
        {
            gc.playerAgent.glowDirty = true;
        }
    }

    // Run when the agent interacts with the object
    public virtual void Interact(Agent agent)
    {
        // Records the agent, marks the object as interacted with and rebuilds the button lists
        // through the overridable DetermineButtons.
        interactingAgent = agent;
        hasInteracted = true;
        someoneInteracting = true;
        DetermineButtons();
        // Real objects make the player agent check again which items can be used on them.
        if (playfieldObjectReal != null)
            { gc.playerAgent.SetCheckUseWithItemsAgain (playfieldObjectReal); }

        // Enlarges the agent's interaction helper box for the interaction: 1.7 for a client
        // interacting with an agent and 1.3 otherwise. Operating checks the helper's TriggerList,
        // so a larger box keeps the object in range from further away; StopInteraction shrinks the
        // box back to 0.98.
        if (!gc.serverPlayer && playfieldObjectType == "Agent")
            { agent.interactionHelper.boxCollider2D.size = new Vector2(1.7f, 1.7f); }
        else
            { agent.interactionHelper.boxCollider2D.size = new Vector2(1.3f, 1.3f); }
        agent.interactionHelper.interactingLimbo = 0;
        // A controlling client marks its helper as interacting; StopInteraction clears the mark.
        if (!gc.serverPlayer && gc.clientControlling)
        {
            agent.interactionHelper.clientInteracting = true;
        }
    }

    // Run when the agent interacts with the object from a far away
    public virtual void InteractFar(Agent agent)
    {
        interactingAgent = agent;
        // A multiplayer client asks the server to start the far interaction by this object's net
        // ID; the local state below is set in every case.
        if (gc.multiplayerMode && !gc.serverPlayer)
        {
            agent.interactionHelper.clientInteracting = true;
            Debug.Log("CmdInteractFar");
            agent.objectMult.CallCmdInteractFar(objectNetID);
        }
        someoneInteracting = true;
        agent.interactionHelper.interactingFar = true;
        DetermineButtons();
        if (playfieldObjectReal != null)
            { gc.playerAgent.SetCheckUseWithItemsAgain (playfieldObjectReal); }
        // Points the helper at the sprite's GameObject, so objectSprite must have been found in
        // Awake or this line throws.
        agent.interactionHelper.interactionObject = objectSprite.go;
        agent.worldSpaceGUI.ShowObjectNameDisplay();
        // The name display shows the real name of an ObjectReal or an Agent; for other kinds it
        // keeps whatever text it had.
        if (playfieldObjectType == "ObjectReal")
        {
            agent.worldSpaceGUI.objectNameDisplayText.text = GetComponent<ObjectReal>().objectRealRealName;
        }
        else if (playfieldObjectType == "Agent")
        {
            agent.worldSpaceGUI.objectNameDisplayText.text = GetComponent<Agent>().agentRealName;
        }

        agent.interactionHelper.interactingLimbo = 0;
    }

    /// <summary>
    /// Empty virtual hook in this class.
    /// </summary>
    public virtual void InteractImmediate(Agent agent)
    {
    }

    /// <summary>
    /// Shorthand for a hit that does not come from a client.
    /// </summary>
    public virtual void Damage(PlayfieldObject damagerObject)
    {
        Damage(damagerObject, false);
    }

    /// <summary>
    /// Empty here; this class applies no damage itself.
    /// </summary>
    public virtual void Damage(PlayfieldObject damagerObject, bool fromClient)
    {
    }

    /// <summary>
    /// Full calculation with generic, testOnly and fromClient all false.
    /// </summary>
    public int FindDamage(PlayfieldObject damagerObject)
    {
        return FindDamage(damagerObject, false, false, false);
    }


    /// <summary>
    /// Test run: the same calculation, but death records, armor and weapon wear, crits, the attack
    /// cooldown, hate and the other steps guarded by testOnly are skipped, so the value excludes
    /// crit doubling.
    /// </summary>
    public int FindDamageTestOnly(PlayfieldObject damagerObject)
    {
        return FindDamage(damagerObject, false, true, false);
    }

    /// <summary>
    /// Lets the caller ask for the generic calculation, which ignores this object's kind.
    /// </summary>
    public int FindDamage(PlayfieldObject damagerObject, bool generic)
    {
        return FindDamage(damagerObject, generic, false, false);
    }

    public int FindDamage(PlayfieldObject damagerObject, bool generic, bool fromClient)
    {
        return FindDamage(damagerObject, generic, false, fromClient);
    }

    /// <summary>
    /// Marks the hit as reported by a client, which makes even a shotgun pellet return its damage
    /// at once.
    /// </summary>
    public int FindDamageFromClient(PlayfieldObject damagerObject)
    {
        return FindDamage(damagerObject, false, false, true);
    }

    /// <summary>
    /// Computes the damage damagerObject deals to this object in three stages: a base value and
    /// damage type taken from the damager's kind, trait and status modifiers, then clamping and
    /// side effects. generic treats the target as neither agent nor ObjectReal so target-side rules
    /// are skipped, testOnly suppresses the side effects guarded by it, and fromClient always
    /// returns the value directly. Bankable shotgun pellets are added to tickEndDamage and the
    /// method then returns 9999.
    /// </summary>
    public int FindDamage(PlayfieldObject damagerObject, bool generic, bool testOnly, bool fromClient)
    {
        Agent myDamagedAgent = null;
        ObjectReal myDamagedObjectReal = null;

        bool damagedAgent = false;
        bool damagerAgent = false;
        bool damagedObjectReal = false;

        // Only a non-generic call casts this object to its subclass; the casts rely on Agent and
        // ObjectReal deriving from this class.
        if (isAgent && generic == false)
        {
            myDamagedAgent = (Agent)this;
            damagedAgent = true;
        }
        else if (isObjectReal && generic == false)
        {
            myDamagedObjectReal = (ObjectReal) this;
            damagedObjectReal = true;
        }

        Agent myDamagerAgent = null;

        float damage = 0f;

        string damageType = "";

        bool shotgunSeparate = false;
        Item foundItem = null;

        // Cleared when the damaged agent could not see the causer, through no 360-degree line of
        // sight or through distance beyond LOSRange divided by hardToSeeFromDistance. A cleared
        // flag blocks hate, SetJustHitByAgent and the attack cooldown further down.
        bool wallExCan = true;

        bool ignoreBulletResistance = false;

        // Set only by the fireproof case; it forces the final value to 0, below the normal minimum
        // of 1.
        bool selfInflicted = false;

        // An agent hitting directly by touch: Giant deals 30, ElectroTouch 15, a charge 10 or 20
        // against agents and 30 against anything else, an agent tripping on itself 5, and any
        // other touch 30.
        if (damagerObject.isAgent)
        {
            Agent myDamagerObject = damagerObject.GetComponent<Agent>();
            myDamagerAgent = myDamagerObject;
            damagerAgent = true;
            if (myDamagerAgent.statusEffects.hasStatusEffect("Giant"))
            {
                damage = 30;
            }
            else if (myDamagerAgent.statusEffects.hasStatusEffect("ElectroTouch"))
            {
                damage = 15;
                // ElectroTouch against an agent in water: 15 becomes 45 when the target is
                // underwater or 22.5 on spilled water, and a local player earns the
                // ElectrocuteInWater unlock.
                if (damagedAgent)
                {
                    if (myDamagedAgent.underWater || gc.tileInfo.GetTileData(myDamagedAgent.tr.position).spillWater)
                    {
                        if (myDamagedAgent.underWater)
                        {
                            damage *= 3;
                        }
                        else
                        {
                            damage *= 1.5f;
                        }
                        if (myDamagerAgent.localPlayer && myDamagerAgent.isPlayer != 0)
                        {
                            gc.unlocks.DoUnlockEarly("ElectrocuteInWater", "Extra");
                        }
                    }
                    else if (myDamagedAgent.underWater)
                    {
                        damage *= 3;
                        if (myDamagerAgent.localPlayer && myDamagerAgent.isPlayer != 0)
                        {
                            gc.unlocks.DoUnlockEarly("ElectrocuteInWater", "Extra");
                        }
                    }
                    // Death causes are written only on a living target and outside test runs, so
                    // once a target is dead later hits do not overwrite them.
                    if (!myDamagedAgent.dead && !testOnly)
                    {
                        myDamagedAgent.deathMethod = "ElectroTouch";
                        myDamagedAgent.deathKiller = myDamagerAgent.agentName;
                    }
                }
            }
            else if (myDamagerAgent.chargingForward == true)
            {
                if (damagedAgent)
                {
                    // A charge deals 10, or 20 when the charger has the super special ability or
                    // the ChargeMorePowerful trait.
                    if (!myDamagerAgent.oma.superSpecialAbility && !myDamagerAgent.statusEffects.hasTrait("ChargeMorePowerful"))
                    {
                        damage = 10;
                    }
                    else
                    {
                        damage = 20;
                    }
                    if (!myDamagedAgent.dead && !testOnly)
                    {
                        myDamagedAgent.deathMethod = "Charge";
                        myDamagedAgent.deathKiller = myDamagerAgent.agentName;
                    }
                }
                else
                {
                    damage = 30;
                }
            }
            else if (myDamagerAgent == myDamagedAgent && myDamagedAgent.Tripped())
            {
                // An agent that collides with itself while tripped takes 5.
                damage = 5;
            }
            else
            {
                damage = 30;
            }
            // A shrunk agent touched by a non-shrunk agent takes 200, overriding every value
            // above, and is recorded as stomped.
            if (damagedAgent && myDamagedAgent.shrunk && !myDamagerAgent.shrunk)
            {
                damage = 200;
                if (!myDamagedAgent.dead && !testOnly)
                {
                    myDamagedAgent.deathMethod = "Stomping";
                    myDamagedAgent.deathKiller = myDamagerAgent.agentName;
                }
            }
            // Every agent touch counts as TouchDamage, so none of the type-specific sections below
            // apply to it.
            damageType = "TouchDamage";
        }
        else if (damagerObject.isBullet)
        {

            // Bullets start from their own damage value. Fire and Fireball bullets count as Fire
            // damage, so fire resistances apply to them instead of bullet resistances.
            Bullet myDamagerObject = damagerObject.GetComponent<Bullet>();
            myDamagerAgent = myDamagerObject.agent;
            if (myDamagerObject.agent != null)
            {
                damagerAgent = true;
                // A fire bullet from an object agent that hits a bouncy agent knocked by another
                // agent credits the target's lastHitByAgent, so the agent that knocked it away is
                // treated as the attacker.
                if (damagedAgent && myDamagerObject.agent.objectAgent && myDamagerObject.bulletType == bulletStatus.Fire && myDamagedAgent.knockedByObject != null && myDamagedAgent.bouncy && myDamagedAgent.knockedByObject.playfieldObjectType == "Agent" && myDamagedAgent.lastHitByAgent != null)
                {
                    myDamagerAgent = myDamagedAgent.lastHitByAgent;
                }
            }
            damage = myDamagerObject.damage;
            damageType = "Bullet";
            if (myDamagerObject.bulletType == bulletStatus.Fire || myDamagerObject.bulletType == bulletStatus.Fireball)
            {
                damageType = "Fire";
            }

            // A shotgun pellet may be banked for TickEndDamage when nothing is banked yet or the
            // banked hit was also a shotgun pellet; with another weapon already banked this tick
            // the pellet applies at once.
            if (myDamagerObject.bulletType == bulletStatus.Shotgun)
            {
                if (tickEndObject == null || tickEndObject.bulletType == bulletStatus.Shotgun)
                {
                    shotgunSeparate = true;
                }
            }

            // GhostBlaster shots skip every bullet resistance trait in the Bullet section.
            if (myDamagerObject.bulletType == bulletStatus.GhostBlaster)
            {
                ignoreBulletResistance = true;
            }

            if (damagedAgent)
            {
                if (damagerAgent)
                {
                    if (!myDamagerAgent.objectAgent)
                    {
                        // Shots from agents that are not object agents scale by accuracy with the
                        // factor 0.6 + accuracy / 5: accuracyStatMod 2 with no moreAccuracy gives
                        // 1.0, 0 gives 0.6 and 4 gives 1.4.
                        float finalAccuracy = myDamagerAgent.accuracyStatMod;
                        finalAccuracy += myDamagerObject.moreAccuracy;
                        damage *= (0.6f + (finalAccuracy / 5f));
                        // A sprite scale x strictly between 0.65 and 0.67 leaves the damage alone;
                        // any other scale multiplies it, so 1.3 turns 10 into 13.
                        float agentSize = myDamagerAgent.agentSpriteTransform.localScale.x;
                        if (!(agentSize > 0.65f && agentSize < 0.67f))
                        {
                            damage *= agentSize;
                        }
                        if (!myDamagedAgent.dead && !testOnly)
                        {
                            myDamagedAgent.deathMethodItem = myDamagerObject.cameFromWeapon;
                            myDamagedAgent.deathMethodObject = myDamagerObject.cameFromWeapon;
                            myDamagedAgent.deathMethod = myDamagerObject.cameFromWeapon;
                            if (!myDamagerAgent.objectAgent)
                            {
                                myDamagedAgent.deathKiller = myDamagerAgent.agentName;
                            }
                        }
                    }
                    else if (!myDamagedAgent.dead && !testOnly)
                    {
                        // Shots from object agents record the weapon as the cause and Nature as
                        // the killer.
                        myDamagedAgent.deathMethodItem = myDamagerObject.cameFromWeapon;
                        myDamagedAgent.deathMethodObject = myDamagerObject.cameFromWeapon;
                        myDamagedAgent.deathMethod = myDamagerObject.cameFromWeapon;
                        myDamagedAgent.deathKiller = "Nature";
                    }
                }
                else
                {
                    // A bullet without an owner records its own object name as the method and
                    // Nature as the killer.
                    if (!myDamagedAgent.dead && !testOnly)
                    {
                        myDamagedAgent.deathMethodItem = myDamagerObject.cameFromWeapon;
                        myDamagedAgent.deathMethodObject = damagerObject.objectName;
                        myDamagedAgent.deathMethod = damagerObject.objectName;
                        myDamagedAgent.deathKiller = "Nature";
                    }
                }
            }
        }

        else if (damagerObject.isMelee)
        {
            // Melee uses the held weapon's meleeDamage, or the agent's fist when the held item is
            // not a melee weapon, and applies the strength factor and the sprite-scale rule used
            // for bullets.
            Melee myDamagerObject = damagerObject.playfieldObjectMelee;
            myDamagerAgent = myDamagerObject.agent;
            damagerAgent = true;
            InvItem itemUsed = null;
            if (myDamagerObject.invItem.weaponCode != weaponType.WeaponMelee)
            {
                itemUsed = myDamagerAgent.inventory.fist;
            }
            else
            {
                itemUsed = myDamagerObject.invItem;
            }
            damage = itemUsed.meleeDamage;
            // Multiplies by 1 + strengthStatMod / 3, with the division following the operand types
            // as written.
            damage *= (1 + myDamagerAgent.strengthStatMod / 3);
            float agentSize = myDamagerAgent.agentSpriteTransform.localScale.x;
            if (!(agentSize > 0.65f && agentSize < 0.67f))
            {
                damage *= agentSize;
            }

            damageType = "Melee";
            if (damagerAgent && damagedAgent)
            {
                if (!myDamagedAgent.dead && !testOnly)
                {
                    myDamagedAgent.deathMethodItem = itemUsed.invItemName;
                    myDamagedAgent.deathMethodObject = itemUsed.invItemName;
                    myDamagedAgent.deathMethod = itemUsed.invItemName;
                    myDamagedAgent.deathKiller = myDamagerAgent.agentName;
                }
            }
            else if (damagedAgent)
            {
                if (!myDamagedAgent.dead && !testOnly)
                {
                    myDamagedAgent.deathMethodItem = itemUsed.invItemName;
                    myDamagedAgent.deathMethodObject = itemUsed.invItemName;
                    myDamagedAgent.deathMethod = itemUsed.invItemName;
                    myDamagedAgent.deathKiller = "Nature";
                }
            }
        }

        else if (damagerObject.isExplosion)
        {
            // Explosions deal their own damage. For an item-sourced blast the victim's sight of
            // the owner is checked, and a victim that could not see the owner or was beyond
            // LOSRange / hardToSeeFromDistance, e.g. 10 / 2 = 5 units, does not hold it against
            // them.
            Explosion myDamagerObject = damagerObject.playfieldObjectExplosion;
            myDamagerAgent = myDamagerObject.agent;
            if (myDamagerObject.agent != null)
            {
                damagerAgent = true;
                if (damagedAgent && myDamagerObject.realSource != null && myDamagerObject.realSource.isItem)
                {
                    if (!myDamagedAgent.movement.HasLOSAgent360(myDamagerObject.agent) || Vector2.Distance(myDamagedAgent.curPosition, myDamagerObject.agent.curPosition) > (myDamagerObject.agent.LOSRange / myDamagedAgent.hardToSeeFromDistance))
                    {
                        wallExCan = false;
                    }
                }
            }
            damage = myDamagerObject.damage;
            damageType = "Explosion";

            if (damagerAgent && damagedAgent)
            {
                if (!myDamagedAgent.dead && !testOnly)
                {
                    myDamagedAgent.deathMethod = "Explosion";
                    // An explosion hurting its own causer, or one caused by an object agent,
                    // records Self as the killer.
                    if (myDamagerAgent != myDamagedAgent && !myDamagerAgent.objectAgent)
                    {
                        myDamagedAgent.deathKiller = myDamagerAgent.agentName;
                    }
                    else
                    {
                        myDamagedAgent.deathKiller = "Self";
                    }
                }
            }
            else if (damagedAgent)
            {
                if (!myDamagedAgent.dead && !testOnly)
                {
                    myDamagedAgent.deathMethod = "Explosion";
                    myDamagedAgent.deathKiller = "Nature";
                }
            }
        }

        else if (damagerObject.isFire)
        {
            // Fire deals its own damage; the same sight rule as for explosions applies whenever
            // the fire has an owning agent, with no item source needed.
            Fire myDamagerObject = damagerObject.playfieldObjectFire;
            myDamagerAgent = myDamagerObject.agent;
            if (myDamagerObject.agent != null)
            {
                damagerAgent = true;
                if (damagedAgent)
                {
                    if (!myDamagedAgent.movement.HasLOSAgent360(myDamagerObject.agent) || Vector2.Distance(myDamagedAgent.curPosition, myDamagerObject.agent.curPosition) > (myDamagerObject.agent.LOSRange / myDamagedAgent.hardToSeeFromDistance))
                    {
                        wallExCan = false;
                    }
                }
            }
            damage = myDamagerObject.damage;
            damageType = "Fire";

            if (damagedAgent)
            {
                if (damagerAgent)
                {
                    if (!myDamagedAgent.dead && !testOnly)
                    {
                        myDamagedAgent.deathMethod = "Fire";
                        if (!myDamagerAgent.objectAgent)
                        {
                            myDamagedAgent.deathKiller = myDamagerAgent.agentName;
                        }
                    }
                }
                else
                {
                    if (!myDamagedAgent.dead && !testOnly)
                    {
                        myDamagedAgent.deathMethod = "Fire";
                        myDamagedAgent.deathKiller = "Nature";
                    }
                }
            }
        }

        else if (damagerObject.isObjectReal)
        {
            // An ObjectReal damager deals its hazardDamage, and another ObjectReal hit by it takes
            // a flat 30 instead.
            ObjectReal myDamagerObject = damagerObject.playfieldObjectReal;
            damage = myDamagerObject.hazardDamage;
            damageType = "Hazard";
            // A bouncy agent knocked into the hazard by another agent credits that last hitter as
            // the attacker, which also makes the hit able to add hate.
            if (damagedAgent && myDamagedAgent.knockedByObject != null && myDamagedAgent.bouncy && myDamagedAgent.knockedByObject.playfieldObjectType == "Agent" && myDamagedAgent.lastHitByAgent != null)
            {
                myDamagerAgent = myDamagedAgent.lastHitByAgent;
                damagerAgent = true;
            }

            if (damagerAgent && damagedAgent)
            {
                if (!myDamagedAgent.dead && !testOnly)
                {
                    myDamagedAgent.deathMethodItem = myDamagerObject.objectName;
                    myDamagedAgent.deathMethodObject = myDamagerObject.objectName;
                    myDamagedAgent.deathMethod = myDamagerObject.objectName;
                    if (!myDamagerAgent.objectAgent)
                    {
                        myDamagedAgent.deathKiller = myDamagerAgent.agentName;
                    }
                }
            }
            else if (damagedAgent)
            {
                if (!myDamagedAgent.dead && !testOnly)
                {
                    myDamagedAgent.deathMethodItem = myDamagerObject.objectName;
                    myDamagedAgent.deathMethodObject = myDamagerObject.objectName;
                    myDamagedAgent.deathMethod = myDamagerObject.objectName;
                    myDamagedAgent.deathKiller = "Nature";
                }
            }
            else if (damagedObjectReal)
            {
                damage = 30;
            }
        }

        else if (damagerObject.isItem)
        {
            // Items deal damage in one of three ways, tested in order: otherDamage mode, touch
            // damage against an agent, or a throw.
            Item myDamagerObject = damagerObject.playfieldObjectItem;
            foundItem = myDamagerObject;
            // An item in otherDamageMode with otherDamage above 0 deals that value, credited to
            // hitCauser first and otherwise to the owner, the owner case applying the sight rule.
            if (myDamagerObject.invItem.otherDamage > 0 && myDamagerObject.otherDamageMode == true)
            {
                if (myDamagerObject.hitCauser != null)
                {
                    myDamagerAgent = myDamagerObject.hitCauser;
                    damagerAgent = true;
                }
                else if (myDamagerObject.owner != null)
                {
                    myDamagerAgent = myDamagerObject.owner;
                    damagerAgent = true;
                    if (damagedAgent)
                    {
                        if (!myDamagedAgent.movement.HasLOSAgent360(myDamagerObject.owner) || Vector2.Distance(myDamagedAgent.curPosition, myDamagerObject.owner.curPosition) > (myDamagerObject.owner.LOSRange / myDamagedAgent.hardToSeeFromDistance))
                        {
                            wallExCan = false;
                        }
                    }
                }
                damage = myDamagerObject.invItem.otherDamage;
            }
            else if (myDamagerObject.invItem.touchDamage > 0 && playfieldObjectType == "Agent")
            {
                // Touch damage against an agent is credited in the same order, hitCauser first and
                // then the owner under the sight rule.
                if (myDamagerObject.hitCauser != null)
                {
                    myDamagerAgent = myDamagerObject.hitCauser;
                    damagerAgent = true;
                }
                else if (myDamagerObject.owner != null)
                {
                    myDamagerAgent = myDamagerObject.owner;
                    damagerAgent = true;
                    if (damagedAgent)
                    {
                        if (!myDamagedAgent.movement.HasLOSAgent360(myDamagerObject.owner) || Vector2.Distance(myDamagedAgent.curPosition, myDamagerObject.owner.curPosition) > (myDamagerObject.owner.LOSRange / myDamagedAgent.hardToSeeFromDistance))
                        {
                            wallExCan = false;
                        }
                    }
                }
                if (myDamagerObject.invItem.touchDamage > 0)
                {
                    damage = myDamagerObject.invItem.touchDamage;
                }
                else if (myDamagerObject.invItem.otherDamage > 0)
                {
                    damage = myDamagerObject.invItem.otherDamage;
                }
            }
            else
            {
                // Otherwise the hit is a throw worth throwDamage, credited to the thrower only
                // when throwDamage is not 0.
                if (myDamagerObject.thrower != null && myDamagerObject.invItem.throwDamage != 0)
                {
                    myDamagerAgent = myDamagerObject.thrower;
                    damagerAgent = true;
                }
                damage = myDamagerObject.invItem.throwDamage;
                // A TossItem from a GoodThrower or an agent with the super special ability is
                // doubled here, and the Throw section later doubles GoodThrower again, so a
                // GoodThrower's TossItem of 10 ends at 40.
                if (damagerAgent && myDamagerObject.invItem.invItemName == "TossItem")
                {
                    if (myDamagerAgent.oma.superSpecialAbility || myDamagerAgent.statusEffects.hasTrait("GoodThrower"))
                    {
                        damage *= 2;
                    }
                }
                damageType = "Throw";
            }

            // A KillerThrower is credited even when the item's own damage path gave no causer, and
            // the hit is reclassified as a throw.
            if (!damagerAgent && myDamagerObject.thrower != null && myDamagerObject.thrower.statusEffects.hasTrait("KillerThrower"))
            {
                myDamagerAgent = myDamagerObject.thrower;
                damagerAgent = true;
                damageType = "Throw";
            }

            if (damagerAgent && damagedAgent)
            {
                if (!myDamagedAgent.dead && !testOnly)
                {
                    myDamagedAgent.deathMethodItem = myDamagerObject.invItem.invItemName;
                    myDamagedAgent.deathMethodObject = myDamagerObject.invItem.invItemName;
                    myDamagedAgent.deathMethod = myDamagerObject.invItem.invItemName;
                    if (!myDamagerAgent.objectAgent)
                        { myDamagedAgent.deathKiller = myDamagerAgent.agentName; }
                }
            }
            else if (damagedAgent)
            {
                if (!myDamagedAgent.dead && !testOnly)
                {
                    myDamagedAgent.deathMethodItem = myDamagerObject.invItem.invItemName;
                    myDamagedAgent.deathMethodObject = myDamagerObject.invItem.invItemName;
                    myDamagedAgent.deathMethod = myDamagerObject.invItem.invItemName;
                    myDamagedAgent.deathKiller = "Nature";
                }
            }
        }

        // True when the causer is a player on another machine; such hits skip the causer's armor
        // and weapon wear and camouflage loss here.
        bool agentCauser = false;
        bool shouldDamageRelationship = true;
        if (damagerAgent)
        {
            if (myDamagerAgent.isPlayer != 0 && !myDamagerAgent.localPlayer)
            {
                agentCauser = true;
            }
            // Player-on-player hits without PvP keep their damage but skip the causer's trait
            // bonuses, crits, the follower bonus and all armor and weapon wear gated by
            // shouldDamageRelationship.
            if (damagedAgent && myDamagedAgent.isPlayer != 0 && myDamagerAgent.isPlayer != 0 && !gc.pvp)
            {
                shouldDamageRelationship = false;
            }
        }

        if (damageType == "Melee")
        {
            // Melee multipliers stack: Strength with StrengthSmall gives 1.5 × 1.25 = 1.875, Weak
            // halves the damage and Withdrawal multiplies it by 0.75.
            if (myDamagerAgent.statusEffects.hasTrait("Strength"))
            {
                damage *= 1.5f;
            }
            if (myDamagerAgent.statusEffects.hasTrait("StrengthSmall"))
            {
                damage *= 1.25f;
            }
            if (myDamagerAgent.statusEffects.hasTrait("Weak"))
            {
                damage *= 0.5f;
            }
            if (myDamagerAgent.statusEffects.hasTrait("Withdrawal"))
            {
                damage *= 0.75f;
            }
            // A special lunge doubles the damage, or multiplies it by 1.3 for WerewolfB.
            if (myDamagerAgent.melee.specialLunge)
            {
                if (myDamagerAgent.agentName == "WerewolfB")
                {
                    damage *= 1.3f;
                }
                else
                {
                    damage *= 2f;
                }
            }
            // Bare fists add 1.8 with StrongFists2 or else 1.4 with StrongFists.
            if (myDamagerAgent.inventory.equippedWeapon.invItemName == "Fist")
            {
                if (myDamagerAgent.statusEffects.hasTrait("StrongFists2"))
                {
                    damage *= 1.8f;
                }
                else if (myDamagerAgent.statusEffects.hasTrait("StrongFists"))
                {
                    damage *= 1.4f;
                }
            }
            if (!agentCauser && shouldDamageRelationship)
            {
                // Wears the attacker's MeleeAttack body or head armor by half the damage,
                // truncated and clamped to 0 to 12: 30 damage wears 12 and 9 damage wears 4, but
                // only while the target is a living agent.
                if (myDamagerAgent.inventory.equippedArmor != null && !testOnly)
                {
                    InvItem armorItem = myDamagerAgent.inventory.equippedArmor;
                    if (armorItem.armorDepletionType == "MeleeAttack" && damagedAgent && !myDamagedAgent.dead)
                    {
                        myDamagerAgent.inventory.DepleteArmor("Normal", Mathf.Clamp((int)(damage / 2), 0, 12));
                    }
                }
                if (myDamagerAgent.inventory.equippedArmorHead != null && !testOnly)
                {
                    InvItem armorItem = myDamagerAgent.inventory.equippedArmorHead;
                    if (armorItem.armorDepletionType == "MeleeAttack" && damagedAgent && !myDamagedAgent.dead)
                    {
                        myDamagerAgent.inventory.DepleteArmor("Head", Mathf.Clamp((int)(damage / 2), 0, 12));
                    }
                }
            }
            if (damagedAgent)
            {
                // Weapon wear is the damage divided by the attacker's sprite scale, truncated and
                // clamped to 0 to 15, so 20 damage at scale 1 wears 15.
                float damageDeplete = damage / myDamagerAgent.agentSpriteTransform.localScale.x;
                if (!myDamagedAgent.dead && !testOnly && !agentCauser && shouldDamageRelationship)
                {
                    myDamagerAgent.inventory.DepleteMelee(Mathf.Clamp((int)damageDeplete, 0, 15));
                }
                bool sleepKilled = false;
                // A SleepKiller or Backstabber hitting a sleeping target deals 200, switches off
                // the target hitbox's whole-body mode and flags the melee as a successful sleep
                // kill.
                if (myDamagerAgent.statusEffects.hasTrait("SleepKiller") || myDamagerAgent.statusEffects.hasTrait("Backstabber"))
                {
                    if (myDamagedAgent.sleeping)
                    {
                        damage = 200;
                        myDamagedAgent.agentHitboxScript.wholeBodyMode = 0;
                        myDamagerAgent.melee.successfullySleepKilled = true;
                        if (myDamagerAgent.statusEffects.hasTrait("Backstabber"))
                        {
                            myDamagedAgent.statusEffects.CreateBuffText("Backstab", myDamagedAgent.objectNetID);
                        }
                        sleepKilled = true;
                    }
                }
                if (!sleepKilled)
                {
                    // Backstab applies when the melee demands one, or when a Backstabber hits a
                    // living, awake agent that is not in Battle or Flee (or is frozen) and cannot
                    // see the attacker behind it; damage already at 200 is left alone.
                    if (myDamagerAgent.melee.mustDoBackstab == true && damage != 200 && !myDamagedAgent.dead
                        || (myDamagerAgent.statusEffects.hasTrait("Backstabber") && (myDamagedAgent.mostRecentGoalCode != goalType.Battle && myDamagedAgent.mostRecentGoalCode != goalType.Flee || myDamagedAgent.frozen) && !myDamagedAgent.movement.HasLOSObjectBehind(myDamagerAgent) && !myDamagedAgent.sleeping && damage != 200 && !myDamagedAgent.dead))
                    {
                        // Probes a point 0.64 units behind the victim and grants the backstab only
                        // when that point is not in a wall: a camouflaged attacker multiplies by
                        // 10 and triggers an ownership check, any other by 2.
                        myDamagedAgent.agentHelperTr.localPosition = new Vector3(-0.64f, 0f, 0f);
                        if (!gc.tileInfo.IsOverlapping(myDamagedAgent.agentHelperTr.position, "Wall"))
                        {
                            myDamagedAgent.agentHelperTr.localPosition = Vector3.zero;
                            myDamagedAgent.statusEffects.CreateBuffText("Backstab", myDamagedAgent.objectNetID);
                            if (myDamagerAgent.statusEffects.hasStatusEffect("InvisibleLimited") || (myDamagerAgent.statusEffects.hasStatusEffect("Invisible") && myDamagerAgent.statusEffects.hasSpecialAbility("InvisibleLimitedItem")))
                            {
                                damage *= 10;
                                myDamagerAgent.melee.successfullyBackstabbed = true;
                                gc.OwnCheck(myDamagerAgent, myDamagedAgent.go, "Normal", 0);
                            }
                            else
                            {
                                damage *= 2;
                            }
                        }
                    }
                    else if (myDamagerAgent.statusEffects.hasStatusEffect("InvisibleLimited"))
                    {
                        // A melee hit that is not a backstab ends limited camouflage, unless the
                        // victim is dead, the attacker is remote, has the super special ability or
                        // has FailedAttacksDontEndCamouflage.
                        bool cancelCamo = false;
                        if (damagedAgent && myDamagedAgent.dead)
                        {
                            cancelCamo = true;
                        }
                        if (!agentCauser && !cancelCamo && !myDamagerAgent.oma.superSpecialAbility && !myDamagerAgent.statusEffects.hasTrait("FailedAttacksDontEndCamouflage"))
                        {
                            myDamagerAgent.statusEffects.RemoveInvisibleLimited();
                        }
                    }
                }
            }
        }
        else if (damageType == "Bullet")
        {
            // Bullet resistances divide in turn: ResistBullets /1.5 and ResistBulletsSmall /1.2
            // both apply, then ResistBulletsTrait2 /2 or else ResistBulletsTrait /1.5; 30 with the
            // first two becomes 20, then about 16.7.
            if (damagedAgent && !ignoreBulletResistance)
            {
                if (myDamagedAgent.statusEffects.hasTrait("ResistBullets"))
                {
                    damage = damage / 1.5f;
                }
                if (myDamagedAgent.statusEffects.hasTrait("ResistBulletsSmall"))
                {
                    damage = damage / 1.2f;
                }
                if (myDamagedAgent.statusEffects.hasTrait("ResistBulletsTrait2"))
                {
                    damage = damage / 2f;
                }
                else if (myDamagedAgent.statusEffects.hasTrait("ResistBulletsTrait"))
                {
                    damage = damage / 1.5f;
                }
            }
        }
        else if (damageType == "Fire")
        {
            if (damagedAgent)
            {
                // ResistFire divides by 1.5 before the fireproof checks.
                if (myDamagedAgent.statusEffects.hasTrait("ResistFire"))
                {
                    damage = damage / 1.5f;
                }
                // FireproofSkin2, or a Firefighter with the super special ability, takes no fire
                // damage; selfInflicted makes the final value 0 rather than the minimum of 1.
                // FireproofSkin alone divides by 1.5.
                if ((myDamagedAgent.oma.superSpecialAbility && myDamagedAgent.agentName == "Firefighter") || myDamagedAgent.statusEffects.hasTrait("FireproofSkin2"))
                {
                    damage = 0;
                    selfInflicted = true;
                }
                else if (myDamagedAgent.statusEffects.hasTrait("FireproofSkin"))
                {
                    damage = damage / 1.5f;
                }
            }
        }
        else if (damageType == "Throw")
        {
            if (damagerAgent)
            {
                // GoodThrower doubles every credited throw.
                if (myDamagerAgent.statusEffects.hasTrait("GoodThrower"))
                {
                    damage *= 2;
                }
                // When the item's real thrower is its current thrower, a KillerThrower deals 100
                // to a target at 100 health or more, 200 to one below that, and 20 when the
                // thrower hits itself.
                if (damagedAgent && myDamagerAgent.statusEffects.hasTrait("KillerThrower") && foundItem.throwerReal == foundItem.thrower)
                {
                    if (myDamagedAgent != foundItem.thrower)
                    {
                        if (myDamagedAgent.health >= 100)
                        {
                            damage = 100;
                        }
                        else
                        {
                            damage = 200;
                        }
                    }
                    else
                    {
                        damage = 20;
                    }
                }
            }
        }

        if (damagerAgent && damagedAgent && !testOnly)
        {
            // BloodyMess only marks the victim; it does not change the damage.
            if (myDamagerAgent.statusEffects.hasTrait("BloodyMess"))
            {
                myDamagedAgent.bloodyMessed = true;
            }


            // An invisible attacker that is not hidden, or a ghost, spooks the victim. If the pair
            // is not aligned or loyal, each follower of the attacker not aligned or loyal with the
            // victim starts hating it, while a follower aligned with the victim and loyal to the
            // attacker turns on the attacker and is let go.
            if (myDamagerAgent.invisible && !myDamagerAgent.oma.hidden || myDamagerAgent.ghost)
            {
                myDamagerAgent.gc.spawnerMain.SpawnDanger(myDamagerAgent, "Targeted", "Spooked", myDamagedAgent);

                relStatus checkDam = myDamagerAgent.relationships.GetRelCode(myDamagedAgent);

                if (checkDam != relStatus.Aligned && checkDam != relStatus.Loyal)
                {
                    Agent checkSlaveMaster = null;
                    for (int i = 0; i < gc.agentList.Count; i++)
                    {
                        checkSlaveMaster = gc.agentList[i];
                        if (checkSlaveMaster.employer == myDamagerAgent)
                        {
                            relStatus checkDam2 = checkSlaveMaster.relationships.GetRelCode(myDamagedAgent);
                            if (checkDam2 != relStatus.Aligned && checkDam2 != relStatus.Loyal)
                            {
                                checkSlaveMaster.relationships.SetRelHate(myDamagedAgent, 5);
                            }
                            else if (checkDam2 == relStatus.Aligned && checkSlaveMaster.relationships.GetRelCode(myDamagerAgent) == relStatus.Loyal)
                            {
                                checkSlaveMaster.relationships.SetRelHate(myDamagerAgent, 5);
                                myDamagerAgent.agentInteractions.LetGo(checkSlaveMaster, myDamagerAgent);
                            }
                        }
                    }
                }
            }
        }
			// Target-side modifiers multiply in order: NumbToPain /3, ResistDamageSmall /1.25,
			// ResistDamageMed /1.5, ResistDamageLarge /2, Giant /3, Shrunk ×3, Diminutive ×1.5 and
			// frozen ×2; 30 on a frozen NumbToPain target becomes 20.
			if (damagedAgent)
			{
				if (myDamagedAgent.statusEffects.hasTrait("NumbToPain"))
				{
					damage /= 3f;
				}
				if (myDamagedAgent.statusEffects.hasTrait("ResistDamageSmall"))
				{
					damage /= 1.25f;
				}
				if (myDamagedAgent.statusEffects.hasTrait("ResistDamageMed"))
				{
					damage /= 1.5f;
				}
				if (myDamagedAgent.statusEffects.hasTrait("ResistDamageLarge"))
				{
					damage /= 2f;
				}
				if (myDamagedAgent.statusEffects.hasTrait("Giant"))
				{
					damage /= 3f;
				}
				if (myDamagedAgent.statusEffects.hasTrait("Shrunk"))
				{
					damage *= 3f;
				}
				if (myDamagedAgent.statusEffects.hasTrait("Diminutive"))
				{
					damage *= 1.5f;
				}
				if (myDamagedAgent.frozen)
				{
					damage *= 2f;
				}
				// The causer's bonuses below apply only when the hit may affect relationships.
				if (damagerAgent && shouldDamageRelationship)
				{
					if (myDamagerAgent.statusEffects.hasTrait("MoreDamageWhenHealthLow") && myDamagerAgent.agentID != myDamagedAgent.agentID)
					{
						// MoreDamageWhenHealthLow works below a quarter of maximum health:
						// healthMax 100 gives a threshold of 25, and at health 10 the ratio is
						// 0.4, so the bonus is 0.6 × damage × 1.5; 20 becomes 38. Hits on oneself
						// are excluded.
						int myHealthMoreDamage2 = (int)((float)myDamagerAgent.healthMax / 4f);
						if (myDamagerAgent.health <= myHealthMoreDamage2)
						{
							float moreDamageLow = (float)myDamagerAgent.health / (float)myHealthMoreDamage2;
							moreDamageLow = (1f - moreDamageLow) * damage * 1.5f;
							damage += moreDamageLow;
						}
					}
					else if (myDamagerAgent.statusEffects.hasTrait("MoreDamageWhenHealthLow2") && myDamagerAgent.agentID != myDamagedAgent.agentID)
					{
						// MoreDamageWhenHealthLow2 uses half of maximum health as threshold with
						// the same formula, and is checked only when the first trait is absent.
						int myHealthMoreDamage3 = (int)((float)myDamagerAgent.healthMax / 2f);
						if (myDamagerAgent.health <= myHealthMoreDamage3)
						{
							float moreDamageLow2 = (float)myDamagerAgent.health / (float)myHealthMoreDamage3;
							moreDamageLow2 = (1f - moreDamageLow2) * damage * 1.5f;
							damage += moreDamageLow2;
						}
					}
					if (!testOnly && myDamagerAgent.agentID != myDamagedAgent.agentID)
					{
						// Crit chance is adjusted by luck, then Random.Range(0, 100) yields 0 to
						// 99 and a value up to critChance - 1 crits; critChance 10 therefore crits
						// on 10 of the 100 values, while 0 never crits.
						int myCritChance = myDamagerAgent.critChance;
						myCritChance = myDamagerAgent.DetermineLuck(myCritChance, "CritChance", true);
						if (UnityEngine.Random.Range(0, 100) <= myCritChance - 1)
						{
							// A crit doubles the damage and marks the victim as critted, except
							// for explosions in the tutorial.
							if (gc.levelType != "Tutorial" || damageType != "Explosion")
							{
								damage *= 2f;
								myDamagedAgent.critted = true;
							}
						}
						// ChanceToSlowEnemies2 slows with a luck-adjusted 20 percent chance,
						// otherwise ChanceToSlowEnemies with 8 percent.
						if (myDamagerAgent.statusEffects.hasTrait("ChanceToSlowEnemies2"))
						{
							int slowDownChance2 = myDamagerAgent.DetermineLuck(20, "ChanceToSlowEnemies", true);
							if (gc.percentChance(slowDownChance2))
							{
								myDamagedAgent.statusEffects.AddStatusEffect("Slow");
							}
						}
						else if (myDamagerAgent.statusEffects.hasTrait("ChanceToSlowEnemies"))
						{
							int slowDownChance = myDamagerAgent.DetermineLuck(8, "ChanceToSlowEnemies", true);
							if (gc.percentChance(slowDownChance))
							{
								myDamagedAgent.statusEffects.AddStatusEffect("Slow");
							}
						}
					}
					// Each follower of the causer within 10.24 units of the victim adds 20
					// percent, or 40 percent with the 2 trait, of the damage as it was before the
					// loop: 10 with three such followers becomes 16.
					if (myDamagerAgent.statusEffects.hasTrait("MoreFollowersCauseMoreDamage") || myDamagerAgent.statusEffects.hasTrait("MoreFollowersCauseMoreDamage2"))
					{
						float MFCMDIncrease = 1.2f;
						if (myDamagerAgent.statusEffects.hasTrait("MoreFollowersCauseMoreDamage2"))
						{
							MFCMDIncrease = 1.4f;
						}
						float MFCMDDamage = damage;
						int MFCMDIterator = 0;
						for (int Moxe = 0; Moxe < gc.agentList.Count; Moxe++)
						{
							Agent MFCMDCurAgent = gc.agentList[Moxe];
							if (MFCMDCurAgent.hasEmployer && MFCMDCurAgent.employer == myDamagerAgent)
							{
								if (Vector2.Distance(MFCMDCurAgent.tr.position, myDamagedAgent.tr.position) < 10.24f)
								{
									damage += (MFCMDDamage * MFCMDIncrease) - MFCMDDamage;
									MFCMDIterator++;
									// The bonus counts at most three followers unless the NoLimits
									// challenge is on.
									if (MFCMDIterator >= 3 && !gc.challenges.Contains("NoLimits"))
									{
										break;
									}
								}
							}
						}
					}
				}
				// Counts how many of the victim's armor pieces will wear from this hit, so the
				// wear below is shared between them.
				int checkForMultipleArmors = 0;
				if (myDamagedAgent.inventory.equippedArmor != null && !testOnly && shouldDamageRelationship)
				{
					InvItem armorItem2 = myDamagedAgent.inventory.equippedArmor;
					if (armorItem2.armorDepletionType == "Everything")
					{
						checkForMultipleArmors++;
					}
					else if (armorItem2.armorDepletionType == "Bullet" && damageType == "Bullet")
					{
						checkForMultipleArmors++;
					}
					else if (armorItem2.armorDepletionType == "Fire" && damageType == "Fire")
					{
						checkForMultipleArmors++;
					}
				}
				if (myDamagedAgent.inventory.equippedArmorHead != null && !testOnly && shouldDamageRelationship)
				{
					InvItem armorItem3 = myDamagedAgent.inventory.equippedArmorHead;
					if (armorItem3.armorDepletionType == "Everything")
					{
						checkForMultipleArmors++;
					}
					else if (armorItem3.armorDepletionType == "Bullet" && damageType == "Bullet")
					{
						checkForMultipleArmors++;
					}
					else if (armorItem3.armorDepletionType == "Fire" && damageType == "Fire")
					{
						checkForMultipleArmors++;
					}
				}
				// Each piece that wears loses the damage times 2, truncated and clamped to 0 to
				// 12, then divided by the number of wearing pieces with integer division: 4 damage
				// with two pieces gives 8 / 2 = 4 each.
				if (myDamagedAgent.inventory.equippedArmor != null && !testOnly && shouldDamageRelationship)
				{
					InvItem armorItem4 = myDamagedAgent.inventory.equippedArmor;
					if (armorItem4.armorDepletionType == "Everything")
					{
						myDamagedAgent.inventory.DepleteArmor("Normal", Mathf.Clamp((int)(damage * 2f), 0, 12) / checkForMultipleArmors);
					}
					else if (armorItem4.armorDepletionType == "Bullet" && damageType == "Bullet")
					{
						myDamagedAgent.inventory.DepleteArmor("Normal", Mathf.Clamp((int)(damage * 2f), 0, 12) / checkForMultipleArmors);
					}
					else if (armorItem4.armorDepletionType == "Fire" && damageType == "Fire")
					{
						myDamagedAgent.inventory.DepleteArmor("Normal", Mathf.Clamp((int)(damage * 2f), 0, 12) / checkForMultipleArmors);
					}
				}
				if (myDamagedAgent.inventory.equippedArmorHead != null && !testOnly && shouldDamageRelationship)
				{
					InvItem armorItem5 = myDamagedAgent.inventory.equippedArmorHead;
					if (armorItem5.armorDepletionType == "Everything")
					{
						myDamagedAgent.inventory.DepleteArmor("Head", Mathf.Clamp((int)(damage * 2f), 0, 12) / checkForMultipleArmors);
					}
					else if (armorItem5.armorDepletionType == "Bullet" && damageType == "Bullet")
					{
						myDamagedAgent.inventory.DepleteArmor("Head", Mathf.Clamp((int)(damage * 2f), 0, 12) / checkForMultipleArmors);
					}
					else if (armorItem5.armorDepletionType == "Fire" && damageType == "Fire")
					{
						myDamagedAgent.inventory.DepleteArmor("Head", Mathf.Clamp((int)(damage * 2f), 0, 12) / checkForMultipleArmors);
					}
				}
				// Each of the victim's followers within 10.24 units divides the damage by 1.2, or
				// 1.4 with the 2 trait, up to three unless NoLimits: 12 becomes 10, then about
				// 8.3, then about 6.9.
				if (myDamagedAgent.statusEffects.hasTrait("MoreFollowersLessDamageToPlayer") || myDamagedAgent.statusEffects.hasTrait("MoreFollowersLessDamageToPlayer2"))
				{
					int MFCMDIterator2 = 0;
					float MFCMDIncrease2 = 1.2f;
					if (myDamagedAgent.statusEffects.hasTrait("MoreFollowersLessDamageToPlayer2"))
					{
						MFCMDIncrease2 = 1.4f;
					}
					for (int Moxe2 = 0; Moxe2 < gc.agentList.Count; Moxe2++)
					{
						Agent MFCMDCurAgent2 = gc.agentList[Moxe2];
						if (MFCMDCurAgent2.hasEmployer && MFCMDCurAgent2.employer == myDamagedAgent)
						{
							if (Vector2.Distance(MFCMDCurAgent2.tr.position, myDamagedAgent.tr.position) < 10.24f)
							{
								damage /= MFCMDIncrease2;
								MFCMDIterator2++;
								if (MFCMDIterator2 >= 3 && !gc.challenges.Contains("NoLimits"))
								{
									break;
								}
							}
						}
					}
				}
				// A victim that could see the causer gets a two-second attack cooldown, set
				// outside test runs only.
				if (!testOnly && wallExCan)
				{
					myDamagedAgent.attackCooldown = 2f;
				}
			}
			if (damagedObjectReal && damagerAgent)
			{
				// Bars give way at 99 damage to a MeleeDestroysWalls2 causer; BarbedWire gives way
				// to either trait.
				if (objectName == "Bars" || objectName == "BarbedWire")
				{
					if (myDamagerAgent.statusEffects.hasTrait("MeleeDestroysWalls2"))
					{
						damage = 99f;
					}
					else if (myDamagerAgent.statusEffects.hasTrait("MeleeDestroysWalls") && objectName == "BarbedWire")
					{
						damage = 99f;
					}
				}
			}
			// Damage is capped at 200 and then truncated and clamped to 1 to 1000, so 0.4 becomes
			// 1 and 350 becomes 200.
			if (damage > 200f)
			{
				damage = 200f;
			}
			int damageToDoFinal = Mathf.Clamp((int)damage, 1, 1000);
			// A thrown item that did no damage, and a fireproof target, get exactly 0 instead of
			// the minimum of 1.
			if ((damagerObject.isItem && damageType == "Throw" && damage == 0f) || selfInflicted)
			{
				damageToDoFinal = 0;
			}
			if (damagerAgent && damagedAgent && !testOnly)
			{
				// Only a blow that leaves the victim alive, with damage below its current health,
				// can add hate.
				if (damageToDoFinal < myDamagedAgent.health)
				{
					Relationship checkIfInvisible = myDamagedAgent.relationships.GetRelationship(myDamagerAgent);
					relStatus myRelCode = relStatus.Neutral;
                    bool myDontGiveMoneyTowardPersonalQuest = false;
					// Without a relationship entry the victim's code stays Neutral and the
					// sawBecomeHidden exception does not apply.
					if (checkIfInvisible != null)
					{
						myRelCode = checkIfInvisible.relTypeCode;
                        myDontGiveMoneyTowardPersonalQuest = checkIfInvisible.sawBecomeHidden;
                    }
					// An invisible attacker adds hate only when the victim saw it become hidden.
					if (!myDamagerAgent.invisible || myDontGiveMoneyTowardPersonalQuest)
					{
						if (wallExCan)
						{
							// Direct hits by a player on another machine are not turned into hate
							// here, while items and explosions are, whoever caused them.
							if (myDamagerAgent.isPlayer <= 0 || myDamagerAgent.localPlayer || damagerObject.isItem || damagerObject.isExplosion)
							{
								// Explosions flagged noAngerOnHit add no hate. The hate added is
								// the final damage clamped to 5 to 200, so a hit of 3 adds 5;
								// justHitByAgent3 is raised only around that call.
								if (!damagerObject.isExplosion || !damagerObject.noAngerOnHit)
								{
									myDamagedAgent.justHitByAgent3 = true;
									myDamagedAgent.relationships.AddRelHate(myDamagerAgent, Mathf.Clamp(damageToDoFinal, 5, 200));
									myDamagedAgent.justHitByAgent3 = false;
								}
							}
							// The victim's relationship code from before the hit is passed on for
							// the alignment check.
							myDamagedAgent.relationships.PotentialAlignmentCheck(myRelCode);
						}
					}
				}
				// Records the attacker as just-hitting only when the victim could see it; the two
				// fields below are set in every case.
				if (wallExCan)
				{
					myDamagedAgent.SetJustHitByAgent(myDamagerAgent);
				}
				myDamagedAgent.justHitByAgent2 = myDamagerAgent;
				myDamagedAgent.lastHitByAgent = myDamagerAgent;
				// Hits between two non-inhuman agents alert enforcers: within 10.8 units of the
				// blast for explosions, 7.4 otherwise. When the causer has a nonzero ownerID a
				// second alert is raised with the roles swapped.
				if (!myDamagerAgent.inhuman && !myDamagedAgent.inhuman)
				{
					if (damagerObject.isExplosion)
					{
						Explosion myExplosion = (Explosion)damagerObject;
						if (myExplosion.explosionType == "Huge" || myExplosion.explosionType == "Ridiculous")
						{
							gc.EnforcerAlertAttack(myDamagerAgent, myDamagedAgent, 10.8f, myExplosion.tr.position);
							if (myDamagerAgent.ownerID != 0)
							{
								gc.EnforcerAlertAttack(myDamagedAgent, myDamagerAgent, 10.8f, myExplosion.tr.position);
							}
						}
						else
						{
							gc.EnforcerAlertAttack(myDamagerAgent, myDamagedAgent, 10.8f, myExplosion.tr.position);
							if (myDamagerAgent.ownerID != 0)
							{
								gc.EnforcerAlertAttack(myDamagedAgent, myDamagerAgent, 10.8f, myExplosion.tr.position);
							}
						}
					}
					else
					{
						gc.EnforcerAlertAttack(myDamagerAgent, myDamagedAgent, 7.4f);
						if (myDamagerAgent.ownerID != 0)
						{
							gc.EnforcerAlertAttack(myDamagedAgent, myDamagerAgent, 7.4f);
						}
					}
				}
				// Stores the final damage on the victim, also for blows that kill.
				myDamagedAgent.damagedAmount = damageToDoFinal;
				// Hitting an agent named Slave starts the ownership check of that slave's owners.
				if (myDamagedAgent.agentName == "Slave")
				{
					StartCoroutine(myDamagedAgent.agentInteractions.OwnCheckSlaveOwners(myDamagedAgent, myDamagerAgent));
				}
				// Attacking an NPC that has no employer, is not zombified and does not suppress
				// enforcer alerts marks the causer as having attacked.
				if (myDamagedAgent.isPlayer == 0 && !myDamagedAgent.hasEmployer && !myDamagedAgent.zombified && !myDamagedAgent.noEnforcerAlert)
				{
					myDamagerAgent.oma.hasAttacked = true;
				}
			}

			if (damagedObjectReal)
			{
				if (damagerAgent)
				{
					// Outside test runs an ObjectReal records its last hitter and damage, and a
					// quest object triggers an ownership check against the causer.
					if (!testOnly)
					{
						myDamagedObjectReal.lastHitByAgent = myDamagerAgent;
						myDamagedObjectReal.damagedAmount = damageToDoFinal;
						if (myDamagedObjectReal.useForQuest != null || myDamagedObjectReal.destroyForQuest != null)
						{
							gc.OwnCheck(myDamagerAgent, myDamagedObjectReal.gameObject, "Normal", 0);
						}
					}
					if (!myDamagerAgent.objectAgent)
					{
						// An agent whose sprite scale exceeds 1 breaks an ObjectReal at 99 damage,
						// even in test runs.
						if (myDamagerAgent.agentSpriteTransform.localScale.x > 1f)
						{
							damageToDoFinal = 99;
						}
					}
				}
				else if (!testOnly)
				{
					myDamagedObjectReal.lastHitByAgent = null;
					myDamagedObjectReal.damagedAmount = damageToDoFinal;
				}
			}

			// Most hits return the damage here. Only a bankable shotgun pellet against a
			// non-ObjectReal target outside a client report goes on to be banked.
			if (!shotgunSeparate || damagedObjectReal || fromClient)
			{
				return damageToDoFinal;
			}

			// Banks the pellet's damage and remembers the damager, its rotation for knockback and,
			// for bullets, the bullet itself, for TickEndDamage to use.
			tickEndDamage += damageToDoFinal;
			tickEndObject = damagerObject;
			tickEndRotation = damagerObject.tr.rotation;
			if (fromClient)
			{
				tickEndDamageFromClient = true;
			}
			else
			{
				tickEndDamageFromClient = false;
			}
			if (tickEndObject.isBullet)
			{
				tickEndBullet = (Bullet)tickEndObject;
			}

			// Returns 9999 instead of the damage once the pellet is banked; the real amount is
			// applied later by TickEndDamage.
			return 9999;
		}

    // Determine what buttons are shown and what they say
    public virtual void DetermineButtons()
    {
        // Empties the three button lists. ShowObjectButtons hands all three to the GUI together,
        // so anything that fills them after this call should fill them in step.
        buttons.Clear();
        buttonsExtra.Clear();
        buttonPrices.Clear();
    }

    /// <summary>
    /// Asks the interacting agent's world-space GUI to redraw this object's buttons;
    /// interactingAgent must be set or this throws.
    /// </summary>
    public void RefreshButtons()
    {
        interactingAgent.worldSpaceGUI.RefreshObjectButtons(this);
    }

    // What happens when a player presses an "object button"
    public virtual void PressedButton(string buttonText)
    {
        PressedButton(buttonText, 0);
    }

    public virtual void PressedButton(string buttonText, int buttonPrice)
    {
        // Base handling only records that a local player's interact press was used; buttonText and
        // buttonPrice are not read here.
        if (interactingAgent != null)
        {
            // Non-keyboard controllers always count, while keyboard users count only when keyCheck
            // reports the Interact button for that agent.
            if (interactingAgent.controllerType != "Keyboard" || (interactingAgent.controllerType == "Keyboard" && gc.playerControl.keyCheck(buttonType.Interact, interactingAgent)))
            {
                if (interactingAgent.localPlayer)
                {
                    interactingAgent.mainGUI.invInterface.justPressedInteract = true;
                }
            }
        }
    }

    /// <summary>
    /// Empty virtual hook in this class.
    /// </summary>
    public virtual void EnteredButton(string buttonText)
    {
    }

    /// <summary>
    /// This class accepts no item, so using one on it reports failure.
    /// </summary>
    public virtual bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        return false;
    }

    public virtual bool playerHasUsableItem(InvItem myItem)
    {
        return false;
    }

    public void ShowChest()
    {
        // Opens objectInvDatabase as a chest for the interacting agent, which must be set.
        interactingAgent.worldSpaceGUI.ShowChest(go, objectInvDatabase, interactingAgent);
    }

    public void HideChest()
    {
        if (interactingAgent != null)
        {
            // Only a local player with a chest open closes GUI; one leaving interaction range
            // closes the whole inventory instead.
            if (interactingAgent.localPlayer && interactingAgent.worldSpaceGUI.openedChest == true)
            {

                if (exitingRange)
                {
                    interactingAgent.mainGUI.HideInventory();
                }
                else
                {
                    interactingAgent.worldSpaceGUI.HideChest(interactingAgent);
                }
            }
            if (objectInvDatabase != null)
            {
                // A real chest that has been interacted with and is now empty becomes
                // non-interactable when it is closed.
                if (chestReal && objectInvDatabase.isEmpty() && hasInteracted)
                {
                    MakeChestNonInteractable();
                }
            }
        }
    }

    public void MakeChestNonInteractable()
    {
        // Requires an ObjectReal component on this GameObject; the light is switched off and
        // highlighting suppressed.
        ObjectReal myObjectReal = GetComponent<ObjectReal>();
        myObjectReal.noLight = true;
        noHighlighting = true;
        // Builds the display name from the localized object name and the localized word Empty,
        // joined by a space, and a second version joined by a line break.
        myObjectReal.objectRealRealName = gc.nameDB.GetName(objectName, "Object") + " " + gc.nameDB.GetName("Empty", "Object");
        myObjectReal.objectRealRealName2 = gc.nameDB.GetName(objectName, "Object") + "\n" + gc.nameDB.GetName("Empty", "Object");
        if (lightReal != null)
        {
            lightReal.gameObject.SetActive(false);
            gc.spawnerMain.SetLighting(this);
        }
        if (nonQuestObjectMarker != null)
        {
            // The non-quest marker is removed unless the object is a big quest object that must
            // break for the athlete quest.
            if (!isBigQuestObject || !myObjectReal.breakForAthleteQuest)
            {
                Destroy(nonQuestObjectMarker);
            }
        }

        // A multiplayer server repeats the change on clients through an RPC.
        if (gc.serverPlayer && gc.multiplayerMode)
        {
            gc.playerAgent.objectMult.CallRpcMakeChestNonInteractable(objectNetID);
        }
    }

    public void ShowNPCChest()
    {
        // Shows the special inventory created by SetupSpecialInvDatabase, flagged as special.
        ShowNPCChest(specialInvDatabase, true);
    }

    public void ShowNPCChest(InvDatabase myDatabase, bool isSpecialDatabase)
    {
        // Opening the NPC chest hides the object buttons.
        interactingAgent.worldSpaceGUI.ShowNPCChest(go, myDatabase, interactingAgent, isSpecialDatabase);
        HideObjectButtons();
    }
    public void HideNPCChest()
    {
        // Same pattern as HideChest, for the NPC chest panel.
        if (interactingAgent != null)
        {
            if (interactingAgent.localPlayer && interactingAgent.worldSpaceGUI.openedNPCChest == true)
            {
                if (exitingRange)
                {
                    interactingAgent.mainGUI.HideInventory();
                }
                else
                {
                    interactingAgent.worldSpaceGUI.HideNPCChest(interactingAgent);
                }
            }
        }
    }

    public void ShowUseOn(string useOnType)
    {
        // Opens the inventory in use-on mode for useOnType and hides the object buttons.
        interactingAgent.mainGUI.ShowUseOnInventory(go, interactingAgent, useOnType);
        HideObjectButtons();
    }

    public void HideUseOn()
    {
        if (interactingAgent != null)
        {
            // Only a local player with a use-on panel open closes the inventory.
            if (interactingAgent.worldSpaceGUI.openedUseOn && interactingAgent.localPlayer)
            {
                interactingAgent.mainGUI.HideInventory();
            }
        }
    }

    public void ShowObjectButtons()
    {
        // Shows the three button lists prepared by DetermineButtons.
        interactingAgent.worldSpaceGUI.ShowObjectButtons(go, buttons, buttonsExtra, buttonPrices);
    }

    public void HideObjectButtons()
    {
        if (interactingAgent != null)
        {
            if (interactingAgent.localPlayer)
            {
                if (interactingAgent.worldSpaceGUI.openedObjectButtons == true)
                {
                    interactingAgent.worldSpaceGUI.HideObjectButtons();
                }
            }
        }
    }

    public void ShowBigImage(string textName, string imageName, string special)
    {
        // Records this object as the GUI's interaction object so the big image belongs to it.
        interactingAgent.mainGUI.ShowBigImage(textName, imageName, special, this);
        interactingAgent.worldSpaceGUI.intObject = go;
    }

    public void HideBigImage()
    {
        if (interactingAgent != null)
        {
            if (interactingAgent.localPlayer)
            {
                if (interactingAgent.mainGUI.openedBigImage)
                {
                    interactingAgent.mainGUI.HideBigImage();
                }
            }
        }
    }

    public void ShowScrollingMenu(string type)
    {
        // Opens the scrolling menu of the given type and hides the object buttons.
        interactingAgent.mainGUI.ShowScrollingMenu(type, this, interactingAgent);
        if (interactingAgent != null)
        {
            interactingAgent.worldSpaceGUI.HideObjectButtons();
        }
    }

    public void HideScrollingMenu()
    {
        if (interactingAgent != null)
        {
            if (interactingAgent.localPlayer && interactingAgent.mainGUI.openedScrollingMenu)
            {
                interactingAgent.mainGUI.HideScrollingMenu();
            }
        }
    }

    public bool TargetObject(PlayfieldObject otherObject, string combineType)
    {
        // Delegates to the interactions helper, passing this object and its interacting agent.
        return playfieldObjectInteractions.TargetObject(this, interactingAgent, otherObject, combineType);
    }

    public void SetupSpecialInvDatabase()
    {
        // Creates the special inventory on request. Agents skip it when they are players, came
        // from a previous level, or already have one after loading has finished while this machine
        // is the server or the agent is a player.
        bool doIt = true;
        if (isAgent)
        {
            if (GetComponent<Agent>().isPlayer > 0 || GetComponent<Agent>().npcFromPreviousLevel > 0 || (gc.loadComplete && (gc.serverPlayer || GetComponent<Agent>().isPlayer != 0) && hasSpecialInvDatabase))
            {
                doIt = false;
            }
        }
        if (doIt)
        {
            hasSpecialInvDatabase = true;
            // Instantiates the prefab once as a child placed at this object's position; later
            // calls reuse the same inventory.
            if (specialInvDatabase == null)
            {
                GameObject newInvDatabase = Instantiate(gc.spawnerMain.specialInvDatabasePrefab, tr) as GameObject;
                newInvDatabase.transform.position = tr.position;
                specialInvDatabase = newInvDatabase.GetComponent<InvDatabase>();
            }
        }
    }

    public void DestroyKeyItem(string myItemType)
    {
        // By default the removal is also sent to the other machines.
        DestroyKeyItem(myItemType, true);
    }

    public void DestroyKeyItem(string myItemType, bool sendToOthers)
    {
        // In multiplayer the removal is forwarded through the player agent's playfield component
        // first, unless sendToOthers is false.
        if (gc.multiplayerMode && sendToOthers)
        {
            gc.playerAgent.objectMultPlayfield.DestroyKeyItem(this, myItemType);
        }
        // Searches keys lying in the world first and agents' inventories second, and consumes at
        // most one key.
        bool foundKey = false;
        for (int i = 0; i < gc.itemList.Count; i++)
        {
            if (gc.itemList[i].itemName == myItemType)
            {
                // A world key fits when it lists this object's chunk, or its sector when that is
                // not 0; in the tutorial any key of that name fits.
                if (gc.levelType == "Tutorial" || (gc.itemList[i].invItem.chunks.Contains(startingChunk) || (gc.itemList[i].invItem.sectors.Contains(startingSector) && startingSector != 0)))
                {
                    Item myItem = gc.itemList[i];
                    myItem.invItem.chunks.Remove(startingChunk);
                    myItem.invItem.sectors.Remove(startingSector);
                    // The chunk description is removed from the key's contents; it comes from
                    // startingChunkReal, else from the level chunk with a matching ID, else stays
                    // empty.
                    string chunkString = string.Empty;
                    if (startingChunkReal != null)
                    {
                        chunkString = startingChunkReal.description;
                    }
                    else
                    {
                        for (int i2 = 0; i2 < gc.loadLevel.levelChunks.Count; i2++)
                        {
                            if (gc.loadLevel.levelChunks[i2].chunkID == startingChunk)
                            {
                                chunkString = gc.loadLevel.levelChunks[i2].description;
                                break;
                            }
                        }
                    }

                    myItem.invItem.contents.Remove(chunkString);

                    gc.mainGUI.invInterface.DirtySlots();
                    // One use is taken off the world key; at a count of 0 the item is marked
                    // destroyed for real and removed.
                    myItem.invItem.invItemCount--;
                    if (myItem.invItem.invItemCount == 0)
                    {
                        myItem.destroyedForReal = true;
                        myItem.DestroyMe();
                    }
                    // The tutorial is told that a key was used on a door.
                    foundKey = true;
                    if (gc.levelType == "Tutorial")
                    {
                        gc.tutorial.UseKeyOnDoor();
                    }
                    break;
                }
            }
        }

        if (!foundKey)
        {
            // When no world key fit, the first inventory key listing this chunk or nonzero sector
            // gets the same edits and loses one from its count.
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                InvItem key = gc.agentList[i].inventory.FindItem(myItemType);
                if (key != null)
                {
                    if (key.chunks.Contains(startingChunk) || (key.sectors.Contains(startingSector) && startingSector != 0))
                    {
                        key.chunks.Remove(startingChunk);
                        key.sectors.Remove(startingSector);
                        string chunkString = string.Empty;
                        if (startingChunkReal != null)
                        {
                            chunkString = startingChunkReal.description;
                        }
                        else
                        {
                            for (int i2 = 0; i2 < gc.loadLevel.levelChunks.Count; i2++)
                            {
                                if (gc.loadLevel.levelChunks[i2].chunkID == startingChunk)
                                {
                                    chunkString = gc.loadLevel.levelChunks[i2].description;
                                    break;
                                }
                            }
                        }

                        key.contents.Remove(chunkString);
                        key.database.SubtractFromItemCount(key, 1);
                        foundKey = true;
                        if (gc.levelType == "Tutorial")
                        {
                            gc.tutorial.UseKeyOnDoor();
                        }
                        break;
                    }
                }
            }
        }
    }

    public void DestroySlaveHelmetRemote(int helmetItemCode)
    {
        // By default the destruction is also sent to the other machines.
        DestroySlaveHelmetRemote(helmetItemCode, true);
    }

    public void DestroySlaveHelmetRemote(int helmetItemCode, bool sendToOthers)
    {
        // Like DestroyKeyItem, multiplayer forwards the request first unless sendToOthers is
        // false.
        if (gc.multiplayerMode && sendToOthers)
        {
            gc.playerAgent.objectMultPlayfield.DestroySlaveHelmetRemote(this, helmetItemCode);
        }
        bool foundRemote = false;
        for (int i = 0; i < gc.itemList.Count; i++)
        {
            // A remote in the world matching the helmet's item code is destroyed outright, and the
            // search stops there.
            if (gc.itemList[i].itemName == "SlaveHelmetRemote" && gc.itemList[i].invItem.tiedToItemCode == helmetItemCode)
            {
                Item myItem = gc.itemList[i];
                myItem.DestroyMe();
                foundRemote = true;
                break;
            }
        }

        if (!foundRemote)
        {
            // Otherwise one matching remote is taken from an agent's inventory.
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                InvItem remote = gc.agentList[i].inventory.FindItem("SlaveHelmetRemote");
                if (remote != null)
                {
                    if (remote.tiedToItemCode == helmetItemCode)
                    {
                        // Agents with the Enslave ability keep their remote unless they are
                        // possessing.
                        if (!gc.agentList[i].statusEffects.hasSpecialAbility("Enslave") || gc.agentList[i].possessing)
                        {
                            remote.database.SubtractFromItemCount(remote, 1);
                            foundRemote = true;
                            break;
                        }
                    }
                }
            }
        }
    }

    public Vector3 FindDamageNoisePos(Vector3 originalPos)
    {
        // Returns the position a damage noise should come from; the given position is used unless
        // a prison rule below applies.
        Vector3 myPos = originalPos;
        if (playfieldObjectType == "ObjectReal")
        {
            ObjectReal myObject = (ObjectReal)this;
            // Prison windows, doors and walls move the noise 0.16 units along the axis of their
            // direction, e.g. an S-facing one 0.16 up.
            if (myObject.prisonObject != 0)
            {
                if (myObject.objectName == "Window" || myObject.objectName == "Door" || myObject.objectWall)
                {
                    if (myObject.direction == "S")
                    {
                        myPos = new Vector3(myObject.tr.position.x, myObject.tr.position.y + 0.16f, myObject.tr.position.z);
                    }
                    else if (myObject.direction == "N")
                    {
                        myPos = new Vector3(myObject.tr.position.x, myObject.tr.position.y - 0.16f, myObject.tr.position.z);
                    }
                    else if (myObject.direction == "E")
                    {
                        myPos = new Vector3(myObject.tr.position.x - 0.16f, myObject.tr.position.y, myObject.tr.position.z);
                    }
                    else if (myObject.direction == "W")
                    {
                        myPos = new Vector3(myObject.tr.position.x + 0.16f, myObject.tr.position.y, myObject.tr.position.z);
                    }
                }
                else
                {
                    // Other prison objects, prisoner agents and prison items return the fixed
                    // position (5000, 5000, 5000).
                    myPos = new Vector3(5000f, 5000f, 5000f);
                }
            }
        }
        else if (playfieldObjectType == "Agent")
        {
            Agent myObject = (Agent)this;
            if (myObject.prisoner > 0)
            {
                myPos = new Vector3(5000f, 5000f, 5000f);
            }
        }
        else if (playfieldObjectType == "Item")
        {
            Item myObject = (Item)this;
            if (myObject.prisonObject > 0)
            {
                myPos = new Vector3(5000f, 5000f, 5000f);
            }
        }
        return myPos;
    }

    /// <summary>
    /// Empty virtual hook in this class.
    /// </summary>
    public virtual void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
    }

    public void DestroyLightReal()
    {
        // Hides the light locally; a multiplayer server also tells clients to do so for real
        // objects.
        if (lightReal != null)
        {
            lightReal.gameObject.SetActive(false);
        }
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            if (playfieldObjectType == "ObjectReal")
            {
                objectMultObject.CallRpcDestroyLightReal();
            }
        }
    }

    private IEnumerator RemoveObjectRealLate()
    {
        // The flag makes a second start while one is running do nothing.
        if (!removingObjectRealLate)
        {
            ObjectReal myObjectReal = (ObjectReal)this;
            removingObjectRealLate = true;
            // The object joins the animated-sprite list for the frames it still flashes and is
            // removed from it again below.
            gc.objectRealListAnimatedSprite.Add(myObjectReal);
            int extraTime = 0;
            if (objectName == "Generator" || objectName == "Generator2")
                Debug.Log(objectName + " RemoveObjectLate 1");
            objectSprite.flashingRepeatedly = false;
            if (myObjectReal.animator != null)
            {
                myObjectReal.animator.enabled = false;
            }
            // Waits while the sprite still flashes and is on camera, for at most 10 frames.
            while (objectSprite.flashTime > 0 && onCamera && extraTime < 10)
            {
                extraTime++;
                yield return null;
            }
            if (objectName == "Generator" || objectName == "Generator2")
                Debug.Log(objectName + " RemoveObjectLate2 - " + myObjectReal.destroyed);
            // Turns the renderer off and removes the object from the GameController's object
            // lists, the dictionary and the quest lists.
            objectSprite.flashTime = 0;
            objectSprite.mustRefreshColor = true;
            objectSprite.SetRenderer("Off");
            objectSprite.RefreshRenderer();
            myObjectReal.onCamera = false;
            gc.playfieldObjectDic.Remove(myObjectReal.UID);
            gc.objectRealList.Remove(myObjectReal);
            gc.objectRealListActive.Remove(myObjectReal);
            gc.objectRealListAnimator.Remove(myObjectReal);
            gc.objectRealListAnimatedSprite.Remove(myObjectReal);
            gc.objectRealListUpdate.Remove(myObjectReal);
            gc.quests.RemoveObjectFromQuestLists(myObjectReal);
            // Extra sprites other than the main one are dropped from the global extra-sprite list.
            if (playfieldObjectReal.extraSprites.Count > 0)
            {
                for (int i = 0; i < playfieldObjectReal.extraSprites.Count; i++)
                {
                    if (playfieldObjectReal.extraSprites[i] != playfieldObjectReal.objectSprite)
                    {
                        gc.extraObjectSprites.Remove(playfieldObjectReal.extraSprites[i]);
                    }
                }
            }
            // One second later the guard is released and the object is marked destroyed.
            yield return new WaitForSeconds(1f);
            removingObjectRealLate = false;
            if (objectName == "Generator" || objectName == "Generator2")
                Debug.Log(objectName + " RemoveObjectLate3 - " + myObjectReal.destroyed);
            myObjectReal.destroyed = true;
        }
    }

    /// <summary>
    /// Empty virtual overload in this class.
    /// </summary>
    public virtual void DestroyMe(PlayfieldObject damagerObject)
    {
    }

    public virtual void DestroyMe()
    {
        // Noise that is not a bullet takes the short DestroyNoise path and stops here.
        if (isNoise && !isBullet)
        {
            DestroyNoise();
            return;
        }
        // Anything else but a bullet first ends its danger, unless that danger is of type Prison.
        if (!isNoise && !isBullet)
        {
            if (danger != null && danger.dangerType != "Prison")
            {
                danger.DestroyLate();
            }
            Agent theAgent = null;
            // Removes this GameObject and its direct children from each player's interaction
            // trigger list so no player keeps interacting with it.
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                theAgent = gc.playerAgentList[i];
                try
                {
                    if (theAgent.isPlayer != 0 && theAgent.interactionHelper != null)
                    {
                        if (theAgent.interactionHelper.TriggerList.Contains(gameObject))
                        {
                            theAgent.interactionHelper.TriggerList.Remove(gameObject);
                        }
                        foreach (Transform item in tr)
                        {
                            if (theAgent.interactionHelper.TriggerList.Contains(item.gameObject))
                            {
                                theAgent.interactionHelper.TriggerList.Remove(item.gameObject);
                            }
                        }
                    }
                }
                catch
                {
                }
                // For an agent, each pass over the players removes at most one entry in its own
                // relationship list whose agent ID equals its own.
                try
                {
                    if (isAgent)
                    {
                        Agent otherAgent = playfieldObjectAgent;
                        for (int i2 = 0; i2 < otherAgent.relationships.RelList.Count; i2++)
                        {
                            Relationship myRel = otherAgent.relationships.RelList[i2];
                            try
                            {
                                if (myRel.agent.agentID == otherAgent.agentID)
                                {
                                    otherAgent.relationships.RelList.Remove(myRel);
                                    break;
                                }
                            }
                            catch
                            {
                                Debug.LogError("Error removing relationship: " + this + " - " + myRel);
                            }
                        }
                    }
                }
                catch
                {
                    Debug.LogError("Error removing relationship: " + this);
                }
            }
        }
        // Dictionary.Remove with a missing key simply returns false; the catch covers a missing
        // gc.
        try
        {
            gc.playfieldObjectDic.Remove(UID);
        }
        catch
        {
            Debug.LogError("Error Removing PlayfieldObjectDic UID");
        }

        // ObjectReal wreckage cleanup: agents stop taking interest in it and RemoveObjectRealLate
        // hides it over the next frames.
        if (isObjectReal)
        {
            playfieldObjectReal.RemoveAgentInterests();
            StartCoroutine(RemoveObjectRealLate());
            try
            {
                // A cleared non-quest object that is not important to clients leaves the list of
                // destroyed objects.
                if (spr.CurrentSprite.name == "Clear" && !playfieldObjectReal.questChest && !playfieldObjectReal.destroyableForQuest && !playfieldObjectReal.importantToClient)
                {
                    gc.objectRealListWithDestroyed.Remove((ObjectReal)this);
                }
            }
            catch
            {
                Debug.LogError("Error removing from objectRealListWithDestroyed: " + this);
            }
        }
        else if (isAgent)
        {
            // Agents clear their lists and related objects in DestroyAgentExtras.
            DestroyAgentExtras();
        }
        else if (isItem)
        {
            // Items leave the dictionaries and the item, money and weapon lists.
            gc.playfieldObjectDic.Remove(UID);
            gc.itemDic.Remove(playfieldObjectItem.itemID);
            gc.itemList.Remove(playfieldObjectItem);
            gc.moneyList.Remove(playfieldObjectItem);
            gc.weaponList.Remove(playfieldObjectItem);
        }
        else if (isWreckage)
        {
            gc.wreckageList.Remove(playfieldObjectItem);
        }
        else if (isBullet)
        {
            gc.bulletDic.Remove(playfieldObjectBullet.bulletID);
            gc.bulletList.Remove(playfieldObjectBullet);
        }
        else if (isNoise)
        {
            gc.noiseDic.Remove(playfieldObjectNoise.noiseID);
            gc.noiseList.Remove(playfieldObjectNoise);
        }
        else if (isExplosion)
        {
            gc.explosionList.Remove(playfieldObjectExplosion);
        }

        // Chest entries are removed for agents and ObjectReal objects; the catch covers a null
        // playfieldObjectReal on an agent.
        if (isAgent || isObjectReal)
        {
            try
            {
                gc.chestDic.Remove(playfieldObjectReal.chestID);
                gc.chestList.Remove(playfieldObjectReal);
            }
            catch
            {
            }
        }

        // Cursor text is touched only when mainGUI, its invInterface and the cursor text object
        // all exist.
        bool canDoInterfaceStuff = true;
        if (mainGUI != null)
        {
            if (mainGUI.invInterface != null)
            {
                if (mainGUI.invInterface.cursorTextString != null)
                {
                }
                else
                {
                    canDoInterfaceStuff = false;
                }
            }
            else
            {
                canDoInterfaceStuff = false;
            }
        }
        else
        {
            canDoInterfaceStuff = false;
        }
        try
        {
            if (canDoInterfaceStuff)
            {
                // Hides the cursor text when it shows this object's name, or contains the real
                // name of the object, agent or item being destroyed.
                if (mainGUI.invInterface.cursorTextString.text == objectName)
                {
                    mainGUI.invInterface.cursorTextString.text = "";
                    mainGUI.invInterface.HideCursorText();
                }
                else if (isObjectReal)
                {
                    if (mainGUI.invInterface.cursorTextString.text.Contains(playfieldObjectReal.objectRealRealName))
                    {
                        mainGUI.invInterface.cursorTextString.text = "";
                        mainGUI.invInterface.HideCursorText();
                    }
                }
                else if (isAgent)
                {
                    if (mainGUI.invInterface.cursorTextString.text.Contains(playfieldObjectAgent.agentRealName))
                    {
                        mainGUI.invInterface.cursorTextString.text = "";
                        mainGUI.invInterface.HideCursorText();
                    }
                }
                else if (isItem)
                {
                    if (mainGUI.invInterface.cursorTextString.text.Contains(playfieldObjectItem.invItem.invItemRealName))
                    {
                        mainGUI.invInterface.cursorTextString.text = "";
                        mainGUI.invInterface.HideCursorText();
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("Destroy Item CanDoInterfaceStuff Error: " + this);
        }
        // Stops any running countdown.
        timeCountdownClock = -1;

        // Noise and bullets go straight back to the pool; bullets are first put to sleep in
        // physics.
        if (isNoise)
        {
            ObjectPoolExtensions.Recycle(go);
        }
        else if (isBullet)
        {
            rb.Sleep();
            ObjectPoolExtensions.Recycle(go);
        }
        else if (isItem || isWreckage || isExplosion || isFire || isGas)
        {
            // Items, wreckage, explosions, fire and gas hand their temporary lights back to the
            // pool, and all but fire and gas also their particle effect.
            try
            {
                ObjectPoolExtensions.Recycle(tr.Find("LightTemp(Clone)").gameObject);
            }
            catch
            {
            }
            try
            {
                ObjectPoolExtensions.Recycle(tr.Find("LightTemp2(Clone)").gameObject);
            }
            catch
            {
            }
            try
            {
                if (!isFire && !isGas)
                {
                    ObjectPoolExtensions.Recycle(tr.GetComponentInChildren<ParticleEffect>().gameObject);
                }
            }
            catch
            {
            }
            // An item's sprite gets every highlight, use-with-item flag and shader slot reset for
            // its next use, its sounds stop, and a multiplayer server tells clients to destroy it.
            if (isItem)
            {
                objectSprite.SetHighlight("Off");
                objectSprite.flashingRepeatedly = false;
                objectSprite.dangerous = false;
                objectSprite.useWithItem[0] = false;
                objectSprite.useWithItem2[0] = false;
                objectSprite.useWithItemB[0] = false;
                objectSprite.useWithItem[1] = false;
                objectSprite.useWithItem2[1] = false;
                objectSprite.useWithItemB[1] = false;
                objectSprite.useWithItem[2] = false;
                objectSprite.useWithItem2[2] = false;
                objectSprite.useWithItemB[2] = false;
                objectSprite.useWithItem[3] = false;
                objectSprite.useWithItem2[3] = false;
                objectSprite.useWithItemB[3] = false;
                objectSprite.curShader[0] = "Off";
                objectSprite.curHighlight[0] = "Off";
                objectSprite.curShader[1] = "Off";
                objectSprite.curHighlight[1] = "Off";
                objectSprite.curShader[2] = "Off";
                objectSprite.curHighlight[2] = "Off";
                objectSprite.curShader[3] = "Off";
                objectSprite.curHighlight[3] = "Off";
                objectSprite.RefreshRenderer();
                gc.audioHandler.StopSoundsOnDeath(this);
                if (gc.multiplayerMode && gc.serverPlayer)
                {
                    objectMultPlayfield.CallRpcDestroy();
                }
            }

            // Items, wreckage and explosions are put to sleep in physics before the pooled object
            // is recycled.
            if (isItem || isWreckage || isExplosion)
            {
                rb.Sleep();
            }

            ObjectPoolExtensions.Recycle(go);
        }
        else if (isObjectReal && !isFire && !isGas)
        {
            // An ObjectReal is neither destroyed nor recycled: DestroyObjectExtras leaves it in
            // the scene as wreckage.
            DestroyObjectExtras();
            if (gc.multiplayerMode && gc.serverPlayer)
            {
                ObjectReal myPlayfieldObjectReal = playfieldObjectReal;
                if (objectMultPlayfield != null)
                {
                    // A server announces the destruction, at the current position when the object
                    // is being thrown.
                    if (myPlayfieldObjectReal.objectBeingThrown)
                    {
                        objectMultPlayfield.CallRpcDestroyAtPosition(tr.position);
                    }
                    else
                    {
                        objectMultPlayfield.CallRpcDestroy();
                    }
                }

                // A non-quest marker that the server does not control is removed on clients by an
                // RPC.
                if (myPlayfieldObjectReal.nonQuestObjectMarker != null)
                {
                    if (!myPlayfieldObjectReal.nonQuestObjectMarker.controlledByServer)
                    {
                        gc.playerAgent.objectMult.CallRpcDestroyQuestMarker(objectNetID);
                    }
                }
            }
        }
        else if (isAgent)
        {
            Agent myPlayfieldObjectAgent = playfieldObjectAgent;
            for (int i = 0; i < myPlayfieldObjectAgent.inventory.InvItemList.Count; i++)
            {
                InvItem invItem = myPlayfieldObjectAgent.inventory.InvItemList[i];
                // A quest item in the inventory fails each main quest that targets it.
                if (invItem.questItem)
                {
                    for (int i2 = 0; i2 < gc.quests.mainQuestList.Count; i2++)
                    {
                        Quest myQuest = gc.quests.mainQuestList[i2];
                        if (invItem.invItemName == myQuest.questTargetName1)
                        {
                            gc.quests.SetQuestProgress(myQuest, "Failed", "FailLostItem");
                            gc.quests.StartFailedCoroutine(myQuest);
                        }
                    }
                }
            }
            // With agent pools the agent goes back to the pool; otherwise its GameObject is
            // destroyed.
            if (gc.agentPools)
            {
                gc.poolsScene.RemoveAgent(myPlayfieldObjectAgent);
            }
            else
            {
                Destroy(go);
            }
        }
        else
        {
            // Any other kind is destroyed outright.
            Destroy(go);
        }
    }

    /// <summary>
    /// Removes the bullet from the dictionaries and list and recycles it with its temporary light
    /// and particles; the try blocks tolerate a missing light or particle object.
    /// </summary>
    public void DestroyBullet()
    {
        Bullet myBullet = playfieldObjectBullet;
        gc.playfieldObjectDic.Remove(UID);
        gc.bulletDic.Remove(myBullet.bulletID);
        gc.bulletList.Remove(myBullet);
        try
        {
            ObjectPoolExtensions.Recycle(lightTemp.go);
        }
        catch
        {
        }
        try
        {
            ObjectPoolExtensions.Recycle(myBullet.particles.gameObject);
        }
        catch
        {
        }
        ObjectPoolExtensions.Recycle(go);
    }

    /// <summary>
    /// Removes the noise from the dictionaries and list and recycles it.
    /// </summary>
    public void DestroyNoise()
    {
        Noise myNoise = playfieldObjectNoise;
        gc.playfieldObjectDic.Remove(UID);
        gc.noiseDic.Remove(myNoise.noiseID);
        gc.noiseList.Remove(myNoise);
        ObjectPoolExtensions.Recycle(go);
    }

    /// <summary>
    /// Unity calls this when the GameObject is destroyed; it clears the remaining references to the
    /// object held by pools, lists and other agents.
    /// </summary>
    private void OnDestroy()
    {
        // Nothing is cleaned up while the game is restarting.
        if (gc.loadLevel.restartingGame)
        {
            return;
        }
        if (isObjectReal)
        {
            ObjectReal myObjectReal = playfieldObjectReal;
            if (myObjectReal != null)
            {
                // A pooled ObjectReal that may be recycled is removed from its pool; the counters
                // are decremented only while above 0, so they cannot go negative.
                if (gc.objectPools)
                {
                    if (!myObjectReal.dontRecycleOrDestroy && !myObjectReal.mustDestroyNotRecycle)
                    {
                        try
                        {
                            ObjectRealPool pool = gc.poolsScene.objectRealPoolDic[myObjectReal.objectName];
                            if (pool.objectRealList.Contains(myObjectReal))
                            {
                                pool.objectGoList.Remove(gameObject);
                                pool.objectRealList.Remove(myObjectReal);
                                if (pool.objectCount > 0)
                                {
                                    pool.objectCount--;
                                }
                                if (pool.objectIterator > 0)
                                {
                                    pool.objectIterator--;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // The same list removals as RemoveObjectRealLate, plus the big quest list, in case
                // the object is destroyed before that coroutine ends.
                gc.playfieldObjectDic.Remove(myObjectReal.UID);
                gc.objectRealList.Remove(myObjectReal);
                gc.objectRealListActive.Remove(myObjectReal);
                gc.objectRealListAnimator.Remove(myObjectReal);
                gc.objectRealListAnimatedSprite.Remove(myObjectReal);
                gc.objectRealListUpdate.Remove(myObjectReal);
                gc.quests.RemoveObjectFromQuestLists(myObjectReal);
                gc.quests.bigQuestObjectList.Remove(myObjectReal);
                if (playfieldObjectReal.extraSprites.Count > 0)
                {
                    for (int i = 0; i < playfieldObjectReal.extraSprites.Count; i++)
                    {
                        if (playfieldObjectReal.extraSprites[i] != playfieldObjectReal.objectSprite)
                        {
                            gc.extraObjectSprites.Remove(playfieldObjectReal.extraSprites[i]);
                        }
                    }
                }
                // Keeps only destroyed objects that still matter in the list of destroyed objects.
                if (spr != null)
                {
                    if (spr.CurrentSprite.name == "Clear" && !myObjectReal.questChest && !myObjectReal.destroyableForQuest && !myObjectReal.importantToClient)
                    {
                        gc.objectRealListWithDestroyed.Remove(myObjectReal);
                    }
                }
                // Sounds stop only when the object was not already destroyed or being destroyed.
                if (!myObjectReal.destroyed && !myObjectReal.destroying)
                {
                    gc.audioHandler.StopObjectSounds(this);
                }
                // On a client, a quest marker under this object is moved to the marker nest so it
                // outlives the object.
                QuestMarker qM = tr.GetComponentInChildren<QuestMarker>();
                if (qM != null)
                {
                    if (!gc.serverPlayer)
                    {
                        try
                        {
                            qM.transform.SetParent(gc.questMarkerNest.transform);
                        }
                        catch
                        {
                        }
                    }
                }
                // The attached particle effect stops emitting rather than being destroyed.
                if (myObjectReal.attachedParticleEffect != null)
                {
                    ParticleSystem pE = myObjectReal.attachedParticleEffect.GetComponent<ParticleSystem>();
                    var emission = pE.emission;
                    emission.enabled = false;
                }
            }
            else
            {
                Debug.LogError("Error while removing objectReal, objectReal is null");
            }
        }

        else if (isAgent)
        {
            Agent myAgent = playfieldObjectAgent;
            // A pooled agent leaves the pool, with the same non-negative counter rule as objects.
            if (gc.agentPools)
            {
                if (gc.poolsScene != null)
                {
                    if (gc.poolsScene.agentList != null)
                    {
                        if (gc.poolsScene.agentList.Contains(myAgent))
                        {
                            gc.poolsScene.agentListGo.Remove(gameObject);
                            gc.poolsScene.agentList.Remove(myAgent);
                            if (gc.poolsScene.agentCount > 0)
                                gc.poolsScene.agentCount--;
                            if (gc.poolsScene.agentIterator > 0)
                                gc.poolsScene.agentIterator--;
                        }
                    }
                }
            }
            // This block runs in multiplayer for player agents, and for every agent on a client.
            if (gc.multiplayerMode)
            {
                if (myAgent.isPlayer != 0 || !gc.serverPlayer)
                {
                    if (myAgent != null)
                    {
                        if (gc.serverPlayer && myAgent.isPlayer != 0)
                        {
                            myAgent.statusEffects.StopInteractionsDead();
                        }
                        // The server announces why a remote player left: kicked, banned, or
                        // leaving, the last only for verified players and not during a level
                        // transition.
                        if (gc.serverPlayer && !myAgent.localPlayer && myAgent.playerUniqueID != string.Empty && myAgent.playerUniqueID != null && !gc.loadLevel.switchingLevel && !gc.loadLevel.restartingGame)
                        {
                            if (myAgent.clientBeingKicked)
                            {
                                gc.playerAgent.objectMult.SendChatAnnouncement("KickedPlayer2", myAgent.playerUniqueID, myAgent.playerColor + string.Empty);
                            }
                            else if (myAgent.clientBeingBanned)
                            {
                                gc.playerAgent.objectMult.SendChatAnnouncement("BannedPlayer2", myAgent.playerUniqueID, myAgent.playerColor + string.Empty);
                            }
                            else
                            {
                                try
                                {
                                    // Indexes verifiedList by playerColor - 1, so playerColor 2
                                    // reads entry 1.
                                    if (gc.networkManagerExtra.verifiedList[myAgent.playerColor - 1] || myAgent.verifiedAgent)
                                    {
                                        if (!gc.levelTransitioning && !gc.levelJustTransitioned)
                                        {
                                            gc.playerAgent.objectMult.SendChatAnnouncement("LeftGame", myAgent.playerUniqueID, myAgent.playerColor + string.Empty);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        // A player leaves the player list and the end-level pause countdowns.
                        if (myAgent.isPlayer != 0)
                        {
                            gc.playerAgentList.Remove(myAgent);
                            try
                            {
                                gc.playerAgent.objectMult.pauseEndLevelCountdowns.Remove(myAgent);
                            }
                            catch
                            {
                            }
                        }
                        try
                        {
                            // Markers of remote players are switched off on both minimaps.
                            if (myAgent.isPlayer != 1 && !myAgent.localPlayer)
                            {
                                gc.minimap.SetPlayerMarkerInactive(myAgent.playerColor);
                                gc.minimapBig.SetPlayerMarkerInactive(myAgent.playerColor);
                            }
                        }
                        catch
                        {
                            Debug.LogError("Agent OnDestroy minimap error: " + myAgent + " - " + gc.minimap + " - " + gc.minimapBig);
                        }
                        DestroyAgentExtras();
                        try
                        {
                            // Every other agent drops its relationship to this agent and removes
                            // it from its hate, aligned and loyal lists, stopping at the first
                            // match.
                            for (int i = 0; i < gc.agentList.Count; i++)
                            {
                                Agent agent1 = gc.agentList[i];
                                if (agent1 != myAgent && agent1 != null)
                                {
                                    for (int i2 = 0; i2 < agent1.relationships.RelList.Count; i2++)
                                    {
                                        Relationship myRel = agent1.relationships.RelList[i2];
                                        if (myRel.agent == myAgent)
                                        {
                                            agent1.relationships.RelList.Remove(myRel);
                                            agent1.relationships.hateList.Remove(myAgent);
                                            agent1.relationships.alignedList.Remove(myAgent);
                                            agent1.relationships.loyalList.Remove(myAgent);
                                            agent1.relationships.alignedLoyalList.Remove(myAgent);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                            Debug.LogError("Agent OnDestroy relationship error: " + myAgent);
                        }
                        // Clients also remove the agent from every agent list and its AI offset
                        // group, stop its sounds and move its quest marker to the nest.
                        if (!gc.serverPlayer)
                        {
                            try
                            {
                                gc.playfieldObjectDic.Remove(myAgent.UID);
                                gc.agentDic.Remove(myAgent.agentID);
                                gc.agentList.Remove(myAgent);
                                gc.activeBrainAgentList.Remove(myAgent);
                                gc.activeBrainAgentListIDs.Remove(myAgent.agentID);
                                gc.agentFixedUpdateList.Remove(myAgent);
                                gc.lastSawAgentList.Remove(myAgent);
                                gc.deadAgentList.Remove(myAgent);
                                try
                                {
                                    gc.loadLevel.AIOffsetGroups[myAgent.myAIOffsetGroup].Remove(myAgent);
                                }
                                catch
                                {
                                }
                                gc.audioHandler.StopObjectSounds(this);
                                QuestMarker qM = tr.GetComponentInChildren<QuestMarker>();
                                if (qM != null)
                                {
                                    try
                                    {
                                        qM.transform.SetParent(gc.questMarkerNest.transform);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {
                                Debug.LogError("Agent OnDestroy removal error: " + myAgent);
                            }
                        }
                        
                    }
                    else
                    {
                        Debug.LogError("Error while removing agent, agent is null");
                    }
                }
            }

            // When a remote player's agent is destroyed on the server, that player is marked as
            // quitting and the matching connection slot is disconnected.
            if (gc.multiplayerMode && myAgent.isPlayer != 0 && gc.serverPlayer && !myAgent.localPlayer)
            {
                Debug.Log("Destroy Player: " + this + " - " + myAgent.isPlayer);
                myAgent.clientQuitting = true;
                for (int i = 0; i < gc.networkManagerExtra.agentListSolid.Count; i++)
                {
                    if (gc.networkManagerExtra.agentListSolid[i] == myAgent)
                    {
                        Debug.Log("Destroy Player DisconnectReal: " + i);
                        gc.networkManagerExtra.DisconnectReal(i);
                        break;
                    }
                }
            }

            // NPCs are removed from the dictionaries, the agent lists and the quest lists.
            if (myAgent.isPlayer == 0)
            {
                gc.playfieldObjectDic.Remove(myAgent.UID);
                gc.agentDic.Remove(myAgent.agentID);
                gc.agentList.Remove(myAgent);
                gc.activeBrainAgentList.Remove(myAgent);
                gc.activeBrainAgentListIDs.Remove(myAgent.agentID);
                gc.agentFixedUpdateList.Remove(myAgent);
                gc.lastSawAgentList.Remove(myAgent);
                gc.deadAgentList.Remove(myAgent);
                gc.quests.RemoveAgentFromQuestLists(myAgent);
                gc.quests.bigQuestObjectList.Remove(myAgent);
            }
        }
        else if (isItem)
        {
            // Items stop their audio and state indicator and leave the dictionaries and item
            // lists.
            Item myItem = playfieldObjectItem;
            if (myItem != null)
            {
                myItem.StopItemAudio();
                if (myItem.stateIndicator != null)
                {
                    myItem.stateIndicator.StateIndicatorOff();
                }
                gc.playfieldObjectDic.Remove(UID);
                try
                {
                    gc.itemDic.Remove(myItem.itemID);
                }
                catch
                {
                    Debug.LogError("Error removing itemID: " + myItem);
                }
                gc.itemList.Remove(myItem);
                gc.moneyList.Remove(myItem);
                gc.weaponList.Remove(myItem);
            }
            else
            {
                Debug.LogError("Error while removing item, item is null");
            }
        }
        else if (isWreckage)
        {
            // Wreckage only leaves the wreckage list.
            Item myItem = playfieldObjectItem;
            if (myItem != null)
            {
                gc.wreckageList.Remove(playfieldObjectItem);
            }
        }
    }

    /// <summary>
    /// Recycles or destroys the object after about 60 frames: Time.deltaTime × 60, so 1 second at
    /// 60 frames per second.
    /// </summary>
    private IEnumerator Destroying()
    {
        yield return new WaitForSeconds(Time.deltaTime * 60f);
        if (isBullet || isExplosion || isFire || isGas || isNoise)
        {
            ObjectPoolExtensions.Recycle(go);
        }
        else
        {
            Destroy(go);
        }
    }

    /// <summary>
    /// Cleans up everything tied to an agent that leaves play; DestroyMe and OnDestroy call it.
    /// </summary>
    public void DestroyAgentExtras()
    {
        Agent myObjectAgent = playfieldObjectAgent;
        // The agent's melee object has its own UID in the dictionary.
        if (myObjectAgent.melee != null)
        {
            gc.playfieldObjectDic.Remove(myObjectAgent.melee.UID);
        }
        gc.agentDic.Remove(myObjectAgent.agentID);
        gc.agentDicWithBackups.Remove(myObjectAgent.agentID);
        gc.agentList.Remove(myObjectAgent);
        gc.agentListWithBackups.Remove(myObjectAgent);
        gc.activeBrainAgentList.Remove(myObjectAgent);
        gc.activeBrainAgentListIDs.Remove(myObjectAgent.agentID);
        gc.agentFixedUpdateList.Remove(myObjectAgent);
        gc.deadAgentList.Remove(myObjectAgent);
        gc.lastSawAgentList.Remove(myObjectAgent);
        gc.quests.RemoveAgentFromQuestLists(myObjectAgent);
        gc.quests.bigQuestObjectList.Remove(myObjectAgent);
        // A fire burning on the agent is told the agent is gone and ends at once, unless it is
        // already ending.
        if (fire != null && !fire.destroying)
        {
            fire.agentDestroyed = true;
            fire.timeLeft = 0f;
            fire.DestroyMe();
        }
        // The AI offset group lookup throws when the index is missing, hence the catch.
        try
        {
            gc.loadLevel.AIOffsetGroups[myObjectAgent.myAIOffsetGroup].Remove(myObjectAgent);
        }
        catch
        {
        }
        try
        {
            if (danger != null)
            {
                danger.DestroyLate();
            }
        }
        catch
        {
            Debug.LogError("Destroy Danger Error: " + myObjectAgent);
        }
        // Quest and non-quest markers are removed only for a dead agent.
        if (myObjectAgent.dead)
        {
            if (myObjectAgent.questObjectMarker != null)
            {
                try
                {
                    myObjectAgent.questObjectMarker.StartCoroutine(myObjectAgent.questObjectMarker.DestroyLate());
                }
                catch
                {
                }
            }
            if (myObjectAgent.nonQuestObjectMarker != null)
            {
                Destroy(myObjectAgent.nonQuestObjectMarker);
            }
        }
        if (myObjectAgent.talkText != null)
        {
            myObjectAgent.talkText.DestroyMe();
        }
        if (myObjectAgent.stateIndicator != null)
        {
            myObjectAgent.stateIndicator.StateIndicatorOff();
        }
        if (myObjectAgent.agentHealthBar != null)
        {
            myObjectAgent.agentHealthBar.DestroyMe();
        }
        // Status texts and object info displays tied to this object are destroyed.
        for (int i = 0; i < gc.statusTextList.Count; i++)
        {
            if (gc.statusTextList[i].playfieldObject == this)
            {
                gc.statusTextList[i].DestroyMe();
            }
        }
        for (int i = 0; i < gc.objectInfoList.Count; i++)
        {
            if (gc.objectInfoList[i].playfieldObject == this)
            {
                gc.objectInfoList[i].DestroyMe();
            }
        }
        if (lightReal != null)
        {
            lightReal.gameObject.SetActive(false);
        }
        if (myObjectAgent.extraLight != null)
        {
            Destroy(myObjectAgent.extraLight);
        }
        // A player leaving frees every object and agent it was interacting with.
        if (myObjectAgent.isPlayer != 0)
        {
            for (int i = 0; i < gc.objectRealList.Count; i++)
            {
                if (gc.objectRealList[i].interactingAgent == myObjectAgent)
                {
                    gc.objectRealList[i].interactingAgent = null;
                    gc.objectRealList[i].someoneInteracting = false;
                }
            }
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                if (gc.agentList[i].interactingAgent == myObjectAgent)
                {
                    gc.agentList[i].interactingAgent = null;
                    gc.agentList[i].someoneInteracting = false;
                }
            }
        }
        // Agents targeting this one lose it as opponent, except during level transitions.
        if (!gc.levelTransitioning)
        {
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                Agent checkOpponent = gc.agentList[i];
                if (checkOpponent.hasOpponent)
                {
                    if (checkOpponent.opponent.agentID == myObjectAgent.agentID)
                    {
                        checkOpponent.SetOpponent(null);
                    }
                }
            }
        }
        // The server drops quest items, keys, key cards and safe combinations after loading and
        // outside transitions, unless the agent is being destroyed during possession.
        if (gc.serverPlayer && !myObjectAgent.possessingAndDestroying)
        {
            if (gc.loadComplete && (!gc.levelTransitioning))
            {
                for (int i = 0; i < myObjectAgent.inventory.InvItemList.Count; i++)
                {
                    InvItem checkItem = myObjectAgent.inventory.InvItemList[i];
                    if (checkItem.questItem || checkItem.invItemName == "Key" || checkItem.invItemName == "KeyCard" || checkItem.invItemName == "SafeCombination")
                    {
                        myObjectAgent.inventory.DropItem(checkItem);
                    }
                }
            }
            // An object being hoisted is placed at the agent's position and destroyed.
            if (myObjectAgent.hoistingObject != null)
            {
                myObjectAgent.hoistingObject.tr.position = tr.position;
                myObjectAgent.hoistingObject.DestroyMe(null);
            }
        }
        // The protected agent no longer counts as protected.
        if (myObjectAgent.hasProtector)
        {
            myObjectAgent.protectingAgent.hasProtector = false;
        }
    }

    /// <summary>
    /// Turns an ObjectReal into wreckage in place: broken or cleared sprite, no light, no
    /// colliders, no highlights, no markers, no sounds, and an updated pathing graph.
    /// </summary>
    public void DestroyObjectExtras()
    {
        ObjectReal myObjectReal = GetComponent<ObjectReal>();
        if (objectName == "Generator" || objectName == "Generator2")
            Debug.Log(objectName + " DestroyObjectExtras1 - " + myObjectReal.destroyed);
        try
        {
            // Uses the Broken sprite when the sprite collection returns a nonzero ID for the name
            // plus Broken, the object is not a Window, allows a broken sprite and is not on water
            // or a conveyor belt; otherwise the sprite is cleared.
            if (spr.GetSpriteIdByName(objectName + "Broken") != 0 && objectName != "Window" && !myObjectReal.noBrokenSprite && !gc.tileInfo.GetTileData(myObjectReal.tr.position).water && !gc.tileInfo.GetTileData(myObjectReal.tr.position).conveyorBelt)
            {
                spr.SetSprite(objectName + "Broken");
            }
            else
            {
                spr.SetSprite("Clear");
            }
        }
        catch
        {
            // Any error during the check falls back to the cleared sprite.
            spr.SetSprite("Clear");
        }
        // Temporary lights and particle effects go back to the pool; an attached particle effect
        // only stops emitting.
        try
        {
            ObjectPoolExtensions.Recycle(tr.Find("LightTemp(Clone)").gameObject);
        }
        catch
        {
        }
        try
        {
            ObjectPoolExtensions.Recycle(tr.Find("LightTemp2(Clone)").gameObject);
        }
        catch
        {
        }
        try
        {
            ObjectPoolExtensions.Recycle(tr.GetComponentInChildren<ParticleEffect>().gameObject);
        }
        catch
        {
        }
        if (myObjectReal.attachedParticleEffect != null)
        {
            try
            {
                ParticleSystem pE = myObjectReal.attachedParticleEffect.GetComponent<ParticleSystem>();
                var emission = pE.emission;
                emission.enabled = false;
            }
            catch
            {
            }
        }
        // All lights of the object are switched off and any temporary light recycled.
        myObjectReal.noLight = true;
        if (lightReal != null)
        {
            lightReal.gameObject.SetActive(false);
        }
        if (lightTemp != null)
        {
            try
            {
                lightTemp.RecycleMe();
            }
            catch
            {
            }
        }
        if (lightRealSpecial != null)
        {
            lightRealSpecial.gameObject.SetActive(false);
        }
        if (myObjectReal.lightSprite != null)
        {
            myObjectReal.lightSprite.gameObject.SetActive(false);
        }
        if (myObjectReal.talkText != null)
        {
            myObjectReal.talkText.DestroyMe();
        }
        // The tile under the object stops counting as solid and the walls are marked dirty so the
        // change is picked up.
        try
        {
            gc.spawnerMain.SetLighting(this);
            myObjectReal.objectSprite.SetHighlight("Off");
            objectSprite.flashingRepeatedly = false;
            myObjectReal.curTileData.solidObject = false;
            gc.tileInfo.DirtyWalls();
            objectSprite.dangerous = false;
        }
        catch
        {
            Debug.LogError("Error Destroying Object 1: " + this);
        }
        // Every use-with-item flag and shader slot is reset so the wreckage is not highlighted as
        // usable.
        try
        {
            objectSprite.useWithItem[0] = false;
            objectSprite.useWithItem2[0] = false;
            objectSprite.useWithItemB[0] = false;
            objectSprite.useWithItem[1] = false;
            objectSprite.useWithItem2[1] = false;
            objectSprite.useWithItemB[1] = false;
            objectSprite.useWithItem[2] = false;
            objectSprite.useWithItem2[2] = false;
            objectSprite.useWithItemB[2] = false;
            objectSprite.useWithItem[3] = false;
            objectSprite.useWithItem2[3] = false;
            objectSprite.useWithItemB[3] = false;
            objectSprite.curShader[0] = "Off";
            objectSprite.curHighlight[0] = "Off";
            objectSprite.curShader[1] = "Off";
            objectSprite.curHighlight[1] = "Off";
            objectSprite.curShader[2] = "Off";
            objectSprite.curHighlight[2] = "Off";
            objectSprite.curShader[3] = "Off";
            objectSprite.curHighlight[3] = "Off";
        }
        catch
        {
        }
        try
        {
            objectSprite.RefreshRenderer();
            // Starts the delayed list removal; a run already in progress keeps the guard and makes
            // this start do nothing.
            StartCoroutine(RemoveObjectRealLate());
            // Cleared wreckage that matters to no quest leaves the list of destroyed objects.
            if (spr.CurrentSprite.name == "Clear" && !myObjectReal.questChest && !myObjectReal.destroyableForQuest && !myObjectReal.importantToClient)
            {
                gc.objectRealListWithDestroyed.Remove(myObjectReal);
            }
            // Colliders, the item collider child, the mouse box and the hitbox are disabled so the
            // wreckage can no longer be hit or clicked.
            if (myObjectReal.objectCollider != null)
            {
                myObjectReal.objectCollider.enabled = false;
            }
            if (myObjectReal.tr.Find("MovingObjectItemCollider") != null)
            {
                myObjectReal.tr.Find("MovingObjectItemCollider").gameObject.SetActive(false);
            }
            try
            {
                if (objectSprite.hasObjectMouseBox)
                {
                    objectSprite.objectMouseBox.gameObject.SetActive(false);
                }
            }
            catch
            {
                Debug.LogError("Error finding MouseBox for object: " + this);
            }
            // Ends the danger of the danger helper.
            myObjectReal.objectHitbox.enabled = false;
            if (myObjectReal.dangerHelper != null)
            {
                if (myObjectReal.dangerHelper.danger != null)
                {
                    myObjectReal.dangerHelper.danger.DestroyLate();
                }
            }
            // Wreckage caused by fire, or already burnt, turns the burnt colour unless it is
            // fireproof.
            if (destroyedByFire != null || burnt)
            {
                if (!myObjectReal.fireProof)
                {
                    spr.color = gc.burntColor;
                    burnt = true;
                }
            }
        }
        catch
        {
            Debug.LogError("Error Destroying Object 2: " + this);
        }
        try
        {
            if (stateIndicator != null)
            {
                stateIndicator.StateIndicatorOff();
            }
            // The object's agent is removed, and errors are logged without stopping the cleanup.
            try
            {
                myObjectReal.RemoveObjectAgent();
            }
            catch
            {
                Debug.LogError("Error Removing ObjectAgent: " + myObjectReal + " - " + myObjectReal.objectAgent);
            }
            if (questObjectMarker != null)
            {
                try
                {
                    questObjectMarker.StartCoroutine(questObjectMarker.DestroyLate());
                }
                catch
                {
                }
            }
            if (nonQuestObjectMarker != null)
            {
                Destroy(nonQuestObjectMarker);
            }
            if (homeBaseMarker != null)
            {
                Destroy(homeBaseMarker);
            }
            gc.audioHandler.StopSoundsOnDeath(this);
            if (myObjectReal.animator != null)
            {
                myObjectReal.animator.enabled = false;
            }
        }
        catch
        {
            Debug.LogError("Error Destroying Object 3");
        }
        try
        {
            // A fire on the object is ended at once, and its shadows are destroyed.
            if (fire != null && !fire.destroying)
            {
                fire.timeLeft = 0f;
                fire.DestroyMe();
            }
            if (myObjectReal.objectShadow != null)
            {
                Destroy(myObjectReal.objectShadow.gameObject);
            }
            if (myObjectReal.objectShadowCustom != null)
            {
                Destroy(myObjectReal.objectShadowCustom.gameObject);
            }
            // Resets the tag of the area under the pathing helper to 0 and reapplies it to the
            // graph; a helper found by name is cached first.
            if (myObjectReal.pathingHelper != null)
            {
                myObjectReal.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
                myObjectReal.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
            }
            else if (tr.Find("PathingHelper") != null)
            {
                myObjectReal.pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
                myObjectReal.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
                myObjectReal.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
            }
        }
        catch
        {
            Debug.LogError("Error Destroying Object 4");
        }
        try
        {
            // Extra sprites other than the main one are cleared and reset like the main sprite.
            if (myObjectReal.extraSprites.Count > 0)
            {
                for (int i = 0; i < myObjectReal.extraSprites.Count; i++)
                {
                    if (myObjectReal.extraSprites[i] != myObjectReal.objectSprite)
                    {
                        myObjectReal.extraSprites[i].spr.SetSprite("Clear");
                        myObjectReal.extraSprites[i].SetHighlight("Off");
                        myObjectReal.extraSprites[i].flashingRepeatedly = false;
                        myObjectReal.extraSprites[i].dangerous = false;
                        myObjectReal.extraSprites[i].useWithItem[0] = false;
                        myObjectReal.extraSprites[i].useWithItem2[0] = false;
                        myObjectReal.extraSprites[i].useWithItemB[0] = false;
                        myObjectReal.extraSprites[i].useWithItem[1] = false;
                        myObjectReal.extraSprites[i].useWithItem2[1] = false;
                        myObjectReal.extraSprites[i].useWithItemB[1] = false;
                        myObjectReal.extraSprites[i].useWithItem[2] = false;
                        myObjectReal.extraSprites[i].useWithItem2[2] = false;
                        myObjectReal.extraSprites[i].useWithItemB[2] = false;
                        myObjectReal.extraSprites[i].useWithItem[3] = false;
                        myObjectReal.extraSprites[i].useWithItem2[3] = false;
                        myObjectReal.extraSprites[i].useWithItemB[3] = false;
                        myObjectReal.extraSprites[i].curShader[0] = "Off";
                        myObjectReal.extraSprites[i].curHighlight[0] = "Off";
                        myObjectReal.extraSprites[i].curShader[1] = "Off";
                        myObjectReal.extraSprites[i].curHighlight[1] = "Off";
                        myObjectReal.extraSprites[i].curShader[2] = "Off";
                        myObjectReal.extraSprites[i].curHighlight[2] = "Off";
                        myObjectReal.extraSprites[i].curShader[3] = "Off";
                        myObjectReal.extraSprites[i].curHighlight[3] = "Off";
                        myObjectReal.extraSprites[i].RefreshRenderer();
                    }
                }
            }
        }
        catch
        {
        }
        if (objectName == "Generator" || objectName == "Generator2")
            Debug.Log(objectName + " DestroyObjectExtras2 - " + myObjectReal.destroyed);
        // Marked destroyed here and static from now on, even if RemoveObjectRealLate sets it again
        // later.
        myObjectReal.destroyed = true;
        go.isStatic = true;
        // In multiplayer a simple object not yet removed is found by its original position in the
        // simple-object lists.
        if (myObjectReal.simpleObject && !myObjectReal.destroyedSimpleObject && (gc.multiplayerMode))
        {
            int objectID = -1;
            for (int i = 0; i < gc.tileInfo.simpleObjectPositions.Count; i++)
            {
                if (gc.tileInfo.simpleObjectPositions[i] == new Vector2(originalLocation.x, originalLocation.y))
                {
                    objectID = i;
                    break;
                }
            }
            // Removing the same index from both lists keeps simpleObjects and
            // simpleObjectPositions aligned.
            if (objectID != -1)
            {
                gc.tileInfo.simpleObjects.Remove(gc.tileInfo.simpleObjects[objectID]);
                gc.tileInfo.simpleObjectPositions.Remove(gc.tileInfo.simpleObjectPositions[objectID]);
            }
            // Passes the object to the player agent's network component as destroyed.
            gc.playerAgent.objectMult.DestroyObjectSimple(myObjectReal);
        }
    }

    /// <summary>
    /// Scales an item's price by how much ammo or durability it has left and adds value for
    /// contents. The scaling runs unless the object is named AmmoDispenser; for an AmmoDispenser it
    /// runs only when transactionType is PortableSellOMatic.
    /// </summary>
    public float MoneyCostDurabilityAmmo(InvItem myItem, int moneyAmt, float moneyAmtFloat, string transactionType)
    {
        if (objectName != "AmmoDispenser" || objectName == "PawnShopMachine" || transactionType == "PortableSellOMatic")
        {
            // Non-recharging guns scale by ammo left, with a floor of 10 percent of the base
            // price, plus 30 per content: price 100 with 5 of 20 rounds gives 25, with 1 of 20
            // gives 10, and two contents add 60.
            if (myItem.itemType == "WeaponProjectile" && myItem.rechargeAmount == 0)
            {
                moneyAmtFloat *= ((float)myItem.invItemCount / (float)myItem.maxAmmo);
                if (moneyAmtFloat <= moneyAmt * 0.1f)
                {
                    moneyAmtFloat = moneyAmt * 0.1f;
                }
                moneyAmtFloat += myItem.contents.Count * 30;
            }
            else if (myItem.itemType == "WeaponMelee")
            {
                // Melee weapons scale by durability left against initCount, with the same floor
                // and content bonus.
                int myItemSize = myItem.invItemCount;
                // When an agent sells or the art-of-the-deal price applies, durability above
                // initCount counts only as initCount, so the price cannot rise above the base.
                if (myItemSize > myItem.initCount)
                {
                    if (transactionType == "AgentItemSale" || transactionType == "ArtOfTheDealSale")
                    {
                        myItemSize = myItem.initCount;
                    }
                }
                moneyAmtFloat *= ((float)myItemSize / (float)myItem.initCount);
                if (moneyAmtFloat <= moneyAmt * 0.1f)
                {
                    moneyAmtFloat = moneyAmt * 0.1f;
                }
                moneyAmtFloat += myItem.contents.Count * 30;
            }
            else if (myItem.isArmor)
            {
                // Armor scales the same way, but only contents beyond the first add 30 each,
                // capped at 100: five contents add 100, not 120.
                moneyAmtFloat *= ((float)myItem.invItemCount / (float)myItem.initCount);
                if (moneyAmtFloat <= moneyAmt * 0.1f)
                {
                    moneyAmtFloat = moneyAmt * 0.1f;
                }
                moneyAmtFloat += Mathf.Clamp((myItem.contents.Count - 1) * 30, 0, 100);
            }
            else if (myItem.isArmorHead)
            {
                moneyAmtFloat *= ((float)myItem.invItemCount / (float)myItem.initCount);
                if (moneyAmtFloat <= moneyAmt * 0.1f)
                {
                    moneyAmtFloat = moneyAmt * 0.1f;
                }
                moneyAmtFloat += Mathf.Clamp((myItem.contents.Count - 1) * 30, 0, 100);
            }
            else if (myItem.hasCharges)
            {
                // Items with charges replace the price with charges × base price, e.g. 3 charges
                // at 20 give 60, with the same 10 percent floor.
                moneyAmtFloat = myItem.invItemCount * moneyAmt;
                if (moneyAmtFloat <= moneyAmt * 0.1f)
                {
                    moneyAmtFloat = moneyAmt * 0.1f;
                }
            }
        }
        return moneyAmtFloat;
    }

    /// <summary>
    /// Service price with no transaction type.
    /// </summary>
    public int determineMoneyCost(int moneyAmt)
    {
        return determineMoneyCost(moneyAmt, "");
    }

    /// <summary>
    /// Price of a transaction type whose amount is set by the type itself.
    /// </summary>
    public int determineMoneyCost(string transactionType)
    {
        return determineMoneyCost(0, transactionType);
    }

    /// <summary>
    /// Item price: durability scaling, per-unit counts and a quest discount, then the general rules
    /// of the other overload on the truncated result.
    /// </summary>
    public int determineMoneyCost(InvItem myItem, int moneyAmt, string transactionType)
    {
        float moneyAmtFloat = moneyAmt;

        moneyAmtFloat = MoneyCostDurabilityAmmo(myItem, moneyAmt, moneyAmtFloat, transactionType);
        // Thrown weapons bought at a LoadoutMachine are priced per unit, so 3 throwables cost
        // three times as much.
        if (myItem.itemType == "WeaponThrown" && transactionType == "LoadoutMachine")
        {
            moneyAmtFloat *= myItem.invItemCount;
        }
        // At an ATM, items that are not armor, charged items or non-thrown weapons are also priced
        // per unit, except the WaterPistol.
        if (!myItem.isArmor && !myItem.isArmorHead && !myItem.hasCharges)
        {
            if (!myItem.isWeapon || myItem.itemType == "WeaponThrown")
            {
                if (transactionType == "ATMMachine" && myItem.invItemName != "WaterPistol")
                {
                    moneyAmtFloat *= myItem.invItemCount;
                }
            }
        }

        // Halves the price of the item a Shopkeeper quest targets; the other overload doubles
        // ArtOfTheDealSale, so 100 becomes 50 here and 100 again there, before trader traits.
        if (interactingAgent != null && transactionType == "ArtOfTheDealSale")
        {
            if (interactingAgent.bigQuest == "Shopkeeper" && interactingAgent.oma.bigQuestTarget1 == myItem.invItemName)
            {
                moneyAmtFloat /= 2f;
            }
        }

        // The cast truncates, so 74.9 becomes 74 before the general rules run.
        return determineMoneyCost((int)moneyAmtFloat, transactionType);
    }

    /// <summary>
    /// General pricing: a base per transaction type, a growth factor per level for services and
    /// treats, agent-specific discounts, then challenge modifiers. The result is truncated to an
    /// int.
    /// </summary>
    public int determineMoneyCost(int moneyAmt, string transactionType)
    {
        float moneyAmtFloat = moneyAmt;
        // itemDifficulty feeds the quest bribe and quest slave purchase prices.
        int itemDifficulty = gc.FindScenarioDifficulty(this);
        // Level number clamped to 1 to 15, so level prices stop rising after level 15.
        int curScenario = Mathf.Clamp(gc.sessionDataBig.curLevelEndless, 1, 15);
        // These flags pick the multipliers applied after the switch.
        bool hiringType = false;
        bool prepareType = false;
        bool services = false;
        bool treats = false;
        bool realMoney = true;
        bool stockIncrease = true;

        // Transaction types not listed keep the amount passed in.
        switch (transactionType)
        {
            case "AgentItemSale":
                // Buying from an agent: a voucher makes it free, and only the first matching trait
                // applies: HonorAmongThieves2 with a Thief or GoodTrader2 0.3, HonorAmongThieves
                // with a Thief 0.65, GoodTrader 0.65 (0.4 with the super special ability),
                // BadTrader 1.25.
                if (interactingAgent.usingVoucher)
                {
                    moneyAmtFloat = 0;
                }
                if (interactingAgent.statusEffects.hasTrait("HonorAmongThieves2") && playfieldObjectAgent.agentName == "Thief")
                {
                    moneyAmtFloat *= 0.3f;
                }
                else if (interactingAgent.statusEffects.hasTrait("GoodTrader2"))
                {
                    moneyAmtFloat *= 0.3f;
                }
                else if (interactingAgent.statusEffects.hasTrait("HonorAmongThieves") && playfieldObjectAgent.agentName == "Thief")
                {
                    moneyAmtFloat *= 0.65f;
                }
                else if (interactingAgent.statusEffects.hasTrait("GoodTrader"))
                {
                    if (interactingAgent.oma.superSpecialAbility)
                    {
                        moneyAmtFloat *= 0.4f;
                    }
                    else
                    {
                        moneyAmtFloat *= 0.65f;
                    }
                }
                else if (interactingAgent.statusEffects.hasTrait("BadTrader"))
                {
                    moneyAmtFloat *= 1.25f;
                }
                // A Clerk in a MovieTheater charges 2.5 times the price.
                if (playfieldObjectAgent.agentName == "Clerk" && playfieldObjectAgent.startingChunkRealDescription == "MovieTheater")
                {
                    moneyAmtFloat *= 2.5f;
                }
                services = true;
                break;
            case "ArtOfTheDealSale":
                // The art-of-the-deal price starts at twice the amount and then follows the same
                // rules as an agent item sale.
                moneyAmtFloat *= 2f;
                if (interactingAgent.usingVoucher)
                {
                    moneyAmtFloat = 0;
                }
                if (interactingAgent.statusEffects.hasTrait("HonorAmongThieves2") && playfieldObjectAgent.agentName == "Thief")
                {
                    moneyAmtFloat *= 0.3f;
                }
                else if (interactingAgent.statusEffects.hasTrait("GoodTrader2"))
                {
                    moneyAmtFloat *= 0.3f;
                }
                else if (interactingAgent.statusEffects.hasTrait("HonorAmongThieves") && playfieldObjectAgent.agentName == "Thief")
                {
                    moneyAmtFloat *= 0.65f;
                }
                else if (interactingAgent.statusEffects.hasTrait("GoodTrader"))
                {
                    if (interactingAgent.oma.superSpecialAbility)
                    {
                        moneyAmtFloat *= 0.4f;
                    }
                    else
                    {
                        moneyAmtFloat *= 0.65f;
                    }
                }
                else if (interactingAgent.statusEffects.hasTrait("BadTrader"))
                {
                    moneyAmtFloat *= 1.25f;
                }
                if (playfieldObjectAgent.agentName == "Clerk" && playfieldObjectAgent.startingChunkRealDescription == "MovieTheater")
                {
                    moneyAmtFloat *= 2.5f;
                }
                services = true;
                break;
            case "LoadoutMachine":
                // A Soldier with the super special ability gets loadout items free; everyone else
                // pays 75 percent.
                if (interactingAgent.agentName == "Soldier" && interactingAgent.oma.superSpecialAbility)
                {
                    moneyAmtFloat = 0;
                }
                moneyAmtFloat *= 0.75f;
                services = true;
                break;
            case "ATMMachine":
                services = true;
                break;
            case "CloneMachineItem":
                moneyAmtFloat *= 1.25f;
                services = true;
                break;
            case "AmmoDispenser":
                // Requires this object to be an AmmoDispenser: a hacked one charges 0.5625, an
                // unhacked one 0.75, and a Soldier or Doctor with the super special ability pays
                // nothing.
                AmmoDispenser myObjectReal = (AmmoDispenser)this;
                if (myObjectReal.hacked == 1)
                {
                    moneyAmtFloat *= 0.5625f;
                }
                else
                {
                    moneyAmtFloat *= 0.75f;
                }
                if (interactingAgent.agentName == "Soldier" || interactingAgent.agentName == "Doctor")
                {
                    if (interactingAgent.oma.superSpecialAbility)
                    {
                        moneyAmtFloat = 0;
                    }
                }
                services = true;
                break;
            case "CapsuleMachine":
                CapsuleMachine capsuleMachine = (CapsuleMachine)this;
                // Requires this object to be a CapsuleMachine: 35 hacked, 50 otherwise.
                if (capsuleMachine.hacked)
                {
                    moneyAmtFloat = 35f;
                }
                else
                {
                    moneyAmtFloat = 50f;
                }
                treats = true;
                break;
            case "CloneMachineAgent":
                // Hiring and purchase prices grow by 2 per level, e.g. HoboAssist at level 3 costs
                // 20 + 2 × 2 = 24.
                moneyAmtFloat = 40 + (curScenario - 1) * 2;
                break;
            case "HoboAssist":
                moneyAmtFloat = 20 + (curScenario - 1) * 2;
                hiringType = true;
                break;
            case "ThiefAssist":
                moneyAmtFloat = 25 + (curScenario - 1) * 2;
                hiringType = true;
                break;
            case "HackerAssist":
                moneyAmtFloat = 30 + (curScenario - 1) * 2;
                hiringType = true;
                break;
            case "GangbangerHire":
                moneyAmtFloat = 40 + (curScenario - 1) * 2;
                hiringType = true;
                break;
            case "SoldierHire":
                moneyAmtFloat = 40 + (curScenario - 1) * 2;
                hiringType = true;
                break;
            case "SlavePurchase":
                moneyAmtFloat = 40 + (curScenario - 1) * 2;
                break;
            case "QuestSlavePurchase":
                // Quest slave purchases and bribes grow with the scenario difficulty, e.g.
                // difficulty 2 makes a Bribe 10 + 2 × 15 = 40.
                moneyAmtFloat = 30 + itemDifficulty * 30;
                break;
            case "Bribe":
                moneyAmtFloat = 10 + itemDifficulty * 15;
                break;
            case "BribeItem":
                services = true;
                break;
            case "BribeQuest":
                moneyAmtFloat = 40 + itemDifficulty * 15;
                break;
            case "BribeCops":
                // Cop bribes, deportation bribes and mugging grow by 5 per level.
                moneyAmtFloat = 40 + curScenario * 5;
                break;
            case "BribeDeportation":
                moneyAmtFloat = 50 + curScenario * 5;
                break;
            case "BribeDeportationItem":
                services = true;
                break;
            case "Mug":
                moneyAmtFloat = 50 + curScenario * 5;
                break;
            case "ElectionBribe":
                moneyAmtFloat = 500;
                break;
            case "MugItem":
                services = true;
                break;
            case "Heal":
                // Healing costs 30 + 3 per level with the DoctorsMoreImportant challenge,
                // otherwise 55 + 4 per level.
                if (gc.challenges.Contains("DoctorsMoreImportant"))
                {
                    moneyAmtFloat = 30 + curScenario * 3;
                }
                else
                {
                    moneyAmtFloat = 55 + curScenario * 4;
                }
                break;
            case "Revive":
                moneyAmtFloat = 60f;
                treats = true;
                break;
            case "IdentifySyringe":
                moneyAmtFloat = 20f;
                treats = true;
                break;
            case "PlayBadMusic":
                moneyAmtFloat = 70f;
                break;
            case "PlayMayorEvidence":
                moneyAmtFloat = 70f;
                break;
            case "BecomeUpperCruster":
                moneyAmtFloat = 600f;
                break;
            case "Investment":
                // Investments take their amount from FindStockMoney and count neither as real
                // money nor for the relationship discount.
                moneyAmtFloat = gc.FindStockMoney(50);
                stockIncrease = false;
                realMoney = false;
                break;
            case "Investment2":
                moneyAmtFloat = gc.FindStockMoney(100);
                stockIncrease = false;
                realMoney = false;
                break;
            case "Investment3":
                moneyAmtFloat = gc.FindStockMoney(200);
                stockIncrease = false;
                realMoney = false;
                break;
            case "BuyKey":
                moneyAmtFloat = 40;
                services = true;
                break;
            case "BuySafeCombination":
                moneyAmtFloat = 40;
                services = true;
                break;
            case "BuyKeyAndSafeCombination":
                moneyAmtFloat = 40;
                services = true;
                break;
            case "FundResearch":
                moneyAmtFloat = 50;
                services = true;
                break;
            // Money put toward the home also skips the relationship discount and the challenge
            // modifiers.
            case "PutMoneyTowardHome":
                moneyAmtFloat = 50;
                stockIncrease = false;
                services = false;
                realMoney = false;
                break;
            case "BribeMayorBadge":
                moneyAmtFloat = 300;
                services = false;
                break;
            case "BribeMayorElevator":
                moneyAmtFloat = 300;
                services = false;
                break;
        }
        // Services grow by 7.5 percent per level above the first: BuyKey at 40 costs 52 at level
        // 5.
        if (services)
        {
            float serviceMult = 1f + (curScenario - 1) * 0.075f;
            moneyAmtFloat *= serviceMult;
        }
        // Treats grow by 5 percent per level.
        if (treats)
        {
            float treatsMult = 1f + (curScenario - 1) * 0.05f;
            moneyAmtFloat *= treatsMult;
        }
        // prepareType is never set in this method, so this branch does not apply here.
        if (prepareType)
        {
            float prepareTypeMult = 1f + (curScenario - 1) * 0.03f;
            moneyAmtFloat *= prepareTypeMult;
        }
        // Prices asked by agents get the buyer's discounts below; interactingAgent must be set.
        if (playfieldObjectType == "Agent")
        {
            // A Shopkeeper with the super special ability pays 60 percent for anything but item
            // sales.
            if (interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Shopkeeper" && transactionType != "AgentItemSale" && transactionType != "ArtOfTheDealSale")
            {
                moneyAmtFloat *= 0.6f;
            }
            // Hiring with LowCostJobs pays 0.65 and with LowCostJobs2 0.3; an agent with both gets
            // 0.65 because LowCostJobs is checked first.
            if (hiringType)
            {
                if (interactingAgent.statusEffects.hasTrait("LowCostJobs"))
                {
                    moneyAmtFloat *= 0.65f;
                }
                else if (interactingAgent.statusEffects.hasTrait("LowCostJobs2"))
                {
                    moneyAmtFloat *= 0.3f;
                }
            }
            // Relationship discounts come from NPC sellers only: Friendly 0.9, Loyal 0.8, Aligned
            // 0.7, Submissive 0.6; e.g. 100 with GoodTrader at level 3 and a Friendly seller gives
            // 65, then 74.75, then about 67.3, truncated to 67.
            Agent myObjectAgent = (Agent)this;
            if (myObjectAgent.isPlayer == 0)
            {
                if (stockIncrease)
                {
                    string relCheck = myObjectAgent.relationships.GetRel(interactingAgent);
                    if (relCheck == "Friendly")
                    {
                        moneyAmtFloat *= 0.9f;
                    }
                    else if (relCheck == "Loyal")
                    {
                        moneyAmtFloat *= 0.8f;
                    }
                    else if (relCheck == "Aligned")
                    {
                        moneyAmtFloat *= 0.7f;
                    }
                    else if (relCheck == "Submissive")
                    {
                        moneyAmtFloat *= 0.6f;
                    }
                }
            }
        }
        // HighCost raises real-money prices by 40 percent and QuickGame lowers them by 20 percent;
        // with both, 100 becomes 112.
        if (gc.challenges.Contains("HighCost"))
        {
            if (realMoney)
            {
                moneyAmtFloat *= 1.4f;
            }
        }
        if (gc.challenges.Contains("QuickGame"))
        {
            if (realMoney)
            {
                moneyAmtFloat *= 0.8f;
            }
        }

        // The cast truncates toward zero, so 72.8 becomes 72.
        moneyAmt = (int)moneyAmtFloat;
        return moneyAmt;
    }

    /// <summary>
    /// Sale price with no transaction type.
    /// </summary>
    public int determineMoneyCostSelling(InvItem myItem, int moneyAmt)
    {
        return determineMoneyCostSelling(myItem, moneyAmt, "");
    }

    /// <summary>
    /// Price paid to the player for an item: durability scaling, a divisor per kind of buyer, then
    /// a growth factor of 10 percent per level above the first.
    /// </summary>
    public int determineMoneyCostSelling(InvItem myItem, int moneyAmt, string transactionType)
    {
        float moneyAmtFloat = moneyAmt;
        bool doIt = false;
        // This uses curLevel, not curLevelEndless as the buying prices do, clamped to 1 to 15.
        int curScenario = Mathf.Clamp(gc.sessionDataBig.curLevel, 1, 15);

        moneyAmtFloat = MoneyCostDurabilityAmmo(myItem, moneyAmt, moneyAmtFloat, transactionType);


        // A PortableSellOMatic pays a quarter for weapons and a third for the rest; the Shopkeeper
        // quest target is multiplied by 2.5 first and then always divided by 3, so 100 becomes
        // about 83.
        if (transactionType == "PortableSellOMatic")
        {
            bool questBonus = false;
            if (playfieldObjectAgent.bigQuest == "Shopkeeper" && playfieldObjectAgent.oma.bigQuestTarget1 == myItem.invItemName)
            {
                moneyAmtFloat *= 2.5f;
                questBonus = true;
            }
            if ((myItem.itemType == "WeaponProjectile" || myItem.itemType == "WeaponMelee") && !questBonus)
            {
                moneyAmtFloat /= 4f;
            }
            else
            {
                moneyAmtFloat /= 3f;
            }
            doIt = true;
        }
        else if (transactionType == "PawnShopMachine")
        {
            // A pawn shop pays a quarter for weapons and 1 / 2.5 for the rest: 100 gives 40, which
            // becomes 52 at level 4.
            if (myItem.itemType == "WeaponProjectile" || myItem.itemType == "WeaponMelee")
            {
                moneyAmtFloat /= 4f;
            }
            else
            {
                moneyAmtFloat /= 2.5f;
            }
            doIt = true;
        }
        else if (transactionType == "ATMMachine")
        {
            // An ATM pays half, per unit for items other than armor, charged items, non-thrown
            // weapons and the WaterPistol.
            moneyAmtFloat /= 2f;
            doIt = true;
            if (!myItem.isArmor && !myItem.isArmorHead && !myItem.hasCharges)
            {
                if (!myItem.isWeapon || myItem.itemType == "WeaponThrown")
                {
                    if (myItem.invItemName != "WaterPistol")
                    {
                        moneyAmtFloat *= myItem.invItemCount;
                    }
                }
            }
        }
        else if (playfieldObjectType == "Agent")
        {
            // Selling to an agent: GoodTrader gets 1.3, or 1.6 with the super special ability, and
            // BadTrader 0.75.
            if (interactingAgent.statusEffects.hasTrait("GoodTrader"))
            {
                if (interactingAgent.oma.superSpecialAbility)
                {
                    moneyAmtFloat *= 1.6f;
                }
                else
                {
                    moneyAmtFloat *= 1.3f;
                }
            }
            else if (interactingAgent.statusEffects.hasTrait("BadTrader"))
            {
                moneyAmtFloat *= 0.75f;
            }
            doIt = true;
        }
        // Only the four buyer kinds above get the level growth; other sales keep the scaled price.
        if (doIt)
        {
            float adjustForStats = 1f + (curScenario - 1) * 0.1f;
            moneyAmtFloat *= adjustForStats;
        }

        // The cast truncates toward zero.
        moneyAmt = (int)moneyAmtFloat;
        return moneyAmt;
    }

    /// <summary>
    /// Adjusts a percentage chance for a player agent's luck; non-players and other objects get
    /// originalLuck back unchanged. The result is clamped to 0 to 100 and truncated.
    /// </summary>
    public int DetermineLuck(int originalLuck, string luckType, bool cancelStatusEffects = true)
    {
        float originalLuckMod = originalLuck;
        if (playfieldObjectAgent != null)
        {
            if (playfieldObjectAgent.isPlayer != 0)
            {
                float positiveMod = 0;
                float negativeMod = 0;
                float actualMod = 0;
                float luckyMod = 0;
                float luckyClover = 0;
                // Each luck type sets five modifiers; an unknown type leaves them all 0, so only
                // the clamp applies.
                switch (luckType)
                {
                    case "CritChance":
                        positiveMod = 20;
                        negativeMod = 2;
                        actualMod = 7;
                        luckyMod = 2;
                        luckyClover = 3;
                        break;
                    case "ChanceToKnockWeapons":
                        positiveMod = 20;
                        negativeMod = 7;
                        actualMod = 15;
                        luckyMod = 7;
                        luckyClover = 5;
                        break;
                    case "ChanceToSlowEnemies":
                        positiveMod = 12;
                        negativeMod = 4;
                        actualMod = 8;
                        luckyMod = 4;
                        luckyClover = 4;
                        break;
                    case "ChanceAttacksDoZeroDamage":
                        positiveMod = 15;
                        negativeMod = 4;
                        actualMod = 10;
                        luckyMod = 4;
                        luckyClover = 4;
                        break;
                    case "AttacksDamageAttacker":
                        positiveMod = 30;
                        negativeMod = 10;
                        actualMod = 20;
                        luckyMod = 10;
                        luckyClover = 10;
                        break;
                    case "GunAim":
                        positiveMod = 25;
                        negativeMod = 25;
                        actualMod = 25;
                        luckyMod = 15;
                        luckyClover = 5;
                        break;
                    case "DoorDetonator":
                        positiveMod = 40;
                        negativeMod = 20;
                        actualMod = 10;
                        luckyMod = 10;
                        luckyClover = 10;
                        break;
                    case "Hack":
                        positiveMod = 40;
                        negativeMod = 20;
                        actualMod = 10;
                        luckyMod = 10;
                        luckyClover = 10;
                        break;
                    case "DestroyGravestone":
                        positiveMod = -10;
                        negativeMod = -10;
                        actualMod = -10;
                        luckyMod = -10;
                        luckyClover = -5;
                        break;
                    case "SecurityCam":
                        positiveMod = 40;
                        negativeMod = 20;
                        actualMod = 10;
                        luckyMod = 10;
                        luckyClover = 10;
                        break;
                    case "SlotMachine":
                        positiveMod = 16;
                        negativeMod = 16;
                        actualMod = 11;
                        luckyMod = 11;
                        luckyClover = 8;
                        break;
                    case "TurnTables":
                        positiveMod = 40;
                        negativeMod = 20;
                        actualMod = 10;
                        luckyMod = 10;
                        luckyClover = 10;
                        break;
                    case "FindThreat":
                        positiveMod = 40;
                        negativeMod = 20;
                        actualMod = 20;
                        luckyMod = 10;
                        luckyClover = 8;
                        break;
                    case "FindAskPercentage":
                        positiveMod = 40;
                        negativeMod = 20;
                        actualMod = 20;
                        luckyMod = 10;
                        luckyClover = 8;
                        break;
                    case "FindAskMayorHatPercentage":
                        positiveMod = 20;
                        negativeMod = 20;
                        actualMod = 10;
                        luckyMod = 10;
                        luckyClover = 8;
                        break;
                    case "Joke":
                        positiveMod = 40;
                        negativeMod = 20;
                        actualMod = 20;
                        luckyMod = 10;
                        luckyClover = 10;
                        break;
                    case "FreeShopItem":
                        positiveMod = 50;
                        negativeMod = 15;
                        actualMod = 20;
                        luckyMod = 10;
                        luckyClover = 10;
                        break;
                    case "FreeShopItem2":
                        positiveMod = 25;
                        negativeMod = 30;
                        actualMod = 25;
                        luckyMod = 20;
                        luckyClover = 10;
                        break;
                    case "ThiefToolsMayNotSubtract":
                        positiveMod = 40;
                        negativeMod = 25;
                        actualMod = 20;
                        luckyMod = 15;
                        luckyClover = 10;
                        break;
                }
                if (playfieldObjectAgent.feelingLucky)
                {
                    StatusEffect myLuckyEffect = null;
                    for (int i = 0; i < playfieldObjectAgent.statusEffects.StatusEffectList.Count; i++)
                    {
                        if (playfieldObjectAgent.statusEffects.StatusEffectList[i].statusEffectName == "FeelingLucky")
                        {
                            myLuckyEffect = playfieldObjectAgent.statusEffects.StatusEffectList[i];
                            break;
                        }
                    }
                    if (myLuckyEffect.curTime != 0)
                    {
                        // Feeling lucky adds positiveMod scaled by the effect's remaining time
                        // over 60, then actualMod: CritChance 10 with 30 seconds left gives 10 +
                        // 20 × 30 / 60 = 20, plus 7 = 27.
                        originalLuckMod = originalLuckMod + (positiveMod * myLuckyEffect.curTime / 60f);
                    }
                    // actualMod is added even when the remaining time is 0.
                    originalLuckMod += actualMod;
                }
                else if (playfieldObjectAgent.feelingUnlucky)
                {
                    StatusEffect myLuckyEffect = null;
                    for (int i = 0; i < playfieldObjectAgent.statusEffects.StatusEffectList.Count; i++)
                    {
                        if (playfieldObjectAgent.statusEffects.StatusEffectList[i].statusEffectName == "FeelingUnlucky")
                        {
                            myLuckyEffect = playfieldObjectAgent.statusEffects.StatusEffectList[i];
                            break;
                        }
                    }
                    if (myLuckyEffect.curTime != 0)
                    {
                        // Feeling unlucky subtracts negativeMod scaled the same way, then
                        // luckyMod: CritChance 10 with 30 seconds left gives 10 - 1 = 9, minus 2 =
                        // 7.
                        originalLuckMod = originalLuckMod - (negativeMod * myLuckyEffect.curTime / 60f);
                    }
                    originalLuckMod -= luckyMod;
                }
                // A FourLeafClover in the inventory adds luckyClover, 3 for CritChance, so the
                // lucky example above reaches 30.
                if (playfieldObjectAgent.inventory.HasItem("FourLeafClover"))
                {
                    originalLuckMod += luckyClover;
                }
                // Keeps the chance a valid percentage; with DestroyGravestone the negative
                // modifiers can lower a low chance to 0.
                if (originalLuckMod > 100)
                {
                    originalLuckMod = 100;
                }
                else if (originalLuckMod < 0)
                {
                    originalLuckMod = 0;
                }
            }
        }
        // Truncates, so 27.5 becomes 27.
        return (int)originalLuckMod;
    }

    /// <summary>
    /// Coroutine for a timed action on this object, such as hacking, arresting, grilling or
    /// enslaving. Each fixed step it checks whether the action should stop, ticks the timer down
    /// and updates the bar; on success it calls FinishedOperating, otherwise it cancels the
    /// interaction, and in both cases it hides the bar and stops the sounds.
    /// </summary>
    public IEnumerator Operating(Agent myAgent, InvItem item, float timeToUnlock, bool makeNoise, string barType)
    {
        // A run started within the frame after TempNoOperating ends at once.
        if (tempNoOperating)
        {
            yield break;
        }
        bool stopOperating = false;
        bool doOwnChecks = true;
        // The agent decides the real duration from this object and the requested time.
        float totalTime = myAgent.FindOperatingTime(this, timeToUnlock);
        timeToUnlock = totalTime;
        float ownCheckTimer = 0f;
        // Stores who is operating, with what and under which bar, for the rest of the code to
        // read.
        operatingItem = item;
        operatingAgent = myAgent;
        operatingBarType = barType;
        myAgent.worldSpaceGUI.intObject = go;
        ObjectReal myObjectReal = null;
        if (playfieldObjectType == "ObjectReal")
        {
            myObjectReal = (ObjectReal)this;
        }
        // LegalEnslavement, or a Slavemaster with the super special ability, keeps enforcers from
        // being alerted while enslaving.
        bool legallyEnslaving = false;
        if (myAgent.statusEffects.hasTrait("LegalEnslavement") || (myAgent.agentName == "Slavemaster" && myAgent.oma.superSpecialAbility))
        {
            legallyEnslaving = true;
        }
        // Arresting and grilling have their own loop sound; every other bar uses Operating.
        if (barType == "Arresting")
        {
            gc.audioHandler.Play(myAgent, "OperatingArrest");
        }
        else if (barType == "Grilling")
        {
            gc.audioHandler.Play(myAgent, "GrillOperate");
        }
        else
        {
            gc.audioHandler.Play(myAgent, "Operating");
        }
        // Grilling, a Hacker with the super special ability hacking, and agents with
        // OperateSecretly make no noise and trigger no ownership checks.
        if (barType == "Grilling" || (barType == "Hacking" && myAgent.agentName == "Hacker" && myAgent.oma.superSpecialAbility) || myAgent.statusEffects.hasTrait("OperateSecretly"))
        {
            doOwnChecks = false;
        }
        // Marks the agent as operating; StopInteraction reads this flag to hold the interaction
        // open.
        myAgent.isOperating = true;
        // A client tells the server that operating started and marks its helper as interacting.
        if (!gc.serverPlayer)
        {
            myAgent.objectMult.CallCmdStartOperating();
            myAgent.interactionHelper.clientInteracting = true;
        }
        // Shows the bar with its localized label and hides the inventory, use-on panel, object
        // buttons and gun.
        myAgent.operatingBar.go.GetComponent<Canvas>().enabled = true;
        myAgent.mainGUI.openedOperatingBar = true;
        myAgent.mainGUI.StartCoroutine(myAgent.mainGUI.ShowInterfaceAnim("OperatingBar"));
        myAgent.operatingBar.myText.text = gc.nameDB.GetName(barType, "Interface");
        myAgent.mainGUI.HideInventory();
        myAgent.worldSpaceGUI.HideUseOn(myAgent);
        myAgent.worldSpaceGUI.HideObjectButtons();
        if (myAgent.gun.visibleGun != null)
        {
            myAgent.gun.HideGun();
        }
        // Agent targets lose this agent's highlight while being operated on.
        if (isAgent)
        {
            objectSprite.SetHighlight("Off", myAgent);
        }
        gc.tileInfo.DirtyWalls();
        // Resets the counters of the previous run.
        firstTicks = 0;
        timeOperating = 0f;

        // Runs once per physics step until a stop condition is met or the time runs out.
        do
        {
            yield return new WaitForFixedUpdate();
            try
            {
                // The server, or any ObjectReal, stops when the sprite leaves the agent's trigger
                // list; a client with an agent target stops beyond 2 units; far interactions are
                // exempt from both.
                if (gc.serverPlayer || isObjectReal)
                {
                    if (!myAgent.interactionHelper.TriggerList.Contains(objectSprite.go) && !myAgent.interactionHelper.interactingFar)
                    {
                        stopOperating = true;
                    }
                }
                else if (Vector2.Distance(myAgent.curPosition, curPosition) > 2f && !myAgent.interactionHelper.interactingFar)
                {
                    stopOperating = true;
                }
                // Far interactions stop beyond 15 units.
                if (myAgent.interactionHelper.interactingFar)
                {
                    float farDistance = Vector2.Distance(myAgent.curPosition, curPosition);
                    if (farDistance > 15f)
                    {
                        stopOperating = true;
                    }
                }
                // A hidden renderer stops the run for anything but an agent.
                if (!objectSprite.meshRenderer.enabled && playfieldObjectType != "Agent")
                {
                    stopOperating = true;
                }
                // Stops if another agent has taken over the interaction.
                if (interactingAgent != myAgent)
                {
                    stopOperating = true;
                }
                // Stops when the operator dies, teleports, falls in a hole, is dizzy, trips or is
                // electrocuted.
                if (myAgent.dead || myAgent.teleporting || myAgent.fellInHole || myAgent.dizzy || myAgent.Tripped() || myAgent.electrocuted)
                {
                    stopOperating = true;
                }
                // Stops when the target object starts flashing or is destroyed, or the target
                // agent dies.
                if (myObjectReal != null)
                {
                    if (myObjectReal.startedFlashing || myObjectReal.destroyed)
                    {
                        stopOperating = true;
                    }
                }
                if (playfieldObjectAgent != null && playfieldObjectAgent.dead)
                {
                    stopOperating = true;
                }
                // Stops when the server has asked for it.
                if (serverSaysStopOperating)
                {
                    stopOperating = true;
                }
                // timeOperating counts up as timeToUnlock counts down, so after 1 second of a
                // 3-second run timeToUnlock is 2 and timeOperating 1.
                timeToUnlock -= Time.deltaTime;
                timeOperating = totalTime - timeToUnlock;
                // The own-check timer starts at 0, so the first check happens on the first step
                // and then every 0.1 seconds.
                if (doOwnChecks)
                {
                    ownCheckTimer -= Time.deltaTime;
                    if (ownCheckTimer <= 0f)
                    {
                        // A noisy action by a non-prisoner makes a 0.5 noise at this object.
                        if (makeNoise && myAgent.prisoner == 0)
                        {
                            gc.spawnerMain.SpawnNoise(tr.position, 0.5f, null, null, myAgent);
                        }
                        // A slave being operated on checks its owners, run on the server or
                        // requested by a client.
                        if (objectName == "Slave")
                        {
                            Agent slaveAgent = (Agent)this;
                            if (gc.serverPlayer)
                            {
                                StartCoroutine(slaveAgent.agentInteractions.OwnCheckSlaveOwners(slaveAgent, slaveAgent.operatingAgent));
                            }
                            else
                            {
                                myAgent.objectMult.CallCmdOwnCheckSlaveOwners(slaveAgent.objectNetID);
                            }
                        }
                        else if (barType == "Enslaving")
                        {
                            // Enslaving without the super special ability angers witnesses through
                            // EnslaveAnnoy; other actions run an ownership check unless the agent
                            // is hiding under a box.
                            if (!myAgent.oma.superSpecialAbility)
                            {
                                Agent enslavedAgent = (Agent)this;
                                EnslaveAnnoy(myAgent, enslavedAgent, legallyEnslaving);
                            }
                        }
                        else if (!myAgent.underBox)
                        {
                            gc.OwnCheck(myAgent, go, "Operating", 0);
                        }
                        ownCheckTimer = 0.1f;
                    }
                }
                // The bar shrinks with the remaining share: 1 second left of 3 gives a scale of
                // about 0.33.
                float barScale = timeToUnlock / totalTime;
                myAgent.operatingBar.dTr.localScale = new Vector3(barScale, myAgent.operatingBar.dTr.localScale.y, myAgent.operatingBar.dTr.localScale.z);
                // Cancel, special ability or attack stop the run only after 0.8 seconds, so a
                // press carried over from starting the action does not cancel it.
                if (timeOperating > 0.8f)
                {
                    if (gc.playerControl.keyCheck(buttonType.Cancel, myAgent) || gc.playerControl.keyCheck(buttonType.SpecialAbility, myAgent) || gc.playerControl.keyCheck(buttonType.Attack, myAgent))
                    {
                        stopOperating = true;
                    }
                }
                // Opening an interface or dragging an item stops the run.
                if (myAgent.mainGUI.showingInterface || myAgent.mainGUI.invInterface.draggedItem.activeSelf)
                {
                    stopOperating = true;
                }
                firstTicks++;
            }
            catch
            {
                // Any error in a step ends the run as a cancel.
                Debug.LogError("Operating Bar Error");
                stopOperating = true;
            }
        }
        while (!stopOperating && timeToUnlock > 0f);

        try
        {
            // Success plays a sound for hacking, counts an item used for the player and calls
            // FinishedOperating.
            if (!stopOperating)
            {
                if (operatingBarType == "Hacking")
                {
                    gc.audioHandler.Play(myAgent, "OperatingElectronicsSuccess");
                }
                // endStats is indexed by the player number.
                gc.sessionData.endStats[myAgent.isPlayer].itemsUsed++;
                FinishedOperating();
            }
            else
            {
                // justStoppedOperating lets the following StopInteraction pass the 0.8-second hold
                // that would otherwise keep the interaction open.
                justStoppedOperating = true;
                // firstTicks 50 marks a cancelled run; the end of the method sets it back to 0.
                firstTicks = 50;
                StopInteraction();
                myAgent.StopInteraction();
                gc.spawnerMain.SpawnStatusText(myAgent, "Canceled", "Canceled", "Interface");
                // Cancelling an arrest or enslavement also cancels it on the target agent.
                if (operatingBarType == "Arresting")
                {
                    Agent arrestedAgent = (Agent)this;
                    arrestedAgent.agentInteractions.CancelArrest(arrestedAgent);
                }
                else if (operatingBarType == "Enslaving")
                {
                    Agent enslavedAgent = (Agent)this;
                    enslavedAgent.agentInteractions.CancelEnslave(enslavedAgent);
                }
            }
            // Every operating sound is stopped on clients, whichever one was playing.
            gc.audioHandler.StopOnClients(myAgent, "Operating");
            gc.audioHandler.StopOnClients(myAgent, "OperatingArrest");
            gc.audioHandler.StopOnClients(myAgent, "GrillOperate");
            // Ends the operating state and hides the bar; a client also tells the server.
            myAgent.isOperating = false;
            if (!gc.serverPlayer)
            {
                myAgent.objectMult.CallCmdStopOperating();
            }
            myAgent.mainGUI.openedOperatingBar = false;
            myAgent.mainGUI.StartCoroutine(myAgent.mainGUI.HideInterfaceAnim("OperatingBar"));
            firstTicks = 0;
        }
        catch
        {
            // If the normal finish throws, the cancel path runs again with the same steps.
            try
            {
                justStoppedOperating = true;
                Debug.LogError("Operating Bar Error 2");
                firstTicks = 50;
                StopInteraction();
                myAgent.StopInteraction();
                gc.spawnerMain.SpawnStatusText(myAgent, "Canceled", "Canceled", "Interface");
                if (operatingBarType == "Arresting")
                {
                    Agent arrestedAgent = (Agent)this;
                    arrestedAgent.agentInteractions.CancelArrest(arrestedAgent);
                }
                else if (operatingBarType == "Enslaving")
                {
                    Agent enslavedAgent = (Agent)this;
                    enslavedAgent.agentInteractions.CancelEnslave(enslavedAgent);
                }
                gc.audioHandler.StopOnClients(myAgent, "Operating");
                gc.audioHandler.StopOnClients(myAgent, "OperatingArrest");
                gc.audioHandler.StopOnClients(myAgent, "GrillOperate");
                myAgent.isOperating = false;
                if (!gc.serverPlayer)
                {
                    myAgent.objectMult.CallCmdStopOperating();
                }
                myAgent.mainGUI.openedOperatingBar = false;
                myAgent.mainGUI.StartCoroutine(myAgent.mainGUI.HideInterfaceAnim("OperatingBar"));
                firstTicks = 0;
            }
            catch
            {
                // Last fallback: only the essential resets, and the operator's interactingAgent is
                // filled from the target agent when empty before its interaction is stopped.
                justStoppedOperating = true;
                Debug.LogError("Error in Operating Bar 3");
                gc.audioHandler.StopOnClients(myAgent, "Operating");
                gc.audioHandler.StopOnClients(myAgent, "OperatingArrest");
                gc.audioHandler.StopOnClients(myAgent, "GrillOperate");
                myAgent.isOperating = false;
                if (!gc.serverPlayer)
                {
                    myAgent.objectMult.CallCmdStopOperating();
                }
                myAgent.mainGUI.openedOperatingBar = false;
                myAgent.mainGUI.StartCoroutine(myAgent.mainGUI.HideInterfaceAnim("OperatingBar"));
                firstTicks = 0;
                StopInteraction();
                if (myAgent.interactingAgent == null)
                {
                    myAgent.interactingAgent = playfieldObjectAgent;
                }
                myAgent.StopInteraction();
            }
        }
        // Both flags are cleared when the run ends, so a later run starts fresh.
        serverSaysStopOperating = false;
        justStoppedOperating = false;
    }

    /// <summary>
    /// Marks the end of operating for one frame; the virtual method lets other code react to a
    /// finished run.
    /// </summary>
    public virtual void FinishedOperating()
    {
        StartCoroutine(FinishedOperating2());
    }
    private IEnumerator FinishedOperating2()
    {
        // The flag stays true only until the next frame.
        justFinishedOperating = true;
        yield return null;
        justFinishedOperating = false;
    }

    /// <summary>
    /// Blocks new Operating runs for one frame.
    /// </summary>
    public void TempNoOperating()
    {
        StartCoroutine(TempNoOperating2());
    }
    private IEnumerator TempNoOperating2()
    {
        tempNoOperating = true;
        yield return null;
        tempNoOperating = false;
    }

    /// <summary>
    /// Raises the stop flag that the Operating loop checks, and lowers it after half a second if
    /// the loop has not done so.
    /// </summary>
    public IEnumerator ServerSaysStopOperating()
    {
        serverSaysStopOperating = true;
        yield return new WaitForSeconds(0.5f);
        serverSaysStopOperating = false;
    }

    /// <summary>
    /// Lets witnesses object to an enslavement. A local client sends the request to the server; the
    /// server, or a client handling a non-local agent, applies it here.
    /// </summary>
    public void EnslaveAnnoy(Agent myAgent, Agent enslavingAgent, bool legallyEnslaving)
    {
        if (!gc.serverPlayer && myAgent.localPlayer)
        {
            myAgent.objectMult.CallCmdEnslaveAnnoy(enslavingAgent.objectNetID, legallyEnslaving);
        }
        else
        {
            // Illegal enslavement alerts enforcers within 7.4 units.
            if (!legallyEnslaving)
            {
                gc.EnforcerAlertAttack(myAgent, enslavingAgent, 7.4f);
            }
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                Agent checkAgent = gc.agentList[i];
                // A witness counts when it is within its LOSRange divided by the enslaver's
                // hardToSeeFromDistance.
                if (Vector2.Distance(checkAgent.tr.position, myAgent.tr.position) < (checkAgent.LOSRange / myAgent.hardToSeeFromDistance))
                {
                    // The enslaver, the victim, Slavemasters and agents with the Enslave ability
                    // never object.
                    if (checkAgent != myAgent && checkAgent != enslavingAgent && checkAgent.agentName != "Slavemaster" && !checkAgent.statusEffects.hasSpecialAbility("Enslave"))
                    {
                        // Together the two checks leave out enforcers in every case, as well as
                        // inhuman, zombified and ghost agents.
                        if (!legallyEnslaving || !checkAgent.enforcer)
                        {
                            if (!checkAgent.enforcer && !checkAgent.inhuman && !checkAgent.zombified && !checkAgent.ghost)
                            {
                                // Only witnesses still Neutral toward the enslaver and with line
                                // of sight get 2 strikes.
                                string checkStrike = checkAgent.relationships.GetRel(myAgent);
                                if (checkStrike == "Neutral")
                                {
                                    if (checkAgent.relationships.GetRelationship(myAgent).hasLOS)
                                    {
                                        checkAgent.relationships.SetStrikes(myAgent, 2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called once per second-step to count the clock down. Each call shows the value before
    /// decrementing; when it drops to -1 the invokes stop and countdownReachedZero runs, so a clock
    /// of 3 shows 3, 2 and 1 and ends on the fourth call.
    /// </summary>
    public void TimeCountdown()
    {
        // The text is taken before the decrement, so it shows the value at the start of this call.
        string timeToSay = timeCountdownClock + string.Empty;
        bool dontDoCountdown = true;
        // A door whose detonator was just placed skips the text on this call and clears the mark,
        // so the first number is not shown.
        if (objectName == "Door")
        {
            Door thisObject = (Door)playfieldObjectReal;
            if (thisObject.placedDetonatorInitial == 1)
            {
                dontDoCountdown = false;
                thisObject.placedDetonatorInitial = 0;
            }
        }
        // While a cinematic plays the clock does not move.
        if (gc.cinematic)
        {

        }
        else if (timeCountdownClock == -1)
        {
            // CancelInvoke without arguments stops every pending Invoke on this behaviour.
            CancelInvoke();
        }
        else
        {
            // The text is shown only while dontDoCountdown is true and the clock is not 0.
            if (timeCountdownClock != 0 && dontDoCountdown)
            {
                gc.spawnerMain.SpawnStatusText(this, "Countdown", timeToSay);
            }
            timeCountdownClock--;
            if (timeCountdownClock == -1)
            {
                CancelInvoke();
                countdownReachedZero();
            }
        }
    }

    /// <summary>
    /// Empty virtual hook in this class.
    /// </summary>
    public virtual void countdownReachedZero()
    {
    }

    /// <summary>
    /// Waits for loading to finish completely plus 0.1 seconds, then plays the ambient sound only
    /// if no ending has started.
    /// </summary>
    public IEnumerator WaitToStartAmbientAudio()
    {
        while (!gc.loadCompleteReally)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.1f);
        if (gc.ending.endingState == 0)
        {
            gc.audioHandler.Play(this, ambientAudio);
        }
    }

    /// <summary>
    /// Counts the payment toward stats by default.
    /// </summary>
    public bool moneySuccess(int moneyAmt)
    {
        return moneySuccess(moneyAmt, true);
    }

    /// <summary>
    /// Charges the interacting agent moneyAmt and returns whether it could pay. Two exact amounts
    /// take an item instead of money.
    /// </summary>
    public bool moneySuccess(int moneyAmt, bool countTowardStats)
    {
        // An amount of exactly 6789 takes one Banana from the inventory instead of money, and
        // fails with the NeedBananas line when none is held.
        if (moneyAmt == 6789)
        {
            if (interactingAgent.inventory.HasItem("Banana"))
            {
                InvItem myBanana = null;
                for (int i = 0; i < interactingAgent.inventory.InvItemList.Count; i++)
                {
                    if (interactingAgent.inventory.InvItemList[i].invItemName == "Banana")
                    {
                        myBanana = interactingAgent.inventory.InvItemList[i];
                        break;
                    }
                }
                if (myBanana.invItemCount < 1)
                {
                    interactingAgent.SayDialogue("NeedBananas");
                    return false;
                }
                else
                {
                    interactingAgent.inventory.SubtractFromItemCount(myBanana, 1);
                    return true;
                }
            }
            else
            {
                interactingAgent.SayDialogue("NeedBananas");
                return false;
            }
        }
        else if (moneyAmt == 6666)
        {
            // An amount of exactly 6666 takes one HiringVoucher instead of money, and fails
            // without a line when none is held.
            if (interactingAgent.inventory.HasItem("HiringVoucher"))
            {
                InvItem myHVoucher = null;
                for (int i = 0; i < interactingAgent.inventory.InvItemList.Count; i++)
                {
                    if (interactingAgent.inventory.InvItemList[i].invItemName == "HiringVoucher")
                    {
                        myHVoucher = interactingAgent.inventory.InvItemList[i];
                        break;
                    }
                }
                interactingAgent.inventory.SubtractFromItemCount(myHVoucher, 1);
                return true;
            }
            else
            {
                return false;
            }
        }
        // Too little money fails with the NeedCash line and a sound, leaving the money untouched.
        if (interactingAgent.inventory.money.invItemCount < moneyAmt)
        {
            interactingAgent.SayDialogue("NeedCash");
            gc.audioHandler.Play(interactingAgent, "CantDo");
            return false;
        }
        else
        {
            // The sound depends on the object: a well, an ATM, or the usual purchase sound.
            if (objectName == "Well")
            {
                gc.audioHandler.Play(mainGUI.agent, "ThrowMoneyInWell");
            }
            else if (objectName == "ATMMachine")
            {
                gc.audioHandler.Play(mainGUI.agent, "ATMDeposit");
            }
            else
            {
                gc.audioHandler.Play(mainGUI.agent, "BuyItem");
            }
            interactingAgent.inventory.SubtractFromItemCount(interactingAgent.inventory.money, moneyAmt);
            // When counted, the amount goes into the player's spending stat and the Shopkeeper
            // unlock progress.
            if (countTowardStats)
            {
                if (interactingAgent.isPlayer > 0)
                {
                    gc.sessionData.endStats[interactingAgent.isPlayer].moneySpent += moneyAmt;
                }
                gc.unlocks.DoUnlockProgress("Shopkeeper", "Agent", moneyAmt);
            }
            return true;
        }
    }

    public void SpawnNewMapMarker()
    {
        // Only active objects get markers; robots, shopkeepers, bartenders and drug dealers also
        // get a minimap marker at once.
        if (gameObject.activeSelf)
        {
            if (objectName == "Robot" || objectName == "Shopkeeper" || objectName == "Bartender" || objectName == "DrugDealer")
            {
                MinimapDisplay();
            }
            StartCoroutine(SpawnBigQuestMapMarker(false));
        }
    }

    /// <summary>
    /// Waits until loading is done, and on clients until the big quest target is known, then gives
    /// a big quest object its big quest marker.
    /// </summary>
    public IEnumerator SpawnBigQuestMapMarker(bool fromClient)
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }
        if (!gc.serverPlayer)
        {
            // On a client this loops until the player's big quest target is no longer empty.
            while (gc.playerAgent.oma.bigQuestTarget1 == "")
            {
                yield return null;
            }
        }
        if (go.activeSelf)
        {
            if (gc.quests.CheckIfBigQuestObject(this))
            {
                // A big quest object without noBigQuestMarker swaps its non-quest marker for a big
                // quest marker, unless the request came from a client.
                if (!noBigQuestMarker)
                {
                    if (!fromClient)
                    {
                        if (nonQuestObjectMarker != null)
                        {
                            Destroy(nonQuestObjectMarker.gameObject);
                        }
                        MinimapDisplay(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns whether the object may be shown. Without the RogueVision challenge it is true; with
    /// it, only when some local player has a 360-degree line of sight to it.
    /// </summary>
    public bool RogueVisionCheck()
    {
        if (gc.sessionDataBig.challenges.Contains("RogueVision"))
        {
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                if (gc.playerAgentList[i].localPlayer)
                {
                    if (gc.playerAgentList[i].movement.HasLOSObject360(this))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        return true;
    }

    public void MinimapDisplay()
    {
        MinimapDisplay(false);
    }

    /// <summary>
    /// Creates a non-quest minimap marker for an ObjectReal or an Agent; other kinds get none.
    /// </summary>
    public void MinimapDisplay(bool isBigQuest)
    {
        // In multiplayer a client skips a normal marker when one with this object's net ID already
        // exists, so markers are not duplicated.
        if (gc.multiplayerMode)
        {
            if (!gc.serverPlayer)
            {
                if (!isBigQuest)
                {
                    for (int i = 0; i < gc.questMarkerList.Count; i++)
                    {
                        if (gc.questMarkerList[i].myObjectIDSaved == objectNetID)
                        {
                            return;
                        }
                    }
                }
            }
        }

        if (playfieldObjectType == "ObjectReal")
        {
            gc.quests.CreateQuestMarker(this, null, "NonQuestObject");
        }
        else if (playfieldObjectType == "Agent")
        {
            gc.quests.CreateQuestMarker(this, null, "NonQuestAgent");
        }
    }

    /// <summary>
    /// Stops the interaction and reports it to the server.
    /// </summary>
    public void StopInteraction()
    {
        StopInteraction(false);
    }

    /// <summary>
    /// Ends the current interaction: closes every panel tied to this object, clears the interacting
    /// agent's helper state, turns the agent toward the object and forgets the agent. dontSend
    /// keeps a client from reporting it to the server.
    /// </summary>
    public void StopInteraction(bool dontSend)
    {
        // A local player still operating keeps the interaction during the first 0.8 seconds of the
        // bar unless justStoppedOperating is set, which the cancel paths of Operating set before
        // calling this.
        if (interactingAgent != null)
        {
            if (interactingAgent.isOperating)
            {
                if (interactingAgent.localPlayer)
                {
                    if (!justStoppedOperating && timeOperating <= 0.8f)
                    {
                        return;
                    }
                }
            }
        }
        // Closes chest, NPC chest, use-on panel and object buttons; each checks on its own whether
        // it is open.
        HideChest();
        HideNPCChest();
        HideUseOn();
        HideObjectButtons();
        // The big image and quest sheet are closed only when they belong to this object.
        if (gc.mainGUI.bigImageScript.otherObject != null)
        {
            if (mainGUI.bigImageScript.otherObject == this)
            {
                gc.mainGUI.bigImageScript.otherObject = null;
                gc.mainGUI.HideBigImage();
            }
        }
        if (gc.mainGUI.questSheetScript.otherAgent != null)
        {
            if (gc.mainGUI.questSheetScript.otherAgent == this)
            {
                gc.mainGUI.questSheetScript.otherAgent = null;
                gc.mainGUI.HideQuestSheet();
            }
        }
        // In co-op and four-player games the extra GUIs are checked the same way.
        if (gc.coopMode || gc.fourPlayerMode)
        {
            if (gc.mainGUI2.questSheetScript.otherAgent != null)
            {
                if (gc.mainGUI2.questSheetScript.otherAgent == this)
                {
                    gc.mainGUI2.questSheetScript.otherAgent = null;
                    gc.mainGUI2.HideQuestSheet();
                }
            }
            if (gc.mainGUI2.bigImageScript.otherObject != null)
            {
                if (gc.mainGUI2.bigImageScript.otherObject == this)
                {
                    gc.mainGUI2.bigImageScript.otherObject = null;
                    gc.mainGUI2.HideBigImage();
                }
            }
            if (gc.fourPlayerMode)
            {
                if (gc.mainGUI3.questSheetScript.otherAgent != null)
                {
                    if (gc.mainGUI3.questSheetScript.otherAgent == this)
                    {
                        gc.mainGUI3.questSheetScript.otherAgent = null;
                        gc.mainGUI3.HideQuestSheet();
                    }
                }
                if (gc.mainGUI3.bigImageScript.otherObject != null)
                {
                    if (gc.mainGUI3.bigImageScript.otherObject == this)
                    {
                        gc.mainGUI3.bigImageScript.otherObject = null;
                        gc.mainGUI3.HideBigImage();
                    }
                }
                if (gc.mainGUI4.questSheetScript.otherAgent != null)
                {
                    if (gc.mainGUI4.questSheetScript.otherAgent == this)
                    {
                        gc.mainGUI4.questSheetScript.otherAgent = null;
                        gc.mainGUI4.HideQuestSheet();
                    }
                }
                if (gc.mainGUI4.bigImageScript.otherObject != null)
                {
                    if (gc.mainGUI4.bigImageScript.otherObject == this)
                    {
                        gc.mainGUI4.bigImageScript.otherObject = null;
                        gc.mainGUI4.HideBigImage();
                    }
                }
            }
        }
        someoneInteracting = false;

        // The hacking flags are cleared with the interaction.
        hackingToolUsed = false;
        hiredHackerHacking = false;
        if (interactingAgent != null)
        {
            interactingAgent.personalObjectButtonsType = "";
            if (interactingAgent.interactionHelper.isActiveAndEnabled)
            {
                interactingAgent.StartCoroutine(interactingAgent.interactionHelper.RefreshMe());
            }
            // Clients tell the server, outside HomeBase and unless dontSend is set; simple objects
            // are named by position instead of net ID.
            if (!gc.serverPlayer && gc.levelType != "HomeBase" && !dontSend)
            {
                Debug.Log("CmdStopInteract " + this);
                if (simpleObject)
                {
                    interactingAgent.objectMult.CallCmdStopInteractSimpleObject(tr.position);
                }
                else
                {
                    interactingAgent.objectMult.CallCmdStopInteract(objectNetID);
                }
            }
            // The interact press time of the local player's slot is reset: player 1 uses index 0.
            if (interactingAgent.localPlayer)
            {
                gc.playerControl.pressedInteractTime[interactingAgent.isPlayer - 1] = 0f;
            }
            // The helper forgets every interaction target.
            interactingAgent.interactionHelper.interactionObject = null;
            interactingAgent.interactionHelper.interactionAgent = null;
            interactingAgent.interactionHelper.interactionObjectReal = null;
            interactingAgent.interactionHelper.interactionItem = null;
            interactingAgent.interactionHelper.clientInteracting = false;
            interactingAgent.interactingUsingItem = null;
            // A local player's name display and scrolling menus close; in HomeBase the menus stay
            // open.
            if (interactingAgent.localPlayer)
            {
                interactingAgent.worldSpaceGUI.HideObjectNameDisplay();
                if (gc.levelType != "HomeBase")
                {
                    if (interactingAgent.mainGUI.openedScrollingMenu)
                    {
                        interactingAgent.mainGUI.HideScrollingMenu();
                    }
                    else if (interactingAgent.mainGUI.openedScrollingMenuPersonal)
                    {
                        interactingAgent.mainGUI.HideScrollingMenuPersonal();
                    }
                }
            }
            // Shrinks the helper box back from the size set in Interact.
            interactingAgent.interactionHelper.boxCollider2D.size = new Vector2(0.98f, 0.98f);
            // A far interaction is remembered as far, and also as a counter interaction when it
            // was one.
            if (interactingAgent.interactionHelper.interactingFar)
            {
                if (!interactingAgent.interactionHelper.interactingCounter)
                {
                    interactingAgent.wasInteractingFar = true;
                }
                else
                {
                    interactingAgent.wasInteractingFar = true;
                    interactingAgent.wasInteractingCounter = true;
                }
            }
            else
            {
                // A near interaction turns the agent to face the object, unless it was immediate,
                // and snaps its facing to one of eight directions.
                if (!justInteractedImmediate)
                {
                    interactingAgent.melee.meleeContainerMovement.RotateToObjectTr(go);
                    float angleZ = interactingAgent.melee.tr.eulerAngles.z;
                    interactingAgent.tr.eulerAngles = new Vector3(interactingAgent.tr.eulerAngles.x, interactingAgent.tr.eulerAngles.y, angleZ);
                    interactingAgent.playerDir = interactingAgent.movement.FindAngle8Dir((float)angleZ);
                }
            }
            // Clears the far flags and the interacting agent last, after the steps above that read
            // them.
            interactingAgent.interactionHelper.interactingFar = false;
            interactingAgent.interactionHelper.interactingCounter = false;
            interactingAgent = null;
        }
        // Real objects make the player agent check usable items again, and the sprite redraws
        // without the interaction highlight.
        if (playfieldObjectReal != null)
            { gc.playerAgent.SetCheckUseWithItemsAgain (playfieldObjectReal); }
        objectSprite.RefreshRenderer();
    }

    private IEnumerator StopInteraction2()
    {
        // After 0.1 seconds an agent refreshes its hitbox and renderer; this object must be an
        // Agent for the cast to succeed.
        yield return new WaitForSeconds(0.1f);
        Agent thisAgent = (Agent)this;
        thisAgent.agentHitboxScript.MustRefresh();
        thisAgent.objectSprite.RefreshRenderer();
    }

    private IEnumerator StopTickEndShakes()
    {
        // Turns shakes off for three frames, so hits landing in that window add no screen shake or
        // blood.
        tickEndShakes = false;
        yield return null;
        yield return null;
        yield return null;
        tickEndShakes = true;
    }

    /// <summary>
    /// Feedback after banked damage hits an agent: screen shake, freeze frames and knockback,
    /// stronger when the hit killed.
    /// </summary>
    public void TickEndAftermath(Agent myAgent, int myDamage, Agent bulletAgent, Bullet myBullet, Quaternion myTickEndRotation)
    {
        if (!myAgent.justDied)
        {
            Agent soloPlayer = null;
            // The shake targets the shooting player if there is one, otherwise the hit player.
            if (bulletAgent.isPlayer > 0)
            {
                soloPlayer = bulletAgent;
            }
            else if (myAgent.isPlayer > 0)
            {
                soloPlayer = myAgent;
            }

            if (myAgent != null)
            {
                // A living agent shakes the screen for hits of 10 or more, or for any hit on a
                // local player.
                if (tickEndShakes)
                {
                    if (myDamage >= 10)
                    {
                        gc.ScreenShake(0.2f, 80f, myAgent.tr.position, soloPlayer);
                        gc.FreezeFrames(1);
                    }
                    else if (myAgent.isPlayer > 0)
                    {
                        if (myAgent.localPlayer)
                        {
                            gc.ScreenShake(0.2f, 80f, myAgent.tr.position, soloPlayer);
                            gc.FreezeFrames(1);
                        }
                    }
                }
            }
            // Knockback is damage × 10, so 12 damage pushes with 120, unless the hit came from a
            // client or the agent has KnockbackLess2.
            if (!tickEndDamageFromClient)
            {
                if (!myAgent.statusEffects.hasTrait("KnockbackLess2"))
                {
                    myAgent.movement.KnockBackBullet(myTickEndRotation, (float)(myDamage * 10), false, myBullet);
                }
            }
        }
        else
        {
            // A killing hit involving a player shakes harder on the local machine, stops the body
            // and knocks back with damage × 20, so 12 damage gives 240.
            if (myAgent.isPlayer > 0 || bulletAgent.isPlayer > 0)
            {
                if (myAgent.localPlayer || bulletAgent.localPlayer)
                {
                    gc.ScreenShake(0.25f, 160f, myAgent.tr.position, bulletAgent);
                    gc.FreezeFrames(2);
                }
                myAgent.rb.velocity = Vector2.zero;
                myAgent.rb.angularVelocity = 0f;
                if (!tickEndDamageFromClient)
                {
                    if (!myAgent.statusEffects.hasTrait("KnockbackLess2"))
                    {
                        myAgent.movement.KnockBackBullet(myTickEndRotation, (float)(myDamage * 20), false, myBullet);
                    }
                }
            }
        }

        // Starts the three-frame pause of shakes after every aftermath.
        StartCoroutine(StopTickEndShakes());
    }

    /// <summary>
    /// Applies the damage banked during this tick in one go: health and feedback for agents, damage
    /// and destruction checks for real objects, then the shotgun threshold check.
    /// </summary>
    public void TickEndDamage()
    {
        // Nothing happens when no damage was banked.
        if (tickEndDamage > 0)
        {
            if (playfieldObjectType == "Agent")
            {
                Agent myAgent = (Agent)this;

                // The whole banked amount becomes one health change with the last damager as
                // source.
                myAgent.statusEffects.ChangeHealth((float)(-tickEndDamage), tickEndObject);
                // A client whose local player shot someone else predicts the knockback and reports
                // the hit to the server.
                if (tickEndBullet.agent != null && !gc.serverPlayer && tickEndBullet.agent.localPlayer && !myAgent.localPlayer && tickEndBullet.dirHelper != null)
                {
                    tickEndBullet.agent.objectMultPlayfield.TempDisableNetworkTransform(myAgent);
                    // Moves the bullet's helper 10 units along its local y axis, reads the world
                    // position and moves it back, giving a point ahead of the bullet as the hit
                    // position.
                    tickEndBullet.dirHelper.localPosition = Vector3.zero;
                    tickEndBullet.dirHelper.localPosition = new Vector3(0, 10, 0);
                    Vector3 hitPos = tickEndBullet.dirHelper.position;
                    tickEndBullet.dirHelper.localPosition = Vector3.zero;
                    // The force sent matches TickEndAftermath: 0 with KnockbackLess2, damage × 10,
                    // or × 20 when the hit killed.
                    int knockbackForce = 0;
                    if (myAgent.statusEffects.hasTrait("KnockbackLess2"))
                    {
                        knockbackForce = 0;
                    }
                    else
                    {
                        if (!myAgent.justDied)
                        {
                            knockbackForce = tickEndDamage * 10;
                        }
                        else
                        {
                            knockbackForce = tickEndDamage * 20;
                        }
                    }
                    tickEndBullet.agent.objectMult.CallCmdBulletHitAgentTickEnd(myAgent.objectNetID, tickEndBullet.bulletNetID, tickEndDamage, hitPos, knockbackForce, myAgent.tr.position);
                }

                // Blood size depends on the banked damage: below 10 small, 10 to 14 medium, 15 or
                // more large, in yellow for inhuman agents.
                if (tickEndShakes)
                {
                    if (tickEndBullet.tr != null)
                    {
                        if (myAgent.tickEndDamage < 10)
                        {
                            if (myAgent.inhuman)
                            {
                                gc.spawnerMain.SpawnParticleEffect("BloodHitYellow", myAgent.tr.position, tickEndBullet.tr.eulerAngles.z);
                            }
                            else
                            {
                                gc.spawnerMain.SpawnParticleEffect("BloodHit", myAgent.tr.position, tickEndBullet.tr.eulerAngles.z);
                            }
                        }
                        else if (myAgent.tickEndDamage < 15)
                        {
                            if (myAgent.inhuman)
                            {
                                gc.spawnerMain.SpawnParticleEffect("BloodHitYellowMed", myAgent.tr.position, tickEndBullet.tr.eulerAngles.z);
                            }
                            else
                            {
                                gc.spawnerMain.SpawnParticleEffect("BloodHitMed", myAgent.tr.position, tickEndBullet.tr.eulerAngles.z);
                            }
                        }
                        else
                        {
                            if (myAgent.inhuman)
                            {
                                gc.spawnerMain.SpawnParticleEffect("BloodHitYellowLarge", myAgent.tr.position, tickEndBullet.tr.eulerAngles.z);
                            }
                            else
                            {
                                gc.spawnerMain.SpawnParticleEffect("BloodHitLarge", myAgent.tr.position, tickEndBullet.tr.eulerAngles.z);
                            }
                        }
                    }
                }
                // The aftermath runs and the bank is emptied.
                TickEndAftermath(myAgent, tickEndDamage, tickEndBullet.agent, tickEndBullet, tickEndRotation);
                tickEndDamage = 0;
                tickEndObject = null;
            }
            else if (playfieldObjectType == "ObjectReal")
            {
                ObjectReal myObjectReal = (ObjectReal)this;
                // An object that does not accumulate damage takes the banked amount at once and is
                // destroyed when its damageTotal reaches the threshold, unless clients must not
                // destroy it immediately.
                if (!myObjectReal.damageAccumulates)
                {
                    myObjectReal.DamagedObject(tickEndObject, tickEndDamage);
                    if (myObjectReal.damageTotal >= myObjectReal.damageThreshold)
                    {
                        if (!myObjectReal.dontDestroyImmediateOnClient)
                        {
                            DestroyMe();
                        }
                    }
                }
                else
                {
                    // An accumulating object flashes, adds the banked damage to damageTotal and
                    // compares damageTotal plus the banked amount with the threshold: with a total
                    // of 20 after adding 10, it compares 30.
                    objectSprite.Flash();
                    myObjectReal.damageTotal += tickEndDamage;
                    myObjectReal.DamagedObject(tickEndObject, myObjectReal.damageTotal);
                    if ((tickEndDamage + myObjectReal.damageTotal) >= myObjectReal.damageThreshold)
                    {
                        if (!myObjectReal.dontDestroyImmediateOnClient)
                        {
                            DestroyMe();
                        }
                    }
                }
                // A bullet hit triggers an ownership check against the shooter.
                if (tickEndObject.isBullet)
                {
                    gc.OwnCheck(tickEndObject.GetComponent<Bullet>().agent, myObjectReal.gameObject, "Normal", 1);
                }
                // The bank is emptied after the object has taken the damage.
                tickEndDamage = 0;
                tickEndObject = null;
            }
        }
        // Shotgun hits on a real object run an ownership check, then the threshold check with a
        // shake and freeze frame before destruction.
        if (shotgunHitsThisTick)
        {
            gc.OwnCheck(tickEndBullet.agent, go, "Normal", 1);
            shotgunHitsThisTick = false;
            // This path casts to ObjectReal, so it runs only for real objects.
            ObjectReal myObjectReal = (ObjectReal)this;
            if (!myObjectReal.damageAccumulates)
            {
                if (myObjectReal.damageImmediateOnClient)
                {
                    myObjectReal.DamagedObject(tickEndObject, myObjectReal.damageTotal);
                }
                // Without accumulation the total alone is compared with the threshold.
                if (myObjectReal.damageTotal >= myObjectReal.damageThreshold)
                {
                    if (!myObjectReal.dontDestroyImmediateOnClient)
                    {
                        gc.ScreenShake(0.2f, 80f, tickEndBullet.agent.tr.position, tickEndBullet.agent);
                        gc.FreezeFrames(1);
                        DestroyMe();
                    }
                }
            }
            else
            {
                if (myObjectReal.damageImmediateOnClient)
                {
                    myObjectReal.DamagedObject(tickEndObject, myObjectReal.damageTotal);
                }
                // With accumulation this tick's damage is added to the total for the comparison.
                if ((damageThisTick + myObjectReal.damageTotal) >= myObjectReal.damageThreshold)
                {
                    if (!myObjectReal.dontDestroyImmediateOnClient)
                    {
                        gc.ScreenShake(0.2f, 80f, tickEndBullet.agent.tr.position, tickEndBullet.agent);
                        gc.FreezeFrames(1);
                        DestroyMe();
                    }
                }
            }
        }
        // The per-tick damage count starts again from 0 every tick.
        damageThisTick = 0;
    }

    /// <summary>
    /// Marks the object as active without changing the GameObject's active state.
    /// </summary>
    public virtual void FakeSetActive()
    {
        fakeActive = true;
    }

    /// <summary>
    /// Clears the flag set by FakeSetActive.
    /// </summary>
    public virtual void FakeSetInactive()
    {
        fakeActive = false;
    }
}
