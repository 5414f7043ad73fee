/*
 * Fills the status effect name table with fixed ids, one row each, whose English text starts out
 * as the id itself.
 */
namespace Google2u
{
	// The StatusEffect name table: the rows the game looks up.
	public class StatusEffectNameDB : NameTable<StatusEffectNameDBRow>
	{
		/// <summary>
		/// Lookups go by position, so GetEnglish("Dizzy") reads the seventh row; an unlisted id, or
		/// one with different capitals, gives null.
		/// </summary>
		public StatusEffectNameDB() : base(
			"AlwaysCrit", "BadVision", "BananaLover", "BloodRestoresHealth", "ChanceToKnockWeapons", "Cyanide", "Dizzy",
			"DontHitAligned", "Drunk", "ElectroTouch", "Enraged", "Fast", "FastMelee", "Giant", "GoodTrader",
			"HearingBlocked", "IdentifyScience", "IgnoreLasers", "InDebt", "KillerThrower", "KnockbackLess", "Likeable",
			"LongLunge", "MedicalProfessional", "MeleeMobility", "MoreFollowers", "MoreTraitChoices", "NiceSmelling",
			"Nicotine", "NoTechSkill", "Paralyzed", "Poisoned", "RegenerateHealthWhenLow", "ResistBullets",
			"ResistDamageSmall", "ResistFire", "ResistGas", "Resurrection", "Shrunk", "Slow", "SpeedPlus1", "Strength",
			"StrengthPlus1", "TechExpert", "TheLaw")
		{
		}
	}
}
