// Stand-in for UNet's UnityEngine.Networking.NetworkTransform: syncs a transform to clients; this host has no other client, so it keeps its settings only.
namespace UnityEngine.Networking
{
	public class NetworkTransform : NetworkBehaviour
	{
		public float sendInterval = 0.1f;
		public float interpolateMovement = 1f;
	}
}
