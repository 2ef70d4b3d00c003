/*
 * Wall-mounted object that shows on the minimap, opens the "Items" scrolling menu when used, and
 * is destroyed by any single hit of 15 or more damage.
 */
using UnityEngine;

public class Unlocker : ObjectReal
{
	protected override void Awake()
	{
		base.Awake();
		this.shiftTowardWalls = true;
		this.faceAwayFromWalls = true;
		this.fourDirection = true;
		this.shiftAmountEW = 0.2f;
		this.shiftAmountN = 0.36f;
		this.damageThreshold = 15;
	}

	protected override void Start()
	{
		base.Start();
		this.MinimapDisplay();
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		this.ShowScrollingMenu("Items");
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}
}
