/*
 * Models a bench that can be picked up and lets bullets pass through; DamagedObject destroys it on
 * any single hit of 30 or more. Awake and RecycleAwake apply the same settings, so recycled
 * benches match new ones.
 */
using UnityEngine.Networking;
using UnityEngine;

public class Bench : ObjectReal
{
    public Bench()
    {
    }

    public void SetVars()
    {
        this.noLight = true;
        this.bulletsCanPass = true;
        this.interactable = false;
        this.damageThreshold = 30;
        this.pickUppable = true;
        this.customShadow = true;
        this.breakForAthleteQuest = true;
        this.chargeSpecialDestroy = true;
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
