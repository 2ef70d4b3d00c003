/*
 * Holds the state-changing helpers for an agent, most of them keeping a reference field and its
 * matching has-flag in step. SetBrainActive registers or unregisters the agent in the shared gc
 * lists that drive AI, fixed updates and last-seen tracking. Several short coroutines set a flag
 * and clear it after a frame or a fixed delay. AgentOnCamera caches its result in onCamera, which
 * SetLightBrightness reads both for this agent and for nearby agents when it works out the light
 * alpha. Further helpers pick an indoor retreat position, build the A* traversable tag mask and
 * decide whether two agents may damage each other.
 */
using UnityEngine;
using Light2D;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using Pathfinding;


public partial class Agent : PlayfieldObject
{
	public void SetBrainActive(bool active)
	{
		// Activation needs go to be non-null, and the brain.active guard keeps the agent from
		// being added twice to the ID and agent lists.
		if (active)
		{
			if (!brain.active && go != null)
			{
				brain.active = true;
				gc.activeBrainAgentListIDs.Add(agentID);
				gc.activeBrainAgentList.Add(this);
				// Contains is checked here because deactivation can leave a dead agent in
				// agentFixedUpdateList.
				if (!gc.agentFixedUpdateList.Contains(this))
				{
					gc.agentFixedUpdateList.Add(this);
				}

				gc.lastSawAgentList.Add(this);
			}
		}
		else
		{
			if (brain.active)
			{
				brain.active = false;
				gc.activeBrainAgentListIDs.Remove(agentID);
				gc.activeBrainAgentList.Remove(this);

				// A dead agent keeps its fixed updates unless deadFiveSeconds or warZoneAgent is
				// set. Living agents are always removed.
				if (dead == false || deadFiveSeconds == true || warZoneAgent == true)
				{
					gc.agentFixedUpdateList.Remove(this);
				}

				// A dead agent that is neither teleporting nor in a hole stays in
				// lastSawAgentList. Any other agent is removed unless it is frozen.
				if (dead == true && teleporting == false && FellInHole() == false)
				{
					//Dead agents stay in the list unless teleporting or falling
				}
				else
				{
					if (!frozen)
					{
						gc.lastSawAgentList.Remove(this);
					}
				}

				// Line-of-sight flags are cleared so an inactive brain holds no stale sight of
				// anyone.
				List<Relationship> relList = relationships.RelList;
				for (int i = 0; i < relList.Count; i++) {
					Relationship relationship = relList[i];
					relationship.hasLOS = false;
					relationship.hasLOS360 = false;
				}
			}
		}
	}

	public void TattleOnAgent(Agent myAgent)
	{
		StartCoroutine(TattleOnAgent2(myAgent));
	}

	IEnumerator TattleOnAgent2(Agent myAgent)
	{
		// The agent stays in the list for at least 30 seconds, and for as long after that as
		// gc.lockdown stays true.
		tattledOnAgents.Add(myAgent);

		yield return new WaitForSeconds(30f);

		while (gc.lockdown)
		{
			yield return null;
		}
		tattledOnAgents.Remove(myAgent);

	}

	public void SetOpponent(Agent myOpponent = null)
	{
		// Calling with no argument clears the opponent and sets opponentID to -1. Setting an
		// opponent marks both agents as recently in combat.
		if (myOpponent == null)
		{
			hasOpponent = false;
			opponentID = -1;
		}
		else
		{
			hasOpponent = true;
			SetInCombatRecently();
			myOpponent.SetInCombatRecently();
			opponentID = myOpponent.agentID;
		}

		opponent = myOpponent;
	}

	public void SetPreviousOpponent(Agent myPreviousOpponent)
	{
		if (myPreviousOpponent == null)
		{
			hasPreviousOpponent = false;
		}
		else
		{
			hasPreviousOpponent = true;
		}

		previousOpponent = myPreviousOpponent;
	}

	public void SetEmployer(Agent myEmployer)
	{
		// A null employer always clears. A non-null employer is stored only if
		// relationships.CanJoinParty allows it; otherwise the current employer is left as it was.
		if (myEmployer == null)
		{
			hasEmployer = false;
			employer = null;
		}
		else if (relationships.CanJoinParty(myEmployer))
		{
			hasEmployer = true;
			employer = myEmployer;
		}
	}

	public void SetEmployerNullLate()
	{
		StartCoroutine(SetEmployerNullLate2());
	}

	IEnumerator SetEmployerNullLate2()
	{
		// Waits one frame before clearing the employer.
		yield return null;
		SetEmployer(null);
	}

	public void SetPreviousEmployer(Agent myPreviousEmployer)
	{
		if (myPreviousEmployer == null)
		{
			hasPreviousEmployer = false;
		}
		else
		{
			hasPreviousEmployer = true;
		}

		previousEmployer = myPreviousEmployer;
	}

