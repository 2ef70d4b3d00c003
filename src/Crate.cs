/*
 * Models a breakable crate whose loot depends on supplyCrate, a string kept in ora. Start treats
 * an empty string as an ordinary crate and removes its use object if no quest needs it.
 * AddSuppliesLate waits until objectInvDatabase exists and then fills it. Filling happens on the
 * server only: Soldier, Bartender and Scientist crates each get their own items, and a Scientist
 * crate also writes the quest target into scientistForBigQuest.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Crate : ObjectReal
{
	public Agent scientistForBigQuest;

	/// <summary>
	/// Written through ora's NetworkobjectString1 and read from objectString1. An empty value marks
	/// a crate with no supplies.
	/// </summary>
	public string supplyCrate
	{
		get
		{
			return this.ora.objectString1;
		}

		set
		{
			this.ora.NetworkobjectString1 = value;
		}
	}

	public void SetVars()
	{
		this.shiftTowardWalls = true;
		this.chestMoneyTier = 1;
		this.chestReal = true;
		this.damageThreshold = 15;
		this.destroyableForQuest = true;
		this.interactable = false;
		this.pickUppable = false;
        this.customShadow = true;
    }

    public override void RevertAllVars ()
	{
		base.RevertAllVars ();
		this.supplyCrate = string.Empty;
		this.scientistForBigQuest = null;
	}

	protected override void Awake()
	{
		base.Awake ();
		this.SetVars ();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake ();
		this.SetVars ();
	}

	protected override void Start()
	{
		base.Start ();
		if (this.supplyCrate == string.Empty) {
			base.StartCoroutine (this.RemoveUseObjectIfNoQuest ());
		} else {
			// A crate with supplies gets noOwnCheck instead of the quest cleanup coroutine.
			this.noOwnCheck = true;
		}
	}

	public void AddSuppliesLate()
	{
		base.StartCoroutine (this.AddSuppliesLate2 ());
	}

	IEnumerator AddSuppliesLate2()
	{
		while (this.objectInvDatabase == null) {
			yield return null;
		}
		this.AddSupplies ();
		yield break;
	}

	/// <summary>
	/// Does nothing on clients. Any supplyCrate value other than the three handled here adds no
	/// items.
	/// </summary>
	public void AddSupplies()
	{
		if (!this.gc.serverPlayer) {
			return;
		}
		string text = this.supplyCrate;
		if (text == "Soldier") {
			List<string> list = new List<string>();
			List<string> list2 = new List<string>();
			list.Add ("FirstAidKit");
			list.Add ("MachineGun");
			list.Add ("Grenade");
			list.Add ("RocketLauncher");
			list.Add ("Sledgehammer");
			list.Add ("BulletproofVest");
			list.Add ("LandMine");
			list.Add ("TimeBomb");
			int count = list.Count;
			// Seeded from the level seed, curLevelEndless and objectRealID, so the same crate in
			// the same seeded level gets the same picks and different crates get different ones.
			UnityEngine.Random.InitState (this.gc.loadLevel.randomSeedNum + this.gc.sessionDataBig.curLevelEndless + this.objectRealID);
			// Starting from 8 names, this loop runs until 5 remain, so exactly 3 distinct items
			// move into list2.
			while (list.Count > count - 3) {
				int index = UnityEngine.Random.Range (0, list.Count);
				list2.Add (list [index]);
				list.RemoveAt (index);
			}
			for (int i = 0; i < list2.Count; i++) {
				InvItem invItem3 = new InvItem();
				invItem3.invItemName = list2[i];
				invItem3.SetupDetails (false);
				// Grenades and land mines come as 8, first aid kits and time bombs as 1. The other
				// four use initCount from SetupDetails.
				switch (list2 [i]) {
				case "FirstAidKit":
				case "TimeBomb":
					invItem3.invItemCount = 1;
					break;
				case "Grenade":
				case "LandMine":
					invItem3.invItemCount = 8;
					break;
				case "MachineGun":
				case "RocketLauncher":
				case "Sledgehammer":
				case "BulletproofVest":
					invItem3.invItemCount = invItem3.initCount;
					break;
				}
				this.objectInvDatabase.AddItem (invItem3);
			}
		} else if (text == "Bartender") {
			InvItem invItem2 = new InvItem();
			invItem2.invItemName = "CyanidePill";
			invItem2.SetupDetails(false);
			invItem2.invItemCount = 1;
			this.objectInvDatabase.AddItem(invItem2);
		} else if (text == "Scientist") {
			UnityEngine.Random.InitState (this.gc.loadLevel.randomSeedNum + this.gc.sessionDataBig.curLevelEndless + this.objectRealID);
			// Syringe appears eight times among the twelve names passed to Choose. The other four
			// names appear once each.
			string text2 = this.gc.Choose<string>("Syringe", "Syringe", new string[]
			{
				"Syringe",
				"Syringe",
				"Syringe",
				"Syringe",
				"Syringe",
				"Syringe",
				"Giantizer",
				"Shrinker",
				"RagePoison",
				"ElectroPill"
			});
			InvItem invItem = new InvItem();
			if (text2 == "Syringe") {
				invItem.invItemName = "Syringe";
				invItem.SetupDetails (false);
				invItem.invItemCount = 1;
				// The syringe's effect goes in contents[0]. Its sprite comes from the
				// syringeReferences entry with that effect, named "Syringe" plus the entry's
				// colour.
				invItem.contents [0] = this.gc.Choose<string> ("Poisoned", "RegenerateHealth", new string[]
				{
					"Slow",
					"Fast",
					"Strength",
					"Weak",
					"Invincible",
					"Confused"
				});
				foreach (SyringeReference syringeReference in this.gc.syringeReferences) {
					if (syringeReference.myEffect == invItem.contents [0]) {
						invItem.LoadItemSprite ("Syringe" + syringeReference.myColor);
					}
				}
				// scientistForBigQuest is dereferenced here and below, so it must be set before a
				// Scientist crate fills its inventory.
				this.scientistForBigQuest.oma.NetworkbigQuestTarget2 = invItem.contents[0];
			} else {
				invItem.invItemName = text2;
				invItem.SetupDetails(false);
				invItem.invItemCount = 1;
				// Each non-syringe item maps to the status name stored as the quest target, for
				// example Shrinker maps to Shrunk.
				if (text2 == "Giantizer") {
					this.scientistForBigQuest.oma.NetworkbigQuestTarget2 = "Giant";
				} else if (text2 == "Shrinker") {
					this.scientistForBigQuest.oma.NetworkbigQuestTarget2 = "Shrunk";
				} else if (text2 == "RagePoison") {
					this.scientistForBigQuest.oma.NetworkbigQuestTarget2 = "Enraged";
				} else if (text2 == "ElectroPill") {
					this.scientistForBigQuest.oma.NetworkbigQuestTarget2 = "ElectroTouch";
				}
			}
			this.objectInvDatabase.AddItem(invItem);
		}
	}

	/// <summary>
	/// A single hit of at least 15 destroys the crate; damage below that does not.
	/// </summary>
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject (damagerObject, damageAmount);
		if (damageAmount >= this.damageThreshold) {
			this.DestroyMe (damagerObject);
		}
	}
}
