using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Pathfinding;
using Rewired;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Pathfinding.RVO;
using UnityEngine.UI;
using AlienFX;

public partial class ObjectMult : ObjectMultPlayfield
{
	private static int kCmdCmdProvideWalkingToServer;

	private static int kCmdCmdProvideRotationToServer;

	private static int kCmdCmdProvideInfluenceAngleToServer;

	private static int kCmdCmdAttackMeleeObject;

	private static int kCmdCmdNPCAttackMeleeObject;

	private static int kCmdCmdAttackMeleePos;

	private static int kCmdCmdNPCAttackMeleePos;

	private static int kCmdCmdAttackProjectileObject;

	private static int kCmdCmdAttackProjectilePos;

	private static int kCmdCmdAttackProjectilePosMore;

	private static int kCmdCmdStopHoldAttack;

	private static int kCmdCmdSendHoldAttackAimPoint;

	private static int kCmdCmdThrowItem;

	private static int kCmdCmdMeleeHitAgent;

	private static int kCmdCmdMeleeHitMelee;

	private static int kCmdCmdMeleeHitObjectReal;

	private static int kCmdCmdMeleeHitItem;

	private static int kCmdCmdMeleeHitWall;

	private static int kCmdCmdMeleeHitAftermath;

	private static int kCmdCmdBulletHitAgent;

	private static int kCmdCmdBulletHitAgentTickEnd;

	private static int kCmdCmdBulletHitObjectReal;

	private static int kCmdCmdBulletHitItem;

	private static int kCmdCmdBulletHitFire;

	private static int kCmdCmdBulletHitWall;

	private static int kCmdCmdAgentTouchAgent;

	private static int kCmdCmdAgentTouchAgent2;

	private static int kCmdCmdAgentTouchAgent3;

	private static int kCmdCmdDestroyObjectSimple;

	private static int kCmdCmdDestroyHoistingObject;

	private static int kCmdCmdAgentJump;

	private static int kCmdCmdAgentJumpBattle;

	private static int kCmdCmdGoUnderwater;

	private static int kCmdCmdLandOnLand;

	private static int kCmdCmdKnockBack;

	private static int kCmdCmdInteract;

	private static int kCmdCmdInteractSimpleObject;

	private static int kCmdCmdInteractFar;

	private static int kCmdCmdStopInteract;

	private static int kCmdCmdStopInteractSimpleObject;

	private static int kCmdCmdBecomeHidden;

	private static int kCmdCmdBecomeNotHidden;

	private static int kCmdCmdNPCPickUp;

	private static int kCmdCmdStartOperating;

	private static int kCmdCmdStopOperating;

	private static int kCmdCmdObjectAction;

	private static int kCmdCmdObjectActionExtraString;

	private static int kCmdCmdObjectActionExtraFloat;

	private static int kCmdCmdObjectActionExtraObjectID;

	private static int kCmdCmdSpecialAbility;

	private static int kCmdCmdEnslaveAnnoy;

	private static int kCmdCmdClientUseItem;

	private static int kCmdCmdGiveFollowersHealth;

	private static int kCmdCmdAgentGoHere;

	private static int kCmdCmdAgentAttack;

	private static int kCmdCmdTakeItemFromChest;

	private static int kCmdCmdTakeItemFromShop;

	private static int kCmdCmdTakeItemFromAgent;

	private static int kCmdCmdSpawnExplosion;

	private static int kCmdCmdExplosionHitObject;

	private static int kCmdCmdExplosionHitObject2;

	private static int kCmdCmdFireAddTimesDamaged;

	private static int kCmdCmdDestroyFire;

	private static int kCmdCmdSpawnFire;

	private static int kCmdCmdSpawnFireSimple;

	private static int kCmdCmdSpawnGas;

	private static int kCmdCmdDestroyItemFromClient;

	private static int kCmdCmdAddItemsPlayerStart;

	private static int kCmdCmdAddTraitsPlayerStart;

	private static int kCmdCmdAddItem;

	private static int kCmdCmdGiveItem;

	private static int kCmdCmdTakeItemFromPlayer;

	private static int kCmdCmdTakeItemFromPlayerFail;

	private static int kCmdCmdDropItem;

	private static int kCmdCmdSpillItem;

	private static int kCmdCmdSpillMultipleItems;

	private static int kCmdCmdDestroyInvItem;

	private static int kCmdCmdDestroyInvItemByName;

	private static int kCmdCmdDepleteMelee;

	private static int kCmdCmdEquipItem;

	private static int kCmdCmdEquipItemWithContent;

	private static int kCmdCmdEquipTossItem;

	private static int kCmdCmdUnequipArmor;

	private static int kCmdCmdUnequipArmorHead;

	private static int kCmdCmdHideGun;

	private static int kCmdCmdSetStrength;

	private static int kCmdCmdSetStrengthBackup;

	private static int kCmdCmdSetAccuracy;

	private static int kCmdCmdSetAccuracyBackup;

	private static int kCmdCmdSetEndurance;

