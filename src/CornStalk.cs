/*
 * Defines a breakable scenery stalk that bullets pass through and that cannot be interacted with
 * or moused. It makes no damage sound, damage noise or destroy effects, and plays BushDestroy when
 * broken.
 */
using UnityEngine;

public class CornStalk : ObjectReal
{
	/// <summary>
	/// Called from both Awake and RecycleAwake, so new and recycled stalks get the same settings.
	/// </summary>
	public void SetVars()
	{
		this.lightAlpha = 64;
		this.interactable = false;
		this.chestMoneyTier = 1;
		this.bulletsCanPass = true;
		this.damageThreshold = 5;
		this.canSpill = false;
		this.pickUppable = true;
		this.simpleObject = true;
		this.mouseable = false;
		this.noDestroyEffects = true;
		this.noDamageSound = true;
		this.specialDestroySound = "BushDestroy";
		this.noDamageNoise = true;
		this.noInterest = true;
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

	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Any single hit of 5 or more destroys the stalk; a hit of 4.9 only goes through the base
	/// damage handling.
	/// </summary>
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
		base.DestroyMe(damagerObject);
	}
}
