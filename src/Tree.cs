/*
 * Defines a tree that blocks view and is destroyed by any single hit of at least 30 damage. Its
 * default fields are set in both Awake and RecycleAwake, so a recycled tree gets the same values
 * as a new one. Start lifts the sprite, narrows the collider and raises the light once the light
 * exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tree : ObjectReal
{
    public void SetVars()
    {
        interactable = false;
        chestMoneyTier = 1;
        damageThreshold = 30;
        canSpill = false;
        colliderSize = "Long";
        pickUppable = false;
        customShadow = true;

        lightAlpha = 64;

        blocksView = true;
        alwaysVisibleRogueVision = true;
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

    protected override void Start()
    {
        base.Start();

        spr.transform.localPosition = new Vector3(0f, 0.24f, 0f);
        objectCollider.size = new Vector2(0.64f, objectCollider.size.y);

        StartCoroutine(SetLightExtras());
    }

    /// <summary>
    /// Checks once per frame until lightReal is assigned, then shifts it up by 0.16 a single time.
    /// </summary>
    IEnumerator SetLightExtras()
    {
        while (lightReal == null)
        {
            yield return null;
        }
        lightReal.tr.position = new Vector3(lightReal.tr.position.x, lightReal.tr.position.y + 0.16f, lightReal.tr.position.z);
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        // The check is per call, so two hits of 20 each do not destroy the tree here, but one hit
        // of 30 does.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        base.DestroyMe(damagerObject);

        // Deactivates the child named "TreeWall" after the base destruction runs.
        tr.Find("TreeWall").gameObject.SetActive(false);
    }
}
