/*
 * Handles the look of one playfield object's sprite. It caches its components and keeps highlight
 * state in four slots, indexed by player number minus one. It turns that state into a material, a
 * visible highlight child and a tint. Setters such as SetHighlight and Flash call RefreshRenderer
 * at once. LateUpdateObjectSprite runs the flash timers and refreshes only when a dirty flag is
 * set. The mouse and target hooks create or hide the owning PlayfieldObject's per-player
 * ObjectInfo.
 */
using UnityEngine;

public class ObjectSprite : MonoBehaviour
{
	public GameController gc;

	public Transform tr;

	public GameObject go;

	public Rigidbody2D rb;

	public tk2dSprite spr;

	public tk2dSprite sprH;

	public MeshRenderer meshRenderer;

	public Renderer objectRenderer;

	public BoxCollider2D objectHitbox;

	public ItemHitbox itemHitbox;

	public ObjectMouseBox objectMouseBox;

	public bool hasObjectMouseBox;

	public PlayfieldObject playFieldObject;

	public Agent agent;

	public ObjectReal objectReal;

	public Item item;

	public string[] curShader;

	public string[] curHighlight;

	public string[] bigHighlight;

	public bool[] useWithItem;

	public bool[] useWithItem2;

	public bool[] useWithItemB;

	public string curRenderer = "Off";

	public float flashTime;

	public string flashType = string.Empty;

	public float flashRepeatTimer;

	public bool flashRepeatOn;

	public bool flashingRepeatedly;

	public bool dangerous;

	public bool burnt;

	public bool frozen;

	public bool agentColorDirty;

	public bool spriteRendererDirty;

	public bool mustRefreshColor;

	public bool didSetMaterials;

	public bool awoken;

	public void Awake()
	{
		// The awoken guard lets other code call Awake early without the setup running a second
		// time when Unity calls it.
		if (awoken)
		{
			return;
		}
		awoken = true;
		gc = GameController.gameController;
		tr = transform;
		go = gameObject;
		rb = GetComponent<Rigidbody2D>();
		spr = GetComponent<tk2dSprite>();
		meshRenderer = GetComponent<MeshRenderer>();
		objectRenderer = GetComponent<Renderer>();
		objectHitbox = GetComponent<BoxCollider2D>();
		itemHitbox = GetComponent<ItemHitbox>();
		if (tr.Find("Highlight") != null)
		{
			sprH = tr.Find("Highlight").GetComponent<tk2dSprite>();
		}
		// The owner is searched from this object up through its parents. Only one of agent,
		// objectReal or item is set, according to the owner's type.
		playFieldObject = GetComponentInParent<PlayfieldObject>();
		if (playFieldObject is Agent)
		{
			agent = (Agent)playFieldObject;
		}
		else if (playFieldObject is ObjectReal)
		{
			objectReal = (ObjectReal)playFieldObject;
		}
		else if (playFieldObject is Item)
		{
			item = (Item)playFieldObject;
		}
		RevertAllVars();
	}

	private void Start()
	{
		// An inactive object skips material setup here, so StartLater has to be called later, as
		// RecycleStart does.
		if (go.activeInHierarchy)
		{
			StartLater();
		}
	}

	public void StartLater()
	{
		if (objectRenderer != null && gc.spawnerMain != null)
		{
			if (objectReal != null && gc.spawnerMain.objectRealsMaterial != null)
			{
				objectRenderer.sharedMaterial = gc.spawnerMain.objectRealsMaterial;
			}
			else if (item != null && gc.spawnerMain.itemsMaterial != null)
			{
				objectRenderer.sharedMaterial = gc.spawnerMain.itemsMaterial;
			}
		}
		didSetMaterials = true;
		RefreshRenderer();
	}

	public void RevertAllVars()
	{
		curShader = new string[4] { "Off", "Off", "Off", "Off" };
		curHighlight = new string[4] { "Off", "Off", "Off", "Off" };
		bigHighlight = new string[4] { "BigHighlightOff", "BigHighlightOff", "BigHighlightOff", "BigHighlightOff" };
		useWithItem = new bool[4];
		useWithItem2 = new bool[4];
		useWithItemB = new bool[4];
		curRenderer = "Off";
		flashTime = 0f;
		flashType = string.Empty;
		flashRepeatTimer = 0f;
		flashRepeatOn = false;
		flashingRepeatedly = false;
		dangerous = false;
		burnt = false;
		frozen = false;
		agentColorDirty = false;
		spriteRendererDirty = false;
		mustRefreshColor = false;
		if (sprH != null)
		{
			sprH.gameObject.SetActive(false);
		}
	}

	public void RecycleAwake()
	{
		RevertAllVars();
		if (spr != null)
		{
			spr.color = Color.white;
		}
	}

	public void RecycleStart()
	{
		StartLater();
	}

	public void SetHighlight(string highlightType)
	{
		SetHighlight(highlightType, null);
	}

	public void SetHighlight(string highlightType, Agent myAgent)
	{
		// With an agent, only the slot for its player number changes; isPlayer 2, for example,
		// changes index 1. With no agent, all four slots change. "Target", "BigHighlight" and
		// "BigHighlightOff" change only the big highlight, with Target also setting useWithItem2.
		// Any other string becomes the slot's highlight name.
		for (int i = 0; i < 4; i++)
		{
			if (myAgent != null && myAgent.isPlayer != i + 1)
			{
				continue;
			}
			switch (highlightType)
			{
			case "Target":
				useWithItem2[i] = true;
				bigHighlight[i] = "BigHighlight";
				break;
			case "BigHighlight":
				bigHighlight[i] = "BigHighlight";
				break;
			case "BigHighlightOff":
				bigHighlight[i] = "BigHighlightOff";
				break;
			default:
				curHighlight[i] = highlightType;
				break;
			}
		}
		RefreshRenderer();
	}

