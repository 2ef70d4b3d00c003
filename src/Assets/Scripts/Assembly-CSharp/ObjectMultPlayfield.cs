/*
 * Shared network behaviour for playfield objects. On the server, playersObserving lists the
 * connections that should see this object: UpdateObjectMultPlayfield adds every open connection,
 * and DoRebuildObservers and DoCheckObserver read the list unless clearObservers is set.
 * GiveClientControl and StopGiveClientControl hand object authority to an agent's client
 * connection and take it back. The remaining methods are pairs of Command and ClientRpc methods
 * with Call wrappers that relay status text, state indicators, audio, destruction and position
 * changes. The RPCs skip the server and, where a cameFromClient ID is given, the client that
 * started the action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class ObjectMultPlayfield : NetworkBehaviour
{
	public GameController gc;

	public PlayfieldObject playfieldObject;

	public Agent agent;

	public ObjectReal objectReal;

	public Item item;

	public ObjectMultAgent oma;

	public ObjectMultObject ora;

	public bool isAgent;

	public NetworkIdentity networkIdentity;

	/// <summary>
	/// The connections allowed to observe this object; DoRebuildObservers copies it into the
	/// observer set and DoCheckObserver tests membership in it.
	/// </summary>
	public List<NetworkConnection> playersObserving = new List<NetworkConnection>();

	/// <summary>
	/// While true, no observers are added and every observer check fails.
	/// </summary>
	public bool clearObservers;

	public bool clientHasControl;

	public bool givingClientControl;

	/// <summary>
	/// Handle of the pending GiveClientControl coroutine; it is cleared when that coroutine
	/// finishes or is stopped.
	/// </summary>
	public Coroutine giveClientControlCoroutine;

	public Agent clientControlAgent;

	public Vector2 startingPosition;

	/// <summary>
	/// Any of these components may be missing; isAgent records whether an Agent is on the same
	/// GameObject.
	/// </summary>
	protected virtual void Awake()
	{
		gc = GameController.gameController;
		playfieldObject = GetComponent<PlayfieldObject>();
		agent = GetComponent<Agent>();
		objectReal = GetComponent<ObjectReal>();
		item = GetComponent<Item>();
		oma = GetComponent<ObjectMultAgent>();
		ora = GetComponent<ObjectMultObject>();
		networkIdentity = GetComponent<NetworkIdentity>();
		isAgent = agent != null;
	}

	/// <summary>
	/// Stops a pending hand-over and clears the control flags and observers, without calling
	/// RemoveClientAuthority.
	/// </summary>
	public void RevertAllVars()
	{
		if (giveClientControlCoroutine != null)
		{
			StopCoroutine(giveClientControlCoroutine);
			giveClientControlCoroutine = null;
		}
		clientHasControl = false;
		givingClientControl = false;
		clientControlAgent = null;
		clearObservers = false;
		playersObserving.Clear();
	}

	/// <summary>
	/// Runs only on the server. It adds every open connection to playersObserving and rebuilds
	/// observers only when at least one connection was new, so repeat calls with no new connection
	/// cost no rebuild.
	/// </summary>
	public void UpdateObjectMultPlayfield()
	{
		if (!gc.serverPlayer || clearObservers)
		{
			return;
		}
		bool flag = false;
		foreach (NetworkConnection connection in NetworkServer.connections)
		{
			// Null slots in the server's connection list are skipped.
			if (connection != null && !playersObserving.Contains(connection))
			{
				playersObserving.Add(connection);
				flag = true;
			}
		}
		if (flag && networkIdentity != null)
		{
			networkIdentity.RebuildObservers(false);
		}
	}

	/// <summary>
	/// Adds each non-null connection in playersObserving to the set passed in; it returns true in
	/// both branches, and with clearObservers set it leaves the set untouched.
	/// </summary>
	public bool DoRebuildObservers(HashSet<NetworkConnection> observers, bool initial)
	{
		if (clearObservers)
		{
			return true;
		}
		foreach (NetworkConnection item in playersObserving)
		{
			if (item != null)
			{
				observers.Add(item);
			}
		}
		return true;
	}

	/// <summary>
	/// Reports whether a connection may observe this object, based only on playersObserving.
	/// </summary>
	public bool DoCheckObserver(NetworkConnection newObserver)
	{
		if (clearObservers)
		{
			return false;
		}
		return playersObserving.Contains(newObserver);
	}

	/// <summary>
	/// Marks a hand-over as in progress and waits one frame. Then, if the agent and its
	/// ObjectMultPlayfield have a client connection, it assigns this object's authority to that
	/// connection and records the agent. If the agent has no connection, the flags are cleared and
	/// control is not given.
	/// </summary>
	public IEnumerator GiveClientControl(Agent myAgent)
	{
		givingClientControl = true;
		yield return null;
		if (myAgent != null && myAgent.objectMultPlayfield != null && myAgent.objectMultPlayfield.connectionToClient != null)
		{
			clientControlAgent = myAgent;
			networkIdentity.AssignClientAuthority(myAgent.objectMultPlayfield.connectionToClient);
			clientHasControl = true;
		}
		givingClientControl = false;
		// The coroutine clears its own handle so StopGiveClientControl will not stop a coroutine
		// that has already finished.
		giveClientControlCoroutine = null;
	}

	/// <summary>
	/// Cancels any pending hand-over, then removes authority from the recorded agent's connection
	/// if control had been given, and always leaves the control state cleared.
	/// </summary>
	public void StopGiveClientControl(bool immediate)
	{
		if (giveClientControlCoroutine != null)
		{
			StopCoroutine(giveClientControlCoroutine);
			giveClientControlCoroutine = null;
		}
		givingClientControl = false;
		if (clientHasControl && clientControlAgent != null && clientControlAgent.objectMultPlayfield != null)
		{
			networkIdentity.RemoveClientAuthority(clientControlAgent.objectMultPlayfield.connectionToClient);
		}
		clientHasControl = false;
		clientControlAgent = null;
	}

	/// <summary>
	/// Slides the transform from its current position to oma.multPos over 0.1 seconds; at 0.05 s it
	/// is halfway. Vector3.Lerp clamps t at 1, so the last frame lands exactly on multPos. Needs
	/// oma to be set, which means an ObjectMultAgent on the same object.
	/// </summary>
	public IEnumerator StartLerpingPosition(bool myBool)
	{
		Vector3 startPos = transform.position;
		float lerpTime = 0f;
		while (lerpTime < 0.1f)
		{
			lerpTime += Time.deltaTime;
			transform.position = Vector3.Lerp(startPos, oma.multPos, lerpTime / 0.1f);
			yield return null;
		}
		// When asked, the agent's collider is turned back on after the slide, but only for a
		// living agent.
		if (myBool && isAgent && !agent.dead)
		{
			agent.agentCollider.enabled = true;
		}
	}

	/// <summary>
	/// Only acts in multiplayer mode. The coroutine runs on the target object, so its lifetime
	/// follows that object rather than this one.
	/// </summary>
	public void TempDisableNetworkTransform(PlayfieldObject myObject)
	{
		if (myObject != null && gc.multiplayerMode)
		{
			myObject.StartCoroutine(TempDisableNetworkTransform2(myObject));
		}
	}

	private IEnumerator TempDisableNetworkTransform2(PlayfieldObject myObject)
	{
		if (myObject.networkTransform != null)
		{
			myObject.networkTransform.enabled = false;
		}
		if (myObject.networkTransformMod != null)
		{
			myObject.networkTransformMod.enabled = false;
		}
		// Both transform components stay disabled for half a second and are then turned back on.
		yield return new WaitForSeconds(0.5f);
		if (myObject.networkTransform != null)
		{
			myObject.networkTransform.enabled = true;
		}
		if (myObject.networkTransformMod != null)
		{
			myObject.networkTransformMod.enabled = true;
		}
	}

	/// <summary>
	/// The server broadcasts the text to clients; a client sends it to the server through the
	/// command instead.
	/// </summary>
	public void SpawnStatusText(string textType, string myText, string textDB, NetworkInstanceId cameFromClient, string extraText1, string extraText2)
	{
		if (gc.serverPlayer)
		{
			CallRpcSpawnStatusText(textType, myText, textDB, cameFromClient, extraText1, extraText2);
		}
		else
		{
			CallCmdSpawnStatusText(textType, myText, textDB, cameFromClient, extraText1, extraText2);
		}
	}

	/// <summary>
	/// Runs on the server and spawns the text there for this object.
	/// </summary>
	[Command]
	public void CmdSpawnStatusText(string textType, string myText, string textDB, NetworkInstanceId cameFromClient, string extraText1, string extraText2)
	{
		gc.spawnerMain.SpawnStatusText(playfieldObject, textType, myText, textDB, cameFromClient, extraText1, extraText2);
	}

	public void CallCmdSpawnStatusText(string textType, string myText, string textDB, NetworkInstanceId cameFromClient, string extraText1, string extraText2)
	{
		CmdSpawnStatusText(textType, myText, textDB, cameFromClient, extraText1, extraText2);
	}

	[ClientRpc]
	public void RpcSpawnStatusText(string textType, string myText, string textDB, NetworkInstanceId cameFromClient, string extraText1, string extraText2)
	{
		// Clients only, and the client whose player agent's ID equals cameFromClient skips the
		// text. An Invalid ID, or a missing player agent, means every client spawns it.
		if (!gc.serverPlayer && (cameFromClient == NetworkInstanceId.Invalid || gc.playerAgent == null || cameFromClient != gc.playerAgent.objectNetID))
		{
			gc.spawnerMain.SpawnStatusText(playfieldObject, textType, myText, textDB, cameFromClient, extraText1, extraText2);
		}
	}

	public void CallRpcSpawnStatusText(string textType, string myText, string textDB, NetworkInstanceId cameFromClient, string extraText1, string extraText2)
	{
		RpcSpawnStatusText(textType, myText, textDB, cameFromClient, extraText1, extraText2);
	}

	/// <summary>
	/// Overload that uses an angle of 0.
	/// </summary>
	public void SpawnParticleEffect(string effectType, Vector3 particlePosition, bool doParent, PlayfieldObject myPlayfieldObject)
	{
		SpawnParticleEffect(effectType, particlePosition, 0f, doParent, myPlayfieldObject);
	}

	/// <summary>
	/// Only the server with a player agent sends the particle RPC, through that player agent's
	/// objectMult; on a client the call does nothing.
	/// </summary>
	public void SpawnParticleEffect(string effectType, Vector3 particlePosition, float myAngle, bool doParent, PlayfieldObject myPlayfieldObject)
	{
		if (gc.serverPlayer && gc.playerAgent != null)
		{
			gc.playerAgent.objectMult.CallRpcSpawnParticleEffect(effectType, particlePosition, myAngle, doParent, myPlayfieldObject.objectNetID);
		}
	}

	public void SpawnStateIndicator(string myAnim)
	{
		CallRpcSpawnStateIndicator(myAnim);
	}

	/// <summary>
	/// Shows the indicator on clients only.
	/// </summary>
	[ClientRpc]
	public void RpcSpawnStateIndicator(string myAnim)
	{
		if (!gc.serverPlayer)
		{
			gc.spawnerMain.SpawnStateIndicator(playfieldObject, myAnim);
		}
	}

	public void CallRpcSpawnStateIndicator(string myAnim)
	{
		RpcSpawnStateIndicator(myAnim);
	}

	public void StateIndicatorOff()
	{
		CallRpcStateIndicatorOff();
	}

	/// <summary>
	/// Turns the indicator off on clients that have one.
	/// </summary>
	[ClientRpc]
	public void RpcStateIndicatorOff()
	{
		if (!gc.serverPlayer && playfieldObject.stateIndicator != null)
		{
			playfieldObject.stateIndicator.StateIndicatorOff();
		}
	}

	public void CallRpcStateIndicatorOff()
	{
		RpcStateIndicatorOff();
	}

	public void DestroyKeyItem(PlayfieldObject myPlayfieldObject, string myItemType)
	{
		CallRpcDestroyKeyItem(myPlayfieldObject.objectNetID, myItemType);
	}

	/// <summary>
	/// Looks up the object by net ID on the client and calls its DestroyKeyItem with false as the
	/// second argument.
	/// </summary>
	[ClientRpc]
	public void RpcDestroyKeyItem(NetworkInstanceId objectID, string myItemType)
	{
		if (!gc.serverPlayer)
		{
			ClientScene.FindLocalObject(objectID).GetComponent<PlayfieldObject>().DestroyKeyItem(myItemType, false);
		}
	}

	public void CallRpcDestroyKeyItem(NetworkInstanceId objectID, string myItemType)
	{
		RpcDestroyKeyItem(objectID, myItemType);
	}

	public void DestroySlaveHelmetRemote(PlayfieldObject myPlayfieldObject, int helmetItemCode)
	{
		CallRpcDestroySlaveHelmetRemote(myPlayfieldObject.objectNetID, helmetItemCode);
	}

	/// <summary>
	/// Same lookup as above; calls DestroySlaveHelmetRemote on the found object with false as the
	/// second argument.
	/// </summary>
	[ClientRpc]
	public void RpcDestroySlaveHelmetRemote(NetworkInstanceId objectID, int helmetItemCode)
	{
		if (!gc.serverPlayer)
		{
			ClientScene.FindLocalObject(objectID).GetComponent<PlayfieldObject>().DestroySlaveHelmetRemote(helmetItemCode, false);
		}
	}

	public void CallRpcDestroySlaveHelmetRemote(NetworkInstanceId objectID, int helmetItemCode)
	{
		RpcDestroySlaveHelmetRemote(objectID, helmetItemCode);
	}

	/// <summary>
	/// Destroys this object on clients only.
	/// </summary>
	[ClientRpc]
	public void RpcDestroy()
	{
		if (!gc.serverPlayer)
		{
			playfieldObject.DestroyMe();
		}
	}

	public void CallRpcDestroy()
	{
		RpcDestroy();
	}

	/// <summary>
	/// Moves the object to the sent position first, so it is destroyed at the same place as on the
	/// server.
	/// </summary>
	[ClientRpc]
	public void RpcDestroyAtPosition(Vector3 myPos)
	{
		if (!gc.serverPlayer)
		{
			transform.position = myPos;
			playfieldObject.DestroyMe();
		}
	}

	public void CallRpcDestroyAtPosition(Vector3 myPos)
	{
		RpcDestroyAtPosition(myPos);
	}

	/// <summary>
	/// Deactivates the GameObject on clients instead of destroying it.
	/// </summary>
	[ClientRpc]
	public void RpcDisappearWarZoneSpecial()
	{
		if (!gc.serverPlayer)
		{
			gameObject.SetActive(false);
		}
	}

	public void CallRpcDisappearWarZoneSpecial()
	{
		RpcDisappearWarZoneSpecial();
	}

	/// <summary>
	/// Plays on the server the clip whose name FindClipName returns for the number, for this
	/// object.
	/// </summary>
	[Command]
	public void CmdPlayAudioPlayer(int clipNum, NetworkInstanceId cameFromClient)
	{
		gc.audioHandler.Play(playfieldObject, gc.audioHandler.FindClipName(clipNum), cameFromClient);
	}

	public void CallCmdPlayAudioPlayer(int clipNum, NetworkInstanceId cameFromClient)
	{
		CmdPlayAudioPlayer(clipNum, cameFromClient);
	}

	[ClientRpc]
	public void RpcPlayAudioPlayer(int clipNum, NetworkInstanceId cameFromClient)
	{
		// Clients play the clip unless it came from this object while this object's agent is the
		// local player; that one client is skipped. An Invalid ID always plays.
		if (!gc.serverPlayer && (cameFromClient == NetworkInstanceId.Invalid || cameFromClient != playfieldObject.objectNetID || !agent.localPlayer))
		{
			gc.audioHandler.Play(playfieldObject, gc.audioHandler.FindClipName(clipNum), cameFromClient, true);
		}
	}

	public void CallRpcPlayAudioPlayer(int clipNum, NetworkInstanceId cameFromClient)
	{
		RpcPlayAudioPlayer(clipNum, cameFromClient);
	}

	/// <summary>
	/// Looks up the target object on the client and does nothing if it is not found.
	/// </summary>
	[ClientRpc]
	public void RpcPlayAudioObject(NetworkInstanceId objectID, int clipNum, NetworkInstanceId cameFromClient)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(objectID);
			if (gameObject != null)
			{
				gc.audioHandler.Play(gameObject.GetComponent<PlayfieldObject>(), gc.audioHandler.FindClipName(clipNum), cameFromClient, true);
			}
		}
	}

	public void CallRpcPlayAudioObject(NetworkInstanceId objectID, int clipNum, NetworkInstanceId cameFromClient)
	{
		RpcPlayAudioObject(objectID, clipNum, cameFromClient);
	}

	/// <summary>
	/// On the server, resolves the object and asks the audio handler to stop the clip on clients;
	/// an unknown ID does nothing.
	/// </summary>
	[Command]
	public void CmdStopAudio(NetworkInstanceId objectID, int clipNum)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(objectID);
		if (gameObject != null)
		{
			gc.audioHandler.StopOnClients(gameObject.GetComponent<PlayfieldObject>(), gc.audioHandler.FindClipName(clipNum));
		}
	}

	public void CallCmdStopAudio(NetworkInstanceId objectID, int clipNum)
	{
		CmdStopAudio(objectID, clipNum);
	}

	[ClientRpc]
	public void RpcStopAudio(NetworkInstanceId objectID, int clipNum)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(objectID);
			if (gameObject != null)
			{
				gc.audioHandler.Stop(gameObject.GetComponent<PlayfieldObject>(), gc.audioHandler.FindClipName(clipNum));
			}
		}
	}

	public void CallRpcStopAudio(NetworkInstanceId objectID, int clipNum)
	{
		RpcStopAudio(objectID, clipNum);
	}

	/// <summary>
	/// Works like CmdStopAudio but uses the audio handler's fade on clients.
	/// </summary>
	[Command]
	public void CmdFadeAudio(NetworkInstanceId objectID, int clipNum)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(objectID);
		if (gameObject != null)
		{
			gc.audioHandler.FadeOnClients(gameObject.GetComponent<PlayfieldObject>(), gc.audioHandler.FindClipName(clipNum));
		}
	}

	public void CallCmdFadeAudio(NetworkInstanceId objectID, int clipNum)
	{
		CmdFadeAudio(objectID, clipNum);
	}

	[ClientRpc]
	public void RpcFadeAudio(NetworkInstanceId objectID, int clipNum)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(objectID);
			if (gameObject != null)
			{
				gc.audioHandler.Fade(gameObject.GetComponent<PlayfieldObject>(), gc.audioHandler.FindClipName(clipNum));
			}
		}
	}

	public void CallRpcFadeAudio(NetworkInstanceId objectID, int clipNum)
	{
		RpcFadeAudio(objectID, clipNum);
	}

	/// <summary>
	/// Writes multPos through the Network setter so its dirty bit is set, then moves the server's
	/// transform. Converting from Vector2 sets z to 0.
	/// </summary>
	[Command]
	public void CmdSetMultPos(NetworkInstanceId agentID, Vector2 myPos)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(agentID);
		if (gameObject != null)
		{
			gameObject.GetComponent<ObjectMultAgent>().NetworkmultPos = myPos;
			gameObject.transform.position = myPos;
		}
	}

	public void CallCmdSetMultPos(NetworkInstanceId agentID, Vector2 myPos)
	{
		CmdSetMultPos(agentID, myPos);
	}

	/// <summary>
	/// Clears the agent's opponent on the server by passing null to SetOpponent; an unknown ID does
	/// nothing.
	/// </summary>
	[Command]
	public void CmdStopCombat(NetworkInstanceId agentID)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(agentID);
		if (gameObject != null)
		{
			gameObject.GetComponent<Agent>().SetOpponent(null);
		}
	}

	/// <summary>
	/// Passes the agent ID straight to CmdStopCombat.
	/// </summary>
	public void CallCmdStopCombat(NetworkInstanceId agentID)
	{
		CmdStopCombat(agentID);
	}
}
