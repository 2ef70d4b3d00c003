/*
 * Handles what happens around spawning. It finishes setting up agents that come from different
 * sources, places enforcer groups beside an object, spawns the butler bot and map objects, and
 * forwards a short bullet overload. ActionsAfterAgentSpawn picks its setup by the spawnType
 * string. SpawnEnforcer builds its agents through gc.spawnerMain.SpawnAgent and then gives them
 * goals, hostility and weapons. spawnObjectReal takes an object from the pool or a prefab, records
 * its starting state, sets its depth and, on a multiplayer server, spawns it on the network. In
 * multiplayer, two coroutines repeat dialogue or show a state indicator a frame and a second after
 * spawning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using rnd = UnityEngine.Random;
using sysRnd = System.Random;
using Pathfinding;

public partial class SpawnerMain : MonoBehaviour {
	/// <summary>
	/// Runs the per-source setup on a freshly spawned agent. A spawnType that matches no case does
	/// nothing, and "WarZoneOpponent" is matched on purpose with an empty body. Most cases share
	/// the same three steps: the spawn particle, the spawn sound and oma.effectsOnSpawn.
	/// </summary>
	private void ActionsAfterAgentSpawn(Agent myAgent, PlayfieldObject agentSource, Agent cameFromAgent, string spawnType) {
		switch (spawnType) {
			case "ButlerBot":
				myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
				gc.audioHandler.Play(myAgent, "Spawn");
				myAgent.oma.effectsOnSpawn = true;
				break;
			case "CloneMachine":
				myAgent.clonedAgent = true;
				myAgent.agentInteractions.HireUnofficially(myAgent, cameFromAgent);
				myAgent.SayDialogue("CloneMachineAgent");
				// In multiplayer the same line is also sent through SayDialogueAfterSpawn, so it
				// is spoken three times in all: now, after one frame and one second later.
				if (gc.multiplayerMode) {
					StartCoroutine(SayDialogueAfterSpawn(myAgent, "CloneMachineAgent"));
				}
				myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
				gc.audioHandler.Play(myAgent, "Spawn");
				myAgent.oma.effectsOnSpawn = true;
				myAgent.canGoBetweenLevels = true;
				myAgent.SetDefaultGoal("WanderFar");
				// Pickup sounds are turned off only around AddRandWeapon and turned back on right
				// after, so granting the weapon makes no sound.
				myAgent.inventory.DontPlayPickupSounds(true);
				myAgent.inventory.AddRandWeapon();
				myAgent.inventory.DontPlayPickupSounds(false);
				break;
			case "DepossessedAgent":
				if (gc.multiplayerMode) {
					StartCoroutine(StateIndicatorAfterSpawn(myAgent, "DizzyStarsHigh"));
				}
				break;
			case "FriendPhone":
				myAgent.clonedAgent = true;
				myAgent.agentInteractions.HireUnofficially(myAgent, cameFromAgent);
				myAgent.SayDialogue("CloneMachineAgent");
				if (gc.multiplayerMode) {
					StartCoroutine(SayDialogueAfterSpawn(myAgent, "CloneMachineAgent"));
				}
				myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
				gc.audioHandler.Play(myAgent, "Spawn");
				myAgent.oma.effectsOnSpawn = true;
				myAgent.canGoBetweenLevels = true;
				// The new agent hates, at level 5, every agent whose opponent is cameFromAgent.
				for (int i = 0; i < gc.agentList.Count; i++) {
					Agent other = gc.agentList[i];
					if (other.opponent == cameFromAgent) {
						myAgent.relationships.SetRelHate(other, 5);
					}
				}
				myAgent.inventory.DontPlayPickupSounds(true);
				myAgent.inventory.AddRandWeapon();
				myAgent.inventory.DontPlayPickupSounds(false);
				break;
			case "Gravestone":
				Relationships myRelationships = myAgent.GetComponent<Relationships>();
				if (cameFromAgent != null) {
					// Hatred toward the causer is set only when cameFromAgent exists and lacks the
					// "NoOwnCheckOnBreak" trait.
					if (cameFromAgent.statusEffects.hasTrait("NoOwnCheckOnBreak") == false) {
						myAgent.relationships.SetRelHate(cameFromAgent, 5);
					}
				}
				myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
				gc.audioHandler.Play(myAgent, "Spawn");
				myAgent.oma.effectsOnSpawn = true;
				myAgent.SetDefaultGoal("Wander");
				// agentSource must be an ObjectReal here, or the cast throws. The agent takes the
				// gravestone's owner, chunk and sector, so it is tied to that area.
				ObjectReal gravestone = (ObjectReal)agentSource;
				myAgent.ownerID = gravestone.owner;
				myAgent.startingChunk = gravestone.startingChunk;
				myAgent.startingChunkReal = gravestone.startingChunkReal;
				myAgent.hasStartingChunkReal = true;
				myAgent.startingSector = gravestone.startingSector;
				if (cameFromAgent != null) {
					myAgent.movement.RotateToObject(cameFromAgent);
				}
				myAgent.modLeashes = 1;
				// Every listed agent whose startingChunk equals the new agent's becomes Aligned
				// with it, set in both directions.
				foreach (Agent checkedAgent in gc.agentList) {
					if (checkedAgent.startingChunk == myAgent.startingChunk) {
						checkedAgent.relationships.SetRelInitial(myAgent, "Aligned");
						myAgent.relationships.SetRelInitial(checkedAgent, "Aligned");
					}
				}
				break;
			case "Hologram":
				myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
				gc.audioHandler.Play(myAgent, "Spawn");
				myAgent.oma.effectsOnSpawn = true;
				break;
			case "Necronomicon":
				myAgent.agentInteractions.HireUnofficially(myAgent, cameFromAgent);
				myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
				gc.audioHandler.Play(myAgent, "Spawn");
				myAgent.oma.effectsOnSpawn = true;
				myAgent.canGoBetweenLevels = true;
				for (int j = 0; j < gc.agentList.Count; j++) {
					Agent other = gc.agentList[j];
					if (other.opponent == cameFromAgent) {
						myAgent.relationships.SetRelHate(other, 5);
					}
				}
				break;
			case "PoliceBox":
				myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
				gc.audioHandler.Play(myAgent, "Spawn");
				myAgent.oma.effectsOnSpawn = true;
				break;
			case "InstallMalware":
				myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
				gc.audioHandler.Play(myAgent, "Spawn");
				myAgent.oma.effectsOnSpawn = true;
				break;
			case "MayorTrigger":
				myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
				gc.audioHandler.Play(myAgent, "Spawn");
				myAgent.oma.effectsOnSpawn = true;
				break;
			case "WarZoneHero":
				myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
				gc.audioHandler.Play(myAgent, "Spawn");
				myAgent.oma.effectsOnSpawn = true;
				break;
			case "WarZoneOpponent":
				break;
			case "SatelliteDish":
				myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
				gc.audioHandler.Play(myAgent, "Spawn");
				myAgent.oma.effectsOnSpawn = true;
				myAgent.canGoBetweenLevels = true;
				myAgent.SetDefaultGoal("WanderFar");
				break;
			case "SecretShapeshifter":
				myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
				gc.audioHandler.Play(myAgent, "Spawn");
				myAgent.oma.effectsOnSpawn = true;
				myAgent.canGoBetweenLevels = true;
				myAgent.mustFlee = true;
				myAgent.SetDefaultGoal("WanderFar");
				myAgent.alwaysRun = true;
				myAgent.oma.mustBeGuilty = true;
				myAgent.noEnforcerAlert = true;
				// The coroutine runs on the agent's own MonoBehaviour, so it stops if that agent
				// is destroyed.
				myAgent.StartCoroutine(myAgent.JustSpawnedNoHitbox());
				InvItem myInventorySpawnMoney = new InvItem();
				myInventorySpawnMoney.invItemName = "Money";
				// Unity's integer Random.Range excludes the upper bound, so this gives 80 to 100
				// money.
				myInventorySpawnMoney.invItemCount = rnd.Range(80, 101);
				myInventorySpawnMoney.ItemSetup(false);
				myAgent.inventory.DontPlayPickupSounds(true);
				myAgent.inventory.AddItem(myInventorySpawnMoney);
				myAgent.inventory.DontPlayPickupSounds(false);
				// The shapeshifter starts at hate level 5 toward every player agent.
				for (int l = 0; l < gc.playerAgentList.Count; l++) {
					myAgent.relationships.SetRelHate(gc.playerAgentList[l], 5);
				}
				break;
		}

	}

	/// <summary>
	/// Waits one frame, says the line, waits one second and says it again.
	/// </summary>
	private IEnumerator SayDialogueAfterSpawn(Agent myAgent, string myDialogue) {
		yield return null;
		myAgent.SayDialogue(myDialogue);
		yield return new WaitForSeconds(1f);
		myAgent.SayDialogue(myDialogue);
	}

	/// <summary>
	/// Waits one frame plus one second. The dizzy stars appear only if the agent is still dizzy at
	/// that moment.
	/// </summary>
	private IEnumerator StateIndicatorAfterSpawn(Agent myAgent, string myStateIndicator) {
		yield return null;
		yield return new WaitForSeconds(1f);
		if (myAgent.dizzy) {
			SpawnStateIndicator(myAgent, "DizzyStarsHigh");
		}
	}

	/// <summary>
	/// Spawns a group of enforcers next to spawnedFromObject and sets them up based on criminal,
	/// causerAgent and spawnType.
	/// </summary>
	public void SpawnEnforcer(Agent criminal, Agent causerAgent, ObjectReal spawnedFromObject, string spawnType, Vector3 alternatePos) {
		Vector3 spawnPos = Vector3.zero;
		// Check the four sides of the object and spawn on the first one that isn't a wall
		Vector3 spawnPos1 = new Vector3(spawnedFromObject.tr.position.x, spawnedFromObject.tr.position.y -0.64f, spawnedFromObject.tr.position.z);
		// The four candidates sit one 0.64 step below, above, right and left of the object,
		// checked in that order. For an object at (10, 5) the first candidate is (10, 4.36). If
		// none is Open, spawnPos stays Vector3.zero.
		Vector3 spawnPos2 = new Vector3(spawnedFromObject.tr.position.x, spawnedFromObject.tr.position.y + 0.64f, spawnedFromObject.tr.position.z);
		Vector3 spawnPos3 = new Vector3(spawnedFromObject.tr.position.x + 0.64f, spawnedFromObject.tr.position.y, spawnedFromObject.tr.position.z);
		Vector3 spawnPos4 = new Vector3(spawnedFromObject.tr.position.x - 0.64f, spawnedFromObject.tr.position.y, spawnedFromObject.tr.position.z);
		TileData spawnTile1 = gc.tileInfo.GetTileData(spawnPos1);
		TileData spawnTile2 = gc.tileInfo.GetTileData(spawnPos2);
		TileData spawnTile3 = gc.tileInfo.GetTileData(spawnPos3);
		TileData spawnTile4 = gc.tileInfo.GetTileData(spawnPos4);
		if (spawnTile1.wallMaterial == WallType.Open) {
			spawnPos = spawnPos1;
		} else if (spawnTile2.wallMaterial == WallType.Open) {
			spawnPos = spawnPos2;
		} else if (spawnTile3.wallMaterial == WallType.Open) {
			spawnPos = spawnPos3;
		} else if (spawnTile4.wallMaterial == WallType.Open) {
			spawnPos = spawnPos4;
		}
		// Spawn type sets prefab and count: PoliceBox gives one Cop2, InstallMalware gives four
		// CopBot and MayorTrigger gives six CopBot. Any other type keeps an empty prefab name and
		// a count of 1.
		string spawnPrefabType = string.Empty;
		List<Agent> newEnforcers = new List<Agent>();
		int enforcerCount = 1;
		if (spawnType == "PoliceBox") {
			spawnPrefabType = "Cop2";
		} else if (spawnType == "InstallMalware") {
			spawnPrefabType = "CopBot";
			enforcerCount = 4;
		} else if (spawnType == "MayorTrigger") {
			spawnPrefabType = "CopBot";
			enforcerCount = 6;
		}
		for (int m = 0; m < enforcerCount; m++) {
			newEnforcers.Add(gc.spawnerMain.SpawnAgent(spawnPos, spawnedFromObject, spawnPrefabType, spawnType, causerAgent));
			string agentSecurityType = newEnforcers[m].oma.convertIntToSecurityType(newEnforcers[m].oma.securityType);
			// Overrides the security type of the robot variants, using oma's conversion from
			// string to int.
			if (spawnType == "InstallMalware") {
				newEnforcers[m].oma.securityType = newEnforcers[m].oma.convertSecurityTypeToInt("Laptop");
			} else if (spawnType == "MayorTrigger") {
				newEnforcers[m].oma.securityType = newEnforcers[m].oma.convertSecurityTypeToInt("MayorTrigger");
			}
		}
		bool policeBoxHack = false;
		// The cast to PoliceBox relies on objectName alone.
		if (spawnedFromObject.objectName == "PoliceBox") {
			PoliceBox currentPoliceBox = (PoliceBox)spawnedFromObject;
			policeBoxHack = currentPoliceBox.hackedParameters;
		}
		// Enforcers from a hacked police box each take ChangeHealth(-200f) and skip all goal,
		// relationship and weapon setup.
		if (policeBoxHack) {
			for (int n = 0; n < newEnforcers.Count; n++) {
				newEnforcers[n].statusEffects.ChangeHealth(-200f);
			}
		} else if (criminal != null) {
			for (int n = 0; n < newEnforcers.Count; n++) {
				newEnforcers[n].investigationTarget = criminal;
				if (n == 0) {
					newEnforcers[n].investigatePosition = criminal.tr.position;
					newEnforcers[n].SetDefaultGoal("Investigate");
					newEnforcers[n].investigation = 1;
				} else if (n == 1 && (alternatePos != Vector3.zero)) {
					newEnforcers[n].investigatePosition = alternatePos;
					newEnforcers[n].SetDefaultGoal("Investigate");
					newEnforcers[n].investigation = 1;
				} else {
					newEnforcers[n].investigatePosition = criminal.tr.position;
					newEnforcers[n].SetDefaultGoal("WanderFar");
				}
				// Hatred in both directions is set only for police box spawns.
				if (spawnType == "PoliceBox") {
					newEnforcers[n].relationships.SetRelHate(criminal, 5);
					criminal.relationships.SetRelHate(newEnforcers[n], 5);
				}
				// Robot enforcers are set to always stay active while wandering far.
				if ((spawnType == "InstallMalware") || (spawnType == "MayorTrigger")) {
					newEnforcers[n].alwaysActiveWanderFar = true;
					newEnforcers[n].agentActive = true;
				}
				newEnforcers[n].inventory.DontPlayPickupSounds(true);
				newEnforcers[n].inventory.AddRandWeapon();
				newEnforcers[n].inventory.DontPlayPickupSounds(false);
			}
		// Police assigned to players
		} else if ((causerAgent != null) && (spawnType != "MayorTrigger") && (causerAgent.isPlayer != 0)) {
			for (int n = 0; n < newEnforcers.Count; n++) {
				newEnforcers[n].relationships.StartCoroutine(newEnforcers[n].relationships.joinPartyDelay(causerAgent, "HireAsProtection"));
				newEnforcers[n].relationships.LeavePartyAfterSeconds(10f);
				newEnforcers[n].protectingAgent = causerAgent;
				causerAgent.hasProtector = true;
				newEnforcers[n].SetDefaultGoal("Investigate");
				newEnforcers[n].investigation = 5;
				newEnforcers[n].inventory.DontPlayPickupSounds(true);
				newEnforcers[n].inventory.AddRandWeapon();
				newEnforcers[n].inventory.DontPlayPickupSounds(false);
			}
		}
	}

	/// <summary>
	/// Applies the same security type override as SpawnEnforcer's loop, but one frame later.
	/// </summary>
	private IEnumerator SetSecurityType(Agent myAgent, string spawnType) {
		yield return null;
		string mySecurityType = myAgent.oma.convertIntToSecurityType(myAgent.oma.securityType);
		if (spawnType == "InstallMalware") {
			myAgent.oma.securityType = myAgent.oma.convertSecurityTypeToInt("Laptop");
		} else if (spawnType == "MayorTrigger") {
			myAgent.oma.securityType = myAgent.oma.convertSecurityTypeToInt("MayorTrigger");
		}
	}
	/// <summary>
	/// Spawns one butler bot a 0.64 step below the down elevator, registers it in gc.butlerBotList,
	/// gives it a weapon silently and flags its brain to activate on the next update.
	/// </summary>
	public void SpawnButlerBot() {
		Vector3 spawnPos = new Vector3(gc.elevatorDown.tr.position.x, gc.elevatorDown.tr.position.y - 0.64f, gc.elevatorDown.tr.position.z);
		Agent newButlerBot = SpawnAgent(spawnPos, null, "ButlerBot", "ButlerBot", null);
		gc.butlerBotList.Add(newButlerBot);
		newButlerBot.inventory.DontPlayPickupSounds(true);
		newButlerBot.inventory.AddRandWeapon();
		newButlerBot.inventory.DontPlayPickupSounds(false);
		newButlerBot.brainUpdate.activeNextUpdate = true;
	}
	//	SPAWN OBJECT
	public ObjectReal spawnObjectReal(Vector3 objectPos, PlayfieldObject objectSource, string objectType) {
		return spawnObjectReal(objectPos, objectSource, objectType, string.Empty);
	}
	/// <summary>
	/// Creates a map object of objectType at objectPos and resets its starting state. Pooling is
	/// chosen by gc.objectPools.
	/// </summary>
	public ObjectReal spawnObjectReal(Vector3 objectPos, PlayfieldObject objectSource, string objectType, string myDir) {
		// The z value passed in is dropped. The real depth is set further down.
		Vector3 newPos = new Vector3(objectPos.x, objectPos.y, 0f);
		GameObject newObject = null;
		if (gc.objectPools) {
			newObject = gc.poolsScene.SpawnObjectReal(objectType, gr.objectPrefabDic[objectType], newPos);
		} else {
			newObject = (GameObject)GameObject.Instantiate(gr.objectPrefabDic[objectType], newPos, Quaternion.Euler(0f, 0f, 0f));
		}
		ObjectReal newObjectReal = newObject.GetComponent<ObjectReal>();
		// The GameObject name includes the UID so that objects of the same type can be told apart.
		newObject.name = objectType + " (" + newObjectReal.UID + ")";
		newObjectReal.objectName = objectType;
		newObjectReal.startingChunk = 0;
		newObjectReal.startingPosition = newObjectReal.tr.position;
		newObjectReal.startingChunkReal = null;
		newObjectReal.hasStartingChunkReal = false;
		// Non-moving objects are marked static, and objects that block view go on layer 8.
		if (!newObjectReal.movingObject) {
			newObjectReal.gameObject.isStatic = true;
		}
		if (newObjectReal.blocksView) {
			newObjectReal.gameObject.layer = 8;
		}
		// A null or empty direction becomes "S".
		if ((myDir == string.Empty) || (myDir == null)) {
			newObjectReal.direction = "S";
		} else {
			newObjectReal.direction = myDir;
		}
		// The chunk comes from the tile at the original objectPos.
		TileData tileDataPos = gc.tileInfo.GetTileData(objectPos);
		newObjectReal.startingChunk = tileDataPos.chunkID;	// Tag object with the chunk it was spawned in
		
		// Depth is -2 + y/1000, so objects lower on screen sit nearer the camera. For example, y =
		// 5 gives z = -1.995 and y = -5 gives -2.005.
		Vector3 newObjectPos = new Vector3(newObjectReal.tr.position.x, newObjectReal.tr.position.y, -2f + (newObjectReal.tr.position.y * 100f / 100000f));
		newObjectReal.tr.position = newObjectPos;
		// Floor objects that are not on the shadow layer are drawn in the "Floors" sorting layer.
		if (newObjectReal.OnFloor) {
			if (!newObjectReal.onShadowLayer) {
				newObjectReal.spr.GetComponent<Renderer>().sortingLayerName = "Floors";
			}
			newObjectPos = new Vector3(newObjectReal.tr.position.x, newObjectReal.tr.position.y, -0.3f);
		}
		if (newObjectReal.tr.childCount != 0) {
			// The first child is nudged to a tiny negative local z so that it draws just in front
			// of its parent.
			newObjectReal.tr.GetChild(0).transform.localPosition = new Vector3(0f, 0f, -0.000001f);
		}
		gc.tileInfo.DirtyWalls(1.5f);
		// Original collider and hitbox sizes and offsets are saved before anything changes them.
		if (newObjectReal.objectCollider != null) {
			newObjectReal.startingBoxColliderSize = newObjectReal.objectCollider.size;
			newObjectReal.startingBoxColliderOffset = newObjectReal.objectCollider.offset;
		}
		if (newObjectReal.objectHitbox != null) {
			newObjectReal.startingSpriteBoxColliderSize = newObjectReal.objectHitbox.size;
			newObjectReal.startingSpriteBoxColliderOffset = newObjectReal.objectHitbox.offset;
		}
		newObjectReal.startingObjectSprite = newObjectReal.objectName;
		// Only the multiplayer server spawns objects on the network, and only objects that are not
		// simple. Pooled objects pass their NetworkIdentity's assetId.
		if ((gc.multiplayerMode) && (gc.serverPlayer) && (newObjectReal.simpleObject == false)) {
			if (gc.objectPools) {
				NetworkServer.Spawn(newObject, newObject.GetComponent<NetworkIdentity>().assetId);
			} else {
				NetworkServer.Spawn(newObject);
			}
			// Update clients to include new object
			if (gc.loadCompleteReally) {
				for (int i = 0; i < gc.playerAgentList.Count; i++) {
					// If agent isn't a local player, it can copy its serverside information
					if (gc.playerAgentList[i].localPlayer == false) {
						gc.playerAgentList[i].objectMultAgent.RefreshAll();
					}
				}
			}
		}
		return newObjectReal;
	}
	//	SPAWN BULLET
	public Bullet SpawnBullet(Vector3 bulletPos, bulletStatus bulletType, PlayfieldObject myPlayfieldObject) {
		// Forwards to the four-argument overload with -1 as its last argument.
		return SpawnBullet(bulletPos, bulletType, myPlayfieldObject, -1);
	}
}
