/*
 * Holds game-wide session state in one persistent MonoBehaviour: options, per-player looks,
 * loadouts, unlock lists, stats and multiplayer settings, all reached through the static
 * sessionDataBig field. Awake only destroys a second instance once that field already points
 * elsewhere. RealAwake claims the field, keeps the object across scene loads and allocates the
 * arrays and lists, so it must run before ClearLoadouts or RetrieveInitialStats touch them.
 * ResetCharacterLooks and ResetCharSelect swap in fresh appearance arrays of the same sizes, and
 * RetrieveInitialStats copies stored looks onto one player's agent.
 */
using System.Collections.Generic;
using UnityEngine;

public class SessionDataBig : MonoBehaviour {

	/// <summary>
	/// Shared instance, assigned only in RealAwake; until that runs it stays null, and Awake's
	/// duplicate check removes nothing.
	/// </summary>
	public static SessionDataBig	sessionDataBig;

	public bool			loaded;
	public bool			gotData;
	public bool			setupFirstTime;
	public int			checkedNewBuild;
	public string		checkedNewBuildBeta;
	public string		latestDevlog;
	public bool			startedGame;
	public bool			passwordProtection;
	public bool			passedAttract;
	public bool			coopMode;
	public bool			fourPlayerMode;
	public bool			threePlayer;
    public bool			musicOn;
	public int			curLevel;
	public int			curLevelEndless;
	public int			curLevelActual;

	public string		newCharacter;
	public string		newCharacter2;
	public string		newCharacter3;
	public string		newCharacter4;

	public SaveCharacterData customData1;
	public SaveCharacterData customData2;
	public SaveCharacterData customData3;
	public SaveCharacterData customData4;

	/// <summary>
	/// Indexed by player number. RetrieveInitialStats reads slots 1 to 4 directly, so index 0 is
	/// not read there. RealAwake and ResetCharacterLooks size each array to 10.
	/// </summary>
	public string[]		hairType;
	public string[]		hairColor;
	public string[]		facialHairColor;
	public string[]		facialHairType;
	public string[]		skinColor;
	public Color32[]	hairColor32;
	public Color32[]	facialHairColor32;
	public Color32[]	skinColor32;

	/// <summary>
	/// Allocated with a first dimension of 4 and a second of 50 in RealAwake and ResetCharSelect;
	/// the two bool arrays beside them have only the 50-long dimension.
	/// </summary>
	public string[,]	CSskinColor;
	public string[,]	CShairColor;
	public string[,]	CSfacialHairColor;
	public Color32[,]	CSskinColor32;
	public Color32[,]	CShairColor32;
	public Color32[,]	CSfacialHairColor32;
	public string[,]	CShairType;
	public string[,]	CSfacialHairType;
	public bool[]		CSarmorBehindHair;
	public bool[]		CScantShowHair;

	public string		player1Controller;
	public string		player2Controller;
	public string		lightingType;

	public int			musicVolume;
	public int			SFXVolume;
	public string		gameLanguage;
	public bool			screenShakeDisabled;
	public bool			freezeFramesDisabled;
	public bool			damageNumbersDisabled;
	public bool			objectGlowDisabled;
	public bool			autoSortInventory;
	public string		autoAim;
	public bool			pvp;
	public bool			slowMotionMenus;
	public bool			slowMotionCinematic;
	public bool			autoEquipWeapons;
	public bool			bloodEnabled;
	public bool			soundWhenUnfocused;
	public bool			alienFXEnabled;
	public string		splitScreenMode;
	public string		splitScreenModeFourPlayer;
	public bool			vSyncEnabled;
	public int			monitorNum;
	public float		cameraSpeedKeyboard;
	public float		cameraSpeedG1;
	public float		cameraSpeedG2;
	public float		cameraSpeedG3;
	public float		cameraSpeedG4;
	public int			vibrationG1;
	public int			vibrationG2;
	public int			vibrationG3;
	public int			vibrationG4;
	public string		buttonImagesG1;
	public string		buttonImagesG2;
	public string		buttonImagesG3;
	public string		buttonImagesG4;
	public bool			swapMouseButtons;
	public int			resNum;
	public bool			fullScreen;
	public string		minimapSetting;
	public bool			twitchOn;
	public string		twitchName;
	public string		twitchChannel;
	public string		twitchOAuth;
	public int			twitchVoteDuration;
	public bool			twitchTraits;
	public bool			twitchLevelFeelings;
	public bool			twitchRewards;
	public bool			fanTranslationsOn;
	public string		regionSetting;

