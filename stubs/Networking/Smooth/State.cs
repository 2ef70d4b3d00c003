// Stand-in for the Smooth Sync plug-in's Smooth.State: one snapshot of a SmoothSync object's transform and movement.
using UnityEngine;

namespace Smooth
{
	public class State
	{
		public float ownerTimestamp;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 scale = Vector3.one;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool teleport;
		public bool atPositionalRest;
		public bool atRotationalRest;
		public bool serverShouldRelayPosition;
		public bool serverShouldRelayRotation;
		public bool serverShouldRelayScale;
		public bool serverShouldRelayVelocity;
		public bool serverShouldRelayAngularVelocity;
		public Vector3 reusableRotationVector;

		public void copyFromSmoothSync(SmoothSync smoothSyncScript)
		{
			ownerTimestamp = Time.realtimeSinceStartup;
			position = smoothSyncScript.getPosition();
			rotation = smoothSyncScript.getRotation();
			scale = smoothSyncScript.getScale();
			Rigidbody2D rb = smoothSyncScript.GetComponent<Rigidbody2D>();
			if (rb != null)
			{
				velocity = rb.velocity;
				angularVelocity = new Vector3(0f, 0f, rb.angularVelocity);
			}
		}
	}
}
