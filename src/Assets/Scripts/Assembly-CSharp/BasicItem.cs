/*
 * Builds one world item from a spawner, and only on the server. It instantiates the item prefab
 * under gc.itemsNest, wraps a new InvItem holding the spawner's count, sets the sprite, and copies
 * the spawner's ownership, chunk and scenario data. In multiplayer it spawns the item on the
 * network before calling FakeStart. GetInfo must run first.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BasicItem : MonoBehaviour
{
	public void GetInfo()
	{
		this.gc = GameController.gameController;
		this.gr = this.gc.gameResources;
		this.rnd = this.gc.scriptObject.GetComponent<RandomSelection>();
		this.loadLevel = this.gc.scriptObject.GetComponent<LoadLevel>();
		this.tileInfo = this.gc.scriptObject.GetComponent<TileInfo>();
		this.tilemapWalls = this.tileInfo.tilemapWalls;
	}

	public void Spawn(SpawnerBasic spawner, string itemName, Vector2 myPos, Vector2 myScale)
	{
		// Clients only mark the spawner done and create nothing here.
		if (!this.gc.serverPlayer)
		{
			spawner.spawned = true;
			return;
		}
		Vector3 position = new Vector3(myPos.x, myPos.y, -0.8f);
		GameObject itemObject = UnityEngine.Object.Instantiate<GameObject>(this.loadLevel.itemPrefab, position, Quaternion.Euler(0f, 0f, 0f), this.gc.itemsNest.transform);
		Item item = itemObject.GetComponent<Item>();
		// The sprite is the first child of the item's first child.
		tk2dSprite itemSprite = itemObject.transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
		itemObject.name = string.Concat(new object[]
		{
			itemName,
			" (",
			item.UID,
			")"
		});
		InvItem invItem = new InvItem();
		invItem.invItemName = itemName;
		invItem.invItemCount = spawner.itemCount;
		// A count of 0 means the spawner gave none, so it becomes 1.
		if (invItem.invItemCount == 0)
		{
			invItem.invItemCount = 1;
		}
		// ItemSetup runs before canHaveStartingOwner is read below.
		invItem.ItemSetup(false);
		item.invItem = invItem;
		item.itemName = itemName;
		this.gc.spawnerMain.SpawnItemSprite(invItem, itemSprite, item);
		itemSprite.transform.localPosition = Vector3.zero;
		if (item.invItem.canHaveStartingOwner)
		{
			item.startingOwner = spawner.ownedByID;
		}
		item.startingChunk = spawner.startingChunk;
		item.startingPosition = myPos;
		item.scenarioChoice = spawner.scenarioChoice;
		item.important = spawner.important;
		item.extraVar = spawner.extraVar;
		if (this.gc.scaledDown)
		{
			item.tr.localScale = new Vector3(0.66f, 0.66f, 1f);
		}
		// NetworkServer.Spawn is called only in multiplayer mode, and FakeStart always runs after
		// it.
		if (this.gc.multiplayerMode)
		{
			NetworkServer.Spawn(itemObject);
		}
		item.FakeStart();
		spawner.spawned = true;
	}

	private GameController gc;

	private GameResources gr;

	public RandomSelection rnd;

	public GameObject chunkPrefab;

	public LoadLevel loadLevel;

	public TileInfo tileInfo;

	public tk2dTileMap tilemapWalls;
}