	public void SetRenderer(string rendererType)
	{
		// curRenderer is recorded before the null checks, so RefreshRenderer will not request the
		// same renderer again even when no material could be set.
		curRenderer = rendererType;
		if (objectRenderer == null || gc.spawnerMain == null)
		{
			return;
		}
		Material newMaterial = null;
		if (item != null)
		{
			newMaterial = (rendererType == "Off") ? gc.spawnerMain.itemOff : gc.spawnerMain.itemLightUp;
		}
		else if (objectReal != null)
		{
			newMaterial = (rendererType == "Off") ? gc.spawnerMain.objectOff : gc.spawnerMain.objectLightUp;
		}
		if (newMaterial != null)
		{
			objectRenderer.sharedMaterial = newMaterial;
		}
	}

	public void RefreshRenderer()
	{
		bool lit = false;
		for (int i = 0; i < 4; i++)
		{
			string newShader = curHighlight[i];
			// Per slot, an explicit highlight wins, then UseWithItemB, then UseWithItem. For
			// example, curHighlight "Off" with useWithItemB set gives "UseWithItemB". A slot
			// lights the object if its shader is not "Off" or its big highlight is on.
			if (newShader == "Off")
			{
				if (useWithItemB[i])
				{
					newShader = "UseWithItemB";
				}
				else if (useWithItem[i])
				{
					newShader = "UseWithItem";
				}
			}
			curShader[i] = newShader;
			if (newShader != "Off" || bigHighlight[i] != "BigHighlightOff")
			{
				lit = true;
			}
		}
		if (lit && curRenderer != "LightUp")
		{
			SetRenderer("LightUp");
		}
		else if (!lit && curRenderer != "Off")
		{
			SetRenderer("Off");
		}
		if (sprH != null)
		{
			sprH.gameObject.SetActive(lit);
		}
		if (spr != null)
		{
			spr.color = DetermineColor();
		}
		mustRefreshColor = false;
		agentColorDirty = false;
		spriteRendererDirty = false;
	}

	public Color DetermineColor()
	{
		// The color is chosen in priority order: hit flash, then the on phase of repeated
		// flashing, then frozen, then burnt, then plain white.
		if (flashTime > 0f)
		{
			if (flashType == "GhostBlaster")
			{
				return Color.cyan;
			}
			return Color.red;
		}
		if ((flashingRepeatedly || dangerous) && flashRepeatOn)
		{
			return Color.red;
		}
		if (frozen)
		{
			return new Color(0.5f, 0.8f, 1f);
		}
		if (burnt)
		{
			return new Color(0.25f, 0.25f, 0.25f);
		}
		return Color.white;
	}

	public void Flash()
	{
		Flash(string.Empty);
	}

	public void Flash(string myFlashType)
	{
		flashType = myFlashType;
		flashTime = 0.1f;
		RefreshRenderer();
	}

	public void LateUpdateObjectSprite()
	{
		if (flashTime > 0f)
		{
			flashTime -= Time.deltaTime;
			if (flashTime <= 0f)
			{
				flashTime = 0f;
				mustRefreshColor = true;
			}
		}
		// The on phase toggles every 0.1 seconds, so a dangerous or repeatedly flashing sprite
		// turns red five times a second. When both flags clear, a leftover on phase is switched
		// off so the sprite does not stay red.
		if (flashingRepeatedly || dangerous)
		{
			flashRepeatTimer -= Time.deltaTime;
			if (flashRepeatTimer <= 0f)
			{
				flashRepeatTimer = 0.1f;
				flashRepeatOn = !flashRepeatOn;
				mustRefreshColor = true;
			}
		}
		else if (flashRepeatOn)
		{
			flashRepeatOn = false;
			mustRefreshColor = true;
		}
		if (mustRefreshColor || agentColorDirty || spriteRendererDirty)
		{
			RefreshRenderer();
		}
	}

	public void MouseOrTargetOver(Agent myAgent)
	{
		// An isPlayer of 0 is rejected, so the index below is never -1. An info object is spawned
		// only when that player's slot is empty.
		if (myAgent == null || myAgent.isPlayer == 0 || playFieldObject == null || !playFieldObject.mouseable)
		{
			return;
		}
		if (playFieldObject.objectInfo[myAgent.isPlayer - 1] == null)
		{
			gc.spawnerMain.SpawnObjectInfo(playFieldObject, myAgent);
		}
	}

	public void MouseOrTargetExit(Agent myAgent)
	{
		if (myAgent == null || myAgent.isPlayer == 0 || playFieldObject == null)
		{
			return;
		}
		ObjectInfo objectInfo = playFieldObject.objectInfo[myAgent.isPlayer - 1];
		if (objectInfo != null)
		{
			objectInfo.isActive = false;
		}
	}

	public void OnMouseDown()
	{
		Agent playerAgent = gc.playerAgent;
		if (playerAgent != null && playerAgent.mainGUI.showingTarget && playFieldObject != null)
		{
			playerAgent.target.playfieldObject = playFieldObject;
		}
	}
}
