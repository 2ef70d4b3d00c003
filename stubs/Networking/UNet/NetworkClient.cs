// Stand-in for UNet's UnityEngine.Networking.NetworkClient: the host's own client is connected at once; a connection to another machine never comes up.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public class NetworkClient
	{
		private Dictionary<short, NetworkMessageDelegate> m_MessageHandlers = new Dictionary<short, NetworkMessageDelegate>();
		private NetworkConnection m_Connection;
		private static bool s_IsActive;

		public static bool active
		{
			get
			{
				return s_IsActive;
			}
		}

		public bool isConnected
		{
			get
			{
				return m_Connection != null && m_Connection.isConnected;
			}
		}

		public NetworkConnection connection
		{
			get
			{
				return m_Connection;
			}
		}

		internal void ConnectLocalServer()
		{
			m_Connection = NetworkServer.localConnection;
			m_Connection.isConnected = true;
			s_IsActive = true;
		}

		internal void Connect(string serverIp, int serverPort)
		{
			m_Connection = new NetworkConnection();
			m_Connection.address = serverIp;
			m_Connection.isConnected = false;
			s_IsActive = true;
		}

		public void RegisterHandler(short msgType, NetworkMessageDelegate handler)
		{
			m_MessageHandlers[msgType] = handler;
		}

		/// <summary>
		/// This always returns 0, unlike UNet, which reports the measured round-trip time.
		/// </summary>
		public int GetRTT()
		{
			return 0;
		}

		public void Disconnect()
		{
			if (m_Connection != null)
			{
				m_Connection.Disconnect();
			}
		}

		public void Shutdown()
		{
			m_MessageHandlers.Clear();
			s_IsActive = false;
		}
	}
}
