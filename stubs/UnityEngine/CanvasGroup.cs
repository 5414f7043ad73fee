// Stand-in for UnityEngine.CanvasGroup: the fade and input flags of a UI part and its children.
namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool blocksRaycasts = true;
	}
}
