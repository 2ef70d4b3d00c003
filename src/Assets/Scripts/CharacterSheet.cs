/*
 * Builds and refreshes a scrolling text panel that lists one agent's stats, status effects,
 * abilities and traits, next to a copy of a stats screen. Awake caches the child UI parts and
 * records their default sizes and positions. RealStart binds the agent from the parent MainGUI,
 * replaces the stats screen copy, and then applies either a fixed compact layout for four-player
 * mode or the recorded defaults. RealStartB only rebinds the agent and resets the scrollbar, so it
 * needs a prior RealStart to have created statsScreen. Update rebuilds the text every 30th frame
 * while the canvas is enabled, and mouse-wheel input goes through OnScroll to DoScroll, which
 * clamps the text's position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Rewired;
using Pathfinding;

public partial class CharacterSheet : MonoBehaviour, IScrollHandler
{
	GameController gc;
	Agent agent;

	Text charText;

	StatusEffects statusEffects;

	public StatsScreen statsScreen;
	public GameObject statsScreenGO;

	public Scrollbar scrollBar;
	public ScrollRect scrollRect;
	public RectTransform rectTransform;

	Image backgroundImage;
	Image panelEdges;

	RectTransform TransRef;
	ScrollRect ScrollRef;
	RectTransform ContentRef;
	/// <summary>
	/// Lowest anchored y the text content may reach: 395 in the default layout and 185 in the
	/// four-player layout.
	/// </summary>
	float MinScroll = 395;
	/// <summary>
	/// Recomputed on every DoScroll call from the current content height, so it follows the text as
	/// it grows or shrinks.
	/// </summary>
	float MaxScroll;

	float ScrollSpeed;

	GameObject instructionText;
	Text instructionText1;
	Image instructionTextImage1;
	
	public Canvas canvas;

	GameObject myStatsScreen;

	/// <summary>
	/// Default layout values captured in Awake, before any layout change, so that RealStart can
	/// restore them after a four-player layout was applied.
	/// </summary>
	Vector2 backgroundImageSize;
	Vector2 panelEdgesSize;
	Vector2 rectTransformSize;
	Vector3 rectTransformPosition;
	Vector3 textPosition;
	Vector3 transRefPosition;
	Vector2 transRefSize;
	Vector3 backgroundImagePosition;
	Vector3 panelEdgesPosition;
	Vector3 instructionTextPosition;

	void Awake()
	{
		canvas = GetComponent<Canvas>();
		// Each Find relies on an exact child name; if a child is missing, Find returns null and
		// the GetComponent call that follows throws.
		rectTransform = gameObject.transform.Find("ScrollView").GetComponent<RectTransform>();
		charText = gameObject.transform.Find("ScrollView").transform.Find("Text").GetComponent<Text>();

		scrollBar = transform.Find("Scrollbar").GetComponent<Scrollbar>();
		scrollRect = transform.Find("ScrollView").GetComponent<ScrollRect>();

		backgroundImage = transform.Find("Image").GetComponent<Image>();
		panelEdges = transform.Find("PanelEdges").GetComponent<Image>();

		TransRef = scrollBar.GetComponent<RectTransform>();
		ContentRef = charText.GetComponent<RectTransform>();

		instructionText = transform.Find("InstructionText").gameObject;
		instructionText1 = transform.Find("InstructionText").transform.Find("InstructionText1").GetComponent<Text>();
		instructionTextImage1 = transform.Find("InstructionText").transform.Find("InstructionTextImage1").GetComponent<Image>();


		backgroundImageSize = backgroundImage.GetComponent<RectTransform>().sizeDelta;
		panelEdgesSize = panelEdges.GetComponent<RectTransform>().sizeDelta;
		rectTransformSize = rectTransform.sizeDelta;
		rectTransformPosition = rectTransform.transform.localPosition;
		textPosition = rectTransform.transform.Find("Text").GetComponent<RectTransform>().transform.localPosition;
		MinScroll = 395;
		transRefPosition = TransRef.transform.localPosition;
		transRefSize = TransRef.sizeDelta;
		backgroundImagePosition = backgroundImage.rectTransform.transform.localPosition;
		panelEdgesPosition = panelEdges.rectTransform.transform.localPosition;
		instructionTextPosition = instructionText.transform.localPosition;
	}
	
	void Start()
	{
		gc = GameController.gameController;
	}

	public void RealStart()
	{
		gc = GameController.gameController;

		agent = transform.GetComponentInParent<MainGUI>().agent;
		statusEffects = agent.GetComponent<StatusEffects>();

		// Destroys the copy from an earlier RealStart so repeated calls keep only one stats screen
		// under this sheet.
		if(myStatsScreen != null)
		{
			Destroy(myStatsScreen);
		}

		myStatsScreen = Instantiate(statsScreenGO, transform.position, transform.rotation, transform) as GameObject;
		// The copy is parented under this transform and loses its own Canvas and GraphicRaycaster,
		// so it is drawn as part of this object's canvas.
		Destroy(myStatsScreen.GetComponent<GraphicRaycaster>());
		Destroy(myStatsScreen.GetComponent<Canvas>());

		statsScreen = myStatsScreen.GetComponent<StatsScreen>();
		statsScreen.agent = agent;
		statsScreen.transform.localScale = Vector3.one;
		// Places the stats screen 407 units to the right of this sheet's origin, at unit scale.
		statsScreen.transform.localPosition = new Vector3(407,0,0);

		// Any controller type other than "Keyboard" shows the instruction line with the left
		// analog button sprite.
		if(agent.controllerTypeSpecific != "Keyboard")
		{
			instructionText.SetActive(true);
			instructionText1.gameObject.SetActive(true);
			instructionTextImage1.gameObject.SetActive(true);
			instructionText1.text = gc.nameDB.GetName("CharacterSheetInstr", "Interface");
			instructionTextImage1.sprite = gc.playerControl.buttonAnalogL;
		}
		else
		{
			instructionText.SetActive(false);
			instructionText1.gameObject.SetActive(false);
			instructionTextImage1.gameObject.SetActive(false);
		}

		// Each wheel unit moves the content by 100: a delta of +1 lowers anchored y by 100, and -1
		// raises it by 100.
		ScrollSpeed = 100;

		// Four-player mode shrinks the panel, text area and scrollbar to fixed sizes; in arcade
		// mode it also hides the stats screen.
		if(gc.fourPlayerMode)
		{
			if(gc.arcadeMode)
			{
				statsScreen.gameObject.SetActive(false);
			}

			backgroundImage.GetComponent<RectTransform>().sizeDelta = new Vector2(405, 432);
			panelEdges.GetComponent<RectTransform>().sizeDelta = new Vector2(405, 432);
			rectTransform.sizeDelta = new Vector2(365, 370);
			rectTransform.transform.localPosition = new Vector2(0, 255);
			rectTransform.transform.Find("Text").GetComponent<RectTransform>().transform.localPosition = new Vector2(0, 185);
			MinScroll = 185;
			TransRef.transform.localPosition = new Vector2(TransRef.transform.localPosition.x, 244);
			TransRef.sizeDelta = new Vector2(TransRef.sizeDelta.x, 430);
			RectTransform backgroundScroll = TransRef.transform.Find("Background").GetComponent<RectTransform>();
			RectTransform panelEdgesScroll = TransRef.transform.Find("PanelEdges").GetComponent<RectTransform>();
			backgroundScroll.transform.localPosition = Vector2.zero;
			backgroundScroll.sizeDelta = new Vector2(40, 430);
			panelEdgesScroll.transform.localPosition = Vector2.zero;
			panelEdgesScroll.sizeDelta = new Vector2(40, 430);
			backgroundImage.rectTransform.transform.localPosition = new Vector2(20, 246);
			panelEdges.rectTransform.transform.localPosition = new Vector2(20, 246);
			instructionText.transform.localPosition = new Vector2(681.5f, -72);
		}
		else
		{
			// Restores the values recorded in Awake.
			backgroundImage.GetComponent<RectTransform>().sizeDelta = backgroundImageSize;
			panelEdges.GetComponent<RectTransform>().sizeDelta = panelEdgesSize;
			rectTransform.sizeDelta = rectTransformSize;
			rectTransform.transform.localPosition = rectTransformPosition;
			rectTransform.transform.Find("Text").GetComponent<RectTransform>().transform.localPosition = textPosition;
			MinScroll = 395;
			TransRef.transform.localPosition = transRefPosition;
			TransRef.sizeDelta = transRefSize;
			backgroundImage.rectTransform.transform.localPosition = (Vector2)backgroundImagePosition;
			panelEdges.rectTransform.transform.localPosition = (Vector2)panelEdgesPosition;
			instructionText.transform.localPosition = instructionTextPosition;
		}
	}

	/// <summary>
	/// Does not rebuild the layout or the stats screen; it reuses the statsScreen that RealStart
	/// created.
	/// </summary>
	public void RealStartB()
	{
		agent = transform.GetComponentInParent<MainGUI>().agent;
		statusEffects = agent.GetComponent<StatusEffects>();
		statsScreen.agent = agent;

		ResetScrollBar();
	}

	/// <summary>
	/// Rebuilds the whole text from scratch on each call; it does nothing until the game's events
	/// have started.
	/// </summary>
	public void UpdateStats()
	{
		if(!gc.gameEventsStarted)
		{
			return;
		}

		// Skill points are shown as the current count over the threshold for the next level, for
		// example "40/100".
		int currLevel = gc.sessionData.skillLevel[agent.isPlayer];
		int usedSkillPoints = gc.sessionData.skillPoints[agent.isPlayer];
		int nextLevel = agent.skillPoints.findLevelThreshold(currLevel);  
		string realName = agent.agentRealName;
		// While possessing, the shape-shifter name is shown instead of the agent's own name.
		if(agent.possessing)
		{
			realName = gc.nameDB.GetName("ShapeShifter", "Agent");
		}
		charText.text = string.Empty;
		charText.text += "<color=yellow>- " + gc.nameDB.GetName("Stats", "Interface") + " - </color>\n" +
						realName + "\n" +
						gc.nameDB.GetName("Level", "Interface") + " " + currLevel + "\n" + 
						gc.nameDB.GetName("SkillPoints", "Interface") + ": " + usedSkillPoints + "/" + nextLevel + "\n\n" + 
						gc.nameDB.GetName("Endurance", "Interface") + ": " + (agent.enduranceStatMod + 1) + "/4\n" +
						gc.nameDB.GetName("Speed", "Interface") + ": " + (agent.speedStatMod + 1) + "/4\n" +
						gc.nameDB.GetName("Strength", "Interface") + ": " + (agent.strengthStatMod + 1) + "/4\n" +
						gc.nameDB.GetName("Accuracy", "Interface") + ": " + (agent.accuracyStatMod + 1) + "/4\n";

		// The sections below appear only when the agent has at least one trait or an equipped
		// special ability.
		if(statusEffects.TraitList.Count == 0 && agent.inventory.equippedSpecialAbility == null)
		{
			//do nothing
		}
		else
		{
			if(statusEffects.StatusEffectList.Count == 0)
			{
				//do nothing
			}
			else
			{
				charText.text += "\n<color=yellow>- " + gc.nameDB.GetName("StatusEffects", "Interface") + " - </color>\n";
				foreach(StatusEffect statusEffect in statusEffects.StatusEffectList)
				{
					charText.text += "<color=cyan>" + gc.nameDB.GetName(statusEffect.statusEffectName, "StatusEffect") + "</color>\n" +
									"<color=white>" + gc.nameDB.GetName(statusEffect.statusEffectName, "Description") + "</color>\n";
				}
			}

			if(agent.oma.superSpecialAbility)
			{
				string agentName = agent.agentName;
				// Cop2 and UpperCruster look up the unlock text of another agent name ("Cop",
				// "Hobo"); every other name is used unchanged in the "BQC_" key.
				if(agent.agentName == "Cop2")
				{
					agentName = "Cop";
				}
				else if(agent.agentName == "UpperCruster")
				{
					agentName = "Hobo";
				}

				charText.text += "\n<color=yellow>- " + gc.nameDB.GetName("SuperSpecialAbilityAllcaps", "Interface") + " - </color>\n";
				charText.text += "<color=white>" + gc.nameDB.GetName("BQC_" + agentName, "Unlock") + "</color>\n";
			}

			if(agent.inventory.equippedSpecialAbility != null)
			{
				charText.text += "\n<color=yellow>- " + gc.nameDB.GetName("SpecialAbility", "Interface") + " - </color>\n";
				charText.text += "<color=cyan>" + gc.nameDB.GetName(agent.inventory.equippedSpecialAbility.invItemName, "Item") + "</color>\n" +
								"<color=white>" + gc.nameDB.GetName(agent.inventory.equippedSpecialAbility.invItemName, "Description") + "</color>\n";
			}

			//Does agent have any traits that can actually be optionally added later?
			bool hasAddedInGameTrait = false;
			// This pass only decides whether to print the header: a trait qualifies when it was
			// added in game and is not also an active status effect.
			foreach(Trait trait in statusEffects.TraitList)
			{
				if(trait.addedInGame && !statusEffects.hasStatusEffect(trait.traitName))
				{
					hasAddedInGameTrait = true;
					break;
				}
			}

			if(hasAddedInGameTrait)
			{
				charText.text += "\n<color=yellow>- " + gc.nameDB.GetName("ExtraTraits", "Interface") + " - </color>\n";
				// Applies the same filter as the pass above, so every printed trait matches the
				// header's condition.
				foreach(Trait trait in statusEffects.TraitList)
				{
					bool passOn = false;
					if(!trait.addedInGame)
					{
						passOn = true;
					}
					if(statusEffects.hasStatusEffect(trait.traitName))
					{
						passOn = true;
					}
					if(!passOn)
					{
						charText.text += "<color=cyan>" + gc.nameDB.GetName(trait.traitName, "StatusEffect") + "</color>\n" +
									"<color=white>" + gc.nameDB.GetName(trait.traitName, "Description") + "</color>\n";
					}
				}
			}

			// Lists traits not added in game that are not active status effects; this section is
			// skipped while possessing or transforming.
			if(!agent.possessing && !agent.transforming)
			{
				charText.text += "\n<color=yellow>- " + gc.nameDB.GetName("StartingTraits", "Interface") + " - </color>\n";
				foreach(Trait trait in statusEffects.TraitList)
				{
					bool passOn = false;
					if(trait.addedInGame)
					{
						passOn = true;
						hasAddedInGameTrait = true;
					}
					if(statusEffects.hasStatusEffect(trait.traitName))
					{
						passOn = true;
					}
					if(!passOn)
					{
						charText.text += "<color=cyan>" + gc.nameDB.GetName(trait.traitName, "StatusEffect") + "</color>\n" +
									"<color=white>" + gc.nameDB.GetName(trait.traitName, "Description") + "</color>\n";
					}
				}
			}
		}
	}

	public void OnScroll(PointerEventData eventData) //This scroll function handles the mouse scroll wheel
    {
		Vector2 pos = eventData.scrollDelta;
		DoScroll(pos.y);
    }

	public void DoScroll(float scrollDelta)
	{
		// Example: text 1000 tall inside a 430-tall scrollbar gives MaxScroll 570, so y stays
		// between MinScroll and 570.
		MaxScroll = ContentRef.rect.height - TransRef.rect.height;

		// A negative wheel delta is ignored once the scrollbar value is at or below 0.
		if(scrollBar.value <= 0 && scrollDelta < 0)
		{
			//Nothing
		}
		else
		{
			ContentRef.anchoredPosition += new Vector2(0, -scrollDelta*ScrollSpeed);

			// The minimum is checked first, so a position below MinScroll is always set to
			// MinScroll even when MaxScroll is smaller.
			if(ContentRef.anchoredPosition.y < MinScroll)
			{
				ContentRef.anchoredPosition = new Vector2(0, MinScroll);
			}
			else if(ContentRef.anchoredPosition.y > MaxScroll)
			{
				ContentRef.anchoredPosition = new Vector2(0, MaxScroll);
			}
		}

	}

	public void ResetScrollBar()
	{
		scrollBar.value = 1;
	}
	
	// Update is called once per frame
	void Update()
	{
		// Limits the costly text rebuild to once every 30 frames, about twice a second at 60 fps.
		if(Time.frameCount % 30 == 0)
		{
			if(canvas.enabled)
			{
				UpdateStats();
			}
		}
	}
}
