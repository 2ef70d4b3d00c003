/*
 * Fills one big-quest panel on the quest sheet with text for the player agent that opened the
 * sheet. Start caches the child Text and Image components and the shared GameController, and
 * GetQuestInfo depends on those references. GetQuestInfo reads the agent's bigQuest key and builds
 * questDescription line by line. The text is usually a run line, then an area line, then a floor
 * line. The Display* helpers only append to questDescription.text, so the order of their calls
 * sets the order of the lines. They read per-player state from gc.sessionData arrays indexed by
 * isPlayer - 1, and floor counts from agent.oma, with Unity rich-text color tags marking finished
 * parts (lime), failed parts (red) and targets (yellow).
 */
using System;
using System.Collections.Generic;
using Vectrosity;
using UnityEngine;
using UnityEngine.UI;

public class QuestSlotBig : MonoBehaviour
{
	/// <summary>
	/// Finds children by fixed names such as "QuestTitle" and "QuestDescription". Transform.Find
	/// returns null for a missing child, and the GetComponent call after it then throws, so
	/// renaming a child in the prefab breaks the slot. The parent object must carry a QuestSheet,
	/// because GetQuestInfo takes its agent from that sheet.
	/// </summary>
	private void Start()
	{
		this.gc = GameController.gameController;
		this.go = base.gameObject;
		this.questSheet = base.transform.parent.GetComponent<QuestSheet>();
		this.questBackground = base.transform.Find("QuestBackground").GetComponent<Image>();
		this.questTitle = base.transform.Find("QuestTitle").GetComponent<Text>();
		this.questDescription = base.transform.Find("QuestDescription").GetComponent<Text>();
		this.canvasGroup = base.GetComponent<CanvasGroup>();
		this.optionalText = base.transform.Find("OptionalText").GetComponent<Text>();
		this.questColorIndicator = base.transform.Find("QuestColorIndicator").GetComponent<Image>();
		this.questColorIndicatorTr = this.questColorIndicator.transform;
		// For Simplified Chinese, or when the session sets specialCharacterSizeFitting, best-fit
		// sizing of the description is switched off, so the text keeps the font size set on the
		// component.
		if (this.gc.sessionDataBig.gameLanguage == "schinese" || this.gc.sessionDataBig.specialCharacterSizeFitting)
		{
			this.questDescription.resizeTextForBestFit = false;
		}
	}

