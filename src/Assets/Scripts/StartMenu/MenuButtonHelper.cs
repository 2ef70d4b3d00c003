/*
 * Backs one menu button, often a row in the online match list. It holds the match handle for
 * console, Steam or UNet play and passes the row's password and version text to the matching join
 * routine in menuGUI. Rows sort by the text of the child named by the current filter.
 */
using System;
using Steamworks;
using UnityEngine;
using UnityEngine.Networking.Match;
using UnityEngine.UI;

public class MenuButtonHelper : MonoBehaviour, IComparable<MenuButtonHelper>
{
	public bool mouseEnteredSlot;

	public MatchInfoSnapshot myMatch;

	public CSteamID myMatchSteam;

	public int myMatchConsoleID;

	public string myMatchPassword;

	public string myMatchPort;

	public Image image;

	public Text myText;

	public bool isRed;

	private GameController gc;

	private void Awake()
	{
		gc = GameController.gameController;
		image = GetComponent<Image>();
		if (transform.Find("Text") != null)
		{
			myText = transform.Find("Text").GetComponent<Text>();
		}
	}

	public void SetupText()
	{
		// The label is the interface name looked up from this object's name with "Button" removed.
		transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName(name.Replace("Button", string.Empty), "Interface");
	}

	public void PressedJoinMatch()
	{
		string myMatchVersion = transform.Find("VersionNum").GetComponent<Text>().text;
		if (gc.consoleVersion)
		{
			gc.menuGUI.PressedJoinMatchConsole(myMatchConsoleID, myMatchPassword, myMatchVersion);
		}
		else if (gc.sessionDataBig.usingSteam)
		{
			gc.menuGUI.PressedJoinMatchSteam(myMatchSteam, myMatchPassword, myMatchVersion);
		}
		else
		{
			gc.menuGUI.PressedJoinMatchUnet(myMatch, myMatchPassword, myMatchVersion);
		}
	}

	public void FindMatchPing()
	{
		Debug.Log(SteamMatchmaking.GetLobbyData(myMatchSteam, "ping"));
	}

	public int CompareTo(MenuButtonHelper other)
	{
		// The Mutators filter reads the MutatorName child instead. Rows that lack the child
		// compare as equal. Text compares ordinally, so "B" sorts before "a".
		string filter = gc.menuGUI.multFilter;
		if (filter == "Mutators")
		{
			filter = "MutatorName";
		}
		Transform myText = transform.Find(filter);
		Transform otherText = other.transform.Find(filter);
		if (myText == null || otherText == null)
		{
			return 0;
		}
		return string.Compare(myText.GetComponent<Text>().text, otherText.GetComponent<Text>().text, StringComparison.Ordinal);
	}
}
