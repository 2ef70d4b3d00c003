/*
 * Turns networked events into chat lines, speech and tile changes for the agent this object
 * belongs to. An announcement starts at SendChatAnnouncement. On the server it goes straight out
 * as a ClientRpc. On a client it goes through a Command, which drops some message keys and
 * rebroadcasts the rest. Each receiving client builds a rich-text line from the key, two string
 * arguments and an int, using gc.nameDB, and appends it to gc.chatLog. Some cases also change
 * shared state on gc, such as challenges, seed, PVP flag, elevator level and the local player's
 * pauseEndLevelCountdowns list, which a five-second coroutine later trims.
 */
using System.Collections;
using UnityEngine.Networking;
using UnityEngine;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Runs on every client. It marks three vertically stacked tiles as destroyed windows: the
    /// given one plus the ones at posY + 1 and posY - 1. Callers must pass a posY with a row on
    /// both sides inside tileArray, or the array access throws.
    /// </summary>
    [ClientRpc]
    public void RpcDestroyWindow(int posX, int posY)
    {
        gc.tileInfo.tileArray[posX, posY].destroyedWindow = true;
        gc.tileInfo.tileArray[posX, posY + 1].destroyedWindow = true;
        gc.tileInfo.tileArray[posX, posY - 1].destroyedWindow = true;
    }

    /// <summary>
    /// Public entry point so other classes can fire the Rpc. The call only sends to clients when
    /// made on the server.
    /// </summary>
    public void CallRpcDestroyWindow(int posX, int posY)
    {
        RpcDestroyWindow(posX, posY);
    }

    /// <summary>
    /// Maps a player color number to a rich-text color name: 1 cyan, 2 lime, 3 magenta, 4 orange.
    /// Any other number falls through the switch and returns the empty string.
    /// </summary>
    public string GetChatPlayerColor(int myPlayerColor)
    {
        string myReturn = string.Empty;

        switch (myPlayerColor)
        {
            case 1:
                myReturn = "cyan";
                break;
            case 2:
                myReturn = "lime";
                break;
            case 3:
                myReturn = "magenta";
                break;
            case 4:
                myReturn = "orange";
                break;
        }

        return myReturn;
    }

    /// <summary>
    /// Replays a speech line on clients' copies of this agent. The host returns early, so on the
    /// host only the original local Say call shows the line.
    /// </summary>
    [ClientRpc]
    public void RpcSay(string myDialogue, bool importantText)
    {
        if (gc.serverPlayer == true)
        {
            return;
        }

        agent.Say(myDialogue, importantText);
    }

    public void CallRpcSay(string myDialogue, bool importantText)
    {
        RpcSay(myDialogue, importantText);
    }

    [ClientRpc]
    public void RpcSayDialogue(string type, bool importantText, NetworkInstanceId myNetID)
    {
        if (gc.serverPlayer == true)
        {
            return;
        }

        // Also skipped on the client whose own player agent has the given net id. The line
        // therefore appears on every other client, but not on the host or on that player's client.
        if (myNetID == gc.playerAgent.objectNetID)
        {
            return;
        }

        agent.SayDialogue(type, importantText, myNetID);
    }

    public void CallRpcSayDialogue(string type, bool importantText, NetworkInstanceId myNetID)
    {
        RpcSayDialogue(type, importantText, myNetID);
    }

    /// <summary>
    /// Runs on the server. It resolves agentNetID to a live object and makes that object's Agent
    /// speak. This object's agent.objectNetID is passed as the third argument, not the looked-up
    /// id. If the object or its Agent component is missing, the command ends with no output.
    /// </summary>
    [Command]
    public void CmdSayDialogue(string type, bool importantText, NetworkInstanceId agentNetID)
    {
        var localAgent = NetworkServer.FindLocalObject(agentNetID);

        if (localAgent == null)
        {
            return;
        }

        var script = localAgent.GetComponent<Agent>();

        if (script == null)
        {
            return;
        }

        script.SayDialogue(type, importantText, agent.objectNetID);
    }

    public void CallCmdSayDialogue(string type, bool importantText, NetworkInstanceId agentNetID)
    {
        CmdSayDialogue(type, importantText, agentNetID);
    }

    /// <summary>
    /// Convenience overload. It sends with the numeric argument set to 0, which the death and
    /// knockout cases read as an Interface name lookup.
    /// </summary>
    public void SendChatAnnouncement(string myMessage, string myMessage2 = "", string myMessage3 = "")
    {
        SendChatAnnouncement(myMessage, myMessage2, myMessage3, 0);
    }

    public void SendChatAnnouncement(string myMessage, string myMessage2, string myMessage3, int myMessage4)
    {
        // Single-player games never produce announcements.
        if (gc.multiplayerMode == false)
        {
            return;
        }

        // The host broadcasts directly. A client must ask the server through the Command, because
        // only the server can invoke a ClientRpc.
        if (gc.serverPlayer)
        {
            RpcSendChatAnnouncement(myMessage, myMessage2, myMessage3, myMessage4);
        }
        else
        {
            CmdSendChatAnnouncement(myMessage, myMessage2, myMessage3, myMessage4);
        }
    }

    [Command]
    public void CmdSendChatAnnouncement(string myMessage, string myMessage2, string myMessage3, int myMessage4)
    {
        // Keys in this list are dropped when a client sends them. They reach the chat only when
        // the host calls SendChatAnnouncement, which takes the direct Rpc branch. These keys cover
        // leaving, kicks, bans, PVP, challenges and seed.
        switch (myMessage)
        {
            case "LeftGame":
            case "KickedPlayer2":
            case "BannedPlayer2":
            case "ChangedPVPMode":
            case "AddedChallenge":
            case "RemovedChallenge":
            case "ClearedAllChallenges":
            case "AddedSeed":
            case "RemovedSeed":
                return;
        }

        RpcSendChatAnnouncement(myMessage, myMessage2, myMessage3, myMessage4);
    }

    [ClientRpc]
    public void RpcSendChatAnnouncement(string myMessage, string myMessage2, string myMessage3, int myMessage4)
    {
        // The chat UI may not exist yet, for example while a level is loading. The announcement is
        // then only written to the debug log. Nothing is queued, so the message is not shown
        // later.
        if (gc.chatLog.scrollBar == null || gc.chatLog.scrollBarGo == null)
        {
            Debug.Log("Too Early to send Chat Message " + myMessage);
            return;
        }

        bool updateChat = true;
        // updateChat is passed to AddChatlogText. It is false only when the scrollbar object is
        // active and its value is not zero. In every other case, including a hidden scrollbar, it
        // stays true.
        if (gc.chatLog.scrollBar.value != 0 && gc.chatLog.scrollBarGo.activeSelf == true)
        {
            updateChat = false;
        }

        // By default the sender's name is colored by this agent's color. For leave, kick, ban and
        // revive messages, myMessage3 carries the other player's color number as a decimal string.
        // For example, "3" gives magenta. int.Parse throws on any text that is not a number.
        string colorName = GetChatPlayerColor(agent.playerColor);

        if (myMessage == "LeftGame" || myMessage == "KickedPlayer2" || myMessage == "BannedPlayer2")
        {
            colorName = GetChatPlayerColor(int.Parse(myMessage3));
        }
        else if (myMessage == "RevivedAgent")
        {
            colorName = GetChatPlayerColor(int.Parse(myMessage3));
        }

        string myFinalMessage = string.Empty;
        // Each case builds a Unity rich-text line, usually the colored player id followed by a
        // yellow localized phrase and white details. The localized phrases come from nameDB
        // "Interface" keys prefixed with MultMsg_.
        switch (myMessage)
        {
            case "DiedAgent":
                string killerName;
                // myMessage4 picks the nameDB category for the killer key in myMessage3. 0 means
                // Interface, 1 means Item, and any other value means Object. For example,
                // myMessage4 = 2 looks myMessage3 up as an Object name.
                if (myMessage4 == 0)
                {
                    killerName = gc.nameDB.GetName(myMessage3, "Interface");
                }
                else if (myMessage4 == 1)
                {
                    killerName = gc.nameDB.GetName(myMessage3, "Item");
                }
                else
                {
                    killerName = gc.nameDB.GetName(myMessage3, "Object");
                }

                // myMessage2 is the victim's agent key and is looked up in the "Agent" category.
                // The result reads as: player id, phrase, victim, second phrase, killer.
                myFinalMessage = "<color=" + colorName + ">"
                + agent.playerUniqueID
                + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_DiedAgent", "Interface") + "</color><color=white> "
                + gc.nameDB.GetName(myMessage2, "Agent") + "</color><color=yellow> " + gc.nameDB.GetName("MultMsg_DiedAgent2", "Interface") + " </color><color=white>" + killerName + "</color>";

                // The announcement sound plays on every client except the one whose own player
                // agent is this agent.
                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;
            case "DiedPlayer":
                if (myMessage4 == 0)
                {
                    killerName = gc.nameDB.GetName(myMessage3, "Interface");
                }
                else if (myMessage4 == 1)
                {
                    killerName = gc.nameDB.GetName(myMessage3, "Item");
                }
                else
                {
                    killerName = gc.nameDB.GetName(myMessage3, "Object");
                }

                // Same layout as DiedAgent, except myMessage2 is inserted as literal text rather
                // than looked up, so it carries the dead player's display name.
                myFinalMessage = "<color=" + colorName + ">"
                + agent.playerUniqueID
                + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_DiedPlayer", "Interface") + "</color><color=white> "
                + myMessage2 + "</color><color=yellow> " + gc.nameDB.GetName("MultMsg_DiedPlayer2", "Interface") + " </color><color=white>" + killerName + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;
            case "DiedOther":
                // Here the killer key is in myMessage2, not myMessage3, and myMessage3 is unused.
                // The line names only this player and the cause.
                if (myMessage4 == 0)
                {
                    killerName = gc.nameDB.GetName(myMessage2, "Interface");
                }
                else if (myMessage4 == 1)
                {
                    killerName = gc.nameDB.GetName(myMessage2, "Item");
                }
                else
                {
                    killerName = gc.nameDB.GetName(myMessage2, "Object");
                }
                myFinalMessage = "<color=" + colorName + ">"
                + agent.playerUniqueID + " </color><color=yellow>"
                + gc.nameDB.GetName("MultMsg_DiedOther", "Interface") + "</color><color=white> " + killerName + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;
            case "DiedSelf":
                // Same argument layout as DiedOther: the cause key is in myMessage2 and myMessage4
                // picks its category.
                if (myMessage4 == 0)
                {
                    killerName = gc.nameDB.GetName(myMessage2, "Interface");
                }
                else if (myMessage4 == 1)
                {
                    killerName = gc.nameDB.GetName(myMessage2, "Item");
                }
                else
                {
                    killerName = gc.nameDB.GetName(myMessage2, "Object");
                }
                myFinalMessage = "<color=" + colorName + ">"
                + agent.playerUniqueID + " </color><color=yellow>"
                + gc.nameDB.GetName("MultMsg_DiedSelf", "Interface") + "</color><color=white> " + killerName + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;

            case "KnockedOutAgent":
                // The four knockout cases mirror the four death cases argument for argument. Only
                // the MultMsg_ phrase keys differ.
                if (myMessage4 == 0)
                {
                    killerName = gc.nameDB.GetName(myMessage3, "Interface");
                }
                else if (myMessage4 == 1)
                {
                    killerName = gc.nameDB.GetName(myMessage3, "Item");
                }
                else
                {
                    killerName = gc.nameDB.GetName(myMessage3, "Object");
                }
                myFinalMessage = "<color=" + colorName + ">"
                + agent.playerUniqueID + " </color><color=yellow>"
                + gc.nameDB.GetName("MultMsg_KnockedOutAgent", "Interface") + "</color><color=white> "
                + gc.nameDB.GetName(myMessage2, "Agent") + "</color><color=yellow> " + gc.nameDB.GetName("MultMsg_KnockedOutAgent2", "Interface") + " </color><color=white>" + killerName + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;
            case "KnockedOutPlayer":
                if (myMessage4 == 0)
                {
                    killerName = gc.nameDB.GetName(myMessage3, "Interface");
                }
                else if (myMessage4 == 1)
                {
                    killerName = gc.nameDB.GetName(myMessage3, "Item");
                }
                else
                {
                    killerName = gc.nameDB.GetName(myMessage3, "Object");
                }

                // As with DiedPlayer, myMessage2 is a raw player name here.
                myFinalMessage = "<color=" + colorName + ">"
                + agent.playerUniqueID + " </color><color=yellow>"
                + gc.nameDB.GetName("MultMsg_KnockedOutPlayer", "Interface") + "</color><color=white> "
                + myMessage2 + "</color><color=yellow> " + gc.nameDB.GetName("MultMsg_KnockedOutPlayer2", "Interface") + " </color><color=white>" + killerName + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;
            case "KnockedOutOther":
                if (myMessage4 == 0)
                {
                    // The cause key is in myMessage2, as in DiedOther.
                    killerName = gc.nameDB.GetName(myMessage2, "Interface");
                }
                else if (myMessage4 == 1)
                {
                    killerName = gc.nameDB.GetName(myMessage2, "Item");
                }
                else
                {
                    killerName = gc.nameDB.GetName(myMessage2, "Object");
                }

                myFinalMessage = "<color=" + colorName + ">"
                + agent.playerUniqueID + " </color><color=yellow>"
                + gc.nameDB.GetName("MultMsg_KnockedOutOther", "Interface") + "</color><color=white> " + killerName + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;
            case "KnockedOutSelf":
                if (myMessage4 == 0)
                {
                    // The cause key is in myMessage2, as in DiedSelf.
                    killerName = gc.nameDB.GetName(myMessage2, "Interface");
                }
                else if (myMessage4 == 1)
                {
                    killerName = gc.nameDB.GetName(myMessage2, "Item");
                }
                else
                {
                    killerName = gc.nameDB.GetName(myMessage2, "Object");
                }

                myFinalMessage = "<color=" + colorName + ">"
                + agent.playerUniqueID + " </color><color=yellow>"
                + gc.nameDB.GetName("MultMsg_KnockedOutSelf", "Interface") + "</color><color=white> " + killerName + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;

            case "Suicided":
                // No player name, colors or sound. Only a yellow starred phrase is shown.
                myFinalMessage = "<color=yellow>* " + gc.nameDB.GetName("MultMsg_Suicided", "Interface") + "</color>";
                break;
            case "RevivedAgent":
                // myMessage2 is the reviver's name, colored by the color number in myMessage3
                // (parsed above). This agent's player id comes last as the one revived.
                myFinalMessage = "<color=" + colorName + ">" + myMessage2
                + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_RevivedAgent", "Interface") + "</color><color=white> "
                + agent.playerUniqueID + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;

            case "AcceptedQuest":
                // myMessage2 is a quest key looked up in the Interface category and shown in
                // quotes.
                myFinalMessage = "<color=" + colorName + ">"
                + agent.playerUniqueID + " </color><color=yellow>"
                + gc.nameDB.GetName("MultMsg_AcceptedQuest", "Interface") + "</color><color=white> \""
                + gc.nameDB.GetName(myMessage2, "Interface") + "\"</color>";
                break;
            case "CompletedQuest":
                // The reward item key is in myMessage3. The "Nugget" reward uses the phrase key
                // ending in Everyone, while any other item uses the plain one.
                if (gc.multiplayerMode == true && myMessage3 == "Nugget")
                {
                    myFinalMessage = "<color=" + colorName + ">"
                    + agent.playerUniqueID + " </color><color=yellow>"
                    + gc.nameDB.GetName("MultMsg_CompletedQuest", "Interface") + "</color><color=white> \"" + gc.nameDB.GetName(myMessage2, "Interface")
                    + "\"</color><color=yellow> " + gc.nameDB.GetName("MultMsg_CompletedQuest2Everyone", "Interface") + " </color><color=white>" + gc.nameDB.GetName(myMessage3, "Item") + "</color>";

                    // myMessage4 is a count that is shown only when above 1. For example, 3
                    // appends " (3)", while 0 or 1 appends nothing.
                    if (myMessage4 > 1)
                    {
                        myFinalMessage = myFinalMessage + " (" + myMessage4 + ")";
                    }
                }
                else
                {
                    myFinalMessage = "<color=" + colorName + ">"
                    + agent.playerUniqueID + " </color><color=yellow>"
                    + gc.nameDB.GetName("MultMsg_CompletedQuest", "Interface") + "</color><color=white> \"" + gc.nameDB.GetName(myMessage2, "Interface")
                    + "\"</color><color=yellow> " + gc.nameDB.GetName("MultMsg_CompletedQuest2", "Interface") + " </color><color=white>" + gc.nameDB.GetName(myMessage3, "Item") + "</color>";

                    if (myMessage4 > 1)
                    {
                        myFinalMessage = myFinalMessage + " (" + myMessage4 + ")";
                    }
                }
                break;
            case "FailedQuest":
                // Shows no player. It prints the quest name from myMessage2, a dash, and a reason
                // key from myMessage3, both from Interface.
                myFinalMessage = "<color=yellow>" + gc.nameDB.GetName("MultMsg_FailedQuest", "Interface") + "</color><color=white> \""
                + gc.nameDB.GetName(myMessage2, "Interface") + "\" - "
                + gc.nameDB.GetName(myMessage3, "Interface") + "</color>";
                break;
            case "AllQuestsComplete":
                myFinalMessage = "<color=yellow>" + "* " + gc.nameDB.GetName("MultMsg_AllQuestsComplete", "Interface") + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;

            case "JoinedGame":
                myFinalMessage = "<color=" + colorName + ">" + myMessage2
                + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_JoinedGame", "Interface") + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;

            case "JoinedLevel":
                myFinalMessage = "<color=" + colorName + ">" + myMessage2
                + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_JoinedLevel", "Interface") + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;

            // myMessage2 is the leaving player's name, colored by the color number in myMessage3.
            case "LeftGame":
                myFinalMessage = "<color=" + colorName + ">" + myMessage2
                + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_LeftGame", "Interface") + "</color>";

                // Unlike most cases, the sound plays on every client, including the sender's.
                gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");

                // When the color number matches the local player, this client treats itself as the
                // one that left. It returns to the main menu with "Disconnected", unless a game
                // restart is in progress.
                if (gc.playerAgent.playerColor == int.Parse(myMessage3))
                {
                    Debug.Log("Disconnected, but not really?");

                    if (gc.loadLevel.restartingGame == false)
                    {
                        gc.loadLevel.QuitToMainMenu("Disconnected");
                    }
                }
                break;
            case "SelectedCharacter":
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_SelectedCharacter", "Interface") + "</color><color=white> \"" + gc.nameDB.GetName(myMessage2, "Agent") + "\"</color>";

                // When the looked-up agent name contains "E_", the line is rebuilt with the raw
                // myMessage2 text instead.
                if (myFinalMessage.Contains("E_"))
                {
                    myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_SelectedCharacter", "Interface") + "</color><color=white> \"" + myMessage2 + "\"</color>";
                }

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;

            case "DeselectedCharacter":
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_DeselectedCharacter", "Interface") + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }

                // Only the host resets the custom character's exceededPoints flag and starts
                // ExceedCheckLate. The null check covers agents with no custom character data.
                if (gc.serverPlayer == true)
                {
                    if (agent.customCharacterData != null)
                    {
                        agent.customCharacterData.exceededPoints = false;
                    }

                    StartCoroutine(ExceedCheckLate());
                }
                break;

            case "WantsToGo":
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_WantsToGo", "Interface") + "</color>";

                // An empty myMessage2 means no floor was chosen. The line then carries no suffix
                // and the elevator level is not touched.
                if (myMessage2 != string.Empty)
                {
                    // The floor label is looked up as myMessage2 with "Name" appended. For
                    // example, "Floor2" is looked up as "Floor2Name".
                    myFinalMessage = myFinalMessage + " (" + gc.nameDB.GetName(myMessage2 + "Name", "Interface") + ")";

                    //also set the server to go to the selected floor
                    if (gc.serverPlayer)
                    {
                        // Only the host stores the target level in sessionDataBig.elevatorLevel.
                        // With the QuickGame challenge, floors 1 to 5 map to levels 1, 3, 5, 7 and
                        // 9. Without it, they map to 1, 4, 7, 10 and 13. For example, Floor3
                        // without QuickGame gives 7. Any other value leaves the level unchanged.
                        bool quickGame = gc.challenges.Contains("QuickGame");

                        switch (myMessage2)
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
                        }
                    }
                }

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;
            case "NeedsMoreTime":
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_NeedsMoreTime", "Interface") + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;

            case "FinishedLevel":
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_FinishedLevel", "Interface") + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;

            case "LevelUp":
                // myMessage2 is appended as literal text after the level-up phrase.
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>"
                + gc.nameDB.GetName("MultMsg_LevelUp", "Interface") + "</color><color=white> " + myMessage2 + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;

            case "ReadyForNextLevel":
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_ReadyForNextLevel", "Interface") + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;
            case "ChoseTrait":
                // myMessage2 is a trait key looked up in the StatusEffect category.
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_ChoseTrait", "Interface")
                + "</color><color=white> \"" + gc.nameDB.GetName(myMessage2, "StatusEffect") + "\" </color><color=yellow>" + gc.nameDB.GetName("MultMsg_ChoseTrait2", "Interface") + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                // A chosen trait ends that player's wait. The coroutine removes this agent from
                // the local player's pause list five seconds later.
                StartCoroutine(DoPauseLevelEndCountdowns());
                break;

            case "KickedPlayer":
                // The kicked player's own client leaves with "Kicked" and builds no line.
                // myFinalMessage then stays empty and is still passed to AddChatlogText below.
                if (agent == gc.playerAgent)
                {
                    gc.loadLevel.QuitToMainMenu("Kicked");
                }
                else
                {
                    myFinalMessage = "<color=" + colorName + ">"
                    + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_KickedPlayer", "Interface") + "</color>";

                    if (agent != gc.playerAgent)
                    {
                        gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                    }
                }
                break;

            case "KickedPlayer2":
                // This variant names the kicked player through myMessage2, colored by the color
                // number in myMessage3, instead of using this agent's id.
                myFinalMessage = "<color=" + colorName + ">" + myMessage2
                + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_KickedPlayer", "Interface") + "</color>";

                gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");

                // The local player quits with "Disconnected" only when its color matches
                // myMessage3 and no restart is in progress. That client still shows the line
                // first.
                if (gc.playerAgent.playerColor == int.Parse(myMessage3) && gc.loadLevel.restartingGame == false)
                {
                    gc.loadLevel.QuitToMainMenu("Disconnected");
                }
                break;

            case "BannedPlayer":
                // Same flow as KickedPlayer: the banned player's own client goes to the main menu
                // with "Banned", and every other client shows the line.
                if (agent == gc.playerAgent)
                {
                    gc.loadLevel.QuitToMainMenu("Banned");
                }
                else
                {
                    myFinalMessage = "<color=" + colorName + ">"
                    + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_BannedPlayer", "Interface") + "</color>";

                    if (agent != gc.playerAgent)
                    {
                        gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                    }
                }
                break;

            case "BannedPlayer2":
                // Mirrors KickedPlayer2, identifying the banned player by name and color number.
                myFinalMessage = "<color=" + colorName + ">" + myMessage2
                + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_BannedPlayer", "Interface") + "</color>";

                gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");

                if (gc.playerAgent.playerColor == int.Parse(myMessage3) && gc.loadLevel.restartingGame == false)
                {
                    gc.loadLevel.QuitToMainMenu("Disconnected");
                }
                break;

            case "ChangedPVPMode":
                myFinalMessage = "<color=yellow>* " + gc.nameDB.GetName("MultMsg_ChangedPVPMode", "Interface") + ": " + gc.nameDB.GetName(myMessage2, "Interface") + "</color>";

                // Only clients copy the mode into gc.pvp. "Off" disables it, and any other value
                // of myMessage2 enables it. The host's flag is left as it is.
                if (gc.serverPlayer == false)
                {
                    if (myMessage2 == "Off")
                    {
                        gc.pvp = false;
                    }
                    else
                    {
                        gc.pvp = true;
                    }
                }
                break;

            case "AddedChallenge":
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_AddedChallenge", "Interface") + "</color><color=white> \"" + gc.unlocks.GetChallengeName(myMessage2) + "\"</color>";

                // The guard makes a repeated add a no-op for the lists and menus, though the chat
                // line is still shown. The challenge is added to both the current and the original
                // list, and both are stored in the session data.
                if (gc.challenges.Contains(myMessage2) == false)
                {
                    gc.challenges.Add(myMessage2);
                    gc.originalChallenges.Add(myMessage2);
                    gc.sessionDataBig.challenges = gc.challenges;
                    gc.sessionDataBig.originalChallenges = gc.originalChallenges;
                    gc.SetDailyRunText();
                    gc.mainGUI.scrollingMenuScript.UpdateOtherVisibleMenus("Challenges");

                    // Only clients refresh the character-select super specials. Any exception from
                    // that refresh is swallowed so the announcement still reaches the chat.
                    if (myMessage2 == "SuperSpecialCharacters" && gc.serverPlayer == false)
                    {
                        try
                        {
                            gc.mainGUI.characterSelectScript.RefreshSuperSpecials();
                        }
                        catch { }
                    }
                }
                break;

            case "RemovedChallenge":
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_RemovedChallenge", "Interface") + "</color><color=white> \"" + gc.unlocks.GetChallengeName(myMessage2) + "\"</color>";
                // Removing a challenge that is not present changes nothing except the chat line.
                // Otherwise it undoes every step of AddedChallenge.
                if (gc.challenges.Contains(myMessage2) == true)
                {
                    gc.challenges.Remove(myMessage2);
                    gc.originalChallenges.Remove(myMessage2);
                    gc.sessionDataBig.challenges = gc.challenges;
                    gc.sessionDataBig.originalChallenges = gc.originalChallenges;
                    gc.SetDailyRunText();
                    gc.mainGUI.scrollingMenuScript.UpdateOtherVisibleMenus("Challenges");

                    if (myMessage2 == "SuperSpecialCharacters" && gc.serverPlayer == false)
                    {
                        try
                        {
                            gc.mainGUI.characterSelectScript.RefreshSuperSpecials();
                        }
                        catch
                        { }
                    }
                }
                break;
            case "ClearedAllChallenges":
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID
                + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_ClearedAllChallenges", "Interface") + "</color>";

                // Empties both challenge lists. Clients refresh the super specials even when that
                // challenge was not in the list.
                gc.challenges.Clear();
                gc.originalChallenges.Clear();
                gc.sessionDataBig.challenges = gc.challenges;
                gc.sessionDataBig.originalChallenges = gc.originalChallenges;
                gc.SetDailyRunText();
                gc.mainGUI.scrollingMenuScript.UpdateOtherVisibleMenus("Challenges");

                if (gc.serverPlayer == false)
                {
                    try
                    {
                        gc.mainGUI.characterSelectScript.RefreshSuperSpecials();
                    }
                    catch { }
                }
                break;
            case "AddedSeed":
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_AddedSeed", "Interface") + ": </color><color=white>" + myMessage2 + "</color>";
                // The seed text from myMessage2 is stored as the user-set seed in the session
                // data, and the daily run text is refreshed to show it.
                gc.sessionDataBig.userSetSeed = myMessage2;
                gc.SetDailyRunText();
                break;
            case "RemovedSeed":
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_RemovedSeed", "Interface") + "</color>";
                // Clearing the seed stores string.Empty and refreshes the same text.
                gc.sessionDataBig.userSetSeed = string.Empty;
                gc.SetDailyRunText();
                break;

            case "WaitingForTwitchVoteDisasters":
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_WaitingForTwitchVoteDisasters", "Interface") + "</color>";
                // The agent is added to the local player's pause list, not to this object's own
                // list, so each client tracks every waiting player in one place. ChoseTrait and
                // ChoseDisaster later remove it.
                gc.playerAgent.objectMult.pauseEndLevelCountdowns.Add(agent);
                break;
            case "WaitingForTwitchVoteTraits":
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_WaitingForTwitchVoteTraits", "Interface") + "</color>";
                gc.playerAgent.objectMult.pauseEndLevelCountdowns.Add(agent);
                break;
            case "ChoseDisaster":
                // myMessage2 is wrapped into a "LevelFeeling…_Name" Interface key. For example,
                // "X" is looked up as "LevelFeelingX_Name".
                myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_ChoseDisaster", "Interface")
                + "</color><color=white> \"" + gc.nameDB.GetName("LevelFeeling" + myMessage2 + "_Name", "Interface") + "\" </color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                // As with ChoseTrait, the agent is released from the pause list after five
                // seconds.
                StartCoroutine(DoPauseLevelEndCountdowns());
                break;

            case "WonGame":
                // myMessage2 supplies the winner's name, colored with this agent's color.
                myFinalMessage = "<color=" + colorName + ">" + myMessage2 + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_WonGame", "Interface") + "</color>";

                if (agent != gc.playerAgent)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
                }
                break;

            default:
                // Any unlisted key is shown as the localized "MultMsg_" + key in yellow, with a
                // trailing space. The other arguments are ignored.
                myFinalMessage = "<color=yellow>" + gc.nameDB.GetName("MultMsg_" + myMessage, "Interface") + "</color> ";
                break;
        }

        Debug.Log(myFinalMessage);

        // Runs for every case that returns normally. The line is appended even when myFinalMessage
        // is empty, as in the kicked or banned player's own branch.
        gc.chatLog.AddChatlogText(myFinalMessage, updateChat);
    }

    /// <summary>
    /// Delays the release so the end-of-level countdown stays paused for another five seconds after
    /// a choice. It runs as a coroutine on this object, so it stops if the object is deactivated or
    /// destroyed before the wait ends.
    /// </summary>
    IEnumerator DoPauseLevelEndCountdowns()
    {
        yield return new WaitForSeconds(5f);
        gc.playerAgent.objectMult.pauseEndLevelCountdowns.Remove(agent);
    }

    /// <summary>
    /// Shows a player-typed chat message. It prefixes this agent's colored player id, plays the
    /// chat sound on this client, and appends the line under the same scroll rule as announcements.
    /// Unlike the Rpc, there is no check that the chat UI exists yet.
    /// </summary>
    public void ShowChatMessage(string myMessage)
    {
        bool updateChat = true;
        if (gc.chatLog.scrollBar.value != 0 && gc.chatLog.scrollBarGo.activeSelf == true)
        {
            updateChat = false;
        }

        string colorName = GetChatPlayerColor(agent.playerColor);

        string myFinalMessage = "<color=" + colorName + ">" + agent.playerUniqueID + "</color> " + myMessage;

        gc.audioHandler.PlayMust(gc.playerAgent, "ChatMessage");

        gc.chatLog.AddChatlogText(myFinalMessage, updateChat);

        // The speech bubble is shown only outside the ending sequence and once the agent is ready
        // to enter the level. The chat log entry is added regardless.
        if (gc.ending.enabled == false && agent.oma.notReadyToEnterLevel == false)
        {
            agent.Say(myMessage);
        }
    }

    /// <summary>
    /// Adds the text to the chat log as given, with no player prefix and no speech bubble. It plays
    /// the same sound and follows the same scroll rule as ShowChatMessage.
    /// </summary>
    public void ShowChatMessagePersonal(string myMessage)
    {
        bool updateChat = true;
        if (gc.chatLog.scrollBar.value != 0 && gc.chatLog.scrollBarGo.activeSelf == true)
        {
            updateChat = false;
        }

        string myFinalMessage = myMessage;

        gc.audioHandler.PlayMust(gc.playerAgent, "ChatMessage");

        gc.chatLog.AddChatlogText(myFinalMessage, updateChat);
    }
}