	/// <summary>
	/// Maps gc.levelTheme 0 to 4 onto the localized floor names that label area lines. Any other
	/// value, including 5 (which GetQuestInfo handles as the end), returns an empty string. An area
	/// line written then would start with just ": ".
	/// </summary>
	public string GetLevelName()
	{
		switch (this.gc.levelTheme)
		{
		case 0:
			return this.gc.nameDB.GetName("Floor1Name", "Interface");
		case 1:
			return this.gc.nameDB.GetName("Floor2Name", "Interface");
		case 2:
			return this.gc.nameDB.GetName("Floor3Name", "Interface");
		case 3:
			return this.gc.nameDB.GetName("Floor4Name", "Interface");
		case 4:
			return this.gc.nameDB.GetName("Floor5Name", "Interface");
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Rebuilds the panel for the agent that opened the sheet, and must run after Start has filled
	/// the component fields. On the hidden path nothing is reset. Otherwise optionalText is
	/// reassigned, and questDescription is assigned fresh (not appended) before any helper appends
	/// to it, so repeated calls don't pile up text.
	/// </summary>
	public void GetQuestInfo()
	{
		// The agent is reread from the sheet on every call. Every Display* helper uses this field
		// and its isPlayer number, so it must be set before any of them runs.
		this.agent = this.questSheet.openedByPlayer;
		// The panel is hidden (alpha 0) when the quest system says this agent can't have a big
		// quest, or when bigQuest is empty or null. On that path no text is rewritten, so the old
		// text stays under the transparent group.
		if (!this.gc.quests.CanHaveBigQuest(this.agent) || this.agent.bigQuest == string.Empty || this.agent.bigQuest == null)
		{
			this.canvasGroup.alpha = 0f;
		}
		else
		{
			this.canvasGroup.alpha = 1f;
			// When the sheet also shows another agent, the panel drops to quarter opacity instead
			// of full.
			if (this.questSheet.otherAgent != null)
			{
				this.canvasGroup.alpha = 0.25f;
			}
			// The Endless challenge sets endlessMode. This makes the run-level helpers append
			// nothing, while area and floor lines are still written.
			if (this.gc.challenges.Contains("Endless"))
			{
				this.endlessMode = true;
			}
			else
			{
				this.endlessMode = false;
			}
			// The header has the form "<BigQuest> (<Optional>)", with both words taken from the
			// Interface table. It is rebuilt in full here, so the player tag below is never added
			// twice.
			this.optionalText.text = this.gc.nameDB.GetName("BigQuest", "Interface") + " (" + this.gc.nameDB.GetName("Optional", "Interface") + ")";
			// In co-op or four-player games a colored player tag is appended: player 1 gets " (P1"
			// in cyan, player 2 lime, player 3 magenta and player 4 yellow, each closed by
			// ")</color>". For any other isPlayer value no opening part is added, but the closing
			// part still is.
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				switch (this.agent.isPlayer)
				{
					case 1:
						this.optionalText.text += " <color=cyan>(" + this.gc.nameDB.GetName("P1", "Interface");
						break;
					case 2:
						this.optionalText.text += " <color=lime>(" + this.gc.nameDB.GetName("P2", "Interface");
						break;
					case 3:
						this.optionalText.text += " <color=magenta>(" + this.gc.nameDB.GetName("P3", "Interface");
						break;
					case 4:
						this.optionalText.text += " <color=yellow>(" + this.gc.nameDB.GetName("P4", "Interface");
						break;
				}
				this.optionalText.text += ")</color>";
			}
			// The title object is switched off, but its text is still filled from the
			// "<bigQuest>_BQ" key of the Unlock table. Only the default case below switches the
			// title back on.
			this.questTitle.gameObject.SetActive(false);
			this.questTitle.text = this.gc.nameDB.GetName(this.agent.bigQuest + "_BQ", "Unlock");
			// A levelTheme of 5 shows one final line in place of progress. It reads completed if
			// this player's number is in agentsCompletedBigQuest and failed otherwise. Both assign
			// rather than append, so the line replaces any earlier description.
			if (this.gc.levelTheme == 5)
			{
				if (this.gc.sessionData.agentsCompletedBigQuest.Contains(this.agent.isPlayer))
				{
					this.questDescription.text = this.gc.nameDB.GetName("BigQuestCompletedEnd", "Interface");
					return;
				}
				this.questDescription.text = this.gc.nameDB.GetName("BigQuestFailedEnd", "Interface");
			}
			else
			{
				// On any other level the description restarts with the "D2_<bigQuest>_BQ" text and
				// a blank line. Every case below appends after it.
				this.questDescription.text = this.gc.nameDB.GetName("D2_" + this.agent.bigQuest + "_BQ", "Unlock") + "\n";
				this.questDescription.text += "\n";
				// QuickGame selects the smaller run and area targets in the counter quests. For
				// example, Cop needs 100 run and 20 area points instead of 150 and 30.
				bool flag = this.gc.challenges.Contains("QuickGame");
				// Floor progress comes from the agent's oma as the current count and the floor
				// total. In many cases a total of 0 selects the FloorClear2 line and a total of
				// 255 selects a failure line, so these two values act as switches as well as
				// numbers.
				int bigQuestObjectCount = this.agent.oma.bigQuestObjectCount;
				int bigQuestObjectCountTotal = this.agent.oma.bigQuestObjectCountTotal;
				int myTotal = 0;
				int myTotal2 = 0;
				// An exception raised while building is logged and swallowed, for example an
				// isPlayer outside 1 to 4 indexing past a sessionData array. The description then
				// keeps whatever had been appended up to that point.
				try
				{
					// Each case appends up to three lines: run status, area status labelled by
					// GetLevelName, and a floor line. The floor line turns lime when
					// CheckIfBigQuestCompleteFloor is true, and stays plain or turns red
					// otherwise.
					switch (this.agent.bigQuest)
					{
					// Both gang keys share one display. A floor total of 0 shows FloorClear2;
					// otherwise the line reads count/total Neutralized, for example "Floor: 2/5
					// Neutralized", with the words localized.
					case "Gangbanger":
					case "GangbangerB":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Neutralized", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Neutralized", "Interface")
							});
						}
						break;
					// Zombie has no zero-total branch, so an empty floor prints "0 / 0" with the
					// Zombified word, in lime or plain depending on the floor check. This case
					// uses the spaced " / " separator.
					case "Zombie":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								" / ",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Zombified", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								" / ",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Zombified", "Interface")
							});
						}
						break;
					// Counter quests pass the floor count to helpers that add it to the stored run
					// and area tallies. Cop passes useRed false, so an unfinished run or area line
					// stays uncolored. Its floor line always shows the fixed target "/10".
					case "Cop":
						if (flag)
						{
							myTotal = 100;
							myTotal2 = 20;
						}
						else
						{
							myTotal = 150;
							myTotal2 = 30;
						}
						// For example, in a normal game with 40 points stored for the run and 7 on
						// this floor, the run line reads "CurrentRun: 47/150 CopPoints", with the
						// labels localized.
						this.DisplayCounterRunMessage(bigQuestObjectCount, myTotal, "CopPoints", false, false);
						this.DisplayCounterThemeMessage(bigQuestObjectCount, myTotal2, "CopPoints", false, false);
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + bigQuestObjectCount + "/10 " + this.gc.nameDB.GetName("CopPoints", "Interface") + "</color>";
						}
						else
						{
							Text text = this.questDescription;
							text.text = text.text + this.gc.nameDB.GetName("Floor", "Interface") + ": " + bigQuestObjectCount + "/10 " + this.gc.nameDB.GetName("CopPoints", "Interface");
						}
						break;
					// Doctor passes both useRed and the wait flag. Unfinished lines are therefore
					// red, and a run status of QuestWaitForNextGame or QuestStartFromBeginning
					// replaces the run counter with that status. The floor line is red until
					// complete and shows the fixed target "/2".
					case "Doctor":
						if (flag)
						{
							myTotal = 20;
							myTotal2 = 4;
						}
						else
						{
							myTotal = 30;
							myTotal2 = 6;
						}
						this.DisplayCounterRunMessage(bigQuestObjectCount, myTotal, "StatsKilled", true, true);
						this.DisplayCounterThemeMessage(bigQuestObjectCount, myTotal2, "StatsKilled", true, true);
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + bigQuestObjectCount + "/2 " + this.gc.nameDB.GetName("StatsKilled", "Interface") + "</color>";
						}
						else
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + bigQuestObjectCount + "/2 " + this.gc.nameDB.GetName("StatsKilled", "Interface") + "</color>";
						}
						break;
					// Businessman follows the same red-and-wait pattern as Doctor, with
					// Withdrawals as the unit and a fixed floor target of "/2".
					case "Businessman":
						if (flag)
						{
							myTotal = 15;
							myTotal2 = 3;
						}
						else
						{
							myTotal = 20;
							myTotal2 = 4;
						}
						this.DisplayCounterRunMessage(bigQuestObjectCount, myTotal, "Withdrawals", true, true);
						this.DisplayCounterThemeMessage(bigQuestObjectCount, myTotal2, "Withdrawals", true, true);
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + bigQuestObjectCount + "/2 " + this.gc.nameDB.GetName("Withdrawals", "Interface") + "</color>";
						}
						else
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + bigQuestObjectCount + "/2 " + this.gc.nameDB.GetName("Withdrawals", "Interface") + "</color>";
						}
						break;
					// Firefighter follows the same pattern with ObjectsBurnt as the unit. Run and
					// area targets are 45 and 9, or 30 and 6 in a quick game, and the floor target
					// is "/3".
					case "Firefighter":
						if (flag)
						{
							myTotal = 30;
							myTotal2 = 6;
						}
						else
						{
							myTotal = 45;
							myTotal2 = 9;
						}
						this.DisplayCounterRunMessage(bigQuestObjectCount, myTotal, "ObjectsBurnt", true, true);
						this.DisplayCounterThemeMessage(bigQuestObjectCount, myTotal2, "ObjectsBurnt", true, true);
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + bigQuestObjectCount + "/3 " + this.gc.nameDB.GetName("ObjectsBurnt", "Interface") + "</color>";
						}
						else
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + bigQuestObjectCount + "/3 " + this.gc.nameDB.GetName("ObjectsBurnt", "Interface") + "</color>";
						}
						break;
					// ShapeShifter checks for a total of 255 first. In that case the run and area
					// fail helpers and an OutOfOptions floor line replace the normal three lines.
					// Otherwise, a total of 0 shows FloorClear2, a finished floor names both
					// targets, an empty bigQuestTarget1 shows OutOfOptions, and an open floor
					// shows Kill <target2> With <target1>, with the names from the Agent table in
					// yellow.
					case "ShapeShifter":
						if (bigQuestObjectCountTotal == 255)
						{
							this.DisplayRunFail();
							this.DisplayThemeFail();
							Text text = this.questDescription;
							text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("OutOfOptions", "Interface") + "</color>";
						}
						else
						{
							this.DisplayBasicRunMessage();
							this.DisplayBasicThemeMessage();
							if (bigQuestObjectCountTotal == 0)
							{
								Text text = this.questDescription;
								text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
							}
							else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text = this.questDescription;
								text.text = string.Concat(new string[]
								{
									text.text,
									"<color=lime>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Kill", "Interface"),
									" ",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget2, "Agent"),
									" ",
									this.gc.nameDB.GetName("With", "Interface"),
									" ",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color>"
								});
							}
							else if (this.agent.oma.bigQuestTarget1 == string.Empty)
							{
								Text text = this.questDescription;
								text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("OutOfOptions", "Interface") + "</color>";
							}
							else
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Kill", "Interface"),
									" <color=yellow>",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget2, "Agent"),
									"</color> ",
									this.gc.nameDB.GetName("With", "Interface"),
									" <color=yellow>",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color>"
								});
							}
						}
						break;
					// Hacker shows no count on its floor line. Its 255 check comes after the
					// completion check, so a completed floor wins over NoComputersLeft. Through
					// DisplayBasicRunMessage, a total of 255 also turns the run line into
					// QuestFailed unless an earlier branch there matched.
					case "Hacker":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("InstalledMalware", "Interface") + "</color>";
						}
						else if (bigQuestObjectCountTotal == 255)
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("NoComputersLeft", "Interface") + "</color>";
						}
						else
						{
							Text text = this.questDescription;
							text.text = text.text + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("InstallMalware", "Interface");
						}
						break;
					// Werewolf has no zero-total branch. A floor total of 0 therefore prints "0/0
					// Slain", in lime or plain depending on the floor check.
					case "Werewolf":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Slain", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Slain", "Interface"),
								string.Empty
							});
						}
						break;
					// Bartender has the same shape as Werewolf, counting DrinksServed, with no
					// zero-total branch.
					case "Bartender":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("DrinksServed", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("DrinksServed", "Interface"),
								string.Empty
							});
						}
						break;
					// Gorilla follows the gang pattern with Freed as the unit: FloorClear2 at
					// total 0, otherwise count/total, lime once the floor check passes.
					case "Gorilla":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Freed", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Freed", "Interface")
							});
						}
						break;
					// Thief follows the same pattern with Robbed as the unit.
					case "Thief":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Robbed", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Robbed", "Interface")
							});
						}
						break;
					// Wrestler has the same 255-first shape as ShapeShifter but only one target.
					// An open floor shows Defeat <target1> in yellow, an empty target shows
					// OutOfOptions, and a finished floor shows the lime line.
					case "Wrestler":
						if (bigQuestObjectCountTotal == 255)
						{
							this.DisplayRunFail();
							this.DisplayThemeFail();
							Text text = this.questDescription;
							text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("OutOfOptions", "Interface") + "</color>";
						}
						else
						{
							this.DisplayBasicRunMessage();
							this.DisplayBasicThemeMessage();
							if (bigQuestObjectCountTotal == 0)
							{
								Text text = this.questDescription;
								text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
							}
							else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text = this.questDescription;
								text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("Defeat", "Interface") + " " + this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent") + "</color>";
							}
							else if (this.agent.oma.bigQuestTarget1 == string.Empty)
							{
								Text text = this.questDescription;
								text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("OutOfOptions", "Interface") + "</color>";
							}
							else
							{
								Text text = this.questDescription;
								text.text = text.text + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("Defeat", "Interface") + " <color=yellow>" + this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent") + "</color> ";
							}
						}
						break;
					// Athlete names an object from the Object table, not an agent, and adds
					// count/total. Both variants end with a newline, and in the lime variant that
					// newline sits inside the color tag.
					case "Athlete":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("Destroy", "Interface") + " " + this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Object") + " " + bigQuestObjectCount + "/" + bigQuestObjectCountTotal + "\n</color>";
						}
						else
						{
							Text text = this.questDescription;
							text.text = text.text + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("Destroy", "Interface") + " <color=yellow>" + this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Object") + "</color> " + bigQuestObjectCount + "/" + bigQuestObjectCountTotal + "\n";
						}
						break;
					// Comedian tests completion first. An unfinished floor always shows count /
					// total Entertained, even when the total is 0. FloorClear2 appears only when
					// the floor check passes and the total is 0.
					case "Comedian":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (!this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								" / ",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Entertained", "Interface")
							});
						}
						else if (bigQuestObjectCountTotal == 0)
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								" / ",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Entertained", "Interface"),
								"</color>"
							});
						}
						break;
					// Slavemaster has the 255-first shape but no zero-total branch. An open floor
					// shows Enslave <target1> in yellow followed by the EnslaveBringEntrance text.
					case "Slavemaster":
						if (bigQuestObjectCountTotal == 255)
						{
							this.DisplayRunFail();
							this.DisplayThemeFail();
							Text text = this.questDescription;
							text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("OutOfOptions", "Interface") + "</color>";
						}
						else
						{
							this.DisplayBasicRunMessage();
							this.DisplayBasicThemeMessage();
							if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text = this.questDescription;
								text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("Enslaved", "Interface") + " " + this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent") + "</color>";
							}
							else if (this.agent.oma.bigQuestTarget1 == string.Empty)
							{
								Text text = this.questDescription;
								text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("OutOfOptions", "Interface") + "</color>";
							}
							else
							{
								Text text = this.questDescription;
								text.text = string.Concat(new string[]
								{
									text.text,
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Enslave", "Interface"),
									" <color=yellow>",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color> ",
									this.gc.nameDB.GetName("EnslaveBringEntrance", "Interface")
								});
							}
						}
						break;
					// Soldier follows the gang pattern with Destroyed as the unit.
					case "Soldier":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Destroyed", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Destroyed", "Interface")
							});
						}
						break;
					// With the ManyWerewolf challenge, the floor line counts kills as count/total
					// StatsKilled. Without it, the line only says KillWerewolf or KilledWerewolf.
					// Both variants show FloorClear2 when the total is 0.
					case "Vampire":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (this.gc.challenges.Contains("ManyWerewolf"))
						{
							if (bigQuestObjectCountTotal == 0)
							{
								Text text = this.questDescription;
								text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
							}
							else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text = this.questDescription;
								text.text = string.Concat(new object[]
								{
									text.text,
									"<color=lime>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									bigQuestObjectCount,
									"/",
									bigQuestObjectCountTotal,
									" ",
									this.gc.nameDB.GetName("StatsKilled", "Interface"),
									"</color>"
								});
							}
							else
							{
								Text text = this.questDescription;
								text.text = string.Concat(new object[]
								{
									text.text,
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									bigQuestObjectCount,
									"/",
									bigQuestObjectCountTotal,
									" ",
									this.gc.nameDB.GetName("StatsKilled", "Interface")
								});
							}
						}
						else if (bigQuestObjectCountTotal == 0)
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("KilledWerewolf", "Interface") + "</color>";
						}
						else
						{
							Text text = this.questDescription;
							text.text = text.text + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("KillWerewolf", "Interface");
						}
						break;
					// Hobo is a money quest. Run and area targets are $750 and $150, or $500 and
					// $100 in a quick game, built by the dollar helpers with useRed false. The
					// floor line is fixed at "/$50", so 20 collected here prints "$20/$50".
					case "Hobo":
						if (flag)
						{
							myTotal = 500;
							myTotal2 = 100;
						}
						else
						{
							myTotal = 750;
							myTotal2 = 150;
						}
						this.DisplayDollarRunMessage(bigQuestObjectCount, myTotal, false, false);
						this.DisplayDollarThemeMessage(bigQuestObjectCount, myTotal2, false, false);
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("Floor", "Interface") + ": $" + bigQuestObjectCount + "/$50</color>";
						}
						else
						{
							Text text = this.questDescription;
							text.text = text.text + this.gc.nameDB.GetName("Floor", "Interface") + ": $" + bigQuestObjectCount + "/$50";
						}
						break;
					// Cannibal has the 255-first shape and a zero-total branch, but no
					// empty-target branch. An open floor shows CannibalEat followed by the agent
					// target in yellow.
					case "Cannibal":
						if (bigQuestObjectCountTotal == 255)
						{
							this.DisplayRunFail();
							this.DisplayThemeFail();
							Text text = this.questDescription;
							text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("OutOfOptions", "Interface") + "</color>";
						}
						else
						{
							this.DisplayBasicRunMessage();
							this.DisplayBasicThemeMessage();
							if (bigQuestObjectCountTotal == 0)
							{
								Text text = this.questDescription;
								text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
							}
							else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text = this.questDescription;
								text.text = string.Concat(new string[]
								{
									text.text,
									"<color=lime>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("CannibalEat", "Interface"),
									" ",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color>"
								});
							}
							else
							{
								Text text = this.questDescription;
								text.text = string.Concat(new string[]
								{
									text.text,
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("CannibalEat", "Interface"),
									" <color=yellow>",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color> "
								});
							}
						}
						break;
					// Shopkeeper has the 255-first shape, an empty-target OutOfOptions line and no
					// zero-total branch. Its target name comes from the Item table.
					case "Shopkeeper":
						if (bigQuestObjectCountTotal == 255)
						{
							this.DisplayRunFail();
							this.DisplayThemeFail();
							Text text = this.questDescription;
							text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("OutOfOptions", "Interface") + "</color>";
						}
						else
						{
							this.DisplayBasicRunMessage();
							this.DisplayBasicThemeMessage();
							if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text = this.questDescription;
								text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("Sell", "Interface") + " " + this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Item") + "</color>";
							}
							else if (this.agent.oma.bigQuestTarget1 == string.Empty)
							{
								Text text = this.questDescription;
								text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("OutOfOptions", "Interface") + "</color>";
							}
							else
							{
								Text text = this.questDescription;
								text.text = text.text + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("Sell", "Interface") + " <color=yellow>" + this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Item") + "</color> ";
							}
						}
						break;
					case "Assassin":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text = this.questDescription;
							text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Neutralized", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text = this.questDescription;
							text.text = string.Concat(new object[]
							{
								text.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Neutralized", "Interface")
							});
						}
						break;
					// Scientist has the 255-first shape with both branches for total 0 and empty
					// target. The floor line reads Research <target1> InfectedWith <target2>,
					// where target2 is resolved from the StatusEffect table.
					case "Scientist":
						if (bigQuestObjectCountTotal == 255)
						{
							this.DisplayRunFail();
							this.DisplayThemeFail();
							Text text = this.questDescription;
							text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("OutOfOptions", "Interface") + "</color>";
						}
						else
						{
							this.DisplayBasicRunMessage();
							this.DisplayBasicThemeMessage();
							if (bigQuestObjectCountTotal == 0)
							{
								Text text = this.questDescription;
								text.text = text.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
							}
							else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text = this.questDescription;
								text.text = string.Concat(new string[]
								{
									text.text,
									"<color=lime>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Research", "Interface"),
									" ",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									" ",
									this.gc.nameDB.GetName("InfectedWith", "Interface"),
									" ",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget2, "StatusEffect"),
									"</color>"
								});
							}
							else if (this.agent.oma.bigQuestTarget1 == string.Empty)
							{
								Text text = this.questDescription;
								text.text = text.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("OutOfOptions", "Interface") + "</color>";
							}
							else
							{
								Text text = this.questDescription;
								text.text = string.Concat(new string[]
								{
									text.text,
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Research", "Interface"),
									" <color=yellow>",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color> ",
									this.gc.nameDB.GetName("InfectedWith", "Interface"),
									" <color=yellow>",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget2, "StatusEffect"),
									"</color>"
								});
							}
						}
						break;
					// An unrecognised bigQuest key shows the title object with blank text and
					// clears the description, overwriting the D2_ text. It then logs the agent and
					// the key.
					default:
						this.questTitle.gameObject.SetActive(true);
						this.questTitle.text = string.Empty;
						this.questDescription.text = string.Empty;
						Debug.Log("ComingSoon? " + this.agent + " - " + this.agent.bigQuest);
						break;
					}
				}
				catch
				{
					Debug.LogError("Error getting BigQuest info");
				}
			}
		}
	}

	/// <summary>
	/// Writes the red run line used by the 255 branches. A game status of QuestWaitForNextGame or
	/// QuestStartFromBeginning is shown under its own localized name, and any other status reads
	/// QuestFailed. There is no endlessMode check here, so endless games still get this line.
	/// </summary>
	public void DisplayRunFail()
	{
		// isPlayer - 1 maps player numbers 1 to 4 onto array slots 0 to 3. The stored status
		// strings double as nameDB keys, so the status itself is looked up and shown.
		if (this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestWaitForNextGame" || this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestStartFromBeginning")
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=red>",
				this.gc.nameDB.GetName("CurrentRun", "Interface"),
				": ",
				this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1], "Interface"),
				"\n</color>"
			});
			return;
		}
		Text text2 = this.questDescription;
		text2.text = string.Concat(new string[]
		{
			text2.text,
			"<color=red>",
			this.gc.nameDB.GetName("CurrentRun", "Interface"),
			": ",
			this.gc.nameDB.GetName("QuestFailed", "Interface"),
			"\n</color>"
		});
	}

	/// <summary>
	/// Area counterpart of DisplayRunFail. Only QuestWaitForNextArea keeps its own name; every
	/// other status reads QuestFailed, after the GetLevelName label.
	/// </summary>
	public void DisplayThemeFail()
	{
		if (this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1] == "QuestWaitForNextArea")
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=red>",
				this.GetLevelName(),
				": ",
				this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1], "Interface"),
				"\n</color>"
			});
			return;
		}
		Text text2 = this.questDescription;
		text2.text = string.Concat(new string[]
		{
			text2.text,
			"<color=red>",
			this.GetLevelName(),
			": ",
			this.gc.nameDB.GetName("QuestFailed", "Interface"),
			"\n</color>"
		});
	}

	/// <summary>
	/// Chooses the run line by priority. It writes nothing in endless mode. Otherwise it writes
	/// lime QuestCompleted when the run check (called with false) passes; red with the status name
	/// for QuestFailed, QuestWaitForNextGame or QuestStartFromBeginning; red QuestFailed when the
	/// floor total is 255; and otherwise the plain status name.
	/// </summary>
	public void DisplayBasicRunMessage()
	{
		if (this.endlessMode)
		{
			return;
		}
		// Completion is tested before any status string. A run that passes this check therefore
		// reads completed, even if the stored status or a 255 floor total would otherwise show
		// failure.
		if (this.gc.quests.CheckIfBigQuestCompleteRun(this.agent, false))
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=lime>",
				this.gc.nameDB.GetName("CurrentRun", "Interface"),
				": ",
				this.gc.nameDB.GetName("QuestCompleted", "Interface"),
				"\n</color>"
			});
			return;
		}
		if (this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestFailed" || this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestWaitForNextGame" || this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestStartFromBeginning")
		{
			Text text2 = this.questDescription;
			text2.text = string.Concat(new string[]
			{
				text2.text,
				"<color=red>",
				this.gc.nameDB.GetName("CurrentRun", "Interface"),
				": ",
				this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1], "Interface"),
				"\n</color>"
			});
			return;
		}
		// This branch is reached only when the status is none of the three fail names. The floor's
		// 255 total then forces a QuestFailed run line while the stored status still holds
		// something else.
		if (this.agent.oma.bigQuestObjectCountTotal == 255)
		{
			Text text3 = this.questDescription;
			text3.text = string.Concat(new string[]
			{
				text3.text,
				"<color=red>",
				this.gc.nameDB.GetName("CurrentRun", "Interface"),
				": ",
				this.gc.nameDB.GetName("QuestFailed", "Interface"),
				"\n</color>"
			});
			return;
		}
		Text text4 = this.questDescription;
		text4.text = string.Concat(new string[]
		{
			text4.text,
			this.gc.nameDB.GetName("CurrentRun", "Interface"),
			": ",
			this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1], "Interface"),
			"\n"
		});
	}

	/// <summary>
	/// Area version of DisplayBasicRunMessage with the same priority. It reads bigQuestStatusTheme,
	/// treats QuestFailed and QuestWaitForNextArea as red states, and has no endlessMode check.
	/// </summary>
	public void DisplayBasicThemeMessage()
	{
		if (this.gc.quests.CheckIfBigQuestCompleteTheme(this.agent, false))
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=lime>",
				this.GetLevelName(),
				": ",
				this.gc.nameDB.GetName("QuestCompleted", "Interface"),
				"\n</color>"
			});
			return;
		}
		if (this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1] == "QuestFailed" || this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1] == "QuestWaitForNextArea")
		{
			Text text2 = this.questDescription;
			text2.text = string.Concat(new string[]
			{
				text2.text,
				"<color=red>",
				this.GetLevelName(),
				": ",
				this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1], "Interface"),
				"\n</color>"
			});
			return;
		}
		if (this.agent.oma.bigQuestObjectCountTotal == 255)
		{
			Text text3 = this.questDescription;
			text3.text = string.Concat(new string[]
			{
				text3.text,
				"<color=red>",
				this.GetLevelName(),
				": ",
				this.gc.nameDB.GetName("QuestFailed", "Interface"),
				"\n</color>"
			});
			return;
		}
		Text text4 = this.questDescription;
		text4.text = string.Concat(new string[]
		{
			text4.text,
			this.GetLevelName(),
			": ",
			this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1], "Interface"),
			"\n"
		});
	}

	/// <summary>
	/// Makes a three-way run choice decided only by CheckIfBigQuestCompleteRun. A pass with false
	/// gives lime QuestCompleted; otherwise a pass with true gives plain QuestInProgress; otherwise
	/// it writes red QuestFailed. Session status strings and the floor total are not read, and the
	/// closing color tag comes before the newline.
	/// </summary>
	public void DisplayBasicRunMessageIgnoreFloor()
	{
		if (this.endlessMode)
		{
			return;
		}
		if (this.gc.quests.CheckIfBigQuestCompleteRun(this.agent, false))
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=lime>",
				this.gc.nameDB.GetName("CurrentRun", "Interface"),
				": ",
				this.gc.nameDB.GetName("QuestCompleted", "Interface"),
				"</color>\n"
			});
			return;
		}
		if (this.gc.quests.CheckIfBigQuestCompleteRun(this.agent, true))
		{
			Text text2 = this.questDescription;
			text2.text = string.Concat(new string[]
			{
				text2.text,
				this.gc.nameDB.GetName("CurrentRun", "Interface"),
				": ",
				this.gc.nameDB.GetName("QuestInProgress", "Interface"),
				"\n"
			});
			return;
		}
		Text text3 = this.questDescription;
		text3.text = string.Concat(new string[]
		{
			text3.text,
			"<color=red>",
			this.gc.nameDB.GetName("CurrentRun", "Interface"),
			": ",
			this.gc.nameDB.GetName("QuestFailed", "Interface"),
			"\n</color>"
		});
	}

	/// <summary>
	/// Area-labelled version of the same three-way choice. It also decides with
	/// CheckIfBigQuestCompleteRun, not the theme check, and has no endlessMode check.
	/// </summary>
	public void DisplayBasicThemeMessageIgnoreFloor()
	{
		if (this.gc.quests.CheckIfBigQuestCompleteRun(this.agent, false))
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=lime>",
				this.GetLevelName(),
				": ",
				this.gc.nameDB.GetName("QuestCompleted", "Interface"),
				"</color>\n"
			});
			return;
		}
		if (this.gc.quests.CheckIfBigQuestCompleteRun(this.agent, true))
		{
			Text text2 = this.questDescription;
			text2.text = string.Concat(new string[]
			{
				text2.text,
				this.GetLevelName(),
				": ",
				this.gc.nameDB.GetName("QuestInProgress", "Interface"),
				"\n"
			});
			return;
		}
		Text text3 = this.questDescription;
		text3.text = string.Concat(new string[]
		{
			text3.text,
			"<color=red>",
			this.GetLevelName(),
			": ",
			this.gc.nameDB.GetName("QuestFailed", "Interface"),
			"\n</color>"
		});
	}

	/// <summary>
	/// Shows the stored run tally for this player plus objectCount, the floor count passed by the
	/// caller. For example, 12 stored plus 3 on this floor with myTotal 30 prints "CurrentRun:
	/// 15/30" followed by the localized unit.
	/// </summary>
	public void DisplayCounterRunMessage(int objectCount, int myTotal, string pointsType, bool useRed, bool useWaitForNextGame)
	{
		if (this.endlessMode)
		{
			return;
		}
		// Branch order: nothing in endless mode, then a lime counter when the run check passes.
		// With useRed, red status text appears when useWaitForNextGame is set and the status is a
		// wait or restart state, and a red counter otherwise. Without useRed the counter is plain.
		if (this.gc.quests.CheckIfBigQuestCompleteRun(this.agent, false))
		{
			Text text = this.questDescription;
			text.text = string.Concat(new object[]
			{
				text.text,
				"<color=lime>",
				this.gc.nameDB.GetName("CurrentRun", "Interface"),
				": ",
				this.gc.sessionData.bigQuestCountGame[this.agent.isPlayer - 1] + objectCount,
				"/",
				myTotal,
				" ",
				this.gc.nameDB.GetName(pointsType, "Interface"),
				"</color>\n"
			});
			return;
		}
		if (useRed)
		{
			if (useWaitForNextGame)
			{
				if (this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestWaitForNextGame" || this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestStartFromBeginning")
				{
					Text text2 = this.questDescription;
					text2.text = string.Concat(new string[]
					{
						text2.text,
						"<color=red>",
						this.gc.nameDB.GetName("CurrentRun", "Interface"),
						": ",
						this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1], "Interface"),
						"\n</color>"
					});
					return;
				}
			}
			Text text3 = this.questDescription;
			text3.text = string.Concat(new object[]
			{
				text3.text,
				"<color=red>",
				this.gc.nameDB.GetName("CurrentRun", "Interface"),
				": ",
				this.gc.sessionData.bigQuestCountGame[this.agent.isPlayer - 1] + objectCount,
				"/",
				myTotal,
				" ",
				this.gc.nameDB.GetName(pointsType, "Interface"),
				"</color>\n"
			});
			return;
		}
		Text text4 = this.questDescription;
		text4.text = string.Concat(new object[]
		{
			text4.text,
			this.gc.nameDB.GetName("CurrentRun", "Interface"),
			": ",
			this.gc.sessionData.bigQuestCountGame[this.agent.isPlayer - 1] + objectCount,
			"/",
			myTotal,
			" ",
			this.gc.nameDB.GetName(pointsType, "Interface"),
			"\n"
		});
	}

	/// <summary>
	/// Same choice as the run counter but over bigQuestCountTheme, labelled with GetLevelName. Only
	/// QuestWaitForNextArea swaps the counter for status text, and there is no endlessMode check.
	/// </summary>
	public void DisplayCounterThemeMessage(int objectCount, int myTotal, string pointsType, bool useRed, bool useWaitForNextTheme)
	{
		if (this.gc.quests.CheckIfBigQuestCompleteTheme(this.agent, false))
		{
			Text text = this.questDescription;
			text.text = string.Concat(new object[]
			{
				text.text,
				"<color=lime>",
				this.GetLevelName(),
				": ",
				this.gc.sessionData.bigQuestCountTheme[this.agent.isPlayer - 1] + objectCount,
				"/",
				myTotal,
				" ",
				this.gc.nameDB.GetName(pointsType, "Interface"),
				"</color>\n"
			});
			return;
		}
		if (useRed)
		{
			// The wait swap needs both useRed and useWaitForNextTheme. With useRed alone, a
			// waiting area still shows its red counter.
			if (useWaitForNextTheme && this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1] == "QuestWaitForNextArea")
			{
				Text text2 = this.questDescription;
				text2.text = string.Concat(new string[]
				{
					text2.text,
					"<color=red>",
					this.GetLevelName(),
					": ",
					this.gc.nameDB.GetName("QuestWaitForNextArea", "Interface"),
					"\n</color>"
				});
				return;
			}
			Text text3 = this.questDescription;
			text3.text = string.Concat(new object[]
			{
				text3.text,
				"<color=red>",
				this.GetLevelName(),
				": ",
				this.gc.sessionData.bigQuestCountTheme[this.agent.isPlayer - 1] + objectCount,
				"/",
				myTotal,
				" ",
				this.gc.nameDB.GetName(pointsType, "Interface"),
				"</color>\n"
			});
			return;
		}
		else
		{
			Text text4 = this.questDescription;
			text4.text = string.Concat(new object[]
			{
				text4.text,
				this.GetLevelName(),
				": ",
				this.gc.sessionData.bigQuestCountTheme[this.agent.isPlayer - 1] + objectCount,
				"/",
				myTotal,
				" ",
				this.gc.nameDB.GetName(pointsType, "Interface"),
				"\n"
			});
		}
	}

	/// <summary>
	/// Dollar form of the run counter helper, with the same branch order. A "$" goes before both
	/// numbers and no unit word is added. For example, 600 stored plus 30 this floor with myTotal
	/// 750 prints "$630/$750".
	/// </summary>
	public void DisplayDollarRunMessage(int objectCount, int myTotal, bool useRed, bool useWaitForNextGame)
	{
		if (this.endlessMode)
		{
			return;
		}
		if (this.gc.quests.CheckIfBigQuestCompleteRun(this.agent, false))
		{
			Text text = this.questDescription;
			text.text = string.Concat(new object[]
			{
				text.text,
				"<color=lime>",
				this.gc.nameDB.GetName("CurrentRun", "Interface"),
				": $",
				this.gc.sessionData.bigQuestCountGame[this.agent.isPlayer - 1] + objectCount,
				"/$",
				myTotal,
				"</color>\n"
			});
			return;
		}
		if (useRed)
		{
			if (useWaitForNextGame)
			{
				if (this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestWaitForNextGame" || this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestStartFromBeginning")
				{
					Text text2 = this.questDescription;
					text2.text = string.Concat(new string[]
					{
						text2.text,
						"<color=red>",
						this.gc.nameDB.GetName("CurrentRun", "Interface"),
						": ",
						this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1], "Interface"),
						"\n</color>"
					});
					return;
				}
			}
			Text text3 = this.questDescription;
			text3.text = string.Concat(new object[]
			{
				text3.text,
				"<color=red>",
				this.gc.nameDB.GetName("CurrentRun", "Interface"),
				": $",
				this.gc.sessionData.bigQuestCountGame[this.agent.isPlayer - 1] + objectCount,
				"/$",
				myTotal,
				"</color>\n"
			});
			return;
		}
		Text text4 = this.questDescription;
		text4.text = string.Concat(new object[]
		{
			text4.text,
			this.gc.nameDB.GetName("CurrentRun", "Interface"),
			": $",
			this.gc.sessionData.bigQuestCountGame[this.agent.isPlayer - 1] + objectCount,
			"/$",
			myTotal,
			"\n"
		});
	}

	/// <summary>
	/// Dollar form of the area counter helper. It uses bigQuestCountTheme plus objectCount, the
	/// GetLevelName label and the same QuestWaitForNextArea swap under useRed.
	/// </summary>
	public void DisplayDollarThemeMessage(int objectCount, int myTotal, bool useRed, bool useWaitForNextTheme)
	{
		if (this.gc.quests.CheckIfBigQuestCompleteTheme(this.agent, false))
		{
			Text text = this.questDescription;
			text.text = string.Concat(new object[]
			{
				text.text,
				"<color=lime>",
				this.GetLevelName(),
				": $",
				this.gc.sessionData.bigQuestCountTheme[this.agent.isPlayer - 1] + objectCount,
				"/$",
				myTotal,
				"</color>\n"
			});
			return;
		}
		if (useRed)
		{
			if (useWaitForNextTheme && this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1] == "QuestWaitForNextArea")
			{
				Text text2 = this.questDescription;
				text2.text = string.Concat(new string[]
				{
					text2.text,
					"<color=red>",
					this.GetLevelName(),
					": ",
					this.gc.nameDB.GetName("QuestWaitForNextArea", "Interface"),
					"\n</color>"
				});
				return;
			}
			Text text3 = this.questDescription;
			text3.text = string.Concat(new object[]
			{
				text3.text,
				"<color=red>",
				this.GetLevelName(),
				": $",
				this.gc.sessionData.bigQuestCountTheme[this.agent.isPlayer - 1] + objectCount,
				"/$",
				myTotal,
				"</color>\n"
			});
			return;
		}
		else
		{
			Text text4 = this.questDescription;
			text4.text = string.Concat(new object[]
			{
				text4.text,
				this.GetLevelName(),
				": $",
				this.gc.sessionData.bigQuestCountTheme[this.agent.isPlayer - 1] + objectCount,
				"/$",
				myTotal,
				"\n"
			});
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Taken in Start from the static GameController.gameController. Every method reads session,
	/// quest and name data through it, so none of them works before Start.
	/// </summary>
	private GameController gc;

	public GameObject go;

	/// <summary>
	/// Set by GetQuestInfo from questSheet.openedByPlayer. Its isPlayer value indexes all the
	/// per-player sessionData arrays.
	/// </summary>
	public Agent agent;

	public QuestSheet questSheet;

	public Image questBackground;

	public Text questTitle;

	/// <summary>
	/// Assigned fresh in GetQuestInfo and then only appended to by the helpers, so the line order
	/// follows the call order.
	/// </summary>
	public Text questDescription;

	public Material lineMaterial;

	public Texture lineTexture;

	public List<VectorLine> questLines = new List<VectorLine>();

	/// <summary>
	/// Its alpha alone controls visibility here: 0 hidden, 0.25 dimmed when the sheet has another
	/// agent, 1 fully shown.
	/// </summary>
	public CanvasGroup canvasGroup;

	public Text optionalText;

	public Image questColorIndicator;

	public Transform questColorIndicatorTr;

	/// <summary>
	/// Recomputed on each visible GetQuestInfo call from the Endless challenge. The run-level
	/// helpers return early when it is true.
	/// </summary>
	public bool endlessMode;
}
