// Stand-in for the game's feedback form, which sends the player's feedback to the maker's web service: not available here, so sending fails as with no network.
using UnityEngine;

public class FeedbackForm : MonoBehaviour
{
	public bool isRunning;

	public void JustOpened()
	{
		isRunning = false;
	}

	public void SubmitFeedback()
	{
		Debug.LogError("FeedbackForm: could not send the feedback (no network).");
	}
}
