/*
 * Holds two per-agent countdown timers and the per-call handlers for timed tasks.
 * UpdateGoalDetails lowers each positive timer by the frame time. Most handlers run their start
 * step when goalTimer2 is at or below zero and then park it at 9999 so the step does not repeat.
 * They act once goalTimer reaches zero, then set goalTimer to 9999 and goalTimer2 to 5. The 9999
 * values still count down, slowly, over about 2.8 hours.
 */
using UnityEngine;

public class GoalDetails : MonoBehaviour
{
	private GameController gc;

	private Agent agent;

	public float goalTimer;

	public float goalTimer2;

	private void Awake()
	{
		gc = GameController.gameController;
		agent = GetComponent<Agent>();
	}

	private void Start()
	{
	}

	public void RuckusReal()
	{
		// Every second the agent says its ruckus line and makes a distraction noise of radius 3.
		// goalTimer is not set here, and once it is at zero the release block below runs on every
		// call.
		if (goalTimer2 <= 0f)
		{
			agent.SayDialogue("Ruckus_1");
			Noise noise = gc.spawnerMain.SpawnNoise(agent.tr.position, 3f, null, null, agent);
			noise.distraction = true;
			goalTimer2 = 1f;
		}
		if (!(goalTimer <= 0f))
		{
			return;
		}
		agent.Say(string.Empty);
		bool flag = true;
		// The employer is kept only when the relationship is Aligned or Submissive; otherwise
		// employer, traversal and following are cleared.
		if (agent.employer != null && (agent.relationships.GetRel(agent.employer) == "Aligned" || agent.relationships.GetRel(agent.employer) == "Submissive"))
		{
			flag = false;
		}
		if (flag)
		{
			agent.SetEmployer(null);
			agent.SetTraversable(string.Empty);
			agent.SetFollowing(null);
		}
	}

