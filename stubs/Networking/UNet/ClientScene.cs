// Stand-in for UNet's UnityEngine.Networking.ClientScene: the client side of this host; it shares the server's objects, and its ready and add-player requests go straight to the NetworkManager.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public delegate GameObject SpawnDelegate(Vector3 position, NetworkHash128 assetId);

	public delegate void UnSpawnDelegate(GameObject spawned);

	public class ClientScene
	{
		private static List<PlayerController> s_LocalPlayers = new List<PlayerController>();
		private static Dictionary<NetworkHash128, SpawnDelegate> s_SpawnHandlers = new Dictionary<NetworkHash128, SpawnDelegate>();
		private static Dictionary<NetworkHash128, UnSpawnDelegate> s_UnspawnHandlers = new Dictionary<NetworkHash128, UnSpawnDelegate>();
		private static NetworkConnection s_ReadyConnection;

		public static List<PlayerController> localPlayers
		{
			get
			{
				return s_LocalPlayers;
			}
		}

		public static NetworkConnection readyConnection
		{
			get
			{
				return s_ReadyConnection;
			}
		}

		public static GameObject FindLocalObject(NetworkInstanceId netId)
		{
			return NetworkServer.FindLocalObject(netId);
		}

		/// <summary>
		/// The spawn handler is stored but nothing in this stub calls it, unlike UNet, which calls
		/// it to create the object when the server spawns that asset on a client.
		/// </summary>
		public static void RegisterSpawnHandler(NetworkHash128 assetId, SpawnDelegate spawnHandler, UnSpawnDelegate unspawnHandler)
		{
			s_SpawnHandlers[assetId] = spawnHandler;
			s_UnspawnHandlers[assetId] = unspawnHandler;
		}

		public static bool Ready(NetworkConnection conn)
		{
			s_ReadyConnection = conn;
			if (NetworkManager.singleton != null)
			{
				NetworkManager.singleton.OnServerReady(conn);
			}
			else
			{
				NetworkServer.SetClientReady(conn);
			}
			return true;
		}

		public static bool AddPlayer(short playerControllerId)
		{
			foreach (PlayerController player in s_LocalPlayers)
			{
				if (player.playerControllerId == playerControllerId && player.gameObject != null)
				{
					Debug.LogError("ClientScene::AddPlayer: playerControllerId of " + playerControllerId + " already in use.");
					return false;
				}
			}
			if (s_ReadyConnection == null)
			{
				Debug.LogError("Must call AddPlayer() with a connection the first time to become ready.");
				return false;
			}
			if (NetworkManager.singleton != null)
			{
				NetworkManager.singleton.OnServerAddPlayer(s_ReadyConnection, playerControllerId);
			}
			return true;
		}

		internal static void AddLocalPlayer(GameObject player, short playerControllerId)
		{
			s_LocalPlayers.RemoveAll(p => p.playerControllerId == playerControllerId);
			s_LocalPlayers.Add(new PlayerController(player, playerControllerId));
		}

		internal static void UnSpawnOrDestroy(NetworkIdentity identity)
		{
			UnSpawnDelegate handler;
			if (s_UnspawnHandlers.TryGetValue(identity.assetId, out handler))
			{
				handler(identity.gameObject);
			}
			else
			{
				Object.Destroy(identity.gameObject);
			}
		}

		public static void DestroyAllClientObjects()
		{
			NetworkServer.DestroyAllObjects();
			s_LocalPlayers.Clear();
			s_ReadyConnection = null;
		}
	}
}
