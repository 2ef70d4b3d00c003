/*
 * Holds the slot-based inventory of one game object: an agent, a container object, or a shop-like
 * "special" inventory parented under one of those. It also tracks which weapon, body armor and
 * head armor that owner has equipped. Awake builds the Fist and money placeholders, and Start
 * picks the owner by tag, has CreateInventory fill InvItemList with empty InvItem slots, then
 * stocks or restores contents. All additions funnel into the long AddItem overload, which either
 * merges into a same-name slot or hands the new object to AddItemAtEmptySlot. Removals funnel into
 * DestroyItem, which unequips, clears owner flags and refills the toolbar. Equip and Unequip keep
 * the equipped fields in step with each item's equipped flag, and in multiplayer most changes are
 * mirrored through agent.objectMult.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class InvDatabase : MonoBehaviour 
{
	/// <summary>
	/// Cached from GameController.gameController in Awake. Almost every method reads level type,
	/// challenges, load and network state through it, so nothing here works before Awake has run.
	/// </summary>
	GameController gc;
	/// <summary>
	/// Set in Awake for objects tagged "Agent", or in Start from the parent for
	/// "SpecialInvDatabase". Many methods dereference it without a null check, so those methods
	/// only suit agent inventories.
	/// </summary>
	public Agent agent;
	/// <summary>
	/// Cached in Awake. Its position is the spawn origin for dropped and thrown items.
	/// </summary>
	public Transform tr;
	public GameObject go;
	/// <summary>
	/// Set in Awake for "ObjectReal" tags, or from the parent of a special inventory. Container
	/// logic and the networked chest item names go through it.
	/// </summary>
	public ObjectReal objectReal;
    public GameObject itemPrefab;
	/// <summary>
	/// Taken from gc.rnd. RandomSelect(table, category) returns a string: an item name for item
	/// tables, or a number that callers parse with int.Parse.
	/// </summary>
	public RandomSelection rnd;
	/// <summary>
	/// Found by SetBuffDisplayRef for the four player agents. Armor equip and unequip call AddArmor
	/// and RemoveArmor on it for local players, so it must be set before a local player equips
	/// armor.
	/// </summary>
	public BuffDisplay buffDisplay;
    /// <summary>
    /// The weapon-wheel object for this local player, chosen in Start. Its children populate
    /// weaponSelectImageList and weaponSelectText.
    /// </summary>
    public GameObject weaponSelectionGO;
    public bool invItemListCreated;
	public bool usableItemListCreated;

    /// <summary>
    /// The real slots. For players, indices 0..playerInvSlots-1 are the bag and the next
    /// toolbarSlots indices are the toolbar (20..24 by default). An empty slot is an InvItem whose
    /// invItemName is null or empty, never a null entry, which is why every scan compares names.
    /// </summary>
    public List<InvItem> InvItemList = new List<InvItem>();
    /// <summary>
    /// Searched by HasItem and FindItem after the slots and tempSlot. DestroyItem removes items
    /// from it and DestroyAllItems clears it.
    /// </summary>
    public List<InvItem> failsafeItemList = new List<InvItem>();
    /// <summary>
    /// Mirror of the slots used instead of InvItemList when InvSlot.autoSort is on and invInterface
    /// is set. CreateInventory sizes it to playerInvSlots + toolbarSlots even for NPCs.
    /// </summary>
    public List<InvItem> sortedItemList = new List<InvItem>();
    /// <summary>
    /// Allocated by CreateInventory with the same bag-plus-toolbar size as sortedItemList.
    /// </summary>
    public List<InvItem> sortedUseItemList = new List<InvItem>();
	public List<InvItem> newUsableItemList = new List<InvItem>();
    
    /// <summary>
    /// The cycling list for the weapon wheel: Fist first, then one entry per distinct usable weapon
    /// name, sorted. UpdateWeaponList2 rebuilds it, and cycleWeapon and UpdateWeaponSelectImages
    /// read it.
    /// </summary>
    public List<InvItem> weaponList = new List<InvItem>();

    /// <summary>
    /// Defaults to 20 in Awake and RevertAllVars. CreateInventory raises it to 200 for some
    /// server-side player agents before allocating, so toolbar indices move with it.
    /// </summary>
    public int playerInvSlots;
    /// <summary>
    /// Toolbar length. Toolbar slots follow the bag slots in InvItemList.
    /// </summary>
    public int toolbarSlots;

    /// <summary>
    /// Slot count for NPC agents and for special inventories.
    /// </summary>
    public int npcInvSlots;
    /// <summary>
    /// Slot count for containers. Only slots 0..2 have networked chest name fields, which matches
    /// the default of 3.
    /// </summary>
    public int chestInvSlots;

    /// <summary>
    /// For agents this falls back to fist instead of null, because many callers read
    /// equippedWeapon.invItemName without a check.
    /// </summary>
    public InvItem equippedWeapon;
    /// <summary>
    /// Read by ThrowWeapon when it is asked to throw the special ability instead of the weapon.
    /// </summary>
    public InvItem equippedSpecialAbility;
    /// <summary>
    /// Null when no body armor is worn. EquipArmor unequips the previous piece first.
    /// </summary>
    public InvItem equippedArmor;
    public InvItem equippedArmorHead;
    /// <summary>
    /// Set by AddStartingHeadPiece2 for permanent head pieces, which are kept here instead of being
    /// put in a slot.
    /// </summary>
    public InvItem defaultArmorHead;
    /// <summary>
    /// Holds a quest item that arrived while every slot was full. HasItem and FindItem search it,
    /// and DestroyItem resets it to an empty item.
    /// </summary>
    public InvItem tempSlot;
    /// <summary>
    /// Name of the head piece that FillAgent applies at its end. An empty string means none.
    /// </summary>
    public string startingHeadPiece;
    /// <summary>
    /// Guard so AddStartingHeadPiece starts only one waiting coroutine. NotAddingHeadPiece clears
    /// it after loading finishes, or after 5 seconds.
    /// </summary>
    public bool addingStartingHeadPiece;
	/// <summary>
	/// Guard so AddStartingArmor starts only one waiting coroutine. NotAddingArmor clears it.
	/// </summary>
	public bool addingStartingArmor;

    /// <summary>
    /// Points at the stack named "Money" in InvItemList, or at moneyEmpty when there is none.
    /// MoneyCheck refreshes it after most changes.
    /// </summary>
    public InvItem money;
    public InvItem moneyEmpty;
	/// <summary>
	/// Built in Awake and never placed in a slot. It is the default and fallback weapon for every
	/// equip path and is always weaponList[0].
	/// </summary>
	public InvItem fist;

    /// <summary>
    /// The autoSort branches require this to be non-null. RevertAllVars clears it.
    /// </summary>
    public InvInterface invInterface;
    /// <summary>
    /// The last weapon equipped other than TossItem. ThrowWeapon re-equips it after a
    /// hoisted-object throw, and DestroyItem resets it to fist when that item goes away.
    /// </summary>
    public InvItem lastEquippedWeapon;
    /// <summary>
    /// ChooseWeapon lets a player auto-pick a projectile weapon only when this type is
    /// "WeaponProjectile".
    /// </summary>
    public string lastEquippedWeaponType;
    /// <summary>
    /// True for 0.05 seconds after a pickup sound (JustPlayedPickupTimer), so a burst of additions
    /// plays a single sound.
    /// </summary>
    public bool justPlayedPickup;
    /// <summary>
    /// Makes CreateInventory run once per Start cycle. RevertAllVars clears it so slots can be
    /// allocated again.
    /// </summary>
    public bool createdInventory;
    public Text weaponSelectText;
    public List<WeaponSelectImage> weaponSelectImageList = new List<WeaponSelectImage>();
    /// <summary>
    /// Kept in step by AddItem, AddItemAtEmptySlot and DestroyItem whenever a "PropertyDeed" comes
    /// or goes.
    /// </summary>
    public bool hasPropertyDeed;
    
    /// <summary>
    /// Set in Start for special inventories. AddItem and AddItemAtEmptySlot then refuse to stack
    /// items flagged nonStackableInShop.
    /// </summary>
    public bool isSpecialInventory;
    public bool filledSpecialInv;
    /// <summary>
    /// Suppresses the pickup sound in the long AddItem and in toolbar moves. The long AddItem
    /// resets it to false at its end, so it covers one addition only.
    /// </summary>
    public bool dontPlayPickupSound;
    /// <summary>
    /// Suppresses the pickup sound in AddItemAtEmptySlot, which resets it after each call.
    /// DontPlayPickupSounds sets both flags together.
    /// </summary>
    public bool dontPlayPickupSound2;
    /// <summary>
    /// True for 2 seconds after a SlaveHelmet is equipped in multiplayer (EquippingSlaveHelmet).
    /// </summary>
    public bool justEquippedSlaveHelmet;
    /// <summary>
    /// The first cycleWeapon call ever sets this and performs a Down and an Up pass before handling
    /// the real request.
    /// </summary>
    public bool cycledWeapon;
    /// <summary>
    /// Coalesces UpdateWeaponList requests, so only one rebuild coroutine is pending at a time.
    /// </summary>
    public bool updatingWeaponList;

    /// <summary>
    /// Returns the component to a freshly-awoken state so the object can be used again. It gives
    /// new empty lists, default slot counts and no armor. Because createdInventory is cleared,
    /// CreateInventory must run again before any slot is indexed.
    /// </summary>
    public void RevertAllVars()
	{
        // New list instances, not Clear, so anything still holding the old lists keeps its
        // contents.
        InvItemList = new List<InvItem>();
        failsafeItemList = new List<InvItem>();

		sortedItemList = new List<InvItem>();
		sortedUseItemList = new List<InvItem>();

		newUsableItemList = new List<InvItem>();
		
		// weaponList is left empty here. UpdateWeaponList2 puts fist back in as the first entry
		// when it next rebuilds.
		weaponList = new List<InvItem>();

		invItemListCreated = false;
		usableItemListCreated = false;

		playerInvSlots = 20;
		toolbarSlots = 5;
		npcInvSlots = 5;
		chestInvSlots = 3;
		
		equippedSpecialAbility = null;
		equippedArmor = null;
		equippedArmorHead = null;
		defaultArmorHead = null;
		startingHeadPiece = string.Empty;
		addingStartingHeadPiece = false;
		addingStartingArmor = false;

		invInterface = null;
		// The fist built in Awake survives the reset. Agents go back to bare hands; other owners
		// hold no weapon at all.
		if(agent != null)
		{
	        equippedWeapon = fist;
	        lastEquippedWeapon = fist;
	        lastEquippedWeaponType = fist.itemType;
	    }
        else
        {
            equippedWeapon = null;
	        lastEquippedWeapon = null;
	        lastEquippedWeaponType = string.Empty;
        }
		
		justPlayedPickup = false;
		createdInventory = false;
		hasPropertyDeed = false;
		
		filledSpecialInv = false;
        dontPlayPickupSound = false;
        dontPlayPickupSound2 = false;
        updatingWeaponList = false;
        justEquippedSlaveHelmet = false;
    }
    
	/// <summary>
	/// Runs before Start on every inventory. It caches references, determines the owner from the
	/// tag, builds the Fist and placeholder items, and sets default slot counts. Slots themselves
	/// are allocated later by CreateInventory.
	/// </summary>
	void Awake () 
    {
		// GameController.gameController must already exist, and rnd comes from it.
		gc = GameController.gameController;
        tr = transform;
        go = gameObject;
		rnd = gc.rnd;
        
		// A "SpecialInvDatabase" gets neither reference here. Start takes its owner from the
		// parent.
		if(CompareTag("Agent"))
        {
            agent = GetComponent<Agent>();
        }
        else if(CompareTag("ObjectReal"))
        {
            objectReal = GetComponent<ObjectReal>();
        }
        
        equippedWeapon = null;
        equippedSpecialAbility = null;
        equippedArmor = null;
        equippedArmorHead = null;
        defaultArmorHead = null;
        startingHeadPiece = string.Empty;
		        
        // Fist is built by hand: SetupDetails fills its type and stats from the name. Its count is
        // 1 so that EquipWeapon's count > 0 test accepts it.
        fist = new InvItem();
        fist.invItemName = "Fist";
		fist.SetupDetails(false);
        fist.invItemCount = 1;
		equippedWeapon = fist;
        lastEquippedWeapon = fist;
        lastEquippedWeaponType = fist.itemType;
        // On the server the agent's networked state starts as Fist with both armor codes at 0.
        if(agent != null)
        {
			if(gc.serverPlayer) { agent.oma.NetworkequippedWeapon = "Fist"; }
			if(gc.serverPlayer) { agent.oma.equippedArmor = 0; }
			if(gc.serverPlayer) { agent.oma.equippedArmorHead = 0; }
        }
		
        // weaponList starts with fist, so the wheel always has at least one entry.
        weaponList.Add(fist);

        moneyEmpty = new InvItem();
        money.invItemName = "Money";
        money.SetupDetails(false);
        
        // tempSlot starts as an empty item, not null, because HasItem and FindItem read its name
        // without a check.
        tempSlot = new InvItem();

        // The same defaults as RevertAllVars. CreateInventory may still raise playerInvSlots
        // before allocating.
        playerInvSlots = 20;
        toolbarSlots = 5;
        npcInvSlots = 5;
        chestInvSlots = 3;
    }
    
    /// <summary>
    /// Re-runs Awake so a reused object rebuilds fist, the placeholders and the default counts.
    /// </summary>
    public void RecycleAwake()
    {
        Awake();
    }
    
	/// <summary>
	/// Finishes setup once sibling components exist. It hooks a local player's weapon wheel,
	/// resolves the owner of a special inventory, allocates slots, and then adds debug items,
	/// stocks a special inventory, or starts restoring a saved inventory.
	/// </summary>
	void Start () 
    {
		// Only local human players (isPlayer 1..4) get a weapon wheel.
		if(CompareTag("Agent") && agent.isPlayer > 0 && agent.localPlayer)
        {
			// Takes the player-numbered wheel from gc. In coop or four-player mode it then
			// reparents the wheel under that player's world-space GUI "Scaler" child and copies
			// that GUI's layer onto it.
			try
			{
				if(agent.isPlayer == 1)
				{
					weaponSelectionGO = gc.weaponSelectionGO;
				}
				else if(agent.isPlayer == 2)
				{
					weaponSelectionGO = gc.weaponSelectionGO2;
				}
				else if(agent.isPlayer == 3)
				{
					weaponSelectionGO = gc.weaponSelectionGO3;
				}
				else if(agent.isPlayer == 4)
				{
					weaponSelectionGO = gc.weaponSelectionGO4;
				}
				
				if(gc.coopMode || gc.fourPlayerMode)
				{
					if(agent.isPlayer == 1)
					{
						weaponSelectionGO.transform.SetParent(gc.worldSpaceGUIP1Tr.transform.Find("Scaler").transform);
						weaponSelectionGO.gameObject.layer = gc.worldSpaceGUIP1Tr.gameObject.layer;
					}
					else if(agent.isPlayer == 2)
					{
						weaponSelectionGO.transform.SetParent(gc.worldSpaceGUIP2Tr.transform.Find("Scaler").transform);
						weaponSelectionGO.gameObject.layer = gc.worldSpaceGUIP2Tr.gameObject.layer;
					}
					else if(gc.fourPlayerMode)
					{
						if(agent.isPlayer == 3)
						{
							weaponSelectionGO.transform.SetParent(gc.worldSpaceGUIP3Tr.transform.Find("Scaler").transform);
							weaponSelectionGO.gameObject.layer = gc.worldSpaceGUIP3Tr.gameObject.layer;
						}
						else if(agent.isPlayer == 4)
						{
							weaponSelectionGO.transform.SetParent(gc.worldSpaceGUIP4Tr.transform.Find("Scaler").transform);
							weaponSelectionGO.gameObject.layer = gc.worldSpaceGUIP4Tr.gameObject.layer;
						}
					}
				}
			}
			catch
			{
				// If any step above throws, the wheel is found by path instead, at
				// "Scaler/WeaponSelection" under the player's world-space GUI. The direct gc
				// assignments just before it are overwritten by that lookup.
				if(gc.coopMode || gc.fourPlayerMode)
				{
					if(agent.isPlayer == 1)
					{
						weaponSelectionGO = gc.weaponSelectionGO;
					}
					else if(agent.isPlayer == 2)
					{
						weaponSelectionGO = gc.weaponSelectionGO2;
					}
					else if(agent.isPlayer == 3)
					{
						weaponSelectionGO = gc.weaponSelectionGO3;
					}
					else if(agent.isPlayer == 4)
					{
						weaponSelectionGO = gc.weaponSelectionGO4;
					}
					
					if(agent.isPlayer == 1)
					{
						weaponSelectionGO = gc.worldSpaceGUIP1Tr.transform.Find("Scaler").transform.Find("WeaponSelection").gameObject;
					}
					else if(agent.isPlayer == 2)
					{
						weaponSelectionGO = gc.worldSpaceGUIP2Tr.transform.Find("Scaler").transform.Find("WeaponSelection").gameObject;
					}
					else if(gc.fourPlayerMode)
					{
						if(agent.isPlayer == 3)
						{
							weaponSelectionGO = gc.worldSpaceGUIP3Tr.transform.Find("Scaler").transform.Find("WeaponSelection").gameObject;
						}
						else if(agent.isPlayer == 4)
						{
							weaponSelectionGO = gc.worldSpaceGUIP4Tr.transform.Find("Scaler").transform.Find("WeaponSelection").gameObject;
						}
					}
				}
			}
            
            // Every child except "WeaponSelectBox" is a wheel image and is bound to this agent.
            // The box child provides the Text that shows the selected weapon's name.
            foreach(Transform img in weaponSelectionGO.transform)
            {
                if(img.name != "WeaponSelectBox")
                {
                    weaponSelectImageList.Add(img.GetComponent<WeaponSelectImage>());
                    img.GetComponent<WeaponSelectImage>().agent = agent;
                }
                else 
                {
                    weaponSelectText = img.transform.Find("Text").GetComponent<Text>();
                }
            }
        }
        
		// A special inventory belongs to whatever Agent or ObjectReal its parent carries.
		// isSpecialInventory changes the stacking rules in AddItem.
		if(CompareTag("SpecialInvDatabase"))
		{
			agent = tr.parent.GetComponent<Agent>();
			objectReal = tr.parent.GetComponent<ObjectReal>();
			isSpecialInventory = true;
		}
		
        // The guard keeps RecycleStart from allocating the slots twice.
        if(!createdInventory)
        {
            CreateInventory();
        }
        
        // Debug kits are handed out only outside multiplayer.
        if(!gc.multiplayerMode)
        {
            AddAgentTestItems();
        }
		
		// A special inventory owned by an agent is stocked right away. Object-owned ones are not
		// stocked from here.
		if(CompareTag("SpecialInvDatabase") && agent != null)
		{
			FillSpecialInv();
		}
		
        // Ordinary agents restore carried items from session data asynchronously and look up their
        // buff display. Special inventories skip both steps.
        if(agent != null && !CompareTag("SpecialInvDatabase"))
        {
            StartCoroutine(RetrieveInventory());
            SetBuffDisplayRef();
        }
    }
    
    /// <summary>
    /// Re-runs Start for a reused object. CreateInventory is skipped unless RevertAllVars cleared
    /// createdInventory.
    /// </summary>
    public void RecycleStart()
    {
        Start();
    }

    /// <summary>
    /// Only restarts the session-data restore, without the rest of Start.
    /// </summary>
    public void RecycleStartAgent()
    {
        StartCoroutine(RetrieveInventory());
    }

    /// <summary>
    /// Restores an agent's inventory from gc.sessionData. It stops at the first source that
    /// applies: per-color multiplayer data, then local player data, then an NPC carried over from
    /// the previous level. An agent matching none of these keeps whatever was already added.
    /// </summary>
    public IEnumerator RetrieveInventory()
    {
        // On clients, agents with playerColor 1 wait frame by frame until loadLevel reports both
        // creatingMultPlayerAgent and passedFirstLevelClient. The loop also exits if playerColor
        // changes.
        if(!gc.serverPlayer && agent.playerColor == 1)
        {
            while(agent.playerColor == 1 && (!gc.loadLevel.creatingMultPlayerAgent || !gc.loadLevel.passedFirstLevelClient))
            {
                yield return null;
            }
        }

        // The filled array is indexed by playerColor. It is used only when session data arrived,
        // or when the client is restoring its own playerAgent.
        if(gc.multiplayerMode && agent.playerColor != 0)
        {
            if(gc.sessionData.gotData || (gc.clientRestoringCharacter && agent == gc.playerAgent))
            {
                if(gc.sessionData.filled[agent.playerColor])
                {
                    gc.sessionData.RetrieveInventory(agent.playerColor, agent);
                    yield break;
                }
            }
        }

        // Local players are restored by player number, with a null agent argument. In four-player
        // mode only slots flagged active (index isPlayer-1) are used. For example, player 3 checks
        // fourPlayerActive[2].
        if(agent.isPlayer > 0 && gc.sessionData.gotData && agent.localPlayer)
        {
            if(!gc.fourPlayerMode || gc.sessionData.fourPlayerActive[agent.isPlayer - 1])
            {
                gc.sessionData.RetrieveInventory(agent.isPlayer, null);
                yield break;
            }
        }

        // npcFromPreviousLevel is a nonzero index into the saved data for an NPC that followed the
        // player between levels.
        if(agent.npcFromPreviousLevel > 0)
        {
            gc.sessionData.RetrieveInventory(agent.npcFromPreviousLevel, agent);
        }
    }
    
    /// <summary>
    /// Matches this agent against gc's four player agents and takes the BuffDisplay under the
    /// matching non-clickable GUI. Player 2 requires coop or four-player mode; players 3 and 4
    /// require four-player mode. With no match, buffDisplay is left unchanged.
    /// </summary>
    public void SetBuffDisplayRef()
    {
		if(agent == gc.playerAgent)
        {
            buffDisplay = gc.nonClickableGUI.GetComponentInChildren<BuffDisplay>();
        }
        else if((gc.coopMode || gc.fourPlayerMode) && agent == gc.playerAgent2)
        {
            buffDisplay = gc.nonClickableGUI2.GetComponentInChildren<BuffDisplay>();
        }
        else if(gc.fourPlayerMode && agent == gc.playerAgent3)
        {
            buffDisplay = gc.nonClickableGUI3.GetComponentInChildren<BuffDisplay>();
        }
        else if(gc.fourPlayerMode && agent == gc.playerAgent4)
        {
            buffDisplay = gc.nonClickableGUI4.GetComponentInChildren<BuffDisplay>();
        }
    }
    
	/// <summary>
	/// With debugMode, a local player gets a fixed kit. With only debugControls, they get just an
	/// ItemTeleporter. Stackable entries add to existing stacks if this runs again. The
	/// ItemTeleporter is guarded by HasItem so a repeat call doesn't give a second one.
	/// </summary>
	public void AddAgentTestItems()
	{
		if(CompareTag("Agent") && gc.debugMode)
		{
			if(agent.isPlayer > 0 && agent.localPlayer)
			{
				AddItem("Sword", 100);
				AddItem("Silencer", 1);
				AddItem("Hypnotizer", 3);
				AddItem("FreezeRay", 100);
				AddItem("GhostBlaster", 1000);
				AddItem("Flamethrower", 1000);
				AddItem("BananaPeel", 10);
				AddItem("MolotovCocktail", 10);
				AddItem("FirstAidKit", 10);
				AddItem("Rock", 10);
				AddItem("MachineGun", 100);
				AddItem("Shotgun", 100);
				AddItem("RocketLauncher", 100);
				AddItem("ResurrectionShampoo", 100);
				AddItem("Money", 1500);
	            AddItem("ShrinkRay", 10);
	            AddItem("Sledgehammer", 1000);
	            AddItem("FriendPhone", 1000);
                
	            if(!HasItem("ItemTeleporter")) { AddItem("ItemTeleporter", 1); }
			}
		}
		else if(CompareTag("Agent") && gc.debugControls && agent.isPlayer > 0 && agent.localPlayer)
		{
			if(!HasItem("ItemTeleporter")) { AddItem("ItemTeleporter", 1); }
		}
    }
    
	/// <summary>
	/// Allocates empty InvItem slots once, sized by owner type. Every other method indexes
	/// InvItemList assuming these sizes, so none of them may run on an inventory before this.
	/// </summary>
	public void CreateInventory()
	{
        if(!createdInventory)
        {
            createdInventory = true;

            if(CompareTag("Agent"))
            {
				// On the server, an agent with a player color other than gc.playerAgent gets 200
				// bag slots, so its list holds 200 + 5 = 205 entries and its toolbar starts at
				// index 200.
				if(gc.serverPlayer && agent.playerColor != 0 && agent != gc.playerAgent)
				{
		            playerInvSlots = 200;
				}

                // Players and the DummyAgent get bag plus toolbar (25 by default). Other agents
                // get npcInvSlots (5), with no toolbar.
                if(agent.isPlayer > 0 || agent.name == "DummyAgent")
                {
                    for(int i = 0; i < (playerInvSlots + toolbarSlots); i++)
                    {
                        InvItemList.Add(new InvItem());
                    }
                }
                else 
                {
                    for(int i = 0; i < npcInvSlots; i++)
                    {
                        InvItemList.Add(new InvItem());
                    }
                }
                // The sorted lists are always bag-plus-toolbar sized, even for NPCs whose
                // InvItemList has only 5 entries.
                for(int i = 0; i < (playerInvSlots + toolbarSlots); i++)
                {
                    sortedItemList.Add(new InvItem());
                }
                for(int i = 0; i < (playerInvSlots + toolbarSlots); i++)
                {
                    sortedUseItemList.Add(new InvItem());
                }
            }
            else if(CompareTag("ObjectReal"))
            {
                // Containers get chestInvSlots (3) slots and special inventories get npcInvSlots
                // (5). Neither gets sorted lists.
                for(int i = 0; i < chestInvSlots; i++)
                {
                    InvItemList.Add(new InvItem());
                }
            }
			else if(CompareTag("SpecialInvDatabase"))
			{
				for(int i = 0; i < npcInvSlots; i++)
				{
					InvItemList.Add(new InvItem());
				}
			}
        }
    }
    
    /// <summary>
    /// Empties slots in place; the list length never changes. For players and the DummyAgent, slots
    /// whose item CantDrop for this agent are kept unless reallyEverything is true. Slots are
    /// replaced without unequipping or updating money.
    /// </summary>
    public void ClearInventory(bool reallyEverything)
    {
        if(CompareTag("Agent"))
        {
            if(agent.isPlayer > 0 || agent.name == "DummyAgent")
            {
                for(int i = 0; i < (playerInvSlots + toolbarSlots); i++)
                {
                    if(!InvItemList[i].CantDrop(agent) || reallyEverything)
                    {
                        InvItemList[i] = new InvItem();
                        // Called once per cleared slot. UpdateWeaponList coalesces the calls into
                        // a single pending rebuild.
                        UpdateWeaponList();
                    }
                }
            }
            else 
            {
                for(int i = 0; i < npcInvSlots; i++)
                {
                    InvItemList[i] = new InvItem();
                }
            }
        }
        else if(CompareTag("ObjectReal"))
        {
            for(int i = 0; i < chestInvSlots; i++)
            {
                InvItemList[i] = new InvItem();
            }
        }
        else if(CompareTag("SpecialInvDatabase"))
        {
            for(int i = 0; i < npcInvSlots; i++)
            {
                InvItemList[i] = new InvItem();
            }
        }
    }

    /// <summary>
    /// Generates an NPC's starting inventory. It hands out keys and safe combinations for owned
    /// doors and safes, a mayor badge, a weapon, possible extra items and money, and finally the
    /// starting head piece. A counter of slots used caps the optional extras at three.
    /// </summary>
    public void FillAgent()
    {
		// Home-base levels generate nothing.
		if(gc.levelType == "HomeBase")
		{
			return;
		}
		
		// Seeds Unity's Random from the level seed, the endless-level counter and agentID, so the
		// same inputs reproduce the same Random.Range draws for this agent.
		Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + agent.agentID);

		// Counts items given so far. Extra items and money are only added while it stays below 3,
		// except for Ghost and Robot agents.
		int agentInventoryslots = 0;
		// Only owners (ownerID > 0) who are not prisoners hand out keys and combinations.
		if(agent.ownerID > 0 && agent.prisoner == 0)
		{
			// Once this agent holds a key (or combination), later matching doors (or safes) only
			// record it as distributedKey; no further Key item is added.
			bool addedKey = false;
			bool addedSafe = false;
			for(int i = 0; i < gc.objectRealList.Count; i++)
			{
				ObjectReal objReal = gc.objectRealList[i];

				// && binds tighter than ||. This reads as (levelShape 0 AND (same owner, or a
				// Hotel Clerk, or ownerID 99) AND same startingChunk) OR (levelShape 2 AND same
				// startingSector). With levelShape 2, ownership is not checked at all.
				if(gc.levelShape == 0 && (objReal.owner == agent.ownerID || (agent.agentName == "Clerk" && agent.startingChunkRealDescription == "Hotel" || agent.ownerID == 99)) && objReal.startingChunk == agent.startingChunk || gc.levelShape == 2 && objReal.startingSector == agent.startingSector)
				{
					// On levelShape 0, only prison doors or, for a Hotel Clerk, any door get keys.
					// The cast to Door relies on objectName "Door".
					if(gc.levelShape == 0 && objReal.objectName == "Door" && (objReal.prisonObject > 0 || (agent.agentName == "Clerk" && agent.startingChunkRealDescription == "Hotel")))
					{
						Door door = (Door)objReal;
						// Doors with a detonator, or with extraVar 10, never get a key.
						if(!door.hasDetonator && door.extraVar != 10)
						{
							if(addedKey)
							{
								door.distributedKey = agent;
							}
							else if(door.distributedKey == null && door.locked)
							{
								// Guards, Guard2 and Bouncers give way to a coworker: another
								// non-guard, non-prisoner, non-object agent of the same owner in
								// the same chunk. The outer filter already requires prisoner 0, so
								// any such coworker sets giveKey to false.
								bool giveKey = true;
								if(agent.agentName == "Guard" || agent.agentName == "Guard2" || agent.agentName == "Bouncer")
								{
									for(int k = 0; k < gc.agentList.Count; k++)
									{
										Agent newAgent = gc.agentList[k];
										if(newAgent != agent && newAgent.ownerID == agent.ownerID && newAgent.startingChunk == agent.startingChunk && 
										   newAgent.agentName != "Guard" && newAgent.agentName != "Guard2" && newAgent.agentName != "Bouncer" && 
										   newAgent.prisoner == 0 && !newAgent.objectAgent)
										{
											if(newAgent.prisoner == 0 || newAgent.prisoner != door.prisonObject)
											{
												giveKey = false;
											}
										}
									}
								}
								if(giveKey)
								{
									// The returned InvItem is tagged with the door's chunk and
									// sector. Its contents gets the door's chunk description, with
									// "Generic" renamed to "GuardPost".
									InvItem newKey = AddItem("Key", 1);

									newKey.specificChunk = door.startingChunk;
									newKey.specificSector = door.startingSector;
									newKey.chunks.Add(door.startingChunk);
									newKey.sectors.Add(door.startingChunk);
									string doorString = door.startingChunkRealDescription;
									if(doorString == "Generic")
									{
										doorString = "GuardPost";
									}
									newKey.contents.Add(doorString);

									door.distributedKey = agent;
									// A key counts toward the three-item budget.
									agentInventoryslots++;

									addedKey = true;
									// The agent's networked hasKey flag is set here. DestroyItem
									// clears it when the key leaves.
									agent.oma.hasKey = true;
								}
							}
						}
					}
                    else if(gc.levelShape == 2 && objReal.objectName == "Door" && objReal.prisonObject == 0)
                    {
						// On levelShape 2, non-prison doors start with giveKey false. Only agents
						// whose chunkFunctionType is "Key" receive keys, and guards lose to a
						// "Key" coworker in the same sector.
						Door door = (Door)objReal;
						if(addedKey)
						{
							door.distributedKey = agent;
						}
						else if(door.distributedKey == null && door.locked)
						{
							bool giveKey = false;
                            if(agent.chunkFunctionType == "Key")
                            {
                                giveKey = true;
                            }
                            if(agent.agentName == "Guard" || agent.agentName == "Guard2" || agent.agentName == "Bouncer")
							{
								for(int k = 0; k < gc.agentList.Count; k++)
								{
									Agent newAgent = gc.agentList[k];
									if(newAgent != agent && newAgent.ownerID == agent.ownerID && newAgent.startingSector == agent.startingSector && 
									   newAgent.chunkFunctionType == "Key" && newAgent.agentName != "Guard" && newAgent.agentName != "Guard2" && newAgent.agentName != "Bouncer" && !newAgent.objectAgent)
									{
										if(newAgent.prisoner == 0 || newAgent.prisoner != door.prisonObject)
										{
                                            giveKey = false;
										}
									}
								}
							}
							if(giveKey)
							{
								InvItem newKey = AddItem("Key", 1);

								newKey.specificChunk = door.startingChunk;
								newKey.specificSector = door.startingSector;
								newKey.chunks.Add(door.startingChunk);
								newKey.sectors.Add(door.startingChunk);
								string doorString = door.startingChunkRealDescription;
								if(doorString == "Generic")
								{
									doorString = "GuardPost";
								}
								newKey.contents.Add(doorString);

								door.distributedKey = agent;
								agentInventoryslots++;

								addedKey = true;
								agent.oma.hasKey = true;
							}
						}
					}
					else if(objReal.objectName == "Safe")
					{
						// Any matched safe without a distributed combination gets one, under the
						// same guard give-way rule as keys.
						Safe safe = (Safe)objReal;
						if(addedSafe)
						{
							safe.distributedKey = agent;
						}
						else if(safe.distributedKey == null)
						{
							bool giveSafeCombination = true;
							if(agent.agentName == "Guard" || agent.agentName == "Guard2" || agent.agentName == "Bouncer")
							{
								for(int k = 0; k < gc.agentList.Count; k++)
								{
									Agent newAgent = gc.agentList[k];
									if(newAgent != agent && newAgent.ownerID == agent.ownerID && newAgent.startingChunk == agent.startingChunk && 
									   newAgent.agentName != "Guard" && newAgent.agentName != "Guard2" && newAgent.agentName != "Bouncer" && newAgent.prisoner == 0 && !newAgent.objectAgent)
									{
										if(newAgent.prisoner == 0 || newAgent.prisoner != safe.prisonObject)
										{
											giveSafeCombination = false;
										}
									}
								}
							}
							
							if(giveSafeCombination)
							{
								// The SafeCombination records the safe's chunk and sector, and its
								// chunk description as contents.
								InvItem newSafeComb = AddItem("SafeCombination", 1);
								
								newSafeComb.specificChunk = safe.startingChunk;
								newSafeComb.specificSector = safe.startingSector;
								newSafeComb.chunks.Add(safe.startingChunk);
								newSafeComb.sectors.Add(safe.startingChunk);
								newSafeComb.contents.Add(safe.startingChunkRealDescription);
								
								safe.distributedKey = agent;
								agentInventoryslots++;

								addedSafe = true;
								agent.oma.hasSafeCombination = true;
							}
						}
					}
				}
			}
			
			// Agents holding a key or combination get wontFlee.
			if(addedSafe || addedKey)
			{
				agent.wontFlee = true;
			}
		}

		// The MayorOffice clerk also carries a MayorBadge, which counts toward the budget.
		if(agent.agentName == "Clerk" && agent.startingChunkRealDescription == "MayorOffice")
		{
			InvItem newBadge = AddItem("MayorBadge", 1);
			agent.oma.hasMayorBadge = true;
			agentInventoryslots++;
		}

		// Both chances default to 1, which means "no". A rolled "0" adds the item. Agents with
		// lowerItemChance roll only the second-item chance, so their third chance stays 1.
		int itemChance = 1;
		int item3Chance = 1;
		if(agent.lowerItemChance)
		{
			itemChance = int.Parse(rnd.RandomSelect("AgentSecondItemChanceLower", "Others"));
		}
		else 
		{
			itemChance = int.Parse(rnd.RandomSelect("AgentSecondItemChance", "Others"));
			item3Chance = int.Parse(rnd.RandomSelect("AgentThirdItemChance", "Others"));
		}

        // Every agent gets a weapon roll, and the counter increments even when nothing was added.
        AddRandWeapon();
        agentInventoryslots++;

		// Reads as (itemChance 0 AND fewer than 3 slots used) OR Ghost OR Robot. Example: a key
		// holder with a weapon has used 2, so item 1 is allowed, and the count of 3 then blocks
		// item 2 unless the agent is a Robot.
		if(itemChance == 0 && agentInventoryslots < 3 || (agent.agentName == "Ghost" || agent.agentName == "Robot"))
		{
            // The suffixes "1", "2" and "3" pick separate tables; AddRandItem builds the table
            // name as agentName + suffix.
            AddRandItem("1");
            agentInventoryslots++;
			if(item3Chance == 0 && agentInventoryslots < 3 || agent.agentName == "Robot")
			{
				AddRandItem("2");
            	agentInventoryslots++;
			}

			if(agent.agentName == "Robot")
			{
				AddRandItem("3");
            	agentInventoryslots++;
			}
		}

		// FindMoneyAmt is always called. Money is added when (amount nonzero AND fewer than 3
		// slots used AND not a Robot), or whenever the agent is a Ghost, even with an amount of 0.
		int moneyAmt = FindMoneyAmt(false);
		if(moneyAmt != 0 && agentInventoryslots < 3 && agent.agentName != "Robot" || agent.agentName == "Ghost")
		{
			AddItem("Money", moneyAmt);
		}

		// The head piece is requested last, after the other items exist. AddStartingHeadPiece
		// works through a coroutine.
		if(startingHeadPiece != string.Empty)
        {
            AddStartingHeadPiece(startingHeadPiece);
        }
    }
    
    public void FillChest()
    {
        FillChest(false);
    }

    /// <summary>
    /// Stocks a container. Clients don't roll: they rebuild from up to three networked names. The
    /// server seeds Random, takes the first special case that applies (supply crate, mayor
    /// evidence, tutorial), and otherwise rolls up to three chained items or falls back to money.
    /// afterQuestAssigned skips the item rolls and cuts money to two thirds.
    /// </summary>
    public void FillChest(bool afterQuestAssigned)
    {
        ObjectReal objReal = GetComponent<ObjectReal>();

        // Seeded with objectRealID, so each container gets its own reproducible draw.
        Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objReal.objectRealID);

        // Client path: each non-empty networked name is added once with count 1. If none is set on
        // a chestReal, the chest is made non-interactable. Nothing below runs on clients.
        if(!gc.serverPlayer)
        {
            bool allSet = false;
            if(objReal.ora.chestItem1 != string.Empty && objReal.ora.chestItem1 != null)
            {
                AddItem(objReal.ora.chestItem1, 1);
                allSet = true;
            }
            if(objReal.ora.chestItem2 != string.Empty && objReal.ora.chestItem2 != null)
            {
                AddItem(objReal.ora.chestItem2, 1);
                allSet = true;
            }
            if(objReal.ora.chestItem3 != string.Empty && objReal.ora.chestItem3 != null)
            {
                AddItem(objReal.ora.chestItem3, 1);
                allSet = true;
            }
            if(!allSet && objectReal.chestReal)
            {
                objectReal.MakeChestNonInteractable();
            }
            return;
        }

        // Both rolls happen before the special cases. A value of 0 means "add the second item" or
        // "add the third item".
        int secondItem = int.Parse(rnd.RandomSelect("ObjectSecondItemChance", "Others"));
        int thirdItem = int.Parse(rnd.RandomSelect("ObjectThirdItemChance", "Others"));

        bool lessThanThree = false;

		InvItem myItem1 = null;
		InvItem myItem2 = null;
		InvItem myItem3 = null;

		bool tripleItem = false;

        // Supply crates are stocked entirely by Crate.AddSupplies.
        if(objReal.objectName == "Crate" && GetComponent<Crate>().supplyCrate != string.Empty)
        {
            GetComponent<Crate>().AddSupplies();
            return;
        }

        // In the MayorOffice, a Safe or ChestBasic holds only MayorEvidence.
        if(objReal.startingChunkRealDescription == "MayorOffice" && 
           (objReal.objectName == "Safe" || objReal.objectName == "ChestBasic"))
        {
			InvItem item = new InvItem();
            item.invItemName = "MayorEvidence";
			item.SetupDetails(false);
            AddItem(item);
            return;
        }
        
        // Tutorial basic chests hold one Lockpick. Other tutorial objects stay empty.
        if(gc.levelType == "Tutorial")
        {
            if(objReal.objectName == "ChestBasic")
            {
                InvItem item = new InvItem();
                item.invItemName = "Lockpick";
                item.invItemCount = 1;
				item.SetupDetails(false);
                AddItem(item);
            }
            return;
        }

		// Bank and Casino treasure containers skip the random items, so they reach the money step
		// below.
		bool useChestSpecificItems = false;
		if(objReal.startingChunkReal != null && objReal.chestType == "Treasure")
		{
			if(objReal.startingChunkRealDescription == "Bank" || objReal.startingChunkRealDescription == "Casino")
			{
				useChestSpecificItems = true;
			}
		}

		if(!afterQuestAssigned && !useChestSpecificItems)
		{
	        // The items are chained: item 2 is rolled only if item 1 was produced, and item 3 only
	        // if item 2 was. Items in owned containers are marked stealable, which TakeAll later
	        // counts as theft.
	        myItem1 = AddRandItem("1");
	        if(objReal.owner > 0 && myItem1 != null)
	        {
	            myItem1.stealable = true;
	        }
	        if(secondItem == 0 && myItem1 != null)
	        {
	            myItem2 = AddRandItem("2");
	            if(objReal.owner > 0 && myItem2 != null)
	            {
	                myItem2.stealable = true;
	            }
	            if(thirdItem == 0 && myItem2 != null)
	            {
	                myItem3 = AddRandItem("3");
	                if(objReal.owner > 0 && myItem3 != null)
	                {
	                    myItem3.stealable = true;
	                }
					// Set whenever the third roll is attempted, even if it returned null, and it
					// then blocks the money fallback.
					tripleItem = true;
				}
			}
        }

        // Drawn for every container: Random.Range with ints excludes the maximum, so the value is
        // 2..999998. All items of a treasure container share it.
        int randValTreasure = Random.Range(2, 999999);
        if(objReal.chestType == "Treasure")
		{
			if(myItem1 != null) { myItem1.treasureVal = randValTreasure; }
			if(myItem2 != null) { myItem2.treasureVal = randValTreasure; }
			if(myItem3 != null) { myItem3.treasureVal = randValTreasure; }
		}
		
		// Items remember the container's chunk and owner.
		if(myItem1 != null)
		{
	        myItem1.startingChunk = objReal.startingChunk;
	        myItem1.ownerID = objReal.owner;
	    }
		if(myItem2 != null)
		{
	        myItem2.startingChunk = objReal.startingChunk;
	        myItem2.ownerID = objReal.owner;
	    }
		if(myItem3 != null)
		{
	        myItem3.startingChunk = objReal.startingChunk;
	        myItem3.ownerID = objReal.owner;
	    }
        
        
        // Despite its name, true allows money. A Gravestone that wins the 75% roll sets it false
        // and gets no money; the "Lamp" branch changes nothing.
        bool shouldntGetMoney = true;
        if(objReal.objectName == "Lamp")       { }
        else if(objReal.objectName == "Gravestone" && gc.percentChance(75)) { shouldntGetMoney = false; }
        // Money is the fallback only when no item was produced and no third roll was attempted.
        if(myItem1 == null && myItem2 == null && myItem3 == null && shouldntGetMoney && !tripleItem)
        {
            // Worked example: on an after-quest refill, a tier roll of 30 becomes 19 through
            // FindMoneyAmt's two-thirds cut.
            int moneyAmt = FindMoneyAmt(afterQuestAssigned);

            if(moneyAmt != 0)
            {
                InvItem newMoney = AddItem("Money", moneyAmt);
                newMoney.startingChunk = objReal.startingChunk;
                newMoney.ownerID = objReal.owner;
                if(objReal.owner > 0)
                {
                    newMoney.stealable = true;
                }
                if(objReal.chestType == "Treasure")
                {
                    newMoney.treasureVal = randValTreasure;
                }
            }
        }
    }

    /// <summary>
    /// Stocks a shop-like inventory once (filledSpecialInv). The tutorial gives a HackingTool. A
    /// LoadoutMachine offers a player's saved loadouts plus random picks from that character's
    /// starting items. An ATMMachine returns stored items. Agent-owned shops roll random items from
    /// the agent's SpecialInv table.
    /// </summary>
    public void FillSpecialInv()
    {
        if(!filledSpecialInv)
        {
            filledSpecialInv = true;
            if(gc.levelType == "Tutorial")
            {
				InvItem item = new InvItem();
                item.invItemName = "HackingTool";
                item.invItemCount = 1;
				item.SetupDetails(false);
                AddItem(item);
            }
            else if(objectReal != null)
            {
                if(objectReal.objectName == "LoadoutMachine")
                {
                    List<string> ownedLoadouts = new List<string>();
                    List<string> charcterStartingItems = new List<string>();
                    Agent forPlayerAgent = gc.playerAgent;
                    // The GameObject's name picks which player's lists and agent apply. With no
                    // matching name, the lists stay empty and player 1's agent is used.
                    if(name == "SpecialInventory1")
                    {
                        ownedLoadouts = gc.sessionDataBig.loadoutsForMachine1;
                        charcterStartingItems = gc.sessionDataBig.characterStartingItems1;
                        forPlayerAgent = gc.playerAgent;
                    }
                    else if(name == "SpecialInventory2")
                    {
                        ownedLoadouts = gc.sessionDataBig.loadoutsForMachine2;
                        charcterStartingItems = gc.sessionDataBig.characterStartingItems2;
                        forPlayerAgent = gc.playerAgent2;
                    }
                    else if(name == "SpecialInventory3")
                    {
                        ownedLoadouts = gc.sessionDataBig.loadoutsForMachine3;
                        charcterStartingItems = gc.sessionDataBig.characterStartingItems3;
                        forPlayerAgent = gc.playerAgent3;
                    }
                    else if(name == "SpecialInventory4")
                    {
                        ownedLoadouts = gc.sessionDataBig.loadoutsForMachine4;
                        charcterStartingItems = gc.sessionDataBig.characterStartingItems4;
                        forPlayerAgent = gc.playerAgent4;
                    }
                    
					if(forPlayerAgent != null)
					{
						// A budget of 5. Each owned loadout that passes the filters spends one,
						// and starting items fill what is left. For example, 3 accepted loadouts
						// leave room for 2 random starting items; 5 or more leave none.
						int itemsToAdd = 5;
						
						for(int i = 0; i < ownedLoadouts.Count; i++)
						{
							if(ownedLoadouts[i] != "Money")
							{
                                InvItem itemToAdd = new InvItem();
                                // Loadout names pass through SwapWeaponTypes so that challenge
                                // bans apply.
                                itemToAdd.invItemName = SwapWeaponTypes(ownedLoadouts[i]);
								itemToAdd.ItemSetup(false);
                                // Items the player can't drop, permanent head pieces and items
                                // flagged notInLoadoutMachine are never offered.
                                if(!itemToAdd.CantDrop(forPlayerAgent) && !itemToAdd.permanentHeadPiece && !itemToAdd.notInLoadoutMachine)
								{
                                    // Weapons and armor arrive at their full initCount; everything
                                    // else arrives as a single unit.
                                    if(itemToAdd.itemType == "WeaponProjectile" || itemToAdd.itemType == "WeaponMelee" || itemToAdd.itemType == "WeaponThrown" || itemToAdd.isArmor || itemToAdd.isArmorHead)
                                    {
                                        itemToAdd.invItemCount = itemToAdd.initCount;
                                    }
                                    else 
                                    {
                                        itemToAdd.invItemCount = 1;
                                    }
									AddItem(itemToAdd);
									itemsToAdd--;
								}
							}
						}
						
						// "Money" entries are excluded from the candidate starting items.
						List<string> gettingStartingItems = new List<string>();
						List<string> finalStartingItems = new List<string>();
						
						for(int i = 0; i < charcterStartingItems.Count; i++)
						{
							if(charcterStartingItems[i] != "Money")
							{
								gettingStartingItems.Add(charcterStartingItems[i]);
							}
						}
						
						// Draws starting items without replacement until the budget is spent or no
						// candidates remain. Rejected draws cost nothing, and names already owned
						// as loadouts are skipped.
						while(itemsToAdd > 0 && gettingStartingItems.Count > 0)
						{
							string newItemName = gettingStartingItems[Random.Range(0, gettingStartingItems.Count)];
							gettingStartingItems.Remove(newItemName);
							
							InvItem startingItem = new InvItem();
							startingItem.invItemName = newItemName;
							startingItem.ItemSetup(false);
							
							bool alreadyHave = false;
							for(int i = 0; i < ownedLoadouts.Count; i++)
							{
								if(ownedLoadouts[i] == newItemName)
								{
									alreadyHave = true;
								}
							}
							if(!startingItem.CantDrop(forPlayerAgent) && !startingItem.permanentHeadPiece && !startingItem.notInLoadoutMachine && !alreadyHave)
							{
								finalStartingItems.Add(newItemName);
								itemsToAdd--;
							}
						}
						
						// Adds the chosen starting items with the same filters and counts as the
						// loadouts.
						for(int i = 0; i < finalStartingItems.Count; i++)
						{
							InvItem itemToAdd = new InvItem();
							itemToAdd.invItemName = finalStartingItems[i];
							itemToAdd.ItemSetup(false);
                            if(!itemToAdd.CantDrop(forPlayerAgent) && !itemToAdd.permanentHeadPiece && !itemToAdd.notInLoadoutMachine)
							{
                                if(itemToAdd.itemType == "WeaponProjectile" || itemToAdd.itemType == "WeaponMelee" || itemToAdd.itemType == "WeaponThrown" || itemToAdd.isArmor || itemToAdd.isArmorHead)
                                {
                                    itemToAdd.invItemCount = itemToAdd.initCount;
                                }
                                else 
                                {
                                    itemToAdd.invItemCount = 1;
                                }
                                AddItem(itemToAdd);
							}
						}
					}
				}
                else if(objectReal.objectName == "ATMMachine")
                {
                    // Each of the five stored-item records is turned back into an InvItem by
                    // saveGame.GetItem. It is added only if the result has a name.
                    if(gc.sessionDataBig.storedItem != null)
                    {
                        InvItem itemToAdd = gc.saveGame.GetItem(gc.sessionDataBig.storedItem);
                        if(itemToAdd != null && itemToAdd.invItemName != string.Empty && itemToAdd.invItemName != null)
                        {
                            AddItem(itemToAdd);
                        }
                    }
                    if(gc.sessionDataBig.storedItem2 != null)
                    {
                        InvItem itemToAdd = gc.saveGame.GetItem(gc.sessionDataBig.storedItem2);
                        if(itemToAdd != null && itemToAdd.invItemName != string.Empty && itemToAdd.invItemName != null)
                        {
                            AddItem(itemToAdd);
                        }
                    }
                    if(gc.sessionDataBig.storedItem3 != null)
                    {
                        InvItem itemToAdd = gc.saveGame.GetItem(gc.sessionDataBig.storedItem3);
                        if(itemToAdd != null && itemToAdd.invItemName != string.Empty && itemToAdd.invItemName != null)
                        {
                            AddItem(itemToAdd);
                        }
                    }
                    if(gc.sessionDataBig.storedItem4 != null)
                    {
                        InvItem itemToAdd = gc.saveGame.GetItem(gc.sessionDataBig.storedItem4);
                        if(itemToAdd != null && itemToAdd.invItemName != string.Empty && itemToAdd.invItemName != null)
                        {
                            AddItem(itemToAdd);
                        }
                    }
                    if(gc.sessionDataBig.storedItem5 != null)
                    {
                        InvItem itemToAdd = gc.saveGame.GetItem(gc.sessionDataBig.storedItem5);
                        if(itemToAdd != null && itemToAdd.invItemName != string.Empty && itemToAdd.invItemName != null)
                        {
                            AddItem(itemToAdd);
                        }
                    }
                }
			}
			else 
			{
				// Agent-owned shops stock 5 random items. Bartenders stock 3..5, since
				// Random.Range(3, 6) excludes 6, and cloned agents stock 2..3, which overrides the
				// bartender count.
				int itemsToAdd = 5;
				
				if(agent != null)
				{
					switch(agent.agentName)
					{
					case "Bartender":
						itemsToAdd = Random.Range(3, 6);
						break;
					}

					if(agent.clonedAgent)
					{
						itemsToAdd = Random.Range(2, 4);
					}
				}
				
				for(int i = 0; i < itemsToAdd; i++)
				{
					// Set on every iteration because each addition resets the suppression flags,
					// so the shop fills silently.
					DontPlayPickupSounds(true);
					AddRandItem(string.Empty);
				}
			}
        }
    }

    /// <summary>
    /// Rolls one item from a table named after the owner plus itemNum and adds it with a count
    /// chosen by item type. It returns the stored-or-new InvItem from AddItem, or null when nothing
    /// was picked after the retries.
    /// </summary>
    public InvItem AddRandItem(string itemNum)
    {
		string itemPrefix = string.Empty;
		string weaponToAdd = string.Empty;
        if(CompareTag("Agent"))
        {
            // Agents use agentName + itemNum; for example "Guard" with "1" reads table "Guard1".
            itemPrefix = agent.agentName + itemNum; 
        }
        else if(CompareTag("ObjectReal"))
        {
            itemPrefix = objectReal.objectName + itemNum;

            // A refrigerator in a chunk where an owned Cannibal, Vampire or Gorilla starts uses
            // that variant's table instead. The first such agent in agentList decides.
            if(objectReal.objectName == "Refrigerator")
            {
                for(int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent otherAgent = gc.agentList[i];
                    if(otherAgent.ownerID != 0 && otherAgent.startingChunk == objectReal.startingChunk)
                    {
                        if(otherAgent.agentName == "Cannibal")
                        {
                            itemPrefix = "RefrigeratorCannibal" + itemNum;
                            break;
                        }
                        else if(otherAgent.agentName == "Vampire")
                        {
                            itemPrefix = "RefrigeratorVampire" + itemNum;
                            break;
                        }
                        else if(otherAgent.agentName == "Gorilla")
                        {
                            itemPrefix = "RefrigeratorGorilla" + itemNum;
                            break;
                        }
                    }
                }
            }
        }
        else if(CompareTag("SpecialInvDatabase"))
        {
			// Special inventories read "<name>SpecialInv" tables. Under the MoneyRewards
			// challenge, a Shopkeeper uses its own table.
			if(agent != null)
            {
                if(gc.challenges.Contains("MoneyRewards"))
                {
                    if(agent.agentName == "Shopkeeper")
                    {
                        itemPrefix = "ShopkeeperMoneyRewardsSpecialInv";
                    }
                    else 
                    {
                        itemPrefix = agent.agentName + "SpecialInv"; 
                    }
                }
                else 
                {
                    itemPrefix = agent.agentName + "SpecialInv"; 
                }
            }
			else 
			{
            	itemPrefix = objectReal.objectName + "SpecialInv";
			}
        }
        
        // Up to 100 picks. doPickItemAgain actually means "accept": a non-empty pick sets it true,
        // then it is set false if a non-repeatable item with that name is already in the slots, or
        // if the pick is FreeItemVoucher. A thrown lookup leaves it false, so the loop tries
        // again.
        int tries = 0;
        bool doPickItemAgain = false;
        do
        {
            try
            {
                weaponToAdd = rnd.RandomSelect(itemPrefix, "Items");
                // SwapWeaponTypes may return an empty string under weapon-ban challenges, which
                // forces another pick.
                weaponToAdd = SwapWeaponTypes(weaponToAdd);
                if(weaponToAdd != string.Empty)
                {
                    doPickItemAgain = true;
                }
            }
            catch 
            {
                weaponToAdd = "Empty";
            }

            foreach(InvItem invItem in InvItemList)
            {
                if(invItem.invItemName == weaponToAdd && !invItem.canRepeatInShop)
                {
                    doPickItemAgain = false;
                }
            }
            
            if(weaponToAdd == "FreeItemVoucher")
            {
                doPickItemAgain = false;
            }

            tries++;
        } while(!doPickItemAgain && tries < 100);

        // When the loop ran out of tries, nothing is added.
        if(tries == 100)
        {
            weaponToAdd = "Empty";
        }

        // AddItem's count of 1 is overwritten below. Agent melee weapons get a durability rolled
        // from AgentMeleeDurability (100 under InfiniteMeleeDurability). Melee weapons in an
        // agent's shop get 200. Everything else gets its initCount.
        if(weaponToAdd != "Empty" && weaponToAdd != string.Empty)
        {
            InvItem item = AddItem(weaponToAdd, 1);
            
            int newCount = 1;
			if(item.itemType == "WeaponMelee" && CompareTag("Agent"))
            {
                if(gc.challenges.Contains("InfiniteMeleeDurability"))
                {
                    newCount = 100;
                }
                else
                {
					newCount = int.Parse(rnd.RandomSelect("AgentMeleeDurability", "Others"));
                }
            }
            else if(item.itemType == "WeaponMelee" && CompareTag("SpecialInvDatabase") && agent != null)
            {
                newCount = 200;
            }
            else 
            {
                newCount = item.initCount;
            }
            item.invItemCount = newCount;

            return item;
        }
        return null;
    }

    /// <summary>
    /// Rolls and adds an agent's weapon, twice for Cop2 and Firefighter. It returns the weapon from
    /// the last roll, or null when that roll produced nothing. Tutorial agents get none.
    /// </summary>
    public InvItem AddRandWeapon()
    {
        if(gc.levelType == "Tutorial")
        {
            return null;
        }

        // The difficulty is appended to the table name; for example "Guard" + "Weapon" + 2 reads
        // "GuardWeapon2".
        int difficulty = 1;
        if(agent.ownerID > 0 || agent.killForQuest != null)
        {
            difficulty = gc.FindScenarioDifficulty(agent);
        }
        else 
        {
            difficulty = gc.FindScenarioDifficulty(agent);
        }
        
        InvItem weaponToAdd = null;

        // Two-weapon agents run the loop twice. The second roll always uses the difficulty-1
        // table.
        int twoWeaponTimes = 1;
        if(agent.agentName == "Cop2")
        {
            twoWeaponTimes = 2;
        }
        else if(agent.agentName == "Firefighter")
        {
            twoWeaponTimes = 2;
        }
		
        for(int i = 0; i < twoWeaponTimes; i++)
        {
            weaponToAdd = null;
            string realNewWeapon = "Empty";
            if(i == 0)
            {
                // War-zone agents use their WarZone table, except butler bots, who get nothing.
                // Bounty hunters share a per-difficulty table. "Custom" agents get no first roll.
                // A missing table is logged and treated as "Empty".
                if(agent.warZoneAgent)
                {
					if(!agent.butlerBot)
					{
                   		realNewWeapon = rnd.RandomSelect(agent.agentName + "WeaponWarZone", "AgentWeapons");
					}
                }
                else if(agent.bountyHunter)
                {
                    realNewWeapon = rnd.RandomSelect("BountyHunterWeapon" + difficulty, "AgentWeapons");
                }
                else if(agent.agentName != "Custom")
                {
                    try
                    {
						realNewWeapon = rnd.RandomSelect(agent.agentName + "Weapon" + difficulty, "AgentWeapons");
                    }
                    catch 
                    {
						Debug.LogError("Error finding weapon for agent: " + agent + " - " + agent.agentName);
                        realNewWeapon = "Empty";
                    }
                }
            }
            else 
            {
                realNewWeapon = rnd.RandomSelect(agent.agentName + "Weapon" + 1, "AgentWeapons");
            }

            realNewWeapon = SwapWeaponTypes(realNewWeapon);

            // The RocketLaunchers challenge replaces every roll, even "Empty", with a
            // RocketLauncher. Robots, ButlerBots and arena battlers are exempt.
            if(gc.challenges.Contains("RocketLaunchers") && agent.agentName != "Robot" && agent.agentName != "ButlerBot" && !agent.arenaBattler)
            {
                realNewWeapon = "RocketLauncher";
            }

            if(realNewWeapon != "Empty" && realNewWeapon != string.Empty)
            {
                weaponToAdd = AddItem(realNewWeapon, 1);
                
                int newCount = 1;
                // Agent melee durability follows the same rule as AddRandItem.
                if(weaponToAdd.itemType == "WeaponMelee" && CompareTag("Agent"))
                {
                    if(gc.challenges.Contains("InfiniteMeleeDurability"))
                    {
                        newCount = 100;
                    }
                    else
                    {
						newCount = int.Parse(rnd.RandomSelect("AgentMeleeDurability", "Others"));
                    }
                }
				else if(weaponToAdd.itemType == "WeaponProjectile" && CompareTag("Agent"))
				{
					// AgentProjectileBullets yields a number that is divided by 10 to scale
					// initCountAI. For example, "7" gives 0.7, and an initCountAI of 20 becomes 14
					// rounds after the int cast truncates.
					float newVal = int.Parse(rnd.RandomSelect("AgentProjectileBullets", "Others"));
					
					float newVal2 = newVal / 10.0f;			
					
					// Infinite-ammo challenges (for standard weapons only, under the second one)
					// and war-zone agents get the full initCount instead.
					if(gc.challenges.Contains("InfiniteAmmo"))
					{
						newCount = weaponToAdd.initCount;
					}
					else if(gc.challenges.Contains("InfiniteAmmoNormalWeapons") && !weaponToAdd.Categories.Contains("NonStandardWeapons") && 
                    !weaponToAdd.Categories.Contains("NonStandardWeapons2"))
					{
						newCount = weaponToAdd.initCount;
					}
					else if(agent.warZoneAgent)
					{
						newCount = weaponToAdd.initCount;
					}
					else 
					{
						newCount = (int)(weaponToAdd.initCountAI * newVal2);
					}
				}
				else 
				{
					newCount = weaponToAdd.initCount;
				}
                weaponToAdd.invItemCount = newCount;
            }
        }

        return weaponToAdd;
    }

    /// <summary>
    /// Turns the owner's money tier into an amount. It looks up table "MoneyTier&lt;tier&gt;", maps
    /// the resulting MoneyAmt0..5 label to a range, reduces it after quests, and scales it by
    /// player count.
    /// </summary>
    public int FindMoneyAmt(bool afterQuestAssigned)
    {
        string itemPrefix = string.Empty;
        if(CompareTag("Agent"))
        {
            itemPrefix = agent.moneyTier.ToString(); 
        }
        else if(CompareTag("ObjectReal"))
        {
            itemPrefix = objectReal.chestMoneyTier.ToString(); 
        }
        
        string weaponToAdd = string.Empty;
        
        try
        {
            // A missing tier table gives MoneyAmt0, which is zero money.
            weaponToAdd = rnd.RandomSelect("MoneyTier" + itemPrefix, "Items");
        }
        catch
        {
            weaponToAdd = "MoneyAmt0";
        }

        // Agents with lowerItemChance lose their money half the time.
        if(agent != null && agent.lowerItemChance)
        {
            if(gc.percentChance(50))
            {
                weaponToAdd = "MoneyAmt0";
            }
        }
        
        int moneyAmt = 0;
        // Int Random.Range excludes the maximum, so the tiers give 1-5, 6-10, 11-25, 26-40 and
        // 41-60. Any unlisted label gives 0.
        switch(weaponToAdd)
        {
            case "MoneyAmt0":
            moneyAmt = 0;
            break;
            case "MoneyAmt1":
            moneyAmt = Random.Range(1, 6);
            break;
            case "MoneyAmt2":
            moneyAmt = Random.Range(6, 11);
            break;
            case "MoneyAmt3":
            moneyAmt = Random.Range(11, 26);
            break;
            case "MoneyAmt4":
            moneyAmt = Random.Range(26, 41);
            break;
            case "MoneyAmt5":
            moneyAmt = Random.Range(41, 61);
            break;
        }

		// Two thirds, truncated. For example, 30 * 0.66666 = 19.9998, which becomes 19.
		if(afterQuestAssigned)
		{
			moneyAmt = (int)(moneyAmt * 0.66666f);
		}

		moneyAmt = MoneyAdjustForPlayers(moneyAmt);

        return moneyAmt;
    }

	/// <summary>
	/// Scales an amount by how many entries playerAgentList has: 2 players give x1.5, 3 give x1.8,
	/// 4 give x2, and any other count leaves it unchanged. The result is truncated, so 7 with two
	/// players becomes 10.
	/// </summary>
	public int MoneyAdjustForPlayers(int moneyAmt)
	{	
		float moneyAmountf = moneyAmt;

		int numActivePlayers = 0;
		// Counts every list entry; no entry is inspected.
		for(int i = 0; i < gc.playerAgentList.Count; i++)
		{
			numActivePlayers++;
		}

		if(numActivePlayers == 2)
		{
			moneyAmountf = moneyAmountf * 1.5f;
		}
		else if(numActivePlayers == 3)
		{
			moneyAmountf = moneyAmountf * 1.8f;
		}
		else if(numActivePlayers == 4)
		{
			moneyAmountf = moneyAmountf * 2.0f;
		}
		
		moneyAmt = (int)moneyAmountf;
		
		return moneyAmt;
	}
	
	public void PickUpItem()
	{
		
	}
	
	/// <summary>
	/// Rewrites an item name to obey the weapon-ban challenges. It returns the name unchanged, a
	/// replacement name, or an empty string, which callers treat as "give nothing".
	/// </summary>
	public string SwapWeaponTypes(string originalItem)
	{
		// With both bans, guns, melee weapons and their accessories are removed entirely.
		// StealingGlove, WaterPistol, WaterCannon and NotRealWeapons items are kept, and items
		// exclusive to this agent's character (or any item for a Custom dummy) pass untouched.
		if(gc.challenges.Contains("NoGuns") && gc.challenges.Contains("NoMelee"))
		{
			InvItem checkItem = new InvItem();
			checkItem.invItemName = originalItem;
			checkItem.SetupDetails(false);
			if(agent != null)
			{
				if(checkItem.CharacterExclusiveSpecificCharacter(agent) || (agent.isDummy && agent.agentName == "Custom"))
				{
					return originalItem;
				}
			}
			
			if(checkItem.itemType == "WeaponProjectile" || checkItem.itemType == "WeaponMelee" || 
			   checkItem.Categories.Contains("GunAccessory") || checkItem.Categories.Contains("MeleeAccessory"))
			{
				if(checkItem.invItemName != "StealingGlove" && !checkItem.Categories.Contains("NotRealWeapons") && 
				   checkItem.invItemName != "WaterPistol" && checkItem.invItemName != "WaterCannon")
				{
					return string.Empty;
				}
			}
		}
		else if(gc.challenges.Contains("NoGuns"))
		{
			InvItem checkItem = new InvItem();
			checkItem.invItemName = originalItem;
			checkItem.SetupDetails(false);
			if(agent != null)
			{
				if(checkItem.CharacterExclusiveSpecificCharacter(agent) || (agent.isDummy && agent.agentName == "Custom"))
				{
					return originalItem;
				}
			}
			
			switch(originalItem)
			{
			case "MachineGun":
				return "Sword";
			case "Pistol":
				return "BaseballBat";
			case "RocketLauncher":
				return "Sledgehammer";
			case "Shotgun":
				return "Sword";
			case "TranquilizerGun":
				return "Knife";
			case "Taser":
				return "Knife";
			case "Flamethrower":
				return "Sledgehammer";
			case "FireExtinguisher":
				return "Sword";
			case "FreezeRay":
				return "Sword";
			case "ShrinkRay":
				return "Sword";
			case "GhostBlaster":
				return "Sword";
			case "LeafBlower":
				return "Sledgehammer";
			case "BFG":
				return "Knife";
			case "GuidedMissileLauncher":
				return "Knife";
			case "SniperRifle":
				return "Knife";
			}
			
			if(checkItem.Categories.Contains("GunAccessory"))
			{
				return string.Empty;
			}
		}
		else if(gc.challenges.Contains("NoMelee"))
		{
			switch(originalItem)
			{
			case "Axe":
				return "Shotgun";
			case "BaseballBat":
				return "Pistol";
			case "Chainsaw":
				return "MachineGun";
			case "ChloroformHankie":
				return "Pistol";
			case "Crowbar":
				return "Pistol";
			case "PlasmaSword":
				return "Shotgun";
			case "FlamingSword":
				return "Shotgun";
			case "Handcuffs":
				return "Pistol";
			case "Knife":
				return "Pistol";
			case "PoliceBaton":
				return "Pistol";
			case "Shovel":
				return "Pistol";
			case "Sledgehammer":
				return "MachineGun";
			case "Sword":
				return "Shotgun";
			case "Wrench":
				return "Pistol";
			}
			
			InvItem checkItem = new InvItem();
			checkItem.invItemName = originalItem;
			checkItem.SetupDetails(false);
			if(checkItem.Categories.Contains("MeleeAccessory"))
			{
				return string.Empty;
			}
		}
		
		return originalItem;
	}
	
	/// <summary>
	/// Decides whether taking from ownerID's property in startingChunk wrongs an innocent. Only
	/// agents with the TheLaw trait ever get true. Among agents matching both IDs (both nonzero),
	/// any one innocent toward this agent gives true. Owners found with none innocent give false,
	/// and no owner found gives true; for example ownerID 0 matches nobody, so the result is true.
	/// </summary>
	public bool stoleFromInnocent(int ownerID, int startingChunk)
	{
		bool foundOwner = false;
		if(agent.statusEffects.hasTrait("TheLaw"))
		{
			for(int i = 0; i < gc.agentList.Count; i++)
			{
				if(ownerID == gc.agentList[i].ownerID && ownerID != 0 && startingChunk == gc.agentList[i].startingChunk && startingChunk != 0)
				{
					foundOwner = true;
					if(gc.agentList[i].statusEffects.IsInnocent(agent))
					{
						return true;
					}
				}
			}
			if(foundOwner)
			{
				return false;
			}
			return true;
		}
		return false;
	}

	public void AddItemPlayerStart(string itemName, int itemCount) //only for player characters/agents.
	{
        // Skips remote players' agents on the server, and on clients skips non-local agents unless
        // gc.dummyAgent is set.
        if((gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer) || (!gc.serverPlayer && !agent.localPlayer && !gc.dummyAgent))
        {
            return;
        }

		//Only if leveltype = Normal
		if(((agent.isPlayer >= 1 && gc.levelType == "Normal") || agent.name == "DummyAgent") &&
		   !name.Contains("BackupAgent") && !agent.possessing && !agent.transforming)
		{
            // The item is added only on Normal levels (or for the DummyAgent), and not for backup,
            // possessing or transforming agents. An empty result from SwapWeaponTypes adds
            // nothing.
            itemName = SwapWeaponTypes(itemName);
			if(itemName != "Empty" && itemName != string.Empty)
			{
				InvItem newItem = AddItem(itemName, itemCount);
                // startingItem marks it for later logic. Under NewCharacterEveryLevel, undroppable
                // items for a local player are also flagged as just added.
                newItem.startingItem = true;
                if(gc.challenges.Contains("NewCharacterEveryLevel") && newItem.CantDrop(agent) && agent.localPlayer)
                {
                    newItem.justAddedForNewCharacterEveryLevel = true;
                }
				// itemCount 0 means full initCount and -1 means rewardCount. Any other value is
				// used as given.
				if(itemCount == 0)
				{
					newItem.invItemCount = newItem.initCount;
				}
				else if(itemCount == -1)
				{
                    newItem.invItemCount = newItem.rewardCount;
				}
	            // Toolbar-type items move from the bag slot where they landed into the first empty
	            // toolbar slot. Only the bag range is searched.
	            if(newItem.goesInToolbar && agent.isPlayer > 0 && agent.localPlayer)
	            {
					for(int i = 0; i < playerInvSlots; i++)
					{
						if(InvItemList[i] == newItem)
						{
		                    MoveItemToToolbar(i);
							break;
						}
					}
	            }
                // The name is recorded in the session's starting items. Under
                // NewCharacterEveryLevel it is also recorded when the add above was skipped; the
                // Contains check keeps the list free of duplicates.
                SaveStartingItemSessionData(itemName);
            }
        }

        if(gc.challenges.Contains("NewCharacterEveryLevel") && agent.isPlayer != 0)
        {
            SaveStartingItemSessionData(itemName);
        }
	}

    public void AddStartingHeadPiece(string itemName)
    {
        AddStartingHeadPiece(itemName, false);
    }

    /// <summary>
    /// Requests a starting head piece; a null or empty name is ignored. The DummyAgent applies it
    /// at once. Otherwise a coroutine waits for the slots to exist, and the guard allows only one
    /// such request at a time unless mustAddHeadPiece forces it.
    /// </summary>
    public void AddStartingHeadPiece(string itemName, bool mustAddHeadPiece)
    {
        if(itemName == string.Empty || itemName == null)
        {
            return;
        }
        
        if(GetComponent<Agent>().name == "DummyAgent")
        {
            AddStartingHeadPiece2(itemName);
        }
        
        if(!addingStartingHeadPiece && !agent.possessing && !agent.transforming || mustAddHeadPiece)
        {
            addingStartingHeadPiece = true;
            StartCoroutine(AddStartingHeadPieceWait(itemName));
        }
        
        if(gc.challenges.Contains("NewCharacterEveryLevel") && agent.isPlayer != 0)
        {
            SaveStartingItemSessionData(itemName);
        }
    }
    
	/// <summary>
	/// Waits until CreateInventory has allocated slots. It then makes sure a local player has
	/// buffDisplay, because EquipArmorHead calls buffDisplay.AddArmor.
	/// </summary>
	IEnumerator AddStartingHeadPieceWait(string itemName)
	{
        while(InvItemList.Count == 0)
        {
            yield return null;
        }
        if(agent.localPlayer && buffDisplay == null)
        {
            SetBuffDisplayRef();
        }
        AddStartingHeadPiece2(itemName);
	}

    /// <summary>
    /// Applies a head piece. Permanent pieces become defaultArmorHead. Others are put in a slot and
    /// equipped, but only during loading or for a dummy or just-spawned four-player agent. The
    /// piece's code is recorded on the server, the hitbox sprites are refreshed, and the guard
    /// release is scheduled.
    /// </summary>
    public void AddStartingHeadPiece2(string itemName)
    {
        InvItem newItem = new InvItem();
        newItem.invItemName = itemName;
		newItem.SetupDetails(false);

        // Under NewCharacterEveryLevel, player-side agents whose session data was loaded skip
        // non-permanent pieces.
        if(gc.challenges.Contains("NewCharacterEveryLevel"))
        {
            if(agent.isPlayer != 0 || agent.playerColor != 0)
            {
                if(gc.sessionData.gotData && !newItem.permanentHeadPiece)
                {
                    return;
                }
            }
        }

		// NPCs wear the piece with chanceToWear percent probability; player agents always do.
		if(gc.percentChance(newItem.chanceToWear) || agent.isPlayer != 0)
        {
            if(newItem.permanentHeadPiece)
            {
                defaultArmorHead = newItem;
            }
            else if(!gc.loadComplete || GetComponent<Agent>().name == "DummyAgent" || (gc.fourPlayerMode && agent.justSpawnedFourPlayer))
            {
                // newItem is replaced by the stored item so that the stored item is the one
                // equipped.
                newItem = AddItem(itemName, 1);
                newItem.invItemCount = newItem.initCount;
            }
			// Equipping happens only while loading. After loading, the piece is at most added to
			// the slots.
			if(!gc.loadComplete)
            {
                EquipArmorHead(newItem);
            }
        }
        
		// On the server, the networked startingHeadPiece holds the piece's integer code.
		if(gc.serverPlayer && agent.isPlayer != 0)
		{
            agent.oma.startingHeadPiece = agent.oma.convertArmorHeadToInt(itemName);
		}
        
        SaveStartingItemSessionData(itemName);

        agent.agentHitboxScript.MustRefresh();
        agent.agentHitboxScript.UpdateAnim();

        // Releases addingStartingHeadPiece once loading completes, or 5 seconds after a request
        // made later.
        StartCoroutine(NotAddingHeadPiece());
    }

    IEnumerator NotAddingHeadPiece()
    {
        if(!gc.loadComplete)
        {
            while(!gc.loadComplete)
            {
                yield return null;
            }
        }
        else 
        {
            yield return new WaitForSeconds(5);
        }
        addingStartingHeadPiece = false;
    }
    
    /// <summary>
    /// Same flow as AddStartingHeadPiece for body armor. Under NewCharacterEveryLevel, player-side
    /// agents with loaded session data skip all starting armor, not only non-permanent pieces.
    /// </summary>
    public void AddStartingArmor(string itemName)
    {
        if(gc.challenges.Contains("NewCharacterEveryLevel"))
        {
            if(agent.isPlayer != 0 || agent.playerColor != 0)
            {
                if(gc.sessionData.gotData)
                {
                    return;
                }
            }
        }
        
        if(GetComponent<Agent>().name == "DummyAgent")
        {
            AddStartingArmor2(itemName);
        }

        if(!addingStartingArmor && !agent.possessing && !agent.transforming)
        {
            addingStartingArmor = true;
            StartCoroutine(AddStartingArmorWait(itemName));
        }

        if(gc.challenges.Contains("NewCharacterEveryLevel") && agent.isPlayer != 0)
        {
            SaveStartingItemSessionData(itemName);
        }
    }

    /// <summary>
    /// Waits for slots, then makes sure buffDisplay is set, because EquipArmor calls
    /// buffDisplay.AddArmor for local players.
    /// </summary>
    IEnumerator AddStartingArmorWait(string itemName)
    {
        while(InvItemList.Count == 0)
        {
            yield return null;
        }
        if(agent.localPlayer && buffDisplay == null)
        {
            SetBuffDisplayRef();
        }
        AddStartingArmor2(itemName);
    }
    
    /// <summary>
    /// Wears the armor with chanceToWear percent (always for player agents), adds it during loading
    /// or for dummy and just-spawned four-player agents, and equips it only while loading.
    /// </summary>
    public void AddStartingArmor2(string itemName)
    {
        InvItem newItem = new InvItem();

        newItem.invItemName = itemName;
		newItem.SetupDetails(false);

        if(gc.percentChance(newItem.chanceToWear) || agent.isPlayer != 0)
        {
            if(!gc.loadComplete || GetComponent<Agent>().name == "DummyAgent" || (gc.fourPlayerMode && agent.justSpawnedFourPlayer))
            {
                newItem = AddItem(itemName, 1);
                newItem.invItemCount = newItem.initCount;
            }
			if(!gc.loadComplete)
            {
                EquipArmor(newItem);
            }
        }
        
        SaveStartingItemSessionData(itemName);
        
        StartCoroutine(NotAddingArmor());
    }

    /// <summary>
    /// Releases addingStartingArmor after loading, or 5 seconds after a later request.
    /// </summary>
    IEnumerator NotAddingArmor()
    {
        if(!gc.loadComplete)
        {
            while(!gc.loadComplete)
            {
                yield return null;
            }
        }
        else 
        {
            yield return new WaitForSeconds(5);
        }
        addingStartingArmor = false;
    }

    /// <summary>
    /// Appends the name to the per-player starting-item list in sessionDataBig. Null lists and
    /// names already present are skipped, and NPCs (isPlayer 0) record nothing.
    /// </summary>
    public void SaveStartingItemSessionData(string itemName)
    {
        if(agent.isPlayer == 1)
        {
            if(gc.sessionDataBig.characterStartingItems1 != null && !gc.sessionDataBig.characterStartingItems1.Contains(itemName))
            {
                gc.sessionDataBig.characterStartingItems1.Add(itemName);
            }
        }
        else if(agent.isPlayer == 2)
        {
            if(gc.sessionDataBig.characterStartingItems2 != null && !gc.sessionDataBig.characterStartingItems2.Contains(itemName))
            {
                gc.sessionDataBig.characterStartingItems2.Add(itemName);
            }
        }
        else if(agent.isPlayer == 3)
        {
            if(gc.sessionDataBig.characterStartingItems3 != null && !gc.sessionDataBig.characterStartingItems3.Contains(itemName))
            {
                gc.sessionDataBig.characterStartingItems3.Add(itemName);
            }
        }
        else if(agent.isPlayer == 4)
        {
            if(gc.sessionDataBig.characterStartingItems4 != null && !gc.sessionDataBig.characterStartingItems4.Contains(itemName))
            {
                gc.sessionDataBig.characterStartingItems4.Add(itemName);
            }
        }
    }

    /// <summary>
    /// Moves the item at slotNum into the first empty toolbar slot (indices
    /// playerInvSlots..playerInvSlots+toolbarSlots-1) and returns false when the toolbar is full.
    /// The same object is moved, not a copy.
    /// </summary>
    public bool MoveItemToToolbar(int slotNum)
	{
        gc.mainGUI.invInterface.DirtySlots();

        for(int i = playerInvSlots; i < (playerInvSlots + toolbarSlots); i++)
        {
            if(InvItemList[i].invItemName == null || InvItemList[i].invItemName == string.Empty)
            {
                InvItemList[i] = InvItemList[slotNum];
                InvItemList[i].agent = agent;
                InvItemList[i].database = this;

                // With autoSort, the item also takes the first empty sorted toolbar slot.
                // autoSortToolbarSlot = j - 20 turns index 20..24 into position 0..4 with the
                // default 20 bag slots.
                if(InvSlot.autoSort && invInterface != null)
                {
                    for(int j = playerInvSlots; j < (playerInvSlots + toolbarSlots); j++)
                    {
                        if(sortedItemList[j].invItemName == null || sortedItemList[j].invItemName == string.Empty)
                        {
                            sortedItemList[j] = InvItemList[slotNum];
                            sortedItemList[j].agent = agent;
                            sortedItemList[j].database = this;
							sortedItemList[j].autoSortToolbarSlot = j - 20;
                            break;
                        }
                    }
                }
                
                // The animation is started before the source slot is emptied. toolbarMove false
                // keeps DestroyItem from pulling another item into the toolbar.
                StartCoroutine(EquipItemAnim(InvItemList[i]));
                DestroyItem(slotNum, false);
                MoneyCheck();
				return true;
            }
        }
		return false;
	}
    
    public void PlayPickupSound(PlayfieldObject myObject, InvItem myItem)
	{
        if(myItem.invItemName == "Money")
        {
            gc.audioHandler.Play(myObject, "BuyItem");
        }
        else 
        {
            gc.audioHandler.Play(myObject, "SelectItem");
        }
	}
    
    /// <summary>
    /// Puts slotNum's item into a chosen toolbar slot, displacing what was there. Quest items,
    /// "Combine" items, NonUsableTool and Passive items, and empty slots are refused without any
    /// message.
    /// </summary>
    public void MoveItemToToolbarSlot(int slotNum, int toolbarSlotNum)
	{
        gc.mainGUI.invInterface.DirtySlots();

        InvItem toolbarItem = null;
        if(InvSlot.autoSort && invInterface != null)
        {
            // With autoSort, only sortedItemList is rewritten, and the displaced item just loses
            // its toolbar position.
            if(!sortedItemList[slotNum].questItem && sortedItemList[slotNum].itemType != "Combine" && 
               !sortedItemList[slotNum].Categories.Contains("NonUsableTool") && !sortedItemList[slotNum].Categories.Contains("Passive") &&
               sortedItemList[slotNum].invItemName != string.Empty && sortedItemList[slotNum].invItemName != null)
            {
                if(!justPlayedPickup && !dontPlayPickupSound)
                {
                    PlayPickupSound(agent, sortedItemList[slotNum]);
                    StartCoroutine(JustPlayedPickupTimer());
                }

                // The displaced item is remembered only when both slots held items.
                if(sortedItemList[toolbarSlotNum].invItemName != null && sortedItemList[toolbarSlotNum].invItemName != string.Empty &&
                sortedItemList[slotNum].invItemName != null && sortedItemList[slotNum].invItemName != string.Empty)
                {
                    toolbarItem = sortedItemList[toolbarSlotNum];
                }
                sortedItemList[toolbarSlotNum] = sortedItemList[slotNum];
                if(toolbarItem != null)
                {
                    toolbarItem.autoSortToolbarSlot = -1;
                }
				sortedItemList[toolbarSlotNum].autoSortToolbarSlot = toolbarSlotNum - 20;
            }
        }
        else 
        {
            if(!InvItemList[slotNum].questItem && InvItemList[slotNum].itemType != "Combine" && 
               !InvItemList[slotNum].Categories.Contains("NonUsableTool") && !InvItemList[slotNum].Categories.Contains("Passive") &&
               InvItemList[slotNum].invItemName != string.Empty && InvItemList[slotNum].invItemName != null)
            {
                if(!justPlayedPickup && !dontPlayPickupSound)
                {
                    PlayPickupSound(agent, InvItemList[slotNum]);
                    StartCoroutine(JustPlayedPickupTimer());
                }

                if(InvItemList[toolbarSlotNum].invItemName != null && InvItemList[toolbarSlotNum].invItemName != string.Empty &&
                InvItemList[slotNum].invItemName != null && InvItemList[slotNum].invItemName != string.Empty)
                {
                    toolbarItem = InvItemList[toolbarSlotNum];
                }
                // Without autoSort, the item moves into the toolbar slot and its source slot is
                // emptied without a toolbar refill.
                InvItemList[toolbarSlotNum] = InvItemList[slotNum];
                if(InvSlot.autoSort && invInterface != null)
                {
                    if(toolbarItem != null)
                    {
                        toolbarItem.autoSortToolbarSlot = -1;
                    }
                    InvItemList[toolbarSlotNum].autoSortToolbarSlot = toolbarSlotNum - 20;
                }
                DestroyItem(slotNum, false);
            }
        }
            
        // Without autoSort, the displaced item goes back to slotNum when the source was itself a
        // toolbar slot, which is a swap. For example, moving slot 21 onto an occupied 23 puts 23's
        // item into 21. Otherwise it takes the first empty bag slot.
        if(toolbarItem != null && !InvSlot.autoSort)
        {
            if(slotNum >= playerInvSlots)
            {
                InvItemList[slotNum] = toolbarItem;
                InvItemList[slotNum].agent = agent;
                InvItemList[slotNum].database = this;

                MoneyCheck();
            }
            else 
            {
                for(int i = 0; i < playerInvSlots; i++)
                {
                    if(InvItemList[i].invItemName == null || InvItemList[i].invItemName == string.Empty)
                    {
                        InvItemList[i] = toolbarItem;
                        InvItemList[i].agent = agent;
                        InvItemList[i].database = this;
                        
                        MoneyCheck();
                        break;
                    }
                }
            }
        }
	}
    
	/// <summary>
	/// Moves a toolbar item to the first empty slot, scanning bag then toolbar, so with a full bag
	/// it can land in another toolbar slot. Returns whether it moved.
	/// </summary>
	public bool MoveItemFromToolbar(int slotNum)
	{
        gc.mainGUI.invInterface.DirtySlots();

        bool moved = false;
        if(InvSlot.autoSort && invInterface != null)
        {
            for(int i = 0; i < (playerInvSlots + toolbarSlots); i++)
            {
                if(sortedItemList[i].invItemName == null || sortedItemList[i].invItemName == string.Empty)
                {
                    sortedItemList[i] = sortedItemList[slotNum];
                    sortedItemList[i].agent = agent;
                    sortedItemList[i].database = this;
                    
                    moved = true;

                    // In sorted mode the toolbar position follows from the target index: 20..24
                    // become 0..4, and bag slots get -1.
                    if(i >= 20)
                    {
						sortedItemList[i].autoSortToolbarSlot = i - 20;
                    }
                    else 
					{
						sortedItemList[i].autoSortToolbarSlot = -1;
					}
                    break;
                }
            }
        }
        else 
        {
            for(int i = 0; i < (playerInvSlots + toolbarSlots); i++)
            {
                if(InvItemList[i].invItemName == null || InvItemList[i].invItemName == string.Empty)
                {
                    InvItemList[i] = InvItemList[slotNum];
                    InvItemList[i].agent = agent;
                    InvItemList[i].database = this;
					InvItemList[i].autoSortToolbarSlot = -1;
                    DestroyItem(slotNum, false);
                    
                    MoneyCheck();
                    moved = true;
                    break;
                }
            }
        }
		return moved;
	}
    
	/// <summary>
	/// Takes over every named item from otherAgent, unequipped and with pickup sounds muted. Items
	/// that don't fit are dropped by the other agent instead. A SlaveHelmet that doesn't fit is
	/// forced in by first dropping this agent's first droppable item.
	/// </summary>
	public void CopyAllFromOtherAgent(Agent otherAgent)
	{
        gc.mainGUI.invInterface.DirtySlots();

		foreach(InvItem item in otherAgent.inventory.InvItemList)
		{
			if(item != null && item.invItemName != string.Empty && item.invItemName != null)
			{
                if(!agent.inventory.hasEmptySlotForItem(item) && item.invItemName == "SlaveHelmet")
                {
                    for(int i = 0; i < InvItemList.Count; i++)
                    {
                        InvItem myItem = InvItemList[i];
                        if(!myItem.CantDrop(agent))
                        {
                            agent.inventory.DropItem(myItem);
                            break;
                        }
                    }
                    DontPlayPickupSounds(true);
                    item.equipped = false;
					AddItem(item);
                    // Sounds are turned back on after each added item, because AddItem consumes
                    // the flags.
                    DontPlayPickupSounds(false);
                }
                else if(!agent.inventory.hasEmptySlotForItem(item))
				{
					otherAgent.inventory.DropItem(item);
				}
				else 
				{
                    DontPlayPickupSounds(true);
                    item.equipped = false;
					AddItem(item);
                    DontPlayPickupSounds(false);
				}
			}
		}
	}

    /// <summary>
    /// Moves every filled chest slot in the UI into this agent's inventory and stops at the first
    /// move that fails. Along the way it tallies theft for stats, skill points and ownership
    /// checks. Returns false if a move failed.
    /// </summary>
    public bool TakeAll()
    {
        bool stole = false;
        bool dropped = false;
        int numStolen = 0;
        foreach(InvSlot slot in agent.mainGUI.invInterface.Slots)
        {
            if(slot.slotType == "Chest" && slot.item != null)
            {
                bool worked = slot.MoveFromChestToInventory();
                if(!worked)
                {
                    dropped = true;
                    break;
                }
                else 
                {
                    // Each taken item is reported through objectMult against the chest's
                    // ObjectReal. If the current interaction object is gone, it falls back to the
                    // previous one and ignores errors.
                    if(agent.interactionHelper.interactionObject != null)
                    {
                        agent.objectMult.TakeItemFromChest(agent.interactionHelper.interactionObject.transform.parent.GetComponent<ObjectReal>(), slot.item.invItemName);
                    }
                    else if(agent.interactionHelper.previousInteractionObject != null)
                    {
                        try
                        {
                            agent.objectMult.TakeItemFromChest(agent.interactionHelper.previousInteractionObject.transform.parent.GetComponent<ObjectReal>(), slot.item.invItemName);
                        }
                        catch
                        {
                        }
                    }
                    
                    // Items this agent may not steal lose stealable, and their treasure value
                    // drops to 1. Items that can have an owner count as stolen. Each stealable
                    // item adds to the StoleItems stat once, because the flag is cleared, and
                    // non-quest ones add to numStolen.
                    if(!slot.item.CanSteal(agent))
                    {
						slot.item.stealable = false;
						slot.item.treasureVal = 1;
                    }
                    else if(slot.item.canHaveStartingOwner)
                    {
                        stole = true;
                        if(slot.item.treasureVal > 1)
                        {
                            slot.item.treasureVal = 1;
                        }
						if(slot.item.stealable)
						{
                            slot.item.stealable = false;
                            gc.stats.AddToStat(agent, "StoleItems", 1);
                            if(!slot.item.questItem)
                            {
                                numStolen++;
                            }
                        }
                    }
                }
            }
        }
        // Steal-type chests award 1..3 steal points matching numStolen (negative ones when
        // stoleFromInnocent is true). Larger counts award nothing, and with 3 chest slots the
        // count stays within 3.
        if(agent.interactionHelper.interactionObjectReal != null)
        {
            if(agent.interactionHelper.interactionObjectReal.chestType == "Steal")
            {
                if(stoleFromInnocent(agent.interactionHelper.interactionObjectReal.owner, agent.interactionHelper.interactionObjectReal.startingChunk))
                {
                    if(numStolen == 1)
                    {
                        agent.skillPoints.AddPoints("StealPointsNegative", 1);
                    }
                    else if(numStolen == 2)
                    {
                        agent.skillPoints.AddPoints("StealPointsNegative", 2);
                    }
                    else if(numStolen == 3)
                    {
                        agent.skillPoints.AddPoints("StealPointsNegative", 3);
                    }
                }
                else 
                {
                    if(numStolen == 1)
                    {
                        agent.skillPoints.AddPoints("StealPoints", 1);
                    }
                    else if(numStolen == 2)
                    {
                        agent.skillPoints.AddPoints("StealPoints", 2);
                    }
                    else if(numStolen == 3)
                    {
                        agent.skillPoints.AddPoints("StealPoints", 3);
                    }
                }
            }
            else if(agent.interactionHelper.interactionObjectReal.chestType == "Treasure" && 
            !agent.interactionHelper.interactionObjectReal.tookTreasure && numStolen > 0)
            {
                agent.skillPoints.AddPoints("FindTreasure", 0);
                agent.interactionHelper.interactionObjectReal.tookTreasure = true;
            }
        }

		// Theft from an owned chest triggers an ownership check unless the chest allows stealing
		// or the agent has NoStealPenalty.
		if(stole && numStolen > 0 && !invInterface.chestDatabase.gameObject.GetComponent<ObjectReal>().allowedToSteal && 
		   !agent.statusEffects.hasTrait("NoStealPenalty"))
		{
			gc.OwnCheck(agent, invInterface.chestDatabase.gameObject, "Normal", 0);
		}
        
        if(dropped)
        {
            return false;
        }
        return true;
    }
    
    public bool AddItemAtEmptySlot(InvItem item, bool showAnim, bool puttingBack)
    {
        return AddItemAtEmptySlot(item, showAnim, puttingBack, 0, item.itemNetID);
    }

    /// <summary>
    /// Places an existing InvItem object. It merges into a same-name slot when allowed; otherwise
    /// the object itself goes into the first empty slot. Returns true when the item landed
    /// anywhere, including a merge or the quest overflow. It also applies extra-ammo traits,
    /// sounds, recharging and network notification.
    /// </summary>
    public bool AddItemAtEmptySlot(InvItem item, bool showAnim, bool puttingBack, int fromClientOrServer, int itemNetID)
    {
        // A quest item arriving with no free slot is parked in tempSlot and counts as success, so
        // quest targets can't be refused.
        if(QuestItemCheck(item.invItemName) && !hasEmptySlot())
        {
            tempSlot = item;
            if(gc.loadComplete && !justPlayedPickup && (agent == null || !agent.isDummy) && !dontPlayPickupSound)
            {
                if(agent != null)
                {
                    PlayPickupSound(agent, item);
                }
                else if(objectReal != null)
                {
                    PlayPickupSound(objectReal, item);
                }
                StartCoroutine(JustPlayedPickupTimer());
            }

            if(agent != null && gc.multiplayerMode)
            {
                item.itemNetID = itemNetID;

                if(gc.serverPlayer && gc.loadComplete)
                {
                    agent.objectMult.AddItem(item, fromClientOrServer);
                }
                else if(!gc.serverPlayer && agent.localPlayer && gc.loadComplete && fromClientOrServer == 0)
                {
                    agent.objectMult.AddItem(item, fromClientOrServer);
                }
            }
            return true;
        }
		
        if(gc.mainGUI != null && gc.mainGUI.invInterface != null)
        {
            gc.mainGUI.invInterface.DirtySlots();
        }

		// Dropped weapons gain maxAmmo/1.5 or maxAmmo/3, clamped to maxAmmo; the flag ensures this
		// happens once per item. For example, maxAmmo 30 and count 10 give 30 with the stronger
		// trait and 20 with the weaker.
		if(item.canHaveExtraAmmo && agent != null)
		{
			if(agent.statusEffects.hasTrait("MoreAmmoInDroppedWeapons2"))
			{
				item.invItemCount = Mathf.Clamp(item.invItemCount + (int)(item.maxAmmo / 1.5f), 0, item.maxAmmo);
			}
			else if(agent.statusEffects.hasTrait("MoreAmmoInDroppedWeapons"))
			{
				item.invItemCount = Mathf.Clamp(item.invItemCount + (int)(item.maxAmmo / 3), 0, item.maxAmmo);
			}
			item.canHaveExtraAmmo = false;
		}
        
        bool addItemAtEmptySlot = false;
        bool addedItemToEmptySlot = false;

        // Merging is skipped in special inventories for items flagged nonStackableInShop.
        if(item.stackable || item.stackableContents)
        {
            if(!isSpecialInventory || !item.nonStackableInShop)
            {
                for(int i = 0; i < InvItemList.Count; i++)
                {
					if(InvItemList[i].invItemName == item.invItemName)
					{
						bool addedToStackable = false;
						int weaponCount = 0;
						int itemCount = 0;
						// Counts above maxAmmo on either side are remembered, so the weapon rule
						// below can keep them instead of clamping.
						if(InvItemList[i].invItemCount > InvItemList[i].maxAmmo)
						{
							weaponCount = InvItemList[i].invItemCount;
						}
						if(item.invItemCount > item.maxAmmo)
						{
							itemCount = item.invItemCount;
						}
						
						// Stackable items add counts and append chunks and sectors. Key, KeyCard
						// and SafeCombination also merge new contents without duplicates. A
						// toolbar position of 0..4 carries over.
						if(item.stackable)
						{
							InvItemList[i].invItemCount += item.invItemCount;
							for(int j = 0; j < item.chunks.Count; j++)
							{
								InvItemList[i].chunks.Add(item.chunks[j]);
							}
							for(int j = 0; j < item.sectors.Count; j++)
							{
								InvItemList[i].sectors.Add(item.sectors[j]);
							}
							
							if(item.invItemName == "Key" || item.invItemName == "KeyCard" || item.invItemName == "SafeCombination")
							{
								foreach(string content in item.contents)
								{
									if(!InvItemList[i].contents.Contains(content))
									{
										InvItemList[i].contents.Add(content);
									}
								}
							}
							
							if(item.autoSortToolbarSlot >= 0 && item.autoSortToolbarSlot <= 4)
							{
								InvItemList[i].autoSortToolbarSlot = item.autoSortToolbarSlot;
							}
							
							if(agent != null)
							{
								InvItemList[i].invInterface = agent.mainGUI.invInterface;
							}

							addedToStackable = true;
						}
						else if(item.stackableContents && item.contents[0] == InvItemList[i].contents[0])
						{
							InvItemList[i].invItemCount += item.invItemCount;
							for(int j = 0; j < item.chunks.Count; j++)
							{
								InvItemList[i].chunks.Add(item.chunks[j]);
							}
							for(int j = 0; j < item.sectors.Count; j++)
							{
								InvItemList[i].sectors.Add(item.sectors[j]);
							}
							
							if(item.autoSortToolbarSlot >= 0 && item.autoSortToolbarSlot <= 4)
							{
								InvItemList[i].autoSortToolbarSlot = item.autoSortToolbarSlot;
							}
							
							if(agent != null)
							{
								InvItemList[i].invInterface = agent.mainGUI.invInterface;
							}

							addedToStackable = true;
						}
						
						// For weapons, an existing over-max count wins unless the incoming count
						// is larger, and an incoming over-max count wins otherwise. Anything else
						// is clamped to maxAmmo and the contents are merged (WaterPistol
						// excepted). For example, 10 + 15 with maxAmmo 20 becomes 20.
						if(InvItemList[i].itemType == "WeaponProjectile" || InvItemList[i].itemType == "WeaponMelee")
						{
							if(weaponCount > 0 && itemCount < weaponCount)
							{
								InvItemList[i].invItemCount = weaponCount;
							}
							else if(itemCount > 0)
							{
								InvItemList[i].invItemCount = itemCount;
							}
							else 
							{
								if(InvItemList[i].invItemCount > InvItemList[i].maxAmmo)
								{
									InvItemList[i].invItemCount = InvItemList[i].maxAmmo;
								}
								
								if(InvItemList[i].invItemName != "WaterPistol")
								{
									foreach(string content in item.contents)
									{
										if(!InvItemList[i].contents.Contains(content))
										{
											InvItemList[i].contents.Add(content);
										}
									}
								}
							}
						}
						
						// A merge also counts as "added". NPCs outside special inventories
						// reconsider their equipment afterward.
						if(addedToStackable)
						{
							addedItemToEmptySlot = true;
							addItemAtEmptySlot = true;
							if(agent != null && agent.isPlayer == 0 && gc.loadComplete && !puttingBack && !CompareTag("SpecialInvDatabase"))
							{
								StartCoroutine(ChooseAfterPickup(InvItemList[i]));
							}
							if(showAnim)
							{
								StartCoroutine(EquipItemAnim(InvItemList[i]));
							}
							break;
						}
					}
				}
			}
        }
        
        // No merge happened, so the passed object itself is stored in the first empty slot, and
        // owner references are set. With autoSort it is mirrored into the first empty sorted slot.
        if(addItemAtEmptySlot == false && addedItemToEmptySlot == false)
        {
            for(int i = 0; i < InvItemList.Count; i++)
            {
                if(InvItemList[i].invItemName == null || InvItemList[i].invItemName == string.Empty)
                {
                    InvItemList[i] = item;
                    InvItemList[i].agent = agent;
					if(agent != null)
					{
						InvItemList[i].invInterface = agent.mainGUI.invInterface;
					}
                    InvItemList[i].database = this;

                    if(InvSlot.autoSort && invInterface != null)
                    {
                        for(int j = 0; j < InvItemList.Count; j++)
                        {
                            if(sortedItemList[j].invItemName == null || sortedItemList[j].invItemName == string.Empty)
                            {
                                sortedItemList[j] = item;
                                sortedItemList[j].agent = agent;
                                sortedItemList[j].database = this;
                                break;
                            }
                        }
                    }

                    addedItemToEmptySlot = true;
                    StartCoroutine(EquipItemAnim(item));
                    // On the server, container slots 0..2 publish the item's name on the networked
                    // chest fields.
                    if(gc.multiplayerMode && gc.serverPlayer && objectReal != null)
                    {
                        if(i == 0) { objectReal.ora.NetworkchestItem1 = item.invItemName; }
                        else if(i == 1) { objectReal.ora.NetworkchestItem2 = item.invItemName; }
                        else if(i == 2) { objectReal.ora.NetworkchestItem3 = item.invItemName; }
                    }
                    UpdateWeaponList();
                    // A newly stored item can be auto-equipped or moved to the toolbar, except
                    // when putting back or in a special inventory.
                    if(gc.loadComplete && !puttingBack && !CompareTag("SpecialInvDatabase"))
                    {
                        StartCoroutine(ChooseAfterPickup(InvItemList[i]));
                    }
                    MoneyCheck();
                    break;
                }
            }
        }
		
        // Money that landed is counted for end-of-level stats.
        if(addedItemToEmptySlot && item.invItemName == "Money")
        {
            AddToMoneyCount(item);
        }

        if(item.invItemName == "PropertyDeed")
        {
            hasPropertyDeed = true;
        }

		bool skipPickupSound = false;
		if(agent != null && agent.isDummy)
		{
			skipPickupSound = true;
		}
        // One pickup sound at most per 0.05 seconds. Dummy agents stay silent, and
        // dontPlayPickupSound2 is consumed here either way.
        if(addedItemToEmptySlot && gc.loadComplete && !justPlayedPickup && !skipPickupSound && !dontPlayPickupSound2)
        {
            if(agent != null)
            {
                PlayPickupSound(agent, item);
            }
            else if(objectReal != null)
            {
                PlayPickupSound(objectReal, item);
            }
            StartCoroutine(JustPlayedPickupTimer());
        }
        dontPlayPickupSound2 = false;

        // A count above 1 on a rechargeable item means it is still recharging, so its countdown
        // resumes.
        if(item.rechargeAmount > 0 && item.invItemCount > 1)
        {
            RechargeItem(item, false);
        }

        // The server always announces the addition once loaded. A client announces it only for its
        // local agent when fromClientOrServer is 0, so additions that arrived from the network are
        // not sent back.
        item.itemNetID = itemNetID;
        if(addedItemToEmptySlot && agent != null && gc.multiplayerMode)
		{
            if(gc.serverPlayer && gc.loadComplete)
			{
				agent.objectMult.AddItem(item, fromClientOrServer);
			}
            else if(!gc.serverPlayer && agent.localPlayer && gc.loadComplete && fromClientOrServer == 0)
			{
                agent.objectMult.AddItem(item, fromClientOrServer);
			}
		}
		
        return addedItemToEmptySlot;
    }

	/// <summary>
	/// Keeps justPlayedPickup true for 0.05 seconds. Overlapping calls simply restart the wait.
	/// </summary>
	IEnumerator JustPlayedPickupTimer()
	{
		justPlayedPickup = true;
		yield return new WaitForSeconds(0.05f);
		justPlayedPickup = false;
	}

    public bool hasEmptySlotForItem(InvItem item)
    {
        return hasEmptySlotForItem(item, null);
    }

    /// <summary>
    /// Answers whether the item could be added. It checks for a same-name stack (matching the first
    /// content for stackableContents items), then any empty slot, then the quest-item overflow,
    /// then whether replacingItem is single, charged, a weapon or armor. A null item gives false.
    /// </summary>
    public bool hasEmptySlotForItem(InvItem item, InvItem replacingItem)
    {
        bool stackedItem = false;
        bool hasNewSlot = false;
		
        if(item == null)
        {
            return false;
        }

        if(InvItemList != null)
        {
            if(item.stackable)
            {
                for(int i = 0; i < InvItemList.Count; i++)
                {
                    if(InvItemList[i].invItemName == item.invItemName)
                    {
                        stackedItem = true;
                        hasNewSlot = true;
                        break;
                    }
                }
            }
			if(item.stackableContents)
			{
				for(int i = 0; i < InvItemList.Count; i++)
				{
					if(InvItemList[i].invItemName == item.invItemName && InvItemList[i].contents[0] == item.contents[0])
					{
						stackedItem = true;
						hasNewSlot = true;
						break;
					}
				}
			}
			
            if(!stackedItem)
            {
                for(int i = 0; i < InvItemList.Count; i++)
                {
                    if(InvItemList[i].invItemName == null || InvItemList[i].invItemName == string.Empty)
                    {
                        hasNewSlot = true;
                        break;
                    }
                }
            }
			
			// A query with a side effect: Money that would fit is counted through AddToMoneyCount.
			// The addedToMoneyCount flag there stops a later add from counting it twice.
			if(hasNewSlot && item.invItemName == "Money")
			{
				AddToMoneyCount(item);
			}
        }

        if(!hasNewSlot)
        {
            hasNewSlot = QuestItemCheck(item.invItemName);
        }
        
        if(!hasNewSlot && replacingItem != null)
        {
            if(replacingItem.invItemCount == 1 || replacingItem.hasCharges || replacingItem.itemType == "WeaponProjectile" ||
			replacingItem.itemType == "WeaponMelee" || replacingItem.isArmor || replacingItem.isArmorHead)
            {
                hasNewSlot = true;
            }
        }

        return hasNewSlot;
    }
	
	/// <summary>
	/// True when a main quest without a quest giver targets this item name, unless it is a
	/// FindBombs or MayorQuest quest. Such items bypass full-inventory checks through tempSlot.
	/// </summary>
	public bool QuestItemCheck(string itemName)
	{
		for(int i = 0; i < gc.quests.mainQuestList.Count; i++)
		{
			Quest quest = gc.quests.mainQuestList[i];
            if(!quest.hasQuestGiver && quest.questTargetName1 == itemName 
            && quest.questType != "FindBombs" && quest.questType != "MayorQuest")
			{
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// True at the first slot with no name.
    /// </summary>
    public bool hasEmptySlot()
    {
        for(int i = 0; i < InvItemList.Count; i++)
        {
            if(InvItemList[i].invItemName == null || InvItemList[i].invItemName == string.Empty)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when at least numSlots slots are empty, so hasEmptySlots(0) is always true.
    /// </summary>
    public bool hasEmptySlots(int numSlots)
    {
        int availableSlots = 0;
        for(int i = 0; i < InvItemList.Count; i++)
        {
            if(InvItemList[i].invItemName == null || InvItemList[i].invItemName == string.Empty)
            {
                availableSlots++;
            }
        }

        if(availableSlots < numSlots)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// True when no slot has a name. An empty list also counts as empty.
    /// </summary>
    public bool isEmpty()
    {
        for(int i = 0; i < InvItemList.Count; i++)
        {
            if(InvItemList[i].invItemName != null && InvItemList[i].invItemName != string.Empty)
            {
                return false;
            }
        }

        return true;
    }
    
    public Item DropItem(int slotNum)
    {
        return DropItem(slotNum, false);
    }

    /// <summary>
    /// Drops whatever sits in the given slot through the InvItem overload, with no teleport target.
    /// </summary>
    public Item DropItem(int slotNum, bool actionsAfterDrop)
    {
        return DropItem(InvItemList[slotNum]);
    }
    
    public Item DropItem(InvItem item)
    {
        return DropItem(item, false, Vector2.zero);
    }
    
    public Item DropItem(InvItem item, bool actionsAfterDrop)
    {
        return DropItem(item, actionsAfterDrop, Vector2.zero);
    }
    
    /// <summary>
    /// Removes an item and puts it in the world. The server spawns it; a client asks objectMult to
    /// do so. A local player can only drop names that HasItem finds, which returns null otherwise.
    /// </summary>
    public Item DropItem(InvItem item, bool actionsAfterDrop, Vector2 teleportingItemLocation)
    {
        if(agent.localPlayer && !HasItem(item.invItemName))
        {
            return null;
        }
        
        Debug.Log("DropItem: " + item.invItemName);
        // Unequipping first keeps the equipped fields from pointing at an item that is about to
        // leave.
        if(item.equipped && item.isWeapon)
        {
            UnequipWeapon();
        }
        if(item.equipped && item.isArmor)
        {
            UnequipArmor();
        }
        if(item.equipped && item.isArmorHead)
        {
            UnequipArmorHead();
        }

        // Dropping the cardboard box the agent is hiding under ends the hiding.
        if(agent.underBox && item.invItemName == "CardboardBox")
        {
            agent.statusEffects.ExitBox(false);
        }

        Item newItem = null;
        if(gc.serverPlayer)
        {
			Vector2 startPos = (Vector2)tr.position;
			// Vector2.zero doubles as "no teleport target".
			if(teleportingItemLocation != Vector2.zero)
			{
				startPos = teleportingItemLocation;
			}

            // A small random offset of 0..0.08 on x and y keeps successive drops from stacking
            // exactly. Z comes from the holder.
            Vector3 newLoc = new Vector3(startPos.x + Random.Range(0.0f, 0.08f), 
                                         startPos.y + Random.Range(0.0f, 0.08f),
                                         tr.position.z);
            newItem = gc.spawnerMain.SpawnItem(newLoc, item, actionsAfterDrop, GetComponent<Agent>());
            // Unless actionsAfterDrop is set, the item can be picked up straight away.
            if(!actionsAfterDrop)
            {
                newItem.SetCantPickUp(false);
            }
			// Teleported drops get a particle burst and a spawn sound one frame later.
			if(teleportingItemLocation != Vector2.zero)
			{
				StartCoroutine(PlaySpawnSoundLate(newItem));
				gc.spawnerMain.SpawnParticleEffect("Spawn", newLoc, 0);
			}
        }
        else 
        {
            agent.objectMult.DropItem(item, 0, actionsAfterDrop, teleportingItemLocation);
        }
        
        item.autoSortToolbarSlot = -1;
        // Toolbar position is cleared. droppingItem true skips the multiplayer destroy message,
        // since the drop itself was already sent.
        DestroyItem(item, false, true);
        MoneyCheck();
        
        if(gc.serverPlayer && newItem.owner != null && newItem.owner.isPlayer > 0 && newItem.owner.localPlayer)
        {
            newItem.owner.mainGUI.invInterface.justPressedAttackOnInterface = true;
        }
        if(gc.serverPlayer && teleportingItemLocation == Vector2.zero)
        {
            gc.audioHandler.Play(agent, "DropItem");
        }
        
        // A CopBot accosting this agent has its security beams notified of the drop.
        if(agent.copBotAccosting != -1 && teleportingItemLocation == Vector2.zero)
        {
            for(int i = 0; i < gc.agentList.Count; i++)
            {
                if(gc.agentList[i].agentID == agent.copBotAccosting)
                {
                    gc.agentList[i].agentSecurityBeams.DroppedItem(item, agent);
                }
            }
        }

        // Compared by name, so dropping any item with the equipped weapon's name returns the agent
        // to fist.
        if(equippedWeapon != null && item.invItemName == equippedWeapon.invItemName)
        {
            EquipWeapon(fist);
        }

        return newItem;
    }
    
    /// <summary>
    /// Waits one frame before playing the spawn sound on the new item.
    /// </summary>
    IEnumerator PlaySpawnSoundLate(Item newItem)
    {
        yield return null;
        gc.audioHandler.Play(newItem, "Spawn");
    }
    
    public Item DropItemAmount(InvItem item, int amount)
    {
        return DropItemAmount(item, amount, false, Vector2.zero);
    }

    public Item DropItemAmount(InvItem item, int amount, bool actionsAfterDrop)
    {
        return DropItemAmount(item, amount, actionsAfterDrop, Vector2.zero);
    }

    /// <summary>
    /// Drops part of a stack. The server spawns the item and then gives the world Item a fresh
    /// InvItem with count 1; its contents field references the same list as the source. amount is
    /// then subtracted from the source, destroying it at 0.
    /// </summary>
    public Item DropItemAmount(InvItem item, int amount, bool actionsAfterDrop, Vector2 teleportingItemLocation)
    {
        Item newItem = null;
        if(gc.serverPlayer)
        {
			Vector2 startPos = (Vector2)tr.position;
			if(teleportingItemLocation != Vector2.zero)
			{
				startPos = teleportingItemLocation;
			}

            Vector3 newLoc = new Vector3(startPos.x + Random.Range(0.0f, 0.08f), 
                                         startPos.y + Random.Range(0.0f, 0.08f),
                                         tr.position.z);
            newItem = gc.spawnerMain.SpawnItem(newLoc, item, actionsAfterDrop, GetComponent<Agent>());
            if(!actionsAfterDrop)
            {
                newItem.SetCantPickUp(false);
            }
			
            InvItem newInvItem = new InvItem();
            newInvItem.invItemName = item.invItemName;
            newInvItem.invItemCount = 1;
            newInvItem.contents = item.contents;
            newInvItem.itemType = item.itemType;
            newInvItem.isWeapon = item.isWeapon;
            newInvItem.autoSortToolbarSlot = -1;
            newInvItem.SetupDetails(true);
			
            newItem.invItem = newInvItem;
        }
        else 
        {
            agent.objectMult.DropItem(item, amount, actionsAfterDrop, teleportingItemLocation);
        }

        SubtractFromItemCount(item, amount);
        if(gc.serverPlayer && newItem.owner != null && newItem.owner.isPlayer > 0 && newItem.owner.localPlayer)
        {
            newItem.owner.mainGUI.invInterface.justPressedAttackOnInterface = true;
        }
        if(gc.serverPlayer && teleportingItemLocation == Vector2.zero)
        {
            gc.audioHandler.Play(agent, "DropItem");
        }
        
        return newItem;
    }
    
	/// <summary>
	/// Spawns an item that was never in the slots (the overflow path of AddItemOrDrop), owned by
	/// this agent; nothing is removed. Clients route it through objectMult and return null.
	/// </summary>
	public Item DropNewItem(InvItem item)
	{
        Item newItem = null;
        if(gc.serverPlayer)
        {
            Vector3 newLoc = new Vector3(tr.position.x + Random.Range(0.0f, 0.08f), 
                                         tr.position.y + Random.Range(0.0f, 0.08f),
                                         tr.position.z);
			newItem = gc.spawnerMain.SpawnItem(newLoc, item);
			newItem.owner = GetComponent<Agent>();
            newItem.SetCantPickUp(false);
        }
        else 
        {
            agent.objectMult.DropItem(item, 0, false, Vector2.zero);
        }

		item.autoSortToolbarSlot = -1;
        
        if(gc.serverPlayer && newItem.owner != null && newItem.owner.isPlayer > 0 && newItem.owner.localPlayer)
        {
            newItem.owner.mainGUI.invInterface.justPressedAttackOnInterface = true;
        }
		return newItem;
	}
    
    public void DropItemAtStart(Item myItem)
    {
        StartCoroutine(DropItemAtStart2(myItem));
    }
    
    /// <summary>
    /// Waits for loadCompleteEarly, then moves the spawned item onto the agent.
    /// </summary>
    IEnumerator DropItemAtStart2(Item myItem)
    {
        while(!gc.loadCompleteEarly)
        {
            yield return null;
        }
        myItem.tr.position = agent.tr.position;
    }
    
    /// <summary>
    /// Hands an item to otherAgent. Clients forward the give to objectMult and still update their
    /// own copy. Only the server creates the item in the receiver, so newItem stays null on
    /// clients.
    /// </summary>
    public void GiveItem(InvItem myItem, Agent otherAgent)
	{
        if(!gc.serverPlayer)
        {
            agent.objectMult.GiveItem(myItem, otherAgent);
        }
        
        InvItem newItem = null;
        
		if(myItem.equipped && myItem.isWeapon)
		{
		    UnequipWeapon();
		}
		if(myItem.equipped && myItem.isArmor)
		{
		    UnequipArmor();
		}
		if(myItem.equipped && myItem.isArmorHead)
		{
		    UnequipArmorHead();
		}
        if(agent.underBox && myItem.invItemName == "CardboardBox")
        {
            agent.statusEffects.ExitBox(false);
        }

		// Handing over a Syringe identifies its contents for the giver.
		if(myItem.invItemName == "Syringe")
		{
			agent.statusEffects.IdentifySyringe(myItem.contents[0]);
		}
        // A Cocktail given to anyone who isn't this agent's employee is consumed by the receiver:
        // the server applies its effect. One unit leaves and the inventory closes.
        if(myItem.invItemName == "Cocktail" && otherAgent.employer != agent)
        {
            if(gc.serverPlayer)
            {
                myItem.addStatusEffectFromContents(otherAgent, agent);
                gc.audioHandler.Play(otherAgent, "UseDrink");
            }
            
            agent.statusEffects.IdentifySyringe(myItem.contents[0]);
            
            SubtractFromItemCount(myItem, 1);
            agent.mainGUI.HideInventory();
        }
        else 
        {
            // Plain stackables (not weapons, armor or charged items) pass one unit, as a fresh
            // item built from the giver's contents, chunks and sectors. Everything else moves
            // whole and the giver's copy is destroyed.
            if(myItem.itemType != "WeaponProjectile" && myItem.itemType != "WeaponMelee" && 
               !myItem.isArmor && !myItem.isArmorHead && !myItem.hasCharges && 
            (myItem.stackable || myItem.stackableContents))
            {
                if(gc.serverPlayer)
                {
                    newItem = otherAgent.inventory.AddItem(myItem.invItemName, 1, myItem.contents, myItem.chunks, 
                    myItem.sectors, -1, true, false, 0, myItem.itemNetID, false, string.Empty, false, 0, false, 0, 0, -1, false);
                }
                if(newItem != null)
                {
                    newItem.autoSortToolbarSlot = -1;
                }
                SubtractFromItemCount(myItem, 1);
            }
            else 
            {
                if(gc.serverPlayer)
                {
                    newItem = otherAgent.inventory.AddItem(myItem);
                }
                DestroyItem(myItem);
            }
        }

        MoneyCheck();
		// Followers react on the server. A different weapon or armor makes them choose again, and
		// Food or Consumable is used right away. Otherwise a pickup sound plays unless an
		// EquipWeapon or EquipArmor clip started this tick.
		if(otherAgent.employer == agent || otherAgent.previousEmployer == agent || otherAgent.formerEmployer == agent)
		{
            if(gc.serverPlayer)
            {
                bool dontPlayPickupSounds = true;
                if(myItem.isWeapon && myItem.invItemName != otherAgent.inventory.equippedWeapon.invItemName)
                {
                    otherAgent.inventory.ChooseWeapon();
                }
                else if(myItem.isArmor && myItem.invItemName != otherAgent.inventory.equippedArmor.invItemName)
                {
                    otherAgent.inventory.ChooseArmor();
                }
                else if(myItem.isArmorHead && myItem.invItemName != otherAgent.inventory.equippedArmorHead.invItemName)
                {
                    otherAgent.inventory.ChooseArmorHead();
                }
                else if(myItem.itemType == "Food" || myItem.itemType == "Consumable")
                {
                    newItem.UseItem();
                }
                else 
                {
					for(int i = 0; i < gc.soundHelperList.Count; i++)
					{
						if((gc.soundHelperList[i].clipName == "EquipWeapon" || gc.soundHelperList[i].clipName == "EquipArmor") && gc.soundHelperList[i].clipTicks == 0)
						{
							dontPlayPickupSounds = false;
						}
					}
					
					if(dontPlayPickupSounds && !justPlayedPickup)
					{
						PlayPickupSound(agent, myItem);
						StartCoroutine(JustPlayedPickupTimer());
					}
				}
				
				if(dontPlayPickupSounds)
				{
                	PlayPickupSound(agent, myItem);
				}
            }
		}
	}

    public void SubtractFromItemCount(int slotNum, int amount)
    {
        SubtractFromItemCount(slotNum, amount, true);
    }

    /// <summary>
    /// Removes amount from a slot. At a count below 1 the item is unequipped (weapons also run
    /// SpecificWeaponsOut), box hiding ends, and the slot is destroyed. toolbarMove defaults to
    /// true so the toolbar refills. Errors while unequipping are logged and the slot is destroyed
    /// anyway.
    /// </summary>
    public void SubtractFromItemCount(int slotNum, int amount, bool toolbarMove)
    {
        gc.mainGUI.invInterface.DirtySlots();
        InvItemList[slotNum].invItemCount = InvItemList[slotNum].invItemCount - amount;
        if(InvItemList[slotNum].invItemCount < 1)
        {
            try
            {
                if(InvItemList[slotNum].equipped && InvItemList[slotNum].isWeapon)
                {
                    UnequipWeapon();
                    SpecificWeaponsOut(InvItemList[slotNum]);
                }
                if(InvItemList[slotNum].equipped && InvItemList[slotNum].isArmor)
                {
                    UnequipArmor();
                }
                if(InvItemList[slotNum].equipped && InvItemList[slotNum].isArmorHead)
                {
                    UnequipArmorHead();
                }

                if(agent.underBox && InvItemList[slotNum].invItemName == "CardboardBox")
                {
                    agent.statusEffects.ExitBox(false);
                }
            }
            catch
            {
                Debug.LogError("Error in SubtractFromItemCount 1: " + InvItemList[slotNum].invItemName);
            }
            DestroyItem(slotNum, toolbarMove);
            MoneyCheck();
        }
    }
    
    public void SubtractFromItemCount(InvItem invItem, int amount)
    {
        SubtractFromItemCount(invItem, amount, true);
    }

    /// <summary>
    /// Same as the slot version, but it finds the item through DestroyItem's reference search, and
    /// a null item is ignored.
    /// </summary>
    public void SubtractFromItemCount(InvItem invItem, int amount, bool toolbarMove)
    {
        if(invItem != null)
        {
            gc.mainGUI.invInterface.DirtySlots();

            invItem.invItemCount = invItem.invItemCount - amount;
            // An equipped WaterPistol is unequipped and emptied on any subtraction, even if units
            // remain.
            if(invItem.equipped && invItem.invItemName == "WaterPistol")
            {
                UnequipWeapon();
                SpecificWeaponsOut(invItem);
            }
            
            if(invItem.invItemCount < 1)
            {
                try
                {
                    if(invItem.equipped && invItem.isWeapon)
                    {
                        UnequipWeapon();
                    }
                    if(invItem.equipped && invItem.isArmor)
                    {
                        UnequipArmor();
                    }
                    if(invItem.equipped && invItem.isArmorHead)
                    {
                        UnequipArmorHead();
                    }

                    if(agent != null && agent.underBox && invItem.invItemName == "CardboardBox")
                    {
                        agent.statusEffects.ExitBox(false);
                    }
                }
                catch
                {
                    Debug.LogError("Error in SubtractFromItemCount 2: " + invItem.invItemName);
                }
                DestroyItem(invItem, toolbarMove);
                MoneyCheck();
            }
        }
    }
    
    /// <summary>
    /// Side effects of a weapon running out. A WaterPistol becomes a non-weapon "Combine" item with
    /// no contents. For FireExtinguisher and WaterCannon, this agent's relationship to each object
    /// agent with fire (its own or on its ObjectReal) is reset to Neutral with hate 0.
    /// </summary>
    public void SpecificWeaponsOut(InvItem myItem)
    {
        switch (myItem.invItemName) {
            case "WaterPistol":
                myItem.contents.Clear();
                myItem.itemType = "Combine";
                myItem.isWeapon = false;
                break;
            case "FireExtinguisher":
                for(int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent otherAgent = gc.agentList[i];
                    if(otherAgent.objectAgent)
                    {
                        bool putOutFire = false;
                        if(otherAgent.hasObjectAgentFire)
						{
							putOutFire = true;
						}
						else if(otherAgent.assignedObjectReal.ora.onFire)
						{
							putOutFire = true;
						}
						if(putOutFire)
						{
							agent.relationships.SetRel(otherAgent, "Neutral");
							agent.relationships.SetRelHate(otherAgent, 0);
						}
                    }
                }
                break;
            case "WaterCannon":
                for(int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent otherAgent = gc.agentList[i];
                    if(otherAgent.objectAgent)
                    {
                        bool putOutFire = false;
                        if(otherAgent.hasObjectAgentFire)
						{
							putOutFire = true;
						}
						else if(otherAgent.assignedObjectReal.ora.onFire)
						{
							putOutFire = true;
						}
						if(putOutFire)
						{
							agent.relationships.SetRel(otherAgent, "Neutral");
							agent.relationships.SetRelHate(otherAgent, 0);
						}
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Chooses what stealingAgent takes and returns null when nothing qualifies. Player thieves
    /// prefer, in order: a quest item, then MayorBadge, SafeCombination, Key, and equipped head
    /// armor. Otherwise a random pick is made from the rest, with Money removed whenever anything
    /// else is available. NPC thieves never take the priority items.
    /// </summary>
    public InvItem StealItem(Agent stealingAgent)
    {
        InvItem newItem = null;
        
        List<InvItem> availableItems = new List<InvItem>();
        string realItem = null;
        
        bool priority1 = false;
        bool priority2 = false;
        bool priority3 = false;
        bool priority4 = false;

        foreach(InvItem item in InvItemList)
        {
            // Skipped outright: WaterPistol, an NPC's weapons and armor (or a player's equipped
            // ones), exclusive or undroppable items, and thief-proof items when an NPC robs a
            // player.
            if(item.invItemName == "WaterPistol") { }
            else if(item.isWeapon && (agent.isPlayer == 0 || item.equipped)) { }
			else if((item.isArmor || item.invItemName == "SlaveHelmet") && (agent.isPlayer == 0 || item.equipped) && item.invItemName != "MayorBadge") { }
            else if(item.CharacterExclusiveSpecificCharacter(agent) || item.CantDrop(agent)) { }
            else if(agent.isPlayer != 0 && stealingAgent.isPlayer == 0 && item.thiefCantSteal) { }
            else if(item.invItemName == "MayorBadge")
            {
                if(stealingAgent.isPlayer != 0)
                {
                    priority4 = true;
                }
            }
            else if(item.questItem)
            {
                if(stealingAgent.isPlayer != 0)
                {
                    realItem = item.invItemName;
                }
            }
            else if(item.invItemName == "SafeCombination")
            {
                if(stealingAgent.isPlayer != 0)
                {
                    priority1 = true;
                }
            }
            else if(item.invItemName == "Key")
            {
                if(stealingAgent.isPlayer != 0)
                {
                    priority2 = true;
                }
            }
			else if(item.isArmorHead && item.equipped && item.invItemName != "SlaveHelmet")
			{
				if(stealingAgent.isPlayer != 0)
                {
                    priority3 = true;
                }
			}
            else if(item.invItemName != string.Empty && item.invItemName != null)
            {
                availableItems.Add(item);
            }
        }
        
        if(realItem != null)
        {
            newItem = FindItem(realItem);
        }
        else if(priority4)
        {
            newItem = FindItem("MayorBadge");
        }
        else if(priority1)
        {
            newItem = FindItem("SafeCombination");
        }
        else if(priority2)
        {
            newItem = FindItem("Key");
        }
		else if(priority3)
		{
			newItem = equippedArmorHead;
		}
        else if(availableItems.Count > 0)
        {
            if(availableItems.Count > 1)
            {
                foreach(InvItem availItem in availableItems)
                {
                    if(availItem.invItemName == "Money")
                    {
                        availableItems.Remove(availItem);
                        break;
                    }
                }
            }
            // FindItem returns the first slot with that name, which can differ from the picked
            // object when names repeat.
            string digItem = availableItems[Random.Range(0, availableItems.Count)].invItemName;
            newItem = FindItem(digItem);
        }
        
        return newItem;
    }

	/// <summary>
	/// Wears down equipped body ("Normal") or head ("Head") armor; armorType must be one of these.
	/// At 0, fixable armor is unequipped but kept at count 0, and other armor is destroyed. Break
	/// effects play, and a replacement is chosen.
	/// </summary>
	public void DepleteArmor(string armorType, int amount)
    {
		InvItem armorAboutToDisappear = null;
		
		if(armorType == "Normal")
        {
            armorAboutToDisappear = equippedArmor;
        }
        else if(armorType == "Head")
        {
			armorAboutToDisappear = equippedArmorHead;
		}
		
		gc.mainGUI.invInterface.DirtySlots();
		armorAboutToDisappear.invItemCount -= amount;
		
        if(armorAboutToDisappear.invItemCount <= 0)
        {
            string armorNameForSwap = armorAboutToDisappear.invItemName;
            armorAboutToDisappear.invItemCount = 0;

            if(armorType == "Normal")
            {
                if(armorAboutToDisappear.canFix)
                {
                    UnequipArmor();
                }
                else 
                {
                    DestroyItem(armorAboutToDisappear);
                }
            }
            else if(armorType == "Head")
            {
                if(armorAboutToDisappear.canFix)
                {
					UnequipArmorHead();
				}
                else 
                {
                    DestroyItem(armorAboutToDisappear);
                }
            }
            
			gc.audioHandler.Play(agent, "ArmorBreak");
			gc.spawnerMain.SpawnStatusText(agent, "OutOfArmor", armorAboutToDisappear.invItemName, "Item");
			
			// Clients also show the status text for their own player through objectMultPlayfield.
			if(!gc.serverPlayer && agent.isPlayer > 0)
			{
	            agent.objectMultPlayfield.SpawnStatusText("OutOfArmor", armorAboutToDisappear.invItemName, "Item", agent.objectNetID, string.Empty, string.Empty);
			}
            
            // Passing the broken piece's name makes ChooseArmor take the first slot with that name
            // before considering hierarchy.
            if(armorType == "Normal")
            {
                ChooseArmor(armorNameForSwap);
            }
            else if(armorType == "Head")
            {
				ChooseArmorHead(armorNameForSwap);
            }
        }
    }
    
    /// <summary>
    /// Wears down the equipped melee weapon once per attack (tracked by depletedDuringThisAttack).
    /// Fist, ChloroformHankie, StealingGlove and Handcuffs never wear, and nothing wears under
    /// InfiniteMeleeDurability.
    /// </summary>
    public void DepleteMelee(int amount)
    {
        if(gc.challenges.Contains("InfiniteMeleeDurability"))
        {
            return;
        }

        InvItem myMelee = null;
        myMelee = equippedWeapon;

        if(myMelee.invItemName != "Fist" && myMelee.invItemName != "ChloroformHankie" && myMelee.invItemName != "StealingGlove" && 
        myMelee.invItemName != "Handcuffs" && !agent.melee.depletedDuringThisAttack && myMelee.itemType == "WeaponMelee" && myMelee.invItemCount != 0)
        {
            // A client fighting an NPC locally forwards the depletion to the server through the
            // player's objectMult.
            if(!gc.serverPlayer && agent.isPlayer == 0 && agent.combat.clientBattle)
            {
                gc.playerAgent.objectMult.CallCmdDepleteMelee(agent.objectNetID, amount);
            }

			// Traits shrink the wear and the result is truncated. For example, 5 becomes 3 with
			// MeleeLastLonger and 1 with MeleeLastLonger2, and 1 becomes 0 with MeleeLastLonger2.
			float newAmt = amount;
            if(agent.statusEffects.hasTrait("MeleeLastLonger2"))
            {
				newAmt = newAmt * 0.3f;
            }
            else if(agent.statusEffects.hasTrait("MeleeLastLonger"))
            {
				newAmt = newAmt * 0.6f;
            }
			amount = (int)newAmt;

            gc.mainGUI.invInterface.DirtySlots();
            myMelee.invItemCount -= amount;
            
            agent.melee.depletedDuringThisAttack = true;
            agent.melee.depletedDuringThisAttackAmount = amount;
            
            // At 0 the weapon breaks: a sound and status text play, it is destroyed, and a new
            // weapon is chosen. The tutorial is also told.
            if(myMelee.invItemCount <= 0)
            {
                myMelee.invItemCount = 0;

                gc.audioHandler.Play(agent, "MeleeWeaponBreak");
                gc.spawnerMain.SpawnStatusText(agent, "OutOfAmmo", myMelee.invItemName, "Item");
                if(!gc.serverPlayer && agent.isPlayer > 0)
                {
                    agent.objectMultPlayfield.SpawnStatusText("OutOfAmmo", myMelee.invItemName, "Item", agent.objectNetID, string.Empty, string.Empty);
                }

                DestroyItem(myMelee);

                if(myMelee.canFix)
                {
                    ChooseWeapon();
                }
                else 
                {
                    ChooseWeapon();
                    DestroyItem(myMelee);
                }

                if(gc.levelType == "Tutorial")
                {
                    gc.tutorial.OutOfMelee();
                }
            }
        }
    }

    /// <summary>
    /// Starts a recharge once. A count above 1 means "recharging", with the count as remaining
    /// seconds, and 1 means ready. restartCount resets the count to rechargeAmount.
    /// </summary>
    public void RechargeItem(InvItem myItem, bool restartCount)
    {
        if(!myItem.rechargingItem)
        {
            myItem.rechargingItem = true;
            if(restartCount)
            {
                myItem.invItemCount = myItem.rechargeAmount;
            }

            StartCoroutine(RechargeItem2(myItem));
        }
    }
    
    /// <summary>
    /// Lowers the count by one each second while the agent is active and the item is still in the
    /// slots or being dragged. Inactive seconds don't count down. It stops at 1 with buff text and
    /// a sound; for example, rechargeAmount 5 is ready after 4 seconds.
    /// </summary>
    IEnumerator RechargeItem2(InvItem myItem)
    {
        do
        {
            if(myItem.invItemCount > 1)
            {
                yield return new WaitForSeconds(1.0f);
                if(!agent.dead && !agent.FellInHole() && !agent.teleporting && !agent.KnockedOut() && gc.loadComplete
                && !agent.finishedLevel && !agent.finishedLevelImmediate && !agent.finishedLevelRealMult && myItem.invItemCount > 1)
                {
                    if(InvItemList.Contains(myItem) || agent.mainGUI.invInterface.draggedInvItem == myItem)
                    {
                        gc.mainGUI.invInterface.DirtySlots();
                        myItem.invItemCount--;

                        if(myItem.invItemCount == 1)
                        {
                            agent.statusEffects.CreateBuffText("Recharged", agent.objectNetID);
                            gc.audioHandler.Play(agent, "Recharge");
                        }
                    }
                }
            }
        } while(myItem.invItemCount > 1 && (InvItemList.Contains(myItem) || agent.mainGUI.invInterface.draggedInvItem == myItem));
        myItem.rechargingItem = false;
    }

    /// <summary>
    /// Makes every recharging item ready at once. The countdown loop then sees count 1 and exits.
    /// </summary>
    public void RechargeItemsFully()
    {
        for(int i = 0; i < InvItemList.Count; i++)
        {
            InvItem inv = InvItemList[i];
            if(inv.rechargingItem)
            {
                inv.invItemCount = 1;
                inv.rechargingItem = false;
            }
        }
    }

    /// <summary>
    /// Waits for the melee animation to end, then chooses a weapon. Non-fixable weapons are also
    /// destroyed.
    /// </summary>
    public IEnumerator ChooseWeaponAfterMeleeAttack()
    {
        do
        {
            yield return null;
        } while (agent.melee.attackAnimPlaying);
        
        InvItem myMelee = equippedWeapon;
        if(myMelee.canFix)
        {
            ChooseWeapon();
        }
        else 
        {
            ChooseWeapon();
            DestroyItem(myMelee);
        }
    }
    
    /// <summary>
    /// Throws an item from the inventory. It is unequipped, spawned at the agent, aimed, and
    /// launched with collisions against the thrower ignored. With gamepadChanges, a single-unit
    /// copy is thrown and one unit is taken from the interface's thrownItem; otherwise the given
    /// object is spawned and nothing is subtracted here.
    /// </summary>
    public void ThrowItem(InvItem item, bool gamepadChanges)
    {
        if(item.equipped && item.isWeapon)
        {
            UnequipWeapon();
        }
        if(item.equipped && item.isArmor)
        {
            UnequipArmor();
        }
        if(item.equipped && item.isArmorHead)
        {
            UnequipArmorHead();
        }
        
        agent.agentHitboxScript.prevDir = "X";
        agent.agentHitboxScript.MustRefresh();

        Item newItem = null;
        if(gamepadChanges)
        {
            InvItem myItem = new InvItem();
            myItem.invItemName = item.invItemName;
            myItem.invItemCount = 1;
            myItem.contents = item.contents;
            myItem.itemType = item.itemType;
            myItem.isWeapon = item.isWeapon;
            myItem.autoSortToolbarSlot = -1;
            myItem.SetupDetails(true);
            SubtractFromItemCount(agent.mainGUI.invInterface.thrownItem, 1);
            newItem = gc.spawnerMain.SpawnItem(tr.position, myItem);
        }
        else 
        {
            newItem = gc.spawnerMain.SpawnItem(tr.position, item);
        }
        MoneyCheck();
        
        // The thrower references and canHitOwner false keep the item from hitting its owner.
        // Continuous collision detection is set on its body.
        newItem.owner = GetComponent<Agent>();
        newItem.thrower = newItem.owner;
        newItem.beingThrown = true;
        newItem.throwerReal = newItem.owner;
        newItem.canHitOwner = false;
		newItem.go.layer = 19;
        newItem.rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;

        Movement otherMove = newItem.GetComponent<Movement>();
        // Keyboard players (not in trackpad mode) aim at the mouse, other players aim at their
        // target, and NPCs aim at their opponent.
        if(agent.isPlayer > 0)
        {
            if(agent.controllerType == "Keyboard" && !gc.sessionDataBig.trackpadMode)
            {
                otherMove.RotateToMouse(agent.agentCamera.actualCamera);
            }
            else 
            {
                otherMove.RotateToObjectOffset(agent.target.gameObject);
            }
        }
        else 
        {
            otherMove.RotateToObject(agent.opponent.go);
        }
        
        float distance = 0;
        
        if(agent.controllerType == "Keyboard" && !gc.sessionDataBig.trackpadMode)
        {
            distance = otherMove.GetDistanceMouse(go, agent.agentCamera.actualCamera);
        }
        else 
        {
            distance = Vector2.Distance(tr.position, agent.targetImage.transform.position);
        }
        
        // Ignores collisions between the item and both of the thrower's colliders so it can leave
        // the thrower's position.
        Physics2D.IgnoreCollision(newItem.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(),
                                  GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), true);
        Physics2D.IgnoreCollision(newItem.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(),
                                  agent.tr.Find("AgentItemCollider").GetComponent<BoxCollider2D>().GetComponent<Collider2D>(), true);

        otherMove.Throw(distance);
        
        agent.melee.Throw();
        if(agent.isPlayer > 0)
        {
            agent.interactionHelper.justThrewItem = true;
        }

        // Thrown-weapon items also get ThrowAsWeapon.
        if(item.itemType == "WeaponThrown")
        {
            newItem.ThrowAsWeapon();
        }
	}
    
    /// <summary>
    /// Throws the equipped weapon or the special ability. On the server, it spawns the item
    /// (thrownItemName overrides which one), sets throw properties, aims and launches it. Each
    /// failure logs a "Safeguard" error, destroys any partial item, clears hoisting and returns to
    /// fist with null. Clients only update counts and return null.
    /// </summary>
    public Item ThrowWeapon(bool gamepadChanges, bool specialAbility, float clientDist, string thrownItemName)
    {
        InvItem item = null;
        bool throwItem = false;
        
        if(specialAbility)
        {
            item = equippedSpecialAbility;
        }
        else 
        {
            item = equippedWeapon;
        }
        
        if(gamepadChanges)
        {
            InvItem myItem = new InvItem();
            myItem.invItemName = item.invItemName;
            myItem.invItemCount = 1;
            myItem.contents = item.contents;
            myItem.itemType = item.itemType;
            myItem.isWeapon = item.isWeapon;
            myItem.autoSortToolbarSlot = -1;
            myItem.SetupDetails(true);
        }

        Item newItem = null;
        int throwDist = 0;
        if(gc.serverPlayer)
        {
            // A named thrown item is spawned fresh with count 1, and its own throwDistance
            // applies.
            if(thrownItemName != string.Empty)
            {
                InvItem thrownItem = new InvItem();
                thrownItem.invItemName = thrownItemName;
                thrownItem.invItemCount = 1;
				thrownItem.SetupDetails(true);
                
                try 
                {
                    newItem = gc.spawnerMain.SpawnItemWeapon(tr.position, thrownItem, agent.hoistingObject, GetComponent<Agent>());
					throwDist = thrownItem.throwDistance;
                }
                catch 
                {
                    Debug.LogError("ThrowWeapon Safeguard 3");
                    
                    EquipWeapon(fist, false);
                    return null;
                }
            }
            else 
            {
                // TossItem needs an object being hoisted; without one the throw aborts.
                if(item.invItemName == "TossItem" && agent.hoistingObject == null)
                {
                    Debug.LogError("ThrowWeapon Safeguard 1");
                    try 
                    {
                        if(newItem != null)
                        {
                            newItem.DestroyMe();
                        }
                    }
                    catch 
                    {
                    }
                    agent.isHoisting = false;
                    
                    EquipWeapon(fist, false);
                    return null;
                }
                
                try 
                {
                    newItem = gc.spawnerMain.SpawnItemWeapon(tr.position, item, agent.hoistingObject, GetComponent<Agent>());
					throwDist = item.throwDistance;
                }
                catch 
                {
                    Debug.LogError("ThrowWeapon Safeguard 4");
                    try 
                    {
                        if(newItem != null)
                        {
                            newItem.DestroyMe();
                        }
                    }
                    catch 
                    {
                    }
                    agent.hoistingObject = null;
                    agent.isHoisting = false;
                    
                    EquipWeapon(fist, false);
                    return null;
                }
            }
            
            try 
            {
                newItem.thrower = newItem.owner;
                newItem.beingThrown = true;
                newItem.throwerReal = newItem.owner;
                newItem.canHitOwner = false;
                newItem.go.layer = 19;
                newItem.rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
            }
            catch
            {
                Debug.LogError("ThrowWeapon Safeguard 5");
                try 
                {
                    if(newItem != null)
                    {
                        newItem.DestroyMe();
                    }
                }
                catch 
                {
                }
                agent.hoistingObject = null;
                agent.isHoisting = false;
                
                EquipWeapon(fist, false);
                return null;
            }
        }
		
        bool hasDestoyWeaponSound = false;
		bool throwingNoItem = false;
        bool usedExtraDist = false;
		
        // The last unit: an OutOfAmmo message shows, an arsonist NPC's Molotov marker is removed,
        // and the unit is subtracted, which destroys the item.
        if(item.invItemCount <= 1)
        {
            if(item.invItemName != "TossItem")
            {
                gc.spawnerMain.SpawnStatusText(agent, "OutOfAmmo", item.invItemName, "Item");
				if(gc.serverPlayer && agent.arsonist && item.invItemName == "MolotovCocktail" && agent.isPlayer == 0)
				{
					if(agent.nonQuestObjectMarker != null)
					{
						Destroy(agent.nonQuestObjectMarker.gameObject);
					}
					
					if(gc.multiplayerMode)
					{
                        gc.playerAgent.objectMult.CallRpcDestroyQuestMarker(agent.objectNetID);
					}
				}
                if(!gc.serverPlayer && agent.isPlayer > 0)
                {
                    agent.objectMultPlayfield.SpawnStatusText("OutOfAmmo", item.invItemName, "Item", agent.objectNetID, string.Empty, string.Empty);
                }
                hasDestoyWeaponSound = true;
                SubtractFromItemCount(item, 1);
                throwItem = true;
            }
            else 
            {
                try 
                {
					throwingNoItem = true;
                    hasDestoyWeaponSound = true;
                    if(gc.serverPlayer)
                    {
                        newItem.itemObject = agent.hoistingObject;
                        newItem.hasItemObject = true;
                        newItem.mouseable = false;
                    }
                    agent.hoistingObject = null;
                    agent.isHoisting = false;

                    agent.agentHitboxScript.heldItem2Renderer.sharedMaterial = gc.spawnerMain.itemsMaterial;
                    agent.agentHitboxScript.heldItem2.SetSprite(gc.spawnerMain.itemSprites, agent.melee.meleeSprite.GetSpriteIdByName(item.spriteName));

                    if(item.particleSystem != null && gc.serverPlayer)
                    {
                        Vector3 newVec = item.particleSystem.transform.localPosition;
                        item.particleSystem.transform.SetParent(newItem.transform);
                        item.particleSystem.transform.localPosition = newVec;
                        item.particleSystem.transform.localEulerAngles = Vector3.zero;
                    }
                }
                catch
                {
                    Debug.LogError("ThrowWeapon Safeguard 6");
                    try 
                    {
                        if(newItem != null)
                        {
                            newItem.DestroyMe();
                        }
                    }
                    catch 
                    {
                    }
                    agent.hoistingObject = null;
                    agent.isHoisting = false;
                    
                    EquipWeapon(fist, false);
                    return null;
                }
            }
        }
        else if(item.invItemName != "TossItem")
        {
            SubtractFromItemCount(item, 1);
            throwItem = true;
        }

        if(gc.serverPlayer)
        {
            float distance = 0;
            Movement otherMove = newItem.GetComponent<Movement>();
            // Remote players' throws on the server use their attackPosition and the distance the
            // client reported.
            if(agent.isPlayer > 0 && !agent.localPlayer)
            {
                otherMove.RotateToPositionOffsetTr(agent.melee.attackPosition);
                distance = clientDist;
            }
            else
            {
                if(agent.isPlayer > 0)
                {
                    if(agent.controllerType == "Keyboard" && !gc.sessionDataBig.trackpadMode)
                    {
                        otherMove.RotateToMouseTr(agent.agentCamera.actualCamera);
                    }
                    else 
                    {
                        // Gamepad players throw toward their target when attacking at it, or else
                        // along the gun angle minus 90 degrees.
                        if(agent.target.AttackTowardTarget())
                        {
                            newItem.transform.rotation = Quaternion.Euler(0, 0, agent.target.transform.eulerAngles.z);
                        }
                        else 
                        {
                            newItem.transform.rotation = Quaternion.Euler(0, 0, agent.gun.FindWeaponAngleGamepad() - 90);
                        }
                    }
                }
                else 
                {
                    otherMove.RotateToObjectOffsetTr(agent.opponent.go);
                }
                if(agent.controllerType == "Keyboard" && !gc.sessionDataBig.trackpadMode)
                {
                    distance = otherMove.GetDistanceMouse(go, agent.agentCamera.actualCamera);
                }
                else if(agent.isPlayer > 0)
                {
                    if(agent.target.AttackTowardTarget())
                    {
                        distance = Vector2.Distance(tr.position, agent.targetImage.transform.position);
                    }
                    else 
                    {
						distance = throwDist;
                    }
                }
                else if(agent.opponent != null)
                {
                    // NPCs throw 2 units past their opponent. With no opponent, they use the full
                    // throwDist.
                    distance = Vector2.Distance(agent.tr.position, agent.opponent.tr.position) + 2;
                }
                else 
                {
					distance = throwDist;
                }
            }

			// Clamped to throwDist, then 3 units are added for hoisted objects or throwExtraDist
			// items. For example, throwDist 8 with the mouse 12 away gives 8, then 11.
			if(distance > throwDist)
			{
				distance = throwDist;
			}
			if(throwingNoItem || item.throwExtraDist)
			{
				distance += 3;
				usedExtraDist = true;
			}
			
            Physics2D.IgnoreCollision(newItem.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(),
                                      GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), true);
            Physics2D.IgnoreCollision(newItem.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(),
                                      agent.tr.Find("AgentItemCollider").GetComponent<BoxCollider2D>().GetComponent<Collider2D>(), true);

			otherMove.Throw(distance);
        }
		
        agent.melee.Throw(throwItem, item);

		// Extra-distance throws run an aggro check with the thrown item's name.
		if(usedExtraDist)
		{
			string thrownWeaponName = thrownItemName;
			if(thrownWeaponName == string.Empty)
			{
				thrownWeaponName = item.invItemName;
			}
			agent.relationships.AggroCheck(false, "WeaponThrown", thrownWeaponName);
		}
		
        // After a hoisted throw, the previous weapon is re-equipped. If that would be TossItem
        // again, fist is used.
        if(throwingNoItem)
        {
            lastEquippedWeapon.equipped = false;
            EquipWeapon(lastEquippedWeapon, false);
            if(equippedWeapon.invItemName == "TossItem")
            {
                Debug.LogError("ThrowWeapon Safeguard 2");
                EquipWeapon(fist, false);
            }
        }
        
        return newItem;
    }
    
    public void DestroyItem(int slotNum)
    {
        DestroyItem(slotNum, true);
    }
    
    /// <summary>
    /// Empties a slot. It unequips, resets lastEquippedWeapon if it pointed at this item, ends box
    /// hiding, and clears agent flags for Key, SafeCombination, MayorBadge and PropertyDeed. The
    /// slot gets a new empty item, networked chest names are cleared, and the toolbar is refilled.
    /// </summary>
    public void DestroyItem(int slotNum, bool toolbarMove)
    {
        gc.mainGUI.invInterface.DirtySlots();
        InvItem item = InvItemList[slotNum];
        
        try
        {
            if(item.equipped && item.isWeapon)
            {
                UnequipWeapon();
            }
            if(item.equipped && item.isArmor)
            {
                UnequipArmor();
            }
            if(item.equipped && item.isArmorHead)
            {
                UnequipArmorHead();
            }

            // Without this reset, ThrowWeapon could re-equip an item that no longer exists.
            if(lastEquippedWeapon == item)
            {
                lastEquippedWeapon = fist;
                lastEquippedWeaponType = fist.itemType;
            }
        }
        catch
        {
            Debug.LogError("Error in DestroyItem 1");
        }
        
        if(agent != null && agent.underBox && item.invItemName == "CardboardBox")
        {
            agent.statusEffects.ExitBox(false);
        }
        
        if(item.invItemName == "Key")
        {
            agent.oma.hasKey = false;
        }
        if(item.invItemName == "SafeCombination")
        {
            agent.oma.hasSafeCombination = false;
        }
        if(item.invItemName == "MayorBadge")
        {
            agent.oma.hasMayorBadge = false;
        }
        if(item.invItemName == "PropertyDeed")
        {
            hasPropertyDeed = false;
        }
        
        InvItemList[slotNum] = new InvItem();
        UpdateWeaponList();
        if(gc.multiplayerMode && gc.serverPlayer && objectReal != null)
        {
            if(slotNum == 0) { objectReal.ora.NetworkchestItem1 = string.Empty; }
            else if(slotNum == 1) { objectReal.ora.NetworkchestItem2 = string.Empty; }
            else if(slotNum == 2) { objectReal.ora.NetworkchestItem3 = string.Empty; }
        }

        // When a toolbar slot empties, the first bag item that goesInToolbar moves up into the
        // toolbar.
        if(toolbarMove && slotNum >= playerInvSlots && slotNum < (playerInvSlots + toolbarSlots))
        {
            for(int i = 0; i < playerInvSlots; i++)
            {
                if(InvItemList[i].goesInToolbar)
                {
                    MoveItemToToolbar(i);
                    break;
                }
            }
        }

        MoneyCheck();
    }
    
    public void DestroyItem(InvItem item)
    {
        DestroyItem(item, true, false);
    }
    
    public void DestroyItem(InvItem item, bool toolbarMove)
    {
        DestroyItem(item, toolbarMove, false);
    }
    
    /// <summary>
    /// Destroys a specific object. The slot is found by reference (first match), and tempSlot is
    /// cleared if it holds the object. The object is also removed from failsafeItemList, and agents
    /// in multiplayer send a destroy message unless droppingItem is set.
    /// </summary>
    public void DestroyItem(InvItem item, bool toolbarMove, bool droppingItem)
    {
        gc.mainGUI.invInterface.DirtySlots();
        if(item == null)
        {
            return;
        }

        try
        {
            if(item.equipped && item.isWeapon)
            {
                UnequipWeapon();
            }
            if(item.equipped && item.isArmor)
            {
                UnequipArmor();
            }
            if(item.equipped && item.isArmorHead)
            {
                UnequipArmorHead();
            }

            if(lastEquippedWeapon == item)
            {
                lastEquippedWeapon = fist;
                lastEquippedWeaponType = fist.itemType;
            }
        }
        catch
        {
            Debug.LogError("Error in DestroyItem 2");
        }
        
        if(agent != null && agent.underBox && item.invItemName == "CardboardBox")
        {
            agent.statusEffects.ExitBox(false);
        }
        
        if(item.invItemName == "Key" && agent != null)
        {
            agent.oma.hasKey = false;
        }
        if(item.invItemName == "SafeCombination" && agent != null)
        {
            agent.oma.hasSafeCombination = false;
        }
        if(item.invItemName == "MayorBadge" && agent != null)
        {
            agent.oma.hasMayorBadge = false;
        }
        // Losing a quest item clears the agent's networked quest flag.
        if(item.questItem && agent != null)
        {
            agent.oma.hasQuestItem = false;
        }

        if(item.invItemName == "PropertyDeed")
        {
            hasPropertyDeed = false;
        }
        
        int slotNum = 0;
        bool isTempSlot = false;
        for(int i = 0; i < InvItemList.Count; i++)
        {
            if(InvItemList[i] == item)
            {
                InvItemList[i] = new InvItem();
                UpdateWeaponList();
                
                slotNum = i;
                break;
            }
        }
        if(tempSlot == item)
        {
            tempSlot = new InvItem();
            isTempSlot = true;
        }

        // For autoSort players, the toolbar refill below scans sortedItemList instead.
        List<InvItem> invItemList = null;
        if(agent != null)
        {
            if(InvSlot.autoSort && agent.isPlayer > 0)
            {
                invItemList = sortedItemList;
            }
            else 
            {
                invItemList = InvItemList;
            }
        }
        else 
        {
            invItemList = InvItemList;
        }
        
        if(gc.multiplayerMode && gc.serverPlayer && objectReal != null)
        {
            if(slotNum == 0) { objectReal.ora.NetworkchestItem1 = string.Empty; }
            else if(slotNum == 1) { objectReal.ora.NetworkchestItem2 = string.Empty; }
            else if(slotNum == 2) { objectReal.ora.NetworkchestItem3 = string.Empty; }
        }
		
        if(toolbarMove && !isTempSlot && slotNum >= playerInvSlots && slotNum < (playerInvSlots + toolbarSlots))
        {
            for(int i = 0; i < playerInvSlots; i++)
            {
                if(invItemList[i].goesInToolbar)
                {
                    MoveItemToToolbar(i);
                    break;
                }
            }
        }

        MoneyCheck();

        if(gc.multiplayerMode && !droppingItem && CompareTag("Agent"))
        {
            agent.objectMult.DestroyInvItem(item);
        }

        failsafeItemList.Remove(item);
    }
    
    /// <summary>
    /// Empties every slot without unequipping or flag updates, and clears the failsafe list.
    /// </summary>
    public void DestroyAllItems()
    {
        for(int i = 0; i < InvItemList.Count; i++)
        {
            InvItemList[i] = new InvItem();
            UpdateWeaponList();
        }

        failsafeItemList.Clear();
    }
    
    /// <summary>
    /// Stores the given object in a slot, overwriting whatever was there, without unequipping or
    /// updating money.
    /// </summary>
    public void ReplaceItem(InvItem item, int slotNum)
    {
        gc.mainGUI.invInterface.DirtySlots();
        InvItemList[slotNum] = item;
        InvItemList[slotNum].agent = agent;
        InvItemList[slotNum].database = this;
    }

    /// <summary>
    /// Adds a (usually negative) change and destroys the item once it reaches 0 or below.
    /// </summary>
    public void ChangeItemCount(InvItem item, int countChange)
    {
        item.invItemCount += countChange;
        if(item.invItemCount <= 0)
        {
            DestroyItem(item);
        }
    }
	
	public void EquipWeapon(InvItem item)
	{
        EquipWeapon(item, true);
	}

    /// <summary>
    /// Equips a weapon, with null meaning fist. It needs DetermineIfCanUseWeapon, the item not
    /// already equipped, and a count above 0. The current weapon is unequipped without a network
    /// message, since EquipItem follows. Refusals give dialogue and a CantDo sound to local
    /// players.
    /// </summary>
    public void EquipWeapon(InvItem item, bool sfx)
    {
        if(gc.mainGUI.invInterface != null)
        {
            gc.mainGUI.invInterface.DirtySlots();
        }

        if(item == null)
        {
            item = fist;
        }
        
        if(item.invItemName == "Fist")
        {
            bool dontPlaySfx = true;
            for(int i = 0; i < gc.soundHelperList.Count; i++)
            {
                if(gc.soundHelperList[i].clipName == "AmmoOut" && gc.soundHelperList[i].clipTicks == 0)
                {
                    dontPlaySfx = false;
                }
            }
            
            // Equip sounds need loading complete, sfx set, more than 1 second since spawn, no stat
            // setup in progress, and no AmmoOut clip that started this tick.
            if(dontPlaySfx && gc.loadComplete && sfx && agent.timeSinceSpawn > 1 && !agent.currentlySettingUpStats)
            {
                gc.audioHandler.Play(agent, "EquipWeapon");
            }
        }

        if(DetermineIfCanUseWeapon(item))
        {
            if(!item.equipped && item.invItemCount > 0)
            {
                UnequipWeapon(sfx, true);
                item.equipped = true;
                
                // Re-asserts the equipped flag one frame later.
                StartCoroutine(EnsureEquippedWeapon());
				
				equippedWeapon = item;
				if(gc.serverPlayer) { agent.oma.NetworkequippedWeapon = item.invItemName; }
                
                bool dontPlaySfx = true;
                for(int i = 0; i < gc.soundHelperList.Count; i++)
                {
                    if(gc.soundHelperList[i].clipName == "AmmoOut" && gc.soundHelperList[i].clipTicks == 0)
                    {
                        dontPlaySfx = false;
                    }
                }
                
                if(dontPlaySfx && gc.loadComplete && sfx && agent.timeSinceSpawn > 1 && !agent.currentlySettingUpStats)
                {
                    gc.audioHandler.Play(agent, "EquipWeapon");
                }
                if(equippedWeapon != fist)
                {
                    fist.equipped = false;
                }
                
                StartCoroutine(EquipItemAnim(item));
                // TossItem is never remembered as the last weapon, so the post-throw re-equip in
                // ThrowWeapon returns to a real weapon.
                if(item.invItemName != "TossItem")
                {
                    lastEquippedWeapon = item;
                    lastEquippedWeaponType = item.itemType;
                }

                if(gc.multiplayerMode)
                {
                    agent.objectMult.EquipItem(item, sfx);
                }

                agent.melee.refreshWeapon = true;
            }
            else if(agent.isPlayer != 0 && agent.localPlayer && item != fist)
            {
                gc.audioHandler.Play(agent, "CantDo");
            }
        }
        else 
        {
			if(agent.agentName == "Gorilla" || agent.agentName == "Zombie")
			{
				agent.SayDialogue("CantUseGuns");
			}
			else if(agent.agentName == "Doctor" || agent.agentName == "WerewolfB")
			{
				agent.SayDialogue("CantUseWeapons");
			}
			else if(agent.statusEffects.hasTrait("CantUseWeapons"))
			{
				agent.SayDialogue("CantUseWeapons");
			}
			else if(agent.statusEffects.hasTrait("CantUseWeapons2"))
			{
				agent.SayDialogue("CantUseWeapons2");
			}
			else if(agent.statusEffects.hasTrait("CantUseGuns"))
			{
				agent.SayDialogue("CantUseGuns");
			}
			
            if(agent.isPlayer != 0 && agent.localPlayer)
            {
                gc.audioHandler.Play(agent, "CantDo");
            }
        }
    }
    
    /// <summary>
    /// Weapon ban check. CantUseGuns blocks projectiles unless they are NotRealWeapons.
    /// CantUseWeapons blocks everything except Fist and NonViolent or NotRealWeapons items.
    /// CantUseWeapons2 blocks all but Fist. Only NPCs and local players are refused; remote
    /// players' agents always pass.
    /// </summary>
    public bool DetermineIfCanUseWeapon(InvItem item)
    {
        if((item.itemType == "WeaponProjectile" && agent.statusEffects.hasTrait("CantUseGuns") && !item.Categories.Contains("NotRealWeapons")) || 
        ((item.invItemName != "Fist" && !item.Categories.Contains("NonViolent") && !item.Categories.Contains("NotRealWeapons")) && 
         agent.statusEffects.hasTrait("CantUseWeapons")) || (item.invItemName != "Fist" && agent.statusEffects.hasTrait("CantUseWeapons2")))
        {
            if(agent.isPlayer == 0 || agent.localPlayer)
            {
                return false;
            }
        }
        return true;
    }
    
    public void EquipArmor(InvItem item)
	{
        EquipArmor(item, true);
	}

    /// <summary>
    /// Equips body armor if it isn't already equipped and has a count above 0, unequipping the
    /// previous piece first. The server stores the armor code, itemFunctions applies its effect,
    /// local players update their buff display, and clients announce the change.
    /// </summary>
    public void EquipArmor(InvItem item, bool sfx)
    {
        gc.mainGUI.invInterface.DirtySlots();
        if(item == null)
        {
            return;
        }
        if(!item.equipped && item.invItemCount > 0)
        {
            if(equippedArmor != null)
            {
                UnequipArmor(sfx, true);
            }
            item.equipped = true;
            equippedArmor = item;
            if(gc.serverPlayer) { agent.oma.equippedArmor = agent.oma.convertArmorToInt(item.invItemName); }
            
            StartCoroutine(EnsureEquippedArmor());
            
            bool dontPlaySfx = true;
            for(int i = 0; i < gc.soundHelperList.Count; i++)
            {
                if(gc.soundHelperList[i].clipName == "ArmorBreak" && gc.soundHelperList[i].clipTicks == 0)
                {
                    dontPlaySfx = false;
                }
            }
            
            if(dontPlaySfx && gc.loadComplete && sfx && agent.timeSinceSpawn > 1 && !agent.currentlySettingUpStats)
            {
                gc.audioHandler.Play(agent, "EquipArmor");
            }

            item.itemFunctions.EquipArmor(item, agent);
            agent.agentHitboxScript.prevDir = string.Empty;
			
            if(agent.isPlayer > 0 && agent.localPlayer)
            {
                buffDisplay.AddArmor("Armor");
            }
            
            StartCoroutine(EquipItemAnim(item));
            if(gc.multiplayerMode && !gc.serverPlayer && agent.localPlayer)
            {
                agent.objectMult.EquipItem(item, sfx);
            }
        }
    }
    
    public void EquipArmorHead(InvItem item)
	{
        EquipArmorHead(item, true);
	}

    /// <summary>
    /// Head-armor version of EquipArmor. DirtySlots is wrapped in try because starting head pieces
    /// can be equipped before the interface exists. Swapping one SlaveHelmet for another skips the
    /// unequip, and in multiplayer a SlaveHelmet raises justEquippedSlaveHelmet for 2 seconds.
    /// </summary>
    public void EquipArmorHead(InvItem item, bool sfx)
    {
        try
        {
            gc.mainGUI.invInterface.DirtySlots();
        }
        catch
        {
        }
        
        if(item == null)
        {
            return;
        }
        if(!item.equipped && item.invItemCount > 0)
        {
            if(equippedArmorHead != null)
            {
				if(!(equippedArmorHead.invItemName == "SlaveHelmet" && item.invItemName == "SlaveHelmet"))
				{
					UnequipArmorHead(sfx, true);
				}
            }
            item.equipped = true;
            equippedArmorHead = item;
            if(gc.serverPlayer) { agent.oma.equippedArmorHead = agent.oma.convertArmorHeadToInt(item.invItemName); }
            
            StartCoroutine(EnsureEquippedArmorHead());
            
            bool dontPlaySfx = true;
            for(int i = 0; i < gc.soundHelperList.Count; i++)
            {
                if(gc.soundHelperList[i].clipName == "ArmorBreak" && gc.soundHelperList[i].clipTicks == 0)
                {
                    dontPlaySfx = false;
                }
            }
            
            if(dontPlaySfx && gc.loadComplete && sfx && agent.timeSinceSpawn > 1 && !agent.currentlySettingUpStats)
            {
                gc.audioHandler.Play(agent, "EquipArmor");
            }
            
            item.itemFunctions.EquipArmor(item, agent);
            agent.agentHitboxScript.prevDir = string.Empty;

            if(agent.isPlayer > 0 && agent.localPlayer)
            {
                buffDisplay.AddArmor("ArmorHead");
            }
            
            StartCoroutine(EquipItemAnim(item));

            if(item.invItemName == "SlaveHelmet" && gc.multiplayerMode)
            {
                StartCoroutine(EquippingSlaveHelmet());
            }

            if(gc.multiplayerMode && !gc.serverPlayer && agent.localPlayer)
            {
                agent.objectMult.EquipItem(item, sfx);
            }
        }
    }
	
	/// <summary>
	/// One frame later, marks whatever is then the equipped weapon as equipped.
	/// </summary>
	IEnumerator EnsureEquippedWeapon()
	{
		yield return null;
        if(equippedWeapon != null)
        {
            equippedWeapon.equipped = true;
        }
	}
	
	IEnumerator EnsureEquippedArmor()
	{
		yield return null;
        if(equippedArmor != null)
        {
            equippedArmor.equipped = true;
        }
	}
	
	IEnumerator EnsureEquippedArmorHead()
	{
		yield return null;
        if(equippedArmorHead != null)
        {
            equippedArmorHead.equipped = true;
        }
	}

    IEnumerator EquippingSlaveHelmet()
    {
        justEquippedSlaveHelmet = true;
        yield return new WaitForSeconds(2.0f);
        justEquippedSlaveHelmet = false;
    }
    
    public void UnequipWeapon()
	{
        UnequipWeapon(true, false);
	}

    public void UnequipWeapon(bool sfx)
    {
        UnequipWeapon(sfx, false);
    }

    /// <summary>
    /// Clears the equipped flag on every equipped weapon in the slots owned by this agent.
    /// equippedWeapon becomes fist only when such a weapon was found. A weapon being dragged in the
    /// interface is handled the same way. dontUnequipMulti suppresses the network unequip when an
    /// equip follows.
    /// </summary>
    public void UnequipWeapon(bool sfx, bool dontUnequipMulti)
    {
        if(gc.mainGUI.invInterface != null)
        {
            gc.mainGUI.invInterface.DirtySlots();
        }
        
        if(agent != null)
        {
            bool dontPlaySfx = true;
            for(int i = 0; i < gc.soundHelperList.Count; i++)
            {
                if(gc.soundHelperList[i].clipName == "AmmoOut" && gc.soundHelperList[i].clipTicks == 0)
                {
                    dontPlaySfx = false;
                }
            }
            
            // The sound plays even when no weapon ends up unequipped.
            if(dontPlaySfx && gc.loadComplete && sfx && agent.timeSinceSpawn > 1 && !agent.currentlySettingUpStats)
            {
                gc.audioHandler.Play(agent, "EquipWeapon");
            }

            try
            {
                foreach(InvItem inv in InvItemList)
                {
                    if(inv.equipped && inv.isWeapon)
                    {
                        if(inv.agent == agent)
                        {
                            inv.equipped = false;
                            if(gc.multiplayerMode && !dontUnequipMulti)
                            {
                                agent.objectMult.UnequipItem(inv);
                            }
                        }
						equippedWeapon = fist;
                        // The server publishes "Fist"; a local client announces equipping fist.
                        if(gc.serverPlayer) { agent.oma.NetworkequippedWeapon = "Fist"; }
						if(!gc.serverPlayer && agent.localPlayer)
                        {
                            agent.objectMult.EquipItem(fist, sfx);
                        }
                    }
                }
            }
            catch 
            {
                Debug.LogError("UnequipWeapon Error");
            }
            agent.melee.refreshWeapon = true;
            
            if(agent.isPlayer > 0 && agent.localPlayer && invInterface.draggedItem.activeSelf &&
            invInterface.draggedInvItem.equipped && invInterface.draggedInvItem.isWeapon)
            {
                invInterface.draggedInvItem.equipped = false;
                equippedWeapon = fist;
                if(gc.serverPlayer) { agent.oma.NetworkequippedWeapon = "Fist"; }
                
                if(gc.multiplayerMode && !dontUnequipMulti)
                {
                    agent.objectMult.UnequipItem(invInterface.draggedInvItem);
                }
            }
        }
    }
    
    public void UnequipArmor()
	{
        UnequipArmor(true, false);
	}

    public void UnequipArmor(bool sfx)
    {
        UnequipArmor(sfx, false);
    }

    /// <summary>
    /// Unequips the first equipped body armor in the slots, or else whatever equippedArmor
    /// references. It clears the field and code, removes the effect, updates the buff display,
    /// plays a sound, and lets clients announce it. A dragged armor item is handled separately.
    /// </summary>
    public void UnequipArmor(bool sfx, bool dontUnequipMulti)
    {
        gc.mainGUI.invInterface.DirtySlots();
        if(agent != null)
        {
            InvItem myItem = null;
            foreach(InvItem inv in InvItemList)
            {
                if(inv.equipped && inv.isArmor)
                {
                    myItem = inv;
                    break;
                }
            }
            if(myItem == null)
            {
                myItem = equippedArmor;
            }
            if(myItem != null)
            {
                if(myItem.agent == agent)
                {
                    myItem.equipped = false;
                }
                equippedArmor = null;
                if(gc.serverPlayer) { agent.oma.equippedArmor = 0; }
                
                myItem.itemFunctions.UnequipArmor(myItem, agent);
                agent.agentHitboxScript.prevDir = string.Empty;

                if(agent.isPlayer > 0 && agent.localPlayer)
                {
                    buffDisplay.RemoveArmor("Armor");
                }
                
                bool dontPlaySfx = true;
                for(int i = 0; i < gc.soundHelperList.Count; i++)
                {
                    if(gc.soundHelperList[i].clipName == "ArmorBreak" && gc.soundHelperList[i].clipTicks == 0)
                    {
                        dontPlaySfx = false;
                    }
                }
                
                if(dontPlaySfx && gc.loadComplete && sfx && agent.timeSinceSpawn > 1 && !agent.currentlySettingUpStats)
                {
                    gc.audioHandler.Play(agent, "EquipArmor");
                }

                if(gc.multiplayerMode && !dontUnequipMulti && !gc.serverPlayer && agent.localPlayer)
                {
                    agent.objectMult.UnequipItem(myItem);
                }
            }
            
            if(agent.isPlayer > 0 && agent.localPlayer && invInterface.draggedItem.activeSelf &&
            invInterface.draggedInvItem.equipped && invInterface.draggedInvItem.isArmor)
            {
                if(gc.multiplayerMode && !dontUnequipMulti)
                {
                    agent.objectMult.UnequipItem(invInterface.draggedInvItem);
                }
                invInterface.draggedInvItem.equipped = false;
                equippedArmor = null;
                if(gc.serverPlayer) { agent.oma.equippedArmor = 0; }
                
                bool dontPlaySfx = true;
                for(int i = 0; i < gc.soundHelperList.Count; i++)
                {
                    if(gc.soundHelperList[i].clipName == "ArmorBreak" && gc.soundHelperList[i].clipTicks == 0)
                    {
                        dontPlaySfx = false;
                    }
                }
                
                if(dontPlaySfx && gc.loadComplete && sfx && agent.timeSinceSpawn > 1 && !agent.currentlySettingUpStats)
                {
                    gc.audioHandler.Play(agent, "EquipArmor");
                }
                
                invInterface.draggedInvItem.itemFunctions.UnequipArmor(invInterface.draggedInvItem, agent);
                if(agent.isPlayer > 0)
                {
                    buffDisplay.RemoveArmor("Armor");
                }
            }
        }
    }
    
    public void UnequipArmorHead()
	{
        UnequipArmorHead(true, false);
	}

    public void UnequipArmorHead(bool sfx)
    {
        UnequipArmorHead(sfx, false);
    }

    /// <summary>
    /// Head-armor version of UnequipArmor. It also refreshes the hitbox's head sprites.
    /// </summary>
    public void UnequipArmorHead(bool sfx, bool dontUnequipMulti)
    {
        gc.mainGUI.invInterface.DirtySlots();
        if(agent != null)
        {
            InvItem myItem = null;
            foreach(InvItem inv in InvItemList)
            {
                if(inv.equipped && inv.isArmorHead)
                {
                    myItem = inv;
                    break;
                }
            }
            if(myItem == null)
            {
                myItem = equippedArmorHead;
            }
            if(myItem != null)
            {
                if(myItem.agent == agent)
                {
                    myItem.equipped = false;
                }
                equippedArmorHead = null;
                if(gc.serverPlayer) { agent.oma.equippedArmorHead = 0; }
                
                myItem.itemFunctions.UnequipArmor(myItem, agent);
                agent.agentHitboxScript.prevDir = string.Empty;
                agent.agentHitboxScript.SetWBSprites();
                
                if(agent.isPlayer > 0 && agent.localPlayer)
                {
                    buffDisplay.RemoveArmor("ArmorHead");
                }
                
                bool dontPlaySfx = true;
                for(int i = 0; i < gc.soundHelperList.Count; i++)
                {
                    if(gc.soundHelperList[i].clipName == "ArmorBreak" && gc.soundHelperList[i].clipTicks == 0)
                    {
                        dontPlaySfx = false;
                    }
                }
                
                if(dontPlaySfx && gc.loadComplete && sfx && agent.timeSinceSpawn > 1 && !agent.currentlySettingUpStats)
                {
                    gc.audioHandler.Play(agent, "EquipArmor");
                }

                if(gc.multiplayerMode && !dontUnequipMulti && !gc.serverPlayer && agent.localPlayer)
                {
                    agent.objectMult.UnequipItem(myItem);
                }
            }
            
            if(agent.isPlayer > 0 && agent.localPlayer && invInterface.draggedItem.activeSelf &&
            invInterface.draggedInvItem.equipped && invInterface.draggedInvItem.isArmorHead)
            {
                if(gc.multiplayerMode && !dontUnequipMulti)
                {
                    agent.objectMult.UnequipItem(invInterface.draggedInvItem);
                }
                invInterface.draggedInvItem.equipped = false;
                equippedArmorHead = null;
                if(gc.serverPlayer) { agent.oma.equippedArmorHead = 0; }
                
                bool dontPlaySfx = true;
                for(int i = 0; i < gc.soundHelperList.Count; i++)
                {
                    if(gc.soundHelperList[i].clipName == "ArmorBreak" && gc.soundHelperList[i].clipTicks == 0)
                    {
                        dontPlaySfx = false;
                    }
                }
                
                if(dontPlaySfx && gc.loadComplete && sfx)
                {
                    gc.audioHandler.Play(agent, "EquipArmor");
                }
                
                invInterface.draggedInvItem.itemFunctions.UnequipArmor(invInterface.draggedInvItem, agent);
                
                if(agent.isPlayer > 0)
                {
                    buffDisplay.RemoveArmor("ArmorHead");
                }
            }
            
        }
    }

	/// <summary>
	/// After loading, plays the equip flash over an item's UI slot. dontPlayItemAnims, despite its
	/// name, is true when the animation should play: for local players and non-agent owners.
	/// </summary>
	public IEnumerator EquipItemAnim(InvItem item)
	{
		while(!gc.loadComplete)
		{
			yield return null;
		}
		
		bool dontPlayItemAnims = true;

		if(agent != null && !agent.localPlayer)
		{
			dontPlayItemAnims = false;
		}
		
		if(dontPlayItemAnims)
		{
	        // slotNum -1 means the item has no UI slot. Player-bag flashes show only with the
	        // inventory open.
	        if(item.slotNum != -1)
	        {
	            InvSlot slot = agent.mainGUI.invInterface.Slots[item.slotNum];
                if(!agent.worldSpaceGUI.openedUseOn)
                {
                    if(slot.slotType != "Player" || agent.mainGUI.openedInventory)
                    {
                        agent.gc.spawnerMain.SpawnUIAnim("EquipItem", slot.tr.position, slot.itemImage.sprite, agent.mainGUI);
                    }
                    // Toolbar items (slot 20 and up) also flash the slot five entries later for
                    // gamepad players with the inventory closed, unless four-player mode hides the
                    // toolbar.
                    if(item.slotNum >= 20 && agent.controllerType != "Keyboard" && !agent.mainGUI.openedInventory)
                    {
						if(!gc.fourPlayerMode || !gc.mainGUI.fourPlayerNoToolbar)
						{
		                    InvSlot slot2 = agent.mainGUI.invInterface.Slots[item.slotNum + 5];
		                    agent.gc.spawnerMain.SpawnUIAnim("EquipItem", slot2.tr.position, slot2.itemImage.sprite, agent.mainGUI);
						}
                    }
                }
	        }
		}
	}
	
	/// <summary>
	/// Fills the nine wheel images around the equipped weapon. Images 4..8 get the equipped weapon
	/// and the next four, and images 3..0 get the previous four, both wrapping around weaponList.
	/// Only the first image at curPos 0 triggers the fill, and nine images are required.
	/// </summary>
	public void UpdateWeaponSelectImages()
	{
        if(gc.loadComplete)
        {
            foreach(WeaponSelectImage selectImage in weaponSelectImageList)
            {
                if(selectImage.curPos == 0)
                {
                    // A weapon missing from the list yields weaponList.Count, which wraps to index
                    // 0 below.
                    int weaponIndex = 0;
                    foreach(InvItem item in weaponList)
                    {
                        if(item == equippedWeapon)
                        {
                            break;
                        }
                        weaponIndex++;
                    }
                    
                    int currentSelectImage = 4;
                    int checkedWeapon = weaponIndex;
                    
                    weaponSelectImageList.Sort();
                    
                    // Example: list [Fist, Pistol, Knife] with Pistol equipped. Images 4..8 get
                    // Pistol, Knife, Fist, Pistol, Knife, and images 3..0 get Fist, Knife, Pistol,
                    // Fist.
                    for(int i = 0; i < 5; i++)
                    {
                        if(currentSelectImage > 8)
                        {
                            currentSelectImage = 0;
                        }
                        if(weaponIndex >= weaponList.Count)
                        {
                            weaponIndex = 0;
                        }
                        weaponSelectImageList[currentSelectImage].item = weaponList[weaponIndex];
                        weaponSelectImageList[currentSelectImage].SwitchImage();
                        
                        currentSelectImage++;
                        weaponIndex++;
                    }
        
                    currentSelectImage = 3;
                    weaponIndex = checkedWeapon - 1;
                    
                    for(int i = 8; i > 4; i--)
                    {
                        if(currentSelectImage < 0)
                        {
                            currentSelectImage = 8;
                        }
                        if(weaponIndex < 0)
                        {
                            weaponIndex = weaponList.Count - 1;
                        }
                        weaponSelectImageList[currentSelectImage].item = weaponList[weaponIndex];
                        weaponSelectImageList[currentSelectImage].SwitchImage();
                        
                        currentSelectImage--;
                        weaponIndex--;
                    }
                    
                    break;
                }
            }
        }
	}

    /// <summary>
    /// Steps the equipped weapon up or down the wheel. Hoisting blocks it, and during a melee
    /// animation it is retried afterward. The very first call ever runs a Down and an Up pass
    /// first. Up wraps from the first entry to the last, Down from the last to the first, and the
    /// wheel text then shows the new name.
    /// </summary>
    public void cycleWeapon(string type)
    {
        if(agent.isHoisting)
        {
            return;
        }
        
        if(agent.melee.attackAnimPlaying)
        {
            StartCoroutine(CycleWeaponAfterAttack(type));
        }
        else 
        {
            if(!cycledWeapon)
            {
                cycledWeapon = true;
                cycleWeapon("Down");
                cycleWeapon("Up");
            }
            
            if(!agent.dead && !agent.ghost)
            {
                // This only schedules a rebuild, so the index below is computed against the
                // current list.
                UpdateWeaponList();
                     
				int weaponIndex = 0;
                // Matched by name, since the equipped item may be a different object with the same
                // name.
                foreach(InvItem item in weaponList)
                {
                    if(item.invItemName == equippedWeapon.invItemName)
                    {
                        break;
                    }
                    weaponIndex++;
                }

                if(type == "Up")
                {
                    foreach(WeaponSelectImage selectImage in weaponSelectImageList)
                    {
                        selectImage.SelectUp();
                    }

                    if(weaponIndex == 0)
                    {
                        try
                        {
                            EquipWeapon(weaponList[weaponList.Count - 1]);
                        }
                        catch
                        {
                            Debug.LogError("1 - weaponIndex: " + weaponIndex + " weaponList.Count: " + weaponList.Count);
                            gc.audioHandler.Play(agent, "EquipWeapon");
                        }
                    }
                    else 
                    {
                        try
                        {
                            EquipWeapon(weaponList[weaponIndex - 1]);
                        }
                        catch
                        {
                            Debug.LogError("2 - weaponIndex: " + weaponIndex + " weaponList.Count: " + weaponList.Count);
                            gc.audioHandler.Play(agent, "EquipWeapon");
                        }
                    }
                    UpdateWeaponSelectImages();
                }
                else if(type == "Down")
                {
                    foreach(WeaponSelectImage selectImage in weaponSelectImageList)
                    {
                        selectImage.SelectDown();
                    }

                    if(weaponIndex == (weaponList.Count - 1))
                    {
                        EquipWeapon(weaponList[0]);
                    }
                    else 
                    {
                        try
                        {
                            EquipWeapon(weaponList[weaponIndex + 1]);
                        }
                        catch
                        {
                            Debug.LogError("3 - weaponIndex: " + weaponIndex + " weaponList.Count: " + weaponList.Count);
                            gc.audioHandler.Play(agent, "EquipWeapon");
                        }
                    }
                    UpdateWeaponSelectImages();
                }
                weaponSelectText.text = equippedWeapon.invItemRealName;
                
                if(gc.levelType == "Tutorial")
                {
                    gc.tutorial.CycleWeapon();
                }
            }
        }
    }

    /// <summary>
    /// Waits for the melee animation to end plus one more frame, then cycles.
    /// </summary>
    public IEnumerator CycleWeaponAfterAttack(string type)
    {
        do
        {
            yield return null;
        } while (agent.melee.attackAnimPlaying);
        yield return null;
        
        cycleWeapon(type);
    }

    /// <summary>
    /// Applies auto-equip after a pickup for NPCs, or for players with autoEquipWeapons on. Toolbar
    /// items move to the toolbar, a usable weapon is equipped only while holding Fist, and armor or
    /// head armor only if none is worn. Its body runs immediately when started, up to the final
    /// yield.
    /// </summary>
    public IEnumerator ChooseAfterPickup(InvItem newItem)
    {
        if(agent != null)
        {
            if(gc.sessionDataBig.autoEquipWeapons || agent.isPlayer == 0)
            {
				if(newItem.goesInToolbar)
				{
					if(agent.isPlayer > 0 && agent.localPlayer || agent.name == "DummyAgent")
					{
						for(int i = 0; i < playerInvSlots; i++)
						{
							if(InvItemList[i] == newItem)
							{
								MoveItemToToolbar(i);
								break;
							}
						}
					}
				}

                bool equippedNewItem = false;
                if(newItem.isWeapon && equippedWeapon.invItemName == "Fist")
                {
                    if(!newItem.dontAutomaticallySelect || agent.isPlayer <= 0)
                    {
                        if(gc.loadComplete)
                        {
                            // The same bans as DetermineIfCanUseWeapon. dontSelectNPC items are
                            // never auto-equipped by NPCs.
                            if(!(newItem.itemType == "WeaponProjectile" && agent.statusEffects.hasTrait("CantUseGuns") && !newItem.Categories.Contains("NotRealWeapons")))
                            {
                                if(!(agent.statusEffects.hasTrait("CantUseWeapons") && !newItem.Categories.Contains("NonViolent")))
                                {
                                    if(!(agent.statusEffects.hasTrait("CantUseWeapons2")))
                                    {
                                        if(!newItem.dontSelectNPC || agent.isPlayer != 0)
                                        {
                                            if(newItem.invItemCount > 0)
                                            {
                                                EquipWeapon(newItem);
                                                equippedNewItem = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if(!equippedNewItem && newItem.isArmor && equippedArmor == null && gc.loadComplete)
                {
                    if(!newItem.dontAutomaticallySelect || agent.isPlayer <= 0)
                    {
                        if(!newItem.dontSelectNPC || agent.isPlayer != 0)
                        {
                            EquipArmor(newItem);
                            equippedNewItem = true;
                        }
                    }
                }

                if(!equippedNewItem && newItem.isArmorHead && equippedArmorHead == null && gc.loadComplete)
                {
                    if(!newItem.dontAutomaticallySelect || agent.isPlayer <= 0)
                    {
                        if(!newItem.dontSelectNPC || agent.isPlayer != 0)
                        {
                            EquipArmorHead(newItem);
                        }
                    }
                }
            }
        }

        yield return null;
    }

    public void ChooseWeapon()
    {
        ChooseWeapon(false);
    }

    /// <summary>
    /// Picks the best projectile and melee weapon by hierarchy2 and equips one, falling back to
    /// fist. The comparison is strict, so ties keep the earlier slot and hierarchy 0 is never
    /// picked. Passing noGuns true, or having CantUseGuns or a pending fistfight, leaves only
    /// NotRealWeapons projectiles.
    /// </summary>
    public void ChooseWeapon(bool noGuns)
    {
        if(agent.isPlayer > 0)
        {
            UpdateWeaponList();
        }

        InvItem projWeaponToEquip = null;
        InvItem meleeWeaponToEquip = null;
        float foundProjHierarchy = 0;
        float foundMeleeHierarchy = 0;
        
        bool noMelee = false;
        bool noThrown = noGuns;
        bool noWeapons = noGuns;

        bool noGunsViolent = noGuns;
        bool noMeleeViolent = false;
        bool noThrownViolent = false;

		if(agent.statusEffects.hasTrait("CantUseGuns"))
		{
			noGuns = true;
		}
        if(agent.challengedToFight > 0)
        {
            noGuns = true;
        }
        
        if(agent.statusEffects.hasTrait("CantUseWeapons"))
        {
            noGunsViolent = true;
            noMeleeViolent = true;
            noThrownViolent = true;
        }
        if(agent.statusEffects.hasTrait("CantUseWeapons2"))
        {
            noGuns = true;
            noMelee = true;
            noWeapons = true;
        }

        foreach(InvItem item in InvItemList)
        {
            if(item.itemType == "WeaponProjectile" && item.hierarchy2 > foundProjHierarchy)
            {
                if(!noGuns || item.Categories.Contains("NotRealWeapons"))
                {
                    if(!noGunsViolent || item.Categories.Contains("NonViolent"))
                    {
                        if(item.invItemCount > 0)
                        {
                            if(!item.dontAutomaticallySelect || agent.isPlayer <= 0)
                            {
								// Players only auto-pick a projectile when their last weapon type
								// was a projectile.
								if(agent.isPlayer <= 0 || item.itemType == lastEquippedWeaponType)
								{
									if(!item.dontSelectNPC || agent.isPlayer != 0)
									{
	                                    projWeaponToEquip = item;
	                                    foundProjHierarchy = item.hierarchy2;
									}
								}
                            }
                        }
                    }
                }
            }
            if(item.itemType == "WeaponMelee" && item.hierarchy2 > foundMeleeHierarchy)
            {
                if(!noMelee)
                {
                    if(!noMeleeViolent || item.Categories.Contains("NonViolent"))
                    {
                        if(item.invItemCount > 0)
                        {
                            if(!item.dontAutomaticallySelect || agent.isPlayer <= 0)
                            {
                                if(!item.dontSelectNPC || agent.isPlayer != 0)
                                {
                                    meleeWeaponToEquip = item;
                                    foundMeleeHierarchy = item.hierarchy2;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        
        // A projectile wins for NPCs, or for players holding fist or a non-melee weapon, provided
        // the current weapon isn't NonViolent. Otherwise melee is used, and fist when nothing
        // qualifies.
        if(projWeaponToEquip != null)
        {
            if(agent.isPlayer <= 0 || equippedWeapon.itemType != "WeaponMelee" || equippedWeapon == fist)
            {
                if(!equippedWeapon.Categories.Contains("NonViolent"))
                {
                    EquipWeapon(projWeaponToEquip);
                    return;
                }
            }
        }
        if(meleeWeaponToEquip != null)
        {
            EquipWeapon(meleeWeaponToEquip);
        }
        else 
        {
            EquipWeapon(fist);
        }
    }
    
    public void ChooseArmor()
    {
        ChooseArmor(string.Empty);
    }

    /// <summary>
    /// Equips the first slot named previousArmorName, even at count 0, or else the
    /// highest-hierarchy body armor with count above 0. Nothing is equipped when no candidate
    /// exists.
    /// </summary>
    public void ChooseArmor(string previousArmorName)
    {
        InvItem armorToEquip = null;
        float foundHierarchy = 0;
        foreach(InvItem item in InvItemList)
        {
			if(item.invItemName == previousArmorName)
			{
				armorToEquip = item;
				break;
			}
            else if(item.isArmor && item.hierarchy > foundHierarchy)
            {
                if(item.invItemCount > 0)
                {
                    if(!item.dontAutomaticallySelect || agent.isPlayer <= 0)
                    {
                        if(!item.dontSelectNPC || agent.isPlayer != 0)
                        {
                            armorToEquip = item;
                            foundHierarchy = item.hierarchy;
                        }
                    }
                }
            }
        }
        if(armorToEquip != null)
        {
            EquipArmor(armorToEquip);
        }
    }
    
    public void ChooseArmorHead()
    {
        ChooseArmorHead(string.Empty);
    }

    /// <summary>
    /// Head-armor version of ChooseArmor. A worn SlaveHelmet locks the head slot and makes this
    /// return immediately.
    /// </summary>
    public void ChooseArmorHead(string previousArmorName)
    {
        InvItem armorToEquip = null;
        float foundHierarchy = 0;

        if(equippedArmorHead != null && equippedArmorHead.invItemName == "SlaveHelmet")
        {
            return;
        }

        foreach(InvItem item in InvItemList)
        {
			if(item.invItemName == previousArmorName)
			{
				armorToEquip = item;
				break;
			}
            else if(item.isArmorHead && item.hierarchy > foundHierarchy)
            {
                if(item.invItemCount > 0)
                {
                    if(!item.dontAutomaticallySelect || agent.isPlayer <= 0)
                    {
                        if(!item.dontSelectNPC || agent.isPlayer != 0)
                        {
                            armorToEquip = item;
                            foundHierarchy = item.hierarchy;
                        }
                    }
                }
            }
        }
        if(armorToEquip != null)
        {
            EquipArmorHead(armorToEquip);
        }
    }
    
	/// <summary>
	/// Makes an NPC-style choice of food or health item to use. The list holds Food-type items and
	/// Health-category items; cannibals skip Food-category items and CantInteract agents keep only
	/// Food-type. Agents restoring health by blood never use items. The best item is the largest
	/// heal that doesn't overshoot max health.
	/// </summary>
	public void ChooseHealthItem()
	{
        if(!agent.statusEffects.hasTrait("BloodRestoresHealth"))
        {
            List<InvItem> foodList = new List<InvItem>();
            foreach(InvItem invItem in InvItemList)
            {
                if(!agent.statusEffects.hasTrait("CannibalizeRestoresHealth") || !invItem.Categories.Contains("Food"))
                {
					if(!agent.statusEffects.hasTrait("CantInteract") || invItem.itemType == "Food")
					{
						if(invItem.itemType == "Food" || invItem.Categories.Contains("Health"))
						{
							foodList.Add(invItem);
						}
					}
				}
            }
            
            InvItem healthItemToUse = null;
            InvItem backupItem = null;
            int findNumber = 0;
            int findNumber2 = 9999;
            // Nothing is used at full health.
            if(agent.health != agent.healthMax)
            {
                bool foundHealthItem = false;

                bool forLowHealth = false;
                // With the Bartender big quest, non-alcohol items are tried first. Under
                // LowHealth, the smallest overshooting item is also kept as a backup.
                // foundHealthItem becomes true as soon as any non-alcohol item exists.
                if(agent.bigQuest == "Bartender")
                {
                    if(gc.challenges.Contains("LowHealth"))
                    {
                        forLowHealth = true;
                        foreach(InvItem item in foodList)
                        {
                            if(!item.Categories.Contains("Alcohol"))
                            {
                                int newHealth = item.itemFunctions.DetermineHealthChange(item, agent);
                                foundHealthItem = true;
                                if(agent.health <= agent.healthMax - newHealth)
                                {
                                    if(newHealth > findNumber)
                                    {
                                        healthItemToUse = item;
                                        findNumber = newHealth;
                                    }
                                }
                                else if(newHealth < findNumber2)
                                {
                                    backupItem = item;
                                    findNumber2 = newHealth;
                                }
                            }
                        }
                    }
                    else 
                    {
                        foreach(InvItem item in foodList)
                        {
                            if(!item.Categories.Contains("Alcohol"))
                            {
                                int newHealth = item.itemFunctions.DetermineHealthChange(item, agent);
                                foundHealthItem = true;
                                if(agent.health <= agent.healthMax - newHealth)
                                {
                                    if(newHealth > findNumber)
                                    {
                                        healthItemToUse = item;
                                        findNumber = newHealth;
                                    }
                                }
                            }
                        }
                    }
                }
                // General pass with an alcohol tie rule: an alcohol item tying the current best is
                // skipped, and an alcohol best is dropped on a tie. For example, at 50/100 an
                // Alcohol item healing 20 is chosen first, and a non-alcohol item healing 20 then
                // replaces it.
                if(!foundHealthItem)
                {
                    if(gc.challenges.Contains("LowHealth"))
                    {
                        foreach(InvItem item in foodList)
                        {
                            int newHealth = item.itemFunctions.DetermineHealthChange(item, agent);

                            bool hasAlcohol = false;
                            if(findNumber == newHealth && findNumber != 0)
                            {
                                if(item.Categories.Contains("Alcohol"))
                                {
                                    hasAlcohol = true;
                                }
                                if(healthItemToUse != null && healthItemToUse.Categories.Contains("Alcohol"))
                                {
                                    healthItemToUse = null;
                                    findNumber = 0;
                                }
                            }
                            
                            if(hasAlcohol)
                            {}
                            else if(agent.health <= agent.healthMax - newHealth)
                            {
                                if(newHealth > findNumber)
                                {
                                    healthItemToUse = item;
                                    findNumber = newHealth;
                                }
                            }
                            else if(newHealth < findNumber2)
                            {
                                backupItem = item;
                                findNumber2 = newHealth;
                            }
                        }
                    }
                    else 
                    {
                        foreach(InvItem item in foodList)
                        {
                            int newHealth = item.itemFunctions.DetermineHealthChange(item, agent);

                            bool hasAlcohol = false;
                            if(findNumber == newHealth && findNumber != 0)
                            {
                                if(item.Categories.Contains("Alcohol"))
                                {
                                    hasAlcohol = true;
                                }
                                if(healthItemToUse != null && healthItemToUse.Categories.Contains("Alcohol"))
                                {
                                    healthItemToUse = null;
                                    findNumber = 0;
                                }
                            }
                            
                            if(hasAlcohol)
                            {}
                            else if(agent.health <= agent.healthMax - newHealth && newHealth > findNumber)
                            {
                                healthItemToUse = item;
                                findNumber = newHealth;
                            }
                        }
                    }
                }
            }

            // The fitting item is preferred; the backup exists only under LowHealth.
            if(healthItemToUse != null)
            {
                gc.spawnerMain.SpawnStatusText(agent, "UseItem", healthItemToUse.invItemName, "Item");
                healthItemToUse.UseItem();
            }
            else if(backupItem != null)
            {
                gc.spawnerMain.SpawnStatusText(agent, "UseItem", backupItem.invItemName, "Item");
                backupItem.UseItem();
            }
        }
	}

    /// <summary>
    /// Only the local player sees the "inventory full" line and hears CantDo.
    /// </summary>
    public void PlayerFullResponse(Agent myAgent)
    {
		if(myAgent.localPlayer)
		{
	        myAgent.SayDialogue("InventoryFull");
	        gc.audioHandler.Play(myAgent, "CantDo");
		}
    }

    /// <summary>
    /// Points money at the Money stack. The loop doesn't break, so the last Money slot wins.
    /// Without one, the moneyEmpty placeholder is used so money is never null.
    /// </summary>
    public void MoneyCheck()
    {
        bool foundMoney = false;
        foreach(InvItem item in InvItemList)
        {
            if(item.invItemName == "Money")
            {
                money = item;
                foundMoney = true;
            }
        }
        if(!foundMoney)
        {
            money = moneyEmpty;
        }
    }
	
	/// <summary>
	/// Adds found money to a local player's end-of-level stats once per item (addedToMoneyCount).
	/// It counts only when the item has no agent or came from an NPC, and it is skipped until
	/// loading completes. Holding 500 or more unlocks "Businessman".
	/// </summary>
	public void AddToMoneyCount(InvItem item)
	{
		if(agent != null && !item.addedToMoneyCount && gc.loadComplete)
		{
			bool addToStat = false;
			
			if(agent.isPlayer > 0)
			{
				if(item.agent == null)
				{
					addToStat = true;
				}
				else 
				{
					if(item.agent.isPlayer == 0)
					{
						addToStat = true;
					}
				}
			}
			
			if(addToStat && agent.localPlayer)
			{
                gc.sessionData.endStats[agent.isPlayer].moneyFound += item.invItemCount;
				item.addedToMoneyCount = true;
			}

            if(agent.isPlayer > 0 && agent.localPlayer)
            {
                InvItem newMoneyItem = FindItem("Money");
                if(newMoneyItem != null && newMoneyItem.invItemCount >= 500)
                {
                    gc.unlocks.DoUnlock("Businessman", "Agent");
                }
            }
		}
	}

    /// <summary>
    /// Looks for a name in the slots, then tempSlot, then failsafeItemList. A failure in the slot
    /// scan is logged and the other places are still checked.
    /// </summary>
    public bool HasItem(string itemName)
    {
        try
        {
            for(int i = 0; i < InvItemList.Count; i++)
            {
                if(InvItemList[i].invItemName == itemName)
                {
                    return true;
                }
            }
        }
        catch
        {
            Debug.LogError("HasItem didn't work: " + InvItemList);
        }
		
        if(tempSlot.invItemName == itemName)
        {
            return true;
        }
		
        for(int i = 0; i < failsafeItemList.Count; i++)
        {
			if(failsafeItemList[i].invItemName == itemName)
			{
				return true;
			}
        }

        return false;
    }

    /// <summary>
    /// Returns the first item with the name, checking the slots, tempSlot and failsafeItemList in
    /// the same order as HasItem.
    /// </summary>
    public InvItem FindItem(string itemName)
    {
        for(int i = 0; i < InvItemList.Count; i++)
        {
            if(InvItemList[i].invItemName == itemName)
            {
                return InvItemList[i];
            }
        }
		
        if(tempSlot.invItemName == itemName)
        {
            return tempSlot;
        }
		
        for(int i = 0; i < failsafeItemList.Count; i++)
        {
			if(failsafeItemList[i].invItemName == itemName)
			{
				return failsafeItemList[i];
			}
        }

        return null;
    }

    /// <summary>
    /// A slot matches when its name is equal and it either has no contents or contains every
    /// requested content. tempSlot is matched by name only, and failsafeItemList is not searched.
    /// </summary>
    public InvItem FindItem(string itemName, List<string> itemContents)
    {
        for(int i = 0; i < InvItemList.Count; i++)
        {
            bool foundContents = true;
            if(InvItemList[i].contents.Count > 0)
            {
                for(int j = 0; j < itemContents.Count; j++)
                {
                    if(!InvItemList[i].contents.Contains(itemContents[j]))
                    {
                        foundContents = false;
                    }
                }
            }
            if(InvItemList[i].invItemName == itemName && foundContents)
            {
                return InvItemList[i];
            }
        }
		
        if(tempSlot.invItemName == itemName)
        {
            return tempSlot;
        }

        return null;
    }

    /// <summary>
    /// Returns the first slot flagged questItem, or null.
    /// </summary>
    public InvItem FindQuestItem()
    {
        foreach(InvItem item in InvItemList)
        {
            if(item.questItem)
            {
                return item;
            }
        }
        return null;
    }

    public bool HasWeapons()
    {
        for(int i = 0; i < InvItemList.Count; i++)
        {
            if(InvItemList[i].IsRealWeapon(agent))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Drops each real weapon by index. Dropping replaces the slot with an empty item, so the loop
    /// can continue safely.
    /// </summary>
    public void DropWeapons()
    {
        for(int i = 0; i < InvItemList.Count; i++)
        {
            if(InvItemList[i].IsRealWeapon(agent))
            {
				DropItem(i);
            }
        }
    }

    public bool HasDrugsAndAlcohol()
    {
        for(int i = 0; i < InvItemList.Count; i++)
        {
            if(InvItemList[i].Categories.Contains("Drugs") || InvItemList[i].Categories.Contains("Alcohol"))
            {
                return true;
            }
        }
        
        return false;
    }

    public bool HasNonStandardWeapons()
	{
        for(int i = 0; i < InvItemList.Count; i++)
        {
            if(InvItemList[i].Categories.Contains("NonStandardWeapons"))
            {
                return true;
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// Sends drugs and alcohol to the first ConfiscationCenter floor trigger, or drops them at the
    /// agent when there is none.
    /// </summary>
    public void TeleportDrugsAlcohol()
    {
        for(int i = 0; i < InvItemList.Count; i++)
        {
            if(InvItemList[i].Categories.Contains("Drugs") || InvItemList[i].Categories.Contains("Alcohol"))
            {
                Vector2 getTeleportLocation = FindTeleportItemLocation();
				if(getTeleportLocation != Vector2.zero)
                {
                    DropItem(InvItemList[i], false, getTeleportLocation);	
                }
                else 
                {
					DropItem(InvItemList[i], false);
                }
            }
        }
    }

    /// <summary>
    /// Same confiscation flow as TeleportDrugsAlcohol, for NonStandardWeapons items.
    /// </summary>
    public void TeleportNonStandardWeapons()
    {
        for(int i = 0; i < InvItemList.Count; i++)
        {
            if(InvItemList[i].Categories.Contains("NonStandardWeapons"))
            {
                Vector2 getTeleportLocation = FindTeleportItemLocation();
				if(getTeleportLocation != Vector2.zero)
                {
                    DropItem(InvItemList[i], false, getTeleportLocation);	
                }
                else 
                {
					DropItem(InvItemList[i], false);
                }
            }
        }
    }

    /// <summary>
    /// Returns Vector2.zero to mean "no confiscation center", the same marker DropItem treats as
    /// "no teleport target".
    /// </summary>
    public Vector2 FindTeleportItemLocation()
    {
        for(int i = 0; i < gc.objectRealList.Count; i++)
        {
            if(gc.objectRealList[i].objectName == "EventTriggerFloor")
            {
                EventTriggerFloor eTrigger = (EventTriggerFloor)gc.objectRealList[i];
                if(eTrigger.triggerType == "ConfiscationCenter")
                {
                    return (Vector2)eTrigger.tr.position;
                }
            }
        }
        return Vector2.zero;
    }

    /// <summary>
    /// Returns the first item matching both name and exact count, or null.
    /// </summary>
    public InvItem FindItemWithCount(string itemName, int itemCount)
    {
        for(int i = 0; i < InvItemList.Count; i++)
        {
            if(InvItemList[i].invItemName == itemName && InvItemList[i].invItemCount == itemCount)
            {
                return InvItemList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Only player agents keep a weapon wheel list. At most one rebuild coroutine is pending at a
    /// time.
    /// </summary>
    public void UpdateWeaponList()
    {
        if(agent != null && !updatingWeaponList && agent.isPlayer > 0)
        {
            updatingWeaponList = true;
            StartCoroutine(UpdateWeaponList2());
        }
    }
    
    /// <summary>
    /// Before loading completes, the rebuild waits for the end of the frame. The guard is cleared
    /// before rebuilding so later changes schedule another pass.
    /// </summary>
    IEnumerator UpdateWeaponList2()
    {
        if(!gc.loadComplete)
        {
            yield return new WaitForEndOfFrame();
        }
        updatingWeaponList = false;
        
        bool noGuns = false;
        bool noMelee = false;
        bool noThrown = false;
        bool noWeapons = false;

        bool noGunsViolent = noGuns;
        bool noMeleeViolent = false;
        bool noThrownViolent = false;

		if(agent.statusEffects.hasTrait("CantUseGuns"))
		{
			noGuns = true;
		}
        
        if(agent.statusEffects.hasTrait("CantUseWeapons"))
        {
            noGunsViolent = true;
            noMeleeViolent = true;
            noThrownViolent = true;
        }
        if(agent.statusEffects.hasTrait("CantUseWeapons2"))
        {
            noWeapons = true;
        }

        // Rebuilds the list as fist plus one item per distinct weapon name with count above 0 that
        // DetermineIfCanUseWeapon allows. It is sorted with InvItem's own ordering and the wheel
        // images are refreshed.
        weaponList.Clear();
        weaponList.Add(fist);
        List<string> currentWeaponList = new List<string>();
        foreach(InvItem item in InvItemList)
        {
            if(item.isWeapon && item.invItemCount > 0 && DetermineIfCanUseWeapon(item) && !currentWeaponList.Contains(item.invItemName))
            {
                currentWeaponList.Add(item.invItemName);
                weaponList.Add(item);
            }
        }
        weaponList.Sort();
        UpdateWeaponSelectImages();
    }

	/// <summary>
	/// Builds a new item with no contents, adds it if it fits, and otherwise drops it into the
	/// world through DropNewItem.
	/// </summary>
	public void AddItemOrDrop(string itemName, int itemCount)
	{
        InvItem item = new InvItem();
        item.invItemName = itemName;
        item.invItemCount = itemCount;
        item.contents.Clear();
        item.SetupDetails(false);
        if(hasEmptySlotForItem(item))
        {
            AddItem(item);
        }
        else 
        {
            DropNewItem(item);
        }
	}

    public void AddItemOrDrop(InvItem item)
    {
        AddItemOrDrop(item, 0);
    }

    /// <summary>
    /// Same fit-or-drop rule for an existing item. fromClientOrServer is passed on to AddItem for
    /// network routing.
    /// </summary>
    public void AddItemOrDrop(InvItem item, int fromClientOrServer)
    {
        if(hasEmptySlotForItem(item))
        {
            AddItem(item, fromClientOrServer);
        }
        else 
        {
            DropNewItem(item);
        }
    }

    public InvItem AddItem(InvItem item)
    {
        return AddItem(item, 0);
    }

    /// <summary>
    /// Copies the item's fields into the long overload with itemAlreadyExists true. The passed
    /// object is not stored; a new InvItem built from it is, and it uses the same contents list
    /// object.
    /// </summary>
    public InvItem AddItem(InvItem item, int fromClientOrServer)
    {
        InvItem newItem = AddItem(item.invItemName, item.invItemCount, item.contents, item.chunks,
        item.sectors, -1, true, false, fromClientOrServer, item.itemNetID, item.equipped, item.itemType,
        item.isWeapon, item.tiedToItemCode, item.identifiedContents, item.specificChunk, item.specificSector, item.autoSortToolbarSlot, true);
        return newItem;
    }

    /// <summary>
    /// Same as the copy overload, but it targets slotNum and passes the puttingBack flag through.
    /// </summary>
    public InvItem AddItem(InvItem item, int slotNum, bool puttingBack)
    {
        InvItem newItem = AddItem(item.invItemName, item.invItemCount, item.contents, item.chunks,
        item.sectors, slotNum, true, puttingBack, 0, item.itemNetID, item.equipped, item.itemType,
        item.isWeapon, item.tiedToItemCode, item.identifiedContents, item.specificChunk, item.specificSector, item.autoSortToolbarSlot, true);
        return newItem;
    }

    /// <summary>
    /// Adds a fresh item by name. The server numbers it from the shared InvItem.totalInvItems
    /// counter (post-increment), and clients use a random ID of 10000..99999.
    /// </summary>
    public InvItem AddItem(string itemName, int itemCount)
    {
        int newItemNetId = 0;
        if(gc.serverPlayer)
        {
            newItemNetId = InvItem.totalInvItems++;
        }
        else if(!gc.serverPlayer)
        {
			newItemNetId = Random.Range(10000, 100000);
        }
        return AddItem(itemName, itemCount, null, null, null, -1, false, false, 0, newItemNetId, false, string.Empty, 
        false, 0, false, 0, 0, -1, false);
    }
    
    /// <summary>
    /// Sets both sound-suppression flags. The add methods reset each flag after one use.
    /// </summary>
    public void DontPlayPickupSounds(bool yesNo)
    {
        dontPlayPickupSound = yesNo;
        dontPlayPickupSound2 = yesNo;
    }
    
    /// <summary>
    /// Central add. It builds a fresh InvItem from the arguments, runs ItemSetup, then merges into
    /// a same-name slot, or writes slotNumber directly, or hands the new object to
    /// AddItemAtEmptySlot. It returns the new object, which is not the stored one after a merge.
    /// </summary>
    public InvItem AddItem(string itemName, int itemCount, List<string> contents, List<int> chunks, List<int> sectors, int slotNumber,
    bool notNew, bool puttingBack, int fromClientOrServer, int itemNetID, bool equipped, string itemType, bool isWeapon, int tiedToItemCode,
    bool identifiedContents, int specificChunk, int specificSector, int autoSortToolbarSlot, bool itemAlreadyExists)
    {
        if(gc.mainGUI != null && gc.mainGUI.invInterface != null)
        {
            gc.mainGUI.invInterface.DirtySlots();
        }
        // Nuggets never enter the inventory: they add to the unlock counter, the server broadcasts
        // them, and the method returns null.
        if(itemName == "Nugget")
        {
            gc.unlocks.AddNuggets(itemCount);
            if(gc.multiplayerMode && gc.serverPlayer)
            {
                gc.playerAgent.objectMult.CallRpcAddNuggets(itemCount);
            }
            return null;
        }

        InvItem item = new InvItem();

        item.invItemName = itemName;
        item.invItemCount = itemCount;
        if(contents != null)
        {
            // When contents is given, the new item uses that list object itself.
            item.contents = contents;
        }
        if(CompareTag("Agent"))
        {
            item.agent = agent;
        }
        else if(CompareTag("ObjectReal"))
        {
            item.objectReal = objectReal;
        }
        if(agent != null)
        {
            item.invInterface = agent.mainGUI.invInterface;
        }
        else if(objectReal != null)
        {
            item.invInterface = objectReal.mainGUI.invInterface;
        }
        item.ItemSetup(notNew);

        // A quest item with no free slot is parked in tempSlot, exactly as in AddItemAtEmptySlot.
        if(QuestItemCheck(item.invItemName) && !hasEmptySlot())
        {
            tempSlot = item;
            if(gc.loadComplete && !justPlayedPickup && (agent == null || !agent.isDummy) && !dontPlayPickupSound)
            {
                if(agent != null)
                {
                    PlayPickupSound(agent, item);
                }
                else if(objectReal != null)
                {
                    PlayPickupSound(objectReal, item);
                }
                StartCoroutine(JustPlayedPickupTimer());
            }

            if(agent != null && gc.multiplayerMode)
            {
                item.itemNetID = itemNetID;

                if(gc.serverPlayer && gc.loadComplete)
                {
                    agent.objectMult.AddItem(item, fromClientOrServer);
                }
                else if(!gc.serverPlayer && agent.localPlayer && gc.loadComplete && fromClientOrServer == 0)
                {
                    agent.objectMult.AddItem(item, fromClientOrServer);
                }
            }
            return item;
        }
        
        bool addItemAtEmptySlot = false;
        // Tracks the item that ends up holding the units: the stack it merged into, or the new
        // item.
        InvItem itemAlreadyInSlot = item;
        if(item.stackable || item.stackableContents)
        {
            if(!isSpecialInventory || !item.nonStackableInShop)
            {
                for(int i = 0; i < InvItemList.Count; i++)
                {
                    if(InvItemList[i].invItemName == itemName)
                    {
                        bool addedToStackable = false;
                        int weaponCount = 0;
                        int itemCount2 = 0;
                        if(InvItemList[i].invItemCount > InvItemList[i].maxAmmo)
                        {
                            weaponCount = InvItemList[i].invItemCount;
                        }
                        if(item.invItemCount > item.maxAmmo)
                        {
                            itemCount2 = item.invItemCount;
                        }
                        
                        // Same merge rules as AddItemAtEmptySlot, except that chunks and sectors
                        // come from the arguments, not the new item.
                        if(item.stackable)
                        {
                            InvItemList[i].invItemCount += item.invItemCount;
                            if(chunks != null)
                            {
                                for(int j = 0; j < chunks.Count; j++)
                                {
                                    InvItemList[i].chunks.Add(chunks[j]);
                                }
                            }
                            if(sectors != null)
                            {
                                for(int j = 0; j < sectors.Count; j++)
                                {
                                    InvItemList[i].sectors.Add(sectors[j]);
                                }
                            }
                            
                            if(item.invItemName == "Key" || item.invItemName == "KeyCard" || item.invItemName == "SafeCombination")
                            {
                                foreach(string content in item.contents)
                                {
                                    if(!InvItemList[i].contents.Contains(content))
                                    {
                                        InvItemList[i].contents.Add(content);
                                    }
                                }
                            }

                            itemAlreadyInSlot = InvItemList[i];
                            addedToStackable = true;
                        }
                        else if(item.stackableContents && item.contents[0] == InvItemList[i].contents[0])
                        {
                            InvItemList[i].invItemCount += item.invItemCount;
                            if(chunks != null)
                            {
                                for(int j = 0; j < chunks.Count; j++)
                                {
                                    InvItemList[i].chunks.Add(chunks[j]);
                                }
                            }
                            if(sectors != null)
                            {
                                for(int j = 0; j < sectors.Count; j++)
                                {
                                    InvItemList[i].sectors.Add(sectors[j]);
                                }
                            }

                            itemAlreadyInSlot = InvItemList[i];
                            addedToStackable = true;
                        }
                        
                        if(InvItemList[i].itemType == "WeaponProjectile" || InvItemList[i].itemType == "WeaponMelee")
                        {
                            if(weaponCount > 0 && itemCount2 < weaponCount)
                            {
                                InvItemList[i].invItemCount = weaponCount;
                            }
                            else if(itemCount2 > 0)
                            {
                                InvItemList[i].invItemCount = itemCount2;
                            }
                            else 
                            {
                                if(InvItemList[i].invItemCount > InvItemList[i].maxAmmo)
                                {
                                    InvItemList[i].invItemCount = InvItemList[i].maxAmmo;
                                }
                                
                                if(InvItemList[i].invItemName != "WaterPistol")
                                {
                                    foreach(string content in item.contents)
                                    {
                                        if(!InvItemList[i].contents.Contains(content))
                                        {
                                            InvItemList[i].contents.Add(content);
                                        }
                                    }
                                }
                            }
                        }
                        
                        if(addedToStackable)
                        {
                            addItemAtEmptySlot = true;
                            if(agent != null && agent.isPlayer > 0 && InvSlot.autoSort && !agent.worldSpaceGUI.openedUseOn)
                            {
                                StartCoroutine(EquipItemAnim(InvItemList[i]));
                            }
                            // With a target slot, a merged stack found elsewhere is moved into
                            // slotNumber, overwriting it, and its old slot is emptied without a
                            // toolbar refill.
                            if(slotNumber != i && slotNumber != -1)
                            {
                                InvItemList[slotNumber] = InvItemList[i];
                                DestroyItem(i, false);
                            }
                            break;
                        }
                    }
                }
            }
        }

        item.itemNetID = itemNetID;

        // Carries over the caller's fields (equip state, type, weapon flag, identifiers,
        // location), overriding what ItemSetup filled in.
        if(itemAlreadyExists)
        {
            item.equipped = equipped;
            item.itemType = itemType;
            item.isWeapon = isWeapon;
            item.tiedToItemCode = tiedToItemCode;
            item.identifiedContents = identifiedContents;
            item.specificChunk = specificChunk;
            item.specificSector = specificSector;

            if(chunks != null)
            {
                for(int j = 0; j < chunks.Count; j++)
                {
                    item.chunks.Add(chunks[j]);
                }
            }
            if(sectors != null)
            {
                for(int j = 0; j < sectors.Count; j++)
                {
                    item.sectors.Add(sectors[j]);
                }
            }
            
            if(item.invItemName == "Key" || item.invItemName == "KeyCard" || item.invItemName == "SafeCombination")
            {
                foreach(string content in item.contents)
                {
                    if(!item.contents.Contains(content))
                    {
                        item.contents.Add(content);
                    }
                }
            }
        }
        
        bool dontUpdateWeaponList = false;
        // Reads as (neither stackable flag) OR (no merge happened). With slotNumber -1,
        // AddItemAtEmptySlot handles the slot, sounds and network message. Its bool isn't checked,
        // so callers that must know whether the item fit should test hasEmptySlotForItem first, as
        // AddItemOrDrop does.
        if(!item.stackable && !item.stackableContents || !addItemAtEmptySlot)
        {
            if(slotNumber == -1)
            {
                AddItemAtEmptySlot(item, true, puttingBack, fromClientOrServer, itemNetID);
                dontUpdateWeaponList = true;
            }
            else 
            {
                // Direct slot writes set no owner references.
                InvItemList[slotNumber] = item;
            }
        }

        UpdateWeaponList();
        MoneyCheck();
        
        // item.agent is briefly cleared so AddToMoneyCount treats the money as coming from nowhere
        // and counts it.
        if(itemName == "Money" && agent != null)
        {
            item.agent = null;
            AddToMoneyCount(item);
            item.agent = agent;
        }

        if(itemName == "PropertyDeed")
        {
            hasPropertyDeed = true;
        }
        
        // Auto-equip is considered only when nothing was merged, using the tracked item.
        if(gc.loadComplete && !puttingBack && !CompareTag("SpecialInvDatabase") && !addItemAtEmptySlot)
        {
            StartCoroutine(ChooseAfterPickup(itemAlreadyInSlot));
        }
        
		// This sound check needs an agent, and dontPlayPickupSound is consumed right after,
		// whether or not the sound played.
		if(agent != null && gc.loadComplete && !justPlayedPickup && !agent.isDummy && !dontPlayPickupSound)
		{
            if(agent != null)
            {
                PlayPickupSound(agent, item);
            }
            else if(objectReal != null)
            {
                PlayPickupSound(objectReal, item);
            }
			StartCoroutine(JustPlayedPickupTimer());
		}
		dontPlayPickupSound = false;
        
        if(item.rechargeAmount > 0 && item.invItemCount > 1)
        {
            RechargeItem(item, false);
        }

        // The network message is skipped when AddItemAtEmptySlot already sent one, which
        // dontUpdateWeaponList marks despite its name.
        if(agent != null && !dontUpdateWeaponList && gc.multiplayerMode)
        {
            if(gc.serverPlayer && gc.loadComplete)
            {
                agent.objectMult.AddItem(item, fromClientOrServer);
            }
            else if(!gc.serverPlayer && agent.localPlayer && gc.loadComplete && fromClientOrServer == 0)
            {
                agent.objectMult.AddItem(item, fromClientOrServer);
            }
        }
		
        return item;
    }
}
