// Stand-in for the engine's UnityEngine.UI.Text: the string and its settings, kept and read back.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
		public int resizeTextMaxSize = 40;
		public TextAnchor alignment;

		// No font is loaded here, so each character is taken as half the font size wide.
		public float preferredWidth
		{
			get { return text == null ? 0f : text.Length * fontSize * 0.5f; }
		}
	}
}
