/*
 * Shows a row of slots in an agent's GUI. The weapon and money slots are fixed children found by
 * name, and special-ability and armor slots are created from a prefab when needed. Setup runs in
 * order: Awake caches the fixed slots and the start position, RealStart binds the agent and
 * applies the four-player offset, and RealStartB passes the agent to every slot. Each created slot
 * is tracked in myBuffs, which LateUpdateBuffDisplay lays out in 80-unit steps, rightward for
 * players 1 and 3 and leftward for 2 and 4.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class BuffDisplay : MonoBehaviour
{
    GameController gc;
    public Agent agent;
    public GameObject equippedItemSlotPrefab; //the prefab for abilities and critters to display in the slot

    /// <summary>
    /// List order is layout order, and entries are removed here before being destroyed.
    /// </summary>
    public List<GameObject> myBuffs = new List<GameObject>(); //this children of this for me to manage here and destroy when critters or abilities are removed

    public GameObject myArmorSlot;
    public GameObject myArmorHeadSlot;
    public List<EquippedItemSlot> myArmors = new List<EquippedItemSlot>();

    public GameObject mySpecialAbilitySlot;
    public EquippedItemSlot specialAbilitySlot;

    public bool hasSpecialAbility;

    public EquippedItemSlot weaponSlot;

    public MoneySlot moneySlot;

    public int slotsFilled = 0;

    /// <summary>
    /// Stays false until RealStart runs, so LateUpdateBuffDisplay does nothing before the agent is
    /// bound.
    /// </summary>
    bool realStarted = false;

    /// <summary>
    /// Captured once so RealStart can reset to it before shifting, which stops offsets stacking.
    /// For example, with y = 0, player 1 ends at 48 however many times RealStart runs.
    /// </summary>
    Vector3 originalPos;

    void Awake(){
        gc = GameController.gameController;

        weaponSlot = transform.Find("WeaponSlot").GetComponent<EquippedItemSlot>();
        moneySlot = transform.Find("MoneySlot").GetComponent<MoneySlot>();

        originalPos = transform.localPosition;
    }

    void Start()
    {

    }

    public void RealStart()
    {
        realStarted = true;

        // The agent comes from the parent NonClickableGUI, so RealStart must run before RealStartB
        // and the layout, which both read agent.
        agent = GetComponentInParent<NonClickableGUI>().agent;

        transform.localPosition = originalPos;
        
        // In four-player mode, players 1 and 2 move up 48 and players 3 and 4 move down 48. Any
        // other isPlayer value keeps the original position.
        if(gc.fourPlayerMode)
        {
            if(agent.isPlayer == 1 || agent.isPlayer == 2)
            {
                transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y + 48);
            }
            else if(agent.isPlayer == 3 || agent.isPlayer == 4)
            {
                transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y - 48);
            }
        }
    }

    public void RealStartB()
    {
        // The ability slot exists only after AddSpecialAbility, so it may be null here.
        if(specialAbilitySlot != null)
        {
            specialAbilitySlot.agent = agent;
            specialAbilitySlot.RealStartB();
        }
        weaponSlot.agent = agent;
        weaponSlot.RealStartB();
        moneySlot.agent = agent;
        moneySlot.RealStartB();

        for(int i = 0; i < myArmors.Count; i ++)
        {
            myArmors[i].agent = agent;
            myArmors[i].RealStartB();
        }
    }

    //Special Ability
    public void AddSpecialAbility()
    {
        // This guard means a second call does nothing while an ability slot exists.
        if(specialAbilitySlot == null)
        {
            //copy the ability slot game object
            Vector2 spawnPos = new Vector2(100f, 100f);
            GameObject abilitySlot = Instantiate(equippedItemSlotPrefab, spawnPos, transform.rotation) as GameObject;
            abilitySlot.name = "SpecialAbilitySlot";
            mySpecialAbilitySlot = abilitySlot;
            specialAbilitySlot = mySpecialAbilitySlot.GetComponent<EquippedItemSlot>();
            hasSpecialAbility = true;
            abilitySlot.transform.SetParent(transform);
            abilitySlot.transform.localScale = new Vector3(0.9f, 0.9f, 1);
            // The new slot starts blank, with its image hidden and its count text cleared.
            specialAbilitySlot.itemImage.enabled = false;
            specialAbilitySlot.countText.text = string.Empty;

            slotsFilled++;
            myBuffs.Add(abilitySlot);
        }
    }

    public void RemoveSpecialAbility()
    {
        slotsFilled--;
        hasSpecialAbility = false;
        // Removing the slot from myBuffs before Destroy keeps the layout loop from reaching the
        // destroyed object.
        myBuffs.Remove(mySpecialAbilitySlot);
        Destroy(mySpecialAbilitySlot);
        specialAbilitySlot = null;
    }

    //Critter armor
    public void AddArmor(string armorType)
    {
        // Armor slots are never shown in the HomeBase level.
        if(gc.levelType == "HomeBase")
        {
            return;
        }
        
        //first ensure there isnt already one of these armors in our list. If there is return so that we dont add it again
        for(int i = 0; i < myArmors.Count; i ++)
        {
            // Matches an existing slot's slotType to the requested type: "ArmorSlot" to "Armor"
            // and "ArmorHeadSlot" to "ArmorHead".
            if((myArmors[i].slotType == "ArmorSlot" && armorType == "Armor") || (myArmors[i].slotType == "ArmorHeadSlot" && armorType == "ArmorHead"))
            {
                return;
            }
        }
        
        // While loading is incomplete, creation is deferred by one frame through the coroutine.
        if(!gc.loadComplete)
        {
            StartCoroutine(AddArmorWait(armorType));
        }
        else
        {
            AddArmor2(armorType);
        }
    }

    public IEnumerator AddArmorWait(string armorType)
    {
        // Yielding null resumes on the next frame.
        yield return null;

        AddArmor2(armorType);
    }

    public void AddArmor2(string armorType)
    { 
        //copy the equipped item slot game object
        Vector2 spawnPos = new Vector2(100f, 100f);
        GameObject armorSlot = Instantiate(equippedItemSlotPrefab, spawnPos, transform.rotation) as GameObject;
        // Only "Armor" and "ArmorHead" record the slot in a field that RemoveArmor uses to find it
        // later.
        switch(armorType)
        {
            case "Armor":
                armorSlot.name = "ArmorSlot";
                myArmorSlot = armorSlot;
                break;
            case "ArmorHead":
                armorSlot.name = "ArmorHeadSlot";
                myArmorHeadSlot = armorSlot;
                break;
        }

        // Adding the component to myArmors lets RealStartB pass the agent to this slot.
        myArmors.Add(armorSlot.GetComponent<EquippedItemSlot>());

        armorSlot.transform.SetParent(transform);
        armorSlot.transform.localScale = new Vector3(0.9f, 0.9f, 1);

        slotsFilled++;
        myBuffs.Add(armorSlot);
    }

    public void RemoveArmor(string armorType)
    {
        // Each case does nothing when its field is null.
        switch(armorType)
        {
            case "Armor":
                if(myArmorSlot != null)
                {
                    myBuffs.Remove(myArmorSlot);
                    myArmors.Remove(myArmorSlot.GetComponent<EquippedItemSlot>());
                    Destroy(myArmorSlot);
                }
                break;
            case "ArmorHead":
                if(myArmorHeadSlot != null)
                {
                    myBuffs.Remove(myArmorHeadSlot);
                    myArmors.Remove(myArmorHeadSlot.GetComponent<EquippedItemSlot>());
                    Destroy(myArmorHeadSlot);
                }
                break;
        }
        
        slotsFilled++;
    }

    public void AddStatusEffect()
    {
        slotsFilled--;
    }

    public void RemoveStatusEffect()
    {
        slotsFilled--;
    }

    public void LateUpdateBuffDisplay()
    {
        if(!gc.gameEventsStarted || !realStarted)
        {
            return;
        }

        // Players 3 and 4 share the start coordinates of players 1 and 2, and their vertical
        // difference comes from RealStart's 48-unit shift. For other isPlayer values, no branch is
        // taken and nothing is placed.
        float firstBoxPosX = 0;
        float firstBoxPosY = 0;
        if(agent.isPlayer == 1)
        {
            firstBoxPosX = -814;
            firstBoxPosY = 434;
        }
        else if(agent.isPlayer == 2)
        {
            firstBoxPosX = 253;
            firstBoxPosY = 434;
        }
        else if(agent.isPlayer == 3)
        {
            firstBoxPosX = -814;
            firstBoxPosY = 434;
        }
        else if(agent.isPlayer == 4)
        {
            firstBoxPosX = 253;
            firstBoxPosY = 434;
        }

        // For player 1, the first buff sits at x = -814 + 2*80 = -654, then -574, and so on.
        // lineNumber never changes, so y stays at 434.
        int horzCount = 2;
        int lineNumber = 0;
        if(agent.isPlayer == 1 || agent.isPlayer == 3)
        {
            for(int i = 0; i < myBuffs.Count; i ++)
            {
                GameObject thisObj = myBuffs[i];
                thisObj.transform.localPosition = new Vector2(firstBoxPosX + (horzCount * 80), firstBoxPosY + (lineNumber * 80));
                horzCount ++;
            }
        }
        else if(agent.isPlayer == 2 || agent.isPlayer == 4)
        {
            // For players 2 and 4, slots run leftward: 253 - 80 = 173, then 93, then 13.
            horzCount = -1;
            for(int i = 0; i < myBuffs.Count; i ++)
            {
                GameObject thisObj = myBuffs[i];
                thisObj.transform.localPosition = new Vector2(firstBoxPosX + (horzCount * 80), firstBoxPosY + (lineNumber * 80));
                horzCount --;
            }
        }
    }
}
