/*
 * Models a small boulder that can be picked up. At start it may switch to a second sprite, then
 * sets a small solid collider and a larger square hitbox. DamagedObject destroys it on any single
 * hit of 100 or more.
 */
using UnityEngine.Networking;
using UnityEngine;

public class BoulderSmall : ObjectReal
{
    public BoulderSmall()
    {
    }

    public void SetVars()
    {
        interactable = false;
        damageThreshold = 100;
        damageAccumulates = false;
        pickUppable = true;
        customShadow = true;
        fireProof = true;
        lightAlpha = 64;
        cantMakeFollowersAttack = true;
        noMetallicSound = true;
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
        // When percentChance(50) succeeds, BoulderSmall2 replaces the default sprite.
        if (this.gc.percentChance(50))
        {
            this.spr.SetSprite("BoulderSmall2");
        }
        // The solid collider (0.4 by 0.2, raised 0.12) is smaller than the 0.56 square hitbox
        // centred on the object.
        this.objectCollider.size = new Vector2(0.4f, 0.2f);
        this.objectCollider.offset = new Vector2(0f, 0.12f);
        this.objectHitbox.size = new Vector2(0.56f, 0.56f);
        this.objectHitbox.offset = new Vector2(0f, 0f);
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
