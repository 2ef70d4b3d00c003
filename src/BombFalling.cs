/*
 * Animates a falling bomb. DoEnable resets it, places the bomb image 30 units up, makes its light
 * transparent and adds it to the controller's falling-bomb list, which OnDisable removes it from.
 * DropBomb lowers the image to y 0 over three seconds, then on the server spawns an explosion, and
 * then destroys the object. Meanwhile Update fades the light in and makes it pulse.
 */
using UnityEngine;
using System.Collections;
using Light2D;

public class BombFalling : PlayfieldObject
{

	public int bombID;
	public Transform bombImageTr;
	public Transform shadowTr;
	public LightSprite lightSprite;
	public float brightness;
	public float timePassed;



	public void DoEnable()
	{
		bombID = 0;
		bombImageTr = transform.Find("BombFallingImage").transform;
		bombImageTr.localPosition = new Vector3(0, 30, 0);
		lightSprite = transform.GetComponentInChildren<Light2D.LightSprite>();
		lightSprite.Color = new Color32(255, 255, 255, 0);
		lightSprite.animatedLight = true;
		brightness = 0;
		timePassed = 0;

		gc.bombsFallingList.Add(this);
	}

	void OnDisable()
	{
		gc.bombsFallingList.Remove(this);
	}




	void Start()
	{
		objectName = "BombFalling";
	}


	public void EnterRange(GameObject myObject)
	{

	}

	public IEnumerator DropBomb()
	{
		Vector3 bombFallingImagePos = bombImageTr.localPosition;
		Vector3 to = new Vector3(bombImageTr.localPosition.x, 0, bombImageTr.localPosition.z);
		float travelSeconds = 3;
		float travelAlready = 0;
		while (travelAlready < travelSeconds)
		{
			bombImageTr.localPosition = Vector3.Lerp(bombFallingImagePos, to, (travelAlready / travelSeconds));
			// Time advances only while the time scale is non-zero, so a paused game holds the bomb
			// where it is.
			if (Time.timeScale != 0)
			{
				travelAlready += Time.deltaTime;
			}
			yield return null;
		}
		bombImageTr.localPosition = to;

		if (gc.serverPlayer)
		{
			gc.spawnerMain.SpawnExplosion(this, tr.position, "Normal");
		}

		DestroyMe();
	}

	void Update()
	{
		if (brightness < 220)
		{
			brightness += Time.deltaTime * 400;
			if (brightness > 220)
			{
				brightness = 220;
			}
		}
		// Brightness rises by 400 per second up to 220, and the sine adds up to ±30. Once fully
		// lit, the alpha therefore swings between about 190 and 250.
		lightSprite.Color = new Color32(255, 255, 255, (byte)(Mathf.Sin(timePassed * 12) * 30 + brightness));
		timePassed += Time.deltaTime;

	}

	void FixedUpdate()
	{



	}


}
