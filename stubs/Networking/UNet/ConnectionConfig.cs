// Stand-in for UNet's UnityEngine.Networking.ConnectionConfig: the transport settings that NetworkManager uses; kept, not used.
namespace UnityEngine.Networking
{
	public class ConnectionConfig
	{
		public ushort PacketSize = 1440;
		public byte NetworkDropThreshold = 5;
		public ushort MaxSentMessageQueueSize = 512;
	}
}
