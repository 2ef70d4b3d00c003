/*
 * Moves a game session between the live state in GameController's sessionData and sessionDataBig
 * and a SaveGameData snapshot. Desktop builds serialize that snapshot with BinaryFormatter into a
 * CloudData folder, and console builds hand it to consoleFunctions. Items, colours and status
 * effects are turned into their Light forms on save and back on load, so the snapshot holds
 * converted copies and not the live objects. Save writes through a temporary file and
 * File.Replace, then rotates a second backup one second later; Load retries from that older backup
 * when applying a save fails. Check-and-read work is split into a first method that finds the data
 * and a second that takes foundFile and mySaveObject, so the same second stage serves both the
 * disk path and the console path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Apart from myClientData and a few status flags, this component keeps no save state between
/// calls; each operation reads from or writes to GameController and the save files directly.
/// </summary>
public class SaveGame : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake. IsValid, Load, Load2 and LoadClient2 reassign it from the singleton before
    /// use, while Invalidate2, Save, DepleteContinue and LoadClient3 use whatever value is already
    /// stored here.
    /// </summary>
    GameController gc;
    /// <summary>
    /// Set true together with loadedGame at the very end of a successful Load2 or LoadClient3;
    /// nothing in this class sets it back to false.
    /// </summary>
    public bool loadingSavedGame;
    public bool loadedGame;
    /// <summary>
    /// True from the moment Invalidate schedules Invalidate2 until that coroutine resumes at end of
    /// frame, so repeated Invalidate calls in one frame start a single coroutine.
    /// </summary>
    public bool invalidating;
    /// <summary>
    /// Written by IsValid2 during multiplayer checks, copied from the stored snapshot's
    /// multiplayerMode; offline checks and missing files leave it untouched.
    /// </summary>
    public bool isValidMultiplayerCheck;
    /// <summary>
    /// DepleteContinue2 sets this flag and stores the decremented continue count in
    /// continuesAfterDepletion, which is 0 when the count ran out and the save was invalidated
    /// rather than rewritten.
    /// </summary>
    public bool depletedContinue;
    public int continuesAfterDepletion;

    //Client Data
    public SaveGameData myClientData;

    void Awake()
    {
        gc = GameController.gameController;
    }

    /// <summary>
    /// Rebuilds a live InvItem from its serialized InvItemLight by copying fields one at a time. A
    /// field added to either class is not carried across unless a matching line is added both here
    /// and in GetItemLight.
    /// </summary>
    public InvItem GetItem(InvItemLight myItem)
    {
        // A new InvItem is created on every call, so a restored item is a separate object from
        // every other restored item.
        InvItem newItem = new InvItem();

        newItem.itemNetID = myItem.itemNetID;

        newItem.invItemID = myItem.invItemID;
        newItem.invItemName = myItem.invItemName;
        newItem.invItemRealName = myItem.invItemRealName;
        newItem.invItemDescription = myItem.invItemDescription;
        newItem.spriteName = myItem.spriteName;
        newItem.invItemCount = myItem.invItemCount;
        newItem.equipped = myItem.equipped;
        newItem.hierarchy = myItem.hierarchy;
        // A wrapped copy that throws is skipped silently. That field of newItem then keeps the
        // value InvItem's construction gave it, so one failing field does not stop the whole item
        // from being restored.
        try
        {
            newItem.hierarchy2 = myItem.hierarchy2;
        }
        catch
        {

        }

        newItem.itemValue = myItem.itemValue;
        newItem.slotNum = myItem.slotNum;
        newItem.autoSortToolbarSlot = myItem.autoSortToolbarSlot;
        newItem.initCount = myItem.initCount;
        newItem.initCountAI = myItem.initCountAI;
        newItem.rewardCount = myItem.rewardCount;
        newItem.maxAmmo = myItem.maxAmmo;
        newItem.lowCountThreshold = myItem.lowCountThreshold;
        newItem.stackable = myItem.stackable;
        newItem.stackableContents = myItem.stackableContents;
        newItem.canRepeatInShop = myItem.canRepeatInShop;
        newItem.nonStackableInShop = myItem.nonStackableInShop;
        newItem.specialDamage = myItem.specialDamage;
        newItem.incendiaryDamage = myItem.incendiaryDamage;
        newItem.throwDistance = myItem.throwDistance;
        newItem.throwDamage = myItem.throwDamage;
        try
        {
            newItem.throwExtraDist = myItem.throwExtraDist;
        }
        catch
        {

        }
        newItem.touchDamage = myItem.touchDamage;
        newItem.otherDamage = myItem.otherDamage;
        newItem.meleeDamage = myItem.meleeDamage;
        newItem.meleeNoHit = myItem.meleeNoHit;
        newItem.nonLethal = myItem.nonLethal;
        newItem.rapidFire = myItem.rapidFire;
        try
        {
            newItem.shortRangeProjectile = myItem.shortRangeProjectile;
        }
        catch
        {

        }
        try
        {
            newItem.longerRapidFire = myItem.longerRapidFire;
        }
        catch
        {

        }
        newItem.noRefills = myItem.noRefills;
        newItem.itemType = myItem.itemType;
        newItem.weaponCode = myItem.weaponCode;
        newItem.specificChunk = myItem.specificChunk;
        newItem.specificSector = myItem.specificSector;
        newItem.healthChange = myItem.healthChange;
        newItem.statusEffect = myItem.statusEffect;
        newItem.goesInToolbar = myItem.goesInToolbar;
        newItem.cantBeCloned = myItem.cantBeCloned;
        try
        {
            newItem.dontAutomaticallySelect = myItem.dontAutomaticallySelect;
        }
        catch
        {

        }
        newItem.thiefCantSteal = myItem.thiefCantSteal;
        newItem.dontSelectNPC = myItem.dontSelectNPC;
        newItem.isWeapon = myItem.isWeapon;
        newItem.isArmor = myItem.isArmor;
        newItem.isArmorHead = myItem.isArmorHead;
        newItem.questItem = myItem.questItem;
        try
        {
            newItem.questItemCanBuy = myItem.questItemCanBuy;
        }
        catch
        {

        }
        newItem.permanentHeadPiece = myItem.permanentHeadPiece;
        newItem.behindHair = myItem.behindHair;
        newItem.cantShowHair = myItem.cantShowHair;
        newItem.cantShowHairAtAll = myItem.cantShowHairAtAll;
        newItem.destroyAtLevelEnd = myItem.destroyAtLevelEnd;
        newItem.specialMeleeTexture = myItem.specialMeleeTexture;
        newItem.doSpill = myItem.doSpill;
        newItem.canHaveStartingOwner = myItem.canHaveStartingOwner;
        newItem.stealable = myItem.stealable;
        newItem.treasureVal = myItem.treasureVal;
        try
        {
            newItem.canHaveExtraAmmo = myItem.canHaveExtraAmmo;
        }
        catch
        {

        }
        newItem.used = myItem.used;
        newItem.addedToMoneyCount = myItem.addedToMoneyCount;
        newItem.noSoundOnAgentHit = myItem.noSoundOnAgentHit;
        newItem.weaponToBeLoaded = myItem.weaponToBeLoaded;
        newItem.reactOnTouch = myItem.reactOnTouch;
        newItem.noShadow = myItem.noShadow;
        newItem.canCatchFire = myItem.canCatchFire;
        newItem.rechargingItem = myItem.rechargingItem;
        newItem.hasCharges = myItem.hasCharges;
        newItem.startingItem = myItem.startingItem;
        newItem.canBeUsedOnDoor = myItem.canBeUsedOnDoor;
        newItem.canBeUsedOnWindow = myItem.canBeUsedOnWindow;
        newItem.canBeUsedOnSafe = myItem.canBeUsedOnSafe;
        newItem.canBeUsedOnComputer = myItem.canBeUsedOnComputer;
        newItem.isKey = myItem.isKey;
        newItem.isSafeCombination = myItem.isSafeCombination;
        newItem.notInLoadoutMachine = myItem.notInLoadoutMachine;
        newItem.noCountText = myItem.noCountText;
        try
        {
            newItem.doesNoDamage = myItem.doesNoDamage;
        }
        catch
        {

        }
        newItem.rechargeAmount = myItem.rechargeAmount;
        newItem.addedToMoneyCount = myItem.addedToMoneyCount;
        newItem.identifiedContents = myItem.identifiedContents;
        newItem.cantDrop = myItem.cantDrop;
        newItem.cantDropSpecificCharacter = myItem.cantDropSpecificCharacter;
        newItem.characterExclusive = myItem.characterExclusive;
        newItem.characterExclusiveSpecificCharacter = myItem.characterExclusiveSpecificCharacter;
        newItem.hitSoundType = myItem.hitSoundType;
        newItem.armorDepletionType = myItem.armorDepletionType;
        newItem.startingChunk = myItem.startingChunk;
        newItem.ownerID = myItem.ownerID;
        newItem.canFix = myItem.canFix;
        newItem.tiedToItemCode = myItem.tiedToItemCode;
        // Categories, contents, chunks and sectors are assigned directly and not rebuilt element
        // by element, so the live item receives whatever objects the light item holds.
        newItem.Categories = myItem.Categories;
        newItem.contents = myItem.contents;
        newItem.chunks = myItem.chunks;
        newItem.sectors = myItem.sectors;
        newItem.speedMod = myItem.speedMod;
        newItem.strengthMod = myItem.strengthMod;
        newItem.accuracyMod = myItem.accuracyMod;
        newItem.enduranceMod = myItem.enduranceMod;
        newItem.shadowOffset = myItem.shadowOffset;
        newItem.chanceToWear = myItem.chanceToWear;
        newItem.gunKnockback = myItem.gunKnockback;
        newItem.justAddedForNewCharacterEveryLevel = myItem.justAddedForNewCharacterEveryLevel;
        newItem.dontFlash = myItem.dontFlash;
        newItem.colliderSize = myItem.colliderSize;


        // The sprite is resolved here from spriteName, because the light form is copied across by
        // name alone; GetItemLight has no matching sprite step.
        newItem.LoadItemSprite(newItem.spriteName);

        return newItem;
    }

    /// <summary>
    /// Inverse of GetItem for saving. It copies the same fields from a live InvItem into a
    /// serializable InvItemLight and does not touch sprites. Save calls it for each inventory entry
    /// and each filled equipment slot.
    /// </summary>
    public InvItemLight GetItemLight(InvItem myItem)
    {
        // A new InvItemLight is made on each call, so the snapshot's entries are separate objects
        // from the live inventory items.
        InvItemLight newItem = new InvItemLight();

        newItem.itemNetID = myItem.itemNetID;

        newItem.invItemID = myItem.invItemID;
        newItem.invItemName = myItem.invItemName;
        newItem.invItemRealName = myItem.invItemRealName;
        newItem.invItemDescription = myItem.invItemDescription;
        newItem.spriteName = myItem.spriteName;
        newItem.invItemCount = myItem.invItemCount;
        newItem.equipped = myItem.equipped;
        newItem.hierarchy = myItem.hierarchy;
        try
        {
            newItem.hierarchy2 = myItem.hierarchy2;
        }
        catch
        {

        }
        newItem.itemValue = myItem.itemValue;
        newItem.slotNum = myItem.slotNum;
        newItem.autoSortToolbarSlot = myItem.autoSortToolbarSlot;
        newItem.initCount = myItem.initCount;
        newItem.initCountAI = myItem.initCountAI;
        newItem.rewardCount = myItem.rewardCount;
        newItem.maxAmmo = myItem.maxAmmo;
        newItem.lowCountThreshold = myItem.lowCountThreshold;
        newItem.stackable = myItem.stackable;
        newItem.stackableContents = myItem.stackableContents;
        // In this direction canRepeatInShop and nonStackableInShop are wrapped, while GetItem
        // copies them unguarded; the set of guarded fields differs between the two converters.
        try
        {
            newItem.canRepeatInShop = myItem.canRepeatInShop;
        }
        catch
        {

        }
        try
        {
            newItem.nonStackableInShop = myItem.nonStackableInShop;
        }
        catch
        {

        }
        newItem.specialDamage = myItem.specialDamage;
        newItem.incendiaryDamage = myItem.incendiaryDamage;
        newItem.throwDistance = myItem.throwDistance;
        newItem.throwDamage = myItem.throwDamage;
        try
        {
            newItem.throwExtraDist = myItem.throwExtraDist;
        }
        catch
        {

        }
        newItem.touchDamage = myItem.touchDamage;
        newItem.otherDamage = myItem.otherDamage;
        newItem.meleeDamage = myItem.meleeDamage;
        newItem.meleeNoHit = myItem.meleeNoHit;
        newItem.nonLethal = myItem.nonLethal;
        newItem.rapidFire = myItem.rapidFire;
        try
        {
            newItem.shortRangeProjectile = myItem.shortRangeProjectile;
        }
        catch
        {

        }
        try
        {
            newItem.longerRapidFire = myItem.longerRapidFire;
        }
        catch
        {

        }
        newItem.noRefills = myItem.noRefills;
        newItem.itemType = myItem.itemType;
        newItem.weaponCode = myItem.weaponCode;
        newItem.specificChunk = myItem.specificChunk;
        newItem.specificSector = myItem.specificSector;
        newItem.healthChange = myItem.healthChange;
        newItem.statusEffect = myItem.statusEffect;
        newItem.goesInToolbar = myItem.goesInToolbar;
        newItem.cantBeCloned = myItem.cantBeCloned;
        newItem.dontAutomaticallySelect = myItem.dontAutomaticallySelect;
        try
        {
            newItem.thiefCantSteal = myItem.thiefCantSteal;
        }
        catch
        {

        }
        newItem.dontSelectNPC = myItem.dontSelectNPC;
        newItem.isWeapon = myItem.isWeapon;
        newItem.isArmor = myItem.isArmor;
        newItem.isArmorHead = myItem.isArmorHead;
        newItem.questItem = myItem.questItem;
        try
        {
            newItem.questItemCanBuy = myItem.questItemCanBuy;
        }
        catch
        {

        }
        newItem.permanentHeadPiece = myItem.permanentHeadPiece;
        newItem.behindHair = myItem.behindHair;
        newItem.cantShowHair = myItem.cantShowHair;
        newItem.cantShowHairAtAll = myItem.cantShowHairAtAll;
        newItem.destroyAtLevelEnd = myItem.destroyAtLevelEnd;
        newItem.specialMeleeTexture = myItem.specialMeleeTexture;
        newItem.doSpill = myItem.doSpill;
        newItem.canHaveStartingOwner = myItem.canHaveStartingOwner;
        newItem.stealable = myItem.stealable;
        newItem.treasureVal = myItem.treasureVal;
        try
        {
            newItem.canHaveExtraAmmo = myItem.canHaveExtraAmmo;
        }
        catch
        {

        }
        newItem.used = myItem.used;
        newItem.addedToMoneyCount = myItem.addedToMoneyCount;
        newItem.noSoundOnAgentHit = myItem.noSoundOnAgentHit;
        newItem.weaponToBeLoaded = myItem.weaponToBeLoaded;
        newItem.reactOnTouch = myItem.reactOnTouch;
        newItem.noShadow = myItem.noShadow;
        newItem.canCatchFire = myItem.canCatchFire;
        newItem.rechargingItem = myItem.rechargingItem;
        newItem.hasCharges = myItem.hasCharges;
        newItem.startingItem = myItem.startingItem;
        newItem.canBeUsedOnDoor = myItem.canBeUsedOnDoor;
        newItem.canBeUsedOnWindow = myItem.canBeUsedOnWindow;
        newItem.canBeUsedOnSafe = myItem.canBeUsedOnSafe;
        newItem.canBeUsedOnComputer = myItem.canBeUsedOnComputer;
        newItem.isKey = myItem.isKey;
        newItem.isSafeCombination = myItem.isSafeCombination;
        try
        {
            newItem.notInLoadoutMachine = myItem.notInLoadoutMachine;
        }
        catch
        {

        }
        try
        {
            newItem.noCountText = myItem.noCountText;
        }
        catch
        {

        }
        try
        {
            newItem.doesNoDamage = myItem.doesNoDamage;
        }
        catch
        {

        }
        newItem.rechargeAmount = myItem.rechargeAmount;
        newItem.addedToMoneyCount = myItem.addedToMoneyCount;
        newItem.identifiedContents = myItem.identifiedContents;
        newItem.cantDrop = myItem.cantDrop;
        newItem.cantDropSpecificCharacter = myItem.cantDropSpecificCharacter;
        newItem.characterExclusive = myItem.characterExclusive;
        newItem.characterExclusiveSpecificCharacter = myItem.characterExclusiveSpecificCharacter;
        newItem.hitSoundType = myItem.hitSoundType;

        newItem.armorDepletionType = myItem.armorDepletionType;
        newItem.startingChunk = myItem.startingChunk;
        newItem.ownerID = myItem.ownerID;
        newItem.canFix = myItem.canFix;
        newItem.tiedToItemCode = myItem.tiedToItemCode;
        newItem.Categories = myItem.Categories;
        newItem.contents = myItem.contents;

        newItem.chunks = myItem.chunks;
        newItem.sectors = myItem.sectors;
        newItem.speedMod = myItem.speedMod;
        newItem.strengthMod = myItem.strengthMod;
        newItem.accuracyMod = myItem.accuracyMod;
        newItem.enduranceMod = myItem.enduranceMod;
        newItem.shadowOffset = myItem.shadowOffset;
        newItem.chanceToWear = myItem.chanceToWear;
        newItem.gunKnockback = myItem.gunKnockback;
        newItem.justAddedForNewCharacterEveryLevel = myItem.justAddedForNewCharacterEveryLevel;
        newItem.dontFlash = myItem.dontFlash;
        newItem.colliderSize = myItem.colliderSize;

        return newItem;
    }

    /// <summary>
    /// Copies the four byte channels of a Unity Color32 into the serializable Color32Light with no
    /// conversion, so the values stay in 0–255; for example (255, 128, 0, 255) comes back unchanged
    /// through GetColor32.
    /// </summary>
    public Color32Light GetColor32Light(Color32 myColor)
    {
        Color32Light newColor = new Color32Light();

        newColor.r = myColor.r;
        newColor.g = myColor.g;
        newColor.b = myColor.b;
        newColor.a = myColor.a;

        return newColor;
    }

    /// <summary>
    /// new Color32() starts with all four channels at zero, and each channel is then overwritten
    /// from the stored form.
    /// </summary>
    public Color32 GetColor32(Color32Light myColor)
    {
        Color32 newColor = new Color32();

        newColor.r = myColor.r;
        newColor.g = myColor.g;
        newColor.b = myColor.b;
        newColor.a = myColor.a;

        return newColor;
    }

    /// <summary>
    /// Snapshots a status effect's name, timers and lifetime flags for saving. The timers are
    /// copied raw, so a restored effect resumes with the same curTime, prevTime and startTime it
    /// had when saved.
    /// </summary>
    public StatusEffectLight GetStatusEffectLight(StatusEffect myStatusEffect)
    {
        StatusEffectLight newStatusEffect = new StatusEffectLight();

        newStatusEffect.statusEffectName = myStatusEffect.statusEffectName;
        newStatusEffect.curTime = myStatusEffect.curTime;
        newStatusEffect.prevTime = myStatusEffect.prevTime;
        newStatusEffect.onDisplay = myStatusEffect.onDisplay;
        newStatusEffect.startTime = myStatusEffect.startTime;
        newStatusEffect.infiniteTime = myStatusEffect.infiniteTime;
        newStatusEffect.keepBetweenLevels = myStatusEffect.keepBetweenLevels;
        newStatusEffect.dontRemoveOnDeath = myStatusEffect.dontRemoveOnDeath;
        newStatusEffect.removeOnKnockout = myStatusEffect.removeOnKnockout;

        return newStatusEffect;
    }

    /// <summary>
    /// Restores a StatusEffect from its saved form for Load2 and LoadClient3. Only the nine fields
    /// listed are set; anything else keeps StatusEffect's default.
    /// </summary>
    public StatusEffect GetStatusEffect(StatusEffectLight myStatusEffect)
    {
        StatusEffect newStatusEffect = new StatusEffect();

        newStatusEffect.statusEffectName = myStatusEffect.statusEffectName;
        newStatusEffect.curTime = myStatusEffect.curTime;
        newStatusEffect.prevTime = myStatusEffect.prevTime;
        newStatusEffect.onDisplay = myStatusEffect.onDisplay;
        newStatusEffect.startTime = myStatusEffect.startTime;
        newStatusEffect.infiniteTime = myStatusEffect.infiniteTime;
        newStatusEffect.keepBetweenLevels = myStatusEffect.keepBetweenLevels;
        newStatusEffect.dontRemoveOnDeath = myStatusEffect.dontRemoveOnDeath;
        newStatusEffect.removeOnKnockout = myStatusEffect.removeOnKnockout;

        return newStatusEffect;
    }

    /// <summary>
    /// Schedules an overwrite of the current save with an invalidated record. Nothing happens in
    /// debugMode or while an earlier request is still waiting for end of frame.
    /// </summary>
    public void Invalidate(bool isMultiplayer)
    {
        if (!invalidating && !gc.debugMode)
        {
            // Raised before StartCoroutine so that a second call in the same frame sees it and
            // returns.
            invalidating = true;
            StartCoroutine(Invalidate2(isMultiplayer));
        }
    }
    /// <summary>
    /// Coroutine half of Invalidate. It waits for end of frame, clears the guard, and on the server
    /// player writes a SaveGameData with invalidate set, so a later IsValid2 reports 1 for that
    /// slot.
    /// </summary>
    public IEnumerator Invalidate2(bool isMultiplayer)
    {
        yield return new WaitForEndOfFrame();

        // The guard is cleared before the write, so an Invalidate call that arrives after this
        // point schedules a fresh coroutine even if the write below fails.
        invalidating = false;

        // Only the server player writes. On a client the coroutine ends after clearing the guard
        // and leaves SavedGameClient alone; CreateSavedGameClient writes the invalidated client
        // file.
        if (gc.serverPlayer)
        {

            //INVALIDATE!
            try
            {
                //Assing savegame path
                bool goodToGo = true;

                // Desktop builds default to Unity's persistentDataPath. The console branch below
                // ignores this value, because consoleFunctions.SaveData receives only a name.
                string appPath = Application.persistentDataPath;

                // Folder preparation runs when consoleVersion is off or fakeConsole is on, which
                // is exactly when the write below goes to disk instead of to consoleFunctions.
                if (!gc.consoleVersion || gc.fakeConsole)
                {
                // Builds that are neither Mac nor Linux and have usingMyDocuments set save under
                // MyDocuments/dataFolder; with a dataFolder of "Game" the save folder becomes
                // <MyDocuments>/Game/CloudData/.
                if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
                    {
                        appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                        if (!Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/"))
                        {
                            Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/");
                        }
                    }

                    // The Exists check after creation decides goodToGo. If CloudData is still
                    // absent, no file is written and the error is logged.
                    if (!Directory.Exists(appPath + "/CloudData/"))
                    {
                        DirectoryInfo info = Directory.CreateDirectory(appPath + "/CloudData/");
                    }

                    if (!Directory.Exists(appPath + "/CloudData/"))
                    {
                        Debug.LogError("Could not create directory");
                        goodToGo = false;
                    }
                }

                if (goodToGo)
                {
                    // A fresh SaveGameData with invalidate set. Its other fields stay at their
                    // defaults, so the previous save's content is discarded and not merely
                    // flagged.
                    SaveGameData data = new SaveGameData();
                    data.invalidate = true;

                    // The slot text prefixes the file name; slot text "B" with a multiplayer host
                    // gives CloudData/BSavedGameHost.dat.
                    string saveSlotText = gc.sessionDataBig.GetSaveSlotText();

                    // Invalidate2 writes only the offline name or the host name; the client file
                    // is handled by CreateSavedGameClient.
                    string saveName = "SavedGame";

                    if (isMultiplayer)
                    {
                        saveName = "SavedGameHost";
                    }

                    // Console builds pass the record to consoleFunctions.SaveData under the same
                    // name, without the .dat extension.
                    if (gc.consoleVersion && !gc.fakeConsole)
                    {
                        gc.consoleFunctions.SaveData(data, saveSlotText + saveName);
                    }
                    else
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        // File.Create truncates an existing save and rewrites it directly, with no
                        // Temp.dat step or backup rotation as in Save.
                        FileStream file = File.Create(appPath + "/CloudData/" + saveSlotText + saveName + ".dat");
                        bf.Serialize(file, data);
                        file.Close();
                    }
                }
            }
            catch
            {
                // Exceptions from path setup, folder creation or writing are logged here and not
                // rethrown.
                Debug.LogError("Couldn't save game data!");
            }
        }
    }

    /// <summary>
    /// Writes an invalidated SavedGameClient record for the current slot right away, with no
    /// serverPlayer or debugMode check and no end-of-frame wait. A later multiplayer client IsValid
    /// then reports 1.
    /// </summary>
    public void CreateSavedGameClient()
    {
        try
        {
            //Assing savegame path
            string appPath = Application.persistentDataPath;

            if (!gc.consoleVersion || gc.fakeConsole)
            {
                if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
                {
                    appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                    if (!Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/"))
                    {
                        Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/");
                    }
                }

                if (!Directory.Exists(appPath + "/CloudData/"))
                {
                    DirectoryInfo info = Directory.CreateDirectory(appPath + "/CloudData/");
                }

                if (!Directory.Exists(appPath + "/CloudData/"))
                {
                    Debug.LogError("Could not create directory");

                    // Returning here skips the write when CloudData could not be made; the catch
                    // below is not involved in this case.
                    return;
                }
            }

            SaveGameData data = new SaveGameData();
            // Only invalidate is set; every other field of the record stays at its default.
            data.invalidate = true;

            string saveSlotText = gc.sessionDataBig.GetSaveSlotText();

            if (gc.consoleVersion && !gc.fakeConsole)
            {
                gc.consoleFunctions.SaveData(data, saveSlotText + "SavedGameClient");
            }
            else
            {

                BinaryFormatter bf = new BinaryFormatter();
                // Unlike Save, this write goes straight to the final file, with no Temp.dat or
                // backup rotation.
                FileStream file = File.Create(appPath + "/CloudData/" + saveSlotText + "SavedGameClient.dat");
                bf.Serialize(file, data);
                file.Close();
            }
        }
        catch
        {
            Debug.LogError("Couldn't save game data!");
        }
    }

    /// <summary>
    /// Starts the check that fills menuGUI's offlineSaveValid, onlineHostSaveValid or
    /// onlineClientSaveValid. Desktop builds finish it at once through IsValid2; console builds
    /// pass the work to consoleFunctions.LoadData.
    /// </summary>
    public void IsValid(bool isMultiplayer, bool isClient)
    {
        // Re-reads the singleton instead of relying on the copy made in Awake.
        gc = GameController.gameController;

        // The name choice must match IsValid2's: SavedGame offline, SavedGameHost for a
        // multiplayer host, SavedGameClient for a multiplayer client.
        string saveName = "SavedGame";

        if (isMultiplayer)
        {
            if (isClient)
            {
                saveName = "SavedGameClient";
            }
            else
            {
                saveName = "SavedGameHost";
            }
        }

        string saveSlotText = gc.sessionDataBig.GetSaveSlotText();

        if (gc.consoleVersion && !gc.fakeConsole)
        {
            // The last argument is false here, in the position where Load passes its secondTry.
            gc.consoleFunctions.LoadData(saveSlotText + saveName, "IsValid", false);
        }
        else
        {


            //Assing savegame path
            string appPath = Application.persistentDataPath;

            // Only the path is resolved here and no folder is created, so a missing folder just
            // makes File.Exists false and IsValid2 reports 1.
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
            {
                appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }

            // Existence is the only test at this stage; an existing file that cannot be read, or
            // that is marked invalid, is sorted out in IsValid2.
            if (File.Exists(appPath + "/CloudData/" + saveSlotText + saveName + ".dat"))
            {
                IsValid2(true, null, isMultiplayer, isClient);
            }
            else
            {
                IsValid2(false, null, isMultiplayer, isClient);
            }
        }
    }

    /// <summary>
    /// Second stage of the validity check. It sets the matching menu flag to 2 when a snapshot is
    /// found and its invalidate flag is clear. It sets 1 when the file is missing, the snapshot is
    /// invalidated, or reading throws. Console snapshots arrive as mySaveObject; on disk builds the
    /// file is opened again here.
    /// </summary>
    public void IsValid2(bool foundFile, object mySaveObject, bool isMultiplayer, bool isClient)
    {
        try
        {
            if (foundFile)
            {
                // saveName is worked out again from the same flags as in IsValid, so both stages
                // agree on the file.
                string saveName = "SavedGame";

                if (isMultiplayer)
                {
                    if (isClient)
                    {
                        saveName = "SavedGameClient";
                    }
                    else
                    {
                        saveName = "SavedGameHost";
                    }
                }

                SaveGameData data = null;

                string saveSlotText = gc.sessionDataBig.GetSaveSlotText();

                // Console data arrives already loaded. The cast throws if mySaveObject is some
                // other type, and the catch turns that into a 1.
                if (gc.consoleVersion && !gc.fakeConsole)
                {
                    data = (SaveGameData)mySaveObject;
                }
                else
                {
                    //Assing savegame path
                    string appPath = Application.persistentDataPath;

                    // Same path rule as in the first stage; reads never create folders.
                    if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
                    {
                        appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                    }

                    BinaryFormatter bf = new BinaryFormatter();
                    // SaveDataBinder is attached on each read in this class, so type resolution
                    // during Deserialize goes through it; the writes set no binder.
                    bf.Binder = new SaveDataBinder();
                    FileStream file = File.Open(appPath + "/CloudData/" + saveSlotText + saveName + ".dat", FileMode.Open);
                    data = (SaveGameData)bf.Deserialize(file);
                    file.Close();
                }

                // A client save that reads successfully is cached in myClientData, which
                // LoadClient3 later uses without touching the disk.
                if (saveName == "SavedGameClient" && data != null)
                {
                    myClientData = data;
                }

                // isValidMultiplayerCheck reflects the stored snapshot's mode. A null snapshot
                // throws on this dereference, and the catch treats it as no valid save.
                if (isMultiplayer)
                {
                    if (data.multiplayerMode)
                    {
                        isValidMultiplayerCheck = true;
                    }
                    else
                    {
                        isValidMultiplayerCheck = false;
                    }
                }

                // On the valid path the flag is set to 2 and the method returns before the
                // fall-through below, which would write 1.
                if (!data.invalidate)
                {
                if (isMultiplayer)
                    {
                        if (!isClient)
                        {
                            gc.menuGUI.onlineHostSaveValid = 2;
                        }
                        else
                        {
                            gc.menuGUI.onlineClientSaveValid = 2;
                        }

                    }
                    else
                    {
                        gc.menuGUI.offlineSaveValid = 2;
                    }
                    return;
                }
            }

            // Reached when foundFile is false or the snapshot is marked invalid; 1 is the value
            // the menu gets for no usable save.
            if (isMultiplayer)
            {
                if (!isClient)
                {
                    gc.menuGUI.onlineHostSaveValid = 1;
                }
                else
                {
                    gc.menuGUI.onlineClientSaveValid = 1;
                }
            }
            else
            {
                gc.menuGUI.offlineSaveValid = 1;
            }
        }
        catch
        {
            // Errors are logged and mapped to the same 1 as a missing file, so the flag does not
            // tell a damaged save apart from an absent one.
            Debug.LogError("Error in IsValid2");

            if (isMultiplayer)
            {
                if (!isClient)
                {
                    gc.menuGUI.onlineHostSaveValid = 1;
                }
                else
                {
                    gc.menuGUI.onlineClientSaveValid = 1;
                }
            }
            else
            {
                gc.menuGUI.offlineSaveValid = 1;
            }
        }
    }

    /// <summary>
    /// Uses up one continue in the stored save for the current mode: multiplayer games use
    /// SavedGameHost, others use SavedGame, and there is no client variant. The read and decrement
    /// happen in DepleteContinue2, called directly on desktop or reached via
    /// consoleFunctions.LoadData.
    /// </summary>
    public void DepleteContinue()
    {
        string saveName = "SavedGame";

        // The mode comes from gc.multiplayerMode here, unlike IsValid and Load, which take it as a
        // parameter.
        if (gc.multiplayerMode)
        {
            saveName = "SavedGameHost";
        }

        string saveSlotText = gc.sessionDataBig.GetSaveSlotText();

        if (gc.consoleVersion && !gc.fakeConsole)
        {
            // On console the decrement happens in DepleteContinue2 once the stored data is
            // available.
            gc.consoleFunctions.LoadData(saveSlotText + saveName, "DepleteContinue", false);
        }
        else
        {


            //Assing savegame path
            string appPath = Application.persistentDataPath;

            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
            {
                appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }

            // A missing file sends DepleteContinue2 to its else branch, which invalidates the slot
            // instead of decrementing.
            if (File.Exists(appPath + "/CloudData/" + saveSlotText + saveName + ".dat"))
            {
                DepleteContinue2(true, null);
            }
            else
            {
                DepleteContinue2(false, null);
            }
        }
    }

    /// <summary>
    /// Decrements continues in the stored snapshot. It then either writes the snapshot back or,
    /// when the count reaches zero, overwrites the save with an invalidated record through
    /// Invalidate. For example, 3 stored continues become 2 and are saved; 1 becomes 0 and the save
    /// is invalidated.
    /// </summary>
    public void DepleteContinue2(bool foundFile, object mySaveObject)
    {
        if (foundFile)
        {
            string saveName = "SavedGame";

            if (gc.multiplayerMode)
            {
                saveName = "SavedGameHost";
            }

            SaveGameData data = null;

            string saveSlotText = gc.sessionDataBig.GetSaveSlotText();

            if (gc.consoleVersion && !gc.fakeConsole)
            {
                data = (SaveGameData)mySaveObject;
            }
            else
            {
                //Assing savegame path
                string appPath = Application.persistentDataPath;

                if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
                {
                    appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                }

                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new SaveDataBinder();
                FileStream file = File.Open(appPath + "/CloudData/" + saveSlotText + saveName + ".dat", FileMode.Open);
                data = (SaveGameData)bf.Deserialize(file);
                file.Close();
            }

            // The decrement applies to the stored copy only; gc.sessionData.continues is not
            // changed here.
            data.continues -= 1;

            // Only exactly zero triggers invalidation, and the decremented data is then not
            // written. Invalidate writes nothing in debugMode or on a player that is not the
            // server.
            if (data.continues == 0)
            {
                Invalidate(gc.multiplayerMode);
            }
            else
            {
                // Console builds store the decremented snapshot under the same name through
                // consoleFunctions.SaveData.
                if (gc.consoleVersion && !gc.fakeConsole)
                {
                    gc.consoleFunctions.SaveData(data, saveSlotText + saveName);
                }
                else
                {

                    string appPath = Application.persistentDataPath;

                    if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
                    {
                        appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                    }

                    BinaryFormatter bf = new BinaryFormatter();
                    // This write-back truncates and rewrites the save in place, with no Temp.dat
                    // or backup step.
                    FileStream file = File.Create(appPath + "/CloudData/" + saveSlotText + saveName + ".dat");
                    bf.Serialize(file, data);
                    file.Close();
                }
            }

            // Both branches after a found file set this, so callers can read the remaining count
            // from continuesAfterDepletion, which is 0 when the save was invalidated.
            depletedContinue = true;
            continuesAfterDepletion = data.continues;
        }
        else
        {
            // With no stored save there is nothing to decrement, so the slot is invalidated and
            // depletedContinue keeps its previous value.
            Invalidate(gc.multiplayerMode);
        }
    }

    /// <summary>
    /// Builds a complete SaveGameData from GameController's session objects and stores it for the
    /// current slot and role. On desktop it writes CloudData/Temp.dat, swaps it in with
    /// File.Replace, which moves the previous save into BackupData, and BackupSavedGame refreshes a
    /// second backup one second later. A multiplayer save is skipped while the local player's name
    /// entries are blank, and clients strip quest items, keys, key cards and safe combinations from
    /// what they store.
    /// </summary>
    public void Save()
    {
        // True for either value of serverPlayer, so entry depends only on debugMode and the
        // host/client split happens further down.
        if (gc.serverPlayer || !gc.serverPlayer)
        {
                if (!gc.debugMode)
                {
                    try
                    {
                        //Assing savegame path
                        bool goodToGo = true;
                        string appPath = Application.persistentDataPath;
                        // Folders are prepared only when the write goes to disk; on console builds
                        // appPath is not used for writing.
                        if (!gc.consoleVersion || gc.fakeConsole)
                        {
                        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
                            {
                                appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                                if (!Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/"))
                                {
                                    Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/");
                                }
                            }

                            if (!Directory.Exists(appPath + "/CloudData/"))
                            {
                                DirectoryInfo info = Directory.CreateDirectory(appPath + "/CloudData/");
                            }
                            // BackupData is created on each disk save (CreateDirectory does
                            // nothing if it exists) so File.Replace below can put the displaced
                            // save there.
                            Directory.CreateDirectory(appPath + "/BackupData/");

                            if (!Directory.Exists(appPath + "/CloudData/"))
                            {
                                Debug.LogError("Could not create directory");
                                goodToGo = false;
                            }
                        }

                        // In multiplayer the local slot (playerAgent.playerColor) must have both
                        // agentName and agentOriginalName set. A blank or null entry turns
                        // goodToGo false and nothing is written, matching the logged "not being
                        // ready" message.
                        if (gc.playerAgent != null && gc.multiplayerMode)
                        {
                            if (gc.sessionData.agentName[gc.playerAgent.playerColor] == string.Empty
                                || gc.sessionData.agentName[gc.playerAgent.playerColor] == null
                                || gc.sessionData.agentOriginalName[gc.playerAgent.playerColor] == string.Empty
                                || gc.sessionData.agentOriginalName[gc.playerAgent.playerColor] == null)
                            {
                                goodToGo = false;
                                Debug.LogError("Couldn't save data due to player not being ready: " + gc.playerAgent + " - " + gc.playerAgent.playerColor);
                            }
                        }

                        if (goodToGo)
                        {
                            // invalidate false marks this record as usable for IsValid2.
                            SaveGameData data = new SaveGameData();
                            data.invalidate = false;
                            data.randomSeedLetter = gc.sessionData.randomSeedLetter;
                            data.randomSeedNum = gc.sessionData.randomSeedNum;

                            // The host takes gameCode from its session data; a client takes it
                            // from its player agent's oma. A failure here, such as a null
                            // playerAgent, leaves gameCode at its default and the save continues.
                            // LoadClient3 later rejects a client save whose gameCode differs from
                            // the agent's current one.
                            try
                            {
                                if (gc.serverPlayer)
                                {
                                    data.gameCode = gc.sessionData.gameCode;
                                }
                                else
                                {
                                    data.gameCode = gc.playerAgent.oma.gameCode;
                                }
                            }
                            catch { }

                            // From here per-player fields are assigned as whole collections, so
                            // the snapshot carries the full per-slot data and not only the local
                            // player's entry.
                            data.filled = gc.sessionData.filled;
                            data.agentName = gc.sessionData.agentName;
                            data.agentOriginalName = gc.sessionData.agentOriginalName;
                            data.gender = gc.sessionData.gender;
                            data.firstName = gc.sessionData.firstName;
                            data.lastName = gc.sessionData.lastName;
                            data.health = gc.sessionData.health;
                            data.healthMax = gc.sessionData.healthMax;
                            data.ghost = gc.sessionData.ghost;
                            data.zombified = gc.sessionData.zombified;
                            data.loud = gc.sessionData.loud;
                            data.shapeShifter = gc.sessionData.shapeShifter;
                            data.inhuman = gc.sessionData.inhuman;
                            data.enforcer = gc.sessionData.enforcer;
                            // If a wrapped copy throws, that field keeps SaveGameData's default
                            // and the rest of the save still completes.
                            try
                            {
                                data.firefighter = gc.sessionData.firefighter;
                            }
                            catch
                            {

                            }
                            data.shirtless = gc.sessionData.shirtless;
                            data.pantsless = gc.sessionData.pantsless;
                            data.scary = gc.sessionData.scary;
                            try
                            {
                                data.scary2 = gc.sessionData.scary2;
                            }
                            catch
                            {

                            }
                            try
                            {
                                data.feelingLucky = gc.sessionData.feelingLucky;
                                data.feelingUnlucky = gc.sessionData.feelingUnlucky;
                            }
                            catch
                            {

                            }
                            data.confused = gc.sessionData.confused;
                            try
                            {
                                data.diminutive = gc.sessionData.diminutive;
                            }
                            catch
                            { }
                            data.upperCrusty = gc.sessionData.upperCrusty;
                            try
                            {
                                data.superSpecialAbility = gc.sessionData.superSpecialAbility;
                            }
                            catch
                            {
                            }
                            data.hardToSeeFromDistance = gc.sessionData.hardToSeeFromDistance;
                            data.timeSinceLastTookDrugs = gc.sessionData.timeSinceLastTookDrugs;
                            data.enduranceStatDefault = gc.sessionData.enduranceStatDefault;
                            data.enduranceStatMod = gc.sessionData.enduranceStatMod;
                            data.speedMax = gc.sessionData.speedMax;
                            data.speedStatDefault = gc.sessionData.speedStatDefault;
                            data.speedStatMod = gc.sessionData.speedStatMod;
                            data.strength = gc.sessionData.strength;
                            data.strengthMax = gc.sessionData.strengthMax;
                            data.strengthStatDefault = gc.sessionData.strengthStatDefault;
                            data.strengthStatMod = gc.sessionData.strengthStatMod;
                            data.accuracyStatDefault = gc.sessionData.accuracyStatDefault;
                            data.accuracyStatMod = gc.sessionData.accuracyStatMod;
                            data.critChance = gc.sessionData.critChance;
                            data.employerNum = gc.sessionData.employerNum;
                            data.debtAmount = gc.sessionData.debtAmount;

                            try
                            {
                                data.investment = gc.sessionData.investment;
                            }
                            catch
                            {
                            }

                            try
                            {
                                data.specialAbilityCount = gc.sessionData.specialAbilityCount;
                            }
                            catch
                            {

                            }

                            try
                            {
                                data.levelsGained = gc.sessionData.levelsGained;
                            }
                            catch
                            {

                            }

                            data.deathMethod = gc.sessionData.deathMethod;
                            data.deathMethodItem = gc.sessionData.deathMethodItem;
                            data.deathMethodObject = gc.sessionData.deathMethodObject;
                            data.deathKiller = gc.sessionData.deathKiller;
                            data.modMeleeSkill = gc.sessionData.modMeleeSkill;
                            data.modGunSkill = gc.sessionData.modGunSkill;
                            data.modToughness = gc.sessionData.modToughness;
                            data.modVigilant = gc.sessionData.modVigilant;
                            // playerColor is the local player's slot number. LoadClient3 uses it
                            // to find this player's entries in the stored collections; with no
                            // playerAgent the field keeps its default.
                            try
                            {
                                data.playerColor = gc.playerAgent.playerColor;
                            }
                            catch
                            {

                            }

                            // Snapshot arrays are fixed at 30 slots while the loop bound is the
                            // session array's length. A session array longer than 30 throws, and
                            // the outer catch abandons the whole save.
                            data.statusEffectList = new List<StatusEffectLight>[30];

                            for (int n = 0; n < gc.sessionData.statusEffectList.Length; n++)
                            {
                                // Null session slots become empty lists in the snapshot; slots
                                // beyond the session array's length stay null.
                                data.statusEffectList[n] = new List<StatusEffectLight>();

                                if (gc.sessionData.statusEffectList[n] != null)
                                {
                                    for (int i = 0; i < gc.sessionData.statusEffectList[n].Count; i++)
                                    {
                                        // Each effect is converted to its light form instead of
                                        // being stored as the live object.
                                        StatusEffectLight myItem = GetStatusEffectLight(gc.sessionData.statusEffectList[n][i]);
                                        data.statusEffectList[n].Add(myItem);
                                    }
                                }
                            }

                            // Inventory lists follow the same pattern as status effects: 30
                            // snapshot slots, filled up to the session array's length.
                            data.invItemList = new List<InvItemLight>[30];

                            for (int n = 0; n < gc.sessionData.invItemList.Length; n++)
                            {
                                data.invItemList[n] = new List<InvItemLight>();

                                if (gc.sessionData.invItemList[n] != null)
                                {
                                    for (int i = 0; i < gc.sessionData.invItemList[n].Count; i++)
                                    {
                                        InvItemLight myItem = GetItemLight(gc.sessionData.invItemList[n][i]);

                                        // Client saves replace quest items, keys, key cards and
                                        // safe combinations with a blank InvItemLight. This keeps
                                        // the list length, but a restored client character gets a
                                        // default item in that position instead of the original.
                                        if (!gc.serverPlayer)
                                        {
                                            if (myItem.questItem
                                                || myItem.invItemName == "Key"
                                                || myItem.invItemName == "KeyCard"
                                                || myItem.invItemName == "SafeCombination")
                                            {
                                                myItem = new InvItemLight();
                                            }
                                        }

                                        data.invItemList[n].Add(myItem);
                                    }
                                }
                            }

                            // Traits are stored without a light conversion, so BinaryFormatter
                            // serializes the Trait instances as they are.
                            data.traitList = new List<Trait>[30];

                            for (int n = 0; n < gc.sessionData.traitList.Length; n++)
                            {
                                data.traitList[n] = new List<Trait>();

                                if (gc.sessionData.traitList[n] != null)
                                {
                                    for (int i = 0; i < gc.sessionData.traitList[n].Count; i++)
                                    {
                                        Trait myItem = gc.sessionData.traitList[n][i];
                                        data.traitList[n].Add(myItem);
                                    }
                                }
                            }


                            // If copying shownTraits fails, the live session's shownTraits is
                            // rebuilt as 30 empty lists, and the snapshot keeps whatever lists
                            // were copied before the failure.
                            try
                            {
                                data.shownTraits = new List<string>[30];

                                for (int n = 0; n < gc.sessionData.shownTraits.Length; n++)
                                {
                                    data.shownTraits[n] = new List<string>();

                                    if (gc.sessionData.shownTraits[n] != null)
                                    {
                                        for (int i = 0; i < gc.sessionData.shownTraits[n].Count; i++)
                                        {
                                            string myItem = gc.sessionData.shownTraits[n][i];
                                            data.shownTraits[n].Add(myItem);
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                gc.sessionData.shownTraits = new List<string>[30];

                                for (int i = 0; i < 30; i++)
                                {
                                    gc.sessionData.shownTraits[i] = new List<string>();
                                }
                            }


                            // Equipment arrays are indexed 0–29 on both sides. Null session slots
                            // stay null in the snapshot, and Load2 keeps them null in turn.
                            data.equippedWeapon = new InvItemLight[30];
                            data.equippedSpecialAbility = new InvItemLight[30];
                            data.equippedArmor = new InvItemLight[30];
                            data.equippedArmorHead = new InvItemLight[30];
                            data.defaultArmorHead = new InvItemLight[30];

                            // The loop runs over the snapshot's 30 slots, so each of the five
                            // session equipment arrays must hold at least 30 entries or the save
                            // is abandoned.
                            for (int n = 0; n < data.equippedWeapon.Length; n++)
                            {
                                if (gc.sessionData.equippedWeapon[n] != null)
                                {
                                    data.equippedWeapon[n] = GetItemLight(gc.sessionData.equippedWeapon[n]);
                                }
                                if (gc.sessionData.equippedSpecialAbility[n] != null)
                                {
                                    data.equippedSpecialAbility[n] = GetItemLight(gc.sessionData.equippedSpecialAbility[n]);
                                }
                                if (gc.sessionData.equippedArmor[n] != null)
                                {
                                    data.equippedArmor[n] = GetItemLight(gc.sessionData.equippedArmor[n]);
                                }
                                if (gc.sessionData.equippedArmorHead[n] != null)
                                {
                                    data.equippedArmorHead[n] = GetItemLight(gc.sessionData.equippedArmorHead[n]);
                                }
                                if (gc.sessionData.defaultArmorHead[n] != null)
                                {
                                    data.defaultArmorHead[n] = GetItemLight(gc.sessionData.defaultArmorHead[n]);
                                }
                            }
                            data.skillPoints = gc.sessionData.skillPoints;
                            data.skillLevel = gc.sessionData.skillLevel;

                            try
                            {
                                data.electionScore = gc.sessionData.electionScore;
                            }
                            catch { }

                            try
                            {
                                data.electionBribedMob = gc.sessionData.electionBribedMob;
                            }
                            catch { }

                            try
                            {
                                data.setInitialCategories = gc.sessionData.setInitialCategories;
                                data.category1 = gc.sessionData.category1;
                                data.category2 = gc.sessionData.category2;
                                data.category3 = gc.sessionData.category3;
                            }
                            catch { }
                            data.drankAlcoholicBeverages = gc.sessionData.drankAlcoholicBeverages;

                            try
                            {
                                data.firesExtinguished = gc.sessionData.firesExtinguished;
                            }
                            catch { }

                            data.usedOnlyFists = gc.sessionData.usedOnlyFists;
                            data.bigQuest = gc.sessionData.bigQuest;
                            data.bigQuestStatusGame = gc.sessionData.bigQuestStatusGame;
                            data.bigQuestStatusTheme = gc.sessionData.bigQuestStatusTheme;
                            data.bigQuestCountGame = gc.sessionData.bigQuestCountGame;
                            data.bigQuestCountTheme = gc.sessionData.bigQuestCountTheme;
                            data.gangbangersKilled = gc.sessionData.gangbangersKilled;
                            data.gravestonesDestroyed = gc.sessionData.gravestonesDestroyed;
                            try
                            {
                                data.timeTakenTotal = gc.sessionData.timeTakenTotal;
                            }
                            catch { }

                            try
                            {
                                data.stockPrice = gc.sessionData.stockPrice;
                                data.currentStockPrice = gc.sessionData.currentStockPrice;
                            }
                            catch
                            {

                            }

                            // Color32 is a struct, so every slot is converted with no null test,
                            // and a session slot that was never set saves as zero channels.
                            data.skinColor = new Color32Light[30];
                            data.hairColor = new Color32Light[30];
                            data.facialHairColor = new Color32Light[30];
                            data.bodyColor = new Color32Light[30];
                            data.legsColor = new Color32Light[30];
                            data.eyesColor = new Color32Light[30];

                            // Bound by the snapshot's 30 slots; a session colour array shorter
                            // than 30 throws and ends the save in the outer catch.
                            for (int n = 0; n < data.skinColor.Length; n++)
                            {
                                data.skinColor[n] = GetColor32Light(gc.sessionData.skinColor[n]);
                                data.hairColor[n] = GetColor32Light(gc.sessionData.hairColor[n]);
                                data.facialHairColor[n] = GetColor32Light(gc.sessionData.facialHairColor[n]);
                                data.bodyColor[n] = GetColor32Light(gc.sessionData.bodyColor[n]);
                                data.legsColor[n] = GetColor32Light(gc.sessionData.legsColor[n]);
                                data.eyesColor[n] = GetColor32Light(gc.sessionData.eyesColor[n]);
                            }

                            data.skinColorName = gc.sessionData.skinColorName;
                            data.hairColorName = gc.sessionData.hairColorName;
                            data.facialHairColorName = gc.sessionData.facialHairColorName;
                            data.hairType = gc.sessionData.hairType;
                            data.facialHairType = gc.sessionData.facialHairType;
                            data.headPieceType = gc.sessionData.headPieceType;
                            data.canHaveFacialHair = gc.sessionData.canHaveFacialHair;
                            data.cantShowHairUnderHeadPiece = gc.sessionData.cantShowHairUnderHeadPiece;
                            data.customCharacterData = gc.sessionData.customCharacterData;
                            data.endStats = gc.sessionData.endStats;
                            data.syringesIdentified = gc.sessionData.syringesIdentified;
                            data.syringeReferences = gc.sessionData.syringeReferences;
                            data.syringeColorsAvailable = gc.sessionData.syringeColorsAvailable;
                            data.questItemsGiven = gc.sessionData.questItemsGiven;
                            // Loadout and starting-item data come from sessionDataBig, not
                            // sessionData.
                            data.loadoutsForMachine1 = gc.sessionDataBig.loadoutsForMachine1;
                            data.loadoutsForMachine2 = gc.sessionDataBig.loadoutsForMachine2;
                            data.loadoutsForMachine3 = gc.sessionDataBig.loadoutsForMachine3;
                            data.loadoutsForMachine4 = gc.sessionDataBig.loadoutsForMachine4;
                            data.characterStartingItems1 = gc.sessionDataBig.characterStartingItems1;
                            data.characterStartingItems2 = gc.sessionDataBig.characterStartingItems2;
                            data.characterStartingItems3 = gc.sessionDataBig.characterStartingItems3;
                            data.characterStartingItems4 = gc.sessionDataBig.characterStartingItems4;
                            data.usedChunks = gc.sessionData.usedChunks;
                            data.challenges = gc.sessionDataBig.challenges;
                            data.originalChallenges = gc.sessionDataBig.originalChallenges;

                            try
                            {
                                // The table is stored as two parallel lists, with the key at index
                                // n matching the value at index n; Load2 rebuilds it pair by pair
                                // in that order. A failure is logged and leaves the lists as
                                // filled so far, without stopping the save.
                                foreach (KeyValuePair<string, RandomList> myRand in gc.sessionData.randomListTable)
                                {
                                    data.randomListTableKeys.Add(myRand.Key);
                                    data.randomListTableObjects.Add(myRand.Value);
                                }
                            }
                            catch
                            {
                                Debug.LogError("Couldn't Save rand data");
                            }

                            try
                            {
                                // Same key/value split for the static table, with its own pair of
                                // lists and its own error message.
                                foreach (KeyValuePair<string, RandomList> myRand in gc.sessionData.randomListTableStatic)
                                {
                                    data.randomListTableStaticKeys.Add(myRand.Key);
                                    data.randomListTableStaticObjects.Add(myRand.Value);
                                }
                            }
                            catch
                            {
                                Debug.LogError("Couldn't Save rand data 2");
                            }

                            data.coopMode = gc.sessionDataBig.coopMode;
                            data.fourPlayerMode = gc.sessionDataBig.fourPlayerMode;
                            data.threePlayer = gc.sessionDataBig.threePlayer;
                            // The stored multiplayerMode is what IsValid2 later copies into
                            // isValidMultiplayerCheck.
                            data.multiplayerMode = gc.sessionDataBig.multiplayerMode;
                            // A client that has finished the level stores curLevel + 1, so 4
                            // becomes 5 and the stored level is the one it moves on to. The host
                            // and clients that have not finished store curLevel as is;
                            // curLevelActual follows the same rule.
                            if (!gc.serverPlayer && gc.finishedLevel)
                            {
                                data.curLevel = gc.sessionDataBig.curLevel + 1;
                                try
                                {
                                    data.curLevelActual = gc.sessionDataBig.curLevelActual + 1;
                                }
                                catch
                                {

                                }
                            }
                            else
                            {
                                data.curLevel = gc.sessionDataBig.curLevel;
                                try
                                {
                                    data.curLevelActual = gc.sessionDataBig.curLevelActual;
                                }
                                catch
                                {

                                }
                            }
                            data.curLevelEndless = gc.sessionDataBig.curLevelEndless;
                            data.didCanalHoles = gc.sessionData.didCanalHoles;
                            // levelTheme is read from GameController itself, but Load2 writes it
                            // back into sessionData.levelTheme.
                            data.levelTheme = gc.levelTheme;
                            // This stored count is what DepleteContinue later decrements in the
                            // file.
                            data.continues = gc.sessionData.continues;

                            // The name must match what IsValid, Load and LoadClient2 look for:
                            // SavedGame offline, SavedGameHost for a multiplayer host,
                            // SavedGameClient for a client.
                            string tempSaveName = "SavedGame";

                            if (gc.multiplayerMode)
                            {
                                if (gc.serverPlayer)
                                {
                                    tempSaveName = "SavedGameHost";
                                }
                                else
                                {
                                    tempSaveName = "SavedGameClient";
                                    // The client also keeps the new snapshot in memory, so
                                    // LoadClient3 can restore from it without reading the file.
                                    myClientData = data;
                                }
                            }

                            string saveSlotText = gc.sessionDataBig.GetSaveSlotText();

                            // Console builds store the record through consoleFunctions.SaveData
                            // and skip the temp file and both backup steps.
                            if (gc.consoleVersion && !gc.fakeConsole)
                            {
                                gc.consoleFunctions.SaveData(data, saveSlotText + tempSaveName);
                            }
                            else
                            {


                                // The snapshot is written to Temp.dat first and then swapped in
                                // with File.Replace, so the real save file is replaced only after
                                // serialization has finished.
                                BinaryFormatter bf = new BinaryFormatter();
                                FileStream file = File.Create(appPath + "/CloudData/Temp.dat");

                                // File.Replace requires an existing destination, so a first-time
                                // save creates an empty target file and closes it before the swap.
                                if (!File.Exists(appPath + "/CloudData/" + saveSlotText + tempSaveName + ".dat"))
                                {
                                    File.Create(appPath + "/CloudData/" + saveSlotText + tempSaveName + ".dat").Close();
                                }

                                // The stream is closed before File.Replace, which cannot move a
                                // file that is still open for writing.
                                bf.Serialize(file, data);
                                file.Close();

                                // After this call the CloudData file holds the new snapshot and
                                // BackupData/<slot>Backup<name>.dat holds the save it replaced; an
                                // older file at that backup path is overwritten.
                                File.Replace(appPath + "/CloudData/Temp.dat", appPath + "/CloudData/" + saveSlotText + tempSaveName + ".dat",
                                                            appPath + "/BackupData/" + saveSlotText + "Backup" + tempSaveName + ".dat");

                                // The backup refresh is deferred one second and receives the same
                                // data object, so it serializes that object as it stands when the
                                // coroutine resumes.
                                StartCoroutine(BackupSavedGame(appPath, saveSlotText, data, tempSaveName));
                            }
                        }
                    }
                    catch
                    {
                        // An exception anywhere above stops the save at that point and is only
                        // logged. The coroutine is started last, so a failure before it means no
                        // backup refresh either.
                        Debug.LogError("Couldn't save game data!");
                    }
                }
        }
    }

    /// <summary>
    /// Rotates the backups one second after a disk save. It writes the snapshot to
    /// BackupData/Temp.dat and swaps it in as &lt;slot&gt;Backup&lt;name&gt;.dat, which pushes that
    /// file's previous content to &lt;slot&gt;Backup&lt;name&gt;2.dat. Traced over saves at level 3
    /// and then level 4: the CloudData file and the first backup end at level 4, and the 2.dat
    /// backup holds level 3, which is what Load reads on its second try.
    /// </summary>
    IEnumerator BackupSavedGame(string myDataPath, string saveSlot, SaveGameData data, string saveName)
    {
        // Runs as a Unity coroutine, so the refresh does not happen if this GameObject is
        // deactivated or destroyed within that second.
        yield return new WaitForSeconds(1f);

        BinaryFormatter bf = new BinaryFormatter();
        // BackupData/Temp.dat is separate from CloudData/Temp.dat, so this write does not collide
        // with the temp file of a save.
        FileStream file = File.Create(myDataPath + "/BackupData/Temp.dat");

        bf.Serialize(file, data);
        file.Close();

        // Needs the first backup to exist, and the File.Replace in Save has just created it; an
        // existing 2.dat is overwritten.
        File.Replace(myDataPath + "/BackupData/Temp.dat", myDataPath + "/BackupData/" + saveSlot + "Backup" +
                                        saveName + ".dat", myDataPath + "/BackupData/" + saveSlot + "Backup" + saveName + "2.dat");
    }

    /// <summary>
    /// Restores the full session from the offline or host save; secondTry reads
    /// BackupData/&lt;slot&gt;Backup&lt;name&gt;2.dat instead of the CloudData file. Desktop builds
    /// check for the file and call Load2 directly; console builds ask consoleFunctions.LoadData and
    /// pass secondTry along.
    /// </summary>
    public void Load(bool secondTry, bool isMultiplayer)
    {
        gc = GameController.gameController;

        string saveName = "SavedGame";

        // There is no client branch here; client characters come back through LoadClient2 and
        // LoadClient3.
        if (isMultiplayer)
        {
            saveName = "SavedGameHost";
        }

        string saveSlotText = gc.sessionDataBig.GetSaveSlotText();

        string path = "/CloudData/" + saveSlotText + saveName + ".dat";

        // For example, slot text "A" with a host save on the second try reads
        // <appPath>/BackupData/ABackupSavedGameHost2.dat.
        if (secondTry)
        {
            path = "/BackupData/" + saveSlotText + "Backup" + saveName + "2.dat";
        }

        if (gc.consoleVersion && !gc.fakeConsole)
        {
            // On console the path string above is not used, and the backup choice goes to
            // consoleFunctions through secondTry.
            gc.consoleFunctions.LoadData(saveSlotText + saveName, "Load", secondTry);
        }
        else
        {


            string appPath = Application.persistentDataPath;

            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
            {
                appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }

            // A missing file calls Load2 with foundFile false, which does nothing, so no backup
            // attempt is made; the backup is tried only after a failure to read or apply.
            if (File.Exists(appPath + path))
            {
                Load2(secondTry, true, null, isMultiplayer);
            }
            else
            {
                Load2(secondTry, false, null, isMultiplayer);
            }
        }
    }

    /// <summary>
    /// Applies a stored snapshot to GameController. Per-player lists, equipment and colours are
    /// rebuilt through the converters, other fields are assigned directly, and loadedGame and
    /// loadingSavedGame are set true last. If anything throws, a first desktop attempt logs and
    /// retries through Load(true) from the older backup, and fields applied before the failure keep
    /// their loaded values.
    /// </summary>
    public void Load2(bool secondTry, bool foundFile, object mySaveObject, bool isMultiplayer)
    {
        gc = GameController.gameController;

        string saveName = "SavedGame";

        if (isMultiplayer)
        {
            saveName = "SavedGameHost";
        }

        string saveSlotText = gc.sessionDataBig.GetSaveSlotText();

        // The path is worked out again because Load2 reopens the file itself on desktop; it must
        // match the one Load tested.
        string path = "/CloudData/" + saveSlotText + saveName + ".dat";

        if (secondTry)
        {
            path = "/BackupData/" + saveSlotText + "Backup" + saveName + "2.dat";
        }

        if (foundFile)
        {
            try
            {
                SaveGameData data = null;

                if (gc.consoleVersion && !gc.fakeConsole)
                {
                    data = (SaveGameData)mySaveObject;
                }
                else
                {

                    string appPath = Application.persistentDataPath;

                    if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
                    {
                        appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                    }

                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new SaveDataBinder();
                    // FileMode.Open throws if the file has disappeared since Load checked it, and
                    // the catch then starts the backup retry.
                    FileStream file = File.Open(appPath + path, FileMode.Open);
                    data = (SaveGameData)bf.Deserialize(file);
                    file.Close();
                }

                gc.sessionData.randomSeedLetter = data.randomSeedLetter;
                gc.sessionData.randomSeedNum = data.randomSeedNum;
                try
                {
                    gc.sessionData.gameCode = data.gameCode;
                }
                catch { }
                gc.sessionData.filled = data.filled;
                // Whole per-slot collections are assigned here, so every player's stored entries
                // replace the live ones at once.
                gc.sessionData.agentName = data.agentName;
                gc.sessionData.agentOriginalName = data.agentOriginalName;
                gc.sessionData.gender = data.gender;
                gc.sessionData.firstName = data.firstName;
                gc.sessionData.lastName = data.lastName;
                gc.sessionData.health = data.health;

                // In multiplayer a stored health of 0 for slot 1 is raised to 1. Because health
                // now refers to the collection taken from data.health, this edit is in that
                // collection, and the reassignment from data.health below keeps it.
                try
                {
                if (isMultiplayer && gc.sessionData.health[1] == 0)
                {
                    gc.sessionData.health[1] = 1;
                }
                }
                catch { }

                gc.sessionData.healthMax = data.healthMax;
                gc.sessionData.health = data.health;
                gc.sessionData.ghost = data.ghost;

                try
                {
                    //Prevent any multiplayer ghosting
                    if (isMultiplayer)
                    {
                        // Only slot 1's ghost flag is cleared; the other slots keep their stored
                        // values.
                        gc.sessionData.ghost[1] = false;
                    }
                }
                catch { }

                gc.sessionData.zombified = data.zombified;
                gc.sessionData.loud = data.loud;
                gc.sessionData.shapeShifter = data.shapeShifter;
                gc.sessionData.inhuman = data.inhuman;
                gc.sessionData.enforcer = data.enforcer;
                try
                {
                    gc.sessionData.firefighter = data.firefighter;
                }
                catch
                {

                }
                gc.sessionData.shirtless = data.shirtless;
                gc.sessionData.pantsless = data.pantsless;
                gc.sessionData.scary = data.scary;
                try
                {
                    gc.sessionData.scary2 = data.scary2;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.feelingLucky = data.feelingLucky;
                    gc.sessionData.feelingUnlucky = data.feelingUnlucky;
                }
                catch
                {

                }
                gc.sessionData.confused = data.confused;
                try
                {
                    gc.sessionData.diminutive = data.diminutive;
                }
                catch
                { }
                try
                {
                    gc.sessionData.upperCrusty = data.upperCrusty;
                }
                catch
                {
                }
                try
                {
                    gc.sessionData.superSpecialAbility = data.superSpecialAbility;
                }
                catch
                {
                }
                gc.sessionData.hardToSeeFromDistance = data.hardToSeeFromDistance;
                gc.sessionData.timeSinceLastTookDrugs = data.timeSinceLastTookDrugs;
                gc.sessionData.enduranceStatDefault = data.enduranceStatDefault;
                gc.sessionData.enduranceStatMod = data.enduranceStatMod;
                gc.sessionData.speedMax = data.speedMax;
                gc.sessionData.speedStatDefault = data.speedStatDefault;
                gc.sessionData.speedStatMod = data.speedStatMod;
                gc.sessionData.strength = data.strength;
                gc.sessionData.strengthMax = data.strengthMax;
                gc.sessionData.strengthStatDefault = data.strengthStatDefault;
                gc.sessionData.strengthStatMod = data.strengthStatMod;
                gc.sessionData.accuracyStatDefault = data.accuracyStatDefault;
                gc.sessionData.accuracyStatMod = data.accuracyStatMod;
                gc.sessionData.critChance = data.critChance;
                gc.sessionData.employerNum = data.employerNum;
                gc.sessionData.debtAmount = data.debtAmount;

                try
                {
                    gc.sessionData.investment = data.investment;
                }
                catch
                {

                }

                try
                {
                    gc.sessionData.specialAbilityCount = data.specialAbilityCount;
                }
                catch
                {

                }

                try
                {
                    gc.sessionData.levelsGained = data.levelsGained;
                }
                catch
                {

                }

                gc.sessionData.deathMethod = data.deathMethod;
                gc.sessionData.deathMethodItem = data.deathMethodItem;
                gc.sessionData.deathMethodObject = data.deathMethodObject;
                gc.sessionData.deathKiller = data.deathKiller;
                gc.sessionData.modMeleeSkill = data.modMeleeSkill;
                gc.sessionData.modGunSkill = data.modGunSkill;
                gc.sessionData.modToughness = data.modToughness;
                gc.sessionData.modVigilant = data.modVigilant;

                // loadedPlayerColor records which slot this save was made from; LoadClient3 sets
                // the same field from client data.
                try
                {
                    gc.loadedPlayerColor = data.playerColor;
                }
                catch
                {

                }

                // Lists are written into the existing session arrays, bounded by the snapshot's
                // length (30 from Save). The session arrays must have at least that many slots, or
                // the load throws and falls to the backup retry.
                for (int n = 0; n < data.statusEffectList.Length; n++)
                {
                    gc.sessionData.statusEffectList[n] = new List<StatusEffect>();

                    if (data.statusEffectList[n] != null)
                    {
                        for (int i = 0; i < data.statusEffectList[n].Count; i++)
                        {
                            StatusEffect myItem = GetStatusEffect(data.statusEffectList[n][i]);
                            gc.sessionData.statusEffectList[n].Add(myItem);
                        }
                    }
                }

                // Each stored item goes through GetItem, which also reloads its sprite from
                // spriteName.
                for (int n = 0; n < data.invItemList.Length; n++)
                {
                    gc.sessionData.invItemList[n] = new List<InvItem>();

                    if (data.invItemList[n] != null)
                    {
                        for (int i = 0; i < data.invItemList[n].Count; i++)
                        {
                            InvItem myItem = GetItem(data.invItemList[n][i]);
                            gc.sessionData.invItemList[n].Add(myItem);
                        }
                    }
                }

                // Trait entries are added as they are, without conversion.
                for (int n = 0; n < data.traitList.Length; n++)
                {
                    gc.sessionData.traitList[n] = new List<Trait>();

                    if (data.traitList[n] != null)
                    {
                        for (int i = 0; i < data.traitList[n].Count; i++)
                        {
                            Trait myItem = data.traitList[n][i];
                            gc.sessionData.traitList[n].Add(myItem);
                        }
                    }
                }

                // A shownTraits failure, for example a snapshot with no shownTraits array,
                // rebuilds it as 30 empty lists instead of failing the load.
                try
                {
                    for (int n = 0; n < data.shownTraits.Length; n++)
                    {
                        gc.sessionData.shownTraits[n] = new List<string>();

                        if (data.shownTraits[n] != null)
                        {
                            for (int i = 0; i < data.shownTraits[n].Count; i++)
                            {
                                string myItem = data.shownTraits[n][i];
                                gc.sessionData.shownTraits[n].Add(myItem);
                            }
                        }
                    }
                }
                catch
                {
                    gc.sessionData.shownTraits = new List<string>[30];

                    for (int i = 0; i < 30; i++)
                    {
                        gc.sessionData.shownTraits[i] = new List<string>();
                    }
                }

                // Unlike the lists above, equipment arrays are reallocated at 30 entries, and
                // snapshot slots that are null stay null.
                gc.sessionData.equippedWeapon = new InvItem[30];
                gc.sessionData.equippedSpecialAbility = new InvItem[30];
                gc.sessionData.equippedArmor = new InvItem[30];
                gc.sessionData.equippedArmorHead = new InvItem[30];
                gc.sessionData.defaultArmorHead = new InvItem[30];

                for (int n = 0; n < gc.sessionData.equippedWeapon.Length; n++)
                {
                    if (data.equippedWeapon[n] != null)
                    {
                        gc.sessionData.equippedWeapon[n] = GetItem(data.equippedWeapon[n]);
                    }
                    if (data.equippedSpecialAbility[n] != null)
                    {
                        gc.sessionData.equippedSpecialAbility[n] = GetItem(data.equippedSpecialAbility[n]);
                    }
                    if (data.equippedArmor[n] != null)
                    {
                        gc.sessionData.equippedArmor[n] = GetItem(data.equippedArmor[n]);
                    }
                    if (data.equippedArmorHead[n] != null)
                    {
                        gc.sessionData.equippedArmorHead[n] = GetItem(data.equippedArmorHead[n]);
                    }
                    if (data.defaultArmorHead[n] != null)
                    {
                        gc.sessionData.defaultArmorHead[n] = GetItem(data.defaultArmorHead[n]);
                    }
                }
                gc.sessionData.skillPoints = data.skillPoints;
                gc.sessionData.skillLevel = data.skillLevel;

                try
                {
                    gc.sessionData.electionScore = data.electionScore;
                }
                catch
                { }

                try
                {
                    gc.sessionData.electionBribedMob = data.electionBribedMob;
                }
                catch
                { }

                try
                {
                    gc.sessionData.setInitialCategories = data.setInitialCategories;
                    gc.sessionData.category1 = data.category1;
                    gc.sessionData.category2 = data.category2;
                    gc.sessionData.category3 = data.category3;
                }
                catch
                { }

                gc.sessionData.drankAlcoholicBeverages = data.drankAlcoholicBeverages;

                try
                {
                    gc.sessionData.firesExtinguished = data.firesExtinguished;
                }
                catch
                {
                }

                gc.sessionData.usedOnlyFists = data.usedOnlyFists;
                gc.sessionData.bigQuest = data.bigQuest;
                gc.sessionData.bigQuestStatusGame = data.bigQuestStatusGame;
                gc.sessionData.bigQuestStatusTheme = data.bigQuestStatusTheme;
                gc.sessionData.bigQuestCountGame = data.bigQuestCountGame;
                gc.sessionData.bigQuestCountTheme = data.bigQuestCountTheme;
                gc.sessionData.gangbangersKilled = data.gangbangersKilled;
                gc.sessionData.gravestonesDestroyed = data.gravestonesDestroyed;
                try
                {
                    gc.sessionData.timeTakenTotal = data.timeTakenTotal;
                }
                catch { }

                try
                {
                    gc.sessionData.stockPrice = data.stockPrice;
                    gc.sessionData.currentStockPrice = data.currentStockPrice;
                }
                catch
                {

                }

                // Colour arrays are reallocated, so a slot whose stored colour is null ends up as
                // a zero-channel Color32.
                gc.sessionData.skinColor = new Color32[30];
                gc.sessionData.hairColor = new Color32[30];
                gc.sessionData.facialHairColor = new Color32[30];
                gc.sessionData.bodyColor = new Color32[30];
                gc.sessionData.legsColor = new Color32[30];
                gc.sessionData.eyesColor = new Color32[30];

                // The loop reads each snapshot colour array at indices 0–29, so a snapshot array
                // shorter than 30 throws and sends the load to the backup retry.
                for (int n = 0; n < gc.sessionData.skinColor.Length; n++)
                {
                    if (data.skinColor[n] != null)
                    {
                        gc.sessionData.skinColor[n] = GetColor32(data.skinColor[n]);
                    }
                    if (data.hairColor[n] != null)
                    {
                        gc.sessionData.hairColor[n] = GetColor32(data.hairColor[n]);
                    }
                    if (data.facialHairColor[n] != null)
                    {
                        gc.sessionData.facialHairColor[n] = GetColor32(data.facialHairColor[n]);
                    }
                    if (data.bodyColor[n] != null)
                    {
                        gc.sessionData.bodyColor[n] = GetColor32(data.bodyColor[n]);
                    }
                    if (data.legsColor[n] != null)
                    {
                        gc.sessionData.legsColor[n] = GetColor32(data.legsColor[n]);
                    }
                    if (data.eyesColor[n] != null)
                    {
                        gc.sessionData.eyesColor[n] = GetColor32(data.eyesColor[n]);
                    }
                }

                gc.sessionData.skinColorName = data.skinColorName;
                gc.sessionData.hairColorName = data.hairColorName;
                gc.sessionData.facialHairColorName = data.facialHairColorName;
                gc.sessionData.hairType = data.hairType;
                gc.sessionData.facialHairType = data.facialHairType;
                gc.sessionData.headPieceType = data.headPieceType;
                gc.sessionData.canHaveFacialHair = data.canHaveFacialHair;
                gc.sessionData.cantShowHairUnderHeadPiece = data.cantShowHairUnderHeadPiece;
                gc.sessionData.customCharacterData = data.customCharacterData;
                gc.sessionData.endStats = data.endStats;
                gc.sessionData.syringesIdentified = data.syringesIdentified;
                gc.sessionData.syringeReferences = data.syringeReferences;
                gc.sessionData.syringeColorsAvailable = data.syringeColorsAvailable;
                gc.sessionData.questItemsGiven = data.questItemsGiven;

                // Loadout and starting-item sets live in sessionDataBig and are restored as a
                // group; a failure silently skips the rest of the group.
                try
                {
                    gc.sessionDataBig.loadoutsForMachine1 = data.loadoutsForMachine1;
                    gc.sessionDataBig.loadoutsForMachine2 = data.loadoutsForMachine2;
                    gc.sessionDataBig.loadoutsForMachine3 = data.loadoutsForMachine3;
                    gc.sessionDataBig.loadoutsForMachine4 = data.loadoutsForMachine4;
                    gc.sessionDataBig.characterStartingItems1 = data.characterStartingItems1;
                    gc.sessionDataBig.characterStartingItems2 = data.characterStartingItems2;
                    gc.sessionDataBig.characterStartingItems3 = data.characterStartingItems3;
                    gc.sessionDataBig.characterStartingItems4 = data.characterStartingItems4;
                }
                catch { }

                gc.sessionData.usedChunks = data.usedChunks;
                gc.sessionDataBig.challenges = data.challenges;
                gc.sessionDataBig.originalChallenges = data.originalChallenges;

                // The challenge lists are also pushed to GameController's own fields and
                // SetDailyRunText is called, so text that depends on challenges matches the loaded
                // run.
                gc.challenges = gc.sessionDataBig.challenges;
                gc.originalChallenges = gc.sessionDataBig.originalChallenges;
                gc.SetDailyRunText();

                try
                {
                    // Each random table is cleared before refilling. A duplicate key, or a value
                    // list shorter than the key list, throws partway through; that leaves the
                    // table partly filled and logs the error without failing the load.
                    gc.sessionData.randomListTable.Clear();
                    for (int n = 0; n < data.randomListTableKeys.Count; n++)
                    {
                        gc.sessionData.randomListTable.Add(data.randomListTableKeys[n], data.randomListTableObjects[n]);
                    }
                }
                catch
                {
                    Debug.LogError("Couldn't Load rand data");
                }

                try
                {
                    gc.sessionData.randomListTableStatic.Clear();
                    for (int n = 0; n < data.randomListTableStaticKeys.Count; n++)
                    {
                        gc.sessionData.randomListTableStatic.Add(data.randomListTableStaticKeys[n], data.randomListTableStaticObjects[n]);
                    }
                }
                catch
                {
                    Debug.LogError("Couldn't Load rand data 2");
                }

                gc.sessionDataBig.coopMode = data.coopMode;
                gc.sessionDataBig.fourPlayerMode = data.fourPlayerMode;
                gc.sessionDataBig.threePlayer = data.threePlayer;
                gc.sessionDataBig.multiplayerMode = data.multiplayerMode;
                gc.sessionDataBig.curLevel = data.curLevel;
                Debug.Log("CURLEVEL_20: " + gc.sessionDataBig.curLevel);
                gc.sessionDataBig.curLevelEndless = data.curLevelEndless;

                try
                {
                    gc.sessionDataBig.curLevelActual = data.curLevelActual;
                }
                catch
                {
                }
                gc.sessionData.didCanalHoles = data.didCanalHoles;
                gc.sessionData.levelTheme = data.levelTheme;
                // Restores the continue count that DepleteContinue decrements in the stored copy.
                gc.sessionData.continues = data.continues;
                // Reached only if every step above finished without an exception escaping to the
                // catch.
                loadedGame = true;
                loadingSavedGame = true;
            }
            catch
            {
                // Only a first desktop attempt retries; console loads and second attempts just
                // log.
                if (!secondTry && (!gc.consoleVersion || gc.fakeConsole))
                {
                    Debug.LogError("Failed to Load SavedGame, Trying Backup");
                    // The retry goes through Load, so the backup path is checked for existence
                    // first. A missing backup leaves the session partly restored and loadedGame
                    // unchanged.
                    Load(true, isMultiplayer);
                }
                else
                {
                    Debug.LogError("Failed to Load Saved Game!");
                }
            }
        }
    }

    /// <summary>
    /// Ignores secondTry and goes straight to LoadClient3, so the character is restored from the
    /// myClientData already cached by IsValid2, Save or LoadClient2, without reading a file.
    /// </summary>
    public void LoadClient(bool secondTry)
    {
        LoadClient3();
    }

    /// <summary>
    /// Reads SavedGameClient, or its 2.dat backup when secondTry is set, into myClientData without
    /// applying it. A failed first desktop read calls LoadClient(true), which runs LoadClient3 on
    /// whatever myClientData held before this call.
    /// </summary>
    public void LoadClient2(bool secondTry, bool foundFile, object mySaveObject)
    {
        gc = GameController.gameController;

        string saveSlotText = gc.sessionDataBig.GetSaveSlotText();

        string path = "/CloudData/" + saveSlotText + "SavedGameClient.dat";

        if (secondTry)
        {
            // The backup name is spelled out here as BackupSavedGameClient2.dat, which is the name
            // BackupSavedGame produces for a SavedGameClient save.
            path = "/BackupData/" + saveSlotText + "BackupSavedGameClient2.dat";
        }

        if (foundFile)
        {
            try
            {
                SaveGameData data = null;

                if (gc.consoleVersion && !gc.fakeConsole)
                {
                    data = (SaveGameData)mySaveObject;
                }
                else
                {


                    string appPath = Application.persistentDataPath;

                    if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
                    {
                        appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                    }

                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new SaveDataBinder();
                    FileStream file = File.Open(appPath + path, FileMode.Open);
                    data = (SaveGameData)bf.Deserialize(file);
                    file.Close();
                }

                // Nothing from the snapshot is applied here; the session changes only when
                // LoadClient3 runs.
                myClientData = data;
            }
            catch
            {
                if (!secondTry && (!gc.consoleVersion || gc.fakeConsole))
                {
                    Debug.LogError("Failed to Load SavedGameClient, Trying Backup");

                    LoadClient(true);
                }
                else
                {
                    Debug.LogError("Failed to Load Saved Game!");
                }
            }
        }
    }

    /// <summary>
    /// Restores one client character from myClientData. It copies each per-player entry from the
    /// slot the character was saved in (data.playerColor) to the slot the client now occupies
    /// (playerAgent.playerColor). For example, a character saved as slot 2 and rejoining as slot 1
    /// has entry 2 of each stored collection written to entry 1 of the session. Game-wide values
    /// such as skill points, election and stock data are replaced as whole fields.
    /// </summary>
    public void LoadClient3()
    {
        // myClientData must be set before this runs; a null value throws on the next line.
        SaveGameData data = myClientData;

        gc.loadedPlayerColor = data.playerColor;

        // myPlayerSlot is where data is written; loadGamePlayerSlot is where it is read from in
        // the snapshot.
        int myPlayerSlot = gc.playerAgent.playerColor;

        int loadGamePlayerSlot = gc.loadedPlayerColor;

        // Set true before the checks, so a rejected save also counts as handled.
        gc.loadedClientData = true;

        bool canLoad = true;

        // The save is rejected unless its gameCode equals the agent's current one and the saved
        // slot has both names set. Rejection sets clientRestoringCharacterFail and applies
        // nothing.
        if (data.gameCode != gc.playerAgent.oma.gameCode || data.agentName[loadGamePlayerSlot] == string.Empty
            || data.agentName[loadGamePlayerSlot] == null
            || data.agentOriginalName[loadGamePlayerSlot] == string.Empty
            || data.agentOriginalName[loadGamePlayerSlot] == null)
        {
            gc.clientRestoringCharacter = false;
            gc.clientRestoringCharacterFail = true;
            canLoad = false;
        }

        if (canLoad)
        {
            Debug.Log("FILLLLEEEEEEEEEED: " + data.filled[loadGamePlayerSlot] + " - " + myPlayerSlot);

            // Only index myPlayerSlot of these session collections is written, so other players'
            // entries stay as they were.
            gc.sessionData.filled[myPlayerSlot] = data.filled[loadGamePlayerSlot];
            gc.sessionData.agentName[myPlayerSlot] = data.agentName[loadGamePlayerSlot];
            gc.sessionData.agentOriginalName[myPlayerSlot] = data.agentOriginalName[loadGamePlayerSlot];
            gc.sessionData.gender[myPlayerSlot] = data.gender[loadGamePlayerSlot];
            gc.sessionData.firstName[myPlayerSlot] = data.firstName[loadGamePlayerSlot];
            gc.sessionData.lastName[myPlayerSlot] = data.lastName[loadGamePlayerSlot];
            gc.sessionData.health[myPlayerSlot] = data.health[loadGamePlayerSlot];
            gc.sessionData.healthMax[myPlayerSlot] = data.healthMax[loadGamePlayerSlot];
            gc.sessionData.health[myPlayerSlot] = data.health[loadGamePlayerSlot];
            gc.sessionData.ghost[myPlayerSlot] = data.ghost[loadGamePlayerSlot];
            gc.sessionData.zombified[myPlayerSlot] = data.zombified[loadGamePlayerSlot];
            gc.sessionData.loud[myPlayerSlot] = data.loud[loadGamePlayerSlot];
            gc.sessionData.shapeShifter[myPlayerSlot] = data.shapeShifter[loadGamePlayerSlot];
            gc.sessionData.inhuman[myPlayerSlot] = data.inhuman[loadGamePlayerSlot];
            gc.sessionData.enforcer[myPlayerSlot] = data.enforcer[loadGamePlayerSlot];
            try
            {
                gc.sessionData.firefighter[myPlayerSlot] = data.firefighter[loadGamePlayerSlot];
            }
            catch
            {

            }
            gc.sessionData.shirtless[myPlayerSlot] = data.shirtless[loadGamePlayerSlot];
            gc.sessionData.pantsless[myPlayerSlot] = data.pantsless[loadGamePlayerSlot];
            gc.sessionData.scary[myPlayerSlot] = data.scary[loadGamePlayerSlot];
            try
            {
                gc.sessionData.scary2[myPlayerSlot] = data.scary2[loadGamePlayerSlot];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.feelingLucky[myPlayerSlot] = data.feelingLucky[loadGamePlayerSlot];
                gc.sessionData.feelingUnlucky[myPlayerSlot] = data.feelingUnlucky[loadGamePlayerSlot];
            }
            catch
            {

            }
            gc.sessionData.confused[myPlayerSlot] = data.confused[loadGamePlayerSlot];
            try
            {
                gc.sessionData.diminutive[myPlayerSlot] = data.diminutive[loadGamePlayerSlot];
            }
            catch
            { }
            try
            {
                gc.sessionData.upperCrusty[myPlayerSlot] = data.upperCrusty[loadGamePlayerSlot];
            }
            catch
            {
            }
            try
            {
                gc.sessionData.superSpecialAbility[myPlayerSlot] = data.superSpecialAbility[loadGamePlayerSlot];
            }
            catch
            {
            }
            gc.sessionData.hardToSeeFromDistance[myPlayerSlot] = data.hardToSeeFromDistance[loadGamePlayerSlot];
            gc.sessionData.timeSinceLastTookDrugs[myPlayerSlot] = data.timeSinceLastTookDrugs[loadGamePlayerSlot];
            gc.sessionData.enduranceStatDefault[myPlayerSlot] = data.enduranceStatDefault[loadGamePlayerSlot];
            gc.sessionData.enduranceStatMod[myPlayerSlot] = data.enduranceStatMod[loadGamePlayerSlot];
            gc.sessionData.speedMax[myPlayerSlot] = data.speedMax[loadGamePlayerSlot];
            gc.sessionData.speedStatDefault[myPlayerSlot] = data.speedStatDefault[loadGamePlayerSlot];
            gc.sessionData.speedStatMod[myPlayerSlot] = data.speedStatMod[loadGamePlayerSlot];
            gc.sessionData.strength[myPlayerSlot] = data.strength[loadGamePlayerSlot];
            gc.sessionData.strengthMax[myPlayerSlot] = data.strengthMax[loadGamePlayerSlot];
            gc.sessionData.strengthStatDefault[myPlayerSlot] = data.strengthStatDefault[loadGamePlayerSlot];
            gc.sessionData.strengthStatMod[myPlayerSlot] = data.strengthStatMod[loadGamePlayerSlot];
            gc.sessionData.accuracyStatDefault[myPlayerSlot] = data.accuracyStatDefault[loadGamePlayerSlot];
            gc.sessionData.accuracyStatMod[myPlayerSlot] = data.accuracyStatMod[loadGamePlayerSlot];
            gc.sessionData.critChance[myPlayerSlot] = data.critChance[loadGamePlayerSlot];
            gc.sessionData.employerNum[myPlayerSlot] = data.employerNum[loadGamePlayerSlot];
            gc.sessionData.debtAmount[myPlayerSlot] = data.debtAmount[loadGamePlayerSlot];
            try
            {
                gc.sessionData.investment[myPlayerSlot] = data.investment[loadGamePlayerSlot];
            }
            catch
            {
            }
            try
            {
                gc.sessionData.specialAbilityCount[myPlayerSlot] = data.specialAbilityCount[loadGamePlayerSlot];
            }
            catch
            {
            }
            try
            {
                gc.sessionData.levelsGained[myPlayerSlot] = data.levelsGained[loadGamePlayerSlot];
            }
            catch
            {
            }
            gc.sessionData.deathMethod[myPlayerSlot] = data.deathMethod[loadGamePlayerSlot];
            gc.sessionData.deathMethodItem[myPlayerSlot] = data.deathMethodItem[loadGamePlayerSlot];
            gc.sessionData.deathMethodObject[myPlayerSlot] = data.deathMethodObject[loadGamePlayerSlot];
            gc.sessionData.deathKiller[myPlayerSlot] = data.deathKiller[loadGamePlayerSlot];
            gc.sessionData.modMeleeSkill[myPlayerSlot] = data.modMeleeSkill[loadGamePlayerSlot];
            gc.sessionData.modGunSkill[myPlayerSlot] = data.modGunSkill[loadGamePlayerSlot];
            gc.sessionData.modToughness[myPlayerSlot] = data.modToughness[loadGamePlayerSlot];
            gc.sessionData.modVigilant[myPlayerSlot] = data.modVigilant[loadGamePlayerSlot];


            // The local slot's lists are replaced with fresh ones, so the session ends up with
            // exactly the saved effects, items and traits for this player.
            gc.sessionData.statusEffectList[myPlayerSlot] = new List<StatusEffect>();

            if (data.statusEffectList[loadGamePlayerSlot] != null)
            {
                for (int i = 0; i < data.statusEffectList[loadGamePlayerSlot].Count; i++)
                {
                    StatusEffect myItem = GetStatusEffect(data.statusEffectList[loadGamePlayerSlot][i]);
                    gc.sessionData.statusEffectList[myPlayerSlot].Add(myItem);
                }
            }
            // Each stored item is rebuilt with GetItem, including its sprite.
            gc.sessionData.invItemList[myPlayerSlot] = new List<InvItem>();

            if (data.invItemList[loadGamePlayerSlot] != null)
            {
                for (int i = 0; i < data.invItemList[loadGamePlayerSlot].Count; i++)
                {
                    InvItem myItem = GetItem(data.invItemList[loadGamePlayerSlot][i]);
                    gc.sessionData.invItemList[myPlayerSlot].Add(myItem);
                }
            }

            gc.sessionData.traitList[myPlayerSlot] = new List<Trait>();

            if (data.traitList[loadGamePlayerSlot] != null)
            {
                for (int i = 0; i < data.traitList[loadGamePlayerSlot].Count; i++)
                {
                    Trait myItem = data.traitList[loadGamePlayerSlot][i];
                    gc.sessionData.traitList[myPlayerSlot].Add(myItem);
                }
            }

            try
            {
                // shownTraits is copied from index 1 to index 1, whatever the two slot numbers
                // above are.
                gc.sessionData.shownTraits[1] = new List<string>();

                if (data.shownTraits[1] != null)
                {
                    for (int i = 0; i < data.shownTraits[1].Count; i++)
                    {
                        string myItem = data.shownTraits[1][i];
                        gc.sessionData.shownTraits[1].Add(myItem);
                    }
                }
            }
            catch
            {
                // On failure the whole shownTraits array is rebuilt as 30 empty lists, which also
                // clears the other players' shown traits.
                gc.sessionData.shownTraits = new List<string>[30];

                for (int i = 0; i < 30; i++)
                {
                    gc.sessionData.shownTraits[i] = new List<string>();
                }
            }

            // Equipment slots start as blank InvItems and not null, so a null stored slot leaves
            // an empty item in place.
            gc.sessionData.equippedWeapon[myPlayerSlot] = new InvItem();
            gc.sessionData.equippedSpecialAbility[myPlayerSlot] = new InvItem();
            gc.sessionData.equippedArmor[myPlayerSlot] = new InvItem();
            gc.sessionData.equippedArmorHead[myPlayerSlot] = new InvItem();
            gc.sessionData.defaultArmorHead[myPlayerSlot] = new InvItem();

            if (data.equippedWeapon[loadGamePlayerSlot] != null)
            {
                gc.sessionData.equippedWeapon[myPlayerSlot] = GetItem(data.equippedWeapon[loadGamePlayerSlot]);
            }
            if (data.equippedSpecialAbility[loadGamePlayerSlot] != null)
            {
                gc.sessionData.equippedSpecialAbility[myPlayerSlot] = GetItem(data.equippedSpecialAbility[loadGamePlayerSlot]);
            }
            if (data.equippedArmor[loadGamePlayerSlot] != null)
            {
                gc.sessionData.equippedArmor[myPlayerSlot] = GetItem(data.equippedArmor[loadGamePlayerSlot]);
            }
            if (data.equippedArmorHead[loadGamePlayerSlot] != null)
            {
                gc.sessionData.equippedArmorHead[myPlayerSlot] = GetItem(data.equippedArmorHead[loadGamePlayerSlot]);
            }
            if (data.defaultArmorHead[loadGamePlayerSlot] != null)
            {
                gc.sessionData.defaultArmorHead[myPlayerSlot] = GetItem(data.defaultArmorHead[loadGamePlayerSlot]);
            }
            // From here several fields are taken whole instead of per slot, replacing the values
            // held for other players too.
            gc.sessionData.skillPoints = data.skillPoints;
            gc.sessionData.skillLevel = data.skillLevel;

            try
            {
                gc.sessionData.electionScore = data.electionScore;
            }
            catch
            { }

            try
            {
                gc.sessionData.electionBribedMob = data.electionBribedMob;
            }
            catch
            { }

            try
            {
                gc.sessionData.setInitialCategories = data.setInitialCategories;
                gc.sessionData.category1 = data.category1;
                gc.sessionData.category2 = data.category2;
                gc.sessionData.category3 = data.category3;
            }
            catch
            { }

            gc.sessionData.drankAlcoholicBeverages = data.drankAlcoholicBeverages;

            try
            {
                gc.sessionData.firesExtinguished = data.firesExtinguished;
            }
            catch
            {
            }

            gc.sessionData.usedOnlyFists = data.usedOnlyFists;
            gc.sessionData.gangbangersKilled = data.gangbangersKilled;
            gc.sessionData.gravestonesDestroyed = data.gravestonesDestroyed;
            try
            {
                gc.sessionData.timeTakenTotal = data.timeTakenTotal;
            }
            catch { }

            try
            {
                gc.sessionData.stockPrice = data.stockPrice;
                gc.sessionData.currentStockPrice = data.currentStockPrice;
            }
            catch
            {

            }

            // bigQuest is copied per slot, while the quest status and count fields that follow are
            // assigned whole.
            gc.sessionData.bigQuest[myPlayerSlot] = data.bigQuest[loadGamePlayerSlot];
            gc.sessionData.bigQuestStatusGame = data.bigQuestStatusGame;
            gc.sessionData.bigQuestStatusTheme = data.bigQuestStatusTheme;
            gc.sessionData.bigQuestCountGame = data.bigQuestCountGame;
            gc.sessionData.bigQuestCountTheme = data.bigQuestCountTheme;


            // Colours are reset to their default first, so a null stored colour leaves zero
            // channels.
            gc.sessionData.skinColor[myPlayerSlot] = new Color32();
            gc.sessionData.hairColor[myPlayerSlot] = new Color32();
            gc.sessionData.facialHairColor[myPlayerSlot] = new Color32();
            gc.sessionData.bodyColor[myPlayerSlot] = new Color32();
            gc.sessionData.legsColor[myPlayerSlot] = new Color32();
            gc.sessionData.eyesColor[myPlayerSlot] = new Color32();

            if (data.skinColor[loadGamePlayerSlot] != null)
            {
                gc.sessionData.skinColor[myPlayerSlot] = GetColor32(data.skinColor[loadGamePlayerSlot]);
            }
            if (data.hairColor[loadGamePlayerSlot] != null)
            {
                gc.sessionData.hairColor[myPlayerSlot] = GetColor32(data.hairColor[loadGamePlayerSlot]);
            }
            if (data.facialHairColor[loadGamePlayerSlot] != null)
            {
                gc.sessionData.facialHairColor[myPlayerSlot] = GetColor32(data.facialHairColor[loadGamePlayerSlot]);
            }
            if (data.bodyColor[loadGamePlayerSlot] != null)
            {
                gc.sessionData.bodyColor[myPlayerSlot] = GetColor32(data.bodyColor[loadGamePlayerSlot]);
            }
            if (data.legsColor[loadGamePlayerSlot] != null)
            {
                gc.sessionData.legsColor[myPlayerSlot] = GetColor32(data.legsColor[loadGamePlayerSlot]);
            }
            if (data.eyesColor[loadGamePlayerSlot] != null)
            {
                gc.sessionData.eyesColor[myPlayerSlot] = GetColor32(data.eyesColor[loadGamePlayerSlot]);
            }

            gc.sessionData.skinColorName[myPlayerSlot] = data.skinColorName[loadGamePlayerSlot];
            gc.sessionData.hairColorName[myPlayerSlot] = data.hairColorName[loadGamePlayerSlot];
            gc.sessionData.facialHairColorName[myPlayerSlot] = data.facialHairColorName[loadGamePlayerSlot];
            gc.sessionData.hairType[myPlayerSlot] = data.hairType[loadGamePlayerSlot];
            gc.sessionData.facialHairType[myPlayerSlot] = data.facialHairType[loadGamePlayerSlot];
            gc.sessionData.headPieceType[myPlayerSlot] = data.headPieceType[loadGamePlayerSlot];
            gc.sessionData.canHaveFacialHair[myPlayerSlot] = data.canHaveFacialHair[loadGamePlayerSlot];
            gc.sessionData.cantShowHairUnderHeadPiece[myPlayerSlot] = data.cantShowHairUnderHeadPiece[loadGamePlayerSlot];
            gc.sessionData.customCharacterData[myPlayerSlot] = data.customCharacterData[loadGamePlayerSlot];
            gc.sessionData.endStats[myPlayerSlot] = data.endStats[loadGamePlayerSlot];
            // Syringe and quest-item data are taken whole from the snapshot.
            gc.sessionData.syringesIdentified = data.syringesIdentified;
            gc.sessionData.syringeReferences = data.syringeReferences;
            gc.sessionData.syringeColorsAvailable = data.syringeColorsAvailable;
            gc.sessionData.questItemsGiven = data.questItemsGiven;

            try
            {
                // quitOnLevel gets the snapshot's curLevel. For a client that saved after
                // finishing a level, this is already one past the level it played, because Save
                // adds 1.
                gc.playerAgent.quitOnLevel = data.curLevel;
            }
            catch
            {
            }

            try
            {
                // Loadout and starting-item sets are restored as a group, as in Load2; a failure
                // skips the rest of the group.
                gc.sessionDataBig.loadoutsForMachine1 = data.loadoutsForMachine1;
                gc.sessionDataBig.loadoutsForMachine2 = data.loadoutsForMachine2;
                gc.sessionDataBig.loadoutsForMachine3 = data.loadoutsForMachine3;
                gc.sessionDataBig.loadoutsForMachine4 = data.loadoutsForMachine4;
                gc.sessionDataBig.characterStartingItems1 = data.characterStartingItems1;
                gc.sessionDataBig.characterStartingItems2 = data.characterStartingItems2;
                gc.sessionDataBig.characterStartingItems3 = data.characterStartingItems3;
                gc.sessionDataBig.characterStartingItems4 = data.characterStartingItems4;
            }
            catch { }

            // Reached only when the gameCode and name checks passed.
            loadedGame = true;
            loadingSavedGame = true;
        }
    }
}