	public string		proTipText;
	public string		generatingFloorText;
	public string		proTipEscText;
	public bool			multiplayerMode;
	public string		multPlayerName;
	public string		multGameType;
	public bool			dailyRun;
	public string		dailyRunSeed;
	public string		dailyRunDate;
	public string		dailyRunInitialCharacter;
	public string		userSetSeed;

	public ControllerScheme	player1Keyboard;
	public ControllerScheme	player1Gamepad;
	public ControllerScheme	player2Gamepad;
	public ControllerScheme	player3Gamepad;
	public ControllerScheme	player4Gamepad;

	public List<string>	proTips;
	public List<string>	earlyProTips;
	public bool			finishedEarlyProTips;
	public List<string>	musicTracks;
	public Dictionary<string,AudioClip>	musicTrackDic = new Dictionary<string, AudioClip>();
	/// <summary>
	/// Holds 30 lists, each prefilled by RealAwake with five null entries, so indexes 0 to 4 can be
	/// assigned without calling Add.
	/// </summary>
	public List<Unlock>[] loadoutList;
	public int			demoMusicTrack;
	public bool			loadedDialogue;
	public List<DialogueType>	dialogueTypes;

	public List<string>	loadouts1;
	public List<string>	loadouts2;
	public List<string>	loadouts3;
	public List<string>	loadouts4;
	public List<string>	loadoutsForMachine1;
	public List<string>	loadoutsForMachine2;
	public List<string>	loadoutsForMachine3;
	public List<string>	loadoutsForMachine4;
	public List<string>	characterStartingItems1;
	public List<string>	characterStartingItems2;
	public List<string>	characterStartingItems3;
	public List<string>	characterStartingItems4;

	public List<string>	newRewardQueue;
	public List<string>	newTraitQueue;

	public List<Unlock>	unlocks;
	public List<Unlock>	extraUnlocks;
	public List<Unlock>	homeBaseUnlocks;
	public List<Unlock>	agentUnlocks;
	public List<Unlock>	bigQuestUnlocks;
	public List<Unlock>	challengeUnlocks;
	public List<Unlock>	floorUnlocks;
	public List<Unlock>	itemUnlocks;
	public List<Unlock>	itemUnlocksCharacterCreation;
	public List<Unlock>	freeItemUnlocks;
	public List<Unlock>	loadoutUnlocks;
	public List<Unlock>	achievementUnlocks;
	public List<Unlock>	traitUnlocks;
	public List<Unlock>	traitUnlocksCharacterCreation;
	public List<Unlock>	abilityUnlocks;
	public List<string>	challenges = new List<string>();
	public List<string>	originalChallenges = new List<string>();
	public List<HighScore>	highScores;

	/// <summary>
	/// Parallel to customCharacterSlotsDetails: RealAwake fills both with 16 entries, an empty name
	/// and a new SaveCharacterData per slot, so an index valid in one is valid in the other.
	/// </summary>
	public List<string>	customCharacterSlots;
	public List<SaveCharacterData>	customCharacterSlotsDetails;

