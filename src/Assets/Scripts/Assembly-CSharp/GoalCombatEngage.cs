/// <summary>
/// Keeps an agent engaged with battlingAgent. Activate and Process set inCombat and the opponent,
/// and Process reasserts them on every call. Outside arena floors it spawns a small large-radius
/// danger on either side that lacks one. Terminate resets every combat field and the path target.
/// </summary>
[System.Serializable]
public class GoalCombatEngage : Goal
{
	public Agent battlingAgent;

	public GoalCombatEngage()
	{
		goalName = "CombatEngage";
	}

	public override void Activate()
	{
		base.Activate();
		agent.inCombat = true;
		agent.SetOpponent(battlingAgent);
		agent.combat.inMeleeRange = false;
		agent.combat.advanceRetreat = 0;
		agent.combat.avoidDanger = null;
		agent.combat.hasAvoidDanger = false;
	}

	public override void Process()
	{
		base.Process();
		agent.inCombat = true;
		agent.SetOpponent(battlingAgent);
		if (!agent.curTileData.arenaFloor)
		{
			if (!agent.hasDanger && !agent.warZoneAgent)
			{
				gc.spawnerMain.SpawnDanger(agent, "ReallyMinor", "Large");
			}
			if (!battlingAgent.hasDanger && !agent.warZoneAgent)
			{
				gc.spawnerMain.SpawnDanger(battlingAgent, "ReallyMinor", "Large");
			}
		}
		// Requires level theme 4, an enforcer, a shared lockdown zone on a safe non-wall tile, a
		// player target, and either no lockdown or a lockdown timer under 5.
		if (gc.levelTheme == 4 && agent.enforcer && agent.curTileData.lockdownZone == battlingAgent.curTileData.lockdownZone && !agent.curTileData.lockdownWall && !agent.curTileData.dangerousToWalk && (AlarmButton.lockdownTimer < 5f || !gc.lockdown) && battlingAgent.isPlayer != 0)
		{
			agent.CauseLockdown();
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		// Clears all per-fight combat state so a later engagement starts from zero.
		agent.inCombat = false;
		agent.SetOpponent(null);
		agent.combat.inMeleeRange = false;
		agent.oma.combatInGunRange = false;
		agent.combat.advanceRetreat = 0;
		agent.combat.avoidDanger = null;
		agent.combat.hasAvoidDanger = false;
		agent.combat.strafe = 0;
		agent.combat.holdingAttack = 0f;
		agent.combat.AIHold = 0f;
		agent.combat.meleeStrength = 0;
		agent.combat.meleeJustHitCooldown = 0f;
		agent.combat.meleeJustHitCloseCooldown = 0f;
		agent.combat.meleeJustBlockedCooldown = 0f;
		agent.pathing = 0;
		agent.SetFinalDestObject(null);
	}
}
