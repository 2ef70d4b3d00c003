/*
 * A quest sheet canvas that finds its four slots by child name, QuestSlot1 to QuestSlot4, and
 * records who opened it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class QuestSheet : MonoBehaviour
{
	public GameController gc;

	public Canvas canvas;

	public bool canvasEnabled;

	public QuestSlot[] questSlot;

	public Agent openedByPlayer;

	public Agent lastOpenedByPlayer;

	public Agent otherAgent;

	public string teleportMessage;

	public Text teleportMessageText;

	public int clientsShowingQuestSheet;

	private void Awake()
	{
		this.gc = GameController.gameController;
		this.canvas = base.GetComponent<Canvas>();
		this.questSlot = new QuestSlot[4];
		for (int i = 0; i < 4; i++)
		{
			this.questSlot[i] = base.transform.Find("QuestSlot" + (i + 1)).GetComponent<QuestSlot>();
		}
		this.teleportMessageText = base.transform.Find("TeleportMessage").GetComponent<Text>();
	}

	public void FlashTeleportMessage()
	{
		base.StartCoroutine(this.FlashTeleportMessage2());
	}

	/// <summary>
	/// Turns the teleport message red for 0.2 seconds of real time, which time scale does not
	/// affect, then turns it back to white.
	/// </summary>
	private IEnumerator FlashTeleportMessage2()
	{
		this.teleportMessageText.color = Color.red;
		yield return new WaitForSecondsRealtime(0.2f);
		this.teleportMessageText.color = Color.white;
		yield break;
	}
}
