/*
 * Shelf object whose collider and facing adapt to neighbouring shelves. SetVars applies fixed
 * settings on Awake and again on RecycleAwake, so a reused shelf starts from the same values.
 * Start waits for a load-stage flag before calling SetShelfSprite: startedSetupMore on the server,
 * startedSetupMore4 otherwise. For east or west facing shelves, SetShelfSprite sizes the collider
 * to join shelves 0.64 units above and below, then flips the sprite if a wall occupies the tile.
 * DestroyMe3 reruns SetShelfSprite on the north and south neighbours so they recompute their
 * colliders.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class Shelf : ObjectReal
{
    public Shelf()
    {
    }

    public void SetVars()
    {
        colliderSize = "Wide";
        faceAwayFromWalls = true;
        shiftTowardWallsExclusive = true;
        interactable = false;
        blocksView = true;
        noLight = true;
        shiftAmountEW = 0.32f;
        shiftAmountN = 0.48f;
        shiftAmountS = 0.12f;
        damageThreshold = 15;
        pickUppable = true;
        customShadow = true;
        customShadowLate = true;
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

        if (gc.serverPlayer)
        {
            StartCoroutine(SetShelfDelay());
        }

        else
        {
            StartCoroutine(SetShelfDelayClient());
        }
    }

    /// <summary>
    /// Destruction depends on a single hit: a damageAmount of 15 or more (damageThreshold from
    /// SetVars) destroys the shelf, while smaller hits only go through base.DamagedObject.
    /// </summary>
    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    IEnumerator SetShelfDelay()
    {
        while (!gc.loadLevel.startedSetupMore)
        {
            yield return null;
        }

        SetShelfSprite();
    }

    IEnumerator SetShelfDelayClient()
    {
        while (!gc.loadLevel.startedSetupMore4)
        {
            yield return null;
        }

        SetShelfSprite();
    }

    public void SetShelfSprite()
    {
        // East and west facing shelves use the NS sprite and get neighbour-aware colliders; north
        // and south facing shelves only switch to the EW sprite.
        if (direction == "E" || direction == "W")
        {
            SetObjectSprite("ShelfNS");

            // The collider stays 0.24 wide and the branch picks its vertical span. With shelves on
            // both sides, offset 0 and height 0.64 span -0.32 to 0.32. With a north neighbour only
            // it spans -0.08 to 0.32, with a south neighbour only -0.32 to 0.06, and with no
            // neighbour -0.04 to 0.12. The sprite hitbox stays 0.64 tall in every case.
            if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + 0.64f), "ObjectReal", "Shelf") != null && 
                gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - 0.64f), "ObjectReal", "Shelf") != null)
            {
                //Both
                objectCollider.offset = new Vector2 (0, 0);
                objectCollider.size = new Vector2(0.24f, 0.64f);
                objectSprite.objectHitbox.size = new Vector2(0.24f, 0.64f);
            }

            else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + 0.64f), "ObjectReal", "Shelf") != null)
            {
                //North
                objectCollider.offset = new Vector2(0, 0.12f);
                objectCollider.size = new Vector2(0.24f, 0.4f);
                objectSprite.objectHitbox.size = new Vector2(0.24f, 0.64f);
            }

            else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - 0.64f), "ObjectReal", "Shelf") != null)
            {
                //South
                objectCollider.offset = new Vector2(0, -0.13f);
                objectCollider.size = new Vector2(0.24f, 0.38f);
                objectSprite.objectHitbox.size = new Vector2(0.24f, 0.64f);
            }

            else
            {
                //Neither
                objectCollider.offset = new Vector2 (0, 0.04f);
                objectCollider.size = new Vector2 (0.24f, 0.16f);
                objectSprite.objectHitbox.size = new Vector2(0.24f, 0.64f);
            }

            // Stores the offset and sizes chosen above in the starting fields, replacing what they
            // held before this resize.
            startingBoxColliderOffset = objectCollider.offset;
            startingBoxColliderSize = objectCollider.size;
            startingSpriteBoxColliderSize = objectSprite.objectHitbox.size;
            StartCoroutine(ReverseDirection());
        }

        else
        {
            SetObjectSprite("ShelfEW");
        }

        // The observe point sits 0.16 units from the shelf in its facing direction, e.g. (x+0.16,
        // y) for an east shelf; any other direction leaves observeLocation unchanged.
        if (direction == "S")
        {
            observeLocation = new Vector3(tr.position.x, tr.position.y - 0.16f, tr.position.z);
        }

        else if (direction == "N")
        {
            observeLocation = new Vector3(tr.position.x, tr.position.y + 0.16f, tr.position.z);
        }

        else if (direction == "E")
        {
            observeLocation = new Vector3(tr.position.x + 0.16f, tr.position.y, tr.position.z);
        }

        else if (direction == "W")
        {
            observeLocation = new Vector3(tr.position.x - 0.16f, tr.position.y, tr.position.z);
        }

        observeDistance = 0.8f;
    }

    IEnumerator ReverseDirection()
    {
        // The wall lookup runs 0.1 seconds after SetShelfSprite starts this coroutine.
        yield return new WaitForSeconds(0.1f);

        int curX;
        int curY;
        // The position is converted to wall-tilemap indices that then index tileArray directly, so
        // it has to map inside the array.
        gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(transform.position.x, transform.position.y), out curX, out curY);

        // Any wall material other than blank on the shelf's own tile mirrors the sprite with an x
        // scale of -1; each shadow that exists is mirrored too and shifted by (-0.04, 0.04).
        if (gc.tileInfo.tileArray[curX, curY].wallMaterial != TileData.wallMaterialType.blank)
        {
            //Wall at this tile, turn the shelf to the other side
            objectSprite.tr.localScale = new Vector3(-1, 1, 1);

            if (objectShadow != null)
            {
                objectShadow.transform.localScale = new Vector3(-1, 1, 1);
                objectShadow.transform.localPosition = new Vector3(-0.04f, 0.04f, 0);
            }

            if (objectShadowCustom != null)
            {
                objectShadowCustom.transform.localScale = new Vector3(-1, 1, 1);
                objectShadowCustom.transform.localPosition = new Vector3(-0.04f, 0.04f, 0);
            }
        }
    }

    public override void DestroyMe3()
    {
        // Only the north and south neighbours are refreshed, matching the 0.64 up and down checks
        // in SetShelfSprite; each found object must carry a Shelf component.
        GameObject northObject = gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + 0.64f), "ObjectReal", "Shelf");

        if (northObject != null)
        {
            northObject.GetComponent<Shelf>().SetShelfSprite();
        }

        GameObject southObject = gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - 0.64f), "ObjectReal", "Shelf");

        if (southObject != null)
        {
            southObject.GetComponent<Shelf>().SetShelfSprite();
        }
    }
}
