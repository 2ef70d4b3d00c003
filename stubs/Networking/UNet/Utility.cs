// Stand-in for UNet's UnityEngine.Networking.Utility: the access tokens of the matches this machine hosts or joins.
using System.Collections.Generic;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking
{
	public class Utility
	{
		private static Dictionary<NetworkID, NetworkAccessToken> s_DictTokens = new Dictionary<NetworkID, NetworkAccessToken>();

		public static void SetAccessTokenForNetwork(NetworkID netId, NetworkAccessToken accessToken)
		{
			s_DictTokens[netId] = accessToken;
		}
	}
}
