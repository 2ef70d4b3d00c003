// Stand-in for UNet's UnityEngine.Networking.Match.NetworkMatch: the matchmaker service cannot be reached, so each request answers, on the next frame, that it failed.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Match
{
	public class NetworkMatch : MonoBehaviour
	{
		public delegate void BasicResponseDelegate(bool success, string extendedInfo);

		public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

		private const string k_NoNetwork = "Request failed: the matchmaker cannot be reached (no network)";

		/// <summary>
		/// Every argument except the callback is ignored and no request is sent, unlike UNet, which
		/// posts the request to the matchmaker service.
		/// </summary>
		public Coroutine CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
		{
			return StartCoroutine(Fail(callback));
		}

		public Coroutine JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
		{
			return StartCoroutine(Fail(callback));
		}

		public Coroutine ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults, int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
		{
			return StartCoroutine(Fail(callback));
		}

		public Coroutine DestroyMatch(NetworkID netId, int requestDomain, BasicResponseDelegate callback)
		{
			return StartCoroutine(Fail(callback));
		}

		private IEnumerator Fail<T>(DataResponseDelegate<T> callback)
		{
			yield return null;
			callback(false, k_NoNetwork, default(T));
		}

		private IEnumerator Fail(BasicResponseDelegate callback)
		{
			yield return null;
			callback(false, k_NoNetwork);
		}
	}
}
