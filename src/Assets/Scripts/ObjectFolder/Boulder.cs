/*
 * Models a large boulder that blocks view and cannot be picked up or burned. At start its sprite
 * is raised 0.16 and its collider becomes a 0.96 by 0.32 box offset up 0.04. A single hit of 100
 * or more destroys it, and destroying it also deactivates its BoulderWall child.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Boulder : ObjectReal
{
    public Boulder()
    {
    }

    public void SetVars()
    {
        this.interactable = false;
        // DamagedObject judges each hit on its own: a 99 hit leaves the boulder standing, and a
        // 100 hit destroys it.
        this.damageThreshold = 100;
        this.damageAccumulates = false;
        this.pickUppable = false;
        this.customShadow = true;
        this.fireProof = true;
        this.lightAlpha = 64;
        this.simpleObject = true;
        this.blocksView = true;
        this.cantMakeFollowersAttack = true;
        this.alwaysVisibleRogueVision = true;
        this.noMetallicSound = true;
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
        this.spr.transform.localPosition = new Vector3(0f, 0.16f, 0f);
        this.objectCollider.offset = new Vector2(0f, 0.04f);
        this.objectCollider.size = new Vector2(0.96f, 0.32f);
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
        this.tr.Find("BoulderWall").gameObject.SetActive(false);
    }
}
