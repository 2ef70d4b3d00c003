/*
 * Handles trigger contacts for an item's hitbox child object. It applies touch, damage, noise,
 * ownership and knockback effects through the parent Item when the hitbox first meets another
 * item's image or a real object's sprite. objectList records what has already been handled, so a
 * repeat contact is ignored for as long as the entry stays. Item pairs are entered on both
 * hitboxes so that the other side's trigger skips the same contact. The class also picks a
 * wreckage sprite from the wall type and level theme, and destroys the item if it rests on a hole
 * or water tile. Awake must run before any other method, since they all read item or animator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemHitbox : MonoBehaviour
{
    public ItemHitbox()
    {
    }

    private void Awake()
    {
        // The hitbox is a child of the Item, so the item is taken from the parent transform.
        this.item = base.transform.parent.GetComponent<Item>();
        this.animator = base.GetComponent<Animator>();
    }

    public void StopAnim()
    {
        // Disables this hitbox's own animator, unlike TurnOffAnimator, which disables the parent
        // item's animator.
        this.animator.enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (this.item.isRealItem)
        {
            if (other.CompareTag("ItemImage"))
            {
                // The image is recorded before the server check below, so on clients the contact
                // is marked as seen but no effects are applied.
                if (!this.objectList.Contains(other.gameObject) && this.item.invItem.itemType != "NonItem")
                {
                    this.objectList.Add(other.gameObject);
                    // Only the moving item starts the exchange; a resting item (speed at or below
                    // 0.001) only records the contact.
                    if (this.item.rb.velocity.magnitude > 0.001f)
                    {
                        Item component = other.transform.parent.GetComponent<Item>();
                        if (!this.item.gc.serverPlayer)
                        {
                            return;
                        }
                        // Skips the pair when the other item's hitbox has already recorded the
                        // touched image object.
                        if (!component.itemHitbox.objectList.Contains(other.gameObject))
                        {
                            // Items that share the same non-null source never interact; the
                            // exchange goes ahead if either source is null.
                            if (this.item.source != component.source || this.item.source == null || component.source == null)
                            {
                                if (component.CompareTag("Item"))
                                {
                                    this.item.TouchMe(component);
                                    component.TouchMe(this.item);
                                    // Damage and a noise of volume 1 apply only when at least one
                                    // of the pair is on layer 19; otherwise only a silent noise
                                    // (volume 0) is spawned.
                                    if (this.item.go.layer == 19 || component.go.layer == 19)
                                    {
                                        component.Damage(this.item);
                                        this.item.Damage(component);
                                        this.item.gc.spawnerMain.SpawnNoise(component.FindDamageNoisePos(base.transform.position), 1f, null, null, this.item.thrower);
                                        // Credit goes from the layer-19 item's thrower to the item
                                        // it hit. OwnCheck runs only when startingOwner is
                                        // nonzero, and the hit item then takes on that thrower.
                                        if (this.item.thrower != null && this.item.go.layer == 19)
                                        {
                                            if (this.item.startingOwner != 0)
                                            {
                                                this.item.gc.OwnCheck(this.item.thrower, component.gameObject, "Normal", 1);
                                            }
                                            component.thrower = this.item.thrower;
                                        }
                                        else if (component.thrower != null && component.go.layer == 19)
                                        {
                                            if (component.startingOwner != 0)
                                            {
                                                component.gc.OwnCheck(component.thrower, this.item.gameObject, "Normal", 1);
                                            }
                                            this.item.thrower = component.thrower;
                                        }
                                    }
                                    else
                                    {
                                        this.item.gc.spawnerMain.SpawnNoise(component.FindDamageNoisePos(base.transform.position), 0f, null, null, this.item.thrower);
                                    }
                                    // Both branches enter each hitbox object into the other's
                                    // list, so the pair is not processed again from either side.
                                    if (component.go.layer == 19)
                                    {
                                        this.item.itemHitbox.objectList.Add(component.itemHitbox.gameObject);
                                        component.itemHitbox.objectList.Add(this.item.itemHitbox.gameObject);
                                        // The knockback force is scaled from the other item's
                                        // speed; for example, a speed of 2 gives 2 / 4 * 100 = 50.
                                        this.item.movement.KnockBack(component.gameObject, component.rb.velocity.magnitude / 4f * 100f, component);
                                    }
                                    else
                                    {
                                        component.itemHitbox.objectList.Add(this.item.itemHitbox.gameObject);
                                        this.item.itemHitbox.objectList.Add(component.itemHitbox.gameObject);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (other.CompareTag("ObjectRealSprite"))
            {
                ObjectReal objectReal = null;
                // Sprites named ExtraSprite sit two levels below the ObjectReal; other sprites sit
                // one level below it.
                if (other.name.Contains("ExtraSprite"))
                {
                    objectReal = other.transform.parent.transform.parent.GetComponent<ObjectReal>();
                }
                else
                {
                    objectReal = other.transform.parent.GetComponent<ObjectReal>();
                }
                if (!this.item.gc.serverPlayer)
                {
                    return;
                }
                // Acts only on a visible sprite of a real object on layer 30.
                if (objectReal.spr.GetComponent<MeshRenderer>().enabled && objectReal.gameObject.layer == 30 && !objectReal.notRealObject)
                {
                    // Objects that bullets can pass are ignored unless the object is named Window.
                    if (!objectReal.bulletsCanPass || !(objectReal.objectName != "Window"))
                    {
                        this.item.TouchMe(objectReal);
                        if (this.item.go.layer == 19)
                        {
                            objectReal.Damage(this.item);
                            // The hit sound and TouchAnything fire only above a speed of 4, so a
                            // slow bump damages silently.
                            if (this.item.rb.velocity.magnitude > 4f)
                            {
                                this.item.gc.audioHandler.Play(this.item, "ItemHitItem");
                                this.item.TouchAnything(objectReal);
                            }
                            if (!objectReal.noDamageNoise)
                            {
                                this.item.gc.spawnerMain.SpawnNoise(objectReal.FindDamageNoisePos(base.transform.position), (float)objectReal.noiseHitVol, null, null, this.item.thrower);
                            }
                            // The particle effect plays when the object is destroying or was just
                            // damaged. Screen shake and a freeze frame are added only when the
                            // thrower is a local player.
                            if (objectReal.destroying || objectReal.justDamaged)
                            {
                                this.item.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", objectReal.tr.position, this.item.tr.eulerAngles.z);
                                if (this.item.thrower != null && this.item.thrower.isPlayer > 0 && this.item.thrower.localPlayer)
                                {
                                    this.item.gc.ScreenShake(0.2f, 80f, this.item.tr.position, this.item.thrower);
                                    this.item.gc.FreezeFrames(1);
                                }
                            }
                            // A solid object damages the thrown item itself.
                            if (!objectReal.bulletsCanPass)
                            {
                                this.item.Damage(null);
                            }
                            // Credit for the object is checked only when the hit is destroying it.
                            if (this.item.thrower != null && objectReal.destroying)
                            {
                                this.item.gc.OwnCheck(this.item.thrower, other.gameObject, "Normal", 1);
                            }
                        }
                    }
                }
            }
        }
    }

    public void SetRandomWreckageFinal()
    {
        // Sets the sprite first, then stops the hitbox animator.
        this.SetRandomWreckage();
        this.animator.enabled = false;
    }

    public void SetRandomWreckage()
    {
        // Chooses a theme suffix: cave, glass and hedge walls, theme 0 and any theme outside 1–5
        // use no suffix.
        string text = string.Empty;
        if (this.item.wallType == "WallCave" || this.item.wallType == "WallGlass" || this.item.wallType == "WallHedge")
        {
            text = string.Empty;
        }
        else if (this.item.gc.levelTheme == 0)
        {
            text = string.Empty;
        }
        else if (this.item.gc.levelTheme == 1)
        {
            text = "Industrial";
        }
        else if (this.item.gc.levelTheme == 2)
        {
            text = "Outdoor";
        }
        else if (this.item.gc.levelTheme == 3)
        {
            text = "Downtown";
        }
        else if (this.item.gc.levelTheme == 4)
        {
            text = "Uptown";
        }
        else if (this.item.gc.levelTheme == 5)
        {
            text = "Mayor";
        }
        // Random.Range with int arguments excludes the upper bound, so the number runs from 1 to
        // 5. For example, theme 1 with another wall type gives wallType + "IndustrialWreckage" +
        // 3.
        string spriteName = this.item.wallType + text + "Wreckage" + (UnityEngine.Random.Range(0, 5) + 1);
        this.item.itemImageReal.SetSprite(this.item.itemImageReal.GetSpriteIdByName(spriteName));
        Transform transform = base.transform;
        // Tests the centre and four points 0.32 units to the right, left, above and below. The
        // else-if chain calls DestroyMe at most once.
        if (this.item.gc.tileInfo.IsOverlapping(transform.position, "Hole") || this.item.gc.tileInfo.IsOverlapping(transform.position, "Water"))
        {
            this.DestroyMe();
        }
        else if (this.item.gc.tileInfo.IsOverlapping(new Vector2(transform.position.x + 0.32f, transform.position.y), "Hole") || this.item.gc.tileInfo.IsOverlapping(new Vector2(transform.position.x + 0.32f, transform.position.y), "Water"))
        {
            this.DestroyMe();
        }
        else if (this.item.gc.tileInfo.IsOverlapping(new Vector2(transform.position.x - 0.32f, transform.position.y), "Hole") || this.item.gc.tileInfo.IsOverlapping(new Vector2(transform.position.x - 0.32f, transform.position.y), "Water"))
        {
            this.DestroyMe();
        }
        else if (this.item.gc.tileInfo.IsOverlapping(new Vector2(transform.position.x, transform.position.y + 0.32f), "Hole") || this.item.gc.tileInfo.IsOverlapping(new Vector2(transform.position.x, transform.position.y + 0.32f), "Water"))
        {
            this.DestroyMe();
        }
        else if (this.item.gc.tileInfo.IsOverlapping(new Vector2(transform.position.x, transform.position.y - 0.32f), "Hole") || this.item.gc.tileInfo.IsOverlapping(new Vector2(transform.position.x, transform.position.y - 0.32f), "Water"))
        {
            this.DestroyMe();
        }
    }

    public void TurnOffAnimator()
    {
        this.item.animator.enabled = false;
    }

    public void DestroyMe()
    {
        // Logs the item's active state and destroySafeguard before delegating destruction to the
        // item.
        Debug.Log("ItemHitbox DestroyMe " + this.item.go.activeSelf + " - " + this.item.destroySafeguard);
        this.item.DestroyMe();
    }

    /// <summary>
    /// Parent item, set in Awake.
    /// </summary>
    public Item item;

    public Animator animator;

    /// <summary>
    /// Objects already handled by this hitbox. Nothing shown removes entries, so each contact is
    /// processed once while its entry remains.
    /// </summary>
    public List<GameObject> objectList = new List<GameObject>();
}