	/// <summary>
	/// Has five entries once RealAwake builds it; see there for how player1Controller picks the
	/// layout.
	/// </summary>
	public List<int>	joystickAssignments;
	public InvItemLight storedItem;
	public InvItemLight storedItem2;
	public InvItemLight storedItem3;
	public InvItemLight storedItem4;
	public InvItemLight storedItem5;
	public int		totalDeaths;
	public int		totalWins;
	public int		totalGamesPlayed;
	public int		nuggets;
	public int		loadoutNuggetsSpent;
	public string	lastDailyRun;
	public bool		finishedTutorial;
	public bool		viewedReadThis;
	public bool		justFinishedTutorial;
	public bool		tutorialSeeDoctor;
	public string	nextLevelType;
	public int		elevatorLevel = -1;
	public bool		mustSelectCharacter;
	public bool		startedFirstGame;
	public string	quitToMainMenuReason;
	public bool		progressedToLevel2;
	public bool		cheatMode;
	public int		fourPlayerStarted;
	public bool		restoringGame;
	public bool		comingFromElevator;
	public bool		newLanguageNextLevel;
	public string	externalIP;
	public string	fakePing;
	public bool		usingSteam;

	public bool		loadedPoolsScene;
	public int		specialLevelFeeling;

	public bool		specialCharacterSizeFitting;
	public bool		usePolishCharacters;

	public bool		trackpadMode;
	public bool		showPlayerIdentifier;

	public bool		timerOn;
	public int		saveSlot;
	public bool		loadedUnlockData;

	public List<UnityEngine.GameObject>	chunkList;

	public string	multLANPlayerName;
	public string	multLANLevelSetting;
	public string	multInternetLevelSetting;
	public string	multHostPort;
	public string	multIPAddress;
	public string	multClientPort;
	public List<string>	banList;
	public List<ulong>	banList2;
	public string	multGameTitle;
	public string	multPassword;
	public int		multPlayerLimit;
	public string	multFilter;

	public bool		playedLogoMenuAnimation;
	public bool		demoAllMusic;

	public SaveCharacterData[] homeBaseCustomCharacter;

	public Steamworks.CSteamID	inviteLobby;
	public bool			didInitialInvite;
	public bool			extraLifeMode;