	public void JokeReal()
	{
		if (goalTimer2 <= 0f)
		{
			gc.audioHandler.Play(agent, "AgentJoke");
			// Picks one of five jokes; goalTimer sets a 2.5-second delay before the laughs.
			int num = gc.Choose(1, 2, 3, 4, 5);
			agent.SayDialogue(true, "Joke_" + num);
			goalTimer = 2.5f;
			goalTimer2 = 9999f;
		}
		if (!(goalTimer <= 0f))
		{
			return;
		}
		bool flag = false;
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent listener = gc.agentList[i];
			// Listeners are idle NPCs with the ListenToJokeNPC default goal in the same starting
			// chunk that are able to hear.
			if (listener.defaultGoalCode != goalType.ListenToJokeNPC || listener.startingChunk != agent.startingChunk || listener.pathing != 0 || listener.isPlayer != 0 || listener.dizzy || listener.frozen || !listener.brain.active || listener.statusEffects.hasStatusEffect("HearingBlocked"))
			{
				continue;
			}
			int num = gc.Choose(1, 2, 3, 4);
			listener.SayDialogue("Laugh_" + num);
			// Every listener laughs, but the laugh sound plays only once.
			if (!flag)
			{
				gc.audioHandler.Play(listener, "AgentLaugh");
				flag = true;
			}
		}
		goalTimer = 9999f;
		goalTimer2 = 5f;
	}

	public void LockpickDoorReal()
	{
		// Operating starts only within 0.92 units of assignedPos, so goalTimer is not reset until
		// the agent arrives.
		if (goalTimer2 <= 0f && Vector2.Distance(agent.curPosition, agent.assignedPos) <= 0.92f)
		{
			agent.gc.audioHandler.Play(agent, "Operating");
			agent.isOperating = true;
			goalTimer = 2f;
			goalTimer2 = 9999f;
		}
		if (agent.assignedObject != null)
		{
			// While an object is assigned, a 0.5-radius noise and an ownership check happen on
			// every call.
			gc.spawnerMain.SpawnNoise(agent.assignedObject.tr.position, 0.5f, null, null, agent);
			gc.OwnCheck(agent, agent.assignedObject.go);
		}
		if (!(goalTimer <= 0f))
		{
			return;
		}
		if (agent.assignedObject != null)
		{
			if (agent.assignedObject.objectName == "Door")
			{
				Door door = (Door)agent.assignedObject;
				// A door is unlocked and opened only if it is locked and closed; a window instead
				// finishes the cutter.
				if (door.locked && !door.open)
				{
					door.Unlock();
					door.OpenDoor(agent);
				}
			}
			else if (agent.assignedObject.objectName == "Window")
			{
				((Window)agent.assignedObject).FinishWindowCutter(agent);
			}
			agent.isOperating = false;
			gc.audioHandler.StopOnClients(agent, "Operating");
		}
		bool flag = true;
		if (agent.employer != null && (agent.relationships.GetRel(agent.employer) == "Aligned" || agent.relationships.GetRel(agent.employer) == "Submissive"))
		{
			flag = false;
		}
		if (flag)
		{
			agent.SetEmployer(null);
			agent.SetTraversable(string.Empty);
			agent.SetFollowing(null);
			agent.oma.cantDoMoreTasks = false;
		}
		else
		{
			// A kept employer switches the agent to following and sets cantDoMoreTasks, which the
			// released branch clears.
			agent.job = "Follow";
			agent.jobCode = jobType.Follow;
			agent.StartCoroutine(agent.ChangeJobBig(string.Empty));
			agent.oma.cantDoMoreTasks = true;
		}
		goalTimer = 9999f;
		goalTimer2 = 5f;
	}

	public void HackSomethingReal()
	{
		if (goalTimer2 <= 0f)
		{
			agent.gc.audioHandler.Play(agent, "Operating");
			agent.isOperating = true;
			goalTimer = 2f;
			goalTimer2 = 9999f;
		}
		if (agent.assignedObject != null)
		{
			gc.spawnerMain.SpawnNoise(agent.tr.position, 0.5f, null, null, agent);
			gc.OwnCheck(agent, agent.assignedObject.go);
		}
		else if (agent.assignedAgent != null)
		{
			gc.spawnerMain.SpawnNoise(agent.tr.position, 0.5f, null, null, agent);
			if (agent.assignedAgent.agentName == "Slave")
			{
				Agent myAgent = agent.assignedAgent;
				StartCoroutine(myAgent.agentInteractions.OwnCheckSlaveOwners(myAgent, agent));
			}
		}
		if (!(goalTimer <= 0f))
		{
			return;
		}
		bool flag = true;
		if (agent.assignedObject != null || agent.assignedAgent != null)
		{
			if (agent.employer != null)
			{
				if (agent.employer.interactionHelper != null && agent.employer.interactionHelper.interactionObject != null)
				{
					flag = false;
				}
				// Setting goalTimer to -9999 marks the interaction done. UpdateGoalDetails only
				// lowers positive values, so it stays there and the interaction fires once.
				if (flag && goalTimer != -9999f)
				{
					// A local employer runs the far interaction directly; otherwise an RPC is sent
					// with the target's net ID.
					if (agent.employer.localPlayer)
					{
						if (agent.assignedObject != null)
						{
							if (!agent.assignedObject.destroyed && agent.assignedObject.functional)
							{
								agent.assignedObject.hiredHackerHacking = true;
								agent.assignedObject.TempNoOperating();
								agent.assignedObject.InteractFar(agent.employer);
								agent.assignedObject.FinishedOperating();
							}
						}
						else if (!agent.assignedAgent.dead)
						{
							agent.assignedAgent.hiredHackerHacking = true;
							agent.assignedAgent.FinishedOperating();
							agent.assignedAgent.InteractFar(agent.employer);
							agent.assignedAgent.DetermineButtons();
							agent.assignedAgent.ShowObjectButtons();
						}
					}
					else if (agent.assignedObject != null)
					{
						agent.employer.objectMult.CallRpcInteractFar(agent.assignedObject.objectNetID);
					}
					else
					{
						agent.employer.objectMult.CallRpcInteractFar(agent.assignedAgent.objectNetID);
					}
					goalTimer = -9999f;
				}
			}
			agent.isOperating = false;
			gc.audioHandler.StopOnClients(agent, "Operating");
		}
	}

	public void UpdateGoalDetails()
	{
		// Only positive timers are lowered, so they stop just below zero and negative sentinels
		// stay untouched.
		if (goalTimer > 0f)
		{
			goalTimer -= Time.deltaTime;
		}
		if (goalTimer2 > 0f)
		{
			goalTimer2 -= Time.deltaTime;
		}
	}
}
