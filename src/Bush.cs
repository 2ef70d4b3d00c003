/*
 * Makes a bush that agents can hide in, that any single hit of 5 or more destroys, and that can
 * visibly jitter. Shaking positions are kept in the shared gc.tileInfo.bushShakingPositions list.
 * TurnOnShake adds the bush's position and enrols it in gc.objectRealListUpdate, and TurnOffShake
 * removes both. Non-server players rebuild shaking from that list once loading completes. While
 * enrolled, ObjectUpdate alternates timed shaking and resting phases.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bush : ObjectReal
{
	public bool canShake;
	/// <summary>
	/// Seconds spent so far in the current shaking or resting phase; it is compared against
	/// waitTime, which holds that phase's randomly chosen length.
	/// </summary>
	public float shakeTime;
	public bool shakeOn;
	public float waitTime;

	public void SetVars ()
	{
		interactable = true;
		chestMoneyTier = 1;
		bulletsCanPass = true;
		damageThreshold = 5;
		canSpill = false;
		pickUppable = false;
		simpleObject = true;
		mouseable = false;
		noDestroyEffects = true;
		noDamageSound = true;
		specialDestroySound = "BushDestroy";
		noDamageNoise = true;
		chargeSpecialDestroy = true;
		noLight = true;
		lowInteractionPriority = true;
		noInterest = true;
	}

	public override void RevertAllVars ()
	{
		// revert all vars function
		base.RevertAllVars ();
		canShake = false;
		shakeTime = 0;
		shakeOn = false;
		waitTime = 0;
	}

	protected override void Awake ()
	{
		base.Awake ();
		SetVars ();
	}

	public override void RecycleAwake ()
	{
		base.RecycleAwake ();
		SetVars ();
	}

	protected override void Start ()
	{
		base.Start ();
		
		if (!gc.serverPlayer) {
			// check it against a list of places bushes should be shaking
			//  needs to be clientside
			StartCoroutine (ShakeCheck ());
		}
	}
	
	IEnumerator ShakeCheck ()
	{
		// Waits for the level to finish loading so the shaking-position list is filled before it
		// is read.
		while (!gc.loadComplete) {
			yield return null;
		}
		
		if (gc.tileInfo.bushShakingPositions.Contains (tr.position)) {
			TurnOnShake ();
		}
	}
	
	// shake functions
	public void TurnOnShake ()
	{
		// This guard keeps each position in the list at most once, so repeated calls add no
		// duplicates.
		if (!gc.tileInfo.bushShakingPositions.Contains (tr.position)) {
			gc.tileInfo.bushShakingPositions.Add (tr.position);
		}
		
		hasUpdate = true;
		canShake = true;
		gc.objectRealListUpdate.Add (this);
	}

	public void TurnOffShake ()
	{
		gc.tileInfo.bushShakingPositions.Remove (tr.position);
		canShake = false;
		hasUpdate = false;
		gc.objectRealListUpdate.Remove (this);
		// Only the multiplayer host broadcasts the stop, so clients drop the position from their
		// own lists too.
		if (gc.multiplayerMode && gc.serverPlayer) {
			gc.playerAgent.objectMult.CallRpcStopBushShaking (tr.position);
		}
	}
	
	// interact functions
	public override void Interact (Agent agent)
	{
		base.Interact (agent);
		
		interactingAgent.statusEffects.BecomeHidden (this);
		// Hiding takes effect at once, so the interaction ends straight away and shows no buttons.
		StopInteraction ();
	}
	
	// damage functions
	public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject (damagerObject, damageAmount);
		
		if (damageAmount >= damageThreshold) {
			DestroyMe (damagerObject);
		}
	}

	public override void DestroyMe (PlayfieldObject damagerObject)
	{
		if (gc.serverPlayer) {
			for (int i = 0; i < gc.agentList.Count; i++) {
				Agent otherAgent = gc.agentList [i];
				// Only the first hidden agent found within 0.64 units is un-hidden, then the
				// search stops; this runs only on the server.
				if (otherAgent.oma.hidden && (Vector2.Distance (curPosition, otherAgent.curPosition) < 0.64f)) {
					otherAgent.statusEffects.BecomeNotHidden ();
					break;
				}
			}
		}
		
		base.DestroyMe (damagerObject);
	}
	
	// update functions
	public override void ObjectUpdate ()
	{
		if (onCamera) {
			if (canShake && gc.loadComplete) {
				// handle shaking
				if (shakeOn) {
					float offsetX = 0;
					float offsetY = 0;
					
					// The offsets stay zero when the bush is destroyed or time is paused, so the
					// sprite rests at curPosition.
					if (!destroyed && Time.timeScale != 0) {
						offsetX = UnityEngine.Random.Range (-.06f, .06f);
						offsetY = UnityEngine.Random.Range (-.06f, .06f);
					}
					
					Vector3 newPos = new Vector3 (curPosition.x + offsetX, curPosition.y + offsetY, tr.position.z);
					
					objectSprite.tr.position = newPos;
					shakeTime += Time.deltaTime;
					// Ending a shaking phase sets the following rest to between 2 and 2.5 seconds.
					if (shakeTime > waitTime) {
						shakeOn = false;
						shakeTime = 0;
						waitTime = UnityEngine.Random.Range (2f, 2.5f);
					}
				} else {
					shakeTime += Time.deltaTime;
					// Example: after a revert waitTime is 0, so the first resting frame switches
					// straight to shaking, with a shaking phase of 0.75 to 1.25 seconds.
					if (shakeTime > waitTime) {
						shakeOn = true;
						shakeTime = 0;
						waitTime = UnityEngine.Random.Range (.75f, 1.25f);
					}
				}
			}
		}
	}
}
