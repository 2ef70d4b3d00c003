/*
 * Shows an agent's health as two horizontally scaled bar images, a text label and a small face
 * portrait. RealAwake must run before RealStart: it finds the child UI parts, registers itself as
 * the agent's health bar and picks sprites, and RealStart then sizes both bars and waits for
 * loading before building the face. StartChange refreshes the text, flashes the bar and arms a
 * 0.8-second delay. UpdateStuff eases the front bar toward the health ratio at once and starts
 * easing the second bar only after that delay runs out. UpdateStuff runs from FixedUpdate at
 * normal time scale, or from UpdateHealthBar when time scale is 0.2 or lower.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class HealthBar : MonoBehaviour
{
	/// <summary>
	/// Taken in Awake from the static GameController instance, so that controller must exist before
	/// this Awake runs.
	/// </summary>
	private GameController gc;

	public GameResources gr;

	public Agent agent;

	public GameObject face;

	public Text healthText;

	/// <summary>
	/// Set by StartChange and cleared by HealthBarChange once the front bar is within 0.001 of its
	/// target; UpdateStuff checks myLocalScale directly instead of this flag.
	/// </summary>
	public bool healthBarChanging;

	/// <summary>
	/// While true, UpdateStuff eases the second bar each tick; it turns true when
	/// healthBar2ChangeTime counts down to zero.
	/// </summary>
	public bool healthBar2Changing;

	public Image healthBarStaticImage;

	public GameObject healthBarDynamic;

	public GameObject healthBarDynamic2;

	public Image healthBarDynamicImage;

	public Image healthBarDynamic2Image;

	public CanvasGroup healthBarFlash;

	/// <summary>
	/// The x scale of these transforms is the fill fraction, from 0 for empty to 1 for full.
	/// </summary>
	public Transform dTr;

	public Transform dTr2;

	/// <summary>
	/// Delay before the second bar starts to move, in seconds of scaled time; StartChange resets it
	/// to 0.8.
	/// </summary>
	public float healthBar2ChangeTime;

	/// <summary>
	/// HealthBarFlashPeriodic keeps looping only while this is true.
	/// </summary>
	public bool healthBarFlashingPeriodic;

	public Sprite healthBarYellowSprite;

	public Sprite healthBarOrangeSprite;

	public Sprite healthBarRedSprite;

	public Sprite healthBarYellow_P1Sprite;

	public Sprite healthBarOrange_P1Sprite;

	public Sprite healthBarRed_P1Sprite;

	public Sprite healthBarYellow_P2Sprite;

	public Sprite healthBarOrange_P2Sprite;

	public Sprite healthBarRed_P2Sprite;

	public Sprite healthBarYellow_P3Sprite;

	public Sprite healthBarOrange_P3Sprite;

	public Sprite healthBarRed_P3Sprite;

	public Sprite healthBarYellow_P4Sprite;

	public Sprite healthBarOrange_P4Sprite;

	public Sprite healthBarRed_P4Sprite;

	private string healthName;

	/// <summary>
	/// Last width written to dTr; HealthBarChange eases from this cached value rather than reading
	/// the transform back.
	/// </summary>
	private Vector3 myLocalScale;

	private Color healthBarStaticColor;

	private Color healthBarDynamic2Color;

	private void Awake()
	{
		gc = GameController.gameController;
		gr = gc.gameResources;
	}

	public void RealAwake()
	{
		// Each named child must exist, or Find returns null and the chained GetComponent throws.
		healthBarStaticImage = base.transform.Find("HealthBarStatic").GetComponent<Image>();
		healthBarStaticColor = healthBarStaticImage.color;
		healthBarFlash = base.transform.Find("HealthBarFlash").GetComponent<CanvasGroup>();
		healthBarDynamic = base.transform.Find("HealthBarDynamic").gameObject;
		healthBarDynamicImage = base.transform.Find("HealthBarDynamic").GetComponent<Image>();
		dTr = healthBarDynamic.transform;
		healthBarDynamic2 = base.transform.Find("HealthBarDynamic2").gameObject;
		healthBarDynamic2Image = base.transform.Find("HealthBarDynamic2").GetComponent<Image>();
		healthBarDynamic2Color = healthBarDynamic2Image.color;
		dTr2 = healthBarDynamic2.transform;
		healthText = base.transform.Find("HealthBarText").GetComponent<Text>();
		// The agent comes from the NonClickableGUI above this object, so the bar must sit under
		// one.
		agent = GetComponentInParent<NonClickableGUI>().agent;
		face = base.transform.parent.transform.Find("HealthBarFace").gameObject;
		agent.healthBar = this;
		healthBarYellowSprite = gr.gui[3];
		healthBarOrangeSprite = gr.gui[1];
		healthBarRedSprite = gr.gui[2];
		// Per-player sprites are loaded only in four-player mode, which is the only case where
		// SetHealthBarSprite reads them.
		if (gc.fourPlayerMode)
		{
			healthBarYellow_P1Sprite = gr.gui[6];
			healthBarOrange_P1Sprite = gr.gui[4];
			healthBarRed_P1Sprite = gr.gui[5];
			healthBarYellow_P2Sprite = gr.gui[9];
			healthBarOrange_P2Sprite = gr.gui[7];
			healthBarRed_P2Sprite = gr.gui[8];
			healthBarYellow_P3Sprite = gr.gui[12];
			healthBarOrange_P3Sprite = gr.gui[10];
			healthBarRed_P3Sprite = gr.gui[11];
			healthBarYellow_P4Sprite = gr.gui[15];
			healthBarOrange_P4Sprite = gr.gui[13];
			healthBarRed_P4Sprite = gr.gui[14];
		}
		// Needs agent and the sprite fields set above, so it must come after them.
		SetHealthBarSprite();
		healthName = gc.nameDB.GetName("Health", "Interface");
	}

	/// <summary>
	/// Only re-registers with an agent that is already set, without reloading children or sprites.
	/// </summary>
	public void RealAwakeB()
	{
		agent.healthBar = this;
	}

	private void Start()
	{
	}

	/// <summary>
	/// Snaps both bars and the text to the current health before the face is built once loading
	/// completes.
	/// </summary>
	public void RealStart()
	{
		SetHealthBar();
		UpdateHealthText();
		StartCoroutine(WaitToSetupFace());
	}

	public void RealStartB()
	{
		StartCoroutine(WaitToSetupFace());
	}

	/// <summary>
	/// The static back image gets the red sprite, the front bar yellow and the second bar orange;
	/// in four-player mode an isPlayer value outside 1 to 4 leaves all three unchanged.
	/// </summary>
	public void SetHealthBarSprite()
	{
		if (!gc.fourPlayerMode)
		{
			healthBarStaticImage.sprite = healthBarRedSprite;
			healthBarDynamicImage.sprite = healthBarYellowSprite;
			healthBarDynamic2Image.sprite = healthBarOrangeSprite;
		}
		else if (agent.isPlayer == 1)
		{
			healthBarStaticImage.sprite = healthBarRed_P1Sprite;
			healthBarDynamicImage.sprite = healthBarYellow_P1Sprite;
			healthBarDynamic2Image.sprite = healthBarOrange_P1Sprite;
		}
		else if (agent.isPlayer == 2)
		{
			healthBarStaticImage.sprite = healthBarRed_P2Sprite;
			healthBarDynamicImage.sprite = healthBarYellow_P2Sprite;
			healthBarDynamic2Image.sprite = healthBarOrange_P2Sprite;
		}
		else if (agent.isPlayer == 3)
		{
			healthBarStaticImage.sprite = healthBarRed_P3Sprite;
			healthBarDynamicImage.sprite = healthBarYellow_P3Sprite;
			healthBarDynamic2Image.sprite = healthBarOrange_P3Sprite;
		}
		else if (agent.isPlayer == 4)
		{
			healthBarStaticImage.sprite = healthBarRed_P4Sprite;
			healthBarDynamicImage.sprite = healthBarYellow_P4Sprite;
			healthBarDynamic2Image.sprite = healthBarOrange_P4Sprite;
		}
	}

	/// <summary>
	/// Polls once per frame until the game controller reports that loading is complete.
	/// </summary>
	public IEnumerator WaitToSetupFace()
	{
		while (!gc.loadComplete)
		{
			yield return null;
		}
		SetupFace();
	}

	/// <summary>
	/// Skips a frame, then waits until the hitbox has a non-empty hairType, so the hair lookups in
	/// SetupFace have a key to use.
	/// </summary>
	public IEnumerator SetupFaceAfterTick()
	{
		yield return null;
		while (agent.agentHitboxScript.hairType == string.Empty || agent.agentHitboxScript.hairType == null)
		{
			yield return null;
		}
		SetupFace();
	}

	/// <summary>
	/// Sprites are looked up by the hitbox's hair or facial hair type plus "S"; a type with no
	/// matching dictionary entry makes the lookup throw.
	/// </summary>
	public void SetupFace()
	{
		if (agent.usesNewHead)
		{
			face.transform.Find("Head").GetComponent<Image>().color = AgentHitbox.skinClear;
		}
		else
		{
			face.transform.Find("Head").GetComponent<Image>().color = agent.agentHitboxScript.skinColor;
		}
		if (agent.agentName == "Slavemaster")
		{
			face.transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic["SlavemasterMaskSpecialS"];
		}
		else
		{
			face.transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic[agent.agentHitboxScript.hairType + "S"];
		}
		face.transform.Find("Hair").GetComponent<Image>().color = agent.agentHitboxScript.hairColor;
		// Sprite bounds are in world units, so multiplying by 100 gives the UI size, e.g. bounds
		// of 0.32 by 0.2 give a 32 by 20 rect.
		if (agent.agentHitboxScript.hairType != null)
		{
			Vector2 sizeDelta = new Vector2(gr.hairDic[agent.agentHitboxScript.hairType + "S"].bounds.size.x * 100f, gr.hairDic[agent.agentHitboxScript.hairType + "S"].bounds.size.y * 100f);
			face.transform.Find("Hair").GetComponent<RectTransform>().sizeDelta = sizeDelta;
		}
		// Facial hair is hidden when its type is empty or "None"; its color is still applied
		// afterwards either way.
		if (agent.agentHitboxScript.facialHairType == string.Empty || agent.agentHitboxScript.facialHairType == "None")
		{
			face.transform.Find("FacialHair").gameObject.SetActive(value: false);
		}
		else
		{
			face.transform.Find("FacialHair").gameObject.SetActive(value: true);
			face.transform.Find("FacialHair").GetComponent<Image>().sprite = gr.facialHairDic[agent.agentHitboxScript.facialHairType + "S"];
		}
		face.transform.Find("FacialHair").GetComponent<Image>().color = agent.agentHitboxScript.facialHairColor;
		// usesNewHead takes priority over the agent names; any name not listed below gets white
		// default eyes and the default head.
		if (agent.usesNewHead)
		{
			face.transform.Find("Eyes").GetComponent<Image>().color = AgentHitbox.skinClear;
			face.transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic["EyesS"];
			face.transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["Head"];
		}
		else if (agent.agentName == "ShapeShifter")
		{
			face.transform.Find("Eyes").GetComponent<Image>().color = Color.red;
			face.transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic["EyesS"];
			face.transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["Head"];
		}
		else if (agent.agentName == "Zombie")
		{
			face.transform.Find("Eyes").GetComponent<Image>().color = Color.yellow;
			face.transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic["EyesZombieS"];
			face.transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["Head"];
		}
		else if (agent.agentName == "Cannibal")
		{
			face.transform.Find("Eyes").GetComponent<Image>().color = Color.white;
			face.transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic["EyesCannibalS"];
			face.transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["HeadCannibal"];
		}
		else if (agent.agentName == "Custom")
		{
			face.transform.Find("Eyes").GetComponent<Image>().color = agent.agentHitboxScript.eyesColor;
			// With no custom data the Eyes image keeps its previous sprite, and a missing eyes key
			// is swallowed the same way.
			if (agent.customCharacterData != null)
			{
				try
				{
					face.transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic[agent.customCharacterData.eyesType + "S"];
				}
				catch
				{
				}
			}
			face.transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["Head"];
		}
		else
		{
			face.transform.Find("Eyes").GetComponent<Image>().color = Color.white;
			face.transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic["EyesS"];
			face.transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["Head"];
		}
	}

	/// <summary>
	/// Calling again while the second bar waits restarts its 0.8-second delay, so repeated hits
	/// keep it in place until they stop.
	/// </summary>
	public void StartChange()
	{
		healthBarChanging = true;
		healthBar2Changing = false;
		healthBar2ChangeTime = 0.8f;
		UpdateHealthText();
		// Coroutines cannot start on an inactive GameObject, so the flash is skipped while this
		// bar or the GUI is hidden.
		if (base.gameObject.activeSelf && gc.nonClickableGUI.gameObject.activeSelf)
		{
			StartCoroutine(HealthBarFlash());
		}
	}

	/// <summary>
	/// Shows the flash overlay for exactly one frame.
	/// </summary>
	public IEnumerator HealthBarFlash()
	{
		healthBarFlash.alpha = 1f;
		yield return null;
		healthBarFlash.alpha = 0f;
	}

	/// <summary>
	/// The flag is checked before each one-second wait, so clearing it mid-wait still allows one
	/// more flash.
	/// </summary>
	public IEnumerator HealthBarFlashPeriodic()
	{
		while (healthBarFlashingPeriodic)
		{
			yield return new WaitForSeconds(1f);
			StartCoroutine(HealthBarFlash());
		}
	}

	/// <summary>
	/// Health is clamped to the 0 to maximum range and truncated, so health 37.8 of 100 shows
	/// 37/100 after the label, and -5 shows 0/100.
	/// </summary>
	public void UpdateHealthText()
	{
		float num = Mathf.Clamp(agent.health, 0f, agent.healthMax);
		healthText.text = healthName + ": " + (int)num + "/" + agent.healthMax;
	}

	/// <summary>
	/// Snaps both bars with no easing and refreshes myLocalScale so later easing starts from the
	/// snapped width.
	/// </summary>
	public void SetHealthBar()
	{
		float num = agent.health / agent.healthMax;
		dTr.localScale = new Vector3(num, dTr.localScale.y, dTr.localScale.z);
		dTr2.localScale = new Vector3(num, dTr2.localScale.y, dTr2.localScale.z);
		if (agent.GetComponent<StatusEffects>().hasTrait("SuperchargeHealth"))
		{
			dTr.localScale = new Vector3(1f, dTr.localScale.y, dTr.localScale.z);
			dTr2.localScale = new Vector3(1f, dTr2.localScale.y, dTr2.localScale.z);
		}
		myLocalScale = dTr.localScale;
	}

	public void HealthBarChange()
	{
		// Each call covers 20% of the remaining gap, e.g. from 1 toward 0.5 the width goes 0.9,
		// then 0.82, stopping within 0.001 of the target.
		float num = Mathf.Clamp(agent.health / agent.healthMax, 0f, 1f);
		float num2 = Mathf.Lerp(myLocalScale.x, num * 1f, 0.2f);
		dTr.localScale = new Vector3(num2, myLocalScale.y, myLocalScale.z);
		myLocalScale = dTr.localScale;
		if (myLocalScale.x <= num * 1f + 0.001f && myLocalScale.x >= num * 1f - 0.001f)
		{
			healthBarChanging = false;
		}
		if (myLocalScale.x < 0f)
		{
			dTr.localScale = new Vector3(0f, myLocalScale.y, myLocalScale.z);
		}
		if (agent.statusEffects.hasTrait("SuperchargeHealth"))
		{
			dTr.localScale = new Vector3(1f, myLocalScale.y, myLocalScale.z);
		}
		myLocalScale = dTr.localScale;
	}

	public void HealthBar2Change()
	{
		float num = Mathf.Clamp(agent.health / agent.healthMax, 0f, 1f);
		// Moves 10% of the remaining gap per call, half the front bar's pace, e.g. 1 toward 0.5
		// gives 0.95, then 0.905, so the second bar visibly trails the first.
		float num2 = Mathf.Lerp(dTr2.localScale.x, num * 1f, 0.1f);
		dTr2.localScale = new Vector3(num2, dTr2.localScale.y, dTr2.localScale.z);
		if (dTr2.localScale.x <= num * 1f + 0.001f && dTr2.localScale.x >= num * 1f - 0.001f)
		{
			healthBar2Changing = false;
		}
		if (dTr2.localScale.x < 0f)
		{
			dTr2.localScale = new Vector3(0f, dTr2.localScale.y, dTr2.localScale.z);
		}
		if (agent.statusEffects.hasTrait("SuperchargeHealth"))
		{
			dTr2.localScale = new Vector3(1f, dTr2.localScale.y, dTr2.localScale.z);
		}
	}

	/// <summary>
	/// Snaps the second bar straight to the health ratio; UpdateStuff uses it while loading so the
	/// bar does not animate then.
	/// </summary>
	public void HealthBar2Set()
	{
		float num = Mathf.Clamp(agent.health / agent.healthMax, 0f, 1f);
		float x = num;
		dTr2.localScale = new Vector3(x, dTr2.localScale.y, dTr2.localScale.z);
		if (dTr2.localScale.x <= num * 1f + 0.001f && dTr2.localScale.x >= num * 1f - 0.001f)
		{
			healthBar2Changing = false;
		}
		if (dTr2.localScale.x < 0f)
		{
			dTr2.localScale = new Vector3(0f, dTr2.localScale.y, dTr2.localScale.z);
		}
		if (agent.statusEffects.hasTrait("SuperchargeHealth"))
		{
			dTr2.localScale = new Vector3(1f, dTr2.localScale.y, dTr2.localScale.z);
		}
	}

	/// <summary>
	/// Does nothing until game events have started, even if health has already changed.
	/// </summary>
	public void UpdateStuff()
	{
		if (!gc.gameEventsStarted)
		{
			return;
		}
		float num = Mathf.Clamp(agent.health / agent.healthMax, 0f, 1f);
		// Easing runs only while the cached width is more than 0.001 from the clamped health
		// ratio.
		if (myLocalScale.x <= num * 1f + 0.001f && myLocalScale.x >= num * 1f - 0.001f)
		{
		}
		else
		{
			HealthBarChange();
		}
		if (!gc.loadComplete)
		{
			HealthBar2Set();
		}
		if (healthBar2Changing)
		{
			HealthBar2Change();
		}
		else if (healthBar2ChangeTime > 0f)
		{
			// Time.deltaTime shrinks with the time scale, so the factor of 5 keeps the delay near
			// real-time pace at 0.2: a 1/60-second frame gives 0.0033 scaled, times 5 back to
			// 0.0167.
			if (Time.timeScale > 0.2f)
			{
				healthBar2ChangeTime -= Time.deltaTime;
			}
			else
			{
				healthBar2ChangeTime -= Time.deltaTime * 5f;
			}
			if (healthBar2ChangeTime <= 0f)
			{
				healthBar2Changing = true;
			}
		}
	}

	/// <summary>
	/// Acts only at time scale 0.2 or lower, where FixedUpdate runs too rarely; above that
	/// FixedUpdate drives the updates instead, so only one path updates at any time scale.
	/// </summary>
	public void UpdateHealthBar()
	{
		if (Time.timeScale <= 0.2f)
		{
			UpdateStuff();
		}
	}

	private void FixedUpdate()
	{
		if (Time.timeScale > 0.2f)
		{
			UpdateStuff();
		}
	}
}
