// Stand-in for Steamworks.NET's API (SteamUser, SteamFriends, SteamMatchmaking, SteamUserStats, SteamUtils): Steam is not running, so each call does nothing and answers "none" or "failed".
namespace Steamworks
{
	/// <summary>
	/// Each method here does nothing or returns Nil, an empty string, Invalid or false, unlike
	/// Steamworks.NET, which passes the call to the running Steam client.
	/// </summary>
	public static class SteamUser
	{
		public static CSteamID GetSteamID()
		{
			return CSteamID.Nil;
		}
	}

	public static class SteamFriends
	{
		public static string GetPersonaName()
		{
			return string.Empty;
		}

		public static void ActivateGameOverlay(string pchDialog)
		{
		}
	}

	public static class SteamMatchmaking
	{
		public static void AddRequestLobbyListDistanceFilter(ELobbyDistanceFilter eLobbyDistanceFilter)
		{
		}

		public static SteamAPICall_t RequestLobbyList()
		{
			return SteamAPICall_t.Invalid;
		}

		public static SteamAPICall_t CreateLobby(ELobbyType eLobbyType, int cMaxMembers)
		{
			return SteamAPICall_t.Invalid;
		}

		public static CSteamID GetLobbyByIndex(int iLobby)
		{
			return CSteamID.Nil;
		}

		public static bool RequestLobbyData(CSteamID steamIDLobby)
		{
			return false;
		}

		public static string GetLobbyData(CSteamID steamIDLobby, string pchKey)
		{
			return string.Empty;
		}

		public static bool SetLobbyData(CSteamID steamIDLobby, string pchKey, string pchValue)
		{
			return false;
		}

		public static void LeaveLobby(CSteamID steamIDLobby)
		{
		}
	}

	public static class SteamUserStats
	{
		public static bool SetAchievement(string pchName)
		{
			return false;
		}

		public static bool ClearAchievement(string pchName)
		{
			return false;
		}

		public static bool StoreStats()
		{
			return false;
		}
	}

	public static class SteamUtils
	{
		public static bool ShowGamepadTextInput(EGamepadTextInputMode eInputMode, EGamepadTextInputLineMode eLineInputMode, string pchDescription, uint unCharMax, string pchExistingText)
		{
			return false;
		}

		public static bool GetEnteredGamepadTextInput(out string pchText, uint cchText)
		{
			pchText = string.Empty;
			return false;
		}
	}
}