	public void SetFormerEmployer(Agent myFormerEmployer)
	{
		if (myFormerEmployer == null)
		{
			hasFormerEmployer = false;
		}
		else
		{
			hasFormerEmployer = true;
		}

		formerEmployer = myFormerEmployer;
	}

	public void SetJustHitByAgent(Agent myJustHitByAgent)
	{
		// A null argument only clears the has-flag and leaves justHitByAgent as it was. Passing
		// gc.dummyAgent clears the flag but stores the dummy as the reference.
		if (myJustHitByAgent == null)
		{
			hasJustHitByAgent = false;
			myJustHitByAgent = gc.dummyAgent;
		}
		else
		{
			if (myJustHitByAgent == gc.dummyAgent)
			{
				hasJustHitByAgent = false;
			}
			else
			{
				hasJustHitByAgent = true;
			}
			justHitByAgent = myJustHitByAgent;
		}
	}



	public void SetArrestingAgent(Agent myArrestingAgent)
	{
		if (myArrestingAgent == null)
		{
			hasArrestingAgent = false;
		}
		else
		{
			hasArrestingAgent = true;
		}

		arrestingAgent = myArrestingAgent;
	}

	public void SetBitingAgent(Agent myBitingAgent)
	{
		if (myBitingAgent == null)
		{
			hasBitingAgent = false;
		}
		else
		{
			hasBitingAgent = true;
		}

		bitingAgent = myBitingAgent;
	}

	public void SetGettingArrestedByAgent(Agent myGettingArrestedByAgent)
	{
		// The melee container animator is enabled only while an arrest is in progress.
		if (myGettingArrestedByAgent == null)
		{
			hasGettingArrestedByAgent = false;
			melee.meleeContainerAnim.enabled = false;
		}
		else
		{
			hasGettingArrestedByAgent = true;
			melee.meleeContainerAnim.enabled = true;
		}

		gettingArrestedByAgent = myGettingArrestedByAgent;
	}

	public void SetGettingBitByAgent(Agent myGettingBitByAgent)
	{
		if (myGettingBitByAgent == null)
		{
			hasGettingBitByAgent = false;
		}
		else
		{
			hasGettingBitByAgent = true;
		}

		// This reference is stored on objectMult rather than on a field of the agent.
		objectMult.gettingBitByAgent = myGettingBitByAgent;
	}

	public void SetStealingFromAgent(Agent myStealingFromAgent)
	{
		if (myStealingFromAgent == null)
		{
			hasStealingFromAgent = false;
		}
		else
		{
			hasStealingFromAgent = true;
		}

		stealingFromAgent = myStealingFromAgent;
	}

	public void SetBitingTarget(Agent myBitingTarget)
	{
		if (myBitingTarget == null)
		{
			hasBitingTarget = false;
		}
		else
		{
			hasBitingTarget = true;
		}

		bitingTarget = myBitingTarget;
	}

	public void SetCannibalizingTarget(Agent myCannibalizingTarget)
	{
		if (myCannibalizingTarget == null)
		{
			hasCannibalizingTarget = false;
		}
		else
		{
			hasCannibalizingTarget = true;
		}

		cannibalizingTarget = myCannibalizingTarget;
	}

	public void SetGoGettingTarget(Item myGoGettingTarget)
	{
		if (myGoGettingTarget == null)
		{
			hasGoGettingTarget = false;
		}
		else
		{
			hasGoGettingTarget = true;
		}

		goGettingTarget = myGoGettingTarget;
	}

	public void SetFollowing(Agent myFollowing)
	{
		if (myFollowing == null)
		{
			// Unlike opponentID, "no one" is stored here as 0.
			hasFollowing = false;
			followingNum = 0;
		}
		else
		{
			hasFollowing = true;
			followingNum = myFollowing.agentID;
		}

		following = myFollowing;
	}

	public void SetTempRun(bool tempRun, float runTime)
	{
		// The timer coroutine starts only on a false-to-true change with a non-zero runTime. With
		// runTime 0, tempRun stays true until it is set false again.
		if (runTime != 0 && this.tempRun == false && tempRun == true)
		{
			StartCoroutine(SetTempRun2(runTime));
		}

		this.tempRun = tempRun;
	}

	IEnumerator SetTempRun2(float runTime)
	{
		yield return new WaitForSeconds(runTime);
		tempRun = false;
	}

