// Stand-in for Unity's UnityEngine.UI.Text: keeps the text, font and layout settings that the game sets; draws nothing.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		public string text = string.Empty;

		public Font font;

		public int fontSize = 14;

		public TextAnchor alignment;

		public bool resizeTextForBestFit;

		public int resizeTextMaxSize = 40;

		public TextGenerator cachedTextGenerator
		{
			get { return new TextGenerator(text); }
		}
	}
}
