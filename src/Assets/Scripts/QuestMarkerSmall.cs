/*
 * A networked small quest marker image. It can teleport an agent to the object that its linked big
 * marker follows.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class QuestMarkerSmall : NetworkBehaviour
{
	public GameController gc;

	[SyncVar]
	public string markerName;

	public Image myImage;

	public QuestMarker questMarker;

	public bool minimapBig;

	public bool highlighted;

	public string NetworkmarkerName
	{
		get
		{
			return this.markerName;
		}
		set
		{
			this.markerName = value;
		}
	}

	private void Awake()
	{
		this.gc = GameController.gameController;
		this.myImage = base.GetComponent<Image>();
	}

	/// <summary>
	/// Returns "Yes", or the reason given by the first check that fails. When justChecking is set
	/// or there is no target, it only reports and moves nothing.
	/// </summary>
	public string TeleportToMarker(Agent myAgent, bool justChecking)
	{
		PlayfieldObject playfieldObject = null;
		if (this.questMarker != null)
		{
			playfieldObject = this.questMarker.myObject;
		}
		string text = myAgent.CanTeleport(false);
		if (text == "Yes")
		{
			text = myAgent.CanTeleportToObject(playfieldObject, false);
		}
		if (text == "Yes" && !justChecking && playfieldObject != null)
		{
			myAgent.mainGUI.HideQuestSheet();
			myAgent.TeleportToObject(playfieldObject);
		}
		return text;
	}
}
