// Stand-in for XInputDotNetPure.GamePad (the XInput wrapper): rumble is recorded per pad, not felt.
using System.Collections.Generic;

namespace XInputDotNetPure
{
	public static class GamePad
	{
		// The last motor speeds set for each pad, left then right (not XInput API: for the host to read).
		public static readonly Dictionary<PlayerIndex, float[]> vibration = new Dictionary<PlayerIndex, float[]>();

		public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
		{
			vibration[playerIndex] = new float[] { leftMotor, rightMotor };
		}
	}
}