	public bool AgentOnCamera()
	{
		// Players always count as on camera.
		if (isPlayer != 0)
		{
			onCamera = true;
			return true;
		}
		else if (gc.serverPlayer)
		{
			if (!brain.active && !oma._dead && !frozen && !wasPossessed2 && gc.serverPlayer && gc.loadCompleteReally && !gc.loadLevel.recentlyStartedLevel || objectAgent)
			{
				onCamera = false;
				return false;
			}
		}
		else
		{
			if (!brain.active && dead == false && !frozen && !wasPossessed2 && gc.serverPlayer && gc.loadCompleteReally && !gc.loadLevel.recentlyStartedLevel || objectAgent)
			{
				onCamera = false;
				return false;
			}
		}

		Vector2 vector2 = tr.position;
		Vector2 vector3 = gc.playerAgent.agentCamera.originalCamera.WorldToViewportPoint(vector2);

		// The viewport bounds are widened by 0.1 on each side. A point at x 1.05 counts as on
		// camera, and one at x 1.15 does not.
		if (vector3.x > -0.1f && vector3.x < 1.1f && vector3.y > -0.1f && vector3.y < 1.1f)
		{
			onCamera = true;
			return true;
		}

		// In co-op the second player's camera is also tested. In four-player mode the third camera
		// is tested too, and the fourth unless the session is three-player.
		if (gc.coopMode || gc.fourPlayerMode)
		{
			vector3 = gc.playerAgent2.agentCamera.originalCamera.WorldToViewportPoint(vector2);

			if (vector3.x > -0.1f && vector3.x < 1.1f && vector3.y > -0.1f && vector3.y < 1.1f)
			{
				onCamera = true;
				return true;
			}

			if (gc.fourPlayerMode)
			{
				vector3 = gc.playerAgent3.agentCamera.originalCamera.WorldToViewportPoint(vector2);

				if (vector3.x > -0.1f && vector3.x < 1.1f && vector3.y > -0.1f && vector3.y < 1.1f)
				{
					onCamera = true;
					return true;
				}

				if (gc.sessionDataBig.threePlayer == false)
				{
					vector3 = gc.playerAgent4.agentCamera.originalCamera.WorldToViewportPoint(vector2);

					if (vector3.x > -0.1f && vector3.x < 1.1f && vector3.y > -0.1f && vector3.y < 1.1f)
					{
						onCamera = true;
						return true;
					}
				}

			}
		}

		onCamera = false;
		return false;
	}

	public bool AgentOnCameraQuick(Agent playerAgent)
	{
		// The same early-out as AgentOnCamera, but without the load-state tests and without
		// writing onCamera.
		if (gc.serverPlayer)
		{
			if (!brain.active && !oma._dead && !frozen && !wasPossessed2 && gc.serverPlayer || objectAgent)
			{
				return false;
			}
		}
		else
		{
			if (!brain.active && dead == false && !frozen && !wasPossessed2 && gc.serverPlayer || objectAgent)
			{
				return false;
			}
		}

		Vector2 vector2 = tr.position;
		// Player 1's camera is the default. The switch swaps in the given player's own camera only
		// when its isPlayer is 2, 3 or 4.
		Vector2 vector3 = gc.playerAgent.agentCamera.originalCamera.WorldToViewportPoint(vector2);

		switch (playerAgent.isPlayer)
		{
			case 2:
				vector3 = playerAgent.agentCamera.originalCamera.WorldToViewportPoint(vector2);
				break;
			case 3:
				vector3 = playerAgent.agentCamera.originalCamera.WorldToViewportPoint(vector2);
				break;
			case 4:
				vector3 = playerAgent.agentCamera.originalCamera.WorldToViewportPoint(vector2);
				break;
		}

		if (vector3.x > -0.1f && vector3.x < 1.1f && vector3.y > -0.1f && vector3.y < 1.1f)
		{
			return true;
		}

		return false;
	}

	//For animation culling mode change optimization
	public void OnCameraFirstTime()
	{
		onCameraOnce = true;
		StartCoroutine(OnCameraFirstTime2());
	}

	IEnumerator OnCameraFirstTime2()
	{
		// The animators update even when off screen while the agent first appears. They go back to
		// full culling after two frames and once the level has loaded.
		agentHitboxScript.headAnim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
		agentHitboxScript.armsAnim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
		agentHitboxScript.legsAnim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
		agentHitboxScript.legsAnim.cullingMode = AnimatorCullingMode.AlwaysAnimate;

		objectSprite.MouseOrTargetExit(this);
		yield return null;
		yield return null;

		while (!gc.loadComplete)
		{
			yield return null;
		}

		agentHitboxScript.headAnim.cullingMode = AnimatorCullingMode.CullCompletely;
		agentHitboxScript.armsAnim.cullingMode = AnimatorCullingMode.CullCompletely;
		agentHitboxScript.legsAnim.cullingMode = AnimatorCullingMode.CullCompletely;
		agentHitboxScript.legsAnim.cullingMode = AnimatorCullingMode.CullCompletely;
	}

