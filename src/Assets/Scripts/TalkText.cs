/*
 * Shows a timed line of text that hangs 0.64 units above a playfield object. Once isActive is set,
 * LateUpdate moves it with its owner, counts textTimer down in scaled time and calls DestroyMe at
 * zero. DestroyMe can also be called directly: it clears the owner's link and the flags, then
 * passes the object to Recycle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TalkText : MonoBehaviour
{
	public GameController gc;

	public Transform tr;

	public GameObject go;

	public Text myText;

	public Canvas canvas;

	public PlayfieldObject playfieldObject;

	public float textTimer;

	public bool isActive;

	public bool fakeActive;

	public bool hasSetParent;

	public bool setTalkTextTime;

	public bool importantText;

	public bool justSpawnedNewText;

	private void Awake()
	{
		this.gc = GameController.gameController;
		this.tr = base.transform;
		this.go = base.gameObject;
		this.myText = base.GetComponentInChildren<Text>();
		this.canvas = base.GetComponent<Canvas>();
	}

	private void LateUpdate()
	{
		if (!this.isActive)
		{
			return;
		}
		if (this.playfieldObject != null)
		{
			this.tr.position = new Vector3(this.playfieldObject.tr.position.x, this.playfieldObject.tr.position.y + 0.64f, this.tr.position.z);
		}
		// Cleared on every active LateUpdate, so a set value survives at most one such frame.
		this.justSpawnedNewText = false;
		this.textTimer -= Time.deltaTime;
		if (this.textTimer <= 0f)
		{
			this.DestroyMe();
		}
	}

	public void DestroyMe()
	{
		if (this.playfieldObject != null)
		{
			// Both owner fields are cleared so the owner stops reporting a talk text once this one
			// is gone.
			this.playfieldObject.talkText = null;
			this.playfieldObject.hasTalkText = false;
			this.playfieldObject = null;
		}
		this.isActive = false;
		this.fakeActive = false;
		this.importantText = false;
		this.hasSetParent = false;
		this.go.Recycle();
	}
}
