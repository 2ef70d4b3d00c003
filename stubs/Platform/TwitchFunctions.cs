// Stand-in for the game's bridge to Twitch chat voting: not available here, so no votes come in.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TallyVote picks the busiest of player playerNum's five slots, first on ties, or -1 if none
/// counted.
/// </summary>
public class TwitchFunctions : MonoBehaviour
{
	public GameObject twitchVote;
	public Text twitchVoteText;
	public int[] voteCount = new int[20];
	public bool justStartedNewVote;

	public void SignIn(string userName, string channelName, string oAuth)
	{
	}

	public void NewVote(float numButtons)
	{
		voteCount = new int[20];
	}

	public void CreateVoteText(string voteString)
	{
	}

	public int TallyVote(int playerNum)
	{
		int winner = -1;
		int firstSlot = (playerNum - 1) * 5;
		for (int i = 0; i < 5; i++)
		{
			if (voteCount[firstSlot + i] > 0 && (winner == -1 || voteCount[firstSlot + i] > voteCount[firstSlot + winner]))
			{
				winner = i;
			}
		}
		return winner;
	}

	public void ShowWinner(string winnerName, string winnerType, int playerNum)
	{
	}

	public void PostMessage(string message)
	{
	}
}
