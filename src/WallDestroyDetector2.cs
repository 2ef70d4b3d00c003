/*
 * Forwards this object's 2D trigger contacts to the parent's WallDestroyDetector, which handles
 * them; Awake wires up the references.
 */
using UnityEngine;

public class WallDestroyDetector2 : MonoBehaviour
{
	public GameController gc;
	public Agent agent;
	public Rigidbody2D rb;
	public CircleCollider2D circleCollider;
	public WallDestroyDetector myWallDestroyDetector;

	private void Awake()
	{
		this.gc = GameController.gameController;
		this.agent = base.transform.parent.GetComponent<Agent>();
		this.rb = base.GetComponent<Rigidbody2D>();
		this.circleCollider = base.GetComponent<CircleCollider2D>();
		// Needs a sibling named exactly WallDestroyDetector, or both trigger handlers will throw.
		this.myWallDestroyDetector = base.transform.parent.transform.Find("WallDestroyDetector").GetComponent<WallDestroyDetector>();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		this.myWallDestroyDetector.collided(other, false, true);
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		// When the sprite's x scale is exactly 3, only walls are forwarded while staying; at any
		// other scale, every overlapping collider is forwarded each physics step.
		if (this.agent.agentSpriteTransform.localScale.x != 3f || other.CompareTag("Wall"))
		{
			this.myWallDestroyDetector.collided(other, false, true);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
