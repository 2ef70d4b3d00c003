/*
 * Caches its transform and Movement and holds target offset and distance fields;
 * AttackTowardTarget returns true whenever magnitude is nonzero, negative values included.
 */
using UnityEngine;

public class Target : MonoBehaviour
{
	public Transform tr;
	public Movement movement;
	public PlayfieldObject playfieldObject;
	public string targetType = string.Empty;
	public float targetOffset;
	public float magnitude;
	public float curTargetDistance;
	public float curTargetDistanceItem;

	private void Awake()
	{
		tr = base.transform;
		movement = base.GetComponent<Movement>();
	}

	public bool AttackTowardTarget()
	{
		return magnitude != 0f;
	}
}
