/*
 * Sets up a statue that players cannot interact with or pick up. It applies its flags on first
 * creation and again on pool reuse. In Start it raises its sprite and narrows its collider, and
 * once its light exists it lifts that light as well. Any single hit of at least damageThreshold
 * destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Statue : ObjectReal
{
    public void SetVars()
    {
        interactable = false;
        damageThreshold = 30;
        colliderSize = "Long";
        pickUppable = false;
        customShadow = true;
        lightAlpha = 64;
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
        spr.transform.localPosition = new Vector3(0, 0.24f, 0);
        objectCollider.size = new Vector2(0.64f, objectCollider.size.y);
        StartCoroutine(SetLightExtras());
    }

    /// <summary>
    /// Polls once per frame until lightReal has been assigned, then moves it up by 0.16 a single
    /// time and ends, so the shift is never applied twice.
    /// </summary>
    private IEnumerator SetLightExtras()
    {
        while (true)
        {
            if (lightReal != null)
            {
                lightReal.tr.position = new Vector3(lightReal.tr.position.x, lightReal.tr.position.y + 0.16f, lightReal.tr.position.z);
                yield break;
            }
            yield return null;
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // The damage is checked per hit: a hit of 30 destroys the statue, while two hits of 29 do
        // not.
        if (damageAmount >= damageThreshold)
            DestroyMe(damagerObject);
    }
}
