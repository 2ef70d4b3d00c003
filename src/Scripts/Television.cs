/*
 * Makes a hackable electronic object that flips between two sprites every 0.1 seconds once it
 * knows which way it faces. Its hack menu offers to raise the volume, which gives four timed
 * distraction noises, or to blow it up. When a client asks for either action, the request goes
 * through objectMult.ObjectAction and arrives in ObjectAction on the server. Only the server runs
 * the coroutine or spawns the explosion. SetVars is applied again on Awake and RecycleAwake, and
 * RevertAllVars clears volume and animation state and stops coroutines so the object can be
 * reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Television : ObjectReal
{
	public bool doAnimate;
	public int animateSpriteID;
	public int animateSpriteID2;
	/// <summary>
	/// True while HighVolume runs; during that time DetermineButtons leaves out IncreaseVolume.
	/// </summary>
	bool isHighVolume;

	/// <summary>
	/// Seconds until the next sprite swap; set back to 0.1 after each swap.
	/// </summary>
	float animationCountdown;
	/// <summary>
	/// 0 means the next swap shows animateSpriteID2, and 1 means it shows animateSpriteID.
	/// </summary>
	int animationFrame;

	public Television()
	{
	}

	public void SetVars()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		interactable = false;
		hackable = true;
		pickUppable = true;
		damageThreshold = 15;
		customShadow = true;
		electronic = true;
		animates = true;
		hasUpdate = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();

		isHighVolume = false;

		doAnimate = false;
		animateSpriteID = 0;
		animateSpriteID2 = 0;
		// Stops HighVolume and SetAnimationFrames if they are still running, so neither carries on
		// in a recycled instance.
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

	protected override void Start()
	{
		base.Start();

		// Animation setup runs in a coroutine because it has to wait for direction to be set.
		StartCoroutine(SetAnimationFrames());
	}

	IEnumerator SetAnimationFrames()
	{
		// Checks once per frame until direction is no longer empty.
		while (direction == string.Empty)
		{
			yield return null;
		}

		// North-facing televisions never animate, since doAnimate stays false and ObjectUpdate
		// does nothing. E and W use sprite names with the direction added; any other facing uses
		// the plain "Television" and "Television2".
		if (direction != "N")
		{
			doAnimate = true;

			string directionExtra = string.Empty;
			if (direction == "E" || direction == "W")
			{
				directionExtra = direction;
			}

			animateSpriteID = spr.GetSpriteIdByName("Television" + directionExtra);
			animateSpriteID2 = spr.GetSpriteIdByName("Television" + directionExtra + "2");
		}
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		// Hacking from a distance is offered only while the object is not broken.
		if (!isBroken())
		{
			HackObject(agent);
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);

		// The guard means only the first call turns the object off and destroys its light.
		if (functional == true)
		{
			functional = false;
			DestroyLightReal();
		}
	}

	public override void FinishedOperating()
	{
		// Reopens the menu only for far interactions, which InteractFar sends through HackObject.
		if (interactingAgent.interactionHelper.interactingFar == true)
		{
			ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (!isHighVolume && gc.levelType != "Tutorial")
		{
			buttons.Add("IncreaseVolume");
		}

		buttons.Add("BlowUpTelevision");
	}

	public override void PressedButton(string buttonText)
	{
		base.PressedButton(buttonText);
		switch (buttonText)
		{
			case "IncreaseVolume":
				IncreaseVolume();
				// On the server, HighVolume runs up to its first yield inside StartCoroutine, so
				// isHighVolume is already true and the refreshed menu no longer shows
				// IncreaseVolume.
				RefreshButtons();
				break;
			case "BlowUpTelevision":
				BlowUpTelevision(interactingAgent);
				if (gc.levelType == "Tutorial")
				{
					gc.tutorial.TargetSomething();

					// In the tutorial, this sets openedTutorialDoor on every object named
					// Computer.
					for (int i = 0; i < gc.objectRealList.Count; i++)
					{
						if (gc.objectRealList[i].objectName == "Computer")
						{
							Computer comp = gc.objectRealList[i].GetComponent<Computer>();
							comp.openedTutorialDoor = true;
						}
					}
				}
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
		// When base.ObjectAction sets noMoreObjectActions, this class skips one call; the flag is
		// then cleared so the next action is handled.
		if (!noMoreObjectActions)
		{
			switch (myAction)
			{
				case "IncreaseVolume":
					IncreaseVolume();
					break;
				case "BlowUpTelevision":
					BlowUpTelevision(causerAgent);
					break;
			}
		}
		noMoreObjectActions = false;
	}

	public void IncreaseVolume()
	{
		// Only the server runs the effect. A client forwards the request, which arrives in
		// ObjectAction and calls this method again on the server.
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

	public void BlowUpTelevision(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			// spawnedExplosion limits each object to one explosion, even if it is asked to blow up
			// more than once.
			if (!spawnedExplosion)
			{
				spawnedExplosion = true;

				if (!objectSprite.go.activeSelf)
				{
					objectSprite.go.SetActive(true);
				}

				bool mustSpawnExplosionOnClients = false;
				// The explosion is also spawned on clients when a remote player caused it, that
				// is, when isPlayer > 0 and the player is not local.
				if (causerAgent != null && causerAgent.isPlayer > 0 && causerAgent.localPlayer == false)
				{
					mustSpawnExplosionOnClients = true;
				}

				spawnedExplosion = true;
				Explosion expl = gc.spawnerMain.SpawnExplosion(causerAgent, tr.position, "Hack", false, -1, false, mustSpawnExplosionOnClients);
				expl.realSource = this;

			}

		}
		else
		{
			causerAgent.objectMult.ObjectAction(objectNetID, "BlowUpTelevision");
		}

		// This runs on both server and client, so the tutorial is told on whichever side called
		// the method.
		if (gc.levelType == "Tutorial")
		{
			gc.tutorial.BlewUpTV();
		}
	}

	IEnumerator HighVolume()
	{
		isHighVolume = true;
		gc.audioHandler.Play(this, "HighVolume");

		// Gives four pulses one second apart. Each pulse is an Attract noise marked as a
		// distraction and placed 0.32 units out along the facing; for S that is (x, y - 0.32).
		// Pulses are skipped while the object is nonfunctional or destroyed, but the waits still
		// run, so the effect lasts about four seconds unless the coroutine is stopped.
		for (int i = 0; i < 4; i++)
		{
			if (functional && !destroyed)
			{
				float shiftX = 0;
				float shiftY = 0;
				switch (direction)
				{
					case "N":
						shiftY = 0.32f;
						break;
					case "S":
						shiftY = -0.32f;
						break;
					case "E":
						shiftX = 0.32f;
						break;
					case "W":
						shiftX = -0.32f;
						break;
				}

				Noise noise = gc.spawnerMain.SpawnNoise(new Vector3(tr.position.x + shiftX, tr.position.y + shiftY, tr.position.z), 3, this, "Attract");
				noise.distraction = true;
			}

			yield return new WaitForSeconds(1);
		}

		if (stateIndicator != null)
		{
			stateIndicator.StateIndicatorOff();
		}

		isHighVolume = false;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// A single hit of damageThreshold (15) or more destroys it; smaller hits get only the base
		// handling.
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public void AnimationSequence()
	{
		// Animates only while active, in its original location, not being destroyed, shadowed and
		// on camera.
		if (!destroying && activeObject && !notInOriginalLocation && spawnedShadow && onCamera)
		{
			animationCountdown -= Time.deltaTime;
			if (animationCountdown <= 0)
			{
				// Example: while functional at frame 0, it shows sprite 2 and sets frame 1; 0.1 s
				// later it shows sprite 1 and sets frame 0. A nonfunctional set stays on
				// animateSpriteID.
				if (animationFrame == 0 && functional)
				{
					ChangeSpriteByID(animateSpriteID2);
					animationFrame = 1;
				}
				else
				{
					ChangeSpriteByID(animateSpriteID);
					animationFrame = 0;
				}

				animationCountdown = 0.1f;
			}
		}
	}

	public override void ObjectUpdate()
	{
		if (doAnimate)
		{
			AnimationSequence();
		}
	}
}
