/*
 * Packs and unpacks one synchronized transform snapshot as a UNET network message. The sender
 * calls copyFromSmoothSync to bind a SmoothSync component and copy its current State, then
 * Serialize writes a flag byte, the network id, the sync index, the owner timestamp and the
 * enabled parts. Deserialize reads the same layout back, finds the target component by network id
 * and sync index, and fills in any part that was not sent from that component's buffered or
 * current values. The wire format carries no compression or axis settings, so sender and receiver
 * must have matching SmoothSync configuration for the reads to line up with the writes.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Smooth
{
    /// <summary>
    /// One transform snapshot message; the same instance is reused between Serialize and
    /// Deserialize only through the smoothSync and state fields.
    /// </summary>
    public class NetworkState : MessageBase
    {
        /// <summary>
        /// Component whose settings drive the layout; set by copyFromSmoothSync before sending, and
        /// replaced in Deserialize by the component found from the received network id and sync
        /// index.
        /// </summary>
        public SmoothSync smoothSync;

        /// <summary>
        /// Snapshot values that are written out or filled in; the server-relay flags and the
        /// teleport and rest flags also live here.
        /// </summary>
        public State state = new State();

        /// <summary>
        /// Each mask is a distinct single bit, so all eight flags fit in the one header byte built
        /// by encodeSyncInformation.
        /// </summary>
        private byte positionMask = 0x01;
        private byte rotationMask = 0x02;
        private byte scaleMask = 0x04;
        private byte velocityMask = 0x08;
        private byte angularVelocityMask = 0x10;
        private byte teleportMask = 0x20;
        private byte atPositionalRestMask = 0x40;
        private byte atRotationalRestMask = 0x80;

        /// <summary>
        /// Must run before Serialize, which dereferences smoothSync for its flags, compression
        /// settings, id and sync index.
        /// </summary>
        public void copyFromSmoothSync(SmoothSync smoothSyncScript)
        {
            this.smoothSync = smoothSyncScript;
            this.state.copyFromSmoothSync(smoothSyncScript);
        }

        /// <summary>
        /// Writes the flag byte, network id, packed sync index and timestamp, then position,
        /// rotation, scale, velocity and angular velocity in that fixed order, each axis only when
        /// its sync flag is set; Deserialize depends on this exact order.
        /// </summary>
        public override void Serialize(NetworkWriter writer)
        {
            bool sendPosition;
            bool sendRotation;
            bool sendScale;
            bool sendVelocity;
            bool sendAngularVelocity;
            bool teleport;
            bool atPositionalRest;
            bool atRotationalRest;

            // A server without authority is forwarding an owner's update, so it reuses the part
            // and teleport/rest flags that Deserialize stored from the incoming message instead of
            // its own send settings.
            if (NetworkServer.active && !this.smoothSync.hasAuthority)
            {
                sendPosition = this.state.serverShouldRelayPosition;
                sendRotation = this.state.serverShouldRelayRotation;
                sendScale = this.state.serverShouldRelayScale;
                sendVelocity = this.state.serverShouldRelayVelocity;
                sendAngularVelocity = this.state.serverShouldRelayAngularVelocity;
                teleport = this.state.teleport;
                atPositionalRest = this.state.atPositionalRest;
                atRotationalRest = this.state.atRotationalRest;
            }
            else
            {
                // The owner (or an authoritative server) decides from the component's own per-send
                // choices which parts go out this time.
                sendPosition = this.smoothSync.sendPosition;
                sendRotation = this.smoothSync.sendRotation;
                sendScale = this.smoothSync.sendScale;
                sendVelocity = this.smoothSync.sendVelocity;
                sendAngularVelocity = this.smoothSync.sendAngularVelocity;
                teleport = this.smoothSync.sendTeleportMessage;
                atPositionalRest = this.smoothSync.sendAtPositionalRestMessage;
                atRotationalRest = this.smoothSync.sendAtRotationalRestMessage;
            }

            // Only non-server senders record the values they are sending onto the component, one
            // field per part that is actually included.
            if (!NetworkServer.active)
            {
                if (sendPosition)
                {
                    this.smoothSync.lastPositionWhenStateWasSent = this.state.position;
                }
                if (sendRotation)
                {
                    this.smoothSync.lastRotationWhenStateWasSent = this.state.rotation;
                }
                if (sendScale)
                {
                    this.smoothSync.lastScaleWhenStateWasSent = this.state.scale;
                }
                if (sendVelocity)
                {
                    this.smoothSync.lastVelocityWhenStateWasSent = this.state.velocity;
                }
                if (sendAngularVelocity)
                {
                    this.smoothSync.lastAngularVelocityWhenStateWasSent = this.state.angularVelocity;
                }
            }

            // Header byte first; for example position, rotation and teleport give 0x01 | 0x02 |
            // 0x20 = 0x23.
            writer.Write(encodeSyncInformation
            (
                sendPosition,
                sendRotation,
                sendScale,
                sendVelocity,
                sendAngularVelocity,
                teleport,
                atPositionalRest,
                atRotationalRest
            ));

            writer.Write(this.smoothSync.netID);

            // Packed encoding keeps small sync indexes short; the receiver matches this value
            // against child SmoothSync indexes.
            writer.WritePackedUInt32((uint)this.smoothSync.syncIndex);

            // Always sent, even when no parts are included.
            writer.Write(this.state.ownerTimestamp);

            // Axes are written X, Y, Z but each only when its axis flag is set, so syncing only X
            // and Z writes two values.
            if (sendPosition)
            {
                // Compressed axes go through HalfHelper; the reader reads each as a 16-bit value,
                // against a 32-bit float uncompressed, so three compressed axes take 6 bytes
                // instead of 12.
                if (this.smoothSync.isPositionCompressed)
                {
                    if (this.smoothSync.isSyncingXPosition)
                    {
                        writer.Write(HalfHelper.Compress(this.state.position.x));
                    }
                    if (this.smoothSync.isSyncingYPosition)
                    {
                        writer.Write(HalfHelper.Compress(this.state.position.y));
                    }
                    if (this.smoothSync.isSyncingZPosition)
                    {
                        writer.Write(HalfHelper.Compress(this.state.position.z));
                    }
                }
                else
                {
                    if (this.smoothSync.isSyncingXPosition)
                    {
                        writer.Write(this.state.position.x);
                    }
                    if (this.smoothSync.isSyncingYPosition)
                    {
                        writer.Write(this.state.position.y);
                    }
                    if (this.smoothSync.isSyncingZPosition)
                    {
                        writer.Write(this.state.position.z);
                    }
                }
            }

            if (sendRotation)
            {
                // Rotation travels as Euler angles in degrees, so the receiver rebuilds it with
                // Quaternion.Euler and unsent axes become zero there.
                Vector3 eulerAngles = this.state.rotation.eulerAngles;

                if (this.smoothSync.isRotationCompressed)
                {
                    if (this.smoothSync.isSyncingXRotation)
                    {
                        // The compressed path converts degrees to radians before compressing;
                        // Deserialize multiplies by Rad2Deg to undo this, so both sides must agree
                        // on compression.
                        writer.Write(HalfHelper.Compress(eulerAngles.x * Mathf.Deg2Rad));
                    }
                    if (this.smoothSync.isSyncingYRotation)
                    {
                        writer.Write(HalfHelper.Compress(eulerAngles.y * Mathf.Deg2Rad));
                    }
                    if (this.smoothSync.isSyncingZRotation)
                    {
                        writer.Write(HalfHelper.Compress(eulerAngles.z * Mathf.Deg2Rad));
                    }
                }
                else
                {
                    // Uncompressed rotation is written in degrees as read from eulerAngles.
                    if (this.smoothSync.isSyncingXRotation)
                    {
                        writer.Write(eulerAngles.x);
                    }
                    if (this.smoothSync.isSyncingYRotation)
                    {
                        writer.Write(eulerAngles.y);
                    }
                    if (this.smoothSync.isSyncingZRotation)
                    {
                        writer.Write(eulerAngles.z);
                    }
                }
            }

            if (sendScale)
            {
                if (this.smoothSync.isScaleCompressed)
                {
                    if (this.smoothSync.isSyncingXScale)
                    {
                        writer.Write(HalfHelper.Compress(this.state.scale.x));
                    }
                    if (this.smoothSync.isSyncingYScale)
                    {
                        writer.Write(HalfHelper.Compress(this.state.scale.y));
                    }
                    if (this.smoothSync.isSyncingZScale)
                    {
                        writer.Write(HalfHelper.Compress(this.state.scale.z));
                    }
                }
                else
                {
                    if (this.smoothSync.isSyncingXScale)
                    {
                        writer.Write(this.state.scale.x);
                    }
                    if (this.smoothSync.isSyncingYScale)
                    {
                        writer.Write(this.state.scale.y);
                    }
                    if (this.smoothSync.isSyncingZScale)
                    {
                        writer.Write(this.state.scale.z);
                    }
                }
            }

            if (sendVelocity)
            {
                if (this.smoothSync.isVelocityCompressed)
                {
                    if (this.smoothSync.isSyncingXVelocity)
                    {
                        writer.Write(HalfHelper.Compress(this.state.velocity.x));
                    }
                    if (this.smoothSync.isSyncingYVelocity)
                    {
                        writer.Write(HalfHelper.Compress(this.state.velocity.y));
                    }
                    if (this.smoothSync.isSyncingZVelocity)
                    {
                        writer.Write(HalfHelper.Compress(this.state.velocity.z));
                    }
                }
                else
                {
                    if (this.smoothSync.isSyncingXVelocity)
                    {
                        writer.Write(this.state.velocity.x);
                    }
                    if (this.smoothSync.isSyncingYVelocity)
                    {
                        writer.Write(this.state.velocity.y);
                    }
                    if (this.smoothSync.isSyncingZVelocity)
                    {
                        writer.Write(this.state.velocity.z);
                    }
                }
            }

            // Angular velocity is handled like rotation: compressed values are converted to
            // radians first, uncompressed ones are written unchanged.
            if (sendAngularVelocity)
            {
                if (this.smoothSync.isAngularVelocityCompressed)
                {
                    if (this.smoothSync.isSyncingXAngularVelocity)
                    {
                        writer.Write(HalfHelper.Compress(this.state.angularVelocity.x * Mathf.Deg2Rad));
                    }
                    if (this.smoothSync.isSyncingYAngularVelocity)
                    {
                        writer.Write(HalfHelper.Compress(this.state.angularVelocity.y * Mathf.Deg2Rad));
                    }
                    if (this.smoothSync.isSyncingZAngularVelocity)
                    {
                        writer.Write(HalfHelper.Compress(this.state.angularVelocity.z * Mathf.Deg2Rad));
                    }
                }
                else
                {
                    // No unit conversion here, and the uncompressed read path applies none either.
                    if (this.smoothSync.isSyncingXAngularVelocity)
                    {
                        writer.Write(this.state.angularVelocity.x);
                    }
                    if (this.smoothSync.isSyncingYAngularVelocity)
                    {
                        writer.Write(this.state.angularVelocity.y);
                    }
                    if (this.smoothSync.isSyncingZAngularVelocity)
                    {
                        writer.Write(this.state.angularVelocity.z);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors Serialize: reads the header, locates the target, then reads each included part
        /// in the same order and axis pattern, taking compression and axis flags from the
        /// receiver's own component.
        /// </summary>
        public override void Deserialize(NetworkReader reader)
        {
            // The eight flags are decoded up front; the part flags decide which reads happen
            // below.
            byte syncInformation = reader.ReadByte();
            bool shouldSyncPosition = this.shouldSyncPosition(syncInformation);
            bool shouldSyncRotation = this.shouldSyncRotation(syncInformation);
            bool shouldSyncScale = this.shouldSyncScale(syncInformation);
            bool shouldSyncVelocity = this.shouldSyncVelocity(syncInformation);
            bool shouldSyncAngularVelocity = this.shouldSyncAngularVelocity(syncInformation);
            // Teleport and rest flags go straight into the state, where a relaying server's
            // Serialize picks them up again.
            this.state.teleport = this.shouldTeleport(syncInformation);
            this.state.atPositionalRest = this.shouldBeAtPositionalRest(syncInformation);
            this.state.atRotationalRest = this.shouldBeAtRotationalRest(syncInformation);

            // Network id, sync index and timestamp are read before the lookup because they precede
            // all part data in the stream.
            NetworkInstanceId netID = reader.ReadNetworkId();
            int syncIndex = (int)reader.ReadPackedUInt32();
            this.state.ownerTimestamp = reader.ReadSingle();

            GameObject netObject = null;

            // The server and clients keep separate object tables, so the lookup depends on which
            // side is running.
            if (NetworkServer.active)
            {
                netObject = NetworkServer.FindLocalObject(netID);
            }
            else
            {
                netObject = ClientScene.FindLocalObject(netID);
            }

            // Returning here leaves the part data unread and the state only partly filled.
            if (!netObject)
            {
                Debug.LogWarning("Could not find target for network state message.");
                return;
            }

            this.smoothSync = netObject.GetComponent<SmoothSync>();

            // On a server that lacks authority, the received part flags are kept so a later
            // Serialize of this state forwards the same parts; this check uses the root object's
            // component, before any child is chosen.
            if (NetworkServer.active && !this.smoothSync.hasAuthority)
            {
                this.state.serverShouldRelayPosition = shouldSyncPosition;
                this.state.serverShouldRelayRotation = shouldSyncRotation;
                this.state.serverShouldRelayScale = shouldSyncScale;
                this.state.serverShouldRelayVelocity = shouldSyncVelocity;
                this.state.serverShouldRelayAngularVelocity = shouldSyncAngularVelocity;
            }

            // Find out if this network state is meant for the internal child SmoothSync object.
            for (int i = 0; i < this.smoothSync.childObjectSmoothSyncs.Length; i++)
            {
                // A message may target a child SmoothSync on the same network object; the loop has
                // no break, so if several children share the index the last match wins.
                if (this.smoothSync.childObjectSmoothSyncs[i].syncIndex == syncIndex)
                {
                    this.smoothSync = this.smoothSync.childObjectSmoothSyncs[i];
                }
            }

            if (!this.smoothSync)
            {
                Debug.LogWarning("Could not find target for network state message.");
                return;
            }

            // Read the received values and fill in the ones that were not sent.

            if (shouldSyncPosition)
            {
                // Reads only the axes the local component syncs; if its settings differ from the
                // sender's, every later read in this message is misaligned.
                if (this.smoothSync.isPositionCompressed)
                {
                    // Axes not synced are not written here and keep whatever the state already
                    // held.
                    if (this.smoothSync.isSyncingXPosition)
                    {
                        this.state.position.x = HalfHelper.Decompress(reader.ReadUInt16());
                    }
                    if (this.smoothSync.isSyncingYPosition)
                    {
                        this.state.position.y = HalfHelper.Decompress(reader.ReadUInt16());
                    }
                    if (this.smoothSync.isSyncingZPosition)
                    {
                        this.state.position.z = HalfHelper.Decompress(reader.ReadUInt16());
                    }
                }
                else
                {
                    if (this.smoothSync.isSyncingXPosition)
                    {
                        this.state.position.x = reader.ReadSingle();
                    }
                    if (this.smoothSync.isSyncingYPosition)
                    {
                        this.state.position.y = reader.ReadSingle();
                    }
                    if (this.smoothSync.isSyncingZPosition)
                    {
                        this.state.position.z = reader.ReadSingle();
                    }
                }
            }
            else
            {
                // When position was not sent, the first entry of the component's state buffer is
                // used if there is one, otherwise the object's current position, so the snapshot
                // is always complete.
                if (this.smoothSync.stateCount > 0)
                {
                    this.state.position = this.smoothSync.stateBuffer[0].position;
                }
                else
                {
                    this.state.position = this.smoothSync.getPosition();
                }
            }

            if (shouldSyncRotation)
            {
                // Starts from a zero vector so unsynced rotation axes become 0 degrees rather than
                // leftovers from an earlier message.
                this.state.reusableRotationVector = new Vector3();

                if (this.smoothSync.isRotationCompressed)
                {
                    if (this.smoothSync.isSyncingXRotation)
                    {
                        this.state.reusableRotationVector.x = HalfHelper.Decompress(reader.ReadUInt16());
                        // Reverses the Deg2Rad applied by the sender before compression.
                        this.state.reusableRotationVector.x *= Mathf.Rad2Deg;
                    }
                    if (this.smoothSync.isSyncingYRotation)
                    {
                        this.state.reusableRotationVector.y = HalfHelper.Decompress(reader.ReadUInt16());
                        this.state.reusableRotationVector.y *= Mathf.Rad2Deg;
                    }
                    if (this.smoothSync.isSyncingZRotation)
                    {
                        this.state.reusableRotationVector.z = HalfHelper.Decompress(reader.ReadUInt16());
                        this.state.reusableRotationVector.z *= Mathf.Rad2Deg;
                    }

                    // Rebuilds the quaternion from the decoded Euler degrees.
                    this.state.rotation = Quaternion.Euler(this.state.reusableRotationVector);
                }
                else
                {
                    // The uncompressed path reads degrees directly, with no conversion.
                    if (this.smoothSync.isSyncingXRotation)
                    {
                        this.state.reusableRotationVector.x = reader.ReadSingle();
                    }
                    if (this.smoothSync.isSyncingYRotation)
                    {
                        this.state.reusableRotationVector.y = reader.ReadSingle();
                    }
                    if (this.smoothSync.isSyncingZRotation)
                    {
                        this.state.reusableRotationVector.z = reader.ReadSingle();
                    }

                    this.state.rotation = Quaternion.Euler(this.state.reusableRotationVector);
                }
            }
            else
            {
                // Same fallback as position: the first buffered rotation if any, else the current
                // rotation.
                if (this.smoothSync.stateCount > 0)
                {
                    this.state.rotation = this.smoothSync.stateBuffer[0].rotation;
                }
                else
                {
                    this.state.rotation = this.smoothSync.getRotation();
                }
            }

            if (shouldSyncScale)
            {
                if (this.smoothSync.isScaleCompressed)
                {
                    if (this.smoothSync.isSyncingXScale)
                    {
                        this.state.scale.x = HalfHelper.Decompress(reader.ReadUInt16());
                    }
                    if (this.smoothSync.isSyncingYScale)
                    {
                        this.state.scale.y = HalfHelper.Decompress(reader.ReadUInt16());
                    }
                    if (this.smoothSync.isSyncingZScale)
                    {
                        this.state.scale.z = HalfHelper.Decompress(reader.ReadUInt16());
                    }
                }
                else
                {
                    if (this.smoothSync.isSyncingXScale)
                    {
                        this.state.scale.x = reader.ReadSingle();
                    }
                    if (this.smoothSync.isSyncingYScale)
                    {
                        this.state.scale.y = reader.ReadSingle();
                    }
                    if (this.smoothSync.isSyncingZScale)
                    {
                        this.state.scale.z = reader.ReadSingle();
                    }
                }
            }
            else
            {
                // Same fallback for scale.
                if (this.smoothSync.stateCount > 0)
                {
                    this.state.scale = this.smoothSync.stateBuffer[0].scale;
                }
                else
                {
                    this.state.scale = this.smoothSync.getScale();
                }
            }

            if (shouldSyncVelocity)
            {
                if (this.smoothSync.isVelocityCompressed)
                {
                    if (this.smoothSync.isSyncingXVelocity)
                    {
                        this.state.velocity.x = HalfHelper.Decompress(reader.ReadUInt16());
                    }
                    if (this.smoothSync.isSyncingYVelocity)
                    {
                        this.state.velocity.y = HalfHelper.Decompress(reader.ReadUInt16());
                    }
                    if (this.smoothSync.isSyncingZVelocity)
                    {
                        this.state.velocity.z = HalfHelper.Decompress(reader.ReadUInt16());
                    }
                }
                else
                {
                    if (this.smoothSync.isSyncingXVelocity)
                    {
                        this.state.velocity.x = reader.ReadSingle();
                    }
                    if (this.smoothSync.isSyncingYVelocity)
                    {
                        this.state.velocity.y = reader.ReadSingle();
                    }
                    if (this.smoothSync.isSyncingZVelocity)
                    {
                        this.state.velocity.z = reader.ReadSingle();
                    }
                }

                // Kept on the component so a later message without velocity reuses this value.
                this.smoothSync.latestReceivedVelocity = this.state.velocity;
            }
            else
            {
                // Without velocity in the message, the last received velocity is reused rather
                // than a value from the buffer or the object.
                this.state.velocity = this.smoothSync.latestReceivedVelocity;
            }

            if (shouldSyncAngularVelocity)
            {
                if (this.smoothSync.isAngularVelocityCompressed)
                {
                    // Only the compressed path resets the vector, so here unsynced axes become
                    // zero.
                    this.state.reusableRotationVector = new Vector3();

                    if (this.smoothSync.isSyncingXAngularVelocity)
                    {
                        this.state.reusableRotationVector.x = HalfHelper.Decompress(reader.ReadUInt16());
                        // Radians back to degrees, matching the sender's conversion.
                        this.state.reusableRotationVector.x *= Mathf.Rad2Deg;
                    }
                    if (this.smoothSync.isSyncingYAngularVelocity)
                    {
                        this.state.reusableRotationVector.y = HalfHelper.Decompress(reader.ReadUInt16());
                        this.state.reusableRotationVector.y *= Mathf.Rad2Deg;
                    }
                    if (this.smoothSync.isSyncingZAngularVelocity)
                    {
                        this.state.reusableRotationVector.z = HalfHelper.Decompress(reader.ReadUInt16());
                        this.state.reusableRotationVector.z *= Mathf.Rad2Deg;
                    }

                    this.state.angularVelocity = this.state.reusableRotationVector;
                }
                else
                {
                    // Here unsynced axes are not reset and keep the state's previous angular
                    // velocity.
                    if (this.smoothSync.isSyncingXAngularVelocity)
                    {
                        this.state.angularVelocity.x = reader.ReadSingle();
                    }
                    if (this.smoothSync.isSyncingYAngularVelocity)
                    {
                        this.state.angularVelocity.y = reader.ReadSingle();
                    }
                    if (this.smoothSync.isSyncingZAngularVelocity)
                    {
                        this.state.angularVelocity.z = reader.ReadSingle();
                    }
                }

                // Stored like velocity so later messages without angular velocity can fall back to
                // it.
                this.smoothSync.latestReceivedAngularVelocity = this.state.angularVelocity;
            }
            else
            {
                // Falls back to the last received angular velocity.
                this.state.angularVelocity = this.smoothSync.latestReceivedAngularVelocity;
            }
        }

        /// <summary>
        /// ORs the mask of each true flag into one byte; all false gives 0x00, all true gives 0xFF.
        /// </summary>
        private byte encodeSyncInformation(
            bool sendPosition,
            bool sendRotation,
            bool sendScale,
            bool sendVelocity,
            bool sendAngularVelocity,
            bool teleport,
            bool atPositionalRest,
            bool atRotationalRest)
        {
            byte syncInformation = 0x00;

            if (sendPosition)
            {
                syncInformation |= this.positionMask;
            }
            if (sendRotation)
            {
                syncInformation |= this.rotationMask;
            }
            if (sendScale)
            {
                syncInformation |= this.scaleMask;
            }
            if (sendVelocity)
            {
                syncInformation |= this.velocityMask;
            }
            if (sendAngularVelocity)
            {
                syncInformation |= this.angularVelocityMask;
            }
            if (teleport)
            {
                syncInformation |= this.teleportMask;
            }
            if (atPositionalRest)
            {
                syncInformation |= this.atPositionalRestMask;
            }
            if (atRotationalRest)
            {
                syncInformation |= this.atRotationalRestMask;
            }

            return syncInformation;
        }

        /// <summary>
        /// Each flag test is a single-bit AND; for example 0x23 &amp; 0x01 equals 0x01, so position
        /// is present, while 0x23 &amp; 0x04 is 0, so scale is absent.
        /// </summary>
        private bool shouldSyncPosition(byte syncInformation)
        {
            if ((syncInformation & this.positionMask) == this.positionMask)
            {
                return true;
            }

            return false;
        }

        private bool shouldSyncRotation(byte syncInformation)
        {
            if ((syncInformation & this.rotationMask) == this.rotationMask)
            {
                return true;
            }

            return false;
        }

        private bool shouldSyncScale(byte syncInformation)
        {
            if ((syncInformation & this.scaleMask) == this.scaleMask)
            {
                return true;
            }

            return false;
        }

        private bool shouldSyncVelocity(byte syncInformation)
        {
            if ((syncInformation & this.velocityMask) == this.velocityMask)
            {
                return true;
            }

            return false;
        }

        private bool shouldSyncAngularVelocity(byte syncInformation)
        {
            if ((syncInformation & this.angularVelocityMask) == this.angularVelocityMask)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// With header 0x23, 0x23 &amp; 0x20 equals 0x20, so teleport is set.
        /// </summary>
        private bool shouldTeleport(byte syncInformation)
        {
            if ((syncInformation & this.teleportMask) == this.teleportMask)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Bit 0x40; set when the sender flagged positional rest.
        /// </summary>
        private bool shouldBeAtPositionalRest(byte syncInformation)
        {
            if ((syncInformation & this.atPositionalRestMask) == this.atPositionalRestMask)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Bit 0x80, the highest bit of the header byte.
        /// </summary>
        private bool shouldBeAtRotationalRest(byte syncInformation)
        {
            if ((syncInformation & this.atRotationalRestMask) == this.atRotationalRestMask)
            {
                return true;
            }

            return false;
        }
    }
}
