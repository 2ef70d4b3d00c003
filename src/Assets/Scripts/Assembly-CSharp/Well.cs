/*
 * Sets up a wishing well that sells a coin toss to each agent once, unless the NoLimits challenge
 * is active. The 30-price toss also grants FeelingLucky. On the server a well removes itself from
 * the level when any other object named Well already exists. Destroying it leaves a hole, and a
 * player who landed the last hit gets FeelingUnlucky.
 */
using System.Collections.Generic;
using UnityEngine;

public class Well : ObjectReal
{
	public Hole hole;

	public List<Agent> tossedAgents = new List<Agent>();

	public void SetVars()
	{
		interactable = true;
		damageThreshold = 30;
		pickUppable = false;
		customShadow = true;
		fireProof = true;
		customShadow = true;
		SetSDangerousToWalk(true);
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		hole = null;
		tossedAgents = new List<Agent>();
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

	/// <summary>
	/// The collider is reshaped on every machine, but only the server checks for a duplicate well.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		objectCollider.offset = new Vector2(0f, -0.06f);
		objectCollider.size = new Vector2(0.8f, 0.48f);
		objectHitbox.size = new Vector2(0.72f, 0.56f);
		if (!gc.serverPlayer)
		{
			return;
		}
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			if (gc.objectRealList[i].objectName == "Well" && gc.objectRealList[i] != this)
			{
				RemoveMe();
				break;
			}
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		// tossedAgents is filled only by a paid toss in PressedButton, so a failed payment still
		// lets the agent try again.
		if (tossedAgents.Contains(interactingAgent) && !gc.challenges.Contains("NoLimits"))
		{
			interactingAgent.SayDialogue("CantTossAnotherCoin");
			gc.audioHandler.Play(this, "CantDo");
			StopInteraction();
		}
		else
		{
			ShowObjectButtons();
		}
	}

	/// <summary>
	/// Prices pair with buttons by index: TossCoin costs 1 and TossCoin2 costs 30.
	/// </summary>
	public override void DetermineButtons()
	{
		base.DetermineButtons();
		buttons.Add("TossCoin");
		buttonPrices.Add(1);
		buttons.Add("TossCoin2");
		buttonPrices.Add(30);
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		switch (buttonText)
		{
		case "TossCoin":
			if (moneySuccess(buttonPrice))
			{
				Debug.Log("Tossed Coin");
				tossedAgents.Add(interactingAgent);
			}
			StopInteraction();
			break;
		case "TossCoin2":
			if (moneySuccess(buttonPrice))
			{
				tossedAgents.Add(interactingAgent);
				interactingAgent.statusEffects.AddStatusEffect("FeelingLucky");
			}
			StopInteraction();
			break;
		default:
			StopInteraction();
			break;
		}
	}

	/// <summary>
	/// A single hit of at least damageThreshold (30) destroys the well; smaller hits never add up
	/// to destruction.
	/// </summary>
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// The hole is placed 0.24 units below the well's centre and scaled 1.5 in x and y. Only a
	/// player agent, one whose isPlayer is nonzero, receives FeelingUnlucky.
	/// </summary>
	public override void DestroyMe3()
	{
		Vector3 position = tr.position;
		position = new Vector3(tr.position.x, tr.position.y - 0.24f, tr.position.z);
		hole = gc.spawnerMain.SpawnHole(this, position, new Vector3(1.5f, 1.5f, 1f), Quaternion.identity, false, true);
		hole.ObjectHoleAppear("Well");
		if ((bool)lastHitByAgent && lastHitByAgent.isPlayer != 0)
		{
			lastHitByAgent.statusEffects.AddStatusEffect("FeelingUnlucky");
		}
	}
}
