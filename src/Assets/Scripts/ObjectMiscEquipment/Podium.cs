/*
 * Lets an agent who has the MayorHat item start the game ending from a podium. Interact shows
 * buttons, and DetermineButtons offers MakeSpeech only when that hat is in the agent's inventory.
 * PressedButton, or a networked ObjectAction, then calls MakeSpeech. MakeSpeech first dresses the
 * local player for the speech. On the host it then enables the ending and starts its cinematics,
 * while a client forwards the action to the host and starts the client-side cinematics.
 */
using UnityEngine;

public class Podium : ObjectReal
{
	public Transform cameraFocus;

	public Podium()
	{
	}

	/// <summary>
	/// Called from both Awake and RecycleAwake, so a pooled podium gets the same settings as a new
	/// one. The later assignment leaves damageThreshold at 100.
	/// </summary>
	public void SetVars()
	{
		this.damageThreshold = 30;
		this.damageAccumulates = false;
		this.damageThreshold = 100;
		this.cantBeDestroyed = true;
		this.fireProof = true;
		this.customShadow = true;
		this.importantToClient = true;
		this.noMetallicSound = true;
		this.collidersDontDisappear = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		base.StopAllCoroutines();
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
		// Throws if the object has no child named CameraFocus, because Find returns null and
		// .transform is then read on null.
		this.cameraFocus = this.tr.Find("CameraFocus").transform;
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
	}

	protected override void Start()
	{
		base.Start();
		this.MinimapDisplay();
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (!this.isBroken())
		{
			this.ShowObjectButtons();
		}
	}

	public override void FinishedOperating()
	{
		if (this.interactingAgent.interactionHelper.interactingFar)
		{
			this.ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		bool flag = false;
		// HasItem checks the whole inventory, so a hat that is carried but not worn still enables
		// the button, and MakeSpeech equips it later.
		if (this.interactingAgent.inventory.HasItem("MayorHat"))
		{
			this.buttons.Add("MakeSpeech");
			flag = true;
		}
		if (!flag)
		{
			this.interactingAgent.SayDialogue("CantMakeSpeech");
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		switch (buttonText)
		{
		case "MakeSpeech":
			this.MakeSpeech(this.interactingAgent);
			break;
		default:
			this.StopInteraction();
			break;
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!this.noMoreObjectActions)
		{
			switch (myAction)
			{
			case "MakeSpeech":
				this.MakeSpeech(causerAgent);
				break;
			}
		}
		// Reset after each call, so the flag only affects the action in progress.
		this.noMoreObjectActions = false;
	}

	public void MakeSpeech(Agent speechAgent)
	{
		if (speechAgent.localPlayer)
		{
			bool flag = true;
			// The hat is equipped only when it isn't already on the head and FindItem finds it in
			// the inventory.
			if (speechAgent.inventory.equippedArmorHead != null && speechAgent.inventory.equippedArmorHead.invItemName == "MayorHat")
			{
				flag = false;
			}
			if (flag)
			{
				InvItem invItem = speechAgent.inventory.FindItem("MayorHat");
				if (invItem != null)
				{
					speechAgent.inventory.EquipArmorHead(invItem);
				}
			}
			// Any weapon other than the bare Fist is unequipped before the speech.
			if (speechAgent.inventory.equippedWeapon.invItemName != "Fist")
			{
				speechAgent.inventory.UnequipWeapon();
			}
		}
		if (speechAgent.localPlayer && this.gc.multiplayerMode)
		{
			speechAgent.objectMult.SendChatAnnouncement("WonGame", speechAgent.playerUniqueID, string.Empty);
		}
		if (this.gc.serverPlayer)
		{
			Agent agent = speechAgent;
			this.gc.ending.enabled = true;
			// A possessing agent is depossessed on the host, using its Depossessor item, before
			// the ending cinematics start for that agent.
			if (speechAgent.possessing)
			{
				if (this.gc.serverPlayer)
				{
					InvItem invItem2 = speechAgent.inventory.FindItem("Depossessor");
					speechAgent.statusEffects.DepossessStart(invItem2, false);
					speechAgent.objectMult.SpecialAbility("Depossess", null);
				}
				else
				{
					speechAgent.objectMult.SpecialAbility("DepossessStart", null);
				}
			}
			this.gc.ending.StartCinematics(agent);
		}
		else
		{
			// On a client the host is told to run MakeSpeech as well, and the host's ObjectAction
			// routes it back here.
			speechAgent.objectMult.ObjectAction(this.objectNetID, "MakeSpeech", string.Empty, 0f);
			this.gc.ending.StartCinematicsClient(speechAgent);
		}
	}
}
