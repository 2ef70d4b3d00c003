// The MainGame scene (the title menu, the Home Base and every floor): GameController first, the script objects, tile maps, cameras, nests and GUI it finds.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	private static void BuildMainGame()
	{
		GameObject gcObject = Obj("GameController");
		gcObject.AddComponent<GameController>();
		// GameController's inspector pools the object reals: one that a floor doesn't spawn (a sign off its floors) is put away inactive, not started.
		gcObject.GetComponent<GameController>().objectPools = true;
		// PlayerControl reads the input of a frame before Updater runs the agents and the interface on it (the project's script execution order).
		gcObject.AddComponent<PlayerControl>();
		gcObject.AddComponent<Updater>();
		gcObject.AddComponent<SaveLoad>();
		gcObject.AddComponent<SaveGame>();
		gcObject.AddComponent<Unlocks>();
		gcObject.AddComponent<Stats>();
		gcObject.AddComponent<PoolsScene>();
		gcObject.AddComponent<LevelTransition>();
		gcObject.AddComponent<LevelFeelings>();
		gcObject.AddComponent<Cinematics>();
		gcObject.AddComponent<Ending>();
		gcObject.AddComponent<Tutorial>();
		gcObject.AddComponent<MultFailSafes>();
		gcObject.AddComponent<AlienFX>();
		gcObject.AddComponent<MouseCursorSet>();
		gcObject.AddComponent<LevelEditor>();
		gcObject.AddComponent<InputHandler>();
		SpawnerMainObject();
		TwitchFunctions twitchFunctions = Obj("TwitchFunctions").AddComponent<TwitchFunctions>();
		twitchFunctions.twitchVote = Ui("TwitchVote", twitchFunctions.transform, false);
		twitchFunctions.twitchVoteText = Label("TwitchVoteText", twitchFunctions.twitchVote);

		GameObject scriptObject = Obj("ScriptObject");
		scriptObject.AddComponent<TileInfo>();
		scriptObject.AddComponent<TileLogic>();
		scriptObject.AddComponent<RandomSelection>();
		scriptObject.AddComponent<Quests>();
		LoadLevel loadLevel = scriptObject.AddComponent<LoadLevel>();
		LevelPrefabs(loadLevel);

		GameObject names = Obj("NameDB");
		names.AddComponent<NameDB>();
		names.AddComponent<Google2u.AgentNameDB>();
		names.AddComponent<Google2u.ItemNameDB>();
		names.AddComponent<Google2u.ObjectNameDB>();
		names.AddComponent<Google2u.StatusEffectNameDB>();
		names.AddComponent<Google2u.InterfaceNameDB>();
		names.AddComponent<Google2u.DialogueNameDB>();
		names.AddComponent<Google2u.DescriptionNameDB>();
		names.AddComponent<Google2u.UnlockNameDB>();

		Obj("SessionDataBig").AddComponent<SessionDataBig>();
		Obj("SessionData").AddComponent<SessionData>();
		GameObject networkManager = Obj("NetworkManager");
		NetworkManagerExtra networkManagerExtra = networkManager.AddComponent<NetworkManagerExtra>();
		networkManagerExtra.playerPrefab = AgentPrefab();
		networkManagerExtra.onlineScene = "MainGameTest";
		networkManager.AddComponent<UnityEngine.Networking.NetworkManagerHUD>();
		GameObject chunkLoadBasic = Obj("ChunkLoadBasic");
		ChunkLayouts.Fill(chunkLoadBasic.AddComponent<ChunkLoadBasic>());
		chunkLoadBasic.AddComponent<ReadChunks>().chunkPrefab = Prefab("Chunk");
		chunkLoadBasic.AddComponent<BasicSpawn>();
		chunkLoadBasic.AddComponent<BasicWall>();
		chunkLoadBasic.AddComponent<BasicFloor>();
		chunkLoadBasic.AddComponent<BasicAgent>();
		chunkLoadBasic.AddComponent<BasicObject>();
		chunkLoadBasic.AddComponent<BasicItem>();
		chunkLoadBasic.AddComponent<BasicLight>();
		chunkLoadBasic.AddComponent<BasicPatrolPoint>();

		foreach (string map in new string[] { "TileMapWalls", "TileMapWallTops", "TileMapFloors", "TileMapFloors2", "TileMapFloors3", "TileMapFloors4", "TileMapLiquid", "TileMapShadows", "TileMapOutsideW", "TileMapOutsideE", "TileMapOverlays" })
		{
			Obj(map).AddComponent<tk2dTileMap>();
		}
		// The walls' tiles are solid: each has a wall of LoadLevel's under the map, as the scene's tile map gives its wall tiles colliders.
		GameObject.Find("TileMapWalls").GetComponent<tk2dTileMap>().tilePrefab = loadLevel.wallNormalPrefab;
		// The A* grid over the floor's 160 by 160 tiles, its obstacles the walls (layers 8 and 9, glass 21), the solid world objects (30) and the holes' no-walk zones (12), checked as wide as an agent.
		Pathfinding.NavGraph graph = Obj("A*").AddComponent<AstarPath>().graphs[0];
		graph.width = 160;
		graph.depth = 160;
		graph.nodeSize = 0.64f;
		graph.diameter = 0.48f;
		graph.mask = (1 << 8) | (1 << 9) | (1 << 12) | (1 << 21) | (1 << 30);
		GameObject floorCover = Obj("FloorCover");
		floorCover.AddComponent<tk2dSprite>();
		floorCover.AddComponent<MeshRenderer>();

		foreach (string nest in new string[] { "AgentsNest", "ItemsNest", "BulletsNest", "ExplosionsNest", "FiresNest", "GasesNest", "BombsFallingNest", "NoisesNest", "LightsNest", "ParticleEffectsNest", "Dangers", "SoundHelpersNest", "ObjectRealsNest", "WallsNest", "HolesNest", "PatrolPointsNest", "FloorPenaltiesNest", "WreckageNest", "UIAnimNest" })
		{
			Obj(nest);
		}

		GameObject dummyAgent = UnityEngine.Object.Instantiate(AgentPrefab(), new Vector3(-10f, -10f, 0f), Quaternion.identity);
		dummyAgent.name = "DummyAgent";
		AgentSceneParts(gcObject);

		Cameras();
		Gui();
		Faders();
		ClockObject();
	}

	// SpawnerMain with a prefab for each *Prefab field, of the field's type or of the game class its name says.
	private static void SpawnerMainObject()
	{
		SpawnerMain spawnerMain = Obj("SpawnerMain").AddComponent<SpawnerMain>();
		spawnerMain.agentPrefab = AgentPrefab();
		spawnerMain.agentPlayerPrefab = spawnerMain.agentPrefab;
		spawnerMain.objectAgentPrefab = ObjectAgentPrefab();
		spawnerMain.itemPrefab = ItemPrefab().GetComponent<Item>();
		spawnerMain.wreckagePrefab = ItemPrefab("Wreckage", "Wreckage").GetComponent<Item>();
		spawnerMain.factoryObjectPrefab = ItemPrefab("FactoryObject", "Wreckage").GetComponent<Item>();
		spawnerMain.wreckage2Prefab = SpritePrefab("Wreckage2");
		spawnerMain.floorDecalPrefab = SpritePrefab("FloorDecal");
		spawnerMain.talkTextPrefab = TextPrefab("TalkText", typeof(Canvas), typeof(TalkText)).GetComponent<TalkText>();
		spawnerMain.statusTextPrefab = TextPrefab("StatusText", typeof(Animator), typeof(StatusText)).GetComponent<StatusText>();
		spawnerMain.ownerPropertyColliderPrefab = Prefab("OwnerPropertyCollider");
		spawnerMain.ownerPropertyColliderPrefab.AddComponent<BoxCollider2D>().isTrigger = true;
		spawnerMain.soundHelperPrefab = SoundHelperPrefab();
		spawnerMain.dangerPrefab = DangerPrefab("Danger", typeof(CircleCollider2D));
		spawnerMain.dangerCircleColliderPrefab = DangerPrefab("DangerCircleCollider", typeof(CircleCollider2D));
		spawnerMain.dangerBoxColliderPrefab = DangerPrefab("DangerBoxCollider", typeof(BoxCollider2D));
		// The stock of a shopkeeper, which SetupSpecialInvDatabase puts under the agent and FillSpecialInv fills.
		spawnerMain.specialInvDatabasePrefab = Prefab("SpecialInvDatabase");
		spawnerMain.specialInvDatabasePrefab.tag = "SpecialInvDatabase";
		spawnerMain.specialInvDatabasePrefab.AddComponent<InvDatabase>();
		FillPrefabs(spawnerMain);
	}

	// The black screen of each MainGUI that a floor fades in from and a level change fades out to.
	private static void Faders()
	{
		foreach (MainGUI mainGUI in UnityEngine.Object.FindObjectsOfType<MainGUI>())
		{
			if (mainGUI.fader.GetComponent<Fader>() == null)
			{
				mainGUI.fader.AddComponent<Image>().color = Color.black;
				mainGUI.fader.AddComponent<Animator>();
				mainGUI.fader.AddComponent<Fader>();
			}
		}
	}

	// The countdown of a timed floor: a HUD text (its first child) in a canvas group.
	private static void ClockObject()
	{
		GameObject clock = Ui("Clock", GameObject.Find("HUD"));
		Label("ClockText", clock);
		clock.AddComponent<CanvasGroup>();
		clock.AddComponent<Clock>();
	}

	// A floating text over an agent: its components and the Text child it writes.
	private static GameObject TextPrefab(string name, params Type[] components)
	{
		GameObject go = Prefab(name);
		foreach (Type t in components)
		{
			go.AddComponent(t);
		}
		Label("Text", go);
		return go;
	}

	// The camera of the full screen and of each split-screen part, under one nest with the helpers and targets it follows.
	private static void Cameras()
	{
		GameObject nest = Obj("CameraNest");
		CameraContainer("CameraContainer", "Camera", nest);
		for (int i = 1; i <= 4; i++)
		{
			// A split screen's cameras wait inactive until the screen splits (their containers stay on).
			CameraContainer("CameraContainerS" + i, "CameraS" + i, nest).transform.GetChild(0).gameObject.SetActive(false);
		}
		foreach (string helper in new string[] { "CameraHelper", "CameraBumpHelper", "CameraHelperS1", "CameraBumpHelperS1", "CameraHelperS2", "CameraBumpHelperS2", "CameraHelperS3", "CameraBumpHelperS3", "CameraHelperS4", "CameraBumpHelperS4", "Target1", "Target2", "Target3", "Target4" })
		{
			Obj(helper, nest).AddComponent<Movement>();
		}
		for (int i = 1; i <= 4; i++)
		{
			nest.transform.Find("Target" + i).gameObject.AddComponent<Target>();
			GameObject targetImage = Obj("TargetImage" + i, nest);
			GameObject targetSprite = Obj("TargetSprite", targetImage);
			targetSprite.AddComponent<MeshRenderer>();
			targetSprite.AddComponent<tk2dSprite>();
			targetImage.AddComponent<TargetImage>();
		}
	}

	private static GameObject CameraContainer(string containerName, string cameraName, GameObject nest)
	{
		GameObject container = Obj(containerName, nest);
		GameObject cam = Obj(cameraName, container);
		cam.AddComponent<Camera>();
		cam.tag = "MainCamera";
		cam.AddComponent<tk2dCamera>();
		cam.AddComponent<AudioListener>();
		cam.AddComponent<Movement>();
		cam.AddComponent<Light2D.LightingSystem>();
		cam.AddComponent<CameraScript>();
		Obj("LightCamera", cam).AddComponent<Camera>();
		GameObject worldSpace = Obj("WorldSpaceCamera", cam);
		worldSpace.AddComponent<Camera>();
		worldSpace.AddComponent<tk2dCamera>();
		Obj("ShakeHelper", container);
		return container;
	}

	// A danger marker: the trigger collider of its kind that SpawnDanger sizes and switches on, and the graph update that keeps paths off a hole, water or a hazard.
	private static Danger DangerPrefab(string name, Type collider)
	{
		GameObject go = Prefab(name);
		((Collider2D)go.AddComponent(collider)).isTrigger = true;
		go.AddComponent<Pathfinding.GraphUpdateScene>();
		return go.AddComponent<Danger>();
	}

	// A prefab for each empty *Prefab (or *Prefab_S, _M, _B: the bullet sizes) field of the script: the field's component, or the game class whose name the field's name starts with.
	public static void FillPrefabs(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			int at = f.Name.LastIndexOf("Prefab");
			if (at < 1 || (at + 6 != f.Name.Length && f.Name[at + 6] != '_') || (UnityEngine.Object)f.GetValue(c) != null)
			{
				continue;
			}
			string name = char.ToUpper(f.Name[0]) + f.Name.Substring(1, at - 1) + f.Name.Substring(at + 6);
			Type type = typeof(Component).IsAssignableFrom(f.FieldType) ? f.FieldType : GameType(name);
			GameObject prefab = type == null ? Prefab(name) : PrefabWith(name, type);
			if (f.FieldType == typeof(GameObject))
			{
				f.SetValue(c, prefab);
			}
			else if (typeof(Component).IsAssignableFrom(f.FieldType))
			{
				f.SetValue(c, prefab.GetComponent(f.FieldType));
			}
		}
	}

	// The game's component class that a name starts with ("ParticleBloodHit" is a ParticleEffect, "LightReal2Med" a LightReal).
	private static Type GameType(string name)
	{
		if (name.StartsWith("Particle"))
		{
			return typeof(ParticleEffect);
		}
		Type best = null;
		foreach (Type t in typeof(GameController).Assembly.GetTypes())
		{
			if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && name.StartsWith(t.Name) && (best == null || t.Name.Length > best.Name.Length))
			{
				best = t;
			}
		}
		return best;
	}
}
