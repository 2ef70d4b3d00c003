using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{

	//Where calling a server rpc will just use multitext, need to send all the info triggering an update from the server side
	[ClientRpc]
	public void RpcStartEndingCinematic(){
		//So for this, the client side player will start the ending and the server side will limit the pausing of the game
		//So we are going to enable the ending component and start the ending cinematics on start...
		if (!gc.serverPlayer) {
			// Only non-server clients start the cinematic here, and the ending component is
			// enabled before StartCinematics runs on it.
			gc.ending.enabled = true;
			gc.ending.StartCinematics (agent);
		}
	}

	/// <summary>
	/// Invoked on the server, a ClientRpc runs on every client. The guard in the RPC then skips the
	/// host's own client.
	/// </summary>
	public void CallRpcStartEndingCinematic()
	{
		RpcStartEndingCinematic();
	}

	[ClientRpc]
	public void RpcStartEndingCinematic2(){
		// Same split as RpcStartEndingCinematic: the host's client skips it.
		if (!gc.serverPlayer) {
			gc.ending.enabled = true;
			gc.ending.StartCinematics2 (agent);
		}
	}

	public void CallRpcStartEndingCinematic2()
	{
		RpcStartEndingCinematic2();
	}

	[Command]
	public void CmdSetMayorTurnover(string myTurnover){
		gc.ending.SetMayorTurnover (myTurnover);
	}

	public void CallCmdSetMayorTurnover(string myTurnover)
	{
		CmdSetMayorTurnover(myTurnover);
	}

	//So we are going to alternate how we handle these manager function objects
	//We are going to have OnStartServer/Awake?, OnStartHost/OnStartClient (called with the multiObject on the same client), Start, OnStartLocalPlayer(only 1 multiObject)
	//Or OnStartClient for others

	//We need to go through the start ups in order though, which are really hostDoStartUps/clientDoStartUps
	//We only need to set their positions to get the rest of the references
	[ClientRpc]
	public void RpcDoOnStartHost(){
		Debug.Log ("RpcDoOnStartHost " + gc.serverPlayer + " - " + agent.localPlayer);
		if (!gc.serverPlayer) {
			StartCoroutine (DoOnStartHost2 ());
		}
	}

	public void CallRpcDoOnStartHost()
	{
		RpcDoOnStartHost();
	}

	IEnumerator DoOnStartHost2(){
		// Polls once per frame with no time limit until agentName has been synced, so it waits as
		// long as the name stays null or empty.
		while (agent.agentName == string.Empty || agent.agentName == null) {
			//Wait for agentName to come through update
			yield return null;
		}

		Debug.Log ("DoOnStartHost2 " + gc.serverPlayer + " - " + agent.localPlayer);

		//Then we should yield once to make sure it is updated, seems to work...
		yield return null;

		// The didStartReal guard keeps RecycleAwake and RecycleStart from running a second time on
		// an agent that has already started.
		if (!agent.didStartReal) {
			agent.RecycleAwake ();
			agent.RecycleStart ();
		}
	}

	[ClientRpc]
	public void RpcDoOnStartClient(Vector3 spawnPosition){
		Debug.Log ("RpcDoOnStartClient " + agent + " - " + gc.serverPlayer + " - " + agent.localPlayer + " - " + agent.agentName);
		if (!gc.serverPlayer) {
			StartCoroutine (DoOnStartClient2 (spawnPosition));
		}
	}

	public void CallRpcDoOnStartClient(Vector3 spawnPosition)
	{
		RpcDoOnStartClient(spawnPosition);
	}

	IEnumerator DoOnStartClient2(Vector3 spawnPosition){
		while (agent.agentName == string.Empty || agent.agentName == null) {
			//Wait for agentName to come through update
			yield return null;
		}

		Debug.Log ("DoOnStartClient2 " + agent + " - " + agent.agentName + " - " + gc.serverPlayer + " - " + agent.localPlayer);

		//Then we should yield once to make sure it is updated, seems to work...
		yield return null;

		if (!agent.didStartReal) {
			// The position is set before RecycleAwake so startup sees the spawn point.
			// OnStartLocalPlayer runs between Awake and Start, and only for the local player.
			agent.transform.position = spawnPosition;
			agent.RecycleAwake ();
			if (agent.localPlayer) {
				agent.objectMultAgent.OnStartLocalPlayer ();
			}
			agent.RecycleStart ();
		}
	}

	/// <summary>
	/// Only player numbers 2, 3 and 4 are stored, and any other number is ignored. Each flag
	/// records that its value has been received.
	/// </summary>
	public void SetRelPlayer(int myPlayerNum, int myRel){
		if (myPlayerNum == 2) {
			oma.relPlayer2 = myRel;
			didSetRelPlayer2 = true;
		}
		if (myPlayerNum == 3) {
			oma.relPlayer3 = myRel;
			didSetRelPlayer3 = true;
		}
		if (myPlayerNum == 4) {
			oma.relPlayer4 = myRel;
			didSetRelPlayer4 = true;
		}
	}
}
