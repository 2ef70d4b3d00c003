/*
 * Central hub of the game scene. A single static instance, set in Awake, holds references to the
 * managers, the per-player GUI sets and cameras, and the scene nests. It also holds lists and
 * dictionaries of live objects and session settings, which other code reads through
 * GameController.gameController. Startup runs in stages. Awake finds everything and destroys the
 * GUI sets beyond the local player count. Start loads settings, unlocks and randomness, then calls
 * RealAwake. CreateMainPlayerAgent spawns the players, and WaitForRealStart waits for them before
 * starting GUIs and cameras in a fixed order. Shared helpers cover random picks, alerting NPCs,
 * time scale and freeze frames, cursor, fonts and floor names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Points at the GameController whose Awake ran last. TalkText and WorldSpaceGUI fetch the hub
	/// through it.
	/// </summary>
	public static GameController gameController;

	public SessionDataBig sessionDataBig;
	public SessionData sessionData;
	public NameDB nameDB;
	public AudioHandler audioHandler;
	public AudioSource musicPlayer;
	public GameResources gameResources;
	public GameObject scriptObject;
	public TileInfo tileInfo;
	public SpawnerMain spawnerMain;
	public LoadLevel loadLevel;
	public Quests quests;
	/// <summary>
	/// rnd and randomSelection are set to the same component in Awake.
	/// </summary>
	public RandomSelection rnd;
	public RandomSelection randomSelection;
	public PoolsScene poolsScene;
	public LevelTransition levelTransition;
	public LevelFeelings levelFeelingsScript;
	public Unlocks unlocks;
	public Stats stats;
	public SaveGame saveGame;
	public SaveLoad saveLoad;
	public PlayerControl playerControl;
	public CameraScript cameraScript;
	public CameraScript cameraScriptS1;
	public CameraScript cameraScriptS2;
	public CameraScript cameraScriptS3;
	public CameraScript cameraScriptS4;
	public GameObject cameraContainer;
	public GameObject cameraContainerS1;
	public GameObject cameraContainerS2;
	public GameObject cameraContainerS3;
	public GameObject cameraContainerS4;
	public MainGUI mainGUI;
	public MainGUI mainGUI2;
	public MainGUI mainGUI3;
	public MainGUI mainGUI4;
	public MenuGUI menuGUI;
	public NonClickableGUI nonClickableGUI;
	public NonClickableGUI nonClickableGUI2;
	public NonClickableGUI nonClickableGUI3;
	public NonClickableGUI nonClickableGUI4;
	public WorldSpaceGUI worldSpaceGUI;
	public WorldSpaceGUI worldSpaceGUI2;
	public WorldSpaceGUI worldSpaceGUI3;
	public WorldSpaceGUI worldSpaceGUI4;
	public Transform worldSpaceGUIP1Tr;
	public Transform worldSpaceGUIP2Tr;
	public Transform worldSpaceGUIP3Tr;
	public Transform worldSpaceGUIP4Tr;
	public DialogueBox dialogueBox;
	public ProTip proTip;
	public Chatlog chatLog;
	public Minimap minimap;
	public Minimap minimapBig;
	public QuestNotification questNotification;
	public Cinematics cinematics;
	public Ending ending;
	public Tutorial tutorial;
	public NetworkManagerExtra networkManagerExtra;
	public MultFailSafes multFailSafes;
	public AlienFX alienFX;
	public Clock clock;
	public Timer timer;
	public MouseCursorSet mouseCursorSet;
	public ChunkLoadBasic chunkLoadBasic;
	public ConsoleFunctions consoleFunctions;
	public TwitchFunctions twitchFunctions;
	public Achievements achievements;
	public LevelEditor levelEditor;
	public Rewired.UI.ControlMapper.ControlMapper controlMapper;
	public FPSCounter fpsCounter;
	public InputHandler inputHandler;
	public GameSparksSerializeManager gameSparksSerializeManager;
	public Google2u.AgentNameDB AgentNames;
	public Google2u.ItemNameDB ItemNames;
	public Google2u.ObjectNameDB ObjectNames;
	public Google2u.StatusEffectNameDB StatusEffectNames;
	public Google2u.InterfaceNameDB InterfaceNames;
	public Google2u.DialogueNameDB DialogueNames;
	public Google2u.DescriptionNameDB DescriptionNames;
	public Google2u.UnlockNameDB UnlockNames;

	public GameObject agentsNest;
	public GameObject itemsNest;
	public GameObject bulletsNest;
	public GameObject explosionsNest;
	public GameObject firesNest;
	public GameObject gasesNest;
	public GameObject bombsFallingNest;
	public GameObject noisesNest;
	public GameObject lightsNest;
	public GameObject particleEffectsNest;
	public GameObject dangersNest;
	public GameObject soundHelpersNest;
	public GameObject objectRealsNest;
	public GameObject wallsNest;
	public GameObject holesNest;
	public GameObject patrolPointsNest;
	public GameObject floorPenaltiesNest;
	public GameObject questMarkerNest;
	public GameObject operatingBarNest;
	public GameObject playerIndicatorNest;
	public GameObject wreckageNest;
	public GameObject objectInfoNestP1;
	public GameObject objectInfoNestP2;
	public GameObject objectInfoNestP3;
	public GameObject objectInfoNestP4;
	public GameObject weaponSelectionGO;
	public GameObject weaponSelectionGO2;
	public GameObject weaponSelectionGO3;
	public GameObject weaponSelectionGO4;
	public GameObject coopMinimapSpot;
	public GameObject nuggetDisplay;
	public Text versionText;
	public Text versionText2;
	public Text dailyRunText;
	public Image minimapImage;
	public Font aansaFont;
	public Font languageFont;
	public Shader litShader;
	public Shader normalShader;
	public Shader lightUpShader;
	public Color burntColor = new Color32(80, 80, 80, 255);

	public Agent playerAgent;
	public Agent playerAgent2;
	public Agent playerAgent3;
	public Agent playerAgent4;
	public Agent dummyAgent;
	public List<Agent> backupAgent0 = new List<Agent>();
	public Agent backupAgent1;
	public Agent backupAgent2;
	public Agent backupAgent3;
	public Agent backupAgent4;
	public Agent hostPlayer;
	public Agent finishedLevelPlayer;
	public Agent ghostPlayer;
	public ExitPoint exitPoint;
	public StartingPoint startingPoint;
	public Elevator elevatorDown;
	public Elevator elevatorUp;

	public List<Agent> agentList = new List<Agent>();
	public List<Agent> playerAgentList = new List<Agent>();
	/// <summary>
	/// The agents that OwnCheck, OwnCheckPosition and the enforcer alerts notify. Each of those
	/// copies it before looping.
	/// </summary>
	public List<Agent> activeBrainAgentList = new List<Agent>();
	public List<int> activeBrainAgentListIDs = new List<int>();
	public List<Agent> agentFixedUpdateList = new List<Agent>();
	public List<Agent> agentListWithBackups = new List<Agent>();
	public List<Agent> deadAgentList = new List<Agent>();
	public List<Agent> lastSawAgentList = new List<Agent>();
	public List<Agent> butlerBotList = new List<Agent>();
	public List<ObjectReal> objectRealList = new List<ObjectReal>();
	public List<ObjectReal> objectRealListActive = new List<ObjectReal>();
	public List<ObjectReal> objectRealListAnimatedSprite = new List<ObjectReal>();
	public List<ObjectReal> objectRealListAnimator = new List<ObjectReal>();
	public List<ObjectReal> objectRealListLateUpdate = new List<ObjectReal>();
	public List<ObjectReal> objectRealListTemp = new List<ObjectReal>();
	public List<ObjectReal> objectRealListUpdate = new List<ObjectReal>();
	public List<ObjectReal> objectRealListWithDestroyed = new List<ObjectReal>();
	public List<ObjectReal> chestList = new List<ObjectReal>();
	public List<Item> itemList = new List<Item>();
	public List<Item> moneyList = new List<Item>();
	public List<Item> weaponList = new List<Item>();
	public List<Item> wreckageList = new List<Item>();
	public List<GameObject> wreckageList2 = new List<GameObject>();
	public List<Bullet> bulletList = new List<Bullet>();
	public List<Fire> firesList = new List<Fire>();
	public List<Gas> gasesList = new List<Gas>();
	public List<Explosion> explosionList = new List<Explosion>();
	public List<BombFalling> bombsFallingList = new List<BombFalling>();
	public List<Noise> noiseList = new List<Noise>();
	public List<Danger> dangerList = new List<Danger>();
	public List<Danger> dangerListNoCollider = new List<Danger>();
	public List<SoundHelper> soundHelperList = new List<SoundHelper>();
	public List<Water> watersList = new List<Water>();
	public List<Window> windowList = new List<Window>();
	public List<LockdownWall> lockdownWallList = new List<LockdownWall>();
	public List<ConveyorBelt> conveyorBeltList = new List<ConveyorBelt>();
	public List<Hole> holeList = new List<Hole>();
	public List<PatrolPoint> patrolPointList = new List<PatrolPoint>();
	public List<LightReal> lightRealsList = new List<LightReal>();
	public List<LightReal> lightRealsAmbientList = new List<LightReal>();
	public List<ObjectInfo> objectInfoList = new List<ObjectInfo>();
	public List<ObjectInfo> objectInfoListAll = new List<ObjectInfo>();
	public List<PlayfieldObject> objectModifyEnvironmentList = new List<PlayfieldObject>();
	public List<ObjectSprite> extraObjectSprites = new List<ObjectSprite>();
	public List<FactoryItem> factoryItemList = new List<FactoryItem>();
	public List<ParticleEffect> particleEffectsList = new List<ParticleEffect>();
	public List<StatusText> statusTextList = new List<StatusText>();
	public List<QuestMarker> questMarkerList = new List<QuestMarker>();
	public List<QuestMarkerSmall> questMarkerSmallList = new List<QuestMarkerSmall>();
	public List<SpawnerBasic> spawnerBasicList = new List<SpawnerBasic>();
	public List<ColliderInfo> collidersList = new List<ColliderInfo>();
	public List<ButtonHelper> buttonHelpersList = new List<ButtonHelper>();
	public List<WeaponSelectImage> weaponSelectImageList = new List<WeaponSelectImage>();
	public List<GameObject> floorDecalsList = new List<GameObject>();
	public List<GameObject> floorPenaltiesList = new List<GameObject>();
	public List<GameObject> ownerPropertyList = new List<GameObject>();
	public List<GameObject> wallsList = new List<GameObject>();
	public List<GameObject> lightObstacles = new List<GameObject>();
	public List<Vector2> lightObstaclePositions = new List<Vector2>();
	public List<string> challenges = new List<string>();
	public List<string> originalChallenges = new List<string>();
	public List<string> syringesIdentified = new List<string>();
	public List<string> syringeColorsAvailable = new List<string>();
	public List<SyringeReference> syringeReferences = new List<SyringeReference>();
	public Dictionary<int, PlayfieldObject> playfieldObjectDic = new Dictionary<int, PlayfieldObject>();
	public Dictionary<int, Agent> agentDic = new Dictionary<int, Agent>();
	public Dictionary<int, Agent> agentDicWithBackups = new Dictionary<int, Agent>();
	public Dictionary<int, Item> itemDic = new Dictionary<int, Item>();
	public Dictionary<int, Bullet> bulletDic = new Dictionary<int, Bullet>();
	public Dictionary<int, ObjectReal> chestDic = new Dictionary<int, ObjectReal>();
	public Dictionary<int, Noise> noiseDic = new Dictionary<int, Noise>();
	public Dictionary<int, Spawner> spawnerDic = new Dictionary<int, Spawner>();

	public int agentCount;
	public int spawnerCount;
	public int bulletCount;
	public int chestCount;
	public int itemCount;
	public int invItemCount;
	public int lightRealCount;
	public int noiseCount;
	public int nonClickableGUICount;
	public int objectRealCount;
	public int playfieldObjectCount;
	public int mainGUICount;
	public int worldSpaceGUICount;
	public int floorPenaltiesCount;
	public int UIDCount;
	public int loadedPlayerColor;

	public string version = "1.0";
	public string dataFolder = "GameData";
	public bool consoleVersion;
	public bool fakeConsole;
	public bool xboxVersion;
	public bool switchVersion;
	public bool ps4Version;
	public bool macVersion;
	public bool linuxVersion;
	public bool chineseVersion;
	public bool usingMyDocuments;
	public bool freeVersion;
	public bool demoMode;
	public bool alphasMode;
	public bool betaBranch;
	public bool oneTimeVersion;
	public bool releaseReady = true;
	public bool specialShowVersion;
	public bool arcadeMode;
	public bool twitchMode;
	public bool translationFiles;
	public bool debugMode;
	public bool debugControls;
	public bool showDebugInfo;
	public bool testMe;
	public bool testMe2;
	public string testAddTrait = string.Empty;
	public bool logoAnimationOn;
	public bool level4Ready = true;
	public bool level5Ready = true;
	public bool level6Ready = true;
	public bool pixelPerfectCanvases;
	public bool noSceneChanges;
	public bool noSceneChangeMainMenu;
	public bool mustDoSceneChange;
	public bool loadPoolsScene;
	public bool agentPools;
	public bool objectPools;
	public bool activePooling;
	public bool scaledDown;
	public bool canalHoles;

	public string lightingType = "Full";
	public bool SFXOn = true;
	public float SFXVolume = 100f;
	public bool musicOn = true;
	public float musicVolume = 100f;
	public bool soundWhenUnfocused;
	public bool bloodEnabled = true;
	public bool screenShakeDisabled;
	public bool freezeFramesDisabled;
	public bool damageNumbersDisabled;
	public bool objectGlowDisabled;
	public bool autoSortInventory;
	public bool pauseOnMenus;
	public bool hideCursor;
	public bool changeFont;
	public bool didSetSoundEffectVol;
	public bool didSetD;
	public bool outOfFocus;
	/// <summary>
	/// True when no static SessionDataBig existed before this Awake. Start then loads tech and
	/// general settings.
	/// </summary>
	private bool newSessionDataBig;

	public string levelType = "Normal";
	public int levelTheme;
	public int originalLevelTheme;
	public int levelShape;
	public string levelFeeling = string.Empty;
	public string originalLevelFeeling = string.Empty;
	public string floorName = string.Empty;
	public string floorNameNum = "0";
	public string scenario = string.Empty;
	public string staticChunk = string.Empty;
	public int staticChunkDifficulty;
	public bool holeLevel;
	public bool loadComplete;
	public bool loadCompleteEarly;
	public bool loadCompleteReally;
	public bool gameEventsStarted;
	public bool awakenedObjects;
	public bool didWaitForRealStart;
	public bool levelTransitioning;
	public bool levelJustTransitioned;
	public bool levelEnded;
	public bool finishedLevel;
	public bool justCameFromHomeBase;
	public bool justEndedLockdown;
	public bool justFinishedTutorial;
	public bool tutorialSeeDoctor;
	public bool waitingForHostToSelect;
	public bool offlineGameStarting;
	public bool cinematic;
	public bool lockdown;
	public bool policeLockdown;
	public bool levelHasGlassWall;
	public bool wanderersNeedRepath;
	public bool stopThreeDSounds;
	public bool levelEditing;
	public bool wasLevelEditing;
	public bool noCameraSwitch;
	public float timeSinceLoad;
	/// <summary>
	/// -1 means no freeze is running. Otherwise it holds the frame count of the current freeze, and
	/// FreezeFrames uses it to refuse a second one.
	/// </summary>
	public float freezeFrame = -1f;
	public bool justEndedFreezeFrame;
	private float _mainTimeScale = 1f;
	/// <summary>
	/// Setting it reapplies the time scale at once. Time.timeScale still follows secondaryTimeScale
	/// whenever that is not -1.
	/// </summary>
	public float mainTimeScale
	{
		get
		{
			return _mainTimeScale;
		}
		set
		{
			_mainTimeScale = value;
			SetTimeScale();
		}
	}
	/// <summary>
	/// RealAwake resets this to 1 and copies it into mainTimeScale.
	/// </summary>
	public float selectedTimeScale = 1f;
	/// <summary>
	/// -1 means no override. Any other value replaces mainTimeScale in SetTimeScale.
	/// </summary>
	public float secondaryTimeScale = -1f;

	public bool serverPlayer = true;
	public bool multiplayerMode;
	public bool coopMode;
	public bool fourPlayerMode;
	public bool splitScreen;
	public string splitScreenMode = "Full";
	public string splitScreenModeFourPlayer = "Full";
	public bool pvp;
	public bool clientControlling;
	public bool clientLevelChange;
	public bool clientRestoringCharacter;
	public bool clientRestoringCharacterFail;
	public bool loadedClientData;
	public bool sameIP;
	public string xID = string.Empty;

	private void Awake()
	{
		// Objects are found by exact scene names. If a name is missing, GameObject.Find returns
		// null and the GetComponent call after it throws, which ends Awake early.
		gameController = this;
		scriptObject = GameObject.Find("ScriptObject");
		tileInfo = scriptObject.GetComponent<TileInfo>();
		loadLevel = scriptObject.GetComponent<LoadLevel>();
		quests = scriptObject.GetComponent<Quests>();
		rnd = scriptObject.GetComponent<RandomSelection>();
		randomSelection = rnd;
		gameResources = GameObject.Find("GameResources").GetComponent<GameResources>();
		audioHandler = GameObject.Find("AudioHandler").GetComponent<AudioHandler>();
		musicPlayer = audioHandler.GetComponent<AudioSource>();
		sessionDataBig = GameObject.Find("SessionDataBig").GetComponent<SessionDataBig>();
		sessionData = FindObjectOfType<SessionData>();
		networkManagerExtra = GameObject.Find("NetworkManager").GetComponent<NetworkManagerExtra>();
		chunkLoadBasic = GameObject.Find("ChunkLoadBasic").GetComponent<ChunkLoadBasic>();
		nameDB = FindObjectOfType<NameDB>();
		AgentNames = FindObjectOfType<Google2u.AgentNameDB>();
		ItemNames = FindObjectOfType<Google2u.ItemNameDB>();
		ObjectNames = FindObjectOfType<Google2u.ObjectNameDB>();
		StatusEffectNames = FindObjectOfType<Google2u.StatusEffectNameDB>();
		InterfaceNames = FindObjectOfType<Google2u.InterfaceNameDB>();
		DialogueNames = FindObjectOfType<Google2u.DialogueNameDB>();
		DescriptionNames = FindObjectOfType<Google2u.DescriptionNameDB>();
		UnlockNames = FindObjectOfType<Google2u.UnlockNameDB>();
		spawnerMain = FindObjectOfType<SpawnerMain>();
		poolsScene = FindObjectOfType<PoolsScene>();
		levelTransition = FindObjectOfType<LevelTransition>();
		levelFeelingsScript = FindObjectOfType<LevelFeelings>();
		unlocks = FindObjectOfType<Unlocks>();
		stats = FindObjectOfType<Stats>();
		saveGame = FindObjectOfType<SaveGame>();
		saveLoad = FindObjectOfType<SaveLoad>();
		playerControl = FindObjectOfType<PlayerControl>();
		cinematics = FindObjectOfType<Cinematics>();
		ending = FindObjectOfType<Ending>();
		tutorial = FindObjectOfType<Tutorial>();
		multFailSafes = FindObjectOfType<MultFailSafes>();
		alienFX = FindObjectOfType<AlienFX>();
		clock = FindObjectOfType<Clock>();
		timer = FindObjectOfType<Timer>();
		mouseCursorSet = FindObjectOfType<MouseCursorSet>();
		consoleFunctions = FindObjectOfType<ConsoleFunctions>();
		twitchFunctions = FindObjectOfType<TwitchFunctions>();
		achievements = FindObjectOfType<Achievements>();
		levelEditor = FindObjectOfType<LevelEditor>();
		fpsCounter = FindObjectOfType<FPSCounter>();
		inputHandler = FindObjectOfType<InputHandler>();
		gameSparksSerializeManager = FindObjectOfType<GameSparksSerializeManager>();
		dialogueBox = FindObjectOfType<DialogueBox>();
		proTip = FindObjectOfType<ProTip>();
		chatLog = FindObjectOfType<Chatlog>();
		minimap = GameObject.Find("Minimap").GetComponent<Minimap>();
		minimapBig = GameObject.Find("MinimapBig").GetComponent<Minimap>();
		questNotification = FindObjectOfType<QuestNotification>();
		controlMapper = GameObject.Find("ControlMapper").GetComponent<Rewired.UI.ControlMapper.ControlMapper>();
		mainGUI = GameObject.Find("MainGUI").GetComponent<MainGUI>();
		mainGUI2 = GameObject.Find("MainGUI2").GetComponent<MainGUI>();
		mainGUI3 = GameObject.Find("MainGUI3").GetComponent<MainGUI>();
		mainGUI4 = GameObject.Find("MainGUI4").GetComponent<MainGUI>();
		// The menu GUI lives under player one's MainGUI, not at the scene root.
		menuGUI = mainGUI.transform.Find("MainMenu").GetComponent<MenuGUI>();
		nonClickableGUI = GameObject.Find("NonClickableGUI").GetComponent<NonClickableGUI>();
		nonClickableGUI2 = GameObject.Find("NonClickableGUI2").GetComponent<NonClickableGUI>();
		nonClickableGUI3 = GameObject.Find("NonClickableGUI3").GetComponent<NonClickableGUI>();
		nonClickableGUI4 = GameObject.Find("NonClickableGUI4").GetComponent<NonClickableGUI>();
		worldSpaceGUIP1Tr = GameObject.Find("WorldSpaceGUI").transform;
		worldSpaceGUIP2Tr = GameObject.Find("WorldSpaceGUI2").transform;
		worldSpaceGUIP3Tr = GameObject.Find("WorldSpaceGUI3").transform;
		worldSpaceGUIP4Tr = GameObject.Find("WorldSpaceGUI4").transform;
		worldSpaceGUI = worldSpaceGUIP1Tr.GetComponent<WorldSpaceGUI>();
		worldSpaceGUI2 = worldSpaceGUIP2Tr.GetComponent<WorldSpaceGUI>();
		worldSpaceGUI3 = worldSpaceGUIP3Tr.GetComponent<WorldSpaceGUI>();
		worldSpaceGUI4 = worldSpaceGUIP4Tr.GetComponent<WorldSpaceGUI>();
		cameraContainer = GameObject.Find("CameraContainer");
		// The split-screen containers are siblings of CameraContainer under its parent. Each
		// CameraScript sits on its container's first child.
		Transform cameraNest = cameraContainer.transform.parent;
		cameraContainerS1 = cameraNest.Find("CameraContainerS1").gameObject;
		cameraContainerS2 = cameraNest.Find("CameraContainerS2").gameObject;
		cameraContainerS3 = cameraNest.Find("CameraContainerS3").gameObject;
		cameraContainerS4 = cameraNest.Find("CameraContainerS4").gameObject;
		cameraScript = cameraContainer.transform.GetChild(0).GetComponent<CameraScript>();
		cameraScriptS1 = cameraContainerS1.transform.GetChild(0).GetComponent<CameraScript>();
		cameraScriptS2 = cameraContainerS2.transform.GetChild(0).GetComponent<CameraScript>();
		cameraScriptS3 = cameraContainerS3.transform.GetChild(0).GetComponent<CameraScript>();
		cameraScriptS4 = cameraContainerS4.transform.GetChild(0).GetComponent<CameraScript>();
		agentsNest = GameObject.Find("AgentsNest");
		itemsNest = GameObject.Find("ItemsNest");
		bulletsNest = GameObject.Find("BulletsNest");
		explosionsNest = GameObject.Find("ExplosionsNest");
		firesNest = GameObject.Find("FiresNest");
		gasesNest = GameObject.Find("GasesNest");
		bombsFallingNest = GameObject.Find("BombsFallingNest");
		noisesNest = GameObject.Find("NoisesNest");
		lightsNest = GameObject.Find("LightsNest");
		particleEffectsNest = GameObject.Find("ParticleEffectsNest");
		dangersNest = GameObject.Find("Dangers");
		soundHelpersNest = GameObject.Find("SoundHelpersNest");
		objectRealsNest = GameObject.Find("ObjectRealsNest");
		wallsNest = GameObject.Find("WallsNest");
		holesNest = GameObject.Find("HolesNest");
		patrolPointsNest = GameObject.Find("PatrolPointsNest");
		floorPenaltiesNest = GameObject.Find("FloorPenaltiesNest");
		questMarkerNest = GameObject.Find("QuestMarkerNest");
		operatingBarNest = GameObject.Find("OperatingBarNest");
		playerIndicatorNest = GameObject.Find("PlayerIndicatorNest");
		wreckageNest = GameObject.Find("WreckageNest");
		objectInfoNestP1 = GameObject.Find("ObjectInfoNestP1");
		objectInfoNestP2 = GameObject.Find("ObjectInfoNestP2");
		objectInfoNestP3 = GameObject.Find("ObjectInfoNestP3");
		objectInfoNestP4 = GameObject.Find("ObjectInfoNestP4");
		weaponSelectionGO = GameObject.Find("WeaponSelection");
		weaponSelectionGO2 = GameObject.Find("WeaponSelection2");
		weaponSelectionGO3 = GameObject.Find("WeaponSelection3");
		weaponSelectionGO4 = GameObject.Find("WeaponSelection4");
		coopMinimapSpot = GameObject.Find("CoopMinimapSpot");
		nuggetDisplay = GameObject.Find("NuggetDisplay");
		versionText = GameObject.Find("VersionText").GetComponent<Text>();
		versionText2 = GameObject.Find("VersionText2").GetComponent<Text>();
		dailyRunText = GameObject.Find("DailyRunText").GetComponent<Text>();
		minimapImage = minimap.GetComponent<Image>();
		// Checked before RealAwake runs, because RealAwake can set the static instance this test
		// relies on.
		newSessionDataBig = SessionDataBig.sessionDataBig == null;
		sessionDataBig.RealAwake();
		sessionData.RealAwake();
		// Both references switch to the static instances left by RealAwake. Later code uses those
		// even when they differ from the objects found above.
		sessionDataBig = SessionDataBig.sessionDataBig;
		sessionData = SessionData.sessionData;
		chunkLoadBasic.RealAwake();
		chunkLoadBasic = ChunkLoadBasic.chunkLoadBasic;
		// The mode flags are copied before NumLocalPlayers reads them below.
		coopMode = sessionDataBig.coopMode;
		fourPlayerMode = sessionDataBig.fourPlayerMode;
		multiplayerMode = sessionDataBig.multiplayerMode;
		MainGUI[] mainGUIs = { mainGUI, mainGUI2, mainGUI3, mainGUI4 };
		NonClickableGUI[] nonClickableGUIs = { nonClickableGUI, nonClickableGUI2, nonClickableGUI3, nonClickableGUI4 };
		WorldSpaceGUI[] worldSpaceGUIs = { worldSpaceGUI, worldSpaceGUI2, worldSpaceGUI3, worldSpaceGUI4 };
		// Destroys the GUI sets for unused player slots. Coop has 2 local players, so sets 3 and 4
		// are destroyed. A single player loses sets 2 to 4.
		for (int i = NumLocalPlayers(); i < 4; i++)
		{
			Destroy(mainGUIs[i].gameObject);
			Destroy(nonClickableGUIs[i].gameObject);
			Destroy(worldSpaceGUIs[i].gameObject);
		}
	}

	/// <summary>
	/// Settings are loaded only for a new session. Names, audio, unlocks, the save check,
	/// randomness and networking are then prepared before RealAwake copies values from
	/// sessionDataBig.
	/// </summary>
	private void Start()
	{
		if (newSessionDataBig)
		{
			saveLoad.LoadTechSettings(false);
			saveLoad.LoadSettings(false);
		}
		nameDB.RealAwake();
		audioHandler.RealAwake();
		audioHandler.SetupDics();
		unlocks.LoadUnlockData(false);
		saveGame.IsValid(false, false);
		rnd.LoadRandomnessEarly();
		rnd.LoadRandomness();
		networkManagerExtra.RealAwake();
		RealAwake();
	}

	public void RealAwake()
	{
		selectedTimeScale = 1f;
		mainTimeScale = selectedTimeScale;
		secondaryTimeScale = -1f;
		freezeFrame = -1f;
		lightingType = sessionDataBig.lightingType;
		SFXVolume = sessionDataBig.SFXVolume;
		musicVolume = sessionDataBig.musicVolume;
		soundWhenUnfocused = sessionDataBig.soundWhenUnfocused;
		bloodEnabled = sessionDataBig.bloodEnabled;
		screenShakeDisabled = sessionDataBig.screenShakeDisabled;
		freezeFramesDisabled = sessionDataBig.freezeFramesDisabled;
		damageNumbersDisabled = sessionDataBig.damageNumbersDisabled;
		objectGlowDisabled = sessionDataBig.objectGlowDisabled;
		autoSortInventory = sessionDataBig.autoSortInventory;
		pvp = sessionDataBig.pvp;
		splitScreenMode = sessionDataBig.splitScreenMode;
		splitScreenModeFourPlayer = sessionDataBig.splitScreenModeFourPlayer;
		// A vSyncCount of 1 waits for every vertical blank; 0 turns syncing off.
		QualitySettings.vSyncCount = sessionDataBig.vSyncEnabled ? 1 : 0;
		menuGUI.RealAwake();
		playerControl.RealAwake();
		SetVersionText();
		SetDailyRunText();
	}

	/// <summary>
	/// The main camera always wakes. S1 and S2 also wake in coop or four-player mode, and S3 and S4
	/// only in four-player mode.
	/// </summary>
	public void AwakenObjects()
	{
		cameraScript.RealAwake();
		if (coopMode || fourPlayerMode)
		{
			cameraScriptS1.RealAwake();
			cameraScriptS2.RealAwake();
			if (fourPlayerMode)
			{
				cameraScriptS3.RealAwake();
				cameraScriptS4.RealAwake();
			}
		}
		MainGUI[] mainGUIs = { mainGUI, mainGUI2, mainGUI3, mainGUI4 };
		NonClickableGUI[] nonClickableGUIs = { nonClickableGUI, nonClickableGUI2, nonClickableGUI3, nonClickableGUI4 };
		// Player 1's inventory wakes last: it puts the shared character select slots into the others' slot lists, which their own waking empties.
		for (int i = NumLocalPlayers() - 1; i >= 0; i--)
		{
			mainGUIs[i].GetComponentInChildren<InvInterface>(true).RealAwake();
			mainGUIs[i].RealStartB();
			nonClickableGUIs[i].GetComponentInChildren<HealthBar>(true).RealAwake();
			nonClickableGUIs[i].GetComponentInChildren<SkillBar>(true).RealAwake();
		}
		// This flag stops WaitForRealStart and CreateMultPlayerAgent from running AwakenObjects
		// again.
		awakenedObjects = true;
	}

	/// <summary>
	/// fourPlayerMode wins over coopMode. With neither set, there is one local player.
	/// </summary>
	private int NumLocalPlayers()
	{
		if (fourPlayerMode)
		{
			return 4;
		}
		if (coopMode)
		{
			return 2;
		}
		return 1;
	}

	/// <summary>
	/// Players spawn at (7, 1), or 1.28 above the starting point if there is one. Each player is
	/// shifted 0.8 to the right, so player 3 sits 1.6 right of player 1. Agents face 270 degrees
	/// about z.
	/// </summary>
	public void CreateMainPlayerAgent()
	{
		Vector3 spawnPosition = new Vector3(7f, 1f, 0f);
		if (startingPoint != null)
		{
			spawnPosition = new Vector3(startingPoint.tr.position.x, startingPoint.tr.position.y + 1.28f, 0f);
		}
		int numPlayers = NumLocalPlayers();
		string[] newCharacters = { sessionDataBig.newCharacter, sessionDataBig.newCharacter2, sessionDataBig.newCharacter3, sessionDataBig.newCharacter4 };
		SaveCharacterData[] customData = { sessionDataBig.customData1, sessionDataBig.customData2, sessionDataBig.customData3, sessionDataBig.customData4 };
		for (int i = 1; i <= numPlayers; i++)
		{
			// In multiplayer with player one already present, that agent is moved to the spawn
			// point, and no agent is made on any pass.
			if (multiplayerMode && playerAgent != null)
			{
				playerAgent.tr.position = spawnPosition;
				continue;
			}
			GameObject newAgent = Instantiate(spawnerMain.agentPrefab, new Vector3(spawnPosition.x + 0.8f * (i - 1), spawnPosition.y, 0f), Quaternion.Euler(0f, 0f, 270f));
			// A null or empty name leaves the prefab's agentName and custom data unchanged.
			if (newCharacters[i - 1] != string.Empty && newCharacters[i - 1] != null)
			{
				newAgent.GetComponent<Agent>().agentName = newCharacters[i - 1];
				newAgent.GetComponent<Agent>().customCharacterData = customData[i - 1];
			}
			CreateMultPlayerAgent(newAgent, i);
		}
	}

	public void CreateMultPlayerAgent(GameObject myAgentObject, int playerNum)
	{
		Agent myAgent = myAgentObject.GetComponent<Agent>();
		// Read before AddMultPlayerDetails overwrites the player slot, so it still holds the agent
		// being replaced.
		Agent previousAgent = playerNum == 1 ? playerAgent : playerNum == 2 ? playerAgent2 : playerNum == 3 ? playerAgent3 : playerAgent4;
		myAgent.isPlayer = playerNum;
		myAgent.localPlayer = true;
		myAgent.playerColor = playerNum;
		// Players 1 and 2 take their controller from the session, and players 3 and 4 always use
		// Gamepad. With no session value, player 1 gets Keyboard unless this is a console build.
		string controller = playerNum == 1 ? sessionDataBig.player1Controller : playerNum == 2 ? sessionDataBig.player2Controller : "Gamepad";
		if (controller != null)
		{
			myAgent.controllerTypeSpecific = controller;
		}
		else
		{
			myAgent.controllerTypeSpecific = playerNum == 1 && !consoleVersion ? "Keyboard" : "Gamepad";
		}
		myAgent.controllerType = myAgent.controllerTypeSpecific;
		myAgentObject.name = "Player" + playerNum;
		AddMultPlayerDetails(myAgentObject, playerNum);
		myAgent.SetBrainActive(true);
		myAgent.StartCoroutine(myAgent.brainUpdate.StartBrain(loadLevel.totalAISpeedOffset));
		// A replacement arriving after the GUIs are awake removes and destroys the old agent. It
		// then rewires only this player's GUI through AwakenObjectsB. In multiplayer before the
		// GUIs are awake, the full AwakenObjects runs now under levelTransitioning.
		if (previousAgent != null && previousAgent != myAgent && awakenedObjects)
		{
			playerAgentList.Remove(previousAgent);
			Destroy(previousAgent.gameObject);
			AwakenObjectsB(playerNum);
		}
		else if (multiplayerMode && !awakenedObjects)
		{
			levelTransitioning = true;
			AwakenObjects();
		}
	}

	/// <summary>
	/// playerNum is 1-based. The agent is read from MainGUI, which AddMultPlayerDetails has already
	/// pointed at the new agent. The health and skill bars are retargeted before RealStartB
	/// finishes the setup.
	/// </summary>
	public void AwakenObjectsB(int playerNum)
	{
		MainGUI[] mainGUIs = { mainGUI, mainGUI2, mainGUI3, mainGUI4 };
		NonClickableGUI[] nonClickableGUIs = { nonClickableGUI, nonClickableGUI2, nonClickableGUI3, nonClickableGUI4 };
		MainGUI myMainGUI = mainGUIs[playerNum - 1];
		NonClickableGUI myNonClickableGUI = nonClickableGUIs[playerNum - 1];
		Agent myAgent = myMainGUI.agent;
		cameraScript.RealAwakeB();
		playerControl.RealAwakeB();
		myMainGUI.GetComponentInChildren<InvInterface>(true).RealAwakeB();
		HealthBar healthBar = myNonClickableGUI.GetComponentInChildren<HealthBar>(true);
		healthBar.agent = myAgent;
		healthBar.RealAwakeB();
		SkillBar skillBar = myNonClickableGUI.GetComponentInChildren<SkillBar>(true);
		skillBar.agent = myAgent;
		skillBar.RealAwakeB();
		StartCoroutine(RealStartB(myMainGUI, myNonClickableGUI));
	}

	/// <summary>
	/// Polls once per frame until the agent reports didStartReal, so these GUI parts start only
	/// after their agent has. Then it restarts this player's GUI parts, slots and status displays,
	/// and re-enables button presses.
	/// </summary>
	private IEnumerator RealStartB(MainGUI myMainGUI, NonClickableGUI myNonClickableGUI)
	{
		Agent myAgent = myMainGUI.agent;
		while (!myAgent.didStartReal)
		{
			yield return null;
		}
		myNonClickableGUI.GetComponentInChildren<HealthBar>(true).RealStartB();
		myNonClickableGUI.GetComponentInChildren<SkillBar>(true).RealStartB();
		myMainGUI.RealStartB();
		myMainGUI.GetComponentInChildren<CharacterSheet>(true).RealStartB();
		myMainGUI.GetComponentInChildren<BigImage>(true).RealStartB();
		myMainGUI.GetComponentInChildren<BigMessage>(true).RealStartB();
		myMainGUI.GetComponentInChildren<SetSeed>(true).RealStartB();
		// The true argument includes inactive children, so hidden slots are restarted too.
		foreach (InvSlot invSlot in myMainGUI.GetComponentsInChildren<InvSlot>(true))
		{
			invSlot.RealStartB();
		}
		foreach (StatusEffectDisplay statusEffectDisplay in myNonClickableGUI.GetComponentsInChildren<StatusEffectDisplay>(true))
		{
			statusEffectDisplay.RealStartB();
		}
		BuffDisplay buffDisplay = myNonClickableGUI.GetComponentInChildren<BuffDisplay>(true);
		buffDisplay.agent = myAgent;
		buffDisplay.RealStartB();
		playerControl.SetCanPressAllButtons();
		loadLevel.SetupMore5();
	}

	/// <summary>
	/// playerNum must be 1 to 4, because the lines after the switch read the mainGUI and
	/// worldSpaceGUI it assigns. The Contains check keeps an agent that is set up again from being
	/// listed twice.
	/// </summary>
	public void AddMultPlayerDetails(GameObject myAgentObject, int playerNum)
	{
		Agent myAgent = myAgentObject.GetComponent<Agent>();
		if (!playerAgentList.Contains(myAgent))
		{
			playerAgentList.Add(myAgent);
		}
		switch (playerNum)
		{
		case 1:
			playerAgent = myAgent;
			myAgent.mainGUI = mainGUI;
			myAgent.worldSpaceGUI = worldSpaceGUI;
			nonClickableGUI.agent = myAgent;
			break;
		case 2:
			playerAgent2 = myAgent;
			myAgent.mainGUI = mainGUI2;
			myAgent.worldSpaceGUI = worldSpaceGUI2;
			nonClickableGUI2.agent = myAgent;
			break;
		case 3:
			playerAgent3 = myAgent;
			myAgent.mainGUI = mainGUI3;
			myAgent.worldSpaceGUI = worldSpaceGUI3;
			nonClickableGUI3.agent = myAgent;
			break;
		case 4:
			playerAgent4 = myAgent;
			myAgent.mainGUI = mainGUI4;
			myAgent.worldSpaceGUI = worldSpaceGUI4;
			nonClickableGUI4.agent = myAgent;
			break;
		}
		myAgent.mainGUI.agent = myAgent;
		myAgent.worldSpaceGUI.agent = myAgent;
		// The player number is appended to the names, so player 2 uses Target2 and TargetImage2.
		myAgent.target = GameObject.Find("Target" + playerNum).GetComponent<Target>();
		myAgent.targetImage = GameObject.Find("TargetImage" + playerNum).GetComponent<TargetImage>();
		myAgent.targetImage.agent = myAgent;
	}

	/// <summary>
	/// Keeps levelTransitioning true and waits one frame at a time until playerAgent exists, plus
	/// playerAgent2 in coop and players 3 and 4 in four-player mode. It then starts status
	/// displays, cameras, controls and each player's GUI. Finally it sets loadCompleteEarly and
	/// loadComplete, and one frame later loadCompleteReally.
	/// </summary>
	public IEnumerator WaitForRealStart()
	{
		levelTransitioning = true;
		while (playerAgent == null || (coopMode && playerAgent2 == null) || (fourPlayerMode && (playerAgent3 == null || playerAgent4 == null)))
		{
			yield return null;
		}
		if (!awakenedObjects)
		{
			AwakenObjects();
		}
		NonClickableGUI[] nonClickableGUIs = { nonClickableGUI, nonClickableGUI2, nonClickableGUI3, nonClickableGUI4 };
		for (int i = 0; i < NumLocalPlayers(); i++)
		{
			foreach (StatusEffectDisplay statusEffectDisplay in nonClickableGUIs[i].GetComponentsInChildren<StatusEffectDisplay>(true))
			{
				statusEffectDisplay.RealStart();
			}
		}
		yield return null;
		cameraScript.RealStart();
		if (coopMode || fourPlayerMode)
		{
			cameraScriptS1.RealStart();
			cameraScriptS2.RealStart();
			if (fourPlayerMode)
			{
				cameraScriptS3.RealStart();
				cameraScriptS4.RealStart();
			}
		}
		playerControl.RealStart();
		levelTransitioning = false;
		MainGUI[] mainGUIs = { mainGUI, mainGUI2, mainGUI3, mainGUI4 };
		for (int i = 0; i < NumLocalPlayers(); i++)
		{
			mainGUIs[i].RealStart();
			mainGUIs[i].GetComponentInChildren<CharacterSheet>(true).RealStart();
			mainGUIs[i].GetComponentInChildren<BigImage>(true).RealStart();
			mainGUIs[i].GetComponentInChildren<BigMessage>(true).RealStart();
			mainGUIs[i].GetComponentInChildren<SetSeed>(true).RealStart();
			// Only four-player mode has an ArcadeGUI to start.
			if (fourPlayerMode)
			{
				mainGUIs[i].GetComponentInChildren<ArcadeGUI>(true).RealStart();
			}
			nonClickableGUIs[i].GetComponentInChildren<HealthBar>(true).RealStart();
			nonClickableGUIs[i].GetComponentInChildren<SkillBar>(true).RealStart();
			nonClickableGUIs[i].GetComponentInChildren<BuffDisplay>(true).RealStart();
			nonClickableGUIs[i].GetComponentInChildren<BuffDisplay>(true).moneySlot.RealStart();
		}
		loadCompleteEarly = true;
		foreach (NuggetSlot nuggetSlot in FindObjectsOfType<NuggetSlot>())
		{
			nuggetSlot.RealStart();
		}
		SetControllersAndLighting();
		loadComplete = true;
		yield return null;
		gameEventsStarted = true;
		loadCompleteReally = true;
		didWaitForRealStart = true;
		timeSinceLoad = 0f;
		// If the title screen is up, loading ends by going back to the main menu.
		if (menuGUI.titleScreen)
		{
			ReturnToMainMenu();
		}
	}

	private void Update()
	{
		// Uses scaled time, so the count stands still during freeze frames and whenever
		// Time.timeScale is 0.
		timeSinceLoad += Time.deltaTime;
	}

	public void ReturnToMainMenu()
	{
		playerControl.SetTitleControllers();
		menuGUI.OpenMainMenu();
		SetCursorVisible(true);
	}

	/// <summary>
	/// Random.Range with ints excludes the maximum, giving 0 to 99. A chance of 30 is true for 30
	/// of the 100 values, 0 or less is never true, and 100 or more is always true.
	/// </summary>
	public bool percentChance(int chance)
	{
		return Random.Range(0, 100) < chance;
	}

	/// <summary>
	/// Every option is equally likely. With two extra options, choice runs from 0 to 3, and 3
	/// returns otherOptions[1].
	/// </summary>
	public T Choose<T>(T option1, T option2, params T[] otherOptions)
	{
		int choice = Random.Range(0, 2 + otherOptions.Length);
		if (choice == 0)
		{
			return option1;
		}
		if (choice == 1)
		{
			return option2;
		}
		return otherOptions[choice - 2];
	}

	/// <summary>
	/// Maps the affected object's tag to a code from 1 to 6 and passes it to every living
	/// active-brain agent except the actor. An untagged object or a null actor does nothing. For
	/// ObjectRealSprite, extraSprite is true when the parent has no ObjectReal.
	/// </summary>
	public void OwnCheck(Agent otherAgent, GameObject affectedGameObject, string ownCheckType = "Normal", int strikes = 0, Fire fire = null)
	{
		int tagType = 0;
		bool extraSprite = false;
		if (affectedGameObject.CompareTag("ObjectReal"))
		{
			tagType = 1;
		}
		else if (affectedGameObject.CompareTag("ObjectRealSprite"))
		{
			tagType = 2;
			extraSprite = affectedGameObject.transform.parent.GetComponent<ObjectReal>() == null;
		}
		else if (affectedGameObject.CompareTag("Item"))
		{
			tagType = 3;
		}
		else if (affectedGameObject.CompareTag("Wall"))
		{
			tagType = 4;
		}
		else if (affectedGameObject.CompareTag("Agent"))
		{
			tagType = 5;
		}
		else if (affectedGameObject.CompareTag("AgentSprite"))
		{
			tagType = 6;
		}
		if (tagType == 0 || otherAgent == null)
		{
			return;
		}
		// The loop runs over a copy, so changes to activeBrainAgentList made during the calls do
		// not shift its indexes.
		List<Agent> list = new List<Agent>(activeBrainAgentList);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != otherAgent && !list[i].dead)
			{
				list[i].relationships.OwnCheck(otherAgent, affectedGameObject, tagType, ownCheckType, extraSprite, strikes, fire);
			}
		}
	}

	public void OwnCheckPosition(Agent otherAgent, Vector2 myPosition, int strikes)
	{
		// The tile's owner and chunk are looked up once and passed to every agent. The lookup must
		// return a tile for this position.
		TileData tileData = tileInfo.GetTileData(myPosition);
		List<Agent> list = new List<Agent>(activeBrainAgentList);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != otherAgent && !list[i].dead)
			{
				list[i].relationships.OwnCheckPosition(otherAgent, myPosition, tileData.owner, tileData.chunkID, strikes);
			}
		}
	}

	public void EnforcerAlert(Agent criminal, float noiseDist, Vector2 noisePos, int numStrikes)
	{
		List<Agent> list = new List<Agent>(activeBrainAgentList);
		for (int i = 0; i < list.Count; i++)
		{
			// Only living enforcers other than the criminal are alerted, with no victim given.
			if (list[i].enforcer && list[i] != criminal && !list[i].dead)
			{
				list[i].relationships.EnforcerAlert(criminal, noiseDist, noisePos, numStrikes, null);
			}
		}
	}

	/// <summary>
	/// Returns when either agent is null. Neither agent is alerted, and no strikes are passed.
	/// </summary>
	public void EnforcerAlertAttack(Agent attacker, Agent victim, float noiseDist, Vector2 noisePos = default(Vector2))
	{
		if (attacker == null || victim == null)
		{
			return;
		}
		List<Agent> list = new List<Agent>(activeBrainAgentList);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].enforcer && list[i] != attacker && list[i] != victim && !list[i].dead)
			{
				list[i].relationships.EnforcerAlert(attacker, noiseDist, noisePos, 0, victim);
			}
		}
	}

	/// <summary>
	/// Rises by one every three endless levels and is clamped to 1 to 5. Levels 1 to 3 give 1,
	/// level 7 gives 3, and level 13 or higher gives 5.
	/// </summary>
	public int FindScenarioDifficulty(PlayfieldObject myObject)
	{
		return Mathf.Clamp((sessionDataBig.curLevelEndless - 1) / 3 + 1, 1, 5);
	}

	public int FindStockMoney(int moneyAmt)
	{
		// The cast cuts off the fraction. 100 at a price of 1.25 gives 125; at 0.333 it gives 33.
		return (int)(moneyAmt * sessionData.stockPrice);
	}

	/// <summary>
	/// Only Negative and Negative2 change the price, by 0.1 and 0.2, never below 0. Any other
	/// string does nothing.
	/// </summary>
	public void ChangeStockPrice(string changeType)
	{
		if (changeType == "Negative")
		{
			sessionData.stockPrice = Mathf.Max(sessionData.stockPrice - 0.1f, 0f);
		}
		else if (changeType == "Negative2")
		{
			sessionData.stockPrice = Mathf.Max(sessionData.stockPrice - 0.2f, 0f);
		}
	}

	public void ScreenShake(float time, float offset, Vector3 shakePos, Agent myAgent = null)
	{
		// Uses the agent's own camera when it has one, and the main camera otherwise. ScreenBump
		// follows the same rule.
		if (myAgent != null && myAgent.agentCamera != null)
		{
			myAgent.agentCamera.StartScreenShake(time, offset);
			return;
		}
		cameraScript.StartScreenShake(time, offset);
	}

	public void ScreenBump(float bumpTime, int bumpOffset, Agent myAgent)
	{
		if (myAgent != null && myAgent.agentCamera != null)
		{
			myAgent.agentCamera.StartScreenBump(bumpTime, bumpOffset, myAgent);
			return;
		}
		cameraScript.StartScreenBump(bumpTime, bumpOffset, myAgent);
	}

	public void FreezeFrames(int numFrames = 0)
	{
		// Refused when freeze frames are off in settings, another freeze is running, time is
		// already stopped, or in multiplayer.
		if (freezeFramesDisabled || freezeFrame != -1f || Time.timeScale == 0f || multiplayerMode)
		{
			return;
		}
		StartCoroutine(FreezeFrames2(numFrames));
	}

	/// <summary>
	/// Stops time for numFrames + 3 frames, since the loop runs from 0 to numFrames + 2; numFrames
	/// 0 gives 3 frames. It then restores the chosen scale and keeps justEndedFreezeFrame true for
	/// exactly one more frame.
	/// </summary>
	private IEnumerator FreezeFrames2(int numFrames)
	{
		freezeFrame = numFrames;
		Time.timeScale = 0f;
		for (int i = 0; i <= numFrames + 2; i++)
		{
			yield return null;
		}
		freezeFrame = -1f;
		SetTimeScale();
		justEndedFreezeFrame = true;
		yield return null;
		justEndedFreezeFrame = false;
	}

	public void SetTimeScale()
	{
		if (secondaryTimeScale != -1f)
		{
			Time.timeScale = secondaryTimeScale;
		}
		else
		{
			Time.timeScale = mainTimeScale;
		}
	}

	/// <summary>
	/// Stops time without touching mainTimeScale, so the next SetTimeScale call restores the chosen
	/// speed.
	/// </summary>
	public void SetTimeScaleZero()
	{
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Waits in real time, so the override lasts the given seconds even when it slows or stops game
	/// time. A scale of 0.5 for 2 seconds halves game speed for 2 real seconds.
	/// </summary>
	public IEnumerator SetSecondaryTimeScale(float newTimeScale, float seconds)
	{
		secondaryTimeScale = newTimeScale;
		SetTimeScale();
		yield return new WaitForSecondsRealtime(seconds);
		secondaryTimeScale = -1f;
		SetTimeScale();
	}

	public void SetCursorVisible(bool visible)
	{
		Cursor.visible = visible;
	}

	public void SetCursorLocked(bool locked)
	{
		if (locked)
		{
			// Confined keeps the cursor inside the game window.
			Cursor.lockState = CursorLockMode.Confined;
		}
		else
		{
			Cursor.lockState = CursorLockMode.None;
		}
	}

	/// <summary>
	/// Only the Linux build changes the string, dropping every control character such as newlines
	/// and tabs. Other builds get it back unchanged.
	/// </summary>
	public string linuxFixString(string myString)
	{
		if (!linuxVersion)
		{
			return myString;
		}
		string fixedString = string.Empty;
		foreach (char c in myString)
		{
			if (!char.IsControl(c))
			{
				fixedString += c;
			}
		}
		return fixedString;
	}

	public void SetVersionText()
	{
		versionText.text = version;
		versionText2.text = version;
	}

	public void SetDailyRunText()
	{
		// Shows the translated DailyRun label followed by the run date. Otherwise the label is
		// emptied and hidden.
		if (sessionDataBig.dailyRun)
		{
			dailyRunText.text = nameDB.GetName("DailyRun", "Interface") + " " + sessionDataBig.dailyRunDate;
			dailyRunText.gameObject.SetActive(true);
		}
		else
		{
			dailyRunText.text = string.Empty;
			dailyRunText.gameObject.SetActive(false);
		}
	}

	public void SetFont(Text myText)
	{
		myText.font = languageFont;
	}

	/// <summary>
	/// FindObjectsOfType finds Text only on active objects, so texts on inactive objects keep their
	/// font.
	/// </summary>
	public void ChangeFont()
	{
		if (!changeFont)
		{
			return;
		}
		foreach (Text myText in FindObjectsOfType<Text>())
		{
			SetFont(myText);
		}
	}

	public void ChangeLanguage(string myLanguage)
	{
		sessionDataBig.gameLanguage = myLanguage;
		nameDB.language = myLanguage;
		// Only schinese, koreana and russian set changeFont. For any other language, ChangeFont
		// returns without touching fonts.
		changeFont = myLanguage == "schinese" || myLanguage == "koreana" || myLanguage == "russian";
		ChangeFont();
	}

	/// <summary>
	/// Rereads lightingType from the session, then updates the same cameras that AwakenObjects
	/// wakes.
	/// </summary>
	public void SetControllersAndLighting()
	{
		playerControl.SetInGameControllers();
		lightingType = sessionDataBig.lightingType;
		cameraScript.SetLighting();
		if (coopMode || fourPlayerMode)
		{
			cameraScriptS1.SetLighting();
			cameraScriptS2.SetLighting();
			if (fourPlayerMode)
			{
				cameraScriptS3.SetLighting();
				cameraScriptS4.SetLighting();
			}
		}
	}

	/// <summary>
	/// Blocks camera switching for 0.55 seconds of real time, whatever the time scale.
	/// </summary>
	public void CameraSwitch()
	{
		StartCoroutine(CameraSwitch2());
	}

	private IEnumerator CameraSwitch2()
	{
		noCameraSwitch = true;
		yield return new WaitForSecondsRealtime(0.55f);
		noCameraSwitch = false;
	}

	/// <summary>
	/// HomeBase and Tutorial use their own name and the number 0. Otherwise levelTheme, which must
	/// be 0 to 5, picks the theme name. The number is area-stage with three stages per area: level
	/// 5 gives 2-2, level 7 gives 3-1, and levels below 1 count as 1.
	/// </summary>
	public void findFloorName()
	{
		string[] themeNames = { "Slums", "Industrial", "Park", "Downtown", "Uptown", "MayorVillage" };
		if (levelType == "HomeBase" || levelType == "Tutorial")
		{
			floorName = nameDB.GetName(levelType, "Interface");
			floorNameNum = "0";
			return;
		}
		floorName = nameDB.GetName(themeNames[levelTheme], "Interface");
		int curLevel = Mathf.Max(sessionDataBig.curLevel, 1);
		floorNameNum = ((curLevel - 1) / 3 + 1) + "-" + ((curLevel - 1) % 3 + 1);
	}

	public void SetDTest()
	{
		didSetD = false;
	}
}
