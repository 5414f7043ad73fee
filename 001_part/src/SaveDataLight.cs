/*
 * Serializable data holders for a saved game: colors stored as four byte channels, status effects,
 * inventory items, and a save record whose per-entry fields are mostly arrays. None of these
 * classes has methods; all filling, reading and checking of the data happens elsewhere.
 * SaveGameData nests the other classes in item lists, equipped-item arrays and color arrays, so
 * serializing it writes the whole object graph at once. Because the serializer works on public
 * fields, renaming or retyping a field changes how previously stored data maps onto these classes.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Color32Light {
    /// <summary>
    /// Each channel is a byte, so it ranges from 0 to 255, and there are no arithmetic checks here
    /// to clamp or wrap it.
    /// </summary>
    public byte r;
    public byte g;
    public byte b;
    public byte a;
}

[Serializable]
public class StatusEffectLight {		
	public string statusEffectName;

	public int curTime;	
	public int prevTime;

	public bool onDisplay;
	
	public int startTime;	
	public bool infiniteTime;
	
	public bool dontRemoveOnDeath;
	/// <summary>
	/// This flag starts true, so a newly constructed effect is kept between levels unless set
	/// otherwise, while the other bool flags default to false.
	/// </summary>
	public bool keepBetweenLevels = true;	
}
	
[Serializable]
public class InvItemLight {
	/// <summary>
	/// The list fields in this class start empty rather than null, so code can add to them on a
	/// freshly constructed item without a null check.
	/// </summary>
	public List <string> Categories = new List<string>();
	

	public int invItemID;	
	public string invItemName;
	public string invItemRealName;
	public string invItemDescription;
	
	public string spriteName;
	
	public int invItemCount;
	
	public bool	equipped;
	
	public float hierarchy;
	
	public int itemValue;
	
	public int slotNum;
	public int autoSortToolbarSlot;
	
	public int	initCount;
	public int	rewardCount;
	public int	maxAmmo;
	public int	lowCountThreshold;
	
	public bool stackable;
	public bool stackableContents;
	
	public bool	specialDamage;
	public bool	incendiaryDamage;
	public int	throwDistance;
	public int	throwDamage;
	public int	touchDamage;
	public int	otherDamage;
	public int	meleeDamage;
	public bool nonLethal;
	public bool rapidFire;
	
	public List <String> contents = new List<string>();
	
	public string itemType;
	 
	public List <int> chunks = new List<int>();
	public int specificChunk;
	
	public List <int> sectors = new List<int>();
	public int specificSector;
		
	public int healthChange;
	public string statusEffect;		
	
	public bool goesInToolbar;	
	public bool cantBeCloned;
	public bool dontAutomaticallySelect;
	
	public bool isWeapon;
	
	public bool isArmor;
	public bool isArmorHead;
	
	public bool questItem;
	public bool permanentHeadPiece;
	public bool behindHair;
	public bool cantShowHair;
	
	public bool destroyAtLevelEnd;
	
	public bool specialMeleeTexture;
	
	public bool doSpill;
	
	public bool canHaveStartingOwner;
	
	public bool stealable;
	public int treasureVal;
	
	public bool used;
	
	public bool addedToMoneyCount;
	
	public string hitSoundType;
	
	public string armorDepletionType;
	
	public int startingChunk;
	
	public int ownerID;
	
	public bool canFix;
	public int tiedToItemCode;
	
	public int speedMod;
	public int strengthMod;
	public int accuracyMod;
	public int enduranceMod;
	
	public int shadowOffset;
	
	public int chanceToWear;
	
	public string colliderSize;
}

[Serializable]
class SaveGameData {
	/// <summary>
	/// This class does not tie the array lengths to each other, so code reading a save must check
	/// that each array is long enough for the index it uses.
	/// </summary>
	public bool invalidate;
	public string randomSeedLetter;
	public int randomSeedNum;
	public bool [] filled;
	public string[] agentName;

	public string[] gender;
	
	public string[] firstName;
	public string[] lastName;
			
	
	public float[] health;
	public float[] healthMax;
	
	public bool[] ghost;
	public bool[] shapeShifter;
	public bool[] inhuman;
	public bool[] enforcer;
	public bool[] shirtless;
	public bool[] pantsless;
	public bool[] scary;
	
	public float[] hardToSeeFromDistance;

	
	public float[] timeSinceLastTookDrugs;
	
	public int[] enduranceStatDefault;
	public int[] enduranceStatMod;
	public int[] speedMax; 
	public int[] speedStatDefault;
	public int[] speedStatMod;
	public int[] strength;
	public int[] strengthMax;
	public int[] strengthStatDefault;
	public int[] strengthStatMod;
	public int[] accuracyStatDefault;
	public int[] accuracyStatMod;
	public int[] critChance;
	public int[] employerNum;
	public int[] debtAmount;
	
	public int[] modMeleeSkill;
	public int[] modGunSkill;
	public int[] modToughness;
	public int[] modVigilant;
	
	/// <summary>
	/// These are arrays of lists, so each element is a separate list, and it stays null until
	/// something assigns it because creating an array leaves reference elements null.
	/// </summary>
	public List <StatusEffectLight> [] statusEffectList;
	public List <Trait > [] traitList;
	public List <InvItemLight> [] invItemList;
	public InvItemLight [] equippedWeapon;
	public InvItemLight [] equippedSpecialAbility;
	public InvItemLight [] equippedArmor;
	public InvItemLight [] equippedArmorHead;
	public InvItemLight [] defaultArmorHead;
	public int[] skillPoints;
	public int[] skillLevel;
	
	
	public Color32Light[] skinColor;
	public Color32Light[] hairColor;
	public Color32Light[] facialHairColor;
	public Color32Light[] bodyColor;
	public Color32Light[] legsColor;
	public Color32Light[] eyesColor;
	
	public string[] hairType;
	
	public string[] facialHairType;
	
	public string[] headPieceType;
	
	public bool[] canHaveFacialHair;
	
	public bool[] cantShowHairUnderHeadPiece;
	
	public EndStats[] endStats;

	/// <summary>
	/// Unlike the lists in InvItemLight, these lists have no initializer, so they are null on a new
	/// instance until they are assigned.
	/// </summary>
	public List <string> syringesIdentified;
	public List <SyringeReference> syringeReferences;
	public List <string> syringeColorsAvailable;
    public List<string> questItemsGiven;
    /// <summary>
    /// This is a single value rather than an array, so it applies to the whole save rather than to
    /// one entry.
    /// </summary>
    public int curLevel;
}
