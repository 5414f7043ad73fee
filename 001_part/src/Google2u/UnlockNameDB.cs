namespace Google2u
{
	// The Unlock name table: the rows the game looks up.
	public class UnlockNameDB : NameTable<UnlockNameDBRow>
	{
		public UnlockNameDB() : base(
			"Floor1", "Floor2", "Floor3", "Floor4", "Floor5")
		{
		}
	}
}
