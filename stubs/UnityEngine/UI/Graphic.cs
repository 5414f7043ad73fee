// Stand-in for UnityEngine.UI.Graphic: the base of the drawn UI parts (Text, Image). Nothing is drawn; it holds its
// tint, and it lives on a RectTransform.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return gameObject.UseRectTransform(); } }
	}
}
