using System.Reflection;
using UnityEngine;
using Xunit;

// The combat rules the jobs rest on, through the game's own classes in this process (no frames run); in RuleTests' collection, so
// that the two never make objects at once.
[Collection("Test collection for RuleTests")]
public class CombatRuleTests
{
	private static void Touch(Danger danger, Collider2D other, bool enter)
	{
		typeof(Danger).GetMethod(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(danger, new object[] { other });
	}

	// Danger: an agent whose danger detector enters a danger's area counts it among the dangers it avoids, once however often it
	// enters; on leaving it forgets it. Other colliders are only listed.
	[Fact]
	public void AgentEnteringDangerAvoidsItUntilItLeaves()
	{
		GameObject agentObject = new GameObject("Agent");
		agentObject.SetActive(false);
		Agent agent = agentObject.AddComponent<Agent>();
		GameObject detector = new GameObject("DangerDetector");
		detector.tag = "DangerDetector";
		detector.transform.SetParent(agentObject.transform, false);
		Collider2D detectorCollider = detector.AddComponent<CircleCollider2D>();
		GameObject dangerObject = new GameObject("Danger");
		dangerObject.SetActive(false);
		Danger danger = dangerObject.AddComponent<Danger>();
		Collider2D wall = new GameObject("Wall").AddComponent<BoxCollider2D>();

		Touch(danger, wall, true);
		Touch(danger, detectorCollider, true);
		Touch(danger, detectorCollider, true);
		Assert.Equal(2, danger.colliderList.Count);
		Assert.Single(danger.agentList);
		Assert.Single(agent.dangers);
		Assert.Same(danger, agent.dangersAvoid[0]);
		Assert.Same(danger, Assert.Single(agent.dangerRels).myDanger);

		Touch(danger, detectorCollider, false);
		Assert.Empty(agent.dangers);
		Assert.Empty(agent.dangersAvoid);
		Assert.Empty(agent.dangerRels);
		Assert.Single(danger.colliderList);
	}

	// WallDestroyDetector: an agent knocked hard by a player with the knocking-through-walls trait breaks walls at a lower speed,
	// and lower still when the player has the upgraded trait.
	[Fact]
	public void UpgradedKnockingThroughWallsBreaksWallsAtALowerSpeed()
	{
		GameObject knockedObject = new GameObject("Agent");
		knockedObject.SetActive(false);
		Agent knocked = knockedObject.AddComponent<Agent>();
		GameObject playerObject = new GameObject("Player1");
		playerObject.SetActive(false);
		Agent player = playerObject.AddComponent<Agent>();
		player.isAgent = true;
		player.isPlayer = 1;
		player.statusEffects = playerObject.AddComponent<StatusEffects>();
		knocked.knockedByObject = player;
		knocked.lastHitByAgent = player;
		GameObject detectorObject = new GameObject("WallDestroyDetector");
		detectorObject.SetActive(false);
		WallDestroyDetector detector = detectorObject.AddComponent<WallDestroyDetector>();
		detector.agent = knocked;

		player.statusEffects.TraitList.Add(new Trait { traitName = "MoreKnockingThroughWalls" });
		detector.SetBreakModifier(10f);
		int baseModifier = detector.breakSpeedModifier;
		player.statusEffects.TraitList[0].traitName = "MoreKnockingThroughWalls2";
		detector.SetBreakModifier(10f);
		Assert.True(baseModifier > 0 && detector.breakSpeedModifier > baseModifier, baseModifier + " -> " + detector.breakSpeedModifier);
	}
}
