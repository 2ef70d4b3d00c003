// Stand-in for the game's bridge to console services (user, cloud saves, lobbies, achievements): not available here.
using UnityEngine;
using UnityEngine.Networking.Types;

/// <summary>
/// Every method is empty or returns a fixed value: false from CanPlayOnline and
/// AccessVirtualKeyboard, an empty string from GetUserName and GetLobbyData.
/// </summary>
public class ConsoleFunctions : MonoBehaviour
{
	public bool consoleInitialized;

	public void InitializeConsole()
	{
	}

	public void InitializeMultiplayer()
	{
	}

	public string GetUserName()
	{
		return string.Empty;
	}

	public void ChangeUser()
	{
	}

	public bool CanPlayOnline()
	{
		return false;
	}

	public bool AccessVirtualKeyboard(string title, uint maxChars, string existingText)
	{
		return false;
	}

	public void SaveData(object data, string saveName)
	{
	}

	public void LoadData(string saveName, string loadType, bool secondTry, int slotNum = 0)
	{
	}

	public void LoadAllCharacters()
	{
	}

	public void DeleteData(string saveName)
	{
	}

	public void SetAchievement(string achievementName)
	{
	}

	public void RemoveAchievement(string achievementName)
	{
	}

	public void SetPlayerStat(string statName, int statNum)
	{
	}

	public void StartHost(string matchName, int matchSize, string matchPassword)
	{
	}

	public void StartClient(string publicIP, string internalIP, ulong guid, NetworkID networkID, string externalIPv6, string localIPv6, string password)
	{
	}

	public void CreateLobby(int matchSize)
	{
	}

	public void RequestLobbyList(string region)
	{
	}

	public void SetLobbyData(string key, string value)
	{
	}

	public string GetLobbyData(int lobbyID, string key)
	{
		return string.Empty;
	}

	public void LeaveLobby()
	{
	}

	public void UnregisterLobby()
	{
	}
}
