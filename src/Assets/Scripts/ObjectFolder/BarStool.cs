/*
 * Models a stool that can be linked to a seated agent. Once SetSitterAgent links an agent,
 * ObjectUpdate blocks interaction, melee hits and pickup while that agent's sittingDir is
 * non-zero, and turns them back on otherwise. When the stool is thrown or destroyed, the seated
 * agent is released: either its joke-listening flag is cleared or its default goal is reset to
 * "Guard". Awake and RecycleAwake both reapply the same settings, so recycled stools start out
 * like new ones.
 */
using UnityEngine.Networking;
using UnityEngine;

public class BarStool : ObjectReal
{
    public Agent sitterAgent;

    public bool hasSitterAgent;

    public BarStool()
    {
    }

    /// <summary>
    /// Runs after the base Awake or RecycleAwake, so these values override anything the base set
    /// up.
    /// </summary>
    public void SetVars()
    {
        noLight = true;
        bulletsCanPass = true;
        interactable = false;
        damageThreshold = 5;
        pickUppable = true;
        customShadow = true;
        hasUpdate = true;
        noInterest = false;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        this.sitterAgent = null;
        this.hasSitterAgent = false;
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

    /// <summary>
    /// Besides linking the agent, sets noInterest and calls RemoveAgentInterests, so the stool
    /// drops out of agents' interests while someone is seated.
    /// </summary>
    public void SetSitterAgent(Agent myAgent)
    {
        sitterAgent = myAgent;
        hasSitterAgent = true;
        noInterest = true;
        this.RemoveAgentInterests();
    }

    /// <summary>
    /// An agent listening to a joke only has that flag cleared; any other sitter gets "Guard" as
    /// its default goal.
    /// </summary>
    public override void TossObjectPickUp()
    {
        base.TossObjectPickUp();
        if (sitterAgent != null)
        {
            if (sitterAgent.sitAndListenToJoke == true)
            {
                sitterAgent.sitAndListenToJoke = false;
            }
            else
            {
                sitterAgent.SetDefaultGoal("Guard");
            }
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

    /// <summary>
    /// Only the server releases the sitter, and it does so before the base destroy runs.
    /// </summary>
    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        if (gc.serverPlayer && sitterAgent != null)
        {
            if (sitterAgent.sitAndListenToJoke == true)
            {
                sitterAgent.sitAndListenToJoke = false;
            }
            else
            {
                sitterAgent.SetDefaultGoal("Guard");
            }
        }
        base.DestroyMe(damagerObject);
    }

    public override void ObjectUpdate()
    {
        if (this.hasSitterAgent)
        {
            // A linked agent with sittingDir 0 leaves the stool usable, the same as having no
            // sitter.
            if (this.sitterAgent.oma.sittingDir != 0)
            {
                this.tempNoInteractions = true;
                this.tempNoMeleeHits = true;
                this.pickUppable = false;
            }
            else
            {
                this.tempNoInteractions = false;
                this.tempNoMeleeHits = false;
                this.pickUppable = true;
            }
        }
        else
        {
            this.tempNoInteractions = false;
            this.tempNoMeleeHits = false;
            this.pickUppable = true;
        }
    }
}
