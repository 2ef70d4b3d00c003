/*
 * Drives a lockdown barrier on a tile that can be raised or lowered, either at once or through a
 * short sprite animation. Its raised state is stored in ora.bool1 through wallUp. Each raise or
 * lower also sets gc.lockdown, toggles the collider, hitbox and renderers, and reapplies the
 * pathfinding graph update. Start discards a wall that overlaps another lockdown wall; otherwise,
 * after a frame delay, it sizes the collider by facing and applies the starting state. The
 * animated coroutines share doingAnim so only one frame sequence runs at a time, and each raise or
 * lower method returns early once the wall is destroyed or being destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LockdownWall : ObjectReal
{	
	MeshRenderer meshRendererSprite1;
	MeshRenderer meshRendererSprite2;
	MeshRenderer meshRendererSprite3;
	public bool doingAnim;

	public GameObject lightObstacle;

	/// <summary>
	/// Backed by ora.bool1 rather than a field of this class. RevertAllVars sets it back to false.
	/// </summary>
	public bool wallUp
    {
        get
        {
            return ora.bool1;
        }

        set
        {
			ora.bool1 = value;
        }
    }

	public void SetVars()
    {
		colliderSize = "Wide";
		noLight = true;
		interactable = false;
		blocksView = true;
		damageAccumulates = false;
		damageThreshold = 50;
		cantMakeFollowersAttack = true;
		fireProof = true;
		collidersDontDisappear = true;
		customShadow = true;
		noShadow = true;
		mouseable = false;
		simpleObject = true;
		objectWall = true;
		noStrikesIfDestroyed = true;
		alwaysVisibleRogueVision = true;

		// SetVars runs from both Awake and RecycleAwake, and each call adds this wall to
		// gc.lockdownWallList.
		gc.lockdownWallList.Add(this);
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();

		wallUp = false;
		doingAnim = false;
		// Stops any running animation or just-went-up coroutine so a recycled wall starts idle.
		StopAllCoroutines();
	}

	protected override void Awake()
	{
		base.Awake();

		SetVars();

		//sprite for the sprite parent
		meshRendererSprite1 = tr.Find("Sprite1").GetComponent<MeshRenderer>();
		meshRendererSprite2 = tr.Find("Sprite2").GetComponent<MeshRenderer>();
		meshRendererSprite3 = tr.Find("Sprite3").GetComponent<MeshRenderer>();

		lightObstacle = tr.Find("LightObstacle").gameObject;
	}
	
	public override void RecycleAwake()
	{
		base.RecycleAwake();

		SetVars();
	}
	
	protected override void Start()
	{
		base.Start();

		TileData curTileData = gc.tileInfo.GetTileData(tr.position);
        // This mark is set before the overlap check, so it is made even for a wall that then
        // removes itself.
        curTileData.wallSide = wallSideType.Bars;

        int x = 0;
        int y = 0;
        gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(transform.position.x, transform.position.y), out x, out y );

        // If another lockdown wall already occupies this position, this one removes itself and
        // skips the collider and sprite setup below.
        GameObject overlappingLockdownWall = gc.tileInfo.IsOverlappingObject(tr.position, "ObjectReal", "LockdownWall");

		bool wasDestroyed = false;
		if (overlappingLockdownWall != null && overlappingLockdownWall != gameObject)
		{
			//this one was deleted due to being an overlap
			wasDestroyed = true;

			RemoveMe();
		}

		if (wasDestroyed == false)
        {
			objectCollider.offset = new Vector2(0, -0.08f);
			objectCollider.size = new Vector2(0.24f, 0.88f);

			// The object is raised by 0.24 units, so a wall placed at y = 5.00 ends up at y =
			// 5.24.
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.24f, transform.position.z);

			StartCoroutine(SetSpriteDelay());
		}
	}

	IEnumerator SetSpriteDelay()
	{
		// Only clients wait for the level load; the server goes straight to the one-frame delay.
		if (gc.serverPlayer == false)
		{
			while (gc.loadComplete == false)
			{
				yield return null;
			}
		}

		yield return null;

		SetLockdownSprite();

		//even though it's synced, we need to re-sync again in case of shenanigans (like changing levels before the wall went up!)
		yield return null;
		
		
        // On the server the wall always starts lowered here. A client raises it only if the synced
        // wallUp flag says it is up.
        if (gc.serverPlayer == false && wallUp == true)
        {
			SetWallUp();
		}
		else
		{
			SetWallDown();
		}
    }

	/// <summary>
	/// East and west walls get a 0.64 by 0.88 collider, and north and south walls a wide 0.96 by
	/// 0.4 one. The chosen offset and size are saved as the starting collider values before
	/// AdjustZ.
	/// </summary>
	public void SetLockdownSprite()
    {
		if (direction == "E" || direction == "W")
		{
			objectCollider.offset = new Vector2(0, -0.08f);
			objectCollider.size = new Vector2(0.64f, 0.88f);
			objectSprite.objectHitbox.size = new Vector2(0.4f, 0.64f);
		}
		else
		{
			objectCollider.size = new Vector2(0.96f, 0.4f);
			objectCollider.offset = new Vector2(0f, 0.02f);
			objectSprite.objectHitbox.size = new Vector2(0.64f, 0.52f);
		}

		startingBoxColliderOffset = objectCollider.offset;
		startingBoxColliderSize = objectCollider.size;

		AdjustZ();
	}
	
	/// <summary>
	/// Raises the wall at once with no animation: the collider, hitbox and main renderer come back
	/// on together and the custom shadow is shown.
	/// </summary>
	public void SetWallUp()
    {
		if (destroyed == true || destroying == true)
        {
			return;
        }

		gc.lockdown = true;
		
		//do a magic dance to make the collider reappear?
		objectCollider.enabled = true;
		objectSprite.objectHitbox.enabled = true;
		
		objectSprite.objectRenderer.enabled = true;
        graphUpdateScene.Apply();

		if (objectShadowCustom != null)
        {
			objectShadowCustom.gameObject.SetActive(true);
		}

		StartCoroutine(SetWallJustWentUp());
	}

	/// <summary>
	/// Turns collision on immediately, so the wall blocks before its sprite finishes rising. The
	/// frame sequence runs in SetWallUpAnim2.
	/// </summary>
	public void SetWallUpAnim()
    {
		if (destroyed == true || destroying == true)
		{
			return;
		}

		gc.lockdown = true;
		
		//do a magic dance to make the collider reappear?
		try
        {
			objectCollider.enabled = true;
		}
		catch
        {
			Debug.LogError("GRR: " + this);
		}
		
		objectSprite.objectHitbox.enabled = true;
		graphUpdateScene.Apply();

		//do animations
		StartCoroutine(SetWallJustWentUp());
		StartCoroutine(SetWallUpAnim2());
	}

	IEnumerator SetWallUpAnim2()
    {
        // Waits for any other running sequence, such as a lowering one, to finish so their sprite
        // changes do not interleave.
        while (doingAnim == true)
        {
			yield return null;
        }

        if (destroyed == false && destroying == false)
        {
			doingAnim = true;

			if (objectShadowCustom != null)
			{
				objectShadowCustom.gameObject.SetActive(true);
			}

			meshRendererSprite1.enabled = false;
			meshRendererSprite2.enabled = true;
		}

		// Each frame lasts 0.05 seconds, so the rise from Sprite1 through Sprite2 and Sprite3 to
		// the main renderer takes about 0.1 seconds.
		yield return new WaitForSeconds(0.05f);

		if (destroyed == false && destroying == false)
		{
			meshRendererSprite2.enabled = false;
			meshRendererSprite3.enabled = true;
		}

		yield return new WaitForSeconds(0.05f);

		if (destroyed == false && destroying == false)
		{
			meshRendererSprite3.enabled = false;
			objectSprite.objectRenderer.enabled = true;
		}

		// Cleared even if the wall was destroyed mid-sequence, so a waiting sequence is not left
		// blocked.
		doingAnim = false;
    }

	/// <summary>
	/// Sets lockdownWallJustWentUp on curTileData for six frames, then clears it.
	/// </summary>
	IEnumerator SetWallJustWentUp()
    {
		curTileData.lockdownWallJustWentUp = true;

		for (int i = 0; i < 6; i++)
        {
			yield return null;
        }

		curTileData.lockdownWallJustWentUp = false;
	}

	/// <summary>
	/// Lowers the wall at once: collision and the main renderer go off, Sprite1 is shown as the
	/// lowered look, and the shadow is hidden.
	/// </summary>
	public void SetWallDown()
    {
		if (destroyed == true || destroying == true)
		{
			return;
		}

		gc.lockdown = false;
		
		graphUpdateScene.Apply();

		objectCollider.enabled = false;
		objectSprite.objectHitbox.enabled = false;

		objectSprite.objectRenderer.enabled = false;

		meshRendererSprite1.enabled = true;
		meshRendererSprite2.enabled = false;
		meshRendererSprite3.enabled = false;

		if (objectShadowCustom != null)
		{
			objectShadowCustom.gameObject.SetActive(false);
		}
	}

	public void SetWallDownAnim()
    {
		if (destroyed == true || destroying == true)
		{
			return;
		}

		gc.lockdown = false;
		
		graphUpdateScene.Apply();

		// Collision is removed before the animation starts, so agents can pass while the sprite is
		// still sinking.
		objectCollider.enabled = false;
		objectSprite.objectHitbox.enabled = false;

		StartCoroutine(SetWallDownAnim2());
	}

	IEnumerator SetWallDownAnim2()
    {
		while (doingAnim == true)
		{
			yield return null;
		}

		if (destroyed == false && destroying == false)
		{
			doingAnim = true;

			objectSprite.objectRenderer.enabled = false;

			meshRendererSprite3.enabled = true;
		}

		yield return new WaitForSeconds(0.05f);

		if (destroyed == false && destroying == false)
		{
			meshRendererSprite3.enabled = false;
			meshRendererSprite2.enabled = true;
		}

		yield return new WaitForSeconds(0.05f);

		if (destroyed == false && destroying == false)
		{
			meshRendererSprite2.enabled = false;
			meshRendererSprite1.enabled = true;

			if (objectShadowCustom != null)
			{
				objectShadowCustom.gameObject.SetActive(false);
			}
		}

		doingAnim = false;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
		base.DamagedObject(damagerObject, damageAmount);

		// With damageAccumulates false and damageThreshold 50, only a hit of 50 or more calls
		// DestroyMe through this check; a hit of 49 does nothing here.
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		// Before the base destruction, the tile loses its wall material and the minimap tile is
		// redrawn. Nearby doors and windows are then destroyed, with lastHitByAgent passed as the
		// cause.
		TileData curTileData = gc.tileInfo.GetTileData(tr.position);
		curTileData.wallMaterial = wallMaterialType.None;
		gc.minimap.UpdateMiniMapTile(curTileData.posX, curTileData.posY);

		gc.tileInfo.DestroyDoorsWindowsNearWalls(tr.position.x, tr.position.y, lastHitByAgent);

		base.DestroyMe(damagerObject);
	}
}
