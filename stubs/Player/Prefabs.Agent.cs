// The agent prefabs of SpawnerMain: the components and the child hierarchy that Agent.Awake and its pieces look up.
using System;
using UnityEngine;
using Pathfinding;
using UnityEngine.Networking;

public static partial class Scenes
{
	// A child of a prefab (or of a scene object) with these components.
	public static GameObject Part(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		foreach (Type t in components)
		{
			go.AddComponent(t);
		}
		return go;
	}

	private static GameObject agentPrefab;

	public static GameObject AgentPrefab()
	{
		if (agentPrefab != null)
		{
			return agentPrefab;
		}
		GameObject agent = AgentRoot("Agent");
		GameObject container = Part(agent, "AgentSpriteContainer");
		GameObject hitbox = Part(container, "AgentHitbox", typeof(MeshRenderer), typeof(tk2dSprite), typeof(ObjectSprite), typeof(Animator), typeof(AgentHitbox));
		hitbox.tag = "AgentSprite";
		GameObject colliders = Part(hitbox, "AgentHitboxColliders");
		Part(colliders, "AgentColliderNormal", typeof(BoxCollider2D), typeof(Rigidbody2D));
		Part(colliders, "AgentColliderDead", typeof(BoxCollider2D), typeof(Rigidbody2D)).SetActive(false);
		Part(hitbox, "RogueLight", typeof(Light2D.LightSprite));
		Part(hitbox, "WholeBody", typeof(WholeBody));
		Part(hitbox, "PlayerIdentifier");
		Part(container, "DepthMask");
		Part(agent, "InteractionHelper", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(InteractionHelper));
		Part(agent, "ItemCollider", typeof(BoxCollider2D), typeof(Rigidbody2D));
		Part(agent, "DangerDetector", typeof(CircleCollider2D));
		Part(agent, "WallDestroyDetector", typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(WallDestroyDetector));
		GameObject mouseBox = Part(agent, "MouseBox");
		Part(mouseBox, "MouseBoxNormal", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AgentMouseBox));
		Part(mouseBox, "MouseBoxDead", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AgentMouseBox)).SetActive(false);
		Part(agent, "AgentHelper");
		Part(agent, "Melee", typeof(Melee));
		Part(agent, "Gun", typeof(Gun));
		agentPrefab = agent;
		return agent;
	}

	private static GameObject objectAgentPrefab;

	// The agent that stands for an object (its name says ObjectAgent): the agent's own components without the body.
	public static GameObject ObjectAgentPrefab()
	{
		if (objectAgentPrefab == null)
		{
			objectAgentPrefab = AgentRoot("ObjectAgent");
			Part(objectAgentPrefab, "Melee", typeof(Melee));
			Part(objectAgentPrefab, "Gun", typeof(Gun));
		}
		return objectAgentPrefab;
	}

	private static GameObject AgentRoot(string name)
	{
		GameObject agent = Prefab(name);
		agent.tag = "Agent";
		agent.AddComponent<Agent>();
		agent.AddComponent<CircleCollider2D>();
		agent.AddComponent<Rigidbody2D>();
		agent.AddComponent<NetworkIdentity>();
		agent.AddComponent<ObjectMult>();
		agent.AddComponent<ObjectMultAgent>();
		agent.AddComponent<NetworkVisibility2>();
		agent.AddComponent<Seeker>();
		agent.AddComponent<SimpleSmoothModifier>();
		agent.AddComponent<StatusEffects>();
		agent.AddComponent<Relationships>();
		agent.AddComponent<InvDatabase>();
		agent.AddComponent<Movement>();
		agent.AddComponent<SkillPoints>();
		agent.AddComponent<Brain>();
		agent.AddComponent<BrainUpdate>();
		agent.AddComponent<Combat>();
		agent.AddComponent<GoalDetails>();
		agent.AddComponent<AgentSecurityBeams>();
		agent.AddComponent<PathfindingAI>();
		return agent;
	}
}
