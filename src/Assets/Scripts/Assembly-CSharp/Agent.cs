/*
 * Builds an agent's starting identity and stats in one long pass inside the partial Agent class.
 * It seeds Unity's random generator, settles whether the agent gets a super special ability and
 * what its final agentName is, and may swap the name under the NewCharacterEveryLevel challenge.
 * Unless the agent is being restored from saved session data, it then runs a string-matched branch
 * per agentName that sets base stats, traits, jobs, desires, items, legs colour and skill
 * categories. Shared post-processing follows: health, categories, big quest, head piece, session
 * data and endless loadouts, default goals, dialogue and the map marker. The name must be final
 * before the branch runs, and the per-branch flags are read afterwards, so the order of these
 * steps matters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Pathfinding;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public partial class Agent : PlayfieldObject
{
    /// <summary>
    /// Reads agentName as already assigned and rewrites it when a conversion or reroll applies. A
    /// non-empty transformationType, including null since null is not equal to string.Empty, only
    /// stops the session data retrieval near the end. The transforming, possessing, wasPossessing
    /// and shapeShifter flags steer many steps. For example, a Depossessor is granted only while
    /// shapeShifter is still false, unless the agent is a dummy.
    /// </summary>
    public void SetupAgentStats(string transformationType)
    {
        // The seed is the level's seed plus the endless level counter plus this agent's ID. With
        // randomSeedNum 1000, curLevelEndless 2 and agentID 7 the seed is 1009, so the
        // UnityEngine.Random.Range pick of a new character further down repeats for the same run,
        // level and agent. Because the parts are added, level 3 with agentID 6 also yields 1009.
        UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + agentID);
        // A dummy starts with the flag cleared, so it can only get the ability again through the
        // challenge check just below.
        if (this.isDummy)
        {
            this.oma.superSpecialAbility = false;
        }
        // The grant is tried only for players and dummies. The inner test is a negated AND: it is
        // skipped only when NewCharacterEveryLevel is active in multiplayer mode, where the reroll
        // path further down decides instead.
        if (this.isPlayer != 0 || this.isDummy)
        {
            if (!gc.challenges.Contains("NewCharacterEveryLevel") || !gc.multiplayerMode)
            {
                if (gc.challenges.Contains("SuperSpecialCharacters"))
                {
                    // The ability needs the SuperSpecialCharacters challenge plus either a
                    // completed big quest for this agentName on a local player or dummy, or
                    // canHaveSuperSpecialAbility on an agent that is not possessing.
                    if ((gc.unlocks.isBigQuestCompleted(this.agentName) && (this.localPlayer || this.isDummy)) || (this.canHaveSuperSpecialAbility && !this.possessing))
                    {
                        this.oma.superSpecialAbility = true;
                        // On a non-server machine the grant is also sent through objectMult, so
                        // the host learns of it as well as the local oma field.
                        if (!gc.serverPlayer)
                        {
                            this.objectMult.CallCmdSetSuperSpecial(true);
                        }
                    }
                }
            }
        }
        // Super special Cop and Hobo become Cop2 and UpperCruster before anything reads the name.
        // The name lookup, the per-name branch and the big quest all see the converted name. A
        // possessing agent keeps its base name.
        if (this.oma.superSpecialAbility && !this.possessing)
        {
            if (this.agentName == "Cop")
            {
                this.agentName = "Cop2";
            }
            else if (this.agentName == "Hobo")
            {
                this.agentName = "UpperCruster";
            }
        }
        // The hologram flag is set here as well as in the Hologram branch, because that branch is
        // skipped when the agent is restored from session data.
        if (this.agentName == "Hologram")
        {
            this.hologram = true;
        }
        // The hitbox is set up once, through didSetup. Its setup is skipped only for an invisible
        // agent on the server.
        if (!this.agentHitboxScript.didSetup && (!this.invisible || !gc.serverPlayer))
        {
            this.agentHitboxScript.Start2();
        }
        // Load inventory
        if (!this.inventory.createdInventory)
        {
            // createdInventory makes this a one-time step, so a second call of this method during
            // a transformation does not rebuild the inventory.
            this.inventory.CreateInventory();
        }
        if (this.specialInvDatabase != null && !this.specialInvDatabase.createdInventory)
        {
            // The special inventory exists only on some agents. A null database is skipped rather
            // than created.
            this.specialInvDatabase.CreateInventory();
        }
        // setupStats is raised here, before the per-name values are applied further down.
        this.setupStats = true;
        if (this.agentName != "Custom")
        {
            // Custom characters take their display name from customCharacterData in the Custom
            // branch instead of from the name table.
            this.agentRealName = gc.nameDB.GetName(this.agentName, "Agent");
        }
        // firstCharacter is written only while it is empty or null, so it keeps the first
        // character the player had. A Custom character stores its display name there, not the word
        // Custom.
        if (this.objectMult.firstCharacter == string.Empty || this.objectMult.firstCharacter == null)
        {
            if (this.agentName == "Custom")
            {
                this.objectMult.firstCharacter = this.agentRealName;
            }
            else
            {
                this.objectMult.firstCharacter = this.agentName;
            }
        }
        if (this.isPlayer > 0 && gc.debugMode && !this.possessing)
        {
            // Runs a status-effect test coroutine for non-possessing players, only when
            // gc.debugMode is on.
            StartCoroutine(this.TestStatusEffect());
        }
        if (!this.transforming && !this.possessing && !this.wasPossessing)
        {
            // Transforming and possession hand-overs skip this, so they keep whatever
            // cantShowHealthBar value the agent already had.
            this.cantShowHealthBar = 1f;
        }
        // White eyes are the default. The ShapeShifter, Zombie and Custom branches recolour them
        // later.
        this.agentHitboxScript.GetColorFromString("White", "Eyes");

        // Decide what agent will randomly be next (On New Character Every Level Challenge)
        bool flag = false;
        // Under NewCharacterEveryLevel the session keeps a pool of agent names not yet played, in
        // gc.sessionData.availableAgentsNewCharacterEveryLevel.
        if (gc.challenges.Contains("NewCharacterEveryLevel"))
        {
            // An empty pool is refilled from every Agent unlock except Cop2 and UpperCruster.
            // Those two names arise here only through the super special conversion.
            if (gc.sessionData.availableAgentsNewCharacterEveryLevel.Count == 0)
            {
                foreach (Unlock unlock in gc.sessionDataBig.unlocks)
                {
                    // In a daily run every Agent unlock goes into the pool whether or not it is
                    // unlocked. Otherwise only unlocked ones are added.
                    if (gc.sessionDataBig.dailyRun)
                    {
                        if (unlock.unlockType == "Agent" && unlock.unlockName != "Cop2" && unlock.unlockName != "UpperCruster")
                        {
                            gc.sessionData.availableAgentsNewCharacterEveryLevel.Add(unlock.unlockName);
                        }
                    }
                    else if (unlock.unlockType == "Agent" && unlock.unlocked && unlock.unlockName != "Cop2" && unlock.unlockName != "UpperCruster")
                    {
                        gc.sessionData.availableAgentsNewCharacterEveryLevel.Add(unlock.unlockName);
                    }
                }
            }
            // On a fresh run, with no session data yet, the starting character is taken out of the
            // pool so a later level does not draw it again.
            if (!gc.sessionData.gotData)
            {
                gc.sessionData.availableAgentsNewCharacterEveryLevel.Remove(this.agentName);
            }
        }
        // flag records whether this agent is being restored from session data. When it is true,
        // the starting items and the whole per-name branch are skipped. The check covers a local
        // player, an NPC carried over from the previous level on the server, or any agent whose
        // playerColor slot is marked filled.
        if ((this.isPlayer > 0 && this.localPlayer) || (gc.serverPlayer && this.npcFromPreviousLevel > 0) || gc.sessionData.filled[this.playerColor])
        {
            // Restoring means either the session already has data or this client is rebuilding its
            // own gc.playerAgent.
            if (gc.sessionData.gotData || (gc.clientRestoringCharacter && this == gc.playerAgent))
            {
                if (!this.transforming && !this.possessing && !this.wasPossessing)
                {
                    flag = true;
                    // Players in four-player mode always get the full per-name setup, even when
                    // their data is being restored.
                    if (gc.fourPlayerMode && this.isPlayer > 0)
                    {
                        flag = false;
                    }
                    // Only players or agents holding a playerColor slot can be rerolled.
                    if (this.isPlayer > 0 || this.playerColor != 0)
                    {
                        if (gc.challenges.Contains("NewCharacterEveryLevel"))
                        {
                            // The name is only redrawn in single player or while loading a saved
                            // game. In multiplayer without a save the name stays, but flag is
                            // still cleared below.
                            if (!gc.multiplayerMode || gc.saveGame.loadingSavedGame)
                            {
                                // Candidates are Agent unlocks still in the pool, taken in the
                                // order of sessionDataBig.unlocks. Daily runs again ignore the
                                // unlocked state.
                                List<string> list = new List<string>();
                                foreach (Unlock unlock2 in gc.sessionDataBig.unlocks)
                                {
                                    if (gc.sessionDataBig.dailyRun)
                                    {
                                        if (unlock2.unlockType == "Agent" && gc.sessionData.availableAgentsNewCharacterEveryLevel.Contains(unlock2.unlockName))
                                        {
                                            list.Add(unlock2.unlockName);
                                        }
                                    }
                                    else if (unlock2.unlockType == "Agent" && unlock2.unlocked && gc.sessionData.availableAgentsNewCharacterEveryLevel.Contains(unlock2.unlockName))
                                    {
                                        list.Add(unlock2.unlockName);
                                    }
                                }
                                // Random.Range with int arguments excludes the upper bound. With
                                // four candidates it returns 0 to 3, and the result follows from
                                // the seed set at the top.
                                this.agentName = list[UnityEngine.Random.Range(0, list.Count)];
                                // The super special grant is checked again, because the quest
                                // check depends on the newly drawn name.
                                if (gc.challenges.Contains("SuperSpecialCharacters"))
                                {
                                    if ((gc.unlocks.isBigQuestCompleted(this.agentName) && (this.localPlayer || this.isDummy)) || (this.canHaveSuperSpecialAbility && !this.possessing))
                                    {
                                        this.oma.superSpecialAbility = true;
                                        if (!gc.serverPlayer)
                                        {
                                            this.objectMult.CallCmdSetSuperSpecial(true);
                                        }
                                    }
                                }
                                // The drawn name goes through the same Cop to Cop2 and Hobo to
                                // UpperCruster conversion as at the top.
                                if (this.oma.superSpecialAbility && !this.possessing)
                                {
                                    if (this.agentName == "Cop")
                                    {
                                        this.agentName = "Cop2";
                                    }
                                    else if (this.agentName == "Hobo")
                                    {
                                        this.agentName = "UpperCruster";
                                    }
                                }
                                // The display name is refreshed, since the one looked up earlier
                                // belonged to the previous character.
                                this.agentRealName = gc.nameDB.GetName(this.agentName, "Agent");
                                // The drawn name is removed from the pool in every case except the
                                // fourth slot of a three-player game in four-player mode, which
                                // draws without using up a pool entry.
                                if (!gc.fourPlayerMode || !gc.sessionDataBig.threePlayer || this.isPlayer != 4)
                                {
                                    gc.sessionData.availableAgentsNewCharacterEveryLevel.Remove(this.agentName);
                                }
                            }
                            // A rerolled or reroll-eligible character must be built from scratch,
                            // so restoration is cancelled and the per-name branch runs.
                            flag = false;
                        }
                    }
                }
            }
        }
        // Distribute starting items
        if (!flag)
        {
            // Bonus starting items are given only to agents that are not being restored from
            // session data.
            if (gc.challenges.Contains("Sandbox") || gc.oneTimeVersion)
            {
                // HasItem and the gotData check together keep a player from getting a second
                // teleporter on later levels or repeated calls.
                if (this.isPlayer != 0 && !this.inventory.HasItem("ItemTeleporter") && !gc.sessionData.gotData)
                {
                    this.inventory.AddItemPlayerStart("ItemTeleporter", 0);
                }
            }
            // Every player except a Robot gets one RocketLauncher under this challenge, with the
            // same duplicate guards as the teleporter.
            if (gc.challenges.Contains("RocketLaunchers") && this.isPlayer != 0 && this.agentName != "Robot" && !this.inventory.HasItem("RocketLauncher") && !gc.sessionData.gotData)
            {
                this.inventory.AddItemPlayerStart("RocketLauncher", 0);
            }
        }
        // normalEndurance follows the FullHealth challenge and is recomputed on every call, so a
        // restored agent also picks it up.
        if (gc.challenges.Contains("FullHealth"))
        {
            this.normalEndurance = true;
        }
        else
        {
            this.normalEndurance = false;
        }
        // The firefighter flag is cleared before the branch and set only by the Firefighter case.
        // A restored agent skips the branch and ends with false.
        this.firefighter = false;
        // The branch matches agentName as an exact string. A name with no case falls to the final
        // else, which sets all four base stats to 0 and nothing else.
        if (!flag)
        {
            // Custom characters copy their four stats, ability, traits, items and appearance from
            // customCharacterData, not from fixed values.
            if (this.agentName == "Custom")
            {
                this.agentRealName = this.customCharacterData.characterName;
                this.SetStrength(this.customCharacterData.strength);
                this.SetEndurance(this.customCharacterData.endurance);
                this.SetAccuracy(this.customCharacterData.accuracy);
                this.SetSpeed(this.customCharacterData.speed);
                // A null or empty special ability name is not passed on.
                if (this.customCharacterData.specialAbility != string.Empty && this.customCharacterData.specialAbility != null)
                {
                    this.statusEffects.GiveSpecialAbility(this.customCharacterData.specialAbility);
                }
                // Traits are added only on a first build. During or after a transformation the
                // agent keeps the traits it already has.
                if (!this.transforming && !this.wasTransforming)
                {
                    foreach (string trait in this.customCharacterData.traits)
                    {
                        this.statusEffects.AddTrait(trait);
                    }
                }
                // A custom build with Possess gets the same Depossessor grant as the ShapeShifter.
                // The shapeShifter guard keeps it to one item unless the agent is a dummy.
                if (this.statusEffects.hasSpecialAbility("Possess"))
                {
                    if (!this.shapeShifter || this.isDummy)
                    {
                        this.inventory.AddItemPlayerStart("Depossessor", 0);
                        this.shapeShifter = true;
                    }
                }
                // Custom items are added with a count argument of -1, while the fixed characters
                // mostly pass 0.
                foreach (string name in this.customCharacterData.items)
                {
                    this.inventory.AddItemPlayerStart(name, -1);
                    // For a non-possessing player a SlaveHelmetRemote ends with invItemCount 3, as
                    // in the Slavemaster branch. The null check covers the add not producing the
                    // item.
                    if (name == "SlaveHelmetRemote" && this.isPlayer != 0 && !this.possessing)
                    {
                        InvItem invItem = this.inventory.FindItem("SlaveHelmetRemote");
                        if (invItem != null)
                        {
                            invItem.invItemCount = 3;
                        }
                    }
                }

                // Set colors
                this.agentHitboxScript.GetColorFromString(this.customCharacterData.bodyColorName, "Body");
                this.agentHitboxScript.GetColorFromString(this.customCharacterData.legsColorName, "Legs");
                this.agentHitboxScript.GetColorFromString(this.customCharacterData.eyesColorName, "Eyes");
                // The head piece name is only stored here. It is equipped near the end of the
                // method through AddStartingHeadPiece.
                this.inventory.startingHeadPiece = this.customCharacterData.startingHeadPiece;
                this.agentHitboxScript.hairType = this.customCharacterData.hairType;
                this.agentHitboxScript.hairColorName = this.customCharacterData.hairColorName;
                this.agentHitboxScript.GetColorFromString(this.customCharacterData.hairColorName, "Hair");
                this.agentHitboxScript.skinColorName = this.customCharacterData.skinColorName;
                this.agentHitboxScript.GetColorFromString(this.customCharacterData.skinColorName, "Skin");
                // Facial hair always takes the hair colour name and colour, since custom data
                // holds no separate value for it.
                this.agentHitboxScript.facialHairColorName = this.agentHitboxScript.hairColorName;
                this.agentHitboxScript.facialHairColor = this.agentHitboxScript.hairColor;
                // On a local client oma.skinColor is set to the value convertColorToInt gives for
                // "X", not to the custom skin colour.
                if (!gc.serverPlayer && this.localPlayer)
                {
                    this.oma.skinColor = this.oma.convertColorToInt("X");
                }
                // These head and hair calls run after all colour and hair fields are set, so they
                // see the final custom values. SetUsesNewHead is called once more after session
                // data is retrieved.
                this.agentHitboxScript.SetUsesNewHead();
                this.agentHitboxScript.SetCantShowHairUnderHeadPiece();
            }
            // Actor
            else if (this.agentName == "Actor")
            {
                // Each fixed character passes four small base values to SetStrength, SetEndurance,
                // SetAccuracy and SetSpeed, then sets the four mod fields explicitly. A branch
                // that leaves a mod field out keeps whatever value the agent already had.
                this.SetStrength(1);
                this.SetEndurance(1);
                this.SetAccuracy(1);
                this.SetSpeed(1);
                this.statusEffects.AddTrait("Likeable");
                this.statusEffects.AddTrait("MoreFollowers");
                this.modMeleeSkill = 1;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                // Jobs are added with a second argument of 5 in every branch, and desires by name.
                // Together with traits and items they are the per-character differences the rest
                // of the game reads.
                this.AddJob("Ruckus", 5);
                this.AddDesire("Food");
                this.AddDesire("Drugs");
                this.AddDesire("Sex");
            }
            // Alien
            else if (this.agentName == "Alien")
            {
                this.SetStrength(0);
                this.SetEndurance(2);
                this.SetAccuracy(3);
                this.SetSpeed(1);
                this.statusEffects.AddTrait("CantSpeakEnglish");
                this.modMeleeSkill = 2;
                this.modGunSkill = 2;
                this.modToughness = 1;
                this.modVigilant = 0;
                this.AddDesire("Money");
                // Aliens combine usesNewHead with blocks on mind control, fight challenges and
                // cannibalizing.
                this.usesNewHead = true;
                this.preventsMindControl = true;
                this.cantChallengeToFight = true;
                this.cantCannibalize = true;
                // Most branches pick one of the shared legsColor fields. A few build an explicit
                // Color32 instead.
                this.agentHitboxScript.legsColor = this.legsColorGrey;
            }
            // Artist
            else if (this.agentName == "Artist")
            {
                this.SetStrength(0);
                this.SetEndurance(1);
                this.SetAccuracy(1);
                this.SetSpeed(2);
                this.statusEffects.AddTrait("Likeable");
                this.statusEffects.AddTrait("MoreFollowers");
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddJob("Ruckus", 5);
                this.AddDesire("Food");
                this.AddDesire("Drugs");
                this.AddDesire("Sex");
                this.inventory.AddItemPlayerStart("CigaretteLighter", 0);
                this.inventory.AddItemPlayerStart("Cigarettes", 0);
            }
            // Assassin
            else if (this.agentName == "Assassin")
            {
                this.SetStrength(0);
                this.SetEndurance(0);
                this.SetAccuracy(1);
                this.SetSpeed(3);
                // The Assassin gets an item-limited invisibility ability, unlike the stat-only NPC
                // entries.
                this.statusEffects.GiveSpecialAbility("InvisibleLimitedItem");
                this.statusEffects.AddTrait("Backstabber");
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.inventory.AddItemPlayerStart("Sword", 0);
                this.inventory.AddItemPlayerStart("Shuriken", 10);
                this.inventory.AddItemPlayerStart("HearingBlocker", 0);
                this.inventory.AddItemPlayerStart("QuickEscapeTeleporter", 0);
                this.cantChallengeToFight = true;
                this.agentHitboxScript.legsColor = this.legsColorGrey;
                // Characters with categories clear the list and add exactly three entries, then
                // raise setInitialCategories. Near the end these entries become category1,
                // category2 and category3 in this order, so for the Assassin category1 is Stealth.
                this.agentCategories.Clear();
                this.agentCategories.Add("Stealth");
                this.agentCategories.Add("Melee");
                this.agentCategories.Add("Movement");
                this.setInitialCategories = true;
            }
            // Athlete
            else if (this.agentName == "Athlete")
            {
                this.SetStrength(3);
                this.SetEndurance(3);
                this.SetAccuracy(0);
                this.SetSpeed(2);
                this.statusEffects.GiveSpecialAbility("Charge");
                this.statusEffects.AddTrait("DestructionXP");
                this.statusEffects.AddTrait("NoTechSkill");
                this.statusEffects.AddTrait("BadTrader");
                this.statusEffects.AddTrait("Loud");
                this.modMeleeSkill = 2;
                this.modGunSkill = 2;
                this.modToughness = 1;
                this.modVigilant = 0;
                this.AddDesire("Food");
                this.AddDesire("Drugs");
                this.AddDesire("Alcohol");
                this.inventory.AddItemPlayerStart("BaseballBat", 0);
                this.inventory.AddItemPlayerStart("Steroids", 0);
                this.canChallengeToFight = true;
                // byte.MaxValue as alpha makes the explicit legs colour fully opaque.
                this.agentHitboxScript.legsColor = new Color32(135, 135, 135, byte.MaxValue);
                this.agentCategories.Clear();
                this.agentCategories.Add("Melee");
                this.agentCategories.Add("Defense");
                this.agentCategories.Add("Movement");
                this.setInitialCategories = true;
            }
            // Bartender
            else if (this.agentName == "Bartender")
            {
                this.SetStrength(1);
                this.SetEndurance(2);
                this.SetAccuracy(2);
                this.SetSpeed(1);
                this.statusEffects.AddTrait("ServeDrinks");
                this.statusEffects.AddTrait("Likeable");
                this.statusEffects.AddTrait("MoreFollowers");
                this.statusEffects.AddTrait("IdentifyScience");
                this.modMeleeSkill = 1;
                this.modGunSkill = 1;
                this.modToughness = 1;
                this.modVigilant = 2;
                this.AddDesire("Alcohol");
                this.AddDesire("Sex");
                this.inventory.AddItemPlayerStart("DrinkMixer", 0);
                this.inventory.AddItemPlayerStart("Whiskey", 0);
                this.inventory.AddItemPlayerStart("Beer", 0);
                // Some starting items, such as these three, pass a non-zero count argument where
                // most pass 0.
                this.inventory.AddItemPlayerStart("Hypnotizer2", 3);
                this.inventory.AddItemPlayerStart("Haterator", 3);
                this.inventory.AddItemPlayerStart("Cigarettes", 3);
                // SetupSpecialInvDatabase is called only by some characters, and for the Clerk,
                // Gorilla, Soldier and UpperCruster only in a particular starting chunk.
                this.SetupSpecialInvDatabase();
                this.agentHitboxScript.legsColor = this.legsColorGrey;
                this.agentCategories.Clear();
                this.agentCategories.Add("Social");
                this.agentCategories.Add("Guns");
                this.agentCategories.Add("Trade");
                this.setInitialCategories = true;
            }
            // Bouncer
            else if (this.agentName == "Bouncer")
            {
                this.SetStrength(2);
                // The Bouncer gets endurance 5 in the tutorial level and 3 elsewhere.
                if (gc.levelType == "Tutorial")
                {
                    this.SetEndurance(5);
                }
                else
                {
                    this.SetEndurance(3);
                }
                this.SetAccuracy(2);
                this.SetSpeed(1);
                this.statusEffects.AddTrait("KnockbackLess");
                this.modMeleeSkill = 2;
                this.modGunSkill = 2;
                this.modToughness = 1;
                this.dontLeavePost = true;
                this.AddJob("Bribe", 5);
                this.AddDesire("Weapons");
                this.inventory.AddItemPlayerStart("BaseballBat", 0);
                // A default goal set before this method ran is kept. Guard is assigned only when
                // the field is still empty.
                if (this.defaultGoal == string.Empty)
                {
                    this.SetDefaultGoal("Guard");
                }
                this.canChallengeToFight = true;
                this.agentHitboxScript.legsColor = this.legsColorPurple;
            }
            // Businessman
            else if (this.agentName == "Businessman")
            {
                this.SetStrength(2);
                this.SetEndurance(1);
                this.SetAccuracy(2);
                this.SetSpeed(2);
                // Addict applies only to a player or dummy Businessman, and in the HomeBase level
                // only to a dummy.
                if (gc.levelType != "HomeBase" || this.isDummy)
                {
                    if (this.isPlayer != 0 || this.isDummy)
                    {
                        this.statusEffects.AddTrait("Addict");
                    }
                }
                this.statusEffects.AddTrait("IdentifyScience");
                this.statusEffects.AddTrait("StatusEffectsLonger");
                this.statusEffects.AddTrait("CanBorrowMoney");
                this.statusEffects.AddTrait("GoodTrader");
                this.modMeleeSkill = 0;
                this.modGunSkill = 1;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddDesire("Sex");
                this.AddDesire("Drugs");
                this.AddDesire("Alcohol");
                // Money is added as an item with 300 as its count argument.
                this.inventory.AddItemPlayerStart("Money", 300);
                this.inventory.AddItemPlayerStart("Cocaine", 0);
                this.inventory.AddItemPlayerStart("CigaretteLighter", 0);
                this.agentCategories.Clear();
                this.agentCategories.Add("Social");
                this.agentCategories.Add("Trade");
                this.agentCategories.Add("Guns");
                this.setInitialCategories = true;
            }
            // Butler Bot
            else if (this.agentName == "ButlerBot")
            {
                this.SetStrength(0);
                this.SetEndurance(90);
                this.SetAccuracy(0);
                this.SetSpeed(3);
                this.statusEffects.AddTrait("KnockbackLess");
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                // ButlerBot, CopBot and Robot share robot flags: moneyTier 0 (Robot excepted),
                // blocks on mind control and status effects, hackable, inhuman and usesNewHead.
                this.moneyTier = 0;
                this.preventsMindControl = true;
                this.preventStatusEffects = true;
                this.butlerBot = true;
                this.hackable = true;
                if (this.defaultGoal == string.Empty)
                {
                    // A ButlerBot with no preset goal starts with RobotClean.
                    this.SetDefaultGoal("RobotClean");
                }
                this.AddDesire("Supplies");
                this.AddDesire("Technology");
                this.agentHitboxScript.legsColor = new Color32(64, 87, 111, byte.MaxValue);
                this.inhuman = true;
                this.usesNewHead = true;
                this.dontChangeRelationships = true;
                this.cantChallengeToFight = true;
            }
            // Cannibal
            else if (this.agentName == "Cannibal")
            {
                this.SetStrength(2);
                this.SetEndurance(1);
                this.SetAccuracy(1);
                this.SetSpeed(1);
                this.statusEffects.GiveSpecialAbility("Cannibalize");
                this.statusEffects.AddTrait("CannibalizeRestoresHealth");
                this.statusEffects.AddTrait("Suspicious");
                this.statusEffects.AddTrait("NoFollowers");
                this.modMeleeSkill = 1;
                this.modGunSkill = 1;
                this.modToughness = 2;
                this.modVigilant = 2;
                this.inventory.AddItemPlayerStart("Axe", 0);
                this.inventory.AddItemPlayerStart("BearTrap", 5);
                this.cantChallengeToFight = true;
                // Interval line-of-sight checks are turned on unless the agent is a war zone agent
                // or the level is HomeBase.
                if (!this.warZoneAgent && gc.levelType != "HomeBase")
                {
                    this.losCheckAtIntervals = true;
                }
                this.agentCategories.Clear();
                this.agentCategories.Add("Melee");
                this.agentCategories.Add("Defense");
                this.agentCategories.Add("Movement");
                this.setInitialCategories = true;
                this.agentHitboxScript.legsColor = this.legsColorBlue;
            }
            // Caveman
            else if (this.agentName == "Caveman")
            {
                this.SetStrength(2);
                this.SetEndurance(2);
                this.SetAccuracy(0);
                this.SetSpeed(2);
                this.statusEffects.AddTrait("StrongLunge");
                this.statusEffects.AddTrait("Dumb");
                this.modMeleeSkill = 2;
                this.modGunSkill = 2;
                this.modToughness = 2;
                this.modVigilant = 0;
                this.AddDesire("Food");
            }
            // Celebrity
            else if (this.agentName == "Celebrity")
            {
                this.SetStrength(1);
                this.SetEndurance(1);
                this.SetAccuracy(1);
                this.SetSpeed(1);
                this.statusEffects.AddTrait("Likeable");
                this.statusEffects.AddTrait("MoreFollowers");
                this.modMeleeSkill = 0;
                this.modGunSkill = 1;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddJob("Ruckus", 5);
                this.AddDesire("Drugs");
                this.AddDesire("Alcohol");
                this.AddDesire("Sex");
            }
            // Clerk
            else if (this.agentName == "Clerk")
            {
                this.SetStrength(0);
                this.SetEndurance(0);
                this.SetAccuracy(2);
                this.SetSpeed(1);
                this.modMeleeSkill = 0;
                this.modGunSkill = 1;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddDesire("Alcohol");
                this.inventory.AddItemPlayerStart("Pistol", 0);
                this.inventory.AddItemPlayerStart("Beer", 0);
                this.inventory.AddItemPlayerStart("HamSandwich", 0);
                this.agentHitboxScript.legsColor = this.legsColorGrey;
                // Only a Clerk whose starting chunk is a MovieTheater gets the special inventory.
                if (this.startingChunkRealDescription == "MovieTheater")
                {
                    this.SetupSpecialInvDatabase();
                }
            }
            // Comedian
            else if (this.agentName == "Comedian")
            {
                this.SetStrength(1);
                this.SetEndurance(0);
                this.SetAccuracy(1);
                this.SetSpeed(1);
                this.statusEffects.GiveSpecialAbility("Joke");
                this.statusEffects.AddTrait("KnockbackMore");
                this.statusEffects.AddTrait("MoreFollowers");
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.inventory.AddItemPlayerStart("Cocaine", 0);
                this.inventory.AddItemPlayerStart("BaconCheeseburger", 0);
                this.inventory.AddItemPlayerStart("Whiskey", 0);
                this.inventory.AddItemPlayerStart("Cigarettes", 0);
                this.agentHitboxScript.legsColor = this.legsColorBlue;
                this.agentCategories.Clear();
                this.agentCategories.Add("Social");
                this.agentCategories.Add("Defense");
                this.agentCategories.Add("Stealth");
                this.setInitialCategories = true;
            }
            // Cop
            else if (this.agentName == "Cop")
            {
                this.SetStrength(1);
                this.SetEndurance(1);
                this.SetAccuracy(2);
                this.SetSpeed(1);
                // Only a player or dummy Cop can use Handcuffs. NPC Cops are still marked as
                // enforcers.
                if (this.isPlayer != 0 || this.isDummy)
                {
                    this.statusEffects.GiveSpecialAbility("Handcuffs");
                }
                this.enforcer = true;
                this.statusEffects.AddTrait("TheLaw");
                this.modMeleeSkill = 1;
                this.modGunSkill = 1;
                this.modToughness = 1;
                this.modVigilant = 0;
                this.modLeashes = 1;
                this.AddJob("IgnoreCrimes", 5);
                this.AddDesire("Weapons");
                this.AddDesire("Supplies");
                this.inventory.AddItemPlayerStart("PoliceBaton", 0);
                this.inventory.AddItemPlayerStart("Pistol", 0);
                this.inventory.AddItemPlayerStart("GrenadeDizzy", 0);
                this.inventory.startingHeadPiece = "CopHat";
                this.canChallengeToFight = true;
                // An unowned Cop with no goal wanders. An owned Cop keeps the empty goal, which
                // the owned-agent rule near the end fills.
                if (this.defaultGoal == string.Empty && this.ownerID == 0)
                {
                    this.SetDefaultGoal("Wander");
                }
                // When gc.chineseVersion is set, a fixed Color32 replaces legsColorDarkBlue for
                // the legs.
                if (gc.chineseVersion)
                {
                    this.agentHitboxScript.legsColor = new Color32(97, 18, 105, byte.MaxValue);
                }
                else
                {
                    this.agentHitboxScript.legsColor = this.legsColorDarkBlue;
                }
                this.agentCategories.Clear();
                this.agentCategories.Add("Guns");
                this.agentCategories.Add("Melee");
                this.agentCategories.Add("Defense");
                this.setInitialCategories = true;
            }
            // Cop2
            else if (this.agentName == "Cop2")
            {
                // During a transformation into Cop2 the stats, abilities, traits and weapons are
                // left as they are. Jobs, desires, the hat, legs and categories still apply.
                if (!this.transforming)
                {
                    this.SetStrength(2);
                    this.SetEndurance(3);
                    this.SetAccuracy(3);
                    this.SetSpeed(2);
                    if (this.isPlayer != 0 || this.isDummy)
                    {
                        this.statusEffects.GiveSpecialAbility("Handcuffs");
                    }
                    this.enforcer = true;
                    this.statusEffects.AddTrait("TheLaw");
                    this.modMeleeSkill = 2;
                    this.modGunSkill = 2;
                    this.modToughness = 1;
                    this.modVigilant = 3;
                }
                this.AddJob("IgnoreCrimes", 5);
                this.AddDesire("Weapons");
                this.AddDesire("Supplies");
                if (!this.transforming)
                {
                    this.inventory.AddItemPlayerStart("PoliceBaton", 0);
                    this.inventory.AddItemPlayerStart("Pistol", 0);
                    this.inventory.AddItemPlayerStart("GrenadeDizzy", 0);
                }
                this.inventory.startingHeadPiece = "Cop2Hat";
                this.canChallengeToFight = true;
                if (gc.chineseVersion)
                {
                    this.agentHitboxScript.legsColor = new Color32(97, 18, 105, byte.MaxValue);
                }
                else
                {
                    this.agentHitboxScript.legsColor = this.legsColorDarkBlue;
                }
                this.agentCategories.Clear();
                this.agentCategories.Add("Guns");
                this.agentCategories.Add("Melee");
                this.agentCategories.Add("Defense");
                this.setInitialCategories = true;
            }
            // CopBot
            else if (this.agentName == "CopBot")
            {
                this.SetStrength(2);
                this.SetEndurance(0);
                this.SetAccuracy(3);
                this.SetSpeed(0);
                this.enforcer = true;
                this.statusEffects.AddTrait("TheLaw");
                this.modMeleeSkill = 2;
                this.modGunSkill = 2;
                this.modToughness = 1;
                this.modVigilant = 0;
                this.moneyTier = 0;
                this.preventsMindControl = true;
                this.preventStatusEffects = true;
                this.copBot = true;
                this.hackable = true;
                // Unlike the Cop, a CopBot always gets the Wander goal, replacing any preset goal.
                this.SetDefaultGoal("Wander");
                this.AddDesire("Supplies");
                this.AddDesire("Technology");
                this.agentHitboxScript.legsColor = new Color32(64, 87, 111, byte.MaxValue);
                this.inhuman = true;
                this.usesNewHead = true;
                this.wontFlee = true;
                this.cantChallengeToFight = true;
                // ambientAudio names the sound the CopBot carries. No other branch here sets it.
                this.ambientAudio = "CopBotCam";
            }
            // Cultist
            else if (this.agentName == "Cultist")
            {
                this.SetStrength(0);
                this.SetEndurance(2);
                this.SetAccuracy(0);
                this.SetSpeed(2);
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                // Cultists, the Mayor and the UpperCruster are marked mustFlee.
                this.mustFlee = true;
                this.AddJob("Ruckus", 5);
                this.AddDesire("Food");
                this.AddDesire("Drugs");
                this.AddDesire("Alcohol");
                this.SetupSpecialInvDatabase();
                this.agentHitboxScript.legsColor = new Color32(74, 74, 74, byte.MaxValue);
            }
            // Doctor
            else if (this.agentName == "Doctor")
            {
                this.SetStrength(0);
                this.SetEndurance(1);
                this.SetAccuracy(1);
                this.SetSpeed(1);
                // The Doctor gets a chloroform ability together with the CantUseWeapons trait, and
                // a Heal job.
                this.statusEffects.GiveSpecialAbility("ChloroformHankie");
                this.statusEffects.AddTrait("CantUseWeapons");
                this.statusEffects.AddTrait("MedicalProfessional");
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddJob("Heal", 5);
                this.AddDesire("Supplies");
                this.AddDesire("Technology");
                this.inventory.AddItemPlayerStart("TranquilizerGun", 0);
                this.inventory.AddItemPlayerStart("FirstAidKit", 0);
                this.inventory.AddItemPlayerStart("HearingBlocker", 3);
                this.inventory.startingHeadPiece = "DoctorHeadLamp";
                this.agentHitboxScript.legsColor = this.legsColorGrey;
                this.agentCategories.Clear();
                this.agentCategories.Add("Defense");
                this.agentCategories.Add("Stealth");
                this.agentCategories.Add("Social");
                this.setInitialCategories = true;
            }
            // Dealer
            else if (this.agentName == "DrugDealer")
            {
                this.SetStrength(1);
                this.SetEndurance(1);
                this.SetAccuracy(1);
                this.SetSpeed(3);
                this.modMeleeSkill = 1;
                this.modGunSkill = 1;
                this.modToughness = 1;
                this.modVigilant = 0;
                this.statusEffects.AddTrait("IdentifyScience");
                this.AddDesire("Drugs");
                this.AddDesire("Alcohol");
                this.inventory.AddItemPlayerStart("Cocaine", 0);
                this.inventory.AddItemPlayerStart("Steroids", 0);
                // Syringe is added through three separate calls, one per call.
                this.inventory.AddItemPlayerStart("Syringe", 0);
                this.inventory.AddItemPlayerStart("Syringe", 0);
                this.inventory.AddItemPlayerStart("Syringe", 0);
                this.SetupSpecialInvDatabase();
                this.agentHitboxScript.legsColor = this.legsColorBlue;
                // The DrugDealer alone turns on combat drug taking here and sets mustBeGuilty on
                // oma.
                this.combat.canTakeDrugs = true;
                this.oma.mustBeGuilty = true;
            }
            // Farmer
            else if (this.agentName == "Farmer")
            {
                this.SetStrength(2);
                this.SetEndurance(1);
                this.SetAccuracy(2);
                this.SetSpeed(1);
                this.modMeleeSkill = 1;
                this.modGunSkill = 1;
                this.modToughness = 1;
                this.modVigilant = 0;
                this.AddDesire("Food");
            }
            // Firefighter
            else if (this.agentName == "Firefighter")
            {
                this.SetStrength(1);
                this.SetEndurance(2);
                this.SetAccuracy(1);
                this.SetSpeed(2);
                this.statusEffects.AddTrait("FightsFires");
                this.statusEffects.AddTrait("FireproofSkin");
                this.statusEffects.AddTrait("FireExtinguishXP");
                this.statusEffects.AddTrait("MoreFollowers");
                this.statusEffects.GiveSpecialAbility("WaterCannon");
                this.modMeleeSkill = 1;
                this.modGunSkill = 2;
                this.modToughness = 1;
                this.modVigilant = 0;
                this.AddDesire("Supplies");
                this.inventory.startingHeadPiece = "FireHelmet";
                this.inventory.AddItemPlayerStart("FireExtinguisher", 0);
                this.inventory.AddItemPlayerStart("Flamethrower", 0);
                this.inventory.AddItemPlayerStart("OilContainer", 0);
                this.inventory.AddItemPlayerStart("CigaretteLighter", 0);
                this.inventory.AddItemPlayerStart("MolotovCocktail", 0);
                // Unlike the other category branches this one adds without clearing, and leaves
                // setInitialCategories unchanged. These entries reach category1 to category3 only
                // if that flag is already set.
                this.agentCategories.Add("Defense");
                this.agentCategories.Add("Movement");
                this.agentCategories.Add("Social");
                // This is the only place the firefighter flag becomes true after the reset above
                // the branch.
                this.firefighter = true;
                this.canChallengeToFight = true;
                this.agentHitboxScript.legsColor = this.legsColorRed;
            }
            // Gangbanger
            else if (this.agentName == "Gangbanger")
            {
                this.SetStrength(1);
                this.SetEndurance(1);
                this.SetAccuracy(2);
                this.SetSpeed(1);
                // Gangbanger and GangbangerB differ only in the hated trait, hat and legs colour.
                // Their stats, jobs and items are the same.
                this.statusEffects.AddTrait("HatesBlahds");
                this.statusEffects.AddTrait("MoreFollowers");
                this.modMeleeSkill = 1;
                this.modGunSkill = 1;
                this.modToughness = 1;
                this.modVigilant = 0;
                this.AddJob("Recruit", 5);
                this.AddDesire("Weapons");
                this.AddDesire("Drugs");
                this.AddDesire("Alcohol");
                this.inventory.AddItemPlayerStart("Knife", 0);
                this.inventory.AddItemPlayerStart("Pistol", 0);
                this.inventory.AddItemPlayerStart("FriendPhone", 2);
                this.inventory.AddItemPlayerStart("Boombox", 0);
                this.inventory.startingHeadPiece = "HatBlue";
                this.canChallengeToFight = true;
                this.agentHitboxScript.legsColor = this.legsColorBlue;
                this.agentCategories.Clear();
                this.agentCategories.Add("Social");
                this.agentCategories.Add("Guns");
                this.agentCategories.Add("Melee");
                this.setInitialCategories = true;
            }
            // GangbangerB
            else if (this.agentName == "GangbangerB")
            {
                this.SetStrength(1);
                this.SetEndurance(1);
                this.SetAccuracy(2);
                this.SetSpeed(1);
                this.statusEffects.AddTrait("HatesCrepes");
                this.statusEffects.AddTrait("MoreFollowers");
                this.modMeleeSkill = 1;
                this.modGunSkill = 1;
                this.modToughness = 1;
                this.modVigilant = 0;
                this.AddJob("Recruit", 5);
                this.AddDesire("Weapons");
                this.AddDesire("Drugs");
                this.AddDesire("Alcohol");
                this.inventory.AddItemPlayerStart("Knife", 0);
                this.inventory.AddItemPlayerStart("Pistol", 0);
                this.inventory.AddItemPlayerStart("FriendPhone", 2);
                this.inventory.AddItemPlayerStart("Boombox", 0);
                this.inventory.startingHeadPiece = "HatRed";
                this.canChallengeToFight = true;
                this.agentHitboxScript.legsColor = this.legsColorRed;
                this.agentCategories.Clear();
                this.agentCategories.Add("Social");
                this.agentCategories.Add("Guns");
                this.agentCategories.Add("Melee");
                this.setInitialCategories = true;
            }
            // Ghost
            else if (this.agentName == "Ghost")
            {
                this.SetStrength(2);
                this.SetEndurance(3);
                this.SetAccuracy(0);
                this.SetSpeed(0);
                this.statusEffects.AddTrait("MoreFollowers");
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 1;
                this.modVigilant = 0;
                // Ghost gets moneyTier 13, while the Mayor and UpperCruster use 11 and robots 0.
                this.moneyTier = 13;
                this.AddDesire("Weird");
                this.SetDefaultGoal("Wander");
                this.ghost = true;
                // Marking the agent colour dirty makes objectSprite recolour the ghost on its next
                // refresh.
                this.objectSprite.agentColorDirty = true;
                this.cantChallengeToFight = true;
                // The ghost's item collider object is switched off.
                this.agentItemColliderTr.gameObject.SetActive(false);
            }
            // Gorilla
            else if (this.agentName == "Gorilla")
            {
                this.SetStrength(3);
                this.SetEndurance(3);
                this.SetAccuracy(0);
                this.SetSpeed(3);
                this.statusEffects.GiveSpecialAbility("Lunge");
                this.statusEffects.AddTrait("CantSpeakEnglish");
                this.statusEffects.AddTrait("Unlikeable");
                this.statusEffects.AddTrait("CantUseGuns");
                this.statusEffects.AddTrait("MoreFollowers");
                this.statusEffects.AddTrait("KnockbackLess");
                this.statusEffects.AddTrait("HatesScientist");
                this.statusEffects.AddTrait("BananaLover");
                // Only a super special Gorilla adds FollowersExtraHealth.
                if (this.oma.superSpecialAbility)
                {
                    this.statusEffects.AddTrait("FollowersExtraHealth");
                }
                this.modMeleeSkill = 2;
                this.modGunSkill = 2;
                this.modToughness = 2;
                this.modVigilant = 0;
                this.AddJob("Recruit", 5);
                this.AddDesire("Money");
                this.inventory.AddItemPlayerStart("Banana", 2);
                // A Gorilla starting in a Mall chunk gets the special inventory.
                if (this.startingChunkRealDescription == "Mall")
                {
                    this.SetupSpecialInvDatabase();
                }
                this.cantChallengeToFight = true;
                this.agentHitboxScript.legsColor = this.legsColorDarkGrey;
                this.usesNewHead = true;
                this.cantCannibalize = true;
                this.agentCategories.Clear();
                this.agentCategories.Add("Social");
                this.agentCategories.Add("Melee");
                this.agentCategories.Add("Defense");
                this.setInitialCategories = true;
            }
            // Guard
            else if (this.agentName == "Guard")
            {
                this.SetStrength(2);
                this.SetEndurance(1);
                this.SetAccuracy(2);
                this.SetSpeed(1);
                this.modMeleeSkill = 2;
                this.modGunSkill = 2;
                this.modToughness = 1;
                this.modVigilant = 2;
                this.AddJob("Bribe", 5);
                this.AddDesire("Weapons");
                this.inventory.AddItemPlayerStart("Pistol", 0);
                this.inventory.startingHeadPiece = "Sunglasses";
                if (this.defaultGoal == string.Empty)
                {
                    this.SetDefaultGoal("Guard");
                }
                this.canChallengeToFight = true;
                this.agentHitboxScript.legsColor = this.legsColorDarkGrey;
            }
            // Guard2
            else if (this.agentName == "Guard2")
            {
                this.SetStrength(2);
                this.SetEndurance(2);
                this.SetAccuracy(3);
                this.SetSpeed(2);
                this.modMeleeSkill = 2;
                this.modGunSkill = 2;
                this.modToughness = 1;
                this.modVigilant = 2;
                this.AddJob("Bribe", 5);
                this.AddDesire("Weapons");
                this.inventory.AddItemPlayerStart("Pistol", 0);
                this.inventory.startingHeadPiece = "Sunglasses";
                if (this.defaultGoal == string.Empty)
                {
                    this.SetDefaultGoal("Guard");
                }
                this.canChallengeToFight = true;
                this.agentHitboxScript.legsColor = this.legsColorDarkGrey;
            }
            // Hacker
            else if (this.agentName == "Hacker")
            {
                this.SetStrength(0);
                this.SetEndurance(0);
                this.SetAccuracy(1);
                this.SetSpeed(2);
                this.statusEffects.GiveSpecialAbility("Laptop");
                this.statusEffects.AddTrait("TechExpert");
                this.statusEffects.AddTrait("KnockbackMore");
                this.modMeleeSkill = 0;
                this.modGunSkill = 1;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddJob("Hack", 5);
                this.inventory.AddItemPlayerStart("Translator", 0);
                this.inventory.AddItemPlayerStart("QuickEscapeTeleporter", 0);
                this.inventory.AddItemPlayerStart("HologramItem", 3);
                if (gc.version == "Alpha E3")
                {
                    this.inventory.AddItemPlayerStart("BaseballBat", 0);
                    this.inventory.AddItemPlayerStart("Pistol", 0);
                }
                // With gc.oneTimeVersion set the Hacker gets extra throwables and phones on top of
                // the general bonus given after the branch.
                if (gc.oneTimeVersion)
                {
                    this.inventory.AddItemPlayerStart("MolotovCocktail", 5);
                    this.inventory.AddItemPlayerStart("RagePoison", 2);
                    this.inventory.AddItemPlayerStart("FriendPhone", 5);
                }
                this.inventory.startingHeadPiece = "HackerGlasses";
                this.agentHitboxScript.legsColor = this.legsColorBlue;
                this.agentCategories.Clear();
                this.agentCategories.Add("Stealth");
                this.agentCategories.Add("Defense");
                this.agentCategories.Add("Movement");
                this.setInitialCategories = true;
            }
            // Hobo
            else if (this.agentName == "Hobo")
            {
                // In the tutorial the Hobo is a bare agent with all zero stats, no traits, jobs or
                // items, only the brown legs.
                if (gc.levelType == "Tutorial")
                {
                    this.SetStrength(0);
                    this.SetEndurance(0);
                    this.SetAccuracy(0);
                    this.SetSpeed(0);
                    this.modMeleeSkill = 0;
                    this.modGunSkill = 0;
                    this.modToughness = 0;
                    this.modVigilant = 0;
                    this.agentHitboxScript.legsColor = this.legsColorBrown;
                }
                else
                {
                    this.SetStrength(0);
                    this.SetEndurance(1);
                    this.SetAccuracy(1);
                    this.SetSpeed(1);
                    this.statusEffects.AddTrait("MoreSkillPoints2");
                    this.statusEffects.AddTrait("MoreTraitChoices");
                    this.statusEffects.AddTrait("IncreaseStatEvery2Levels");
                    this.modMeleeSkill = 0;
                    this.modGunSkill = 0;
                    this.modToughness = 0;
                    this.modVigilant = 0;
                    this.AddJob("Ruckus", 5);
                    this.AddDesire("Food");
                    this.AddDesire("Drugs");
                    this.AddDesire("Alcohol");
                    this.inventory.AddItemPlayerStart("Whiskey", 0);
                    this.agentHitboxScript.legsColor = this.legsColorBrown;
                    // Outside HomeBase the Hobo also checks line of sight at intervals.
                    if (gc.levelType != "HomeBase")
                    {
                        this.losCheckAtIntervals = true;
                    }
                }
            }
            // Hologram
            else if (this.agentName == "Hologram")
            {
                // Holograms get zero stats and mods plus the immunity flags and inhuman. The
                // hologram flag is set again here, as it was above the branch.
                this.hologram = true;
                this.SetStrength(0);
                this.SetEndurance(0);
                this.SetAccuracy(0);
                this.SetSpeed(0);
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.preventsMindControl = true;
                this.preventStatusEffects = true;
                this.inhuman = true;
                this.cantChallengeToFight = true;
            }
            // Janitor
            else if (this.agentName == "Janitor")
            {
                this.SetStrength(2);
                this.SetEndurance(1);
                this.SetAccuracy(1);
                this.SetSpeed(1);
                this.modMeleeSkill = 1;
                this.modGunSkill = 1;
                this.modToughness = 1;
                this.modVigilant = 1;
                this.AddJob("Recruit", 5);
                this.AddDesire("Supplies");
                this.AddDesire("Alcohol");
                this.inventory.AddItemPlayerStart("LeafBlower", 0);
            }
            // Judge
            else if (this.agentName == "Judge")
            {
                this.SetStrength(0);
                this.SetEndurance(0);
                this.SetAccuracy(2);
                this.SetSpeed(1);
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddJob("IgnoreCrimes", 5);
            }
            // Lawyer
            else if (this.agentName == "Lawyer")
            {
                this.SetStrength(0);
                this.SetEndurance(3);
                this.SetAccuracy(1);
                this.SetSpeed(1);
                this.statusEffects.AddTrait("GoodTrader");
                this.modMeleeSkill = 0;
                this.modGunSkill = 1;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddJob("IgnoreCrimes", 5);
            }
            // Mafia
            else if (this.agentName == "Mafia")
            {
                this.SetStrength(2);
                this.SetEndurance(1);
                this.SetAccuracy(2);
                this.SetSpeed(1);
                this.modMeleeSkill = 2;
                this.modGunSkill = 2;
                this.modToughness = 1;
                this.modVigilant = 0;
                this.inventory.startingHeadPiece = "Fedora";
                this.canChallengeToFight = true;
                this.agentHitboxScript.legsColor = this.legsColorDarkGrey;
            }
            // Magician
            else if (this.agentName == "Magician")
            {
                this.SetStrength(0);
                this.SetEndurance(0);
                this.SetAccuracy(2);
                this.SetSpeed(3);
                this.modMeleeSkill = 1;
                this.modGunSkill = 2;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddJob("Recruit", 5);
                this.AddDesire("Weird");
            }
            // Mayor
            else if (this.agentName == "Mayor")
            {
                this.SetStrength(0);
                this.SetEndurance(3);
                this.SetAccuracy(0);
                this.SetSpeed(2);
                this.statusEffects.AddTrait("UpperCrusty");
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.mustFlee = true;
                // The Mayor sets isMayor and moneyTier 11, and starts with a MayorHat.
                this.moneyTier = 11;
                this.inventory.AddItemPlayerStart("Whiskey", 0);
                this.SetupSpecialInvDatabase();
                this.agentHitboxScript.legsColor = this.legsColorGrey;
                this.inventory.startingHeadPiece = "MayorHat";
                this.isMayor = true;
            }
            // Mortician
            else if (this.agentName == "Mortician")
            {
                this.SetStrength(1);
                this.SetEndurance(1);
                this.SetAccuracy(3);
                this.SetSpeed(1);
                this.statusEffects.AddTrait("MoreFollowers");
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddJob("Recruit", 5);
                this.AddDesire("Weird");
                this.inventory.AddItemPlayerStart("Shovel", 0);
            }
            // Musician
            else if (this.agentName == "Musician")
            {
                this.SetStrength(0);
                this.SetEndurance(1);
                this.SetAccuracy(1);
                this.SetSpeed(1);
                this.statusEffects.AddTrait("MoreFollowers");
                this.modMeleeSkill = 0;
                this.modGunSkill = 1;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddJob("Ruckus", 5);
                this.AddDesire("Food");
                this.AddDesire("Drugs");
                this.AddDesire("Alcohol");
                this.inventory.startingHeadPiece = "Headphones";
            }
            // ObjectAgent
            else if (this.agentName == "ObjectAgent")
            {
                this.SetStrength(0);
                this.SetEndurance(0);
                this.SetAccuracy(0);
                this.SetSpeed(0);
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                // ObjectAgent is set up with zero stats, objectAgent and a block on fight
                // challenges.
                this.objectAgent = true;
                this.cantChallengeToFight = true;
            }
            // Office Drone
            else if (this.agentName == "OfficeDrone")
            {
                this.SetStrength(0);
                this.SetEndurance(0);
                this.SetAccuracy(2);
                this.SetSpeed(1);
                this.statusEffects.AddTrait("MoreFollowers");
                this.modMeleeSkill = 0;
                this.modGunSkill = 1;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddDesire("Alcohol");
                this.inventory.AddItemPlayerStart("Pistol", 0);
                this.inventory.AddItemPlayerStart("Beer", 0);
                this.inventory.AddItemPlayerStart("HamSandwich", 0);
                this.agentHitboxScript.legsColor = this.legsColorGrey;
            }
            // Pastor
            else if (this.agentName == "Pastor")
            {
                this.SetStrength(0);
                this.SetEndurance(1);
                this.SetAccuracy(1);
                this.SetSpeed(2);
                this.statusEffects.AddTrait("MoreFollowers");
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
            }
            // Pimp
            else if (this.agentName == "Pimp")
            {
                this.SetStrength(1);
                this.SetEndurance(2);
                this.SetAccuracy(2);
                this.SetSpeed(1);
                this.statusEffects.AddTrait("FastLunge");
                this.modMeleeSkill = 2;
                this.modGunSkill = 2;
                this.modToughness = 1;
                this.modVigilant = 0;
                this.AddJob("Purchase", 5);
                this.AddDesire("Sex");
                this.AddDesire("Weapons");
                this.AddDesire("Drugs");
                this.inventory.AddItemPlayerStart("Knife", 0);
                this.inventory.AddItemPlayerStart("Codpiece", 0);
            }
            // Politician
            else if (this.agentName == "Politician")
            {
                this.SetStrength(1);
                this.SetEndurance(1);
                this.SetAccuracy(1);
                this.SetSpeed(2);
                this.statusEffects.AddTrait("MoreFollowers");
                this.modMeleeSkill = 0;
                this.modGunSkill = 1;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddDesire("Sex");
                this.AddDesire("Drugs");
                this.inventory.AddItemPlayerStart("Cocaine", 0);
            }
            // Prostitute
            else if (this.agentName == "Prostitute")
            {
                this.SetStrength(0);
                this.SetEndurance(1);
                this.SetAccuracy(1);
                this.SetSpeed(2);
                this.statusEffects.AddTrait("GoodTrader");
                this.modMeleeSkill = 1;
                this.modGunSkill = 1;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddJob("Proposition", 5);
                this.AddDesire("Sex");
                this.AddDesire("Drugs");
                this.AddDesire("Alcohol");
                this.inventory.AddItemPlayerStart("Condom", 0);
                this.inventory.AddItemPlayerStart("Cocaine", 0);
            }
            // Reporter
            else if (this.agentName == "Reporter")
            {
                this.SetStrength(0);
                this.SetEndurance(0);
                this.SetAccuracy(2);
                this.SetSpeed(3);
                this.statusEffects.AddTrait("MoreFollowers");
                this.modMeleeSkill = 0;
                this.modGunSkill = 1;
                this.modToughness = 0;
                this.modVigilant = 1;
            }
            // Resistance
            else if (this.agentName == "ResistanceLeader")
            {
                this.SetStrength(0);
                this.SetEndurance(1);
                this.SetAccuracy(1);
                this.SetSpeed(2);
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                // The ResistanceLeader sets no modVigilant, so it keeps any earlier value. The
                // owner rule near the end can still raise it.
                this.dontLeavePost = true;
                this.agentHitboxScript.legsColor = new Color32(68, 0, 68, byte.MaxValue);
            }
            // Robot
            else if (this.agentName == "Robot")
            {
                // Endurance, accuracy and speed get 90 while strength gets 3. These values pass
                // unchanged to the setters.
                this.SetStrength(3);
                this.SetEndurance(90);
                this.SetAccuracy(90);
                this.SetSpeed(90);
                this.statusEffects.AddTrait("KnockbackLess");
                this.modMeleeSkill = 2;
                this.modGunSkill = 2;
                this.modToughness = 3;
                this.modVigilant = 0;
                this.preventsMindControl = true;
                this.preventStatusEffects = true;
                this.killerRobot = true;
                this.hackable = true;
                if (this.defaultGoal == string.Empty)
                {
                    this.SetDefaultGoal("RobotFollow");
                }
                this.AddDesire("Supplies");
                this.AddDesire("Technology");
                this.agentHitboxScript.legsColor = new Color32(22, 70, 83, byte.MaxValue);
                // hasDangerMajorMinor is read after the branch to start SpawnDangerMajorMinorLate
                // on the server.
                this.hasDangerMajorMinor = true;
                // A dead Robot gets no light. A live one gets a lightRobotPrefab instance parented
                // to its transform and rotated 270 degrees about Z.
                if (!this.dead)
                {
                    this.extraLight = UnityEngine.Object.Instantiate<GameObject>(gc.spawnerMain.lightRobotPrefab, this.tr.position, Quaternion.Euler(0f, 0f, 270f), this.tr);
                }
                this.inhuman = true;
                this.usesNewHead = true;
                this.dontStopForDanger = true;
                this.cantChallengeToFight = true;
                // NPC Robots are flagged importantToClient. Player robots are not.
                if (this.isPlayer == 0)
                {
                    this.importantToClient = true;
                }
            }
            // Scientist
            else if (this.agentName == "Scientist")
            {
                this.SetStrength(0);
                this.SetEndurance(0);
                this.SetAccuracy(1);
                this.SetSpeed(1);
                this.statusEffects.AddTrait("TechExpert");
                this.statusEffects.AddTrait("IdentifyScience");
                this.statusEffects.AddTrait("HatesGorilla");
                this.statusEffects.AddTrait("KnockbackMore");
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddDesire("Technology");
                this.AddDesire("Supplies");
                this.inventory.AddItemPlayerStart("ResearchGun", 0);
                this.inventory.AddItemPlayerStart("LeafBlower", 0);
                this.inventory.AddItemPlayerStart("ShrinkRay", 0);
                this.inventory.AddItemPlayerStart("FreezeRay", 0);
                this.inventory.AddItemPlayerStart("WaterPistol", 0);
                this.inventory.AddItemPlayerStart("GhostBlaster", 0);
                this.inventory.AddItemPlayerStart("Giantizer", 2);
                this.inventory.AddItemPlayerStart("RagePoison", 3);
                // A super special Scientist gets eight extra items, including a second add each of
                // Giantizer and RagePoison.
                if (this.oma.superSpecialAbility)
                {
                    this.inventory.AddItemPlayerStart("CritterUpper", 3);
                    this.inventory.AddItemPlayerStart("CyanidePill", 3);
                    this.inventory.AddItemPlayerStart("ElectroPill", 3);
                    this.inventory.AddItemPlayerStart("Giantizer", 3);
                    this.inventory.AddItemPlayerStart("RagePoison", 3);
                    this.inventory.AddItemPlayerStart("KillerThrower", 3);
                    this.inventory.AddItemPlayerStart("Shrinker", 3);
                    this.inventory.AddItemPlayerStart("Steroids", 3);
                }
                this.agentHitboxScript.legsColor = this.legsColorGrey;
                this.agentCategories.Clear();
                this.agentCategories.Add("Defense");
                this.agentCategories.Add("Guns");
                this.agentCategories.Add("Stealth");
                this.setInitialCategories = true;
            }
            // ShapeShifter
            else if (this.agentName == "ShapeShifter")
            {
                this.SetStrength(0);
                this.SetEndurance(0);
                this.SetAccuracy(0);
                this.SetSpeed(3);
                this.statusEffects.GiveSpecialAbility("Possess");
                // Naked, Diminutive and NoFollowers are given only when the ShapeShifter is
                // neither possessing nor coming back from a possession.
                if (!this.wasPossessing && !this.possessing)
                {
                    this.statusEffects.AddTrait("Naked", true);
                    this.statusEffects.AddTrait("Diminutive", true);
                    this.statusEffects.AddTrait("NoFollowers");
                }
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                // The ShapeShifter is drawn without shirt and pants, and its red eyes replace the
                // white default.
                this.agentHitboxScript.SetShirtless(true);
                this.agentHitboxScript.SetPantsless(true);
                this.agentHitboxScript.legsColor = this.legsColorGrey;
                this.agentHitboxScript.GetColorFromString("Red", "Eyes");
                this.cantChallengeToFight = true;
                // The Depossessor is granted once per agent through the shapeShifter flag. A dummy
                // always gets it.
                if (!this.shapeShifter || this.isDummy)
                {
                    this.inventory.AddItemPlayerStart("Depossessor", 0);
                    this.shapeShifter = true;
                }
            }
            // Shopkeeper
            else if (this.agentName == "Shopkeeper")
            {
                this.SetStrength(1);
                this.SetEndurance(1);
                this.SetAccuracy(3);
                this.SetSpeed(1);
                this.statusEffects.AddTrait("ArtOfTheDeal");
                this.statusEffects.AddTrait("GoodTrader");
                // In the tutorial the Shopkeeper's mod fields are left at their previous values.
                if (gc.levelType != "Tutorial")
                {
                    this.modMeleeSkill = 1;
                    this.modGunSkill = 1;
                    this.modToughness = 1;
                    this.modVigilant = 1;
                }
                this.AddJob("Recruit", 5);
                this.AddDesire("Supplies");
                this.AddDesire("Technology");
                this.AddDesire("Weapons");
                this.inventory.AddItemPlayerStart("PortableSellOMatic", 0);
                this.inventory.AddItemPlayerStart("Shotgun", 0);
                this.inventory.AddItemPlayerStart("MiniFridge", 0);
                this.inventory.AddItemPlayerStart("FreeItemVoucher", 0);
                this.SetupSpecialInvDatabase();
                if (this.defaultGoal == string.Empty)
                {
                    // The goal is chosen between Guard and CuriousObject by gc.Choose.
                    this.SetDefaultGoal(gc.Choose<string>("Guard", "CuriousObject"));
                }
                this.agentHitboxScript.legsColor = this.legsColorLightBrown;
                this.agentCategories.Clear();
                this.agentCategories.Add("Trade");
                this.agentCategories.Add("Guns");
                this.agentCategories.Add("Social");
                this.setInitialCategories = true;
            }
            // Slave
            else if (this.agentName == "Slave")
            {
                this.SetStrength(2);
                this.SetEndurance(0);
                this.SetAccuracy(1);
                this.SetSpeed(2);
                this.modMeleeSkill = 1;
                this.modGunSkill = 1;
                this.modToughness = 0;
                this.modVigilant = 0;
                // canGoBetweenLevels is set for the Slave, both werewolf forms and the Zombie.
                this.canGoBetweenLevels = true;
                this.AddDesire("Food");
                this.inventory.startingHeadPiece = "SlaveHelmet";
                if (this.defaultGoal == string.Empty)
                {
                    this.SetDefaultGoal("Guard");
                }
                this.agentHitboxScript.legsColor = this.legsColorCyan;
            }
            // Slavemaster
            else if (this.agentName == "Slavemaster")
            {
                this.SetStrength(1);
                this.SetEndurance(1);
                this.SetAccuracy(2);
                this.SetSpeed(1);
                this.statusEffects.GiveSpecialAbility("Enslave");
                // RandomPeopleSecretHate goes only to a player or dummy Slavemaster that is
                // neither possessing nor super special.
                if ((this.isPlayer != 0 || this.isDummy) && (!this.possessing && !this.oma.superSpecialAbility))
                {
                    this.statusEffects.AddTrait("RandomPeopleSecretHate");
                }
                this.statusEffects.AddTrait("MoreFollowers");
                this.statusEffects.AddTrait("OperateSlowly");
                this.modMeleeSkill = 1;
                this.modGunSkill = 1;
                this.modToughness = 1;
                this.modVigilant = 1;
                this.AddJob("Purchase", 5);
                this.AddDesire("Weapons");
                this.inventory.AddItemPlayerStart("Taser", 0);
                this.inventory.AddItemPlayerStart("SlaveHelmetRemote", 0);
                this.inventory.AddItemPlayerStart("Axe", 0);
                this.canChallengeToFight = true;
                // The remote is added with count argument 0 just above, then forced to 3 charges
                // for a non-possessing player. NPC Slavemasters keep the count as added.
                if (this.isPlayer != 0 && !this.possessing)
                {
                    InvItem invItem = this.inventory.FindItem("SlaveHelmetRemote");
                    if (invItem != null)
                    {
                        invItem.invItemCount = 3;
                    }
                }
                this.agentHitboxScript.legsColor = this.legsColorDarkGrey;
                this.agentCategories.Clear();
                this.agentCategories.Add("Social");
                this.agentCategories.Add("Defense");
                this.agentCategories.Add("Guns");
                this.setInitialCategories = true;
            }
            // Soldier
            else if (this.agentName == "Soldier")
            {
                this.SetStrength(2);
                this.SetEndurance(1);
                // A super special Soldier gets accuracy 4 instead of 3.
                if (this.oma.superSpecialAbility)
                {
                    this.SetAccuracy(4);
                }
                else
                {
                    this.SetAccuracy(3);
                }
                this.SetSpeed(1);
                this.modMeleeSkill = 2;
                this.modGunSkill = 2;
                this.modToughness = 2;
                this.modVigilant = 1;
                this.statusEffects.AddTrait("RegenerateHealthWhenLow");
                this.AddJob("Recruit", 5);
                this.AddDesire("Weapons");
                this.AddDesire("Supplies");
                this.canChallengeToFight = true;
                // A head piece assigned before setup is kept. Only an empty or null one is filled
                // here.
                if (this.inventory.startingHeadPiece == string.Empty || this.inventory.startingHeadPiece == null)
                {
                    // Players and dummies always get the SoldierHelmet.
                    if (this.isPlayer != 0 || this.isDummy)
                    {
                        this.inventory.startingHeadPiece = "SoldierHelmet";
                    }
                    else
                    {
                        try
                        {
                            // NPCs draw from the AgentWeapons table under a list key of
                            // SoldierArmor followed by the scenario difficulty. A result of
                            // "Empty" leaves the head piece unset, and any exception from the
                            // lookup is swallowed with the same outcome.
                            string text = gc.rnd.RandomSelect("SoldierArmor" + gc.FindScenarioDifficulty(this), "AgentWeapons");
                            if (text != "Empty")
                            {
                                this.inventory.startingHeadPiece = text;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                this.inventory.AddItemPlayerStart("MachineGun", 0);
                this.inventory.AddItemPlayerStart("Grenade", 5);
                this.inventory.AddItemPlayerStart("DoorDetonator", 3);
                this.inventory.AddItemPlayerStart("LandMine", 3);
                this.inventory.AddItemPlayerStart("KillProfiterAmmo", 1);
                if (this.startingChunkRealDescription == "Mall")
                {
                    this.SetupSpecialInvDatabase();
                }
                this.agentHitboxScript.legsColor = this.legsColorSoldier;
                this.agentCategories.Clear();
                this.agentCategories.Add("Guns");
                this.agentCategories.Add("Melee");
                this.agentCategories.Add("Defense");
                this.setInitialCategories = true;
            }
            // Thief
            else if (this.agentName == "Thief")
            {
                this.SetStrength(1);
                this.SetEndurance(0);
                this.SetAccuracy(1);
                this.SetSpeed(3);
                this.statusEffects.GiveSpecialAbility("StealingGlove");
                this.statusEffects.AddTrait("HonorAmongThieves");
                this.statusEffects.AddTrait("Suspicious");
                this.statusEffects.AddTrait("HardToShoot");
                this.modMeleeSkill = 1;
                this.modGunSkill = 2;
                this.modToughness = 1;
                this.modVigilant = 0;
                this.AddJob("Lockpick", 5);
                this.AddDesire("Supplies");
                this.inventory.AddItemPlayerStart("Crowbar", 0);
                // A super special Thief swaps the three Lockpicks and SafeBusters for one
                // SkeletonKey and one SafeCrackingTool.
                if (this.oma.superSpecialAbility)
                {
                    this.inventory.AddItemPlayerStart("SkeletonKey", 1);
                    this.inventory.AddItemPlayerStart("SafeCrackingTool", 1);
                }
                else
                {
                    this.inventory.AddItemPlayerStart("Lockpick", 3);
                    this.inventory.AddItemPlayerStart("SafeBuster", 3);
                }
                this.inventory.AddItemPlayerStart("CardboardBox", 3);
                this.inventory.AddItemPlayerStart("WallBypasser", 5);
                this.inventory.AddItemPlayerStart("WindowCutter", 3);
                this.inventory.startingHeadPiece = "ThiefHat";
                this.agentHitboxScript.legsColor = this.legsColorDarkGrey;
                this.SetupSpecialInvDatabase();
                this.agentCategories.Clear();
                this.agentCategories.Add("Stealth");
                this.agentCategories.Add("Defense");
                this.agentCategories.Add("Movement");
                this.setInitialCategories = true;
            }
            // UpperCruster
            else if (this.agentName == "UpperCruster")
            {
                this.SetStrength(0);
                this.SetEndurance(2);
                this.SetAccuracy(0);
                this.SetSpeed(2);
                this.statusEffects.AddTrait("UpperCrusty");
                this.statusEffects.AddTrait("MoreSkillPoints2");
                this.statusEffects.AddTrait("MoreTraitChoices");
                this.statusEffects.AddTrait("IncreaseStatEvery2Levels");
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.mustFlee = true;
                this.moneyTier = 11;
                this.AddJob("Ruckus", 5);
                this.AddDesire("Food");
                this.AddDesire("Drugs");
                this.AddDesire("Alcohol");
                this.inventory.AddItemPlayerStart("Money", 300);
                if (this.startingChunkRealDescription == "Mall")
                {
                    this.SetupSpecialInvDatabase();
                }
                this.agentHitboxScript.legsColor = this.legsColorGrey;
            }
            // Vampire
            else if (this.agentName == "Vampire")
            {
                this.SetStrength(2);
                this.SetEndurance(1);
                this.SetAccuracy(1);
                this.SetSpeed(3);
                this.statusEffects.GiveSpecialAbility("Bite");
                this.statusEffects.AddTrait("BloodRestoresHealth");
                this.statusEffects.AddTrait("InvisibleToCameras");
                this.statusEffects.AddTrait("WerewolfAwareness");
                this.modMeleeSkill = 1;
                this.modGunSkill = 2;
                this.modToughness = 1;
                this.modVigilant = 0;
                this.AddDesire("Weird");
                this.AddDesire("Sex");
                this.canChallengeToFight = true;
                this.inventory.AddItemPlayerStart("Cologne", 1);
                this.agentHitboxScript.legsColor = this.legsColorDarkGrey;
                if (gc.levelType != "HomeBase")
                {
                    this.losCheckAtIntervals = true;
                }
                this.agentCategories.Clear();
                this.agentCategories.Add("Stealth");
                this.agentCategories.Add("Melee");
                this.agentCategories.Add("Defense");
                this.setInitialCategories = true;
            }
            // Werewolf
            else if (this.agentName == "Werewolf")
            {
                this.SetStrength(0);
                this.SetEndurance(0);
                this.SetAccuracy(0);
                this.SetSpeed(0);
                this.statusEffects.GiveSpecialAbility("WerewolfTransform");
                // A transforming Werewolf skips these three traits.
                if (!this.transforming)
                {
                    this.statusEffects.AddTrait("NoFollowers");
                    this.statusEffects.AddTrait("BadTrader");
                    this.statusEffects.AddTrait("KnockbackMore");
                }
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.canGoBetweenLevels = true;
                this.AddJob("Recruit", 5);
                this.AddDesire("Money");
                this.inventory.AddItemPlayerStart("HamSandwich", 1);
                this.agentHitboxScript.legsColor = this.legsColorDarkGrey;
                // The human Werewolf sets usesNewHead false and marks originalWerewolf, which the
                // WerewolfB branch reads for its endurance.
                this.usesNewHead = false;
                this.originalWerewolf = true;
                this.agentCategories.Clear();
                this.agentCategories.Add("Defense");
                this.agentCategories.Add("Stealth");
                this.agentCategories.Add("Trade");
                this.setInitialCategories = true;
            }
            // WerewolfB
            else if (this.agentName == "WerewolfB")
            {
                // WerewolfB strength is 7 when super special and 5 otherwise, and speed is 9 or 7
                // the same way.
                if (this.oma.superSpecialAbility)
                {
                    this.SetStrength(7);
                }
                else
                {
                    this.SetStrength(5);
                }
                // Endurance is 0 for an original werewolf or a player without the super ability,
                // and 4 otherwise. A super special player therefore gets 4, and an NPC WerewolfB
                // spawned as such also gets 4.
                if ((this.originalWerewolf || this.isPlayer != 0) && !this.oma.superSpecialAbility)
                {
                    this.SetEndurance(0);
                }
                else
                {
                    this.SetEndurance(4);
                }
                this.SetAccuracy(0);
                if (this.oma.superSpecialAbility)
                {
                    this.SetSpeed(9);
                }
                else
                {
                    this.SetSpeed(7);
                }
                this.statusEffects.GiveSpecialAbility("WerewolfLunge");
                if (this.oma.superSpecialAbility)
                {
                    // The super special form gets ResistDamageLarge as a status effect, not as a
                    // trait.
                    this.statusEffects.AddStatusEffect("ResistDamageLarge");
                }
                this.statusEffects.AddTrait("Bloodlust");
                this.statusEffects.AddTrait("LongLunge");
                this.statusEffects.AddTrait("CantInteract");
                this.statusEffects.AddTrait("CantSpeakEnglish");
                this.statusEffects.AddTrait("Unlikeable");
                this.statusEffects.AddTrait("CantUseWeapons2");
                this.statusEffects.AddTrait("KnockbackLess2");
                this.statusEffects.AddTrait("KnockWeapons");
                this.modMeleeSkill = 2;
                this.modGunSkill = 2;
                this.modToughness = 2;
                this.modVigilant = 0;
                this.canGoBetweenLevels = true;
                this.preventsMindControl = true;
                this.AddJob("Recruit", 5);
                this.AddDesire("Money");
                this.agentHitboxScript.legsColor = new Color32(108, 108, 108, byte.MaxValue);
                this.usesNewHead = true;
                this.wontFlee = true;
            }
            // Worker
            else if (this.agentName == "Worker")
            {
                this.SetStrength(2);
                this.SetEndurance(1);
                this.SetAccuracy(0);
                this.SetSpeed(1);
                this.modMeleeSkill = 1;
                this.modGunSkill = 1;
                this.modToughness = 0;
                this.modVigilant = 0;
                this.AddJob("Recruit", 5);
                this.AddDesire("Supplies");
                this.AddDesire("Alcohol");
                this.inventory.AddItemPlayerStart("Wrench", 0);
                this.inventory.AddItemPlayerStart("Saw", 0);
                this.canChallengeToFight = true;
                if (this.inventory.startingHeadPiece == string.Empty || this.inventory.startingHeadPiece == null)
                {
                    if (this.isPlayer != 0 || this.isDummy)
                    {
                        this.inventory.startingHeadPiece = "HardHat";
                    }
                    else
                    {
                        try
                        {
                            string text = gc.rnd.RandomSelect("WorkerArmor" + gc.FindScenarioDifficulty(this), "AgentWeapons");
                            if (text != "Empty")
                            {
                                this.inventory.startingHeadPiece = text;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                this.agentHitboxScript.legsColor = this.legsColorBlue;
            }
            // Wrestler
            else if (this.agentName == "Wrestler")
            {
                this.SetStrength(3);
                this.SetEndurance(3);
                this.SetAccuracy(0);
                this.SetSpeed(0);
                this.statusEffects.GiveSpecialAbility("Toss");
                this.statusEffects.AddTrait("NoTechSkill");
                this.statusEffects.AddTrait("KnockbackLess");
                this.statusEffects.AddTrait("Loud");
                this.modMeleeSkill = 2;
                this.modGunSkill = 0;
                this.modToughness = 2;
                this.modVigilant = 0;
                // CodPiece is given as starting armour everywhere except to NPC Wrestlers in the
                // HomeBase level.
                if (gc.levelType != "HomeBase" || this.isPlayer != 0 || this.isDummy)
                {
                    this.inventory.AddStartingArmor("CodPiece");
                }
                this.inventory.AddItemPlayerStart("Steroids", 0);
                this.agentHitboxScript.legsColor = this.legsColorGrey;
                this.agentHitboxScript.SetShirtless(true);
                this.agentCategories.Clear();
                this.agentCategories.Add("Melee");
                this.agentCategories.Add("Defense");
                this.agentCategories.Add("Social");
                this.setInitialCategories = true;
            }
            // Zombie
            else if (this.agentName == "Zombie")
            {
                // flag2 marks super special zombie stats, flag3 the ZombiesStronger trait and
                // flag4 ZombiesFaster. Each is raised if any agent in gc.playerAgentList
                // qualifies.
                bool flag2 = false;
                bool flag3 = false;
                bool flag4 = false;
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].agentName == "Zombie" && gc.playerAgentList[i].oma.superSpecialAbility)
                    {
                        flag2 = true;
                    }
                    if (gc.playerAgentList[i].statusEffects.hasTrait("ZombiesStronger"))
                    {
                        flag3 = true;
                    }
                    if (gc.playerAgentList[i].statusEffects.hasTrait("ZombiesFaster"))
                    {
                        flag4 = true;
                    }
                }
                // On a multiplayer server, queued next characters count too. A super special
                // Zombie waiting in nextCharacter raises flag2 when the challenge is active.
                if (gc.multiplayerMode && gc.serverPlayer)
                {
                    for (int j = 0; j < gc.networkManagerExtra.nextCharacter.Count; j++)
                    {
                        // The two queue lists are indexed in parallel. An index missing from
                        // nextCharacterSuperSpecial throws, is caught, and that entry is skipped.
                        try
                        {
                            if (gc.networkManagerExtra.nextCharacter[j] == "Zombie" && gc.networkManagerExtra.nextCharacterSuperSpecial[j] && gc.challenges.Contains("SuperSpecialCharacters"))
                            {
                                flag2 = true;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // A super special player Zombie always gets the strong stats.
                if (this.isPlayer != 0 && this.oma.superSpecialAbility)
                {
                    flag2 = true;
                }
                // Super stats are 3, 2, 0 and 2. Otherwise ZombiesStronger raises strength from 2
                // to 3 and ZombiesFaster raises speed from 0 to 2, each on its own.
                if (flag2)
                {
                    this.SetStrength(3);
                    this.SetEndurance(2);
                    this.SetAccuracy(0);
                    this.SetSpeed(2);
                }
                else
                {
                    if (flag3)
                    {
                        this.SetStrength(3);
                    }
                    else
                    {
                        this.SetStrength(2);
                    }
                    this.SetEndurance(0);
                    this.SetAccuracy(0);
                    if (flag4)
                    {
                        this.SetSpeed(2);
                    }
                    else
                    {
                        this.SetSpeed(0);
                    }
                }
                this.statusEffects.GiveSpecialAbility("ZombieSpit");
                this.statusEffects.AddTrait("Zombify");
                this.statusEffects.AddTrait("FleshFeast");
                // EveryoneHatesZombie is left out when the ZombiesWelcome challenge is active.
                if (!gc.challenges.Contains("ZombiesWelcome"))
                {
                    this.statusEffects.AddTrait("EveryoneHatesZombie");
                }
                this.statusEffects.AddTrait("DontHitOwnKind");
                this.statusEffects.AddTrait("ZombieArmy");
                this.statusEffects.AddTrait("CantSpeakEnglish");
                this.statusEffects.AddTrait("CantUseGuns");
                this.statusEffects.AddTrait("ResistBulletsTrait");
                // An empty or null original name, or one containing "Playerr", becomes Zombie. Any
                // other stored name is kept, since the step after the branch does not overwrite it
                // for zombies.
                if (this.agentOriginalName == string.Empty || this.agentOriginalName == null || this.agentOriginalName.Contains("Playerr"))
                {
                    this.agentOriginalName = "Zombie";
                }
                this.objectSprite.agentColorDirty = true;
                this.canGoBetweenLevels = true;
                this.modMeleeSkill = 0;
                this.modGunSkill = 0;
                this.modToughness = 3;
                this.modVigilant = 0;
                // Zombies get modLeashes 99. Cops get 1, and the owner or Guard rule near the end
                // may also set 1.
                this.modLeashes = 99;
                this.AddJob("Recruit", 5);
                this.AddDesire("Weapons");
                this.AddDesire("Drugs");
                this.AddDesire("Alcohol");
                this.agentHitboxScript.GetColorFromString("Yellow", "Eyes");
                this.agentHitboxScript.legsColor = this.legsColorZombie;
                this.cantChallengeToFight = true;
                this.zombified = true;
                this.agentCategories.Clear();
                this.agentCategories.Add("Social");
                this.agentCategories.Add("Melee");
                this.agentCategories.Add("Defense");
                this.setInitialCategories = true;
            }
            // Invalid Agent
            else
            {
                // Unmatched names end up with four zero stats and the mod fields they already had.
                this.SetStrength(0);
                this.SetEndurance(0);
                this.SetAccuracy(0);
                this.SetSpeed(0);
            }
        }
        // Give starting cash if oneTimeVersion
        if (gc.oneTimeVersion)
        {
            // The gc.oneTimeVersion bonus is given to every agent, NPCs and restored agents
            // included, because it sits outside both the flag check and the name branch.
            this.inventory.AddItemPlayerStart("Money", 500);
            this.inventory.AddItemPlayerStart("Beer", 5);
            this.inventory.AddItemPlayerStart("Banana", 5);
            this.inventory.AddItemPlayerStart("FirstAidKit", 5);
        }
        // Traits granting money at level start pay out here only on level 1 and only for a local
        // player. The check runs after all traits above are added.
        if (gc.sessionDataBig.curLevelActual == 1 && this.isPlayer != 0 && this.localPlayer && (this.statusEffects.hasTrait("MoneyAtLevelStart") || this.statusEffects.hasTrait("MoneyAtLevelStart2")))
        {
            this.AddMoneyAtPlayerStart();
        }
        // Transforming, possessing or the NewCharacterEveryLevel challenge stop the category copy,
        // so the categories set earlier stay and the list is left uncleared.
        if (this.transforming || this.possessing || gc.challenges.Contains("NewCharacterEveryLevel"))
        {
            this.setInitialCategories = false;
        }
        else if (this.setInitialCategories)
        {
            try
            {
                // The copy runs inside a try, so a list with fewer than three entries stops at the
                // first missing index. With two entries category1 and category2 are set and
                // category3 keeps its old value.
                this.category1 = this.agentCategories[0];
                this.category2 = this.agentCategories[1];
                this.category3 = this.agentCategories[2];
            }
            catch
            {
            }
            // The list is cleared after the copy, so only the category fields carry the result.
            this.agentCategories.Clear();
        }
        if (gc.testAddTrait != string.Empty && this.isPlayer != 0)
        {
            // A debug trait named in gc.testAddTrait is added to players only.
            this.statusEffects.AddTrait(gc.testAddTrait);
        }
        // Health starts full. The server also keeps an integer copy, cut toward zero, so a
        // healthMax of 42.7 gives currentHealth 42.
        this.health = this.healthMax;
        if (gc.serverPlayer)
        {
            this.currentHealth = (int)this.healthMax;
        }
        if (gc.serverPlayer && this.hasDangerMajorMinor && !this.isDummy)
        {
            // The coroutine runs only on the server and never for a dummy. hasDangerMajorMinor is
            // set only by the Robot branch here.
            StartCoroutine(this.SpawnDangerMajorMinorLate());
        }
        // On the server, in a levelTheme of 4 or more, an NPC or possessing agent not yet
        // UpperCrusty can gain the trait. For an NPC this happens only before loading completes,
        // and never when it has an employer.
        if (gc.serverPlayer && (this.isPlayer == 0 || this.possessing) && !this.isDummy && gc.levelTheme >= 4 && !this.statusEffects.hasTrait("UpperCrusty") && (!gc.loadComplete || this.possessing))
        {
            if (this.employer == null)
            {
                // The agent becomes UpperCrusty when its name appears among the elements of the
                // static UptownAgent list. The loop stops at the first match.
                foreach (RandomElement randomElement in gc.rnd.randomListTableStatic["UptownAgent"].elementList)
                {
                    if (randomElement.rName == this.agentName)
                    {
                        this.statusEffects.AddTrait("UpperCrusty");
                        break;
                    }
                }
            }
        }
        if (this.agentName != "Zombie")
        {
            // The original name tracks the current one for every agent but zombies, whose
            // pre-zombie name was kept by the Zombie branch.
            this.agentOriginalName = this.agentName;
        }
        // Big quests are set only for real, non-possessing, non-transforming players with a named
        // character, and not in the free, demo or arcade modes.
        if (this.agentName != "Custom" && !this.agentName.Contains("Playerr") && this.isPlayer != 0 && !this.possessing && !this.transforming && !gc.freeVersion && !gc.demoMode && !gc.arcadeMode)
        {
            if (this.bigQuest == string.Empty || this.bigQuest == null)
            {
                // An existing quest is kept. An empty or null one takes the agent name.
                this.bigQuest = this.agentName;
            }
            // The converted names map back to their base quest even over an existing value, so a
            // super special Hobo, named UpperCruster, always carries the Hobo quest.
            if (this.agentName == "Cop2")
            {
                this.bigQuest = "Cop";
            }
            else if (this.agentName == "UpperCruster")
            {
                this.bigQuest = "Hobo";
            }
            UnityEngine.Debug.Log("Set BigQuest: " + this.bigQuest);
        }
        // NPCs on a PlanetOfApes level, and non-inhuman NPCs under GorillaTown outside HomeBase,
        // switch to the new head.
        if ((gc.levelFeeling == "PlanetOfApes" && this.isPlayer == 0 && !this.isDummy) || (gc.challenges.Contains("GorillaTown") && gc.levelType != "HomeBase" && this.isPlayer == 0 && !this.isDummy && !this.inhuman))
        {
            this.usesNewHead = true;
        }

        // Setup buff display for player
        if (this.isPlayer > 0 && this.localPlayer && this.inventory.equippedSpecialAbility != null)
        {
            // The buff display is looked up on the GUI that belongs to this player slot. Slot 2 is
            // checked in co-op or four-player mode, and slots 3 and 4 only in four-player mode.
            if (this == gc.playerAgent)
            {
                this.inventory.buffDisplay = gc.nonClickableGUI.GetComponentInChildren<BuffDisplay>();
            }
            else if ((gc.coopMode || gc.fourPlayerMode) && this == gc.playerAgent2)
            {
                this.inventory.buffDisplay = gc.nonClickableGUI2.GetComponentInChildren<BuffDisplay>();
            }
            else if (gc.fourPlayerMode && this == gc.playerAgent3)
            {
                this.inventory.buffDisplay = gc.nonClickableGUI3.GetComponentInChildren<BuffDisplay>();
            }
            else if (gc.fourPlayerMode && this == gc.playerAgent4)
            {
                this.inventory.buffDisplay = gc.nonClickableGUI4.GetComponentInChildren<BuffDisplay>();
            }
            // If the agent matched none of the four player slots, AddSpecialAbility runs on
            // whatever buffDisplay the inventory already held.
            this.inventory.buffDisplay.AddSpecialAbility();
        }

        if (gc.multiplayerMode)
        {
            // In multiplayer the head piece is taken from the synchronised integer in oma and
            // overrides the branch's choice, but only when it converts to a non-empty name.
            string text2 = this.oma.convertIntToArmorHead(this.oma.startingHeadPiece);
            if (text2 != string.Empty && text2 != null)
            {
                this.inventory.startingHeadPiece = text2;
            }
        }
        // The head piece is equipped only when nothing is on the head yet. An agent named
        // DummyAgent is always refitted.
        if (this.inventory.startingHeadPiece != string.Empty && (this.inventory.equippedArmorHead == null || base.name == "DummyAgent"))
        {
            this.inventory.AddStartingHeadPiece(this.inventory.startingHeadPiece);
        }
        if (this.isPlayer != 0 || this.playerColor != 0)
        {
            // The log line for players and slot holders records name, colour, local state and both
            // IDs.
            UnityEngine.Debug.Log(
                "Player Info: "
                + this + " - "
                + this.agentName + " - "
                + this.playerColor + " - "
                + this.localPlayer + " - "
                + this.playerUniqueID + " - " 
                + this.UID
            );
        }

        // Retrieve session data
        if (transformationType == string.Empty && !this.wasPossessing && !this.dontRetrieveSessionData)
        {
            // Only a plain setup, not a transformation or possession hand-over and not one marked
            // dontRetrieveSessionData, pulls stored data. The first matching case wins. A filled
            // multiplayer colour slot comes first.
            if (gc.multiplayerMode && this.playerColor != 0 && ((gc.sessionData.gotData || (gc.clientRestoringCharacter && this == gc.playerAgent)) && gc.sessionData.filled[this.playerColor]))
            {
                gc.sessionData.RetrieveStats(this.playerColor, null);
            }
            else if (this.isPlayer > 0 && gc.sessionData.gotData && this.localPlayer && (!gc.fourPlayerMode || gc.sessionData.fourPlayerActive[this.isPlayer - 1]))
            {
                // Local players restore by player number. In four-player mode the slot must also
                // be active, with fourPlayerActive indexed from 0, so player 1 reads index 0.
                gc.sessionData.RetrieveStats(this.isPlayer, null);
            }
            else if (this.npcFromPreviousLevel > 0 && !this.transforming && !this.possessing)
            {
                // An NPC carried over from the previous level restores from its own session slot
                // and passes itself in, unless it is transforming or possessing.
                gc.sessionData.RetrieveStats(this.npcFromPreviousLevel, this);
            }
            else if (this.isPlayer == 1 && gc.sessionDataBig.hairType[1] != null && gc.sessionDataBig.hairType[1] != string.Empty)
            {
                // Without session data, players 1 to 4 fall back to initial stats when a hair type
                // is stored for their number. hairType is indexed by player number directly.
                gc.sessionDataBig.RetrieveInitialStats(this.isPlayer);
            }
            else if (this.isPlayer == 2 && gc.sessionDataBig.hairType[2] != null && gc.sessionDataBig.hairType[2] != string.Empty)
            {
                gc.sessionDataBig.RetrieveInitialStats(this.isPlayer);
            }
            else if (gc.fourPlayerMode)
            {
                if (this.isPlayer == 3 && gc.sessionDataBig.hairType[3] != null && gc.sessionDataBig.hairType[3] != string.Empty)
                {
                    gc.sessionDataBig.RetrieveInitialStats(this.isPlayer);
                }
                else if (this.isPlayer == 4 && gc.sessionDataBig.hairType[4] != null && gc.sessionDataBig.hairType[4] != string.Empty)
                {
                    gc.sessionDataBig.RetrieveInitialStats(this.isPlayer);
                }
            }
            // From the first endless level on, each player's queued loadout items are added once,
            // after the stored data, then moved to the matching loadoutsForMachine list.
            if (gc.sessionDataBig.curLevelEndless >= 1 && !this.agentName.Contains("Playerr"))
            {
                if (this.isPlayer == 1)
                {
                    for (int k = 0; k < gc.sessionDataBig.loadouts1.Count; k++)
                    {
                        // An item already held that CantDrop reports as undroppable is skipped. A
                        // held droppable item is added again with its rewardCount, and a missing
                        // one goes through AddItemPlayerStart with count argument -1.
                        bool flag5 = true;
                        InvItem invItem2 = this.inventory.FindItem(gc.sessionDataBig.loadouts1[k]);
                        if (invItem2 != null && invItem2.CantDrop(this))
                        {
                            flag5 = false;
                        }
                        if (flag5)
                        {
                            if (invItem2 != null)
                            {
                                this.inventory.AddItem(gc.sessionDataBig.loadouts1[k], invItem2.rewardCount);
                            }
                            else
                            {
                                this.inventory.AddItemPlayerStart(gc.sessionDataBig.loadouts1[k], -1);
                            }
                        }
                    }
                    // Every queued name is copied to the machine list, including skipped ones, and
                    // the queue is then cleared so the loadout does not apply again.
                    for (int l = 0; l < gc.sessionDataBig.loadouts1.Count; l++)
                    {
                        gc.sessionDataBig.loadoutsForMachine1.Add(gc.sessionDataBig.loadouts1[l]);
                    }
                    gc.sessionDataBig.loadouts1.Clear();
                }
                // Player 2 follows the same three steps against loadouts2 and loadoutsForMachine2.
                if (this.isPlayer == 2)
                {
                    for (int m = 0; m < gc.sessionDataBig.loadouts2.Count; m++)
                    {
                        bool flag6 = true;
                        InvItem invItem3 = this.inventory.FindItem(gc.sessionDataBig.loadouts2[m]);
                        if (invItem3 != null && invItem3.CantDrop(this))
                        {
                            flag6 = false;
                        }
                        if (flag6)
                        {
                            if (invItem3 != null)
                            {
                                this.inventory.AddItem(gc.sessionDataBig.loadouts2[m], invItem3.rewardCount);
                            }
                            else
                            {
                                this.inventory.AddItemPlayerStart(gc.sessionDataBig.loadouts2[m], -1);
                            }
                        }
                    }
                    for (int n = 0; n < gc.sessionDataBig.loadouts2.Count; n++)
                    {
                        gc.sessionDataBig.loadoutsForMachine2.Add(gc.sessionDataBig.loadouts2[n]);
                    }
                    gc.sessionDataBig.loadouts2.Clear();
                }
                // Players 3 and 4 have their own loadout lists, used only in four-player mode.
                if (gc.fourPlayerMode)
                {
                    if (this.isPlayer == 3)
                    {
                        for (int num = 0; num < gc.sessionDataBig.loadouts3.Count; num++)
                        {
                            bool flag7 = true;
                            InvItem invItem4 = this.inventory.FindItem(gc.sessionDataBig.loadouts3[num]);
                            if (invItem4 != null && invItem4.CantDrop(this))
                            {
                                flag7 = false;
                            }
                            if (flag7)
                            {
                                if (invItem4 != null)
                                {
                                    this.inventory.AddItem(gc.sessionDataBig.loadouts3[num], invItem4.rewardCount);
                                }
                                else
                                {
                                    this.inventory.AddItemPlayerStart(gc.sessionDataBig.loadouts3[num], -1);
                                }
                            }
                        }
                        for (int num2 = 0; num2 < gc.sessionDataBig.loadouts3.Count; num2++)
                        {
                            gc.sessionDataBig.loadoutsForMachine3.Add(gc.sessionDataBig.loadouts3[num2]);
                        }
                        gc.sessionDataBig.loadouts3.Clear();
                    }
                    if (this.isPlayer == 4)
                    {
                        for (int num3 = 0; num3 < gc.sessionDataBig.loadouts4.Count; num3++)
                        {
                            bool flag8 = true;
                            InvItem invItem5 = this.inventory.FindItem(gc.sessionDataBig.loadouts4[num3]);
                            if (invItem5 != null && invItem5.CantDrop(this))
                            {
                                flag8 = false;
                            }
                            if (flag8)
                            {
                                if (invItem5 != null)
                                {
                                    this.inventory.AddItem(gc.sessionDataBig.loadouts4[num3], invItem5.rewardCount);
                                }
                                else
                                {
                                    this.inventory.AddItemPlayerStart(gc.sessionDataBig.loadouts4[num3], -1);
                                }
                            }
                        }
                        for (int num4 = 0; num4 < gc.sessionDataBig.loadouts4.Count; num4++)
                        {
                            gc.sessionDataBig.loadoutsForMachine4.Add(gc.sessionDataBig.loadouts4[num4]);
                        }
                        gc.sessionDataBig.loadouts4.Clear();
                    }
                }
            }
        }
        if (this.agentName == "Custom")
        {
            // Custom characters refresh their head once more here, after any stored appearance has
            // been restored.
            this.agentHitboxScript.SetUsesNewHead();
        }
        if (gc.multiplayerMode && this.playerColor != 0 && !this.possessing && !this.wasPossessing && !this.transforming && !gc.sessionData.gotData)
        {
            // A multiplayer slot holder on a fresh run, not possessing or transforming, gets the
            // test items and the synchronised start items. Custom characters also get their
            // synchronised traits.
            this.inventory.AddAgentTestItems();
            this.objectMult.AddItemsPlayerStart();
            if (this.agentName == "Custom")
            {
                this.objectMult.AddTraitsPlayerStart();
            }
        }
        // Patrollers reverse direction on a 50 percent roll, but only when no other agent in the
        // same starting chunk patrols with the same positive patrolNum.
        if (this.defaultGoal == "Patrol")
        {
            bool flag9 = true;
            for (int num5 = 0; num5 < gc.agentList.Count; num5++)
            {
                // Two Patrol agents in one chunk both with patrolNum 2 block each other, so
                // neither reverses. An agent with patrolNum 0 never matches, since the other's
                // number must be above 0.
                if (gc.agentList[num5].startingChunk == this.startingChunk && gc.agentList[num5].patrolNum > 0 && gc.agentList[num5].patrolNum == this.patrolNum && gc.agentList[num5].defaultGoal == "Patrol" && gc.agentList[num5] != this)
                {
                    flag9 = false;
                }
            }
            if (gc.percentChance(50) && flag9)
            {
                this.reversePatrol = true;
            }
        }
        // Agents protecting property get at least toughness 1.
        if (this.oma.modProtectsProperty > 0 && this.modToughness == 0)
        {
            this.modToughness = 1;
        }
        // An owned agent with no vigilance gets 2. Bouncers and Musicians keep 0.
        if (this.ownerID > 0 && this.modVigilant == 0 && this.agentName != "Bouncer" && this.agentName != "Musician")
        {
            this.modVigilant = 2;
        }
        // Owned agents and guards are leashed with 1, except NPCs carried over from the previous
        // level.
        if ((this.ownerID > 0 || this.defaultGoal == "Guard") && this.npcFromPreviousLevel == 0)
        {
            this.modLeashes = 1;
        }
        if (this.defaultGoal == string.Empty || this.defaultGoalCode == goalType.ListenToJokeNPC)
        {
            // The bed and chair coroutine starts while the goal may still be empty. The default
            // goal is filled only in the block below.
            StartCoroutine(this.SetBedAndChair());
        }
        // Dummy and backup agents skip goal assignment, the tile lookup and dialogue setup.
        if (base.name != "DummyAgent" && !base.name.Contains("BackupAgent"))
        {
            // Empty goals are filled in order. Owned agents get Guard or CuriousObject, unowned
            // agents indoors Idle or CuriousObject, unowned agents on a level with levelShape 0
            // WanderFar, and anything else Idle.
            if (this.defaultGoal == string.Empty && this.ownerID > 0)
            {
                this.SetDefaultGoal(gc.Choose<string>("Guard", "CuriousObject"));
                if (this.startingChunkReal != null && this.startingChunkRealDescription == "Hideout")
                {
                    this.SetDefaultGoal(gc.Choose<string>("Guard", "CuriousObject"));
                }
            }
            else if (this.defaultGoal == string.Empty && this.ownerID == 0 && gc.tileInfo.IsIndoors(this.tr.position))
            {
                this.SetDefaultGoal(gc.Choose<string>("Idle", "CuriousObject"));
            }
            else if (this.defaultGoal == string.Empty && this.ownerID == 0 && gc.levelShape == 0)
            {
                this.SetDefaultGoal("WanderFar");
            }
            else if (this.defaultGoal == string.Empty)
            {
                this.SetDefaultGoal("Idle");
            }
            // The tile under the agent is cached in curTileData. Standing on an arena floor makes
            // it an arena battler.
            this.curTileData = gc.tileInfo.GetTileData(this.tr.position);
            if (this.curTileData.arenaFloor)
            {
                this.arenaBattler = true;
            }

            // Setup dialogue
            this.annoyedGetOut = gc.nameDB.GetName(this.agentName + "_AnnoyedGetOut", "Dialogue");
            // Dialogue keys are built from the final agentName plus a suffix, so converted names
            // such as Cop2 use their own keys.
            this.strike1 = gc.nameDB.GetName(this.agentName + "_Strike1", "Dialogue");
            this.strike2 = gc.nameDB.GetName(this.agentName + "_Strike2", "Dialogue");
            this.strike2Owner = gc.nameDB.GetName(this.agentName + "_Strike2Owner", "Dialogue");
            this.mugMayor = gc.nameDB.GetName("NA_MugMayor", "Dialogue");
        }
        // The renderer is refreshed once every visual field above is set, including the ghost's
        // colour flag.
        this.objectSprite.RefreshRenderer();
        // Spawn map marker
        if (this.isPlayer == 0 && this.playerColor == 0 && !this.zombified)
        {
            // Only plain NPCs get a new map marker. Player, colour-slot and zombified agents do
            // not.
            this.SpawnNewMapMarker();
        }
        if (this.isPlayer > 0 && this.localPlayer)
        {
            // A local player's health text is updated after health was set to its maximum and any
            // session data restored.
            this.healthBar.UpdateHealthText();
        }
    }
}
