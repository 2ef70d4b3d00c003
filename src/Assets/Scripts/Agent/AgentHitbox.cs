/*
 * Builds and draws an agent's look from layered tk2d sprites and Animators. SetupFeatures picks
 * skin, hair, hair colour and facial hair from the GameController's random lists.
 * GetColorFromString turns a colour name into a Color32 stored per body part, and each change
 * calls MustRefresh. UpdateAnim reapplies colours and replays head and arm animations when facing
 * changes or a refresh is pending, and plays legs on every call. The class also handles whole-body
 * animation, water depth masking and knocking items aside on contact.
 */
using System.Collections.Generic;
using UnityEngine;

public class AgentHitbox : MonoBehaviour
{
	public static Color32 white = new Color32(255, 255, 255, 255);
	/// <summary>
	/// White with zero alpha; SetColors uses it to hide the head and eyes.
	/// </summary>
	public static Color32 skinClear = new Color32(255, 255, 255, 0);

	public GameController gc;
	public Agent agent;
	public Transform tr;
	public GameObject go;

	public Animator headAnim;
	public Animator armsAnim;
	public Animator legsAnim;
	public Animator wholeBodyAnim;
	public GameObject wholeBodyGo;
	public string wholeBodyAnimType = string.Empty;
	/// <summary>
	/// Non-zero after PlayWholeBodyAnim, in which case UpdateAnim skips the separate head, arm and
	/// leg animations.
	/// </summary>
	public int wholeBodyMode;

	public tk2dSprite head;
	public tk2dSprite hair;
	public tk2dSprite eyes;
	public tk2dSprite body;
	public tk2dSprite arm1;
	public tk2dSprite arm2;
	public tk2dSprite leg1;
	public tk2dSprite leg2;
	public tk2dSprite facialHair;
	public tk2dSprite facialHairWB;
	public GameObject eyesWBGO;
	public tk2dSprite heldItem;
	public tk2dSprite heldItem2;
	public tk2dSprite heldItemWB;
	public MeshRenderer heldItemRenderer;
	public MeshRenderer heldItem2Renderer;
	public MeshRenderer heldItemWBRenderer;
	public Transform heldItemTR;
	public Transform heldItem2TR;
	public GameObject shadow;
	public GameObject shadowGO;
	public Transform shadowTr;

	public Color32 skinColor = white;
	public Color32 hairColor = white;
	public Color32 facialHairColor = white;
	public Color32 bodyColor = white;
	public Color32 legsColor = white;
	public Color32 eyesColor = white;
	public string skinColorName = string.Empty;
	public string hairColorName = string.Empty;
	public string facialHairColorName = string.Empty;
	public string bodyColorName = string.Empty;
	public string legsColorName = string.Empty;
	public string eyesColorName = string.Empty;
	public string hairType = string.Empty;
	public string facialHairType = string.Empty;
	public string headPieceType = string.Empty;
	public string bodyType = string.Empty;
	public bool canHaveFacialHair;
	public bool cantShowHairUnderHeadPiece;
	public bool shirtless;
	public bool pantsless;

	/// <summary>
	/// These flags drive Start2 and UpdateAnim. hasSetup makes feature picking happen only once.
	/// mustRefresh, together with an empty prevDir, forces the next redraw.
	/// </summary>
	public bool didSetup;
	public bool hasSetup;
	public bool mustRefresh;
	public string prevDir = string.Empty;
	public bool dontHitItems;
	/// <summary>
	/// Items already knocked by HitAgent; each is hit at most once until RevertAllVars clears the
	/// list.
	/// </summary>
	public List<GameObject> objectList = new List<GameObject>();

