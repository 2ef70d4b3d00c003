using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Pathfinding;
using Rewired;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class ObjectMult : ObjectMultPlayfield
{
	public Vector2 NetworkstartingPosition
	{
		get
		{
			return startingPosition;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref startingPosition, 32u);
		}
	}

	public ulong NetworkintsPack2
	{
		get
		{
			return intsPack2;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref intsPack2, 64u);
		}
	}

	public ulong NetworkintsPack3
	{
		get
		{
			return intsPack3;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref intsPack3, 128u);
		}
	}

	public ulong NetworkintsPack4
	{
		get
		{
			return intsPack4;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref intsPack4, 256u);
		}
	}

	public ulong NetworkintsPack6
	{
		get
		{
			return intsPack6;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref intsPack6, 512u);
		}
	}

	public uint NetworkboolsPack
	{
		get
		{
			return boolsPack;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref boolsPack, 1024u);
		}
	}

	public string NetworkequippedWeapon
	{
		get
		{
			return equippedWeapon;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref equippedWeapon, 2048u);
		}
	}

	public NetworkInstanceId NetworkemployerID
	{
		get
		{
			return employerID;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref employerID, 4096u);
		}
	}

	public NetworkInstanceId NetworkfollowingID
	{
		get
		{
			return followingID;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref followingID, 8192u);
		}
	}

	public NetworkInstanceId NetworkopponentID
	{
		get
		{
			return opponentID;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref opponentID, 16384u);
		}
	}

	public string NetworkrandomSeedLetter
	{
		get
		{
			return randomSeedLetter;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref randomSeedLetter, 32768u);
		}
	}

	public int NetworkrandomSeedNum
	{
		get
		{
			return randomSeedNum;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref randomSeedNum, 65536u);
		}
	}

	public string NetworkserverVersion
	{
		get
		{
			return serverVersion;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref serverVersion, 131072u);
		}
	}

	public Vector2 NetworkmultPos
	{
		get
		{
			return multPos;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref multPos, 262144u);
		}
	}

	public string NetworkgameCode
	{
		get
		{
			return gameCode;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref gameCode, 524288u);
		}
	}

	public string NetworkbigQuestTarget1
	{
		get
		{
			return bigQuestTarget1;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref bigQuestTarget1, 1048576u);
		}
	}

	public string NetworkbigQuestTarget2
	{
		get
		{
			return bigQuestTarget2;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref bigQuestTarget2, 2097152u);
		}
	}

	public string NetworkoriginalName
	{
		get
		{
			return originalName;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref originalName, 4194304u);
		}
	}

	public string NetworkplayerUniqueID
	{
		get
		{
			return playerUniqueID;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref playerUniqueID, 8388608u);
		}
	}

	public string NetworkagentName
	{
		get
		{
			return agentName;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref agentName, 16777216u);
		}
	}

	public NetworkInstanceId NetworkassignedObjectRealID
	{
		get
		{
			return assignedObjectRealID;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref assignedObjectRealID, 33554432u);
		}
	}

	public int NetworkcurrentHealth
	{
		get
		{
			return currentHealth;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref currentHealth, 67108864u);
		}
	}

	public string NetworkbodyType
	{
		get
		{
			return bodyType;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref bodyType, 134217728u);
		}
	}

	public string NetworkrealName
	{
		get
		{
			return realName;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref realName, 268435456u);
		}
	}

	public int NetworkplayerUniqueNum
	{
		get
		{
			return playerUniqueNum;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref playerUniqueNum, 536870912u);
		}
	}

	public int NetworkbigQuestObjectCount
	{
		get
		{
			return bigQuestObjectCount;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref bigQuestObjectCount, 1073741824u);
		}
	}

	protected static void InvokeCmdCmdProvideWalkingToServer(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdProvideWalkingToServer called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdProvideWalkingToServer(reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdProvideRotationToServer(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdProvideRotationToServer called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdProvideRotationToServer((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdProvideInfluenceAngleToServer(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdProvideInfluenceAngleToServer called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdProvideInfluenceAngleToServer((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdAttackMeleeObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAttackMeleeObject called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAttackMeleeObject(reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdNPCAttackMeleeObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdNPCAttackMeleeObject called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdNPCAttackMeleeObject(reader.ReadNetworkId(), reader.ReadNetworkId(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdAttackMeleePos(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAttackMeleePos called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAttackMeleePos(reader.ReadVector2(), reader.ReadBoolean(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdNPCAttackMeleePos(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdNPCAttackMeleePos called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdNPCAttackMeleePos(reader.ReadNetworkId(), reader.ReadVector2(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdAttackProjectileObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAttackProjectileObject called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAttackProjectileObject(reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdAttackProjectilePos(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAttackProjectilePos called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAttackProjectilePos(reader.ReadVector2(), reader.ReadBoolean(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdAttackProjectilePosMore(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAttackProjectilePosMore called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAttackProjectilePosMore(Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBoolean(), reader.ReadBoolean(), Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader));
		}
	}

	protected static void InvokeCmdCmdStopHoldAttack(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdStopHoldAttack called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdStopHoldAttack();
		}
	}

	protected static void InvokeCmdCmdSendHoldAttackAimPoint(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSendHoldAttackAimPoint called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSendHoldAttackAimPoint(reader.ReadVector2());
		}
	}

	protected static void InvokeCmdCmdThrowItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdThrowItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdThrowItem(reader.ReadString(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdMeleeHitAgent(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdMeleeHitAgent called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdMeleeHitAgent(reader.ReadNetworkId(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2());
		}
	}

	protected static void InvokeCmdCmdMeleeHitMelee(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdMeleeHitMelee called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdMeleeHitMelee(reader.ReadNetworkId(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2());
		}
	}

	protected static void InvokeCmdCmdMeleeHitObjectReal(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdMeleeHitObjectReal called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdMeleeHitObjectReal(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdMeleeHitItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdMeleeHitItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdMeleeHitItem(reader.ReadNetworkId(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2());
		}
	}

	protected static void InvokeCmdCmdMeleeHitWall(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdMeleeHitWall called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdMeleeHitWall(reader.ReadVector2());
		}
	}

	protected static void InvokeCmdCmdMeleeHitAftermath(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdMeleeHitAftermath called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdMeleeHitAftermath(reader.ReadNetworkId(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdBulletHitAgent(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdBulletHitAgent called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdBulletHitAgent(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2());
		}
	}

	protected static void InvokeCmdCmdBulletHitAgentTickEnd(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdBulletHitAgentTickEnd called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdBulletHitAgentTickEnd(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2());
		}
	}

	protected static void InvokeCmdCmdBulletHitObjectReal(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdBulletHitObjectReal called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdBulletHitObjectReal(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdBulletHitItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdBulletHitItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdBulletHitItem(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdBulletHitFire(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdBulletHitFire called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdBulletHitFire(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdBulletHitWall(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdBulletHitWall called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdBulletHitWall(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdAgentTouchAgent(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAgentTouchAgent called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAgentTouchAgent(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdAgentTouchAgent2(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAgentTouchAgent2 called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAgentTouchAgent2(reader.ReadNetworkId(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2());
		}
	}

	protected static void InvokeCmdCmdAgentTouchAgent3(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAgentTouchAgent3 called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAgentTouchAgent3(reader.ReadNetworkId(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdDestroyObjectSimple(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDestroyObjectSimple called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDestroyObjectSimple(reader.ReadVector2());
		}
	}

	protected static void InvokeCmdCmdDestroyHoistingObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDestroyHoistingObject called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDestroyHoistingObject(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdAgentJump(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAgentJump called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAgentJump();
		}
	}

	protected static void InvokeCmdCmdAgentJumpBattle(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAgentJumpBattle called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAgentJumpBattle(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdGoUnderwater(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdGoUnderwater called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdGoUnderwater();
		}
	}

	protected static void InvokeCmdCmdLandOnLand(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdLandOnLand called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdLandOnLand();
		}
	}

	protected static void InvokeCmdCmdKnockBack(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdKnockBack called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdKnockBack(reader.ReadNetworkId(), reader.ReadQuaternion(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdInteract(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdInteract called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdInteract(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdInteractSimpleObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdInteractSimpleObject called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdInteractSimpleObject(reader.ReadVector2());
		}
	}

	protected static void InvokeCmdCmdInteractFar(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdInteractFar called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdInteractFar(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdStopInteract(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdStopInteract called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdStopInteract(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdStopInteractSimpleObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdStopInteractSimpleObject called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdStopInteractSimpleObject(reader.ReadVector2());
		}
	}

	protected static void InvokeCmdCmdBecomeHidden(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdBecomeHidden called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdBecomeHidden();
		}
	}

	protected static void InvokeCmdCmdBecomeNotHidden(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdBecomeNotHidden called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdBecomeNotHidden();
		}
	}

	protected static void InvokeCmdCmdNPCPickUp(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdNPCPickUp called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdNPCPickUp(reader.ReadNetworkId(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdStartOperating(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdStartOperating called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdStartOperating();
		}
	}

	protected static void InvokeCmdCmdStopOperating(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdStopOperating called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdStopOperating();
		}
	}

	protected static void InvokeCmdCmdObjectAction(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdObjectAction called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdObjectAction(reader.ReadNetworkId(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdObjectActionExtraString(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdObjectActionExtraString called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdObjectActionExtraString(reader.ReadNetworkId(), reader.ReadString(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdObjectActionExtraFloat(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdObjectActionExtraFloat called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdObjectActionExtraFloat(reader.ReadNetworkId(), reader.ReadString(), reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdObjectActionExtraObjectID(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdObjectActionExtraObjectID called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdObjectActionExtraObjectID(reader.ReadNetworkId(), reader.ReadString(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdSpecialAbility(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSpecialAbility called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpecialAbility(reader.ReadString(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdEnslaveAnnoy(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdEnslaveAnnoy called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdEnslaveAnnoy(reader.ReadNetworkId(), reader.ReadBoolean());
		}
	}
}
