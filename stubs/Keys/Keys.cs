// Stand-in for the Keys constants of the input-manager package the game used (cInput's names of gamepad inputs): each
// is the name of that input in the device state the host sets (UnityEngine.HostInput), e.g. HostInput.PressButton(Keys.Xbox1A).
public static class Keys
{
	public const string Xbox1A = "Xbox1A";
	public const string Xbox1B = "Xbox1B";
	public const string Xbox1X = "Xbox1X";
	public const string Xbox1Y = "Xbox1Y";
	public const string Xbox1Back = "Xbox1Back";
	public const string Xbox1Start = "Xbox1Start";
	public const string Xbox1BumperLeft = "Xbox1BumperLeft";
	public const string Xbox1BumperRight = "Xbox1BumperRight";
	public const string Xbox1TriggerLeft = "Xbox1TriggerLeft";
	public const string Xbox1TriggerRight = "Xbox1TriggerRight";
	public const string Xbox1DPadUp = "Xbox1DPadUp";
	public const string Xbox1DPadDown = "Xbox1DPadDown";
	public const string Xbox1DPadLeft = "Xbox1DPadLeft";
	public const string Xbox1DPadRight = "Xbox1DPadRight";
	public const string Xbox1LStickUp = "Xbox1LStickUp";
	public const string Xbox1LStickDown = "Xbox1LStickDown";
	public const string Xbox1LStickLeft = "Xbox1LStickLeft";
	public const string Xbox1LStickRight = "Xbox1LStickRight";
	public const string Xbox1RStickUp = "Xbox1RStickUp";
	public const string Xbox1RStickDown = "Xbox1RStickDown";
	public const string Xbox1RStickLeft = "Xbox1RStickLeft";
	public const string Xbox1RStickRight = "Xbox1RStickRight";

	public const string Xbox2A = "Xbox2A";
	public const string Xbox2B = "Xbox2B";
	public const string Xbox2X = "Xbox2X";
	public const string Xbox2Y = "Xbox2Y";
	public const string Xbox2Back = "Xbox2Back";
	public const string Xbox2Start = "Xbox2Start";
	public const string Xbox2BumperLeft = "Xbox2BumperLeft";
	public const string Xbox2BumperRight = "Xbox2BumperRight";
	public const string Xbox2TriggerLeft = "Xbox2TriggerLeft";
	public const string Xbox2TriggerRight = "Xbox2TriggerRight";
	public const string Xbox2DPadUp = "Xbox2DPadUp";
	public const string Xbox2DPadDown = "Xbox2DPadDown";
	public const string Xbox2DPadLeft = "Xbox2DPadLeft";
	public const string Xbox2DPadRight = "Xbox2DPadRight";
	public const string Xbox2LStickUp = "Xbox2LStickUp";
	public const string Xbox2LStickDown = "Xbox2LStickDown";
	public const string Xbox2LStickLeft = "Xbox2LStickLeft";
	public const string Xbox2LStickRight = "Xbox2LStickRight";
	public const string Xbox2RStickUp = "Xbox2RStickUp";
	public const string Xbox2RStickDown = "Xbox2RStickDown";
	public const string Xbox2RStickLeft = "Xbox2RStickLeft";
	public const string Xbox2RStickRight = "Xbox2RStickRight";
}
