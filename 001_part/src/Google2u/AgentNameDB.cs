namespace Google2u
{
	// The Agent name table: the rows the game looks up.
	public class AgentNameDB : NameTable<AgentNameDBRow>
	{
		public AgentNameDB() : base(
			"Assassin", "Athlete", "Bartender", "Bouncer", "Businessman", "Comedian", "Cop", "Doctor", "DrugDealer",
			"Gangbanger", "GangbangerB", "Gorilla", "Guard", "Hacker", "Hobo", "Hologram", "OfficeDrone", "Robot",
			"Scientist", "Shopkeeper", "Slave", "Slavemaster", "Soldier", "Thief", "Vampire", "WerewolfB", "Worker",
			"Wrestler", "Zombie")
		{
		}
	}
}
