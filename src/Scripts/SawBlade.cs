/*
 * A floor saw hazard that hurts what touches it while it is functional. SetVars sets its flags on
 * Awake and again on RecycleAwake when the object is reused, and Start registers a "SawBlade"
 * danger when gc.serverPlayer is set. Contact, whether first or continuing, runs SawCollide, which
 * acts only on the server and only while the saw is functional and not destroyed. MakeFunctional
 * and MakeNonFunctional switch the running sound and the danger, and Trap and ToggleFunctional go
 * through them.
 */
using UnityEngine;

public class SawBlade : ObjectReal
{
	public void SetVars()
	{
		noInterest = true;
		OnFloor = true;
		bulletsCanPass = true;
		meleeCanPass = true;
		interactable = false;
		fireProof = true;
		noShadow = true;
		damageAccumulates = false;
		damageThreshold = 100;
		cantMakeFollowersAttack = true;
		dangerousAttackable = true;
		damageOnTouch = true;
		needsObjectCollideStay = true;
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
		if (gc.serverPlayer && functional)
		{
			gc.spawnerMain.SpawnDanger(this, "SawBlade", "Normal");
		}
	}

	public override void Trap(Agent myAgent)
	{
		base.Trap(myAgent);
		MakeFunctional();
	}

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		SawCollide(collidingObject);
	}

	public override void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollideStay(collidingObject, isTrigger);
		SawCollide(collidingObject);
	}

	public void SawCollide(PlayfieldObject collidingObject)
	{
		if (!functional || destroyed || !gc.serverPlayer)
		{
			return;
		}
		if (collidingObject.CompareTag("Agent"))
		{
			Agent myAgent = (Agent)collidingObject;
			// An agent whose recentlyKnockedBack is still above 0 is skipped, so staying against
			// the blade does not hit it on every stay callback.
			if (!myAgent.dead && !myAgent.ghost && myAgent.recentlyKnockedBack <= 0f)
			{
				gc.audioHandler.Play(this, "SawBladeHit");
				myAgent.Damage(this);
				myAgent.movement.KnockBack(gameObject, 100f, this);
			}
		}
		else if (collidingObject.CompareTag("Item"))
		{
			collidingObject.Damage(this);
		}
	}

	public void ToggleFunctional()
	{
		if (functional)
		{
			MakeNonFunctional(null);
		}
		else
		{
			MakeFunctional();
		}
	}

	public override void MakeFunctional()
	{
		base.MakeFunctional();
		if (!functional)
		{
			functional = true;
			gc.audioHandler.Play(this, "SawBladeRun");
			if (gc.serverPlayer && danger == null)
			{
				gc.spawnerMain.SpawnDanger(this, "SawBlade", "Normal");
			}
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (functional)
		{
			functional = false;
			gc.audioHandler.Fade(this, "SawBladeRun");
			// danger is set to null after DestroyMe, so a later MakeFunctional can spawn a new
			// one.
			if (danger != null)
			{
				danger.DestroyMe(false);
				danger = null;
			}
		}
	}
}
