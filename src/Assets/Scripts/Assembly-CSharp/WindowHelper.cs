/*
 * Turns the child object of a Window into a passive, never-recycled marker with a 0.64 square
 * collider and a zeroed sprite collider; Window drives its lifecycle.
 */
using UnityEngine;

public class WindowHelper : ObjectReal
{
	public void SetVars()
	{
		base.Start();
		this.notRealObject = true;
		this.interactable = false;
		this.mouseable = false;
		this.bulletsCanPass = true;
		this.meleeCanPass = true;
		this.noInterest = true;
		this.noShadow = true;
		this.dontRecycleOrDestroy = true;
		base.GetComponent<BoxCollider2D>().size = new Vector2(0.64f, 0.64f);
		this.objectSprite.GetComponent<BoxCollider2D>().size = Vector2.zero;
	}

	/// <summary>
	/// Empty, so pooled reuse leaves its fields as they were.
	/// </summary>
	public override void RevertAllVars()
	{
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
	}

	public Window window;
}
