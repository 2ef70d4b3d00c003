// Stand-in for Steamworks.NET's SteamManager script: Steam is not running here, so it reports that it is not initialized.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	/// <summary>
	/// Always false here, while Steamworks.NET reports whether SteamAPI.Init succeeded.
	/// </summary>
	public static bool Initialized
	{
		get
		{
			return false;
		}
	}
}