	void Awake() {
		// Removes this object only when another instance already holds the static field; the first
		// instance passes through and waits for RealAwake to claim it.
		if (SessionDataBig.sessionDataBig != this && SessionDataBig.sessionDataBig != null) {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Sets loaded on every call, but allocation runs only while the static field is null, so a
	/// repeat call, or a call on a later instance, leaves existing data untouched.
	/// </summary>
	public void RealAwake() {
		loaded = true;
		if(SessionDataBig.sessionDataBig == null) {
			// Kept across scene loads so the session data survives level changes.
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			sessionDataBig = this;
			hairType				= new string[10];
			hairColor				= new string[10];
			facialHairColor			= new string[10];
			facialHairType			= new string[10];
			skinColor				= new string[10];
			hairColor32				= new Color32[10];
			facialHairColor32		= new Color32[10];
			skinColor32				= new Color32[10];

			CShairType				= new string[4,50];
			CShairColor				= new string[4,50];
			CSfacialHairColor		= new string[4,50];
			CSfacialHairType		= new string[4,50];
			CSskinColor				= new string[4,50];
			CShairColor32			= new Color32[4,50];
			CSfacialHairColor32		= new Color32[4,50];
			CSskinColor32			= new Color32[4,50];
			CSarmorBehindHair		= new bool[50];
			CScantShowHair			= new bool[50];
			proTips					= new List<string>();
			earlyProTips			= new List<string>();
			loadoutList				= new List<Unlock>[30];
			for(int i=0; i<30; i++) {
				loadoutList[i] = new List<Unlock>();
				for(int j=0; j<5; j++) {
					loadoutList[i].Add(null);
				}
			}
			musicTracks				= new List<string>();
			dialogueTypes			= new List<DialogueType>();
			loadouts1				= new List<string>();
			loadouts2				= new List<string>();
			loadouts3				= new List<string>();
			loadouts4				= new List<string>();
			loadoutsForMachine1		= new List<string>();
			loadoutsForMachine2		= new List<string>();
			loadoutsForMachine3		= new List<string>();
			loadoutsForMachine4		= new List<string>();
			characterStartingItems1 = new List<string>();
			characterStartingItems2 = new List<string>();
			characterStartingItems3 = new List<string>();
			characterStartingItems4 = new List<string>();

			unlocks					= new List<Unlock>();
			homeBaseUnlocks			= new List<Unlock>();
			agentUnlocks			= new List<Unlock>();
			bigQuestUnlocks			= new List<Unlock>();
			challengeUnlocks		= new List<Unlock>();
			floorUnlocks			= new List<Unlock>();
			itemUnlocks				= new List<Unlock>();
			itemUnlocksCharacterCreation = new List<Unlock>();
			freeItemUnlocks			= new List<Unlock>();
			loadoutUnlocks			= new List<Unlock>();
			achievementUnlocks		= new List<Unlock>();
			traitUnlocks			= new List<Unlock>();
			traitUnlocksCharacterCreation = new List<Unlock>();
			abilityUnlocks			= new List<Unlock>();
			highScores				= new List<HighScore>();

			customCharacterSlots = new List<string>();
			homeBaseCustomCharacter = new SaveCharacterData[10];
			customCharacterSlotsDetails = new List<SaveCharacterData>();
			for(int i=0; i<16; i++) {
				customCharacterSlots.Add(string.Empty);
				customCharacterSlotsDetails.Add(new SaveCharacterData());
			}

			// Rebuilt when no list exists yet, or whenever debug mode is on, replacing earlier
			// assignments. The layout depends on player1Controller at the moment RealAwake runs:
			// "Keyboard" gives 0,0,1,2,3, and any other value, null included, gives 0,1,2,3,5.
			if((joystickAssignments == null) || GameController.gameController.debugMode) {
				joystickAssignments = new List<int>();
				if(player1Controller == "Keyboard") {
					joystickAssignments.Add(0);
					joystickAssignments.Add(0);
					joystickAssignments.Add(1);
					joystickAssignments.Add(2);
					joystickAssignments.Add(3);
				} else {
					joystickAssignments.Add(0);
					joystickAssignments.Add(1);
					joystickAssignments.Add(2);
					joystickAssignments.Add(3);
					joystickAssignments.Add(5);
				}
			}
			chunkList = new List<UnityEngine.GameObject>();

			// Debug mode forces these options on and leaves musicOn as it was; otherwise only
			// musicOn is set to true.
			if(GameController.gameController.debugMode) {
				minimapSetting = "AlwaysOn";
				pvp = true;
				autoEquipWeapons = true;
				slowMotionMenus = true;
				slowMotionCinematic = true;
			} else {
				musicOn = true;
			}
		}
	}

	/// <summary>
	/// Replaces the arrays rather than clearing them, so any reference still held to an old array
	/// keeps its old values.
	/// </summary>
	public void ResetCharacterLooks() {
		hairType				= new string[10];
		hairColor				= new string[10];
		facialHairColor			= new string[10];
		facialHairType			= new string[10];
		skinColor				= new string[10];
		hairColor32				= new Color32[10];
		facialHairColor32		= new Color32[10];
		skinColor32				= new Color32[10];
	}

	/// <summary>
	/// Uses the same sizes as RealAwake's character-select arrays, with every entry back to null,
	/// default Color32 or false.
	/// </summary>
	public void ResetCharSelect() {
		CShairType				= new string[4,50];
		CShairColor				= new string[4,50];
		CSfacialHairColor		= new string[4,50];
		CSfacialHairType		= new string[4,50];
		CSskinColor				= new string[4,50];
		CShairColor32			= new Color32[4,50];
		CSfacialHairColor32		= new Color32[4,50];
		CSskinColor32			= new Color32[4,50];
		CSarmorBehindHair		= new bool[50];
		CScantShowHair			= new bool[50];
	}

	/// <summary>
	/// Empties the lists in place, so they must already have been allocated by RealAwake; unlike
	/// the Reset methods, every holder of these lists sees the change.
	/// </summary>
	public void ClearLoadouts() {
		loadouts1.Clear();
		loadouts2.Clear();
		loadouts3.Clear();
		loadouts4.Clear();
		loadoutsForMachine1.Clear();
		loadoutsForMachine2.Clear();
		loadoutsForMachine3.Clear();
		loadoutsForMachine4.Clear();
		characterStartingItems1.Clear();
		characterStartingItems2.Clear();
		characterStartingItems3.Clear();
		characterStartingItems4.Clear();
	}

	void Start () {

	}

	/// <summary>
	/// Only raises gotData; no values are copied here.
	/// </summary>
	public void Store() {
		gotData = true;
	}

	public void RetrieveStuff () {

	}

	/// <summary>
	/// Resolves the agent from GameController: players 1 and 2 always, 3 and 4 only when
	/// GameController's fourPlayerMode is set, not this class's own fourPlayerMode field. Any other
	/// case leaves agent null, so callers must pass a player that exists.
	/// </summary>
	public void RetrieveInitialStats(int playerNum) { //num 1-4, prestored variables
		Agent agent = null;
		if(playerNum == 1) {
			agent = GameController.gameController.playerAgent;
		} else if(playerNum == 2) {
			agent = GameController.gameController.playerAgent2;
		} else if(GameController.gameController.fourPlayerMode) {
			if(playerNum == 3) {
				agent = GameController.gameController.playerAgent3;
			} else if(playerNum == 4) {
				agent = GameController.gameController.playerAgent4;
			}
		}

		// Custom characters take their looks from their own customCharacterData instead of the
		// stored per-player arrays.
		if(agent.agentName == "Custom") {
			// hairColor
			agent.agentHitboxScript.GetColorFromString(agent.customCharacterData.hairColorName, "Hair");
			agent.agentHitboxScript.GetColorFromString(agent.customCharacterData.skinColorName, "Skin");
			agent.agentHitboxScript.hairColorName = agent.customCharacterData.hairColorName;
			agent.agentHitboxScript.skinColorName = agent.customCharacterData.skinColorName;

			// Runs after the GetColorFromString calls, so facial hair gets whatever hairColor
			// those calls left on the hitbox script.
			agent.agentHitboxScript.facialHairColor = agent.agentHitboxScript.hairColor;
			// hairType
			agent.agentHitboxScript.hairType = agent.customCharacterData.hairType;
			// facialHair
			agent.agentHitboxScript.facialHairType = agent.customCharacterData.facialHair;
			// The oma copies are stored as integers converted from the same color names.
			agent.oma.hairColor = agent.oma.convertColorToInt(agent.customCharacterData.hairColorName);
			agent.oma.skinColor = agent.oma.convertColorToInt(agent.customCharacterData.skinColorName);
		} else {
			// The arrays are indexed by playerNum itself; for example, player 2 reads index 2 of
			// each.
			agent.agentHitboxScript.skinColorName		= skinColor[playerNum];
			agent.agentHitboxScript.hairColorName		= hairColor[playerNum];
			agent.agentHitboxScript.facialHairColorName	= hairColor[playerNum];
			agent.agentHitboxScript.skinColor			= skinColor32[playerNum];
			agent.agentHitboxScript.hairColor			= hairColor32[playerNum];
			agent.agentHitboxScript.facialHairColor		= facialHairColor32[playerNum];
			agent.agentHitboxScript.hairType			= hairType[playerNum];
			agent.agentHitboxScript.facialHairType		= facialHairType[playerNum];
		}
		// Set in both branches before the inventory chooses a weapon.
		agent.agentHitboxScript.hasSetup = true;

		agent.inventory.ChooseWeapon();
	}

	/// <summary>
	/// Slots 1 and below give an empty string, and higher slots give the number plus an underscore;
	/// for example, saveSlot 3 returns "3_".
	/// </summary>
	public string GetSaveSlotText() {
		if(saveSlot <= 1) {
			return string.Empty;
		}
		return saveSlot + "_";
	}
}
