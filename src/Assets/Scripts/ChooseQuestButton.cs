/*
 * Holds a quest-choice button's child label, image, Button and the shared Quests component, which
 * Awake fills in; pressing the button runs an empty handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.EventSystems;

public class ChooseQuestButton : MonoBehaviour
{
	public GameController gc;
	public GameObject go;

	public Quests quests;
	public Quest quest;

	public Image myImage;

	public Text myText;

	public QuestSheet questSheet;

	public Button button;

	void Awake()
	{
		// The label must be the button's first child.
		myText = transform.GetChild(0).GetComponent<Text>();

		gc = GameController.gameController;
		go = gameObject;

		quests = gc.scriptObject.GetComponent<Quests>();

		myImage = GetComponent<Image>();
		button = GetComponent<Button>();
	}

	void Start()
	{

	}

	public void PressedChoose()
	{
	}
}
