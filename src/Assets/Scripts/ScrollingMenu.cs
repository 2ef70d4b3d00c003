/*
 * Drives one scrollable button menu that is reused for many modes, chosen by the menuType string:
 * challenges, floors, item and trait unlocks, loadouts, free items, character select, level-up
 * traits, rewards, level feelings, achievements and trait changes at an augmentation booth.
 * OpenScrollingMenu resets the menu and fills buttonsData with one ButtonData per row, using the
 * per-mode Setup methods or the FindTrait, reward and level-feeling pickers. It then sizes the
 * content and hands the rows to the scroller controller. PushedButton applies a choice to session
 * data, nuggets, money or the agent, and re-runs the Setup methods so rows show the new state,
 * while ShowDetails fills the side panel for the highlighted row. ScrollingMenuCoroutine reads
 * input and advances a vote countdown while the menu stays open, and CountdownFinished presses the
 * winning row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

// - - - - - - - - - - - - - - - - - - - - - -
// This class runs the Scrolling Menus in the game. 
// - - - - - - - - - - - - - - - - - - - - - -

public partial class ScrollingMenu : MonoBehaviour
{
	// Major variables:
	public GameController gc;
	/// <summary>
	/// Shared resource holder: Awake reads the row sprites from its gui array, and ShowDetails
	/// reads item pictures from its itemDic by item name.
	/// </summary>
	public GameResources gr;
	public GameObject go;
	public Transform tr;
	public Canvas canvas;
	/// <summary>
	/// The agent this menu belongs to. Its isPlayer number (1 to 4 in the branches below) picks the
	/// screen quadrant, the loadout list, the title colour and the vote-number offset. Its
	/// controllerType switches between mouse and gamepad handling.
	/// </summary>
	public Agent agent;
	/// <summary>
	/// Selects the mode. OpenScrollingMenu, SetInstructionText, PushedButton and RefreshButtonText
	/// each compare against these exact strings, so a new mode needs a case in each of them.
	/// </summary>
	public string menuType;
	public PlayfieldObject otherObject;
	/// <summary>
	/// Seconds spent on the menu, reset to 0 on each open and advanced by ScrollingMenuCoroutine
	/// with the time scale divided out.
	/// </summary>
	public float timeOnMenu;
	/// <summary>
	/// Checked by ScrollingMenuCoroutine before it reads input. PushedButton sets it false after a
	/// trait, reward or level feeling is chosen, and only OpenScrollingMenu sets it true again.
	/// </summary>
	public bool canPressButtons;
	/// <summary>
	/// When true, gamepad page-up and page-down select the target row through the scroller
	/// controller's cell views and move the scrollbar to it.
	/// </summary>
	public bool usingEfficientScroller;
	
	// Object references:
	public Text titleText;
	public ScrollRect scrollView;
	/// <summary>
	/// Hidden in Awake and shown again each time OpenScrollingMenu runs.
	/// </summary>
	public ScrollRect scrollViewNew;
	public ScrollRect scrollViewDetails;
	/// <summary>
	/// Content object inside scrollView; OpenScrollingMenu sets its RectTransform height to
	/// numButtons * yOffset so the scrollbar range matches the row count.
	/// </summary>
	public GameObject content;
	public Scrollbar scrollBar;
	public Scrollbar scrollBarDetails;
	/// <summary>
	/// Side panel for the highlighted row; ShowDetails writes its title, text and picture.
	/// </summary>
	public GameObject details;
	public Text detailsTitle;
	public Text detailsText;
	public Image detailsImage;
	public Transform instructionText;
	public Text instructionTextMain;
	public Text instructionText1;
	public Text instructionText2;
	public Text instructionText3;
	public Text instructionText4;
	public Image instructionTextImage1;
	public Image instructionTextImage2;
	/// <summary>
	/// Captured once in Awake. SetInstructionText can then place the second hint 30 units below
	/// this original spot on every open, instead of shifting it again from wherever it was left.
	/// </summary>
	public Vector3 instructionText2OriginalPosition;
	public Vector3 instructionTextImage2OriginalPosition;
	public Image instructionTextImage3;
	public Image instructionTextImage4;
	public Image instructionTextImage5;
	public Transform instructionTextB;
	public Text instructionTextB1;
	public Text instructionTextB2;
	public Text instructionTextB3;
	public GameObject controlInstructions;
	/// <summary>
	/// Row sprites for the plain, selected, locked, red and grey states. Each
	/// ButtonData.highlightedSprite is set to one of these to show the row's state.
	/// </summary>
	public Sprite solidObjectButton;
	public Sprite solidObjectButton2;
	public Sprite solidObjectButton3;
	public Sprite solidObjectButton4;
	public Sprite solidObjectButtonSelected;
	public Sprite solidObjectButtonSelected2;
	public Sprite solidObjectButtonLocked;
	public Sprite solidObjectButtonLocked2;
	public Sprite solidObjectButtonRed;
	public Sprite solidObjectButtonRed2;
	public Sprite solidObjectButtonGrey;
	public Sprite solidObjectButtonGrey2;
	public GameObject scrollingMenuButtonGo;
	public ButtonHelper scrollingMenuButton;
	/// <summary>
	/// Builds the visible rows from buttonsData. Calls on it that could fail are wrapped in try
	/// blocks, since it may be missing.
	/// </summary>
	public ScrollerController scrollerController;

	// Other variables:
	public float yOffset;
	/// <summary>
	/// Row count for the current mode, kept as a float because it feeds the scroll arithmetic. It
	/// shrinks during OpenScrollingMenu when a trait, reward or level-feeling slot finds nothing to
	/// offer.
	/// </summary>
	public float numButtons;
	/// <summary>
	/// Rows visible at once (12, set in Awake). The scrollbar is hidden when numButtons does not
	/// exceed it.
	/// </summary>
	public float numButtonsOnScreen;
	public List<UnityEngine.GameObject> buttonCache = new List<UnityEngine.GameObject>(); // The cached buttons
	/// <summary>
	/// One entry per row, in display order. ButtonHelper.scrollingButtonNum indexes into it, so it
	/// must stay aligned with listUnlocks, customTraitList or the small pick lists for the current
	/// mode.
	/// </summary>
	public List<ButtonData> buttonsData = new List<ButtonData>();
	/// <summary>
	/// Content height in UI units: numButtons * yOffset.
	/// </summary>
	public float totalSize;
	private float MaxDetailsScroll;
	/// <summary>
	/// Lowest anchored y of the character details text. OpenScrollingMenu resets the text to it,
	/// and DoDetailsScroll clamps the text so it never goes below it.
	/// </summary>
	private float MinDetailsScroll = 211;
	/// <summary>
	/// UI units the details text moves per unit of scroll input.
	/// </summary>
	private float DetailsScrollSpeed = 100;
	public ButtonHelper curSelectedButton;
	/// <summary>
	/// Index of the row that ShowDetails last reported. Page-up and page-down step 10 rows from it.
	/// </summary>
	public int curSelectedButtonNum;
	/// <summary>
	/// Row remembered for the FreeItems menu, so that reopening it selects the same item again.
	/// </summary>
	public int curSelectedChildFreeItems;
	/// <summary>
	/// False while MakeButtonsVisible rebuilds the FreeItems menu. ShowDetails calls made during
	/// the rebuild then cannot overwrite the remembered row.
	/// </summary>
	public bool setInitialSelectedChildFreeItems;
	/// <summary>
	/// Scrollbar value saved by CloseScrollingMenu for FreeItems and restored for mouse users. It
	/// starts at 1, the top of the list.
	/// </summary>
	public float scrollBarFreeItems;
	/// <summary>
	/// Number of rows offered for voting. The vote prompt lists #1 up to this number.
	/// </summary>
	public int twitchButtonNum;
	/// <summary>
	/// True while a vote runs. Presses on trait, reward and level-feeling rows are ignored until
	/// CountdownFinished clears it.
	/// </summary>
	public bool twitchCountdownOn;
	/// <summary>
	/// Stays true after a vote ends, so the next delay coroutine waits 3 seconds instead of 1. That
	/// coroutine then clears it.
	/// </summary>
	public bool twitchCountdownWasOn;
	/// <summary>
	/// True for the per-player copy of the menu, detected in Awake from the object name. That copy
	/// has the details scrollbar, control instructions and a fourth hint line, but not the
	/// pool-count lines.
	/// </summary>
	public bool isPersonal;
	/// <summary>
	/// Last agent shown in character select. The details scrollbar jumps back to the top only when
	/// the shown agent changes.
	/// </summary>
	private string previousButtonName;
	/// <summary>
	/// Seconds elapsed in the running vote. ScrollingMenuCoroutine compares it with
	/// twitchCountdownLimit, which OpenScrollingMenu copies from the session's vote duration.
	/// </summary>
	public float twitchCountdown;
	public int twitchCountdownLimit;
	/// <summary>
	/// True until one frame after opening, so the key press that opened the menu cannot also close
	/// it through the special-ability key.
	/// </summary>
	public bool justOpened;
	/// <summary>
	/// Sorted output of SortUnlocks. In the unlock-based modes, row i of buttonsData shows
	/// listUnlocks[i].
	/// </summary>
	private List<Unlock> listUnlocks = new List<Unlock>();
	/// <summary>
	/// Offered loadouts: slot 0 is always the re-roll entry, followed by up to five item unlocks.
	/// </summary>
	private List<Unlock> loadoutList = new List<Unlock>();
	/// <summary>
	/// The agent's traits that qualify for the current augmentation-booth mode, filled by one of
	/// the GetTraits methods before rows are built.
	/// </summary>
	public List<Unlock> customTraitList = new List<Unlock>();
	/// <summary>
	/// Choices made in this opening of the Traits, Rewards and LevelFeelings menus. Index i matches
	/// row i, and TraitOK reads smallTraitList so one trait is never offered on two rows at once.
	/// </summary>
	public List<Unlock> smallTraitList = new List<Unlock>();
	public List<InvItem> smallRewardList = new List<InvItem>();
	public List<string> smallLevelFeelingList = new List<string>();
	/// <summary>
	/// Set on the first Loadouts opening, so saved loadouts are loaded once. Later openings reuse
	/// loadoutList until a re-roll.
	/// </summary>
	public bool hasSetupLoadouts;
	/// <summary>
	/// Raised on the main menu script around SortUnlocks calls that sort loadouts.
	/// </summary>
	public bool loadingLoadouts;
	public NuggetSlot nuggetSlot;
	public MoneySlot moneySlot;
	/// <summary>
	/// Fewest active trait unlocks the player must keep in the pool. UpdateActiveCount recomputes
	/// it, and PushedButton refuses a removal at or below it.
	/// </summary>
	public int minTraits;
	/// <summary>
	/// Fewest active item unlocks the player must keep in the pool, handled the same way as
	/// minTraits.
	/// </summary>
	public int minRewards;
	/// <summary>
	/// Unlocked trait unlocks not marked notActive, as counted by UpdateActiveCount.
	/// </summary>
	public int activeTraitCount;
	public int activeRewardCount;
	/// <summary>
	/// Booth price multipliers applied to a trait's cost3: upgrade 75, remove 150, and random
	/// change 35 for positive or 75 for negative traits. The results are shown on rows and charged
	/// in PushedButton.
	/// </summary>
	public int upgradeTraitAdjust;
	public int removeTraitAdjust;
	public int changeTraitRandomAdjustPositiveTrait;
	public int changeTraitRandomAdjustNegativeTrait;
	/// <summary>
	/// Nugget price of re-rolling the loadouts.
	/// </summary>
	public int reRollCost;
	/// <summary>
	/// True while code sets the scroll position itself. ShowDetails then leaves scrollBar.value
	/// alone, so the scroll position set by code is not replaced by the centring formula.
	/// </summary>
	public bool refreshing;
	/// <summary>
	/// Set when a Setup method first marks an unlock as nowAvailable. OpenScrollingMenu then saves
	/// the unlock data once, after all rows are built.
	/// </summary>
	private bool needSave;
	/// <summary>
	/// Agent categories already matched by an earlier trait row in this opening. FindTrait leaves
	/// them out of its category search so later rows draw from other categories.
	/// </summary>
	public string usedCategory2;
	public string usedCategory3;
	/// <summary>
	/// Set once a row in this opening holds the randomly chosen attribute trait. The second row is
	/// then not forced to another attribute.
	/// </summary>
	public bool usedAttribute;

	/// <summary>
	/// Caches the game controller, resources and every child UI reference by fixed child names, and
	/// sets the layout and price constants. A missing required child makes GetComponent run on null
	/// and throw here. Only ScrollViewDetails and the scroller controller are looked up in a
	/// guarded way.
	/// </summary>
	private void Awake()
	{
		// Major variables:
		gc = GameController.gameController;
		gr = gc.gameResources;
		tr = transform;
		canvas = GetComponent<Canvas>();
		
		// Finding object references:
		titleText = tr.Find("ScrollingMenuTitle").GetComponent<Text>();
		scrollView = tr.Find("ScrollView").GetComponent<ScrollRect>();
		scrollViewNew = tr.Find("ScrollViewNew").GetComponent<ScrollRect>();
		if (tr.Find("ScrollViewDetails") != null)
		{
			scrollViewDetails = tr.Find("ScrollViewDetails").GetComponent<ScrollRect>();
		}
		content = scrollView.transform.Find("Content").gameObject;
		scrollBar = tr.Find("Scrollbar").GetComponent<Scrollbar>();
		// The per-player menu is recognised only by its object name containing Personal.
		if (name.Contains("Personal"))
		{
			isPersonal = true;
		}
		if (isPersonal)
		{
			// Only the per-player menu has these two objects. On the shared menu they stay null,
			// so code that touches them is reached only on personal menus or in CharacterSelect.
			scrollBarDetails = tr.Find("ScrollbarDetails").GetComponent<Scrollbar>();
			controlInstructions = tr.Find("ControlInstructions").gameObject;
		}
		// A vertical scrollbar value of 1 is the top here (the mouse wheel lowers it to scroll
		// down), so the first FreeItems opening starts at the top.
		scrollBarFreeItems = 1;
		details = tr.Find("Details").gameObject;
		detailsTitle = details.transform.Find("DetailsTitle").GetComponent<Text>();
		detailsText = details.transform.Find("DetailsText").GetComponent<Text>();
		detailsImage = details.transform.Find("DetailsImage").GetComponent<Image>();
		instructionText = tr.Find("InstructionText").transform;
		instructionTextMain = tr.Find("InstructionTextMain").GetComponent<Text>();
		instructionText1 = instructionText.Find("InstructionText1").GetComponent<Text>();
		instructionText2 = instructionText.Find("InstructionText2").GetComponent<Text>();
		instructionText3 = instructionText.Find("InstructionText3").GetComponent<Text>();
		instructionTextImage1 = instructionText.Find("InstructionTextImage1").GetComponent<Image>();
		instructionTextImage2 = instructionText.Find("InstructionTextImage2").GetComponent<Image>();
		instructionTextImage3 = instructionText.Find("InstructionTextImage3").GetComponent<Image>();
		instructionTextImage4 = instructionText.Find("InstructionTextImage4").GetComponent<Image>();
		if (isPersonal)
		{
			instructionText4 = instructionText.Find("InstructionText4").GetComponent<Text>();
			instructionTextImage5 = instructionText.Find("InstructionTextImage5").GetComponent<Image>();
		}
		else
		{
			// The shared menu has a second block of three hint lines, which UpdateActiveCount uses
			// for the pool counts.
			instructionTextB = tr.Find("InstructionTextB").transform;
			instructionTextB1 = instructionTextB.Find("InstructionText1").GetComponent<Text>();
			instructionTextB2 = instructionTextB.Find("InstructionText2").GetComponent<Text>();
			instructionTextB3 = instructionTextB.Find("InstructionText3").GetComponent<Text>();
		}
		// Best-fit sizing of the details text is turned off when the session language is schinese
		// or special character size fitting is on.
		if (gc.sessionDataBig.gameLanguage == "schinese" || gc.sessionDataBig.specialCharacterSizeFitting)
		{
			detailsText.resizeTextForBestFit = false;
		}
		
		// Some settings:
		instructionText2OriginalPosition = instructionText2.transform.localPosition;
		instructionTextImage2OriginalPosition = instructionTextImage2.transform.localPosition;
		nuggetSlot = tr.Find("NuggetSlot").GetComponent<NuggetSlot>();
		moneySlot = tr.Find("MoneySlot").GetComponent<MoneySlot>();
		yOffset = 46;
		numButtonsOnScreen = 12;
		canPressButtons = true;
		// These are only starting values. UpdateActiveCount recomputes both from the number of
		// unlocked traits and items when those menus open.
		minTraits = 12; // Default is 12 
		minRewards = 36; // Default is 36
		upgradeTraitAdjust = 75;
		removeTraitAdjust = 150;
		changeTraitRandomAdjustPositiveTrait = 35;
		changeTraitRandomAdjustNegativeTrait = 75;
		reRollCost = 5;
		// The empty catch swallows any exception from the lookup, leaving scrollerController null
		// when it is absent.
		try
		{
			// Scroller controller might not exist in Arcade
			scrollerController = tr.Find("ScrollerController").GetComponent<ScrollerController>();
			scrollerController.menuType = "ScrollingMenu";
		}
		catch {}

		// Setup button sprites:
		solidObjectButton = gr.gui[17];
		solidObjectButton2 = gr.gui[18];
		solidObjectButtonSelected = gr.gui[29];
		solidObjectButtonSelected2 = gr.gui[30];
		solidObjectButtonLocked = gr.gui[22];
		solidObjectButtonLocked2 = gr.gui[23];
		solidObjectButtonRed = gr.gui[27];
		solidObjectButtonRed2 = gr.gui[28];
		solidObjectButtonGrey = gr.gui[51];
		solidObjectButtonGrey2 = gr.gui[52];

		// Some extra edits:
		scrollViewNew.gameObject.SetActive(false);
		usingEfficientScroller = true; // Always true now, false will not work anymore
	}

	/// <summary>
	/// Clears justOpened one frame after opening, so input read in the opening frame is ignored by
	/// the special-ability close check in ScrollingMenuCoroutine.
	/// </summary>
	IEnumerator JustOpenedYield()
	{
		yield return null;
		justOpened = false;
	}

	/// <summary>
	/// Returns false when a trait would conflict with or be useless for this agent or the active
	/// challenges. The checks run in order: the unavailable flag, the client restriction, conflicts
	/// with held traits, weapon and follower limits, challenge conflicts, a map trait already held
	/// by any player, and an already-owned upgrade. The first failing test returns at once; passing
	/// all of them returns true.
	/// </summary>
	public bool CanHaveTrait(Unlock myUnlock)
	{
		if (myUnlock.unavailable)
		{
			return false;
		}
		// Traits flagged notOnClient are only offered to the server player.
		if (myUnlock.notOnClient && !gc.serverPlayer)
		{
			return false;
		}
		// Each of these pairs refuses a trait when the agent already holds the related trait named
		// in the second test.
		if (myUnlock.unlockName == "ChanceToKnockWeapons" && agent.statusEffects.hasTrait("KnockWeapons"))
		{
			return false;
		}
		if (myUnlock.unlockName == "KnockbackLess" && agent.statusEffects.hasTrait("KnockbackLess2"))
		{
			return false;
		}
		if (myUnlock.unlockName == "MoreFollowers" && agent.statusEffects.hasTrait("ZombieArmy"))
		{
			return false;
		}
		if (myUnlock.unlockName == "BloodyMess" && agent.statusEffects.hasTrait("CannibalizeRestoresHealth"))
		{
			return false;
		}
		// BloodyMess is also refused for zombified agents and when blood is turned off in the game
		// controller.
		if (myUnlock.unlockName == "BloodyMess" && agent.zombified)
		{
			return false;
		}
		if (myUnlock.unlockName == "BloodyMess" && !gc.bloodEnabled)
		{
			return false;
		}
		if (myUnlock.unlockName == "GenericAgentsAligned" && agent.statusEffects.hasTrait("EveryoneHatesZombie"))
		{
			return false;
		}
		if (myUnlock.unlockName == "RandomPeopleAligned" || myUnlock.unlockName == "RandomPeopleAligned2")
		{
			if (agent.statusEffects.hasTrait("EveryoneHatesZombie"))
			{
				return false;
			}
		}
		if (myUnlock.unlockName == "MafiaAligned" && agent.statusEffects.hasTrait("EveryoneHatesZombie"))
		{
			return false;
		}
		if (myUnlock.unlockName == "CannibalsNeutral" && agent.statusEffects.hasTrait("EveryoneHatesZombie"))
		{
			return false;
		}
		if (myUnlock.unlockName == "CannibalsNeutral" && agent.statusEffects.hasTrait("EveryoneHatesZombie"))
		{
			return false;
		}
		if (myUnlock.unlockName == "MoreSkillPoints" && agent.statusEffects.hasTrait("MoreSkillPoints2"))
		{
			return false;
		}
		// Gun-related traits are refused when the agent holds any of the three traits that block
		// weapons or guns.
		if (myUnlock.unlockName == "BigBullets" ||
		    myUnlock.unlockName == "MoreAmmoInDroppedWeapons" ||
		    myUnlock.unlockName == "MoreAmmoInDroppedWeapons2" ||
		    myUnlock.unlockName == "ReloadWeaponsNewLevel" ||
		    myUnlock.unlockName == "BulletsCauseFire" ||
		    myUnlock.unlockName == "BulletsPassThroughObjects" ||
		    myUnlock.unlockName == "BulletsDestroyOtherBullets")
		{
			if (agent.statusEffects.hasTrait("CantUseWeapons") ||
			    agent.statusEffects.hasTrait("CantUseWeapons2") ||
			    agent.statusEffects.hasTrait("CantUseGuns"))
			{
				return false;
			}
		}
		// Melee traits are refused only for the two weapon-blocking traits; CantUseGuns alone does
		// not block them.
		if (myUnlock.unlockName == "MeleeLastLonger" ||
		    myUnlock.unlockName == "MeleeHoldDeflectsBullets" ||
		    myUnlock.unlockName == "MeleeHoldDeflectsBullets2")
		{
			if (agent.statusEffects.hasTrait("CantUseWeapons") ||
			    agent.statusEffects.hasTrait("CantUseWeapons2"))
			{
				return false;
			}
		}
		// Follower traits are refused for a NoFollowers agent, unless one of the two
		// StartWithFollowers traits is also held.
		if (myUnlock.unlockName == "MoreFollowers" ||
		    myUnlock.unlockName == "FollowersExtraHealth" ||
		    myUnlock.unlockName == "MoreFollowersLessDamageToPlayer" ||
		    myUnlock.unlockName == "MoreFollowersCauseMoreDamage" ||
		    myUnlock.unlockName == "HealthItemsGiveFollowersExtraHealth" ||
		    myUnlock.unlockName == "MedicalProfessional" ||
		    myUnlock.unlockName == "MoreFollowers" ||
		    myUnlock.unlockName == "ZombieArmy")
		{
			if (agent.statusEffects.hasTrait("NoFollowers") && !agent.statusEffects.hasTrait("StartWithFollowers") && !agent.statusEffects.hasTrait("StartWithFollowers2"))
			{
				return false;
			}
		}
		// The arrest XP traits require the agent to hold TheLaw.
		if (myUnlock.unlockName == "LessArrestXPLoss" ||
		    myUnlock.unlockName == "NoArrestXPLoss")
		{
			if (!agent.statusEffects.hasTrait("TheLaw"))
			{
				return false;
			}
		}
		
		// Challenge-related
		if (myUnlock.unlockName == "HardToShoot")
		{
			// No Guns
			if (gc.challenges.Contains("NoGuns"))
			{
				return false;
			}
		}
		// Each challenge check reads gc.challenges by name and refuses a trait that the chosen
		// challenge makes pointless, such as gun traits under NoGuns.
		if (myUnlock.unlockName == "HardToShoot2")
		{
			// No Guns
			if (gc.challenges.Contains("NoGuns"))
			{
				return false;
			}
		}
		if (myUnlock.unlockName == "MeleeDestroysBullets" ||
		    myUnlock.unlockName == "MeleeDestroysBullets2")
		{
			// No Guns
			if (gc.challenges.Contains("NoGuns"))
			{
				return false;
			}
		}
		if (myUnlock.unlockName == "MeleeHoldDeflectsBullets" ||
		    myUnlock.unlockName == "MeleeHoldDeflectsBullets2")
		{
			// No Guns
			if (gc.challenges.Contains("NoGuns"))
			{
				return false;
			}
		}
		if (myUnlock.unlockName == "ReloadWeaponsNewLevel")
		{
			// No Guns
			if (gc.challenges.Contains("NoGuns"))
			{
				return false;
			}
		}
		if (myUnlock.unlockName == "BigBullets")
		{
			// No Guns
			if (gc.challenges.Contains("NoGuns"))
			{
				return false;
			}
		}
		if (myUnlock.unlockName == "BulletsCauseFire")
		{
			// No Guns
			if (gc.challenges.Contains("NoGuns"))
			{
				return false;
			}
		}
		if (myUnlock.unlockName == "BulletsPassThroughObjects")
		{
			// No Guns
			if (gc.challenges.Contains("NoGuns"))
			{
				return false;
			}
		}
		if (myUnlock.unlockName == "BulletsDestroyOtherBullets")
		{
			// No Guns
			if (gc.challenges.Contains("NoGuns"))
			{
				return false;
			}
		}
		if (myUnlock.unlockName == "MoreAmmoInDroppedWeapons")
		{
			// No Guns
			if (gc.challenges.Contains("NoGuns"))
			{
				return false;
			}
		}
		// Melee durability traits are refused under NoMelee here, and under
		// InfiniteMeleeDurability in the next check.
		if (myUnlock.unlockName == "MeleeLastLonger" ||
			myUnlock.unlockName == "MeleeLastLonger2")
		{
			// No Melee
			if (gc.challenges.Contains("NoMelee"))
			{
				return false;
			}
		}
		if (myUnlock.unlockName == "MeleeLastLonger" ||
			myUnlock.unlockName == "MeleeLastLonger2")
		{
			// Infinite Melee Durability
			if (gc.challenges.Contains("InfiniteMeleeDurability"))
			{
				return false;
			}
		}
		// Weapon-knocking traits are refused only when NoMelee and NoGuns are both on, since
		// either weapon kind alone still allows them.
		if (myUnlock.unlockName == "ChanceToKnockWeapons" ||
		    myUnlock.unlockName == "ChanceToKnockWeapons2")
		{
			// No Melee or Guns
			if (gc.challenges.Contains("NoMelee") && gc.challenges.Contains("NoGuns"))
			{
				return false;
			}
		}
		// The alignment traits are refused under the EveryoneHatesYou challenge.
		if (myUnlock.unlockName == "GenericAgentsAligned")
		{
			// Everyone Hates You(r)
			if (gc.challenges.Contains("EveryoneHatesYou"))
			{
				return false;
			}
		}
		if (myUnlock.unlockName == "MafiaAligned")
		{
			// Everyone Hates You(r)
			if (gc.challenges.Contains("EveryoneHatesYou"))
			{
				return false;
			}
		}
		if (myUnlock.unlockName == "CannibalsNeutral")
		{
			// Everyone Hates You(r)
			if (gc.challenges.Contains("EveryoneHatesYou"))
			{
				return false;
			}
		}
		// Outside online multiplayer, MapFilled is refused once any local player agent already
		// holds it, so it cannot be picked twice across local players.
		if (myUnlock.unlockName == "MapFilled" && !gc.multiplayerMode)
		{
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				if (gc.playerAgentList[i].statusEffects.hasTrait("MapFilled"))
				{
					return false;
				}
			}
		}
		
		// Trait upgrades
		if (myUnlock.upgrade != string.Empty && myUnlock.upgrade != null)
		{
			// A trait is refused when the agent already holds the trait named as its upgrade, so a
			// base trait is never offered on top of its own upgrade.
			for (int i = 0; i < agent.statusEffects.TraitList.Count; i++)
			{
				if (agent.statusEffects.TraitList[i].traitName == myUnlock.upgrade)
				{
					return false;
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Returns false when any trait the agent holds is listed in myUnlock.cancellations, meaning
	/// taking myUnlock would clash with something already owned. An agent with no traits always
	/// passes.
	/// </summary>
	public bool HasNoCancellations(Unlock myUnlock)
	{
		for (int i = 0; i < agent.statusEffects.TraitList.Count; i++)
		{
			if (myUnlock.cancellations.Contains(agent.statusEffects.TraitList[i].traitName))
			{
				return false;
			}
		}
		return true;
	}

    /// <summary>
    /// Rebuilds listUnlocks from myUnlockList in three groups: unlocked, purchasable (nowAvailable
    /// but locked) and still hidden, each sorted by Unlock's own ordering. As a side effect it
    /// marks a locked unlock nowAvailable once every prerequisite reports IsUnlocked under
    /// unlockType; nothing here clears that flag. For example, an item with prerequisites A and B
    /// becomes purchasable once both are unlocked.
    /// </summary>
    public void SortUnlocks(List<Unlock> myUnlockList, string unlockType)
    {
        // Cleared first so repeated openings do not stack entries.
        listUnlocks.Clear();
        List<Unlock> unlockedOnes = new List<Unlock>(); 
        List<Unlock> canBeUnlockedOnes = new List<Unlock>(); 
        List<Unlock> cantBeUnlockedOnes = new List<Unlock>(); 
        foreach (Unlock myUnlock in myUnlockList)
        {
            if (myUnlock.unlocked)
            {
                unlockedOnes.Add(myUnlock);
            }
        }
        foreach (Unlock myUnlock in myUnlockList)
        {
            bool requirementsMet = true;
            if (!myUnlock.unlocked)
            {
                // nowAvailable is sticky: once it is set, the prerequisites are not checked again.
                if (!myUnlock.nowAvailable)
                {
                    foreach (string myUnlockName in myUnlock.prerequisites)
                    {
                        if (!gc.unlocks.IsUnlocked(myUnlockName, unlockType))
                        {
                            requirementsMet = false;
                        }
                    }
                    if (requirementsMet)
                    {
                        myUnlock.nowAvailable = true;
                    }
                }
                if (myUnlock.nowAvailable)
                {
                    canBeUnlockedOnes.Add(myUnlock);
                }
            }
        }
        // Runs after the second loop, so unlocks promoted there land in the purchasable group and
        // not in this one.
        foreach (Unlock myUnlock in myUnlockList)
        {
            if (!myUnlock.nowAvailable && !myUnlock.unlocked)
            {
                cantBeUnlockedOnes.Add(myUnlock);
            }
        }
        unlockedOnes.Sort();
        canBeUnlockedOnes.Sort();
        cantBeUnlockedOnes.Sort();
        
        // Group order depends on the mode. Loadouts shows only unlocked entries. Items and
        // TraitUnlocks put purchasable ones first, then hidden ones, then owned ones. All other
        // modes list owned entries first.
        if (menuType == "Loadouts")
        {
            foreach (Unlock myUnlock in unlockedOnes)
            {
                listUnlocks.Add(myUnlock);
            }
        }
        else if (menuType == "Items" || menuType == "TraitUnlocks")
        {
            foreach (Unlock myUnlock in canBeUnlockedOnes)
            {
                listUnlocks.Add(myUnlock);
            }
            foreach (Unlock myUnlock in cantBeUnlockedOnes)
            {
                listUnlocks.Add(myUnlock);
            }
            foreach (Unlock myUnlock in unlockedOnes)
            {
                listUnlocks.Add(myUnlock);
            }
        }
        else
        {
            foreach (Unlock myUnlock in unlockedOnes)
            {
                listUnlocks.Add(myUnlock);
            }
            foreach (Unlock myUnlock in canBeUnlockedOnes)
            {
                listUnlocks.Add(myUnlock);
            }
            foreach (Unlock myUnlock in cantBeUnlockedOnes)
            {
                listUnlocks.Add(myUnlock);
            }
        }
        
        // For challenges a made-up ClearAll entry goes to the top, and CreateAMutator, if present,
        // moves to second place. The extra entry is why the Challenges case sets numButtons to the
        // list count plus 1.
        if (unlockType == "Challenge")
        {
            Unlock clearUnlock = new Unlock("ClearAll", "Challenge", true);
            listUnlocks.Insert(0, clearUnlock);
            // The loop stops at the first match right after moving it, so the shifted indices are
            // never read.
            for (int i = 0; i < listUnlocks.Count; i++)
	        {
                if (listUnlocks[i].unlockName == "CreateAMutator")
                {
                    Unlock foundMutator = listUnlocks[i];
                    listUnlocks.RemoveAt(i);
                    listUnlocks.Insert(1, foundMutator);
                    break;
                }
	        }
        }
    }

	/// <summary>
	/// Rebuilds the whole menu for the current menuType and agent. It positions the panel, sets the
	/// title and counters, and creates one ButtonData per row. It starts a vote when the mode and
	/// session settings call for one, then refreshes the scroller. PushedButton also re-runs it
	/// through Invoke after a trait pick while level-ups remain, so per-opening state such as the
	/// pick lists, vote counts, used categories and needSave is reset here.
	/// </summary>
	public void OpenScrollingMenu()
	{
		// Blocks the special-ability close key until JustOpenedYield clears the flag one frame
		// later.
		justOpened = true;
		scrollViewNew.gameObject.SetActive(true);
		StartCoroutine(JustOpenedYield());
		// Each per-player menu sits in one screen quadrant: players 1 and 3 at x -724, players 2
		// and 4 at x 428, with the top row at y 240 and the bottom row at y -292. Right-side
		// players get their control instructions moved left.
		if (isPersonal)
		{
			if (agent.isPlayer == 1)
			{
				tr.localPosition = new Vector2(-724, 240);
			}
			else if (agent.isPlayer == 2)
			{
				tr.localPosition = new Vector2(428, 240);
				controlInstructions.transform.localPosition = new Vector2(-417, controlInstructions.transform.localPosition.y);
			}
			else if (agent.isPlayer == 3)
			{
				tr.localPosition = new Vector2(-724, -292);
			}
			else if (agent.isPlayer == 4)
			{
				tr.localPosition = new Vector2(428, -292);
				controlInstructions.transform.localPosition = new Vector2(-417, controlInstructions.transform.localPosition.y);
			}
			controlInstructions.SetActive(false);
			// Keyboard users get a wider main instruction line than gamepad users (1100 against
			// 1040 units).
			if (agent.controllerType == "Keyboard")
			{
				instructionTextMain.rectTransform.localPosition = new Vector2(197.5f, instructionTextMain.rectTransform.localPosition.y);
				instructionTextMain.rectTransform.sizeDelta = new Vector2(1100, instructionTextMain.rectTransform.sizeDelta.y);
			}
			else
			{
				instructionTextMain.rectTransform.localPosition = new Vector2(180, instructionTextMain.rectTransform.localPosition.y);
				instructionTextMain.rectTransform.sizeDelta = new Vector2(1040, instructionTextMain.rectTransform.sizeDelta.y);
			}
		}
		
		// Cleared so ShowDetails shows trait details again. PushedButton sets it true once a
		// level-up trait has been taken.
		agent.addedEndLevelTrait = false;
		
		// Character select writes into the scrolling details view instead of the fixed panel. The
		// current target is blanked before detailsText is repointed, so no stale text is left
		// behind.
		if (menuType == "CharacterSelect")
		{
			detailsText.text = string.Empty;
			detailsText = tr.Find("ScrollViewDetails").transform.Find("DetailsText").GetComponent<Text>();
		}
		else
		{
			detailsText.text = string.Empty;
			detailsText = details.transform.Find("DetailsText").GetComponent<Text>();
		}
		// Item-based modes use a shorter details text box (473 high at y 1); the other modes use a
		// taller one (779 high at y -76).
		if (menuType == "Items" || menuType == "FreeItems" || menuType == "Loadouts")
		{
			detailsText.GetComponent<RectTransform>().sizeDelta = new Vector2(557.3f, 473);
			detailsText.GetComponent<RectTransform>().localPosition = new Vector2(0, 1);
		}
		else
		{
			detailsText.GetComponent<RectTransform>().sizeDelta = new Vector2(557.3f, 779);
			detailsText.GetComponent<RectTransform>().localPosition = new Vector2(0, -76);
		}
		if (!isPersonal)
		{
			instructionTextB1.text = string.Empty;
			instructionTextB2.text = string.Empty;
			instructionTextB3.text = string.Empty;
		}
		titleText.color = Color.white;
		// Each case sets the title, shows the nugget or money counter the mode needs, sets
		// numButtons and prepares the source list that the row loop below reads by index.
		switch (menuType)
		{
			case "Challenges":
				titleText.text = gc.nameDB.GetName("Challenges", "Interface");
				nuggetSlot.gameObject.SetActive(false);
				moneySlot.gameObject.SetActive(false);
				numButtons = gc.sessionDataBig.challengeUnlocks.Count + 1; // 1 is for Clear All
                SortUnlocks(gc.sessionDataBig.challengeUnlocks, "Challenge");
				break;
			case "Floors":
				titleText.text = gc.nameDB.GetName("Floors", "Interface");
				nuggetSlot.gameObject.SetActive(false);
				moneySlot.gameObject.SetActive(false);
				numButtons = Unlock.floorCount;
				break;
			case "Items":
				titleText.text = gc.nameDB.GetName("ItemUnlocks", "Interface");
				// In co-op or four-player mode the nugget slot appears on menus of players other
				// than player 1. In single player it appears and the global nugget display is
				// hidden; CloseScrollingMenu shows that display again.
				if ((!gc.coopMode && !gc.fourPlayerMode) || agent.isPlayer != 1)
				{
					nuggetSlot.gameObject.SetActive(true);
					if (!gc.coopMode && !gc.fourPlayerMode)
					{
						gc.nuggetDisplay.gameObject.SetActive(false);
					}
				}
				else
				{
					nuggetSlot.gameObject.SetActive(false);
				}
				moneySlot.gameObject.SetActive(false);
				numButtons = gc.sessionDataBig.itemUnlocks.Count;
                SortUnlocks(gc.sessionDataBig.itemUnlocks, "Item");
				break;
			case "FreeItems":
				titleText.text = gc.nameDB.GetName("ItemTeleporter", "Item");
				nuggetSlot.gameObject.SetActive(false);
				moneySlot.gameObject.SetActive(false);
				numButtons = gc.sessionDataBig.freeItemUnlocks.Count;
                SortUnlocks(gc.sessionDataBig.freeItemUnlocks, "Item");
				break;
			case "CharacterSelect":
				titleText.text = gc.nameDB.GetName("CharacterSelectScrolling", "Interface");
				nuggetSlot.gameObject.SetActive(false);
				moneySlot.gameObject.SetActive(false);
				numButtons = gc.mainGUI.characterSelectScript.slotAgentTypes.Count;
				scrollBarDetails.gameObject.SetActive(true);
				scrollBarDetails.value = 1;
				RectTransform rectTransform = detailsText.GetComponent<RectTransform>();
				rectTransform.anchoredPosition = new Vector2(0, MinDetailsScroll);
				controlInstructions.SetActive(true);
				break;
			case "Loadouts":
				// Co-op titles are wrapped in a colour tag per player (cyan, lime, magenta, orange
				// for players 1 to 4). The closing tag is added below, together with the player
				// suffix.
				if (gc.coopMode || gc.fourPlayerMode)
				{
					if (agent.isPlayer == 1)
					{
						titleText.text = "<color=cyan>";
					}
					else if (agent.isPlayer == 2)
					{
						titleText.text = "<color=lime>";
					}
					else if (agent.isPlayer == 3)
					{
						titleText.text = "<color=magenta>";
					}
					else if (agent.isPlayer == 4)
					{
						titleText.text = "<color=orange>";
					}
					titleText.text = titleText.text + gc.nameDB.GetName("Loadouts", "Interface") + " (" + gc.nameDB.GetName("Player" + agent.isPlayer, "Interface") + ")</color>";
				}
				else
				{
					titleText.text = gc.nameDB.GetName("Loadouts", "Interface");
				}
				if ((!gc.coopMode && !gc.fourPlayerMode) || agent.isPlayer != 1)
				{
					nuggetSlot.gameObject.SetActive(true);
					if (!gc.coopMode && !gc.fourPlayerMode)
					{
						gc.nuggetDisplay.gameObject.SetActive(false);
					}
				}
				else
				{
					nuggetSlot.gameObject.SetActive(false);
				}
				moneySlot.gameObject.SetActive(false);
				// Loadouts are loaded or drawn only on the first opening. After that the same
				// loadoutList is shown until a re-roll replaces it.
				if (!hasSetupLoadouts)
				{
					hasSetupLoadouts = true;
					RefreshLoadouts(false);
				}
				gc.mainGUI.scrollingMenuScript.loadingLoadouts = true;
                SortUnlocks(loadoutList, "Loadout");
				gc.mainGUI.scrollingMenuScript.loadingLoadouts = false;
				// Six rows: the re-roll entry plus the five item slots that RefreshLoadouts tries
				// to fill.
				numButtons = 6;
				break;
			case "TraitUnlocks":
				titleText.text = gc.nameDB.GetName("TraitUnlocks", "Interface");
				if ((!gc.coopMode && !gc.fourPlayerMode) || agent.isPlayer != 1)
				{
					nuggetSlot.gameObject.SetActive(true);
					if (!gc.coopMode && !gc.fourPlayerMode)
					{
						gc.nuggetDisplay.gameObject.SetActive(false);
					}
				}
				else
				{
					nuggetSlot.gameObject.SetActive(false);
				}
				moneySlot.gameObject.SetActive(false);
				numButtons = gc.sessionDataBig.traitUnlocks.Count;
                SortUnlocks(gc.sessionDataBig.traitUnlocks, "Trait");
				break;
			case "Traits":
				if (gc.coopMode)
				{
					if (agent.isPlayer == 1)
					{
						titleText.text = "<color=cyan>";
					}
					else if (agent.isPlayer == 2)
					{
						titleText.text = "<color=lime>";
					}
					else if (agent.isPlayer == 3)
					{
						titleText.text = "<color=magenta>";
					}
					else if (agent.isPlayer == 4)
					{
						titleText.text = "<color=orange>";
					}
				    titleText.text = titleText.text + gc.nameDB.GetName("TraitSelection", "Interface") + " (" + gc.nameDB.GetName("Player" + agent.isPlayer, "Interface") + ")</color>";
				}
				else
				{
					titleText.text = gc.nameDB.GetName("TraitSelection", "Interface");
				}
				nuggetSlot.gameObject.SetActive(false);
				moneySlot.gameObject.SetActive(false);
				// Number of level-up trait choices: 7 with MoreTraitChoices2, 5 with
				// MoreTraitChoices, otherwise 3.
				if (agent.statusEffects.hasTrait("MoreTraitChoices2"))
				{
					numButtons = 7;
				}
				else if (agent.statusEffects.hasTrait("MoreTraitChoices"))
				{
					numButtons = 5;
				}
				else
				{
					numButtons = 3;
				}
				break;
			case "Rewards":
				// Reward titles in co-op are cyan for player 1 and lime for any other player.
				if (gc.coopMode)
				{
					if (agent.isPlayer == 1)
					{
						titleText.text = "<color=cyan>";
					}
					else
					{
						titleText.text = "<color=lime>";
					}
				    titleText.text = titleText.text + gc.nameDB.GetName("RewardSelection", "Interface") + " (" + gc.nameDB.GetName("Player" + agent.isPlayer, "Interface") + ")</color>";
				}
				else
				{
					titleText.text = gc.nameDB.GetName("RewardSelection", "Interface");
				}
				nuggetSlot.gameObject.SetActive(false);
				moneySlot.gameObject.SetActive(false);
				numButtons = 4;
				break;
			case "Achievements":
				titleText.text = gc.nameDB.GetName("Achievements", "Interface");
				nuggetSlot.gameObject.SetActive(false);
				moneySlot.gameObject.SetActive(false);
				numButtons = Unlock.achievementCount;
				break;
			case "LevelFeelings":
				titleText.text = gc.nameDB.GetName("LevelFeelings", "Interface");
				nuggetSlot.gameObject.SetActive(false);
				moneySlot.gameObject.SetActive(false);
				numButtons = 3;
				break;
			// The three augmentation-booth modes start the money display and fill customTraitList
			// from the agent's traits before sizing the menu from it.
			case "UpgradeTrait":
				titleText.text = gc.nameDB.GetName("UpgradeTrait", "Interface");
				nuggetSlot.gameObject.SetActive(false);
				moneySlot.gameObject.SetActive(true);
				moneySlot.RealStart();
				GetTraitsUpgradeTrait();
				numButtons = customTraitList.Count;
				break;
			case "RemoveTrait":
				titleText.text = gc.nameDB.GetName("RemoveTrait", "Interface");
				nuggetSlot.gameObject.SetActive(false);
				moneySlot.gameObject.SetActive(true);
				moneySlot.RealStart();
				GetTraitsRemoveTrait();
				numButtons = customTraitList.Count;
				break;
			case "ChangeTraitRandom":
				titleText.text = gc.nameDB.GetName("ChangeTraitRandom", "Interface");
				nuggetSlot.gameObject.SetActive(false);
				moneySlot.gameObject.SetActive(true);
				moneySlot.RealStart();
				GetTraitsChangeTraitRandom();
				numButtons = customTraitList.Count;
				break;
			// Modes with no case here get 24 rows.
			default:
				numButtons = 24;
				break;
		}
		// The scrollbar is shown only when the rows overflow the 12 visible slots.
		if (numButtons <= numButtonsOnScreen)
		{
			scrollBar.gameObject.SetActive(false);
		}
		else
		{
			scrollBar.gameObject.SetActive(true);
		}
		foreach (ButtonData myButtonData in buttonsData)
		{
			if (myButtonData != null)
			{
				myButtonData.isActive = false;
			}
			myButtonData.scrollingHighlighted = false;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.scrollingHighlighted4 = false;
			myButtonData.highlightedSprite = solidObjectButton;
			myButtonData.interactable = true;
		}
		buttonsData.Clear();
		detailsTitle.text = string.Empty;
		detailsText.text = string.Empty;
		detailsImage.gameObject.SetActive(false);
		SetInstructionText();
		// Vote settings and the per-opening pick state are reset for the new list.
		twitchCountdownLimit = gc.sessionDataBig.twitchVoteDuration;
		twitchButtonNum = 0;
		usedCategory2 = string.Empty;
		usedCategory3 = string.Empty;
		usedAttribute = false;

		// Twenty tally slots give five per player for up to four players, matching the +5, +10 and
		// +15 offsets that RefreshButtonText reads.
		gc.twitchFunctions.voteCount = new int[20];
		timeOnMenu = 0;
		canPressButtons = true;
		// Mouse users need the canvas to catch clicks. For gamepad users raycasts are blocked off,
		// so the mouse pointer does not act on rows.
		if (agent.controllerType == "Keyboard")
		{
			GetComponent<CanvasGroup>().blocksRaycasts = true;
		}
		else
		{
			GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
		needSave = false;
		smallTraitList.Clear();
		smallRewardList.Clear();
		smallLevelFeelingList.Clear();
		float ypos = -(yOffset / 2);
		// Content height is the row count times the row height; for example, 30 rows give 30 * 46
		// = 1380 units.
		totalSize = numButtons * yOffset;

		// Set content size:
		RectTransform content_rt = content.GetComponent<RectTransform>();
		content_rt.sizeDelta = new Vector2(content_rt.rect.width, totalSize);
		// Its body after the first yield runs a frame later, once the loop below has filled
		// buttonsData.
		StartCoroutine(MakeButtonsVisible());

		// Seeds Unity's random generator from the level seed, the skill level before pending
		// level-ups, and the player number, so rebuilding the menu for the same pending level-up
		// offers the same traits. Example: seed 1000, skill level 6 with 2 level-ups pending,
		// player 1 gives 1000 + 4 + 1 = 1005.
		if (menuType == "Traits")
		{
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + (gc.sessionData.skillLevel[agent.isPlayer] - agent.skillPoints.levelsGained) + agent.isPlayer);
		}

		// Kept apart from count: it grows on every pass, failed ones included, so a failed
		// FindTrait call moves on to the next trait number instead of repeating the same lookup.
		int traitCount = 0;
		for (var count = 0; count < numButtons; count++)
		{
			ButtonData myButtonData = new ButtonData();
			myButtonData.isActive = true;
			myButtonData.mainGUI = agent.mainGUI;
			myButtonData.worldSpaceGUI = agent.worldSpaceGUI;
			myButtonData.scrollingMenu = this;
			myButtonData.canvas = canvas;
			myButtonData.hasCanvas = true;
			myButtonData.resizeTextForBestFit = true;
			// The row's index in buttonsData; PushedButton and RefreshButtonText look rows up by
			// this number.
			myButtonData.scrollingButtonNum = count;
			myButtonData.agent = agent;
			myButtonData.scrollingButtonUnlock = null;
			myButtonData.scrollingButtonItem = null;
			myButtonData.scrollingButtonTrait = null;
			myButtonData.scrollingButtonAgentName = string.Empty;
			myButtonData.scrollingButtonLevelFeeling = string.Empty;
			myButtonData.canvasGroupAlpha = 1;
			myButtonData.menuType = "ScrollingMenu";
			buttonsData.Add(myButtonData);
			ypos = ypos - yOffset;

			// The unlock-based modes read row data by position from listUnlocks, customTraitList
			// or a session list, so numButtons must not exceed the length of that list.
			if (menuType == "Challenges")
			{
				SetupChallenges(myButtonData, listUnlocks[count]);
			}
			else if (menuType == "Floors")
			{
				myButtonData.scrollingButtonType = gc.sessionDataBig.floorUnlocks[count].unlockName;
				myButtonData.buttonText = gc.nameDB.GetName(gc.sessionDataBig.floorUnlocks[count].unlockName + "Name", "Interface");
				myButtonData.scrollingButtonUnlock = gc.sessionDataBig.floorUnlocks[count];
				if (!gc.sessionDataBig.floorUnlocks[count].unlocked)
				{
					myButtonData.scrollingHighlighted3 = true;
					myButtonData.highlightedSprite = solidObjectButtonRed;
					myButtonData.interactable = true;
				}
				myButtonData.highlightedSprite = solidObjectButton;
				myButtonData.interactable = true;
			}
			else if (menuType == "Achievements")
			{
				myButtonData.scrollingButtonType = gc.sessionDataBig.achievementUnlocks[count].unlockName;
				myButtonData.buttonText = gc.nameDB.GetName(gc.sessionDataBig.achievementUnlocks[count].unlockName, "Unlock");
				myButtonData.scrollingButtonUnlock = gc.sessionDataBig.achievementUnlocks[count];
				if (!gc.sessionDataBig.achievementUnlocks[count].unlocked)
				{
					myButtonData.interactable = false;
				}
				myButtonData.highlightedSprite = solidObjectButton;
				myButtonData.interactable = true;
			}
			else if (menuType == "Items")
			{
				SetupItemUnlocks(myButtonData, listUnlocks[count]);
			}
			else if (menuType == "FreeItems")
			{
				SetupFreeItems(myButtonData, listUnlocks[count]);
			}
			else if (menuType == "CharacterSelect")
			{
				SetupCharacterSelect(myButtonData, gc.mainGUI.characterSelectScript.slotAgentTypes[count]);
			}
			else if (menuType == "Loadouts")
			{
				SetupLoadouts(myButtonData, listUnlocks[count]);
			}
			else if (menuType == "TraitUnlocks")
			{
				SetupTraitUnlocks(myButtonData, listUnlocks[count]);
			}
			else if (menuType == "Traits")
			{
				Unlock myUnlock = FindTrait(traitCount);
				// When no trait can be found, the slot is dropped: count steps back so the loop
				// retries this index with a smaller numButtons. Example: with 3 rows and the third
				// lookup failing, numButtons becomes 2 and the loop ends.
				if (myUnlock == null)
				{
					numButtons--;
					count--;
					buttonsData.Remove(myButtonData);
					myButtonData.isActive = false;
					ypos += yOffset;
					// With no trait to offer at all, the pending level-ups are cleared and play
					// moves on: to the level-feeling vote or the next level in single player, or
					// to closing the personal menu in co-op.
					if (numButtons == 0)
					{
						agent.skillPoints.levelsGained = 0;
						// The empty catch ignores any exception from updating the session's
						// per-player level-up count.
						try
						{
							if (agent == gc.playerAgent)
							{
								gc.sessionData.levelsGained[gc.playerAgent.isPlayer] = 0;
							}
							else
							{
								gc.sessionData.levelsGained[agent.isPlayer]--;
							}
						}
						catch {}
						if (!gc.coopMode && !gc.fourPlayerMode)
						{
							// A level-feeling vote is offered only when the next level has a
							// feeling, feeling votes are on, no feeling is chosen yet,
							// NoLevelFeelings is off, not every feeling is cancelled, this is the
							// server and a feeling can be drawn. Otherwise the next level starts
							// after a delay.
							bool showingLevelFeelings = false;
							if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling(false))
							{
								if (gc.sessionDataBig.twitchOn || gc.twitchMode)
								{
									if (gc.sessionDataBig.twitchLevelFeelings || gc.twitchMode)
									{
										if (gc.sessionData.nextLevelFeeling == string.Empty || gc.sessionData.nextLevelFeeling == null)
										{
											if (!gc.challenges.Contains("NoLevelFeelings") && !gc.levelFeelingsScript.CanceledAllLevelFeelings() && gc.serverPlayer && gc.levelFeelingsScript.GetLevelFeeling() != string.Empty)
											{
												StartCoroutine(ShowMenuDelay("LevelFeelings", gc.playerAgent));
												showingLevelFeelings = true;
											}
										}
									}
								}
							}
							if (!showingLevelFeelings)
							{
								StartCoroutine(NextLevelDelay());
							}
						}
						else if (gc.coopMode || gc.fourPlayerMode)
						{
							StartCoroutine(PersonalMenuDelay());
						}
					}
				}
				else
				{
					// smallTraitList[count] is the trait just added, because each failed pass
					// removed its row and rewound count, keeping list index and row index equal.
					smallTraitList.Add(myUnlock);
					myButtonData.scrollingButtonType = smallTraitList[count].unlockName;
					// Each row offered for voting adds one more number to the vote prompt.
					if (gc.sessionDataBig.twitchOn && gc.sessionDataBig.twitchTraits)
					{
						twitchButtonNum++;
					}
					// The label is built after scrollingButtonType is set, because it reads the
					// trait just stored at this index.
					RefreshButtonText(count, myButtonData);
					myButtonData.scrollingButtonUnlock = smallTraitList[count];
				}
				myButtonData.highlightedSprite = solidObjectButton;
				myButtonData.interactable = true;
			}
			else if (menuType == "Rewards")
			{
				string rewardItem = gc.quests.GetRewardItem(false); // Found reward will be added to the list
				// The reward name may be swapped by the player's inventory before the item is
				// built. An empty result drops the row the same way a missing trait does.
				rewardItem = gc.playerAgent.inventory.SwapWeaponTypes(rewardItem);
				if (rewardItem == string.Empty || rewardItem == null)
				{
					numButtons--;
					count--;
					buttonsData.Remove(myButtonData);
					myButtonData.isActive = false;
					ypos += yOffset;
				}
				else
				{
					InvItem newItem = new InvItem();
					newItem.invItemName = rewardItem;
					newItem.SetupDetails(false);
					// The granted stack is the item's rewardCount, read after SetupDetails has
					// filled in the item's details.
					newItem.invItemCount = newItem.rewardCount;
					smallRewardList.Add(newItem);
					myButtonData.scrollingButtonType = smallRewardList[count].invItemName;
					if (gc.sessionDataBig.twitchOn && gc.sessionDataBig.twitchRewards)
					{
						twitchButtonNum++;
					}
					RefreshButtonText(count, myButtonData);
					myButtonData.scrollingButtonItem = smallRewardList[count];
				}
				myButtonData.highlightedSprite = solidObjectButton;
				myButtonData.interactable = true;
			}
			else if (menuType == "LevelFeelings")
			{
				string levelFeeling = gc.levelFeelingsScript.GetLevelFeeling(); // Found level feeling will be added to the list
				// An empty level feeling drops the row and retries the index, as for traits and
				// rewards.
				if (levelFeeling == string.Empty || levelFeeling == null)
				{
					numButtons--;
					count--;
					buttonsData.Remove(myButtonData);
					myButtonData.isActive = false;
					ypos += yOffset;
				}
				else
				{
					smallLevelFeelingList.Add(levelFeeling);
					myButtonData.scrollingButtonType = levelFeeling;
					if (gc.sessionDataBig.twitchOn && gc.sessionDataBig.twitchLevelFeelings)
					{
						twitchButtonNum++;
					}
					RefreshButtonText(count, myButtonData);
					myButtonData.scrollingButtonLevelFeeling = smallLevelFeelingList[count];
				}
				myButtonData.highlightedSprite = solidObjectButton;
				myButtonData.interactable = true;
			}
			else if (menuType == "UpgradeTrait")
			{
				// The three booth modes style each row from customTraitList, in the order the
				// GetTraits method built it.
				SetupUpgradeTraits(myButtonData, customTraitList[count]);
			}
			else if (menuType == "RemoveTrait")
			{
				SetupRemoveTraits(myButtonData, customTraitList[count]);
			}
			else if (menuType == "ChangeTraitRandom")
			{
				SetupChangeTraitsRandom(myButtonData, customTraitList[count]);
			}
			traitCount++;
		}

		// Votes start for Traits, Rewards and LevelFeelings when the session has voting on for
		// that menu, or for any of the three in twitchMode.
		bool doTwitchCicle = false;
		if (gc.twitchMode)
		{
			if (menuType == "Traits" || menuType == "Rewards" || menuType == "LevelFeelings")
			{
				doTwitchCicle = true;
			}
		}
		if ((((menuType == "Traits" && gc.sessionDataBig.twitchTraits) || (menuType == "Rewards" && gc.sessionDataBig.twitchRewards) || (menuType == "LevelFeelings" && gc.sessionDataBig.twitchLevelFeelings)) && gc.sessionDataBig.twitchOn) || doTwitchCicle)
		{
			twitchCountdownOn = true;
			twitchCountdownWasOn = true;
			twitchCountdown = 0;
			if (menuType == "LevelFeelings")
			{
				agent.objectMult.SendChatAnnouncement("WaitingForTwitchVoteDisasters");
			}
			else if (menuType == "Traits")
			{
				agent.objectMult.SendChatAnnouncement("WaitingForTwitchVoteTraits");
			}
			// NewVote receives the final row count, after any dropped rows.
			gc.twitchFunctions.NewVote(numButtons);
		}
		if (needSave) //  For refreshing Item and Trait unlocks
		{
			gc.unlocks.SaveUnlockData(true);
		}
		// Gamepad users start on the first row whenever there is one.
		if (agent.controllerType == "Gamepad" && buttonsData.Count > 0)
		{
			agent.mainGUI.curSelectedChild = 0;
		}
		scrollBar.value = 1f;
		// Builds the on-screen prompt as yellow numbers separated by white commas; three rows give
		// #1, #2, #3 followed by an ellipsis after the localized vote label.
		if (twitchButtonNum > 0)
		{
			gc.twitchFunctions.twitchVoteText.text = gc.nameDB.GetName("TwitchVote", "Interface") + "<color=yellow> ";
			for (int i = 0; i < twitchButtonNum; i++)
			{
				gc.twitchFunctions.twitchVoteText.text = gc.twitchFunctions.twitchVoteText.text + "#" + (i + 1);
				if (i != twitchButtonNum - 1)
				{
					gc.twitchFunctions.twitchVoteText.text = gc.twitchFunctions.twitchVoteText.text + "</color><color=white>, </color><color=yellow>";
				}
			}
			gc.twitchFunctions.twitchVoteText.text = gc.twitchFunctions.twitchVoteText.text + "</color>...";
			string voteString = string.Empty;
			// The chat message numbers the options with a five-per-player offset, so player 2's
			// first option is #6. A player tag is added only for trait votes in co-op or
			// four-player mode.
			voteString = voteString + "/me *** " + gc.nameDB.GetName("TwitchVoteChat", "Interface");
			if (gc.coopMode || gc.fourPlayerMode)
			{
				if (menuType == "Traits")
				{
					voteString = voteString + " (" + gc.nameDB.GetName("PlayerMarker" + agent.isPlayer, "Interface") + ")";
				}
			}
			voteString = voteString + ":  ";
			if (menuType == "Traits")
			{
				for (int i = 0; i < smallTraitList.Count; i++)
				{
					voteString = voteString + "#" + (i + 1 + (agent.isPlayer - 1) * 5) + " - " + gc.nameDB.GetName(smallTraitList[i].unlockName, "StatusEffect");
					if (i != smallTraitList.Count - 1)
					{
						voteString = voteString + " | ";
					}
				}
			}
			else if (menuType == "Rewards")
			{
				for (int i = 0; i < smallRewardList.Count; i++)
				{
					voteString = voteString + "#" + (i + 1 + (agent.isPlayer - 1) * 5) + " - " + gc.nameDB.GetName(smallRewardList[i].invItemName, "Item");
					if (i != smallRewardList.Count - 1)
					{
						voteString = voteString + " | ";
					}
				}
			}
			else if (menuType == "LevelFeelings")
			{
				for (int i = 0; i < smallLevelFeelingList.Count; i++)
				{
					voteString = voteString + "#" + (i + 1 + (agent.isPlayer - 1) * 5) + " - " + gc.nameDB.GetName("LevelFeeling" + smallLevelFeelingList[i] + "_Name", "Interface");
					if (i != smallLevelFeelingList.Count - 1)
					{
						voteString = voteString + " | ";
					}
				}
			}
			voteString = voteString + " ***";
			gc.twitchFunctions.CreateVoteText(voteString);
		}

		// Hands the finished buttonsData to the scroller; the empty catch covers a missing
		// scroller controller. refreshing stays true until MakeButtonsVisible clears it after its
		// second frame.
		try
		{
			// Scroller controller might not exist in Arcade
			refreshing = true;
			scrollerController.RefreshMenuData(true);
			scrollBar.value = 1f;
			if (usingEfficientScroller)
			{
				if (agent.controllerType == "Gamepad" && buttonsData.Count > 0)
				{
					agent.mainGUI.curSelectedChild = 0;
				}
			}
		}
		catch {}
	}

	/// <summary>
	/// Finishes showing the rows over the next two frames. The first yield lets OpenScrollingMenu
	/// finish filling buttonsData; the second lets the scroller build cell views before a gamepad
	/// selection is taken from them. For FreeItems it restores the remembered row and scroll
	/// position, and only then turns remembering back on.
	/// </summary>
	public IEnumerator MakeButtonsVisible()
	{	
		// Stops ShowDetails from overwriting the remembered FreeItems row while the rebuild
		// selects rows.
		if (menuType == "FreeItems")
		{
			setInitialSelectedChildFreeItems = false;
		}
		yield return null;
		foreach (var buttonData in buttonsData)
		{
			buttonData.canvasGroupAlpha = 1;
		}
		try
		{
			scrollerController.RefreshMenuData(true);
		}
		catch {}
		scrollBar.value = 1f;
		if (menuType == "FreeItems")
		{
			agent.mainGUI.curSelectedChild = curSelectedChildFreeItems;
			if (agent.controllerType == "Gamepad")
			{
				// Centres a gamepad selection. yOffset cancels out, leaving 1 - (row - 5) /
				// (numButtons - 11) for 12 visible rows. With 40 rows and row 20 that is 1 - 15/29
				// ≈ 0.48; rows near the top give values above 1, which the Scrollbar clamps to 1.
				scrollBar.value = 1f - yOffset / ((numButtons - numButtonsOnScreen + 1) * yOffset) * (curSelectedChildFreeItems - (numButtonsOnScreen / 2 - 1));
			}
			else
			{
				// Mouse users get back the exact scrollbar value that CloseScrollingMenu saved.
				scrollBar.value = scrollBarFreeItems;
			}
			curSelectedButtonNum = curSelectedChildFreeItems;
		}
		// The second frame gives the scroller time to lay out cells before StartCellViewIndex is
		// read.
		yield return null;
		scrollBar.value = 1f;
		// First visible cell index. Gamepad selection goes to that cell view's Selectable, and
		// curSelectedChild is reset to 0.
		int myPos = scrollerController.myScroller.StartCellViewIndex;
		if (agent.controllerType == "Gamepad" && buttonsData.Count > 0)
		{
			agent.mainGUI.curSelected = scrollerController.myScroller.GetCellViewAtDataIndex(myPos).GetComponent<Selectable>();
			agent.mainGUI.curSelectedChild = 0;
		}
		if (menuType == "FreeItems")
		{
			agent.mainGUI.curSelectedChild = curSelectedChildFreeItems;
			if (agent.controllerType == "Gamepad")
			{
				scrollBar.value = 1f - yOffset / ((numButtons - numButtonsOnScreen + 1) * yOffset) * (curSelectedChildFreeItems - (numButtonsOnScreen / 2 - 1));
				try
				{
					agent.mainGUI.curSelected = scrollerController.myScroller.GetCellViewAtDataIndex(curSelectedChildFreeItems).GetComponent<Selectable>();
				}
				catch
				{
					Debug.LogError("FreeItems Selection Error");
				}
			}
			else
			{
				scrollBar.value = scrollBarFreeItems;
			}
			curSelectedButtonNum = curSelectedChildFreeItems;
			// From here on ShowDetails may update the remembered FreeItems row again.
			setInitialSelectedChildFreeItems = true;
		}
		refreshing = false;
	}

	/// <summary>
	/// Turns a level into a trait cost. Levels up to 3 use tier table 1, 4 to 6 table 2, 7 to 9
	/// table 3, 10 to 12 table 4, and above 12 table 5. The named random table returns a tier as
	/// text, which FindRealTraitCost maps to a cost. Example: level 8 reads TraitTier3; if that
	/// yields 4, the cost is 7.
	/// </summary>
	public int FindTraitTier(int myLevel)
	{
		int myNum = 1;
		if (myLevel > 12)
		{
			myNum = 5;
		}
		else if (myLevel > 9)
		{
			myNum = 4;
		}
		else if (myLevel > 6)
		{
			myNum = 3;
		}
		else if (myLevel > 3)
		{
			myNum = 2;
		}
		myNum = int.Parse(gc.rnd.RandomSelect("TraitTier" + myNum, "Others"));
		int realNum = FindRealTraitCost(myNum);
		return realNum;
	}
	
	/// <summary>
	/// Maps tiers 1 to 5 onto trait costs 2, 3, 5, 7 and 10; any other tier falls back to 2.
	/// </summary>
	public int FindRealTraitCost(int traitTier)
	{
		int realNum = 2;
		switch (traitTier)
		{
			case 1:
				realNum = 2;
				break;
			case 2:
				realNum = 3;
				break;
			case 3:
				realNum = 5;
				break;
			case 4:
				realNum = 7;
				break;
			case 5:
				realNum = 10;
				break;
		}
		return realNum;
	}

	/// <summary>
	/// Picks one trait for level-up row traitNum, or returns null when nothing fits. On every third
	/// level, row 0 prefers a trait tied to the special ability, a held leading trait or an
	/// upgrade; row 1 offers an attribute unless row 0 did; later rows draw normal traits. On other
	/// levels rows 0 and 1 draw from the agent's categories, and later rows take queued new traits
	/// or traits outside those categories. Empty stages fall through to broader searches, and the
	/// final pick avoids traits already shown this run for up to 30 draws.
	/// </summary>
	public Unlock FindTrait(int traitNum)
	{
		Unlock foundUnlock = null;
		int tries = 0;
		int myCount = 0;
		// Refreshes the agent's three categories before they are read.
		agent.FindCategories(); // Find categories
		string myCategory1 = agent.category1;
		string myCategory2 = agent.category2;
		string myCategory3 = agent.category3;
		// Categories already used by an earlier row in this opening are blanked, steering this row
		// toward the remaining ones.
		if (usedCategory2 == myCategory2 || usedCategory3 == myCategory2)
		{
			myCategory2 = string.Empty;
		}
		if (usedCategory2 == myCategory3 || usedCategory3 == myCategory3)
		{
			myCategory3 = string.Empty;
		}
		int myLevel = gc.sessionData.skillLevel[agent.isPlayer];
		// The level this pending level-up belongs to: skill level minus pending level-ups, plus
		// one. Example: skill level 7 with 2 pending gives 6, the older of the two.
		int myLevelSkillGains = myLevel - (agent.skillPoints.levelsGained) + 1;
		Debug.Log("CATEGORIES: " + agent + "(" + myLevelSkillGains + ") - " + myCategory1 + " - " + myCategory2 + " - " + myCategory3);

		// Check if attribute trait should be used
		bool isAttributeTrait = false; // 0th trait is special ability based
		// Every third such level (3, 6, 9, ...) takes the attribute path below.
		if (myLevelSkillGains % 3 == 0)
		{
			isAttributeTrait = true;
		}
		int myCost = 0;
		if (isAttributeTrait)
		{
			// Do your futile attempt at priority list first
			List<string> priorityListAttributes = new List<string>();
			// An attribute trait is a candidate while its stat mod is below 3. Accuracy is also
			// left out under NoGuns or when the agent cannot use weapons or guns.
			if (agent.accuracyStatMod < 3 && !gc.challenges.Contains("NoGuns") && !agent.statusEffects.hasTrait("CantUseWeapons") && !agent.statusEffects.hasTrait("CantUseWeapons2") && !agent.statusEffects.hasTrait("CantUseGuns"))
			{
				priorityListAttributes.Add("AccuracyTrait");
			}
			if (agent.strengthStatMod < 3)
			{
				priorityListAttributes.Add("StrengthTrait");
			}
			if (agent.enduranceStatMod < 3)
			{
				priorityListAttributes.Add("EnduranceTrait");
			}
			if (agent.speedStatMod < 3)
			{
				priorityListAttributes.Add("SpeedTrait");
			}
			Debug.Log("TRAITNUM (Special): " + traitNum);
			if (traitNum == 0)
			{
				// Row 0 uses character traits only when the agent has a special ability and the
				// NewCharacterEveryLevel challenge is off.
				if (agent.specialAbility != string.Empty && agent.specialAbility != null && !gc.challenges.Contains("NewCharacterEveryLevel") )
				{
					// Character Traits
					string mySpecialAbility = agent.specialAbility;
					bool traitsFound = false;
					List<Unlock> validTraitList = new List<Unlock>();
					// Up to two draws of a cost tier. Each collects traits whose cost3 matches and
					// that either list this special ability first or follow a trait the agent
					// holds. Agents with superSpecialAbility get none of these.
					do
					{
						validTraitList.Clear();
						myCost = 0;
						myCost = FindTraitTier(myLevelSkillGains);
						// Traits exclusive to character, or a leading trait
						for (int i = 0; i < gc.sessionDataBig.unlocks.Count; i++)
						{
							Unlock myTrait = gc.sessionDataBig.unlocks[i];
							if (myTrait.specialAbilities.Count != 0 && myTrait.cost3 == myCost)
							{
								if (myTrait.specialAbilities[0] == mySpecialAbility &&
								    !agent.oma.superSpecialAbility &&
								    TraitOK(myTrait))
								{
									validTraitList.Add(myTrait);
									traitsFound = true;
								}
							}
							if (myTrait.leadingTraits.Count > 0 && myTrait.cost3 == myCost)
							{
								// A trait led by several held traits is added once per match,
								// which makes it more likely in the random pick.
								for (int j = 0; j < myTrait.leadingTraits.Count; j++)
								{
									string myLeading = myTrait.leadingTraits[j];
									if (agent.statusEffects.hasTrait(myLeading) &&
									    !agent.oma.superSpecialAbility &&
									    TraitOK(myTrait))
									{
										validTraitList.Add(myTrait);
										traitsFound = true;
									}	
								}
							}	
						}
						tries++;
					} while (tries < 2 && validTraitList.Count == 0);

					// In case there is no character traits, there is still a small chance that an extension tree trait was started ealy
					bool theTraitIsNotAttribute = false;
					// With a 33% chance when no character trait was found, this looks for upgrades
					// of held traits that have no special ability, marking the result as not an
					// attribute.
					if (validTraitList.Count == 0 && gc.percentChance(33))
					{
						tries = 0;
						do
						{
							validTraitList.Clear();
							myCost = 0;
							if (tries < 10)
							{
								myCost = FindRealTraitCost(int.Parse(gc.rnd.RandomSelect("TraitTierSpecial", "Others")));
							}
							else
							{
								myCost = FindTraitTier(myLevelSkillGains);
							}
							for (int i = 0; i < agent.statusEffects.TraitList.Count; i++)
							{
								Unlock myTrait = gc.unlocks.GetUnlock(agent.statusEffects.TraitList[i].traitName, "Trait");
								if (myTrait != null && myTrait.specialAbilities.Count == 0)
								{
									if (myTrait.upgrade != string.Empty && myTrait.upgrade != null)
									{
										Unlock myUpgradeTrait = gc.unlocks.GetUnlock(myTrait.upgrade, "Trait");

										if (myUpgradeTrait != null)
										{
											if (TraitOK(myUpgradeTrait))
											{
												validTraitList.Add(myUpgradeTrait);
												theTraitIsNotAttribute = true;
											}
										}
									}
								}
							}
							tries++;
						} while (tries < 500 && validTraitList.Count == 0);
					}

					// Attributes second
					string chosenAttribute = string.Empty;
					bool selectedAttributeExists = false;
					// If nothing is found yet, the randomly chosen priority attribute fills the
					// slot. chosenAttribute is kept either way, so usedAttribute can be set if
					// that attribute ends up picked.
					if (priorityListAttributes.Count > 0)
					{
						chosenAttribute = priorityListAttributes[UnityEngine.Random.Range(0, priorityListAttributes.Count)];
						if (validTraitList.Count == 0)
						{
							for (int i = 0; i < gc.sessionDataBig.unlocks.Count; i++)
							{
								Unlock myUnlock = gc.sessionDataBig.unlocks[i];
								if (myUnlock.unlockName == chosenAttribute)
								{
									validTraitList.Add(myUnlock);
									selectedAttributeExists = true;
									break;
								}
							}
						}
					}

					// Last hope - normal traits
					if (validTraitList.Count == 0)
					{
						// Broadest category search on this path: normal traits in the agent's
						// categories whose cost3 is at most the drawn cost, so cheaper traits also
						// qualify.
						tries = 0;
						do
						{
							validTraitList.Clear();
							myCost = 0;
							if (tries < 10)
							{
								myCost = FindRealTraitCost(int.Parse(gc.rnd.RandomSelect("TraitTierSpecial", "Others")));
							}
							else
							{
								myCost = FindTraitTier(myLevelSkillGains);
							}
							for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
							{
								Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
								if (myTrait.specialAbilities.Count == 0 && myTrait.cost3 <= myCost)
								{
									if (TraitOK(myTrait))
									{
										if (myTrait.categories.Contains(myCategory1) ||
										    myTrait.categories.Contains(myCategory2) ||
										    myTrait.categories.Contains(myCategory3))
										{
											validTraitList.Add(myTrait);
										}
									}
								}
							}
							tries++;
						} while (tries < 500 && validTraitList.Count == 0);
					}
					
					// Cheaper costs
					if (validTraitList.Count < 3 && !selectedAttributeExists && !traitsFound && !theTraitIsNotAttribute)
					{
						// Fewer than three candidates, with no attribute, character trait or
						// upgrade chosen, widens the search to any normal trait at exactly one
						// drawn cost. tries carries over from earlier stages, so the special tier
						// table may no longer be used here.
						do
						{
							validTraitList.Clear();
							myCost = 0;
							if (tries < 10)
							{
								myCost = FindRealTraitCost(int.Parse(gc.rnd.RandomSelect("TraitTierSpecial", "Others")));
							}
							else
							{
								myCost = FindTraitTier(myLevelSkillGains);
							}
							for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
							{
								Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
								if (myTrait.specialAbilities.Count == 0 && myTrait.cost3 == myCost)
								{
									if (TraitOK(myTrait))
									{
										validTraitList.Add(myTrait);
									}
								}
							}
							tries++;
						} while (tries < 500 && validTraitList.Count == 0);
					}	
					// Still empty: keep drawing level-based costs for up to 500 tries in total.
					if (validTraitList.Count == 0)
					{
						// Nothing found around this cost, try the remaining possibilities
						do
						{
							validTraitList.Clear();
							myCost = FindTraitTier(myLevelSkillGains);
							for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
							{
								Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
								if (myTrait.specialAbilities.Count == 0 && myTrait.cost3 == myCost)
								{
									if (TraitOK(myTrait))
									{
										validTraitList.Add(myTrait);
									}
								}
							}
							tries++;
						} while (tries < 500 && validTraitList.Count == 0);
					}
					// Last resort: every normal trait that passes TraitOK, whatever its cost or
					// category.
					if (validTraitList.Count == 0)
					{
						do
						{
							validTraitList.Clear();
							for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
							{
								Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
								if (myTrait.specialAbilities.Count == 0)
								{
									if (TraitOK(myTrait))
									{
										validTraitList.Add(myTrait);
									}
								}
							}
							tries++;
						} while (tries < 500 && validTraitList.Count == 0);
					}

					// Draws at random until a trait passes TraitOK and has not been shown to this
					// player this run; from the 30th draw any trait that passes TraitOK is
					// accepted. Example: with five candidates all shown before, the first passing
					// draw at or after 30 is taken. A pick is discarded as null once the draw
					// count reaches 500.
					if (validTraitList.Count > 0)
					{
						do
                        {
                            foundUnlock = validTraitList[UnityEngine.Random.Range(0, validTraitList.Count)];
                            myCount++;
                            if (TraitOK(foundUnlock))
                            {
                                if (myCount >= 30 || !gc.sessionData.shownTraits[agent.isPlayer].Contains(foundUnlock.unlockName))
                                {
                                    break;
                                }
                            }
                        } while (myCount < 500);
                        if (myCount >= 500)
                        {
                            Debug.Log("1: tries >= 500: " + foundUnlock.unlockName);
                            foundUnlock = null;
                        }
                    }
                    if (foundUnlock != null)
                    {
                        Debug.Log("1: " + foundUnlock.unlockName);
						// Marks that this opening already offered the chosen attribute, so row 1
						// does not add another.
						if (foundUnlock.unlockName == chosenAttribute)
						{
							usedAttribute = true;
						}
                    }
                    else
                    {
                        Debug.Log("1: Trait null " + myCost);
                    }
				}
				else
				{
					// Attributes first
					List<Unlock> validTraitList = new List<Unlock>();
                    bool theTraitIsNotAttribute = false;
					// Without a usable special ability, row 0 first has a 33% chance to offer an
					// upgrade of a held trait, then an attribute, then category traits at an exact
					// cost.
					if (gc.percentChance(33))
					{
						tries = 0;
						do
						{
							validTraitList.Clear();
							myCost = 0;
							if (tries < 10)
							{
								myCost = FindRealTraitCost(int.Parse(gc.rnd.RandomSelect("TraitTierSpecial", "Others")));
							}
							else
							{
								myCost = FindTraitTier(myLevelSkillGains);
							}
							for (int i = 0; i < agent.statusEffects.TraitList.Count; i++)
							{
								Unlock myTrait = gc.unlocks.GetUnlock(agent.statusEffects.TraitList[i].traitName, "Trait");
								if (myTrait != null && myTrait.specialAbilities.Count == 0)
								{
									if (myTrait.upgrade != string.Empty && myTrait.upgrade != null)
									{
										Unlock myUpgradeTrait = gc.unlocks.GetUnlock(myTrait.upgrade, "Trait");

										if (myUpgradeTrait != null)
										{
											if (TraitOK(myUpgradeTrait))
											{
												validTraitList.Add(myUpgradeTrait);
												theTraitIsNotAttribute = true;
											}
										}
									}
								}
							}
							tries++;
						} while (tries < 500 && validTraitList.Count == 0);
					}

					string chosenAttribute = string.Empty;
					bool selectedAttributeExists = false;
					if (priorityListAttributes.Count > 0)
					{
						chosenAttribute = priorityListAttributes[UnityEngine.Random.Range(0, priorityListAttributes.Count)];
						if (validTraitList.Count == 0)
						{
							for (int i = 0; i < gc.sessionDataBig.unlocks.Count; i++)
							{
								Unlock myUnlock = gc.sessionDataBig.unlocks[i];
								if (myUnlock.unlockName == chosenAttribute)
								{
									validTraitList.Add(myUnlock);
									selectedAttributeExists = true;
									break;
								}
							}
						}
					}

					// Category traits here need an exact cost3 match, unlike the at-most match in
					// the special-ability branch.
					if (validTraitList.Count == 0)
					{
						do
						{
							validTraitList.Clear();
							myCost = 0;
							if (tries < 10)
							{
								myCost = FindRealTraitCost(int.Parse(gc.rnd.RandomSelect("TraitTierSpecial", "Others")));
							}
							else
							{
								myCost = FindTraitTier(myLevelSkillGains);
							}
							for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
							{
								Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
								if (myTrait.specialAbilities.Count == 0 && myTrait.cost3 == myCost)
								{
									if (TraitOK(myTrait))
									{
										if (myTrait.categories.Contains(myCategory1) ||
										    myTrait.categories.Contains(myCategory2) ||
										    myTrait.categories.Contains(myCategory3))
										{
											validTraitList.Add(myTrait);
										}
									}
								}
							}
							tries++;
						} while (tries < 500 && validTraitList.Count == 0);
					}
					// Cheaper costs
					if (validTraitList.Count < 3 && !selectedAttributeExists && !theTraitIsNotAttribute)
					{
						do
						{
							validTraitList.Clear();
							myCost = 0;
							if (tries < 10)
							{
								myCost = FindRealTraitCost(int.Parse(gc.rnd.RandomSelect("TraitTierSpecial", "Others")));
							}
							else
							{
								myCost = FindTraitTier(myLevelSkillGains);
							}
							for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
							{
								Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
								if (myTrait.specialAbilities.Count == 0 && myTrait.cost3 == myCost)
								{
									if (TraitOK(myTrait))
									{
										validTraitList.Add(myTrait);
									}
								}
							}
							tries++;
						} while (tries < 500 && validTraitList.Count == 0);
					}		
					if (validTraitList.Count == 0)
					{
						// Nothing found around this cost, try the remaining possibilities
						do
						{
							validTraitList.Clear();
							myCost = FindTraitTier(myLevelSkillGains);
							for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
							{
								Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
								if (myTrait.specialAbilities.Count == 0 && myTrait.cost3 == myCost)
								{
									if (TraitOK(myTrait))
									{
										validTraitList.Add(myTrait);
									}
								}
							}
							tries++;
						} while (tries < 500 && validTraitList.Count == 0);
					}
					if (validTraitList.Count == 0)
					{
						do
						{
							validTraitList.Clear();
							for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
							{
								Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
								if (myTrait.specialAbilities.Count == 0)
								{
									if (TraitOK(myTrait))
									{
										validTraitList.Add(myTrait);
									}
								}
							}
							tries++;
						} while (tries < 500 && validTraitList.Count == 0);
					}

					if (validTraitList.Count > 0)
					{
						do
						{
							foundUnlock = validTraitList[UnityEngine.Random.Range(0, validTraitList.Count)];
							myCount++;
							if (TraitOK(foundUnlock))
							{
								if (myCount >= 30 || !gc.sessionData.shownTraits[agent.isPlayer].Contains(foundUnlock.unlockName))
								{
									break;
								}
							}
						} while (myCount < 500);
						if (myCount >= 500)
						{
							Debug.Log("2: tries >= 500: " + foundUnlock.unlockName);
							foundUnlock = null;
						}
					}
					if (foundUnlock != null)
                    {
                        Debug.Log("2: " + foundUnlock.unlockName);
						if (foundUnlock.unlockName == chosenAttribute)
						{
							usedAttribute = true;
						}
                    }
                    else
                    {
                        Debug.Log("2: Trait null " + myCost);
                    }
                }
			}
			else if (traitNum == 1 && priorityListAttributes.Count > 0 && !usedAttribute)
			{
				// Row 1 on an attribute level is a random priority attribute, unless row 0 already
				// gave one; it is looked up by name in the full unlock list.
				string chosenAttribute = priorityListAttributes[UnityEngine.Random.Range(0, priorityListAttributes.Count)];
				for (int i = 0; i < gc.sessionDataBig.unlocks.Count; i++)
				{
					Unlock myUnlock = gc.sessionDataBig.unlocks[i];
					if (myUnlock.unlockName == chosenAttribute)
					{
						foundUnlock = myUnlock;
						break;
					}
				}
				if (foundUnlock != null)
				{
					Debug.Log("3: " + foundUnlock.unlockName);
				}
				else
				{
					Debug.Log("3: Trait null " + myCost);
				}
			}
			else
			{
				// Normal traits second
				List<Unlock> validTraitList = new List<Unlock>();
				// Later rows on attribute levels take any normal trait at one drawn cost, falling
				// back to any normal trait at all.
				do
				{
					validTraitList.Clear();
					myCost = 0;
					if (tries < 10)
					{
						myCost = FindRealTraitCost(int.Parse(gc.rnd.RandomSelect("TraitTierSpecial", "Others")));
					}
					else
					{
						myCost = FindTraitTier(myLevelSkillGains);
					}
					for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
					{
						Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
						if (myTrait.specialAbilities.Count == 0 && myTrait.cost3 == myCost)
						{
							if (TraitOK(myTrait))
							{
								validTraitList.Add(myTrait);
							}
						}
					}
					tries++;
				} while (tries < 500 && validTraitList.Count == 0);
				
				if (validTraitList.Count == 0)
				{
					// Nothing found around this cost, try the remaining possibilities
					do
					{
						validTraitList.Clear();
						for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
						{
							Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
							if (myTrait.specialAbilities.Count == 0)
							{
								if (TraitOK(myTrait))
								{
									validTraitList.Add(myTrait);
								}
							}
						}
						tries++;
					} while (tries < 500 && validTraitList.Count == 0);
				}

				if (validTraitList.Count > 0)
				{
					do
					{
						foundUnlock = validTraitList[UnityEngine.Random.Range(0, validTraitList.Count)];
						myCount++;
						if (TraitOK(foundUnlock))
						{
							if (myCount >= 30 || !gc.sessionData.shownTraits[agent.isPlayer].Contains(foundUnlock.unlockName))
							{
								break;
							}
						}
					} while (myCount < 500);
					if (myCount >= 500)
					{
						Debug.Log("4: tries >= 500: " + foundUnlock.unlockName);
						foundUnlock = null;
					}
				}
				if (foundUnlock != null)
				{
					Debug.Log("4: " + foundUnlock.unlockName);
				}
				else
				{
					Debug.Log("4: Trait null " + myCost);
				}
			}
		}
		else
		{
			// On non-attribute levels, row 0 draws from the first two categories, row 1 from all
			// three, and later rows from the new-trait queue or from outside the categories.
			Debug.Log("TRAITNUM (Normal): " + traitNum);
			List<Unlock> validTraitList = new List<Unlock>();
			// Row 0 needs a level-based cost match and category 1 or 2.
			if (traitNum == 0)
			{
				// Normal traits first
				do
				{
					validTraitList.Clear();
					myCost = FindTraitTier(myLevelSkillGains);
					for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
					{	
						Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
						if (myTrait.specialAbilities.Count == 0 && myTrait.cost3 == myCost)
						{
							if (TraitOK(myTrait))
							{
								if (myTrait.categories.Contains(myCategory1) ||
								    myTrait.categories.Contains(myCategory2))
								{
									validTraitList.Add(myTrait);
								}
							}
						}
					}
					tries++;
				} while (tries < 500 && validTraitList.Count == 0);
				// With fewer than three category matches, row 0 drops the category filter and
				// draws any normal trait at one cost.
				if (validTraitList.Count < 3) {
					do {
						validTraitList.Clear();
						myCost = FindTraitTier(myLevelSkillGains);
						for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++) {
							Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
							if (myTrait.specialAbilities.Count == 0 && myTrait.cost3 == myCost) {
								if (TraitOK(myTrait)) {
									validTraitList.Add(myTrait);
								}
							}
						}
						tries++;
					} while (tries < 500 && validTraitList.Count == 0);
				}
				if (validTraitList.Count == 0)
				{
					do
					{
						validTraitList.Clear();
						for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
						{
							Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
							if (myTrait.specialAbilities.Count == 0)
							{
								if (TraitOK(myTrait))
								{
									validTraitList.Add(myTrait);
								}
							}
						}
						tries++;
					} while (tries < 500 && validTraitList.Count == 0);
				}

				if (validTraitList.Count > 0)
				{
					do
					{
						foundUnlock = validTraitList[UnityEngine.Random.Range(0, validTraitList.Count)];
						myCount++;
						if (TraitOK(foundUnlock))
						{
							if (myCount >= 30 || !gc.sessionData.shownTraits[agent.isPlayer].Contains(foundUnlock.unlockName))
							{
								break;
							}
						}
					} while (myCount < 500);
					if (myCount >= 500)
					{
						Debug.Log("5: tries >= 500: " + foundUnlock.unlockName);
						foundUnlock = null;
					}
				}
				if (foundUnlock != null)
				{
					Debug.Log("5: " + foundUnlock.unlockName);
				}
				else
				{
					Debug.Log("5: Trait null");
				}
			}
			else if (traitNum == 1)
			{
				// Normal traits second
				do
				{
					validTraitList.Clear();
					myCost = FindTraitTier(myLevelSkillGains);
					for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
					{	
						Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
						if (myTrait.specialAbilities.Count == 0 && myTrait.cost3 == myCost)
						{
							if (TraitOK(myTrait))
							{
								if (myTrait.categories.Contains(myCategory1) ||
								    myTrait.categories.Contains(myCategory2) ||
								    myTrait.categories.Contains(myCategory3))
								{
									validTraitList.Add(myTrait);
								}
							}
						}
					}
					tries++;
				} while (tries < 500 && validTraitList.Count == 0);
				// Row 1 drops the category filter only when no category trait was found at all.
				if (validTraitList.Count == 0) {
					do {
						validTraitList.Clear();
						myCost = FindTraitTier(myLevelSkillGains);
						for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++) {
							Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
							if (myTrait.specialAbilities.Count == 0 && myTrait.cost3 == myCost) {
								if (TraitOK(myTrait)) {
									validTraitList.Add(myTrait);
								}
							}
						}
						tries++;
					} while (tries < 500 && validTraitList.Count == 0);
				}
				if (validTraitList.Count == 0)
				{
					do
					{
						validTraitList.Clear();
						for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
						{
							Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
							if (myTrait.specialAbilities.Count == 0)
							{
								if (TraitOK(myTrait))
								{
									validTraitList.Add(myTrait);
								}
							}
						}
						tries++;
					} while (tries < 500 && validTraitList.Count == 0);
				}

				if (validTraitList.Count > 0)
				{
					do
					{
						foundUnlock = validTraitList[UnityEngine.Random.Range(0, validTraitList.Count)];
						myCount++;
						if (TraitOK(foundUnlock))
						{
							if (myCount >= 30 || !gc.sessionData.shownTraits[agent.isPlayer].Contains(foundUnlock.unlockName))
							{
								break;
							}
						}
					} while (myCount < 500);
					if (myCount >= 500)
					{
						Debug.Log("6: tries >= 500: " + foundUnlock.unlockName);
						foundUnlock = null;
					}
				}
				if (foundUnlock != null)
				{
					Debug.Log("6: " + foundUnlock.unlockName);
				}
				else
				{
					Debug.Log("6: Trait null " + myCost);
				}
			}
			else
			{
				// Set when a queued trait is taken, which skips the out-of-category search below.
				bool end = false;
				// Rows 2 and up first try newTraitQueue in order. The first trait the agent lacks
				// and may have is taken and removed from the queue. A queued trait marked
				// notActive is removed instead, and this row falls through to the search below.
				if (gc.sessionDataBig.newTraitQueue.Count > 0)
				{
					for (int i = 0; i < gc.sessionDataBig.newTraitQueue.Count; i++)
					{
						Unlock traitToTry = gc.unlocks.GetUnlock(gc.sessionDataBig.newTraitQueue[i], "Trait");
						if (!agent.statusEffects.hasTrait(traitToTry.unlockName) && CanHaveTrait(traitToTry))
						{
							if (traitToTry.notActive) // Remove trait if it was made inactive
							{
								gc.sessionDataBig.newTraitQueue.RemoveAt(i);
								break;
							}
							foundUnlock = traitToTry;
							gc.sessionDataBig.newTraitQueue.RemoveAt(i);
							end = true;
							break;
						}
					}
					// A queued trait that fails TraitOK, for example because another row already
					// shows it, is dropped for this row after it has already left the queue.
					if (foundUnlock != null)
					{
						if (!TraitOK(foundUnlock))
						{
							foundUnlock = null;
							end = false;
						}
					}
					if (foundUnlock != null)
                    {
                        Debug.Log("7: " + foundUnlock.unlockName);
                    }
                    else
                    {
                        Debug.Log("7: Trait null " + myCost);
                    }
				}
				// Otherwise the row looks for traits sharing none of the agent's categories, first
				// at one level-based cost, then at any cost.
				if (!end)
				{
					// Finally get a trait that doesn't belong to our categories
					do
	                {
						validTraitList.Clear();
						myCost = FindTraitTier(myLevelSkillGains);
						for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
						{	
							Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
							if (myTrait.specialAbilities.Count == 0 && myTrait.cost3 == myCost)
							{
								if (TraitOK(myTrait))
								{
									if (!myTrait.categories.Contains(myCategory1) &&
									    !myTrait.categories.Contains(myCategory2) &&
									    !myTrait.categories.Contains(myCategory3))
									{
										// We found it!
										validTraitList.Add(myTrait);
									}
								}
							}
						}
						tries++;
					} while (tries < 500 && validTraitList.Count == 0);

					if (validTraitList.Count == 0)
					{
						do
						{
							validTraitList.Clear();
							myCost = FindTraitTier(myLevelSkillGains);
							for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
							{	
								Unlock myTrait = gc.sessionDataBig.traitUnlocks[i];
								if (myTrait.specialAbilities.Count == 0)
								{
									if (TraitOK(myTrait))
									{
										if (!myTrait.categories.Contains(myCategory1) &&
										    !myTrait.categories.Contains(myCategory2) &&
										    !myTrait.categories.Contains(myCategory3))
										{
											// We found it!
											validTraitList.Add(myTrait);
										}
									}
								}
							}
							tries++;
						} while (tries < 500 && validTraitList.Count == 0);
					}

					if (validTraitList.Count > 0)
					{
						do
						{
							foundUnlock = validTraitList[UnityEngine.Random.Range(0, validTraitList.Count)];
							myCount++;
							if (TraitOK(foundUnlock))
							{
								if (myCount >= 30 || !gc.sessionData.shownTraits[agent.isPlayer].Contains(foundUnlock.unlockName))
								{
									break;
								}
							}
						} while (myCount < 500);
						if (myCount >= 500)
						{
							Debug.Log("8: tries >= 500: " + foundUnlock.unlockName);
							foundUnlock = null;
						}
					}
					if (foundUnlock != null)
                    {
                        Debug.Log("8: " + foundUnlock.unlockName);
                    }
                    else
                    {
                        Debug.Log("8: Trait null " + myCost);
                    }
				}
			}
		}
        // Records which of categories 2 and 3 this pick used, and adds it to this player's
        // shownTraits. The four attribute traits are left out of shownTraits, so they may be
        // offered again.
        if (foundUnlock != null)
        {
			if (foundUnlock.categories.Contains(myCategory2))
			{
				usedCategory2 = myCategory2;
			}
			if (foundUnlock.categories.Contains(myCategory3))
			{
				usedCategory3 = myCategory3;
			}
            if (foundUnlock.unlockName != "AccuracyTrait" && foundUnlock.unlockName != "SpeedTrait" &&
                foundUnlock.unlockName != "EnduranceTrait" && foundUnlock.unlockName != "StrengthTrait")
            {
                if (!gc.sessionData.shownTraits[agent.isPlayer].Contains(foundUnlock.unlockName))
                {
                    gc.sessionData.shownTraits[agent.isPlayer].Add(foundUnlock.unlockName);
                }
            }
        }
		return foundUnlock;
	}

	/// <summary>
	/// Decides whether a trait may fill a row in this opening. It is refused if another row already
	/// has it, the agent owns it or its upgrade, or CanHaveTrait rejects it. Outside daily runs it
	/// must also be unlocked and not notActive. A trait flagged unavailable skips both the unlocked
	/// test and the CanHaveTrait test outside daily runs.
	/// </summary>
	public bool TraitOK(Unlock myTrait)
	{
		bool alreadyHaveDueToLoop = false;
		for (int j = 0; j < smallTraitList.Count; j++)
		{
			if (smallTraitList[j].unlockName == myTrait.unlockName)
			{
				alreadyHaveDueToLoop = true;
			}
		}

		// Daily runs ignore whether the trait is unlocked or active in the player's pool.
		if (gc.sessionDataBig.dailyRun)
		{
			if (alreadyHaveDueToLoop || agent.statusEffects.hasTrait(myTrait.unlockName) || !CanHaveTrait(myTrait) || agent.statusEffects.hasTrait(myTrait.upgrade))
			{
				return false;
			}
			return true;
		}
		
		if (alreadyHaveDueToLoop || agent.statusEffects.hasTrait(myTrait.unlockName) || ((!myTrait.unlocked && !myTrait.unavailable) || myTrait.notActive || (!CanHaveTrait(myTrait) && !myTrait.unavailable) || agent.statusEffects.hasTrait(myTrait.upgrade)))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Styles one challenge row. Locked challenges get the red sprite and scrollingHighlighted3.
	/// Unlocked ones are shown selected when gc.challenges already contains them, and plain
	/// otherwise.
	/// </summary>
	public void SetupChallenges(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		myButtonData.buttonText = gc.unlocks.GetChallengeName(myUnlock.unlockName);
		myButtonData.scrollingButtonUnlock = myUnlock;
		if (!myUnlock.unlocked)
		{
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else
		{
			if (gc.challenges.Contains(myButtonData.scrollingButtonType))
			{
				myButtonData.scrollingHighlighted = true;
				myButtonData.highlightedSprite = solidObjectButtonSelected;
			}
			else
			{
				myButtonData.scrollingHighlighted = false;
				myButtonData.scrollingHighlighted2 = false;
				myButtonData.scrollingHighlighted3 = false;
				myButtonData.scrollingHighlighted4 = false;
				myButtonData.highlightedSprite = solidObjectButton;
				myButtonData.interactable = true;
			}
		}
	}

	/// <summary>
	/// Rechecks prerequisites for an item not yet available, marking it nowAvailable and setting
	/// needSave once they are met. Then it styles the row: unmet prerequisites show ????? in red,
	/// buyable items show name and price on the locked sprite, and owned items show the name, with
	/// scrollingHighlighted4 when they are out of the pool.
	/// </summary>
	public void SetupItemUnlocks(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		bool requirementsMet = true;
		if (!myUnlock.nowAvailable)
		{
			foreach (string myUnlockName in myUnlock.prerequisites)
			{
				if (!gc.unlocks.IsUnlocked(myUnlockName, "Item"))
				{
					requirementsMet = false;
				}
			}
			if (requirementsMet)
			{
				myUnlock.nowAvailable = true;
				needSave = true;
			}
		}
		// requirementsMet stays true for unlocks already marked nowAvailable, since their
		// prerequisites are not rechecked.
		if (!requirementsMet)
		{
			myButtonData.buttonText = "?????";
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else if (!myUnlock.unlocked)
		{
			myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item") + " - $" + myUnlock.cost;
			myButtonData.scrollingHighlighted2 = true;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.scrollingHighlighted4 = false;
			myButtonData.highlightedSprite = solidObjectButtonLocked;
			myButtonData.interactable = true;
		}
		else
		{
			myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item");
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			if (myUnlock.notActive)
			{
				myButtonData.scrollingHighlighted4 = true;
			}
			else
			{
				myButtonData.scrollingHighlighted4 = false;
			}
			myButtonData.highlightedSprite = solidObjectButton;
			myButtonData.interactable = true;
		}
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// Same prerequisite handling as SetupItemUnlocks, but with no price: an available item that is
	/// not unlocked shows its name on the red sprite.
	/// </summary>
	public void SetupFreeItems(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		bool requirementsMet = true;
		if (!myUnlock.nowAvailable)
		{
			foreach (string myUnlockName in myUnlock.prerequisites)
			{
				if (!gc.unlocks.IsUnlocked(myUnlockName, "Item"))
				{
					requirementsMet = false;
				}
			}
			if (requirementsMet)
			{
				myUnlock.nowAvailable = true;
				needSave = true;
			}
		}
		if (!requirementsMet)
		{
			myButtonData.buttonText = "?????";
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else if (!myUnlock.unlocked)
		{
			myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item");
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else
		{
			myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item");
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.scrollingHighlighted4 = false;
			myButtonData.highlightedSprite = solidObjectButton;
			myButtonData.interactable = true;
		}
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// Character rows carry the agent type name instead of an unlock, which sends ShowDetails to
	/// the agent-stats branch.
	/// </summary>
	public void SetupCharacterSelect(ButtonData myButtonData, string agentName)
	{
		myButtonData.scrollingButtonType = agentName;
		myButtonData.buttonText = gc.nameDB.GetName(agentName, "Agent");
		myButtonData.scrollingHighlighted2 = false;
		myButtonData.scrollingHighlighted3 = false;
		myButtonData.scrollingHighlighted4 = false;
		myButtonData.highlightedSprite = solidObjectButton;
		myButtonData.interactable = true;
		myButtonData.scrollingButtonUnlock = null;
		myButtonData.scrollingButtonAgentName = agentName;
	}

	/// <summary>
	/// Trait version of SetupItemUnlocks: names come from the StatusEffect table and prerequisites
	/// are checked as Trait unlocks.
	/// </summary>
	public void SetupTraitUnlocks(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		bool requirementsMet = true;
		if (!myUnlock.nowAvailable)
		{
			foreach (string myUnlockName in myUnlock.prerequisites)
			{
				if (!gc.unlocks.IsUnlocked(myUnlockName, "Trait"))
				{
					requirementsMet = false;
				}
			}
			if (requirementsMet)
			{
				myUnlock.nowAvailable = true;
				needSave = true;
			}
		}
		if (!requirementsMet)
		{
			myButtonData.buttonText = "?????";
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else if (!myUnlock.unlocked)
		{
			myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect") + " - $" + myUnlock.cost;
			myButtonData.scrollingHighlighted2 = true;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.scrollingHighlighted4 = false;
			myButtonData.highlightedSprite = solidObjectButtonLocked;
			myButtonData.interactable = true;
		}
		else
		{
			myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect");
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			if (myUnlock.notActive)
			{
				myButtonData.scrollingHighlighted4 = true;
			}
			else
			{
				myButtonData.scrollingHighlighted4 = false;
			}
			myButtonData.highlightedSprite = solidObjectButton;
			myButtonData.interactable = true;
		}
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// Styles a loadout row. Items already chosen for this player (in loadouts1 to loadouts4 by
	/// player number) are shown selected; the others plain. The re-roll row shows reRollCost as its
	/// price, and item rows show cost2.
	/// </summary>
	public void SetupLoadouts(ButtonData myButtonData, Unlock myUnlock)
	{
		// Setup unlocked item names:
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		bool requirementsMet = true;
		if (!myUnlock.nowAvailable)
		{
			foreach (string myUnlockName in myUnlock.prerequisites)
			{
				if (!gc.unlocks.IsUnlocked(myUnlockName, "Loadout"))
				{
					requirementsMet = false;
				}
			}
			if (requirementsMet)
			{
				myUnlock.nowAvailable = true;
				needSave = true;
			}
		}
		// Picks this player's chosen-loadout list by player number and tests whether this item is
		// in it.
		if ((agent.isPlayer == 1 && gc.sessionDataBig.loadouts1.Contains(myButtonData.scrollingButtonType)) ||
		    (agent.isPlayer == 2 && gc.sessionDataBig.loadouts2.Contains(myButtonData.scrollingButtonType)) ||
		    (agent.isPlayer == 3 && gc.sessionDataBig.loadouts3.Contains(myButtonData.scrollingButtonType)) ||
		    (agent.isPlayer == 4 && gc.sessionDataBig.loadouts4.Contains(myButtonData.scrollingButtonType)))
		{
			InvItem tempItem = new InvItem();
		    tempItem.invItemName = myUnlock.unlockName;
			tempItem.SetupDetails(false);
			// The stack size is shown only for multi-count rewards that are not armour, headgear
			// or melee weapons; rewardCount 3 and cost2 4 read as the name, then (3) - $4.
			if (tempItem.rewardCount != 1 && !tempItem.isArmor && !tempItem.isArmorHead && tempItem.itemType != "WeaponMelee")
			{
				myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item") + " (" + tempItem.rewardCount + ") - $" + myUnlock.cost2;
			}
			else
			{
				myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item") + " - $" + myUnlock.cost2;
			}
			myButtonData.scrollingHighlighted = true;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.scrollingHighlighted4 = false;
			myButtonData.highlightedSprite = solidObjectButtonSelected;
		}
		else
		{
			InvItem tempItem = new InvItem();
		    tempItem.invItemName = myUnlock.unlockName;
			tempItem.SetupDetails(false);
			if (myUnlock.unlockName == "ReRollLoadouts")
			{
				myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item") + " - $" + reRollCost;
			}
			else if (tempItem.rewardCount != 1 && !tempItem.isArmor && !tempItem.isArmorHead && tempItem.itemType != "WeaponMelee")
			{
				myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item") + " (" + tempItem.rewardCount + ") - $" + myUnlock.cost2;
			}
			else
			{
				myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item") + " - $" + myUnlock.cost2;
			}
			myButtonData.scrollingHighlighted = false;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.scrollingHighlighted4 = false;
			myButtonData.highlightedSprite = solidObjectButton;
			myButtonData.interactable = true;
		}
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// Rebuilds loadoutList as the re-roll entry followed by up to five item unlocks, then writes
	/// the items back to this player's saved slots. Without changeLoadouts, saved slots are reused
	/// and only missing ones are drawn; with it, every slot is drawn fresh.
	/// </summary>
	public void RefreshLoadouts(bool changeLoadouts)
	{
		loadoutList.Clear();
		// Slot 0 is a made-up ReRollLoadouts entry; PushedButton and SetupLoadouts recognise it by
		// name.
		Unlock myUnlock = new Unlock("ReRollLoadouts", "Challenge", true);
		loadoutList.Add(myUnlock);
		// Try to load 5 item unlocks as loadouts:
		for (var count = 0; count < 5; count++)
		{
			int tries = 0;
			Unlock myItem = null;
			bool justLoaded = false;
			// Load item if possible
			if (!changeLoadouts)
			{
				// A missing saved list or slot throws into the catch, which logs the error and
				// leaves the slot to be drawn at random.
				try
				{
					if (gc.sessionDataBig.loadoutList[agent.isPlayer][count] != null)
					{
						myItem = gc.sessionDataBig.loadoutList[agent.isPlayer][count];
						justLoaded = true; // Loaded item successfully
						Debug.Log("Loaded loadout: " + myItem.unlockName);
					}
				}
				catch
				{
					Debug.LogError("Error in Load Unlock");
				}
			}
			if (!justLoaded)
			{
				// Search for a new unlock that nobody else is using already
				do
				{
					// Random draws, up to 500, for an unlocked, active, available item that is not
					// already in loadoutList.
					myItem = null;
					myItem = gc.sessionDataBig.itemUnlocks[UnityEngine.Random.Range(0, gc.sessionDataBig.itemUnlocks.Count)];
					bool alreadySelected = false;
					for (int i = 0; i < loadoutList.Count; i++)
					{
						if (loadoutList[i].unlockName == myItem.unlockName)
						{
							alreadySelected = true;
						}
					}
					if (!myItem.unlocked || alreadySelected || myItem.notActive || myItem.unavailable)
					{
						myItem = null;
					}
					tries++;
				} while (tries < 500 && myItem == null);
				Debug.Log("Created loadout: " + myItem.unlockName);
			}
			// A slot is added only when the load succeeded or a draw succeeded within 500 tries.
			if (tries < 500 && myItem != null)
			{
				loadoutList.Add(myItem);
			}
		}
		// Save new loadouts (Skip first slot because that's for nugget repurchase)
		for (int i = 1; i < loadoutList.Count; i++)
		{
			gc.sessionDataBig.loadoutList[agent.isPlayer][i - 1] = loadoutList[i];
		}
	}

	/// <summary>
	/// Lists the agent's traits that have an upgrade, matching each held trait to its Trait unlock
	/// by name.
	/// </summary>
	public void GetTraitsUpgradeTrait()
	{
		customTraitList.Clear();
		for (int i = 0; i < agent.statusEffects.TraitList.Count; i++)
		{
			Trait checkedTrait = agent.statusEffects.TraitList[i];
			for (int j = 0; j < gc.sessionDataBig.unlocks.Count; j++)
			{
				Unlock myUnlock = gc.sessionDataBig.unlocks[j];
				if (myUnlock.unlockName == checkedTrait.traitName && myUnlock.unlockType == "Trait" && myUnlock.upgrade != string.Empty && myUnlock.upgrade != null)
				{
					customTraitList.Add(myUnlock);
				}
			}
		}
	}

	/// <summary>
	/// Lists held traits with negative cost3 that may be removed. Only costs -1 to -4 qualify, and
	/// only traits not marked cantLose, unless the NoLimits challenge lifts both limits. For
	/// example, a trait with cost3 -5 is listed only under NoLimits.
	/// </summary>
	public void GetTraitsRemoveTrait()
	{
		customTraitList.Clear();
		for (int i = 0; i < agent.statusEffects.TraitList.Count; i++)
		{
			Trait checkedTrait = agent.statusEffects.TraitList[i];
			for (int j = 0; j < gc.sessionDataBig.unlocks.Count; j++)
			{
				Unlock myUnlock = gc.sessionDataBig.unlocks[j];
				if (myUnlock.unlockName == checkedTrait.traitName && myUnlock.unlockType == "Trait" && myUnlock.cost3 < 0)
				{
					if (myUnlock.cost3 > -5 || gc.challenges.Contains("NoLimits"))
					{
						if (!myUnlock.cantLose || gc.challenges.Contains("NoLimits"))
						{
							customTraitList.Add(myUnlock);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Lists held traits with cost3 from -5 to 10 inclusive that are not marked cantSwap.
	/// </summary>
	public void GetTraitsChangeTraitRandom()
	{
		customTraitList.Clear();
		for (int i = 0; i < agent.statusEffects.TraitList.Count; i++)
		{
			Trait checkedTrait = agent.statusEffects.TraitList[i];
			for (int j = 0; j < gc.sessionDataBig.unlocks.Count; j++)
			{
				Unlock myUnlock = gc.sessionDataBig.unlocks[j];
				if (myUnlock.unlockName == checkedTrait.traitName && myUnlock.unlockType == "Trait" &&
				    myUnlock.cost3 >= -5 && myUnlock.cost3 <= 10 && !myUnlock.cantSwap)
				{
					customTraitList.Add(myUnlock);
				}
			}
		}
	}

	/// <summary>
	/// The price is the upgrade's cost3 times 75, using the trait's own cost3 if the upgrade unlock
	/// is missing; an upgrade with cost3 4 shows $300. PushedButton charges the same amount.
	/// </summary>
	public void SetupUpgradeTraits(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		Unlock upgradedTrait = gc.unlocks.GetUnlock(myUnlock.upgrade, "Trait");
		int myCost = 0;
		if (upgradedTrait != null)
		{
			myCost = upgradedTrait.cost3;
		}
		else
		{
			myCost = myUnlock.cost3;
		}
		int traitCost = Mathf.Abs(myCost * upgradeTraitAdjust);
		myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect") + " | $" + traitCost;
		myButtonData.scrollingHighlighted = false;
		myButtonData.scrollingHighlighted2 = false;
		myButtonData.scrollingHighlighted3 = false;
		myButtonData.scrollingHighlighted4 = false;
		myButtonData.highlightedSprite = solidObjectButton;
		myButtonData.interactable = true;
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// The price is |cost3 * 150|; a trait with cost3 -3 shows $450.
	/// </summary>
	public void SetupRemoveTraits(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		int traitCost = Mathf.Abs(myUnlock.cost3 * removeTraitAdjust);
		myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect") + " | $" + traitCost;
		myButtonData.scrollingHighlighted = false;
		myButtonData.scrollingHighlighted2 = false;
		myButtonData.scrollingHighlighted3 = false;
		myButtonData.scrollingHighlighted4 = false;
		myButtonData.highlightedSprite = solidObjectButton;
		myButtonData.interactable = true;
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// Negative traits cost 75 per point and positive ones 35: cost3 -2 shows $150, and cost3 5
	/// shows $175. PushedButton charges the same amounts.
	/// </summary>
	public void SetupChangeTraitsRandom(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		int traitCost = 0;
		if (myUnlock.cost3 < 0)
		{
			traitCost = Mathf.Abs(myUnlock.cost3 * changeTraitRandomAdjustNegativeTrait);
		}
		else
		{
			traitCost = Mathf.Abs(myUnlock.cost3 * changeTraitRandomAdjustPositiveTrait);
		}
		myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect") + " | $" + traitCost;
		myButtonData.scrollingHighlighted = false;
		myButtonData.scrollingHighlighted2 = false;
		myButtonData.scrollingHighlighted3 = false;
		myButtonData.scrollingHighlighted4 = false;
		myButtonData.highlightedSprite = solidObjectButton;
		myButtonData.interactable = true;
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// Hides the vote display unless a new vote has just started, and shows again the global nugget
	/// display hidden on opening. For FreeItems it saves the scroll position and stops remembering
	/// selections until the next rebuild.
	/// </summary>
	public void CloseScrollingMenu()
	{
		if (gc.loadComplete && !gc.twitchFunctions.justStartedNewVote)
		{
			gc.twitchFunctions.twitchVote.SetActive(false);
		}
		if (menuType == "Items" || menuType == "Loadouts" || menuType == "TraitUnlocks")
		{
			gc.nuggetDisplay.gameObject.SetActive(true);
		}
		if (menuType == "FreeItems")
		{
			scrollBarFreeItems = scrollBar.value;
			setInitialSelectedChildFreeItems = false;
		}
	}

	/// <summary>
	/// Sets the localized main instruction for the mode, then the control hints. Keyboard users get
	/// none; gamepad users get button icons and two hint lines. Modes without trigger actions drop
	/// those hints, and personal trait menus hide the confirm hint while a vote decides. It ends by
	/// refreshing the pool counts.
	/// </summary>
	public void SetInstructionText()
	{
		switch (menuType)
		{
			case "Challenges":
				instructionTextMain.text = gc.nameDB.GetName("ChallengesInstr", "Interface");
				// Non-host players see that challenges are host-only.
				if (!gc.serverPlayer)
				{
					instructionTextMain.text = instructionTextMain.text + " <color=red>(" + gc.nameDB.GetName("HostOnly", "Interface") + ")</color>";
				}
				break;
			case "Floors":
				instructionTextMain.text = gc.nameDB.GetName("FloorsInstr", "Interface");
				break;
			case "Items":
				instructionTextMain.text = gc.nameDB.GetName("ItemsInstr", "Interface");
				break;
			case "FreeItems":
				instructionTextMain.text = gc.nameDB.GetName("FreeItemsInstr", "Interface");
				break;
			case "CharacterSelect":
				instructionTextMain.text = gc.nameDB.GetName("CharacterSelectScrollingInstr", "Interface");
				break;
			case "Loadouts":
				instructionTextMain.text = gc.nameDB.GetName("LoadoutsInstr", "Interface");
				break;
			case "TraitUnlocks":
				instructionTextMain.text = gc.nameDB.GetName("TraitUnlocksInstr", "Interface");
				break;
			case "Traits":
				instructionTextMain.text = gc.nameDB.GetName("TraitsInstr", "Interface");
				break;
			case "Rewards":
				instructionTextMain.text = gc.nameDB.GetName("RewardsInstr", "Interface");
				break;
			case "Achievements":
				instructionTextMain.text = gc.nameDB.GetName("AchievementsInstr", "Interface");
				break;
			case "LevelFeelings":
				instructionTextMain.text = gc.nameDB.GetName("LevelFeelingsInstr", "Interface");
				break;
			case "UpgradeTrait":
				instructionTextMain.text = gc.nameDB.GetName("UpgradeTraitInstr", "Interface");
				break;
			case "RemoveTrait":
				instructionTextMain.text = gc.nameDB.GetName("RemoveTraitInstr", "Interface");
				break;
			case "ChangeTraitRandom":
				instructionTextMain.text = gc.nameDB.GetName("ChangeTraitRandomInstr", "Interface");
				break;
			default:
				break;
		}
		instructionTextImage2.sprite = gc.playerControl.buttonA;
		instructionTextImage3.sprite = gc.playerControl.buttonRT;
		instructionTextImage4.sprite = gc.playerControl.buttonLT;
		if (isPersonal)
		{
			instructionTextImage5.sprite = gc.playerControl.buttonDPad;
		}
		// Keyboard users get no control hints at all; their icons and lines are cleared.
		if (agent.controllerTypeSpecific == "Keyboard")
		{
			instructionText1.text = string.Empty;
			instructionText2.text = string.Empty;
			instructionText3.text = string.Empty;
			instructionTextImage1.gameObject.SetActive(false);
			instructionTextImage2.gameObject.SetActive(false);
			instructionTextImage3.gameObject.SetActive(false);
			instructionTextImage4.gameObject.SetActive(false);
			if (isPersonal)
			{
				instructionText4.text = string.Empty;
				instructionTextImage5.gameObject.SetActive(false);
			}
		}
		else
		{
			instructionText1.text = string.Empty;
			instructionText2.text = gc.nameDB.GetName("ScrollingInstr4", "Interface");
			instructionText3.text = gc.nameDB.GetName("ScrollingInstr5", "Interface");
			Vector3 lokPos1 = instructionText1.rectTransform.localPosition;
			Vector3 lokPos2 = instructionText2.rectTransform.localPosition;
			Vector3 lokPos3 = instructionText3.rectTransform.localPosition;
			// Hint lines sit at x 0 on personal menus and at x 54 on the shared menu.
			if (isPersonal)
			{
				instructionText1.rectTransform.localPosition = new Vector3(0, lokPos1.y, lokPos1.z);
				instructionText2.rectTransform.localPosition = new Vector3(0, lokPos2.y, lokPos2.z);
				instructionText3.rectTransform.localPosition = new Vector3(0, lokPos3.y, lokPos3.z);
			}
			else
			{
				instructionText1.rectTransform.localPosition = new Vector3(54, lokPos1.y, lokPos1.z);
				instructionText2.rectTransform.localPosition = new Vector3(54, lokPos2.y, lokPos2.z);
				instructionText3.rectTransform.localPosition = new Vector3(54, lokPos3.y, lokPos3.z);
			}
			instructionTextImage1.gameObject.SetActive(false);
			instructionTextImage2.gameObject.SetActive(true);
			instructionTextImage3.gameObject.SetActive(true);
			instructionTextImage4.gameObject.SetActive(true);
			if (isPersonal && menuType == "CharacterSelect")
			{
				instructionText4.text = gc.nameDB.GetName("ScrollingInstr6", "Interface");
				instructionTextImage5.gameObject.SetActive(true);
			}
			else if (isPersonal)
			{
				instructionText4.text = string.Empty;
				instructionTextImage5.gameObject.SetActive(false);
			}
		}
		// These modes have no trigger actions, so the trigger icons and third line are hidden. On
		// the personal menu the confirm hint moves 30 units below its original spot and its icon
		// moves to x -180.
		if (menuType == "Traits" || menuType == "Floors" || menuType == "UpgradeTrait" || menuType == "RemoveTrait" || menuType == "ChangeTraitRandom")
		{
			instructionTextImage3.gameObject.SetActive(false);
			instructionTextImage4.gameObject.SetActive(false);
			instructionText3.text = string.Empty;
			if (isPersonal)
			{
				instructionText2.transform.localPosition = new Vector2(instructionText2OriginalPosition.x, instructionText2OriginalPosition.y - 30);
				instructionTextImage2.transform.localPosition = new Vector2(-180, instructionTextImage2OriginalPosition.y - 30);
				instructionText4.text = string.Empty;
				instructionTextImage5.gameObject.SetActive(false);
				// Hide actual instructions:
				if (menuType == "Traits")
				{
					// During a trait vote the confirm hint is hidden, since the vote, not a button
					// press, decides.
					if (gc.twitchMode || (gc.sessionDataBig.twitchOn && gc.sessionDataBig.twitchTraits))
					{
						instructionTextImage2.gameObject.SetActive(false);
						instructionText2.text = string.Empty;
					}
					else
					{
						if (agent.controllerTypeSpecific != "Keyboard")
						{
							instructionTextImage2.gameObject.SetActive(true);
						}
					}
				}
			}
			else
			{
				Vector3 lokPos2 = instructionText2.rectTransform.localPosition;
				instructionText2.rectTransform.localPosition = new Vector3(34, lokPos2.y, lokPos2.z);
			}
		}
		// Pool counts depend on the mode just set, so they are refreshed last.
		UpdateActiveCount();
	}

	/// <summary>
	/// Counts active and unlocked entries for the TraitUnlocks or Items pool and derives the
	/// minimum pool size: one more required entry for every three unlocks past the base.
	/// </summary>
	public void UpdateActiveCount()
	{
		if (menuType == "TraitUnlocks")
		{
			activeTraitCount = 0;
			int unlockedTraits = 0;
			for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
			{
				if (!gc.sessionDataBig.traitUnlocks[i].notActive && gc.sessionDataBig.traitUnlocks[i].unlocked)
				{
					activeTraitCount++;
				}
				if (gc.sessionDataBig.traitUnlocks[i].unlocked)
				{
					unlockedTraits++;
				}
			}
			// Example: 42 unlocked traits give (42 - 12) / 3 + 12 = 22. With 10 unlocked, integer
			// division turns -2 / 3 into 0, leaving 12.
			minTraits = (unlockedTraits - 12) / 3 + 12;
			// Only the shared menu has the B hint lines that show these counts.
			if (!isPersonal)
			{
				if (agent.controllerType == "Keyboard")
				{
					instructionTextB1.text = gc.nameDB.GetName("PoolTraits1", "Interface");
				}
				else
				{
					instructionTextB1.text = string.Empty;
				}
				instructionTextB2.text = gc.nameDB.GetName("PoolTraits2", "Interface") + " " + activeTraitCount;
				instructionTextB3.text = gc.nameDB.GetName("PoolTraits3", "Interface") + " " + minTraits;
			}
		}
		if (menuType == "Items")
		{
			activeRewardCount = 0;
			int unlockedRewards = 0;
			for (int i = 0; i < gc.sessionDataBig.itemUnlocks.Count; i++)
			{
				if (!gc.sessionDataBig.itemUnlocks[i].notActive && gc.sessionDataBig.itemUnlocks[i].unlocked)
				{
					activeRewardCount++;
				}
				if (gc.sessionDataBig.itemUnlocks[i].unlocked)
				{
					unlockedRewards++;
				}
			}
			// Example: 90 unlocked items give (90 - 36) / 3 + 36 = 54.
			minRewards = (unlockedRewards - 36) / 3 + 36;
			if (!isPersonal)
			{
				if (agent.controllerType == "Keyboard")
				{
					instructionTextB1.text = gc.nameDB.GetName("PoolRewards1", "Interface");
				}
				else
				{
					instructionTextB1.text = string.Empty;
				}
				instructionTextB2.text = gc.nameDB.GetName("PoolRewards2", "Interface") + " " + activeRewardCount;
				instructionTextB3.text = gc.nameDB.GetName("PoolRewards3", "Interface") + " " + minRewards;
			}
		}
	}

	/// <summary>
	/// Flashes the pool counts red when a removal is refused; only the shared menu has those lines.
	/// </summary>
	public void ActiveCountFlash()
	{
		if (!isPersonal)
		{
			StartCoroutine(ActiveCountFlash2());
		}
	}

	/// <summary>
	/// Three half-second waits keep the lines red for 1.5 seconds. WaitForSeconds runs on scaled
	/// time, so slow motion stretches the flash.
	/// </summary>
	IEnumerator ActiveCountFlash2()
	{
		instructionTextB1.color = Color.red;
		instructionTextB2.color = Color.red;
		instructionTextB3.color = Color.red;
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.5f);
		instructionTextB1.color = Color.white;
		instructionTextB2.color = Color.white;
		instructionTextB3.color = Color.white;
	}

	/// <summary>
	/// Re-styles the same menu for other viewers after a change. In online multiplayer the local
	/// player's shared menu is refreshed for Challenges. Otherwise, each other local player's open
	/// personal menu of the same type re-runs its Setup method per row and redraws its visible
	/// cells. The parameter hides the field, so the type compared is the caller's.
	/// </summary>
	public void UpdateOtherVisibleMenus(string menuType)
	{
		if (gc.multiplayerMode)
		{
			if (gc.multiplayerMode)
			{
				ScrollingMenu myScrollingMenu = gc.playerAgent.mainGUI.scrollingMenuScript;
				if (gc.playerAgent.mainGUI.openedScrollingMenu && gc.playerAgent.mainGUI.scrollingMenuScript.menuType == menuType)
				{
					bool refreshButtons = false;
					// Rows are rebuilt from that menu's own buttonsData and listUnlocks, so both
					// must still hold numButtons entries.
					for (int i = 0; i < myScrollingMenu.numButtons; i++)
					{
						if (menuType == "Challenges")
						{
							myScrollingMenu.SetupChallenges(myScrollingMenu.buttonsData[i], myScrollingMenu.listUnlocks[i]);
							refreshButtons = true;
						}
					}
					if (refreshButtons)
					{
						myScrollingMenu.UpdateActiveCount();
						myScrollingMenu.scrollerController.myScroller.RefreshActiveCellViews();
					}
				}
			}
		}
		else
		{
			for (int j = 0; j < gc.playerAgentList.Count; j++)
			{
				ScrollingMenu myScrollingMenu = gc.playerAgentList[j].mainGUI.scrollingMenuPersonalScript;
				if (gc.playerAgentList[j].mainGUI.openedScrollingMenuPersonal && gc.playerAgentList[j] != agent && myScrollingMenu.menuType == menuType)
				{
					bool refreshButtons = false;
					for (int i = 0; i < myScrollingMenu.numButtons; i++)
					{
						if (menuType == "Loadouts")
						{
							myScrollingMenu.SetupLoadouts(myScrollingMenu.buttonsData[i], myScrollingMenu.listUnlocks[i]);
							refreshButtons = true;
						}
						else if (menuType == "Items")
						{
							myScrollingMenu.SetupItemUnlocks(myScrollingMenu.buttonsData[i], myScrollingMenu.listUnlocks[i]);
							refreshButtons = true;
						}
						else if (menuType == "TraitUnlocks")
						{
							myScrollingMenu.SetupTraitUnlocks(myScrollingMenu.buttonsData[i], myScrollingMenu.listUnlocks[i]);
							refreshButtons = true;
						}
						else if (menuType == "Challenges")
						{
							myScrollingMenu.SetupChallenges(myScrollingMenu.buttonsData[i], myScrollingMenu.listUnlocks[i]);
							refreshButtons = true;
						}
					}
					if (refreshButtons)
					{
						myScrollingMenu.UpdateActiveCount();
						myScrollingMenu.scrollerController.myScroller.RefreshActiveCellViews();
					}
				}
			}
		}
	}

	// - - - - - - - - - - - - - - - - - - - - - -
	// TRIGGERS
	// - - - - - - - - - - - - - - - - - - - - - -
	
	public void PushedButton(ButtonHelper myButton)
	{
		// Applies the pressed row for the current mode. thisButtonData is the stored row behind
		// the pressed helper, and both are updated together so the new state stays in buttonsData
		// when cells are redrawn.
		ButtonData thisButtonData = buttonsData[myButton.scrollingButtonNum];
		if (menuType == "Challenges")
		{
			// Challenges can be toggled only by the server player, and only once unlocked.
			if (myButton.scrollingButtonUnlock.unlocked && gc.serverPlayer)
			{
				// ClearAll turns off every highlighted challenge row and removes it from both
				// challenge lists. Character select is refreshed if SuperSpecialCharacters was
				// among them.
				if (myButton.scrollingButtonType == "ClearAll")
				{
					foreach (ButtonData buttonData in buttonsData)
					{
						if (buttonData.scrollingHighlighted)
						{
							buttonData.scrollingHighlighted = false;
							buttonData.highlightedSprite = solidObjectButton;

							// Remove:
							gc.challenges.Remove(buttonData.scrollingButtonType);
							gc.originalChallenges.Remove(buttonData.scrollingButtonType);
							// Update character select:
							if (buttonData.scrollingButtonUnlock.unlockName == "SuperSpecialCharacters")
							{
								gc.mainGUI.characterSelectScript.RefreshSuperSpecials();
							}
						}
					}
					if (gc.multiplayerMode && gc.serverPlayer)
					{
						agent.objectMult.SendChatAnnouncement("ClearedAllChallenges");
					}
				}
				else
				{
					if (myButton.scrollingButtonType == "CreateAMutator")
					{
						// Mutator automatically ticks cancelling challenges
					}
					else
					{
						// Turning a challenge on first turns off each active challenge it cancels,
						// then adds it to both challenge lists; turning it off removes it from
						// both.
						if (!myButton.scrollingHighlighted)
						{
							// Cancellations:
							foreach (string canceledName in myButton.scrollingButtonUnlock.cancellations)
							{
								if (gc.challenges.Contains(canceledName))
								{
									foreach (ButtonData buttonData in buttonsData)
									{
										if (buttonData.scrollingButtonType == canceledName)
										{
											buttonData.scrollingHighlighted = false;
											buttonData.highlightedSprite = solidObjectButton;

											// Remove:
											gc.challenges.Remove(buttonData.scrollingButtonType);
											gc.originalChallenges.Remove(buttonData.scrollingButtonType);
										}
									}
								}
							}
							myButton.scrollingHighlighted = true;
							SpriteState ss = new SpriteState();
							ss.highlightedSprite = myButton.solidObjectButtonSelected;
							myButton.button.spriteState = ss;
							thisButtonData.scrollingHighlighted = true;
							thisButtonData.highlightedSprite = solidObjectButtonSelected;

							// Save:
							gc.challenges.Add(myButton.scrollingButtonType);
							gc.originalChallenges.Add(myButton.scrollingButtonType);
							// Update character select:
							if (myButton.scrollingButtonType == "SuperSpecialCharacters")
							{
								gc.mainGUI.characterSelectScript.RefreshSuperSpecials();
							}
							if (gc.multiplayerMode && gc.serverPlayer)
							{
								agent.objectMult.SendChatAnnouncement("AddedChallenge", myButton.scrollingButtonType);
							}
						}
						else
						{
							myButton.scrollingHighlighted = false;
							SpriteState ss = new SpriteState();
							ss.highlightedSprite = myButton.solidObjectButton;
							myButton.button.spriteState = ss;
							thisButtonData.scrollingHighlighted = false;
							thisButtonData.highlightedSprite = solidObjectButton;

							// Remove:
							gc.challenges.Remove(myButton.scrollingButtonType);
							gc.originalChallenges.Remove(myButton.scrollingButtonType);
							// Update character select:
							if (myButton.scrollingButtonType == "SuperSpecialCharacters")
							{
								gc.mainGUI.characterSelectScript.RefreshSuperSpecials();
							}
							if (gc.multiplayerMode && gc.serverPlayer)
							{
								agent.objectMult.SendChatAnnouncement("RemovedChallenge", myButton.scrollingButtonType);
							}
						}
					}
				}
				
				// Save netw ch info
				gc.sessionDataBig.challenges = gc.challenges;
				gc.sessionDataBig.originalChallenges = gc.originalChallenges;
				// After any toggle the click plays, the daily-run text is refreshed and other open
				// challenge menus re-style their rows.
				gc.audioHandler.Play(gc.playerAgent, "ClickButton");
				gc.SetDailyRunText();
				UpdateOtherVisibleMenus(menuType);
			}
			else
			{
				gc.audioHandler.Play(agent, "CantDo");
			}
		}
		else if (menuType == "Floors")
		{
			if (myButton.scrollingButtonUnlock.unlocked)
			{
				// Floors 4 and 5 do nothing until the game controller reports them ready.
				if (myButton.scrollingButtonType == "Floor4" && !gc.level4Ready)
				{
					return;
				}
				if (myButton.scrollingButtonType == "Floor5" && !gc.level5Ready)
				{
					return;
				}
				agent.mainGUI.HideScrollingMenu();
				gc.mainGUI.ShowCharacterSelect();
				// Each floor maps to a starting elevator level, with a shorter scale under
				// QuickGame; Floor3 starts at level 7 normally and at 5 under QuickGame.
				bool quickGame = gc.challenges.Contains("QuickGame");
				switch (myButton.scrollingButtonType)
				{
					case "Floor1":
						gc.sessionDataBig.elevatorLevel = 1;
						break;
					case "Floor2":
						if (quickGame)
						{
							gc.sessionDataBig.elevatorLevel = 3;
						}
						else
						{
							gc.sessionDataBig.elevatorLevel = 4;
						}
						break;
					case "Floor3":
						if (quickGame)
						{
							gc.sessionDataBig.elevatorLevel = 5;
						}
						else
						{
							gc.sessionDataBig.elevatorLevel = 7;
						}
						break;
					case "Floor4":
						if (quickGame)
						{
							gc.sessionDataBig.elevatorLevel = 7;
						}
						else
						{
							gc.sessionDataBig.elevatorLevel = 10;
						}
						break;
					case "Floor5":
						if (quickGame)
						{
							gc.sessionDataBig.elevatorLevel = 9;
						}
						else
						{
							gc.sessionDataBig.elevatorLevel = 13;
						}
						break;
					default:
						break;
				}
				// In online play the host announces the floor and forces character select on
				// clients, while a client sends its floor choice to the host instead.
				if (gc.multiplayerMode)
				{
					if (gc.serverPlayer)
					{
						gc.playerAgent.objectMult.SendChatAnnouncement("WantsToGo", myButton.scrollingButtonType);
						gc.playerAgent.objectMult.CallRpcForceShowCharacterSelect();
					}
					else
					{
						gc.playerAgent.objectMult.CallCmdForceShowCharacterSelect(myButton.scrollingButtonType);
					}
				}
			}
		}
		else if (menuType == "Traits")
		{
			// Trait rows can be pressed only when no vote is running; CountdownFinished presses
			// the winner itself after clearing the flag.
			if (!twitchCountdownOn)
			{
				myButton.scrollingHighlighted = true;
				SpriteState ss = new SpriteState();
				ss.highlightedSprite = myButton.solidObjectButtonSelected;
				myButton.button.spriteState = ss;
				thisButtonData.scrollingHighlighted = true;
				thisButtonData.highlightedSprite = solidObjectButtonSelected;
				if (gc.twitchMode || (gc.sessionDataBig.twitchOn && gc.sessionDataBig.twitchTraits))
				{
					gc.twitchFunctions.ShowWinner(myButton.scrollingButtonUnlock.unlockName, "StatusEffect", agent.isPlayer);
				}
				// The locally controlled player applies the trait through gc.playerAgent; other
				// local players are handled through playerAgentList below.
				if (agent == gc.playerAgent)
				{
					// The four attribute traits raise the matching stat by one and show a buff
					// text unless the level is finished.
					if (myButton.scrollingButtonType == "EnduranceTrait")
					{
						agent.SetEndurance(agent.enduranceStatMod + 1, true);
						if (!agent.finishedLevel)
						{
							gc.spawnerMain.SpawnStatusText(agent, "BuffSpecial", "Endurance", "BuffSpecial");
						}
					}
					else if (myButton.scrollingButtonType == "SpeedTrait")
					{
						agent.SetSpeed(agent.speedStatMod + 1, true);
						if (!agent.finishedLevel)
						{
							gc.spawnerMain.SpawnStatusText(agent, "BuffSpecial", "Speed", "BuffSpecial");
						}
					}
					else if (myButton.scrollingButtonType == "StrengthTrait")
					{
						agent.SetStrength(agent.strengthStatMod + 1, true);
						if (!agent.finishedLevel)
						{
							gc.spawnerMain.SpawnStatusText(agent, "BuffSpecial", "Strength", "BuffSpecial");
						}
					}
					else if (myButton.scrollingButtonType == "AccuracyTrait")
					{
						agent.SetAccuracy(agent.accuracyStatMod + 1, true);
						if (!agent.finishedLevel)
						{
							gc.spawnerMain.SpawnStatusText(agent, "BuffSpecial", "Accuracy", "BuffSpecial");
						}
					}
					else
					{
						// Other traits replace their base form: every '2' is removed from the name
						// to find the trait to drop. Picking KnockbackLess2 removes KnockbackLess
						// before adding KnockbackLess2.
						string traitName = myButton.scrollingButtonType.Replace("2", string.Empty);
						gc.playerAgent.statusEffects.RemoveTrait(traitName);
						gc.playerAgent.statusEffects.AddTrait(myButton.scrollingButtonType);
					}
					// Pending level-ups go down by one both on the agent and in the session data
					// for this player.
					agent.addedEndLevelTrait = true;
					gc.playerAgent.skillPoints.levelsGained--;
					gc.sessionData.levelsGained[gc.playerAgent.isPlayer]--;
					gc.audioHandler.Play(agent, "AddTrait");
					gc.playerAgent.objectMult.SendChatAnnouncement("ChoseTrait", myButton.scrollingButtonType);
					canPressButtons = false;
					// With no level-ups left, play moves on as when no trait could be found.
					// Otherwise the menu rebuilds 0.1 seconds later for the next level-up.
					if (gc.playerAgent.skillPoints.levelsGained == 0)
					{
						if (!gc.coopMode && !gc.fourPlayerMode)
						{
							bool showingLevelFeelings = false;
							if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling(false))
							{
								if (gc.sessionDataBig.twitchOn || gc.twitchMode)
								{
									if (gc.sessionDataBig.twitchLevelFeelings || gc.twitchMode)
									{
										if (gc.sessionData.nextLevelFeeling == string.Empty || gc.sessionData.nextLevelFeeling == null)
										{
											if (!gc.challenges.Contains("NoLevelFeelings") && !gc.levelFeelingsScript.CanceledAllLevelFeelings() && gc.serverPlayer && gc.levelFeelingsScript.GetLevelFeeling() != string.Empty)
											{
												StartCoroutine(ShowMenuDelay("LevelFeelings", gc.playerAgent));
												showingLevelFeelings = true;
											}
										}
									}
								}
							}
							if (!showingLevelFeelings)
							{
								StartCoroutine(NextLevelDelay());
							}
						}
						else if (gc.fourPlayerMode)
						{
							StartCoroutine(PersonalMenuDelay());
						}
						else if (gc.coopMode)
						{
							StartCoroutine(PersonalMenuDelay());
						}
					}
					else
					{
						// Old rows are marked inactive before the delayed rebuild. Presses stay
						// blocked meanwhile, because canPressButtons was cleared and only
						// OpenScrollingMenu sets it again.
						foreach (ButtonData bd in buttonsData)
						{
							bd.isActive = false;
						}
						Invoke("OpenScrollingMenu", 0.1f);
					}
				}
				else
				{
					// Other local players get the same treatment through their entry in
					// playerAgentList. In this branch, co-op and four-player go straight to
					// closing the personal menu when level-ups run out.
					for (int j = 0; j < gc.playerAgentList.Count; j++)
					{
						Agent myPlayerAgent = gc.playerAgentList[j];
						if (myPlayerAgent == agent)
						{
							if (myButton.scrollingButtonType == "EnduranceTrait")
							{
								agent.SetEndurance(agent.enduranceStatMod + 1, true);
								if (!agent.finishedLevel)
								{
									gc.spawnerMain.SpawnStatusText(agent, "BuffSpecial", "Endurance", "BuffSpecial");
								}
							}
							else if (myButton.scrollingButtonType == "SpeedTrait")
							{
								agent.SetSpeed(agent.speedStatMod + 1, true);
								if (!agent.finishedLevel)
								{
									gc.spawnerMain.SpawnStatusText(agent, "BuffSpecial", "Speed", "BuffSpecial");
								}
							}
							else if (myButton.scrollingButtonType == "StrengthTrait")
							{
								agent.SetStrength(agent.strengthStatMod + 1, true);
								if (!agent.finishedLevel)
								{
									gc.spawnerMain.SpawnStatusText(agent, "BuffSpecial", "Strength", "BuffSpecial");
								}
							}
							else if (myButton.scrollingButtonType == "AccuracyTrait")
							{
								agent.SetAccuracy(agent.accuracyStatMod + 1, true);
								if (!agent.finishedLevel)
								{
									gc.spawnerMain.SpawnStatusText(agent, "BuffSpecial", "Accuracy", "BuffSpecial");
								}
							}
							else
							{
								string traitName = myButton.scrollingButtonType.Replace("2", string.Empty);
								myPlayerAgent.statusEffects.RemoveTrait(traitName);
								myPlayerAgent.statusEffects.AddTrait(myButton.scrollingButtonType);
							}
							myPlayerAgent.addedEndLevelTrait = true;
							myPlayerAgent.skillPoints.levelsGained--;
							gc.sessionData.levelsGained[myPlayerAgent.isPlayer]--;
							gc.audioHandler.Play(agent, "AddTrait");
							canPressButtons = false;
							if (myPlayerAgent.skillPoints.levelsGained == 0)
							{
								if (gc.coopMode || gc.fourPlayerMode)
								{
									StartCoroutine(PersonalMenuDelay());
								}
								else
								{
									bool showingLevelFeelings = false;
									if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling(false))
									{
										if (gc.sessionDataBig.twitchOn || gc.twitchMode)
										{
											if (gc.sessionDataBig.twitchLevelFeelings || gc.twitchMode)
											{
												if (gc.sessionData.nextLevelFeeling == string.Empty || gc.sessionData.nextLevelFeeling == null)
												{
													if (!gc.challenges.Contains("NoLevelFeelings") && !gc.levelFeelingsScript.CanceledAllLevelFeelings() && gc.serverPlayer && gc.levelFeelingsScript.GetLevelFeeling() != string.Empty)
													{
														StartCoroutine(ShowMenuDelay("LevelFeelings", gc.playerAgent));
														showingLevelFeelings = true;
													}
												}
											}
										}
									}
									if (!showingLevelFeelings)
									{
										StartCoroutine(NextLevelDelay());
									}
								}
							}
							else
							{
								foreach (ButtonData bd in buttonsData)
								{
									bd.isActive = false;
								}
								Invoke("OpenScrollingMenu", 0.1f);
							}
						}
					}
				}
			}
		}
		else if (menuType == "Items")
		{
			// A locked but available item is bought if the player has enough nuggets; a locked,
			// unavailable one is refused. An owned item toggles in or out of the reward pool.
			// Every change re-styles all rows and refreshes other open menus.
			Unlock myUnlock = myButton.scrollingButtonUnlock;
			if (!myUnlock.unlocked && myUnlock.nowAvailable)
			{
				if (myUnlock.cost <= gc.sessionDataBig.nuggets)
				{
					gc.unlocks.SubtractNuggets(myUnlock.cost);
					gc.unlocks.DoUnlock(myButton.scrollingButtonType, "Item");
					UpdateActiveCount();
					gc.audioHandler.Play(agent, "BuyUnlock");
					for (int i = 0; i < numButtons; i++)
					{
						SetupItemUnlocks(buttonsData[i], listUnlocks[i]);
					}
					UpdateOtherVisibleMenus(menuType);
				}
				else
				{
					gc.audioHandler.Play(agent, "CantDo");
				}
			}
			else if (!myUnlock.unlocked)
			{
				gc.audioHandler.Play(agent, "CantDo");
			}
			else if (myUnlock.unlocked)
			{
				bool activeTest = true;
				// Taking an active item out is refused while the active count is at or below
				// minRewards; 36 active items with a minimum of 36 block removal, and the counts
				// flash red.
				if (!myUnlock.notActive && activeRewardCount <= minRewards)
				{
					gc.audioHandler.Play(agent, "CantDo");
					ActiveCountFlash();
					activeTest = false;
				}
				if (activeTest)
				{
					if (myUnlock.notActive)
					{
						myUnlock.notActive = false;
					}
					else
					{
						myUnlock.notActive = true;
					}
					gc.audioHandler.Play(gc.playerAgent, "ClickButton");
					for (int i = 0; i < numButtons; i++)
					{
						SetupItemUnlocks(buttonsData[i], listUnlocks[i]);
					}
					UpdateOtherVisibleMenus(menuType);
					// The count is recomputed after the toggle, and unlock data is saved at once.
					UpdateActiveCount();
					gc.unlocks.SaveUnlockData(true);
				}
			}
		}
		else if (menuType == "FreeItems")
		{
			// An unlocked free item is added with its initial count through AddItemOrDrop.
			Unlock myUnlock = myButton.scrollingButtonUnlock;
			if (myUnlock.unlocked)
			{
				InvItem newItem = new InvItem();
				newItem.invItemName = myUnlock.unlockName;
				newItem.SetupDetails(false);
				newItem.invItemCount = newItem.initCount;
				// Pickup sounds are muted only around the add, so the teleporter sound plays
				// instead.
				agent.inventory.DontPlayPickupSounds(true);
				agent.agentInvDatabase.AddItemOrDrop(newItem);
				agent.inventory.DontPlayPickupSounds(false);
				gc.audioHandler.Play(agent, "UseItemTeleporter");
			}
			else
			{
				gc.audioHandler.Play(agent, "CantDo");
			}
		}
		else if (menuType == "CharacterSelect")
		{
			// Character rows hand the chosen agent type to the arcade GUI.
			agent.mainGUI.arcadeGUIScript.SelectedCharacter(myButton.scrollingButtonType);
		}
		else if (menuType == "Loadouts")
		{
			// A re-roll is allowed when current nuggets plus the refundable loadout spend reach
			// reRollCost. Charging 5 and refunding the spend changes the balance by spent minus 5.
			// The player's chosen loadout is cleared, since the offered items have changed.
			if (myButton.scrollingButtonType == "ReRollLoadouts")
			{
				if (gc.sessionDataBig.nuggets + gc.sessionDataBig.loadoutNuggetsSpent >= reRollCost)
				{
					RefreshLoadouts(true);
					gc.mainGUI.scrollingMenuScript.loadingLoadouts = true;
					SortUnlocks(loadoutList, "Loadout");
					gc.mainGUI.scrollingMenuScript.loadingLoadouts = false;
					// Rows 1 to 5 are re-styled; row 0 is the re-roll entry itself.
					for (int i = 1; i < 6; i++)
					{
						SetupLoadouts(buttonsData[i], listUnlocks[i]);
					}
					gc.unlocks.SubtractNuggets(reRollCost);
					gc.unlocks.AddNuggets(gc.sessionDataBig.loadoutNuggetsSpent);
					gc.sessionDataBig.loadoutNuggetsSpent = 0;
					if (agent.isPlayer == 1)
					{
						gc.sessionDataBig.loadouts1.Clear();
					}
					else if (agent.isPlayer == 2)
					{
						gc.sessionDataBig.loadouts2.Clear();
					}
					else if (agent.isPlayer == 3)
					{
						gc.sessionDataBig.loadouts3.Clear();
					}
					else if (agent.isPlayer == 4)
					{
						gc.sessionDataBig.loadouts4.Clear();
					}
					gc.audioHandler.Play(agent, "BuyItem");
					gc.unlocks.SaveUnlockData(true);
				}
				else
				{
					gc.audioHandler.Play(agent, "CantDo");
				}
			}
			else if (!myButton.scrollingHighlighted)
			{
				// Choosing a new loadout credits the price of the one already chosen. With 3
				// nuggets, a previous pick costing 4 and a new one costing 6, the player can
				// afford it (3 + 4 >= 6) and pays the difference of 2.
				Unlock prevItem = null;
				if (agent.isPlayer == 1 && gc.sessionDataBig.loadouts1.Count != 0)
				{
					prevItem = gc.unlocks.GetUnlock(gc.sessionDataBig.loadouts1[0], "Item");
				}
				else if (agent.isPlayer == 2 && gc.sessionDataBig.loadouts2.Count != 0)
				{
					prevItem = gc.unlocks.GetUnlock(gc.sessionDataBig.loadouts2[0], "Item");
				}
				else if (agent.isPlayer == 3 && gc.sessionDataBig.loadouts3.Count != 0)
				{
					prevItem = gc.unlocks.GetUnlock(gc.sessionDataBig.loadouts3[0], "Item");
				}
				else if (agent.isPlayer == 4 && gc.sessionDataBig.loadouts4.Count != 0)
				{
					prevItem = gc.unlocks.GetUnlock(gc.sessionDataBig.loadouts4[0], "Item");
				}
				int prevLoadoutCost = 0;
				int newNuggets = gc.sessionDataBig.nuggets;
				if (prevItem != null)
				{
					prevLoadoutCost = prevItem.cost2;
					newNuggets += prevLoadoutCost;
				}
				if (myButton.scrollingButtonUnlock.cost2 <= newNuggets)
				{
					gc.unlocks.SubtractNuggets(myButton.scrollingButtonUnlock.cost2 - prevLoadoutCost);
					// Holds the full price of the current pick, which a re-roll refunds.
					gc.sessionDataBig.loadoutNuggetsSpent = myButton.scrollingButtonUnlock.cost2;
					foreach (ButtonData bd in buttonsData)
					{
						bd.scrollingHighlighted = false;
						bd.highlightedSprite = solidObjectButton;
					}
					myButton.scrollingHighlighted = true;
					SpriteState ss = new SpriteState();
					ss.highlightedSprite = myButton.solidObjectButtonSelected;
					myButton.button.spriteState = ss;
					thisButtonData.scrollingHighlighted = true;
					thisButtonData.highlightedSprite = solidObjectButtonSelected;
					if (agent.isPlayer == 1)
					{
						gc.sessionDataBig.loadouts1.Clear();
						gc.sessionDataBig.loadouts1.Add(myButton.scrollingButtonType);
					}
					else if (agent.isPlayer == 2)
					{
						gc.sessionDataBig.loadouts2.Clear();
						gc.sessionDataBig.loadouts2.Add(myButton.scrollingButtonType);
					}
					else if (agent.isPlayer == 3)
					{
						gc.sessionDataBig.loadouts3.Clear();
						gc.sessionDataBig.loadouts3.Add(myButton.scrollingButtonType);
					}
					else if (agent.isPlayer == 4)
					{
						gc.sessionDataBig.loadouts4.Clear();
						gc.sessionDataBig.loadouts4.Add(myButton.scrollingButtonType);
					}
					gc.audioHandler.Play(agent, "BuyItem");
				}
				else
				{
					gc.audioHandler.Play(agent, "CantDo");
				}
			}
			else
			{
				// Pressing the chosen loadout again refunds its full price and clears the recorded
				// spend.
				gc.unlocks.AddNuggets(myButton.scrollingButtonUnlock.cost2);
				gc.sessionDataBig.loadoutNuggetsSpent = 0;
				myButton.scrollingHighlighted = false;
				SpriteState ss = new SpriteState();
				ss.highlightedSprite = myButton.solidObjectButton;
				myButton.button.spriteState = ss;
				thisButtonData.scrollingHighlighted = false;
				thisButtonData.highlightedSprite = solidObjectButton;
				if (agent.isPlayer == 1)
				{
					gc.sessionDataBig.loadouts1.Remove(myButton.scrollingButtonType);
				}
				else if (agent.isPlayer == 2)
				{
					gc.sessionDataBig.loadouts2.Remove(myButton.scrollingButtonType);
				}
				else if (agent.isPlayer == 3)
				{
					gc.sessionDataBig.loadouts3.Remove(myButton.scrollingButtonType);
				}
				else if (agent.isPlayer == 4)
				{
					gc.sessionDataBig.loadouts4.Remove(myButton.scrollingButtonType);
				}
				gc.audioHandler.Play(agent, "BuyItem");
			}
		}
		else if (menuType == "TraitUnlocks")
		{
			// Same flow as Items, using trait unlocks and minTraits.
			Unlock myUnlock = myButton.scrollingButtonUnlock;
			if (!myUnlock.unlocked && myUnlock.nowAvailable)
			{
				if (myUnlock.cost <= gc.sessionDataBig.nuggets)
				{
					gc.unlocks.SubtractNuggets(myUnlock.cost);
					gc.unlocks.DoUnlock(myButton.scrollingButtonType, "Trait");
					UpdateActiveCount();
					gc.audioHandler.Play(agent, "BuyUnlock");
					for (int i = 0; i < numButtons; i++)
					{
						SetupTraitUnlocks(buttonsData[i], listUnlocks[i]);
					}
					UpdateOtherVisibleMenus(menuType);
				}
				else
				{
					gc.audioHandler.Play(agent, "CantDo");
				}
			}
			else if (!myUnlock.unlocked)
			{
				gc.audioHandler.Play(agent, "CantDo");
			}
			else if (myUnlock.unlocked)
			{
				bool activeTest = true;
				if (!myUnlock.notActive && activeTraitCount <= minTraits)
				{
					gc.audioHandler.Play(agent, "CantDo");
					ActiveCountFlash();
					activeTest = false;
				}
				if (activeTest)
				{
					if (myUnlock.notActive)
					{
						myUnlock.notActive = false;
					}
					else
					{
						myUnlock.notActive = true;
					}
					gc.audioHandler.Play(gc.playerAgent, "ClickButton");
					for (int i = 0; i < numButtons; i++)
					{
						SetupTraitUnlocks(buttonsData[i], listUnlocks[i]);
					}
					UpdateOtherVisibleMenus(menuType);
					UpdateActiveCount();
					gc.unlocks.SaveUnlockData(true);
				}
			}
		}
		else if (menuType == "Rewards")
		{
			// Marks the chosen reward, posts the winner to the vote text and chat, and blocks
			// further presses.
			if (!twitchCountdownOn)
			{
				myButton.scrollingHighlighted = true;
				SpriteState ss = new SpriteState();
				ss.highlightedSprite = myButton.solidObjectButtonSelected;
				myButton.button.spriteState = ss;
				thisButtonData.scrollingHighlighted = true;
				thisButtonData.highlightedSprite = solidObjectButtonSelected;
				gc.audioHandler.Play(agent, "ChooseReward");
				canPressButtons = false;
				gc.twitchFunctions.twitchVoteText.text = gc.nameDB.GetName("Winner", "Interface") + "\n" + "<color=yellow>" + gc.nameDB.GetName(myButton.scrollingButtonItem.invItemName, "Item") + "</color> ";
				gc.twitchFunctions.PostMessage("/me *** " + gc.nameDB.GetName("TwitchWinnerChat", "Interface") + ":  " + gc.nameDB.GetName(myButton.scrollingButtonItem.invItemName, "Item") + " ***");
				// The reward is granted later by HideRewardsDelay, which reads the item from this
				// button.
				StartCoroutine(HideRewardsDelay(myButton));
			}
		}
		else if (menuType == "LevelFeelings")
		{
			if (!twitchCountdownOn)
			{
				myButton.scrollingHighlighted = true;
				SpriteState ss = new SpriteState();
				ss.highlightedSprite = myButton.solidObjectButtonSelected;
				myButton.button.spriteState = ss;
				thisButtonData.scrollingHighlighted = true;
				thisButtonData.highlightedSprite = solidObjectButtonSelected;
				// Stores the chosen feeling for the next level, then starts the next level after
				// the delay.
				gc.sessionData.nextLevelFeeling = myButton.scrollingButtonLevelFeeling;
				gc.audioHandler.Play(agent, "ChooseDisaster");
				canPressButtons = false;
				gc.twitchFunctions.twitchVoteText.text = gc.nameDB.GetName("Winner", "Interface") + "\n" + "<color=yellow>" + gc.nameDB.GetName("LevelFeeling" + myButton.scrollingButtonLevelFeeling + "_Name", "Interface") + "</color> ";
				gc.twitchFunctions.PostMessage("/me *** " + gc.nameDB.GetName("TwitchWinnerChat", "Interface") + ":  " + gc.nameDB.GetName("LevelFeeling" + myButton.scrollingButtonLevelFeeling + "_Name", "Interface") + " ***");
				gc.playerAgent.objectMult.SendChatAnnouncement("ChoseDisaster", myButton.scrollingButtonType);
				StartCoroutine(NextLevelDelay());
			}
		}
		else if (menuType == "Achievements" || menuType == "Loadout")
		{
			// Nothing here
		}
		else if (menuType == "UpgradeTrait")
		{
			// Charges the booth the same |cost3 * 75| shown on the row. On success the base trait
			// is swapped for its upgrade and the menu closes; usingAugmentationBooth is raised
			// only around the trait change.
			Unlock targetTrait = gc.unlocks.GetUnlock(myButton.scrollingButtonUnlock.upgrade, "Trait");
			int myCost = 0;
			if (targetTrait != null)
			{
				myCost = targetTrait.cost3;
			}
			else
			{
				myCost = myButton.scrollingButtonUnlock.cost3;
			}
			if (agent.interactionHelper.interactionObjectReal.moneySuccess(Mathf.Abs(myCost * upgradeTraitAdjust)))
			{
				agent.usingAugmentationBooth = true;
				agent.statusEffects.RemoveTrait(myButton.scrollingButtonUnlock.unlockName);
				agent.statusEffects.AddTrait(myButton.scrollingButtonUnlock.upgrade);
				Debug.Log("UpgradeTrait: " + myButton.scrollingButtonUnlock.unlockName + " - " + myButton.scrollingButtonUnlock.upgrade);
				gc.audioHandler.Play(agent, "AddTrait");
				agent.mainGUI.HideScrollingMenuPersonal();
				agent.usingAugmentationBooth = false;
			}
			else
			{
				gc.audioHandler.Play(agent, "CantDo");
			}
		}
		else if (menuType == "RemoveTrait")
		{
			// Charges |cost3 * 150| and removes the trait, closing the menu on success.
			if (agent.interactionHelper.interactionObjectReal.moneySuccess(Mathf.Abs(myButton.scrollingButtonUnlock.cost3 * removeTraitAdjust)))
			{
				agent.usingAugmentationBooth = true;
				agent.statusEffects.RemoveTrait(myButton.scrollingButtonUnlock.unlockName);
				Debug.Log("RemoveTrait: " + myButton.scrollingButtonUnlock.unlockName);
				agent.mainGUI.HideScrollingMenuPersonal();
				agent.usingAugmentationBooth = false;
			}
			else
			{
				gc.audioHandler.Play(agent, "CantDo");
			}
		}
		else if (menuType == "ChangeTraitRandom")
		{
			// Candidates match the held trait's kind. Upgrades swap for any unowned, swappable
			// upgrade. Negative traits swap for character-creation traits of the same cost3 with
			// no recommendations. Positive traits swap for trait unlocks of the same cost3. The
			// last two kinds must also pass TraitOK and clash with nothing held.
			List<Unlock> traitList = new List<Unlock>();
			if (myButton.scrollingButtonUnlock.isUpgrade)
			{
				for (int i = 0; i < gc.sessionDataBig.unlocks.Count; i++)
				{
					Unlock potentialTrait = gc.sessionDataBig.unlocks[i];
					if (potentialTrait.isUpgrade && myButton.scrollingButtonUnlock.isUpgrade && !agent.statusEffects.hasTrait(potentialTrait.unlockName) && !potentialTrait.cantSwap)
					{
						traitList.Add(potentialTrait);
					}
				}
			}
			else if (myButton.scrollingButtonUnlock.cost3 < 0)
			{
				for (int i = 0; i < gc.sessionDataBig.traitUnlocksCharacterCreation.Count; i++)
				{
					Unlock potentialTrait = gc.sessionDataBig.traitUnlocksCharacterCreation[i];
					if (potentialTrait.cost3 == myButton.scrollingButtonUnlock.cost3 && TraitOK(potentialTrait) &&
					    HasNoCancellations(potentialTrait) && potentialTrait.recommendations.Count == 0 && !potentialTrait.cantSwap)
					{
						traitList.Add(potentialTrait);
					}
				}
			}
			else
			{
				for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
				{
					Unlock potentialTrait = gc.sessionDataBig.traitUnlocks[i];
					if (potentialTrait.cost3 == myButton.scrollingButtonUnlock.cost3 && TraitOK(potentialTrait) &&
					    HasNoCancellations(potentialTrait) && !potentialTrait.cantSwap)
					{
						traitList.Add(potentialTrait);
					}
				}
			}
			int traitCost = 0;
			if (myButton.scrollingButtonUnlock.cost3 < 0)
			{
				traitCost = Mathf.Abs(myButton.scrollingButtonUnlock.cost3 * changeTraitRandomAdjustNegativeTrait);
			}
			else
			{
				traitCost = Mathf.Abs(myButton.scrollingButtonUnlock.cost3 * changeTraitRandomAdjustPositiveTrait);
			}
			// With no candidate, the agent says it cannot change the trait and nothing is charged.
			if (traitList.Count == 0)
			{
				agent.SayDialogue("CantChangeTraitRandomEquivalent");
				gc.audioHandler.Play(agent, "CantDo");
			}
			else if (agent.interactionHelper.interactionObjectReal.moneySuccess(traitCost))
			{
				agent.usingAugmentationBooth = true;
				Unlock changeRandomTrait = traitList[UnityEngine.Random.Range(0, traitList.Count)];
				agent.statusEffects.RemoveTrait(myButton.scrollingButtonUnlock.unlockName);
				agent.statusEffects.AddTrait(changeRandomTrait.unlockName);
				Debug.Log("ChangeTrait: " + myButton.scrollingButtonUnlock.unlockName + " - " + changeRandomTrait.unlockName);
				gc.audioHandler.Play(agent, "AddTrait");
				agent.mainGUI.HideScrollingMenuPersonal();
				agent.usingAugmentationBooth = false;
			}
			else
			{
				gc.audioHandler.Play(agent, "CantDo");
			}
		}
		// Redraws the visible cells from buttonsData after any change; the empty catch covers a
		// missing scroller.
		try
		{
			scrollerController.myScroller.RefreshActiveCellViews();
		}
		catch {}
	}

	/// <summary>
	/// Moves the character details text by scrollDelta * 100 and clamps its y between
	/// MinDetailsScroll (211) and the text height minus the scrollbar height. A delta of -1 raises
	/// y by 100; at 211, a delta of +1 would give 111 and is clamped back to 211.
	/// </summary>
	public void DoDetailsScroll(float scrollDelta)
	{
		RectTransform dText = detailsText.GetComponent<RectTransform>();
		RectTransform sBar = scrollBarDetails.GetComponent<RectTransform>();
		// Recomputed on each call, since the text height changes with the agent shown.
		MaxDetailsScroll = dText.rect.height - sBar.rect.height;
		// Check for cases that you can't scroll down:
		if (scrollBarDetails.value <= 0 && scrollDelta < 0)
		{
			return; 
		}
		
		dText.anchoredPosition += new Vector2 (0, -scrollDelta * DetailsScrollSpeed);
		
		if (dText.anchoredPosition.y < MinDetailsScroll)
		{
			dText.anchoredPosition = new Vector2 (0, MinDetailsScroll);
		}
		else if (dText.anchoredPosition.y > MaxDetailsScroll)
		{
			dText.anchoredPosition = new Vector2 (0, MaxDetailsScroll);
		}
	}
	
	/// <summary>
	/// Fills the details panel for the highlighted row, taking the source in order: level feeling,
	/// agent name, reward item, trait, then unlock. It records the row as the current selection.
	/// For gamepads it scrolls to keep the row centred and updates the pool hint.
	/// </summary>
	public void ShowDetails(ButtonHelper myButton)
	{
		// After a level-up trait has been added, trait rows no longer update the panel.
		if (agent != null && myButton.scrollingButtonUnlock != null && myButton.scrollingButtonUnlock.unlockType == "Trait" && agent.addedEndLevelTrait)
		{
			return;
		}
		if (myButton.scrollingButtonLevelFeeling != string.Empty && myButton.scrollingButtonLevelFeeling != null)
		{
			detailsTitle.text = gc.nameDB.GetName("LevelFeeling" + myButton.scrollingButtonLevelFeeling + "_Name", "Interface");
			detailsText.text = gc.nameDB.GetName("LevelFeeling" + myButton.scrollingButtonLevelFeeling + "_Desc", "Description");
			detailsImage.gameObject.SetActive(false);
		}
		else if (myButton.scrollingButtonAgentName != string.Empty && myButton.scrollingButtonAgentName != null)
		{
			detailsTitle.text = gc.nameDB.GetName(myButton.scrollingButtonAgentName, "Agent");
			ShowAgentStats(myButton.scrollingButtonAgentName);
			// The details scrollbar jumps to the top only when a different agent is shown.
			if (myButton.scrollingButtonAgentName != previousButtonName)
			{
				scrollBarDetails.value = 1;
			}
			previousButtonName = myButton.scrollingButtonAgentName;
		}
		else if (myButton.scrollingButtonItem != null)
		{
			detailsTitle.text = myButton.scrollingButtonItem.invItemRealName;
			detailsText.text = myButton.scrollingButtonItem.invItemDescription;
			detailsImage.gameObject.SetActive(true);
			detailsImage.sprite = gr.itemDic[myButton.scrollingButtonItem.invItemName];
		}
		else if (myButton.scrollingButtonTrait != null)
		{
			detailsTitle.text = gc.nameDB.GetName(myButton.scrollingButtonTrait.traitName, "StatusEffect");
			detailsText.text = gc.nameDB.GetName(myButton.scrollingButtonTrait.traitName, "Description");
			detailsImage.gameObject.SetActive(false);

		}
		else
		{
			// Setup title text:
			if (myButton.scrollingButtonUnlock.unlockName.Contains("NoD_"))
			{
				// NoD_ challenges are titled as removing the level feeling named after the prefix.
				string textFix = Regex.Replace(myButton.scrollingButtonUnlock.unlockName, "NoD_", string.Empty);
				detailsTitle.text = gc.nameDB.GetName("Remove", "Interface") + " - " + gc.nameDB.GetName("LevelFeeling" + textFix + "_Name", "Interface");
			}
			else
			{
				detailsTitle.text = gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockNameType);
			}
			
			// Setup description text:
			if (myButton.scrollingButtonUnlock.unlockType == "Challenge")
			{
				if (myButton.scrollingButtonUnlock.unlockName.Contains("NoD_"))
				{
					detailsText.text = gc.nameDB.GetName("NoDisasterDescription", "Unlock");
				}
				else
				{
					detailsText.text = gc.nameDB.GetName("D_" + myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockDescriptionType);
				}
			}
			else if (myButton.scrollingButtonUnlock.unlockType == "Floor")
			{
				// Floor titles use the unlock name plus Name, the same key the Floors rows use.
				detailsTitle.text = gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName + "Name", myButton.scrollingButtonUnlock.unlockNameType);
			}
			else
			{
				detailsText.text = gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockDescriptionType);
			}

			// Disable some detail fix: 
			if (myButton.scrollingButtonUnlock.unlockType == "Item" || myButton.scrollingButtonUnlock.unlockType == "Loadout")
			{
				// Items and loadouts show their picture, looked up by unlock name.
				detailsImage.gameObject.SetActive(true);
				detailsImage.sprite = gr.itemDic[myButton.scrollingButtonUnlock.unlockName];
			}
			else
			{
				detailsImage.gameObject.SetActive(false);
			}

			// Locked challenges append their unlock requirements to the description.
			if (myButton.scrollingButtonUnlock.unlockType == "Challenge")
			{
				if (!myButton.scrollingButtonUnlock.unlocked)
				{
					// Must unlock first text:
					detailsText.text = detailsText.text + "\n\n<color=cyan>" + gc.nameDB.GetName("Prerequisites", "Unlock") + "\n</color>" + gc.unlocks.GetSpecialUnlockInfo(myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock);
				}
			}
			else if (myButton.scrollingButtonUnlock.unlockType == "Floor")
			{
				if (!myButton.scrollingButtonUnlock.unlocked)
				{
					// Must unlock first text:
					detailsText.text = "<color=cyan>" + gc.nameDB.GetName("Prerequisites", "Unlock") + "\n</color>" + gc.unlocks.GetSpecialUnlockInfo(myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock);
				}
				else
				{
					detailsText.text = string.Empty;
				}
			}
			else if (myButton.scrollingButtonUnlock.unlockType == "Item" || myButton.scrollingButtonUnlock.unlockType == "Trait" || myButton.scrollingButtonUnlock.unlockType == "Loadout")
			{
				// Hidden rows (not interactable, or red) show ????? and list their missing
				// prerequisites, and a prerequisite that is itself not yet available also shows as
				// ?????. In FreeItems, an available but locked item still shows its real details.
				if (!myButton.button.interactable || myButton.scrollingHighlighted3)
				{
					if (menuType == "FreeItems" && !myButton.scrollingButtonUnlock.unlocked && myButton.scrollingButtonUnlock.nowAvailable)
					{
						detailsTitle.text = gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, "Item");
						detailsText.text = gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, "Description");
						detailsImage.gameObject.SetActive(true);
						detailsImage.sprite = gr.itemDic[myButton.scrollingButtonUnlock.unlockName];
					}
					else
					{
						detailsTitle.text = "?????";
						detailsImage.gameObject.SetActive(false);
						detailsText.text = "<color=cyan>" + gc.nameDB.GetName("Prerequisites", "Unlock") + "\n</color>";
						// Check if unlocked items are in this item's prerequisite list and list them:
						foreach (string myUnlockName in myButton.scrollingButtonUnlock.prerequisites)
						{
							bool prereqNotAvailable = false;
							if (myButton.scrollingButtonUnlock.unlockType == "Item")
							{
								if (!gc.unlocks.IsUnlocked(myUnlockName, "Item"))
								{
									if (myButton.scrollingButtonUnlock.unlockType == "Item")
									{
										// Item prerequisites are checked against listUnlocks,
										// while trait prerequisites below are checked against the
										// full trait unlock list.
										foreach (Unlock myUnlock in listUnlocks)
										{
											if (myUnlock.unlockName == myUnlockName && !myUnlock.nowAvailable)
											{
												prereqNotAvailable = true;
											}
										}
									}
									if (prereqNotAvailable)
									{
										detailsText.text = detailsText.text + "?????\n";
									}
									else if (myButton.scrollingButtonUnlock.unlockType == "Item")
									{
										detailsText.text = detailsText.text + gc.nameDB.GetName(myUnlockName, "Item") + "\n";
									}
								}
							}
							else if (myButton.scrollingButtonUnlock.unlockType == "Loadout")
							{
								if (!gc.unlocks.IsUnlocked(myUnlockName, "Loadout"))
								{
									if (myButton.scrollingButtonUnlock.unlockType == "Loadout")
									{
										foreach (Unlock myUnlock in listUnlocks)
										{
											if (myUnlock.unlockName == myUnlockName && !myUnlock.nowAvailable)
											{
												prereqNotAvailable = true;
											}
										}
									}
									if (prereqNotAvailable)
									{
										detailsText.text = detailsText.text + "?????\n";
									}
									else if (myButton.scrollingButtonUnlock.unlockType == "Loadout")
									{
										detailsText.text = detailsText.text + gc.nameDB.GetName(myUnlockName, "Item") + "\n";
									}
								}
							}
							else if (myButton.scrollingButtonUnlock.unlockType == "Trait")
							{
								if (!gc.unlocks.IsUnlocked(myUnlockName, "Trait"))
								{
									if (myButton.scrollingButtonUnlock.unlockType == "Trait")
									{
										foreach (Unlock myUnlock in gc.sessionDataBig.traitUnlocks)
										{
											if (myUnlock.unlockName == myUnlockName && !myUnlock.nowAvailable)
											{
												prereqNotAvailable = true;
											}
										}
									}
									if (prereqNotAvailable)
									{
										detailsText.text = detailsText.text + "?????\n";
									}
									else if (myButton.scrollingButtonUnlock.unlockType == "Trait")
									{
										detailsText.text = detailsText.text + gc.nameDB.GetName(myUnlockName, "StatusEffect") + "\n";
									}
								}
							}
						}
					}
				}
			}
		}
		// Recorded so page-up and page-down step from this row.
		curSelectedButtonNum = myButton.scrollingButtonNum;
		// FreeItems remembers the row only after MakeButtonsVisible has restored the saved one.
		if (menuType == "FreeItems" && setInitialSelectedChildFreeItems)
		{
			curSelectedChildFreeItems = myButton.scrollingButtonNum;
		}
		curSelectedButton = myButton;
		if (agent.controllerType == "Gamepad")
		{
			if (!refreshing)
			{
				// Same centring formula as in MakeButtonsVisible, skipped while code is setting
				// the scroll position itself.
				scrollBar.value = 1f - yOffset / ((numButtons - numButtonsOnScreen + 1) * yOffset) * (myButton.scrollingButtonNum - (numButtonsOnScreen / 2 - 1));
			}
			// On the shared pool menus the confirm hint says whether pressing adds to or removes
			// from the pool, and shows the default hint for locked rows.
			if (menuType == "TraitUnlocks" || menuType == "Items")
			{
				if (!isPersonal)
				{
					if (myButton.scrollingButtonUnlock.unlocked)
					{
						if (myButton.scrollingButtonUnlock.notActive)
						{
							instructionText2.text = gc.nameDB.GetName("AddToPool", "Interface");
						}
						else
						{
							instructionText2.text = gc.nameDB.GetName("RemoveFromPool", "Interface");
						}
					}
					else
					{
						instructionText2.text = gc.nameDB.GetName("ScrollingInstr4", "Interface");
					}
				}
			}
		}
	}

	/// <summary>
	/// Finds the stored row from the helper's index and updates its label.
	/// </summary>
	public void RefreshButtonText(int buttonNum, ButtonHelper myButtonHelper)
	{
		ButtonData thisButtonData = buttonsData[myButtonHelper.scrollingButtonNum];
		RefreshButtonText(buttonNum, myButtonHelper, thisButtonData);
	}
	
	/// <summary>
	/// Updates a row's label when no helper exists yet, as during OpenScrollingMenu.
	/// </summary>
	public void RefreshButtonText(int buttonNum, ButtonData myButtonData)
	{
		RefreshButtonText(buttonNum, null, myButtonData);	
	}

	/// <summary>
	/// Writes the row label for Traits, Rewards and LevelFeelings, adding a vote number and the
	/// current tally when voting is on. Trait labels are coloured yellow for special-ability
	/// traits, lime for upgrades and cyan for the four attributes, and left plain otherwise. Player
	/// 2's first trait row reads the name, then #6 and its tally from voteCount[5].
	/// </summary>
	public void RefreshButtonText(int buttonNum, ButtonHelper myButtonHelper, ButtonData myButtonData)
	{
		if (menuType == "Traits")
		{
			bool normalTrait = false;
			if (smallTraitList[buttonNum] != null)
			{
				if (smallTraitList[buttonNum].specialAbilities.Count > 0)
				{
					normalTrait = true;
					if (myButtonData != null)
					{
                        myButtonData.buttonText = "<color=yellow>" + gc.nameDB.GetName(smallTraitList[buttonNum].unlockName, "StatusEffect") + "</color>";
					}
				}
				else if (smallTraitList[buttonNum].isUpgrade)
				{
					normalTrait = true;
					if (myButtonData != null)
					{
                        myButtonData.buttonText = "<color=lime>" + gc.nameDB.GetName(smallTraitList[buttonNum].unlockName, "StatusEffect") + "</color>";
					}
				}
				else if (smallTraitList[buttonNum].unlockName == "EnduranceTrait" || smallTraitList[buttonNum].unlockName == "StrengthTrait" || smallTraitList[buttonNum].unlockName == "AccuracyTrait" || smallTraitList[buttonNum].unlockName == "SpeedTrait")
				{
					normalTrait = true;
					if (myButtonData != null)
					{
                        myButtonData.buttonText = "<color=cyan>" + gc.nameDB.GetName(smallTraitList[buttonNum].unlockName, "StatusEffect") + "</color>";
					}
				}
			}
			if (!normalTrait)
			{
				if (myButtonData != null)
				{
                    myButtonData.buttonText = gc.nameDB.GetName(smallTraitList[buttonNum].unlockName, "StatusEffect");
				}
			}
			if (gc.twitchMode || gc.sessionDataBig.twitchOn)
			{
				if (gc.sessionDataBig.twitchTraits || gc.twitchMode)
				{
					// Each player's tallies sit five slots apart in voteCount, matching the
					// numbers shown.
					int tallyCheck = gc.twitchFunctions.voteCount[buttonNum];
					if (agent.isPlayer == 2)
					{
						tallyCheck = gc.twitchFunctions.voteCount[buttonNum + 5];
					}
					if (agent.isPlayer == 3)
					{
						tallyCheck = gc.twitchFunctions.voteCount[buttonNum + 10];
					}
					if (agent.isPlayer == 4)
					{
						tallyCheck = gc.twitchFunctions.voteCount[buttonNum + 15];
					}
					if (myButtonData != null)
					{
						myButtonData.buttonText = myButtonData.buttonText + " " + "<color=yellow>#" + (buttonNum + 1 + (agent.isPlayer - 1) * 5) + "</color> " +
													"<color=cyan>(" + tallyCheck + ")</color>";
					}
				}
			}
		}
		else if (menuType == "Rewards")
		{
			// Reward rows show the item's real name, with the vote number and tally added below
			// when voting is on.
			if (myButtonData != null)
			{
				myButtonData.buttonText = smallRewardList[buttonNum].invItemRealName;
			}
			if (gc.twitchMode || gc.sessionDataBig.twitchOn)
			{
				if (gc.sessionDataBig.twitchRewards || gc.twitchMode)
				{
					if (myButtonData != null)
					{
						myButtonData.buttonText = myButtonData.buttonText + " " + "<color=yellow>#" + (buttonNum + 1 + (agent.isPlayer - 1) * 5) + "</color> " +
													"<color=cyan>(" + gc.twitchFunctions.voteCount[buttonNum] + ")</color>";
					}
				}
			}
		}
		else if (menuType == "LevelFeelings")
		{
			if (myButtonData != null)
			{
				myButtonData.buttonText = gc.nameDB.GetName("LevelFeeling" + myButtonData.scrollingButtonType + "_Name", "Interface");
			}
			if (gc.twitchMode || gc.sessionDataBig.twitchOn)
			{
				if (gc.sessionDataBig.twitchLevelFeelings || gc.twitchMode)
				{
					if (myButtonData != null)
					{
						myButtonData.buttonText = myButtonData.buttonText + " " + "<color=yellow>#" + (buttonNum + 1 + (agent.isPlayer - 1) * 5) + "</color> " +
													"<color=cyan>(" + gc.twitchFunctions.voteCount[buttonNum] + ")</color>";
					}
				}
			}
		}
	}

	// - - - - - - - - - - - - - - - - - - - - - -
	// EXTRA FUNCTIONS
	// - - - - - - - - - - - - - - - - - - - - - -
	
	IEnumerator ShowMenuDelay (string newMenuType, Agent myAgent)
	{
		// Waits 3 seconds the first time after a vote ended, otherwise 1 second, then swaps the
		// shared menu to newMenuType for myAgent.
		if (gc.twitchMode || gc.sessionDataBig.twitchOn)
		{
			if (twitchCountdownWasOn)
			{
				twitchCountdownWasOn = false;
				yield return new WaitForSeconds(3f);
			}
			else
			{
				yield return new WaitForSeconds(1f);
			}
		}
		else
		{
			yield return new WaitForSeconds(1f);
		}
		gc.mainGUI.HideScrollingMenu();
		gc.mainGUI.ShowScrollingMenu(newMenuType, null, myAgent);
	}
	
	IEnumerator PersonalMenuDelay ()
	{
		// Same wait rule, then closes this player's personal menu.
		if (gc.twitchMode || gc.sessionDataBig.twitchOn)
		{
			if (twitchCountdownWasOn)
			{
				twitchCountdownWasOn = false;
				yield return new WaitForSeconds(3f);
			}
			else
			{
				yield return new WaitForSeconds(1f);
			}
		}
		else
		{
			yield return new WaitForSeconds(1f);
		}
		agent.mainGUI.HideScrollingMenuPersonal();
	}
	
	public IEnumerator NextLevelDelay ()
	{
		// Same wait rule, then ends the level.
		if (gc.twitchMode || gc.sessionDataBig.twitchOn)
		{
			if (twitchCountdownWasOn)
			{
				twitchCountdownWasOn = false;
				yield return new WaitForSeconds(3f);
			}
			else
			{
				yield return new WaitForSeconds(1f);
			}
		}
		else
		{
			yield return new WaitForSeconds(1f);
		}
		// The server waits for every player to finish, while a client tells the server it has
		// finished.
		if (gc.serverPlayer)
		{
			gc.loadLevel.StartCoroutine(gc.loadLevel.WaitForEveryoneToFinishLevel());
		}
		else if (!gc.serverPlayer)
		{
			gc.playerAgent.objectMult.CallCmdFinishLevelRealMult();
		}
	}
	
	IEnumerator HideRewardsDelay (ButtonHelper myButton)
	{
		// Waits in unscaled time, 1 second or 3 when voting, so slow motion does not stretch the
		// wait.
		float secondsTime = Time.unscaledTime;
		int mySeconds = 1;
		if (gc.twitchMode || gc.sessionDataBig.twitchOn)
		{
			twitchCountdownWasOn = false;
			mySeconds = 3;
		}
		while (Time.unscaledTime - secondsTime < mySeconds)
		{
			yield return null;
		}
		// The reward is added with pickup text when the agent has space, and dropped otherwise.
		// The menu then closes, and the time scale returns to the selected speed, or 0.2 in
		// single-player sessions with slowMotionMenus when CanSpeedUpAfterScrollingMenu returns
		// false.
		Agent myAgent = agent;
		Quest myQuest = gc.quests.twitchQuest;
		InvItem myItem = myButton.scrollingButtonItem;
		if (!gc.quests.AgentHasSpaceForReward(myAgent, myQuest))
		{
			if (myButton.scrollingButtonItem != null)
			{
				myAgent.inventory.DropNewItem(myItem);
			}
		}
		else
		{
			if (myButton.scrollingButtonItem != null)
			{
				myAgent.inventory.AddItem(myItem.invItemName, myItem.invItemCount);
				myItem.ShowPickingUpText(myAgent);
			}
		}
		gc.mainGUI.HideScrollingMenu();
		if (gc.mainGUI.CanSpeedUpAfterScrollingMenu())
		{
			gc.mainTimeScale = gc.selectedTimeScale;
		}
		else if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode && gc.sessionDataBig.slowMotionMenus)
		{
			gc.mainTimeScale = 0.2f;
		}
		else
		{
			gc.mainTimeScale = gc.selectedTimeScale;
		}
		gc.twitchFunctions.twitchVote.SetActive(false);
	}
	
	/// <summary>
	/// Runs once per frame while this menu stays open, reading input for its agent. Keyboard users
	/// get mouse-wheel scrolling and a special-ability close key, every user gets cancel to close,
	/// and gamepads get page up and down. It also advances timeOnMenu and the vote countdown, and
	/// re-reads after each frame whether the personal menu is still open.
	/// </summary>
	public IEnumerator ScrollingMenuCoroutine()
	{
		bool openedScrollingMenuPersonal = false;
		if (agent != null && agent.mainGUI.openedScrollingMenuPersonal)
		{
			openedScrollingMenuPersonal = true;
		}
		// The shared menu follows the main GUI's open flag; the personal menu follows the local
		// copy refreshed at the end of each pass.
		while ((gc.mainGUI.openedScrollingMenu && !isPersonal) || (openedScrollingMenuPersonal && isPersonal))
		{
			if (agent != null && canPressButtons)
			{
				if (agent == gc.playerAgent)
				{
					if (agent.controllerType == "Keyboard")
					{
						if (Input.GetAxis("Mouse ScrollWheel") < 0)
						{
							// Each wheel notch moves the bar by 2 / (numButtons - 12), which is
							// two rows: about 0.071 for 40 rows.
							scrollBar.value -= yOffset / ((numButtons - numButtonsOnScreen) * yOffset) * 2;
						}
						else if (Input.GetAxis("Mouse ScrollWheel") > 0)
						{
							scrollBar.value += yOffset / ((numButtons - numButtonsOnScreen) * yOffset) * 2;
						}
						if (gc.playerControl.pressButtonDown("SpecialAbilityK", agent))
						{
							// The special-ability key cannot close the reward or character-select
							// menus, any menu once the level is finished, or a menu in the frame
							// it opened.
							if (!gc.finishedLevel && menuType != "Rewards" && menuType != "CharacterSelect" &&
							    !justOpened)
							{
								if (isPersonal)
								{
									gc.playerAgent.mainGUI.HideScrollingMenuPersonal();
								}
								else
								{
									gc.playerAgent.mainGUI.HideScrollingMenu();
								}
							}
						}
					}
					if (gc.playerControl.pressButtonDown("UICancel", agent))
					{
						if (!gc.finishedLevel && menuType != "Rewards" && menuType != "CharacterSelect")
						{
							if (isPersonal)
							{
								gc.playerAgent.mainGUI.HideScrollingMenuPersonal();
							}
							else
							{
								gc.playerAgent.mainGUI.HideScrollingMenu();
							}
						}
					}
					if (agent.controllerType == "Gamepad")
					{
						if (gc.playerControl.pressButtonDown("UIPageDown", agent))
						{
							// Paging moves 10 rows, clamped to the list, sets the scroll position
							// for the target row, then waits a frame so the scroller has built its
							// cell view before selecting it.
							int newButtonNum = Mathf.Clamp(curSelectedButtonNum + 10, 0, (int)numButtons - 1);
							if (usingEfficientScroller)
							{
								refreshing = true;
								scrollBar.value = 1f - yOffset / ((numButtons - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1));
								yield return null;
								try
								{
									agent.mainGUI.curSelected = scrollerController.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();
								}
								catch
								{
									Debug.LogError("ScrollingMenu PageDown Error");
								}
								refreshing = false;
							}
							agent.mainGUI.curSelectedChild = newButtonNum;
						}
						else if (gc.playerControl.pressButtonDown("UIPageUp", agent))
						{
							int newButtonNum = Mathf.Clamp(curSelectedButtonNum - 10, 0, (int)numButtons - 1);
							if (usingEfficientScroller)
							{
								refreshing = true;
								scrollBar.value = 1f - yOffset / ((numButtons - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1));
								yield return null;
								try
								{
									agent.mainGUI.curSelected = scrollerController.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();
								}
								catch
								{
									Debug.LogError("ScrollingMenu PageUp Error");
								}
								refreshing = false;
							}
							agent.mainGUI.curSelectedChild = newButtonNum;
						}
					}
				}
				else if (gc.coopMode || gc.fourPlayerMode)
				{
					// For other local players only cancel and gamepad paging are handled here.
					for (int i = 0; i < gc.playerAgentList.Count; i++)
					{
						Agent myPlayerAgent = gc.playerAgentList[i];
						if (agent == myPlayerAgent)
						{
							if (gc.playerControl.pressButtonDown("UICancel", agent))
							{
								if (!gc.finishedLevel && menuType != "Rewards" && menuType != "CharacterSelect")
								{
									if (isPersonal)
									{
										myPlayerAgent.mainGUI.HideScrollingMenuPersonal();
									}
									else
									{
										myPlayerAgent.mainGUI.HideScrollingMenu();
									}
								}
							}
							
							if (agent.controllerType == "Gamepad")
							{
								if (gc.playerControl.pressButtonDown("UIPageDown", agent))
								{
									int newButtonNum = Mathf.Clamp(curSelectedButtonNum + 10, 0, (int)numButtons - 1);
									if (usingEfficientScroller)
									{
										refreshing = true;
										// Scrolls only when the target row has no cell view yet.
										if (scrollerController.myScroller.GetCellViewAtDataIndex(newButtonNum) == null)
										{
											scrollBar.value = 1f - yOffset / ((numButtons - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1));
										}
										yield return null;
										try
										{
											agent.mainGUI.curSelected = scrollerController.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();
										}
										catch
										{
											Debug.LogError("ScrollingMenu PageDown Error");
										}
										refreshing = false;
									}
									agent.mainGUI.curSelectedChild = newButtonNum;
								}
								else if (gc.playerControl.pressButtonDown("UIPageUp", agent))
								{
                                    int newButtonNum = Mathf.Clamp(curSelectedButtonNum - 10, 0, (int)numButtons - 1);
									if (usingEfficientScroller)
									{
										refreshing = true;
										if (scrollerController.myScroller.GetCellViewAtDataIndex(newButtonNum) == null)
										{
											scrollBar.value = 1f - yOffset / ((numButtons - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1));
										}
										yield return null;
										try
										{
											agent.mainGUI.curSelected = scrollerController.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();
										}
										catch
										{
											Debug.LogError("ScrollingMenu PageUp Error");
										}
										refreshing = false;
									}
									agent.mainGUI.curSelectedChild = newButtonNum;
								}
							}
						}
					}
				}
			}
			// Divides by timeScale to count time as if unscaled: at time scale 0.2, a 0.004-second
			// frame adds 0.02 seconds.
			if (Time.timeScale > 0)
			{
				timeOnMenu += Time.deltaTime * (1 / Time.timeScale);
			}
			// Only the locally controlled player's menu runs the vote clock, on scaled time; at
			// the limit CountdownFinished presses the winning row.
			if (twitchCountdownOn && agent == gc.playerAgent)
			{
				twitchCountdown += Time.deltaTime;
				if (twitchCountdown >= twitchCountdownLimit)
				{
					CountdownFinished();
				}
			}
			yield return null;
			// Refreshed after the yield, so the loop ends in the frame after the personal menu
			// closes.
			if (agent != null)
			{
				if (agent.mainGUI.openedScrollingMenuPersonal)
				{
					openedScrollingMenuPersonal = true;
				}
				else
				{
					openedScrollingMenuPersonal = false;
				}
			}
		}
	}

	/// <summary>
	/// Ends the vote and presses the winning row through its cell view. A tally result of -1 stands
	/// for no winner, and a random row is chosen instead.
	/// </summary>
	public void CountdownFinished()
	{
		twitchCountdownOn = false;
		int myRand = 0;
		int votedRand = gc.twitchFunctions.TallyVote(agent.isPlayer);
		if (votedRand == -1)
		{
			myRand = UnityEngine.Random.Range(0, buttonsData.Count);
		}
		else
		{
			myRand = votedRand;
		}
		PushedButton(scrollerController.myScroller.GetCellViewAtDataIndex(myRand).GetComponent<ButtonHelper>());
	}

	/// <summary>
	/// Rebuilds the scene object named DummyAgent as mySlotAgentType, then lists its stats, special
	/// ability, traits and starting items in detailsText.
	/// </summary>
	public void ShowAgentStats(string mySlotAgentType)
	{
		Agent dummyAgent = GameObject.Find("DummyAgent").GetComponent<Agent>();
		// Items, equipment and traits are reset first, so nothing from the previously shown
		// character carries into SetupAgentStats.
		dummyAgent.agentHitboxScript.canHaveFacialHair = false;
		dummyAgent.inventory.DestroyAllItems();
		dummyAgent.inventory.startingHeadPiece = string.Empty;
		dummyAgent.inventory.equippedSpecialAbility = null;
		dummyAgent.inventory.defaultArmorHead = null;
		dummyAgent.inventory.equippedArmor = null;
		dummyAgent.inventory.equippedArmorHead = null;
		dummyAgent.agentName = mySlotAgentType;
		dummyAgent.statusEffects.TraitList.Clear();
		dummyAgent.SetupAgentStats(string.Empty);

		// Stats print as mod + 1 out of 4, so a mod of 1 reads 2/4.
		detailsText.text = "<color=yellow>- " + gc.nameDB.GetName("Stats", "Interface") + " - </color>"
			+ "\n" + gc.nameDB.GetName("Endurance", "Interface") + ": " + (dummyAgent.enduranceStatMod + 1) + "/4"
				+ "\n" + gc.nameDB.GetName("Strength", "Interface") + ": " + (dummyAgent.strengthStatMod + 1) + "/4"
				+ "\n" + gc.nameDB.GetName("Accuracy", "Interface") + ": " + (dummyAgent.accuracyStatMod + 1) + "/4"
				+ "\n" + gc.nameDB.GetName("Speed", "Interface") + ": " + (dummyAgent.speedStatMod + 1) + "/4\n";
		if (dummyAgent.inventory.equippedSpecialAbility != null)
		{
			detailsText.text = detailsText.text + "\n<color=yellow>- " + gc.nameDB.GetName("SpecialAbility", "Interface") + " - </color>\n"
				+ "<color=cyan>" + gc.nameDB.GetName(dummyAgent.inventory.equippedSpecialAbility.invItemName, "Item") + "</color>\n"
			        + "<color=white>" + gc.nameDB.GetName(dummyAgent.inventory.equippedSpecialAbility.invItemName, "Description") + "</color>\n";
		}
		detailsText.text = detailsText.text + "\n<color=yellow>- " + gc.nameDB.GetName("Traits", "Interface") + " - </color>\n";
		foreach (Trait trait in dummyAgent.statusEffects.TraitList)
		{
			detailsText.text = detailsText.text + "<color=cyan>" + gc.nameDB.GetName(trait.traitName, "StatusEffect") +
			                   "</color>\n<color=white>" + gc.nameDB.GetName(trait.traitName, "Description") + "</color>\n";
		}
		detailsText.text = detailsText.text + "\n<color=yellow>- " + gc.nameDB.GetName("StartingItems", "Interface") + " - </color>\n";
		// A count is shown only for stacks above one that are not weapons, armour or headgear.
		foreach (InvItem invItem in dummyAgent.inventory.InvItemList)
		{
			if (invItem.invItemName != null)
			{
				detailsText.text = detailsText.text + invItem.invItemRealName;
				if (invItem.invItemCount > 1 && invItem.itemType != "WeaponProjectile" && invItem.itemType != "WeaponMelee" && !invItem.isArmor && !invItem.isArmorHead)
				{
					detailsText.text = detailsText.text + " (" + invItem.invItemCount + ")\n";
				}
				else
				{
					detailsText.text = detailsText.text + "\n";
				}
			}
		}
	}
}
