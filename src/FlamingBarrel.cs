/*
 * Runs a throwable barrel whose fire shows as a particle effect, a light and a crackle sound, with
 * ora.hasParticleEffect as the burning flag. The server creates the effects and tells clients
 * through objectMult ObjectAction messages. Clients forward start and stop requests to the server
 * instead of acting on them. A single hit of at least damageThreshold destroys the barrel, and
 * DestroyMe3 then spawns fire at its position if it was burning.
 */
using UnityEngine;

public class FlamingBarrel : ObjectReal
{
    /// <summary>
    /// Holds the object passed to the latest DestroyMe call. RevertAllVars clears it.
    /// </summary>
    private PlayfieldObject savedDamagerObject;

    public void SetVars()
    {
        damageThreshold = 5;
        interactable = false;
        noLight = true;
        pickUppable = true;
        customShadow = true;
        canStartFireInObject = true;
        ambientAudio = "FlamingBarrelCrackle";
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        // If the light child is missing, Find returns null and reading gameObject throws. The
        // empty catch lets the revert continue. A found light is recycled and moved to (-100,
        // -100).
        try
        {
            GameObject go = tr.Find("LightTemp2(Clone)").gameObject;
            go.Recycle();
            go.transform.position = new Vector2(-100f, -100f);
        }
        catch
        {
        }
        savedDamagerObject = null;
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

        // On the server the else branch always runs, so server barrels start burning at Start. A
        // client lights the barrel only when the synced flag is already set, or in HomeBase.
        if (!gc.serverPlayer && !ora.hasParticleEffect && gc.levelType != "HomeBase")
        {
            gc.audioHandler.Stop(this, "FlamingBarrelCrackle");
        }
        else
        {
            CreateFireParticles();
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
        // When the base call sets noMoreObjectActions, this call skips the switch. The flag is
        // reset below, so the skip lasts one call.
        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "StartFireInObject":
                    StartFireInObject();
                    break;
                case "StopFireInObject":
                    StopFireInObject(null);
                    break;
                case "CreateFireParticles":
                    // The server already ran these itself before sending the message, so only
                    // clients act on them.
                    if(!gc.serverPlayer)
                    {
                        CreateFireParticles();
                    }
                    break;
                case "StopFireParticles":
                    if (!gc.serverPlayer)
                    {
                        StopFireParticles();
                    }
                    break;
            }
        }
        noMoreObjectActions = false;
    }


    //Called when fire spawns on tile
    public override void StartFireInObject()
	{
        base.StartFireInObject();
        if (gc.serverPlayer)
        {
            // The flag check keeps a second fire event from spawning duplicate effects.
            if (!ora.hasParticleEffect)
            {
                CreateFireParticles();
                gc.playerAgent.objectMult.ObjectAction(objectNetID, "CreateFireParticles");
            }
        }
        else
        {
            // A client only forwards the request. The server's CreateFireParticles message then
            // lights the barrel everywhere.
            gc.playerAgent.objectMult.ObjectAction(objectNetID, "StartFireInObject");
        }
    }

    public void CreateFireParticles()
	{
        gc.spawnerMain.SpawnLightTemp(tr.position, this, "Fire");
        // The particles sit 0.24 units above the barrel's position.
        Vector3 vector3 = new Vector3(tr.position.x, tr.position.y + 0.24f, tr.position.z);
        // An existing effect is reused and only moved, so relighting does not stack particle
        // systems.
        if (attachedParticleEffect == null)
        {
            attachedParticleEffect = gc.spawnerMain.SpawnParticleEffect("FireBarrel", vector3, 0f).GetComponent<ParticleEffect>();
        }
        else
        {
            attachedParticleEffect.tr.position = vector3;
        }
        attachedParticleEffect.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        myParticleSystem = attachedParticleEffect.GetComponent<ParticleSystem>();
        ParticleSystem.EmissionModule em = myParticleSystem.emission;
        em.enabled = true;
        StartCoroutine(WaitToStartAmbientAudio());
        // Set last. This is the flag that Start, StartFireInObject, StopFireInObject and
        // DestroyMe3 test.
        ora.hasParticleEffect = true;
    }

    //Called when fire is put out somehow on tile.
    public override void StopFireInObject(Agent myAgent)
    {
        base.StopFireInObject(myAgent);
        // Only putting out a barrel that is actually burning counts as an extinguish.
        if (ora.hasParticleEffect)
        {
            if (gc.serverPlayer)
            {
                StopFireParticles();
                gc.playerAgent.objectMult.ObjectAction(objectNetID, "StopFireParticles");
            }
            else
            {
                gc.playerAgent.objectMult.ObjectAction(objectNetID, "StopFireInObject");
            }
            if(myAgent != null && myAgent.localPlayer)
            {
                gc.sessionData.firesExtinguished[myAgent.isPlayer]++;
                // The unlock fires on exact equality, so only the extinguish that reaches
                // fireUnlockAmount triggers it, not the ones after.
                if(gc.sessionData.firesExtinguished[myAgent.isPlayer] == gc.unlocks.fireUnlockAmount)
                {
                    gc.unlocks.DoUnlock("Firefighter", "Agent");
                }
            }
        }
    }

    public override void StopFireParticles()
    {
        base.StopFireParticles();
        gc.audioHandler.Stop(this, "FlamingBarrelCrackle");
        // The light exists only once CreateFireParticles has spawned one.
        if (lightTemp != null)
        {
            lightTemp.RecycleMe();
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // Damage is compared per call and not summed. With threshold 5, a 4-damage hit leaves the
        // barrel intact.
        if(damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        savedDamagerObject = damagerObject;
        base.DestroyMe(damagerObject);
    }

    public override void DestroyMe3()
    {
        //Spread the fire if the barrel is already in flames
        if (gc.serverPlayer || !objectBeingThrown)
        {
            // Needs both a live effect and the burning flag. The fire is credited to tossedBy.
            if (attachedParticleEffect != null && ora.hasParticleEffect)
            {
                gc.spawnerMain.SpawnFire(tossedBy, tr.position);
            }
        }
    }
}
