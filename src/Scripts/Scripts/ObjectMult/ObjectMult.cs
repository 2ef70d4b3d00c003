/*
 * Keeps one networked agent's state in step between the server and the clients, using Unity's UNET
 * Command and ClientRpc attributes. UpdateObjectMult is meant to be called repeatedly. It compares
 * live agent fields against values stored on `oma` and against "previous" copies, so it only acts
 * on changes: the owning side pushes flags and appearance, the server copies its own state into
 * `oma`, and other machines apply `oma` back onto their agent. Most actions follow one pattern. A
 * plain wrapper sends a ClientRpc when running as server and a Command otherwise. The Command
 * applies the change on the server and often re-broadcasts it. The Rpc handler skips the server,
 * and often the local player, who already applied the change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Runs in two phases, and only in multiplayer. The first phase covers every non-dummy agent.
	/// The second covers only clients, once `loadCompleteEarly` is set. Each synced value pairs a
	/// current value with a `previous` copy. A side effect runs only when the two differ, and the
	/// copy is updated at that point. If a change is skipped because a guard fails, it stays
	/// pending and is retried on a later call.
	/// </summary>
	public void UpdateObjectMult()
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		if (isAgent)
		{
			if (agent.isDummy)
			{
				// This return leaves the whole method, so dummies also skip the client equipment
				// and appearance phase further down.
				return;
			}
			// Selects the side that owns this agent. On the server that is NPCs (`isPlayer == 0`)
			// and the server's own local player. On a client it is only the local player. Only the
			// owner reports the values below.
			if ((gc.serverPlayer && (agent.isPlayer == 0 || agent.localPlayer)) || (!gc.serverPlayer && agent.localPlayer))
			{
				// Flags are numbered 0 to 4 for the SetBool messages: lunge charge, special
				// charge, tripped, fell in hole, knocked out. The server reaches clients with an
				// Rpc and a client reaches the server with a Cmd, so a value is sent once per
				// change rather than every call.
				if (chargingSpecialLunge != previousChargingSpecialLunge)
				{
					previousChargingSpecialLunge = chargingSpecialLunge;
					if (gc.serverPlayer)
					{
						CallRpcSetBool(0, chargingSpecialLunge);
					}
					else
					{
						CallCmdSetBool(0, chargingSpecialLunge);
					}
				}
				if (chargingSpecialCharge != previousChargingSpecialCharge)
				{
					previousChargingSpecialCharge = chargingSpecialCharge;
					if (gc.serverPlayer)
					{
						CallRpcSetBool(1, chargingSpecialCharge);
					}
					else
					{
						CallCmdSetBool(1, chargingSpecialCharge);
					}
				}
				// `Tripped()` is called for the comparison, while the `tripped` field is what gets
				// stored and sent.
				if (agent.Tripped() != previousTripped)
				{
					previousTripped = agent.tripped;
					if (gc.serverPlayer)
					{
						CallRpcSetBool(2, agent.tripped);
					}
					else
					{
						CallCmdSetBool(2, agent.tripped);
					}
				}
				if (agent.FellInHole() != previousFellInHole)
				{
					previousFellInHole = agent.FellInHole();
					if (gc.serverPlayer)
					{
						CallRpcSetBool(3, agent.FellInHole());
					}
					else
					{
						CallCmdSetBool(3, agent.FellInHole());
					}
				}
				if (agent.KnockedOut() != previousKnockedOut)
				{
					previousKnockedOut = agent.knockedOut;
					if (gc.serverPlayer)
					{
						CallRpcSetBool(4, agent.knockedOut);
					}
					else
					{
						CallCmdSetBool(4, agent.knockedOut);
					}
					// When the knocked-out state changes, the whole-body sprite mode is reset to 0
					// and the sprites are rebuilt, so the pose matches the new state.
					agent.agentHitboxScript.wholeBodyMode = 0;
					agent.agentHitboxScript.SetWBSprites();
				}
				// Appearance is stored on `oma` as ints and compared in string form through the
				// convert helpers. On a change the int is updated. Only a client sends a SetString
				// Cmd, with slot 0 for skin and up to 10 for name. On the server, only the `oma`
				// value changes here.
				if (agent.agentHitboxScript.skinColorName != oma.convertIntToColor(oma.skinColor))
				{
					oma.skinColor = oma.convertColorToInt(agent.agentHitboxScript.skinColorName);
					if (!gc.serverPlayer)
					{
						CallCmdSetString(0, oma.convertIntToColor(oma.skinColor));
					}
				}
				if (agent.agentHitboxScript.hairColorName != agent.oma.convertIntToColor(oma.hairColor))
				{
					oma.hairColor = agent.oma.convertColorToInt(agent.agentHitboxScript.hairColorName);
					if (!gc.serverPlayer)
					{
						CallCmdSetString(1, agent.oma.convertIntToColor(oma.hairColor));
					}
				}
				if (agent.agentHitboxScript.hairType != oma.convertIntToHairType(oma.hairType))
				{
					oma.hairType = oma.convertHairTypeToInt(agent.agentHitboxScript.hairType);
					if (!gc.serverPlayer)
					{
						CallCmdSetString(2, oma.convertIntToHairType(oma.hairType));
					}
				}
				if (agent.agentHitboxScript.facialHairType != oma.convertIntToFacialHairType(oma.facialHairType))
				{
					oma.facialHairType = oma.convertFacialHairTypeToInt(agent.agentHitboxScript.facialHairType);
					if (!gc.serverPlayer)
					{
						CallCmdSetString(3, oma.convertIntToFacialHairType(oma.facialHairType));
					}
				}
				// Custom characters also report body colour, body type, legs colour, eyes type,
				// eyes colour, head piece and name. These use slots 4 to 10; body type and name
				// are sent as raw strings.
				if (agent.agentName == "Custom")
				{
					if (agent.customCharacterData.bodyColorName != oma.convertIntToColor(oma.bodyColor))
					{
						oma.bodyColor = oma.convertColorToInt(agent.customCharacterData.bodyColorName);
						if (!gc.serverPlayer)
						{
							CallCmdSetString(4, oma.convertIntToColor(oma.bodyColor));
						}
					}
					if (agent.customCharacterData.bodyType != oma.bodyType)
					{
						oma.bodyType = agent.customCharacterData.bodyType;
						if (!gc.serverPlayer)
						{
							CallCmdSetString(5, oma.bodyType);
						}
					}
					if (agent.customCharacterData.legsColorName != oma.convertIntToColor(oma.legsColor))
					{
						oma.legsColor = oma.convertColorToInt(agent.customCharacterData.legsColorName);
						if (!gc.serverPlayer)
						{
							CallCmdSetString(6, oma.convertIntToColor(oma.legsColor));
						}
					}
					if (agent.customCharacterData.eyesType != oma.convertIntToEyesType(oma.eyesType))
					{
						oma.eyesType = oma.convertEyesTypeToInt(agent.customCharacterData.eyesType);
						if (!gc.serverPlayer)
						{
							CallCmdSetString(7, oma.convertIntToEyesType(oma.eyesType));
						}
					}
					if (agent.customCharacterData.eyesColorName != oma.convertIntToColor(oma.eyesColor))
					{
						oma.eyesColor = oma.convertColorToInt(agent.customCharacterData.eyesColorName);
						if (!gc.serverPlayer)
						{
							CallCmdSetString(8, oma.convertIntToColor(oma.eyesColor));
						}
					}
					// The head piece is compared and written through `agent.oma`, while the other
					// fields here use `oma` directly.
					if (agent.customCharacterData.startingHeadPiece != oma.convertIntToArmorHead(agent.oma.startingHeadPiece))
					{
						agent.oma.startingHeadPiece = oma.convertArmorHeadToInt(agent.customCharacterData.startingHeadPiece);
						if (!gc.serverPlayer)
						{
							CallCmdSetString(9, oma.convertIntToArmorHead(agent.oma.startingHeadPiece));
						}
					}
					if (agent.customCharacterData.characterName != oma.realName)
					{
						oma.realName = agent.customCharacterData.characterName;
						if (!gc.serverPlayer)
						{
							CallCmdSetString(10, oma.realName);
						}
					}
				}
				else if (agent.shapeShifter && agent.agentHitboxScript.headPieceType != oma.convertIntToArmorHead(agent.oma.startingHeadPiece))
				{
					// A shapeshifter that is not a Custom character reports its current head piece
					// in slot 9, the same slot Custom characters use for their starting head
					// piece.
					oma.startingHeadPiece = oma.convertArmorHeadToInt(agent.agentHitboxScript.headPieceType);
					if (!gc.serverPlayer)
					{
						CallCmdSetString(9, oma.convertIntToArmorHead(agent.oma.startingHeadPiece));
					}
				}
			}
			// On the server the agent is authoritative, so its fields are copied into `oma`. Each
			// assignment only happens on a difference.
			if (gc.serverPlayer)
			{
				if (oma.ownerID != agent.ownerID)
				{
					oma.ownerID = agent.ownerID;
				}
				if (oma.frozen != agent.frozen)
				{
					oma.frozen = agent.frozen;
				}
				if (oma.ghost != agent.ghost)
				{
					oma.ghost = agent.ghost;
				}
				if (oma.job != (int)agent.jobCode)
				{
					oma.job = (int)agent.jobCode;
				}
				if (oma.burnt != agent.objectSprite.burnt)
				{
					oma.burnt = agent.objectSprite.burnt;
				}
				if (oma.shrunk != agent.shrunk)
				{
					oma.shrunk = agent.shrunk;
				}
				// Melee opponents may keep client control until the NPC has been dead for this
				// long, measured in the units of `agent.deadTime`.
				float clientControlDeadTime = 1.5f;
				// For server NPCs, hands control of a melee fight to a remote player. The fight
				// qualifies when the opponent is a remote, visible player, the NPC holds a
				// "WeaponMelee" item and is not searching. The opponent's `playerColor` is then
				// stored in `combatMeleeOpponentNum`. Example: an NPC in a Battle goal against
				// remote player colour 2 gets the value 2. GiveClientControl starts once; the
				// `clientHasControl` and `givingClientControl` guards stop it restarting.
				if (agent.isPlayer == 0)
				{
					if (agent.opponent != null)
					{
						if (!agent.opponent.localPlayer && agent.opponent.isPlayer != 0 && agent.inventory.equippedWeapon.itemType == "WeaponMelee" && !agent.combat.onSearch && !agent.opponent.invisible)
						{
							agent.oma.combatMeleeOpponentNum = agent.opponent.playerColor;
							if (!clientHasControl && !givingClientControl && (agent.mostRecentGoalCode == goalType.Battle || (agent.dead && agent.deadTime < clientControlDeadTime)))
							{
								giveClientControlCoroutine = StartCoroutine(GiveClientControl(agent.opponent));
							}
							else if (clientHasControl && agent.mostRecentGoalCode != goalType.Battle && (!agent.dead || !(agent.deadTime < clientControlDeadTime)))
							{
								StopGiveClientControl(false);
							}
							else if (agent.dead && agent.deadTime >= clientControlDeadTime && clientHasControl)
							{
								StopGiveClientControl(false);
							}
						}
						else if (agent.oma.combatMeleeOpponentNum != 0 && (!agent.dead || !(agent.deadTime < clientControlDeadTime)))
						{
							// The opponent no longer qualifies. 0 means no melee opponent. The
							// value is kept while the NPC is within the window after death.
							agent.oma.combatMeleeOpponentNum = 0;
							if (clientHasControl)
							{
								StopGiveClientControl(false);
							}
						}
					}
					else if (agent.oma.combatMeleeOpponentNum != 0 && (!agent.dead || !(agent.deadTime < clientControlDeadTime)))
					{
						// With no opponent at all, the stored opponent number is cleared in the
						// same way, outside the window after death.
						agent.oma.combatMeleeOpponentNum = 0;
						if (clientHasControl)
						{
							StopGiveClientControl(false);
						}
					}
					// Once the window after death has passed, control is always taken back,
					// whichever branch ran above.
					if (agent.dead && agent.deadTime >= clientControlDeadTime && clientHasControl)
					{
						StopGiveClientControl(false);
					}
				}
				else if (destroyingWallsEndOfFrame)
				{
					// For player agents on the server, counts the calls made while
					// `destroyingWallsEndOfFrame` is set.
					timeDestroyingWallsEndOfFrame++;
				}
			}
			else
			{
				// Client side of the melee hand-off. When the server marks our own player's colour
				// as this agent's melee opponent, the agent targets our player and runs
				// ClientMelee. Its collider is enabled only when `clientBattle` results.
				if (gc.playerAgent != null && gc.loadComplete)
				{
					if (agent.oma.combatMeleeOpponentNum == gc.playerAgent.playerColor)
					{
						agent.SetOpponent(gc.playerAgent);
						agent.combat.ClientMelee();
						if (agent.combat.clientBattle)
						{
							agent.agentCollider.enabled = true;
						}
					}
					else if (agent.opponent == gc.playerAgent)
					{
						// The server has dropped the hand-off but this agent still targets our
						// player. The opponent is cleared and the collider is turned off again.
						agent.SetOpponent(null);
						agent.agentCollider.enabled = false;
					}
				}
				// Turns the NPC's NetworkTransform on or off as the server requests. Turning it
				// off only takes effect where the tile has no wall material or the wall is
				// destroyed. If the NPC stands in an intact wall, `previousNetworkTransformOff` is
				// left unchanged and the switch is retried on later calls. Turning it back on
				// always applies.
				if (oma.networkTransformOff != oma.previousNetworkTransformOff && gc.loadComplete && agent.isPlayer == 0)
				{
					TileData tileData = gc.tileInfo.GetTileData(agent.tr.position);
					if (tileData.wallMaterial == 0 || tileData.destroyedWall || !oma.networkTransformOff)
					{
						oma.previousNetworkTransformOff = oma.networkTransformOff;
						agent.networkTransform.enabled = !oma.networkTransformOff;
					}
				}
			}
			// Applies `oma` values to the agent on the server and for agents not controlled by
			// this client. On the server most of these values were just copied from the agent, so
			// the comparisons mostly keep the previous copies current.
			if (gc.serverPlayer || !agent.localPlayer)
			{
				// Ghosts use layer 17 and other agents use layer 20.
				if (oma.ghost != oma.previousGhost)
				{
					oma.previousGhost = oma.ghost;
					agent.ghost = oma.ghost;
					if (oma.ghost)
					{
						agent.go.layer = 17;
					}
					else
					{
						agent.go.layer = 20;
					}
				}
				// The ghost layer is forced again on every call, in case the layer was changed
				// elsewhere.
				if (oma.ghost && agent.go.layer != 17)
				{
					agent.go.layer = 17;
				}
				// Maximum health is taken from the network only on clients before loading
				// completes. Killer robots and agents with the "ActualGiant" trait are skipped.
				if (oma.healthMax != oma.previousHealthMax && !gc.loadComplete && !gc.serverPlayer && !agent.killerRobot && !agent.statusEffects.hasTrait("ActualGiant"))
				{
					oma.previousHealthMax = oma.healthMax;
					agent.healthMax = oma.healthMax;
					if (agent.agentHealthBar != null)
					{
						agent.agentHealthBar.ChangeHealth();
					}
				}
				// On clients, synced `currentHealth` overwrites local health, before load or for
				// player agents. Because `previousHealth` is updated here as well, the block below
				// does not fire again for the same change.
				if (currentHealth != previousHealth && (!gc.loadComplete || agent.isPlayer != 0) && !gc.serverPlayer)
				{
					previousHealth = currentHealth;
					agent.health = currentHealth;
					if (agent.agentHealthBar != null)
					{
						agent.agentHealthBar.ChangeHealth();
					}
				}
				// Catches other health changes. The server publishes health as an int, so 37.6
				// becomes 37. The floating bar is refreshed, and ChangePlayerHealthBar also runs
				// for the local player, or on the server for NPCs.
				if (agent.health != previousHealth)
				{
					if (gc.serverPlayer)
					{
						agent.currentHealth = (int)agent.health;
					}
					previousHealth = agent.health;
					if (agent.agentHealthBar != null)
					{
						agent.agentHealthBar.ChangeHealth();
					}
					if (agent.localPlayer || (gc.serverPlayer && agent.isPlayer == 0))
					{
						ChangePlayerHealthBar();
					}
				}
				// Before load completes, a secret shapeshifter flagged on the network is marked as
				// one and its eyes are coloured "Red".
				if (!gc.loadComplete && oma.secretShapeShifter && !agent.secretShapeShifter)
				{
					agent.secretShapeShifter = true;
					agent.agentHitboxScript.GetColorFromString("Red", "Eyes");
				}
				// Visual flags are applied only when the agent is on camera, or on the server. Off
				// camera the previous copies are not updated, so the changes wait until the agent
				// is seen.
				if (agent.onCamera || gc.serverPlayer)
				{
					if (!gc.serverPlayer && oma.hidden != previousHidden)
					{
						previousHidden = oma.hidden;
						if (oma.hidden)
						{
							// Hiding an agent also switches off its real light, but only for NPCs.
							// Unhiding goes through BecomeNotHidden.
							agent.SetInvisible(true);
							if (agent.lightReal != null && agent.isPlayer == 0)
							{
								agent.lightReal.gameObject.SetActive(false);
							}
						}
						else
						{
							agent.statusEffects.BecomeNotHidden();
						}
					}
					if (oma.frozen != oma.previousFrozen)
					{
						oma.previousFrozen = oma.frozen;
						agent.frozen = oma.frozen;
						if (oma.frozen)
						{
							// Unfreezing also turns the renderer "Off". Either way,
							// `agentColorDirty` asks for the colours to be recomputed.
							agent.objectSprite.frozen = true;
						}
						else
						{
							agent.objectSprite.frozen = false;
							agent.objectSprite.SetRenderer("Off");
						}
						agent.objectSprite.agentColorDirty = true;
					}
					if (oma.burnt != oma.previousBurnt)
					{
						oma.previousBurnt = oma.burnt;
						agent.objectSprite.burnt = oma.burnt;
						agent.objectSprite.agentColorDirty = true;
					}
					if (oma.shrunk != oma.previousShrunk)
					{
						oma.previousShrunk = oma.shrunk;
						agent.shrunk = oma.shrunk;
					}
					if (oma.diminutive != oma.previousDiminutive)
					{
						oma.previousDiminutive = oma.diminutive;
						agent.diminutive = oma.diminutive;
						if (agent.diminutive)
						{
							// Diminutive agents are drawn at about two thirds size on x and y,
							// keeping the existing z scale. Otherwise the scale resets to one.
							agent.agentSpriteTransform.localScale = new Vector3(0.666666f, 0.666666f, agent.agentSpriteTransform.localScale.z);
						}
						else
						{
							agent.agentSpriteTransform.localScale = Vector3.one;
						}
					}
					if (oma.shirtless != oma.previousShirtless)
					{
						oma.previousShirtless = oma.shirtless;
						agent.shirtless = oma.shirtless;
					}
					if (oma.pantsless != oma.previousPantsless)
					{
						oma.previousPantsless = oma.pantsless;
						agent.pantsless = oma.pantsless;
					}
				}
				if (gc.serverPlayer)
				{
					if (oma.prisoner != agent.prisoner)
					{
						oma.prisoner = agent.prisoner;
					}
				}
				else
				{
					// The job is sent as an int. It is turned back into a job and then into a job
					// code, so `agent.job` and `agent.jobCode` stay consistent.
					if (oma.job != (int)oma.previousJob)
					{
						oma.previousJob = (jobType)oma.job;
						agent.job = agent.GetCodeFromJob(oma.job);
						agent.jobCode = agent.GetJobCode(agent.job);
					}
					if (oma.prisoner != oma.previousPrisoner)
					{
						oma.previousPrisoner = oma.prisoner;
						agent.prisoner = oma.prisoner;
					}
					// The goal byte drives the client-side brain display. When the previous byte
					// was 4 or 8, the search indicator is cancelled before the new goal is read.
					if (agent.mostRecentGoalByte != agent.previousMostRecentGoalByte)
					{
						if (agent.previousMostRecentGoalByte == 4 || agent.previousMostRecentGoalByte == 8)
						{
							agent.brainUpdate.CancelSearchStaticStateIndicator();
						}
						agent.previousMostRecentGoalByte = agent.mostRecentGoalByte;
						agent.brainUpdate.RetrieveMostRecentGoalByte();
					}
				}
			}
		}
		// Second phase: clients only, once the early load is done.
		if (!gc.serverPlayer && isAgent && gc.loadCompleteEarly)
		{
			// Mirrors remote agents. When this client is controlling, agents with `playerColor` 0
			// are left alone.
			if (!agent.localPlayer && (!gc.clientControlling || agent.playerColor != 0))
			{
				// EquipItem2 adds the weapon if the inventory lacks it. An empty or null synced
				// name leaves the current weapon in place.
				if (agent.inventory.equippedWeapon.invItemName != oma.equippedWeapon && oma.equippedWeapon != string.Empty && oma.equippedWeapon != null)
				{
					EquipItem2(oma.equippedWeapon, null, string.Empty, NetworkInstanceId.Invalid, false);
				}
				// An empty special ability name leaves the current one. Otherwise the ability is
				// given when none is held or a different one is held.
				string specialAbilityName = oma.convertIntToSpecialAbility(oma.equippedSpecialAbility);
				if (specialAbilityName != string.Empty && specialAbilityName != null)
				{
					if (agent.inventory.equippedSpecialAbility == null)
					{
						agent.statusEffects.GiveSpecialAbility(specialAbilityName);
					}
					else if (agent.inventory.equippedSpecialAbility.invItemName != specialAbilityName)
					{
						agent.statusEffects.GiveSpecialAbility(specialAbilityName);
					}
				}
				// For body armour, an empty synced name unequips whatever is worn, and a different
				// name equips it, adding the item if needed.
				if (agent.inventory.equippedArmor == null)
				{
					string armorName = oma.convertIntToArmor(oma.equippedArmor);
					if (armorName != string.Empty && armorName != null)
					{
						EquipItem2(armorName, null, string.Empty, NetworkInstanceId.Invalid, false);
					}
				}
				else
				{
					string armorName = oma.convertIntToArmor(oma.equippedArmor);
					if (armorName == string.Empty || armorName == null)
					{
						agent.inventory.UnequipArmor();
					}
					else if (agent.inventory.equippedArmor.invItemName != armorName && armorName != string.Empty && armorName != null)
					{
						EquipItem2(armorName, null, string.Empty, NetworkInstanceId.Invalid, false);
					}
				}
				if (agent.inventory.equippedArmorHead == null)
				{
					string armorHeadName = oma.convertIntToArmorHead(oma.equippedArmorHead);
					if (armorHeadName != string.Empty && armorHeadName != null)
					{
						EquipItem2(armorHeadName, null, string.Empty, NetworkInstanceId.Invalid, false);
					}
				}
				else
				{
					string armorHeadName = oma.convertIntToArmorHead(oma.equippedArmorHead);
					if (armorHeadName == string.Empty || armorHeadName == null)
					{
						// An empty head-armour name unequips, except while
						// `justEquippedSlaveHelmet` is set.
						if (!agent.inventory.justEquippedSlaveHelmet)
						{
							agent.inventory.UnequipArmorHead();
						}
					}
					else if (agent.inventory.equippedArmorHead.invItemName != armorHeadName && armorHeadName != string.Empty && armorHeadName != null)
					{
						EquipItem2(armorHeadName, null, string.Empty, NetworkInstanceId.Invalid, false);
					}
				}
				// Opponent, employer and following are sent as NetworkInstanceIds and resolved on
				// this client. Invalid, or an object not found locally, gives null. The previous
				// ID is stored before the lookup, so a lookup that fails is not retried until the
				// ID changes again.
				if (oma.opponentID != oma.previousOpponentID)
				{
					oma.previousOpponentID = oma.opponentID;
					if (oma.opponentID == NetworkInstanceId.Invalid)
					{
						agent.SetOpponent(null);
					}
					else
					{
						GameObject opponentObject = ClientScene.FindLocalObject(oma.opponentID);
						if (opponentObject != null)
						{
							agent.SetOpponent(opponentObject.GetComponent<Agent>());
						}
						else
						{
							agent.SetOpponent(null);
						}
					}
				}
				if (oma.employerID != oma.previousEmployerID)
				{
					oma.previousEmployerID = oma.employerID;
					if (oma.employerID == NetworkInstanceId.Invalid)
					{
						agent.SetEmployer(null);
					}
					else
					{
						GameObject employerObject = ClientScene.FindLocalObject(oma.employerID);
						if (employerObject != null)
						{
							agent.SetEmployer(employerObject.GetComponent<Agent>());
						}
						else
						{
							agent.SetEmployer(null);
						}
					}
				}
				if (oma.followingID != oma.previousFollowingID)
				{
					oma.previousFollowingID = oma.followingID;
					if (oma.followingID == NetworkInstanceId.Invalid)
					{
						agent.SetFollowing(null);
					}
					else
					{
						GameObject followingObject = ClientScene.FindLocalObject(oma.followingID);
						if (followingObject != null)
						{
							agent.SetFollowing(followingObject.GetComponent<Agent>());
						}
						else
						{
							agent.SetFollowing(null);
						}
					}
				}
				// The owner ID is copied straight through.
				if (oma.ownerID != oma.previousOwnerID)
				{
					oma.previousOwnerID = oma.ownerID;
					agent.ownerID = oma.ownerID;
				}
				if (agent.onCamera)
				{
					// `previousKnockedOut` is shared with the owner block above. Here, knocked-out
					// or arrested changes rebuild the whole-body sprites of on-camera agents.
					if (previousKnockedOut != agent.KnockedOut())
					{
						previousKnockedOut = agent.knockedOut;
						agent.agentHitboxScript.wholeBodyMode = 0;
						agent.agentHitboxScript.SetWBSprites();
					}
					if (previousArrested != agent.arrested)
					{
						previousArrested = agent.arrested;
						agent.agentHitboxScript.wholeBodyMode = 0;
						agent.agentHitboxScript.SetWBSprites();
					}
				}
				// Applies synced appearance to visible agents. Each change stores the name,
				// mirrors it into `customCharacterData` for Custom agents, and applies the colour
				// or sprite. It then marks colours or renderers dirty, and calls MustRefresh and
				// UpdateAnim so the agent redraws.
				if (!agent.isBackup && !agent.isDummy && agent.onCamera)
				{
					if (agent.agentHitboxScript.skinColorName != oma.convertIntToColor(oma.skinColor))
					{
						agent.agentHitboxScript.skinColorName = oma.convertIntToColor(oma.skinColor);
						if (agent.agentName == "Custom")
						{
							agent.customCharacterData.skinColorName = oma.convertIntToColor(oma.skinColor);
						}
						agent.agentHitboxScript.GetColorFromString(oma.convertIntToColor(oma.skinColor), "Skin");
						agent.objectSprite.agentColorDirty = true;
						agent.agentHitboxScript.MustRefresh();
						agent.agentHitboxScript.UpdateAnim();
					}
					if (agent.agentHitboxScript.hairColorName != agent.oma.convertIntToColor(oma.hairColor))
					{
						agent.agentHitboxScript.hairColorName = agent.oma.convertIntToColor(oma.hairColor);
						// Facial hair always takes the hair colour, both the name and the resolved
						// colour.
						agent.agentHitboxScript.facialHairColorName = agent.oma.convertIntToColor(oma.hairColor);
						if (agent.agentName == "Custom")
						{
							agent.customCharacterData.hairColorName = agent.oma.convertIntToColor(oma.hairColor);
						}
						agent.agentHitboxScript.GetColorFromString(agent.oma.convertIntToColor(oma.hairColor), "Hair");
						agent.agentHitboxScript.facialHairColor = agent.agentHitboxScript.hairColor;
						agent.objectSprite.agentColorDirty = true;
						agent.agentHitboxScript.MustRefresh();
						agent.agentHitboxScript.UpdateAnim();
					}
					if (agent.agentHitboxScript.hairType != oma.convertIntToHairType(oma.hairType))
					{
						agent.agentHitboxScript.hairType = oma.convertIntToHairType(oma.hairType);
						if (agent.agentName == "Custom")
						{
							agent.customCharacterData.hairType = oma.convertIntToHairType(oma.hairType);
						}
						agent.objectSprite.spriteRendererDirty = true;
						agent.agentHitboxScript.SetUsesNewHead();
						agent.agentHitboxScript.MustRefresh();
						agent.agentHitboxScript.UpdateAnim();
						// A hair type change also resets and refreshes the renderer, since the
						// head sprites differ.
						agent.objectSprite.SetRenderer("Off");
						agent.objectSprite.RefreshRenderer();
					}
					if (agent.agentHitboxScript.facialHairType != oma.convertIntToFacialHairType(oma.facialHairType))
					{
						agent.agentHitboxScript.facialHairType = oma.convertIntToFacialHairType(oma.facialHairType);
						if (agent.agentName == "Custom")
						{
							agent.customCharacterData.facialHair = oma.convertIntToFacialHairType(oma.facialHairType);
						}
						agent.objectSprite.spriteRendererDirty = true;
						agent.agentHitboxScript.MustRefresh();
						agent.agentHitboxScript.UpdateAnim();
						// The facial hair object is hidden when the type is the int for "None",
						// and shown for any other type.
						if (oma.facialHairType == oma.convertFacialHairTypeToInt("None"))
						{
							agent.agentHitboxScript.facialHair.gameObject.SetActive(false);
						}
						else
						{
							agent.agentHitboxScript.facialHair.gameObject.SetActive(true);
						}
					}
					// Applies to every agent, not only Custom ones. A changed starting head piece
					// is stored and added to the inventory.
					string startingHeadPiece = oma.convertIntToArmorHead(oma.startingHeadPiece);
					if (agent.inventory.startingHeadPiece != startingHeadPiece)
					{
						agent.inventory.startingHeadPiece = startingHeadPiece;
						if (agent.agentName == "Custom")
						{
							agent.customCharacterData.startingHeadPiece = startingHeadPiece;
						}
						agent.inventory.AddStartingHeadPiece(agent.inventory.startingHeadPiece);
					}
					if (agent.agentName == "Custom")
					{
						if (agent.customCharacterData.bodyColorName != oma.convertIntToColor(oma.bodyColor))
						{
							agent.customCharacterData.bodyColorName = oma.convertIntToColor(oma.bodyColor);
							agent.agentHitboxScript.GetColorFromString(oma.convertIntToColor(oma.bodyColor), "Body");
							agent.objectSprite.agentColorDirty = true;
							agent.agentHitboxScript.MustRefresh();
							agent.agentHitboxScript.UpdateAnim();
						}
						// Body and eyes type changes rebuild the body sprite names through
						// SetupBodyStrings before refreshing.
						if (agent.customCharacterData.bodyType != oma.bodyType)
						{
							agent.customCharacterData.bodyType = oma.bodyType;
							agent.agentHitboxScript.SetupBodyStrings();
							agent.objectSprite.spriteRendererDirty = true;
							agent.agentHitboxScript.MustRefresh();
							agent.agentHitboxScript.UpdateAnim();
							agent.objectSprite.SetRenderer("Off");
							agent.objectSprite.RefreshRenderer();
						}
						if (agent.customCharacterData.legsColorName != oma.convertIntToColor(oma.legsColor))
						{
							agent.customCharacterData.legsColorName = oma.convertIntToColor(oma.legsColor);
							agent.agentHitboxScript.GetColorFromString(oma.convertIntToColor(oma.legsColor), "Legs");
							agent.objectSprite.agentColorDirty = true;
							agent.agentHitboxScript.MustRefresh();
							agent.agentHitboxScript.UpdateAnim();
						}
						if (agent.customCharacterData.eyesType != oma.convertIntToEyesType(oma.eyesType))
						{
							agent.customCharacterData.eyesType = oma.convertIntToEyesType(oma.eyesType);
							agent.agentHitboxScript.SetupBodyStrings();
							agent.objectSprite.spriteRendererDirty = true;
							agent.agentHitboxScript.MustRefresh();
							agent.agentHitboxScript.UpdateAnim();
						}
						if (agent.customCharacterData.eyesColorName != oma.convertIntToColor(oma.eyesColor))
						{
							agent.customCharacterData.eyesColorName = oma.convertIntToColor(oma.eyesColor);
							agent.agentHitboxScript.GetColorFromString(oma.convertIntToColor(oma.eyesColor), "Eyes");
							agent.objectSprite.agentColorDirty = true;
							agent.agentHitboxScript.MustRefresh();
							agent.agentHitboxScript.UpdateAnim();
						}
						string customHeadPiece = oma.convertIntToArmorHead(agent.oma.startingHeadPiece);
						if (agent.customCharacterData.startingHeadPiece != customHeadPiece)
						{
							agent.customCharacterData.startingHeadPiece = customHeadPiece;
							agent.inventory.AddStartingHeadPiece(customHeadPiece);
							agent.objectSprite.spriteRendererDirty = true;
							agent.agentHitboxScript.MustRefresh();
							agent.agentHitboxScript.UpdateAnim();
						}
					}
					// Applies to every agent. For NPCs, the first player whose character name
					// matches supplies the custom data. For players, the custom data is filled
					// from the agent's current stats, special ability and traits. Traits already
					// listed are not added again.
					if (agent.customCharacterData.characterName != oma.realName)
					{
						agent.customCharacterData.characterName = oma.realName;
						agent.agentRealName = oma.realName;
						if (agent.isPlayer == 0 && !agent.isDummy)
						{
							for (int i = 0; i < gc.playerAgentList.Count; i++)
							{
								if (gc.playerAgentList[i].customCharacterData.characterName == agent.customCharacterData.characterName)
								{
									SetCustomAgentData(gc.playerAgentList[i]);
									break;
								}
							}
						}
						else if (agent.isPlayer != 0 && !agent.isDummy)
						{
							if (agent.inventory.equippedSpecialAbility != null)
							{
								agent.customCharacterData.specialAbility = agent.inventory.equippedSpecialAbility.invItemName;
							}
							agent.customCharacterData.strength = agent.strengthStatMod;
							agent.customCharacterData.endurance = agent.enduranceStatMod;
							agent.customCharacterData.accuracy = agent.accuracyStatMod;
							agent.customCharacterData.speed = agent.speedStatMod;
							foreach (Trait trait in agent.statusEffects.TraitList)
							{
								if (!agent.customCharacterData.traits.Contains(trait.traitName))
								{
									agent.customCharacterData.traits.Add(trait.traitName);
								}
							}
						}
					}
				}
				// Remote agents end here. The quest code below runs only for the local player.
				return;
			}
			// Finds the host player by scanning for `oma.hostPlayer`. This happens only while
			// `gc.hostPlayer` is unset, and any exception is swallowed.
			if (agent.localPlayer)
			{
				try
				{
					if (gc.hostPlayer == null)
					{
						for (int j = 0; j < gc.playerAgentList.Count; j++)
						{
							if (gc.playerAgentList[j].oma.hostPlayer)
							{
								gc.hostPlayer = gc.playerAgentList[j];
								break;
							}
						}
					}
				}
				catch
				{
				}
				// Copies the host's four quest statuses into quest slots 0 to 3. Empty or null
				// statuses keep the last value. Each slot has its own try, so an exception in one
				// slot, such as an index past the list's end, does not stop the others.
				if (gc.hostPlayer != null)
				{
					string questStatus1 = oma.convertIntToQuestStatus(gc.hostPlayer.oma.questStatus1);
					string questStatus2 = oma.convertIntToQuestStatus(gc.hostPlayer.oma.questStatus2);
					string questStatus3 = oma.convertIntToQuestStatus(gc.hostPlayer.oma.questStatus3);
					string questStatus4 = oma.convertIntToQuestStatus(gc.hostPlayer.oma.questStatus4);
					try
					{
						if (questStatus1 != oma.previousQuestStatus1 && questStatus1 != string.Empty && questStatus1 != null)
						{
							oma.previousQuestStatus1 = questStatus1;
							gc.quests.unchangingQuestList[0].questStatus = questStatus1;
							gc.quests.unchangingQuestList[0].questStatusCode = gc.quests.GetQuestStatusCode(questStatus1);
						}
					}
					catch
					{
					}
					try
					{
						if (questStatus2 != oma.previousQuestStatus2 && questStatus2 != string.Empty && questStatus2 != null)
						{
							oma.previousQuestStatus2 = questStatus2;
							gc.quests.unchangingQuestList[1].questStatus = questStatus2;
							gc.quests.unchangingQuestList[1].questStatusCode = gc.quests.GetQuestStatusCode(questStatus2);
						}
					}
					catch
					{
					}
					try
					{
						if (questStatus3 != oma.previousQuestStatus3 && questStatus3 != string.Empty && questStatus3 != null)
						{
							oma.previousQuestStatus3 = questStatus3;
							gc.quests.unchangingQuestList[2].questStatus = questStatus3;
							gc.quests.unchangingQuestList[2].questStatusCode = gc.quests.GetQuestStatusCode(questStatus3);
						}
					}
					catch
					{
					}
					try
					{
						if (questStatus4 != oma.previousQuestStatus4 && questStatus4 != string.Empty && questStatus4 != null)
						{
							oma.previousQuestStatus4 = questStatus4;
							gc.quests.unchangingQuestList[3].questStatus = questStatus4;
							gc.quests.unchangingQuestList[3].questStatusCode = gc.quests.GetQuestStatusCode(questStatus4);
						}
					}
					catch
					{
					}
				}
			}
		}
	}

	/// <summary>
	/// UNET visibility hook. It delegates to DoRebuildObservers and returns its result.
	/// </summary>
	public override bool OnRebuildObservers(HashSet<NetworkConnection> observers, bool initial)
	{
		return DoRebuildObservers(observers, initial);
	}

	/// <summary>
	/// UNET per-connection visibility check. It delegates to DoCheckObserver.
	/// </summary>
	public override bool OnCheckObserver(NetworkConnection newObserver)
	{
		return DoCheckObserver(newObserver);
	}

	/// <summary>
	/// The server broadcasts with the origin flag, and a client asks the server to add. The Cmd
	/// carries no origin flag.
	/// </summary>
	public void AddItem(InvItem item, int fromClientOrServer)
	{
		if (gc.serverPlayer)
		{
			CallRpcAddItem(item.invItemName, item.invItemCount, item.itemNetID, fromClientOrServer);
		}
		else
		{
			CallCmdAddItem(item.invItemName, item.invItemCount, item.itemNetID);
		}
	}

	/// <summary>
	/// Runs on the server. The client's item net ID is stamped onto the added item, so later
	/// destroy-by-ID messages match it.
	/// </summary>
	[Command]
	public void CmdAddItem(string itemName, int itemCount, int itemNetID)
	{
		InvItem invItem = agent.inventory.AddItem(itemName, itemCount);
		if (invItem != null)
		{
			invItem.itemNetID = itemNetID;
		}
	}

	public void CallCmdAddItem(string itemName, int itemCount, int itemNetID)
	{
		CmdAddItem(itemName, itemCount, itemNetID);
	}

	[ClientRpc]
	public void RpcAddItem(string itemName, int itemCount, int itemNetID, int fromClientOrServer)
	{
		// Skips the server. It also skips the local player when the flag is 0 and the item is
		// already held. Example: the local player holds the item and the flag is 0, so nothing
		// happens; with flag 1 the item is added again.
		if (!gc.serverPlayer && !(agent.localPlayer && fromClientOrServer == 0 && agent.inventory.FindItem(itemName) != null))
		{
			InvItem invItem = agent.inventory.AddItem(itemName, itemCount);
			if (invItem != null)
			{
				invItem.itemNetID = itemNetID;
			}
		}
	}

	public void CallRpcAddItem(string itemName, int itemCount, int itemNetID, int fromClientOrServer)
	{
		RpcAddItem(itemName, itemCount, itemNetID, fromClientOrServer);
	}

	/// <summary>
	/// A client's local player sends its starting inventory as two index-aligned arrays of names
	/// and counts. Slots with a null name are skipped.
	/// </summary>
	public void AddItemsPlayerStart()
	{
		if (!gc.serverPlayer && agent.localPlayer)
		{
			List<string> list = new List<string>();
			List<int> list2 = new List<int>();
			for (int i = 0; i < agent.inventory.InvItemList.Count; i++)
			{
				if (agent.inventory.InvItemList[i].invItemName != null)
				{
					list.Add(agent.inventory.InvItemList[i].invItemName);
					list2.Add(agent.inventory.InvItemList[i].invItemCount);
				}
			}
			CallCmdAddItemsPlayerStart(list.ToArray(), list2.ToArray());
		}
	}

	/// <summary>
	/// Names the server already holds are skipped, so a repeated send does not double items.
	/// `itemCounts` must be at least as long as `itemNames`.
	/// </summary>
	[Command]
	public void CmdAddItemsPlayerStart(string[] itemNames, int[] itemCounts)
	{
		for (int i = 0; i < itemNames.Length; i++)
		{
			if (agent.inventory.FindItem(itemNames[i]) == null)
			{
				agent.inventory.AddItemPlayerStart(itemNames[i], itemCounts[i]);
			}
		}
	}

	public void CallCmdAddItemsPlayerStart(string[] itemNames, int[] itemCounts)
	{
		CmdAddItemsPlayerStart(itemNames, itemCounts);
	}

	/// <summary>
	/// Sends the local player's trait names to the server. Only clients do this.
	/// </summary>
	public void AddTraitsPlayerStart()
	{
		if (!gc.serverPlayer && agent.localPlayer)
		{
			List<string> list = new List<string>();
			for (int i = 0; i < agent.statusEffects.TraitList.Count; i++)
			{
				list.Add(agent.statusEffects.TraitList[i].traitName);
			}
			CallCmdAddTraitsPlayerStart(list.ToArray());
		}
	}

	/// <summary>
	/// Traits already present are skipped, so duplicate names add a trait once.
	/// </summary>
	[Command]
	public void CmdAddTraitsPlayerStart(string[] traitNames)
	{
		for (int i = 0; i < traitNames.Length; i++)
		{
			if (!agent.statusEffects.hasTrait(traitNames[i]))
			{
				agent.statusEffects.AddTrait(traitNames[i]);
			}
		}
	}

	public void CallCmdAddTraitsPlayerStart(string[] traitNames)
	{
		CmdAddTraitsPlayerStart(traitNames);
	}

	/// <summary>
	/// Always goes through the Command, by item name and target net ID.
	/// </summary>
	public void GiveItem(InvItem myItem, Agent otherAgent)
	{
		CallCmdGiveItem(myItem.invItemName, otherAgent.objectNetID);
	}

	/// <summary>
	/// If either the target agent or the named item is missing on the server, nothing happens.
	/// </summary>
	[Command]
	public void CmdGiveItem(string itemName, NetworkInstanceId otherAgentID)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(otherAgentID);
		InvItem invItem = agent.inventory.FindItem(itemName);
		if (gameObject != null && invItem != null)
		{
			agent.inventory.GiveItem(invItem, gameObject.GetComponent<Agent>());
		}
	}

	public void CallCmdGiveItem(string itemName, NetworkInstanceId otherAgentID)
	{
		CmdGiveItem(itemName, otherAgentID);
	}

	/// <summary>
	/// Always goes through the Command. `fromClientOrServer` is not sent.
	/// </summary>
	public void DropItem(InvItem item, int fromClientOrServer, bool actionsAfterDrop, Vector2 teleportingItemLocation)
	{
		CallCmdDropItem(item.invItemName, actionsAfterDrop, teleportingItemLocation);
	}

	[Command]
	public void CmdDropItem(string itemName, bool actionsAfterDrop, Vector2 teleportingItemLocation)
	{
		InvItem invItem = agent.inventory.FindItem(itemName);
		if (invItem != null)
		{
			agent.inventory.DropItem(invItem, actionsAfterDrop, teleportingItemLocation);
		}
	}

	public void CallCmdDropItem(string itemName, bool actionsAfterDrop, Vector2 teleportingItemLocation)
	{
		CmdDropItem(itemName, actionsAfterDrop, teleportingItemLocation);
	}

	/// <summary>
	/// Drops the first item found by name, using DropItem's default arguments.
	/// </summary>
	[Command]
	public void CmdSpillItem(string itemName)
	{
		InvItem invItem = agent.inventory.FindItem(itemName);
		if (invItem != null)
		{
			agent.inventory.DropItem(invItem);
		}
	}

	/// <summary>
	/// Calls CmdSpillItem once per name.
	/// </summary>
	[Command]
	public void CmdSpillMultipleItems(string[] itemNames)
	{
		for (int i = 0; i < itemNames.Length; i++)
		{
			CmdSpillItem(itemNames[i]);
		}
	}

	/// <summary>
	/// Removes an item by its net ID. The server broadcasts and a client asks the server.
	/// </summary>
	public void DestroyInvItem(InvItem item)
	{
		if (gc.serverPlayer)
		{
			CallRpcDestroyInvItem(item.itemNetID);
		}
		else
		{
			CallCmdDestroyInvItem(item.itemNetID);
		}
	}

	/// <summary>
	/// Linear scan for the first slot with this net ID and a non-null name. Slots with a null name
	/// are treated as empty. Returns null when nothing matches.
	/// </summary>
	private InvItem FindInvItemByNetID(int itemNetID)
	{
		for (int i = 0; i < agent.inventory.InvItemList.Count; i++)
		{
			if (agent.inventory.InvItemList[i].itemNetID == itemNetID && agent.inventory.InvItemList[i].invItemName != null)
			{
				return agent.inventory.InvItemList[i];
			}
		}
		return null;
	}

	[Command]
	public void CmdDestroyInvItem(int itemNetID)
	{
		InvItem invItem = FindInvItemByNetID(itemNetID);
		if (invItem != null)
		{
			agent.inventory.DestroyItem(invItem);
		}
	}

	public void CallCmdDestroyInvItem(int itemNetID)
	{
		CmdDestroyInvItem(itemNetID);
	}

	/// <summary>
	/// Clients reuse CmdDestroyInvItem's lookup and destroy.
	/// </summary>
	[ClientRpc]
	public void RpcDestroyInvItem(int itemNetID)
	{
		if (!gc.serverPlayer)
		{
			CmdDestroyInvItem(itemNetID);
		}
	}

	public void CallRpcDestroyInvItem(int itemNetID)
	{
		RpcDestroyInvItem(itemNetID);
	}

	/// <summary>
	/// Removes the first item with this name, if any.
	/// </summary>
	[Command]
	public void CmdDestroyInvItemByName(string itemName)
	{
		InvItem invItem = agent.inventory.FindItem(itemName);
		if (invItem != null)
		{
			agent.inventory.DestroyItem(invItem);
		}
	}

	/// <summary>
	/// On clients, hands the name to CmdDestroyInvItemByName.
	/// </summary>
	[ClientRpc]
	public void RpcDestroyInvItemByName(string itemName)
	{
		if (!gc.serverPlayer)
		{
			CmdDestroyInvItemByName(itemName);
		}
	}

	/// <summary>
	/// A client only sends for its own local player. Remote agents on a client are updated through
	/// the Rpc instead.
	/// </summary>
	public void EquipItem(InvItem item, bool sfx)
	{
		if (gc.serverPlayer)
		{
			CallRpcEquipItem(item.invItemName, sfx);
		}
		else if (agent.localPlayer)
		{
			CallCmdEquipItem(item.invItemName, sfx);
		}
	}

	/// <summary>
	/// Resolves the item in order: the given item, then a lookup by name, then adding one copy. If
	/// all three fail it returns. Contents are added only if not already present. A head wearable
	/// goes to the head slot, another wearable to the body slot, and anything else is equipped as a
	/// weapon.
	/// </summary>
	public void EquipItem2(string itemName, InvItem item, string contents, NetworkInstanceId itemOwnerID, bool sfx)
	{
		if (item == null)
		{
			item = agent.inventory.FindItem(itemName);
		}
		if (item == null)
		{
			item = agent.inventory.AddItem(itemName, 1);
		}
		if (item == null)
		{
			return;
		}
		if (contents != string.Empty && contents != null && !item.contents.Contains(contents))
		{
			item.contents.Add(contents);
		}
		if (item.itemType == "Wearable" && item.isArmorHead)
		{
			agent.inventory.EquipArmorHead(item, sfx);
		}
		else if (item.itemType == "Wearable")
		{
			agent.inventory.EquipArmor(item, sfx);
		}
		else
		{
			agent.inventory.EquipWeapon(item, sfx);
		}
	}

	[Command]
	public void CmdEquipItem(string itemName, bool sfx)
	{
		// Equips on the server by name.
		EquipItem2(itemName, null, string.Empty, NetworkInstanceId.Invalid, sfx);
	}

	public void CallCmdEquipItem(string itemName, bool sfx)
	{
		CmdEquipItem(itemName, sfx);
	}

	/// <summary>
	/// The server and the local player already equipped the item, so only remote copies on clients
	/// act.
	/// </summary>
	[ClientRpc]
	public void RpcEquipItem(string itemName, bool sfx)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			EquipItem2(itemName, null, string.Empty, NetworkInstanceId.Invalid, sfx);
		}
	}

	public void CallRpcEquipItem(string itemName, bool sfx)
	{
		RpcEquipItem(itemName, sfx);
	}

	/// <summary>
	/// Same as CmdEquipItem, but also adds the given contents to the item.
	/// </summary>
	[Command]
	public void CmdEquipItemWithContent(string itemName, string contents, bool sfx)
	{
		EquipItem2(itemName, null, contents, NetworkInstanceId.Invalid, sfx);
	}

	[ClientRpc]
	public void RpcEquipItemWithContent(string itemName, string contents, bool sfx)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			EquipItem2(itemName, null, contents, NetworkInstanceId.Invalid, sfx);
		}
	}

	/// <summary>
	/// Equips the named item on the server without sound.
	/// </summary>
	[Command]
	public void CmdEquipTossItem(string itemName)
	{
		EquipItem2(itemName, null, string.Empty, NetworkInstanceId.Invalid, false);
	}

	[ClientRpc]
	public void RpcEquipTossItem(string itemName)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			EquipItem2(itemName, null, string.Empty, NetworkInstanceId.Invalid, false);
		}
	}

	/// <summary>
	/// Only wearables are handled, head before body. Any other item type sends nothing.
	/// </summary>
	public void UnequipItem(InvItem item)
	{
		if (item.itemType == "Wearable" && item.isArmorHead)
		{
			if (gc.serverPlayer)
			{
				CallRpcUnequipArmorHead();
			}
			else
			{
				CallCmdUnequipArmorHead();
			}
		}
		else if (item.itemType == "Wearable")
		{
			if (gc.serverPlayer)
			{
				CallRpcUnequipArmor();
			}
			else
			{
				CallCmdUnequipArmor();
			}
		}
	}

	/// <summary>
	/// The server unequips, then broadcasts so the remote copies on clients follow.
	/// </summary>
	[Command]
	public void CmdUnequipArmor()
	{
		agent.inventory.UnequipArmor(false, true);
		CallRpcUnequipArmor();
	}

	public void CallCmdUnequipArmor()
	{
		CmdUnequipArmor();
	}

	/// <summary>
	/// Skips the server and the local player, who have already unequipped.
	/// </summary>
	[ClientRpc]
	public void RpcUnequipArmor()
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.inventory.UnequipArmor(false, true);
		}
	}

	public void CallRpcUnequipArmor()
	{
		RpcUnequipArmor();
	}

	/// <summary>
	/// Same as CmdUnequipArmor, for the head slot.
	/// </summary>
	[Command]
	public void CmdUnequipArmorHead()
	{
		agent.inventory.UnequipArmorHead(false, true);
		CallRpcUnequipArmorHead();
	}

	public void CallCmdUnequipArmorHead()
	{
		CmdUnequipArmorHead();
	}

	/// <summary>
	/// Same as RpcUnequipArmor, for the head slot.
	/// </summary>
	[ClientRpc]
	public void RpcUnequipArmorHead()
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.inventory.UnequipArmorHead(false, true);
		}
	}

	public void CallRpcUnequipArmorHead()
	{
		RpcUnequipArmorHead();
	}

	/// <summary>
	/// On clients, re-equips the synced weapon by name, adding it if it is missing.
	/// </summary>
	private void LoadEquippedWeaponContent()
	{
		if (!gc.serverPlayer && oma.equippedWeapon != string.Empty && oma.equippedWeapon != null)
		{
			EquipItem2(oma.equippedWeapon, null, string.Empty, NetworkInstanceId.Invalid, false);
		}
	}

	/// <summary>
	/// Hides the gun on the server, then on remote copies.
	/// </summary>
	[Command]
	public void CmdHideGun()
	{
		agent.gun.HideGun();
		CallRpcHideGun();
	}

	[ClientRpc]
	public void RpcHideGun()
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.gun.HideGun();
		}
	}

	public void CallRpcHideGun()
	{
		RpcHideGun();
	}

	/// <summary>
	/// Unlike most handlers here, this one also runs on the local player.
	/// </summary>
	[ClientRpc]
	public void RpcSubtractFromItemCount(string itemName, int amount)
	{
		if (!gc.serverPlayer)
		{
			InvItem invItem = agent.inventory.FindItem(itemName);
			if (invItem != null)
			{
				agent.inventory.SubtractFromItemCount(invItem, amount);
			}
		}
	}

	public void CallRpcSubtractFromItemCount(string itemName, int amount)
	{
		RpcSubtractFromItemCount(itemName, amount);
	}

	/// <summary>
	/// The equipped weapon's contents are replaced by this single entry.
	/// </summary>
	[ClientRpc]
	public void RpcFillWaterPistol(string contents)
	{
		if (!gc.serverPlayer && agent.inventory.equippedWeapon != null)
		{
			agent.inventory.equippedWeapon.contents.Clear();
			agent.inventory.equippedWeapon.contents.Add(contents);
		}
	}

	public void CallRpcFillWaterPistol(string contents)
	{
		RpcFillWaterPistol(contents);
	}

	/// <summary>
	/// On clients, marks the named syringe as identified.
	/// </summary>
	[ClientRpc]
	public void RpcIdentifySyringe(string syringeName)
	{
		if (!gc.serverPlayer)
		{
			agent.statusEffects.IdentifySyringe(syringeName);
		}
	}

	/// <summary>
	/// Replays an item use on remote copies, if they hold the item.
	/// </summary>
	[ClientRpc]
	public void RpcItemFunction(string itemName, string functionType)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			InvItem invItem = agent.inventory.FindItem(itemName);
			if (invItem != null)
			{
				invItem.itemFunctions.UseItem(invItem, agent);
			}
		}
	}

	/// <summary>
	/// The server trusts the client's net ID, writing it onto the item found by name before using
	/// it.
	/// </summary>
	[Command]
	public void CmdClientUseItem(int itemNetID, string itemName)
	{
		InvItem invItem = agent.inventory.FindItem(itemName);
		if (invItem != null)
		{
			invItem.itemNetID = itemNetID;
			invItem.itemFunctions.UseItem(invItem, agent);
		}
	}

	public void CallCmdClientUseItem(int itemNetID, string itemName)
	{
		CmdClientUseItem(itemNetID, itemName);
	}

	/// <summary>
	/// Destroys a world item by net ID, if the server still has it.
	/// </summary>
	[Command]
	public void CmdDestroyItemFromClient(NetworkInstanceId itemID)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(itemID);
		if (gameObject != null)
		{
			gameObject.GetComponent<Item>().DestroyMe();
		}
	}

	public void CallCmdDestroyItemFromClient(NetworkInstanceId itemID)
	{
		CmdDestroyItemFromClient(itemID);
	}

	/// <summary>
	/// Depletes the melee weapon of any agent found by ID. The agent does not have to be this one.
	/// </summary>
	[Command]
	public void CmdDepleteMelee(NetworkInstanceId agentID, int amount)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(agentID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			component.inventory.DepleteMelee(amount);
		}
	}

	public void CallCmdDepleteMelee(NetworkInstanceId agentID, int amount)
	{
		CmdDepleteMelee(agentID, amount);
	}

	/// <summary>
	/// The four stat setters share one shape. The server broadcasts, a client sends a Cmd, and both
	/// ends call the agent's setter with false.
	/// </summary>
	public void SetStrength(int strengthNum)
	{
		if (gc.serverPlayer)
		{
			CallRpcSetStrength(strengthNum);
		}
		else
		{
			CallCmdSetStrength(strengthNum);
		}
	}

	/// <summary>
	/// Applies strength on the server.
	/// </summary>
	[Command]
	public void CmdSetStrength(int strengthNum)
	{
		agent.SetStrength(strengthNum, false);
	}

	public void CallCmdSetStrength(int strengthNum)
	{
		CmdSetStrength(strengthNum);
	}

	/// <summary>
	/// Applies strength on remote copies, skipping the server and the local player.
	/// </summary>
	[ClientRpc]
	public void RpcSetStrength(int strengthNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.SetStrength(strengthNum, false);
		}
	}

	public void CallRpcSetStrength(int strengthNum)
	{
		RpcSetStrength(strengthNum);
	}

	/// <summary>
	/// The Backup variants write the stat modifier field directly, without going through the
	/// agent's setter.
	/// </summary>
	[Command]
	public void CmdSetStrengthBackup(int strengthNum)
	{
		agent.strengthStatMod = strengthNum;
	}

	/// <summary>
	/// Writes strength on remote copies only.
	/// </summary>
	[ClientRpc]
	public void RpcSetStrengthBackup(int strengthNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.strengthStatMod = strengthNum;
		}
	}

	public void SetEndurance(int enduranceNum)
	{
		if (gc.serverPlayer)
		{
			CallRpcSetEndurance(enduranceNum);
		}
		else
		{
			CallCmdSetEndurance(enduranceNum);
		}
	}

	/// <summary>
	/// Applies endurance on the server.
	/// </summary>
	[Command]
	public void CmdSetEndurance(int enduranceNum)
	{
		agent.SetEndurance(enduranceNum, false);
	}

	public void CallCmdSetEndurance(int enduranceNum)
	{
		CmdSetEndurance(enduranceNum);
	}

	/// <summary>
	/// Applies endurance on remote copies, skipping the server and the local player.
	/// </summary>
	[ClientRpc]
	public void RpcSetEndurance(int enduranceNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.SetEndurance(enduranceNum, false);
		}
	}

	public void CallRpcSetEndurance(int enduranceNum)
	{
		RpcSetEndurance(enduranceNum);
	}

	/// <summary>
	/// Writes the endurance modifier directly on the server.
	/// </summary>
	[Command]
	public void CmdSetEnduranceBackup(int enduranceNum)
	{
		agent.enduranceStatMod = enduranceNum;
	}

	/// <summary>
	/// Writes endurance on remote copies only.
	/// </summary>
	[ClientRpc]
	public void RpcSetEnduranceBackup(int enduranceNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.enduranceStatMod = enduranceNum;
		}
	}

	public void SetAccuracy(int accuracyNum)
	{
		if (gc.serverPlayer)
		{
			CallRpcSetAccuracy(accuracyNum);
		}
		else
		{
			CallCmdSetAccuracy(accuracyNum);
		}
	}

	/// <summary>
	/// Applies accuracy on the server.
	/// </summary>
	[Command]
	public void CmdSetAccuracy(int accuracyNum)
	{
		agent.SetAccuracy(accuracyNum, false);
	}

	public void CallCmdSetAccuracy(int accuracyNum)
	{
		CmdSetAccuracy(accuracyNum);
	}

	/// <summary>
	/// Applies accuracy on remote copies, skipping the server and the local player.
	/// </summary>
	[ClientRpc]
	public void RpcSetAccuracy(int accuracyNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.SetAccuracy(accuracyNum, false);
		}
	}

	public void CallRpcSetAccuracy(int accuracyNum)
	{
		RpcSetAccuracy(accuracyNum);
	}

	/// <summary>
	/// Writes the accuracy modifier directly on the server.
	/// </summary>
	[Command]
	public void CmdSetAccuracyBackup(int accuracyNum)
	{
		agent.accuracyStatMod = accuracyNum;
	}

	/// <summary>
	/// Writes accuracy on remote copies only.
	/// </summary>
	[ClientRpc]
	public void RpcSetAccuracyBackup(int accuracyNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.accuracyStatMod = accuracyNum;
		}
	}

	public void SetSpeed(int speedNum)
	{
		if (gc.serverPlayer)
		{
			CallRpcSetSpeed(speedNum);
		}
		else
		{
			CallCmdSetSpeed(speedNum);
		}
	}

	/// <summary>
	/// Applies speed on the server.
	/// </summary>
	[Command]
	public void CmdSetSpeed(int speedNum)
	{
		agent.SetSpeed(speedNum, false);
	}

	public void CallCmdSetSpeed(int speedNum)
	{
		CmdSetSpeed(speedNum);
	}

	/// <summary>
	/// Applies speed on remote copies, skipping the server and the local player.
	/// </summary>
	[ClientRpc]
	public void RpcSetSpeed(int speedNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.SetSpeed(speedNum, false);
		}
	}

	public void CallRpcSetSpeed(int speedNum)
	{
		RpcSetSpeed(speedNum);
	}

	/// <summary>
	/// Writes the speed modifier directly on the server.
	/// </summary>
	[Command]
	public void CmdSetSpeedBackup(int speedNum)
	{
		agent.speedStatMod = speedNum;
	}

	/// <summary>
	/// Writes speed on remote copies only.
	/// </summary>
	[ClientRpc]
	public void RpcSetSpeedBackup(int speedNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.speedStatMod = speedNum;
		}
	}

	/// <summary>
	/// On the server this only broadcasts. The Rpc handler skips the server, so the server's chest
	/// is not changed by this call.
	/// </summary>
	public void TakeItemFromChest(ObjectReal myChest, string itemName)
	{
		if (gc.serverPlayer)
		{
			CallRpcTakeItemFromChest(myChest.objectNetID, itemName);
		}
		else
		{
			CallCmdTakeItemFromChest(myChest.objectNetID, itemName);
		}
	}

	/// <summary>
	/// Removes the item from the server's chest and broadcasts only if the item was found. A
	/// missing chest or item sends nothing.
	/// </summary>
	[Command]
	public void CmdTakeItemFromChest(NetworkInstanceId chestID, string itemName)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(chestID);
		if (gameObject != null)
		{
			ObjectReal component = gameObject.GetComponent<ObjectReal>();
			InvItem invItem = component.objectInvDatabase.FindItem(itemName);
			if (invItem != null)
			{
				component.objectInvDatabase.DestroyItem(invItem);
				CallRpcTakeItemFromChest(chestID, itemName);
			}
		}
	}

	public void CallCmdTakeItemFromChest(NetworkInstanceId chestID, string itemName)
	{
		CmdTakeItemFromChest(chestID, itemName);
	}

	/// <summary>
	/// Clients each remove the first matching item from their own copy of the chest.
	/// </summary>
	[ClientRpc]
	public void RpcTakeItemFromChest(NetworkInstanceId chestID, string itemName)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(chestID);
			if (gameObject != null)
			{
				ObjectReal component = gameObject.GetComponent<ObjectReal>();
				InvItem invItem = component.objectInvDatabase.FindItem(itemName);
				if (invItem != null)
				{
					component.objectInvDatabase.DestroyItem(invItem);
				}
			}
		}
	}

	public void CallRpcTakeItemFromChest(NetworkInstanceId chestID, string itemName)
	{
		RpcTakeItemFromChest(chestID, itemName);
	}

	/// <summary>
	/// On clients, stops the player from interacting with the chest.
	/// </summary>
	[ClientRpc]
	public void RpcMakeChestNonInteractable(NetworkInstanceId chestID)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(chestID);
			if (gameObject != null)
			{
				gameObject.GetComponent<PlayfieldObject>().interactable = false;
			}
		}
	}

	public void CallRpcMakeChestNonInteractable(NetworkInstanceId chestID)
	{
		RpcMakeChestNonInteractable(chestID);
	}

	/// <summary>
	/// `specialNPC` selects the shopkeeper's special inventory instead of its normal one. Each take
	/// removes one unit.
	/// </summary>
	public void TakeItemFromShop(Agent shopAgent, string itemName, bool specialNPC)
	{
		if (gc.serverPlayer)
		{
			CallRpcTakeItemFromShop(shopAgent.objectNetID, itemName, specialNPC);
		}
		else
		{
			CallCmdTakeItemFromShop(shopAgent.objectNetID, itemName, specialNPC);
		}
	}

	/// <summary>
	/// Subtracts one unit on the server, then broadcasts so clients subtract it too.
	/// </summary>
	[Command]
	public void CmdTakeItemFromShop(NetworkInstanceId shopAgentID, string itemName, bool specialNPC)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(shopAgentID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			InvDatabase invDatabase = specialNPC ? component.specialInvDatabase : component.inventory;
			InvItem invItem = invDatabase.FindItem(itemName);
			if (invItem != null)
			{
				invDatabase.SubtractFromItemCount(invItem, 1);
				CallRpcTakeItemFromShop(shopAgentID, itemName, specialNPC);
			}
		}
	}

	public void CallCmdTakeItemFromShop(NetworkInstanceId shopAgentID, string itemName, bool specialNPC)
	{
		CmdTakeItemFromShop(shopAgentID, itemName, specialNPC);
	}

	/// <summary>
	/// Clients subtract one unit from their copy of the shop.
	/// </summary>
	[ClientRpc]
	public void RpcTakeItemFromShop(NetworkInstanceId shopAgentID, string itemName, bool specialNPC)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(shopAgentID);
			if (gameObject != null)
			{
				Agent component = gameObject.GetComponent<Agent>();
				InvDatabase invDatabase = specialNPC ? component.specialInvDatabase : component.inventory;
				InvItem invItem = invDatabase.FindItem(itemName);
				if (invItem != null)
				{
					invDatabase.SubtractFromItemCount(invItem, 1);
				}
			}
		}
	}

	public void CallRpcTakeItemFromShop(NetworkInstanceId shopAgentID, string itemName, bool specialNPC)
	{
		RpcTakeItemFromShop(shopAgentID, itemName, specialNPC);
	}

	/// <summary>
	/// Always goes through the Command.
	/// </summary>
	public void TakeItemFromAgent(Agent otherAgent, string itemName)
	{
		CallCmdTakeItemFromAgent(otherAgent.objectNetID, itemName);
	}

	/// <summary>
	/// Unlike the shop, this destroys the whole item rather than one unit, then broadcasts.
	/// </summary>
	[Command]
	public void CmdTakeItemFromAgent(NetworkInstanceId otherAgentID, string itemName)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(otherAgentID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			InvItem invItem = component.inventory.FindItem(itemName);
			if (invItem != null)
			{
				component.inventory.DestroyItem(invItem);
				CallRpcTakeItemFromAgent(otherAgentID, itemName);
			}
		}
	}

	public void CallCmdTakeItemFromAgent(NetworkInstanceId otherAgentID, string itemName)
	{
		CmdTakeItemFromAgent(otherAgentID, itemName);
	}

	/// <summary>
	/// Clients destroy the item from their copy of the other agent.
	/// </summary>
	[ClientRpc]
	public void RpcTakeItemFromAgent(NetworkInstanceId otherAgentID, string itemName)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(otherAgentID);
			if (gameObject != null)
			{
				Agent component = gameObject.GetComponent<Agent>();
				InvItem invItem = component.inventory.FindItem(itemName);
				if (invItem != null)
				{
					component.inventory.DestroyItem(invItem);
				}
			}
		}
	}

	public void CallRpcTakeItemFromAgent(NetworkInstanceId otherAgentID, string itemName)
	{
		RpcTakeItemFromAgent(otherAgentID, itemName);
	}

	/// <summary>
	/// Steals `stealCount` units from this agent for the stealing agent. The server sends only an
	/// Rpc, handled just by the owning client. A client sends a Cmd.
	/// </summary>
	public void TakeItemFromPlayer(InvItem invItem, int stealCount, Agent stealingAgent)
	{
		if (gc.serverPlayer)
		{
			CallRpcTakeItemFromPlayer(invItem.invItemName, stealCount, stealingAgent.objectNetID);
		}
		else
		{
			CallCmdTakeItemFromPlayer(invItem.invItemName, stealCount, stealingAgent.objectNetID);
		}
	}

	/// <summary>
	/// If the item or the thief is missing, the thief gets a "CantDo" status text. Otherwise the
	/// count moves from this agent to the thief on the server, with no broadcast from here.
	/// </summary>
	[Command]
	public void CmdTakeItemFromPlayer(string itemName, int stealCount, NetworkInstanceId stealingAgentID)
	{
		InvItem invItem = agent.inventory.FindItem(itemName);
		GameObject gameObject = NetworkServer.FindLocalObject(stealingAgentID);
		if (invItem == null || gameObject == null)
		{
			CallCmdTakeItemFromPlayerFail(stealingAgentID);
			return;
		}
		agent.inventory.SubtractFromItemCount(invItem, stealCount);
		gameObject.GetComponent<Agent>().inventory.AddItem(itemName, stealCount);
	}

	public void CallCmdTakeItemFromPlayer(string itemName, int stealCount, NetworkInstanceId stealingAgentID)
	{
		CmdTakeItemFromPlayer(itemName, stealCount, stealingAgentID);
	}

	/// <summary>
	/// Only the client whose local player is the victim subtracts the stolen count.
	/// </summary>
	[ClientRpc]
	public void RpcTakeItemFromPlayer(string itemName, int stealCount, NetworkInstanceId stealingAgentID)
	{
		if (!gc.serverPlayer && agent.localPlayer)
		{
			InvItem invItem = agent.inventory.FindItem(itemName);
			if (invItem != null)
			{
				agent.inventory.SubtractFromItemCount(invItem, stealCount);
			}
		}
	}

	public void CallRpcTakeItemFromPlayer(string itemName, int stealCount, NetworkInstanceId stealingAgentID)
	{
		RpcTakeItemFromPlayer(itemName, stealCount, stealingAgentID);
	}

	/// <summary>
	/// Shows the "CantDo" status text over the agent that tried to steal.
	/// </summary>
	[Command]
	public void CmdTakeItemFromPlayerFail(NetworkInstanceId stealingAgentID)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(stealingAgentID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			gc.spawnerMain.SpawnStatusText(component, "CantDo", string.Empty);
		}
	}

	public void CallCmdTakeItemFromPlayerFail(NetworkInstanceId stealingAgentID)
	{
		CmdTakeItemFromPlayerFail(stealingAgentID);
	}

	/// <summary>
	/// Changes health by `healthNum` for every living agent employed by this one.
	/// </summary>
	[Command]
	public void CmdGiveFollowersHealth(int healthNum)
	{
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent2 = gc.agentList[i];
			if (agent2.employer == agent && !agent2.dead)
			{
				agent2.statusEffects.ChangeHealth(healthNum);
			}
		}
	}

	public void CallCmdGiveFollowersHealth(int healthNum)
	{
		CmdGiveFollowersHealth(healthNum);
	}

	/// <summary>
	/// Destroys the item locally by net ID, with no network message.
	/// </summary>
	public void DestroyItem(int itemNetID)
	{
		InvItem invItem = FindInvItemByNetID(itemNetID);
		if (invItem != null)
		{
			agent.inventory.DestroyItem(invItem);
		}
	}
}
