// Stand-in for UnityEngine.Shader: a blank placeholder with a name.
namespace UnityEngine
{
	public class Shader : Object
	{
	}
}
