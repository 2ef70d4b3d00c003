/*
 * Builds per-class pools of spoken lines for agents, then picks and shows lines when an agent
 * speaks. It also handles speech-related checks, follower limits, the player indicator, named
 * object actions, particle spawning and teleporting. LoadDialogue must run before SayDialogue,
 * because SayDialogue finds its pools in gc.sessionDataBig.dialogueTypes by matching className to
 * agentName. RefreshDialogue fills a pool from the name database and shuffles it. SayDialogue
 * takes lines out of a pool and refills it when it runs dry. In multiplayer, SayDialogue,
 * SpawnParticleEffect and Teleport also forward the event through the object's multiplayer
 * components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public partial class Agent : PlayfieldObject {

    /// <summary>
    /// Appends one DialogueType per agent class to the shared session list and fills all nine of
    /// its pools. Each call appends a new set of 61 entries, so calling it twice leaves duplicates;
    /// the lookup in SayDialogue stops at the first entry whose className matches.
    /// </summary>
    public void LoadDialogue () {
        // Runs once for each of the 61 class names in the switch below, indexes 0 through 60, so
        // the default branch is never reached.
        for (int loop = 0; loop < 61; loop++) {
            DialogueType newDialogClass = new DialogueType ();
            // The entry is added to the list before its className is set. This works because the
            // list holds the same object that the switch then names.
            gc.sessionDataBig.dialogueTypes.Add (newDialogClass);

            switch (loop) {
                case 0:
                    newDialogClass.className = "Actor";
                    break;
                case 1:
                    newDialogClass.className = "Alien";
                    break;
                case 2:
                    newDialogClass.className = "Artist";
                    break;
                case 3:
                    newDialogClass.className = "Athlete";
                    break;
                case 4:
                    newDialogClass.className = "Bartender";
                    break;
                case 5:
                    newDialogClass.className = "Bouncer";
                    break;
                case 6:
                    newDialogClass.className = "Businessman";
                    break;
                case 7:
                    newDialogClass.className = "Cannibal";
                    break;
                case 8:
                    newDialogClass.className = "Caveman";
                    break;
                case 9:
                    newDialogClass.className = "Celebrity";
                    break;
                case 10:
                    newDialogClass.className = "Cop";
                    break;
                case 11:
                    newDialogClass.className = "Cop2";
                    break;
                case 12:
                    newDialogClass.className = "Doctor";
                    break;
                case 13:
                    newDialogClass.className = "DrugDealer";
                    break;
                case 14:
                    newDialogClass.className = "Farmer";
                    break;
                case 15:
                    newDialogClass.className = "Firefighter";
                    break;
                case 16:
                    newDialogClass.className = "Gangbanger";
                    break;
                case 17:
                    newDialogClass.className = "GangbangerB";
                    break;
                case 18:
                    newDialogClass.className = "Ghost";
                    break;
                case 19:
                    newDialogClass.className = "Gorilla";
                    break;
                case 20:
                    newDialogClass.className = "Guard";
                    break;
                case 21:
                    newDialogClass.className = "Hacker";
                    break;
                case 22:
                    newDialogClass.className = "Hobo";
                    break;
                case 23:
                    newDialogClass.className = "Janitor";
                    break;
                case 24:
                    newDialogClass.className = "Judge";
                    break;
                case 25:
                    newDialogClass.className = "Lawyer";
                    break;
                case 26:
                    newDialogClass.className = "Magician";
                    break;
                case 27:
                    newDialogClass.className = "Mortician";
                    break;
                case 28:
                    newDialogClass.className = "Musician";
                    break;
                case 29:
                    newDialogClass.className = "OfficeDrone";
                    break;
                case 30:
                    newDialogClass.className = "Pastor";
                    break;
                case 31:
                    newDialogClass.className = "Pimp";
                    break;
                case 32:
                    newDialogClass.className = "Politician";
                    break;
                case 33:
                    newDialogClass.className = "Prostitute";
                    break;
                case 34:
                    newDialogClass.className = "Reporter";
                    break;
                case 35:
                    newDialogClass.className = "Robot";
                    break;
                case 36:
                    newDialogClass.className = "Scientist";
                    break;
                case 37:
                    newDialogClass.className = "Shopkeeper";
                    break;
                case 38:
                    newDialogClass.className = "Slave";
                    break;
                case 39:
                    newDialogClass.className = "Slavemaster";
                    break;
                case 40:
                    newDialogClass.className = "Soldier";
                    break;
                case 41:
                    newDialogClass.className = "Thief";
                    break;
                case 42:
                    newDialogClass.className = "Vampire";
                    break;
                case 43:
                    newDialogClass.className = "Worker";
                    break;
                case 44:
                    newDialogClass.className = "Zombie";
                    break;
                case 45:
                    newDialogClass.className = "Wrestler";
                    break;
                case 46:
                    newDialogClass.className = "ShapeShifter";
                    break;
                case 47:
                    newDialogClass.className = "Assassin";
                    break;
                case 48:
                    newDialogClass.className = "Comedian";
                    break;
                case 49:
                    newDialogClass.className = "Werewolf";
                    break;
                case 50:
                    newDialogClass.className = "WerewolfB";
                    break;
                case 51:
                    newDialogClass.className = "ResistanceLeader";
                    break;
                case 52:
                    newDialogClass.className = "UpperCruster";
                    break;
                case 53:
                    newDialogClass.className = "Mafia";
                    break;
                case 54:
                    newDialogClass.className = "Clerk";
                    break;
                case 55:
                    newDialogClass.className = "ButlerBot";
                    break;
                case 56:
                    newDialogClass.className = "CopBot";
                    break;
                case 57:
                    newDialogClass.className = "Cultist";
                    break;
                case 58:
                    newDialogClass.className = "Mayor";
                    break;
                case 59:
                    newDialogClass.className = "Guard2";
                    break;
                case 60:
                    newDialogClass.className = "Generic";
                    break;
                default:
                    break;
            }

            // Each of these nine names must match a case in RefreshDialogue's switch; otherwise
            // the loaded lines go into a throwaway list.
            RefreshDialogue (newDialogClass, "StartBattle");
            RefreshDialogue (newDialogClass, "FleeBattle");
            RefreshDialogue (newDialogClass, "FleeDanger");
            RefreshDialogue (newDialogClass, "Interact");
            RefreshDialogue (newDialogClass, "InteractB");
            RefreshDialogue (newDialogClass, "InteractC");
            RefreshDialogue (newDialogClass, "InteractHB");
            RefreshDialogue (newDialogClass, "NoiseReact");
            RefreshDialogue (newDialogClass, "Idle");
        }
    }

    /// <summary>
    /// Appends every line found for this class and dialogue type to the matching pool, then
    /// shuffles the whole pool. It does not clear the pool first. SayDialogue calls it only after a
    /// pool has been emptied, so refills do not duplicate lines.
    /// </summary>
    public void RefreshDialogue (DialogueType myDialogueClass, string dialogueTypeName) {
        string dialogue;
        // An unknown dialogueTypeName leaves this fresh local list in place, so lines found for it
        // are loaded but never stored on the DialogueType.
        List<string> dialogueList = new List<string> ();
        switch (dialogueTypeName) {
            case "StartBattle":
            dialogueList = myDialogueClass.dialogueStartBattle;
            break;
            case "FleeBattle":
            dialogueList = myDialogueClass.dialogueFleeBattle;
            break;
            case "FleeDanger":
            dialogueList = myDialogueClass.dialogueFleeDanger;
            break;
            case "Interact":
            dialogueList = myDialogueClass.dialogueInteract;
            break;
            case "InteractB":
            dialogueList = myDialogueClass.dialogueInteractB;
            break;
            case "InteractC":
            dialogueList = myDialogueClass.dialogueInteractC;
            break;
            case "InteractHB":
            dialogueList = myDialogueClass.dialogueInteractHB;
            break;
            case "NoiseReact":
            dialogueList = myDialogueClass.dialogueNoiseReact;
            break;
            case "Idle":
            dialogueList = myDialogueClass.dialogueIdle;
            break;
            default:
            break;
        }

        // Tries keys numbered 1 through 9, for example "Cop_Idle_1" up to "Cop_Idle_9", so a pool
        // holds at most nine new lines per call.
        for (int loop = 1; loop < 10; loop++) {
            dialogue = gc.nameDB.GetName (myDialogueClass.className + "_" + dialogueTypeName + "_" + loop, "Dialogue");
            // "E_NoDialog" is what the name database returns for a missing key. Gaps in the
            // numbering are skipped rather than ending the loop.
            if (dialogue != "E_NoDialog")
                dialogueList.Add (dialogue);
        }

        // In-place Fisher–Yates shuffle. Each slot t is swapped with a random slot from t to the
        // end, so SayDialogue can pick from a pool whose order is already random.
        for (int t = 0; t < dialogueList.Count; t++) {
            string tmp = dialogueList[t];
            // Random.Range with int arguments excludes the upper bound. With 4 lines and t = 1, r
            // is 1, 2 or 3, and r = t leaves the line in place.
            int r = Random.Range (t, dialogueList.Count);
            dialogueList[t] = dialogueList[r];
            dialogueList[r] = tmp;
        }
    }

    /// <summary>
    /// The shorter overloads all forward to the four-argument version, defaulting playerSayToAll
    /// and importantText to false and the network id to Invalid.
    /// </summary>
    public string SayDialogue (string type) {
        return SayDialogue (false, type, false, NetworkInstanceId.Invalid);
    }

    public string SayDialogue (bool playerSayToAll, string type) {
        return SayDialogue (playerSayToAll, type, false, NetworkInstanceId.Invalid);
    }

    public string SayDialogue (string type, string extraString) {
        return SayDialogue (false, type, false, NetworkInstanceId.Invalid);
    }

    public string SayDialogue (string type, bool importantText) {
        return SayDialogue (false, type, importantText, NetworkInstanceId.Invalid);
    }

    /// <summary>
    /// Passing a valid myNetID marks the call as already coming from the network; the main overload
    /// then does not send it again from a client.
    /// </summary>
    public string SayDialogue (string type, bool importantText, NetworkInstanceId myNetID) {
        return SayDialogue (false, type, importantText, myNetID);
    }

    public string SayDialogue (bool playerSayToAll, string type, bool importantText) {
        return SayDialogue (playerSayToAll, type, importantText, NetworkInstanceId.Invalid);
    }

    /// <summary>
    /// Chooses a line for the given type, shows it over this agent, returns the text shown (empty
    /// if nothing was said), and in multiplayer forwards the request. Types with pools
    /// (StartBattle, FleeBattle, FleeDanger, Interact, InteractB, InteractC, InteractHB,
    /// NoiseReact, Idle) draw from the agent's class pool. Any other type is looked up directly by
    /// key.
    /// </summary>
    public string SayDialogue (bool playerSayToAll, string type, bool importantText, NetworkInstanceId myNetID) {
        DialogueType currentDialog = null;
        DialogueType genericDialog = null;
        // Finds this agent's class entry by name. genericDialog stays null if no entry has
        // className equal to agentName.
        for (int loop = 0; loop < gc.sessionDataBig.dialogueTypes.Count; loop++) {
            currentDialog = gc.sessionDataBig.dialogueTypes[loop];
            if (currentDialog.className == agentName) {
                genericDialog = currentDialog;
                break;
            }
        }

        // An agent with any slave owners replaces every Interact variant with "SlaveInteraction",
        // which has no pool and therefore goes through the direct key lookup further down.
        if (slaveOwners.Count > 0 && type.Contains ("Interact"))
            type = "SlaveInteraction";

        // Teleport-related types spoken by a WerewolfB are replaced with "CantInteract".
        if (type.Contains ("Teleport") && agentName == "WerewolfB")
            type = "CantInteract";

        int num = 0;
        string text = string.Empty;
        List<string> dialogueList = new List<string> ();
        // listed marks a type that is handled by a pool. A listed type never falls back to the key
        // lookup, even when its pool is empty or its chance roll fails.
        bool listed = false;
        bool chanceToSpeak = true;
        bool sayQuote = true;
        string dialogueTypeDescription = string.Empty;

        // Non-player agents named "Custom" or "Playerr" stay silent: both flags are cleared, so
        // none of the three output branches below runs for them.
        if (agentName == "Custom" || agentName == "Playerr") {
            if (isPlayer == 0) {
                chanceToSpeak = false;
                sayQuote = false;
            }
        }

        // Combat and noise reactions pass a percentage roll before a pool is chosen. Interaction
        // and idle types always get their pool.
        if (sayQuote) {
            switch (type) {
                case "StartBattle":
                    // 20% chance to speak, and never in the "Tutorial" level type. A failed roll
                    // sets chanceToSpeak to false, so the agent says nothing.
                    if (gc.percentChance (20) && gc.levelType != "Tutorial")
                        dialogueList = genericDialog.dialogueStartBattle;
                    else
                        chanceToSpeak = false;
                    listed = true;
                    break;
                case "FleeBattle":
                    // If the class has no entry or its FleeBattle pool is empty, the "Generic"
                    // class pool is used instead, and the chance drops from 20% to 10%.
                    int fleeBat = 20;
                    if (genericDialog == null || genericDialog.dialogueFleeBattle.Count == 0) {
                        for (int loop = 0; loop < gc.sessionDataBig.dialogueTypes.Count; loop++) {
                            currentDialog = gc.sessionDataBig.dialogueTypes[loop];
                            if (currentDialog.className == "Generic") {
                                genericDialog = currentDialog;
                                fleeBat = 10;
                                break;
                            }
                        }
                    }

                    // The Tutorial exclusion applies here as well, whichever pool was chosen.
                    if (gc.percentChance (fleeBat) && gc.levelType != "Tutorial")
                        dialogueList = genericDialog.dialogueFleeBattle;
                    else
                        chanceToSpeak = false;
                    listed = true;
                    break;
                case "FleeDanger":
                    if (gc.percentChance (20))
                        dialogueList = genericDialog.dialogueFleeDanger;
                    else
                        chanceToSpeak = false;
                    listed = true;
                    break;
                // No chance roll, so an interaction always speaks when the pool has lines.
                case "Interact":
                    dialogueList = genericDialog.dialogueInteract;
                    listed = true;
                    break;
                case "InteractB":
                    dialogueList = genericDialog.dialogueInteractB;
                    listed = true;
                    break;
                case "InteractC":
                    dialogueList = genericDialog.dialogueInteractC;
                    listed = true;
                    break;
                case "InteractHB":
                    dialogueList = genericDialog.dialogueInteractHB;
                    listed = true;
                    break;
                case "NoiseReact":
                    if (gc.percentChance (20))
                        dialogueList = genericDialog.dialogueNoiseReact;
                    else
                        chanceToSpeak = false;
                    listed = true;
                    break;
                case "Idle":
                    dialogueList = genericDialog.dialogueIdle;
                    listed = true;
                    break;
                default:
                    break;
            }
        }

        // Only a non-player agent with the CantSpeakEnglish trait, outside the ending, can fail
        // this check. It counts as understood if any active player can understand it.
        bool understandOthers = true;
        if (isPlayer == 0 && statusEffects.hasTrait ("CantSpeakEnglish") && gc.ending.enabled == false) {
            understandOthers = false;
            if (CanUnderstandEachOther (gc.playerAgent, true, false))
                understandOthers = true;
            if (understandOthers == false) {
                // In co-op only the second player is checked as well. Four-player mode also checks
                // players 3 and 4; player 4 is checked only when player 3 fails.
                if (gc.coopMode || gc.fourPlayerMode) {
                    if (CanUnderstandEachOther (gc.playerAgent2, true, false))
                        understandOthers = true;
                    if (gc.fourPlayerMode) {
                        if (CanUnderstandEachOther (gc.playerAgent3, true, false))
                            understandOthers = true;
                        else if (CanUnderstandEachOther (gc.playerAgent4, true, false))
                            understandOthers = true;
                    }
                }
            }
        }

        // An agent no player understands says its class's "_NonEnglish" line instead of a pool
        // line. It still needs the chance roll to pass.
        if (understandOthers == false && sayQuote && chanceToSpeak) {
            text = gc.nameDB.GetName (agentName + "_NonEnglish", "Dialogue");
            dialogueTypeDescription = text;
            Say (text, importantText);
        } else if (dialogueList.Count > 0 && chanceToSpeak && sayQuote) {
            // The chosen line is removed from the pool so it is not repeated. When the last line
            // is taken, the pool is reloaded and reshuffled through RefreshDialogue.
            num = Random.Range (0, dialogueList.Count - 1);
            text = dialogueList[num];
            dialogueList.Remove (text);
            if (dialogueList.Count == 0)
                RefreshDialogue (genericDialog, type);
            dialogueTypeDescription = text;
            Say (text, importantText);
        } else if (!listed && sayQuote) {
            // Types without a pool are looked up as agentName_type, then as "NA_" + type. If
            // neither key exists, the raw "E_" + type key is shown.
            text = gc.nameDB.GetName (agentName + "_" + type, "Dialogue");
            if (text != "E_NoDialog") {
                dialogueTypeDescription = text;
                Say (text, importantText);
            } else {
                text = gc.nameDB.GetName ("NA_" + type, "Dialogue");
                if (text != "E_NoDialog") {
                    dialogueTypeDescription = text;
                    Say (text, importantText);
                } else {
                    dialogueTypeDescription = "E_" + type;
                    Say ("E_" + type, importantText);
                }
            }
        }

        // The server broadcasts speech by non-player agents (outside cinematics), or any speech
        // flagged playerSayToAll. Only the type and importance flag are sent, not the chosen text.
        if (gc.multiplayerMode) {
            if (gc.serverPlayer) {
                if ((isPlayer == 0 && !gc.cinematic) || playerSayToAll) {
                    // An invalid id is replaced with the host player's objectNetID before the RPC
                    // is called.
                    if (myNetID == NetworkInstanceId.Invalid)
                        myNetID = gc.playerAgent.objectNetID;
                    objectMult.CallRpcSayDialogue (type, importantText, myNetID);
                }
            } else if (myNetID == NetworkInstanceId.Invalid && !gc.serverPlayer) {
                // A client sends a command only for calls made locally (invalid myNetID), which
                // stops calls that arrived from the network from being sent back. It goes through
                // its own player's objectMult and carries this agent's objectNetID.
                if ((isPlayer == 0 && !gc.cinematic) || playerSayToAll)
                    gc.playerAgent.objectMult.CallCmdSayDialogue (type, importantText, objectNetID);
            }
        }
        // Empty when no branch spoke, for example after a failed chance roll or an empty pool.
        return dialogueTypeDescription;
    }

    /// <summary>
    /// Returns true if any active-brain agent in the same starting chunk with the same ownerID is
    /// currently showing the stored line for the named message. Each agent's displayed text is
    /// compared with that agent's own stored string.
    /// </summary>
    public bool SomeoneSaying (string myMessage) {
        List<Agent> agentList = gc.activeBrainAgentList;
        for (int loop = 0; loop < agentList.Count; loop++) {
            Agent someAgent = agentList[loop];
            // Only agents with talk text showing are considered.
            if (someAgent.hasTalkText && someAgent.startingChunk == startingChunk && someAgent.ownerID == ownerID) {
                // When ownerID is 0, every message other than "MugMayor" is skipped, so those
                // messages can only match for non-zero owners.
                if (ownerID == 0 && myMessage != "MugMayor")
                    continue;
                // An unknown message name matches nothing, and the method then returns false.
                switch (myMessage) {
                    case "AnnoyedGetOut":
                        if (someAgent.talkText.myText.text == someAgent.annoyedGetOut)
                            return true;
                        break;
                    case "Strike1":
                        if (someAgent.talkText.myText.text == someAgent.strike1)
                            return true;
                        break;
                    case "Strike2":
                        if (someAgent.talkText.myText.text == someAgent.strike2)
                            return true;
                        break;
                    case "Strike2Owner":
                        if (someAgent.talkText.myText.text == someAgent.strike2Owner)
                            return true;
                        break;
                    case "MugMayor":
                        if (someAgent.talkText.myText.text == someAgent.mugMayor)
                            return true;
                        break;
                    default:
                        break;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The message defaults to the empty string and importantText to false.
    /// </summary>
    public void Say (string myMessage = "") {
        Say (myMessage, false);
    }

    public void Say (string myMessage, bool importantText) {
        // A living agent always spawns talk text. A dead agent only does so when the message is
        // empty.
        if (!dead || myMessage == string.Empty) {
            gc.spawnerMain.SpawnTalkText (this, myMessage, importantText);

            // The RPC here goes out only from the server, for a non-player agent, with
            // importantText set and an empty message.
            if (gc.multiplayerMode && myMessage == string.Empty && gc.serverPlayer && isPlayer == 0 && importantText)
                objectMult.CallRpcSay (myMessage, importantText);
        }
    }

    /// <summary>
    /// Returns false only when a language barrier applies and none of the exceptions below holds.
    /// Each early return gives true.
    /// </summary>
    public bool CanUnderstandEachOther (Agent otherAgent, bool nonEnglishSpeakingCheck, bool okIfQuestGiver) {
        // The "HomeBase" level type and the ending always allow understanding.
        if (gc.levelType == "HomeBase" || gc.ending.enabled)
            return true;
        // Checks for if one, or both, of the agents are non-english speaking
        bool oneIsNonEnglishSpeaking = false;
        bool iAmNonEnglishSpeaking = false;
        bool theyAreNonEnglishSpeaking = false;
        // The else means the other agent's trait is noted only when this agent lacks
        // CantSpeakEnglish.
        if (statusEffects.hasTrait ("CantSpeakEnglish"))
            iAmNonEnglishSpeaking = true;
        else if (otherAgent.statusEffects.hasTrait ("CantSpeakEnglish"))
            theyAreNonEnglishSpeaking = true;

        // With nonEnglishSpeakingCheck true, only this agent's own trait counts. A normal speaker
        // facing a CantSpeakEnglish agent is still understood. With it false, either agent's trait
        // counts.
        if (nonEnglishSpeakingCheck && iAmNonEnglishSpeaking)
            oneIsNonEnglishSpeaking = true;
        else if (nonEnglishSpeakingCheck == false) {
            if (iAmNonEnglishSpeaking || theyAreNonEnglishSpeaking)
                oneIsNonEnglishSpeaking = true;
        }

        // Checks to see if neither agent can speak all languages by trait, and no one has a translator to translate their speech
        if (oneIsNonEnglishSpeaking) {
            // The barrier is lifted if either agent has CanSpeakAllLanguages, or if either carries
            // a Translator item.
            if (statusEffects.hasTrait ("CanSpeakAllLanguages") == false && otherAgent.statusEffects.hasTrait ("CanSpeakAllLanguages") == false) {
                if (inventory.HasItem ("Translator") == false && otherAgent.inventory.HasItem ("Translator") == false) {
                    // These checks are for cases where a certian agent can understand another without speaking english
                    // Gorillas can understand each other
                    if (agentName == "Gorilla" && otherAgent.agentName == "Gorilla")
                        return true;
                    // Zombies can understand each other
                    if (agentName == "Zombie" && otherAgent.agentName == "Zombie")
                        return true;
                    // Zombified characters can understand each other
                    if (zombified && otherAgent.zombified)
                        return true;
                    // Werewolves can understand each other
                    if (agentName == "WerewolfB" && otherAgent.agentName == "WerewolfB")
                        return true;
                    // Custom characters with the same name/description can understand each other
                    if (agentName == "Custom" && otherAgent.agentName == "Custom" && agentRealName == otherAgent.agentRealName)
                        return true;
                    // If either agent is accosting the other, they can understand each other
                    if (copBotAccosting == otherAgent.agentID || otherAgent.copBotAccosting == agentID)
                        return true;

                    // With the barrier in place, and at least one side a non-player, a quest giver
                    // or quest ender on either side is understood only when okIfQuestGiver is set.
                    // Two players fall through and are understood.
                    if (isPlayer == 0 || otherAgent.isPlayer == 0) {
                        if (otherAgent.questGiverQuest != null && okIfQuestGiver)
                            return true;
                        if (otherAgent.questEnderQuest != null && okIfQuestGiver)
                            return true;
                        if (questGiverQuest != null && okIfQuestGiver)
                            return true;
                        if (questEnderQuest != null && okIfQuestGiver)
                            return true;
                        // Example: a CantSpeakEnglish non-player Cop facing the first player, with
                        // no translator, no quest and okIfQuestGiver false, ends here.
                        return false;
                    }
                }
            }
        }
        // Reached when there is no barrier, a trait or translator lifts it, or both agents are
        // players.
        return true;
    }

    /// <summary>
    /// The shorter overloads default atLeastOne and swappingFollowers to false.
    /// </summary>
    public bool CanHaveMoreFollowers (bool sayCantJoin) {
        return CanHaveMoreFollowers (sayCantJoin, false, false);
    }

    public bool CanHaveMoreFollowers (bool sayCantJoin, bool atLeastOne) {
        return CanHaveMoreFollowers (sayCantJoin, atLeastOne, false);
    }

    /// <summary>
    /// Decides whether this agent may take one more follower, based on its current follower count
    /// and traits. It can also say "TooManyFollowers" when the answer is no.
    /// </summary>
    public bool CanHaveMoreFollowers (bool sayCantJoin, bool atLeastOne, bool swappingFollowers) {
        bool canHaveMore = false;
        // Counts the agents currently following this one.
        int numFollowing = FindNumFollowing (this);

        // When swapping, each limit is one higher than in the normal branch: MoreFollowers allows
        // up to 3 current followers, ZombieArmy up to 5, and the base case up to 1.
        if (swappingFollowers) {
            if (statusEffects.hasTrait ("MoreFollowers") && numFollowing < 4)
                canHaveMore = true;
            else if (statusEffects.hasTrait ("ZombieArmy") && numFollowing < 6)
                canHaveMore = true;
            else if (statusEffects.hasTrait ("NoFollowers") && !atLeastOne)
                canHaveMore = false;
            else if (numFollowing < 2)
                canHaveMore = true;
        } else {
            // Checked in order. With MoreFollowers and 2 followers, 2 < 3 gives true. With
            // MoreFollowers and 3 followers, the test fails and the later branches run; without
            // ZombieArmy, the last check, 3 < 1, gives false.
            if (statusEffects.hasTrait ("MoreFollowers") && numFollowing < 3)
                canHaveMore = true;
            else if (statusEffects.hasTrait ("ZombieArmy") && numFollowing < 5)
                canHaveMore = true;
            else if (statusEffects.hasTrait ("NoFollowers") && !atLeastOne)
                canHaveMore = false;
            else if (numFollowing < 1)
                canHaveMore = true;
        }

        // The refusal is spoken only on request. "TooManyFollowers" is not a pool type, so
        // SayDialogue looks it up by key.
        if (sayCantJoin && !canHaveMore)
            SayDialogue ("TooManyFollowers");

        return canHaveMore;
    }

    /// <summary>
    /// Coroutine that shows the local player's indicator for displayTime seconds, with text chosen
    /// by game mode, player index and revive state, then hides it. It does nothing for non-players,
    /// remote players or after the level is finished.
    /// </summary>
    public IEnumerator DisplayPlayerIndicator (float displayTime) {
        // Alpha 1 and the animator make the indicator visible, and the lerp is reset to its
        // standard value.
        if (!finishedLevel && isPlayer > 0 && localPlayer) {
            playerIndicator.GetComponent<CanvasGroup> ().alpha = 1;
            playerIndicator.animator.enabled = true;
            playerIndicator.lerpAmount = playerIndicator.standardLerp;
            // In multiplayer, text is set only for a ghost or knocked-out player; otherwise the
            // indicator keeps whatever text it already had.
            if (gc.multiplayerMode) {
                if (ghost || KnockedOut ()) {
                    playerIndicator.myText.text = gc.nameDB.GetName ("PlayerMultRevive", "Interface");
                }
            } else if (gc.coopMode) {
                // In co-op the key depends on whether this is player 1 or the other player, and on
                // whether the player is a ghost or knocked out.
                if (isPlayer == 1) {
                    if (ghost || KnockedOut ()) {
                        playerIndicator.myText.text = gc.nameDB.GetName ("Player2Revive", "Interface");
                    } else {
                        playerIndicator.myText.text = gc.nameDB.GetName ("Player1", "Interface");
                    }
                } else {
                    if (ghost || KnockedOut ()) {
                        playerIndicator.myText.text = gc.nameDB.GetName ("Player1Revive", "Interface");
                    } else {
                        playerIndicator.myText.text = gc.nameDB.GetName ("Player2", "Interface");
                    }
                }
            } else if (gc.fourPlayerMode) {
                // In four-player mode a downed player shows the shared revive key; otherwise a key
                // for player numbers 1 to 4 is used.
                if (ghost || KnockedOut ()) {
                    playerIndicator.myText.text = gc.nameDB.GetName ("PlayerMultRevive", "Interface");
                } else {
                    if (isPlayer == 1) {
                        playerIndicator.myText.text = gc.nameDB.GetName ("Player1", "Interface");
                    }
                    if (isPlayer == 2) {
                        playerIndicator.myText.text = gc.nameDB.GetName ("Player2", "Interface");
                    }
                    if (isPlayer == 3) {
                        playerIndicator.myText.text = gc.nameDB.GetName ("Player3", "Interface");
                    }
                    if (isPlayer == 4) {
                        playerIndicator.myText.text = gc.nameDB.GetName ("Player4", "Interface");
                    }
                }
            }

            // The indicator stays up for displayTime seconds of scaled game time.
            yield return new WaitForSeconds (displayTime);

            // In co-op or four-player mode the indicator stays visible if the player is
            // teleporting when the wait ends. In single player it is always hidden.
            if ((!gc.coopMode && !gc.fourPlayerMode) || (gc.coopMode && !teleporting) || (gc.fourPlayerMode && !teleporting)) {
                playerIndicator.GetComponent<CanvasGroup> ().alpha = 0;
                playerIndicator.animator.enabled = false;
            }
        }
    }

    /// <summary>
    /// Runs the base class action, then sends the action name to the matching agentInteractions or
    /// agentSecurityBeams method. Most handlers get this agent as target and causerAgent as the
    /// agent acting.
    /// </summary>
    public override void ObjectAction (string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject) {
        // The base call runs before the noMoreObjectActions check, so it happens even when the
        // switch below is suppressed.
        base.ObjectAction (myAction, extraString, extraFloat, causerAgent, extraObject);

        // An unknown action name does nothing here beyond the base call.
        if (!noMoreObjectActions) {
            switch (myAction) {
                case "AlignWithMe":
                    agentInteractions.AlignWithMe (this, causerAgent);
                    break;
                case "AlignWithMeAndFriends":
                    agentInteractions.AlignWithMeAndFriends (this, causerAgent);
                    break;
                case "FollowMe":
                    agentInteractions.FollowMe (this, causerAgent);
                    break;
                case "AllFollow":
                    agentInteractions.AllFollow (this, causerAgent);
                    break;
                case "BorrowMoney":
                    agentInteractions.BorrowMoney (this, causerAgent);
                    break;
                case "PayBackDebt":
                    agentInteractions.PayBackDebt (this, causerAgent);
                    break;
                case "GiveMeQuestItem":
                    agentInteractions.GiveMeQuestItem (this, causerAgent);
                    break;
                case "GiveMeKeyAndSafeCombination":
                    agentInteractions.GiveMeKeyAndSafeCombination (this, causerAgent);
                    break;
                case "GiveMeKey":
                    agentInteractions.GiveMeKey (this, causerAgent);
                    break;
                case "GiveMeSafeCombination":
                    agentInteractions.GiveMeSafeCombination (this, causerAgent);
                    break;
                case "BuyKeyAndSafeCombination":
                    agentInteractions.BuyKeyAndSafeCombination (this, causerAgent);
                    break;
                case "BuyKey":
                    agentInteractions.BuyKey (this, causerAgent);
                    break;
                case "BuySafeCombination":
                    agentInteractions.BuySafeCombination (this, causerAgent);
                    break;
                case "SuccessfulBribe":
                    agentInteractions.SuccessfulBribe (this, causerAgent);
                    break;
                case "BribeQuestMoney":
                    agentInteractions.BribeQuestMoney (this, causerAgent);
                    break;
                case "MugMoney":
                    agentInteractions.MugMoney (this, causerAgent);
                    break;
                case "ElectionBribe":
                    agentInteractions.ElectionBribe (this, causerAgent);
                    break;
                case "MugSlave":
                    agentInteractions.MugSlave (this, causerAgent);
                    break;
                case "BribeCops":
                    agentInteractions.BribeCops (this, causerAgent);
                    break;
                case "BecomeUpperCruster":
                    agentInteractions.BecomeUpperCruster (this, causerAgent);
                    break;
                case "Threaten":
                    agentInteractions.Threaten (this, causerAgent);
                    break;
                case "ThreatenLeaveTown":
                    agentInteractions.ThreatenLeaveTown (this, causerAgent);
                    break;
                case "AskLeaveTown":
                    agentInteractions.AskLeaveTown (this, causerAgent);
                    break;
                case "AskMayorHat":
                    agentInteractions.AskMayorHat (this, causerAgent);
                    break;
                case "AssistMe":
                    agentInteractions.AssistMe (this, causerAgent);
                    break;
                case "SignUpToFight":
                    agentInteractions.SignUpToFight (this, causerAgent);
                    break;
                case "PayOutFight":
                    agentInteractions.PayOutFight (this, causerAgent);
                    break;
                case "PayOutFightClient":
                    agentInteractions.PayOutFightClient (this, causerAgent);
                    break;
                case "HireAsProtection":
                    agentInteractions.HireAsProtection (this, causerAgent);
                    break;
                case "HireUnofficially":
                    agentInteractions.HireUnofficially (this, causerAgent);
                    break;
                case "GetSlave":
                    agentInteractions.GetSlave (this, causerAgent);
                    break;
                case "YoureFree":
                    agentInteractions.YoureFree (this, causerAgent);
                    break;
                case "YouCanGo":
                    agentInteractions.YouCanGo (this, causerAgent);
                    break;
                case "OfferDrink":
                    // The extra string is passed through as the drink argument.
                    agentInteractions.OfferDrink (this, extraString, causerAgent);
                    break;
                case "BribeQuestItem":
                    agentInteractions.BribeQuestItem (this, causerAgent);
                    break;
                case "MugItem":
                    agentInteractions.MugItem (this, causerAgent);
                    break;
                case "UseHypnotizer":
                    agentInteractions.UseHypnotizer (this, causerAgent);
                    break;
                case "UseHypnotizer2":
                    agentInteractions.UseHypnotizer2 (this, causerAgent);
                    break;
                case "UseHaterator":
                    agentInteractions.UseHaterator (this, causerAgent);
                    break;
                case "UseAmmoStealer":
                    agentInteractions.UseAmmoStealer (this, causerAgent);
                    break;
                case "UseAmmoStealer2":
                    agentInteractions.UseAmmoStealer2 (this, causerAgent, extraFloat);
                    break;
                // Arrest and enslave actions act on this agent alone and ignore causerAgent.
                case "ArrestAgent":
                    agentInteractions.ArrestAgent (this);
                    break;
                case "CancelArrest":
                    agentInteractions.CancelArrest (this);
                    break;
                case "EnslaveAgent":
                    agentInteractions.EnslaveAgent (this);
                    break;
                case "CancelEnslave":
                    agentInteractions.CancelEnslave (this);
                    break;
                case "FinishedRemovingSlaveHelmet":
                    agentInteractions.FinishedRemovingSlaveHelmet (this, causerAgent);
                    break;
                case "FinishedHackingSlave":
                    agentInteractions.FinishedHackingSlave (this, causerAgent);
                    break;
                case "TieSlaveHelmetToRemote":
                    agentInteractions.TieSlaveHelmetToRemote (this, causerAgent, extraFloat);
                    break;
                case "PlayBadMusic":
                    agentInteractions.PlayBadMusic (this, causerAgent);
                    break;
                case "PlayMayorEvidence":
                    agentInteractions.PlayMayorEvidence (this, causerAgent);
                    break;
                case "LaptopHack":
                    agentInteractions.LaptopHack (this, causerAgent);
                    break;
                case "HackingToolHack":
                    agentInteractions.HackingToolHack (this, causerAgent);
                    break;
                case "RemoveSlaveHelmetHack":
                    agentInteractions.RemoveSlaveHelmetHack (this, causerAgent);
                    break;
                case "BlowUpHelmet":
                    agentInteractions.BlowUpHelmet (this, causerAgent);
                    break;
                case "FinishedHackingKillerRobot":
                    agentInteractions.FinishedHackingKillerRobot (this, causerAgent);
                    break;
                case "TamperRobotAim":
                    agentInteractions.TamperRobotAim (this, causerAgent);
                    break;
                case "RobotEnrage":
                    agentInteractions.RobotEnrage (this, causerAgent);
                    break;
                case "AdministerTreatment":
                    agentInteractions.AdministerTreatment (this, causerAgent);
                    break;
                case "MugDrugsAlcohol":
                    agentInteractions.MugDrugsAlcohol (this, causerAgent);
                    break;
                case "MugWeapons":
                    agentInteractions.MugWeapons (this, causerAgent);
                    break;
                case "MugID":
                    agentInteractions.MugID (this, causerAgent);
                    break;
                // The three security beam actions go to the agentSecurityBeams component instead
                // of agentInteractions.
                case "SecurityBeamSpawnParticles":
                    agentSecurityBeams.SpawnParticles (false);
                    break;
                case "SecurityBeamRemoveParticles":
                    agentSecurityBeams.RemoveParticles (true, false);
                    break;
                case "SecurityBeamRemoveThenSpawnParticles":
                    agentSecurityBeams.RemoveThenSpawnParticles (extraString);
                    break;
                case "FundResearch":
                    agentInteractions.FundResearch (this, causerAgent);
                    break;
                case "PutMoneyTowardHome":
                    agentInteractions.PutMoneyTowardHome (this, causerAgent);
                    break;
                case "PromoteMeToSupercop":
                    agentInteractions.PromoteMeToSupercop (this, causerAgent);
                    break;
                case "CureAddiction":
                    agentInteractions.CureAddiction (this, causerAgent);
                    break;
                case "ChallengeToFight":
                    agentInteractions.ChallengeToFight (this, causerAgent);
                    break;
                case "GiveMeMayorBadge":
                    agentInteractions.GiveMeMayorBadge (this, causerAgent);
                    break;
                case "BribeMayorBadgeMoney":
                    agentInteractions.BribeMayorBadgeMoney (this, causerAgent);
                    break;
                case "ThreatenMayorBadge":
                    agentInteractions.ThreatenMayorBadge (this, causerAgent);
                    break;
                case "BribeMayorBadge":
                    agentInteractions.BribeMayorBadge (this, causerAgent);
                    break;
                case "ThreatenMayor":
                    agentInteractions.ThreatenMayor (this, causerAgent);
                    break;
                case "RunForOffice":
                    // extraFloat is cast to int, which truncates toward zero: 2.9 becomes 2.
                    agentInteractions.RunForOffice (this, causerAgent, (int)extraFloat);
                    break;
                case "GetElectionResults":
                    agentInteractions.GetElectionResults (this, causerAgent);
                    break;
                case "LockpickDoor":
                    agentInteractions.LockpickDoor (this, causerAgent, extraObject);
                    break;
                case "HackSomething":
                    agentInteractions.HackSomething (this, causerAgent, extraObject);
                    break;
                case "OfferOfficeDrone":
                    agentInteractions.OfferOfficeDrone (this, causerAgent);
                    break;
                case "BribeMayorElevator":
                    agentInteractions.BribeMayorElevator (this, causerAgent);
                    break;
                case "MayorGiveHat":
                    agentInteractions.MayorGiveHat (this, causerAgent);
                    break;
                default:
                    break;
            }
        }
        // The flag is cleared after every call, so setting it suppresses the switch for only one
        // ObjectAction call.
        this.noMoreObjectActions = false;
    }

    /// <summary>
    /// The shorter overloads default the angle to 0 and doParent to true.
    /// </summary>
    public GameObject SpawnParticleEffect (string effectType, Vector3 particlePosition) {
        return SpawnParticleEffect (effectType, particlePosition, 0f, true);
    }

    public GameObject SpawnParticleEffect (string effectType, Vector3 particlePosition, float myAngle) {
        return SpawnParticleEffect (effectType, particlePosition, myAngle, true);
    }

    public GameObject SpawnParticleEffect (string effectType, Vector3 particlePosition, bool doParent) {
        return SpawnParticleEffect (effectType, particlePosition, 0f, doParent);
    }

    /// <summary>
    /// Spawns the effect locally and returns it. In multiplayer it also forwards the request
    /// through objectMultPlayfield, the only place doParent is used.
    /// </summary>
    public GameObject SpawnParticleEffect (string effectType, Vector3 particlePosition, float myAngle, bool doParent) {
        GameObject newParticleEffect = null;
        // May return null if the spawner returns null; the multiplayer forward still runs either
        // way.
        newParticleEffect = gc.spawnerMain.SpawnParticleEffect (effectType, particlePosition, myAngle);

        if (gc.multiplayerMode) {
            objectMultPlayfield.SpawnParticleEffect (effectType, particlePosition, myAngle, doParent, this);
        }
        return newParticleEffect;
    }

    /// <summary>
    /// Defaults to a delayed teleport that brings no one else.
    /// </summary>
    public void Teleport (Vector3 pos) {
        Teleport (pos, false, false);
    }

    /// <summary>
    /// Moves this agent to pos, either at once or through the Teleport2 coroutine. On the server it
    /// can also bring nearby employees along. A call made while teleporting is already true is
    /// ignored completely.
    /// </summary>
    public void Teleport (Vector3 pos, bool bringOthers, bool immediate) {
        if (!teleporting) {
            // Immediate path: spawn particles at the old position, move, stop motion, charging and
            // biting, then spawn particles at the new position.
            if (immediate) {
                if (!toiletTeleporting)
                    gc.audioHandler.Play (this, "Spawn");
                // Taken from tr.position before it is overwritten, so this effect appears where
                // the agent left.
                gc.spawnerMain.SpawnParticleEffect ("Spawn", tr.position, 0);
                tr.position = pos;
                rb.velocity = Vector2.zero;
                movement.StopChargingForward ();
                SetBitingAgent (null);
                // The second sound and effect come after the move, at the destination. Unlike the
                // first sound, this one is not skipped when toiletTeleporting is set.
                gc.audioHandler.Play (this, "Spawn");
                gc.spawnerMain.SpawnParticleEffect ("Spawn", tr.position, 0);
                gc.tileInfo.DirtyWalls ();
                mainGUI.invInterface.HideTarget ();
                // Keyboard players have a dragged item put back; other controller types have the
                // thrown-item display hidden instead.
                if (controllerType == "Keyboard") {
                    mainGUI.invInterface.PutDraggedItemBack ();
                } else {
                    mainGUI.invInterface.HideThrownItem ();
                }
            } else {
                // A local player's GUI, target and dragged item are hidden before the delayed
                // teleport begins.
                if (isPlayer > 0 && localPlayer) {
                    mainGUI.HideEverything ();
                    mainGUI.invInterface.HideTarget ();
                    worldSpaceGUI.HideEverything ();
                    mainGUI.invInterface.HideDraggedItem ();
                }

                if (gc.multiplayerMode) {
                    // The delayed teleport goes ahead for the local player, or, on the server, for
                    // non-player agents. A remote player's copy does not start it.
                    if (!((isPlayer > 0 || !gc.serverPlayer) && !localPlayer)) {
                        objectMult.Teleport (pos, bringOthers);
                        StartCoroutine (Teleport2 (pos));
                    }
                } else {
                    StartCoroutine (Teleport2 (pos));
                }
            }

            // Only the server brings others. It does this after the agent's own teleport has been
            // handled above.
            if (bringOthers && gc.serverPlayer) {
                for (int loop = 0; loop < gc.agentList.Count; loop++) {
                    Agent someAgent = gc.agentList[loop];
                    // Considers living agents other than this one within 6 units of this agent's
                    // tr.position at this point.
                    if (Vector2.Distance (tr.position, someAgent.tr.position) < 6 && !someAgent.dead && someAgent != this) {
                        bool teleport = false;
                        // Only agents employed by this one are brought along.
                        if (someAgent.employer == this) {
                            teleport = true;
                            // An employee busy with a job (goal DoJob and a non-zero jobCode)
                            // stays behind.
                            if (someAgent.mostRecentGoalCode == goalType.DoJob && someAgent.jobCode != 0)
                                teleport = false;
                        }

                        // Each employee gets its own delayed teleport to a free spot between 0.32
                        // and 1.28 units from pos, with bringOthers false so no one brings anyone
                        // further.
                        if (teleport)
                            someAgent.Teleport ((Vector3)gc.tileInfo.FindLocationNearLocation (pos, (Agent)null, .32f, 1.28f, true, true),
                                false, false);
                    }
                }
            }
        }
    }
}
