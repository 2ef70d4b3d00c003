using UnityEngine;

public class FeedbackForm : MonoBehaviour
{
	public bool isRunning;

	private GameController gc;

	private void Awake()
	{
		gc = GameController.gameController;
	}

	public void JustOpened()
	{
		isRunning = false;
	}

	public void SubmitFeedback()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
	}
}
