// The names under which GameResources' sprite dictionaries hold their art, as the code asks for them: each gets a blank sprite.
public static class ArtNames
{
	public static readonly string[] Items =
	{
		"AccuracyMod", "AmmoProcessor", "AmmoStealer", "ArmorDurabilityDoubler", "AugmentationCanister", "Axe", "BFG", "BaconCheeseburger",
		"Banana", "BananaPeel", "BaseballBat", "BearTrap", "BearTrapPark", "Beer", "BigBomb", "Bite", "Blindenizer", "Blueprints", "BodyVanisher",
		"Boombox", "BraceletStrength", "Briefcase", "BulletproofVest", "Cannibalize", "CardboardBox", "Chainsaw", "Charge", "ChloroformHankie",
		"CigaretteLighter", "Cigarettes", "CircuitBoard", "Cocaine", "Cocktail", "CodPiece", "Cologne", "Cop2Hat", "CopHat", "CritterUpper",
		"Crowbar", "CubeOfLampey", "CyanidePill", "Depossessor", "DoctorHeadLamp", "DoorDetonator", "DrinkMixer", "Duster", "ElectroPill",
		"Enslave", "Evidence", "Fedora", "FireExtinguisher", "FireHelmet", "FireproofSuit", "FirstAidKit", "Fist", "FiveLeafClover",
		"Flamethrower", "Flask", "FoodProcessor", "ForceField", "FourLeafClover", "FreeItemVoucher", "FreezeRay", "FriendPhone", "Fud", "GasMask",
		"GhostBlaster", "Giantizer", "Giblet1", "Giblet2", "Giblet3", "Giblet4", "Giblet5", "GrapplingHook", "Grenade", "GrenadeDizzy",
		"GrenadeEMP", "GrenadeKnocker", "HackerGlasses", "HackingTool", "HamSandwich", "Handcuffs", "HardDrive", "HardHat", "HatBlue", "HatRed",
		"Haterator", "Headphones", "HearingBlocker", "HiringVoucher", "HologramItem", "HotFud", "Hypnotizer", "Hypnotizer2", "IdentifyWand",
		"IncriminatingPhoto", "InvisibleLimitedItem", "ItemTeleporter", "Jackhammer", "Joke", "Key", "KeyCard", "KillProfiter", "KillProfiterAmmo",
		"KillProfiterHealth", "KillerThrower", "Knife", "LandMine", "Laptop", "LaserBlazer", "LeafBlower", "Lockpick", "Lunge", "MacguffinMuffin",
		"MachineGun", "MagicLamp", "Matches", "MayorBadge", "MayorEvidence", "MayorHat", "MeleeDurabilityDoubler", "MiniFridge", "MolotovCocktail",
		"Money", "MoodRing", "Necronomicon", "NoImage", "Note", "Nugget", "OilContainer", "ParalyzerTrap", "Pistol", "PlasmaSword", "PoliceBaton",
		"PortableSellOMatic", "Possess", "PowerDrill", "PropertyDeed", "QuickEscapeTeleporter", "Rag", "RagePoison", "RemoteControl",
		"ResearchGun", "ResurrectionShampoo", "Rock", "RocketLauncher", "SafeBuster", "SafeCrackingTool", "Shotgun", "Shovel", "ShrinkRay",
		"Shrinker", "Shuriken", "SignedBaseball", "Silencer", "SixLeafClover", "SkeletonKey", "SlaveHelmet", "SlaveHelmetRemover", "Sledgehammer",
		"SniperRifle", "SoldierHelmet", "StealingGlove", "Steroids", "Sunglasses", "Sword", "Taser", "Teleporter", "ThiefHat", "TimeBomb", "Tooth",
		"Toss", "TranquilizerGun", "Translator", "TutorialAbility", "TwitchMystery", "VoodooDoll", "WallBypasser", "WarpZoner", "WaterCannon",
		"WaterPistol", "WerewolfLunge", "WerewolfTransform", "Whiskey", "Will", "WindowCutter", "Wreckage1", "Wrench", "ZombieSpit"
	};

	public static readonly string[] Objects = { "SwitchBasic2", "Podium" };

	public static readonly string[] Hair =
	{
		"Afro", "AlienHead", "AssassinMask", "Bald", "Balding", "BangsLong", "BangsMedium", "ButlerBotHead", "CopBotHead", "Curtains", "Cutoff",
		"FlatLong", "GorillaHead", "HoboBeard", "HologramHead", "Hoodie", "Leia", "MessyLong", "Military", "Mohawk", "Normal", "NormalHigh",
		"Pompadour", "Ponytail", "PuffyLong", "PuffyShort", "RobotHead", "Sidewinder", "SlavemasterMask", "SlavemasterMaskSpecial", "Spiky",
		"SpikyShort", "Suave", "Wave", "WerewolfHead"
	};

	public static readonly string[] FacialHair = { "Beard", "Mustache", "MustacheCircus", "MustacheRedneck", "None" };

	public static readonly string[] Bodies =
	{
		"Actor", "Alien", "Artist", "Assassin", "Athlete", "Bartender", "Bouncer", "Businessman", "ButlerBot", "Cannibal", "Caveman", "Celebrity",
		"Clerk", "Comedian", "Cop", "Cop2", "CopB", "CopBot", "Cultist", "Custom", "Doctor", "DrugDealer", "Farmer", "Firefighter", "Gangbanger",
		"GangbangerB", "Ghost", "Gorilla", "Guard", "Guard2", "Hacker", "Hobo", "Hologram", "Janitor", "Judge", "Lawyer", "Mafia", "Magician",
		"Mayor", "Mortician", "Musician", "ObjectAgent", "OfficeDrone", "Pastor", "Pimp", "Politician", "Prostitute", "Reporter",
		"ResistanceLeader", "Robot", "Scientist", "ShapeShifter", "Shopkeeper", "Slave", "Slavemaster", "Soldier", "Thief", "UpperCruster",
		"Vampire", "Werewolf", "WerewolfB", "Worker", "Wrestler", "Zombie"
	};

	public static readonly string[] HeadPieces =
	{
		"Cop2Hat", "CopHat", "DoctorHeadLamp", "Fedora", "FireHelmet", "GasMask", "HackerGlasses", "HardHat", "HatBlue", "HatRed", "Headphones",
		"MayorHat", "SlaveHelmet", "SoldierHelmet", "Sunglasses", "ThiefHat"
	};
}