	//Light Alpha
	public void SetLightBrightness(bool isDead)
	{
		// Runs only for an active brain or a dead agent, never for a dummy, and only while
		// onCamera is set. dullness is the light's alpha byte and starts at 96.
		if (brain.active || isDead)
		{
			if (!isDummy)
			{
				if (onCamera)
				{
					int dullness = 96;
					Vector2 curPos = curPosLateUpdate;

					List<LightReal> ambientList = gc.lightRealsAmbientList;
					int ambientListCount = ambientList.Count;
					for (int i = 0; i < ambientListCount; i++)
					{
						LightReal lightReal = ambientList[i];
						// Only the first ambient light in the same chunk, inside a 12-unit box and
						// closer than 12 units, is used.
						if (lightReal.startingChunk == curTileData.chunkID && curPosX - 12f < lightReal.curPosX && curPosX + 12f > lightReal.curPosX && curPosY - 12f < lightReal.curPosY && curPosY + 12f > lightReal.curPosY)
						{
							float distanceFloat = Vector2.Distance(curPos, lightReal.curPosition);
							if (distanceFloat < 12f)
							{
								float brightCalc = 0f;
								if (lightReal.tr.localScale.x == 6)
								{
									// A light with x scale 6 saturates at a distance of 2.5; other
									// lights saturate at 4.8. Because dullness is still 96, the
									// next line leaves brightCalc unchanged. For example, scale 6
									// at distance 1 gives 40, and another light at distance 3
									// gives 60, so a closer light gives a lower alpha.
									brightCalc = Mathf.Clamp((distanceFloat / 2.5f) * 100f, 0f, 96f);
								}
								else
								{
									brightCalc = Mathf.Clamp((distanceFloat / 5f) * 100f, 0f, 96f);
								}

								brightCalc = Mathf.Clamp(dullness - Mathf.Abs(brightCalc - 96), 0, 96);
								dullness = (int)brightCalc;
								break;
							}
						}
					}

					int numAgents = 0;
					List<Agent> activeAgentBrainList = gc.activeBrainAgentList;
					int activeAgentBrainListCount = activeAgentBrainList.Count;
					for (int i = 0; i < activeAgentBrainListCount; i++)
						{
						Agent otherAgent = activeAgentBrainList[i];
						// Only the first other agent found that is visible, not an object agent,
						// on camera, inside a 3.2-unit box and closer than 2.56 units has an
						// effect.
						if (otherAgent.invisible == false && otherAgent.objectAgent == false && agentID != otherAgent.agentID && otherAgent.onCamera && curPosX - 3.2f < otherAgent.curPosX && curPosX + 3.2f > otherAgent.curPosX && curPosY - 3.2f < otherAgent.curPosY && curPosY + 3.2f > otherAgent.curPosY)
						{
							LightReal otherAgentLightReal = otherAgent.lightReal;
							float distance = Vector2.Distance(curPos, otherAgent.curPosLateUpdate);
							if (distance < 2.56f)
							{
								numAgents++;
								float num5 = 0f;
								num5 = Mathf.Clamp(distance / 2f * 100f, 0f, (float)dullness);
								// numAgents is always 1 here because of the break, so a nearby
								// agent lowers dullness by at most 6. For example, with dullness
								// 96 and a distance of 0.5, num5 is 25, which is then clamped to
								// 90.
								num5 = Mathf.Clamp((float)dullness - Mathf.Abs(num5 - (float)dullness), (float)dullness - ((float)numAgents * 6f), (float)dullness);
								dullness = (int)num5;
								break;
							}
						}
					}

					if (isPlayer != 0 && localPlayer)
					{
						// The RogueVision challenge is checked only once, after load completes,
						// and never counts in HomeBase.
						if (!checkedRogueVision && gc.loadComplete)
						{
							if (gc.challenges.Contains("RogueVision") && gc.levelType != "HomeBase")
							{
								hasRogueVision = true;
							}

							checkedRogueVision = true;
						}

						if (hasRogueVision)
						{
							// The alpha is dullness/255*0.75, kept between 0.175 and 0.25. A
							// dullness of 96 gives about 0.28, which becomes 0.25, and a dullness
							// of 40 gives about 0.12, which becomes 0.175.
							rogueLight.Color = new Color(rogueLight.Color.r, rogueLight.Color.g, rogueLight.Color.b, Mathf.Clamp(((float)dullness / 255f) * 0.75f, 0.175f, 0.25f));
						}
					}

					// The fancy light is written, and alphaChanged set, only when the alpha
					// actually changes.
					if (oldLightAlpha != dullness)
					{
						lightReal.fancyLight.alphaChanged = true;
						oldLightAlpha = dullness;
						Color32 col = lightReal.fancyLight.Color;
						lightReal.fancyLight.Color = new Color32(col.r, col.g, col.b, (byte)dullness);
					}
				}
			}
		}
	}

