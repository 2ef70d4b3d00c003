/*
 * Keeps per-character and session-wide game state alive across scene loads, so that player
 * characters and their followers can be rebuilt on the next level. Store copies one agent's stats,
 * flags, appearance, traits, status effects and inventory into arrays indexed by slot, and
 * recurses to store up to five active followers in slots above the player's. Retrieval runs as
 * three coroutine-driven passes: RetrieveStats, RetrieveInventory and RetrieveStatusEffects. Each
 * pass waits until the target agent exists before writing the stored values back, and the last
 * step of the status-effect pass sets retrievedAllData. The Clear methods reset slots between
 * runs. RealAwake must run before any of these, because it allocates every array they index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SessionData : MonoBehaviour
{
    /// <summary>
    /// The single registered instance, set only by RealAwake. Awake uses it to destroy later
    /// duplicates. Store's follower recursion goes through gameController.sessionData rather than
    /// through this field.
    /// </summary>
    public static SessionData sessionData;

    /// <summary>
    /// Set by Store on every call for a slot of 5 or below, including the early exit taken when
    /// that slot has no EndStats entry.
    /// </summary>
    public bool gotData;

    /// <summary>
    /// The level seed, letter and number. Store copies it from loadLevel on player slots, and
    /// RetrieveSeeds writes it back.
    /// </summary>
    public string randomSeedLetter;

    public int randomSeedNum;

    /// <summary>
    /// ClearData resets this to an empty string.
    /// </summary>
    public string gameCode;

    /// <summary>
    /// Each per-slot array below is sized 30 by RealAwake and indexed by slot. Players use their
    /// own number; followers of players 1, 2, 3 and 4 use slots 6–10, 11–15, 16–20 and 21–25, and
    /// player 0's followers also start at 6. filled marks a slot written by Store, and ClearNPCData
    /// clears only flagged slots from 6 up.
    /// </summary>
    public bool[] filled;

    /// <summary>
    /// Under NewCharacterEveryLevel, for a multiplayer player at level end, this holds the next
    /// character picked for that player rather than the agent's current name.
    /// </summary>
    public string[] agentName;

    public string[] agentOriginalName;

    public string[] gender;

    
    public string[] firstName;

    public string[] lastName;

    /// <summary>
    /// Stored as 0 when Store finds a dead or ghost player on the server or on that player's own
    /// client.
    /// </summary>
    public float[] health;

    public float[] healthMax;

    public bool[] ghost;

    public bool[] zombified;

    public bool[] loud;

    public bool[] shapeShifter;

    public bool[] inhuman;

    public bool[] enforcer;

    public bool[] firefighter;

    public bool[] shirtless;

    public bool[] pantsless;

    public bool[] scary;

    public bool[] scary2;

    public bool[] confused;

    public bool[] diminutive;

    public bool[] upperCrusty;

    public bool[] enslavedByPlayer;

    public bool[] mutinous;

    public bool[] preventsMindControl;

    public bool[] preventStatusEffects;

    public bool[] wontFlee;
    public bool[] mustFlee;
    public bool[] originalWerewolf;

    public bool[] superSpecialAbility;
    
    public bool[] feelingLucky;
    public bool[] feelingUnlucky;

    /// <summary>
    /// RealAwake leaves this at 0, but ClearNormalData resets it to 1.
    /// </summary>
    public float[] hardToSeeFromDistance;

    public float[] timeSinceLastTookDrugs;

    public int[] enduranceStatDefault;

    public int[] enduranceStatMod;

        public int[] speedMax;

    public int[] speedStatDefault;

    public int[] speedStatMod;

    public int[] strength;

    public int[] strengthMax;

    public int[] strengthStatDefault;

    public int[] strengthStatMod;

    public int[] accuracyStatDefault;

    public int[] accuracyStatMod;

    /// <summary>
    /// Only ever reset in this class; Store and the retrieve methods do not copy it.
    /// </summary>
    public int[] critChance;

    /// <summary>
    /// The employer's player number: playerColor in multiplayer, isPlayer otherwise. RetrieveStats3
    /// maps 1 to 4 onto playerAgent to playerAgent4, and any other value, including 0, sets no
    /// employer.
    /// </summary>
    public int[] employerNum;

    /// <summary>
    /// Debt and investment are only zeroed here, by ClearDebtAndInvestments and the clear methods;
    /// no store or retrieve path reads them.
    /// </summary>
    public int[] debtAmount;

    public int[] investment;

    /// <summary>
    /// Remaining count of the equipped special ability. RetrieveInventory3 restores it only when
    /// that ability's itemType is WeaponProjectile.
    /// </summary>
    public int[] specialAbilityCount;

    /// <summary>
    /// RetrieveStats3 reads this at the agent's isPlayer index, not at playerNum.
    /// </summary>
    public int[] levelsGained;

    public string[] deathMethod;

    public string[] deathMethodItem;

    public string[] deathMethodObject;

    public string[] deathKiller;

    /// <summary>
    /// The agent's name at the time of Store. Under NewCharacterEveryLevel, RetrieveInventory3 uses
    /// it to find the starting items exclusive to the replaced character and to pick an item that
    /// may be dropped.
    /// </summary>
    public string[] previousAgentName;

    public int[] modMeleeSkill;

    public int[] modGunSkill;

    public int[] modToughness;

    public int[] modVigilant;

    /// <summary>
    /// Store fills these lists with the agent's own StatusEffect and Trait objects.
    /// RetrieveStatusEffects3 hands the lists themselves to the agent and then nulls the slot.
    /// </summary>
    public List<StatusEffect>[] statusEffectList;

    public List<Trait>[] traitList;

    /// <summary>
    /// Store adds the agent's InvItem objects themselves, not copies. RetrieveInventory3 moves them
    /// into the new agent's inventory and then nulls the slot.
    /// </summary>
    public List<InvItem>[] invItemList;

    /// <summary>
    /// RealAwake creates an empty list for each slot; this class only clears them.
    /// </summary>
    public List<string>[] shownTraits;

    /// <summary>
    /// Only the name and count of these items are used. RetrieveInventory3 looks up a matching item
    /// in the restored inventory and equips that item instead.
    /// </summary>
    public InvItem[] equippedWeapon;

    public InvItem[] equippedSpecialAbility;

    public InvItem[] equippedArmor;

    public InvItem[] equippedArmorHead;

    public InvItem[] defaultArmorHead;

    public int[] skillPoints;

    /// <summary>
    /// Starts at 1 per slot, both in RealAwake and after ClearDataIndividual.
    /// </summary>
    public int[] skillLevel;

    /// <summary>
    /// Starts at -5. ClearDataIndividual uses -3 in QuickGame unless the player is quitting to the
    /// main menu.
    /// </summary>
    public int[] electionScore;

    public bool[] electionBribedMob;

    public bool[] setInitialCategories;

    public string[] category1;

    public string[] category2;

    public string[] category3;
    

    public int[] drankAlcoholicBeverages;

    public int[] firesExtinguished;

    public int[] usedOnlyFists;

    public string[] bigQuest;

    public string[] bigQuestStatusGame;

    public string[] bigQuestStatusTheme;

    public int[] bigQuestCountGame;

    public int[] bigQuestCountTheme;

    /// <summary>
    /// RealAwake does not allocate these two lists, and ClearData calls Clear on
    /// agentsCompletedBigQuest, so it has to be assigned before ClearData runs.
    /// </summary>
    public List<string> bigQuestsCompleted;

    public List<int> agentsCompletedBigQuest;

    /// <summary>
    /// Session-wide counters. ClearDataIndividual resets them on every call, so ClearData resets
    /// them once for each slot it clears.
    /// </summary>
    public int gangbangersKilled;

    public int gravestonesDestroyed;

    /// <summary>
    /// Store adds the level's total only when storing player 1, so the total is counted once per
    /// level rather than once per player.
    /// </summary>
    public float timeTakenTotal;

    /// <summary>
    /// Both prices start at 1 and are reset to 1 by ClearData.
    /// </summary>
    public float stockPrice;

    public float currentStockPrice;

    public Color32[] skinColor;

    public string[] skinColorName;

    public Color32[] hairColor;

    public string[] hairColorName;

    public Color32[] facialHairColor;

    public string[] facialHairColorName;

    public Color32[] bodyColor;

    public Color32[] legsColor;
    
    public Color32[] eyesColor;

    public string[] bodyType;

    public string[] bodyColorName;

    public string[] legsColorName;

    public string[] hairType;

    public string[] facialHairType;

    public string[] headPieceType;

    public bool[] canHaveFacialHair;

    public bool[] cantShowHairUnderHeadPiece;
	
	public SaveCharacterData[] customCharacterData;

    /// <summary>
    /// RealAwake creates entries for slots 1 to 29 only, so slot 0 stays null, and ClearNPCData
    /// nulls the follower slots it clears. Store and ClearData both treat a null entry as an unused
    /// slot.
    /// </summary>
    public EndStats[] endStats;

    /// <summary>
    /// Sized 4, unlike the 30-slot arrays; ClearData sets every entry back to false.
    /// </summary>
    public bool[] fourPlayerActive;

    /// <summary>
    /// Store takes GameController's list references and RetrieveStats3 hands them back, so between
    /// those calls both sides hold the same list objects.
    /// </summary>
    public List<string> syringesIdentified;

    public List<SyringeReference> syringeReferences;

    public List<string> syringeColorsAvailable;

    public List<string> questItemsGiven;

    public List<int> usedChunks;

    /// <summary>
    /// Store replaces both dictionaries with the ones held by gameController.rnd. No retrieve
    /// method in this class writes them back.
    /// </summary>
    public Dictionary<string, RandomList> randomListTable;

    public Dictionary<string, RandomList> randomListTableStatic;

    /// <summary>
    /// The pool of character names for NewCharacterEveryLevel. On the server, Store removes each
    /// name it assigns to a player.
    /// </summary>
    public List<string> availableAgentsNewCharacterEveryLevel;

    public string nextLevelFeeling;

    public bool charactersExceed;

    public bool didCanalHoles;

    /// <summary>
    /// 3 at start and again after ClearData.
    /// </summary>
    public int continues;

    public int levelTheme = -1;

    /// <summary>
    /// Destroys this object when a different instance is already registered. Registration happens
    /// only in RealAwake, so a second instance created before that call survives Awake.
    /// </summary>
    private void Awake()
    {
        if (sessionData != this && sessionData != null)
        {
            Destroy(base.gameObject);
        }
    }

    /// <summary>
    /// Initializes the singleton once. While sessionData is set, a later call on any instance
    /// returns at once. It must run before Store, the retrieve methods or the clear methods,
    /// because it allocates every per-slot array they index.
    /// </summary>
    public void RealAwake()
    {
        if (!(sessionData == null))
        {
            return;
        }
        // Keeps this object, and all data stored on it, alive when the next scene loads.
        DontDestroyOnLoad(base.gameObject);
        sessionData = this;
        filled = new bool[30];
        agentName = new string[30];
        agentOriginalName = new string[30];
        gender = new string[30];
        firstName = new string[30];
        lastName = new string[30];
        health = new float[30];
        healthMax = new float[30];
        ghost = new bool[30];
        zombified = new bool[30];
        loud = new bool[30];
        shapeShifter = new bool[30];
        inhuman = new bool[30];
        enforcer = new bool[30];
        firefighter = new bool[30];
        shirtless = new bool[30];
        pantsless = new bool[30];
        scary = new bool[30];
        scary2 = new bool[30];
        feelingLucky = new bool[30];
        feelingUnlucky = new bool[30];
        confused = new bool[30];
        diminutive = new bool[30];
        upperCrusty = new bool[30];
        enslavedByPlayer = new bool[30];
        mutinous = new bool[30];
        preventsMindControl = new bool[30];
        preventStatusEffects = new bool[30];
        wontFlee = new bool[30];
        mustFlee = new bool[30];
        originalWerewolf = new bool[30];
        superSpecialAbility = new bool[30];
        timeSinceLastTookDrugs = new float[30];
        hardToSeeFromDistance = new float[30];
        enduranceStatDefault = new int[30];
        enduranceStatMod = new int[30];
        speedMax = new int[30];
        speedStatDefault = new int[30];
        speedStatMod = new int[30];
        strength = new int[30];
        strengthMax = new int[30];
        strengthStatDefault = new int[30];
        strengthStatMod = new int[30];
        accuracyStatDefault = new int[30];
        accuracyStatMod = new int[30];
        critChance = new int[30];
        employerNum = new int[30];
        debtAmount = new int[30];
        investment = new int[30];
        specialAbilityCount = new int[30];
        levelsGained = new int[30];
        deathMethod = new string[30];
        deathMethodItem = new string[30];
        deathMethodObject = new string[30];
        deathKiller = new string[30];
        previousAgentName = new string[30];
        modMeleeSkill = new int[30];
        modGunSkill = new int[30];
        modToughness = new int[30];
        modVigilant = new int[30];
        statusEffectList = new List<StatusEffect>[30];
        traitList = new List<Trait>[30];
        invItemList = new List<InvItem>[30];
        shownTraits = new List<string>[30];
        // Only shownTraits gets its inner lists here. statusEffectList, traitList and invItemList
        // stay null for each slot until Store creates them.
        for (int i = 0; i < 30; i++)
        {
            shownTraits[i] = new List<string>();
        }
        equippedWeapon = new InvItem[30];
        equippedSpecialAbility = new InvItem[30];
        equippedArmor = new InvItem[30];
        equippedArmorHead = new InvItem[30];
        defaultArmorHead = new InvItem[30];
        skillLevel = new int[30];
        // Skill level starts at 1, not 0, matching the value ClearDataIndividual restores.
        for (int j = 0; j < 30; j++)
        {
            skillLevel[j] = 1;
        }
        skillPoints = new int[30];
        electionScore = new int[30];
        // Election score starts at -5 for every slot, the same value ClearDataIndividual uses
        // outside QuickGame.
        for (int k = 0; k < 30; k++)
        {
            electionScore[k] = -5;
        }
        electionBribedMob = new bool[30];
        setInitialCategories = new bool[30];
        category1 = new string[30];
        category2 = new string[30];
        category3 = new string[30];
        drankAlcoholicBeverages = new int[30];
        firesExtinguished = new int[30];
        usedOnlyFists = new int[30];
        bigQuest = new string[30];
        bigQuestStatusGame = new string[30];
        bigQuestStatusTheme = new string[30];
        bigQuestCountGame = new int[30];
        bigQuestCountTheme = new int[30];
        skinColor = new Color32[30];
        skinColorName = new string[30];
        hairColor = new Color32[30];
        hairColorName = new string[30];
        facialHairColor = new Color32[30];
        facialHairColorName = new string[30];
        bodyColor = new Color32[30];
        legsColor = new Color32[30];
        eyesColor = new Color32[30];
        bodyType = new string[30];
        bodyColorName = new string[30];
        legsColorName = new string[30];
        hairType = new string[30];
        facialHairType = new string[30];
        headPieceType = new string[30];
        canHaveFacialHair = new bool[30];
        cantShowHairUnderHeadPiece = new bool[30];
        customCharacterData = new SaveCharacterData[30];
        endStats = new EndStats[30];
        // The loop starts at 1, so endStats[0] stays null. A Store for slot 0 takes the early
        // exit, and ClearData skips slot 0.
        for (int m = 1; m < 30; m++)
        {
            endStats[m] = new EndStats();
        }
        fourPlayerActive = new bool[4];
        usedChunks = new List<int>();
        randomListTable = new Dictionary<string, RandomList>();
        randomListTableStatic = new Dictionary<string, RandomList>();
        availableAgentsNewCharacterEveryLevel = new List<string>();
        // Session defaults, matching the values ClearData restores.
        continues = 3;
        levelTheme = -1;
        stockPrice = 1f;
        currentStockPrice = 1f;
    }

    private void Start()
    {
    }

    /// <summary>
    /// Captures one agent into slot playerNum. It finds the player agent for that slot, falling
    /// back to npcAgent. For slots of 5 or below it also adds the level's stats to endStats, takes
    /// the seed and shared GameController lists, and stores followers. It then copies every
    /// per-agent field. With isLevelEnd it also unlinks items from the old agent and destroys items
    /// meant to vanish at level end.
    /// </summary>
    public void Store(int playerNum, Agent npcAgent, bool isLevelEnd)
    {
        Debug.Log("SessionData Store: " + playerNum + " - " + npcAgent);
        GameController gameController = GameController.gameController;
        Agent agent = null;
        // Multiplayer player slots are matched by playerColor; single-player slots and slot 0 are
        // matched by isPlayer.
        if (gameController.multiplayerMode && playerNum > 0)
        {
            for (int i = 0; i < gameController.playerAgentList.Count; i++)
            {
                if (gameController.playerAgentList[i].playerColor == playerNum)
                {
                    agent = gameController.playerAgentList[i];
                    break;
                }
            }
        }
        else
        {
            for (int j = 0; j < gameController.playerAgentList.Count; j++)
            {
                if (gameController.playerAgentList[j].isPlayer == playerNum)
                {
                    agent = gameController.playerAgentList[j];
                    break;
                }
            }
        }
        // A client quitting to the main menu stores its own playerAgent, whatever the lookup above
        // found.
        if (!gameController.serverPlayer && gameController.loadLevel.quittingToMainMenu)
        {
            agent = gameController.playerAgent;
        }
        // Follower slots find no player with that number, so npcAgent supplies the agent.
        if (agent == null)
        {
            agent = npcAgent;
        }
        // Any slot of 5 or below whose EndStats is null, which includes slot 0, stores nothing
        // except gotData.
        if (endStats[playerNum] == null && playerNum <= 5)
        {
            Debug.LogError("Couldn't store data for player " + playerNum);
            gotData = true;
            return;
        }
        // Only player slots add to stats and store followers; follower slots skip straight to the
        // field copy below.
        if (playerNum <= 5)
        {
            Debug.Log("Store MyAgent: " + agent + " - " + playerNum);
            gotData = true;
            randomSeedLetter = gameController.loadLevel.randomSeedLetter;
            randomSeedNum = gameController.loadLevel.randomSeedNum;
            // Stats add up across levels and are zeroed only by ClearDataIndividual. For example,
            // 4 kills stored earlier plus 3 this level gives 7.
            endStats[playerNum].killed += gameController.stats.killed[playerNum];
            endStats[playerNum].knockedOut += gameController.stats.knockedOut[playerNum];
            endStats[playerNum].indirectlyKilled += gameController.stats.indirectlyKilled[playerNum];
            endStats[playerNum].innocentsKilled += gameController.stats.innocentsKilled[playerNum];
            endStats[playerNum].angered += gameController.stats.angered[playerNum];
            endStats[playerNum].damageTaken += gameController.stats.damageTaken[playerNum];
            endStats[playerNum].timeTaken += gameController.stats.timeTaken[playerNum];
            endStats[playerNum].destruction += gameController.stats.destruction[playerNum];
            endStats[playerNum].stoleItems += gameController.stats.stoleItems[playerNum];
            endStats[playerNum].treasuresFound += gameController.stats.treasuresFound[playerNum];
            endStats[playerNum].moneyFound += gameController.stats.moneyFound[playerNum];
            endStats[playerNum].moneySpent += gameController.stats.moneySpent[playerNum];
            endStats[playerNum].itemsUsed += gameController.stats.itemsUsed[playerNum];
            // Once true, the gun and melee flags stay true until ClearDataIndividual clears them.
            if (gameController.stats.gunsUsed[playerNum])
            {
                this.endStats[playerNum].gunsUsed = true;
            }
            if (gameController.stats.meleeUsed[playerNum])
            {
                this.endStats[playerNum].meleeUsed = true;
            }
            if (playerNum == 1)
            {
                timeTakenTotal += gameController.stats.timeTakenTotal;
            }
            // These are references, not copies; RetrieveStats3 assigns the same list objects back
            // to GameController.
            syringesIdentified = gameController.syringesIdentified;
            syringeReferences = gameController.syringeReferences;
            syringeColorsAvailable = gameController.syringeColorsAvailable;
            questItemsGiven = gameController.quests.questItemsGiven;
            randomListTable = gameController.rnd.randomListTable;
            randomListTableStatic = gameController.rnd.randomListTableStatic;
            // First follower slot: player 2 starts at 11, player 3 at 16, player 4 at 21 and any
            // other number at 6. For example, player 3's followers land in slots 16 to 20.
            int employeeSlot = 6;
            if (playerNum == 2)
            {
                employeeSlot = 11;
            }
            else if (playerNum == 3)
            {
                employeeSlot = 16;
            }
            else if (playerNum == 4)
            {
                employeeSlot = 21;
            }
            int employeesStored = 0;
            try
            {
                // Stores living, active agents employed by this agent. An agent that cannot
                // normally change levels goes only if its employer has AgentsFollowToNextLevel,
                // and is then marked able to.
                for (int k = 0; k < gameController.agentList.Count; k++)
                {
                    Agent employee = gameController.agentList[k];
                    bool isDead = false;
                    // An agent counts as dead when it is dead and not faking, or when its health
                    // is at or below 0.
                    if ((employee.dead && !employee.fakeDead) || employee.health <= 0f)
                    {
                        isDead = true;
                    }
                    // Skips the player itself, agents with another employer, dead agents and
                    // inactive game objects.
                    if (!(employee != agent) || !(employee.employer == agent) || isDead || !employee.gameObject.activeSelf)
                    {
                        continue;
                    }
                    if (!employee.canGoBetweenLevels)
                    {
                        if (!agent.statusEffects.hasTrait("AgentsFollowToNextLevel"))
                        {
                            continue;
                        }
                        employee.canGoBetweenLevels = true;
                    }
                    // The recursive call uses a follower slot above 5, so it skips the
                    // stats-and-followers block and never recurses further.
                    gameController.sessionData.Store(employeeSlot, employee, isLevelEnd);
                    employeesStored++;
                    employeeSlot++;
                    // The cap of five keeps player 1's range of 6 to 10 from reaching player 2's
                    // first slot at 11.
                    if (employeesStored == 5)
                    {
                        break;
                    }
                }
            }
            catch
            {
                // An exception ends follower storing for this player; followers stored before it
                // keep their slots.
                Debug.LogError("Error storing agent employees: " + agent);
            }
        }
        filled[playerNum] = true;
        // Under NewCharacterEveryLevel, a player in multiplayer at level end is stored under the
        // next character picked for it in objectMult, chosen by player colour 1 to 4, instead of
        // its current name.
        if (gameController.challenges.Contains("NewCharacterEveryLevel") && (agent.isPlayer != 0 || agent.playerColor != 0) && gameController.multiplayerMode && isLevelEnd)
        {
            if (agent.playerColor == 1)
            {
                agentName[playerNum] = gameController.playerAgent.objectMult.setNewChar1;
            }
            else if (agent.playerColor == 2)
            {
                agentName[playerNum] = gameController.playerAgent.objectMult.setNewChar2;
            }
            else if (agent.playerColor == 3)
            {
                agentName[playerNum] = gameController.playerAgent.objectMult.setNewChar3;
            }
            else if (agent.playerColor == 4)
            {
                agentName[playerNum] = gameController.playerAgent.objectMult.setNewChar4;
            }
            // The server also records the pick in nextCharacter at colour minus 1, so colour 3
            // writes index 2. It then removes the name from availableAgentsNewCharacterEveryLevel.
            if (gameController.serverPlayer)
            {
                if (agent.playerColor == 1)
                {
                    gameController.networkManagerExtra.nextCharacter[0] = gameController.playerAgent.objectMult.setNewChar1;
                }
                else if (agent.playerColor == 2)
                {
                    gameController.networkManagerExtra.nextCharacter[1] = gameController.playerAgent.objectMult.setNewChar2;
                }
                else if (agent.playerColor == 3)
                {
                    gameController.networkManagerExtra.nextCharacter[2] = gameController.playerAgent.objectMult.setNewChar3;
                }
                else if (agent.playerColor == 4)
                {
                    gameController.networkManagerExtra.nextCharacter[3] = gameController.playerAgent.objectMult.setNewChar4;
                }
                availableAgentsNewCharacterEveryLevel.Remove(agentName[playerNum]);
            }
        }
        else
        {
            agentName[playerNum] = agent.agentName;
        }
        agentOriginalName[playerNum] = agent.agentOriginalName;
        gender[playerNum] = agent.gender;
        firstName[playerNum] = agent.firstName;
        lastName[playerNum] = agent.lastName;
        ghost[playerNum] = agent.ghost;
        zombified[playerNum] = agent.zombified;
        loud[playerNum] = agent.loud;
        shapeShifter[playerNum] = agent.shapeShifter;
        inhuman[playerNum] = agent.inhuman;
        enforcer[playerNum] = agent.enforcer;
        // Each of these flags is read in its own try block. An exception while reading one leaves
        // that slot's old value in place and lets the rest of the copy continue.
        try
        {
            firefighter[playerNum] = agent.firefighter;
        }
        catch
        {
        }
        shirtless[playerNum] = agent.shirtless;
        pantsless[playerNum] = agent.pantsless;
        scary[playerNum] = agent.scary;
        try
        {
            scary2[playerNum] = agent.scary2;
        }
        catch
        {
        }
        try
        {
            feelingLucky[playerNum] = agent.feelingLucky;
            feelingUnlucky[playerNum] = agent.feelingUnlucky;
        }
        catch
        {
        }
        confused[playerNum] = agent.confused;
        try
        {
            diminutive[playerNum] = agent.diminutive;
        }
        catch
        {
        }
        upperCrusty[playerNum] = agent.upperCrusty;
        enslavedByPlayer[playerNum] = agent.enslavedByPlayer;
        mutinous[playerNum] = agent.mutinous;
        try
        {
            preventsMindControl[playerNum] = agent.preventsMindControl;
            preventStatusEffects[playerNum] = agent.preventStatusEffects;
            wontFlee[playerNum] = agent.wontFlee;
            mustFlee[playerNum] = agent.mustFlee;
            originalWerewolf[playerNum] = agent.originalWerewolf;
        }
        catch
        {
        }
        try
        {
            superSpecialAbility[playerNum] = agent.oma.superSpecialAbility;
        }
        catch
        {
        }
        hardToSeeFromDistance[playerNum] = agent.hardToSeeFromDistance;
        timeSinceLastTookDrugs[playerNum] = agent.timeSinceLastTookDrugs;
        // A dead, ghost or 0-health player, handled on the server or by its own client, is stored
        // as a ghost, and the agent's own health is forced to 0. RetrieveStatusEffects4 later sees
        // this and respawns it as a ghost.
        if ((agent.dead || agent.ghost || agent.health <= 0f) && (agent.isPlayer > 0 || agent.playerColor != 0) && (gameController.serverPlayer || agent.localPlayer))
        {
            Debug.Log("SessionData Ghost: " + agent + " - " + agent.playerColor + " - " + agent.dead + " - " + agent.ghost + " - " + agent.health);
            ghost[playerNum] = true;
            agent.health = 0f;
        }
        health[playerNum] = agent.health;
        healthMax[playerNum] = agent.healthMax;
        enduranceStatDefault[playerNum] = agent.enduranceStatDefault;
        enduranceStatMod[playerNum] = agent.enduranceStatMod;
        speedMax[playerNum] = agent.speedMax;
        speedStatDefault[playerNum] = agent.speedStatDefault;
        speedStatMod[playerNum] = agent.speedStatMod;
        strength[playerNum] = agent.strength;
        strengthMax[playerNum] = agent.strengthMax;
        strengthStatDefault[playerNum] = agent.strengthStatDefault;
        strengthStatMod[playerNum] = agent.strengthStatMod;
        accuracyStatDefault[playerNum] = agent.accuracyStatDefault;
        accuracyStatMod[playerNum] = agent.accuracyStatMod;
        deathMethod[playerNum] = agent.deathMethod;
        deathMethodItem[playerNum] = agent.deathMethodItem;
        deathMethodObject[playerNum] = agent.deathMethodObject;
        deathKiller[playerNum] = agent.deathKiller;
        // Recorded from the current name so the next level can tell which character's exclusive
        // starting items to strip.
        previousAgentName[playerNum] = agent.agentName;
        try
        {
            // The count is stored only when a special ability is equipped; otherwise the slot
            // keeps its previous value.
            if (agent.inventory.equippedSpecialAbility != null)
            {
                specialAbilityCount[playerNum] = agent.inventory.equippedSpecialAbility.invItemCount;
            }
        }
        catch
        {
        }
        try
        {
            bigQuest[playerNum] = agent.bigQuest;
            Debug.Log("Storing BigQuest: " + playerNum + " - " + agent + " - " + agent.bigQuest);
        }
        catch
        {
            Debug.LogError("Couldn't Store BigQuest: " + playerNum + " - " + agent + " - " + agent.bigQuest);
        }
        try
        {
            setInitialCategories[playerNum] = agent.setInitialCategories;
            category1[playerNum] = agent.category1;
            category2[playerNum] = agent.category2;
            category3[playerNum] = agent.category3;
        }
        catch
        {
        }
        modMeleeSkill[playerNum] = agent.modMeleeSkill;
        modGunSkill[playerNum] = agent.modGunSkill;
        modToughness[playerNum] = agent.modToughness;
        modVigilant[playerNum] = agent.modVigilant;
        // With no employer the slot keeps its previous value; only ClearNormalData resets it to 0.
        if (agent.employer != null)
        {
            if (gameController.multiplayerMode)
            {
                employerNum[playerNum] = agent.employer.playerColor;
            }
            else
            {
                employerNum[playerNum] = agent.employer.isPlayer;
            }
        }
        // Fresh lists on every call, so lists handed out by an earlier retrieve are not reused for
        // this slot.
        statusEffectList[playerNum] = new List<StatusEffect>();
        traitList[playerNum] = new List<Trait>();
        statusEffectList[playerNum].Clear();
        traitList[playerNum].Clear();
        // Copies the agent's own effect and trait objects into the slot lists, skipping either
        // list when the agent's is null.
        if (agent.statusEffects.StatusEffectList != null)
        {
            for (int l = 0; l < agent.statusEffects.StatusEffectList.Count; l++)
            {
                statusEffectList[playerNum].Add(agent.statusEffects.StatusEffectList[l]);
            }
        }
        if (agent.statusEffects.TraitList != null)
        {
            for (int m = 0; m < agent.statusEffects.TraitList.Count; m++)
            {
                traitList[playerNum].Add(agent.statusEffects.TraitList[m]);
            }
        }
        // At level end every item drops its links to the agent, inventory, interface and world
        // object. RetrieveInventory3 sets agent, database and invInterface again for the new
        // agent.
        if (isLevelEnd)
        {
            foreach (InvItem invItem in agent.inventory.InvItemList)
            {
                invItem.agent = null;
                invItem.database = null;
                invItem.invInterface = null;
                invItem.objectReal = null;
            }
            // This acts on the head piece kept from the previous Store, because the slot is
            // overwritten only further down.
            if (defaultArmorHead[playerNum] != null)
            {
                defaultArmorHead[playerNum].agent = null;
                defaultArmorHead[playerNum].database = null;
                defaultArmorHead[playerNum].invInterface = null;
                defaultArmorHead[playerNum].objectReal = null;
            }
        }
        // The stored list holds the same item objects as the agent's inventory.
        invItemList[playerNum] = new List<InvItem>();
        if (agent.inventory.InvItemList != null)
        {
            for (int n = 0; n < agent.inventory.InvItemList.Count; n++)
            {
                invItemList[playerNum].Add(agent.inventory.InvItemList[n]);
            }
        }
        equippedWeapon[playerNum] = agent.inventory.equippedWeapon;
        equippedSpecialAbility[playerNum] = agent.inventory.equippedSpecialAbility;
        equippedArmor[playerNum] = agent.inventory.equippedArmor;
        equippedArmorHead[playerNum] = agent.inventory.equippedArmorHead;
        defaultArmorHead[playerNum] = agent.inventory.defaultArmorHead;
        skinColor[playerNum] = agent.agentHitboxScript.skinColor;
        skinColorName[playerNum] = agent.agentHitboxScript.skinColorName;
        hairColor[playerNum] = agent.agentHitboxScript.hairColor;
        hairColorName[playerNum] = agent.agentHitboxScript.hairColorName;
        facialHairColor[playerNum] = agent.agentHitboxScript.facialHairColor;
        facialHairColorName[playerNum] = agent.agentHitboxScript.facialHairColorName;
        bodyColor[playerNum] = agent.agentHitboxScript.bodyColor;
        legsColor[playerNum] = agent.agentHitboxScript.legsColor;
        eyesColor[playerNum] = agent.agentHitboxScript.eyesColor;
        // Body type and the body and legs colour names come from customCharacterData only for
        // Custom agents; other agents leave these slots as they were.
        if (agent.agentName == "Custom")
        {
            bodyType[playerNum] = agent.customCharacterData.bodyType;
            bodyColorName[playerNum] = agent.customCharacterData.bodyColorName;
            legsColorName[playerNum] = agent.customCharacterData.legsColorName;
        }
        hairType[playerNum] = agent.agentHitboxScript.hairType;
        facialHairType[playerNum] = agent.agentHitboxScript.facialHairType;
        headPieceType[playerNum] = agent.agentHitboxScript.headPieceType;
        canHaveFacialHair[playerNum] = agent.agentHitboxScript.canHaveFacialHair;
        cantShowHairUnderHeadPiece[playerNum] = agent.agentHitboxScript.cantShowHairUnderHeadPiece;
        customCharacterData[playerNum] = agent.customCharacterData;
        // Items marked destroyAtLevelEnd or questItem are destroyed on the agent and replaced in
        // the stored list by a blank new InvItem, so the list keeps its length and index order.
        if (isLevelEnd)
        {
            for (int num3 = 0; num3 < invItemList[playerNum].Count; num3++)
            {
                InvItem invItem2 = invItemList[playerNum][num3];
                if (invItem2.destroyAtLevelEnd || invItem2.questItem)
                {
                    agent.inventory.DestroyItem(invItem2);
                    invItemList[playerNum][num3] = new InvItem();
                }
            }
            gameController = null;
        }
    }

    /// <summary>
    /// Writes the stored seed back to loadLevel. Only Store on a player slot sets that seed.
    /// </summary>
    public void RetrieveSeeds()
    {
        GameController gameController = GameController.gameController;
        gameController.loadLevel.randomSeedLetter = randomSeedLetter;
        gameController.loadLevel.randomSeedNum = randomSeedNum;
        gameController = null;
    }

    /// <summary>
    /// Starts the stats pass as a coroutine so it can wait for the agent to exist.
    /// </summary>
    public void RetrieveStats(int playerNum, Agent npcAgent)
    {
        StartCoroutine(RetrieveStats2(playerNum, npcAgent));
    }

    /// <summary>
    /// Polls once per frame for the player agent with this slot's number, falling back to npcAgent.
    /// With a non-null npcAgent it finishes on the first frame.
    /// </summary>
    public IEnumerator RetrieveStats2(int playerNum, Agent npcAgent)
    {
        GameController gc = GameController.gameController;
        Agent myAgent = null;
        while (true)
        {
            if (gc.multiplayerMode && playerNum > 0)
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].playerColor == playerNum)
                    {
                        myAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }
            else
            {
                for (int j = 0; j < gc.playerAgentList.Count; j++)
                {
                    if (gc.playerAgentList[j].isPlayer == playerNum)
                    {
                        myAgent = gc.playerAgentList[j];
                        break;
                    }
                }
            }
            if (myAgent == null)
            {
                myAgent = npcAgent;
            }
            if (!(myAgent == null))
            {
                break;
            }
            yield return null;
        }
        RetrieveStats3(myAgent, playerNum, npcAgent);
    }

    /// <summary>
    /// Writes identity, stats, employer and appearance back onto the agent, then hands the shared
    /// lists back to GameController. Under NewCharacterEveryLevel a player keeps the new
    /// character's stats and appearance; only its health is carried over, capped to the new
    /// healthMax.
    /// </summary>
    public void RetrieveStats3(Agent myAgent, int playerNum, Agent npcAgent)
    {
        Debug.Log("RetrieveStats3: " + myAgent + " - " + playerNum + " - " + npcAgent);
        GameController gameController = GameController.gameController;
        // Under the challenge, players take the stored name only in multiplayer when no saved game
        // is loading, and the body strings are rebuilt in either case.
        if (gameController.challenges.Contains("NewCharacterEveryLevel") && (myAgent.isPlayer != 0 || myAgent.playerColor != 0))
        {
            if (gameController.multiplayerMode && !gameController.saveGame.loadingSavedGame)
            {
                myAgent.agentName = agentName[playerNum];
                myAgent.agentRealName = gameController.nameDB.GetName(agentName[playerNum], "Agent");
            }
            myAgent.agentHitboxScript.SetupBodyStrings();
        }
        else
        {
            myAgent.agentName = agentName[playerNum];
            // Custom agents keep their existing real name; other agents look it up in nameDB by
            // agent name.
            if (myAgent.agentName != "Custom")
            {
                myAgent.agentRealName = gameController.nameDB.GetName(agentName[playerNum], "Agent");
            }
        }
        myAgent.agentOriginalName = agentOriginalName[playerNum];
        if (myAgent.agentName == "Zombie")
        {
            myAgent.agentHitboxScript.SetupBodyStrings();
        }
        myAgent.gender = gender[playerNum];
        myAgent.firstName = firstName[playerNum];
        myAgent.lastName = lastName[playerNum];
        // Health is carried over in every case, before the stat block below, which challenge
        // players skip.
        myAgent.health = health[playerNum];
        // Indexed by the agent's isPlayer rather than playerNum, so a non-player agent with
        // isPlayer 0 reads slot 0.
        myAgent.skillPoints.levelsGained = levelsGained[myAgent.isPlayer];
        if (!gameController.challenges.Contains("NewCharacterEveryLevel") || (myAgent.isPlayer == 0 && myAgent.playerColor == 0))
        {
            myAgent.healthMax = healthMax[playerNum];
            if (gameController.multiplayerMode)
            {
                // In multiplayer the networked copy takes the integer part, so a healthMax of 72.5
                // becomes 72.
                myAgent.oma.healthMax = (int)myAgent.healthMax;
            }
            myAgent.enduranceStatDefault = enduranceStatDefault[playerNum];
            myAgent.enduranceStatMod = enduranceStatMod[playerNum];
            myAgent.speedMax = speedMax[playerNum];
            myAgent.speedStatDefault = speedStatDefault[playerNum];
            myAgent.speedStatMod = speedStatMod[playerNum];
            myAgent.strength = strength[playerNum];
            myAgent.strengthMax = strengthMax[playerNum];
            myAgent.strengthStatDefault = strengthStatDefault[playerNum];
            myAgent.strengthStatMod = strengthStatMod[playerNum];
            myAgent.accuracyStatDefault = accuracyStatDefault[playerNum];
            myAgent.accuracyStatMod = accuracyStatMod[playerNum];
            myAgent.deathMethod = deathMethod[playerNum];
            myAgent.deathMethodItem = deathMethodItem[playerNum];
            myAgent.deathMethodObject = deathMethodObject[playerNum];
            myAgent.deathKiller = deathKiller[playerNum];
            try
            {
                myAgent.bigQuest = bigQuest[playerNum];
                Debug.Log("Set BigQuest from SessionData: " + playerNum + " - " + myAgent + " - " + myAgent.bigQuest);
            }
            catch
            {
                Debug.LogError("Couldn't retrieve Big Quest: " + playerNum + " - " + myAgent);
            }
            myAgent.modMeleeSkill = modMeleeSkill[playerNum];
            myAgent.modGunSkill = modGunSkill[playerNum];
            myAgent.modToughness = modToughness[playerNum];
            myAgent.modVigilant = modVigilant[playerNum];
            try
            {
                myAgent.setInitialCategories = setInitialCategories[playerNum];
                myAgent.category1 = category1[playerNum];
                myAgent.category2 = category2[playerNum];
                myAgent.category3 = category3[playerNum];
            }
            catch
            {
            }
        }
        else if (myAgent.health > myAgent.healthMax)
        {
            myAgent.health = myAgent.healthMax;
        }
        // Maps the stored employer number onto the matching player agent; with 0 or a value above
        // 4 the agent is left without one here.
        if (employerNum[playerNum] == 1)
        {
            myAgent.SetEmployer(gameController.playerAgent);
        }
        else if (employerNum[playerNum] == 2)
        {
            myAgent.SetEmployer(gameController.playerAgent2);
        }
        else if (employerNum[playerNum] == 3)
        {
            myAgent.SetEmployer(gameController.playerAgent3);
        }
        else if (employerNum[playerNum] == 4)
        {
            myAgent.SetEmployer(gameController.playerAgent4);
        }
        // Appearance is restored for non-challenge agents and for non-players; challenge players
        // keep the new character's looks.
        if (!gameController.challenges.Contains("NewCharacterEveryLevel") || (myAgent.isPlayer == 0 && myAgent.playerColor == 0))
        {
            myAgent.agentHitboxScript.skinColor = skinColor[playerNum];
            myAgent.agentHitboxScript.skinColorName = skinColorName[playerNum];
            myAgent.agentHitboxScript.hairColor = hairColor[playerNum];
            myAgent.agentHitboxScript.hairColorName = hairColorName[playerNum];
            myAgent.agentHitboxScript.facialHairColor = facialHairColor[playerNum];
            myAgent.agentHitboxScript.facialHairColorName = facialHairColorName[playerNum];
            myAgent.agentHitboxScript.bodyColor = bodyColor[playerNum];
            myAgent.agentHitboxScript.legsColor = legsColor[playerNum];
            myAgent.agentHitboxScript.eyesColor = eyesColor[playerNum];
            myAgent.agentHitboxScript.hairType = hairType[playerNum];
            myAgent.agentHitboxScript.facialHairType = facialHairType[playerNum];
            myAgent.agentHitboxScript.headPieceType = headPieceType[playerNum];
            myAgent.agentHitboxScript.canHaveFacialHair = canHaveFacialHair[playerNum];
            myAgent.agentHitboxScript.cantShowHairUnderHeadPiece = cantShowHairUnderHeadPiece[playerNum];
            // On a multiplayer server, Custom agents also push the stored colour names, converted
            // to integers by oma, and the body type into the networked fields.
            if (gameController.serverPlayer && gameController.multiplayerMode && myAgent.agentName == "Custom")
            {
                myAgent.oma.bodyColor = myAgent.oma.convertColorToInt(bodyColorName[playerNum]);
                myAgent.oma.NetworkbodyType = bodyType[playerNum];
                myAgent.oma.legsColor = myAgent.oma.convertColorToInt(legsColorName[playerNum]);
                myAgent.oma.hairColor = myAgent.oma.convertColorToInt(hairColorName[playerNum]);
                myAgent.oma.skinColor = myAgent.oma.convertColorToInt(skinColorName[playerNum]);
            }
        }
        myAgent.customCharacterData = customCharacterData[playerNum];
        // The body strings are rebuilt whenever custom character data was stored, after the colour
        // fields above are set.
        if (myAgent.customCharacterData != null)
        {
            myAgent.agentHitboxScript.SetupBodyStrings();
        }
        myAgent.agentHitboxScript.hasSetup = true;
        // These are the references Store took, so GameController gets back the same list objects
        // it had.
        gameController.syringesIdentified = syringesIdentified;
        gameController.syringeReferences = syringeReferences;
        gameController.syringeColorsAvailable = syringeColorsAvailable;
        gameController.quests.questItemsGiven = questItemsGiven;
        gameController = null;
    }

    /// <summary>
    /// Starts the inventory pass as a coroutine, since it has several conditions to wait for.
    /// </summary>
    public void RetrieveInventory(int playerNum, Agent npcAgent)
    {
        StartCoroutine(RetrieveInventory2(playerNum, npcAgent));
    }

    /// <summary>
    /// Waits one frame, then for client data during a client restore, then for playerAgent, then
    /// for the target agent. Under RandomItemsEveryLevel it also waits, for a player, until
    /// randomness has loaded, and only then runs RetrieveInventory3.
    /// </summary>
    private IEnumerator RetrieveInventory2(int playerNum, Agent npcAgent)
    {
        yield return null;
        GameController gc = GameController.gameController;
        Agent myAgent = null;
        while (gc.clientRestoringCharacter && !gc.loadedClientData)
        {
            yield return null;
        }
        // Waiting for playerAgent as well means even a follower retrieve waits until the local
        // player exists.
        while (GameController.gameController.playerAgent == null)
        {
            yield return null;
        }
        while (true)
        {
            if (gc.multiplayerMode && playerNum > 0)
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].playerColor == playerNum)
                    {
                        myAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }
            else
            {
                for (int j = 0; j < gc.playerAgentList.Count; j++)
                {
                    if (gc.playerAgentList[j].isPlayer == playerNum)
                    {
                        myAgent = gc.playerAgentList[j];
                        break;
                    }
                }
            }
            if (myAgent == null)
            {
                myAgent = npcAgent;
            }
            if (!(myAgent == null))
            {
                break;
            }
            yield return null;
        }
        // A random-items player waits for loadedRandomness before RetrieveInventory3 rolls its
        // items with RandomSelect.
        if (gc.challenges.Contains("RandomItemsEveryLevel") && myAgent.isPlayer != 0)
        {
            while (!gc.randomSelection.loadedRandomness)
            {
                yield return null;
            }
        }
        RetrieveInventory3(myAgent, playerNum, npcAgent);
    }

    /// <summary>
    /// Replaces the agent's inventory with the stored items, applies the challenge rules, relinks
    /// the items, re-equips stored gear and applies level-start traits. Each step runs in its own
    /// try block, so a failure is logged and the later steps still run.
    /// </summary>
    public void RetrieveInventory3(Agent myAgent, int playerNum, Agent npcAgent)
    {
        Debug.Log("RetrieveInventory3: " + myAgent + " - " + playerNum + " - " + npcAgent);
        GameController gameController = GameController.gameController;
        // Collects items given to the new character before the stored list overwrites the
        // inventory. They are added back after the old character's exclusive starting items are
        // removed.
        List<InvItem> newCharacterItems = new List<InvItem>();
        try
        {
            if (myAgent.gc.challenges.Contains("NewCharacterEveryLevel"))
            {
                foreach (InvItem invItem in myAgent.inventory.InvItemList)
                {
                    if (invItem.justAddedForNewCharacterEveryLevel)
                    {
                        newCharacterItems.Add(invItem);
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 1");
        }
        try
        {
            // With a null slot, for example after an earlier retrieve for it, the agent keeps its
            // current inventory.
            if (invItemList[playerNum] != null)
            {
                myAgent.inventory.InvItemList.Clear();
                for (int i = 0; i < invItemList[playerNum].Count; i++)
                {
                    myAgent.inventory.InvItemList.Add(invItemList[playerNum][i]);
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 2 - " + myAgent.inventory + " - " + invItemList);
        }
        // Every item now in the inventory, stored or kept, gets its real name and description read
        // again from nameDB by invItemName.
        for (int j = 0; j < myAgent.inventory.InvItemList.Count; j++)
        {
            InvItem invItem2 = myAgent.inventory.InvItemList[j];
            invItem2.invItemRealName = gameController.nameDB.GetName(invItem2.invItemName, "Item");
            invItem2.invItemDescription = gameController.nameDB.GetName(invItem2.invItemName, "Description");
        }
        try
        {
            // For a player under RandomItemsEveryLevel, everything droppable except Money is
            // destroyed. Then one melee item, one gun, two healing items and three non-weapon
            // tools are rolled.
            if (gameController.challenges.Contains("RandomItemsEveryLevel") && myAgent.isPlayer != 0)
            {
                int tries = 0;
                int toolTries = 0;
                for (int k = 0; k < myAgent.inventory.InvItemList.Count; k++)
                {
                    InvItem invItem3 = myAgent.inventory.InvItemList[k];
                    if (!invItem3.CantDrop(myAgent) && !(invItem3.invItemName == "Money"))
                    {
                        myAgent.inventory.DestroyItem(invItem3);
                    }
                }
                string selectionName = string.Empty;
                // Rerolls while the agent already holds the pick, up to 100 tries. If the last try
                // still hits a held item, tries reaches 100 and nothing is added.
                do
                {
                    selectionName = gameController.rnd.RandomSelect("RandomItemsEveryLevelMelee", "Items");
                    tries++;
                }
                while (myAgent.inventory.HasItem(selectionName) && tries < 100);
                if (tries < 100)
                {
                    // A scratch item is set up only to read initCount, which becomes the count
                    // passed to AddItemPlayerStart; the scratch item itself is not added.
                    InvItem item = new InvItem();
                    item.invItemName = selectionName;
                    item.ItemSetup(false);
                    item.invItemCount = item.initCount;
                    myAgent.inventory.AddItemPlayerStart(selectionName, item.invItemCount);
                }
                tries = 0;
                do
                {
                    selectionName = gameController.rnd.RandomSelect("RandomItemsEveryLevelGun", "Items");
                    tries++;
                }
                while (myAgent.inventory.HasItem(selectionName) && tries < 100);
                if (tries < 100)
                {
                    InvItem item2 = new InvItem();
                    item2.invItemName = selectionName;
                    item2.ItemSetup(false);
                    item2.invItemCount = item2.initCount;
                    myAgent.inventory.AddItemPlayerStart(selectionName, item2.invItemCount);
                }
                for (int l = 0; l < 2; l++)
                {
                    tries = 0;
                    do
                    {
                        selectionName = gameController.rnd.RandomSelect("RandomItemsEveryLevelHealing", "Items");
                        tries++;
                    }
                    while (myAgent.inventory.HasItem(selectionName) && tries < 100);
                    if (tries < 100)
                    {
                        InvItem item3 = new InvItem();
                        item3.invItemName = selectionName;
                        item3.ItemSetup(false);
                        // Healing picks always add a count of 1, whatever their initCount.
                        item3.invItemCount = 1;
                        myAgent.inventory.AddItemPlayerStart(selectionName, item3.invItemCount);
                    }
                }
                // toolTries is not reset between the three tools, so its limit of 100 is a total
                // across all three. The outer loop rerolls while the rolled tool is a weapon.
                for (int m = 0; m < 3; m++)
                {
                    InvItem invItem4 = new InvItem();
                    do
                    {
                        tries = 0;
                        do
                        {
                            selectionName = gameController.rnd.RandomSelect("RandomItemsEveryLevelTool", "Items");
                            tries++;
                        }
                        while (myAgent.inventory.HasItem(selectionName) && tries < 100);
                        if (tries < 100)
                        {
                            invItem4 = new InvItem();
                            invItem4.invItemName = selectionName;
                            invItem4.ItemSetup(false);
                            invItem4.invItemCount = invItem4.initCount;
                        }
                        toolTries++;
                    }
                    while (invItem4.isWeapon && toolTries < 100);
                    if (toolTries < 100)
                    {
                        myAgent.inventory.AddItemPlayerStart(selectionName, invItem4.invItemCount);
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 2.5 - " + myAgent.inventory + " - " + invItemList);
        }
        try
        {
            // Strips the replaced character's exclusive starting items one at a time. Each pass
            // breaks after a destroy because the list has changed, and the loop stops after 20
            // passes.
            if (myAgent.gc.challenges.Contains("NewCharacterEveryLevel"))
            {
                bool destroyedItem;
                int passes = 0;
                do
                {
                    passes++;
                    destroyedItem = false;
                    foreach (InvItem invItem5 in myAgent.inventory.InvItemList)
                    {
                        if (invItem5.CharacterExclusiveSpecificCharacter(previousAgentName[playerNum]) && invItem5.startingItem)
                        {
                            myAgent.inventory.DestroyItem(invItem5);
                            destroyedItem = true;
                            break;
                        }
                    }
                }
                while (destroyedItem && passes < 20);
                // New-character items already held are skipped. When the inventory is full, the
                // first item the previous character can drop is dropped at the start position.
                foreach (InvItem item4 in newCharacterItems)
                {
                    if (myAgent.inventory.HasItem(item4.invItemName))
                    {
                        continue;
                    }
                    if (!myAgent.inventory.hasEmptySlot())
                    {
                        foreach (InvItem invItem6 in myAgent.inventory.InvItemList)
                        {
                            if (!invItem6.CantDrop(previousAgentName[playerNum]))
                            {
                                Item item5 = myAgent.inventory.DropItem(invItem6);
                                myAgent.inventory.DropItemAtStart(item5);
                                break;
                            }
                        }
                    }
                    // The flag is read before AddItem and set on the item that AddItem returns,
                    // which also has its new-character mark cleared.
                    bool startingItem = item4.startingItem;
                    InvItem invItem7 = myAgent.inventory.AddItem(item4);
                    invItem7.justAddedForNewCharacterEveryLevel = false;
                    invItem7.startingItem = startingItem;
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 3");
        }
        try
        {
            // Stops with an error when no inventory was stored, since every step below reads the
            // slot list.
            if (invItemList[playerNum] == null)
            {
                Debug.LogError("Couldn't retrieve inventory for player " + playerNum);
                return;
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 4");
        }
        try
        {
            // Relinks each stored item to the new agent, its inventory and its interface. A Money
            // item is bound to inventory.money by a coroutine that waits for loadCompleteReally.
            foreach (InvItem invItem8 in invItemList[playerNum])
            {
                invItem8.agent = myAgent;
                invItem8.database = myAgent.inventory;
                invItem8.invInterface = myAgent.mainGUI.invInterface;
                if (invItem8.invItemName == "Money")
                {
                    Debug.Log("Money Test: " + myAgent + " - " + invItem8.invItemCount);
                    StartCoroutine(SetInventoryMoney(myAgent, invItem8));
                }
            }
            // Nulling the slot makes a second retrieve for it keep the agent's current inventory
            // and stop at the check above.
            invItemList[playerNum] = null;
            Debug.Log("Money Test 2: " + myAgent + " - " + myAgent.inventory.money.invItemCount);
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 5");
        }
        try
        {
            // Equipment is matched by name and count in the restored inventory, marked unequipped,
            // then equipped through the inventory.
            if (equippedWeapon[playerNum] != null && equippedWeapon[playerNum].invItemName != null)
            {
                InvItem invItem9 = myAgent.inventory.FindItemWithCount(equippedWeapon[playerNum].invItemName, equippedWeapon[playerNum].invItemCount);
                if (invItem9 != null)
                {
                    invItem9.equipped = false;
                    myAgent.inventory.EquipWeapon(invItem9, false);
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 6");
        }
        try
        {
            // For non-challenge agents and non-players, the special ability is given again by
            // name. A projectile ability gets its stored count back, and a Firefighter with
            // superSpecialAbility is refilled to initCount.
            if ((!gameController.challenges.Contains("NewCharacterEveryLevel") || (myAgent.isPlayer == 0 && myAgent.playerColor == 0)) && equippedSpecialAbility[playerNum] != null && equippedSpecialAbility[playerNum].invItemName != null)
            {
                equippedSpecialAbility[playerNum].equipped = false;
                myAgent.statusEffects.GiveSpecialAbility(equippedSpecialAbility[playerNum].invItemName);
                if (myAgent.inventory.equippedSpecialAbility != null)
                {
                    try
                    {
                        if (myAgent.inventory.equippedSpecialAbility.itemType == "WeaponProjectile")
                        {
                            myAgent.inventory.equippedSpecialAbility.invItemCount = specialAbilityCount[playerNum];
                        }
                        if (myAgent.agentName == "Firefighter" && myAgent.oma.superSpecialAbility)
                        {
                            myAgent.inventory.equippedSpecialAbility.invItemCount = myAgent.inventory.equippedSpecialAbility.initCount;
                        }
                    }
                    catch
                    {
                    }
                }
                if (myAgent.isPlayer > 0 && myAgent.localPlayer)
                {
                    myAgent.inventory.buffDisplay.AddSpecialAbility();
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 7");
        }
        try
        {
            if (equippedArmor[playerNum] != null && equippedArmor[playerNum].invItemName != null)
            {
                InvItem invItem10 = myAgent.inventory.FindItemWithCount(equippedArmor[playerNum].invItemName, equippedArmor[playerNum].invItemCount);
                if (invItem10 != null)
                {
                    invItem10.equipped = false;
                    myAgent.inventory.EquipArmor(invItem10, false);
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 8");
        }
        try
        {
            if (equippedArmorHead[playerNum] != null && equippedArmorHead[playerNum].invItemName != null)
            {
                InvItem invItem11 = myAgent.inventory.FindItemWithCount(equippedArmorHead[playerNum].invItemName, equippedArmorHead[playerNum].invItemCount);
                if (invItem11 != null)
                {
                    invItem11.equipped = false;
                    // Under the challenge, a player's stored permanentHeadPiece is not equipped
                    // again; other head armour is.
                    if (!gameController.challenges.Contains("NewCharacterEveryLevel") || (myAgent.isPlayer == 0 && myAgent.playerColor == 0) || !equippedArmorHead[playerNum].permanentHeadPiece)
                    {
                        myAgent.inventory.EquipArmorHead(invItem11, false);
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 9");
        }
        try
        {
            // The default head piece is restored for non-challenge agents and non-players only.
            if ((!gameController.challenges.Contains("NewCharacterEveryLevel") || (myAgent.isPlayer == 0 && myAgent.playerColor == 0)) && defaultArmorHead[playerNum] != null && defaultArmorHead[playerNum].invItemName != null)
            {
                myAgent.inventory.defaultArmorHead = defaultArmorHead[playerNum];
                myAgent.agentHitboxScript.prevDir = "XX";
                if (gameController.serverPlayer && myAgent.isPlayer != 0 && myAgent.inventory.defaultArmorHead != null)
                {
                    // On the server, a player's networked startingHeadPiece is set from the head
                    // piece name through oma.
                    myAgent.oma.startingHeadPiece = myAgent.oma.convertArmorHeadToInt(myAgent.inventory.defaultArmorHead.invItemName);
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 10");
        }
        try
        {
            // A player who is a Slavemaster or holds Enslave gets the SlaveHelmetRemote count set
            // to 3 on every level.
            if (myAgent.agentName == "Slavemaster" || myAgent.statusEffects.hasSpecialAbility("Enslave"))
            {
                if (myAgent.isPlayer != 0)
                {
                    InvItem invItem12 = myAgent.inventory.FindItem("SlaveHelmetRemote");
                    if (invItem12 != null)
                    {
                        invItem12.invItemCount = 3;
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 11");
        }
        try
        {
            myAgent.inventory.RechargeItemsFully();
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 12");
        }
        try
        {
            // Reload traits top up every refillable, real projectile weapon by a share of maxAmmo,
            // rounded down and capped at maxAmmo. For a maxAmmo of 20, ReloadWeaponsNewLevel adds
            // 8 and ReloadWeaponsNewLevel2 adds 13, and 15 plus 8 is capped at 20. With both
            // traits, the first one wins.
            if ((myAgent.statusEffects.hasTrait("ReloadWeaponsNewLevel") || myAgent.statusEffects.hasTrait("ReloadWeaponsNewLevel2")) && (myAgent.localPlayer || myAgent.isPlayer == 0))
            {
                foreach (InvItem invItem13 in myAgent.inventory.InvItemList)
                {
                    if (invItem13.itemType == "WeaponProjectile" && !invItem13.noRefills && !invItem13.Categories.Contains("NotRealWeapons"))
                    {
                        if (myAgent.statusEffects.hasTrait("ReloadWeaponsNewLevel"))
                        {
                            invItem13.invItemCount += (int)((float)invItem13.maxAmmo * 0.4f);
                        }
                        else if (myAgent.statusEffects.hasTrait("ReloadWeaponsNewLevel2"))
                        {
                            invItem13.invItemCount += (int)((float)invItem13.maxAmmo * 0.65f);
                        }
                        if (invItem13.invItemCount > invItem13.maxAmmo)
                        {
                            invItem13.invItemCount = invItem13.maxAmmo;
                        }
                    }
                }
                // A projectile special ability is refilled to its initCount under either reload
                // trait.
                if (myAgent.inventory.equippedSpecialAbility != null && myAgent.inventory.equippedSpecialAbility.itemType == "WeaponProjectile")
                {
                    myAgent.inventory.equippedSpecialAbility.invItemCount = myAgent.inventory.equippedSpecialAbility.initCount;
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 13");
        }
        try
        {
            // The level-start money traits pay out for a local player, or on the server for a
            // non-player.
            if ((myAgent.statusEffects.hasTrait("MoneyAtLevelStart") || myAgent.statusEffects.hasTrait("MoneyAtLevelStart2")) && ((myAgent.isPlayer != 0 && myAgent.localPlayer) || (gameController.serverPlayer && myAgent.isPlayer == 0)))
            {
                myAgent.AddMoneyAtPlayerStart();
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 13");
        }
        gameController = null;
    }

    /// <summary>
    /// Waits until loadCompleteReally, then points inventory.money at the stored money item and
    /// runs MoneyCheck.
    /// </summary>
    private IEnumerator SetInventoryMoney(Agent myAgent, InvItem myInvItem)
    {
        GameController gc = GameController.gameController;
        while (!gc.loadCompleteReally)
        {
            yield return null;
        }
        Debug.Log("Money Test 3: " + myAgent + " - " + myInvItem.invItemCount);
        myAgent.inventory.money = myInvItem;
        myAgent.inventory.MoneyCheck();
    }

    /// <summary>
    /// Starts the status-effect pass as a coroutine.
    /// </summary>
    public void RetrieveStatusEffects(int playerNum, Agent npcAgent)
    {
        StartCoroutine(RetrieveStatusEffects2(playerNum, npcAgent));
    }

    /// <summary>
    /// During a client restore, waits for that client's data first, then uses the same agent lookup
    /// as RetrieveStats2.
    /// </summary>
    public IEnumerator RetrieveStatusEffects2(int playerNum, Agent npcAgent)
    {
        GameController gc = GameController.gameController;
        Agent myAgent = null;
        while (gc.clientRestoringCharacter && !gc.loadedClientData)
        {
            yield return null;
        }
        while (true)
        {
            if (gc.multiplayerMode && playerNum > 0)
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].playerColor == playerNum)
                    {
                        myAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }
            else
            {
                for (int j = 0; j < gc.playerAgentList.Count; j++)
                {
                    if (gc.playerAgentList[j].isPlayer == playerNum)
                    {
                        myAgent = gc.playerAgentList[j];
                        break;
                    }
                }
            }
            if (myAgent == null)
            {
                myAgent = npcAgent;
            }
            if (!(myAgent == null))
            {
                break;
            }
            yield return null;
        }
        RetrieveStatusEffects3(myAgent, playerNum, npcAgent);
    }

    /// <summary>
    /// Gives the agent the stored lists themselves, prunes effects that do not carry over, restores
    /// the new character's traits and restarts update coroutines. It then schedules
    /// RetrieveStatusEffects4 and empties the slot.
    /// </summary>
    public void RetrieveStatusEffects3(Agent myAgent, int playerNum, Agent npcAgent)
    {
        Debug.Log("RetrieveStatusEffects3: " + myAgent + " - " + playerNum + " - " + npcAgent);
        // Traits given to the new character are collected before the stored list replaces the
        // agent's TraitList.
        List<Trait> newCharacterTraits = new List<Trait>();
        if (myAgent.gc.challenges.Contains("NewCharacterEveryLevel"))
        {
            foreach (Trait trait2 in myAgent.statusEffects.TraitList)
            {
                if (trait2.justAddedForNewCharacterEveryLevel)
                {
                    newCharacterTraits.Add(trait2);
                }
            }
        }
        // Assigned before the null check, so a null slot leaves the agent with null lists, and
        // RetrieveStatusEffects4 is never started.
        myAgent.statusEffects.StatusEffectList = statusEffectList[playerNum];
        myAgent.statusEffects.TraitList = traitList[playerNum];
        if (statusEffectList[playerNum] == null)
        {
            Debug.LogError("Couldn't retrieve status effects for player " + playerNum);
        }
        else
        {
            bool changed;
            // Removes one effect per pass and restarts, because a foreach cannot continue after
            // its list changes. An effect stays only if it has keepBetweenLevels and a curTime
            // other than 0. A removed effect also takes the first addedInGame trait of the same
            // name.
            do
            {
                changed = false;
                foreach (StatusEffect item in statusEffectList[playerNum])
                {
                    if (item.keepBetweenLevels && item.curTime != 0)
                    {
                        continue;
                    }
                    statusEffectList[playerNum].Remove(item);
                    if (!myAgent.localPlayer)
                    {
                        myAgent.statusEffects.StatusEffectList.Remove(item);
                    }
                    changed = true;
                    foreach (Trait item2 in traitList[playerNum])
                    {
                        if (item2.traitName == item.statusEffectName && item2.addedInGame)
                        {
                            traitList[playerNum].Remove(item2);
                            if (!myAgent.localPlayer)
                            {
                                myAgent.statusEffects.TraitList.Remove(item2);
                            }
                            break;
                        }
                    }
                    break;
                }
                // Under the challenge, a player loses every trait that was not addedInGame, one
                // per pass, so the old character's built-in traits go.
                foreach (Trait trait2 in traitList[playerNum])
                {
                    if (myAgent.gc.challenges.Contains("NewCharacterEveryLevel") && (myAgent.isPlayer != 0 || myAgent.playerColor != 0) && !trait2.addedInGame)
                    {
                        traitList[playerNum].Remove(trait2);
                        if (!myAgent.localPlayer)
                        {
                            myAgent.statusEffects.TraitList.Remove(trait2);
                        }
                        changed = true;
                        break;
                    }
                }
            }
            while (changed);
            if (myAgent.gc.challenges.Contains("NewCharacterEveryLevel"))
            {
                // The new character's traits are appended after pruning, so the loop above cannot
                // remove them, and they lose their new-character mark.
                foreach (Trait item3 in newCharacterTraits)
                {
                    traitList[playerNum].Add(item3);
                    item3.justAddedForNewCharacterEveryLevel = false;
                }
            }
            try
            {
                foreach (Trait item4 in traitList[playerNum])
                {
                    // Only traits with requiresUpdates get an update coroutine, run on
                    // statusEffects.
                    if (item4.requiresUpdates)
                    {
                        myAgent.statusEffects.StartCoroutine(myAgent.statusEffects.UpdateTrait(item4));
                    }
                }
            }
            catch
            {
                Debug.LogError("Error: Couldn't finish UpdateTraits in SessionData");
            }
            try
            {
                // Every carried-over status effect restarts its update coroutine on the agent.
                foreach (StatusEffect item5 in statusEffectList[playerNum])
                {
                    myAgent.StartCoroutine(myAgent.statusEffects.UpdateStatusEffect(item5, true));
                }
            }
            catch
            {
                Debug.LogError("Error: Couldn't finish UpdateStatusEffects in SessionData");
            }
            // Started before the slot lists are nulled; the agent still holds the list objects
            // afterwards.
            StartCoroutine(RetrieveStatusEffects4(playerNum, npcAgent));
            statusEffectList[playerNum] = null;
            traitList[playerNum] = null;
        }
    }

    /// <summary>
    /// After a frame, and once playerAgent exists, restores the agent flags, starts a ghost
    /// respawn, moves debt up a step and sets retrievedAllData. It then applies the
    /// superSpecialAbility bonuses.
    /// </summary>
    private IEnumerator RetrieveStatusEffects4(int playerNum, Agent npcAgent)
    {
        yield return null;
        GameController gameController = GameController.gameController;
        Debug.Log("RetrieveStatusEffects4: " + playerNum + " - " + npcAgent + " - " + gameController.playerAgent);
        Agent agent = null;
        while (gameController.playerAgent == null)
        {
            yield return null;
        }
        try
        {
            if (gameController.multiplayerMode && playerNum > 0)
            {
                for (int i = 0; i < gameController.playerAgentList.Count; i++)
                {
                    if (gameController.playerAgentList[i].playerColor == playerNum)
                    {
                        agent = gameController.playerAgentList[i];
                        break;
                    }
                }
            }
            else
            {
                for (int j = 0; j < gameController.playerAgentList.Count; j++)
                {
                    if (gameController.playerAgentList[j].isPlayer == playerNum)
                    {
                        agent = gameController.playerAgentList[j];
                        break;
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 1");
        }
        // This lookup runs once without polling; npcAgent is the fallback when no player matches.
        if (agent == null)
        {
            agent = npcAgent;
        }
        try
        {
            // ghost is restored only on the server or for a local agent.
            if (gameController.serverPlayer || agent.localPlayer)
            {
                agent.ghost = ghost[playerNum];
            }
            // Body flags are restored for non-challenge agents and non-players. Challenge players
            // keep the new character's flags, except upperCrusty, which is restored when an
            // in-game UpperCrusty trait exists.
            if (!gameController.challenges.Contains("NewCharacterEveryLevel") || (agent.isPlayer == 0 && agent.playerColor == 0))
            {
                agent.zombified = zombified[playerNum];
                agent.loud = loud[playerNum];
                agent.shapeShifter = shapeShifter[playerNum];
                agent.inhuman = inhuman[playerNum];
                agent.enforcer = enforcer[playerNum];
                try
                {
                    agent.firefighter = firefighter[playerNum];
                }
                catch
                {
                }
                agent.timeSinceLastTookDrugs = timeSinceLastTookDrugs[playerNum];
                agent.agentHitboxScript.SetShirtless(shirtless[playerNum]);
                agent.agentHitboxScript.SetPantsless(pantsless[playerNum]);
                // Shirtless or pantsless forces a colour refresh of the sprite renderer.
                if (agent.shirtless || agent.pantsless)
                {
                    agent.objectSprite.agentColorDirty = true;
                    agent.objectSprite.RefreshRenderer();
                }
                try
                {
                    agent.upperCrusty = upperCrusty[playerNum];
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    bool hasUpperCrustyTrait = false;
                    for (int k = 0; k < agent.statusEffects.TraitList.Count; k++)
                    {
                        Trait trait = agent.statusEffects.TraitList[k];
                        if (trait.traitName == "UpperCrusty" && trait.addedInGame)
                        {
                            hasUpperCrustyTrait = true;
                        }
                    }
                    if (hasUpperCrustyTrait)
                    {
                        agent.upperCrusty = upperCrusty[playerNum];
                    }
                }
                catch
                {
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 2");
        }
        try
        {
            agent.confused = confused[playerNum];
            // Under the challenge, diminutive is not restored for any agent.
            if (!gameController.challenges.Contains("NewCharacterEveryLevel"))
            {
                try
                {
                    agent.diminutive = diminutive[playerNum];
                }
                catch
                {
                }
            }
            agent.enslavedByPlayer = enslavedByPlayer[playerNum];
            try
            {
                agent.oma.superSpecialAbility = superSpecialAbility[playerNum];
            }
            catch
            {
            }
            // A client's local agent reports the super ability to the server through a command.
            if (agent.oma.superSpecialAbility && !gameController.serverPlayer && agent.localPlayer)
            {
                agent.objectMult.CallCmdSetSuperSpecial(true);
            }
            agent.mutinous = mutinous[playerNum];
            try
            {
                agent.preventsMindControl = preventsMindControl[playerNum];
                agent.preventStatusEffects = preventStatusEffects[playerNum];
                agent.wontFlee = wontFlee[playerNum];
                agent.mustFlee = mustFlee[playerNum];
                agent.originalWerewolf = originalWerewolf[playerNum];
            }
            catch
            {
            }
            agent.hardToSeeFromDistance = hardToSeeFromDistance[playerNum];
            agent.feelingLucky = feelingLucky[playerNum];
            agent.feelingUnlucky = feelingUnlucky[playerNum];
            agent.scary = scary[playerNum];
            agent.scary2 = scary2[playerNum];
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 3");
        }
        try
        {
            if (agent.statusEffects.hasTrait("EveryoneHatesZombie") && gameController.serverPlayer)
            {
                agent.StartCoroutine(agent.SpawnDangerMajorMinorLate());
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 4");
        }
        try
        {
            // A ghost, or a player at or below 0 health, respawns as a ghost once loadComplete is
            // set, which picks up the ghost state Store recorded.
            if ((agent.ghost || (agent.health <= 0f && (agent.isPlayer > 0 || agent.playerColor != 0))) && (gameController.serverPlayer || agent.localPlayer))
            {
                Debug.Log("SessionData Ghost 2: " + agent + " - " + agent.playerColor + " - " + agent.ghost + " - " + agent.health);
                StartCoroutine(RespawnAsGhostWhenPossible(agent));
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 5");
        }
        try
        {
            // The Diminutive trait, or a stored diminutive flag outside the challenge, scales the
            // sprite to two thirds in x and y and keeps z.
            if (agent.statusEffects.hasTrait("Diminutive") || (diminutive[playerNum] && !gameController.challenges.Contains("NewCharacterEveryLevel")))
            {
                agent.oma.diminutive = true;
                agent.agentSpriteTransform.localScale = new Vector3(0.666666f, 0.666666f, agent.agentSpriteTransform.localScale.z);
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 6");
        }
        try
        {
            if (agent.isPlayer > 0 || agent.playerColor != 0)
            {
                if (agent.localPlayer)
                {
                    // A local player gets a display piece for each in-game trait that is not also
                    // an active effect or already shown, and one for each effect except Ghost.
                    foreach (Trait trait in agent.statusEffects.TraitList)
                    {
                        if (!agent.statusEffects.hasStatusEffect(trait.traitName) && trait.addedInGame && !agent.statusEffects.myStatusEffectDisplay.HasPiece(trait.traitName))
                        {
                            agent.statusEffects.myTraitDisplay.AddDisplayPiece(null, trait);
                        }
                    }
                    foreach (StatusEffect statusEffect in agent.statusEffects.StatusEffectList)
                    {
                        if (statusEffect.statusEffectName != "Ghost" && !agent.statusEffects.myStatusEffectDisplay.HasPiece(statusEffect.statusEffectName))
                        {
                            agent.statusEffects.myStatusEffectDisplay.AddDisplayPiece(statusEffect, null);
                        }
                    }
                    agent.statusEffects.myStatusEffectDisplay.RefreshStatusEffectText();
                    agent.statusEffects.myTraitDisplay.RefreshStatusEffectText();
                }
                // Debt moves up one step per retrieve: InDebt becomes InDebt2, InDebt2 becomes
                // InDebt3, and InDebt3 stays as it is.
                if (agent.statusEffects.hasStatusEffect("InDebt"))
                {
                    agent.statusEffects.RemoveStatusEffect("InDebt");
                    agent.statusEffects.AddStatusEffect("InDebt2");
                    if (agent.localPlayer)
                    {
                        agent.statusEffects.myTraitDisplay.RefreshStatusEffectText();
                    }
                }
                else if (agent.statusEffects.hasStatusEffect("InDebt2"))
                {
                    agent.statusEffects.RemoveStatusEffect("InDebt2");
                    agent.statusEffects.AddStatusEffect("InDebt3");
                    if (agent.localPlayer)
                    {
                        agent.statusEffects.myTraitDisplay.RefreshStatusEffectText();
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 7");
        }
        Debug.Log("RetrievedAllData: " + agent + " - " + agent.playerUniqueID);
        // Set even if earlier steps logged failures.
        agent.retrievedAllData = true;
        // A client restoring its saved player 1 loads that save now and ends the restore. This
        // releases the clientRestoringCharacter waits in the retrieve coroutines.
        if (gameController.clientRestoringCharacter && agent.isPlayer == 1 && agent.localPlayer && !gameController.serverPlayer)
        {
            agent.objectMult.LoadSavedClient();
            gameController.clientRestoringCharacter = false;
        }
        // A Zombie agent gets its colour marked dirty and its hitbox refreshed after the restore.
        if (agent.agentName == "Zombie")
        {
            agent.objectSprite.agentColorDirty = true;
            agent.agentHitboxScript.MustRefresh();
        }
        // Per-character superSpecialAbility bonuses, applied when levelTheme is 5. Each stat
        // setter runs only when the stat is below its threshold; a Cop2 with strengthStatMod 1 is
        // raised to 2, and one with 3 stays at 3. Item grants run on every call that gets here.
        if (agent.oma.superSpecialAbility && gameController.levelTheme == 5)
        {
            switch (agent.agentName)
            {
                case "Cop2":
                    if (agent.strengthStatMod < 2)
                    {
                        agent.SetStrength(2);
                    }
                    if (agent.enduranceStatMod < 3)
                    {
                        agent.SetEndurance(3);
                    }
                    if (agent.accuracyStatMod < 3)
                    {
                        agent.SetAccuracy(3);
                    }
                    if (agent.speedStatMod < 2)
                    {
                        agent.SetSpeed(2);
                    }
                    // Cop2 also gets Cop2Hat as its starting head piece.
                    agent.inventory.startingHeadPiece = "Cop2Hat";
                    break;
                case "Gorilla":
                    if (!agent.statusEffects.hasTrait("FollowersExtraHealth"))
                    {
                        agent.statusEffects.AddTrait("FollowersExtraHealth");
                    }
                    break;
                case "Firefighter":
                    if (agent.inventory.equippedSpecialAbility != null)
                    {
                        agent.inventory.equippedSpecialAbility.invItemCount = agent.inventory.equippedSpecialAbility.initCount;
                    }
                    break;
                case "Scientist":
                    agent.inventory.AddItem("CritterUpper", 3);
                    agent.inventory.AddItem("CyanidePill", 3);
                    agent.inventory.AddItem("ElectroPill", 3);
                    agent.inventory.AddItem("Giantizer", 3);
                    agent.inventory.AddItem("RagePoison", 3);
                    agent.inventory.AddItem("KillerThrower", 3);
                    agent.inventory.AddItem("Shrinker", 3);
                    agent.inventory.AddItem("Steroids", 3);
                    break;
                case "Slavemaster":
                    agent.statusEffects.RemoveTrait("RandomPeopleSecretHate");
                    break;
                case "Soldier":
                    if (agent.accuracyStatMod < 4)
                    {
                        agent.SetAccuracy(4);
                    }
                    break;
                case "Thief":
                    agent.inventory.AddItem("SkeletonKey", 1);
                    agent.inventory.AddItem("SafeCrackingTool", 1);
                    break;
                case "UpperCruster":
                    if (agent.enduranceStatMod < 2)
                    {
                        agent.SetEndurance(2);
                    }
                    if (agent.speedStatMod < 2)
                    {
                        agent.SetSpeed(2);
                    }
                    if (!agent.statusEffects.hasTrait("UpperCrusty"))
                    {
                        agent.statusEffects.AddTrait("UpperCrusty");
                    }
                    // UpperCruster's legs are set to an opaque grey.
                    agent.agentHitboxScript.legsColor = new Color32(74, 74, 74, byte.MaxValue);
                    break;
                case "Zombie":
                    if (agent.strengthStatMod < 3)
                    {
                        agent.SetStrength(3);
                    }
                    if (agent.enduranceStatMod < 2)
                    {
                        // Zombie's endurance raise also refills health and updates the local
                        // health bar, or the agent's own bar for a remote agent.
                        agent.SetEndurance(2);
                        agent.health = agent.healthMax;
                        if (agent.isPlayer > 0 && agent.localPlayer)
                        {
                            agent.healthBar.StartChange();
                        }
                        else if (!agent.localPlayer && agent.agentHealthBar != null)
                        {
                            agent.agentHealthBar.ChangeHealth();
                        }
                    }
                    if (agent.speedStatMod < 2)
                    {
                        agent.SetSpeed(2);
                    }
                    break;
                case "Businessman":
                    if (agent.statusEffects.hasTrait("FeelingGood"))
                    {
                        agent.statusEffects.AddStatusEffect("Fast", false);
                        agent.statusEffects.AddStatusEffect("KillerThrower", false);
                        agent.statusEffects.AddStatusEffect("ResistDamageMed", false);
                        agent.statusEffects.AddStatusEffect("Accurate", false);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Polls each frame until loadComplete, then respawns the agent as a ghost.
    /// </summary>
    private IEnumerator RespawnAsGhostWhenPossible(Agent myAgent)
    {
        while (!myAgent.gc.loadComplete)
        {
            yield return null;
        }
        myAgent.statusEffects.RespawnAsGhost(true, true);
    }

    public void FinalRetrieve()
    {
    }

    /// <summary>
    /// Zeroes debt and investment for all 30 slots and leaves everything else alone.
    /// </summary>
    public void ClearDebtAndInvestments()
    {
        for (int i = 0; i < 30; i++)
        {
            // Each slot has its own try block, so a failure on one slot does not stop the others.
            try
            {
                debtAmount[i] = 0;
                investment[i] = 0;
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Resets the whole session for a new run: every slot with an EndStats entry, the four-player
    /// flags, the shared lists, the session values, and GameController's level theme and type.
    /// </summary>
    public void ClearData()
    {
        Debug.Log("CLEAR DATA");
        GameController gameController = GameController.gameController;
        // Slots whose EndStats is null are skipped: slot 0 and follower slots emptied by
        // ClearNPCData.
        for (int i = 0; i < 30; i++)
        {
            if (endStats[i] != null)
            {
                ClearDataIndividual(i);
            }
        }
        for (int j = 0; j < 4; j++)
        {
            fourPlayerActive[j] = false;
        }
        syringesIdentified.Clear();
        syringeReferences.Clear();
        syringeColorsAvailable.Clear();
        // Store shares these lists with GameController, so both clear calls can reach the same
        // list object.
        gameController.syringesIdentified.Clear();
        gameController.syringeReferences.Clear();
        gameController.syringeColorsAvailable.Clear();
        questItemsGiven.Clear();
        availableAgentsNewCharacterEveryLevel.Clear();
        continues = 3;
        levelTheme = -1;
        stockPrice = 1f;
        currentStockPrice = 1f;
        agentsCompletedBigQuest.Clear();
        if (gameController.debugMode)
        {
            // Debug mode restores originalLevelTheme; otherwise the theme goes back to 0.
            gameController.levelTheme = gameController.originalLevelTheme;
        }
        else
        {
            gameController.levelTheme = 0;
        }
        if (gameController.levelType == "HomeBase")
        {
            // Leaving HomeBase is recorded in justCameFromHomeBase before levelType is reset to
            // Normal.
            gameController.justCameFromHomeBase = true;
        }
        gameController.levelType = "Normal";
        gameCode = string.Empty;
    }

    /// <summary>
    /// Zeroes a slot's end stats, skills, categories and progress, then its per-agent data through
    /// ClearNormalData. It also resets the session counters gangbangersKilled, gravestonesDestroyed
    /// and timeTakenTotal on every call.
    /// </summary>
    public void ClearDataIndividual(int i)
    {
        GameController gameController = GameController.gameController;
        endStats[i].killed = 0;
        endStats[i].knockedOut = 0;
        endStats[i].indirectlyKilled = 0;
        endStats[i].innocentsKilled = 0;
        endStats[i].angered = 0;
        endStats[i].damageTaken = 0;
        endStats[i].timeTaken = 0f;
        endStats[i].destruction = 0;
        endStats[i].stoleItems = 0;
        endStats[i].treasuresFound = 0;
        endStats[i].moneyFound = 0;
        endStats[i].moneySpent = 0;
        endStats[i].itemsUsed = 0;
        endStats[i].gunsUsed = false;
        endStats[i].meleeUsed = false;
        skillLevel[i] = 1;
        skillPoints[i] = 0;
        try
        {
            // QuickGame starts the election score at -3, unless the player is quitting to the main
            // menu; that case, like every other, uses -5.
            if (gameController.sessionDataBig.challenges.Contains("QuickGame") && !gameController.loadLevel.quittingToMainMenu)
            {
                electionScore[i] = -3;
            }
            else
            {
                electionScore[i] = -5;
            }
        }
        catch
        {
        }
        try
        {
            electionBribedMob[i] = false;
        }
        catch
        {
        }
        try
        {
            setInitialCategories[i] = false;
            category1[i] = string.Empty;
            category2[i] = string.Empty;
            category3[i] = string.Empty;
        }
        catch
        {
        }
        drankAlcoholicBeverages[i] = 0;
        try
        {
            firesExtinguished[i] = 0;
        }
        catch
        {
        }
        usedOnlyFists[i] = 0;
        gangbangersKilled = 0;
        gravestonesDestroyed = 0;
        timeTakenTotal = 0f;
        critChance[i] = 0;
        debtAmount[i] = 0;
        try
        {
            investment[i] = 0;
        }
        catch
        {
        }
        try
        {
            specialAbilityCount[i] = 0;
        }
        catch
        {
        }
        levelsGained[i] = 0;
        deathMethod[i] = string.Empty;
        deathMethodItem[i] = string.Empty;
        deathMethodObject[i] = string.Empty;
        deathKiller[i] = string.Empty;
        agentOriginalName[i] = string.Empty;
        previousAgentName[i] = string.Empty;
        agentName[i] = string.Empty;
        ClearNormalData(i);
    }

    public void ClearNPCData()
    {
        // Starts at 6, the first follower slot, so player slots 0 to 5 are never touched.
        for (int i = 6; i < 30; i++)
        {
            if (filled[i])
            {
                filled[i] = false;
                agentName[i] = string.Empty;
                agentOriginalName[i] = string.Empty;
                gender[i] = string.Empty;
                firstName[i] = string.Empty;
                lastName[i] = string.Empty;
                ClearNormalData(i);
                // A null EndStats marks the slot as unused, so ClearData skips it later.
                endStats[i] = null;
            }
        }
    }

    /// <summary>
    /// Resets one slot's agent data to defaults and clears its stored lists in place. Skin, hair
    /// and facial hair colours, hair and head piece types, and canHaveFacialHair are left as they
    /// were.
    /// </summary>
    public void ClearNormalData(int i)
    {
        filled[i] = false;
        health[i] = 0f;
        healthMax[i] = 0f;
        ghost[i] = false;
        zombified[i] = false;
        loud[i] = false;
        shapeShifter[i] = false;
        inhuman[i] = false;
        enforcer[i] = false;
        try
        {
            firefighter[i] = false;
        }
        catch
        {
        }
        shirtless[i] = false;
        pantsless[i] = false;
        scary[i] = false;
        scary2[i] = false;
        feelingLucky[i] = false;
        feelingUnlucky[i] = false;
        confused[i] = false;
        diminutive[i] = false;
        upperCrusty[i] = false;
        enslavedByPlayer[i] = false;
        mutinous[i] = false;
        try
        {
            preventsMindControl[i] = false;
            preventStatusEffects[i] = false;
            wontFlee[i] = false;
            mustFlee[i] = false;
            originalWerewolf[i] = false;
        }
        catch
        {
        }
        try
        {
            superSpecialAbility[i] = false;
        }
        catch
        {
        }
        // Reset to 1 rather than the 0 that RealAwake leaves.
        hardToSeeFromDistance[i] = 1f;
        timeSinceLastTookDrugs[i] = 0f;
        enduranceStatDefault[i] = 0;
        enduranceStatMod[i] = 0;
        speedMax[i] = 0;
        speedStatDefault[i] = 0;
        speedStatMod[i] = 0;
        strength[i] = 0;
        strengthMax[i] = 0;
        strengthStatDefault[i] = 0;
        strengthStatMod[i] = 0;
        accuracyStatDefault[i] = 0;
        accuracyStatMod[i] = 0;
        critChance[i] = 0;
        employerNum[i] = 0;
        debtAmount[i] = 0;
        try
        {
            specialAbilityCount[i] = 0;
        }
        catch
        {
        }
        levelsGained[i] = 0;
        deathMethod[i] = string.Empty;
        deathMethodItem[i] = string.Empty;
        deathMethodObject[i] = string.Empty;
        deathKiller[i] = string.Empty;
        agentOriginalName[i] = string.Empty;
        previousAgentName[i] = string.Empty;
        // Big quest values and debt are cleared at index i - 1, one below the slot being cleared;
        // slot 0 skips this step.
        if (i > 0)
        {
            try
            {
                bigQuest[i - 1] = string.Empty;
                bigQuestStatusGame[i - 1] = string.Empty;
                bigQuestStatusTheme[i - 1] = string.Empty;
                bigQuestCountGame[i - 1] = 0;
                bigQuestCountTheme[i - 1] = 0;
            }
            catch
            {
                Debug.LogError("Error Clearing BigQuests");
            }
            try
            {
                debtAmount[i - 1] = 0;
            }
            catch
            {
            }
        }
        modMeleeSkill[i] = 0;
        modGunSkill[i] = 0;
        modToughness[i] = 0;
        modVigilant[i] = 0;
        // The lists are cleared, not nulled; a list Store never created stays null.
        if (statusEffectList[i] != null)
        {
            statusEffectList[i].Clear();
        }
        if (traitList[i] != null)
        {
            traitList[i].Clear();
        }
        if (invItemList[i] != null)
        {
            invItemList[i].Clear();
        }
        try
        {
            if (shownTraits[i] != null)
            {
                shownTraits[i].Clear();
            }
        }
        catch
        {
        }
        equippedWeapon[i] = null;
        equippedSpecialAbility[i] = null;
        equippedArmor[i] = null;
        equippedArmorHead[i] = null;
        defaultArmorHead[i] = null;
        // Color.white converts to an opaque white Color32.
        bodyColor[i] = Color.white;
        legsColor[i] = Color.white;
        eyesColor[i] = Color.white;
        bodyType[i] = string.Empty;
        bodyColorName[i] = string.Empty;
        legsColorName[i] = string.Empty;
        cantShowHairUnderHeadPiece[i] = false;
        customCharacterData[i] = null;
    }
}