	private static int kCmdCmdSetEnduranceBackup;

	private static int kCmdCmdSetSpeed;

	private static int kCmdCmdSetSpeedBackup;

	private static int kCmdCmdChangeHealth;

	private static int kCmdCmdChangeHealthNPC;

	private static int kCmdCmdChangePlayerHealthBar;

	private static int kCmdCmdChangeHealthMax;

	private static int kCmdCmdDamageObject;

	private static int kCmdCmdDamageSimpleObject;

	private static int kCmdCmdAddSpecialAbility;

	private static int kCmdCmdAddTrait;

	private static int kCmdCmdRemoveTrait;

	private static int kCmdCmdRetrieveTraits;

	private static int kCmdCmdAddStatusEffect;

	private static int kCmdCmdAddStatusEffectNPC;

	private static int kCmdCmdRemoveStatusEffect;

	private static int kCmdCmdBecomeSuperSpecial;

	private static int kCmdCmdSetSuperSpecial;

	private static int kCmdCmdEnterBox;

	private static int kCmdCmdExitBox;

	private static int kCmdCmdTeleport;

	private static int kCmdCmdTeleportEffects;

	private static int kCmdCmdTeleportReturnEffects;

	private static int kCmdCmdGib;

	private static int kCmdCmdDisappearEndOfLevel;

	private static int kCmdCmdDisappear;

	private static int kCmdCmdDisappearNoDead;

	private static int kCmdCmdSetupDeath;

	private static int kCmdCmdDieAfterKnockout;

	private static int kCmdCmdRespawnAsGhost;

	private static int kCmdCmdReturnFromGhost;

	private static int kCmdCmdReturnFromGhost2;

	private static int kCmdCmdResurrectFromKnockout;

	private static int kCmdCmdResurrect;

	private static int kCmdCmdFellInHole;

	private static int kCmdCmdRetrieveUsedChunks;

	private static int kCmdCmdDestroyWall;

	private static int kCmdCmdSayDialogue;

	private static int kCmdCmdSendChatAnnouncement;

	private static int kCmdCmdSendChatMessage;

	private static int kCmdCmdSendChatMessageEmote;

	private static int kCmdCmdOwnCheckPosition;

	private static int kCmdCmdOwnCheck;

	private static int kCmdCmdOwnCheckWall;

	private static int kCmdCmdOwnCheckSlaveOwners;

	private static int kCmdCmdFollowerAlert;

	private static int kCmdCmdSpawnNoise;

	private static int kCmdCmdSpawnAgent;

	private static int kCmdCmdSpawnAssassins;

	private static int kCmdCmdPlayObjectAnim;

	private static int kCmdCmdAgentFlash;

	private static int kCmdCmdScreenEffect;

	private static int kCmdCmdRetrieveLoadLevelStuff;

	private static int kCmdCmdRetrieveLoadLevelStuff3;

	private static int kCmdCmdRetrieveLoadLevelStuff4;

	private static int kCmdCmdRetrieveLoadLevelStuff5;

	private static int kCmdCmdAcceptQuest;

	private static int kCmdCmdCompleteQuest;

	private static int kCmdCmdAddBigQuestPoints;

	private static int kCmdCmdFinishLevel;

	private static int kCmdCmdFinishLevelRealMult;

	private static int kCmdCmdLoadSavedClient;

	private static int kCmdCmdCharacterSelected;

	private static int kCmdCmdCharacterSelectedCustom;

	private static int kCmdCmdCharacterSelectedInitial;

	private static int kCmdCmdCharacterSelectedInitialCustom;

	private static int kCmdCmdForceShowCharacterSelect;

	private static int kCmdCmdForceHideCharacterSelect;

	private static int kCmdCmdCheckIfOnHomeBaseCharacterSelect;

	private static int kCmdCmdFinalCheckBeforSceneChange;

	private static int kCmdCmdPlayerReady;

	private static int kCmdCmdReadyForObjects;

	private static int kCmdCmdSwitchCameraAtExit;

	private static int kCmdCmdSwitchCameraForNetworkVisibility;

	private static int kCmdCmdDemoOver;

	private static int kCmdCmdGetContinues;

	private static int kCmdCmdQuitToMainMenu;

	private static int kCmdCmdExitLevel;

	private static int kCmdCmdStartWithFollowers;

	private static int kCmdCmdStartWithFollowers2;

	private static int kCmdCmdRetrieveSyringes;

	private static int kCmdCmdOpenQuestSheet;

	private static int kCmdCmdCloseQuestSheet;

	private static int kCmdCmdSetBool;

	private static int kCmdCmdSetString;

	private static int kCmdCmdDontDisconnectMe;

	private static int kCmdCmdPingServer;

	private static int kCmdCmdSetMayorTurnover;

	private static int kRpcRpcAttackMeleeObject;

	private static int kRpcRpcAttackMeleePos;

	private static int kRpcRpcAttackProjectileObject;

	private static int kRpcRpcAttackProjectilePos;

