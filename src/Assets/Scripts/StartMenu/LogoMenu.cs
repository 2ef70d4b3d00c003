/*
 * Marks the logo animation as finished at once outside the console version. On console,
 * FinishAnimationConsole finishes it and hides the press prompt.
 */
using UnityEngine;

public class LogoMenu : MonoBehaviour
{
	public bool finishedAnimation;

	private GameController gc;

	private void Awake()
	{
		gc = GameController.gameController;
	}

	private void Start()
	{
		if (!gc.consoleVersion)
		{
			finishedAnimation = true;
		}
	}

	public void FinishAnimationConsole()
	{
		finishedAnimation = true;
		gc.menuGUI.pressInteractConsole.SetActive(false);
	}
}
