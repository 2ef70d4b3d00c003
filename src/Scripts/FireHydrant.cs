/*
 * A fireproof ObjectReal that, after a single hit at or above its threshold of 30, sprays water
 * bullets in its direction every 0.1 seconds until it stops working or is destroyed. SetVars runs
 * in both Awake and RecycleAwake, so a reused hydrant gets the same settings back.
 */
using System.Collections;
using UnityEngine;

public class FireHydrant : ObjectReal
{
	public Vector3 particleStoppingPointFireHydrant;

	public bool spraying;

	public void SetVars()
	{
		fireProof = true;
		damageAccumulates = false;
		damageThreshold = 30;
		noWreckage = true;
		cantMakeFollowersAttack = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		particleStoppingPointFireHydrant = Vector3.zero;
		spraying = false;
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// damageAccumulates is false, and each hit is measured alone: two hits of 20 do not start
		// the spray, but one hit of 30 does. The spraying flag keeps a second coroutine from
		// starting.
		if (damageAmount >= (float)damageThreshold && functional && !spraying)
		{
			spraying = true;
			gc.audioHandler.Play(this, "FireHydrantBreak");
			StartCoroutine(Spray());
		}
	}

	private IEnumerator Spray()
	{
		while (spraying && functional && !destroyed)
		{
			Bullet newBullet = gc.spawnerMain.SpawnBullet(tr.position, bulletStatus.Water, this);
			switch (direction)
			{
			case "N":
				newBullet.tr.eulerAngles = new Vector3(0f, 0f, 0f);
				break;
			case "S":
				newBullet.tr.eulerAngles = new Vector3(0f, 0f, 180f);
				break;
			case "E":
				newBullet.tr.eulerAngles = new Vector3(0f, 0f, 270f);
				break;
			case "W":
				newBullet.tr.eulerAngles = new Vector3(0f, 0f, 90f);
				break;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void StartSetupDanger()
	{
		if (!gc.serverPlayer || danger != null)
		{
			return;
		}
		Danger myDanger = gc.spawnerMain.SpawnDanger(this, "Water", "Varied");
		// The box spans from the hydrant to particleStoppingPoint plus 0.64 on each axis and is
		// centred between them. A hydrant at (0, 0) and a stopping point at (0, 3.2) give size
		// (0.64, 3.84) at (0, 1.6).
		myDanger.GetComponent<BoxCollider2D>().size = new Vector2(Mathf.Abs(particleStoppingPoint.x - tr.position.x) + 0.64f, Mathf.Abs(particleStoppingPoint.y - tr.position.y) + 0.64f);
		myDanger.tr.position = (tr.position + particleStoppingPoint) / 2f;
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (functional)
		{
			functional = false;
			spraying = false;
			if (danger != null)
			{
				danger.DestroyMe(false);
				danger = null;
			}
		}
	}
}
