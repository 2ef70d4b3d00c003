/*
 * Keeps clients of a networked game in step with the server's level state, quests, unlocks,
 * character choices and level transitions. Many actions follow one pattern: a Command runs on the
 * server, which then broadcasts a ClientRpc or answers one connection with a TargetRpc, and the
 * handlers skip players where gc.serverPlayer is set. A joining client receives level data in
 * stages: the stage-3 message carries game state, walls and lakes, and its client coroutine waits
 * for gc.loadLevel.readyForSetupMore2, applies them and requests stage 4;
 * CmdRetrieveLoadLevelStuff5 answers with objects, lights, challenges and session values. One-shot
 * flags such as gotLoadLevelStuff3 and retrievedLoadLevelStuff make a stage apply once. Lake
 * recoloring moves floor tile IDs between fixed numeric bands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;
using UnityEngine.Networking.Match;
using UnityEngine.UI;

public partial class ObjectMult : ObjectMultPlayfield {

    /// <summary>
    /// Recolors lake tiles by shifting each tile ID between bands. "Clean" moves 776–799 down 88
    /// into 688–711 and 1284–1303 down 260 into 1024–1043. "Green" moves 688–711 up 112 or 776–799
    /// up 24, both landing in 800–823. Any other string moves 688–711 up 88 or 800–823 down 24 into
    /// 776–799, and 1024–1043 up 260 into 1284–1303. IDs outside the tested ranges are left alone,
    /// so applying the same color twice changes nothing the second time.
    /// </summary>
    public void ChangeLakeColorClient(Vector2[] lakeArray, string lakeColor)
    {
        for (int q = 0; q < lakeArray.Length; q++)
        {
            // The float coordinates are cast to int, which truncates toward zero; for example,
            // (12.9, 4.0) reads tile (12, 4).
            int currentTile = gc.tileInfo.tilemapFloors4.GetTile((int)lakeArray[q].x, (int)lakeArray[q].y, 0);

            if (lakeColor == "Clean")
            {
                if (currentTile >= 776 && currentTile <= 799)
                {
                    gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[q].x, (int)lakeArray[q].y, 0, currentTile - 88);
                }
                else if (currentTile >= 1284 && currentTile <= 1303)
                {
                    gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[q].x, (int)lakeArray[q].y, 0, currentTile - 260);
                }
            }
            else if (lakeColor == "Green")
            {
                if (currentTile >= 688 && currentTile <= 711)
                {
                    gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[q].x, (int)lakeArray[q].y, 0, currentTile + 112);
                }
                else if (currentTile >= 776 && currentTile <= 799)
                {
                    gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[q].x, (int)lakeArray[q].y, 0, currentTile + 24);
                }
            }
            else
            {
                if (currentTile >= 688 && currentTile <= 711)
                {
                    gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[q].x, (int)lakeArray[q].y, 0, currentTile + 88);
                }
                else if (currentTile >= 1024 && currentTile <= 1043)
                {
                    gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[q].x, (int)lakeArray[q].y, 0, currentTile + 260);
                }
                else if (currentTile >= 800 && currentTile <= 823)
                {
                    gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[q].x, (int)lakeArray[q].y, 0, currentTile - 24);
                }
            }
        }
        // Build is called once after the loop rather than after each SetTile, and it is still
        // called when lakeArray is empty.
        gc.tileInfo.tilemapFloors4.Build();
    }

    /// <summary>
    /// Copies the parallel lists changedLakeColorTiles and changedLakeColor into arrays so the full
    /// sets can go out in one ClientRpc. Entry q of the byte array belongs to tile q. Outside
    /// multiplayerMode nothing is sent.
    /// </summary>
    public void ChangeLakeColor2()
    {
        if (gc.multiplayerMode)
        {
            Vector2[] changedLakeColorTileArray = new Vector2[gc.tileInfo.changedLakeColorTiles.Count];

            for (int q = 0; q < gc.tileInfo.changedLakeColorTiles.Count; q++)
            {
                changedLakeColorTileArray[q] = gc.tileInfo.changedLakeColorTiles[q];
            }

            byte[] changedLakeColorByteArray = new byte[gc.tileInfo.changedLakeColor.Count];

            for (int q = 0; q < gc.tileInfo.changedLakeColor.Count; q++)
            {
                changedLakeColorByteArray[q] = gc.tileInfo.changedLakeColor[q];
            }

            RpcChangeLakeColor2(changedLakeColorTileArray, changedLakeColorByteArray);
        }
    }

    [ClientRpc]
    public void RpcChangeLakeColor2(Vector2[] lakeArray, byte[] lakeArrayByte)
    {
        // ClientRpc handlers also run on a host, so this change is limited to players where
        // gc.serverPlayer is false. A client that is still loading defers the recolor until
        // gc.loadComplete is set; one that has already loaded applies it at once.
        if (!gc.serverPlayer)
        {
            if (!gc.loadComplete)
            {
                StartCoroutine(ChangeLakeColorClientWait2(lakeArray, lakeArrayByte, false));
            }
            else
            {
                ChangeLakeColorClient2(lakeArray, lakeArrayByte);
            }
        }
    }

    /// <summary>
    /// Polls one frame at a time until gc.loadComplete is set. With setAtStart false, it waits one
    /// more frame before recoloring. With setAtStart true and loading already complete,
    /// ChangeLakeColorClient2 runs inside the StartCoroutine call itself, because a coroutine
    /// executes synchronously up to its first yield.
    /// </summary>
    IEnumerator ChangeLakeColorClientWait2(Vector2[] changedLakeColorArray, byte[] changedLakeColorByteArray, bool setAtStart)
    {
        //wait for second load of level to finish
        while (!gc.loadComplete)
        {
            yield return null;
        }

        if (!setAtStart)
        {
            yield return null;
        }

        ChangeLakeColorClient2(changedLakeColorArray, changedLakeColorByteArray);
    }

    /// <summary>
    /// Byte-coded form of ChangeLakeColorClient. Code 0 applies the 776–799 to 688–711 step; code 2
    /// applies the same two steps as "Green"; any other code applies the 688–711 and 800–823 steps
    /// that end in 776–799. The byte array is read at index q, so it needs at least as many entries
    /// as lakeArray, or an IndexOutOfRangeException is thrown before Build runs.
    /// </summary>
    public void ChangeLakeColorClient2(Vector2[] lakeArray, byte[] changedLakeColorByteArray)
    {
        for (int q = 0; q < lakeArray.Length; q++)
        {
            int currentTile = gc.tileInfo.tilemapFloors4.GetTile((int)lakeArray[q].x, (int)lakeArray[q].y, 0);

            if (changedLakeColorByteArray[q] == 0)
            {
                if (currentTile >= 776 && currentTile <= 799)
                {
                    gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[q].x, (int)lakeArray[q].y, 0, currentTile - 88);
                }
            }
            else if (changedLakeColorByteArray[q] == 2)
            {
                if (currentTile >= 688 && currentTile <= 711)
                {
                    gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[q].x, (int)lakeArray[q].y, 0, currentTile + 112);
                }
                else if (currentTile >= 776 && currentTile <= 799)
                {
                    gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[q].x, (int)lakeArray[q].y, 0, currentTile + 24);
                }
            }
            else
            {
                if (currentTile >= 688 && currentTile <= 711)
                {
                    gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[q].x, (int)lakeArray[q].y, 0, currentTile + 88);
                }
                else if (currentTile >= 800 && currentTile <= 823)
                {
                    gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[q].x, (int)lakeArray[q].y, 0, currentTile - 24);
                }
            }
        }
        gc.tileInfo.tilemapFloors4.Build();
    }


    // ************************** NEW LEVEL STUFF ****************************

    [Command]
    public void CmdRetrieveLoadLevelStuff()
    {
        // Commands execute on the server. An unverified agent gets only a log line and no level
        // data. connectionToClient is this object's owning client, so the reply goes to the player
        // who asked.
        Debug.Log("CmdRetrieveLoadLevelStuff " + agent + " - " + agent.playerUniqueID);

        if (agent.verifiedAgent)
        {
            RetrieveLoadLevelStuff(base.connectionToClient);
        }
        else
        {
            Debug.Log("Agent Unverified: " + agent);
        }
    }

    public void RetrieveLoadLevelStuff(NetworkConnection conn) //This sends new turns to a player that joins a game
    {
        // gameState takes the first condition that matches: 4 while an ending is in progress, 1 if
        // allDead, 2 if finishedLevelAll, 3 if the floor is complete, otherwise 0. When the server
        // is waiting for clients to exit the level, the agent is flagged multExitedLevel instead
        // and gameState stays 0.
        int gameState = 0;

        if (gc.networkManagerExtra.waitingForClientsToExitLevel)
        {
            agent.multExitedLevel = true;
        }
        else if (gc.ending.endingState != EndingState.NotEnding)
        {
            gameState = 4;
        }
        else if (gc.playerAgent.objectMult.allDead)
        {
            gameState = 1;
        }
        else if (gc.playerAgent.objectMult.finishedLevelAll)
        {
            gameState = 2;
        }
        else if (gc.quests.floorComplete)
        {
            gameState = 3;
        }

        // Each server list is copied into an array of equal length, the form the RPC signatures
        // take. An empty list gives an empty array, and the matching client loop then does
        // nothing.
        Vector2[] destroyedWallArray = new Vector2[gc.tileInfo.destroyedWalls.Count];
        Vector2[] lakeArray = new Vector2[gc.tileInfo.lakeTiles.Count];
        Vector2[] lakeLightArray = new Vector2[gc.tileInfo.lakeLightLocations.Count];
        Vector2[] changedLakeColorArray = new Vector2[gc.tileInfo.changedLakeColorTiles.Count];
        byte[] changedLakeColorByteArray = new byte[gc.tileInfo.changedLakeColor.Count];
        Vector2[] waterArray = new Vector2[gc.tileInfo.waterTiles.Count];
        Vector2[] oilArray = new Vector2[gc.tileInfo.oilTiles.Count];
        Vector2[] oozeArray = new Vector2[gc.tileInfo.oozeTiles.Count];
        Vector2[] doorPositionsArray = new Vector2[gc.tileInfo.doorPositions.Count];
        Vector2[] windowPositionsNSArray = new Vector2[gc.tileInfo.windowPositionsNS.Count];
        Vector2[] windowPositionsEWArray = new Vector2[gc.tileInfo.windowPositionsEW.Count];
        string[] simpleObjectArray = new string[gc.tileInfo.simpleObjects.Count];
        Vector2[] simpleObjectPositionArray = new Vector2[gc.tileInfo.simpleObjectPositions.Count];
        Vector2[] bushShakingArray = new Vector2[gc.tileInfo.bushShakingPositions.Count];
        int[] lightsOffArray = new int[gc.tileInfo.lightsOffList.Count];
        string[] challengesArray = new string[gc.challenges.Count];

        string userSetSeed = gc.sessionDataBig.userSetSeed;
        bool charactersExceed = gc.sessionData.charactersExceed;

        for (int q = 0; q < gc.tileInfo.destroyedWalls.Count; q++)
        {
            destroyedWallArray[q] = gc.tileInfo.destroyedWalls[q];
        }

        for (int q = 0; q < gc.tileInfo.lakeTiles.Count; q++)
        {
            lakeArray[q] = gc.tileInfo.lakeTiles[q];
        }

        for (int q = 0; q < gc.tileInfo.lakeLightLocations.Count; q++)
        {
            lakeLightArray[q] = gc.tileInfo.lakeLightLocations[q];
        }

        for (int q = 0; q < gc.tileInfo.changedLakeColorTiles.Count; q++)
        {
            changedLakeColorArray[q] = gc.tileInfo.changedLakeColorTiles[q];
        }

        for (int q = 0; q < gc.tileInfo.changedLakeColor.Count; q++)
        {
            changedLakeColorByteArray[q] = gc.tileInfo.changedLakeColor[q];
        }

        for (int q = 0; q < gc.tileInfo.waterTiles.Count; q++)
        {
            waterArray[q] = gc.tileInfo.waterTiles[q];
        }

        for (int q = 0; q < gc.tileInfo.oilTiles.Count; q++)
        {
            oilArray[q] = gc.tileInfo.oilTiles[q];
        }

        for (int q = 0; q < gc.tileInfo.oozeTiles.Count; q++)
        {
            oozeArray[q] = gc.tileInfo.oozeTiles[q];
        }

        for (int q = 0; q < gc.tileInfo.doorPositions.Count; q++)
        {
            doorPositionsArray[q] = gc.tileInfo.doorPositions[q];
        }

        for (int q = 0; q < gc.tileInfo.windowPositionsNS.Count; q++)
        {
            windowPositionsNSArray[q] = gc.tileInfo.windowPositionsNS[q];
        }

        for (int q = 0; q < gc.tileInfo.windowPositionsEW.Count; q++)
        {
            windowPositionsEWArray[q] = gc.tileInfo.windowPositionsEW[q];
        }

        for (int q = 0; q < gc.tileInfo.simpleObjects.Count; q++)
        {
            simpleObjectArray[q] = gc.tileInfo.simpleObjects[q];
        }

        for (int q = 0; q < gc.tileInfo.simpleObjectPositions.Count; q++)
        {
            simpleObjectPositionArray[q] = gc.tileInfo.simpleObjectPositions[q];
        }

        for (int q = 0; q < gc.tileInfo.bushShakingPositions.Count; q++)
        {
            bushShakingArray[q] = gc.tileInfo.bushShakingPositions[q];
        }
        
        for (int q = 0; q < gc.tileInfo.lightsOffList.Count; q++)
        {
            lightsOffArray[q] = gc.tileInfo.lightsOffList[q];
        }

        for (int q = 0; q < gc.challenges.Count; q++)
        {
            challengesArray[q] = gc.challenges[q];
        }

        try
        {
            // Indexing networkConnectionList with playerColor - 1 can throw, for example when
            // playerColor is 0 or the list is shorter. The catch then writes the same log line
            // without that entry, so logging never stops the reply.
            Debug.Log("TargetRetrieveLoadLevelStuff: " + conn + " - " + gc.networkManagerExtra.networkConnectionList[agent.playerColor - 1] + " - " + agent);
        }
        catch
        {
            Debug.Log("TargetRetrieveLoadLevelStuff: " + conn + " -  - " + agent);
        }

        // The stage-3 message carries gameState and the wall and lake arrays. Its client coroutine
        // goes on to request stage 4 itself.
        TargetRetrieveLoadLevelStuff3(conn, gameState, destroyedWallArray, lakeArray, lakeLightArray, changedLakeColorArray, changedLakeColorByteArray);

        // For every agent with at least one slave owner, the owners' network IDs go out as one
        // array per agent, addressed to this object's client.
        for (int q = 0; q < gc.agentList.Count; q++)
        {
            if (gc.agentList[q].slaveOwners.Count > 0)
            {
                Agent tempAgent = gc.agentList[q];
                NetworkInstanceId[] slaveOwnerArray = new NetworkInstanceId[tempAgent.slaveOwners.Count];

                for (int i = 0; i < tempAgent.slaveOwners.Count; i++)
                {
                    slaveOwnerArray[i] = tempAgent.slaveOwners[i].objectNetID;
                }
                
                TargetRetrieveAllSlaveOwners(base.connectionToClient, tempAgent.objectNetID, slaveOwnerArray);
            }
        }

        // With no quests, no TargetRetrieveQuests arrives to raise gotAllQuests on the client, so
        // it is raised directly with TargetGotAllQuests.
        if (gc.quests.unchangingQuestList.Count == 0)
        {
            TargetGotAllQuests(base.connectionToClient);
        }

        // Each quest is sent in its own message, and every message repeats the total count so the
        // client can tell when the last one has arrived; with 3 quests, the third message sets
        // gotAllQuests.
        for (int i = 0; i < gc.quests.unchangingQuestList.Count; i++)
        {
            Quest currentQuest = gc.quests.unchangingQuestList[i];

            string questTargetStringStarting = string.Empty;
            string questTargetStringReward = string.Empty;
            string questTargetStringTarget = string.Empty;
            string questTargetStringTarget2 = string.Empty;
            string questTargetStringTarget3 = string.Empty;
            string extraVarString = string.Empty;
            int questTargetIntStarting = 0;
            int questTargetIntReward = 0;

            // Missing references travel as NetworkInstanceId.Invalid, and missing items as
            // string.Empty with count 0. TargetRetrieveQuests treats an empty item name as no
            // item.
            NetworkInstanceId qgNetId = NetworkInstanceId.Invalid;
            NetworkInstanceId qeNetId = NetworkInstanceId.Invalid;
            NetworkInstanceId qt1NetId = NetworkInstanceId.Invalid;
            NetworkInstanceId qt2NetId = NetworkInstanceId.Invalid;
            NetworkInstanceId qt3NetId = NetworkInstanceId.Invalid;

            if (currentQuest.startingItem1 != null)
            {
                questTargetStringStarting = currentQuest.startingItem1.invItemName;
                questTargetIntStarting = currentQuest.startingItem1.invItemCount;
            }

            if (currentQuest.reward1 != null)
            {
                questTargetStringReward = currentQuest.reward1.invItemName;
                questTargetIntReward = currentQuest.reward1.invItemCount;
            }

            if (currentQuest.targetItem != null)
            {
                questTargetStringTarget = currentQuest.targetItem.invItemName;
            }

            if (currentQuest.questGiver != null)
            {
                qgNetId = currentQuest.questGiver.objectNetID;
            }

            if (currentQuest.questEnder != null)
            {
                qeNetId = currentQuest.questEnder.objectNetID;
            }

            if (currentQuest.questTarget1 != null)
            {
                qt1NetId = currentQuest.questTarget1.objectNetID;
            }

            if (currentQuest.questTarget2 != null)
            {
                qt2NetId = currentQuest.questTarget2.objectNetID;
            }

            if (currentQuest.questTarget3 != null)
            {
                qt3NetId = currentQuest.questTarget3.objectNetID;
            }

            TargetRetrieveQuests(base.connectionToClient, gc.quests.unchangingQuestList.Count, currentQuest.questType, qgNetId, qeNetId, qt1NetId, qt2NetId, qt3NetId, currentQuest.questTargetName1, currentQuest.questTargetName2, currentQuest.questTargetName3, questTargetStringStarting, questTargetStringReward, questTargetStringTarget, currentQuest.questSlotNum, questTargetIntStarting, questTargetIntReward, currentQuest.chunkTarget, currentQuest.chosenChunkID, currentQuest.triggerPoint, currentQuest.extraVar);
        }

        // setNewChar1 to setNewChar4 are read from the server player's ObjectMult rather than this
        // one, and are sent only while the NewCharacterEveryLevel challenge is active.
        if (gc.challenges.Contains("NewCharacterEveryLevel"))
        {
            TargetSetNewCharacterEveryLevel(base.connectionToClient, gc.playerAgent.objectMult.setNewChar1, gc.playerAgent.objectMult.setNewChar2, gc.playerAgent.objectMult.setNewChar3, gc.playerAgent.objectMult.setNewChar4);
        }
    }

    /// <summary>
    /// Single-message form of the join data. On a non-server client, it hands every array to the
    /// RetrieveLoadLevelStuff2 coroutine, which waits for level setup before applying them.
    /// </summary>
    [TargetRpc]
    public void TargetRetrieveLoadLevelStuff(NetworkConnection targetConnection, int gameState, Vector2[] destroyedWallArray, Vector2[] lakeArray, Vector2[] lakeLightArray, Vector2[] changedLakeColorArray, byte[] changedLakeColorByteArray, Vector2[] waterArray, Vector2[] oilArray, Vector2[] oozeArray, Vector2[] doorPositionsArray,
        Vector2[] windowPositionsNSArray, Vector2[] windowPositionsEWArray, string[] simpleObjectArray, Vector2[] simpleObjectPositionArray, Vector2[] bushShakingArray, int[] lightsOffArray, string[] challengesArray, string userSetSeed, bool charactersExceed, float stockPrice)
    {
        Debug.Log("TARGETRETRIEVELOADLEVELSTUFF " + gc.serverPlayer);

        if (!gc.serverPlayer)
        {
            StartCoroutine(RetrieveLoadLevelStuff2(targetConnection, gameState, destroyedWallArray, lakeArray, lakeLightArray, changedLakeColorArray, changedLakeColorByteArray, waterArray, oilArray, oozeArray, doorPositionsArray, 
                windowPositionsNSArray, windowPositionsEWArray, simpleObjectArray, simpleObjectPositionArray, bushShakingArray, lightsOffArray, challengesArray, userSetSeed, charactersExceed, stockPrice));
        }
    }

    [Command]
    public void CmdRetrieveLoadLevelStuff3()
    {
        // Stage 3, answered to the requesting client. It computes gameState with the same
        // precedence and exit-flag rule as RetrieveLoadLevelStuff, then sends walls, lakes, lake
        // lights and the two lake recolor arrays.
        Debug.Log("CmdRetrieveLoadLevelStuff3 " + agent + " - " + agent.playerUniqueID);

        int gameState = 0;

        if (gc.networkManagerExtra.waitingForClientsToExitLevel)
        {
            agent.multExitedLevel = true;
        }
        else if (gc.ending.endingState != EndingState.NotEnding)
        {
            gameState = 4;
        }
        else if (gc.playerAgent.objectMult.allDead)
        {
            gameState = 1;
        }
        else if (gc.playerAgent.objectMult.finishedLevelAll)
        {
            gameState = 2;
        }
        else if (gc.quests.floorComplete)
        {
            gameState = 3;
        }


        Vector2[] destroyedWallArray = new Vector2[gc.tileInfo.destroyedWalls.Count];
        Vector2[] lakeArray = new Vector2[gc.tileInfo.lakeTiles.Count];
        Vector2[] lakeLightArray = new Vector2[gc.tileInfo.lakeLightLocations.Count];
        Vector2[] changedLakeColorArray = new Vector2[gc.tileInfo.changedLakeColorTiles.Count];
        byte[] changedLakeColorByteArray = new byte[gc.tileInfo.changedLakeColor.Count];

        for (int q = 0; q < gc.tileInfo.destroyedWalls.Count; q++)
        {
            destroyedWallArray[q] = gc.tileInfo.destroyedWalls[q];
        }

        for (int q = 0; q < gc.tileInfo.lakeTiles.Count; q++)
        {
            lakeArray[q] = gc.tileInfo.lakeTiles[q];
        }

        for (int q = 0; q < gc.tileInfo.lakeLightLocations.Count; q++)
        {
            lakeLightArray[q] = gc.tileInfo.lakeLightLocations[q];
        }

        for (int q = 0; q < gc.tileInfo.changedLakeColorTiles.Count; q++)
        {
            changedLakeColorArray[q] = gc.tileInfo.changedLakeColorTiles[q];
        }

        for (int q = 0; q < gc.tileInfo.changedLakeColor.Count; q++)
        {
            changedLakeColorByteArray[q] = gc.tileInfo.changedLakeColor[q];
        }

        TargetRetrieveLoadLevelStuff3(base.connectionToClient, gameState, destroyedWallArray, lakeArray, lakeLightArray, changedLakeColorArray, changedLakeColorByteArray);
    }

    public void CallCmdRetrieveLoadLevelStuff3()
    {
        CmdRetrieveLoadLevelStuff3();
    }

    [TargetRpc]
    public void TargetRetrieveLoadLevelStuff3(NetworkConnection targetConnection, int gameState, Vector2[] destroyedWallArray, Vector2[] lakeArray, Vector2[] lakeLightArray, Vector2[] changedLakeColorArray, byte[] changedLakeColorByteArray)
    {
        Debug.Log("TARGETRETRIEVELOADLEVELSTUFF3 " + gc.serverPlayer);

        // On non-server clients, the data is applied by the RetrieveLoadLevelStuff3 coroutine,
        // which ignores any repeat of this message.
        if (!gc.serverPlayer)
        {
            StartCoroutine(RetrieveLoadLevelStuff3(targetConnection, gameState, destroyedWallArray, lakeArray, lakeLightArray, changedLakeColorArray, changedLakeColorByteArray));
        }
    }

    [Command]
    public void CmdRetrieveLoadLevelStuff4()
    {
        // Stage 4 carries the water, oil and ooze tile positions and the door and window
        // positions. The client's TargetRetrieveLoadLevelStuff4 hands them to
        // RetrieveLoadLevelStuff4.
        Debug.Log("CmdRetrieveLoadLevelStuff4 " + agent + " - " + agent.playerUniqueID);

        Vector2[] waterArray = new Vector2[gc.tileInfo.waterTiles.Count];
        Vector2[] oilArray = new Vector2[gc.tileInfo.oilTiles.Count];
        Vector2[] oozeArray = new Vector2[gc.tileInfo.oozeTiles.Count];
        Vector2[] doorPositionsArray = new Vector2[gc.tileInfo.doorPositions.Count];
        Vector2[] windowPositionsNSArray = new Vector2[gc.tileInfo.windowPositionsNS.Count];
        Vector2[] windowPositionsEWArray = new Vector2[gc.tileInfo.windowPositionsEW.Count];

        for (int q = 0; q < gc.tileInfo.waterTiles.Count; q++)
        {
            waterArray[q] = gc.tileInfo.waterTiles[q];
        }

        for (int q = 0; q < gc.tileInfo.oilTiles.Count; q++)
        {
            oilArray[q] = gc.tileInfo.oilTiles[q];
        }

        for (int q = 0; q < gc.tileInfo.oozeTiles.Count; q++)
        {
            oozeArray[q] = gc.tileInfo.oozeTiles[q];
        }

        for (int q = 0; q < gc.tileInfo.doorPositions.Count; q++)
        {
            doorPositionsArray[q] = gc.tileInfo.doorPositions[q];
        }

        for (int q = 0; q < gc.tileInfo.windowPositionsNS.Count; q++)
        {
            windowPositionsNSArray[q] = gc.tileInfo.windowPositionsNS[q];
        }

        for (int q = 0; q < gc.tileInfo.windowPositionsEW.Count; q++)
        {
            windowPositionsEWArray[q] = gc.tileInfo.windowPositionsEW[q];
        }

        TargetRetrieveLoadLevelStuff4(base.connectionToClient, waterArray, oilArray, oozeArray, doorPositionsArray, windowPositionsNSArray, windowPositionsEWArray);
    }

    public void CallCmdRetrieveLoadLevelStuff4()
    {
        CmdRetrieveLoadLevelStuff4();
    }

    [TargetRpc]
    public void TargetRetrieveLoadLevelStuff4(NetworkConnection targetConnection, Vector2[] waterArray, Vector2[] oilArray, Vector2[] oozeArray, Vector2[] doorPositionsArray, Vector2[] windowPositionsNSArray, Vector2[] windowPositionsEWArray)
    {
        Debug.Log("TARGETRETRIEVELOADLEVELSTUFF4 " + gc.serverPlayer);

        if (!gc.serverPlayer)
        {
            StartCoroutine(RetrieveLoadLevelStuff4(waterArray, oilArray, oozeArray, doorPositionsArray, windowPositionsNSArray, windowPositionsEWArray));
        }
    }

    [Command]
    public void CmdRetrieveLoadLevelStuff5()
    {
        // Stage 5 carries the simple objects and their positions, shaking bush positions,
        // lightsOffList entries, the challenge names, the user-set seed, charactersExceed and the
        // current stock price.
        Debug.Log("CmdRetrieveLoadLevelStuff5 " + agent + " - " + agent.playerUniqueID);

        string[] simpleObjectArray = new string[gc.tileInfo.simpleObjects.Count];
        Vector2[] simpleObjectPositionArray = new Vector2[gc.tileInfo.simpleObjectPositions.Count];
        Vector2[] bushShakingArray = new Vector2[gc.tileInfo.bushShakingPositions.Count];
        int[] lightsOffArray = new int[gc.tileInfo.lightsOffList.Count];
        string[] challengesArray = new string[gc.challenges.Count];

        string userSetSeed = gc.sessionDataBig.userSetSeed;
        bool charactersExceed = gc.sessionData.charactersExceed;

        for (int q = 0; q < gc.tileInfo.simpleObjects.Count; q++)
        {
            simpleObjectArray[q] = gc.tileInfo.simpleObjects[q];
        }

        for (int q = 0; q < gc.tileInfo.simpleObjectPositions.Count; q++)
        {
            simpleObjectPositionArray[q] = gc.tileInfo.simpleObjectPositions[q];
        }

        for (int q = 0; q < gc.tileInfo.bushShakingPositions.Count; q++)
        {
            bushShakingArray[q] = gc.tileInfo.bushShakingPositions[q];
        }

        for (int q = 0; q < gc.tileInfo.lightsOffList.Count; q++)
        {
            lightsOffArray[q] = gc.tileInfo.lightsOffList[q];
        }

        for (int q = 0; q < gc.challenges.Count; q++)
        {
            challengesArray[q] = gc.challenges[q];
        }

        TargetRetrieveLoadLevelStuff5(base.connectionToClient, simpleObjectArray, simpleObjectPositionArray, bushShakingArray, lightsOffArray, challengesArray, userSetSeed, charactersExceed, gc.sessionData.stockPrice);
    }

    public void CallCmdRetrieveLoadLevelStuff5()
    {
        CmdRetrieveLoadLevelStuff5();
    }

    [TargetRpc]
    public void TargetRetrieveLoadLevelStuff5(NetworkConnection targetConnection, string[] simpleObjectArray, Vector2[] simpleObjectPositionArray, Vector2[] bushShakingArray, int[] lightsOffArray, string[] challengesArray, string userSetSeed, bool charactersExceed, float stockPrice)
    {
        Debug.Log("TARGETRETRIEVELOADLEVELSTUFF " + gc.serverPlayer);

        if (!gc.serverPlayer)
        {
            StartCoroutine(RetrieveLoadLevelStuff5(simpleObjectArray, simpleObjectPositionArray, bushShakingArray, lightsOffArray, challengesArray, userSetSeed, charactersExceed, stockPrice));
        }
    }

    IEnumerator RetrieveLoadLevelStuff2(NetworkConnection targetConnection, int gameState, Vector2[] destroyedWallArray, Vector2[] lakeArray, Vector2[] lakeLightArray, Vector2[] changedLakeColorArray, byte[] changedLakeColorByteArray, Vector2[] waterArray, Vector2[] oilArray, Vector2[] oozeArray, Vector2[] doorPositionsArray,
        Vector2[] windowPositionsNSArray, Vector2[] windowPositionsEWArray, string[] simpleObjectArray, Vector2[] simpleObjectPositionArray, Vector2[] bushShakingArray, int[] lightsOffArray, string[] challengesArray, string userSetSeed, bool charactersExceed, float stockPrice)
    {
        // retrievedLoadLevelStuff is set before the first yield, so a repeated message exits at
        // once and only the first set of arrays is applied. The coroutine then waits for
        // readyForSetupMore2, starts the game-state coroutine and replays every array into local
        // state before starting WaitToSetupMore2.
        Debug.Log("RetrieveLoadLevelStuff2 - " + gameState + " - " + gc.loadLevel.readyForSetupMore2 + " - " + this);
        if (!retrievedLoadLevelStuff)
        {
            retrievedLoadLevelStuff = true;

            while (!gc.loadLevel.readyForSetupMore2)
            {
                yield return null;
            }


            Debug.Log("RetrieveLoadLevelStuff2 (2) - " + gameState + " - " + destroyedWallArray.Length);

            gotGameState = true;  //That way the high-speed stuff that's happening above (e.g. doG) won't wipe this out
            StartCoroutine(RetrieveGameState2(gameState));

            //load destroyed walls
            for (int q = 0; q < destroyedWallArray.Length; q++)
            {
                gc.tileInfo.DestroyWallTileAtPosition(destroyedWallArray[q].x, destroyedWallArray[q].y, Vector3.zero, false, null, false, false, true, null);
            }

            for (int q = 0; q < lakeArray.Length; q++)
            {
                // The lake type is chosen per tile: "Ice" when gc.loadLevel.WaterToIce() returns
                // true, otherwise "Water".
                string lakeColor = "Water";

                if (gc.loadLevel.WaterToIce())
                {
                    lakeColor = "Ice";
                }

                // Lake positions are multiplied by 0.64 before CreateLakeTile; for example, (10,
                // 5) becomes (6.4, 3.2). Lake light positions below are passed unscaled.
                gc.tileInfo.CreateLakeTile(new Vector2(lakeArray[q].x * 0.64f, lakeArray[q].y * 0.64f), lakeColor);
            }

            for (int q = 0; q < lakeLightArray.Length; q++)
            {
                // Each lake light is spawned at its position, scaled 8 times in x and y, given
                // RGBA (0, 213, 255, 85) and its pointLightSpecial sprite. Its position is also
                // appended to the local lakeLightLocations.
                LightReal tempLight = gc.spawnerMain.SpawnLightReal(new Vector3(lakeLightArray[q].x, lakeLightArray[q].y, 0), null, ItemType.Other);
                tempLight.name = "LakeLight";
                tempLight.tr.localScale = new Vector3(8f, 8f, 1f);
                tempLight.GetComponent<Light2D.LightSprite>().Color = new Color32(0, 213, 255, 85);
                tempLight.GetComponent<Light2D.LightSprite>().Sprite = tempLight.pointLightSpecial;
                gc.tileInfo.lakeLightLocations.Add(lakeLightArray[q]);
            }

            // setAtStart true skips the extra frame that the live RpcChangeLakeColor2 path waits,
            // so the recolor follows loading directly.
            StartCoroutine(ChangeLakeColorClientWait2(changedLakeColorArray, changedLakeColorByteArray, true));

            // Water, oil and ooze positions get the same 0.64 scaling as the lake tiles.
            for (int q = 0; q < waterArray.Length; q++)
            {
                gc.tileInfo.SpillLiquid(new Vector2(waterArray[q].x * 0.64f, waterArray[q].y * 0.64f), "Water", false);
            }

            for (int q = 0; q < oilArray.Length; q++)
            {
                gc.tileInfo.SpillLiquid(new Vector2(oilArray[q].x * 0.64f, oilArray[q].y * 0.64f), "Oil", false);
            }

            for (int q = 0; q < oozeArray.Length; q++)
            {
                gc.tileInfo.SpillOoze(new Vector2(oozeArray[q].x * 0.64f, oozeArray[q].y * 0.64f));
            }

            // Door and window positions are passed unscaled to ClearDoorWindowWalls, tagged
            // "Door", "WindowNS" or "WindowEW".
            for (int q = 0; q < doorPositionsArray.Length; q++)
            {
                gc.loadLevel.ClearDoorWindowWalls("Door", doorPositionsArray[q].x, doorPositionsArray[q].y);
            }

            for (int q = 0; q < windowPositionsNSArray.Length; q++)
            {
                gc.loadLevel.ClearDoorWindowWalls("WindowNS", windowPositionsNSArray[q].x, windowPositionsNSArray[q].y);
            }

            for (int q = 0; q < windowPositionsEWArray.Length; q++)
            {
                gc.loadLevel.ClearDoorWindowWalls("WindowEW", windowPositionsEWArray[q].x, windowPositionsEWArray[q].y);
            }

            // Simple objects, their positions and shaking bushes are appended in the server's
            // order to the local lists rather than placed on the map here.
            for (int q = 0; q < simpleObjectArray.Length; q++)
            {
                gc.tileInfo.simpleObjects.Add(simpleObjectArray[q]);
            }

            for (int q = 0; q < simpleObjectPositionArray.Length; q++)
            {
                gc.tileInfo.simpleObjectPositions.Add(simpleObjectPositionArray[q]);
            }

            for (int q = 0; q < bushShakingArray.Length; q++)
            {
                gc.tileInfo.bushShakingPositions.Add(bushShakingArray[q]);
            }

            for (int q = 0; q < lightsOffArray.Length; q++)
            {
                gc.tileInfo.TurnOffLights(lightsOffArray[q], true);
            }

            // After both session lists are cleared, a name is added to gc.challenges and
            // gc.originalChallenges, and the session lists are pointed at those gc lists. From the
            // first add on, the Contains test checks gc.challenges itself, so repeats within
            // challengesArray are skipped; for example, A, B, A adds A and B.
            gc.sessionDataBig.challenges.Clear();
            gc.sessionDataBig.originalChallenges.Clear();

            for (int q = 0; q < challengesArray.Length; q++)
            {
                if (!gc.sessionDataBig.challenges.Contains(challengesArray[q]))
                {
                    gc.challenges.Add(challengesArray[q]);
                    gc.originalChallenges.Add(challengesArray[q]);
                    gc.sessionDataBig.challenges = gc.challenges;
                    gc.sessionDataBig.originalChallenges = gc.originalChallenges;
                }
            }

            // SetDailyRunText runs both before and after the session values are stored; only the
            // second call sees the new userSetSeed.
            gc.SetDailyRunText();

            gc.sessionDataBig.userSetSeed = userSetSeed;
            gc.sessionData.charactersExceed = charactersExceed;
            gc.sessionData.stockPrice = stockPrice;

            gc.SetDailyRunText();

            StartCoroutine(WaitToSetupMore2());
        }
    }

    [Command]
    public void CmdAddBigQuestPoints(string pointsType)
    {
        // Points are added on the server for this object's agent; clients only request them
        // through this command.
        gc.quests.AddBigQuestPoints(agent, pointsType);
    }

    public void CallCmdAddBigQuestPoints(string pointsType)
    {
        CmdAddBigQuestPoints(pointsType);
    }

    public void AcceptQuest(int questNum)
    {
        // Only in multiplayer. A server player broadcasts directly, while a client goes through
        // the command, whose server side broadcasts the same RPC.
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                CallRpcAcceptQuest(questNum);
            }
            else
            {
                CallCmdAcceptQuest(questNum);
            }
        }
    }

    [Command]
    public void CmdAcceptQuest(int questNum)
    {
        CallRpcAcceptQuest(questNum);
    }

    [ClientRpc]
    public void RpcAcceptQuest(int questNum)
    {
        // questNum is used as an index into the client's unchangingQuestList, so a number past its
        // length throws. The status is set to "NotDone" on each non-server client.
        if (!gc.serverPlayer)
        {
            gc.quests.unchangingQuestList[questNum].questStatus = "NotDone";
        }
    }

    public void CallCmdAcceptQuest(int questNum)
    {
        CmdAcceptQuest(questNum);
    }

    public void CallRpcAcceptQuest(int questNum)
    {
        RpcAcceptQuest(questNum);
    }

    public void CompleteQuest(int questNum)
    {
        // Completion goes through the server command even when called on a host. The server then
        // broadcasts the "Done" status to clients.
        CallCmdCompleteQuest(questNum);
    }

    [Command]
    public void CmdCompleteQuest(int questNum)
    {
        CallRpcUpdateQuest(questNum, "Done");
    }

    public void CallCmdCompleteQuest(int questNum)
    {
        CmdCompleteQuest(questNum);
    }

    [ClientRpc]
    public void RpcUpdateQuest(int questNum, string questStatus)
    {
        if (!gc.serverPlayer)
        {
            // The status string and its numeric code are set together, the code from
            // GetQuestStatusCode, so both fields agree on the client.
            gc.quests.unchangingQuestList[questNum].questStatus = questStatus;
            gc.quests.unchangingQuestList[questNum].questStatusCode = gc.quests.GetQuestStatusCode(questStatus);
        }
    }

    public void CallRpcUpdateQuest(int questNum, string questStatus)
    {
        RpcUpdateQuest(questNum, questStatus);
    }

    public void PlayQuestNotification(string notificationType, Quest myQuest, Agent completedAgent, string failureReason)
    {
        // Only notificationType crosses the network to the clients.
        CallRpcPlayQuestNotification(notificationType);
    }

    [ClientRpc]
    public void RpcPlayQuestNotification(string notificationType)
    {
        // Non-server clients act on "FloorComplete" alone, running the coroutine on
        // gc.questNotification; other types do nothing.
        if (!gc.serverPlayer && notificationType == "FloorComplete")
        {
            gc.questNotification.StartCoroutine(gc.questNotification.FloorComplete());
        }
    }

    public void CallRpcPlayQuestNotification(string notificationType)
    {
        RpcPlayQuestNotification(notificationType);
    }

    [ClientRpc]
    public void RpcCreateBigQuestMarker(NetworkInstanceId agentID, string bigQuestType)
    {
        if (!gc.serverPlayer)
        {
            // The agent is looked up by network ID. If this client has no such object, nothing
            // happens; otherwise the marker is made visible permanently and spawned.
            GameObject gameObject = ClientScene.FindLocalObject(agentID);
            if (gameObject != null)
            {
                Agent component = gameObject.GetComponent<Agent>();
                component.showBigQuestMarker = true;
                component.bigQuestMarkerAlwaysSeen = true;
                component.SpawnNewMapMarker();
            }
        }
    }

    public void CallRpcCreateBigQuestMarker(NetworkInstanceId agentID, string bigQuestType)
    {
        RpcCreateBigQuestMarker(agentID, bigQuestType);
    }

    [ClientRpc]
    public void RpcDestroyQuestMarker(NetworkInstanceId objectID)
    {
        if (!gc.serverPlayer)
        {
            GameObject gameObject = ClientScene.FindLocalObject(objectID);
            if (gameObject != null)
            {
                PlayfieldObject component = gameObject.GetComponent<PlayfieldObject>();
                // The marker is destroyed and the reference cleared, so a second call for the same
                // object finds null and does nothing.
                if (component.nonQuestObjectMarker != null)
                {
                    Destroy(component.nonQuestObjectMarker.gameObject);
                    component.nonQuestObjectMarker = null;
                }
            }
        }
    }

    public void CallRpcDestroyQuestMarker(NetworkInstanceId objectID)
    {
        RpcDestroyQuestMarker(objectID);
    }

    [ClientRpc]
    public void RpcUnlock(string unlockName, string unlockType)
    {
        // RpcUnlock and RpcUnlockEarly apply only on the non-server client whose local player is
        // this object's agent. The "All" variants below apply on every non-server client.
        if (!gc.serverPlayer && agent.localPlayer)
        {
            gc.unlocks.DoUnlock(unlockName, unlockType);
        }
    }

    public void CallRpcUnlock(string unlockName, string unlockType)
    {
        RpcUnlock(unlockName, unlockType);
    }

    [ClientRpc]
    public void RpcUnlockEarly(string unlockName, string unlockType)
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            gc.unlocks.DoUnlockEarly(unlockName, unlockType);
        }
    }

    public void CallRpcUnlockEarly(string unlockName, string unlockType)
    {
        RpcUnlockEarly(unlockName, unlockType);
    }

    [ClientRpc]
    public void RpcUnlockAll(string unlockName, string unlockType)
    {
        if (!gc.serverPlayer)
        {
            gc.unlocks.DoUnlock(unlockName, unlockType);
        }
    }

    public void CallRpcUnlockAll(string unlockName, string unlockType)
    {
        RpcUnlockAll(unlockName, unlockType);
    }

    [ClientRpc]
    public void RpcUnlockAllEarly(string unlockName, string unlockType)
    {
        if (!gc.serverPlayer)
        {
            gc.unlocks.DoUnlockEarly(unlockName, unlockType);
        }
    }

    public void CallRpcUnlockAllEarly(string unlockName, string unlockType)
    {
        RpcUnlockAllEarly(unlockName, unlockType);
    }

    [ClientRpc]
    public void RpcUnlockProgressAll(string unlockName, string unlockType)
    {
        if (!gc.serverPlayer)
        {
            // Progress is advanced by exactly 1 per call on each non-server client.
            gc.unlocks.DoUnlockProgress(unlockName, unlockType, 1);
        }
    }

    public void CallRpcUnlockProgressAll(string unlockName, string unlockType)
    {
        RpcUnlockProgressAll(unlockName, unlockType);
    }

    [ClientRpc]
    public void RpcAddNuggets(int numNuggets)
    {
        // Nuggets are added on every non-server client, not just the one that owns this object.
        if (!gc.serverPlayer)
        {
            gc.unlocks.AddNuggets(numNuggets);
        }
    }

    public void CallRpcAddNuggets(int numNuggets)
    {
        RpcAddNuggets(numNuggets);
    }

    [ClientRpc]
    public void RpcAddSkillPoints(string pointsType, int extraNum)
    {
        // Skill points, stats and election scores below are applied only on the client whose local
        // player is this object's agent.
        if (!gc.serverPlayer && agent.localPlayer)
        {
            agent.skillPoints.AddPoints(pointsType, extraNum);
        }
    }

    public void CallRpcAddSkillPoints(string pointsType, int extraNum)
    {
        RpcAddSkillPoints(pointsType, extraNum);
    }

    [ClientRpc]
    public void RpcAddToStatInt(string statName, int numPoints)
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            gc.stats.AddToStat(agent, statName, numPoints);
        }
    }

    public void CallRpcAddToStatInt(string statName, int numPoints)
    {
        RpcAddToStatInt(statName, numPoints);
    }

    [ClientRpc]
    public void RpcAddToStatBool(string statName, bool trueFalse)
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            gc.stats.AddToStat(agent, statName, trueFalse);
        }
    }

    public void CallRpcAddToStatBool(string statName, bool trueFalse)
    {
        RpcAddToStatBool(statName, trueFalse);
    }

    [ClientRpc]
    public void RpcChangeElectionPoints(NetworkInstanceId objectID)
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            // The target object is found by network ID, and SetChangeElectionPoints is called on
            // it with this ObjectMult's agent as the argument. An unknown ID does nothing.
            GameObject gameObject = ClientScene.FindLocalObject(objectID);
            if (gameObject != null)
            {
                gameObject.GetComponent<Agent>().SetChangeElectionPoints(agent);
            }
        }
    }

    public void CallRpcChangeElectionPoints(NetworkInstanceId objectID)
    {
        RpcChangeElectionPoints(objectID);
    }

    [ClientRpc]
    public void RpcChangeMainElectionScore(int numPoints)
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            agent.ChangeMainElectionScore(numPoints);
        }
    }

    public void CallRpcChangeMainElectionScore(int numPoints)
    {
        RpcChangeMainElectionScore(numPoints);
    }

    [ClientRpc]
    public void RpcGiveMissionElectionBonus(int numPoints)
    {
        // Makes the same ChangeMainElectionScore call as RpcChangeMainElectionScore.
        if (!gc.serverPlayer && agent.localPlayer)
        {
            agent.ChangeMainElectionScore(numPoints);
        }
    }

    public void LevelFeelingEvent(int feelingEventNum)
    {
        // Only a server player in multiplayer broadcasts; in every other case the call does
        // nothing.
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            CallRpcLevelFeelingEffect(feelingEventNum);
        }
    }

    [ClientRpc]
    public void RpcLevelFeelingEffect(int feelingEventNum)
    {
        if (!gc.serverPlayer)
        {
            // Event 0 starts HarmAtIntervalEffect and event 1 starts StatusEffectChangeEffect,
            // both as coroutines on gc.levelFeelingsScript; any other number is ignored.
            if (feelingEventNum == 0)
            {
                gc.levelFeelingsScript.StartCoroutine(gc.levelFeelingsScript.HarmAtIntervalEffect());
            }
            else if (feelingEventNum == 1)
            {
                gc.levelFeelingsScript.StartCoroutine(gc.levelFeelingsScript.StatusEffectChangeEffect());
            }
        }
    }

    public void CallRpcLevelFeelingEffect(int feelingEventNum)
    {
        RpcLevelFeelingEffect(feelingEventNum);
    }

    [ClientRpc]
    public void RpcLevelFeelingEvent(string feelingEvent)
    {
        if (!gc.serverPlayer)
        {
            // gc.levelFeeling is assigned first, so StartLevelFeelings is called with the new name
            // already in place.
            gc.levelFeeling = feelingEvent;
            gc.levelFeelingsScript.StartLevelFeelings();
        }
    }

    [ClientRpc]
    public void RpcEndLevelFeeling()
    {
        if (!gc.serverPlayer)
        {
            gc.levelFeelingsScript.EndLevelFeeling();
        }
    }

    public void CallRpcEndLevelFeeling()
    {
        RpcEndLevelFeeling();
    }

    [ClientRpc]
    public void RpcSpawnBombFalling(Vector3 bombPos)
    {
        if (!gc.serverPlayer)
        {
            gc.spawnerMain.SpawnBombFalling(bombPos, "Normal");
        }
    }

    public void CallRpcSpawnBombFalling(Vector3 bombPos)
    {
        RpcSpawnBombFalling(bombPos);
    }

    public void StopClock()
    {
        // Only a server player in multiplayer broadcasts the stop. Clients then call
        // gc.clock.StopClock themselves.
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            CallRpcStopClock();
        }
    }

    [ClientRpc]
    public void RpcStopClock()
    {
        if (!gc.serverPlayer)
        {
            gc.clock.StopClock();
        }
    }

    public void CallRpcStopClock()
    {
        RpcStopClock();
    }

    [ClientRpc]
    public void RpcCharactersExceed(bool charactersExceed)
    {
        if (!gc.serverPlayer)
        {
            gc.sessionData.charactersExceed = charactersExceed;
        }
    }

    public void CallRpcCharactersExceed(bool charactersExceed)
    {
        RpcCharactersExceed(charactersExceed);
    }

    private IEnumerator ExceedCheckLate()
    {
        // Waits one frame, then recomputes the flag. State changes, and a broadcast from the
        // server, happen only when the value differs from the stored one, so repeated checks with
        // an unchanged result send nothing.
        yield return null;
        bool flag = gc.unlocks.CharactersExceed();
        if (flag != gc.sessionData.charactersExceed)
        {
            gc.sessionData.charactersExceed = flag;
            if (gc.serverPlayer)
            {
                CallRpcCharactersExceed(flag);
            }
        }
    }

    [ClientRpc]
    public void RpcLevelTransition()
    {
        if (!gc.serverPlayer)
        {
            // Non-server clients start their own level change when told to by the server.
            gc.levelTransition.ChangeLevel();
        }
    }

    public void CallRpcLevelTransition()
    {
        RpcLevelTransition();
    }

    public IEnumerator WaitForEveryoneToFinishLevel()
    {
        // Returns the enumerator from gc.loadLevel unstarted, so the caller must pass it to
        // StartCoroutine, and it runs on whichever component starts it.
        return gc.loadLevel.WaitForEveryoneToFinishLevel();
    }

    [Command]
    public void CmdFinishLevel()
    {
        // The flag is set on the server first, then mirrored to non-server clients through
        // RpcFinishLevel.
        agent.finishedLevel = true;
        CallRpcFinishLevel();
    }

    [ClientRpc]
    public void RpcFinishLevel()
    {
        if (!gc.serverPlayer)
        {
            agent.finishedLevel = true;
        }
    }

    public void CallRpcFinishLevel()
    {
        RpcFinishLevel();
    }

    [Command]
    public void CmdFinishLevelRealMult()
    {
        // The coroutine is started on gc.loadLevel, so it runs under that component rather than
        // this ObjectMult.
        gc.loadLevel.StartCoroutine(gc.loadLevel.WaitForEveryoneToFinishLevel());
    }

    public void CallCmdFinishLevelRealMult()
    {
        CmdFinishLevelRealMult();
    }

    [ClientRpc]
    public void RpcFinishLevelAll()
    {
        // Unlike most handlers here, this one has no gc.serverPlayer guard, so DelayedLevelEnd
        // also starts on a host.
        StartCoroutine(DelayedLevelEnd());
    }

    public void CallRpcFinishLevelAll()
    {
        RpcFinishLevelAll();
    }

    private void LevelEndTimeout(bool finishedAll)
    {
        // Acts only on a server player once everyone has finished.
        // startedWaitForEveryoneToFinishLevelTimeout makes the broadcast happen at most once per
        // ObjectMult, and clients copy the flag.
        if (gc.serverPlayer && finishedAll && !startedWaitForEveryoneToFinishLevelTimeout)
        {
            startedWaitForEveryoneToFinishLevelTimeout = true;
            CallRpcWaitForEveryoneToFinishLevelTimeout();
        }
    }

    [ClientRpc]
    public void RpcWaitForEveryoneToFinishLevelTimeout()
    {
        if (!gc.serverPlayer)
        {
            startedWaitForEveryoneToFinishLevelTimeout = true;
        }
    }

    public void CallRpcWaitForEveryoneToFinishLevelTimeout()
    {
        RpcWaitForEveryoneToFinishLevelTimeout();
    }

    [Command]
    public void CmdFinalCheckBeforSceneChange()
    {
        // The server sets doingFinalCheckBeforeSceneChange and broadcasts. Each non-server client
        // sets its own copy and answers with this same command.
        // RpcCancelFinalCheckBeforeSceneChange clears the client flag.
        doingFinalCheckBeforeSceneChange = true;
        CallRpcFinalCheckBeforSceneChange();
    }

    public void CallCmdFinalCheckBeforSceneChange()
    {
        CmdFinalCheckBeforSceneChange();
    }

    [ClientRpc]
    public void RpcFinalCheckBeforSceneChange()
    {
        if (!gc.serverPlayer)
        {
            doingFinalCheckBeforeSceneChange = true;
            CallCmdFinalCheckBeforSceneChange();
        }
    }

    public void CallRpcFinalCheckBeforSceneChange()
    {
        RpcFinalCheckBeforSceneChange();
    }

    [ClientRpc]
    public void RpcCancelFinalCheckBeforeSceneChange()
    {
        if (!gc.serverPlayer)
        {
            doingFinalCheckBeforeSceneChange = false;
        }
    }

    public void LoadSavedClient()
    {
        CallCmdLoadSavedClient();
    }

    [Command]
    public void CmdLoadSavedClient()
    {
        // Session data is stored on the server with agent.isPlayer and no further object before
        // clients are told. Only the client whose local player is this agent sets
        // gc.loadedClientData.
        gc.sessionData.Store(agent.isPlayer, null, false);
        CallRpcLoadSavedClient();
    }

    public void CallCmdLoadSavedClient()
    {
        CmdLoadSavedClient();
    }

    [ClientRpc]
    public void RpcLoadSavedClient()
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            gc.loadedClientData = true;
        }
    }

    public void CallRpcLoadSavedClient()
    {
        RpcLoadSavedClient();
    }

    public void CharacterSelected(string agentType)
    {
        // A server player broadcasts the choice directly without calling TransformAgent here. A
        // client sends the command, which transforms the agent on the server before broadcasting.
        if (gc.serverPlayer)
        {
            CallRpcCharacterSelected(agentType);
        }
        else
        {
            CallCmdCharacterSelected(agentType);
        }
    }

    [Command]
    public void CmdCharacterSelected(string agentType)
    {
        gc.spawnerMain.TransformAgent(agent, agentType);
        CallRpcCharacterSelected(agentType);
    }

    public void CallCmdCharacterSelected(string agentType)
    {
        CmdCharacterSelected(agentType);
    }

    [ClientRpc]
    public void RpcCharacterSelected(string agentType)
    {
        // Non-server clients transform their copy of this agent; the client whose local player is
        // this agent is skipped.
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            gc.spawnerMain.TransformAgent(agent, agentType);
        }
    }

    public void CallRpcCharacterSelected(string agentType)
    {
        RpcCharacterSelected(agentType);
    }

    [Command]
    public void CmdCharacterSelectedCustom(string agentType)
    {
        // Same server-side flow as CmdCharacterSelected, but broadcast through the Custom RPC.
        gc.spawnerMain.TransformAgent(agent, agentType);
        CallRpcCharacterSelectedCustom(agentType);
    }

    [ClientRpc]
    public void RpcCharacterSelectedCustom(string agentType)
    {
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            gc.spawnerMain.TransformAgent(agent, agentType);
        }
    }

    public void CallRpcCharacterSelectedCustom(string agentType)
    {
        RpcCharacterSelectedCustom(agentType);
    }

    [Command]
    public void CmdCharacterSelectedInitial(string agentType)
    {
        // Clearing waitingForClientCharacterSelection makes later
        // CmdCheckIfOnHomeBaseCharacterSelect calls answer false for this player.
        waitingForClientCharacterSelection = false;
        CmdCharacterSelected(agentType);
    }

    [Command]
    public void CmdCharacterSelectedInitialCustom(string agentType)
    {
        waitingForClientCharacterSelection = false;
        CmdCharacterSelectedCustom(agentType);
    }

    [Command]
    public void CmdForceShowCharacterSelect(string buttonType)
    {
        // Announces "WantsToGo" with the button type, then broadcasts through the server player's
        // ObjectMult. The RPC has no guard, so the character select is shown on the host as well
        // as on clients.
        SendChatAnnouncement("WantsToGo", buttonType, string.Empty);
        gc.playerAgent.objectMult.CallRpcForceShowCharacterSelect();
    }

    public void CallCmdForceShowCharacterSelect(string buttonType)
    {
        CmdForceShowCharacterSelect(buttonType);
    }

    [ClientRpc]
    public void RpcForceShowCharacterSelect()
    {
        gc.mainGUI.ShowCharacterSelect();
    }

    public void CallRpcForceShowCharacterSelect()
    {
        RpcForceShowCharacterSelect();
    }

    [Command]
    public void CmdForceHideCharacterSelect()
    {
        gc.playerAgent.objectMult.CallRpcForceHideCharacterSelect();
    }

    [ClientRpc]
    public void RpcForceHideCharacterSelect()
    {
        gc.mainGUI.HideCharacterSelect();
    }

    public void CallRpcForceHideCharacterSelect()
    {
        RpcForceHideCharacterSelect();
    }

    [Command]
    public void CmdCheckIfOnHomeBaseCharacterSelect()
    {
        // Answers true only when the level type is "HomeBase" and this player has not yet made the
        // initial character selection; the client then shows the character select.
        CallTargetCheckIfOnHomeBaseCharacterSelect(base.connectionToClient, gc.levelType == "HomeBase" && waitingForClientCharacterSelection);
    }

    public void CallCmdCheckIfOnHomeBaseCharacterSelect()
    {
        CmdCheckIfOnHomeBaseCharacterSelect();
    }

    [TargetRpc]
    public void TargetCheckIfOnHomeBaseCharacterSelect(NetworkConnection targetConnection, bool onCharacterSelect)
    {
        if (!gc.serverPlayer && onCharacterSelect)
        {
            gc.mainGUI.ShowCharacterSelect();
        }
    }

    public void CallTargetCheckIfOnHomeBaseCharacterSelect(NetworkConnection targetConnection, bool onCharacterSelect)
    {
        TargetCheckIfOnHomeBaseCharacterSelect(targetConnection, onCharacterSelect);
    }

    [TargetRpc]
    public void TargetRetrieveAllSlaveOwners(NetworkConnection targetConnection, NetworkInstanceId slaveID, NetworkInstanceId[] slaveOwnerArray)
    {
        // Each owner ID is passed with the agent's ID to RpcChangeSlaveOwners, one call per owner.
        for (int i = 0; i < slaveOwnerArray.Length; i++)
        {
            RpcChangeSlaveOwners(slaveID, slaveOwnerArray[i]);
        }
    }

    [TargetRpc]
    public void TargetRetrieveQuests(NetworkConnection targetConnection, int questCount, string questType, NetworkInstanceId questGiverID, NetworkInstanceId questEnderID, NetworkInstanceId questTarget1ID, NetworkInstanceId questTarget2ID, NetworkInstanceId questTarget3ID, string questTargetName1, string questTargetName2, string questTargetName3, string startingItemName, string rewardName, string targetItemName, int questSlotNum, int startingItemCount, int rewardCount, int chunkTarget, int chosenChunkID, int triggerPoint, int extraVar)
    {
        // Rebuilds the quest on a non-server client and appends it to unchangingQuestList, so the
        // list follows the order in which the messages arrive.
        if (!gc.serverPlayer)
        {
            totalQuests = questCount;
            Quest quest = new Quest();
            quest.questType = questType;
            quest.questGiver = FindClientAgent(questGiverID);
            // hasQuestGiver and hasQuestEnder record whether the ID resolved on this client; an ID
            // the client does not know leaves both the reference and the flag unset.
            quest.hasQuestGiver = quest.questGiver != null;
            quest.questEnder = FindClientAgent(questEnderID);
            quest.hasQuestEnder = quest.questEnder != null;
            quest.questTarget1 = FindClientObject(questTarget1ID);
            quest.questTarget2 = FindClientObject(questTarget2ID);
            quest.questTarget3 = FindClientObject(questTarget3ID);
            quest.questTargetName1 = questTargetName1;
            quest.questTargetName2 = questTargetName2;
            quest.questTargetName3 = questTargetName3;
            // An empty name means the server had no item. Otherwise the name is set before
            // SetupDetails(false), and invItemCount is assigned after it, so the server's count is
            // the last value written.
            if (startingItemName != string.Empty)
            {
                quest.startingItem1 = new InvItem();
                quest.startingItem1.invItemName = startingItemName;
                quest.startingItem1.SetupDetails(false);
                quest.startingItem1.invItemCount = startingItemCount;
            }
            if (rewardName != string.Empty)
            {
                quest.reward1 = new InvItem();
                quest.reward1.invItemName = rewardName;
                quest.reward1.SetupDetails(false);
                quest.reward1.invItemCount = rewardCount;
            }
            if (targetItemName != string.Empty)
            {
                quest.targetItem = new InvItem();
                quest.targetItem.invItemName = targetItemName;
                quest.targetItem.SetupDetails(false);
            }
            quest.questSlotNum = questSlotNum;
            quest.chunkTarget = chunkTarget;
            quest.chosenChunkID = chosenChunkID;
            quest.triggerPoint = triggerPoint;
            quest.extraVar = extraVar;
            gc.quests.unchangingQuestList.Add(quest);
            // gotAllQuests rises once the number received reaches the total the server announced;
            // for example, with questCount 2, the second quest sets it.
            questsRetrieved++;
            if (questsRetrieved >= totalQuests)
            {
                gotAllQuests = true;
            }
        }
    }

    private Agent FindClientAgent(NetworkInstanceId agentID)
    {
        // Returns null when the object is not found on this client; otherwise it returns the Agent
        // component of the object found.
        PlayfieldObject playfieldObject = FindClientObject(agentID);
        if (playfieldObject == null)
        {
            return null;
        }
        return playfieldObject.GetComponent<Agent>();
    }

    [TargetRpc]
    public void TargetGotAllQuests(NetworkConnection targetConnection)
    {
        if (!gc.serverPlayer)
        {
            gotAllQuests = true;
        }
    }

    private IEnumerator RetrieveGameState2(int gameState)
    {
        // Returns DelayedFinishLevel's enumerator unstarted; the StartCoroutine call that receives
        // it runs it.
        return DelayedFinishLevel(gameState);
    }

    private IEnumerator RetrieveLoadLevelStuff3(NetworkConnection targetConnection, int gameState, Vector2[] destroyedWallArray, Vector2[] lakeArray, Vector2[] lakeLightArray, Vector2[] changedLakeColorArray, byte[] changedLakeColorByteArray)
    {
        // gotLoadLevelStuff3 is set before the first yield, so a second stage-3 message ends here
        // and only the first is applied.
        if (gotLoadLevelStuff3)
        {
            yield break;
        }
        gotLoadLevelStuff3 = true;
        while (!gc.loadLevel.readyForSetupMore2)
        {
            yield return null;
        }
        // The steps that follow replay the stage-3 data the same way RetrieveLoadLevelStuff2 does:
        // walls, lakes scaled by 0.64, lake lights and the recolor.
        gotGameState = true;
        StartCoroutine(RetrieveGameState2(gameState));
        for (int q = 0; q < destroyedWallArray.Length; q++)
        {
            gc.tileInfo.DestroyWallTileAtPosition(destroyedWallArray[q].x, destroyedWallArray[q].y, Vector3.zero, false, null, false, false, true, null);
        }
        for (int q = 0; q < lakeArray.Length; q++)
        {
            string lakeColor = "Water";
            if (gc.loadLevel.WaterToIce())
            {
                lakeColor = "Ice";
            }
            gc.tileInfo.CreateLakeTile(new Vector2(lakeArray[q].x * 0.64f, lakeArray[q].y * 0.64f), lakeColor);
        }
        for (int q = 0; q < lakeLightArray.Length; q++)
        {
            LightReal tempLight = gc.spawnerMain.SpawnLightReal(new Vector3(lakeLightArray[q].x, lakeLightArray[q].y, 0), null, ItemType.Other);
            tempLight.name = "LakeLight";
            tempLight.tr.localScale = new Vector3(8f, 8f, 1f);
            gc.tileInfo.lakeLightLocations.Add(lakeLightArray[q]);
        }
        StartCoroutine(ChangeLakeColorClientWait2(changedLakeColorArray, changedLakeColorByteArray, true));
        // The stage-4 request is sent only after the stage-3 data is applied. A retry coroutine
        // for that request is started on gc.multFailSafes alongside it.
        setupRetrieveLoadLevelStuff3 = true;
        CallCmdRetrieveLoadLevelStuff4();
        gc.multFailSafes.StartCoroutine(gc.multFailSafes.RetryLoadLevelStuff4(agent));
    }

    private IEnumerator DestroyWallsEndOfFrame()
    {
        // Wall positions gathered during the frame are sent as one batch. The flag and timer are
        // reset here, the coroutine yields until the end of the frame, and then the lists are
        // copied to arrays and cleared, so positions added after the copy go into the next batch.
        destroyingWallsEndOfFrame = true;
        timeDestroyingWallsEndOfFrame = 0f;
        yield return new WaitForEndOfFrame();
        Vector2[] wallPos = destroyingWallsPos.ToArray();
        Vector2[] objectPos = destroyingWallsObjectPos.ToArray();
        // With no destroyingWallsAgentBody, NetworkInstanceId.Invalid is sent as the agent ID.
        NetworkInstanceId myAgentID = (destroyingWallsAgentBody != null) ? destroyingWallsAgentBody.objectNetID : NetworkInstanceId.Invalid;
        destroyingWallsPos.Clear();
        destroyingWallsObjectPos.Clear();
        destroyingWallsEndOfFrame = false;
        // A server player broadcasts the batch directly; a client sends it to the server through
        // the command.
        if (gc.serverPlayer)
        {
            CallRpcDestroyWall(wallPos, objectPos, destroyingWallsBurntDown, destroyingWallsMakeNoise, myAgentID);
        }
        else
        {
            CallCmdDestroyWall(wallPos, objectPos, destroyingWallsBurntDown, destroyingWallsMakeNoise, myAgentID);
        }
    }
}
