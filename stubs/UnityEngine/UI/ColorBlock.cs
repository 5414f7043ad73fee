// Stand-in for UnityEngine.UI.ColorBlock: the tints of a control in its states (the files only declare one).
namespace UnityEngine.UI
{
	public struct ColorBlock
	{
	}
}
