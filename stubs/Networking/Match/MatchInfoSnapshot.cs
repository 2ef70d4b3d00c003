// Stand-in for UNet's UnityEngine.Networking.Match.MatchInfoSnapshot: a match that the matchmaker lists.
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Match
{
	public class MatchInfoSnapshot
	{
		public NetworkID networkId;
		public string name;
		public int maxSize;
		public int currentSize;
		public bool isPrivate;
	}
}
