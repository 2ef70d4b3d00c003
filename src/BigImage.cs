/*
 * Lays out a detail panel with an image and text for one player's GUI. Awake caches the child
 * images and text, plus their original sizes, positions and pivot. RealStart must run after Awake,
 * once the parent MainGUI holds its agent, and it picks one of two layouts. In four-player mode it
 * switches to a scrolling details text, makes the panel 504 units tall and moves it to the top or
 * bottom half by player number. Otherwise it restores the cached layout. RealStartB only fetches
 * the agent.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class BigImage : MonoBehaviour
{

	public GameController gc;
	public Image myImage;
	public Text myText;
	public PlayfieldObject otherObject;
	public RectTransform rectTransform;
	public Agent agent;
	private Image backgroundImage;
	private Image panelEdges;
	/// <summary>
	/// These values are cached in Awake so the non-four-player branch of RealStart can put the
	/// layout back after a four-player layout changed it.
	/// </summary>
	private Vector2 backgroundImageSize;
	private Vector2 panelEdgesSize;
	private Vector3 backgroundImagePos;
	private Vector3 textPos;
	private Vector2 textPivot;
	private Vector3 panelEdgesPos;
	private Vector3 originalPos;




	void Awake()
	{

		gc = GameController.gameController;
		myText = transform.Find("Text").GetComponent<Text>();
		myImage = transform.Find("Image").GetComponent<Image>();
		myText.text = string.Empty;
		backgroundImage = transform.Find("Background").GetComponent<Image>();
		panelEdges = transform.Find("PanelEdges").GetComponent<Image>();
		backgroundImageSize = backgroundImage.GetComponent<RectTransform>().sizeDelta;
		panelEdgesSize = panelEdges.GetComponent<RectTransform>().sizeDelta;
		backgroundImagePos = backgroundImage.GetComponent<RectTransform>().localPosition;
		textPos = myText.transform.localPosition;
		textPivot = myText.GetComponent<RectTransform>().pivot;
		backgroundImagePos = backgroundImage.rectTransform.localPosition;
		panelEdgesPos = panelEdges.rectTransform.localPosition;
		originalPos = transform.localPosition;








	}

	public void RealStart()
	{

		//get agent
		agent = transform.GetComponentInParent<MainGUI>().agent;



		if (gc.fourPlayerMode)
		{
			transform.Find("ScrollViewBigImage").gameObject.SetActive(true);
			transform.Find("ScrollbarBigImage").gameObject.SetActive(true);
			myText.text = string.Empty;
			// From here on, myText refers to the scrolling text, so later writes to myText land in
			// the scroll view. The old text is cleared first so it does not stay visible.
			myText = transform.Find("ScrollViewBigImage").transform.Find("DetailsText").GetComponent<Text>();

			backgroundImage.GetComponent<RectTransform>().sizeDelta = new Vector2(backgroundImage.GetComponent<RectTransform>().sizeDelta.x, 504);
			panelEdges.GetComponent<RectTransform>().sizeDelta = new Vector2(panelEdges.GetComponent<RectTransform>().sizeDelta.x, 504);
			backgroundImage.GetComponent<RectTransform>().localPosition = new Vector2(backgroundImage.GetComponent<RectTransform>().localPosition.x, 210);
			myText.GetComponent<RectTransform>().pivot = new Vector2(.5f, 1);
			backgroundImage.rectTransform.localPosition = new Vector2(backgroundImage.rectTransform.localPosition.x, 210);
			panelEdges.rectTransform.localPosition = new Vector2(panelEdges.rectTransform.localPosition.x, 210);

			// Players 1 and 2 sit at y 60, and players 3 and 4 at y -464. Any other player number
			// keeps the current position.
			if (agent.isPlayer == 1 || agent.isPlayer == 2)
			{
				transform.localPosition = new Vector2(transform.localPosition.x, 60);
			}
			else if (agent.isPlayer == 3 || agent.isPlayer == 4)
			{
				transform.localPosition = new Vector2(transform.localPosition.x, -464);
			}
		}
		else
		{
			transform.Find("ScrollViewBigImage").gameObject.SetActive(false);
			transform.Find("ScrollbarBigImage").gameObject.SetActive(false);
			myText.text = string.Empty;
			myText = transform.Find("Text").GetComponent<Text>();
			backgroundImage.GetComponent<RectTransform>().sizeDelta = backgroundImageSize;
			panelEdges.GetComponent<RectTransform>().sizeDelta = panelEdgesSize;
			backgroundImage.GetComponent<RectTransform>().localPosition = backgroundImagePos;
			myText.transform.localPosition = textPos;
			myText.GetComponent<RectTransform>().pivot = textPivot;
			backgroundImage.rectTransform.localPosition = backgroundImagePos;
			panelEdges.rectTransform.localPosition = panelEdgesPos;
			transform.localPosition = originalPos;
		}






		// Best-fit resizing is turned off on whichever text myText now refers to, which may be the
		// scrolling text set above.
		if (gc.sessionDataBig.gameLanguage == "schinese" || gc.sessionDataBig.specialCharacterSizeFitting)
		{
			myText.resizeTextForBestFit = false;
		}
	}

	public void RealStartB()
	{
		//get agent
		agent = transform.GetComponentInParent<MainGUI>().agent;

	}


}
