/*
 * Wastebasket where a player plants a quest item. Interact moves a matching item from the agent's
 * inventory into the basket's own inventory, then PlantItem marks the basket used. On the server
 * PlantItem credits the quest to the agent who last used the basket, or else to the nearest living
 * player. A client marks it locally and forwards "PlantItem" to the server. At HomeBase the basket
 * cannot be used and skips the no-quest check.
 */
using UnityEngine;

public class WasteBasket : ObjectReal
{
	public bool itemPlanted
	{
		get
		{
			return this.ora.bool1;
		}
		set
		{
			this.ora.bool1 = value;
		}
	}

	public void SetVars()
	{
		this.shiftTowardWalls = true;
		this.damageThreshold = 15;
		this.plantable = true;
		this.pickUppable = true;
		this.customShadow = true;
		if (this.gc.levelType == "HomeBase")
		{
			this.interactable = false;
		}
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		this.itemPlanted = false;
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
	}

	protected override void Start()
	{
		base.Start();
		if (this.gc.levelType != "HomeBase")
		{
			base.StartCoroutine(this.RemoveUseObjectIfNoQuest());
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		InvItem invItem = null;
		// Without a linked quest, every PlantItem quest is checked, and each match overwrites
		// invItem, so the last such quest in the list decides the result.
		if (this.useForQuest == null)
		{
			for (int i = 0; i < this.gc.quests.unchangingQuestList.Count; i++)
			{
				if (this.gc.quests.unchangingQuestList[i].questType == "PlantItem")
				{
					invItem = this.interactingAgent.inventory.FindItem(this.gc.quests.unchangingQuestList[i].startingItem1.invItemName);
				}
			}
		}
		else
		{
			invItem = this.interactingAgent.inventory.FindItem(this.useForQuest.startingItem1.invItemName);
		}
		if (invItem != null)
		{
			// Records the planter so PlantItem's determineCloserAgent keeps this agent instead of
			// searching.
			this.lastHitByAgent = this.interactingAgent;
			this.interactingAgent.inventory.DestroyItem(invItem);
			this.objectInvDatabase.AddItem(invItem);
			this.PlantItem(this.interactingAgent);
			this.gc.OwnCheck(this.interactingAgent, this.go, "Normal", 0);
			this.StopInteraction();
		}
		else
		{
			this.interactingAgent.SayDialogue("CantPlant");
			this.StopInteraction();
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!this.noMoreObjectActions)
		{
			if (myAction != null)
			{
				if (myAction == "PlantItem")
				{
					this.PlantItem(causerAgent);
				}
			}
		}
		this.noMoreObjectActions = false;
	}

	/// <summary>
	/// Runs only when no agent is recorded. It starts from playerAgent and replaces it with the
	/// nearest player that is neither ghost nor dead.
	/// </summary>
	public void determineCloserAgent()
	{
		if (this.lastHitByAgent == null)
		{
			float num = 100000f;
			this.lastHitByAgent = this.gc.playerAgent;
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				float num2 = Vector2.Distance(this.gc.playerAgentList[i].tr.position, this.tr.position);
				if (num2 < num && !this.gc.playerAgentList[i].ghost && !this.gc.playerAgentList[i].dead)
				{
					num = num2;
					this.lastHitByAgent = this.gc.playerAgentList[i];
				}
			}
		}
	}

	public void PlantItem(Agent causerAgent)
	{
		// itemPlanted makes planting happen once; later calls do nothing.
		if (!this.itemPlanted)
		{
			if (this.gc.serverPlayer)
			{
				this.itemPlanted = true;
				this.determineCloserAgent();
				this.UseObjectForQuest(this.lastHitByAgent);
				this.interactable = false;
				this.objectSprite.SetHighlight("Off");
			}
			else
			{
				// The client updates its own state first, then asks the server to run the quest
				// credit.
				this.interactable = false;
				this.itemPlanted = true;
				this.objectSprite.SetHighlight("Off");
				causerAgent.objectMult.ObjectAction(this.objectNetID, "PlantItem");
			}
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}
}
