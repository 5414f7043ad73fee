// Stand-in for UnityEngine.Material: a data holder for the shader a renderer draws with.
namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
	}
}
