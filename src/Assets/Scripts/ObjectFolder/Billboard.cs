/*
 * Models a billboard that blocks view and cannot be picked up. At start it raises its sprite by
 * 0.24, sets the collider width to 0.64 while keeping its height, and waits for its light before
 * lifting that light by 0.16. A single hit of 30 or more destroys it, and destroying it also
 * deactivates its TreeWall child.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

public class Billboard : ObjectReal
{
    public Billboard()
    {
    }

    public void SetVars()
    {
        this.interactable = false;
        this.chestMoneyTier = 1;
        this.damageThreshold = 30;
        this.canSpill = false;
        this.colliderSize = "Long";
        this.pickUppable = false;
        this.customShadow = true;
        this.lightAlpha = 64;
        this.blocksView = true;
        this.alwaysVisibleRogueVision = true;
        this.breakForAthleteQuest = true;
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
        this.spr.transform.localPosition = new Vector3(0f, 0.24f, 0f);
        this.objectCollider.size = new Vector2(0.64f, this.objectCollider.size.y);
        base.StartCoroutine(this.SetLightExtras());
    }

    private IEnumerator SetLightExtras()
    {
        // Polls every frame until lightReal is assigned; the coroutine keeps running for as long
        // as no light appears.
        while (this.lightReal == null)
        {
            yield return null;
        }
        this.lightReal.tr.position = new Vector3(this.lightReal.tr.position.x, this.lightReal.tr.position.y + 0.16f, this.lightReal.tr.position.z);
        yield break;
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        base.DestroyMe(damagerObject);
        // The TreeWall child is switched off after the base destroy runs, not removed.
        this.tr.Find("TreeWall").gameObject.SetActive(false);
    }
}
