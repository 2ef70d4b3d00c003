/*
 * Builds and runs one player's inventory screen. RealAwake clones a single slot prefab into the
 * player grid, the toolbar, NPC-chest, chest and use-on slots, and for the first player also into
 * the character-select grid, numbering each slot in one running sequence. LateSetup then fills in
 * the localized labels one frame later. Each frame, LateUpdate calls UpdateInvInterface and
 * TooltipUpdate. These place the cursor text, the tooltips, the dragged item and the selection
 * boxes, while ShowTooltip and ShowCursorText decide what those widgets say. Targeting runs
 * separately: ShowTarget starts a half-second highlight loop, and HideTarget stops it and removes
 * the highlights. Most branches depend on controller type and on whether co-op or four-player mode
 * is active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public partial class InvInterface : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake from the global game controller and read by nearly every method for mode
    /// flags such as coopMode, fourPlayerMode and levelEnded, so it must be set before RealAwake or
    /// any per-frame work runs.
    /// </summary>
    public GameController gc;
    public GameResources gr;
    /// <summary>
    /// Prefab cloned for every slot that RealAwake creates, whatever its type. Each clone must
    /// carry an InvSlot component and the child objects that RealAwake finds by name, such as
    /// ToolbarSlotNum, ToolbarArrowImage, InvItemIcon and InvItemCount.
    /// </summary>
    public GameObject slots;
    /// <summary>
    /// Prefab cloned once per character-select slot. Each copy is stored in the CharacterSelect
    /// component's slotAgent array at the slot's index and parented under that slot.
    /// </summary>
    public GameObject slotAgent;

    public MainGUI mainGUI;
    public WorldSpaceGUI worldSpaceGUI;
    public CanvasGroup canvasGroup;
    /// <summary>
    /// The owning agent's inventory data, fetched in RealAwake from the parent MainGUI's agent.
    /// Slot numbers used by the item buttons and by SwitchTooltip index into its InvItemList.
    /// </summary>
    public InvDatabase database;
    /// <summary>
    /// Read by UpdateInvInterface while a chest is open, to decide whether the take-all button
    /// should read Close or TakeAll. When it is null that check is skipped.
    /// </summary>
    public InvDatabase chestDatabase;
    public InvDatabase npcChestDatabase;

    /// <summary>
    /// Screen-space tooltip, entry 0 in every paired tooltip array below. Keyboard play positions
    /// it at the mouse, and gamepad play eases it toward tooltipYPos.
    /// </summary>
    public GameObject tooltip;
    public Canvas tooltipCanvas;
    /// <summary>
    /// World-space tooltip found under the world-space GUI's Scaler, entry 1 in the paired arrays.
    /// Only single-player gamepad play over chest or NPC-chest slots writes to it.
    /// </summary>
    public GameObject tooltipWorldSpace;
    public Transform tooltipParentOver;
    /// <summary>
    /// Parent targets for the screen tooltip. SetTooltipPosition moves the first player's tooltip
    /// under one of these to change its draw order: Over, Under, or Under with a mask while a chest
    /// is open.
    /// </summary>
    public Transform tooltipParentUnder;
    public Transform tooltipParentUnderMask;
    /// <summary>
    /// Parents the world-space tooltip moves under when it describes a chest slot or an NPC-chest
    /// slot, so it appears next to that container.
    /// </summary>
    public Transform tooltipParentChest;
    public Transform tooltipParentNPCChest;
    public Transform instructionText;
    public Text instructionText1;
    public Text instructionText2;
    public Text instructionText3;
    public Text instructionText4;
    /// <summary>
    /// Each tooltip text array has two entries, one for the screen tooltip and one for the
    /// world-space tooltip, filled from children 1 to 5 in RealAwake. Array 0 carries the title,
    /// array 1 the description, and arrays 2 to 4 the three action lines.
    /// </summary>
    public Text[] tooltipText0;
    public Text[] tooltipText1;
    public Text[] tooltipText2;
    public Text[] tooltipText3;
    public Text[] tooltipText4;
    public Image instructionTextImage1;
    public Image instructionTextImage2;
    public Image instructionTextImage3;
    public Image instructionTextImage4;
    /// <summary>
    /// Button prompt images beside the three action lines, in the same screen/world-space pairing.
    /// ShowTooltip toggles their Canvas components, kept in the arrays below, rather than the
    /// objects themselves.
    /// </summary>
    public Image[] tooltipButtonImage;
    public Image[] tooltipButtonImage2;
    public Image[] tooltipButtonImage3;
    public Canvas[] tooltipButtonImageCanvas;
    public Canvas[] tooltipButtonImageCanvas2;
    public Canvas[] tooltipButtonImageCanvas3;
    public GameObject[] tooltipButtonImageGo;
    public GameObject[] tooltipButtonImage2Go;
    public GameObject[] tooltipButtonImage3Go;
    public RectTransform tooltipRect;
    /// <summary>
    /// Y positions that TooltipUpdate eases the two tooltips toward. SetTooltipPosition writes
    /// them, using -1000 for a tooltip that should be moved out of the way.
    /// </summary>
    public float tooltipYPos = 0f;
    public float tooltipWorldSpaceYPos = 0f;
    /// <summary>
    /// Parent of all five cursor text lines. UpdateInvInterface repositions it every frame while
    /// cursor text or targeting is visible.
    /// </summary>
    public Transform cursorTextHolder;
    public Canvas cursorTextHolderCanvas;
    public GameObject cursorText;
    public GameObject cursorText2;
    public GameObject cursorText3;
    public GameObject cursorText4;
    public GameObject cursorText5;
    public RectTransform cursorTextRect;
    public RectTransform cursorTextRect2;
    public RectTransform cursorTextRect3;
    public RectTransform cursorTextRect4;
    public RectTransform cursorTextRect5;
    public GameObject cursorTextBackground;
    public RectTransform cursorTextBackgroundRect;
    public Canvas cursorTextBackgroundCanvas;
    public GameObject cursorTextBackground2;
    public RectTransform cursorTextBackgroundRect2;
    public Image cursorTextBackgroundImage2;
    public Canvas cursorTextBackgroundCanvas2;
    public Text cursorTextString;
    public Text cursorTextString2;
    public Text cursorTextString3;
    public Text cursorTextString4;
    public Text cursorTextString5;
    /// <summary>
    /// False until the cursor text has been placed once. The first placement skips the right-edge
    /// clamp in UpdateInvInterface.
    /// </summary>
    public bool cursorTextActivatedOnce;
    /// <summary>
    /// Last screen position used for cursor text and the keyboard tooltip. UpdateInvInterface fills
    /// it from the mouse, the interface target or the projected target image, and the drop prompt
    /// reuses it later in the same frame.
    /// </summary>
    public Vector3 mousePosition;
    public Canvas cursorTextCanvas;
    public Canvas cursorTextCanvas2;
    public Canvas cursorTextCanvas3;
    public Canvas cursorTextCanvas4;
    public Canvas cursorTextCanvas5;
    public GameObject invBackground;
    public GameObject itemButtons;
    /// <summary>
    /// Visible object that follows the mouse, or snaps to the hovered slot, while an item is held.
    /// draggedInvItem holds the item itself.
    /// </summary>
    public GameObject draggedItem;
    public Image draggedItemImage;
    public Canvas draggedItemCanvas;
    public Text draggedItemText;
    /// <summary>
    /// Taken from the game resources' gamepad cursor sprites 0, 1 and 2. ShowTooltip compares
    /// draggedItemImage's sprite with targetHighlightSprite to decide whether to offer a combine
    /// prompt.
    /// </summary>
    public Sprite targetSprite;
    public Sprite target2Sprite;
    public Sprite targetHighlightSprite;

    /// <summary>
    /// Every slot this interface owns, in creation order: player grid, toolbar, NPC chest, chest,
    /// use-on, then character select. The character-select slots are created by the first player
    /// and also appended here for the other players. LateUpdate calls Slots[0].ResetSortedItems
    /// every frame, so this list must not be empty once RealAwake has run.
    /// </summary>
    public List<InvSlot> Slots = new List<InvSlot>();
    /// <summary>
    /// Only AddItemAtEmptySlot writes this list, and it replaces existing entries whose name is
    /// null, so nothing is stored while the list is empty.
    /// </summary>
    public List<InvItem> Items = new List<InvItem>();
    /// <summary>
    /// Four button records, created at the end of RealAwake. ShowItemButtons fills them in order
    /// (use or equip, drop, throw, combine), and PressedItemButton reads entry buttonNum minus one.
    /// </summary>
    public List<ItemButton> ItemButtonList = new List<ItemButton>();

    /// <summary>
    /// The item currently held by the cursor, or null. ShowDraggedItem sets it, HideDraggedItem
    /// clears it, and UpdateInvInterface shows a drop prompt while it is set and no slot is
    /// hovered.
    /// </summary>
    public InvItem draggedInvItem;
    /// <summary>
    /// Set by the Throw item button to the last selected slot's item. HideThrownItem and the start
    /// of item targeting clear it.
    /// </summary>
    public InvItem thrownItem;
    public PlayfieldObject curTargetedObject;

    /// <summary>
    /// Index into database.InvItemList of the item whose action buttons are open.
    /// </summary>
    public int itemButtonSlot;

    /// <summary>
    /// Last non-null slot passed to ShowTooltip. SetTooltipPosition uses it to choose the
    /// world-space tooltip, and TooltipUpdate eases the tooltip only while it is set or the
    /// take-all button is selected.
    /// </summary>
    public InvSlot tooltipInvslot;

    public GameObject selectionBoxMain;
    public GameObject selectionBoxWorldSpace;
    public GameObject selectionBoxCharSelect;

    public Transform selectionBoxMainTr;
    public Transform selectionBoxWorldSpaceTr;
    public Transform selectionBoxCharSelectTr;

    public Canvas selectionBoxMainCanvas;
    public Canvas selectionBoxWorldSpaceCanvas;
    public Canvas selectionBoxCharSelectCanvas;

    public Animator selectionBoxMainAnimator;
    public Animator selectionBoxWorldSpaceAnimator;
    public Animator selectionBoxCharSelectAnimator;
    /// <summary>
    /// Set by OnSelectionBox and reset to false at the end of every UpdateInvInterface. A selection
    /// box therefore stays visible only while OnSelectionBox keeps being called each frame before
    /// that point.
    /// </summary>
    public bool onSelectionBoxMain;
    public bool onSelectionBoxWorldSpace;

    public Animator selectionBoxAnimator;
    public float moveSpeed = 0.1f;

    /// <summary>
    /// Found under the shared main GUI. Its position stands in for the mouse while any quest sheet
    /// is open.
    /// </summary>
    public InterfaceTarget interfaceTarget;
    /// <summary>
    /// Name key looked up in the Interface names to build the prompt shown on a usable use-on slot.
    /// </summary>
    public string useOnType;
    /// <summary>
    /// Localized prompt strings filled by LateSetup. Until that coroutine has run they are null.
    /// </summary>
    public string clickTo;
    public string leftClickTo;
    public string rightClickTo;
    public string assignToToolbar;
    public string dropItem;

    public Color32 backgroundColorRed;
    public Color32 backgroundColorGreen;
    private ColorBlock cb;

    /// <summary>
    /// True for one frame after DirtySlots and for two frames after DirtySlotsMoreTime.
    /// </summary>
    public bool slotsDirty = false;
    /// <summary>
    /// Keeps ShowTargetCoroutine looping. HideTarget checks it first, so hiding twice does no work.
    /// </summary>
    public bool showingTarget = false;
    public Agent cursorTextAgent;

    /// <summary>
    /// RealAwake places numSlotRows slots (5) left to right, 80 apart, then starts the next line.
    /// numSlotCols is the number of such lines: 5 for gamepad or four-player-without-toolbar, 4 for
    /// keyboard.
    /// </summary>
    public int numSlotRows;
    public int numSlotCols;

    /// <summary>
    /// Set at the start of RealAwake. LateUpdate does nothing until it is true.
    /// </summary>
    private bool isRealAwake;

    /// <summary>
    /// totalSlotNumber of the first slot in each group, recorded while RealAwake builds that group.
    /// A group with zero slots leaves its value unchanged.
    /// </summary>
    public int firstChestSlot;
    public int firstNPCChestSlot;

    public int firstUseOnSlot;
    public int firstCharacterSelectSlot;

    /// <summary>
    /// One-frame input guards. RightClickInvInterface sets preventRightClicks after it consumes a
    /// click. PutDraggedItemBack and HideTarget set justPressedAttackOnInterface. ThrowDraggedItem
    /// sets justThrewItem. UpdateInvInterface clears justOpenedChest and justClosedMainMenu every
    /// frame.
    /// </summary>
    public bool preventRightClicks;
    public bool justOpenedChest;
    public bool justClosedInterface;
    public bool justClosedMainMenu;
    public bool justPressedInteract;
    public bool justPressedInventory;
    public bool justPressedAttackOnInterface;
    public bool justThrewItem;

    /// <summary>
    /// While true, UpdateInvInterface sets the canvas alpha to 0.1 and closes any open item buttons
    /// every frame.
    /// </summary>
    public bool transparentInventory = false;

    public bool gotOriginalTooltipPositions = false;

    /// <summary>
    /// Set by TargetAnywhere when the cursor is over a walkable spot for the current command, and
    /// cleared by HideTarget. ShowTooltip shows the keyboard combine hint only while
    /// cursorHighlight is true.
    /// </summary>
    public bool cursorHighlight;
    public bool cursorHighlightTargetAnywhere;
    public bool cursorHighlightTargetObjects;

    /// <summary>
    /// Localized labels shared by every InvInterface instance. Each instance's LateSetup writes the
    /// same values, and ShowCursorText and ShowTooltip read them, so they are null until some
    /// LateSetup has run.
    /// </summary>
    public static string hatefulName;
    public static string annoyedName;
    public static string friendlyName;
    public static string loyalName;
    public static string alignedName;
    public static string submissiveName;
    public static string neutralName;
    public static string guiltyName;
    public static string innocentName;
    public static string ammoName;
    public static string chargeTimeName;
    public static string timeName;
    public static string secondsName;
    public static string countName;
    public static string infiniteName;
    public static string durabilityName;
    public static string baseDamageName;
    public static string addOnsName;
    public static string bonusesName;
    public static string contentsName;

    /// <summary>
    /// Layout position reused while RealAwake places slots. Each slot group resets it to its own
    /// starting corner.
    /// </summary>
    int slotXPos = -128;
    int slotYPos = 96;
    void Awake()
    {
        // Cached here because RealAwake reads gr for sprites and almost every method dereferences
        // gc. The game controller must therefore exist before this component wakes.
        gc = GameController.gameController;
        gr = gc.gameResources;
    }
    /// <summary>
    /// One-time construction of the interface, expected to run before any per-frame work. The
    /// parent transform must carry a MainGUI whose agent is assigned, because the database, the
    /// world-space GUI and the controller type are all read through it.
    /// </summary>
    public void RealAwake()
    {
        this.isRealAwake = true;
        database = base.transform.parent.GetComponent<MainGUI>().agent.GetComponent<InvDatabase>();
        cursorTextString = cursorText.GetComponent<Text>();
        cursorTextString2 = cursorText2.GetComponent<Text>();
        cursorTextString3 = cursorText3.GetComponent<Text>();
        cursorTextString4 = cursorText4.GetComponent<Text>();
        cursorTextString5 = cursorText5.GetComponent<Text>();

        cursorTextRect = cursorText.GetComponent<RectTransform>();
        cursorTextRect2 = cursorText2.GetComponent<RectTransform>();
        cursorTextRect3 = cursorText3.GetComponent<RectTransform>();
        cursorTextRect4 = cursorText4.GetComponent<RectTransform>();
        cursorTextRect5 = cursorText5.GetComponent<RectTransform>();

        cursorTextBackgroundRect = cursorTextBackground.GetComponent<RectTransform>();
        cursorTextBackgroundRect2 = cursorTextBackground2.GetComponent<RectTransform>();
        cursorTextBackgroundImage2 = cursorTextBackground2.GetComponent<Image>();
        mainGUI = base.transform.parent.GetComponent<MainGUI>();
        worldSpaceGUI = base.transform.parent.GetComponent<MainGUI>().agent.worldSpaceGUI;
        canvasGroup = GetComponent<CanvasGroup>();
        tooltipRect = tooltip.GetComponent<RectTransform>();
        // Gamepad cursor sprites are taken by index: 0 is the normal target, 1 the alternate and 2
        // the highlight. ShowDraggedItem and ShowTooltip rely on sprite 0 and sprite 2.
        targetSprite = gr.gamepadCursors[0];
        target2Sprite = gr.gamepadCursors[1];
        targetHighlightSprite = gr.gamepadCursors[2];
        cursorTextHolderCanvas = cursorTextHolder.GetComponent<Canvas>();

        backgroundColorRed = new Color32(56, 000, 000, 200);
        backgroundColorGreen = new Color32(00, 109, 010, 124);

        // For keyboard play, the cursor text lines are moved to x = 0 while keeping their y, so
        // all five lines share one left position.
        if (mainGUI.agent.controllerTypeSpecific == "Keyboard")
        {
            cursorText.transform.localPosition = new Vector3(0, cursorText.transform.localPosition.y, 0);
            cursorText2.transform.localPosition = new Vector3(0, cursorText2.transform.localPosition.y, 0);
            cursorText3.transform.localPosition = new Vector3(0, cursorText3.transform.localPosition.y, 0);
            cursorText4.transform.localPosition = new Vector3(0, cursorText4.transform.localPosition.y, 0);
            cursorText5.transform.localPosition = new Vector3(0, cursorText5.transform.localPosition.y, 0);
        }
        // Looks for SelectionBox under this player's own GUI. When Find returns null, reading
        // gameObject throws and the catch falls back to the shared main GUI. The fallback uses
        // SelectionBox2 by default, or SelectionBox3 or SelectionBox4 for players 3 and 4 in
        // four-player mode.
        try
        {
            selectionBoxMain = mainGUI.transform.Find("SelectionBox").gameObject;
        }
        catch
        {
            selectionBoxMain = gc.mainGUI.transform.Find("SelectionBox2").gameObject;
            // Sorting override is turned off only on SelectionBox2, before players 3 and 4 switch
            // to their own box.
            selectionBoxMain.GetComponent<Canvas>().overrideSorting = false;
            if (gc.fourPlayerMode)
            {
                if (mainGUI.agent.isPlayer == 3)
                {
                    selectionBoxMain = gc.mainGUI.transform.Find("SelectionBox3").gameObject;
                }
                else if (mainGUI.agent.isPlayer == 4)
                {
                    selectionBoxMain = gc.mainGUI.transform.Find("SelectionBox4").gameObject;
                }
            }
        }

        // Every player's RealAwake reactivates all four shared boxes and then disables the unused
        // ones. Co-op keeps boxes 1 and 2, plain single player keeps box 1, and four-player mode
        // keeps all four.
        gc.mainGUI.transform.Find("SelectionBox").gameObject.SetActive(true);
        gc.mainGUI.transform.Find("SelectionBox2").gameObject.SetActive(true);
        gc.mainGUI.transform.Find("SelectionBox3").gameObject.SetActive(true);
        gc.mainGUI.transform.Find("SelectionBox4").gameObject.SetActive(true);
        if (gc.coopMode)
        {
            gc.mainGUI.transform.Find("SelectionBox3").gameObject.SetActive(false);
            gc.mainGUI.transform.Find("SelectionBox4").gameObject.SetActive(false);
        }
        else if (!gc.fourPlayerMode)
        {
            gc.mainGUI.transform.Find("SelectionBox2").gameObject.SetActive(false);
            gc.mainGUI.transform.Find("SelectionBox3").gameObject.SetActive(false);
            gc.mainGUI.transform.Find("SelectionBox4").gameObject.SetActive(false);
        }

        selectionBoxWorldSpace = worldSpaceGUI.transform.Find("Scaler").transform.Find("SelectionBox").gameObject;
        selectionBoxCharSelect = gc.mainGUI.transform.Find("SelectionBoxCharSelect").gameObject;
        selectionBoxMainTr = selectionBoxMain.transform;
        selectionBoxWorldSpaceTr = selectionBoxWorldSpace.transform;
        selectionBoxCharSelectTr = selectionBoxCharSelect.transform;
        selectionBoxMainCanvas = selectionBoxMain.GetComponent<Canvas>();
        selectionBoxWorldSpaceCanvas = selectionBoxWorldSpace.GetComponent<Canvas>();
        selectionBoxCharSelectCanvas = selectionBoxCharSelect.GetComponent<Canvas>();
        selectionBoxMainAnimator = selectionBoxMain.GetComponent<Animator>();
        selectionBoxWorldSpaceAnimator = selectionBoxWorldSpace.GetComponent<Animator>();
        selectionBoxCharSelectAnimator = selectionBoxCharSelect.GetComponent<Animator>();
        interfaceTarget = gc.mainGUI.transform.Find("InterfaceTarget").GetComponent<InterfaceTarget>();

        // The world-space tooltip's canvas is enabled once and left on. SetTooltipPosition and
        // TooltipUpdate show or hide it by moving it.
        tooltipWorldSpace = worldSpaceGUI.transform.Find("Scaler").transform.Find("Tooltip").gameObject;
        tooltipWorldSpace.GetComponent<Canvas>().enabled = true;

        draggedInvItem = null;
        thrownItem = null;

        // Gamepad tooltips stay enabled from the start. HideTooltip leaves them on except while a
        // quest sheet is open, and their visibility comes from positioning instead.
        if (mainGUI.agent.controllerType != "Keyboard")
        {
            this.tooltipCanvas.enabled = true;
        }

        instructionText = mainGUI.invContent.transform.Find("InstructionText");
        instructionText1 = instructionText.Find("InstructionText1").GetComponent<Text>();
        instructionText2 = instructionText.Find("InstructionText2").GetComponent<Text>();
        instructionText3 = instructionText.Find("InstructionText3").GetComponent<Text>();
        instructionText4 = instructionText.Find("InstructionText4").GetComponent<Text>();
        // Every tooltip array holds two entries: index 0 for the screen tooltip and index 1 for
        // the world-space tooltip. ShowTooltip picks one through slotStart.
        tooltipText0 = new Text[2];
        tooltipText1 = new Text[2];
        tooltipText2 = new Text[2];
        tooltipText3 = new Text[2];
        tooltipText4 = new Text[2];
        tooltipButtonImage = new Image[2];
        tooltipButtonImage2 = new Image[2];
        tooltipButtonImage3 = new Image[2];
        tooltipButtonImageCanvas = new Canvas[2];
        tooltipButtonImageCanvas2 = new Canvas[2];
        tooltipButtonImageCanvas3 = new Canvas[2];
        tooltipButtonImageGo = new GameObject[2];
        tooltipButtonImage2Go = new GameObject[2];
        tooltipButtonImage3Go = new GameObject[2];
        // Tooltip lines are taken by child index 1 to 5, so the prefab's child order must match.
        // Child 0 is not used here.
        tooltipText0[0] = (Text)tooltip.transform.GetChild(1).GetComponent<Text>();
        tooltipText1[0] = (Text)tooltip.transform.GetChild(2).GetComponent<Text>();
        tooltipText2[0] = (Text)tooltip.transform.GetChild(3).GetComponent<Text>();
        tooltipText3[0] = (Text)tooltip.transform.GetChild(4).GetComponent<Text>();
        tooltipText4[0] = (Text)tooltip.transform.GetChild(5).GetComponent<Text>();
        tooltipText0[1] = (Text)tooltipWorldSpace.transform.GetChild(1).GetComponent<Text>();
        tooltipText1[1] = (Text)tooltipWorldSpace.transform.GetChild(2).GetComponent<Text>();
        tooltipText2[1] = (Text)tooltipWorldSpace.transform.GetChild(3).GetComponent<Text>();
        tooltipText3[1] = (Text)tooltipWorldSpace.transform.GetChild(4).GetComponent<Text>();
        tooltipText4[1] = (Text)tooltipWorldSpace.transform.GetChild(5).GetComponent<Text>();
        tooltipButtonImage[0] = tooltip.transform.Find("ItemActionImage").GetComponent<Image>();
        tooltipButtonImage[1] = tooltipWorldSpace.transform.Find("ItemActionImage").GetComponent<Image>();

        // Action lines are given a top-left pivot, centred text, a 450 by 48 box and y positions
        // -128, -158 and -188, so they sit 30 apart. The first prompt image sits at -138, beside
        // the first line.
        tooltipText2[0].rectTransform.pivot = new Vector2(0f, 1f);
        tooltipText3[0].rectTransform.pivot = new Vector2(0f, 1f);
        tooltipText4[0].rectTransform.pivot = new Vector2(0f, 1f);
        tooltipText2[1].rectTransform.pivot = new Vector2(0f, 1f);
        tooltipText3[1].rectTransform.pivot = new Vector2(0f, 1f);
        tooltipText4[1].rectTransform.pivot = new Vector2(0f, 1f);
        tooltipText2[0].alignment = TextAnchor.UpperCenter;
        tooltipText3[0].alignment = TextAnchor.UpperCenter;
        tooltipText4[0].alignment = TextAnchor.UpperCenter;
        tooltipText2[1].alignment = TextAnchor.UpperCenter;
        tooltipText3[1].alignment = TextAnchor.UpperCenter;
        tooltipText4[1].alignment = TextAnchor.UpperCenter;
        tooltipText2[0].rectTransform.sizeDelta = new Vector2(450f, 48f);
        tooltipText3[0].rectTransform.sizeDelta = new Vector2(450f, 48f);
        tooltipText4[0].rectTransform.sizeDelta = new Vector2(450f, 48f);
        tooltipText2[1].rectTransform.sizeDelta = new Vector2(450f, 48f);
        tooltipText3[1].rectTransform.sizeDelta = new Vector2(450f, 48f);
        tooltipText4[1].rectTransform.sizeDelta = new Vector2(450f, 48f);
        tooltipText2[0].rectTransform.anchoredPosition = new Vector2(-115f, -128f);
        tooltipText3[0].rectTransform.anchoredPosition = new Vector2(-115f, -158);
        tooltipText4[0].rectTransform.anchoredPosition = new Vector2(-115f, -188);
        tooltipText2[1].rectTransform.anchoredPosition = new Vector2(-115f, -128f);
        tooltipText3[1].rectTransform.anchoredPosition = new Vector2(-115f, -158);
        tooltipText4[1].rectTransform.anchoredPosition = new Vector2(-115f, -188);
        tooltipButtonImage[0].rectTransform.anchoredPosition = new Vector2(-115f, -138f);
        tooltipButtonImage[1].rectTransform.anchoredPosition = new Vector2(-115f, -138f);

        // Simplified Chinese, or the special character-sizing option, turns off best-fit sizing
        // for the description line so the font size stays fixed.
        if (gc.sessionDataBig.gameLanguage == "schinese" || gc.sessionDataBig.specialCharacterSizeFitting)
        {
            tooltipText1[0].resizeTextForBestFit = false;
            tooltipText1[1].resizeTextForBestFit = false;
        }
        // controllerTypeSpecific decides this layout, while most other code checks controllerType.
        // Gamepads left-align the action lines and shift them 30 right to make room for the button
        // images. Keyboard play centres the pivot, widens the lines to 600 and sets x to 160.
        if (mainGUI.agent.controllerTypeSpecific != "Keyboard")
        {
            for (int aa = 0; aa < 2; aa++)
            {
                tooltipText2[aa].alignment = TextAnchor.UpperLeft;
                tooltipText2[aa].transform.localPosition = new Vector3(tooltipText2[aa].transform.localPosition.x + 30f, tooltipText2[aa].transform.localPosition.y, tooltipText2[aa].transform.localPosition.z);
                tooltipText3[aa].alignment = TextAnchor.UpperLeft;
                tooltipText3[aa].transform.localPosition = new Vector3(tooltipText3[aa].transform.localPosition.x + 30f, tooltipText3[aa].transform.localPosition.y, tooltipText3[aa].transform.localPosition.z);
                tooltipText4[aa].alignment = TextAnchor.UpperLeft;
                tooltipText4[aa].transform.localPosition = new Vector3(tooltipText4[aa].transform.localPosition.x + 30f, tooltipText4[aa].transform.localPosition.y, tooltipText4[aa].transform.localPosition.z);
            }
        }
        else
        {
            for (int aa = 0; aa < 2; aa++)
            {
                tooltipText2[aa].rectTransform.pivot = new Vector2(0.5f, 0.5f);
                tooltipText3[aa].rectTransform.pivot = new Vector2(0.5f, 0.5f);
                tooltipText4[aa].rectTransform.pivot = new Vector2(0.5f, 0.5f);
                tooltipText2[aa].rectTransform.sizeDelta = new Vector2(600f, 48f);
                tooltipText3[aa].rectTransform.sizeDelta = new Vector2(600f, 48f);
                tooltipText4[aa].rectTransform.sizeDelta = new Vector2(600f, 48f);
                tooltipText2[aa].rectTransform.localPosition = new Vector2(160f, tooltipText2[aa].rectTransform.localPosition.y);
                tooltipText3[aa].rectTransform.localPosition = new Vector2(160f, tooltipText3[aa].rectTransform.localPosition.y);
                tooltipText4[aa].rectTransform.localPosition = new Vector2(160f, tooltipText4[aa].rectTransform.localPosition.y);
            }
        }
        instructionTextImage1 = instructionText.Find("InstructionTextImage1").GetComponent<Image>();
        instructionTextImage2 = instructionText.Find("InstructionTextImage2").GetComponent<Image>();
        instructionTextImage3 = instructionText.Find("InstructionTextImage3").GetComponent<Image>();
        instructionTextImage4 = instructionText.Find("InstructionTextImage4").GetComponent<Image>();
        tooltipButtonImage2[0] = (Image)tooltip.transform.Find("ItemActionImage2").GetComponent<Image>();
        tooltipButtonImage3[0] = (Image)tooltip.transform.Find("ItemActionImage3").GetComponent<Image>();
        tooltipButtonImageCanvas[0] = tooltipButtonImage[0].GetComponent<Canvas>();
        tooltipButtonImageCanvas2[0] = tooltipButtonImage2[0].GetComponent<Canvas>();
        tooltipButtonImageCanvas3[0] = tooltipButtonImage3[0].GetComponent<Canvas>();
        tooltipButtonImageGo[0] = tooltipButtonImage[0].gameObject;
        tooltipButtonImage2Go[0] = tooltipButtonImage2[0].gameObject;
        tooltipButtonImage3Go[0] = tooltipButtonImage3[0].gameObject;

        tooltipButtonImage2[1] = tooltipWorldSpace.transform.Find("ItemActionImage2").GetComponent<Image>();
        tooltipButtonImage3[1] = tooltipWorldSpace.transform.Find("ItemActionImage3").GetComponent<Image>();
        tooltipButtonImageCanvas[1] = tooltipButtonImage[1].GetComponent<Canvas>();
        tooltipButtonImageCanvas2[1] = tooltipButtonImage2[1].GetComponent<Canvas>();
        tooltipButtonImageCanvas3[1] = tooltipButtonImage3[1].GetComponent<Canvas>();
        tooltipButtonImageGo[1] = tooltipButtonImage[1].gameObject;
        tooltipButtonImage2Go[1] = tooltipButtonImage2[1].gameObject;
        tooltipButtonImage3Go[1] = tooltipButtonImage3[1].gameObject;

        // In four-player mode without a toolbar, the first action line and its button image move
        // down 30 to fill the space left by the assign-to-toolbar line.
        if (gc.fourPlayerMode && mainGUI.fourPlayerNoToolbar)
        {
            for (int aa = 0; aa < 2; aa++)
            {
                tooltipText2[aa].transform.localPosition = new Vector2(tooltipText2[aa].transform.localPosition.x, tooltipText2[aa].transform.localPosition.y - 30f);
                tooltipButtonImage[aa].transform.localPosition = new Vector2(tooltipButtonImage[aa].transform.localPosition.x, tooltipButtonImage[aa].transform.localPosition.y - 30f);
            }
        }

        // Same Animator as selectionBoxMainAnimator, kept under a second field.
        selectionBoxAnimator = selectionBoxMain.GetComponent<Animator>();

        // LateSetup waits one frame before writing labels, so the slot building below finishes
        // first.
        StartCoroutine(LateSetup());
        // Lets RealAwake run again: slots from an earlier call are removed from the shared main
        // GUI's AllSlots list and destroyed before new ones are made.
        for (int aa = 0; aa < Slots.Count; aa++)// destroy old inventory
        {
            if (Slots[aa] != null)
            {
                gc.mainGUI.AllSlots.Remove(Slots[aa]);
                Destroy(Slots[aa].gameObject);
            }
        }
        Slots.Clear();
        slotXPos = -128;
        slotYPos = 96;
        // Gamepad grid: 5 lines of 5 starting at y 32, giving 25 slots numbered 0 to 24. Keyboard
        // grid: 4 lines of 5 starting at y 110, giving 20 slots numbered 0 to 19.
        numSlotRows = 5;
        if (mainGUI.agent.controllerTypeSpecific != "Keyboard" || (gc.fourPlayerMode && mainGUI.fourPlayerNoToolbar))
        {
            numSlotCols = 5;
            slotYPos = 32;
        }
        else
        {
            numSlotCols = 4;
            slotYPos = 110;
        }
        int totSl = 0;
        int realTotSl = 0;
        int trueSl = 0;
        for (int aa = 0; aa < numSlotCols; aa++)// Instantiate slots
        {
            for (int i = 0; i < numSlotRows; i++)
            {
                GameObject invSlot = Instantiate(slots) as GameObject;
                invSlot.GetComponent<InvSlot>().slotNumber = totSl;
                invSlot.GetComponent<InvSlot>().totalSlotNumber = realTotSl;
                invSlot.GetComponent<InvSlot>().realTotalSlotNumber = trueSl;
                invSlot.GetComponent<InvSlot>().slotType = "Player";
                invSlot.GetComponent<InvSlot>().slotTypePlayer = true;
                invSlot.transform.Find("ToolbarSlotNum").gameObject.SetActive(false);
                // Only the gamepad grid reaches numbers above 19. Its fifth line, slots 20 to 24,
                // is moved to y 112 by the aa == 3 reset below. Slots 20 to 23 get labels 1 to 4
                // and arrows turned 180, 270, 90 and 0 degrees, while slot 24 (20 + 5 - 1) is
                // skipped by the totSl - 19 != 5 test.
                if (totSl > 19)
                {
                    if (mainGUI.agent.controllerTypeSpecific == "Keyboard" || totSl - 19 != 5)
                    {
                        if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                        {
                            invSlot.transform.Find("ToolbarSlotNum").GetComponent<Text>().text = "" + (totSl - 19);
                        }
                        GameObject arrowObj = invSlot.transform.Find("ToolbarArrowImage").gameObject;
                        if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                        {
                            arrowObj.SetActive(true);
                        }
                        else
                        {
                            arrowObj.SetActive(false);
                        }
                        if (totSl == 20)
                        {
                            arrowObj.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
                        }
                        else if (totSl == 21)
                        {
                            arrowObj.transform.localRotation = Quaternion.Euler(0f, 0f, 270);
                        }
                        else if (totSl == 22)
                        {
                            arrowObj.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
                        }
                    }
                }

                Slots.Add(invSlot.GetComponent<InvSlot>());
                mainGUI.AllSlots.Add(invSlot.GetComponent<InvSlot>());
                invSlot.name = "InvSlot (" + (aa + 1) + "." + (i + 1) + ")";
                // Grid slots are parented under the first child of this object's first child.
                // Their canvas is read from that parent.
                invSlot.transform.SetParent(this.transform.GetChild(0).transform.GetChild(0).transform);
                invSlot.GetComponent<RectTransform>().localPosition = new Vector3(slotXPos, slotYPos, 0f);
                slotXPos += 80;
                // At the end of each line, x returns to -128 and y drops 80. After the fourth
                // line, y jumps to 112, which places a fifth line above the grid.
                if (i == numSlotRows - 1)
                {
                    slotXPos = -128;
                    slotYPos -= 80;
                    if (aa == 3)
                    {
                        slotYPos = 112;
                    }

                }
                invSlot.transform.localScale = new Vector3(1f, 1f, 1f);
                invSlot.GetComponent<InvSlot>().canvas = invSlot.transform.parent.GetComponent<Canvas>();
                totSl++;
                realTotSl++;
                trueSl++;
            }
        }
        // Steps both counters back by one line. Keyboard goes from 20 to 15, gamepad from 25 to
        // 20. The toolbar numbers below follow from these values, and realTotSl gets the line back
        // after the toolbar is built.
        totSl -= numSlotRows;
        realTotSl -= numSlotRows;

        // Keyboard toolbar: totSl is raised by 5 (to 20), so the five slots get slotNumbers 20 to
        // 24 and labels 1 to 5. They sit in one row at y 0, 80 apart, under the Toolbar object.
        // Their totalSlotNumber continues from realTotSl (15 to 19).
        if (mainGUI.agent.controllerTypeSpecific == "Keyboard" && (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar))
        {
            totSl += 5;
            slotXPos = -128;
            slotYPos = 0;
            database.toolbarSlots = 5;
            for (int aa = 0; aa < database.toolbarSlots; aa++)
            {

                GameObject toolbarSlot = Instantiate(slots) as GameObject;
                toolbarSlot.GetComponent<InvSlot>().slotNumber = totSl;
                toolbarSlot.GetComponent<InvSlot>().totalSlotNumber = realTotSl;
                toolbarSlot.GetComponent<InvSlot>().realTotalSlotNumber = trueSl;
                toolbarSlot.GetComponent<InvSlot>().slotType = "Toolbar";
                toolbarSlot.GetComponent<InvSlot>().slotTypeToolbar = true;
                if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                {
                    toolbarSlot.transform.Find("ToolbarSlotNum").GetComponent<Text>().text = "" + (totSl - 19);
                }
                Slots.Add(toolbarSlot.GetComponent<InvSlot>());
                mainGUI.AllSlots.Add(toolbarSlot.GetComponent<InvSlot>());
                toolbarSlot.name = "ToolbarSlot (" + aa + ")";
                toolbarSlot.transform.SetParent(mainGUI.transform.Find("Toolbar"));
                toolbarSlot.GetComponent<RectTransform>().localPosition = new Vector3(slotXPos, slotYPos, 0f);
                slotXPos += 80;
                toolbarSlot.transform.localScale = new Vector3(1f, 1f, 1f);
                toolbarSlot.GetComponent<InvSlot>().canvas = toolbarSlot.transform.parent.GetComponent<Canvas>();
                totSl++;
                realTotSl++;
                trueSl++;
            }
        }
        else
        {
            // Gamepad or no-toolbar layout: the inventory, quest and character buttons and the
            // three outlines are hidden, and the toolbar's own images are made fully transparent.
            // The toolbar slots are laid out in a cross instead.
            foreach (Transform child in mainGUI.transform)
            {
                if (child.gameObject.name == "InvButton" || child.gameObject.name == "QuestButton" || child.gameObject.name == "CharacterButton" || child.gameObject.name == "Outline1" || child.gameObject.name == "Outline2" || child.gameObject.name == "Outline3")
                {
                    child.gameObject.SetActive(false);
                }
            }
            mainGUI.toolbar.GetComponent<Image>().color = (new Color32(255, 255, 255, 0));
            mainGUI.toolbar.transform.GetChild(0).GetComponent<Image>().color = (new Color32(255, 255, 255, 0));
            database.toolbarSlots = 5;
            for (int aa = 0; aa < database.toolbarSlots; aa++)
            {

                GameObject invSlot = Instantiate(slots) as GameObject;
                invSlot.GetComponent<InvSlot>().slotNumber = totSl;
                invSlot.GetComponent<InvSlot>().totalSlotNumber = realTotSl;
                invSlot.GetComponent<InvSlot>().slotType = "Toolbar";
                invSlot.GetComponent<InvSlot>().slotTypeToolbar = true;
                invSlot.transform.Find("ToolbarSlotNum").gameObject.SetActive(false);
                GameObject arrowObj = invSlot.transform.Find("ToolbarArrowImage").gameObject;
                if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                {
                    arrowObj.SetActive(true);
                }
                else
                {
                    arrowObj.SetActive(false);
                }
                if (totSl == 20)
                {
                    arrowObj.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
                }
                else if (totSl == 21)
                {
                    arrowObj.transform.localRotation = Quaternion.Euler(0f, 0f, 270);
                }
                else if (totSl == 22)
                {
                    arrowObj.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
                }

                Slots.Add(invSlot.GetComponent<InvSlot>());
                mainGUI.AllSlots.Add(invSlot.GetComponent<InvSlot>());
                invSlot.name = "ToolbarSlot (" + aa + ")";
                invSlot.transform.SetParent(mainGUI.transform.Find("Toolbar"));
                // xPls shifts the cross sideways: 476 for the second co-op player, 33 for other
                // gamepad or no-toolbar layouts, 0 for keyboard. Slot 0 sits above, 1 left, 2
                // right and 3 below. Slot 4 is placed at x 2000, far from the other four.
                int xPls = 0;
                if (mainGUI.agent.controllerType != "Keyboard" || (gc.fourPlayerMode && mainGUI.fourPlayerNoToolbar))
                {
                    if (gc.coopMode)
                    {
                        if (mainGUI.agent == gc.playerAgent2)
                        {
                            xPls = 476;
                        }
                        else
                        {
                            xPls = 33;
                        }
                    }
                    else
                    {
                        xPls = 33;
                    }
                }
                if (aa == 0)
                {
                    invSlot.GetComponent<RectTransform>().localPosition = new Vector3(-90 + xPls, 68f, 0f);
                }
                else if (aa == 1)
                {
                    invSlot.GetComponent<RectTransform>().localPosition = new Vector3(-170 + xPls, 28f, 0f);
                }
                else if (aa == 2)
                {
                    invSlot.GetComponent<RectTransform>().localPosition = new Vector3(-10 + xPls, 28f, 0f);
                }
                else if (aa == 3)
                {
                    invSlot.GetComponent<RectTransform>().localPosition = new Vector3(-90 + xPls, -12f, 0f);
                }
                else if (aa == 4)
                {
                    invSlot.GetComponent<RectTransform>().localPosition = new Vector3(2000f, 68f, 0f);
                }
                invSlot.transform.localScale = new Vector3(1f, 1f, 1f);
                invSlot.GetComponent<InvSlot>().canvas = invSlot.transform.parent.GetComponent<Canvas>();
                totSl++;
                realTotSl++;
            }
        }

        // slotNumber restarts at 0 for each container group. realTotSl regains the line subtracted
        // earlier: keyboard 20 + 5 = 25, gamepad 25 + 5 = 30. That value becomes the first
        // NPC-chest slot's totalSlotNumber.
        totSl = 0;
        realTotSl += numSlotRows;
        slotXPos = -200;
        slotYPos = 0;

        // NPC-chest slots form one row starting at x -200, 80 apart, under the NPC chest's first
        // child. Their canvas is read from two levels up.
        for (int i = 0; i < database.npcInvSlots; i++)
        {

            if (i == 0)
            {
                firstNPCChestSlot = realTotSl;
            }
            GameObject invSlot = Instantiate(slots) as GameObject;
            invSlot.GetComponent<InvSlot>().slotNumber = i;
            invSlot.GetComponent<InvSlot>().totalSlotNumber = realTotSl;
            invSlot.GetComponent<InvSlot>().slotType = "NPCChest";
            invSlot.GetComponent<InvSlot>().slotTypeNPCChest = true;
            Slots.Add(invSlot.GetComponent<InvSlot>());
            mainGUI.AllSlots.Add(invSlot.GetComponent<InvSlot>());
            invSlot.name = "NPCSlot (" + i + ")";
            invSlot.transform.SetParent(worldSpaceGUI.npcChest.transform.GetChild(0));
            invSlot.GetComponent<RectTransform>().localPosition = new Vector3(slotXPos, slotYPos, 0f);
            slotXPos += 80;
            invSlot.transform.localScale = new Vector3(1f, 1f, 1f);
            invSlot.GetComponent<InvSlot>().canvas = invSlot.transform.parent.transform.parent.GetComponent<Canvas>();
            totSl++;
            realTotSl++;
        }

        // Chest slots form one row starting at x -80, 80 apart, under the chest's first child, and
        // continue the running totalSlotNumber after the NPC-chest slots.
        slotXPos = -80;
        slotYPos = 0;

        for (int i = 0; i < database.chestInvSlots; i++)
        {

            if (i == 0)
            {
                firstChestSlot = realTotSl;
            }
            GameObject invSlot = Instantiate(slots) as GameObject;
            invSlot.GetComponent<InvSlot>().slotNumber = i;
            invSlot.GetComponent<InvSlot>().totalSlotNumber = realTotSl;
            invSlot.GetComponent<InvSlot>().slotType = "Chest";
            invSlot.GetComponent<InvSlot>().slotTypeChest = true;
            invSlot.transform.Find("ToolbarSlotNum").gameObject.SetActive(false);
            Slots.Add(invSlot.GetComponent<InvSlot>());
            mainGUI.AllSlots.Add(invSlot.GetComponent<InvSlot>());
            invSlot.name = "ChestSlot (" + i + ")";
            invSlot.transform.SetParent(worldSpaceGUI.chest.transform.GetChild(0));
            invSlot.GetComponent<RectTransform>().localPosition = new Vector3(slotXPos, slotYPos, 0f);
            slotXPos += 80;
            invSlot.transform.localScale = new Vector3(1f, 1f, 1f);
            invSlot.GetComponent<InvSlot>().canvas = invSlot.transform.parent.transform.parent.GetComponent<Canvas>();
            totSl++;
            realTotSl++;
        }

        // Use-on slots copy the player grid's line count and spacing but always start at y 32,
        // whatever the controller. firstUseOnSlot records the totalSlotNumber of the first one.
        slotXPos = -128;
        slotYPos = 32;
        totSl = 0;
        for (int aa = 0; aa < numSlotCols; aa++)// Instantiate useOn slots
        {
            for (int i = 0; i < numSlotRows; i++)
            {
                if (aa == 0 && i == 0)
                {
                    firstUseOnSlot = realTotSl;
                }
                GameObject invSlot = Instantiate(slots) as GameObject;
                invSlot.GetComponent<InvSlot>().slotNumber = totSl;
                invSlot.GetComponent<InvSlot>().totalSlotNumber = realTotSl;
                invSlot.GetComponent<InvSlot>().slotType = "UseOn";
                invSlot.GetComponent<InvSlot>().slotTypeUseOn = true;
                invSlot.transform.Find("ToolbarSlotNum").gameObject.SetActive(false);
                Slots.Add(invSlot.GetComponent<InvSlot>());
                mainGUI.AllSlots.Add(invSlot.GetComponent<InvSlot>());
                invSlot.name = "UseOnSlot (" + (aa + 1) + "." + (i + 1) + ")";

                invSlot.transform.SetParent(worldSpaceGUI.useOn.transform);
                invSlot.GetComponent<RectTransform>().localPosition = new Vector3(slotXPos, slotYPos, 0f);
                slotXPos += 80;
                if (i == numSlotRows - 1)
                {
                    slotXPos = -128;
                    slotYPos -= 80;
                    if (aa == 3)
                    {
                        slotYPos = 112;
                    }
                }
                invSlot.transform.localScale = new Vector3(1f, 1f, 1f);
                invSlot.GetComponent<InvSlot>().canvas = invSlot.transform.parent.transform.parent.GetComponent<Canvas>();

                totSl++;
                realTotSl++;
            }
        }

        // Only the first player's interface builds the character-select grid: 6 lines of 8 slots
        // (48 in total) from (-280, 0), 80 apart. FakeStart is called first, and the
        // CharacterSelect's slotAgent array must hold at least 48 entries.
        if (mainGUI.agent == gc.playerAgent)
        {
            CharacterSelect cs = GameObject.Find("CharacterSelectMenu").GetComponent<CharacterSelect>();
            cs.FakeStart();

            slotXPos = -280;
            slotYPos = 0;
            totSl = 0;
            // Slots 32 to 47, the last two lines, show the cancel sprite taken from the GUI sprite
            // list at index 16.
            Sprite cancelSprite = gr.gui[16];
            for (int aa = 0; aa < 6; aa++)// Instantiate character slots
            {
                for (int i = 0; i < 8; i++)
                {
                    if (aa == 0 && i == 0)
                    {
                        firstCharacterSelectSlot = realTotSl;
                    }
                    GameObject invSlot = Instantiate(slots) as GameObject;
                    invSlot.GetComponent<InvSlot>().slotNumber = totSl;
                    invSlot.GetComponent<InvSlot>().totalSlotNumber = realTotSl;
                    invSlot.GetComponent<InvSlot>().slotType = "CharacterSelect";
                    invSlot.GetComponent<InvSlot>().slotTypeCharacterSelect = true;
                    invSlot.transform.Find("ToolbarSlotNum").gameObject.SetActive(false);
                    invSlot.transform.Find("InvItemIcon").gameObject.SetActive(false);
                    invSlot.transform.Find("InvItemCount").gameObject.SetActive(false);
                    Slots.Add(invSlot.GetComponent<InvSlot>());
                    mainGUI.AllSlots.Add(invSlot.GetComponent<InvSlot>());
                    // In co-op and four-player mode the same slot objects are added to the other
                    // players' Slots and AllSlots lists. Those players' MainGUI and InvInterface
                    // must already exist when this runs.
                    if (gc.coopMode || gc.fourPlayerMode)
                    {
                        gc.playerAgent2.mainGUI.invInterface.Slots.Add(invSlot.GetComponent<InvSlot>());
                        gc.playerAgent2.mainGUI.AllSlots.Add(invSlot.GetComponent<InvSlot>());
                        if (gc.fourPlayerMode)
                        {
                            gc.playerAgent3.mainGUI.invInterface.Slots.Add(invSlot.GetComponent<InvSlot>());
                            gc.playerAgent3.mainGUI.AllSlots.Add(invSlot.GetComponent<InvSlot>());
                            gc.playerAgent4.mainGUI.invInterface.Slots.Add(invSlot.GetComponent<InvSlot>());
                            gc.playerAgent4.mainGUI.AllSlots.Add(invSlot.GetComponent<InvSlot>());
                        }
                    }
                    invSlot.name = "CharacterSelectSlot (" + (aa + 1) + "." + (i + 1) + ")";

                    invSlot.transform.SetParent(mainGUI.characterSelect.transform.Find("CharacterBoxes"));
                    invSlot.GetComponent<RectTransform>().localPosition = new Vector3(slotXPos, slotYPos, 0f);
                    cs.slotAgent[totSl] = Instantiate(slotAgent) as GameObject;
                    cs.slotAgent[totSl].transform.position = invSlot.transform.position;
                    cs.slotAgent[totSl].transform.SetParent(invSlot.transform);
                    cs.slotAgent[totSl].transform.localScale = new Vector3(1f, 1f, 1f);
                    invSlot.GetComponent<InvSlot>().canvas = invSlot.transform.parent.transform.parent.GetComponent<Canvas>();
                    slotXPos += 80;
                    if (i == 7)
                    {
                        slotXPos = -280;
                        slotYPos -= 80;
                    }
                    invSlot.transform.localScale = new Vector3(1f, 1f, 1f);
                    if (totSl >= 32)
                    {
                        invSlot.GetComponent<InvSlot>().itemImage.sprite = cancelSprite;
                    }
                    totSl++;
                    realTotSl++;
                }
            }
        }

        // Creates the four records that ShowItemButtons and PressedItemButton address by index 0
        // to 3.
        for (int i = 0; i < 4; i++)
        {
            this.ItemButtonList.Add(new ItemButton());
        }
    }

    /// <summary>
    /// Re-reads only the inventory database. It searches up the hierarchy for a MainGUI, where
    /// RealAwake reads the direct parent.
    /// </summary>
    public void RealAwakeB()
    {
        database = base.GetComponentInParent<MainGUI>().agent.GetComponent<InvDatabase>();
    }
    void Start()
    {
    }
    /// <summary>
    /// Runs one frame after RealAwake and fills the instruction, tooltip and static labels from the
    /// name database. Until it finishes, the prompt strings and static names are null.
    /// </summary>
    public IEnumerator LateSetup()
    {
        yield return null;

        if (mainGUI.agent.controllerTypeSpecific == "Keyboard")
        {
            instructionText1.text = gc.nameDB.GetName("InvInstr1", "Interface");
            instructionText2.text = gc.nameDB.GetName("InvInstr2", "Interface");
            instructionText3.text = string.Empty;
            instructionText4.text = string.Empty;
            for (int aa = 0; aa < 2; aa++)
            {
                tooltipText3[aa].text = string.Empty;
                tooltipText4[aa].text = string.Empty;
            }
            instructionTextImage1.gameObject.SetActive(false);
            instructionTextImage2.gameObject.SetActive(false);
            instructionTextImage3.gameObject.SetActive(false);
            instructionTextImage4.gameObject.SetActive(false);
        }
        else
        {
            // Gamepad shows four instruction lines (InvInstr3 to 6) with their button images. Both
            // tooltips pre-fill the assign line with InvInstr5 and the drop line with InvInstr6;
            // the assign line is left blank in four-player mode without a toolbar. The instruction
            // lines are then moved to x 0.
            instructionText1.text = gc.nameDB.GetName("InvInstr3", "Interface");
            instructionText2.text = gc.nameDB.GetName("InvInstr4", "Interface");
            instructionText3.text = gc.nameDB.GetName("InvInstr5", "Interface");
            instructionText4.text = gc.nameDB.GetName("InvInstr6", "Interface");
            for (int aa = 0; aa < 2; aa++)
            {
                if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                {
                    tooltipText3[aa].text = gc.nameDB.GetName("InvInstr5", "Interface");
                }
                else
                {
                    tooltipText3[aa].text = string.Empty;
                }
                tooltipText4[aa].text = gc.nameDB.GetName("InvInstr6", "Interface");
            }

            Vector3 instructionText1pos = instructionText1.rectTransform.localPosition;
            Vector3 instructionText2pos = instructionText2.rectTransform.localPosition;
            Vector3 instructionText3pos = instructionText3.rectTransform.localPosition;
            Vector3 instructionText4pos = instructionText4.rectTransform.localPosition;
            instructionText1.rectTransform.localPosition = new Vector3(0f, instructionText1pos.y, instructionText1pos.z);
            instructionText2.rectTransform.localPosition = new Vector3(0f, instructionText2pos.y, instructionText2pos.z);
            instructionText3.rectTransform.localPosition = new Vector3(0f, instructionText3pos.y, instructionText3pos.z);
            instructionText4.rectTransform.localPosition = new Vector3(0f, instructionText4pos.y, instructionText4pos.z);
        }

        hatefulName = gc.nameDB.GetName("Hateful", "Interface");
        annoyedName = gc.nameDB.GetName("Annoyed", "Interface");
        friendlyName = gc.nameDB.GetName("Friendly", "Interface");
        loyalName = gc.nameDB.GetName("Loyal", "Interface");
        alignedName = gc.nameDB.GetName("Aligned", "Interface");
        submissiveName = gc.nameDB.GetName("Submissive", "Interface");
        neutralName = gc.nameDB.GetName("Neutral", "Interface");
        guiltyName = gc.nameDB.GetName("Guilty", "Interface");
        innocentName = gc.nameDB.GetName("Innocent", "Interface");
        ammoName = gc.nameDB.GetName("Ammo", "Interface");
        chargeTimeName = gc.nameDB.GetName("ChargeTime", "Interface");
        timeName = gc.nameDB.GetName("Time", "Interface");
        secondsName = gc.nameDB.GetName("Seconds", "Interface");
        countName = gc.nameDB.GetName("Count", "Interface");
        infiniteName = gc.nameDB.GetName("Infinite", "Interface");
        durabilityName = gc.nameDB.GetName("Durability", "Interface");
        baseDamageName = gc.nameDB.GetName("BaseDamage", "Interface");
        addOnsName = gc.nameDB.GetName("AddOns", "Interface");
        bonusesName = gc.nameDB.GetName("Bonus", "Interface");
        contentsName = gc.nameDB.GetName("Contents", "Interface");

        // assignToToolbar and dropItem default to the gamepad keys InvInstr5 and InvInstr6.
        // Keyboard play replaces them with InvInstr2 and InvInstr1, the same keys its instruction
        // lines use.
        clickTo = gc.nameDB.GetName("ClickTo", "Interface");
        leftClickTo = gc.nameDB.GetName("LeftClickTo", "Interface");
        rightClickTo = gc.nameDB.GetName("RightClickTo", "Interface");
        assignToToolbar = gc.nameDB.GetName("InvInstr5", "Interface");
        dropItem = gc.nameDB.GetName("InvInstr6", "Interface");
        if (mainGUI.agent.controllerTypeSpecific == "Keyboard")
        {
            assignToToolbar = gc.nameDB.GetName("InvInstr2", "Interface");
            dropItem = gc.nameDB.GetName("InvInstr1", "Interface");
        }
    }

    /// <summary>
    /// Each short overload forwards to the four-argument version, filling in an empty second line,
    /// no hovered object, and colour code 0 (no colour override).
    /// </summary>
    public void ShowCursorText(string myText)
    {
        this.ShowCursorText(myText, string.Empty, null, 0);
    }
    public void ShowCursorText(string myText, string myText2)
    {
        this.ShowCursorText(myText, myText2, null, 0);
    }

    public void ShowCursorText(string myText, int specificColor)
    {
        this.ShowCursorText(myText, string.Empty, null, specificColor);
    }

    public void ShowCursorText(string myText, string myText2, PlayfieldObject myPlayfieldObject)
    {
        this.ShowCursorText(myText, myText2, myPlayfieldObject, 0);
    }
    public void ShowCursorText(string myText, string myText2, PlayfieldObject myPlayfieldObject, int specificColor)
    {
        bool player2QuestSheet = false;
        bool player3QuestSheet = false;
        bool player4QuestSheet = false;

        if (gc.levelEnded)
        {
            return;
        }
        // Releases the previously hovered agent's showingCursorText flag before anything else, so
        // only the newest hovered agent keeps it.
        if (cursorTextAgent != null)
        {
            cursorTextAgent.showingCursorText = false;
            cursorTextAgent = null;
        }
        if (gc.coopMode || gc.fourPlayerMode)
        {
            if (gc.mainGUI2.openedQuestSheet && gc.mainGUI2.questSheetScript.openedByPlayer == gc.playerAgent2)
            {
                player2QuestSheet = true;
            }
            if (gc.fourPlayerMode)
            {
                if (gc.mainGUI3.openedQuestSheet && gc.mainGUI3.questSheetScript.openedByPlayer == gc.playerAgent3)
                {
                    player3QuestSheet = true;
                }

                if (gc.mainGUI4.openedQuestSheet && gc.mainGUI4.questSheetScript.openedByPlayer == gc.playerAgent4)
                {
                    player4QuestSheet = true;
                }
            }
        }
        // Text is shown only while the mouse cursor is visible, for gamepad players, or while
        // players 2, 3 or 4 have their own quest sheet open.
        if (Cursor.visible || mainGUI.agent.controllerType != "Keyboard" || player2QuestSheet || player3QuestSheet || player4QuestSheet)
        {
            cursorTextCanvas.enabled = true;
            cursorTextString.text = myText;
            // A name turns yellow (255, 225, 0) when the thing is owned: an agent with ownerID
            // above 0, an object with owner above 0, or an item whose owner is a non-player agent
            // (isPlayer 0). Everything else, including a null object, is shown in white.
            if (myPlayfieldObject != null)
            {
                if (myPlayfieldObject.playfieldObjectType == "Agent")
                {
                    Agent tempAgent = (Agent)myPlayfieldObject;
                    cursorTextAgent = tempAgent;
                    cursorTextAgent.showingCursorText = true;
                    if (gc.levelType == "Normal")
                    {
                        try
                        {
                            // In normal levels, hovering a non-local agent that is hurt but not at
                            // 0 health asks its health bar to show. Any exception is logged and
                            // otherwise ignored.
                            if (tempAgent.health != tempAgent.healthMax && tempAgent.health != 0 && tempAgent.localPlayer == false)
                            {
                                tempAgent.agentHealthBar.ChangeHealth(true, false);
                            }
                        }
                        catch
                        {
                            Debug.LogError("Error in AgentHealthBar ChangeHealth: " + tempAgent);
                        }
                    }
                    if (tempAgent.ownerID > 0)
                    {
                        cursorTextString.color = new Color32(255, 225, 000, 255);
                    }
                    else
                    {
                        cursorTextString.color = Color.white;
                    }
                }
                else if (myPlayfieldObject.playfieldObjectType == "ObjectReal")
                {
                    ObjectReal tempObj = (ObjectReal)myPlayfieldObject;
                    if (tempObj.owner > 0)
                    {
                        cursorTextString.color = new Color32(255, 225, 000, 255);
                    }
                    else
                    {
                        cursorTextString.color = Color.white;
                    }
                }
                else if (myPlayfieldObject.playfieldObjectType == "Item")
                {
                    Item tempItem = (Item)myPlayfieldObject;
                    if (tempItem.owner != null)
                    {
                        if (tempItem.owner.isPlayer == 0)
                        {
                            cursorTextString.color = new Color32(255, 225, 000, 255);
                        }
                        else
                        {
                            cursorTextString.color = Color.white;
                        }
                    }
                    else
                    {
                        cursorTextString.color = Color.white;
                    }
                }
            }
            else
            {
                cursorTextString.color = Color.white;
            }
            // The second line is skipped when empty or equal to "\n()". Keywords are matched by
            // substring in a fixed order, so the first match wins: text containing both "Hateful"
            // and "Loyal" shows the hateful label in red.
            if (myText2 != string.Empty && myText2 != "\n()")
            {
                if (myText2.Contains("Hateful"))
                {
                    cursorTextString2.color = Color.red;
                    cursorTextString2.text = "\n(" + hatefulName + ")";
                }
                else if (myText2.Contains("Annoyed"))
                {
                    cursorTextString2.color = new Color32(255, 155, 000, 255);
                    cursorTextString2.text = "\n(" + annoyedName + ")";
                }
                else if (myText2.Contains("Friendly"))
                {
                    cursorTextString2.color = Color.cyan;
                    cursorTextString2.text = "\n(" + friendlyName + ")";
                }
                else if (myText2.Contains("Loyal"))
                {
                    cursorTextString2.color = Color.cyan;
                    cursorTextString2.text = "\n(" + loyalName + ")";
                }
                else if (myText2.Contains("Aligned"))
                {
                    cursorTextString2.color = Color.green;
                    cursorTextString2.text = "\n(" + alignedName + ")";
                }
                else if (myText2.Contains("Submissive"))
                {
                    cursorTextString2.color = Color.green;
                    cursorTextString2.text = "\n(" + submissiveName + ")";
                }
                else if (myText2.Contains("Teleport"))
                {
                    // Teleport, Requirement, Steam, character-change and password messages treat
                    // the whole second text as a lookup key. Requirement keys come from the Unlock
                    // names and the others from the Interface names.
                    cursorTextString2.color = Color.red;
                    cursorTextString2.text = "\n" + gc.nameDB.GetName(myText2, "Interface");
                }
                else if (myText2.Contains("Requirement"))
                {
                    cursorTextString2.color = Color.red;
                    cursorTextString2.text = "\n(" + gc.nameDB.GetName(myText2, "Unlock") + ")";
                }
                else if (myText2.Contains("Steam"))
                {
                    cursorTextString2.color = Color.red;
                    cursorTextString2.text = "\n(" + gc.nameDB.GetName(myText2, "Interface") + ")";
                }
                else if (myText2.Contains("RightClickToChangeCharacter"))
                {
                    cursorTextString2.color = Color.yellow;
                    cursorTextString2.text = "\n(" + gc.nameDB.GetName(myText2, "Interface") + ")";
                }
                else if (myText2.Contains("OnlyPasswordProtected"))
                {
                    cursorTextString2.color = Color.red;
                    cursorTextString2.text = "\n(" + gc.nameDB.GetName(myText2, "Interface") + ")";
                }
                else if (myText2 != string.Empty && myText2 != null)
                {
                    cursorTextString2.color = Color.white;
                    cursorTextString2.text = myText2;
                }
                if (!myText2.Contains("Neutral"))
                {
                    cursorTextCanvas2.enabled = true;
                }
                else
                {
                    cursorTextCanvas2.enabled = false;
                }
            }
            else
            {
                cursorTextCanvas2.enabled = false;
            }
            cursorTextCanvas4.enabled = false;
            cursorTextCanvas5.enabled = false;
            if (mainGUI.agent.enforcer && myPlayfieldObject != null)
            {
                if (myPlayfieldObject.playfieldObjectType == "Agent")
                {
                    Agent tempAgent = (Agent)myPlayfieldObject;
                    if (tempAgent.statusEffects.StatusEffectList.Count > 0)
                    {
                        cursorTextCanvas4.enabled = true;
                        cursorTextString4.color = Color.magenta;
                        if (cursorTextCanvas2.enabled)
                        {
                            cursorTextString4.text = "\n\n(";
                        }
                        else
                        {
                            cursorTextString4.text = "\n(";
                        }
                        if (tempAgent.statusEffects.StatusEffectList.Count > 1)
                        {
                            cursorTextString4.text += gc.nameDB.GetName(tempAgent.statusEffects.StatusEffectList[0].statusEffectName, "StatusEffect") + "...)";
                        }
                        else
                        {
                            cursorTextString4.text += gc.nameDB.GetName(tempAgent.statusEffects.StatusEffectList[0].statusEffectName, "StatusEffect") + ")";
                        }
                    }
                    if (!tempAgent.statusEffects.IsInnocent(mainGUI.agent))
                    {
                        if (!tempAgent.dead)
                        {
                            if (cursorTextCanvas4.enabled)
                            {
                                cursorTextCanvas5.enabled = true;
                                cursorTextString5.color = new Color32(255, 155, 000, 255);
                                if (cursorTextCanvas2.enabled)
                                {
                                    cursorTextString5.text = "\n\n\n(";
                                }
                                else
                                {
                                    cursorTextString5.text = "\n\n(";
                                }
                                cursorTextString5.text += guiltyName + ")";
                            }
                            else
                            {
                                cursorTextCanvas4.enabled = true;
                                cursorTextString4.color = new Color32(255, 155, 000, 255);
                                if (cursorTextCanvas2.enabled)
                                {
                                    cursorTextString4.text = "\n\n(";
                                }
                                else
                                {
                                    cursorTextString4.text = "\n(";
                                }
                                cursorTextString4.text += guiltyName + ")";
                            }
                        }
                    }
                }
            }
            // Any non-zero colour code forces the name yellow, overriding the ownership colour
            // above.
            if (specificColor != 0)
            {
                cursorTextString.color = new Color32(255, 225, 000, 255);
            }
            // The background is only turned on here. Empty text leaves it in its current state,
            // and HideCursorText turns it off.
            if (cursorTextString.text != string.Empty)
            {
                cursorTextBackgroundCanvas.enabled = true;
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(cursorTextRect);
            cursorTextBackgroundRect.localPosition = new Vector2(cursorTextRect.localPosition.x - 17f, 8f);
            float mostWide = cursorTextRect.rect.width;
            float heightTotal = 54.5f;
            if (cursorTextString.text.Contains("\n"))
            {
                heightTotal += 44f;
            }
            if (cursorTextCanvas2.enabled)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(cursorTextRect2);
                if (cursorTextRect2.rect.width > mostWide)
                {
                    mostWide = cursorTextRect2.rect.width;
                }
                heightTotal += 44f;
            }
            if (cursorTextCanvas4.enabled)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(cursorTextRect4);
                if (cursorTextRect4.rect.width > mostWide)
                {
                    mostWide = cursorTextRect4.rect.width;
                }
                heightTotal += 44f;
            }
            if (cursorTextCanvas5.enabled)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(cursorTextRect5);
                if (cursorTextRect5.rect.width > mostWide)
                {
                    mostWide = cursorTextRect5.rect.width;
                }
                heightTotal += 44f;
            }
            cursorTextBackgroundRect.sizeDelta = new Vector2((mostWide / 2f) + 30f, heightTotal);
        }
    }
    public void HideCursorText()
    {
        cursorTextCanvas.enabled = false;
        cursorTextCanvas2.enabled = false;
        cursorTextCanvas4.enabled = false;
        cursorTextCanvas5.enabled = false;
        cursorTextBackgroundCanvas.enabled = false;
        if (cursorTextAgent != null)
        {
            cursorTextAgent.showingCursorText = false;
            cursorTextAgent = null;
        }
    }

    /// <summary>
    /// Returns a suffix naming what a syringe, cocktail, key, key card or safe combination holds,
    /// or an empty string for other items. When isTitle is true the syringe and cocktail part is
    /// wrapped in " (" and ")".
    /// </summary>
    public string AddSyringeText(InvItem item, bool isTitle)
    {
        string fillText = string.Empty;
        if (item.invItemName == "Syringe" || item.invItemName == "Cocktail")
        {
            if (item.contents.Count > 0)
            {
                if (isTitle)
                {
                    fillText += " (";
                }
                if (item.invItemName == "Syringe")
                {
                    // Syringe contents are named when the global identified list holds them, when
                    // the viewer has the IdentifyScience trait, or when the item itself is flagged
                    // as identified. Cocktails are named only through the item's own flag.
                    // Otherwise "????" is shown.
                    if (gc.syringesIdentified.Contains(item.contents[0]) || mainGUI.agent.statusEffects.hasTrait("IdentifyScience") || item.identifiedContents == true)
                    {
                        fillText += gc.nameDB.GetName(item.contents[0], "StatusEffect");
                    }
                    else
                    {
                        fillText += "????";
                    }
                }
                else
                {
                    if (item.identifiedContents == true)
                    {
                        fillText += gc.nameDB.GetName(item.contents[0], "StatusEffect");
                    }
                    else
                    {
                        fillText += "????";
                    }
                }
            }
            else
            {
                fillText += "Empty";
            }
            if (isTitle)
            {
                fillText += ")";
            }
        }

        if (item.invItemName == "Key" || item.invItemName == "KeyCard" || item.invItemName == "SafeCombination")
        {
            // Keys and similar items name their target object only for a stack of exactly one with
            // contents. Larger stacks get no suffix.
            if (item.invItemCount == 1 && item.contents.Count > 0)
            {
                fillText += " (";
                fillText += gc.nameDB.GetName(item.contents[0], "Object");
                fillText += ")";
            }
        }
        return fillText;
    }

    /// <summary>
    /// Always returns a parenthesised effect name, such as " (Name)" or " (????)". Only the global
    /// identified list and the IdentifyScience trait count here; there is no per-item flag.
    /// </summary>
    public string AddSyringeStatusText(string myContents)
    {
        string fillText = string.Empty;
        fillText += " (";
        if (gc.syringesIdentified.Contains(myContents) || mainGUI.agent.statusEffects.hasTrait("IdentifyScience"))
        {
            fillText += gc.nameDB.GetName(myContents, "StatusEffect");
        }
        else
        {
            fillText += "????";
        }
        fillText += ")";
        return fillText;
    }

    /// <summary>
    /// Returns the effect duration for an identified syringe and 0 in every other case. ShowTooltip
    /// prints no time line for 0 and shows "infinite" for 9999.
    /// </summary>
    public int AddSyringeTime(InvItem item)
    {
        if (item.invItemName == "Syringe")
        {
            if (item.contents.Count > 0)
            {
                if (gc.syringesIdentified.Contains(item.contents[0]) || mainGUI.agent.statusEffects.hasTrait("IdentifyScience") || item.identifiedContents == true)
                {
                    return mainGUI.agent.statusEffects.GetStatusEffectTime(item.contents[0]);
                }
            }
        }
        return 0;
    }

    public void ShowTooltip(Vector3 toolPosition, InvSlot invSlot)
    {
        ShowTooltip(toolPosition, invSlot, null);
    }
    /// <summary>
    /// Fills one of the two tooltips for a slot: an agent, an object, an item, or an empty slot.
    /// Without a slot, it either forwards a named world-space button or clears the tooltip. The
    /// action lines are built in layers: first by item kind, then overridden by slot type, drop
    /// restrictions, combine state, open quest sheets and blocked input.
    /// </summary>
    public void ShowTooltip(Vector3 toolPosition, InvSlot invSlot, string buttonName)
    {
        InvItem tempItem = null;
        Agent tempAgent = null;
        ObjectReal tempObject = null;
        int slotStart = 0;
        if (invSlot != null)
        {
            tempItem = invSlot.item;
            tempAgent = invSlot.slotAgent;
            tempObject = invSlot.slotObject;
            tooltipInvslot = invSlot;
            tooltipCanvas.enabled = true;
            // slotStart becomes 1, selecting the world-space tooltip, only for single-player
            // gamepad play over chest or NPC-chest slots. Every other case writes to the screen
            // tooltip.
            if (mainGUI.agent.controllerType != "Keyboard" && !gc.coopMode && !gc.fourPlayerMode)
            {
                if (invSlot.slotType == "Chest" || invSlot.slotType == "NPCChest")
                {
                    slotStart = 1;
                }
            }
        }
        else
        {
            if (mainGUI.agent.controllerType == "Keyboard")
            {
                tooltipCanvas.enabled = true;
            }
            tooltipCanvas.enabled = true;
        }

        // Gamepads start with only the third prompt image on. Later branches switch on the images
        // for the lines they actually fill.
        if (mainGUI.agent.controllerType != "Keyboard")
        {
            tooltipButtonImageCanvas[slotStart].enabled = false;
            tooltipButtonImageCanvas2[slotStart].enabled = false;
            tooltipButtonImageCanvas3[slotStart].enabled = true;
        }
        // Precedence is a slot agent, then a slot object, then the item. Character-select slots,
        // for example, show the agent's name and description with no prompts.
        if (tempAgent != null)
        {
            tooltipText0[slotStart].text = tempAgent.agentRealName;
            tooltipText1[slotStart].text = tempAgent.description;
            tooltipText2[slotStart].text = string.Empty;
            tooltipButtonImageCanvas3[slotStart].enabled = false;
        }
        else if (tempObject != null)
        {
            tooltipText0[slotStart].text = tempObject.objectRealRealName;
            tooltipText1[slotStart].text = tempObject.description;
            tooltipText2[slotStart].text = string.Empty;
            tooltipText3[slotStart].text = string.Empty;
            tooltipText4[slotStart].text = string.Empty;
            tooltipButtonImageCanvas3[slotStart].enabled = false;
        }
        else if (invSlot != null)
        {

            // An empty slot clears every line and image and returns before the quest-sheet and
            // blocked-input checks further down.
            if (tempItem == null)
            {
                tooltipText0[slotStart].text = string.Empty;
                tooltipText1[slotStart].text = string.Empty;
                tooltipText2[slotStart].text = string.Empty;
                tooltipText3[slotStart].text = string.Empty;
                tooltipText4[slotStart].text = string.Empty;
                tooltipButtonImageCanvas[slotStart].enabled = false;
                tooltipButtonImageCanvas2[slotStart].enabled = false;
                tooltipButtonImageCanvas3[slotStart].enabled = false;
                return;
            }
            else
            {
                tooltipText0[slotStart].text = tempItem.invItemRealName;
                tooltipText0[slotStart].text += AddSyringeText(tempItem, true);
                if (tempItem.invItemDescription != null)
                {
                    tooltipText1[slotStart].text = tempItem.invItemDescription;
                }
                else
                {
                    tooltipText1[slotStart].text = "(Description)";
                }
                if (tempItem.isWeapon)
                {
                    tooltipText1[slotStart].text += "\n";
                    // Projectile weapons with no recharge show ammo as count/max, for example
                    // "Ammo: 3/10". Recharging ones show the charge time in seconds instead. Melee
                    // weapons show durability as a percentage plus melee damage.
                    if (tempItem.itemType == "WeaponProjectile" && !tempItem.noCountText)
                    {
                        if (tempItem.rechargeAmount == 0)
                        {
                            tooltipText1[slotStart].text += "\n<color=cyan>" + ammoName + ":</color> " + tempItem.invItemCount + "/" + tempItem.maxAmmo;
                        }
                        else
                        {
                            tooltipText1[slotStart].text += "\n<color=cyan>" + chargeTimeName + ":</color> " + tempItem.rechargeAmount + " " + secondsName;
                        }
                    }
                    else if (tempItem.itemType == "WeaponMelee")
                    {
                        tooltipText1[slotStart].text += "\n<color=cyan>" + durabilityName + ":</color> " + tempItem.invItemCount + "%";
                        tooltipText1[slotStart].text += "\n<color=cyan>" + baseDamageName + ":</color> " + tempItem.meleeDamage;
                    }
                    else if (tempItem.itemType == "WeaponThrown")
                    {
                        // Thrown weapons show their count and the first non-zero of throw, touch
                        // or other damage. With throw damage 0 and touch damage 10, the line reads
                        // "Base Damage: 10".
                        tooltipText1[slotStart].text += "\n<color=cyan>" + countName + ":</color> " + tempItem.invItemCount;
                        if (tempItem.throwDamage != 0)
                        {
                            tooltipText1[slotStart].text += "\n<color=cyan>" + baseDamageName + ":</color> " + tempItem.throwDamage;
                        }
                        else if (tempItem.touchDamage != 0)
                        {
                            tooltipText1[slotStart].text += "\n<color=cyan>" + baseDamageName + ":</color> " + tempItem.touchDamage;
                        }
                        else if (tempItem.otherDamage != 0)
                        {
                            tooltipText1[slotStart].text += "\n<color=cyan>" + baseDamageName + ":</color> " + tempItem.otherDamage;
                        }
                    }
                    if (tempItem.contents.Count > 0)
                    {
                        // Water pistol contents are status effects: each one is appended to the
                        // description and, in brackets, to the title. Whether they are named is
                        // decided from contents[0] alone, for every entry. Other weapons list
                        // their contents as add-on item names.
                        if (tempItem.invItemName == "WaterPistol")
                        {
                            tooltipText1[slotStart].text += "\n<color=cyan>" + contentsName + ":</color>";
                            int num = 0;
                            foreach (string text in tempItem.contents)
                            {
                                if (num > 0)
                                {
                                    tooltipText1[slotStart].text += ", ";
                                }
                                else
                                {
                                    tooltipText1[slotStart].text += " ";
                                }

                                if (gc.syringesIdentified.Contains(tempItem.contents[0]) || mainGUI.agent.statusEffects.hasTrait("IdentifyScience") || tempItem.identifiedContents == true)
                                {
                                    string tempString = gc.nameDB.GetName(text, "StatusEffect");
                                    tooltipText0[slotStart].text += " (" + tempString + ")";
                                    tooltipText1[slotStart].text += tempString;
                                }
                                else
                                {
                                    tooltipText0[slotStart].text += " (????)";
                                    tooltipText1[slotStart].text += "????";
                                }
                                num++;
                            }
                        }
                        else
                        {
                            tooltipText1[slotStart].text += "\n<color=cyan>" + addOnsName + ":</color>";
                            int num = 0;
                            foreach (string text in tempItem.contents)
                            {
                                if (num > 0)
                                {
                                    tooltipText1[slotStart].text += ", ";
                                }
                                else
                                {
                                    tooltipText1[slotStart].text += " ";
                                }
                                tooltipText1[slotStart].text += gc.nameDB.GetName(text, "Item");
                                num++;
                            }
                        }
                    }
                    // Weapons with a count above 0 in player or toolbar slots offer equip or
                    // unequip, assign to toolbar (except four-player without a toolbar) and drop.
                    // Gamepads also turn on the matching prompt images. Weapons in other slot
                    // types only offer drop.
                    if (tempItem.invItemCount > 0)
                    {
                        if (invSlot.slotType == "Player" || invSlot.slotType == "Toolbar")
                        {
                            if (!tempItem.equipped)
                            {
                                if (mainGUI.agent.controllerType == "Keyboard")
                                {
                                    tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipEquipKey", "Interface");

                                    if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                                    {
                                        tooltipText3[slotStart].text = assignToToolbar;
                                    }
                                    tooltipText4[slotStart].text = dropItem;
                                }
                                else
                                {
                                    tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipEquipJoy", "Interface");
                                    if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                                    {
                                        tooltipText3[slotStart].text = assignToToolbar;
                                    }
                                    tooltipText4[slotStart].text = dropItem;
                                    tooltipButtonImageCanvas[slotStart].enabled = true;
                                    if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                                    {
                                        tooltipButtonImageCanvas2[slotStart].enabled = true;
                                    }
                                    tooltipButtonImageCanvas3[slotStart].enabled = true;
                                }
                            }
                            else
                            {
                                if (mainGUI.agent.controllerType == "Keyboard")
                                {
                                    tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipUnEquipKey", "Interface");

                                    if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                                    {
                                        tooltipText3[slotStart].text = assignToToolbar;
                                    }
                                    tooltipText4[slotStart].text = dropItem;
                                }
                                else
                                {
                                    tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipUnEquipJoy", "Interface");
                                    if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                                    {
                                        tooltipText3[slotStart].text = assignToToolbar;
                                    }
                                    tooltipText4[slotStart].text = dropItem;
                                    tooltipButtonImageCanvas[slotStart].enabled = true;
                                    if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                                    {
                                        tooltipButtonImageCanvas2[slotStart].enabled = true;
                                    }
                                    tooltipButtonImageCanvas3[slotStart].enabled = true;
                                }
                            }
                        }
                        else
                        {
                            tooltipText2[slotStart].text = string.Empty;
                            tooltipText3[slotStart].text = string.Empty;
                            tooltipText4[slotStart].text = dropItem;
                        }
                    }
                    else
                    {
                        // An empty projectile weapon shows a no-ammo note and an empty melee
                        // weapon a repairs note. Both keep the drop line and hide the second
                        // prompt image.
                        if (tempItem.itemType == "WeaponProjectile")
                        {
                            tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipWeaponNoAmmo", "Interface");
                            tooltipText3[slotStart].text = string.Empty;
                            tooltipText4[slotStart].text = dropItem;
                            tooltipButtonImageCanvas2[slotStart].enabled = false;
                        }
                        else if (tempItem.itemType == "WeaponMelee")
                        {
                            tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipWeaponRepairs", "Interface");
                            tooltipText3[slotStart].text = string.Empty;
                            tooltipText4[slotStart].text = dropItem;
                            tooltipButtonImageCanvas2[slotStart].enabled = false;
                        }
                    }
                }
                else if (tempItem.isArmor || tempItem.isArmorHead)
                {
                    // Armor contents are listed as status-effect bonuses after a blank line, with
                    // the header only when there is at least one bonus.
                    if (tempItem.contents.Count > 0)
                    {
                        tooltipText1[slotStart].text += "\n\n<color=cyan>" + bonusesName + ":</color>";
                    }
                    int num = 0;
                    foreach (string text in tempItem.contents)
                    {
                        if (num > 0)
                        {
                            tooltipText1[slotStart].text += ", ";
                        }
                        else
                        {
                            tooltipText1[slotStart].text += " ";
                        }
                        tooltipText1[slotStart].text += gc.nameDB.GetName(text, "StatusEffect");
                        num++;
                    }
                    if (tempItem.invItemCount > 0)
                    {
                        if (invSlot.slotType == "Player" || invSlot.slotType == "Toolbar")
                        {
                            if (!tempItem.equipped)
                            {
                                if (mainGUI.agent.controllerType == "Keyboard")
                                {
                                    tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipEquipKey", "Interface");

                                    if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                                    {
                                        tooltipText3[slotStart].text = assignToToolbar;
                                    }
                                    tooltipText4[slotStart].text = dropItem;
                                }
                                else
                                {
                                    tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipEquipJoy", "Interface");
                                    if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                                    {
                                        tooltipText3[slotStart].text = assignToToolbar;
                                    }
                                    tooltipText4[slotStart].text = dropItem;
                                    tooltipButtonImageCanvas[slotStart].enabled = true;
                                    if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                                    {
                                        tooltipButtonImageCanvas2[slotStart].enabled = true;
                                    }
                                    tooltipButtonImageCanvas3[slotStart].enabled = true;
                                }
                            }
                            else
                            {
                                if (mainGUI.agent.controllerType == "Keyboard")
                                {
                                    tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipUnEquipKey", "Interface");

                                    if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                                    {
                                        tooltipText3[slotStart].text = assignToToolbar;
                                    }
                                    tooltipText4[slotStart].text = dropItem;
                                }
                                else
                                {
                                    tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipUnEquipJoy", "Interface");
                                    if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                                    {
                                        tooltipText3[slotStart].text = assignToToolbar;
                                    }
                                    tooltipText4[slotStart].text = dropItem;
                                    tooltipButtonImageCanvas[slotStart].enabled = true;
                                    if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                                    {
                                        tooltipButtonImageCanvas2[slotStart].enabled = true;
                                    }
                                    tooltipButtonImageCanvas3[slotStart].enabled = true;
                                }
                            }
                        }
                        else
                        {
                            tooltipText2[slotStart].text = string.Empty;
                            tooltipText3[slotStart].text = string.Empty;
                            tooltipText4[slotStart].text = dropItem;
                        }
                    }
                    else
                    {
                        // Armor with a count of 0 shows a repairs note and hides the second image.
                        tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipItemRepairs", "Interface");
                        tooltipText3[slotStart].text = string.Empty;
                        tooltipButtonImageCanvas2[slotStart].enabled = false;
                    }
                }
                else if (tempItem.itemType == "Consumable" || tempItem.Categories.Contains("Usable") || tempItem.itemType == "Food")
                {
                    // Consumables and food show a Bonuses header when they change health, carry a
                    // status effect, or are a syringe or cocktail. Health change prints with a
                    // sign: 5 gives " +5 Health" and -5 gives " -5 Health". Items that are only
                    // usable skip this block and get just the prompts.
                    if (tempItem.itemType == "Consumable" || tempItem.itemType == "Food")
                    {
                        tooltipText1[slotStart].text += "\n";
                        int healthChange = tempItem.itemFunctions.DetermineHealthChange(tempItem, mainGUI.agent);
                        if (healthChange != 0 || ((tempItem.statusEffect != string.Empty && tempItem.statusEffect != null) || tempItem.invItemName == "Syringe" || tempItem.invItemName == "Cocktail"))
                        {
                            tooltipText1[slotStart].text += "\n<color=cyan>" + bonusesName + ":</color>";
                        }
                        string text = AddSyringeText(tempItem, false);
                        if (text != string.Empty)
                        {
                            tooltipText1[slotStart].text += " " + text;
                        }
                        if (healthChange > 0)
                        {
                            tooltipText1[slotStart].text += " +" + healthChange + " " + gc.nameDB.GetName("Health", "Interface");
                        }
                        else if (healthChange < 0)
                        {
                            tooltipText1[slotStart].text += " -" + (-healthChange) + " " + gc.nameDB.GetName("Health", "Interface");
                        }
                        if (tempItem.statusEffect != string.Empty && tempItem.statusEffect != null)
                        {
                            tooltipText1[slotStart].text += " " + gc.nameDB.GetName(tempItem.statusEffect, "StatusEffect");
                        }
                        // The effect's duration is read from the viewer's status effects, and 9999
                        // is printed as infinite. Syringes and cocktails without their own effect
                        // use AddSyringeTime instead, where 0 prints nothing.
                        if (tempItem.statusEffect != null && tempItem.statusEffect != string.Empty)
                        {
                            int statusEffectTimer = mainGUI.agent.statusEffects.GetStatusEffectTime(tempItem.statusEffect);
                            if (statusEffectTimer == 9999)
                            {
                                tooltipText1[slotStart].text += "\n<color=cyan>" + timeName + ":</color> " + infiniteName;
                            }
                            else
                            {
                                tooltipText1[slotStart].text += "\n<color=cyan>" + timeName + ":</color> " + statusEffectTimer + " " + secondsName;
                            }
                        }
                        else if (tempItem.invItemName == "Syringe" || tempItem.invItemName == "Cocktail")
                        {
                            int syrTime = AddSyringeTime(tempItem);
                            if (syrTime == 9999)
                            {
                                tooltipText1[slotStart].text += "\n<color=cyan>" + timeName + ":</color> " + infiniteName;
                            }
                            else if (syrTime != 0)
                            {
                                tooltipText1[slotStart].text += "\n<color=cyan>" + timeName + ":</color> " + syrTime + " " + secondsName;
                            }
                        }
                    }
                    if (invSlot.slotType == "Player" || invSlot.slotType == "Toolbar")
                    {
                        if (mainGUI.agent.controllerType == "Keyboard")
                        {
                            tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipUseKey", "Interface");

                            if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                            {
                                tooltipText3[slotStart].text = assignToToolbar;
                            }
                            tooltipText4[slotStart].text = dropItem;
                        }
                        else
                        {
                            tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipUseJoy", "Interface");
                            if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                            {
                                tooltipText3[slotStart].text = assignToToolbar;
                            }
                            tooltipText4[slotStart].text = dropItem;
                            tooltipButtonImageCanvas[slotStart].enabled = true;
                            if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                            {
                                tooltipButtonImageCanvas2[slotStart].enabled = true;
                            }
                            tooltipButtonImageCanvas3[slotStart].enabled = true;
                        }
                    }
                    else
                    {
                        tooltipText2[slotStart].text = string.Empty;
                        tooltipText3[slotStart].text = string.Empty;
                        tooltipText4[slotStart].text = dropItem;
                    }
                }
                else if (tempItem.itemType == "Combine")
                {
                    // Combine items offer combine and drop but no toolbar assignment, so the
                    // gamepad's second prompt image is off.
                    if (invSlot.slotType == "Player" || invSlot.slotType == "Toolbar")
                    {
                        if (mainGUI.agent.controllerType == "Keyboard")
                        {
                            tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipCombineKey", "Interface");
                            tooltipText3[slotStart].text = string.Empty;
                            tooltipText4[slotStart].text = dropItem;
                        }
                        else
                        {
                            tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipCombineJoy", "Interface");
                            tooltipText3[slotStart].text = string.Empty;
                            tooltipText4[slotStart].text = dropItem;
                            tooltipButtonImageCanvas[slotStart].enabled = true;
                            tooltipButtonImageCanvas2[slotStart].enabled = false;
                            tooltipButtonImageCanvas3[slotStart].enabled = true;
                        }
                    }
                    else
                    {
                        tooltipText2[slotStart].text = string.Empty;
                        tooltipText3[slotStart].text = string.Empty;
                        tooltipText4[slotStart].text = dropItem;
                    }
                }
                else
                {
                    tooltipText2[slotStart].text = string.Empty;
                    tooltipText3[slotStart].text = string.Empty;
                    tooltipText4[slotStart].text = dropItem;
                }
                // Slot type overrides the prompts built above. Chest slots offer only take, and
                // NPC-chest slots offer buy unless the item is a quest item, money, or has value
                // 0, in which case they offer nothing.
                if (invSlot.slotType == "Chest")
                {
                    if (mainGUI.agent.controllerType == "Keyboard")
                    {
                        tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipTakeKey", "Interface");
                    }
                    else
                    {
                        tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipTakeJoy", "Interface");
                        tooltipButtonImageCanvas[slotStart].enabled = true;
                        tooltipButtonImageCanvas2[slotStart].enabled = false;
                        tooltipButtonImageCanvas3[slotStart].enabled = false;
                    }
                    tooltipText3[slotStart].text = string.Empty;
                    tooltipText4[slotStart].text = string.Empty;
                }
                else if (invSlot.slotType == "NPCChest")
                {
                    bool showBuy = true;
                    if (invSlot.item != null)
                    {
                        if (invSlot.item.questItem || invSlot.item.invItemName == "Money" || invSlot.item.itemValue == 0)
                        {
                            showBuy = false;
                        }
                    }
                    if (showBuy)
                    {
                        if (mainGUI.agent.controllerType == "Keyboard")
                        {
                            tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipBuyKey", "Interface");
                        }
                        else
                        {
                            tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipBuyJoy", "Interface");
                            tooltipButtonImageCanvas[slotStart].enabled = true;
                            tooltipButtonImageCanvas2[slotStart].enabled = false;
                            tooltipButtonImageCanvas3[slotStart].enabled = false;
                        }
                        tooltipText3[slotStart].text = string.Empty;
                        tooltipText4[slotStart].text = string.Empty;
                    }
                    else
                    {
                        if (mainGUI.agent.controllerType != "Keyboard")
                        {
                            tooltipButtonImageCanvas[slotStart].enabled = false;
                            tooltipButtonImageCanvas2[slotStart].enabled = false;
                            tooltipButtonImageCanvas3[slotStart].enabled = false;
                        }
                        tooltipText2[slotStart].text = string.Empty;
                        tooltipText3[slotStart].text = string.Empty;
                        tooltipText4[slotStart].text = string.Empty;
                    }
                }
                else if (invSlot.slotType == "UseOn" && invSlot.myImage.sprite == invSlot.invBoxCanUse)
                {
                    if (mainGUI.agent.controllerType == "Keyboard")
                    {
                        tooltipText2[slotStart].text = clickTo + " " + gc.nameDB.GetName(useOnType, "Interface");
                    }
                    else
                    {
                        tooltipText2[slotStart].text = gc.nameDB.GetName(useOnType, "Interface");
                        tooltipButtonImageCanvas[slotStart].enabled = true;
                        tooltipButtonImageCanvas2[slotStart].enabled = false;
                        tooltipButtonImageCanvas3[slotStart].enabled = true;
                    }
                    tooltipText3[slotStart].text = string.Empty;
                    tooltipText4[slotStart].text = dropItem;
                }
                else if (invSlot.slotType == "UseOn")
                {
                    if (mainGUI.agent.controllerType == "Keyboard")
                    {
                        tooltipText3[slotStart].text = string.Empty;
                        tooltipText4[slotStart].text = dropItem;
                        tooltipButtonImageCanvas[slotStart].enabled = false;
                        tooltipButtonImageCanvas2[slotStart].enabled = false;
                        tooltipButtonImageCanvas3[slotStart].enabled = false;
                    }
                    else
                    {
                        tooltipText3[slotStart].text = string.Empty;
                        tooltipText4[slotStart].text = dropItem;
                        tooltipButtonImageCanvas[slotStart].enabled = false;
                        tooltipButtonImageCanvas2[slotStart].enabled = false;
                        tooltipButtonImageCanvas3[slotStart].enabled = true;
                    }
                }
                // Items the agent cannot drop lose the drop line and its image, whatever was set
                // above.
                if (tempItem.CantDrop(mainGUI.agent))
                {
                    tooltipText4[slotStart].text = string.Empty;
                    tooltipButtonImageCanvas3[slotStart].enabled = false;
                }
                // While a keyboard player is aiming an item, the tooltip shows only the combine
                // hint, and only over a valid spot. While a gamepad player holds a dragged item,
                // the combine prompt appears only when the drag cursor shows the highlight sprite.
                if (mainGUI.agent.controllerType == "Keyboard" && mainGUI.targetItem != null)
                {
                    if (cursorHighlight == true)
                    {
                        tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipCombineKey2", "Interface");
                    }
                    else
                    {
                        tooltipText2[slotStart].text = string.Empty;
                    }
                    tooltipText3[slotStart].text = string.Empty;
                    tooltipText4[slotStart].text = string.Empty;
                }
                else if (mainGUI.agent.controllerType != "Keyboard" && draggedInvItem != null)
                {
                    if (draggedItemImage.sprite == targetHighlightSprite)
                    {
                        tooltipText2[slotStart].text = gc.nameDB.GetName("TooltipCombineJoy", "Interface");
                        tooltipButtonImageCanvas[slotStart].enabled = true;
                        tooltipButtonImageCanvas2[slotStart].enabled = false;
                        tooltipButtonImageCanvas3[slotStart].enabled = false;
                    }
                    else
                    {
                        tooltipText2[slotStart].text = string.Empty;
                        tooltipButtonImageCanvas[slotStart].enabled = false;
                        tooltipButtonImageCanvas2[slotStart].enabled = false;
                        tooltipButtonImageCanvas3[slotStart].enabled = false;
                    }
                    tooltipText3[slotStart].text = string.Empty;
                    tooltipText4[slotStart].text = string.Empty;
                }
            }
            // With any player's quest sheet open, the drop line and its image are removed.
            if (gc.mainGUI.openedQuestSheet)
            {
                tooltipText4[slotStart].text = string.Empty;
                tooltipButtonImageCanvas3[slotStart].enabled = false;
            }
            else if (gc.coopMode || gc.fourPlayerMode)
            {
                if (gc.mainGUI2.openedQuestSheet)
                {
                    tooltipText4[slotStart].text = string.Empty;
                    tooltipButtonImageCanvas3[slotStart].enabled = false;
                }
                else if (gc.fourPlayerMode)
                {
                    if (gc.mainGUI3.openedQuestSheet)
                    {
                        tooltipText4[slotStart].text = string.Empty;
                        tooltipButtonImageCanvas3[slotStart].enabled = false;
                    }
                    else if (gc.mainGUI4.openedQuestSheet)
                    {
                        tooltipText4[slotStart].text = string.Empty;
                        tooltipButtonImageCanvas3[slotStart].enabled = false;
                    }
                }
            }
            // Blocked gameplay buttons for this player clear all three action lines and images.
            // The index isPlayer - 1 requires isPlayer to be 1 to 4.
            if (gc.playerControl.cantPressGameplayButtonsP[mainGUI.agent.isPlayer - 1] == 1 || gc.playerControl.cantPressGameplayButtonsPB[mainGUI.agent.isPlayer - 1] == 1)
            {
                tooltipText2[slotStart].text = string.Empty;
                tooltipText3[slotStart].text = string.Empty;
                tooltipText4[slotStart].text = string.Empty;
                tooltipButtonImageCanvas[slotStart].enabled = false;
                tooltipButtonImageCanvas2[slotStart].enabled = false;
                tooltipButtonImageCanvas3[slotStart].enabled = false;
            }
        }
        else if (buttonName != null)
        {
            switch (buttonName)
            {
                case "ObjectButton1":
                    worldSpaceGUI.EnteredButton(1);
                    break;
                case "ObjectButton2":
                    worldSpaceGUI.EnteredButton(2);
                    break;
                case "ObjectButton3":
                    worldSpaceGUI.EnteredButton(3);
                    break;
                case "ObjectButton4":
                    worldSpaceGUI.EnteredButton(4);
                    break;
            }
        }
        else
        {
            tooltipText0[slotStart].text = string.Empty;
            tooltipText1[slotStart].text = string.Empty;
            tooltipText2[slotStart].text = string.Empty;
            tooltipText3[slotStart].text = string.Empty;
            tooltipText4[slotStart].text = string.Empty;
            tooltipButtonImageCanvas[slotStart].enabled = false;
            tooltipButtonImageCanvas2[slotStart].enabled = false;
            tooltipButtonImageCanvas3[slotStart].enabled = false;
            return;
        }
    }

    /// <summary>
    /// Returns quietly before RealAwake has set mainGUI. Tooltips are hidden only for keyboard play
    /// or while a quest sheet is open, so gamepad tooltips otherwise stay enabled and are moved
    /// instead.
    /// </summary>
    public void HideTooltip()
    {
        if (mainGUI == null)
        {
            return;
        }
        if (mainGUI.openedQuestSheet || mainGUI.agent.controllerType == "Keyboard")
        {
            tooltipCanvas.enabled = false;
            if (tooltipWorldSpace != null)
            {
                tooltipWorldSpace.SetActive(false);
            }
        }
        if (gc.coopMode || gc.fourPlayerMode)
        {
            if (gc.mainGUI2.openedQuestSheet)
            {
                tooltipCanvas.enabled = false;
                tooltipWorldSpace.SetActive(false);
            }
            else if (gc.fourPlayerMode)
            {
                if (gc.mainGUI3.openedQuestSheet)
                {
                    tooltipCanvas.enabled = false;
                    tooltipWorldSpace.SetActive(false);
                }
                else if (gc.mainGUI4.openedQuestSheet)
                {
                    tooltipCanvas.enabled = false;
                    tooltipWorldSpace.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Starts a drag. Keyboard shows the item's icon and gamepads show cursor sprite 0. The item
    /// becomes draggedInvItem, and any open interaction is stopped.
    /// </summary>
    public void ShowDraggedItem(InvItem item)
    {
        draggedItem.SetActive(true);
        invBackground.SetActive(true);
        if (mainGUI.agent.controllerType == "Keyboard")
        {
            draggedItemImage.sprite = item.itemIcon;
        }
        else
        {
            draggedItemImage.sprite = gr.gamepadCursors[0];
        }
        draggedInvItem = item;
        if (worldSpaceGUI.openedObjectButtons)
        {
            if (mainGUI.agent.interactionHelper.interactionObjectReal != null)
            {
                mainGUI.agent.interactionHelper.interactionObjectReal.StopInteraction();
            }
            else if (mainGUI.agent.interactionHelper.interactionAgent != null)
            {
                mainGUI.agent.interactionHelper.interactionAgent.StopInteraction();
            }
        }
        // Slow motion (time scale 0.2) applies only in plain single player with the
        // slow-motion-menus setting on. HideDraggedItem and HideThrownItem restore the selected
        // time scale.
        if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode && gc.sessionDataBig.slowMotionMenus)
            gc.mainTimeScale = 0.2f;
    }
    /// <summary>
    /// Keyboard: the held item is returned to the first empty slot, or dropped into the world when
    /// there is no room. Gamepad: only the drag visuals are cleared, and the inventory is not
    /// changed here.
    /// </summary>
    public void PutDraggedItemBack()
    {
        if (mainGUI.agent.controllerType == "Keyboard")
        {
            if (draggedInvItem != null)
            {
                if (!database.AddItemAtEmptySlot(draggedInvItem, false, true))
                {
                    database.DropItem(draggedInvItem);
                    HideDraggedItem();
                }
                else
                {
                    HideDraggedItem();
                }
                justPressedAttackOnInterface = true;
                HideCursorText();
            }
        }
        else
        {
            HideDraggedItem();
        }
    }
    /// <summary>
    /// Clears the drag, then shows empty cursor text. Time scale is restored only when the GUI
    /// reports it can speed up.
    /// </summary>
    public void HideDraggedItem()
    {
        draggedItem.SetActive(false);
        invBackground.SetActive(false);
        draggedInvItem = null;
        ShowCursorText(string.Empty);
        if (mainGUI.CanSpeedUp())
            gc.mainTimeScale = gc.selectedTimeScale;
    }
    public void HideThrownItem()
    {
        thrownItem = null;
        if (mainGUI.CanSpeedUp())
            gc.mainTimeScale = gc.selectedTimeScale;
    }
    Coroutine targetingCoroutine;
    /// <summary>
    /// Toggles aiming. The same item ends targeting, playing the combine sound unless it is a
    /// Combine item. Any other item starts targeting through that item's own interface, which may
    /// belong to another player.
    /// </summary>
    public void ShowOrHideTarget(InvItem item)
    {
        if (mainGUI.targetItem == item)
        {
            mainGUI.invInterface.HideTarget();
            if (item.itemType != "Combine")
            {
                gc.audioHandler.Play(mainGUI.agent, "BeginCombine");
            }
        }
        else
        {
            item.invInterface.ShowTarget(item);
        }
    }

    /// <summary>
    /// Starts aiming an item. Combine items keep or open the inventory, with dontHideTarget set
    /// around ShowInventory so the new target survives the opening. Other items close all menus and
    /// use the "Verb" + item name label.
    /// </summary>
    public void ShowTarget(InvItem item)
    {
        showingTarget = true;
        if (item.itemType == "Combine")
        {
            cursorTextString3.text = (gc.nameDB.GetName("Combine", "Interface"));

            if (mainGUI.openedInventory == false)
            {
                mainGUI.dontHideTarget = true;
                mainGUI.ShowInventory();
                mainGUI.dontHideTarget = false;
            }
        }
        else
        {
            gc.audioHandler.Play(mainGUI.agent, "BeginCombine");
            mainGUI.HideEverything();
            mainGUI.agent.worldSpaceGUI.HideEverything();
            cursorTextString3.text = (gc.nameDB.GetName("Verb" + item.invItemName, "Interface"));
        }
        HideThrownItem();
        cursorTextCanvas3.enabled = true;
        mainGUI.showingTarget = true;
        // The aim marker is placed on the agent, turned to the agent's facing minus 90 degrees,
        // and moved 2 units forward, so it starts just in front of the agent.
        mainGUI.agent.target.tr.position = new Vector3(mainGUI.agent.tr.position.x, mainGUI.agent.tr.position.y, mainGUI.agent.target.tr.position.z);
        mainGUI.agent.target.tr.rotation = Quaternion.Euler(0f, 0f, mainGUI.agent.tr.eulerAngles.z - 90f);
        mainGUI.agent.target.movement.MoveForwardTransform(2f);
        mainGUI.targetItem = item;
        mainGUI.agent.target.targetType = "Item";
        if (mainGUI.agent.worldSpaceGUI.intObject != null)
        {
            PlayfieldObject myObj = mainGUI.agent.worldSpaceGUI.intObject.GetComponent<PlayfieldObject>();
            // The current interaction is stopped only when this agent, or nobody, is interacting
            // with that object.
            if (myObj.interactingAgent == mainGUI.agent || myObj.interactingAgent == null)
            {
                myObj.StopInteraction();
            }
        }
        targetingCoroutine = StartCoroutine(ShowTargetCoroutine());
        if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode && gc.sessionDataBig.slowMotionMenus)
            gc.mainTimeScale = 0.2f;
    }
    /// <summary>
    /// Starts aiming a command at an object. myTargetType is both the label key and the target
    /// type, and TargetAnywhere and ShowTarget2 check it later. Unlike the item version, this
    /// always stops the current interaction.
    /// </summary>
    public void ShowTarget(PlayfieldObject myObject, string myTargetType)
    {
        showingTarget = true;
        cursorTextCanvas3.enabled = true;
        mainGUI.showingTarget = true;
        mainGUI.agent.target.tr.position = new Vector3(mainGUI.agent.tr.position.x, mainGUI.agent.tr.position.y, mainGUI.agent.target.tr.position.z);
        mainGUI.agent.target.tr.rotation = Quaternion.Euler(0f, 0f, mainGUI.agent.tr.eulerAngles.z - 90f);
        mainGUI.agent.target.movement.MoveForwardTransform(2f);
        mainGUI.targetObject = myObject;
        mainGUI.agent.target.targetType = myTargetType;
        cursorTextString3.text = (gc.nameDB.GetName(myTargetType, "Interface"));
        mainGUI.HideEverything();
        if (mainGUI.agent.worldSpaceGUI.intObject != null)
        {
            mainGUI.agent.worldSpaceGUI.intObject.GetComponent<PlayfieldObject>().StopInteraction();
        }
        mainGUI.agent.worldSpaceGUI.HideEverything();
        targetingCoroutine = StartCoroutine(ShowTargetCoroutine());
        if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode && gc.sessionDataBig.slowMotionMenus)
            gc.mainTimeScale = 0.2f;
    }

    /// <summary>
    /// Refreshes highlights every half second until showingTarget is false. HideTarget also stops
    /// it directly.
    /// </summary>
    IEnumerator ShowTargetCoroutine()
    {
        while (showingTarget)
        {
            ShowTarget2();
            yield return new WaitForSeconds(0.5f);
        }
    }
    /// <summary>
    /// Refreshes highlights for this player only, through the isPlayer - 1 index. Item aiming first
    /// clears each sprite's use flag, then highlights every object and agent the item can target.
    /// Command aiming highlights targetable items, and for LockpickDoor also locked doors and
    /// windows. For HackSomething it adds hackable working objects and living agents that are
    /// hackable or have owners.
    /// </summary>
    public void ShowTarget2()
    {
        if (mainGUI.targetItem != null)
        {
            for (int i = 0; i < gc.objectRealList.Count; i++)
            {
                ObjectReal obj = gc.objectRealList[i];
                if ((obj.objectSprite != null))
                {
                    obj.objectSprite.useWithItem2[mainGUI.agent.isPlayer - 1] = false;
                    if (mainGUI.targetItem.TargetObject(obj, string.Empty))
                    {
                        obj.objectSprite.SetHighlight("Target", mainGUI.agent);
                    }
                }
            }
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                Agent obj = gc.agentList[i];
                if ((obj.objectSprite != null))
                {
                    obj.objectSprite.useWithItem2[mainGUI.agent.isPlayer - 1] = false;
                    if (mainGUI.targetItem.TargetObject(obj, string.Empty))
                    {
                        obj.objectSprite.SetHighlight("Target", mainGUI.agent);
                    }
                }
            }
            if (mainGUI.agent.hasRogueVision)
            {
                mainGUI.agent.brainUpdate.RogueVisionChecks();
            }
        }
        else if (mainGUI.targetObject != null)
        {
            for (int i = 0; i < gc.itemList.Count; i++)
            {
                Item obj = gc.itemList[i];
                if (mainGUI.targetObject.TargetObject(obj, string.Empty))
                {
                    // Highlight failures on items are ignored so one bad item does not stop the
                    // loop.
                    try
                    {
                        obj.objectSprite.SetHighlight("Target", mainGUI.agent);
                    }
                    catch
                    {
                    }
                }
            }
            if (mainGUI.agent.target.targetType == "LockpickDoor")
            {
                for (int i = 0; i < gc.objectRealList.Count; i++)
                {
                    ObjectReal obj = gc.objectRealList[i];
                    if (obj.objectName == "Door")
                    {
                        Door door = (Door)obj;
                        if (door.locked)
                        {
                            obj.objectSprite.useWithItem2[mainGUI.agent.isPlayer - 1] = false;
                            if (mainGUI.targetObject.TargetObject(obj, string.Empty))
                            {
                                obj.objectSprite.SetHighlight("Target", mainGUI.agent);
                            }
                        }
                    }
                    if (obj.objectName == "Window")
                    {
                        obj.objectSprite.useWithItem2[mainGUI.agent.isPlayer - 1] = false;
                        if (mainGUI.targetObject.TargetObject(obj, string.Empty))
                        {
                            obj.objectSprite.SetHighlight("Target", mainGUI.agent);
                        }
                    }
                }
            }
            else if (mainGUI.agent.target.targetType == "HackSomething")
            {
                for (int i = 0; i < gc.objectRealList.Count; i++)
                {
                    ObjectReal obj = gc.objectRealList[i];
                    if (obj.hackable && obj.functional)
                    {
                        obj.objectSprite.useWithItem2[mainGUI.agent.isPlayer - 1] = false;
                        if (mainGUI.targetObject.TargetObject(obj, string.Empty))
                        {
                            obj.objectSprite.SetHighlight("Target", mainGUI.agent);
                        }
                    }
                }
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent obj = gc.agentList[i];
                    if (obj.hackable || obj.slaveOwners.Count > 0)
                    {
                        if (!obj.dead)
                        {
                            obj.objectSprite.useWithItem2[mainGUI.agent.isPlayer - 1] = false;
                            if (mainGUI.targetObject.TargetObject(obj, string.Empty))
                            {
                                obj.objectSprite.SetHighlight("Target", mainGUI.agent);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Ends aiming: clears the target state, stops the refresh loop and turns off this player's
    /// highlights on non-object agents and on objects. Failures are logged and the use flag is
    /// still cleared.
    /// </summary>
    public void HideTarget()
    {
        if (!showingTarget)
        {
            return;
        }
        showingTarget = false;
        cursorTextCanvas3.enabled = false;
        cursorTextBackgroundCanvas2.enabled = false;
        mainGUI.showingTarget = false;
        mainGUI.targetItem = null;
        if (mainGUI.targetObject != null)
        {
            mainGUI.targetObject.commander = null;
        }
        mainGUI.targetObject = null;
        cursorHighlight = false;
        cursorHighlightTargetAnywhere = false;
        if (targetingCoroutine != null)
        {
            StopCoroutine(targetingCoroutine);
            targetingCoroutine = null;
        }
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent obj = gc.agentList[i];
            if (!obj.objectAgent)
            {
                try
                {
                    if (obj.objectSprite.bigHighlight[mainGUI.agent.isPlayer - 1] != "BigHighlightOff")
                    {
                        obj.objectSprite.mustRefreshColor = true;
                        obj.objectSprite.SetHighlight("BigHighlightOff", mainGUI.agent);
                        obj.objectSprite.mustRefreshColor = false;
                    }
                    obj.objectSprite.useWithItem2[mainGUI.agent.isPlayer - 1] = false;
                }
                catch
                {
                    Debug.LogError("Error Untargeting Agent: " + obj);
                    try
                    {
                        obj.objectSprite.useWithItem2[mainGUI.agent.isPlayer - 1] = false;
                    }
                    catch
                    {
                    }
                }
            }
        }

        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            ObjectReal obj = gc.objectRealList[i];
            if ((obj.objectSprite != null))
            {
                try
                {
                    if (obj.objectSprite.bigHighlight[mainGUI.agent.isPlayer - 1] != "BigHighlightOff")
                    {
                        obj.objectSprite.mustRefreshColor = true;
                        obj.objectSprite.SetHighlight("BigHighlightOff", mainGUI.agent);
                        obj.objectSprite.mustRefreshColor = false;
                    }
                    obj.objectSprite.useWithItem2[mainGUI.agent.isPlayer - 1] = false;
                }
                catch
                {
                    Debug.LogError("Error Untargeting ObjectReal: " + obj);
                    try
                    {
                        obj.objectSprite.useWithItem2[mainGUI.agent.isPlayer - 1] = false;
                    }
                    catch
                    {
                    }
                }
            }
        }
        // Other players who are still aiming get their highlights applied again right after this
        // pass.
        if (gc.coopMode || gc.fourPlayerMode)
        {
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                Agent tempAgent = gc.playerAgentList[i];
                if (tempAgent != mainGUI.agent)
                {
                    if (tempAgent.mainGUI.showingTarget)
                    {
                        tempAgent.mainGUI.invInterface.ShowTarget2();
                    }
                }
            }
        }
        justPressedAttackOnInterface = true;
        if (mainGUI.CanSpeedUp())
            gc.mainTimeScale = gc.selectedTimeScale;
    }

    /// <summary>
    /// Handles commands aimed at a ground position. CauseRuckus needs a safe spot, while GoHere,
    /// AllGoHere and StandGuard need a walkable one; each casts targetObject to Agent. A valid spot
    /// sets the highlight flags and full marker scale, and pressedButton carries out the order and
    /// ends aiming.
    /// </summary>
    public void TargetAnywhere(Vector2 myPos, bool pressedButton)
    {
        cursorHighlightTargetObjects = true;
        if (mainGUI.targetObject != null)
        {
            if (mainGUI.agent.target.targetType == "CauseRuckus")
            {
                cursorHighlightTargetObjects = false;
                if (gc.tileInfo.SafeToWalk((Agent)mainGUI.targetObject, (Vector2)myPos))
                {
                    cursorHighlight = true;
                    cursorHighlightTargetAnywhere = true;
                    mainGUI.agent.targetImage.tr.localScale = Vector3.one;
                    if (pressedButton)
                    {
                        Agent tempAgent = (Agent)mainGUI.targetObject;
                        tempAgent.agentInteractions.CauseRuckus(tempAgent, mainGUI.agent, myPos);
                        gc.audioHandler.Play(tempAgent, "AgentOK");
                        HideTarget();
                    }
                }
                else
                {
                    cursorHighlight = false;
                    cursorHighlightTargetAnywhere = false;
                }
            }
            else if (mainGUI.agent.target.targetType == "GoHere" || mainGUI.agent.target.targetType == "AllGoHere")
            {
                cursorHighlightTargetObjects = false;
                if (gc.tileInfo.PossibleToWalk((Agent)mainGUI.targetObject, (Vector2)myPos))
                {
                    cursorHighlight = true;
                    cursorHighlightTargetAnywhere = true;
                    mainGUI.agent.targetImage.tr.localScale = Vector3.one;
                    if (pressedButton)
                    {
                        bool pressed = false;
                        for (int i = 0; i < gc.agentList.Count; i++)
                        {
                            Agent obj = gc.agentList[i];
                            bool canPress = false;
                            // AllGoHere orders every agent employed or commanded by this player
                            // that can be told to stand guard and understands the player. GoHere
                            // orders only the target. Only the target plays the OK sound, and
                            // aiming ends only when at least one agent was ordered.
                            if (mainGUI.agent.target.targetType == "AllGoHere")
                            {
                                if ((obj.employer != null && obj.employer == mainGUI.agent) || (obj.commander != null && obj.commander == mainGUI.agent))
                                {
                                    if (obj.CanCommandStandGuard(obj, mainGUI.agent) && mainGUI.agent.CanUnderstandEachOther(obj, true, false))
                                        canPress = true;
                                }
                            }
                            else if (obj == mainGUI.targetObject)
                            {
                                canPress = true;
                            }
                            if (canPress)
                            {
                                obj.agentInteractions.GoHere(obj, mainGUI.agent, myPos);
                                if (obj == mainGUI.targetObject)
                                {
                                    gc.audioHandler.Play(obj, "AgentOK");
                                }
                                pressed = true;
                            }
                        }
                        if (pressed)
                        {
                            HideTarget();
                        }
                    }
                }
                else
                {
                    cursorHighlight = false;
                    cursorHighlightTargetAnywhere = false;
                }
            }
            else if (mainGUI.agent.target.targetType == "StandGuard")
            {
                cursorHighlightTargetObjects = false;
                if (gc.tileInfo.PossibleToWalk((Agent)mainGUI.targetObject, (Vector2)myPos))
                {
                    cursorHighlight = true;
                    cursorHighlightTargetAnywhere = true;
                    mainGUI.agent.targetImage.tr.localScale = Vector3.one;
                    if (pressedButton)
                    {
                        Agent tempAgent = (Agent)mainGUI.targetObject;
                        tempAgent.agentInteractions.GoHere(tempAgent, mainGUI.agent, myPos);

                        gc.audioHandler.Play(tempAgent, "AgentOK");
                        HideTarget();
                    }
                }
                else
                {
                    cursorHighlight = false;
                    cursorHighlightTargetAnywhere = false;
                }
            }
        }
    }
    /// <summary>
    /// Finds the item by reference in the inventory list and opens its buttons at its own slotNum
    /// position. An item not in the list opens nothing.
    /// </summary>
    public void ShowItemButtons(InvItem myItem)
    {
        for (int i = 0; i < database.InvItemList.Count; i++)
        {
            if (myItem == database.InvItemList[i])
            {
                this.ShowItemButtons(i, myItem.slotNum);
                break;
            }
        }
    }
    public void ShowItemButtons(int slotNum)
    {
        this.ShowItemButtons(slotNum, slotNum);
    }
    /// <summary>
    /// Fills the button panel: child 0 is activated and children 1 to 4 get the labels. The first
    /// button is equip or unequip for a weapon, armor or headgear, Use for usable items, and NoUse
    /// otherwise. Buttons 2 to 4 are always Drop, Throw and Combine.
    /// </summary>
    public void ShowItemButtons(int slotNum, int sortedSlotNum)
    {
        int buttonNum = 1;
        itemButtonSlot = slotNum;
        itemButtons.SetActive(true);
        mainGUI.openedItemButtons = true;
        StartCoroutine(mainGUI.ShowInterfaceAnim("ItemButtons"));
        itemButtons.transform.GetChild(0).gameObject.SetActive(true);
        InvItem item = database.InvItemList[slotNum];
        if (item.isWeapon)
        {
            itemButtons.transform.GetChild(buttonNum).gameObject.SetActive(true);
            if (!item.equipped)
            {
                itemButtons.transform.GetChild(buttonNum).gameObject.transform.GetChild(0).GetComponent<Text>().text = gc.nameDB.GetName("Equip", "Interface");
                ItemButtonList[buttonNum - 1].buttonName = "EquipWeapon";
            }
            else
            {
                itemButtons.transform.GetChild(buttonNum).gameObject.transform.GetChild(0).GetComponent<Text>().text = gc.nameDB.GetName("Unequip", "Interface");
                ItemButtonList[buttonNum - 1].buttonName = "UnequipWeapon";
            }
            this.ItemButtonList[buttonNum - 1].slotNum = slotNum;
            buttonNum++;
        }
        else if (item.isArmor)
        {
            itemButtons.transform.GetChild(buttonNum).gameObject.SetActive(true);
            if (!item.equipped)
            {
                itemButtons.transform.GetChild(buttonNum).gameObject.transform.GetChild(0).GetComponent<Text>().text = gc.nameDB.GetName("Equip", "Interface");
                ItemButtonList[buttonNum - 1].buttonName = "EquipArmor";
            }
            else
            {
                itemButtons.transform.GetChild(buttonNum).gameObject.transform.GetChild(0).GetComponent<Text>().text = gc.nameDB.GetName("Unequip", "Interface");
                ItemButtonList[buttonNum - 1].buttonName = "UnequipArmor";
            }
            this.ItemButtonList[buttonNum - 1].slotNum = slotNum;
            buttonNum++;
        }
        else if (item.isArmorHead)
        {
            itemButtons.transform.GetChild(buttonNum).gameObject.SetActive(true);
            if (!item.equipped)
            {
                itemButtons.transform.GetChild(buttonNum).gameObject.transform.GetChild(0).GetComponent<Text>().text = gc.nameDB.GetName("Equip", "Interface");
                ItemButtonList[buttonNum - 1].buttonName = "EquipArmorHead";
            }
            else
            {
                itemButtons.transform.GetChild(buttonNum).gameObject.transform.GetChild(0).GetComponent<Text>().text = gc.nameDB.GetName("Unequip", "Interface");
                ItemButtonList[buttonNum - 1].buttonName = "UnequipArmorHead";
            }
            this.ItemButtonList[buttonNum - 1].slotNum = slotNum;
            buttonNum++;
        }
        else if (item.itemType == "Consumable" || item.Categories.Contains("Usable") || item.itemType == "Food")
        {
            itemButtons.transform.GetChild(buttonNum).gameObject.SetActive(true);
            itemButtons.transform.GetChild(buttonNum).gameObject.transform.GetChild(0).GetComponent<Text>().text = gc.nameDB.GetName("Use", "Interface");
            ItemButtonList[buttonNum - 1].buttonName = "Use";
            this.ItemButtonList[buttonNum - 1].slotNum = slotNum;
            buttonNum++;
        }
        else
        {
            itemButtons.transform.GetChild(buttonNum).gameObject.SetActive(true);
            itemButtons.transform.GetChild(buttonNum).gameObject.transform.GetChild(0).GetComponent<Text>().text = gc.nameDB.GetName("NoUse", "Interface");
            ItemButtonList[buttonNum - 1].buttonName = "NoUse";
            this.ItemButtonList[buttonNum - 1].slotNum = slotNum;
            buttonNum++;
        }

        itemButtons.transform.GetChild(buttonNum).gameObject.SetActive(true);
        itemButtons.transform.GetChild(buttonNum).gameObject.transform.GetChild(0).GetComponent<Text>().text = gc.nameDB.GetName("Drop", "Interface");
        ItemButtonList[buttonNum - 1].buttonName = "Drop";
        this.ItemButtonList[buttonNum - 1].slotNum = slotNum;
        buttonNum++;

        itemButtons.transform.GetChild(buttonNum).gameObject.SetActive(true);
        itemButtons.transform.GetChild(buttonNum).gameObject.transform.GetChild(0).GetComponent<Text>().text = gc.nameDB.GetName("Throw", "Interface");
        ItemButtonList[buttonNum - 1].buttonName = "Throw";
        this.ItemButtonList[buttonNum - 1].slotNum = slotNum;
        buttonNum++;

        itemButtons.transform.GetChild(buttonNum).gameObject.SetActive(true);
        itemButtons.transform.GetChild(buttonNum).gameObject.transform.GetChild(0).GetComponent<Text>().text = gc.nameDB.GetName("Combine", "Interface");
        ItemButtonList[buttonNum - 1].buttonName = "Combine";
        this.ItemButtonList[buttonNum - 1].slotNum = slotNum;
        // The panel is moved to the slot at sortedSlotNum, which can differ from the inventory
        // index, and the first action button receives selection.
        Vector3 itempos = new Vector3(Slots[sortedSlotNum].transform.position.x, Slots[sortedSlotNum].transform.position.y, Slots[sortedSlotNum].transform.position.z);
        itemButtons.transform.position = itempos;
        mainGUI.curSelected = itemButtons.transform.GetChild(1).GetComponent<Selectable>();
    }

    /// <summary>
    /// Before loading completes the buttons are turned off at once. Afterwards the hide animation
    /// starts, but only if justClosedItemButtons is not already set, so it plays at most once.
    /// </summary>
    public void HideItemButtons()
    {
        mainGUI.openedItemButtons = false;
        if (!gc.loadComplete)
        {
            foreach (Transform child in itemButtons.transform)
            {
                child.gameObject.SetActive(false);
            }
            itemButtons.SetActive(false);
        }
        else if (!mainGUI.justClosedItemButtons)
        {
            mainGUI.justClosedItemButtons = true;
            StartCoroutine(mainGUI.HideInterfaceAnim("ItemButtons"));
        }
        for (int i = 0; i < 3; i++)
        {
            this.ItemButtonList[i] = new ItemButton();
        }
        // Selection returns to the last selected slot. Any exception while doing so is ignored.
        try
        {
            mainGUI.curSelected = mainGUI.lastSelectedSlot;
        }
        catch
        {

        }
    }

    /// <summary>
    /// buttonNum is 1-based. The item is looked up by the stored inventory index, except for Throw,
    /// which takes the item from the last selected slot and places the aim marker the same way
    /// ShowTarget does.
    /// </summary>
    public void PressedItemButton(int buttonNum)
    {
        ItemButton itemButton = this.ItemButtonList[buttonNum - 1];
        InvItem item = database.InvItemList[itemButton.slotNum];
        int sortedSlotNum = itemButton.slotNum;
        if (itemButton.buttonName == "EquipWeapon")
        {
            database.EquipWeapon(item);
        }
        else if (itemButton.buttonName == "UnequipWeapon")
        {
            database.UnequipWeapon();
        }
        else if (itemButton.buttonName == "EquipArmor")
        {
            database.EquipArmor(item);
        }
        else if (itemButton.buttonName == "UnequipArmor")
        {
            database.UnequipArmor();
        }
        else if (itemButton.buttonName == "EquipArmorHead")
        {
            database.EquipArmorHead(item);
        }
        else if (itemButton.buttonName == "UnequipArmorHead")
        {
            database.UnequipArmorHead();
        }
        else if (itemButton.buttonName == "Use")
        {
            item.UseItem();
        }
        else if (itemButton.buttonName == "Drop")
        {
            database.DropItem(itemButton.slotNum);
        }
        else if (itemButton.buttonName == "Throw")
        {
            gc.audioHandler.Play(mainGUI.agent, "HideInterface");
            thrownItem = mainGUI.lastSelectedSlot.GetComponent<InvSlot>().item;
            mainGUI.HideInventory();
            mainGUI.agent.target.tr.position = new Vector3(mainGUI.agent.tr.position.x, mainGUI.agent.tr.position.y, mainGUI.agent.target.tr.position.z);
            mainGUI.agent.target.tr.rotation = Quaternion.Euler(0f, 0f, mainGUI.agent.tr.eulerAngles.z - 90f);
            mainGUI.agent.target.movement.MoveForwardTransform(2f);
        }
        else if (itemButton.buttonName == "Combine")
        {
            CombineItem(item, sortedSlotNum);
        }
        else if (itemButton.buttonName == "RemoveFromToolbar")
        {
            if (!database.MoveItemFromToolbar(itemButton.slotNum))
            {
                database.PlayerFullResponse(mainGUI.agent);
            }
        }
        HideItemButtons();

        // Gamepad players without pause-on-menus get justPressedInteract set after any button
        // press.
        if (mainGUI.agent.controllerType != "Keyboard" && !gc.pauseOnMenus)
        {
            mainGUI.invInterface.justPressedInteract = true;
        }
    }
    /// <summary>
    /// A stackable item that is not a weapon or armor is dragged as a new single-count copy that
    /// refers to the same contents list. Other items are dragged themselves.
    /// </summary>
    public void CombineItem(InvItem myItem, int mySlotNum)
    {
        HideTooltip();
        if (myItem.itemType != "WeaponProjectile" && myItem.itemType != "WeaponMelee" && myItem.isArmor == false && myItem.isArmorHead == false && myItem.stackable == true)
        {
            InvItem newItem = new InvItem();
            newItem.invItemName = myItem.invItemName;
            newItem.invItemCount = 1;
            newItem.contents = myItem.contents;
            newItem.SetupDetails(true);
            ShowDraggedItem(newItem);
        }
        else
        {
            ShowDraggedItem(myItem);
        }
    }
    /// <summary>
    /// Finds the item by ID in the inventory database and places it into the first Items entry
    /// whose name is null. When no such entry exists, the item is silently not added.
    /// </summary>
    public void AddItem(int id)
    {
        for (int i = 0; i < database.InvItemList.Count; i++)
        {
            if (database.InvItemList[i].invItemID == id)
            {
                InvItem itemToAdd = database.InvItemList[i];
                AddItemAtEmptySlot(itemToAdd);
                break;
            }

        }
    }

    private void AddItemAtEmptySlot(InvItem item)
    {
        for (int i = 0; i < Items.Count; i++)
        {
            if (Items[i].invItemName == null)
            {
                Items[i] = item;
                break;
            }
        }
    }

    /// <summary>
    /// Keyboard left click only. The name and contents are copied first because PutDraggedItemBack
    /// clears draggedInvItem. The item is then found again by name, or by name and contents when it
    /// has any, and dropped. The select and money sounds are muted for the put-back.
    /// </summary>
    public void ThrowDraggedItem()
    {
        if (gc.playerControl.mouseButtonDown(0) && mainGUI.agent.controllerType == "Keyboard")
        {
            string invName = draggedInvItem.invItemName;
            List<string> fetchContents = new List<string>();
            for (int aa = 0; aa < draggedInvItem.contents.Count; aa++)
            {
                fetchContents.Add(draggedInvItem.contents[aa]);
            }
            gc.audioHandler.preventPlaying.Add("SelectItem");
            gc.audioHandler.preventPlaying.Add("TakeMoney");
            PutDraggedItemBack();
            InvItem myItem = database.FindItem(invName);
            if (fetchContents.Count > 0)
            {
                myItem = database.FindItem(invName, fetchContents);
            }
            if (myItem != null)
            {
                database.DropItem(myItem);
            }
            HideCursorText();
            HideDraggedItem();
            justThrewItem = true;
        }
    }
    /// <summary>
    /// Returns true when a keyboard right click was consumed: cancelling a drag (which also resets
    /// the item's auto toolbar slot to -1) or cancelling aiming. Any open quest sheet or a paused
    /// game stops it.
    /// </summary>
    public bool RightClickInvInterface()
    {
        bool works = true;
        if (gc.mainGUI.openedQuestSheet || Time.timeScale == 0f)
        {
            works = false;
        }
        if (gc.coopMode || gc.fourPlayerMode)
        {
            if (gc.mainGUI2.openedQuestSheet)
            {
                works = false;
            }
            if (gc.fourPlayerMode)
            {
                if (gc.mainGUI3.openedQuestSheet)
                {
                    works = false;
                }
                if (gc.mainGUI4.openedQuestSheet)
                {
                    works = false;
                }
            }
        }
        if (works)
        {
            if (gc.playerControl.mouseButtonDown(1) && mainGUI.agent.controllerType == "Keyboard" && draggedItem.activeSelf)
            {
                if (draggedInvItem != null)
                {
                    draggedInvItem.autoSortToolbarSlot = -1;
                }
                PutDraggedItemBack();
                preventRightClicks = true;
                return true;
            }
            else if (gc.playerControl.mouseButtonDown(1) && mainGUI.agent.controllerType == "Keyboard" && mainGUI.showingTarget)
            {
                gc.audioHandler.Play(mainGUI.agent, "BeginCombine");
                HideTarget();
                preventRightClicks = true;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only when the second player's GUI has its quest sheet open and someone other than the
    /// first player opened it.
    /// </summary>
    public bool onPlayer2QuestSheet()
    {
        if (gc.mainGUI2 != null)
        {
            if (gc.mainGUI2.openedQuestSheet)
            {
                if (gc.mainGUI2.questSheetScript.openedByPlayer != gc.playerAgent)
                {
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Waits a frame, then hides the tooltip if the slot's inventory entry has become empty.
    /// </summary>
    public IEnumerator SwitchTooltip(InvSlot slot)
    {
        yield return null;
        if (database.InvItemList[slot.slotNumber].invItemName == null)
        {
            HideTooltip();
        }
    }

    /// <summary>
    /// Chooses which tooltip is active and its target y. yPos values "Low" and "LowImmediate" pick
    /// the low position and anything else the high one. The Immediate forms, or an unfinished load,
    /// apply the position at once; otherwise TooltipUpdate eases toward it. Keyboard play only gets
    /// the world-space reset.
    /// </summary>
    public void SetTooltipPosition(string yPos, string overUnder)
    {
        GameObject tempTooltip = tooltip;
        bool isWorldSpaceTooltip = false;
        if (tooltipInvslot != null)
        {
            if (mainGUI.agent.controllerType != "Keyboard" && !gc.coopMode && !gc.fourPlayerMode)
            {
                // In single-player gamepad play, a chest or NPC-chest slot with that container
                // open switches to the world-space tooltip, parented under the container, while
                // the screen tooltip is moved to -1000.
                if (tooltipInvslot.slotType == "Chest" || tooltipInvslot.slotType == "NPCChest")
                {
                    if (worldSpaceGUI.openedChest || worldSpaceGUI.openedNPCChest)
                    {
                        tempTooltip = tooltipWorldSpace;
                        if (tooltipInvslot.slotType == "Chest")
                        {
                            tooltipWorldSpace.transform.SetParent(tooltipParentChest);
                        }
                        else if (tooltipInvslot.slotType == "NPCChest")
                        {
                            tooltipWorldSpace.transform.SetParent(tooltipParentNPCChest);
                        }
                        tooltipWorldSpace.transform.localScale = Vector3.one;
                        tooltipYPos = -1000;
                        tooltip.transform.localPosition = new Vector3(tooltip.transform.localPosition.x, -1000, tooltip.transform.localPosition.z);
                        isWorldSpaceTooltip = true;
                    }
                }
            }
        }
        if (!isWorldSpaceTooltip)
        {
            tooltipWorldSpaceYPos = -1000;
            if (tooltipWorldSpace != null)
            {
                tooltipWorldSpace.transform.localPosition = new Vector3(tooltipWorldSpace.transform.localPosition.x, -1000, tooltipWorldSpace.transform.localPosition.z);
            }
        }
        if (mainGUI.agent.controllerTypeSpecific != "Keyboard")
        {
            // Low is -1000, except for four-player players 1 and 2, where it is 562. High is -157
            // outside four-player mode; in four-player mode it is 70 for players 1 and 2 and -522
            // for players 3 and 4. Four-player mode also sets x to -547 for players 1 and 3 and
            // 223 for players 2 and 4.
            int toolPosition = 0;
            if (yPos == "Low" || yPos == "LowImmediate")
            {
                if (!gc.fourPlayerMode)
                {
                    toolPosition = -1000;
                    if (mainGUI.agent.isPlayer == 2 || mainGUI.agent.isPlayer == 1)
                    {
                        toolPosition = -1000;
                    }
                    else
                    {
                        toolPosition = -1000;
                    }
                }
                else
                {
                    toolPosition = -1000;
                    if (mainGUI.agent.isPlayer == 1 || mainGUI.agent.isPlayer == 3)
                    {
                        tempTooltip.transform.localPosition = new Vector2(-547f, tempTooltip.transform.localPosition.y);
                    }
                    else
                    {
                        tempTooltip.transform.localPosition = new Vector2(223f, tempTooltip.transform.localPosition.y);
                    }
                    if (mainGUI.agent.isPlayer == 1 || mainGUI.agent.isPlayer == 2)
                    {
                        toolPosition = 562;
                    }
                    else if (mainGUI.agent.isPlayer == 3 || mainGUI.agent.isPlayer == 4)
                    {
                        toolPosition = -1000;
                    }
                }
            }
            else
            {
                if (!gc.fourPlayerMode)
                {
                    if (mainGUI.agent.isPlayer == 2)
                    {
                        toolPosition = -157;
                    }
                    else
                    {
                        toolPosition = -157;
                    }
                }
                else
                {
                    if (mainGUI.agent.isPlayer == 1 || mainGUI.agent.isPlayer == 3)
                    {
                        tempTooltip.transform.localPosition = new Vector2(-547f, tempTooltip.transform.localPosition.y);
                    }
                    else
                    {
                        tempTooltip.transform.localPosition = new Vector2(223f, tempTooltip.transform.localPosition.y);
                    }
                    if (mainGUI.agent.isPlayer == 1 || mainGUI.agent.isPlayer == 2)
                    {
                        toolPosition = 70;
                    }
                    else if (mainGUI.agent.isPlayer == 3 || mainGUI.agent.isPlayer == 4)
                    {
                        toolPosition = -522;
                    }
                }
            }
            // Only the first player's screen tooltip is reparented. "Under" goes beneath the
            // masked parent when a single-player chest is open, otherwise beneath the plain under
            // parent. Any other value goes over.
            if (overUnder == "Under" && tempTooltip == tooltip && mainGUI.agent.isPlayer == 1)
            {
                if (!gc.coopMode && !gc.fourPlayerMode && (mainGUI.agent.worldSpaceGUI.openedChest || mainGUI.agent.worldSpaceGUI.openedNPCChest))
                {
                    tooltip.transform.SetParent(tooltipParentUnderMask);
                }
                else
                {
                    tooltip.transform.SetParent(tooltipParentUnder);
                }
            }
            else if (tempTooltip == tooltip && mainGUI.agent.isPlayer == 1)
            {
                tooltip.transform.SetParent(tooltipParentOver);
            }
            if (!gc.loadComplete || yPos == "LowImmediate" || yPos == "HighImmediate")
            {
                tempTooltip.transform.localPosition = new Vector3(tempTooltip.transform.localPosition.x, toolPosition, tempTooltip.transform.localPosition.z);
            }
            if (tempTooltip == tooltip)
            {
                tooltipYPos = toolPosition;
            }
            else
            {
                tooltipWorldSpaceYPos = toolPosition;
            }
        }
    }

    /// <summary>
    /// Snaps the dragged item to the first slot reporting overSlot. When none does, it stays where
    /// it was.
    /// </summary>
    public void SetDraggedItemPos()
    {
        foreach (InvSlot slot in Slots)
        {
            if (slot.overSlot)
            {
                draggedItem.transform.position = slot.tr.position;
                break;
            }
        }
    }

    /// <summary>
    /// Marks which selection box to show this frame and moves it to pos. Co-op and four-player mode
    /// always use the main box. Single player uses the world-space box for container slot types. A
    /// keyboard character-select slot sets the flag without moving the box.
    /// </summary>
    public void OnSelectionBox(string slotType, Vector3 pos)
    {
        if (!mainGUI.noInterfaceControl)
        {
            if (gc.coopMode || gc.fourPlayerMode || slotType == "Player" || slotType == "Toolbar" || slotType == "QuestItem" || slotType == "CharacterSelect" || slotType == "UseOn")
            {
                onSelectionBoxMain = true;
                if (!(slotType == "CharacterSelect" && mainGUI.agent.controllerType == "Keyboard"))
                {
                    selectionBoxMainTr.position = pos;
                }
            }
            else
            {
                onSelectionBoxWorldSpace = true;
                selectionBoxWorldSpaceTr.position = pos;
            }
        }
        else
        {
            onSelectionBoxMain = false;
            onSelectionBoxWorldSpace = false;
        }
    }

    /// <summary>
    /// Runs once per frame while the inventory is open. When the game is paused, the menu, quests,
    /// inventory or stats button closes the inventory, and quests or stats then open their own
    /// sheet.
    /// </summary>
    public IEnumerator inventoryCoroutine()
    {
        bool canContinue = false;
        if (mainGUI.openedInventory)
        {
            canContinue = true;
        }
        while (canContinue)
        {
            if (Input.GetButtonDown("Menu") || gc.playerControl.pressButtonDown(gc.playerControl.menuJStr[mainGUI.agent.isPlayer - 1], mainGUI.agent) || gc.playerControl.pressButtonDown(gc.playerControl.questsStr[mainGUI.agent.isPlayer - 1], mainGUI.agent) || gc.playerControl.pressButtonDown(gc.playerControl.inventoryStr[mainGUI.agent.isPlayer - 1], mainGUI.agent) || gc.playerControl.pressButtonDown(gc.playerControl.statsStr[mainGUI.agent.isPlayer - 1], mainGUI.agent))
            {
                if (Time.timeScale == 0)
                {
                    mainGUI.HideInventory();
                    if (gc.playerControl.pressButtonDown(gc.playerControl.questsStr[mainGUI.agent.isPlayer - 1], mainGUI.agent))
                    {
                        mainGUI.ShowQuestSheet(null);
                    }
                    if (gc.playerControl.pressButtonDown(gc.playerControl.statsStr[mainGUI.agent.isPlayer - 1], mainGUI.agent))
                    {
                        mainGUI.ShowCharacterSheet();
                    }
                }
            }
            yield return null;

            canContinue = false;
            if (mainGUI.openedInventory)
            {
                canContinue = true;
            }
        }
    }

    /// <summary>
    /// Starts the one-frame dirty pulse unless one is already running.
    /// </summary>
    public void DirtySlots()
    {
        if (!slotsDirty)
        {
            StartCoroutine(DirtySlots2());
        }
    }

    IEnumerator DirtySlots2()
    {
        slotsDirty = true;
        yield return null;
        slotsDirty = false;
    }

    /// <summary>
    /// Starts a two-frame dirty pulse, without checking for one already running.
    /// </summary>
    public void DirtySlotsMoreTime()
    {
        StartCoroutine(DirtySlotsMoreTime2());
    }
    IEnumerator DirtySlotsMoreTime2()
    {
        slotsDirty = true;
        yield return null;
        slotsDirty = true;
        yield return null;
        slotsDirty = false;
    }

    /// <summary>
    /// Per-frame work for this player. It moves the dragged item, sizes the targeting label, places
    /// the cursor text, updates the chest button, checks target distance, runs ground targeting,
    /// shows the selection boxes and the drop prompt, then clears the per-frame flags.
    /// </summary>
    public void UpdateInvInterface()
    {
        if (draggedItem.activeSelf)
        {
            if (mainGUI.agent.controllerType == "Keyboard")
            {
                mousePosition = Input.mousePosition;
                Vector3 tempV3 = new Vector3(mousePosition.x, mousePosition.y, -1f);
                draggedItem.transform.position = tempV3;
            }
            else
            {
                SetDraggedItemPos();
            }
            if (worldSpaceGUI.overInterface)
            {
                invBackground.SetActive(false);
            }
            else
            {
                invBackground.SetActive(true);
            }
        }
        // The targeting label's background is half the label width plus 50 wide and 40.5 high,
        // placed 25 left of the label at y 48.
        if (cursorTextCanvas3.enabled)
        {
            cursorTextBackgroundCanvas2.enabled = true;
            LayoutRebuilder.ForceRebuildLayoutImmediate(cursorTextRect3);
            cursorTextBackgroundRect2.localPosition = new Vector2(cursorTextRect3.localPosition.x - 25f, 48f);
            float mostWide = cursorTextRect3.rect.width;
            float heightTotal = 40.5f;
            cursorTextBackgroundRect2.sizeDelta = new Vector2((mostWide / 2f) + 50f, heightTotal);
        }
        bool player2QuestSheet = false;
        bool player3QuestSheet = false;
        bool player4QuestSheet = false;

        if (gc.coopMode || gc.fourPlayerMode)
        {
            if (gc.mainGUI2.openedQuestSheet && gc.mainGUI2.questSheetScript.openedByPlayer == gc.playerAgent2)
            {
                player2QuestSheet = true;
            }
            if (gc.fourPlayerMode)
            {
                if (gc.mainGUI3.openedQuestSheet && gc.mainGUI3.questSheetScript.openedByPlayer == gc.playerAgent3)
                {
                    player3QuestSheet = true;
                }

                if (gc.mainGUI4.openedQuestSheet && gc.mainGUI4.questSheetScript.openedByPlayer == gc.playerAgent4)
                {
                    player4QuestSheet = true;
                }
            }
        }
        // The cursor text follows the mouse for keyboard players when no other player's quest
        // sheet is open. Otherwise it follows the interface target while a quest sheet is open, or
        // the aim marker projected through this agent's camera; if that projection throws, the
        // last position is kept.
        if (cursorTextCanvas.enabled || mainGUI.showingTarget || player2QuestSheet || player3QuestSheet || player4QuestSheet)
        {
            if (mainGUI.agent.controllerType == "Keyboard" && player2QuestSheet == false && player3QuestSheet == false && player4QuestSheet == false)
            {
                mousePosition = Input.mousePosition;
            }
            else
            {
                bool playerQuestSheet = false;
                if (gc.mainGUI.openedQuestSheet && interfaceTarget != null)
                {
                    mousePosition = interfaceTarget.transform.position;
                    playerQuestSheet = true;
                }
                else if (gc.coopMode || gc.fourPlayerMode)
                {
                    if (gc.mainGUI2.openedQuestSheet && interfaceTarget != null)
                    {
                        mousePosition = interfaceTarget.transform.position;
                        playerQuestSheet = true;
                    }
                    else if (gc.fourPlayerMode)
                    {
                        if (gc.mainGUI3.openedQuestSheet || gc.mainGUI4.openedQuestSheet)
                        {
                            if (interfaceTarget != null)
                            {
                                mousePosition = interfaceTarget.transform.position;
                                playerQuestSheet = true;
                            }
                        }
                    }
                }
                if (!playerQuestSheet)
                {
                    try
                    {
                        mousePosition = mainGUI.agent.agentCamera.originalCamera.WorldToScreenPoint(mainGUI.agent.targetImage.tr.position);
                    }
                    catch
                    {

                    }
                }
            }
            float xPos, yPos;
            float widthObj = cursorTextRect.rect.width;
            float width = Screen.width;
            // Text that would pass the right edge is pulled back. At screen width 1920, text width
            // 400 and mouse x 1850, 0.964 + 0.125 is above 1, so x = 1920 - 200 - 20 = 1700.
            // Keyboard players otherwise get a 25-pixel offset to the right.
            if ((mousePosition.x / Screen.width + widthObj / 3200) <= 1 || cursorTextActivatedOnce == false)
            {
                if (mainGUI.agent.controllerType == "Keyboard")
                {
                    xPos = mousePosition.x + 25f;
                }
                else
                {
                    xPos = mousePosition.x;
                }
            }
            else
            {
                xPos = Screen.width - (widthObj / 2f) * (width / 1920f) - 20f;
            }
            if (mousePosition.y / Screen.height <= 0.05f)
            {
                yPos = mousePosition.y;
            }
            else
            {
                yPos = mousePosition.y;
            }
            cursorTextActivatedOnce = true;
            cursorTextHolder.position = new Vector3(xPos, yPos, 15f);
            cursorTextHolderCanvas.sortingOrder = 7;
        }
        justOpenedChest = false;
        // The take-all button reads Close when every chest entry has a null name (an empty list
        // counts), and TakeAll otherwise. Keyboard adds the E key hint, and takeAllClose records
        // which label is showing.
        if (worldSpaceGUI.openedChest && chestDatabase != null)
        {
            bool chestEmpty = true;
            foreach (InvItem item in chestDatabase.InvItemList)
            {
                if (item.invItemName != null)
                {
                    chestEmpty = false;
                }
            }
            if (chestEmpty)
            {
                if (mainGUI.agent.controllerType == "Keyboard")
                {
                    worldSpaceGUI.takeAllButton.GetComponentInChildren<Text>().text = gc.nameDB.GetName("Close", "Interface") + " <color=yellow>(E)</color>";
                }
                else
                {
                    worldSpaceGUI.takeAllButton.GetComponentInChildren<Text>().text = gc.nameDB.GetName("Close", "Interface");
                }
                worldSpaceGUI.takeAllClose = true;
            }
            else
            {
                if (mainGUI.agent.controllerType == "Keyboard")
                {
                    worldSpaceGUI.takeAllButton.GetComponentInChildren<Text>().text = gc.nameDB.GetName("TakeAll", "Interface") + " <color=yellow>(E)</color>";
                }
                else
                {
                    worldSpaceGUI.takeAllButton.GetComponentInChildren<Text>().text = gc.nameDB.GetName("TakeAll", "Interface");
                }
                worldSpaceGUI.takeAllClose = false;
            }
        }
        if (transparentInventory)
        {
            canvasGroup.alpha = 0.1f;
            if (mainGUI.openedItemButtons)
            {
                HideItemButtons();
            }
        }

        // Aiming at an object or agent ends once it is more than 8 units from this agent.
        if (mainGUI.targetObject != null)
        {
            float distance = Vector2.Distance(mainGUI.agent.tr.position, mainGUI.targetObject.tr.position);
            if ((mainGUI.targetObject.playfieldObjectType == "ObjectReal" && distance > 8f) || (mainGUI.targetObject.playfieldObjectType == "Agent" && distance > 8f))
            {
                HideTarget();
            }
        }

        // Keyboard ground targeting runs every frame on the mouse's world position, and a left
        // click confirms the order.
        if (mainGUI.agent.controllerType == "Keyboard")
        {
            bool posPressed = false;
            if (gc.playerControl.mouseButtonDown(0))
            {
                posPressed = true;
            }
            TargetAnywhere(mainGUI.agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition), posPressed);
        }
        if (mainGUI.agent.controllerType != "Keyboard")
        {
            SetDraggedItemPos();
        }
        // The main box needs loadCompleteEarly, a selection this frame, no interface animations
        // running, and either a gamepad or no held item. Because && binds before ||, it also shows
        // when the game is not over and the level is not HomeBase, or whenever character select is
        // visible. Restarting or character creation hides it.
        if (gc.loadCompleteEarly && this.onSelectionBoxMain && mainGUI.interfaceAnimsPlaying == 0)
        {
            if (mainGUI.agent.controllerType != "Keyboard" || draggedInvItem == null)
            {
                if (!gc.mainGUI.questNotification.gameIsOver && !(gc.levelType == "HomeBase") || gc.mainGUI.characterSelectScript.canvas.enabled)
                {
                    if (!gc.loadLevel.restartingGame && !gc.mainGUI.openedCharacterCreation)
                    {
                        selectionBoxMainCanvas.enabled = true;
                        selectionBoxMainAnimator.enabled = true;
                    }
                    else
                    {
                        selectionBoxMainCanvas.enabled = false;
                        selectionBoxMainAnimator.enabled = false;
                    }
                }
                else
                {
                    selectionBoxMainCanvas.enabled = false;
                    selectionBoxMainAnimator.enabled = false;
                }
            }
            else
            {
                selectionBoxMainCanvas.enabled = false;
                selectionBoxMainAnimator.enabled = false;
            }
        }
        else
        {
            selectionBoxMainCanvas.enabled = false;
            selectionBoxMainAnimator.enabled = false;
        }
        // The world-space box restarts its SelectionBoxP1 animation from the beginning only when
        // that state is not already playing.
        if (this.onSelectionBoxWorldSpace && mainGUI.interfaceAnimsPlaying == 0)
        {
            selectionBoxWorldSpaceCanvas.enabled = true;
            if (!selectionBoxWorldSpaceAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP1"))
            {
                selectionBoxWorldSpaceAnimator.Play("SelectionBoxP1", -1, 0f);
            }
            selectionBoxWorldSpaceAnimator.enabled = true;
        }
        else
        {
            selectionBoxWorldSpaceCanvas.enabled = false;
            selectionBoxWorldSpaceAnimator.enabled = false;
        }
        // In co-op or four-player mode both boxes are hidden while any player's interface
        // animation plays and a quest sheet or character select is open.
        if (gc.coopMode || gc.fourPlayerMode)
        {
            if (gc.playerAgent.mainGUI.interfaceAnimsPlaying > 0 || gc.playerAgent2.mainGUI.interfaceAnimsPlaying > 0)
            {
                if (mainGUI.questSheetScript.canvasEnabled || gc.mainGUI.characterSelectScript.canvas.enabled)
                {
                    selectionBoxMainCanvas.enabled = false;
                    selectionBoxMainAnimator.enabled = false;
                    selectionBoxWorldSpaceCanvas.enabled = false;
                    selectionBoxWorldSpaceAnimator.enabled = false;
                }
            }
            if (gc.fourPlayerMode)
            {
                if (gc.playerAgent.mainGUI.interfaceAnimsPlaying > 0 || gc.playerAgent2.mainGUI.interfaceAnimsPlaying > 0 || gc.playerAgent3.mainGUI.interfaceAnimsPlaying > 0 || gc.playerAgent4.mainGUI.interfaceAnimsPlaying > 0)
                {
                    if (mainGUI.questSheetScript.canvasEnabled || gc.mainGUI.characterSelectScript.canvas.enabled)
                    {
                        selectionBoxMainCanvas.enabled = false;
                        selectionBoxMainAnimator.enabled = false;
                        selectionBoxWorldSpaceCanvas.enabled = false;
                        selectionBoxWorldSpaceAnimator.enabled = false;
                    }
                }
            }
        }
        // outsideSlot becomes true when any slot reports overSlot. When no slot does, the drop
        // prompt is shown 25 pixels right of mousePosition, and a left click throws the held item.
        if (draggedInvItem != null)
        {
            bool outsideSlot = false;
            foreach (InvSlot slot in Slots)
            {

                if (slot.overSlot)
                {
                    outsideSlot = true;
                    break;
                }
            }
            if (!outsideSlot)
            {
                this.ShowCursorText(gc.nameDB.GetName("Drop", "Interface"));
                cursorTextHolder.position = new Vector3(mousePosition.x + 25f, mousePosition.y, 15f);
                if (gc.playerControl.mouseButtonDown(0))
                {
                    ThrowDraggedItem();
                }
            }
            else
            {
                HideCursorText();
            }
        }
        if (!mainGUI.openedCharacterSelect)
        {
            selectionBoxCharSelectCanvas.enabled = false;
            selectionBoxCharSelectAnimator.enabled = false;
        }
        this.onSelectionBoxMain = false;
        this.onSelectionBoxWorldSpace = false;
        justClosedMainMenu = false;
    }
    /// <summary>
    /// Positions whichever tooltip is enabled. tooltipPlayer is the number of the player who opened
    /// this GUI's quest sheet, or 0 when none is open.
    /// </summary>
    public void TooltipUpdate()
    {
        if (tooltipCanvas.enabled)
        {
            int tooltipPlayer = 0;
            if (mainGUI.questSheetScript.openedByPlayer != null)
            {
                if (mainGUI.questSheetScript.openedByPlayer == gc.playerAgent)
                {
                    tooltipPlayer = 1;
                }
                else
                {
                    if (gc.coopMode || gc.fourPlayerMode)
                    {
                        if (mainGUI.questSheetScript.openedByPlayer == gc.playerAgent2)
                        {
                            tooltipPlayer = 2;
                        }
                        else
                        {
                            if (gc.fourPlayerMode)
                            {
                                if (mainGUI.questSheetScript.openedByPlayer == gc.playerAgent3)
                                {
                                    tooltipPlayer = 3;
                                }
                                else if (mainGUI.questSheetScript.openedByPlayer == gc.playerAgent4)
                                {
                                    tooltipPlayer = 4;
                                }
                            }
                        }
                    }
                }
            }
            // The keyboard tooltip sits 15 pixels from the mouse and flips its pivot past 85% of
            // the width or 50% of the height. At mouse x 1700 on a 1920 screen, 0.885 is above
            // 0.85, so x = 1685 with pivot 1 and the tooltip extends to the left.
            if (mainGUI.agent.controllerType == "Keyboard" && tooltipPlayer != 2)
            {
                mousePosition = Input.mousePosition;
                float xPos, yPos;
                int pivotX, pivotY;
                if (mousePosition.x / Screen.width <= 0.85f)
                {
                    xPos = mousePosition.x + 15f;
                    pivotX = 0;
                }
                else
                {
                    xPos = mousePosition.x - 15f;
                    pivotX = 1;
                }
                if (mousePosition.y / Screen.height <= 0.5f)
                {
                    yPos = mousePosition.y;
                    pivotY = 0;
                }
                else
                {
                    yPos = mousePosition.y;
                    pivotY = 1;
                }
                tooltipRect.pivot = new Vector2(pivotX, pivotY);
                tooltip.transform.position = new Vector3(xPos, yPos, 30f);
            }
            else
            {
                tooltipRect.pivot = Vector2.zero;
                // While a quest sheet is open and the game is paused or multiplayer, the first
                // player's tooltip sits 20 to the right of the interface target. Player 1's pivot
                // flips past 85% of the width or 35% of the height.
                if (tooltipPlayer != 0 && (Time.timeScale == 0 || gc.multiplayerMode))
                {
                    if (tooltipPlayer == 1 && mainGUI.agent.isPlayer == 1)
                    {
                        gc.playerAgent.mainGUI.invInterface.tooltip.transform.position = new Vector3(interfaceTarget.tr.position.x + 20, interfaceTarget.tr.position.y, interfaceTarget.tr.position.z);
                    }
                    else if (tooltipPlayer == 2)
                    {
                        gc.playerAgent.mainGUI.invInterface.tooltip.transform.position = new Vector3(interfaceTarget.tr.position.x + 20, interfaceTarget.tr.position.y, interfaceTarget.tr.position.z);
                    }
                    else if (tooltipPlayer == 3)
                    {
                        gc.playerAgent.mainGUI.invInterface.tooltip.transform.position = new Vector3(interfaceTarget.tr.position.x + 20, interfaceTarget.tr.position.y, interfaceTarget.tr.position.z);
                    }
                    else if (tooltipPlayer == 4)
                    {
                        gc.playerAgent.mainGUI.invInterface.tooltip.transform.position = new Vector3(interfaceTarget.tr.position.x + 20, interfaceTarget.tr.position.y, interfaceTarget.tr.position.z);
                    }
                    if (mainGUI.agent.isPlayer == 1)
                    {
                        int pivotX, pivotY;
                        if (gc.playerAgent.mainGUI.invInterface.tooltip.transform.position.x / Screen.width <= 0.85f)
                        {
                            pivotX = 0;
                        }
                        else
                        {
                            pivotX = 1;
                        }
                        if (gc.playerAgent.mainGUI.invInterface.tooltip.transform.position.y / Screen.height <= 0.35f)
                        {
                            pivotY = 0;
                        }
                        else
                        {
                            pivotY = 1;
                        }
                        tooltipRect.pivot = new Vector2(pivotX, pivotY);
                    }
                }
                else if (mainGUI.agent.isPlayer == 1)
                {
                    bool takeAllHighlighted = false;
                    if (mainGUI.curSelected != null && mainGUI.curSelected.name == "TakeAllButton")
                    {
                        takeAllHighlighted = true;
                    }
                    if (tooltipInvslot != null || takeAllHighlighted)
                    {
                        if (!worldSpaceGUI.openedObjectButtons)
                        {
                            float xPos = -911f;
                            if (gc.fourPlayerMode)
                            {
                                if (mainGUI.agent.isPlayer == 1 || mainGUI.agent.isPlayer == 3)
                                {
                                    xPos = -547f;
                                }
                                else
                                {
                                    xPos = 223f;
                                }
                            }
                            if (mainGUI.agent.controllerType != "Keyboard" || Time.timeScale == 0)
                            {
                                if (Time.timeScale != 0)
                                {
                                    // The lerp factor is 0.2 * deltaTime * 60 / timeScale: 0.2 per
                                    // frame at 60 fps and normal speed. At time scale 0.2 it
                                    // reaches 1.0, so the tooltip lands immediately. X is -911 by
                                    // default, and -547 or 223 in four-player mode.
                                    tooltip.transform.localPosition = Vector3.Lerp(new Vector3(xPos, tooltip.transform.localPosition.y, 30f), new Vector3(xPos, tooltipYPos, 30f), (0.2f * Time.deltaTime * 60f * (1f / Time.timeScale)));
                                    if (mainGUI.agent.controllerType != "Keyboard" && !gc.coopMode && !gc.fourPlayerMode)
                                    {
                                        tooltipWorldSpace.transform.localPosition = Vector3.Lerp(new Vector3(0, tooltipWorldSpace.transform.localPosition.y, 30f), new Vector3(0, tooltipWorldSpaceYPos, 30f), (0.2f * Time.deltaTime * 60f * (1f / Time.timeScale)));
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (!worldSpaceGUI.openedObjectButtons)
                    {
                        if (Time.timeScale != 0)
                        {
                            // Players other than the first default to x 587 and ease without
                            // needing a hovered slot.
                            float xPos = 587f;
                            if (gc.fourPlayerMode)
                            {
                                if (mainGUI.agent.isPlayer == 1 || mainGUI.agent.isPlayer == 3)
                                {
                                    xPos = -547f;
                                }
                                else
                                {
                                    xPos = 223f;
                                }
                            }
                            tooltip.transform.localPosition = Vector3.Lerp(new Vector3(xPos, tooltip.transform.localPosition.y, 30f), new Vector3(xPos, tooltipYPos, 30f), (0.2f * Time.deltaTime * 60f * (1f / Time.timeScale)));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gamepad tooltips are positioned in Update; keyboard tooltips are handled in LateUpdate.
    /// </summary>
    void Update()
    {
        if (!gc.gameEventsStarted)
        {
            return;
        }
        if (mainGUI.agent.controllerType != "Keyboard")
        {
            TooltipUpdate();
        }
    }
    /// <summary>
    /// Nothing runs until game events have started and RealAwake has finished. ResetSortedItems is
    /// called on the first slot every frame, after the interface update.
    /// </summary>
    void LateUpdate()
    {
        if (!gc.gameEventsStarted)
        {
            return;
        }
        if (!isRealAwake)
        {
            return;
        }
        if (mainGUI.agent.controllerType == "Keyboard")
        {
            TooltipUpdate();
        }
        UpdateInvInterface();
        Slots[0].ResetSortedItems();
    }
}
