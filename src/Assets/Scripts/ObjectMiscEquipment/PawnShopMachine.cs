/*
 * A hackable electronic machine that keeps its hacked state in ora.objectInt1 through the hacked
 * property. A far interaction with an unbroken machine calls HackObject. When a remote operation
 * finishes, the buttons are shown, with IncreaseSellPrices offered only while hacked is 0.
 * Pressing it plays Success and sets hacked to 1, so the button is not offered again.
 */
using UnityEngine;

public class PawnShopMachine : ObjectReal
{
	public int hacked { get { return ora.objectInt1; } set { ora.objectInt1 = value; } }

	public void SetVars()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		electronic = true;
		hackable = true;
		damageAccumulates = false;
		damageThreshold = 30;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		// Reset to 0 so IncreaseSellPrices can be offered again.
		hacked = 0;
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		if (!isBroken())
		{
			HackObject(agent);
		}
	}

	public override void FinishedOperating()
	{
		// Buttons appear only after a far interaction; a near one shows nothing here.
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (interactingAgent.interactionHelper.interactingFar && hacked == 0)
		{
			buttons.Add("IncreaseSellPrices");
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		if (buttonText == "IncreaseSellPrices")
		{
			gc.audioHandler.Play(interactingAgent, "Success");
			hacked = 1;
		}
		// Every button press ends the interaction, including presses that only the base class
		// handles.
		StopInteraction();
	}
}
