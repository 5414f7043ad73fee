// Stand-in for Rewired's player.controllers.maps: which controller maps (by controller type, category and layout) are
// enabled. The maps' bindings are editor data that is not here; actions are read by name whatever the maps.
using System.Collections.Generic;

namespace Rewired
{
	public class MapHelper
	{
		// "Joystick/Gamepad/Default" → enabled.
		public readonly Dictionary<string, bool> enabled = new Dictionary<string, bool>();

		public void SetMapsEnabled(bool state, ControllerType controllerType, string categoryName, string layoutName)
		{
			enabled[controllerType + "/" + categoryName + "/" + layoutName] = state;
		}

		// The maps of that controller type go back to the defaults: the "Default" category and layout, enabled.
		public void LoadDefaultMaps(ControllerType controllerType)
		{
			string prefix = controllerType + "/";
			foreach (string key in new List<string>(enabled.Keys))
			{
				if (key.StartsWith(prefix))
					enabled.Remove(key);
			}
			enabled[prefix + "Default/Default"] = true;
		}
	}
}
