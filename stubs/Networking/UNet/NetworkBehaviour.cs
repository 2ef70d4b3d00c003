// Stand-in for UNet's UnityEngine.Networking.NetworkBehaviour: a networked script on this host, which is both server and client; a ClientRpc message sent (size, type, hash, net id, arguments) is read back and run here.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public class NetworkBehaviour : MonoBehaviour
	{
		protected delegate void CmdDelegate(NetworkBehaviour obj, NetworkReader reader);

		private class Invoker
		{
			public Type invokeClass;
			public CmdDelegate invokeFunction;
		}

		private static Dictionary<int, Invoker> s_CmdHandlerDelegates = new Dictionary<int, Invoker>();
		private static Dictionary<int, Invoker> s_RpcHandlerDelegates = new Dictionary<int, Invoker>();

		[System.NonSerialized]
		private uint m_SyncVarDirtyBits;
		[System.NonSerialized]
		private NetworkIdentity m_MyView;

		private NetworkIdentity myView
		{
			get
			{
				if (m_MyView == null)
				{
					m_MyView = GetComponent<NetworkIdentity>();
				}
				return m_MyView;
			}
		}

		/// <summary>
		/// This is true whenever the server is running, even for an object not spawned on it,
		/// unlike UNet, which asks the object's NetworkIdentity.
		/// </summary>
		public bool isServer
		{
			get
			{
				return NetworkServer.active;
			}
		}

		public bool isClient
		{
			get
			{
				return NetworkClient.active;
			}
		}

		public bool isLocalPlayer
		{
			get
			{
				return myView != null && myView.isLocalPlayer;
			}
		}

		/// <summary>
		/// This is likewise tied to NetworkServer.active rather than to the identity's own
		/// authority.
		/// </summary>
		public bool hasAuthority
		{
			get
			{
				return NetworkServer.active;
			}
		}

		public NetworkInstanceId netId
		{
			get
			{
				if (myView == null)
				{
					return NetworkInstanceId.Zero;
				}
				return myView.netId;
			}
		}

		public NetworkConnection connectionToClient
		{
			get
			{
				if (myView == null)
				{
					return null;
				}
				return myView.connectionToClient;
			}
		}

		public bool localPlayerAuthority
		{
			get
			{
				return myView != null && myView.localPlayerAuthority;
			}
		}

		protected uint syncVarDirtyBits
		{
			get
			{
				return m_SyncVarDirtyBits;
			}
		}

		/// <summary>
		/// Command handlers are stored but nothing here runs them, unlike UNet, which runs one when
		/// the server receives that command.
		/// </summary>
		protected static void RegisterCommandDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
		{
			Invoker invoker = new Invoker();
			invoker.invokeClass = invokeClass;
			invoker.invokeFunction = func;
			s_CmdHandlerDelegates[cmdHash] = invoker;
		}

		protected static void RegisterRpcDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
		{
			Invoker invoker = new Invoker();
			invoker.invokeClass = invokeClass;
			invoker.invokeFunction = func;
			s_RpcHandlerDelegates[cmdHash] = invoker;
		}

		protected void SendRPCInternal(NetworkWriter writer, int channelId, string rpcName)
		{
			NetworkReader reader = new NetworkReader(writer);
			reader.ReadInt16();
			reader.ReadInt16();
			int rpcHash = (int)reader.ReadPackedUInt32();
			reader.ReadNetworkId();
			Invoker invoker;
			if (!s_RpcHandlerDelegates.TryGetValue(rpcHash, out invoker))
			{
				Debug.LogError("Found no receiver for incoming ClientRpc [" + rpcName + "] on " + gameObject + ", the server and client should have the same NetworkBehaviour instances.");
				return;
			}
			foreach (NetworkBehaviour behaviour in GetComponents<NetworkBehaviour>())
			{
				if (invoker.invokeClass.IsInstanceOfType(behaviour))
				{
					invoker.invokeFunction(behaviour, reader);
					return;
				}
			}
		}

		protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit)
		{
			if (!EqualityComparer<T>.Default.Equals(value, fieldValue))
			{
				fieldValue = value;
				// Bits only accumulate in this stub, and nothing serializes or clears them as UNet
				// does after sending changed SyncVars.
				m_SyncVarDirtyBits |= dirtyBit;
			}
		}

		public virtual bool OnSerialize(NetworkWriter writer, bool initialState)
		{
			return false;
		}

		public virtual void OnDeserialize(NetworkReader reader, bool initialState)
		{
		}

		public virtual int GetNetworkChannel()
		{
			return 0;
		}

		public virtual bool OnRebuildObservers(HashSet<NetworkConnection> observers, bool initialize)
		{
			return false;
		}

		public virtual bool OnCheckObserver(NetworkConnection conn)
		{
			return true;
		}

		public virtual void OnStartLocalPlayer()
		{
		}
	}
}
