/*
 * Marks the level's starting point. SetVars registers this object as gc.startingPoint on every
 * Awake and RecycleAwake and flags it as a non-real, non-interactable object.
 */
using UnityEngine;
using UnityEngine.Networking;

public class StartingPoint : ObjectReal
{
    public StartingPoint()
    {
    }

    public void SetVars()
    {
        shiftTowardWalls = true;
        chestMoneyTier = 3;
        interactable = false;
        gc.startingPoint = this;
        notRealObject = true;
        damageAccumulates = false;
        damageThreshold = 30;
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
}
