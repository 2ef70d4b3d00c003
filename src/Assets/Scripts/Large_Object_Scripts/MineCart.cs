/*
 * A moving hazard that slides along the x axis at speed units per second. It moves only on the
 * server and only once loading is complete, and it jumps back to its starting position after
 * passing either level edge. On the server, contact damages and knocks back agents that are
 * neither dead nor ghosts, and destroys real objects that are not already destroyed.
 */
using UnityEngine;

public class MineCart : ObjectReal
{
	public float speed = 6f;

	public void SetVars()
	{
		movingObject = true;
		noInterest = true;
		interactable = false;
		fireProof = true;
		cantBeDestroyed = true;
		noShadow = true;
		noWreckage = true;
		hasUpdate = true;
		damageOnTouch = true;
		dangerousAttackable = true;
		cantMakeFollowersAttack = true;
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
		gc.audioHandler.Play(this, objectName);
	}

	public override void ObjectUpdate()
	{
		// Clients never move the cart here and never update curPosition.
		if (!gc.serverPlayer || !gc.loadComplete)
		{
			return;
		}
		float moveAmount = speed * Time.deltaTime;
		// Any direction other than E or W leaves the cart where it is.
		if (direction == "E")
		{
			tr.position = new Vector3(tr.position.x + moveAmount, tr.position.y, tr.position.z);
			// Wraps 12.16 past the far edge: with levelSizePixels 51.2 the cart resets once x
			// exceeds 63.36.
			if (tr.position.x > gc.loadLevel.levelSizePixels + 12.16f)
			{
				tr.position = startingPosition;
			}
		}
		else if (direction == "W")
		{
			tr.position = new Vector3(tr.position.x - moveAmount, tr.position.y, tr.position.z);
			// The west-bound cart mirrors this, resetting once x drops below -12.16.
			if (tr.position.x < -12.16f)
			{
				tr.position = startingPosition;
			}
		}
		curPosition = tr.position;
	}

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		if (!gc.serverPlayer)
		{
			return;
		}
		if (collidingObject.CompareTag("Agent"))
		{
			Agent myAgent = (Agent)collidingObject;
			if (!myAgent.dead && !myAgent.ghost)
			{
				myAgent.Damage(this);
				myAgent.movement.KnockBack(gameObject, 300f, this);
			}
		}
		else if (collidingObject.CompareTag("ObjectReal"))
		{
			ObjectReal objectReal = (ObjectReal)collidingObject;
			if (!objectReal.notRealObject && !objectReal.destroyed)
			{
				objectReal.DestroyMeGeneric(this, null);
			}
		}
	}
}
