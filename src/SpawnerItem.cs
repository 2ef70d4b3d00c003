/*
 * Places one pickup at the spawner's position and then removes the spawner. On clients, Start
 * marks the spawner spawned and destroys it once level setup begins, without building an item.
 * spawn instantiates the item prefab and builds its InvItem. It copies the spawner's ownership,
 * chunk, scenario and extra values onto the item, and registers the item with the network in
 * multiplayer.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

// Token: 0x0200007A RID: 122
public class SpawnerItem : Spawner
{
	// Token: 0x0400071A RID: 1818
	public int itemCount = 1;

	// Token: 0x06000576 RID: 1398 RVA: 0x0003F69D File Offset: 0x0003D89D
	private void Start()
	{
		this.spawnerType = "Item";
		if (!this.gc.serverPlayer)
		{
			this.spawned = true;
			base.StartCoroutine(this.WaitToDestroy());
		}
	}

	// Token: 0x06000577 RID: 1399 RVA: 0x0003F6D0 File Offset: 0x0003D8D0
	private IEnumerator WaitToDestroy()
	{
		// Polls once per frame until loadLevel reports startedSetupMore, then removes the spawner.
		while (!this.gc.loadLevel.startedSetupMore)
		{
			yield return null;
		}
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	// Token: 0x06000578 RID: 1400 RVA: 0x0003F6EC File Offset: 0x0003D8EC
	public override void spawn(string itemName)
	{
		Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y, -0.8f);
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.loadLevel.itemPrefab, position, Quaternion.Euler(0f, 0f, 0f), this.gc.itemsNest.transform);
		Item component = gameObject.GetComponent<Item>();
		// The sprite is expected on the first child of the item's first child.
		tk2dSprite component2 = gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
		gameObject.name = itemName + " (" + component.UID + ")";
		InvItem invItem = new InvItem();
		invItem.invItemName = itemName;
		invItem.invItemCount = this.itemCount;
		// A count of 0 becomes 1; other values, negatives included, pass through.
		if (invItem.invItemCount == 0)
		{
			invItem.invItemCount = 1;
		}
		invItem.ItemSetup(false);
		component.invItem = invItem;
		component.itemName = itemName;
		this.gc.spawnerMain.SpawnItemSprite(invItem, component2, component);
		component2.transform.localPosition = Vector3.zero;
		if (component.invItem.canHaveStartingOwner)
		{
			component.startingOwner = this.ownedByID;
		}
		component.startingChunk = this.startingChunk;
		component.startingPosition = base.transform.position;
		component.scenarioChoice = this.scenarioChoice;
		component.important = this.important;
		component.extraVar = this.extraVar;
		if (this.gc.scaledDown)
		{
			component.tr.localScale = new Vector3(0.66f, 0.66f, 1f);
		}
		if (this.gc.multiplayerMode)
		{
			// The item is registered for network spawning only after all of its fields are set.
			NetworkServer.Spawn(gameObject, gameObject.GetComponent<NetworkIdentity>().assetId);
		}
		// FakeStart runs last, once invItem, owner and scale are in place.
		component.FakeStart();
		this.spawned = true;
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
