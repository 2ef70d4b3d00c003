// Stand-in for UNet's UnityEngine.Networking.NetworkCRC: the channel that each networked script class registers.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public class NetworkCRC
	{
		private static Dictionary<string, int> s_Scripts = new Dictionary<string, int>();

		public static void RegisterBehaviour(string name, int channel)
		{
			s_Scripts[name] = channel;
		}
	}
}
