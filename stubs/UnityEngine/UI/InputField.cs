// Stand-in for UnityEngine.UI.InputField: a text box; it holds the text typed in it.
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public string text = "";
	}
}