	/// <summary>
	/// Fills cached references only where the inspector left them null. Order matters: shadowGO is
	/// taken from shadow before shadowTr is read from shadowGO.
	/// </summary>
	private void Awake()
	{
		gc = GameController.gameController;
		tr = base.transform;
		go = base.gameObject;
		agent = base.GetComponentInParent<Agent>();
		if (shadowGO == null && shadow != null)
		{
			shadowGO = shadow;
		}
		if (shadowTr == null && shadowGO != null)
		{
			shadowTr = shadowGO.transform;
		}
		if (heldItemRenderer == null && heldItem != null)
		{
			heldItemRenderer = heldItem.GetComponent<MeshRenderer>();
		}
		if (heldItem2Renderer == null && heldItem2 != null)
		{
			heldItem2Renderer = heldItem2.GetComponent<MeshRenderer>();
		}
		if (heldItemWBRenderer == null && heldItemWB != null)
		{
			heldItemWBRenderer = heldItemWB.GetComponent<MeshRenderer>();
		}
		if (heldItemTR == null && heldItem != null)
		{
			heldItemTR = heldItem.transform;
		}
		if (heldItem2TR == null && heldItem2 != null)
		{
			heldItem2TR = heldItem2.transform;
		}
	}

	/// <summary>
	/// Resets setup, animation and contact state; colours and hair choices are kept.
	/// </summary>
	public void RevertAllVars()
	{
		didSetup = false;
		hasSetup = false;
		mustRefresh = false;
		prevDir = string.Empty;
		wholeBodyMode = 0;
		wholeBodyAnimType = string.Empty;
		shirtless = false;
		pantsless = false;
		dontHitItems = false;
		objectList.Clear();
	}

	/// <summary>
	/// Runs SetupFeatures only if features were never chosen, but always flags a redraw.
	/// </summary>
	public void Start2()
	{
		didSetup = true;
		if (!hasSetup)
		{
			SetupFeatures();
		}
		MustRefresh();
	}

	/// <summary>
	/// Re-runs Start2 and then calls UpdateAnim, so the redraw happens immediately.
	/// </summary>
	public void StartSetup2()
	{
		didSetup = false;
		Start2();
		UpdateAnim();
	}

	/// <summary>
	/// Order matters: chooseHairType sets canHaveFacialHair, which chooseFacialHairType reads, and
	/// SetupBodyStrings runs last.
	/// </summary>
	public void SetupFeatures()
	{
		string agentName = agent.agentName;
		chooseSkinColor(agentName);
		chooseHairType(agentName);
		chooseHairColor(agentName, false);
		chooseFacialHairType(agentName);
		SetupBodyStrings();
		hasSetup = true;
		MustRefresh();
	}

	public void SetupBodyStrings()
	{
		// Custom characters take bodyType from their data; any other agent, or a Custom agent
		// without data, uses agentName.
		if (agent.agentName == "Custom" && agent.customCharacterData != null)
		{
			bodyType = agent.customCharacterData.bodyType;
		}
		else
		{
			bodyType = agent.agentName;
		}
		SetUsesNewHead();
		SetCantShowHairUnderHeadPiece();
	}

