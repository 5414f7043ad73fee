// Stand-in for UnityEngine.UI.Scrollbar: it holds its position, from 0 to 1.
namespace UnityEngine.UI
{
	public class Scrollbar : Selectable
	{
		float position;

		public float value
		{
			get { return position; }
			set { position = Mathf.Clamp01(value); }
		}
	}
}
