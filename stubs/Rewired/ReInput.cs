// Stand-in for Rewired.ReInput (Guavaman's Rewired input system): the players and controllers. The players' actions
// read the one device state the host sets through UnityEngine.HostInput; the joysticks plugged in are as many as
// HostInput.joystickCount.
namespace Rewired
{
	public static class ReInput
	{
		public static readonly PlayerHelper players = new PlayerHelper();
		public static readonly ControllerHelper controllers = new ControllerHelper();
		public static UserDataStore userDataStore = new UserDataStore();

		internal static void Reset()
		{
			players.Clear();
			controllers.ClearAllControllers();
			userDataStore = new UserDataStore();
		}
	}
}
