namespace Google2u
{
	// The Unlock name table: the rows the game looks up.
	public class UnlockNameDB : NameTable<UnlockNameDBRow>
	{
		public UnlockNameDB() : base(
			"CompleteFloor1", "CompleteFloor2", "CompleteFloor3", "CompleteFloor4", "CompleteFloor5", "ExplodingBodies",
			"Floor1", "Floor2", "Floor3", "Floor4", "Floor5", "HighCost", "NoLimits", "QuickGame", "ZombieMutator")
		{
		}
	}
}
