/*
 * A pick-uppable, four-direction desk that bullets pass over. It is destroyed by any single hit
 * whose damage reaches its threshold of 30. For example, a 30 hit destroys it, while a 29.5 hit
 * only goes through the base damage handling.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Desk : ObjectReal {
    public Desk() {

    }

    public void SetVars() {
        noLight = true;
        bulletsCanPass = true;
        interactable = false;
        pickUppable = true;
        damageThreshold = 30;
        customShadow = true;
        fourDirection = true;
        breakForAthleteQuest = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
    }

    protected override void Awake() {
        base.Awake();
        SetVars();
    }

    public override void RecycleAwake() {
        base.RecycleAwake();
        SetVars();
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        if (damageAmount >= damageThreshold) {
            DestroyMe(damagerObject);
        }
    }
}
