// The agent prefabs of SpawnerMain, the components and the child hierarchy that Agent.Awake and its pieces look up, and the shaders, materials and effect prefabs they use.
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
		GameObject colliderNormal = Part(colliders, "AgentColliderNormal", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AgentColliderBox));
		colliderNormal.tag = "AgentSprite";
		GameObject colliderDead = Part(colliders, "AgentColliderDead", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AgentColliderBox));
		colliderDead.tag = "AgentSprite";
		// The hit boxes hear what enters them (AgentColliderBox.OnTriggerEnter2D); nothing bumps into them.
		colliderNormal.GetComponent<BoxCollider2D>().isTrigger = true;
		colliderDead.GetComponent<BoxCollider2D>().isTrigger = true;
		colliderDead.SetActive(false);
		Part(hitbox, "RogueLight", typeof(Light2D.LightSprite));
		Part(Part(hitbox, "WholeBody", typeof(WholeBody)), "WholeBodyContainer");
		Part(hitbox, "PlayerIdentifier", typeof(MeshRenderer), typeof(tk2dSprite));
		LightParts(Part(hitbox, "LightRealAgent"), typeof(LightReal));
		GameObject meleeContainer = Part(hitbox, "MeleeContainer", typeof(Animator), typeof(Movement), typeof(MeleeContainer));
		meleeContainer.GetComponent<Animator>().runtimeAnimatorController = MeleeAnimations();
		Part(meleeContainer, "MeleeHelper");
		GameObject meleeContainer2 = Part(meleeContainer, "MeleeContainer2");
		GameObject melee = Part(meleeContainer2, "Melee");
		melee.tag = "Melee";
		GameObject arm1 = Part(melee, "Arm1", typeof(MeshRenderer), typeof(tk2dSprite));
		// The hand in front of the agent, where a swing reaches and the melee hit boxes follow it.
		arm1.transform.localPosition = new Vector3(0.32f, 0f, 0f);
		GameObject meleeSprite = Part(arm1, "MeleeSprite", typeof(MeshRenderer), typeof(tk2dSprite), typeof(BoxCollider2D), typeof(MeleeHitbox));
		// Its box hears what the swing enters (MeleeHitbox.OnTriggerEnter2D).
		meleeSprite.GetComponent<BoxCollider2D>().isTrigger = true;
		Part(meleeSprite, "MeleeSpriteH", typeof(MeshRenderer), typeof(tk2dSprite));
		Part(arm1, "HitParticles");
		Part(melee, "Arm2", typeof(MeshRenderer), typeof(tk2dSprite));
		melee.AddComponent<Movement>();
		melee.AddComponent<Melee>();
		MeleeCollidersPart(meleeContainer2);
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
		GameObject interactionHelper = Part(agent, "InteractionHelper", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(InteractionHelper));
		// The player's reach: a trigger that InteractionHelper and PlayfieldObject switch between 0.98 and 1.7.
		interactionHelper.GetComponent<BoxCollider2D>().isTrigger = true;
		interactionHelper.GetComponent<BoxCollider2D>().size = new Vector2(0.98f, 0.98f);
		Part(agent, "AgentItemCollider", typeof(BoxCollider2D), typeof(Rigidbody2D)).tag = "AgentItemCollider";
		Part(agent, "DangerDetector", typeof(CircleCollider2D)).tag = "DangerDetector";
		Part(agent, "WallDestroyDetector", typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(WallDestroyDetector));
		Part(agent, "WallDestroyDetector2", typeof(CircleCollider2D), typeof(Rigidbody2D));
		Part(agent, "AgentSecurityBeams");
		GameObject mouseBox = Part(agent, "MouseBox");
		Part(mouseBox, "MouseBoxNormal", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AgentMouseBox));
		GameObject mouseBoxDead = Part(mouseBox, "MouseBoxDead", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AgentMouseBox));
		// Its collider is held in the inspector, as the box stays inactive (no Awake) until the agent dies.
		mouseBoxDead.GetComponent<AgentMouseBox>().mouseBoxCollider = mouseBoxDead.GetComponent<BoxCollider2D>();
		mouseBoxDead.SetActive(false);
		Part(agent, "AgentHelper");
		// The mark half way to a gamepad player's aim when it throws, held in the inspector.
		GameObject targetImageThrow = Part(agent, "TargetImageThrow");
		Part(targetImageThrow, "TargetSprite", typeof(MeshRenderer), typeof(tk2dSprite));
		agent.GetComponent<Agent>().targetImageThrow = targetImageThrow.AddComponent<TargetImage>();
		// The bodies of the parts go with the agent, pushed by nothing; the detectors and helpers around it are on Ignore Raycast, which no view hits.
		foreach (Rigidbody2D rb in agent.GetComponentsInChildren<Rigidbody2D>(true))
		{
			rb.isKinematic = rb.gameObject != agent;
		}
		foreach (string part in new string[] { "InteractionHelper", "AgentItemCollider", "DangerDetector", "WallDestroyDetector", "WallDestroyDetector2" })
		{
			agent.transform.Find(part).gameObject.layer = 2;
		}
		// A danger hears the danger detector enter it (Danger.OnTriggerEnter2D), the wall destroy detectors hear the walls they touch
		// (WallDestroyDetector's OnTriggerEnter2D/Stay2D) and the mouse finds the mouse boxes: triggers, which stop nothing.
		foreach (string part in new string[] { "DangerDetector", "WallDestroyDetector", "WallDestroyDetector2", "MouseBox/MouseBoxNormal", "MouseBox/MouseBoxDead" })
		{
			agent.transform.Find(part).GetComponent<Collider2D>().isTrigger = true;
		}
		agentPrefab = LayerMasks(agent);
		return agent;
	}

	// The melee container's swings: each clip lets the weapon hurt, then stops it hurting, lets the agent attack again and ends the swing
	// (the events that MeleeContainer receives); the duster's only ends.
	private static RuntimeAnimatorController MeleeAnimations()
	{
		RuntimeAnimatorController controller = new RuntimeAnimatorController();
		controller.name = "MeleeContainer";
		string[] swings = new string[] { "Melee-Punch", "Melee-PunchBig", "Melee-Knife", "Melee-SwingShort", "Melee-SwingClawBig", "Melee-SwingClawMed", "Melee-Dust" };
		controller.animationClips = new AnimationClip[swings.Length];
		for (int i = 0; i < swings.Length; i++)
		{
			AnimationClip clip = new AnimationClip();
			clip.name = swings[i];
			clip.length = 1f;
			if (swings[i] == "Melee-Dust")
			{
				clip.events = new AnimationEvent[] { new AnimationEvent(1f, "stopMeleeAnim") };
			}
			else
			{
				clip.events = new AnimationEvent[] { new AnimationEvent(0.1f, "SetCanDamage"), new AnimationEvent(0.6f, "SetCantDamage"), new AnimationEvent(0.8f, "SetCanAttackAgain"), new AnimationEvent(1f, "stopMeleeAnim") };
			}
			controller.animationClips[i] = clip;
		}
		return controller;
	}

	// The melee's hit boxes, shown one at a time by size: "Fist" Size1-10, "Stab" and "Swing" Size1-5, off until an attack.
	private static void MeleeCollidersPart(GameObject meleeContainer2)
	{
		GameObject meleeColliders = Part(meleeContainer2, "MeleeColliders", typeof(MeleeColliders));
		foreach (string kind in new string[] { "Fist", "Stab", "Swing" })
		{
			GameObject sizes = Part(meleeColliders, kind);
			for (int i = 1; i <= (kind == "Fist" ? 10 : 5); i++)
			{
				GameObject box = Part(sizes, "Size" + i, typeof(BoxCollider2D), typeof(MeleeColliderBox));
				box.tag = "MeleeHitbox";
				box.GetComponent<BoxCollider2D>().isTrigger = true;
				box.SetActive(false);
			}
		}
		meleeColliders.SetActive(false);
	}

	// What the editor holds for the agents in the scene's inspectors: PlayerControl's player count, GameController's shaders, SpawnerMain's
	// materials (each "...Material" field) that the agents' sprites switch between, the player indicator and operating bar that each agent
	// gets, and the effect and light prefabs that the agents' weapons spawn, with their children.
	public static void AgentSceneParts(GameObject gcObject)
	{
		GameController gc = gcObject.GetComponent<GameController>();
		// No player reads input until PlayerControl.RealAwake makes the four players' arrays.
		gcObject.GetComponent<PlayerControl>().players = 0;
		gc.litShader = new Shader();
		gc.litShader.name = "LitShader";
		gc.normalShader = new Shader();
		gc.normalShader.name = "NormalShader";
		gc.lightUpShader = new Shader();
		gc.lightUpShader.name = "LightUpShader";
		SpawnerMain spawnerMain = GameObject.Find("SpawnerMain").GetComponent<SpawnerMain>();
		foreach (System.Reflection.FieldInfo f in typeof(SpawnerMain).GetFields())
		{
			if (f.FieldType == typeof(Material) && f.Name.EndsWith("Material") && f.GetValue(spawnerMain) == null)
			{
				Material m = new Material(gc.normalShader);
				m.name = char.ToUpper(f.Name[0]) + f.Name.Substring(1);
				f.SetValue(spawnerMain, m);
			}
		}
		spawnerMain.explosionPrefab = EffectPrefab("Explosion", typeof(Explosion), "Explosion", typeof(CircleCollider2D), typeof(Rigidbody2D)).GetComponent<Explosion>();
		Part(spawnerMain.explosionPrefab.gameObject, "ExplosionHelper");
		spawnerMain.explosionPrefab.GetComponent<CircleCollider2D>().isTrigger = true;
		spawnerMain.explosionPrefab.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		GameObject fire = EffectPrefab("Fire", typeof(Fire), "Fire", typeof(CircleCollider2D), typeof(ObjectMultFire));
		Part(fire, "PathingHelper", typeof(BoxCollider2D), typeof(PlayfieldObject));
		Part(fire, "P_FireHot", typeof(ParticleSystem), typeof(ParticleEffect));
		Part(fire, "P_FireSmoke", typeof(ParticleSystem), typeof(ParticleEffect));
		spawnerMain.firePrefab = fire.GetComponent<Fire>();
		spawnerMain.gasPrefab = EffectPrefab("Gas", typeof(Gas), "Gas", typeof(CircleCollider2D), typeof(ObjectMultGas)).GetComponent<Gas>();
		GameObject playerIndicator = Prefab("PlayerIndicator");
		playerIndicator.AddComponent<Animator>();
		playerIndicator.AddComponent<CanvasGroup>();
		playerIndicator.AddComponent<PlayerIndicator>();
		Kids(playerIndicator, "Text:Text Image:Image");
		spawnerMain.playerIndicatorPrefab = playerIndicator;
		GameObject operatingBar = Prefab("OperatingBar");
		operatingBar.AddComponent<Canvas>();
		operatingBar.AddComponent<OperatingBar>();
		Kids(operatingBar, "Text:Text OperatingBarDynamic:Image");
		spawnerMain.operatingBarPrefab = operatingBar;
		spawnerMain.lightTempPrefab = LightParts(Prefab("LightTemp"), typeof(LightTemp)).GetComponent<LightTemp>();
		spawnerMain.lightTemp2Prefab = LightParts(Prefab("LightTemp2"), typeof(LightTemp)).GetComponent<LightTemp>();
		spawnerMain.lightRealPrefab = LightParts(Prefab("LightReal"), typeof(LightReal));
		spawnerMain.lightReal2Prefab = LightParts(Prefab("LightReal2"), typeof(LightReal));
		spawnerMain.lightReal2MedPrefab = LightParts(Prefab("LightReal2Med"), typeof(LightReal));
		spawnerMain.lightRealFirePrefab = LightParts(Prefab("LightRealFire"), typeof(LightReal));
		spawnerMain.lightRobotPrefab = LightParts(Prefab("LightRobot"), typeof(LightReal));
	}

	// A light: the plain light and the 2D light sprite under it that LightReal and LightTemp switch on and off.
	public static GameObject LightParts(GameObject go, Type type)
	{
		go.AddComponent<Light>();
		go.AddComponent<MeshRenderer>();
		go.AddComponent<Animator>();
		go.AddComponent(type);
		Part(go, "LightFancy", typeof(MeshRenderer), typeof(Light2D.LightSprite));
		return go;
	}

	// A networked playfield effect with its tag and components.
	private static GameObject EffectPrefab(string name, Type type, string tag, params Type[] components)
	{
		GameObject go = Prefab(name);
		go.tag = tag;
		go.AddComponent<NetworkIdentity>();
		go.AddComponent<ObjectMult>();
		foreach (Type t in components)
		{
			go.AddComponent(t);
		}
		go.AddComponent(type);
		return LayerMasks(go);
	}

	// The LayerMask fields that the inspectors set, over the layers that the game puts things on: walls 8 (steel and border 9, glass 21),
	// agents 20 (10 while knocked through walls), solid world objects 30, the rest 0. A view, and what a shot, blow or blast reaches,
	// stops at walls (not glass), objects and agents; an "Efficient" line is blocked by walls alone; a glass check looks for glass walls.
	public static GameObject LayerMasks(GameObject go)
	{
		foreach (Component c in go.GetComponentsInChildren<Component>(true))
		{
			foreach (System.Reflection.FieldInfo f in c.GetType().GetFields())
			{
				if (f.FieldType == typeof(LayerMask) && ((LayerMask)f.GetValue(c)).value == 0)
				{
					f.SetValue(c, (LayerMask)(f.Name.EndsWith("GlassWall") ? 1 << 21 : f.Name.EndsWith("Efficient") ? (1 << 8) | (1 << 9) : 1 | (1 << 8) | (1 << 9) | (1 << 10) | (1 << 20) | (1 << 30)));
				}
			}
		}
		return go;
	}

	private static GameObject objectAgentPrefab;

	// The agent that stands for an object (its name says ObjectAgent): the agent's own components without the body.
	public static GameObject ObjectAgentPrefab()
	{
		if (objectAgentPrefab == null)
		{
			objectAgentPrefab = AgentRoot("ObjectAgent");
			// It stands for an object, whose own collider meets what bumps into it.
			objectAgentPrefab.GetComponent<CircleCollider2D>().isTrigger = true;
			Part(objectAgentPrefab, "AgentSecurityBeams");
			LayerMasks(objectAgentPrefab);
		}
		return objectAgentPrefab;
	}

	private static GameObject AgentRoot(string name)
	{
		GameObject agent = Prefab(name);
		agent.tag = "Agent";
		agent.AddComponent<Agent>();
		// The body's circle: as wide as the wall destroy detector that Movement sets to 0.24 when it is not knocked back.
		agent.AddComponent<CircleCollider2D>().radius = 0.24f;
		Rigidbody2D rb = agent.AddComponent<Rigidbody2D>();
		rb.mass = 0.5f;
		rb.drag = 10f;
		rb.gravityScale = 0f;
		agent.AddComponent<NetworkIdentity>();
		agent.AddComponent<ObjectMult>();
		agent.AddComponent<ObjectMultAgent>();
		agent.AddComponent<NetworkTransform>();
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
