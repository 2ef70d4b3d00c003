/*
 * Runs an AI battle against battlingAgent. Activate adds a CombatEngage subgoal, sets attack
 * traversal and picks a drug-taking threshold. Each Process call runs the subgoals. When the agent
 * reaches the last seen position without 360 line of sight, it swaps CombatEngage for a path
 * toward a search point, up to three times. Seeing the target or hearing a noise from it restores
 * the search count, and Terminate clears the combat flags.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GoalBattle : Goal
{
	public Agent battlingAgent;

	public bool onSearch;

	public Relationship relationship;

	public int timeInCombat;

	public int takeDrugsThreshold;

	public int numSearches = 3;

	public GoalBattle()
	{
		goalName = "Battle";
		goalCode = goalType.Battle;
	}

	public override void Activate()
	{
		base.Activate();
		bool flag = false;
		relationship = agent.relationships.GetRelationship(battlingAgent);
		if (!flag)
		{
			agent.relationships.GetRelationship(battlingAgent).hasLOS360 = true;
			GoalCombatEngage goalCombatEngage = new GoalCombatEngage();
			goalCombatEngage.battlingAgent = battlingAgent;
			brain.AddSubgoal(this, goalCombatEngage);
		}
		agent.SetTraversable("AttackFlee");
		if (battlingAgent.objectAgent && battlingAgent.assignedObjectReal != null && battlingAgent.assignedObjectReal.dangerousAttackable)
		{
			agent.SetTraversable("AttackingDangerousObject");
		}
		// The integer overload excludes the upper bound, giving 5 to 15.
		takeDrugsThreshold = Random.Range(5, 16);
	}

	public override void Process()
	{
		base.Process();
		brain.ProcessSubgoals(this);
		brain.ReactivateIfFailed(this);
		agent.isBattling = true;
		if (SubGoals.Count <= 0)
		{
			return;
		}
		bool flag = false;
		bool flag2 = false;
		// flag2 marks a visible remote human opponent while this client controls the agent. The
		// distance-based search is then bypassed, and searching starts only when clientSaysStop
		// (flag) is set.
		if (gc.multiplayerMode && agent.opponent != null && agent.opponent.isPlayer != 0 && !agent.opponent.localPlayer && !agent.opponent.invisible && agent.objectMultPlayfield.clientHasControl)
		{
			flag2 = true;
			flag = false;
			if (agent.combat.clientSaysStop)
			{
				flag = true;
			}
		}
		if (agent.combat.canTakeDrugs && !gc.oneTimeVersion && agent.opponent != null && !agent.opponent.objectAgent)
		{
			// timeInCombat counts Process calls, not seconds. Drugs are taken at most once per
			// combatTookDrugs flag, seeded from level seed, endless level and agentID, so the same
			// inputs pick the same effect.
			timeInCombat++;
			if (!agent.oma.combatTookDrugs && timeInCombat > takeDrugsThreshold)
			{
				Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + agent.agentID);
				string statusEffectName = agent.statusEffects.ChooseRandomDrugDealerStatusEffect();
				agent.statusEffects.AddStatusEffect(statusEffectName);
				gc.spawnerMain.SpawnStatusText(agent, "UseItem", "Syringe", "Item");
				gc.audioHandler.Play(agent, "UseSyringe");
				agent.oma.combatTookDrugs = true;
			}
		}
		// Within 0.64 units of lastSawPosition, with no line of sight and searches left.
		if ((Vector2.Distance(agent.tr.position, relationship.lastSawPosition) <= 0.64f && !relationship.HasLOS("360") && numSearches > 0 && !flag2) || (flag2 && flag))
		{
			if (onSearch)
			{
				onSearch = false;
				agent.combat.onSearch = false;
			}
			brain.TerminateSubgoalType(this, "CombatEngage");
			brain.RemoveSubgoalType(this, "CombatEngage");
			Vector3 vector;
			int num = 0;
			int num2 = 0;
			// Up to three tries look for a point at least 6 units away. The first search uses
			// FindSearchLocation and later searches wander. If three tries were used, up to two
			// wander tries follow, and the last candidate is kept even if it is closer than 6
			// units.
			do
			{
				if (numSearches == 3)
				{
					vector = gc.tileInfo.FindSearchLocation(agent, battlingAgent);
				}
				else
				{
					vector = gc.tileInfo.FindWanderLocation(agent);
				}
				num++;
			}
			while (!(Vector2.Distance(agent.tr.position, vector) >= 6f) && num < 3);
			if (num == 3)
			{
				do
				{
					vector = gc.tileInfo.FindWanderLocation(agent);
					num2++;
				}
				while (!(Vector2.Distance(agent.tr.position, vector) >= 6f) && num2 < 2);
			}
			GoalPathToLastSawAgent goalPathToLastSawAgent = new GoalPathToLastSawAgent();
			goalPathToLastSawAgent.pathToAgent = battlingAgent;
			brain.AddSubgoal(this, goalPathToLastSawAgent);
			// Overwriting lastSawPosition points the new path subgoal at the search spot. After
			// three decrements numSearches reaches 0, and the search trigger stops firing.
			relationship.lastSawPosition = vector;
			numSearches--;
			onSearch = true;
			agent.combat.onSearch = true;
		}
		if (relationship.HasLOS("360"))
		{
			numSearches = 3;
			onSearch = false;
			agent.combat.onSearch = false;
			agent.combat.clientSaysStop = false;
			return;
		}
		foreach (KeyValuePair<int, Noise> item in gc.noiseDic)
		{
			Noise value = item.Value;
			// Only noises in state 0 that come from the target, attract agents and are not window
			// or door helpers are considered.
			if (value.state != 0 || !(value.searchAgentSource == battlingAgent) || value.dontAttract || !(value.type != "WindowHelper") || !(value.type != "DoorHelper"))
			{
				continue;
			}
			bool flag3 = true;
			if (gc.lockdown && (gc.tileInfo.DifferentLockdownZones(value.curTileData, agent.curTileData) || gc.tileInfo.DifferentLockdownZones(battlingAgent.curTileData, agent.curTileData)))
			{
				flag3 = false;
			}
			// The hearing radius is noiseDistance capped by hearingRange and floored at 0; for
			// example, a noise of 10 with hearing 7 must be under 7 units away. Only the first
			// noise that qualifies is used.
			if (Vector2.Distance(agent.tr.position, value.tr.position) < Mathf.Clamp(value.noiseDistance, 0f, agent.hearingRange) && !agent.statusEffects.hasStatusEffect("HearingBlocked") && flag3)
			{
				numSearches = 3;
				relationship.lastSawPosition = value.tr.position;
				break;
			}
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		brain.RemoveAllSubgoals(this);
		agent.isBattling = false;
		agent.combat.onSearch = false;
		agent.combat.clientSaysStop = false;
		agent.SetTraversable("Normal");
	}
}
