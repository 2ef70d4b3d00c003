/*
 * Drives one inventory cell. Once game events have started it binds to its agent's InvDatabase,
 * and LateUpdate then calls UpdateInvSlot, which picks this slot's item from a list chosen by
 * slotType, writes icon, count and price text, and passes on to SetColor for the tint. Clicks and
 * gamepad buttons go through ClickInvBox and rightClickSlot, which pick up, place, combine, equip,
 * use, drop, move chest items, buy from shops or drive character select. Under auto-sort,
 * SortItems and SortUseItems rebuild the database's ordered lists in place, and slots read them
 * through shared list references. Hover state in overSlot is kept exclusive across the interface's
 * Slots.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Receives pointer down, enter, exit and drag events through the UnityEngine.EventSystems
/// interfaces; OnDrag has an empty body. Behaviour keys on the string slotType, whose values here
/// are "Player", "Toolbar", "UseOn", "Chest", "NPCChest", "QuestItem" and "CharacterSelect".
/// </summary>
public class InvSlot : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IDragHandler {
	private GameController gc;
	public GameResources gr;
	public Transform tr;
	public GameObject go;
	public InvItem item;
	public Agent slotAgent;
	public ObjectReal slotObject;
	public InvDatabase database;
	public Agent agent;
	public ObjectReal objectReal;
	public InvInterface invInterface;
	public Transform invInterfaceTr;
	public MainGUI mainGUI;
	/// <summary>
	/// Index into the list this slot reads. In the player layout, indexes 20 to 24 form the
	/// five-entry toolbar row, so slotNumber-20 gives toolbar positions 0 to 4. Character-select
	/// custom slots start at 32 and use slotNumber-32 as their index into the session's custom
	/// slots.
	/// </summary>
	public int slotNumber;
	public int totalSlotNumber;
	public int realTotalSlotNumber;
	public string slotType;
	public string formerSlotType;
	public string slotObjectType;
	public Text itemNameText;
	public Image myImage;
	public Image itemImage;
	public Selectable mySelectable;
	public Text toolbarNumText;
	public Image toolbarArrowImage;
	public GameObject toolbarNumTextGo;
	public GameObject toolbarArrowImageGo;
	public string formerToolbarNumText;
	private Text itemText;
	private Image draggedImage;
	/// <summary>
	/// Holds a reference to one of the database's own lists, chosen in SetupCurItemList, not a
	/// copy. SortItems rebuilds sortedItemList in place with Clear and Add, so the new order shows
	/// up here without reassigning this field.
	/// </summary>
	public List<InvItem> curItemList = new List<InvItem>();
	/// <summary>
	/// Scratch buckets filled by SortItems and SortUseItems. Each call clears every bucket first,
	/// so they only ever hold the result of the latest sort.
	/// </summary>
	private List<InvItem> toolbarItems = new List<InvItem>();
	private List<InvItem> useItems = new List<InvItem>();
	private List<InvItem> nonUseItems = new List<InvItem>();
	private List<InvItem> combineableItems = new List<InvItem>();
	private List<InvItem> nonUseTools = new List<InvItem>();
	private List<InvItem> passiveItems = new List<InvItem>();
	private List<InvItem> consumables = new List<InvItem>();
	private List<InvItem> firstAidItems = new List<InvItem>();
	private List<InvItem> foodItems = new List<InvItem>();
	private List<InvItem> projectileWeapons = new List<InvItem>();
	private List<InvItem> meleeWeapons = new List<InvItem>();
	private List<InvItem> thrownWeapons = new List<InvItem>();
	private List<InvItem> armorItems = new List<InvItem>();
	private List<InvItem> armorHeadItems = new List<InvItem>();
	private List<InvItem> questItems = new List<InvItem>();
	private List<InvItem> junkItems = new List<InvItem>();
	/// <summary>
	/// One shared instance used to pad sortedItemList and sortedUseItemList. Every padded entry
	/// refers to this same object, and the sort loops treat an entry as free only while its
	/// invItemName is null or empty, so that name must stay unset.
	/// </summary>
	private InvItem blankItem = new InvItem();
	/// <summary>
	/// Static, so one value is shared by every slot; each SetupCurItemList call copies
	/// gc.autoSortInventory into it.
	/// </summary>
	public static bool autoSort;
	public Agent previousUseItemAgent;
	public string characterSelectType;
	/// <summary>
	/// Change-detection cache. UpdateInvSlot rebuilds the count text only when the item reference
	/// or its count differs from these values, so the text is not rewritten every frame.
	/// </summary>
	public InvItem previousItem;
	public int previousItemCount;
	/// <summary>
	/// Last price written to toolbarNumText. An equal price is not rewritten, except a price of
	/// zero, which the shop branch writes every time.
	/// </summary>
	public int previousPrice;
	/// <summary>
	/// True while the pointer, or for gamepads the selection, is on this slot. EnteredSlot clears
	/// it on every slot in invInterface.Slots before setting it here, so at most one of those slots
	/// counts as hovered.
	/// </summary>
	public bool overSlot;
	/// <summary>
	/// Set by RealStart; until then rightClickSlot ignores all input.
	/// </summary>
	public bool slotReady;
	/// <summary>
	/// Raised only around the rightClickSlot call in ClickInvBox, so that a left click on a Chest
	/// slot passes the right-button checks there.
	/// </summary>
	public bool leftClickAsRight;
	/// <summary>
	/// Channel values set in Awake. br (160) is the level used for the grey, teal and purple box
	/// tints built in SetColor, standardAlpha (192) is the box alpha, and fadedItemAlpha (40) dims
	/// the icon and count of items that cannot be used in the current mode.
	/// </summary>
	public byte standardAlpha;
	public byte brightAlpha;
	public byte fadedItemAlpha;
	public byte br;
	public Color32 whiteVisible;
	public Color32 whiteTransparent;
	public Color32 yellowVisible;
	public Color32 yellowTransparent;
	public Sprite invBoxNormal;
	public Sprite invBoxEquipped;
	public Sprite invBoxCanUse;
	public bool slotTypePlayer;
	public bool slotTypeToolbar;
	public bool slotTypeNPCChest;
	public bool slotTypeChest;
	public bool slotTypeUseOn;
	public bool slotTypeCharacterSelect;
	public bool slotTypeQuestItem;
	public Canvas canvas;
	public Texture2D cursorTexture;
	/// <summary>
	/// Set at the start of RealStart; LateUpdate does not refresh the slot until it is true.
	/// </summary>
	private bool realStarted;
	/// <summary>
	/// Raised for one frame by PreventRightClicksSlot after a press opens character creation, so
	/// rightClickSlot's CharacterSelect branch does not act on the same press.
	/// </summary>
	public bool preventRightClicksSlot;

	/// <summary>
	/// Caches components and child parts by hierarchy name. The children "ToolbarSlotNum",
	/// "InvItemIcon" and "InvItemCount" must exist or Awake throws; "ToolbarArrowImage" is checked
	/// before use, and "ItemName" is optional because its exception is swallowed.
	/// </summary>
	void Awake () {
		gc = GameController.gameController;
		gr = gc.gameResources;
		tr = transform;
		go = gameObject;
		standardAlpha = 192;
		brightAlpha = 224;
		fadedItemAlpha = 40;
		br = 160;
		// Provisional lookup by tag; RealStart replaces it with the interface owned by the bound
		// agent's MainGUI.
		invInterface = GameObject.FindGameObjectWithTag("Inventory").GetComponent<InvInterface>();
		myImage = GetComponent<Image>();
		mySelectable = GetComponent<Selectable>();
		toolbarNumText = transform.Find("ToolbarSlotNum").GetComponent<Text>();
		toolbarNumTextGo = toolbarNumText.gameObject;
		if (transform.Find("ToolbarArrowImage")) {
			toolbarArrowImage = transform.Find("ToolbarArrowImage").GetComponent<Image>();
			toolbarArrowImageGo = toolbarArrowImage.gameObject;
			if (gc.switchVersion) {
				toolbarArrowImage.sprite = gr.gui[53];
			}
		}
		itemImage = ((Transform) gameObject.transform.Find("InvItemIcon")).GetComponent<Image>();
		itemText = gameObject.transform.Find("InvItemCount").GetComponent<Text>();
		// GetComponent on a null Find result throws NullReferenceException; the empty catch leaves
		// itemNameText null for slots without an ItemName child.
		try {
			itemNameText = gameObject.transform.Find("ItemName").GetComponent<Text>();
		} catch {}
	    whiteVisible = new Color32(255, 255, 255, 255);
	    whiteTransparent = new Color32(255, 255, 255, fadedItemAlpha);
	    yellowVisible = new Color32(255, 237, 0, 255);
	    yellowTransparent = new Color32(255, 237, 0, fadedItemAlpha);
		// The canvas whose enabled flag gates LateUpdate and rightClickSlot is found by the slot's
		// object name. Quest slots and the two big character slots look two levels up, and
		// FakeSlot tries its parent first and then its grandparent. Slots with other names keep
		// whatever canvas was assigned to the field.
		if (name.Contains("Quest")) {
			canvas = tr.parent.transform.parent.GetComponent<Canvas>();
		} else if (name == "FakeSlot") {
			canvas = tr.parent.GetComponent<Canvas>();
			if (canvas == null) {
				canvas = tr.parent.transform.parent.GetComponent<Canvas>();
			}
		} else if (name == "CharacterSelectBigSlot" || name == "CharacterCreationBigSlot") {
			canvas = tr.parent.transform.parent.GetComponent<Canvas>();
		}
	}
	/// <summary>
	/// Setup is deferred because the agent and its GUI are bound only after gc.gameEventsStarted;
	/// the coroutine checks the flag once per frame.
	/// </summary>
	void Start () {
		StartCoroutine(YieldUntilMultStart());
	}
	/// <summary>
	/// A slot enabled after loading marks all slots dirty, so LateUpdate redraws them with current
	/// data.
	/// </summary>
	void OnEnable () {
		if (gc.loadComplete) {
			gc.mainGUI.invInterface.DirtySlots();
		}
	}
    /// <summary>
    /// RealStart runs in the first frame in which gc.gameEventsStarted is true, and only once per
    /// Start.
    /// </summary>
    public IEnumerator YieldUntilMultStart () {
		while (!gc.gameEventsStarted) {
			yield return null;
		}
		RealStart();
	}
    /// <summary>
    /// Binds the slot to its agent. The lookup first goes through a parent MainGUI. If there is
    /// none, GetComponentInParent returns null, the .agent access throws, and the catch repeats the
    /// lookup through a parent WorldSpaceGUI. If both lookups fail, the exception propagates and
    /// slotReady stays false.
    /// </summary>
    public void RealStart () {
		realStarted = true;
		try {
			agent = transform.GetComponentInParent<MainGUI>().agent;
			database = agent.GetComponent<InvDatabase>();
			mainGUI = agent.mainGUI;
			invInterface = agent.mainGUI.invInterface;
		} catch {
			agent = transform.GetComponentInParent<WorldSpaceGUI>().agent;
			database = agent.GetComponent<InvDatabase>();
			mainGUI = agent.mainGUI;
			invInterface = agent.mainGUI.invInterface;
		}
		invInterfaceTr = invInterface.transform;
		slotReady = true;
        SetupCurItemList();
        // The GUI of player 1 uses one set of sprites for the normal, equipped and usable boxes;
        // every other player uses the second set.
        if (mainGUI.agent.isPlayer == 1) {
	        invBoxNormal = gr.gui[43];
	        invBoxEquipped = gr.gui[44];
	        invBoxCanUse = gr.gui[45];
        } else {
	        invBoxNormal = gr.gui[46];
	        invBoxEquipped = gr.gui[47];
	        invBoxCanUse = gr.gui[48];
        }
		// When font switching is on, every Text under the slot, including inactive ones, gets the
		// game's font.
		if (gc.changeFont) {
			Text[] texts = tr.GetComponentsInChildren<Text>(true);
			foreach (Text t in texts) {
				gc.SetFont(t);
			}
		}
		StartCoroutine(SetThingsDelay());
	}
    /// <summary>
    /// Lighter rebind that refreshes agent, database, mainGUI, invInterface and curItemList. It
    /// does not set realStarted or slotReady, and it does not load sprites or fonts, so it relies
    /// on RealStart having run for those.
    /// </summary>
    public void RealStartB () {
		gc = GameController.gameController;
		try {
			agent = transform.GetComponentInParent<MainGUI>().agent;
			database = agent.GetComponent<InvDatabase>();
			mainGUI = agent.mainGUI;
			invInterface = agent.mainGUI.invInterface;
		} catch {
			agent = transform.GetComponentInParent<WorldSpaceGUI>().agent;
			database = agent.GetComponent<InvDatabase>();
			mainGUI = agent.mainGUI;
			invInterface = agent.mainGUI.invInterface;
		}
        SetupCurItemList();
	}
	/// <summary>
	/// Waits one frame and then sets the Selectable's navigation mode to None, whatever the
	/// controller type, so Unity's automatic navigation does not move between slots. Non-keyboard
	/// agents also lose the colour transition, leaving the tint entirely to SetColor. The empty
	/// catch covers a missing Selectable or agent.
	/// </summary>
	private IEnumerator SetThingsDelay () {
		yield return null;
		try {
			if (agent.controllerType != "Keyboard") {
				Navigation n = mySelectable.navigation;
				n.mode = Navigation.Mode.None;
				mySelectable.navigation = n;
			} else {
				Navigation n = mySelectable.navigation;
				n.mode = Navigation.Mode.None;
				mySelectable.navigation = n;
			}
		} catch {}
		if (agent.controllerType != "Keyboard") {
			mySelectable.transition = Selectable.Transition.None;
		}
	}
	/// <summary>
	/// Player and Toolbar slots read sortedItemList under auto-sort and InvItemList otherwise, and
	/// a slotType of "Usable" reads newUsableItemList. Every other type, UseOn and the chest types
	/// included, is given InvItemList, although the UseOn and chest branches elsewhere read their
	/// own lists directly.
	/// </summary>
	public void SetupCurItemList () {
        if (gc.autoSortInventory) {
            autoSort = true;
		} else {
			autoSort = false;
		}
        if (slotType == "Player" || slotType == "Toolbar") {
            if (autoSort) {
                curItemList = database.sortedItemList;
            } else {
                curItemList = database.InvItemList;
            }
        } else if (slotType == "Usable") {
            curItemList = database.newUsableItemList;
        } else {
            curItemList = database.InvItemList;
        }
    }
	/// <summary>
	/// Only the left button is routed here; right-button actions go through rightClickSlot.
	/// </summary>
	public void OnPointerDown (PointerEventData data) {
		if (data.button == PointerEventData.InputButton.Left) {
			ClickInvBox(data);
		}
	}
	/// <summary>
	/// Overload for a plain left click. The gamepad path in rightClickSlot calls it with null data,
	/// which works because data is never read.
	/// </summary>
	public void ClickInvBox (PointerEventData data) {
		ClickInvBox(data, false);
	}
	/// <summary>
	/// Central click handler. It runs only when gameplay buttons are not blocked for this agent and
	/// the agent is not hoisting. agent.isPlayer-1 indexes the per-player arrays, so isPlayer must
	/// be between 1 and 4. Keyboard agents also need a left mouse press while the pointer is over
	/// this slot, while gamepad agents and rightClicked calls pass directly. While the GUI shows a
	/// target, the click goes on only if a target item is set.
	/// </summary>
	public void ClickInvBox (PointerEventData data, bool rightClicked) {
		if (agent == null) {
			return;
		}
		if (gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer-1] == 0 && gc.playerControl.cantPressGameplayButtonsPB[agent.isPlayer-1] == 0 && !agent.isHoisting) {
			if (gc.playerControl.mouseButtonDown(0) && mainGUI.agent.controllerType == "Keyboard" && overSlot || mainGUI.agent.controllerType != "Keyboard" || rightClicked) {
				if (!mainGUI.showingTarget || mainGUI.targetItem != null) {
					// db and slotItem come from the agent's own inventory for Player, Toolbar and
					// UseOn, through curItemList. They come from the open chest for Chest and
					// NPCChest. For CharacterSelect both stay null.
					InvDatabase db = null;
					InvItem slotItem = null;
					if (slotType == "Player" || slotType == "Toolbar" || slotType == "UseOn") {
						db = database;
						slotItem = curItemList[slotNumber];
					} else if (slotType == "Chest" || slotType == "NPCChest") {
						db = invInterface.chestDatabase;
						slotItem = invInterface.chestDatabase.InvItemList[slotNumber];
					}
					if (slotType == "Player" || slotType == "Toolbar") {
						// The branch is entered if the slot's item may be dropped, if a keyboard
						// agent has a combine target, or if a gamepad agent is carrying a dragged
						// item. An undroppable item with none of these ignores the click.
						if (!slotItem.CantDrop(agent) || ((agent.controllerType == "Keyboard" && mainGUI.targetItem != null) || (invInterface.draggedInvItem != null && agent.controllerType != "Keyboard"))) {
							if (invInterface.draggedInvItem != null) {
								// The carried item goes into an empty slot. In this branch only
								// keyboard agents place items.
								if (slotItem.invItemName == null) {
									if (agent.controllerType == "Keyboard") {
                                        if (slotType == "Chest" || slotType == "NPCChest") {
                                            if (invInterface.draggedInvItem.isWeapon && invInterface.draggedInvItem.equipped || (slotItem.isWeapon && slotItem.equipped)) {
                                                database.UnequipWeapon();
                                            }
                                            if (invInterface.draggedInvItem.isArmor && invInterface.draggedInvItem.equipped || (slotItem.isArmor && slotItem.equipped)) {
                                                database.UnequipArmor();
                                            }
                                            if (invInterface.draggedInvItem.isArmorHead && invInterface.draggedInvItem.equipped || (slotItem.isArmorHead && slotItem.equipped)) {
                                                database.UnequipArmorHead();
                                            }
                                        }
                                        // Slots 20 to 24 are the toolbar row, so the item records
                                        // its toolbar position for SortItems (slot 22 gives 2).
                                        // Any other slot resets the position to -1 so sorting is
                                        // free to move the item.
                                        if (slotNumber >= 20) {
											invInterface.draggedInvItem.autoSortToolbarSlot = slotNumber-20;
										} else {
											invInterface.draggedInvItem.autoSortToolbarSlot = -1;
										}
										// The dragged item is given to this agent before it is
										// added. If the database's money reference is still its
										// empty placeholder, dragged money becomes that reference.
										invInterface.draggedInvItem.agent = agent;
										invInterface.draggedInvItem.database = agent.inventory;
										if (invInterface.draggedInvItem.invItemName == "Money" && db.money == db.moneyEmpty) {
											db.money = invInterface.draggedInvItem;
										}
										// Under auto-sort the slot index is ignored and the item
										// goes to the first empty slot, because the sorted layout
										// decides where it appears. Without auto-sort it is placed
										// at exactly this slot.
										if (autoSort) {
											db.AddItemAtEmptySlot(invInterface.draggedInvItem, true, true);
										} else {
											db.AddItem(invInterface.draggedInvItem, slotNumber, true);
										}
										// Marks the press as used by the interface. rightClickSlot
										// checks this flag before its gamepad drop action, so the
										// same press cannot also drop an item.
										invInterface.justPressedAttackOnInterface = true;
										invInterface.HideDraggedItem();
										invInterface.HideTooltip();
										invInterface.HideCursorText();
									}
								} else {
									// A carried item over an occupied slot: inventory slots try to
									// combine the two items, while toolbar slots swap the occupant
									// out instead.
									if (slotType != "Toolbar") {
										if (autoSort) {
											// CombineItems is given the index in the unsorted
											// InvItemList, so under auto-sort the slot item is
											// found by reference; if it is not found, i ends at
											// InvItemList.Count. Keyboard agents cannot combine
											// this way under auto-sort and hear the refusal sound
											// instead.
											int i = 0;
											for (i = 0; i < database.InvItemList.Count; i++) {
												if (slotItem == database.InvItemList[i]) {
													break;
												}
											}
											if (agent.controllerType != "Keyboard") {
												if (invInterface.draggedInvItem.CombineItems(slotItem, i, "Combine", agent)) {
													invInterface.HideTooltip();
													invInterface.HideCursorText();
												} else {
													gc.audioHandler.Play(agent, "CantDo");
												}
											} else {
												gc.audioHandler.Play(agent, "CantDo");
											}
										} else {
											// Without auto-sort, slotNumber already indexes
											// InvItemList. Keyboard agents pass through this
											// branch without any action or sound.
											if (agent.controllerType != "Keyboard") {
												if (invInterface.draggedInvItem.CombineItems(slotItem, slotNumber, "Combine", agent)) {
													invInterface.HideTooltip();
													invInterface.HideCursorText();
												} else {
													gc.audioHandler.Play(agent, "CantDo");
												}
											}
										}
									} else {
										#region Move From Toolbar
										// The occupant is moved out of the toolbar first. If the
										// inventory has no room for it, the database's full
										// response runs and the dragged item stays in hand. On
										// success the old occupant loses its toolbar position and
										// the dragged item is placed as in the empty-slot case.
										if (slotItem.invItemName != null) {
											if (!db.MoveItemFromToolbar(slotNumber)) {
												db.PlayerFullResponse(agent);
											} else {
												slotItem.autoSortToolbarSlot = -1;
												if (slotNumber >= 20) {
													invInterface.draggedInvItem.autoSortToolbarSlot = slotNumber-20;					
												}
												invInterface.draggedInvItem.agent = agent;
												invInterface.draggedInvItem.database = agent.inventory;
												if (invInterface.draggedInvItem.invItemName == "Money" && db.money == db.moneyEmpty) {
													db.money = invInterface.draggedInvItem;
			    								}
												if (autoSort) {
													db.AddItemAtEmptySlot(invInterface.draggedInvItem, true, true);
												} else {
													db.AddItem(invInterface.draggedInvItem, slotNumber, true);
												}
												invInterface.justPressedAttackOnInterface = true;
												invInterface.HideDraggedItem();
												invInterface.HideTooltip();
												invInterface.HideCursorText();
											}
			    						}
			    						#endregion
									}
									// Once a carried item has been handled here, the time scale
									// goes back to the player's selected value if the GUI allows
									// speeding up.
									if (mainGUI.CanSpeedUp()) {
										gc.mainTimeScale = gc.selectedTimeScale;
									}
								}
							} else {
								// Nothing is carried. With a combine target set, the click applies
								// that target to this item. Otherwise, holding left shift drops
								// the item and a plain click picks it up.
								if (slotItem.invItemName != null) {
									if (mainGUI.targetItem != null) {
										if (mainGUI.targetItem.CombineItems(slotItem, slotNumber, "Combine", agent)) {
											invInterface.HideTooltip();
											invInterface.HideCursorText();
										} else {
											gc.audioHandler.Play(agent, "CantDo");
										}
									} else {
										// Shift-drop. Under auto-sort the item is taken from
										// sortedItemList, because slotNumber does not index
										// InvItemList then. If the agent was operating an object,
										// the interaction is stopped; each call has its own catch
										// because the interaction object or its PlayfieldObject
										// may be absent.
										if (Input.GetKey("left shift")) {
											if (slotType != "Chest" && slotType != "NPCChest") {
												if (autoSort) {
													db.DropItem(database.sortedItemList[slotNumber]);
												} else {
													db.DropItem(slotNumber);
												}
												invInterface.HideTooltip();
												if (agent.worldSpaceGUI.openedObjectButtons || agent.isOperating) {
													try {
														StartCoroutine(agent.worldSpaceGUI.interactionObject.GetComponent<PlayfieldObject>().ServerSaysStopOperating());
													} catch {}
													try {
														agent.worldSpaceGUI.interactionObject.GetComponent<PlayfieldObject>().StopInteraction();
													} catch {}
												}
											}
										} else {
											// Items that do not stack are picked up whole, and so
											// are weapons even when they stack; the slot's entry
											// is destroyed once the item is shown as dragged.
											// Nothing is picked up while the agent is dead or the
											// quest sheet is open.
											if ((!slotItem.stackable && !slotItem.stackableContents) || (slotItem.itemType == "WeaponProjectile" || slotItem.itemType == "WeaponMelee")) {
												if (!mainGUI.agent.dead && !gc.mainGUI.openedQuestSheet) {
													invInterface.ShowDraggedItem(slotItem);
													invInterface.HideTooltip();
													invInterface.HideCursorText();
													if (autoSort) {
														db.DestroyItem(database.sortedItemList[slotNumber]);
													} else {
														db.DestroyItem(slotNumber);
													}
												}
											} else {
												// Stacking items give up one unit. A new item with
												// the same name and contents and a count of 1 is
												// dragged, and the stack is reduced by 1, so a stack
												// of 5 leaves 4. Chunk data is carried over only
												// when the stack held a single unit.
												if (!mainGUI.agent.dead && !gc.mainGUI.openedQuestSheet) {
													InvItem newItem = new InvItem();
													newItem.invItemName = slotItem.invItemName;
													if (slotItem.invItemCount == 1) {
														newItem.chunks = slotItem.chunks;
													}
													newItem.invItemCount = 1;
													newItem.contents = slotItem.contents;
													newItem.SetupDetails(true);
													invInterface.ShowDraggedItem(newItem);
													invInterface.HideTooltip();
													invInterface.HideCursorText();
													if (autoSort) {
														db.SubtractFromItemCount(database.sortedItemList[slotNumber], 1);
													} else {
														db.SubtractFromItemCount(slotNumber, 1);
													}
												}
											}
										}
									}
								} else {
									if (invInterface.draggedInvItem != null) {
										gc.audioHandler.Play(agent, "CantDo");
									}
								}
							}
						}
					} else if (slotType == "UseOn") {
						// UseOn slots act only when nothing is carried. Left shift drops the shown
						// item unless it is undroppable, and a plain click applies the item to
						// whatever is being used.
						if (invInterface.draggedInvItem == null) {
							if (Input.GetKey("left shift")) {
								if (item != null) {
									if (!item.CantDrop(agent)) {
										db.DropItem(database.newUsableItemList[slotNumber]);
										invInterface.HideTooltip();
										if (agent.worldSpaceGUI.openedObjectButtons || agent.isOperating) {
											try {
												StartCoroutine(agent.worldSpaceGUI.interactionObject.GetComponent<PlayfieldObject>().ServerSaysStopOperating());
											} catch {}
											try {
												agent.worldSpaceGUI.interactionObject.GetComponent<PlayfieldObject>().StopInteraction();
											} catch {}
										}
									}
								}								
							} else {
								UseOnSlot();
							}	
						}
					} else if (slotType == "Chest") {
						if (invInterface.draggedInvItem == null) {
							leftClickAsRight = true;
							rightClickSlot();
							leftClickAsRight = false;
						}
					} else if (slotType == "NPCChest") {
						// Shop slots buy the item on click; nothing happens while an item is
						// carried.
						if (invInterface.draggedInvItem == null) {
							BuyItem();
						}
					} else if (slotType == "CharacterSelect" && Cursor.visible) {
						#region Character Select		
					    // Custom character slots start at 32, and an empty one opens character
					    // creation instead of being selected. Otherwise, a second click on the
					    // slot already selected accepts the choice. A click on another slot shows
					    // its character, raising the slot agent animation when the slot has a
					    // type, and withdraws this player's earlier acceptance or plays the move
					    // sound.
					    bool buySuccess = false;
						if (slotNumber >= 32) {
					        if (gc.sessionDataBig.customCharacterSlots[slotNumber-32] == "" || gc.sessionDataBig.customCharacterSlots[slotNumber-32] == null) {
					            gc.mainGUI.ShowCharacterCreation(null, agent.gc.playerAgent, slotNumber);
					            buySuccess = true;
					        }
					    }
					    if (!buySuccess) {
    					    if (agent.mainGUI.characterSelectScript.selectedInvSlot[0] == this) {
    							agent.mainGUI.characterSelectScript.AcceptChoice();
    						} else {
    							agent.mainGUI.characterSelectScript.SetupSlotAgent(48, characterSelectType, agent);
    				    		if (characterSelectType != "" && characterSelectType != null) {
    				        		agent.mainGUI.characterSelectScript.slotAgentAnimator[agent.isPlayer-1].Play("SlotAgentUp", 0, 0f);
    							}
    							if (agent.mainGUI.characterSelectScript.choiceAccepted[agent.isPlayer-1]) {
    								agent.mainGUI.characterSelectScript.UnAcceptChoice(agent.isPlayer-1);
    							} else {
    						        if (characterSelectType != "" && characterSelectType != null) {
    									gc.audioHandler.PlayMust(agent, "MenuMove");
    								}
    							}
    						}
    					}
						#endregion
					}
				}
			}
		}
	}
	/// <summary>
	/// Hover handling is for keyboard agents only; gamepad hover follows the selection in
	/// UpdateInvSlot. Entering is ignored while invInterface.onPlayer2QuestSheet() is true.
	/// </summary>
	public void OnPointerEnter (PointerEventData data) {
		if (gc.loadComplete && agent != null && agent.controllerType == "Keyboard") {
			if (invInterface.onPlayer2QuestSheet()) {
				return;
			}
			EnteredSlot();
		}
	}
	/// <summary>
	/// Shows what the slot holds. Item slots show the tooltip at the position of
	/// invInterface.Slots[slotNumber], so slotNumber must index that array. Quest slots with no
	/// named item show the name of the agent or object they stand for. Character-select slots show
	/// the character's name with a status key. Player, UseOn, QuestItem and CharacterSelect slots
	/// skip this while an interface animation plays.
	/// </summary>
	public void EnteredSlot () {
		if (slotType == "Player" || slotType == "UseOn") {
			if (!mainGUI.interfaceAnimPlaying) {
				if (item != null) {
					invInterface.ShowTooltip(invInterface.Slots[slotNumber].GetComponent<RectTransform>().localPosition, this);
				}
			}
		} else if (slotType == "Toolbar") {
			if (item != null) {
				invInterface.ShowTooltip(invInterface.Slots[slotNumber].GetComponent<RectTransform>().localPosition, this);
			}
		} else if (slotType == "Chest" || slotType == "NPCChest") {
			if (item != null) {
				invInterface.ShowTooltip(invInterface.Slots[slotNumber].GetComponent<RectTransform>().localPosition, this);
			}
		} else if (slotType == "QuestItem") {
			if (!mainGUI.interfaceAnimPlaying) {
				bool ssb = false;
				if (item != null) {
					if (item.invItemName != "" && item.invItemName != null) {
						invInterface.ShowTooltip(invInterface.Slots[slotNumber].GetComponent<RectTransform>().localPosition, this);
						ssb = true;
					}
				}
				if (!ssb) {
					if (slotAgent != null) {
						invInterface.ShowCursorText(slotAgent.agentRealName);
					} else if (slotObject != null) {
						invInterface.ShowCursorText(slotObject.objectRealRealName);
					}
				}
			}
		} else if (slotType == "CharacterSelect") {
			if (!mainGUI.interfaceAnimPlaying) {
				// For custom slots, an empty one prompts creation. A filled one in multiplayer
				// without password protection checks the saved details for exceeded points and,
				// outside debug mode, shows a restricted key if they are exceeded. Otherwise a
				// right mouse press while hovering opens creation, and PreventRightClicksSlot
				// stops rightClickSlot from acting on that same press.
				if (slotNumber >= 32) {
					if (gc.sessionDataBig.customCharacterSlots[slotNumber-32] == "" || gc.sessionDataBig.customCharacterSlots[slotNumber-32] == null) {
						if (gc.freeVersion) {
							invInterface.ShowCursorText(gc.nameDB.GetName("CharacterCreation", "Interface"), "SteamOnly");
						} else {
							invInterface.ShowCursorText(gc.nameDB.GetName("ClickToCreateCharacter", "Interface"));
						}
					} else {
						bool passwordExceeded = false;
						if (gc.multiplayerMode && !gc.sessionDataBig.passwordProtection && !Input.GetMouseButtonDown(1)) {
							if (gc.sessionDataBig.customCharacterSlotsDetails[slotNumber-32] != null) {
								passwordExceeded = gc.sessionDataBig.customCharacterSlotsDetails[slotNumber-32].exceededPoints;
							}
						}
						if (gc.multiplayerMode && passwordExceeded && !gc.debugMode) {
							invInterface.ShowCursorText(gc.sessionDataBig.customCharacterSlots[slotNumber-32], "OnlyPasswordProtected");
						} else if (gc.freeVersion) {
							invInterface.ShowCursorText(gc.sessionDataBig.customCharacterSlots[slotNumber-32], "SteamOnly");
						} else {
							invInterface.ShowCursorText(gc.sessionDataBig.customCharacterSlots[slotNumber-32], "RightClickToChangeCharacter");
							if (Input.GetMouseButtonDown(1)) {
								gc.mainGUI.ShowCharacterCreation(null, agent.gc.playerAgent, slotNumber);
								StartCoroutine(PreventRightClicksSlot());
							}
						}
					}
				} else {
					// Built-in characters show their name, together with a key saying whether they
					// are unavailable in the free version or still locked.
					if (characterSelectType != "" && characterSelectType != null) {
						if (gc.freeVersion && !gc.mainGUI.characterSelectScript.unlockedInFreeVersion.Contains(characterSelectType)) {
							invInterface.ShowCursorText(gc.nameDB.GetName(characterSelectType, "Agent"), "SteamOnlyShort");
						} else if (!gc.freeVersion && !gc.unlocks.IsUnlocked(characterSelectType, "Agent")) {
							invInterface.ShowCursorText(gc.nameDB.GetName(characterSelectType, "Agent"), "ClickForRequirements");
						} else {
							invInterface.ShowCursorText(gc.nameDB.GetName(characterSelectType, "Agent"));
						}
					}
				}
			}
		}
		// With a combine target set, hovering an item tests the pair by passing an empty action
		// string, as SetColor does when choosing tints, instead of the "Combine" used on click.
		// The result turns the cursor highlight on or off.
		if (slotType == "Player" || slotType == "UseOn" || slotType == "Toolbar") {
			if (mainGUI.targetItem != null) {
				if (item != null) {
					if (mainGUI.targetItem.CombineItems(item, slotNumber, "", agent)) {
						invInterface.cursorHighlight = true;
					} else {
						invInterface.cursorHighlight = false;
					}
				}
			}
		}
		if (item == null) {
			invInterface.HideTooltip();
		}
		// Hover is exclusive. Every slot in the interface is cleared before this one is marked, so
		// a missed exit event cannot leave two slots flagged.
		foreach (InvSlot slot in invInterface.Slots) {
			slot.overSlot = false;
		}
		overSlot = true;
	}
    public void OnPointerExit (PointerEventData data) {
		if (invInterface.onPlayer2QuestSheet()) {
			return;
		}
		ExitSlot();
	}
	/// <summary>
	/// Undoes EnteredSlot by hiding any tooltip or cursor text the slot may have shown and turning
	/// off the combine highlight. It returns early until RealStart has bound mainGUI.
	/// </summary>
	public void ExitSlot () {
		if (mainGUI == null) {
			return;
		}
		if (slotType == "Player" || slotType == "Toolbar" || slotType == "UseOn" || slotType == "QuestItem") {
			if (item != null || slotAgent != null || slotObject != null) {
				invInterface.HideTooltip();
				invInterface.HideCursorText();
			}
			if (mainGUI.targetItem != null) {
				invInterface.cursorHighlight = false;
			}
		} else if (slotType == "Chest" || slotType == "NPCChest") {
			if (item != null) {
				invInterface.HideTooltip();
		    	invInterface.HideCursorText();
			}
		} else if (slotType == "CharacterSelect") {
			invInterface.HideCursorText();
		}
		overSlot = false;
	}
    public void OnDrag (PointerEventData data) {
	}
    /// <summary>
    /// Sets the box tint and sprite, and the alpha of the icon and count, for the current mode.
    /// Grey (br,br,br) is neutral, teal (0,br,br) marks hover or a valid target, and purple
    /// (br,0,br) marks an invalid one. A count already shown in red stays red. Modes are checked in
    /// this order: agent out of control, item carried, combine target, UseOn, shop, quest,
    /// character select, then plain. Equipped items and selection-box animations are applied
    /// afterwards.
    /// </summary>
    public void SetColor () {
        InvDatabase db = null;
        if (slotType == "Player" || slotType == "Toolbar" || slotType == "UseOn") {
            db = database;
        } else if (slotType == "Chest" || slotType == "NPCChest") {
            db = invInterface.chestDatabase;
        }
		// While the agent is out of control, every slot shows as unusable.
		if (agent.outOfControl) {
			myImage.color = new Color32(br, 0, br, standardAlpha);
			itemImage.color = new Color32(255, 255, 255, fadedItemAlpha);
			myImage.sprite = invBoxNormal;
			itemText.color = whiteTransparent;
		} else {
			#region Player Or Toolbar Or Chest Or NPCChest
			// An item is being carried. Occupied slots show whether it can combine with them,
			// which only gamepad agents see as teal, and the PortableSellOMatic also shows the
			// sale price in the number text. Toolbar slots stay neutral while the inventory is
			// open.
			if (invInterface.draggedInvItem != null && (slotType == "Player" || slotType == "Toolbar" || slotType == "Chest" || slotType == "NPCChest")) {
				if (curItemList[slotNumber].invItemName != null) {
					if (slotType == "Toolbar" && mainGUI.openedInventory) {
						myImage.color = new Color32(br, br, br, standardAlpha);
						itemImage.color = new Color32(255, 255, 255, 255);
						myImage.sprite = invBoxNormal;
						if (itemText.color != Color.red) {
							itemText.color = whiteVisible;
						}
					} else if (invInterface.draggedInvItem.CombineItems(curItemList[slotNumber], slotNumber, "", agent) && slotType != "NPCChest" && agent.controllerType != "Keyboard") {
						myImage.color = new Color32(0, br, br, standardAlpha);
						itemImage.color = new Color32(255, 255, 255, 255);
						myImage.sprite = invBoxCanUse;
						if (itemText.color != Color.red) {
							itemText.color = whiteVisible;
						}
						if (slotType == "Player" && invInterface.draggedInvItem.invItemName == "PortableSellOMatic") {
							toolbarNumTextGo.SetActive(true);
							int priceToDisplayLater = agent.determineMoneyCostSelling(item, item.itemValue, "PortableSellOMatic");
							toolbarNumText.text = "$" + priceToDisplayLater;
							toolbarArrowImageGo.SetActive(false);
						}
					} else if (slotType != "NPCChest") {
						myImage.color = new Color32(br, 0, br, standardAlpha);
						itemImage.color = new Color32(255, 255, 255, fadedItemAlpha);
						myImage.sprite = invBoxNormal;
						itemText.color = whiteTransparent;
						if (slotType == "Player" && agent.controllerType != "Keyboard") {
							toolbarNumTextGo.SetActive(false);
							if (invInterface.draggedInvItem.invItemName == "PortableSellOMatic") {
								toolbarArrowImageGo.SetActive(false);
							}
						}
					}
				} else if (curItemList[realTotalSlotNumber].invItemName == null && slotType != "NPCChest") {
					toolbarNumTextGo.SetActive(false);
					myImage.color = new Color32(br, br, br, standardAlpha);
					myImage.sprite = invBoxNormal;
				} else {
					if (slotType == "Player" && agent.controllerType != "Keyboard" && slotType != "NPCChest") {
						myImage.color = new Color32(br, br, br, standardAlpha);
						toolbarNumTextGo.SetActive(false);
						if (invInterface.draggedInvItem.invItemName == "PortableSellOMatic") {
							toolbarArrowImageGo.SetActive(false);
						}
					} else {
						if (slotType == "NPCChest") {
							myImage.color = new Color32(br, 0, br, standardAlpha);
						} else {
							if (overSlot) {
								myImage.color = new Color32(0, br, br, standardAlpha);
							} else {
								myImage.color = new Color32(br, br, br, standardAlpha);
							}
							myImage.sprite = invBoxNormal;
							if (itemText.color != Color.red) {
								itemText.color = whiteVisible;
							}
						}
					}
				}
				// For gamepad agents the selection box follows the selected slot in every mode.
				if (mainGUI.curSelected == mySelectable && agent.controllerType != "Keyboard") {
					invInterface.OnSelectionBox(slotType, tr.position);
				}
			} else if (mainGUI.targetItem != null && (slotType == "Player" || slotType == "Toolbar" || slotType == "Chest" || slotType == "NPCChest")) {
				if (curItemList[slotNumber].invItemName != null && mainGUI.targetItem.itemType == "Combine") {
					if (mainGUI.targetItem.CombineItems(curItemList[slotNumber], slotNumber, "", agent) && slotType != "NPCChest") {
						myImage.color = new Color32(0, br, br, standardAlpha);
						itemImage.color = new Color32(255, 255, 255, 255);
						myImage.sprite = invBoxCanUse;
						if (itemText.color != Color.red) {
							itemText.color = whiteVisible;
						}
						if (mainGUI.targetItem.invItemName == "PortableSellOMatic" && slotType != "NPCChest" && slotType != "Chest") {
							toolbarNumTextGo.SetActive(true);
							int priceToDisplayLater = agent.determineMoneyCostSelling(item, item.itemValue, "PortableSellOMatic");
							toolbarNumText.text = "$" + priceToDisplayLater;
						}
					} else {
						if (slotType != "Toolbar" || mainGUI.openedInventory) {
							if (slotType != "NPCChest") {
								myImage.color = new Color32(br, 0, br, standardAlpha);
								itemImage.color = new Color32(255, 255, 255, fadedItemAlpha);
								myImage.sprite = invBoxNormal;
								itemText.color = whiteTransparent;
								if (mainGUI.targetItem.invItemName == "PortableSellOMatic") {
									toolbarNumTextGo.SetActive(false);
								}
							}
						}
					}
				} else if (curItemList[slotNumber].invItemName == null && mainGUI.targetItem.itemType == "Combine") {
					toolbarNumTextGo.SetActive(false);
					myImage.color = new Color32(br, br, br, standardAlpha);
					myImage.sprite = invBoxNormal;
				} else {
					if (slotType == "NPCChest") {
						myImage.color = new Color32(br, 0, br, standardAlpha);
					} else {
						if (overSlot) {
							myImage.color = new Color32(0, br, br, standardAlpha);
						} else {
							myImage.color = new Color32(br, br, br, standardAlpha);
						}
						itemImage.color = new Color32(255, 255, 255, 255);
						myImage.sprite = invBoxNormal;
						if (itemText.color != Color.red) {
							itemText.color = whiteVisible;
						}
						if (slotType == "Toolbar" && mainGUI.targetItem.invItemName == "PortableSellOMatic") {
							toolbarNumTextGo.SetActive(false);
						}
					}
				}
				if (mainGUI.curSelected == mySelectable && agent.controllerType != "Keyboard") {
					invInterface.OnSelectionBox(slotType, tr.position);
				}
			} else if (slotType == "UseOn" && database.newUsableItemList[slotNumber].invItemName != null) {
				try {
					if (objectReal.UseItemOnObject(item, slotNumber, "", invInterface.useOnType)) {
						myImage.color = new Color32(0, br, br, standardAlpha);
						myImage.sprite = invBoxCanUse;
						itemImage.color = new Color32(255, 255, 255, 255);
						if (itemText.color != Color.red) {
							itemText.color = whiteVisible;
						}
					} else {
						myImage.color = new Color32(br, 0, br, standardAlpha);
						myImage.sprite = invBoxNormal;
						itemImage.color = new Color32(255, 255, 255, fadedItemAlpha);
						itemText.color = whiteTransparent;
						toolbarNumTextGo.SetActive(false);
					}
				} catch {
					if (agent.interactionHelper.interactionAgent != null) {
						if (agent.interactionHelper.interactionAgent.UseItemOnObject(item, slotNumber, "", invInterface.useOnType)) {
							myImage.color = new Color32(0, br, br, standardAlpha);
							myImage.sprite = invBoxCanUse;
							itemImage.color = new Color32(255, 255, 255, 255);
							if (itemText.color != Color.red) {
								itemText.color = whiteVisible;
							}
						} else {
							myImage.color = new Color32(br, 0, br, standardAlpha);
							myImage.sprite = invBoxNormal;
							itemImage.color = new Color32(255, 255, 255, fadedItemAlpha);
							itemText.color = whiteTransparent;
						}
					}
				}
				if (mainGUI.curSelected == mySelectable && agent.controllerType != "Keyboard") {
					invInterface.OnSelectionBox(slotType, tr.position);
				}
			} else if (slotType == "NPCChest") {
				if (overSlot) {
					myImage.color = new Color32(0, br, br, standardAlpha);
				} else {
					myImage.color = new Color32(br, br, br, standardAlpha);
				}
				itemImage.color = new Color32(255, 255, 255, 255);
				if (item != null) {
					if ((item.questItem && !item.questItemCanBuy) || item.invItemName == "Money" || item.itemValue == 0) {
						myImage.color = new Color32(br, 0, br, standardAlpha);
						itemImage.color = new Color32(255, 255, 255, fadedItemAlpha);
					}
				}
				myImage.sprite = invBoxNormal;
				if (mainGUI.curSelected == mySelectable && agent.controllerType != "Keyboard") {
					invInterface.OnSelectionBox(slotType, tr.position);
				}
			} else if (slotType == "QuestItem") {
				// Quest slots use a fixed translucent grey, and the selection box is driven for
				// whichever player's GUI has this slot selected.
				myImage.color = new Color32(192, 192, 192, 128);
				itemImage.color = new Color32(255, 255, 255, 255);
				if (mainGUI.curSelected == mySelectable && agent.controllerType != "Keyboard") {
					invInterface.OnSelectionBox(slotType, tr.position);
				} else if (gc.coopMode || gc.fourPlayerMode) {
					if (gc.playerAgent2.mainGUI.curSelected == mySelectable) {
						gc.playerAgent2.mainGUI.invInterface.OnSelectionBox(slotType, tr.position);
					} else if (gc.fourPlayerMode) {
						if (gc.playerAgent3.mainGUI.curSelected == mySelectable) {
							gc.playerAgent3.mainGUI.invInterface.OnSelectionBox(slotType, tr.position);
						} else if (gc.playerAgent4.mainGUI.curSelected == mySelectable) {
							gc.playerAgent4.mainGUI.invInterface.OnSelectionBox(slotType, tr.position);
						}
					}
				}
			} else if (slotType == "CharacterSelect") {
				myImage.color = new Color32(255, 255, 255, standardAlpha);
				itemImage.color = new Color32(255, 255, 255, 255);
				if (gc.coopMode || gc.fourPlayerMode) {
					if (gc.playerAgent2.mainGUI.curSelected == mySelectable) {
						gc.playerAgent2.mainGUI.invInterface.OnSelectionBox(slotType, tr.position);
						if (gc.playerAgent2.mainGUI.invInterface.selectionBoxMainCanvas.enabled) {
							if (!gc.playerAgent2.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP2")) {
								gc.playerAgent2.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP2", -1, 0f);
							}
						}
					}
					if (gc.fourPlayerMode) {
						if (gc.playerAgent3.mainGUI.curSelected == mySelectable) {
							gc.playerAgent3.mainGUI.invInterface.OnSelectionBox(slotType, tr.position);
							if (gc.playerAgent3.mainGUI.invInterface.selectionBoxMainCanvas.enabled) {
								if (!gc.playerAgent3.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP3")) {
									gc.playerAgent3.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP3", -1, 0f);
								}
							}
						}
						if (gc.playerAgent4.mainGUI.curSelected == mySelectable) {
							gc.playerAgent4.mainGUI.invInterface.OnSelectionBox(slotType, tr.position);
							if (gc.playerAgent4.mainGUI.invInterface.selectionBoxMainCanvas.enabled) {
								if (!gc.playerAgent4.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP4")) {
									gc.playerAgent4.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP4", -1, 0f);
								}
							}
						}
					}
				}
	   			if (gc.playerAgent.mainGUI.curSelected == mySelectable) {
					gc.playerAgent.mainGUI.invInterface.OnSelectionBox(slotType, tr.position);
					if (gc.playerAgent.mainGUI.invInterface.selectionBoxMainCanvas.enabled) {
						if (!gc.playerAgent.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP1")) {
							gc.playerAgent.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP1", -1, 0f);
						}
					}
				}
			} else {
				// Plain mode. Gamepad Player slots 20 to 23 show the toolbar arrow unless
				// four-player mode has hidden the toolbar. Keyboard toolbar slots show their
				// hotkey number, slotNumber-19, so slot 20 shows 1.
				if (overSlot) {
					myImage.color = new Color32(0, br, br, standardAlpha);
				} else {
					myImage.color = new Color32(br, br, br, standardAlpha);
				}
				itemImage.color = new Color32(255, 255, 255, 255);
				myImage.sprite = invBoxNormal;
				if (itemText.color != Color.red) {
					itemText.color = whiteVisible;
				}
				if (slotType == "Player") {
					toolbarNumTextGo.SetActive(false);
					if (agent.controllerType != "Keyboard") {
						if (slotNumber > 19 && slotNumber < 24) {
							if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar) {
								toolbarArrowImageGo.SetActive(true);
							} else {
								toolbarArrowImageGo.SetActive(false);
							}
						}
					}
				} else if (slotType == "Toolbar" && agent.controllerType == "Keyboard") {
					if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar) {
						toolbarNumTextGo.SetActive(true);
						toolbarNumText.text = "" + (slotNumber-19);
					} else {
						toolbarNumTextGo.SetActive(false);
					}
				}
				if (mainGUI.curSelected == mySelectable && agent.controllerType != "Keyboard") {
					invInterface.OnSelectionBox(slotType, tr.position);
				}
			}
			#endregion
		}
		// An equipped item overrides any tint with a red box, and the equipped sprite is shown
		// only while nothing is carried. db is null for the other slot types, so only inventory
		// and toolbar slots get this.
		if (db != null) {
		#region Player Or Toolbar
			if (slotType == "Player" || slotType == "Toolbar") {
				if (curItemList[slotNumber].equipped) {
					myImage.color = new Color32(255, 0, 0, 255);
					if (invInterface.draggedInvItem == null) {
						myImage.sprite = invBoxEquipped;
					}
					if (mainGUI.curSelected == mySelectable && agent.controllerType != "Keyboard") {
						invInterface.OnSelectionBox(slotType, tr.position);
					}
				}
			}
			#endregion
		}
		#region Outside Playfield
		// For each player whose GUI has this slot selected and whose selection-box canvas is
		// enabled, the player's animation is started only when it is not already playing, so it is
		// not reset to frame 0 on every call.
		if (gc.coopMode || gc.fourPlayerMode) {
			if (gc.playerAgent2.mainGUI.curSelected == mySelectable) {
				if (gc.playerAgent2.mainGUI.invInterface.selectionBoxMainCanvas.enabled) {
					if (!gc.playerAgent2.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP2")) {
						gc.playerAgent2.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP2", -1, 0f);
					}
				}
			}
			if (gc.fourPlayerMode) {
				if (gc.playerAgent3.mainGUI.curSelected == mySelectable) {
					if (gc.playerAgent3.mainGUI.invInterface.selectionBoxMainCanvas.enabled) {
						if (!gc.playerAgent3.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP3")) {
							gc.playerAgent3.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP3", -1, 0f);
						}
					}
				}
				if (gc.playerAgent4.mainGUI.curSelected == mySelectable) {
					if (gc.playerAgent4.mainGUI.invInterface.selectionBoxMainCanvas.enabled) {
						if (!gc.playerAgent4.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP4")) {
							gc.playerAgent4.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP4", -1, 0f);
						}
					}
				}
			}
			if (gc.playerAgent.mainGUI.curSelected == mySelectable) {
				if (gc.playerAgent.mainGUI.invInterface.selectionBoxMainCanvas.enabled) {
					if (!gc.playerAgent.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP1")) {
						gc.playerAgent.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP1", -1, 0f);
					}
				}
			}
		} else {
			if (gc.playerAgent.mainGUI.curSelected == mySelectable) {
				if (gc.playerAgent.mainGUI.invInterface.selectionBoxMainCanvas.enabled) {
					if (!gc.playerAgent.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP1")) {
						gc.playerAgent.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP1", -1, 0f);
					}
				}
			}
		}
		#endregion
	}
	/// <summary>
	/// Primary action on the slot's item. Weapons, armour and headgear toggle equipped, and
	/// unequipping a weapon equips the fist again. Consumables, usable items and food are used.
	/// Combine items start combining, through target mode for keyboard agents and directly for
	/// gamepads. The nested trait checks after equipping only decide whether to hide the tooltip
	/// when the slot has become empty.
	/// </summary>
	public void UseSlot () {
		if (item.isWeapon) {
			if (!item.equipped) {
				database.EquipWeapon(item);
				if (slotNumber < database.playerInvSlots) {
					if (!(item.itemType == "WeaponProjectile" && agent.statusEffects.hasTrait("CantUseGuns"))) {
						if (!(agent.statusEffects.hasTrait("CantUseWeapons") && !item.Categories.Contains("NonViolent"))) {
							if (!(agent.statusEffects.hasTrait("CantUseWeapons2") && item.isWeapon)) {
								if (curItemList[slotNumber].invItemName == null) {
									invInterface.HideTooltip();
								}
							}
						}
					}
				}
			} else {
				database.UnequipWeapon();
				database.EquipWeapon(database.fist);
			}
		} else if (item.isArmor) {
			if (!item.equipped) {
				database.EquipArmor(item);
			} else {
				database.UnequipArmor();
			}
		} else if (item.isArmorHead) {
			if (!item.equipped) {
				database.EquipArmorHead(item);
			} else {
				database.UnequipArmorHead();
			}
		} else if (item.itemType == "Consumable" || item.Categories.Contains("Usable") || item.itemType == "Food") {
			item.UseItem();
			if (curItemList[slotNumber].invItemName == null) {
				invInterface.HideTooltip();
			}
			invInterface.DirtySlotsMoreTime();
		} else if (item.itemType == "Combine") {
			gc.audioHandler.Play(agent, "BeginCombine");
			if (mainGUI.agent.controllerType == "Keyboard") {
				invInterface.ShowTarget(item);
			} else {
				invInterface.CombineItem(item, slotNumber);
			}
		}
		if (invInterface.tooltip.gameObject.activeSelf) {
			StartCoroutine(invInterface.SwitchTooltip(this));
		}
	}
	/// <summary>
	/// Applies the slot's item, with the "Combine" action, first through objectReal. When that
	/// throws, for example with no object set, it tries the interaction agent. On success the
	/// tooltip and cursor text are hidden and the GUI's preventClicks flag is raised.
	/// </summary>
	public void UseOnSlot () {
		if (item != null) {
			try {
				if (objectReal.UseItemOnObject(item, slotNumber, "Combine", invInterface.useOnType)) {
					invInterface.HideTooltip();
					invInterface.HideCursorText();
					agent.mainGUI.preventClicks = true;
				}
			} catch {
				if (agent.interactionHelper.interactionAgent.UseItemOnObject(item, slotNumber, "Combine", invInterface.useOnType)) {
					invInterface.HideTooltip();
					invInterface.HideCursorText();
					agent.mainGUI.preventClicks = true;
				}
			}
		}
	}
	/// <summary>
	/// Handles right clicks and gamepad buttons and returns true when the input was used. It
	/// returns false when the canvas is hidden, when player 1's right clicks are blocked while time
	/// is running, or while hoisting. A keyboard right click on the slot whose item buttons are
	/// open returns true without acting.
	/// </summary>
	public bool rightClickSlot () {
		if (!canvas.enabled) {
			return false;
		}
		if (gc.playerControl.mouseButtonDown(1) && gc.playerControl.cantRightClick && agent.isPlayer == 1 && Time.timeScale > 0) {
			return false;
		}
		if (agent != null && agent.isHoisting) {
			return false;
		}
		if (slotReady) {
			if (gc.playerControl.mouseButtonDown(1) || leftClickAsRight) {
				if (mainGUI.agent.controllerType == "Keyboard" && mainGUI.openedItemButtons && invInterface.itemButtonSlot == slotNumber) {
					if (slotType == "Player" || slotType == "Toolbar") {
						if (!invInterface.preventRightClicks) {
							return true;
						}
					}
				}
			}
			// Applies to Player and Toolbar slots, and to UseOn slots for gamepads. A right click
			// uses the item. Gamepad interact places a carried item, uses the item on the object,
			// or uses it. Gamepad attack drops the item unless it is undroppable. The gamepad
			// actions need the slot to be both hovered and selected, an opaque inventory and no
			// fresh interface press.
			if (slotType == "Player" || slotType == "Toolbar" || (agent.controllerType != "Keyboard" && slotType == "UseOn")) {
				if (!invInterface.preventRightClicks) {
					if (gc.playerControl.mouseButtonDown(1) || leftClickAsRight) {
						if (mainGUI.agent.controllerType == "Keyboard" && overSlot && invInterface.draggedInvItem == null && curItemList[slotNumber].invItemName != null) {
							UseSlot();
							return true;
						}
					}
					if (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer-1] && mainGUI.agent.controllerType == "Gamepad" && gc.mainGUI.interfaceAnimsPlaying == 0 && overSlot && !invInterface.transparentInventory && mySelectable == mainGUI.curSelected && !mainGUI.invInterface.justPressedInteract) {
						if (mainGUI.invInterface.draggedInvItem != null) {
							ClickInvBox(null);
						} else if (slotType == "UseOn") {
							if (database.newUsableItemList[slotNumber].invItemName != null) {
								UseOnSlot();
							}
						} else if (curItemList[slotNumber].invItemName != null) {
							UseSlot();
						}
					} else if (mainGUI.openedInventory && gc.playerControl.pressedAttack[mainGUI.agent.isPlayer-1] && mainGUI.agent.controllerType == "Gamepad" && overSlot && !invInterface.transparentInventory && mySelectable == mainGUI.curSelected && !mainGUI.invInterface.justPressedAttackOnInterface) {
						if (mainGUI.invInterface.draggedInvItem == null) {
							if (slotType == "UseOn") {
								if (database.newUsableItemList[slotNumber].invItemName != null && !(database.newUsableItemList[slotNumber].CantDrop(agent))) {
									database.DropItem(database.newUsableItemList[slotNumber]);
								}
							} else if (curItemList[slotNumber].invItemName != null && !(curItemList[slotNumber].CantDrop(agent))) {
								database.DropItem(curItemList[slotNumber]);
							}
						}
				    }
				}
			} else if (slotType == "Chest" || slotType == "NPCChest") {
				// Chest and shop slots. A keyboard right click, or the left click routed here,
				// takes the item, and so does interact. Interact counts from gamepads for players
				// 1 and 2 and from any controller for players 3 and 4.
				if (!invInterface.preventRightClicks) {
					if (gc.playerControl.mouseButtonDown(1) || leftClickAsRight) {
						if (mainGUI.agent.controllerType == "Keyboard" && overSlot && invInterface.chestDatabase.InvItemList[slotNumber].invItemName != null) {
							if (slotType == "Chest") {
								// After a successful move the change is reported through
								// objectMult, then ownership rules apply to items that can have a
								// starting owner. Taking from an object the agent may not steal
								// from calls OwnCheck unless the agent has NoStealPenalty. Items
								// that cannot be stolen lose stealable and their treasure value.
								// Treasure above 1 gives FindTreasure points for non-quest items,
								// is then set to 1, and marks the object as looted. Other
								// stealable items give steal points, negative ones when taken from
								// an innocent owner.
								bool bSuccess = MoveFromChestToInventory();
								if (item != null) {
									if (bSuccess) {
										agent.objectMult.TakeItemFromChest(agent.interactionHelper.interactionObject.transform.parent.GetComponent<ObjectReal>(), item.invItemName);
										if (item.canHaveStartingOwner) {
											ObjectReal or = agent.interactionHelper.interactionObject.transform.parent.GetComponent<ObjectReal>();
											if (!or.allowedToSteal && !agent.statusEffects.hasTrait("NoStealPenalty") && item.stealable) {
												gc.OwnCheck(agent, invInterface.chestDatabase.gameObject, "Normal", 0);
											}
											if (!item.CanSteal(agent)) {
												item.stealable = false;
												item.treasureVal = 0;
											} else if (item.treasureVal > 1) {
												if (!item.questItem) {
													agent.skillPoints.AddPoints("FindTreasure", item.treasureVal);
													agent.skillPoints.RemoveTreasureVal(item.treasureVal);
												}
												item.treasureVal = 1;
												item.stealable = false;
												or.tookTreasure = true;
												gc.stats.AddToStat(agent, "StoleItems", 1);
											} else if (item.stealable && item.treasureVal == 0) {
												item.stealable = false;
												if (!item.questItem) {
													if (agent.inventory.stoleFromInnocent(or.owner, agent.interactionHelper.interactionObjectReal.startingChunk)) {
														agent.skillPoints.AddPoints("StealPointsNegative", 1);
													} else {
														agent.skillPoints.AddPoints("StealPoints", 1);
													}
												}
												gc.stats.AddToStat(agent, "StoleItems", 1);
											}
										}
									}
								}
								return bSuccess;
							} else if (slotType == "NPCChest") {
								return BuyItem();
							}
						}
					}
					// Same take-from-chest handling as the mouse path above, triggered by the
					// interact button instead of a click.
					if ((gc.playerControl.pressedInteract[mainGUI.agent.isPlayer-1] && mainGUI.agent.isPlayer == 1 && mainGUI.agent.controllerType == "Gamepad") || (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer-1] && mainGUI.agent.isPlayer == 2 && mainGUI.agent.controllerType == "Gamepad") || (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer-1] && mainGUI.agent.isPlayer == 3) || (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer-1] && mainGUI.agent.isPlayer == 4)) {
						if (overSlot && invInterface.chestDatabase.InvItemList[slotNumber].invItemName != null) {
							if (slotType == "Chest") {
								bool bSucceeded = MoveFromChestToInventory();
								if (item != null) {
									if (bSucceeded) {
										agent.objectMult.TakeItemFromChest(agent.interactionHelper.interactionObject.transform.parent.GetComponent<ObjectReal>(), item.invItemName);
										if (item.canHaveStartingOwner) {
											ObjectReal or = agent.interactionHelper.interactionObject.transform.parent.GetComponent<ObjectReal>();
											if (!or.allowedToSteal && !agent.statusEffects.hasTrait("NoStealPenalty") && item.stealable) {
												gc.OwnCheck(agent, invInterface.chestDatabase.gameObject, "Normal", 0);
											}
											if (!item.CanSteal(agent)) {
												item.stealable = false;
												item.treasureVal = 0;
											} else if (item.treasureVal > 1) {
												if (!item.questItem) {
													agent.skillPoints.AddPoints("FindTreasure", item.treasureVal);
													agent.skillPoints.RemoveTreasureVal(item.treasureVal);
												}
												item.treasureVal = 1;
												item.stealable = false;
												or.tookTreasure = true;
												gc.stats.AddToStat(agent, "StoleItems", 1);
											} else if (item.stealable && item.treasureVal == 0) {
												item.stealable = false;
												if (!item.questItem) {
													if (agent.inventory.stoleFromInnocent(or.owner, agent.interactionHelper.interactionObjectReal.startingChunk)) {
														agent.skillPoints.AddPoints("StealPointsNegative", 1);
													} else {
														agent.skillPoints.AddPoints("StealPoints", 1);
													}
												}
												gc.stats.AddToStat(agent, "StoleItems", 1);
											}
										}
									}
								}
								return bSucceeded;
							} else if (slotType == "NPCChest") {
								return BuyItem();
							}
						}
					}
				}
			} else if (slotType == "CharacterSelect") {
				// Interact on a hovered custom slot (32 and up) opens character creation when the
				// slot is empty or the agent uses the keyboard, then blocks repeats of the same
				// press for one frame.
				if (!invInterface.preventRightClicks) {
					if (!preventRightClicksSlot) {
						if ((gc.playerControl.pressedInteract[mainGUI.agent.isPlayer-1] && mainGUI.agent.isPlayer == 1 && mainGUI.agent.controllerType == "Gamepad") || (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer-1] && mainGUI.agent.isPlayer == 2) || (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer-1] && mainGUI.agent.isPlayer == 3) || (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer-1] && mainGUI.agent.isPlayer == 4)) {
							if (overSlot) {
								if (slotNumber >= 32) {
									if (gc.sessionDataBig.customCharacterSlots[slotNumber-32] == "" || gc.sessionDataBig.customCharacterSlots[slotNumber-32] == null || mainGUI.agent.controllerType == "Keyboard") {
										gc.mainGUI.ShowCharacterCreation(null, agent.gc.playerAgent, slotNumber);
										StartCoroutine(PreventRightClicksSlot());
									}
								}
							}
						}
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Raises preventRightClicksSlot for exactly one frame and clears it after the yield.
	/// </summary>
	private IEnumerator PreventRightClicksSlot () {
		preventRightClicksSlot = true;
		yield return null;
		preventRightClicksSlot = false;
	}
	/// <summary>
	/// Moves the chest item at slotNumber into the agent's inventory. If there is room and the item
	/// is equipped in the chest's database, it is unequipped there first. It returns false, after
	/// the full response, only when the add fails and the slot shows an item; in every other case
	/// it returns true. On success local players see a flying icon (at a screen point in single
	/// player, at the world position in split-screen), and the item is removed from the chest.
	/// </summary>
	public bool MoveFromChestToInventory () {
		if (database.hasEmptySlotForItem(invInterface.chestDatabase.InvItemList[slotNumber])) {
			if (invInterface.chestDatabase.InvItemList[slotNumber].equipped) {
				if (invInterface.chestDatabase.InvItemList[slotNumber].isWeapon) {
					invInterface.chestDatabase.UnequipWeapon();
				} else if (invInterface.chestDatabase.InvItemList[slotNumber].isArmor) {
					invInterface.chestDatabase.UnequipArmor();
				} else if (invInterface.chestDatabase.InvItemList[slotNumber].isArmorHead) {
					invInterface.chestDatabase.UnequipArmorHead();
				}
			}
		}
		if (!database.AddItemAtEmptySlot(invInterface.chestDatabase.InvItemList[slotNumber], true, false)) {
			if (item != null) {
				invInterface.chestDatabase.PlayerFullResponse(agent);
				return false;
			}
		} else {
			if (item != null) {
				if (agent.localPlayer) {
					if (!gc.coopMode && !gc.fourPlayerMode) {
						gc.spawnerMain.SpawnUIAnim("UseItem", gc.cameraScript.actualCamera.ScreenCamera.WorldToScreenPoint(tr.position), itemImage.sprite, mainGUI);
					} else {
			    		gc.spawnerMain.SpawnUIAnim("UseItem", tr.position, itemImage.sprite, mainGUI);
					}
				}
				invInterface.chestDatabase.DestroyItem(slotNumber);
				invInterface.HideTooltip();
		   		invInterface.HideCursorText();
			}
		}
		return true;
	}
	/// <summary>
	/// Buys the shop item in this slot and returns true only when it reached the inventory. Quest
	/// items not marked buyable, money and items of value 0 are refused, and the inventory must
	/// have room, with any voucher in use passed to that check. An NPC seller charges through
	/// moneySuccess before the move, while a machine charges through the object itself.
	/// </summary>
	public bool BuyItem () {
		bool bSucceeded = false;
		if (item != null) {
			if (!item.questItem || item.questItemCanBuy) {
				if (item.invItemName != "Money" && item.itemValue != 0) {
					InvItem itemToTake = null;
					if (agent.usingVoucher) {
						itemToTake = agent.inventory.FindItem("FreeItemVoucher");
					}
				    if (!agent.inventory.hasEmptySlotForItem(item, itemToTake)) {
				    	agent.inventory.PlayerFullResponse(agent);
				    } else {
						if (agent.interactionHelper.interactionAgent != null) {
							// The price key depends on whether the stock shown is the seller's own
							// inventory.
							string specificName = "AgentItemSale";
							if (agent.interactionHelper.interactionAgent.inventory == invInterface.chestDatabase) {
								specificName = "ArtOfTheDealSale";
							}
							int cost = agent.interactionHelper.interactionAgent.determineMoneyCost(item, item.itemValue, specificName);
							if (!(agent.interactionHelper.interactionAgent.moneySuccess(cost))) {
								return bSucceeded;
							}
							bool specialNPC = false;
							if (agent.NPCChestIsSpecial) {
								specialNPC = true;
							}
							bool freeWithLuck = false;
							// One voucher is spent per purchase, and voucher mode ends once none
							// are left.
							if (agent.usingVoucher) {
								InvItem voucherItem = agent.inventory.FindItem("FreeItemVoucher");
								agent.inventory.SubtractFromItemCount(voucherItem, 1);
								if (!agent.inventory.HasItem("FreeItemVoucher")) {
									agent.usingVoucher = false;
								}
							}
							// Luck traits refund the price as a Money item instead of skipping the
							// charge. The base chances are 50 and 25 percent before DetermineLuck
							// adjusts them, and when both traits are present only the stronger one
							// is rolled.
							if (agent.statusEffects.hasTrait("ChanceFreeShopItem2")) {
								int revolverLuck = agent.DetermineLuck(50, "FreeShopItem2");
								if (gc.percentChance(revolverLuck)) {
									InvItem type = new InvItem();
									type.invItemName = "Money";
									type.invItemCount = cost; 
									type.ItemSetup(true);
									agent.inventory.AddItem(type);
									freeWithLuck = true;
								}
							} else if (agent.statusEffects.hasTrait("ChanceFreeShopItem")) {
								int scatterHornLuck = agent.DetermineLuck(25, "FreeShopItem");
								if (gc.percentChance(scatterHornLuck)) {
									InvItem type = new InvItem();
									type.invItemName = "Money";
									type.invItemCount = cost; 
									type.ItemSetup(true);
									agent.inventory.AddItem(type);
									freeWithLuck = true;
								}
							}
							if (freeWithLuck) {
							    agent.interactionHelper.interactionAgent.SayDialogue("GotFreeItem");
							} else {
							    agent.interactionHelper.interactionAgent.SayDialogue("Bought");
							}
							agent.interactionHelper.interactionAgent.SetChangeElectionPoints(agent);
							bSucceeded = MoveFromChestToInventory();
							if (item.invItemName == "MayorHat") {
								gc.ending.SetMayorTurnover("BoughtHat");
							}
						    if (bSucceeded) {
								agent.objectMult.TakeItemFromShop(agent.interactionHelper.interactionObject.GetComponent<ObjectSprite>().agent, item.invItemName, specialNPC);
							}
						} else {
							if (agent.interactionHelper.interactionObjectReal != null) {
								bool isInvolved = true;
								// For the ATMMachine, an item whose name SwapWeaponTypes changes
								// is refused with the refusal sound.
								if (agent.interactionHelper.interactionObjectReal.objectName == "ATMMachine") {
									if (item.invItemName != agent.interactionHelper.interactionObjectReal.objectInvDatabase.SwapWeaponTypes(item.invItemName)) {
										isInvolved = false;
									}
								}
								if (isInvolved) {
								    if (!agent.interactionHelper.interactionObjectReal.moneySuccess(agent.interactionHelper.interactionObjectReal.determineMoneyCost(item, item.itemValue, agent.interactionHelper.interactionObjectReal.objectName))) {
										return bSucceeded;
								    }
									bSucceeded = MoveFromChestToInventory();
									if (bSucceeded && agent.interactionHelper.interactionObject.transform.parent.GetComponent<ObjectReal>().objectName != "LoadoutMachine") {
										agent.objectMult.TakeItemFromChest(agent.interactionHelper.interactionObject.transform.parent.GetComponent<ObjectReal>(), item.invItemName);
									}
									// After an ATM purchase, the first five entries of its special
									// database are copied into the session's stored item fields
									// and unlock data is saved; entries beyond the fifth are not
									// stored.
									if (agent.interactionHelper.interactionObjectReal.objectName == "ATMMachine") {
										InvDatabase realInv = agent.interactionHelper.interactionObjectReal.specialInvDatabase;
										for (int i=0; i<realInv.InvItemList.Count; i++) {
											if (i == 0) {
												gc.sessionDataBig.storedItem = gc.saveGame.GetItemLight(realInv.InvItemList[i]);
											} else if (i == 1) {
												gc.sessionDataBig.storedItem2 = gc.saveGame.GetItemLight(realInv.InvItemList[i]);
											} else if (i == 2) {
												gc.sessionDataBig.storedItem3 = gc.saveGame.GetItemLight(realInv.InvItemList[i]);
											} else if (i == 3) {
												gc.sessionDataBig.storedItem4 = gc.saveGame.GetItemLight(realInv.InvItemList[i]);
											} else if (i == 4) {
												gc.sessionDataBig.storedItem5 = gc.saveGame.GetItemLight(realInv.InvItemList[i]);
											}
										}
										gc.unlocks.SaveUnlockData(true);
									}
								} else {
									gc.audioHandler.Play(agent, "CantDo");
								}
							}
						}
					}
				}
			}
		}
		return bSucceeded;
	}
	/// <summary>
	/// Clearing these flags makes the next UpdateInvSlot rebuild the sorted list and the usable
	/// list.
	/// </summary>
	public void ResetSortedItems () {
		if (database != null) {
			database.invItemListCreated = false;
			database.usableItemListCreated = false;
		}
	}
	/// <summary>
	/// Rebuilds database.sortedItemList for auto-sort. Toolbar candidates are the items already
	/// pinned to a toolbar position, then goesInToolbar items in inventory order until five are
	/// held. Later goesInToolbar items go to useItems, and every other item goes to the category
	/// bucket of the first test it matches. The list is padded with blankItem to
	/// playerInvSlots+toolbarSlots entries, the toolbar row 20 to 24 is filled, then useItems and
	/// the buckets fill from slot 0.
	/// </summary>
	public void SortItems () {
		database.sortedItemList.Clear();
		toolbarItems.Clear();
		useItems.Clear();
		nonUseItems.Clear();
		combineableItems.Clear();
		nonUseTools.Clear();
		passiveItems.Clear();
		consumables.Clear();
		firstAidItems.Clear();
		foodItems.Clear();
		projectileWeapons.Clear();
		meleeWeapons.Clear();
		thrownWeapons.Clear();
		armorItems.Clear();
		armorHeadItems.Clear();
		questItems.Clear();
		junkItems.Clear();
		for (int i=0; i<database.InvItemList.Count; i++) {
			InvItem type = database.InvItemList[i];
			if (type.invItemName != null && type.invItemName != "") {
				// Pinned items are collected in a first pass so they keep priority over new
				// goesInToolbar items.
				if ((type.autoSortToolbarSlot != -1)) {
					toolbarItems.Add(type);
				}
			}
		}
		for (int i=0; i<database.InvItemList.Count; i++) {
			InvItem type = database.InvItemList[i];
			if (type.invItemName != null && type.invItemName != "") {
				if (!toolbarItems.Contains(type)) {
					if (type.goesInToolbar) {
						if (toolbarItems.Count < 5) {
							toolbarItems.Add(type);
						} else {
							useItems.Add(type);
						}
					} else {
						nonUseItems.Add(type);
					    // Bucket order follows this if-chain, so an item matching several tests
					    // lands only in the first one that matches. An item matching none of them
					    // goes only into nonUseItems, which the layout below does not place.
					    if (type.itemType == "WeaponProjectile" || type.weaponToBeLoaded) {
						    projectileWeapons.Add(type);
					    } else if (type.itemType == "Combine") {
						    combineableItems.Add(type);
					    } else if (type.Categories.Contains("NonUsableTool")) {
							nonUseTools.Add(type);
						} else if (type.Categories.Contains("Passive")) {
							passiveItems.Add(type);
						} else if (type.itemType == "Consumable") {
						    consumables.Add(type);
					    } else if (type.Categories.Contains("Health")) {
						    firstAidItems.Add(type);
					    } else if (type.itemType == "Food") {
						    foodItems.Add(type);
					    } else if (type.itemType == "WeaponMelee") {
							meleeWeapons.Add(type);
						} else if (type.itemType == "WeaponThrown") {
							thrownWeapons.Add(type);
					    } else if (type.isArmor) {
						    armorItems.Add(type);
						} else if (type.isArmorHead) {
						    armorHeadItems.Add(type);
					    } else if (type.questItem) {
							questItems.Add(type);
						} else if (type.Categories.Contains("Junk")) {
							junkItems.Add(type);
					    }
				   	}
			    }
		    }
		}
		for (int i=0; i<database.playerInvSlots+database.toolbarSlots; i++) {
			database.sortedItemList.Add(blankItem);
		}
		int slotNum = 20;
		// Toolbar position i maps to slot 20+i. A position goes to the item pinned to it, or else
		// to the first unpinned candidate, which is pinned there. With one item pinned to 2 and
		// unpinned items A and B, A takes position 0 (slot 20), B takes position 1, the pinned
		// item takes slot 22, and slots 23 and 24 stay blank.
		for (int i=0; i<5; i++) {
			bool done = false;
			foreach (InvItem item in toolbarItems) {
				if (item.autoSortToolbarSlot == i) {
					done = true;
					database.sortedItemList[slotNum] = item;
					break;
				}
			}
			if (!done) {
				foreach (InvItem item in toolbarItems) {
					if (item.autoSortToolbarSlot == -1) {
						item.autoSortToolbarSlot = i;
						database.sortedItemList[slotNum] = item;
						break;
					}
				}
			}
			slotNum += 1;
		}
		slotNum = 0;
		// Each item goes at slotNum, then slotNum moves past occupied entries, and reaching 25
		// wraps it to 0. With the toolbar row filled, an item placed at 19 moves slotNum to 20,
		// the scan runs over 20 to 24 and reaches 25, and filling resumes at 0. The padded list
		// must hold at least 25 entries.
		for (int i=0; i<useItems.Count; i++) {
			InvItem temp = useItems[i];
			database.sortedItemList[slotNum] = temp;
			slotNum += 1;
			bool actSlot = false;
			while (slotNum != 25 && !actSlot) {
				if (database.sortedItemList[slotNum].invItemName != null && database.sortedItemList[slotNum].invItemName != "") {
					slotNum += 1;
				} else { 
					actSlot = true;
				}
			}
			if (slotNum == 25) {
				slotNum = 0;
			}
		}
		// The 13 buckets are laid out in this fixed order after useItems, continuing from the same
		// slotNum with the same skip-and-wrap rule.
		for (int i=0; i<13; i++) {
			List<InvItem> tempItems = null;
			switch (i) {
				case 0:
					tempItems = combineableItems;
					break;
				case 1:
					tempItems = nonUseTools;
					break;
				case 2:
					tempItems = passiveItems;
					break;
				case 3:
					tempItems = consumables;
					break;
				case 4:
					tempItems = firstAidItems;
					break;
				case 5:
					tempItems = foodItems;
					break;
				case 6:
					tempItems = projectileWeapons;
					break;
				case 7:
					tempItems = meleeWeapons;
					break;
				case 8:
					tempItems = thrownWeapons;
					break;
				case 9:
					tempItems = armorItems;
					break;
				case 10:
					tempItems = armorHeadItems;
					break;
				case 11:
					tempItems = questItems;
					break;
				case 12:
					tempItems = junkItems;
					break;
			}
			for (int o=0; o<tempItems.Count; o++) {
				InvItem temp = tempItems[o];
				database.sortedItemList[slotNum] = temp;
				slotNum += 1;
				bool actSlot = false;
				while (slotNum != 25 && !actSlot) {
					if (database.sortedItemList[slotNum].invItemName != null && database.sortedItemList[slotNum].invItemName != "") {
						slotNum += 1;
					} else { 
						actSlot = true;
					}
				}
				if (slotNum == 25) {
					slotNum = 0;
				}
			}
			// invItemListCreated stops UpdateInvSlot from sorting again until ResetSortedItems
			// clears it.
			database.invItemListCreated = true;
		}
	}
	/// <summary>
	/// Builds database.sortedUseItemList like SortItems but without a toolbar row. Every item goes
	/// into a category bucket, goesInToolbar counts only when no category matched, and layout
	/// starts at slot 0 with useItems and then the 13 buckets, wrapping at 25. The UseOn branch of
	/// UpdateInvSlot reads the result.
	/// </summary>
	public void SortUseItems () {
		database.sortedUseItemList.Clear();
		toolbarItems.Clear();
		useItems.Clear();
		nonUseItems.Clear();
		combineableItems.Clear();
		nonUseTools.Clear();
		passiveItems.Clear();
		consumables.Clear();
		firstAidItems.Clear();
		foodItems.Clear();
		projectileWeapons.Clear();
		meleeWeapons.Clear();
		thrownWeapons.Clear();
		armorItems.Clear();
		armorHeadItems.Clear();
		questItems.Clear();
		junkItems.Clear();
		for (int i=0; i<database.InvItemList.Count; i++) {
			InvItem type = database.InvItemList[i];
			if (type.invItemName != null && type.invItemName != "") {
				if (!toolbarItems.Contains(type)) {
					nonUseItems.Add(type);
				    if (type.itemType == "WeaponProjectile" || type.weaponToBeLoaded) {
					    projectileWeapons.Add(type);
				    } else if (type.itemType == "Combine") {
					    combineableItems.Add(type);
				    } else if (type.Categories.Contains("NonUsableTool")) {
						nonUseTools.Add(type);
					} else if (type.Categories.Contains("Passive")) {
						passiveItems.Add(type);
					} else if (type.itemType == "Consumable") {
					    consumables.Add(type);
				    } else if (type.Categories.Contains("Health")) {
					    firstAidItems.Add(type);
				    } else if (type.itemType == "Food") {
					    foodItems.Add(type);
				    } else if (type.itemType == "WeaponMelee") {
						meleeWeapons.Add(type);
					} else if (type.itemType == "WeaponThrown") {
						thrownWeapons.Add(type);
				    } else if (type.isArmor) {
					    armorItems.Add(type);
					} else if (type.isArmorHead) {
					    armorHeadItems.Add(type);
				    } else if (type.questItem) {
						questItems.Add(type);
					} else if (type.Categories.Contains("Junk")) {
						junkItems.Add(type);
				    } else if (type.goesInToolbar) {
						useItems.Add(type);
						nonUseItems.Remove(type);
				    }
			    } 
		    }
		}
		for (int i=0; i<database.playerInvSlots+database.toolbarSlots; i++) {
			database.sortedUseItemList.Add(blankItem);
		}
		int slotNum = 0;
		for (int i=0; i<useItems.Count; i++) {
			InvItem temp = useItems[i];
			database.sortedUseItemList[slotNum] = temp;
			slotNum += 1;
			bool actSlot = false;
			while (slotNum != 25 && !actSlot) {
				if (database.sortedUseItemList[slotNum].invItemName != null && database.sortedUseItemList[slotNum].invItemName != "") {
					slotNum += 1;
				} else { 
					actSlot = true;
				}
			}
			if (slotNum == 25) {
				slotNum = 0;
			}
		}
		for (int i=0; i<13; i++) {
			List<InvItem> tempItems = null;
			switch (i) {
				case 0:
					tempItems = combineableItems;
					break;
				case 1:
					tempItems = nonUseTools;
					break;
				case 2:
					tempItems = passiveItems;
					break;
				case 3:
					tempItems = consumables;
					break;
				case 4:
					tempItems = firstAidItems;
					break;
				case 5:
					tempItems = foodItems;
					break;
				case 6:
					tempItems = projectileWeapons;
					break;
				case 7:
					tempItems = meleeWeapons;
					break;
				case 8:
					tempItems = thrownWeapons;
					break;
				case 9:
					tempItems = armorItems;
					break;
				case 10:
					tempItems = armorHeadItems;
					break;
				case 11:
					tempItems = questItems;
					break;
				case 12:
					tempItems = junkItems;
					break;
			}
			for (int o=0; o<tempItems.Count; o++) {
				InvItem temp = tempItems[o];
				database.sortedUseItemList[slotNum] = temp;
				slotNum += 1;
				bool actSlot = false;
				while (slotNum != 25 && !actSlot) {
					if (database.sortedUseItemList[slotNum].invItemName != null && database.sortedUseItemList[slotNum].invItemName != "") {
						slotNum += 1;
					} else { 
						actSlot = true;
					}
				}
				if (slotNum == 25) {
					slotNum = 0;
				}
			}
		}
	}
	/// <summary>
	/// Points each slot in invInterface.Slots at the InvItemList entry with the same index, so
	/// Slots must have at least as many entries as InvItemList.
	/// </summary>
	public void unSortItems () {
		for (int i=0; i<database.InvItemList.Count; i++) {
			invInterface.Slots[i].item = database.InvItemList[i];
		}
	}
	/// <summary>
	/// Clears every item's toolbar position so the next SortItems assigns positions afresh.
	/// </summary>
	public void beforeSortItemsFirst () {
		for (int i=0; i<database.InvItemList.Count; i++) {
			database.InvItemList[i].autoSortToolbarSlot = -1;
		}
	}
	/// <summary>
	/// Per-frame refresh of one slot. It resolves the item for this slotType, updates the icon,
	/// count, price text and hover state, then calls SetColor. Player and Toolbar slots run
	/// SortItems when auto-sort is on and the sorted list is stale, and UseOn slots rebuild
	/// newUsableItemList when it is stale.
	/// </summary>
	public void UpdateInvSlot () {
		if (curItemList.Count == 0) {
			SetupCurItemList();
		}
		if (slotType == "Player" || slotType == "Toolbar") {
			if (autoSort && !database.invItemListCreated && database.InvItemList != null) {
				SortItems();
			}
			if (curItemList.Count == 0) {
				return;
			}
			if (curItemList[slotNumber].invItemName != null) {
				item = curItemList[slotNumber];
				item.slotNum = slotNumber;
				if (slotNumber >= 20 && previousItem.invItemName == "") {
					item.autoSortToolbarSlot = slotNumber-20;
				}
				itemImage.enabled = true;
				itemImage.sprite = curItemList[slotNumber].itemIcon;
				itemText.enabled = true;
				// Count text is rebuilt only when the item or its count has changed. Items with
				// rechargeAmount above 0 show one less than their count, in red: with
				// rechargeAmount 5, a count of 5 shows 4, a count of 3 shows 2, and a count of 1
				// shows nothing. Stacking items, weapons and armour show the plain count in white
				// unless noCountText is set; other items show nothing.
				if (item.invItemCount != previousItemCount || item != previousItem) {
					if (item.rechargeAmount > 0) {
						if (item.invItemCount == item.rechargeAmount) {
							itemText.text = "" + (item.rechargeAmount-1);
							itemText.color = Color.red;
						} else if (item.invItemCount != 1) {
		    		   		itemText.text = "" + (item.invItemCount - 1);
							itemText.color = Color.red;
						} else {
							itemText.text = "";
						}
					} else {
						if (item.stackable || item.stackableContents || item.itemType == "WeaponProjectile" || item.itemType == "WeaponMelee" || item.isArmor || item.isArmorHead) {
							if (!item.noCountText) {
								itemText.text = "" + item.invItemCount;
								itemText.color = Color.white;
							} else {
								itemText.text = "";
							}
						} else {
							itemText.text = "";
						}
					}
				}
				previousItem = item;
				previousItemCount = item.invItemCount;
			} else {
				item = null;
				itemImage.enabled = false;
				itemText.enabled = false;
			}
		} else if (slotType == "Chest") {
			// Chest slots read the open chest's database directly and use the same count rules,
			// without the noCountText check.
			if (invInterface.chestDatabase.InvItemList[slotNumber].invItemName != null) {
				item = invInterface.chestDatabase.InvItemList[slotNumber];
				itemImage.enabled = true;
				itemImage.sprite = invInterface.chestDatabase.InvItemList[slotNumber].itemIcon;
				itemText.enabled = true;
				if (item.invItemCount != previousItemCount || item != previousItem) {
					if (item.rechargeAmount > 0) {
						if (item.invItemCount == item.rechargeAmount) {
							itemText.text = "" + (item.rechargeAmount-1);
							itemText.color = Color.red;
						} else if (item.invItemCount != 1) {
		    		   		itemText.text = "" + (item.invItemCount - 1);
							itemText.color = Color.red;
						} else {
							itemText.text = "";
						}
					} else if (item.stackable || item.stackableContents || item.itemType == "WeaponProjectile" || item.itemType == "WeaponMelee" || item.isArmor || item.isArmorHead) {
						itemText.color = Color.white;
				        itemText.text = "" + item.invItemCount;
				    } else {
				        itemText.text = "";
				    }
				}
				previousItem = item;
				previousItemCount = item.invItemCount;
			} else {
				item = null;
				itemImage.enabled = false;
				itemText.enabled = false;
			}
		} else if (slotType == "NPCChest") {
		    // Shop slots colour the count yellow when nothing is carried and white otherwise, and
		    // fade it for items that cannot be bought, which also hide their price. Voucher mode
		    // is cleared once the agent no longer holds a voucher.
		    if (invInterface.chestDatabase.InvItemList[slotNumber].invItemName != null) {
				if (agent.usingVoucher && !agent.inventory.HasItem("FreeItemVoucher")) {
					agent.usingVoucher = false;
				}
				item = invInterface.chestDatabase.InvItemList[slotNumber];
				itemImage.enabled = true;
				itemImage.sprite = invInterface.chestDatabase.InvItemList[slotNumber].itemIcon;
				itemText.enabled = true;
				if (invInterface.draggedInvItem == null) {
					if (itemText.color != Color.red) {
						itemText.color = yellowVisible;
					}
				} else {
					if (itemText.color != Color.red) {
						itemText.color = whiteVisible;
					}
				}
				toolbarNumText.enabled = true;
				if ((item.questItem && !item.questItemCanBuy) || item.invItemName == "Money" || item.itemValue == 0) {
					toolbarNumText.enabled = false;
					if (invInterface.draggedInvItem == null) {
						itemText.color = yellowTransparent;
					} else {
						itemText.color = whiteTransparent;
					}
				}
				// Prices come from the seller. An NPC uses the AgentItemSale key, or
				// ArtOfTheDealSale when the stock shown is its own inventory, and machines use
				// their own names as keys. LoadoutMachine is free for a Soldier whose super
				// special ability is active. A changed price is rewritten, and a zero price is
				// rewritten every time.
				if (agent.interactionHelper.interactionAgent != null) {
					if (agent.worldSpaceGUI.openedNPCChest) {
						#region Agent Sale
						string specificName = "AgentItemSale";
						if (agent.interactionHelper.interactionAgent.inventory == invInterface.chestDatabase) {
							specificName = "ArtOfTheDealSale";
						}
						int priceToDisplayLater = agent.interactionHelper.interactionAgent.determineMoneyCost(item, item.itemValue, specificName);
						if (priceToDisplayLater != previousPrice) {
							toolbarNumText.text = "$" + priceToDisplayLater;
						}
						if (priceToDisplayLater == 0) {
							toolbarNumText.text = "$" + priceToDisplayLater;
						}
						previousPrice = priceToDisplayLater;
						#endregion
					}
				} else {
					if (agent.interactionHelper.interactionObjectReal != null) {
						if (agent.worldSpaceGUI.openedNPCChest) {
							if (agent.interactionHelper.interactionObjectReal.objectName == "LoadoutMachine") {
								int priceToDisplayLater = agent.interactionHelper.interactionObjectReal.determineMoneyCost(item, item.itemValue, "LoadoutMachine");
								if (agent.oma.superSpecialAbility && agent.agentName == "Soldier") {
									priceToDisplayLater = 0;
								}
								if (priceToDisplayLater != previousPrice) {
									toolbarNumText.text = "$" + priceToDisplayLater;
								}
								if (priceToDisplayLater == 0) {
									toolbarNumText.text = "$" + priceToDisplayLater;
								}
								previousPrice = priceToDisplayLater;
							} else if (agent.interactionHelper.interactionObjectReal.objectName == "ATMMachine") {
								int priceToDisplayLater = agent.interactionHelper.interactionObjectReal.determineMoneyCost(item, item.itemValue, "ATMMachine");
								if (priceToDisplayLater != previousPrice) {
									toolbarNumText.text = "$" + priceToDisplayLater;
								}
								if (priceToDisplayLater == 0) {
									toolbarNumText.text = "$" + priceToDisplayLater;
								}
								previousPrice = priceToDisplayLater;
							}
						}
					}
				}
				if (item.invItemCount != previousItemCount || item != previousItem) {
					if (item.rechargeAmount > 0) {
						if (item.invItemCount == item.rechargeAmount) {
							itemText.text = "" + (item.rechargeAmount-1);
							itemText.color = Color.red;
						} else if (item.invItemCount != 1) {
		    		   		itemText.text = "" + (item.invItemCount - 1);
							itemText.color = Color.red;
						} else {
							itemText.text = "";
						}
					} else if (item.stackable || item.stackableContents || item.itemType == "WeaponProjectile" || item.itemType == "WeaponMelee" || item.isArmor || item.isArmorHead) {
						itemText.color = Color.white;
				        itemText.text = "" + item.invItemCount;
				    } else {
				        itemText.text = "";
				    }
				}
				previousItem = item;
				previousItemCount = item.invItemCount;
			} else {
				item = null;
				itemImage.enabled = false;
				itemText.enabled = false;
				toolbarNumText.enabled = false;
			}
		} else if (slotType == "CharacterSelect") {
			#region Character Select
			// Custom character slots show their icon object only while characterSelectType is
			// empty.
			if (slotNumber >= 32) {
				if (characterSelectType == "") {
					itemImage.gameObject.SetActive(true);
				} else {
					itemImage.gameObject.SetActive(false);
				}
			}
			#endregion
		} else if (slotType == "UseOn") {
			#region UseOn
			// Rebuilds newUsableItemList when stale. Each named item from sortedUseItemList, or
			// from InvItemList without auto-sort, is tested against the object. If that throws, it
			// is tested against the interaction agent, falling back to the last agent kept in
			// previousUseItemAgent. Usable items come first and the rest after; an item that
			// cannot be tested against either is left out.
			if (!database.usableItemListCreated) {
        		if (autoSort && database.InvItemList != null) {
            		SortUseItems();
	        	}
				database.newUsableItemList.Clear();
				List<InvItem> usefulList = new List<InvItem>();
				List<InvItem> uselessList = new List<InvItem>();
				List<InvItem> currentSortList = database.sortedUseItemList;
				if (!autoSort) {
					currentSortList = database.InvItemList;
				}
				foreach (InvItem itemType in currentSortList) {
					if (itemType.invItemName != null) {
						try {
							if (objectReal.UseItemOnObject(itemType, slotNumber, "", invInterface.useOnType)) {
								usefulList.Add(itemType);
							} else {
								uselessList.Add(itemType);
							}
						} catch {
							Agent useOnAgent = null;
							if (agent.interactionHelper.interactionAgent != null) {
								useOnAgent = agent.interactionHelper.interactionAgent;
								previousUseItemAgent = useOnAgent;
							} else {
								useOnAgent = previousUseItemAgent;
							}
							if (useOnAgent != null) {
								if (useOnAgent.UseItemOnObject(itemType, slotNumber, "", invInterface.useOnType)) {
									usefulList.Add(itemType);
								} else {
									uselessList.Add(itemType);
								}
							}
						}
					}
				}
				// The list is padded to playerInvSlots+toolbarSlots fresh items. Gamepad agents
				// start filling at slot 20, the toolbar row, and keyboard agents at 0. Filling
				// wraps from 25 to 0, so seven items for a gamepad agent occupy slots 20 to 24,
				// then 0 and 1.
				for (int i=0; i<agent.inventory.playerInvSlots+agent.inventory.toolbarSlots; i++) {
					database.newUsableItemList.Add(new InvItem());
				}
				int slot = 20;
				if (agent.controllerType == "Keyboard") {
					slot = 0;
				}
				foreach (InvItem itemType in usefulList) {
					database.newUsableItemList[slot] = itemType;
					slot += 1;
					if (slot == 25) {
						slot = 0;
					}
				}
				foreach (InvItem itemType in uselessList) {
					database.newUsableItemList[slot] = itemType;
					slot += 1;
					if (slot == 25) {
						slot = 0;
					}
				}
				database.usableItemListCreated = true;
			}
			if (database.newUsableItemList[slotNumber].invItemName != null) {
				item = database.newUsableItemList[slotNumber];
				itemImage.enabled = true;
				itemImage.sprite = item.itemIcon;
				itemText.enabled = true;
				toolbarNumTextGo.SetActive(true);
				// The price shown depends on the machine being used; any other object, or no
				// object, hides the number text.
				if (agent.interactionHelper.interactionObjectReal != null) {
					if (agent.interactionHelper.interactionObjectReal.objectName == "CloneMachine") {
						int priceToDisplayLater = agent.interactionHelper.interactionObjectReal.determineMoneyCost(item, item.itemValue, "CloneMachineItem");
						if (previousPrice != priceToDisplayLater) {
							toolbarNumText.text = "$" + priceToDisplayLater;
						}
						previousPrice = priceToDisplayLater;
					} else if (agent.interactionHelper.interactionObjectReal.objectName == "AmmoDispenser") {
						// The AmmoDispenser charges for the missing share of ammo. ratio is
						// count/maxAmmo*itemValue, and the price is determineMoneyCost of
						// itemValue minus ratio (truncated), clamped to 0 to 9999. With itemValue
						// 20, maxAmmo 10 and count 4, ratio is 8 and the base passed in is 12. A
						// zero price on a weapon that is not full becomes 1, and a Soldier or
						// Doctor with super special ability pays 0.
						float ratio = (float) item.invItemCount/(float) item.maxAmmo*(item.itemValue);
						int priceToDisplayLater = Mathf.Clamp(agent.interactionHelper.interactionObjectReal.determineMoneyCost(item, ((int) (item.itemValue - ratio)), "AmmoDispenser"), 0, 9999);
						if (priceToDisplayLater == 0 && item.invItemCount != item.maxAmmo) {
							priceToDisplayLater = 1;
						}
						if (agent.oma.superSpecialAbility) {
							if (agent.agentName == "Soldier" || agent.agentName == "Doctor") {
								priceToDisplayLater = 0;
							}
						}
						if (previousPrice != priceToDisplayLater) {
							toolbarNumText.text = "$" + priceToDisplayLater;
						}
						previousPrice = priceToDisplayLater;
					} else if (agent.interactionHelper.interactionObjectReal.objectName == "Transmogrifier") {
						// The Transmogrifier always shows a fixed price of $20.
						toolbarNumText.text = "$20";
						previousPrice = 20;
					} else if (agent.interactionHelper.interactionObjectReal.objectName == "PawnShopMachine") {
						int priceToDisplayLater = agent.interactionHelper.interactionObjectReal.determineMoneyCostSelling(item, item.itemValue, "PawnShopMachine");
						PawnShopMachine psm = (PawnShopMachine) agent.interactionHelper.interactionObjectReal;
						// A hacked PawnShopMachine pays 1.5 times the price, truncated, so 15
						// becomes 22.
						if (psm.hacked == 1) {
							priceToDisplayLater = (int) ((float) priceToDisplayLater * 1.5f);
						}
						if (previousPrice != priceToDisplayLater) {
							toolbarNumText.text = "$" + priceToDisplayLater;
						}
						previousPrice = priceToDisplayLater;
					} else if (agent.interactionHelper.interactionObjectReal.objectName == "ATMMachine") {
						int priceToDisplayLater = agent.interactionHelper.interactionObjectReal.determineMoneyCostSelling(item, item.itemValue, "ATMMachine");
						if (previousPrice != priceToDisplayLater) {
							toolbarNumText.text = "$" + priceToDisplayLater;
						}
						previousPrice = priceToDisplayLater;
					} else {
						toolbarNumTextGo.SetActive(false);
					}
				} else {
					toolbarNumTextGo.SetActive(false);
				}
				if (item.invItemCount != previousItemCount || item != previousItem) {
					if (item.rechargeAmount > 0) {
						if (item.invItemCount == item.rechargeAmount) {
							itemText.text = "" + (item.rechargeAmount-1);
							itemText.color = Color.red;
						} else if (item.invItemCount != 1) {
		    		   		itemText.text = "" + (item.invItemCount - 1);
							itemText.color = Color.red;
						} else {
							itemText.text = "";
						}
					} else if (item.stackable || item.stackableContents || item.itemType == "WeaponProjectile" || item.itemType == "WeaponMelee" || item.isArmor || item.isArmorHead) {
						itemText.color = Color.white;
				        itemText.text = "" + item.invItemCount;
				    } else {
				        itemText.text = "";
				    }
				}
				previousItem = item;
				previousItemCount = item.invItemCount;
			} else {
				item = null;
				itemImage.enabled = false;
				itemText.enabled = false;
				toolbarNumTextGo.SetActive(false);
			}
			#endregion
       	} else if (slotType == "QuestItem") {
			// Quest slots get their item from outside this method. The icon is set only while some
			// player's quest sheet is open, and the count shows only when it is above 1.
			if (item != null) {
				itemImage.enabled = true;
				if (gc.playerAgent.mainGUI.openedQuestSheet) {
					itemImage.sprite = item.itemIcon;
				} else if (gc.coopMode || gc.fourPlayerMode) {
					if (gc.playerAgent2.mainGUI.openedQuestSheet) {
						itemImage.sprite = item.itemIcon;
					} else if (gc.fourPlayerMode) {
						if (gc.playerAgent3.mainGUI.openedQuestSheet) {
							itemImage.sprite = item.itemIcon;
						} else if (gc.playerAgent4.mainGUI.openedQuestSheet) {
							itemImage.sprite = item.itemIcon;
						}
					}
				}
				itemText.enabled = true;
				if (item.stackable || item.stackableContents || item.itemType == "WeaponProjectile" || item.itemType == "WeaponMelee" || item.isArmor || item.isArmorHead) {
					if (item.invItemCount > 1) {
				        itemText.text = "" + item.invItemCount;
				    } else {
				        itemText.text = "";
				    }
				} else {
				    itemText.text = "";
				}
				previousItem = item;
				previousItemCount = item.invItemCount;
			} else {
				itemImage.enabled = false;
				itemText.enabled = false;
			}
		}
		// Gamepad hover follows the selection: the selected slot counts as hovered once early
		// loading is complete, and every other slot is cleared. A Player slot is never counted as
		// hovered while the inventory's scale differs from 1.
		if (mySelectable == mainGUI.curSelected && agent.controllerType == "Gamepad" && gc.loadCompleteEarly) {
			overSlot = true;
		} else if (agent.controllerType == "Gamepad") {
			overSlot = false;
		}
		if (invInterfaceTr.localScale != Vector3.one && slotType == "Player") {
			overSlot = false;
		}
		SetColor();
	}
	/// <summary>
	/// Redraws the slot only after game events have started and RealStart has run, and only while
	/// its canvas is enabled. Within that, it redraws when slots are dirty, character select or
	/// this GUI's inventory is open, or loading has not finished.
	/// </summary>
	void LateUpdate () {
		if (gc.gameEventsStarted && realStarted) {
			if (canvas.enabled) {
				if (gc.mainGUI.invInterface.slotsDirty || gc.mainGUI.openedCharacterSelect || mainGUI.openedInventory || !gc.loadComplete) {
					UpdateInvSlot();
				}
			}
		}
	}
}
