// Stand-in for UNet's UnityEngine.Networking.Match.MatchInfo: a match that this machine created or joined.
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Match
{
	public class MatchInfo
	{
		public NetworkID networkId;
		public NetworkAccessToken accessToken;
	}
}
