/*
 * Non-interactable cart that sits against walls in four directions and is destroyed by any single
 * hit of 30 or more damage. SetVars runs on both Awake and RecycleAwake, so new and reused carts
 * get the same settings.
 */
using UnityEngine;

public class VendorCart : ObjectReal
{
	public bool doAnimate;
	public int animateSpriteID;
	public int animateSpriteID2;

	/// <summary>
	/// Stored directly in the object's shared int slot, not through a Network setter.
	/// </summary>
	public int hacked
	{
		get
		{
			return this.ora.objectInt1;
		}
		set
		{
			this.ora.objectInt1 = value;
		}
	}

	public void SetVars()
	{
		this.shiftTowardWalls = true;
		this.faceAwayFromWalls = true;
		this.fourDirection = true;
		this.shiftAmountEW = 0.2f;
		this.shiftAmountN = 0.36f;
		this.damageThreshold = 30;
		this.pickUppable = false;
		this.customShadow = true;
		this.noStrikesIfDestroyed = true;
		this.interactable = false;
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
		// Raises the sprite 0.16 units and fits the collider to a wide, shallow 0.96 by 0.32 box.
		this.spr.transform.localPosition = new Vector3(0f, 0.16f, 0f);
		this.objectCollider.offset = new Vector2(0f, 0.04f);
		this.objectCollider.size = new Vector2(0.96f, 0.32f);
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