	private static int kRpcRpcStartedFireGhostBlaster;

	private static int kRpcRpcAttackProjectilePosMore;

	private static int kRpcRpcStopHoldAttack;

	private static int kRpcRpcSendHoldAttackAimPoint;

	private static int kRpcRpcThrowItemAtObject;

	private static int kRpcRpcThrowItemAtPos;

	private static int kRpcRpcMeleeHitObjectFake;

	private static int kRpcRpcMeleeHitAftermath;

	private static int kRpcRpcDestroyObjectSimple;

	private static int kRpcRpcStopBushShaking;

	private static int kRpcRpcAgentJump;

	private static int kRpcRpcTurnOffLights;

	private static int kRpcRpcInteractSuccess;

	private static int kRpcRpcStopInteract;

	private static int kRpcRpcInteractSuccessSimpleObject;

	private static int kRpcRpcBecomeHidden;

	private static int kRpcRpcInteractSuccessLoadItemsFromChest;

	private static int kRpcRpcInteractSuccessLoadItemsFromInventory;

	private static int kRpcRpcInteractSuccessLoadItemsFromChestAndInventory;

	private static int kRpcRpcInteractFail;

	private static int kRpcRpcInteractFar;

	private static int kRpcRpcObjectAction;

	private static int kRpcRpcObjectActionExtraString;

	private static int kRpcRpcObjectActionExtraFloat;

	private static int kRpcRpcObjectActionExtraObjectID;

	private static int kRpcRpcObjectActionExtraObjectIDAndFloat;

	private static int kRpcRpcStopSpecialAbility;

	private static int kRpcRpcSpecialAbility;

	private static int kRpcRpcItemFunction;

	private static int kRpcRpcChangeSlaveOwners;

	private static int kRpcRpcTakeItemFromChest;

	private static int kRpcRpcMakeChestNonInteractable;

	private static int kRpcRpcTakeItemFromShop;

	private static int kRpcRpcTakeItemFromAgent;

	private static int kRpcRpcSpawnExplosion;

	private static int kRpcRpcSpawnParticleEffect;

	private static int kRpcRpcDestroyQuestMarker;

	private static int kRpcRpcSubtractFromItemCount;

	private static int kRpcRpcAddItem;

	private static int kRpcRpcTakeItemFromPlayer;

	private static int kRpcRpcDestroyInvItem;

	private static int kRpcRpcDestroyInvItemByName;

	private static int kRpcRpcEquipItem;

	private static int kRpcRpcEquipItemWithContent;

	private static int kRpcRpcEquipTossItem;

	private static int kRpcRpcUnequipArmor;

	private static int kRpcRpcUnequipArmorHead;

	private static int kRpcRpcIdentifySyringe;

	private static int kRpcRpcHideGun;

	private static int kRpcRpcFillWaterPistol;

	private static int kRpcRpcDestroyExtraLight;

	private static int kRpcRpcSetStrength;

	private static int kRpcRpcSetStrengthBackup;

	private static int kRpcRpcSetAccuracy;

	private static int kRpcRpcSetAccuracyBackup;

	private static int kRpcRpcSetEndurance;

	private static int kRpcRpcSetEnduranceBackup;

	private static int kRpcRpcSetSpeed;

	private static int kRpcRpcSetSpeedBackup;

	private static int kRpcRpcChangePlayerHealthBar;

	private static int kRpcRpcChangeHealth;

	private static int kRpcRpcChangeHealthFromServer;

	private static int kRpcRpcChangeHealthMax;

	private static int kRpcRpcDamageSimpleObject;

	private static int kRpcRpcAddTrait;

	private static int kRpcRpcRemoveTrait;

	private static int kRpcRpcAddStatusEffect;

	private static int kRpcRpcAddStatusEffectSpecial;

	private static int kRpcRpcRemoveStatusEffect;

	private static int kRpcRpcEnterBox;

	private static int kRpcRpcExitBox;

	private static int kRpcRpcTeleportEffects;

	private static int kRpcRpcTeleportReturnEffects;

	private static int kRpcRpcGib;

	private static int kRpcRpcDisappear;

	private static int kRpcRpcDisappearNoDead;

	private static int kRpcRpcDisappearWarZoneSpecial;

	private static int kRpcRpcSetupDeath;

	private static int kRpcRpcRespawnAsGhost;

	private static int kRpcRpcReturnFromGhost;

	private static int kRpcRpcResurrectFromKnockout;

	private static int kRpcRpcResurrect;

	private static int kRpcRpcFellInHole;

	private static int kRpcRpcDestroyWall;

	private static int kRpcRpcSpillLiquid;

	private static int kRpcRpcSpillOoze;

	private static int kRpcRpcAgentSpillOil;

	private static int kRpcRpcDestroyWindow;

	private static int kRpcRpcSay;

	private static int kRpcRpcSayDialogue;

	private static int kRpcRpcSendChatAnnouncement;

	private static int kRpcRpcSendChatMessage;

	private static int kRpcRpcSendChatMessageEmote;

