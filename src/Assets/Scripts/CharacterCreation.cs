/*
 * Builds the character-creation screen's starting state and holds the character being edited.
 * Awake looks up each panel, button, text field, scroll view and details box in the canvas
 * hierarchy by child name. It then fills the appearance option lists in a fixed order, takes the
 * button sprites from the game resources by index, and switches the prompts and sub-menus off so
 * only the top level shows. The fields are shared state for the rest of the partial class: the
 * chosen name, description, attributes, appearance strings, traits, items and ability, plus
 * selection, scrolling and menu flags. JustOpenedYield and JustClosedYield clear one-frame flags,
 * and CanHaveTrait filters out unlocks a non-server player may not take.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class CharacterCreation : MonoBehaviour {
	
	/// <summary>
	/// Read from the static GameController.gameController in Awake, so that instance must already
	/// exist when this component wakes or every later lookup through gc throws.
	/// </summary>
	public GameController gc;
	/// <summary>
	/// Taken from gc in Awake. Its gui collection supplies the ten button sprites assigned near the
	/// end of Awake.
	/// </summary>
	public GameResources gr;
	public Transform tr;
	public Canvas canvas;
	public Agent agent;
	public Agent dummyAgent;
	public PlayfieldObject otherObject;
	public int slotNumber;
	/// <summary>
	/// Set to "CharacterCreation" in Awake. The four scroller controllers get their own menuType
	/// strings there: "Load", "Traits", "Items" and "Abilities".
	/// </summary>
	public string menuType;
	public float timeOnMenu;
	/// <summary>
	/// Switched on as the last step of Awake.
	/// </summary>
	public bool usingEfficientScroller;
	public bool refreshing;
	/// <summary>
	/// Awake sets this to true. cantPressButtons is a separate field and is not set here.
	/// </summary>
	public bool canPressButtons;
	public bool cantPressButtons;
	/// <summary>
	/// JustOpenedYield only clears this flag, so a caller must set it to true before starting that
	/// coroutine.
	/// </summary>
	public bool justOpened;
	/// <summary>
	/// Set and cleared by JustClosedYield itself, with one frame between the two.
	/// </summary>
	public bool justClosed;
	public bool justDeleted;
	public bool openedAlready;
	public bool showingCharacterCreation;
	public bool loadedCharacter;
	public bool needSave;
	public bool deleteMode;
	/// <summary>
	/// Awake sets this to true, so a fresh screen starts out sorting by name.
	/// </summary>
	public bool sortByName;
	public bool justPressedSortBy;
	public string curDeleting;
	public int openLoadCount;
	public List<string> removeCustomCharacters = new List<string>();

	/// <summary>
	/// Each UI reference below is filled in Awake by walking the hierarchy from this transform.
	/// None is expected to be set in the inspector, because Awake overwrites them.
	/// </summary>
	public Text titleText;
	public Transform menuSelector;
	public Text menuSelectorText;
	public Transform attributesMenu;
	public Transform savePrompt;
	public Transform clearCharacterPrompt;
	public Transform cancelPrompt;
	public Transform notification;
	public Transform loadMenu;
	public Text loadMenuTitleText;
	public Transform deletePrompt;
	public Transform traitsMenu;
	public Transform itemsMenu;
	public Transform abilitiesMenu;
	public Transform basicDetails;
	public Transform appearance;
	public Transform pointTally;
	public Text pointTallyText;
	public NuggetSlot nuggetSlot;
	public GameObject slotAgent;

	/// <summary>
	/// Attribute buttons are children of the Attributes panel, and appearance buttons are children
	/// of the Appearance panel. Each row's value label is the "Text2" child of the same object.
	/// </summary>
	public MenuButtonHelper strengthButton;
	public MenuButtonHelper enduranceButton;
	public MenuButtonHelper accuracyButton;
	public MenuButtonHelper speedButton;
	public MenuButtonHelper bodyTypeButton;
	public MenuButtonHelper bodyColorButton;
	public MenuButtonHelper hairTypeButton;
	public MenuButtonHelper hairColorButton;
	public MenuButtonHelper facialHairButton;
	public MenuButtonHelper skinColorButton;
	public MenuButtonHelper legsColorButton;
	public MenuButtonHelper eyesTypeButton;
	public MenuButtonHelper eyesColorButton;
	public MenuButtonHelper startingHeadPieceButton;
	public MenuButtonHelper randomizeButton;
	/// <summary>
	/// These controls are found under different parents. Save is under PointTally, Delete is under
	/// LoadSelection, and Sort By, Clear, the first Cancel and Load sit directly under this
	/// transform.
	/// </summary>
	public MenuButtonHelper saveCharacterButton;
	public MenuButtonHelper deleteButton;
	public MenuButtonHelper sortByButton;
	public Text sortByText;
	public MenuButtonHelper clearCharacterButton;
	public MenuButtonHelper cancelButton;
	/// <summary>
	/// Found as the "Cancel" child of LoadSelection. It is a different object from cancelButton,
	/// which is the "Cancel" directly under this transform.
	/// </summary>
	public MenuButtonHelper cancelButton2;
	public MenuButtonHelper loadButton;

	public Text enduranceTextAmount;
	public Text strengthTextAmount;
	public Text accuracyTextAmount;
	public Text speedTextAmount;
	public Text bodyTypeText;
	public Text bodyColorText;
	public Text hairTypeText;
	public Text hairColorText;
	public Text facialHairText;
	public Text skinColorText;
	public Text legsColorText;
	public Text eyesTypeText;
	public Text eyesColorText;
	public Text startingHeadPieceText;

	public Transform characterName;
	public Transform characterDescription;
	public InputField characterNameField;
	public InputField descriptionField;

	/// <summary>
	/// There are four scroll setups: Load, Traits, Items and Abilities. Each one has a ScrollRect,
	/// its "Content" child and a sibling Scrollbar, all found under that menu's panel.
	/// </summary>
	public ScrollRect scrollViewLoad;
	public GameObject contentLoad;
	public Scrollbar scrollBarLoad;
	public ScrollRect scrollViewTraits;
	public GameObject contentTraits;
	public Scrollbar scrollBarTraits;
	public ScrollRect scrollViewItems;
	public GameObject contentItems;
	public Scrollbar scrollBarItems;
	public ScrollRect scrollViewAbilities;
	public GameObject contentAbilities;
	public Scrollbar scrollBarAbilities;
	public ScrollerController scrollerControllerLoad;
	public ScrollerController scrollerControllerTraits;
	public ScrollerController scrollerControllerItems;
	public ScrollerController scrollerControllerAbilities;

	/// <summary>
	/// There is one details box per menu. The Attributes box has only a title and a text, with no
	/// image, unlike the other four.
	/// </summary>
	public GameObject detailsLoad;
	public Text detailsTitleLoad;
	public Text detailsTextLoad;
	public Image detailsImageLoad;
	public GameObject detailsAttributes;
	public Text detailsTitleAttributes;
	public Text detailsTextAttributes;
	public GameObject detailsTraits;
	public Text detailsTitleTraits;
	public Text detailsTextTraits;
	public Image detailsImageTraits;
	public GameObject detailsItems;
	public Text detailsTitleItems;
	public Text detailsTextItems;
	public Image detailsImageItems;
	public GameObject detailsAbilities;
	public Text detailsTitleAbilities;
	public Text detailsTextAbilities;
	public Image detailsImageAbilities;

	public Transform instructionText;
	public Text instructionTextMain;
	public Text instructionText1;
	public Text instructionText2;
	public Text instructionText3;
	public Image instructionTextImage1;
	public Image instructionTextImage2;
	public Image instructionTextImage3;
	public Image instructionTextImage4;
	public Image instructionTextImageLB;
	public Image instructionTextImageRB;

	/// <summary>
	/// There are five sprite pairs (normal, selected, locked, red, grey), each with a second
	/// variant. Awake copies them from gr.gui by fixed index.
	/// </summary>
	public Sprite solidObjectButton;
	public Sprite solidObjectButton2;
	public Sprite solidObjectButtonSelected;
	public Sprite solidObjectButtonSelected2;
	public Sprite solidObjectButtonLocked;
	public Sprite solidObjectButtonLocked2;
	public Sprite solidObjectButtonRed;
	public Sprite solidObjectButtonRed2;
	public Sprite solidObjectButtonGrey;
	public Sprite solidObjectButtonGrey2;

	public string selectedSpace;
	public string previousSelectedSpace;
	public string previousSelectedSpaceLoad;
	public Selectable previousCurSelectedMainGUI;
	public Selectable previousCurSelectedMainGUILoad;
	public Selectable previousCurSelectedMenuGUI;
	public Selectable curSelectedBasicDetails;
	public Selectable curSelectedAttributes;
	public Selectable curSelectedAppearance;
	public Selectable curSelectedTraits;
	public Selectable curSelectedItems;
	public Selectable curSelectedAbilities;
	public int curSelectedChildTraits;
	public int curSelectedChildItems;
	public int curSelectedChildAbilities;
	public ButtonHelper curSelectedButton;
	public int curSelectedButtonNum;

	/// <summary>
	/// Awake sets these two layout constants to 46 and 16.
	/// </summary>
	public float yOffset;
	public float numButtonsOnScreen;
	public float numButtonsLoad;
	public float numButtonsTraits;
	public float numButtonsItems;
	public float numButtonsAbilities;
	public float totalSizeLoad;
	public float totalSizeTraits;
	public float totalSizeItems;
	public float totalSizeAbilities;
	/// <summary>
	/// There is one button-data list and one unlock list per scrolled menu, matching the four
	/// ScrollerControllers Awake tags with menuType.
	/// </summary>
	public List<ButtonData> buttonsDataLoad = new List<ButtonData>();
	public List<ButtonData> buttonsDataTraits = new List<ButtonData>();
	public List<ButtonData> buttonsDataItems = new List<ButtonData>();
	public List<ButtonData> buttonsDataAbilities = new List<ButtonData>();
	public List<Unlock> listUnlocksTraits = new List<Unlock>();
	public List<Unlock> listUnlocksItems = new List<Unlock>();
	public List<Unlock> listUnlocksAbilities = new List<Unlock>();
	public List<Unlock> smallTraitList = new List<Unlock>();
	public List<InvItem> smallRewardList = new List<InvItem>();
	public List<string> smallLevelFeelingList = new List<string>();

	public int twitchButtonNum;
	public bool twitchCountdownOn;
	public float twitchCountdown;
	public int twitchCountdownLimit;

	/// <summary>
	/// The character currently being built. The appearance strings hold option names of the kind
	/// listed in the matching lists below.
	/// </summary>
	public string nameChosen;
	public string descriptionChosen;
	public string bodyType;
	public string bodyColor;
	public string hairType;
	public string hairColor;
	public string facialHair;
	public string skinColor;
	public string legsColor;
	public string eyesType;
	public string eyesColor;
	public string startingHeadPiece;
	/// <summary>
	/// Awake fills these lists with Add calls, so an option's index is its position in the calls.
	/// That index changes if an entry is added, removed or reordered.
	/// </summary>
	public List<string> bodyTypes = new List<string>();
	public List<string> bodyColors = new List<string>();
	public List<string> hairTypes = new List<string>();
	public List<string> hairColors = new List<string>();
	public List<string> facialHairTypes = new List<string>();
	public List<string> skinColors = new List<string>();
	public List<string> legsColors = new List<string>();
	public List<string> eyesTypes = new List<string>();
	public List<string> eyesColors = new List<string>();
	public List<string> startingHeadPieces = new List<string>();
	public int endurance;
	public int strength;
	public int accuracy;
	public int speed;
	public int totalPoints;
	public int usedPoints;
	public int traitCount;
	public int traitLimit;
	public int itemCount;
	public int itemLimit;
	public List<Unlock> traitsChosen = new List<Unlock>();
	public List<Unlock> itemsChosen = new List<Unlock>();
	public string abilityChosen;
	
	/// <summary>
	/// Caches the UI hierarchy, sets defaults, fills the option lists and hides the sub-panels.
	/// Each step depends on the named children existing, and the order matters where a lookup
	/// starts from a transform found earlier.
	/// </summary>
	void Awake(){
		// gr is read through gc on the next line, so gc must be assigned first.
		gc = GameController.gameController;
		gr = gc.gameResources;
		tr = transform;
		
		canvas = GetComponent<Canvas>();
		// Transform.Find returns null for a missing child, and the chained GetComponent then
		// throws a NullReferenceException. That aborts the rest of Awake and leaves every later
		// field unset, so each name here must match the scene exactly.
		titleText = tr.Find("CharacterCreationTitle").GetComponent<Text>();
        menuSelector = tr.Find("MenuSelector").transform;
        menuSelectorText = menuSelector.Find("Text2").GetComponent<Text>();
		attributesMenu = tr.Find("Attributes");
		savePrompt = tr.Find("SavePrompt");
		clearCharacterPrompt = tr.Find("ClearCharacterPrompt");
		cancelPrompt = tr.Find("CancelPrompt");
		notification = tr.Find("Notification");
		loadMenu = tr.Find("LoadSelection");
		loadMenuTitleText = loadMenu.Find("LoadSelectionTitle").GetComponent<Text>();
		// The delete prompt is looked up under the load menu, not under this transform. loadMenu
		// must therefore be found first.
		deletePrompt = loadMenu.transform.Find("DeletePrompt");
		traitsMenu = tr.Find("TraitSelection");
		itemsMenu = tr.Find("ItemSelection");
		basicDetails = tr.Find("BasicDetails");
		appearance = tr.Find("Appearance");
		pointTally = tr.Find("PointTally").transform;
        // Found under the PointTally panel found on the line before.
        pointTallyText = pointTally.Find("DetailsText").GetComponent<Text>();

		strengthButton = attributesMenu.Find("Strength").GetComponent<MenuButtonHelper>();
        enduranceButton = attributesMenu.Find("Endurance").GetComponent<MenuButtonHelper>();
        accuracyButton = attributesMenu.Find("Accuracy").GetComponent<MenuButtonHelper>();
        speedButton = attributesMenu.Find("Speed").GetComponent<MenuButtonHelper>();

		bodyTypeButton = appearance.Find("BodyType").GetComponent<MenuButtonHelper>();
		bodyColorButton = appearance.Find("BodyColor").GetComponent<MenuButtonHelper>();
		hairTypeButton = appearance.Find("HairType").GetComponent<MenuButtonHelper>();
		hairColorButton = appearance.Find("HairColor").GetComponent<MenuButtonHelper>();
		facialHairButton = appearance.Find("FacialHair").GetComponent<MenuButtonHelper>();
		skinColorButton = appearance.Find("SkinColor").GetComponent<MenuButtonHelper>();
		legsColorButton = appearance.Find("LegsColor").GetComponent<MenuButtonHelper>();
        eyesTypeButton = appearance.Find("EyesType").GetComponent<MenuButtonHelper>();
        eyesColorButton = appearance.Find("EyesColor").GetComponent<MenuButtonHelper>();
        startingHeadPieceButton = appearance.Find("StartingHeadPiece").GetComponent<MenuButtonHelper>();
        randomizeButton = appearance.Find("Randomize").GetComponent<MenuButtonHelper>();

		saveCharacterButton = pointTally.Find("SaveCharacterButton").GetComponent<MenuButtonHelper>();
		deleteButton = loadMenu.Find("DeleteCharacterButton").GetComponent<MenuButtonHelper>();
		sortByButton = tr.Find("SortByButton").GetComponent<MenuButtonHelper>();
        sortByText = tr.Find("SortByText").GetComponent<Text>();
		clearCharacterButton = tr.Find("ClearCharacterButton").GetComponent<MenuButtonHelper>();
		cancelButton = tr.Find("Cancel").GetComponent<MenuButtonHelper>();
		cancelButton2 = loadMenu.Find("Cancel").GetComponent<MenuButtonHelper>();
		loadButton = tr.Find("LoadCharacterButton").GetComponent<MenuButtonHelper>();
		
        // On console builds the load button is hidden. It is still looked up first, so the
        // "LoadCharacterButton" child must exist there too.
        if (gc.consoleVersion){
			loadButton.gameObject.SetActive(false);
		}

        enduranceTextAmount = attributesMenu.Find("Endurance").Find("Text2").GetComponent<Text>();
        strengthTextAmount = attributesMenu.Find("Strength").Find("Text2").GetComponent<Text>();
        accuracyTextAmount = attributesMenu.Find("Accuracy").Find("Text2").GetComponent<Text>();
        speedTextAmount = attributesMenu.Find("Speed").Find("Text2").GetComponent<Text>();

        bodyTypeText = appearance.Find("BodyType").Find("Text2").GetComponent<Text>();
        bodyColorText = appearance.Find("BodyColor").Find("Text2").GetComponent<Text>();
        hairTypeText = appearance.Find("HairType").Find("Text2").GetComponent<Text>();
        hairColorText = appearance.Find("HairColor").Find("Text2").GetComponent<Text>();
        facialHairText = appearance.Find("FacialHair").Find("Text2").GetComponent<Text>();
        skinColorText = appearance.Find("SkinColor").Find("Text2").GetComponent<Text>();
        legsColorText = appearance.Find("LegsColor").Find("Text2").GetComponent<Text>();
        eyesTypeText = appearance.Find("EyesType").Find("Text2").GetComponent<Text>();
        eyesColorText = appearance.Find("EyesColor").Find("Text2").GetComponent<Text>();
        startingHeadPieceText = appearance.Find("StartingHeadPiece").Find("Text2").GetComponent<Text>();

		characterName = basicDetails.Find("CharacterName");
		characterDescription = basicDetails.Find("CharacterDescription");
		
		// Goes through the BasicDetails panel again instead of reusing characterName. The result
		// is the same child as characterName's "CharacterNameField".
		characterNameField = basicDetails.Find("CharacterName").transform.Find("CharacterNameField").GetComponent<InputField>();
		descriptionField = basicDetails.Find("CharacterDescription").transform.Find("CharacterDescriptionField").GetComponent<InputField>();
		
		// Found here, not with the other panels, but still before its ScrollView, Scrollbar,
		// Details and ScrollerController lookups below, which all start from it.
		abilitiesMenu = tr.Find("AbilitiesSelection");
		
		scrollViewLoad = loadMenu.Find("ScrollView").GetComponent<ScrollRect>();
		contentLoad = scrollViewLoad.transform.Find("Content").gameObject;
		scrollBarLoad = loadMenu.Find("Scrollbar").GetComponent<Scrollbar>();
		
		scrollViewTraits = traitsMenu.Find("ScrollView").GetComponent<ScrollRect>();
		contentTraits = scrollViewTraits.transform.Find("Content").gameObject;
		scrollBarTraits = traitsMenu.Find("Scrollbar").GetComponent<Scrollbar>();
		
		scrollViewItems = itemsMenu.Find("ScrollView").GetComponent<ScrollRect>();
		contentItems = scrollViewItems.transform.Find("Content").gameObject;
		scrollBarItems = itemsMenu.Find("Scrollbar").GetComponent<Scrollbar>();
		
		scrollViewAbilities = abilitiesMenu.Find("ScrollView").GetComponent<ScrollRect>();
		contentAbilities = scrollViewAbilities.transform.Find("Content").gameObject;
		scrollBarAbilities = abilitiesMenu.Find("Scrollbar").GetComponent<Scrollbar>();
		
		// The preview slot is two levels down, under Appearance, then CharacterCreationBigSlot,
		// then SlotAgent.
		slotAgent = appearance.Find("CharacterCreationBigSlot").transform.Find("SlotAgent").gameObject;

		detailsLoad = loadMenu.Find("Details").gameObject;
		detailsTitleLoad = detailsLoad.transform.Find("DetailsTitle").GetComponent<Text>();
		detailsTextLoad = detailsLoad.transform.Find("DetailsText").GetComponent<Text>();
		detailsImageLoad = detailsLoad.transform.Find("DetailsImage").GetComponent<Image>();
		
		detailsAttributes = attributesMenu.Find("Details").gameObject;
		detailsTitleAttributes = detailsAttributes.transform.Find("DetailsTitle").GetComponent<Text>();
		detailsTextAttributes = detailsAttributes.transform.Find("DetailsText").GetComponent<Text>();
		
		detailsTraits = traitsMenu.Find("Details").gameObject;
		detailsTitleTraits = detailsTraits.transform.Find("DetailsTitle").GetComponent<Text>();
		detailsTextTraits = detailsTraits.transform.Find("DetailsText").GetComponent<Text>();
		detailsImageTraits = detailsTraits.transform.Find("DetailsImage").GetComponent<Image>();
		
		detailsItems = itemsMenu.Find("Details").gameObject;
		detailsTitleItems = detailsItems.transform.Find("DetailsTitle").GetComponent<Text>();
		detailsTextItems = detailsItems.transform.Find("DetailsText").GetComponent<Text>();
		detailsImageItems = detailsItems.transform.Find("DetailsImage").GetComponent<Image>();
		
		detailsAbilities = abilitiesMenu.Find("Details").gameObject;
		detailsTitleAbilities = detailsAbilities.transform.Find("DetailsTitle").GetComponent<Text>();
		detailsTextAbilities = detailsAbilities.transform.Find("DetailsText").GetComponent<Text>();
		detailsImageAbilities = detailsAbilities.transform.Find("DetailsImage").GetComponent<Image>();
		
		instructionText = tr.Find("InstructionText").transform;
		instructionTextMain = tr.Find("InstructionTextMain").GetComponent<Text>();
		instructionText1 = instructionText.Find("InstructionText1").GetComponent<Text>();
		instructionText2 = instructionText.Find("InstructionText2").GetComponent<Text>();
		instructionText3 = instructionText.Find("InstructionText3").GetComponent<Text>();
		instructionTextImage1 = instructionText.Find("InstructionTextImage1").GetComponent<Image>();
		instructionTextImage2 = instructionText.Find("InstructionTextImage2").GetComponent<Image>();
		instructionTextImage3 = instructionText.Find("InstructionTextImage3").GetComponent<Image>();
		instructionTextImage4 = instructionText.Find("InstructionTextImage4").GetComponent<Image>();
		instructionTextImageLB = instructionText.Find("InstructionTextImageLB").GetComponent<Image>();
		instructionTextImageRB = instructionText.Find("InstructionTextImageRB").GetComponent<Image>();
		
		// For Simplified Chinese, or when special character size fitting is on, best-fit resizing
		// is turned off on all five details texts. They then keep the font size set in the scene.
		if (gc.sessionDataBig.gameLanguage == "schinese" || gc.sessionDataBig.specialCharacterSizeFitting){
			detailsTextAttributes.resizeTextForBestFit = false;
			detailsTextLoad.resizeTextForBestFit = false;
			detailsTextTraits.resizeTextForBestFit = false;
			detailsTextItems.resizeTextForBestFit = false;
			detailsTextAbilities.resizeTextForBestFit = false;
		}
		
		nuggetSlot = tr.Find("NuggetSlot").GetComponent<NuggetSlot>();
		
		yOffset = 46;
		numButtonsOnScreen = 16;
		
		canPressButtons = true;
		
		// Identifies this screen's menu type.
		menuType = "CharacterCreation";
		
		sortByName = true;

        // The first group of 40 body types, plus "Mayor" when level6Ready is set. The G_ entries
        // follow, so the first G_ entry is at index 40, or at 41 when Mayor was added.
        bodyTypes.Add("Assassin");
        bodyTypes.Add("Athlete");
        bodyTypes.Add("Bartender");
        bodyTypes.Add("Bouncer");
        bodyTypes.Add("Businessman");
		bodyTypes.Add("Cannibal");
		bodyTypes.Add("Comedian");
        bodyTypes.Add("Cop");
        bodyTypes.Add("Doctor");
        bodyTypes.Add("DrugDealer");
        bodyTypes.Add("Gangbanger");
        bodyTypes.Add("Generic");
        bodyTypes.Add("Gorilla");
        bodyTypes.Add("Guard");
        bodyTypes.Add("Guard2");
        bodyTypes.Add("Hacker");
        bodyTypes.Add("Hobo");
        bodyTypes.Add("OfficeDrone");
        bodyTypes.Add("ResistanceLeader");
        bodyTypes.Add("Robot");
        bodyTypes.Add("Scientist");
		bodyTypes.Add("ShapeShifter");
        bodyTypes.Add("Shopkeeper");
        bodyTypes.Add("Slave");
        bodyTypes.Add("Slavemaster");
        bodyTypes.Add("Soldier");
        bodyTypes.Add("Thief");
        bodyTypes.Add("Vampire");
        bodyTypes.Add("WerewolfB");
        bodyTypes.Add("Worker");
        bodyTypes.Add("Wrestler");
		bodyTypes.Add("UpperCruster");
		bodyTypes.Add("Mafia");
		bodyTypes.Add("Cop2");
		bodyTypes.Add("Musician");
		bodyTypes.Add("Clerk");
		bodyTypes.Add("ButlerBot");
		bodyTypes.Add("CopBot");
		bodyTypes.Add("Alien");
		bodyTypes.Add("Firefighter");	
		
		if (gc.level6Ready){
			bodyTypes.Add("Mayor");
		}
		
        // The G_ group has 36 entries, fewer than the 40 in the plain group. For example, there is
        // no G_Guard2, G_ShapeShifter, G_ButlerBot or G_Alien. A plain name and its G_ name are
        // therefore not a fixed distance apart. The total is 76 names, or 78 with level6Ready.
        bodyTypes.Add("G_Assassin");
        bodyTypes.Add("G_Athlete");
        bodyTypes.Add("G_Bartender");
        bodyTypes.Add("G_Bouncer");
        bodyTypes.Add("G_Businessman");
		bodyTypes.Add("G_Cannibal");
		bodyTypes.Add("G_Comedian");
        bodyTypes.Add("G_Cop");
        bodyTypes.Add("G_Doctor");
        bodyTypes.Add("G_DrugDealer");
        bodyTypes.Add("G_Gangbanger");
        bodyTypes.Add("G_Generic");
        bodyTypes.Add("G_Gorilla");
        bodyTypes.Add("G_Guard");
        bodyTypes.Add("G_Hacker");
        bodyTypes.Add("G_Hobo");
        bodyTypes.Add("G_OfficeDrone");
        bodyTypes.Add("G_ResistanceLeader");
        bodyTypes.Add("G_Robot");
        bodyTypes.Add("G_Scientist");
        bodyTypes.Add("G_Shopkeeper");
        bodyTypes.Add("G_Slave");
        bodyTypes.Add("G_Slavemaster");
        bodyTypes.Add("G_Soldier");
        bodyTypes.Add("G_Thief");
        bodyTypes.Add("G_Vampire");
        bodyTypes.Add("G_WerewolfB");
        bodyTypes.Add("G_Worker");
        bodyTypes.Add("G_Wrestler");
		bodyTypes.Add("G_UpperCruster");
		bodyTypes.Add("G_Mafia");
		bodyTypes.Add("G_Cop2");
		bodyTypes.Add("G_Musician");
		bodyTypes.Add("G_Clerk");
		bodyTypes.Add("G_CopBot");
		bodyTypes.Add("G_Firefighter");		
		
		if (gc.level6Ready){
			bodyTypes.Add("G_Mayor");
		}

        // 23 entries: 11 plain colours followed by 12 skin names. legsColors uses this same order,
        // but skinColors puts the skin names first. Index 0 is "White" here and in legsColors, but
        // "SuperPaleSkin" in skinColors.
        bodyColors.Add("White");
        bodyColors.Add("Black");
        bodyColors.Add("Grey");
        bodyColors.Add("Brown");
        bodyColors.Add("Blonde");
        bodyColors.Add("Orange");
        bodyColors.Add("Red");
        bodyColors.Add("Green");
        bodyColors.Add("Blue");
		bodyColors.Add("Purple");
		bodyColors.Add("Pink");
		bodyColors.Add("SuperPaleSkin");
		bodyColors.Add("PaleSkin");
		bodyColors.Add("WhiteSkin");
		bodyColors.Add("PinkSkin");
		bodyColors.Add("GoldSkin");
		bodyColors.Add("MixedSkin");
		bodyColors.Add("LightBlackSkin");
		bodyColors.Add("BlackSkin");
		bodyColors.Add("GorillaSkin");
		bodyColors.Add("WerewolfSkin");
		bodyColors.Add("ZombieSkin1");
		bodyColors.Add("ZombieSkin2");

        // 33 hair options. The last nine (the two masks, Hoodie and the six "Head" entries) come
        // after the ordinary styles.
        hairTypes.Add("Afro");
        hairTypes.Add("Bald");
        hairTypes.Add("Balding");
        hairTypes.Add("BangsLong");
        hairTypes.Add("BangsMedium");
        hairTypes.Add("Curtains");
        hairTypes.Add("Cutoff");
        hairTypes.Add("FlatLong");
        hairTypes.Add("Leia");
        hairTypes.Add("HoboBeard");
        hairTypes.Add("MessyLong");
        hairTypes.Add("Military");
        hairTypes.Add("Mohawk");
        hairTypes.Add("Normal");
        hairTypes.Add("NormalHigh");
        hairTypes.Add("Pompadour");
        hairTypes.Add("Ponytail");
        hairTypes.Add("PuffyLong");
        hairTypes.Add("PuffyShort");
        hairTypes.Add("Sidewinder");
        hairTypes.Add("Spiky");
        hairTypes.Add("SpikyShort");
        hairTypes.Add("Suave");
        hairTypes.Add("Wave");
        hairTypes.Add("SlavemasterMask");
        hairTypes.Add("AssassinMask");
		hairTypes.Add("Hoodie");
		hairTypes.Add("GorillaHead");
		hairTypes.Add("RobotHead");
		hairTypes.Add("CopBotHead");
		hairTypes.Add("ButlerBotHead");
		hairTypes.Add("WerewolfHead");
		hairTypes.Add("AlienHead");
		
		// 5 options, with "None" at index 0.
		facialHairTypes.Add("None");
		facialHairTypes.Add("Mustache");
		facialHairTypes.Add("MustacheCircus");
		facialHairTypes.Add("MustacheRedneck");
		facialHairTypes.Add("Beard");

        // 11 colours, with "Brown" at index 0. eyesColors has the same 11 names in a different
        // order, starting with "White".
        hairColors.Add("Brown");
        hairColors.Add("Black");
        hairColors.Add("Blonde");
        hairColors.Add("Orange");
        hairColors.Add("Grey");
        hairColors.Add("Red");
        hairColors.Add("Green");
        hairColors.Add("Purple");
        hairColors.Add("Pink");
		hairColors.Add("Blue");
		hairColors.Add("White");

		// The same 23 names as bodyColors, with the 12 skin names moved to the front.
		skinColors.Add("SuperPaleSkin");
		skinColors.Add("PaleSkin");
		skinColors.Add("WhiteSkin");
		skinColors.Add("PinkSkin");
		skinColors.Add("GoldSkin");
		skinColors.Add("MixedSkin");
		skinColors.Add("LightBlackSkin");
		skinColors.Add("BlackSkin");
		skinColors.Add("GorillaSkin");
		skinColors.Add("WerewolfSkin");
		skinColors.Add("ZombieSkin1");
		skinColors.Add("ZombieSkin2");
        skinColors.Add("White");
        skinColors.Add("Black");
        skinColors.Add("Grey");
        skinColors.Add("Brown");
        skinColors.Add("Blonde");
        skinColors.Add("Orange");
        skinColors.Add("Red");
        skinColors.Add("Green");
        skinColors.Add("Blue");
        skinColors.Add("Purple");
        skinColors.Add("Pink");

        legsColors.Add("White");
        legsColors.Add("Black");
        legsColors.Add("Grey");
        legsColors.Add("Brown");
        legsColors.Add("Blonde");
        legsColors.Add("Orange");
        legsColors.Add("Red");
        legsColors.Add("Green");
        legsColors.Add("Blue");
        legsColors.Add("Purple");
		legsColors.Add("Pink");
		
		legsColors.Add("SuperPaleSkin");
		legsColors.Add("PaleSkin");
		legsColors.Add("WhiteSkin");
		legsColors.Add("PinkSkin");
		legsColors.Add("GoldSkin");
		legsColors.Add("MixedSkin");
		legsColors.Add("LightBlackSkin");
		legsColors.Add("BlackSkin");
		legsColors.Add("GorillaSkin");
		legsColors.Add("WerewolfSkin");
		legsColors.Add("ZombieSkin1");
		legsColors.Add("ZombieSkin2");

        // 6 eye types, with "Eyes" at index 0.
        eyesTypes.Add("Eyes");
        eyesTypes.Add("EyesWide");
        eyesTypes.Add("EyesNarrow");
		eyesTypes.Add("EyesCannibal");
		eyesTypes.Add("EyesZombie");
        eyesTypes.Add("EyesDead");

        eyesColors.Add("White");
        eyesColors.Add("Brown");
        eyesColors.Add("Black");
        eyesColors.Add("Blonde");
        eyesColors.Add("Orange");
        eyesColors.Add("Grey");
        eyesColors.Add("Red");
        eyesColors.Add("Green");
        eyesColors.Add("Purple");
        eyesColors.Add("Pink");
		eyesColors.Add("Blue");

        // The first entry is string.Empty, so this list has 12 entries and the 11 named pieces sit
        // at indexes 1 to 11.
        startingHeadPieces.Add(string.Empty);
		
		startingHeadPieces.Add("CopHat");
        startingHeadPieces.Add("DoctorHeadLamp");
        startingHeadPieces.Add("HatBlue");
        startingHeadPieces.Add("HatRed");
        startingHeadPieces.Add("Sunglasses");
        startingHeadPieces.Add("HackerGlasses");
        startingHeadPieces.Add("ThiefHat");
        startingHeadPieces.Add("Fedora");
        startingHeadPieces.Add("FireHelmet");
        startingHeadPieces.Add("Cop2Hat");
        startingHeadPieces.Add("Headphones");

        // The empty catch swallows any failure in these lookups, and Awake goes on. Controllers
        // assigned before the failure keep their menuType, and later ones stay null. For example,
        // if ItemSelection had no "ScrollerController" child, Load and Traits would be set, but
        // Items and Abilities would not.
        try{
			scrollerControllerLoad = loadMenu.transform.Find("ScrollerController").GetComponent<ScrollerController>();
			scrollerControllerLoad.menuType = "Load";
			
			scrollerControllerTraits = traitsMenu.transform.Find("ScrollerController").GetComponent<ScrollerController>();
			scrollerControllerTraits.menuType = "Traits";
			
			scrollerControllerItems = itemsMenu.transform.Find("ScrollerController").GetComponent<ScrollerController>();
			scrollerControllerItems.menuType = "Items";

			scrollerControllerAbilities = abilitiesMenu.transform.Find("ScrollerController").GetComponent<ScrollerController>();
			scrollerControllerAbilities.menuType = "Abilities";
		}
		catch{
		}
		
		// Fixed indexes into gr.gui. The collection must reach index 52, or the last assignment
		// throws out of range and the panels below are never hidden.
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
		
		// The prompts and sub-menus start inactive. Transform.Find also finds inactive children,
		// so later lookups through these transforms still work while they are hidden.
		basicDetails.gameObject.SetActive(false);
		appearance.gameObject.SetActive(false);
		savePrompt.gameObject.SetActive(false);
		clearCharacterPrompt.gameObject.SetActive(false);
		cancelPrompt.gameObject.SetActive(false);
		notification.gameObject.SetActive(false);
		deletePrompt.gameObject.SetActive(false);
	
		attributesMenu.gameObject.SetActive(false);
		loadMenu.gameObject.SetActive(false);
		traitsMenu.gameObject.SetActive(false);
		itemsMenu.gameObject.SetActive(false);
		abilitiesMenu.gameObject.SetActive(false);
		
		usingEfficientScroller = true;
	}
	
	/// <summary>
	/// Waits one frame, then clears justOpened. yield return null resumes after the next frame's
	/// Update calls, so code checking the flag in Update sees it set for one more frame.
	/// </summary>
	IEnumerator JustOpenedYield(){
		yield return null;
		justOpened = false;
	}
	
	/// <summary>
	/// Sets justClosed and clears it after one frame. Update code running in the next frame still
	/// sees true, because the coroutine resumes after those Update calls.
	/// </summary>
	IEnumerator JustClosedYield(){
		justClosed = true;
		yield return null;
		justClosed = false;
	}
	
	/// <summary>
	/// Returns false only when the unlock is marked notOnClient and this player is not the server
	/// player. Every other case returns true. A null unlock throws on the first check.
	/// </summary>
	public bool CanHaveTrait(Unlock myUnlock){
		if (myUnlock.notOnClient && !gc.serverPlayer){
			return false;
		}
		return true;
	}
}
