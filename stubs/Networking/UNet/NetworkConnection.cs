// Stand-in for UNet's UnityEngine.Networking.NetworkConnection: here only the host's own connection between its server and its client exists.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public class NetworkConnection
	{
		public int hostId = -1;
		public int connectionId;
		public bool isReady;
		public string address = "localClient";
		public bool isConnected = true;

		private Dictionary<short, NetworkMessageDelegate> m_MessageHandlers = new Dictionary<short, NetworkMessageDelegate>();

		public void RegisterHandler(short msgType, NetworkMessageDelegate handler)
		{
			m_MessageHandlers[msgType] = handler;
		}

		public void Disconnect()
		{
			isReady = false;
			isConnected = false;
		}

		public override string ToString()
		{
			return string.Format("hostId: {0} connectionId: {1} isReady: {2} channel count: {3}", hostId, connectionId, isReady, 0);
		}
	}
}
