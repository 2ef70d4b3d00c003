/*
 * Sets up a large table with the "Huge" collider size that bullets pass through. It reapplies its
 * flags on Awake and on pool reuse, and is destroyed by any single hit of at least
 * damageThreshold.
 */
using UnityEngine;

public class TableBig : ObjectReal
{
    public void SetVars()
    {
        colliderSize = "Huge";
        noLight = true;
        bulletsCanPass = true;
        interactable = false;
        damageThreshold = 30;
        customShadow = true;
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

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // The threshold is 30, checked per hit, so a 30-damage hit destroys it and a 29-damage hit
        // does not.
        if (damageAmount >= damageThreshold)
            DestroyMe(damagerObject);
    }
}
