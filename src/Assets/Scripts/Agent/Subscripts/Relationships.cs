/*
 * Keeps one agent's standing toward every other agent and changes it as the game runs. Each
 * Relationship is stored twice: in RelList, in creation order, and in RelList2, indexed by agentID
 * for direct lookup. Most readers index RelList2 first and fall back to a linear scan of RelList
 * inside a catch. At level start, SetupRelationshipList builds this agent's entries,
 * SetupRelationshipList2 gives every other agent a matching entry pointing back, and
 * SetupRelationshipOriginal applies the role, trait and ownership rules that pick starting
 * stances. During play, perception (LastSaw, AlignmentCheck, DeadBodyCheck), property checks
 * (OwnCheck, ProtectOwned) and party handling feed hate and strikes into DetermineRel, which turns
 * those numbers into new relationship types through SetRel. The same component also sets up object
 * and patrol interests, copies relationships, looks and stats between an agent and its backup
 * agent, and scores fights and fleeing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Relationships : MonoBehaviour
{
	/// <summary>
	/// Cached from the GameController.gameController singleton in Awake. Nearly every method reads
	/// its shared agent lists, level flags and network role through it, so no method here works
	/// before Awake has run.
	/// </summary>
	private GameController gc;

	/// <summary>
	/// One Relationship per other agent, added in creation order. The fallback lookups scan this
	/// list linearly, and the Copy and Restore methods rebuild it wholesale. Entries are shared
	/// objects, so the same instance can also sit in another component's lists after a copy.
	/// </summary>
	public List<Relationship> RelList = new List<Relationship>();

	/// <summary>
	/// Indexed directly by agentID. Awake and RevertAllVars prefill it with 150 blank Relationship
	/// objects so that IDs 0 to 149 never throw. AddToRelList2 grows it for larger IDs. A slot
	/// whose agent has no real entry still holds a blank object, so an in-range read returns that
	/// blank instead of failing.
	/// </summary>
	public List<Relationship> RelList2 = new List<Relationship>();

	/// <summary>
	/// Agents this agent is Hostile to. In the code shown, it is kept in step with relTypeCode only
	/// by the Copy and Restore passes; other code reads it.
	/// </summary>
	public List<Agent> hateList = new List<Agent>();

	public List<Agent> alignedList = new List<Agent>();

	public List<Agent> loyalList = new List<Agent>();

	/// <summary>
	/// Union of alignedList and loyalList. An agent is added here whenever it joins either list and
	/// removed when it leaves either. GetTeamSize counts allies from this list.
	/// </summary>
	public List<Agent> alignedLoyalList = new List<Agent>();

	/// <summary>
	/// Set by CantAddStrikes for a single frame. While it holds an agent, AddStrikes ignores
	/// further strikes against that agent, so several strike sources firing in the same frame add
	/// only once.
	/// </summary>
	private Agent cantAddStrikesAgent;

	/// <summary>
	/// True only during the first frame of joinPartyDelay. SetupRelationshipOriginal treats a
	/// joining agent like an employed follower while it is set.
	/// </summary>
	public bool joiningParty;

	/// <summary>
	/// When true, LastSaw uses the 360-degree line-of-sight test and reuses the other agent's
	/// cached result instead of the ordinary forward test.
	/// </summary>
	public bool lastSawGoalSpecial;

	private Agent agent;

	/// <summary>
	/// Last value computed by GetTeamSize. It is returned unchanged while the refresh timer below
	/// is still running.
	/// </summary>
	public int curTeamSize;

	/// <summary>
	/// Refresh timer for curTeamSize. GetTeamSize sets it to 0.4 and UpdateRelationships counts it
	/// down by Time.deltaTime, so calls with onlyInactive reuse the cached size for about 0.4
	/// seconds.
	/// </summary>
	public float timeSinceLastTeamSizeCheck;

	/// <summary>
	/// Cycles 0, 1, 2, 3 inside ProtectOwnedLight. A trespassing noise is spawned only on the 0
	/// step, so one noise goes out per four warning passes.
	/// </summary>
	private int protectOwnedNoiseNum;

	/// <summary>
	/// Latches once after load completes, so the defaultGoal string is checked only once instead of
	/// every frame.
	/// </summary>
	private bool checkedDefaultGoal;

	/// <summary>
	/// Result of that one-time check. It decides whether UpdateRelationships keeps raising interest
	/// values.
	/// </summary>
	private bool defaultGoalCuriousObject;

	/// <summary>
	/// Raised for the duration of ResetAllRelationships. DetermineRel reads it to hold back Strike1
	/// and Strike2 dialogue that the mass reset would otherwise trigger.
	/// </summary>
	public bool resettingAllRelationships;

	/// <summary>
	/// Returns the component to a fresh state. First, every agent in gc.agentList drops its entries
	/// about this agent. Then this agent's own lists, caches and flags are cleared. The try sits
	/// inside the loop, so an exception from one agent is swallowed and the sweep continues with
	/// the next agent.
	/// </summary>
	public void RevertAllVars()
	{
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			try
			{
				Agent agent = this.gc.agentList[i];
				for (int j = 0; j < agent.relationships.RelList.Count; j++)
				{
					Relationship relationship = agent.relationships.RelList[j];
					if (relationship.agent.agentID == this.agent.agentID)
					{
						agent.relationships.RelList.Remove(relationship);
					}
				}
			}
			catch
			{
			}
		}
		// RelList2 is emptied and refilled with 150 blanks, the same as in Awake, because the
		// later direct indexing by agentID relies on those slots existing.
		this.RelList.Clear();
		this.RelList2.Clear();
		for (int i = 0; i < 150; i++)
		{
			this.RelList2.Add(new Relationship());
		}
		this.hateList.Clear();
		this.loyalList.Clear();
		this.alignedList.Clear();
		this.alignedLoyalList.Clear();
		this.lastSawGoalSpecial = false;
		this.curTeamSize = 0;
		this.timeSinceLastTeamSizeCheck = 0f;
		this.protectOwnedNoiseNum = 0;
		this.checkedDefaultGoal = false;
		this.defaultGoalCuriousObject = false;
	}

	/// <summary>
	/// Caches the GameController and this GameObject's Agent, then prefills RelList2 with 150
	/// blanks. This runs before any setup method so that AddToRelList2 and the RelList2 lookups
	/// have slots to write and read.
	/// </summary>
	private void Awake()
	{
		this.gc = GameController.gameController;
		this.agent = base.GetComponent<Agent>();
		for (int i = 0; i < 150; i++)
		{
			this.RelList2.Add(new Relationship());
		}
	}

	private void Start()
	{
	}

	/// <summary>
	/// Builds this agent's list of objects it may take an interest in, then registers its patrol
	/// route, then picks a fallback default goal if no object qualified. Accepted objects are added
	/// with interestValue and interestValueMax both at 50, and IncrementInterests later refills
	/// them over time.
	/// </summary>
	public void SetupInterests()
	{
		// Rolled once per call rather than per object. When it is false, agents in chunks whose
		// size is not "Normal" drop objects farther than 10.24 units, so roughly half of such
		// agents get only nearby interests.
		bool flag = this.gc.percentChance(50);
		foreach (ObjectReal objectReal in this.gc.objectRealList)
		{
			bool flag2 = false;
			// In HomeBase, an object qualifies only when its extraVar is nonzero and equals the
			// agent's extraVar. None of the ownership or distance rules below apply there.
			if (this.gc.levelType == "HomeBase")
			{
				if (objectReal.extraVar == this.agent.extraVar && objectReal.extraVar != 0)
				{
					flag2 = true;
				}
			}
			else
			{
				// Outside HomeBase, the object must not be marked noInterest, its prisonObject
				// must equal the agent's prisoner value, and walls qualify only for prisoners.
				if (!objectReal.noInterest && this.agent.prisoner == objectReal.prisonObject && (!objectReal.objectWall || this.agent.prisoner != 0))
				{
					TileData tileData = this.gc.tileInfo.GetTileData(this.agent.tr.position);
					TileData tileData2 = this.gc.tileInfo.GetTileData(objectReal.tr.position);
					// Object owned by someone other than this agent: accepted only when the agent
					// stands on a tile with that same owner, both share a starting chunk, and it
					// is not the case that an unowned agent on an owned tile looks at an object on
					// an unowned tile.
					if (objectReal.owner > 0 && objectReal.owner != this.agent.ownerID)
					{
						if (!(tileData2.owner == 0 && tileData.owner > 0 && this.agent.ownerID == 0) && tileData.owner == objectReal.owner && objectReal.startingChunk == this.agent.startingChunk)
						{
							flag2 = true;
						}
					}
					else if (!(objectReal.owner > 0 && objectReal.owner == this.agent.ownerID && this.agent.startingChunk != objectReal.startingChunk) && !(objectReal.owner == 0 && this.agent.ownerID > 0) && !(objectReal.owner == 0 && tileData.owner > 0) && !(tileData2.owner == 0 && tileData.owner > 0 && this.agent.ownerID == 0) && objectReal.startingChunk == this.agent.startingChunk)
					{
						flag2 = true;
					}
				}
				// Outdoor objects are dropped for agents that protect property and on levels whose
				// feeling is Lockdown, Riot, HarmAtIntervals or Ooze, so those agents keep their
				// interests indoors.
				if (flag2 && !this.gc.tileInfo.IsIndoors(objectReal.tr.position) && (this.agent.oma.modProtectsProperty != 0 || this.gc.levelFeeling == "Lockdown" || this.gc.levelFeeling == "Riot" || this.gc.levelFeeling == "HarmAtIntervals" || this.gc.levelFeeling == "Ooze"))
				{
					flag2 = false;
				}
				// Distance filter driven by the 50% roll. For example, an agent in a non-Normal
				// chunk with flag false ignores an object 12 units away but keeps one 8 units
				// away.
				if (flag2 && this.agent.startingChunkReal != null && !flag && this.agent.startingChunkReal.chunkSize != "Normal" && Vector2.Distance(objectReal.tr.position, this.agent.tr.position) > 10.24f)
				{
					flag2 = false;
				}
			}
			if (flag2)
			{
				Interest interest = new Interest();
				interest.interestValue = 50f;
				interest.interestValueMax = 50f;
				interest.playfieldObject = objectReal;
				interest.playfieldObjectID = objectReal.objectRealID;
				this.agent.interests.Add(interest);
			}
		}
		// Patrol registration. Only a point matching the agent's patrolNum and starting chunk,
		// while curPatrolPoint is still -1, starts the inner pass. That pass registers every
		// matching point and counts them in totalPatrolPoints.
		foreach (PatrolPoint patrolPoint in this.gc.patrolPointList)
		{
			if (this.agent.patrolNum == patrolPoint.patrolNum && this.agent.startingChunk == patrolPoint.startingChunk && this.agent.curPatrolPoint == -1)
			{
				// Sentinel distance, so the first matching point always becomes the nearest
				// candidate.
				float num = 999999f;
				PatrolPoint curPatrolPoint = null;
				foreach (PatrolPoint patrolPoint2 in this.gc.patrolPointList)
				{
					if (this.agent.patrolNum == patrolPoint2.patrolNum && this.agent.startingChunk == patrolPoint2.startingChunk)
					{
						PatrolPointInterest patrolPointInterest = new PatrolPointInterest();
						patrolPointInterest.patrolPoint = patrolPoint2;
						this.agent.patrolPointInterests.Add(patrolPointInterest);
						this.agent.totalPatrolPoints++;
						if (Vector2.Distance(this.agent.tr.position, patrolPoint2.tr.position) < num)
						{
							num = Vector2.Distance(this.agent.tr.position, patrolPoint2.tr.position);
							curPatrolPoint = patrolPoint2;
						}
					}
				}
				// Once this is set from the nearest point, the outer condition stops matching, so
				// registration happens only once per call, provided that point's pointNum is not
				// -1.
				this.agent.curPatrolPoint = curPatrolPoint.pointNum;
			}
		}
		// A CuriousObject agent that owns property but found nothing of interest switches to
		// wandering. If it started indoors it wanders only inside owned property, otherwise it
		// wanders freely.
		if (this.agent.interests.Count == 0)
		{
			if (this.agent.defaultGoal == "CuriousObject" && this.agent.ownerID > 0)
			{
				if (this.gc.tileInfo.IsIndoors(this.agent.startingPosition))
				{
					this.agent.SetDefaultGoal("WanderInOwnedProperty");
				}
				else
				{
					this.agent.SetDefaultGoal("Wander");
				}
			}
		}
	}

	/// <summary>
	/// Raises every interest and patrol-point interest below its maximum by this frame's
	/// Time.deltaTime. The check comes before the add, so a value can overshoot its maximum by up
	/// to one frame. For example, 49.99 plus 0.016 becomes 50.006 and then stops rising.
	/// </summary>
	public void IncrementInterests()
	{
		foreach (Interest interest in this.agent.interests)
		{
			if (interest.interestValue < interest.interestValueMax)
			{
				interest.interestValue += Time.deltaTime;
			}
		}
		foreach (PatrolPointInterest patrolPointInterest in this.agent.patrolPointInterests)
		{
			if (patrolPointInterest.interestValue < patrolPointInterest.interestValueMax)
			{
				patrolPointInterest.interestValue += Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Stores newRel at index myAgent.agentID, growing RelList2 first when needed. For example,
	/// with Count 150 and agentID 152, num is 152 - 150 + 1 = 3, giving Count 153 so index 152
	/// exists. IDs below 150 are not grown here and rely on the prefill from Awake or
	/// RevertAllVars.
	/// </summary>
	public void AddToRelList2(Agent myAgent, Relationship newRel)
	{
		if (myAgent.agentID >= 150 && myAgent.agentID >= this.RelList2.Count)
		{
			int num = myAgent.agentID - this.RelList2.Count + 1;
			for (int i = 0; i < num; i++)
			{
				this.RelList2.Add(new Relationship());
			}
		}
		this.RelList2[myAgent.agentID] = newRel;
	}

	/// <summary>
	/// Adds one entry for each agent in agentListWithBackups other than this one, writes it to both
	/// RelList and RelList2, and picks its first type. It must run before SetupRelationshipList2,
	/// which walks this RelList to create the reverse entries.
	/// </summary>
	public void SetupRelationshipList()
	{
		for (int i = 0; i < this.gc.agentListWithBackups.Count; i++)
		{
			if (this.gc.agentListWithBackups[i].agentID != this.agent.agentID)
			{
				bool flag = true;
				// For normal agents, an existing entry with the same agentID blocks a duplicate,
				// so calling this again only adds agents that joined since the last call. Object
				// agents skip the check and always add.
				if (!this.agent.objectAgent)
				{
					for (int j = 0; j < this.RelList.Count; j++)
					{
						try
						{
							if (this.RelList[j].agent.agentID == this.gc.agentListWithBackups[i].agentID)
							{
								flag = false;
								break;
							}
						}
						catch
						{
							Debug.LogError("SetupRelationshipList Error: " + this.agent + " - " + this.RelList[j].agent);
						}
					}
				}
				if (flag)
				{
					Relationship relationship = new Relationship();
					relationship.agent = this.gc.agentListWithBackups[i];
					relationship.thisAgent = this.agent;
					this.RelList.Add(relationship);
					this.AddToRelList2(relationship.agent, relationship);
					if (!this.agent.objectAgent)
					{
						// Neutral is the default while loading, on the server, or when neither
						// side has a player color. So the color-based branches below run only on
						// clients after load has completed.
						if (!this.gc.loadComplete || this.gc.serverPlayer || (this.agent.playerColor == 0 && relationship.agent.playerColor == 0))
						{
							relationship.SetRelType("Neutral");
							relationship.SetInitialRelType("Neutral");
							relationship.relHate = 0f;
						}
						else if (this.agent.playerColor != 0 && relationship.agent.playerColor != 0)
						{
							relationship.SetRelType("Aligned");
							relationship.SetInitialRelType("Aligned");
							relationship.relHate = 0f;
						}
						else
						{
							// Exactly one side has a player color. agent becomes the colored side
							// and agent2 the other side, so the uncolored agent's relPlayer2,
							// relPlayer3 or relPlayer4 setting decides the stance.
							Agent agent = this.agent;
							Agent agent2 = relationship.agent;
							if (relationship.agent.playerColor != 0)
							{
								agent = relationship.agent;
								agent2 = this.agent;
							}
							// Colors 2, 3 and 4 are mapped through GetRelFromInt. For color 1 or
							// any other value no SetRelType call runs, so the entry keeps the type
							// it was created with.
							if (agent.playerColor == 2)
							{
								relationship.SetRelType(agent2.objectMult.GetRelFromInt(agent2.oma.relPlayer2));
							}
							if (agent.playerColor == 3)
							{
								relationship.SetRelType(agent2.objectMult.GetRelFromInt(agent2.oma.relPlayer3));
							}
							if (agent.playerColor == 4)
							{
								relationship.SetRelType(agent2.objectMult.GetRelFromInt(agent2.oma.relPlayer4));
							}
							// The starting type copies whatever the current type ended up as. Only
							// Hateful gets a starting hate of 5, so DetermineRel already sees it
							// at the hostile threshold.
							relationship.SetInitialRelType(relationship.relType);
							if (relationship.relType == "Hateful")
							{
								relationship.relHate = 5f;
							}
							else
							{
								relationship.relHate = 0f;
							}
						}
						// Sends the chosen type through objectMult so other copies of the agent
						// stay in step.
						this.agent.objectMult.SetRel(relationship.agent, relationship.relType);
					}
				}
			}
		}
	}

	/// <summary>
	/// For each entry in this agent's RelList, ensures the other agent has an entry pointing back
	/// at this agent, using the same type rules as SetupRelationshipList, and writes it into the
	/// other agent's RelList, RelList2 and objectMult. Each write has its own try and its own log
	/// tag, so one failure does not stop the remaining writes.
	/// </summary>
	public void SetupRelationshipList2()
	{
		foreach (Relationship relationship in this.RelList)
		{
			try
			{
				if (relationship.agent.agentID != this.agent.agentID)
				{
					bool flag = true;
					if (!this.agent.objectAgent)
					{
						// The duplicate check scans the other agent's RelList for this agentID.
						// Object agents skip it, just as they do in SetupRelationshipList.
						for (int i = 0; i < relationship.agent.relationships.RelList.Count; i++)
						{
							try
							{
								if (relationship.agent.relationships.RelList[i].agent.agentID == this.agent.agentID)
								{
									flag = false;
									break;
								}
							}
							catch
							{
								Debug.LogError("Error adding relationship x: " + this.agent + " - " + relationship.agent);
							}
						}
					}
					// The new entry belongs to relationship.agent (thisAgent) and is about this
					// agent (agent). That is the reverse of the entry being iterated.
					if (flag)
					{
						Relationship relationship2 = new Relationship();
						relationship2.agent = this.agent;
						relationship2.thisAgent = relationship.agent;
						if (!this.agent.objectAgent)
						{
							if (!this.gc.loadComplete || this.gc.serverPlayer || (this.agent.playerColor == 0 && relationship.agent.playerColor == 0))
							{
								relationship2.SetRelType("Neutral");
								relationship2.SetInitialRelType("Neutral");
								relationship2.relHate = 0f;
							}
							else if (this.agent.playerColor != 0 && relationship.agent.playerColor != 0)
							{
								relationship2.SetRelType("Aligned");
								relationship2.SetInitialRelType("Aligned");
								relationship2.relHate = 0f;
							}
							else
							{
								Agent agent = this.agent;
								Agent agent2 = relationship.agent;
								if (relationship.agent.playerColor != 0)
								{
									agent = relationship.agent;
									agent2 = this.agent;
								}
								if (agent.playerColor == 2)
								{
									relationship2.SetRelType(agent2.objectMult.GetRelFromInt(agent2.oma.relPlayer2));
								}
								if (agent.playerColor == 3)
								{
									relationship2.SetRelType(agent2.objectMult.GetRelFromInt(agent2.oma.relPlayer3));
								}
								if (agent.playerColor == 4)
								{
									relationship2.SetRelType(agent2.objectMult.GetRelFromInt(agent2.oma.relPlayer4));
								}
								relationship2.SetInitialRelType(relationship2.relType);
								if (relationship2.relType == "Hateful")
								{
									relationship2.relHate = 5f;
								}
								else
								{
									relationship2.relHate = 0f;
								}
							}
						}
						try
						{
							relationship.agent.relationships.RelList.Add(relationship2);
						}
						catch
						{
							Debug.LogError("Error adding relationship: " + this.agent + " - " + relationship.agent);
						}
						try
						{
							relationship.agent.relationships.AddToRelList2(this.agent, relationship2);
						}
						catch
						{
							Debug.LogError("Error adding relationship 2: " + this.agent + " - " + relationship.agent);
						}
						// The guard checks this agent's objectAgent flag, but the network update
						// goes through the other agent's objectMult, because the entry belongs to
						// that other agent.
						if (!this.agent.objectAgent)
						{
							try
							{
								relationship.agent.objectMult.SetRel(this.agent, relationship2.relType);
							}
							catch
							{
								Debug.LogError("Error adding relationship 4: " + this.agent + " - " + relationship.agent);
							}
						}
					}
				}
			}
			catch
			{
				Debug.LogError("Error adding relationship 0: " + this.agent + " - " + relationship.agent);
			}
		}
	}

	/// <summary>
	/// Makes every other agent's view of this agent a fresh Neutral entry with no hate and no
	/// strikes, and puts this agent's view of them back to Neutral and 0. The flag wraps the whole
	/// pass so the DetermineRel calls made by SetRelHate do not play Strike dialogue.
	/// </summary>
	public void ResetAllRelationships()
	{
		this.resettingAllRelationships = true;
		for (int i = 0; i < this.gc.agentListWithBackups.Count; i++)
		{
			Agent agent = this.gc.agentListWithBackups[i];
			for (int j = 0; j < agent.relationships.RelList.Count; j++)
			{
				Relationship relationship = agent.relationships.RelList[j];
				if (relationship.agent == this.agent)
				{
					// The old entry is replaced, not edited, so state such as didAnger, secretHate
					// or lastSawPosition does not carry over.
					agent.relationships.RelList.Remove(relationship);
					Relationship relationship2 = new Relationship();
					relationship2.agent = this.agent;
					relationship2.thisAgent = agent;
					relationship2.SetRelType("Neutral");
					relationship2.SetInitialRelType("Neutral");
					relationship2.relHate = 0f;
					agent.relationships.RelList.Add(relationship2);
					// Overwrites the RelList2 slot for this agent, so the GetRelationship on the
					// next line returns the new entry and its strikes can be reset.
					agent.relationships.AddToRelList2(this.agent, relationship2);
					agent.relationships.GetRelationship(this.agent).relStrikes = 0;
					agent.objectMult.SetRel(this.agent, relationship2.relType);
					// SetRel acts only on the server or when cameFromServer is set. On a client
					// these two calls change only what SetRelHate and DetermineRel can change
					// locally.
					this.SetRel(agent, "Neutral");
					this.SetRelHate(agent, 0);
				}
			}
		}
		this.resettingAllRelationships = false;
	}

	/// <summary>
	/// Makes this agent take over otherAgent's relationships in both directions. Pass one stashes a
	/// player's current RelList into its backup agent. Pass two replaces RelList with otherAgent's
	/// own entries, keeping stashed entries about players and followers. Pass three sets how every
	/// other agent feels about this agent to how it felt about otherAgent. The stash and the copies
	/// move shared Relationship objects, not clones.
	/// </summary>
	public void CopyRelationships(Agent otherAgent)
	{
		Agent agent = null;
		if (otherAgent != null)
		{
			// myBackupAgent of otherAgent is used below when this agent has no player slot. It
			// stays null when otherAgent is null.
			agent = otherAgent.myBackupAgent;
		}
		try
		{
			// Only player-controlled agents stash. In single player the backup slot is chosen by
			// isPlayer, in multiplayer by playerColor. Any exception in the stash is swallowed, so
			// a failed stash leaves the copy passes to run anyway.
			if (this.agent.isPlayer > 0)
			{
				if (!this.gc.multiplayerMode)
				{
					if (this.agent.isPlayer == 0)
					{
						agent.relationships.RelList.Clear();
						foreach (Relationship relationship in this.RelList)
						{
							agent.relationships.RelList.Add(relationship);
							agent.relationships.RelList2[relationship.agent.agentID] = relationship;
						}
					}
					else if (this.agent.isPlayer == 1)
					{
						this.gc.backupAgent1.relationships.RelList.Clear();
						foreach (Relationship relationship2 in this.RelList)
						{
							this.gc.backupAgent1.relationships.RelList.Add(relationship2);
							this.gc.backupAgent1.relationships.RelList2[relationship2.agent.agentID] = relationship2;
						}
					}
					else if (this.agent.isPlayer == 2)
					{
						this.gc.backupAgent2.relationships.RelList.Clear();
						foreach (Relationship relationship3 in this.RelList)
						{
							this.gc.backupAgent2.relationships.RelList.Add(relationship3);
							this.gc.backupAgent2.relationships.RelList2[relationship3.agent.agentID] = relationship3;
						}
					}
					else if (this.agent.isPlayer == 3)
					{
						this.gc.backupAgent3.relationships.RelList.Clear();
						foreach (Relationship relationship4 in this.RelList)
						{
							this.gc.backupAgent3.relationships.RelList.Add(relationship4);
							this.gc.backupAgent3.relationships.RelList2[relationship4.agent.agentID] = relationship4;
						}
					}
					else if (this.agent.isPlayer == 4)
					{
						this.gc.backupAgent4.relationships.RelList.Clear();
						foreach (Relationship relationship5 in this.RelList)
						{
							this.gc.backupAgent4.relationships.RelList.Add(relationship5);
							this.gc.backupAgent4.relationships.RelList2[relationship5.agent.agentID] = relationship5;
						}
					}
				}
				else if (this.agent.isPlayer == 0)
				{
					agent.relationships.RelList.Clear();
					foreach (Relationship relationship6 in this.RelList)
					{
						agent.relationships.RelList.Add(relationship6);
						agent.relationships.RelList2[relationship6.agent.agentID] = relationship6;
					}
				}
				else if (this.agent.playerColor == 1)
				{
					this.gc.backupAgent1.relationships.RelList.Clear();
					foreach (Relationship relationship7 in this.RelList)
					{
						this.gc.backupAgent1.relationships.RelList.Add(relationship7);
						this.gc.backupAgent1.relationships.RelList2[relationship7.agent.agentID] = relationship7;
					}
				}
				else if (this.agent.playerColor == 2)
				{
					this.gc.backupAgent2.relationships.RelList.Clear();
					foreach (Relationship relationship8 in this.RelList)
					{
						this.gc.backupAgent2.relationships.RelList.Add(relationship8);
						this.gc.backupAgent2.relationships.RelList2[relationship8.agent.agentID] = relationship8;
					}
				}
				else if (this.agent.playerColor == 3)
				{
					this.gc.backupAgent3.relationships.RelList.Clear();
					foreach (Relationship relationship9 in this.RelList)
					{
						this.gc.backupAgent3.relationships.RelList.Add(relationship9);
						this.gc.backupAgent3.relationships.RelList2[relationship9.agent.agentID] = relationship9;
					}
				}
				else if (this.agent.playerColor == 4)
				{
					this.gc.backupAgent4.relationships.RelList.Clear();
					foreach (Relationship relationship10 in this.RelList)
					{
						this.gc.backupAgent4.relationships.RelList.Add(relationship10);
						this.gc.backupAgent4.relationships.RelList2[relationship10.agent.agentID] = relationship10;
					}
				}
			}
		}
		catch
		{
		}
		// RelList is cleared before refilling, but RelList2 slots are only overwritten for agents
		// that otherAgent has entries for. Other slots keep whatever they held.
		this.RelList.Clear();
		bool flag = false;
		// When this agent's GameObject name contains "Backup", copied entries keep otherAgent as
		// their owner (thisAgent). Otherwise ownership moves to this agent.
		if (this.agent.name.Contains("Backup"))
		{
			flag = true;
		}
		foreach (Relationship relationship11 in otherAgent.relationships.RelList)
		{
			try
			{
				if (flag)
				{
					relationship11.thisAgent = otherAgent;
				}
				else
				{
					relationship11.thisAgent = this.agent;
				}
				this.RelList.Add(relationship11);
				this.RelList2[relationship11.agent.agentID] = relationship11;
				// For a player, entries about other players and about employed agents are swapped
				// for the versions stashed in pass one, chosen by the same isPlayer or playerColor
				// rule. This way, inheriting otherAgent's entries does not overwrite the player's
				// standing with its own side.
				if (this.agent.isPlayer > 0 && this.agent != relationship11.agent && (relationship11.agent.isPlayer != 0 || relationship11.agent.employer != null))
				{
					this.RelList.Remove(relationship11);
					if (!this.gc.multiplayerMode)
					{
						if (this.agent.isPlayer == 0)
						{
							this.RelList.Add(agent.relationships.GetRelationship(relationship11.agent));
							this.RelList2[relationship11.agent.agentID] = agent.relationships.GetRelationship(relationship11.agent);
						}
						else if (this.agent.isPlayer == 1)
						{
							this.RelList.Add(this.gc.backupAgent1.relationships.GetRelationship(relationship11.agent));
							this.RelList2[relationship11.agent.agentID] = this.gc.backupAgent1.relationships.GetRelationship(relationship11.agent);
						}
						else if (this.agent.isPlayer == 2)
						{
							this.RelList.Add(this.gc.backupAgent2.relationships.GetRelationship(relationship11.agent));
							this.RelList2[relationship11.agent.agentID] = this.gc.backupAgent2.relationships.GetRelationship(relationship11.agent);
						}
						else if (this.agent.isPlayer == 3)
						{
							this.RelList.Add(this.gc.backupAgent3.relationships.GetRelationship(relationship11.agent));
							this.RelList2[relationship11.agent.agentID] = this.gc.backupAgent3.relationships.GetRelationship(relationship11.agent);
						}
						else if (this.agent.isPlayer == 4)
						{
							this.RelList.Add(this.gc.backupAgent4.relationships.GetRelationship(relationship11.agent));
							this.RelList2[relationship11.agent.agentID] = this.gc.backupAgent4.relationships.GetRelationship(relationship11.agent);
						}
					}
					else if (this.agent.isPlayer == 0)
					{
						this.RelList.Add(agent.relationships.GetRelationship(relationship11.agent));
						this.RelList2[relationship11.agent.agentID] = agent.relationships.GetRelationship(relationship11.agent);
					}
					else if (this.agent.playerColor == 1)
					{
						this.RelList.Add(this.gc.backupAgent1.relationships.GetRelationship(relationship11.agent));
						this.RelList2[relationship11.agent.agentID] = this.gc.backupAgent1.relationships.GetRelationship(relationship11.agent);
					}
					else if (this.agent.playerColor == 2)
					{
						this.RelList.Add(this.gc.backupAgent2.relationships.GetRelationship(relationship11.agent));
						this.RelList2[relationship11.agent.agentID] = this.gc.backupAgent2.relationships.GetRelationship(relationship11.agent);
					}
					else if (this.agent.playerColor == 3)
					{
						this.RelList.Add(this.gc.backupAgent3.relationships.GetRelationship(relationship11.agent));
						this.RelList2[relationship11.agent.agentID] = this.gc.backupAgent3.relationships.GetRelationship(relationship11.agent);
					}
					else if (this.agent.playerColor == 4)
					{
						this.RelList.Add(this.gc.backupAgent4.relationships.GetRelationship(relationship11.agent));
						this.RelList2[relationship11.agent.agentID] = this.gc.backupAgent4.relationships.GetRelationship(relationship11.agent);
					}
				}
			}
			catch
			{
			}
		}
		// Pass three. For each agent in the world, flag2 decides whether that agent's view of
		// otherAgent is transferred to this agent. A player takes on the views of everyone except
		// its own followers and other players. A non-player takes on the views of agents that are
		// neither players nor employed.
		foreach (Agent agent2 in this.gc.agentListWithBackups)
		{
			try
			{
				bool flag2 = true;
				if (this.agent.isPlayer > 0)
				{
					if (agent2.employer == this.agent || agent2.isPlayer > 0)
					{
						flag2 = false;
					}
					else
					{
						flag2 = true;
					}
				}
				else if (agent2.isPlayer == 0 && !agent2.hasEmployer)
				{
					flag2 = true;
				}
				else
				{
					// When this agent is a non-player and agent2 is a player or employed, nothing
					// is transferred. Instead, unless this agent is one of the backups or agent2
					// has left the level or has superSpecialAbility, the pair's stance is decided
					// by sight in the lines below.
					flag2 = false;
					if (this.agent != this.gc.backupAgent1 && this.agent != this.gc.backupAgent2 && this.agent != this.gc.backupAgent3 && this.agent != this.gc.backupAgent4 && this.agent != agent && !agent2.finishedLevel && !agent2.finishedLevelImmediate && !agent2.oma.superSpecialAbility)
					{
						bool flag3 = false;
						// The sight test uses range LOSRange / hardToSeeFromDistance plus
						// 360-degree line of sight. For example, LOSRange 10 against a target with
						// hardToSeeFromDistance 2 gives a range of 5 units. When seen, both sides
						// turn Hateful with hate 5 unless either agent2 or otherAgent has the
						// NoPossessHate trait, in which case both go Neutral.
						if (Vector2.Distance(this.agent.tr.position, agent2.tr.position) < this.agent.LOSRange / agent2.hardToSeeFromDistance && this.agent.movement.HasLOSPosition360(agent2.tr.position))
						{
							flag3 = true;
							if (!agent2.statusEffects.hasTrait("NoPossessHate") && !otherAgent.statusEffects.hasTrait("NoPossessHate"))
							{
								this.agent.relationships.SetRel(agent2, "Hateful");
								this.agent.relationships.AddRelHate(agent2, 5);
								agent2.relationships.SetRel(this.agent, "Hateful");
								agent2.relationships.AddRelHate(this.agent, 5);
							}
							else
							{
								this.agent.relationships.SetRel(agent2, "Neutral");
								this.agent.relationships.SetRelHate(agent2, 0);
								agent2.relationships.SetRel(this.agent, "Neutral");
								agent2.relationships.SetRelHate(this.agent, 0);
							}
						}
						// Not seen: both directions become Neutral with hate 0. SetRelHate does
						// not lower hate that is already at 5 or more, so an existing hate of 5 or
						// more stays.
						if (!flag3)
						{
							this.agent.relationships.SetRel(agent2, "Neutral");
							this.agent.relationships.SetRelHate(agent2, 0);
							agent2.relationships.SetRel(this.agent, "Neutral");
							agent2.relationships.SetRelHate(this.agent, 0);
						}
					}
				}
				if (agent2 != this.agent && agent2 != otherAgent && flag2)
				{
					// Backups, the backup agent and rescue targets are left alone. relationship12
					// is agent2's entry for this agent and relationship13 its entry for
					// otherAgent. Only the type is sent over the network; all fields are copied
					// locally.
					if (agent2 != this.gc.backupAgent1 && agent2 != this.gc.backupAgent2 && agent2 != this.gc.backupAgent3 && agent2 != this.gc.backupAgent4 && agent2 != agent && agent2.rescueForQuest == null)
					{
						Relationship relationship12 = agent2.relationships.GetRelationship(this.agent);
						Relationship relationship13 = agent2.relationships.GetRelationship(otherAgent);
						agent2.objectMult.SetRel(this.agent, relationship13.relType);
						relationship12.relType = relationship13.relType;
						relationship12.relTypeCode = relationship13.relTypeCode;
						// The hate, aligned and loyal list memberships are moved to match the new
						// code. A Hostile code adds this agent to agent2's hateList, Aligned to
						// alignedList, Loyal to loyalList. Any other code removes it.
						// alignedLoyalList follows both of the last two.
						if (relationship12.relTypeCode == relStatus.Hostile)
						{
							if (!agent2.relationships.hateList.Contains(this.agent))
							{
								agent2.relationships.hateList.Add(this.agent);
							}
						}
						else if (agent2.relationships.hateList.Contains(this.agent))
						{
							agent2.relationships.hateList.Remove(this.agent);
						}
						if (relationship12.relTypeCode == relStatus.Aligned)
						{
							if (!agent2.relationships.alignedList.Contains(this.agent))
							{
								agent2.relationships.alignedList.Add(this.agent);
								agent2.relationships.alignedLoyalList.Add(this.agent);
							}
						}
						else if (agent2.relationships.alignedList.Contains(this.agent))
						{
							agent2.relationships.alignedList.Remove(this.agent);
							agent2.relationships.alignedLoyalList.Remove(this.agent);
						}
						if (relationship12.relTypeCode == relStatus.Loyal)
						{
							if (!agent2.relationships.loyalList.Contains(this.agent))
							{
								agent2.relationships.loyalList.Add(this.agent);
								agent2.relationships.alignedLoyalList.Add(this.agent);
							}
						}
						else if (agent2.relationships.loyalList.Contains(this.agent))
						{
							agent2.relationships.loyalList.Remove(this.agent);
							agent2.relationships.alignedLoyalList.Remove(this.agent);
						}
						// The remaining fields are copied one by one instead of replacing the
						// object. The instance already referenced from agent2's RelList and
						// RelList2 keeps its identity and takes on otherAgent's full history:
						// hate, strikes, sightings and one-time flags.
						relationship12.initialRelType = relationship13.initialRelType;
						relationship12.initialRelTypeCode = relationship13.initialRelTypeCode;
						relationship12.relBeforeRage = relationship13.relBeforeRage;
						relationship12.relBeforeRageCode = relationship13.relBeforeRageCode;
						relationship12.relHate = relationship13.relHate;
						relationship12.relHateBeforeRage = relationship13.relHateBeforeRage;
						relationship12.relBeforeRageOtherAgent = relationship13.relBeforeRageOtherAgent;
						relationship12.relBeforeRageOtherAgentCode = relationship13.relBeforeRageOtherAgentCode;
						relationship12.relStrikes = relationship13.relStrikes;
						relationship12.lastSawPosition = relationship13.lastSawPosition;
						relationship12.lastSawAngle = relationship13.lastSawAngle;
						relationship12.annoyedCountdown = relationship13.annoyedCountdown;
						relationship12.distance = relationship13.distance;
						relationship12.hasLOS = relationship13.hasLOS;
						relationship12.hasLOS360 = relationship13.hasLOS360;
						relationship12.checkedLOS = relationship13.checkedLOS;
						relationship12.checkedLOS360 = relationship13.checkedLOS360;
						relationship12.didLOS360Check = relationship13.didLOS360Check;
						relationship12.LOS360CheckResult = relationship13.LOS360CheckResult;
						relationship12.didDeadBodySearch = relationship13.didDeadBodySearch;
						relationship12.sawProjectileWeapon = relationship13.sawProjectileWeapon;
						relationship12.saidStrike1 = relationship13.saidStrike1;
						relationship12.saidStrike2 = relationship13.saidStrike2;
						relationship12.didAnger = relationship13.didAnger;
						relationship12.didHostile = relationship13.didHostile;
						relationship12.sawUnderBox = relationship13.sawUnderBox;
						relationship12.sawBecomeHidden = relationship13.sawBecomeHidden;
						relationship12.secretHate = relationship13.secretHate;
						relationship12.didCologne = relationship13.didCologne;
						relationship12.hitNumberOfTimes = relationship13.hitNumberOfTimes;
						relationship12.hitNumberOfTimesInCombat = relationship13.hitNumberOfTimesInCombat;
						relationship12.waterHitNumberOfTimes = relationship13.waterHitNumberOfTimes;
						relationship12.damageDone = relationship13.damageDone;
						relationship12.canBeSetBack = relationship13.canBeSetBack;
						relationship12.toldJoke = relationship13.toldJoke;
					}
				}
			}
			catch
			{
				// A failure for one agent is logged with that agent and the loop moves on.
				Debug.LogError("CopyRelationships Error 3: " + agent2);
			}
		}
	}

	/// <summary>
	/// Reverse of the stash in CopyRelationships. RelList is refilled from the backup agent chosen
	/// by isPlayer in single player or by playerColor in multiplayer, with myBackupAgent used for
	/// slot 0. Then every eligible non-player agent's view of this agent is reset to match its view
	/// of that backup. RelList is cleared before the try, so an exception while refilling leaves it
	/// partly filled.
	/// </summary>
	public void RestoreBackupRelationships(Agent otherAgent)
	{
		Agent agent = null;
		if (otherAgent != null)
		{
			agent = otherAgent.myBackupAgent;
		}
		this.RelList.Clear();
		try
		{
			if (!this.gc.multiplayerMode)
			{
				if (this.agent.isPlayer == 0)
				{
					foreach (Relationship relationship in agent.relationships.RelList)
					{
						this.RelList.Add(relationship);
						this.RelList2[relationship.agent.agentID] = relationship;
					}
				}
				else if (this.agent.isPlayer == 1)
				{
					foreach (Relationship relationship2 in this.gc.backupAgent1.relationships.RelList)
					{
						this.RelList.Add(relationship2);
						this.RelList2[relationship2.agent.agentID] = relationship2;
					}
				}
				else if (this.agent.isPlayer == 2)
				{
					foreach (Relationship relationship3 in this.gc.backupAgent2.relationships.RelList)
					{
						this.RelList.Add(relationship3);
						this.RelList2[relationship3.agent.agentID] = relationship3;
					}
				}
				else if (this.agent.isPlayer == 3)
				{
					foreach (Relationship relationship4 in this.gc.backupAgent3.relationships.RelList)
					{
						this.RelList.Add(relationship4);
						this.RelList2[relationship4.agent.agentID] = relationship4;
					}
				}
				else if (this.agent.isPlayer == 4)
				{
					foreach (Relationship relationship5 in this.gc.backupAgent4.relationships.RelList)
					{
						this.RelList.Add(relationship5);
						this.RelList2[relationship5.agent.agentID] = relationship5;
					}
				}
			}
			else if (this.agent.isPlayer == 0)
			{
				foreach (Relationship relationship6 in agent.relationships.RelList)
				{
					this.RelList.Add(relationship6);
					this.RelList2[relationship6.agent.agentID] = relationship6;
				}
			}
			else if (this.agent.playerColor == 1)
			{
				foreach (Relationship relationship7 in this.gc.backupAgent1.relationships.RelList)
				{
					this.RelList.Add(relationship7);
					this.RelList2[relationship7.agent.agentID] = relationship7;
				}
			}
			else if (this.agent.playerColor == 2)
			{
				foreach (Relationship relationship8 in this.gc.backupAgent2.relationships.RelList)
				{
					this.RelList.Add(relationship8);
					this.RelList2[relationship8.agent.agentID] = relationship8;
				}
			}
			else if (this.agent.playerColor == 3)
			{
				foreach (Relationship relationship9 in this.gc.backupAgent3.relationships.RelList)
				{
					this.RelList.Add(relationship9);
					this.RelList2[relationship9.agent.agentID] = relationship9;
				}
			}
			else if (this.agent.playerColor == 4)
			{
				foreach (Relationship relationship10 in this.gc.backupAgent4.relationships.RelList)
				{
					this.RelList.Add(relationship10);
					this.RelList2[relationship10.agent.agentID] = relationship10;
				}
			}
		}
		catch
		{
		}
		foreach (Agent agent2 in this.gc.agentListWithBackups)
		{
			try
			{
				// Only non-player agents that are not this agent, otherAgent, any backup, a
				// follower of this agent or a rescue target are adjusted. Players and the agent's
				// own followers keep their current view.
				if (agent2 != this.agent && agent2 != otherAgent && agent2 != this.gc.backupAgent1 && agent2 != this.gc.backupAgent2 && agent2 != this.gc.backupAgent3 && agent2 != this.gc.backupAgent4 && agent2 != agent && agent2.employer != this.agent && agent2.isPlayer == 0 && agent2.rescueForQuest == null)
				{
					// relationship11 is agent2's entry for this agent. relationship12, chosen
					// below, is agent2's entry for the matching backup, and that one supplies
					// every value copied afterwards.
					Relationship relationship11 = agent2.relationships.GetRelationship(this.agent);
					Relationship relationship12;
					if (this.gc.multiplayerMode)
					{
						if (this.agent.playerColor == 0)
						{
							relationship12 = agent2.relationships.GetRelationship(agent);
						}
						else if (this.agent.playerColor == 1)
						{
							relationship12 = agent2.relationships.GetRelationship(this.gc.backupAgent1);
						}
						else if (this.agent.playerColor == 2)
						{
							relationship12 = agent2.relationships.GetRelationship(this.gc.backupAgent2);
						}
						else if (this.agent.playerColor == 3)
						{
							relationship12 = agent2.relationships.GetRelationship(this.gc.backupAgent3);
						}
						else
						{
							relationship12 = agent2.relationships.GetRelationship(this.gc.backupAgent4);
						}
					}
					else if (this.agent.isPlayer == 0)
					{
						relationship12 = agent2.relationships.GetRelationship(agent);
					}
					else if (this.agent.isPlayer == 1)
					{
						relationship12 = agent2.relationships.GetRelationship(this.gc.backupAgent1);
					}
					else
					{
						relationship12 = agent2.relationships.GetRelationship(this.gc.backupAgent2);
					}
					agent2.objectMult.SetRel(this.agent, relationship12.relType);
					relationship11.relType = relationship12.relType;
					relationship11.relTypeCode = relationship12.relTypeCode;
					// List membership is kept in step with the copied code, exactly as in
					// CopyRelationships.
					if (relationship11.relTypeCode == relStatus.Hostile)
					{
						if (!agent2.relationships.hateList.Contains(this.agent))
						{
							agent2.relationships.hateList.Add(this.agent);
						}
					}
					else if (agent2.relationships.hateList.Contains(this.agent))
					{
						agent2.relationships.hateList.Remove(this.agent);
					}
					if (relationship11.relTypeCode == relStatus.Aligned)
					{
						if (!agent2.relationships.alignedList.Contains(this.agent))
						{
							agent2.relationships.alignedList.Add(this.agent);
							agent2.relationships.alignedLoyalList.Add(this.agent);
						}
					}
					else if (agent2.relationships.alignedList.Contains(this.agent))
					{
						agent2.relationships.alignedList.Remove(this.agent);
						agent2.relationships.alignedLoyalList.Remove(this.agent);
					}
					if (relationship11.relTypeCode == relStatus.Loyal)
					{
						if (!agent2.relationships.loyalList.Contains(this.agent))
						{
							agent2.relationships.loyalList.Add(this.agent);
							agent2.relationships.alignedLoyalList.Add(this.agent);
						}
					}
					else if (agent2.relationships.loyalList.Contains(this.agent))
					{
						agent2.relationships.loyalList.Remove(this.agent);
						agent2.relationships.alignedLoyalList.Remove(this.agent);
					}
					// Field-by-field copy onto the existing entry so references held elsewhere
					// stay valid.
					relationship11.initialRelType = relationship12.initialRelType;
					relationship11.initialRelTypeCode = relationship12.initialRelTypeCode;
					relationship11.relBeforeRage = relationship12.relBeforeRage;
					relationship11.relBeforeRageCode = relationship12.relBeforeRageCode;
					relationship11.relHate = relationship12.relHate;
					relationship11.relHateBeforeRage = relationship12.relHateBeforeRage;
					relationship11.relBeforeRageOtherAgent = relationship12.relBeforeRageOtherAgent;
					relationship11.relBeforeRageOtherAgentCode = relationship12.relBeforeRageOtherAgentCode;
					relationship11.relStrikes = relationship12.relStrikes;
					relationship11.lastSawPosition = relationship12.lastSawPosition;
					relationship11.lastSawAngle = relationship12.lastSawAngle;
					relationship11.annoyedCountdown = relationship12.annoyedCountdown;
					relationship11.distance = relationship12.distance;
					relationship11.hasLOS = relationship12.hasLOS;
					relationship11.hasLOS360 = relationship12.hasLOS360;
					relationship11.checkedLOS = relationship12.checkedLOS;
					relationship11.checkedLOS360 = relationship12.checkedLOS360;
					relationship11.didLOS360Check = relationship12.didLOS360Check;
					relationship11.LOS360CheckResult = relationship12.LOS360CheckResult;
					relationship11.didDeadBodySearch = relationship12.didDeadBodySearch;
					relationship11.sawProjectileWeapon = relationship12.sawProjectileWeapon;
					relationship11.saidStrike1 = relationship12.saidStrike1;
					relationship11.saidStrike2 = relationship12.saidStrike2;
					relationship11.didAnger = relationship12.didAnger;
					relationship11.didHostile = relationship12.didHostile;
					relationship11.sawUnderBox = relationship12.sawUnderBox;
					relationship11.sawBecomeHidden = relationship12.sawBecomeHidden;
					relationship11.secretHate = relationship12.secretHate;
					relationship11.didCologne = relationship12.didCologne;
					relationship11.hitNumberOfTimes = relationship12.hitNumberOfTimes;
					relationship11.hitNumberOfTimesInCombat = relationship12.hitNumberOfTimesInCombat;
					relationship11.waterHitNumberOfTimes = relationship12.waterHitNumberOfTimes;
					relationship11.damageDone = relationship12.damageDone;
					relationship11.canBeSetBack = relationship12.canBeSetBack;
					relationship11.toldJoke = relationship12.toldJoke;
				}
			}
			catch
			{
			}
		}
	}

	public void CopyImportantStats(Agent otherAgent)
	{
		// Shortcut that also copies health.
		this.CopyImportantStats(otherAgent, true);
	}

	public void CopyImportantStats(Agent otherAgent, bool changeHealth)
	{
		try
		{
			this.agent.customCharacterData = otherAgent.customCharacterData;
			this.agent.ownerID = otherAgent.ownerID;
			this.agent.prisonEscape = otherAgent.prisonEscape;
			this.agent.startingChunk = otherAgent.startingChunk;
			this.agent.startingChunkReal = otherAgent.startingChunkReal;
			this.agent.hasStartingChunkReal = otherAgent.hasStartingChunkReal;
			this.agent.startingChunkRealDescription = otherAgent.startingChunkRealDescription;
			this.agent.startingSector = otherAgent.startingSector;
			this.agent.startingPosition = otherAgent.startingPosition;
			this.agent.startingAngle = otherAgent.startingAngle;
			this.agent.spawnedInChunk = otherAgent.spawnedInChunk;
			this.agent.defaultGoal = otherAgent.defaultGoal;
			this.agent.defaultGoalCode = otherAgent.defaultGoalCode;
			this.agent.curPatrolPoint = otherAgent.curPatrolPoint;
			this.agent.startingDir = otherAgent.startingDir;
			this.agent.sitAndListenToJoke = otherAgent.sitAndListenToJoke;
			this.agent.oma.mustBeGuilty = otherAgent.oma.mustBeGuilty;
			this.agent.oma.mustBeInnocent = otherAgent.oma.mustBeInnocent;
			this.agent.oma.rioter = otherAgent.oma.rioter;
			this.agent.swimWaterID = otherAgent.swimWaterID;
			this.agent.strengthStatMod = otherAgent.strengthStatMod;
			this.agent.speedStatMod = otherAgent.speedStatMod;
			this.agent.enduranceStatMod = otherAgent.enduranceStatMod;
			this.agent.accuracyStatMod = otherAgent.accuracyStatMod;
			this.agent.SetStrength(this.agent.strengthStatMod);
			this.agent.SetSpeed(this.agent.speedStatMod);
			this.agent.SetEndurance(this.agent.enduranceStatMod);
			this.agent.SetAccuracy(this.agent.accuracyStatMod);
			this.agent.patrolNum = otherAgent.patrolNum;
			this.agent.totalPatrolPoints = otherAgent.totalPatrolPoints;
			// Interests and patrol-point interests are shared instances after this copy, so
			// interest changes by either agent show in both.
			this.agent.interests.Clear();
			for (int i = 0; i < otherAgent.interests.Count; i++)
			{
				this.agent.interests.Add(otherAgent.interests[i]);
			}
			this.agent.patrolPointInterests.Clear();
			for (int i = 0; i < otherAgent.patrolPointInterests.Count; i++)
			{
				this.agent.patrolPointInterests.Add(otherAgent.patrolPointInterests[i]);
			}
			this.CopyLooks(otherAgent);
			// Marked as set up after CopyLooks has written the appearance fields.
			this.agent.agentHitboxScript.hasSetup = true;
			// Health is copied only on request, and the bar animation is started only for a local
			// player.
			if (changeHealth)
			{
				this.agent.health = otherAgent.health;
				if (this.agent.isPlayer > 0 && this.agent.localPlayer)
				{
					this.agent.healthBar.StartChange();
				}
			}
		}
		catch
		{
			Debug.LogError("CopyImportantStats Error: " + this.agent + " - " + otherAgent);
		}
	}

	/// <summary>
	/// Copies appearance from otherAgent: color names and values, hair, facial hair, head piece and
	/// default head armor. It mirrors whether the facial-hair objects are active, then rebuilds the
	/// body strings, refreshes and updates the animation. The rebuild calls come last because they
	/// read the fields set above.
	/// </summary>
	public void CopyLooks(Agent otherAgent)
	{
		this.agent.agentHitboxScript.skinColorName = otherAgent.agentHitboxScript.skinColorName;
		this.agent.agentHitboxScript.hairColorName = otherAgent.agentHitboxScript.hairColorName;
		this.agent.agentHitboxScript.facialHairColorName = otherAgent.agentHitboxScript.facialHairColorName;
		this.agent.agentHitboxScript.skinColor = otherAgent.agentHitboxScript.skinColor;
		this.agent.agentHitboxScript.hairColor = otherAgent.agentHitboxScript.hairColor;
		this.agent.agentHitboxScript.facialHairColor = otherAgent.agentHitboxScript.facialHairColor;
		this.agent.agentHitboxScript.bodyColor = otherAgent.agentHitboxScript.bodyColor;
		this.agent.agentHitboxScript.legsColor = otherAgent.agentHitboxScript.legsColor;
		this.agent.agentHitboxScript.hairType = otherAgent.agentHitboxScript.hairType;
		this.agent.agentHitboxScript.facialHairType = otherAgent.agentHitboxScript.facialHairType;
		this.agent.agentHitboxScript.headPieceType = otherAgent.agentHitboxScript.headPieceType;
		this.agent.agentHitboxScript.canHaveFacialHair = otherAgent.agentHitboxScript.canHaveFacialHair;
		this.agent.agentHitboxScript.cantShowHairUnderHeadPiece = otherAgent.agentHitboxScript.cantShowHairUnderHeadPiece;
		this.agent.inventory.defaultArmorHead = otherAgent.inventory.defaultArmorHead;
		this.agent.agentHitboxScript.facialHair.gameObject.SetActive(otherAgent.agentHitboxScript.facialHair.gameObject.activeSelf);
		this.agent.agentHitboxScript.facialHairWB.gameObject.SetActive(otherAgent.agentHitboxScript.facialHairWB.gameObject.activeSelf);
		this.agent.agentOriginalName = otherAgent.agentOriginalName;
		this.agent.agentHitboxScript.SetupBodyStrings();
		this.agent.agentHitboxScript.MustRefresh();
		this.agent.agentHitboxScript.UpdateAnim();
		this.agent.melee.realArm2.enabled = true;
	}

	/// <summary>
	/// Copies otherAgent's special inventory slots by index, creating this agent's inventory first
	/// if needed. It only runs when both agents have a database. The loop runs to otherAgent's
	/// count, so this agent's list must be at least that long; otherwise the catch logs the
	/// failure. Items are shared references after the copy.
	/// </summary>
	public void CopySpecialInvDatabase(Agent otherAgent)
	{
		try
		{
			if (this.agent.specialInvDatabase != null && otherAgent.specialInvDatabase != null)
			{
				if (!this.agent.specialInvDatabase.createdInventory)
				{
					this.agent.specialInvDatabase.CreateInventory();
				}
				for (int i = 0; i < otherAgent.specialInvDatabase.InvItemList.Count; i++)
				{
					this.agent.specialInvDatabase.InvItemList[i] = otherAgent.specialInvDatabase.InvItemList[i];
				}
				this.agent.specialInvDatabase.filledSpecialInv = true;
			}
		}
		catch
		{
			Debug.LogError("CopySpecialInvDatabase Error: " + this.agent + " - " + otherAgent);
		}
	}

	/// <summary>
	/// Client-originated shortcut. The overload below ignores it unless this machine is the server.
	/// </summary>
	public void SetRel(Agent otherAgent, string newRel)
	{
		this.SetRel(otherAgent, newRel, false);
	}

	/// <summary>
	/// Changes this agent's stance toward otherAgent. It runs only on the server or for an update
	/// received from it, and handles only the first entry whose agentID matches. The stat checks
	/// compare the old relType with newRel, so they must stay before relationship.SetRelType.
	/// </summary>
	public void SetRel(Agent otherAgent, string newRel, bool cameFromServer)
	{
		if (this.gc.serverPlayer || cameFromServer)
		{
			foreach (Relationship relationship in this.RelList)
			{
				try
				{
					if (relationship.agent.agentID == otherAgent.agentID)
					{
						try
						{
							// Zombies do not turn Hateful toward other zombies unless
							// justHitByAgent3 is set. A Custom agent counts as a zombie only when
							// zombified without the Zombify trait, or when named Zombie.
							if (newRel == "Hateful" && ((this.agent.zombified && (this.agent.agentName != "Custom" || !this.agent.statusEffects.hasTrait("Zombify"))) || this.agent.agentName == "Zombie"))
							{
								if ((otherAgent.zombified && (otherAgent.agentName != "Custom" || !otherAgent.statusEffects.hasTrait("Zombify"))) || otherAgent.agentName == "Zombie")
								{
									if (!this.agent.justHitByAgent3)
									{
										return;
									}
								}
							}
						}
						catch
						{
						}
						this.agent.objectMult.SetRel(otherAgent, newRel);
						// The Hostiled stat counts once per relationship, when a living non-player
						// first turns Hateful toward a player after load. didHostile stops repeat
						// counts.
						if (otherAgent.isPlayer > 0 && newRel == "Hateful" && relationship.relType != newRel && this.gc.loadComplete && !relationship.didHostile && !this.agent.dead)
						{
							this.gc.stats.AddToStat(otherAgent, "Hostiled", 1);
							relationship.didHostile = true;
						}
						// The Angered stat counts Hateful or Annoyed toward a player when the type
						// actually changes, or when it equals the starting type. The agent must
						// not be enraged, and AddToAngerStat adds its own once-only and
						// local-player guards.
						if (otherAgent.isPlayer > 0 && (newRel == "Hateful" || newRel == "Annoyed") && (relationship.relType != newRel || relationship.initialRelType == newRel) && this.gc.loadComplete && !relationship.didAnger && !this.agent.enraged)
						{
							this.AddToAngerStat(otherAgent, relationship);
						}
						// Turning Hateful marks the walls dirty, which LastSaw checks before
						// skipping a recheck for two stationary agents. It also clears any pending
						// secret hate, since the hate is now open.
						if (newRel == "Hateful")
						{
							if (relationship.relType != newRel)
							{
								this.gc.tileInfo.DirtyWalls();
								relationship.secretHate = false;
							}
						}
						// An agent that turns Hateful or Annoyed toward someone it is interacting
						// with at close range stops that interaction.
						if ((newRel == "Hateful" || newRel == "Annoyed") && this.agent.interactingAgent == otherAgent && !otherAgent.interactionHelper.interactingFar)
						{
							this.agent.StopInteraction();
						}
						relationship.SetRelType(newRel);
						// CancelJob is called last so a newly Hateful follower drops its job and
						// its employer.
						this.CancelJob(otherAgent, newRel);
						break;
					}
				}
				catch
				{
					Debug.LogError("SetRel Error: " + this.agent + " - " + otherAgent);
				}
			}
		}
	}

	public void SetRelInitial(Agent otherAgent, string newRel)
	{
		this.SetRelInitial(otherAgent, newRel, false);
	}

	/// <summary>
	/// Sets both the current and the starting type of every entry about otherAgent. It has no
	/// server check and no break, unlike SetRel. LeaveParty later reverts to the starting type, so
	/// calls here also decide where an agent returns after leaving a party.
	/// </summary>
	public void SetRelInitial(Agent otherAgent, string newRel, bool mustSendToClient)
	{
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent == otherAgent)
			{
				this.agent.objectMult.SetRel(otherAgent, newRel, mustSendToClient);
				relationship.SetRelType(newRel);
				relationship.SetInitialRelType(newRel);
			}
		}
	}

	/// <summary>
	/// Marks hidden hatred. LastSaw turns it into open Hateful the first time it sees otherAgent
	/// while still Neutral, Annoyed, Friendly or Loyal.
	/// </summary>
	public void SetSecretHate(Agent otherAgent)
	{
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent == otherAgent)
			{
				relationship.secretHate = true;
			}
		}
	}

	/// <summary>
	/// Counts the Angered stat once per relationship, and only for a local player. If this living
	/// non-player agent belongs to a chunk with a final quest of non-empty type, that quest is also
	/// flagged as angered, indexed by the player's isPlayer number.
	/// </summary>
	public void AddToAngerStat(Agent otherAgent, Relationship rel)
	{
		if (!this.agent.dead && !rel.didAnger && otherAgent.localPlayer)
		{
			rel.didAnger = true;
			this.gc.stats.AddToStat(otherAgent, "Angered", 1);
			if (this.agent.startingChunkReal != null && this.agent.startingChunkReal.finalQuest != null && this.agent.isPlayer == 0 && otherAgent.isPlayer != 0 && !this.agent.KnockedOut() && this.agent.startingChunkReal.finalQuest.questType != string.Empty)
			{
				this.agent.startingChunkReal.finalQuest.angeredOnQuest[otherAgent.isPlayer] = true;
			}
		}
	}

	/// <summary>
	/// Server-only. Sets this agent's current and starting type toward every other agent,
	/// cancelling jobs and syncing each one. Nothing happens once this agent is dead.
	/// </summary>
	public void SetAllRel(string newRel)
	{
		if (this.gc.serverPlayer)
		{
			foreach (Relationship relationship in this.RelList)
			{
				if (relationship.agent != this.agent && !this.agent.dead)
				{
					relationship.SetRelType(newRel);
					relationship.SetInitialRelType(newRel);
					this.CancelJob(relationship.agent, newRel);
					this.agent.objectMult.SetRel(relationship.agent, newRel);
				}
			}
		}
	}

	/// <summary>
	/// Counterpart of SetAllRel. Every other agent's entry about this agent is set instead. Each of
	/// them runs its own CancelJob, and the nested scan costs one pass of the other agent's RelList
	/// per entry.
	/// </summary>
	public void SetAllRel2(string newRel)
	{
		if (this.gc.serverPlayer)
		{
			foreach (Relationship relationship in this.RelList)
			{
				if (relationship.agent != this.agent && !this.agent.dead)
				{
					foreach (Relationship relationship2 in relationship.agent.relationships.RelList)
					{
						if (relationship2.agent == this.agent)
						{
							relationship.agent.objectMult.SetRel(this.agent, newRel);
							relationship2.SetRelType(newRel);
							relationship2.SetInitialRelType(newRel);
							relationship.agent.relationships.CancelJob(this.agent, newRel);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns this agent's relType toward otherAgent, or null when there is none. Before load
	/// completes, only a linear RelList scan is used. After load, RelList2 is indexed by agentID,
	/// and an exception, such as an ID beyond the list, falls back to the scan. Callers compare the
	/// result with strings, so null never equals "Neutral".
	/// </summary>
	public string GetRel(Agent otherAgent)
	{
		if (!this.gc.loadComplete)
		{
			for (int i = 0; i < this.RelList.Count; i++)
			{
				if (this.RelList[i].agent == otherAgent)
				{
					return this.RelList[i].relType;
				}
			}
			return null;
		}
		if (otherAgent != null)
		{
			// An agent compared with itself, matched by UID, gets null.
			if (this.agent.UID != otherAgent.UID)
			{
				try
				{
					return this.RelList2[otherAgent.agentID].relType;
				}
				catch
				{
					for (int j = 0; j < this.RelList.Count; j++)
					{
						if (this.RelList[j].agent == otherAgent)
						{
							return this.RelList[j].relType;
						}
					}
					return null;
				}
			}
			return null;
		}
		return null;
	}

	/// <summary>
	/// Same lookup as GetRel but returning the relStatus code, with Neutral as the default. Dummy
	/// agents and same-UID pairs always read Neutral. A null otherAgent throws inside the try and
	/// ends in the scan, which finds nothing and returns Neutral.
	/// </summary>
	public relStatus GetRelCode(Agent otherAgent)
	{
		if (!this.gc.loadComplete)
		{
			for (int i = 0; i < this.RelList.Count; i++)
			{
				if (this.RelList[i].agent == otherAgent)
				{
					return this.RelList[i].relTypeCode;
				}
			}
			return relStatus.Neutral;
		}
		try
		{
			if (this.agent.UID != otherAgent.UID && !this.agent.isDummy)
			{
				return this.RelList2[otherAgent.agentID].relTypeCode;
			}
			return relStatus.Neutral;
		}
		catch
		{
			for (int j = 0; j < this.RelList.Count; j++)
			{
				if (this.RelList[j].agent == otherAgent)
				{
					return this.RelList[j].relTypeCode;
				}
			}
			return relStatus.Neutral;
		}
	}

	/// <summary>
	/// Returns the live entry from RelList2. If indexing throws, it logs and scans RelList. If
	/// nothing matches, it returns a new detached Relationship, so callers never get null but
	/// writes to that object are lost.
	/// </summary>
	public Relationship GetRelationship(Agent otherAgent)
	{
		try
		{
			return this.RelList2[otherAgent.agentID];
		}
		catch
		{
			Debug.LogError("GetRelationship Error: " + this.agent + " - " + otherAgent);
			for (int i = 0; i < this.RelList.Count; i++)
			{
				if (this.RelList[i].agent == otherAgent)
				{
					return this.RelList[i];
				}
			}
		}
		return new Relationship();
	}

	/// <summary>
	/// Sets hate to an exact value, then lets DetermineRel react. Dead agents, butler bots and
	/// HomeBase levels are skipped, and a failed lookup returns silently. Hate already at 5 or more
	/// cannot be lowered: with hate 5, SetRelHate(0) is ignored while SetRelHate(25) is applied.
	/// Setting 0 also clears strikes.
	/// </summary>
	public void SetRelHate(Agent otherAgent, int newHate)
	{
		if (!this.agent.dead && this.gc.levelType != "HomeBase" && !this.agent.butlerBot)
		{
			Relationship relationship = null;
			try
			{
				relationship = this.RelList2[otherAgent.agentID];
			}
			catch
			{
				return;
			}
			if (relationship.relHate >= 5f && (float)newHate < relationship.relHate)
			{
				return;
			}
			if (otherAgent.isPlayer != 0 && this.gc.loadComplete && relationship.relHate == 0f)
			{
				Debug.Log("SETRELHATE: " + this.agent + " - " + otherAgent);
			}
			relationship.relHate = (float)newHate;
			if (newHate == 0)
			{
				relationship.relStrikes = 0;
			}
			this.DetermineRel(otherAgent, relationship);
		}
	}

	/// <summary>
	/// Adds hate, scaled by both sides' stances, then runs DetermineRel. It is also skipped in the
	/// Tutorial. Loyalty on either side cuts the amount to a third by integer division, so 5
	/// becomes 1. A player agent gains hate only toward an agent already Hostile to it; otherwise
	/// the amount becomes 0.
	/// </summary>
	public void AddRelHate(Agent otherAgent, int addedHate)
	{
		if (!this.agent.dead && this.gc.levelType != "Tutorial" && this.gc.levelType != "HomeBase" && !this.agent.butlerBot)
		{
			Relationship relationship = null;
			try
			{
				relationship = this.RelList2[otherAgent.agentID];
			}
			catch
			{
				return;
			}
			if (otherAgent.isPlayer != 0 && this.gc.loadComplete && relationship.relHate == 0f)
			{
				Debug.Log("ADDRELHATE: " + this.agent + " - " + otherAgent);
			}
			int num = addedHate;
			try
			{
				// Reading the reverse entry can throw for an unknown ID. The catch then logs, and
				// no hate is added.
				Relationship relationship2 = otherAgent.relationships.RelList2[this.agent.agentID];
				if (relationship.relTypeCode == relStatus.Loyal || relationship2.relTypeCode == relStatus.Loyal)
				{
					num /= 3;
				}
				if (relationship2.relTypeCode != relStatus.Hostile && this.agent.isPlayer > 0)
				{
					num = 0;
				}
				relationship.relHate += (float)num;
				this.DetermineRel(otherAgent, relationship);
			}
			catch
			{
				Debug.LogError(string.Concat(new object[]
				{
					"Error in AddRelHate: ",
					otherAgent,
					" - ",
					this.agent,
					" - ",
					this.agent.agentID
				}));
			}
		}
	}

	/// <summary>
	/// Sets this agent's hate toward everyone and re-evaluates each entry. It does not apply the
	/// 5-or-more floor that SetRelHate keeps.
	/// </summary>
	public void SetAllRelHate(int newHate)
	{
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent != this.agent && !this.agent.dead)
			{
				relationship.relHate = (float)newHate;
				this.DetermineRel(relationship.agent, relationship);
			}
		}
	}

	/// <summary>
	/// Sets everyone's hate toward this agent, running each owner's DetermineRel.
	/// </summary>
	public void SetAllRelHate2(int newHate)
	{
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent != this.agent && !this.agent.dead)
			{
				foreach (Relationship relationship2 in relationship.agent.relationships.RelList)
				{
					if (relationship2.agent == this.agent)
					{
						relationship2.relHate = (float)newHate;
						relationship.agent.relationships.DetermineRel(this.agent, relationship2);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets strikes to an exact value. A nonzero value is ignored against this agent's employer.
	/// Zero also clears the saidStrike flags, so DetermineRel can speak the Strike1 and Strike2
	/// lines again later.
	/// </summary>
	public void SetStrikes(Agent otherAgent, int newStrikes)
	{
		if (!this.agent.dead && (newStrikes == 0 || this.agent.employer != otherAgent) && !this.agent.butlerBot)
		{
			try
			{
				Relationship relationship = this.RelList2[otherAgent.agentID];
				relationship.relStrikes = newStrikes;
				if (newStrikes == 0)
				{
					relationship.saidStrike1 = false;
					relationship.saidStrike2 = false;
				}
				this.DetermineRel(otherAgent, relationship);
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Adds strikes toward otherAgent, at most once per frame per agent (see cantAddStrikesAgent).
	/// Loyalty halves the amount by integer division, so a single strike against a Loyal friend
	/// adds 0 and two strikes add 1. In the Tutorial, strikes are only added while the current
	/// count is below 1.
	/// </summary>
	public void AddStrikes(Agent otherAgent, int numStrikes)
	{
		if (!this.agent.dead && !(this.cantAddStrikesAgent == otherAgent) && (numStrikes == 0 || this.agent.employer != otherAgent) && !this.agent.butlerBot)
		{
			try
			{
				Relationship relationship = this.RelList2[otherAgent.agentID];
				int num = numStrikes;
				if (relationship.relTypeCode == relStatus.Loyal)
				{
					num /= 2;
				}
				if (this.gc.levelType != "Tutorial" || relationship.relStrikes < 1)
				{
					relationship.relStrikes += num;
				}
				this.DetermineRel(otherAgent, relationship);
				// The one-frame block starts even when the amount came out as 0.
				base.StartCoroutine(this.CantAddStrikes(otherAgent));
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Holds myAgent in cantAddStrikesAgent for one frame, then clears it.
	/// </summary>
	private IEnumerator CantAddStrikes(Agent myAgent)
	{
		this.cantAddStrikesAgent = myAgent;
		yield return null;
		this.cantAddStrikesAgent = null;
		yield break;
	}

	/// <summary>
	/// Returns 0 when the lookup throws.
	/// </summary>
	public float GetRelHate(Agent otherAgent)
	{
		float result;
		try
		{
			result = this.RelList2[otherAgent.agentID].relHate;
		}
		catch
		{
			result = 0f;
		}
		return result;
	}

	/// <summary>
	/// Strikes are stored as an int and returned as a float. Returns 0 when the lookup throws.
	/// </summary>
	public float GetStrikes(Agent otherAgent)
	{
		float result;
		try
		{
			result = (float)this.RelList2[otherAgent.agentID].relStrikes;
		}
		catch
		{
			result = 0f;
		}
		return result;
	}

	/// <summary>
	/// True when either agent gives, ends or is the rescue target of a quest. Many rules below skip
	/// such pairs so quest characters are not turned hostile at setup.
	/// </summary>
	public bool QuestInvolvement(Agent otherAgent)
	{
		return this.agent.questGiverQuest != null || this.agent.questEnderQuest != null || this.agent.rescueForQuest != null || otherAgent.questGiverQuest != null || otherAgent.questEnderQuest != null || otherAgent.rescueForQuest != null;
	}

	/// <summary>
	/// Applies starting stances between this agent and otherAgent by role, trait, ownership and
	/// challenge. Each matching rule overwrites earlier ones through SetRelInitial, so a pair can
	/// pass several rules and the last match wins. Some rules set only one direction. HomeBase
	/// skips everything, and the party rules near the top return early.
	/// </summary>
	public void SetupRelationshipOriginal(Agent otherAgent)
	{
		if (this.gc.levelType == "HomeBase")
		{
			return;
		}
		// Players and player-colored agents are mutually Aligned, and no other rule applies to
		// them.
		if ((this.agent.isPlayer > 0 || this.agent.playerColor != 0) && (otherAgent.isPlayer > 0 || otherAgent.playerColor != 0))
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			return;
		}
		// Pairs of party members (employed, joining, or player-controlled) that are not yet
		// Aligned copy the party's stance and return, so they skip every role rule below. Toward a
		// player, a Loyal stance becomes mutual Loyal and a Submissive one mutual Submissive.
		if ((this.agent.employer != null || this.agent.relationships.joiningParty || this.agent.isPlayer != 0) && (otherAgent.employer != null || (otherAgent.isPlayer != 0 && otherAgent != this.agent.employer)) && this.agent.relationships.GetRel(otherAgent) != "Aligned" && otherAgent.relationships.GetRel(this.agent) != "Aligned")
		{
			if (otherAgent.isPlayer != 0)
			{
				if (this.agent.relationships.GetRel(otherAgent) == "Aligned" || this.agent.relationships.GetRel(otherAgent) == "Loyal")
				{
					this.agent.relationships.SetRelHate(otherAgent, 0);
					otherAgent.relationships.SetRelHate(this.agent, 0);
					this.agent.relationships.SetRel(otherAgent, "Loyal");
					otherAgent.relationships.SetRel(this.agent, "Loyal");
				}
				else if (this.agent.relationships.GetRel(otherAgent) == "Submissive")
				{
					this.agent.relationships.SetRelHate(otherAgent, 0);
					otherAgent.relationships.SetRelHate(this.agent, 0);
					this.agent.relationships.SetRel(otherAgent, "Submissive");
					otherAgent.relationships.SetRel(this.agent, "Submissive");
				}
				return;
			}
			// Toward another follower, the stance mirrors that follower's stance toward its own
			// employer. Submissive stays Submissive, while Loyal or Aligned both give mutual
			// Loyal, with hate reset to 0 first.
			if (otherAgent.employer != null)
			{
				if (otherAgent.relationships.GetRel(otherAgent.employer) == "Submissive")
				{
					this.agent.relationships.SetRelHate(otherAgent, 0);
					otherAgent.relationships.SetRelHate(this.agent, 0);
					this.agent.relationships.SetRel(otherAgent, "Submissive");
					otherAgent.relationships.SetRel(this.agent, "Submissive");
				}
				if (otherAgent.relationships.GetRel(otherAgent.employer) == "Loyal")
				{
					this.agent.relationships.SetRelHate(otherAgent, 0);
					otherAgent.relationships.SetRelHate(this.agent, 0);
					this.agent.relationships.SetRel(otherAgent, "Loyal");
					otherAgent.relationships.SetRel(this.agent, "Loyal");
				}
				if (otherAgent.relationships.GetRel(otherAgent.employer) == "Aligned")
				{
					this.agent.relationships.SetRelHate(otherAgent, 0);
					otherAgent.relationships.SetRelHate(this.agent, 0);
					this.agent.relationships.SetRel(otherAgent, "Loyal");
					otherAgent.relationships.SetRel(this.agent, "Loyal");
				}
				return;
			}
		}
		// Shop-type staff give two strikes to Unlikeable or Naked visitors that lack either
		// Likeable trait. Through DetermineRel, two strikes turn the stance Annoyed. The
		// Shopkeeper, OfficeDrone and Clerk rules below follow the same pattern with their own
		// conditions.
		if (this.agent.agentName == "Bartender" && (otherAgent.statusEffects.hasTrait("Unlikeable") || otherAgent.statusEffects.hasTrait("Naked")) && !otherAgent.statusEffects.hasTrait("Likeable") && !otherAgent.statusEffects.hasTrait("Likeable2") && !otherAgent.transforming && !otherAgent.oma.notReadyToEnterLevel && !this.QuestInvolvement(otherAgent))
		{
			this.SetStrikes(otherAgent, 2);
		}
		// Law-enforcement pairs. Enforcer Cops are Aligned with each other, with CopBots, and with
		// enforcer Custom agents. Toward Cop2 they are Aligned only when the Cop is a non-player
		// that cannot move between levels, and Friendly otherwise. UpperCrusters get a one-way
		// Loyal from non-player Cops.
		if (this.agent.agentName == "Cop" && this.agent.enforcer)
		{
			if (otherAgent.agentName == "Cop" && otherAgent.enforcer)
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			else if (otherAgent.agentName == "Cop2" && otherAgent.enforcer)
			{
				if (this.agent.isPlayer == 0 && !this.agent.canGoBetweenLevels)
				{
					this.SetRelInitial(otherAgent, "Aligned");
					otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
				}
				else
				{
					this.SetRelInitial(otherAgent, "Friendly");
					otherAgent.relationships.SetRelInitial(this.agent, "Friendly");
				}
			}
			else if (otherAgent.agentName == "CopBot" && this.agent.isPlayer == 0)
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			else if (otherAgent.enforcer && otherAgent.agentName == "Custom")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			else if (otherAgent.agentName == "UpperCruster" && this.agent.isPlayer == 0)
			{
				this.SetRelInitial(otherAgent, "Loyal");
			}
		}
		// Cop2 mirrors the Cop rules, adds mutual Aligned with the Mayor, and is only Friendly
		// with enforcer Custom agents.
		if (this.agent.agentName == "Cop2" && this.agent.enforcer)
		{
			if (otherAgent.agentName == "Cop2" && otherAgent.enforcer)
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			else if (otherAgent.agentName == "Cop" && otherAgent.enforcer)
			{
				if (otherAgent.isPlayer == 0 && !otherAgent.canGoBetweenLevels)
				{
					this.SetRelInitial(otherAgent, "Aligned");
					otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
				}
				else
				{
					this.SetRelInitial(otherAgent, "Friendly");
					otherAgent.relationships.SetRelInitial(this.agent, "Friendly");
				}
			}
			else if (otherAgent.agentName == "CopBot")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			else if (otherAgent.enforcer && otherAgent.agentName == "Custom")
			{
				this.SetRelInitial(otherAgent, "Friendly");
				otherAgent.relationships.SetRelInitial(this.agent, "Friendly");
			}
			else if (otherAgent.agentName == "UpperCruster" && this.agent.isPlayer == 0)
			{
				this.SetRelInitial(otherAgent, "Loyal");
			}
			else if (otherAgent.agentName == "Mayor")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
		}
		// CopBots are Aligned with enforcer Cop2s, with non-player stay-on-level enforcer Cops,
		// with each other and with the Mayor.
		if (this.agent.agentName == "CopBot")
		{
			if (otherAgent.agentName == "Cop2" && otherAgent.enforcer)
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			else if (otherAgent.agentName == "Cop" && otherAgent.isPlayer == 0 && !otherAgent.canGoBetweenLevels && otherAgent.enforcer)
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			else if (otherAgent.agentName == "CopBot")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			else if (otherAgent.agentName == "UpperCruster" && this.agent.isPlayer == 0)
			{
				this.SetRelInitial(otherAgent, "Loyal");
			}
			else if (otherAgent.agentName == "Mayor")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
		}
		if (this.agent.agentName == "Firefighter")
		{
			if (otherAgent.agentName == "Firefighter")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
		}
		if (this.agent.agentName == "Shopkeeper" || (this.agent.startingChunkRealDescription == "Mall" && this.agent.ownerID != 0))
		{
			if (otherAgent.statusEffects.hasTrait("Unlikeable") || otherAgent.statusEffects.hasTrait("Naked"))
			{
				if (!otherAgent.statusEffects.hasTrait("Likeable") && !otherAgent.statusEffects.hasTrait("Likeable2") && !otherAgent.transforming && !this.QuestInvolvement(otherAgent))
				{
					this.SetStrikes(otherAgent, 2);
				}
			}
		}
		if (this.agent.agentName == "OfficeDrone" && this.agent.ownerID != 0 && (otherAgent.statusEffects.hasTrait("Unlikeable") || otherAgent.statusEffects.hasTrait("Naked")) && !otherAgent.statusEffects.hasTrait("Likeable") && !otherAgent.statusEffects.hasTrait("Likeable2") && !otherAgent.transforming && !otherAgent.oma.notReadyToEnterLevel && !this.QuestInvolvement(otherAgent))
		{
			this.SetStrikes(otherAgent, 2);
		}
		if (this.agent.agentName == "Clerk" && this.agent.ownerID != otherAgent.ownerID && (otherAgent.statusEffects.hasTrait("Unlikeable") || otherAgent.statusEffects.hasTrait("Naked")) && this.agent.startingChunkRealDescription != "DeportationCenter" && !otherAgent.statusEffects.hasTrait("Likeable") && !otherAgent.statusEffects.hasTrait("Likeable2") && !otherAgent.transforming && !otherAgent.oma.notReadyToEnterLevel && !this.QuestInvolvement(otherAgent))
		{
			this.SetStrikes(otherAgent, 2);
		}
		// Trait-driven hatred is one-way: the Scientist starts Hateful with hate 5 toward an agent
		// with HatesScientist. Gorillas do the same toward HatesGorilla and are Aligned with each
		// other.
		if (this.agent.agentName == "Scientist" && otherAgent.statusEffects.hasTrait("HatesScientist") && !otherAgent.transforming && !this.QuestInvolvement(otherAgent))
		{
			this.SetRelInitial(otherAgent, "Hateful");
			this.SetRelHate(otherAgent, 5);
		}
		if (this.agent.agentName == "Gorilla")
		{
			if (otherAgent.agentName == "Gorilla")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			if (otherAgent.statusEffects.hasTrait("HatesGorilla") && !otherAgent.transforming && !this.QuestInvolvement(otherAgent))
			{
				this.SetRelInitial(otherAgent, "Hateful");
				this.SetRelHate(otherAgent, 5);
			}
		}
		// Vampires and WerewolfB hate each other both ways with hate 5. The check appears twice so
		// the pair is handled whichever of them calls.
		if (this.agent.agentName == "Vampire" && otherAgent.agentName == "WerewolfB" && !otherAgent.transforming && !this.QuestInvolvement(otherAgent))
		{
			this.SetRelInitial(otherAgent, "Hateful");
			otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
			this.SetRelHate(otherAgent, 5);
			otherAgent.relationships.SetRelHate(this.agent, 5);
		}
		if (this.agent.agentName == "WerewolfB" && otherAgent.agentName == "Vampire" && !otherAgent.transforming && !this.QuestInvolvement(otherAgent))
		{
			this.SetRelInitial(otherAgent, "Hateful");
			otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
			this.SetRelHate(otherAgent, 5);
			otherAgent.relationships.SetRelHate(this.agent, 5);
		}
		// Slaves from the same nonzero starting chunk are Aligned with each other.
		if (this.agent.agentName == "Slave" && otherAgent.agentName == "Slave" && otherAgent.startingChunk == this.agent.startingChunk && this.agent.startingChunk != 0)
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
		}
		// A Slave wearing a SlaveHelmet is Submissive to a Slavemaster from the same chunk, and
		// the master is Aligned back. The server records the master in slaveOwners. The mirrored
		// block below covers the call made from the master's side.
		if (this.agent.agentName == "Slave" && otherAgent.agentName == "Slavemaster" && otherAgent.startingChunk == this.agent.startingChunk && this.agent.startingChunk != 0)
		{
			bool flag = false;
			if (this.agent.inventory.equippedArmorHead != null && this.agent.inventory.equippedArmorHead.invItemName == "SlaveHelmet")
			{
				flag = true;
			}
			if (flag)
			{
				this.SetRelInitial(otherAgent, "Submissive");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
				if (!this.agent.slaveOwners.Contains(otherAgent) && this.gc.serverPlayer)
				{
					this.agent.slaveOwners.Add(otherAgent);
				}
			}
		}
		if (this.agent.agentName == "Slavemaster" && otherAgent.agentName == "Slave" && otherAgent.startingChunk == this.agent.startingChunk && this.agent.startingChunk != 0)
		{
			bool flag2 = false;
			if (otherAgent.inventory.equippedArmorHead != null && otherAgent.inventory.equippedArmorHead.invItemName == "SlaveHelmet")
			{
				flag2 = true;
			}
			if (flag2)
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Submissive");
				if (!otherAgent.slaveOwners.Contains(this.agent) && this.gc.serverPlayer)
				{
					otherAgent.slaveOwners.Add(this.agent);
				}
			}
		}
		// Gang members are Aligned with their own gang. Toward HatesCrepes or HatesBlahds agents
		// they start one-way Hateful, unless either side has superSpecialAbility, in which case
		// both are Friendly.
		if (this.agent.agentName == "Gangbanger")
		{
			if (otherAgent.agentName == "Gangbanger")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			if (otherAgent.statusEffects.hasTrait("HatesCrepes"))
			{
				if (!otherAgent.transforming && !this.QuestInvolvement(otherAgent))
				{
					if (otherAgent.oma.superSpecialAbility || this.agent.oma.superSpecialAbility)
					{
						this.SetRelInitial(otherAgent, "Friendly");
						otherAgent.relationships.SetRelInitial(this.agent, "Friendly");
					}
					else
					{
						this.SetRelInitial(otherAgent, "Hateful");
						this.SetRelHate(otherAgent, 5);
					}
				}
			}
		}
		if (this.agent.agentName == "GangbangerB")
		{
			if (otherAgent.agentName == "GangbangerB")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			if (otherAgent.statusEffects.hasTrait("HatesBlahds"))
			{
				if (!otherAgent.transforming && !this.QuestInvolvement(otherAgent))
				{
					if (otherAgent.oma.superSpecialAbility || this.agent.oma.superSpecialAbility)
					{
						this.SetRelInitial(otherAgent, "Friendly");
						otherAgent.relationships.SetRelInitial(this.agent, "Friendly");
					}
					else
					{
						this.SetRelInitial(otherAgent, "Hateful");
						this.SetRelHate(otherAgent, 5);
					}
				}
			}
		}
		if (this.agent.agentName == "Mafia" && otherAgent.agentName == "Mafia")
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
		}
		// Bouncers in the same nonzero chunk are Aligned with agents sharing their nonzero owner.
		// Owner 99 gives a one-way Aligned toward any owned agent. Outdoors, non-prisoners are met
		// as mutual Friendly.
		if (this.agent.agentName == "Bouncer" && otherAgent.startingChunk == this.agent.startingChunk && this.agent.startingChunk != 0)
		{
			if (otherAgent.ownerID == this.agent.ownerID && otherAgent.ownerID != 0)
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			else if (this.agent.ownerID == 99 && otherAgent.ownerID != 0)
			{
				this.SetRelInitial(otherAgent, "Aligned");
			}
			else if (otherAgent.prisoner == 0 && !this.gc.tileInfo.IsIndoors(this.agent.tr.position))
			{
				this.SetRelInitial(otherAgent, "Friendly");
				otherAgent.relationships.SetRelInitial(this.agent, "Friendly");
			}
		}
		// Guards follow the Bouncer ownership rules but have no Friendly fallback.
		if ((this.agent.agentName == "Guard" || this.agent.agentName == "Guard2") && otherAgent.startingChunk == this.agent.startingChunk && this.agent.startingChunk != 0 && otherAgent.ownerID == this.agent.ownerID && otherAgent.ownerID != 0)
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
		}
		else if ((this.agent.agentName == "Guard" || this.agent.agentName == "Guard2") && otherAgent.startingChunk == this.agent.startingChunk && this.agent.startingChunk != 0 && this.agent.ownerID == 99 && otherAgent.ownerID != 0)
		{
			this.SetRelInitial(otherAgent, "Aligned");
		}
		// Robots and players hate each other with hate 5.
		if (this.agent.agentName == "Robot" && otherAgent.isPlayer > 0)
		{
			this.SetRelInitial(otherAgent, "Hateful");
			otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
			this.SetRelHate(otherAgent, 5);
			otherAgent.relationships.SetRelHate(this.agent, 5);
		}
		// Cannibals are Aligned with each other. Toward a CannibalsNeutral agent both sides are
		// set Neutral with hate 0; the Cannibal's starting type is also sent to clients. Players,
		// and for war-zone cannibals any non-object agent, start Hateful unless the
		// CannibalsDontAttack challenge is active.
		if (this.agent.agentName == "Cannibal")
		{
			if (otherAgent.agentName == "Cannibal")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			else if (otherAgent.statusEffects.hasTrait("CannibalsNeutral"))
			{
				this.SetRelHate(otherAgent, 0);
				this.SetRelInitial(otherAgent, "Neutral", true);
				otherAgent.relationships.SetRelHate(this.agent, 0);
				otherAgent.relationships.SetRelInitial(this.agent, "Neutral");
			}
			else if (otherAgent.isPlayer > 0 || (this.agent.warZoneAgent && !otherAgent.objectAgent))
			{
				if (!this.gc.challenges.Contains("CannibalsDontAttack") && !otherAgent.statusEffects.hasTrait("CannibalsNeutral"))
				{
					this.SetRelInitial(otherAgent, "Hateful");
					this.SetRelHate(otherAgent, 5);
				}
			}
		}
		// Soldiers are Aligned with each other and start mutual hate 5 with Cannibals, unless the
		// challenge or traits rule it out.
		if (this.agent.agentName == "Soldier")
		{
			if (otherAgent.agentName == "Soldier")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			if (otherAgent.agentName == "Cannibal" && !this.gc.challenges.Contains("CannibalsDontAttack") && !this.agent.statusEffects.hasTrait("CannibalsNeutral") && !otherAgent.statusEffects.hasTrait("Likeable") && !otherAgent.statusEffects.hasTrait("Likeable2") && !otherAgent.transforming && !this.QuestInvolvement(otherAgent))
			{
				this.SetRelInitial(otherAgent, "Hateful");
				otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
				this.SetRelHate(otherAgent, 5);
				otherAgent.relationships.SetRelHate(this.agent, 5);
			}
		}
		// A DrugDealer and an agent sharing its nonzero owner and chunk make that agent count as
		// guilty. The check runs from both sides of the pair.
		if (this.agent.agentName == "DrugDealer" && otherAgent.startingChunk == this.agent.startingChunk && this.agent.startingChunk != 0 && this.agent.ownerID == otherAgent.ownerID && otherAgent.ownerID != 0)
		{
			otherAgent.oma.mustBeGuilty = true;
		}
		if (otherAgent.agentName == "DrugDealer" && this.agent.startingChunk == otherAgent.startingChunk && otherAgent.startingChunk != 0 && this.agent.ownerID == otherAgent.ownerID && this.agent.ownerID != 0)
		{
			this.agent.oma.mustBeGuilty = true;
		}
		// A Naked agent and an enforcer hate each other with hate 5, unless Likeable traits,
		// transforming or quest roles apply. The check runs only for a local player or against an
		// enforcer without a player color.
		if (this.agent.statusEffects.hasTrait("Naked") && otherAgent.enforcer && !this.agent.statusEffects.hasTrait("Likeable") && !this.agent.statusEffects.hasTrait("Likeable2") && !this.agent.transforming && ((this.agent.localPlayer || otherAgent.playerColor == 0) && !this.QuestInvolvement(otherAgent)))
		{
			this.SetRelInitial(otherAgent, "Hateful");
			otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
			this.SetRelHate(otherAgent, 5);
			otherAgent.relationships.SetRelHate(this.agent, 5);
		}
		// A Hologram is hated, and hates back with hate 25, by any non-player that is not Aligned,
		// Loyal or Submissive to at least one player.
		if (this.agent.agentName == "Hologram" && otherAgent.isPlayer == 0)
		{
			bool flag3 = true;
			List<Agent> list = this.gc.playerAgentList;
			for (int i = 0; i < list.Count; i++)
			{
				string rel = otherAgent.relationships.GetRel(list[i]);
				if (rel == "Aligned" || rel == "Loyal" || rel == "Submissive")
				{
					flag3 = false;
				}
			}
			if (flag3)
			{
				this.SetRelInitial(otherAgent, "Hateful");
				otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
				this.SetRelHate(otherAgent, 25);
				otherAgent.relationships.SetRelHate(this.agent, 25);
			}
		}
		if (this.agent.agentName == "ObjectAgent" && this.agent.assignedObjectReal != null && this.agent.assignedObjectReal.owner == otherAgent.ownerID && otherAgent.ownerID != 0 && !this.agent.assignedObjectReal.ora.onFire)
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
		}
		// Agents sharing a positive owner and a nonzero chunk or sector become mutually Aligned
		// unless already Hateful or zombified. Unless this agent was possessed, the co-worker also
		// takes on this agent's stance toward each player it still feels nothing about: Aligned
		// (when not random-aligned) stays Aligned, and Hostile becomes Annoyed.
		if (this.agent.ownerID == otherAgent.ownerID && otherAgent.ownerID > 0 && !this.agent.zombified && !otherAgent.zombified && (this.agent.startingChunk == otherAgent.startingChunk && this.agent.startingChunk != 0 || (this.agent.startingSector == otherAgent.startingSector && this.agent.startingSector != 0)) && this.GetRel(otherAgent) != "Hateful")
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			if (!this.agent.wasPossessed)
			{
				List<Agent> list2 = this.gc.playerAgentList;
				for (int j = 0; j < list2.Count; j++)
				{
					Agent agent = list2[j];
					string rel2 = otherAgent.relationships.GetRel(agent);
					if (rel2 == string.Empty || rel2 == "Neutral")
					{
						Relationship relationship = this.GetRelationship(agent);
						relStatus relTypeCode = relationship.relTypeCode;
						if (relTypeCode == relStatus.Aligned || relTypeCode == relStatus.Hostile)
						{
							if (relTypeCode == relStatus.Aligned && !relationship.randomPeopleAligned)
							{
								otherAgent.relationships.SetRelInitial(agent, "Aligned");
							}
							if (relTypeCode == relStatus.Hostile)
							{
								otherAgent.relationships.SetRelInitial(agent, "Annoyed");
							}
						}
					}
				}
			}
		}
		if (this.agent.arenaBattler && otherAgent.arenaBattler)
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
		}
		// Player trait effects toward groups: Hobos become Loyal, Mafia become Aligned, and an
		// agent of the same name that is still Neutral becomes Friendly.
		if (this.agent.statusEffects.hasTrait("GenericAgentsAligned") && otherAgent.agentName == "Hobo")
		{
			otherAgent.relationships.SetRelInitial(this.agent, "Loyal");
		}
		if (this.agent.statusEffects.hasTrait("MafiaAligned") && otherAgent.agentName == "Mafia")
		{
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
		}
		if (this.agent.statusEffects.hasTrait("DontHitOwnKind") && otherAgent.agentName == this.agent.agentName && otherAgent.relationships.GetRelCode(this.agent) == relStatus.Neutral)
		{
			otherAgent.relationships.SetRelInitial(this.agent, "Friendly");
		}
		// The three cases are exclusive, so at most one applies to a still-Neutral pair. Likeable
		// visitors are greeted Friendly, or Loyal with Likeable2 or a superSpecialAbility
		// Bartender. Unlikeable visitors get one strike. Suspicious visitors get two strikes from
		// shop staff. Inhuman and zombified agents take no part.
		if (this.GetRel(otherAgent) == "Neutral" && ((this.agent.oma.modProtectsProperty != 1 || this.agent.dontLeavePost) && (otherAgent.statusEffects.hasTrait("Likeable") || otherAgent.statusEffects.hasTrait("Likeable2"))) && !this.agent.inhuman && !this.agent.zombified)
		{
			if (otherAgent.agentName == "Bartender" && otherAgent.oma.superSpecialAbility)
			{
				this.SetRelInitial(otherAgent, "Loyal");
			}
			else if (otherAgent.statusEffects.hasTrait("Likeable2"))
			{
				this.SetRelInitial(otherAgent, "Loyal");
			}
			else
			{
				this.SetRelInitial(otherAgent, "Friendly");
			}
		}
		else if (this.GetRel(otherAgent) == "Neutral" && otherAgent.statusEffects.hasTrait("Unlikeable") && !this.agent.inhuman && !this.agent.zombified && (!this.QuestInvolvement(this.agent) || otherAgent.isPlayer == 0))
		{
			this.SetStrikes(otherAgent, 1);
		}
		else if ((this.agent.agentName == "Shopkeeper" || this.agent.agentName == "Bartender" || (this.agent.agentName == "OfficeDrone" && this.agent.startingChunkRealDescription == "OfficeBuilding") || this.agent.agentName == "Clerk" || (this.agent.startingChunkRealDescription == "Mall" && this.agent.ownerID != 0)) && this.agent.startingChunkRealDescription != "DeportationCenter" && this.GetRel(otherAgent) == "Neutral" && otherAgent.statusEffects.hasTrait("Suspicious") && this.agent.ownerID > 0 && (!this.QuestInvolvement(this.agent) || otherAgent.isPlayer == 0))
		{
			this.SetStrikes(otherAgent, 2);
		}
		// Bounty hunters secretly hate players and player-colored agents. LastSaw reveals the hate
		// once the hunter is within weapon range.
		if (otherAgent.bountyHunter && (this.agent.isPlayer > 0 || this.agent.playerColor != 0))
		{
			otherAgent.relationships.SetSecretHate(this.agent);
		}
		// A rioter turns a Neutral, Annoyed or Friendly stance toward a player into mutual hate 5.
		// Slaves are exempt, as are Hobos, Mafia and Cannibals toward a player whose trait
		// protects against them.
		if (this.agent.oma.rioter && otherAgent.isPlayer != 0)
		{
			string rel3 = this.agent.relationships.GetRel(otherAgent);
			if (otherAgent != this.agent && (rel3 == "Neutral" || rel3 == "Annoyed" || rel3 == "Friendly") && this.agent.agentName != "Slave" && (!otherAgent.statusEffects.hasTrait("GenericAgentsAligned") || this.agent.agentName != "Hobo") && (!otherAgent.statusEffects.hasTrait("MafiaAligned") || this.agent.agentName != "Mafia") && (!otherAgent.statusEffects.hasTrait("CannibalsNeutral") || this.agent.agentName != "Cannibal"))
			{
				this.SetRelInitial(otherAgent, "Hateful");
				otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
				this.SetRelHate(otherAgent, 5);
				otherAgent.relationships.SetRelHate(this.agent, 5);
			}
		}
		// Random alliances. choseRandomAligned is set before the roll, so each agent is rolled
		// only once per level. The chance is 7%, or 14% with RandomPeopleAligned2. A win makes the
		// pair mutually Aligned and flags the other agent's entry as randomPeopleAligned, which
		// AlignmentCheck and the co-worker rule above do not treat as a real alliance.
		if ((this.agent.statusEffects.hasTrait("RandomPeopleAligned") || this.agent.statusEffects.hasTrait("RandomPeopleAligned2")) && this.gc.levelType == "Normal" && (this.agent.isPlayer > 0 || this.agent.playerColor != 0) && !otherAgent.choseRandomAligned && !otherAgent.noRandomPeopleAligned && !this.agent.wasPossessing)
		{
			otherAgent.choseRandomAligned = true;
			int num = 7;
			if (this.agent.statusEffects.hasTrait("RandomPeopleAligned2"))
			{
				num = 14;
			}
			if (this.gc.percentChance(num) && otherAgent.isPlayer == 0 && otherAgent.questGiverQuest == null && otherAgent.questEnderQuest == null && otherAgent.rescueForQuest == null && otherAgent.relationships.GetRel(this.agent) != "Aligned" && otherAgent.agentName != "ButlerBot" && !otherAgent.arenaBattler && (this.agent.agentName != "Slavemaster" || (otherAgent.agentName != "Slavemaster" && !otherAgent.statusEffects.hasSpecialAbility("Enslave") && otherAgent.agentName != "Slave")))
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
				otherAgent.relationships.GetRelationship(this.agent).randomPeopleAligned = true;
			}
		}
		// Random secret hatred. An earlier decision is reused through choseSecretHate and
		// hasSecretHate. Since choseSecretHate is only set when hatred is applied, an agent whose
		// 7% roll failed is rolled again on later calls. cannotSecretHate vetoes the result, and
		// many agent types and stances are excluded.
		if (this.agent.statusEffects.hasTrait("RandomPeopleSecretHate") && this.gc.levelType == "Normal" && (this.agent.isPlayer > 0 || this.agent.playerColor != 0))
		{
			bool flag4 = false;
			if (otherAgent.choseSecretHate && otherAgent.hasSecretHate)
			{
				flag4 = true;
			}
			else if (otherAgent.choseSecretHate && !otherAgent.hasSecretHate)
			{
				flag4 = false;
			}
			else if (!otherAgent.choseSecretHate && this.gc.percentChance(7))
			{
				flag4 = true;
			}
			if (otherAgent.cannotSecretHate)
			{
				flag4 = false;
			}
			if (flag4 && otherAgent.isPlayer == 0 && otherAgent.questGiverQuest == null && otherAgent.questEnderQuest == null && otherAgent.rescueForQuest == null && otherAgent.relationships.GetRel(this.agent) != "Aligned" && otherAgent.relationships.GetRel(this.agent) != "Loyal" && otherAgent.relationships.GetRel(this.agent) != "Friendly" && !otherAgent.ghost && otherAgent.gang == 0 && otherAgent.agentName != "UpperCruster" && otherAgent.agentName != "ButlerBot" && otherAgent.agentName != "CopBot" && otherAgent.agentName != "Alien" && !otherAgent.enforcer && !otherAgent.arenaBattler && (this.agent.agentName != "Slavemaster" || (otherAgent.agentName != "Slavemaster" && !otherAgent.statusEffects.hasSpecialAbility("Enslave") && otherAgent.agentName != "Slave")))
			{
				otherAgent.relationships.SetSecretHate(this.agent);
				otherAgent.choseSecretHate = true;
				otherAgent.hasSecretHate = true;
			}
		}
		// Zombie-player rules, active when this agent has EveryoneHatesZombie. A non-player zombie
		// and a zombified agent stay Neutral with each other.
		if (this.agent.statusEffects.hasTrait("EveryoneHatesZombie") && this.gc.levelType == "Normal" && !otherAgent.objectAgent && (!otherAgent.statusEffects.hasTrait("EveryoneHatesZombie") || this.agent.agentName == "Zombie" || otherAgent.agentName == "Zombie" || this.agent.zombified || otherAgent.zombified))
		{
			if (this.agent.isPlayer == 0 && otherAgent.zombified)
			{
				this.agent.relationships.SetRelInitial(otherAgent, "Neutral");
				otherAgent.relationships.SetRelInitial(this.agent, "Neutral");
				this.agent.relationships.SetRelHate(otherAgent, 0);
				otherAgent.relationships.SetRelHate(this.agent, 0);
			}
			else if (this.agent.isPlayer == 0 && !otherAgent.zombified && otherAgent.agentName != "Zombie")
			{
				string text = "DontCare";
				if (otherAgent.zombieReaction == "Scared")
				{
					text = "Scared";
				}
				else if (otherAgent.zombieReaction == "Hateful")
				{
					text = "Hateful";
				}
				else if (otherAgent.zombieReaction == string.Empty || otherAgent.zombieReaction == null)
				{
					if (this.gc.percentChance(80) && !otherAgent.warZoneHero)
					{
						text = "Scared";
					}
					else
					{
						text = "Hateful";
					}
				}
				if (otherAgent.ghost || otherAgent.inhuman || (otherAgent.rescueForQuest != null && this.gc.levelFeeling != "Zombies"))
				{
					this.agent.relationships.SetRelInitial(otherAgent, "Neutral");
					otherAgent.relationships.SetRelInitial(this.agent, "Neutral");
				}
				else
				{
					this.agent.relationships.SetRelInitial(otherAgent, "Hateful");
					this.agent.relationships.SetRelHate(otherAgent, 25);
					if (text == "Hateful")
					{
						otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
						otherAgent.relationships.SetRelHate(this.agent, 5);
					}
					else
					{
						otherAgent.relationships.SetRelInitial(this.agent, "Neutral");
					}
				}
			}
			else
			{
				string text = "DontCare";
				if (otherAgent.zombieReaction == "Scared")
				{
					text = "Scared";
				}
				else if (otherAgent.zombieReaction == "Hateful")
				{
					text = "Hateful";
				}
				else if (otherAgent.zombieReaction == string.Empty || otherAgent.zombieReaction == null)
				{
					if (otherAgent.warZoneHero)
					{
						text = "Neutral";
					}
					else if (this.gc.percentChance(80) && otherAgent.killForQuest == null)
					{
						text = "Scared";
					}
					else
					{
						text = "Hateful";
					}
				}
				if (otherAgent.cannotSecretHate)
				{
					text = "Scared";
				}
				if (text == "Hateful" || text == "Scared")
				{
					this.SetupZombieReaction(text, otherAgent);
				}
			}
		}
		// Under the EveryoneHatesYou challenge, ordinary non-players that are not already allied
		// start Hateful with hate 5 toward players and player-colored agents.
		if (this.gc.challenges.Contains("EveryoneHatesYou") && this.gc.levelType == "Normal" && (this.agent.isPlayer > 0 || this.agent.playerColor != 0) && otherAgent.isPlayer == 0 && otherAgent.questGiverQuest == null && otherAgent.questEnderQuest == null && otherAgent.rescueForQuest == null && otherAgent.relationships.GetRel(this.agent) != "Aligned" && otherAgent.relationships.GetRel(this.agent) != "Loyal" && !otherAgent.zombified && !otherAgent.ghost)
		{
			otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
			otherAgent.relationships.SetRelHate(this.agent, 5);
		}
		// Killer robots hate everyone and are hated in return, set from both sides of the pair.
		if (this.agent.killerRobot)
		{
			this.agent.relationships.SetRelInitial(otherAgent, "Hateful");
			this.agent.relationships.SetRelHate(otherAgent, 5);
		}
		if (otherAgent.killerRobot)
		{
			otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
			otherAgent.relationships.SetRelHate(this.agent, 5);
		}
	}

	/// <summary>
	/// Stores otherAgent's reaction to this EveryoneHatesZombie agent, unless it is a player, has a
	/// quest role, is already friendly, or is a ghost, inhuman or a zombie. A Hateful reaction
	/// toward a player becomes secret hate, revealed on sight by LastSaw. Toward a non-player it
	/// becomes open Hateful with hate 5.
	/// </summary>
	public void SetupZombieReaction(string zombieReaction, Agent otherAgent)
	{
		if (otherAgent.isPlayer == 0 && otherAgent.questGiverQuest == null && otherAgent.questEnderQuest == null && otherAgent.rescueForQuest == null && otherAgent.relationships.GetRel(this.agent) != "Aligned" && otherAgent.relationships.GetRel(this.agent) != "Loyal" && otherAgent.relationships.GetRel(this.agent) != "Friendly" && !otherAgent.ghost && !otherAgent.inhuman && !otherAgent.zombified && otherAgent.agentName != "Zombie" && this.agent.statusEffects.hasTrait("EveryoneHatesZombie"))
		{
			if (zombieReaction == "Hateful")
			{
				otherAgent.zombieReaction = "Hateful";
				if (this.agent.isPlayer != 0)
				{
					otherAgent.relationships.SetSecretHate(this.agent);
					otherAgent.choseSecretHate = true;
					otherAgent.hasSecretHate = true;
				}
				else
				{
					otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
					otherAgent.relationships.SetRelHate(this.agent, 5);
				}
			}
			else
			{
				otherAgent.zombieReaction = "Scared";
			}
		}
	}

	/// <summary>
	/// True unless a trait-based hatred links the pair in either direction (HatesBlahds,
	/// HatesCrepes, HatesScientist or HatesGorilla against the matching agent name).
	/// </summary>
	public bool RelForRescueQuestOkay(Agent otherAgent)
	{
		return (!this.agent.statusEffects.hasTrait("HatesBlahds") || !(otherAgent.agentName == "GangbangerB")) && (!otherAgent.statusEffects.hasTrait("HatesBlahds") || !(this.agent.agentName == "GangbangerB")) && (!this.agent.statusEffects.hasTrait("HatesCrepes") || !(otherAgent.agentName == "Gangbanger")) && ((!otherAgent.statusEffects.hasTrait("HatesCrepes") || !(this.agent.agentName == "Gangbanger")) && (!this.agent.statusEffects.hasTrait("HatesScientist") || !(otherAgent.agentName == "Scientist")) && ((!otherAgent.statusEffects.hasTrait("HatesScientist") || !(this.agent.agentName == "Scientist")) && (!this.agent.statusEffects.hasTrait("HatesGorilla") || !(otherAgent.agentName == "Gorilla")))) && (!otherAgent.statusEffects.hasTrait("HatesGorilla") || !(this.agent.agentName == "Gorilla"));
	}

	/// <summary>
	/// Name-only variant: false for a Gangbanger and GangbangerB pair or a Gorilla and Scientist
	/// pair in either order.
	/// </summary>
	public bool RelForRescueQuestOkayMult(string otherAgentName)
	{
		return (!(this.agent.agentName == "Gangbanger") || !(otherAgentName == "GangbangerB")) && (!(otherAgentName == "Gangbanger") || !(this.agent.agentName == "GangbangerB")) && (!(this.agent.agentName == "GangbangerB") || !(otherAgentName == "Gangbanger")) && (!(otherAgentName == "GangbangerB") || !(this.agent.agentName == "Gangbanger")) && (!(this.agent.agentName == "Gorilla") || !(otherAgentName == "Scientist")) && (!(otherAgentName == "Gorilla") || !(this.agent.agentName == "Scientist")) && (!(this.agent.agentName == "Scientist") || !(otherAgentName == "Gorilla")) && (!(otherAgentName == "Scientist") || !(this.agent.agentName == "Gorilla"));
	}

	/// <summary>
	/// Turns hate and strikes into a relationship type. Code, hate and strikes are read once at
	/// entry, and the switch uses those values even if the strike handling above changes the type.
	/// For example: one strike plays the Strike1 reaction. Two strikes make a Neutral stance
	/// Annoyed. A third strike adds 5 hate, and the switch then sees an Annoyed code with hate 5
	/// and goes Hateful. SetRel acts only on the server, so these changes happen there.
	/// </summary>
	public void DetermineRel(Agent otherAgent, Relationship myRel)
	{
		relStatus relTypeCode = myRel.relTypeCode;
		float num = myRel.relHate;
		float relStrikes = myRel.relStrikes;
		// Three or more strikes add 5 hate on every call while the stance is mild, so hate keeps
		// rising with each re-evaluation.
		if ((relTypeCode == relStatus.Neutral || relTypeCode == relStatus.Friendly || relTypeCode == relStatus.Annoyed) && relStrikes >= 3f)
		{
			myRel.relHate += 5f;
			num = myRel.relHate;
		}
		// The first-strike reaction plays once per relationship. Dialogue and sound also require
		// that nobody nearby is already saying Strike1, that no setup or reset is running, and
		// that this machine is the server. The agent still turns to face the offender, and its
		// search indicator is stopped.
		if ((relTypeCode == relStatus.Neutral || relTypeCode == relStatus.Friendly || relTypeCode == relStatus.Annoyed) && relStrikes == 1f && !myRel.saidStrike1)
		{
			myRel.saidStrike1 = true;
			if (this.gc.loadComplete && this.agent.isPlayer == 0 && !otherAgent.justSpawned && !this.agent.justSpawned && !this.agent.objectAgent && !otherAgent.settingRelsLate && !this.agent.justHypnotized && this.agent.mostRecentGoalCode != goalType.Battle)
			{
				if (!this.agent.SomeoneSaying("Strike1") && !this.agent.currentlySettingUpStats && !otherAgent.currentlySettingUpStats && !this.resettingAllRelationships && this.gc.serverPlayer)
				{
					if (!this.agent.inhuman)
					{
						this.agent.SayDialogue("Strike1", null);
					}
					this.gc.audioHandler.Play(this.agent, "AgentAnnoyed");
				}
				this.agent.movement.RotateToObject(otherAgent.go);
				if (this.agent.stateIndicator != null)
				{
					if (this.agent.stateIndicator.curAnim == "SearchStatic")
					{
						this.gc.spawnerMain.SpawnStateIndicator(this.agent, "NoAnim");
					}
					else if (this.agent.stateIndicator.curAnim == "Search")
					{
						this.agent.stateIndicator.setSearchToNoAnim = true;
					}
				}
			}
		}
		else if ((relTypeCode == relStatus.Neutral || relTypeCode == relStatus.Friendly || relTypeCode == relStatus.Annoyed) && relStrikes == 2f)
		{
			if (relTypeCode != relStatus.Annoyed)
			{
				this.SetRel(otherAgent, "Annoyed", false);
			}
			if (this.gc.loadComplete && myRel.annoyedCountdown == 10f && !myRel.saidStrike2)
			{
				myRel.saidStrike2 = true;
				if (this.agent.isPlayer == 0 && !otherAgent.justSpawned && !this.agent.justSpawned && !this.agent.objectAgent && !otherAgent.settingRelsLate && !this.agent.justHypnotized && this.agent.mostRecentGoalCode != goalType.Battle)
				{
					if (!this.agent.SomeoneSaying("Strike2") && !this.agent.SomeoneSaying("Strike2Owner") && !this.agent.SomeoneSaying("AnnoyedGetOut") && !this.agent.currentlySettingUpStats && !otherAgent.currentlySettingUpStats && !this.resettingAllRelationships && !this.agent.oma.hidden && this.gc.serverPlayer)
					{
						if (!this.agent.inhuman)
						{
							if (this.agent.ownerID > 0 && !this.agent.hasFled)
							{
								this.agent.SayDialogue("Strike2Owner", null);
							}
							else
							{
								this.agent.SayDialogue("Strike2", null);
							}
						}
						this.gc.audioHandler.Play(this.agent, "AgentAnnoyed");
					}
					this.agent.movement.RotateToObject(otherAgent.go);
					this.agent.cantSleep = true;
					if (this.agent.stateIndicator != null)
					{
						if (this.agent.stateIndicator.curAnim == "SearchStatic")
						{
							this.gc.spawnerMain.SpawnStateIndicator(this.agent, "NoAnim");
						}
						else if (this.agent.stateIndicator.curAnim == "Search")
						{
							this.agent.stateIndicator.setSearchToNoAnim = true;
						}
					}
				}
			}
		}
		switch (relTypeCode)
		{
		// Neutral and Friendly move on hate: below 0 gives Friendly, 5 or more gives Hateful, and
		// anything above 0 gives Annoyed. A hate of 0 keeps the current type.
		case relStatus.Neutral:
			if (num < 0f)
			{
				this.SetRel(otherAgent, "Friendly", false);
				return;
			}
			if (num >= 5f)
			{
				this.SetRel(otherAgent, "Hateful", false);
				return;
			}
			if (num > 0f)
			{
				this.SetRel(otherAgent, "Annoyed", false);
				return;
			}
			break;
		case relStatus.Friendly:
			if (num < 0f)
			{
				this.SetRel(otherAgent, "Friendly", false);
				return;
			}
			if (num >= 5f)
			{
				this.SetRel(otherAgent, "Hateful", false);
				return;
			}
			if (num > 0f)
			{
				this.SetRel(otherAgent, "Annoyed", false);
				return;
			}
			break;
		// Submissive, Hostile and Aligned are never changed by hate or strikes here.
		case relStatus.Submissive:
			break;
		case relStatus.Hostile:
			break;
		case relStatus.Aligned:
			break;
		// Loyal ignores small grudges and breaks only at hate 5 or more.
		case relStatus.Loyal:
			if (num >= 5f)
			{
				this.SetRel(otherAgent, "Hateful", false);
				return;
			}
			break;
		// Annoyed softens to Neutral below 0 and hardens to Hateful at 5 or more. An Annoyed
		// stance with no strikes gets one, which re-enters DetermineRel through SetStrikes.
		case relStatus.Annoyed:
			if (num < 0f)
			{
				this.SetRel(otherAgent, "Neutral", false);
			}
			else if (num >= 5f)
			{
				this.SetRel(otherAgent, "Hateful", false);
			}
			if (relStrikes < 1f)
			{
				this.SetStrikes(otherAgent, 1);
				return;
			}
			break;
		default:
			return;
		}
	}

	/// <summary>
	/// When this agent turns Hateful toward a player while holding a job or employed by that
	/// player, it drops the job, stops following that player, loses that employer, clears its
	/// traversable setting and runs LeaveParty.
	/// </summary>
	public void CancelJob(Agent otherAgent, string relType)
	{
		if ((this.agent.job != string.Empty || this.agent.employer == otherAgent) && otherAgent.isPlayer > 0 && relType == "Hateful")
		{
			this.agent.job = string.Empty;
			this.agent.jobCode = jobType.None;
			this.agent.jobBig = string.Empty;
			this.agent.jobBigCode = jobType.None;
			if (this.agent.following == otherAgent)
			{
				this.agent.SetFollowing(null);
			}
			if (this.agent.employer == otherAgent)
			{
				this.agent.SetEmployer(null);
			}
			this.agent.SetTraversable(string.Empty);
			this.LeaveParty(this.agent);
		}
	}

	/// <summary>
	/// Coroutine that makes this agent join otherAgent's party after one frame. During that frame
	/// joiningParty is true. It then waits until otherAgent is ready to enter the level, except
	/// that an uncolored agent that is not yet ready is not waited for. After that it sets up
	/// following and employment, applies the stance tied to joinType, and brings the follower in
	/// line with the rest of the party.
	/// </summary>
	public IEnumerator joinPartyDelay(Agent otherAgent, string joinType)
	{
		this.joiningParty = true;
		yield return null;
		this.joiningParty = false;
		if (otherAgent.playerColor != 0 || !otherAgent.oma.notReadyToEnterLevel)
		{
			while (otherAgent.oma.notReadyToEnterLevel)
			{
				yield return null;
			}
		}
		if (this.CanJoinParty(otherAgent))
		{
			this.agent.job = "Follow";
			this.agent.jobCode = jobType.Follow;
			this.agent.SetFollowing(otherAgent);
			this.agent.SetEmployer(otherAgent);
			this.agent.SetTraversable(string.Empty);
			this.agent.SetFormerEmployer(otherAgent);
			this.JoinParty(otherAgent, joinType);
			// Hired protection becomes Loyal unless already Aligned, and its kill count for the
			// employer starts again at 0.
			if (joinType == "HireAsProtection")
			{
				if (this.agent.relationships.GetRel(otherAgent) != "Aligned")
				{
					this.agent.relationships.SetRel(otherAgent, "Loyal");
				}
				this.agent.killsForEmployer = 0;
			}
			else if (joinType == "HireUnofficially")
			{
				otherAgent.GetComponent<Relationships>().SetRel(this.agent, "Aligned");
				this.agent.relationships.SetRel(otherAgent, "Aligned");
			}
			else if (joinType == "GetZombie")
			{
				otherAgent.GetComponent<Relationships>().SetRel(this.agent, "Aligned");
				this.agent.relationships.SetRel(otherAgent, "Aligned");
				for (int i = 0; i < this.gc.agentList.Count; i++)
				{
					Agent agent = this.gc.agentList[i];
					if (agent != otherAgent && agent != this.agent && (agent.isPlayer != 0 || agent.employer != null))
					{
						this.agent.relationships.SetRel(agent, "Aligned");
						agent.relationships.SetRel(this.agent, "Aligned");
					}
				}
			}
			else if (joinType == "GetSlave")
			{
				if (this.agent.relationships.GetRel(otherAgent) != "Aligned")
				{
					this.agent.relationships.SetRel(otherAgent, "Submissive");
				}
				List<Agent> list = this.gc.playerAgentList;
				for (int j = 0; j < list.Count; j++)
				{
					Agent agent2 = list[j];
					if (agent2 != otherAgent)
					{
						this.agent.relationships.SetRel(agent2, "Neutral");
					}
				}
				for (int k = 0; k < this.gc.agentList.Count; k++)
				{
					Agent agent3 = this.gc.agentList[k];
					if (agent3.slaveOwners.Contains(otherAgent) && agent3 != this.agent && agent3 != otherAgent)
					{
						this.agent.relationships.SetRel(agent3, "Loyal");
						agent3.relationships.SetRel(this.agent, "Loyal");
					}
					else if (Vector2.Distance(agent3.tr.position, this.agent.tr.position) < agent3.LOSRange / this.agent.hardToSeeFromDistance && agent3 != this.agent && agent3 != otherAgent && agent3.relationships.GetRel(this.agent) == "Hateful")
					{
						this.agent.relationships.SetRel(agent3, "Neutral");
						agent3.relationships.SetRel(this.agent, "Neutral");
					}
				}
				this.agent.slaveOwners.Clear();
				this.agent.slaveOwners.Add(otherAgent);
				this.agent.canGoBetweenLevels = true;
				this.agent.gc.playerAgent.objectMult.ChangeSlaveOwners(this.agent);
				this.agent.SetGettingArrestedByAgent(null);
			}
			// Every other player or follower that the new member is not Aligned with is brought
			// into the party's stance. If the member is Submissive to its employer, the pair
			// become mutually Submissive. If the other agent is Loyal or Aligned to the same
			// employer, the pair become mutually Loyal, with hate reset to 0 first.
			for (int l = 0; l < this.gc.agentList.Count; l++)
			{
				Agent agent4 = this.gc.agentList[l];
				if (agent4 != this.agent && agent4 != otherAgent)
				{
					if ((agent4.employer != null || (agent4.isPlayer != 0 && agent4 != this.agent.employer)) && (this.agent.relationships.GetRelCode(agent4) != relStatus.Aligned && agent4.relationships.GetRelCode(this.agent) != relStatus.Aligned) && (this.agent.relationships.GetRelCode(otherAgent) == relStatus.Aligned || this.agent.relationships.GetRelCode(otherAgent) == relStatus.Loyal || this.agent.relationships.GetRel(otherAgent) == "Submissive"))
					{
						if (this.agent.relationships.GetRel(otherAgent) == "Submissive")
						{
							this.agent.relationships.SetRelHate(agent4, 0);
							agent4.relationships.SetRelHate(this.agent, 0);
							this.agent.relationships.SetRel(agent4, "Submissive");
							agent4.relationships.SetRel(this.agent, "Submissive");
						}
						else if (agent4.relationships.GetRelCode(otherAgent) == relStatus.Loyal)
						{
							this.agent.relationships.SetRelHate(agent4, 0);
							agent4.relationships.SetRelHate(this.agent, 0);
							this.agent.relationships.SetRel(agent4, "Loyal");
							agent4.relationships.SetRel(this.agent, "Loyal");
						}
						else if (agent4.relationships.GetRelCode(otherAgent) == relStatus.Aligned)
						{
							this.agent.relationships.SetRelHate(agent4, 0);
							agent4.relationships.SetRelHate(this.agent, 0);
							this.agent.relationships.SetRel(agent4, "Loyal");
							agent4.relationships.SetRel(this.agent, "Loyal");
						}
					}
					// A superSpecialAbility employer from one gang who recruits from the rival
					// gang makes each of its own gang members mutually Loyal with every rival
					// member it was Hostile to.
					if (otherAgent.oma.superSpecialAbility)
					{
						if (otherAgent.agentName == "Gangbanger" && this.agent.agentName == "GangbangerB" && agent4.agentName == "Gangbanger")
						{
							for (int j = 0; j < this.gc.agentList.Count; j++)
							{
								Agent agent5 = this.gc.agentList[j];
								if (agent5.agentName == "GangbangerB" && agent4.relationships.GetRelCode(agent5) == relStatus.Hostile)
								{
									agent5.relationships.SetRelHate(agent4, 0);
									agent4.relationships.SetRelHate(agent5, 0);
									agent5.relationships.SetRel(agent4, "Loyal");
									agent4.relationships.SetRel(agent5, "Loyal");
								}
							}
						}
						else if (otherAgent.agentName == "GangbangerB" && this.agent.agentName == "Gangbanger" && agent4.agentName == "GangbangerB")
						{
							for (int j = 0; j < this.gc.agentList.Count; j++)
							{
								Agent agent6 = this.gc.agentList[j];
								if (agent6.agentName == "Gangbanger" && agent4.relationships.GetRelCode(agent6) == relStatus.Hostile)
								{
									agent6.relationships.SetRelHate(agent4, 0);
									agent4.relationships.SetRelHate(agent6, 0);
									agent6.relationships.SetRel(agent4, "Loyal");
									agent4.relationships.SetRel(agent6, "Loyal");
								}
							}
						}
					}
				}
			}
			// Slaves whose only owner is this agent start following it.
			for (int l = 0; l < this.gc.agentList.Count; l++)
			{
				Agent agent7 = this.gc.agentList[l];
				if (agent7.slaveOwners.Contains(this.agent) && agent7.slaveOwners.Count == 1)
				{
					agent7.SetFollowing(this.agent);
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Every path returns true. The side effect varies: a Hostile or Annoyed stance is wiped to
	/// Aligned with hate 0, unless this agent was enslaved by a player. SetRelHate does not lower
	/// hate of 5 or more, but SetRel still sets Aligned, and DetermineRel never changes an Aligned
	/// stance.
	/// </summary>
	public bool CanJoinParty(Agent interactingAgent)
	{
		if (this.GetRelCode(interactingAgent) != relStatus.Hostile && this.GetRelCode(interactingAgent) != relStatus.Annoyed)
		{
			return true;
		}
		if (!this.agent.enslavedByPlayer)
		{
			this.SetRelHate(interactingAgent, 0);
			this.SetRel(interactingAgent, "Aligned", false);
			return true;
		}
		return true;
	}

	public void JoinParty(Agent interactingAgent)
	{
		this.JoinParty(interactingAgent, string.Empty);
	}

	/// <summary>
	/// Applies joining effects. Follower health changes unless the agent came from the previous
	/// level and fewer than 5 seconds have passed since load. The employer's AboveTheLaw status is
	/// passed on. For every agent with no Hateful or Aligned stance in either direction, stances
	/// are reshaped to match the employer's friendships.
	/// </summary>
	public void JoinParty(Agent interactingAgent, string joinType)
	{
		if (this.CanJoinParty(interactingAgent))
		{
			if (this.agent.npcFromPreviousLevel <= 0 || this.gc.timeSinceLoad >= 5f)
			{
				this.agent.settingNewHealth = true;
				if (interactingAgent != null)
				{
					// Which endurance flag is set depends on the employer's traits, then endurance
					// is reapplied. Health is refilled to the new maximum after a delay, except
					// for slaves.
					if (interactingAgent.statusEffects.hasTrait("FollowersExtraHealth"))
					{
						this.agent.halfEndurancePlus = true;
					}
					else if (interactingAgent.statusEffects.hasTrait("FollowersExtraHealth2"))
					{
						this.agent.halfEndurancePlus2 = true;
					}
					else
					{
						this.agent.halfEndurance = true;
					}
				}
				else
				{
					this.agent.halfEndurance = true;
				}
				this.agent.SetEndurance(this.agent.enduranceStatMod);
				if (joinType != "GetSlave")
				{
					this.agent.StartCoroutine(this.agent.SetHealthDelay(this.agent.healthMax));
				}
			}
			if (interactingAgent.aboveTheLaw)
			{
				this.agent.statusEffects.AddStatusEffect("AboveTheLaw");
			}
			for (int i = 0; i < this.gc.agentList.Count; i++)
			{
				Agent agent = this.gc.agentList[i];
				// The party's friends become the follower's friends. Quest givers drop Annoyed
				// stances to mutual Neutral. Agents Friendly to the employer become mutual
				// Friendly. If the follower is Aligned or Loyal to the employer, agents Loyal or
				// Aligned to it become mutual Loyal when one of the two works for that employer,
				// and mutual Friendly otherwise.
				if (this.agent.relationships.GetRel(agent) != "Hateful" && agent.relationships.GetRel(this.agent) != "Hateful" && this.agent.relationships.GetRel(agent) != "Aligned" && agent.relationships.GetRel(this.agent) != "Aligned")
				{
					if (this.agent.questGiverQuest != null && (this.agent.relationships.GetRel(agent) == "Annoyed" || agent.relationships.GetRel(this.agent) == "Annoyed"))
					{
						this.agent.relationships.SetRel(agent, "Neutral");
						agent.relationships.SetRel(this.agent, "Neutral");
					}
					if (agent.relationships.GetRel(interactingAgent) == "Friendly")
					{
						this.agent.relationships.SetRel(agent, "Friendly");
						agent.relationships.SetRel(this.agent, "Friendly");
					}
					if (this.agent.relationships.GetRel(interactingAgent) == "Aligned" || this.agent.relationships.GetRel(interactingAgent) == "Loyal")
					{
						if (agent.relationships.GetRel(interactingAgent) == "Loyal")
						{
							if (agent.employer == interactingAgent || this.agent.employer == interactingAgent)
							{
								this.agent.relationships.SetRel(agent, "Loyal");
								agent.relationships.SetRel(this.agent, "Loyal");
							}
							else
							{
								this.agent.relationships.SetRel(agent, "Friendly");
								agent.relationships.SetRel(this.agent, "Friendly");
							}
						}
						if (agent.relationships.GetRel(interactingAgent) == "Aligned")
						{
							if (agent.employer == interactingAgent || this.agent.employer == interactingAgent)
							{
								this.agent.relationships.SetRel(agent, "Loyal");
								agent.relationships.SetRel(this.agent, "Loyal");
							}
							else
							{
								this.agent.relationships.SetRel(agent, "Friendly");
								agent.relationships.SetRel(this.agent, "Friendly");
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Undoes party effects. It clears the endurance flags and reapplies endurance, refreshes the
	/// health bar and removes AboveTheLaw. Every Loyal or Submissive stance goes back to each
	/// side's starting type. If this side started Annoyed or Hateful, both sides become Neutral
	/// instead. For example, starting types Friendly and Neutral put this side back to Friendly and
	/// the other to Neutral.
	/// </summary>
	public void LeaveParty(Agent interactingAgent)
	{
		this.agent.halfEndurance = false;
		this.agent.halfEndurancePlus = false;
		this.agent.halfEndurancePlus2 = false;
		this.agent.SetEndurance(this.agent.enduranceStatMod);
		if (this.agent.agentHealthBar != null)
		{
			this.agent.agentHealthBar.ChangeHealth();
		}
		if (this.agent.aboveTheLaw)
		{
			this.agent.statusEffects.RemoveStatusEffect("AboveTheLaw");
		}
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			Agent agent = this.gc.agentList[i];
			if (this.agent.relationships.GetRel(agent) == "Loyal" || this.agent.relationships.GetRel(agent) == "Submissive")
			{
				string initialRelType = this.agent.relationships.GetRelationship(agent).initialRelType;
				string initialRelType2 = agent.relationships.GetRelationship(this.agent).initialRelType;
				if (initialRelType != "Annoyed" && initialRelType != "Hateful")
				{
					this.agent.relationships.SetRel(agent, initialRelType);
					agent.relationships.SetRel(this.agent, initialRelType2);
				}
				else
				{
					this.agent.relationships.SetRel(agent, "Neutral");
					agent.relationships.SetRel(this.agent, "Neutral");
				}
			}
		}
	}

	/// <summary>
	/// Starts the delayed release below on this component.
	/// </summary>
	public void LeavePartyAfterSeconds(float mySeconds)
	{
		base.StartCoroutine(this.LeavePartyAfterSeconds2(mySeconds));
	}

	/// <summary>
	/// Waits two frames, then until the agent is within 4 units of its employer if it has one, then
	/// the given seconds, then until its current goal is Follow. Only then does it drop the job,
	/// the following target and the employer, and reset its kill count.
	/// </summary>
	private IEnumerator LeavePartyAfterSeconds2(float mySeconds)
	{
		yield return null;
		yield return null;
		if (this.agent.employer != null)
		{
			while (Vector2.Distance(this.agent.tr.position, this.agent.employer.tr.position) > 4f)
			{
				yield return null;
			}
		}
		yield return new WaitForSeconds(mySeconds);
		while (this.agent.mostRecentGoalCode != goalType.Follow)
		{
			yield return null;
		}
		this.agent.job = string.Empty;
		this.agent.jobCode = jobType.None;
		this.agent.jobBig = string.Empty;
		this.agent.jobBigCode = jobType.None;
		this.agent.SetFollowing(null);
		this.agent.SetEmployer(null);
		this.agent.SetTraversable(string.Empty);
		this.agent.killsForEmployer = 0;
		yield break;
	}

	/// <summary>
	/// Reapplies Follow on the rescuer three times, 0.1 seconds apart, skipping any step in which
	/// the agent is dead.
	/// </summary>
	public IEnumerator RescueFollowFailSafe(Agent rescuer)
	{
		yield return new WaitForSeconds(0.1f);
		if (!this.agent.dead)
		{
			this.agent.job = "Follow";
			this.agent.jobCode = jobType.Follow;
			this.agent.SetEmployer(rescuer);
			this.agent.SetTraversable(string.Empty);
			this.agent.SetFollowing(rescuer);
		}
		yield return new WaitForSeconds(0.1f);
		if (!this.agent.dead)
		{
			this.agent.job = "Follow";
			this.agent.jobCode = jobType.Follow;
			this.agent.SetEmployer(rescuer);
			this.agent.SetTraversable(string.Empty);
			this.agent.SetFollowing(rescuer);
		}
		yield return new WaitForSeconds(0.1f);
		if (!this.agent.dead)
		{
			this.agent.job = "Follow";
			this.agent.jobCode = jobType.Follow;
			this.agent.SetEmployer(rescuer);
			this.agent.SetTraversable(string.Empty);
			this.agent.SetFollowing(rescuer);
		}
		yield break;
	}

	/// <summary>
	/// Writes the first matching entry into arrayToFill[0]. When none matches, the array is left
	/// untouched. The array must have at least one slot.
	/// </summary>
	public void GetRelationship2(Agent otherAgent, Relationship[] arrayToFill)
	{
		for (int i = 0; i < this.RelList.Count; i++)
		{
			if (this.RelList[i].agent == otherAgent)
			{
				arrayToFill[0] = this.RelList[i];
				return;
			}
		}
	}

	/// <summary>
	/// Perception update for one other agent. It runs a sight check throttled by lastSawTimer and,
	/// when otherAgent is seen, records where it was and runs alignment, dead-body, property and
	/// secret-hate reactions. It then decides whether light property protection or a warning
	/// applies. Inactive agents are skipped unless they are dead or frozen.
	/// </summary>
	public void LastSaw(Agent otherAgent)
	{
		if (!otherAgent.brain.active && !otherAgent.objectMultAgent._dead && !otherAgent.oma._frozen)
		{
			return;
		}
		// Prisoners and free agents do not see each other, except that a player with the same
		// prisoner value as this agent is seen.
		if (otherAgent.prisoner == 0 && this.agent.prisoner == 0 || (otherAgent.prisoner == this.agent.prisoner && otherAgent.isPlayer > 0))
		{
			bool flag = false;
			Relationship relationship = this.RelList2[otherAgent.agentID];
			// A dead agent is processed only by an agent Aligned to it that has not yet searched
			// its body.
			if (otherAgent.objectMultAgent._dead && (relationship.didDeadBodySearch || relationship.relTypeCode != relStatus.Aligned))
			{
				return;
			}
			// Throttle counter. It normally cycles 0, 1, 2 and wraps at 3. While this agent is
			// fighting someone else it cycles up to 5. A nonzero value lets the condition below
			// skip the check for non-players, so the full check runs on one call in three, or one
			// in six.
			relationship.lastSawTimer++;
			if (otherAgent.isPlayer == 0 && (this.agent.isBattling || this.agent.inCombat || this.agent.inFleeCombat) && this.agent.hasOpponent && this.agent.opponentID != otherAgent.agentID)
			{
				if (relationship.lastSawTimer >= 6)
				{
					relationship.lastSawTimer = 0;
				}
			}
			else if (relationship.lastSawTimer >= 3)
			{
				relationship.lastSawTimer = 0;
			}
			// The 360-degree cache is valid for this call only and is rebuilt below.
			relationship.didLOS360Check = false;
			relationship.LOS360CheckResult = false;
			bool flag2 = false;
			// A box-hidden agent stays unseen until sawUnderBox is set, unless it walks on tiles
			// owned by this agent. Enforcers that protect property in mode 1 also see a walking
			// box.
			if (otherAgent.underBox && !relationship.sawUnderBox && (!otherAgent.walking || otherAgent.curOwnerTile != this.agent.ownerID || this.agent.ownerID == 0))
			{
				if (!otherAgent.walking || !this.agent.enforcer || this.agent.oma.modProtectsProperty != 1)
				{
					flag2 = true;
				}
			}
			// Invisible agents are seen only after sawBecomeHidden was recorded, and ghosts never.
			if ((!otherAgent.invisible || relationship.sawBecomeHidden) && !otherAgent.ghost && !flag2)
			{
				if (this.agent.movement.InVisionBoundsAgent(otherAgent))
				{
					// The negated condition lists cases where rechecking can wait. The first
					// clause covers an idle, non-hostile non-player with nothing happening between
					// them. The second covers both agents standing still with walls unchanged. The
					// last three are the throttle for non-players. Players are rechecked on every
					// call unless both agents stood still.
					if (!((relationship.relTypeCode != relStatus.Hostile && (relationship.relTypeCode != relStatus.Annoyed || (otherAgent.curOwnerTile != this.agent.ownerID && this.agent.ownerID != 99) || otherAgent.curChunk != this.agent.startingChunk) && this.agent.followingNum != otherAgent.agentID && (!this.agent.agentActive || (otherAgent.mostRecentGoalCode != goalType.Battle && otherAgent.mostRecentGoalCode != goalType.Flee && !otherAgent.hasEmployer) || this.agent.mostRecentGoalCode == goalType.Battle || (otherAgent.curOwnerTile != this.agent.ownerID && this.agent.ownerID != 99 && otherAgent.curChunk != this.agent.startingChunk)) && (this.agent.oma._modProtectsProperty == 0 || (((otherAgent.curOwnerTile != this.agent.ownerID && this.agent.ownerID != 99) || otherAgent.curChunk != this.agent.startingChunk) && (!this.agent.enforcer || !this.gc.policeLockdown))) && ((relationship.relTypeCode != relStatus.Aligned && relationship.relTypeCode != relStatus.Loyal) || ((!otherAgent.objectMultAgent._dead || otherAgent.bodyVanished || !(otherAgent.deadTime < 8f)) && !otherAgent.hasJustHitByAgent)) && this.agent.losCheckAtIntervalsTime != 9 && !otherAgent.oma._frozen && !this.agent.haterated && !otherAgent.hasGettingArrestedByAgent && !otherAgent.hasGettingBitByAgent && otherAgent.isPlayer == 0) || (this.agent.notMovedSinceLastAIUpdate && otherAgent.notMovedSinceLastAIUpdate && !this.gc.tileInfo.wallsDirtied && this.agent.previousActiveState && !this.agent.haterated && !this.agent.objectMultAgent._dead && this.agent.followingNum != otherAgent.agentID) || (relationship.lastSawTimer != 0 && otherAgent.isPlayer == 0 && !this.agent.isBattling && !this.agent.inCombat && !this.agent.inFleeCombat) || (relationship.lastSawTimer != 0 && otherAgent.isPlayer == 0 && (this.agent.isBattling || this.agent.inCombat || this.agent.inFleeCombat) && this.agent.hasOpponent && this.agent.opponentID != otherAgent.agentID) || (relationship.lastSawTimer != 0 && otherAgent.isPlayer == 0 && this.agent.mostRecentGoalCode == goalType.NoiseReact && otherAgent.mostRecentGoalCode == goalType.Battle && relationship.relTypeCode == relStatus.Neutral && !this.agent.investigatingCrime)))
					{
						// Distance is stored on the entry and reused by AlignmentCheck,
						// ProtectOwnedLight and FollowerAlert. A target counts as in range below
						// LOSRange / hardToSeeFromDistance.
						relationship.distance = Vector2.Distance(this.agent.curPosition, otherAgent.curPosition);
						if (relationship.distance < this.agent.LOSRange / otherAgent.hardToSeeFromDistance)
						{
							// In the 360-degree mode the other agent's cached result for this pair
							// is reused when it ran its check this call. Otherwise this agent runs
							// HasLOSAgent360 and caches the result on its own entry for the other
							// agent to reuse.
							if (this.lastSawGoalSpecial)
							{
								bool flag3 = false;
								Relationship relationship2 = otherAgent.relationships.RelList2[this.agent.agentID];
								if (relationship2.didLOS360Check && relationship2.LOS360CheckResult)
								{
									flag3 = true;
								}
								else if (relationship2.didLOS360Check && !relationship2.LOS360CheckResult)
								{
									flag3 = false;
								}
								else if (this.agent.movement.HasLOSAgent360(otherAgent))
								{
									flag3 = true;
									relationship.didLOS360Check = true;
									relationship.LOS360CheckResult = true;
								}
								else
								{
									relationship.didLOS360Check = true;
									relationship.LOS360CheckResult = false;
								}
								if (flag3)
								{
									flag = true;
									relationship.hasLOS = true;
									relationship.hasLOS360 = true;
									// A haterated agent turns its first sighting of a living,
									// non-object agent into mutual hate 5, then clears the flag.
									if (this.agent.haterated && !otherAgent.objectMultAgent._dead && !otherAgent.objectAgent)
									{
										this.SetRel(otherAgent, "Hateful");
										this.SetRelHate(otherAgent, 5);
										otherAgent.relationships.SetRel(this.agent, "Hateful");
										otherAgent.relationships.SetRelHate(this.agent, 5);
										this.agent.haterated = false;
									}
								}
							}
							else if (this.agent.movement.HasLOSAgent(otherAgent))
							{
								flag = true;
								relationship.hasLOS = true;
								relationship.hasLOS360 = false;
								if (this.agent.haterated && !otherAgent.objectMultAgent._dead && !otherAgent.objectAgent)
								{
									this.SetRel(otherAgent, "Hateful");
									this.SetRelHate(otherAgent, 5);
									otherAgent.relationships.SetRel(this.agent, "Hateful");
									otherAgent.relationships.SetRelHate(this.agent, 5);
									this.agent.haterated = false;
								}
								// A Hostile agent, or an Annoyed one that is following, sees
								// through a box being carried on this agent's property from now
								// on.
								if (relationship.relTypeCode == relStatus.Hostile || (relationship.relTypeCode == relStatus.Annoyed && this.agent.mostRecentGoalCode == goalType.Follow))
								{
									if (otherAgent.curOwnerTile == this.agent.ownerID && this.agent.ownerID != 0 && otherAgent.underBox)
									{
										relationship.sawUnderBox = true;
									}
								}
								if (otherAgent.oma._hidden)
								{
									relationship.sawBecomeHidden = true;
								}
								if (this.agent.losCheckAtIntervalsTime == 9)
								{
									this.agent.losCheckAtIntervalsList.Add(otherAgent);
								}
							}
							// Object agents count as seen under special rules. Fire objects are
							// seen only by agents Hostile to them, through the four-direction test
							// for wall fires or the Normal object test otherwise. Other objects
							// count only for a Hostile stance when they block view or are doors.
							if (otherAgent.objectAgent)
							{
								if (otherAgent.hasObjectAgentFire)
								{
									if (relationship.relTypeCode == relStatus.Hostile)
									{
										if (otherAgent.hasWallFire)
										{
											if (this.agent.movement.HasLOSPosition360FourDirection(otherAgent.tr.position))
											{
												flag = true;
												relationship.hasLOS = true;
												relationship.hasLOS360 = false;
											}
										}
										else if (this.agent.movement.HasLOSObject(otherAgent, "Normal"))
										{
											flag = true;
											relationship.hasLOS = true;
											relationship.hasLOS360 = false;
										}
									}
								}
								else if (relationship.relTypeCode == relStatus.Hostile && (otherAgent.assignedObjectReal.blocksView || otherAgent.assignedObjectReal.objectName == "Door") && this.agent.movement.HasLOSObject(otherAgent, "Normal"))
								{
									flag = true;
									relationship.hasLOS = true;
									relationship.hasLOS360 = false;
								}
							}
							// When seen, the position and angle are recorded. The alignment and
							// dead-body reactions run unless either side is an NPC rioter,
							// war-zone agent or zombified NPC; an agent being arrested or bitten
							// is always handled.
							if (flag)
							{
								relationship.lastSawPosition = otherAgent.curPosition;
								relationship.lastSawAngle = otherAgent.curAngle;
								if (((!this.agent.oma._rioter || this.agent.isPlayer != 0) && !this.agent.warZoneAgent && !this.agent.zombified && (!otherAgent.oma._rioter || otherAgent.isPlayer != 0) && !otherAgent.warZoneAgent && (!otherAgent.zombified || otherAgent.isPlayer != 0)) || otherAgent.hasGettingArrestedByAgent || otherAgent.hasGettingBitByAgent)
								{
									this.AlignmentCheck(otherAgent, relationship, false);
									this.DeadBodyCheck(otherAgent, relationship);
									if (!otherAgent.objectMultAgent._dead)
									{
										// Trespass is judged for property protectors in mode 1,
										// and for agents standing on prison tiles from another
										// chunk. Panic-room tiles count only while this agent is
										// following.
										if (this.agent.oma._modProtectsProperty == 1 || (otherAgent.curTileData.prison > 0 && (!otherAgent.curTileData.panicRoom || this.agent.mostRecentGoalCode == goalType.Follow) && otherAgent.startingChunk != this.agent.startingChunk))
										{
											this.ProtectOwned(otherAgent, relationship);
										}
									}
								}
								// Secret hate is revealed on sight. Bounty hunters must be within
								// 5.12 units with a projectile weapon or 2.56 without; zombified
								// agents never reveal. Once revealed, the hater goes Hateful with
								// hate 5 and counts as guilty, as do its Aligned, Loyal or
								// Submissive allies in the same chunk or within 10.8 units.
								if (relationship.secretHate && (relationship.relTypeCode == relStatus.Neutral || relationship.relTypeCode == relStatus.Annoyed || relationship.relTypeCode == relStatus.Friendly || relationship.relTypeCode == relStatus.Loyal))
								{
									bool flag4 = true;
									if (this.agent.bountyHunter)
									{
										if (this.agent.bountyHunterProjectileWeapon && relationship.distance > 5.12f)
										{
											flag4 = false;
										}
										else if (!this.agent.bountyHunterProjectileWeapon && relationship.distance > 2.56f)
										{
											flag4 = false;
										}
									}
									if (this.agent.zombified)
									{
										flag4 = false;
									}
									if (flag4)
									{
										relationship.secretHate = false;
										this.agent.relationships.SetRel(otherAgent, "Hateful");
										this.agent.relationships.SetRelHate(otherAgent, 5);
										if (!this.agent.oma._mustBeGuilty)
										{
											this.agent.oma.mustBeGuilty = true;
										}
										bool flag5 = false;
										// When the target has RandomPeopleSecretHate, the hater
										// and those allies also set noEnforcerAlert.
										if (otherAgent.statusEffects.hasTrait("RandomPeopleSecretHate"))
										{
											this.agent.noEnforcerAlert = true;
											if (!this.agent.oma._mustBeGuilty)
											{
												this.agent.oma.mustBeGuilty = true;
											}
											flag5 = true;
										}
										for (int i = 0; i < this.gc.agentList.Count; i++)
										{
											Agent agent = this.gc.agentList[i];
											relStatus relCode = this.agent.relationships.GetRelCode(agent);
											if ((relCode == relStatus.Aligned || relCode == relStatus.Loyal || relCode == relStatus.Submissive) && (agent.startingChunk == this.agent.startingChunk || Vector2.Distance(this.agent.tr.position, agent.tr.position) < 10.8f))
											{
												if (!agent.oma._mustBeGuilty)
												{
													agent.oma.mustBeGuilty = true;
												}
												if (flag5)
												{
													agent.noEnforcerAlert = true;
												}
											}
										}
										if (this.agent.bountyHunter)
										{
											this.agent.inventory.ChooseWeapon();
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// Out of the vision bounds: the stored distance is set to 30, so range checks
					// against it fail.
					relationship.distance = 30f;
				}
			}
			// Light protection (warnings before violence) for property mode 2, gang leaders that
			// have not mugged yet and are not facing an enforcer, CopBots, and mayor guards near a
			// mayor that has line of sight. It needs sight this call, a leading Follow goal, or
			// door answering.
			if ((this.agent.oma._modProtectsProperty == 2 || (this.agent.gangLeader && !this.agent.isMayor && !this.agent.hasMugged && !otherAgent.enforcer) || this.agent.copBot || (this.agent.guardingMayor && otherAgent.distanceFromMayor < 3f && otherAgent.hasLosMayor)) && !otherAgent.objectMultAgent._dead && !otherAgent.invisible && !otherAgent.ghost && !this.agent.angryAtMayor)
			{
				if (flag || this.agent.brain.Goals[0].goalCode == goalType.Follow || this.agent.answeringDoor)
				{
					this.ProtectOwnedLight(otherAgent, relationship);
				}
			}
			else if (this.agent.oma._modProtectsProperty == 0 && !otherAgent.objectMultAgent._dead && !otherAgent.invisible && !otherAgent.ghost && relationship.relTypeCode == relStatus.Annoyed && relationship.relStrikes > 1 && !this.agent.isMayor && !this.agent.guardingMayor && !this.agent.angryAtMayor)
			{
				if (flag || this.agent.brain.Goals[0].goalCode == goalType.Follow || this.agent.answeringDoor)
				{
					this.ProtectOwnedLight(otherAgent, relationship);
				}
			}
			else if (this.agent.justWarnedID == otherAgent.agentID)
			{
				if (this.agent.talkText != null)
				{
					if (this.agent.gangLeader)
					{
						if (this.agent.talkText.myText.text == this.gc.nameDB.GetName(this.agent.agentName + "_Mug", "Dialogue") || this.agent.talkText.myText.text == this.gc.nameDB.GetName("NA_Mug", "Dialogue"))
						{
							this.agent.Say(string.Empty);
						}
					}
					else if (this.agent.copBot)
					{
						if (this.agent.talkText.myText.text == this.gc.nameDB.GetName("CopBot_Mug", "Dialogue"))
						{
							this.agent.Say(string.Empty);
						}
					}
					else if (this.agent.talkText.myText.text == this.gc.nameDB.GetName(this.agent.agentName + "_AnnoyedGetOut", "Dialogue") || this.agent.talkText.myText.text == this.gc.nameDB.GetName("NA_AnnoyedGetOut", "Dialogue"))
					{
						this.agent.Say(string.Empty);
					}
				}
				this.agent.justWarnedID = -1;
			}
			// Without sight this call, both LOS flags are cleared. HurtFriendCheck and AggroCheck
			// read them, so they stay true only while otherAgent is seen.
			if (!flag)
			{
				relationship.hasLOS = false;
				relationship.hasLOS360 = false;
			}
		}
	}

	/// <summary>
	/// Asks nearby allies to react to what this agent is doing. It runs only when myRel is neither
	/// Hostile nor Aligned. Each active or player agent in range (using that agent's LOSRange),
	/// alive, not a ghost and with the same prisoner value, that this agent is Aligned or Loyal to
	/// runs AlignmentCheck on this agent. Exceptions from that call are swallowed.
	/// </summary>
	public void PotentialAlignmentCheck(relStatus myRel)
	{
		bool flag = false;
		Agent agent = this.agent;
		if (myRel != relStatus.Hostile && myRel != relStatus.Aligned)
		{
			flag = true;
		}
		if (flag)
		{
			List<Agent> list = this.gc.agentList;
			for (int i = 0; i < list.Count; i++)
			{
				Agent agent2 = list[i];
				if (agent2.brain.active || agent2.isPlayer > 0)
				{
					if (agent.agentID != agent2.agentID && !agent2.objectMultAgent._dead && !agent2.ghost && agent.prisoner == agent2.prisoner && Vector2.Distance(agent.curPosition, agent2.curPosition) < agent2.LOSRange / agent.hardToSeeFromDistance)
					{
						relStatus relCode = agent.relationships.GetRelCode(agent2);
						if (relCode == relStatus.Aligned || relCode == relStatus.Loyal)
						{
							try
							{
								agent2.relationships.AlignmentCheck(agent);
							}
							catch
							{
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Resets the 360-degree cache on this agent's entry for otherAgent before a fresh alignment
	/// check.
	/// </summary>
	public void AlignmentCheck(Agent otherAgent)
	{
		Relationship relationship = this.RelList2[otherAgent.agentID];
		relationship.didLOS360Check = false;
		relationship.LOS360CheckResult = false;
		this.AlignmentCheck(otherAgent, relationship, false);
	}

	/// <summary>
	/// Makes this agent take sides when otherAgent is fighting, fleeing, a player, freshly dead
	/// (under 8 seconds), frozen, or being arrested or bitten. If this agent is Aligned or Loyal to
	/// otherAgent, or Submissive to a player, it gains hate 5 toward visible agents at odds with
	/// otherAgent. If it is Hostile to otherAgent, it gains hate 5 toward visible agents that back
	/// otherAgent.
	/// </summary>
	public void AlignmentCheck(Agent otherAgent, Relationship myRelationship, bool needsLOSCheck)
	{
		if (otherAgent.mostRecentGoalCode == goalType.Battle || otherAgent.mostRecentGoalCode == goalType.Flee || otherAgent.isPlayer != 0 || ((otherAgent.objectMultAgent._dead && otherAgent.deadTime < 8f) || otherAgent.oma._frozen || otherAgent.hasGettingArrestedByAgent || otherAgent.hasGettingBitByAgent))
		{
			if (this.agent != otherAgent && (!otherAgent.objectMultAgent._dead || (otherAgent.objectMultAgent._dead && !otherAgent.bodyVanished && otherAgent.deadTime < 8f)))
			{
				relStatus relTypeCode = myRelationship.relTypeCode;
				if (relTypeCode == relStatus.Aligned || relTypeCode == relStatus.Loyal || (relTypeCode == relStatus.Submissive && otherAgent.isPlayer != 0))
				{
					// With needsLOSCheck, the pass continues only when the other side has not run
					// its own 360-degree check and this agent's check succeeds. The result is
					// cached on myRelationship either way.
					bool flag = true;
					if (needsLOSCheck)
					{
						flag = false;
						Relationship relationship = otherAgent.relationships.RelList2[this.agent.agentID];
						if (!relationship.didLOS360Check)
						{
							if (this.agent.movement.HasLOSObject360(otherAgent))
							{
								flag = true;
								myRelationship.didLOS360Check = true;
								myRelationship.LOS360CheckResult = true;
							}
							else
							{
								myRelationship.didLOS360Check = true;
								myRelationship.LOS360CheckResult = false;
							}
						}
					}
					if (flag)
					{
						List<Agent> list = this.gc.activeBrainAgentList;
						List<int> list2 = this.gc.activeBrainAgentListIDs;
						for (int i = 0; i < this.gc.activeBrainAgentList.Count; i++)
						{
							if (this.gc.activeBrainAgentListIDs[i] != this.agent.agentID && Vector2.Distance(this.agent.curPosition, list[i].curPosition) <= this.agent.LOSRange / list[i].hardToSeeFromDistance)
							{
								Agent agent = list[i];
								bool flag2 = true;
								// Burning object agents are ignored, and a player never turns this
								// agent against another player.
								if (agent.objectAgent)
								{
									if (agent.hasObjectAgentFire)
									{
										flag2 = false;
									}
									else if (agent.assignedObjectReal.ora.onFire)
									{
										flag2 = false;
									}
								}
								if (otherAgent.isPlayer != 0 && agent.isPlayer != 0)
								{
									flag2 = false;
								}
								if (flag2)
								{
									Relationship relationship2 = this.RelList2[agent.agentID];
									relStatus relTypeCode2 = relationship2.relTypeCode;
									if (relTypeCode2 != relStatus.Hostile && this.agent != agent && otherAgent != agent && (this.agent.slaveOwners.Count <= 0 || this.agent.rescueForQuest == null))
									{
										relStatus relTypeCode3 = agent.relationships.RelList2[otherAgent.agentID].relTypeCode;
										// A non-enraged player's Hostile stance is read as
										// Neutral, so players do not drag allies into their own
										// grudges.
										if (agent.isPlayer != 0 && !agent.enraged && relTypeCode3 == relStatus.Hostile)
										{
											relTypeCode3 = relStatus.Neutral;
										}
										relStatus relTypeCode4 = otherAgent.relationships.RelList2[agent.agentID].relTypeCode;
										// Exclusions: challenged fights (challengedToFight 2) on
										// any of the three pairs, agents dead 8 seconds or more,
										// Submissive stances toward non-players, and Loyal
										// enforcers facing agents that are above the law or
										// upper-crusty. Enforcers defend only innocent agents or
										// the mayor. A final 360-degree sight check is required.
										if ((relTypeCode4 == relStatus.Hostile || relTypeCode3 == relStatus.Hostile || (relTypeCode4 == relStatus.Submissive && otherAgent.enslavedByPlayer)) && relationship2.distance <= this.agent.LOSRange / agent.hardToSeeFromDistance && this.agent.movement.InVisionBoundsAgent(agent) && !agent.invisible && !agent.ghost && (otherAgent.challengedToFightAgentID != agent.UID || otherAgent.challengedToFight != 2) && (agent.challengedToFightAgentID != otherAgent.UID || agent.challengedToFight != 2) && (this.agent.challengedToFightAgent != agent.employer || this.agent.challengedToFight != 2) && agent.deadTime < 8f && (relTypeCode != relStatus.Loyal || (!agent.aboveTheLaw && !agent.upperCrusty) || !this.agent.enforcer) && (relTypeCode2 != relStatus.Submissive || agent.isPlayer != 0) && (!this.agent.enforcer || otherAgent.statusEffects.IsInnocent(this.agent) || otherAgent.isMayor) && this.agent.movement.HasLOSObject360(agent))
										{
											this.SetRelHate(agent, 5);
										}
									}
								}
							}
						}
					}
				}
				else if (relTypeCode == relStatus.Hostile)
				{
					bool flag3 = true;
					if (needsLOSCheck)
					{
						flag3 = false;
						Relationship relationship3 = otherAgent.relationships.RelList2[this.agent.agentID];
						if (!relationship3.didLOS360Check)
						{
							if (this.agent.movement.HasLOSObject360(otherAgent))
							{
								flag3 = true;
								myRelationship.didLOS360Check = true;
								myRelationship.LOS360CheckResult = true;
							}
							else
							{
								myRelationship.didLOS360Check = true;
								myRelationship.LOS360CheckResult = false;
							}
						}
					}
					if (flag3)
					{
						List<Agent> list3 = this.gc.activeBrainAgentList;
						List<int> list4 = this.gc.activeBrainAgentListIDs;
						for (int i = 0; i < list3.Count; i++)
						{
							if (list4[i] != this.agent.agentID && Vector2.Distance(this.agent.curPosition, list3[i].curPosition) <= this.agent.LOSRange / list3[i].hardToSeeFromDistance)
							{
								Agent agent2 = list3[i];
								Relationship relationship4 = this.RelList2[agent2.agentID];
								relStatus relTypeCode5 = relationship4.relTypeCode;
								// Slaves that are rescue targets are not attacked, and players
								// backing players are ignored.
								if (relTypeCode5 != relStatus.Hostile && this.agent != agent2 && otherAgent != agent2 && (agent2.slaveOwners.Count <= 0 || agent2.rescueForQuest == null))
								{
									if (otherAgent.isPlayer == 0 || agent2.isPlayer == 0)
									{
										Relationship relationship5 = agent2.relationships.RelList2[otherAgent.agentID];
										relStatus relTypeCode6 = relationship5.relTypeCode;
										if (agent2.isPlayer != 0 && !agent2.enraged && relTypeCode6 == relStatus.Hostile)
										{
											relTypeCode6 = relStatus.Neutral;
										}
										Relationship relationship6 = otherAgent.relationships.RelList2[agent2.agentID];
										relStatus relTypeCode7 = relationship6.relTypeCode;
										// "Backs otherAgent" means one of three things. otherAgent
										// is Aligned to them (not through a random alliance, and
										// not while they are Submissive to it) through employment
										// or as two non-players. They are Aligned to otherAgent,
										// not randomly. Or otherAgent is Loyal to them under the
										// same employment rule.
										if ((relTypeCode7 == relStatus.Aligned && relTypeCode6 != relStatus.Submissive && !relationship6.randomPeopleAligned && (agent2.employer == otherAgent || otherAgent.employer == agent2 || (otherAgent.isPlayer == 0 && agent2.isPlayer == 0))) || (relTypeCode6 == relStatus.Aligned && !relationship5.randomPeopleAligned) || (relTypeCode7 == relStatus.Loyal && relTypeCode6 != relStatus.Submissive && (agent2.employer == otherAgent || otherAgent.employer == agent2 || (otherAgent.isPlayer == 0 && agent2.isPlayer == 0))))
										{
											// The same visibility and challenge rules as above
											// apply. Quest givers and rescue targets join in only
											// against non-players.
											if (relationship4.distance <= this.agent.LOSRange / agent2.hardToSeeFromDistance && this.agent.movement.InVisionBoundsAgent(agent2) && !agent2.invisible && !agent2.ghost && (otherAgent.challengedToFightAgentID != agent2.UID || otherAgent.challengedToFight != 2) && (agent2.challengedToFightAgentID != otherAgent.UID || agent2.challengedToFight != 2) && (this.agent.challengedToFightAgent != agent2.employer || this.agent.challengedToFight != 2) && ((this.agent.rescueForQuest == null && this.agent.questGiverQuest == null) || agent2.isPlayer == 0) && agent2.deadTime < 8f && this.agent.movement.HasLOSObject360(agent2))
											{
												this.SetRelHate(agent2, 5);
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Reacts to a fresh, visible body of an agent this one was Aligned to. It skips vanished,
	/// sleeping or secretly killed bodies, a killer that is this agent, and challenged fights. When
	/// the killer is not Aligned to this agent and the body is within 7.4 units, the body is marked
	/// searched and a noise pinned on the killer is spawned. Nearby allies of both get their own
	/// noise, and ownership blame follows.
	/// </summary>
	public void DeadBodyCheck(Agent otherAgent, Relationship myRelationship)
	{
		if (this.agent != otherAgent && otherAgent.objectMultAgent._dead && !otherAgent.bodyVanished && !otherAgent.sleepKnockedOut && !otherAgent.hasSecretKiller)
		{
			// A null entry is looked up here and its 360-degree cache reset, so callers outside
			// LastSaw can pass null.
			if (myRelationship == null)
			{
				myRelationship = this.RelList2[otherAgent.agentID];
				myRelationship.didLOS360Check = false;
				myRelationship.LOS360CheckResult = false;
			}
			relStatus relTypeCode = myRelationship.relTypeCode;
			if (relTypeCode == relStatus.Aligned && !myRelationship.didDeadBodySearch && otherAgent.killedByAgent != null && this.agent != otherAgent.killedByAgent && (otherAgent.challengedToFightAgentID != otherAgent.killedByAgent.UID || otherAgent.challengedToFight != 2) && (otherAgent.killedByAgent.challengedToFightAgentID != otherAgent.UID || otherAgent.killedByAgent.challengedToFight != 2))
			{
				Relationship relationship = null;
				relationship = this.RelList2[otherAgent.killedByAgent.agentID];
				if (relationship != null && relationship.relTypeCode != relStatus.Aligned && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) < 7.4f)
				{
					myRelationship.didDeadBodySearch = true;
					this.gc.spawnerMain.SpawnNoise(otherAgent.curPosition, 3f, null, null, otherAgent.killedByAgent, false, this.agent);
					List<Agent> list = this.gc.activeBrainAgentList;
					for (int i = 0; i < list.Count; i++)
					{
						Agent agent = list[i];
						if (agent != this.agent && agent != otherAgent && Vector2.Distance(agent.curPosition, this.agent.curPosition) < 7.4f)
						{
							Relationship relationship2 = agent.relationships.RelList2[this.agent.agentID];
							Relationship relationship3 = agent.relationships.RelList2[otherAgent.agentID];
							if (relationship2 == null || relationship3 == null)
							{
								Debug.LogError(string.Concat(new object[]
								{
									agent,
									" - ",
									relationship2,
									"(",
									this.agent,
									") - ",
									relationship3,
									"(",
									otherAgent,
									")"
								}));
							}
							else if (relationship2.relTypeCode == relStatus.Aligned && relationship3.relTypeCode == relStatus.Aligned && !relationship3.didDeadBodySearch)
							{
								this.gc.spawnerMain.SpawnNoise(otherAgent.curPosition, 3f, null, null, otherAgent.killedByAgent, false, agent);
							}
						}
					}
					// Within 8 seconds of death the killer is blamed through OwnCheck. Later,
					// gc.dummyAgent is blamed instead.
					if (otherAgent.deadTime < 8f)
					{
						this.gc.OwnCheck(otherAgent.killedByAgent, otherAgent.gameObject, "Agent", 0);
						return;
					}
					this.gc.OwnCheck(this.gc.dummyAgent, otherAgent.gameObject, "Agent", 0);
				}
			}
		}
	}

	/// <summary>
	/// Called on the attacker with the victim as hurtAgent. Witnesses Aligned to the victim but not
	/// to the attacker turn Hateful with hate 5, and so does the victim. With aggregate set, a
	/// witness needs fresh 360-degree sight of either party within range; otherwise the stored
	/// hasLOS toward the attacker is enough. Returns whether anyone turned. Ghost or invisible
	/// attackers and challenged fights are skipped.
	/// </summary>
	public bool HurtFriendCheck(Agent hurtAgent, bool aggregate = false)
	{
		bool flag = false;
		if (!this.agent.ghost && !this.agent.invisible && (this.agent.challengedToFightAgentID != hurtAgent.UID || this.agent.challengedToFight != 2) && (hurtAgent.challengedToFightAgentID != this.agent.UID || hurtAgent.challengedToFight != 2))
		{
			List<Agent> list = this.gc.activeBrainAgentList;
			for (int i = 0; i < list.Count; i++)
			{
				Agent agent = list[i];
				if (agent != this.agent && agent != hurtAgent && agent.relationships.GetRelCode(hurtAgent) == relStatus.Aligned)
				{
					Relationship relationship = agent.relationships.GetRelationship(this.agent);
					if (aggregate)
					{
						if (relationship.relTypeCode != relStatus.Aligned && ((agent.movement.HasLOSAgent360(hurtAgent) && Vector2.Distance(agent.curPosition, hurtAgent.curPosition) <= agent.LOSRange / hurtAgent.hardToSeeFromDistance) || (agent.movement.HasLOSAgent360(this.agent) && Vector2.Distance(agent.curPosition, this.agent.curPosition) <= agent.LOSRange / this.agent.hardToSeeFromDistance)))
						{
							if (this.agent.isPlayer != 0)
							{
								Debug.Log("HurtFriendCheck1_1: " + agent + " - " + hurtAgent + " - " + this.agent);
							}
							agent.relationships.SetRel(this.agent, "Hateful");
							agent.relationships.SetRelHate(this.agent, 5);
							hurtAgent.relationships.SetRel(this.agent, "Hateful");
							hurtAgent.relationships.SetRelHate(this.agent, 5);
							flag = true;
						}
					}
					else if (relationship.relTypeCode != relStatus.Aligned && relationship.hasLOS)
					{
						if (this.agent.isPlayer != 0)
						{
							Debug.Log("HurtFriendCheck1_2: " + agent + " - " + hurtAgent + " - " + this.agent);
						}
						agent.relationships.SetRel(this.agent, "Hateful");
						agent.relationships.SetRelHate(this.agent, 5);
						hurtAgent.relationships.SetRel(this.agent, "Hateful");
						hurtAgent.relationships.SetRelHate(this.agent, 5);
						flag = true;
					}
				}
			}
		}
		return flag;
	}

	/// <summary>
	/// This agent is fighting battlingAgent. Idle or noise-reacting agents Aligned to this agent,
	/// or Loyal to it, that are not equally allied with battlingAgent and can see it within range
	/// turn Hateful with hate 5 toward it and face it.
	/// </summary>
	public void HurtFriendCheck2(Agent battlingAgent)
	{
		List<Agent> list = this.gc.activeBrainAgentList;
		if (!battlingAgent.ghost && !battlingAgent.invisible && (battlingAgent.challengedToFightAgentID != this.agent.UID || battlingAgent.challengedToFight != 2) && (this.agent.challengedToFightAgentID != battlingAgent.UID || this.agent.challengedToFight != 2))
		{
			for (int i = 0; i < list.Count; i++)
			{
				Agent agent = list[i];
				if (!agent.agentActive || agent.mostRecentGoalCode == goalType.NoiseReact)
				{
					relStatus relCode = agent.relationships.GetRelCode(this.agent);
					relStatus relCode2 = agent.relationships.GetRelCode(battlingAgent);
					if (((relCode == relStatus.Aligned && relCode2 != relStatus.Aligned) || (relCode == relStatus.Loyal && relCode2 != relStatus.Aligned && relCode2 != relStatus.Loyal)) && Vector2.Distance(agent.curPosition, battlingAgent.curPosition) <= agent.LOSRange / battlingAgent.hardToSeeFromDistance && agent.movement.HasLOSObject360(battlingAgent))
					{
						if (battlingAgent.isPlayer != 0)
						{
							Debug.Log("HurtFriendCheck2: " + this.agent + " - " + agent + " - " + battlingAgent);
						}
						agent.relationships.SetRel(battlingAgent, "Hateful");
						agent.relationships.SetRelHate(battlingAgent, 5);
						agent.movement.RotateToPosition(battlingAgent.curPosLateUpdate);
					}
				}
			}
		}
	}

	/// <summary>
	/// Witnesses that currently see this agent and are Neutral toward it become Annoyed.
	/// cameFromServer is passed on so a client can apply aggro the server already decided.
	/// aggroType and aggroItemName are only logged.
	/// </summary>
	public void AggroCheck(bool cameFromServer, string aggroType, string aggroItemName)
	{
		if (!this.agent.ghost && !this.agent.invisible)
		{
			List<Agent> list = this.gc.activeBrainAgentList;
			for (int i = 0; i < list.Count; i++)
			{
				Agent agent = list[i];
				if (agent != this.agent)
				{
					Relationship relationship = agent.relationships.GetRelationship(this.agent);
					if (relationship != null && relationship.hasLOS && relationship.relTypeCode == relStatus.Neutral)
					{
						if (this.agent.isPlayer != 0)
						{
							Debug.Log("AggroCheck: " + agent + " - " + this.agent + " - " + aggroType + " - " + aggroItemName);
						}
						agent.relationships.SetRel(this.agent, "Annoyed", cameFromServer);
					}
				}
			}
		}
	}

	/// <summary>
	/// Higher means more eager to fight: team size times hate times health*2, scaled by toughness,
	/// divided by distance*2.5 times the enemy team size. Example: team 2, hate 5, health 20 (so
	/// 40), toughness 0, distance 4 (giving 10), enemy team 1 gives 2*5*40*1/(10*1) = 40. A
	/// distance of 0 gives infinity, or NaN with a zero numerator, under float rules.
	/// </summary>
	public float AssessBattle(Agent otherAgent, int teamSize, int otherTeamSize, float dist, float relHate, Relationship rel)
	{
		float num = (float)this.agent.health * 2f;
		return (float)teamSize * (relHate * num) * (float)(1 + this.agent.modToughness * 4) / (dist * 100f / 40f * (float)otherTeamSize);
	}

	/// <summary>
	/// Higher means more eager to flee. It weighs missing health (clamped to 1..1000), hate, enemy
	/// team size and how scary the enemy is (2.5, or 4 for scary2; scary is checked first), against
	/// distance and own team size. Seeing a projectile weapon while not holding one halves the
	/// divisor, doubling the result. modToughness / 4 is integer division, so toughness 0 to 3
	/// leaves the factor at 1 and 4 makes it 0.
	/// </summary>
	public float AssessFlee(Agent otherAgent, int teamSize, int otherTeamSize, float dist, float relHate, Relationship rel)
	{
		float num = Mathf.Clamp(this.agent.healthMax - this.agent.health, 1f, 1000f);
		float num2 = 1f;
		if (rel.sawProjectileWeapon && this.agent.inventory.equippedWeapon.itemType != "WeaponProjectile")
		{
			num2 = 0.5f;
		}
		float num3 = 1f;
		if (otherAgent.scary)
		{
			num3 = 2.5f;
		}
		else if (otherAgent.scary2)
		{
			num3 = 4f;
		}
		return num3 * (float)otherTeamSize * (relHate * num) * (float)(1 - this.agent.modToughness / 4) / (dist * 100f / 40f * (float)teamSize * num2);
	}

	/// <summary>
	/// Counts this agent plus nearby allies from alignedLoyalList. With onlyInactive and the timer
	/// still running, the cached size is returned. Any full count restarts the 0.4 second timer.
	/// Allies must have goals, be active or players, be alive, have the same prisoner value and lie
	/// within a 10-unit box. onlyInactive also limits allies to fighting ones and players.
	/// </summary>
	public int GetTeamSize(bool onlyInactive)
	{
		if (this.timeSinceLastTeamSizeCheck <= 0f || !onlyInactive)
		{
			this.timeSinceLastTeamSizeCheck = 0.4f;
			int num = 1;
			int num2 = 1;
			for (int i = 0; i < this.alignedLoyalList.Count; i++)
			{
				Agent agent = this.alignedLoyalList[i];
				if (agent.brain.Goals.Count > 0)
				{
					bool flag = agent.objectMultAgent._dead;
					// The server trusts objectMultAgent._dead and clients use agent.dead.
					if (!this.gc.serverPlayer)
					{
						flag = agent.dead;
					}
					if ((agent.brain.active || agent.isPlayer > 0) && this.agent.agentID != agent.agentID && !flag && !agent.ghost && !agent.objectAgent && (!onlyInactive || agent.mostRecentGoalCode == goalType.Battle || agent.isPlayer > 0) && this.agent.prisoner == agent.prisoner && this.agent.curPosX > agent.curPosX - 10f && this.agent.curPosX < agent.curPosX + 10f && this.agent.curPosY > agent.curPosY - 10f && this.agent.curPosY < agent.curPosY + 10f)
					{
						// num2 counts player allies from 1, and only its first increment also
						// raises the team size. So at most one player ally is counted: three
						// player allies take num2 to 2, 3, 4, but num grows only once.
						if (agent.isPlayer != 0)
						{
							num2++;
							if (num2 <= 2)
							{
								num++;
							}
						}
						else
						{
							num++;
						}
					}
				}
			}
			this.curTeamSize = num;
			return num;
		}
		return this.curTeamSize;
	}

	/// <summary>
	/// Returns the chance that otherAgent is the stronger side, as a whole percent passed through
	/// otherAgent.DetermineLuck. Each side scores team size * 1.5, this agent gets a base of 1, and
	/// a real weapon adds itemValue / 100 clamped to 0..1.5. Example: own team 1 with no weapon
	/// gives 2.5, enemy team 2 gives 3, and 3 / 5.5 * 100 truncates to 54. Clients use the team
	/// sizes sent from the server.
	/// </summary>
	public int FindThreat(Agent otherAgent, bool doingCalculation)
	{
		float num = 0f;
		float num2 = 1f;
		int teamSize = this.GetTeamSize(false);
		int teamSize2 = otherAgent.relationships.GetTeamSize(false);
		if (!this.gc.serverPlayer)
		{
			teamSize = this.agent.clientTeamSize;
			teamSize2 = this.agent.clientOtherTeamSize;
		}
		num2 += (float)teamSize * 1.5f;
		num += (float)teamSize2 * 1.5f;
		if (this.agent.inventory.equippedWeapon != null && !this.agent.inventory.equippedWeapon.Categories.Contains("NotRealWeapon"))
		{
			float num3 = (float)this.agent.inventory.equippedWeapon.itemValue / 100f;
			num2 += Mathf.Clamp(num3, 0f, 1.5f);
		}
		if (otherAgent.inventory.equippedWeapon != null && !otherAgent.inventory.equippedWeapon.Categories.Contains("NotRealWeapon"))
		{
			float num3 = (float)otherAgent.inventory.equippedWeapon.itemValue / 100f;
			num += Mathf.Clamp(num3, 0f, 1.5f);
		}
		int num4 = (int)(num / (num + num2) * 100f);
		return otherAgent.DetermineLuck(num4, "FindThreat", doingCalculation);
	}

	/// <summary>
	/// Base chance that otherAgent agrees to a request: 50 if Friendly, 70 if Loyal, 100 if
	/// Aligned, 0 otherwise, then adjusted by otherAgent.DetermineLuck.
	/// </summary>
	public int FindAskPercentage(Agent otherAgent, bool doingCalculation)
	{
		float num = 0f;
		switch (this.GetRelCode(otherAgent))
		{
		case relStatus.Friendly:
			num = 50f;
			break;
		case relStatus.Loyal:
			num = 70f;
			break;
		case relStatus.Aligned:
			num = 100f;
			break;
		}
		int num2 = (int)num;
		return otherAgent.DetermineLuck(num2, "FindAskPercentage", doingCalculation);
	}

	/// <summary>
	/// Same as FindAskPercentage with lower values (10, 20, 30), but 100 when Submissive.
	/// </summary>
	public int FindAskMayorHatPercentage(Agent otherAgent, bool doingCalculation)
	{
		float num = 0f;
		switch (this.GetRelCode(otherAgent))
		{
		case relStatus.Friendly:
			num = 10f;
			break;
		case relStatus.Loyal:
			num = 20f;
			break;
		case relStatus.Aligned:
			num = 30f;
			break;
		case relStatus.Submissive:
			num = 100f;
			break;
		}
		int num2 = (int)num;
		return otherAgent.DetermineLuck(num2, "FindAskMayorHatPercentage", doingCalculation);
	}

	/// <summary>
	/// Sets hate 5 for trespass when the stance is none of Aligned, Loyal, Friendly, Submissive or
	/// Hostile. The tile must belong to this agent's owner in its starting chunk (owner 99 matches
	/// any owned tile) and not be intact glass; or the level shape is 2; or an enforcer sees the
	/// agent outdoors during a police lockdown. Object agents, non-player enforcers and
	/// firefighters, firefighters during a fire, deed holders and wall-side tiles are exempt.
	/// </summary>
	public void ProtectOwned(Agent otherAgent, Relationship myRelationship)
	{
		relStatus relTypeCode = myRelationship.relTypeCode;
		TileData curTileData = otherAgent.curTileData;
		if (relTypeCode != relStatus.Aligned && relTypeCode != relStatus.Loyal && relTypeCode != relStatus.Friendly && relTypeCode != relStatus.Submissive && relTypeCode != relStatus.Hostile && ((curTileData.owner == this.agent.ownerID || (this.agent.ownerID == 99 && curTileData.owner != 0)) && (curTileData.wallMaterial != wallMaterialType.Glass || curTileData.destroyedWall) && curTileData.chunkID == this.agent.startingChunk || (this.gc.levelShape == 2 || (this.agent.enforcer && !this.gc.tileInfo.IsIndoors(otherAgent.curPosition) && this.gc.policeLockdown))) && !otherAgent.objectAgent && ((!otherAgent.enforcer || otherAgent.isPlayer != 0) && ((!otherAgent.firefighter || otherAgent.isPlayer != 0) && ((!otherAgent.fightsFires || this.agent.fireChunkTime <= 0f) && !otherAgent.inventory.HasItem("PropertyDeed") && curTileData.wallSide == 0))))
		{
			this.SetRelHate(otherAgent, 5);
		}
	}

	/// <summary>
	/// Warning-stage protection. Property owners, gang leaders running a mugging, CopBots accosting
	/// someone and mayor guards warn first. They count annoyedCountdown down on each call and
	/// attack only when it runs out. When no warning applies, any warning line left for this agent
	/// is cleared at the end.
	/// </summary>
	public void ProtectOwnedLight(Agent otherAgent, Relationship myRelationship)
	{
		relStatus relTypeCode = myRelationship.relTypeCode;
		TileData curTileData = otherAgent.curTileData;
		// A gang leader that is already mugging someone ignores everyone else.
		if (this.agent.gangLeader && this.agent.doingMugging != -1 && otherAgent.agentID != this.agent.doingMugging)
		{
			return;
		}
		// A CopBot starts accosting only when its security beams pass CheckAccost. Once accosting,
		// it deals only with the agent it is accosting.
		if (this.agent.copBot)
		{
			if (this.agent.doingMugging == -1 && otherAgent.copBotAccosting == -1)
			{
				if (!this.agent.agentSecurityBeams.CheckAccost(otherAgent))
				{
					return;
				}
			}
			else if (otherAgent.copBotAccosting != this.agent.agentID)
			{
				return;
			}
		}
		// Warnings apply to Neutral targets, Annoyed targets for leaders that have not mugged yet,
		// and Friendly targets for CopBots. Property owners use the same tile rule as
		// ProtectOwned. Gang leaders act toward players on unowned tiles or already being mugged
		// by their gang. Employed agents never warn, and leaders and CopBots need the target
		// within sight range.
		if ((relTypeCode == relStatus.Neutral || (relTypeCode == relStatus.Annoyed && !this.agent.hasMugged) || (relTypeCode == relStatus.Friendly && this.agent.copBot)) && ((this.agent.ownerID != 0 && (((curTileData.owner == this.agent.ownerID || (this.agent.ownerID == 99 && curTileData.owner != 0)) && (curTileData.wallMaterial != wallMaterialType.Glass || curTileData.destroyedWall) && curTileData.chunkID == this.agent.startingChunk) || this.gc.levelShape == 2)) || (this.agent.gangLeader && otherAgent.isPlayer != 0 && (curTileData.owner == 0 || otherAgent.gangMugging == this.agent.gang)) || this.agent.copBot || (this.agent.guardingMayor && this.agent.oma._modProtectsProperty == 0)) && !this.agent.hasEmployer && !otherAgent.objectAgent && (!otherAgent.enforcer || otherAgent.isPlayer != 0) && (!otherAgent.firefighter || otherAgent.isPlayer != 0) && (!otherAgent.fightsFires || this.agent.fireChunkTime <= 0f) && (this.agent.brain.Goals[0].goalCode == goalType.Follow || myRelationship.distance > 0f) && ((!this.agent.gangLeader && !this.agent.copBot) || Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) <= this.agent.LOSRange / otherAgent.hardToSeeFromDistance))
		{
			bool isPlayer = true;
			bool flag2 = false;
			bool flag3 = false;
			// The mayor badge exempts its wearer from mayor guards.
			if (this.agent.guardingMayor && otherAgent.inventory.equippedArmor != null && otherAgent.inventory.equippedArmor.invItemName == "MayorBadge")
			{
				flag3 = true;
			}
			// Deed holders are exempt from property owners. Gang leaders skip players who cannot
			// speak English, were recently in combat, or have a protector.
			if (((!otherAgent.inventory.HasItem("PropertyDeed") && !this.agent.gangLeader && !this.agent.copBot && !this.agent.guardingMayor) || this.agent.gangLeader || this.agent.copBot || (this.agent.guardingMayor && !flag3)) && (!this.agent.gangLeader || !otherAgent.statusEffects.hasTrait("CantSpeakEnglish")) && (!this.agent.gangLeader || !otherAgent.inCombatRecently) && (!this.agent.gangLeader || !otherAgent.hasProtector))
			{
				// A property owner turns Annoyed, forces strikes to 2 and marks a danger for the
				// trespasser.
				if (!this.agent.gangLeader && !this.agent.copBot && !this.agent.guardingMayor)
				{
					if (relTypeCode != relStatus.Annoyed)
					{
						this.SetRel(otherAgent, "Annoyed", false);
					}
					if (myRelationship.relStrikes != 2)
					{
						myRelationship.relStrikes = 2;
					}
					this.gc.spawnerMain.SpawnDanger(this.agent, "Targeted", "AnnoyedAgent", otherAgent);
				}
				else if (this.agent.gangLeader)
				{
					// A gang leader starting a mugging marks every player as being mugged by its
					// gang. Unemployed members of the gang follow the leader and count as guilty.
					// A member busy in an interaction pauses the countdown and blocks the attack,
					// through the local isPlayer flag and flag2.
					if (!this.agent.guardingMayor)
					{
						for (int i = 0; i < this.gc.playerAgentList.Count; i++)
						{
							this.gc.playerAgentList[i].gangMugging = this.agent.gang;
						}
						for (int j = 0; j < this.agent.gangMembers.Count; j++)
						{
							Agent agent = this.agent.gangMembers[j];
							if (!agent.hasEmployer)
							{
								agent.objectMult.SetGangMugging();
								if (agent.gang == this.agent.gang)
								{
									if (agent.agentID != this.agent.agentID)
									{
										agent.SetFollowing(this.agent);
									}
									if (agent.someoneInteracting)
									{
										isPlayer = false;
										flag2 = true;
									}
									if (!agent.oma.mustBeGuilty)
									{
										agent.oma.mustBeGuilty = true;
									}
								}
							}
						}
					}
				}
				else if (this.agent.copBot)
				{
					this.agent.objectMult.SetCopBotAccosting();
				}
				// Each call takes 0.1 off annoyedCountdown, so starting from 10 it takes about 100
				// calls to reach 0.
				if (isPlayer)
				{
					if (myRelationship.annoyedCountdown > 0f)
					{
						myRelationship.annoyedCountdown -= 0.1f;
					}
					if (this.agent.listeningToAgentsJoke == null && this.agent.mostRecentGoalCode != goalType.DoNothing)
					{
						if (this.agent.gangLeader)
						{
							if (!this.agent.SomeoneSaying("Mug") && myRelationship.annoyedCountdown > 0f)
							{
								this.agent.SayDialogue("Mug", null);
							}
						}
						else if (this.agent.copBot)
						{
							if (myRelationship.annoyedCountdown > 0f)
							{
								string text = this.agent.oma.convertIntToSecurityType(this.agent.oma.securityType);
								if (text == "Normal")
								{
									this.agent.SayDialogue("Mug", null);
								}
								else if (text == "ID")
								{
									this.agent.SayDialogue("MugID", null);
								}
								else if (text == "Weapons")
								{
									this.agent.SayDialogue("MugWeapons", null);
								}
							}
						}
						else if (this.agent.guardingMayor && this.agent.oma._modProtectsProperty == 0)
						{
							if (!this.agent.SomeoneSaying("MugMayor") && myRelationship.annoyedCountdown > 0f)
							{
								this.agent.SayDialogue("MugMayor", null);
							}
						}
						else if (!this.agent.SomeoneSaying("AnnoyedGetOut"))
						{
							this.agent.SayDialogue("AnnoyedGetOut", null);
						}
					}
				}
				this.agent.cantSleep = true;
				// One trespassing noise per four calls: counter 0 spawns and moves to 1, then 2,
				// then 3, and the fourth call wraps back to 0.
				if (this.protectOwnedNoiseNum == 0)
				{
					this.gc.spawnerMain.SpawnNoise(otherAgent.curPosLateUpdate, 1f, null, "Trespassing", otherAgent, false, null);
					this.protectOwnedNoiseNum++;
				}
				else
				{
					this.protectOwnedNoiseNum++;
					if (this.protectOwnedNoiseNum == 4)
					{
						this.protectOwnedNoiseNum = 0;
					}
				}
				// The nearest warned agent becomes the one this agent can act on. Gang leaders and
				// CopBots also record it as their mugging target, and CopBots start their accost.
				if (myRelationship.distance < this.agent.canWarnBestDist)
				{
					this.agent.canWarnBestDist = myRelationship.distance;
					this.agent.canWarn = otherAgent;
					if (this.agent.gangLeader)
					{
						this.agent.doingMugging = otherAgent.agentID;
					}
					else if (this.agent.copBot)
					{
						this.agent.doingMugging = otherAgent.agentID;
						this.agent.agentSecurityBeams.DoAccost(otherAgent);
					}
					this.agent.justWarnedID = otherAgent.agentID;
					// When the countdown has run out, an attack is held back for a leader who sees
					// an enforcer, for a leader whose member is busy, and for a CopBot in an
					// interaction. The CopsNearby line plays once, since the countdown is parked
					// at -5.
					if (myRelationship.annoyedCountdown <= 0f && this.agent.listeningToAgentsJoke == null)
					{
						bool flag4 = true;
						if (this.agent.gangLeader)
						{
							if (this.EnforcerCheck() != null)
							{
								flag4 = false;
								if (myRelationship.annoyedCountdown != -5f)
								{
									this.agent.SayDialogue("CopsNearby", null);
									myRelationship.annoyedCountdown = -5f;
								}
							}
							if (flag2)
							{
								flag4 = false;
							}
						}
						else if (this.agent.copBot && this.agent.someoneInteracting)
						{
							flag4 = false;
						}
						// The attack sets hate 5. A gang leader has every member hate the target,
						// marks the gang as having mugged, ends the mugging for all players, and
						// strikes first when it has 360-degree sight. A CopBot ends its accost and
						// resets the countdown to 10. A property owner strikes first.
						if (flag4)
						{
							this.agent.Say(string.Empty);
							this.SetRelHate(otherAgent, 5);
							if (this.agent.gangLeader)
							{
								for (int k = 0; k < this.agent.gangMembers.Count; k++)
								{
									if (this.agent.gangMembers[k] != this.agent)
									{
										this.agent.gangMembers[k].relationships.SetRelHate(otherAgent, 5);
									}
									this.agent.gangMembers[k].hasMugged = true;
								}
								for (int l = 0; l < this.agent.gc.playerAgentList.Count; l++)
								{
									this.agent.gc.playerAgentList[l].gangMugging = 0;
								}
								this.agent.objectMult.SetGangMuggingOff();
								this.agent.doingMugging = -1;
								if (myRelationship.hasLOS360)
								{
									this.agent.SetJustHitByAgent(otherAgent);
								}
							}
							else if (this.agent.copBot)
							{
								otherAgent.copBotAccosting = -1;
								myRelationship.annoyedCountdown = 10f;
								this.agent.objectMult.SetCopBotAccostingOff();
								this.agent.doingMugging = -1;
							}
							else
							{
								this.agent.SetJustHitByAgent(otherAgent);
							}
						}
					}
				}
				return;
			}
		}
		// The warning applies no longer, so a leftover Mug, MugMayor or AnnoyedGetOut line is
		// cleared.
		if (this.agent.justWarnedID == otherAgent.agentID)
		{
			if (this.agent.talkText != null)
			{
				if (this.agent.gangLeader)
				{
					if (this.agent.talkText.myText.text == this.gc.nameDB.GetName(this.agent.agentName + "_Mug", "Dialogue") || this.agent.talkText.myText.text == this.gc.nameDB.GetName("NA_Mug", "Dialogue"))
					{
						this.agent.Say(string.Empty);
					}
				}
				else if (this.agent.copBot)
				{
					if (this.agent.talkText.myText.text == this.gc.nameDB.GetName("CopBot_Mug", "Dialogue"))
					{
						this.agent.Say(string.Empty);
					}
				}
				else if (this.agent.guardingMayor)
				{
					if (this.agent.talkText.myText.text == this.gc.nameDB.GetName("NA_MugMayor", "Dialogue"))
					{
						this.agent.Say(string.Empty);
					}
				}
				else if (this.agent.talkText.myText.text == this.gc.nameDB.GetName(this.agent.agentName + "_AnnoyedGetOut", "Dialogue") || this.agent.talkText.myText.text == this.gc.nameDB.GetName("NA_AnnoyedGetOut", "Dialogue"))
				{
					this.agent.Say(string.Empty);
				}
			}
			this.agent.justWarnedID = -1;
		}
	}

	/// <summary>
	/// Ends every CopBot accost this agent holds. The countdown is set back to 10 for a later
	/// warning.
	/// </summary>
	public void StopMugging()
	{
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			Agent agent = this.gc.agentList[i];
			if (agent.copBotAccosting == this.agent.agentID)
			{
				agent.copBotAccosting = -1;
				Relationship relationship = this.GetRelationship(agent);
				relationship.annoyedCountdown = 10f;
				this.agent.objectMult.SetCopBotAccostingOff();
				this.agent.doingMugging = -1;
			}
		}
	}

	/// <summary>
	/// Reacts to an act by otherAgent at a position belonging to owner myOwner in chunk
	/// myStartingChunk. It applies when this agent owns that spot (owner 99 counts as owning any
	/// spot in its own chunk), or is an enforcer and the actor is neither above the law nor
	/// upper-crusty. Aligned and Loyal actors are ignored. Seeing the act directly sets hate 5 or
	/// adds strikes. Hearing only the noise registers a noise crime or raises an enforcer alert.
	/// </summary>
	public void OwnCheckPosition(Agent otherAgent, Vector2 myPosition, int myOwner, int myStartingChunk, int strikes)
	{
		if (((this.agent.ownerID != 0 && (this.agent.ownerID == myOwner || this.agent.ownerID == 99) && this.agent.startingChunk == myStartingChunk) || (this.agent.enforcer && !otherAgent.aboveTheLaw && !otherAgent.upperCrusty)) && this.GetRelCode(otherAgent) != relStatus.Aligned && this.GetRelCode(otherAgent) != relStatus.Loyal)
		{
			bool flag = false;
			bool flag2 = false;
			// Invisible or ghost actors are seen only through the normal sight test with both the
			// actor and the position inside the vision bounds.
			if (otherAgent.invisible || otherAgent.ghost)
			{
				flag2 = true;
			}
			if (flag2 && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) <= this.agent.LOSRange / otherAgent.hardToSeeFromDistance && this.agent.movement.InVisionBoundsAgent(otherAgent) && this.agent.movement.InVisionBoundsPos(myPosition) && this.agent.movement.HasLOSObjectNormal(otherAgent))
			{
				flag = true;
			}
			List<Noise> list = this.gc.noiseList;
			for (int i = 0; i < list.Count; i++)
			{
				Noise noise = this.gc.noiseList[i];
				// A noise counts as heard when this agent is inside its radius, when it came from
				// a bullet and the actor is within 10.8 units, or when the actor is within the
				// radius and stands within 0.96 units of the noise.
				if (Vector2.Distance(this.agent.curPosition, noise.curPosition) < noise.noiseDistance || (noise.bulletMadeNoise && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) < 10.8f) || (Vector2.Distance(this.agent.curPosition, otherAgent.curPosLateUpdate) < noise.noiseDistance && Vector2.Distance(otherAgent.curPosition, noise.curPosition) < 0.96f))
				{
					// Only a fresh noise (timeTotal 0) within 0.512 units of the position counts.
					// The loop stops at the first match.
					if (Vector2.Distance(myPosition, noise.curPosition) < 0.512f && noise.timeTotal == 0f)
					{
						if (this.agent.movement.HasLOSObject360(otherAgent) && !flag2 && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) <= this.agent.LOSRange / otherAgent.hardToSeeFromDistance && this.agent.movement.HasLOSPosition360(myPosition) && this.agent.movement.InVisionBoundsAgent(otherAgent) && !this.agent.statusEffects.hasStatusEffect("HearingBlocked"))
						{
							flag = true;
						}
						else
						{
							bool flag3 = false;
							// An enforcer raises an alert. It takes the case over itself, with no
							// noise crime, when it is Hostile to the actor, has owner 0 or 99, or
							// belongs to a different nonzero chunk.
							if (this.agent.enforcer)
							{
								this.gc.EnforcerAlert(otherAgent, noise.noiseDistance, noise.curPosition, strikes);
								if (this.GetRelCode(otherAgent) == relStatus.Hostile || this.agent.ownerID == 0 || this.agent.ownerID == 99 || (this.agent.startingChunk != myStartingChunk && this.agent.startingChunk != 0))
								{
									flag3 = true;
								}
							}
							if (!flag3)
							{
								// The noise crime keeps the noise alive for 5 seconds, names
								// criminal and victim, and wakes this agent's AI at once. Tutorial
								// crimes always carry one strike.
								noise.timeLeft = 5f;
								NoiseCrime noiseCrime = new NoiseCrime();
								noiseCrime.criminal = otherAgent;
								if (otherAgent != null)
								{
									noiseCrime.hasCriminal = true;
								}
								noiseCrime.victim = this.agent;
								this.agent.brainUpdate.slowAIWait = 0;
								if (this.gc.levelType == "Tutorial")
								{
									noiseCrime.strikes = 1;
								}
								else
								{
									noiseCrime.strikes = strikes;
								}
								noise.noiseCrimes.Add(noiseCrime);
								noise.state = 0;
								noise.initialPause = noise.standardInitialPause;
								if (noise.bulletMadeNoise)
								{
									noise.curPosition = otherAgent.curPosLateUpdate;
								}
								if (strikes == 0)
								{
									this.agent.cantSleep = true;
								}
							}
						}
						break;
					}
				}
			}
			if (flag)
			{
				bool flag4 = true;
				// Enforcers punish only Neutral, Annoyed or Friendly non-enforcers.
				if (this.agent.enforcer)
				{
					relStatus relCode = this.GetRelCode(otherAgent);
					if ((relCode != relStatus.Neutral && relCode != relStatus.Annoyed && relCode != relStatus.Friendly) || otherAgent.enforcer)
					{
						flag4 = false;
					}
				}
				if (flag4)
				{
					if (strikes == 0)
					{
						this.SetRelHate(otherAgent, 5);
						return;
					}
					if (strikes > 0)
					{
						this.AddStrikes(otherAgent, strikes);
					}
				}
			}
		}
	}

	/// <summary>
	/// Decides whether otherAgent's act on affectedGameObject offends this agent. tagType picks how
	/// to read owner and chunk: 1 or 2 an ObjectReal on the object or its parent (grandparent with
	/// extraSprite), 3 an Item, 4 a wall tile or a fire, 5 or 6 an Agent. The "Agent" type defends
	/// an Aligned agent. "Door" handles guarded doors. Everything else runs a property check
	/// through sight and nearby noises.
	/// </summary>
	public void OwnCheck(Agent otherAgent, GameObject affectedGameObject, int tagType, string ownCheckType, bool extraSprite, int strikes, Fire fire)
	{
		bool flag = true;
		int owner = 0;
		int startingChunk = 0;
		ObjectReal objectReal = null;
		Item item = null;
		Agent agent = null;
		bool flag2 = false;
		bool flag3 = false;
		bool flag4 = false;
		bool flag5 = false;
		bool flag6 = false;
		bool flag7 = false;
		bool flag8 = false;
		switch (tagType)
		{
		case 1:
			flag3 = true;
			break;
		case 2:
			flag4 = true;
			break;
		case 3:
			flag5 = true;
			break;
		case 4:
			flag6 = true;
			break;
		case 5:
			flag7 = true;
			break;
		case 6:
			flag8 = true;
			break;
		}
		if (flag4 || flag3)
		{
			if (flag4)
			{
				if (extraSprite)
				{
					objectReal = affectedGameObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
				}
				else
				{
					objectReal = affectedGameObject.transform.parent.GetComponent<ObjectReal>();
				}
			}
			else if (flag3)
			{
				objectReal = affectedGameObject.GetComponent<ObjectReal>();
			}
			owner = objectReal.owner;
			startingChunk = objectReal.startingChunk;
			// flag turns false when the check is dropped: prison objects other than doors,
			// windows, cameras, laser emitters and safes (unless being operated), objects marked
			// noOwnCheck, and doors opened by a friendly agent.
			if (objectReal.prisonObject > 0 && objectReal.objectName != "Door" && objectReal.objectName != "Window" && objectReal.objectName != "SecurityCam" && objectReal.objectName != "LaserEmitter" && objectReal.objectName != "Safe" && ownCheckType != "Operating")
			{
				flag = false;
			}
			if (objectReal.noOwnCheck)
			{
				flag = false;
			}
			if (objectReal.objectName == "Door")
			{
				Door door = (Door)objectReal;
				if (door.openingOwnCheck)
				{
					relStatus relCode = this.GetRelCode(otherAgent);
					if (relCode == relStatus.Aligned || relCode == relStatus.Loyal || relCode == relStatus.Friendly || relCode == relStatus.Submissive)
					{
						flag = false;
					}
				}
			}
			// Strikes become 0, so the act sets hate instead of adding strikes: for destroyed
			// windows, quest objects, mode-1 property protectors, and objects marked as striking
			// nobody when hit or destroyed. Objects that do not strike on hit are dropped unless
			// being destroyed, hoisted by the actor or temporarily allowed.
			if (objectReal.objectName == "Window" && ownCheckType != "AgentBody")
			{
				Window window = (Window)objectReal;
				if (window.reallyDestroyedWindow)
				{
					strikes = 0;
				}
			}
			if (objectReal.destroyForQuest != null || objectReal.useForQuest != null || this.agent.oma._modProtectsProperty == 1)
			{
				strikes = 0;
			}
			else if (objectReal.noStrikesIfDestroyed && objectReal.destroying && ownCheckType != "AgentBody")
			{
				strikes = 0;
			}
			else if (objectReal.noStrikesIfHit && ownCheckType != "AgentBody")
			{
				strikes = 0;
			}
			else if (!objectReal.strikeOnHit && !objectReal.destroying && strikes != 0 && objectReal != otherAgent.hoistingObject && !objectReal.tempCanOwnCheck)
			{
				flag = false;
			}
			if (otherAgent.statusEffects.hasTrait("NoOwnCheckOnBreak") && ownCheckType != "Operating" && ownCheckType != "Security")
			{
				flag = false;
			}
			// flag2 marks a door acted on while this agent is unemployed. It makes the agent
			// follow the intruder once a matching noise is found below.
			if (objectReal.objectName == "Door" && ownCheckType != "AgentBody" && !this.agent.hasEmployer)
			{
				flag2 = true;
			}
		}
		else if (flag5)
		{
			item = affectedGameObject.GetComponent<Item>();
			owner = item.startingOwner;
			startingChunk = item.startingChunk;
			if (item.prisonObject > 0)
			{
				flag = false;
			}
			// Items in prisons, and any item while this agent may steal property, are not checked.
			if (this.agent.canStealProperty)
			{
				flag = false;
			}
		}
		else if (flag6)
		{
			// A wall fire carries its own wall owner and chunk; other wall damage reads the tile
			// under the object.
			if (ownCheckType == "Fire")
			{
				owner = fire.wallOwner;
				startingChunk = fire.wallStartingChunk;
			}
			else
			{
				TileData tileData = this.gc.tileInfo.GetTileData(affectedGameObject.transform.position);
				owner = tileData.owner;
				startingChunk = tileData.chunkID;
			}
			if (this.agent.oma._modProtectsProperty == 1)
			{
				strikes = 0;
			}
			if (otherAgent.statusEffects.hasTrait("NoOwnCheckOnBreak"))
			{
				flag = false;
			}
		}
		else if (flag7)
		{
			agent = affectedGameObject.GetComponent<Agent>();
		}
		else if (flag8)
		{
			agent = affectedGameObject.transform.parent.transform.parent.GetComponent<Agent>();
		}
		if (!flag)
		{
			return;
		}
		// Defending an agent: only when this agent is Aligned to the affected agent. A direct
		// sighting sets hate 5. Each nearby noise (within 7.4 units of this agent and 0.512 of the
		// victim) not seen directly becomes a noise crime naming the victim, with radius 7.4 and
		// volume 1. The loop has no break, so every such noise is handled.
		if (ownCheckType == "Agent")
		{
			bool flag9 = false;
			bool flag10 = false;
			if (otherAgent.invisible || otherAgent.ghost)
			{
				flag10 = true;
			}
			else if (otherAgent.underBox && !this.GetRelationship(otherAgent).sawUnderBox)
			{
				flag10 = true;
			}
			relStatus relCode2 = this.GetRelCode(agent);
			if (relCode2 == relStatus.Aligned)
			{
				if (this.agent.movement.HasLOSObjectNormal(otherAgent) && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) <= this.agent.LOSRange / otherAgent.hardToSeeFromDistance && !flag10 && this.agent.movement.InVisionBoundsAgent(otherAgent))
				{
					flag9 = true;
				}
				Noise noise = null;
				Vector2 vector = affectedGameObject.transform.position;
				List<Noise> list = this.gc.noiseList;
				for (int i = 0; i < list.Count; i++)
				{
					noise = this.gc.noiseList[i];
					if (Vector2.Distance(this.agent.curPosition, noise.curPosition) < 7.4f && Vector2.Distance(vector, noise.curPosition) < 0.512f)
					{
						if (this.agent.movement.HasLOSObject360(otherAgent) && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) <= this.agent.LOSRange / otherAgent.hardToSeeFromDistance && !flag10 && this.agent.movement.HasLOSPosition360(vector) && this.agent.movement.InVisionBoundsAgent(otherAgent) && !this.agent.statusEffects.hasStatusEffect("HearingBlocked"))
						{
							flag9 = true;
						}
						else
						{
							noise.timeLeft = 5f;
							NoiseCrime noiseCrime = new NoiseCrime();
							noiseCrime.criminal = otherAgent;
							if (otherAgent != null)
							{
								noiseCrime.hasCriminal = true;
							}
							noiseCrime.victim = this.agent;
							noiseCrime.playfieldObject = agent;
							this.agent.brainUpdate.slowAIWait = 0;
							noise.noiseCrimes.Add(noiseCrime);
							noise.noiseDistance = 7.4f;
							noise.volume = 1f;
							noise.initialPause = noise.standardInitialPause;
							if (strikes == 0)
							{
								this.agent.cantSleep = true;
							}
						}
					}
				}
				if (flag9)
				{
					this.SetRelHate(otherAgent, 5);
				}
			}
			return;
		}
		if (ownCheckType != "Door")
		{
			relStatus relCode4 = this.GetRelCode(otherAgent);
			// The property rule: owner match (owner 99 matches any owner, and owner 255 skips the
			// chunk match), or an enforcer judging a non-privileged actor, or an enforcer on owner
			// 888 property. Aligned and Loyal actors are ignored.
			if ((this.agent.ownerID != 0 && (this.agent.ownerID == owner || this.agent.ownerID == 99) && (this.agent.startingChunk == startingChunk || this.agent.ownerID == 255)) || (this.agent.enforcer && !otherAgent.aboveTheLaw && !otherAgent.upperCrusty) || (this.agent.enforcer && owner == 888))
			{
				if (relCode4 != relStatus.Aligned && relCode4 != relStatus.Loyal)
				{
					bool flag13 = false;
					bool flag14 = false;
					if (otherAgent.invisible || otherAgent.ghost)
					{
						flag14 = true;
					}
					else if (otherAgent.underBox && !this.GetRelationship(otherAgent).sawUnderBox)
					{
						flag14 = true;
					}
					Vector2 vector2 = affectedGameObject.transform.position;
					// For fire, the actor and the fire's wall helper must both be seen. An
					// enforcer who does not see them drops the case entirely.
					if (ownCheckType == "Fire")
					{
						if (fire.ownCheckWallHelper != null && this.agent.movement.HasLOSObjectNormal(otherAgent) && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) <= this.agent.LOSRange / otherAgent.hardToSeeFromDistance && !flag14 && this.agent.movement.HasLOSPositionNormal(fire.ownCheckWallHelper.position) && this.agent.movement.InVisionBoundsAgent(otherAgent))
						{
							flag13 = true;
						}
						if (this.agent.enforcer && !flag13)
						{
							return;
						}
					}
					else if (this.agent.movement.HasLOSObjectNormal(otherAgent) && !flag14 && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) <= this.agent.LOSRange / otherAgent.hardToSeeFromDistance && this.agent.movement.InVisionBoundsAgent(otherAgent) && this.agent.movement.InVisionBoundsPos(vector2))
					{
						flag13 = true;
					}
					// Damage to a door counts as seen whenever the actor is visible. Objects
					// without an ObjectReal throw here, and the throw is caught.
					if (this.agent.movement.HasLOSObjectNormal(otherAgent) && !flag14 && this.agent.movement.InVisionBoundsAgent(otherAgent))
					{
						try
						{
							if (affectedGameObject.GetComponent<ObjectReal>().objectName == "Door")
							{
								flag13 = true;
							}
						}
						catch
						{
						}
					}
					List<Noise> list2 = this.gc.noiseList;
					for (int j = 0; j < list2.Count; j++)
					{
						Noise noise2 = this.gc.noiseList[j];
						if (Vector2.Distance(this.agent.curPosition, noise2.curPosition) < noise2.noiseDistance || (noise2.bulletMadeNoise && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) < 10.8f) || (Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) < noise2.noiseDistance && Vector2.Distance(otherAgent.curPosition, noise2.curPosition) < 0.96f))
						{
							// Noise matching is wider for some acts: loud explosions (volume 3)
							// match within 2.048, wall damage within 0.768, and security acts
							// always match. Other acts need 0.512, and only fresh noises count.
							if ((Vector2.Distance(vector2, noise2.curPosition) < 0.512f || (ownCheckType == "Explosion" && noise2.volume == 3f && Vector2.Distance(vector2, noise2.curPosition) < 2.048f) || (flag6 && Vector2.Distance(vector2, noise2.curPosition) < 0.768f) || ownCheckType == "Security") && noise2.timeTotal == 0f)
							{
								if (this.agent.movement.HasLOSObject360(otherAgent) && !flag14 && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) <= this.agent.LOSRange / otherAgent.hardToSeeFromDistance && this.agent.movement.HasLOSPosition360(vector2) && this.agent.movement.InVisionBoundsAgent(otherAgent) && !this.agent.statusEffects.hasStatusEffect("HearingBlocked"))
								{
									flag13 = true;
								}
								else
								{
									// Enforcers guarding a PowerBox or ATMMachine do not raise
									// alerts for it, and those with vigilance 3 ignore wall
									// damage. Otherwise they alert, taking the case over as in
									// OwnCheckPosition.
									bool flag15 = false;
									if (this.agent.enforcer && this.agent.guardingSomething && objectReal != null && (objectReal.objectName == "PowerBox" || objectReal.objectName == "ATMMachine"))
									{
										flag15 = true;
									}
									bool flag16 = false;
									if (this.agent.enforcer && !flag15 && (!flag6 || this.agent.modVigilant != 3))
									{
										this.gc.EnforcerAlert(otherAgent, noise2.noiseDistance, noise2.curPosition, strikes);
										if (this.GetRelCode(otherAgent) == relStatus.Hostile || this.agent.ownerID == 0 || this.agent.ownerID == 99 || (this.agent.startingChunk != startingChunk && this.agent.startingChunk != 0))
										{
											flag16 = true;
										}
									}
									if (!flag16)
									{
										noise2.timeLeft = 5f;
										NoiseCrime noiseCrime2 = new NoiseCrime();
										noiseCrime2.criminal = otherAgent;
										if (otherAgent != null)
										{
											noiseCrime2.hasCriminal = true;
										}
										noiseCrime2.victim = this.agent;
										noiseCrime2.playfieldObject = objectReal;
										this.agent.brainUpdate.slowAIWait = 0;
										if (this.gc.levelType == "Tutorial")
										{
											noiseCrime2.strikes = 1;
										}
										else
										{
											noiseCrime2.strikes = strikes;
										}
										noise2.noiseCrimes.Add(noiseCrime2);
										noise2.state = 0;
										noise2.initialPause = noise2.standardInitialPause;
										if (noise2.bulletMadeNoise)
										{
											noise2.curPosition = otherAgent.curPosLateUpdate;
										}
										if (strikes == 0 && !this.agent.statusEffects.hasStatusEffect("HearingBlocked"))
										{
											this.agent.cantSleep = true;
										}
										// For body acts, the crime carries two strikes against a
										// living actor. The agent that just hit the body, or else
										// the actor's opponent, is named as a second criminal.
										if (ownCheckType == "AgentBody")
										{
											if (strikes > 0 && !otherAgent.objectMultAgent._dead)
											{
												noiseCrime2.strikes = 2;
											}
											if (otherAgent.hasJustHitByAgent && otherAgent.justHitByAgent != this.agent && !otherAgent.justHitByAgent.invisible && !otherAgent.justHitByAgent.isDummy)
											{
												noiseCrime2.criminal2 = otherAgent.justHitByAgent;
												noiseCrime2.hasCriminal2 = true;
											}
											if (noiseCrime2.criminal2 == null && otherAgent.opponent != null && otherAgent.opponent != this.agent && !otherAgent.opponent.invisible)
											{
												noiseCrime2.criminal2 = otherAgent.opponent;
												noiseCrime2.hasCriminal2 = true;
											}
										}
									}
								}
								// A door owner follows the intruder for a short time and shows a
								// search indicator unless fighting or fleeing. Invisible intruders
								// are not followed, and deaf agents follow only what they saw.
								if (flag2 && !otherAgent.statusEffects.hasStatusEffect("Invisible") && (flag13 || !this.agent.statusEffects.hasStatusEffect("HearingBlocked")))
								{
									this.agent.job = "Follow";
									this.agent.jobCode = jobType.Follow;
									this.agent.SetFollowing(otherAgent);
									base.StartCoroutine(this.StopFollowing("Door", otherAgent));
									if (this.agent.brain.Goals[0].goalCode != goalType.Battle && this.agent.brain.Goals[0].goalCode != goalType.Flee)
									{
										this.gc.spawnerMain.SpawnStateIndicator(this.agent, "Search");
									}
								}
								// Only the first matching noise is used.
								break;
							}
						}
					}
					// For body acts, two strikes are set on the actor and on whoever just hit or
					// fought it. Otherwise 0 strikes set hate 5 and positive strikes are added.
					if (flag13)
					{
						bool flag17 = true;
						if (this.agent.enforcer && ((relCode4 != relStatus.Neutral && relCode4 != relStatus.Annoyed && relCode4 != relStatus.Friendly) || otherAgent.enforcer))
						{
							flag17 = false;
						}
						if (flag17)
						{
							if (ownCheckType == "AgentBody")
							{
								if (strikes > 0 && !otherAgent.objectMultAgent._dead && !otherAgent.statusEffects.hasTrait("NoOwnCheckOnBreak"))
								{
									this.SetStrikes(otherAgent, 2);
								}
								bool flag18 = false;
								if (otherAgent.hasJustHitByAgent && otherAgent.justHitByAgent != this.agent && !otherAgent.justHitByAgent.invisible && !otherAgent.justHitByAgent.isDummy && !otherAgent.justHitByAgent.statusEffects.hasTrait("NoOwnCheckOnBreak"))
								{
									this.SetStrikes(otherAgent.justHitByAgent, 2);
									flag18 = true;
								}
								if (!flag18 && otherAgent.opponent != null && otherAgent.opponent != this.agent && !otherAgent.opponent.invisible && !otherAgent.opponent.statusEffects.hasTrait("NoOwnCheckOnBreak"))
								{
									this.SetStrikes(otherAgent.opponent, 2);
								}
							}
							else if (strikes == 0)
							{
								this.SetRelHate(otherAgent, 5);
							}
							else if (strikes > 0)
							{
								this.AddStrikes(otherAgent, strikes);
							}
						}
					}
				}
			}
		}
		else
		{
			// Guarded doors. Only the owner's door counts, and only when entry is not allowed and
			// the visitor is not Friendly, Aligned, Loyal, Submissive or already at hate 5 or
			// more. Outside doors count only for visitors from other chunks. The door must be
			// protected by mode 1, have extraVar 2, or be a prison door crossed by an outsider.
			relStatus relCode3 = this.GetRelCode(otherAgent);
			Door door2 = (Door)objectReal;
			if (this.agent.ownerID != 0)
			{
				if ((this.agent.ownerID == owner || this.agent.ownerID == 99) && this.agent.startingChunk == startingChunk && !door2.canComeIn && relCode3 != relStatus.Friendly && relCode3 != relStatus.Aligned && relCode3 != relStatus.Loyal && this.GetRelHate(otherAgent) < 5f && relCode3 != relStatus.Submissive && (!door2.outsideDoor || otherAgent.startingChunk != this.agent.startingChunk) && (!otherAgent.enforcer || otherAgent.isPlayer != 0) && (!otherAgent.firefighter || otherAgent.isPlayer != 0) && (!otherAgent.fightsFires || this.agent.fireChunkTime <= 0f) && (this.agent.oma._modProtectsProperty == 1 || objectReal.extraVar == 2 || (objectReal.prisonObject > 0 && otherAgent.startingChunk != this.agent.startingChunk)) && !this.agent.statusEffects.hasStatusEffect("HearingBlocked"))
				{
					// A guard nearby (within 1.92 units) or with sight follows the intruder with
					// the DoorSetHate watch. Other owners set hate 5 when they see the intruder.
					if (this.agent.mostRecentGoalCode == goalType.Guard)
					{
						bool flag11 = false;
						if (otherAgent.invisible || otherAgent.ghost)
						{
							flag11 = true;
						}
						else if (otherAgent.underBox && !this.GetRelationship(otherAgent).sawUnderBox)
						{
							flag11 = true;
						}
						if ((Vector2.Distance(this.agent.curPosition, affectedGameObject.transform.position) < 1.92f || this.agent.movement.HasLOSAgent(otherAgent)) && !flag11 && this.agent.following == null)
						{
							this.agent.job = "Follow";
							this.agent.jobCode = jobType.Follow;
							this.agent.SetFollowing(otherAgent);
							base.StartCoroutine(this.StopFollowing("DoorSetHate", otherAgent));
							return;
						}
					}
					else
					{
						bool flag12 = false;
						if (otherAgent.invisible || otherAgent.ghost)
						{
							flag12 = true;
						}
						else if (otherAgent.underBox && !this.GetRelationship(otherAgent).sawUnderBox)
						{
							flag12 = true;
						}
						if (this.agent.movement.HasLOSObject(otherAgent, "Normal") && !flag12 && this.agent.movement.InVisionBoundsAgent(otherAgent))
						{
							this.SetRelHate(otherAgent, 5);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Coroutine that keeps this agent following for a while, then lets go. "Door" waits 0.5
	/// seconds up to 8 times, about 4 seconds. "DoorSetHate" checks every 0.1 seconds up to 40
	/// times, about 4 seconds, setting hate 5 whenever it sees the target. "Hack" continues while
	/// the target keeps operating, interacting or is a non-player, and adds 5 hate on sight, which
	/// also ends the watch.
	/// </summary>
	public IEnumerator StopFollowing(string followType, Agent followingAgent)
	{
		this.agent.doorFollow = true;
		int myTime = 0;
		bool gettingHacked = false;
		if (followType == "Hack")
		{
			gettingHacked = true;
		}
		do
		{
			// Losing the follow target, or an invisible one, clears doorFollow and ends the loop.
			// Clearing doorFollow from elsewhere also ends it.
			if (this.agent.following == null)
			{
				this.agent.doorFollow = false;
			}
			else if (followType == "Hack")
			{
				if (this.agent.following.isOperating || this.agent.interactingAgent != null || this.agent.following.isPlayer == 0)
				{
					gettingHacked = true;
					if (this.agent.movement.HasLOSAgent(this.agent.following))
					{
						this.agent.relationships.AddRelHate(this.agent.following, 5);
						gettingHacked = false;
					}
				}
				else
				{
					gettingHacked = false;
				}
				yield return null;
			}
			else if (followType == "DoorSetHate")
			{
				if (this.agent.following.invisible || this.agent.underBox)
				{
					this.agent.doorFollow = false;
				}
				else
				{
					if (this.agent.movement.HasLOSAgent(followingAgent))
					{
						this.SetRelHate(followingAgent, 5);
					}
					yield return new WaitForSeconds(0.1f);
				}
			}
			else if (this.agent.following.invisible)
			{
				this.agent.doorFollow = false;
			}
			else
			{
				yield return new WaitForSeconds(0.5f);
			}
			myTime++;
		}
		while (this.agent.doorFollow && ((followType == "Door" && myTime < 8) || (followType == "DoorSetHate" && myTime < 40) || (followType == "Hack" && gettingHacked)));
		// Cleanup always stops following. The job is cleared only if it is still Follow, so a job
		// assigned meanwhile survives.
		this.agent.SetFollowing(null);
		this.agent.doorFollow = false;
		if (this.agent.job == "Follow")
		{
			this.agent.job = string.Empty;
			this.agent.jobCode = jobType.None;
		}
		yield break;
	}

	/// <summary>
	/// Returns the nearest visible, living enforcer within sight range with 360-degree sight, or
	/// null. An enforcer calling this always gets null.
	/// </summary>
	public Agent EnforcerCheck()
	{
		float num = 1000000f;
		Agent result = null;
		List<Agent> list = this.gc.activeBrainAgentList;
		for (int i = 0; i < list.Count; i++)
		{
			if (this.gc.activeBrainAgentList[i].enforcer)
			{
				Agent agent = this.gc.activeBrainAgentList[i];
				if (agent.agentID != this.agent.agentID && !this.agent.enforcer && !agent.invisible && !agent.ghost && !agent.objectMultAgent._dead && this.agent.movement.InVisionBoundsAgent(agent))
				{
					float num2 = Vector2.Distance(this.agent.curPosition, agent.curPosition);
					if (num2 <= this.agent.LOSRange / agent.hardToSeeFromDistance && num2 < num && this.agent.movement.HasLOSObject360(agent))
					{
						num = num2;
						result = agent;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Gives the criminal one strike, or hate 5 when numStrikes is 0, if this agent notices the
	/// act. noiseDist 0 means a direct sighting. Otherwise both the criminal and the noise must be
	/// within noiseDist (a zero noisePos counts as no position), and the victim must be visible
	/// when given. Only unowned, deedless, non-enforcer criminals with a mild stance are punished;
	/// those above the law or upper-crusty never are.
	/// </summary>
	public void EnforcerAlert(Agent criminal, float noiseDist, Vector2 noisePos, int numStrikes, Agent victim)
	{
		if (!criminal.aboveTheLaw && !criminal.upperCrusty)
		{
			bool flag = false;
			if (noiseDist == 0f && this.agent.movement.InVisionBoundsAgent(criminal))
			{
				float num = Vector2.Distance(criminal.curPosition, this.agent.curPosition);
				if (num <= this.agent.LOSRange / criminal.hardToSeeFromDistance && this.agent.movement.HasLOSObjectNormal(criminal))
				{
					flag = true;
				}
			}
			if (!flag && !criminal.invisible && !criminal.ghost && this.agent.movement.InVisionBoundsAgent(criminal))
			{
				float num2 = Vector2.Distance(criminal.curPosition, this.agent.curPosition);
				float num3 = Vector2.Distance(noisePos, this.agent.curPosition);
				if (num2 < noiseDist && (num3 < noiseDist || noisePos == Vector2.zero) && num2 <= this.agent.LOSRange / criminal.hardToSeeFromDistance && this.agent.movement.HasLOSObject360(criminal))
				{
					if (victim != null)
					{
						if (this.agent.movement.HasLOSObject360(victim))
						{
							flag = true;
						}
						else
						{
							flag = false;
						}
					}
					else
					{
						flag = true;
					}
				}
			}
			if (flag)
			{
				relStatus relCode = this.agent.relationships.GetRelCode(criminal);
				if (criminal.ownerID == 0 && !criminal.inventory.HasItem("PropertyDeed") && (relCode == relStatus.Neutral || relCode == relStatus.Annoyed || relCode == relStatus.Friendly) && !criminal.enforcer)
				{
					if (numStrikes != 0)
					{
						this.AddStrikes(criminal, 1);
						return;
					}
					this.agent.relationships.SetRelHate(criminal, 5);
				}
			}
		}
	}

	/// <summary>
	/// When a fight involves a player, followers within 7.4 units of either fighter turn on the
	/// other fighter. Submissive followers, rescue targets, followers with a GoHere job, allies of
	/// the attacker and challenged fights are excluded. On a client, the first case forwards the
	/// alert through CallCmdFollowerAlert for the local player and stops.
	/// </summary>
	public void FollowerAlert(Agent otherAgent)
	{
		if (otherAgent.isPlayer != 0 || this.agent.isPlayer != 0)
		{
			for (int i = 0; i < this.gc.activeBrainAgentList.Count; i++)
			{
				Agent agent = this.gc.activeBrainAgentList[i];
				if (agent.hasEmployer)
				{
					if (agent.employer == otherAgent)
					{
						Relationship relationship = agent.relationships.GetRelationship(otherAgent);
						if (relationship.relTypeCode != relStatus.Submissive && agent.rescueForQuest == null && agent.jobCode != jobType.GoHere)
						{
							float num = Vector2.Distance(agent.curPosition, otherAgent.curPosition);
							if (num < 7.4f)
							{
								Relationship relationship2 = agent.relationships.GetRelationship(this.agent);
								if (relationship2.relTypeCode != relStatus.Aligned && relationship2.relTypeCode != relStatus.Loyal)
								{
									if (agent.mostRecentGoalCode != goalType.Battle)
									{
										agent.SetJustHitByAgent(this.agent);
									}
									relationship2.lastSawPosition = this.agent.curPosition;
									relationship2.distance = num;
									if (!this.gc.serverPlayer && agent.mostRecentGoalByte != 1)
									{
										if (this.agent.isPlayer != 0 && this.agent.localPlayer)
										{
											this.agent.objectMult.CallCmdFollowerAlert(otherAgent.objectNetID);
										}
										else if (otherAgent.isPlayer != 0 && otherAgent.localPlayer)
										{
											otherAgent.objectMult.CallCmdFollowerAlert(this.agent.objectNetID);
										}
										break;
									}
									if (relationship2.relTypeCode != relStatus.Hostile && (this.agent.challengedToFightAgentID != otherAgent.UID || this.agent.challengedToFight != 2))
									{
										agent.relationships.SetRel(this.agent, "Hateful");
										agent.relationships.AddRelHate(this.agent, 5);
									}
								}
							}
						}
					}
					else if (agent.employer == this.agent)
					{
						Relationship relationship3 = agent.relationships.GetRelationship(this.agent);
						if (relationship3.relTypeCode != relStatus.Submissive && agent.rescueForQuest == null && agent.jobCode != jobType.GoHere)
						{
							float num2 = Vector2.Distance(agent.curPosition, this.agent.curPosition);
							if (num2 < 7.4f)
							{
								Relationship relationship4 = agent.relationships.GetRelationship(otherAgent);
								if (relationship4.relTypeCode != relStatus.Aligned && relationship4.relTypeCode != relStatus.Loyal)
								{
									if (agent.mostRecentGoalCode != goalType.Battle)
									{
										agent.SetJustHitByAgent(otherAgent);
									}
									relationship4.lastSawPosition = otherAgent.curPosition;
									relationship4.distance = num2;
									if (relationship4.relTypeCode != relStatus.Hostile && (otherAgent.challengedToFightAgentID != this.agent.UID || otherAgent.challengedToFight != 2))
									{
										agent.relationships.SetRel(otherAgent, "Hateful");
										agent.relationships.AddRelHate(otherAgent, 5);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Per-frame upkeep. It checks the default goal once after load, raises interests only for
	/// CuriousObject agents, and counts down the team-size cache timer.
	/// </summary>
	public void UpdateRelationships()
	{
		if (!this.checkedDefaultGoal && this.gc.loadComplete)
		{
			if (this.agent.defaultGoal == "CuriousObject")
			{
				this.defaultGoalCuriousObject = true;
			}
			this.checkedDefaultGoal = true;
		}
		if (this.defaultGoalCuriousObject)
		{
			this.IncrementInterests();
		}
		if (this.timeSinceLastTeamSizeCheck > 0f)
		{
			this.timeSinceLastTeamSizeCheck -= Time.deltaTime;
		}
	}
}
