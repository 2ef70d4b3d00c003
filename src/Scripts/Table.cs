/*
 * Sets up a table that can be picked up and that bullets pass through. It applies its flags on
 * Awake and on pool reuse, and any single hit of 30 or more destroys it.
 */
using UnityEngine;

public class Table : ObjectReal
{
    public void SetVars()
    {
        noLight = true;
        bulletsCanPass = true;
        interactable = false;
        pickUppable = true;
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
        // A hit of exactly 30 destroys the table; smaller hits do not add up.
        if (damageAmount >= damageThreshold)
            DestroyMe(damagerObject);
    }
}