	public override void FinishedOperating()
	{
		//Things that occur only after the object has been operated
		base.FinishedOperating();
		agentInteractions.FinishedOperating(this);
	}

	//Agents who are not owned by the player might seek indoor shelter when outdoors instead of wandering outdoors aimlessly.
	public void RetreatIndoors()
	{
		// Zombified, ghost and inhuman agents never retreat.
		if (zombified || ghost || inhuman)
		{
			return;
		}

		// The original position is kept so the HedgeMaze test below can check whether the agent
		// started indoors.
		Vector3 origStartPos = startingPosition;
		bool staySameProperty = false;
		int oldChunkID = startingChunk;

		// FindSafeIndoorChunk returns Vector2.zero when nothing is found, so the search levels are
		// tried in order from 0 to 3. Level 0 is tried only for owned agents.
		if (ownerID != 0)
		{
			startingPosition = gc.tileInfo.FindSafeIndoorChunk(this, 0);
			if (startingPosition != Vector2.zero)
			{
				staySameProperty = true;
			}
		}

		if (staySameProperty == false)
		{
			//Owned Property, Employer-Owned Property, Safe empty property
			startingPosition = gc.tileInfo.FindSafeIndoorChunk(this, 1);

		}

		if (startingPosition == Vector2.zero)
		{
			//Owned or private property
			startingPosition = gc.tileInfo.FindSafeIndoorChunk(this, 2);
		}

		if (startingPosition == Vector2.zero)
		{
			//Most desperate retreat for any property
			startingPosition = gc.tileInfo.FindSafeIndoorChunk(this, 3);

			if (startingPosition != Vector2.zero)
			{
				// A match found only at the most desperate level sets retreatedDesperate, which
				// SetTraversable later uses to widen the path tags.
				retreatedDesperate = true;
			}
		}

		if (startingPosition == Vector2.zero)
		{
			//Unable to find a safe place to retreat to as nothing matched so just wander around out on the street
			retreatedIndoors = true; //Avoid pointless checks
			// Clearing retreatIndoorsCheck and setting retreatedIndoors stops repeated searches
			// even though none succeeded.
			retreatIndoorsCheck = false;
			SetDefaultGoal("WanderFar");
		}
		else
		{
			//Wander around safely on your owned property
			startingChunk = gc.tileInfo.GetTileData(startingPosition).chunkID;
			SetDefaultGoal("WanderInOwnedProperty");
			spawnedInChunk = true;
			retreatedIndoors = true;
			retreatIndoorsCheck = false;

			// An owned agent in a HedgeMaze chunk that did not start indoors drops ownership. If
			// its current goal is WanderInOwnedProperty, pathing is also set to 2.
			if (ownerID != 0 && startingChunkRealDescription == "HedgeMaze" && !gc.tileInfo.IsIndoors(origStartPos))
			{
				ownerID = 0;
				if (mostRecentGoalCode == goalType.WanderInOwnedProperty)
				{
					pathing = 2;
				}
			}

			if (ownerID != 0 && (startingChunk != oldChunkID))
			{
				//Give up your ownership claim if you're not in the initial chunk
				ownerID = 0;
			}

			prisoner = 0;

			// Every agent in gc.agentList with the same non-zero gang gets the same position,
			// chunk and goal, so a gang retreats together.
			if (gang != 0)
			{
				for (int i = 0; i < gc.agentList.Count; i++)
				{
					Agent agent = gc.agentList[i];
					if (agent.gang == gang)
					{
						agent.startingChunk = startingChunk;
						agent.startingPosition = startingPosition;
						agent.SetDefaultGoal("WanderInOwnedProperty");
						agent.spawnedInChunk = true;
						agent.retreatedIndoors = true;
						agent.retreatIndoorsCheck = false;
					}
				}
			}
		}
	}

	public void SetRunBackToPosition(bool run)
	{
		//Agents do NOT run back to position indoors.
		if (run)
		{
			runBackToPosition = true;
		}
		else
		{
			// A false request still becomes true when the level feeling is HarmAtIntervals and the
			// agent is outdoors.
			if (gc.levelFeeling == "HarmAtIntervals")
			{
				if (gc.tileInfo.IsIndoors(tr.position))
				{
					runBackToPosition = false;
				}
				else
				{
					runBackToPosition = true;
				}
			}
			else
			{
				runBackToPosition = false;
			}
		}
	}

