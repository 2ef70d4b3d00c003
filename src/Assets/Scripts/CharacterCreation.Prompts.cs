/*
 * Builds the character-creation preview portrait and handles the menu's buttons and modal prompts.
 * ShowSlotAgent first clears a dummy agent's inventory. It then uses the chosen body, hair,
 * facial-hair and eye strings as keys into sprite dictionaries, and the color-name strings through
 * the hitbox, to dress the preview slot's child images. Each prompt follows one pattern: remember
 * selectedSpace and both GUI selections, set selectedSpace to the prompt's name, focus its No
 * button and lock input for a frame; the matching Close method restores what was remembered.
 * OpenLoad gathers saved characters, from files on desktop or through console functions, and both
 * routes end in OpenLoadExtra.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class CharacterCreation : MonoBehaviour
{
    /// <summary>
    /// Redraws the preview slot from the current appearance fields. The dummy agent serves only as
    /// a holder for parsed colors and inventory state, and the slot's child images (Body,
    /// Head/Head, Head/Eyes, Head/Hair, Head/FacialHair, Head/HeadPiece, Arms, Legs) receive the
    /// results. The steps run in order because later ones read what earlier ones set: skin color is
    /// read for the head and arms, and hairType drives both the hiding rules and the head-piece
    /// sprite choice.
    /// </summary>
    public void ShowSlotAgent()
    {
		Agent agentScript = dummyAgent;
		// This value is written to the slot's characterSelectType and is compared in the eye-type
		// choice below.
		string chosenSpace = "Custom";
		// Clearing the head armor fields matters: the head-piece block further down shows a piece
		// only when defaultArmorHead is non-null and equippedArmorHead is null, so a piece left
		// over from an earlier preview would otherwise stay on screen.
		dummyAgent.agentHitboxScript.canHaveFacialHair = false;
		dummyAgent.inventory.DestroyAllItems ();
		dummyAgent.inventory.startingHeadPiece = string.Empty;
		dummyAgent.inventory.equippedSpecialAbility = null;
		dummyAgent.inventory.defaultArmorHead = null;
		dummyAgent.inventory.equippedArmor = null;
		dummyAgent.inventory.equippedArmorHead = null;
		dummyAgent.agentName = "Custom";

		slotAgent.gameObject.SetActive (true);
		slotAgent.transform.parent.GetComponent<InvSlot> ().characterSelectType = chosenSpace;

		// ----------------------------------------------------
		// ------------------------------------------------Body
		// ----------------------------------------------------

		string thisImageName = bodyType;

        Vector2 bodySpriteDims = Vector2.zero;
        // Body type names containing "G_" are looked up in bodyGDic and all others in bodyDic. In
        // both cases the key is the type name with "S" appended, so a body type "X" looks up "XS".
        if (thisImageName.Contains ("G_")) {
			slotAgent.transform.Find ("Body").GetComponent<Image> ().sprite = gr.bodyGDic [thisImageName + "S"];
			// Sprite bounds are in world units, and multiplying by 100 gives the UI size in
			// pixels. For example, a sprite 0.64 units wide and 0.48 high gives a sizeDelta of 64
			// by 48, so the Image matches the sprite's native size.
			bodySpriteDims = new Vector2 (gr.bodyGDic [thisImageName + "S"].bounds.size.x * 100, gr.bodyGDic [thisImageName + "S"].bounds.size.y * 100);
		} else {
			slotAgent.transform.Find ("Body").GetComponent<Image> ().sprite = gr.bodyDic [thisImageName + "S"];
			bodySpriteDims = new Vector2 (gr.bodyDic [thisImageName + "S"].bounds.size.x * 100, gr.bodyDic [thisImageName + "S"].bounds.size.y * 100);
		}
		slotAgent.transform.transform.Find ("Body").GetComponent<RectTransform> ().sizeDelta = bodySpriteDims;

		//Skin        
		dummyAgent.agentHitboxScript.GetColorFromString (skinColor, "Skin");
		Color32 skinColorToUse = dummyAgent.agentHitboxScript.skinColor;

		if (chosenSpace == "Wrestler" || chosenSpace == "ShapeShifter") {
			slotAgent.transform.Find ("Body").GetComponent<Image> ().color = skinColorToUse;
		} else {
			slotAgent.transform.Find ("Body").GetComponent<Image> ().color = Color.white;
		}

		//Body        
		dummyAgent.agentHitboxScript.GetColorFromString (bodyColor, "Body");
		Color32 bodyColorToUse = dummyAgent.agentHitboxScript.bodyColor;

		// Whatever the branch above chose, the body image ends up tinted with the parsed body
		// color.
		slotAgent.transform.Find ("Body").GetComponent<Image> ().color = dummyAgent.agentHitboxScript.bodyColor;


		// ----------------------------------------------------
		// ------------------------------------------Head/Hair
		// ----------------------------------------------------

		//Head

		slotAgent.transform.Find ("Head").transform.Find ("Head").GetComponent<Image> ().color = skinColorToUse;

		//Hair

		string thisObjectHairName = hairType;
		dummyAgent.agentHitboxScript.GetColorFromString (hairColor, "Hair");
		Color32 hairColorToUse = dummyAgent.agentHitboxScript.hairColor;
		// Facial hair always copies the hair color and name, and the FacialHair image is tinted
		// from this value further down.
		dummyAgent.agentHitboxScript.facialHairColorName = dummyAgent.agentHitboxScript.hairColorName;
		dummyAgent.agentHitboxScript.facialHairColor = dummyAgent.agentHitboxScript.hairColor;


		bool changedHair = false;
		bool hideHairAndHead = false;
		Color32 spriteColorToUse = Color.white;
        // If hairType is listed in the NotHairStyles table, the head and eye images are hidden so
        // that the hair sprite stands in for the whole head. The three names checked here are
        // exceptions that keep the head and eyes visible. The loop stops at the first match, and
        // an unlisted hairType leaves the head shown.
        foreach (RandomElement item in gc.rnd.randomListTableStatic ["NotHairStyles"].elementList) {
			if (item.rName == thisObjectHairName) {
				spriteColorToUse = AgentHitbox.white;
				if (item.rName != "Hoodie" && item.rName != "AssassinMask" && item.rName != "SlavemasterMask") {
					hideHairAndHead = true;
				}
				break;
			}
		}
		if (!changedHair) {
			spriteColorToUse = hairColorToUse;
		} else {
            spriteColorToUse = bodyColorToUse;
		}

		//Hair/Head Style

		if (hideHairAndHead) {
			// The head and eyes are set active in both branches, so a previous preview's hidden
			// state never carries over.
			slotAgent.transform.Find ("Head").transform.Find ("Head").gameObject.SetActive (false);
			slotAgent.transform.Find ("Head").transform.Find ("Eyes").gameObject.SetActive (false);
		} else {
			slotAgent.transform.Find ("Head").transform.Find ("Head").gameObject.SetActive (true);
			slotAgent.transform.Find ("Head").transform.Find ("Eyes").gameObject.SetActive (true);
		}

		// The hair sprite uses the same "name plus S" key and the same times-100 sizing as the
		// body.
		slotAgent.transform.Find ("Head").transform.Find ("Hair").GetComponent<Image> ().sprite = gr.hairDic [thisObjectHairName + "S"];
		slotAgent.transform.Find ("Head").transform.Find ("Hair").GetComponent<Image> ().color = spriteColorToUse;
		Vector2 hairSpriteDims = new Vector2 (gr.hairDic [thisObjectHairName + "S"].bounds.size.x * 100, gr.hairDic [thisObjectHairName + "S"].bounds.size.y * 100);
		slotAgent.transform.Find ("Head").transform.Find ("Hair").GetComponent<RectTransform> ().sizeDelta = hairSpriteDims;

		// ----------------------------------------
		// ------------------------FacialHair Style

		string thisObjectFacialHairName = facialHair;
		// Both an empty string and "None" mean no facial hair, and either one hides the image. The
		// tint is still applied afterwards, so the color is already correct when the image is
		// shown again.
		if (thisObjectFacialHairName == string.Empty || thisObjectFacialHairName == "None") {
			slotAgent.transform.Find ("Head").transform.Find ("FacialHair").gameObject.SetActive (false);
		} else {
			slotAgent.transform.Find ("Head").transform.Find ("FacialHair").gameObject.SetActive (true);
			slotAgent.transform.Find ("Head").transform.Find ("FacialHair").GetComponent<Image> ().sprite = gr.facialHairDic [thisObjectFacialHairName + "S"];
		}
		slotAgent.transform.Find ("Head").transform.Find ("FacialHair").GetComponent<Image> ().color = dummyAgent.agentHitboxScript.facialHairColor;

        // -------------------------------------------Arms

        slotAgent.transform.Find("Arms").transform.Find("Arm1").GetComponent<Image>().color = skinColorToUse;
		slotAgent.transform.Find("Arms").transform.Find("Arm2").GetComponent<Image>().color = skinColorToUse;

		// -------------------------------------------Legs

		if (chosenSpace == "ShapeShifter") {
			slotAgent.transform.Find ("Legs").transform.Find ("Leg1").GetComponent<Image> ().color = skinColorToUse;
			slotAgent.transform.Find ("Legs").transform.Find ("Leg2").GetComponent<Image> ().color = skinColorToUse;
		} else {
			// Legs get their own parsed color unless the branch above applied skin color to them.
			dummyAgent.agentHitboxScript.GetColorFromString (legsColor, "Legs");
			slotAgent.transform.Find ("Legs").transform.Find ("Leg1").GetComponent<Image> ().color = dummyAgent.agentHitboxScript.legsColor;
			slotAgent.transform.Find ("Legs").transform.Find ("Leg2").GetComponent<Image> ().color = dummyAgent.agentHitboxScript.legsColor;
    	}

		// -------------------------------------------Eyes

		dummyAgent.agentHitboxScript.GetColorFromString (eyesColor, "Eyes");
		slotAgent.transform.Find ("Head").transform.Find ("Eyes").GetComponent<Image> ().color = dummyAgent.agentHitboxScript.eyesColor;	

        // Defaults to "Eyes", and the branches below may replace it; the Custom case takes the
        // player's eyesType.
        string thisEyesTypeToUse = "Eyes";
        if (chosenSpace == "Custom") {
			thisEyesTypeToUse = eyesType;
		} else if (chosenSpace == "Cannibal") {
			thisEyesTypeToUse = "EyesCannibal";
		} else if (chosenSpace == "Zombie") {
			thisEyesTypeToUse = "EyesZombie";
		}
        // The eye type also decides the head sprite. EyesCannibal pairs with the HeadCannibal head
        // and the EyesCannibalS eyes. Every other type uses the plain Head sprite, and for the
        // general case the eye key is the type plus "S".
        if (thisEyesTypeToUse == "EyesCannibal") {
			slotAgent.transform.Find ("Head").transform.Find ("Head").GetComponent<Image> ().sprite = gr.headDic ["HeadCannibal"];
			slotAgent.transform.Find ("Head").transform.Find ("Eyes").GetComponent<Image> ().sprite = gr.eyesDic ["EyesCannibalS"];
		} else if (thisEyesTypeToUse == "EyesZombie") {
			slotAgent.transform.Find ("Head").transform.Find ("Head").GetComponent<Image> ().sprite = gr.headDic ["Head"];
			slotAgent.transform.Find ("Head").transform.Find ("Eyes").GetComponent<Image> ().sprite = gr.eyesDic ["EyesZombieS"];
		} else {
			slotAgent.transform.Find ("Head").transform.Find ("Head").GetComponent<Image> ().sprite = gr.headDic ["Head"];
			slotAgent.transform.Find ("Head").transform.Find ("Eyes").GetComponent<Image> ().sprite = gr.eyesDic [thisEyesTypeToUse + "S"];
		}

		// ---------------------------------------------
		// ------------------------------------Extra Head

		bool cantShowUnderHeadPieceBool = false;
		// Records whether hairType is in the CantShowUnderHeadPiece table. It is used below to
		// pick the "_U" hair variant when a head piece covers the hair.
		foreach (RandomElement element in dummyAgent.agentHitboxScript.agent.gc.scriptObject.GetComponent<RandomSelection> ().randomListTableStatic ["CantShowUnderHeadPiece"].elementList) {
			if (element.rName == thisObjectHairName) {
				cantShowUnderHeadPieceBool = true;
				break;
			}
		}

		// Resets the hair to visible and the head piece to hidden before deciding, so a previous
		// head piece does not linger.
		slotAgent.transform.Find ("Head").transform.Find ("Hair").gameObject.SetActive (true);
		slotAgent.transform.Find ("Head").transform.Find ("HeadPiece").gameObject.SetActive (false);
		// Null and empty both mean no starting head piece. The piece is added before the check
		// below, which reads the inventory's head armor fields.
		if (startingHeadPiece != string.Empty && startingHeadPiece != null) {
			dummyAgent.agentInvDatabase.AddStartingHeadPiece (startingHeadPiece);
		}
		if (dummyAgent.inventory.equippedArmorHead == null && dummyAgent.inventory.defaultArmorHead != null) {
			slotAgent.transform.Find ("Head").transform.Find ("HeadPiece").gameObject.SetActive (true);
			// The head-piece sprite key is the item's invItemName plus "S".
			slotAgent.transform.Find ("Head").transform.Find ("HeadPiece").GetComponent<Image> ().sprite = gr.headPiecesDic [dummyAgent.inventory.defaultArmorHead.invItemName + "S"];

			//Behind Hair

            if (dummyAgent.inventory.defaultArmorHead.behindHair && !hideHairAndHead) {
				// Moving a child to Body and straight back to Head makes it the last sibling under
				// Head, and in Unity UI the last sibling draws on top. The order of these moves
				// sets the layering: in this branch the HeadPiece goes before Hair and FacialHair,
				// so the hair draws over it. In the other branch the HeadPiece is moved last and
				// covers them.
				slotAgent.transform.Find ("Head").transform.Find ("Head").SetParent (slotAgent.transform.Find ("Body"));
				slotAgent.transform.Find ("Body").transform.Find ("Head").SetParent (slotAgent.transform.Find ("Head"));

				slotAgent.transform.Find ("Head").transform.Find ("Eyes").SetParent (slotAgent.transform.Find ("Body"));
				slotAgent.transform.Find ("Body").transform.Find ("Eyes").SetParent (slotAgent.transform.Find ("Head"));

				slotAgent.transform.Find ("Head").transform.Find ("HeadPiece").SetParent (slotAgent.transform.Find ("Body"));
				slotAgent.transform.Find ("Body").transform.Find ("HeadPiece").SetParent (slotAgent.transform.Find ("Head"));

				slotAgent.transform.Find ("Head").transform.Find ("Hair").SetParent (slotAgent.transform.Find ("Body"));
				slotAgent.transform.Find ("Body").transform.Find ("Hair").SetParent (slotAgent.transform.Find ("Head"));

				slotAgent.transform.Find ("Head").transform.Find ("FacialHair").SetParent (slotAgent.transform.Find ("Body"));
				slotAgent.transform.Find ("Body").transform.Find ("FacialHair").SetParent (slotAgent.transform.Find ("Head"));
			} else {
				slotAgent.transform.Find ("Head").transform.Find ("Head").SetParent (slotAgent.transform.Find ("Body"));
				slotAgent.transform.Find ("Body").transform.Find ("Head").SetParent (slotAgent.transform.Find ("Head"));

				slotAgent.transform.Find ("Head").transform.Find ("Eyes").SetParent (slotAgent.transform.Find ("Body"));
				slotAgent.transform.Find ("Body").transform.Find ("Eyes").SetParent (slotAgent.transform.Find ("Head"));

				slotAgent.transform.Find ("Head").transform.Find ("Hair").SetParent (slotAgent.transform.Find ("Body"));
				slotAgent.transform.Find ("Body").transform.Find ("Hair").SetParent (slotAgent.transform.Find ("Head"));

				slotAgent.transform.Find ("Head").transform.Find ("FacialHair").SetParent (slotAgent.transform.Find ("Body"));
				slotAgent.transform.Find ("Body").transform.Find ("FacialHair").SetParent (slotAgent.transform.Find ("Head"));

				slotAgent.transform.Find ("Head").transform.Find ("HeadPiece").SetParent (slotAgent.transform.Find ("Body"));
				slotAgent.transform.Find ("Body").transform.Find ("HeadPiece").SetParent (slotAgent.transform.Find ("Head"));
			}

			//Cant See Hair

            if (dummyAgent.inventory.defaultArmorHead.cantShowHairAtAll) {
				// A head piece that hides hair entirely swaps the hair sprite for gr.gui[0]
				// instead of deactivating the object.
				slotAgent.transform.Find ("Head").transform.Find ("Hair").GetComponent<Image> ().sprite = gr.gui [0];
			} else if (cantShowUnderHeadPieceBool && dummyAgent.inventory.defaultArmorHead.cantShowHair) {
				// The "_U" variant is used only when both the hair style is listed as not showing
				// under head pieces and the piece itself has cantShowHair set.
				slotAgent.transform.Find ("Head").transform.Find ("Hair").GetComponent<Image> ().sprite = gr.hairDic [thisObjectHairName + "S_U"];
			}
		}

        //Features

        dummyAgent.agentHitboxScript.SetupFeatures ();

		dummyAgent.agentHitboxScript.GetColorFromString (hairColor, "Hair");
		spriteColorToUse = dummyAgent.agentHitboxScript.hairColor;
		hairColorToUse = spriteColorToUse;
    }

    /// <summary>
    /// Checks the typed name before opening the save prompt. A notification is shown for an empty
    /// name, for a name already among slotAgentTypesComplete, or for a name already used by another
    /// custom slot.
    /// </summary>
    public void PressedSave()
    {
        bool canSave = true;
        nameChosen = characterNameField.text;
        descriptionChosen = descriptionField.text;
        // While any prompt or notification is open, Save does nothing.
        if (selectedSpace == "Notification" || selectedSpace == "SavePrompt" || selectedSpace == "DeletePrompt" || selectedSpace == "CancelPrompt" || selectedSpace == "ClearCharacterPrompt")
        {
            canSave = false;
        } else
        {
            if (nameChosen == string.Empty || nameChosen == null)
            {
                OpenNotification("CharacterCreationNoName");
                canSave = false;
            } else
            {
                if (gc.mainGUI.characterSelectScript.slotAgentTypesComplete.Contains(nameChosen))
                {
                    OpenNotification("CharacterCreationNameTaken");
                    canSave = false;
                }
                else
                {
                    // Custom characters occupy slotAgent indices 32 to 47, which map to slotNumber
                    // 0 to 15. If the name is found at index 40, it conflicts unless this
                    // character is being edited in slot 8, so re-saving over its own slot is
                    // allowed.
                    for (int i = 32; i < 48; i++)
                    {
                        if (gc.mainGUI.characterSelectScript.slotAgent[i].transform.parent.GetComponent<InvSlot>().characterSelectType == nameChosen)
                        {
                            if (i - 32 != slotNumber)
                            {
                                OpenNotification("CharacterCreationHasSlot");
                                canSave = false;
                            }
                        }
                    }
                }
            }
        }
        if (canSave)
        {
            OpenSavePrompt();
        }
    }

    public void PressedLoad()
    {
        // Load is ignored while a prompt or notification is up, and always on the console version.
        if (selectedSpace == "Notification" || selectedSpace == "SavePrompt" || selectedSpace == "DeletePrompt" || selectedSpace == "CancelPrompt" || selectedSpace == "ClearCharacterPrompt" || gc.consoleVersion)
        {
            return;
        }
        OpenLoad();
    }

    public void PressedImport()
    {

    }

    /// <summary>
    /// Flips the list sort order and rebuilds the creation screen through
    /// OpenCharacterCreation(true).
    /// </summary>
    public void PressedSortBy()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (sortByName)
        {
            sortByName = false;
        }
        else
        {
            sortByName = true;
        }
        // On gamepad, the selection indices go back to 0 so that the rebuilt list starts focused
        // on its first entry instead of an index that may now point elsewhere.
        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelectedChild = 0;
            if (selectedSpace == "Abilities")
            {
                curSelectedChildAbilities = 0;
            }
            if (selectedSpace == "Traits")
            {
                curSelectedChildTraits = 0;
            }
            if (selectedSpace == "Items")
            {
                curSelectedChildItems = 0;
            }
            if (usingEfficientScroller)
            {
            }
        }
        justPressedSortBy = true;
        OpenCharacterCreation(true);
    }

    /// <summary>
    /// Waits one frame so the scrollers have built their cell views. It then points each list's
    /// remembered selectable at the cell for data index 0.
    /// </summary>
    IEnumerator SortBySelectableWait()
    {
        yield return null;
        curSelectedAbilities = scrollerControllerAbilities.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
        curSelectedTraits = scrollerControllerTraits.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
        curSelectedItems = scrollerControllerItems.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
    }

    public void PressedClearCharacter()
    {
        // Ignored while justOpened is set.
        if (justOpened)
        {
            return;
        }
        OpenClearCharacterPrompt();
    }

    /// <summary>
    /// The No button gets focus, so a quick confirm on gamepad declines.
    /// </summary>
    public void OpenCancelPrompt()
    {
        if (cantPressButtons)
        {
            return;
        }
        cancelPrompt.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PromptCancelCharacter", "Interface");
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        cancelPrompt.gameObject.SetActive(true);
        // These three values are what CloseCancelPrompt restores. Opening another prompt before
        // this one closes would overwrite them.
        previousSelectedSpace = selectedSpace;
        previousCurSelectedMainGUI = agent.mainGUI.curSelected;
        previousCurSelectedMenuGUI = gc.menuGUI.curSelected;
        selectedSpace = "CancelPrompt";
        if (agent.controllerType == "Gamepad")
        {
            // Clearing the main GUI selection on gamepad leaves navigation to menuGUI, which is
            // pointed at the prompt.
            agent.mainGUI.curSelected = null;
        }
        gc.menuGUI.curSelected = cancelPrompt.Find("NoButton").GetComponent<Selectable>();
        // Locks input for one frame so that the press which opened the prompt cannot also activate
        // one of its buttons.
        StartCoroutine(CantPressButtons());
    }

    /// <summary>
    /// Restores the selection state saved by OpenCancelPrompt.
    /// </summary>
    public void CloseCancelPrompt()
    {
        if (cantPressButtons)
        {
            return;
        }
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        cancelPrompt.gameObject.SetActive(false);
        selectedSpace = previousSelectedSpace;
        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelected = previousCurSelectedMainGUI;
        }
        gc.menuGUI.curSelected = previousCurSelectedMenuGUI;
        // Clears the hover flag on each prompt button, so none of them appears highlighted the
        // next time the prompt opens.
        foreach (Transform child in cancelPrompt.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }
        StartCoroutine(CantPressButtons());
    }

    public void OpenSavePrompt()
    {
        if (cantPressButtons)
        {
            return;
        }
        // The console uses its own prompt text key.
        if (gc.consoleVersion)
        {
            savePrompt.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PromptSaveCharacterConsole", "Interface");
        }
        else
        {
            savePrompt.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PromptSaveCharacter", "Interface");
        }
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        savePrompt.gameObject.SetActive(true);
        previousSelectedSpace = selectedSpace;
        previousCurSelectedMainGUI = agent.mainGUI.curSelected;
        previousCurSelectedMenuGUI = gc.menuGUI.curSelected;
        selectedSpace = "SavePrompt";
        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelected = null;
        }
        gc.menuGUI.curSelected = savePrompt.Find("NoButton").GetComponent<Selectable>();
        StartCoroutine(CantPressButtons());
    }

    /// <summary>
    /// Mirror of OpenSavePrompt. DoSave does its own closing on the confirm path.
    /// </summary>
    public void CloseSavePrompt()
    {
        if (cantPressButtons)
        {
            return;
        }
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        savePrompt.gameObject.SetActive(false);
        selectedSpace = previousSelectedSpace;
        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelected = previousCurSelectedMainGUI;
        }
        gc.menuGUI.curSelected = previousCurSelectedMenuGUI;
        foreach (Transform child in savePrompt.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }
        StartCoroutine(CantPressButtons());
    }

    /// <summary>
    /// Same pattern as the save prompt. DoClearCharacter handles the confirm path.
    /// </summary>
    public void OpenClearCharacterPrompt()
    {
        if (cantPressButtons)
        {
            return;
        }
        if (gc.consoleVersion)
        {
            clearCharacterPrompt.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PromptClearCharacterConsole", "Interface");
        }
        else
        {
            clearCharacterPrompt.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PromptClearCharacter", "Interface");
        }
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        clearCharacterPrompt.gameObject.SetActive(true);
        previousSelectedSpace = selectedSpace;
        previousCurSelectedMainGUI = agent.mainGUI.curSelected;
        previousCurSelectedMenuGUI = gc.menuGUI.curSelected;
        selectedSpace = "ClearCharacterPrompt";
        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelected = null;
        }
        gc.menuGUI.curSelected = clearCharacterPrompt.Find("NoButton").GetComponent<Selectable>();
        StartCoroutine(CantPressButtons());
    }

    /// <summary>
    /// Restores the state saved by OpenClearCharacterPrompt and clears its buttons' hover flags.
    /// </summary>
    public void CloseClearCharacterPrompt()
    {
        if (cantPressButtons)
        {
            return;
        }
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        clearCharacterPrompt.gameObject.SetActive(false);
        selectedSpace = previousSelectedSpace;
        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelected = previousCurSelectedMainGUI;
        }
        gc.menuGUI.curSelected = previousCurSelectedMenuGUI;
        foreach (Transform child in clearCharacterPrompt.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }
        StartCoroutine(CantPressButtons());
    }

    /// <summary>
    /// Opens the load menu and collects the saved characters to list.
    /// </summary>
    public void OpenLoad()
    {
        if (cantPressButtons)
        {
            return;
        }
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        loadMenu.gameObject.SetActive(true);
        previousSelectedSpace = selectedSpace;
        // DoDelete calls OpenLoad while justDeleted is true. Skipping this line then keeps the
        // main selection that was saved when the load menu first opened, which is the one
        // CloseLoad later restores.
        if (!justDeleted)
        {
            previousCurSelectedMainGUI = agent.mainGUI.curSelected;
        }
        previousCurSelectedMenuGUI = gc.menuGUI.curSelected;
        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelectedChild = 0;
        }
        selectedSpace = "Load";

        string pathName = Application.persistentDataPath;

        // On a real console the interface is locked while LoadAllCharacters runs, and
        // OpenLoadExtra lifts these locks once the list arrives.
        if (gc.consoleVersion && !gc.fakeConsole)
        {
            gc.mainGUI.noInterfaceControlExternal = true;
            gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = true;
            gc.mainGUI.noInterfaceControl = true;
            cantPressButtons = true;
            gc.consoleFunctions.LoadAllCharacters();
        }
        else
        {
            // On Windows with usingMyDocuments, saves live under the Documents folder. Everywhere
            // else they live under persistentDataPath.
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
            {
                pathName = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }
            // Creating the folder first means the listing below works on a first run, when no
            // character has been saved yet.
            if (!Directory.Exists(pathName + "/CloudData/Characters/"))
            {
                DirectoryInfo newSlotDirectory = Directory.CreateDirectory(pathName + "/CloudData/Characters/");
            }
            DirectoryInfo di = new DirectoryInfo(pathName + "/CloudData/Characters/");
            FileInfo[] files = di.GetFiles();
            // numButtonsLoad counts every file, including any that fail to load. Such files are
            // missing from dataList, which OpenLoadExtra uses for sizing.
            numButtonsLoad = files.Length;
            List<SaveCharacterData> dataList = new List<SaveCharacterData>();
            for (int i = 0; i < numButtonsLoad; i++)
            {
                string saveName = files[i].Name.ToString();
                if (File.Exists(pathName + "/CloudData/Characters/" + saveName))
                {
                    // A file that cannot be opened or deserialized is logged and skipped, and the
                    // remaining files still load.
                    try
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Binder = new SaveDataBinder();
                        FileStream saveFile = File.Open(pathName + "/CloudData/Characters/" + saveName, FileMode.Open);
                        dataList.Add((SaveCharacterData)formatter.Deserialize(saveFile));
                        saveFile.Close();
                    }
                    catch
                    {
                        Debug.LogError("Couldn't load character data!");
                    }
                }
            }
            OpenLoadExtra(dataList);
        }
    }

    IEnumerator Testt2(List<SaveCharacterData> dataList)
    {
        Debug.LogError("LOADING...");
        yield return new WaitForSeconds(5);
        Debug.LogError("LOADED!");
        OpenLoadExtra(dataList);
    }

    /// <summary>
    /// Console callback: casts each returned object to SaveCharacterData and builds the same list
    /// the desktop path builds.
    /// </summary>
    public void ConsoleCharacterDirectoryLoadCompleted (List<object> objectList)
    {
        List<SaveCharacterData> dataList = new List<SaveCharacterData>();
        for (int i = 0; i < objectList.Count; i++)
        {
            dataList.Add((SaveCharacterData)objectList[i]);
        }
        OpenLoadExtra(dataList);
    }
}
