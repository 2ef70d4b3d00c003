// Stand-in for UNet's UnityEngine.Networking.NetworkServer: this machine is always the server, with its own client as its one connection; Spawn gives ids and FindLocalObject finds by them.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public class NetworkServer
	{
		internal static NetworkConnection localConnection = new NetworkConnection();

		private static List<NetworkConnection> s_Connections = new List<NetworkConnection> { localConnection };
		private static Dictionary<short, NetworkMessageDelegate> s_MessageHandlers = new Dictionary<short, NetworkMessageDelegate>();
		private static Dictionary<NetworkInstanceId, NetworkIdentity> s_Objects = new Dictionary<NetworkInstanceId, NetworkIdentity>();
		private static uint s_NextNetworkId = 1;

		/// <summary>
		/// Always true here, since Listen never succeeds; in UNet it is true only while the server
		/// is listening.
		/// </summary>
		public static bool active
		{
			get
			{
				return true;
			}
		}

		public static int serverHostId
		{
			get
			{
				return 0;
			}
		}

		public static List<NetworkConnection> connections
		{
			get
			{
				return s_Connections;
			}
		}

		public static void RegisterHandler(short msgType, NetworkMessageDelegate handler)
		{
			s_MessageHandlers[msgType] = handler;
		}

		/// <summary>
		/// Only logs an error and returns false, ignoring both arguments, unlike UNet, which starts
		/// listening through the match's relay.
		/// </summary>
		public static bool Listen(Match.MatchInfo matchInfo, int listenPort)
		{
			Debug.LogError("NetworkServer.Listen: no network to reach the relay server of the match.");
			return false;
		}

		public static void Shutdown()
		{
			s_MessageHandlers.Clear();
			localConnection.isReady = false;
		}

		/// <summary>
		/// Only gives the next id and records the object for FindLocalObject; UNet also sends a
		/// spawn message to each ready client.
		/// </summary>
		public static void Spawn(GameObject obj)
		{
			NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
			if (identity == null)
			{
				Debug.LogError("SpawnObject " + obj + " has no NetworkIdentity. Please add a NetworkIdentity to " + obj);
				return;
			}
			NetworkIdentity spawned;
			if (s_Objects.TryGetValue(identity.netId, out spawned) && spawned == identity)
			{
				return;
			}
			identity.SetNetworkInstanceId(new NetworkInstanceId(s_NextNetworkId++));
			s_Objects[identity.netId] = identity;
		}

		public static void Spawn(GameObject obj, NetworkHash128 assetId)
		{
			NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
			if (identity != null)
			{
				identity.m_AssetId = assetId;
			}
			Spawn(obj);
		}

		public static void UnSpawn(GameObject obj)
		{
			NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
			if (identity == null)
			{
				return;
			}
			s_Objects.Remove(identity.netId);
			identity.SetNetworkInstanceId(NetworkInstanceId.Zero);
			identity.ClearPlayer();
		}

		public static GameObject FindLocalObject(NetworkInstanceId netId)
		{
			NetworkIdentity identity;
			if (!s_Objects.TryGetValue(netId, out identity))
			{
				return null;
			}
			if (identity == null)
			{
				s_Objects.Remove(netId);
				return null;
			}
			return identity.gameObject;
		}

		public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId)
		{
			NetworkIdentity identity = player.GetComponent<NetworkIdentity>();
			if (identity == null)
			{
				Debug.LogError("AddPlayer: playerGameObject has no NetworkIdentity. Please add a NetworkIdentity to " + player);
				return false;
			}
			SetClientReady(conn);
			identity.SetLocalPlayer(conn);
			ClientScene.AddLocalPlayer(player, playerControllerId);
			Spawn(player);
			foreach (NetworkBehaviour behaviour in identity.GetNetworkBehaviours())
			{
				behaviour.OnStartLocalPlayer();
			}
			return true;
		}

		internal static void SetClientReady(NetworkConnection conn)
		{
			conn.isReady = true;
		}

		public static void SetAllClientsNotReady()
		{
			foreach (NetworkConnection conn in s_Connections)
			{
				conn.isReady = false;
			}
		}

		internal static void DestroyAllObjects()
		{
			foreach (NetworkIdentity identity in new List<NetworkIdentity>(s_Objects.Values))
			{
				if (identity != null)
				{
					ClientScene.UnSpawnOrDestroy(identity);
				}
			}
			s_Objects.Clear();
		}
	}
}
