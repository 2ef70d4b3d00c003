/*
 * An arcade cabinet that can't be used up close but can be hacked from afar to blare noise that
 * draws agents in. The hack choice runs IncreaseVolume; on the server this starts the HighVolume
 * coroutine and a state indicator, and clients forward the action through ObjectAction. The
 * coroutine sends four attract noises one second apart, then turns the indicator off. While
 * isHighVolume is set, the menu hides the volume button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArcadeGame : ObjectReal
{
	private bool isHighVolume;

	public void SetVars()
	{
		// Booleans, Integers, & Floats
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		damageThreshold = 30;
		// Not interactable; Interact also ends at once, so only far hacking does anything.
		interactable = false;
		hackable = true;
		pickUppable = true;
		customShadow = true;
		electronic = true;
        breakForAthleteQuest = true;
    }

    /// <summary>
    /// Stopping coroutines here ends any HighVolume run still going when the cabinet is recycled.
    /// </summary>
    public override void RevertAllVars()
    {
        base.RevertAllVars();

        // Loose Ends
        StopAllCoroutines();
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

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);

		if (functional)
		{
			functional = false;
			DestroyLightReal();
		}
	}

	public override void FinishedOperating()
	{
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();

		if (!isHighVolume)
		{
			buttons.Add("IncreaseVolume");
		}
		if (interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker" || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
		{
			buttons.Add("HackExplode");
		}
	}

	public override void PressedButton(string buttonText)
	{
		base.PressedButton(buttonText);

		switch (buttonText)
		{
			case "IncreaseVolume":
				IncreaseVolume();
				StopInteraction();
				break;
			default:
				StopInteraction();
				break;
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

		if (!noMoreObjectActions)
		{
			switch (myAction)
			{
				case "IncreaseVolume":
					IncreaseVolume();
					break;
			}
		}
		noMoreObjectActions = false;
	}

	public void IncreaseVolume()
	{
		if (gc.serverPlayer)
		{
			StartCoroutine(HighVolume());
			gc.spawnerMain.SpawnStateIndicator(this, "HighVolumeRepeating");
		}
		else
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, "IncreaseVolume");
		}
	}

	IEnumerator HighVolume()
	{
		isHighVolume = true;
		gc.audioHandler.Play(this, "HighVolume");
		// Runs four times with one second between steps; a noise is made only while the cabinet is
		// functional and not destroyed, but the loop still waits out every step.
		for (var i = 0; i < 4; i++)
		{
			if (functional && !destroyed)
			{
				float spotOffsetX = 0;
				float spotOffsetY = 0;
				switch (direction)
				{
					case "N":
						spotOffsetY = 0.32f;
						break;
					case "S":
						spotOffsetY = -0.32f;
						break;
					case "E":
						spotOffsetX = 0.32f;
						break;
					case "W":
						spotOffsetX = -0.32f;
						break;
				}
				// The noise comes from 0.32 units in front of the cabinet and is marked as a
				// distraction.
				Noise noise = gc.spawnerMain.SpawnNoise(new Vector3(tr.position.x + spotOffsetX, tr.position.y + spotOffsetY, tr.position.z), 3.0f, this, "Attract");
				noise.distraction = true;
			}

			yield return new WaitForSeconds(1.0f);
		}
		// The indicator may not exist, so it is checked for null before being turned off.
		if (stateIndicator != null)
		{
			stateIndicator.StateIndicatorOff();
		}
		isHighVolume = false;
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);

		StopInteraction();
	}

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }


}
