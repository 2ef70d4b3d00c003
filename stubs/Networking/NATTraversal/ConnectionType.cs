// Stand-in for the NAT Traversal plug-in's NATTraversal.ConnectionType: the ways a client can reach the host.
namespace NATTraversal
{
	public enum ConnectionType
	{
		UDP4MAPPED
	}
}
