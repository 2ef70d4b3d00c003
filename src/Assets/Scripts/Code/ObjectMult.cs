/*
 * Routes networked calls for ObjectMult between the server and its clients. Static int slots are
 * declared for each command, RPC and targeted RPC name, wrapper properties sit in front of the
 * synchronized fields, and static Invoke handlers turn an incoming NetworkReader payload into a
 * call on the ObjectMult the message is addressed to. A command handler runs only while
 * NetworkServer.active is true, and an RPC or target handler only while NetworkClient.active is
 * true; otherwise the handler logs an error and drops the payload unread. Each handler reads its
 * arguments strictly left to right, so the reads must mirror the exact order and types the sender
 * wrote.
 */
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
	/// <summary>
	/// Static int slots named kCmd plus the command name, one for each server-bound command. Each
	/// name pairs by suffix with an InvokeCmd handler below, for example
	/// kCmdCmdProvideWalkingToServer with InvokeCmdCmdProvideWalkingToServer.
	/// </summary>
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

	/// <summary>
	/// Each stat has two command slots, a plain one and a Backup one. Their handlers below both
	/// decode a single packed int, so the two differ only in which method they reach.
	/// </summary>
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

	/// <summary>
	/// From here the slots are named kRpc plus the RPC name, for calls the server sends to clients.
	/// The handlers that decode them are the InvokeRpcRpc methods further down.
	/// </summary>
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

	/// <summary>
	/// The kTargetRpc slots name RPCs sent to a single client connection. Their handlers,
	/// InvokeRpcTarget..., pass ClientScene.readyConnection where the method expects a connection,
	/// because no connection is read from the payload.
	/// </summary>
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

	/// <summary>
	/// Wraps startingPosition. Reads return the field directly, and writes go through SetSyncVar
	/// with dirty bit 32 (1 &lt;&lt; 5). SetSyncVar compares the new Vector2 with the stored one
	/// and stores it and raises the bit only if the two differ, so writing the same position twice
	/// sends nothing extra.
	/// </summary>
	public Vector2 NetworkstartingPosition
	{
		get
		{
			return startingPosition;
		}
		// [param: In] is an interop marshalling hint on the setter's value parameter and has no
		// effect on this managed assignment.
		[param: In]
		set
		{
			SetSyncVar(value, ref startingPosition, 32u);
		}
	}

	/// <summary>
	/// Wraps intsPack2 under bit 64 (1 &lt;&lt; 6), one bit above startingPosition. Each wrapper
	/// here owns a distinct single bit, so several changes in one frame merge into one mask: if the
	/// position and this pack both change, the mask is 32 | 64 = 96.
	/// </summary>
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

	/// <summary>
	/// Wraps intsPack3 under bit 128 (1 &lt;&lt; 7). The field is one ulong, so the whole 64-bit
	/// value is compared and resent as a unit, and a change to any part of it dirties the entire
	/// field.
	/// </summary>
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

	/// <summary>
	/// Wraps intsPack4 under bit 256 (1 &lt;&lt; 8). It follows the same compare-then-store rule as
	/// the other ulong packs.
	/// </summary>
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

	/// <summary>
	/// Wraps intsPack6 under bit 512 (1 &lt;&lt; 9), the next bit after intsPack4. The bits here
	/// rise in declaration order and do not follow the digit in the field name.
	/// </summary>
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

	/// <summary>
	/// Wraps boolsPack, a uint, under bit 1024 (1 &lt;&lt; 10). As with the ulong packs, any change
	/// to its value dirties the whole field at once rather than a single flag within it.
	/// </summary>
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

	/// <summary>
	/// Wraps equippedWeapon under bit 2048 (1 &lt;&lt; 11). SetSyncVar compares strings with
	/// Equals, so assigning an equal string built elsewhere does not dirty the field. Assigning
	/// null over a non-null value does count as a change.
	/// </summary>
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

	/// <summary>
	/// Wraps employerID under bit 4096 (1 &lt;&lt; 12). NetworkInstanceId is a struct, and
	/// SetSyncVar's Equals check compares its value, so setting the same id again is a no-op.
	/// </summary>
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

	/// <summary>
	/// Wraps followingID under bit 8192 (1 &lt;&lt; 13). The three id wrappers each hold their own
	/// bit, so changing followingID alone resends neither employerID nor opponentID.
	/// </summary>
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

	/// <summary>
	/// Wraps opponentID under bit 16384 (1 &lt;&lt; 14), the last of the three id wrappers.
	/// </summary>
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

	/// <summary>
	/// Wraps randomSeedLetter under bit 32768 (1 &lt;&lt; 15). This field and randomSeedNum below
	/// have separate bits, so either one can change without the other being resent.
	/// </summary>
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

	/// <summary>
	/// Wraps randomSeedNum under bit 65536 (1 &lt;&lt; 16). For example, changing it from 3 to 4
	/// raises 65536, and setting 4 again raises nothing because the stored value already equals it.
	/// </summary>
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

	/// <summary>
	/// Wraps serverVersion under bit 131072 (1 &lt;&lt; 17). Like the other string wrappers, it
	/// only dirties on a value change as judged by Equals.
	/// </summary>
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

	/// <summary>
	/// Wraps multPos under bit 262144 (1 &lt;&lt; 18). Vector2.Equals compares each component
	/// exactly, so even the smallest float difference dirties the field. This differs from the
	/// approximate == operator on Vector2.
	/// </summary>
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

	/// <summary>
	/// Wraps gameCode under bit 524288 (1 &lt;&lt; 19).
	/// </summary>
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

	/// <summary>
	/// Wraps bigQuestTarget1 under bit 1048576 (1 &lt;&lt; 20). Its twin bigQuestTarget2 has the
	/// next bit, so each target can change independently.
	/// </summary>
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

	/// <summary>
	/// Wraps bigQuestTarget2 under bit 2097152 (1 &lt;&lt; 21).
	/// </summary>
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

	/// <summary>
	/// Wraps originalName under bit 4194304 (1 &lt;&lt; 22).
	/// </summary>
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

	/// <summary>
	/// Wraps playerUniqueID under bit 8388608 (1 &lt;&lt; 23). It is a string and is separate from
	/// the int playerUniqueNum below, which has its own bit.
	/// </summary>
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

	/// <summary>
	/// Wraps agentName under bit 16777216 (1 &lt;&lt; 24).
	/// </summary>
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

	/// <summary>
	/// Wraps assignedObjectRealID under bit 33554432 (1 &lt;&lt; 25). It uses the same value
	/// comparison on NetworkInstanceId as the other id wrappers.
	/// </summary>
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

	/// <summary>
	/// Wraps currentHealth under bit 67108864 (1 &lt;&lt; 26). For example, if health and agentName
	/// change in the same frame, the combined mask is 67108864 + 16777216 = 83886080. Writing the
	/// current health back unchanged raises neither bit.
	/// </summary>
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

	/// <summary>
	/// Wraps bodyType under bit 134217728 (1 &lt;&lt; 27).
	/// </summary>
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

	/// <summary>
	/// Wraps realName under bit 268435456 (1 &lt;&lt; 28), which is distinct from the bits held by
	/// originalName and agentName.
	/// </summary>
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

	/// <summary>
	/// Wraps playerUniqueNum under bit 536870912 (1 &lt;&lt; 29).
	/// </summary>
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

	/// <summary>
	/// Wraps bigQuestObjectCount under bit 1073741824 (1 &lt;&lt; 30), the highest bit any of these
	/// setters uses. The top bit of the uint mask, 1 &lt;&lt; 31, is not used by these setters.
	/// </summary>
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

	/// <summary>
	/// Server-side entry for CmdProvideWalkingToServer. It casts the target behaviour to ObjectMult
	/// and passes it the one boolean read from the payload. If a message ever reached a behaviour
	/// of another type, the cast would throw InvalidCastException.
	/// </summary>
	protected static void InvokeCmdCmdProvideWalkingToServer(NetworkBehaviour obj, NetworkReader reader)
	{
		// On a plain client NetworkServer.active is false, so the command is refused and logged.
		// On a host, server and client are both active and the call goes through.
		if (!NetworkServer.active)
		{
			// The reader is not touched on this path, so the payload is discarded along with the
			// logged message.
			Debug.LogError("Command CmdProvideWalkingToServer called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdProvideWalkingToServer(reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Reads one packed unsigned 32-bit value and casts it to int with no range check. The cast is
	/// unchecked, so a negative int that the sender wrote as its unsigned bit pattern comes back
	/// intact: -1 arrives as 4294967295 and casts back to -1.
	/// </summary>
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

	/// <summary>
	/// Decodes the same way as the rotation command, one packed value reinterpreted as int. Small
	/// non-negative values up to 240 fit in a single byte on the wire, while negative ones take the
	/// full-width form.
	/// </summary>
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

	/// <summary>
	/// Reads a NetworkInstanceId followed by two booleans. C# evaluates call arguments left to
	/// right, so the reads happen in parameter order. Swapping two reads here would hand the method
	/// the wrong values without any error.
	/// </summary>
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

	/// <summary>
	/// Reads two object ids and then one boolean. The non-NPC CmdAttackMeleeObject reads one id and
	/// two booleans, so senders of the two commands must not be confused.
	/// </summary>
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

	/// <summary>
	/// Position form of the melee command. A Vector2, read as two floats, takes the place of the
	/// object id, followed by the same pair of booleans as CmdAttackMeleeObject.
	/// </summary>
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

	/// <summary>
	/// Reads an id, a Vector2 and one boolean. This mirrors CmdNPCAttackMeleeObject with its second
	/// id replaced by a position.
	/// </summary>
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

	/// <summary>
	/// Reads five arguments in order: id, boolean, boolean, packed int, string. The string carries
	/// its own length, so its slot only has to match the sender's; it does not need to come last
	/// for the reads after it to line up.
	/// </summary>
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

	/// <summary>
	/// Uses the same five-slot layout as CmdAttackProjectileObject, with a Vector2 in the first
	/// slot instead of an id.
	/// </summary>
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

	/// <summary>
	/// Reads a Vector2 array, two booleans and an int array through Unity.GeneratedNetworkCode
	/// helpers. Each helper consumes its whole array from the same reader before the next read
	/// starts. RpcAttackProjectilePosMore decodes the identical sequence.
	/// </summary>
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

	/// <summary>
	/// Takes no arguments. Routing to this instance is already done by the time the handler runs,
	/// so the reader is left untouched.
	/// </summary>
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

	/// <summary>
	/// Reads a single Vector2, the same payload as RpcSendHoldAttackAimPoint.
	/// </summary>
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

	/// <summary>
	/// Reads five values: string, Vector2, packed int, boolean, and a four-byte float from
	/// ReadSingle.
	/// </summary>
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

	/// <summary>
	/// Reads id, Vector2, packed int, Vector2. CmdMeleeHitMelee, CmdMeleeHitItem and
	/// CmdAgentTouchAgent2 decode the same four-value shape, so a sender for any of them writes the
	/// same sequence.
	/// </summary>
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

	/// <summary>
	/// Reads a single object id and nothing else, unlike the other melee-hit commands, which also
	/// carry positions and an int.
	/// </summary>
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

	/// <summary>
	/// Reads only a Vector2; no object id is sent for this hit.
	/// </summary>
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

	/// <summary>
	/// Reads an id then a string, the same layout as RpcMeleeHitAftermath on the client side.
	/// </summary>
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

	/// <summary>
	/// Reads five values: id, packed int, Vector2, packed int, Vector2.
	/// </summary>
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

	/// <summary>
	/// Reads six values: id, two packed ints, Vector2, packed int, Vector2. It is the
	/// CmdBulletHitAgent layout with an extra int inserted right after the first one.
	/// </summary>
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

	/// <summary>
	/// Reads an id then a packed int. CmdBulletHitItem, CmdBulletHitFire and CmdBulletHitWall share
	/// this two-value layout.
	/// </summary>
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

	/// <summary>
	/// Reads a single id. The numbered variants below add position and int data after it.
	/// </summary>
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

	/// <summary>
	/// Uses the CmdAgentTouchAgent2 layout with a trailing float from ReadSingle.
	/// </summary>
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

	/// <summary>
	/// The object is identified by a Vector2 position rather than an id, which is also how the
	/// other "Simple" object commands below address their target.
	/// </summary>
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

	/// <summary>
	/// Takes no payload. CmdAgentJumpBattle below reads one id instead.
	/// </summary>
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

	/// <summary>
	/// Reads an id, a Quaternion (four floats, the only quaternion among these handlers) and a
	/// packed int.
	/// </summary>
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

	/// <summary>
	/// Reads one id. CmdInteractFar and CmdStopInteract decode the same single id.
	/// </summary>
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

	/// <summary>
	/// Simple-object form of interact, addressed by Vector2 position. CmdStopInteractSimpleObject
	/// reads the same.
	/// </summary>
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

	/// <summary>
	/// Takes no arguments, and neither does CmdBecomeNotHidden below.
	/// </summary>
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

	/// <summary>
	/// Reads two ids in a row. Their order is the only thing that tells them apart.
	/// </summary>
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

	/// <summary>
	/// Reads an id then a string. The ExtraString, ExtraFloat and ExtraObjectID variants below keep
	/// these two leading values and append one more of their named type.
	/// </summary>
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

	/// <summary>
	/// Reads a string then an id, the reverse of the id-first order used by the ObjectAction
	/// commands. RpcSpecialAbility reads the same string-then-id order.
	/// </summary>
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

	/// <summary>
	/// Reads an id and a boolean.
	/// </summary>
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

	/// <summary>
	/// Reads a packed int, a string, a packed int and then a single byte. The byte read limits that
	/// last argument to 0–255.
	/// </summary>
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

	/// <summary>
	/// Reads seven values: id, int, string, int, byte, id, string. This is the CmdChangeHealth
	/// layout with a leading id in front and another id and string after it.
	/// </summary>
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

	/// <summary>
	/// Reads one float. RpcChangePlayerHealthBar decodes the same single float.
	/// </summary>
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

	/// <summary>
	/// Reads an id and a packed int.
	/// </summary>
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

	/// <summary>
	/// Reads a Vector2 and a packed int, the same as RpcDamageSimpleObject.
	/// </summary>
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

	/// <summary>
	/// Reads a single string. CmdAddTrait and CmdRemoveTrait below read one string too.
	/// </summary>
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

	/// <summary>
	/// Reads an id. The reply handler TargetRetrieveTraits decodes an id followed by a string
	/// array.
	/// </summary>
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

	/// <summary>
	/// Reads string, id, bool, bool, packed int. The client-bound RpcAddStatusEffect has a second
	/// id between the two booleans, so the two directions do not share a wire layout.
	/// </summary>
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

	/// <summary>
	/// NPC variant that puts a leading id in front of the CmdAddStatusEffect layout, giving six
	/// values.
	/// </summary>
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

	/// <summary>
	/// Reads a string and a boolean. RpcRemoveStatusEffect reads those two plus a trailing id.
	/// </summary>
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

	/// <summary>
	/// Reads a Vector3 (three floats) and a boolean. The teleport effect commands below read the
	/// Vector3 alone.
	/// </summary>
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

	/// <summary>
	/// Reads one packed int, like RpcGib.
	/// </summary>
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

	/// <summary>
	/// Reads three booleans. RpcSetupDeath reads four, so the argument lists on the two sides
	/// differ by one flag.
	/// </summary>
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

	/// <summary>
	/// Reads an id and a packed int. CmdReturnFromGhost above reads only the int.
	/// </summary>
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

	/// <summary>
	/// Reads bool, packed int, bool. RpcResurrect decodes the same three.
	/// </summary>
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

	/// <summary>
	/// Reads two Vector2 arrays, two booleans and an id. RpcDestroyWall decodes the identical
	/// sequence.
	/// </summary>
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

	/// <summary>
	/// Reads string, boolean, id, the same layout as RpcSayDialogue.
	/// </summary>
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

	/// <summary>
	/// Reads three strings followed by a packed int. RpcSendChatAnnouncement has the same shape,
	/// and all three strings are distinguished only by position.
	/// </summary>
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

	/// <summary>
	/// Reads a Vector2 and a packed int.
	/// </summary>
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

	/// <summary>
	/// Reads an id and then three packed ints. CmdOwnCheckWall below uses a Vector2 in place of the
	/// id with the same three ints.
	/// </summary>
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

	/// <summary>
	/// Reads seven values: Vector2, float, id, string, id, bool, id. Three ids are interleaved with
	/// other types, so each one must be read in exactly this slot.
	/// </summary>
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

	/// <summary>
	/// Reads a Vector2, an id and two strings.
	/// </summary>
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

	/// <summary>
	/// Reads a single byte, so the value is limited to 0–255. RpcScreenEffect reads the same.
	/// </summary>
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

	/// <summary>
	/// The four RetrieveLoadLevelStuff commands carry no data. The TargetRetrieveLoadLevelStuff
	/// handlers with matching suffixes are the ones that decode large payloads.
	/// </summary>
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

	/// <summary>
	/// Reads a float and a boolean. The RpcPlayerReady and TargetPlayerReady handlers take no
	/// payload.
	/// </summary>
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

	/// <summary>
	/// Reads one packed int.
	/// </summary>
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

	/// <summary>
	/// Reads a byte and then a boolean. CmdSetString reads the same byte followed by a string, and
	/// RpcSetBool and RpcSetString mirror both layouts.
	/// </summary>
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

	/// <summary>
	/// Reads one string.
	/// </summary>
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

	/// <summary>
	/// Reads one string and runs on the server only, like every command handler above.
	/// </summary>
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

	/// <summary>
	/// Client-side entry. It runs while NetworkClient.active is true, which holds on remote clients
	/// and on a host. A server with no local client logs and drops the call.
	/// </summary>
	protected static void InvokeRpcRpcAttackMeleeObject(NetworkBehaviour obj, NetworkReader reader)
	{
		// The only way to reach this branch is with no active client, which is why the logged text
		// names the server side.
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

	/// <summary>
	/// Reads six values: id, bool, bool, packed int, string, packed int. That is one more trailing
	/// int than CmdAttackProjectileObject reads.
	/// </summary>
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

	/// <summary>
	/// Same five-value layout as CmdAttackProjectilePos.
	/// </summary>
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

	/// <summary>
	/// Takes no payload.
	/// </summary>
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

	/// <summary>
	/// Reads a single id. RpcThrowItemAtPos below is a separate RPC that reads a Vector2 instead.
	/// </summary>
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

	/// <summary>
	/// Reads one float.
	/// </summary>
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

	/// <summary>
	/// Reads a single float, unlike the four-value CmdChangeHealth. RpcChangeHealthFromServer below
	/// takes a packed int instead.
	/// </summary>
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

	/// <summary>
	/// Reads a Vector2 and a packed int, the same as the command form.
	/// </summary>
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

	/// <summary>
	/// Reads six values: string, id, bool, id, bool, packed int.
	/// </summary>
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

	/// <summary>
	/// Uses the RpcAddStatusEffect layout without its final int, so five values.
	/// </summary>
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

	/// <summary>
	/// Reads string, bool, id, which is one id more than CmdRemoveStatusEffect.
	/// </summary>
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

	/// <summary>
	/// Reads four booleans, all of the same type, so only their order distinguishes them.
	/// </summary>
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

	/// <summary>
	/// Reads one packed int. The command form has a two-value sibling, CmdReturnFromGhost2, with no
	/// RPC counterpart decoded here.
	/// </summary>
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

	/// <summary>
	/// Reads one id.
	/// </summary>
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

	/// <summary>
	/// Reads a Vector2 and a string. RpcSpillOoze and RpcAgentSpillOil below read only the Vector2.
	/// </summary>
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

	/// <summary>
	/// Reads two packed ints in a row.
	/// </summary>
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

	/// <summary>
	/// Reads a string and a boolean. RpcSayDialogue below adds a trailing id.
	/// </summary>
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

	/// <summary>
	/// Reads an id, a packed int and a boolean.
	/// </summary>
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

	/// <summary>
	/// Reads one packed int. The Off variant below, and both CopBotAccosting RPCs, carry nothing.
	/// </summary>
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

	/// <summary>
	/// Reads one byte, limited to 0–255.
	/// </summary>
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

	/// <summary>
	/// Reads a Vector2 array then a string. RpcChangeLakeColor2 replaces the string with a byte
	/// array read by ReadBytesAndSize, which reads a length and then that many bytes.
	/// </summary>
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

	/// <summary>
	/// Reads one boolean, as does RpcSuicide below.
	/// </summary>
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

	/// <summary>
	/// Reads one packed int.
	/// </summary>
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

	/// <summary>
	/// Reads one packed int. RpcQuitToMainMenu and its ThisAgent variant take nothing.
	/// </summary>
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

	/// <summary>
	/// Reads a boolean and a string.
	/// </summary>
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

	/// <summary>
	/// Reads one packed int.
	/// </summary>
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

	/// <summary>
	/// Reads a byte then a boolean, matching CmdSetBool.
	/// </summary>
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

	/// <summary>
	/// Reads a string and a packed int. The two DisconnectNotify RPCs above read one string each.
	/// </summary>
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

	/// <summary>
	/// Reads a Vector3. RpcDoOnStartHost above has no payload.
	/// </summary>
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

	/// <summary>
	/// TargetRpc entry. The message was addressed to one connection, so the connection is not in
	/// the payload, and ClientScene.readyConnection, the local client's connection to the server,
	/// is passed in its place. After that it reads an id and a string array.
	/// </summary>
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

	/// <summary>
	/// Reads one array of 16-bit integers (Int16), the only short array among these handlers.
	/// </summary>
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

	/// <summary>
	/// Reads a packed int, four Vector2 arrays and a byte array. These are exactly the first six
	/// values of TargetRetrieveLoadLevelStuff, in the same order.
	/// </summary>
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

	/// <summary>
	/// Reads six Vector2 arrays, matching values seven through twelve of
	/// TargetRetrieveLoadLevelStuff.
	/// </summary>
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

	/// <summary>
	/// Reads a string array, two Vector2 arrays, an int array, a string array, a string, a bool and
	/// a float. These are the last eight values of TargetRetrieveLoadLevelStuff, so the three split
	/// handlers read 6 + 6 + 8 = 20 values, matching the full handler's 20 in the same order.
	/// </summary>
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

	/// <summary>
	/// The only argument is the locally supplied connection; nothing is read from the payload.
	/// </summary>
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

	/// <summary>
	/// Reads four strings in a row after the connection, so only their order tells them apart.
	/// </summary>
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

	/// <summary>
	/// Reads two string arrays.
	/// </summary>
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

	/// <summary>
	/// Command handler again, gated on NetworkServer.active. It reads a packed int and a string.
	/// </summary>
	protected static void InvokeCmdCmdClientUseItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdClientUseItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdClientUseItem((int)reader.ReadPackedUInt32(), reader.ReadString());
		}
	}

	/// <summary>
	/// Reads one packed int.
	/// </summary>
	protected static void InvokeCmdCmdGiveFollowersHealth(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdGiveFollowersHealth called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdGiveFollowersHealth((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads an id and a Vector2.
	/// </summary>
	protected static void InvokeCmdCmdAgentGoHere(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAgentGoHere called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAgentGoHere(reader.ReadNetworkId(), reader.ReadVector2());
		}
	}

	/// <summary>
	/// Reads two ids.
	/// </summary>
	protected static void InvokeCmdCmdAgentAttack(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAgentAttack called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAgentAttack(reader.ReadNetworkId(), reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads an id and a string. CmdTakeItemFromAgent and RpcTakeItemFromChest share this layout.
	/// </summary>
	protected static void InvokeCmdCmdTakeItemFromChest(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdTakeItemFromChest called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdTakeItemFromChest(reader.ReadNetworkId(), reader.ReadString());
		}
	}

	/// <summary>
	/// Reads id, string, bool, the same as RpcTakeItemFromShop.
	/// </summary>
	protected static void InvokeCmdCmdTakeItemFromShop(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdTakeItemFromShop called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdTakeItemFromShop(reader.ReadNetworkId(), reader.ReadString(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdTakeItemFromAgent(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdTakeItemFromAgent called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdTakeItemFromAgent(reader.ReadNetworkId(), reader.ReadString());
		}
	}

	/// <summary>
	/// Reads a Vector3 and a string, mirrored by RpcSpawnExplosion.
	/// </summary>
	protected static void InvokeCmdCmdSpawnExplosion(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSpawnExplosion called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpawnExplosion(reader.ReadVector3(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdExplosionHitObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdExplosionHitObject called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdExplosionHitObject(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads id, packed int, Vector3, packed int, Vector3. This is CmdExplosionHitObject's two
	/// values with a Vector3, int, Vector3 tail added.
	/// </summary>
	protected static void InvokeCmdCmdExplosionHitObject2(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdExplosionHitObject2 called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdExplosionHitObject2(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), reader.ReadVector3(), (int)reader.ReadPackedUInt32(), reader.ReadVector3());
		}
	}

	/// <summary>
	/// Reads one id. CmdDestroyFire below does the same.
	/// </summary>
	protected static void InvokeCmdCmdFireAddTimesDamaged(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdFireAddTimesDamaged called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdFireAddTimesDamaged(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdDestroyFire(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDestroyFire called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDestroyFire(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads a Vector3 and an id. CmdSpawnFireSimple below reads the Vector3 alone.
	/// </summary>
	protected static void InvokeCmdCmdSpawnFire(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSpawnFire called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpawnFire(reader.ReadVector3(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdSpawnFireSimple(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSpawnFireSimple called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpawnFireSimple(reader.ReadVector3());
		}
	}

	/// <summary>
	/// Reads a Vector3 and a string array.
	/// </summary>
	protected static void InvokeCmdCmdSpawnGas(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSpawnGas called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpawnGas(reader.ReadVector3(), Unity.GeneratedNetworkCode._ReadArrayString_None(reader));
		}
	}

	protected static void InvokeCmdCmdDestroyItemFromClient(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDestroyItemFromClient called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDestroyItemFromClient(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads a string array followed by an int array. Nothing in this handler ties the two lengths
	/// together.
	/// </summary>
	protected static void InvokeCmdCmdAddItemsPlayerStart(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAddItemsPlayerStart called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAddItemsPlayerStart(Unity.GeneratedNetworkCode._ReadArrayString_None(reader), Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader));
		}
	}

	protected static void InvokeCmdCmdAddTraitsPlayerStart(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAddTraitsPlayerStart called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAddTraitsPlayerStart(Unity.GeneratedNetworkCode._ReadArrayString_None(reader));
		}
	}

	/// <summary>
	/// Reads a string and two packed ints. RpcAddItem reads three ints after the string.
	/// </summary>
	protected static void InvokeCmdCmdAddItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAddItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAddItem(reader.ReadString(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdGiveItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdGiveItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdGiveItem(reader.ReadString(), reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads string, packed int, id, the same as RpcTakeItemFromPlayer.
	/// </summary>
	protected static void InvokeCmdCmdTakeItemFromPlayer(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdTakeItemFromPlayer called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdTakeItemFromPlayer(reader.ReadString(), (int)reader.ReadPackedUInt32(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdTakeItemFromPlayerFail(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdTakeItemFromPlayerFail called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdTakeItemFromPlayerFail(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads a string, a boolean and a Vector2.
	/// </summary>
	protected static void InvokeCmdCmdDropItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDropItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDropItem(reader.ReadString(), reader.ReadBoolean(), reader.ReadVector2());
		}
	}

	protected static void InvokeCmdCmdSpillItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSpillItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpillItem(reader.ReadString());
		}
	}

	/// <summary>
	/// Reads one string array. CmdSpillItem above reads a single string.
	/// </summary>
	protected static void InvokeCmdCmdSpillMultipleItems(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSpillMultipleItems called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpillMultipleItems(Unity.GeneratedNetworkCode._ReadArrayString_None(reader));
		}
	}

	/// <summary>
	/// Reads one packed int. CmdDestroyInvItemByName below reads a string instead.
	/// </summary>
	protected static void InvokeCmdCmdDestroyInvItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDestroyInvItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDestroyInvItem((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdDestroyInvItemByName(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDestroyInvItemByName called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDestroyInvItemByName(reader.ReadString());
		}
	}

	/// <summary>
	/// Reads an id and a packed int.
	/// </summary>
	protected static void InvokeCmdCmdDepleteMelee(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDepleteMelee called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDepleteMelee(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads a string and a boolean. The WithContent variant below puts a second string before the
	/// boolean.
	/// </summary>
	protected static void InvokeCmdCmdEquipItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdEquipItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdEquipItem(reader.ReadString(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdEquipItemWithContent(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdEquipItemWithContent called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdEquipItemWithContent(reader.ReadString(), reader.ReadString(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdEquipTossItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdEquipTossItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdEquipTossItem(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdUnequipArmor(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdUnequipArmor called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdUnequipArmor();
		}
	}

	protected static void InvokeCmdCmdUnequipArmorHead(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdUnequipArmorHead called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdUnequipArmorHead();
		}
	}

	protected static void InvokeCmdCmdHideGun(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdHideGun called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdHideGun();
		}
	}

	/// <summary>
	/// Each stat command and its Backup twin read one packed int. Negative values survive the round
	/// trip through the unchecked cast to int.
	/// </summary>
	protected static void InvokeCmdCmdSetStrength(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetStrength called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSetStrength((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdSetStrengthBackup(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetStrengthBackup called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSetStrengthBackup((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdSetAccuracy(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetAccuracy called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSetAccuracy((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdSetAccuracyBackup(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetAccuracyBackup called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSetAccuracyBackup((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdSetEndurance(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetEndurance called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSetEndurance((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdSetEnduranceBackup(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetEnduranceBackup called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSetEnduranceBackup((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdSetSpeed(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetSpeed called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSetSpeed((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdSetSpeedBackup(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetSpeedBackup called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSetSpeedBackup((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads one packed int, as does CmdCompleteQuest.
	/// </summary>
	protected static void InvokeCmdCmdAcceptQuest(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAcceptQuest called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAcceptQuest((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdCompleteQuest(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCompleteQuest called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdCompleteQuest((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads one string.
	/// </summary>
	protected static void InvokeCmdCmdAddBigQuestPoints(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAddBigQuestPoints called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAddBigQuestPoints(reader.ReadString());
		}
	}

	/// <summary>
	/// Takes no payload, and neither does CmdFinishLevelRealMult.
	/// </summary>
	protected static void InvokeCmdCmdFinishLevel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdFinishLevel called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdFinishLevel();
		}
	}

	protected static void InvokeCmdCmdFinishLevelRealMult(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdFinishLevelRealMult called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdFinishLevelRealMult();
		}
	}

	protected static void InvokeCmdCmdLoadSavedClient(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdLoadSavedClient called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdLoadSavedClient();
		}
	}

	/// <summary>
	/// The four character-selection commands each read a single string; they differ only in the
	/// method they call.
	/// </summary>
	protected static void InvokeCmdCmdCharacterSelected(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCharacterSelected called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdCharacterSelected(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdCharacterSelectedCustom(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCharacterSelectedCustom called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdCharacterSelectedCustom(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdCharacterSelectedInitial(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCharacterSelectedInitial called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdCharacterSelectedInitial(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdCharacterSelectedInitialCustom(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCharacterSelectedInitialCustom called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdCharacterSelectedInitialCustom(reader.ReadString());
		}
	}

	/// <summary>
	/// Reads one string. The Hide command below reads nothing.
	/// </summary>
	protected static void InvokeCmdCmdForceShowCharacterSelect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdForceShowCharacterSelect called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdForceShowCharacterSelect(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdForceHideCharacterSelect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdForceHideCharacterSelect called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdForceHideCharacterSelect();
		}
	}

	protected static void InvokeCmdCmdCheckIfOnHomeBaseCharacterSelect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCheckIfOnHomeBaseCharacterSelect called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdCheckIfOnHomeBaseCharacterSelect();
		}
	}

	/// <summary>
	/// Takes no payload. RpcFinalCheckBeforSceneChange and RpcCancelFinalCheckBeforeSceneChange
	/// also carry none.
	/// </summary>
	protected static void InvokeCmdCmdFinalCheckBeforSceneChange(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdFinalCheckBeforSceneChange called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdFinalCheckBeforSceneChange();
		}
	}

	/// <summary>
	/// RPC handler again, gated on NetworkClient.active. It reads one id.
	/// </summary>
	protected static void InvokeRpcRpcMeleeHitObjectFake(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcMeleeHitObjectFake called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcMeleeHitObjectFake(reader.ReadNetworkId());
		}
	}

	protected static void InvokeRpcRpcMeleeHitAftermath(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcMeleeHitAftermath called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcMeleeHitAftermath(reader.ReadNetworkId(), reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcDestroyObjectSimple(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDestroyObjectSimple called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDestroyObjectSimple(reader.ReadVector2());
		}
	}

	/// <summary>
	/// Reads a Vector3 rather than the Vector2 used by RpcDestroyObjectSimple above.
	/// </summary>
	protected static void InvokeRpcRpcStopBushShaking(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcStopBushShaking called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcStopBushShaking(reader.ReadVector3());
		}
	}

	protected static void InvokeRpcRpcAgentJump(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAgentJump called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAgentJump();
		}
	}

	/// <summary>
	/// Reads a packed int and a boolean.
	/// </summary>
	protected static void InvokeRpcRpcTurnOffLights(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcTurnOffLights called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcTurnOffLights((int)reader.ReadPackedUInt32(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Reads one id. RpcStopInteract, RpcInteractFail and RpcInteractFar also take a single id.
	/// </summary>
	protected static void InvokeRpcRpcInteractSuccess(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcInteractSuccess called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcInteractSuccess(reader.ReadNetworkId());
		}
	}

	protected static void InvokeRpcRpcStopInteract(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcStopInteract called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcStopInteract(reader.ReadNetworkId());
		}
	}

	protected static void InvokeRpcRpcInteractSuccessSimpleObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcInteractSuccessSimpleObject called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcInteractSuccessSimpleObject(reader.ReadVector2());
		}
	}

	protected static void InvokeRpcRpcBecomeHidden(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcBecomeHidden called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcBecomeHidden();
		}
	}

	/// <summary>
	/// Reads an id, a string array and an int array. The FromInventory variant below has the same
	/// types.
	/// </summary>
	protected static void InvokeRpcRpcInteractSuccessLoadItemsFromChest(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcInteractSuccessLoadItemsFromChest called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcInteractSuccessLoadItemsFromChest(reader.ReadNetworkId(), Unity.GeneratedNetworkCode._ReadArrayString_None(reader), Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader));
		}
	}

	protected static void InvokeRpcRpcInteractSuccessLoadItemsFromInventory(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcInteractSuccessLoadItemsFromInventory called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcInteractSuccessLoadItemsFromInventory(reader.ReadNetworkId(), Unity.GeneratedNetworkCode._ReadArrayString_None(reader), Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader));
		}
	}

	/// <summary>
	/// Reads an id followed by two string-and-int array pairs. In types, the first pair matches the
	/// FromChest RPC's arrays and the second matches the FromInventory RPC's, in that order.
	/// </summary>
	protected static void InvokeRpcRpcInteractSuccessLoadItemsFromChestAndInventory(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcInteractSuccessLoadItemsFromChestAndInventory called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcInteractSuccessLoadItemsFromChestAndInventory(reader.ReadNetworkId(), Unity.GeneratedNetworkCode._ReadArrayString_None(reader), Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader), Unity.GeneratedNetworkCode._ReadArrayString_None(reader), Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader));
		}
	}

	protected static void InvokeRpcRpcInteractFail(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcInteractFail called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcInteractFail(reader.ReadNetworkId());
		}
	}

	protected static void InvokeRpcRpcInteractFar(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcInteractFar called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcInteractFar(reader.ReadNetworkId());
		}
	}

	protected static void InvokeRpcRpcObjectAction(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcObjectAction called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcObjectAction(reader.ReadNetworkId(), reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcObjectActionExtraString(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcObjectActionExtraString called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcObjectActionExtraString(reader.ReadNetworkId(), reader.ReadString(), reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcObjectActionExtraFloat(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcObjectActionExtraFloat called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcObjectActionExtraFloat(reader.ReadNetworkId(), reader.ReadString(), reader.ReadSingle());
		}
	}

	protected static void InvokeRpcRpcObjectActionExtraObjectID(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcObjectActionExtraObjectID called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcObjectActionExtraObjectID(reader.ReadNetworkId(), reader.ReadString(), reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads id, string, id, float. This is the ExtraObjectID layout with a trailing float.
	/// </summary>
	protected static void InvokeRpcRpcObjectActionExtraObjectIDAndFloat(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcObjectActionExtraObjectIDAndFloat called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcObjectActionExtraObjectIDAndFloat(reader.ReadNetworkId(), reader.ReadString(), reader.ReadNetworkId(), reader.ReadSingle());
		}
	}

	/// <summary>
	/// Reads one string.
	/// </summary>
	protected static void InvokeRpcRpcStopSpecialAbility(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcStopSpecialAbility called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcStopSpecialAbility(reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcSpecialAbility(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSpecialAbility called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSpecialAbility(reader.ReadString(), reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads two strings.
	/// </summary>
	protected static void InvokeRpcRpcItemFunction(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcItemFunction called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcItemFunction(reader.ReadString(), reader.ReadString());
		}
	}

	/// <summary>
	/// Reads two ids.
	/// </summary>
	protected static void InvokeRpcRpcChangeSlaveOwners(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcChangeSlaveOwners called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcChangeSlaveOwners(reader.ReadNetworkId(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeRpcRpcTakeItemFromChest(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcTakeItemFromChest called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcTakeItemFromChest(reader.ReadNetworkId(), reader.ReadString());
		}
	}

	/// <summary>
	/// Reads one id.
	/// </summary>
	protected static void InvokeRpcRpcMakeChestNonInteractable(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcMakeChestNonInteractable called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcMakeChestNonInteractable(reader.ReadNetworkId());
		}
	}

	protected static void InvokeRpcRpcTakeItemFromShop(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcTakeItemFromShop called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcTakeItemFromShop(reader.ReadNetworkId(), reader.ReadString(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcTakeItemFromAgent(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcTakeItemFromAgent called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcTakeItemFromAgent(reader.ReadNetworkId(), reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcSpawnExplosion(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSpawnExplosion called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSpawnExplosion(reader.ReadVector3(), reader.ReadString());
		}
	}

	/// <summary>
	/// Reads string, Vector3, float, bool, id.
	/// </summary>
	protected static void InvokeRpcRpcSpawnParticleEffect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSpawnParticleEffect called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSpawnParticleEffect(reader.ReadString(), reader.ReadVector3(), reader.ReadSingle(), reader.ReadBoolean(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeRpcRpcDestroyQuestMarker(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDestroyQuestMarker called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDestroyQuestMarker(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads a string and a packed int.
	/// </summary>
	protected static void InvokeRpcRpcSubtractFromItemCount(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSubtractFromItemCount called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSubtractFromItemCount(reader.ReadString(), (int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads a string and three packed ints, one more int than CmdAddItem sends.
	/// </summary>
	protected static void InvokeRpcRpcAddItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAddItem called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAddItem(reader.ReadString(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcTakeItemFromPlayer(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcTakeItemFromPlayer called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcTakeItemFromPlayer(reader.ReadString(), (int)reader.ReadPackedUInt32(), reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads one packed int. The ByName variant reads a string.
	/// </summary>
	protected static void InvokeRpcRpcDestroyInvItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDestroyInvItem called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDestroyInvItem((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcDestroyInvItemByName(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDestroyInvItemByName called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDestroyInvItemByName(reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcEquipItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcEquipItem called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcEquipItem(reader.ReadString(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcEquipItemWithContent(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcEquipItemWithContent called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcEquipItemWithContent(reader.ReadString(), reader.ReadString(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcEquipTossItem(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcEquipTossItem called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcEquipTossItem(reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcUnequipArmor(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcUnequipArmor called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcUnequipArmor();
		}
	}

	protected static void InvokeRpcRpcUnequipArmorHead(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcUnequipArmorHead called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcUnequipArmorHead();
		}
	}

	/// <summary>
	/// Reads one string. RpcFillWaterPistol below does too.
	/// </summary>
	protected static void InvokeRpcRpcIdentifySyringe(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcIdentifySyringe called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcIdentifySyringe(reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcHideGun(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcHideGun called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcHideGun();
		}
	}

	protected static void InvokeRpcRpcFillWaterPistol(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcFillWaterPistol called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcFillWaterPistol(reader.ReadString());
		}
	}

	/// <summary>
	/// Reads one id.
	/// </summary>
	protected static void InvokeRpcRpcDestroyExtraLight(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcDestroyExtraLight called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcDestroyExtraLight(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Client counterparts of the stat commands, each reading one packed int with the same
	/// unchecked cast.
	/// </summary>
	protected static void InvokeRpcRpcSetStrength(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetStrength called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetStrength((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSetStrengthBackup(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetStrengthBackup called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetStrengthBackup((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSetAccuracy(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetAccuracy called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetAccuracy((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSetAccuracyBackup(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetAccuracyBackup called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetAccuracyBackup((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSetEndurance(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetEndurance called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetEndurance((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSetEnduranceBackup(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetEnduranceBackup called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetEnduranceBackup((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSetSpeed(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetSpeed called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetSpeed((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSetSpeedBackup(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetSpeedBackup called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSetSpeedBackup((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads one packed int.
	/// </summary>
	protected static void InvokeRpcRpcAcceptQuest(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAcceptQuest called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAcceptQuest((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads one string.
	/// </summary>
	protected static void InvokeRpcRpcPlayQuestNotification(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcPlayQuestNotification called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcPlayQuestNotification(reader.ReadString());
		}
	}

	/// <summary>
	/// Reads a packed int and a string.
	/// </summary>
	protected static void InvokeRpcRpcUpdateQuest(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcUpdateQuest called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcUpdateQuest((int)reader.ReadPackedUInt32(), reader.ReadString());
		}
	}

	/// <summary>
	/// Reads an id and a string.
	/// </summary>
	protected static void InvokeRpcRpcCreateBigQuestMarker(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcCreateBigQuestMarker called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcCreateBigQuestMarker(reader.ReadNetworkId(), reader.ReadString());
		}
	}

	/// <summary>
	/// The unlock family, RpcUnlock, RpcUnlockEarly, RpcUnlockAll, RpcUnlockAllEarly and
	/// RpcUnlockProgressAll, each reads two strings. A sender must keep the two strings in the same
	/// order for all five.
	/// </summary>
	protected static void InvokeRpcRpcUnlock(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcUnlock called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcUnlock(reader.ReadString(), reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcUnlockEarly(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcUnlockEarly called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcUnlockEarly(reader.ReadString(), reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcUnlockAll(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcUnlockAll called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcUnlockAll(reader.ReadString(), reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcUnlockAllEarly(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcUnlockAllEarly called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcUnlockAllEarly(reader.ReadString(), reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcUnlockProgressAll(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcUnlockProgressAll called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcUnlockProgressAll(reader.ReadString(), reader.ReadString());
		}
	}

	/// <summary>
	/// Reads one packed int.
	/// </summary>
	protected static void InvokeRpcRpcAddNuggets(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAddNuggets called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAddNuggets((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads a string and a packed int. RpcAddToStatInt has the same layout, and RpcAddToStatBool
	/// swaps the int for a boolean.
	/// </summary>
	protected static void InvokeRpcRpcAddSkillPoints(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAddSkillPoints called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAddSkillPoints(reader.ReadString(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcAddToStatInt(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAddToStatInt called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAddToStatInt(reader.ReadString(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcAddToStatBool(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcAddToStatBool called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcAddToStatBool(reader.ReadString(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Reads one id. RpcChangeMainElectionScore and RpcGiveMissionElectionBonus read one packed int
	/// each.
	/// </summary>
	protected static void InvokeRpcRpcChangeElectionPoints(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcChangeElectionPoints called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcChangeElectionPoints(reader.ReadNetworkId());
		}
	}

	protected static void InvokeRpcRpcChangeMainElectionScore(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcChangeMainElectionScore called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcChangeMainElectionScore((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcGiveMissionElectionBonus(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcGiveMissionElectionBonus called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcGiveMissionElectionBonus((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads one string.
	/// </summary>
	protected static void InvokeRpcRpcLevelFeelingEvent(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcLevelFeelingEvent called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcLevelFeelingEvent(reader.ReadString());
		}
	}

	/// <summary>
	/// Reads a Vector3.
	/// </summary>
	protected static void InvokeRpcRpcSpawnBombFalling(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSpawnBombFalling called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcSpawnBombFalling(reader.ReadVector3());
		}
	}

	/// <summary>
	/// Takes no payload. RpcStopClock, the timeout RPC and both FinishLevel RPCs below are also
	/// empty.
	/// </summary>
	protected static void InvokeRpcRpcEndLevelFeeling(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcEndLevelFeeling called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcEndLevelFeeling();
		}
	}

	protected static void InvokeRpcRpcStopClock(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcStopClock called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcStopClock();
		}
	}

	protected static void InvokeRpcRpcWaitForEveryoneToFinishLevelTimeout(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcWaitForEveryoneToFinishLevelTimeout called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcWaitForEveryoneToFinishLevelTimeout();
		}
	}

	protected static void InvokeRpcRpcFinishLevel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcFinishLevel called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcFinishLevel();
		}
	}

	protected static void InvokeRpcRpcFinishLevelAll(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcFinishLevelAll called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcFinishLevelAll();
		}
	}

	protected static void InvokeRpcRpcLoadSavedClient(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcLoadSavedClient called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcLoadSavedClient();
		}
	}

	/// <summary>
	/// Reads one string, as does the Custom variant below.
	/// </summary>
	protected static void InvokeRpcRpcCharacterSelected(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcCharacterSelected called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcCharacterSelected(reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcCharacterSelectedCustom(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcCharacterSelectedCustom called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcCharacterSelectedCustom(reader.ReadString());
		}
	}

	/// <summary>
	/// Reads one boolean.
	/// </summary>
	protected static void InvokeRpcRpcCharactersExceed(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcCharactersExceed called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcCharactersExceed(reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcForceShowCharacterSelect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcForceShowCharacterSelect called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcForceShowCharacterSelect();
		}
	}

	protected static void InvokeRpcRpcForceHideCharacterSelect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcForceHideCharacterSelect called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcForceHideCharacterSelect();
		}
	}

	protected static void InvokeRpcRpcFinalCheckBeforSceneChange(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcFinalCheckBeforSceneChange called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcFinalCheckBeforSceneChange();
		}
	}

	protected static void InvokeRpcRpcCancelFinalCheckBeforeSceneChange(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcCancelFinalCheckBeforeSceneChange called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcCancelFinalCheckBeforeSceneChange();
		}
	}

	protected static void InvokeRpcRpcLevelTransition(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcLevelTransition called on server.");
		}
		else
		{
			((ObjectMult)obj).RpcLevelTransition();
		}
	}

	/// <summary>
	/// The largest payload here. After the locally supplied connection it reads twenty values in
	/// this order: packed int, four Vector2 arrays, a byte array, six Vector2 arrays, a string
	/// array, two Vector2 arrays, an int array, a string array, a string, a bool and a float. Each
	/// read consumes a variable number of bytes, so a single miscount on the sending side shifts
	/// every later value.
	/// </summary>
	protected static void InvokeRpcTargetRetrieveLoadLevelStuff(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("TargetRPC TargetRetrieveLoadLevelStuff called on server.");
		}
		else
		{
			((ObjectMult)obj).TargetRetrieveLoadLevelStuff(ClientScene.readyConnection, (int)reader.ReadPackedUInt32(), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBytesAndSize(), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayString_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader), Unity.GeneratedNetworkCode._ReadArrayString_None(reader), reader.ReadString(), reader.ReadBoolean(), reader.ReadSingle());
		}
	}

	/// <summary>
	/// The only argument is the locally supplied connection.
	/// </summary>
	protected static void InvokeRpcTargetGotAllQuests(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("TargetRPC TargetGotAllQuests called on server.");
		}
		else
		{
			((ObjectMult)obj).TargetGotAllQuests(ClientScene.readyConnection);
		}
	}

	/// <summary>
	/// Reads one boolean after the connection.
	/// </summary>
	protected static void InvokeRpcTargetCheckIfOnHomeBaseCharacterSelect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("TargetRPC TargetCheckIfOnHomeBaseCharacterSelect called on server.");
		}
		else
		{
			((ObjectMult)obj).TargetCheckIfOnHomeBaseCharacterSelect(ClientScene.readyConnection, reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Reads an id and then an array of NetworkInstanceId through _ReadArrayNetworkInstanceId_None,
	/// the only id array among these handlers.
	/// </summary>
	protected static void InvokeRpcTargetRetrieveAllSlaveOwners(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("TargetRPC TargetRetrieveAllSlaveOwners called on server.");
		}
		else
		{
			((ObjectMult)obj).TargetRetrieveAllSlaveOwners(ClientScene.readyConnection, reader.ReadNetworkId(), Unity.GeneratedNetworkCode._ReadArrayNetworkInstanceId_None(reader));
		}
	}

	/// <summary>
	/// Reads twenty values after the locally supplied connection: packed int, string, five ids, six
	/// strings, then seven packed ints. Runs of neighbours share a type, so the compiler cannot
	/// catch a reordering among, say, the six strings; only matching order with the sender keeps
	/// them correct.
	/// </summary>
	protected static void InvokeRpcTargetRetrieveQuests(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("TargetRPC TargetRetrieveQuests called on server.");
		}
		else
		{
			((ObjectMult)obj).TargetRetrieveQuests(ClientScene.readyConnection, (int)reader.ReadPackedUInt32(), reader.ReadString(), reader.ReadNetworkId(), reader.ReadNetworkId(), reader.ReadNetworkId(), reader.ReadNetworkId(), reader.ReadNetworkId(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
		}
	}
}
