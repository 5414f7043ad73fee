// Stand-in for UnityEngine.UI.Text: a label; it holds its text and how it would be laid out.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text = "";
		public TextAnchor alignment = TextAnchor.UpperLeft;
		public int fontSize = 14;
		public bool resizeTextForBestFit;
	}
}
