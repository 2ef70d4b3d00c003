using UnityEngine;

public class MailingList : MonoBehaviour
{
	private GameController gc;

	private void Awake()
	{
		gc = GameController.gameController;
	}

	public void SignUp()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
	}
}
