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
		if (tr.Find("HoleNoWalkZone") != null)
		{
			noWalkZone = tr.Find("HoleNoWalkZone").GetComponent<BoxCollider2D>();
		}
		gc.holeList.Add(this);
	}

	public void ObjectHoleAppear(string holeType)
	{
		objectHoleType = holeType;
		TileData tileData = gc.tileInfo.GetTileData(tr.position);
		tileData.futureHole = false;
		tileData.hole = true;
	}
}
