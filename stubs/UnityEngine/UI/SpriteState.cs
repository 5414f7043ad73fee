// Stand-in for UnityEngine.UI.SpriteState: the sprites a control shows in its states.
namespace UnityEngine.UI
{
	public struct SpriteState
	{
		public Sprite highlightedSprite;
	}
}
