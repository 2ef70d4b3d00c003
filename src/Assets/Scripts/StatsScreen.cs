/*
 * Fills and drives the stats panel. ShowStatsScreen opens it and chooses normal or completion text
 * based on finishScreen, which GoToFinishScreen sets. Continue moves on once per opening: to the
 * traits menu when the agent has gained levels, otherwise to the next level. RevertValues clears
 * the flags for the next showing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StatsScreen : MonoBehaviour
{
	public GameController gc;

	public Agent agent;

	public ScrollRect scrollRect;

	public Text statsText;

	public bool statsOpen;

	public bool didAllDeadCoroutine;

	public bool dontGiveBonuses;

	public bool continued;

	public bool finishScreen;

	public int continues;

	private void Awake()
	{
		this.gc = GameController.gameController;
		this.scrollRect = base.transform.Find("ScrollView").GetComponent<ScrollRect>();
		this.statsText = base.transform.Find("ScrollView").transform.Find("Text").GetComponent<Text>();
	}

	public void ShowStatsScreen()
	{
		this.statsOpen = true;
		this.continued = false;
		if (this.finishScreen)
		{
			this.SetCompletionStats();
		}
		else
		{
			this.SetNormalStats();
		}
	}

	public void SetNormalStats()
	{
		// Every stat array is indexed by the agent's isPlayer number. Time is cast to int, so 93.7
		// seconds shows as 93.
		int num = this.agent.isPlayer;
		Stats stats = this.gc.stats;
		this.statsText.text = string.Concat(new object[]
		{
			this.gc.nameDB.GetName("Killed", "Interface"), ": ", stats.killed[num], "\n",
			this.gc.nameDB.GetName("KnockedOut", "Interface"), ": ", stats.knockedOut[num], "\n",
			this.gc.nameDB.GetName("IndirectlyKilled", "Interface"), ": ", stats.indirectlyKilled[num], "\n",
			this.gc.nameDB.GetName("InnocentsKilled", "Interface"), ": ", stats.innocentsKilled[num], "\n",
			this.gc.nameDB.GetName("Angered", "Interface"), ": ", stats.angered[num], "\n",
			this.gc.nameDB.GetName("DamageTaken", "Interface"), ": ", stats.damageTaken[num], "\n",
			this.gc.nameDB.GetName("Destruction", "Interface"), ": ", stats.destruction[num], "\n",
			this.gc.nameDB.GetName("StoleItems", "Interface"), ": ", stats.stoleItems[num], "\n",
			this.gc.nameDB.GetName("MoneyFound", "Interface"), ": ", stats.moneyFound[num], "\n",
			this.gc.nameDB.GetName("MoneySpent", "Interface"), ": ", stats.moneySpent[num], "\n",
			this.gc.nameDB.GetName("TimeTaken", "Interface"), ": ", (int)stats.timeTaken[num]
		});
	}

	/// <summary>
	/// Builds the normal lines first, then puts the floor and total time above them.
	/// </summary>
	public void SetCompletionStats()
	{
		this.SetNormalStats();
		this.statsText.text = string.Concat(new object[]
		{
			this.gc.nameDB.GetName("Floor", "Interface"), ": ", this.gc.sessionDataBig.curLevel, "\n",
			this.gc.nameDB.GetName("TimeTaken", "Interface"), ": ", (int)this.gc.stats.timeTakenTotal, "\n\n",
			this.statsText.text
		});
	}

	public void GoToFinishScreen()
	{
		this.finishScreen = true;
	}

	public void GetContinues()
	{
		this.continues = this.gc.mainGUI.questNotification.continues;
	}

	public void DoStatsScreenUnlocks(int playerNum)
	{
		// Unlock data is saved unless dontGiveBonuses is set.
		if (!this.dontGiveBonuses)
		{
			this.gc.unlocks.SaveUnlockData();
		}
	}

	public void RevertValues()
	{
		this.statsOpen = false;
		this.didAllDeadCoroutine = false;
		this.dontGiveBonuses = false;
		this.continued = false;
		this.finishScreen = false;
	}

	public void Continue()
	{
		// Ignores calls while the panel is closed or after one continue, so repeated presses
		// advance only once.
		if (!this.statsOpen || this.continued)
		{
			return;
		}
		this.continued = true;
		this.gc.audioHandler.Play(this.agent, "ClickButton");
		if (this.agent.skillPoints.levelsGained > 0)
		{
			this.agent.mainGUI.ShowScrollingMenu("Traits", null, this.agent);
			return;
		}
		this.gc.loadLevel.NextLevel();
	}

	public void DoScroll(float scrollDelta)
	{
		// Scrolls by a tenth of the delta and clamps to 0..1. For example, 0.95 plus a delta of 1
		// gives 1.05, which is held at 1.
		this.scrollRect.verticalNormalizedPosition = Mathf.Clamp01(this.scrollRect.verticalNormalizedPosition + scrollDelta * 0.1f);
	}
}