	/// <summary>
	/// Linear search of the static list table by element name; a missing list counts as not listed.
	/// </summary>
	private bool InHairList(string listName, string myHairType)
	{
		if (!gc.rnd.randomListTableStatic.ContainsKey(listName))
		{
			return false;
		}
		foreach (RandomElement randomElement in gc.rnd.randomListTableStatic[listName].elementList)
		{
			if (randomElement.rName == myHairType)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Prefers the per-agent list and falls back otherwise. For example, a Vampire uses
	/// Vampire_HairType if that list exists, and MaleStyles if not. This checks randomListTable,
	/// while InHairList reads randomListTableStatic.
	/// </summary>
	private string SelectFromList(string listName, string fallbackListName, string category)
	{
		if (gc.rnd.randomListTable.ContainsKey(listName))
		{
			return gc.rnd.RandomSelect(listName, category);
		}
		return gc.rnd.RandomSelect(fallbackListName, category);
	}

	public void chooseSkinColor(string agentName)
	{
		// Vampire, Zombie and ShapeShifter draw from their own skin lists; every other name uses
		// SkinColor.
		string listName = "SkinColor";
		if (agentName == "Vampire")
		{
			listName = "VampireSkinColor";
		}
		else if (agentName == "Zombie")
		{
			listName = "ZombieSkinColor";
		}
		else if (agentName == "ShapeShifter")
		{
			listName = "ShapeShifterSkinColor";
		}
		GetColorFromString(gc.rnd.RandomSelect(listName, "SkinColors"), "Skin");
	}

	public void chooseHairType(string agentName)
	{
		hairType = SelectFromList(agentName + "_HairType", "MaleStyles", "HairTypes");
		// The chosen hair decides facial hair eligibility and head mode, so both are updated after
		// each pick.
		canHaveFacialHair = InHairList("CanHaveFacialHairStyles", hairType);
		SetUsesNewHead();
		SetCantShowHairUnderHeadPiece();
	}

	public void chooseHairColor(string agentName, bool wildColors)
	{
		string colorName;
		if (wildColors)
		{
			colorName = gc.rnd.RandomSelect("WildColors", "HairColors");
		}
		else
		{
			colorName = SelectFromList(agentName + "_HairColor", "NormalColors", "HairColors");
		}
		// Hair and facial hair always get the same colour name.
		GetColorFromString(colorName, "Hair");
		GetColorFromString(colorName, "FacialHair");
	}

	public void chooseFacialHairType(string agentName)
	{
		if (canHaveFacialHair)
		{
			facialHairType = gc.rnd.RandomSelect("FacialHairStyles", "HairTypes");
		}
		else
		{
			facialHairType = "None";
		}
		// None is the marker for no facial hair; both facial hair sprites are hidden for None or
		// an empty type.
		bool hasFacialHair = facialHairType != string.Empty && facialHairType != "None";
		if (facialHair != null)
		{
			facialHair.gameObject.SetActive(hasFacialHair);
		}
		if (facialHairWB != null)
		{
			facialHairWB.gameObject.SetActive(hasFacialHair);
		}
	}

	public void SetUsesNewHead()
	{
		// True for hair types in NotHairStyles, except Hoodie, AssassinMask and SlavemasterMask,
		// which are excluded.
		agent.usesNewHead = InHairList("NotHairStyles", hairType) && hairType != "Hoodie" && hairType != "AssassinMask" && hairType != "SlavemasterMask";
	}

	public void SetCantShowHairUnderHeadPiece()
	{
		cantShowHairUnderHeadPiece = InHairList("CantShowUnderHeadPiece", hairType);
	}

	public void SetShirtless(bool isShirtless)
	{
		shirtless = isShirtless;
		MustRefresh();
	}

	public void SetPantsless(bool isPantsless)
	{
		pantsless = isPantsless;
		MustRefresh();
	}

	public Color32 GetColorFromString(string colorName, string bodyPart)
	{
		// Unrecognised colour names fall through to white.
		Color32 color = white;
		switch (colorName)
		{
		case "WhiteSkin":
			color = new Color32(250, 205, 170, 255);
			break;
		case "PinkSkin":
			color = new Color32(245, 185, 165, 255);
			break;
		case "PaleSkin":
			color = new Color32(255, 225, 200, 255);
			break;
		case "SuperPaleSkin":
			color = new Color32(240, 240, 235, 255);
			break;
		case "MixedSkin":
			color = new Color32(215, 160, 115, 255);
			break;
		case "GoldSkin":
			color = new Color32(230, 185, 120, 255);
			break;
		case "LightBlackSkin":
			color = new Color32(160, 105, 70, 255);
			break;
		case "BlackSkin":
			color = new Color32(110, 70, 45, 255);
			break;
		case "GorillaSkin":
			color = new Color32(70, 60, 55, 255);
			break;
		case "WerewolfSkin":
			color = new Color32(120, 95, 75, 255);
			break;
		case "ZombieSkin1":
			color = new Color32(150, 190, 130, 255);
			break;
		case "ZombieSkin2":
			color = new Color32(120, 165, 120, 255);
			break;
		case "White":
			color = new Color32(255, 255, 255, 255);
			break;
		case "Black":
			color = new Color32(40, 35, 35, 255);
			break;
		case "Grey":
			color = new Color32(150, 150, 150, 255);
			break;
		case "Brown":
			color = new Color32(110, 70, 40, 255);
			break;
		case "Blonde":
			color = new Color32(240, 215, 120, 255);
			break;
		case "Orange":
			color = new Color32(225, 120, 40, 255);
			break;
		case "Red":
			color = new Color32(220, 40, 40, 255);
			break;
		case "Green":
			color = new Color32(60, 180, 70, 255);
			break;
		case "Blue":
			color = new Color32(50, 90, 220, 255);
			break;
		case "Purple":
			color = new Color32(140, 60, 200, 255);
			break;
		case "Pink":
			color = new Color32(240, 120, 190, 255);
			break;
		case "Yellow":
			color = new Color32(245, 230, 50, 255);
			break;
		}
		// The name and colour are stored only for a known body part. An unknown part stores
		// nothing, but the colour is still returned and a redraw is flagged.
		switch (bodyPart)
		{
		case "Skin":
			skinColorName = colorName;
			skinColor = color;
			break;
		case "Hair":
			hairColorName = colorName;
			hairColor = color;
			break;
		case "FacialHair":
			facialHairColorName = colorName;
			facialHairColor = color;
			break;
		case "Body":
			bodyColorName = colorName;
			bodyColor = color;
			break;
		case "Legs":
			legsColorName = colorName;
			legsColor = color;
			break;
		case "Eyes":
			eyesColorName = colorName;
			eyesColor = color;
			break;
		}
		MustRefresh();
		return color;
	}

	public void MustRefresh()
	{
		mustRefresh = true;
		// Emptying prevDir guarantees that UpdateAnim sees a direction change on its next call.
		prevDir = string.Empty;
	}

	/// <summary>
	/// Maps the agent's z rotation, which Unity reports from 0 to 360, to four facings. 45 up to
	/// 135 is N, 135 up to 225 is W, 225 up to 315 is S, and anything else is E. For example, 90
	/// gives N, while 315 and 10 both give E.
	/// </summary>
	public string GetDir()
	{
		float angle = agent.tr.eulerAngles.z;
		if (angle >= 45f && angle < 135f)
		{
			return "N";
		}
		if (angle >= 135f && angle < 225f)
		{
			return "W";
		}
		if (angle >= 225f && angle < 315f)
		{
			return "S";
		}
		return "E";
	}

	public void UpdateAnim()
	{
		string dir = GetDir();
		// Colours and the head and arm animations are reapplied only on a facing change or a
		// pending refresh. Legs are played on every call, so switching between walking and
		// standing takes effect at once.
		if (dir != prevDir || mustRefresh)
		{
			prevDir = dir;
			mustRefresh = false;
			SetColors();
			if (wholeBodyMode == 0)
			{
				if (headAnim != null && headAnim.enabled)
				{
					headAnim.Play("Head" + dir);
				}
				if (armsAnim != null && armsAnim.enabled)
				{
					armsAnim.Play("Arms" + dir);
				}
			}
		}
		// In whole-body mode the part animators are left alone.
		if (wholeBodyMode == 0 && legsAnim != null && legsAnim.enabled)
		{
			if (agent.walking)
			{
				legsAnim.Play("LegsWalk" + dir);
			}
			else
			{
				legsAnim.Play("Legs" + dir);
			}
		}
	}

	public void SetColors()
	{
		// Shirtless or pantsless parts show skin colour instead of clothing colour.
		Color32 myBodyColor = shirtless ? skinColor : bodyColor;
		Color32 myLegsColor = pantsless ? skinColor : legsColor;
		if (head != null)
		{
			// With the new head, the head and eyes go transparent and the hair is drawn plain
			// white.
			head.color = agent.usesNewHead ? skinClear : skinColor;
		}
		if (hair != null)
		{
			hair.color = agent.usesNewHead ? white : hairColor;
		}
		if (eyes != null)
		{
			eyes.color = agent.usesNewHead ? skinClear : eyesColor;
		}
		if (body != null)
		{
			body.color = myBodyColor;
		}
		if (arm1 != null)
		{
			arm1.color = skinColor;
		}
		if (arm2 != null)
		{
			arm2.color = skinColor;
		}
		if (leg1 != null)
		{
			leg1.color = myLegsColor;
		}
		if (leg2 != null)
		{
			leg2.color = myLegsColor;
		}
		if (facialHair != null)
		{
			facialHair.color = facialHairColor;
		}
		if (facialHairWB != null)
		{
			facialHairWB.color = facialHairColor;
		}
	}

	public void SetWBSprites()
	{
		if (facialHairWB != null)
		{
			facialHairWB.gameObject.SetActive(facialHairType != string.Empty && facialHairType != "None");
		}
		if (eyesWBGO != null)
		{
			// Whole-body eyes show only when the agent does not use the new head.
			eyesWBGO.SetActive(!agent.usesNewHead);
		}
		MustRefresh();
	}

	/// <summary>
	/// Switches to whole-body mode; in this class, only RevertAllVars sets wholeBodyMode back to 0.
	/// </summary>
	public void PlayWholeBodyAnim(string animType)
	{
		wholeBodyMode = 1;
		wholeBodyAnimType = animType;
		SetWBSprites();
		if (wholeBodyGo != null)
		{
			wholeBodyGo.SetActive(true);
		}
		if (wholeBodyAnim != null)
		{
			wholeBodyAnim.enabled = true;
			wholeBodyAnim.Play("WholeBody" + animType);
		}
	}

	public void EnterWater()
	{
		EnterWater(true);
	}

	public void EnterWater(bool playSound)
	{
		agent.depthMask.SetActive(true);
		if (shadowGO != null)
		{
			shadowGO.SetActive(false);
		}
		// The sound plays only after loading, and only when justPlayedJumpIntoWater is 0. Setting
		// it to 2 blocks repeats until it is back to 0, which ExitWater(true) does.
		if (playSound && gc.loadComplete && agent.justPlayedJumpIntoWater == 0)
		{
			gc.audioHandler.Play(agent, "JumpIntoWater");
			agent.justPlayedJumpIntoWater = 2;
		}
		MustRefresh();
	}

	public void ExitWater()
	{
		ExitWater(true);
	}

	public void ExitWater(bool resetJump)
	{
		agent.depthMask.SetActive(false);
		if (shadowGO != null)
		{
			shadowGO.SetActive(true);
		}
		// ExitWater(false) leaves justPlayedJumpIntoWater unchanged, so the splash sound stays
		// blocked if it was set.
		if (resetJump)
		{
			agent.justPlayedJumpIntoWater = 0;
		}
		MustRefresh();
	}

	/// <summary>
	/// Knocks an item aside when the agent touches it while moving faster than 4 units per second.
	/// dontHitItems turns this off, and objectList stops any item being knocked twice. Only objects
	/// tagged Item that carry an Item with movement are hit.
	/// </summary>
	public void HitAgent(GameObject hitObject, bool stay)
	{
		if (dontHitItems || objectList.Contains(hitObject) || agent.rb.velocity.magnitude <= 4f)
		{
			return;
		}
		if (hitObject.CompareTag("Item"))
		{
			Item item = hitObject.GetComponent<Item>();
			if (item != null && item.movement != null)
			{
				objectList.Add(hitObject);
				item.movement.KnockBackItem(agent.go, agent.rb.velocity.magnitude, agent);
			}
		}
	}

	/// <summary>
	/// Public entry point that passes a touching collider's GameObject to HitAgent.
	/// </summary>
	public void TriggerStay(Collider2D other)
	{
		HitAgent(other.gameObject, true);
	}
}
