/*
 * Models a breakable gravestone that can be picked up. Each destruction counts toward the Vampire
 * unlock and, on the server, may spawn a Ghost nearby. DestroyMe always ends by calling the base
 * destruction.
 */
using System;
using UnityEngine;

public class Gravestone : ObjectReal
{
	public void SetVars()
	{
		this.noLight = true;
		this.interactable = false;
		this.damageThreshold = 30;
		this.fireProof = true;
		this.pickUppable = true;
		this.customShadow = true;
		this.breakForAthleteQuest = true;
		this.chestMoneyTier = 12;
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
		if (damageAmount >= this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		// Bookkeeping runs once per destruction, unless the stone is being thrown, in which case
		// the guard is bypassed.
		if (!this.destroyed && !this.destroying || this.objectBeingThrown)
		{
			this.gc.sessionData.gravestonesDestroyed++;
			if (this.gc.sessionData.gravestonesDestroyed >= this.gc.unlocks.gravestoneUnlockAmount)
			{
				this.gc.unlocks.DoUnlock("Vampire", "Agent");
			}
			if (this.gc.serverPlayer)
			{
				int num = 20;
				// The seed combines the level seed, endless-level index and this object's ID, so
				// the roll is repeatable for this gravestone on this level.
				UnityEngine.Random.InitState(this.gc.loadLevel.randomSeedNum + this.gc.sessionDataBig.curLevelEndless + this.objectRealID);
				if (this.lastHitByAgent != null)
				{
					num = this.lastHitByAgent.DetermineLuck(num, "DestroyGravestone", true);
				}
				// The base chance is 20%, adjusted by the last hitter's luck. A spawned ghost then
				// has a 66% chance to get a filled inventory.
				if (this.gc.percentChance(num))
				{
					Agent agent = this.gc.spawnerMain.SpawnAgent(this.gc.tileInfo.FindLocationNearLocation(this.tr.position, null, 0.96f, 1.28f, true, true), this, "Ghost", "Gravestone", this.lastHitByAgent);
					if (this.gc.percentChance(66))
					{
						agent.inventory.FillAgent();
					}
				}
			}
		}
		base.DestroyMe(damagerObject);
	}
}
