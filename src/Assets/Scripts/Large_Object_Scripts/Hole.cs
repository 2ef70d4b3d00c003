/*
 * A hole that adds itself to the controller's hole list on Awake. On every physics step that a
 * collider stays in its trigger, it drops an agent that has not fallen and has not jumped, or an
 * item that has not fallen and is not airborne. ObjectHoleAppear marks the tile under it as a
 * present hole instead of a future one.
 */
using UnityEngine;

public class Hole : PlayfieldObject
{
	public PlayfieldObject playfieldObject;

	public int agentsInHole;

	public BoxCollider2D noWalkZone;

	public string objectHoleType;

	protected override void Awake()
	{
		base.Awake();
		isHole = true;
		// The no-walk collider is optional: without a child of that name, noWalkZone stays unset.
		if (tr.Find("HoleNoWalkZone") != null)
		{
			noWalkZone = tr.Find("HoleNoWalkZone").GetComponent<BoxCollider2D>();
		}
		gc.holeList.Add(this);
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		if (other.CompareTag("Agent"))
		{
			Agent agent = other.GetComponent<Agent>();
			if (!agent.FellInHole() && !agent.jumped)
			{
				agent.FallInHole(this);
			}
		}
		else if (other.CompareTag("Item"))
		{
			Item item = other.GetComponent<Item>();
			if (!item.fellInHole && !item.airborne)
			{
				item.FallInHole(this);
			}
		}
	}

	public void ObjectHoleAppear(string holeType)
	{
		objectHoleType = holeType;
		TileData tileData = gc.tileInfo.GetTileData(tr.position);
		tileData.futureHole = false;
		tileData.hole = true;
	}
}
