/*
 * Models a bathtub that can be picked up and is shifted toward walls; DamagedObject destroys it on
 * any single hit of 30 or more. Awake and RecycleAwake apply the same settings, so recycled tubs
 * match new ones.
 */
using UnityEngine.Networking;
using UnityEngine;

public class Bathtub : ObjectReal
{
    public Bathtub()
    {
    }

    public void SetVars()
    {
        this.noLight = true;
        this.shiftTowardWalls = true;
        this.interactable = false;
        this.damageThreshold = 30;
        this.pickUppable = true;
        this.customShadow = true;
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
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
}
