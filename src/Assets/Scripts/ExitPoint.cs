/*
 * The level exit, which registers itself as gc.exitPoint when set up. TryToExit lets a player
 * leave a Normal level once every main quest is done, failed or not accepted; other level types
 * always allow it. In multiplayer only the exiting agent finishes and the camera moves on, while
 * single player finishes every player agent. FinishLevel ends the level once: it stops the music,
 * saves unlocks and shows each player's stats screen.
 */
using UnityEngine;

public class ExitPoint : ObjectReal
{
	public Agent agent;

	public void SetVars()
	{
		interactable = false;
		gc.exitPoint = this;
		notRealObject = true;
		damageAccumulates = false;
		cantBeDestroyed = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		agent = null;
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}

	public bool DetermineIfCanExit()
	{
		if (gc.levelType != "Normal")
		{
			return true;
		}
		for (int i = 0; i < gc.quests.mainQuestList.Count; i++)
		{
			string questStatus = gc.quests.mainQuestList[i].questStatus;
			if (questStatus != "Done" && questStatus != "Failed" && questStatus != "NotAccepted")
			{
				return false;
			}
		}
		return true;
	}

	public void TryToExit(Agent myAgent)
	{
		// Ignored once the level or this agent has already finished.
		if (gc.finishedLevel || myAgent.finishedLevel)
		{
			return;
		}
		if (!DetermineIfCanExit())
		{
			myAgent.SayDialogue("ElevatorWontGoUp");
			return;
		}
		agent = myAgent;
		if (gc.multiplayerMode)
		{
			FinishLevel(myAgent);
			myAgent.objectMult.SwitchCameraAtExit();
			return;
		}
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			FinishLevel(gc.playerAgentList[i]);
		}
	}

	public void FinishLevel(Agent myAgent)
	{
		myAgent.finishedLevel = true;
		myAgent.stopTime = true;
		// Multiplayer finishing goes over the network, as an RPC from the server or a command from
		// a client, and skips the local level ending here.
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				myAgent.objectMult.CallRpcFinishLevel();
			}
			else
			{
				myAgent.objectMult.CallCmdFinishLevelRealMult();
			}
			return;
		}
		// Only the first local finisher ends the level; later calls just mark their own agent.
		if (gc.finishedLevel)
		{
			return;
		}
		gc.finishedLevel = true;
		gc.finishedLevelPlayer = myAgent;
		gc.levelEnded = true;
		AudioStop();
		DoExitUnlocks();
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			gc.playerAgentList[i].mainGUI.ShowStatsScreen();
		}
	}

	public void DoExitUnlocks()
	{
		gc.unlocks.SaveUnlockData();
	}

	public void AudioStop()
	{
		gc.musicPlayer.Stop();
	}

	public void SwitchCameraMult(Agent myAgent)
	{
		// The camera follows the first other player who is still playing and alive, falling back
		// to this agent.
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			Agent otherAgent = gc.playerAgentList[i];
			if (otherAgent != myAgent && !otherAgent.finishedLevel && !otherAgent.dead)
			{
				gc.cameraScript.playerAgent = otherAgent;
				return;
			}
		}
		gc.cameraScript.playerAgent = myAgent;
	}
}
