// The prefabs of items, world objects (GameResources' object prefab list), walls of LoadLevel and the plain prefabs of the other *Prefab fields.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public static partial class Scenes
{
	private static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	// A prefab with a game component; a playfield object also gets the sprite child and the colliders its Awake reads.
	public static GameObject PrefabWith(string name, Type type)
	{
		GameObject go;
		if (prefabs.TryGetValue(name, out go))
		{
			return go;
		}
		go = Prefab(name);
		if (type == typeof(Bullet))
		{
			BulletParts(go);
		}
		else if (typeof(PlayfieldObject).IsAssignableFrom(type))
		{
			PlayfieldParts(go, type);
			// A door: the two trigger helpers, before and behind it, that SpawnActions finds by name.
			if (type == typeof(Door))
			{
				foreach (Type helper in new Type[] { typeof(DoorHelper), typeof(DoorHelper2) })
				{
					GameObject part = Part(go, helper.Name);
					PlayfieldParts(part, helper);
					part.GetComponent<BoxCollider2D>().isTrigger = true;
				}
			}
			// The marks where the player starts and leaves a floor, and a trap door, are walked over.
			if (type == typeof(StartingPoint) || type == typeof(ExitPoint) || type == typeof(TrapDoor))
			{
				go.GetComponent<BoxCollider2D>().isTrigger = true;
			}
			// A noise is heard by distance: its colliders touch nothing.
			if (type == typeof(Noise))
			{
				foreach (Collider2D c in go.GetComponentsInChildren<Collider2D>(true))
				{
					c.enabled = false;
				}
			}
			// A hole: a trigger that what stands in it falls through, and the zone around it that Hole.Awake finds, a trigger on the
			// layer (12) that the A* graph keeps paths off.
			if (type == typeof(Hole))
			{
				go.tag = "Hole";
				go.GetComponent<BoxCollider2D>().isTrigger = true;
				GameObject noWalkZone = Part(go, "HoleNoWalkZone", typeof(BoxCollider2D));
				noWalkZone.layer = 12;
				noWalkZone.GetComponent<BoxCollider2D>().isTrigger = true;
			}
		}
		else
		{
			if (type == typeof(ParticleEffect))
			{
				go.AddComponent<ParticleSystem>();
			}
			if (typeof(tk2dBaseSprite).IsAssignableFrom(type))
			{
				go.AddComponent<MeshRenderer>();
			}
			go.AddComponent(type);
		}
		prefabs[name] = go;
		return LayerMasks(go);
	}

	private static void PlayfieldParts(GameObject go, Type type)
	{
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<NetworkIdentity>();
		go.AddComponent<ObjectMult>();
		go.AddComponent(MultPart(type));
		if (typeof(ObjectReal).IsAssignableFrom(type))
		{
			go.AddComponent<Pathfinding.GraphUpdateScene>();
		}
		go.AddComponent(type);
		Part(go, "Sprite", typeof(BoxCollider2D), typeof(MeshRenderer), typeof(tk2dSprite), typeof(ObjectSprite)).GetComponent<BoxCollider2D>().isTrigger = true;
	}

	// A bullet: its kinematic body that Movement moves, its trigger hitbox first with the sprite under it, then the direction helper, the trigger collider and the light that Bullet.RealAwake finds.
	private static void BulletParts(GameObject go)
	{
		go.tag = "Bullet";
		go.AddComponent<NetworkIdentity>();
		go.AddComponent<ObjectMult>();
		go.AddComponent<Rigidbody2D>().isKinematic = true;
		go.AddComponent<Movement>();
		go.AddComponent<Bullet>();
		GameObject hitbox = Part(go, "BulletHitbox", typeof(CircleCollider2D), typeof(BulletHitbox));
		hitbox.tag = "BulletHitbox";
		hitbox.GetComponent<CircleCollider2D>().isTrigger = true;
		Part(hitbox, "BulletSprite", typeof(MeshRenderer), typeof(tk2dSprite));
		Part(go, "DirHelper");
		Part(go, "BulletCollider", typeof(CircleCollider2D), typeof(BulletCollider)).GetComponent<CircleCollider2D>().isTrigger = true;
		LightParts(Part(go, "LightTemp2"), typeof(LightTemp));
	}

	// The ObjectMult piece that holds the synced name of a playfield object of that kind.
	private static Type MultPart(Type type)
	{
		if (typeof(ObjectReal).IsAssignableFrom(type))
		{
			return typeof(ObjectMultObject);
		}
		if (typeof(Fire).IsAssignableFrom(type))
		{
			return typeof(ObjectMultFire);
		}
		if (typeof(Gas).IsAssignableFrom(type))
		{
			return typeof(ObjectMultGas);
		}
		if (typeof(Hole).IsAssignableFrom(type))
		{
			return typeof(ObjectMultHole);
		}
		return typeof(ObjectMultGeneric);
	}

	// An item on the floor; the same shape, tagged "Wreckage", for the wreckage and factory object prefabs.
	public static GameObject ItemPrefab(string name = "Item", string tag = "Item")
	{
		GameObject go;
		if (prefabs.TryGetValue(name, out go))
		{
			return go;
		}
		go = Prefab(name);
		go.tag = tag;
		go.AddComponent<CircleCollider2D>();
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<NetworkIdentity>();
		go.AddComponent<ObjectMult>();
		go.AddComponent<ObjectMultItem>();
		go.AddComponent<Movement>();
		go.AddComponent<Item>();
		GameObject image = Part(go, "ItemImage", typeof(CircleCollider2D), typeof(MeshRenderer), typeof(Animator), typeof(ObjectSprite), typeof(ItemHitbox), typeof(ItemHitboxStay));
		image.tag = "ItemImage";
		image.GetComponent<CircleCollider2D>().isTrigger = true;
		Part(image, "RealImage", typeof(MeshRenderer), typeof(tk2dSprite));
		Part(image, "Highlight", typeof(MeshRenderer), typeof(tk2dSprite));
		Part(image, "DepthMask");
		Part(image, "Shadow", typeof(MeshRenderer), typeof(tk2dSprite));
		Part(go, "ItemHelper");
		prefabs[name] = go;
		return LayerMasks(go);
	}

	// A sprite alone: the settled wreckage and the floor decals.
	public static GameObject SpritePrefab(string name)
	{
		GameObject go = Prefab(name);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<tk2dSprite>();
		return go;
	}

	public static SoundHelper SoundHelperPrefab()
	{
		GameObject go;
		if (!prefabs.TryGetValue("SoundHelper", out go))
		{
			go = Prefab("SoundHelper");
			go.AddComponent<AudioSource>();
			go.AddComponent<SoundHelper>();
			prefabs["SoundHelper"] = go;
		}
		return go.GetComponent<SoundHelper>();
	}

	// GameResources' object prefabs: one for each world object class, named after it, as SpawnerMain spawns them by name.
	private static List<GameObject> ObjectPrefabs()
	{
		List<GameObject> list = new List<GameObject>();
		foreach (Type t in typeof(ObjectReal).Assembly.GetTypes())
		{
			if (typeof(ObjectReal).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(ObjectReal))
			{
				GameObject go = PrefabWith(t.Name, t);
				go.tag = "ObjectReal";
				go.transform.GetChild(0).tag = "ObjectRealSprite";
				// The ATM: the stored items' database, its animator and the real sprite under its sprite that SetVars resets.
				if (t == typeof(ATMMachine))
				{
					Part(go, "SpecialInventory", typeof(InvDatabase)).tag = "SpecialInvDatabase";
					go.AddComponent<Animator>();
					Part(go.transform.GetChild(0).gameObject, "RealSprite", typeof(MeshRenderer), typeof(tk2dSprite));
				}
				// The capsule machine and the generator: the animator that PlayAnim runs when one sells a capsule or the other is about to explode.
				if (t == typeof(CapsuleMachine) || t == typeof(Generator))
				{
					go.AddComponent<Animator>();
				}
				// A laser: its trigger, and the 2D light sprite that Awake finds.
				if (t == typeof(Laser))
				{
					go.GetComponent<BoxCollider2D>().isTrigger = true;
					Part(go, "LightSprite", typeof(MeshRenderer), typeof(Light2D.LightSprite));
				}
				if (t == typeof(ChestBasic))
				{
					go.AddComponent<InvDatabase>();
				}
				if (t == typeof(LoadoutMachine))
				{
					for (int i = 1; i <= 4; i++)
					{
						Part(go, "SpecialInventory" + i, typeof(InvDatabase)).tag = "SpecialInvDatabase";
					}
				}
				ObjectParts(go, t);
				// A solid object (not a door, whose tags on the paths let agents through, nor what lies on the floor and is walked over) stands
				// on the objects' layer (30, as ItemHitbox checks), which the A* graph keeps paths off.
				if (t != typeof(Door) && Array.IndexOf(new Type[] { typeof(Mine), typeof(FlameGrate), typeof(SwitchFloor), typeof(SlimePuddle), typeof(GasVent), typeof(SawBlade), typeof(Manhole), typeof(Campfire) }, t) < 0 && !go.GetComponent<BoxCollider2D>().isTrigger)
				{
					go.layer = 30;
				}
				list.Add(go);
			}
		}
		return list;
	}

	// The children that an object's Awake finds by name: the trigger helpers that hold a hazard's danger and its tag on the paths, the
	// body that pushes items from a moving fridge or crusher, the podium's camera focus, the puddle a slime barrel leaves, the plant's
	// head, the lockdown wall's sprites, the crusher's coil and the bodies it moves (as SimulateRb wakes them), and a camera's beams.
	private static void ObjectParts(GameObject go, Type t)
	{
		if (t == typeof(FireSpewer) || t == typeof(Crusher))
		{
			Part(go, "DangerHelper", typeof(BoxCollider2D), typeof(ObjectMultGeneric), typeof(PlayfieldObject)).GetComponent<BoxCollider2D>().isTrigger = true;
		}
		if (t == typeof(FireSpewer) || t == typeof(FlameGrate) || t == typeof(SwitchFloor) || t == typeof(SlimePuddle) || t == typeof(Tube) || t == typeof(Manhole) || t == typeof(KillerPlant) || t == typeof(Crusher))
		{
			Part(go, "PathingHelper", typeof(BoxCollider2D), typeof(Pathfinding.GraphUpdateScene), typeof(ObjectMultGeneric), typeof(PlayfieldObject)).GetComponent<BoxCollider2D>().isTrigger = true;
		}
		if (t == typeof(Refrigerator) || t == typeof(Crusher))
		{
			Part(go, "MovingObjectItemCollider", typeof(BoxCollider2D), typeof(Rigidbody2D)).GetComponent<Rigidbody2D>().isKinematic = true;
		}
		if (t == typeof(Podium))
		{
			Part(go, "CameraFocus");
		}
		if (t == typeof(SlimePuddle))
		{
			Part(go, "ObjectColliderChild", typeof(BoxCollider2D));
		}
		if (t == typeof(SlimeBarrel))
		{
			GameObject puddle = Part(go, "SlimePuddle");
			PlayfieldParts(puddle, typeof(SlimePuddle));
			ObjectParts(puddle, typeof(SlimePuddle));
		}
		if (t == typeof(KillerPlant))
		{
			GameObject head = Part(Part(go, "ExtraSpriteContainer", typeof(Animator)), "ExtraSprite", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(MeshRenderer), typeof(tk2dSprite), typeof(ObjectSprite));
			Part(head, "ExtraSpriteReal", typeof(MeshRenderer), typeof(tk2dSprite));
			Part(go, "VisionHelper", typeof(Movement));
		}
		if (t == typeof(LockdownWall))
		{
			for (int i = 1; i <= 3; i++)
			{
				Part(go, "Sprite" + i, typeof(MeshRenderer), typeof(tk2dSprite));
			}
			Part(go, "LightObstacle");
		}
		if (t == typeof(Crusher))
		{
			go.AddComponent<Rigidbody2D>().isKinematic = true;
			go.transform.GetChild(0).gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
			Part(Part(go, "CrusherCoil", typeof(BoxCollider2D)), "CrusherCoilSprite", typeof(MeshRenderer), typeof(tk2dSprite));
			GameObject coilColliders = Part(go, "CrusherCoilColliders");
			for (int i = 1; i <= 10; i++)
			{
				Part(coilColliders, "CoilCollider" + i, typeof(BoxCollider2D));
			}
		}
		if (t == typeof(SecurityCam))
		{
			for (int i = 0; i < 8; i++)
			{
				Part(Part(go, "Beam" + i, typeof(Movement)), "BeamDirHelper");
			}
		}
		if (t == typeof(Manhole))
		{
			go.GetComponent<Manhole>().lightReal = LightParts(Part(go, "LightReal(Clone)"), typeof(LightReal)).GetComponent<LightReal>();
		}
	}

	// LoadLevel's prefabs: the agent and item of SpawnerMain, and a wall for each material in each variant.
	private static void LevelPrefabs(LoadLevel loadLevel)
	{
		loadLevel.agentPrefab = AgentPrefab();
		loadLevel.itemPrefab = ItemPrefab();
		foreach (System.Reflection.FieldInfo f in typeof(LoadLevel).GetFields())
		{
			if (f.Name.StartsWith("wall") && f.Name.EndsWith("Prefab") && f.FieldType == typeof(GameObject))
			{
				f.SetValue(loadLevel, WallPrefab(char.ToUpper(f.Name[0]) + f.Name.Substring(1, f.Name.Length - 7)));
			}
		}
		FillPrefabs(loadLevel);
	}

	private static GameObject WallPrefab(string name)
	{
		GameObject go = Prefab(name);
		go.tag = "Wall";
		go.layer = 8;
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.64f, 0.64f);
		go.AddComponent<Pathfinding.GraphUpdateScene>();
		Part(go, "Sprite", typeof(MeshRenderer), typeof(tk2dSprite));
		return go;
	}
}
