/*
 * Routes chat, chat commands and a set of gameplay events between the host and clients through
 * UnityEngine.Networking. Most networked actions follow one pattern: the caller acts locally, then
 * the host sends a [ClientRpc] while a client sends a [Command] whose server body repeats the
 * action and rebroadcasts; the Rpc bodies skip the host and the owning local player, who have
 * already acted. Strings such as relationship names, check types, animation names and screen
 * effect names are packed into small integers for the wire and unpacked by a matching table on the
 * receiving side, so each pair of tables must change together. Kick and ban handling, available to
 * the host, flags the target agent, records bans in session lists and disconnects it by its index
 * in the network manager's agent list.
 */
using Steamworks;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Builds the text for a slash command or the "Welcome" notice, runs any kick or ban it names,
	/// and appends the result to the chat log. Commands are handled only on this machine; nothing
	/// here is sent to other players.
	/// </summary>
	public void ShowChatCommand(string myMessage)
	{
		// Colour tag for this object's own agent, used only by the /me emote format further down.
		string chatColor = GetChatPlayerColor(this.agent.playerColor);
		// Stays empty unless a branch fills it; an empty result means no sound plays and nothing
		// is added to the log.
		string chatText = string.Empty;
		if (myMessage != null)
		{
			// The chain compares whole messages, so "/kick" and "/kick 2" take different branches
			// and a message with extra words matches none of them. Messages that fall through can
			// still be handled by the Contains checks after the chain.
			if (!(myMessage == "Welcome"))
			{
				if (!(myMessage == "/help"))
				{
					if (!(myMessage == "/ping"))
					{
						if (!(myMessage == "/who"))
						{
							if (!(myMessage == "/invite"))
							{
								// "/cheat" matches here and takes no action, leaving chatText
								// empty.
								if (!(myMessage == "/cheat"))
								{
									if (!(myMessage == "/kick"))
									{
										if (!(myMessage == "/kick 1"))
										{
											if (!(myMessage == "/kick 2"))
											{
												if (!(myMessage == "/kick 3"))
												{
													if (!(myMessage == "/kick 4"))
													{
														if (!(myMessage == "/ban"))
														{
															if (!(myMessage == "/ban 1"))
															{
																if (!(myMessage == "/ban 2"))
																{
																	if (!(myMessage == "/ban 3"))
																	{
																		if (myMessage == "/ban 4")
																		{
																			// Ban by colour slot: "/ban 4" bans the first other
																			// player whose playerColor is 4, as KickPlayerNum
																			// searches by colour.
																			this.KickPlayerNum(4, true);
																		}
																	}
																	else
																	{
																		this.KickPlayerNum(3, true);
																	}
																}
																else
																{
																	this.KickPlayerNum(2, true);
																}
															}
															else
															{
																this.KickPlayerNum(1, true);
															}
														}
														else if (this.gc.serverPlayer)
														{
															// Only the host gets the ban list; on a client
															// "/ban" leaves chatText empty and shows nothing.
															chatText += this.gc.nameDB.GetName("WhichPlayerBan", "Interface");
															bool foundPlayerToBan = false;
															for (int i = 0; i < this.gc.playerAgentList.Count; i++)
															{
																Agent agent = this.gc.playerAgentList[i];
																// The host's own agent is left out, so it never
																// appears as a ban candidate.
																if (agent != this.agent.gc.playerAgent)
																{
																	foundPlayerToBan = true;
																	string chatPlayerColor = GetChatPlayerColor(this.gc.playerAgentList[i].playerColor);
																	// Entries after list index 0 start on a new line,
																	// below the header text from the name database.
																	if (i > 0)
																	{
																		chatText += "\n";
																	}
																	// Each entry reads as the colour number then the
																	// unique ID inside a colour tag, for example colour
																	// 2 with ID "P2" gives "<color=...>2. P2</color>",
																	// which is the number "/ban 2" expects.
																	chatText = string.Concat(new object[]
																	{
																		chatText,
																		"<color=",
																		chatPlayerColor,
																		">",
																		this.gc.playerAgentList[i].playerColor,
																		". ",
																		this.gc.playerAgentList[i].playerUniqueID,
																		"</color>"
																	});
																	// A real name is appended in brackets only when it
																	// is set and not the "E_" value.
																	if (this.gc.playerAgentList[i].agentRealName != "E_" && this.gc.playerAgentList[i].agentRealName != string.Empty && this.gc.playerAgentList[i].agentRealName != null)
																	{
																		chatText = chatText + " (" + this.gc.playerAgentList[i].agentRealName + ")";
																	}
																}
															}
															// Set only when some other player was listed, so a
															// host alone in the game gets the "no players" line
															// under the header.
															if (!foundPlayerToBan)
															{
																chatText = chatText + "\n" + this.gc.nameDB.GetName("NoPlayersToBan", "Interface");
															}
														}
													}
													else
													{
														// Kick, not ban, by colour slot; the false argument
														// keeps the player off the ban lists.
														this.KickPlayerNum(4, false);
													}
												}
												else
												{
													this.KickPlayerNum(3, false);
												}
											}
											else
											{
												this.KickPlayerNum(2, false);
											}
										}
										else
										{
											this.KickPlayerNum(1, false);
										}
									}
									else if (this.gc.serverPlayer)
									{
										chatText += this.gc.nameDB.GetName("WhichPlayerKick", "Interface");
										bool foundPlayerToKick = false;
										for (int j = 0; j < this.gc.playerAgentList.Count; j++)
										{
											Agent agent2 = this.gc.playerAgentList[j];
											if (agent2 != this.agent.gc.playerAgent)
											{
												foundPlayerToKick = true;
												string chatPlayerColor2 = GetChatPlayerColor(this.gc.playerAgentList[j].playerColor);
												if (j > 0)
												{
													chatText += "\n";
												}
												chatText = string.Concat(new object[]
												{
													chatText,
													"<color=",
													chatPlayerColor2,
													">",
													this.gc.playerAgentList[j].playerColor,
													". ",
													this.gc.playerAgentList[j].playerUniqueID,
													"</color>"
												});
												if (this.gc.playerAgentList[j].agentRealName != "E_" && this.gc.playerAgentList[j].agentRealName != string.Empty && this.gc.playerAgentList[j].agentRealName != null)
												{
													chatText = chatText + " (" + this.gc.playerAgentList[j].agentRealName + ")";
												}
											}
										}
										if (!foundPlayerToKick)
										{
											chatText = chatText + "\n" + this.gc.nameDB.GetName("NoPlayersToKick", "Interface");
										}
									}
								}
							}
							else if (this.gc.sessionDataBig.usingSteam && this.gc.sessionDataBig.multGameType == "Internet" && SteamManager.Initialized)
							{
								// The invite overlay opens only in an internet game run through
								// Steam with the Steam manager initialised; otherwise "/invite"
								// does nothing.
								SteamFriends.ActivateGameOverlay("LobbyInvite");
							}
						}
						else
						{
							// Unlike the kick and ban lists, "/who" includes the local player and
							// shows IDs without colour numbers.
							for (int k = 0; k < this.gc.playerAgentList.Count; k++)
							{
								string chatPlayerColor3 = GetChatPlayerColor(this.gc.playerAgentList[k].playerColor);
								if (k > 0)
								{
									chatText += "\n";
								}
								chatText = chatText + "<color=" + chatPlayerColor3 + ">" + this.gc.playerAgentList[k].playerUniqueID + "</color>";
								if (this.gc.playerAgentList[k].agentRealName != "E_" && this.gc.playerAgentList[k].agentRealName != string.Empty && this.gc.playerAgentList[k].agentRealName != null)
								{
									chatText = chatText + " (" + this.gc.playerAgentList[k].agentRealName + ")";
								}
							}
						}
					}
					else
					{
						// Shows the local player's clientPing value as plain text.
						chatText = this.gc.playerAgent.clientPing.ToString();
					}
				}
				else
				{
					// Joins the localized help lines for the commands, one per line.
					chatText = string.Concat(new object[]
					{
						"",
						this.gc.nameDB.GetName("Chat_HelpKick", "Interface"),
						"\n",
						this.gc.nameDB.GetName("Chat_HelpBan", "Interface"),
						"\n",
						this.gc.nameDB.GetName("Chat_HelpMe", "Interface"),
						"\n",
						this.gc.nameDB.GetName("Chat_HelpWho", "Interface"),
						"\n",
						this.gc.nameDB.GetName("Chat_HelpInvite", "Interface")
					});
				}
			}
			else if (this.gc.consoleVersion)
			{
				// On a console build with none of the three platform flags set, chatText stays
				// empty and no welcome is shown.
				if (this.gc.switchVersion)
				{
					chatText = this.gc.nameDB.GetName("Chat_Welcome_Switch", "Interface");
				}
				else if (this.gc.xboxVersion)
				{
					chatText = this.gc.nameDB.GetName("Chat_Welcome_Xbox", "Interface");
				}
				else if (this.gc.ps4Version)
				{
					chatText = this.gc.nameDB.GetName("Chat_Welcome_PS4", "Interface");
				}
			}
			else
			{
				chatText = this.gc.nameDB.GetName("Chat_Welcome", "Interface");
			}
		}
		// This second stage runs for every message, including those the chain above already
		// handled. Exact forms such as "/kick 2" also contain "/kick ", so they reach KickPlayer
		// as well after KickPlayerNum has run.
		if (myMessage.Contains("/me "))
		{
			// Drops the first four characters: "/me waves" gives "waves", shown in yellow after
			// the sender's coloured ID.
			string emoteText = myMessage.Substring(4);
			chatText = string.Concat(new string[]
			{
				"<color=",
				chatColor,
				">",
				this.agent.playerUniqueID,
				" </color><color=yellow>",
				emoteText,
				"</color>"
			});
		}
		else if (myMessage.Contains("/kick ") && this.gc.serverPlayer)
		{
			// Kick by name: KickPlayer searches the whole message for a player's unique ID.
			this.KickPlayer(myMessage, false);
		}
		else if (myMessage.Contains("/ban ") && this.gc.serverPlayer)
		{
			this.KickPlayer(myMessage, true);
		}
		if (chatText != string.Empty)
		{
			bool scrollToBottom = true;
			// A visible scrollbar with a value other than 0 is taken as the reader having scrolled
			// away, so new text is added without moving the view.
			if (this.gc.chatLog.scrollBar.value != 0f && this.gc.chatLog.scrollBarGo.activeSelf)
			{
				scrollToBottom = false;
			}
			// The sound and the log entry happen together, only when some text was produced.
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "ChatCommand");
			this.gc.chatLog.AddChatlogText(chatText, scrollToBottom);
		}
	}

	/// <summary>
	/// Entry point for text typed into chat. Slash messages stay local as commands; other text is
	/// shown here and then relayed so each peer shows it once.
	/// </summary>
	public void SendChatMessage(string myMessage)
	{
		if (myMessage.ToCharArray()[0] == '/')
		{
			this.ShowChatCommand(myMessage);
		}
		else
		{
			// Removing angle brackets keeps typed text from opening or closing rich-text tags in
			// the chat log, which uses <color> markup.
			myMessage = myMessage.Replace("<", string.Empty);
			myMessage = myMessage.Replace(">", string.Empty);
			this.ShowChatMessage(myMessage);
			// In single player the local display is all that happens.
			if (this.gc.multiplayerMode)
			{
				if (this.gc.serverPlayer)
				{
					// The host broadcasts directly; a client goes through the server command,
					// which shows the text on the host and then broadcasts.
					this.gc.playerAgent.objectMult.CallRpcSendChatMessage(myMessage);
				}
				else
				{
					this.gc.playerAgent.objectMult.CallCmdSendChatMessage(myMessage);
				}
			}
		}
	}

	[Command]
	public void CmdSendChatMessage(string myMessage)
	{
		// Shows the client's message on the host before rebroadcasting it to all clients.
		this.ShowChatMessage(myMessage);
		this.CallRpcSendChatMessage(myMessage);
	}

	public void CallCmdSendChatMessage(string myMessage)
	{
		CmdSendChatMessage(myMessage);
	}

	[ClientRpc]
	public void RpcSendChatMessage(string myMessage)
	{
		// The host already showed the text in the command body, and the sending client showed it
		// before sending, so both are skipped here.
		if (!this.gc.serverPlayer && !this.agent.localPlayer)
		{
			this.ShowChatMessage(myMessage);
		}
	}

	public void CallRpcSendChatMessage(string myMessage)
	{
		RpcSendChatMessage(myMessage);
	}

	/// <summary>
	/// Sends the name database key, not the text, so each receiver looks the key up in its own name
	/// database before showing it.
	/// </summary>
	public void SendChatMessageEmote(string myMessage)
	{
		this.ShowChatMessage(this.gc.nameDB.GetName(myMessage, "Interface"));
		if (this.gc.multiplayerMode)
		{
			if (this.gc.serverPlayer)
			{
				this.gc.playerAgent.objectMult.CallRpcSendChatMessageEmote(myMessage);
			}
			else
			{
				this.gc.playerAgent.objectMult.CallCmdSendChatMessageEmote(myMessage);
			}
		}
	}

	[Command]
	public void CmdSendChatMessageEmote(string myMessage)
	{
		this.ShowChatMessage(this.gc.nameDB.GetName(myMessage, "Interface"));
		this.CallRpcSendChatMessageEmote(myMessage);
	}

	public void CallCmdSendChatMessageEmote(string myMessage)
	{
		CmdSendChatMessageEmote(myMessage);
	}

	[ClientRpc]
	public void RpcSendChatMessageEmote(string myMessage)
	{
		if (!this.gc.serverPlayer && !this.agent.localPlayer)
		{
			this.ShowChatMessage(this.gc.nameDB.GetName(myMessage, "Interface"));
		}
	}

	public void CallRpcSendChatMessageEmote(string myMessage)
	{
		RpcSendChatMessageEmote(myMessage);
	}

	/// <summary>
	/// Host-side kick or ban by name: finds the player whose unique ID occurs in the message, flags
	/// it, optionally records the ban, then disconnects it.
	/// </summary>
	public void KickPlayer(string myMessage, bool isBanned)
	{
		Agent agent = null;
		for (int i = 0; i < this.gc.playerAgentList.Count; i++)
		{
			// Case-insensitive substring match; when several IDs occur in the message, the last
			// match in list order is used.
			if (myMessage.ToLower().Contains(this.gc.playerAgentList[i].playerUniqueID.ToLower()))
			{
				agent = this.gc.playerAgentList[i];
			}
		}
		// No match, or a match on the host's own agent, does nothing.
		if (agent != null && agent != this.gc.playerAgent)
		{
			agent.clientQuitting = true;
			if (isBanned)
			{
				// The address is read from networkConnectionList at the same index the agent holds
				// in agentListSolid, so the two lists are expected to line up.
				for (int j = 0; j < this.gc.networkManagerExtra.agentListSolid.Count; j++)
				{
					if (this.gc.networkManagerExtra.agentListSolid[j] == agent)
					{
						try
						{
							// Any exception in this lookup is swallowed and the loop goes on; the
							// break is reached only after the address check succeeds.
							if (!this.gc.sessionDataBig.banList.Contains(this.gc.networkManagerExtra.networkConnectionList[j].address))
							{
								this.gc.sessionDataBig.banList.Add(this.gc.networkManagerExtra.networkConnectionList[j].address);
							}
							break;
						}
						catch
						{
						}
					}
				}
				// Bans are also recorded by unique ID and by steamID, each only if not already
				// present.
				if (!this.gc.sessionDataBig.banList.Contains(agent.playerUniqueID))
				{
					this.gc.sessionDataBig.banList.Add(agent.playerUniqueID);
				}
				if (!this.gc.sessionDataBig.banList2.Contains(agent.steamID))
				{
					this.gc.sessionDataBig.banList2.Add(agent.steamID);
				}
				agent.clientBeingBanned = true;
			}
			else
			{
				agent.clientBeingKicked = true;
			}
			// Disconnects by the agent's index in agentListSolid; if the agent is not in that
			// list, only the flags above are set.
			for (int k = 0; k < this.gc.networkManagerExtra.agentListSolid.Count; k++)
			{
				if (this.gc.networkManagerExtra.agentListSolid[k] == agent)
				{
					this.gc.networkManagerExtra.DisconnectReal(k);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Kick or ban by colour slot, used by the exact "/kick N" and "/ban N" commands.
	/// </summary>
	public void KickPlayerNum(int myNum, bool isBanned)
	{
		Agent agent = null;
		for (int i = 0; i < this.gc.playerAgentList.Count; i++)
		{
			Agent agent2 = this.gc.playerAgentList[i];
			// Takes the first other player with the given colour; the host's own agent is never
			// chosen.
			if (agent2 != this.agent.gc.playerAgent && agent2.playerColor == myNum)
			{
				agent = agent2;
				break;
			}
		}
		if (agent != null && agent != this.gc.playerAgent)
		{
			agent.clientQuitting = true;
			if (isBanned)
			{
				// Unlike KickPlayer, this path records no connection address, only the unique ID
				// and steamID.
				if (!this.gc.sessionDataBig.banList.Contains(agent.playerUniqueID))
				{
					this.gc.sessionDataBig.banList.Add(agent.playerUniqueID);
				}
				if (!this.gc.sessionDataBig.banList2.Contains(agent.steamID))
				{
					this.gc.sessionDataBig.banList2.Add(agent.steamID);
				}
				agent.clientBeingBanned = true;
			}
			else
			{
				agent.clientBeingKicked = true;
			}
			for (int j = 0; j < this.gc.networkManagerExtra.agentListSolid.Count; j++)
			{
				if (this.gc.networkManagerExtra.agentListSolid[j] == agent)
				{
					this.gc.networkManagerExtra.DisconnectReal(j);
					break;
				}
			}
		}
	}

	public void SetRel(Agent otherAgent, string newRel)
	{
		// Sends only when the relationship actually changes.
		this.SetRel(otherAgent, newRel, false);
	}

	public void SetRel(Agent otherAgent, string newRel, bool mustSendToClient)
	{
		// Only the host in multiplayer sends relationship updates, and never for a dummy agent.
		if (this.gc.multiplayerMode && this.gc.serverPlayer && !this.agent.isDummy)
		{
			// Before loading completes, pairs where either side has playerColor 0 are not sent
			// unless one side has an employer.
			if (!this.gc.loadComplete && (this.agent.playerColor == 0 || otherAgent.playerColor == 0) && this.agent.employer == null && otherAgent.employer == null)
			{
				return;
			}
			// Two non-player agents with no employer are not sent, unless one is an object agent
			// and the level was not recently started.
			if (this.agent.playerColor == 0 && otherAgent.playerColor == 0 && this.agent.employer == null && otherAgent.employer == null && ((!this.agent.objectAgent && !otherAgent.objectAgent) || this.gc.loadLevel.recentlyStartedLevel))
			{
				return;
			}
			// mustSendToClient forces a send even when the relationship is unchanged.
			if (newRel != this.agent.relationships.GetRel(otherAgent) || mustSendToClient)
			{
				int relType = 0;
				// Must match GetRelFromInt; an unrecognised string keeps 0 and so travels as
				// "Aligned".
				switch (newRel)
				{
				case "Aligned":
					relType = 0;
					break;
				case "Loyal":
					relType = 1;
					break;
				case "Friendly":
					relType = 2;
					break;
				case "Submissive":
					relType = 3;
					break;
				case "Neutral":
					relType = 4;
					break;
				case "Annoyed":
					relType = 5;
					break;
				case "Hateful":
					relType = 6;
					break;
				}
				// For another player with colour above 1, the code also calls SetRelPlayer with
				// that player's colour.
				if (otherAgent.playerColor > 1)
				{
					this.agent.objectMult.SetRelPlayer(otherAgent.playerColor, relType);
				}
				// Carries this agent's justHitByAgent3 flag so clients can reproduce it while
				// applying the change.
				this.CallRpcSetRel(otherAgent.objectNetID, relType, this.agent.justHitByAgent3);
			}
		}
	}

	/// <summary>
	/// Inverse of the table in SetRel; any number outside 0 to 6 becomes "Neutral".
	/// </summary>
	public string GetRelFromInt(int relType)
	{
		switch (relType)
		{
		case 0:
			return "Aligned";
		case 1:
			return "Loyal";
		case 2:
			return "Friendly";
		case 3:
			return "Submissive";
		case 4:
			return "Neutral";
		case 5:
			return "Annoyed";
		case 6:
			return "Hateful";
		default:
			return "Neutral";
		}
	}

	[ClientRpc]
	public void RpcSetRel(NetworkInstanceId otherAgentID, int relType, bool justHitByAgent3)
	{
		// Clients apply the change through a coroutine, since the other agent may not have spawned
		// on this client yet.
		if (!this.gc.serverPlayer)
		{
			string relFromInt = this.GetRelFromInt(relType);
			base.StartCoroutine(this.SetRelWhenAgentSpawned(otherAgentID, relFromInt, justHitByAgent3));
		}
	}

	public void CallRpcSetRel(NetworkInstanceId otherAgentID, int relType, bool justHitByAgent3)
	{
		RpcSetRel(otherAgentID, relType, justHitByAgent3);
	}

	/// <summary>
	/// Polls for the other agent's object for up to about 5 seconds and applies the relationship if
	/// it appears; otherwise the update is dropped.
	/// </summary>
	private IEnumerator SetRelWhenAgentSpawned(NetworkInstanceId otherAgentID, string newRel, bool justHitByAgent3)
	{
		float timeWaited = 0f;
		GameObject otherAgentGo;
		do
		{
			otherAgentGo = ClientScene.FindLocalObject(otherAgentID);
			timeWaited += Time.deltaTime;
			// Yields after each attempt, so the lookup runs at most once a frame; at 60 frames per
			// second that is about 300 tries.
			yield return null;
		}
		while (otherAgentGo == null && timeWaited < 5f);
		if (otherAgentGo != null)
		{
			Agent otherAgent = otherAgentGo.GetComponent<Agent>();
			if (justHitByAgent3)
			{
				// Sets the flag only while the relationship is applied and always clears it
				// afterwards, including when it was already true.
				this.agent.justHitByAgent3 = true;
			}
			this.agent.relationships.SetRel(otherAgent, newRel, true);
			this.agent.justHitByAgent3 = false;
		}
		yield break;
	}

	/// <summary>
	/// Logs, then asks the server to run the position check for this agent.
	/// </summary>
	public void OwnCheckPosition(Vector2 myPosition, int strikes)
	{
		Debug.Log(string.Concat(new object[] { "CmdOwnCheckPosition: ", myPosition, " - ", strikes }));
		this.CallCmdOwnCheckPosition(myPosition, strikes);
	}

	[Command]
	public void CmdOwnCheckPosition(Vector2 myPosition, int strikes)
	{
		this.gc.OwnCheckPosition(this.agent, myPosition, strikes);
	}

	public void CallCmdOwnCheckPosition(Vector2 myPosition, int strikes)
	{
		CmdOwnCheckPosition(myPosition, strikes);
	}

	/// <summary>
	/// Reports an action on an object to the server, turning the check type into a number and the
	/// target into a network ID or, for walls, a position.
	/// </summary>
	public void OwnCheck(GameObject affectedGameObject, string ownCheckType, int strikes, Fire fire)
	{
		int ownCheckNum = 0;
		if (ownCheckType != null)
		{
			// The lookup table is built on first use and kept in the static field ede for later
			// calls.
			if (ObjectMult.ede == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(8);
				dictionary.Add(string.Empty, 0);
				dictionary.Add("AgentBody", 1);
				dictionary.Add("Door", 2);
				dictionary.Add("Fire", 3);
				dictionary.Add("Explosion", 4);
				dictionary.Add("Security", 5);
				dictionary.Add("Agent", 6);
				dictionary.Add("Operating", 7);
				ObjectMult.ede = dictionary;
			}
			int checkIndex;
			// A null or unknown type keeps ownCheckNum at 0, which the server turns back into an
			// empty string.
			if (ObjectMult.ede.TryGetValue(ownCheckType, out checkIndex))
			{
				switch (checkIndex)
				{
				case 0:
					ownCheckNum = 0;
					break;
				case 1:
					ownCheckNum = 1;
					break;
				case 2:
					ownCheckNum = 2;
					break;
				case 3:
					ownCheckNum = 3;
					break;
				case 4:
					ownCheckNum = 4;
					break;
				case 5:
					ownCheckNum = 5;
					break;
				case 6:
					ownCheckNum = 6;
					break;
				case 7:
					ownCheckNum = 7;
					break;
				}
			}
		}
		// -1 means no fire; the server skips its fire search for that value.
		int fireID = -1;
		if (fire != null)
		{
			fireID = fire.fireNetID;
		}
		Debug.Log(string.Concat(new object[] { "CmdOwnCheck: ", affectedGameObject, " - ", ownCheckType, " - ", strikes, " - ", fireID }));
		// Tags are tested in order; a sprite tag resolves to the ID of the object it draws.
		if (affectedGameObject.CompareTag("ObjectRealSprite"))
		{
			NetworkInstanceId objectNetID = affectedGameObject.GetComponent<ObjectSprite>().playFieldObject.objectNetID;
			this.CallCmdOwnCheck(objectNetID, ownCheckNum, strikes, fireID);
		}
		else if (affectedGameObject.CompareTag("ObjectReal"))
		{
			NetworkInstanceId objectNetID2 = affectedGameObject.GetComponent<ObjectReal>().objectNetID;
			this.CallCmdOwnCheck(objectNetID2, ownCheckNum, strikes, fireID);
		}
		else if (affectedGameObject.CompareTag("Item"))
		{
			NetworkInstanceId objectNetID3 = affectedGameObject.GetComponent<Item>().objectNetID;
			this.CallCmdOwnCheck(objectNetID3, ownCheckNum, strikes, fireID);
		}
		else if (affectedGameObject.CompareTag("Wall"))
		{
			// Walls are sent by position; the server finds the wall again with an overlap test.
			this.CallCmdOwnCheckWall(affectedGameObject.transform.position, ownCheckNum, strikes, fireID);
		}
		else if (affectedGameObject.CompareTag("AgentSprite"))
		{
			NetworkInstanceId objectNetID4 = affectedGameObject.GetComponent<ObjectSprite>().playFieldObject.objectNetID;
			this.CallCmdOwnCheck(objectNetID4, ownCheckNum, strikes, fireID);
		}
		else if (affectedGameObject.CompareTag("Agent"))
		{
			NetworkInstanceId objectNetID5 = affectedGameObject.GetComponent<Agent>().objectNetID;
			this.CallCmdOwnCheck(objectNetID5, ownCheckNum, strikes, fireID);
		}
		else
		{
			// An unrecognised tag still sends the check, with an invalid ID.
			this.CallCmdOwnCheck(NetworkInstanceId.Invalid, ownCheckNum, strikes, fireID);
		}
	}

	[Command]
	public void CmdOwnCheck(NetworkInstanceId affectedGameObjectID, int ownCheckNum, int strikes, int fireID)
	{
		// Resolves the ID on the server; if no object is found, CmdOwnCheck2 skips the check.
		GameObject affectedGameObject = NetworkServer.FindLocalObject(affectedGameObjectID);
		this.CmdOwnCheck2(affectedGameObject, ownCheckNum, strikes, fireID);
	}

	public void CallCmdOwnCheck(NetworkInstanceId affectedGameObjectID, int ownCheckNum, int strikes, int fireID)
	{
		CmdOwnCheck(affectedGameObjectID, ownCheckNum, strikes, fireID);
	}

	[Command]
	public void CmdOwnCheckWall(Vector2 wallPos, int ownCheckNum, int strikes, int fireID)
	{
		// Finds the wall at the sent position; if none overlaps it, CmdOwnCheck2 skips the check.
		GameObject affectedGameObject = this.gc.tileInfo.IsOverlapping(wallPos, "Wall");
		this.CmdOwnCheck2(affectedGameObject, ownCheckNum, strikes, fireID);
	}

	public void CallCmdOwnCheckWall(Vector2 wallPos, int ownCheckNum, int strikes, int fireID)
	{
		CmdOwnCheckWall(wallPos, ownCheckNum, strikes, fireID);
	}

	/// <summary>
	/// Shared server body for both check commands: rebuilds the fire and check type from their wire
	/// values and runs the check for this agent.
	/// </summary>
	public void CmdOwnCheck2(GameObject affectedGameObject, int ownCheckNum, int strikes, int fireID)
	{
		Fire fire = null;
		// Searches the fire list by fireNetID; if no fire matches, fire stays null and the check
		// still runs.
		if (fireID != -1)
		{
			for (int i = 0; i < this.gc.firesList.Count; i++)
			{
				if (this.gc.firesList[i].fireNetID == fireID)
				{
					fire = this.gc.firesList[i];
					break;
				}
			}
		}
		string ownCheckType = string.Empty;
		// Inverse of the table in OwnCheck; numbers outside 0 to 7 give an empty string.
		switch (ownCheckNum)
		{
		case 0:
			ownCheckType = string.Empty;
			break;
		case 1:
			ownCheckType = "AgentBody";
			break;
		case 2:
			ownCheckType = "Door";
			break;
		case 3:
			ownCheckType = "Fire";
			break;
		case 4:
			ownCheckType = "Explosion";
			break;
		case 5:
			ownCheckType = "Security";
			break;
		case 6:
			ownCheckType = "Agent";
			break;
		case 7:
			ownCheckType = "Operating";
			break;
		}
		if (affectedGameObject != null)
		{
			this.gc.OwnCheck(this.agent, affectedGameObject, ownCheckType, strikes, fire);
		}
	}

	[Command]
	public void CmdOwnCheckSlaveOwners(NetworkInstanceId slaveID)
	{
		// The coroutine runs on this component, with the found slave agent and this agent as
		// arguments.
		GameObject gameObject = NetworkServer.FindLocalObject(slaveID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			base.StartCoroutine(component.agentInteractions.OwnCheckSlaveOwners(component, this.agent));
		}
	}

	public void CallCmdOwnCheckSlaveOwners(NetworkInstanceId slaveID)
	{
		CmdOwnCheckSlaveOwners(slaveID);
	}

	[Command]
	public void CmdFollowerAlert(NetworkInstanceId otherAgentID)
	{
		// A missing agent on the server makes this command do nothing.
		GameObject gameObject = NetworkServer.FindLocalObject(otherAgentID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			this.agent.relationships.FollowerAlert(component);
		}
	}

	public void CallCmdFollowerAlert(NetworkInstanceId otherAgentID)
	{
		CmdFollowerAlert(otherAgentID);
	}

	/// <summary>
	/// Host-side: tells clients which gang is mugging, using this agent's gang.
	/// </summary>
	public void SetGangMugging()
	{
		if (this.gc.multiplayerMode)
		{
			this.CallRpcSetGangMugging(this.agent.gang);
		}
	}

	[ClientRpc]
	public void RpcSetGangMugging(int myGang)
	{
		if (!this.gc.serverPlayer)
		{
			// Clients copy the gang onto this agent and mark every player's gangMugging with it.
			this.agent.gang = myGang;
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				this.gc.playerAgentList[i].gangMugging = myGang;
			}
		}
	}

	public void CallRpcSetGangMugging(int myGang)
	{
		RpcSetGangMugging(myGang);
	}

	public void SetGangMuggingOff()
	{
		if (this.gc.multiplayerMode)
		{
			// Clients reset every player's gangMugging to 0.
			this.CallRpcSetGangMuggingOff();
		}
	}

	[ClientRpc]
	public void RpcSetGangMuggingOff()
	{
		if (!this.gc.serverPlayer)
		{
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				this.gc.playerAgentList[i].gangMugging = 0;
			}
		}
	}

	public void CallRpcSetGangMuggingOff()
	{
		RpcSetGangMuggingOff();
	}

	public void SetCopBotAccosting()
	{
		if (this.gc.multiplayerMode)
		{
			// Clients record this agent's agentID as the cop bot accosting every player.
			this.CallRpcSetCopBotAccosting();
		}
	}

	[ClientRpc]
	public void RpcSetCopBotAccosting()
	{
		if (!this.gc.serverPlayer)
		{
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				this.gc.playerAgentList[i].copBotAccosting = this.agent.agentID;
			}
		}
	}

	public void CallRpcSetCopBotAccosting()
	{
		RpcSetCopBotAccosting();
	}

	public void SetCopBotAccostingOff()
	{
		if (this.gc.multiplayerMode)
		{
			this.CallRpcSetCopBotAccostingOff();
		}
	}

	[ClientRpc]
	public void RpcSetCopBotAccostingOff()
	{
		if (!this.gc.serverPlayer)
		{
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				// -1 marks that no cop bot is accosting.
				this.gc.playerAgentList[i].copBotAccosting = -1;
			}
		}
	}

	public void CallRpcSetCopBotAccostingOff()
	{
		RpcSetCopBotAccostingOff();
	}

	/// <summary>
	/// The Vector3 position is passed to a Vector2 parameter, so its z value is dropped before
	/// sending.
	/// </summary>
	public void SpawnNoise(Vector3 noisePos, float noiseVolume, NetworkInstanceId sourceObjectID, string noiseType, NetworkInstanceId searchAgentSourceID, bool dontAttract, NetworkInstanceId targetAgentID)
	{
		Debug.Log(string.Concat(new object[] { "CmdSpawnNoise ", sourceObjectID, " - ", noiseType, " - ", searchAgentSourceID, " - ", targetAgentID }));
		this.CallCmdSpawnNoise(noisePos, noiseVolume, sourceObjectID, noiseType, searchAgentSourceID, dontAttract, targetAgentID);
	}

	[Command]
	public void CmdSpawnNoise(Vector2 noisePos, float noiseVolume, NetworkInstanceId sourceObjectID, string noiseType, NetworkInstanceId searchAgentSourceID, bool dontAttract, NetworkInstanceId targetAgentID)
	{
		PlayfieldObject sourceObject = null;
		Agent searchAgentSource = null;
		Agent targetAgent = null;
		// Each ID is resolved only if valid; an invalid ID or an unfound object leaves that
		// argument null.
		if (sourceObjectID != NetworkInstanceId.Invalid)
		{
			GameObject gameObject = NetworkServer.FindLocalObject(sourceObjectID);
			if (gameObject != null)
			{
				sourceObject = gameObject.GetComponent<PlayfieldObject>();
			}
		}
		if (searchAgentSourceID != NetworkInstanceId.Invalid)
		{
			GameObject gameObject2 = NetworkServer.FindLocalObject(searchAgentSourceID);
			if (gameObject2 != null)
			{
				searchAgentSource = gameObject2.GetComponent<Agent>();
			}
		}
		if (targetAgentID != NetworkInstanceId.Invalid)
		{
			GameObject gameObject3 = NetworkServer.FindLocalObject(targetAgentID);
			if (gameObject3 != null)
			{
				targetAgent = gameObject3.GetComponent<Agent>();
			}
		}
		this.gc.spawnerMain.SpawnNoise(noisePos, noiseVolume, sourceObject, noiseType, searchAgentSource, dontAttract, targetAgent);
	}

	public void CallCmdSpawnNoise(Vector2 noisePos, float noiseVolume, NetworkInstanceId sourceObjectID, string noiseType, NetworkInstanceId searchAgentSourceID, bool dontAttract, NetworkInstanceId targetAgentID)
	{
		CmdSpawnNoise(noisePos, noiseVolume, sourceObjectID, noiseType, searchAgentSourceID, dontAttract, targetAgentID);
	}

	[Command]
	public void CmdSpawnAgent(Vector2 spawnLocation, NetworkInstanceId cameFromAgentID, string agentType, string spawnType)
	{
		Agent cameFromAgent = null;
		// An unfound agent leaves cameFromAgent null; the spawn still happens.
		GameObject gameObject = NetworkServer.FindLocalObject(cameFromAgentID);
		if (gameObject != null)
		{
			cameFromAgent = gameObject.GetComponent<Agent>();
		}
		this.gc.spawnerMain.SpawnAgent(spawnLocation, null, agentType, spawnType, cameFromAgent);
	}

	public void CallCmdSpawnAgent(Vector2 spawnLocation, NetworkInstanceId cameFromAgentID, string agentType, string spawnType)
	{
		CmdSpawnAgent(spawnLocation, cameFromAgentID, agentType, spawnType);
	}

	[Command]
	public void CmdSpawnAssassins(int myDebt)
	{
		Debug.Log(string.Concat(new object[] { "CmdSpawnAssassins ", this, " - ", myDebt }));
		// Spawns assassins aimed at this agent, using the debt the client sent.
		this.gc.loadLevel.SpawnAssassins(this.agent, myDebt);
	}

	/// <summary>
	/// Networks an object animation; outside multiplayer nothing happens here.
	/// </summary>
	public void PlayObjectAnim(ObjectReal myObject, string animType)
	{
		int animNum = 0;
		if (animType != null)
		{
			// "MachineOperate" and any unknown name both become 0, so an unknown name plays as
			// "MachineOperate" on other peers.
			if (!(animType == "MachineOperate"))
			{
				if (animType == "MachineGoingToExplode")
				{
					animNum = 1;
				}
			}
			else
			{
				animNum = 0;
			}
		}
		if (this.gc.multiplayerMode)
		{
			if (this.gc.serverPlayer)
			{
				this.CallRpcPlayObjectAnim(myObject.objectNetID, animNum);
			}
			else
			{
				this.CallCmdPlayObjectAnim(myObject.objectNetID, animNum);
			}
		}
	}

	/// <summary>
	/// Inverse of the table in PlayObjectAnim; numbers other than 0 and 1 give an empty string.
	/// </summary>
	private string GetAnimType(int animNum)
	{
		string result = string.Empty;
		{
			if (animNum == 0)
			{
				result = "MachineOperate";
			}
			else if (animNum == 1)
			{
				result = "MachineGoingToExplode";
			}
			return result;
		}
	}

	[Command]
	public void CmdPlayObjectAnim(NetworkInstanceId objectID, int animNum)
	{
		// Plays the animation on the server's copy only; unlike CmdAgentFlash, this command sends
		// no Rpc afterwards.
		GameObject gameObject = NetworkServer.FindLocalObject(objectID);
		if (gameObject != null)
		{
			ObjectReal component = gameObject.GetComponent<ObjectReal>();
			string animType = this.GetAnimType(animNum);
			component.PlayAnim(animType, this.agent);
		}
	}

	public void CallCmdPlayObjectAnim(NetworkInstanceId objectID, int animNum)
	{
		CmdPlayObjectAnim(objectID, animNum);
	}

	[ClientRpc]
	public void RpcPlayObjectAnim(NetworkInstanceId objectID, int animNum)
	{
		// Skips the host and the owning local player, who already played the animation.
		if (!this.gc.serverPlayer && !this.agent.localPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(objectID);
			if (gameObject != null)
			{
				ObjectReal component = gameObject.GetComponent<ObjectReal>();
				string animType = this.GetAnimType(animNum);
				component.PlayAnim(animType, this.agent);
			}
		}
	}

	public void CallRpcPlayObjectAnim(NetworkInstanceId objectID, int animNum)
	{
		RpcPlayObjectAnim(objectID, animNum);
	}

	/// <summary>
	/// Networks a flash of this agent's sprite; this method does not flash locally itself.
	/// </summary>
	public void AgentFlash()
	{
		if (this.gc.multiplayerMode)
		{
			if (this.gc.serverPlayer)
			{
				this.CallRpcAgentFlash();
			}
			else
			{
				this.CallCmdAgentFlash();
			}
		}
	}

	[Command]
	public void CmdAgentFlash()
	{
		// The server flashes its copy, then broadcasts so the other clients do too.
		this.agent.objectSprite.Flash();
		this.CallRpcAgentFlash();
	}

	public void CallCmdAgentFlash()
	{
		CmdAgentFlash();
	}

	[ClientRpc]
	public void RpcAgentFlash()
	{
		if (!this.gc.serverPlayer && !this.agent.localPlayer)
		{
			this.agent.objectSprite.Flash();
		}
	}

	public void CallRpcAgentFlash()
	{
		RpcAgentFlash();
	}

	/// <summary>
	/// Networks a screen effect by name; outside multiplayer nothing is sent.
	/// </summary>
	public void SpawnScreenEffect(string effectName)
	{
		if (this.gc.multiplayerMode)
		{
			// An unknown name keeps 0, which the Rpc ignores.
			byte effectNameByte = 0;
			if (effectName != null)
			{
				if (!(effectName == "RadiationBlast"))
				{
					if (!(effectName == "Blindenizer"))
					{
						if (effectName == "GiantExplosion")
						{
							effectNameByte = 3;
						}
					}
					else
					{
						effectNameByte = 2;
					}
				}
				else
				{
					effectNameByte = 1;
				}
			}
			if (this.gc.serverPlayer)
			{
				this.CallRpcScreenEffect(effectNameByte);
			}
			else
			{
				this.CallCmdScreenEffect(effectNameByte);
			}
		}
	}

	[Command]
	public void CmdScreenEffect(byte effectNameByte)
	{
		// The server only relays the effect; it plays on the host through the Rpc, since that
		// checks only localPlayer.
		this.CallRpcScreenEffect(effectNameByte);
	}

	public void CallCmdScreenEffect(byte effectNameByte)
	{
		CmdScreenEffect(effectNameByte);
	}

	[ClientRpc]
	public void RpcScreenEffect(byte effectNameByte)
	{
		// Skips only the owning local player, so the host and every other client play the effect.
		if (!this.agent.localPlayer)
		{
			if (effectNameByte == 1)
			{
				this.gc.levelFeelingsScript.HarmAtInterval();
			}
			else if (effectNameByte == 2)
			{
				this.gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
			}
			else if (effectNameByte == 3)
			{
				this.gc.levelFeelingsScript.PlayGiantBombAnimation();
			}
		}
	}

	public void CallRpcScreenEffect(byte effectNameByte)
	{
		RpcScreenEffect(effectNameByte);
	}

	/// <summary>
	/// Sends a lake's tiles and new colour to clients; outside multiplayer nothing is sent.
	/// </summary>
	public void ChangeLakeColor(Water myLake, string lakeColor, int lakeNum = 0)
	{
		if (this.gc.multiplayerMode)
		{
			// Copies the tile list into an array for the Rpc argument.
			Vector2[] lakeTiles = new Vector2[myLake.waterTiles.Count];
			for (int i = 0; i < myLake.waterTiles.Count; i++)
			{
				lakeTiles[i] = myLake.waterTiles[i];
			}
			// When the whole level is poisoned, a "Clean" lake is sent as "Green" instead.
			if (this.gc.watersList[0].poisonedWholeLevel && lakeColor == "Clean")
			{
				lakeColor = "Green";
			}
			this.CallRpcChangeLakeColor(lakeTiles, lakeColor);
		}
	}

	[ClientRpc]
	public void RpcChangeLakeColor(Vector2[] lakeArray, string lakeColor)
	{
		if (!this.gc.serverPlayer)
		{
			// Before loading completes, the change waits in a coroutine until the level is ready.
			if (!this.gc.loadComplete)
			{
				base.StartCoroutine(this.ChangeLakeColorClientWait(lakeArray, lakeColor, false));
			}
			else
			{
				this.ChangeLakeColorClient(lakeArray, lakeColor);
			}
		}
	}

	public void CallRpcChangeLakeColor(Vector2[] lakeArray, string lakeColor)
	{
		RpcChangeLakeColor(lakeArray, lakeColor);
	}

	/// <summary>
	/// Waits until loading is complete, then, unless setAtStart is true, one more frame before
	/// applying the colour.
	/// </summary>
	private IEnumerator ChangeLakeColorClientWait(Vector2[] changedLakeColorArray, string lakeColor, bool setAtStart)
	{
		while (!this.gc.loadComplete)
		{
			yield return null;
		}
		if (!setAtStart)
		{
			yield return null;
		}
		this.ChangeLakeColorClient(changedLakeColorArray, lakeColor);
		yield break;
	}
}
