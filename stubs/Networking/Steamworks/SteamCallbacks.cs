// Stand-in for Steamworks.NET's callbacks (Callback<T> and the *_t results): Steam is not running, so no callback is ever dispatched.
namespace Steamworks
{
	public sealed class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		private DispatchDelegate m_Func;

		private Callback(DispatchDelegate func)
		{
			m_Func = func;
		}

		/// <summary>
		/// Only stored here, while Steamworks.NET registers it for dispatch.
		/// </summary>
		public static Callback<T> Create(DispatchDelegate func)
		{
			return new Callback<T>(func);
		}

		public void Unregister()
		{
			m_Func = null;
		}
	}

	public struct LobbyCreated_t
	{
		public EResult m_eResult;
		public ulong m_ulSteamIDLobby;
	}

	public struct LobbyMatchList_t
	{
		public uint m_nLobbiesMatching;
	}

	public struct LobbyEnter_t
	{
		public ulong m_ulSteamIDLobby;
		public uint m_EChatRoomEnterResponse;
	}

	public struct LobbyDataUpdate_t
	{
		public ulong m_ulSteamIDLobby;
	}

	public struct GamepadTextInputDismissed_t
	{
		public bool m_bSubmitted;
	}
}
