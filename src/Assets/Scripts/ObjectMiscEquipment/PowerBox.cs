/*
 * Electronic box that, once shut down, cuts power to the area around it. An agent can shut it down
 * in person through a two-second Operating coroutine, or at once by hacking it from afar, and
 * destroying it also calls ShutDown. ShutDown collects the chunk IDs under the box and at eight
 * offsets around it. It then turns off lights, electronic objects, constant gas vents and conveyor
 * belts in those chunks. ObjectUpdate drives a two-sprite animation and a destroy countdown on
 * timer, and StartLate starts ambient audio once level setup has progressed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerBox : ObjectReal
{
	/// <summary>
	/// Sprite IDs for the two animation frames, looked up by name in Start and reset to 0 by
	/// RevertAllVars.
	/// </summary>
	public int animateSpriteID;

	public int animateSpriteID2;

	/// <summary>
	/// Damager passed to DestroyMe when timer runs out in ObjectUpdate.
	/// </summary>
	private PlayfieldObject savedDamagerObject;

	/// <summary>
	/// Seconds until the next animation frame change; set back to 0.2 after each change.
	/// </summary>
	private float animationCountdown;

	private int animationFrame;

	/// <summary>
	/// Distinct non-zero chunk IDs filled by AddAffectedChunk during ShutDown; RevertAllVars
	/// replaces it with an empty list.
	/// </summary>
	private List<int> chunksAffected = new List<int>();

	public PowerBox()
	{
	}

	public void SetVars()
	{
		this.interactable = true;
		this.hackable = true;
		this.damageThreshold = 30;
		this.customShadow = true;
		this.electronic = true;
		this.animates = true;
		this.hasUpdate = true;
		this.pickUppable = false;
		this.noStrikesIfHit = true;
		this.noStrikesIfDestroyed = true;
		this.breakForAthleteQuest = true;
		this.ambientAudio = "PowerBox";
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		this.chunksAffected = new List<int>();
		this.animateSpriteID = 0;
		this.animateSpriteID2 = 0;
		this.savedDamagerObject = null;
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
		this.animateSpriteID = this.spr.GetSpriteIdByName("PowerBox");
		this.animateSpriteID2 = this.spr.GetSpriteIdByName("PowerBox2");
		base.StartCoroutine(this.StartLate());
	}

	private IEnumerator StartLate()
	{
		// Waits frame by frame until the level loader reports startedSetupMore; a box already shut
		// down by then gets no ambient audio.
		while (!this.gc.loadLevel.startedSetupMore)
		{
			yield return null;
		}
		if (this.functional)
		{
			base.StartCoroutine(this.WaitToStartAmbientAudio());
		}
		yield break;
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (!this.isBroken())
		{
			// Agents with the NoTechSkill trait are refused, and the interaction ends without
			// showing buttons.
			if (this.interactingAgent.statusEffects.hasTrait("NoTechSkill"))
			{
				this.interactingAgent.SayDialogue("CantUseTech");
				this.StopInteraction();
			}
			else
			{
				this.ShowObjectButtons();
			}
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
		if (this.functional)
		{
			this.ShutDown();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (this.interactingAgent.interactionHelper.interactingFar)
		{
			this.buttons.Add("HackPowerBox");
			// HackExplode is offered only to a Hacker using its super special ability, or to an
			// agent with the HacksBlowUpObjects trait.
			if ((this.interactingAgent.oma.superSpecialAbility && this.interactingAgent.agentName == "Hacker") || this.interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				this.buttons.Add("HackExplode");
			}
		}
		else
		{
			this.buttons.Add("ShutDownPowerBox");
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		switch (buttonText)
		{
		case "ShutDownPowerBox":
			base.StartCoroutine(this.Operating(this.interactingAgent, null, 2f, true, "ShuttingDown"));
			break;
		case "HackPowerBox":
			// Hacking shuts the box down at once and skips the operating bar used up close.
			this.ShutDown();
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
			case "ShutDown":
				this.ShutDown();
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
		else if (this.operatingBarType == "ShuttingDown")
		{
			// Only the host runs ShutDown; a client asks the host through an ObjectAction, which
			// the host dispatches to ShutDown.
			if (this.gc.serverPlayer)
			{
				this.ShutDown();
			}
			else
			{
				this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "ShutDown", string.Empty, 0f);
			}
			this.StopInteraction();
		}
	}

	public void ShutDown()
	{
		// The functional check makes the body run only once; later calls, including the one from
		// DestroyMe, do nothing.
		if (this.functional)
		{
			this.functional = false;
			this.DestroyLightReal();
			this.gc.audioHandler.Play(this, "SecurityShutdown");
			this.gc.audioHandler.StopSoundsOnDeath(this);
			// functional is already false here, so the MakeNonFunctional override skips its own
			// ShutDown call and doesn't recurse.
			this.MakeNonFunctional(null);
			// Samples the box's position and the eight points offset by 10.24 units in x, y or
			// both. For a box at (0, 0) these are (0, 0), (10.24, 10.24), (10.24, -10.24) and so
			// on.
			float num = 10.24f;
			this.AddAffectedChunk(new Vector2(this.tr.position.x, this.tr.position.y));
			this.AddAffectedChunk(new Vector2(this.tr.position.x + num, this.tr.position.y + num));
			this.AddAffectedChunk(new Vector2(this.tr.position.x + num, this.tr.position.y - num));
			this.AddAffectedChunk(new Vector2(this.tr.position.x + num, this.tr.position.y));
			this.AddAffectedChunk(new Vector2(this.tr.position.x - num, this.tr.position.y + num));
			this.AddAffectedChunk(new Vector2(this.tr.position.x - num, this.tr.position.y - num));
			this.AddAffectedChunk(new Vector2(this.tr.position.x - num, this.tr.position.y));
			this.AddAffectedChunk(new Vector2(this.tr.position.x, this.tr.position.y + num));
			this.AddAffectedChunk(new Vector2(this.tr.position.x, this.tr.position.y - num));
			for (int i = 0; i < this.chunksAffected.Count; i++)
			{
				this.gc.tileInfo.TurnOffLights(this.chunksAffected[i], true);
				List<ObjectReal> list = this.gc.objectRealList;
				for (int j = 0; j < list.Count; j++)
				{
					ObjectReal objectReal = list[j];
					// Objects in an affected chunk are disabled if they are still functional and
					// either electronic or flagged powerBoxShutDown.
					if (objectReal.startingChunk == this.chunksAffected[i] && objectReal.functional && (objectReal.electronic || objectReal.powerBoxShutDown))
					{
						// An exception from one object's MakeNonFunctional is caught, so the loop
						// goes on with the rest.
						try
						{
							objectReal.MakeNonFunctional(null);
						}
						catch
						{
						}
					}
					// The cast relies on objectName: only objects named GasVent are treated as
					// GasVent, and only those still spewing constantly are turned off.
					if (objectReal.objectName == "GasVent")
					{
						if (objectReal.startingChunk == this.chunksAffected[i])
						{
							GasVent gasVent = (GasVent)objectReal;
							if (!gasVent.stoppedGas && gasVent.constantSpew)
							{
								gasVent.TurnOffGas();
							}
						}
					}
				}
				List<ConveyorBelt> list2 = this.gc.conveyorBeltList;
				for (int k = 0; k < list2.Count; k++)
				{
					ConveyorBelt conveyorBelt = list2[k];
					if (conveyorBelt.startingChunk == this.chunksAffected[i] && conveyorBelt.functional)
					{
						conveyorBelt.TurnOff();
					}
				}
			}
		}
	}

	public void AddAffectedChunk(Vector2 myPos)
	{
		// Chunk ID 0 and IDs already listed are skipped, so overlapping sample points add each
		// chunk only once.
		int chunkID = this.gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y)).chunkID;
		if (!this.chunksAffected.Contains(chunkID) && chunkID != 0)
		{
			this.chunksAffected.Add(chunkID);
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		// Shutting down before the base destroy means a destroyed box cuts power just like one
		// that was switched off.
		this.ShutDown();
		base.DestroyMe(damagerObject);
	}

	public void AnimationSequence()
	{
		// Animation only runs while the box is active, in its original place, with its shadow
		// spawned and on camera.
		if (!this.destroying && this.activeObject && !this.notInOriginalLocation && this.spawnedShadow && this.onCamera)
		{
			this.animationCountdown -= Time.deltaTime;
			if (this.animationCountdown <= 0f)
			{
				// Frames alternate every 0.2 s. Once the box is not functional it can still switch
				// to the second sprite, but it never returns to the first.
				if (this.animationFrame == 0)
				{
					this.ChangeSpriteByID(this.animateSpriteID2);
					this.animationFrame = 1;
				}
				else if (this.functional)
				{
					this.ChangeSpriteByID(this.animateSpriteID);
					this.animationFrame = 0;
				}
				this.animationCountdown = 0.2f;
			}
		}
	}

	public override void ObjectUpdate()
	{
		this.AnimationSequence();
		// A positive timer counts down each frame, and crossing zero destroys the box with
		// savedDamagerObject as the damager.
		if (this.timer > 0f)
		{
			this.timer -= Time.deltaTime;
			if (this.timer <= 0f)
			{
				this.DestroyMe(this.savedDamagerObject);
			}
		}
	}
}
