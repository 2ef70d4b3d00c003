/*
 * Provides a wall-mounted object whose interaction opens the Challenges scrolling menu and that
 * any single hit of 15 or more destroys; its settings are made only in Awake, with no recycle
 * reset.
 */
using UnityEngine;

public class ChallengeSetter : ObjectReal
{

	protected override void Awake ()
	{
		base.Awake ();
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		damageThreshold = 15;
	}
	
	protected override void Start ()
	{
		base.Start ();
		MinimapDisplay ();
	}

	// interact functions
	public override void Interact (Agent agent)
	{
		base.Interact (agent);
		ShowScrollingMenu ("Challenges");
	}

	// damage functions
	public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject (damagerObject, damageAmount);
		
		if (damageAmount >= damageThreshold) {
			DestroyMe (damagerObject);
		}
	}
}
