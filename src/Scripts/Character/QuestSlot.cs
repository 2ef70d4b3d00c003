/*
 * Shows one quest as a panel on the quest sheet: the instruction lines, item, object and character
 * portrait widgets, the reward, the status text and the action button. Start finds each child
 * widget by name, registers the six item slots with the main GUI and makes two portrait copies.
 * Start must run before any other method, because HideSlotAgent and SetupSlotAgent index the
 * arrays it creates. UpdateQuest picks the quest to show, either the other agent's giver or ender
 * quest or this slot's own myQuest. It colours the panel by which QuestSheet.questSlot entry holds
 * that quest, fills the widgets by quest type and sets the status and button. SetupSlotAgent draws
 * a portrait once and stores that in setSlotAgent until HideSlotAgent clears it, and PushedButton
 * accepts, completes or removes the quest according to its status.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;

public class QuestSlot : MonoBehaviour
{
  /// <summary>
  /// Cached GameController singleton, set in Start and used by almost every method for names,
  /// resources and player data.
  /// </summary>
  private GameController gc;
  public GameResources gr;
  public GameObject go;
  /// <summary>
  /// Not filled in this class; UpdateQuest only toggles these buttons, showing them for the
  /// player's own list and hiding them while another agent's quests are shown.
  /// </summary>
  public List<ChooseQuestButton> chooseQuestButtonList = new List<ChooseQuestButton>();
  public InvInterface invInterface;
  public Agent agent;
  /// <summary>
  /// Quest currently shown. UpdateQuest sets it from myQuest or from the other agent, and
  /// RealStartB clears it. PushedButton, MousedOver and SetupSlotAgent all read it.
  /// </summary>
  public Quest quest;
  public Quests quests;
  public Image questBackground;
  public Image questColorIndicator;
  public Transform questColorIndicatorTr;
  public CanvasGroup canvasGroup;
  public Image panelEdges;
  public Text questTitle;
  public Text questDescription;
  public Text questInstruction1;
  public Text questInstruction2;
  public Text questInstruction3;
  public Image questImage1;
  public Image questImage2;
  public Image questImage3;
  public InvSlot fakeSlot;
  public InvSlot questInstructionItem1;
  public GameObject questInstructionItem1Go;
  public InvSlot questInstructionItem2;
  public GameObject questInstructionItem2Go;
  public Text questStartingItems;
  public InvSlot questStartingItem1;
  public GameObject questStartingItem1Go;
  public InvSlot questStartingItem2;
  public GameObject questStartingItem2Go;
  public Text questRewards;
  public InvSlot questReward1;
  public GameObject questReward1Go;
  public InvSlot questReward2;
  public GameObject questReward2Go;
  public List<VectorLine> questLines = new List<VectorLine>();
  public List<InvSlot> invSlots = new List<InvSlot>();
  public List<GameObject> questLineObjects = new List<GameObject>();
  /// <summary>
  /// Two portrait copies built in Start. Index 0 sits under questImage1 and pairs with
  /// questInstructionItem1, index 1 sits under questImage2 and pairs with questInstructionItem2.
  /// </summary>
  public GameObject[] slotAgent;
  /// <summary>
  /// One flag per portrait. While a flag is true, SetupSlotAgent skips redrawing that portrait, and
  /// HideSlotAgent resets both flags to false.
  /// </summary>
  public bool[] setSlotAgent;
  public Text questStatus;
  public Text buttonText;
  public Button questActionButton;
  public Image questActionButtonImage;
  public GameObject questActionButtonGo;
  public GameObject questActionButtonReplacementTextGo;
  public Text questActionButtonReplacementText;
  public Text instructionText;
  public Text optionalText;
  /// <summary>
  /// Quest given to this slot from the player's own list. When set, it is shown in place of the
  /// other agent's quest.
  /// </summary>
  public Quest myQuest;
  public QuestSheet questSheet;
  public Material lineMaterial;
  public Texture lineTexture;
  /// <summary>
  /// Colour name chosen once in UpdateQuest from the slot index: "Red", "Blue", "Magenta" or
  /// "Yellow".
  /// </summary>
  public string slotColor;
  public Color32 blueBackground;
  public Color32 purpleBackground;
  public Color32 redBackground;
  public Color32 yellowBackground;
  public Color32 orangeBackground;
  private static Dictionary<string, int> gah;

  private void Start()
  {
    // Resolves shared services and child widgets. The QuestSheet must be this object's parent, and
    // an object tagged "Inventory" with an InvInterface must exist, or these lookups throw.
    this.gc = GameController.gameController;
    this.gr = this.gc.gameResources;
    this.go = this.gameObject;
    this.quests = this.gc.scriptObject.GetComponent<Quests>();
    this.questSheet = this.transform.parent.GetComponent<QuestSheet>();
    this.invInterface = GameObject.FindGameObjectWithTag("Inventory").GetComponent<InvInterface>();
    this.agent = this.gc.playerAgent;
    this.quest = (Quest) null;
    this.myQuest = (Quest) null;
    this.questBackground = this.transform.Find("QuestBackground").GetComponent<Image>();
    this.questColorIndicator = this.transform.Find("QuestColorIndicator").GetComponent<Image>();
    this.questColorIndicatorTr = this.questColorIndicator.transform;
    // Moves the colour indicator out of this slot and under the sheet's LineObjectNest. After
    // this, transform.Find("QuestColorIndicator") no longer finds it, so later code must use the
    // cached questColorIndicator reference.
    this.questColorIndicatorTr.SetParent(this.questSheet.transform.Find("LineObjectNest").transform);
    this.canvasGroup = this.GetComponent<CanvasGroup>();
    this.questTitle = this.transform.Find("QuestTitle").GetComponent<Text>();
    this.questDescription = this.transform.Find("QuestDescription").GetComponent<Text>();
    this.fakeSlot = this.transform.Find("FakeSlot").GetComponent<InvSlot>();
    this.panelEdges = this.transform.Find("PanelEdges").GetComponent<Image>();
    this.questInstruction1 = this.transform.Find("QuestInstruction1").GetComponent<Text>();
    this.questInstruction2 = this.transform.Find("QuestInstruction2").GetComponent<Text>();
    this.questInstruction3 = this.transform.Find("QuestInstruction3").GetComponent<Text>();
    this.questImage1 = this.transform.Find("QuestImage1").GetComponent<Image>();
    this.questImage2 = this.transform.Find("QuestImage2").GetComponent<Image>();
    this.questImage3 = this.transform.Find("QuestImage3").GetComponent<Image>();
    this.questInstructionItem1 = this.transform.Find("QuestInstructionItem1").GetComponent<InvSlot>();
    // Each of the six item slots is added both to this slot's invSlots list and to the main GUI's
    // AllSlots list, and is marked as a quest-item slot. The same three-step pattern repeats for
    // every slot below.
    this.invSlots.Add(this.questInstructionItem1);
    this.gc.mainGUI.AllSlots.Add(this.questInstructionItem1);
    this.questInstructionItem1Go = this.transform.Find("QuestInstructionItem1").gameObject;
    this.questInstructionItem1.slotType = "QuestItem";
    this.questInstructionItem1.slotTypeQuestItem = true;
    this.questInstructionItem2 = this.transform.Find("QuestInstructionItem2").GetComponent<InvSlot>();
    this.invSlots.Add(this.questInstructionItem2);
    this.gc.mainGUI.AllSlots.Add(this.questInstructionItem2);
    this.questInstructionItem2Go = this.transform.Find("QuestInstructionItem2").gameObject;
    this.questInstructionItem2.slotType = "QuestItem";
    this.questInstructionItem2.slotTypeQuestItem = true;
    this.optionalText = this.transform.Find("OptionalText").GetComponent<Text>();
    this.questStartingItems = this.transform.Find("QuestStartingItems").GetComponent<Text>();
    this.questStartingItem1 = this.transform.Find("QuestStartingItem1").GetComponent<InvSlot>();
    this.invSlots.Add(this.questStartingItem1);
    this.gc.mainGUI.AllSlots.Add(this.questStartingItem1);
    this.questStartingItem1Go = this.transform.Find("QuestStartingItem1").gameObject;
    this.questStartingItem1.slotType = "QuestItem";
    this.questStartingItem1.slotTypeQuestItem = true;
    this.questStartingItem2 = this.transform.Find("QuestStartingItem2").GetComponent<InvSlot>();
    this.invSlots.Add(this.questStartingItem2);
    this.gc.mainGUI.AllSlots.Add(this.questStartingItem2);
    this.questStartingItem2Go = this.transform.Find("QuestStartingItem2").gameObject;
    this.questStartingItem2.slotType = "QuestItem";
    this.questStartingItem2.slotTypeQuestItem = true;
    this.questRewards = this.transform.Find("QuestRewards").GetComponent<Text>();
    this.questReward1 = this.transform.Find("QuestReward1").GetComponent<InvSlot>();
    this.invSlots.Add(this.questReward1);
    this.gc.mainGUI.AllSlots.Add(this.questReward1);
    this.questReward1Go = this.transform.Find("QuestReward1").gameObject;
    this.questReward1.slotType = "QuestItem";
    this.questReward1.slotTypeQuestItem = true;
    this.questReward2 = this.transform.Find("QuestReward2").GetComponent<InvSlot>();
    this.invSlots.Add(this.questReward2);
    this.gc.mainGUI.AllSlots.Add(this.questReward2);
    this.questReward2Go = this.transform.Find("QuestReward2").gameObject;
    this.questReward2.slotType = "QuestItem";
    this.questReward2.slotTypeQuestItem = true;
    this.questStatus = this.transform.Find("QuestStatus").GetComponent<Text>();
    // The button label is the first child of QuestActionButton, so that child order must stay
    // fixed.
    this.buttonText = this.transform.Find("QuestActionButton").transform.GetChild(0).GetComponent<Text>();
    this.questActionButton = this.transform.Find("QuestActionButton").GetComponent<Button>();
    this.questActionButtonGo = this.transform.Find("QuestActionButton").gameObject;
    this.questActionButtonImage = this.questActionButtonGo.transform.Find("ButtonImage").GetComponent<Image>();
    this.questActionButtonReplacementTextGo = this.transform.Find("QuestActionButtonReplacementText").gameObject;
    this.questActionButtonReplacementText = this.questActionButtonReplacementTextGo.GetComponent<Text>();
    // The replacement text starts hidden. UpdateQuest shows it only when a completed retrieve-type
    // quest is viewed and the player lacks the item.
    this.questActionButtonReplacementTextGo.SetActive(false);
    // Dark tints at alpha 180 of 255, so the panel background stays partly see-through.
    this.blueBackground = new Color32((byte) 0, (byte) 36, (byte) 36, (byte) 180);
    this.purpleBackground = new Color32((byte) 36, (byte) 0, (byte) 36, (byte) 180);
    this.redBackground = new Color32((byte) 36, (byte) 0, (byte) 0, (byte) 180);
    this.yellowBackground = new Color32((byte) 36, (byte) 36, (byte) 0, (byte) 180);
    this.orangeBackground = new Color32((byte) 36, (byte) 36, (byte) 0, (byte) 180);
    this.slotAgent = new GameObject[2];
    this.setSlotAgent = new bool[2];
    this.questRewards.text = this.gc.nameDB.GetName("Reward", "Interface");
    // Only the object named QuestSlot4 keeps the "Optional" label. Every other slot turns the
    // label off.
    if (this.name == "QuestSlot4")
    {
      this.optionalText.text = this.gc.nameDB.GetName("Optional", "Interface");
    }
    else
    {
      this.optionalText.gameObject.SetActive(false);
    }
    // Each portrait copy is parented under its quest image, moved to that image's position and
    // given scale 1, so the inherited parent scale does not change its size.
    this.slotAgent[0] = Object.Instantiate<GameObject>(this.invInterface.slotAgent, this.questImage1.transform);
    this.slotAgent[0].transform.position = this.questImage1.transform.position;
    this.slotAgent[0].transform.localScale = new Vector3(1f, 1f, 1f);
    this.slotAgent[0].gameObject.SetActive(true);
    this.slotAgent[1] = Object.Instantiate<GameObject>(this.invInterface.slotAgent, this.questImage2.transform);
    this.slotAgent[1].transform.position = this.questImage2.transform.position;
    this.slotAgent[1].transform.localScale = new Vector3(1f, 1f, 1f);
    this.slotAgent[1].gameObject.SetActive(true);
    // Must come after both portraits exist, because HideSlotAgent switches off slotAgent[0] and
    // slotAgent[1] and would throw on an empty array entry.
    this.HideSlotAgent();
  }

  /// <summary>
  /// Resets per-run state without finding widgets again, so Start must already have run. It
  /// restores the reward heading because a MayorQuest display replaces it with the speech label.
  /// </summary>
  public void RealStartB()
  {
    this.agent = this.gc.playerAgent;
    this.quest = (Quest)null;
    this.myQuest = (Quest)null;
    this.HideSlotAgent();
    this.questRewards.text = this.gc.nameDB.GetName("Reward", "Interface");
  }

  /// <summary>
  /// Redraws the whole panel from the current quest and sheet state, and is safe to call
  /// repeatedly. The alpha is chosen first, then the quest, then the colour, then the widgets for
  /// that type, then the status and button.
  /// </summary>
  public void UpdateQuest()
  {
    // When another agent's quests are being shown, a slot that holds one of the player's own
    // quests is faded to 0.25.
    if ((Object)this.questSheet.otherAgent != (Object) null && this.myQuest != null)
      this.canvasGroup.alpha = 0.25f;
    else
      this.canvasGroup.alpha = 1f;
    // The quest in sheet slot 3 stays fully opaque at this step; the test at 206 can still fade
    // it.
    if (this.quest != null && (object) this.quest == (object) this.questSheet.questSlot[3].quest)
      this.canvasGroup.alpha = 1f;
    // flag is true when there is a quest to lay out, and chooses between the full layout branch
    // and the "no quests" branch.
    bool flag;
    // With another agent present and no own quest, that agent's giver quest is preferred over its
    // ender quest. If the agent has neither, quest keeps whatever it held before.
    if ((Object) this.questSheet.otherAgent != (Object) null && this.myQuest == null)
    {
      if (this.questSheet.otherAgent.questGiverQuest != null)
        this.quest = this.questSheet.otherAgent.questGiverQuest;
      else if (this.questSheet.otherAgent.questEnderQuest != null)
        this.quest = this.questSheet.otherAgent.questEnderQuest;
      flag = true;
    }
    else if (this.myQuest != null)
    {
      this.quest = this.myQuest;
      flag = true;
    }
    else
      flag = false;
    if (this.quest != null)
    {
      // Done and Failed quests are faded. While another agent is shown, any quest other than the
      // one in sheet slot 3 is also faded. Example: otherAgent is set, the quest is slot 0's and
      // its status is Accepted, so alpha becomes 0.25.
      if (this.quest.questStatus == "Done" || this.quest.questStatus == "Failed" || (object) this.quest != (object) this.questSheet.questSlot[3].quest && (Object) this.questSheet.otherAgent != (Object) null)
        this.canvasGroup.alpha = 0.25f;
      else
        this.canvasGroup.alpha = 1f;
    }
    // Runs only while the indicator has no sprite and loading is complete, so a slot's colour is
    // assigned once and kept on later calls. Quests are matched by reference against the four
    // sheet slots, so the slot index decides the colour.
    if ((Object) this.questColorIndicator.sprite == (Object) null && this.gc.loadComplete && this.quest != null)
    {
      if ((object) this.quest == (object) this.questSheet.questSlot[0].quest)
      {
        this.questColorIndicator.sprite = this.gr.minimapImages[6];
        this.slotColor = "Red";
        this.panelEdges.color = Color.red;
        this.questBackground.color = (Color) this.redBackground;
      }
      else if ((object) this.quest == (object) this.questSheet.questSlot[1].quest)
      {
        this.questColorIndicator.sprite = this.gr.minimapImages[8];
        this.slotColor = "Blue";
        this.panelEdges.color = Color.cyan;
        this.questBackground.color = (Color) this.blueBackground;
      }
      else if ((object) this.quest == (object) this.questSheet.questSlot[2].quest)
      {
        this.questColorIndicator.sprite = this.gr.minimapImages[9];
        this.slotColor = "Magenta";
        this.panelEdges.color = Color.magenta;
        this.questBackground.color = (Color) this.purpleBackground;
      }
      else if ((object) this.quest == (object) this.questSheet.questSlot[3].quest)
      {
        // The indicator for slot 3 is also mirrored here.
        this.questColorIndicator.sprite = this.gr.minimapImages[7];
        // Mirrors the indicator by negating its local x. This happens only once, because the
        // surrounding block runs only while the sprite is null; a second pass would flip it back.
        this.questColorIndicator.transform.localPosition = new Vector3(-this.questColorIndicator.transform.localPosition.x, this.questColorIndicator.transform.localPosition.y, this.questColorIndicator.transform.localPosition.z);
        this.slotColor = "Yellow";
        this.panelEdges.color = Color.yellow;
        this.questBackground.color = (Color) this.yellowBackground;
      }
    }
    if (flag)
    {
      this.questBackground.enabled = true;
      this.panelEdges.enabled = true;
      this.questColorIndicator.enabled = true;
      // The title is a fixed literal, not a nameDB lookup like the other labels.
      this.questTitle.text = "DESCRIPTION:\n";
      if ((object) this.quest == (object) this.questSheet.questSlot[3].quest)
        this.optionalText.text = this.gc.nameDB.GetName("Optional", "Interface");
      // Each quest type sets the instruction labels and decides what the two instruction slots
      // show. A slot can show an item, a world object (slotObject with type "Object") or an agent
      // portrait via SetupSlotAgent. A type not listed here leaves the widgets as the last call
      // set them.
      switch (this.quest.questType)
      {
        // Kill shows only the target agent, as portrait 0 in the first instruction slot, and
        // clears that slot's item.
        case "Kill":
          this.questInstruction1.text = this.gc.nameDB.GetName("Kill", "Interface") + ":";
          this.questInstructionItem1.item = (InvItem) null;
          this.SetupSlotAgent(0);
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = false;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (this.questInstructionItem2Go.activeSelf)
            this.questInstructionItem2Go.SetActive(false);
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          break;
        // KillAll is a text-only instruction with no colon, and both instruction slots are hidden.
        case "KillAll":
          this.questInstruction1.text = this.gc.nameDB.GetName("KillAll", "Interface");
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = false;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(false);
          if (this.questInstructionItem2Go.activeSelf)
            this.questInstructionItem2Go.SetActive(false);
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          break;
        // Retrieve shows the target item in slot 1, and in slot 2 the object that holds it, with
        // the object's sprite in questImage2.
        case "Retrieve":
          this.questInstruction1.text = this.gc.nameDB.GetName("Retrieve", "Interface") + ":";
          this.questInstruction2.text = this.gc.nameDB.GetName("From", "Interface") + ":";
          this.questInstructionItem1.item = this.quest.targetItem;
          this.questImage2.sprite = this.quest.targetObjectSprite;
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questInstructionItem2.slotObject = (ObjectReal) this.quest.questTarget1;
          this.questInstructionItem2.slotObjectType = "Object";
          this.questInstructionItem2.item = (InvItem) null;
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = true;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = true;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          // Both paths break, so the extra break inside this test changes nothing; the same shape
          // recurs in later cases.
          if (!this.questInstructionItem2Go.activeSelf)
          {
            this.questInstructionItem2Go.SetActive(true);
            break;
          }
          break;
        // Deliver shows the item in slot 1 and the quest ender as portrait 1. The portrait is
        // chosen in SetupSlotAgent's "Deliver" case.
        case "Deliver":
          this.questInstruction1.text = this.gc.nameDB.GetName("Deliver", "Interface") + ":";
          this.questInstruction2.text = this.gc.nameDB.GetName("To", "Interface") + ":";
          this.questInstructionItem1.item = this.quest.targetItem;
          this.SetupSlotAgent(1);
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = true;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (!this.questInstructionItem2Go.activeSelf)
            this.questInstructionItem2Go.SetActive(true);
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          break;
        // KillAndRetrieve shows the item in slot 1 and the agent carrying it (questTarget1) as
        // portrait 1.
        case "KillAndRetrieve":
          this.questInstruction1.text = this.gc.nameDB.GetName("Retrieve", "Interface") + ":";
          this.questInstruction2.text = this.gc.nameDB.GetName("From", "Interface") + ":";
          this.questInstructionItem1.item = this.quest.targetItem;
          this.questInstructionItem1.slotObjectType = "Item";
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          this.SetupSlotAgent(1);
          this.questInstructionItem2.item = (InvItem) null;
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = true;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (!this.questInstructionItem2Go.activeSelf)
          {
            this.questInstructionItem2Go.SetActive(true);
            break;
          }
          break;
        // RetrieveDontKill puts a plain warning line with no colon on the second line, and slot 2
        // is hidden.
        case "RetrieveDontKill":
          this.questInstruction1.text = this.gc.nameDB.GetName("Retrieve", "Interface") + ":";
          this.questInstruction2.text = this.gc.nameDB.GetName("DontKill", "Interface");
          this.questInstructionItem1.item = this.quest.targetItem;
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = true;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (this.questInstructionItem2Go.activeSelf)
            this.questInstructionItem2Go.SetActive(false);
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          break;
        // Destroy shows the target object in slot 1, with its sprite in questImage1.
        case "Destroy":
          this.questInstruction1.text = this.gc.nameDB.GetName("Destroy", "Interface") + ":";
          this.questImage1.sprite = this.quest.targetObjectSprite;
          this.questInstructionItem1.slotObject = (ObjectReal) this.quest.questTarget1;
          this.questInstructionItem1.slotObjectType = "Object";
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          this.questInstructionItem1.item = (InvItem) null;
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = false;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = true;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (this.questInstructionItem2Go.activeSelf)
            this.questInstructionItem2Go.SetActive(false);
          break;
        // DestroyAll uses the same layout as Destroy, with a different label.
        case "DestroyAll":
          this.questInstruction1.text = this.gc.nameDB.GetName("DestroyAll", "Interface") + ":";
          this.questImage1.sprite = this.quest.targetObjectSprite;
          this.questInstructionItem1.slotObject = (ObjectReal) this.quest.questTarget1;
          this.questInstructionItem1.slotObjectType = "Object";
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          this.questInstructionItem1.item = (InvItem) null;
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = false;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = true;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (this.questInstructionItem2Go.activeSelf)
            this.questInstructionItem2Go.SetActive(false);
          break;
        // DestroyAndRetrieve shows the object to destroy in slot 1 and the item to take in slot 2.
        case "DestroyAndRetrieve":
          this.questInstruction1.text = this.gc.nameDB.GetName("Destroy", "Interface") + ":";
          this.questInstruction2.text = this.gc.nameDB.GetName("Retrieve", "Interface") + ":";
          this.questImage1.sprite = this.quest.targetObjectSprite;
          this.questInstructionItem1.slotObject = (ObjectReal) this.quest.questTarget1;
          this.questInstructionItem1.slotObjectType = "Object";
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          this.questInstructionItem1.item = (InvItem) null;
          this.questInstructionItem2.item = this.quest.targetItem;
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = true;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = true;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (!this.questInstructionItem2Go.activeSelf)
          {
            this.questInstructionItem2Go.SetActive(true);
            break;
          }
          break;
        // UseObject uses the Destroy layout: the object goes in slot 1 and its sprite goes in
        // questImage1.
        case "UseObject":
          this.questInstruction1.text = this.gc.nameDB.GetName("UseObject", "Interface") + ":";
          this.questImage1.sprite = this.quest.targetObjectSprite;
          this.questInstructionItem1.slotObject = (ObjectReal) this.quest.questTarget1;
          this.questInstructionItem1.slotObjectType = "Object";
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          this.questInstructionItem1.item = (InvItem) null;
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = false;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = true;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (this.questInstructionItem2Go.activeSelf)
            this.questInstructionItem2Go.SetActive(false);
          break;
        // UseAll has the same layout as UseObject, with its own label.
        case "UseAll":
          this.questInstruction1.text = this.gc.nameDB.GetName("UseAll", "Interface") + ":";
          this.questImage1.sprite = this.quest.targetObjectSprite;
          this.questInstructionItem1.slotObject = (ObjectReal) this.quest.questTarget1;
          this.questInstructionItem1.slotObjectType = "Object";
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          this.questInstructionItem1.item = (InvItem) null;
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = false;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = true;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (this.questInstructionItem2Go.activeSelf)
            this.questInstructionItem2Go.SetActive(false);
          break;
        // FreeSlave uses the Kill layout, with the target agent as portrait 0.
        case "FreeSlave":
          this.questInstruction1.text = this.gc.nameDB.GetName("FreeSlave", "Interface") + ":";
          this.questInstructionItem1.item = (InvItem) null;
          this.SetupSlotAgent(0);
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = false;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (this.questInstructionItem2Go.activeSelf)
            this.questInstructionItem2Go.SetActive(false);
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          break;
        // Rescue uses the same single-portrait layout as Kill.
        case "Rescue":
          this.questInstruction1.text = this.gc.nameDB.GetName("Rescue", "Interface") + ":";
          this.questInstructionItem1.item = (InvItem) null;
          this.SetupSlotAgent(0);
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = false;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (this.questInstructionItem2Go.activeSelf)
            this.questInstructionItem2Go.SetActive(false);
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          break;
        // Escort fills both portraits, with the escorted agent (questTarget1) as portrait 0 and
        // the quest ender as the destination in portrait 1.
        case "Escort":
          this.questInstruction1.text = this.gc.nameDB.GetName("Escort", "Interface") + ":";
          this.questInstruction2.text = this.gc.nameDB.GetName("To", "Interface") + ":";
          this.questInstructionItem1.item = (InvItem) null;
          this.questInstructionItem2.item = (InvItem) null;
          this.SetupSlotAgent(0);
          this.SetupSlotAgent(1);
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = true;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (!this.questInstructionItem2Go.activeSelf)
            this.questInstructionItem2Go.SetActive(true);
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          break;
        // RoughUp uses the same single-portrait layout as Kill.
        case "RoughUp":
          this.questInstruction1.text = this.gc.nameDB.GetName("RoughUp", "Interface") + ":";
          this.questInstructionItem1.item = (InvItem) null;
          this.SetupSlotAgent(0);
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = false;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (this.questInstructionItem2Go.activeSelf)
            this.questInstructionItem2Go.SetActive(false);
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          break;
        // GiveStatusEffect targets agent questTarget1 as portrait 0. Slot 2 shows startingItem1,
        // the item used to apply the effect.
        case "GiveStatusEffect":
          this.questInstruction1.text = this.gc.nameDB.GetName("GiveStatusEffect", "Interface") + ":";
          // The three line breaks push the effect name below the item slot drawn beside this
          // label. The name is looked up as questTargetName1 + "_B" in the "StatusEffect"
          // category.
          this.questInstruction2.text = this.gc.nameDB.GetName("With", "Interface") + ": \n\n\n" + this.gc.nameDB.GetName(this.quest.questTargetName1 + "_B", "StatusEffect");
          this.questInstructionItem1.item = (InvItem) null;
          this.SetupSlotAgent(0);
          this.questInstructionItem2.item = this.quest.startingItem1;
          this.questInstructionItem2.slotObjectType = "Item";
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = true;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (!this.questInstructionItem2Go.activeSelf)
          {
            this.questInstructionItem2Go.SetActive(true);
            break;
          }
          break;
        // PlantItem shows the quest's starting item in slot 1 and the object to plant it in, with
        // its sprite, in slot 2.
        case "PlantItem":
          this.questInstruction1.text = this.gc.nameDB.GetName("PlantItem", "Interface") + ":";
          this.questInstruction2.text = this.gc.nameDB.GetName("In", "Interface") + ":";
          this.questInstructionItem1.item = this.quest.startingItem1;
          this.questInstructionItem1.slotObjectType = "Item";
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questImage2.sprite = this.quest.targetObjectSprite;
          this.questInstructionItem2.slotObject = (ObjectReal) this.quest.questTarget1;
          this.questInstructionItem2.slotObjectType = "Object";
          this.questInstructionItem2.item = (InvItem) null;
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = true;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = true;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (!this.questInstructionItem2Go.activeSelf)
          {
            this.questInstructionItem2Go.SetActive(true);
            break;
          }
          break;
        // PrisonBreak is text only with both instruction slots hidden, like KillAll.
        case "PrisonBreak":
          this.questInstruction1.text = this.gc.nameDB.GetName("PrisonBreak", "Interface");
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = false;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(false);
          if (this.questInstructionItem2Go.activeSelf)
            this.questInstructionItem2Go.SetActive(false);
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          break;
        // FindBombs shows the target item in slot 1 and hides slot 2.
        case "FindBombs":
          this.questInstruction1.text = this.gc.nameDB.GetName("FindBombs", "Interface") + ":";
          this.questInstructionItem1.item = this.quest.targetItem;
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = false;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = false;
          this.questImage3.enabled = false;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (this.questInstructionItem2Go.activeSelf)
            this.questInstructionItem2Go.SetActive(false);
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          break;
        // MayorQuest reuses the retrieve labels, with the holder (questTarget1) as portrait 1.
        case "MayorQuest":
          this.questInstruction1.text = this.gc.nameDB.GetName("Retrieve", "Interface") + ":";
          this.questInstruction2.text = this.gc.nameDB.GetName("From", "Interface") + ":";
          // Replaces the reward heading with the speech label. The heading stays this way until
          // RealStartB restores "Reward".
          this.questRewards.text = this.gc.nameDB.GetName("GiveSpeech", "Interface") + ":";
          this.questInstructionItem1.item = this.quest.targetItem;
          this.questInstructionItem1.slotObjectType = "Item";
          this.questInstructionItem1.slotObject = (ObjectReal) null;
          this.questInstructionItem2.slotObject = (ObjectReal) null;
          this.SetupSlotAgent(1);
          // The podium sprite from gr.objectDic is shown in questImage3, the only case in this
          // switch that enables the third image.
          this.questImage3.sprite = this.gr.objectDic["Podium"];
          this.questInstructionItem2.item = (InvItem) null;
          this.questInstruction1.enabled = true;
          this.questInstruction2.enabled = true;
          this.questInstruction3.enabled = false;
          this.questImage1.enabled = false;
          this.questImage2.enabled = false;
          this.questImage3.enabled = true;
          if (!this.questInstructionItem1Go.activeSelf)
            this.questInstructionItem1Go.SetActive(true);
          if (!this.questInstructionItem2Go.activeSelf)
          {
            this.questInstructionItem2Go.SetActive(true);
            break;
          }
          break;
      }
      // SetNativeSize sets the rect to the sprite's pixel size. Images exactly 128 wide are then
      // forced to 64x64. Example: a 128x128 sprite ends at 64x64, and a 64x64 sprite stays 64x64.
      if ((Object) this.questImage1.sprite != (Object) null)
      {
        this.questImage1.SetNativeSize();
        if ((double) this.questImage1.rectTransform.sizeDelta.x == 128.0)
          this.questImage1.rectTransform.sizeDelta = new Vector2(64f, 64f);
      }
      else
        this.questImage1.sprite = this.gr.gui[0];
      if ((Object) this.questImage2.sprite != (Object) null)
      {
        this.questImage2.SetNativeSize();
        if ((double) this.questImage2.rectTransform.sizeDelta.x == 128.0)
          this.questImage2.rectTransform.sizeDelta = new Vector2(64f, 64f);
      }
      else
        this.questImage2.sprite = this.gr.gui[0];
      // questImage3 is not resized; it only receives the placeholder when it has no sprite.
      if ((Object) this.questImage3.sprite == (Object) null)
        this.questImage3.sprite = this.gr.gui[0];
      // MayorQuest shows no reward item; its heading now holds the speech label. For other types,
      // reward1 alone decides whether the heading and the first reward slot are visible. Reward 2
      // and the starting items are only hidden, and only in the "no quests" branch.
      if (this.quest.questType == "MayorQuest")
      {
        this.questReward1.item = (InvItem) null;
      }
      else
      {
        this.questReward1.item = this.quest.reward1;
        if (this.questReward1.item != null)
        {
          this.questRewards.enabled = true;
          if (!this.questReward1Go.activeSelf)
            this.questReward1Go.SetActive(true);
        }
        else
        {
          this.questRewards.enabled = false;
          if (this.questReward1Go.activeSelf)
            this.questReward1Go.SetActive(false);
        }
      }
      // The button is made visible and the replacement text hidden first. The status branches
      // below then hide or relabel them as needed.
      this.questStatus.enabled = true;
      this.questActionButton.enabled = true;
      if (!this.questActionButtonGo.activeSelf)
        this.questActionButtonGo.SetActive(true);
      if (this.questActionButtonReplacementTextGo.activeSelf)
        this.questActionButtonReplacementTextGo.SetActive(false);
      // Keyboard users get no button glyph. Other controllers see the playerControl.buttonA sprite
      // on the button.
      if ((Object) this.questSheet.openedByPlayer != (Object) null)
      {
        if (this.questSheet.openedByPlayer.controllerType == "Keyboard")
        {
          if (this.questActionButtonImage.gameObject.activeSelf)
            this.questActionButtonImage.gameObject.SetActive(false);
        }
        else
        {
          if (!this.questActionButtonImage.gameObject.activeSelf)
            this.questActionButtonImage.gameObject.SetActive(true);
          this.questActionButtonImage.sprite = this.gc.playerControl.buttonA;
        }
      }
      // Choose buttons are hidden while another agent's quests are shown and visible for the
      // player's own list.
      foreach (ChooseQuestButton choose in this.chooseQuestButtonList)
      {
        if ((Object) this.questSheet.otherAgent != (Object) null)
        {
          if (choose.go.activeSelf)
            choose.go.SetActive(false);
        }
        else if (!choose.go.activeSelf)
          choose.go.SetActive(true);
      }
      // The status string picks the status text and the button label. Slot 3's quest shows an
      // empty status while it is not yet accepted.
      if (this.quest.questStatus == "NotAccepted")
      {
        if ((object) this.quest == (object) this.questSheet.questSlot[3].quest)
          this.questStatus.text = string.Empty;
        else
          this.questStatus.text = this.gc.nameDB.GetName("QuestNotAccepted", "Interface");
        this.buttonText.text = this.gc.nameDB.GetName("QuestButtonAccept", "Interface");
      }
      else if (this.quest.questStatus == "Accepted")
      {
        if (!this.quest.discovered)
          this.questStatus.text = this.gc.nameDB.GetName("QuestUndiscovered", "Interface");
        else
          this.questStatus.text = this.gc.nameDB.GetName("QuestAccepted", "Interface");
        if (this.questActionButtonGo.activeSelf)
          this.questActionButtonGo.SetActive(false);
      }
      else if (this.quest.questStatus == "Done")
      {
        this.questStatus.text = "<color=lime>" + this.gc.nameDB.GetName("QuestDone", "Interface") + "</color>";
        if (this.questActionButtonGo.activeSelf)
          this.questActionButtonGo.SetActive(false);
      }
      else if (this.quest.questStatus == "Completed")
      {
        if ((object) this.quest == (object) this.questSheet.questSlot[3].quest && (Object) this.questSheet.otherAgent != (Object) null)
          this.questStatus.text = string.Empty;
        else
          this.questStatus.text = "<color=lime>" + this.gc.nameDB.GetName("QuestCompleted", "Interface") + "</color>";
        if ((Object) this.questSheet.otherAgent != (Object) null)
        {
          // For retrieve-type quests, completing needs the target item, checked by name in
          // openedByPlayer's inventory. If the item is missing, a red notice replaces the button.
          // openedByPlayer is read here without a null test.
          if ((this.quest.questType == "Retrieve" || this.quest.questType == "DestroyAndRetrieve" || this.quest.questType == "KillAndRetrieve" || this.quest.questType == "RetrieveDontKill" || this.quest.questType == "MayorQuest") && !this.questSheet.openedByPlayer.inventory.HasItem(this.quest.targetItem.invItemName))
          {
            if (this.questActionButtonGo.activeSelf)
              this.questActionButtonGo.SetActive(false);
            if (!this.questActionButtonReplacementTextGo.activeSelf)
              this.questActionButtonReplacementTextGo.SetActive(true);
            this.questActionButtonReplacementText.text = "<color=red>" + this.gc.nameDB.GetName("QuestDontHaveItem", "Interface") + "</color>";
          }
          else
            this.buttonText.text = this.gc.nameDB.GetName("QuestButtonComplete", "Interface");
        }
        else if (this.questActionButtonGo.activeSelf)
          this.questActionButtonGo.SetActive(false);
      }
      else if (this.quest.questStatus == "Failed")
      {
        this.questStatus.text = "<color=red>" + this.gc.nameDB.GetName("QuestFailed", "Interface") + "</color>";
        this.buttonText.text = this.gc.nameDB.GetName("QuestButtonCancel", "Interface");
        if (this.questActionButtonGo.activeSelf)
          this.questActionButtonGo.SetActive(false);
      }
      // The key hint is appended to the current label text for keyboard players, whether or not
      // the button is visible.
      if ((Object) this.questSheet.openedByPlayer != (Object) null && this.questSheet.openedByPlayer.controllerType == "Keyboard")
        this.buttonText.text += " <color=yellow>(E)</color>";
    }
    else
    {
      // With no quest to show, every widget is hidden or emptied and both portraits are cleared.
      // The title becomes the "no quests" text.
      this.questTitle.text = this.gc.nameDB.GetName("NoQuests", "Interface");
      this.optionalText.text = string.Empty;
      this.questBackground.enabled = false;
      this.panelEdges.enabled = false;
      this.questColorIndicator.enabled = false;
      this.questInstruction1.enabled = false;
      this.questInstruction2.enabled = false;
      this.questInstruction3.enabled = false;
      this.questImage1.enabled = false;
      this.questImage2.enabled = false;
      this.questImage3.enabled = false;
      if (this.questInstructionItem1Go.activeSelf)
        this.questInstructionItem1Go.SetActive(false);
      if (this.questInstructionItem2Go.activeSelf)
        this.questInstructionItem2Go.SetActive(false);
      this.questStartingItems.enabled = false;
      if (this.questStartingItem1Go.activeSelf)
        this.questStartingItem1Go.SetActive(false);
      if (this.questStartingItem2Go.activeSelf)
        this.questStartingItem2Go.SetActive(false);
      this.questRewards.enabled = false;
      if (this.questReward1Go.activeSelf)
        this.questReward1Go.SetActive(false);
      if (this.questReward2Go.activeSelf)
        this.questReward2Go.SetActive(false);
      this.questStatus.enabled = false;
      if (this.questActionButtonGo.activeSelf)
        this.questActionButtonGo.SetActive(false);
      this.HideSlotAgent();
    }
  }

  /// <summary>
  /// Draws portrait n from a quest agent: 0 is questTarget1, and 1 is picked by quest type. It then
  /// links the matching instruction slot to that agent. It returns early when setSlotAgent[n] is
  /// already true, so a portrait is drawn only once between HideSlotAgent calls. quest must be
  /// non-null.
  /// </summary>
  public void SetupSlotAgent(int n)
  {
    if (!this.setSlotAgent[n])
    {
      Agent agent = (Agent) null;
      if (n == 0)
      {
        this.questInstructionItem1.slotAgent = (Agent) this.quest.questTarget1;
        this.questInstructionItem1.slotObjectType = "Agent";
        agent = (Agent) this.quest.questTarget1;
      }
      else if (n == 1)
      {
        // Deliver and Escort point portrait 1 at the quest ender. GiveStatusEffect,
        // KillAndRetrieve and MayorQuest use questTarget1, and any other type uses questTarget2.
        switch (this.quest.questType)
        {
          case "Deliver":
            agent = this.quest.questEnder;
            this.questInstructionItem2.slotAgent = this.quest.questEnder;
            this.questInstructionItem2.slotObjectType = "Agent";
            break;
          case "Escort":
            this.questInstructionItem2.slotAgent = this.quest.questEnder;
            this.questInstructionItem2.slotObjectType = "Agent";
            agent = this.quest.questEnder;
            break;
          case "GiveStatusEffect":
            this.questInstructionItem2.slotAgent = (Agent) this.quest.questTarget1;
            this.questInstructionItem2.slotObjectType = "Agent";
            agent = (Agent) this.quest.questTarget1;
            break;
          case "KillAndRetrieve":
            this.questInstructionItem2.slotAgent = (Agent) this.quest.questTarget1;
            this.questInstructionItem2.slotObjectType = "Agent";
            agent = (Agent) this.quest.questTarget1;
            break;
          case "MayorQuest":
            this.questInstructionItem2.slotAgent = (Agent) this.quest.questTarget1;
            this.questInstructionItem2.slotObjectType = "Agent";
            agent = (Agent) this.quest.questTarget1;
            break;
          default:
            this.questInstructionItem2.slotAgent = (Agent) this.quest.questTarget2;
            this.questInstructionItem2.slotObjectType = "Agent";
            agent = (Agent) this.quest.questTarget2;
            break;
        }
      }
      this.slotAgent[n].gameObject.SetActive(true);
      // A null agent, or a body sprite missing from bodyDic, lands in the catch. The portrait is
      // hidden and the method returns without setting setSlotAgent[n], so the next UpdateQuest
      // tries again. Swimming agents use the "ShapeShifterS" body, and others use agentName + "S".
      try
      {
        if (agent.oma.defaultSwimming)
          this.slotAgent[n].transform.Find("Body").GetComponent<Image>().sprite = this.gr.bodyDic["ShapeShifterS"];
        else
          this.slotAgent[n].transform.Find("Body").GetComponent<Image>().sprite = this.gr.bodyDic[agent.agentName + "S"];
      }
      catch
      {
        this.slotAgent[n].gameObject.SetActive(false);
        return;
      }
      // This tint is replaced at once by the shirtless test below. The final body colour is the
      // skin colour for shirtless agents and white otherwise.
      this.slotAgent[n].transform.Find("Body").GetComponent<Image>().color = (Color) agent.agentHitboxScript.bodyColor;
      if (agent.shirtless)
        this.slotAgent[n].transform.Find("Body").GetComponent<Image>().color = (Color) agent.agentHitboxScript.skinColor;
      else
        this.slotAgent[n].transform.Find("Body").GetComponent<Image>().color = Color.white;
      this.slotAgent[n].transform.Find("Head").transform.Find("Head").GetComponent<Image>().color = (Color) agent.agentHitboxScript.skinColor;
      // Hair sprites are looked up by hairType + "S", the same suffix used for body and head
      // pieces.
      this.slotAgent[n].transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = this.gr.hairDic[agent.agentHitboxScript.hairType + "S"];
      this.slotAgent[n].transform.Find("Head").transform.Find("Hair").GetComponent<Image>().color = (Color) agent.agentHitboxScript.hairColor;
      // Sprite bounds are in world units and are multiplied by 100 to get the UI size. Example:
      // bounds of 0.32 x 0.2 give a 32 x 20 rect.
      Vector2 vector2 = new Vector2(this.gr.hairDic[agent.agentHitboxScript.hairType + "S"].bounds.size.x * 100f, this.gr.hairDic[agent.agentHitboxScript.hairType + "S"].bounds.size.y * 100f);
      this.slotAgent[n].transform.Find("Head").transform.Find("Hair").GetComponent<RectTransform>().sizeDelta = vector2;
      // Facial hair is hidden when its type is empty or "None". Its colour is still set below
      // either way.
      if (agent.agentHitboxScript.facialHairType == string.Empty || agent.agentHitboxScript.facialHairType == "None")
        this.slotAgent[n].transform.Find("Head").transform.Find("FacialHair").gameObject.SetActive(false);
      else
      {
        this.slotAgent[n].transform.Find("Head").transform.Find("FacialHair").gameObject.SetActive(true);
        this.slotAgent[n].transform.Find("Head").transform.Find("FacialHair").GetComponent<Image>().sprite = this.gr.facialHairDic[agent.agentHitboxScript.facialHairType + "S"];
      }
      this.slotAgent[n].transform.Find("Head").transform.Find("FacialHair").GetComponent<Image>().color = (Color) agent.agentHitboxScript.facialHairColor;
      this.slotAgent[n].transform.Find("Arms").transform.Find("Arm1").GetComponent<Image>().color = (Color) agent.agentHitboxScript.skinColor;
      this.slotAgent[n].transform.Find("Arms").transform.Find("Arm2").GetComponent<Image>().color = (Color) agent.agentHitboxScript.skinColor;
      if (agent.pantsless)
      {
        this.slotAgent[n].transform.Find("Legs").transform.Find("Leg1").GetComponent<Image>().color = (Color) agent.agentHitboxScript.skinColor;
        this.slotAgent[n].transform.Find("Legs").transform.Find("Leg2").GetComponent<Image>().color = (Color) agent.agentHitboxScript.skinColor;
      }
      else
      {
        this.slotAgent[n].transform.Find("Legs").transform.Find("Leg1").GetComponent<Image>().color = (Color) agent.agentHitboxScript.legsColor;
        this.slotAgent[n].transform.Find("Legs").transform.Find("Leg2").GetComponent<Image>().color = (Color) agent.agentHitboxScript.legsColor;
      }
      this.slotAgent[n].transform.Find("Head").transform.Find("Eyes").GetComponent<Image>().color = (Color) agent.agentHitboxScript.eyesColor;
      // flag3 records whether the hair type is listed in the "CantShowUnderHeadPiece" random
      // table. Those hair types switch to their "S_U" variant under head pieces that set
      // cantShowHair.
      bool flag3 = false;
      foreach (RandomElement element in agent.agentHitboxScript.agent.gc.scriptObject.GetComponent<RandomSelection>().randomListTableStatic["CantShowUnderHeadPiece"].elementList)
      {
        if (element.rName == agent.agentHitboxScript.hairType)
        {
          flag3 = true;
          break;
        }
      }
      // Hair is switched back on on every draw, so the head-piece rules below start from a visible
      // hair layer.
      this.slotAgent[n].transform.Find("Head").transform.Find("Hair").gameObject.SetActive(true);
      // With no head armour at all, the head piece is hidden. An equipped piece takes precedence
      // over the default one, which is used only when nothing is equipped.
      if (agent.inventory.equippedArmorHead == null && agent.inventory.defaultArmorHead == null)
      {
        this.slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").gameObject.SetActive(false);
      }
      else if (agent.inventory.equippedArmorHead == null && agent.inventory.defaultArmorHead != null)
      {
        this.slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").gameObject.SetActive(true);
        this.slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").GetComponent<Image>().sprite = this.gr.headPiecesDic[agent.inventory.defaultArmorHead.invItemName + "S"];
        if (agent.inventory.defaultArmorHead.behindHair)
        {
          // Each pair of lines moves one child to Body and straight back to Head. Reparenting
          // places a child last among its siblings, so this rebuilds Head's draw order and later
          // children render on top. Here the order is Head, Eyes, HeadPiece, Hair, FacialHair,
          // which draws the piece behind the hair.
          this.slotAgent[n].transform.Find("Head").transform.Find("Head").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("Head").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("Eyes").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("Eyes").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("Hair").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("Hair").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("FacialHair").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("FacialHair").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
        }
        else
        {
          // Same rebuild with HeadPiece moved last, so the piece draws over the hair and facial
          // hair.
          this.slotAgent[n].transform.Find("Head").transform.Find("Head").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("Head").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("Eyes").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("Eyes").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("Hair").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("Hair").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("FacialHair").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("FacialHair").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
        }
        // cantShowHairAtAll blanks the hair with the placeholder sprite. Otherwise hair types from
        // the table switch to the "S_U" under-piece sprite when the piece sets cantShowHair.
        if (agent.inventory.defaultArmorHead.cantShowHairAtAll)
          this.slotAgent[n].transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = this.gr.gui[0];
        else if (flag3 && agent.inventory.defaultArmorHead.cantShowHair)
          this.slotAgent[n].transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = this.gr.hairDic[agent.agentHitboxScript.hairType + "S_U"];
      }
      else
      {
        this.slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").gameObject.SetActive(true);
        this.slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").GetComponent<Image>().sprite = this.gr.headPiecesDic[agent.inventory.equippedArmorHead.invItemName + "S"];
        if (agent.inventory.equippedArmorHead.behindHair)
        {
          // Same reordering as for the default piece, driven by the equipped piece's behindHair
          // setting.
          this.slotAgent[n].transform.Find("Head").transform.Find("Head").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("Head").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("Eyes").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("Eyes").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("Hair").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("Hair").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("FacialHair").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("FacialHair").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
        }
        else
        {
          this.slotAgent[n].transform.Find("Head").transform.Find("Head").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("Head").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("Eyes").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("Eyes").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("Hair").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("Hair").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("FacialHair").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("FacialHair").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
          this.slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(this.slotAgent[n].transform.Find("Body").transform);
          this.slotAgent[n].transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(this.slotAgent[n].transform.Find("Head").transform);
        }
        // Same hair rules as for the default piece, applied to the equipped one.
        if (agent.inventory.equippedArmorHead.cantShowHairAtAll)
          this.slotAgent[n].transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = this.gr.gui[0];
        else if (flag3 && agent.inventory.equippedArmorHead.cantShowHair)
          this.slotAgent[n].transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = this.gr.hairDic[agent.agentHitboxScript.hairType + "S_U"];
      }
      // Set only after a full draw, so an early return from the catch leaves the flag false.
      this.setSlotAgent[n] = true;
    }
  }

  /// <summary>
  /// Clears both portraits and both instruction slots: their agent, object and object type. It also
  /// resets both draw flags, so the next SetupSlotAgent redraws.
  /// </summary>
  public void HideSlotAgent()
  {
    this.setSlotAgent[0] = false;
    this.slotAgent[0].gameObject.SetActive(false);
    this.questInstructionItem1.slotAgent = (Agent) null;
    this.questInstructionItem1.slotObject = (ObjectReal) null;
    this.questInstructionItem1.slotObjectType = string.Empty;
    this.setSlotAgent[1] = false;
    this.slotAgent[1].gameObject.SetActive(false);
    this.questInstructionItem2.slotAgent = (Agent) null;
    this.questInstructionItem2.slotObject = (ObjectReal) null;
    this.questInstructionItem2.slotObjectType = string.Empty;
    // Both instruction slots get the same new empty InvItem instance rather than null.
    InvItem invItem = new InvItem();
    this.questInstructionItem1.item = invItem;
    this.questInstructionItem2.item = invItem;
  }

  /// <summary>
  /// Shows the tooltip for a starting-item or reward slot at a fixed screen point (300, 300), then
  /// sets the cursor text to that item's name. Any other type string leaves the first "Test" text
  /// showing. The matching quest item must be non-null.
  /// </summary>
  public void MousedOver(string type)
  {
    this.invInterface.ShowCursorText("Test");
    Vector3 pos = new Vector3(300f, 300f, 0.0f);
    switch (type)
    {
      case "StartingItem1":
        this.invInterface.ShowTooltip(pos, this.questStartingItem1);
        this.invInterface.ShowCursorText(this.quest.startingItem1.invItemName);
        break;
      case "StartingItem2":
        this.invInterface.ShowTooltip(pos, this.questStartingItem2);
        this.invInterface.ShowCursorText(this.quest.startingItem2.invItemName);
        break;
      case "Reward1":
        this.invInterface.ShowTooltip(pos, this.questReward1);
        this.invInterface.ShowCursorText(this.quest.reward1.invItemName);
        break;
      case "Reward2":
        this.invInterface.ShowTooltip(pos, this.questReward2);
        this.invInterface.ShowCursorText(this.quest.reward2.invItemName);
        break;
    }
  }

  /// <summary>
  /// Hides the cursor text only; a tooltip opened by MousedOver is not closed here.
  /// </summary>
  public void MousedOff() => this.invInterface.HideCursorText();

  /// <summary>
  /// Acts on the shown quest by status; a null quest does nothing. Quests are identified across the
  /// network by their index in quests.unchangingQuestList.
  /// </summary>
  public void PushedButton()
  {
    if (this.quest == null)
      return;
    switch (this.quest.questStatus)
    {
      // Accepting adds the quest for the player who last opened the sheet, sends AcceptQuest
      // through objectMult with the list index and closes the sheet.
      case "NotAccepted":
        this.quests.AddQuest(this.questSheet.lastOpenedByPlayer, this.quest);
        this.questSheet.lastOpenedByPlayer.objectMult.AcceptQuest(this.quests.unchangingQuestList.IndexOf(this.quest));
        if ((Object) this.questSheet.lastOpenedByPlayer != (Object) null)
        {
          this.questSheet.lastOpenedByPlayer.mainGUI.HideQuestSheet();
          break;
        }
        break;
      // A client asks for completion through objectMult and closes its sheet. The server player
      // completes the quest directly for quest.player. Both paths then play the "OpenMenu" sound.
      case "Completed":
        if (!this.gc.serverPlayer)
        {
          this.questSheet.lastOpenedByPlayer.objectMult.CompleteQuest(this.quests.unchangingQuestList.IndexOf(this.quest));
          this.questSheet.lastOpenedByPlayer.mainGUI.HideQuestSheet();
        }
        else
          this.quests.CompleteQuest(this.quest.player, this.quest);
        this.gc.audioHandler.Play((PlayfieldObject) this.gc.playerAgent, "OpenMenu");
        break;
      // A failed quest is removed from its player, and both portraits are cleared.
      case "Failed":
        this.quests.RemoveQuest(this.quest.player, this.quest);
        this.HideSlotAgent();
        break;
    }
    // The condition holds for any non-keyboard controller, or for a keyboard player while the
    // Interact key check passes. In those cases the inventory interface's justClosedInterface flag
    // is set.
    if (this.questSheet.lastOpenedByPlayer.controllerType != "Keyboard" || this.questSheet.lastOpenedByPlayer.controllerType == "Keyboard" && this.gc.playerControl.keyCheck(buttonType.Interact, this.questSheet.lastOpenedByPlayer))
      this.questSheet.lastOpenedByPlayer.mainGUI.invInterface.justClosedInterface = true;
  }
}
