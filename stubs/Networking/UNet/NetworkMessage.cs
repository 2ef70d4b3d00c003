// Stand-in for UNet's UnityEngine.Networking.NetworkMessage and NetworkMessageDelegate: a received message given to its handler.
namespace UnityEngine.Networking
{
	public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

	public class NetworkMessage
	{
	}
}
