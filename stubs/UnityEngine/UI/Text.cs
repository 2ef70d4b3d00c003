// Stand-in for Unity's UnityEngine.UI.Text: keeps the text, font and layout settings that the game sets; draws nothing.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		private string m_Text = string.Empty;

		// As in Unity, setting null keeps an empty string.
		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}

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
