/*
 * Runs a fountain where each agent may toss exactly one coin. Interact refuses agents already
 * listed in tossedAgents and otherwise shows the buttons. A paid "TossCoin" records the agent and
 * moves one Money into the fountain's own inventory. A single hit of at least 30 destroys it, and
 * the server first spawns one water explosion.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

public class Fountain : ObjectReal
{
    /// <summary>
    /// Agents who have paid for a toss. Interact checks it to refuse a second toss.
    /// </summary>
    public List<Agent> tossedAgents = new List<Agent>();

    public void SetVars()
    {
        interactable = true;
        damageThreshold = 30;
        pickUppable = false;
        customShadow = true;

        chestMoneyTier = 1;

        fireProof = true;
        lightAlpha = 64;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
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
        // Raises the sprite 0.24 and sets the collider width to 1.12 and the hitbox width to 0.6.
        // The heights are kept.
        spr.transform.localPosition = new Vector3(0f, 0.24f, 0f);
        objectCollider.size = new Vector2(1.12f, objectCollider.size.y);
        objectHitbox.size = new Vector2(0.6f, objectHitbox.size.y);
        StartCoroutine(SetLightExtras());
    }

    /// <summary>
    /// Polls until the light is assigned, then raises it 0.16 units once.
    /// </summary>
    IEnumerator SetLightExtras()
    {
        while (lightReal == null)
        {
            yield return new WaitForSeconds(0f);
        }
        lightReal.tr.position = new Vector3(lightReal.tr.position.x, lightReal.tr.position.y + 0.16f, lightReal.tr.position.z);
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        // Checks interactingAgent, which the base Interact call has set up.
        if(tossedAgents.Contains(interactingAgent))
        {
            interactingAgent.SayDialogue("CantTossAnotherCoin");
            gc.audioHandler.Play(this, "CantDo");
            StopInteraction();
        }
        else
        {
            ShowObjectButtons();
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();
        buttons.Add("TossCoin");
        buttonPrices.Add(1);
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);
        switch (buttonText)
        {
            case "TossCoin":
                // An agent is recorded only when the 1-unit charge succeeds. The interaction
                // closes either way.
                if(moneySuccess(buttonPrice))
                {
                    Debug.Log("Tossed Coin");
                    tossedAgents.Add(interactingAgent);
                    // The paid coin becomes an item in the fountain's inventory.
                    objectInvDatabase.AddItem("Money", 1);
                }
                StopInteraction();
                break;
            default:
                StopInteraction();
                break;

        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        // spawnedExplosion keeps repeated DestroyMe calls to one explosion. The final argument
        // comes from FindMustSpawnExplosionOnClients.
        if(gc.serverPlayer && !spawnedExplosion)
        {
            spawnedExplosion = true;
            Vector3 vector3 = tr.position;
            gc.spawnerMain.SpawnExplosion(damagerObject, vector3, "Water", false, -1, false, FindMustSpawnExplosionOnClients(damagerObject));
        }
        base.DestroyMe(damagerObject);
    }
}
