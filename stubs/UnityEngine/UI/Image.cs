// Stand-in for UnityEngine.UI.Image: a UI picture; it holds its sprite and tint.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite;
	}
}
