/*
 * Keeps a bar 0.64 units above its agent while leaving its own z alone. It moves in LateUpdate, so
 * it follows the agent's position after this frame's movement.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OperatingBar : MonoBehaviour
{
	public GameController gc;

	public Transform tr;

	public GameObject go;

	public Agent agent;

	public PlayfieldObject playfieldObject;

	public Text myText;

	public Transform dTr;

	private void Awake()
	{
		this.gc = GameController.gameController;
		this.tr = base.transform;
		this.go = base.gameObject;
		this.myText = base.transform.Find("Text").GetComponent<Text>();
		this.dTr = base.transform.Find("OperatingBarDynamic");
	}

	private void LateUpdate()
	{
		if (this.agent != null)
		{
			this.tr.position = new Vector3(this.agent.tr.position.x, this.agent.tr.position.y + 0.64f, this.tr.position.z);
		}
	}
}
