/*
 * Declares the state of the start-menu `MonoBehaviour`: scene references to menu panels and their
 * content objects, UI text and images, and two Rewired control mappers, plus the flags and values
 * for menu navigation, controller and character choice, daily runs, multiplayer matchmaking over
 * Unity Networking and Steam, and display settings. Most fields are public, so they are set in the
 * Unity inspector and readable by other scripts. The rest are private working state with defaults.
 * The class is `partial`, so every part of it shares these fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Rewired;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using Steamworks;
using Rewired.UI.ControlMapper;

public partial class MenuGUI : MonoBehaviour {

    /// <summary>
    /// Controller choices are held as strings. Player one starts on "Keyboard" and player two
    /// starts on "None".
    /// </summary>
    public string player1Controller = "Keyboard";
    private string player2Controller = "None";
    private string lightingType = "Full";
    /// <summary>
    /// Both lists start empty, not null, so they can be iterated or added to before anything fills
    /// them.
    /// </summary>
    public List<GameObject> matchesGo = new List<GameObject>();
    public List<MenuButtonHelper> matchHelpers = new List<MenuButtonHelper>();
    /// <summary>
    /// The value is negative. As a Unity UI y offset, a negative value lies below the origin.
    /// </summary>
    private int matchListingYOffset = -30;
    /// <summary>
    /// The region is a string, not an enum, and defaults to "ClosestRegion".
    /// </summary>
    private string matchRegion = "ClosestRegion";
    /// <summary>
    /// The filter is paired with `prevMultFilter`, and both start at "None", so the two are equal
    /// until one changes.
    /// </summary>
    public string multFilter = "None";
    public string prevMultFilter = "None";
    /// <summary>
    /// Defaults to 4. `fourPlayerMode` is a separate private flag.
    /// </summary>
    public int playerLimitSetting = 4;

    /// <summary>
    /// Private and not serialized, so the inspector can't assign it.
    /// </summary>
    private GameController gc;

    public bool onMenu;
    public bool onMenuReal;
    public bool titleScreen;

    public GameObject startNewGame;
    public GameObject readThis;
    public GameObject feedbackInfo;
    public GameObject characterSelect;
    public GameObject blackScreen;

    /// <summary>
    /// From here on, most menus have two references: the panel object and a separate content object
    /// for what it holds.
    /// </summary>
    public GameObject gameStartMenu;
    public GameObject gameStartMenuContent;

    public GameObject dailyRunScreen;
    public GameObject dailyRunScreenContent;

    public GameObject creditsMenu;
    public GameObject creditsMenuContent;
    public GameObject titleScreenPanel;

    public GameObject multiplayerMenu;
    public GameObject multiplayerMenuContent;

    public GameObject multiplayerHost;
    public GameObject multiplayerHostContent;
    /// <summary>
    /// Host and LAN screens each have their own level setting. Both default to "NewGame".
    /// </summary>
    public string levelSettingHost = "NewGame";

    public GameObject multiplayerJoin;
    public GameObject multiplayerJoinContent;

    public GameObject multiplayerLAN;
    public GameObject multiplayerLANContent;
    public string levelSettingLAN = "NewGame";

    public GameObject multiplayerSettings;
    public GameObject multiplayerSettingsContent;

    public GameObject settings;
    public GameObject settingsContent;

    public GameObject settingsGraphics;
    public GameObject settingsGraphicsContent;

    public GameObject settingsAudio;
    public GameObject settingsAudioContent;

    public GameObject settingsGameplay;
    public GameObject settingsGameplayContent;

    public GameObject settingsLanguages;
    public GameObject settingsLanguagesContent;

    public GameObject settingsTwitch;
    public GameObject settingsTwitchContent;

    public GameObject yesNoScreen;
    public GameObject notification;
    public GameObject multBetaNotification;
    public GameObject passwordEntry;
    public GameObject connecting;
    public GameObject twitchSignIn;
    public GameObject firstSaveNotification;
    public GameObject firstControllerSelect;
    public GameObject firstControllerSelectConsole;
    public GameObject firstGraphicsSelect;
    public GameObject firstLanguageSelect;
    public GameObject firstUserSelect;

    public GameObject controlSetup;
    public GameObject controlSetupContent;
    public GameObject controlSetupOld;

    public GameObject screenBlocker;

    public Transform scrollHelperS;
    public Transform scrollHelperN;

    public ControlMapper controlMapper;
    public ControlMapper controlMapper2;
    public Transform controlMapperCanvas;
    public Transform controlMapper2Canvas;

    public GameObject feedbackFormGo;
    public FeedbackForm feedbackForm;
    public MailingList mailingList;

    public GameObject websiteCTA;
    public GameObject websiteCTABeta;
    public GameObject steamButton;

    public GameObject soundtrackButton;

    public GameObject creditsTitle;
    public GameObject creditsTitle2;
    public GameObject creditsTitle3;
    public GameObject creditsTitle4;
    public GameObject creditsTitle5;
    public GameObject creditsTitle6;
    public GameObject copyrightText;

    public GameObject devlogCTA;
    public GameObject latestDevlogButton;

    public GameObject veltaToLogo;
    public GameObject resumeGame;

    public GameObject followButtons;

    public GameObject pressInteractConsole;
    public Text pressInteractConsoleText;
    public Image pressInteractConsoleImage;

    public Text instructionText;

    /// <summary>
    /// The fully qualified type name pins this to UnityEngine.UI's `Scrollbar`, whatever other
    /// imported namespaces declare.
    /// </summary>
    public UnityEngine.UI.Scrollbar curScrollBar;
    public float curNumChoices;

    public GameObject gameBrowser;
    public GameObject gameBrowserContent;
    public Text gameBrowserMessage;
    public GameObject gameListingPrefab;
    public GameObject nuggetSlot;

    public Text mutatorList;
    public CanvasGroup blackScreenCanvasGroup;

    public Transform mainInstructionText;
    public Text mainInstructionText1;
    public Text mainInstructionText2;
    public Text mainInstructionText3;
    public Image mainInstructionTextImage1;
    public Image mainInstructionTextImage2;
    public Image mainInstructionTextImage3;

    public Text controllerSelectText1;
    public Text controllerSelectText2;
    public Text characterSelectText1;
    public Text characterSelectText2;
    public Text lightingSelectText;

    public LogoMenu logoMenu;
    private bool coopMode;
    private bool fourPlayerMode;
    private string newCharacter;
    private string newCharacter2;

    public bool endedGame;
    public bool demoOver;

    public bool firstStartup;
    public bool onFirstUserSelect;

    public string yesNoType;
    public string notificationType;

    /// <summary>
    /// The mapper state flags come in matching sets, one for `controlMapper` and one with a "2"
    /// suffix for `controlMapper2`.
    /// </summary>
    public bool controlMapperWasJustOpen;
    public bool controlMapperJustClosed;

    public bool controlMapperWasJustOpen2;
    public bool controlMapperJustClosed2;

    public bool controlMapperWindowWasJustOpen;
    public bool controlMapper2WindowWasJustOpen;

    public bool genericJustClosed;
    public float previousTimeScale;

    public bool startingGame;
    public bool canResumeSavedGame;
    public bool canResumeSavedMultGame;

    /// <summary>
    /// Steamworks.NET callbacks stay registered only while their `Callback` object is referenced,
    /// so this one is kept in a field.
    /// </summary>
    protected Callback<GamepadTextInputDismissed_t> gamepadTextInputDismissed;

    private bool devCheat;

    /// <summary>
    /// The three save-validity values are ints that start at 0, not bools, so they can hold more
    /// than two states.
    /// </summary>
    public int offlineSaveValid = 0;
    public int onlineHostSaveValid = 0;
    public int onlineClientSaveValid = 0;

    private bool forNow = false;
    public bool awoken;

    /// <summary>
    /// Four separate block flags, numbered 1 to 4.
    /// </summary>
    public bool blockSelect;
    public bool blockSelect2;
    public bool blockSelect3;
    public bool blockSelect4;

    public float selectionBoxBrightnessStart;
    public float selectionBoxBrightness;

    public float timePassed;
    public float creditsSize;
    public bool noTitleMusic;

    public bool accessingVirtualKeyboard;
    public string virtualKeyboardType;

    /// <summary>
    /// The daily run keeps up to three mutators in separate fields. `dailyRunMutatorCount` records
    /// how many are in use.
    /// </summary>
    private string dailyRunSeed;
    private string dailyRunCharacter;
    private string dailyRunMutator;
    private string dailyRunMutator2;
    private string dailyRunMutator3;
    private int dailyRunMutatorCount;
    private string dailyRunDate;
    /// <summary>
    /// Keeping the `Coroutine` handle lets `StopCoroutine` stop this coroutine later. The same
    /// applies to the other `Coroutine` fields.
    /// </summary>
    private Coroutine dailyRunClockCoroutine;
    private bool findingExternalIP;

    public List<string> resolutionList = new List<string>();

    private bool translatedControlMapper;
    private bool translatedControlMapper2;
    private bool enteredGamepadBindingsScreen;
    private string charSelectType;
    public Selectable previousCurSelected;
    private bool dontRevertResolution;
    private Coroutine resolutionRevertCountdownCoroutine;
    private bool openedCharacterCreationDisconnect;

    public bool closingAllMenus;
    private bool resumingMultGame;

    /// <summary>
    /// The current match is held in three forms: a Unity Networking `MatchInfoSnapshot`, a Steam
    /// lobby `CSteamID`, and an int.
    /// </summary>
    private MatchInfoSnapshot myCurrentMatch;
    /// <summary>
    /// Two separate password strings are kept for the current match.
    /// </summary>
    private string myCurrentPassword;
    private string myRealPassword;
    private CSteamID myCurrentMatchSteam;
    private int myCurrentMatchConsole;
    private int tryAnotherRegion;
    /// <summary>
    /// Volumes are ints that default to 100.
    /// </summary>
    public int musicVol = 100;
    public int SFXVol = 100;
    private string currentConnectingType;
    public Coroutine checkForHostStartedCoroutine;
    public Coroutine checkForLANConnectCoroutine;
    public Coroutine checkForInternetConnectCoroutine;
    public bool justFilteredReverse;
    private int resolutionWidth;
    private int resolutionHeight;
    /// <summary>
    /// Null until assigned. `resNum` and `myResolution` hold a chosen entry beside it.
    /// </summary>
    private Resolution[] resolutions;
    private Resolution myResolution;
    private int resNum;
    /// <summary>
    /// Starts at 1, so player numbering here begins at one rather than zero.
    /// </summary>
    private int playerNum = 1;

    public bool fullScreen;

    /// <summary>
    /// Save slot, lighting and the four button-image settings are declared in pairs: a "starting"
    /// copy beside the current value.
    /// </summary>
    public int startingSaveSlotSetting;
    public int saveSlotSetting;
    public string startingLightingType;
    public string startingButtonImagesG1Setting;
    public string buttonImagesG1Setting;
    public string startingButtonImagesG2Setting;
    public string buttonImagesG2Setting;
    public string startingButtonImagesG3Setting;
    public string buttonImagesG3Setting;
    public string startingButtonImagesG4Setting;
    public string buttonImagesG4Setting;

    public bool stoppedModifyingTwitchField;

    public bool changingKey;

    private bool justChangedControllerType;
    private bool okWithNoSplitScreen;
    private Coroutine fadeInCoroutine;
    public string previousUserName;
    private bool changingUserMidGame;
    
    /// <summary>
    /// `curSelected` and `prevSelected` are both `Selectable`, the base type of Unity UI's
    /// interactive controls. `previousCurSelected` is declared separately above.
    /// </summary>
    public Selectable curSelected;
    public Selectable prevSelected;
}
