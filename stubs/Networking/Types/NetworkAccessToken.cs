// Stand-in for UNet's UnityEngine.Networking.Types.NetworkAccessToken: the token the matchmaker gives for a match.
namespace UnityEngine.Networking.Types
{
	public class NetworkAccessToken
	{
	}
}