	private static int kRpcRpcSetRel;

	private static int kRpcRpcSetGangMugging;

	private static int kRpcRpcSetGangMuggingOff;

	private static int kRpcRpcSetCopBotAccosting;

	private static int kRpcRpcSetCopBotAccostingOff;

	private static int kRpcRpcPlayObjectAnim;

	private static int kRpcRpcAgentFlash;

	private static int kRpcRpcScreenEffect;

	private static int kRpcRpcChangeLakeColor;

	private static int kRpcRpcChangeLakeColor2;

	private static int kRpcRpcAcceptQuest;

	private static int kRpcRpcPlayQuestNotification;

	private static int kRpcRpcUpdateQuest;

	private static int kRpcRpcCreateBigQuestMarker;

	private static int kRpcRpcUnlock;

	private static int kRpcRpcUnlockEarly;

	private static int kRpcRpcUnlockAll;

	private static int kRpcRpcUnlockAllEarly;

	private static int kRpcRpcUnlockProgressAll;

	private static int kRpcRpcAddNuggets;

	private static int kRpcRpcAddSkillPoints;

	private static int kRpcRpcAddToStatInt;

	private static int kRpcRpcAddToStatBool;

	private static int kRpcRpcChangeElectionPoints;

	private static int kRpcRpcChangeMainElectionScore;

	private static int kRpcRpcGiveMissionElectionBonus;

	private static int kRpcRpcLevelFeelingEvent;

	private static int kRpcRpcSpawnBombFalling;

	private static int kRpcRpcEndLevelFeeling;

	private static int kRpcRpcStopClock;

	private static int kRpcRpcWaitForEveryoneToFinishLevelTimeout;

	private static int kRpcRpcFinishLevel;

	private static int kRpcRpcFinishLevelAll;

	private static int kRpcRpcLoadSavedClient;

	private static int kRpcRpcCharacterSelected;

	private static int kRpcRpcCharacterSelectedCustom;

	private static int kRpcRpcCharactersExceed;

	private static int kRpcRpcForceShowCharacterSelect;

	private static int kRpcRpcForceHideCharacterSelect;

	private static int kRpcRpcFinalCheckBeforSceneChange;

	private static int kRpcRpcCancelFinalCheckBeforeSceneChange;

	private static int kRpcRpcLevelTransition;

	private static int kRpcRpcPlayerReady;

	private static int kRpcRpcRealAwake;

	private static int kRpcRpcSwitchCameraAtExit;

	private static int kRpcRpcAllDead;

	private static int kRpcRpcSuicide;

	private static int kRpcRpcGiveContinues;

	private static int kRpcRpcFadeOut;

	private static int kRpcRpcNextLevel;

	private static int kRpcRpcContinueGame;

	private static int kRpcRpcFloorComplete;

	private static int kRpcRpcRestartGame;

	private static int kRpcRpcQuitToMainMenu;

	private static int kRpcRpcQuitToMainMenuThisAgent;

	private static int kRpcRpcCantPressGameplayButtons;

	private static int kRpcRpcClearPlayerData;

	private static int kRpcRpcSetBool;

	private static int kRpcRpcSetString;

	private static int kRpcRpcDisconnectNotify;

	private static int kRpcRpcDisconnectNotify2;

	private static int kRpcRpcSuccessfulReconnect;

	private static int kRpcRpcServerQuit;

	private static int kRpcRpcStartEndingCinematic;

	private static int kRpcRpcStartEndingCinematic2;

	private static int kRpcRpcDoOnStartHost;

	private static int kRpcRpcDoOnStartClient;

	private static int kTargetRpcTargetRetrieveAllSlaveOwners;

	private static int kTargetRpcTargetRetrieveTraits;

	private static int kTargetRpcTargetRetrieveUsedChunks;

	private static int kTargetRpcTargetRetrieveLoadLevelStuff;

	private static int kTargetRpcTargetRetrieveLoadLevelStuff3;

	private static int kTargetRpcTargetRetrieveLoadLevelStuff4;

	private static int kTargetRpcTargetRetrieveLoadLevelStuff5;

	private static int kTargetRpcTargetGotAllQuests;

	private static int kTargetRpcTargetRetrieveQuests;

	private static int kTargetRpcTargetCheckIfOnHomeBaseCharacterSelect;

	private static int kTargetRpcTargetPlayerReady;

	private static int kTargetRpcTargetReadyForObjects;

	private static int kTargetRpcTargetSetNewCharacterEveryLevel;

	private static int kTargetRpcTargetRetrieveSyringes;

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

