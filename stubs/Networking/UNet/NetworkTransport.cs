// Stand-in for UNet's UnityEngine.Networking.NetworkTransport: this host's only connection is to itself, so its round trip takes no time.
namespace UnityEngine.Networking
{
	public class NetworkTransport
	{
		public static int GetCurrentRtt(int hostId, int connectionId, out byte error)
		{
			error = 0;
			return 0;
		}
	}
}
