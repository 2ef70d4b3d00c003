/*
 * Keeps agent health, maximum health, traits, status effects, object damage, box state, teleport
 * effects, gibbing, disappearing and death setup in step across a UNet multiplayer session. Most
 * features follow one route. A public entry method checks gc.multiplayerMode and gc.serverPlayer.
 * The server broadcasts a ClientRpc, while a client's local player sends a Command. Many Commands
 * apply the change on the server and then call the matching Rpc. Most Rpc handlers skip the server
 * and the local player, which already hold the change. Each Call* method only forwards its
 * arguments to the attributed method of the same name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Networking.NetworkSystem;
using UnityEngine.Networking.Match;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Runs on the server for the sender's own agent. It passes no damager object and the agent's
	/// own objectNetID, and widens the ints to float, so a client can only send whole health
	/// values.
	/// </summary>
	[Command]
	public void CmdChangeHealth(int healthNum, string damagerObjectName, int finalHealthNum, byte extraVar)
	{
		UnityEngine.Debug.Log("CmdChangeHealth " + healthNum + " - " + finalHealthNum);
		agent.statusEffects.ChangeHealth((float)healthNum, (PlayfieldObject)null, agent.objectNetID, (float)finalHealthNum, damagerObjectName, extraVar);
	}

	public void CallCmdChangeHealth(int healthNum, string damagerObjectName, int finalHealthNum, byte extraVar)
	{
		CmdChangeHealth(healthNum, damagerObjectName, finalHealthNum, extraVar);
	}

	/// <summary>
	/// The server resolves the victim and the hitter from their net ids. If the victim is not
	/// found, nothing happens. If only the hitter is missing, the hit-tracking fields and the
	/// zombie rule are skipped, but health still changes.
	/// </summary>
	[Command]
	public void CmdChangeHealthNPC(NetworkInstanceId agentID, int healthNum, string damagerObjectName, int finalHealthNum, byte extraVar, NetworkInstanceId justHitByID, string deathMethod)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(agentID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			GameObject gameObject2 = NetworkServer.FindLocalObject(justHitByID);
			if (gameObject2 != null)
			{
				Agent component2 = gameObject2.GetComponent<Agent>();
				component.SetJustHitByAgent(component2);
				component.justHitByAgent2 = component2;
				component.lastHitByAgent = component2;
				// A non-player victim (isPlayer == 0) is marked to rise as a zombie when the hit
				// is melee from a zombified agent or any ZombieSpit hit. Players are never marked
				// here.
				if ((damagerObjectName == "Melee" && component2.zombified) || (damagerObjectName == "ZombieSpit"))
				{
					if(component.isPlayer == 0)
					{
						component.zombieWhenDead = true;
					}
				}
			}
			// An empty deathMethod keeps whatever death method the victim already has.
			if (deathMethod != string.Empty)
			{
				component.deathMethod = deathMethod;
			}
			// The source id passed is the sending client's agent (this.agent), not the victim,
			// even though the health change lands on the victim.
			component.statusEffects.ChangeHealth((float)healthNum, (PlayfieldObject)null, agent.objectNetID, (float)finalHealthNum, damagerObjectName, extraVar);
		}
	}

	public void CallCmdChangeHealthNPC(NetworkInstanceId agentID, int healthNum, string damagerObjectName, int finalHealthNum, byte extraVar, NetworkInstanceId justHitByID, string deathMethod)
	{
		CmdChangeHealthNPC(agentID, healthNum, damagerObjectName, finalHealthNum, extraVar, justHitByID, deathMethod);
	}

	public void ChangePlayerHealthBar()
	{
		// Unity cannot start a coroutine on an inactive GameObject, so an inactive agent sends no
		// health bar update at all.
		if (agent.go.activeSelf)
		{
			StartCoroutine(ChangePlayerHealthBar2());
		}
	}

	private IEnumerator ChangePlayerHealthBar2()
	{
		// Waiting to the end of the frame means the health sent is whatever agent.health holds
		// after all of this frame's changes. Several calls in one frame each still send, but all
		// of them send the final value.
		yield return new WaitForEndOfFrame();
		if (gc.serverPlayer)
		{
			CallRpcChangePlayerHealthBar(agent.health);
		}
		else
		{
			CallCmdChangePlayerHealthBar(agent.health);
		}
	}

	[Command]
	public void CmdChangePlayerHealthBar(float myHealth)
	{
		// The server stores the value the client reported, redraws its own bar, then relays the
		// value so every other client redraws too.
		agent.health = myHealth;
		if(agent.agentHealthBar != null)
		{
			agent.agentHealthBar.ChangeHealth(true);
		}
		CallRpcChangePlayerHealthBar(agent.health);
	}

	public void CallCmdChangePlayerHealthBar(float myHealth)
	{
		CmdChangePlayerHealthBar(myHealth);
	}

	[ClientRpc]
	public void RpcChangePlayerHealthBar(float myHealth)
	{
		// The host already set the value in the Command, and the local player is the source of the
		// number, so only remote copies apply it.
		if ((!gc.serverPlayer) && (!agent.localPlayer))
		{
			agent.health = myHealth;
			if(agent.agentHealthBar != null)
			{
				agent.agentHealthBar.ChangeHealth(true);
			}
		}
	}

	public void CallRpcChangePlayerHealthBar(float myHealth)
	{
		RpcChangePlayerHealthBar(myHealth);
	}

	[ClientRpc]
	public void RpcChangeHealth(float healthMax)
	{
		if ((!gc.serverPlayer) && (!agent.localPlayer))
		{
			agent.healthMax = healthMax;
			agent.oma.healthMax = (int)healthMax;
			if(agent.agentHealthBar != null)
			{
				agent.agentHealthBar.ChangeHealth();
			}
		}
	}

	[ClientRpc]
	public void RpcChangeHealthFromServer(int healthNum)
	{
		if(agent.localPlayer)
		{
			agent.statusEffects.ChangeHealth(healthNum);
		}
	}

	public void CallRpcChangeHealthFromServer(int healthNum)
	{
		RpcChangeHealthFromServer(healthNum);
	}

	public void ChangeHealthMax()
	{
		// Dummy agents and single-player games never sync. oma.healthMax is updated locally first,
		// and the float is truncated, so 42.7 becomes 42.
		if(gc.multiplayerMode && !agent.isDummy)
		{
			oma.healthMax = (int)agent.healthMax;
			if (gc.serverPlayer)
			{
				// The host broadcasts changes for its own player at any time, but for other agents
				// only once gc.loadComplete is set. A client sends only for its own local player.
				if(gc.serverPlayer && (agent.localPlayer || gc.loadComplete))
				{
					CallRpcChangeHealthMax((int)agent.healthMax);
				}
			}
			else if (agent.localPlayer)
			{
				CallCmdChangeHealthMax((int)agent.healthMax);
			}
		}
	}

	[Command]
	public void CmdChangeHealthMax(int healthMax)
	{
		// The server writes both copies before relaying, so it stays authoritative for later
		// reads.
		agent.healthMax = healthMax;
		agent.oma.healthMax = healthMax;
		CallRpcChangeHealthMax(healthMax);
	}

	public void CallCmdChangeHealthMax(int healthMax)
	{
		CmdChangeHealthMax(healthMax);
	}

	[ClientRpc]
	public void RpcChangeHealthMax(int healthMax)
	{
		// Remote clients apply the value. The originating local player already set it before
		// calling ChangeHealthMax.
		if ((!gc.serverPlayer) && (!agent.localPlayer))
		{
			agent.healthMax = healthMax;
			agent.oma.healthMax = healthMax;
		}
	}

	public void CallRpcChangeHealthMax(int healthMax)
	{
		RpcChangeHealthMax(healthMax);
	}

	[Command]
	public void CmdDamageObject(NetworkInstanceId objectID, int damageVal)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(objectID);
		if (gameObject != null)
		{
			ObjectReal component = gameObject.GetComponent<ObjectReal>();
			UnityEngine.Debug.Log("CmdDamageObject - " + component + " - " + damageVal);
			component.lastHitByAgent = agent;
			if (!component.damageAccumulates)
			{
				component.DamagedObject(agent, damageVal);
			}
			else
			{
				component.damageTotal += damageVal;
				component.DamagedObject(agent, component.damageTotal);
			}
		}
	}

	public void CallCmdDamageObject(NetworkInstanceId objectID, int damageVal)
	{
		CmdDamageObject(objectID, damageVal);
	}

	[Command]
	public void CmdDamageSimpleObject(Vector2 objectPos, int damageVal)
	{
		GameObject gameObject = gc.tileInfo.IsOverlapping(objectPos, "ObjectReal");
		if (gameObject == null)
		{
			GameObject gameObject2 = gc.tileInfo.IsOverlapping(objectPos, "ObjectRealSprite");
			if (gameObject2 != null)
			{
				ObjectSprite component = gameObject2.GetComponent<ObjectSprite>();
				if (component != null)
				{
					gameObject = component.playFieldObject.go;
				}
			}
		}
		if (gameObject != null)
		{
			ObjectReal component2 = gameObject.GetComponent<ObjectReal>();
			component2.lastHitByAgent = agent;
			if (!component2.damageAccumulates)
			{
				component2.DamagedObject(agent, damageVal);
			}
			else
			{
				component2.damageTotal += damageVal;
				component2.DamagedObject(agent, component2.damageTotal);
				// Only the accumulating branch relays the hit to clients and runs gc.OwnCheck, so
				// that each machine adds the same amount to its own damageTotal.
				CallRpcDamageSimpleObject(objectPos, damageVal);
				gc.OwnCheck(agent, gameObject, "Normal", 1);
			}
		}
	}

	public void CallCmdDamageSimpleObject(Vector2 objectPos, int damageVal)
	{
		CmdDamageSimpleObject(objectPos, damageVal);
	}

	[ClientRpc]
	public void RpcDamageSimpleObject(Vector2 objectPos, int damageVal)
	{
		// The host skips this because it already added the damage in CmdDamageSimpleObject.
		// Clients repeat the same two-step lookup and accumulation.
		if (!gc.serverPlayer)
		{
			GameObject gameObject = gc.tileInfo.IsOverlapping(objectPos, "ObjectReal");
			if (gameObject == null)
			{
				GameObject gameObject2 = gc.tileInfo.IsOverlapping(objectPos, "ObjectRealSprite");
				if (gameObject2 != null)
				{
					ObjectSprite component = gameObject2.GetComponent<ObjectSprite>();
					if (component != null)
					{
						gameObject = component.playFieldObject.go;
					}
				}
			}
			if (gameObject != null)
			{
				ObjectReal component2 = gameObject.GetComponent<ObjectReal>();
				component2.lastHitByAgent = agent;
				if (!component2.damageAccumulates)
				{
					component2.DamagedObject(agent, damageVal);
				}
				else
				{
					component2.damageTotal += damageVal;
					component2.DamagedObject(agent, component2.damageTotal);
				}
			}
		}
	}

	public void CallRpcDamageSimpleObject(Vector2 objectPos, int damageVal)
	{
		RpcDamageSimpleObject(objectPos, damageVal);
	}

	[Command]
	public void CmdAddSpecialAbility(string abilityName)
	{
		agent.statusEffects.GiveSpecialAbility(abilityName);
	}


	public void AddTrait(string traitName)
	{
		// The host broadcasts traits for its own player and for any NPC (isPlayer == 0). A client
		// sends only for its local player, and the server then relays that trait through
		// CmdAddTrait.
		if(gc.multiplayerMode && !agent.isDummy)
		{
			if (gc.serverPlayer)
			{
				if (agent.localPlayer || agent.isPlayer == 0)
				{
					CallRpcAddTrait(traitName);
				}
			}
			else
			{
				if (agent.localPlayer)
				{
					CallCmdAddTrait(traitName);
				}
			}
		}
	}

	[Command]
	public void CmdAddTrait(string traitName)
	{
		agent.statusEffects.AddTrait(traitName);
		CallRpcAddTrait(traitName);
	}

	public void CallCmdAddTrait(string traitName)
	{
		CmdAddTrait(traitName);
	}

	[ClientRpc]
	public void RpcAddTrait(string traitName)
	{
		if ((!gc.serverPlayer) && (!agent.localPlayer))
		{
			agent.statusEffects.AddTrait(traitName);
		}
	}

	public void CallRpcAddTrait(string traitName)
	{
		RpcAddTrait(traitName);
	}

	public void RemoveTrait(string traitName)
	{
		// Removing "Diminutive" is only synced while agent.usingAugmentationBooth is set.
		// Otherwise that removal stays on the local machine.
		if (gc.multiplayerMode && (traitName != "Diminutive" || agent.usingAugmentationBooth))
		{
			if (gc.serverPlayer)
			{
				if (agent.localPlayer || agent.isPlayer == 0)
				{
					CallRpcRemoveTrait(traitName);
				}
			}
			else
			{
				if (agent.localPlayer)
				{
					CallCmdRemoveTrait(traitName);
				}
			}
		}
	}

	[Command]
	public void CmdRemoveTrait(string traitName)
	{
		agent.statusEffects.RemoveTrait(traitName);
		CallRpcRemoveTrait(traitName);
	}

	public void CallCmdRemoveTrait(string traitName)
	{
		CmdRemoveTrait(traitName);
	}

	[ClientRpc]
	public void RpcRemoveTrait(string traitName)
	{
		if ((!gc.serverPlayer) && (!agent.localPlayer))
		{
			agent.statusEffects.RemoveTrait(traitName);
		}
	}

	public void CallRpcRemoveTrait(string traitName)
	{
		RpcRemoveTrait(traitName);
	}

	[Command]
	public void CmdRetrieveTraits(NetworkInstanceId myAgentID)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(myAgentID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			string[] array = new string[component.statusEffects.TraitList.Count];
			for (int i = 0; i < component.statusEffects.TraitList.Count; i++)
			{
				try
				{
					if (!component.statusEffects.hasStatusEffect(component.statusEffects.TraitList[i].traitName))
					{
						array[i] = component.statusEffects.TraitList[i].traitName;
					}
				}
				catch
				{
					UnityEngine.Debug.LogError("CmdRetrieveTraits Error" + component);
				}
			}
			// The reply goes only to the connection that asked, not to every client.
			CallTargetRetrieveTraits(connectionToClient, myAgentID, array);
		}
	}

	public void CallCmdRetrieveTraits(NetworkInstanceId myAgentID)
	{
		CmdRetrieveTraits(myAgentID);
	}

	[TargetRpc]
	public void TargetRetrieveTraits(NetworkConnection targetConnection, NetworkInstanceId myAgentID, string[] traitArray)
	{
		// The host already holds the authoritative list. A client adds each non-null, non-empty
		// name it does not already have, so repeated requests add no duplicates.
		if (gc.serverPlayer)
		{
			return;
		}
		GameObject gameObject = ClientScene.FindLocalObject(myAgentID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			for (int i = 0; i < traitArray.Length; i++)
			{
				if (!component.statusEffects.hasTrait(traitArray[i]) && traitArray[i] != null && traitArray[i] != string.Empty)
				{
					component.statusEffects.AddTrait(traitArray[i]);
				}
			}
		}
	}

	public void CallTargetRetrieveTraits(NetworkConnection targetConnection, NetworkInstanceId myAgentID, string[] traitArray)
	{
		TargetRetrieveTraits(targetConnection, myAgentID, traitArray);
	}

	public void AddStatusEffect(string statusEffectName, bool showText, Agent causingAgent, NetworkInstanceId cameFromClient, bool dontPrevent, int specificTime)
	{
		// The causing agent travels as its net id, or as Invalid when there is none. A client
		// forwards the effect only when cameFromClient is valid. The host broadcasts and passes
		// cameFromClient along, so the originating client can recognise and skip it.
		if (gc.multiplayerMode && !agent.isDummy)
		{
			NetworkInstanceId causingAgentID = NetworkInstanceId.Invalid;
			if (causingAgent != null)
			{
				causingAgentID = causingAgent.objectNetID;
			}
			if (!gc.serverPlayer && agent.objectMultAgent.isLocalPlayer && cameFromClient != NetworkInstanceId.Invalid)
			{
				agent.objectMult.CallCmdAddStatusEffect(statusEffectName, causingAgentID, showText, dontPrevent, specificTime);
				UnityEngine.Debug.Log("CmdAddStatusEffect: " + statusEffectName);
			}
			else if(gc.serverPlayer)
			{
				CallRpcAddStatusEffect(statusEffectName, causingAgentID, showText, cameFromClient, dontPrevent, specificTime);
				UnityEngine.Debug.Log("RpcAddStatusEffect: " + statusEffectName);
			}
		}
	}

	[Command]
	public void CmdAddStatusEffect(string statusEffectName, NetworkInstanceId causingAgentID, bool showText, bool dontPrevent, int specificTime)
	{
		// The sender's own agent receives the effect. If the causer is found, it also becomes the
		// just-hit and last-hit agent. The sender's objectNetID is passed as cameFromClient.
		Agent causingAgent = null;
		if (causingAgentID != NetworkInstanceId.Invalid)
		{
			GameObject gameObject = NetworkServer.FindLocalObject(causingAgentID);
			if (gameObject != null)
			{
				causingAgent = gameObject.GetComponent<Agent>();
				agent.SetJustHitByAgent(causingAgent);
				agent.justHitByAgent2 = causingAgent;
				agent.lastHitByAgent = causingAgent;
			}
		}
		agent.statusEffects.AddStatusEffect(statusEffectName, showText, causingAgent, agent.objectNetID, dontPrevent, specificTime);
	}

	public void CallCmdAddStatusEffect(string statusEffectName, NetworkInstanceId causingAgentID, bool showText, bool dontPrevent, int specificTime)
	{
		CmdAddStatusEffect(statusEffectName, causingAgentID, showText, dontPrevent, specificTime);
	}

	[Command]
	public void CmdAddStatusEffectNPC(NetworkInstanceId agentID, string statusEffectName, NetworkInstanceId causingAgentID, bool showText, bool dontPrevent, int specificTime)
	{
		UnityEngine.Debug.Log("CmdAddStatusEffectNPC - " + agentID + " - " + statusEffectName + " - " + causingAgentID + " - " + showText + " - " + dontPrevent + " - " + specificTime);
		Agent agent = null;
		Agent causingAgent = null;
		// Both ids must be valid and both objects found; otherwise the call does nothing.
		// "ZombieSpirit" additionally marks the target to become a zombie when it dies, after the
		// effect is added.
		if(causingAgentID != NetworkInstanceId.Invalid && agentID != NetworkInstanceId.Invalid)
		{
			GameObject gameObject = NetworkServer.FindLocalObject(causingAgentID);
			GameObject gameObject2 = NetworkServer.FindLocalObject(agentID);
			if (gameObject != null && gameObject2 != null)
			{
				causingAgent = gameObject.GetComponent<Agent>();
				agent = gameObject2.GetComponent<Agent>();
				agent.SetJustHitByAgent(causingAgent);
				agent.justHitByAgent2 = causingAgent;
				agent.lastHitByAgent = causingAgent;
				agent.statusEffects.AddStatusEffect(statusEffectName, showText, causingAgent, NetworkInstanceId.Invalid, dontPrevent, specificTime);
				if(statusEffectName == "ZombieSpirit")
				{
					agent.zombieWhenDead = true;
				}
			}
		}
	}

	public void CallCmdAddStatusEffectNPC(NetworkInstanceId agentID, string statusEffectName, NetworkInstanceId causingAgentID, bool showText, bool dontPrevent, int specificTime)
	{
		CmdAddStatusEffectNPC(agentID, statusEffectName, causingAgentID, showText, dontPrevent, specificTime);
	}

	[ClientRpc]
	public void RpcAddStatusEffect(string statusEffectName, NetworkInstanceId causingAgentID, bool showText, NetworkInstanceId cameFromClient, bool dontPrevent, int specificTime)
	{
		// The local agent here shadows the field. It holds the agent named by cameFromClient, and
		// if that agent is this machine's local player, the effect started here and is skipped.
		Agent agent = null;
		if (cameFromClient != NetworkInstanceId.Invalid)
		{
			GameObject gameObject = ClientScene.FindLocalObject(cameFromClient);
			if (gameObject != null)
			{
				agent = gameObject.GetComponent<Agent>();
			}
		}
		bool flag = false;
		if(agent != null)
		{
			if(agent.localPlayer)
			{
				flag = true;
			}
		}
		if (!gc.serverPlayer && !flag)
		{
			Agent causingAgent = null;
			if (causingAgentID != NetworkInstanceId.Invalid)
			{
				GameObject gameObject = ClientScene.FindLocalObject(causingAgentID);
				if (gameObject != null)
				{
					causingAgent = gameObject.GetComponent<Agent>();
				}
			}
			// Clients always add the effect with showText false and no cameFromClient, so applying
			// it does not send it onward again.
			this.agent.statusEffects.AddStatusEffect(statusEffectName, false, causingAgent, NetworkInstanceId.Invalid, dontPrevent, specificTime);
		}
	}

	public void CallRpcAddStatusEffect(string statusEffectName, NetworkInstanceId causingAgentID, bool showText, NetworkInstanceId cameFromClient, bool dontPrevent, int specificTime)
	{
		RpcAddStatusEffect(statusEffectName, causingAgentID, showText, cameFromClient, dontPrevent, specificTime);
	}

	[ClientRpc]
	public void RpcAddStatusEffectSpecial(string statusEffectName, NetworkInstanceId causingAgentID, bool showText, NetworkInstanceId cameFromClient, bool dontPrevent)
	{
		Agent agent = null;
		if (cameFromClient != NetworkInstanceId.Invalid)
		{
			GameObject gameObject = ClientScene.FindLocalObject(cameFromClient);
			if (gameObject != null)
			{
				agent = gameObject.GetComponent<Agent>();
			}
		}
		bool flag = false;
		if(agent != null)
		{
			if(agent.localPlayer)
			{
				flag = true;
			}
		}
		if (!gc.serverPlayer && !flag)
		{
			Agent causingAgent = null;
			if (causingAgentID != NetworkInstanceId.Invalid)
			{
				GameObject gameObject = ClientScene.FindLocalObject(causingAgentID);
				if (gameObject != null)
				{
					causingAgent = gameObject.GetComponent<Agent>();
				}
			}
			// Uses the same skip rule as RpcAddStatusEffect, but goes through
			// AddStatusEffectSpecial with null and false for the remaining arguments.
			this.agent.statusEffects.AddStatusEffectSpecial(statusEffectName, null, causingAgent, false);
		}
	}

	public void CallRpcAddStatusEffectSpecial(string statusEffectName, NetworkInstanceId causingAgentID, bool showText, NetworkInstanceId cameFromClient, bool dontPrevent)
	{
		RpcAddStatusEffectSpecial(statusEffectName, causingAgentID, showText, cameFromClient, dontPrevent);
	}

	public void RemoveStatusEffect(string statusEffectName, bool showText, NetworkInstanceId cameFromClient)
	{
		// Uses the same routing as AddStatusEffect. A client sends only when cameFromClient is
		// valid, and the host broadcasts with cameFromClient, so the originator can skip it.
		if (gc.multiplayerMode && !agent.isDummy)
		{
			if (!gc.serverPlayer && agent.objectMultAgent.isLocalPlayer && cameFromClient != NetworkInstanceId.Invalid)
			{
				agent.objectMult.CallCmdRemoveStatusEffect(statusEffectName, showText);
			}
			else if(gc.serverPlayer)
			{
				agent.objectMult.CallRpcRemoveStatusEffect(statusEffectName, showText, cameFromClient);
			}
		}
	}

	[Command]
	public void CmdRemoveStatusEffect(string statusEffectName, bool showText)
	{
		// Removes the effect on the server, passing the sender's objectNetID as the source.
		agent.statusEffects.RemoveStatusEffect(statusEffectName, showText, agent.objectNetID);
	}

	public void CallCmdRemoveStatusEffect(string statusEffectName, bool showText)
	{
		CmdRemoveStatusEffect(statusEffectName, showText);
	}

	[ClientRpc]
	public void RpcRemoveStatusEffect(string statusEffectName, bool showText, NetworkInstanceId cameFromClient)
	{
		// Skips the server and the client whose local player started the removal. Other clients
		// remove silently, with no source id.
		Agent agent = null;
		if (cameFromClient != NetworkInstanceId.Invalid)
		{
			GameObject gameObject = ClientScene.FindLocalObject(cameFromClient);
			if (gameObject != null)
			{
				agent = gameObject.GetComponent<Agent>();
			}
		}
		bool flag = false;
		if(agent != null)
		{
			if(agent.localPlayer)
			{
				flag = true;
			}
		}
		if (!gc.serverPlayer && !flag)
		{
			this.agent.statusEffects.RemoveStatusEffect(statusEffectName, false, NetworkInstanceId.Invalid);
		}
	}

	public void CallRpcRemoveStatusEffect(string statusEffectName, bool showText, NetworkInstanceId cameFromClient)
	{
		RpcRemoveStatusEffect(statusEffectName, showText, cameFromClient);
	}

	[Command]
	public void CmdBecomeSuperSpecial()
	{
		agent.oma.superSpecialAbility = true;
		if (agent.agentName == "Cop")
		{
			agent.agentName = "Cop2";
			agent.inventory.defaultArmorHead.invItemName = "Cop2Hat";
		}
		else if(agent.agentName == "Hobo")
		{
			agent.agentName = "UpperCruster";
		}
		gc.networkManagerExtra.nextCharacter[(int)(agent.playerColor - 1)] = agent.agentName;
		gc.networkManagerExtra.nextCharacterSuperSpecial[(int)(agent.playerColor - 1)] = true;
	}

	[Command]
	public void CmdSetSuperSpecial(bool isSuperSpecial)
	{
		agent.oma.superSpecialAbility = isSuperSpecial;
	}

	public void CallCmdSetSuperSpecial(bool isSuperSpecial)
	{
		CmdSetSuperSpecial(isSuperSpecial);
	}

	public void EnterBox()
	{
		// Unlike most entry points, this neither excludes dummy agents nor limits clients to their
		// local player.
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				CallRpcEnterBox();
			}
			else
			{
				CallCmdEnterBox();
			}
		}
	}

	[Command]
	public void CmdEnterBox()
	{
		CallRpcEnterBox();
	}

	public void CallCmdEnterBox()
	{
		CmdEnterBox();
	}

	[ClientRpc]
	public void RpcEnterBox()
	{
		// Only the local player is skipped, so the host also applies this to remote players'
		// agents.
		if (!agent.localPlayer)
		{
			agent.statusEffects.EnterBox();
		}
	}

	public void CallRpcEnterBox()
	{
		RpcEnterBox();
	}

	public void ExitBox()
	{
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				CallRpcExitBox();
			}
			else
			{
				CallCmdExitBox();
			}
		}
	}

	[Command]
	public void CmdExitBox()
	{
		CallRpcExitBox();
	}

	public void CallCmdExitBox()
	{
		CmdExitBox();
	}

	[ClientRpc]
	public void RpcExitBox()
	{
		if (!agent.localPlayer)
		{
			agent.statusEffects.ExitBox(false);
		}
	}

	public void CallRpcExitBox()
	{
		RpcExitBox();
	}

	public void Teleport(Vector3 pos, bool bringOthers)
	{
		// Only a remote client's local player forwards a teleport. The host does nothing here.
		if (gc.multiplayerMode && !gc.serverPlayer && agent.localPlayer)
		{
			UnityEngine.Debug.Log("CmdTeleport");
			CallCmdTeleport(pos, bringOthers);
		}
	}

	[Command]
	public void CmdTeleport(Vector3 pos, bool bringOthers)
	{
		UnityEngine.Debug.Log("CmdTeleport");
		// The server performs the actual move with false as the third argument.
		agent.Teleport(pos, bringOthers, false);
	}

	public void CallCmdTeleport(Vector3 pos, bool bringOthers)
	{
		CmdTeleport(pos, bringOthers);
	}

	public void TeleportEffects(Vector3 pos)
	{
		if (gc.multiplayerMode)
		{
			// The host broadcasts directly. A client sends a Command only for its local player,
			// and the server plays the effect there.
			if (gc.serverPlayer)
			{
				UnityEngine.Debug.Log("RpcTeleportEffects " + pos);
				CallRpcTeleportEffects(pos);
			}
			else if (agent.localPlayer)
			{
				UnityEngine.Debug.Log("CmdTeleportEffects " + pos);
				CallCmdTeleportEffects(pos);
			}
		}
	}

	[Command]
	public void CmdTeleportEffects(Vector3 pos)
	{
		UnityEngine.Debug.Log("CmdTeleportEffects " + pos);
		agent.TeleportEffects(pos);
	}

	public void CallCmdTeleportEffects(Vector3 pos)
	{
		CmdTeleportEffects(pos);
	}

	[ClientRpc]
	public void RpcTeleportEffects(Vector3 pos)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			UnityEngine.Debug.Log("RpcTeleportEffects " + pos);
			agent.TeleportEffects(pos);
		}
	}

	public void CallRpcTeleportEffects(Vector3 pos)
	{
		RpcTeleportEffects(pos);
	}

	public void TeleportReturnEffects(Vector3 pos)
	{
		if (gc.multiplayerMode)
		{
			// Uses the same routing as TeleportEffects, and again the Command does not relay to
			// the other clients.
			if (gc.serverPlayer)
			{
				UnityEngine.Debug.Log("RpcTeleportReturnEffects " + pos);
				CallRpcTeleportReturnEffects(pos);
			}
			else if (agent.localPlayer)
			{
				UnityEngine.Debug.Log("CmdTeleportReturnEffects " + pos);
				CallCmdTeleportReturnEffects(pos);
			}
		}
	}

	[Command]
	public void CmdTeleportReturnEffects(Vector3 pos)
	{
		UnityEngine.Debug.Log("RpcTeleportReturnEffects " + pos);
		agent.TeleportReturnEffects(pos);
	}

	public void CallCmdTeleportReturnEffects(Vector3 pos)
	{
		CmdTeleportReturnEffects(pos);
	}

	[ClientRpc]
	public void RpcTeleportReturnEffects(Vector3 pos)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			UnityEngine.Debug.Log("RpcTeleportReturnEffects " + pos);
			agent.TeleportReturnEffects(pos);
		}
	}

	public void CallRpcTeleportReturnEffects(Vector3 pos)
	{
		RpcTeleportReturnEffects(pos);
	}

	public void Gib(int gibType)
	{
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				CallRpcGib(gibType);
			}
			else
			{
				CallCmdGib(gibType);
			}
		}
	}

	[Command]
	public void CmdGib(int gibType)
	{
		if (gibType == 0)
		{
			agent.statusEffects.NormalGib();
		}
		else if (gibType == 1)
		{
			agent.statusEffects.IceGib();
		}
		else if (gibType == 2)
		{
			agent.statusEffects.GhostGib();
		}
		CallRpcGib(gibType);
	}

	public void CallCmdGib(int gibType)
	{
		CmdGib(gibType);
	}

	[ClientRpc]
	public void RpcGib(int gibType)
	{
		// Skips the host, which already gibbed the agent, and the local player, which sent the
		// request.
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			if (gibType == 0)
			{
				agent.statusEffects.NormalGib();
			}
			else if (gibType == 1)
			{
				agent.statusEffects.IceGib();
			}
			else if (gibType == 2)
			{
				agent.statusEffects.GhostGib();
			}
		}
	}

	public void CallRpcGib(int gibType)
	{
		RpcGib(gibType);
	}

	public void Disappear()
	{
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				CallRpcDisappear();
			}
			else
			{
				CallCmdDisappear();
			}
		}
	}

	public void DisappearEndOfLevel()
	{
		// On the host this only broadcasts a plain disappear. The finished-level and fakeDead
		// flags are set only in the Command a client sends.
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				CallRpcDisappear();
			}
			else
			{
				CallCmdDisappearEndOfLevel();
			}
		}
	}

	[Command]
	public void CmdDisappearEndOfLevel()
	{
		agent.finishedLevel = true;
		agent.finishedLevelImmediate = true;
		agent.fakeDead = true;
		agent.statusEffects.Disappear();
		CallRpcDisappear();
	}

	public void CallCmdDisappearEndOfLevel()
	{
		CmdDisappearEndOfLevel();
	}

	[Command]
	public void CmdDisappear()
	{
		agent.statusEffects.Disappear();
		CallRpcDisappear();
	}

	public void CallCmdDisappear()
	{
		CmdDisappear();
	}

	[Command]
	public void CmdDisappearNoDead()
	{
		agent.statusEffects.Disappear(true);
		CallRpcDisappearNoDead();
	}

	public void CallCmdDisappearNoDead()
	{
		CmdDisappearNoDead();
	}

	[ClientRpc]
	public void RpcDisappear()
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.statusEffects.Disappear();
		}
	}

	public void CallRpcDisappear()
	{
		RpcDisappear();
	}

	[ClientRpc]
	public void RpcDisappearNoDead()
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.statusEffects.Disappear(true);
		}
	}

	public void CallRpcDisappearNoDead()
	{
		RpcDisappearNoDead();
	}

	[ClientRpc]
	public void RpcDisappearWarZoneSpecial()
	{
		// Remote clients call Disappear with false and true.
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.statusEffects.Disappear(false, true);
		}
	}

	public void CallRpcDisappearWarZoneSpecial()
	{
		RpcDisappearWarZoneSpecial();
	}

	public void SetupDeath(bool knockedOut, bool arrested, bool resurrect)
	{
		// This overload keeps sound effects on by passing noSFX as false.
		SetupDeath(knockedOut, arrested, resurrect, false);
	}

	public void SetupDeath(bool knockedOut, bool arrested, bool resurrect, bool noSFX)
	{
		UnityEngine.Debug.Log("SetupDeath: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer + " - " + knockedOut + " - " + arrested + " - " + resurrect + " - " + noSFX);
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				// The host broadcasts for NPCs and its own player. A client sends only for its
				// local player, and noSFX is not included in that Command.
				if (agent.isPlayer == 0 || agent.localPlayer)
				{
					CallRpcSetupDeath(knockedOut, arrested, resurrect, noSFX);
				}
			}
			else
			{
				if (agent.localPlayer)
				{
					CallCmdSetupDeath(knockedOut, arrested, resurrect);
				}
			}
		}
	}

	[Command]
	public void CmdSetupDeath(bool knockedOut, bool arrested, bool resurrect)
	{
		UnityEngine.Debug.Log("CmdSetupDeath: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer + " - " + knockedOut + " - " + arrested + " - " + resurrect);
		// Because the Command carries no noSFX value, a death set up from a client is always
		// relayed with noSFX false.
		CallRpcSetupDeath(knockedOut, arrested, resurrect, false);
	}

	public void CallCmdSetupDeath(bool knockedOut, bool arrested, bool resurrect)
	{
		CmdSetupDeath(knockedOut, arrested, resurrect);
	}
}
