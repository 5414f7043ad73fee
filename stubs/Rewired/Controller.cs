// Stand-in for Rewired.Controller: an input device.
namespace Rewired
{
	public class Controller
	{
		public readonly int id;

		internal Controller(int id)
		{
			this.id = id;
		}
	}
}
