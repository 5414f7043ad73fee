/*
 * Builds the object name table from a fixed list of ids, giving one row per id.
 */
namespace Google2u
{
	// The Object name table: the rows the game looks up.
	public class ObjectNameDB : NameTable<ObjectNameDBRow>
	{
		/// <summary>
		/// GetEnglish looks up an id's position in rowNames and reads the row at that position, so
		/// each id's place here sets its row.
		/// </summary>
		public ObjectNameDB() : base(
			"AirConditioner", "AmmoDispenser", "ArcadeGame", "Ash", "AugmentationBooth", "BarStool", "Bars", "Bathtub",
			"Bed", "CapsuleMachine", "Chair", "Chair2", "ChallengeSetter", "ChestBasic", "CloneMachine", "Computer",
			"CornerCombatHelper", "Counter", "Crate", "Crusher", "Door", "DoorHelper", "DoorHelper2", "Gas", "GasVent",
			"LaserEmitter", "Safe", "SecurityCam", "TrapDoor", "Window", "WindowHelper")
		{
		}
	}
}
