// Stand-in for the Smooth Sync plug-in's Smooth.SmoothSync: the settings and received state that NetworkState reads and writes; on a lone host no state is sent, so it moves nothing.
using UnityEngine;
using UnityEngine.Networking;

namespace Smooth
{
	/// <summary>
	/// Only settings, buffers and transform getters are kept here. Smooth Sync itself sends the
	/// owner's states and moves other copies along the states it receives, but nothing here sends
	/// or interpolates.
	/// </summary>
	public class SmoothSync : NetworkBehaviour
	{
		public int syncIndex;
		public SmoothSync[] childObjectSmoothSyncs = new SmoothSync[0];

		public State[] stateBuffer = new State[0];
		public int stateCount;

		public bool sendPosition;
		public bool sendRotation;
		public bool sendScale;
		public bool sendVelocity;
		public bool sendAngularVelocity;
		public bool sendTeleportMessage;
		public bool sendAtPositionalRestMessage;
		public bool sendAtRotationalRestMessage;

		public bool isPositionCompressed;
		public bool isRotationCompressed;
		public bool isScaleCompressed;
		public bool isVelocityCompressed;
		public bool isAngularVelocityCompressed;

		public bool isSyncingXPosition = true;
		public bool isSyncingYPosition = true;
		public bool isSyncingZPosition = true;
		public bool isSyncingXRotation = true;
		public bool isSyncingYRotation = true;
		public bool isSyncingZRotation = true;
		public bool isSyncingXScale = true;
		public bool isSyncingYScale = true;
		public bool isSyncingZScale = true;
		public bool isSyncingXVelocity = true;
		public bool isSyncingYVelocity = true;
		public bool isSyncingZVelocity = true;
		public bool isSyncingXAngularVelocity = true;
		public bool isSyncingYAngularVelocity = true;
		public bool isSyncingZAngularVelocity = true;

		public Vector3 lastPositionWhenStateWasSent;
		public Quaternion lastRotationWhenStateWasSent = Quaternion.identity;
		public Vector3 lastScaleWhenStateWasSent;
		public Vector3 lastVelocityWhenStateWasSent;
		public Vector3 lastAngularVelocityWhenStateWasSent;

		public Vector3 latestReceivedVelocity;
		public Vector3 latestReceivedAngularVelocity;

		public NetworkInstanceId netID
		{
			get
			{
				return netId;
			}
		}

		public Vector3 getPosition()
		{
			return transform.position;
		}

		public Quaternion getRotation()
		{
			return transform.rotation;
		}

		public Vector3 getScale()
		{
			return transform.localScale;
		}
	}
}
