/*
 * Lets an agent trigger a lockdown. Interacting with the unbroken button plays its sound and
 * raises every object named LockdownWall. A coroutine then counts the static lockdownTimer down
 * from 20 seconds using frame time and lowers those walls again. switchOn stops this button from
 * starting a second lockdown until its countdown ends, and noLockdown disables it outright.
 */
using System.Collections;
using UnityEngine;

public class AlarmButton : ObjectReal
{
	/// <summary>
	/// Static, so every button shares one timer: another button's DoLockdown resets it to 20 and
	/// stretches a countdown already running elsewhere.
	/// </summary>
	public static float lockdownTimer;

	public bool switchOn;

	public bool noLockdown;

	public void SetVars()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		attachedToWall = true;
		electronic = true;
		noShadow = true;
		damageAccumulates = false;
		damageThreshold = 30;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		switchOn = false;
		noLockdown = false;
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
		if (!isBroken())
		{
			gc.audioHandler.Play(agent, "AlarmButton");
			DoLockdown();
		}
		// The interaction ends whether or not the lockdown ran.
		StopInteraction();
	}

	public void DoLockdown()
	{
		if (noLockdown || switchOn)
		{
			return;
		}
		switchOn = true;
		lockdownTimer = 20f;
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = gc.objectRealList[i];
			if (objectReal.objectName == "LockdownWall")
			{
				((LockdownWall)objectReal).SetWallUpAnim();
			}
		}
		StartCoroutine(LockdownCountdown());
	}

	private IEnumerator LockdownCountdown()
	{
		while (lockdownTimer > 0f)
		{
			lockdownTimer -= Time.deltaTime;
			yield return null;
		}
		// Clamped because the last frame's subtraction usually leaves it slightly below zero.
		lockdownTimer = 0f;
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = gc.objectRealList[i];
			if (objectReal.objectName == "LockdownWall")
			{
				((LockdownWall)objectReal).SetWallDownAnim();
			}
		}
		switchOn = false;
	}
}
