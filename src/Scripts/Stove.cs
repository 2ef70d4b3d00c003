/*
 * Sets up a four-direction stove that sits against walls and can be picked up and thrown. A single
 * hit of 30 or more destroys it. When destroyed, it spawns fire at its position, credited to
 * whoever tossed it.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Stove : ObjectReal
{
    public void SetVars()
    {
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        // Shift amounts are in world units: 0.4 toward a north wall and 0.2 toward east or west
        // walls.
        shiftAmountN = 0.4f;
        shiftAmountEW = 0.2f;
        noLight = true;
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
        if (damageAmount >= damageThreshold)
            DestroyMe(damagerObject);
    }

    public override void DestroyMe3()
    {
        // The server always spawns the fire; other peers spawn it only when the stove is not in
        // flight.
        if (gc.serverPlayer || !objectBeingThrown)
        {
            gc.spawnerMain.SpawnFire(tossedBy, tr.position);
        }
    }
}
