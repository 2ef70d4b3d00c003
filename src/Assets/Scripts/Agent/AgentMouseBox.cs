/*
 * Forwards Unity mouse events on this 2D collider to the objectSprite of the Agent on the
 * grandparent transform, passing the game controller's player agent on hover and exit.
 */
using UnityEngine;

public class AgentMouseBox : MonoBehaviour
{
	private GameController gc;

	public Transform tr;

	public Collider2D mouseBoxCollider;

	public Agent agent;

	private void Awake()
	{
		gc = GameController.gameController;
		tr = base.transform;
		mouseBoxCollider = base.GetComponent<Collider2D>();
		// Needs a parent and a grandparent transform; if the Agent is missing, every handler below
		// does nothing.
		agent = tr.parent.parent.GetComponent<Agent>();
	}

	private void OnMouseOver()
	{
		if (agent != null && agent.objectSprite != null)
		{
			agent.objectSprite.MouseOrTargetOver(gc.playerAgent);
		}
	}

	private void OnMouseExit()
	{
		if (agent != null && agent.objectSprite != null)
		{
			agent.objectSprite.MouseOrTargetExit(gc.playerAgent);
		}
	}

	public virtual void OnMouseDown()
	{
		if (agent != null && agent.objectSprite != null)
		{
			agent.objectSprite.OnMouseDown();
		}
	}
}
