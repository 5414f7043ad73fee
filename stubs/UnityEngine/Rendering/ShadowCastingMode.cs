// Stand-in for UnityEngine.Rendering: a file imports the namespace but uses nothing of it; this enum of the namespace
// keeps the import valid.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
	}
}
