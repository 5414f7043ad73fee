// Stand-in for Rewired.Player: a player's actions (buttons and axes by action name), read from the device state the
// host sets through UnityEngine.HostInput for this player's id, with down/up edges per frame. The system player reads
// the actions of every player.
using UnityEngine;

namespace Rewired
{
	public class Player
	{
		internal const int SystemId = 9999999;

		public readonly int id;
		public readonly ControllerHelper controllers = new ControllerHelper();

		internal Player(int id)
		{
			this.id = id;
		}

		bool Any(System.Func<string, bool> test, string actionName)
		{
			if (id != SystemId)
				return test(HostInput.Button(actionName, id));
			for (int i = 0; i < 8; i++)
			{
				if (test(HostInput.Button(actionName, i)))
					return true;
			}
			return false;
		}

		public bool GetButton(string actionName) { return Any(HostInput.Held, actionName); }
		public bool GetButtonDown(string actionName) { return Any(HostInput.Down, actionName); }
		public bool GetButtonUp(string actionName) { return Any(HostInput.Up, actionName); }

		public bool GetAnyButtonDown()
		{
			return HostInput.AnyDown(HostInput.Button("", id));
		}

		// An action's axis value; an action held as a button (a key) gives its full value, as Rewired does.
		public float GetAxis(string actionName)
		{
			float value = HostInput.Axis(actionName, id == SystemId ? 0 : id);
			return value == 0f && GetButton(actionName) ? 1f : value;
		}
	}
}
