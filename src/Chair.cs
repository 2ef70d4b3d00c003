/*
 * Defines a chair that agents sit on and that can be picked up or broken. SetSitterAgent links an
 * agent and withdraws the chair from agent interest. After that, each ObjectUpdate blocks
 * interaction, melee hits and pickup while the agent's sittingDir is nonzero. Picking the chair
 * up, or the server destroying it, releases the sitter: it either ends joke-listening or resets
 * the sitter's default goal to Guard.
 */
using UnityEngine;

public class Chair : ObjectReal
{
	public Agent sitterAgent;
	public bool hasSitterAgent;

	public void SetVars ()
	{
		noLight = true;
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		bulletsCanPass = true;
		interactable = false;
		damageThreshold = 30;
		pickUppable = true;
		customShadow = true;
		hasUpdate = true;
		breakForAthleteQuest = true;
		noInterest = false;
		chargeSpecialDestroy = true;
	}

	public override void RevertAllVars ()
	{
		// revert all vars function
		base.RevertAllVars ();
		sitterAgent = null;
		hasSitterAgent = false;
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
		
		if (name.Contains ("Chair2")) {
			// Start runs after the SetVars call in Awake, so this replaces the usual threshold of
			// 30, and a single hit of 5 or more breaks these chairs.
			damageThreshold = 5;
		}
	}

	public void SetSitterAgent (Agent myAgent)
	{
		sitterAgent = myAgent;
		hasSitterAgent = true;
		
		noInterest = true;
		RemoveAgentInterests ();
	}
	
	public override void TossObjectPickUp ()
	{
		base.TossObjectPickUp ();
		
		if (sitterAgent != null) {
			if (sitterAgent.sitAndListenToJoke) {
				sitterAgent.sitAndListenToJoke = false;
			} else {
				sitterAgent.SetDefaultGoal ("Guard");
			}
		}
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
		if (gc.serverPlayer && sitterAgent != null) {
			if (sitterAgent.sitAndListenToJoke) {
				sitterAgent.sitAndListenToJoke = false;
			} else {
				sitterAgent.SetDefaultGoal ("Guard");
			}
		}
		
		base.DestroyMe (damagerObject);
	}

	// update functions
	public override void ObjectUpdate ()
	{	
		if (hasSitterAgent) {
			if (sitterAgent.oma.sittingDir != 0) {
				// hide ourself
				tempNoInteractions = true;
				tempNoMeleeHits = true;
				pickUppable = false;
			} else {
				// show ourself
				tempNoInteractions = false;
				tempNoMeleeHits = false;
				pickUppable = true;
			}
		} else {
			// Without a sitter the chair is always interactable, hittable and able to be picked
			// up.
			tempNoInteractions = false;
			tempNoMeleeHits = false;
			pickUppable = true;
		}
	}
}
