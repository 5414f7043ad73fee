namespace Google2u
{
	// Base of the generated name table rows.
	public class NameRow
	{
		public string _English;
	}
}
