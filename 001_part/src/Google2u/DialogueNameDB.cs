/*
 * The table of dialogue line names, one row per key, that GameController builds in its Awake.
 */
namespace Google2u
{
	// The Dialogue name table: the rows the game looks up.
	public class DialogueNameDB : NameTable<DialogueNameDBRow>
	{
		/// <summary>
		/// The keys are in ordinal order, so CantRemoveSlaveHelmet2 directly follows
		/// CantRemoveSlaveHelmet.
		/// </summary>
		public DialogueNameDB() : base(
			"AlreadyGassing", "AmmoDispenserEquip", "AmmoDispenserFilled", "AmmoDispenserFull",
			"AugmentationBoothNoCanister", "AugmentationBoothSuccess", "BedWontSleep", "CantRemoveSlaveHelmet",
			"CantRemoveSlaveHelmet2", "CantUseAirConditioner", "CantUseAmmoDispenser", "CantUseAmmoProcessor", "CantUseTech",
			"CigaretteNeedLighter", "CigaretteSmoked", "CloneMachineAgent", "CloneMachineItem", "ComputerCheckEmail",
			"DrankDrink", "InventoryFull", "NeedCash", "OnlyBloodGivesHealth", "OnlyBloodGivesHealth2", "Yoink")
		{
		}
	}
}
