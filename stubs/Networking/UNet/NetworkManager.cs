// Stand-in for UNet's UnityEngine.Networking.NetworkManager: StartHost runs server and client on this machine (changing the server to the online scene when another is loaded) and calls the On* callbacks as UNet does; a client to another machine or a match fails as with no network.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking.Match;
using UnityEngine.SceneManagement;

namespace UnityEngine.Networking
{
	public class NetworkManager : MonoBehaviour
	{
		public static NetworkManager singleton;

		public static string networkSceneName = string.Empty;

		public bool dontDestroyOnLoad = true;
		public string networkAddress = "localhost";
		public int networkPort = 7777;
		public GameObject playerPrefab;
		public string onlineScene = string.Empty;
		public string offlineScene = string.Empty;
		public bool autoCreatePlayer = true;
		public string matchHost;
		public int matchPort = 443;
		[System.NonSerialized]
		public bool isNetworkActive;
		[System.NonSerialized]
		public NetworkClient client;
		public NetworkMatch matchMaker;

		private ConnectionConfig m_ConnectionConfig = new ConnectionConfig();
		private NetworkConnection m_ClientReadyConnection;
		private bool m_ClientLoadedScene;

		public ConnectionConfig connectionConfig
		{
			get
			{
				return m_ConnectionConfig;
			}
		}

		protected virtual void Awake()
		{
			if (singleton == this)
			{
				return;
			}
			if (dontDestroyOnLoad)
			{
				if (singleton != null)
				{
					Destroy(gameObject);
					return;
				}
				singleton = this;
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				singleton = this;
			}
		}

		/// <summary>
		/// UNet also calls OnStartHost, OnStartServer and OnStartClient here, but this stub calls
		/// none of them. It calls only OnServerConnect, then OnClientConnect either at once or
		/// after the online scene loads.
		/// </summary>
		public NetworkClient StartHost()
		{
			isNetworkActive = true;
			client = new NetworkClient();
			client.ConnectLocalServer();
			NetworkConnection conn = client.connection;
			OnServerConnect(conn);
			if (!string.IsNullOrEmpty(onlineScene) && onlineScene != SceneManager.GetActiveScene().name && onlineScene != offlineScene)
			{
				m_ClientReadyConnection = conn;
				ServerChangeScene(onlineScene);
			}
			else
			{
				OnClientConnect(conn);
			}
			return client;
		}

		/// <summary>
		/// The match info is ignored, so this hosts locally exactly like StartHost(), whereas UNet
		/// would host through the match's relay.
		/// </summary>
		public NetworkClient StartHost(MatchInfo info)
		{
			return StartHost();
		}

		public NetworkClient StartClient()
		{
			isNetworkActive = true;
			client = new NetworkClient();
			client.Connect(networkAddress, networkPort);
			StartCoroutine(ClientConnectFailed(client));
			return client;
		}

		public NetworkClient StartClient(MatchInfo info)
		{
			return StartClient();
		}

		private IEnumerator ClientConnectFailed(NetworkClient failedClient)
		{
			yield return null;
			Debug.LogError("NetworkManager: could not connect to " + networkAddress + ":" + networkPort + " (no network).");
			if (client == failedClient)
			{
				OnClientDisconnect(failedClient.connection);
			}
		}

		public bool IsClientConnected()
		{
			return client != null && client.isConnected;
		}

		/// <summary>
		/// The https flag is ignored, and only the host and port are stored.
		/// </summary>
		public void SetMatchHost(string newHost, int port, bool https)
		{
			matchHost = newHost;
			matchPort = port;
		}

		public void StopMatchMaker()
		{
			if (matchMaker != null)
			{
				Destroy(matchMaker);
				matchMaker = null;
			}
		}

		public void StopClient()
		{
			OnStopClient();
			isNetworkActive = false;
			if (client != null)
			{
				client.Disconnect();
				client.Shutdown();
				client = null;
			}
			StopMatchMaker();
			ClientScene.DestroyAllClientObjects();
		}

		public virtual void ServerChangeScene(string newSceneName)
		{
			networkSceneName = newSceneName;
			NetworkServer.SetAllClientsNotReady();
			AsyncOperation loadingSceneAsync = SceneManager.LoadSceneAsync(newSceneName);
			if (loadingSceneAsync != null)
			{
				StartCoroutine(FinishLoadScene(loadingSceneAsync, newSceneName));
			}
		}

		private IEnumerator FinishLoadScene(AsyncOperation loadingSceneAsync, string sceneName)
		{
			while (!loadingSceneAsync.isDone)
			{
				yield return null;
			}
			if (m_ClientReadyConnection != null)
			{
				m_ClientLoadedScene = true;
				OnClientConnect(m_ClientReadyConnection);
				m_ClientReadyConnection = null;
			}
			OnServerSceneChanged(sceneName);
			if (client != null && client.isConnected)
			{
				OnClientSceneChanged(client.connection);
			}
		}

		public virtual void OnServerConnect(NetworkConnection conn)
		{
		}

		/// <summary>
		/// Only the ready flag is cleared, while UNet also destroys the connection's player
		/// objects.
		/// </summary>
		public virtual void OnServerDisconnect(NetworkConnection conn)
		{
			conn.isReady = false;
		}

		public virtual void OnServerReady(NetworkConnection conn)
		{
			NetworkServer.SetClientReady(conn);
		}

		public virtual void OnServerAddPlayer(NetworkConnection conn, short playerControllerId)
		{
			if (playerPrefab == null)
			{
				Debug.LogError("The PlayerPrefab is empty on the NetworkManager. Please setup a PlayerPrefab object.");
				return;
			}
			// The player always spawns at the origin, while UNet uses a registered start position
			// when one exists.
			GameObject player = (GameObject)Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
			NetworkServer.AddPlayerForConnection(conn, player, playerControllerId);
		}

		public virtual void OnServerSceneChanged(string sceneName)
		{
		}

		public virtual void OnClientConnect(NetworkConnection conn)
		{
			if (m_ClientLoadedScene)
			{
				return;
			}
			ClientScene.Ready(conn);
			if (autoCreatePlayer)
			{
				ClientScene.AddPlayer(0);
			}
		}

		public virtual void OnClientDisconnect(NetworkConnection conn)
		{
			StopClient();
		}

		public virtual void OnClientNotReady(NetworkConnection conn)
		{
		}

		public virtual void OnClientSceneChanged(NetworkConnection conn)
		{
			ClientScene.Ready(conn);
			if (!autoCreatePlayer)
			{
				return;
			}
			bool addPlayer = ClientScene.localPlayers.Count == 0;
			bool foundPlayer = false;
			foreach (PlayerController playerController in ClientScene.localPlayers)
			{
				if (playerController.gameObject != null)
				{
					foundPlayer = true;
					break;
				}
			}
			if (!foundPlayer)
			{
				addPlayer = true;
			}
			if (addPlayer)
			{
				ClientScene.AddPlayer(0);
			}
		}

		public virtual void OnStopHost()
		{
		}

		public virtual void OnStopServer()
		{
		}

		public virtual void OnStopClient()
		{
		}

		public virtual void OnMatchCreate(bool success, string extendedInfo, MatchInfo matchInfo)
		{
			if (success)
			{
				StartHost(matchInfo);
			}
		}

		public virtual void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matchList)
		{
		}

		public virtual void OnMatchJoined(bool success, string extendedInfo, MatchInfo matchInfo)
		{
			if (success)
			{
				StartClient(matchInfo);
			}
		}

		public virtual void OnDestroyMatch(bool success, string extendedInfo)
		{
		}
	}
}
