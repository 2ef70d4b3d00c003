using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rewired;
using Pathfinding;
using UnityEngine.UI;
#if !UNITY_WEBGL
using UnityEngine.Networking;
#endif
using UnityEngine.EventSystems;

#if !UNITY_WEBGL
[NetworkSettings(sendInterval = 0.1f)]
public class Chatlog : NetworkBehaviour, IPointerEnterHandler, IPointerExitHandler
#else
public class Chatlog : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
#endif
{
	public GameController gc;
	public GameObject go;

	public GameObject scrollView;
	public Text chatlogText;

	public GameObject scrollBarGo;
	public Scrollbar scrollBar;

	public GameObject inputFieldGo;
	public InputField inputField;
	public bool inputFieldWasFocused;

	public float timeUntilHide;
	public float standardTimeUntilHide;

	public bool chatting;

	public int numLines;

	public bool overChatlog;

	void Awake()
	{
		gc = GameController.gameController;
		go = gameObject;

		scrollView = transform.Find("ChatlogScrollView").gameObject;
		chatlogText = transform.Find("ChatlogScrollView").transform.Find("ChatlogContent").transform.Find("ChatlogText").GetComponent<Text>();

		scrollBarGo = transform.Find("ChatlogScrollbar").transform.gameObject;
		scrollBar = transform.Find("ChatlogScrollbar").transform.GetComponent<Scrollbar>();

		inputFieldGo = transform.Find("ChatlogInput").transform.gameObject;
		inputField = transform.Find("ChatlogInput").transform.GetComponent<InputField>();

		standardTimeUntilHide = 12;
		timeUntilHide = standardTimeUntilHide;

		if(gc.consoleVersion)
		{
			if(gc.ps4Version)
			{
				transform.localPosition = new Vector3(transform.localPosition.x, 30, transform.localPosition.z);
			}
			else
			{
				transform.localPosition = new Vector3(transform.localPosition.x, -40, transform.localPosition.z);
			}

			//Get rid of Chatlog slider graphic
			scrollBar.transform.Find("PanelEdges").gameObject.SetActive(false);
			scrollBar.transform.Find("Sliding Area").gameObject.SetActive(false);
		}
	}

	public void OnPointerEnter(PointerEventData data)
	{
		overChatlog = true;
	}

	public void OnPointerExit(PointerEventData data)
	{
		overChatlog = false;
	}

	public void SelectInput()
	{
		inputField.Select();
		scrollView.SetActive(true);
		scrollBar.gameObject.SetActive(true);
		StartCoroutine(ScrollToBottom());
		gc.playerAgent.gun.dontAttackOneFrame = true;
	}

	public void OpenedEmoteMenu()
	{
		scrollView.SetActive(true);
		scrollBar.gameObject.SetActive(true);
		StartCoroutine(ScrollToBottom());
		timeUntilHide = standardTimeUntilHide;
	}

	public void PlayerEntersInput()
	{
		if(inputField.text != string.Empty)
		{
			gc.playerAgent.objectMult.SendChatMessage(inputField.text);
			inputField.text = string.Empty;
		}
		EventSystem.current.SetSelectedGameObject(null);
	}

	public void AddChatlogText(string newText, bool scrollToBottom)
	{
		chatlogText.text += "\n" + newText;
		numLines = chatlogText.cachedTextGenerator.lines.Count;
		if(numLines > 50)
		{
			int numLinesToErase = numLines - 50;
			for(int i = 0; i < numLinesToErase; i++)
			{
				string newString = chatlogText.text.Substring(chatlogText.text.IndexOf("\n")+1);
				chatlogText.text = newString;
				numLines--;
			}
		}
		scrollView.SetActive(true);
		scrollBar.gameObject.SetActive(true);
		if(scrollToBottom)
		{
			StartCoroutine(ScrollToBottom());
		}
		timeUntilHide = standardTimeUntilHide;
	}

	public void ResetChatlog()
	{
		try
		{
			chatlogText.text = string.Empty;
			chatting = false;
			numLines = 0;
			timeUntilHide = 0;
			scrollView.SetActive(false);
			scrollBar.gameObject.SetActive(false);
			inputField.gameObject.SetActive(false);
		}
		catch
		{}
	}

	public IEnumerator ScrollToBottom()
	{
		scrollBar.value = 0;
		for(int i = 0; i < 10; i++)
		{
			yield return null;
			scrollBar.value = 0;
		}
	}

	public IEnumerator RetainCurrentVal()
	{
		float myVal = scrollBar.value;
		for(int i = 0; i < 10; i++)
		{
			yield return null;
			scrollBar.value = myVal;
		}
	}

	public void TextChanged()
	{
		if(gc.linuxVersion)
		{
			inputField.text = gc.linuxFixString(inputField.text);
		}
	}

	void Update()
	{
		if(EventSystem.current.currentSelectedGameObject == inputFieldGo)
		{
			chatting = true;
		}
		else
		{
			chatting = false;
		}

		if(inputField.isFocused)
		{
			if(!inputFieldWasFocused)
			{
				SelectInput();
			}
			inputFieldWasFocused = true;
			gc.playerControl.SetCantPressGameplayButtons("Chatlog", 1);
			timeUntilHide = standardTimeUntilHide;
		}
		else
		{
			if(inputFieldWasFocused)
			{
				inputFieldWasFocused = false;
				if(!gc.cinematic)
				{
					gc.playerControl.SetCantPressGameplayButtons("Chatlog", 0);
				}
			}
			if(scrollBar.value > 0 && scrollBarGo.activeSelf)
			{
				timeUntilHide = standardTimeUntilHide;
			}
			if(inputField.text != string.Empty && inputField.text != null)
			{
				timeUntilHide = standardTimeUntilHide;
			}
			if(timeUntilHide > 0)
			{
				timeUntilHide -= Time.deltaTime;
				if(timeUntilHide <= 0)
				{
					scrollView.SetActive(false);
					scrollBar.gameObject.SetActive(false);
					inputField.gameObject.SetActive(false);
				}
			}
		}
	}

	void UNetVersion() {}
#if !UNITY_WEBGL
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		return false;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{}
#endif
}
