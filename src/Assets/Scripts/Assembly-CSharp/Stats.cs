/*
 * Keeps per-player run statistics in arrays of 10 indexed by Agent.isPlayer. AddToStat maps a stat
 * name onto one array, adding for counters and overwriting for flags. In multiplayer, the server
 * also sends the change by RPC to a non-local agent's owner, and a client records only its own
 * agents. UpdateStats adds the frame's time for each active local player. EndStats is a
 * serializable flat record holding one player's values.
 */
using UnityEngine;

/// <summary>
/// Holds one player's scalar values and has no hostiled field.
/// </summary>
[System.Serializable]
public class EndStats
{
	public int killed;

	public int knockedOut;

	public int indirectlyKilled;

	public int innocentsKilled;

	public int angered;

	public int damageTaken;

	public float timeTaken;

	public bool gunsUsed;

	public bool meleeUsed;

	public int destruction;

	public int stoleItems;

	public int treasuresFound;

	public int moneyFound;

	public int moneySpent;

	public int itemsUsed;
}
public class Stats : MonoBehaviour
{
	private GameController gc;

	/// <summary>
	/// RealStart allocates each array with 10 slots, so myAgent.isPlayer must be between 0 and 9.
	/// </summary>
	public int[] killed;

	public int[] knockedOut;

	public int[] indirectlyKilled;

	public int[] innocentsKilled;

	public int[] angered;

	public int[] hostiled;

	public int[] damageTaken;

	public float[] timeTaken;

	public bool[] gunsUsed;

	public bool[] meleeUsed;

	public int[] destruction;

	public int[] stoleItems;

	public int[] treasuresFound;

	public int[] moneyFound;

	public int[] moneySpent;

	public int[] itemsUsed;

	/// <summary>
	/// Advances at most once per frame however many local players are counted. For example, two
	/// players over 1 s give +1 to each timeTaken but only +1 here.
	/// </summary>
	public float timeTakenTotal;

	private void Awake()
	{
		gc = GameController.gameController;
	}

	private void Start()
	{
		RealStart();
	}

	/// <summary>
	/// Reallocates every array, which zeroes all stats. The arrays are null until this runs.
	/// </summary>
	public void RealStart()
	{
		killed = new int[10];
		knockedOut = new int[10];
		indirectlyKilled = new int[10];
		innocentsKilled = new int[10];
		angered = new int[10];
		hostiled = new int[10];
		damageTaken = new int[10];
		timeTaken = new float[10];
		destruction = new int[10];
		stoleItems = new int[10];
		treasuresFound = new int[10];
		moneyFound = new int[10];
		moneySpent = new int[10];
		itemsUsed = new int[10];
		gunsUsed = new bool[10];
		meleeUsed = new bool[10];
		timeTakenTotal = 0f;
	}

	public void AddToStat(Agent myAgent, string statName, int numPoints)
	{
		// valueType 0 marks an integer stat, and the bool overload passes valueType 1 with 0
		// points.
		AddToStat(myAgent, statName, numPoints, false, 0);
	}

	public void AddToStat(Agent myAgent, string statName)
	{
		AddToStat(myAgent, statName, 1);
	}

	public void AddToStat(Agent myAgent, string statName, bool trueFalse)
	{
		AddToStat(myAgent, statName, 0, trueFalse, 1);
	}

	public void AddToStat(Agent myAgent, string statName, int numPoints, bool trueFalse, int valueType)
	{
		if (gc.multiplayerMode)
		{
			// The server forwards the change to a non-local agent by RPC and then still records it
			// locally. A client ignores agents that are not local.
			if (gc.serverPlayer && !myAgent.localPlayer)
			{
				if (valueType == 0)
				{
					myAgent.objectMult.CallRpcAddToStatInt(statName, numPoints);
				}
				else
				{
					myAgent.objectMult.CallRpcAddToStatBool(statName, trueFalse);
				}
			}
			if (!gc.serverPlayer && !myAgent.localPlayer)
			{
				return;
			}
		}
		// An unknown statName leaves everything unchanged. Counters add numPoints, and GunsUsed
		// and MeleeUsed overwrite the flag.
		switch (statName)
		{
		case "Killed":
			killed[myAgent.isPlayer] += numPoints;
			break;
		case "KnockedOut":
			knockedOut[myAgent.isPlayer] += numPoints;
			break;
		case "IndirectlyKilled":
			indirectlyKilled[myAgent.isPlayer] += numPoints;
			break;
		case "InnocentsKilled":
			innocentsKilled[myAgent.isPlayer] += numPoints;
			break;
		case "Angered":
			angered[myAgent.isPlayer] += numPoints;
			break;
		case "Hostiled":
			hostiled[myAgent.isPlayer] += numPoints;
			break;
		case "DamageTaken":
			damageTaken[myAgent.isPlayer] += numPoints;
			break;
		case "Destruction":
			destruction[myAgent.isPlayer] += numPoints;
			// With the DestructionXP trait, each call awards skill points once, whatever numPoints
			// is.
			if (myAgent.statusEffects.hasTrait("DestructionXP"))
			{
				myAgent.skillPoints.AddPoints("DestructionPoints");
			}
			break;
		case "Destruction2":
			destruction[myAgent.isPlayer] += numPoints;
			if (myAgent.statusEffects.hasTrait("DestructionXP"))
			{
				myAgent.skillPoints.AddPoints("DestructionPoints2");
			}
			break;
		case "StoleItems":
			stoleItems[myAgent.isPlayer] += numPoints;
			break;
		case "TreasuresFound":
			treasuresFound[myAgent.isPlayer] += numPoints;
			break;
		case "MoneyFound":
			moneyFound[myAgent.isPlayer] += numPoints;
			break;
		case "MoneySpent":
			moneySpent[myAgent.isPlayer] += numPoints;
			break;
		case "ItemsUsed":
			itemsUsed[myAgent.isPlayer] += numPoints;
			break;
		case "GunsUsed":
			gunsUsed[myAgent.isPlayer] = trueFalse;
			break;
		case "MeleeUsed":
			meleeUsed[myAgent.isPlayer] = trueFalse;
			break;
		}
	}

	public void UpdateStats()
	{
		bool flag = false;
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			// Time counts only for local players who are not time-stopped, and only after loading
			// has fully completed.
			if (!gc.playerAgentList[i].stopTime && gc.playerAgentList[i].localPlayer && gc.loadCompleteReally)
			{
				timeTaken[gc.playerAgentList[i].isPlayer] += Time.deltaTime;
				flag = true;
			}
		}
		if (flag)
		{
			timeTakenTotal += Time.deltaTime;
		}
	}
}
