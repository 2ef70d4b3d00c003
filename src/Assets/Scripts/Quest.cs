/*
 * Holds one quest's state as plain public fields with no behaviour of its own, so other code reads
 * and writes it directly. The fields cover status, giver and ender, up to three targets, rewards,
 * starting items, chunk placement, trigger counters, marker and tracking lists, icon sprites and
 * UI buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
/// <summary>
/// Serializable lets Unity's serializer store these public fields as part of whatever object holds
/// a Quest.
/// </summary>
[System.Serializable]
public class Quest
{
    //------QuestBasics
    public string questType;
    /// <summary>
    /// Starts as "NotAccepted"; status is also kept as a questStatusType code, and nothing here
    /// keeps the string and the code in step.
    /// </summary>
    public string questStatus = "NotAccepted";
    public string questFlavor;
    public string questText;
    public string questDescription2 = string.Empty;
    public Agent questGiver;
    /// <summary>
    /// These flags sit beside the Agent references, and this class does not tie them together, so
    /// check both.
    /// </summary>
    public bool hasQuestGiver;
    public Agent questEnder;
    public bool hasQuestEnder;
    public Agent player;
    //------QuestTargets
    public PlayfieldObject questTarget1;
    public PlayfieldObject questTarget2;
    public PlayfieldObject questTarget3;
    public InvItem targetItem;
    public string questTargetName1;
    public string questTargetName2;
    public string questTargetName3;
    //------QuestRewards
    public InvItem reward1;
    public InvItem reward2;
    //------QuestItemStarters
    public InvItem startingItem1;
    public InvItem startingItem2;
    //------QuestChunkInfo;
    public int chunkQuestGiver;
    public int chunkQuestEnder;
    public int chunkTarget;
    public int totalTargets;
    public string targetIDName;
    public bool tookRetrieveTarget;
    public string previousQuestStatus;
    public questStatusType questStatusCode;
    public questStatusType previousQuestStatusCode;
    public bool wasAccepted;
    public string failureReason;
    //------QuestTriggers
    public int triggerPoint;
    public int triggerPoint2;
    public int triggerPoint3;
    public QuestSlot questSlot;
    public int questSlotNum;
    /// <summary>
    /// These arrays have no initializer, so they stay null until assigned elsewhere, unlike the
    /// lists below.
    /// </summary>
    public int[] playerTally;
    public int[] itemsDestroyed;
    public Chunk chosenChunk;
    public int chosenChunkID;
    public int ownerID;

    public bool discovered;
    public bool setTeleportOnce;
    public bool setupQuestMarkers;
    public float lostItemBuffer;
    public bool createdLists;
    /// <summary>
    /// Each new Quest creates these lists, so they start empty rather than null.
    /// </summary>
    public List<QuestMarker> lineQuestMarkers = new List<QuestMarker>();
    public List<Agent> questAgentList = new List<Agent>();
    public List<ObjectReal> questObjectList = new List<ObjectReal>();
    //----Quest Icons----
    public Sprite targetAgentSprite;
    public Sprite targetAgent2Sprite;
    public Sprite targetObjectSprite;
    public Sprite targetItemSprite;
    public Sprite startingItem1Sprite;
    public Sprite startingItem2Sprite;
    public Sprite reward1Sprite;
    public Sprite reward2Sprite;
    //----For Specific Quests?---
    public bool[] killedOnQuest;
    public bool[] angeredOnQuest;
    public bool boughtItem;
    //---Slots----
    public ChooseQuestButton chooseQuestButton;
    public ChooseQuestButton chooseQuestButton2;
    public int questNum;
    public int extraVar;
}
