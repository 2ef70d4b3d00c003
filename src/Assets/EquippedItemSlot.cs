/*
 * Shows one agent's equipped weapon, armor, head armor or special ability in a HUD slot, with an
 * icon and a count label. Setup waits in a coroutine until the game controller reports game events
 * started, then finds the agent, its inventory database and its GUI. Each call to
 * LateUpdateEquippedItemSlot picks the database field that matches the GameObject's name. It then
 * sets the icon and the label's text, color and scale, and compares against the count from the
 * previous call to spot spending and start a short flash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Rewired;

public class EquippedItemSlot : MonoBehaviour {

	private GameController gc;

	public InvItem item;
	public Agent agent;
	public InvDatabase database;
	public InvInterface invInterface;
	public Image itemImage;
	public Text countText;
	public Image extraSlotImage;
	/// <summary>
	/// Item count seen on the last update, used to detect increases and decreases.
	/// </summary>
	int previousCount;
	public string slotType;
	public bool flashing;
	bool realStarted;


	void Awake(){

		gc = GameController.gameController;
		// Children are read by fixed index: 0 is the icon, 1 the count label, 2 the extra button
		// image.
		itemImage = this.gameObject.transform.GetChild (0).GetComponent<Image>();
		countText = this.gameObject.transform.GetChild (1).GetComponent<Text> ();
		extraSlotImage = this.gameObject.transform.GetChild(2).GetComponent<Image>();

	}

	void Start () {

		StartCoroutine (YieldUntilMultStart ());

	}

	public void RealStartB(){
		StartCoroutine (YieldUntilMultStart ());
	}

	/// <summary>
	/// Polls once per frame, so RealStart runs on the first frame gameEventsStarted is true.
	/// </summary>
	IEnumerator  YieldUntilMultStart(){
		while (gc.gameEventsStarted == false) {
			yield return null;
		}
		RealStart ();
	}

	public void RealStart(){
		realStarted = true;
		// The slot role comes from the GameObject's name, which must match a case string in
		// LateUpdateEquippedItemSlot exactly or item is left unchanged.
		slotType = this.name;

		if (agent == null) {
			// Without an assigned agent, it is taken from the NonClickableGUI found from the
			// grandparent upward.
			agent = transform.parent.transform.parent.GetComponentInParent<NonClickableGUI> ().agent;
		}
		database = agent.GetComponent<InvDatabase> ();
		invInterface = agent.mainGUI.invInterface;

		// Controller button prompts appear only in demo mode and only for non-keyboard
		// controllers.
		if (agent.controllerType != "Keyboard" && gc.demoMode == true) {
			if (slotType == "SpecialAbilitySlot") {
				extraSlotImage.gameObject.SetActive (true);
				extraSlotImage.sprite = gc.playerControl.buttonLT;
			} else if (slotType == "WeaponSlot") {
				extraSlotImage.gameObject.SetActive (true);
				extraSlotImage.sprite = gc.playerControl.buttonRT;
			}
		}
	}

	/// <summary>
	/// Holds white for 0.8 seconds, then returns to red; while flashing is set, the update leaves
	/// the color alone.
	/// </summary>
	public IEnumerator itemCountFlash(){
		countText.color = Color.white;
		flashing = true;
		yield return new WaitForSeconds (.5f);
		yield return new WaitForSeconds (.3f);
		countText.color = Color.red;
		flashing = false;
	}

	public void MakeNotUsable(){
		itemImage.color = new Color32 (255, 255, 255, 128);
	}

	public void MakeUsable(){
		itemImage.color = Color.white;
	}

	public void LateUpdateEquippedItemSlot(){
		// Nothing is drawn until RealStart has bound the database.
		if(gc.gameEventsStarted == false || realStarted == false || database == null){
			return;
		}

		// Every slot goes blank while no weapon is equipped, even if armor is.
		if (database.equippedWeapon != null) {

			switch (slotType) {
			case "WeaponSlot":
				item = database.equippedWeapon;
				break;
			case "ArmorSlot":
				item = database.equippedArmor;
				break;
			case "ArmorHeadSlot":
				item = database.equippedArmorHead;
				break;
			case "SpecialAbilitySlot":
				item = database.equippedSpecialAbility;
				break;
			}
			if(item == null){
				if (itemImage.enabled == true) {
					itemImage.enabled = false;
				}
				return;
			} else {
				if (itemImage.enabled == false) {
					itemImage.enabled = true;
				}
			}

			itemImage.sprite = item.itemIcon;


			// Counts appear only for real weapons other than Fist, flagged armor, flagged head
			// armor and stackable abilities.
			if (slotType == "WeaponSlot" && ((item.itemType == "WeaponProjectile" || item.itemType == "WeaponThrown" || item.itemType == "WeaponMelee") && item.invItemName != "Fist") 
                                || (slotType == "ArmorSlot" && item.isArmor) || (slotType == "ArmorHeadSlot" && item.isArmorHead) || (slotType == "SpecialAbilitySlot" && item.stackable)) {

				if((item.invItemCount != previousCount) || countText.enabled == false){
					countText.text = item.invItemCount.ToString();
				}
				if (item.noCountText == true) {
					countText.text = "";
				}
				if (countText.enabled == false) {
					countText.enabled = true;
				}

				// The label shows one less than the count: with count 3 and rechargeAmount 3 it
				// reads 2, and each later drop decrements the parsed text. It is hidden at count 1
				// or below.
				if (item.rechargeAmount > 0) {

					if(item.invItemCount > 1){
						countText.color = Color.red;
						countText.rectTransform.localScale = new Vector3 (.2f, .2f, 1);
						if(item.invItemCount == item.rechargeAmount && (item.rechargeAmount - 1) != previousCount){
							countText.text = (item.rechargeAmount - 1).ToString();
						}
						if(item.invItemCount < previousCount){
							int counter = int.Parse(countText.text);
							counter--;
							countText.text = "" + counter;
						}
					}else{
						if(countText.enabled == true){
							countText.enabled = false;
						}
					}
				} else if (item.lowCountThreshold >= item.invItemCount) {
					if(slotType == "SpecialAbilitySlot"
                        && item.invItemCount == 0 && item.itemType != "WeaponProjectile"){ //Hack for 0 ammo invisible
                        // A zero scale hides the label while it stays enabled.
                        countText.rectTransform.localScale = new Vector3(0, 0, 0);
                    }else{
                        if(flashing == false){
						    countText.color = Color.red;
					    }
					    countText.rectTransform.localScale = new Vector3 (.2f, .2f, 1);
					    if (item.invItemCount < previousCount && slotType != "SpecialAbilitySlot") {
						    StartCoroutine (itemCountFlash ());
					    }
                    }
				} else {
					if(flashing == false){
						countText.color = Color.white;
					}
					countText.rectTransform.localScale = new Vector3 (.15f, .15f, 1);
				}

			} else {
				if (countText.enabled == true) {
					countText.enabled = false;
				}
			}

			// Recorded after all comparisons so the next call can see the change.
			previousCount = item.invItemCount;

		} else {
			item = null;
			if (itemImage.enabled == true) {
				itemImage.enabled = false;
			}
			if (countText.enabled == true) {
				countText.enabled = false;
			}
		}

	}
}
