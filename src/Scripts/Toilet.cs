/*
 * Makes an object that opens a menu when used directly. The menu can purge most status effects
 * from the agent using it. Diminutive or shrunk agents who are not giant can also teleport to
 * another intact toilet, with one in a different starting chunk preferred. Every action reads
 * interactingAgent, so the methods depend on an interaction being under way. Heavy enough damage
 * destroys the toilet, and the server spawns one water explosion. In HomeBase it is not
 * interactable and DetermineButtons adds none of its own buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class Toilet : ObjectReal
{
	public Toilet()
	{
	
	}

	public void SetVars()
	{
		noLight = true;
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		damageThreshold = 15;
		pickUppable = true;
		customShadow = true;

		// Direct interaction is turned off only in HomeBase.
		if (gc.levelType == "HomeBase")
		{
			interactable = false;
		}

		itemObjectStatusEffect = "Poisoned";
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();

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

	public override void Interact(Agent agent)
	{
	    base.Interact(agent);
	    // The menu opens straight away; which buttons appear depends on the agent's traits and
	    // status effects.
	    ShowObjectButtons();
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();

		bool buttonAdded = false;
		if (gc.levelType != "HomeBase")
		{
			// Flushing needs the Diminutive trait or the Shrunk effect, without the Giant effect;
			// FlushYourself repeats this check.
			if (interactingAgent.statusEffects.hasTrait("Diminutive") || interactingAgent.statusEffects.hasStatusEffect("Shrunk"))
			{
				if (!interactingAgent.statusEffects.hasStatusEffect("Giant"))
				{
					buttons.Add("FlushYourself");
					buttonAdded = true;
				}
			}

			if (hasPurgeStatusEffects())
			{
				buttons.Add("PurgeStatusEffects");
				buttonAdded = true;
			}
		}


		// Only this class's buttons are counted. If neither was added, the agent says ToiletWontGo
		// even if base buttons remain.
		if (buttonAdded == false)
		{
			interactingAgent.SayDialogue("ToiletWontGo");
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		switch (buttonText)
		{
			case "FlushYourself":
				FlushYourself();
				break;
			case "PurgeStatusEffects":
				PurgeStatusEffects();
				break;
			default:
				StopInteraction();
				break;
		}
	}

	public void PurgeStatusEffects()
	{
		bool purgedAny = false;
		int protection = 0;
		// Repeats full passes until one removes nothing, up to 100 passes. If a removal shrinks
		// the list during a pass, a forward loop can skip the entry that moves into the freed
		// slot. Example: with [Poisoned, Slow], removing index 0 moves Slow to index 0 while i
		// moves to 1, so Slow waits for the second pass, and a third pass finds nothing.
		do
		{
			purgedAny = false;

			protection++;
			for (int i = 0; i < interactingAgent.statusEffects.StatusEffectList.Count; i++)
			{
				StatusEffect se = interactingAgent.statusEffects.StatusEffectList[i];
				if (isStatusEffectPurgeable(se.statusEffectName))
				{
					interactingAgent.statusEffects.RemoveStatusEffect(se.statusEffectName);
					purgedAny = true;
				}
			}
		}
		while (purgedAny && protection < 100);

		// The sound plays and the interaction ends whether or not anything was removed.
		gc.audioHandler.Play(this, "ToiletPurge");
		StopInteraction();
	}

	public bool hasPurgeStatusEffects()
	{
		for (int i = 0; i < interactingAgent.statusEffects.StatusEffectList.Count; i++)
		{
			StatusEffect se = interactingAgent.statusEffects.StatusEffectList[i];
			if (isStatusEffectPurgeable(se.statusEffectName))
			{
				return true;
			}
		}

		return false;
	}

	public bool isStatusEffectPurgeable(string statusEffectName)
	{
		// Works as a deny list: any name not listed, including unknown names, counts as purgeable.
		// For example, "ExtraLife" gives false and "Poisoned" gives true.
		if (statusEffectName != "Withdrawal"
			&& statusEffectName != "FeelingGood"
			&& statusEffectName != "WerwolfEffect"
			&& statusEffectName != "InDebt"
			&& statusEffectName != "InDebt2"
			&& statusEffectName != "InDebt3"
			&& statusEffectName != "ExtraLife"
			&& statusEffectName != "AboveTheLaw"
			&& statusEffectName != "ResistDamageSmall"
			&& statusEffectName != "StrengthSmall"
			&& statusEffectName != "ResistBullets"
			&& statusEffectName != "ResistFire"
			&& statusEffectName != "ResistGas")
		{
			return true;
		}

		return false;
	}

	public void FlushYourself()
	{
		// If the agent no longer meets the flush condition, nothing happens.
		if (interactingAgent.statusEffects.hasTrait("Diminutive") || interactingAgent.statusEffects.hasStatusEffect("Shrunk"))
		{
			if (!interactingAgent.statusEffects.hasStatusEffect("Giant"))
			{
				List<ObjectReal> toiletList = new List<ObjectReal>();
				ObjectReal farthestToilet = null;
				float farthestDistance = 0;
				// The first pass gathers other undestroyed toilets whose startingChunk differs
				// from this one.
				for (int i = 0; i < gc.objectRealList.Count; i++)
				{
					ObjectReal objectReal = gc.objectRealList[i];
					if (objectReal.objectName == "Toilet" && objectReal != this && !objectReal.destroyed
						&& objectReal.startingChunk != startingChunk)
					{
						toiletList.Add(objectReal);

						float distance = Vector2.Distance(tr.position, objectReal.tr.position);
						if (distance > farthestDistance)
						{
							farthestToilet = objectReal;
							farthestDistance = distance;
						}
					}
				}

				// If none are found, the chunk rule is dropped and any other undestroyed toilet
				// can be chosen.
				if (toiletList.Count == 0)
				{
					for (int i = 0; i < gc.objectRealList.Count; i++)
					{
						ObjectReal objectReal = gc.objectRealList[i];
						if (objectReal.objectName == "Toilet" && objectReal != this && !objectReal.destroyed)
						{
							toiletList.Add(objectReal);

							float distance = Vector2.Distance(tr.position, objectReal.tr.position);
							if (distance > farthestDistance)
							{
								farthestToilet = objectReal;
								farthestDistance = distance;
							}
						}
					}
				}

				ObjectReal selectedToilet = null;
				// Random.Range with int bounds excludes the maximum, so the index is always valid.
				// With no other toilet, the agent comes out at this one.
				if (toiletList.Count > 0)
				{
					selectedToilet = toiletList[Random.Range(0, toiletList.Count)];
				}
				else
				{
					selectedToilet = this;
				}


				Vector3 teleportPosition = Vector3.zero;
				// The exit point is 0.32 units in front of the chosen toilet; an E-facing toilet
				// at (5, 2) gives (5.32, 2). Any other direction value leaves teleportPosition at
				// Vector3.zero.
				switch (selectedToilet.direction)
				{
					case "N":
						teleportPosition = new Vector3(selectedToilet.tr.position.x, selectedToilet.tr.position.y + 0.32f, selectedToilet.tr.position.z);
						break;
					case "S":
						teleportPosition = new Vector3(selectedToilet.tr.position.x, selectedToilet.tr.position.y - 0.32f, selectedToilet.tr.position.z);
						break;
					case "E":
						teleportPosition = new Vector3(selectedToilet.tr.position.x + 0.32f, selectedToilet.tr.position.y, selectedToilet.tr.position.z);
						break;
					case "W":
						teleportPosition = new Vector3(selectedToilet.tr.position.x - 0.32f, selectedToilet.tr.position.y, selectedToilet.tr.position.z);
						break;
				}

				gc.audioHandler.Play(this, "ToiletTeleportIn");
				// Marks the agent as toilet-teleporting before moving it.
				interactingAgent.toiletTeleporting = true;
				interactingAgent.Teleport(teleportPosition);
			}
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Any single hit of 15 or more destroys it.
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		// Only the server spawns the explosion, and spawnedExplosion limits it to one.
		// FindMustSpawnExplosionOnClients decides whether clients spawn it too, and base.DestroyMe
		// runs on every peer.
		if (gc.serverPlayer)
		{
			if (!spawnedExplosion)
			{
				spawnedExplosion = true;
				Vector3 explosionPosition = tr.position;
				// A south-facing toilet explodes 0.08 units lower, so y 3.00 becomes 2.92.
				if (direction == "S")
				{
					explosionPosition = new Vector3(tr.position.x, tr.position.y - 0.08f, tr.position.z);
				}
				gc.spawnerMain.SpawnExplosion(damagerObject, explosionPosition, "Water", false, -1, false, FindMustSpawnExplosionOnClients(damagerObject));
			}
		}

		base.DestroyMe(damagerObject);
	}
}
