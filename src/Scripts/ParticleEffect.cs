/*
 * Manages the lifetime of a pooled particle effect. Its state is reset on each enable, and it
 * leaves gc.particleEffectsList on disable. When it is neither parented nor attached, it adds up
 * frame time and calls Recycle on its GameObject once timeAlive reaches the system's main
 * duration.
 */
using UnityEngine;

public class ParticleEffect : MonoBehaviour
{
	private GameController gc;

	public Transform tr;

	public ParticleSystem ps;

	public bool hasParent;

	public bool hasAttachedToObject;

	public PlayfieldObject attachedToObject;

	public Transform attachedToObjectTr;

	public float timeAlive;

	private void Awake()
	{
		gc = GameController.gameController;
		tr = transform;
		ps = GetComponent<ParticleSystem>();
	}

	private void OnEnable()
	{
		hasParent = false;
		hasAttachedToObject = false;
		attachedToObject = null;
		attachedToObjectTr = null;
		timeAlive = 0f;
	}

	private void OnDisable()
	{
		gc.particleEffectsList.Remove(this);
	}

	private void Update()
	{
		if (hasAttachedToObject)
		{
			// A lost target stops emission and clears the attachment, so later frames age and
			// recycle the effect like an unattached one.
			if (attachedToObject == null || !attachedToObject.gameObject.activeSelf || attachedToObjectTr == null)
			{
				hasAttachedToObject = false;
				attachedToObject = null;
				attachedToObjectTr = null;
				ps.Stop();
				timeAlive = 0f;
			}
			return;
		}
		if (hasParent)
		{
			return;
		}
		timeAlive += Time.deltaTime;
		if (timeAlive >= ps.main.duration)
		{
			gameObject.Recycle();
		}
	}
}
