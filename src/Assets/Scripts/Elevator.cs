/*
 * Handles the level elevator. In Start, the server picks down (0) or up (1) from the chunk shape,
 * and the object registers itself on gc under that role. Interact branches by level type:
 * tutorial, home base, or a regular level. On a regular level, only the up elevator shows its
 * single ElevatorGoUp button, and only when the exit allows it. Pressing that button leaves the
 * floor, unless BigQuestRunning is true. In that case the first press sets showingSecondButtonSet
 * and shows a warning name, and the second press leaves. SetObjectNameDisplay colours the name
 * from the same quest checks.
 */
using UnityEngine;

public class Elevator : ObjectReal 
{
    /// <summary>
    /// Stored in ora's objectInt1 so every copy of the object reads the same value; 0 is the down
    /// elevator and 1 is the up elevator.
    /// </summary>
    public int elevatorLocation
    {
        get { return ora.objectInt1; }
        set { ora.objectInt1 = value; }
    }

    /// <summary>
    /// Set by the first ElevatorGoUp press while a big quest is running; the next press then leaves
    /// the floor.
    /// </summary>
    bool showingSecondButtonSet;

    public void SetVars()
    {
        colliderSize = "Wide";
        damageAccumulates = false;
        // A threshold of 100 is compared against each single hit in DamagedObject.
        damageThreshold = 100;
        cantBeDestroyed = true;
        fireProof = true;
        customShadow = true;
        importantToClient = true;
        collidersDontDisappear = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        elevatorLocation = 0;
        showingSecondButtonSet = false;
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

    protected override void Start()
    {
        base.Start();

        // Only the server writes elevatorLocation from the chunk shape, and clients use whatever
        // ora holds. Any shape other than 10 or 11 keeps the current value.
        if (gc.serverPlayer)
        {
            if (startingChunkReal.shape == 10) //Server determines which elevator is at ground level and sets elevatorLocation ora value
            {
                elevatorLocation = 0;
            }
            else if (startingChunkReal.shape == 11) 
            {
                elevatorLocation = 1;
            }
        }            

        // Any value other than 0 registers the elevator as the up elevator; for example, 1 sets
        // gc.elevatorUp.
        if (elevatorLocation == 0)
        {
            gc.elevatorDown = this;
        }
        else
        {
            gc.elevatorUp = this;
        }

        if (extraVar == 1) //Cheat panel elevator
        {
            objectRealRealName = gc.nameDB.GetName("ElevatorLevelSkip", "Object");
        }
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        // In the tutorial, extraVar 1 exits at once, and any other elevator refuses with dialogue
        // that depends on the CantInteract trait.
        if (gc.levelType == "Tutorial")
        {
            if (extraVar == 1)
            {
                gc.exitPoint.TryToExit(interactingAgent);
                StopInteraction();
            }
            else
            {
                if (interactingAgent.statusEffects.hasTrait("CantInteract"))
                {
                    interactingAgent.SayDialogue("CantInteract");
                }
                else
                {
                    interactingAgent.SayDialogue("ElevatorWontGoDown");
                }
                StopInteraction();
            }
        }
        else if (gc.levelType == "HomeBase")
        {
            // At home base, extraVar 1 opens the Floors menu and 2 refuses. Any other value opens
            // character select.
            if (extraVar == 1)
            {
                ShowScrollingMenu("Floors");
                StopInteraction();
            }
            else if (extraVar == 2)
            {
                if (interactingAgent.statusEffects.hasTrait("CantInteract"))
                {
                    interactingAgent.SayDialogue("CantInteract");
                }
                else
                {
                    interactingAgent.SayDialogue("ElevatorWontGoDown");
                }
                StopInteraction();
            }
            else
            {
                gc.mainGUI.ShowCharacterSelect();
                StopInteraction();

                // In multiplayer, the server announces the choice and forces character select on
                // the clients by RPC. A client instead asks the server through a command.
                if (gc.multiplayerMode)
                {
                    if (gc.serverPlayer)
                    {
                        gc.playerAgent.objectMult.SendChatAnnouncement("WantsToGo", string.Empty, string.Empty);                        
                        gc.playerAgent.objectMult.CallRpcForceShowCharacterSelect();
                    }
                    else
                    {
                        gc.playerAgent.objectMult.CallCmdForceShowCharacterSelect(string.Empty);
                    }
                }
            }
        }
        else if (elevatorLocation == 1)
        {
            if (gc.exitPoint.DetermineIfCanExit())
            {
                showingSecondButtonSet = false;
                ShowObjectButtons();
            }
            else
            {
                interactingAgent.SayDialogue("ElevatorWontGoUp");
                StopInteraction();
            }
        }
        else
        {
            if (interactingAgent.statusEffects.hasTrait("CantInteract"))
            {
                interactingAgent.SayDialogue("CantInteract");
            }
            else
            {
                interactingAgent.SayDialogue("ElevatorWontGoDown");
            }
            StopInteraction();
        }
    }

    /// <summary>
    /// Priority order: if the agent cannot have a big quest, or the quest already counts as
    /// finished here, the text is green LevelClear. Otherwise, a running quest shows red incomplete
    /// text, switching to the second message after the warning press; anything else shows orange.
    /// The text is written for interactingAgent, while BigQuestRunning is given myAgent.
    /// </summary>
    public override void SetObjectNameDisplay(Agent myAgent)
    {
        //Name device in world space
        if (interactingAgent != null)
        {
            if (!gc.quests.CanHaveBigQuest(interactingAgent))
            {
                interactingAgent.worldSpaceGUI.objectNameDisplayText.text = "<color=lime>" + gc.nameDB.GetName("LevelClear", "Interface") + "</color>";
            }
            else
            {
                if (gc.quests.CheckIfBigQuestFinishedElevator(interactingAgent))
                {
                    interactingAgent.worldSpaceGUI.objectNameDisplayText.text = "<color=lime>" + gc.nameDB.GetName("LevelClear", "Interface") + "</color>";
                }
                else
                {
                    if (BigQuestRunning(myAgent))
                    {
                        if (showingSecondButtonSet)
                        {
                            interactingAgent.worldSpaceGUI.objectNameDisplayText.text = "<color=red>" + gc.nameDB.GetName("BigQuestIncomplete2", "Interface") + "</color>";
                        }
                        else
                        {
                            interactingAgent.worldSpaceGUI.objectNameDisplayText.text = "<color=red>" + gc.nameDB.GetName("BigQuestIncomplete", "Interface") + "</color>";
                        }
                    }
                    else
                    {
                        interactingAgent.worldSpaceGUI.objectNameDisplayText.text = "<color=orange>" + gc.nameDB.GetName("BigQuestIncomplete", "Interface") + "</color>";
                    }                    
                }
            }
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();
        // The base buttons come first, then ElevatorGoUp.
        buttons.Add("ElevatorGoUp");
    }

    public override void PressedButton(string buttonText)
    {
        base.PressedButton(buttonText);
        switch (buttonText)
        {
            // Clears challenges and the co-op and player-count flags, then forces the Hobo
            // character and restarts with 101.
            case "StartTutorial":
                gc.challenges.Clear();
                gc.SetDailyRunText();
                gc.sessionDataBig.coopMode = false;
                gc.sessionDataBig.fourPlayerMode = false;
                gc.sessionDataBig.threePlayer = false;
                gc.sessionDataBig.newCharacter = "Hobo";
                gc.loadLevel.RestartGame(101);
                break;
            case "ElevatorGoUp":
                Agent agent = interactingAgent;
                // Example: a player with a running big quest presses once and gets the refreshed
                // warning buttons and name. The second press goes to the else branch and leaves.
                if (BigQuestRunning(agent) && !showingSecondButtonSet) //Show second button asking if want to leave w/o big stuff
                {
                    showingSecondButtonSet = true;
                    RefreshButtons();
                    SetObjectNameDisplay(agent);
                }
                else //Leave floor
                {                    
                    // Interaction is stopped before TryToExit, and the interact press flag is
                    // cleared afterwards on the agent's own GUI.
                    StopInteraction();
                    gc.exitPoint.TryToExit(agent);
                    agent.mainGUI.invInterface.justPressedInteract = false;
                }
                break;
            default:
                StopInteraction();
                break;                        
        }        
    }

    /// <summary>
    /// Returns true only if no exemption applies. Exemptions are: a failed, waiting or restart
    /// status; an object total of 255; an endless level of 1 or less; one of the five listed quest
    /// names; an empty or null quest; no big quest allowed; or the quest already finished. The
    /// status array is indexed by isPlayer - 1, so myAgent must be a player with isPlayer of 1 or
    /// more.
    /// </summary>
    public bool BigQuestRunning(Agent myAgent) //False if we don't care and can't fail it or it's already done / if fails and then leaves, it's a different scenario for those quests
    {
        if (gc.sessionData.bigQuestStatusGame[myAgent.isPlayer - 1] == "QuestFailed" ||
            gc.sessionData.bigQuestStatusGame[myAgent.isPlayer - 1] == "QuestWaitForNextGame" ||
            gc.sessionData.bigQuestStatusGame[myAgent.isPlayer - 1] == "QuestStartFromBeginning" ||
            myAgent.oma.bigQuestObjectCountTotal == 255 || gc.sessionDataBig.curLevelEndless <= 1 ||
            myAgent.bigQuest == "Cop" || myAgent.bigQuest == "Doctor" || myAgent.bigQuest == "Businessman" ||
            myAgent.bigQuest == "Hobo" || myAgent.bigQuest == "Firefighter" || 
            myAgent.bigQuest == string.Empty || myAgent.bigQuest == null || !gc.quests.CanHaveBigQuest(myAgent) || 
            gc.quests.CheckIfBigQuestFinishedElevator(myAgent))
        {
            return false;
        }

        return true;
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        //Break if damaged enough
        if (damageAmount >= damageThreshold)
        {
            functional = false;
        }
    }
}
