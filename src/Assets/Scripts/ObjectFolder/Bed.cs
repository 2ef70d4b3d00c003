/*
 * Models a bed that can be linked to a sleeping agent. While that agent sleeps, ObjectUpdate
 * blocks interaction, melee hits and pickup, and once the bed is out of its original location the
 * agent is flagged cantSleep. Using the bed, either through Interact or the Sleep button, only
 * makes the user say the "BedWontSleep" line and ends the interaction. Throwing the bed, or
 * destroying it on the server, gives the sleeper "Guard" as its default goal.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Bed : ObjectReal
{
    public Agent sleeperAgent;

    public bool hasSleeperAgent;

    public Bed()
    {
    }

    public void SetVars()
    {
        this.shiftTowardWalls = true;
        this.faceAwayFromWallsFlipEW = true;
        this.bulletsCanPass = true;
        this.damageThreshold = 30;
        this.noLight = true;
        this.pickUppable = true;
        this.customShadow = true;
        // Only the HomeBase level turns interaction off; elsewhere interactable keeps its existing
        // value.
        if (this.gc.levelType == "HomeBase")
        {
            this.interactable = false;
        }
        this.hasUpdate = true;
        this.breakForAthleteQuest = true;
        this.noInterest = false;
        this.chargeSpecialDestroy = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        this.sleeperAgent = null;
        this.hasSleeperAgent = false;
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
        // z is derived from y as -2 + (y + 1.28) / 1000, so y = 2.72 gives z = -1.996, and beds
        // placed higher get a larger z.
        Vector3 vector = new Vector3(base.transform.position.x, base.transform.position.y, -2f + (base.transform.position.y + 1.28f) * 100f / 100000f);
        base.transform.position = vector;
        // Puts the first child a tiny step toward negative z from the bed.
        base.transform.GetChild(0).transform.localPosition = new Vector3(0f, 0f, -0.000001f);
    }

    public void SetSleeperAgent(Agent myAgent)
    {
        sleeperAgent = myAgent;
        hasSleeperAgent = true;
        noInterest = true;
        this.RemoveAgentInterests();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        Sleep();
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();
        this.buttons.Add("Sleep");
    }

    /// <summary>
    /// The base handler runs first; any button other than Sleep just stops the interaction.
    /// </summary>
    public override void PressedButton(string buttonText)
    {
        base.PressedButton(buttonText);
        switch (buttonText)
        {
            case "Sleep":
                this.Sleep();
                break;
            default:
                this.StopInteraction();
                break;
        }
    }

    public void Sleep()
    {
        // Uses interactingAgent, so the bed must be in an interaction when Sleep is called.
        this.interactingAgent.SayDialogue("BedWontSleep");
        this.StopInteraction();
    }

    public override void TossObjectPickUp()
    {
        base.TossObjectPickUp();
        if (sleeperAgent != null)
        {
            sleeperAgent.SetDefaultGoal("Guard");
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
        if (gc.serverPlayer && sleeperAgent != null)
        {
            sleeperAgent.SetDefaultGoal("Guard");
        }
        base.DestroyMe(damagerObject);
    }

    public override void ObjectUpdate()
    {
        if (this.hasSleeperAgent)
        {
            if (this.sleeperAgent.sleeping)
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
            // Evaluated on every update and never reset here, so a moved bed keeps its sleeper
            // flagged cantSleep.
            if (this.notInOriginalLocation)
            {
                this.sleeperAgent.cantSleep = true;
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
