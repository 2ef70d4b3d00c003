/*
 * Replicates one playfield object's state from the server to its clients over UNET. Thirty-one
 * [SyncVar] fields carry the state. Many flags and byte-sized numbers are packed into boolsPack2
 * (bits 0–18) and into intsPack5 and intsPack6 (eight bytes each), and the named properties read
 * and write those bits, each also caching the result in a matching underscore field. Writes go
 * through the Network-prefixed setters, which call SetSyncVar with one dirty bit per field;
 * OnSerialize then sends either every field or only the dirty ones, and OnDeserialize reads them
 * back in the same bit order. Server-side methods such as SetObjectSprite send ClientRpc messages
 * through the CallRpc methods, and each message is dispatched by the hash registered in the static
 * constructor to an InvokeRpc method, which calls the Rpc method that hands the change to
 * objectReal on non-server players.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;

/// <summary>
/// Channel 3 here matches GetNetworkChannel and the channel given to NetworkCRC.RegisterBehaviour,
/// so change all three together; sendInterval is the minimum gap in seconds between SyncVar
/// updates.
/// </summary>
[NetworkSettings (channel = 3, sendInterval = 0.1f)]
public class ObjectMultObject : ObjectMultPlayfield
{
	/// <summary>
	/// Dirty bit 0x1. Each SyncVar's bit is fixed by its Network setter, and serialization follows
	/// bit order, not the order of these declarations.
	/// </summary>
	[SyncVar]
	public float objectFloat1;

	[SyncVar]
	public float objectFloat2;

	[SyncVar]
	public string objectString1;

	[SyncVar]
	public string objectString2;

	/// <summary>
	/// Dirty bit 0x10, sent with packed 64-bit encoding so small values take fewer bytes; no
	/// property in this class unpacks it.
	/// </summary>
	[SyncVar]
	public ulong intsPack;

	/// <summary>
	/// Eight one-byte fields: bits 0–7 questNum, 8–15 startingChunk, 16–23 startingSector, 24–31
	/// hazardDamage, 32–39 damageThreshold, 40–47 prisonObject, 48–55 owner, 56–63 direction.
	/// </summary>
	[SyncVar]
	public ulong intsPack5;

	/// <summary>
	/// Eight one-byte fields: objectInt1 in the lowest byte through objectInt8 in the highest.
	/// </summary>
	[SyncVar]
	public ulong intsPack6;

	/// <summary>
	/// Flag bits 0–18: functional, hackable, interactable, someoneInteracting, noHighlighting,
	/// bool5, usedObject, questChest, noLight, fireProof, damageAccumulates, hasParticleEffect,
	/// onFire, destroyed, cantMakeFollowersAttack, bool1, bool2, bool3, bool4.
	/// </summary>
	[SyncVar]
	public uint boolsPack2;

	[SyncVar]
	public string objectName;

	[SyncVar]
	public string startingChunkRealDescription;

	[SyncVar]
	public string chestItem1;

	[SyncVar]
	public string chestItem2;

	[SyncVar]
	public string chestItem3;

	[SyncVar]
	public float damageTotal;

	[SyncVar]
	public NetworkInstanceId objectAgentID;

	[SyncVar]
	public string startingObjectSprite;

	[SyncVar]
	public NetworkInstanceId trapSwitch;

	[SyncVar]
	public NetworkInstanceId networkInstanceId2;

	[SyncVar]
	public NetworkInstanceId networkInstanceId3;

	/// <summary>
	/// Declared after networkInstanceId3 but given dirty bit 0x4000000, so on the wire it follows
	/// color1.
	/// </summary>
	[SyncVar]
	public NetworkInstanceId networkInstanceId1;

	/// <summary>
	/// The five starting collider and sprite vectors use dirty bits 0x4000 through 0x40000, in
	/// declaration order.
	/// </summary>
	[SyncVar]
	public Vector2 startingBoxColliderSize;

	[SyncVar]
	public Vector2 startingBoxColliderOffset;

	[SyncVar]
	public Vector2 startingSpriteBoxColliderSize;

	[SyncVar]
	public Vector2 startingSpriteBoxColliderOffset;

	[SyncVar]
	public Vector2 startingObjectSpritePosition;

	[SyncVar]
	public Color color1;

	[SyncVar]
	public Vector2 vector2_1;

	[SyncVar]
	public Vector2 vector2_2;

	[SyncVar]
	public Vector2 vector2_3;

	[SyncVar]
	public Vector2 vector2_4;

	/// <summary>
	/// The underscore fields are plain mirrors and are never synced. Each is refreshed only when
	/// its property is read or written, so after OnDeserialize changes a pack the mirror holds its
	/// old value until the property is read again.
	/// </summary>
	public bool _functional;

	public bool _hackable;

	public bool _interactable;

	public bool _someoneInteracting;

	public bool _noHighlighting;

	public int _questNum;

	public int _startingChunk;

	public int _startingSector;

	public int _hazardDamage;

	public bool _bool5;

	public bool _usedObject;

	public bool _questChest;

	public bool _noLight;

	public bool _fireProof;

	public bool _damageAccumulates;

	public bool _hasParticleEffect;

	public bool _onFire;

	public bool _destroyed;

	public bool _cantMakeFollowersAttack;

	public bool _bool1;

	public bool _bool2;

	public bool _bool3;

	public bool _bool4;

	public int _damageThreshold;

	public int _prisonObject;

	public int _owner;

	public int _direction;

	public int _objectInt1;

	public int _objectInt2;

	public int _objectInt3;

	public int _objectInt4;

	public int _objectInt5;

	public int _objectInt6;

	public int _objectInt7;

	public int _objectInt8;

	/// <summary>
	/// Built lazily on the first non-null call to convertDirectionToInt and shared by every
	/// instance.
	/// </summary>
	private static Dictionary<string, int> directionMap;

	/// <summary>
	/// RPC hashes set in the static constructor. CallRpc writes one into each outgoing message, and
	/// receivers use it to find the InvokeRpc handler, so the sent and registered values must stay
	/// identical.
	/// </summary>
	private static int kRpcRpcDestroyLightReal;

	private static int kRpcRpcPlayObjectSpriteEffect;

	private static int kRpcRpcSetObjectSprite;

	private static int kRpcRpcAddAttachmentImage;

	private static int kRpcRpcRemoveAttachmentImage;

	private static int kRpcRpcSayDialogueObject;

	/// <summary>
	/// Sets hasParticleEffect and onFire to false and empties the three chest item strings on ora.
	/// The chest items go through their Network setters, so a change there is flagged for
	/// replication.
	/// </summary>
	public void RevertAllVars()
	{
		ora.hasParticleEffect = false;
		ora.onFire = false;
		ora.NetworkchestItem1 = string.Empty;
		ora.NetworkchestItem2 = string.Empty;
		ora.NetworkchestItem3 = string.Empty;
	}

	/// <summary>
	/// Runs on clients. The server player's own instance is skipped, and nothing happens when no
	/// objectReal is attached.
	/// </summary>
	[ClientRpc]
	public void RpcDestroyLightReal()
	{
		if (!gc.serverPlayer && objectReal != null)
		{
			objectReal.DestroyLightReal();
		}
	}

	/// <summary>
	/// Turns the effect name into a number for the wire. Only "FlashingRepeatedly" is listed, and
	/// because effectNum starts at 0, any other name also sends 0, which clients turn back into
	/// "FlashingRepeatedly". Outside multiplayer, or on a non-server player, nothing is sent.
	/// </summary>
	public void PlayObjectSpriteEffect(string effectType)
	{
		int effectNum = 0;
		switch (effectType)
		{
		case "FlashingRepeatedly":
			effectNum = 0;
			break;
		}
		if (gc.multiplayerMode && gc.serverPlayer)
		{
			CallRpcPlayObjectSpriteEffect(effectNum);
		}
	}

	[ClientRpc]
	public void RpcPlayObjectSpriteEffect(int effectNum)
	{
		// Reverses the mapping in PlayObjectSpriteEffect. A number other than 0 leaves effectType
		// empty, and the empty string is then passed to objectReal.
		bool flag = false;
		string effectType = string.Empty;
		switch (effectNum)
		{
		case 0:
			effectType = "FlashingRepeatedly";
			break;
		}
		if (!gc.serverPlayer && !flag && objectReal != null)
		{
			objectReal.PlayObjectSpriteEffect(effectType);
		}
	}

	/// <summary>
	/// Broadcasts only from the server in multiplayer once gc.loadComplete is set, so sprite
	/// changes made before loading completes are not sent as RPCs.
	/// </summary>
	public void SetObjectSprite(string newSprite)
	{
		if (gc.multiplayerMode && gc.serverPlayer && gc.loadComplete)
		{
			CallRpcSetObjectSprite(newSprite);
		}
	}

	[ClientRpc]
	public void RpcSetObjectSprite(string newSprite)
	{
		// Besides the usual server-player and null checks, objects whose objectName is "Counter"
		// ignore the sprite change on clients.
		if (!gc.serverPlayer && objectReal != null && !(objectReal.objectName == "Counter"))
		{
			objectReal.SetObjectSprite(newSprite);
		}
	}

	/// <summary>
	/// Server-only broadcast. pos goes over the wire as a full Vector3, z included.
	/// </summary>
	public void AddAttachmentImage(string newSprite, Vector3 pos)
	{
		if (gc.multiplayerMode && gc.serverPlayer)
		{
			CallRpcAddAttachmentImage(newSprite, pos);
		}
	}

	[ClientRpc]
	public void RpcAddAttachmentImage(string newSprite, Vector3 pos)
	{
		if (!gc.serverPlayer && objectReal != null)
		{
			objectReal.AddAttachmentImage(newSprite, pos);
		}
	}

	/// <summary>
	/// Server-only broadcast with no arguments; each client removes the image from its own
	/// objectReal.
	/// </summary>
	public void RemoveAttachmentImage()
	{
		if (gc.multiplayerMode && gc.serverPlayer)
		{
			CallRpcRemoveAttachmentImage();
		}
	}

	[ClientRpc]
	public void RpcRemoveAttachmentImage()
	{
		if (!gc.serverPlayer && objectReal != null)
		{
			objectReal.RemoveAttachmentImage();
		}
	}

	/// <summary>
	/// type is a key, not text: each client resolves it through its own nameDB under "Dialogue"
	/// before spawning the talk text on objectReal, and importantText is passed through unchanged.
	/// </summary>
	[ClientRpc]
	public void RpcSayDialogueObject(string type, bool importantText)
	{
		if (!gc.serverPlayer)
		{
			gc.spawnerMain.SpawnTalkText(objectReal, gc.nameDB.GetName(type, "Dialogue"), importantText);
		}
	}

	/// <summary>
	/// Observer visibility is decided entirely by DoRebuildObservers, whose result tells UNET
	/// whether the observers set was filled here.
	/// </summary>
	public override bool OnRebuildObservers(HashSet<NetworkConnection> observers, bool initial)
	{
		return DoRebuildObservers(observers, initial);
	}

	/// <summary>
	/// Whether newObserver may see this object is decided by DoCheckObserver.
	/// </summary>
	public override bool OnCheckObserver(NetworkConnection newObserver)
	{
		return DoCheckObserver(newObserver);
	}

	/// <summary>
	/// Maps a compass string to 0–8: "" is 0, the four cardinals are 1–4, and the diagonals are
	/// 5–8. For example, "NE" looks up 5 and returns 5, which fits in the direction byte of
	/// intsPack5.
	/// </summary>
	public int convertDirectionToInt(string myType)
	{
		if (myType != null)
		{
			if (directionMap == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(9);
				dictionary.Add(string.Empty, 0);
				dictionary.Add("N", 1);
				dictionary.Add("S", 2);
				dictionary.Add("E", 3);
				dictionary.Add("W", 4);
				dictionary.Add("NE", 5);
				dictionary.Add("NW", 6);
				dictionary.Add("SE", 7);
				dictionary.Add("SW", 8);
				directionMap = dictionary;
			}
			// Lookup is exact and case-sensitive, so "ne" or "North" fails and falls through to
			// the final return 0.
			int value;
			if (directionMap.TryGetValue(myType, out value))
			{
				// Each case returns the looked-up value unchanged.
				switch (value)
				{
				case 0:
					return 0;
				case 1:
					return 1;
				case 2:
					return 2;
				case 3:
					return 3;
				case 4:
					return 4;
				case 5:
					return 5;
				case 6:
					return 6;
				case 7:
					return 7;
				case 8:
					return 8;
				}
			}
		}
		// null, unknown and empty strings all give 0, so they cannot be told apart after
		// conversion.
		return 0;
	}

	/// <summary>
	/// Inverse of convertDirectionToInt. 0 and every value outside 1–8, negatives included, give an
	/// empty string. A round trip returns the input for the eight compass strings and "" for
	/// anything else.
	/// </summary>
	public string convertIntToDirection(int myType)
	{
		switch (myType)
		{
		default:
			return string.Empty;
		case 0:
			return string.Empty;
		case 1:
			return "N";
		case 2:
			return "S";
		case 3:
			return "E";
		case 4:
			return "W";
		case 5:
			return "NE";
		case 6:
			return "NW";
		case 7:
			return "SE";
		case 8:
			return "SW";
		}
	}

	/// <summary>
	/// Bit 0 of boolsPack2.
	/// </summary>
	public bool functional
	{
		get
		{
			// Reading the flag also refreshes the _functional mirror.
			_functional = (boolsPack2 & 1uL) != 0;
			return (boolsPack2 & 1uL) != 0;
		}
		set
		{
			// boolsPack2 is widened to long, ANDed with -2 (every bit but bit 0) to clear the
			// flag, and ORed with the new bit. Going through NetworkboolsPack2 sets dirty bit
			// 0x80, so the whole 32-bit pack is resent. Example: boolsPack2 = 6 (110) with true
			// gives 6 & -2 = 6, then 6 | 1 = 7.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -2L | (long)Convert.ToUInt32(value));
			_functional = value;
		}
	}

	public bool hackable
	{
		get
		{
			// Shift the wanted bit down to position 0, then mask with 1.
			_hackable = (boolsPack2 >> 1 & 1) != 0;
			return (boolsPack2 >> 1 & 1) != 0;
		}
		set
		{
			// Every flag setter uses the mask ~(1 << n), written as -(2^n) - 1; here -3 clears bit
			// 1. Example: 5 (101) with true gives 5 | 2 = 7; with false, 5 & -3 = 5 is unchanged.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -3L | (long)Convert.ToUInt32(value) << 1);
			_hackable = value;
		}
	}

	public bool interactable
	{
		get
		{
			_interactable = (boolsPack2 >> 2 & 1) != 0;
			return (boolsPack2 >> 2 & 1) != 0;
		}
		set
		{
			// Bit 2; -5 is ~4.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -5L | (long)Convert.ToUInt32(value) << 2);
			_interactable = value;
		}
	}

	public bool someoneInteracting
	{
		get
		{
			_someoneInteracting = (boolsPack2 >> 3 & 1) != 0;
			return (boolsPack2 >> 3 & 1) != 0;
		}
		set
		{
			// Bit 3; -9 is ~8.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -9L | (long)Convert.ToUInt32(value) << 3);
			_someoneInteracting = value;
		}
	}

	public bool noHighlighting
	{
		get
		{
			_noHighlighting = (boolsPack2 >> 4 & 1) != 0;
			return (boolsPack2 >> 4 & 1) != 0;
		}
		set
		{
			// Bit 4; -17 is ~16.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -17L | (long)Convert.ToUInt32(value) << 4);
			_noHighlighting = value;
		}
	}

	public int questNum
	{
		get
		{
			// Low byte of intsPack5, so 0–255.
			_questNum = (int)(intsPack5 & 0xFF);
			return (int)(intsPack5 & 0xFF);
		}
		set
		{
			// Clears the low byte, then ORs value in without masking it. value must stay within
			// 0–255: higher bits would land in startingChunk, and a negative value sign-extends
			// and sets every bit of the pack. Example: intsPack5 = 0x0302 with questNum = 7 gives
			// 0x0307.
			NetworkintsPack5 = ((intsPack5 & 0xFFFFFFFFFFFFFF00uL) | (ulong)value);
			_questNum = value;
		}
	}

	public int startingChunk
	{
		get
		{
			_startingChunk = (int)((intsPack5 >> 8) & 0xFF);
			return (int)((intsPack5 >> 8) & 0xFF);
		}
		set
		{
			// Moves value into bits 8–15. Example: intsPack5 = 0x0307 with startingChunk = 4 gives
			// 0x0407. The same 0–255 range rule holds for every byte setter below.
			NetworkintsPack5 = ((intsPack5 & 0xFFFFFFFFFFFF00FFuL) | (ulong)((long)value << 8));
			_startingChunk = value;
		}
	}

	public int startingSector
	{
		get
		{
			_startingSector = (int)((intsPack5 >> 16) & 0xFF);
			return (int)((intsPack5 >> 16) & 0xFF);
		}
		set
		{
			// Bits 16–23; values above 255 would spill into hazardDamage.
			NetworkintsPack5 = ((intsPack5 & 0xFFFFFFFFFF00FFFFuL) | (ulong)((long)value << 16));
			_startingSector = value;
		}
	}

	public int hazardDamage
	{
		get
		{
			_hazardDamage = (int)((intsPack5 >> 24) & 0xFF);
			return (int)((intsPack5 >> 24) & 0xFF);
		}
		set
		{
			// Bits 24–31.
			NetworkintsPack5 = ((intsPack5 & 0xFFFFFFFF00FFFFFFuL) | (ulong)((long)value << 24));
			_hazardDamage = value;
		}
	}

	public bool bool5
	{
		get
		{
			_bool5 = (boolsPack2 >> 5 & 1) != 0;
			return (boolsPack2 >> 5 & 1) != 0;
		}
		set
		{
			// Bit 5; -33 is ~32.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -33L | (long)Convert.ToUInt32(value) << 5);
			_bool5 = value;
		}
	}

	public bool usedObject
	{
		get
		{
			_usedObject = (boolsPack2 >> 6 & 1) != 0;
			return (boolsPack2 >> 6 & 1) != 0;
		}
		set
		{
			// Bit 6.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -65L | (long)Convert.ToUInt32(value) << 6);
			_usedObject = value;
		}
	}

	public bool questChest
	{
		get
		{
			_questChest = (boolsPack2 >> 7 & 1) != 0;
			return (boolsPack2 >> 7 & 1) != 0;
		}
		set
		{
			// Bit 7.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -129L | (long)Convert.ToUInt32(value) << 7);
			_questChest = value;
		}
	}

	public bool noLight
	{
		get
		{
			_noLight = (boolsPack2 >> 8 & 1) != 0;
			return (boolsPack2 >> 8 & 1) != 0;
		}
		set
		{
			// Bit 8.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -257L | (long)Convert.ToUInt32(value) << 8);
			_noLight = value;
		}
	}

	public bool fireProof
	{
		get
		{
			_fireProof = (boolsPack2 >> 9 & 1) != 0;
			return (boolsPack2 >> 9 & 1) != 0;
		}
		set
		{
			// Bit 9.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -513L | (long)Convert.ToUInt32(value) << 9);
			_fireProof = value;
		}
	}

	public bool damageAccumulates
	{
		get
		{
			_damageAccumulates = (boolsPack2 >> 10 & 1) != 0;
			return (boolsPack2 >> 10 & 1) != 0;
		}
		set
		{
			// Bit 10.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -1025L | (long)Convert.ToUInt32(value) << 10);
			_damageAccumulates = value;
		}
	}

	public bool hasParticleEffect
	{
		get
		{
			_hasParticleEffect = (boolsPack2 >> 11 & 1) != 0;
			return (boolsPack2 >> 11 & 1) != 0;
		}
		set
		{
			// Bit 11. RevertAllVars clears this flag through the same kind of setter.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -2049L | (long)Convert.ToUInt32(value) << 11);
			_hasParticleEffect = value;
		}
	}

	public bool onFire
	{
		get
		{
			_onFire = (boolsPack2 >> 12 & 1) != 0;
			return (boolsPack2 >> 12 & 1) != 0;
		}
		set
		{
			// Bit 12.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -4097L | (long)Convert.ToUInt32(value) << 12);
			_onFire = value;
		}
	}

	public bool destroyed
	{
		get
		{
			_destroyed = (boolsPack2 >> 13 & 1) != 0;
			return (boolsPack2 >> 13 & 1) != 0;
		}
		set
		{
			// Bit 13.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -8193L | (long)Convert.ToUInt32(value) << 13);
			_destroyed = value;
		}
	}

	public bool cantMakeFollowersAttack
	{
		get
		{
			_cantMakeFollowersAttack = (boolsPack2 >> 14 & 1) != 0;
			return (boolsPack2 >> 14 & 1) != 0;
		}
		set
		{
			// Bit 14.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -16385L | (long)Convert.ToUInt32(value) << 14);
			_cantMakeFollowersAttack = value;
		}
	}

	public bool bool1
	{
		get
		{
			_bool1 = (boolsPack2 >> 15 & 1) != 0;
			return (boolsPack2 >> 15 & 1) != 0;
		}
		set
		{
			// Bit 15.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -32769L | (long)Convert.ToUInt32(value) << 15);
			_bool1 = value;
		}
	}

	public bool bool2
	{
		get
		{
			_bool2 = (boolsPack2 >> 16 & 1) != 0;
			return (boolsPack2 >> 16 & 1) != 0;
		}
		set
		{
			// Bit 16.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -65537L | (long)Convert.ToUInt32(value) << 16);
			_bool2 = value;
		}
	}

	public bool bool3
	{
		get
		{
			_bool3 = (boolsPack2 >> 17 & 1) != 0;
			return (boolsPack2 >> 17 & 1) != 0;
		}
		set
		{
			// Bit 17.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -131073L | (long)Convert.ToUInt32(value) << 17);
			_bool3 = value;
		}
	}

	public bool bool4
	{
		get
		{
			_bool4 = (boolsPack2 >> 18 & 1) != 0;
			return (boolsPack2 >> 18 & 1) != 0;
		}
		set
		{
			// Bit 18, the highest flag in use; bits 19–31 of boolsPack2 are not touched by these
			// properties.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & -262145L | (long)Convert.ToUInt32(value) << 18);
			_bool4 = value;
		}
	}

	public int damageThreshold
	{
		get
		{
			_damageThreshold = (int)((intsPack5 >> 32) & 0xFF);
			return (int)((intsPack5 >> 32) & 0xFF);
		}
		set
		{
			// Bits 32–39; the (long) cast is needed so the 32-bit shift does not wrap within an
			// int.
			NetworkintsPack5 = ((intsPack5 & 0xFFFFFF00FFFFFFFFuL) | (ulong)((long)value << 32));
			_damageThreshold = value;
		}
	}

	public int prisonObject
	{
		get
		{
			_prisonObject = (int)((intsPack5 >> 40) & 0xFF);
			return (int)((intsPack5 >> 40) & 0xFF);
		}
		set
		{
			// Bits 40–47.
			NetworkintsPack5 = ((intsPack5 & 0xFFFF00FFFFFFFFFFuL) | (ulong)((long)value << 40));
			_prisonObject = value;
		}
	}

	public int owner
	{
		get
		{
			_owner = (int)((intsPack5 >> 48) & 0xFF);
			return (int)((intsPack5 >> 48) & 0xFF);
		}
		set
		{
			// Bits 48–55.
			NetworkintsPack5 = ((intsPack5 & 0xFF00FFFFFFFFFFFFuL) | (ulong)((long)value << 48));
			_owner = value;
		}
	}

	public int direction
	{
		get
		{
			_direction = (int)((intsPack5 >> 56) & 0xFF);
			return (int)((intsPack5 >> 56) & 0xFF);
		}
		set
		{
			// The mask 0x00FFFFFFFFFFFFFF clears only the top byte. Because this is the top byte,
			// bits of value above 255 are shifted past bit 63 and lost instead of spilling into
			// another field, while a negative value sets the whole byte to 0xFF.
			NetworkintsPack5 = ((intsPack5 & 0xFFFFFFFFFFFFFFuL) | (ulong)((long)value << 56));
			_direction = value;
		}
	}

	public int objectInt1
	{
		get
		{
			_objectInt1 = (int)(intsPack6 & 0xFF);
			return (int)(intsPack6 & 0xFF);
		}
		set
		{
			// Same layout as intsPack5, but for intsPack6 with dirty bit 0x40; value must stay
			// within 0–255.
			NetworkintsPack6 = ((intsPack6 & 0xFFFFFFFFFFFFFF00uL) | (ulong)value);
			_objectInt1 = value;
		}
	}

	public int objectInt2
	{
		get
		{
			_objectInt2 = (int)((intsPack6 >> 8) & 0xFF);
			return (int)((intsPack6 >> 8) & 0xFF);
		}
		set
		{
			// Bits 8–15 of intsPack6.
			NetworkintsPack6 = ((intsPack6 & 0xFFFFFFFFFFFF00FFuL) | (ulong)((long)value << 8));
			_objectInt2 = value;
		}
	}

	public int objectInt3
	{
		get
		{
			_objectInt3 = (int)((intsPack6 >> 16) & 0xFF);
			return (int)((intsPack6 >> 16) & 0xFF);
		}
		set
		{
			// Bits 16–23.
			NetworkintsPack6 = ((intsPack6 & 0xFFFFFFFFFF00FFFFuL) | (ulong)((long)value << 16));
			_objectInt3 = value;
		}
	}

	public int objectInt4
	{
		get
		{
			_objectInt4 = (int)((intsPack6 >> 24) & 0xFF);
			return (int)((intsPack6 >> 24) & 0xFF);
		}
		set
		{
			// Bits 24–31.
			NetworkintsPack6 = ((intsPack6 & 0xFFFFFFFF00FFFFFFuL) | (ulong)((long)value << 24));
			_objectInt4 = value;
		}
	}

	public int objectInt5
	{
		get
		{
			_objectInt5 = (int)((intsPack6 >> 32) & 0xFF);
			return (int)((intsPack6 >> 32) & 0xFF);
		}
		set
		{
			// Bits 32–39.
			NetworkintsPack6 = ((intsPack6 & 0xFFFFFF00FFFFFFFFuL) | (ulong)((long)value << 32));
			_objectInt5 = value;
		}
	}

	public int objectInt6
	{
		get
		{
			_objectInt6 = (int)((intsPack6 >> 40) & 0xFF);
			return (int)((intsPack6 >> 40) & 0xFF);
		}
		set
		{
			// Bits 40–47.
			NetworkintsPack6 = ((intsPack6 & 0xFFFF00FFFFFFFFFFuL) | (ulong)((long)value << 40));
			_objectInt6 = value;
		}
	}

	public int objectInt7
	{
		get
		{
			_objectInt7 = (int)((intsPack6 >> 48) & 0xFF);
			return (int)((intsPack6 >> 48) & 0xFF);
		}
		set
		{
			// Bits 48–55.
			NetworkintsPack6 = ((intsPack6 & 0xFF00FFFFFFFFFFFFuL) | (ulong)((long)value << 48));
			_objectInt7 = value;
		}
	}

	public int objectInt8
	{
		get
		{
			_objectInt8 = (int)((intsPack6 >> 56) & 0xFF);
			return (int)((intsPack6 >> 56) & 0xFF);
		}
		set
		{
			// Top byte; oversized values are truncated, as in direction.
			NetworkintsPack6 = ((intsPack6 & 0xFFFFFFFFFFFFFFuL) | (ulong)((long)value << 56));
			_objectInt8 = value;
		}
	}

	private void UNetVersion()
	{
	}

	/// <summary>
	/// SetSyncVar stores the value and sets dirty bit 0x1 when it differs from the current one.
	/// Assigning objectFloat1 directly skips the dirty bit, so delta updates do not carry the
	/// change.
	/// </summary>
	public float NetworkobjectFloat1
	{
		get
		{
			return objectFloat1;
		}
		set
		{
			SetSyncVar(value, ref objectFloat1, 1u);
		}
	}

	public float NetworkobjectFloat2
	{
		get
		{
			return objectFloat2;
		}
		set
		{
			SetSyncVar(value, ref objectFloat2, 2u);
		}
	}

	public string NetworkobjectString1
	{
		get
		{
			return objectString1;
		}
		set
		{
			SetSyncVar(value, ref objectString1, 4u);
		}
	}

	public string NetworkobjectString2
	{
		get
		{
			return objectString2;
		}
		set
		{
			SetSyncVar(value, ref objectString2, 8u);
		}
	}

	/// <summary>
	/// Dirty bit 0x10; the whole 64-bit pack is resent whenever any byte in it changes.
	/// </summary>
	public ulong NetworkintsPack
	{
		get
		{
			return intsPack;
		}
		set
		{
			SetSyncVar(value, ref intsPack, 16u);
		}
	}

	/// <summary>
	/// Every byte property of intsPack5 writes through here, so changing one byte resends all
	/// eight.
	/// </summary>
	public ulong NetworkintsPack5
	{
		get
		{
			return intsPack5;
		}
		set
		{
			SetSyncVar(value, ref intsPack5, 32u);
		}
	}

	public ulong NetworkintsPack6
	{
		get
		{
			return intsPack6;
		}
		set
		{
			SetSyncVar(value, ref intsPack6, 64u);
		}
	}

	/// <summary>
	/// Every flag property writes through here, so changing one flag resends all 32 bits.
	/// </summary>
	public uint NetworkboolsPack2
	{
		get
		{
			return boolsPack2;
		}
		set
		{
			SetSyncVar(value, ref boolsPack2, 128u);
		}
	}

	public string NetworkobjectName
	{
		get
		{
			return objectName;
		}
		set
		{
			SetSyncVar(value, ref objectName, 256u);
		}
	}

	public string NetworkstartingChunkRealDescription
	{
		get
		{
			return startingChunkRealDescription;
		}
		set
		{
			SetSyncVar(value, ref startingChunkRealDescription, 512u);
		}
	}

	/// <summary>
	/// Wraps the inherited startingPosition with dirty bit 0x400.
	/// </summary>
	public Vector2 NetworkstartingPosition
	{
		get
		{
			return startingPosition;
		}
		set
		{
			SetSyncVar(value, ref startingPosition, 1024u);
		}
	}

	/// <summary>
	/// The chest items take bits 0x800, 0x1000 and 0x2000; RevertAllVars empties all three through
	/// these setters.
	/// </summary>
	public string NetworkchestItem1
	{
		get
		{
			return chestItem1;
		}
		set
		{
			SetSyncVar(value, ref chestItem1, 2048u);
		}
	}

	public string NetworkchestItem2
	{
		get
		{
			return chestItem2;
		}
		set
		{
			SetSyncVar(value, ref chestItem2, 4096u);
		}
	}

	public string NetworkchestItem3
	{
		get
		{
			return chestItem3;
		}
		set
		{
			SetSyncVar(value, ref chestItem3, 8192u);
		}
	}

	public Vector2 NetworkstartingBoxColliderSize
	{
		get
		{
			return startingBoxColliderSize;
		}
		set
		{
			SetSyncVar(value, ref startingBoxColliderSize, 16384u);
		}
	}

	public Vector2 NetworkstartingBoxColliderOffset
	{
		get
		{
			return startingBoxColliderOffset;
		}
		set
		{
			SetSyncVar(value, ref startingBoxColliderOffset, 32768u);
		}
	}

	public Vector2 NetworkstartingSpriteBoxColliderSize
	{
		get
		{
			return startingSpriteBoxColliderSize;
		}
		set
		{
			SetSyncVar(value, ref startingSpriteBoxColliderSize, 65536u);
		}
	}

	public Vector2 NetworkstartingSpriteBoxColliderOffset
	{
		get
		{
			return startingSpriteBoxColliderOffset;
		}
		set
		{
			SetSyncVar(value, ref startingSpriteBoxColliderOffset, 131072u);
		}
	}

	public Vector2 NetworkstartingObjectSpritePosition
	{
		get
		{
			return startingObjectSpritePosition;
		}
		set
		{
			SetSyncVar(value, ref startingObjectSpritePosition, 262144u);
		}
	}

	/// <summary>
	/// Dirty bit 0x80000.
	/// </summary>
	public float NetworkdamageTotal
	{
		get
		{
			return damageTotal;
		}
		set
		{
			SetSyncVar(value, ref damageTotal, 524288u);
		}
	}

	/// <summary>
	/// NetworkInstanceId values use dirty bits 0x100000, 0x400000, 0x800000, 0x1000000 and
	/// 0x4000000.
	/// </summary>
	public NetworkInstanceId NetworkobjectAgentID
	{
		get
		{
			return objectAgentID;
		}
		set
		{
			SetSyncVar(value, ref objectAgentID, 1048576u);
		}
	}

	public string NetworkstartingObjectSprite
	{
		get
		{
			return startingObjectSprite;
		}
		set
		{
			SetSyncVar(value, ref startingObjectSprite, 2097152u);
		}
	}

	public NetworkInstanceId NetworktrapSwitch
	{
		get
		{
			return trapSwitch;
		}
		set
		{
			SetSyncVar(value, ref trapSwitch, 4194304u);
		}
	}

	public NetworkInstanceId NetworknetworkInstanceId2
	{
		get
		{
			return networkInstanceId2;
		}
		set
		{
			SetSyncVar(value, ref networkInstanceId2, 8388608u);
		}
	}

	public NetworkInstanceId NetworknetworkInstanceId3
	{
		get
		{
			return networkInstanceId3;
		}
		set
		{
			SetSyncVar(value, ref networkInstanceId3, 16777216u);
		}
	}

	/// <summary>
	/// Dirty bit 0x2000000, between networkInstanceId3 and networkInstanceId1.
	/// </summary>
	public Color Networkcolor1
	{
		get
		{
			return color1;
		}
		set
		{
			SetSyncVar(value, ref color1, 33554432u);
		}
	}

	public NetworkInstanceId NetworknetworkInstanceId1
	{
		get
		{
			return networkInstanceId1;
		}
		set
		{
			SetSyncVar(value, ref networkInstanceId1, 67108864u);
		}
	}

	public Vector2 Networkvector2_1
	{
		get
		{
			return vector2_1;
		}
		set
		{
			SetSyncVar(value, ref vector2_1, 134217728u);
		}
	}

	public Vector2 Networkvector2_2
	{
		get
		{
			return vector2_2;
		}
		set
		{
			SetSyncVar(value, ref vector2_2, 268435456u);
		}
	}

	public Vector2 Networkvector2_3
	{
		get
		{
			return vector2_3;
		}
		set
		{
			SetSyncVar(value, ref vector2_3, 536870912u);
		}
	}

	public Vector2 Networkvector2_4
	{
		get
		{
			return vector2_4;
		}
		set
		{
			// 0x40000000 (bit 30) is the highest bit in use; the 31 SyncVars here take bits 0–30
			// of the dirty mask.
			SetSyncVar(value, ref vector2_4, 1073741824u);
		}
	}

	/// <summary>
	/// Client-side handler found by hash. When no client is active it logs an error and does not
	/// run the Rpc method.
	/// </summary>
	protected static void InvokeRpcRpcDestroyLightReal(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDestroyLightReal called on server.");
		}
		else
		{
			((ObjectMultObject)obj).RpcDestroyLightReal();
		}
	}

	/// <summary>
	/// effectNum travels as a packed uint and is cast back to int.
	/// </summary>
	protected static void InvokeRpcRpcPlayObjectSpriteEffect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcPlayObjectSpriteEffect called on server.");
		}
		else
		{
			((ObjectMultObject)obj).RpcPlayObjectSpriteEffect((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads the single string argument written by CallRpcSetObjectSprite.
	/// </summary>
	protected static void InvokeRpcRpcSetObjectSprite(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetObjectSprite called on server.");
		}
		else
		{
			((ObjectMultObject)obj).RpcSetObjectSprite(reader.ReadString());
		}
	}

	/// <summary>
	/// Arguments are read as string, then Vector3, the order CallRpcAddAttachmentImage writes them.
	/// </summary>
	protected static void InvokeRpcRpcAddAttachmentImage(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAddAttachmentImage called on server.");
		}
		else
		{
			((ObjectMultObject)obj).RpcAddAttachmentImage(reader.ReadString(), reader.ReadVector3());
		}
	}

	/// <summary>
	/// No arguments to read.
	/// </summary>
	protected static void InvokeRpcRpcRemoveAttachmentImage(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcRemoveAttachmentImage called on server.");
		}
		else
		{
			((ObjectMultObject)obj).RpcRemoveAttachmentImage();
		}
	}

	/// <summary>
	/// Arguments are read as string, then bool, the order CallRpcSayDialogueObject writes them.
	/// </summary>
	protected static void InvokeRpcRpcSayDialogueObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSayDialogueObject called on server.");
		}
		else
		{
			((ObjectMultObject)obj).RpcSayDialogueObject(reader.ReadString(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Works only while a server is active; on a client it logs and returns without sending
	/// anything.
	/// </summary>
	public void CallRpcDestroyLightReal()
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcDestroyLightReal called on client.");
			return;
		}
		// Message layout: a zero short, message type 2, the packed RPC hash, this object's netId,
		// then the arguments. Receivers read the arguments back in the same order.
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcDestroyLightReal);
		// The netId lets each client find its own instance of this object.
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// Sent on channel 0, not on the class's channel 3.
		SendRPCInternal(networkWriter, 0, "RpcDestroyLightReal");
	}

	public void CallRpcPlayObjectSpriteEffect(int effectNum)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcPlayObjectSpriteEffect called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcPlayObjectSpriteEffect);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// Packed encoding keeps effectNum 0 to a single byte.
		networkWriter.WritePackedUInt32((uint)effectNum);
		SendRPCInternal(networkWriter, 0, "RpcPlayObjectSpriteEffect");
	}

	public void CallRpcSetObjectSprite(string newSprite)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcSetObjectSprite called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcSetObjectSprite);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// newSprite is the only argument.
		networkWriter.Write(newSprite);
		SendRPCInternal(networkWriter, 0, "RpcSetObjectSprite");
	}

	public void CallRpcAddAttachmentImage(string newSprite, Vector3 pos)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcAddAttachmentImage called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcAddAttachmentImage);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(newSprite);
		// pos follows newSprite; InvokeRpcRpcAddAttachmentImage reads them in this order.
		networkWriter.Write(pos);
		SendRPCInternal(networkWriter, 0, "RpcAddAttachmentImage");
	}

	public void CallRpcRemoveAttachmentImage()
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcRemoveAttachmentImage called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcRemoveAttachmentImage);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// Carries only the header and netId.
		SendRPCInternal(networkWriter, 0, "RpcRemoveAttachmentImage");
	}

	public void CallRpcSayDialogueObject(string type, bool importantText)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcSayDialogueObject called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcSayDialogueObject);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(type);
		// importantText follows type, matching the read order in InvokeRpcRpcSayDialogueObject.
		networkWriter.Write(importantText);
		SendRPCInternal(networkWriter, 0, "RpcSayDialogueObject");
	}

	/// <summary>
	/// Must match the channel in the NetworkSettings attribute.
	/// </summary>
	public override int GetNetworkChannel()
	{
		return 3;
	}

	/// <summary>
	/// Runs once before the type is first used. It registers each RPC hash with its InvokeRpc
	/// handler so clients can dispatch incoming messages; the hashes must equal those the CallRpc
	/// methods write.
	/// </summary>
	static ObjectMultObject()
	{
		kRpcRpcDestroyLightReal = 1497763198;
		NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultObject), kRpcRpcDestroyLightReal, InvokeRpcRpcDestroyLightReal);
		kRpcRpcPlayObjectSpriteEffect = -195793555;
		NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultObject), kRpcRpcPlayObjectSpriteEffect, InvokeRpcRpcPlayObjectSpriteEffect);
		kRpcRpcSetObjectSprite = -802674846;
		NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultObject), kRpcRpcSetObjectSprite, InvokeRpcRpcSetObjectSprite);
		kRpcRpcAddAttachmentImage = -1068629349;
		NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultObject), kRpcRpcAddAttachmentImage, InvokeRpcRpcAddAttachmentImage);
		kRpcRpcRemoveAttachmentImage = -1074443568;
		NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultObject), kRpcRpcRemoveAttachmentImage, InvokeRpcRpcRemoveAttachmentImage);
		kRpcRpcSayDialogueObject = 1973902334;
		NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultObject), kRpcRpcSayDialogueObject, InvokeRpcRpcSayDialogueObject);
		// Records this behaviour's name and channel 3 for UNET's script CRC check between client
		// and server.
		NetworkCRC.RegisterBehaviour("ObjectMultObject", 3);
	}

	/// <summary>
	/// Two modes: forceAll writes every SyncVar in bit order and returns true; otherwise the dirty
	/// mask is written once, followed by only the dirty fields in bit order.
	/// </summary>
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		// Base state is written first, and OnDeserialize also reads the base first.
		bool flag = base.OnSerialize(writer, forceAll);
		if (forceAll)
		{
			writer.Write(objectFloat1);
			writer.Write(objectFloat2);
			writer.Write(objectString1);
			writer.Write(objectString2);
			writer.WritePackedUInt64(intsPack);
			writer.WritePackedUInt64(intsPack5);
			writer.WritePackedUInt64(intsPack6);
			writer.WritePackedUInt32(boolsPack2);
			writer.Write(objectName);
			writer.Write(startingChunkRealDescription);
			// startingPosition sits between startingChunkRealDescription and chestItem1, matching
			// its bit 0x400.
			writer.Write(startingPosition);
			writer.Write(chestItem1);
			writer.Write(chestItem2);
			writer.Write(chestItem3);
			writer.Write(startingBoxColliderSize);
			writer.Write(startingBoxColliderOffset);
			writer.Write(startingSpriteBoxColliderSize);
			writer.Write(startingSpriteBoxColliderOffset);
			writer.Write(startingObjectSpritePosition);
			writer.Write(damageTotal);
			writer.Write(objectAgentID);
			writer.Write(startingObjectSprite);
			writer.Write(trapSwitch);
			writer.Write(networkInstanceId2);
			writer.Write(networkInstanceId3);
			writer.Write(color1);
			writer.Write(networkInstanceId1);
			writer.Write(vector2_1);
			writer.Write(vector2_2);
			writer.Write(vector2_3);
			writer.Write(vector2_4);
			return true;
		}
		// Tracks whether the dirty mask has been written, so it goes out exactly once, just before
		// the first dirty value.
		bool flag2 = false;
		if ((base.syncVarDirtyBits & 1u) != 0)
		{
			if (!flag2)
			{
				// Example: with dirty bits 0x22 the output is packed 0x22, then objectFloat2, then
				// intsPack5, and the reader consumes them in the same order.
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(objectFloat1);
		}
		if ((base.syncVarDirtyBits & 2u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(objectFloat2);
		}
		if ((base.syncVarDirtyBits & 4u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(objectString1);
		}
		if ((base.syncVarDirtyBits & 8u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(objectString2);
		}
		if ((base.syncVarDirtyBits & 0x10u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt64(intsPack);
		}
		if ((base.syncVarDirtyBits & 0x20u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt64(intsPack5);
		}
		if ((base.syncVarDirtyBits & 0x40u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt64(intsPack6);
		}
		if ((base.syncVarDirtyBits & 0x80u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt32(boolsPack2);
		}
		if ((base.syncVarDirtyBits & 0x100u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(objectName);
		}
		if ((base.syncVarDirtyBits & 0x200u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(startingChunkRealDescription);
		}
		if ((base.syncVarDirtyBits & 0x400u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(startingPosition);
		}
		if ((base.syncVarDirtyBits & 0x800u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(chestItem1);
		}
		if ((base.syncVarDirtyBits & 0x1000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(chestItem2);
		}
		if ((base.syncVarDirtyBits & 0x2000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(chestItem3);
		}
		if ((base.syncVarDirtyBits & 0x4000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(startingBoxColliderSize);
		}
		if ((base.syncVarDirtyBits & 0x8000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(startingBoxColliderOffset);
		}
		if ((base.syncVarDirtyBits & 0x10000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(startingSpriteBoxColliderSize);
		}
		if ((base.syncVarDirtyBits & 0x20000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(startingSpriteBoxColliderOffset);
		}
		if ((base.syncVarDirtyBits & 0x40000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(startingObjectSpritePosition);
		}
		if ((base.syncVarDirtyBits & 0x80000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(damageTotal);
		}
		if ((base.syncVarDirtyBits & 0x100000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(objectAgentID);
		}
		if ((base.syncVarDirtyBits & 0x200000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(startingObjectSprite);
		}
		if ((base.syncVarDirtyBits & 0x400000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(trapSwitch);
		}
		if ((base.syncVarDirtyBits & 0x800000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(networkInstanceId2);
		}
		if ((base.syncVarDirtyBits & 0x1000000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(networkInstanceId3);
		}
		if ((base.syncVarDirtyBits & 0x2000000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(color1);
		}
		if ((base.syncVarDirtyBits & 0x4000000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(networkInstanceId1);
		}
		if ((base.syncVarDirtyBits & 0x8000000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(vector2_1);
		}
		if ((base.syncVarDirtyBits & 0x10000000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(vector2_2);
		}
		if ((base.syncVarDirtyBits & 0x20000000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(vector2_3);
		}
		if ((base.syncVarDirtyBits & 0x40000000u) != 0)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(vector2_4);
		}
		// When nothing here is dirty the mask is still written, because OnDeserialize always reads
		// a mask first in this mode.
		if (!flag2)
		{
			writer.WritePackedUInt32(base.syncVarDirtyBits);
		}
		// Reports true if this class or the base wrote anything.
		return flag2 || flag;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		// Mirrors OnSerialize: base state first, then either every field or the mask followed by
		// the flagged fields.
		base.OnDeserialize(reader, initialState);
		// initialState matches the forceAll layout; every read must keep the writer's order and
		// types, such as packed UInt64 for the int packs.
		if (initialState)
		{
			objectFloat1 = reader.ReadSingle();
			objectFloat2 = reader.ReadSingle();
			objectString1 = reader.ReadString();
			objectString2 = reader.ReadString();
			intsPack = reader.ReadPackedUInt64();
			intsPack5 = reader.ReadPackedUInt64();
			intsPack6 = reader.ReadPackedUInt64();
			// Only the raw pack is replaced; the underscore mirrors update when their properties
			// are next read.
			boolsPack2 = reader.ReadPackedUInt32();
			objectName = reader.ReadString();
			startingChunkRealDescription = reader.ReadString();
			startingPosition = reader.ReadVector2();
			chestItem1 = reader.ReadString();
			chestItem2 = reader.ReadString();
			chestItem3 = reader.ReadString();
			startingBoxColliderSize = reader.ReadVector2();
			startingBoxColliderOffset = reader.ReadVector2();
			startingSpriteBoxColliderSize = reader.ReadVector2();
			startingSpriteBoxColliderOffset = reader.ReadVector2();
			startingObjectSpritePosition = reader.ReadVector2();
			damageTotal = reader.ReadSingle();
			objectAgentID = reader.ReadNetworkId();
			startingObjectSprite = reader.ReadString();
			trapSwitch = reader.ReadNetworkId();
			networkInstanceId2 = reader.ReadNetworkId();
			networkInstanceId3 = reader.ReadNetworkId();
			color1 = reader.ReadColor();
			networkInstanceId1 = reader.ReadNetworkId();
			vector2_1 = reader.ReadVector2();
			vector2_2 = reader.ReadVector2();
			vector2_3 = reader.ReadVector2();
			vector2_4 = reader.ReadVector2();
		}
		else
		{
			// Reading the mask as int keeps every bit in use, since bit 30 is the highest.
			int num = (int)reader.ReadPackedUInt32();
			if ((num & 1) != 0)
			{
				objectFloat1 = reader.ReadSingle();
			}
			if ((num & 2) != 0)
			{
				objectFloat2 = reader.ReadSingle();
			}
			if ((num & 4) != 0)
			{
				objectString1 = reader.ReadString();
			}
			if ((num & 8) != 0)
			{
				objectString2 = reader.ReadString();
			}
			if ((num & 0x10) != 0)
			{
				intsPack = reader.ReadPackedUInt64();
			}
			if ((num & 0x20) != 0)
			{
				intsPack5 = reader.ReadPackedUInt64();
			}
			if ((num & 0x40) != 0)
			{
				intsPack6 = reader.ReadPackedUInt64();
			}
			if ((num & 0x80) != 0)
			{
				boolsPack2 = reader.ReadPackedUInt32();
			}
			if ((num & 0x100) != 0)
			{
				objectName = reader.ReadString();
			}
			if ((num & 0x200) != 0)
			{
				startingChunkRealDescription = reader.ReadString();
			}
			if ((num & 0x400) != 0)
			{
				startingPosition = reader.ReadVector2();
			}
			if ((num & 0x800) != 0)
			{
				chestItem1 = reader.ReadString();
			}
			if ((num & 0x1000) != 0)
			{
				chestItem2 = reader.ReadString();
			}
			if ((num & 0x2000) != 0)
			{
				chestItem3 = reader.ReadString();
			}
			if ((num & 0x4000) != 0)
			{
				startingBoxColliderSize = reader.ReadVector2();
			}
			if ((num & 0x8000) != 0)
			{
				startingBoxColliderOffset = reader.ReadVector2();
			}
			if ((num & 0x10000) != 0)
			{
				startingSpriteBoxColliderSize = reader.ReadVector2();
			}
			if ((num & 0x20000) != 0)
			{
				startingSpriteBoxColliderOffset = reader.ReadVector2();
			}
			if ((num & 0x40000) != 0)
			{
				startingObjectSpritePosition = reader.ReadVector2();
			}
			if ((num & 0x80000) != 0)
			{
				damageTotal = reader.ReadSingle();
			}
			if ((num & 0x100000) != 0)
			{
				objectAgentID = reader.ReadNetworkId();
			}
			if ((num & 0x200000) != 0)
			{
				startingObjectSprite = reader.ReadString();
			}
			if ((num & 0x400000) != 0)
			{
				trapSwitch = reader.ReadNetworkId();
			}
			if ((num & 0x800000) != 0)
			{
				networkInstanceId2 = reader.ReadNetworkId();
			}
			if ((num & 0x1000000) != 0)
			{
				networkInstanceId3 = reader.ReadNetworkId();
			}
			if ((num & 0x2000000) != 0)
			{
				color1 = reader.ReadColor();
			}
			if ((num & 0x4000000) != 0)
			{
				networkInstanceId1 = reader.ReadNetworkId();
			}
			if ((num & 0x8000000) != 0)
			{
				vector2_1 = reader.ReadVector2();
			}
			if ((num & 0x10000000) != 0)
			{
				vector2_2 = reader.ReadVector2();
			}
			if ((num & 0x20000000) != 0)
			{
				vector2_3 = reader.ReadVector2();
			}
			if ((num & 0x40000000) != 0)
			{
				// Bit 30; a field added later needs a new bit in its setter, in OnSerialize and
				// here, in the same position.
				vector2_4 = reader.ReadVector2();
			}
		}
	}
}
