// Stand-in for UnityEngine.Animation (the legacy animation component): the files only hold one in a field.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
	}
}
