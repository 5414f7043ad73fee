// Stand-in for UnityEngine.SpriteRenderer: a Renderer that holds the sprite it would draw.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}
}
