// Stand-in for Rewired.Controller: an input device.
namespace Rewired
{
	public class Controller
	{
		public readonly int id;
		public readonly ControllerType type;

		internal Controller(int id, ControllerType type)
		{
			this.id = id;
			this.type = type;
		}
	}
}
