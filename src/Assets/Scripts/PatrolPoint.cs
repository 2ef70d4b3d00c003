/*
 * A patrol point that adds itself to gc.patrolPointList in Awake.
 */
using UnityEngine;

public class PatrolPoint : PlayfieldObject
{
	public int patrolNum;

	public int pointNum;

	protected override void Awake()
	{
		base.Awake();
		gc.patrolPointList.Add(this);
	}
}
