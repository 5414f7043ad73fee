// Stand-in for UnityEngine.UI.LayoutRebuilder: a UI object holding a Text is sized to fit its text at once (each
// character half the font size wide, each line the font size high), as a content size fitter would.
namespace UnityEngine.UI
{
	public static class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
			Text t = layoutRoot.GetComponent<Text>();
			if (t == null)
				return;
			int longest = 0;
			string[] lines = (t.text ?? "").Split('\n');
			foreach (string line in lines)
				longest = System.Math.Max(longest, line.Length);
			layoutRoot.sizeDelta = new Vector2(longest * t.fontSize * 0.5f, lines.Length * t.fontSize);
		}
	}
}
