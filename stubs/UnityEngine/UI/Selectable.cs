// Stand-in for UnityEngine.UI.Selectable: the base of the UI controls; it holds whether it can be used and how it
// looks in each state.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		public SpriteState spriteState;
	}
}
