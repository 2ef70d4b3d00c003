/*
 * A world marker that floats 0.64 units above its object on every LateUpdate, keeping its own z.
 * DestroyLate waits one frame, then removes the marker and its small twin from gc's lists and
 * destroys both.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class QuestMarker : MonoBehaviour
{
	public GameController gc;

	public Transform tr;

	public PlayfieldObject myObject;

	public NetworkInstanceId myObjectIDSaved;

	public string markerType;

	public SpriteRenderer mySprite;

	public StatusText questMarkerText;

	public QuestMarkerSmall questMarkerSmall;

	public bool controlledByServer;

	public Color invis = new Color(1f, 1f, 1f, 0f);

	private void Awake()
	{
		this.gc = GameController.gameController;
		this.tr = base.transform;
		this.mySprite = base.GetComponentInChildren<SpriteRenderer>();
	}

	private void LateUpdate()
	{
		if (this.myObject != null)
		{
			this.tr.position = new Vector3(this.myObject.tr.position.x, this.myObject.tr.position.y + 0.64f, this.tr.position.z);
		}
	}

	/// <summary>
	/// This must run as a coroutine. The first yield puts off all removal until the next frame.
	/// </summary>
	public IEnumerator DestroyLate()
	{
		yield return null;
		this.gc.questMarkerList.Remove(this);
		if (this.questMarkerSmall != null)
		{
			this.gc.questMarkerSmallList.Remove(this.questMarkerSmall);
			UnityEngine.Object.Destroy(this.questMarkerSmall.gameObject);
		}
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}
}
