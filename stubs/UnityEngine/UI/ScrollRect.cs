// Stand-in for UnityEngine.UI.ScrollRect: a scrolling view; the files only find its content through its transform.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : MonoBehaviour
	{
	}
}