	protected static void InvokeCmdCmdChangeHealth(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdChangeHealth called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdChangeHealth((int)reader.ReadPackedUInt32(), reader.ReadString(), (int)reader.ReadPackedUInt32(), reader.ReadByte());
		}
	}

	protected static void InvokeCmdCmdChangeHealthNPC(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdChangeHealthNPC called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdChangeHealthNPC(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), reader.ReadString(), (int)reader.ReadPackedUInt32(), reader.ReadByte(), reader.ReadNetworkId(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdChangePlayerHealthBar(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdChangePlayerHealthBar called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdChangePlayerHealthBar(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdChangeHealthMax(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdChangeHealthMax called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdChangeHealthMax((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdDamageObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDamageObject called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDamageObject(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdDamageSimpleObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDamageSimpleObject called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDamageSimpleObject(reader.ReadVector2(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdAddSpecialAbility(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAddSpecialAbility called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAddSpecialAbility(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdAddTrait(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAddTrait called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAddTrait(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdRemoveTrait(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRemoveTrait called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdRemoveTrait(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdRetrieveTraits(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRetrieveTraits called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdRetrieveTraits(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdAddStatusEffect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAddStatusEffect called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAddStatusEffect(reader.ReadString(), reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdAddStatusEffectNPC(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAddStatusEffectNPC called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAddStatusEffectNPC(reader.ReadNetworkId(), reader.ReadString(), reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdRemoveStatusEffect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRemoveStatusEffect called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdRemoveStatusEffect(reader.ReadString(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdBecomeSuperSpecial(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdBecomeSuperSpecial called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdBecomeSuperSpecial();
		}
	}

	protected static void InvokeCmdCmdSetSuperSpecial(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetSuperSpecial called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSetSuperSpecial(reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdEnterBox(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdEnterBox called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdEnterBox();
		}
	}

	protected static void InvokeCmdCmdExitBox(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdExitBox called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdExitBox();
		}
	}

	protected static void InvokeCmdCmdTeleport(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdTeleport called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdTeleport(reader.ReadVector3(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdTeleportEffects(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdTeleportEffects called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdTeleportEffects(reader.ReadVector3());
		}
	}

	protected static void InvokeCmdCmdTeleportReturnEffects(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdTeleportReturnEffects called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdTeleportReturnEffects(reader.ReadVector3());
		}
	}

	protected static void InvokeCmdCmdGib(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdGib called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdGib((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdDisappearEndOfLevel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDisappearEndOfLevel called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDisappearEndOfLevel();
		}
	}

	protected static void InvokeCmdCmdDisappear(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDisappear called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDisappear();
		}
	}

	protected static void InvokeCmdCmdDisappearNoDead(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDisappearNoDead called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDisappearNoDead();
		}
	}

	protected static void InvokeCmdCmdSetupDeath(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetupDeath called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSetupDeath(reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdDieAfterKnockout(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDieAfterKnockout called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDieAfterKnockout();
		}
	}

	protected static void InvokeCmdCmdRespawnAsGhost(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRespawnAsGhost called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdRespawnAsGhost();
		}
	}

	protected static void InvokeCmdCmdReturnFromGhost(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdReturnFromGhost called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdReturnFromGhost((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdReturnFromGhost2(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdReturnFromGhost2 called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdReturnFromGhost2(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdResurrectFromKnockout(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdResurrectFromKnockout called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdResurrectFromKnockout(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdResurrect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdResurrect called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdResurrect(reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdFellInHole(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdFellInHole called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdFellInHole();
		}
	}

	protected static void InvokeCmdCmdRetrieveUsedChunks(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRetrieveUsedChunks called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdRetrieveUsedChunks();
		}
	}

	protected static void InvokeCmdCmdDestroyWall(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDestroyWall called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDestroyWall(Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdSayDialogue(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSayDialogue called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSayDialogue(reader.ReadString(), reader.ReadBoolean(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdSendChatAnnouncement(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSendChatAnnouncement called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSendChatAnnouncement(reader.ReadString(), reader.ReadString(), reader.ReadString(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdSendChatMessage(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSendChatMessage called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSendChatMessage(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdSendChatMessageEmote(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSendChatMessageEmote called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSendChatMessageEmote(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdOwnCheckPosition(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOwnCheckPosition called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdOwnCheckPosition(reader.ReadVector2(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOwnCheck(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOwnCheck called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdOwnCheck(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOwnCheckWall(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOwnCheckWall called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdOwnCheckWall(reader.ReadVector2(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOwnCheckSlaveOwners(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOwnCheckSlaveOwners called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdOwnCheckSlaveOwners(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdFollowerAlert(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdFollowerAlert called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdFollowerAlert(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdSpawnNoise(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSpawnNoise called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpawnNoise(reader.ReadVector2(), reader.ReadSingle(), reader.ReadNetworkId(), reader.ReadString(), reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdSpawnAgent(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSpawnAgent called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpawnAgent(reader.ReadVector2(), reader.ReadNetworkId(), reader.ReadString(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdSpawnAssassins(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSpawnAssassins called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpawnAssassins((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdPlayObjectAnim(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdPlayObjectAnim called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdPlayObjectAnim(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdAgentFlash(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAgentFlash called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAgentFlash();
		}
	}

	protected static void InvokeCmdCmdScreenEffect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdScreenEffect called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdScreenEffect(reader.ReadByte());
		}
	}

	protected static void InvokeCmdCmdRetrieveLoadLevelStuff(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRetrieveLoadLevelStuff called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdRetrieveLoadLevelStuff();
		}
	}

	protected static void InvokeCmdCmdRetrieveLoadLevelStuff3(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRetrieveLoadLevelStuff3 called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdRetrieveLoadLevelStuff3();
		}
	}

	protected static void InvokeCmdCmdRetrieveLoadLevelStuff4(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRetrieveLoadLevelStuff4 called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdRetrieveLoadLevelStuff4();
		}
	}

	protected static void InvokeCmdCmdRetrieveLoadLevelStuff5(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRetrieveLoadLevelStuff5 called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdRetrieveLoadLevelStuff5();
		}
	}

	protected static void InvokeCmdCmdPlayerReady(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdPlayerReady called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdPlayerReady(reader.ReadSingle(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdReadyForObjects(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdReadyForObjects called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdReadyForObjects();
		}
	}

	protected static void InvokeCmdCmdSwitchCameraAtExit(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSwitchCameraAtExit called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSwitchCameraAtExit();
		}
	}

	protected static void InvokeCmdCmdSwitchCameraForNetworkVisibility(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSwitchCameraForNetworkVisibility called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSwitchCameraForNetworkVisibility((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdDemoOver(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDemoOver called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDemoOver();
		}
	}

	protected static void InvokeCmdCmdGetContinues(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdGetContinues called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdGetContinues();
		}
	}

	protected static void InvokeCmdCmdQuitToMainMenu(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdQuitToMainMenu called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdQuitToMainMenu();
		}
	}

	protected static void InvokeCmdCmdExitLevel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdExitLevel called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdExitLevel();
		}
	}

	protected static void InvokeCmdCmdStartWithFollowers(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdStartWithFollowers called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdStartWithFollowers();
		}
	}

	protected static void InvokeCmdCmdStartWithFollowers2(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdStartWithFollowers2 called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdStartWithFollowers2();
		}
	}

	protected static void InvokeCmdCmdRetrieveSyringes(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRetrieveSyringes called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdRetrieveSyringes();
		}
	}

	protected static void InvokeCmdCmdOpenQuestSheet(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOpenQuestSheet called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdOpenQuestSheet();
		}
	}

	protected static void InvokeCmdCmdCloseQuestSheet(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCloseQuestSheet called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdCloseQuestSheet();
		}
	}

	protected static void InvokeCmdCmdSetBool(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetBool called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSetBool(reader.ReadByte(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdSetString(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetString called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSetString(reader.ReadByte(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdDontDisconnectMe(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDontDisconnectMe called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDontDisconnectMe(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdPingServer(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdPingServer called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdPingServer();
		}
	}

	protected static void InvokeCmdCmdSetMayorTurnover(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetMayorTurnover called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSetMayorTurnover(reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcAttackMeleeObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAttackMeleeObject called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAttackMeleeObject(reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcAttackMeleePos(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAttackMeleePos called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAttackMeleePos(reader.ReadVector2(), reader.ReadBoolean(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcAttackProjectileObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAttackProjectileObject called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAttackProjectileObject(reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadString(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcAttackProjectilePos(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAttackProjectilePos called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAttackProjectilePos(reader.ReadVector2(), reader.ReadBoolean(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcStartedFireGhostBlaster(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcStartedFireGhostBlaster called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcStartedFireGhostBlaster();
		}
	}

	protected static void InvokeRpcRpcAttackProjectilePosMore(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAttackProjectilePosMore called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAttackProjectilePosMore(Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBoolean(), reader.ReadBoolean(), Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader));
		}
	}

	protected static void InvokeRpcRpcStopHoldAttack(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcStopHoldAttack called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcStopHoldAttack();
		}
	}

	protected static void InvokeRpcRpcSendHoldAttackAimPoint(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSendHoldAttackAimPoint called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSendHoldAttackAimPoint(reader.ReadVector2());
		}
	}

	protected static void InvokeRpcRpcThrowItemAtObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcThrowItemAtObject called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcThrowItemAtObject(reader.ReadNetworkId());
		}
	}

	protected static void InvokeRpcRpcThrowItemAtPos(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcThrowItemAtPos called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcThrowItemAtPos(reader.ReadVector2());
		}
	}

	protected static void InvokeRpcRpcChangePlayerHealthBar(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcChangePlayerHealthBar called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcChangePlayerHealthBar(reader.ReadSingle());
		}
	}

	protected static void InvokeRpcRpcChangeHealth(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcChangeHealth called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcChangeHealth(reader.ReadSingle());
		}
	}

	protected static void InvokeRpcRpcChangeHealthFromServer(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcChangeHealthFromServer called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcChangeHealthFromServer((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcChangeHealthMax(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcChangeHealthMax called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcChangeHealthMax((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcDamageSimpleObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDamageSimpleObject called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDamageSimpleObject(reader.ReadVector2(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcAddTrait(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAddTrait called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAddTrait(reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcRemoveTrait(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcRemoveTrait called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcRemoveTrait(reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcAddStatusEffect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAddStatusEffect called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAddStatusEffect(reader.ReadString(), reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadNetworkId(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcAddStatusEffectSpecial(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAddStatusEffectSpecial called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAddStatusEffectSpecial(reader.ReadString(), reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadNetworkId(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcRemoveStatusEffect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcRemoveStatusEffect called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcRemoveStatusEffect(reader.ReadString(), reader.ReadBoolean(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeRpcRpcEnterBox(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcEnterBox called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcEnterBox();
		}
	}

	protected static void InvokeRpcRpcExitBox(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcExitBox called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcExitBox();
		}
	}

	protected static void InvokeRpcRpcTeleportEffects(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcTeleportEffects called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcTeleportEffects(reader.ReadVector3());
		}
	}

	protected static void InvokeRpcRpcTeleportReturnEffects(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcTeleportReturnEffects called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcTeleportReturnEffects(reader.ReadVector3());
		}
	}

	protected static void InvokeRpcRpcGib(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcGib called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcGib((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcDisappear(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDisappear called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDisappear();
		}
	}

	protected static void InvokeRpcRpcDisappearNoDead(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDisappearNoDead called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDisappearNoDead();
		}
	}

	protected static void InvokeRpcRpcDisappearWarZoneSpecial(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDisappearWarZoneSpecial called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDisappearWarZoneSpecial();
		}
	}

	protected static void InvokeRpcRpcSetupDeath(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetupDeath called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetupDeath(reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcRespawnAsGhost(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcRespawnAsGhost called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcRespawnAsGhost();
		}
	}

	protected static void InvokeRpcRpcReturnFromGhost(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcReturnFromGhost called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcReturnFromGhost((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcResurrectFromKnockout(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcResurrectFromKnockout called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcResurrectFromKnockout(reader.ReadNetworkId());
		}
	}

	protected static void InvokeRpcRpcResurrect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcResurrect called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcResurrect(reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcFellInHole(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcFellInHole called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcFellInHole();
		}
	}

	protected static void InvokeRpcRpcDestroyWall(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDestroyWall called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDestroyWall(Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeRpcRpcSpillLiquid(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSpillLiquid called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSpillLiquid(reader.ReadVector2(), reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcSpillOoze(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSpillOoze called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSpillOoze(reader.ReadVector2());
		}
	}

	protected static void InvokeRpcRpcAgentSpillOil(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAgentSpillOil called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAgentSpillOil(reader.ReadVector2());
		}
	}

	protected static void InvokeRpcRpcDestroyWindow(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDestroyWindow called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDestroyWindow((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSay(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSay called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSay(reader.ReadString(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcSayDialogue(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSayDialogue called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSayDialogue(reader.ReadString(), reader.ReadBoolean(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeRpcRpcSendChatAnnouncement(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSendChatAnnouncement called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSendChatAnnouncement(reader.ReadString(), reader.ReadString(), reader.ReadString(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSendChatMessage(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSendChatMessage called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSendChatMessage(reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcSendChatMessageEmote(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSendChatMessageEmote called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSendChatMessageEmote(reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcSetRel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetRel called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetRel(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcSetGangMugging(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetGangMugging called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetGangMugging((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSetGangMuggingOff(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetGangMuggingOff called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetGangMuggingOff();
		}
	}

	protected static void InvokeRpcRpcSetCopBotAccosting(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetCopBotAccosting called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetCopBotAccosting();
		}
	}

	protected static void InvokeRpcRpcSetCopBotAccostingOff(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetCopBotAccostingOff called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetCopBotAccostingOff();
		}
	}

	protected static void InvokeRpcRpcPlayObjectAnim(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcPlayObjectAnim called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcPlayObjectAnim(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcAgentFlash(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAgentFlash called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAgentFlash();
		}
	}

	protected static void InvokeRpcRpcScreenEffect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcScreenEffect called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcScreenEffect(reader.ReadByte());
		}
	}

	protected static void InvokeRpcRpcChangeLakeColor(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcChangeLakeColor called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcChangeLakeColor(Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcChangeLakeColor2(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcChangeLakeColor2 called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcChangeLakeColor2(Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBytesAndSize());
		}
	}

	protected static void InvokeRpcRpcPlayerReady(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcPlayerReady called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcPlayerReady();
		}
	}

	protected static void InvokeRpcRpcRealAwake(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcRealAwake called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcRealAwake();
		}
	}

	protected static void InvokeRpcRpcSwitchCameraAtExit(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSwitchCameraAtExit called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSwitchCameraAtExit();
		}
	}

	protected static void InvokeRpcRpcAllDead(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAllDead called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAllDead(reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcSuicide(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSuicide called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSuicide(reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcGiveContinues(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcGiveContinues called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcGiveContinues((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcFadeOut(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcFadeOut called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcFadeOut();
		}
	}

	protected static void InvokeRpcRpcNextLevel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcNextLevel called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcNextLevel();
		}
	}

	protected static void InvokeRpcRpcContinueGame(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcContinueGame called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcContinueGame();
		}
	}

	protected static void InvokeRpcRpcFloorComplete(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcFloorComplete called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcFloorComplete();
		}
	}

	protected static void InvokeRpcRpcRestartGame(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcRestartGame called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcRestartGame((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcQuitToMainMenu(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcQuitToMainMenu called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcQuitToMainMenu();
		}
	}

	protected static void InvokeRpcRpcQuitToMainMenuThisAgent(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcQuitToMainMenuThisAgent called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcQuitToMainMenuThisAgent();
		}
	}

	protected static void InvokeRpcRpcCantPressGameplayButtons(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcCantPressGameplayButtons called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcCantPressGameplayButtons(reader.ReadBoolean(), reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcClearPlayerData(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcClearPlayerData called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcClearPlayerData((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSetBool(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetBool called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetBool(reader.ReadByte(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcSetString(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetString called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetString(reader.ReadByte(), reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcDisconnectNotify(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDisconnectNotify called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDisconnectNotify(reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcDisconnectNotify2(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDisconnectNotify2 called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDisconnectNotify2(reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcSuccessfulReconnect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSuccessfulReconnect called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSuccessfulReconnect(reader.ReadString(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcServerQuit(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcServerQuit called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcServerQuit();
		}
	}

	protected static void InvokeRpcRpcStartEndingCinematic(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcStartEndingCinematic called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcStartEndingCinematic();
		}
	}

	protected static void InvokeRpcRpcStartEndingCinematic2(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcStartEndingCinematic2 called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcStartEndingCinematic2();
		}
	}

	protected static void InvokeRpcRpcDoOnStartHost(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDoOnStartHost called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDoOnStartHost();
		}
	}

	protected static void InvokeRpcRpcDoOnStartClient(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDoOnStartClient called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDoOnStartClient(reader.ReadVector3());
		}
	}

	protected static void InvokeRpcTargetRetrieveTraits(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("TargetRPC TargetRetrieveTraits called on server.");
		}
		else
		{
			((ObjectMult)obj).TargetRetrieveTraits(ClientScene.readyConnection, reader.ReadNetworkId(), Unity.GeneratedNetworkCode._ReadArrayString_None(reader));
		}
	}

	protected static void InvokeRpcTargetRetrieveUsedChunks(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("TargetRPC TargetRetrieveUsedChunks called on server.");
		}
		else
		{
			((ObjectMult)obj).TargetRetrieveUsedChunks(ClientScene.readyConnection, Unity.GeneratedNetworkCode._ReadArrayInt16_None(reader));
		}
	}

	protected static void InvokeRpcTargetRetrieveLoadLevelStuff3(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("TargetRPC TargetRetrieveLoadLevelStuff3 called on server.");
		}
		else
		{
			((ObjectMult)obj).TargetRetrieveLoadLevelStuff3(ClientScene.readyConnection, (int)reader.ReadPackedUInt32(), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBytesAndSize());
		}
	}

	protected static void InvokeRpcTargetRetrieveLoadLevelStuff4(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("TargetRPC TargetRetrieveLoadLevelStuff4 called on server.");
		}
		else
		{
			((ObjectMult)obj).TargetRetrieveLoadLevelStuff4(ClientScene.readyConnection, Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader));
		}
	}

	protected static void InvokeRpcTargetRetrieveLoadLevelStuff5(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("TargetRPC TargetRetrieveLoadLevelStuff5 called on server.");
		}
		else
		{
			((ObjectMult)obj).TargetRetrieveLoadLevelStuff5(ClientScene.readyConnection, Unity.GeneratedNetworkCode._ReadArrayString_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader), Unity.GeneratedNetworkCode._ReadArrayString_None(reader), reader.ReadString(), reader.ReadBoolean(), reader.ReadSingle());
		}
	}

	protected static void InvokeRpcTargetPlayerReady(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("TargetRPC TargetPlayerReady called on server.");
		}
		else
		{
			((ObjectMult)obj).TargetPlayerReady(ClientScene.readyConnection);
		}
	}

	protected static void InvokeRpcTargetReadyForObjects(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("TargetRPC TargetReadyForObjects called on server.");
		}
		else
		{
			((ObjectMult)obj).TargetReadyForObjects(ClientScene.readyConnection);
		}
	}

	protected static void InvokeRpcTargetSetNewCharacterEveryLevel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("TargetRPC TargetSetNewCharacterEveryLevel called on server.");
		}
		else
		{
			((ObjectMult)obj).TargetSetNewCharacterEveryLevel(ClientScene.readyConnection, reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString());
		}
	}

	protected static void InvokeRpcTargetRetrieveSyringes(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("TargetRPC TargetRetrieveSyringes called on server.");
		}
		else
		{
			((ObjectMult)obj).TargetRetrieveSyringes(ClientScene.readyConnection, Unity.GeneratedNetworkCode._ReadArrayString_None(reader), Unity.GeneratedNetworkCode._ReadArrayString_None(reader));
		}
	}
}
