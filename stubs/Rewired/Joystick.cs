// Stand-in for Rewired.Joystick: a gamepad plugged in.
namespace Rewired
{
	public class Joystick : Controller
	{
		internal Joystick(int id) : base(id)
		{
		}
	}
}
