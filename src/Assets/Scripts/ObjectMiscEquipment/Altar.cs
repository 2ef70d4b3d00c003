/*
 * A fireproof object that records the agent chosen as an offering, spawns a Spawn particle effect
 * at that agent, and gives a player chooser the FeelingLucky status effect. RevertAllVars clears
 * the recorded offering.
 */
using UnityEngine;

public class Altar : ObjectReal
{
	public Agent offeringAgent;

	public void SetVars()
	{
		fireProof = true;
		damageAccumulates = false;
		damageThreshold = 100;
		cantMakeFollowersAttack = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		offeringAgent = null;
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

	public void ChoseOffering(Agent myAgent, Agent offering)
	{
		offeringAgent = offering;
		// offering must not be null, because its transform is read here; myAgent, by contrast, is
		// null-checked.
		gc.spawnerMain.SpawnParticleEffect("Spawn", offering.tr.position, 0f);
		if (myAgent != null && myAgent.isPlayer > 0)
		{
			myAgent.statusEffects.AddStatusEffect("FeelingLucky");
		}
	}
}