	/// <summary>
	/// AStarMethods
	/// </summary>
	public void SetTraversable(string type)
	{
		// The values are bit flags, ORed together into pathSeeker.traversableTags. For example,
		// "NoDoors" gives 1+2+4+16+64+128+256+512+1024 = 2007.
		int walkable = 1;
		int flyable = 2;
		int swimable = 4;
		int tag8 = 8;
		int tag16 = 16;
		int tag32 = 32;
		int tag64 = 64;
		int noLasers = 256;
		int noDoors = 128;
		int wanderSwim = 512;
		int wanderFar = 1024;
		int doorsMayor = 2048;
		int traversable = 0;

		// An empty type reuses curTraversable, or becomes "Normal" when curTraversable is empty or
		// null.
		if (type == string.Empty)
		{
			if (curTraversable == string.Empty || curTraversable == null)
			{
				type = "Normal";
			}
		}

		if (type == string.Empty)
		{
			type = curTraversable;
		}

		curTraversable = type;

		// "Normal" and any unlisted type leave the mask at 0 at this point. Only "Normal" is
		// recalculated below.
		switch (type)
		{
			case "Normal":
				break;
			case "IgnoreFireSpewer":
				// Unowned agents without an employer lack tag16 in this mask, and also in the
				// NoLasers and AvoidFireSpewer masks.
				if (ownerID == 0 && employer == null)
				{
					traversable = walkable | flyable | swimable | noLasers | noDoors | wanderSwim | wanderFar;
				}
				else
				{
					traversable = walkable | flyable | swimable | noLasers | tag16 | noDoors | wanderSwim | wanderFar;
				}
				break;
			case "AttackFlee":
				//Trying to kill an agent who then flees
				traversable = walkable | flyable | swimable | noLasers | tag16 | tag64 | noDoors | wanderSwim | wanderFar;
				break;
			case "NoLasers":
				if (ownerID == 0 && employer == null)
				{
					traversable = walkable | flyable | swimable | noLasers | tag8 | tag64 | noDoors | wanderSwim | wanderFar | doorsMayor;
				}
				else
				{
					traversable = walkable | flyable | swimable | noLasers | tag16 | tag32 | tag8 | tag64 | noDoors | wanderSwim | wanderFar | doorsMayor;
				}
				break;
			case "NoDoors":
				traversable = walkable | flyable | swimable | noLasers | tag16 | tag64 | noDoors | wanderSwim | wanderFar;
				break;
			case "AttackingDangerousObject":
				//Attacking an object like a mouse trap that would harm me
				traversable = walkable | flyable | swimable | noLasers | tag16 | tag64 | noDoors | wanderSwim | wanderFar | doorsMayor;
				break;
			case "TraverseAll":
				traversable = walkable | flyable | swimable | noLasers | tag16 | tag8 | tag64 | noDoors | tag32 | wanderSwim | wanderFar | doorsMayor;
				break;
			case "AvoidFireSpewer":
				if (ownerID == 0 && employer == null)
				{
					traversable = walkable | flyable | swimable | noLasers | tag8 | tag64 | wanderSwim | wanderFar | doorsMayor;
				}
				else
				{
					traversable = walkable | flyable | swimable | noLasers | tag16 | tag8 | tag64 | wanderSwim | wanderFar | doorsMayor;
				}
				break;
		}

		//Recalculate based on certain unique scenarios
		if (type == "Normal")
		{
			// WalkToExit is checked first and overrides every other case.
			if (mostRecentGoalCode == goalType.WalkToExit)
			{
				if (enforcer)
				{
					traversable = walkable | flyable | swimable | noLasers | tag16 | tag32 | wanderFar;
				}
				else
				{
					traversable = walkable | flyable | swimable;
				}
			}
			//They are in the starting chunk or they are a prisoner, they shouldn't wander too far away
			else if (ownerID == 0 && employer == null && !zombified && (prisoner != 0 || spawnedInChunk || gc.levelType == "HomeBase" || curTileData.owner != 0))
			{
				if (firefighter || retreatedDesperate)
				{
					traversable = walkable | flyable | swimable | noLasers | tag16 | tag32 | wanderFar | wanderSwim;
				}
				else if (retreatedIndoors)
				{
					traversable = walkable | flyable | swimable | noLasers | tag16 | wanderFar | wanderSwim;
				}
				else if (defaultGoalCode == goalType.Swim)
				{
					traversable = walkable | flyable | swimable | wanderFar | wanderSwim;
				}
				else
				{
					traversable = walkable | flyable | swimable | wanderFar;
				}
			}

			//Not Special - Default
			else if (ownerID == 0 && employer == null && !zombified && !isMayor && !guardingMayor)
			{
				if (firefighter && mostRecentGoalCode == goalType.FindFire)
				{
					traversable = walkable | flyable | swimable | noLasers | tag16 | tag32 | wanderFar;
				}
				else if (defaultGoalCode == goalType.Swim)
				{
					traversable = walkable | flyable | swimable | wanderSwim;
				}
				else
				{
					traversable = walkable | flyable | swimable;
				}
			}


			//Special
			else if (employer != null || (zombified && employer != null))
			{
				if (enforcer)
				{
					traversable = walkable | flyable | swimable | noLasers | tag16 | tag32 | noDoors | wanderSwim | wanderFar;
				}
				else
				{
					traversable = walkable | flyable | swimable | noLasers | noDoors | wanderSwim | wanderFar;
				}
			}
			else if ((zombified && employer == null) || ghost)
			{
				traversable = walkable | flyable | swimable | noDoors | wanderSwim | wanderFar | doorsMayor | noLasers;
			}
			else
			{
				if (defaultGoalCode == goalType.Swim)
				{
					traversable = walkable | flyable | swimable | noLasers | tag16 | wanderFar | wanderSwim;
				}
				else
				{
					traversable = walkable | flyable | swimable | noLasers | tag16 | wanderFar;
				}
			}
		}

		pathSeeker.traversableTags = traversable;
	}

