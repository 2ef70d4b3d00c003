// Stand-in for UNet's UnityEngine.Networking.NetworkIdentity: net id, ownership and asset id (unless set, a hash of the prefab's name, which its clones share) of a networked object on this host.
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine.Networking
{
	public class NetworkIdentity : MonoBehaviour
	{
		public bool localPlayerAuthority;

		public NetworkHash128 m_AssetId;

		[System.NonSerialized]
		private NetworkInstanceId m_NetId;
		[System.NonSerialized]
		private bool m_IsLocalPlayer;
		[System.NonSerialized]
		private NetworkConnection m_ConnectionToClient;
		[System.NonSerialized]
		private HashSet<NetworkConnection> m_Observers = new HashSet<NetworkConnection>();
		[System.NonSerialized]
		private NetworkConnection m_ClientAuthorityOwner;

		public NetworkInstanceId netId
		{
			get
			{
				return m_NetId;
			}
		}

		public NetworkHash128 assetId
		{
			get
			{
				if (!m_AssetId.IsValid())
				{
					string prefabName = gameObject.name;
					int clone = prefabName.IndexOf("(Clone)");
					if (clone >= 0)
					{
						prefabName = prefabName.Substring(0, clone);
					}
					byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(prefabName.Trim()));
					m_AssetId.high = System.BitConverter.ToUInt64(hash, 0);
					m_AssetId.low = System.BitConverter.ToUInt64(hash, 8);
				}
				return m_AssetId;
			}
		}

		public bool isLocalPlayer
		{
			get
			{
				return m_IsLocalPlayer;
			}
		}

		public NetworkConnection connectionToClient
		{
			get
			{
				return m_ConnectionToClient;
			}
		}

		internal void SetNetworkInstanceId(NetworkInstanceId newNetId)
		{
			m_NetId = newNetId;
		}

		internal void SetLocalPlayer(NetworkConnection conn)
		{
			m_ConnectionToClient = conn;
			m_IsLocalPlayer = true;
		}

		internal void ClearPlayer()
		{
			m_ConnectionToClient = null;
			m_IsLocalPlayer = false;
		}

		internal NetworkBehaviour[] GetNetworkBehaviours()
		{
			return GetComponents<NetworkBehaviour>();
		}

		/// <summary>
		/// This stub only records the owner, while UNet also refuses objects with
		/// localPlayerAuthority or objects not spawned on the server, and tells the client it has
		/// authority.
		/// </summary>
		public bool AssignClientAuthority(NetworkConnection conn)
		{
			if (m_ClientAuthorityOwner != null && m_ClientAuthorityOwner != conn)
			{
				Debug.LogError("AssignClientAuthority for " + gameObject + " already has an owner. Use RemoveClientAuthority() first.");
				return false;
			}
			m_ClientAuthorityOwner = conn;
			return true;
		}

		public bool RemoveClientAuthority(NetworkConnection conn)
		{
			if (m_ClientAuthorityOwner != conn)
			{
				Debug.LogError("RemoveClientAuthority for " + gameObject + " has different owner.");
				return false;
			}
			m_ClientAuthorityOwner = null;
			return true;
		}

		/// <summary>
		/// The set is only replaced here, while UNet also shows or hides the object for connections
		/// that enter or leave it.
		/// </summary>
		public void RebuildObservers(bool initialize)
		{
			HashSet<NetworkConnection> newObservers = new HashSet<NetworkConnection>();
			bool changed = false;
			foreach (NetworkBehaviour behaviour in GetNetworkBehaviours())
			{
				changed |= behaviour.OnRebuildObservers(newObservers, initialize);
			}
			if (!changed)
			{
				foreach (NetworkConnection conn in NetworkServer.connections)
				{
					if (conn != null && conn.isReady)
					{
						newObservers.Add(conn);
					}
				}
			}
			m_Observers = newObservers;
		}
	}
}
