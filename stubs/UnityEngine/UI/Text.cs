// Stand-in for UnityEngine.UI.Text: a label; it only holds its text.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
