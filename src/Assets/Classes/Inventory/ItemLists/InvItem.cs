/*
 * Defines one serializable inventory item whose settings are filled in by a large switch on its
 * internal name, and which routes equip, use and combine actions when it is operated. ItemSetup,
 * or SetupDetails called directly, needs invItemName set first, and for a reloaded Syringe or
 * Cocktail it also needs contents. It then resolves the GameController and resources, looks up the
 * display name and description, and assigns a network id. Next it fills the type-specific fields,
 * and finally it derives hierarchy2, maxAmmo, rewardCount and lowCountThreshold from whatever the
 * switch left at zero. OperateItem dispatches to the owning InvDatabase, ItemFunctions or
 * InvInterface, then schedules a tooltip refresh one frame later. The remaining methods answer
 * ownership questions (stealing, dropping, character exclusivity, real-weapon status) and apply
 * status effects from statusEffect or the contents list.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Marked Serializable so Unity can store the public fields with whatever holds the item. Items
/// order by hierarchy through CompareTo, so a sort using the default comparer puts lower hierarchy
/// values first. The constructor sets nothing; per-name settings appear only once ItemSetup or
/// SetupDetails runs.
/// </summary>
[Serializable]
public class InvItem : IComparable<InvItem>
{
	/// <summary>
	/// Internal key for the item. SetupDetails switches on it to pick every per-type setting and
	/// passes it to nameDB for the shown name and description. A name that matches no case leaves
	/// the item on field defaults plus the derived values at the end of setup.
	/// </summary>
	public string invItemName;
	/// <summary>
	/// gc and gr are re-read from GameController.gameController at the start of ItemSetup,
	/// LoadItemSprite, SetupDetails, CanSteal and StealFromInnocent rather than trusted from an
	/// earlier call.
	/// </summary>
	public GameController gc;
	public GameResources gr;
	/// <summary>
	/// Per-item helper that UseItem, TargetObject and CombineItems forward to, passing this item
	/// along with an agent.
	/// </summary>
	public ItemFunctions itemFunctions = new ItemFunctions();
	/// <summary>
	/// Inventory of the holder. ItemSetup takes it from the agent or, failing that, the object, and
	/// OperateItem re-reads it from the agent before equipping. If neither holder is set, it keeps
	/// whatever it held before.
	/// </summary>
	public InvDatabase database;
    /// <summary>
    /// Static counter shared by every InvItem. Only the server draws from it, with a
    /// post-increment, so each server-side id is the counter's value before the step and the next
    /// item gets the following number.
    /// </summary>
    public static int totalInvItems;
	public int invItemID;
    /// <summary>
    /// Network identity. Zero means not yet assigned, and SetupDetails fills it only then, so an id
    /// that is already set survives repeated setup. Clients use UnityEngine.Random.Range(10000,
    /// 100000), whose integer form never returns the upper bound.
    /// </summary>
    public int itemNetID;
	public string invItemRealName;
	public string invItemDescription;
	public string spriteName;
	/// <summary>
	/// Current amount in this stack. ShowPickingUpText puts it in brackets for stacks above one,
	/// for ranged and melee weapons, and for Money.
	/// </summary>
	public int invItemCount;
	/// <summary>
	/// Inventory slot index, -1 until placed. OperateItem passes it to CombineItem on the
	/// non-keyboard combine path.
	/// </summary>
	public int slotNum = -1;
    public int autoSortToolbarSlot = -1;
	/// <summary>
	/// Whether the item is currently worn or wielded. OperateItem reads it to choose between the
	/// equip and unequip calls on the database.
	/// </summary>
	public bool equipped;
	/// <summary>
	/// Holder of the item. When both agent and objectReal are set, ItemSetup takes the inventory
	/// from the agent.
	/// </summary>
	public Agent agent;
	public ObjectReal objectReal;
	public InvDatabase belongsToInventory;
    public ParticleSystem particleSystem;
	/// <summary>
	/// Sort key used by CompareTo; lower values sort first. SetupDetails leaves it at 0 for most
	/// non-weapon items and gives weapons and armor larger values.
	/// </summary>
	public float hierarchy;
	/// <summary>
	/// Secondary ordering value. After the switch it copies hierarchy when still zero, so only
	/// items that set it explicitly (Crowbar 3, Wrench 2) differ from their hierarchy.
	/// </summary>
	public float hierarchy2;
	public int itemValue;
	/// <summary>
	/// Reward amount. If a case leaves it at zero, it becomes initCount after the switch, so a
	/// Pistol ends with 30.
	/// </summary>
	public int rewardCount;
	/// <summary>
	/// Capacity. It defaults to initCount after the switch unless a case set it, as WaterPistol
	/// does with 5 while starting at 0.
	/// </summary>
	public int maxAmmo;
	/// <summary>
	/// A case may set it, as several abilities do with 100. Otherwise SetupDetails derives it from
	/// the item type after the switch, and items outside those types keep 0.
	/// </summary>
	public int lowCountThreshold;
	/// <summary>
	/// Starting amount for a new stack, 1 unless a case overrides it. initCountAI is a separate
	/// value that ranged weapons often set lower, for example a Pistol has 30 against 18.
	/// </summary>
	public int initCount = 1;
	public int initCountAI = 1;
	public bool stackable;
	public bool stackableContents;
	public bool canRepeatInShop;
	public bool nonStackableInShop;
	public bool specialDamage;
	public bool incendiaryDamage;
	public int throwDistance;
	public int throwDamage;
	public bool throwExtraDist;
	public int touchDamage;
	public int otherDamage;
	public int meleeDamage;
	public bool meleeNoHit;
	public bool nonLethal;
    public bool rapidFire;
    public bool shortRangeProjectile;
    public bool longerRapidFire;
	public bool noRefills;
	public bool doSpill = true;
	/// <summary>
	/// Free-text type string; cases that set nothing leave it null. OperateItem branches on
	/// Consumable, Tool, Food and Combine. The threshold derivation branches on WeaponProjectile,
	/// WeaponMelee and WeaponThrown.
	/// </summary>
	public string itemType;
	/// <summary>
	/// Enum form of the weapon type. In this class only the projectile value matters, and it
	/// triggers the challenge price halving. WaterPistol sets it while its itemType stays Combine.
	/// </summary>
	public weaponType weaponCode;
	public int specificChunk;
	public int specificSector;
	public int healthChange;
	public string statusEffect;
	public bool goesInToolbar;
	public bool cantBeCloned;
	public bool dontAutomaticallySelect;
	public bool thiefCantSteal;
	public bool dontSelectNPC;
	public bool isWeapon;
	public bool isArmor;
	public bool isArmorHead;
	public bool questItem;
	public bool questItemCanBuy;
	public bool permanentHeadPiece;
	public bool behindHair;
	public bool cantShowHair;
	public bool cantShowHairAtAll;
	public bool destroyAtLevelEnd;
	public bool specialMeleeTexture;
	public bool stealable;
	/// <summary>
	/// Tag list consulted by IsRealWeapon and by the price halving. SetupDetails adds tags without
	/// clearing the list first, so running setup again on the same instance adds them again.
	/// </summary>
	public List<string> Categories = new List<string>();
	public bool used;
	public bool addedToMoneyCount;
	public bool noSoundOnAgentHit;
	public bool canHaveStartingOwner = true;
	public bool weaponToBeLoaded;
	public bool reactOnTouch;
	public bool noShadow;
	public bool canCatchFire;
	public bool rechargingItem;
	public bool hasCharges;
    public bool startingItem;
	public bool canBeUsedOnDoor;
	public bool canBeUsedOnWindow;
	public bool canBeUsedOnSafe;
    public bool canBeUsedOnComputer;
    public bool isKey;
	public bool isSafeCombination;
	public bool notInLoadoutMachine;
	public bool noCountText;
	public bool doesNoDamage;
	public int rechargeAmount;
	public int treasureVal;
	public bool canHaveExtraAmmo;
	/// <summary>
	/// Extra string payloads: status-effect names for Syringe and Cocktail, fixed effect names for
	/// several wearables, and data shown for keys on pickup. addStatusEffectFromContents applies
	/// every entry. Wearable cases check Contains before adding, so a re-setup does not duplicate
	/// their entries.
	/// </summary>
	public List<string> contents = new List<string>();
	/// <summary>
	/// Defaults to 100; HardHat is the only case that lowers it, to 40.
	/// </summary>
	public int chanceToWear = 100;
	public bool identifiedContents;
	public bool cantDrop;
	/// <summary>
	/// Character name that may not drop this item; CantDrop compares it to the agent name.
	/// characterExclusiveSpecificCharacter below plays the same role for
	/// CharacterExclusiveSpecificCharacter.
	/// </summary>
	public string cantDropSpecificCharacter;
	public bool characterExclusive;
	public string characterExclusiveSpecificCharacter;
	public List<int> chunks = new List<int>();
	public List<int> sectors = new List<int>();
	public string hitSoundType;
	public string armorDepletionType;
	/// <summary>
	/// startingChunk and ownerID tie the item to agents that carry the same values. CanSteal and
	/// StealFromInnocent scan gc.agentList for those matches.
	/// </summary>
	public int startingChunk;
	public int ownerID;
	public bool canFix;
	public int tiedToItemCode;
	/// <summary>
	/// Interface used by the Combine branch of OperateItem. If it is unset when a combine item is
	/// operated, the call fails inside the try and is only logged.
	/// </summary>
	public InvInterface invInterface;
	public int speedMod;
	public int strengthMod;
	public int accuracyMod;
	public int enduranceMod;
	public int shadowOffset;
    public int gunKnockback;
    /// <summary>
    /// RandomSelection component taken from gc.scriptObject, used to roll Syringe and Cocktail
    /// contents.
    /// </summary>
    public RandomSelection rnd;
	public bool justAddedForNewCharacterEveryLevel;
    public bool dontFlash;
    /// <summary>
    /// Sprite set by LoadItemSprite from gr.itemDic; it stays unchanged when that lookup fails.
    /// </summary>
    public Sprite itemIcon;
    public GameObject itemModel;
    public string colliderSize;

	/// <summary>
	/// Leaves every field at its initializer. Name, holder and setup must be supplied afterward.
	/// </summary>
	public InvItem()
	{
		
	}
	
	/// <summary>
	/// Orders ascending by hierarchy: 5 against 10 gives -1, 10 against 5 gives 1, and equal values
	/// give 0. The argument must not be null, since its field is read directly.
	/// </summary>
	public int CompareTo (InvItem item)
	{
		if (hierarchy > item.hierarchy)
			return 1;
		
		if (hierarchy < item.hierarchy)
			return -1;
		
		return 0;
	}
	
	/// <summary>
	/// Entry point for preparing an item. It fetches the controller, resources and RandomSelection,
	/// binds database to the holder's InvDatabase, then hands off to SetupDetails with notNew
	/// unchanged.
	/// </summary>
	public void ItemSetup(bool notNew)
	{
		gc = GameController.gameController;
		gr = gc.gameResources;
        rnd = gc.scriptObject.GetComponent<RandomSelection>();

        // The agent takes precedence; the object is consulted only when no agent holds the item.
        if (agent != null)
        {
            database = agent.GetComponent<InvDatabase>();
        }
        else if (objectReal != null)
        {
            database = objectReal.GetComponent<InvDatabase>();
        }

        SetupDetails(notNew);
	}
    /// <summary>
    /// Looks the name up in gr.itemDic. A missing key throws inside the try and is swallowed, so
    /// itemIcon keeps its earlier value while spriteName still records the requested name.
    /// </summary>
    public void LoadItemSprite (string myName)
    {
        gc = GameController.gameController;
        gr = gc.gameResources;
        try
        {
            itemIcon = gr.itemDic[myName];
        }
        catch
        {
        }
        spriteName = myName;
    }
	/// <summary>
	/// Fills every per-name field. notNew false means a freshly created item, so random contents
	/// are rolled for Syringe and Cocktail; true keeps existing contents and rebuilds the other
	/// settings around them. Fields a case does not touch keep their current values, and the
	/// derivations at the end fill only zeros.
	/// </summary>
	public void SetupDetails(bool notNew)
	{
		gc = GameController.gameController;
		gr = gc.gameResources;
		rnd = gc.scriptObject.GetComponent<RandomSelection>();

		// Display name and description come from nameDB under the Item and Description groups,
		// keyed by invItemName.
		invItemRealName = gc.nameDB.GetName(invItemName, "Item");
		invItemDescription = gc.nameDB.GetName(invItemName, "Description");

		// The two branches are exclusive on serverPlayer, and an item whose id is already non-zero
		// passes both untouched.
		if (gc.serverPlayer && itemNetID == 0)
		{
			itemNetID = totalInvItems++;
		}else if (!gc.serverPlayer && itemNetID == 0)
		{
			itemNetID = UnityEngine.Random.Range(10000, 100000);
		}

		// Each case sets only the fields that differ from defaults. Unknown names fall to the
		// empty default and keep field initializers plus whatever the trailing derivations fill
		// in.
		switch (invItemName)
		{
            case "Money":
                LoadItemSprite("Money");
                itemType = "Money";
                Categories.Add("Money");
				Categories.Add("Passive");
				hierarchy = 0;
				itemValue = 1;
				// Money leaves maxAmmo and rewardCount at zero, so both become 300 through the
				// derivations after the switch.
				initCount = 300;
				stackable = true;
				throwDamage = 0;
                cantBeCloned = true;
                shadowOffset = 4;
            break;
            case "Nugget":
                LoadItemSprite("Nugget");
                itemType = "Nugget";
                Categories.Add("Nugget");
				Categories.Add("Passive");
				hierarchy = 0;
				itemValue = 1;
				initCount = 1;
				stackable = true;
				throwDamage = 0;
                cantBeCloned = true;
                shadowOffset = 4;
            break;
            // Giblet and Wreckage are NonItem entries. They get a sprite and a type but no value,
            // category or stack rule.
            case "Giblet":
                LoadItemSprite("Giblet1");
                itemType = "NonItem";
                throwDamage = 0;
            break;
            case "Wreckage":
                LoadItemSprite("Wreckage1");
                itemType = "NonItem";
                throwDamage = 0;
            break;
            case "TwitchMystery":
                LoadItemSprite("TwitchMystery");
            break;
            case "FactoryObject":
                // FactoryObject passes five giblet sprite names to gc.Choose and loads the one
                // returned.
                LoadItemSprite(gc.Choose<string>("Giblet1", "Giblet2", "Giblet3", "Giblet4", "Giblet5"));
                itemType = "NonItem";
                noShadow = true;
                canCatchFire = true;
                throwDamage = 0;
            break;

            // Generic stackable items and volatiles - Foods

            case "BaconCheeseburger":
                // Food cases share one pattern: type Food, stackable, price in itemValue and heal
                // amount in healthChange. For example, this burger has 20 and Fud has 5.
                LoadItemSprite("BaconCheeseburger");
                itemType = "Food";
                Categories.Add("Food");
				hierarchy = 0;
				itemValue = 25;
				stackable = true;
				throwDamage = 0;
				healthChange = 20;
                shadowOffset = 1;
            break;
            case "Banana":
                LoadItemSprite("Banana");
                itemType = "Food";
                Categories.Add("Food");
				hierarchy = 0;
				itemValue = 15;
				stackable = true;
				throwDamage = 0;
				healthChange = 10;
                shadowOffset = 1;
            break;
            case "Beer":
                LoadItemSprite("Beer");
                itemType = "Food";
                Categories.Add("Alcohol");
				hierarchy = 0;
				itemValue = 10;
				stackable = true;
				// Beer and Whiskey are the food entries tagged Alcohol, and the only foods with
				// canRepeatInShop and nonStackableInShop set.
				canRepeatInShop = true;
				nonStackableInShop = true;
				throwDamage = 0;
				healthChange = 10;
                shadowOffset = 2;
            break;
            case "Fud":
                LoadItemSprite("Fud");
                itemType = "Food";
                Categories.Add("Food");
				hierarchy = 0;
				itemValue = 7;
				stackable = true;
				throwDamage = 0;
				healthChange = 5;
                shadowOffset = -1;
            break;
            case "HotFud":
                LoadItemSprite("HotFud");
                itemType = "Food";
                Categories.Add("Food");
				hierarchy = 0;
				itemValue = 15;
				stackable = true;
				throwDamage = 0;
				healthChange = 15;
                shadowOffset = -1;
            break;
            // Typed Consumable rather than Food, so OperateItem still routes it to UseItem; its
            // healthChange is 40.
            case "FirstAidKit":
                LoadItemSprite("FirstAidKit");
                itemType = "Consumable";
                Categories.Add("Supplies");
                Categories.Add("Health");
				hierarchy = 0;
				itemValue = 50;
				stackable = true;
				throwDamage = 0;
				healthChange = 40;
                shadowOffset = 0;
            break;
            case "HamSandwich":
                LoadItemSprite("HamSandwich");
                itemType = "Food";
                Categories.Add("Food");
				hierarchy = 0;
				itemValue = 15;
				stackable = true;
				throwDamage = 0;
				healthChange = 10;
                shadowOffset = 3;
            break;
            case "Whiskey":
                LoadItemSprite("Whiskey");
                itemType = "Food";
                Categories.Add("Alcohol");
				hierarchy = 0;
				itemValue = 20;
				stackable = true;
				nonStackableInShop = true;
				canRepeatInShop = true;
				specialDamage = true;
				throwDamage = 0;
				healthChange = 15;
                shadowOffset = 3;
            break;

            // Generic stackable items and volatiles - Drugs

            case "Cigarettes":
                LoadItemSprite("Cigarettes");
                itemType = "Consumable";
                Categories.Add("Drugs");
				hierarchy = 0;
				itemValue = 15;
				initCount = 1;
				// Drug cases often give a reward count above the starting count, here 3 against 1,
				// so the rewardCount fallback does not apply to them.
				rewardCount = 3;
				stackable = true;
				// statusEffect is the name that addStatusEffect passes to the target's
				// statusEffects.
				statusEffect = "Nicotine";
				throwDamage = 0;
                shadowOffset = 2;
            break;
            case "Cocaine":
                LoadItemSprite("Cocaine");
                itemType = "Consumable";
                Categories.Add("Drugs");
                Categories.Add("Movement");
				hierarchy = 0;
				itemValue = 50;
				initCount = 1;
				rewardCount = 3;
				stackable = true;
				throwDamage = 0;
				statusEffect = "Fast";
				goesInToolbar = true;
            break;
            case "Cocktail":
                LoadItemSprite("Cocktail");
                itemType = "Consumable";
                Categories.Add("Drugs");
				Categories.Add("Social");
				hierarchy = 0;
				itemValue = 40;
				initCount = 1;
				stackable = false;
				specialDamage = true;
				throwDamage = 0;
                shadowOffset = 1;
				goesInToolbar = true;

				// Contents are rolled only for new cocktails; a reloaded one keeps its saved
				// entry. The pick asks RandomSelection with CocktailContents and StatusEffects. If
				// that throws, gc.Choose over nine fixed effect names supplies the entry instead.
				if (!notNew)
				{
					try
					{
						contents.Add(rnd.RandomSelect("CocktailContents", "StatusEffects"));
					}
					catch
					{
						string thisContent = gc.Choose<string>("RegenerateHealth", "Fast", "Strength","Invincible","Invisible","Giant","Resurrection","AlwaysCrit","Accurate");
						contents.Add(thisContent);
					}
				}

			break;
            case "Cologne":
                LoadItemSprite("Cologne");
                itemType = "Consumable";
                Categories.Add("Drugs");
				Categories.Add("Social");
				hierarchy = 0;
				itemValue = 100;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
				statusEffect = "NiceSmelling";
				goesInToolbar = true;
            break;
            case "CritterUpper":
                LoadItemSprite("CritterUpper");
                itemType = "Consumable";
                Categories.Add("Drugs");
				Categories.Add("Melee");
				hierarchy = 0;
				itemValue = 50;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 2;
				statusEffect = "AlwaysCrit";
				goesInToolbar = true;
            break;
            case "CyanidePill":
                LoadItemSprite("CyanidePill");
                itemType = "Consumable";
                Categories.Add("Drugs");
				Categories.Add("Stealth");
				hierarchy = 0;
				itemValue = 150;
				initCount = 1;
				rewardCount = 2;
				stackable = true;
				throwDamage = 0;
				statusEffect = "Cyanide";
                shadowOffset = 4;
				goesInToolbar = false;
            break;
            case "ElectroPill":
                LoadItemSprite("ElectroPill");
                itemType = "Consumable";
                Categories.Add("Drugs");
				Categories.Add("Melee");
				hierarchy = 0;
				itemValue = 60;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 4;
				statusEffect = "ElectroTouch";
				goesInToolbar = true;
            break;
            case "Flask":
                LoadItemSprite("Flask");
                itemType = "Consumable";
                Categories.Add("Technology");
				hierarchy = 0;
				itemValue = 5;
				stackable = false;
				specialDamage = true;
				throwDamage = 0;
                shadowOffset = 2;
            break;
            case "Giantizer":
                LoadItemSprite("Giantizer");
                itemType = "Consumable";
                Categories.Add("Drugs");
				hierarchy = 0;
				itemValue = 100;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
				statusEffect = "Giant";
                shadowOffset = 2;
				goesInToolbar = true;
            break;
            case "KillerThrower":
                LoadItemSprite("KillerThrower");
                itemType = "Consumable";
                Categories.Add("Drugs");
				hierarchy = 0;
				itemValue = 50;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
				statusEffect = "KillerThrower";
                shadowOffset = 3;
				goesInToolbar = true;
            break;
            case "RagePoison":
                LoadItemSprite("RagePoison");
                itemType = "Consumable";
                Categories.Add("Drugs");
				Categories.Add("Stealth");
				hierarchy = 0;
				itemValue = 75;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
				specialDamage = true;
				statusEffect = "Enraged";
                shadowOffset = 0;
            break;
            case "ResurrectionShampoo":
                LoadItemSprite("ResurrectionShampoo");
                itemType = "Consumable";
                Categories.Add("Drugs");
                Categories.Add("Defense");
				hierarchy = 0;
				itemValue = 200;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
				specialDamage = true;
				statusEffect = "Resurrection";
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "Shrinker":
                LoadItemSprite("Shrinker");
                itemType = "Consumable";
                Categories.Add("Drugs");
				hierarchy = 0;
				itemValue = 50;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
				statusEffect = "Shrunk";
                shadowOffset = 2;
            break;
            case "Steroids":
                LoadItemSprite("Steroids");
                itemType = "Consumable";
                Categories.Add("Drugs");
				Categories.Add("Melee");
				hierarchy = 0;
				itemValue = 40;
				initCount = 1;
				rewardCount = 3;
				stackable = true;
				throwDamage = 0;
				statusEffect = "Strength";
                shadowOffset = 4;
				goesInToolbar = true;
            break;
            // Syringe loads no sprite up front because its sprite depends on its first content. It
            // is not stackable itself, while stackableContents is true.
            case "Syringe":
                itemType = "Consumable";
                Categories.Add("Drugs");
                hierarchy = 0;
                itemValue = 50;
                initCount = 1;
                stackable = false;
                stackableContents = true;
                specialDamage = true;
                throwDamage = 0;
                shadowOffset = 1;
				goesInToolbar = true;

				// New syringes roll one effect, with gc.Choose over ten names as the fallback if
				// RandomSelect throws; reloaded ones reuse contents. Both paths then match
				// contents[0] against gc.syringeReferences, so contents must hold at least one
				// entry by this point.
				if (!notNew)
				{
                    try
                    {
                        contents.Add(rnd.RandomSelect("SyringeContents", "StatusEffects"));
                    }
                    catch
                    {
                        string thisContent = gc.Choose<string>("Poisoned", "RegenerateHealth", "Slow", "Fast", "Strength", "Weak", "Acid", "Invincible", "Invisible", "Confused");
                        contents.Add(thisContent);
                    }

					// Every reference whose effect matches loads the sprite named Syringe plus its
					// color, in list order. With several matches the last one's sprite stays
					// loaded, and with none no sprite is loaded here.
					foreach (SyringeReference sr in gc.syringeReferences)
					{
						if (sr.myEffect == contents[0])
						{
							LoadItemSprite("Syringe" + sr.myColor);
						}
					}
				
				}else
				{
					foreach (SyringeReference sr in gc.syringeReferences)
					{
						if (sr.myEffect == contents[0])
						{
							LoadItemSprite("Syringe" + sr.myColor);
						}
					}
				}
            break;

            // All wearables

            case "BalletShoes":
                LoadItemSprite("NoImage");
                itemType = "Wearable";
                Categories.Add("Weapons");
                isArmor = true;
				hierarchy = 5;
				itemValue = 5;
				stackable = false;
				throwDamage = 0;
				speedMod = 1;

				// Wearables store their passive effect names in contents and guard with Contains,
				// so running setup again on a saved item does not add a second copy.
				if (!contents.Contains("SpeedPlus1"))
				{
					contents.Add("SpeedPlus1");
				}
            break;
            case "BraceletStrength":
                LoadItemSprite("BraceletStrength");
                itemType = "Wearable";
                Categories.Add("Weapons");
                Categories.Add("Melee");
                isArmor = true;
				hierarchy = 10;
				itemValue = 70;
				stackable = false;
				throwDamage = 0;
				initCount = 100;
				shadowOffset = 1;

				// armorDepletionType is a string label read outside this class: MeleeAttack here,
				// and Bullet, Fire or Everything in other armor cases.
				armorDepletionType = "MeleeAttack";

				if (!contents.Contains("StrengthSmall"))
				{
					contents.Add("StrengthSmall");
				}
			break;
            case "BulletproofVest":
                LoadItemSprite("BulletproofVest");
                itemType = "Wearable";
                Categories.Add("Weapons");
                Categories.Add("GunAccessory");
                isArmor = true;
				hierarchy = 15;
				itemValue = 100;
				initCount = 100;
				stackable = false;
				throwDamage = 0;
				armorDepletionType = "Bullet";
                shadowOffset = 1;

                if (!contents.Contains("ResistBullets"))
				{
					contents.Add("ResistBullets");
				}
			break;
            case "CodPiece":
                LoadItemSprite("CodPiece");
                itemType = "Wearable";
                Categories.Add("Weapons");
                Categories.Add("Sex");
                isArmor = true;
				hierarchy = 10;
				itemValue = 40;
				initCount = 50;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 1;
				armorDepletionType = "Everything";

				if (!contents.Contains("ResistDamageSmall"))
				{
					contents.Add("ResistDamageSmall");
				}
			break;
            case "Condom":
                LoadItemSprite("NoImage");
                itemType = "Wearable";
                Categories.Add("Sex");
                isArmor = true;
				hierarchy = 3;
				itemValue = 5;
				stackable = false;
				throwDamage = 0;
				armorDepletionType = "Everything";
			break;

            // Permanent head pieces set only sprite, type and hair flags, with no value, count or
            // category. Their hierarchy stays 0, and the armor rule after the switch gives them a
            // threshold of 25.
            case "CopHat":
                LoadItemSprite("CopHat");
                itemType = "Wearable";
                isArmorHead = true;
                permanentHeadPiece = true;
                behindHair = false;
			    cantShowHair = true;
			break;
            case "Cop2Hat":
                LoadItemSprite("Cop2Hat");
                itemType = "Wearable";
                isArmorHead = true;
                permanentHeadPiece = true;
                behindHair = false;
                cantShowHair = true;
			break;
            case "DoctorHeadLamp":
                LoadItemSprite("DoctorHeadLamp");
                itemType = "Wearable";
                isArmorHead = true;
                permanentHeadPiece = true;
                behindHair = false;
                cantShowHair = false;
			break;
            case "Fedora":
                LoadItemSprite("Fedora");
                itemType = "Wearable";
                isArmorHead = true;
                permanentHeadPiece = true;
                behindHair = false;
                cantShowHair = true;
			break;
            case "FireHelmet":
                LoadItemSprite("FireHelmet");
                itemType = "Wearable";
                isArmorHead = true;
                permanentHeadPiece = true;
                behindHair = false;
                cantShowHair = true;
			break;
            case "FireproofSuit":
                LoadItemSprite("FireproofSuit");
                itemType = "Wearable";
                Categories.Add("Weapons");
                isArmor = true;
				hierarchy = 7;
				itemValue = 70;
				initCount = 100;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 1;
				armorDepletionType = "Fire";

				if (!contents.Contains("ResistFire"))
				{
					contents.Add("ResistFire");
				}
                if (!contents.Contains("ResistDamageSmall"))
				{
					contents.Add("ResistDamageSmall");
				}
			break;
            case "GasMask":
                LoadItemSprite("GasMask");
                itemType = "Wearable";
				Categories.Add("Weapons");
				Categories.Add("Supplies");
				isArmorHead = true;
				behindHair = false;
				// GasMask is the only head item that sets cantShowHairAtAll. It is one of two
				// entries, with RocketLauncherInf, that turn doSpill off.
				cantShowHairAtAll = true;
				hierarchy = 7;
				itemValue = 70;
				initCount = 75;
				stackable = false;
				throwDamage = 0;
				shadowOffset = 0;
                doSpill = false;

				if (!contents.Contains("ResistGas"))
				{
					contents.Add("ResistGas");
				}

				if (!contents.Contains("ResistDamageSmall"))
				{
					contents.Add("ResistDamageSmall");
				}
				armorDepletionType = "Everything";
			break;
            case "HackerGlasses":
                LoadItemSprite("HackerGlasses");
                itemType = "Wearable";
                isArmorHead = true;
                permanentHeadPiece = true;
                behindHair = true;
                cantShowHair = false;
            break;
			case "HardHat":
                LoadItemSprite("HardHat");
                itemType = "Wearable";
                Categories.Add("Weapons");
                Categories.Add("Supplies");
                isArmorHead = true;
                behindHair = false;
                cantShowHair = true;
				hierarchy = 8;
				itemValue = 60;
				initCount = 75;
				stackable = false;
				throwDamage = 0;
				shadowOffset = 4;
				// HardHat is the only case that lowers chanceToWear below its default of 100.
				chanceToWear = 40;
				armorDepletionType = "Everything";

				if (!contents.Contains("ResistDamageSmall"))
				{
					contents.Add("ResistDamageSmall");
				}
			break;
            case "HatBlue":
                LoadItemSprite("HatBlue");
                itemType = "Wearable";
                isArmorHead = true;
                permanentHeadPiece = true;
                behindHair = false;
                cantShowHair = true;
            break;
            case "HatRed":
                LoadItemSprite("HatRed");
                itemType = "Wearable";
                isArmorHead = true;
                permanentHeadPiece = true;
                behindHair = false;
                cantShowHair = true;
            break;
            case "Headphones":
                LoadItemSprite("Headphones");
                itemType = "Wearable";
                isArmorHead = true;
                permanentHeadPiece = true;
                behindHair = false;
                cantShowHair = false;
            break;
            case "LaserBlazer":
                LoadItemSprite("LaserBlazer");
                itemType = "Wearable";
                Categories.Add("Weapons");
                isArmor = true;
				hierarchy = 7;
				itemValue = 70;
				initCount = 100;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 1;

                if (!contents.Contains("IgnoreLasers"))
				{
					contents.Add("IgnoreLasers");
				}
			break;
            case "MayorBadge":
                LoadItemSprite("MayorBadge");
                itemType = "Wearable";
                isArmor = true;
                hierarchy = 1;
                itemValue = 0;
                stackable = false;
                throwDamage = 0;
				// noCountText is set on single-count items such as badges, rings, Fist,
				// ResearchGun and TossItem.
				noCountText = true;
                shadowOffset = 2;
            break;
            case "MayorHat":
                LoadItemSprite("MayorHat");
                itemType = "Wearable";
                isArmorHead = true;
                behindHair = false;
                cantShowHair = true;
                hierarchy = 9;
                itemValue = 1200;
                initCount = 1;
                stackable = false;
                throwDamage = 0;
                shadowOffset = 3;
                // A wearable quest item, and the only case also flagged questItemCanBuy. Its
                // itemValue of 1200 is the highest in the switch.
                questItem = true;
                questItemCanBuy = true;
                noCountText = true;
            break;
            case "MoodRing":
                LoadItemSprite("MoodRing");
                itemType = "Wearable";
                Categories.Add("Weird");
                isArmor = true;
                hierarchy = 1;
                itemValue = 10;
                stackable = false;
                throwDamage = 0;
                shadowOffset = 4;
                initCount = 1;
                noCountText = true;
            break;
            case "SlaveHelmet":
                LoadItemSprite("SlaveHelmet");
                itemType = "Wearable";
                Categories.Add("Weapons");
                Categories.Add("Supplies");
                isArmorHead = true;
                behindHair = false;
                cantShowHair = false;
                hierarchy = 0;
                itemValue = 0;
                initCount = 100;
                stackable = false;
                throwDamage = 0;
                dontAutomaticallySelect = true;
                shadowOffset = 8;
            break;
            case "SoldierHelmet":
                LoadItemSprite("SoldierHelmet");
                itemType = "Wearable";
                Categories.Add("Weapons");
                Categories.Add("Supplies");
                isArmorHead = true;
                behindHair = false;
                cantShowHair = true;
                hierarchy = 9;
                itemValue = 80;
                initCount = 100;
                stackable = false;
				throwDamage = 0;
				shadowOffset = 5;
				armorDepletionType = "Everything";

				if (!contents.Contains("ResistDamageSmall"))
				{
					contents.Add("ResistDamageSmall");
				}
			break;
            case "Sunglasses":
                LoadItemSprite("Sunglasses");
                itemType = "Wearable";
                isArmorHead = true;
                permanentHeadPiece = true;
                behindHair = true;
                cantShowHair = false;
            break;
            case "ThiefHat":
                LoadItemSprite("ThiefHat");
                itemType = "Wearable";
                isArmorHead = true;
                permanentHeadPiece = true;
                behindHair = false;
                cantShowHair = true;
            break;

            // Special items related to monster powers

            case "Bite":
                // Ability entries such as Bite set only a sprite, leaving itemType null and every
                // flag false. OperateItem therefore matches none of its branches and only
                // schedules the tooltip refresh.
                LoadItemSprite("Bite");
            break;
            case "Cannibalize":
                LoadItemSprite("Cannibalize");
            break;
            case "Charge":
                LoadItemSprite("Charge");
            break;
            case "Depossessor":
                LoadItemSprite("Depossessor");
                // Typed Tool, so operating it calls UseItem. cantDrop and characterExclusive make
                // CantDrop(string) and both exclusivity overloads return true for any name.
                // CantDrop(Agent) agrees unless the agent holds more than one.
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
                hierarchy = 0;
				itemValue = 0;
				initCount = 1;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 0;
				goesInToolbar = true;
				cantDrop = true;
				characterExclusive = true;
            break;
            case "Enslave":
                LoadItemSprite("Enslave");
            break;

            // Remaining special abilities

            case "InvisibleLimitedItem":
                LoadItemSprite("InvisibleLimitedItem");
                // Setting lowCountThreshold to 100 here keeps the derivation after the switch from
                // replacing it. initCount 0 also leaves maxAmmo and rewardCount at 0, because the
                // fallbacks copy that zero.
                lowCountThreshold = 100;
                initCount = 0;
                stackable = true;
            break;
            case "Joke":
                LoadItemSprite("Joke");
                lowCountThreshold = 100;
                initCount = 0;
                stackable = true;
            break;
            case "Lunge":
                LoadItemSprite("Lunge");
            break;
            case "Possess":
                LoadItemSprite("Possess");
                lowCountThreshold = 100;
                initCount = 0;
                stackable = true;
            break;
            case "Toss":
                LoadItemSprite("Toss");
            break;
            case "TossItem":
                // TossItem loads no sprite of its own. As a thrown weapon it gets the thrown
                // threshold of 5, and its throwDamage of 14 is the largest in the switch.
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                Categories.Add("NonViolent");
                isWeapon = true;
				specialDamage = true;
				initCount = 1;
				throwDamage = 14;
                throwDistance = 8;
                shadowOffset = 0;
				specialDamage = true;
				noCountText = true;
            break;
            case "TutorialAbility":
                LoadItemSprite("TutorialAbility");
            break;
            case "WerewolfTransform":
                LoadItemSprite("WerewolfTransform");
                lowCountThreshold = 100;
                initCount = 0;
                stackable = true;
            break;
            case "WerewolfLunge":
                LoadItemSprite("WerewolfLunge");
            break;
            case "ZombieSpit":
                LoadItemSprite("ZombieSpit");
            break;

            // All quest items

            case "Blueprints":
                LoadItemSprite("Blueprints");
                // Quest items set only sprite, questItem and shadow. With itemType null, operating
                // one does nothing beyond the tooltip refresh.
                questItem = true;
                shadowOffset = 1;
            break;
            case "Briefcase":
                LoadItemSprite("Briefcase");
                questItem = true;
                shadowOffset = 1;
            break;
            case "CircuitBoard":
                LoadItemSprite("CircuitBoard");
                questItem = true;
                shadowOffset = 0;
            break;
            case "Evidence":
                LoadItemSprite("Evidence");
                questItem = true;
                shadowOffset = 2;
            break;
            case "HardDrive":
                LoadItemSprite("HardDrive");
                questItem = true;
                shadowOffset = 1;
            break;
            case "IncriminatingPhoto":
                LoadItemSprite("IncriminatingPhoto");
                questItem = true;
                shadowOffset = 1;
            break;
            case "MacguffinMuffin":
                LoadItemSprite("MacguffinMuffin");
                questItem = true;
                shadowOffset = 0;
            break;
            case "SignedBaseball":
                LoadItemSprite("SignedBaseball");
                questItem = true;
                shadowOffset = 1;
            break;
            case "Tooth":
                LoadItemSprite("Tooth");
                questItem = true;
                shadowOffset = 1;
            break;
            case "Will":
                LoadItemSprite("Will");
                questItem = true;
                shadowOffset = 0;
            break;
            case "BigBomb":
                LoadItemSprite("BigBomb");
                questItem = true;
                shadowOffset = 2;
                // BigBomb also stacks, and it is the only case that clears canHaveStartingOwner.
                stackable = true;
                canHaveStartingOwner = false;
            break;
            case "MayorEvidence":
                LoadItemSprite("MayorEvidence");
                questItem = true;
                shadowOffset = 0;
            break;

            // All readables

            case "Note":
                // All three readables reuse the Note sprite and differ only in name and value (5,
                // 10 and 50).
                LoadItemSprite("Note");

                itemType = "Readable";
                hierarchy = 0;
                itemValue = 5;
                stackable = false;
                throwDamage = 0;
                shadowOffset = 2;
            break;
            case "Newspaper":
                LoadItemSprite("Note");

                itemType = "Readable";
                hierarchy = 0;
                itemValue = 10;
                stackable = false;
                throwDamage = 0;
                shadowOffset = 2;
            break;
            case "Map":
                LoadItemSprite("Note");

                itemType = "Readable";
                hierarchy = 0;
                itemValue = 50;
                stackable = false;
                throwDamage = 0;
                shadowOffset = 2;
            break;

            // All miscellaneous non-combining items

            case "Rag":
                LoadItemSprite("Rag");

                itemType = "Junk";
                Categories.Add("Supplies");
				hierarchy = 0;
				itemValue = 5;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 2;
            break;

            // Tools and combining items

            case "AmmoProcessor":
                LoadItemSprite("AmmoProcessor");
                // AmmoProcessor and FoodProcessor share these settings: a count of 20 at start and
                // as reward, with hasCharges and notInLoadoutMachine set.
                itemType = "Combine";
                Categories.Add("Technology");
                Categories.Add("GunAccessory");
                Categories.Add("Guns");
				hierarchy = 0;
				itemValue = 4;
				throwDamage = 0;
                shadowOffset = 0;
                notInLoadoutMachine = true;
                hasCharges = true;
                stackable = true;
                initCount = 20;
                rewardCount = 20;
            break;
            case "AmmoStealer":
                LoadItemSprite("AmmoStealer");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
                Categories.Add("GunAccessory");
                Categories.Add("Guns");
				hierarchy = 0;
				itemValue = 35;
				initCount = 1;
				rewardCount = 2;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "ArmorDurabilityDoubler":
                LoadItemSprite("ArmorDurabilityDoubler");
                itemType = "Combine";
                Categories.Add("Technology");
                Categories.Add("Defense");
				hierarchy = 0;
				itemValue = 100;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
            break;
            case "AugmentationCanister":
                LoadItemSprite("AugmentationCanister");
                itemType = "Tool";
                Categories.Add("Supplies");
				hierarchy = 0;
				itemValue = 150;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
            break;
            case "Blindenizer":
                LoadItemSprite("Blindenizer");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
                Categories.Add("Stealth");
				hierarchy = 0;
				itemValue = 40;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "BodyVanisher":
                LoadItemSprite("BodyVanisher");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
				hierarchy = 0;
				itemValue = 20;
				initCount = 1;
				rewardCount = 5;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "Boombox":
                LoadItemSprite("Boombox");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
                Categories.Add("Stealth");
				specialDamage = true;
				hierarchy = 0;
				itemValue = 30;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 2;
				goesInToolbar = true;
            break;
            case "CardboardBox":
                LoadItemSprite("CardboardBox");
                itemType = "Tool";
                Categories.Add("Supplies");
                Categories.Add("Usable");
                Categories.Add("Stealth");
				hierarchy = 0;
				itemValue = 50;
				initCount = 1;
				rewardCount = 3;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "CigaretteLighter":
                LoadItemSprite("CigaretteLighter");
                itemType = "Tool";
                Categories.Add("Supplies");
                Categories.Add("Usable");
				hierarchy = 0;
				itemValue = 10;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 3;
                goesInToolbar = true;
                notInLoadoutMachine = true;
            break;
            case "Crowbar":
                LoadItemSprite("Crowbar");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Supplies");
                Categories.Add("Weapons");
				canBeUsedOnDoor = true;
				isWeapon = true;
				hierarchy = 12;
				// Crowbar sets hierarchy2 itself, so the fallback that copies hierarchy leaves 3
				// in place while hierarchy is 12. canBeUsedOnDoor is also true for DoorDetonator,
				// SkeletonKey and Lockpick.
				hierarchy2 = 3;
				itemValue = 40;
				initCount = 100;
				stackable = true;
				meleeDamage = 8;
				throwDamage = 0;
                shadowOffset = 2;
                hitSoundType = "Normal";
				break;
            case "CubeOfLampey":
                LoadItemSprite("CubeOfLampey");
                itemType = "Tool";
                Categories.Add("Passive");
                Categories.Add("Trade");
				hierarchy = 0;
				itemValue = 5;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 1;
                cantBeCloned = true;
                notInLoadoutMachine = true;
	            hasCharges = true;
                stackable = true;
                initCount = 10;
                rewardCount = 10;
            break;
            case "DoorDetonator":
                LoadItemSprite("DoorDetonator");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("NonUsableTool");
				canBeUsedOnDoor = true;
				hierarchy = 0;
				itemValue = 50;
				initCount = 1;
				rewardCount = 2;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 2;
            break;
            case "DrinkMixer":
                LoadItemSprite("DrinkMixer");
                itemType = "Combine";
                Categories.Add("Technology");
                Categories.Add("Social");
				hierarchy = 0;
				itemValue = 100;
				initCount = 1;
				rewardCount = 1;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 0;
            break;
            case "FoodProcessor":
                LoadItemSprite("FoodProcessor");
                itemType = "Combine";
                Categories.Add("Technology");
				hierarchy = 0;
				itemValue = 4;
				throwDamage = 0;
                shadowOffset = 0;
                notInLoadoutMachine = true;
                hasCharges = true;
                stackable = true;
                initCount = 20;
                rewardCount = 20;
            break;
            case "FourLeafClover":
                LoadItemSprite("FourLeafClover");
                itemType = "Tool";
                Categories.Add("Passive");
				hierarchy = 0;
				itemValue = 80;
				initCount = 1;
				rewardCount = 1;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 0;
                notInLoadoutMachine = true;
            break;
            case "FiveLeafClover":
                LoadItemSprite("FiveLeafClover");
                itemType = "Tool";
                Categories.Add("Passive");
				hierarchy = 0;
				itemValue = 140;
				initCount = 1;
				rewardCount = 1;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 0;
                notInLoadoutMachine = true;
            break;
            case "PortableSellOMatic":
                LoadItemSprite("PortableSellOMatic");
                itemType = "Combine";
                Categories.Add("Technology");
                Categories.Add("Trade");
				hierarchy = 0;
				itemValue = 100;
				initCount = 1;
				rewardCount = 1;
				stackable = false;
				throwDamage = 0;
				shadowOffset = 0;
                notInLoadoutMachine = true;
                // Only the named character is barred from dropping it. No
                // characterExclusiveSpecificCharacter is set, so the exclusivity checks return
                // false for any non-null name.
                cantDropSpecificCharacter = "Shopkeeper";
            break;
            case "SixLeafClover":
                LoadItemSprite("SixLeafClover");
                itemType = "Tool";
                Categories.Add("Passive");
				hierarchy = 0;
				itemValue = 200;
				initCount = 1;
				rewardCount = 1;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 0;
                notInLoadoutMachine = true;
            break;
            case "ForceField":
                LoadItemSprite("ForceField");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
				itemValue = 50;
				initCount = 1;
				rewardCount = 2;
				stackable = true;
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "FreeItemVoucher":
                LoadItemSprite("FreeItemVoucher");
                itemType = "Tool";
                Categories.Add("NonUsableTool");
                Categories.Add("Trade");
				hierarchy = 0;
				itemValue = 50;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 2;
                notInLoadoutMachine = true;
            break;
            case "HiringVoucher":
                LoadItemSprite("HiringVoucher");
                itemType = "Tool";
                Categories.Add("NonUsableTool");
                Categories.Add("Trade");
				hierarchy = 0;
				itemValue = 30;
				initCount = 1;
				rewardCount = 2;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 2;
                notInLoadoutMachine = true;
            break;
            case "FriendPhone":
                LoadItemSprite("FriendPhone");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
                Categories.Add("Social");
				hierarchy = 0;
				itemValue = 50;
				initCount = 1;
				rewardCount = 2;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "GrapplingHook":
                LoadItemSprite("GrapplingHook");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Supplies");
				isWeapon = true;
				hierarchy = 1;
				itemValue = 5;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 2;
            break;
            case "HackingTool":
                LoadItemSprite("HackingTool");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
                Categories.Add("Stealth");
                canBeUsedOnComputer = true;
                hierarchy = 0;
				itemValue = 30;
				initCount = 1;
				rewardCount = 2;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "Haterator":
                LoadItemSprite("Haterator");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
                Categories.Add("Stealth");
                Categories.Add("Social");
				hierarchy = 0;
				itemValue = 40;
				initCount = 1;
				rewardCount = 2;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "HearingBlocker":
                LoadItemSprite("HearingBlocker");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
                Categories.Add("Stealth");
				hierarchy = 0;
				itemValue = 40;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "HologramItem":
                LoadItemSprite("HologramItem");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
                Categories.Add("Stealth");
				hierarchy = 0;
				itemValue = 30;
				initCount = 1;
				rewardCount = 2;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "Hypnotizer":
                LoadItemSprite("Hypnotizer");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
                Categories.Add("Social");
				hierarchy = 0;
				itemValue = 30;
				initCount = 1;
				rewardCount = 3;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "Hypnotizer2":
                LoadItemSprite("Hypnotizer2");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
                Categories.Add("Social");
				hierarchy = 0;
				itemValue = 50;
				initCount = 1;
				rewardCount = 2;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "IdentifyWand":
                LoadItemSprite("IdentifyWand");
                itemType = "Combine";
                Categories.Add("Technology");
				hierarchy = 0;
				itemValue = 20;
				initCount = 1;
				rewardCount = 3;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
            break;
            case "ItemTeleporter":
                LoadItemSprite("ItemTeleporter");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
				hierarchy = 0;
				itemValue = 0;
				initCount = 1;
				stackable = false;
				goesInToolbar = true;
                shadowOffset = 0;
				cantDrop = true;
			break;
            case "Jackhammer":
                LoadItemSprite("Jackhammer");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Supplies");
                Categories.Add("Weapons");
				isWeapon = true;
				hierarchy = 15;
				itemValue = 5;
				initCount = 100;
				stackable = true;
				meleeDamage = 10;
				throwDamage = 0;
				break;
            case "Key":
                LoadItemSprite("Key");
                itemType = "Tool";
                Categories.Add("NonUsableTool");
				// Key, KeyCard and SafeCombination are all cantBeCloned and destroyAtLevelEnd.
				// ShowPickingUpText gives a single one of them a key-specific message when
				// contents holds data.
				isKey = true;
				hierarchy = 0;
				itemValue = 0;
				stackable = true;
				throwDamage = 0;
				cantBeCloned = true;
                shadowOffset = 1;
				destroyAtLevelEnd = true;
            break;
            case "SkeletonKey":
                LoadItemSprite("SkeletonKey");
                itemType = "Tool";
                Categories.Add("NonUsableTool");
                Categories.Add("Stealth");
				canBeUsedOnDoor = true;
				hierarchy = 0;
				itemValue = 150;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 1;
                notInLoadoutMachine = true;
            break;
            case "KeyCard":
                LoadItemSprite("KeyCard");
                itemType = "Tool";
                Categories.Add("NonUsableTool");
				isKey = true;
				hierarchy = 0;
				itemValue = 0;
				stackable = true;
				throwDamage = 0;
				cantBeCloned = true;
                shadowOffset = 3;
				destroyAtLevelEnd = true;
            break;
            case "KillProfiter":
                LoadItemSprite("KillProfiter");
                itemType = "Tool";
                Categories.Add("Passive");
                Categories.Add("Melee");
                Categories.Add("Guns");
				hierarchy = 0;
				itemValue = 100;
				initCount = 1;
				rewardCount = 1;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 0;
                notInLoadoutMachine = true;
            break;
            case "KillProfiterAmmo":
                LoadItemSprite("KillProfiterAmmo");
                itemType = "Tool";
                Categories.Add("Passive");
                Categories.Add("GunAccessory");
                Categories.Add("Guns");
				hierarchy = 0;
				itemValue = 100;
				initCount = 1;
				rewardCount = 1;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 0;
                notInLoadoutMachine = true;
            break;
            case "KillProfiterHealth":
                LoadItemSprite("KillProfiterHealth");
                itemType = "Tool";
                Categories.Add("Passive");
                Categories.Add("Defense");
				hierarchy = 0;
				itemValue = 70;
				initCount = 1;
				rewardCount = 1;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 0;
                notInLoadoutMachine = true;
            break;
            case "Laptop":
                LoadItemSprite("Laptop");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
                canBeUsedOnComputer = true;
				hierarchy = 0;
				initCount = 1;
				itemValue = 250;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 2;
				goesInToolbar = true;
            break;
            case "Lockpick":
                LoadItemSprite("Lockpick");
                itemType = "Tool";
                Categories.Add("Supplies");
                Categories.Add("NonUsableTool");
                Categories.Add("Stealth");
				canBeUsedOnDoor = true;
				hierarchy = 0;
				itemValue = 20;
				initCount = 1;
				rewardCount = 3;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 1;
            break;
            case "MagicLamp":
                LoadItemSprite("MagicLamp");
                itemType = "Tool";
                Categories.Add("Weird");
                Categories.Add("Usable");
				hierarchy = 0;
				itemValue = 100;
				stackable = true;
				throwDamage = 0;
				shadowOffset = 1;
				goesInToolbar = true;
            break;
            case "Matches":
                LoadItemSprite("Matches");
                itemType = "Tool";
                Categories.Add("Supplies");
				hierarchy = 0;
				itemValue = 10;
				initCount = 10;
				stackable = true;
				throwDamage = 0;
            break;
            case "MeleeDurabilityDoubler":
                LoadItemSprite("MeleeDurabilityDoubler");
                itemType = "Combine";
                Categories.Add("Technology");
                Categories.Add("MeleeAccessory");
                Categories.Add("Melee");
				hierarchy = 0;
				itemValue = 50;
				initCount = 1;
				rewardCount = 2;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
            break;
            case "MindReaderDevice":
                LoadItemSprite("NoImage");
                itemType = "Tool";
                Categories.Add("Technology");
				hierarchy = 0;
				itemValue = 100;
				stackable = false;
				throwDamage = 0;
				goesInToolbar = true;
			break;
            case "MiniFridge":
                LoadItemSprite("MiniFridge");
                itemType = "Tool";
                Categories.Add("Supplies");
                Categories.Add("Food");
                Categories.Add("Passive");
                Categories.Add("Defense");
				hierarchy = 0;
				itemValue = 50;
				stackable = false;
                throwDamage = 0;
                notInLoadoutMachine = true;
            break;
            case "Necronomicon":
                LoadItemSprite("Necronomicon");
                itemType = "Tool";
                Categories.Add("Weird");
                Categories.Add("Usable");
                Categories.Add("Social");
				itemValue = 40;
				initCount = 1;
				rewardCount = 2;
				stackable = true;
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "PropertyDeed":
                LoadItemSprite("PropertyDeed");
                itemType = "Tool";
                Categories.Add("Passive");
				hierarchy = 0;
				itemValue = 150;
				stackable = false;
				throwDamage = 0;
				cantBeCloned = true;
                shadowOffset = 0;
				destroyAtLevelEnd = true;
			break;
            case "QuickEscapeTeleporter":
                LoadItemSprite("QuickEscapeTeleporter");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Passive");
                Categories.Add("Movement");
                Categories.Add("Defense");
				hierarchy = 0;
				itemValue = 30;
				initCount = 1;
				rewardCount = 3;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 2;
            break;
            case "RemoteControl":
                LoadItemSprite("RemoteControl");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
				hierarchy = 0;
				itemValue = 150;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 1;
            break;
            case "Rope":
                LoadItemSprite("NoImage");
                itemType = "Tool";
                Categories.Add("Supplies");
				hierarchy = 0;
				itemValue = 5;
				stackable = false;
				throwDamage = 0;
			break;
            case "SafeBuster":
                LoadItemSprite("SafeBuster");
                itemType = "Tool";
                Categories.Add("Supplies");
                Categories.Add("NonUsableTool");
                Categories.Add("Stealth");
				canBeUsedOnSafe = true;
				hierarchy = 0;
				itemValue = 30;
				initCount = 1;
				rewardCount = 3;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
            break;
            case "SafeCombination":
                LoadItemSprite("Note");
                itemType = "Tool";
                Categories.Add("NonUsableTool");
				canBeUsedOnSafe = true;
				isSafeCombination = true;
				hierarchy = 0;
				itemValue = 0;
				initCount = 1;
				rewardCount = 2;
				stackable = true;
				throwDamage = 0;
				cantBeCloned = true;
                shadowOffset = 2;
				destroyAtLevelEnd = true;
            break;
            case "SafeCrackingTool":
                LoadItemSprite("SafeCrackingTool");
                itemType = "Tool";
                Categories.Add("Supplies");
                Categories.Add("NonUsableTool");
                Categories.Add("Stealth");
				canBeUsedOnSafe = true;
				hierarchy = 0;
				itemValue = 200;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 3;
                notInLoadoutMachine = true;
            break;
            case "Saw":
                LoadItemSprite("NoImage");
                itemType = "Tool";
                Categories.Add("Supplies");
				hierarchy = 0;
				itemValue = 40;
				stackable = false;
				throwDamage = 0;
			break;
            case "Shovel":
                LoadItemSprite("Shovel");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Supplies");
                Categories.Add("Weapons");
				isWeapon = true;
				hierarchy = 14;
				itemValue = 40;
				initCount = 100;
				stackable = true;
				meleeDamage = 8;
				throwDamage = 0;
                shadowOffset = 0;
                hitSoundType = "Normal";
				break;
            case "SlaveHelmetRemote":
                LoadItemSprite("RemoteControl");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
				hierarchy = 0;
				itemValue = 0;
				stackable = false;
				throwDamage = 0;
				shadowOffset = 1;
				goesInToolbar = true;
				stackable = true;
				hasCharges = true;
            	// The Slavemaster name is used for both dropping and exclusivity. CantDrop and
            	// CharacterExclusiveSpecificCharacter therefore return true for that name, and for
            	// a Custom character whose starting item it is.
            	cantDropSpecificCharacter = "Slavemaster";
            	characterExclusiveSpecificCharacter = "Slavemaster";
				notInLoadoutMachine = true;
            break;
            case "SlaveHelmetRemover":
                LoadItemSprite("SlaveHelmetRemover");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
                Categories.Add("NonUsableTool");
                Categories.Add("Social");
				hierarchy = 0;
				itemValue = 50;
				initCount = 1;
				rewardCount = 1;
				stackable = false;
				throwDamage = 0;
				shadowOffset = 1;
			break;
            case "Teleporter":
                LoadItemSprite("Teleporter");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
				hierarchy = 0;
				itemValue = 15;
				initCount = 1;
				rewardCount = 3;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 2;
				goesInToolbar = true;
            break;
            case "TimeBomb":
                LoadItemSprite("TimeBomb");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
				itemValue = 100;
				initCount = 1;
				rewardCount = 1;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 2;
				incendiaryDamage = true;
				goesInToolbar = true;
            break;
            case "Translator":
                LoadItemSprite("Translator");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Passive");
                Categories.Add("Social");
				hierarchy = 0;
				itemValue = 50;
				stackable = false;
				throwDamage = 0;
                shadowOffset = 1;
                notInLoadoutMachine = true;
            break;
            case "VisionDetector":
                LoadItemSprite("NoImage");
                itemType = "Tool";
                Categories.Add("Technology");
				hierarchy = 0;
				itemValue = 5;
				stackable = false;
				throwDamage = 0;
			break;
            case "VoodooDoll":
                LoadItemSprite("VoodooDoll");
                itemType = "Tool";
                Categories.Add("Weird");
				hierarchy = 0;
				itemValue = 5;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 1;
				goesInToolbar = true;
            break;
            case "WallBypasser":
                LoadItemSprite("WallBypasser");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
                Categories.Add("Stealth");
				hierarchy = 0;
				itemValue = 40;
				initCount = 1;
				rewardCount = 4;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
				goesInToolbar = true;
            break;
            case "WarpZoner":
                LoadItemSprite("WarpZoner");
                itemType = "Tool";
                Categories.Add("Technology");
                Categories.Add("Usable");
				hierarchy = 0;
				itemValue = 200;
				initCount = 1;
				rewardCount = 1;
				stackable = false;
				throwDamage = 0;
				cantBeCloned = true;
                shadowOffset = 2;
				goesInToolbar = true;
            break;
            case "WindowCutter":
                LoadItemSprite("WindowCutter");
                itemType = "Tool";
                Categories.Add("Supplies");
                Categories.Add("NonUsableTool");
                Categories.Add("Stealth");
				canBeUsedOnWindow = true;
				hierarchy = 0;
				itemValue = 30;
				initCount = 1;
				rewardCount = 3;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 0;
				break;
            case "Wrench":
                LoadItemSprite("Wrench");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Supplies");
                Categories.Add("Weapons");
				isWeapon = true;
				hierarchy = 13;
				hierarchy2 = 2;
				itemValue = 40;
				initCount = 100;
				stackable = true;
				meleeDamage = 8;
				throwDamage = 0;
                shadowOffset = 1;
                hitSoundType = "Normal";
                break;
            case "ZombieReanimator":
                LoadItemSprite("NoImage");
                itemType = "Tool";
                Categories.Add("Weird");
				hierarchy = 0;
				itemValue = 5;
				stackable = false;
				throwDamage = 0;
			break;
            case "AccuracyMod":
                LoadItemSprite("AccuracyMod");
                itemType = "Combine";
                Categories.Add("Weapons");
                Categories.Add("GunAccessory");
                Categories.Add("Guns");
				hierarchy = 0;
				itemValue = 50;
				stackable = true;
				throwDamage = 0;
                shadowOffset = -1;
			break;
            case "Silencer":
                LoadItemSprite("Silencer");
                itemType = "Combine";
                Categories.Add("Weapons");
                Categories.Add("GunAccessory");
                Categories.Add("Stealth");
                Categories.Add("Guns");
				hierarchy = 0;
				itemValue = 50;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 4;
			break;

            // All ranged weapons

            case "BFG":
                LoadItemSprite("BFG");
                // Ranged weapons set weaponCode to the projectile value, which enables the
                // challenge price halving after the switch. BFG uses 3 for both counts, and its
                // maxAmmo of 3 gives 3 / 4 = 0, raised to a threshold of 3.
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                Categories.Add("NonStandardWeapons");
                isWeapon = true;
				hierarchy = 24;
				itemValue = 200;
				initCount = 3;
				initCountAI = 3;
				stackable = true;
				throwDamage = 0;
				dontAutomaticallySelect = true;
				thiefCantSteal = true;
                shadowOffset = 2;
                // gunKnockback values in this switch run from 0 for ResearchGun up to 60 for
                // Shotgun and RocketLauncher.
                gunKnockback = 30;
			break;
            case "FireExtinguisher":
                LoadItemSprite("FireExtinguisher");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                Categories.Add("NonViolent");
                Categories.Add("NonStandardWeapons2");
                Categories.Add("NPCsCantPickUp");
                isWeapon = true;
                rapidFire = true;
                shortRangeProjectile = true;
                longerRapidFire = true;
                hierarchy = 26;
				itemValue = 50;
				initCount = 80;
				initCountAI = 80;
				stackable = true;
				throwDamage = 0;
				dontAutomaticallySelect = true;
				dontSelectNPC = true;
                shadowOffset = 2;
                gunKnockback = 5;
                doesNoDamage = true;
			break;
            case "WaterCannon":
                LoadItemSprite("WaterCannon");
                itemType = "WeaponProjectile";
                weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                Categories.Add("NonViolent");
                Categories.Add("NonStandardWeapons2");
                Categories.Add("NPCsCantPickUp");
                isWeapon = true;
                rapidFire = true;
                shortRangeProjectile = true;
                longerRapidFire = true;
                hierarchy = 26;
                itemValue = 50;
                initCount = 250;
                initCountAI = 250;
                stackable = true;
                throwDamage = 0;
                dontAutomaticallySelect = true;
                dontSelectNPC = true;
                shadowOffset = 2;
                gunKnockback = 5;
                doesNoDamage = true;
                specialMeleeTexture = true;
            break;
            case "Flamethrower":
                LoadItemSprite("Flamethrower");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                Categories.Add("NonStandardWeapons");
                isWeapon = true;
                rapidFire = true;
                shortRangeProjectile = true;
                longerRapidFire = true;
                hierarchy = 25;
				itemValue = 120;
				initCount = 100;
				// Flamethrower starts at 100 but uses 60 for initCountAI; its maxAmmo of 100 gives
				// a threshold of 25.
				initCountAI = 60;
				stackable = true;
				throwDamage = 0;
				dontAutomaticallySelect = true;
                shadowOffset = 2;
                gunKnockback = 5;
            break;
            case "FreezeRay":
                LoadItemSprite("FreezeRay");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                Categories.Add("NonStandardWeapons");
                Categories.Add("NPCsCantPickUp");
                isWeapon = true;
				hierarchy = 21;
				itemValue = 100;
				initCount = 10;
				initCountAI = 6;
				stackable = true;
				throwDamage = 0;
				dontAutomaticallySelect = true;
                shadowOffset = 2;
                gunKnockback = 15;
				thiefCantSteal = true;
                doesNoDamage = true;
            break;
            case "GhostBlaster":
                LoadItemSprite("GhostBlaster");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                Categories.Add("NonStandardWeapons");
                Categories.Add("NPCsCantPickUp");
                isWeapon = true;
                rapidFire = true;
                hierarchy = 27;
				itemValue = 120;
				initCount = 250;
				initCountAI = 250;
				stackable = true;
				throwDamage = 0;
				dontAutomaticallySelect = true;
                shadowOffset = 2;
                doesNoDamage = true;
			break;
            case "GuidedMissileLauncher":
                LoadItemSprite("NoImage");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                Categories.Add("NonStandardWeapons");
                isWeapon = true;
				hierarchy = 24;
				itemValue = 180;
				initCount = 5;
				initCountAI = 5;
				stackable = true;
				dontAutomaticallySelect = true;
				thiefCantSteal = true;
				throwDamage = 0;
			break;
            case "LeafBlower":
                LoadItemSprite("LeafBlower");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                Categories.Add("NonViolent");
                Categories.Add("NonStandardWeapons2");
                Categories.Add("NPCsCantPickUp");
                isWeapon = true;
                rapidFire = true;
                hierarchy = 29;
				itemValue = 70;
				initCount = 200;
				initCountAI = 200;
				stackable = true;
				throwDamage = 0;
				dontAutomaticallySelect = true;
				shadowOffset = 3;
                gunKnockback = 10;
                doesNoDamage = true;
                break;
            case "MachineGun":
                LoadItemSprite("MachineGun");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                isWeapon = true;
                rapidFire = true;
                hierarchy = 22;
				itemValue = 110;
				initCount = 50;
				initCountAI = 30;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 2;
                gunKnockback = 15;
			break;
            case "OilContainer":
                LoadItemSprite("OilContainer");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                Categories.Add("NotRealWeapons");
                isWeapon = true;
                rapidFire = true;
                // OilContainer leaves initCountAI at its default of 1. Its NotRealWeapons tag
                // makes IsRealWeapon return false for it, and its hierarchy of 50 sorts it after
                // all thrown weapons.
                hierarchy = 50;
				itemValue = 70;
				initCount = 50;
				stackable = true;
				dontAutomaticallySelect = true;
				dontSelectNPC = true;
				throwDamage = 0;
				shadowOffset = 1;
			break;
            case "Pistol":
                LoadItemSprite("Pistol");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 20;
				itemValue = 70;
				initCount = 30;
				initCountAI = 18;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 2;
			break;
            case "ResearchGun":
                LoadItemSprite("ResearchGun");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                Categories.Add("NonViolent");
                Categories.Add("NonStandardWeapons2");
                Categories.Add("NotRealWeapons");
                isWeapon = true;
                rapidFire = true;
                // hierarchy is a float, so 30.5 sorts after WaterPistol at 30 and before Grenade
                // at 31. With initCount left at 1, maxAmmo becomes 1, and the threshold 1 / 4 = 0
                // is raised to 3.
                hierarchy = 30.5f;
				itemValue = 0;
				stackable = true;
				throwDamage = 0;
                dontAutomaticallySelect = true;
                shadowOffset = 3;
                gunKnockback = 0;
                noRefills = true;
				cantDropSpecificCharacter = "Scientist";
				characterExclusiveSpecificCharacter = "Scientist";
                notInLoadoutMachine = true;
                noCountText = true;
                doesNoDamage = true;
                break;
            case "RocketLauncher":
                LoadItemSprite("RocketLauncher");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                Categories.Add("NonStandardWeapons");
                isWeapon = true;
				hierarchy = 23;
				// The RocketLaunchers challenge sets the base price to 20 instead of 140. The
				// InfiniteAmmo halving below can still cut that to 10. InfiniteAmmoNormalWeapons
				// skips this item because of its NonStandardWeapons tag.
				if (gc.challenges.Contains("RocketLaunchers"))
				{
					itemValue = 20;
				}else
				{
					itemValue = 140;
				}
				initCount = 8;
				initCountAI = 5;
				stackable = true;
				throwDamage = 0;
				dontAutomaticallySelect = true;
				thiefCantSteal = true;
                shadowOffset = 3;
                gunKnockback = 60;
			break;
            case "RocketLauncherInf":
                LoadItemSprite("RocketLauncher");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 100;
				itemValue = 120;
				// With initCount 10000, maxAmmo also becomes 10000 and the threshold 2500. It
				// carries no NonStandardWeapons tag, so either infinite-ammo challenge halves its
				// price of 120 to 60.
				initCount = 10000;
				initCountAI = 10000;
				stackable = true;
				throwDamage = 0;
				dontAutomaticallySelect = true;
				thiefCantSteal = true;
				shadowOffset = 3;
                doSpill = false;
			break;
            case "Shotgun":
                LoadItemSprite("Shotgun");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 21;
				itemValue = 70;
				initCount = 12;
				initCountAI = 8;
				stackable = true;
				throwDamage = 0;
                shadowOffset = 3;
                gunKnockback = 60;
			break;
            case "ShrinkRay":
                LoadItemSprite("ShrinkRay");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                Categories.Add("NonStandardWeapons");
                Categories.Add("NPCsCantPickUp");
                isWeapon = true;
				hierarchy = 20;
				itemValue = 100;
				initCount = 8;
				initCountAI = 6;
				stackable = true;
				throwDamage = 0;
				dontAutomaticallySelect = true;
				thiefCantSteal = true;
                shadowOffset = 2;
                gunKnockback = 15;
                doesNoDamage = true;
            break;
            case "SniperRifle":
                LoadItemSprite("SniperRifle");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 23;
				itemValue = 80;
				initCount = 10;
				initCountAI = 10;
				stackable = true;
				throwDamage = 0;
				dontAutomaticallySelect = true;
				thiefCantSteal = true;
				shadowOffset = 3;
			break;
            case "Taser":
                LoadItemSprite("Taser");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                Categories.Add("NonViolent");
                Categories.Add("NPCsCantPickUp");
                isWeapon = true;
				hierarchy = 20;
				itemValue = 70;
				initCount = 1;
				initCountAI = 1;
				stackable = true;
				throwDamage = 0;
				dontAutomaticallySelect = true;
				dontSelectNPC = true;
				shadowOffset = 2;
                // A rechargeAmount of 10 makes ShowPickingUpText leave the count out of the pickup
                // amount. The Slavemaster name governs dropping and exclusivity as it does for
                // SlaveHelmetRemote.
                rechargeAmount = 10;
                noRefills = true;
				cantDropSpecificCharacter = "Slavemaster";
				characterExclusiveSpecificCharacter = "Slavemaster";
                notInLoadoutMachine = true;
                doesNoDamage = true;
               break;
            case "TranquilizerGun":
                LoadItemSprite("TranquilizerGun");
                itemType = "WeaponProjectile";
				weaponCode = weaponType.WeaponProjectile;
                Categories.Add("Weapons");
                Categories.Add("NonViolent");
                Categories.Add("NonStandardWeapons2");
                Categories.Add("NPCsCantPickUp");
                isWeapon = true;
				hierarchy = 20;
				itemValue = 120;
				initCount = 8;
				// TranquilizerGun and WaterPistol are the ranged entries whose initCountAI exceeds
				// initCount, here 10 against 8.
				initCountAI = 10;
				stackable = true;
				throwDamage = 0;
				dontAutomaticallySelect = true;
				thiefCantSteal = true;
				shadowOffset = 2;
                doesNoDamage = true;
			break;
            // A Combine item with a projectile weaponCode and isWeapon false, so OperateItem
            // routes it to combining. It starts at 0, and its explicit maxAmmo of 5 survives the
            // fallback. The name check gives it a threshold of 5 / 4 = 1, raised to 3. Its
            // NonStandardWeapons2 tag and the name check exempt it from both price halvings.
            case "WaterPistol":
                LoadItemSprite("WaterPistol");
                weaponCode = weaponType.WeaponProjectile;
                itemType = "Combine";
                Categories.Add("Weapons");
                Categories.Add("NonStandardWeapons2");
                Categories.Add("NPCsCantPickUp");
                isWeapon = false;
				hierarchy = 30;
				itemValue = 100;
				initCount = 0;
				maxAmmo = 5;
				initCountAI = 5;
				stackable = true;
				throwDamage = 0;
				dontAutomaticallySelect = true;
                shadowOffset = 2;
                weaponToBeLoaded = true;
                cantBeCloned = true;
                noRefills = true;
                notInLoadoutMachine = true;
                doesNoDamage = true;
            break;

            // All melee-only weapons

            case "Axe":
                LoadItemSprite("Axe");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 6;
				itemValue = 70;
				initCount = 100;
				stackable = true;
				// Melee weapons keep their hit strength in meleeDamage and carry a hitSoundType
				// string. The melee rule after the switch gives them a threshold of 25 unless a
				// case set its own.
				meleeDamage = 11;
				throwDamage = 0;
                shadowOffset = 0;
                hitSoundType = "Cut";
            break;
            case "BaseballBat":
                LoadItemSprite("BaseballBat");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 5;
				itemValue = 50;
				initCount = 100;
				stackable = true;
				meleeDamage = 8;
				throwDamage = 0;
                shadowOffset = 0;
                hitSoundType = "Normal";
                break;
            case "Blowtorch":
                LoadItemSprite("NoImage");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Supplies");
                Categories.Add("Weapons");
				isWeapon = true;
				hierarchy = 2;
				itemValue = 5;
				initCount = 100;
				stackable = true;
				meleeDamage = 10;
				throwDamage = 0;
				break;
            case "Chainsaw":
                LoadItemSprite("Chainsaw");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                Categories.Add("Supplies");
				isWeapon = true;
				hierarchy = 10;
				itemValue = 100;
				initCount = 100;
				stackable = true;
				meleeDamage = 15;
				throwDamage = 0;
                shadowOffset = 4;
                hitSoundType = "Cut";
				break;
            // Uses the ability pattern of initCount 0 and threshold 100, so the melee rule does
            // not overwrite the 100. It shares nonLethal, meleeNoHit and specialMeleeTexture with
            // StealingGlove.
            case "ChloroformHankie":
                LoadItemSprite("ChloroformHankie");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 0;
				itemValue = 100;
				meleeDamage = 5;
				throwDamage = 0;
                shadowOffset = 0;
				nonLethal = true;
				specialMeleeTexture = true;
                hitSoundType = "Normal";
                meleeNoHit = true;
				lowCountThreshold = 100;
				initCount = 0;
				stackable = true;
            break;
            case "Duster":
                LoadItemSprite("Duster");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 11;
				itemValue = 80;
				initCount = 100;
				stackable = true;
				meleeDamage = 15;
				throwDamage = 0;
                shadowOffset = 0;
                hitSoundType = "Normal";
            break;
            case "Fist":
                LoadItemSprite("Fist");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 1;
				itemValue = 0;
				// Fist sets stackable false and leaves initCount at 1, so maxAmmo and rewardCount
				// become 1; the melee rule still gives 25.
				stackable = false;
				meleeDamage = 5;
				throwDamage = 0;
                hitSoundType = "Normal";
                noCountText = true;
			break;
            case "Handcuffs":
                // Handcuffs set only a sprite, so like the ability entries they have no itemType
                // and no action branch in OperateItem.
                LoadItemSprite("Handcuffs");
            break;
            case "Knife":
                LoadItemSprite("Knife");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 7;
				itemValue = 30;
				initCount = 100;
				stackable = true;
				meleeDamage = 8;
				throwDamage = 0;
                shadowOffset = 2;
                hitSoundType = "Cut";
                break;
            case "KnockerMelee":
                LoadItemSprite("NoImage");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 4;
				itemValue = 5;
				stackable = true;
				meleeDamage = 0;
				throwDamage = 0;
			break;
            case "PoliceBaton":
                LoadItemSprite("PoliceBaton");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 4;
				itemValue = 30;
				initCount = 100;
				stackable = true;
				meleeDamage = 8;
				throwDamage = 0;
                shadowOffset = 1;
                hitSoundType = "Normal";
                break;
            case "PowerDrill":
                LoadItemSprite("PowerDrill");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                Categories.Add("Supplies");
				isWeapon = true;
				hierarchy = 10;
				itemValue = 100;
				initCount = 100;
				stackable = true;
				meleeDamage = 15;
				throwDamage = 0;
                shadowOffset = 4;
				break;
            case "Sledgehammer":
                LoadItemSprite("Sledgehammer");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 11;
				itemValue = 80;
				initCount = 100;
				stackable = true;
				meleeDamage = 15;
				throwDamage = 0;
                shadowOffset = 0;
                hitSoundType = "Normal";
				break;
            case "StealingGlove":
                LoadItemSprite("StealingGlove");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 0;
				itemValue = 100;
				initCount = 100;
				meleeDamage = 5;
				throwDamage = 0;
                shadowOffset = 0;
				nonLethal = true;
				specialMeleeTexture = true;
                hitSoundType = "Normal";
                meleeNoHit = true;
			break;
            case "Sword":
                LoadItemSprite("Sword");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 8;
				itemValue = 60;
				initCount = 100;
				stackable = true;
				meleeDamage = 11;
				throwDamage = 0;
                shadowOffset = 0;
                hitSoundType = "Cut";
                break;
            case "FlamingSword":
                // Reuses the Sword sprite name, while its meleeDamage is 15 against Sword's 11 and
                // its hierarchy 9 against 8.
                LoadItemSprite("Sword");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 9;
				itemValue = 100;
				initCount = 100;
				stackable = true;
				meleeDamage = 15;
				throwDamage = 0;
                shadowOffset = 0;
                hitSoundType = "Cut";
                break;
            case "PlasmaSword":
                LoadItemSprite("PlasmaSword");
                itemType = "WeaponMelee";
				weaponCode = weaponType.WeaponMelee;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 9;
				itemValue = 60;
				initCount = 100;
				stackable = true;
				meleeDamage = 13;
				throwDamage = 0;
                shadowOffset = 0;
                hitSoundType = "Cut";
                break;

            // All throw-only weapons

            case "BananaPeel":
                // Most thrown weapons keep throwDamage at 0 and carry their behaviour in the flags
                // below. throwDistance is 4 for traps and mines, 6 for grenades and the Molotov,
                // and 8 for Rock, Shuriken and TossItem.
                LoadItemSprite("BananaPeel");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                Categories.Add("NonViolent");
                isWeapon = true;
				hierarchy = 36;
				itemValue = 5;
				initCount = 1;
				rewardCount = 3;
				stackable = true;
				throwDamage = 0;
				throwDistance = 4;
				specialDamage = true;
				otherDamage = 5;
				noSoundOnAgentHit = true;
				dontAutomaticallySelect = true;
                shadowOffset = 1;
            break;
            case "BearTrap":
                LoadItemSprite("BearTrap");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 35;
				itemValue = 20;
				initCount = 3;
				rewardCount = 5;
				stackable = true;
				throwDamage = 0;
				throwDistance = 4;
				touchDamage = 15;
				noSoundOnAgentHit = true;
				specialDamage = true;
				statusEffect = "Slow";
				dontAutomaticallySelect = true;
				thiefCantSteal = true;
                shadowOffset = 2;
            break;
            case "BearTrapPark":
                LoadItemSprite("BearTrapPark");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 35;
				itemValue = 30;
				initCount = 1;
				rewardCount = 5;
				stackable = true;
				throwDamage = 0;
				throwDistance = 4;
				touchDamage = 15;
				noSoundOnAgentHit = true;
				specialDamage = true;
				statusEffect = "Slow";
				dontAutomaticallySelect = true;
                shadowOffset = 2;
                // Differs from BearTrap in price, in a start count of 1, in lacking
                // thiefCantSteal, and in the dontFlash and noShadow flags.
                dontFlash = true;
                noShadow = true;
            break;
            case "DartPoison":
                // DartPoison loads the WaterPistol sprite name.
                LoadItemSprite("WaterPistol");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 38;
				itemValue = 20;
				initCount = 1;
				stackable = true;
				throwDamage = 0;
			break;
            case "Grenade":
                LoadItemSprite("Grenade");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 31;
				itemValue = 20;
				initCount = 2;
				rewardCount = 3;
				stackable = true;
				incendiaryDamage = true;
				throwDamage = 0;
				throwDistance = 6;
				dontAutomaticallySelect = true;
                shadowOffset = 2;
            break;
            case "GrenadeEMP":
                LoadItemSprite("GrenadeEMP");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                Categories.Add("NonViolent");
                isWeapon = true;
				hierarchy = 32;
				itemValue = 15;
				initCount = 2;
				rewardCount = 3;
				stackable = true;
				incendiaryDamage = true;
				throwDamage = 0;
				throwDistance = 6;
				dontAutomaticallySelect = true;
                shadowOffset = 2;
            break;
            case "GrenadeKnocker":
                LoadItemSprite("GrenadeKnocker");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                Categories.Add("NonViolent");
                isWeapon = true;
				hierarchy = 28;
				itemValue = 20;
				initCount = 2;
				rewardCount = 6;
				stackable = true;
				incendiaryDamage = true;
				throwDamage = 0;
				throwDistance = 6;
				dontAutomaticallySelect = true;
                shadowOffset = 2;
            break;
            case "GrenadeDizzy":
                LoadItemSprite("GrenadeDizzy");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                Categories.Add("NonViolent");
                isWeapon = true;
				hierarchy = 28;
				itemValue = 15;
				initCount = 5;
				rewardCount = 6;
				stackable = true;
				incendiaryDamage = true;
				throwDamage = 0;
				throwDistance = 6;
				dontAutomaticallySelect = true;
                shadowOffset = 2;
            break;
            case "LandMine":
                LoadItemSprite("LandMine");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 35;
				itemValue = 30;
				initCount = 2;
				rewardCount = 3;
				stackable = true;
				throwDamage = 0;
				throwDistance = 4;
				incendiaryDamage = true;
				dontAutomaticallySelect = true;
				thiefCantSteal = true;
                shadowOffset = 3;
                reactOnTouch = true;
                specialDamage = true;
            break;
            case "MolotovCocktail":
                LoadItemSprite("MolotovCocktail");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 34;
				itemValue = 20;
				initCount = 3;
				rewardCount = 5;
				stackable = true;
				incendiaryDamage = true;
				dontAutomaticallySelect = true;
				thiefCantSteal = true;
				throwDamage = 0;
				throwDistance = 6;
			break;
            case "ParalyzerTrap":
                LoadItemSprite("ParalyzerTrap");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                Categories.Add("NonViolent");
                isWeapon = true;
				hierarchy = 35;
				itemValue = 20;
				initCount = 3;
				rewardCount = 5;
				stackable = true;
				throwDamage = 0;
				throwDistance = 4;
				touchDamage = 0;
				noSoundOnAgentHit = true;
				specialDamage = true;
				statusEffect = "Paralyzed";
				dontAutomaticallySelect = true;
                shadowOffset = 1;
            break;
            case "Rock":
                LoadItemSprite("Rock");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                Categories.Add("NonViolent");
                isWeapon = true;
				hierarchy = 40;
				itemValue = 5;
				initCount = 1;
				rewardCount = 10;
				stackable = true;
				
				// Rocks deal no throw damage when gc.levelType is Tutorial and 5 otherwise. The
				// level type is read at setup time, so the value holds until setup runs again.
				if (gc.levelType == "Tutorial")
				{
					throwDamage = 0;
				}else
				{
					throwDamage = 5;
				}
				throwDistance = 8;
				throwExtraDist = true;
				dontAutomaticallySelect = true;
				specialDamage = true;
                shadowOffset = 4;
			break;
            case "Shuriken":
                LoadItemSprite("Shuriken");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 18;
				itemValue = 5;
				initCount = 10;
				rewardCount = 15;
				stackable = true;
				throwDamage = 10;
				throwDistance = 8;
				throwExtraDist = true;
				noSoundOnAgentHit = true;
				dontAutomaticallySelect = true;
				specialDamage = true;
                shadowOffset = 2;
            break;
            case "StickyMine":
                LoadItemSprite("NoImage");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 33;
				itemValue = 50;
				initCount = 1;
				rewardCount = 3;
				stackable = true;
				incendiaryDamage = true;
				dontAutomaticallySelect = true;
				throwDamage = 0;
				throwDistance = 4;
			break;
            case "TripMine":
                LoadItemSprite("NoImage");
                itemType = "WeaponThrown";
				weaponCode = weaponType.WeaponThrown;
                Categories.Add("Weapons");
                isWeapon = true;
				hierarchy = 34;
				itemValue = 50;
				initCount = 1;
				rewardCount = 3;
				stackable = true;
				throwDamage = 0;
				dontAutomaticallySelect = true;
                shadowOffset = 5;
				throwDistance = 4;
			break;
        default:
        break;
	}

		// Price halving for projectile weapons under challenges. InfiniteAmmoNormalWeapons applies
		// only to weapons without either NonStandardWeapons tag; otherwise InfiniteAmmo halves any
		// projectile weapon except WaterPistol. The else-if allows at most one halving: a Pistol
		// at 70 becomes 35, and a GrapplingHook at 5 becomes 2 because the cast truncates 2.5.
		if (weaponCode == weaponType.WeaponProjectile)
		{
            if (gc.challenges.Contains("InfiniteAmmoNormalWeapons") && !Categories.Contains("NonStandardWeapons") && !Categories.Contains("NonStandardWeapons2"))
            {
                itemValue = (int)(itemValue * 0.5f);
            }else if (gc.challenges.Contains("InfiniteAmmo") && invItemName != "WaterPistol")
            {
                itemValue = (int)(itemValue * 0.5f);
            }
		}
		// hierarchy2 copies hierarchy only when a case left it at zero. Sword ends with 8 and 8,
		// while Wrench keeps 13 and 2.
		if (hierarchy2 == 0)
		{
			hierarchy2 = hierarchy;
		}
		// maxAmmo falls back to initCount, so a Pistol's is 30. Items with initCount 0 keep
		// maxAmmo 0 unless a case set it, as WaterPistol's 5 is.
		if (maxAmmo == 0)
		{
			maxAmmo = initCount;
		}
		// rewardCount falls back to initCount: Shovel ends with 100, while Grenade keeps its own
		// 3.
		if (rewardCount == 0)
		{
			rewardCount = initCount;
		}
		// Runs only when no case set a threshold, so the 100 set by abilities survives. The checks
		// are separate ifs with armor last, though each item from the switch can match at most
		// one. Food, tools and other types keep 0.
		if (lowCountThreshold == 0)
		{
			if (itemType == "WeaponProjectile" || invItemName == "WaterPistol")
			{
				// A quarter of capacity with a floor of 3. MachineGun 50 gives 12, Pistol 30 gives
				// 7, Shotgun 12 gives 3, and a Taser at 1 gives 0 and is raised to 3.
				lowCountThreshold = maxAmmo / 4;
				if (lowCountThreshold < 3)
				{
					lowCountThreshold = 3;
				}
			}
			if (itemType == "WeaponMelee")
			{
				lowCountThreshold = 25;
			}
			if (itemType == "WeaponThrown")
			{
				lowCountThreshold = 5;
			}
			// Body and head armor both get 25, including zero-value hats that set no count.
			if (isArmor || isArmorHead)
			{
				lowCountThreshold = 25;
			}
		}
	}
	
	/// <summary>
	/// Runs the item's primary action. Each step sits in its own try block, so a failure is logged
	/// with an error number and the method goes on to the next step. Only a hoisting agent stops it
	/// early, before any action or tooltip refresh.
	/// </summary>
	public void OperateItem()
	{
        try
        {
            if (agent != null)
            {
                // If the interface's thrownItem is this item, HideThrownItem runs first, even when
                // the hoisting check then ends the call.
                if (agent.mainGUI.invInterface.thrownItem == this)
                {
                    agent.mainGUI.invInterface.HideThrownItem();
                }

                if (agent.isHoisting)
                {
                    return;
                }
                // database is re-read from the agent on each operate, so a changed agent field
                // takes effect without another ItemSetup. Items without an agent use the value
                // ItemSetup stored.
                database = agent.GetComponent<InvDatabase>();
            }
        }
        catch
        {
            Debug.LogError("Operate Item Error 1");
        }

        // Branches are tried in order and only the first match acts: weapon, body armor, head
        // armor, then itemType. Equippable items toggle, using equipped to pick the equip or
        // unequip call.
        if (isWeapon)
        {
            try
            {
                if (!equipped )
				{
                    database.EquipWeapon(this);
                }
				else
				{
					database.UnequipWeapon();
				}
            }catch
            {
                Debug.LogError("Operate Item Error 2: " + agent + " - " + database);
            }
        }else if (isArmor)
        {
            try
            {
                if (!equipped )
                {
                    database.EquipArmor(this);
                }
                else
                {
                    database.UnequipArmor();
                }
            }
            catch
            {
                Debug.LogError("Operate Item Error 3: " + agent + " - " + database);
            }
        }else if (isArmorHead)
        {
            try
            {
                if (!equipped )
                {
                    database.EquipArmorHead(this);
                }
                else
                {
                    database.UnequipArmorHead();
                }
            }
            catch
            {
                Debug.LogError("Operate Item Error 4: " + agent + " - " + database);
            }
        }else if (itemType == "Consumable" || itemType == "Tool" || itemType == "Food")
        {
            try
            {
                UseItem();
            }catch
            {
                Debug.LogError("Operate Item Error 5: " + agent + " - " + database);
            }
        }else if (itemType == "Combine")
        {
            try
            {
                // Keyboard control shows a target selection for the combine. Other controllers
                // open the inventory if it is closed, then combine using this item's slotNum. Both
                // paths use the invInterface field, not agent.mainGUI.invInterface.
                if (agent.controllerType == "Keyboard")
				{
					invInterface.ShowTarget(this);
				}
				else
				{
					if (!agent.mainGUI.openedInventory)
					{
						agent.mainGUI.ShowInventory();
					}
					invInterface.CombineItem(this, slotNum);
				}	
            }catch
            {
                Debug.LogError("Operate Item Error 6: " + agent + " - " + database);
            }
		}
		
		// InvItem is a plain class, not a MonoBehaviour, so it cannot start coroutines itself; the
		// tooltip refresh runs on the GameController.
		try
		{
            gc = GameController.gameController;
            gc.StartCoroutine(TooltipCheck(agent));
        }catch
		{
            Debug.LogError("Operate Item Error 7: " + gc + " - " + agent + " - " + database);
        }
	}
    /// <summary>
    /// Waits one frame, so the refresh happens after the operate or use call has returned. The
    /// agent captured at the start is null-checked only after that wait.
    /// </summary>
    IEnumerator TooltipCheck(Agent agent)
    {
        yield return null;
        // isPlayer must be non-zero and localPlayer true; other agents are skipped.
        if (agent != null && agent.isPlayer != 0 && agent.localPlayer)
        {
            bool wasShowing = false;
            if (agent.mainGUI.showingInterface)
            {
                wasShowing = true;
            }

            agent.mainGUI.invInterface.HideTooltip();

            // If the interface was already showing, the mouse-over check runs as is. Otherwise
            // showingInterface is forced true just for the CheckMouseOver call and then set back
            // to false, so the flag ends as it started.
            if (wasShowing)
            {
                agent.mainGUI.CheckMouseOver();
            }
            else
            {
                agent.mainGUI.showingInterface = true;
                agent.mainGUI.CheckMouseOver();
                agent.mainGUI.showingInterface = false;
            }
        }
    }
    /// <summary>
    /// Applies this item's single statusEffect name to the affected agent, crediting damagerAgent.
    /// Items that set no statusEffect pass null.
    /// </summary>
    public void addStatusEffect (Agent affectedAgent, Agent damagerAgent)
	{
		affectedAgent.statusEffects.AddStatusEffect(statusEffect, damagerAgent);
	}

	/// <summary>
	/// Overload with no damaging agent; it forwards null.
	/// </summary>
	public void addStatusEffectFromContents (Agent affectedAgent)
	{
		addStatusEffectFromContents (affectedAgent, null);
	}

	/// <summary>
	/// Applies every contents entry in list order through AddStatusEffectSpecial, passing
	/// damagerAgent in both agent slots and false as the last argument. Empty contents apply
	/// nothing.
	/// </summary>
	public void addStatusEffectFromContents (Agent affectedAgent, Agent damagerAgent)
	{
		foreach (string content in contents)
		{
			affectedAgent.statusEffects.AddStatusEffectSpecial(content, damagerAgent, damagerAgent, false);
		}
	}

	/// <summary>
	/// Delegates the effect to ItemFunctions with the holding agent, then queues the same one-frame
	/// tooltip refresh as OperateItem. A failure while scheduling is ignored silently. An exception
	/// from ItemFunctions.UseItem is not caught here and reaches the caller.
	/// </summary>
	public void UseItem()
	{
		itemFunctions.UseItem(this, agent);

		try
		{
			gc = GameController.gameController;
            gc.StartCoroutine(TooltipCheck(agent));
        }catch
		{
		}
	}

	/// <summary>
	/// Builds the pickup message parameters and spawns status text near myAgent. The amount string
	/// is filled for stacks above one, ranged or melee weapons and Money, but only when
	/// rechargeAmount is zero. For example, a Pistol holding 30 passes "30", while a Taser passes
	/// an empty string.
	/// </summary>
	public void ShowPickingUpText(Agent myAgent)
	{
		string theText = invItemRealName;
		
		// AddSyringeText with true returns a suffix for this item. For cocktails, a question mark
		// in it selects the unidentified message below.
		string newText = myAgent.mainGUI.invInterface.AddSyringeText(this, true);
		
		theText += newText;
		
		string invAmount = string.Empty;
		
		if (invItemCount > 1 || itemType == "WeaponProjectile" || itemType == "WeaponMelee" || invItemName == "Money")
		{
			if (rechargeAmount == 0)
			{
				invAmount = invItemCount.ToString();
				theText += " (" + invAmount + ")";
			}
		}
		
		// Syringe and Cocktail always pass contents[0], so those items must have an entry. Keys
		// and safe combinations use contents[0] only for a single item that holds data. Everything
		// else sends the item name with the generic ItemPickUp key.
		if (invItemName == "Syringe")
		{
			myAgent.gc.spawnerMain.SpawnStatusText (myAgent, "ItemPickup", contents[0], invItemName, "ItemPickUpSyringe", invAmount);
		}
		else if (invItemName == "Cocktail")
		{
			if (newText.Contains("?"))
			{
				myAgent.gc.spawnerMain.SpawnStatusText (myAgent, "ItemPickup", contents[0], invItemName, "ItemPickUpCocktailUnidentified", invAmount);
			}else
			{
				myAgent.gc.spawnerMain.SpawnStatusText (myAgent, "ItemPickup", contents[0], invItemName, "ItemPickUpCocktailIdentified", invAmount);
			}
		}
		else if ((invItemName == "Key" || invItemName == "KeyCard" || invItemName == "SafeCombination")
			&& invItemCount == 1 && contents.Count > 0)
		{
			myAgent.gc.spawnerMain.SpawnStatusText (myAgent, "ItemPickup", contents[0], invItemName, "ItemPickUpKey", invAmount);
		}
		else
		{
			myAgent.gc.spawnerMain.SpawnStatusText (myAgent, "ItemPickup", invItemName, string.Empty, "ItemPickUp", invAmount);
		}
    }

    /// <summary>
    /// Forwards to ItemFunctions with this item's agent field and returns its result unchanged.
    /// </summary>
    public bool TargetObject(PlayfieldObject otherObject, string combineType)
    {
        return itemFunctions.TargetObject(this, agent, otherObject, combineType);
    }
	/// <summary>
	/// The slotNum parameter hides the field. The value passed in, not this item's own slot, goes
	/// to ItemFunctions, together with myAgent rather than the agent field.
	/// </summary>
	public bool CombineItems (InvItem otherItem, int slotNum, string combineType, Agent myAgent)
	{
		return itemFunctions.CombineItems(this, myAgent, otherItem, slotNum, combineType);
	}

	/// <summary>
	/// Stealing is refused when some agent in gc.agentList shares this item's startingChunk and
	/// ownerID and was initially Aligned with myAgent. A possessing agent skips the scan and gets
	/// true. Exceptions for individual agents are ignored and the scan continues. Example: an item
	/// with chunk 4 and owner 2, next to an aligned agent carrying the same pair, gives false.
	/// </summary>
	public bool CanSteal (Agent myAgent)
	{
		gc = GameController.gameController;
		gr = gc.gameResources;
		
		if (!myAgent.possessing)
		{
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent incomingAgent = gc.agentList[i];
				try
				{
					if (incomingAgent.startingChunk == startingChunk && incomingAgent.ownerID == ownerID && myAgent.relationships.GetRelationship(incomingAgent).initialRelTypeCode == relStatus.Aligned)
					{
						return false;
					}
				}catch
				{}
			}
		}
		
		return true;
	}

	/// <summary>
	/// Name-based drop rule. It is true when cantDrop is set, when agentName equals
	/// cantDropSpecificCharacter, or when the name is Custom, the item is a starting item and some
	/// specific character is named. Example: a Taser gives true for Slavemaster and for a Custom
	/// character who started with it, and false for other names.
	/// </summary>
	public bool CantDrop (string agentName)
	{
		if (cantDrop)
		{
			return true;
		}else if (cantDropSpecificCharacter == agentName || 
            (agentName == "Custom" && startingItem && cantDropSpecificCharacter != string.Empty && cantDropSpecificCharacter != null))
        {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Agent-based drop rule. Holding more than one item with this name allows dropping, even over
	/// cantDrop; the count includes this item if it is in the list. A null agent falls back to
	/// cantDrop alone, and the character rule is waived while the agent is possessing.
	/// </summary>
	public bool CantDrop (Agent myAgent)
	{
        int invItemCounter = 0;
        if (myAgent != null)
        {
            foreach (InvItem invItem in myAgent.inventory.InvItemList)
            {
                if (invItem.invItemName == invItemName)
                {
                    invItemCounter++;
                }
            }
        }
        if (invItemCounter > 1)
        {
            return false;
        }

        if (cantDrop)
		{
			return true;
		}
		else if (myAgent != null)
		{
			if (cantDropSpecificCharacter == myAgent.agentName ||
                (myAgent.agentName == "Custom" && startingItem && cantDropSpecificCharacter != string.Empty && cantDropSpecificCharacter != null))
            {
				if (!myAgent.possessing)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Same shape as CantDrop(string), using characterExclusive and
	/// characterExclusiveSpecificCharacter. PortableSellOMatic, which names only a drop character,
	/// returns false here for any non-null name.
	/// </summary>
	public bool CharacterExclusiveSpecificCharacter (string agentName)
	{
		if (characterExclusive)
		{
			return true;
		}else if (characterExclusiveSpecificCharacter == agentName ||
            (agentName == "Custom" && startingItem && startingItem && characterExclusiveSpecificCharacter != string.Empty && characterExclusiveSpecificCharacter != null))
        {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Like the string form, but a null agent yields only the characterExclusive flag, and a
	/// possessing agent never matches the character rule. Unlike CantDrop(Agent), it does not count
	/// duplicate items.
	/// </summary>
	public bool CharacterExclusiveSpecificCharacter (Agent myAgent)
	{
		if (characterExclusive)
		{
			return true;
		}
		else if (myAgent != null)
		{
			if (characterExclusiveSpecificCharacter == myAgent.agentName ||
                (myAgent.agentName == "Custom" && startingItem && characterExclusiveSpecificCharacter != string.Empty && characterExclusiveSpecificCharacter != null))
            {
				if (!myAgent.possessing)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Applies only when the holding agent has the TheLaw trait; otherwise it returns false. Owners
	/// are agents matching a non-zero startingChunk and ownerID. The result is true if any owner is
	/// innocent toward agentGettingPoints, false if owners exist but none is, and true if no owner
	/// is found. The agent field must be set.
	/// </summary>
	public bool StealFromInnocent (Agent agentGettingPoints)
	{
		if (agent.statusEffects.hasTrait("TheLaw"))
		{
			gc = GameController.gameController;
			gr = gc.gameResources;
			bool onlyGuilty = false;
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent thisAgent = gc.agentList[i];
				
				if (thisAgent.startingChunk == startingChunk && startingChunk != 0
					&& thisAgent.ownerID == ownerID && ownerID != 0)
				{
					onlyGuilty = true; // There was an agent alive that this item belongs to

					if (thisAgent.statusEffects.IsInnocent(agentGettingPoints))
					{
						return true;
					}
				}
			}

			if (onlyGuilty)
			{
				return false;
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Because &amp;&amp; binds tighter than ||, thrown weapons always count. Other items need the
	/// Weapons tag, neither GunAccessory nor NotRealWeapons, a type other than Wearable, and
	/// CantDrop(myAgent) false, which is evaluated only if the earlier tests pass. Knife is true
	/// when droppable, BulletproofVest and ResearchGun are false, and BananaPeel is true.
	/// </summary>
	public bool IsRealWeapon (Agent myAgent)
	{
		if (Categories.Contains("Weapons") && !Categories.Contains("GunAccessory") && !Categories.Contains("NotRealWeapons") && itemType != "Wearable"
			&& !CantDrop(myAgent) || itemType == "WeaponThrown")
		{
			return true;
		}
		return false;
	}
}
