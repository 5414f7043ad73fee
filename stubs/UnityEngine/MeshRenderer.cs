// Stand-in for UnityEngine.MeshRenderer: a Renderer (tk2d sprites draw through one).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
