// Stand-in for UnityEngine.RectTransform: the Transform of a UI object, with a size and a pivot. It takes the place of
// the object's Transform when a UI component (or a RectTransform) is added, so GetComponent<RectTransform>() and
// transform both give it. Its rect is its size around the pivot (anchors are taken as together).
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Rect rect
		{
			get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
		}
	}
}
