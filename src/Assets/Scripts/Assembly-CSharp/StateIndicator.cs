/*
 * A pooled icon that floats above a PlayfieldObject and shows its current state, either as a
 * sprite animated by an Animator, as two spawned dizzy-star objects, or as an electrocution
 * particle effect. SetupStateIndicator caches the sprites and components, and PlayAnim then picks
 * the sprite, clip and speed for a named state. In multiplayer, the server forwards each state to
 * objectMultPlayfield. LateUpdate makes the icon follow its owner each frame and hides it while
 * the owner is off camera. StateIndicatorOff stops the effects, clears the owner's reference and
 * recycles the object back into the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StateIndicator : MonoBehaviour
{
	/// <summary>
	/// Set in SetupStateIndicator. RealAwake runs setup before TempAwake because TempAwake reads
	/// gc.loadComplete.
	/// </summary>
	private GameController gc;

	public GameObject go;

	public GameResources gr;

	public PlayfieldObject playfieldObject;

	public tk2dSprite spr;

	public SpriteRenderer spriteRenderer;

	public MeshRenderer meshRenderer;

	public UnityEngine.UI.Image image;

	public Animator animator;

	public Animation myAnimation;

	public Transform tr;

	public Canvas canvas;

	/// <summary>
	/// The state names are compared as strings against the PlayAnim switch cases, and "NoAnim"
	/// means the icon is idle.
	/// </summary>
	public string curAnim = "NoAnim";

	public Sprite startBattleSpr;

	public Sprite searchSpr;

	public Sprite fleeSpr;

	public Sprite sleepSpr;

	public Sprite musicNotesSpr;

	public Sprite highVolumeSpr;

	public Sprite werewolfAwarenessSpr;

	/// <summary>
	/// StateIndicatorOff sets this before it resets curAnim, so its multiplayer check sees the
	/// state that was actually showing.
	/// </summary>
	public string prevAnim;

	/// <summary>
	/// While true, a PlayAnim call made when curAnim is "Search" becomes "NoAnim". Any request
	/// other than "Search" clears the flag.
	/// </summary>
	public bool setSearchToNoAnim;

	public bool setupStateIndicator;

	public GameObject dizzyStars1;

	public GameObject dizzyStars2;

	public ParticleEffect particleEffect;

	public bool useDizzyStars;

	public bool useElectrocuted;

	/// <summary>
	/// FakeSetActive and FakeSetInactive toggle this without changing the GameObject's real active
	/// state.
	/// </summary>
	public bool fakeActive;

	/// <summary>
	/// Lets LateUpdate toggle the image and animator only on visibility transitions. DoEnable
	/// resets it so the next on-camera frame enables them again.
	/// </summary>
	public bool previouslyOnCamera;

	public bool hasSetParent;

	private bool awoken;

	/// <summary>
	/// True only during the one-frame activation started by TempAwake.
	/// </summary>
	private bool doTempAwake;

	private void Awake()
	{
		if (!awoken)
		{
			RealAwake();
		}
	}

	/// <summary>
	/// Public so a caller can force initialisation before Unity's Awake runs. The awoken guard
	/// makes repeated calls do nothing.
	/// </summary>
	public void RealAwake()
	{
		if (!awoken)
		{
			awoken = true;
			go = base.gameObject;
			SetupStateIndicator();
			TempAwake();
		}
	}

	public void TempAwake()
	{
		// Only while loading is unfinished: the object is switched on for one frame, and
		// TempAwake2 switches it off again.
		if (!gc.loadComplete)
		{
			doTempAwake = true;
			go.SetActive(true);
			StartCoroutine(TempAwake2());
		}
	}

	private IEnumerator TempAwake2()
	{
		// Waits exactly one frame before deactivating.
		yield return null;
		go.SetActive(false);
		doTempAwake = false;
	}

	public void DoEnable()
	{
		previouslyOnCamera = false;
		if (!doTempAwake)
		{
		}
	}

	private void OnDisable()
	{
	}

	public void FakeSetActive()
	{
		fakeActive = true;
		DoEnable();
	}

	public void FakeSetInactive()
	{
		fakeActive = false;
		OnDisable();
	}

	/// <summary>
	/// Reads entries 1 and 4 through 9 of gr.stateIndicators, so that array needs at least 10
	/// items. The image lives on the first child and starts hidden until PlayAnim enables it.
	/// </summary>
	public void SetupStateIndicator()
	{
		if (!setupStateIndicator)
		{
			gc = GameController.gameController;
			gr = gc.gameResources;
			animator = GetComponent<Animator>();
			startBattleSpr = gr.stateIndicators[1];
			searchSpr = gr.stateIndicators[4];
			fleeSpr = gr.stateIndicators[5];
			sleepSpr = gr.stateIndicators[6];
			musicNotesSpr = gr.stateIndicators[8];
			highVolumeSpr = gr.stateIndicators[7];
			werewolfAwarenessSpr = gr.stateIndicators[9];
			tr = base.transform;
			image = base.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
			image.enabled = false;
			setupStateIndicator = true;
		}
	}

	public void PlayAnim(string myAnim)
	{
		// Example: with the flag set and curAnim "Search", PlayAnim("Flee") clears the flag, but
		// this call still plays "NoAnim" because the check on curAnim runs afterwards.
		if (setSearchToNoAnim)
		{
			if (myAnim != "Search")
			{
				setSearchToNoAnim = false;
			}
			if (curAnim == "Search")
			{
				myAnim = "NoAnim";
			}
		}
		// An indicator with no owner is always shown, while an owned one is shown only if its
		// owner is on camera.
		if (playfieldObject != null)
		{
			if (playfieldObject.onCamera)
			{
				image.enabled = true;
			}
			else
			{
				image.enabled = false;
			}
		}
		else
		{
			image.enabled = true;
		}
		// Resets the animator first, so replaying the clip that is already running restarts it
		// from time 0.
		animator.Play("NoAnim", -1, 0f);
		curAnim = myAnim;
		// The server replicates every state except WerewolfAwareness. A client that receives
		// "NoAnim" calls StateIndicatorOff and returns before the switch, while the server still
		// runs the "NoAnim" case below.
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				if (myAnim != "WerewolfAwareness")
				{
					playfieldObject.objectMultPlayfield.SpawnStateIndicator(myAnim);
				}
			}
			else if (myAnim == "NoAnim")
			{
				StateIndicatorOff();
				return;
			}
		}
		// A recycled pooled object may be inactive, so it is reactivated for any real state.
		if (myAnim != "NoAnim" && myAnim != string.Empty && !base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
		// These flags are cleared on every call, and LateUpdate reads them to keep stars and
		// particles following the owner even off camera.
		useDizzyStars = false;
		useElectrocuted = false;
		particleEffect = null;
		switch (myAnim)
		{
		case "NoAnim":
			animator.Play("NoAnim", -1, 0f);
			break;
		case "StartBattle":
			image.sprite = startBattleSpr;
			image.color = Color.white;
			// Playback speeds differ by state: Flee runs at 4, Sleep at 1 and the other sprite
			// states at 2.
			animator.speed = 2f;
			animator.Play("StartBattle", -1, 0f);
			break;
		case "Flee":
			image.sprite = fleeSpr;
			image.color = Color.white;
			animator.speed = 4f;
			animator.Play("Flee", -1, 0f);
			break;
		// Reuses the SleepZAnim clip and swaps in the music-notes sprite.
		case "MusicNotes":
			image.sprite = musicNotesSpr;
			image.color = Color.white;
			animator.speed = 2f;
			animator.Play("SleepZAnim", -1, 0f);
			break;
		case "HighVolume":
			image.sprite = highVolumeSpr;
			image.color = Color.white;
			animator.speed = 2f;
			animator.Play("HighVolume", -1, 0f);
			break;
		case "HighVolumeRepeating":
			image.sprite = highVolumeSpr;
			image.color = Color.white;
			animator.speed = 2f;
			animator.Play("HighVolumeRepeating", -1, 0f);
			break;
		case "Search":
			image.sprite = searchSpr;
			image.color = Color.white;
			animator.speed = 2f;
			animator.Play("Search", -1, 0f);
			break;
		case "SearchStatic":
			image.sprite = searchSpr;
			image.color = Color.white;
			animator.speed = 2f;
			animator.Play("SearchStatic", -1, 0f);
			break;
		case "Sleep":
			image.sprite = sleepSpr;
			image.color = Color.white;
			animator.speed = 1f;
			animator.Play("SleepZAnim", -1, 0f);
			break;
		// Two star copies are parented to tr. The first has its children spread horizontally at
		// ±30, and the second has them spread vertically at ±10 and starts a quarter of the way
		// into its clip, so the two are out of phase. The "High" variants sit at y -10 instead of
		// -40, and the "B" variants use dizzyBStarsPrefab.
		case "DizzyStars":
			useDizzyStars = true;
			dizzyStars1 = Object.Instantiate(gc.spawnerMain.dizzyStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
			dizzyStars1.transform.localScale = Vector3.one;
			dizzyStars1.transform.localPosition = new Vector3(0f, -40f, 0f);
			dizzyStars1.transform.GetChild(0).localPosition = new Vector3(30f, 0f, 0f);
			dizzyStars1.transform.GetChild(1).localPosition = new Vector3(-30f, 0f, 0f);
			dizzyStars1.GetComponent<Animator>().Play("DizzyStars", -1, 0f);
			dizzyStars2 = Object.Instantiate(gc.spawnerMain.dizzyStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
			dizzyStars2.transform.localScale = Vector3.one;
			dizzyStars2.transform.localPosition = new Vector3(0f, -40f, 0f);
			dizzyStars2.GetComponent<Animator>().Play("DizzyStars", -1, 0.25f);
			dizzyStars2.transform.GetChild(0).localPosition = new Vector3(0f, 10f, 0f);
			dizzyStars2.transform.GetChild(1).localPosition = new Vector3(0f, -10f, 0f);
			image.enabled = true;
			break;
		case "DizzyStarsHigh":
			useDizzyStars = true;
			dizzyStars1 = Object.Instantiate(gc.spawnerMain.dizzyStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
			dizzyStars1.transform.localScale = Vector3.one;
			dizzyStars1.transform.localPosition = new Vector3(0f, -10f, 0f);
			dizzyStars1.GetComponent<Animator>().Play("DizzyStars", -1, 0f);
			dizzyStars1.transform.GetChild(0).localPosition = new Vector3(30f, 0f, 0f);
			dizzyStars1.transform.GetChild(1).localPosition = new Vector3(-30f, 0f, 0f);
			dizzyStars2 = Object.Instantiate(gc.spawnerMain.dizzyStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
			dizzyStars2.transform.localScale = Vector3.one;
			dizzyStars2.transform.localPosition = new Vector3(0f, -10f, 0f);
			dizzyStars2.GetComponent<Animator>().Play("DizzyStars", -1, 0.25f);
			dizzyStars2.transform.GetChild(0).localPosition = new Vector3(0f, 10f, 0f);
			dizzyStars2.transform.GetChild(1).localPosition = new Vector3(0f, -10f, 0f);
			image.enabled = true;
			break;
		case "DizzyBStars":
			useDizzyStars = true;
			dizzyStars1 = Object.Instantiate(gc.spawnerMain.dizzyBStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
			dizzyStars1.transform.localScale = Vector3.one;
			dizzyStars1.transform.localPosition = new Vector3(0f, -40f, 0f);
			dizzyStars1.GetComponent<Animator>().Play("DizzyStars", -1, 0f);
			dizzyStars1.transform.GetChild(0).localPosition = new Vector3(30f, 0f, 0f);
			dizzyStars1.transform.GetChild(1).localPosition = new Vector3(-30f, 0f, 0f);
			dizzyStars2 = Object.Instantiate(gc.spawnerMain.dizzyBStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
			dizzyStars2.transform.localScale = Vector3.one;
			dizzyStars2.transform.localPosition = new Vector3(0f, -40f, 0f);
			dizzyStars2.GetComponent<Animator>().Play("DizzyStars", -1, 0.25f);
			dizzyStars2.transform.GetChild(0).localPosition = new Vector3(0f, 10f, 0f);
			dizzyStars2.transform.GetChild(1).localPosition = new Vector3(0f, -10f, 0f);
			image.enabled = true;
			break;
		case "DizzyBStarsHigh":
			useDizzyStars = true;
			dizzyStars1 = Object.Instantiate(gc.spawnerMain.dizzyBStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
			dizzyStars1.transform.localScale = Vector3.one;
			dizzyStars1.transform.localPosition = new Vector3(0f, -10f, 0f);
			dizzyStars1.GetComponent<Animator>().Play("DizzyStars", -1, 0f);
			dizzyStars1.transform.GetChild(0).localPosition = new Vector3(30f, 0f, 0f);
			dizzyStars1.transform.GetChild(1).localPosition = new Vector3(-30f, 0f, 0f);
			dizzyStars2 = Object.Instantiate(gc.spawnerMain.dizzyBStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
			dizzyStars2.transform.localScale = Vector3.one;
			dizzyStars2.transform.localPosition = new Vector3(0f, -10f, 0f);
			dizzyStars2.GetComponent<Animator>().Play("DizzyStars", -1, 0.25f);
			dizzyStars2.transform.GetChild(0).localPosition = new Vector3(0f, 10f, 0f);
			dizzyStars2.transform.GetChild(1).localPosition = new Vector3(0f, -10f, 0f);
			image.enabled = true;
			break;
		// Reuses the HighVolume clip with its own sprite, and it is never replicated.
		case "WerewolfAwareness":
			image.sprite = werewolfAwarenessSpr;
			image.color = Color.white;
			animator.speed = 2f;
			animator.Play("HighVolume", -1, 0f);
			break;
		// No sprite is set for this state. The owner must carry an Agent, and the particle spawns
		// 0.1 units above it. LateUpdate then keeps the particle at the owner's position.
		case "Electrocuted":
		{
			useElectrocuted = true;
			Agent component = playfieldObject.GetComponent<Agent>();
			particleEffect = component.SpawnParticleEffect("Electrocution", new Vector3(component.tr.position.x, component.tr.position.y + 0.1f, component.tr.position.z)).GetComponent<ParticleEffect>();
			break;
		}
		}
	}

	/// <summary>
	/// Only hides the stars by setting their CanvasGroup alpha, so the star prefabs need a
	/// CanvasGroup. The objects are kept and can be shown again.
	/// </summary>
	public void StateIndicatorDisappear()
	{
		if (dizzyStars1 != null)
		{
			dizzyStars1.GetComponent<CanvasGroup>().alpha = 0f;
		}
		if (dizzyStars2 != null)
		{
			dizzyStars2.GetComponent<CanvasGroup>().alpha = 0f;
		}
	}

	public void StateIndicatorReappear()
	{
		if (dizzyStars1 != null)
		{
			dizzyStars1.GetComponent<CanvasGroup>().alpha = 1f;
		}
		if (dizzyStars2 != null)
		{
			dizzyStars2.GetComponent<CanvasGroup>().alpha = 1f;
		}
	}

	/// <summary>
	/// Turns the indicator off after one second, once a caller starts this coroutine.
	/// </summary>
	public IEnumerator Wait1Second()
	{
		yield return new WaitForSeconds(1f);
		StateIndicatorOff();
	}

	/// <summary>
	/// Clears playfieldObject.stateIndicator, so the owner stops referring to this pooled instance
	/// before it is recycled.
	/// </summary>
	public void StateIndicatorOff()
	{
		image.enabled = false;
		animator.Play("NoAnim", -1, 0f);
		playfieldObject.stateIndicator = null;
		prevAnim = curAnim;
		curAnim = "NoAnim";
		if (particleEffect != null)
		{
			particleEffect.GetComponent<ParticleSystem>().Stop();
			particleEffect = null;
		}
		if (dizzyStars1 != null)
		{
			Object.Destroy(dizzyStars1);
			Object.Destroy(dizzyStars2);
		}
		// The server tells clients to switch off only for states other than StartBattle, Flee,
		// HighVolume and WerewolfAwareness, and never for an empty or idle state.
		if (gc.multiplayerMode && gc.serverPlayer && prevAnim != string.Empty && prevAnim != "NoAnim" && prevAnim != "StartBattle" && prevAnim != "Flee" && prevAnim != "HighVolume" && prevAnim != "WerewolfAwareness")
		{
			playfieldObject.objectMultPlayfield.StateIndicatorOff();
		}
		DestroyMe();
	}

	/// <summary>
	/// The object goes back to the pool instead of being destroyed, so its fields and the
	/// setupStateIndicator guard carry over when it is reused.
	/// </summary>
	public void DestroyMe()
	{
		ObjectPoolExtensions.Recycle(base.gameObject);
	}

	/// <summary>
	/// Runs after the owner has moved. The icon is placed at the sprite's x and at 0.64 × the
	/// sprite's x scale above the owner's y. For example, a scale of 1.5 puts it 0.96 units higher.
	/// </summary>
	private void LateUpdate()
	{
		if (!(playfieldObject == null))
		{
			if (playfieldObject.onCamera || useDizzyStars || useElectrocuted)
			{
				if (!previouslyOnCamera)
				{
					// Electrocution has no sprite, so only the particle is shown and the image
					// stays off.
					if (!useElectrocuted)
					{
						image.enabled = true;
						animator.enabled = true;
					}
					previouslyOnCamera = true;
				}
				if (useElectrocuted && particleEffect != null)
				{
					particleEffect.tr.position = new Vector3(playfieldObject.objectSprite.tr.position.x, playfieldObject.tr.position.y, 0f);
				}
				tr.position = new Vector3(playfieldObject.objectSprite.tr.position.x, playfieldObject.tr.position.y + 0.64f * playfieldObject.objectSprite.tr.localScale.x, playfieldObject.tr.position.z);
				// In four-player split screen the icon is shrunk to 0.8 scale, and otherwise it is
				// reset to 1.
				if (gc.fourPlayerMode && gc.splitScreen)
				{
					tr.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				}
				else
				{
					tr.localScale = new Vector3(1f, 1f, 1f);
				}
			}
			else if (previouslyOnCamera)
			{
				// Runs once, when the owner leaves the camera, and disables both the image and the
				// animator.
				image.enabled = false;
				animator.enabled = false;
				previouslyOnCamera = false;
			}
		}
	}
}
