/*
 * Spawns and configures the gameplay markers that sit on playfield objects: Danger zones (type,
 * size, collider, timers, pathfinding penalty), pathing helper tiles, persistent and temporary
 * lights, plus a particle-effect overload. SpawnDanger either creates a new Danger parented to the
 * object or refreshes the one the object already holds, and records new dangers on the object
 * through its danger and hasDanger fields. Dangers that alter pathfinding are handed to
 * UpdateDangerAfterLoad, which waits for gc.loadComplete before applying their GraphUpdateScene.
 * Shared state lives on gc (loadComplete, dangerListNoCollider, lightRealsAmbientList,
 * lightingType, levelTheme) and on the pathingHelpers list. SpawnLightReal calls
 * SetLightRealDetails for objects named "LightObject" to register the light and pick its colour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class SpawnerMain : MonoBehaviour
{
	/// <summary>
	/// Returns the newly spawned Danger, or null when the object already holds a danger that is
	/// kept instead; in that case a Minor or ReallyMinor request may still refresh the existing
	/// danger's timer, size and type in place.
	/// </summary>
	public Danger SpawnDanger(PlayfieldObject playfieldObject, string dangerType, string dangerSize, Agent dangerTarget)
	{
		// Set when the object already has a danger of a different size than the requested Spooked
		// or AnnoyedAgent one, so a second danger is spawned. Example: the object holds a "Normal"
		// danger and "Spooked" is requested, so this becomes true and a new Spooked danger is
		// created.
		bool newDangerSize = false;

		if (playfieldObject.hasDanger)
		{
			// A repeated Spooked request on an object already holding a Spooked danger only adds
			// the new target to it; a target already listed changes nothing and no danger is
			// spawned.
			if (dangerSize == "Spooked" && playfieldObject.danger != null)
			{
				if (playfieldObject.danger.dangerSize == "Spooked" && !playfieldObject.danger.dangerTargets.Contains(dangerTarget))
				{
					playfieldObject.danger.dangerTargets.Add(dangerTarget);
				}
				else if (playfieldObject.danger.dangerSize != "Spooked")
				{
					newDangerSize = true;
				}
			}
			// Same merge rule as Spooked, applied to AnnoyedAgent dangers.
			if (dangerSize == "AnnoyedAgent" && playfieldObject.danger != null)
			{
				if (playfieldObject.danger.dangerSize == "AnnoyedAgent" && !playfieldObject.danger.dangerTargets.Contains(dangerTarget))
				{
					playfieldObject.danger.dangerTargets.Add(dangerTarget);
				}
				else if (playfieldObject.danger.dangerSize != "AnnoyedAgent")
				{
					newDangerSize = true;
				}
			}
			try
			{
				// An existing MajorMinor danger blocks any extra danger, even one flagged by the
				// Spooked or AnnoyedAgent checks above.
				if (playfieldObject.danger.dangerTypeCode == dangerStatus.MajorMinor)
					newDangerSize = false;				
			}
			catch
			{
				// Agent somehow has a danger that is dead for some reason, so reset this so it can make a new one
				playfieldObject.hasDanger = false;
			}
		}

		// When set, the danger is added to gc.dangerListNoCollider and its collider is usually
		// disabled.
		bool noCollider = false;
		// Set when a box-collider prefab is chosen for the size.
		bool usingBox = false;
		// Set only for Major dangers, which use the circle-collider prefab unless the size needs a
		// box.
		bool usingCircle = false;
		// Marks a TimeBomb item, whose collider stays enabled even though noCollider is set.
		bool usingItem = false;

		// Attaches the Danger to the target object, letting the spawned object be affected by danger AND have the all-important GraphUpdateScene (for Path Recalc checks)
		if (!playfieldObject.hasDanger || newDangerSize)
		{
			Vector3 dangerMarkerPos;
			dangerStatus newDangerStatus = dangerStatus.None;
			dangerSizeType newDangerSizeType = dangerSizeType.None;
			float dangerPosZ = 0;

			// Each type string sets the status code, the marker's z depth and the collider flag. A
			// string not listed leaves the status None, z at 0 and the collider flags unchanged;
			// "Stop" also keeps z at 0.
			if (dangerType == "Stop")
			{
				newDangerStatus = dangerStatus.Stop;
			}
			if (dangerType == "ReallyMinor")
			{
				newDangerStatus = dangerStatus.ReallyMinor;
				dangerPosZ = 0.1f;
				noCollider = true;
			}
			if (dangerType == "Minor")
			{
				newDangerStatus = dangerStatus.Minor;
				dangerPosZ = 0.1f;
				noCollider = true;
			}
			if (dangerType == "MajorMinor")
			{
				newDangerStatus = dangerStatus.MajorMinor;
				dangerPosZ = 0.1f;
				noCollider = true;
			}
			// Major uses the circle prefab; a TimeBomb item or a "BombFalling" object also sets
			// noCollider, but only the TimeBomb keeps its collider enabled later through
			// usingItem.
			if (dangerType == "Major")
			{
				newDangerStatus = dangerStatus.Major;
				dangerPosZ = 0.02f;
				usingCircle = true;
				if (playfieldObject.isItem)
				{
					if (playfieldObject.playfieldObjectItem.itemName == "TimeBomb")
					{
						noCollider = true;
						usingItem = true;
					}
				}
				else if (playfieldObject.objectName == "BombFalling")
					noCollider = true;
			}
			if (dangerType == "Gas")
			{
				newDangerStatus = dangerStatus.Gas;
				dangerPosZ = 0.02f;
				noCollider = true;
			}
			if (dangerType == "BadMusic1")
			{
				newDangerStatus = dangerStatus.BadMusic1;
				dangerPosZ = 0.02f;
				noCollider = true;
			}
			if (dangerType == "BadMusic2")
			{
				newDangerStatus = dangerStatus.BadMusic2;
				dangerPosZ = 0.02f;
				noCollider = true;
			}
			if (dangerType == "Fire")
			{
				newDangerStatus = dangerStatus.Fire;
				dangerPosZ = 0.02f;
				noCollider = true;
			}
			if (dangerType == "Prison")
			{
				newDangerStatus = dangerStatus.Prison;
				dangerPosZ = 0.06f;
				noCollider = true;
			}
			if (dangerType == "Targeted")
			{

				newDangerStatus = dangerStatus.Targeted;
				dangerPosZ = 0.06f;
				noCollider = true;
			}
			if (dangerType == "Hole")
			{
				newDangerStatus = dangerStatus.Hole;
				dangerPosZ = 0.06f;
			}
			if (dangerType == "Water")
			{
				newDangerStatus = dangerStatus.Water;
				dangerPosZ = 0.06f;
				noCollider = true;
			}
			if (dangerType == "ConveyorBelt")
			{
				newDangerStatus = dangerStatus.ConveyorBelt;
				dangerPosZ = 0.06f;
			}
			if (dangerType == "Tracks")
			{
				newDangerStatus = dangerStatus.Tracks;
				dangerPosZ = 0.06f;
			}
			if (dangerType == "FireSpewer")
			{
				newDangerStatus = dangerStatus.FireSpewer;
				dangerPosZ = 0.06f;
			}
			if (dangerType == "SawBlade")
			{
				newDangerStatus = dangerStatus.SawBlade;
				dangerPosZ = 0.06f;
			}

			// Maps the size string to its enum; "TrackSize" has no entry here, so it stays None
			// even though it still selects the box prefab and is sized below.
			if (dangerSize == "None")
				newDangerSizeType = dangerSizeType.None;
			if (dangerSize == "Normal")
				newDangerSizeType = dangerSizeType.Normal;
			if (dangerSize == "Medium")
				newDangerSizeType = dangerSizeType.Medium;
			if (dangerSize == "Large")
				newDangerSizeType = dangerSizeType.Large;
			if (dangerSize == "Huge")
				newDangerSizeType = dangerSizeType.Huge;
			if (dangerSize == "Spooked")
				newDangerSizeType = dangerSizeType.Spooked;
			if (dangerSize == "AnnoyedAgent")
				newDangerSizeType = dangerSizeType.AnnoyedAgent;
			if (dangerSize == "ChunkSize")
				newDangerSizeType = dangerSizeType.ChunkSize;
			if (dangerSize == "ChunkSizePlus")
				newDangerSizeType = dangerSizeType.ChunkSizePlus;
			if (dangerSize == "HoleSize")
				newDangerSizeType = dangerSizeType.HoleSize;
			if (dangerSize == "ConveyorBeltSize")
				newDangerSizeType = dangerSizeType.ConveyorBeltSize;
			if (dangerSize == "Varied")
				newDangerSizeType = dangerSizeType.Varied;

			// The marker takes the object's x and y and the type-specific z chosen above.
			dangerMarkerPos = new Vector3(playfieldObject.tr.position.x, playfieldObject.tr.position.y, dangerPosZ);


			Danger dangerPrefabItem = dangerPrefab;
			// These sizes are sized as rectangles in the switch below, so they need the
			// box-collider prefab; this check runs before the circle check, so a box size
			// overrides usingCircle for prefab choice.
			if (dangerSize == "AnnoyedAgent" || dangerSize == "ChunkSize" || dangerSize == "ChunkSizePlus" || dangerSize == "HoleSize" || dangerSize == "ConveyorBeltSize" || dangerSize == "TrackSize" || dangerSize == "Varied")
			{
				dangerPrefabItem = dangerBoxColliderPrefab;
				usingBox = true;
			}
			else if (usingCircle)
				dangerPrefabItem = dangerCircleColliderPrefab;


			Danger newDanger = dangerPrefabItem.Spawn(dangerMarkerPos);
			// Prison dangers are parented to the scene object named "Dangers", found by name on
			// each call, so they do not move with the prison object; every other danger follows
			// its object.
			if (dangerType == "Prison")
				newDanger.tr.SetParent(GameObject.Find("Dangers").transform);
			else
				newDanger.tr.SetParent(playfieldObject.tr);
			newDanger.usingBox = usingBox;
			newDanger.usingCircle = usingCircle;
			newDanger.DoEnable();
			newDanger.playfieldObject = playfieldObject;
			newDanger.dangerType = dangerType;
			newDanger.dangerTypeCode = newDangerStatus;
			newDanger.dangerSize = dangerSize;
			newDanger.dangerSizeCode = newDangerSizeType;
			newDanger.startingChunk = playfieldObject.startingChunk;

			// The object keeps pointing at an existing Spooked, AnnoyedAgent or MajorMinor danger;
			// in that case the new danger is still configured and returned but is not stored on
			// the object.
			if (playfieldObject.danger != null)
			{
				if (playfieldObject.danger.dangerSize != "Spooked" && playfieldObject.danger.dangerSize != "AnnoyedAgent" && playfieldObject.danger.dangerType != "MajorMinor")
				{
					playfieldObject.danger = newDanger;
					playfieldObject.hasDanger = true;
				}
			}
			else
			{
				playfieldObject.danger = newDanger;
				playfieldObject.hasDanger = true;
			}

			// For objects tagged "Agent" this value is overwritten just below by the object
			// itself.
			newDanger.agent = FindSourceAgent(playfieldObject);

			if (playfieldObject.hazardType == "NoFlee")
                newDanger.noFlee = true;

			if (playfieldObject.CompareTag("Agent"))
			{
				newDanger.agent = (Agent)(playfieldObject);

			}
			else if (playfieldObject.CompareTag("ObjectReal"))
			{
				newDanger.objectReal = (ObjectReal)(playfieldObject);
			}
			else if (playfieldObject.CompareTag("Item"))
			{
				newDanger.item = (Item)(playfieldObject);
			}

			// Example: a Minor danger on the default prefab only joins the no-collider list; a
			// BombFalling Major (circle, no item) gets its collider disabled; a TimeBomb Major
			// keeps it enabled and still joins the list.
			if (noCollider)
			{
				if ((usingBox || usingCircle) && !usingItem)
					newDanger.GetComponent<Collider2D>().enabled = false;
				else if (usingItem)
					newDanger.GetComponent<Collider2D>().enabled = true;

				gc.dangerListNoCollider.Add(newDanger);
			}
			else if ((usingBox || usingCircle))
				newDanger.GetComponent<Collider2D>().enabled = true;


			// Circle sizes store a radius and copy it to the CircleCollider2D only when that
			// collider stays active; box sizes set the BoxCollider2D size and cache half extents,
			// which must be recomputed whenever the size changes.
			switch (dangerSize)
			{
				case "Normal":
					newDanger.dangerRadius = 0.76f;
					if (noCollider == false || usingItem)
						newDanger.GetComponent<CircleCollider2D>().radius = newDanger.dangerRadius;                   
					break;
				case "Medium":
					newDanger.dangerRadius = 1f;
					if (noCollider == false || usingItem)
						newDanger.GetComponent<CircleCollider2D>().radius = newDanger.dangerRadius;                
					break;
				case "Large":
					newDanger.dangerRadius = 1.6f;

					if (noCollider == false || usingItem)
						newDanger.GetComponent<CircleCollider2D>().radius = newDanger.dangerRadius;                    break;
				case "Huge":
					newDanger.dangerRadius = 6f;
					if (noCollider == false || usingItem)
						newDanger.GetComponent<CircleCollider2D>().radius = newDanger.dangerRadius;                 
					break;

				// Default circle collider Dangers are usually triggered by default and always stationary, so radius doesn't change for them later
				case "Spooked":
					newDanger.dangerRadius = 10.24f;
					if (noCollider == false || usingItem)
						newDanger.GetComponent<CircleCollider2D>().radius = newDanger.dangerRadius;                  
					break;
				case "AnnoyedAgent":
				{
					// Chunk shape picks the box: shapes below 5 give a 10.24 square, shape 5 gives
					// 10.24 by 20.48 upright (chunkRotate 0) or 20.48 by 10.24 turned (chunkRotate
					// 1), and shape 6 gives a 20.48 square. Any other combination leaves the
					// prefab's size. Unlike ChunkSize, the danger is also moved to the chunk's
					// position.
					if (playfieldObject.startingChunkReal.shape < 5)
						newDanger.GetComponent<BoxCollider2D>().size = new Vector2(10.24f, 10.24f);
					else if (playfieldObject.startingChunkReal.shape == 5 && playfieldObject.startingChunkReal.chunkRotate == 0)
						newDanger.GetComponent<BoxCollider2D>().size = new Vector2(10.24f, 20.48f);
					else if (playfieldObject.startingChunkReal.shape == 5 && playfieldObject.startingChunkReal.chunkRotate == 1)
						newDanger.GetComponent<BoxCollider2D>().size = new Vector2(20.48f, 10.24f);
					else if (playfieldObject.startingChunkReal.shape == 6)
						newDanger.GetComponent<BoxCollider2D>().size = new Vector2(20.48f, 20.48f);
									
					newDanger.tr.position = playfieldObject.startingChunkReal.transform.position;
					// Example: shape 5 with chunkRotate 0 gives halfWidth 5.12 and halfHeight
					// 10.24.
					newDanger.dangerHalfWidth = newDanger.GetComponent<BoxCollider2D>().size.x/2;
					newDanger.dangerHalfHeight = newDanger.GetComponent<BoxCollider2D>().size.y/2;
					break;
				}
				case "ChunkSize":
				{
					// Same shape rules as AnnoyedAgent but the danger stays at the object's
					// position.
					if (playfieldObject.startingChunkReal.shape < 5)
						newDanger.GetComponent<BoxCollider2D>().size = new Vector2(10.24f, 10.24f);
					else if (playfieldObject.startingChunkReal.shape == 5 && playfieldObject.startingChunkReal.chunkRotate == 0)
						newDanger.GetComponent<BoxCollider2D>().size = new Vector2(10.24f, 20.48f);
					else if (playfieldObject.startingChunkReal.shape == 5 && playfieldObject.startingChunkReal.chunkRotate == 1)
						newDanger.GetComponent<BoxCollider2D>().size = new Vector2(20.48f, 10.24f);
					else if (playfieldObject.startingChunkReal.shape == 6)
						newDanger.GetComponent<BoxCollider2D>().size = new Vector2(20.48f, 20.48f);

					newDanger.dangerHalfWidth = newDanger.GetComponent<BoxCollider2D>().size.x / 2;
					newDanger.dangerHalfHeight = newDanger.GetComponent<BoxCollider2D>().size.y / 2;
					break;
				}
				case "ChunkSizePlus":
				{
					// Each chunk dimension grows by 10, so a single chunk yields 20.24 square,
					// with half extents of 10.12.
					if (playfieldObject.startingChunkReal.shape < 5)
						newDanger.GetComponent<BoxCollider2D>().size = new Vector2(20.24f, 20.24f);
					else if (playfieldObject.startingChunkReal.shape == 5 && playfieldObject.startingChunkReal.chunkRotate == 0)
						newDanger.GetComponent<BoxCollider2D>().size = new Vector2(20.24f, 30.48f);
					else if (playfieldObject.startingChunkReal.shape == 5 && playfieldObject.startingChunkReal.chunkRotate == 1)
						newDanger.GetComponent<BoxCollider2D>().size = new Vector2(30.48f, 20.24f);
					else if (playfieldObject.startingChunkReal.shape == 6)
						newDanger.GetComponent<BoxCollider2D>().size = new Vector2(30.48f, 30.48f);

					newDanger.dangerHalfWidth = newDanger.GetComponent<BoxCollider2D>().size.x / 2;
					newDanger.dangerHalfHeight = newDanger.GetComponent<BoxCollider2D>().size.y / 2;
					break;
				}
				case "HoleSize":
					// Pads the object's own BoxCollider2D by 1.28 on each axis; example: a 2.56 by
					// 2.56 hole gives a 3.84 square and half extents of 1.92.
					newDanger.GetComponent<BoxCollider2D>().size = new Vector2(playfieldObject.GetComponent<BoxCollider2D>().size.x + 1.28f, playfieldObject.GetComponent<BoxCollider2D>().size.y + 1.28f);
					newDanger.dangerHalfWidth = newDanger.GetComponent<BoxCollider2D>().size.x / 2;
					newDanger.dangerHalfHeight = newDanger.GetComponent<BoxCollider2D>().size.y / 2;
					break;
				case "ConveyorBeltSize":
				{
					// The cast throws if this size is used on anything other than a ConveyorBelt;
					// the danger copies the belt's no-walk zone size and position.
					ConveyorBelt myBelt = (ConveyorBelt)playfieldObject;

					newDanger.GetComponent<BoxCollider2D>().size = new Vector2(myBelt.noWalkZone.size.x, myBelt.noWalkZone.size.y);
					newDanger.transform.position = myBelt.noWalkZone.transform.position;
					newDanger.dangerHalfWidth = newDanger.GetComponent<BoxCollider2D>().size.x / 2;
					newDanger.dangerHalfHeight = newDanger.GetComponent<BoxCollider2D>().size.y / 2;
					break;
				}
				case "TrackSize":
					// A strip as wide as the whole level and 1.28 tall, centred horizontally at
					// the object's y. Example: levelSizePixels 100 puts it at x 50 with halfWidth
					// 50 and halfHeight 0.64.
					newDanger.GetComponent<BoxCollider2D>().size = new Vector2(gc.loadLevel.levelSizePixels, 1.28f);
					newDanger.tr.position = new Vector2((gc.loadLevel.levelSizePixels / 2f), playfieldObject.tr.position.y);
					newDanger.dangerHalfWidth = newDanger.GetComponent<BoxCollider2D>().size.x / 2;
					newDanger.dangerHalfHeight = newDanger.GetComponent<BoxCollider2D>().size.y / 2;
					break;
				case "Varied":
					// Uses the object's local scale as the box size.
					newDanger.GetComponent<BoxCollider2D>().size = new Vector2(playfieldObject.tr.localScale.x, playfieldObject.tr.localScale.y);
					newDanger.dangerHalfWidth = newDanger.GetComponent<BoxCollider2D>().size.x / 2;
					newDanger.dangerHalfHeight = newDanger.GetComponent<BoxCollider2D>().size.y / 2;
					break;
				default:
					break; 				
			}

			// Special timers assigned where needed

			newDanger.curPosition = newDanger.tr.position;			

			// Timers and hate are per type; types that change the pathfinding graph queue
			// UpdateDangerAfterLoad so the graph is updated only after the level finishes loading.
			switch (dangerType)
			{


				case "ReallyMinor":
					newDanger.timer = 3f;
					break;
				case "Minor":
					newDanger.timer = 7f;
					break;
				case "MajorMinor":
					break;
				// Non-item Major dangers keep hate 5 and update the graph; a TimeBomb drops hate
				// to 0, and no item-borne Major danger starts a graph update.
				case "Major":
					newDanger.dangerHate = 5;
					if (newDanger.item == null)
						StartCoroutine(UpdateDangerAfterLoad(newDanger));
					else if (newDanger.item.itemName == "TimeBomb")
						newDanger.dangerHate = 0;
					break;
				case "Gas":
					newDanger.dangerHate = 5;
					StartCoroutine(UpdateDangerAfterLoad(newDanger));
					break;
				case "BadMusic1":
					newDanger.dangerHate = 5;
					StartCoroutine(UpdateDangerAfterLoad(newDanger));
					break;
				case "BadMusic2":
					newDanger.dangerHate = 5;
					StartCoroutine(UpdateDangerAfterLoad(newDanger));
					break;
				case "Fire":
					newDanger.dangerHate = 5;
					StartCoroutine(UpdateDangerAfterLoad(newDanger));
					break;
				case "Prison":
					newDanger.timer = 15f;
					// The cast requires Prison dangers to be spawned on an ObjectReal.
					ObjectReal prisonsObject = (ObjectReal)playfieldObject;
					newDanger.prison = prisonsObject.prisonObject;
					break;
				case "Targeted":
					// Targeted defaults to 15 seconds; Spooked uses 2, or 60 when the object's
					// agent is a ghost; AnnoyedAgent uses 10. The target line after the else-if
					// runs for every Targeted danger whatever its size.
					newDanger.timer = 15f;
					if (dangerSize == "Spooked")
					{
						int ghostTimer = 2;
						if (playfieldObject.playfieldObjectAgent != null)
						{
							if (playfieldObject.playfieldObjectAgent.ghost)
								ghostTimer = 60;
						}
						newDanger.timer = ghostTimer;
					}
					else if (dangerSize == "AnnoyedAgent")
					newDanger.timer = 10f;
					newDanger.dangerTargets.Add(dangerTarget);
					break;
				case "Hole":
					// Hole, Water and ConveyorBelt add a 100000 penalty, Tracks 2000, and
					// FireSpewer and SawBlade 0; the values take effect when the coroutine applies
					// the GraphUpdateScene.
					newDanger.GetComponent<Pathfinding.GraphUpdateScene>().penaltyDelta = 100000;
					StartCoroutine(UpdateDangerAfterLoad(newDanger));
					break;
				case "Water":
					newDanger.GetComponent<Pathfinding.GraphUpdateScene>().penaltyDelta = 100000;
					StartCoroutine(UpdateDangerAfterLoad(newDanger));
					break;
				case "ConveyorBelt":
					newDanger.GetComponent<Pathfinding.GraphUpdateScene>().penaltyDelta = 100000;
					StartCoroutine(UpdateDangerAfterLoad(newDanger));
					break;
				case "FireSpewer":
					newDanger.GetComponent<Pathfinding.GraphUpdateScene>().penaltyDelta = 0;
					StartCoroutine(UpdateDangerAfterLoad(newDanger));
					break;
				case "SawBlade":
					newDanger.GetComponent<Pathfinding.GraphUpdateScene>().penaltyDelta = 0;
					StartCoroutine(UpdateDangerAfterLoad(newDanger));
					break;
				case "Tracks":
					newDanger.GetComponent<Pathfinding.GraphUpdateScene>().penaltyDelta = 2000;
					StartCoroutine(UpdateDangerAfterLoad(newDanger));
					break;
				default:
					break;
			}

			// Logs only during loading; the danger is returned either way.
			if (gc.loadComplete == false && newDanger == null)
			{				
				Debug.LogError("Returning Null Danger 1: " + playfieldObject + " - " + playfieldObject.hasDanger + " - " + playfieldObject.danger);
			}

			return newDanger;
		}
		else
			// If a new Danger has been attempted to hang on an Agent, but the Agent already has one of a higher severity, it is swapped out
		if ((playfieldObject.danger.dangerSizeCode != dangerSizeType.Spooked && playfieldObject.danger.dangerSizeCode != dangerSizeType.AnnoyedAgent && playfieldObject.danger.dangerTypeCode != dangerStatus.MajorMinor))
		{ 
			// Only Minor and ReallyMinor requests touch the kept danger; other types fall through
			// to return null with no change.
			if (dangerType == "Minor" || dangerType == "ReallyMinor")
			{
				
				// Minor always resets the timer to 7; ReallyMinor only raises it to at least 3.
				// Example: 1.5 becomes 3, while 5 stays 5.
				if (dangerType == "Minor")
					playfieldObject.danger.timer = 7f;
				else if (dangerType == "ReallyMinor" && playfieldObject.danger.timer < 3f)
					playfieldObject.danger.timer = 3f;
				
				// The size is only ever upgraded to Huge, setting the radius and any circle
				// collider to 6.
				if (dangerSize != playfieldObject.danger.dangerSize && dangerSize == "Huge")
				{
					playfieldObject.danger.dangerRadius = 6f;
					CircleCollider2D mc = playfieldObject.danger.GetComponent<CircleCollider2D>();
					if (mc != null)
						mc.radius = 6f;
					playfieldObject.danger.dangerSize = "Huge";
					playfieldObject.danger.dangerSizeCode = dangerSizeType.Huge;
				}

				// A ReallyMinor danger hit by a Minor request is promoted to Minor; the reverse
				// never happens.
				if (dangerType != playfieldObject.danger.dangerType && dangerType == "Minor")
				{
					playfieldObject.danger.dangerType = "Minor";
					playfieldObject.danger.dangerTypeCode = dangerStatus.Minor;
				}

				Collider2D mmc = playfieldObject.danger.GetComponent<Collider2D>();
				if (mmc != null)
				{
					mmc.enabled = false;
				}

				// The Contains check keeps the danger from being listed twice after repeated
				// refreshes.
				if (gc.dangerListNoCollider.Contains(playfieldObject.danger) == false)
					gc.dangerListNoCollider.Add(playfieldObject.danger);
			}
			
			
			if (gc.loadComplete == false)
			{				
				Debug.LogError("Returning Null Danger 2: " + playfieldObject + " - " + playfieldObject.hasDanger + " - " + playfieldObject.danger);
			}

			return null;
		}

		// Reached when the existing danger is Spooked, AnnoyedAgent or MajorMinor and no new one
		// was needed; nothing is changed.
		if (gc.loadComplete == false)
		{
			Debug.LogError("Returning Null Danger 3: " + playfieldObject + " - " + playfieldObject.hasDanger + " - " + playfieldObject.danger);
		}

		return null;

	}


	/// <summary>
	/// Waits every frame until gc.loadComplete, then one more frame, then applies the danger's
	/// GraphUpdateScene if the danger and component still exist, so the pathfinding graph reflects
	/// the danger only once the level is built.
	/// </summary>
	public IEnumerator UpdateDangerAfterLoad(Danger danger)
	{
		while (gc.loadComplete == false)
			yield return null;

		yield return null; // Hopefully wait another frame for objects to fully be created

		if (danger != null)
		{
			Pathfinding.GraphUpdateScene myUpdateScene = danger.GetComponent<Pathfinding.GraphUpdateScene>();
			if (myUpdateScene != null)
				myUpdateScene.Apply();
		}
	}
				    

	public void SpawnPathingHelperTile(Vector3 spawnPosition)
	{
		// Spawns a 1x1 tile that creates holes in flow grid for easier pathing (in a narrow space)
		// No visual needed but using a tile prefab with a GUS as the easiest way to do this

		GameObject newPathingHelperTile = Instantiate(pathingHelperTilePrefab, spawnPosition, Quaternion.Euler(0, 0, 0), gc.dangersNest.transform);
		// Helper tiles are batched: nothing is applied until 50 are queued, then all queued tiles
		// apply their graph updates at once and the list is emptied. The tiles themselves stay in
		// the scene.
		pathingHelpers.Add(newPathingHelperTile);

		if (pathingHelpers.Count >= 50)
		{
			for (int i = 0; i < pathingHelpers.Count; i++)
			{
				pathingHelpers[i].GetComponent<Pathfinding.GraphUpdateScene>().Apply();
			}
			pathingHelpers.Clear();
		}
	}

	/// <summary>
	/// Creates a persistent light at z -0.5, parents it to the given object and links it back
	/// through playfieldObject.lightReal; lightRange is stored last for all lights, with or without
	/// an object.
	/// </summary>
	public LightReal SpawnLightReal(Vector3 lightPos, PlayfieldObject playfieldObject, int lightRange)
	{
		Vector3 lightRealPos = new Vector3(lightPos.x, lightPos.y, -0.5f);
        GameObject chosenLightPrefab;
        if (playfieldObject != null)
        {
            // Objects named "LightObject" use the second prefab; every other case, including a
            // null object, uses the first.
            if (playfieldObject.objectName == "LightObject")
                chosenLightPrefab = lightReal2Prefab;
            else
                chosenLightPrefab = lightRealPrefab;
        }
        else
        {
            chosenLightPrefab = lightRealPrefab;
        }

        GameObject lightRealInstance = Instantiate(chosenLightPrefab, lightRealPos, Quaternion.Euler(0, 0, 0));
		LightReal lightReal = lightRealInstance.GetComponent<LightReal>();
		if (playfieldObject != null)
		{
            // Agent lights go on the child named "AgentSprite" under the agent's first child, so
            // the agent hierarchy must contain it.
            if (playfieldObject.playfieldObjectType == "Agent")
                lightReal.tr.SetParent(playfieldObject.tr.GetChild(0).transform.Find("AgentSprite").transform);
            else
                lightReal.tr.SetParent(playfieldObject.tr);
        }

		if (playfieldObject != null)
		{
			playfieldObject.lightReal = lightReal;

			// The cast requires an object named "LightObject" to be a LightObject; its stored size
			// and colour name are passed on to SetLightRealDetails.
			if (playfieldObject.objectName == "LightObject")
			{
				LightObject myLight = (LightObject)playfieldObject;
				SetLightRealDetails(lightReal, myLight.gameObject, myLight.startingChunk, myLight.startingChunkReal, myLight.lightSize, myLight.lightSizeMedX, myLight.lightSizeMedY, myLight.lightColor);
			}

			// A non-zero lightAlpha replaces the light colour with white at that alpha; zero keeps
			// the prefab colour.
			if (playfieldObject.lightAlpha != 0)
			{
				lightReal.fancyLight.Color = new Color32(255, 255, 255, (byte)playfieldObject.lightAlpha);
			} 
		}

		lightReal.lightRange = lightRange;

		return lightReal;
	}

	/// <summary>
	/// Returns null without spawning anything when gc.lightingType is "None"; otherwise spawns a
	/// temporary light at z -0.5.
	/// </summary>
	public LightTemp SpawnLightTemp(Vector3 lightPos, PlayfieldObject playfieldObject, string lightType)
	{
		if (gc.lightingType != "None")
		{
			Vector3 lightTempPos = new Vector3(lightPos.x, lightPos.y, -0.5f);

			LightTemp lightTemp;

			// Explosion, GunFlash, Lamp, Fire and any type containing "Bullet" use the second
			// prefab.
			if (lightType == "Explosion" || lightType.Contains("Bullet") || lightType == "GunFlash" || lightType == "Lamp" || lightType == "Fire")
			{
				lightTemp = lightTemp2Prefab.Spawn<LightTemp>(lightTempPos);
			}
			else
			{
				lightTemp = lightTempPrefab.Spawn<LightTemp>(lightTempPos);
			}

			lightTemp.FakeSetActive();
            lightTemp.lightType = lightType;

			if (playfieldObject != null)
			{
				// Item lights attach to the "RealImage" child of "ItemImage", so the item must
				// have that hierarchy; lights with no object go under lightTransform.
				if (lightType == "Item")
				{
                    lightTemp.tr.SetParent(playfieldObject.tr.Find("ItemImage").transform.Find("RealImage").transform);
                }
                else
                {
                    lightTemp.tr.SetParent(playfieldObject.tr);
                }

                playfieldObject.lightTemp = lightTemp;
			}
			else
			{
				lightTemp.tr.parent = lightTransform;
			}

            lightTemp.SetupLight(); // This is here since it's quite possible the node originally checked to setup the light is no longer active (causes tons of errors)

            return lightTemp;		
		}
		return null;
	}

	/// <summary>
	/// Names the instance as the colour name plus the light's ID in parentheses, registers the
	/// light in gc.lightRealsAmbientList and caches its position in all cases; size and colour are
	/// set only under "Full" or "Med" lighting.
	/// </summary>
	public void SetLightRealDetails(LightReal lightReal, GameObject lightRealInstance, int startingChunk, Chunk myChunk, int lightSize, int lightSizeMedX, int lightSizeMedY, string lightRealName)
	{
		lightRealInstance.name = lightRealName + " (" + lightReal.lightRealID + ")";

		lightReal.startingChunk = startingChunk;
		lightReal.startingChunkReal = myChunk;
		gc.lightRealsAmbientList.Add(lightReal);

		lightReal.curPosition = lightReal.transform.position;
        lightReal.curPosX = lightReal.curPosition.x;
        lightReal.curPosY = lightReal.curPosition.y;

		if (gc.lightingType == "Full" || gc.lightingType == "Med")
		{
			Light2D.LightSprite realLightSprite = lightReal.GetComponentInChildren<Light2D.LightSprite>();

			// A size of 0 falls back to 2.
			if (lightSize == 0)
				lightSize = 2;

			lightReal.lightSize = lightSize;
			lightReal.lightSizeMedX = lightSizeMedX;
			lightReal.lightSizeMedY = lightSizeMedY;

			// Picks the colour by name; a name not listed leaves lightReal2Color unchanged.
			// Several names share whiteColor or mallColor.
			switch (lightRealName)
			{

				case "DefaultLight":
					lightReal.lightReal2Color = defaultColor;
					break;
				case "RedLight":
					lightReal.lightReal2Color = redColor;
					break;
				case "WhiteLight":
					lightReal.lightReal2Color = whiteColor;
					break;
				case "PinkLight":
					lightReal.lightReal2Color = pinkColor;
					break;
				case "PinkWhiteLight":
					lightReal.lightReal2Color = pinkWhiteColor;
					break;
				case "BlueLight":
					lightReal.lightReal2Color = blueColor;
					break;
				case "PurpleLight":
					lightReal.lightReal2Color = purpleColor;
					break;
				case "CyanLight":
					lightReal.lightReal2Color = cyanColor;
					break;
				case "GreenLight":
					lightReal.lightReal2Color = greenColor;
					break;
				case "CyanGreenLight":
					lightReal.lightReal2Color = cyanGreenColor;
					break;
				case "LabLight":
					lightReal.lightReal2Color = labColor;
					break;
				case "HomeLight":
					// Level themes 4 and 5 pick their own home colours; other themes use
					// homeColor.
					if (gc.levelTheme == 4)
						lightReal.lightReal2Color = homeColorUptown;
					else if (gc.levelTheme == 5)
						lightReal.lightReal2Color = homeColorMayorVillage;
					else
						lightReal.lightReal2Color = homeColor;
					break;
				case "KitchenLight":
					lightReal.lightReal2Color = whiteColor;
					break;
				case "OfficeLight":
					lightReal.lightReal2Color = whiteColor;
					break;
				case "HospitalLight":
					if (gc.levelTheme == 5)
						lightReal.lightReal2Color = homeColorMayorVillage;
					else
						lightReal.lightReal2Color = whiteColor;
					break;
				case "BankLight":
					lightReal.lightReal2Color = whiteColor;
					break;
				case "GraveyardLight":
					lightReal.lightReal2Color = cyanColor;
					break;
				case "FarmLight":
					lightReal.lightReal2Color = homeColor;
                    // FarmLight also swaps the light's sprite for pointLightSpecial.
                    lightReal.fancyLight.Sprite = lightReal.pointLightSpecial;
					break;
				case "PoolLight":
					if (gc.levelTheme == 5)
						lightReal.lightReal2Color = poolColorLighter;
					else
						lightReal.lightReal2Color = poolColor;
					break;
				case "ZooLight":
					lightReal.lightReal2Color = zooColor;
					break;
				case "PrivateClubLight":
					lightReal.lightReal2Color = privateClubColor;
					break;
				case "LightBlueLight":
					if (gc.levelTheme == 5)
						lightReal.lightReal2Color = lightBlueColorMayorVillage;
					else
						lightReal.lightReal2Color = lightBlueColor;
					break;
				case "FireStationLight":
					lightReal.lightReal2Color = fireStationColor;
					break;
				case "ArenaRingLight":
					lightReal.lightReal2Color = arenaRingColor;
					break;
				case "LakeLight":
					lightReal.lightReal2Color = lakeColor;
					break;
				case "MallLight":
					lightReal.lightReal2Color = mallColor;
					break;
				case "TVStationLight":
					lightReal.lightReal2Color = mallColor;
					break;
				default:
					break;
			}
		}
	}

    /// <summary>
    /// Range code 0 sets range 5 and code 1 sets range 10; any other code leaves the current range.
    /// </summary>
    public void SetLightRange(Light myLight, int lightRange, bool fancyLight)
    {
        switch (lightRange)
        {
            case 0:// Default
                myLight.range = 5;
                break;
            case 1:
                myLight.range = 10;
                break;
            default:
                break;
        }
    }

    public GameObject SpawnParticleEffect(string effectType, Vector3 particleEffectPos, float angle = 0f)
    {
        // Forwards to the four-argument overload with null as the last argument.
        return SpawnParticleEffect(effectType, particleEffectPos, angle, null);
    }
}
