// Stand-in for Rewired's controller helpers: ReInput.controllers (the joysticks plugged in) and a player's
// controllers (the joysticks given to it, and its enabled maps).
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public class ControllerHelper
	{
		static List<Joystick> plugged = new List<Joystick>();

		// The controllers given to this player.
		public readonly List<Controller> assigned = new List<Controller>();
		public readonly MapHelper maps = new MapHelper();

		public int joystickCount { get { return HostInput.joystickCount; } }

		public IList<Joystick> Joysticks
		{
			get
			{
				while (plugged.Count < HostInput.joystickCount)
					plugged.Add(new Joystick(plugged.Count));
				return plugged.GetRange(0, HostInput.joystickCount);
			}
		}

		public void AddController(Controller controller, bool removeFromOtherPlayers)
		{
			if (removeFromOtherPlayers)
			{
				for (int i = 0; i < 8; i++)
					ReInput.players.GetPlayer(i).controllers.assigned.Remove(controller);
			}
			if (!assigned.Contains(controller))
				assigned.Add(controller);
		}

		public void ClearAllControllers()
		{
			assigned.Clear();
		}
	}
}
