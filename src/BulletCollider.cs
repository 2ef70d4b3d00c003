/*
 * A trigger on a child object decides whether its parent Bullet stops against a wall or a world
 * object. Awake takes the Bullet from the parent and copies its gc reference. Enter events test
 * every contact, stay events only while the bullet sets needsOnTriggerStay, and neither runs once
 * the bullet is destroying. CollideWithWall decides whether the hit counts, then plays the hit
 * effect, may spawn fire, and destroys the bullet.
 */
using UnityEngine;

public class BulletCollider : MonoBehaviour
{
    public GameController gc;
    public Bullet myBullet;

    void Awake()
    {
        myBullet = transform.parent.GetComponent<Bullet>();
        gc = myBullet.gc;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
    
        if (!myBullet.destroying)
        { 
            CollideWithWall(other);

        }
    }

    void OnTriggerStay2D(Collider2D other)
    {

        if (!myBullet.destroying && myBullet.needsOnTriggerStay)
        {
            CollideWithWall(other);

        }
    }

    public void CollideWithWall(Collider2D other)
    {

        if (myBullet == null)
        {
            // CollideWithWall is public, so the parent Bullet is looked up again if the field is
            // null.
            myBullet = transform.parent.GetComponent<Bullet>();
        }

        if (!myBullet.fakeDestroyed)
        {

            // Because && binds tighter than ||, walls stop every bullet type except GhostBlaster,
            // while ObjectRealSprite objects count only for LeafBlower.
            if (other.CompareTag("Wall") && myBullet.bulletType != bulletStatus.GhostBlaster || (other.CompareTag("ObjectRealSprite") && myBullet.bulletType == bulletStatus.LeafBlower))
            {
                
                bool hitMainWall = true;

                // A Front wall above the bullet is ignored unless the bullet is Fire.
                if (other.transform.position.y > myBullet.tr.position.y && other.name.Contains("Front") && myBullet.bulletType != bulletStatus.Fire)
                { 

                        hitMainWall = false; //don't hit if the wall is higher than the bullet is

                       
                }

                // For LeafBlower on an object, blocksView sets the result, and this replaces the
                // Front-wall check. Doors then stop it only when closed, and windows only when
                // unbroken.
                if (myBullet.bulletType == bulletStatus.LeafBlower && other.CompareTag("ObjectRealSprite"))
                {
                    ObjectReal newObject = other.GetComponent<ObjectSprite>().objectReal;

                    if (newObject.blocksView)
                    {
                        hitMainWall = true;
                    }
                    else
                    {
                        hitMainWall = false;
                    }


                    if (newObject.objectName == "Door")
                    {
                        Door newDoor = (Door)newObject;
                        if (newDoor.open)
                        {
                            hitMainWall = false;
                        }
                        else
                        {
                            hitMainWall = true;

                        }
                    }

                    if (newObject.objectName == "Window")
                    {
                        Window newWindow = (Window)newObject;

                        if (newWindow.broken)
                        {
                            hitMainWall = false;
                        }
                        else
                        {
                            hitMainWall = true;

                        }
                    }

                    
                }

                if (hitMainWall)
                {
                    myBullet.BulletHitEffect(other.gameObject);

                    if (myBullet.bulletType == bulletStatus.Fire)
                    {
                        // Fire spawns on a wood wall tile, or on any wall when the shooting agent
                        // has the BulletsCauseFire trait.
                        TileData hitTile = gc.tileInfo.GetTileData(other.transform.position);
                        if (hitTile.wallMaterial == wallMaterialType.Wood || myBullet.agent.statusEffects.hasTrait("BulletsCauseFire"))
                        {
                            gc.spawnerMain.SpawnFire(myBullet, other.gameObject);
                        }
                    }


                    // Only counted hits destroy the bullet, so ignored walls let it pass.
                    myBullet.DestroyMe();
                }
            }
        }
    }
}
