/*
 * A label that trails its agent toward a point 0.64 units above it, moving in LateUpdate after the
 * frame's movement.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerIndicator : MonoBehaviour
{
	public GameController gc;

	public Transform tr;

	public Agent agent;

	public PlayfieldObject playfieldObject;

	public Text myText;

	public Animator animator;

	public float lerpAmount;

	public float standardLerp = 0.2f;

	private void Awake()
	{
		this.gc = GameController.gameController;
		this.tr = base.transform;
		this.myText = base.transform.Find("Text").GetComponent<Text>();
		this.animator = base.GetComponent<Animator>();
		this.lerpAmount = this.standardLerp;
	}

	private void LateUpdate()
	{
		if (this.agent != null)
		{
			Vector3 vector = new Vector3(this.agent.tr.position.x, this.agent.tr.position.y + 0.64f, this.tr.position.z);
			// Each frame this covers lerpAmount of the remaining gap. At 0.2, a 1-unit gap shrinks
			// to 0.8 and then to 0.64.
			this.tr.position = Vector3.Lerp(this.tr.position, vector, this.lerpAmount);
		}
	}
}
