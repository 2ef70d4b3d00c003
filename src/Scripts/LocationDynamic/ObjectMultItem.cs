/*
 * Keeps an item's state in step between a UNet server and its clients. The server changes state
 * through the Network-prefixed setters, and each setter stores the value with SetSyncVar under its
 * own dirty bit. OnSerialize then writes either every field (the initial state) or the dirty mask
 * followed by only the flagged fields, and OnDeserialize reads them back in exactly the same
 * order. Small bools and bytes are packed into boolsPack2 and intsPack5, and properties read or
 * write their single bits or 8-bit slices. One client RPC, RpcFallInHole, is registered in the
 * static constructor and sent by CallRpcFallInHole.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine.Networking;

/// <summary>
/// Channel 4 must agree with GetNetworkChannel and with the value passed to
/// NetworkCRC.RegisterBehaviour; updates go out at most every 0.1 seconds.
/// </summary>
[NetworkSettings (channel = 4, sendInterval = 0.100f)]
public class ObjectMultItem : ObjectMultPlayfield {

	// synced variables
	[SyncVar]	public Vector3		multPos;
	[SyncVar]	public string		itemName;
	[SyncVar]	public bool			cantPickUp;
	[SyncVar]	public int			itemCount;
	[SyncVar]	public string		firstContents;
	[SyncVar]	public bool			justSpilled;
	[SyncVar]	public bool			dangerous;
	[SyncVar]	public bool			flashingRepeatedly;
	[SyncVar]	public bool			airborne;
	[SyncVar]	public NetworkInstanceId	ownerID;
	[SyncVar]	public string		spriteName;


	[SyncVar]	public bool			clientActionsAfterDrop;

	// ints pack
	[SyncVar]	public ulong		intsPack;

	// ints pack for a new slot
	[SyncVar]   public ulong        intsPack5;

	// bools pack for a new slot
	[SyncVar]   public uint         boolsPack2;

	[SyncVar]	public string objectName;
	// bool
	public bool _functional;
	/// <summary>
	/// These plain fields are not synced and are written only when the matching property is read or
	/// set. After OnDeserialize replaces boolsPack2, they keep their old value until the property
	/// is next used.
	/// </summary>
	public bool _hackable;
	public bool _interactable;
	public bool _someoneInteracting;
	public bool _noHighlighting;
	// ints
	public int _questNum;
	/// <summary>
	/// Same as the bool mirrors: these copy intsPack5 slices only when the matching property is
	/// touched.
	/// </summary>
	public int _startingChunk;
	public int _startingSector;
	public int _hazardDamage;


	// room where it originally spawned
	[SyncVar]	public string		startingChunkRealDescription;

	/// <summary>
	/// Hash that identifies RpcFallInHole in messages; the static constructor assigns it before any
	/// send or receive can use it.
	/// </summary>
	private static int kRpcRpcFallInHole;

	protected override void Awake()
	{
		base.Awake();
		// Only the server player in multiplayer does this. Every non-null connection is added to
		// playersObserving, and observers are rebuilt after each addition, so the item is visible
		// to every client already connected.
		if (gc.multiplayerMode && gc.serverPlayer)
		{
			foreach (NetworkConnection conn in NetworkServer.connections)
			{
				if (conn != null)
				{
					playersObserving.Add(conn);
					networkIdentity.RebuildObservers(true);
				}
			}
		}
	}


	[ClientRpc]
	public void RpcFallInHole ()
	{
		// The server player is skipped, so only clients run item.FallInHole(null) when the RPC
		// arrives.
		if (!gc.serverPlayer)
		{
			item.FallInHole(null);
		}
	}

	public override bool OnRebuildObservers (HashSet<NetworkConnection> observers, bool initial)
	{
		// The observer set is chosen by DoRebuildObservers in the base type; the returned bool
		// tells UNet whether this override filled the set.
		return DoRebuildObservers(observers, initial);
	}
	
	public override bool OnCheckObserver (NetworkConnection newObserver)
	{
		return DoCheckObserver(newObserver);
	}

	public bool functional {
		get {
			// Bit 0 of boolsPack2. The getter also refreshes _functional as a side effect.
			_functional = !((boolsPack2 >> 0 & 1) == 0);
			return !((boolsPack2 >> 0 & 1) == 0);
		}
		set {
			// The mask keeps every bit except bit 0, and value adds 1 or 0 there. Setting through
			// NetworkboolsPack2 marks the pack dirty so the change is sent.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & 4294967294u | Convert.ToUInt32(value));
			_functional = value;
		}
	}

	public bool hackable {
		get {
			_hackable = !((boolsPack2 >> 1 & 1) == 0);
			return !((boolsPack2 >> 1 & 1) == 0);
		}
		set {
			// Example: boolsPack2 = 5 (binary 101) and value true gives 5 & ~2 | 2 = 7. The getter
			// then reads 7 >> 1 & 1 = 1, which is true, and bits 0 and 2 are unchanged.
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & 4294967293u | Convert.ToUInt32(value) << 1);
			_hackable = value;
		}
	}

	public bool interactable {
		get {
			_interactable = !((boolsPack2 >> 2 & 1) == 0);
			return !((boolsPack2 >> 2 & 1) == 0);
		}
		set {
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & 4294967291u | Convert.ToUInt32(value) << 2);
			_interactable = value;
		}
	}

	public bool someoneInteracting {
		get {
			_someoneInteracting = !((boolsPack2 >> 3 & 1) == 0);
			return !((boolsPack2 >> 3 & 1) == 0);
		}
		set {
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & 4294967287u | Convert.ToUInt32(value) << 3);
			_someoneInteracting = value;
		}
	}

	public bool noHighlighting {
		get {
			_noHighlighting = !((boolsPack2 >> 4 & 1) == 0);
			return !((boolsPack2 >> 4 & 1) == 0);
		}
		set {
			NetworkboolsPack2 = Convert.ToUInt32(boolsPack2 & 4294967279u | Convert.ToUInt32(value) << 4);
			_noHighlighting = value;
		}
	}

	/// <summary>
	/// The four ints share intsPack5 in 8-bit slices: questNum is bits 0–7, startingChunk 8–15,
	/// startingSector 16–23 and hazardDamage 24–31. Setters don't mask value, so callers must keep
	/// it in 0–255, or the extra bits land in the next slice.
	/// </summary>
	public int questNum {
		get {
			_questNum = (int) (intsPack5 >> 0 & 255);
			return (int) (intsPack5 >> 0 & 255);
		}
		set {
			NetworkintsPack5 = intsPack5 & 18446744073709551360u | (ulong) value;
			_questNum = value;
		}
	}

	public int startingChunk {
		get {
			_startingChunk = (int) (intsPack5 >> 8 & 255);
			return (int) (intsPack5 >> 8 & 255);
		}
		set {
			// Example: intsPack5 = 5 (questNum 5) and value 3 gives 5 | 3 << 8 = 773.
			// startingChunk reads 773 >> 8 & 255 = 3, and questNum still reads 773 & 255 = 5.
			NetworkintsPack5 = intsPack5 & 18446744073709486335u | (ulong) value << 8;
			_startingChunk = value;
		}
	}

	public int startingSector {
		get {
			_startingSector = (int) (intsPack5 >> 16 & 255);
			return (int) (intsPack5 >> 16) & 255;
		}
		set {
			NetworkintsPack5 = intsPack5 & 18446744073692839935u | (ulong) value << 16;
			_startingSector = value;
		}
	}

	public int hazardDamage {
		get {
			_hazardDamage = (int) (intsPack5 >> 24 & 255);
			return (int) (intsPack5 >> 24) & 255;
		}
		set {
			// The mask clears only bits 24–31, so any higher bits of intsPack5 pass through
			// unchanged.
			NetworkintsPack5 = intsPack5 & 18446744069431361535u | (ulong) value << 24;
			_hazardDamage = value;
		}
	}

	private void UNetVersion() {}

	/// <summary>
	/// Each Network setter routes through SetSyncVar with one dirty bit, from 1 up to 131072, so
	/// assigning a field directly would skip marking it. Each bit must match the one OnSerialize
	/// and OnDeserialize test for that field.
	/// </summary>
	public Vector3 NetworkmultPos {
		get {
			return multPos;
		}
		[param: In]
		set {
			SetSyncVar(value, ref multPos, 1u);
		}
	}

	public string NetworkitemName {
		get {
			return itemName;
		}
		[param: In]
		set {
			SetSyncVar(value, ref itemName, 2u);
		}
	}

	public bool NetworkcantPickUp {
		get {
			return cantPickUp;
		}
		[param: In]
		set {
			SetSyncVar(value, ref cantPickUp, 4u);
		}
	}

	public int NetworkitemCount {
		get {
			return itemCount;
		}
		[param: In]
		set {
			SetSyncVar(value, ref itemCount, 8u);
		}
	}

	public string NetworkfirstContents {
		get {
			return firstContents;
		}
		[param: In]
		set {
			SetSyncVar(value, ref firstContents, 16u);
		}
	}

	public bool NetworkjustSpilled {
		get {
			return justSpilled;
		}
		[param: In]
		set {
			SetSyncVar(value, ref justSpilled, 32u);
		}
	}

	public bool Networkdangerous {
		get {
			return dangerous;
		}
		[param: In]
		set {
			SetSyncVar(value, ref dangerous, 64u);
		}
	}

	public bool NetworkflashingRepeatedly {
		get {
			return flashingRepeatedly;
		}
		[param: In]
		set {
			SetSyncVar(value, ref flashingRepeatedly, 128u);
		}
	}

	public bool Networkairborne {
		get {
			return airborne;
		}
		[param: In]
		set {
			SetSyncVar(value, ref airborne, 256u);
		}
	}

	public NetworkInstanceId NetworkownerID {
		get {
			return ownerID;
		}
		[param: In]
		set {
			SetSyncVar(value, ref ownerID, 512u);
		}
	}

	public string NetworkspriteName {
		get {
			return spriteName;
		}
		[param: In]
		set {
			SetSyncVar(value, ref spriteName, 1024u);
		}
	}

	public bool NetworkclientActionsAfterDrop {
		get {
			return clientActionsAfterDrop;
		}
		[param: In]
		set {
			SetSyncVar(value, ref clientActionsAfterDrop, 2048u);
		}
	}

	public ulong NetworkintsPack {
		get {
			return intsPack;
		}
		[param: In]
		set {
			SetSyncVar(value, ref intsPack, 4096u);
		}
	}

	public ulong NetworkintsPack5 {
		get {
			return intsPack5;
		}
		[param: In]
		set {
			SetSyncVar(value, ref intsPack5, 8192u);
		}
	}

	public uint NetworkboolsPack2 {
		get {
			return boolsPack2;
		}
		[param: In]
		set {
			SetSyncVar(value, ref boolsPack2, 16384u);
		}
	}

	public string NetworkobjectName {
		get {
			return objectName;
		}
		[param: In]
		set {
			SetSyncVar(value, ref objectName, 32768u);
		}
	}

	public string NetworkstartingChunkRealDescription {
		get {
			return startingChunkRealDescription;
		}
		[param: In]
		set {
			SetSyncVar(value, ref startingChunkRealDescription, 65536u);
		}
	}

	/// <summary>
	/// startingPosition comes from the base type but is synced here under bit 131072, the last
	/// field written and read.
	/// </summary>
	public Vector2 NetworkstartingPosition {
		get {
			return startingPosition;
		}
		[param: In]
		set {
			SetSyncVar(value, ref startingPosition, 131072u);
		}
	}

	protected static void InvokeRpcRpcFallInHole (NetworkBehaviour obj, NetworkReader reader)
	{
		// Runs when the RPC arrives; it refuses to act unless a client is active, then calls
		// RpcFallInHole on the target instance.
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcFallInHole called on server.");
			return;
		}
		((ObjectMultItem)obj).RpcFallInHole();
	}

	public void CallRpcFallInHole ()
	{
		// Only an active server may send. The message carries two short header values, the RPC
		// hash and this object's netId, and is sent on channel 0.
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"RPC Function RpcFallInHole called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcFallInHole);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		SendRPCInternal(networkWriter, 0, "RpcFallInHole");
	}

	static ObjectMultItem()
	{
		// The delegate is registered under this hash so that incoming RPCs carrying it reach
		// InvokeRpcRpcFallInHole.
		kRpcRpcFallInHole = -1754822408;
		NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultItem), kRpcRpcFallInHole, InvokeRpcRpcFallInHole);
		NetworkCRC.RegisterBehaviour("ObjectMultItem", 4);
	}

	public override int GetNetworkChannel()
	{
		return 4;
	}

	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		// The base type's data is written first, so OnDeserialize must also read the base before
		// this type's fields.
		bool baseWrote = base.OnSerialize(writer, forceAll);
		// The initial or full update writes every field in a fixed order with no mask.
		// OnDeserialize with initialState reads the same order, so both lists must change
		// together.
		if (forceAll)
		{
			writer.Write(multPos);
			writer.Write(itemName);
			writer.Write(cantPickUp);
			writer.WritePackedUInt32((uint) itemCount);
			writer.Write(firstContents);
			writer.Write(justSpilled);
			writer.Write(dangerous);
			writer.Write(flashingRepeatedly);
			writer.Write(airborne);
			writer.Write(ownerID);
			writer.Write(spriteName);
			writer.Write(clientActionsAfterDrop);
			writer.WritePackedUInt64(intsPack);
			writer.WritePackedUInt64(intsPack5);
			writer.WritePackedUInt32(boolsPack2);
			writer.Write(objectName);
			writer.Write(startingChunkRealDescription);
			writer.Write(startingPosition);
			return true;
		}
		// The dirty mask is written once, just before the first changed field. The reader takes it
		// as the first value and uses it to know which fields follow.
		bool wroteSyncVar = false;
		if ((base.syncVarDirtyBits & 1u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(multPos);
		}
		if ((base.syncVarDirtyBits & 2u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(itemName);
		}
		if ((base.syncVarDirtyBits & 4u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(cantPickUp);
		}
		if ((base.syncVarDirtyBits & 8u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.WritePackedUInt32((uint) itemCount);
		}
		if ((base.syncVarDirtyBits & 16u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(firstContents);
		}
		if ((base.syncVarDirtyBits & 32u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(justSpilled);
		}
		if ((base.syncVarDirtyBits & 64u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(dangerous);
		}
		if ((base.syncVarDirtyBits & 128u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(flashingRepeatedly);
		}
		if ((base.syncVarDirtyBits & 256u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(airborne);
		}
		if ((base.syncVarDirtyBits & 512u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(ownerID);
		}
		if ((base.syncVarDirtyBits & 1024u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(spriteName);
		}
		if ((base.syncVarDirtyBits & 2048u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(clientActionsAfterDrop);
		}
		if ((base.syncVarDirtyBits & 4096u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.WritePackedUInt64(intsPack);
		}
		if ((base.syncVarDirtyBits & 8192u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.WritePackedUInt64(intsPack5);
		}
		if ((base.syncVarDirtyBits & 16384u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.WritePackedUInt32(boolsPack2);
		}
		if ((base.syncVarDirtyBits & 32768u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(objectName);
		}
		if ((base.syncVarDirtyBits & 65536u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(startingChunkRealDescription);
		}
		if ((base.syncVarDirtyBits & 131072u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(startingPosition);
		}
		// With nothing dirty, a mask of zero is still written so the reader always finds a mask to
		// read.
		if (!wroteSyncVar)
		{
			writer.WritePackedUInt32(base.syncVarDirtyBits);
		}
		// Reports true when this type or the base wrote changed data.
		return wroteSyncVar | baseWrote;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
		// The full state is read in the same order as OnSerialize's forceAll branch.
		if (initialState)
		{
			multPos = reader.ReadVector3();
			itemName = reader.ReadString();
			cantPickUp = reader.ReadBoolean();
			itemCount = (int) reader.ReadPackedUInt32();
			firstContents = reader.ReadString();
			justSpilled = reader.ReadBoolean();
			dangerous = reader.ReadBoolean();
			flashingRepeatedly = reader.ReadBoolean();
			airborne = reader.ReadBoolean();
			ownerID = reader.ReadNetworkId();
			spriteName = reader.ReadString();
			clientActionsAfterDrop = reader.ReadBoolean();
			intsPack = reader.ReadPackedUInt64();
			intsPack5 = reader.ReadPackedUInt64();
         		boolsPack2 = reader.ReadPackedUInt32();
			objectName = reader.ReadString();
			startingChunkRealDescription = reader.ReadString();
			startingPosition = reader.ReadVector2();
			return;
		}
		// Example: a mask of 16392 (8 | 16384) reads only itemCount and then boolsPack2, leaving
		// every other field as it was.
		int num = (int)reader.ReadPackedUInt32();
		if ((num & 1) != 0)
		{
			multPos = reader.ReadVector3();
		}
		if ((num & 2) != 0)
		{
			itemName = reader.ReadString();
		}
		if ((num & 4) != 0)
		{
			cantPickUp = reader.ReadBoolean();
		}
		if ((num & 8) != 0)
		{
			itemCount = (int) reader.ReadPackedUInt32();
		}
		if ((num & 16) != 0)
		{
			firstContents = reader.ReadString();
		}
		if ((num & 32) != 0)
		{
			justSpilled = reader.ReadBoolean();
		}
		if ((num & 64) != 0)
		{
			dangerous = reader.ReadBoolean();
		}
		if ((num & 128) != 0)
		{
			flashingRepeatedly = reader.ReadBoolean();
		}
		if ((num & 256) != 0)
		{
			airborne = reader.ReadBoolean();
		}
		if ((num & 512) != 0)
		{
			ownerID = reader.ReadNetworkId();
		}
		if ((num & 1024) != 0)
		{
			spriteName = reader.ReadString();
		}
		if ((num & 2048) != 0)
		{
			clientActionsAfterDrop = reader.ReadBoolean();
		}
		if ((num & 4096) != 0)
		{
			intsPack = reader.ReadPackedUInt64();
		}
		if ((num & 8192) != 0)
		{
			intsPack5 = reader.ReadPackedUInt64();
		}
		if ((num & 16384) != 0)
		{
			boolsPack2 = reader.ReadPackedUInt32();
		}
		if ((num & 32768) != 0)
		{
			objectName = reader.ReadString();
		}
		if ((num & 65536) != 0)
		{
			startingChunkRealDescription = reader.ReadString();
		}
		if ((num & 131072) != 0)
		{
			startingPosition = reader.ReadVector2();
		}
	}
}
