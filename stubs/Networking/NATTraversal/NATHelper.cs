// Stand-in for the NAT Traversal plug-in's NATTraversal.NATHelper: punch-through and port forwarding need the facilitator, which cannot be reached, so its guid stays 0 and there is nothing to stop.
namespace NATTraversal
{
	public class NATHelper : UnityEngine.MonoBehaviour
	{
		public ulong guid;

		public void StopListeningForPunchthrough()
		{
		}

		public void stopPortForwarding()
		{
		}

		public void StopPunchingThrough()
		{
		}
	}
}
