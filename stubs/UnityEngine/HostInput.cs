// The input device, as the host (the example, the tests) drives it: not Unity API. One state holds keys, named buttons
// (Unity's input-manager buttons and Rewired's actions, per player), axes (per player), the mouse position and mouse
// buttons. UnityEngine.Input and Rewired.Player read it; the frame loop takes a new reading at the start of each
// frame, so a press made between two frames is "down" during the next frame only, and a release is "up" likewise.
// A press and release made between the same two frames still gives one frame of "down" and then one of "up".
using System.Collections.Generic;

namespace UnityEngine
{
	public static class HostInput
	{
		// What the host holds now, and what the frames see: the reading of this frame and of the one before.
		static HashSet<string> held = new HashSet<string>();
		static HashSet<string> tapped = new HashSet<string>();
		static HashSet<string> current = new HashSet<string>();
		static HashSet<string> previous = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition;

		// How many joysticks are plugged in (Rewired's ReInput.controllers.joystickCount).
		public static int joystickCount;

		// Key names as Unity's Input.GetKey(string) takes them ("a", "r", "6", "space", "left shift"...), lower case.
		public static void PressKey(string key) { Press(Key(key)); }

		// A named button: an input-manager button ("Menu", "Pause"...) for Input.GetButton*, or a Rewired action
		// ("AttackK", "InteractJ", "UISubmit"...) for the Rewired player of that index (0 = player 1). Input.GetButton*
		// reads player 0's buttons.
		public static void PressButton(string button, int player = 0) { Press(Button(button, player)); }
		public static void ReleaseButton(string button, int player = 0) { Release(Button(button, player)); }

		// Mouse buttons: 0 left, 1 right, 2 middle.
		public static void PressMouseButton(int button) { Press(Mouse(button)); }
		public static void ReleaseMouseButton(int button) { Release(Mouse(button)); }

		// An axis from -1 to 1: an input-manager axis ("Joy1 Axis 3", "Mouse ScrollWheel"...) or a Rewired action axis
		// ("AimXJ", "UIHorizontal2"...) of a player. It holds its value until set again.
		public static void SetAxis(string axis, float value, int player = 0)
		{
			axes[player + ":" + axis] = value;
		}

		// Lets go of everything.
		public static void Clear()
		{
			held.Clear();
			tapped.Clear();
			axes.Clear();
		}

		static void Press(string id)
		{
			held.Add(id);
			tapped.Add(id);
		}

		static void Release(string id)
		{
			held.Remove(id);
		}

		internal static string Key(string key) { return "key:" + key.ToLowerInvariant(); }
		internal static string Button(string button, int player) { return "button:" + player + ":" + button; }
		internal static string Mouse(int button) { return "mouse:" + button; }

		// The frame loop reads the device: what was pressed since the last reading counts as held this frame.
		internal static void NewFrame()
		{
			HashSet<string> t = previous;
			previous = current;
			current = t;
			current.Clear();
			current.UnionWith(held);
			foreach (string id in tapped)
			{
				// A tap the previous frame already saw while held is not a new press.
				if (!held.Contains(id) || !previous.Contains(id))
					current.Add(id);
			}
			tapped.Clear();
		}

		internal static void Reset()
		{
			Clear();
			current.Clear();
			previous.Clear();
			mousePosition = Vector3.zero;
		}

		internal static bool Held(string id) { return current.Contains(id); }
		internal static bool Down(string id) { return current.Contains(id) && !previous.Contains(id); }
		internal static bool Up(string id) { return !current.Contains(id) && previous.Contains(id); }

		internal static bool AnyDown(string prefix)
		{
			foreach (string id in current)
			{
				if (id.StartsWith(prefix) && !previous.Contains(id))
					return true;
			}
			return false;
		}

		internal static float Axis(string axis, int player)
		{
			float v;
			return axes.TryGetValue(player + ":" + axis, out v) ? v : 0f;
		}
	}
}
