/*
 * Turns Rewired and legacy Unity input into per-player button flags for up to four local players,
 * then acts on those flags each frame. RealAwake2 waits for the player agents and sizes every
 * per-player array. It also builds the default schemes and action-name strings, then starts
 * SetInGameControllers2, which binds joysticks to Rewired players. RealStart must run after that
 * to fill the per-slot GUI references. Update first gathers input into pressed/released/held
 * flags, then sends them to the inventory, the GUI and status effects, and finally clears most of
 * them. FixedUpdate clears the attack and special-ability flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Path = Pathfinding.Path;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


/// <summary>
/// Every public array here is indexed by player slot 0–3. keyCheck and pressButtonDown turn an
/// Agent into a slot with isPlayer - 1, so isPlayer 1 is slot 0 and isPlayer 0 means "not a local
/// player". Other components read these flags directly, so a flag's lifetime (cleared in Update or
/// in FixedUpdate) decides whether a reader sees it.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Cached from GameController.gameController in Awake and again in RealAwake2. Nearly every
    /// method dereferences gc without a null check (OnApplicationFocus is the exception), so none
    /// of them may run before Awake.
    /// </summary>
    GameController gc;
    public GameResources gr;
    /// <summary>
    /// RealAwake2 forces this to 4 whatever the inspector says. It sizes every per-player array and
    /// bounds every loop in Update and FixedUpdate. Slots that are not in use still exist; they are
    /// skipped by the test "i == 0, or co-op and i &lt;= 1, or four-player mode".
    /// </summary>
    public int players = 4;
    /// <summary>
    /// Sizes the cantPressGameplayButtons* arrays to 5, one more than players.
    /// SetCantPressGameplayButtons accepts index 4, while Update and keyCheck only read indexes
    /// 0–3.
    /// </summary>
    public int playersWithClients = 5;
    /// <summary>
    /// RealStart fills these four arrays only for active slots. The entries for inactive slots stay
    /// null, so any loop that indexes them must use the same active-slot test that Update uses.
    /// </summary>
    public GameObject[] inventory;
    public MainGUI[] mainGUI;
    public WorldSpaceGUI[] worldSpaceGUI;
    public InvInterface[] invInterface;
    /// <summary>
    /// The agent per slot, copied from gc.playerAgent to gc.playerAgent4 in RealAwake2 and again in
    /// RealAwakeB2. Entries for modes that do not use a slot can be null.
    /// </summary>
    public Agent[] player;
    /// <summary>
    /// The agent driven by mouse and keyboard. ChangeKeys sets it for player 1 and sets it to null
    /// when player 1 picks the gamepad. RealStart uses it to enable the clickable GUI buttons, and
    /// the number-key toolbar block in Update operates this agent's inventory whichever slot
    /// pressed the key.
    /// </summary>
    public Agent keyboardPlayer;
    public CameraScript myCamera;
    /// <summary>
    /// ChangeKeys sets these to "Keyboard" or "Xbox". Its fallback branch reads controller1 to pick
    /// which default scheme players 2–4 take, so player 1 has to be processed first.
    /// </summary>
    public string controller1;
    public string controller2;
    public string controller3;
    public string controller4;
    /// <summary>
    /// Default schemes built in RealAwake2. ChangeKeys uses them as reset templates, and
    /// TransferToMyScheme copies them into sessionDataBig when no saved scheme exists.
    /// </summary>
    public ControllerScheme keyboard;
    public ControllerScheme xbox1;
    public ControllerScheme xbox2;
    public ControllerScheme xbox3;
    public ControllerScheme xbox4;
    /// <summary>
    /// Each action has a pressed (down this frame), released (up this frame) and held triple per
    /// slot, written only inside Update's gather loop. The attack and special-ability triples are
    /// not cleared in Update; FixedUpdate clears them. Every other triple is cleared at the end of
    /// that slot's pass in Update's last loop.
    /// </summary>
    public bool[] pressedAttack;
    public bool[] releasedAttack;
    public bool[] heldAttack;
    public bool[] pressedCancel;
    public bool[] releasedCancel;
    public bool[] heldCancel;
    public bool[] pressedSpecialAbility;
    public bool[] releasedSpecialAbility;
    public bool[] heldSpecialAbility;
    public bool[] pressedInteract;
    public bool[] releasedInteract;
    public bool[] heldInteract;
    public bool[] pressedInventory;
    public bool[] releasedInventory;
    public bool[] heldInventory;
    public bool[] pressedQuests;
    public bool[] releasedQuests;
    public bool[] heldQuests;
    public bool[] pressedStats;
    public bool[] releasedStats;
    public bool[] heldStats;
    public bool[] pressedUseItem;
    public bool[] releasedUseItem;
    public bool[] heldUseItem;
    public bool[] pressedUseHealth;
    public bool[] releasedUseHealth;
    public bool[] heldUseHealth;
    public bool[] pressedItemA;
    public bool[] releasedItemA;
    public bool[] heldItemA;
    public bool[] pressedItemB;
    public bool[] releasedItemB;
    public bool[] heldItemB;
    public bool[] pressedItemX;
    public bool[] releasedItemX;
    public bool[] heldItemX;
    public bool[] pressedItemY;
    public bool[] releasedItemY;
    public bool[] heldItemY;
    public bool[] pressedItem1;
    public bool[] releasedItem1;
    public bool[] heldItem1;
    public bool[] pressedItem2;
    public bool[] releasedItem2;
    public bool[] heldItem2;
    public bool[] pressedItem3;
    public bool[] releasedItem3;
    public bool[] heldItem3;
    public bool[] pressedItem4;
    public bool[] releasedItem4;
    public bool[] heldItem4;
    public bool[] pressedItem5;
    public bool[] releasedItem5;
    public bool[] heldItem5;
    public bool[] pressedMenu;
    public bool[] releasedMenu;
    public bool[] heldMenu;
    /// <summary>
    /// pressedChat is written only for slot 0, in Update's first block. The other slots' entries
    /// are only ever cleared.
    /// </summary>
    public bool[] pressedChat;
    public bool[] pressedChatA;
    /// <summary>
    /// These come from D-pad presses and, for next/prev, from the bumpers or the mouse wheel. The
    /// dispatch loop uses them to operate toolbar slots and to cycle weapons.
    /// </summary>
    public bool[] pressedSelectUp;
    public bool[] pressedSelectDown;
    public bool[] pressedSelectLeft;
    public bool[] pressedSelectRight;
    public bool[] pressedSelectNext;
    public bool[] pressedSelectPrev;
    /// <summary>
    /// Keyboard movement state. Each frame it is set to false and then to true again from the
    /// MoveLeftK/MoveRightK/MoveUpK/MoveDownK actions, and only for slots whose agent uses the
    /// keyboard.
    /// </summary>
    public bool[] heldLeftK;
    public bool[] heldRightK;
    public bool[] heldUpK;
    public bool[] heldDownK;
    /// <summary>
    /// The raw MoveXJ/MoveYJ axes. They are written only for gamepad slots, so a slot that switches
    /// to keyboard keeps its last gamepad reading.
    /// </summary>
    public float[] heldAxisX;
    public float[] heldAxisY;
    /// <summary>
    /// Single booleans shared by all slots. They are set from rewiredPlayer[0] or legacy Input and
    /// cleared on every pass of Update's final loop. Slot 0 is processed first, so only slot 0's
    /// dispatch pass sees them set.
    /// </summary>
    public bool pressedShift;
    public bool pressedExtraInfo;
    public bool pressedTeleportToObjective;
    public bool pressed1;
    public bool pressed2;
    public bool pressed3;
    public bool pressed4;
    public bool pressed5;
    public bool pressed6;
    public bool pressed7;
    public bool pressed8;
    public bool pressed9;
    public bool pressed0;
    /// <summary>
    /// Set from the legacy "r" key in Update and cleared with the other global flags at the end of
    /// slot 0's pass.
    /// </summary>
    public bool pressedR;
    public bool cycleUp;
    public bool cycleDown;
    /// <summary>
    /// Rewired action names per slot, built in RealAwake2 as a base name plus "K" for a keyboard
    /// player 1 or "J" otherwise. For example, attackStr[0] is "AttackK" with a keyboard and
    /// "AttackJ" with a gamepad. The gather loop passes these to
    /// GetButtonDown/GetButtonUp/GetButton.
    /// </summary>
    public string[] leftStr;
    public string[] rightStr;
    public string[] downStr;
    public string[] upStr;
    public string[] aimLeftStr;
    public string[] aimRightStr;
    public string[] aimDownStr;
    public string[] aimUpStr;
    public string[] selectLeftStr;
    public string[] selectRightStr;
    public string[] selectDownStr;
    public string[] selectUpStr;
    public string[] selectNextStr;
    public string[] selectPrevStr;
    public string[] attackStr;
    public string[] cancelStr;
    public string[] specialAbilityStr;
    public string[] interactStr;
    public string[] inventoryStr;
    public string[] questsStr;
    public string[] statsStr;
    public string[] useItemStr;
    public string[] useHealthStr;
    public string[] itemAStr;
    public string[] itemBStr;
    public string[] itemXStr;
    public string[] itemYStr;
    public string[] item1Str;
    public string[] item2Str;
    public string[] item3Str;
    public string[] item4Str;
    public string[] item5Str;
    public string[] menuJStr;
    public string[] chatStr;
    public string[] chatAStr;
    /// <summary>
    /// Latches true once any inventory slot, the inventory interface or the world-space GUI reports
    /// that it consumed a right click this frame. It is cleared at the end of the frame. While
    /// true, the keyboard right-click fallback that closes panels does not run.
    /// </summary>
    public bool rightClickSuccess;
    /// <summary>
    /// Set when a gamepad D-pad press over a slot moves that item to the toolbar. The face-button
    /// dispatch checks it, so the same press does not also operate the moved item. It is cleared at
    /// the end of the frame.
    /// </summary>
    public bool[] justMovedToToolbar;
    /// <summary>
    /// Both trigger keys are set to "AttackJ" and "SpecialAbilityJ" for every slot. keyCheck and
    /// keyCheckHeld compare the chosen action name against these keys to decide whether to use the
    /// analog trigger-edge logic instead of plain button edges.
    /// </summary>
    public string[] rightTriggerKey;
    /// <summary>
    /// The previous trigger readings used for edge detection in keyCheck. The showingTarget
    /// branches store 0.31 here. In the non-alternative path that is above the 0.3 threshold, so no
    /// new rising edge is reported until a reading at or below 0.3 has been stored.
    /// </summary>
    public float[] lastRightTriggerVal;
    public string[] leftTriggerKey;
    public float[] lastLeftTriggerVal;
    /// <summary>
    /// Hold timers per slot. A value of 0 means idle. The first press stores a small positive
    /// value, and later frames add Time.deltaTime / Time.timeScale. The thresholds are 0.25 for
    /// interact (extra info) and 0.4 for quests (teleport).
    /// </summary>
    public float[] pressedInteractTime;
    public float[] pressedCancelTime;
    public float[] pressedQuestsTime;
    public float[] pressedSpecialAbilityTime;
    /// <summary>
    /// Set to 0.01 when the face button is pressed, grown by deltaTime while it stays held, and
    /// reset to 0 on release or when a D-pad press moves an item into the matching toolbar slot.
    /// </summary>
    public float[] heldItemATime;
    public float[] heldItemBTime;
    public float[] heldItemXTime;
    public float[] heldItemYTime;
    /// <summary>
    /// Marks that a trigger press has already been reported through a button-down. keyCheck will
    /// then not report a second analog edge until the trigger value falls back below its last
    /// stored value.
    /// </summary>
    public bool[] initialPressAttackTrigger;
    public bool[] initialPressSpecialAbilityTrigger;
    public float holdTime = 0.25f;
    /// <summary>
    /// Per-slot stick direction ("N", "E", "W", "S" or "None") with auto-repeat, written by
    /// analogNEWSUpdate. analogNEWSTime is 0 while the stick is idle and positive while a direction
    /// is held.
    /// </summary>
    public string[] analogNEWSDir;
    public float[] analogNEWSTime;
    /// <summary>
    /// Debug-only flags. They are set in the gather loop only when gc.debugControls is on and no
    /// level is being edited, and they act only in slot 0's dispatch pass.
    /// </summary>
    public bool pressedTeleport;
    public bool pressedTeleport2;
    public bool pressedZoomIn;
    public bool pressedZoomOut;
    public bool pressedPause;
    public bool pressedSlowMo1;
    public bool pressedSlowMo2;
    public bool pressedInvincible;
    public bool pressedInterfaceOff;
    public bool pressedNextLevel;
    public bool pressedIncreaseMusicVol;
    public bool pressedDecreaseMusicVol;
    /// <summary>
    /// The global input lock, set and cleared through SetCantPressGameplayButtons("All"). While it
    /// is true, pressButtonDown, mouseButtonDown, mouseButtonUp and keyCheck return false, and
    /// Update skips its whole gather section.
    /// </summary>
    public bool cantPressButtons;
    /// <summary>
    /// A global countdown for dispatch. Update's dispatch block only runs when this is 0.
    /// FixedUpdate steps it from 1 to 2 to 0, so writing 1 blocks dispatch for two fixed steps.
    /// </summary>
    public int cantPressGameplayButtons;
    /// <summary>
    /// The combined gameplay block per slot. A non-zero value stops most gameplay reads but still
    /// lets interact and stats through. It is rebuilt from the reason arrays below whenever a
    /// reason changes, and it can also be set directly through the "Gameplay" type.
    /// </summary>
    public int[] cantPressGameplayButtonsP;
    /// <summary>
    /// The per-slot block set through the "Menu" type. It is stricter than the P array: a non-zero
    /// value also stops the reduced interact/stats reads, and keyCheck returns false.
    /// </summary>
    public int[] cantPressGameplayButtonsPB;
    /// <summary>
    /// One array per reason, each holding 1 or 0 per slot. SetCantPressGameplayButtons folds them
    /// together with OR into cantPressGameplayButtonsP. Only the value 1 counts as blocking.
    /// </summary>
    public int[] cantPressGameplayButtonsDead;
    public int[] cantPressGameplayButtonsFrozen;
    public int[] cantPressGameplayButtonsEnraged;
    public int[] cantPressGameplayButtonsDizzy;
    public int[] cantPressGameplayButtonsDizzyB;
    public int[] cantPressGameplayButtonsElectrocuted;
    public int[] cantPressGameplayButtonsBite;
    public int[] cantPressGameplayButtonsTeleport;
    public int[] cantPressGameplayButtonsTrip;
    public int[] cantPressGameplayButtonsJump;
    public int[] cantPressGameplayButtonsFellInHole;
    public int[] cantPressGameplayButtonsCharge;
    public int[] cantPressGameplayButtonsCinematics;
    public int[] cantPressGameplayButtonsChatlog;
    public int[] cantPressGameplayButtonsAttract;
    /// <summary>
    /// Prompt sprites for each gamepad button. RealAwake2 first blanks them all to buttonClear and
    /// then replaces them with a platform-specific set from gr.gamepadButtons.
    /// </summary>
    public Sprite buttonA;
    public Sprite buttonB;
    public Sprite buttonX;
    public Sprite buttonY;
    public Sprite buttonDPad;
    public Sprite buttonAnalogL;
    public Sprite buttonAnalogR;
    public Sprite buttonStart;
    public Sprite buttonBack;
    public Sprite buttonRB;
    public Sprite buttonLB;
    public Sprite buttonRT;
    public Sprite buttonLT;
    public Sprite buttonClear;
    /// <summary>
    /// Per-slot analog-repeat state. doAnalogNewsChange is raised by the helper coroutines to
    /// request the next repeat. analogNewsUpdateHelperRunning records whether a helper loop is
    /// live. startedNewAnalogNEWS marks a fresh push whose first direction has not yet been
    /// published.
    /// </summary>
    private bool[] doAnalogNewsChange;
    private bool[] analogNewsUpdateHelperRunning;
    private bool[] startedNewAnalogNEWS;
    /// <summary>
    /// Seconds since the last input, used only in demo mode. Any key or Rewired button resets it,
    /// and at 90 the game restarts through RestartGame(201) unless the level type is "Attract".
    /// </summary>
    public float timeUntilTimeout;
    /// <summary>
    /// The Rewired players that hold controllers. Slot i uses rewiredPlayer[i], and systemPlayer is
    /// Rewired's system player.
    /// </summary>
    public Rewired.Player systemPlayer;
    public Rewired.Player[] rewiredPlayer;
    /// <summary>
    /// When set and not in demo mode, SetInGameControllers2 reloads the default joystick, keyboard
    /// and mouse maps for all four Rewired players.
    /// </summary>
    public bool resetControls;
    /// <summary>
    /// A right-click cooldown for the keyboard player. A right click sets 0.1 seconds and raises
    /// cantRightClick; the timer counts down in unscaled-equivalent time and lowers the flag when
    /// it reaches 0. mouseButtonDown(1) returns false while the flag is raised.
    /// </summary>
    public float timeSinceLastRightClick;
    public bool cantRightClick;
    /// <summary>
    /// Read only in SetInGameControllers2. When true, that method strips and re-adds joysticks from
    /// the saved assignments after the player-1 device type changes.
    /// </summary>
    public bool changingKeyboardGamepad;
    bool realStarted;
    /// <summary>
    /// One guard per slot, so a second analogNEWSUpdate call for the same slot exits at once
    /// instead of starting a second polling loop.
    /// </summary>
    public bool analogNewsUpdating1;
    public bool analogNewsUpdating2;
    public bool analogNewsUpdating3;
    public bool analogNewsUpdating4;
    /// <summary>
    /// Handles to the running helper coroutines, so analogNEWSUpdate can stop the old helper before
    /// it starts a new one.
    /// </summary>
    Coroutine analogNewsUpdateHelperCoroutine;    
    Coroutine analogNewsUpdateHelper2Coroutine;
    Coroutine analogNewsUpdateHelper3Coroutine;
    Coroutine analogNewsUpdateHelper4Coroutine;
    /// <summary>
    /// Picks which trigger logic keyCheck and keyCheckHeld use. The alternative path reads one
    /// shared legacy axis (negative for the right trigger, positive for the left). The other path
    /// reads the Rewired AttackTriggerJ and LeftTrigger axes.
    /// </summary>
    bool alternativeTriggerMode;
    /// <summary>
    /// The SFX volume cached when the window loses focus. It is restored on regain only if it was
    /// not 0.
    /// </summary>
    float soundEffectVol;

    /// <summary>
    /// Caches gc and gr as early as possible, so methods invoked before RealAwake2 still have them.
    /// This needs GameController.gameController to be assigned before this Awake runs.
    /// </summary>
    void Awake()
    {
        gc = GameController.gameController;
        gr = gc.gameResources;
    }

    /// <summary>
    /// Setup runs as a coroutine, so the arrays are not ready when this returns. Callers such as
    /// RealStart must wait until RealAwake2 has passed its wait loops.
    /// </summary>
    public void RealAwake()
    {
        StartCoroutine(RealAwake2());
    }

    /// <summary>
    /// Each wait loop below polls once per frame until the agent that the current mode needs
    /// exists. Single-player waits for playerAgent only, co-op also waits for playerAgent2, and
    /// four-player waits for all four.
    /// </summary>
    IEnumerator RealAwake2()
    {
        gc = GameController.gameController;

        gr = gc.gameResources;

        while (gc.playerAgent == null)
        {
            yield return null;
        }

        if (gc.coopMode || gc.fourPlayerMode)
        {
            while (gc.playerAgent2 == null)
            {
                yield return null;
            }
        }

        if (gc.fourPlayerMode)
        {
            while (gc.playerAgent3 == null)
            {
                yield return null;
            }

            while (gc.playerAgent4 == null)
            {
                yield return null;
            }
        }

        // The Rewired players must exist before SetInGameControllers runs further down, because
        // that coroutine can run to completion immediately.
        rewiredPlayer = new Rewired.Player[4];

        systemPlayer = Rewired.ReInput.players.SystemPlayer;
        rewiredPlayer[0] = Rewired.ReInput.players.GetPlayer(0);
        rewiredPlayer[1] = Rewired.ReInput.players.GetPlayer(1);
        rewiredPlayer[2] = Rewired.ReInput.players.GetPlayer(2);
        rewiredPlayer[3] = Rewired.ReInput.players.GetPlayer(3);

        foreach (Rewired.InputAction action in Rewired.ReInput.mapping.Actions)
        {
        }

        // The per-player arrays are reallocated here, so any flags or timers from an earlier run
        // are reset to false, 0 or null.
        players = 4;
        playersWithClients = 5;
        inventory = new GameObject[players];
        mainGUI = new MainGUI[players];
        worldSpaceGUI = new WorldSpaceGUI[players];
        invInterface = new InvInterface[players];
        player = new Agent[players];

        pressedAttack = new bool[players];
        releasedAttack = new bool[players];
        heldAttack = new bool[players];
        pressedCancel = new bool[players];
        releasedCancel = new bool[players];
        heldCancel = new bool[players];
        pressedSpecialAbility = new bool[players];
        releasedSpecialAbility = new bool[players];
        heldSpecialAbility = new bool[players];
        pressedInteract = new bool[players];
        releasedInteract = new bool[players];
        heldInteract = new bool[players];
        pressedInventory = new bool[players];
        releasedInventory = new bool[players];
        heldInventory = new bool[players];
        pressedQuests = new bool[players];
        releasedQuests = new bool[players];
        heldQuests = new bool[players];
        pressedStats = new bool[players];
        releasedStats = new bool[players];
        heldStats = new bool[players];
        pressedUseItem = new bool[players];
        releasedUseItem = new bool[players];
        heldUseItem = new bool[players];
        pressedUseHealth = new bool[players];
        releasedUseHealth = new bool[players];
        heldUseHealth = new bool[players];
        pressedItemA = new bool[players];
        releasedItemA = new bool[players];
        heldItemA = new bool[players];
        pressedItemB = new bool[players];
        releasedItemB = new bool[players];
        heldItemB = new bool[players];
        pressedItemX = new bool[players];
        releasedItemX = new bool[players];
        heldItemX = new bool[players];
        pressedItemY = new bool[players];
        releasedItemY = new bool[players];
        heldItemY = new bool[players];
        pressedItem1 = new bool[players];
        releasedItem1 = new bool[players];
        heldItem1 = new bool[players];
        pressedItem2 = new bool[players];
        releasedItem2 = new bool[players];
        heldItem2 = new bool[players];
        pressedItem3 = new bool[players];
        releasedItem3 = new bool[players];
        heldItem3 = new bool[players];
        pressedItem4 = new bool[players];
        releasedItem4 = new bool[players];
        heldItem4 = new bool[players];
        pressedItem5 = new bool[players];
        releasedItem5 = new bool[players];
        heldItem5 = new bool[players];
        pressedMenu = new bool[players];
        releasedMenu = new bool[players];
        heldMenu = new bool[players];
        pressedChat = new bool[players];
        pressedChatA = new bool[players];
        pressedSelectUp = new bool[players];
        pressedSelectDown = new bool[players];
        pressedSelectLeft = new bool[players];
        pressedSelectRight = new bool[players];
        pressedSelectNext = new bool[players];
        pressedSelectPrev = new bool[players];
        heldLeftK = new bool[players];
        heldRightK = new bool[players];
        heldUpK = new bool[players];
        heldDownK = new bool[players];
        heldAxisX = new float[players];
        heldAxisY = new float[players];

        justMovedToToolbar = new bool[players];
        rightTriggerKey = new string[players];
        lastRightTriggerVal = new float[players];
        leftTriggerKey = new string[players];
        lastLeftTriggerVal = new float[players];
        pressedInteractTime = new float[players];
        pressedCancelTime = new float[players];
        pressedQuestsTime = new float[players];
        pressedSpecialAbilityTime = new float[players];
        heldItemATime = new float[players];
        heldItemBTime = new float[players];
        heldItemXTime = new float[players];
        heldItemYTime = new float[players];
        initialPressAttackTrigger = new bool[players];
        initialPressSpecialAbilityTrigger = new bool[players];

        analogNEWSDir = new string[players];
        analogNEWSTime = new float[players];

        // The block arrays are sized 5, not players (4), so SetCantPressGameplayButtons accepts
        // slot 4 without going out of range.
        cantPressGameplayButtonsP = new int[playersWithClients];
        cantPressGameplayButtonsPB = new int[playersWithClients];
        cantPressGameplayButtonsDead = new int[playersWithClients];
        cantPressGameplayButtonsFrozen = new int[playersWithClients];
        cantPressGameplayButtonsEnraged = new int[playersWithClients];
        cantPressGameplayButtonsDizzy = new int[playersWithClients];
        cantPressGameplayButtonsDizzyB = new int[playersWithClients];
        cantPressGameplayButtonsElectrocuted = new int[playersWithClients];
        cantPressGameplayButtonsBite = new int[playersWithClients];
        cantPressGameplayButtonsTeleport = new int[playersWithClients];
        cantPressGameplayButtonsTrip = new int[playersWithClients];
        cantPressGameplayButtonsJump = new int[playersWithClients];
        cantPressGameplayButtonsFellInHole = new int[playersWithClients];
        cantPressGameplayButtonsCharge = new int[playersWithClients];
        cantPressGameplayButtonsCinematics = new int[playersWithClients];
        cantPressGameplayButtonsChatlog = new int[playersWithClients];
        cantPressGameplayButtonsAttract = new int[playersWithClients];

        keyboard = new ControllerScheme();
        xbox1 = new ControllerScheme();
        xbox2 = new ControllerScheme();
        xbox3 = new ControllerScheme();
        xbox4 = new ControllerScheme();

        // The keyboard scheme holds key-name strings. Mouse0 is attack, and Mouse1 is both cancel
        // and special ability. Entries left empty have no default keyboard binding.
        keyboard.leftKey = "A";
        keyboard.rightKey = "D";
        keyboard.downKey = "S";
        keyboard.upKey = "W";
        keyboard.aimLeftKey = string.Empty;
        keyboard.aimRightKey = string.Empty;
        keyboard.aimDownKey = string.Empty;
        keyboard.aimUpKey = string.Empty;
        keyboard.selectLeftKey = string.Empty;
        keyboard.selectRightKey = string.Empty;
        keyboard.selectDownKey = string.Empty;
        keyboard.selectUpKey = string.Empty;
        keyboard.selectNext = "Mouse Wheel Down";
        keyboard.selectPrev = "Mouse Wheel Up";
        keyboard.attack = "Mouse0";
        keyboard.cancel = "Mouse1";
        keyboard.specialAbility = "Mouse1";
        keyboard.interact = "E";
        keyboard.inventory = "Q";
        keyboard.quests = "Tab";
        keyboard.stats = "R";
        keyboard.useItem = string.Empty;
        keyboard.useHealth = "F";
        keyboard.itemA = string.Empty;
        keyboard.itemB = string.Empty;
        keyboard.itemX = string.Empty;
        keyboard.itemY = string.Empty;
        keyboard.item1 = "Alpha1";
        keyboard.item2 = "Alpha2";
        keyboard.item3 = "Alpha3";
        keyboard.item4 = "Alpha4";
        keyboard.item5 = "Alpha5";

        // The gamepad schemes take their names from Keys constants. itemA to itemY reuse the same
        // face buttons as interact, cancel, inventory and quests, so a single press can set
        // several per-action flags. The numbered item slots have no gamepad binding.
        xbox1.leftKey = Keys.Xbox1LStickLeft;
        xbox1.rightKey = Keys.Xbox1LStickRight;
        xbox1.downKey = Keys.Xbox1LStickDown;
        xbox1.upKey = Keys.Xbox1LStickUp;
        xbox1.aimLeftKey = Keys.Xbox1RStickLeft;
        xbox1.aimRightKey = Keys.Xbox1RStickRight;
        xbox1.aimDownKey = Keys.Xbox1RStickDown;
        xbox1.aimUpKey = Keys.Xbox1RStickUp;
        xbox1.selectLeftKey = Keys.Xbox1DPadLeft;
        xbox1.selectRightKey = Keys.Xbox1DPadRight;
        xbox1.selectDownKey = Keys.Xbox1DPadDown;
        xbox1.selectUpKey = Keys.Xbox1DPadUp;
        xbox1.attack = Keys.Xbox1TriggerRight;
        xbox1.cancel = Keys.Xbox1B;
        xbox1.interact = Keys.Xbox1A;
        xbox1.inventory = Keys.Xbox1X;
        xbox1.quests = Keys.Xbox1Y;
        xbox1.stats = Keys.Xbox1Back;
        xbox1.useItem = string.Empty;
        xbox1.specialAbility = Keys.Xbox1TriggerLeft;
        xbox1.itemA = Keys.Xbox1A;
        xbox1.itemB = Keys.Xbox1B;
        xbox1.itemX = Keys.Xbox1X;
        xbox1.itemY = Keys.Xbox1Y;
        xbox1.menu = Keys.Xbox1Start;
        xbox1.item1 = string.Empty;
        xbox1.item2 = string.Empty;
        xbox1.item3 = string.Empty;
        xbox1.item4 = string.Empty;
        xbox1.item5 = string.Empty;
        xbox1.selectNext = Keys.Xbox1BumperRight;
        xbox1.selectPrev = Keys.Xbox1BumperLeft;

        xbox2.leftKey = Keys.Xbox2LStickLeft;
        xbox2.rightKey = Keys.Xbox2LStickRight;
        xbox2.downKey = Keys.Xbox2LStickDown;
        xbox2.upKey = Keys.Xbox2LStickUp;
        xbox2.aimLeftKey = Keys.Xbox2RStickLeft;
        xbox2.aimRightKey = Keys.Xbox2RStickRight;
        xbox2.aimDownKey = Keys.Xbox2RStickDown;
        xbox2.aimUpKey = Keys.Xbox2RStickUp;
        xbox2.selectLeftKey = Keys.Xbox2DPadLeft;
        xbox2.selectRightKey = Keys.Xbox2DPadRight;
        xbox2.selectDownKey = Keys.Xbox2DPadDown;
        xbox2.selectUpKey = Keys.Xbox2DPadUp;
        xbox2.attack = Keys.Xbox2TriggerRight;
        xbox2.cancel = Keys.Xbox2B;
        xbox2.interact = Keys.Xbox2A;
        xbox2.inventory = Keys.Xbox2X;
        xbox2.quests = Keys.Xbox2Y;
        xbox2.stats = Keys.Xbox2Back;
        xbox2.useItem = string.Empty;
        xbox2.specialAbility = Keys.Xbox2TriggerLeft;
        xbox2.itemA = Keys.Xbox2A;
        xbox2.itemB = Keys.Xbox2B;
        xbox2.itemX = Keys.Xbox2X;
        xbox2.itemY = Keys.Xbox2Y;
        xbox2.menu = Keys.Xbox2Start;
        xbox2.item1 = string.Empty;
        xbox2.item2 = string.Empty;
        xbox2.item3 = string.Empty;
        xbox2.item4 = string.Empty;
        xbox2.item5 = string.Empty;
        xbox2.selectNext = Keys.Xbox2BumperRight;
        xbox2.selectPrev = Keys.Xbox2BumperLeft;

        xbox3.leftKey = Keys.Xbox3LStickLeft;
        xbox3.rightKey = Keys.Xbox3LStickRight;
        xbox3.downKey = Keys.Xbox3LStickDown;
        xbox3.upKey = Keys.Xbox3LStickUp;
        xbox3.aimLeftKey = Keys.Xbox3RStickLeft;
        xbox3.aimRightKey = Keys.Xbox3RStickRight;
        xbox3.aimDownKey = Keys.Xbox3RStickDown;
        xbox3.aimUpKey = Keys.Xbox3RStickUp;
        xbox3.selectLeftKey = Keys.Xbox3DPadLeft;
        xbox3.selectRightKey = Keys.Xbox3DPadRight;
        xbox3.selectDownKey = Keys.Xbox3DPadDown;
        xbox3.selectUpKey = Keys.Xbox3DPadUp;
        xbox3.attack = Keys.Xbox3TriggerRight;
        xbox3.cancel = Keys.Xbox3B;
        xbox3.interact = Keys.Xbox3A;
        xbox3.inventory = Keys.Xbox3X;
        xbox3.quests = Keys.Xbox3Y;
        xbox3.stats = Keys.Xbox3Back;
        xbox3.useItem = string.Empty;
        xbox3.specialAbility = Keys.Xbox3TriggerLeft;
        xbox3.itemA = Keys.Xbox3A;
        xbox3.itemB = Keys.Xbox3B;
        xbox3.itemX = Keys.Xbox3X;
        xbox3.itemY = Keys.Xbox3Y;
        xbox3.menu = Keys.Xbox3Start;
        xbox3.item1 = string.Empty;
        xbox3.item2 = string.Empty;
        xbox3.item3 = string.Empty;
        xbox3.item4 = string.Empty;
        xbox3.item5 = string.Empty;
        xbox3.selectNext = Keys.Xbox3BumperRight;
        xbox3.selectPrev = Keys.Xbox3BumperLeft;

        xbox4.leftKey = Keys.Xbox4LStickLeft;
        xbox4.rightKey = Keys.Xbox4LStickRight;
        xbox4.downKey = Keys.Xbox4LStickDown;
        xbox4.upKey = Keys.Xbox4LStickUp;
        xbox4.aimLeftKey = Keys.Xbox4RStickLeft;
        xbox4.aimRightKey = Keys.Xbox4RStickRight;
        xbox4.aimDownKey = Keys.Xbox4RStickDown;
        xbox4.aimUpKey = Keys.Xbox4RStickUp;
        xbox4.selectLeftKey = Keys.Xbox4DPadLeft;
        xbox4.selectRightKey = Keys.Xbox4DPadRight;
        xbox4.selectDownKey = Keys.Xbox4DPadDown;
        xbox4.selectUpKey = Keys.Xbox4DPadUp;
        xbox4.attack = Keys.Xbox4TriggerRight;
        xbox4.cancel = Keys.Xbox4B;
        xbox4.interact = Keys.Xbox4A;
        xbox4.inventory = Keys.Xbox4X;
        xbox4.quests = Keys.Xbox4Y;
        xbox4.stats = Keys.Xbox4Back;
        xbox4.useItem = string.Empty;
        xbox4.specialAbility = Keys.Xbox4TriggerLeft;
        xbox4.itemA = Keys.Xbox4A;
        xbox4.itemB = Keys.Xbox4B;
        xbox4.itemX = Keys.Xbox4X;
        xbox4.itemY = Keys.Xbox4Y;
        xbox4.menu = Keys.Xbox4Start;
        xbox4.item1 = string.Empty;
        xbox4.item2 = string.Empty;
        xbox4.item3 = string.Empty;
        xbox4.item4 = string.Empty;
        xbox4.item5 = string.Empty;
        xbox4.selectNext = Keys.Xbox4BumperRight;
        xbox4.selectPrev = Keys.Xbox4BumperLeft;

        // Starts the controller binding. On the title screen that coroutine never yields, so it
        // finishes before this line returns. Elsewhere it waits for gc.loadCompleteEarly, which
        // happens after this method has finished.
        SetInGameControllers();

        // Fills any missing session controller choices: player 1 gets "Gamepad" on console builds
        // and "Keyboard" otherwise, and player 2 always gets "Gamepad".
        if (gc.sessionDataBig.player1Controller == null)
        {

            if (gc.consoleVersion)
                gc.sessionDataBig.player1Controller = "Gamepad";
            else
                gc.sessionDataBig.player1Controller = "Keyboard";
        }

        if (gc.sessionDataBig.player2Controller == null)
        {
            gc.sessionDataBig.player2Controller = "Gamepad";
        }

        // Missing saved schemes are seeded with copies of the defaults, so editing a saved scheme
        // later never changes the keyboard/xbox template fields.
        if (gc.sessionDataBig.player1Keyboard == null)
        {
            gc.sessionDataBig.player1Keyboard = TransferToMyScheme(keyboard);
        }

        if (gc.sessionDataBig.player1Gamepad == null)
        {
            gc.sessionDataBig.player1Gamepad = TransferToMyScheme(xbox1);
        }

        if (gc.sessionDataBig.player2Gamepad == null)
        {
            gc.sessionDataBig.player2Gamepad = TransferToMyScheme(xbox2);
        }

        // In four-player mode the saved player 3 and 4 gamepad schemes are replaced with fresh
        // default copies every time this runs, unlike players 1 and 2, which keep what was saved.
        if (gc.fourPlayerMode)
        {
            gc.sessionDataBig.player3Gamepad = TransferToMyScheme(xbox3);
            gc.sessionDataBig.player4Gamepad = TransferToMyScheme(xbox4);
        }

        // Every slot uses the same trigger action names. keyCheck compares its chosen action name
        // against these keys to route the gamepad triggers through the analog-edge code.
        rightTriggerKey[0] = "AttackJ";
        rightTriggerKey[1] = "AttackJ";
        rightTriggerKey[2] = "AttackJ";
        rightTriggerKey[3] = "AttackJ";
        leftTriggerKey[0] = "SpecialAbilityJ";
        leftTriggerKey[1] = "SpecialAbilityJ";
        leftTriggerKey[2] = "SpecialAbilityJ";
        leftTriggerKey[3] = "SpecialAbilityJ";

        player[0] = gc.playerAgent;
        player[1] = gc.playerAgent2;
        player[2] = gc.playerAgent3;
        player[3] = gc.playerAgent4;

        // All prompt sprites are first blanked, then the chain below picks one set. A platform
        // build flag or the matching buttonImagesG1 string selects a branch, checked in this order
        // with the first match winning; any other value uses the last set.
        buttonA = buttonClear;
        buttonB = buttonClear;
        buttonX = buttonClear;
        buttonY = buttonClear;
        buttonDPad = buttonClear;
        buttonAnalogL = buttonClear;
        buttonAnalogR = buttonClear;
        buttonStart = buttonClear;
        buttonBack = buttonClear;
        buttonLB = buttonClear;
        buttonRB = buttonClear;
        buttonLT = buttonClear;
        buttonRT = buttonClear;

        if (gc.switchVersion || gc.sessionDataBig.buttonImagesG1 == "NintendoSwitch")
        {
            buttonA = gr.gamepadButtons[14];
            buttonB = gr.gamepadButtons[15];
            buttonX = gr.gamepadButtons[16];
            buttonY = gr.gamepadButtons[17];
            buttonDPad = gr.gamepadButtons[38];
            buttonAnalogL = gr.gamepadButtons[6];
            buttonAnalogR = gr.gamepadButtons[7];
            buttonStart = gr.gamepadButtons[19];
            buttonBack = gr.gamepadButtons[18];
            buttonLB = gr.gamepadButtons[20];
            buttonRB = gr.gamepadButtons[21];
            buttonLT = gr.gamepadButtons[22];
            buttonRT = gr.gamepadButtons[23];
        }

        else if (gc.ps4Version || gc.sessionDataBig.buttonImagesG1 == "PlayStation")
        {
            buttonA = gr.gamepadButtons[24];
            buttonB = gr.gamepadButtons[25];
            buttonX = gr.gamepadButtons[26];
            buttonY = gr.gamepadButtons[27];
            buttonDPad = gr.gamepadButtons[41];
            buttonAnalogL = gr.gamepadButtons[6];
            buttonAnalogR = gr.gamepadButtons[7];
            buttonStart = gr.gamepadButtons[29];
            buttonBack = gr.gamepadButtons[28];
            buttonLB = gr.gamepadButtons[30];
            buttonRB = gr.gamepadButtons[31];
            buttonLT = gr.gamepadButtons[32];
            buttonRT = gr.gamepadButtons[33];
        }
        else if (gc.xboxVersion || gc.sessionDataBig.buttonImagesG1 == "XboxOne")
        {
            buttonA = gr.gamepadButtons[34];
            buttonB = gr.gamepadButtons[35];
            buttonX = gr.gamepadButtons[36];
            buttonY = gr.gamepadButtons[37];
            buttonDPad = gr.gamepadButtons[4];
            buttonAnalogL = gr.gamepadButtons[6];
            buttonAnalogR = gr.gamepadButtons[7];
            buttonStart = gr.gamepadButtons[40];
            buttonBack = gr.gamepadButtons[39];
            buttonLB = gr.gamepadButtons[10];
            buttonRB = gr.gamepadButtons[11];
            buttonLT = gr.gamepadButtons[12];
            buttonRT = gr.gamepadButtons[13];
        }

        else
        {
            buttonA = gr.gamepadButtons[0];
            buttonB = gr.gamepadButtons[1];
            buttonX = gr.gamepadButtons[2];
            buttonY = gr.gamepadButtons[3];
            buttonDPad = gr.gamepadButtons[4];
            buttonAnalogL = gr.gamepadButtons[6];
            buttonAnalogR = gr.gamepadButtons[7];
            buttonStart = gr.gamepadButtons[9];
            buttonBack = gr.gamepadButtons[8];
            buttonLB = gr.gamepadButtons[10];
            buttonRB = gr.gamepadButtons[11];
            buttonLT = gr.gamepadButtons[12];
            buttonRT = gr.gamepadButtons[13];
        }

        // buttonClear is reassigned only after the blanking above has run. The blanking therefore
        // used the buttonClear value from before this line, and later readers of buttonClear get
        // gr.gui[0].
        buttonClear = gr.gui[0];

        leftStr = new string[players];
        rightStr = new string[players];
        downStr = new string[players];
        upStr = new string[players];
        aimLeftStr = new string[players];
        aimRightStr = new string[players];
        aimDownStr = new string[players];
        aimUpStr = new string[players];
        selectLeftStr = new string[players];
        selectRightStr = new string[players];
        selectDownStr = new string[players];
        selectUpStr = new string[players];
        selectNextStr = new string[players];
        selectPrevStr = new string[players];
        attackStr = new string[players];
        cancelStr = new string[players];
        specialAbilityStr = new string[players];
        interactStr = new string[players];
        inventoryStr = new string[players];
        questsStr = new string[players];
        statsStr = new string[players];
        useItemStr = new string[players];
        useHealthStr = new string[players];
        itemAStr = new string[players];
        itemBStr = new string[players];
        itemXStr = new string[players];
        itemYStr = new string[players];
        item1Str = new string[players];
        item2Str = new string[players];
        item3Str = new string[players];
        item4Str = new string[players];
        item5Str = new string[players];
        menuJStr = new string[players];
        chatStr = new string[players];
        chatAStr = new string[players];

        // Only slot 0 can get the "K" suffix, and only when player 1's controllerTypeSpecific is
        // "Keyboard" at this moment. If player 1 switches device later, these names keep the old
        // suffix until this setup runs again.
        for (int i = 0; i < players; i++)
        {
            string append;
            append = string.Empty;

            if (i == 0)
            {
                if (gc.playerAgent.controllerTypeSpecific == "Keyboard")
                {
                    append = "K";
                }
                else
                    append = "J";
            }
            else
                append = "J";

            leftStr[i] = "Left" + append;
            rightStr[i] = "Right" + append;
            downStr[i] = "Down" + append;
            upStr[i] = "Up" + append;
            aimLeftStr[i] = "AimLeft" + append;
            aimRightStr[i] = "AimRight" + append;
            aimDownStr[i] = "AimDown" + append;
            aimUpStr[i] = "AimUp" + append;
            // The D-pad select names always use the "J" form, even for a keyboard player 1.
            selectLeftStr[i] = "SelectLeftJ";
            selectRightStr[i] = "SelectRightJ";
            selectDownStr[i] = "SelectDownJ";
            selectUpStr[i] = "SelectUpJ";
            selectNextStr[i] = "SelectNext" + append;
            selectPrevStr[i] = "SelectPrev" + append;
            attackStr[i] = "Attack" + append;
            cancelStr[i] = "Cancel" + append;
            specialAbilityStr[i] = "SpecialAbility" + append;
            interactStr[i] = "Interact" + append;
            inventoryStr[i] = "Inventory" + append;
            questsStr[i] = "Quests" + append;
            statsStr[i] = "Stats" + append;
            useItemStr[i] = "UseItem" + append;
            useHealthStr[i] = "UseHealth" + append;
            itemAStr[i] = "ItemA" + append;
            itemBStr[i] = "ItemB" + append;
            itemXStr[i] = "ItemX" + append;
            itemYStr[i] = "ItemY" + append;
            item1Str[i] = "Item1" + append;
            item2Str[i] = "Item2" + append;
            item3Str[i] = "Item3" + append;
            item4Str[i] = "Item4" + append;
            item5Str[i] = "Item5" + append;
            // menuJ gets the suffix appended as well, so a keyboard player 1 reads the action
            // "MenuJK" and a gamepad slot reads "MenuJJ".
            menuJStr[i] = "MenuJ" + append;
            chatStr[i] = "Chat" + append;
            chatAStr[i] = "ChatA" + append;
        }
        // These three arrays are sized 4 directly, matching the four analogNEWSUpdateHelper
        // coroutines that index 0–3.
        doAnalogNewsChange = new bool[4];
        analogNewsUpdateHelperRunning = new bool[4];
        startedNewAnalogNEWS = new bool[4];
    }

    //Change which players are assigned to agents
    public void RealAwakeB()
    {
        // Refreshes only the player array; the action strings, GUI references and Rewired bindings
        // stay as they are.
        StartCoroutine(RealAwakeB2());
    }

    IEnumerator RealAwakeB2()
    {
        // These are the same per-mode waits as in RealAwake2, so the slots are never refilled
        // while a required agent is still missing.
        while (gc.playerAgent == null)
        {
            yield return null;
        }

        if (gc.coopMode || gc.fourPlayerMode)
        {
            while (gc.playerAgent2 == null)
            {
                yield return null;
            }
        }

        if (gc.fourPlayerMode)
        {
            while (gc.playerAgent3 == null)
            {
                yield return null;
            }

            while (gc.playerAgent4 == null)
            {
                yield return null;
            }
        }
        player[0] = gc.playerAgent;
        player[1] = gc.playerAgent2;
        player[2] = gc.playerAgent3;
        player[3] = gc.playerAgent4;
    }

    /// <summary>
    /// Initialisation is done by RealAwake and RealStart instead of here.
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// This must run after RealAwake2 has filled player[] and the per-player arrays; otherwise
    /// player[i] is null for active slots.
    /// </summary>
    public void RealStart()
    {
        realStarted = true;
        for (int i = 0; i < players; i++)
        {
            // A slot is active if it is slot 0, or slot 1 in co-op, or any slot in four-player
            // mode. For example, co-op makes slots 0 and 1 active and skips slots 2 and 3. Update
            // and FixedUpdate use the same test.
            if (i == 0 || (gc.coopMode && i <= 1) || gc.fourPlayerMode)
            {
                // ChangeKeys takes a 1-based player number, so slot i is passed as i + 1. The
                // scheme string comes from the agent's own controllerTypeSpecific.
                ChangeKeys(i + 1, player[i].controllerTypeSpecific, false);
                inventory[i] = player[i].inventory.gameObject;
                mainGUI[i] = player[i].mainGUI;
                worldSpaceGUI[i] = player[i].worldSpaceGUI;
                invInterface[i] = mainGUI[i].invInterface;
            }
        }

        myCamera = gc.cameraScript;

        // Only a keyboard player gets clickable shortcut buttons. They are matched by exact child
        // name among the direct children of its mainGUI transform.
        if (keyboardPlayer != null)
        {
            foreach (Transform t in keyboardPlayer.mainGUI.transform)
            {
                if (t.gameObject.name == "InvButton" || t.gameObject.name == "QuestButton" || t.gameObject.name == "CharacterButton")
                {
                    t.GetComponent<Button>().interactable = true;
                }
            }
        }


    }

    /// <summary>
    /// Binds the title-screen joysticks by index: joystick k goes to Rewired player k. The true
    /// argument removes that joystick from any other Rewired player. Players 1–3 are cleared before
    /// binding, but player 0 is not, so player 0 can keep an earlier controller.
    /// </summary>
    public void SetTitleControllers()
    {
        if (Rewired.ReInput.controllers.joystickCount > 0)
        {
            if (Rewired.ReInput.controllers.Joysticks[0] != null)
            {
                rewiredPlayer[0].controllers.AddController(Rewired.ReInput.controllers.Joysticks[0], true);
            }
        }

        // Each Rewired player then gets its joystick maps in the "Gamepad" category and "Default"
        // layout enabled, whether or not a joystick was added.
        rewiredPlayer[0].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");


        rewiredPlayer[1].controllers.ClearAllControllers();

        if (Rewired.ReInput.controllers.joystickCount > 1)
        {
            if (Rewired.ReInput.controllers.Joysticks[1] != null)
            {
                rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[1], true);
            }
        }

        rewiredPlayer[1].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");

        rewiredPlayer[2].controllers.ClearAllControllers();
        if (Rewired.ReInput.controllers.joystickCount > 2)
        {
            if (Rewired.ReInput.controllers.Joysticks[2] != null)
            {
                rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[2], true);
            }
        }

        rewiredPlayer[2].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");

        rewiredPlayer[3].controllers.ClearAllControllers();
        if (Rewired.ReInput.controllers.joystickCount > 3)
        {
            if (Rewired.ReInput.controllers.Joysticks[3] != null)
            {
                rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[3], true);
            }
        }

        rewiredPlayer[3].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");


    }

    public void SetInGameControllers()
    {
        StartCoroutine(SetInGameControllers2());
    }

    /// <summary>
    /// Binds joysticks to Rewired players from sessionDataBig.joystickAssignments, where each entry
    /// is a joystick index and the joystickCount checks keep each index in range. The map
    /// categories for player 1 follow whether player 1 uses the keyboard.
    /// </summary>
    IEnumerator SetInGameControllers2()
    {

        bool usingFix;
        usingFix = false;


        // Outside the title screen, binding waits until the level has reported loadCompleteEarly,
        // polling once per frame.
        if (!gc.menuGUI.titleScreen)
        {
            while (gc.loadCompleteEarly == false)
            {

                yield return null;
            }
        }

        // Player 0's maps in the "Default" category are switched off first, so only the "Keyboard"
        // or "Gamepad" category enabled below remains active.
        rewiredPlayer[0].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Keyboard, "Default", "Default");
        rewiredPlayer[0].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Default", "Default");

        // Player 1 counts as a keyboard player if either the agent or the session says "Keyboard".
        // Keyboard maps are then enabled and gamepad maps disabled, and the other way round
        // otherwise.
        if (gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard")
        {
            if (usingFix)
                Debug.Log("F1");
            rewiredPlayer[0].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Keyboard, "Keyboard", "Default");
            rewiredPlayer[0].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");
            // In debug mode the choice just made is written back to both the agent and the
            // session, so the two agree afterwards.
            if (gc.debugMode)
            {
                gc.playerAgent.controllerTypeSpecific = "Keyboard";
                gc.sessionDataBig.player1Controller = "Keyboard";
            }
        }
        else
        {
            if (usingFix)
                Debug.Log("F2");
            rewiredPlayer[0].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Keyboard, "Keyboard", "Default");
            rewiredPlayer[0].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");
            if (gc.debugMode)
            {
                gc.playerAgent.controllerTypeSpecific = "Gamepad";
                gc.sessionDataBig.player1Controller = "Gamepad";
            }
        }


        if (gc.coopMode || gc.fourPlayerMode || gc.menuGUI.titleScreen || !gc.coopMode)            
        {
            bool assigned;
            assigned = false;
            if (usingFix)
                Debug.Log("F3");

            // With player 1 on keyboard, every gamepad shifts down one Rewired player. For
            // example, with joystickAssignments = {1, 0, ...}, Rewired player 1 takes
            // Joysticks[1].
            if (gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard")
            {
                rewiredPlayer[1].controllers.ClearAllControllers();
                if (usingFix)
                    Debug.Log("F4");
                // Comparing joystickCount against the stored index keeps Joysticks[...] in range
                // when fewer pads are connected than were saved.
                if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[0])
                {
                    if (usingFix)
                        Debug.Log("F5");
                    if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]] != null && !usingFix)
                    {
                        rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]], true);
                        // userDataStore.Load reloads the saved map customisations after a
                        // controller is attached, so remapped buttons apply to the newly bound
                        // joystick.
                        Rewired.ReInput.userDataStore.Load();
                        assigned = true;
                    }
                    else if (Rewired.ReInput.controllers.Joysticks.Count > 1)
                    {
                        if (usingFix)
                            Debug.Log("F6");
                        if (Rewired.ReInput.controllers.Joysticks[1] != null)
                        {
                            rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[1], true);
                            Rewired.ReInput.userDataStore.Load();
                            assigned = true;
                        }
                    }                 
                }
                // In four-player mode, with player 1 on keyboard, Rewired players 2 and 3 take
                // assignment entries [1] and [2], following the same one-down shift.
                if (gc.fourPlayerMode)
                {
                    if (usingFix)
                        Debug.Log("F7");
                    rewiredPlayer[2].controllers.ClearAllControllers();
                    if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[1])
                    {
                        if (usingFix)
                            Debug.Log("F8");
                        if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]] != null && !usingFix)
                        {
                            rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]], true);
                            Rewired.ReInput.userDataStore.Load();
                            assigned = true;
                        }
                        else if (Rewired.ReInput.controllers.Joysticks.Count > 2)
                        {
                            if (usingFix)
                                Debug.Log("F9");
                            if (Rewired.ReInput.controllers.Joysticks[2] != null)
                            {
                                rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[2], true);
                                Rewired.ReInput.userDataStore.Load();
                                assigned = true;
                            }
                        }
                    }

                    rewiredPlayer[3].controllers.ClearAllControllers();
                    if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[2])
                    {
                        if (usingFix)
                            Debug.Log("F10");
                        if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]] != null && !usingFix)
                        {
                            rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]], true);
                            Rewired.ReInput.userDataStore.Load();
                            assigned = true;
                        }
                        else if (Rewired.ReInput.controllers.Joysticks.Count > 3)
                        {
                            if (usingFix)
                                Debug.Log("F11");
                            if (Rewired.ReInput.controllers.Joysticks[3] != null)
                            {
                                rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[3], true);
                                Rewired.ReInput.userDataStore.Load();
                                assigned = true;
                            }
                        }
                    }
                }
            }
            else if (usingFix && !gc.menuGUI.titleScreen)
            {
                if (usingFix)
                    Debug.Log("F12");
                rewiredPlayer[0].controllers.ClearAllControllers();

                if (Rewired.ReInput.controllers.Joysticks.Count > gc.sessionDataBig.joystickAssignments[0])
                {
                    if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]] != null)
                    {
                        if (usingFix)
                            Debug.Log("F13");
                        rewiredPlayer[0].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]], true);
                        Rewired.ReInput.userDataStore.Load();

              
                    }
                }

                rewiredPlayer[1].controllers.ClearAllControllers();

                if (Rewired.ReInput.controllers.Joysticks.Count > gc.sessionDataBig.joystickAssignments[1])
                {
                    if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]] != null)
                    {
                        if (usingFix)
                            Debug.Log("F14");
                        rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]], true);
                        Rewired.ReInput.userDataStore.Load();
                    }
                }

                if (gc.fourPlayerMode)
                {
                    rewiredPlayer[2].controllers.ClearAllControllers();
                    if (Rewired.ReInput.controllers.Joysticks.Count > gc.sessionDataBig.joystickAssignments[2])
                    {
                        if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]] != null)
                        {
                            if (usingFix)
                                Debug.Log("F15");
                            rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]], true);
                            Rewired.ReInput.userDataStore.Load();
                        }
                    }

                    if (Rewired.ReInput.controllers.Joysticks.Count > gc.sessionDataBig.joystickAssignments[3])
                    {
                        rewiredPlayer[3].controllers.ClearAllControllers();
                        if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[3]] != null)
                        {
                            if (usingFix)
                                Debug.Log("F16");
                            rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[3]], true);
                            Rewired.ReInput.userDataStore.Load();
                        }
                    }
                }
            }


            // On the title screen, if nothing was bound above, each Rewired player k simply takes
            // the joystick at assignment entry k, and the saved maps are reloaded once afterwards.
            if (!assigned && gc.menuGUI.titleScreen)
            {
                if (usingFix)
                    Debug.Log("F17");
                if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[0])
                {

                    rewiredPlayer[0].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]], true);

                }
                if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[1])
                {

                    rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]], true);

                }

                if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[2])
                {
                    rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]], true);
                }

                if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[3])
                {
                    rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[3]], true);
                }

                Rewired.ReInput.userDataStore.Load();
            }

            if (gc.coopMode || gc.fourPlayerMode || !gc.coopMode)
            {
                if (usingFix)
                    Debug.Log("F18");
                // Each Rewired player k is then given the joystick at assignment entry k. Because
                // removal from other players is requested, a joystick bound earlier to a different
                // player moves to this one.
                if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[0])
                {
                    rewiredPlayer[0].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]], true);
                }
                if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[1])
                {
                    rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]], true);
                }

                if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[2])
                {
                    rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]], true);
                }
                if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[3])
                {
                    rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[3]], true);
                }
                Rewired.ReInput.userDataStore.Load();

                // Gamepad maps are enabled for Rewired players 0 and 1 always, and for players 2
                // and 3 only in four-player mode.
                rewiredPlayer[0].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");

                rewiredPlayer[1].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");

                if (gc.fourPlayerMode)
                {
                    if (usingFix)
                        Debug.Log("F19");
                    rewiredPlayer[2].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");
                    rewiredPlayer[3].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");
                }

                // A keyboard player 1 must not also hold a joystick, so any joystick given to
                // Rewired player 0 above is removed again.
                if (gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard")
                {
                    rewiredPlayer[0].controllers.ClearControllersOfType<Rewired.Joystick>();

                }

                // When the device type of player 1 has just changed, all joysticks are stripped
                // and rebound. A keyboard player 1 binds entries [1] to [3] to Rewired players 1
                // to 3; a gamepad player 1 binds entries [0] to [3] to Rewired players 0 to 3.
                if (changingKeyboardGamepad)
                {
                    if (gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard")
                    {
                        rewiredPlayer[0].controllers.ClearControllersOfType<Rewired.Joystick>();
                        rewiredPlayer[1].controllers.ClearControllersOfType<Rewired.Joystick>();
                        rewiredPlayer[2].controllers.ClearControllersOfType<Rewired.Joystick>();
                        rewiredPlayer[3].controllers.ClearControllersOfType<Rewired.Joystick>();
                        if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[1])
                        {
                            rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]], true);
                        }
                        if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[2])
                        {
                            rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]], true);
                        }
                        if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[3])
                        {
                            rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[3]], true);
                        }
                    }
                    else
                    {

                        rewiredPlayer[0].controllers.ClearControllersOfType<Rewired.Joystick>();
                        rewiredPlayer[1].controllers.ClearControllersOfType<Rewired.Joystick>();
                        rewiredPlayer[2].controllers.ClearControllersOfType<Rewired.Joystick>();
                        rewiredPlayer[3].controllers.ClearControllersOfType<Rewired.Joystick>();
                        if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[0])
                        {
                            rewiredPlayer[0].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]], true);
                        }
                        if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[1])
                        {
                            rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]], true);
                        }
                        if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[2])
                        {
                            rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]], true);
                        }
                        if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[3])
                        {
                            rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[3]], true);
                        }
                    }
                }
            }
        }
        else
        {
            if (usingFix)
                Debug.Log("F20");
            if (gc.playerAgent.controllerTypeSpecific != "Keyboard" || gc.sessionDataBig.player1Controller != "Keyboard")
            {
                if (usingFix)
                    Debug.Log("F21");
                rewiredPlayer[0].controllers.ClearAllControllers();
                if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[0])
                {
                    if (usingFix)
                        Debug.Log("F22");
                    if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]] != null && !usingFix)
                    {
                        rewiredPlayer[0].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]], true);
                        Rewired.ReInput.userDataStore.Load();
                        Debug.Log("Normal");
                    }
                    else if (Rewired.ReInput.controllers.Joysticks.Count > 1)
                    {
                        
                        if (usingFix)
                            Debug.Log("F23");
                        if (Rewired.ReInput.controllers.Joysticks[1] != null)
                        {
                            if (usingFix)
                                Debug.Log("F24");
                            rewiredPlayer[0].controllers.AddController(Rewired.ReInput.controllers.Joysticks[1], true);
                            Rewired.ReInput.userDataStore.Load();
                            Debug.Log("Other");
                        }
                    }
                }


                rewiredPlayer[0].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");

                rewiredPlayer[1].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");

                rewiredPlayer[2].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");

                rewiredPlayer[3].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");
            }
            else
            {
                rewiredPlayer[0].controllers.ClearAllControllers();
                if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[1])
                {
                    rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]], true);
                }
                if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[2])
                {
                    rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]], true);
                }
                if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[3])
                {
                    rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[3]], true);
                }
                Rewired.ReInput.userDataStore.Load();

                if (usingFix)
                    Debug.Log("F25");
                rewiredPlayer[0].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");
                rewiredPlayer[1].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");
                rewiredPlayer[2].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");
                rewiredPlayer[3].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");
            }
        }

        // Demo mode always resets joystick maps to the defaults, discarding any saved remapping.
        // Otherwise a pending resetControls also resets the keyboard and mouse maps.
        if (gc.demoMode)
        {
            rewiredPlayer[0].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);
            rewiredPlayer[1].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);
            rewiredPlayer[2].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);
            rewiredPlayer[3].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);
        }
        else if (resetControls && !gc.demoMode)
        {
            Debug.Log("RESET CONTROLS");

            rewiredPlayer[0].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);

            rewiredPlayer[0].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Keyboard);

            rewiredPlayer[0].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Mouse);

            rewiredPlayer[1].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);

            rewiredPlayer[1].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Keyboard);

            rewiredPlayer[1].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Mouse);

            rewiredPlayer[2].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);

            rewiredPlayer[2].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Keyboard);

            rewiredPlayer[2].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Mouse);

            rewiredPlayer[3].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);

            rewiredPlayer[3].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Keyboard);

            rewiredPlayer[3].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Mouse);


        }

        
    }

    /// <summary>
    /// Makes a field-by-field copy into a new ControllerScheme. Saved session schemes and the
    /// default templates are then separate objects, so reassigning a field in one does not show in
    /// the other.
    /// </summary>
    public ControllerScheme TransferToMyScheme(ControllerScheme existingScheme)
    {
        ControllerScheme scheme = new ControllerScheme();
        scheme.leftKey = existingScheme.leftKey;
        scheme.rightKey = existingScheme.rightKey;
        scheme.downKey = existingScheme.downKey;
        scheme.upKey = existingScheme.upKey;
        scheme.aimLeftKey = existingScheme.aimLeftKey;
        scheme.aimRightKey = existingScheme.aimRightKey;
        scheme.aimDownKey = existingScheme.aimDownKey;
        scheme.aimUpKey = existingScheme.aimUpKey;
        scheme.selectLeftKey = existingScheme.selectLeftKey;
        scheme.selectRightKey = existingScheme.selectRightKey;
        scheme.selectDownKey = existingScheme.selectDownKey;
        scheme.selectUpKey = existingScheme.selectUpKey;
        scheme.selectNext = existingScheme.selectNext;
        scheme.selectPrev = existingScheme.selectPrev;
        scheme.attack = existingScheme.attack;
        scheme.cancel = existingScheme.cancel;
        scheme.specialAbility = existingScheme.specialAbility;
        scheme.interact = existingScheme.interact;
        scheme.inventory = existingScheme.inventory;
        scheme.quests = existingScheme.quests;
        scheme.stats = existingScheme.stats;
        scheme.useItem = existingScheme.useItem;
        scheme.useHealth = existingScheme.useHealth;
        scheme.itemA = existingScheme.itemA;
        scheme.itemB = existingScheme.itemB;
        scheme.itemX = existingScheme.itemX;
        scheme.itemY = existingScheme.itemY;
        scheme.menu = existingScheme.menu;
        scheme.chat = existingScheme.chat;
        scheme.chatA = existingScheme.chatA;
        scheme.item1 = existingScheme.item1;
        scheme.item2 = existingScheme.item2;
        scheme.item3 = existingScheme.item3;
        scheme.item4 = existingScheme.item4;
        scheme.item5 = existingScheme.item5;
        scheme.selectNext = existingScheme.selectNext;
        scheme.selectPrev = existingScheme.selectPrev;
        return scheme;
    }

    /// <summary>
    /// Sets each player's controllerType, the controllerN label and keyboardPlayer, and picks a
    /// scheme. With a saved keyboard scheme and debug mode off, the session's player1Controller
    /// decides everything and playerScheme is not consulted. The reset flag chooses the default
    /// template instead of the saved copy.
    /// </summary>
    public void ChangeKeys(int playerNum, string playerScheme, bool reset)
    {
        string give;
        give = string.Empty;

        ControllerScheme scheme;

        give = string.Empty;

        scheme = TransferToMyScheme(keyboard);
        if (gc.sessionDataBig.player1Keyboard != null && !gc.debugMode)
        {
            if (playerNum == 1)
            {

                // Player 1 on keyboard becomes keyboardPlayer and takes the saved or default
                // keyboard scheme. On gamepad, keyboardPlayer is cleared and the player takes the
                // first gamepad scheme.
                if (gc.sessionDataBig.player1Controller == "Keyboard")
                {
                    player[0].controllerType = "Keyboard";
                    controller1 = "Keyboard";

                    keyboardPlayer = player[0];

                    if (reset)
                    {
                        scheme = TransferToMyScheme(keyboard);
                    }
                    else
                    {
                        scheme = TransferToMyScheme(gc.sessionDataBig.player1Keyboard);
                    }
                }
                else if (gc.sessionDataBig.player1Controller == "Gamepad")
                {
                    player[0].controllerType = "Gamepad";
                    controller1 = "Xbox";

                    keyboardPlayer = null;
                    

                    if (reset)
                    {
                        scheme = TransferToMyScheme(xbox1);
                    }
                    else
                    {
                        scheme = TransferToMyScheme(gc.sessionDataBig.player1Gamepad);
                    }
                }
            }
            else if (playerNum == 2)
            {
                // Players 2–4 are always labelled gamepad. The null checks allow this to run for
                // slots whose agent does not exist in the current mode.
                if (player[1] != null)
                {
                    player[1].controllerType = "Gamepad";
                }
                controller2 = "Xbox";

                
                // Gamepad schemes shift down by one when player 1 is on keyboard. For example,
                // player 3 then gets the second gamepad scheme (xbox2 or player2Gamepad) instead
                // of the third.
                if (gc.sessionDataBig.player1Controller == "Keyboard")
                {
                    if (reset)
                    {
                        scheme = TransferToMyScheme(xbox1);
                    }
                    else
                    {
                        scheme = TransferToMyScheme(gc.sessionDataBig.player1Gamepad);
                    }
                }
                else
                { 
                    if (reset)
                    {
                        scheme = TransferToMyScheme(xbox2);
                    }
                    else
                    {
                        scheme = TransferToMyScheme(gc.sessionDataBig.player2Gamepad);
                    }
                }
            }
            else if (playerNum == 3)
            {
                if (player[2] != null)
                {
                    player[2].controllerType = "Gamepad";
                }
                controller3 = "Xbox";

                
                if (gc.sessionDataBig.player1Controller == "Keyboard")
                {
                    if (reset)
                    {
                        scheme = TransferToMyScheme(xbox2);
                    }
                    else
                    {
                        scheme = TransferToMyScheme(gc.sessionDataBig.player2Gamepad);
                    }
                }
                else
                {
                    if (reset)
                    {
                        scheme = TransferToMyScheme(xbox3);
                    }
                    else
                    {
                        scheme = TransferToMyScheme(gc.sessionDataBig.player3Gamepad);
                    }
                }
            }
            else if (playerNum == 4)
            {
                if (player[3] != null)
                {
                    player[3].controllerType = "Gamepad";
                }
                controller4 = "Xbox";

                
                if (gc.sessionDataBig.player1Controller == "Keyboard")
                {
                    if (reset)
                    {
                        scheme = TransferToMyScheme(xbox3);
                    }
                    else
                    {
                        scheme = TransferToMyScheme(gc.sessionDataBig.player3Gamepad);
                    }
                }
                else
                {
                    if (reset)
                    {
                        scheme = TransferToMyScheme(xbox4);
                    }
                    else
                    {
                        scheme = TransferToMyScheme(gc.sessionDataBig.player4Gamepad);
                    }
                }
            }
        }
        else
        {
            // The fallback used in debug mode or before a keyboard scheme is saved. It picks the
            // scheme object from playerScheme and, for players 2–4, from whether controller1 is
            // already "Xbox", with the same one-down shift.
            if (playerScheme == "Xbox")
            {
                if (playerNum == 1)
                {
                    scheme = xbox1;
                }

                if (playerNum == 2)
                {
                    if (controller1 == "Xbox")
                    {
                        scheme = xbox2;
                    }
                    else
                    {
                        scheme = xbox1;
                    }
                }
                else if (playerNum == 3)
                {
                    if (controller1 == "Xbox")
                    {
                        scheme = xbox3;
                    }
                    else
                    {
                        scheme = xbox2;
                    }
                }
                else if (playerNum == 4)
                {
                    if (controller1 == "Xbox")
                    {
                        scheme = xbox4;
                    }
                    else
                    {
                        scheme = xbox3;
                    }
                }
            }
            else if (playerScheme == "Keyboard")
            {
                scheme = keyboard;
            }



            // Reference equality against the template fields decides the labels. For example,
            // playerScheme "Keyboard" for player 2 makes player[1] the keyboardPlayer.
            if (scheme == keyboard)
            {
                if (playerNum == 1)
                {
                    controller1 = "Keyboard";
                    player[0].controllerType = "Keyboard";

                    keyboardPlayer = player[0];
                }
                else if (playerNum == 2)
                {
                    controller2 = "Keyboard";
                    player[1].controllerType = "Keyboard";

                    keyboardPlayer = player[1];
                }
            }
            else if (scheme == xbox1 || scheme == xbox2 || scheme == xbox3 || scheme == xbox4)
            {
                if (playerNum == 1)
                {
                    controller1 = "Xbox";
                    player[0].controllerType = "Gamepad";
                }
                else if (playerNum == 2)
                {
                    controller2 = "Xbox";
                    player[1].controllerType = "Gamepad";
                }
                else if (playerNum == 3)
                {
                    controller3 = "Xbox";
                    player[2].controllerType = "Gamepad";
                }
                else if (playerNum == 4)
                {
                    controller4 = "Xbox";
                    player[3].controllerType = "Gamepad";
                }
            }
        }
    }

    /// <summary>
    /// The bool form always targets slot 0 and maps true to 1 and false to 0.
    /// </summary>
    public void SetCantPressGameplayButtons(string myType, bool cantPress)
    {
        SetCantPressGameplayButtons(myType, cantPress ? 1 : 0, 0);
    }

    /// <summary>
    /// Stores myStatus in the array named by myType for the given slot. Reason types also rebuild
    /// the combined P flag; "Gameplay" and "Menu" write P or PB directly; "All" sets the global
    /// cantPressButtons. An unknown type changes nothing.
    /// </summary>
    public void SetCantPressGameplayButtons(string myType, int myStatus, int playerNum = 0)
    {
        bool yesSet;
        yesSet = false;

        switch (myType)
        {
            case "Dead":
                cantPressGameplayButtonsDead[playerNum] = myStatus;
                yesSet = true;
                break;
            case "Frozen":
                cantPressGameplayButtonsFrozen[playerNum] = myStatus;
                yesSet = true;
                break;
            case "Enraged":
                cantPressGameplayButtonsEnraged[playerNum] = myStatus;
                yesSet = true;
                break;
            case "Dizzy":
                cantPressGameplayButtonsDizzy[playerNum] = myStatus;
                yesSet = true;
                break;
            case "DizzyB":
                cantPressGameplayButtonsDizzyB[playerNum] = myStatus;
                yesSet = true;
                break;
            case "Electrocuted":
                cantPressGameplayButtonsElectrocuted[playerNum] = myStatus;
                yesSet = true;
                break;
            case "Bite":
                cantPressGameplayButtonsBite[playerNum] = myStatus;
                yesSet = true;
                break;
            case "Teleport":
                cantPressGameplayButtonsTeleport[playerNum] = myStatus;
                yesSet = true;
                break;
            case "Trip":
                cantPressGameplayButtonsTrip[playerNum] = myStatus;
                yesSet = true;
                break;
            case "Jump":
                cantPressGameplayButtonsJump[playerNum] = myStatus;
                yesSet = true;
                break;
            case "FellInHole":
                cantPressGameplayButtonsFellInHole[playerNum] = myStatus;
                yesSet = true;
                break;
            case "Charge":
                cantPressGameplayButtonsCharge[playerNum] = myStatus;
                yesSet = true;
                break;
            case "Cinematics":
                cantPressGameplayButtonsCinematics[playerNum] = myStatus;
                yesSet = true;
                break;
            case "Chatlog":
                cantPressGameplayButtonsChatlog[playerNum] = myStatus;
                yesSet = true;
                break;
            case "Attract":
                cantPressGameplayButtonsAttract[playerNum] = myStatus;
                yesSet = true;
                break;
            case "Gameplay":
                cantPressGameplayButtonsP[playerNum] = myStatus;
                break;
            case "Menu":
                cantPressGameplayButtonsPB[playerNum] = myStatus;
                break;
            case "All":
                if (myStatus == 0)
                {
                    cantPressButtons = false;
                }
                else
                {
                    cantPressButtons = true;
                }
                break;
        }

        // The P flag becomes 1 if any reason array holds exactly 1 for this slot. For example,
        // setting "Frozen" to 0 while "Dizzy" is still 1 leaves P at 1. A direct "Gameplay" write
        // is overwritten the next time any reason changes.
        if (yesSet)
        {
            cantPressGameplayButtonsP[playerNum] = 0;

            if (cantPressGameplayButtonsDead[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
            if (cantPressGameplayButtonsFrozen[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
            if (cantPressGameplayButtonsEnraged[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
            if (cantPressGameplayButtonsDizzy[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
            if (cantPressGameplayButtonsDizzyB[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
            if (cantPressGameplayButtonsElectrocuted[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
            if (cantPressGameplayButtonsBite[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
            if (cantPressGameplayButtonsTeleport[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
            if (cantPressGameplayButtonsTrip[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
            if (cantPressGameplayButtonsJump[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
            if (cantPressGameplayButtonsFellInHole[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
            if (cantPressGameplayButtonsCharge[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
            if (cantPressGameplayButtonsCinematics[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
            if (cantPressGameplayButtonsChatlog[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
            if (cantPressGameplayButtonsAttract[playerNum] == 1)
            {
                cantPressGameplayButtonsP[playerNum] = 1;
            }
        }
    }

    /// <summary>
    /// Clears every reason array and the P and PB flags for each index up to playerAgentList.Count.
    /// The global cantPressButtons and cantPressGameplayButtons are left unchanged.
    /// </summary>
    public void SetCanPressAllButtons()
    {
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            cantPressGameplayButtonsDead[i] = 0;
            cantPressGameplayButtonsFrozen[i] = 0;
            cantPressGameplayButtonsEnraged[i] = 0;
            cantPressGameplayButtonsDizzy[i] = 0;
            cantPressGameplayButtonsDizzyB[i] = 0;
            cantPressGameplayButtonsElectrocuted[i] = 0;
            cantPressGameplayButtonsBite[i] = 0;
            cantPressGameplayButtonsTeleport[i] = 0;
            cantPressGameplayButtonsTrip[i] = 0;
            cantPressGameplayButtonsJump[i] = 0;
            cantPressGameplayButtonsFellInHole[i] = 0;
            cantPressGameplayButtonsCharge[i] = 0;
            cantPressGameplayButtonsCinematics[i] = 0;
            cantPressGameplayButtonsChatlog[i] = 0;
            cantPressGameplayButtonsAttract[i] = 0;
            cantPressGameplayButtonsP[i] = 0;
            cantPressGameplayButtonsPB[i] = 0;
        }
    }

    /// <summary>
    /// Runs three loops over slots: gather input into flags, handle continue/restart prompts, then
    /// dispatch the flags and clear them. The whole method is skipped during level transitions, so
    /// flags set just before a transition remain set until it ends.
    /// </summary>
    void Update()
    {
        if (gc.levelTransitioning)
        {
            return;
        }

        // Chat for slot 0 is read through Rewired when player 1 uses the keyboard, and through the
        // legacy "Chat" button otherwise.
        if (player.Length > 0)
        {
            if (player[0].controllerType == "Keyboard")
            {
                if (rewiredPlayer[0].GetButtonDown(chatStr[0]))
                {
                    pressedChat[0] = true;
                }
            }
            else
            {
                if (Input.GetButtonDown("Chat"))
                {
                    pressedChat[0] = true;
                }
            }


            // While chatting, the legacy Menu button is still read, even if cantPressButtons is
            // set, so the chat can be left.
            if (gc.chatLog.chatting)
            {
                if (Input.GetButtonDown("Menu"))
                {
                    pressedMenu[0] = true;
                }
            }
        }

        // The gather section needs input unlocked and the level not finished; the finished-level
        // branch below handles menus separately.
        if (!cantPressButtons && !gc.finishedLevel)
        {
            if (Input.GetButtonDown("Menu"))
            {
                pressedMenu[0] = true;
            }
            // Any key resets the demo inactivity timer.
            if (Input.anyKeyDown)
            {
                timeUntilTimeout = 0;
            }

            if (Input.GetKeyDown("r"))
            {
                pressedR = true;
            }

            // Debug keys F1–F12, then Keypad7, Keypad8, Keypad9 and KeypadPlus, set curLevel and
            // curLevelEndless to 0–15 in that order and call NextLevel. Only the first key in the
            // chain that is down this frame acts.
            if (gc.debugControls)
            {
                if (Input.GetKeyDown(KeyCode.F1))
                {
                    gc.sessionDataBig.curLevel = 0;
                    gc.sessionDataBig.curLevelEndless = 0;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.F2))
                {
                    gc.sessionDataBig.curLevel = 1;
                    gc.sessionDataBig.curLevelEndless = 1;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.F3))
                {
                    gc.sessionDataBig.curLevel = 2;
                    gc.sessionDataBig.curLevelEndless = 2;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.F4))
                {
                    gc.sessionDataBig.curLevel = 3;
                    gc.sessionDataBig.curLevelEndless = 3;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.F5))
                {
                    gc.sessionDataBig.curLevel = 4;
                    gc.sessionDataBig.curLevelEndless = 4;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.F6))
                {
                    gc.sessionDataBig.curLevel = 5;
                    gc.sessionDataBig.curLevelEndless = 5;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.F7))
                {
                    gc.sessionDataBig.curLevel = 6;
                    gc.sessionDataBig.curLevelEndless = 6;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.F8))
                {
                    gc.sessionDataBig.curLevel = 7;
                    gc.sessionDataBig.curLevelEndless = 7;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.F9))
                {
                    gc.sessionDataBig.curLevel = 8;
                    gc.sessionDataBig.curLevelEndless = 8;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.F10))
                {
                    gc.sessionDataBig.curLevel = 9;
                    gc.sessionDataBig.curLevelEndless = 9;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.F11))
                {
                    gc.sessionDataBig.curLevel = 10;
                    gc.sessionDataBig.curLevelEndless = 10;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.F12))
                {
                    gc.sessionDataBig.curLevel = 11;
                    gc.sessionDataBig.curLevelEndless = 11;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.Keypad7))
                {
                    gc.sessionDataBig.curLevel = 12;
                    gc.sessionDataBig.curLevelEndless = 12;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.Keypad8))
                {
                    gc.sessionDataBig.curLevel = 13;
                    gc.sessionDataBig.curLevelEndless = 13;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.Keypad9))
                {
                    gc.sessionDataBig.curLevel = 14;
                    gc.sessionDataBig.curLevelEndless = 14;
                    gc.loadLevel.NextLevel();
                }
                else if (Input.GetKeyDown(KeyCode.KeypadPlus))
                {
                    gc.sessionDataBig.curLevel = 15;
                    gc.sessionDataBig.curLevelEndless = 15;
                    gc.loadLevel.NextLevel();
                }
            }

            if (gc.demoMode)
            {
                // These three keys are read with GetKey, so the toggle is checked on every frame
                // they are all held, not only on the frame they go down.
                if (Input.GetKey("m") && Input.GetKey("l") && Input.GetKey("i"))
                {
                    if (!gc.sessionDataBig.extraLifeMode)
                    {
                        gc.sessionDataBig.extraLifeMode = true;
                        Debug.Log("Extra Life Mode On");
                        gc.loadLevel.LoadScene("BetweenLevels");
                    }
                    else
                    {
                        gc.sessionDataBig.extraLifeMode = false;
                        Debug.Log("Extra Life Mode Off");
                        gc.loadLevel.LoadScene("BetweenLevels");
                    }
                }

                // The period and comma keys step the music volume by 10, changing it only while it
                // is below 100 or above 0. For example, 90 becomes 100 and stops there. The value
                // is copied to gc.musicVolume and applied through the audio handler.
                if (Input.GetKeyDown("."))
                {
                    if (gc.sessionDataBig.musicVolume < 100)
                    {
                        gc.sessionDataBig.musicVolume += 10;
                    }

                    Debug.Log("Music Vol: " + gc.sessionDataBig.musicVolume);
                    gc.musicVolume = gc.sessionDataBig.musicVolume;
                    gc.audioHandler.SetMusicVol();
                }
                if (Input.GetKeyDown(","))
                {
                    if (gc.sessionDataBig.musicVolume > 0)
                    {
                        gc.sessionDataBig.musicVolume -= 10;
                    }
                    Debug.Log("Music Vol: " + gc.sessionDataBig.musicVolume);
                    gc.musicVolume = gc.sessionDataBig.musicVolume;
                    gc.audioHandler.SetMusicVol();
                }

            }

            // The gather loop uses the same active-slot test as RealStart, so mainGUI[i] and the
            // other references are filled for every slot it touches.
            for (int i = 0; i < players; i++)
            {
                if (i == 0 || (gc.coopMode && i <= 1) || gc.fourPlayerMode)
                {
                    string append;
                    append = string.Empty;

                    if (i > 0)
                    {
                        append += i + 1;
                    }

                    // In demo mode any Rewired button also resets the timeout, and in four-player
                    // mode it also refills that player's arcade time-out from its standard value.
                    if (gc.demoMode && rewiredPlayer[i].GetAnyButtonDown())
                    {
                        timeUntilTimeout = 0;

                        if (gc.fourPlayerMode && gc.demoMode)
                        {
                            player[i].mainGUI.arcadeGUIScript.gameTimeOut = player[i].mainGUI.arcadeGUIScript.gameTimeOutStandard;
                        }
                    }

                    // Gamepad slots read the menu action and the raw movement axes. Keyboard slots
                    // clear and re-read the four movement keys, so releasing a key clears its flag
                    // on the same frame.
                    if (player[i].controllerType != "Keyboard")
                    {
                        if (rewiredPlayer[i].GetButtonDown(menuJStr[i]))
                        {
                            pressedMenu[i] = true;
                        }

                        heldAxisX[i] = rewiredPlayer[i].GetAxis("MoveXJ");
                        heldAxisY[i] = rewiredPlayer[i].GetAxis("MoveYJ");
                    }
                    else
                    {
                        heldLeftK[i] = false;
                        heldRightK[i] = false;
                        heldUpK[i] = false;
                        heldDownK[i] = false;

                        if (rewiredPlayer[i].GetButton("MoveLeftK"))
                        {
                            heldLeftK[i] = true;
                        }
                        if (rewiredPlayer[i].GetButton("MoveRightK"))
                        {
                            heldRightK[i] = true;
                        }
                        if (rewiredPlayer[i].GetButton("MoveUpK"))
                        {
                            heldUpK[i] = true;
                        }
                        if (rewiredPlayer[i].GetButton("MoveDownK"))
                        {
                            heldDownK[i] = true;
                        }
                    }


                    // Full gameplay reads need the player alive, not fallen in a hole, no menu
                    // open, and both block flags at 0. Otherwise the else branch below allows only
                    // a smaller set.
                    if (!player[i].dead && !player[i].FellInHole() && !gc.mainGUI.menuGUI.onMenu && cantPressGameplayButtonsP[i] == 0 && cantPressGameplayButtonsPB[i] == 0)
                    {
                        if (rewiredPlayer[i].GetButtonDown(item1Str[i]))
                        {
                            pressedItem1[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(item2Str[i]))
                        {
                            pressedItem2[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(item3Str[i]))
                        {
                            pressedItem3[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(item4Str[i]))
                        {
                            pressedItem4[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(item5Str[i]))
                        {
                            pressedItem5[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(attackStr[i]))
                        {
                            pressedAttack[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonUp(attackStr[i]))
                        {
                            releasedAttack[i] = true;
                        }
                        if (rewiredPlayer[i].GetButton(attackStr[i]))
                        {
                            heldAttack[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(cancelStr[i]))
                        {
                            pressedCancel[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonUp(cancelStr[i]))
                        {
                            releasedCancel[i] = true;
                        }
                        if (rewiredPlayer[i].GetButton(cancelStr[i]))
                        {
                            heldCancel[i] = true;
                        }

                        if (rewiredPlayer[i].GetButtonDown(specialAbilityStr[i]))
                        {
                            pressedSpecialAbility[i] = true;
                        }

                        if (rewiredPlayer[i].GetButtonUp(specialAbilityStr[i]))
                        {
                            releasedSpecialAbility[i] = true;
                        }
                        if (rewiredPlayer[i].GetButton(specialAbilityStr[i]))
                        {
                            heldSpecialAbility[i] = true;
                        }
                        // Once neither special ability nor attack is held, the flag that swallowed
                        // an attack press on the interface is cleared, so the next press counts as
                        // gameplay input again.
                        if (!rewiredPlayer[i].GetButton(specialAbilityStr[i]) && !rewiredPlayer[i].GetButton(attackStr[i]))
                        {
                            mainGUI[i].invInterface.justPressedAttackOnInterface = false;
                        }

                        if (rewiredPlayer[i].GetButtonDown(interactStr[i]))
                        {
                            pressedInteract[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonUp(interactStr[i]))
                        {
                            releasedInteract[i] = true;
                        }
                        if (rewiredPlayer[i].GetButton(interactStr[i]))
                        {
                            heldInteract[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(inventoryStr[i]))
                        {
                            pressedInventory[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(questsStr[i]))
                        {
                            pressedQuests[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonUp(questsStr[i]))
                        {
                            releasedQuests[i] = true;
                        }
                        if (rewiredPlayer[i].GetButton(questsStr[i]))
                        {
                            heldQuests[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(chatAStr[i]))
                        {
                            pressedChatA[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(statsStr[i]))
                        {
                            pressedStats[i] = true;
                        }
                        // keyCheck applies the extra lock and interface checks and may report a
                        // gamepad trigger edge. The plain button-down on the same action is the
                        // fallback.
                        if (keyCheck(buttonType.UseHealth, player[i]))
                        {
                            pressedUseHealth[i] = true;
                        }
                        else if (rewiredPlayer[i].GetButtonDown(useHealthStr[i]))
                        {
                            pressedUseHealth[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(selectUpStr[i]))
                        {
                            pressedSelectUp[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(selectDownStr[i]))
                        {
                            pressedSelectDown[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(selectLeftStr[i]))
                        {
                            pressedSelectLeft[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(selectRightStr[i]))
                        {
                            pressedSelectRight[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(selectNextStr[i]))
                        {
                            pressedSelectNext[i] = true;
                        }
                        if (rewiredPlayer[i].GetButtonDown(selectPrevStr[i]))
                        {
                            pressedSelectPrev[i] = true;
                        }

                        // Slot 0 alone feeds the global modifier, extra-info and
                        // teleport-to-objective flags.
                        if (i == 0)
                        {
                            if (rewiredPlayer[0].GetButton("ModifierK"))
                            {
                                pressedShift = true;
                            }
                            if (rewiredPlayer[0].GetButton("ExtraInfo"))
                            {
                                pressedExtraInfo = true;
                            }
                            if (rewiredPlayer[0].GetButtonDown("TeleportToObjective"))
                            {
                                pressedTeleportToObjective = true;
                            }
                        }

                        if (gc.debugControls && !gc.levelEditing)
                        {
                            if (Input.GetButtonDown("Teleport"))
                            {
                                pressedTeleport = true;
                            }
                            if (Input.GetButtonDown("Teleport2"))
                            {
                                pressedTeleport2 = true;
                            }
                            if (Input.GetButtonDown("ZoomIn"))
                            {
                                pressedZoomIn = true;
                            }
                            if (Input.GetButtonDown("ZoomOut"))
                            {
                                pressedZoomOut = true;
                            }
                            if (Input.GetButtonDown("Pause"))
                            {
                                pressedPause = true;
                            }
                            if (Input.GetButtonDown("SlowMo1"))
                            {
                                pressedSlowMo1 = true;
                            }
                            if (Input.GetButtonDown("SlowMo2"))
                            {
                                pressedSlowMo2 = true;
                            }
                            if (Input.GetButtonDown("Invincible"))
                            {
                                pressedInvincible = true;
                            }
                            if (Input.GetButtonDown("InterfaceOff"))
                            {
                                pressedInterfaceOff = true;
                            }
                            if (Input.GetButtonDown("NextLevel"))
                            {
                                pressedNextLevel = true;
                            }
                            if (Input.GetButtonDown("IncreaseMusicVol"))
                            {
                                pressedIncreaseMusicVol = true;
                            }
                            if (Input.GetButtonDown("DecreaseMusicVol"))
                            {
                                pressedDecreaseMusicVol = true;
                            }

                            // On console builds the Rewired NextLevel action skips the level
                            // directly instead of going through the pressedNextLevel flag.
                            if (rewiredPlayer[0].GetButtonDown("NextLevel") && gc.consoleVersion)
                            {
                                gc.loadLevel.NextLevel();
                            }

                        }

                        // A keyboard slot first lets the inventory, the world GUI and each slot
                        // claim the right click. Any claim latches rightClickSuccess, which the
                        // fallback below checks.
                        if (player[i].controllerType == "Keyboard")
                        {
                            if (invInterface[i].RightClickInvInterface())
                            {
                                if (!rightClickSuccess)
                                {
                                    rightClickSuccess = true;
                                }
                            }

                            if (worldSpaceGUI[i].RightClickWorldSpaceGUI())
                            {
                                if (!rightClickSuccess)
                                {
                                    rightClickSuccess = true;
                                }
                            }

                            foreach (InvSlot slot in invInterface[i].Slots)
                            {
                                if (slot.isActiveAndEnabled)
                                {
                                    int sortSlot;
                                    sortSlot = -1;
                                    // Shift plus a number key while hovering a slot moves that
                                    // item to toolbar position playerInvSlots + n - 1 and clears
                                    // the number flag, so the toolbar item is not also used this
                                    // frame. For example, Shift+3 over slot 7 calls
                                    // MoveItemToToolbarSlot(7, playerInvSlots + 2).
                                    if (pressedItem1[i] && pressedShift && slot.overSlot)
                                    {
                                        pressedItem1[i] = false;
                                        sortSlot = 0;
                                    }
                                    if (pressedItem2[i] && pressedShift && slot.overSlot)
                                    {
                                        pressedItem2[i] = false;
                                        sortSlot = 1;
                                    }
                                    if (pressedItem3[i] && pressedShift && slot.overSlot)
                                    {
                                        pressedItem3[i] = false;
                                        sortSlot = 2;
                                    }
                                    if (pressedItem4[i] && pressedShift && slot.overSlot)
                                    {
                                        pressedItem4[i] = false;
                                        sortSlot = 3;
                                    }
                                    if (pressedItem5[i] && pressedShift && slot.overSlot)
                                    {
                                        pressedItem5[i] = false;
                                        sortSlot = 4;
                                    }

                                    if (sortSlot != -1)
                                    {
                                        // Items in chest, NPC chest and use-on slots cannot be
                                        // sent to the toolbar, and in four-player mode a GUI
                                        // flagged fourPlayerNoToolbar refuses too.
                                        if (slot.slotType != "Chest" && slot.slotType != "NPCChest" && slot.slotType != "UseOn")
                                        {
                                            if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
                                            {
                                                slot.database.MoveItemToToolbarSlot(slot.slotNumber, slot.database.playerInvSlots + sortSlot);
                                                StartCoroutine(invInterface[i].SwitchTooltip(slot));
                                            }

                                        }
                                    }

                                    if (slot.rightClickSlot())
                                    {
                                        if (!rightClickSuccess)
                                        {
                                            rightClickSuccess = true;
                                        }
                                    }
                                }
                            }

                            
                            // A right click that nothing claimed, or any right click while this
                            // GUI has the quest sheet open, closes open panels and stops the
                            // current interaction. The cooldown inside mouseButtonDown stops a
                            // quick second click from doing it again.
                            if (mouseButtonDown(1) && !cantRightClick)
                            {
                                if ((!mainGUI[i].overInterface && !worldSpaceGUI[i].overInterface && !rightClickSuccess) || mainGUI[i].openedQuestSheet)
                                {
                                    // If the quest sheet belongs to some player, only player 1 may
                                    // close it this way; otherwise each open panel is closed and
                                    // justPressedAttackOnInterface is set so the same click does
                                    // not attack.
                                    if (gc.mainGUI.questSheetScript.openedByPlayer != null)
                                    {

                                        if (gc.mainGUI.questSheetScript.openedByPlayer == gc.playerAgent)
                                        {
                                            if (mainGUI[i].openedQuestSheet)
                                            {
                                                mainGUI[i].invInterface.justPressedAttackOnInterface = true;
                                                mainGUI[i].HideQuestSheet();                                                
                                            }

                                            if (player[i].interactionHelper.interactionObject != null)
                                            {
                                                // The interaction target's PlayfieldObject may sit
                                                // on the parent or the grandparent. A missing
                                                // component or parent throws, and the catch tries
                                                // the next place up.
                                                try
                                                {
                                                    player[i].interactionHelper.interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
                                                }
                                                catch
                                                {
                                                    player[i].interactionHelper.interactionObject.transform.parent.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (mainGUI[i].openedInventory)
                                        {
                                            mainGUI[i].invInterface.justPressedAttackOnInterface = true;
                                            mainGUI[i].HideInventory();                                            
                                        }
                                        if (mainGUI[i].openedCharacterSheet)
                                        {
                                            mainGUI[i].invInterface.justPressedAttackOnInterface = true;
                                            mainGUI[i].HideCharacterSheet();
                                        }
                                        if (mainGUI[i].openedBigImage)
                                        {
                                            mainGUI[i].invInterface.justPressedAttackOnInterface = true;
                                            mainGUI[i].HideBigImage();
                                        }
                                        if (mainGUI[i].openedSetSeed)
                                        {
                                            mainGUI[i].invInterface.justPressedAttackOnInterface = true;
                                            mainGUI[i].HideSetSeed();
                                        }
                                        if (player[i].interactionHelper.interactionObject != null)
                                        {
                                            try
                                            {
                                                player[i].interactionHelper.interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    player[i].interactionHelper.interactionObject.transform.parent.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
                                                }
                                                catch
                                                {
                                                    player[i].interactionHelper.interactionObject.GetComponent<PlayfieldObject>().StopInteraction();
                                                }
                                            }
                                        }

                                    }
                                }
                            }

                        }
                        else
                        {
                            // For gamepad slots, a D-pad press over a hovered slot picks toolbar
                            // position 0–3 (up, left, right, down) and zeroes the matching
                            // face-button timer (Y, X, B, A). Those are the same pairings the
                            // dispatch loop uses to operate toolbar items.
                            foreach (InvSlot slot in invInterface[i].Slots)
                            {
                                if (slot.isActiveAndEnabled)
                                {
                                    int sortSlot;
                                    sortSlot = -1;
                                    if (slot.overSlot && rewiredPlayer[i].GetButtonDown(selectUpStr[i]))
                                    {
                                        sortSlot = 0;
                                        heldItemYTime[i] = 0;
                                    }
                                    if (slot.overSlot && rewiredPlayer[i].GetButtonDown(selectLeftStr[i]))
                                    {
                                        sortSlot = 1;
                                        heldItemXTime[i] = 0;
                                    }
                                    if (slot.overSlot && rewiredPlayer[i].GetButtonDown(selectRightStr[i]))
                                    {
                                        sortSlot = 2;
                                        heldItemBTime[i] = 0;
                                    }
                                    if (slot.overSlot && rewiredPlayer[i].GetButtonDown(selectDownStr[i]))
                                    {
                                        sortSlot = 3;
                                        heldItemATime[i] = 0;
                                    }
                                    if (sortSlot != -1)
                                    {
                                        // A gamepad move to the toolbar also needs the inventory
                                        // open and not transparent, and it sets justMovedToToolbar
                                        // so the face-button dispatch skips this frame.
                                        if (slot.slotType != "Chest" && slot.slotType != "NPCChest" && slot.slotType != "UseOn" && mainGUI[i].openedInventory && !mainGUI[i].invInterface.transparentInventory)
                                        {
                                            if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
                                            {
                                                slot.database.MoveItemToToolbarSlot(slot.slotNumber, slot.database.playerInvSlots + sortSlot);
                                                StartCoroutine(invInterface[i].SwitchTooltip(slot));
                                                justMovedToToolbar[i] = true;
                                            }
                                        }
                                    }
                                    slot.rightClickSlot();
                                }
                            }
                        }




                    }
                    else
                    {
                        // When the full gameplay reads are blocked, a special ability still being
                        // held is released first, so status effects are not left in the held
                        // state.
                        if (pressedSpecialAbilityTime[i] > 0)
                        {
                            pressedSpecialAbilityTime[i] = 0;

                            player[i].statusEffects.ReleasedSpecialAbility();
                        }

                        // While only the gameplay flag P blocks input, and no cinematic or chat is
                        // active, interact, stats and extra info are still read.
                        if (!player[i].dead && !player[i].FellInHole() && !gc.mainGUI.menuGUI.onMenu && cantPressGameplayButtonsPB[i] == 0 && !gc.cinematic && !gc.chatLog.chatting)
                        {
                            if (i == 0 && rewiredPlayer[0].GetButton("ExtraInfo"))
                            {
                                pressedExtraInfo = true;
                            }

                            if (rewiredPlayer[i].GetButtonDown(interactStr[i]))
                            {
                                pressedInteract[i] = true;
                            }
                            if (rewiredPlayer[i].GetButtonUp(interactStr[i]))
                            {
                                releasedInteract[i] = true;
                            }
                            if (rewiredPlayer[i].GetButton(interactStr[i]))
                            {
                                heldInteract[i] = true;
                            }

                            if (rewiredPlayer[i].GetButtonDown(statsStr[i]))
                            {
                                pressedStats[i] = true;
                            }
                        }
                    }

                    // Right-click prevention on the inventory interface lasts one frame and is
                    // cleared for every active slot here.
                    invInterface[i].preventRightClicks = false;
                }
            }

            //Demo Mode quit after too long of inactivity
            if (gc.demoMode)
            {
                // Dividing the scaled deltaTime by timeScale gives roughly real seconds. For
                // example, at timeScale 0.5 a frame with deltaTime 0.008 adds 0.016. While the
                // game is paused the timer does not advance at all.
                if (Time.timeScale != 0)
                {
                    timeUntilTimeout += Time.deltaTime * (1 / Time.timeScale);
                }

                // After 90 seconds without input the demo restarts, except on "Attract" levels.
                if (timeUntilTimeout >= 90 && gc.levelType != "Attract")
                {
                    gc.loadLevel.RestartGame(201);
                }
            }

        }

        //Level is beat, player is viewing stats, etc.
        if (gc.finishedLevel)
        {
            // Once a level is finished, the menu opens only when no level switch, restart or quit
            // is under way, and not on the frame a menu was just closed.
            if (!gc.loadLevel.switchingLevel && !gc.loadLevel.restartingGame && !gc.loadLevel.quittingToMainMenu)
            {
                if (Input.GetButtonDown("Menu"))
                {
                    if (!gc.playerAgent.mainGUI.invInterface.justClosedMainMenu && !gc.mainGUI.menuGUI.gameObject.activeSelf)
                    {
                        gc.mainGUI.ShowMainMenu();
                    }
                }

                for (int i = 0; i < players; i++)
                {
                    if (rewiredPlayer[i].GetButtonDown(menuJStr[i]))
                    {
                        if (!gc.playerAgent.mainGUI.invInterface.justClosedMainMenu && !gc.mainGUI.menuGUI.gameObject.activeSelf)
                        {
                            gc.mainGUI.ShowMainMenu();
                        }
                    }
                }
            }

            // A menu flagged onMenu whose object is already inactive is finished off with the
            // ClosingMenu coroutine, unless multiplayer just opened or closed it.
            if (!gc.multiplayerMode || !gc.mainGUI.justOpenedClosedMenuMult)
            {
                if (!gc.mainGUI.menuGUI.gameObject.activeSelf && gc.mainGUI.menuGUI.onMenu && !gc.mainGUI.closingMenu)
                {
                    StartCoroutine(gc.mainGUI.ClosingMenu());
                }
            }
        }

        //Check to see if player clicked a key that should only be checked during the game loop
        for (int i = 0; i < players; i++)
        {
            if (i == 0 || (gc.coopMode && i <= 1) || gc.fourPlayerMode)
            {
                string append;
                append = string.Empty;

                if (i > 0)
                {
                    append += i + 1;
                }

                // The submit actions advance whatever end-of-run screen applies, checked in order:
                // dismiss a win message, continue from the stats screen, or handle a death in
                // single, co-op or four-player mode.
                if (rewiredPlayer[i].GetButtonDown("UISubmit") || rewiredPlayer[i].GetButtonDown("UISubmit2"))
                {
                    if (!gc.mainGUI.openedCharacterSelect && !gc.mainGUI.menuGUI.onMenu && !gc.chatLog.chatting)
                    {
                        if (gc.mainGUI.questNotification.showingWinMessage)
                        {
                            if (gc.mainGUI.openedBigMessage)
                            {
                                gc.mainGUI.questNotification.showingWinMessage = false;
                                gc.mainGUI.HideBigMessage();
                            }
                        }
                        else if (gc.finishedLevel)
                        {
                            // The stats screen that advances is the one belonging to the slot that
                            // pressed submit.
                            player[i].mainGUI.statsScreenScript.Continue();
                        }
                        else if (player[0].dead && !player[0].fakeDead && !gc.coopMode && !gc.fourPlayerMode && gc.mainGUI.questNotification.deathAnimationComplete)
                        {
                            // Single-player death in demo mode hides the notification and stats
                            // screens by zeroing their alpha and returns to the main menu. Outside
                            // demo, a daily run restarts, spare continues resume the game (server
                            // player only), and otherwise character select opens.
                            if (gc.demoMode)
                            {
                                gc.mainGUI.questNotification.GetComponent<CanvasGroup>().alpha = 0;

                                gc.playerAgent.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;
                                if (gc.coopMode)
                                {
                                    gc.playerAgent2.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;
                                }
                                if (gc.fourPlayerMode)
                                {
                                    gc.playerAgent2.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;
                                    gc.playerAgent3.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;
                                    gc.playerAgent4.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;
                                }

                                gc.worldSpaceGUI.HideEverything();

                                gc.mainGUI.ShowMainMenu();
                            }
                            else
                            {
                                if (gc.sessionDataBig.dailyRun)
                                {

                                    gc.loadLevel.RestartGame(1);
                                }

                                else if (gc.mainGUI.questNotification.continues > 0)
                                {

                                    if (gc.serverPlayer)
                                    {
                                        gc.loadLevel.ContinueGame();
                                    }
                                }
                                else
                                {
                                    if (mainGUI[i].openedCharacterSelect)
                                    {
                                        gc.mainGUI.HideCharacterSelect();
                                    }
                                    gc.mainGUI.ShowCharacterSelect();
                                }
                            }


                        }
                        else if (gc.coopMode)
                        {
                            // In co-op the death screen advances only when both players are dead
                            // (not fake-dead) or ghosts, and only after the death animation has
                            // completed.
                            if ((player[0].dead && !player[0].fakeDead) || player[0].ghost)
                            {
                                if (gc.mainGUI.questNotification.deathAnimationComplete)
                                {
                                    if ((player[1].dead && !player[1].fakeDead) || player[1].ghost)
                                    {
                                        if (gc.demoMode)
                                        {
                                            gc.mainGUI.questNotification.GetComponent<CanvasGroup>().alpha = 0;

                                            gc.playerAgent.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;

                                            if (gc.coopMode)
                                            {
                                                gc.playerAgent2.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;
                                            }

                                            gc.worldSpaceGUI.HideEverything();

                                            gc.mainGUI.ShowMainMenu();
                                        }

                                        else if (gc.mainGUI.questNotification.continues > 0)
                                        {

                                            if (gc.serverPlayer)
                                            {
                                                gc.loadLevel.ContinueGame();
                                            }
                                        }
                                        else
                                        {
                                            gc.mainGUI.ShowCharacterSelect();
                                        }
                                    }
                                }
                            }
                        }
                        else if (gc.fourPlayerMode && gc.mainGUI.questNotification.deathAnimationComplete)
                        {
                            // In four-player mode, demo restarts with code 201, spare continues
                            // resume the game on the server player, and otherwise character select
                            // opens.
                            if (gc.demoMode)
                            {
                                gc.loadLevel.RestartGame(201);
                            }

                            else if (gc.mainGUI.questNotification.continues > 0)
                            {
                                if (gc.serverPlayer)
                                {
                                    gc.loadLevel.ContinueGame();
                                }
                            }
                            else
                            {
                                gc.mainGUI.ShowCharacterSelect();
                            }
                        }
                    }
                }

                // UIExtra restarts the run after a death once the death animation has completed
                // and no restart is already running. A single-player daily run instead quits to
                // the main menu with "DidDailyRun".
                if (rewiredPlayer[i].GetButtonDown("UIExtra") && !gc.mainGUI.openedCharacterSelect && !gc.mainGUI.menuGUI.onMenu && !gc.chatLog.chatting)
                {

                    if (gc.mainGUI.questNotification.showingWinMessage)
                    {

                    }
                    else if (player[0].dead && !player[0].fakeDead && !gc.coopMode && !gc.fourPlayerMode && gc.mainGUI.questNotification.deathAnimationComplete && !gc.loadLevel.restartingGame)
                    {
                        // The restart is refused only when both alphasMode and freeVersion are
                        // set, and it never happens in demo mode.
                        if (!gc.alphasMode || !gc.freeVersion)
                        {
                            if (!gc.demoMode)
                            {
                                if (gc.sessionDataBig.dailyRun)
                                {
                                    gc.loadLevel.QuitToMainMenu("DidDailyRun");
                                }

                                else if (gc.serverPlayer)
                                {
                                    gc.loadLevel.RestartGame(0);
                                }
                            }
                        }
                    }
                    else if (gc.coopMode || gc.fourPlayerMode)
                    {
                        if (gc.mainGUI.questNotification.deathAnimationComplete)
                        {
                            if ((player[0].dead && !player[0].fakeDead) || player[0].ghost)
                            {
                                if ((player[1].dead && !player[1].fakeDead) || player[1].ghost)
                                {
                                    if (gc.mainGUI.questNotification.deathAnimationComplete && !gc.loadLevel.restartingGame)
                                    {
                                        if (!gc.alphasMode || !gc.freeVersion)
                                        {
                                            if (!gc.demoMode)
                                            {
                                                gc.loadLevel.RestartGame(0);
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


        // The dispatch loop acts on the flags gathered above and then clears them. Its gameplay
        // part runs only when this GUI allows interface and gameplay control and the global
        // countdown cantPressGameplayButtons is 0.
        for (int i = 0; i < players; i++)
        {
            if (i == 0 || (gc.coopMode && i <= 1) || gc.fourPlayerMode)
            {
                string append;
                append = string.Empty;

                if (i > 0)
                {
                    append += i + 1;
                }
        
                if (!mainGUI[i].noInterfaceControl && !mainGUI[i].noGameplayControl && cantPressGameplayButtons == 0)
                {
                    // The inventory and character sheet toggle only while character select is not
                    // showing on this GUI.
                    if (pressedInventory[i] && useItemCheck(buttonType.Inventory, i + 1))
                    {
                        if (!mainGUI[i].characterSelectScript.canvas.enabled)
                        {
                            mainGUI[i].ToggleInventory();
                        }
                    }

                    if (pressedStats[i] && useItemCheck(buttonType.Stats, i + 1))
                    {
                        if (!mainGUI[i].characterSelectScript.canvas.enabled)
                        {
                            mainGUI[i].ToggleCharacterSheet();
                        }
                    }

                    // All toolbar and weapon-cycle shortcuts are ignored while the shared quest
                    // sheet is open.
                    if (!gc.mainGUI.openedQuestSheet)
                    {
                        // Previous/next cycle weapons up and down, except in scrolling menus or on
                        // the "HomeBase" level. A keyboard player also must not be over the
                        // interface or have the character sheet open.
                        if (pressedSelectPrev[i] && !player[i].mainGUI.openedScrollingMenu && !player[i].mainGUI.openedScrollingMenuPersonal && gc.levelType != "HomeBase")
                        {
                            if (player[i].controllerType != "Keyboard" || !player[i].mainGUI.openedCharacterSheet && !player[i].mainGUI.overInterface)
                            {
                                player[i].inventory.cycleWeapon("Up");
                            }
                        }
                        if (pressedSelectNext[i] && !player[i].mainGUI.openedScrollingMenu && !player[i].mainGUI.openedScrollingMenuPersonal && gc.levelType != "HomeBase")
                        {
                            if (player[i].controllerType != "Keyboard" || !player[i].mainGUI.openedCharacterSheet && !player[i].mainGUI.overInterface)
                            {
                                player[i].inventory.cycleWeapon("Down");
                            }
                        }


                        // The D-pad operates toolbar items at offset 0 (up), 1 (left), 2 (right)
                        // or 3 (down) after playerInvSlots, and useItem operates offset 4.
                        // InvSlot.autoSort picks sortedItemList instead of InvItemList.
                        if (pressedSelectUp[i])
                        {
                            if (!mainGUI[i].showingInterface || mainGUI[i].invInterface.transparentInventory)
                            {

                                if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
                                {
                                    if (InvSlot.autoSort)
                                    {
                                        player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots].OperateItem();
                                    }
                                    else
                                        player[i].inventory.InvItemList[player[i].inventory.playerInvSlots].OperateItem();
                                }
                            }
                        }

                        if (pressedSelectDown[i])
                        {
                            if (!mainGUI[i].showingInterface || mainGUI[i].invInterface.transparentInventory)
                            {
                                if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
                                {
                                    if (InvSlot.autoSort)
                                    {
                                        player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots + 3].OperateItem();
                                    }
                                    else
                                        player[i].inventory.InvItemList[player[i].inventory.playerInvSlots + 3].OperateItem();
                                }
                            }
                        }

                        if (pressedSelectLeft[i])
                        {
                            if (!mainGUI[i].showingInterface || mainGUI[i].invInterface.transparentInventory)
                            {
                                if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
                                {
                                    if (InvSlot.autoSort)
                                    {
                                        player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots + 1].OperateItem();
                                    }
                                    else
                                        player[i].inventory.InvItemList[player[i].inventory.playerInvSlots + 1].OperateItem();
                                }
                            }
                        }

                        if (pressedSelectRight[i])
                        {
                            if (!mainGUI[i].showingInterface || mainGUI[i].invInterface.transparentInventory)
                            {
                                if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
                                {
                                    if (InvSlot.autoSort)
                                    {
                                        player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots + 2].OperateItem();
                                    }
                                    else
                                        player[i].inventory.InvItemList[player[i].inventory.playerInvSlots + 2].OperateItem();
                                }
                            }
                        }

                        if (pressedUseItem[i])
                        {
                            if (!mainGUI[i].showingInterface || mainGUI[i].invInterface.transparentInventory)
                            {
                                if (InvSlot.autoSort)
                                {
                                    player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots + 4].OperateItem();
                                }
                                else
                                    player[i].inventory.InvItemList[player[i].inventory.playerInvSlots + 4].OperateItem();
                            }
                        }

                        // Each face-button timer only grows once a press has set it to 0.01, and
                        // release zeroes it again.
                        if (heldItemA[i] && heldItemATime[i] > 0)
                        {
                            heldItemATime[i] += Time.deltaTime;
                        }

                        if (releasedItemA[i])
                        {
                            heldItemATime[i] = 0;
                        }

                        // Face buttons operate toolbar items only while useItem is held: A maps to
                        // offset 3, B to 2, X to 1 and Y to 0, matching the D-pad pairs. A press
                        // that just moved an item to the toolbar is skipped.
                        if (pressedItemA[i])
                        {
                            if (!justMovedToToolbar[i])
                            {
                                if (heldUseItem[i])
                                {
                                    if (!mainGUI[i].openedInventory || mainGUI[i].invInterface.transparentInventory)
                                    {
                                        if (InvSlot.autoSort)
                                        {
                                            player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots + 3].OperateItem();
                                        }
                                        else
                                            player[i].inventory.InvItemList[player[i].inventory.playerInvSlots + 3].OperateItem();
                                    }
                                }
                            }

                            heldItemATime[i] = 0.01f;
                        }

                        if (heldItemB[i] && heldItemBTime[i] > 0)
                        {
                            heldItemBTime[i] += Time.deltaTime;
                        }

                        if (releasedItemB[i])
                        {
                            heldItemBTime[i] = 0;
                        }

                        if (pressedItemB[i])
                        {
                            if (!justMovedToToolbar[i])
                            {
                                if (heldUseItem[i])
                                {
                                    if (!mainGUI[i].openedInventory || mainGUI[i].invInterface.transparentInventory)
                                    {
                                        if (InvSlot.autoSort)
                                        {
                                            player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots + 2].OperateItem();
                                        }
                                        else
                                            player[i].inventory.InvItemList[player[i].inventory.playerInvSlots + 2].OperateItem();
                                    }
                                }
                            }


                            heldItemBTime[i] = 0.01f;
                        }

                        if (heldItemX[i] && heldItemXTime[i] > 0)
                        {
                            heldItemXTime[i] += Time.deltaTime;
                        }

                        if (releasedItemX[i])
                        {
                            heldItemXTime[i] = 0;
                        }

                        if (pressedItemX[i])
                        {
                            if (!justMovedToToolbar[i])
                            {
                                if (heldUseItem[i])
                                {
                                    if (!mainGUI[i].openedInventory || mainGUI[i].invInterface.transparentInventory)
                                    {
                                        if (InvSlot.autoSort)
                                        {
                                            player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots + 1].OperateItem();
                                        }
                                        else
                                            player[i].inventory.InvItemList[player[i].inventory.playerInvSlots + 1].OperateItem();
                                    }
                                }
                            }

                            heldItemXTime[i] = 0.01f;
                        }

                        if (heldItemY[i] && heldItemYTime[i] > 0)
                        {
                            heldItemYTime[i] += Time.deltaTime;
                        }

                        if (releasedItemY[i])
                        {
                            heldItemYTime[i] = 0;
                        }

                        if (pressedItemY[i])
                        {
                            if (!justMovedToToolbar[i])
                            {
                                if (heldUseItem[i])
                                {
                                    if (!mainGUI[i].openedInventory || mainGUI[i].invInterface.transparentInventory)
                                    {
                                        if (InvSlot.autoSort)
                                        {
                                            player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots].OperateItem();
                                        }
                                        else
                                            player[i].inventory.InvItemList[player[i].inventory.playerInvSlots].OperateItem();
                                    }
                                }
                            }

                            heldItemYTime[i] = 0.01f;
                        }
                    }

                    // An attack press ends any special ability that is being held.
                    if (pressedAttack[i])
                    {
                        pressedSpecialAbilityTime[i] = 0;
                        player[i].statusEffects.ReleasedSpecialAbility();
                    }

                    if (pressedSpecialAbility[i])
                    {
                        bool usingLaptop;
                        usingLaptop = false;
                        // While a target is showing, special ability is blocked unless the target
                        // item is named "Laptop".
                        if (mainGUI[i].showingTarget)
                        {
                            usingLaptop = true;
                            if (mainGUI[i].targetItem != null)
                            {
                                if (mainGUI[i].targetItem.invItemName == "Laptop")
                                {
                                    usingLaptop = false;
                                }
                            }
                        }

                        // A keyboard player's right click over the GUI, or during the right-click
                        // cooldown, does not start the special ability.
                        if (player[i].controllerType == "Keyboard" && (mainGUI[i].overInterface || worldSpaceGUI[i].overInterface || cantRightClick))
                        {

                        }
                        else
                        {
                            // The ability starts only when the timer is 0, so holding does not
                            // restart it. The timer turning positive is what lets the held branch
                            // below continue.
                            if (!mainGUI[i].showingInterface && !player[i].isOperating && !usingLaptop && !mainGUI[i].invInterface.justPressedAttackOnInterface && Time.timeScale > 0 && pressedSpecialAbilityTime[i] == 0)
                            {
                                pressedSpecialAbilityTime[i] += Time.deltaTime;

                                player[i].statusEffects.PressedSpecialAbility();
                            }
                        }
                    }

                    // While held, a running ability keeps calling HeldSpecialAbility. If an
                    // interface, target, operation or interface attack intervenes, it is released
                    // instead. While paused, nothing changes here.
                    if (heldSpecialAbility[i])
                    {
                        bool showingLaptop;
                        showingLaptop = false;
                        if (mainGUI[i].showingTarget)
                        {
                            showingLaptop = true;
                            if (mainGUI[i].targetItem != null)
                            {
                                if (mainGUI[i].targetItem.invItemName == "Laptop")
                                {
                                    showingLaptop = false;
                                }
                            }
                        }

                        if (Time.timeScale > 0)
                        {
                            if (!mainGUI[i].showingInterface && !player[i].isOperating && !showingLaptop && !mainGUI[i].invInterface.justPressedAttackOnInterface && pressedSpecialAbilityTime[i] > 0)
                            {
                                pressedSpecialAbilityTime[i] += Time.deltaTime;

                                player[i].statusEffects.HeldSpecialAbility();
                            }
                            else
                            {
                                pressedSpecialAbilityTime[i] = 0;

                                player[i].statusEffects.ReleasedSpecialAbility();
                            }
                        }
                    }

                    if (releasedSpecialAbility[i])
                    {
                        pressedSpecialAbilityTime[i] = 0;

                        player[i].statusEffects.ReleasedSpecialAbility();
                    }

                    //Chatting to players, show emote menu
                    if (pressedChatA[i] && gc.multiplayerMode && !gc.mainGUI.openedCharacterSelect && gc.loadCompleteReally)
                    {
                        // Opening the emote menu hides the GUI, points the player's interaction at
                        // itself with the "Emote" button set, and starts an Interact with itself.
                        gc.mainGUI.HideEverything();
                        gc.playerAgent.mainGUI.invInterface.SetTooltipPosition("LowImmediate", "Under");

                        player[i].interactionHelper.interactionObject = player[i].go;
                        player[i].worldSpaceGUI.objectNameDisplayText.text = gc.nameDB.GetName("Emote", "Interface");
                        player[i].personalObjectButtonsType = "Emote";

                        player[i].Interact(player[i]);

                        gc.chatLog.OpenedEmoteMenu();
                    }

                    //Teleporting to quest destination
                    if (heldQuests[i] && player[i].controllerType != "Keyboard" && !mainGUI[i].showingInterface && pressedQuestsTime[i] > 0 && Time.timeScale > 0 && player[i].controllerType != "Keyboard" && !player[i].teleporting && !gc.arcadeMode)
                    {
                        // Holding quests on a gamepad teleports to the objective once the unscaled
                        // timer passes 0.4 seconds, then zeroes the timer. For example, a
                        // 0.5-second hold teleports, and the later release finds the timer at 0
                        // and does not toggle the sheet.
                        pressedQuestsTime[i] += Time.deltaTime * (1 / Time.timeScale);
                        if (pressedQuestsTime[i] > 0.4f)
                        {
                            player[i].TeleportToObjective();
                            pressedQuestsTime[i] = 0;
                        }
                    }

                    // A short gamepad tap toggles the quest sheet on release: the timer is still
                    // positive, the sheet is unowned or owned by this agent, and character select
                    // is not showing.
                    if (releasedQuests[i])
                    {
                        if (player[i].controllerType != "Keyboard" && useItemCheck(buttonType.Quests, i + 1))
                        {
                            if (mainGUI[i].questSheetScript.openedByPlayer == null || mainGUI[i].questSheetScript.openedByPlayer == mainGUI[i].agent)
                            {
                                if (!mainGUI[i].characterSelectScript.canvas.enabled && pressedQuestsTime[i] > 0 && !gc.arcadeMode)
                                {
                                    mainGUI[i].ToggleQuestSheet();
                                }
                            }
                        }

                        pressedQuestsTime[i] = 0;
                    }

                    // A keyboard player, or a player with another panel open, toggles the quest
                    // sheet on press instead of on release.
                    if (pressedQuests[i])
                    {
                        if (player[i].controllerType == "Keyboard" || mainGUI[i].openedBigImage || mainGUI[i].openedCharacterSheet || mainGUI[i].openedInventory || worldSpaceGUI[i].openedObjectButtons)
                        {
                            if (useItemCheck(buttonType.Quests, i + 1))
                            {
                                if (mainGUI[i].questSheetScript.openedByPlayer == null || mainGUI[i].questSheetScript.openedByPlayer == mainGUI[i].agent)
                                {
                                    if (!mainGUI[i].characterSelectScript.canvas.enabled)
                                    {
                                        mainGUI[i].ToggleQuestSheet();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Otherwise a gamepad press starts the hold timer, or in arcade mode
                            // toggles the sheet directly. In multiplayer an open quest sheet is
                            // hidden first.
                            if (gc.multiplayerMode && mainGUI[i].openedQuestSheet)
                            {
                                mainGUI[i].HideQuestSheet();
                            }

                            if (gc.arcadeMode)
                            {
                                mainGUI[i].ToggleQuestSheet();
                            }
                            else if (!mainGUI[i].showingInterface && !player[i].isOperating && Time.timeScale > 0 && !mainGUI[i].justClosedQuestSheet && !player[i].teleporting && player[i].controllerType != "Keyboard")
                            {
                                pressedQuestsTime[i] += Time.deltaTime * (1 / Time.timeScale);
                            }
                        }

                    }

                    if (releasedCancel[i])
                    {
                        pressedCancelTime[i] = 0;
                    }

                    // A cancel press chooses a health item and hides the thrown-item display when
                    // no interface is up. On a gamepad it also clears a showing target, runs
                    // CancelThings, and starts the cancel timer.
                    if (pressedCancel[i])
                    {                        
                        if (!mainGUI[i].showingInterface)
                        {
                            player[i].inventory.ChooseHealthItem();
                        }

                        if (!mainGUI[i].showingInterface)
                        {
                            mainGUI[i].invInterface.HideThrownItem();                       
                        }

                        if (mainGUI[i].showingTarget && player[i].controllerType != "Keyboard")
                        {
                            gc.audioHandler.Play(player[i], "BeginCombine");
                            mainGUI[i].invInterface.HideTarget();

                        }
                        if (useItemCheck(buttonType.Cancel, i + 1) && player[i].controllerType != "Keyboard")
                        {
                            CancelThings(i);
                        }
                        if (!mainGUI[i].showingInterface && !player[i].isOperating && Time.timeScale > 0 && player[i].controllerType != "Keyboard")
                        {
                            pressedCancelTime[i] += Time.deltaTime * (1 / Time.timeScale);
                        }
                    }

                    // Holding interact past 0.25 unscaled seconds shows extra info each frame.
                    // Releasing after that threshold hides it, and a shorter tap just resets the
                    // timer.
                    if (heldInteract[i] && !mainGUI[i].showingInterface && pressedInteractTime[i] > 0 && Time.timeScale > 0 && player[i].controllerType != "Keyboard")
                    {
                        pressedInteractTime[i] += Time.deltaTime * (1 / Time.timeScale);
                        if (pressedInteractTime[i] > 0.25f)
                        {
                            mainGUI[i].HeldExtraInfo();
                        }
                    }

                    if (releasedInteract[i])
                    {
                        mainGUI[i].invInterface.justClosedInterface = false;
                        mainGUI[i].invInterface.justPressedInteract = false;
                        if (pressedInteractTime[i] > 0.25f && player[i].controllerType != "Keyboard")
                        {
                            mainGUI[i].ReleasedExtraInfo();
                        }
                        pressedInteractTime[i] = 0;
                    }

                    // An interact press closes the big image once no interface animations are
                    // playing, and marks the interface as just closed so the same press does
                    // nothing else.
                    if (pressedInteract[i])
                    {

                        if (mainGUI[i].openedBigImage)
                        {
                            if (mainGUI[i].interfaceAnimsPlaying == 0)
                            {
                                mainGUI[i].HideBigImage();
                                mainGUI[i].invInterface.justClosedInterface = true;
                            }
                        }

                        if (!mainGUI[i].showingInterface && !mainGUI[i].showingTarget && Time.timeScale > 0 && player[i].controllerType != "Keyboard")
                        {
                            pressedInteractTime[i] += Time.deltaTime * (1 / Time.timeScale);
                        }
                    }

                    // Extra info for keyboard player 1 follows the modifier flag directly: shown
                    // while held (when not paused) and hidden as soon as it is not.
                    if (i == 0 && player[i].controllerType == "Keyboard")
                    {
                        if (pressedExtraInfo)
                        {
                            if (Time.timeScale > 0)
                            {
                                gc.mainGUI.HeldExtraInfo();
                            }
                        }
                        else
                        {
                            if (gc.mainGUI.openedExtraInfo)
                            {
                                gc.mainGUI.ReleasedExtraInfo();
                            }
                        }

                        // Teleporting to the objective needs no teleport running or just ended, an
                        // empty staticChunk and arcade mode off.
                        if (pressedTeleportToObjective && !player[i].teleporting && !player[i].justEndedTeleport && gc.staticChunk == string.Empty && !gc.arcadeMode)
                        {
                            player[i].TeleportToObjective();
                        }
                    }

                    if (pressedUseHealth[i])
                    {
                        player[i].inventory.ChooseHealthItem();
                    }

                    // The menu button is handled in order: ignored on the title screen, clears the
                    // UI selection while chatting, and otherwise toggles the main menu if neither
                    // the menu nor character creation was just active.
                    if (pressedMenu[i] && gc.mainGUI.menuGUI.titleScreen)
                    {

                    }
                    else if (pressedMenu[i] && gc.chatLog.chatting)
                    {
                        EventSystem.current.SetSelectedGameObject(null);
                    }
                    else if (pressedMenu[i] && !gc.mainGUI.menuGUI.onMenu && !gc.mainGUI.openedCharacterCreation && !gc.mainGUI.justClosedCharacterCreation)
                    {
                        if (gc.mainGUI.menuGUI.gameObject.activeSelf)
                        {
                            gc.mainGUI.HideMainMenu();
                        }
                        else
                        {
                            // In level-edit play the menu button returns to the editor instead of
                            // opening the main menu.
                            if (gc.wasLevelEditing)
                            {
                                gc.levelEditor.ReturnToLevelEditor();
                            }
                            else
                            {
                                // If an interface or target is showing, a menu press that has
                                // already been released first cancels it. The main menu then opens
                                // only if the death sequence has begun, and character select
                                // closes unless character creation is open.
                                if (player[i].mainGUI.showingInterface || player[i].mainGUI.showingTarget)
                                {
                                    if (!rewiredPlayer[i].GetButton(menuJStr[i]))
                                    {
                                        CancelThings(i);
                                        if (gc.mainGUI.questNotification.deathSequenceBegan && !gc.mainGUI.openedCharacterSelect && !gc.mainGUI.openedCharacterCreation && !player[i].disappearedArcade)
                                        {
                                            gc.mainGUI.ShowMainMenu();
                                        }
                                        if (mainGUI[i].openedCharacterSelect && !mainGUI[i].openedCharacterCreation)
                                        {
                                            mainGUI[i].HideCharacterSelect();
                                        }
                                    }
                                    else
                                    {
                                        if (!player[i].disappearedArcade)
                                        {
                                            gc.mainGUI.ShowMainMenu();
                                        }
                                    }


                                }
                                else
                                {
                                    if (!player[i].disappearedArcade)
                                    {
                                        gc.mainGUI.ShowMainMenu();
                                    }
                                }

                                // ClosingMenu is started after every menu open here, unless
                                // multiplayer just opened or closed a menu.
                                if (!gc.multiplayerMode || !gc.mainGUI.justOpenedClosedMenuMult)
                                {
                                    StartCoroutine(gc.mainGUI.ClosingMenu());
                                }

                            }
                        }
                    }

                    // In multiplayer, Return submits the chat field while it is focused. Otherwise
                    // a chat press focuses the field, unless the player is typing a name or
                    // description in character creation.
                    if (gc.multiplayerMode && !gc.mainGUI.openedSetSeed && !gc.mainGUI.justClosedSetSeed && gc.playerAgent.playerColor != 0)
                    {
                        if (EventSystem.current.currentSelectedGameObject == gc.chatLog.inputField.gameObject && Input.GetKeyDown(KeyCode.Return))
                        {
                            gc.chatLog.PlayerEntersInput();
                        }
                        else if (pressedChat[i])
                        {
                            bool chat;
                            chat = true;
                            if (gc.mainGUI.openedCharacterCreation)
                            {
                                if (EventSystem.current.currentSelectedGameObject == gc.mainGUI.characterCreationScript.characterNameField.gameObject || EventSystem.current.currentSelectedGameObject == gc.mainGUI.characterCreationScript.descriptionField.gameObject)
                                {
                                    chat = false;
                                }
                            }
                            if (chat)
                            {

                                gc.chatLog.inputField.gameObject.SetActive(true);
                                gc.chatLog.inputField.Select();                                
                            }
                        }
                    }

                    //Close object interface if you press an item
                    if (pressedItem1[i] || pressedItem2[i] || pressedItem3[i] || pressedItem4[i] || pressedItem5[i])
                    {
                        // A number-key press ends the keyboard player's open object interaction,
                        // on the real object if there is one, else on the agent.
                        if (keyboardPlayer.worldSpaceGUI.openedObjectButtons)
                        {
                            if (keyboardPlayer.interactionHelper.interactionObjectReal != null)
                            {
                                keyboardPlayer.interactionHelper.interactionObjectReal.StopInteraction();
                            }
                            else if (keyboardPlayer.interactionHelper.interactionAgent != null)
                            {
                                keyboardPlayer.interactionHelper.interactionAgent.StopInteraction();
                            }
                        }
                    }

                    // Number keys 1–5 operate toolbar offsets 0–4 of keyboardPlayer's inventory,
                    // unless this slot has a use-on prompt open.
                    if (!gc.mainGUI.openedQuestSheet)
                    {
                        if (pressedItem1[i] && !player[i].worldSpaceGUI.openedUseOn)
                        {
                            if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
                            {
                                if (InvSlot.autoSort)
                                {
                                    keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots].OperateItem();
                                }
                                else
                                    keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots].OperateItem();
                            }
                        }
                        if (pressedItem2[i] && !player[i].worldSpaceGUI.openedUseOn)
                        {
                            if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
                            {
                                if (InvSlot.autoSort)
                                {
                                    keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots + 1].OperateItem();
                                }
                                else
                                    keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots + 1].OperateItem();
                            }
                        }
                        if (pressedItem3[i] && !player[i].worldSpaceGUI.openedUseOn)
                        {
                            if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
                            {
                                if (InvSlot.autoSort)
                                {
                                    keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots + 2].OperateItem();
                                }
                                else
                                    keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots + 2].OperateItem();
                            }
                        }
                        if (pressedItem4[i] && !player[i].worldSpaceGUI.openedUseOn)
                        {
                            if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
                            {
                                if (InvSlot.autoSort)
                                {
                                    keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots + 3].OperateItem();
                                }
                                else
                                    keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots + 3].OperateItem();
                            }
                        }
                        if (pressedItem5[i] && !player[i].worldSpaceGUI.openedUseOn)
                        {
                            if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
                            {
                                if (InvSlot.autoSort)
                                {
                                    keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots + 4].OperateItem();
                                }
                                else
                                    keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots + 4].OperateItem();
                            }
                        }
                    }

                    // Debug teleport moves player 1 to the mouse, zeroes velocity, resets zoom
                    // (1.5 scaled down, else 0.9, with split-screen cameras at 0.8 or 0.6) and
                    // marks walls dirty.
                    if (pressedTeleport && gc.debugControls && !gc.mainGUI.openedCharacterCreation)
                    {
                        player[0].movement.SetPositionToMouse(player[0].agentCamera.actualCamera);
                        player[0].rb.velocity = Vector2.zero;
                        if (gc.scaledDown)
                        {
                            myCamera.zoomLevel = 1.5f;
                        }
                        else
                        {
                            myCamera.zoomLevel = 0.9f;

                            if (gc.coopMode && gc.splitScreen)
                            {
                                gc.cameraScriptS1.zoomLevel = 0.8f;
                                gc.cameraScriptS2.zoomLevel = 0.8f;
                            }
                            else if (gc.fourPlayerMode && gc.splitScreen)
                            {
                                gc.cameraScriptS1.zoomLevel = 0.6f;
                                gc.cameraScriptS2.zoomLevel = 0.6f;
                                gc.cameraScriptS3.zoomLevel = 0.6f;
                                gc.cameraScriptS4.zoomLevel = 0.6f;
                            }
                        }
                        player[0].agentCamera.fastLerpTime = 1f;

                        if (gc.fourPlayerMode)
                        {
                            player[1].movement.SetPositionToMouse(player[0].agentCamera.actualCamera);
                            player[1].rb.velocity = Vector2.zero;
                            player[2].movement.SetPositionToMouse(player[0].agentCamera.actualCamera);
                            player[2].rb.velocity = Vector2.zero;

                            // In four-player mode players 2 and 3 also jump to the mouse, and
                            // player 4 does too unless the session is three-player.
                            if (!gc.sessionDataBig.threePlayer)
                            {
                                player[3].movement.SetPositionToMouse(player[0].agentCamera.actualCamera);
                                player[3].rb.velocity = Vector2.zero;
                            }
                        }
                        gc.tileInfo.DirtyWalls();
                    }

                    if (pressedTeleport2 && gc.debugControls && gc.coopMode && !gc.mainGUI.openedCharacterCreation)
                    {
                        player[1].movement.SetPositionToMouse(player[1].agentCamera.actualCamera);
                        player[1].rb.velocity = Vector2.zero;

                        if (gc.scaledDown)
                        {
                            myCamera.zoomLevel = 1.5f;
                        }
                        else
                        {
                            myCamera.zoomLevel = 0.9f;

                            if (gc.coopMode && gc.splitScreen)
                            {
                                gc.cameraScriptS1.zoomLevel = 0.8f;
                                gc.cameraScriptS2.zoomLevel = 0.8f;
                            }
                            else if (gc.fourPlayerMode && gc.splitScreen)
                            {
                                gc.cameraScriptS1.zoomLevel = 0.6f;
                                gc.cameraScriptS2.zoomLevel = 0.6f;
                                gc.cameraScriptS3.zoomLevel = 0.6f;
                                gc.cameraScriptS4.zoomLevel = 0.6f;
                            }
                        }
                        player[1].agentCamera.fastLerpTime = 1f;

                        gc.tileInfo.DirtyWalls();
                    }

                    // Debug zoom steps every active camera by 0.1 with no limit, including both or
                    // all four split-screen cameras.
                    if (pressedZoomIn && gc.debugControls && !gc.mainGUI.openedCharacterCreation)
                    {
                        myCamera.zoomLevel += 0.1f;

                        if (gc.coopMode && gc.splitScreen)
                        {
                            gc.cameraScriptS1.zoomLevel += 0.1f;
                            gc.cameraScriptS2.zoomLevel += 0.1f;
                        }
                        else if (gc.fourPlayerMode && gc.splitScreen)
                        {
                            gc.cameraScriptS1.zoomLevel += 0.1f;
                            gc.cameraScriptS2.zoomLevel += 0.1f;
                            gc.cameraScriptS3.zoomLevel += 0.1f;
                            gc.cameraScriptS4.zoomLevel += 0.1f;
                        }
                    }

                    if (pressedZoomOut && gc.debugControls && !gc.mainGUI.openedCharacterCreation)
                    {
                        myCamera.zoomLevel -= 0.1f;

                        if (gc.coopMode && gc.splitScreen)
                        {
                            gc.cameraScriptS1.zoomLevel -= 0.1f;
                            gc.cameraScriptS2.zoomLevel -= 0.1f;
                        }
                        else if (gc.fourPlayerMode && gc.splitScreen)
                        {
                            gc.cameraScriptS1.zoomLevel -= 0.1f;
                            gc.cameraScriptS2.zoomLevel -= 0.1f;
                            gc.cameraScriptS3.zoomLevel -= 0.1f;
                            gc.cameraScriptS4.zoomLevel -= 0.1f;
                        }
                    }

                    // The pause and slow-motion keys toggle between the selected time scale and 0,
                    // 0.2 or 0.4. Each compares the live Time.timeScale exactly, so the second
                    // press restores the selected scale.
                    if (pressedPause && gc.debugControls && !gc.mainGUI.openedCharacterCreation)
                    {
                        if (Time.timeScale == 0)
                        {
                            gc.mainTimeScale = gc.selectedTimeScale;
                        }
                        else
                        {
                            gc.SetTimeScaleZero();
                        }

                    }

                    if (pressedSlowMo1 && gc.debugControls && !gc.mainGUI.openedCharacterCreation)
                    {
                        if (Time.timeScale == 0.2f)
                        {
                            gc.mainTimeScale = gc.selectedTimeScale;
                        }
                        else
                        {
                            gc.mainTimeScale = 0.2f;
                        }
                    }

                    if (pressedSlowMo2 && gc.debugControls && !gc.mainGUI.openedCharacterCreation)
                    {
                        if (Time.timeScale == 0.4f)
                        {
                            gc.mainTimeScale = gc.selectedTimeScale;
                        }
                        else
                        {
                            gc.mainTimeScale = 0.4f;
                        }
                    }

                    // Debug invincibility always targets player 1's status effects.
                    if (pressedInvincible && gc.debugControls && !gc.mainGUI.openedCharacterCreation)
                    {
                        if (gc.playerAgent.statusEffects.hasStatusEffect("Invincible"))
                        {
                            gc.playerAgent.statusEffects.RemoveStatusEffect("Invincible");
                        }
                        else
                        {
                            gc.playerAgent.statusEffects.AddStatusEffect("Invincible");
                        }
                    }

                    //Turn off all interfaces
                    if (pressedInterfaceOff && gc.debugControls && !gc.mainGUI.openedCharacterCreation)
                    {
                        // This shows or hides every toolbar and the non-clickable GUI together,
                        // using player 1's toolbar visibility as the current state. The version,
                        // daily-run and frame-counter texts follow too.
                        if (gc.mainGUI.toolbar.activeSelf)
                        {
                            gc.mainGUI.toolbar.SetActive(false);
                            gc.nonClickableGUI.HideGUI();
                            gc.versionText2.gameObject.SetActive(false);
                            gc.dailyRunText.gameObject.SetActive(false);
                            gc.fpsCounter.gameObject.SetActive(false);
                            

                            if (gc.coopMode || gc.fourPlayerMode)
                            {
                                gc.mainGUI2.toolbar.SetActive(false);
                                gc.nonClickableGUI2.HideGUI();

                                if (gc.fourPlayerMode)
                                {
                                    gc.mainGUI3.toolbar.SetActive(false);
                                    gc.nonClickableGUI3.HideGUI();
                                    gc.mainGUI4.toolbar.SetActive(false);
                                    gc.nonClickableGUI4.HideGUI();
                                }
                            }
                        }
                        else
                        {
                            gc.mainGUI.toolbar.SetActive(true);
                            gc.nonClickableGUI.ShowGUI();
                            gc.versionText2.gameObject.SetActive(true);
                            gc.dailyRunText.gameObject.SetActive(true);
                            gc.fpsCounter.gameObject.SetActive(true);

                            if (gc.coopMode || gc.fourPlayerMode)
                            {
                                gc.mainGUI2.toolbar.SetActive(true);

                                gc.nonClickableGUI2.ShowGUI();
                                if (gc.fourPlayerMode)
                                {
                                    gc.mainGUI3.toolbar.SetActive(true);
                                    gc.nonClickableGUI3.ShowGUI();
                                    gc.mainGUI4.toolbar.SetActive(true);
                                    gc.nonClickableGUI4.ShowGUI();
                                }
                            }

                        }

                    }

                    if (pressedNextLevel && gc.debugControls && !gc.mainGUI.openedCharacterCreation)
                    {
                        gc.loadLevel.NextLevel();
                    }
                }

                //Release a held special ability when the game is paused outside of a freeze frame
                if (Time.timeScale == 0 && gc.freezeFrame == -1 && !gc.justEndedFreezeFrame && pressedSpecialAbilityTime[i] > 0)
                {
                    // Pausing outside a freeze frame releases a held special ability, so it does
                    // not resume by itself when time restarts.
                    pressedSpecialAbilityTime[i] = 0;

                    player[i].statusEffects.ReleasedSpecialAbility();
                }
            }

            // Every slot's non-attack flags are cleared here, active or not, so a flag set during
            // gather lasts exactly one Update.
            pressedCancel[i] = false;
            releasedCancel[i] = false;
            heldCancel[i] = false;
            pressedInteract[i] = false;
            releasedInteract[i] = false;
            heldInteract[i] = false;
            pressedInventory[i] = false;
            releasedInventory[i] = false;
            heldInventory[i] = false;
            pressedQuests[i] = false;
            releasedQuests[i] = false;
            heldQuests[i] = false;
            pressedStats[i] = false;
            releasedStats[i] = false;
            heldStats[i] = false;
            pressedUseItem[i] = false;
            releasedUseItem[i] = false;
            heldUseItem[i] = false;
            pressedUseHealth[i] = false;
            releasedUseHealth[i] = false;
            heldUseHealth[i] = false;
            pressedItemA[i] = false;
            releasedItemA[i] = false;
            heldItemA[i] = false;
            pressedItemB[i] = false;
            releasedItemB[i] = false;
            heldItemB[i] = false;
            pressedItemX[i] = false;
            releasedItemX[i] = false;
            heldItemX[i] = false;
            pressedItemY[i] = false;
            releasedItemY[i] = false;
            heldItemY[i] = false;
            pressedItem1[i] = false;
            releasedItem1[i] = false;
            heldItem1[i] = false;
            pressedItem2[i] = false;
            releasedItem2[i] = false;
            heldItem2[i] = false;
            pressedItem3[i] = false;
            releasedItem3[i] = false;
            heldItem3[i] = false;
            pressedItem4[i] = false;
            releasedItem4[i] = false;
            heldItem4[i] = false;
            pressedItem5[i] = false;
            releasedItem5[i] = false;
            heldItem5[i] = false;
            pressedMenu[i] = false;
            releasedMenu[i] = false;
            heldMenu[i] = false;
            pressedChat[i] = false;
            pressedChatA[i] = false;
            pressedSelectUp[i] = false;
            pressedSelectDown[i] = false;
            pressedSelectLeft[i] = false;
            pressedSelectRight[i] = false;
            pressedSelectNext[i] = false;
            pressedSelectPrev[i] = false;
            // The global flags are cleared on every pass, so after slot 0's pass later slots see
            // them as false.
            pressedShift = false;
            pressedExtraInfo = false;
            pressedTeleportToObjective = false;
            pressed1 = false;
            pressed2 = false;
            pressed3 = false;
            pressed4 = false;
            pressed5 = false;
            pressed6 = false;
            pressed7 = false;
            pressed8 = false;
            pressed9 = false;
            pressed0 = false;
            pressedR = false;
            cycleUp = false;
            cycleDown = false;
            rightClickSuccess = false;
            pressedTeleport = false;
            pressedTeleport2 = false;
            pressedZoomIn = false;
            pressedZoomOut = false;
            pressedPause = false;
            pressedSlowMo1 = false;
            pressedSlowMo2 = false;
            pressedInvincible = false;
            pressedInterfaceOff = false;
            pressedNextLevel = false;
            pressedIncreaseMusicVol = false;
            pressedDecreaseMusicVol = false;
            justMovedToToolbar[i] = false;

            // Only a keyboard player 1 runs the right-click cooldown. A click starts 0.1 seconds
            // of blocking; for example, at 60 fps that is about six frames before the next right
            // click is accepted.
            if (i == 0 && gc.playerAgent.controllerType == "Keyboard")
            {
                // The countdown uses deltaTime / timeScale, so it follows real time. It is frozen
                // while the game is paused.
                if (timeSinceLastRightClick > 0 && Time.timeScale > 0)
                {
                    timeSinceLastRightClick -= Time.deltaTime * (1 / Time.timeScale);

                    if (timeSinceLastRightClick <= 0)
                    {
                        cantRightClick = false;
                    }
                }
                else if (mouseButtonDown(1) && Time.timeScale > 0)
                {
                    timeSinceLastRightClick = 0.1f;
                    cantRightClick = true;
                }
            }
        }
    }

    //Updates which direction the arrow is pointing
    public IEnumerator analogNEWSUpdate(int i)
    {
        // Polls one slot's stick every frame, publishes a direction once per push, and then
        // repeats it each time a helper coroutine requests a change. The matching
        // analogNewsUpdating flag is set and never cleared here, so each slot runs at most one
        // loop.
        bool canDoUpdate;
        canDoUpdate = true;

        if (i == 0)
        {
            if (analogNewsUpdating1)
            {
                canDoUpdate = false;
            }
            else
            {
                analogNewsUpdating1 = true;
            }
        }
        else if (i == 1)
        {
            if (analogNewsUpdating2)
            {
                canDoUpdate = false;
            }
            else
            {
                analogNewsUpdating2 = true;
            }
        }
        else if (i == 2)
        {
            if (analogNewsUpdating3)
            {
                canDoUpdate = false;
            }
            else
            {
                analogNewsUpdating3 = true;
            }
        }
        else if (i == 3)
        {
            if (analogNewsUpdating4)
            {
                canDoUpdate = false;
            }
            else
            {
                analogNewsUpdating4 = true;
            }
        }

        // Each frame analogNEWSDir is reset to "None", so a direction appears for a single frame
        // only when a new push or a repeat publishes it.
        while (canDoUpdate)
        {
            string prevAnalogNEWSdir;
            prevAnalogNEWSdir = analogNEWSDir[i];
            analogNEWSDir[i] = "None";
            float timeToAdd;
            timeToAdd = 0.02f;
            float timeTotal;
            timeTotal = 0.23f;

            string analogNews;
            analogNews = GetAnalogNEWS(i + 1);

            // The loop keeps running while a direction is held, or while a fresh push has not yet
            // been published. Letting go sets the timer to 0, which also ends the helper's loop.
            if (analogNews != "None" || startedNewAnalogNEWS[i])
            {
                // On the first frame of a push, the old helper is stopped and a new one is started
                // by name for this slot. Its running flag is first cleared, so the old helper
                // cannot fire a late repeat.
                if (analogNEWSTime[i] == 0)
                {
                    analogNEWSTime[i] += timeToAdd;

                    analogNewsUpdateHelperRunning[i] = false;

                    if (i == 0)
                    {
                        if (analogNewsUpdateHelperCoroutine != null)
                        {
                            StopCoroutine(analogNewsUpdateHelperCoroutine);
                        }
                        analogNewsUpdateHelperCoroutine = StartCoroutine("analogNEWSUpdateHelper");
                    }

                    else if (i == 1)
                    {
                        if (analogNewsUpdateHelper2Coroutine != null)
                        {
                            StopCoroutine(analogNewsUpdateHelper2Coroutine);
                        }
                        analogNewsUpdateHelper2Coroutine = StartCoroutine("analogNEWSUpdateHelper2");
                    }

                    else if (i == 2)
                    {
                        if (analogNewsUpdateHelper3Coroutine != null)
                        {
                            StopCoroutine(analogNewsUpdateHelper3Coroutine);
                        }
                        analogNewsUpdateHelper3Coroutine = StartCoroutine("analogNEWSUpdateHelper3");
                    }

                    else if (i == 3)
                    {
                        if (analogNewsUpdateHelper4Coroutine != null)
                        {
                            StopCoroutine(analogNewsUpdateHelper4Coroutine);
                        }
                        analogNewsUpdateHelper4Coroutine = StartCoroutine("analogNEWSUpdateHelper4");
                    }

                    startedNewAnalogNEWS[i] = true;
                }
                else
                {
                    // On the frame after the push starts, the direction is published once. Later
                    // the helper raises doAnalogNewsChange about every 0.17 real seconds, and each
                    // request publishes the current direction again and resets the timer to 0.0001
                    // so it stays positive.
                    if (prevAnalogNEWSdir == "None" && startedNewAnalogNEWS[i])
                    {
                        analogNEWSDir[i] = analogNews;
                        startedNewAnalogNEWS[i] = false;
                    }
                    analogNEWSTime[i] += timeToAdd;

                    if (doAnalogNewsChange[i])
                    {
                        analogNEWSDir[i] = analogNews;
                        analogNEWSTime[i] = 0.0001f;
                        doAnalogNewsChange[i] = false;
                    }
                }
            }
            else
            {
                analogNEWSTime[i] = 0;
            }

            yield return null;
        }
    }

    //How long will the direction stay
    public IEnumerator analogNEWSUpdateHelper()
    {

        // Marks the helper live and then, every 0.17 unscaled seconds while slot 0's timer is
        // non-zero, requests one repeat.
        analogNewsUpdateHelperRunning[0] = true;
        while (analogNEWSTime[0] != 0)
        {
            yield return new WaitForSecondsRealtime(0.17f);
            if (analogNewsUpdateHelperRunning[0])
            {
                doAnalogNewsChange[0] = true;
            }
        }
        analogNewsUpdateHelperRunning[0] = false;
    }

    public IEnumerator analogNEWSUpdateHelper2()
    {

        // The same repeat helper for slot 1.
        analogNewsUpdateHelperRunning[1] = true;
        while (analogNEWSTime[1] != 0)
        {
            yield return new WaitForSecondsRealtime(0.17f);
            if (analogNewsUpdateHelperRunning[1])
            {
                doAnalogNewsChange[1] = true;
            }
        }
        analogNewsUpdateHelperRunning[1] = false;
    }

    public IEnumerator analogNEWSUpdateHelper3()
    {

        // The same repeat helper for slot 2.
        analogNewsUpdateHelperRunning[2] = true;
        while (analogNEWSTime[2] != 0)
        {
            yield return new WaitForSecondsRealtime(0.17f);
            if (analogNewsUpdateHelperRunning[2])
            {
                doAnalogNewsChange[2] = true;
            }
        }
        analogNewsUpdateHelperRunning[2] = false;
    }

    public IEnumerator analogNEWSUpdateHelper4()
    {

        // The same repeat helper for slot 3.
        analogNewsUpdateHelperRunning[3] = true;
        while (analogNEWSTime[3] != 0)
        {
            yield return new WaitForSecondsRealtime(0.17f);
            if (analogNewsUpdateHelperRunning[3])
            {
                doAnalogNewsChange[3] = true;
            }
        }
        analogNewsUpdateHelperRunning[3] = false;
    }

    /// <summary>
    /// Turns a 1-based player's stick, D-pad or keys into "N", "E", "W", "S" or "None". The stick
    /// angle comes from atan2 of the normalized vector in degrees. For example, (0.5, 0.9) gives
    /// about 61°, which is "N", and (0.05, -0.1) gives about -63°, which is "S".
    /// </summary>
    public string GetAnalogNEWS(int playerNum)
    {

        Vector2 joystickDirection;
        joystickDirection = new Vector2(0, 0);

        // On the title screen players 2–4 read only the UIHorizontal2 and UIVertical2 axes and
        // return "None" when no sector matches.
        if (gc.menuGUI.titleScreen && playerNum > 1)
        {
            string s1;
            s1 = string.Empty;
            string s2;
            s2 = string.Empty;

            if (playerNum == 2)
            {
                s1 = "Joy2 Axis 1";
                s2 = "Joy2 Axis 2";
            }
            else if (playerNum == 3)
            {
                s1 = "Joy3 Axis 1";
                s2 = "Joy3 Axis 2";
            }
            else if (playerNum == 4)
            {
                s1 = "Joy4 Axis 1";
                s2 = "Joy4 Axis 2";
            }

            joystickDirection = new Vector2(Input.GetAxis(s1), Input.GetAxis(s2));

            float x;
            x = rewiredPlayer[playerNum - 1].GetAxis("UIHorizontal2");
            float y;
            y = rewiredPlayer[playerNum - 1].GetAxis("UIVertical2");

            joystickDirection = new Vector2(x, y);

            if (joystickDirection != Vector2.zero)
            {
                float angle;
                angle = Mathf.Atan2(joystickDirection.normalized.y, joystickDirection.normalized.x) * Mathf.Rad2Deg;

                // Each sector is a 90-degree band. The y guards always hold inside their own
                // bands, so only W and E need the stick past 0.3 on x. For example, (0.2, 0.1) is
                // at about 27°, in the E band, but returns nothing here.
                if (angle > -135 && angle <= -45 && y < 0.3f)
                {
                    return "S";
                }
                else if (angle > 135 || angle <= -135)
                {
                    if (x < -0.3f)
                    {
                        return "W";
                    }
                }
                else if (angle > 45 && angle <= 135 && y > -0.3f)
                {
                    return "N";
                }
                else if (angle > -45 && angle <= 45 && x > 0.3f)
                {
                    return "E";
                }
            }


            return "None";
        }

        // A player number outside 1–4, or a slot with no agent, gives "None".
        Agent wantedAgent = null;

        if (playerNum == 1)
        {
            wantedAgent = player[0];
        }
        else if (playerNum == 2)
        {
            wantedAgent = player[1];
        }
        else if (playerNum == 3)
        {
            wantedAgent = player[2];
        }
        else if (playerNum == 4)
        {
            wantedAgent = player[3];
        }
        else
        {
            return "None";
        }

        if (wantedAgent == null)
        {
            return "None";
        }

        if (wantedAgent.controllerType != "Keyboard")
        {

            float x;
            x = rewiredPlayer[playerNum - 1].GetAxis("UIHorizontal2");
            float y;
            y = rewiredPlayer[playerNum - 1].GetAxis("UIVertical2");

            joystickDirection = new Vector2(x, y);

            if (joystickDirection != Vector2.zero)
            {
                float angle;
                angle = Mathf.Atan2(joystickDirection.normalized.y, joystickDirection.normalized.x) * Mathf.Rad2Deg;

                if (angle > -135 && angle <= -45 && y < 0.3f)
                {
                    return "S";
                }
                else if (angle > 135 || angle <= -135)
                {
                    if (x < -0.3f)
                    {
                        return "W";
                    }
                }
                else if (angle > 45 && angle <= 135 && y > -0.3f)
                {
                    return "N";
                }
                else if (angle > -45 && angle <= 45 && x > 0.3f)
                {
                    return "E";
                }
            }

            // When the stick gives no direction while a menu, scrolling list, object buttons,
            // quest sheet or character sheet is open, the menu D-pad actions are used instead,
            // checked in the order up, down, left, right.
            if (gc.menuGUI.onMenu || gc.mainGUI.openedCharacterSelect || gc.mainGUI.openedScrollingMenu || wantedAgent.mainGUI.openedScrollingMenuPersonal || wantedAgent.worldSpaceGUI.openedObjectButtons || wantedAgent.mainGUI.openedQuestSheet || wantedAgent.mainGUI.openedCharacterSheet)
            {
                if (rewiredPlayer[playerNum - 1].GetButton("MenuUpJ"))
                {
                    return "N";
                }
                else if (rewiredPlayer[playerNum - 1].GetButton("MenuDownJ"))
                {
                    return "S";
                }
                else if (rewiredPlayer[playerNum - 1].GetButton("MenuLeftJ"))
                {
                    return "W";
                }
                else if (rewiredPlayer[playerNum - 1].GetButton("MenuRightJ"))
                {
                    return "E";
                }
            }
        }
        else if (wantedAgent.isPlayer == 1)
        {
            // A keyboard player 1 only ever produces "N" or "S", from the move keys; horizontal
            // keys give "None".
            if (rewiredPlayer[0].GetButton("MoveUpK"))
            {
                return "N";
            }
            else if (rewiredPlayer[0].GetButton("MoveDownK"))
            {
                return "S";
            }
        }

        return "None";
    }

    /// <summary>
    /// Returns a Rewired button-down for the agent's slot (isPlayer - 1). A global lock is ignored
    /// while a scrolling menu is open, and non-players (isPlayer 0) always get false.
    /// </summary>
    public bool pressButtonDown(string buttonName, Agent myAgent)
    {
        if (!cantPressButtons || gc.mainGUI.openedScrollingMenu || myAgent.mainGUI.openedScrollingMenuPersonal)
        {
            if (myAgent.isPlayer != 0)
            {
                if (rewiredPlayer[myAgent.isPlayer - 1].GetButtonDown(buttonName))
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
        else
            return false;
    }

    /// <summary>
    /// A mouse-down check that respects the global lock and, for the right button only, the
    /// right-click cooldown.
    /// </summary>
    public bool mouseButtonDown(int buttonNum)
    {
        if (!cantPressButtons)
        {
            if (Input.GetMouseButtonDown(buttonNum))
            {
                if (buttonNum == 1 && cantRightClick)
                {
                    return false;
                }
                else
                    return true;
            }
            else
                return false;
        }
        else
            return false;
    }

    /// <summary>
    /// A mouse-up check that respects only the global lock.
    /// </summary>
    public bool mouseButtonUp(int buttonNum)
    {
        if (!cantPressButtons)
        {
            if (Input.GetMouseButtonUp(buttonNum))
            {
                return true;
            }
            else
                return false;
        }
        else
            return false;
    }

    /// <summary>
    /// Reports one "press" of a gameplay button for a local player, merging digital button-down
    /// with analog trigger edges. The analog edge logic only applies when the chosen action name
    /// matches the slot's trigger key and the agent is not on keyboard.
    /// </summary>
    public bool keyCheck(buttonType button, Agent myAgent)
    {
        // The agent must be local, have interface and gameplay control, not be fallen in a hole,
        // and the global lock and both per-slot blocks must all be clear.
        if (myAgent.isPlayer > 0 && myAgent.localPlayer && !myAgent.mainGUI.noInterfaceControl && !myAgent.mainGUI.noGameplayControl && !cantPressButtons && cantPressGameplayButtonsP[myAgent.isPlayer - 1] == 0 && cantPressGameplayButtonsPB[myAgent.isPlayer - 1] == 0 && !myAgent.FellInHole())
        {
            int playerNum;
            playerNum = myAgent.isPlayer;

            if (playerNum == 0)
            {
                return false;
            }


            string append;

            float value;
            value = 0;

            bool useKeyboard;
            useKeyboard = false;
            // The legacy axis value is read only when player 1 is not on keyboard, even when the
            // agent being checked is another player. For a keyboard player 1, value stays 0.
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                useKeyboard = true;
            }

            if (playerNum == 1)
            {
                append = string.Empty;
                if (!useKeyboard)
                {
                    value = Input.GetAxis("Joy1 Axis 3");
                }
            }
            else if (playerNum == 2)
            {
                append = "2";
                if (!useKeyboard)
                {
                    value = Input.GetAxis("Joy2 Axis 3");
                }
            }
            else if (playerNum == 3)
            {
                append = "3";
                if (!useKeyboard)
                {
                    value = Input.GetAxis("Joy3 Axis 3");
                }
            }
            else if (playerNum == 4)
            {
                append = "4";
                if (!useKeyboard)
                {
                    value = Input.GetAxis("Joy4 Axis 3");
                }
            }

            append = string.Empty;

            bool isKeyboard;
            isKeyboard = false;

            // Only player 1 can use the "K" action names; every other slot uses the "J" names.
            if (playerNum == 1)
            {
                if (gc.playerAgent.controllerTypeSpecific == "Keyboard")
                {
                    isKeyboard = true;
                }
                else
                    isKeyboard = false;
            }
            else
                isKeyboard = false;

            // While an attack press is being swallowed by the interface, no button reports a
            // press.
            if (mainGUI[playerNum - 1].invInterface.justPressedAttackOnInterface)
            {
                return false;
            }

            string b;
            b = string.Empty;

            // Button types not listed here leave b empty, so no Rewired button matches them.
            switch (button)
            {
                case buttonType.Attack:
                    if (isKeyboard)
                    {
                        b = "AttackK";
                    }
                    else
                        b = "AttackJ";
                    break;
                case buttonType.Cancel:
                    if (isKeyboard)
                    {
                        b = "CancelK";
                    }
                    else
                        b = "CancelJ";
                    break;
                case buttonType.Interact:
                    if (isKeyboard)
                    {
                        b = "InteractK";
                    }
                    else
                        b = "InteractJ";
                    break;
                case buttonType.SpecialAbility:
                    if (isKeyboard)
                    {
                        b = "SpecialAbilityK";
                    }
                    else
                        b = "SpecialAbilityJ";
                    break;
                case buttonType.UseHealth:
                    if (isKeyboard)
                    {
                        b = "UseHealthK";
                    }
                    else
                        b = "UseHealthJ";
                    break;
            }

            if (alternativeTriggerMode)
            {
                bool teli;
                teli = rewiredPlayer[myAgent.isPlayer - 1].GetButtonDown(b);

                if (button == buttonType.Attack)
                {
                    // In the alternative mode the right trigger reads negative on the shared axis.
                    // Past -0.01, or on a button-down, an attack first closes any visible
                    // weapon-select popup, ends a thrown item or confirms a target before it
                    // counts as a plain attack.
                    if (value < -0.01f || teli)
                    {
                        if (useItemCheck(button, playerNum))
                        {

                            // Each weapon-select image gets 0.01 seconds left, so the popup closes
                            // on its next tick. The time scale returns to the selected value when
                            // the GUI allows speeding up.
                            if (myAgent.inventory.weaponSelectImageList[0].parentCanvasGroup.alpha != 0 && !myAgent.mainGUI.invInterface.itemButtons.activeSelf)
                            {
                                //set to 0.01 seconds left to close
                                for (int i = 0; i < myAgent.inventory.weaponSelectImageList.Count; i++)
                                {
                                    WeaponSelectImage weaponSelectImage = myAgent.inventory.weaponSelectImageList[i];
                                    weaponSelectImage.timeLeft = 0.01f;

                                    if (gc.mainGUI.CanSpeedUp())
                                    {
                                        gc.mainTimeScale = gc.selectedTimeScale;
                                        gc.SetTimeScale();
                                    }
                                }

                                if (button == buttonType.Attack)
                                {
                                    initialPressAttackTrigger[playerNum - 1] = true;
                                }

                                return true;
                            }

                            if (myAgent.mainGUI.invInterface.thrownItem != null)
                            {
                                if (button == buttonType.Attack)
                                {
                                    initialPressAttackTrigger[playerNum - 1] = true;
                                }

                                return true;
                            }

                            if (myAgent.mainGUI.showingTarget)
                            {
                                if (button == buttonType.Attack)
                                {
                                    initialPressAttackTrigger[playerNum - 1] = true;
                                }

                                lastRightTriggerVal[playerNum - 1] = 0.31f;
                                lastLeftTriggerVal[playerNum - 1] = 0.31f;
                                return true;
                            }
                        }
                    }
                }

                if (teli)
                {
                    if (useItemCheck(button, playerNum - 1))
                    {
                        if ((button != buttonType.Attack && button != buttonType.UseHealth) || myAgent.controllerType == "Keyboard")
                        {
                            return true;
                        }
                    }
                }

                // An attack edge fires once the axis goes below -0.3, as long as it has not risen
                // since the last reading and has not already been reported. Use-health mirrors
                // this on the positive side.
                if (button == buttonType.Attack && value < -0.3f && !initialPressAttackTrigger[playerNum - 1] && value <= lastRightTriggerVal[playerNum - 1])
                {
                    if (useItemCheck(button, playerNum - 1))
                    {
                        initialPressAttackTrigger[playerNum - 1] = true;
                        return true;
                    }
                }

                if (button == buttonType.UseHealth && value > 0.3f && !initialPressSpecialAbilityTrigger[playerNum - 1] && value >= lastLeftTriggerVal[playerNum - 1])
                {
                    if (useItemCheck(button, playerNum - 1))
                    {
                        initialPressSpecialAbilityTrigger[playerNum - 1] = true;
                        return true;
                    }
                }

                // Moving back toward rest re-arms the matching initial-press flag, so the next
                // crossing can report again.
                if (value > lastRightTriggerVal[playerNum - 1])
                {
                    initialPressAttackTrigger[playerNum - 1] = false;
                }
                else if (value < lastLeftTriggerVal[playerNum - 1])
                {
                    initialPressSpecialAbilityTrigger[playerNum - 1] = false;
                }

                // Plain edge check: for example, last -0.1 and now -0.5 crosses -0.3 and reports
                // true. The next frame at -0.6 finds last at -0.5, beyond the threshold, and
                // reports false.
                if (b == rightTriggerKey[playerNum - 1] && myAgent.controllerType != "Keyboard")
                {
                    if (value < -0.3f && lastRightTriggerVal[playerNum - 1] >= -0.3f && !initialPressAttackTrigger[playerNum - 1])
                    {
                        lastRightTriggerVal[playerNum - 1] = value;
                        return true;
                    }
                    else
                        lastRightTriggerVal[playerNum - 1] = value;
                    return false;
                }

                if (b == leftTriggerKey[playerNum - 1] && myAgent.controllerType != "Keyboard")
                {
                    if (value > 0.3f && lastLeftTriggerVal[playerNum - 1] <= 0.3f && !initialPressSpecialAbilityTrigger[playerNum - 1])
                    {
                        lastLeftTriggerVal[playerNum - 1] = value;
                        return true;
                    }
                    else
                    {
                        lastLeftTriggerVal[playerNum - 1] = value;
                    }
                    return false;
                }
            }
            else
            {
                bool teli;
                teli = false;

                // In the normal mode, amv is the Rewired button-down for the chosen action.
                bool amv;
                amv = rewiredPlayer[myAgent.isPlayer - 1].GetButtonDown(b);
                if (amv && useItemCheck(button, playerNum))
                {
                    if (rewiredPlayer[myAgent.isPlayer - 1].GetButtonDown(b))
                    {
                        // A button-down first dismisses a visible weapon-select popup, a thrown
                        // item or a target, and reports the press.
                        if (myAgent.inventory.weaponSelectImageList[0].parentCanvasGroup != null)
                        {
                            if (myAgent.inventory.weaponSelectImageList[0].parentCanvasGroup.alpha != 0 && !myAgent.mainGUI.invInterface.itemButtons.activeSelf)
                            {
                                //set to 0.01 seconds left to close
                                for (int i = 0; i < myAgent.inventory.weaponSelectImageList.Count; i++)
                                {
                                    WeaponSelectImage weaponSelectImage = myAgent.inventory.weaponSelectImageList[i];
                                    weaponSelectImage.timeLeft = 0.01f;

                                    if (gc.mainGUI.CanSpeedUp())
                                    {
                                        gc.mainTimeScale = gc.selectedTimeScale;
                                        gc.SetTimeScale();
                                    }
                                }

                                if (button == buttonType.Attack && !teli)
                                {
                                    initialPressAttackTrigger[playerNum - 1] = true;
                                }

                                return true;
                            }
                            else if (myAgent.mainGUI.invInterface.thrownItem != null)
                            {
                                if (button == buttonType.Attack && !teli)
                                {
                                    initialPressAttackTrigger[playerNum - 1] = true;
                                }

                                return true;
                            }
                            else if (myAgent.mainGUI.showingTarget)
                            {
                                if (button == buttonType.Attack && !teli)
                                {
                                    initialPressAttackTrigger[playerNum - 1] = true;
                                }

                                lastRightTriggerVal[playerNum - 1] = 0.31f;
                                lastLeftTriggerVal[playerNum - 1] = 0.31f;
                                return true;
                            }

                        }
                    }
                }

                // A button-down on a non-attack action, or on any keyboard action, reports
                // directly. A gamepad attack button-down also reports, and first marks the initial
                // press so the analog edge below does not count it again.
                if (amv && useItemCheck(button, playerNum - 1))
                {
                    if (button != buttonType.Attack || myAgent.controllerType == "Keyboard")
                    {
                        return true;
                    }
                }
                if (amv && useItemCheck(button, playerNum - 1))
                {
                    if (button == buttonType.Attack)
                    {
                        initialPressAttackTrigger[playerNum - 1] = true;
                    }
                    return true;
                }

                float eeee;
                // The trigger axis re-arms the attack edge once it reads lower than the last
                // stored value.
                eeee = rewiredPlayer[myAgent.isPlayer - 1].GetAxis("AttackTriggerJ");
                if (eeee < lastRightTriggerVal[playerNum - 1])
                {
                    initialPressAttackTrigger[playerNum - 1] = false;
                }

                // A rising edge past 0.3 reports once. For example, last 0.1 and now 0.5 gives
                // true and stores 0.5; holding at 0.5 gives false until the trigger drops below
                // 0.3 and rises again.
                if (b == rightTriggerKey[playerNum - 1] && myAgent.controllerType != "Keyboard")
                {
                    if (eeee > 0.3f && lastRightTriggerVal[playerNum - 1] <= 0.3f && !initialPressAttackTrigger[playerNum - 1])
                    {
                        lastRightTriggerVal[playerNum - 1] = eeee;
                        return true;
                    }
                    else
                        lastRightTriggerVal[playerNum - 1] = eeee;
                    return false;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Reports whether a gameplay button is held. Gamepad triggers are held when their analog value
    /// passes 0.3. Otherwise the Rewired button must be held and the gathered heldAttack or
    /// heldSpecialAbility flag must be set; FixedUpdate clears those flags.
    /// </summary>
    public bool keyCheckHeld(buttonType button, Agent myAgent)
    {
        int playerNum = myAgent.isPlayer;

        string append;

        float value;
        value = 0;

        // Non-players and remote players are never held; unlike keyCheck, no lock or block flag is
        // consulted.
        if (playerNum == 0 || !myAgent.localPlayer)
        {
            return false;
        }

        bool useKeyboard;
        useKeyboard = false;
        if (gc.playerAgent.controllerType == "Keyboard")
        {
            useKeyboard = true;
        }

        if (playerNum == 1)
        {
            append = string.Empty;
            if (!useKeyboard)
            {
                value = Input.GetAxis("Joy1 Axis 3");
            }
        }
        else if (playerNum == 2)
        {
            append = "2";
            if (!useKeyboard)
            {
                value = Input.GetAxis("Joy2 Axis 3");
            }
        }
        else if (playerNum == 3)
        {
            append = "3";
            if (!useKeyboard)
            {
                value = Input.GetAxis("Joy3 Axis 3");
            }
        }
        else if (playerNum == 4)
        {
            append = "4";
            if (!useKeyboard)
            {
                value = Input.GetAxis("Joy4 Axis 3");
            }
        }

        append = string.Empty;

        bool isKeyboard;
        isKeyboard = false;

        if (playerNum == 1)
        {
            if (gc.playerAgent.controllerTypeSpecific == "Keyboard")
            {
                isKeyboard = true;
            }
            else
                isKeyboard = false;
        }
        else
            isKeyboard = false;

        if (mainGUI[playerNum - 1].invInterface.justPressedAttackOnInterface)
        {
            return false;
        }

        string b;
        b = string.Empty;

        switch (button)
        {
            case buttonType.Attack:
                if (isKeyboard)
                {
                    b = "AttackK";
                }
                else
                    b = "AttackJ";
                break;
            case buttonType.Cancel:
                if (isKeyboard)
                {
                    b = "CancelK";
                }
                else
                    b = "CancelJ";
                break;
            case buttonType.Interact:
                if (isKeyboard)
                {
                    b = "InteractK";
                }
                else
                    b = "InteractJ";
                break;
            case buttonType.SpecialAbility:
                if (isKeyboard)
                {
                    b = "SpecialAbilityK";
                }
                else
                    b = "SpecialAbilityJ";
                break;
            case buttonType.UseHealth:
                if (isKeyboard)
                {
                    b = "UseHealthK";
                }
                else
                    b = "UseHealthJ";
                break;
        }

        // The alternative mode treats the shared axis below -0.3 as the right trigger held. The
        // other mode reads the Rewired AttackTriggerJ and LeftTrigger axes.
        if (alternativeTriggerMode)
        {
            if (b == rightTriggerKey[playerNum - 1] && !useKeyboard)
            {
                if (value < -0.3f)
                {
                    return true;
                }
            }

            if (rewiredPlayer[myAgent.isPlayer - 1].GetButton(b) && useItemCheck(button, playerNum))
            {
                if (heldAttack[playerNum - 1])
                {
                    return true;
                }
            }
            if (rewiredPlayer[myAgent.isPlayer - 1].GetButton(b) && useItemCheck(button, playerNum))
            {
                if (heldSpecialAbility[playerNum - 1])
                {
                    return true;
                }
            }
        }
        else
        {
            if (b == rightTriggerKey[playerNum - 1] && !useKeyboard)
            {
                if (rewiredPlayer[myAgent.isPlayer - 1].GetAxis("AttackTriggerJ") > 0.3f)
                {
                    return true;
                }
            }
            if (b == leftTriggerKey[playerNum - 1] && !useKeyboard)
            {
                if (rewiredPlayer[myAgent.isPlayer - 1].GetAxis("LeftTrigger") > 0.3f)
                {
                    return true;
                }
            }

            // A held button reports true if either gathered held flag is set for the slot,
            // whichever button type was asked for.
            if (rewiredPlayer[myAgent.isPlayer - 1].GetButton(b) && useItemCheck(button, playerNum))
            {
                if (heldAttack[playerNum - 1])
                {
                    return true;
                }
            }
            if (rewiredPlayer[myAgent.isPlayer - 1].GetButton(b) && useItemCheck(button, playerNum))
            {
                if (heldSpecialAbility[playerNum - 1])
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool useItemCheck(buttonType button, int playerNum)
    {

        return true;
    }

    /// <summary>
    /// Starts rumble at the given intensity and schedules a stop after the given seconds. A
    /// vibration setting of 50 halves the intensity and 0 disables it. When player 1 is on
    /// keyboard, players 2–4 use the settings one slot lower; for example, Vibrate(3, 0.8) then
    /// reads vibrationG2, and a value of 50 gives 0.4.
    /// </summary>
    public void Vibrate(int playerNum, float intensity, float seconds = 0.1f)
    {
        // Player 1 vibrates only with a gamepad.
        if (playerNum == 1 && gc.playerAgent.controllerType != "Keyboard")
        {
            if (gc.sessionDataBig.vibrationG1 == 50)
            {
                intensity *= 0.5f;
            }

            if (gc.sessionDataBig.vibrationG1 != 0)
            {
                DoVibration(playerNum, intensity);
                StartCoroutine(Vibrate2(playerNum, intensity, seconds));
            }

        }
        else if (playerNum == 2)
        {
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                if (gc.sessionDataBig.vibrationG1 == 50)
                {
                    intensity *= 0.5f;
                }

                if (gc.sessionDataBig.vibrationG1 != 0)
                {
                    DoVibration(2, intensity);
                    StartCoroutine(Vibrate2(playerNum, intensity, seconds));
                }
            }
            else
            {
                if (gc.sessionDataBig.vibrationG2 == 50)
                {
                    intensity *= 0.5f;
                }
                if (gc.sessionDataBig.vibrationG2 != 0)
                {
                    DoVibration(2, intensity);
                    StartCoroutine(Vibrate2(playerNum, intensity, seconds));
                }

            }
        }

        else if (playerNum == 3)
        {
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                if (gc.sessionDataBig.vibrationG2 == 50)
                {
                    intensity *= 0.5f;
                }
                if (gc.sessionDataBig.vibrationG2 != 0)
                {
                    DoVibration(3, intensity);
                    StartCoroutine(Vibrate2(playerNum, intensity, seconds));
                }

            }
            else
            {
                if (gc.sessionDataBig.vibrationG3 == 50)
                {
                    intensity *= 0.5f;
                }
                if (gc.sessionDataBig.vibrationG3 != 0)
                {
                    DoVibration(3, intensity);
                    StartCoroutine(Vibrate2(playerNum, intensity, seconds));
                }

            }
        }
        else if (playerNum == 4)
        {
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                if (gc.sessionDataBig.vibrationG3 == 50)
                {
                    intensity *= 0.5f;
                }
                if (gc.sessionDataBig.vibrationG3 != 0)
                {
                    DoVibration(4, intensity);
                    StartCoroutine(Vibrate2(playerNum, intensity, seconds));
                }

            }
            else
            {
                if (gc.sessionDataBig.vibrationG4 == 50)
                {
                    intensity *= 0.5f;
                }
                if (gc.sessionDataBig.vibrationG4 != 0)
                {
                    DoVibration(4, intensity);
                    StartCoroutine(Vibrate2(playerNum, intensity, seconds));
                }

            }
        }
    }

    IEnumerator Vibrate2(int playerNum, float intensity, float seconds)
    {
        // WaitForSeconds uses scaled time, so slow motion lengthens the rumble and a zero time
        // scale holds it until time resumes.
        yield return new WaitForSeconds(seconds);
        // The stop uses the same per-player conditions as Vibrate, so a keyboard player 1 is never
        // sent a stop.
        if (playerNum == 1 && gc.playerAgent.controllerType != "Keyboard")
        {
            DoVibration(1, 0);
        }
        else if (playerNum == 2)
        {
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                DoVibration(2, 0);
            }
            else
            {
                DoVibration(2, 0);
            }
        }
        else if (playerNum == 3)
        {
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                DoVibration(3, 0);
            }
            else
            {
                DoVibration(3, 0);
            }
        }
        else if (playerNum == 4)
        {
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                DoVibration(4, 0);
            }
            else
            {
                DoVibration(4, 0);
            }
        }
    }

    /// <summary>
    /// Rumbles the first joystick of the 1-based player's Rewired player, with the same intensity
    /// on both motors, if that joystick supports vibration.
    /// </summary>
    public void DoVibration(int playerNum, float intensity)
    {
        if (rewiredPlayer != null)
        {
            if (rewiredPlayer[playerNum-1].controllers.Joysticks.Count > 0)
            {
                if (rewiredPlayer[playerNum-1].controllers.Joysticks[0].supportsVibration)
                {
                    rewiredPlayer[playerNum-1].controllers.Joysticks[0].SetVibration(intensity, intensity);
                }
            }
        }
    }

    /// <summary>
    /// Stops rumble on the first joystick of Rewired player 0 always, of player 1 in co-op or
    /// four-player mode, and of players 2 and 3 in four-player mode.
    /// </summary>
    public void StopVibration()
    {
        if (rewiredPlayer != null)
        {
            if (rewiredPlayer[0].controllers.Joysticks.Count > 0)
            {
                if (rewiredPlayer[0].controllers.Joysticks[0].supportsVibration)
                {
                    rewiredPlayer[0].controllers.Joysticks[0].StopVibration();
                }
            }
            if (gc.coopMode)
            {
                if (rewiredPlayer[1].controllers.Joysticks.Count > 0)
                {
                    if (rewiredPlayer[1].controllers.Joysticks[0].supportsVibration)
                    {
                        rewiredPlayer[1].controllers.Joysticks[0].StopVibration();
                    }
                }
            }
            
            if (gc.fourPlayerMode)
            {
                if (rewiredPlayer[1].controllers.Joysticks.Count > 0)
                {
                    if (rewiredPlayer[1].controllers.Joysticks[0].supportsVibration)
                    {
                        rewiredPlayer[1].controllers.Joysticks[0].StopVibration();
                    }
                }

                if (rewiredPlayer[2].controllers.Joysticks.Count > 0)
                {
                    if (rewiredPlayer[2].controllers.Joysticks[0].supportsVibration)
                    {
                        rewiredPlayer[2].controllers.Joysticks[0].StopVibration();
                    }
                }

                if (rewiredPlayer[3].controllers.Joysticks.Count > 0)
                {
                    if (rewiredPlayer[3].controllers.Joysticks[0].supportsVibration)
                    {
                        rewiredPlayer[3].controllers.Joysticks[0].StopVibration();
                    }
                }
            }
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        // On losing focus (after SFX volume has been set up once), rumble stops, outOfFocus is
        // set, and, unless sound is allowed while unfocused, music pauses and SFX goes to 0. The
        // volume is cached first so it can be restored.
        if (gc != null && gc.didSetSoundEffectVol && !focusStatus)
        {
            StopVibration();
            Debug.Log("Window Lose Focus");
            gc.outOfFocus = true;
            if (!gc.soundWhenUnfocused)
            {
                gc.musicPlayer.Pause();
            }
            soundEffectVol = gc.SFXVolume;

            if (gc.SFXVolume != 0 && !gc.soundWhenUnfocused)
            {
                gc.SFXVolume = 0;
                gc.audioHandler.ChangeAllSoundVolumes();
            }
        }
        // On regaining focus, music unpauses and a cached non-zero SFX volume is restored.
        if (focusStatus)
        {
            Debug.Log("Window Gain Focus");
            gc.outOfFocus = false;
            gc.musicPlayer.UnPause();

            if (soundEffectVol != 0)
            {
                gc.SFXVolume = soundEffectVol;
                gc.audioHandler.ChangeAllSoundVolumes();
            }
        }

        // A keyboard player's tooltip is hidden, and the over-interface flag is reset outside
        // character select and creation, so a stale hover does not block clicks after refocus.
        if (gc != null && gc.playerAgent != null)
        {
            if (gc.playerAgent.controllerTypeSpecific == "Keyboard")
            {
                gc.mainGUI.invInterface.HideTooltip();
            }


            if (!gc.playerAgent.mainGUI.openedCharacterSelect && !gc.playerAgent.mainGUI.openedCharacterCreation)
            {
                gc.playerAgent.mainGUI.overInterface = false;
            }

            if (gc.multiplayerMode)
            {
                StartCoroutine(gc.chatLog.RetainCurrentVal());
            }


        }
    }

    /// <summary>
    /// On non-console builds, the alienFX resources are released on quit.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (!gc.consoleVersion)
        {
            gc.alienFX.ReleaseAlienFX();
        }
    }

    /// <summary>
    /// Cancels the topmost thing for slot i, in priority order: item buttons, then a dragged item,
    /// then a target. Only if none of these applies does it exit a box, close every open panel and
    /// stop the interaction, unless character select is open.
    /// </summary>
    public void CancelThings(int i)
    {
        if (mainGUI[i].openedItemButtons)
        {
            gc.audioHandler.Play(player[i], "HideInterface");

            mainGUI[i].invInterface.HideItemButtons();
        }
        else if (mainGUI[i].invInterface.draggedInvItem != null)
        {
            gc.audioHandler.Play(player[i], "BeginCombine");

            mainGUI[i].invInterface.PutDraggedItemBack();
        }
        else if (mainGUI[i].showingTarget)
        {
            mainGUI[i].invInterface.HideTarget();
        }
        else
        {
            if (!mainGUI[i].openedCharacterSelect)
            {
                // Cancel leaves the box the player is under only when no interface is showing, and
                // removes the limited invisibility that goes with it.
                if (!mainGUI[i].showingInterface && player[i].underBox)
                {
                    player[i].statusEffects.ExitBox(false);
                    player[i].statusEffects.RemoveInvisibleLimited();
                }

                if (mainGUI[i].openedInventory)
                {
                    mainGUI[i].HideInventory();
                }
                if (mainGUI[i].openedQuestSheet)
                {
                    mainGUI[i].HideQuestSheet();
   
                }
                if (mainGUI[i].openedBigImage)
                {
                    mainGUI[i].HideBigImage();
                }
                if (mainGUI[i].openedSetSeed)
                {
                    mainGUI[i].HideSetSeed();
                }
                if (mainGUI[i].openedCharacterSheet)
                {
                    mainGUI[i].HideCharacterSheet();

                }
                // The search goes up from the parent to the grandparent to the player's own
                // StopInteraction. A missing parent or component throws, and the innermost failure
                // is swallowed.
                if (player[i].interactionHelper.interactionObject != null)
                {
                    try
                    {
                        player[i].interactionHelper.interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
                    }
                    catch
                    {
                        try
                        {
                            player[i].interactionHelper.interactionObject.transform.parent.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
                        }
                        catch
                        {
                            try
                            {
                                player[i].StopInteraction();
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears the attack and special-ability flags for active slots, so FixedUpdate-driven readers
    /// see each press once, and steps the global dispatch countdown. It does nothing before game
    /// events start.
    /// </summary>
    void FixedUpdate()
    {
        if (!gc.gameEventsStarted)
        {
            return;
        }

        for (int i = 0; i < players; i++)
        {
            if (i == 0 || (gc.coopMode && i <= 1) || gc.fourPlayerMode)
            {
                string append;
                append = string.Empty;

                if (i > 0)
                {
                    append += (i + 1);
                }

                // A release of attack or special ability ends the swallowing of attack presses on
                // the interface for that slot.
                if (releasedAttack[i] || releasedSpecialAbility[i])
                {
                    mainGUI[i].invInterface.justPressedAttackOnInterface = false;
                }
            }
        }

        //Attack and special ability inputs are cleared every fixed update so they are only read once by the inventory and other classes.
        pressedAttack[0] = false;
        releasedAttack[0] = false;
        heldAttack[0] = false;
        pressedSpecialAbility[0] = false;
        releasedSpecialAbility[0] = false;
        heldSpecialAbility[0] = false;

        // Slot 1 is cleared in co-op, and slots 1–3 in four-player mode. Inactive slots are never
        // set, so they need no clearing.
        if (gc.coopMode)
        {
            pressedAttack[1] = false;
            releasedAttack[1] = false;
            heldAttack[1] = false;
            pressedSpecialAbility[1] = false;
            releasedSpecialAbility[1] = false;
            heldSpecialAbility[1] = false;
        }

        if (gc.fourPlayerMode)
        {
            pressedAttack[1] = false;
            releasedAttack[1] = false;
            heldAttack[1] = false;
            pressedAttack[2] = false;
            releasedAttack[2] = false;
            heldAttack[2] = false;
            pressedAttack[3] = false;
            releasedAttack[3] = false;
            heldAttack[3] = false;

            pressedSpecialAbility[1] = false;
            releasedSpecialAbility[1] = false;
            heldSpecialAbility[1] = false;
            pressedSpecialAbility[2] = false;
            releasedSpecialAbility[2] = false;
            heldSpecialAbility[2] = false;
            pressedSpecialAbility[3] = false;
            releasedSpecialAbility[3] = false;
            heldSpecialAbility[3] = false;
        }


        // The countdown goes from 1 to 2 to 0 over two fixed steps; any other value is left as it
        // is.
        if (cantPressGameplayButtons == 1)
        {
            cantPressGameplayButtons = 2;
        }
        else if (cantPressGameplayButtons == 2)
        {
            cantPressGameplayButtons = 0;
        }
    }
}