	public void EnableColliderIfPossible()
	{
		// The server enables the collider for its local player and for all non-player agents. A
		// client enables it only for its own local player.
		if ((gc.serverPlayer && (localPlayer || isPlayer == 0)) || (!gc.serverPlayer && localPlayer))
		{
			agentCollider.enabled = true;
		}
	}

	public void SetInvisible(bool isInvisible)
	{
		if (isInvisible)
		{
			invisible = true;
		}
		else
		{
			invisible = false;
		}

		// Marking the color dirty makes the sprite recolor for the new visibility. Object agents
		// have no such sprite update.
		if (!objectAgent)
		{
			objectSprite.agentColorDirty = true;
		}
	}

	public void SetRogueVisionInvisible(bool active)
	{
		if (active)
		{
			rogueVisionInvisible = true;
		}
		else
		{
			rogueVisionInvisible = false;
		}

		if (!objectAgent)
		{
			objectSprite.agentColorDirty = true;
		}
	}

	public void SetInCombatRecently()
	{
		inCombatRecently = true;
		// Each call resets the timer to 6 rather than adding to it.
		inCombatRecentlyTime = 6f; //Combat only lasts for a short bit if the agent isn't attacking
	}

	public void SetOverHole(bool isOver)
	{
		if (isOver)
		{
			overHole = true;
		}
		else
		{
			overHole = false;
		}
	}

	public bool KnockedOut()
	{
		// A client reads the local copy for its own player. The server, and clients looking at
		// other agents, read the synced value. Tripped and FellInHole follow the same rule.
		if (!gc.serverPlayer && localPlayer)
		{
			return knockedOutLocal;
		}
		else
		{
			return knockedOut;
		}
	}

	public bool Tripped()
	{
		if (!gc.serverPlayer && localPlayer)
		{
			return trippedLocal;
		}
		else
		{
			return tripped;
		}
	}

	public bool FellInHole()
	{
		if (!gc.serverPlayer && localPlayer)
		{
			return fellInHoleLocal;
		}
		else
		{
			return fellInHole;
		}
	}

	public IEnumerator JobTransition()
	{
		// The flag is true for exactly one frame.
		jobTransitioning = true;
		yield return null;
		jobTransitioning = false;
	}

	public bool DontHitAlignedCheck(Agent otherAgent)
	{
		return DontHitAlignedCheck(otherAgent, bulletStatus.None,string.Empty);
	}

	public bool DontHitAlignedCheck(Agent otherAgent, bulletStatus bulletType)
	{
		return DontHitAlignedCheck(otherAgent, bulletType, string.Empty);
	}

