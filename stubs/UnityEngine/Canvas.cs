// Stand-in for UnityEngine.Canvas: the root of a UI; it holds how it is sorted among the others.
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		public bool overrideSorting;
		public int sortingOrder;
	}
}
