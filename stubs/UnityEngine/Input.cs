// Stand-in for UnityEngine.Input (the legacy input manager): reads the one device state the host sets through
// HostInput. Buttons are the input manager's named buttons (player 0's); axes likewise.
namespace UnityEngine
{
	public static class Input
	{
		public static bool GetKey(string name) { return HostInput.Held(HostInput.Key(name)); }
		public static bool GetKeyDown(string name) { return HostInput.Down(HostInput.Key(name)); }

		public static bool GetButton(string buttonName) { return HostInput.Held(HostInput.Button(buttonName, 0)); }
		public static bool GetButtonDown(string buttonName) { return HostInput.Down(HostInput.Button(buttonName, 0)); }
		public static bool GetButtonUp(string buttonName) { return HostInput.Up(HostInput.Button(buttonName, 0)); }

		public static float GetAxis(string axisName) { return HostInput.Axis(axisName, 0); }

		public static bool GetMouseButtonDown(int button) { return HostInput.Down(HostInput.Mouse(button)); }
		public static bool GetMouseButtonUp(int button) { return HostInput.Up(HostInput.Mouse(button)); }

		public static Vector3 mousePosition { get { return HostInput.mousePosition; } }

		// A key or a mouse button went down this frame (Unity counts mouse buttons as keys here).
		public static bool anyKeyDown
		{
			get { return HostInput.AnyDown("key:") || HostInput.AnyDown("mouse:"); }
		}
	}
}
