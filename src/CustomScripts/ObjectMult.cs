/*
 * Sends this networked object's synced fields between server and clients with Unity's UNET
 * NetworkWriter and NetworkReader, on top of whatever the ObjectMultPlayfield base class sends.
 * OnSerialize either writes every field in a fixed order when a full state is forced, or writes a
 * dirty-bit mask followed by only the fields whose bits are set. OnDeserialize reads the same two
 * layouts back, calling the base first just as the writer does. Both methods have to agree exactly
 * on field order, on the bit assigned to each field and on each field's encoding, or every value
 * after the first mismatch is read from the wrong bytes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using Pathfinding;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Returns true when this class or the base wrote anything, which tells the networking layer
	/// whether there is data to send.
	/// </summary>
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		// The base data is written first so it sits ahead of this class's fields in the stream,
		// matching the base.OnDeserialize call that opens the reader.
		bool flag = base.OnSerialize(writer, forceAll);
		// The full-state layout has no mask: all 31 fields are written in the order the
		// initialState branch of OnDeserialize reads them. Inserting, removing or reordering a
		// field here means changing that branch the same way.
		if (forceAll)
		{
			writer.WritePackedUInt64(this.intsPack);
			writer.WritePackedUInt64(this.intsPack5);
			writer.WritePackedUInt32(this.boolsPack2);
			writer.Write(this.objectName);
			writer.Write(this.startingChunkRealDescription);
			writer.Write(this.startingPosition);
			writer.WritePackedUInt64(this.intsPack2);
			writer.WritePackedUInt64(this.intsPack3);
			writer.WritePackedUInt64(this.intsPack4);
			writer.WritePackedUInt64(this.intsPack6);
			writer.WritePackedUInt32(this.boolsPack);
			writer.Write(this.equippedWeapon);
			writer.Write(this.employerID);
			writer.Write(this.followingID);
			writer.Write(this.opponentID);
			writer.Write(this.randomSeedLetter);
			// Signed ints go through a uint cast so they can be packed. In an unchecked context -1
			// becomes 4294967295 and needs five packed bytes, while small non-negative values such
			// as 7 take one byte. The reader casts back to int, so -1 comes back as -1.
			writer.WritePackedUInt32((uint)this.randomSeedNum);
			writer.Write(this.serverVersion);
			writer.Write(this.multPos);
			writer.Write(this.gameCode);
			writer.Write(this.bigQuestTarget1);
			writer.Write(this.bigQuestTarget2);
			writer.Write(this.originalName);
			writer.Write(this.playerUniqueID);
			writer.Write(this.agentName);
			writer.Write(this.assignedObjectRealID);
			writer.WritePackedUInt32((uint)this.currentHealth);
			writer.Write(this.bodyType);
			writer.Write(this.realName);
			writer.WritePackedUInt32((uint)this.playerUniqueNum);
			writer.WritePackedUInt32((uint)this.bigQuestObjectCount);
			// Full state always counts as written, so whatever the base returned does not matter
			// here.
			return true;
		}
		// flag2 records whether the mask has been written yet. It is written lazily, right before
		// the first dirty field.
		bool flag2 = false;
		// Bits are assigned in the same order as the full dump, from 1 for intsPack up to
		// 1073741824 (bit 30) for bigQuestObjectCount. Each block tests one bit and writes only
		// that field.
		if ((base.syncVarDirtyBits & 1u) != 0u)
		{
			if (!flag2)
			{
				// The whole syncVarDirtyBits value goes out once, so the reader learns every field
				// that follows from a single mask. For example, a mask of 2052 (4 + 2048) is
				// followed by boolsPack2 and then equippedWeapon, and nothing else.
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt64(this.intsPack);
		}
		if ((base.syncVarDirtyBits & 2u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt64(this.intsPack5);
		}
		if ((base.syncVarDirtyBits & 4u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt32(this.boolsPack2);
		}
		if ((base.syncVarDirtyBits & 8u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.objectName);
		}
		if ((base.syncVarDirtyBits & 16u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.startingChunkRealDescription);
		}
		if ((base.syncVarDirtyBits & 32u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			// Vector2 fields go through plain Write rather than a packed call, so the reader must
			// use ReadVector2 for them.
			writer.Write(this.startingPosition);
		}
		if ((base.syncVarDirtyBits & 64u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt64(this.intsPack2);
		}
		if ((base.syncVarDirtyBits & 128u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt64(this.intsPack3);
		}
		if ((base.syncVarDirtyBits & 256u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt64(this.intsPack4);
		}
		if ((base.syncVarDirtyBits & 512u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt64(this.intsPack6);
		}
		if ((base.syncVarDirtyBits & 1024u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt32(this.boolsPack);
		}
		if ((base.syncVarDirtyBits & 2048u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.equippedWeapon);
		}
		if ((base.syncVarDirtyBits & 4096u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			// The three ID fields here and assignedObjectRealID are read back with ReadNetworkId,
			// so any change to their type has to be made on both sides.
			writer.Write(this.employerID);
		}
		if ((base.syncVarDirtyBits & 8192u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.followingID);
		}
		if ((base.syncVarDirtyBits & 16384u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.opponentID);
		}
		if ((base.syncVarDirtyBits & 32768u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.randomSeedLetter);
		}
		if ((base.syncVarDirtyBits & 65536u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt32((uint)this.randomSeedNum);
		}
		if ((base.syncVarDirtyBits & 131072u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.serverVersion);
		}
		if ((base.syncVarDirtyBits & 262144u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.multPos);
		}
		if ((base.syncVarDirtyBits & 524288u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.gameCode);
		}
		if ((base.syncVarDirtyBits & 1048576u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.bigQuestTarget1);
		}
		if ((base.syncVarDirtyBits & 2097152u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.bigQuestTarget2);
		}
		if ((base.syncVarDirtyBits & 4194304u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.originalName);
		}
		if ((base.syncVarDirtyBits & 8388608u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.playerUniqueID);
		}
		if ((base.syncVarDirtyBits & 16777216u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.agentName);
		}
		if ((base.syncVarDirtyBits & 33554432u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.assignedObjectRealID);
		}
		if ((base.syncVarDirtyBits & 67108864u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			// currentHealth uses the same int-to-uint packing as randomSeedNum, so a negative
			// health value costs five bytes but still round-trips.
			writer.WritePackedUInt32((uint)this.currentHealth);
		}
		if ((base.syncVarDirtyBits & 134217728u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.bodyType);
		}
		if ((base.syncVarDirtyBits & 268435456u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.realName);
		}
		if ((base.syncVarDirtyBits & 536870912u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt32((uint)this.playerUniqueNum);
		}
		if ((base.syncVarDirtyBits & 1073741824u) != 0u)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			// Bit 30 is the highest bit this method tests.
			writer.WritePackedUInt32((uint)this.bigQuestObjectCount);
		}
		// When no tested bit is set, the mask is still written. The delta branch of OnDeserialize
		// always reads a mask first, and it would fall out of step without one.
		if (!flag2)
		{
			writer.WritePackedUInt32(base.syncVarDirtyBits);
		}
		// flag2 alone decides whether this class contributed data. Note that it stays false in the
		// case just above, even though a mask was written.
		return flag2 || flag;
	}

	/// <summary>
	/// Mirrors OnSerialize: initialState matches forceAll, and otherwise a mask followed by the
	/// dirty fields is expected.
	/// </summary>
	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		// Has to run first, because the base's bytes come before this class's bytes in the stream.
		base.OnDeserialize(reader, initialState);
		// Reads all fields unconditionally in exactly the order of the forceAll branch, and no
		// mask is expected before them.
		if (initialState)
		{
			this.intsPack = reader.ReadPackedUInt64();
			this.intsPack5 = reader.ReadPackedUInt64();
			this.boolsPack2 = reader.ReadPackedUInt32();
			this.objectName = reader.ReadString();
			this.startingChunkRealDescription = reader.ReadString();
			this.startingPosition = reader.ReadVector2();
			this.intsPack2 = reader.ReadPackedUInt64();
			this.intsPack3 = reader.ReadPackedUInt64();
			this.intsPack4 = reader.ReadPackedUInt64();
			this.intsPack6 = reader.ReadPackedUInt64();
			this.boolsPack = reader.ReadPackedUInt32();
			this.equippedWeapon = reader.ReadString();
			this.employerID = reader.ReadNetworkId();
			this.followingID = reader.ReadNetworkId();
			this.opponentID = reader.ReadNetworkId();
			this.randomSeedLetter = reader.ReadString();
			// Casting back from uint restores negative values that were written through the uint
			// cast.
			this.randomSeedNum = (int)reader.ReadPackedUInt32();
			this.serverVersion = reader.ReadString();
			this.multPos = reader.ReadVector2();
			this.gameCode = reader.ReadString();
			this.bigQuestTarget1 = reader.ReadString();
			this.bigQuestTarget2 = reader.ReadString();
			this.originalName = reader.ReadString();
			this.playerUniqueID = reader.ReadString();
			this.agentName = reader.ReadString();
			this.assignedObjectRealID = reader.ReadNetworkId();
			this.currentHealth = (int)reader.ReadPackedUInt32();
			this.bodyType = reader.ReadString();
			this.realName = reader.ReadString();
			this.playerUniqueNum = (int)reader.ReadPackedUInt32();
			this.bigQuestObjectCount = (int)reader.ReadPackedUInt32();
			return;
		}
		// The mask is read into an int. Every tested bit is bit 30 or lower, so each test uses a
		// positive constant.
		int num = (int)reader.ReadPackedUInt32();
		// Each test below reads its field only when its bit is set, in ascending bit order. For
		// the mask 2052 the reader takes boolsPack2, then equippedWeapon, and leaves every other
		// field with its current value.
		if ((num & 1) != 0)
		{
			this.intsPack = reader.ReadPackedUInt64();
		}
		if ((num & 2) != 0)
		{
			this.intsPack5 = reader.ReadPackedUInt64();
		}
		if ((num & 4) != 0)
		{
			this.boolsPack2 = reader.ReadPackedUInt32();
		}
		if ((num & 8) != 0)
		{
			this.objectName = reader.ReadString();
		}
		if ((num & 16) != 0)
		{
			this.startingChunkRealDescription = reader.ReadString();
		}
		if ((num & 32) != 0)
		{
			this.startingPosition = reader.ReadVector2();
		}
		if ((num & 64) != 0)
		{
			this.intsPack2 = reader.ReadPackedUInt64();
		}
		if ((num & 128) != 0)
		{
			this.intsPack3 = reader.ReadPackedUInt64();
		}
		if ((num & 256) != 0)
		{
			this.intsPack4 = reader.ReadPackedUInt64();
		}
		if ((num & 512) != 0)
		{
			this.intsPack6 = reader.ReadPackedUInt64();
		}
		if ((num & 1024) != 0)
		{
			this.boolsPack = reader.ReadPackedUInt32();
		}
		if ((num & 2048) != 0)
		{
			this.equippedWeapon = reader.ReadString();
		}
		if ((num & 4096) != 0)
		{
			this.employerID = reader.ReadNetworkId();
		}
		if ((num & 8192) != 0)
		{
			this.followingID = reader.ReadNetworkId();
		}
		if ((num & 16384) != 0)
		{
			this.opponentID = reader.ReadNetworkId();
		}
		if ((num & 32768) != 0)
		{
			this.randomSeedLetter = reader.ReadString();
		}
		if ((num & 65536) != 0)
		{
			this.randomSeedNum = (int)reader.ReadPackedUInt32();
		}
		if ((num & 131072) != 0)
		{
			this.serverVersion = reader.ReadString();
		}
		if ((num & 262144) != 0)
		{
			// multPos is read with ReadVector2 to match the unpacked Write on the sending side.
			this.multPos = reader.ReadVector2();
		}
		if ((num & 524288) != 0)
		{
			this.gameCode = reader.ReadString();
		}
		if ((num & 1048576) != 0)
		{
			this.bigQuestTarget1 = reader.ReadString();
		}
		if ((num & 2097152) != 0)
		{
			this.bigQuestTarget2 = reader.ReadString();
		}
		if ((num & 4194304) != 0)
		{
			this.originalName = reader.ReadString();
		}
		if ((num & 8388608) != 0)
		{
			this.playerUniqueID = reader.ReadString();
		}
		if ((num & 16777216) != 0)
		{
			this.agentName = reader.ReadString();
		}
		if ((num & 33554432) != 0)
		{
			this.assignedObjectRealID = reader.ReadNetworkId();
		}
		if ((num & 67108864) != 0)
		{
			this.currentHealth = (int)reader.ReadPackedUInt32();
		}
		if ((num & 134217728) != 0)
		{
			this.bodyType = reader.ReadString();
		}
		if ((num & 268435456) != 0)
		{
			this.realName = reader.ReadString();
		}
		if ((num & 536870912) != 0)
		{
			this.playerUniqueNum = (int)reader.ReadPackedUInt32();
		}
		if ((num & 1073741824) != 0)
		{
			// Being the last field, bigQuestObjectCount is also the last value this object
			// consumes from the reader. If a bit were set without its field having been written,
			// the values after it would be read from the wrong position.
			this.bigQuestObjectCount = (int)reader.ReadPackedUInt32();
		}
	}

}
