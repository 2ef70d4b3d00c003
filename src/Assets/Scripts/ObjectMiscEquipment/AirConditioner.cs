/*
 * A wall-facing electronic object that turns an inventory item into gas. An item whose name
 * contains Syringe supplies its whole contents list; any other item supplies its single status
 * effect. Every GasVent that shares this object's starting chunk gets a copy of that list and the
 * item, and is operated by the item's agent. A player user also earns skill points.
 */
using System.Collections.Generic;
using UnityEngine;

public class AirConditioner : ObjectReal
{
	public void SetVars()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		electronic = true;
		damageAccumulates = false;
		damageThreshold = 30;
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

	public void CreateGas(InvItem item)
	{
		List<string> gasContents = new List<string>();
		if (item.invItemName.Contains("Syringe"))
		{
			gasContents.AddRange(item.contents);
		}
		else
		{
			gasContents.Add(item.statusEffect);
		}
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = gc.objectRealList[i];
			if (objectReal.objectName == "GasVent" && objectReal.startingChunk == startingChunk)
			{
				GasVent gasVent = (GasVent)objectReal;
				// Each vent gets its own list, so changing one vent's contents leaves the others
				// unchanged.
				gasVent.contents = new List<string>(gasContents);
				gasVent.syringe = item;
				gasVent.releasedGas = true;
				gasVent.Operate(item.agent);
			}
		}
		// No points are given when the item has no agent or the agent is not a player.
		if (item.agent != null && item.agent.isPlayer > 0)
		{
			item.agent.skillPoints.AddPoints("PoisonAirPoints");
		}
	}
}
