/*
 * Hands its own object to Recycle one second after each enable: OnEnable resets animTimer to 1 and
 * Update counts it down in scaled time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIAnim : MonoBehaviour
{
	public Transform tr;

	public Image image;

	public Animator animator;

	public bool hasSetParent;

	public float animTimer;

	private void Awake()
	{
		this.tr = base.transform;
		this.image = base.GetComponentInChildren<Image>();
		this.animator = base.GetComponent<Animator>();
	}

	private void OnEnable()
	{
		this.animTimer = 1f;
	}

	private void Update()
	{
		this.animTimer -= Time.deltaTime;
		if (this.animTimer <= 0f)
		{
			base.gameObject.Recycle();
		}
	}
}
