/*
 * Pushes agents and items along one compass direction on every trigger-stay callback while they
 * remain inside its bounds. It also registers itself in the game controller's conveyor belt list
 * on Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConveyorBelt : PlayfieldObject
{
	public PlayfieldObject playfieldObject;

	public BoxCollider2D noWalkZone;

	public string direction;

	public float minX;

	public float maxX;

	public float minY;

	public float maxY;

	public float beltSpeed = 1.5f;

	public List<GameObject> imageList = new List<GameObject>();

	protected override void Awake()
	{
		base.Awake();
		functional = true;
		gc.conveyorBeltList.Add(this);
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		if (!functional || !gc.serverPlayer)
		{
			return;
		}
		if (other.CompareTag("Agent") || other.CompareTag("Item"))
		{
			Transform otherTr = other.transform;
			// The bounds check is inclusive on all four sides. A direction other than N, S, E or W
			// gives a zero vector and no movement. At the default speed of 1.5 and a step of 0.02
			// seconds, an object shifts 0.03 units.
			if (otherTr.position.x >= minX && otherTr.position.x <= maxX && otherTr.position.y >= minY && otherTr.position.y <= maxY)
			{
				otherTr.position += (Vector3)(BeltVector() * beltSpeed * Time.deltaTime);
			}
		}
	}

	public Vector2 BeltVector()
	{
		switch (direction)
		{
		case "N":
			return Vector2.up;
		case "S":
			return Vector2.down;
		case "E":
			return Vector2.right;
		case "W":
			return Vector2.left;
		}
		return Vector2.zero;
	}

	public void TurnOff()
	{
		functional = false;
		if (danger != null)
		{
			danger.DestroyLate();
			danger = null;
		}
	}
}
