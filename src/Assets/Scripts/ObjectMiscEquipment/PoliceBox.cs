/*
 * Hackable electronic object that an agent can disable up close with a wrench, or whose teleporter
 * parameters can be hacked from afar. DetermineButtons picks the option by whether the interaction
 * is far and whether a Wrench is carried. The wrench path runs a two-second Operating coroutine,
 * and when it ends FinishedOperating calls UseWrenchToDeactivate. Both UseWrenchToDeactivate and
 * HackTeleporterParameters change the full state only on the host. A client forwards them through
 * ObjectAction, which the host dispatches back to the same methods.
 */
using UnityEngine;

public class PoliceBox : ObjectReal
{
	/// <summary>
	/// Set true by HackTeleporterParameters on the host; RevertAllVars resets it to false.
	/// </summary>
	public bool hackedParameters;

	public PoliceBox()
	{
	}

	public void SetVars()
	{
		this.shiftTowardWalls = true;
		this.faceAwayFromWalls = true;
		this.fourDirection = true;
		this.shiftAmountEW = 0.2f;
		this.shiftAmountN = 0.36f;
		this.damageThreshold = 50;
		this.damageAccumulates = false;
		this.hackable = true;
		this.pickUppable = false;
		this.customShadow = true;
		this.electronic = true;
		this.fireProof = true;
		this.cantMakeFollowersAttack = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		this.hackedParameters = false;
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
	}

	protected override void Start()
	{
		base.Start();
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (!this.isBroken())
		{
			this.ShowObjectButtons();
		}
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		if (!this.isBroken())
		{
			this.HackObject(agent);
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		// Only the first call acts here: functional is cleared and the light destroyed once, and
		// later calls change nothing.
		if (this.functional)
		{
			this.functional = false;
			this.DestroyLightReal();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (this.interactingAgent.interactionHelper.interactingFar)
		{
			this.buttons.Add("HackTeleporterParameters");
		}
		else if (this.interactingAgent.inventory.HasItem("Wrench"))
		{
			this.buttons.Add("UseWrenchToDeactivate");
			// The extra label shows the wrench's current count and the 20 it will cost, e.g. "
			// (60) -20" for a count of 60.
			this.buttonsExtra.Add(" (" + this.interactingAgent.inventory.FindItem("Wrench").invItemCount + ") -20");
		}
		else
		{
			this.interactingAgent.SayDialogue("CantOperatePoliceBox");
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		switch (buttonText)
		{
		case "UseWrenchToDeactivate":
			// Deactivation isn't immediate: the two-second Operating coroutine runs first, and
			// FinishedOperating does the work once it ends.
			base.StartCoroutine(this.Operating(this.interactingAgent, this.interactingAgent.inventory.FindItem("Wrench"), 2f, true, "Tampering"));
			break;
		case "HackTeleporterParameters":
			this.gc.audioHandler.Play(this.interactingAgent, "Success");
			this.HackTeleporterParameters(this.interactingAgent);
			this.StopInteraction();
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
			case "UseWrenchToDeactivate":
				this.UseWrenchToDeactivate();
				break;
			case "HackTeleporterParameters":
				this.HackTeleporterParameters(causerAgent);
				break;
			}
		}
		this.noMoreObjectActions = false;
	}

	public override void FinishedOperating()
	{
		if (this.interactingAgent.interactionHelper.interactingFar)
		{
			this.ShowObjectButtons();
		}
		else
		{
			string invItemName = this.operatingItem.invItemName;
			if (invItemName != null)
			{
				// Any operating item other than the wrench ends here without deactivating.
				if (!(invItemName == "Wrench"))
				{
					return;
				}
				this.UseWrenchToDeactivate();
				this.StopInteraction();
			}
		}
	}

	public void UseWrenchToDeactivate()
	{
		if (this.gc.serverPlayer)
		{
			this.MakeNonFunctional(this.interactingAgent);
			// Takes 20 from the wrench's count; for example, 60 becomes 40.
			this.interactingAgent.inventory.SubtractFromItemCount(this.interactingAgent.inventory.FindItem("Wrench"), 20);
			this.interactingAgent.skillPoints.AddPoints("TamperPoliceBoxPoints");
			this.gc.playerAgent.SetCheckUseWithItemsAgain(this);
		}
		else
		{
			// The client marks the box non-functional at once and leaves the light, the wrench
			// cost and the skill points to the host's run of this method.
			this.functional = false;
			this.gc.playerAgent.SetCheckUseWithItemsAgain(this);
			this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "UseWrenchToDeactivate", string.Empty, 0f);
		}
	}

	public void HackTeleporterParameters(Agent causerAgent)
	{
		if (this.gc.serverPlayer)
		{
			// Clearing hackable stops the box from being hacked again.
			this.hackable = false;
			this.hackedParameters = true;
		}
		else
		{
			this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "HackTeleporterParameters", string.Empty, 0f);
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Each hit is compared on its own: with a threshold of 50, a 60-damage hit destroys the
		// box and a 40-damage hit doesn't.
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}
}
