// Stand-in for UnityEngine.SpriteRenderer: the Renderer of a sprite.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
	}
}
