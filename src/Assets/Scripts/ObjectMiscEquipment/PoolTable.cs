/*
 * Non-interactable table that can be picked up; SetVars applies its settings on both Awake and
 * RecycleAwake.
 */
using UnityEngine;

public class PoolTable : ObjectReal
{
	public PoolTable()
	{
	}

	public void SetVars()
	{
		this.noLight = true;
		this.bulletsCanPass = true;
		this.interactable = false;
		this.damageThreshold = 30;
		this.pickUppable = true;
		this.customShadow = true;
		this.breakForAthleteQuest = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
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

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// A single hit of at least 30 damage destroys it; smaller hits are checked one by one and
		// don't add up here.
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}
}