	public bool DontHitAlignedCheck(Agent otherAgent, bulletStatus bulletType, string statusEffectName)
	{
		//False means they can damage each other. True means they can't.
		bool dontHit = true;
		bool dontHitAlignedBool = statusEffects.hasTrait("DontHitAligned");
		bool dontHitAlignedBoolOther = otherAgent.statusEffects.hasTrait("DontHitAligned");
		relStatus myStatusTowardsOther = relationships.GetRelCode(otherAgent);
		relStatus otherStatusTowardsMe = otherAgent.relationships.GetRelCode(this);
		bool isQuestTarget = false;

		// The other agent counts as a quest target while it has a kill quest that is neither
		// Completed nor Done, unless it is zombified.
		if (otherAgent.killForQuest != null && otherAgent.killForQuest.questStatusCode != questStatusType.Completed && otherAgent.killForQuest.questStatusCode != questStatusType.Done && !otherAgent.zombified)
		{
			isQuestTarget = true;
		}

		if (statusEffectName != string.Empty && statusEffectName != null && statusEffects.isPositiveStatusEffect(statusEffectName))
		{
			return true;
		}
		else if (bulletType == bulletStatus.Taser && oma.bigQuestTarget1 == otherAgent.agentName && oma.bigQuestObjectCount == 0)
		{
			return true;
		}
		else if ((otherAgent.arsonist && firefighter) || (otherAgent.firefighter && arsonist))
		{
			//Don't hurt opponent firefighter/arsonist
			return true;
		}
		else if (agentName == otherAgent.agentName && otherAgent.dead == false)
		{
			if (statusEffects.hasTrait("DontHitOwnKind") || otherAgent.statusEffects.hasTrait("DontHitOwnKind"))
			{
				if (isQuestTarget == false && ((myStatusTowardsOther != relStatus.Hostile || isPlayer != 0) && (otherStatusTowardsMe != relStatus.Hostile || otherAgent.isPlayer != 0)))
				{
					return false;
				}
				else if (isPlayer != 0 && otherAgent.isPlayer != 0)
				{
					//Players always attack each other

					return false;
				}
			}
		}

		// Big quest objects of these types are never damaged by this check.
		if (isBigQuestObject)
		{
			if (bigQuestType == "Gangbanger" || bigQuestType == "GangbangerB" || bigQuestType == "Vampire" || bigQuestType == "Assassin")
			{
				return true;
			}
		}

		// DontHitAligned on either side allows damage between zombified pairs and between agents
		// where one side is Aligned, Loyal or Submissive and the other is not hostile. For
		// example, an agent Aligned toward a non-hostile, non-quest-target agent returns false.
		if (dontHitAlignedBool || dontHitAlignedBoolOther)
		{
			if (!otherAgent.dead)
			{
				if (zombified && otherAgent.zombified)
				{
					if (dontHitAlignedBool || dontHitAlignedBoolOther)
					{
						if (myStatusTowardsOther != relStatus.Hostile || isPlayer != 0)
						{
							if (otherStatusTowardsMe != relStatus.Hostile || isPlayer == 0)
							{
								dontHit = false;
								return dontHit;
							}
						}
					}
				}


				if (myStatusTowardsOther == relStatus.Aligned || myStatusTowardsOther == relStatus.Loyal || myStatusTowardsOther == relStatus.Submissive || (isPlayer != 0 && otherAgent.isPlayer != 0))
				{
					if (dontHitAlignedBool || dontHitAlignedBoolOther)
					{
						if (isQuestTarget == false && otherStatusTowardsMe != relStatus.Hostile)
						{

							dontHit = false;
							return dontHit;
						}
					}
				}

				if (otherStatusTowardsMe == relStatus.Aligned || otherStatusTowardsMe == relStatus.Loyal || otherStatusTowardsMe == relStatus.Submissive || (isPlayer != 0 && otherAgent.isPlayer != 0))
				{
					if (dontHitAlignedBool || dontHitAlignedBoolOther)
					{
						if (isQuestTarget == false && myStatusTowardsOther != relStatus.Hostile)
						{
							dontHit = false;
						}
					}
				}
			}
		}

		// An employer's DontHitAligned trait extends the same allowance to its followers.
		if (employer != null && dontHit == true)
		{
			if (myStatusTowardsOther == relStatus.Aligned || myStatusTowardsOther == relStatus.Loyal || myStatusTowardsOther == relStatus.Submissive || (isPlayer != 0 && otherAgent.isPlayer != 0))
			{
				if (employer.statusEffects.hasTrait("DontHitAligned"))
				{
					//My employer doesnt want me to hit my loyal followers
					if (isQuestTarget == false && otherStatusTowardsMe != relStatus.Hostile)
					{
						dontHit = false;
					}
				}
			}
		}

		return dontHit;
	}

	public void SetCheckUseWithItemsAgain(ObjectReal myObjectReal)
	{
		objectRealCheckList.Add(myObjectReal);
	}

	public void DestroyLate()
	{
		StartCoroutine(DestroyLate2());
	}
	IEnumerator DestroyLate2()
	{
		// Destroys the agent after 1.5 seconds.
		yield return new WaitForSeconds(1.5f);
		DestroyMe();
	}
	IEnumerator RecentlyAddedStatusEffect()
	{
		// The flag stays true for one second.
		recentlyAddedStatusEffect = true;
		yield return new WaitForSeconds(1f);
		recentlyAddedStatusEffect = false;
	}

	public void EnableHitboxes(bool enable)
	{
		// The normal and dead colliders are always switched together. The mouse boxes and their
		// rigidbodies below follow the same rule.
		agentColliderNormal.enabled = enable;
		agentColliderDead.enabled = enable;
	}

	public void EnableMouseboxes(bool isEnabled)
	{
		agentMouseBoxNormal.mouseBoxCollider.enabled = isEnabled;
		agentMouseBoxDead.mouseBoxCollider.enabled = isEnabled;
	}

	public void SimulateMouseboxesRb(bool sim)
	{
		// A non-simulated Rigidbody2D takes no part in physics, so its mouse box gets no
		// collisions.
		agentMouseBoxNormalRb.simulated = sim;
		agentMouseBoxDeadRb.simulated = sim;
	}
}
