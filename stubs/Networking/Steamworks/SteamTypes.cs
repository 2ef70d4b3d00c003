// Stand-in for Steamworks.NET's ids and enums (CSteamID, SteamAPICall_t, EResult, ELobbyType, ELobbyDistanceFilter, EChatRoomEnterResponse, the gamepad text input modes).
namespace Steamworks
{
	public struct CSteamID
	{
		public static readonly CSteamID Nil = new CSteamID();

		public ulong m_SteamID;

		public CSteamID(ulong id)
		{
			m_SteamID = id;
		}

		public static explicit operator CSteamID(ulong value)
		{
			return new CSteamID(value);
		}

		public static bool operator ==(CSteamID x, CSteamID y)
		{
			return x.m_SteamID == y.m_SteamID;
		}

		public static bool operator !=(CSteamID x, CSteamID y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			return other is CSteamID && this == (CSteamID)other;
		}

		public override int GetHashCode()
		{
			return m_SteamID.GetHashCode();
		}

		public override string ToString()
		{
			return m_SteamID.ToString();
		}
	}

	public struct SteamAPICall_t
	{
		public static readonly SteamAPICall_t Invalid = new SteamAPICall_t();
	}

	/// <summary>
	/// These enums keep only some of Steamworks.NET's values, at the same numbers;
	/// ELobbyDistanceFilter, for one, lacks Default, which is 1.
	/// </summary>
	public enum EResult
	{
		k_EResultOK = 1
	}

	public enum ELobbyType
	{
		k_ELobbyTypePublic = 2
	}

	public enum ELobbyDistanceFilter
	{
		k_ELobbyDistanceFilterClose = 0,
		k_ELobbyDistanceFilterFar = 2,
		k_ELobbyDistanceFilterWorldwide = 3
	}

	public enum EChatRoomEnterResponse
	{
		k_EChatRoomEnterResponseSuccess = 1
	}

	public enum EGamepadTextInputMode
	{
		k_EGamepadTextInputModeNormal = 0
	}

	public enum EGamepadTextInputLineMode
	{
		k_EGamepadTextInputLineModeSingleLine = 0
	}
}
