/*
 * Holds the networked state of a gas object on top of its playfield base and keeps it in step
 * between server and clients through the UNET SyncVar scheme. Five flags live as single bits of
 * boolsPack2 and four small numbers as bytes of intsPack5. Their properties read and write those
 * packs and mirror the result into the public underscore fields. Every write goes through a
 * Network* setter, which stores the value and raises that variable's dirty bit. OnSerialize then
 * sends either every variable or only the dirty ones behind a bit mask, and OnDeserialize reads
 * them back in the same order.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using UnityEngine.Networking;

public class ObjectMultGas : ObjectMultPlayfield
{
    /// <summary>
    /// Cached copies of the packed values, refreshed whenever the matching property is read or set.
    /// Writing these fields directly changes neither boolsPack2, intsPack5 nor what is sent over
    /// the network.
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

    /// <summary>
    /// Bit 0 of boolsPack2. The setter clears that bit with mask 4294967294u (every bit but bit 0)
    /// and ORs in 1 or 0, so the other flags are kept. It assigns through NetworkboolsPack2, so
    /// dirty bit 64 is raised and the whole pack is resent.
    /// </summary>
    public bool functional
    {
        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32(boolsPack2 & 4294967294u | System.Convert.ToUInt32(value));
            _functional = value;
        }
        get
        {
            _functional = System.Convert.ToInt32((boolsPack2 & 1)) > 0;
            return System.Convert.ToInt32((boolsPack2 & 1)) > 0;
        }
    }

    /// <summary>
    /// Bit 1 of boolsPack2. Mask 4294967293u clears only bit 1 before the shifted value is ORed in.
    /// </summary>
    public bool hackable
    {
        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32(boolsPack2 & 4294967293u | System.Convert.ToUInt32(value) << 1);
            _hackable = value;
        }
        get
        {
            _hackable = System.Convert.ToInt32((boolsPack2 >> 1 & 1)) > 0;
            return System.Convert.ToInt32((boolsPack2 >> 1 & 1)) > 0;
        }
    }

    /// <summary>
    /// Bit 2 of boolsPack2. For example, with boolsPack2 = 3, setting true gives 3 &amp;
    /// 4294967291u = 3, then 3 | 4 = 7. Reading back gives (7 &gt;&gt; 2) &amp; 1 = 1, which is
    /// true.
    /// </summary>
    public bool interactable
    {
        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32(boolsPack2 & 4294967291u | System.Convert.ToUInt32(value) << 2);
            _interactable = value;
        }
        get
        {
            _interactable = System.Convert.ToInt32((boolsPack2 >> 2 & 1)) > 0;
            return System.Convert.ToInt32((boolsPack2 >> 2 & 1)) > 0;
        }
    }

    /// <summary>
    /// Bit 3 of boolsPack2, cleared with mask 4294967287u before the new value is ORed in.
    /// </summary>
    public bool someoneInteracting
    {
        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32(boolsPack2 & 4294967287u | System.Convert.ToUInt32(value) << 3);
            _someoneInteracting = value;
        }
        get
        {
            _someoneInteracting = System.Convert.ToInt32((boolsPack2 >> 3 & 1)) > 0;
            return System.Convert.ToInt32((boolsPack2 >> 3 & 1)) > 0;
        }
    }

    /// <summary>
    /// Bit 4 of boolsPack2. Bits 5 and up are never touched by this class's setters and pass
    /// through unchanged.
    /// </summary>
    public bool noHighlighting
    {
        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32(boolsPack2 & 4294967279u | System.Convert.ToUInt32(value) << 4);
            _noHighlighting = value;
        }
        get
        {
            _noHighlighting = System.Convert.ToInt32((boolsPack2 >> 4 & 1)) > 0;
            return System.Convert.ToInt32((boolsPack2 >> 4 & 1)) > 0;
        }
    }

    /// <summary>
    /// Low byte (bits 0–7) of intsPack5. Mask 18446744073709551360u clears that byte, and the value
    /// is ORed in without masking, so callers keep it within 0–255. The getter returns only the low
    /// byte.
    /// </summary>
    public int questNum
    {
        set
        {
            NetworkintsPack5 = intsPack5 & 18446744073709551360u | (ulong)value;
            _questNum = value;
        }
        get
        {
            _questNum = System.Convert.ToInt32(intsPack5 & 255u);
            return System.Convert.ToInt32(intsPack5 & 255u);
        }
    }

    /// <summary>
    /// Bits 8–15 of intsPack5. The mask clears only that byte, and the value is shifted left 8
    /// before it is ORed in.
    /// </summary>
    public int startingChunk
    {
        set
        {
            NetworkintsPack5 = intsPack5 & 18446744073709486335u | (ulong)value << 8;
            _startingChunk = value;
        }
        get
        {
            _startingChunk = System.Convert.ToInt32(intsPack5 >> 8 & 255u);
            return System.Convert.ToInt32(intsPack5 >> 8 & 255u);
        }
    }

    /// <summary>
    /// Bits 16–23 of intsPack5, cleared by the mask before the value shifted left 16 is ORed in.
    /// </summary>
    public int startingSector
    {
        set
        {
            NetworkintsPack5 = intsPack5 & 18446744073692839935u | (ulong)value << 16;
            _startingSector = value;
        }
        get
        {
            _startingSector = System.Convert.ToInt32(intsPack5 >> 16 & 255u);
            return System.Convert.ToInt32(intsPack5 >> 16 & 255u);
        }
    }

    /// <summary>
    /// Bits 24–31 of intsPack5. For example, with intsPack5 = 0x030201 (questNum 1, startingChunk
    /// 2, startingSector 3), setting 10 gives 0x0A030201 and leaves the other three bytes readable
    /// as before. Bits above 31 are kept.
    /// </summary>
    public int hazardDamage
    {
        set
        {
            NetworkintsPack5 = intsPack5 & 18446744069431361535u | (ulong)value << 24;
            _hazardDamage = value;
        }
        get
        {
            _hazardDamage = System.Convert.ToInt32(intsPack5 >> 24 & 255u);
            return System.Convert.ToInt32(intsPack5 >> 24 & 255u);
        }
    }

    #region NetworkingVars
    private void UNetVersion()
    {
    }

    /// <summary>
    /// Each SyncVar below has a fixed dirty bit set by its Network* setter, from 1 for destroying
    /// doubling up to 256 for startingChunkRealDescription.
    /// </summary>
    [SyncVar]
    public bool destroying;
    [SyncVar]
    public Vector3 gasParticlesPosition;
    [SyncVar]
    public string gasEffect;
    [SyncVar]
    public bool particlesFading;
    [SyncVar]
    public ulong intsPack;
    [SyncVar]
    public ulong intsPack5;
    [SyncVar]
    public uint boolsPack2;
    [SyncVar]
    public string objectName;
    [SyncVar]
    public string startingChunkRealDescription;

    public bool Networkdestroying
    {
        get
        {
            return destroying;
        }
        [param: In]
        set
        {
            // The base SetSyncVar stores the value and raises dirty bit 1, so the next delta
            // OnSerialize includes destroying.
            base.SetSyncVar<bool>(value, ref destroying, 1u);
        }
    }

    public Vector3 NetworkgasParticlesPosition
    {
        get
        {
            return gasParticlesPosition;
        }
        [param: In]
        set
        {
            base.SetSyncVar<Vector3>(value, ref gasParticlesPosition, 2u);
        }
    }

    public string NetworkgasEffect
    {
        get
        {
            return gasEffect;
        }
        [param: In]
        set
        {
            base.SetSyncVar<string>(value, ref gasEffect, 4u);
        }
    }

    public bool NetworkparticlesFading
    {
        get
        {
            return particlesFading;
        }
        [param: In]
        set
        {
            base.SetSyncVar<bool>(value, ref particlesFading, 8u);
        }
    }

    public ulong NetworkintsPack
    {
        get
        {
            return intsPack;
        }
        [param: In]
        set
        {
            base.SetSyncVar<ulong>(value, ref intsPack, 16u);
        }
    }

    public ulong NetworkintsPack5
    {
        get
        {
            return intsPack5;
        }
        [param: In]
        set
        {
            // Every packed property setter ends here, so changing one byte of intsPack5 resends
            // the whole 64-bit value.
            base.SetSyncVar<ulong>(value, ref intsPack5, 32u);
        }
    }

    public uint NetworkboolsPack2
    {
        get
        {
            return boolsPack2;
        }
        [param: In]
        set
        {
            base.SetSyncVar<uint>(value, ref boolsPack2, 64u);
        }
    }

    public string NetworkobjectName
    {
        get
        {
            return objectName;
        }
        [param: In]
        set
        {
            base.SetSyncVar<string>(value, ref objectName, 128u);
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
            base.SetSyncVar<string>(value, ref startingChunkRealDescription, 256u);
        }
    }

    public Vector2 NetworkstartingPosition
    {
        get
        {
            return startingPosition;
        }
        [param: In]
        set
        {
            // Bit 512 is the highest dirty bit handled by OnSerialize and OnDeserialize.
            base.SetSyncVar<Vector2>(value, ref startingPosition, 512u);
        }
    }

    /// <summary>
    /// Writes either a full snapshot or a delta. The write order and bit numbers must match
    /// OnDeserialize exactly, or the reader will take values from the wrong place.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag;

        // The base data goes into the stream first, and OnDeserialize likewise calls the base
        // first so the two stay aligned.
        var writen = base.OnSerialize(writer, forceAll);

        // A full snapshot has no mask: all ten values are written in fixed order, and the method
        // always reports that data was written.
        if (forceAll)
        {
            writer.Write(destroying);
            writer.Write(gasParticlesPosition);
            writer.Write(gasEffect);
            writer.Write(particlesFading);
            writer.WritePackedUInt64(intsPack);
            writer.WritePackedUInt64(intsPack5);
            writer.WritePackedUInt32(boolsPack2);
            writer.Write(objectName);
            writer.Write(startingChunkRealDescription);
            writer.Write(startingPosition);

            return true;
        }

        // The flag records whether the dirty mask has been written yet. The mask goes in once,
        // just before the first dirty value, so the reader knows which values follow.
        flag = false;
        if ((syncVarDirtyBits & 1u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                flag = true;
            }
            writer.Write(destroying);
        }
        if ((syncVarDirtyBits & 2u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                flag = true;
            }
            writer.Write(gasParticlesPosition);
        }
        if ((syncVarDirtyBits & 4u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                flag = true;
            }
            writer.Write(gasEffect);
        }
        if ((syncVarDirtyBits & 8u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                flag = true;
            }
            writer.Write(particlesFading);
        }
        if ((syncVarDirtyBits & 16u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt64(intsPack);
        }
        if ((syncVarDirtyBits & 32u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt64(intsPack5);
        }
        if ((syncVarDirtyBits & 64u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt32(boolsPack2);
        }
        if ((syncVarDirtyBits & 128u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                flag = true;
            }
            writer.Write(objectName);
        }
        if ((syncVarDirtyBits & 256u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                flag = true;
            }
            writer.Write(startingChunkRealDescription);
        }
        if ((syncVarDirtyBits & 512u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                flag = true;
            }
            writer.Write(startingPosition);
        }
        // When nothing is dirty, the mask is still written, because OnDeserialize always reads one
        // on non-initial updates.
        if (!flag)
        {
            writer.WritePackedUInt32(syncVarDirtyBits);
        }
        // Reports written data if this class wrote a dirty value or the base wrote anything.
        return flag || writen;
    }

    /// <summary>
    /// Values are assigned to the fields directly rather than through the Network* setters, so
    /// receiving raises no dirty bits. The underscore caches catch up only when the matching
    /// property is next read.
    /// </summary>
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);

        // This branch pairs with the forceAll branch of OnSerialize and reads the same ten values
        // in the same order, with no mask.
        if (initialState)
        {
            destroying = reader.ReadBoolean();
            gasParticlesPosition = reader.ReadVector3();
            gasEffect = reader.ReadString();
            particlesFading = reader.ReadBoolean();
            intsPack = reader.ReadPackedUInt64();
            intsPack5 = reader.ReadPackedUInt64();
            boolsPack2 = reader.ReadPackedUInt32();
            objectName = reader.ReadString();
            startingChunkRealDescription = reader.ReadString();
            startingPosition = reader.ReadVector2();

            return;
        }

        // The mask selects which values follow, in ascending bit order. For example, num = 36 (32
        // + 4) reads gasEffect and then intsPack5 and leaves the rest unchanged.
        int num = (int)reader.ReadPackedUInt32();
        if ((num & 1) != 0)
        {
            destroying = reader.ReadBoolean();
        }
        if ((num & 2) != 0)
        {
            gasParticlesPosition = reader.ReadVector3();
        }
        if ((num & 4) != 0)
        {
            gasEffect = reader.ReadString();
        }
        if ((num & 8) != 0)
        {
            particlesFading = reader.ReadBoolean();
        }
        if ((num & 16) != 0)
        {
            intsPack = reader.ReadPackedUInt64();
        }
        if ((num & 32) != 0)
        {
            intsPack5 = reader.ReadPackedUInt64();
        }
        if ((num & 64) != 0)
        {
            boolsPack2 = reader.ReadPackedUInt32();
        }
        if ((num & 128) != 0)
        {
            objectName = reader.ReadString();
        }
        if ((num & 256) != 0)
        {
            startingChunkRealDescription = reader.ReadString();
        }
        if ((num & 512) != 0)
        {
            startingPosition = reader.ReadVector2();
        }
    }
    #endregion
}
