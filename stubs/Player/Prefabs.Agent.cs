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
		GameObject meleeContainer = Part(hitbox, "MeleeContainer", typeof(Animator), typeof(Movement), typeof(MeleeContainer));
		Part(meleeContainer, "MeleeHelper");
		GameObject meleeContainer2 = Part(meleeContainer, "MeleeContainer2");
		GameObject melee = Part(meleeContainer2, "Melee");
		GameObject arm1 = Part(melee, "Arm1", typeof(MeshRenderer), typeof(tk2dSprite));
		GameObject meleeSprite = Part(arm1, "MeleeSprite", typeof(MeshRenderer), typeof(tk2dSprite));
		Part(meleeSprite, "MeleeSpriteH", typeof(MeshRenderer), typeof(tk2dSprite));
		Part(arm1, "HitParticles");
		Part(melee, "Arm2", typeof(MeshRenderer), typeof(tk2dSprite));
		Part(melee, "MeleeHitbox", typeof(BoxCollider2D), typeof(MeleeHitbox));
		melee.AddComponent<Movement>();
		melee.AddComponent<Melee>();
		Part(meleeContainer2, "MeleeColliders", typeof(MeleeColliders));
		GameObject gunContainer = Part(hitbox, "GunContainer", typeof(Animator), typeof(Movement));
		GameObject gun = Part(Part(gunContainer, "GunContainer2"), "Gun");
		Part(gun, "GunSprite", typeof(MeshRenderer), typeof(tk2dSprite));
		Part(gun, "Arm1", typeof(MeshRenderer), typeof(tk2dSprite));
		Part(gun, "Arm2", typeof(MeshRenderer), typeof(tk2dSprite));
		gun.AddComponent<Animator>();
		gun.AddComponent<Movement>();
		gun.AddComponent<Gun>();
		Fill(hitbox.GetComponent<AgentHitbox>());
		Part(container, "DepthMask");
		Part(agent, "InteractionHelper", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(InteractionHelper));
		Part(agent, "ItemCollider", typeof(BoxCollider2D), typeof(Rigidbody2D));
		Part(agent, "DangerDetector", typeof(CircleCollider2D));
		Part(agent, "WallDestroyDetector", typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(WallDestroyDetector));
		Part(agent, "WallDestroyDetector2", typeof(CircleCollider2D), typeof(Rigidbody2D));
		Part(agent, "AgentSecurityBeams");
		GameObject mouseBox = Part(agent, "MouseBox");
		Part(mouseBox, "MouseBoxNormal", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AgentMouseBox));
		Part(mouseBox, "MouseBoxDead", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AgentMouseBox)).SetActive(false);
		Part(agent, "AgentHelper");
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
			Part(objectAgentPrefab, "AgentSecurityBeams");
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
