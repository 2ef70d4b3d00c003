/*
 * Moves keyboard or gamepad focus around the quest UI and through the object-button menu, by
 * changing the shared curSelected field. QuestButtonSelect reads the name of the focused element
 * and the name of its parent slot, and picks a neighbour in a fixed layout. QuestSlot1 to
 * QuestSlot3 are stacked top to bottom and QuestSlot4 sits to their east. Each slot has an
 * instruction row above a reward row, and the second element of each row is optional. After the
 * move it refreshes the tooltip. KeyboardNav moves N and S through findSelectable only under
 * several gates, and its two alreadyPressing flags carry a held stick from one frame to the next.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Takes "N", "S", "E" or "W" and overwrites curSelected with the neighbour of the focused
    /// element. curSelected must be non-null and parented to a quest slot. A direction with no
    /// case, an element name with no case, or a slot name with no case leaves the selection
    /// unchanged, but the tooltip is still refreshed. An optional neighbour, meaning
    /// InstructionItem2, Reward2 or slot 4's first item, is used only when its activeSelf is true;
    /// otherwise a fallback is chosen or nothing happens.
    /// </summary>
    public void QuestButtonSelect(string myDir)
    {
        // The outer switch chooses by the parent slot's name and the inner switch by the element's
        // own name. The parent slot is needed because every slot reuses the same child names.
        string myQuestSlot = curSelected.transform.parent.name;  // prev slot
        // GameObject.Find returns only active objects, so all four slots must be active in the
        // hierarchy or .transform throws. Transform.Find further down also finds inactive
        // children, which is why the activeSelf checks on them work.
        Transform questSlot1 = GameObject.Find("QuestSlot1").transform;
        Transform questSlot2 = GameObject.Find("QuestSlot2").transform;
        Transform questSlot3 = GameObject.Find("QuestSlot3").transform;
        Transform questSlot4 = GameObject.Find("QuestSlot4").transform;

        // Neighbour layout per slot: InstructionItem1 and InstructionItem2 on the top row,
        // QuestReward1 and QuestReward2 below them, each second element optional.
        switch (myQuestSlot)
        {
            // Top slot. N from its instruction row has no target, so focus stays put. W from the
            // left column has no target either.
            case "QuestSlot1":
                switch (curSelected.name)
                {
                    case "QuestInstructionItem1":
                        switch (myDir)
                        {
                            case "N":
                                break;
                            case "S":
                                // S moves straight down to the reward under it. QuestReward1 is
                                // always used here, with no activeSelf check.
                                curSelected = questSlot1.Find("QuestReward1").GetComponent<Selectable>();
                                break;
                            case "E":
                                // E prefers the second instruction item of this slot. If it is
                                // hidden, focus jumps across to slot 4's first item. If both are
                                // hidden, focus stays.
                                if (questSlot1.Find("QuestInstructionItem2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot1.Find("QuestInstructionItem2").GetComponent<Selectable>();
                                }
                                else if (questSlot4.Find("QuestInstructionItem1").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "W":
                                break;                           
                        }
                        break;
                    // Second column of slot 1's top row. It is only reachable when that item is
                    // active.
                    case "QuestInstructionItem2":
                        switch(myDir)
                        {
                            case "N":
                                break;
                            case "S":
                                // Stays in the second column when slot 1 has a second reward;
                                // otherwise drops diagonally to the first reward so S never lands
                                // on a hidden element.
                                if (questSlot1.Find("QuestReward2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot1.Find("QuestReward2").GetComponent<Selectable>();
                                }
                                else
                                {
                                    curSelected = questSlot1.Find("QuestReward1").GetComponent<Selectable>();
                                }
                                break;
                            case "E":
                                // E skips straight to slot 4, because nothing else lies east of
                                // the second column.
                                if (questSlot4.Find("QuestInstructionItem1").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "W":
                                // W returns to column one of the same row.
                                curSelected = questSlot1.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                        }
                        break;
                    case "QuestReward1":
                        switch (myDir)
                        {
                            case "N":
                                // N goes back up to the first instruction item of the same slot.
                                curSelected = questSlot1.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                            case "S":
                                // S crosses from slot 1's reward row into slot 2's instruction
                                // row. No check is made here, so slot 2's first item is assumed to
                                // exist.
                                curSelected = questSlot2.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                            case "E":
                                // Same east rule as the instruction row: second reward first, then
                                // slot 4's first item, else no move.
                                if (questSlot1.Find("QuestReward2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot1.Find("QuestReward2").GetComponent<Selectable>();
                                }
                                else if (questSlot4.Find("QuestInstructionItem1").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "W":
                                break;
                        }
                        break;
                    case "QuestReward2":
                        switch (myDir)
                        {
                            case "N":
                                // N keeps the column when the second instruction item is active.
                                // For example, with InstructionItem2 hidden, N from QuestReward2
                                // lands on InstructionItem1.
                                if (questSlot1.Find("QuestInstructionItem2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot1.Find("QuestInstructionItem2").GetComponent<Selectable>();
                                }
                                else
                                {
                                    curSelected = questSlot1.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "S":
                                // S into slot 2 keeps the second column when slot 2 shows a second
                                // instruction item, and falls back to its first item otherwise.
                                if (questSlot2.Find("QuestInstructionItem2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot2.Find("QuestInstructionItem2").GetComponent<Selectable>();
                                }
                                else
                                {
                                    curSelected = questSlot2.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "E":
                                if (questSlot4.Find("QuestInstructionItem1").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "W":
                                curSelected = questSlot1.Find("QuestReward1").GetComponent<Selectable>();
                                break;
                        }
                        break;
                    // Only handled under QuestSlot1. Every direction resolves to slot 1's first
                    // instruction item, so a FakeSlot under any other parent does not move.
                    case "FakeSlot":    // Slot is inactive, go to first Quest item
                        switch (myDir)
                        {
                            case "N":
                                curSelected = questSlot1.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                            case "S":
                                curSelected = questSlot1.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                            case "E":
                                curSelected = questSlot1.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                            case "W":
                                curSelected = questSlot1.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                        }
                        break;
                }
                break;
            // Middle slot, with the same in-slot moves as slot 1. N from its instruction row goes
            // up to slot 1's reward row, and S from its reward row goes down to slot 3.
            case "QuestSlot2":
                switch (curSelected.name)
                {
                    case "QuestInstructionItem1":
                        switch (myDir)
                        {
                            case "N":
                                // N lands on slot 1's first reward, the element directly above in
                                // column one.
                                curSelected = questSlot1.Find("QuestReward1").GetComponent<Selectable>();
                                break;
                            case "S":
                                curSelected = questSlot2.Find("QuestReward1").GetComponent<Selectable>();
                                break;
                            case "E":
                                if (questSlot2.Find("QuestInstructionItem2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot2.Find("QuestInstructionItem2").GetComponent<Selectable>();
                                }
                                else if (questSlot4.Find("QuestInstructionItem1").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "W":
                                break;
                        }
                        break;
                    case "QuestInstructionItem2":
                        switch (myDir)
                        {
                            case "N":
                                // N keeps column two if slot 1 shows a second reward, else falls
                                // back to slot 1's first reward.
                                if (questSlot1.Find("QuestReward2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot1.Find("QuestReward2").GetComponent<Selectable>();
                                }
                                else
                                {
                                    curSelected = questSlot1.Find("QuestReward1").GetComponent<Selectable>();
                                }
                                break;
                            case "S":
                                // S within the slot keeps column two when QuestReward2 is active,
                                // otherwise QuestReward1.
                                if (questSlot2.Find("QuestReward2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot2.Find("QuestReward2").GetComponent<Selectable>();
                                }
                                else
                                {
                                    curSelected = questSlot2.Find("QuestReward1").GetComponent<Selectable>();
                                }
                                break;
                            case "E":
                                if (questSlot4.Find("QuestInstructionItem1").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "W":
                                // W from column two returns to column one of the same row.
                                curSelected = questSlot2.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                        }
                        break;
                    case "QuestReward1":
                        switch (myDir)
                        {
                            case "N":
                                curSelected = questSlot2.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                            case "S":
                                // S leaves slot 2 for slot 3's first instruction item, with no
                                // activeSelf check.
                                curSelected = questSlot3.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                            case "E":
                                // East order: second reward of this slot, then slot 4's first
                                // item, else stay.
                                if (questSlot2.Find("QuestReward2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot2.Find("QuestReward2").GetComponent<Selectable>();
                                }
                                else if (questSlot4.Find("QuestInstructionItem1").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "W":
                                break;
                        }
                        break;
                    case "QuestReward2":
                        switch (myDir)
                        {
                            case "N":
                                // N picks this slot's second instruction item if shown, else the
                                // first, so it never lands on a hidden element.
                                if (questSlot2.Find("QuestInstructionItem2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot2.Find("QuestInstructionItem2").GetComponent<Selectable>();
                                }
                                else
                                {
                                    curSelected = questSlot2.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "S":
                                // S keeps column two in slot 3 when its second instruction item is
                                // active.
                                if (questSlot3.Find("QuestInstructionItem2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot3.Find("QuestInstructionItem2").GetComponent<Selectable>();
                                }
                                else
                                {
                                    curSelected = questSlot3.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "E":
                                if (questSlot4.Find("QuestInstructionItem1").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "W":
                                // W stays in the reward row and moves to column one.
                                curSelected = questSlot2.Find("QuestReward1").GetComponent<Selectable>();
                                break;
                        }
                        break;
                }
                break;
            // Bottom slot of the stack. N from the instruction row goes up to slot 2's rewards,
            // and S from the reward row has no target.
            case "QuestSlot3":
                switch (curSelected.name)
                {
                    case "QuestInstructionItem1":
                        switch (myDir)
                        {
                            case "N":
                                // N into slot 2's first reward, with no activeSelf check.
                                curSelected = questSlot2.Find("QuestReward1").GetComponent<Selectable>();
                                break;
                            case "S":
                                curSelected = questSlot3.Find("QuestReward1").GetComponent<Selectable>();
                                break;
                            case "E":
                                if (questSlot3.Find("QuestInstructionItem2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot3.Find("QuestInstructionItem2").GetComponent<Selectable>();
                                }
                                else if (questSlot4.Find("QuestInstructionItem1").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "W":
                                break;
                        }
                        break;
                    case "QuestInstructionItem2":
                        switch (myDir)
                        {
                            case "N":
                                // Column two upward: slot 2's second reward if active, otherwise
                                // its first reward.
                                if (questSlot2.Find("QuestReward2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot2.Find("QuestReward2").GetComponent<Selectable>();
                                }
                                else
                                {
                                    curSelected = questSlot2.Find("QuestReward1").GetComponent<Selectable>();
                                }
                                break;
                            case "S":
                                // Drops to this slot's second reward if shown, else the first.
                                if (questSlot3.Find("QuestReward2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot3.Find("QuestReward2").GetComponent<Selectable>();
                                }
                                else
                                {
                                    curSelected = questSlot3.Find("QuestReward1").GetComponent<Selectable>();
                                }
                                break;
                            case "E":
                                // E from column two can only reach slot 4, and only when its first
                                // item is active.
                                if (questSlot4.Find("QuestInstructionItem1").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "W":
                                curSelected = questSlot3.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                        }
                        break;
                    case "QuestReward1":
                        switch (myDir)
                        {
                            case "N":
                                // N returns to the first instruction item of slot 3.
                                curSelected = questSlot3.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                            case "S":
                                // nothing, no more quest slots
                                break;
                            case "E":
                                // East order: second reward of this slot, then slot 4's first
                                // item, else no move.
                                if (questSlot3.Find("QuestReward2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot3.Find("QuestReward2").GetComponent<Selectable>();
                                }
                                else if (questSlot4.Find("QuestInstructionItem1").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "W":
                                break;
                        }
                        break;
                    case "QuestReward2":
                        switch (myDir)
                        {
                            case "N":
                                // N chooses the instruction item in the same column when it is
                                // active, otherwise column one.
                                if (questSlot3.Find("QuestInstructionItem2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot3.Find("QuestInstructionItem2").GetComponent<Selectable>();
                                }
                                else
                                {
                                    curSelected = questSlot3.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "S":
                                // nothing, no more quest slots
                                break;
                            case "E":
                                if (questSlot4.Find("QuestInstructionItem1").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "W":
                                // W returns to the first reward of this slot.
                                curSelected = questSlot3.Find("QuestReward1").GetComponent<Selectable>();
                                break;
                        }
                        break;
                }
                break;
            // East-side slot with nothing above it or to its east. W from either element of its
            // first column always goes to slot 1's first instruction item, whatever row it starts
            // in.
            case "QuestSlot4":
                switch (curSelected.name)
                {
                    case "QuestInstructionItem1":
                        switch (myDir)
                        {
                            // N has no target from slot 4's top row.
                            case "N":
                                break;
                            case "S":
                                // S drops to slot 4's first reward without checking activeSelf.
                                curSelected = questSlot4.Find("QuestReward1").GetComponent<Selectable>();
                                break;
                            case "E":
                                // E moves only if slot 4 has a second instruction item; otherwise
                                // focus stays.
                                if (questSlot4.Find("QuestInstructionItem2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem2").GetComponent<Selectable>();
                                }
                                break;
                            case "W":
                                // W from slot 4 always returns to the top of slot 1, not to slots
                                // 2 or 3.
                                curSelected = questSlot1.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                        }
                        break;
                    case "QuestInstructionItem2":
                        switch (myDir)
                        {
                            case "N":
                                break;
                            case "S":
                                // S keeps column two if slot 4 shows a second reward, else drops
                                // diagonally to the first.
                                if (questSlot4.Find("QuestReward2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestReward2").GetComponent<Selectable>();
                                }
                                else
                                {
                                    curSelected = questSlot4.Find("QuestReward1").GetComponent<Selectable>();
                                }
                                break;
                            // E from the last column has no target.
                            case "E":
                                break;
                            case "W":
                                curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                        }
                        break;
                    case "QuestReward1":
                        switch (myDir)
                        {
                            case "N":
                                // N goes up to slot 4's first instruction item.
                                curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                            // S has no target because nothing lies below slot 4.
                            case "S":
                                break;
                            case "E":
                                // E moves only when a second reward is shown.
                                if (questSlot4.Find("QuestReward2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestReward2").GetComponent<Selectable>();
                                }
                                break;
                            case "W":
                                // W from slot 4's reward row goes to slot 1's instruction row, not
                                // to slot 1's reward row.
                                curSelected = questSlot1.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                break;
                        }
                        break;
                    case "QuestReward2":
                        switch (myDir)
                        {
                            case "N":
                                // N keeps column two when the second instruction item is active,
                                // else goes to column one.
                                if (questSlot4.Find("QuestInstructionItem2").gameObject.activeSelf)
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem2").GetComponent<Selectable>();
                                }
                                else
                                {
                                    curSelected = questSlot4.Find("QuestInstructionItem1").GetComponent<Selectable>();
                                }
                                break;
                            case "S":
                                break;
                            case "E":
                                break;
                            case "W":
                                // W returns to column one of slot 4's reward row.
                                curSelected = questSlot4.Find("QuestReward1").GetComponent<Selectable>();
                                break;
                        }
                        break;
                }
                break;
        }

        // Runs after every branch, including the ones that left the selection unchanged, so the
        // tooltip always follows the focused element.
        InvSlot ivs = curSelected.GetComponent<InvSlot>();
        // Any exception raised while showing the tooltip for this slot falls back to hiding it.
        try
        {
            ivs.invInterface.ShowTooltip(Vector3.zero, ivs);
        }
        catch
        {
            ivs.invInterface.HideTooltip();
        }
    }

    /// <summary>
    /// Runs per frame and moves the selection N or S through the object-button menu. A move happens
    /// only when a d-pad direction is reported, the object buttons are open, and no latch flag is
    /// set. No quest sheet may be open and no quest notification may be active. The latch
    /// bookkeeping at the end then updates alreadyPressing and alreadyPressing2 for the next call.
    /// </summary>
    public void KeyboardNav()
    {
        // With no current selection there is nothing to move from, so only the latch bookkeeping
        // below runs.
        if (curSelected != null)
        {
            // Set when any player's quest sheet is open. In that case the object-button menu must
            // not take vertical input.
            bool anyOpen = false;
            // The first GUI's sheet is checked in every mode.
            if (gc.mainGUI.openedQuestSheet)
            {
                anyOpen = true;
            }

            // The second player's GUI is checked in co-op or four-player mode.
            if (gc.coopMode || gc.fourPlayerMode)
            {
                if (gc.mainGUI2.openedQuestSheet)
                {
                    anyOpen = true;
                }
            }

            // The third and fourth GUIs are checked only in four-player mode.
            if (gc.fourPlayerMode)
            {
                if (gc.mainGUI3.openedQuestSheet)
                {
                    anyOpen = true;
                }
                if (gc.mainGUI4.openedQuestSheet)
                {
                    anyOpen = true;
                }
            }

            // Both latch flags must be clear. This way a stick already held N or S when the menu
            // opened does not move the selection until it is released.
            if (dPadDir("N") && agent.worldSpaceGUI.openedObjectButtons && !alreadyPressing && !alreadyPressing2 && !anyOpen && !questNotification.isActiveAndEnabled)
            {
                Selectable nextSelectable = findSelectable("N");
                // The move sound plays only when findSelectable returns a different element, so
                // pressing at the end of the list is silent.
                if (curSelected != nextSelectable)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
                }
                // Assigned even when unchanged, so curSelected always holds findSelectable's
                // result after a valid press.
                curSelected = nextSelectable;
            }
            // Same gates and sound rule as the N case, for the opposite direction.
            if (dPadDir("S") && agent.worldSpaceGUI.openedObjectButtons && !alreadyPressing && !alreadyPressing2 && !anyOpen && !questNotification.isActiveAndEnabled)
            {
                Selectable nextSelectable = findSelectable("S");
                if (curSelected != nextSelectable)
                {
                    gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
                }
                curSelected = nextSelectable;
            }
        }

        // Holds the latch while the stick stays on N or S, marking the hold with alreadyPressing2.
        // Any other stick reading clears both flags, which re-enables movement on the following
        // frame. Trace: buttons closed with stick N sets alreadyPressing. The next frame opens the
        // buttons with the stick still N, which blocks the move and sets alreadyPressing2.
        // Releasing the stick clears both.
        if (alreadyPressing)
        {
            string curDir = gc.playerControl.GetAnalogNEWS(agent.isPlayer);
            if (curDir == "N" || curDir == "S")
            {
                alreadyPressing2 = true;
            }
            else
            {
                alreadyPressing = false;
                alreadyPressing2 = false;
            }
        }

        // While the object buttons are closed, the latch follows the stick directly, so a hold
        // that carries into the opening frame is already latched.
        if (!agent.worldSpaceGUI.openedObjectButtons)
        {
            string curDir = gc.playerControl.GetAnalogNEWS(agent.isPlayer);
            if (curDir == "N" || curDir == "S")
            {
                alreadyPressing = true;
            }
            else
            {
                alreadyPressing = false;
            }
        }
        else
        {
            // With the buttons open and no hold recorded in alreadyPressing2, the latch is
            // released. A hold that began before the menu opened still blocks input until the
            // stick leaves N and S.
            if (!alreadyPressing2)
            {
                alreadyPressing = false;
            }
        }
    }
}
