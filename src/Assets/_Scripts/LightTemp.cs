/*
 * Runs a pooled temporary light (bullets, explosions, lamps, fire, gun flashes) whose Light2D
 * sprite renderer follows the enabled state. RealAwake caches components once and hides the
 * sprite. SetupLight then resets the sprite by lightType, starts an animation and, a frame later,
 * assigns one of two shared materials that decide whether walls block the light. LightFade dims
 * the sprite and returns the object to the pool. FakeSetActive and FakeSetInactive imitate
 * enabling without toggling the GameObject, and the destroying flag blocks recycling until the
 * next enable.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.NetworkSystem;
using Pathfinding;
using Light2D;
public class LightTemp : MonoBehaviour
{
	public GameController gc;
	public Transform tr;
	public GameObject go;
	public Agent playerAgent;
	public Agent playerAgent2;
	public Agent playerAgent3;
	public Agent playerAgent4;
	public Light myLight;
	public Light mySpriteLight;
	public int lightRange;
	public Light2D.LightSprite fancyLight;
	public GameObject fancyLightGo;
	public Renderer fancyLightRenderer;
	public bool wallsBlock;
	/// <summary>
	/// These materials are shared by every LightTemp; SetupMaterials builds them once, guarded by
	/// setMaterials.
	/// </summary>
	public static Material wallCollisionMaterial;
	public static Material noWallCollisionMaterial;
	public static bool setMaterials;
	public string lightType;
	public Animator animator;
	/// <summary>
	/// Lets RealAwake be called before Awake and still run only once.
	/// </summary>
	private bool awoken;
	public Sprite pointLight6;
	public Material light60Points;
	public Material light60PointsDupe;
	public bool fakeActive;
	public bool destroying;
	/// <summary>
	/// True during TempAwake's one-frame activation, so OnEnable leaves the sprite alone.
	/// </summary>
	private bool doTempAwake;

	void Awake()
	{
		if (!awoken)
		{
			RealAwake();
		}
	}

	/// <summary>
	/// Public so the light can be set up before its first enable. Repeat calls return at once.
	/// </summary>
	public void RealAwake()
	{
		if (awoken)
		{
			return;
		}
		awoken = true;
		gc = GameController.gameController;
		go = gameObject;
		tr = transform;
		playerAgent = gc.playerAgent;
		playerAgent2 = gc.playerAgent2;
		playerAgent3 = gc.playerAgent3;
		playerAgent4 = gc.playerAgent4;
		myLight = GetComponent<Light>();
		animator = GetComponent<Animator>();

		// The sprite starts hidden and shows only while enabled. A missing LightSprite makes this
		// chain throw, and the catch absorbs it.
		try
		{
			fancyLight = tr.GetComponentInChildren<Light2D.LightSprite>();
			fancyLightGo = fancyLight.gameObject;
			fancyLightRenderer = fancyLight.GetComponent<Renderer>();
			fancyLightRenderer.enabled = false;
		}
		catch
		{
		}
		// The animator stays off until SetupLight picks an animation.
		if (animator != null)
		{
			animator.enabled = false;
		}
	}

	/// <summary>
	/// Only before loading completes: switches the object on for a single frame, so Unity's startup
	/// callbacks run, and TempAwake2 switches it off again.
	/// </summary>
	public void TempAwake()
    {
		if (!gc.loadComplete)
		{
			doTempAwake = true;
			go.SetActive(true);
			StartCoroutine(TempAwake2());
		}
	}

	IEnumerator TempAwake2()
    {
		// Waits one frame so the activation takes effect before switching back off.
		yield return null;
		go.SetActive(false);
		doTempAwake = false;
	}

	void OnEnable()
	{
		if (doTempAwake)
        {
			return;
        }
		destroying = false;
		fancyLightRenderer.enabled = true;
	}

	void OnDisable()
	{
		fancyLightRenderer.enabled = false;

	}

	/// <summary>
	/// Runs the enable logic without activating the GameObject; fakeActive records the logical
	/// state.
	/// </summary>
	public void FakeSetActive()
    {
		fakeActive = true;
		OnEnable();
    }

	/// <summary>
	/// Setting destroying stops RecycleMe and a running fade from recycling this object until
	/// OnEnable clears it.
	/// </summary>
	public void FakeSetInactive()
    {
		fakeActive = false;
		destroying = true;
		animator.enabled = false;
		OnDisable();
    }

	/// <summary>
	/// Clears LightSprite flags that a previous pooled use may have set, then applies the per-type
	/// animation and wall behaviour.
	/// </summary>
	public void SetupLight()
	{
		wallsBlock = false;
		bool hasFancyLight = false;

		if (animator != null)
        {
			animator.enabled = true;
        }

		if (fancyLight != null)
		{
			hasFancyLight = true;
			fancyLight.transform.localPosition = Vector3.zero;
			fancyLight.mustForceUpdate = false;
			fancyLight.animatedLight = false;
			fancyLight.animatedSimple = false;
			fancyLight.alphaChanged = false;
			fancyLight.rogueLight = false;
			fancyLight.bulletChanges = false;
		}
		// Only Lamp, Explosion and GunFlash set wallsBlock, and only when there is a LightSprite.
		// Item and unknown types play no animation.
		switch (lightType)
		{
			case "Item":
				break;
			case "Lamp":
				    if (hasFancyLight)
				    {
						wallsBlock = true;
				    }
				animator.Play("Lamp");
				break;
			case "BulletNormal":
				animator.Play("Bullet");
				break;
			case "BulletShotgun":
				animator.Play("ShotgunBullet");
				break;
			case "BulletRocket":
				animator.Play("Bullet");
				break;

			case "BulletFire":
                    animator.Play("FlamethrowerLight");
				break;
			case "BulletGhostBlaster":
                    animator.Play("GhostBlasterLight");
				if (hasFancyLight)
				{
					fancyLight.animatedLight = true;
				}
				break;
			case "Explosion":
				if (hasFancyLight)
				{
						wallsBlock = true;
					fancyLight.animatedLight = true;
				}
				animator.Play("Explosion");
				break;
			case "GunFlash":
				if (hasFancyLight)
				{
						wallsBlock = true;
					fancyLight.animatedLight = true;
				}
				animator.Play("GunFlash");
				break;
			case "Fire":
				animator.Play("FireStart");
				if (hasFancyLight)
				{
					fancyLight.animatedLight = true;
				}
				break;
			case "BulletTranquilizer":
				animator.Play("ShotgunBullet");
				if (hasFancyLight)
				{
					fancyLight.animatedLight = true;
				}
				break;
			case "BulletDart":
				animator.Play("ShotgunBullet");
				if (hasFancyLight)
				{
					fancyLight.animatedLight = true;
				}
				break;

			case "BulletShrink":
				animator.Play("Bullet");
				if (hasFancyLight)
				{
					fancyLight.animatedLight = true;
				}
				break;
			case "BulletFreezeRay":
				animator.Play("Bullet");
				if (hasFancyLight)
				{
					fancyLight.animatedLight = true;
				}
				break;
			case "BulletTaser":
				animator.Play("ShotgunBullet");
				if (hasFancyLight)
				{
					fancyLight.animatedLight = true;
				}
				break;
			case "BulletWaterPistol":
				animator.Play("ShotgunBullet");
				if (hasFancyLight)
				{
					fancyLight.animatedLight = true;
				}
				break;
			default:
				break;
		}
		tr.localScale = Vector3.one;
		if (hasFancyLight)
		{
			StartCoroutine(LateLight());
		}
		// The no-wall material is used only when there is a LightSprite and the type left
		// wallsBlock false. So BulletNormal gets it, while Lamp gets the wall-blocking one.
		if (!wallsBlock && hasFancyLight)
		{
			StartCoroutine(SetNoWallCollisions());
		}
		else
		{
			StartCoroutine(SetWallCollisions());
		}
    }

	public void StartFireAnim()
    {
		animator.Play("Fire");
    }

	/// <summary>
	/// Keeps the duplicate material until loading is complete and a frame has ended, then swaps
	/// back, forcing a sprite update each time.
	/// </summary>
	IEnumerator LateLight()
    {
		fancyLight.mustForceUpdate = true;
		fancyLight.Material = light60PointsDupe;
		while (!gc.loadComplete)
        {
			yield return null;
        }
		yield return new WaitForEndOfFrame();
		fancyLight.Material = light60Points;
		fancyLight.mustForceUpdate = true;

	}

	/// <summary>
	/// Reparents the light under the lights nest. An inactive object cannot start coroutines, so it
	/// is recycled immediately instead of faded.
	/// </summary>
	public void LightFade()
	{

		tr.SetParent(gc.lightsNest.transform);
		animator.enabled = false;

		if (go.activeSelf)
		{
			StartCoroutine(LightFade2());
		}
		else
		{
			if (!destroying)
			{
				RecycleMe();
			}
		}

	}

	IEnumerator LightFade2()
	{
		// Alpha falls by 0.05 each physics step, so from 1 it takes about 20 fixed updates to
		// reach zero.
		while (fancyLight.Color.a > 0f)
		{
			yield return new WaitForFixedUpdate();
			fancyLight.Color = new Color(fancyLight.Color.r, fancyLight.Color.g, fancyLight.Color.b, fancyLight.Color.a - .05f);
		}
		if (!destroying)
		{
			RecycleMe();
		}
	}

	public void RecycleMe()
	{
		// Recycle is an extension method on GameObject; any exception it throws is swallowed.
		try
		{
			if (!destroying)
			{
				gameObject.Recycle();
			}
		}
		catch
		{

		}
	}

	/// <summary>
	/// Both material setters wait a frame before assigning the shared material.
	/// </summary>
	public IEnumerator SetNoWallCollisions()
	{
		yield return null;
		SetupMaterials();
		fancyLightRenderer.sharedMaterial = noWallCollisionMaterial;
	}

	public IEnumerator SetWallCollisions()
	{
		yield return null;
		SetupMaterials();
		fancyLightRenderer.sharedMaterial = wallCollisionMaterial;
	}

	/// <summary>
	/// The first caller's renderer material, an instance created by .material, becomes the
	/// wall-blocking template with _ObstacleMul 500. A clone set to 0 ignores obstacles, and later
	/// lights use both through sharedMaterial.
	/// </summary>
	public void SetupMaterials()
    {
        if (!setMaterials)
        {
			wallCollisionMaterial = fancyLight.GetComponent<Renderer>().material;
			wallCollisionMaterial.SetFloat("_ObstacleMul", 500f);
			noWallCollisionMaterial = Instantiate(wallCollisionMaterial);
			noWallCollisionMaterial.SetFloat("_ObstacleMul", 0f);
			setMaterials = true;
        }
    }
}
