/*
 * Sets up a pickup-able machine that contaminates nearby water when a syringe, cocktail or drug
 * consumable is put into it. Start launches coroutines that wait for the level to finish loading;
 * one removes the pump on the server if water with effects lies in its 3x3 tile area, and another
 * links the pump to every water body sharing its starting chunk. Inserting an item goes Interact,
 * then the InsertItem button, then UseItemOnObject, which runs a 2-second operation ending in
 * FinishedOperating. The server spreads the item's effect to the linked water, while a client
 * forwards the item name to ObjectAction through objectMult.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterPump : ObjectReal
{
	public Water lake;

	public List<Water> lakeList = new List<Water>();

	public void SetVars()
	{
		shiftTowardWalls = true;
		destroyIfBetweenWalls = true;
		pickUppable = true;
		damageThreshold = 30;
		customShadow = true;
	}

	/// <summary>
	/// Resets the pump for reuse: it drops lake links, disables the Animator, restores the sprite's
	/// local position and scale, and stops coroutines so a wait-for-load loop from the previous use
	/// cannot run on the recycled object.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		lake = null;
		lakeList = new List<Water>();
		GetComponent<Animator>().enabled = false;
		objectSprite.transform.Find("RealSprite").transform.localPosition = Vector3.zero;
		objectSprite.transform.Find("RealSprite").transform.localScale = Vector3.one;
		StopAllCoroutines();
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}

	protected override void Start()
	{
		base.Start();
		StartCoroutine(RemoveIfNextToObject());
		if (gc.levelTheme == 2 && gc.serverPlayer)
		{
			StartCoroutine(RemoveIfNearPoisonLake());
		}
		if (gc.levelTheme == 4 || gc.levelTheme == 5)
		{
			StartCoroutine(FindPools());
		}
	}

	/// <summary>
	/// Checks the pump's tile and its eight neighbours in the order x+1, x, x-1. The first water
	/// tile holding any effect contents removes the pump, and destroyMe then stops RemoveMe being
	/// called again.
	/// </summary>
	private IEnumerator RemoveIfNearPoisonLake()
	{
		while (!gc.loadComplete)
		{
			yield return null;
		}
		bool destroyMe = false;
		TileData myTileData = gc.tileInfo.GetTileData(tr.position);
		if ((bool)gc.tileInfo.tileArray[myTileData.posX + 1, myTileData.posY + 1].waterReal && !destroyMe && gc.tileInfo.tileArray[myTileData.posX + 1, myTileData.posY + 1].waterReal.effectContents.Count > 0)
		{
			RemoveMe();
			destroyMe = true;
		}
		if ((bool)gc.tileInfo.tileArray[myTileData.posX + 1, myTileData.posY].waterReal && !destroyMe && gc.tileInfo.tileArray[myTileData.posX + 1, myTileData.posY].waterReal.effectContents.Count > 0)
		{
			RemoveMe();
			destroyMe = true;
		}
		if ((bool)gc.tileInfo.tileArray[myTileData.posX + 1, myTileData.posY - 1].waterReal && !destroyMe && gc.tileInfo.tileArray[myTileData.posX + 1, myTileData.posY - 1].waterReal.effectContents.Count > 0)
		{
			RemoveMe();
			destroyMe = true;
		}
		if ((bool)gc.tileInfo.tileArray[myTileData.posX, myTileData.posY + 1].waterReal && !destroyMe && gc.tileInfo.tileArray[myTileData.posX, myTileData.posY + 1].waterReal.effectContents.Count > 0)
		{
			RemoveMe();
			destroyMe = true;
		}
		if ((bool)gc.tileInfo.tileArray[myTileData.posX, myTileData.posY].waterReal && !destroyMe && gc.tileInfo.tileArray[myTileData.posX, myTileData.posY].waterReal.effectContents.Count > 0)
		{
			RemoveMe();
			destroyMe = true;
		}
		if ((bool)gc.tileInfo.tileArray[myTileData.posX, myTileData.posY - 1].waterReal && !destroyMe && gc.tileInfo.tileArray[myTileData.posX, myTileData.posY - 1].waterReal.effectContents.Count > 0)
		{
			RemoveMe();
			destroyMe = true;
		}
		if ((bool)gc.tileInfo.tileArray[myTileData.posX - 1, myTileData.posY + 1].waterReal && !destroyMe && gc.tileInfo.tileArray[myTileData.posX - 1, myTileData.posY + 1].waterReal.effectContents.Count > 0)
		{
			RemoveMe();
			destroyMe = true;
		}
		if ((bool)gc.tileInfo.tileArray[myTileData.posX - 1, myTileData.posY].waterReal && !destroyMe && gc.tileInfo.tileArray[myTileData.posX - 1, myTileData.posY].waterReal.effectContents.Count > 0)
		{
			RemoveMe();
			destroyMe = true;
		}
		if ((bool)gc.tileInfo.tileArray[myTileData.posX - 1, myTileData.posY - 1].waterReal && !destroyMe && gc.tileInfo.tileArray[myTileData.posX - 1, myTileData.posY - 1].waterReal.effectContents.Count > 0)
		{
			RemoveMe();
			destroyMe = true;
		}
	}

	/// <summary>
	/// Links this pump to each water body whose startingChunk equals the pump's own. It also sets
	/// the water's back-reference, so several pools in one chunk all point to this pump.
	/// </summary>
	private IEnumerator FindPools()
	{
		while (!gc.loadComplete)
		{
			yield return null;
		}
		for (int num = 0; num < gc.watersList.Count; num++)
		{
			if (gc.watersList[num].startingChunk == startingChunk)
			{
				lakeList.Add(gc.watersList[num]);
				gc.watersList[num].waterPump = this;
			}
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (isBroken())
		{
			return;
		}
		// Only the first usable item needs to be found; without one the agent says the refusal
		// line and the interaction ends without showing buttons.
		bool flag = false;
		for (int i = 0; i < interactingAgent.inventory.InvItemList.Count; i++)
		{
			if (playerHasUsableItem(interactingAgent.inventory.InvItemList[i]))
			{
				flag = true;
				break;
			}
		}
		if (flag)
		{
			ShowObjectButtons();
			return;
		}
		interactingAgent.SayDialogue("CantUseAirConditioner");
		StopInteraction();
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		buttons.Add("InsertItem");
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		switch (buttonText)
		{
		case "InsertItem":
			ShowUseOn("InsertItem");
			break;
		default:
			StopInteraction();
			break;
		}
	}

	/// <summary>
	/// Rebuilds an item from the action name, adding extraString as its single content when it is
	/// non-empty. A directly assigned lake takes priority over the chunk's lakeList.
	/// noMoreObjectActions is cleared afterwards, even when it suppressed this call.
	/// </summary>
	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!noMoreObjectActions)
		{
			InvItem invItem = new InvItem();
			invItem.invItemName = myAction;
			if (extraString != string.Empty && extraString != null)
			{
				invItem.contents.Add(extraString);
			}
			invItem.SetupDetails(true);
			if ((bool)lake)
			{
				lake.SpreadPoisonStart(invItem, false, causerAgent);
			}
			else if (lakeList.Count > 0)
			{
				for (int i = 0; i < lakeList.Count; i++)
				{
					lakeList[i].SpreadPoisonStart(invItem, false, causerAgent);
				}
			}
			SpreadPoisonStart(invItem, false);
		}
		noMoreObjectActions = false;
	}

	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		// Accepts the same items as playerHasUsableItem, returning true for them whatever the
		// combineType. Only "Combine" starts the timed operation.
		if (item.invItemName == "Syringe" || item.invItemName == "Cocktail" || (item.itemType == "Consumable" && item.Categories.Contains("Drugs")))
		{
			if (combineType == "Combine")
			{
				StartCoroutine(Operating(interactingAgent, item, 2f, true, "PollutingWater"));
			}
			return true;
		}
		return false;
	}

	public override bool playerHasUsableItem(InvItem myItem)
	{
		if (myItem.invItemName == "Syringe" || myItem.invItemName == "Cocktail" || (myItem.itemType == "Consumable" && myItem.Categories.Contains("Drugs")))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// One unit of the item is consumed before the effect spreads. On the server a single lake is
	/// poisoned directly. Otherwise every pooled lake is poisoned, and a chunk-sized danger is
	/// placed at the chunk's position; lakeList[0] is safe there because Count &gt; 0. A client
	/// instead sends the item name, plus the first content for syringes and cocktails, so the
	/// effect can be rebuilt in ObjectAction.
	/// </summary>
	public override void FinishedOperating()
	{
		operatingAgent.inventory.SubtractFromItemCount(operatingItem, 1);
		if (operatingItem.invItemName == "ResurrectionShampoo" && operatingAgent.localPlayer)
		{
			gc.unlocks.DoUnlockEarly("PutResurrectionInWater", "Extra");
		}
		if (gc.serverPlayer)
		{
			if ((bool)lake)
			{
				lake.SpreadPoisonStart(operatingItem, false, operatingAgent);
			}
			else if (lakeList.Count > 0)
			{
				for (int i = 0; i < lakeList.Count; i++)
				{
					lakeList[i].SpreadPoisonStart(operatingItem, false, operatingAgent);
				}
				Danger danger = gc.spawnerMain.SpawnDanger(lakeList[0], "Water", "ChunkSize");
				danger.tr.position = startingChunkReal.transform.position;
				danger.curPosition = danger.tr.position;
			}
		}
		else if (operatingItem.invItemName.Contains("Syringe") || operatingItem.invItemName == "Cocktail")
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, operatingItem.invItemName, operatingItem.contents[0]);
		}
		else if (operatingItem.itemType == "Consumable" && operatingItem.Categories.Contains("Drugs"))
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, operatingItem.invItemName);
		}
		SpreadPoisonStart(operatingItem, false);
		gc.audioHandler.Play(this, "PolluteWater");
		StopInteraction();
	}

	/// <summary>
	/// Only plays the operating animation; the water itself is affected by the calls to
	/// Water.SpreadPoisonStart.
	/// </summary>
	public void SpreadPoisonStart(InvItem item, bool doClean)
	{
		if (item != null)
		{
			PlayAnim("MachineOperate", interactingAgent);
		}
	}

	/// <summary>
	/// Destruction depends on a single hit, not accumulated damage: with the threshold of 30, one
	/// 30-damage hit destroys the pump, while two 20-damage hits do not.
	/// </summary>
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
