/*
 * Passes the 2D trigger contacts of this collider to the AgentHitbox two levels up the hierarchy:
 * an entering collider goes to HitAgent, and one that stays goes to TriggerStay.
 */
using UnityEngine;

public class AgentColliderBox : MonoBehaviour {
	public GameController gc;

	public Transform tr;
	public AgentHitbox agentHitbox;
	public ObjectSprite objectSprite;

	private void Awake()
	{
		GameController gameController = GameController.gameController;
		tr = base.transform;
		agentHitbox = tr.parent.transform.parent.GetComponent<AgentHitbox> ();
		objectSprite = agentHitbox.GetComponent<ObjectSprite> ();
	}

	private void OnTriggerEnter2D(Collider2D other)
    {
        agentHitbox.HitAgent(other.gameObject, false);
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        agentHitbox.TriggerStay(other);
    }
}
