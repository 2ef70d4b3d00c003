/*
 * Floating status text tied to a playfield object, shown without toggling its GameObject.
 * FakeSetActive turns the text on and starts a 1.5-second timer, and Update counts that down by
 * frame time. DestroyMe then clears the object link, leaves gc.statusTextList and passes the
 * object to Recycle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StatusText : MonoBehaviour
{
	public GameController gc;

	public Transform tr;

	public GameObject go;

	public Text myText;

	public Animator animator;

	public PlayfieldObject playfieldObject;

	public int textOffset;

	public float textTimer;

	public bool fakeActive;

	public bool hasSetParent;

	private void Awake()
	{
		this.gc = GameController.gameController;
		this.tr = base.transform;
		this.go = base.gameObject;
		this.myText = base.GetComponentInChildren<Text>();
		this.animator = base.GetComponent<Animator>();
	}

	public void FakeSetActive()
	{
		this.fakeActive = true;
		this.textTimer = 1.5f;
		this.myText.enabled = true;
	}

	private void Update()
	{
		if (this.fakeActive)
		{
			this.textTimer -= Time.deltaTime;
			if (this.textTimer <= 0f)
			{
				this.DestroyMe();
			}
		}
	}

	public void DestroyMe()
	{
		this.fakeActive = false;
		this.playfieldObject = null;
		this.gc.statusTextList.Remove(this);
		this.go.Recycle();
	}
}
