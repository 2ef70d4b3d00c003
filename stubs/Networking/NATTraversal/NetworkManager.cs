// Stand-in for the NAT Traversal plug-in's NATTraversal.NetworkManager: hosting and joining go through the matchmaker and its facilitator, neither of which can be reached, so they fail as with no network.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.Types;

namespace NATTraversal
{
	public class NetworkManager : UnityEngine.Networking.NetworkManager
	{
		public bool useUnityMatchmaking = true;
		public NATHelper natHelper;
		public string externalIP;
		public string externalIPv6;
		public string hostInternalIP;
		public NetworkID matchID;

		protected override void Awake()
		{
			base.Awake();
			natHelper = GetComponent<NATHelper>();
			if (natHelper == null)
			{
				natHelper = gameObject.AddComponent<NATHelper>();
			}
		}

		protected virtual void Start()
		{
			// This is called at once with natHelper.guid although no facilitator is contacted,
			// whereas the plug-in calls it only after connecting to one.
			OnDoneConnectingToFacilitator(natHelper.guid);
		}

		public string getLocalIPv6()
		{
			return string.Empty;
		}

		public void StartHostAll(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, int eloScoreForMatch, int requestDomain, int hostPriority)
		{
			if (matchMaker == null)
			{
				matchMaker = gameObject.AddComponent<NetworkMatch>();
			}
			matchMaker.CreateMatch(matchName, matchSize, matchAdvertise, matchPassword, externalIP, hostInternalIP, eloScoreForMatch, requestDomain, OnMatchCreate);
		}

		public void StartClientAll(MatchInfoSnapshot match, NetworkMatch.DataResponseDelegate<MatchInfo> callback, string matchPassword, int eloScoreForClient, int requestDomain)
		{
			if (matchMaker == null)
			{
				matchMaker = gameObject.AddComponent<NetworkMatch>();
			}
			matchMaker.JoinMatch(match.networkId, matchPassword, externalIP, hostInternalIP, eloScoreForClient, requestDomain, callback);
		}

		/// <summary>
		/// Unlike the plug-in, this ignores the host addresses, port, GUID and IPv6 arguments, and
		/// only matchID reaches JoinMatch.
		/// </summary>
		public void StartClientAll(string hostExternalIP, string hostInternalIP, int hostPort, ulong hostGUID, NetworkID matchID, string hostExternalIPv6, string hostInternalIPv6, NetworkMatch.DataResponseDelegate<MatchInfo> callback, string matchPassword, int eloScoreForClient, int requestDomain)
		{
			if (matchMaker == null)
			{
				matchMaker = gameObject.AddComponent<NetworkMatch>();
			}
			matchMaker.JoinMatch(matchID, matchPassword, externalIP, this.hostInternalIP, eloScoreForClient, requestDomain, callback);
		}

		public NetworkConnection checkForAnotherConnectionFromTheSameClient(NetworkConnection conn, ConnectionType connectionType)
		{
			foreach (NetworkConnection other in NetworkServer.connections)
			{
				if (other != null && other != conn && other.address == conn.address)
				{
					return other;
				}
			}
			return null;
		}

		public virtual void OnDoneConnectingToFacilitator(ulong guid)
		{
		}

		public virtual void OnConnectionReplacedServer(NetworkConnection oldConnection, NetworkConnection newConnection)
		{
		}
	}
}
