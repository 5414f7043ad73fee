/*
 * The table of interface texts that GameController builds in its Awake, with key families such as
 * tooltips (Tooltip...), stats labels (Stats...) and verbs (Verb...). Among its keys are the
 * relation words Aligned, Submissive, Hateful and Annoyed, the same strings
 * GameController.OwnCheck compares and sets, with Friendly and Neutral beside them.
 */
namespace Google2u
{
	// The Interface name table: the rows the game looks up.
	public class InterfaceNameDB : NameTable<InterfaceNameDBRow>
	{
		/// <summary>
		/// The keys are in ordinal order here too: ItemUnlocks comes before ItemsInstr and
		/// TraitUnlocksInstr before TraitsInstr, because U sorts before s. LevelFeelingZombies_Name
		/// comes before LevelFeelings for the same reason. The joystick and keyboard forms of a
		/// tooltip sit side by side, as TooltipUseJoy then TooltipUseKey.
		/// </summary>
		public InterfaceNameDB() : base(
			"Achievements", "AchievementsInstr", "AddOns", "Aligned", "AllGoHere", "Ammo", "Annoyed", "BaseDamage", "Bonus",
			"CauseRuckus", "Challenges", "ChallengesInstr", "ClickTo", "CloneItem", "CloneRandomPerson", "CloneSelf",
			"Close", "CloseDoors", "Combine", "Contents", "Count", "DeathMethod_Arrested", "DeathMethod_Chloroform",
			"DeathMethod_GiantBomb", "Done", "Drop", "DroppedWeapon", "Durability", "Equip", "Floors", "FloorsInstr",
			"Friendly", "GoHere", "Guilty", "Hateful", "IncreaseVolume", "Infinite", "Innocent", "InsertItem", "InvInstr1",
			"InvInstr2", "InvInstr3", "InvInstr4", "InvInstr5", "InvInstr6", "ItemUnlocks", "ItemsInstr", "LeftClickTo",
			"LevelFeelingHitSquad_Name", "LevelFeelingLockdown_Name", "LevelFeelingRadiationBlasts_Name",
			"LevelFeelingRiot_Name", "LevelFeelingWarZone_Name", "LevelFeelingZombies_Name", "LevelFeelings",
			"LevelFeelingsInstr", "LightAligned", "Loadouts", "LoadoutsInstr", "LowerCapsuleMachinePrice", "Neutral",
			"NoUse", "OpenDoors", "OpenTrapDoors", "OperateCrushers", "Player1", "Player2", "Prerequisites", "ReadEmail",
			"ReduceAmmoPrices", "RefillGun", "ReleaseGas", "RewardSelection", "RewardsInstr", "RightClickTo",
			"ScrollingInstr4", "ScrollingInstr5", "Seconds", "Sleep", "SpawnCapsuleItem", "StandGuard", "StatsAngered",
			"StatsDamageTaken", "StatsDeathKiller", "StatsDeathMethod", "StatsDestruction", "StatsFloor",
			"StatsInnocentsKilled", "StatsInstr1", "StatsInstr2", "StatsKilled", "StatsKnockedOut", "StatsStoleItems",
			"StatsTimeTaken", "StatsTop", "StatsTop2", "StatsTotalDeaths", "Submissive", "TakeAll", "Throw", "Time",
			"TooltipBuyJoy", "TooltipBuyKey", "TooltipCombineJoy", "TooltipCombineKey", "TooltipCombineKey2",
			"TooltipEquipJoy", "TooltipEquipKey", "TooltipItemRepairs", "TooltipTakeJoy", "TooltipTakeKey",
			"TooltipUnEquipJoy", "TooltipUnEquipKey", "TooltipUseJoy", "TooltipUseKey", "TooltipWeaponNoAmmo",
			"TooltipWeaponRepairs", "TraitSelection", "TraitUnlocks", "TraitUnlocksInstr", "TraitsInstr",
			"TurnOffSecuritySystem", "TurnOnSecuritySystem", "TwitchVote", "TwitchVoteChat", "TwitchWinnerChat", "Unequip",
			"UnlockSafe", "Use", "UseOn", "VerbAmmoStealer", "VerbHackingTool", "VerbHaterator", "VerbHypnotizer",
			"VerbHypnotizer2", "VerbLaptop", "VerbRemoteControl", "Winner")
		{
		}
	}
}
