/*
 * Defines an invisible helper object that takes no part in play: it cannot be interacted with or
 * moused, lets bullets and melee pass, casts no shadow and is never recycled or destroyed.
 */
using UnityEngine;

public class CornerCombatHelper : ObjectReal
{
    public void SetVars()
    {
        this.notRealObject = true;
        this.interactable = false;
        this.mouseable = false;
        this.bulletsCanPass = true;
        this.meleeCanPass = true;
        this.noInterest = true;
        this.noShadow = true;
        this.dontRecycleOrDestroy = true;
        this.objectName = "CornerCombatHelper";
    }

    /// <summary>
    /// The empty body skips base.RevertAllVars, so no base state is reset for this object.
    /// </summary>
    public override void RevertAllVars()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        this.SetVars();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        this.SetVars();
    }
}
