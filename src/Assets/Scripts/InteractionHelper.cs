/*
 * Keeps track of the agents, real objects and items whose sprites overlap this agent's trigger
 * collider, picks the closest one to use, outlines it for the local player, and starts or ends
 * interactions with it. Unity trigger callbacks fill TriggerList through EnterRange and ExitRange.
 * EnterDetails then rescans the whole list to choose closestItem and closestObject and to set
 * outlines. When a trigger is left, doRefresh is turned on for two frames so that OnTriggerStay2D
 * rescans the overlaps that remain. UpdateInteractionHelper is called from outside this class; it
 * drops destroyed entries, acts on the Interact key (an item takes precedence over an object), and
 * ends interactions once the agent moves out of range. The chosen target is held in
 * interactionObject, with its component cached in interactionAgent, interactionObjectReal or
 * interactionItem for later scans and AfterInteract to reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;

public partial class InteractionHelper : MonoBehaviour
{
    /// <summary>
    /// Set in Awake from GameController.gameController; read for load, cinematic, multiplayer, menu
    /// and player-control state.
    /// </summary>
    GameController gc;
    /// <summary>
    /// The Agent on this object's parent, found in Awake; every check, outline and interaction here
    /// is made on behalf of that agent.
    /// </summary>
    Agent agent;

    /// <summary>
    /// tr and go cache this helper's own transform and GameObject, both set in Awake.
    /// </summary>
    public Transform tr;
    public GameObject go;
    /// <summary>
    /// Agent position stored at the end of each UpdateInteractionHelper call; RevertAllVars resets
    /// it to zero.
    /// </summary>
    public Vector2 previousAgentPos;

    /// <summary>
    /// Sprite GameObjects tagged ObjectRealSprite, AgentSprite or ItemImage that currently overlap
    /// this trigger, without duplicates. Entries turn null when their objects are destroyed and are
    /// pruned in UpdateInteractionHelper. The order matters to EnterDetails because its flags carry
    /// over from one entry to the next.
    /// </summary>
    public List<GameObject> TriggerList = new List<GameObject>();
    public List<GameObject> UpdatedTriggerList = new List<GameObject>();

    /// <summary>
    /// Sprite GameObject of the current interaction target, null when not interacting. While it is
    /// set, UpdateInteractionHelper reads no Interact press and ends the interaction once the agent
    /// moves too far away.
    /// </summary>
    public GameObject interactionObject;
    public GameObject previousInteractionObject;
    /// <summary>
    /// Components of the interaction target. AfterInteract fills in the one that matches
    /// interactionObject's tag, and the scans in EnterDetails reuse it instead of looking it up
    /// again.
    /// </summary>
    public Agent interactionAgent;
    public ObjectReal interactionObjectReal;
    public Item interactionItem;
    /// <summary>
    /// When these are set, UpdateInteractionHelper ends the interaction when the agent leaves a
    /// 30-unit box (interactingFar) or a 1.6-unit box (interactingCounter) around the target.
    /// ExitRangeStopInteract does nothing while interactingFar is set.
    /// </summary>
    public bool interactingFar;
    public bool interactingCounter;
    /// <summary>
    /// This helper's trigger box; ClientInteract sets it to 1.7 by 1.7 units once an interaction is
    /// granted.
    /// </summary>
    public BoxCollider2D boxCollider2D;
    /// <summary>
    /// Cleared at the end of every UpdateInteractionHelper call, so it blocks the Interact key for
    /// at most one update after it is set.
    /// </summary>
    public bool justThrewItem;
    /// <summary>
    /// The last GameObject whose outline the scan turned on or off; ExitRange and AfterInteract
    /// clear it.
    /// </summary>
    public GameObject highlightedObject;
    public bool clientInteracting;
    /// <summary>
    /// Starts at 0.1 when a multiplayer client sends an interact command, then grows by frame time
    /// in UpdateInteractionHelper until it passes 5 and returns to 0.
    /// </summary>
    public float interactingLimbo; // to prevent bug where client can interact with an agent/object, but it won't set the client status correctly because i coded it poorly

    /// <summary>
    /// Results of the last EnterDetails scan: the agent or real-object sprite, and the item sprite,
    /// that the Interact key would use. When both are set, UpdateInteractionHelper uses the item.
    /// </summary>
    public GameObject closestObject;
    public GameObject closestItem;
    /// <summary>
    /// Distances of the current closestObject and closestItem during a scan. 1000 means nothing has
    /// been picked yet, so any candidate in range beats it.
    /// </summary>
    float highestDistanceObject = 1000;
    float highestDistanceItem = 1000;

    /// <summary>
    /// While true, OnTriggerStay2D reruns the scan for every overlapping collider; RefreshMe keeps
    /// it on for two frames.
    /// </summary>
    bool doRefresh;

    /// <summary>
    /// The Agent is read from this object's parent, so the helper must sit on a child of the agent
    /// it serves.
    /// </summary>
    void Awake()
    {
        gc = GameController.gameController;
        tr = transform;
        go = gameObject;
        boxCollider2D = GetComponent<BoxCollider2D>();
        agent = transform.parent.GetComponent<Agent>();
    }

    /// <summary>
    /// Returns every interaction field to its starting value, including the 1000 distance markers,
    /// and leaves the references set in Awake in place. It only forgets the target: it calls no
    /// StopInteraction and changes no outlines.
    /// </summary>
    public void RevertAllVars()
    {
        TriggerList.Clear();
        UpdatedTriggerList.Clear();
        interactionObject = null;
        previousInteractionObject = null;
        interactionAgent = null;
        interactionObjectReal = null;
        interactionItem = null;
        interactingFar = false;
        interactingCounter = false;
        justThrewItem = false;
        previousAgentPos = Vector2.zero;
        highlightedObject = null;
        clientInteracting = false;
        interactingLimbo = 0;
        highestDistanceObject = 1000;
        closestObject = null;
        highestDistanceItem = 1000;
        closestItem = null;
        doRefresh = false;
    }

    /// <summary>
    /// Adds a sprite to TriggerList only if it is one of the three interactable kinds, is not
    /// already listed, and is neither this helper's own agent nor an agent in combat. Colliders
    /// tagged AgentSprite are first swapped for the sprite object their AgentColliderBox points to,
    /// so each agent is listed under one GameObject whatever collider touched the trigger.
    /// </summary>
    public void EnterRange(GameObject myObject)
    {
        // this function is not reliable when agents are loading in, so only run it if the game is on a non-loading screen
        if (!gc.loadComplete)
        {
            return;
        }

        if (myObject.CompareTag("AgentSprite"))
        {
            myObject = myObject.GetComponent<AgentColliderBox>().objectSprite.go;
        }

        // Duplicate check, so repeated enter or stay calls for the same object leave the list
        // unchanged.
        for (int i = 0; i < TriggerList.Count; i++)
        {
            if (TriggerList[i] == myObject)
            {
                return;
            }
        }

        if (myObject.CompareTag("ObjectRealSprite") || myObject.CompareTag("AgentSprite") || myObject.CompareTag("ItemImage"))
        {
            bool goodToAdd = true;

            if (myObject.CompareTag("AgentSprite"))
            {
                // Skips this helper's own agent, whose sprite overlaps its own trigger.
                if (go.transform.parent.gameObject == myObject.GetComponent<ObjectSprite>().agent.go)
                {
                    goodToAdd = false;
                }
                else
                {
                    // This local hides the agent field and holds the other agent. An agent in
                    // combat is not added at all; it can be added later by a new trigger entry or
                    // by a refresh scan through OnTriggerStay2D.
                    Agent agent = myObject.GetComponent<ObjectSprite>().agent;
                    if (agent.inCombat)
                        goodToAdd = false;
                }
            }

            if (goodToAdd)
            {
                TriggerList.Add(myObject);
            }
        }
    }

    /// <summary>
    /// A continuing overlap is rescanned only during the two frames that RefreshMe opens. This
    /// picks up overlaps that EnterRange skipped earlier, such as an agent that was in combat.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (doRefresh)
        {
            EnterDetails(other);
        }
    }

    /// <summary>
    /// Each new overlap registers the object and also reruns the full closest-target scan.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        EnterDetails(other);
    }

    /// <summary>
    /// Registers the collider's object. Then, for a living player agent that is free to act, it
    /// rescans all of TriggerList to choose closestObject (an agent or real object) and
    /// closestItem. A second pass sets outlines: the chosen target gets the Normal highlight for
    /// this player and other interactable entries are switched Off. The result depends on list
    /// order, because foundAnInteractableObject and secondLook carry state from earlier entries to
    /// later ones.
    /// </summary>
    void EnterDetails(Collider2D other)
    {
        EnterRange(other.gameObject);

        #region Find Closest Interaction Trigger
        // The scan runs only for a player agent (isPlayer above 0) that is alive, not a ghost, and
        // not frozen, charging, vanished or challenged. Otherwise the previous closest values stay
        // as they were.
        if (agent.isPlayer > 0 &&
            agent.dead == false &&
            TriggerList.Count > 0 &&
            agent.ghost == false &&
            agent.chargingForward == false &&
            agent.frozen == false &&
            agent.disappeared == false &&
            agent.challengedToFight == 0 &&
            gc.loadComplete == true)
        {
            // Each scan starts from scratch, so its result depends only on the current
            // TriggerList.
            closestObject = null;
            closestItem = null;
            highestDistanceItem = 1000;
            highestDistanceObject = 1000;

            // foundAnInteractableObject turns true once an agent that is not low priority, or an
            // interactable real object that is not low priority, has been met; after that,
            // low-priority candidates are rejected. secondLook is raised by an item that does not
            // fit the inventory. It lets the next agent or object through regardless of distance,
            // and that candidate then displaces the item.
            bool foundAnInteractableObject = false;
            bool secondLook = false;

            for (int i = 0; i < TriggerList.Count; i++)
            {
                GameObject theInteractionTrigger = TriggerList[i];

                if (theInteractionTrigger != null)
                {
                    if (theInteractionTrigger.CompareTag("AgentSprite") || theInteractionTrigger.CompareTag("ObjectRealSprite"))  // these triggers for interacting with Agents and ObjectReals
                    {
                        // Distance is measured to the sprite's own position, not to its parent
                        // object.
                        float distance = Vector2.Distance(agent.tr.position, theInteractionTrigger.transform.position);
                        ObjectReal possibleObject = null;
                        Agent possibleAgent = null;

                        // This flag is set when the candidate is the first one met that is not low
                        // priority. It lets that candidate through the distance test below even
                        // when it is farther than the current best.
                        bool isLowPriority = false;

                        // Errors in this block are ignored without a log. If no ObjectReal is
                        // found, possibleObject stays null and the ObjectReal checks further down
                        // do not run for this trigger.
                        try
                        {
                            if (theInteractionTrigger.CompareTag("ObjectRealSprite"))
                            {
                                // Reuses the cached component when this trigger is the current
                                // interaction target; otherwise the ObjectReal is taken from the
                                // sprite's parent or, failing that, its grandparent.
                                if (interactionObject == theInteractionTrigger && interactionObjectReal != null)
                                {
                                    possibleObject = interactionObjectReal;
                                }
                                else
                                {
                                    possibleObject = theInteractionTrigger.transform.parent.GetComponent<ObjectReal>();
                                    if (possibleObject == null)
                                    {
                                        possibleObject = theInteractionTrigger.transform.parent.transform.parent.GetComponent<ObjectReal>();
                                    }
                                }

                                // When nothing interactable has been found yet and this object is
                                // not low priority, it becomes the priority candidate. Only an
                                // interactable one makes later low-priority candidates lose.
                                if (foundAnInteractableObject == false && possibleObject.lowInteractionPriority == false)
                                {
                                    isLowPriority = true;
                                    if (possibleObject.interactable)
                                    {
                                        foundAnInteractableObject = true;
                                    }
                                }
                            }
                        }
                        catch
                        {

                        }

                        try
                        {
                            if (theInteractionTrigger.CompareTag("AgentSprite"))
                            {
                                if (interactionAgent == theInteractionTrigger && interactionAgent != null)
                                {
                                    possibleAgent = interactionAgent;
                                }
                                else
                                {
                                    possibleAgent = theInteractionTrigger.GetComponent<ObjectSprite>().agent;
                                }

                                // Player agents that are not ghosts, and dead agents, are marked
                                // low priority on the other agent itself, so that agent's flag is
                                // rewritten on every scan that meets it.
                                if (possibleAgent.isPlayer != 0 && possibleAgent.ghost == false)
                                {
                                    possibleAgent.lowInteractionPriority = true;
                                }
                                else
                                {
                                    possibleAgent.lowInteractionPriority = false;
                                }

                                if (possibleAgent.dead == true)
                                {
                                    possibleAgent.lowInteractionPriority = true;
                                }

                                // Unlike a real object, an agent that is not low priority sets
                                // foundAnInteractableObject without any interactable check.
                                if (foundAnInteractableObject == false && possibleAgent.lowInteractionPriority == false)
                                {
                                    isLowPriority = true;
                                    foundAnInteractableObject = true;
                                }
                            }
                        }
                        catch
                        {
                            Debug.LogError("InteractionHelper Error 2");
                        }

                        // A candidate is judged if it is nearer than the best so far, is the
                        // priority candidate, or follows an item that would not fit the inventory.
                        // Example: a low-priority object picked at 0.9 is replaced by a
                        // normal-priority one at 1.2 met later, and the best distance becomes 1.2.
                        if (distance < highestDistanceObject || isLowPriority == true || secondLook == true)
                        {
                            bool goodToInteract = true;

                            try
                            {
                                if (theInteractionTrigger.CompareTag("ObjectRealSprite") && possibleObject != null)
                                {
                                    // Rejected when not interactable, burning, temporarily closed
                                    // to interaction, or when this agent is hidden.
                                    if (possibleObject.interactable == false ||
                                        possibleObject.fire != null ||
                                        possibleObject.tempNoInteractions == true)
                                    {
                                        goodToInteract = false;
                                    }

                                    if (agent.oma.hidden == true)
                                    {
                                        goodToInteract = false;
                                    }

                                    // An object whose mesh renderer is off is pushed to distance
                                    // 1000. It is taken only when nothing has been picked yet, and
                                    // any later candidate at a real distance beats it.
                                    if (possibleObject.objectMeshRenderer.enabled == false)
                                    {
                                        distance = 1000;
                                        if (closestObject != null)
                                        {
                                            goodToInteract = false;
                                        }
                                    }

                                    // Once something interactable has been found, low-priority
                                    // objects are never taken.
                                    if (foundAnInteractableObject == true && possibleObject.lowInteractionPriority == true)
                                    {
                                        goodToInteract = false;
                                    }

                                    if (goodToInteract == true)
                                    {
                                        // Line of sight in any direction is required unless the
                                        // object is already the interaction target or is a Door or
                                        // a Counter.
                                        if (interactionObject != theInteractionTrigger && agent.movement.HasLOSObject360(possibleObject) == false)
                                        {
                                            if (possibleObject.objectName != "Door" && possibleObject.objectName != "Counter")
                                            {
                                                goodToInteract = false;
                                            }
                                        }

                                        isLowPriority = false;

                                        // These steps run whenever the checks before the
                                        // line-of-sight test passed. A Counter ends a pending
                                        // secondLook and keeps closestItem. For any other object,
                                        // a pending secondLook clears closestItem so this object
                                        // replaces the item that would not fit.
                                        if (possibleObject.objectName == "Counter")
                                        {
                                            secondLook = false;
                                        }

                                        if (secondLook == true)
                                        {
                                            closestItem = null;
                                            secondLook = false;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 3");
                            }

                            try
                            {
                                // This block is also entered for a real-object trigger while
                                // secondLook is pending, but possibleAgent is then null, so only
                                // the acceptance step below applies.
                                if (theInteractionTrigger.CompareTag("AgentSprite") || secondLook == true)
                                {
                                    if (possibleAgent != null)
					{
                                        // Dead agents are never taken. A living agent needs line
                                        // of sight unless it is already the interaction agent or
                                        // is a ghost.
                                        if (possibleAgent.dead == true)
                                        {
                                            goodToInteract = false;
                                        }
                                        else if (interactionAgent != possibleAgent && agent.movement.HasLOSObject360(possibleAgent) == false && possibleAgent.ghost == false)
                                        {
                                            goodToInteract = false;
                                        }
                                        
                                        if (foundAnInteractableObject == true && possibleAgent.lowInteractionPriority == true)
                                        {
                                            goodToInteract = false;
                                        }
                                    }
                                }

                                // An accepted candidate's distance becomes the bar for later ones.
                                // If secondLook is still pending, the item that would not fit is
                                // dropped so this agent or object is used instead.
                                if (goodToInteract == true)
                                {
                                    highestDistanceObject = distance;
                                    closestObject = theInteractionTrigger;

                                    if (secondLook == true)
                                    {
                                        closestItem = null;
                                        secondLook = false;
                                    }
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 4");
                            }
                        }
                    }
                    else if (theInteractionTrigger.CompareTag("ItemImage"))  // this trigger for interacting and equipping Items (pick up)
                    {
                        // Items compete only with other items, through highestDistanceItem. An
                        // item must be interactable, must not have itemType NonItem, and must be
                        // in line of sight unless it is already the interaction item.
                        try
                        {
                            Item possibleItem;
                            if (interactionObject == theInteractionTrigger && interactionItem != null)
                            {
                                possibleItem = interactionItem;
                            }
                            else
                            {
                                possibleItem = theInteractionTrigger.transform.parent.GetComponent<Item>();
                            }
                            float distance = Vector2.Distance(agent.tr.position, possibleItem.tr.position);

                            if (distance < highestDistanceItem && possibleItem.interactable == true && possibleItem.invItem.itemType != "NonItem")
                            {
                                bool goodToInteract = true;

                                if (interactionItem != possibleItem && agent.movement.HasLOSItemInteract(possibleItem) == false)
                                {
                                    goodToInteract = false;
                                }

                                // With no inventory room, the item is rejected if another item was
                                // already chosen or something interactable was found. Otherwise it
                                // is kept for now but raises secondLook, so the next acceptable
                                // agent or object replaces it. Example: a full-inventory item at
                                // 0.5 is met first, then an NPC at 1.0; the NPC is accepted and
                                // closestItem becomes null.
                                if (agent.inventory.hasEmptySlotForItem(possibleItem.invItem) == false)
                                {
                                    if (closestItem != null || foundAnInteractableObject == true)
                                    {
                                        goodToInteract = false;
                                    }
                                    else
                                    {
                                        secondLook = true;
                                    }
                                }
                                else
                                {
                                    // An item that has room clears any pending secondLook.
                                    secondLook = false;
                                }

                                if (goodToInteract == true)
                                {
                                    highestDistanceItem = distance;
                                    closestItem = theInteractionTrigger;
                                }
                            }
                        }
                        catch
                        {
                            Debug.LogError("InteractionHelper Error 5");
                        }
                    }
                }
            }

            // The second pass over the same list outlines the chosen target with the Normal
            // highlight and turns the outline Off on the rest. Outline state is kept per player
            // and indexed by isPlayer - 1, so player 1 uses curShader[0].
            for (int i = 0; i < TriggerList.Count; i++)
            { // get rid of non-closest outlined objects
                GameObject theInteractionTrigger = TriggerList[i];

                if (theInteractionTrigger != null)
                {
                    if (theInteractionTrigger == closestItem)
                    {
                        try
                        {
                            // While an item interaction is cached, that item is the one outlined.
                            // It is outlined only for a local player, only if it can be picked up,
                            // and only if it is not already Normal for this player. During a
                            // cinematic, highlightedObject is still recorded but the outline is
                            // not drawn.
                            if (interactionItem != null)
                            {
                                if (agent.localPlayer)
                                {
                                    if (interactionItem.cantPickUp == false)
                                    {
                                        if (interactionItem.objectSprite.curShader[agent.isPlayer - 1] != "Normal")
                                        {
                                            if (gc.cinematic == false)
                                            {
                                                interactionItem.objectSprite.SetHighlight("Normal", agent);
                                            }
                                            highlightedObject = interactionItem.go;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Otherwise the item sprite's own ObjectSprite is outlined, unless
                                // its item cannot be picked up.
                                bool goodToHighlight = true;
                                ObjectSprite objectSprite = theInteractionTrigger.GetComponent<ObjectSprite>();
                                Item item = objectSprite.item;

                                if (item != null)
                                {
                                    if (item.cantPickUp == true)
                                    {
                                        goodToHighlight = false;
                                    }
                                }

                                if (goodToHighlight == true)
                                {
                                    if (gc.cinematic == false)
                                    {
                                        objectSprite.SetHighlight("Normal", agent);
                                    }
                                    highlightedObject = theInteractionTrigger;
                                }
                            }
                        }
                        catch
                        {
                            Debug.LogError("InteractionHelper Error 6");
                        }
                    }
                    else
                    {
                        bool goodToHighlight = true;

                        // Agents are not outlined when they have no goals, or when they are dead,
                        // fighting or fleeing (unless giving a quest, and for fleeing unless
                        // aligned), leaving, hostile non-players, able to warn (unless a gang
                        // leader or cop bot), frozen, dizzy or electrocuted, busy, vanished,
                        // hidden or challenged. While an agent interaction is cached, that agent
                        // is judged in place of each trigger's own.
                        if (theInteractionTrigger.CompareTag("AgentSprite"))
                        {
                            try
                            {
                                Agent possibleAgent;
                                if (interactionAgent != null)
                                {
                                    possibleAgent = interactionAgent;
                                }
                                else
                                {
                                    possibleAgent = theInteractionTrigger.GetComponent<ObjectSprite>().agent;
                                }

                                if (possibleAgent.brain.Goals.Count > 0)
                                {
                                    relStatus status = possibleAgent.relationships.GetRelCode(agent);

                                    if (possibleAgent.dead == true ||
                                        (possibleAgent.mostRecentGoalCode == goalType.Battle && possibleAgent.questGiverQuest == null) ||
                                        (possibleAgent.mostRecentGoalCode == goalType.Flee && possibleAgent.questGiverQuest == null && status != relStatus.Aligned) ||
                                        (possibleAgent.mostRecentGoalCode == goalType.FleeDanger && possibleAgent.questGiverQuest == null && status != relStatus.Aligned) ||
                                        possibleAgent.mostRecentGoalCode == goalType.WalkToExit ||
                                        (status == relStatus.Hostile && possibleAgent.isPlayer == 0) ||
                                        (possibleAgent.canWarn != null && possibleAgent.gangLeader == false && possibleAgent.copBot == false) ||
                                        possibleAgent.frozen == true || possibleAgent.dizzy == true || possibleAgent.electrocuted == true ||
                                        possibleAgent.listeningToAgentsJoke != null ||
                                        possibleAgent.isOperating == true ||
                                        possibleAgent.disappeared == true ||
                                        possibleAgent.oma.hidden == true ||
                                        possibleAgent.challengedToFight != 0)
                                    {
                                        goodToHighlight = false;
                                    }
                                }
                                else
                                {
                                    goodToHighlight = false;
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 7");
                            }
                        }

                        // Only the closest object is outlined, and only when no item was picked,
                        // because an item takes priority.
                        if (theInteractionTrigger == closestObject && closestItem == null && goodToHighlight == true)
                        {
                            PlayfieldObject playfieldObjectScript = null;
                            try
                            {
                                // While any interaction is cached, its component stands in for
                                // this trigger. Otherwise the PlayfieldObject comes from the
                                // sprite's parent, then from the sprite's ObjectSprite.
                                if (interactionAgent != null)
                                {
                                    playfieldObjectScript = interactionAgent;
                                }
                                else if (interactionObjectReal != null)
                                {
                                    playfieldObjectScript = interactionObjectReal;
                                }
                                else if (interactionItem != null)
                                {
                                    playfieldObjectScript = interactionItem;
                                }
                                else
                                {
                                    playfieldObjectScript = theInteractionTrigger.transform.parent.GetComponent<PlayfieldObject>();
                                }

                                if (playfieldObjectScript == null)
                                { // for simple objects without PlayfieldObject script
                                    playfieldObjectScript = theInteractionTrigger.GetComponent<ObjectSprite>().playFieldObject;
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 8-1 " + theInteractionTrigger + " - " + playfieldObjectScript);
                            }

                            // Here interactingWithCounter acts as the go-ahead for the outline.
                            // Counters and bars need a usable counter agent, and in co-op,
                            // four-player or multiplayer mode a player agent that is not a ghost
                            // is never outlined.
                            bool interactingWithCounter = true;

                            try
                            {
                                if (playfieldObjectScript.objectName == "Counter" || playfieldObjectScript.objectName == "Bars")
                                {
                                    interactingWithCounter = canInteractCounter(playfieldObjectScript);
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 8-2 " + theInteractionTrigger + " - " + playfieldObjectScript);
                            }

                            try
                            {
                                if (gc.coopMode == true || gc.fourPlayerMode == true || gc.multiplayerMode == true)
                                {
                                    Agent agentToBeInteracted = null;
                                    if (interactionAgent != null)
                                    {
                                        agentToBeInteracted = interactionAgent;
                                    }
                                    else
                                    {
                                        try { agentToBeInteracted = theInteractionTrigger.GetComponent<ObjectSprite>().agent; }
                                        catch { }

                                    }

                                    if (agentToBeInteracted != null)
                                    {
                                        if (agentToBeInteracted.isPlayer > 0 && agentToBeInteracted.ghost == false)
                                        {
                                            interactingWithCounter = false;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 8-3 " + theInteractionTrigger + " - " + playfieldObjectScript);
                            }

                            try
                            {
                                // The outline is drawn only for a local player and only on a free
                                // target: interactable, open to interaction, not already outlined
                                // for this player, with no commander and nobody interacting with
                                // it. Exceptions in each step are logged with the trigger and the
                                // resolved component.
                                if (agent.localPlayer && playfieldObjectScript.interactable && playfieldObjectScript.tempNoInteractions == false && interactingWithCounter == true &&
                                    playfieldObjectScript.interactingAgent == null &&
                                    playfieldObjectScript.objectSprite.curShader[agent.isPlayer - 1] != "Normal" &&
                                    playfieldObjectScript.commander == null &&
                                    playfieldObjectScript.someoneInteracting == false)
                                {
                                    if (gc.cinematic == false)
                                    {
                                        playfieldObjectScript.objectSprite.SetHighlight("Normal", agent);
                                    }
                                    highlightedObject = playfieldObjectScript.go;
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 8-4 " + theInteractionTrigger + " - " + playfieldObjectScript);
                            }
                        }
                        else
                        {
                            // Every trigger that is not getting the outline has its outline turned
                            // Off for this player if its component is interactable, and it becomes
                            // highlightedObject. As above, a cached interaction target is used in
                            // place of the trigger.
                            try
                            {
                                PlayfieldObject playfieldObjectScript;
                                if (interactionAgent != null)
                                {
                                    playfieldObjectScript = interactionAgent;
                                }
                                else if (interactionObjectReal != null)
                                {
                                    playfieldObjectScript = interactionObjectReal;
                                }
                                else if (interactionItem != null)
                                {
                                    playfieldObjectScript = interactionItem;
                                }
                                else
                                {
                                    playfieldObjectScript = theInteractionTrigger.transform.parent.GetComponent<PlayfieldObject>();
                                }

                                if (playfieldObjectScript == null)
                                { // for simple objects without PlayfieldObject script
                                    playfieldObjectScript = theInteractionTrigger.GetComponent<ObjectSprite>().playFieldObject;
                                }

                                if (playfieldObjectScript.interactable)
                                {
                                    playfieldObjectScript.objectSprite.SetHighlight("Off", agent);
                                    highlightedObject = playfieldObjectScript.go;
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 9");
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Decides whether the agent behind a counter or bars can be dealt with across it. It returns
    /// false when the object has no counterAgent or that agent is 0.84 units or more from the
    /// object. It also returns false when that agent is dead, fighting, fleeing, leaving, hostile,
    /// has jobCode Ruckus, can warn, is frozen, dizzy or electrocuted, busy, vanished, already
    /// engaged with someone, is a player, or is challenged. Example: a counter at (0,0) with its
    /// agent at (0,0.8) passes the distance test; at (0,0.9) it fails.
    /// </summary>
    public bool canInteractCounter(PlayfieldObject myPlayfieldObject)
    {
        bool interactingWithCounter = true;

        if (myPlayfieldObject.counterAgent != null)
        {
            Agent otherAgent = myPlayfieldObject.counterAgent;

            if (Vector2.Distance(myPlayfieldObject.tr.position, otherAgent.tr.position) < 0.84f) // Counter X Height 
            {
                if (otherAgent.dead == true)
                {
                    interactingWithCounter = false;
                }
                else
                {
                    // The relationship is read from the counter agent toward this helper's agent.
                    relStatus status = otherAgent.relationships.GetRelCode(agent);

                    if (otherAgent.mostRecentGoalCode == goalType.Battle && otherAgent.questGiverQuest == null ||
                        (otherAgent.mostRecentGoalCode == goalType.Flee && otherAgent.questGiverQuest == null && status != relStatus.Aligned) ||
                        (otherAgent.mostRecentGoalCode == goalType.FleeDanger && otherAgent.questGiverQuest == null && status != relStatus.Aligned) ||
                        otherAgent.mostRecentGoalCode == goalType.WalkToExit ||
                        (status == relStatus.Hostile && otherAgent.isPlayer == 0) ||
                        otherAgent.jobCode == jobType.Ruckus ||
                        otherAgent.canWarn != null && otherAgent.gangLeader == false && otherAgent.copBot == false ||
                        otherAgent.frozen == true || otherAgent.dizzy == true || otherAgent.electrocuted == true ||
                        otherAgent.listeningToAgentsJoke != null ||
                        otherAgent.isOperating == true ||
                        otherAgent.disappeared == true ||
                        otherAgent.interactingAgent != null ||
                        otherAgent.isPlayer > 0 ||
                        otherAgent.challengedToFight != 0)
                    {
                        interactingWithCounter = false;
                    }
                }
            }
            else
            {
                interactingWithCounter = false;
            }
        }
        else
        {
            interactingWithCounter = false;
        }

        return interactingWithCounter;
    }

    /// <summary>
    /// Removes the leaving object, mapping agent colliders to their sprite as EnterRange does, then
    /// starts a two-frame rescan so the overlaps that remain get a new closest target. The rescan
    /// is skipped while the agent has vanished or is being reverted, or while this object is
    /// inactive, because Unity cannot start a coroutine on an inactive GameObject.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        GameObject myobject = other.gameObject;
        if (other.gameObject.CompareTag("AgentSprite"))
        {
            myobject = other.GetComponent<AgentColliderBox>().objectSprite.go;
        }

        ExitRange(myobject);

        if (!agent.disappeared && go.activeSelf && !agent.revertingAgent)
            StartCoroutine(RefreshMe());
        
    }//ontriggerexit2d

    /// <summary>
    /// Keeps doRefresh on for two frames so OnTriggerStay2D rescans each overlap. Setting it again
    /// after the first yield keeps it on for the second frame even if another running RefreshMe
    /// turned it off in between.
    /// </summary>
    public IEnumerator RefreshMe()
    {
        doRefresh = true;
        yield return null;
        doRefresh = true;
        yield return null;
        doRefresh = false;
    }

    /// <summary>
    /// Forgets an object that left the trigger. It removes the object from TriggerList, turns its
    /// outline Off for this agent (errors are ignored), and clears highlightedObject and whichever
    /// closest reference pointed at it. If the object was the interaction target, the interaction
    /// is ended, except that a player who is not the server leaves agent targets alone. A null
    /// argument only removes one null entry.
    /// </summary>
    public void ExitRange(GameObject myObject)
    {
        if (myObject == null)
        {
            TriggerList.Remove(myObject);
        }
        else if (myObject.CompareTag("ObjectRealSprite") || myObject.CompareTag("AgentSprite") || myObject.CompareTag("ItemImage"))
        {
            TriggerList.Remove(myObject);

            try
            {
                myObject.GetComponent<ObjectSprite>().SetHighlight("Off", agent);
            }
            catch { }

            highlightedObject = null;

            if (interactionObject != null)
            {
                if (gc.serverPlayer || myObject.CompareTag("AgentSprite") == false)
                {
                    if (myObject == interactionObject)
                    { //stop interaction with something you lose grasp of
                        ExitRangeStopInteract();
                    }
                }
            }

            if (closestItem == myObject)
            {
                closestItem = null;
            }
            else if (closestObject == myObject)
            {
                closestObject = null;
            }
        }
    }

    /// <summary>
    /// Ends the current interaction when the agent goes out of range, unless it is a far
    /// interaction; interactionObject must be non-null. The target's interactingAgent is set to
    /// this agent, and exitingRange is raised only for the duration of the StopInteraction call.
    /// </summary>
    public void ExitRangeStopInteract()
    {
        if (interactingFar == false)
        {
            if (interactionObject.CompareTag("ObjectRealSprite"))
            {
                PlayfieldObject thePlayfieldObject = interactionObject.transform.parent.GetComponent<PlayfieldObject>();
                thePlayfieldObject.exitingRange = true;
                thePlayfieldObject.interactingAgent = agent;
                thePlayfieldObject.StopInteraction();
                thePlayfieldObject.exitingRange = false;
            }
            else if (interactionObject.CompareTag("AgentSprite"))
            {
                PlayfieldObject thePlayfieldObject = interactionObject.GetComponent<ObjectSprite>().playFieldObject;
                thePlayfieldObject.exitingRange = true;
                thePlayfieldObject.interactingAgent = agent;
                thePlayfieldObject.StopInteraction();
                thePlayfieldObject.exitingRange = false;
            }
        }
    }

    /// <summary>
    /// Empties TriggerList by passing its first entry to ExitRange again and again. The foreach
    /// only fetches that entry and breaks before the list changes, so the enumerator is never used
    /// after a removal. Each pass removes at most one entry, so one call clears at most 50 entries.
    /// </summary>
    public void ExitRangeAll()
    {
        for (int i = 0; TriggerList.Count > 0 && i < 50; i++)
        {
            foreach (GameObject item in TriggerList)
            {
                ExitRange(item);
                break;
            }
        }
    }

    /// <summary>
    /// Checks whether this agent may start an interaction with otherAgent. It uses the same state
    /// tests as the outline pass, plus no goals, jobCode Ruckus, already engaged with someone,
    /// commanded by another agent, and being a player that is not a ghost. Only when all of these
    /// pass does it test whether the two can understand each other; if they cannot, this agent says
    /// CantSpeakEnglish and false is returned, so that line is spoken only for an otherwise valid
    /// target.
    /// </summary>
    public bool CanInteractWithAgent(Agent otherAgent)
    {
        relStatus status = otherAgent.relationships.GetRelCode(agent);

        if (otherAgent.dead == true)
        {
            return false;
        }
        else if (otherAgent.brain.Goals.Count == 0)
        {
            return false;
        }
        else if (otherAgent.mostRecentGoalCode == goalType.Battle && otherAgent.questGiverQuest == null ||
            (otherAgent.mostRecentGoalCode == goalType.Flee && otherAgent.questGiverQuest == null && status != relStatus.Aligned) ||
            (otherAgent.mostRecentGoalCode == goalType.FleeDanger && otherAgent.questGiverQuest == null && status != relStatus.Aligned) ||
            otherAgent.mostRecentGoalCode == goalType.WalkToExit ||
            (status == relStatus.Hostile && otherAgent.isPlayer == 0) ||
            otherAgent.jobCode == jobType.Ruckus ||
            otherAgent.canWarn != null && otherAgent.gangLeader == false && otherAgent.copBot == false ||
            otherAgent.frozen == true || otherAgent.dizzy == true || otherAgent.electrocuted == true ||
            otherAgent.listeningToAgentsJoke != null ||
            otherAgent.isOperating == true ||
            otherAgent.disappeared == true ||
            otherAgent.oma.hidden == true ||
            otherAgent.interactingAgent != null ||
            otherAgent.commander != null && otherAgent.commander != agent ||
            otherAgent.isPlayer > 0 && otherAgent.ghost == false ||
            otherAgent.challengedToFight != 0)
        {
            return false;
        }

        if (agent.CanUnderstandEachOther(otherAgent,true,true) == false)
        {
            agent.SayDialogue("CantSpeakEnglish");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Settles an interaction request from this helper's agent against the target's current state
    /// and reports back through agent.objectMult with InteractSuccess or InteractFail. The target
    /// must be active, with nobody interacting with it. An item goes straight to Item.Interact
    /// unless it is already being picked up, in which case nothing is reported. A real object must
    /// not be destroyed or being destroyed, and an agent must be alive and not being arrested or
    /// bitten.
    /// </summary>
    public void ClientInteract(PlayfieldObject myObject)
    {
        Debug.Log("ClientInteract: " + agent + " - " + myObject);

        if (myObject.interactingAgent == null && myObject.someoneInteracting == false && myObject.go.activeSelf == true)
        {
            if (myObject.playfieldObjectType == "Item")
            {
                Item myItem = (Item)myObject;
                if (myItem.pickingUp == false)
                {
                    myItem.Interact(agent);
                }
            }
            else if (myObject.playfieldObjectType == "ObjectReal")
            {
                ObjectReal myObjectReal = (ObjectReal)myObject;
                if (myObjectReal.destroyed == false && myObjectReal.destroying == false)
                {
                    // A counter also reserves its counter agent. The request fails if that agent
                    // is busy or canInteractCounter rejects it; otherwise both the counter agent
                    // and the object are marked as engaged by this agent before success is
                    // reported.
                    if (myObjectReal.counterAgent != null)
                    {
                        if (myObject.counterAgent.someoneInteracting || canInteractCounter(myObject) == false)
                        {
                            agent.objectMult.InteractFail(myObject);
                            return;
                        }

                        myObjectReal.counterAgent.interactingAgent = agent;
                        myObjectReal.counterAgent.someoneInteracting = true;
                    }

                    // On success, the object is marked as taken by this agent, gc.playerAgent
                    // re-checks item use against it, and this helper's trigger box is widened to
                    // 1.7 by 1.7 units.
                    agent.objectMult.InteractSuccess(myObjectReal);
                    myObject.interactingAgent = agent;
                    myObject.someoneInteracting = true;
                    gc.playerAgent.SetCheckUseWithItemsAgain(myObjectReal);
                    boxCollider2D.size = new Vector2(1.7f, 1.7f);
                }
                else
                {
                    agent.objectMult.InteractFail(myObject);
                }
            }
            else if (myObject.playfieldObjectType == "Agent")
            {
                Agent otherAgent = (Agent)myObject;
                if (otherAgent.dead == false && otherAgent.gettingArrestedByAgent == null && otherAgent.objectMult.gettingBitByAgent == null)
                {
                    agent.objectMult.InteractSuccess(otherAgent);
                    otherAgent.interactingAgent = agent;
                    otherAgent.someoneInteracting = true;
                    boxCollider2D.size = new Vector2(1.7f, 1.7f);
                }
                else
                {
                    agent.objectMult.InteractFail(myObject);
                }
            }
        }
        else
        {
            agent.objectMult.InteractFail(myObject);
        }
    }

    /// <summary>
    /// Runs after a new interaction starts. If only interactionObject is known, it looks up the
    /// matching component by tag (ObjectReal on the parent or grandparent, Item on the parent,
    /// Agent through ObjectSprite). It then shows the name display for this agent and turns the
    /// target's outline Off.
    /// </summary>
    public void AfterInteract(PlayfieldObject otherObject)
    {
        if (interactionObject != null && interactionAgent == null && interactionObjectReal == null && interactionItem == null)
        {
            if (interactionObject.CompareTag("ObjectRealSprite"))
            {
                interactionObjectReal = interactionObject.transform.parent.GetComponent<ObjectReal>();

                if (interactionObjectReal == null)
                {
                    interactionObjectReal = interactionObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
                }
            }
            else if (interactionObject.CompareTag("ItemImage"))
            {
                interactionItem = interactionObject.transform.parent.GetComponent<Item>();
            }
            else if (interactionObject.CompareTag("AgentSprite"))
            {
                interactionAgent = interactionObject.GetComponent<ObjectSprite>().agent;
            }
        }

        if (interactionObjectReal != null)
        {
            agent.worldSpaceGUI.ShowObjectNameDisplay();
            interactionObjectReal.SetObjectNameDisplay(agent);
            interactionObjectReal.objectSprite.SetHighlight("Off", agent);
            highlightedObject = null;
        }
        else if (interactionAgent != null)
        {
            agent.worldSpaceGUI.ShowObjectNameDisplay();
            agent.worldSpaceGUI.objectNameDisplayText.text = interactionAgent.agentRealName;
            interactionAgent.objectSprite.SetHighlight("Off", agent);
            highlightedObject = null;

            // for counter objectreals
            ObjectReal otherObjectReal = null;
            // For an agent target, otherObject also loses its outline when it is a Counter or Bars
            // ObjectReal; otherObject may be null, and then only the agent is affected.
            if (otherObject != null)
            {
                otherObjectReal = otherObject.GetComponent<ObjectReal>();
            }

            if (otherObjectReal != null)
            {
                if (otherObjectReal.objectName == "Counter" || otherObjectReal.objectName == "Bars")
                {
                    otherObjectReal.objectSprite.SetHighlight("Off", agent);
                }
            }
        }
    }

    /// <summary>
    /// Upkeep done on each call: ends interactions the agent has walked away from, prunes destroyed
    /// entries, handles the Interact key, lets controller players leave a transparent inventory,
    /// and resets one-update flags. A multiplayer client that only sends an interact command
    /// returns early and skips the rest of that call.
    /// </summary>
    public void UpdateInteractionHelper()
    {
        bool didPressedInteractButton = false;

        #region ExitRange if too far
        // Being more than 2 units from the target ends the interaction through
        // ExitRangeStopInteract, which does nothing for far interactions.
        if (interactionObject != null)
        {
            if (Vector2.Distance(agent.tr.position, interactionObject.transform.position) > 2)
            { // isn't set to true until the first frame of interaction
                ExitRangeStopInteract();
            }
        }
        #endregion

        #region ExitRange if Destroyed
        // Destroyed objects compare equal to null in Unity, so their leftover entries are removed
        // here.
        for (int i = 0; i < TriggerList.Count; i++)
        {
            if (TriggerList[i] == null)
            {
                TriggerList.Remove(TriggerList[i]);
            }
        }
        #endregion

        #region Pick Up Item/Interact With Object
        bool interacted = false;

        // The key is read only when no menus, character screens or quest sheet are open, no
        // interface was just closed or is animating, nothing was just thrown or targeted, no
        // interaction is running or ended far away this update, the agent is alive and not
        // mid-attack, and something is in range.
        if (gc.mainGUI.openedCharacterSelect == false && agent.mainGUI.openedScrollingMenu == false && agent.mainGUI.openedScrollingMenuPersonal == false &&
            agent.mainGUI.openedCharacterCreation == false && agent.mainGUI.openedQuestSheet == false &&
            (agent.controllerType != "Keyboard" || agent.mainGUI.invInterface.transparentInventory == true || agent.mainGUI.openedInventory == false) && //controller require leaving inventory
            agent.mainGUI.invInterface.justClosedInterface == false &&
            agent.mainGUI.invInterface.justPressedInteract == false && agent.mainGUI.invInterface.justClosedMainMenu == false &&
            agent.mainGUI.invInterface.thrownItem == null && agent.mainGUI.showingTarget == false &&
            justThrewItem == false && gc.menuGUI.onMenu == false &&
            interactionObject == null && agent.wasInteractingFar == false && agent.mainGUI.interfaceAnimsPlaying == 0 && agent.melee.attackAnimPlaying == false &&
            TriggerList.Count > 0 && agent.dead == false)
        {
            if (gc.playerControl.keyCheck(buttonType.Interact, agent))
            {
                didPressedInteractButton = true;
                // A closest item always wins over closestObject, and it is used only if nobody is
                // interacting with it. A multiplayer client checks inventory room itself and
                // either sends the interact command by network ID or gives the full-inventory
                // response; everyone else interacts directly.
                if (closestItem != null)
                {
                    PlayfieldObject thePlayfieldObject = closestItem.transform.parent.GetComponent<PlayfieldObject>();

                    if (thePlayfieldObject.interactingAgent == null && thePlayfieldObject.someoneInteracting == false)
                    {
                        if (gc.multiplayerMode == true && gc.serverPlayer == false)
                        {
                            Item theItem = (Item)thePlayfieldObject;
                            if (agent.inventory.hasEmptySlotForItem(theItem.invItem) == true)
                            {
                                Debug.Log("CmdInteract Item");
                                agent.objectMult.CallCmdInteract(thePlayfieldObject.objectNetID);
                            }
                            else
                            {
                                agent.inventory.PlayerFullResponse(agent);
                            }
                        }
                        else
                        {
                            thePlayfieldObject.Interact(agent);
                        }
                        // Either way the item counts as handled, and a two-frame rescan picks the
                        // next target.
                        interacted = true;
                        StartCoroutine(RefreshMe());
                    }
                }
                else if (closestObject != null)
                {
                    ObjectReal interactableObjectReal = null;

                    // An agent's interactable flag is read from its ObjectSprite, and a real
                    // object's from its parent PlayfieldObject.
                    if (closestObject.CompareTag("ObjectRealSprite") || closestObject.CompareTag("AgentSprite"))
                    {
                        bool otherObjectInteractable = false;

                        if (interactionObject != null && closestObject == interactionObject)
                        { // prevent interaction canceling
                        }
                        else if (closestObject.CompareTag("AgentSprite"))
                        {
                            if (closestObject.GetComponent<ObjectSprite>().playFieldObject.interactable)
                            {
                                otherObjectInteractable = true;
                            }
                        }
                        else if (closestObject.transform.parent.GetComponent<PlayfieldObject>().interactable)
                        {
                            otherObjectInteractable = true;
                        }

                        if (otherObjectInteractable)
                        {
                            // Each check below can veto the interaction, and later checks can
                            // override earlier ones: hoisting blocks everything except a Door,
                            // turning a Door back on even if a check above refused it, and the
                            // CantInteract trait blocks agents and every object except Elevator
                            // and Podium, with a spoken line.
                            bool canInteractWithObject = true;

                            if (closestObject.CompareTag("AgentSprite"))
                            {
                                Agent otherAgent = closestObject.GetComponent<ObjectSprite>().agent;
                                canInteractWithObject = CanInteractWithAgent(otherAgent);
                            }
                            else if (closestObject.CompareTag("ObjectRealSprite"))
                            {
                                interactableObjectReal = closestObject.transform.parent.GetComponent<ObjectReal>();
                                if (interactableObjectReal == null)
                                {
                                    interactableObjectReal = closestObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
                                }

                                // A real object must be free, open to interaction, not commanded
                                // by another agent, and not a counter or bars while another
                                // interaction is running.
                                if (interactableObjectReal.someoneInteracting
                                    || interactableObjectReal.interactingAgent != null
                                    || interactableObjectReal.tempNoInteractions
                                    || (interactableObjectReal.commander != null && interactableObjectReal.commander != agent)
                                    || (interactionObject != null && (interactableObjectReal.objectName == "Counter" || interactableObjectReal.objectName == "Bars"))
                                    )
                                {
                                    canInteractWithObject = false;
                                }
                            }

                            // Nothing can be started from more than 1.5 units from the sprite.
                            // Example: a target 1.6 units away is refused even though the scan
                            // chose it as closest.
                            if (Vector2.Distance(agent.tr.position, closestObject.transform.position) > 1.5f)
                            {
                                canInteractWithObject = false;
                            }

                            if (agent.isHoisting == true)
                            {
                                canInteractWithObject = false;

                                if (interactableObjectReal != null)
                                {
                                    if (interactableObjectReal.objectName == "Door")
                                    {
                                        Door theDoor = (Door)interactableObjectReal;

                                        canInteractWithObject = true;
                                    }
                                }
                            }

                            if (agent.statusEffects.hasTrait("CantInteract"))
                            {
                                if (interactableObjectReal != null)
                                {
                                    if (interactableObjectReal.objectName != "Elevator" && interactableObjectReal.objectName != "Podium")
                                    {
                                        agent.SayDialogue("CantInteract");
                                        canInteractWithObject = false;
                                    }
                                }
                                else
                                {
                                    agent.SayDialogue("CantInteract");
                                    canInteractWithObject = false;
                                }
                            }

                            // Counters and bars are checked last, through the agent standing
                            // behind them.
                            if (canInteractWithObject == true && interactableObjectReal != null)
                            {
                                if (interactableObjectReal.objectName == "Counter" || interactableObjectReal.objectName == "Bars")
                                {
                                    canInteractWithObject = canInteractCounter(interactableObjectReal);
                                }
                            }

                            if (canInteractWithObject)
                            {
                                // Any other running interaction is stopped before the new target
                                // is recorded.
                                if (interactionObject != null)
                                {
                                    if (closestObject != interactionObject)
                                    { // for X Height
                                        if (interactionObject.CompareTag("AgentSprite"))
                                        {
                                            interactionObject.GetComponent<ObjectSprite>().playFieldObject.StopInteraction();
                                        }
                                        else
                                        {
                                            interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
                                        }
                                    }
                                }

                                interactionObject = closestObject;
                                previousInteractionObject = closestObject;

                                // Any visible gun is hidden before the interaction starts.
                                if (agent.gun.visibleGun != null)
                                {
                                    agent.gun.HideGun();
                                }

                                PlayfieldObject thePlayfieldObject = null;

                                if (closestObject.CompareTag("AgentSprite"))
                                {
                                    thePlayfieldObject = closestObject.GetComponent<ObjectSprite>().playFieldObject;
                                }
                                else
                                {
                                    thePlayfieldObject = closestObject.transform.parent.GetComponent<PlayfieldObject>();
                                }


                                // A multiplayer client not in clientControlling mode leaves the
                                // result to the command it sends. For targets with
                                // immediateInteractions it also runs InteractImmediate locally;
                                // otherwise it only sends the command and returns, skipping
                                // AfterInteract and the finishing steps. Simple objects are
                                // identified by position and others by objectNetID, and
                                // interactingLimbo starts at 0.1 in both cases.
                                if (gc.multiplayerMode == true && gc.serverPlayer == false && thePlayfieldObject.immediateInteractions == true && gc.clientControlling == false)
                                {
                                    thePlayfieldObject.InteractImmediate(agent);
                                    interactingLimbo = 0.1f;

                                    if (thePlayfieldObject.simpleObject)
                                    {
                                        agent.objectMult.CallCmdInteractSimpleObject(thePlayfieldObject.tr.position);
                                    }
                                    else
                                    {
                                        agent.objectMult.CallCmdInteract(thePlayfieldObject.objectNetID);
                                    }
                                }
                                else
                                {
                                    if (gc.multiplayerMode == true && gc.serverPlayer == false && gc.clientControlling == false)
                                    {
                                        interactingLimbo = 0.1f;

                                        if (thePlayfieldObject.simpleObject)
                                        {
                                            agent.objectMult.CallCmdInteractSimpleObject(thePlayfieldObject.tr.position);
                                        }
                                        else
                                        {
                                            agent.objectMult.CallCmdInteract(thePlayfieldObject.objectNetID);
                                        }

                                        return;
                                    }

                                    // The host, single-player and client-controlled cases run the
                                    // interaction directly. AfterInteract then sets up the name
                                    // display and outlines; interactableObjectReal is null for
                                    // agent targets.
                                    thePlayfieldObject.Interact(agent);
                                }
                                interacted = true;
                                AfterInteract(interactableObjectReal);
                            }
                        }
                    }
                }
            }
        }

        if (interacted == false)
        {
            // For a non-keyboard player with the transparent inventory open, an Interact press
            // that started nothing leaves transparent mode. justPressedInteract then keeps the
            // next update from using the key for an interaction. If no press was recorded above,
            // the key is checked again here.
            if (agent.controllerType != "Keyboard" && agent.mainGUI.invInterface.transparentInventory == true && agent.mainGUI.openedInventory == true)
            {
                bool leaveInventory = false;
                if (didPressedInteractButton)
                {
                    leaveInventory = true;
                }
                else if (gc.playerControl.keyCheck(buttonType.Interact, agent))
                {
                    leaveInventory = true;
                }

                if (leaveInventory)
                {
                    agent.mainGUI.invInterface.transparentInventory = false;
                    agent.mainGUI.invInterface.justPressedInteract = true;
                }
            }
        }

        #endregion

        #region Stop Interacting With Counter/Close Door
        if (interactionObject != null)
        {
            // A counter interaction ends once the agent leaves a square reaching 1.6 units from
            // the target on each axis. Example: with the target at (10,5), an agent at (11.7,5) is
            // past 11.6 on x, so the interaction stops.
            if (interactingCounter == true)
            {
                if (agent.tr.position.x > interactionObject.transform.position.x + 1.6f ||
                   agent.tr.position.x < interactionObject.transform.position.x - 1.6f ||
                   agent.tr.position.y > interactionObject.transform.position.y + 1.6f ||
                   agent.tr.position.y < interactionObject.transform.position.y - 1.6f)
                {
                    if (interactionObject.CompareTag("AgentSprite"))
                    {
                        interactionObject.GetComponent<ObjectSprite>().playFieldObject.StopInteraction();
                    }
                    else
                    {
                        interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
                    }
                }
            }

            // A far interaction uses a 30-unit square in the same way.
            if (interactingFar == true)
            {
                if (agent.tr.position.x > interactionObject.transform.position.x + 30 ||
                   agent.tr.position.x < interactionObject.transform.position.x - 30 ||
                   agent.tr.position.y > interactionObject.transform.position.y + 30 ||
                   agent.tr.position.y < interactionObject.transform.position.y - 30)
                {
                    if (interactionObject.CompareTag("AgentSprite"))
                    {
                        interactionObject.GetComponent<ObjectSprite>().playFieldObject.StopInteraction();
                    }
                    else
                    {
                        interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
                    }
                }
            }
        }
        #endregion

        #region Finish
        // Both flags last for one update only.
        justThrewItem = false;
        agent.wasInteractingFar = false;

        previousAgentPos = agent.tr.position;

        // Once started, interactingLimbo counts elapsed frame time. Starting from 0.1, it passes 5
        // after about 4.9 seconds of updates and drops back to 0.
        if (interactingLimbo > 0)
        {
            interactingLimbo += Time.deltaTime;

            if (interactingLimbo > 5)
            {
                interactingLimbo = 0;
            }
        }
        #endregion
    }
}
