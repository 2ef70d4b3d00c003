/*
 * Network state for an agent, built on ObjectMultPlayfield. It holds SyncVar fields that are
 * written through Network-prefixed setters, each calling SetSyncVar with its own dirty bit, along
 * with many plain fields. On the server, UpdateNetworkVisibilityPlayer runs for a remote player's
 * agent. Through UpdateObserving it adds or removes that player's connection on each object, agent
 * and item as the thing comes within or leaves 20 units, then rebuilds that thing's observers. A
 * client's local player sends its identity through SetIdentity, and the server command marks the
 * matching connection as verified. Static string tables turn names into small integers and back,
 * with 0 meaning empty.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// UNET NetworkSettings: state updates for this behaviour use channel 1 with a send interval of 0.1
/// seconds.
/// </summary>
[NetworkSettings(channel = 1, sendInterval = 0.1f)]
public class ObjectMultAgent : ObjectMultPlayfield
{
	/// <summary>
	/// Each SyncVar here has a Network-prefixed property below that writes it through SetSyncVar.
	/// The dirty bits double in declaration order: 1u for objectName, 2u for
	/// startingChunkRealDescription, and so on up to 2097152u for bigQuestObjectCount.
	/// </summary>
	[SyncVar]
	public string objectName;

	[SyncVar]
	public string startingChunkRealDescription;

	[SyncVar]
	public Vector2 multPos;

	[SyncVar]
	public string equippedWeapon;

	[SyncVar]
	public NetworkInstanceId employerID;

	[SyncVar]
	public NetworkInstanceId followingID;

	[SyncVar]
	public NetworkInstanceId opponentID;

	[SyncVar]
	public string randomSeedLetter;

	[SyncVar]
	public int randomSeedNum;

	[SyncVar]
	public string serverVersion;

	[SyncVar]
	public string gameCode;

	[SyncVar]
	public string bigQuestTarget1;

	[SyncVar]
	public string bigQuestTarget2;

	[SyncVar]
	public string originalName;

	[SyncVar]
	public string playerUniqueID;

	[SyncVar]
	public string agentName;

	[SyncVar]
	public NetworkInstanceId assignedObjectRealID = new NetworkInstanceId(999);

	[SyncVar]
	public int currentHealth;

	[SyncVar]
	public string bodyType;

	[SyncVar]
	public string realName;

	[SyncVar]
	public int playerUniqueNum;

	[SyncVar]
	public int bigQuestObjectCount;

	/// <summary>
	/// Backing fields for the pass-through properties further down; they carry no SyncVar
	/// attribute.
	/// </summary>
	public bool _dead;

	public bool _frozen;

	public bool _ghost;

	public bool _hidden;

	public int _modProtectsProperty;

	public bool _mustBeGuilty;

	public bool _rioter;

	public bool _secretWerewolf;

	public bool _tripped;

	public bool _underWater;

	/// <summary>
	/// Plain fields without the SyncVar attribute; unlike the fields above, they have no
	/// Network-prefixed setter with a dirty bit.
	/// </summary>
	public bool functional;

	public bool hackable;

	public bool interactable;

	public bool someoneInteracting;

	public bool noHighlighting;

	public int questNum;

	public int startingChunk;

	public int startingSector;

	public int hazardDamage;

	public bool hostPlayer;

	public bool knockedOut;

	public bool sleeping;

	public bool dancing;

	public bool arrested;

	public bool fellInHole;

	public bool disappeared;

	public bool isOperating;

	public bool multWalking;

	public int syncAngle;

	public int influenceAngle;

	public int mostRecentGoalByte;

	public int playerColor;

	public int healthMax;

	public int equippedArmor;

	public int equippedArmorHead;

	public int equippedSpecialAbility;

	public int ownerID;

	public int job;

	public int prisoner;

	public bool burnt;

	public bool shrunk;

	public bool diminutive;

	public bool shirtless;

	public bool pantsless;

	public int skinColor;

	public int hairColor;

	public int hairType;

	public int facialHairType;

	public int eyesColor;

	public int eyesType;

	public int bodyColor;

	public int legsColor;

	public int startingHeadPiece;

	public int questStatus1;

	public int questStatus2;

	public int questStatus3;

	public int questStatus4;

	public int relPlayer2;

	public int relPlayer3;

	public int relPlayer4;

	public int securityType;

	public int securityTargets;

	public bool beamsEnabled;

	public int sittingDir;

	public int defaultGoalCode;

	public bool defaultSwimming;

	public bool effectsOnSpawn;

	public bool notReadyToEnterLevel;

	public bool finishedLevel;

	public bool superSpecialAbility;

	public bool combatCanSee;

	public bool combatInGunRange;

	public int combatMeleeOpponentNum;

	public bool combatTookDrugs;

	public bool hasAttacked;

	public bool hasKey;

	public bool hasMayorBadge;

	public bool hasQuestItem;

	public bool hasSafeCombination;

	public bool mustBeInnocent;

	public bool secretShapeShifter;

	public bool assassinTarget;

	public bool assassinTargetExtra;

	public bool offeredOfficeDrone;

	public bool offeredDrink;

	public bool cantDoMoreTasks;

	public bool didAsk;

	public bool rescuingForQuest;

	public bool networkTransformOff;

	public int endingCrowdAgent;

	public int mayorTurnover;

	public int bigQuestObjectCountTotal;

	public int clockTime;

	public int clientDifficulty;

	public int curLevel;

	public int curLevelEndless;

	public int levelFeeling;

	public int levelType;

	public int levelTheme;

	public bool hasTracks;

	public bool pvp;

	public int continues;

	public bool quickGame;

	public bool serverInitiallyFull;

	public Agent netAgent;

	public NetworkInstanceId previousEmployerID;

	public NetworkInstanceId previousFollowingID;

	public NetworkInstanceId previousOpponentID;

	public int previousOwnerID;

	public bool previousGhost;

	public bool previousFrozen;

	public bool previousBurnt;

	public bool previousShrunk;

	public jobType previousJob;

	public int previousPrisoner;

	public string previousQuestStatus1;

	public string previousQuestStatus2;

	public string previousQuestStatus3;

	public string previousQuestStatus4;

	public bool previousDiminutive;

	public bool previousShirtless;

	public bool previousPantsless;

	public int previousHealthMax;

	public bool previousNetworkTransformOff;

	/// <summary>
	/// Things this agent's client is currently set to observe, each kept beside its net ID in a
	/// parallel list; only UpdateObserving adds to or removes from these lists.
	/// </summary>
	public List<ObjectReal> currentObjects = new List<ObjectReal>();

	public List<NetworkInstanceId> currentObjectIDs = new List<NetworkInstanceId>();

	public List<Agent> currentAgents = new List<Agent>();

	public List<NetworkInstanceId> currentAgentIDs = new List<NetworkInstanceId>();

	public List<Item> currentItems = new List<Item>();

	public List<NetworkInstanceId> currentItemIDs = new List<NetworkInstanceId>();

	/// <summary>
	/// Static tables shared by every instance for the whole process. Index 0 is always the empty
	/// string, so 0 converts to and from no value. ConvertToInt appends names it has not seen
	/// before, so the numbers it assigns depend on the order of first lookup in this process.
	/// </summary>
	private static List<string> colorList = new List<string> { string.Empty };

	private static List<string> hairTypeList = new List<string> { string.Empty };

	/// <summary>
	/// Here "None" starts at index 1, so convertFacialHairTypeToInt("None") returns 1 and
	/// convertIntToFacialHairType(1) returns "None".
	/// </summary>
	private static List<string> facialHairTypeList = new List<string> { string.Empty, "None" };

	private static List<string> eyesTypeList = new List<string> { string.Empty };

	private static List<string> armorList = new List<string> { string.Empty };

	private static List<string> armorHeadList = new List<string> { string.Empty };

	private static List<string> specialAbilityList = new List<string> { string.Empty };

	/// <summary>
	/// Preset order: "Normal" is 1, "Laptop" is 2 and "MayorTrigger" is 3; a new name such as
	/// "Other" would be appended as 4.
	/// </summary>
	private static List<string> securityTypeList = new List<string> { string.Empty, "Normal", "Laptop", "MayorTrigger" };

	private static List<string> mayorTurnoverList = new List<string> { string.Empty };

	private static List<string> questStatusList = new List<string> { string.Empty };

	private static List<string> levelFeelingList = new List<string> { string.Empty };

	/// <summary>
	/// Preset order: "Normal" is 1, "HomeBase" 2, "Tutorial" 3 and "Attract" 4.
	/// </summary>
	private static List<string> levelTypeList = new List<string> { string.Empty, "Normal", "HomeBase", "Tutorial", "Attract" };

	/// <summary>
	/// These properties only read and write the underscore fields, with no SetSyncVar call or other
	/// side effect.
	/// </summary>
	public bool dead
	{
		get
		{
			return _dead;
		}
		set
		{
			_dead = value;
		}
	}

	public bool frozen
	{
		get
		{
			return _frozen;
		}
		set
		{
			_frozen = value;
		}
	}

	public bool ghost
	{
		get
		{
			return _ghost;
		}
		set
		{
			_ghost = value;
		}
	}

	public bool hidden
	{
		get
		{
			return _hidden;
		}
		set
		{
			_hidden = value;
		}
	}

	public int modProtectsProperty
	{
		get
		{
			return _modProtectsProperty;
		}
		set
		{
			_modProtectsProperty = value;
		}
	}

	public bool mustBeGuilty
	{
		get
		{
			return _mustBeGuilty;
		}
		set
		{
			_mustBeGuilty = value;
		}
	}

	public bool rioter
	{
		get
		{
			return _rioter;
		}
		set
		{
			_rioter = value;
		}
	}

	public bool secretWerewolf
	{
		get
		{
			return _secretWerewolf;
		}
		set
		{
			_secretWerewolf = value;
		}
	}

	public bool tripped
	{
		get
		{
			return _tripped;
		}
		set
		{
			_tripped = value;
		}
	}

	public bool underWater
	{
		get
		{
			return _underWater;
		}
		set
		{
			_underWater = value;
		}
	}

	/// <summary>
	/// UNET calls this on the client that owns this player object. It marks the agent as the local
	/// player and uses the session's multiplayer name as both the local and the shared unique ID.
	/// </summary>
	public override void OnStartLocalPlayer()
	{
		agent.localPlayer = true;
		agent.startedLocalPlayer = true;
		agent.playerUniqueIDLocal = gc.sessionDataBig.multPlayerName;
		agent.playerUniqueID = agent.playerUniqueIDLocal;
	}

	/// <summary>
	/// Runs only for the local player on a client that is not the server, and so never on the host.
	/// </summary>
	public void SetIdentity()
	{
		if (isLocalPlayer && !gc.serverPlayer)
		{
			// Passes 0 as the final ID argument, then starts the fail-safe retry check for this
			// agent on the multFailSafes object.
			CallCmdTellServerMyIdentity(agent.playerUniqueID, agent.playerUniqueNum, gc.xID, 0uL);
			gc.multFailSafes.StartCoroutine(gc.multFailSafes.RetryVerifyCheck(agent));
		}
	}

	/// <summary>
	/// Stores the sent ID and number through the Network setters, so their dirty bits are set. It
	/// then marks as verified the slot of verifiedList that has the same index as the sender's
	/// connection in networkConnectionList.
	/// </summary>
	[Command]
	public void CmdTellServerMyIdentity(string myPlayerUniqueID, int myPlayerUniqueNum, string myXID, ulong mySteamID)
	{
		NetworkplayerUniqueID = myPlayerUniqueID;
		NetworkplayerUniqueNum = myPlayerUniqueNum;
		// An index of -1 means the connection is not in the list, and then nothing is marked as
		// verified.
		int num = gc.networkManagerExtra.networkConnectionList.IndexOf(connectionToClient);
		if (num != -1)
		{
			gc.networkManagerExtra.verifiedList[num] = true;
		}
	}

	/// <summary>
	/// Passes its arguments straight to CmdTellServerMyIdentity.
	/// </summary>
	public void CallCmdTellServerMyIdentity(string myPlayerUniqueID, int myPlayerUniqueNum, string myXID, ulong mySteamID)
	{
		CmdTellServerMyIdentity(myPlayerUniqueID, myPlayerUniqueNum, myXID, mySteamID);
	}

	/// <summary>
	/// Delegates to the agent's objectMult component.
	/// </summary>
	public void CallRpcDoOnStartHost()
	{
		agent.objectMult.CallRpcDoOnStartHost();
	}

	/// <summary>
	/// Reorders the arguments for the objectMult call: loud goes fourth, the negation of
	/// checkResist goes fifth, and 0 is appended last.
	/// </summary>
	public void CallCmdAddStatusEffectNPC(NetworkInstanceId agentID, string statusEffectName, NetworkInstanceId causerAgentID, bool checkResist, bool loud)
	{
		agent.objectMult.CallCmdAddStatusEffectNPC(agentID, statusEffectName, causerAgentID, loud, !checkResist, 0);
	}

	/// <summary>
	/// Server-side pass that rebuilds which nearby objects, other agents and items this remote
	/// player's connection observes.
	/// </summary>
	public void UpdateNetworkVisibilityPlayer()
	{
		// Skips clients, non-agents, the host's own agent and any agent without a client
		// connection.
		if (!gc.serverPlayer || !isAgent || agent.localPlayer || connectionToClient == null)
		{
			return;
		}
		// Converting to Vector2 drops z, so every distance below is measured in the XY plane only.
		Vector2 vector = agent.tr.position;
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = gc.objectRealList[i];
			if (objectReal.objectMultPlayfield != null)
			{
				// The range test is strict: a thing 19.9 units away counts as in range, and one
				// exactly 20 units away does not.
				UpdateObserving(objectReal.objectMultPlayfield, Vector2.Distance(vector, objectReal.tr.position) < 20f, currentObjects, currentObjectIDs, objectReal);
			}
		}
		for (int j = 0; j < gc.agentList.Count; j++)
		{
			// This local variable hides the base agent field, so base.agent is used to leave this
			// player's own agent out.
			Agent agent = gc.agentList[j];
			if (agent.objectMultAgent != null && agent != base.agent)
			{
				UpdateObserving(agent.objectMultAgent, Vector2.Distance(vector, agent.tr.position) < 20f, currentAgents, currentAgentIDs, agent);
			}
		}
		for (int k = 0; k < gc.itemList.Count; k++)
		{
			Item item = gc.itemList[k];
			if (item.objectMultPlayfield != null)
			{
				UpdateObserving(item.objectMultPlayfield, Vector2.Distance(vector, item.tr.position) < 20f, currentItems, currentItemIDs, item);
			}
		}
	}

	/// <summary>
	/// Acts only when the in-range state changes for this thing. On entering range it records the
	/// thing and its net ID and adds this connection to the thing's playersObserving; on leaving it
	/// reverses both. Each change then asks the thing's NetworkIdentity to rebuild its observers.
	/// </summary>
	private void UpdateObserving<T>(ObjectMultPlayfield myObjectMult, bool inRange, List<T> myList, List<NetworkInstanceId> myIDList, T myObject) where T : PlayfieldObject
	{
		if (inRange && !myList.Contains(myObject))
		{
			myList.Add(myObject);
			myIDList.Add(myObject.objectNetID);
			// The check keeps the connection from being listed twice, which is also why the single
			// Remove when leaving range is enough.
			if (!myObjectMult.playersObserving.Contains(connectionToClient))
			{
				myObjectMult.playersObserving.Add(connectionToClient);
			}
			myObjectMult.networkIdentity.RebuildObservers(false);
		}
		else if (!inRange && myList.Contains(myObject))
		{
			myList.Remove(myObject);
			myIDList.Remove(myObject.objectNetID);
			myObjectMult.playersObserving.Remove(connectionToClient);
			myObjectMult.networkIdentity.RebuildObservers(false);
		}
	}

	/// <summary>
	/// Forces an observer rebuild on every object, agent and item that has a NetworkIdentity,
	/// without changing any playersObserving list.
	/// </summary>
	public void RefreshAll()
	{
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			if (gc.objectRealList[i].objectMultPlayfield != null && gc.objectRealList[i].objectMultPlayfield.networkIdentity != null)
			{
				gc.objectRealList[i].objectMultPlayfield.networkIdentity.RebuildObservers(false);
			}
		}
		for (int j = 0; j < gc.agentList.Count; j++)
		{
			if (gc.agentList[j].objectMultAgent != null && gc.agentList[j].objectMultAgent.networkIdentity != null)
			{
				gc.agentList[j].objectMultAgent.networkIdentity.RebuildObservers(false);
			}
		}
		for (int k = 0; k < gc.itemList.Count; k++)
		{
			if (gc.itemList[k].objectMultPlayfield != null && gc.itemList[k].objectMultPlayfield.networkIdentity != null)
			{
				gc.itemList[k].objectMultPlayfield.networkIdentity.RebuildObservers(false);
			}
		}
	}

	/// <summary>
	/// A null or empty name returns 0. A known name returns its index. An unknown name is appended
	/// and gets the new last index, so a second lookup of the same name returns that same index.
	/// </summary>
	private static int ConvertToInt(List<string> myList, string myType)
	{
		if (string.IsNullOrEmpty(myType))
		{
			return 0;
		}
		int num = myList.IndexOf(myType);
		if (num == -1)
		{
			myList.Add(myType);
			num = myList.Count - 1;
		}
		return num;
	}

	/// <summary>
	/// Any number outside 1 to Count-1 returns an empty string; for example, with the four-entry
	/// security table, both 0 and 4 return empty.
	/// </summary>
	private static string ConvertToString(List<string> myList, int myNum)
	{
		if (myNum <= 0 || myNum >= myList.Count)
		{
			return string.Empty;
		}
		return myList[myNum];
	}

	/// <summary>
	/// Each method below ties one static table to the shared converters; special ability and quest
	/// status have only the int-to-name direction, while level feeling and level type have only
	/// name-to-int.
	/// </summary>
	public int convertColorToInt(string myType)
	{
		return ConvertToInt(colorList, myType);
	}

	public string convertIntToColor(int myType)
	{
		return ConvertToString(colorList, myType);
	}

	public int convertHairTypeToInt(string myType)
	{
		return ConvertToInt(hairTypeList, myType);
	}

	public string convertIntToHairType(int myType)
	{
		return ConvertToString(hairTypeList, myType);
	}

	public int convertFacialHairTypeToInt(string myType)
	{
		return ConvertToInt(facialHairTypeList, myType);
	}

	public string convertIntToFacialHairType(int myType)
	{
		return ConvertToString(facialHairTypeList, myType);
	}

	public int convertEyesTypeToInt(string myType)
	{
		return ConvertToInt(eyesTypeList, myType);
	}

	public string convertIntToEyesType(int myType)
	{
		return ConvertToString(eyesTypeList, myType);
	}

	public int convertArmorToInt(string myType)
	{
		return ConvertToInt(armorList, myType);
	}

	public string convertIntToArmor(int myType)
	{
		return ConvertToString(armorList, myType);
	}

	public int convertArmorHeadToInt(string myType)
	{
		return ConvertToInt(armorHeadList, myType);
	}

	public string convertIntToArmorHead(int myType)
	{
		return ConvertToString(armorHeadList, myType);
	}

	public string convertIntToSpecialAbility(int myType)
	{
		return ConvertToString(specialAbilityList, myType);
	}

	public int convertSecurityTypeToInt(string myType)
	{
		return ConvertToInt(securityTypeList, myType);
	}

	public string convertIntToSecurityType(int myType)
	{
		return ConvertToString(securityTypeList, myType);
	}

	public int convertMayorTurnoverToInt(string myType)
	{
		return ConvertToInt(mayorTurnoverList, myType);
	}

	public string convertIntToMayorTurnover(int myType)
	{
		return ConvertToString(mayorTurnoverList, myType);
	}

	public string convertIntToQuestStatus(int myType)
	{
		return ConvertToString(questStatusList, myType);
	}

	public int convertLevelFeelingToInt(string myType)
	{
		return ConvertToInt(levelFeelingList, myType);
	}

	public int convertLevelTypeToInt(string myType)
	{
		return ConvertToInt(levelTypeList, myType);
	}

	/// <summary>
	/// Each Network setter assigns through SetSyncVar with the field's own bit; it uses 1u here,
	/// and the bits double for each later property.
	/// </summary>
	public string NetworkobjectName
	{
		get
		{
			return objectName;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref objectName, 1u);
		}
	}

	public string NetworkstartingChunkRealDescription
	{
		get
		{
			return startingChunkRealDescription;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref startingChunkRealDescription, 2u);
		}
	}

	public Vector2 NetworkmultPos
	{
		get
		{
			return multPos;
		}
		[param: In]
		set
		{
			// multPos uses bit 4u; CmdSetMultPos in the base class writes it through this setter.
			SetSyncVar(value, ref multPos, 4u);
		}
	}

	public string NetworkequippedWeapon
	{
		get
		{
			return equippedWeapon;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref equippedWeapon, 8u);
		}
	}

	public NetworkInstanceId NetworkemployerID
	{
		get
		{
			return employerID;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref employerID, 16u);
		}
	}

	public NetworkInstanceId NetworkfollowingID
	{
		get
		{
			return followingID;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref followingID, 32u);
		}
	}

	public NetworkInstanceId NetworkopponentID
	{
		get
		{
			return opponentID;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref opponentID, 64u);
		}
	}

	public string NetworkrandomSeedLetter
	{
		get
		{
			return randomSeedLetter;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref randomSeedLetter, 128u);
		}
	}

	public int NetworkrandomSeedNum
	{
		get
		{
			return randomSeedNum;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref randomSeedNum, 256u);
		}
	}

	public string NetworkserverVersion
	{
		get
		{
			return serverVersion;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref serverVersion, 512u);
		}
	}

	public string NetworkgameCode
	{
		get
		{
			return gameCode;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref gameCode, 1024u);
		}
	}

	public string NetworkbigQuestTarget1
	{
		get
		{
			return bigQuestTarget1;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref bigQuestTarget1, 2048u);
		}
	}

	public string NetworkbigQuestTarget2
	{
		get
		{
			return bigQuestTarget2;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref bigQuestTarget2, 4096u);
		}
	}

	public string NetworkoriginalName
	{
		get
		{
			return originalName;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref originalName, 8192u);
		}
	}

	public string NetworkplayerUniqueID
	{
		get
		{
			return playerUniqueID;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref playerUniqueID, 16384u);
		}
	}

	public string NetworkagentName
	{
		get
		{
			return agentName;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref agentName, 32768u);
		}
	}

	public NetworkInstanceId NetworkassignedObjectRealID
	{
		get
		{
			return assignedObjectRealID;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref assignedObjectRealID, 65536u);
		}
	}

	public int NetworkcurrentHealth
	{
		get
		{
			return currentHealth;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref currentHealth, 131072u);
		}
	}

	public string NetworkbodyType
	{
		get
		{
			return bodyType;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref bodyType, 262144u);
		}
	}

	public string NetworkrealName
	{
		get
		{
			return realName;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref realName, 524288u);
		}
	}

	public int NetworkplayerUniqueNum
	{
		get
		{
			return playerUniqueNum;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref playerUniqueNum, 1048576u);
		}
	}

	public int NetworkbigQuestObjectCount
	{
		get
		{
			return bigQuestObjectCount;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref bigQuestObjectCount, 2097152u);
		}
	}

	/// <summary>
	/// Covers the startingPosition field declared in ObjectMultPlayfield, using the next free bit,
	/// 4194304u.
	/// </summary>
	public Vector2 NetworkstartingPosition
	{
		get
		{
			return startingPosition;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref startingPosition, 4194304u);
		}
	}
}
