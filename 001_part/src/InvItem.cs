using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serialisable data class, not a component. Every kind of item shares this class and is told apart
/// by invItemName and the flags that SetupDetails sets.
/// </summary>
[System.Serializable]
public class InvItem : System.IComparable<InvItem> {

	public GameController gc;
	/// <summary>
	/// Chosen in ItemSetup. OperateItem routes every equip and unequip through it.
	/// </summary>
	public InvDatabase database;
	public int invItemID;
	/// <summary>
	/// Switch key in SetupDetails and nameDB lookup key. It must match a case exactly, including
	/// case, or the item keeps only defaults.
	/// </summary>
	public string invItemName;
	public string invItemRealName;
	public string invItemDescription;
	public string spriteName; // Used to find item's sprite in Resources
	public int invItemCount;
	public bool equipped =  false; // Equipped or not
	public Agent agent;
	public ObjectReal objectReal;
	public InvDatabase belongsToInventory;
	public ParticleSystem particleSystem;
	/// <summary>
	/// Sort key for CompareTo; higher values sort later.
	/// </summary>
	public float hierarchy;
	public int itemValue; // How much this is worth
	/// <summary>
	/// Zero means unset, and SetupDetails then copies initCount.
	/// </summary>
	public int rewardCount; // How many will be given if a weapon/tool is found
	/// <summary>
	/// Zero means unset, and SetupDetails then copies initCount.
	/// </summary>
	public int maxAmmo; // Maximum number of items to be initcounted if replaced in weapons and tools
	public int slotNum = -1; // If this was in an agent's toolbar, the slot in the toolbar
	public int autoSortToolbarSlot = -1;
	/// <summary>
	/// Zero means unset, and SetupDetails then picks a default from itemType or the armor flags.
	/// </summary>
	public int lowCountThreshold;
	/// <summary>
	/// Default for every case that does not assign it. It also feeds maxAmmo and rewardCount.
	/// </summary>
	public int initCount = 1;
	/// <summary>
	/// Assigned only by the projectile weapon cases and WaterPistol. Every other item keeps 1.
	/// </summary>
	public int initCountAI = 1;
	public bool stackable; // Can appear twice in the inventory
	public bool stackableContents; // Can other items be piled together in it?
	public bool specialDamage; // This item will use a method in InteractDamage
	public bool incendiaryDamage;
	public int throwDistance;
	public int throwDamage;
	public int touchDamage; // Damage when thrown and hits agent
	public int otherDamage; // Damage when thrown and it a non-walkthrough non-agent object		
	public int meleeDamage;
	public bool meleeNoHit; // Sound won't play when this weapon hits an agent
	public bool nonLethal;
	public bool doSpill = true; // Whether an agent pulling this weapon out of its grid will drop it or not
	public Sprite itemIcon;
	public GameObject itemModel;
	public string colliderSize;
	public bool rapidFire;
	public string itemType; // Consumable, Wearable, NonItem, WeaponMelee, WeaponProjectile, WeaponThrown
	public ItemFunctions itemFunctions = new ItemFunctions();
	public bool canHaveStartingOwner = true;
	public int specificChunk; // If there are multiple bombs in a game, this will define what chunk the explosion takes place in
	public int specificSector; // Multiple alarms?
	public int healthChange;
	public string statusEffect;
	/// <summary>
	/// Appended to in SetupDetails and never cleared there.
	/// </summary>
	public List<string> Categories = new List<string>(); // Things that this belongs to
	/// <summary>
	/// For Syringe, contents[0] picks the sprite colour. For armor it holds the effects that
	/// addStatusEffectFromContents applies. Entries are added only for new items.
	/// </summary>
	public List<string> contents = new List<string>(); // Status effects that can be given
	public bool goesInToolbar;
	public RandomSelection rnd;
	public List<int> chunks = new List<int>();
	public List<int> sectors = new List<int>();
	public bool cantBeCloned;
	public bool dontAutomaticallySelect;
	public bool isWeapon;
	public bool isArmor;	
	public bool isArmorHead;
	/// <summary>
	/// Stays 100 unless a case lowers it; HardHat sets 40.
	/// </summary>
	public int chanceToWear = 100;
	public bool questItem;
	public bool permanentHeadPiece;
	public bool behindHair;
	public bool cantShowHair;
	public bool destroyAtLevelEnd;
	public bool specialMeleeTexture;
	public string armorDepletionType;
	public bool stealable;
	public bool used;
	public bool addedToMoneyCount;
	public bool noSoundOnAgentHit;
	public bool weaponToBeLoaded;
	/// <summary>
	/// StealFromInnocent treats 0 as not belonging to a specific chunk.
	/// </summary>
	public int startingChunk;
	/// <summary>
	/// StealFromInnocent treats 0 as having no specific owner.
	/// </summary>
	public int ownerID;
	public bool canFix;
	public bool reactOnTouch; // LandMines
	public int treasureVal;
	public bool identifiedContents;
	public int tiedToItemCode; // Used for zombie reanimator
	public bool cantDrop;
	public string hitSoundType;
	public InvInterface invInterface; // Used for items that show special prompts (like Hypnotizer2)
	public int speedMod;
	public int strengthMod;
	public int accuracyMod;	
	public int enduranceMod;	
	public int shadowOffset;

	/// <summary>
	/// Orders ascending by hierarchy, so with List&lt;T&gt;.Sort a Fist (1) comes before a Pistol
	/// (20). Equal values return 0, and List&lt;T&gt;.Sort does not keep their order. A null
	/// argument throws.
	/// </summary>
	public int CompareTo (InvItem item)
	{
		
		if (hierarchy > item.hierarchy)
			return 1;
		if (hierarchy < item.hierarchy)
			return -1;
		
		return 0;
	}

	/// <summary>
	/// agent takes precedence over objectReal when both are set. With neither set, database keeps
	/// whatever it already held.
	/// </summary>
	public void ItemSetup (bool notNew){
		// This function performs all the necessary data-gathering the first time an item is created
		gc = GameController.gameController;
		rnd = gc.GetComponent<RandomSelection>();
		
		if (agent != null){
			database = agent.GetComponent<InvDatabase>();
		} else if (objectReal != null){
			database = objectReal.GetComponent<InvDatabase>();				
		}
				
		SetupDetails(notNew);
	}

	/// <summary>
	/// Resources.Load returns null when no sprite of that name exists. itemIcon can then be null
	/// while spriteName still records the requested name. spriteName holds the asset name, not the
	/// item name: Newspaper, Map and SafeCombination all store "Note".
	/// </summary>
	public void LoadItemSprite(string myName){
		itemIcon = (Sprite) Resources.Load(myName, typeof(Sprite));
		spriteName = myName;
	}

	/// <summary>
	/// Fills every stat from invItemName. It fetches gc and rnd itself, so it works without
	/// ItemSetup. Fields are not reset first: a case only overrides what it assigns, and the field
	/// initialisers (initCount 1, chanceToWear 100, doSpill true) apply otherwise. Each call
	/// appends to Categories again.
	/// </summary>
	public void SetupDetails(bool notNew){
		gc = GameController.gameController;
		rnd = gc.GetComponent<RandomSelection>();
		// The display name and description come from gc.nameDB, keyed by the same invItemName the
		// switch uses.
		invItemRealName = gc.nameDB.GetName(invItemName, "Item");
		invItemDescription = gc.nameDB.GetName(invItemName, "Description");

		switch (invItemName)
		{
		case "Money":
			LoadItemSprite("Money");
			itemType = "Money";
			Categories.Add ("Money"); Categories.Add ("Passive");
			hierarchy = 0; // Low priority
			itemValue = 1; // How cheap is this thing?
			initCount = 5; // How many does this as a reward have?
			stackable = true; // Could have more than one in the inventory
			throwDamage = 0;
			cantBeCloned = true;
			shadowOffset = 4;
			break;
		case "Giblet":
			LoadItemSprite("Giblet1");
			itemType = "NonItem"; // This item is not a weapon or consumable
			throwDamage = 0; // Causes no damage
			break;
		case "Wreckage":
			LoadItemSprite("Wreckage1");
			itemType = "NonItem"; // This item is not a weapon or consumable
			throwDamage = 0; // Causes no damage
			break;
		case "TwitchMystery":
			LoadItemSprite("TwitchMystery");
			break;
		case "BaconCheeseburger":
			LoadItemSprite("BaconCheeseburger");
			itemType = "Food";
			Categories.Add ("Food");
			hierarchy = 0;
			itemValue = 25;
			stackable = true;
			throwDamage = 0;
			healthChange = 25;
			shadowOffset = 1;
			break;
		case "Banana":
			LoadItemSprite("Banana");
			itemType = "Food";
			Categories.Add ("Food");
			hierarchy = 0;
			itemValue = 15;
			stackable = true;
			throwDamage = 0;
			healthChange = 15;
			shadowOffset = 1;
			break;
		case "Beer":
			LoadItemSprite("Beer");
			itemType = "Food";
			Categories.Add ("Alcohol");
			hierarchy = 0; // Low priority
			itemValue = 10; // How cheap is this thing?
			stackable = true;
			throwDamage = 0;
			healthChange = 10;
			shadowOffset = 2;
			break;
		case "FirstAidKit":
			LoadItemSprite("FirstAidKit");
			itemType = "Consumable";
			Categories.Add ("Supplies"); Categories.Add ("Health");
			hierarchy = 0;
			itemValue = 50;
			stackable = true;
			throwDamage = 0;
			healthChange = 50;
			shadowOffset = 0;
			break;
		case "HamSandwich":
			LoadItemSprite("HamSandwich");
			itemType = "Food";
			Categories.Add ("Food");
			hierarchy = 0;
			itemValue = 15;
			stackable = true;
			throwDamage = 0;
			healthChange = 15;
			shadowOffset = 3;
			break;
		case "Whiskey":
			LoadItemSprite("Whiskey");
			itemType = "Food";
			Categories.Add ("Alcohol");
			hierarchy = 0;
			itemValue = 20;
			stackable = true;
			specialDamage = true;
			throwDamage = 0;
			healthChange = 20;
			shadowOffset = 4;
			break;
		case "Cigarettes":
			LoadItemSprite("Cigarettes");
			itemType = "Consumable";
			Categories.Add ("Drugs");
			hierarchy = 0;
			itemValue = 10;
			initCount = 1;
			stackable = true;
			statusEffect = "Nicotine";
			throwDamage = 0;
			shadowOffset = 2;
			break;
		case "Cocaine":
			LoadItemSprite("Cocaine");
			itemType = "Consumable";
			Categories.Add ("Drugs");
			hierarchy = 0; // Low priority
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			statusEffect = "Fast";
			goesInToolbar = true;
			break;
		case "Cocktail":
			LoadItemSprite("Cocktail");
			itemType = "Consumable";
			Categories.Add ("Drugs");
			hierarchy = 0; // Low priority
			itemValue = 30; // How cheap is this thing?
			initCount = 1;
			stackable = false;
			specialDamage = true;
			throwDamage = 0;
			shadowOffset = 1;
			goesInToolbar = true;
			break;
		case "Cologne":
			LoadItemSprite("Cologne");
			itemType = "Consumable";
			Categories.Add ("Drugs");
			hierarchy = 0; // Low priority
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			statusEffect = "NiceSmelling";
			goesInToolbar = true;
			break;
		case "CritterUpper":
			LoadItemSprite("CritterUpper");
			itemType = "Consumable";
			Categories.Add ("Drugs");
			hierarchy = 0; // Low priority
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			statusEffect = "AlwaysCrit";
			goesInToolbar = true;
			break;
		case "CyanidePill":
			LoadItemSprite("CyanidePill");
			itemType = "Consumable";
			Categories.Add ("Drugs");
			hierarchy = 0; // Low priority
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			statusEffect = "Cyanide";
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "ElectroPill":
			LoadItemSprite("ElectroPill");
			itemType = "Consumable";
			Categories.Add ("Drugs");
			hierarchy = 0; // Low priority
			itemValue = 60; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			statusEffect = "ElectroTouch";
			goesInToolbar = true;
			break;
		case "Flask":
			LoadItemSprite("Flask");
			itemType = "Consumable";
			Categories.Add ("Technology");
			hierarchy = 0;
			itemValue = 5;
			stackable = false;
			specialDamage = true;
			throwDamage = 0;
			shadowOffset = 2;
			break;
		case "Giantizer":
			LoadItemSprite("Giantizer");
			itemType = "Consumable";
			Categories.Add ("Drugs");
			hierarchy = 0; // Low priority
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			statusEffect = "Giant";
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "KillerThrower":
			LoadItemSprite("KillerThrower");
			itemType = "Consumable";
			Categories.Add ("Drugs");
			hierarchy = 0; // Low priority
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			statusEffect = "KillerThrower";
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "RagePoison":
			LoadItemSprite("RagePoison");
			itemType = "Consumable";
			Categories.Add ("Drugs");
			hierarchy = 0; // Low priority
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			specialDamage = true;
			statusEffect = "Enraged";
			shadowOffset = 0;
			break;
		case "ResurrectionShampoo":
			LoadItemSprite("ResurrectionShampoo");
			itemType = "Consumable";
			Categories.Add ("Drugs");
			hierarchy = 0; // Low priority
			itemValue = 100; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			specialDamage = true;
			statusEffect = "Resurrection";
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "Shrinker":
			LoadItemSprite("Shrinker");
			itemType = "Consumable";
			Categories.Add ("Drugs");
			hierarchy = 0; // Low priority
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			statusEffect = "Shrunk";
			shadowOffset = 0;
			break;
		case "Steroids":
			LoadItemSprite("Steroids");
			itemType = "Consumable";
			Categories.Add ("Drugs");
			hierarchy = 0; // Low priority
			itemValue = 40; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			statusEffect = "Strength";
			shadowOffset = 4;
			goesInToolbar = true;
			break;
		case "Syringe":
			itemType = "Consumable";
			Categories.Add ("Drugs");
			hierarchy = 0; // Low priority
			itemValue = 30; // How cheap is this thing?
			initCount = 1;
			stackable = false;
			stackableContents = true;
			specialDamage = true;
			throwDamage = 0;
			shadowOffset = 1;
			goesInToolbar = true;
			// notNew marks an item that already carries its contents. Random or fixed contents are
			// added only to brand-new items; otherwise the list would get a second entry.
			if (!notNew){
				try {
					// Any exception here falls back to "Drunk". That includes a null rnd when the
					// GameController has no RandomSelection component. Either way contents ends
					// this step with exactly one entry.
					contents.Add (rnd.RandomSelect("SyringeContents", "StatusEffects"));
				} catch (System.Exception){
					contents.Add ("Drunk");
				}
				bool oldColor = false;
				// A status effect keeps one syringe colour for the whole game. If the effect
				// already has an entry in gc.syringeReferences, its colour is reused, so every
				// syringe holding it looks the same.
				foreach (SyringeReference reference in gc.syringeReferences){
					if (reference.myEffect == contents[0]){
						// If this effect already used a color, load it with LoadItemSprite
						oldColor = true;
						LoadItemSprite("Syringe" + reference.myColor);
					}
				}
				if (!oldColor){
					// Make a new status effect and color, add to the list
					SyringeReference myReference = new SyringeReference();
					myReference.myEffect = contents[0];
					// UnityEngine's int Random.Range excludes the upper bound, so colorNum is
					// always a valid index from 0 to Count-1. With 3 colours left it picks 0, 1 or
					// 2. At least one colour must remain: Range(0, 0) returns 0, and indexing an
					// empty list throws.
					int colorNum = Random.Range (0, gc.syringeColorsAvailable.Count);
					myReference.myColor = gc.syringeColorsAvailable[colorNum];
					gc.syringeReferences.Add (myReference); // Add to global list
					LoadItemSprite("Syringe" + myReference.myColor);
					// The colour is removed only after the reference and sprite have used
					// colorNum. After that, no later status effect can draw the same colour, so
					// each effect keeps a colour of its own.
					gc.syringeColorsAvailable.RemoveAt(colorNum); // Remove this color, so a new one can be used
				}
			} else {
				// Loaded or copied syringes keep their existing contents, so contents[0] must
				// already be set. No new colour is drawn here. If no reference matches the effect,
				// itemIcon is left as it was.
				foreach (SyringeReference reference in gc.syringeReferences){
					if (reference.myEffect == contents[0]){
						// If this effect already used a color, load it with LoadItemSprite
						LoadItemSprite("Syringe" + reference.myColor);
					}
				}
			}
			break;
		case "BalletShoes":
			LoadItemSprite("NoImage");
			itemType = "Wearable";
			Categories.Add ("Weapons");
			isArmor = true;
			hierarchy = 5; // Low priority
			itemValue = 5; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			speedMod = 1;
			if (!notNew){
				contents.Add ("SpeedPlus1");
			}
			break;
		case "BraceletStrength":
			LoadItemSprite("BraceletStrength");
			itemType = "Wearable"; // This item is not a weapon or consumable
			Categories.Add ("Weapons");
			isArmor = true;
			hierarchy = 10;
			itemValue = 70;
			stackable = false;
			throwDamage = 0;
			strengthMod = 1;
			initCount = 100; // Times 25 percent = initcount of durability					
			shadowOffset = 1;
			armorDepletionType = "MeleeAttack";
			if (!notNew){
				contents.Add ("StrengthPlus1");
			}
			break;
		case "BulletproofVest":
			LoadItemSprite("BulletproofVest");
			itemType = "Wearable"; // This item is not a weapon or consumable
			Categories.Add ("Weapons");
			isArmor = true;
			hierarchy = 15;
			itemValue = 100;
			initCount = 100; // Times 25 percent = initcount of durability					
			stackable = false;
			throwDamage = 0;
			armorDepletionType = "Bullet";			
			shadowOffset = 1;
			if (!notNew){
				contents.Add ("ResistBullets");
			}
			break;
		case "CodPiece":
			LoadItemSprite("CodPiece");
			itemType = "Wearable"; // This item is not a weapon or consumable
			Categories.Add ("Weapons"); Categories.Add ("Sex");
			isArmor = true;
			hierarchy = 10;
			itemValue = 40;
			initCount = 50; // Times 25 percent = initcount of durability					
			stackable = false;
			throwDamage = 0;
			shadowOffset = 1;
			armorDepletionType = "Everything";			
			if (!notNew){
				contents.Add ("ResistDamageSmall");
			}
			break;
		case "Condom":
			LoadItemSprite("NoImage");
			itemType = "Wearable"; // This item is not a weapon or consumable
			Categories.Add ("Sex");
			isArmor = true;
			hierarchy = 3;
			itemValue = 5;
			stackable = false;
			throwDamage = 0;
			armorDepletionType = "Everything";
			break;
		case "CopHat":
			LoadItemSprite("CopHat");
			itemType = "Wearable"; // This item is not a weapon or consumable
			isArmorHead = true;
			permanentHeadPiece = true;
			behindHair = false;
			cantShowHair = true;
			break;
		case "DoctorHeadLamp":
			LoadItemSprite("DoctorHeadLamp");
			itemType = "Wearable"; // This item is not a weapon or consumable
			isArmorHead = true;
			permanentHeadPiece = true;
			behindHair = false;			
			cantShowHair = false;
			break;
		case "FireproofSuit":
			LoadItemSprite("FireproofSuit");
			itemType = "Wearable"; // This item is not a weapon or consumable
			Categories.Add ("Weapons");
			isArmor = true;
			hierarchy = 7;
			itemValue = 70;
			initCount = 100; // Times 25 percent = initcount of durability					
			stackable = false;
			throwDamage = 0;
			shadowOffset = 1;
			armorDepletionType = "Fire";			
			if (!notNew){
				contents.Add ("ResistFire");
			}
			break;
		case "GasMask":
			LoadItemSprite("GasMask");
			itemType = "Wearable"; // This item is not a weapon or consumable
			Categories.Add ("Weapons"); Categories.Add ("Supplies");
			isArmorHead = true;
			behindHair = false;
			cantShowHair = true;
			hierarchy = 7;
			itemValue = 70;
			initCount = 100; // Times 25 percent = initcount of durability					
			stackable = false;
			throwDamage = 0;
			shadowOffset = 0;
			armorDepletionType = "Gas";
			if (!notNew){
				contents.Add ("ResistGas");
			}
			break;
		case "HackerGlasses":
			LoadItemSprite("HackerGlasses");
			itemType = "Wearable";
			isArmorHead = true;
			permanentHeadPiece = true;
			behindHair = true;
			cantShowHair = false;
			break;
		case "HardHat":
			LoadItemSprite("HardHat");
			itemType = "Wearable";
			Categories.Add ("Weapons"); Categories.Add ("Supplies");
			isArmorHead = true;
			behindHair = false;
			cantShowHair = true;
			hierarchy = 8;
			itemValue = 70;
			initCount = 100; // Times 25 percent = initcount of durability					
			stackable = false;
			throwDamage = 0;
			shadowOffset = 5;
			chanceToWear = 40;
			armorDepletionType = "Everything";
			if (!notNew){
				contents.Add ("ResistDamageSmall");
			}
			break;
		case "HatBlue":
			LoadItemSprite("HatBlue");
			itemType = "Wearable"; // This item is not a weapon or consumable
			isArmorHead = true;			
			permanentHeadPiece = true;
			behindHair = false;
			cantShowHair = true;
			break;
		case "HatRed":
			LoadItemSprite("HatRed");
			itemType = "Wearable"; // This item is not a weapon or consumable
			isArmorHead = true;
			permanentHeadPiece = true;
			behindHair = false;
			cantShowHair = true;
			break;
		case "LaserBlazer":
			LoadItemSprite("LaserBlazer");
			itemType = "Wearable"; // This item is not a weapon or consumable
			Categories.Add ("Weapons"); 
			isArmor = true;
			hierarchy = 7;
			itemValue = 70;
			initCount = 100; // Times 25 percent = initcount of durability					
			stackable = false;
			throwDamage = 0;
			shadowOffset = 1;
			if (!notNew){
				contents.Add ("IgnoreLasers");
			}
			break;
		case "MoodRing":
			LoadItemSprite("MoodRing");
			itemType = "Wearable"; // This item is not a weapon or consumable
			Categories.Add ("Weird");
			isArmor = true;
			hierarchy = 1;
			itemValue = 10;			
			stackable = false;
			throwDamage = 0;
			shadowOffset = 4;
			break;
		case "SlaveHelmet":
			LoadItemSprite("SlaveHelmet");
			itemType = "Wearable"; // This item is not a weapon or consumable
			Categories.Add ("Weapons"); Categories.Add ("Supplies");
			isArmorHead = true;
			behindHair = false;
			cantShowHair = false;
			hierarchy = 0;
			itemValue = 0;
			initCount = 100; // Times 25 percent = initcount of durability					
			stackable = false;
			throwDamage = 0;
			dontAutomaticallySelect = true;
			shadowOffset = 8;
			break;
		case "SoldierHelmet":
			LoadItemSprite("SoldierHelmet");
			itemType = "Wearable"; // This item is not a weapon or consumable
			Categories.Add ("Weapons"); Categories.Add ("Supplies");
			isArmorHead = true;
			behindHair = false;
			cantShowHair = true;
			hierarchy = 9;
			itemValue = 100;
			initCount = 100; // Times 25 percent = initcount of durability					
			stackable = false;
			throwDamage = 0;
			shadowOffset = 5;
			armorDepletionType = "Everything";				
			if (!notNew){
				contents.Add ("ResistDamageSmall");
			}
			break;
		case "Sunglasses":
			LoadItemSprite("Sunglasses");
			itemType = "Wearable"; // This item is not a weapon or consumable
			isArmorHead = true;
			permanentHeadPiece = true;
			behindHair = true;	
			cantShowHair = false;
			break;			
		case "ThiefHat":
			LoadItemSprite("ThiefHat");
			itemType = "Wearable"; // This item is not a weapon or consumable
			isArmorHead = true;
			permanentHeadPiece = true;
			behindHair = false;
			cantShowHair = true;
			break;
		case "Bite":
			LoadItemSprite("Bite");
			break;
		case "Charge":
			LoadItemSprite("Charge");
			break;			
		case "Depossessor":
			LoadItemSprite("Depossessor");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 0; // How cheap is this thing?
			initCount = 1;
			stackable = false;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			cantDrop = true;
			break;
		case "InvisibleLimitedItem":
			LoadItemSprite("InvisibleLimitedItem");
			// With initCount 0, maxAmmo and rewardCount stay 0 after the switch. The explicit
			// threshold of 100 keeps the type defaults from replacing it.
			lowCountThreshold = 100;
			initCount = 0;
			stackable = true;						
			break;
		case "Joke":
			LoadItemSprite("Joke");
			lowCountThreshold = 100;
			initCount = 0;
			stackable = true;			
			break;
		case "Lunge":
			LoadItemSprite("Lunge");
			break;
		case "Possess":
			LoadItemSprite("Possess");
			break;
		case "Toss":
			LoadItemSprite("Toss");
			break;
		// No sprite is loaded for TossItem, so itemIcon keeps whatever it already held.
		case "TossItem":
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			specialDamage = true;
			initCount = 1;
			throwDamage = 10;
			throwDistance = 8;
			shadowOffset = 0;
			break;
		case "WerewolfTransform":
			LoadItemSprite("WerewolfTransform");
			lowCountThreshold = 100;
			initCount = 0;
			stackable = true;
			break;
		case "Blueprints":
			LoadItemSprite("Blueprints");
			questItem = true;
			shadowOffset = 2;
			break;
		case "Briefcase":
			LoadItemSprite("Briefcase");
			questItem = true;
			shadowOffset = 2;
			break;
		case "CircuitBoard":
			LoadItemSprite("CircuitBoard");
			questItem = true;
			shadowOffset = 2;
			break;
		case "Evidence":
			LoadItemSprite("Evidence");
			questItem = true;
			shadowOffset = 2;
			break;
		case "HardDrive":
			LoadItemSprite("HardDrive");
			questItem = true;
			shadowOffset = 2;
			break;
		case "IncriminatingPhoto":
			LoadItemSprite("IncriminatingPhoto");
			questItem = true;
			shadowOffset = 2;
			break;			
		case "MacguffinMuffin":
			LoadItemSprite("MacguffinMuffin");
			questItem = true;
			shadowOffset = 2;
			break;
		case "SignedBaseball":
			LoadItemSprite("SignedBaseball");
			questItem = true;
			shadowOffset = 2;
			break;
		case "Tooth":
			LoadItemSprite("Tooth");
			questItem = true;
			shadowOffset = 2;
			break;
		case "Will":
			LoadItemSprite("Will");
			questItem = true;
			shadowOffset = 2;
			break;
		case "BigBomb":
			LoadItemSprite("BigBomb");
			questItem = true;
			shadowOffset = 2;	
			stackable = true;
			canHaveStartingOwner = false;
			break;
		case "Note":
			LoadItemSprite("Note");
			itemType = "Readable";
			hierarchy = 0;
			itemValue = 5; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			shadowOffset = 2;
			break;
		case "Newspaper":
			LoadItemSprite("Note");
			itemType = "Readable";
			hierarchy = 0;
			itemValue = 10; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			shadowOffset = 2;
			break;
		case "Map":
			LoadItemSprite("Note");
			itemType = "Readable";
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			shadowOffset = 2;
			break;
		case "Rag":
			LoadItemSprite("Rag");
			itemType = "Junk"; // This item is not a weapon or consumable
			Categories.Add ("Supplies");		
			hierarchy = 0;
			itemValue = 5; // How cheap is this thing?
			stackable = true;
			throwDamage = 0;
			shadowOffset = 2;
			break;
		case "AmmoProcessor":
			LoadItemSprite("AmmoProcessor");
			itemType = "Combine";
			Categories.Add ("Technology");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = false;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "AmmoStealer":
			LoadItemSprite("AmmoStealer");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 2;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "ArmorDurabilityDoubler":
			LoadItemSprite("ArmorDurabilityDoubler");
			itemType = "Combine";
			Categories.Add ("Technology");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "AugmentationCanister":
			LoadItemSprite("AugmentationCanister");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Supplies");
			hierarchy = 0;
			itemValue = 150; // How cheap is this thing?
			initCount = 3;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "Blindenizer":
			LoadItemSprite("Blindenizer");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 40; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "BodyVanisher":
			LoadItemSprite("BodyVanisher");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 20; // How cheap is this thing?
			initCount = 1;
			rewardCount = 5;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "Boombox":
			LoadItemSprite("Boombox");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			specialDamage = true;
			hierarchy = 0;
			itemValue = 30; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "CardboardBox":
			LoadItemSprite("CardboardBox");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Supplies"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 3;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "CigaretteLighter":
			LoadItemSprite("CigaretteLighter");
			itemType = "Tool";
			Categories.Add ("Drugs"); Categories.Add ("Supplies"); Categories.Add ("NonUsableTool");
			hierarchy = 0;
			itemValue = 10;
			stackable = false;
			throwDamage = 0;
			shadowOffset = 3;
			break;
		case "Crowbar":
			LoadItemSprite("Crowbar");
			itemType = "WeaponMelee";
			Categories.Add ("Supplies"); Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 12;
			itemValue = 40;			
			initCount = 100;
			stackable = true;
			meleeDamage = 8;
			throwDamage = 0;
			shadowOffset = 2;
			hitSoundType = "Normal";
			break;
		case "CubeOfLampey":
			LoadItemSprite("CubeOfLampey");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Passive");
			hierarchy = 0;
			itemValue = 150; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			shadowOffset = 0;
			cantBeCloned = true;
			break;
		case "DoorDetonator":
			LoadItemSprite("DoorDetonator");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("NonUsableTool");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 2;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "DrinkMixer":
			LoadItemSprite("DrinkMixer");
			itemType = "Combine";
			Categories.Add ("Technology");
			hierarchy = 0;
			itemValue = 100; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = false;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "FoodProcessor":
			LoadItemSprite("FoodProcessor");
			itemType = "Combine";
			Categories.Add ("Technology"); 
			hierarchy = 0;
			itemValue = 60; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = false;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "FourLeafClover":
			LoadItemSprite("FourLeafClover");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Passive");
			hierarchy = 0;
			itemValue = 80; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = false;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "FiveLeafClover":
			LoadItemSprite("FiveLeafClover");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Passive");
			hierarchy = 0;
			itemValue = 140; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = false;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "PortableSellOMatic":
			LoadItemSprite("PortableSellOMatic");
			itemType = "Combine";
			Categories.Add ("Technology");
			hierarchy = 0;
			itemValue = 100; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = false;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "SixLeafClover":
			LoadItemSprite("SixLeafClover");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Passive");
			hierarchy = 0;
			itemValue = 200; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = false;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "ForceField":
			LoadItemSprite("ForceField");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 2;
			stackable = true;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "FreeItemVoucher":
			LoadItemSprite("FreeItemVoucher");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("NonUsableTool");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "HiringVoucher":
			LoadItemSprite("HiringVoucher");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("NonUsableTool");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 2;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "FriendPhone":
			LoadItemSprite("FriendPhone");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "GasCan":
			LoadItemSprite("GasCan");
			itemType = "Tool";
			Categories.Add ("Supplies");
			hierarchy = 0;
			itemValue = 5;
			initCount = 60;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 1;
			break;
		case "GrapplingHook":
			LoadItemSprite("GrapplingHook");
			itemType = "WeaponProjectile";
			Categories.Add ("Supplies");
			isWeapon = true;
			hierarchy = 1;
			itemValue = 5;
			stackable = false;
			throwDamage = 0;
			shadowOffset = 2;
			break;
		case "HackingTool":
			LoadItemSprite("HackingTool");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 30; // How cheap is this thing?
			initCount = 1;
			rewardCount = 2;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "Haterator":
			LoadItemSprite("Haterator");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 40; // How cheap is this thing?
			initCount = 2;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "HearingBlocker":
			LoadItemSprite("HearingBlocker");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 40; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "HologramItem":
			LoadItemSprite("HologramItem");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 30; // How cheap is this thing?
			initCount = 1;
			rewardCount = 2;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "Hypnotizer":
			LoadItemSprite("Hypnotizer");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 30; // How cheap is this thing?
			initCount = 1;
			rewardCount = 3;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "Hypnotizer2":
			LoadItemSprite("Hypnotizer2");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "IdentifyWand":
			LoadItemSprite("IdentifyWand");
			itemType = "Combine"; // This item is not a weapon or consumable
			Categories.Add ("Technology");
			hierarchy = 0;
			itemValue = 20; // How cheap is this thing?
			initCount = 1;
			rewardCount = 3;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "ItemTeleporter":
			LoadItemSprite("NoImage");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology");
			isWeapon = true;
			hierarchy = 0;
			itemValue = 30; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			break;
		case "Jackhammer":
			LoadItemSprite("Jackhammer");
			itemType = "WeaponMelee";
			Categories.Add ("Supplies"); Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 15;
			itemValue = 5;			
			initCount = 100;
			stackable = true;
			meleeDamage = 10;
			throwDamage = 0;
			break;
		case "Key":
			LoadItemSprite("Key");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("NonUsableTool");
			hierarchy = 0;
			itemValue = 0; // How cheap is this thing?
			stackable = true;
			throwDamage = 0;
			cantBeCloned = true;
			shadowOffset = 1;
			destroyAtLevelEnd = true;
			break;
		case "SkeletonKey":
			LoadItemSprite("SkeletonKey");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("NonUsableTool");
			hierarchy = 0;
			itemValue = 150; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			shadowOffset = 1;
			break;
		case "KeyCard":
			LoadItemSprite("KeyCard");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("NonUsableTool");
			hierarchy = 0;
			itemValue = 0; // How cheap is this thing?
			stackable = true;
			throwDamage = 0;
			cantBeCloned = true;
			shadowOffset = 3;
			destroyAtLevelEnd = true;
			break;
		case "KillProfiter":
			LoadItemSprite("KillProfiter");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Passive");
			hierarchy = 0;
			itemValue = 70; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = false;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "KillProfiterAmmo":
			LoadItemSprite("KillProfiterAmmo");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Passive");
			hierarchy = 0;
			itemValue = 70; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = false;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "KillProfiterHealth":
			LoadItemSprite("KillProfiterHealth");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Passive");
			hierarchy = 0;
			itemValue = 70; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = false;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "Laptop":
			LoadItemSprite("Laptop");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			initCount = 1;
			itemValue = 250; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			shadowOffset = 2;
			goesInToolbar = true;
			break;
		case "Lockpick":
			LoadItemSprite("Lockpick");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Supplies"); Categories.Add ("NonUsableTool");
			hierarchy = 0;
			itemValue = 20; // How cheap is this thing?
			initCount = 1;
			rewardCount = 3;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 1;
			break;
		case "MagicLamp":
			LoadItemSprite("MagicLamp");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Weird"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 100; // How cheap is this thing?
			stackable = true;
			throwDamage = 0;
			shadowOffset = 1;
			goesInToolbar = true;
			break;
		case "Matches":
			LoadItemSprite("Matches");
			itemType = "Tool";
			Categories.Add ("Supplies");
			hierarchy = 0;
			itemValue = 10; // How cheap is this thing?
			initCount = 10;
			stackable = true;
			throwDamage = 0;
			break;
		case "MeleeDurabilityDoubler":
			LoadItemSprite("MeleeDurabilityDoubler");
			itemType = "Combine";
			Categories.Add ("Technology");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 2;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "MindReaderDevice":
			LoadItemSprite("NoImage");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology");
			hierarchy = 0;
			itemValue = 100; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			goesInToolbar = true;
			break;
		case "MiniFridge":
			LoadItemSprite("MiniFridge");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Supplies"); Categories.Add ("Food"); Categories.Add ("Passive");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			break;
		case "Necronomicon":
			LoadItemSprite("Necronomicon");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Weird"); Categories.Add ("Usable");
			itemValue = 60; // How cheap is this thing?			
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "PropertyDeed":
			LoadItemSprite("PropertyDeed");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Passive");
			hierarchy = 0;
			itemValue = 150; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			cantBeCloned = true;
			shadowOffset = 0;
			destroyAtLevelEnd = true;
			break;		
		case "QuickEscapeTeleporter":
			LoadItemSprite("QuickEscapeTeleporter");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Passive");
			hierarchy = 0;
			itemValue = 20;
			initCount = 1;
			rewardCount = 3;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 2;
			break;
		case "RemoteControl":
			LoadItemSprite("RemoteControl");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 150; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			shadowOffset = 1;
			break;
		case "Rope":
			LoadItemSprite("NoImage");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Supplies");
			hierarchy = 0;
			itemValue = 5;
			stackable = false;
			throwDamage = 0;
			break;
		case "SafeBuster":
			LoadItemSprite("SafeBuster");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Supplies"); Categories.Add ("NonUsableTool");
			hierarchy = 0;
			itemValue = 30; // How cheap is this thing?
			initCount = 1;
			rewardCount = 3;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "SafeCombination":
			LoadItemSprite("Note");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("NonUsableTool");
			hierarchy = 0;
			itemValue = 0; // How cheap is this thing?
			initCount = 1;
			rewardCount = 2;
			stackable = true;
			throwDamage = 0;
			cantBeCloned = true;
			shadowOffset = 2;
			destroyAtLevelEnd = true;
			break;
		case "SafeCrackingTool":
			LoadItemSprite("SafeCrackingTool");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Supplies"); Categories.Add ("NonUsableTool");
			hierarchy = 0;
			itemValue = 200; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			shadowOffset = 3;
			break;
		case "Saw":
			LoadItemSprite("NoImage");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Supplies");
			hierarchy = 0;
			itemValue = 40; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			break;
		case "Shovel":
			LoadItemSprite("Shovel");
			itemType = "WeaponMelee";
			Categories.Add ("Supplies"); Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 14;
			itemValue = 40;
			initCount = 100;
			stackable = true;
			meleeDamage = 8;
			throwDamage = 0;
			shadowOffset = 0;
			hitSoundType = "Normal";
			break;
		case "SlaveHelmetRemote":
			LoadItemSprite("RemoteControl");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 0; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			cantBeCloned = true;
			shadowOffset = 1;
			goesInToolbar = true;
			break;
		case "SlaveHelmetRemover":
			LoadItemSprite("SlaveHelmetRemover");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = false;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "Teleporter":
			LoadItemSprite("Teleporter");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 15; // How cheap is this thing?
			initCount = 1;
			rewardCount = 3;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 2;
			goesInToolbar = true;
			break;
		case "TimeBomb":
			LoadItemSprite("TimeBomb");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			itemValue = 100; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "Translator":
			LoadItemSprite("Translator");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Passive");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			shadowOffset = 1;
			break;
		case "VisionDetector":
			LoadItemSprite("NoImage");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology");
			hierarchy = 0;
			itemValue = 5;
			stackable = false;
			throwDamage = 0;
			break;
		case "VoodooDoll":
			LoadItemSprite("VoodooDoll");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Weird");
			hierarchy = 0;
			itemValue = 5; // How cheap is this thing?
			stackable = true;
			throwDamage = 0;
			shadowOffset = 1;
			goesInToolbar = true;
			break;
		case "WallBypasser":
			LoadItemSprite("WallBypasser");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 40; // How cheap is this thing?
			initCount = 1;
			rewardCount = 4;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			goesInToolbar = true;
			break;
		case "WarpZoner":
			LoadItemSprite("WarpZoner");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Technology"); Categories.Add ("Usable");
			hierarchy = 0;
			itemValue = 200; // How cheap is this thing?
			initCount = 1;
			rewardCount = 1;
			stackable = false;
			throwDamage = 0;
			cantBeCloned = true;
			shadowOffset = 2;
			goesInToolbar = true;
			break;
		case "WindowCutter":
			LoadItemSprite("WindowCutter");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Supplies"); Categories.Add ("NonUsableTool");
			hierarchy = 0;
			itemValue = 30; // How cheap is this thing?
			initCount = 1;
			rewardCount = 3;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 0;
			break;
		case "Wrench":
			LoadItemSprite("Wrench");
			itemType = "WeaponMelee";
			Categories.Add ("Supplies"); Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 13;
			itemValue = 40;
			initCount = 100;
			stackable = true;
			meleeDamage = 8;
			throwDamage = 0;
			shadowOffset = 1;
			hitSoundType = "Normal";
			break;
		case "ZombieReanimator":
			LoadItemSprite("NoImage");
			itemType = "Tool"; // This item is not a weapon or consumable
			Categories.Add ("Weird");
			hierarchy = 0;
			itemValue = 5; // How cheap is this thing?
			stackable = false;
			throwDamage = 0;
			break;
		case "AccuracyMod":
			LoadItemSprite("AccuracyMod");
			itemType = "Combine";
			Categories.Add ("Weapons");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			stackable = true;
			throwDamage = 0;
			shadowOffset = -1;
			break;
		case "Silencer":
			LoadItemSprite("Silencer");
			itemType = "Combine";
			Categories.Add ("Weapons");
			hierarchy = 0;
			itemValue = 50; // How cheap is this thing?
			stackable = true;
			throwDamage = 0;
			shadowOffset = 5;
			break;
		case "BFG":
			LoadItemSprite("BFG");
			itemType = "WeaponProjectile";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 27;
			itemValue = 200;
			initCount = 3;
			initCountAI = 3;
			stackable = true;
			throwDamage = 0;
			dontAutomaticallySelect = true;
			shadowOffset = 2;
			break;
		case "FireExtinguisher":
			LoadItemSprite("FireExtinguisher");
			itemType = "WeaponProjectile";
			Categories.Add ("Supplies");
			isWeapon = true;
			rapidFire = true;
			hierarchy = 3;
			itemValue = 50;
			initCount = 60;
			initCountAI = 60;
			stackable = true;
			throwDamage = 0;
			dontAutomaticallySelect = true;
			shadowOffset = 2;
			break;
		case "Flamethrower":
			LoadItemSprite("Flamethrower");
			itemType = "WeaponProjectile";
			Categories.Add ("Weapons");
			isWeapon = true;
			rapidFire = true;
			hierarchy = 25;
			itemValue = 120;
			initCount = 80;
			initCountAI = 60;
			stackable = true;
			throwDamage = 0;
			dontAutomaticallySelect = true;
			shadowOffset = 2;
			break;
		case "FreezeRay":
			LoadItemSprite("FreezeRay");
			itemType = "WeaponProjectile";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 21;
			itemValue = 100;
			initCount = 10;
			initCountAI = 6;
			stackable = true;
			throwDamage = 0;
			dontAutomaticallySelect = true;
			shadowOffset = 2;
			break;
		case "GhostBlaster":
			LoadItemSprite("GhostBlaster");
			itemType = "WeaponProjectile";
			Categories.Add ("Weapons");
			isWeapon = true;
			rapidFire = true;
			hierarchy = 25;
			itemValue = 120;
			initCount = 200;
			initCountAI = 200;
			stackable = true;
			throwDamage = 0;
			dontAutomaticallySelect = true;
			shadowOffset = 2;
			break;
		case "GuidedMissileLauncher":
			LoadItemSprite("NoImage");
			itemType = "WeaponProjectile";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 24;
			itemValue = 180;
			initCount = 5;
			initCountAI = 5;
			stackable = true;
			dontAutomaticallySelect = true;
			throwDamage = 0;
			break;
		case "LeafBlower":
			LoadItemSprite("LeafBlower");
			itemType = "WeaponProjectile";
			Categories.Add ("Weapons");
			isWeapon = true;
			rapidFire = true;
			hierarchy = 29;
			itemValue = 70;
			initCount = 200;
			initCountAI = 200;
			stackable = true;
			throwDamage = 0;
			dontAutomaticallySelect = true;
			shadowOffset = 3;
			break;
		case "MachineGun":
			LoadItemSprite("MachineGun");
			itemType = "WeaponProjectile";
			Categories.Add ("Weapons");
			isWeapon = true;
			rapidFire = true;
			hierarchy = 22;
			itemValue = 100;
			initCount = 40;
			initCountAI = 30;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 2;
			break;
		case "Pistol":
			LoadItemSprite("Pistol");
			itemType = "WeaponProjectile";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 20;
			itemValue = 70;			
			initCount = 30;
			initCountAI = 18;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 2;
			break;
		case "RocketLauncher":
			LoadItemSprite("RocketLauncher");
			itemType = "WeaponProjectile";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 23;
			itemValue = 140;
			initCount = 8;
			initCountAI = 5;
			stackable = true;
			throwDamage = 0;
			dontAutomaticallySelect = true;
			shadowOffset = 3;
			break;
		case "RocketLauncherInf":
			LoadItemSprite("RocketLauncher");
			itemType = "WeaponProjectile";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 23;
			itemValue = 120;
			initCount = 10000;
			initCountAI = 10000;
			stackable = true;
			throwDamage = 0;
			dontAutomaticallySelect = true;
			shadowOffset = 3;
			doSpill = false;
			break;
		case "Shotgun":
			LoadItemSprite("Shotgun");
			itemType = "WeaponProjectile";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 21;
			itemValue = 70;			
			initCount = 12;
			initCountAI = 8;
			stackable = true;
			throwDamage = 0;
			shadowOffset = 3;
			break;
		case "ShrinkRay":
			LoadItemSprite("ShrinkRay");
			itemType = "WeaponProjectile";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 20;
			itemValue = 100;
			initCount = 8;
			initCountAI = 6;
			stackable = true;
			throwDamage = 0;
			dontAutomaticallySelect = true;
			shadowOffset = 2;
			break;
		case "SniperRifle":
			LoadItemSprite("SniperRifle");
			itemType = "WeaponProjectile";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 26;
			itemValue = 80;
			initCount = 10;
			initCountAI = 10;
			stackable = true;
			throwDamage = 0;
			dontAutomaticallySelect = true;
			shadowOffset = 3;
			break;
		case "TranquilizerGun":
			LoadItemSprite("TranquilizerGun");
			itemType = "WeaponProjectile";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 20;
			itemValue = 70;
			initCount = 10;
			initCountAI = 10;
			stackable = true;
			throwDamage = 0;
			dontAutomaticallySelect = true;
			shadowOffset = 2;
			break;
		case "WaterPistol":
			LoadItemSprite("WaterPistol");
			// Combine with isWeapon false means OperateItem sends clicks to target selection,
			// never to EquipWeapon.
			itemType = "Combine";
			Categories.Add ("Weapons");
			isWeapon = false;
			hierarchy = 37;
			itemValue = 30;			
			initCount = 12;
			initCountAI = 12;
			stackable = true;
			throwDamage = 0;
			dontAutomaticallySelect = true;
			shadowOffset = 2;
			weaponToBeLoaded = true;
			break;
		case "Axe":
			LoadItemSprite("Axe");
			itemType = "WeaponMelee";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 6;
			itemValue = 70;
			initCount = 100;
			stackable = true;
			meleeDamage = 11;
			throwDamage = 0;
			shadowOffset = 0;
			hitSoundType = "Cut";
			break;
		case "BaseballBat":
			LoadItemSprite("BaseballBat");
			itemType = "WeaponMelee";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 5;
			itemValue = 50;
			initCount = 100;
			stackable = true;
			meleeDamage = 8;
			throwDamage = 0;
			shadowOffset = 0;
			hitSoundType = "Normal";
			break;
		case "Blowtorch":
			LoadItemSprite("NoImage");
			itemType = "WeaponMelee";
			Categories.Add ("Supplies"); Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 2;
			itemValue = 5;
			initCount = 100;
			stackable = true;
			meleeDamage = 10;
			throwDamage = 0;
			break;
		case "Chainsaw":
			LoadItemSprite("Chainsaw");
			itemType = "WeaponMelee";
			Categories.Add ("Weapons"); Categories.Add ("Supplies");
			isWeapon = true;
			hierarchy = 10;
			itemValue = 100;
			initCount = 100;
			stackable = true;
			meleeDamage = 15;
			throwDamage = 0;
			shadowOffset = 4;
			hitSoundType = "Cut";
			break;
		case "ChloroformHankie":
			LoadItemSprite("ChloroformHankie");
			itemType = "WeaponMelee";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 0;
			itemValue = 100; // How cheap is this thing?
			meleeDamage = 5;
			throwDamage = 0;
			shadowOffset = 0;
			nonLethal = true;
			specialMeleeTexture = true;
			hitSoundType = "Normal";
			meleeNoHit = true;
			// The explicit threshold of 100 overrides the melee default of 20. With initCount 0,
			// maxAmmo and rewardCount end at 0.
			lowCountThreshold = 100;
			initCount = 0;
			stackable = true;
			break;
		case "Fist":
			LoadItemSprite("Fist");
			itemType = "WeaponMelee";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 1;
			itemValue = 0; // How cheap is this thing?
			stackable = false;
			meleeDamage = 5;
			throwDamage = 0;
			hitSoundType = "Normal";
			break;
		case "Handcuffs":
			LoadItemSprite("Handcuffs");
			// No isWeapon is set, so OperateItem never equips this. Its WeaponMelee type still
			// gives it a lowCountThreshold of 20.
			itemType = "WeaponMelee";
			meleeNoHit = true;
			break;
		case "Knife":
			LoadItemSprite("Knife");
			itemType = "WeaponMelee";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 7;
			itemValue = 30;
			initCount = 100;
			stackable = true;
			meleeDamage = 8;
			throwDamage = 0;
			shadowOffset = 2;
			hitSoundType = "Cut";
			break;
		case "KnockerMelee":
			LoadItemSprite("NoImage");
			itemType = "WeaponMelee";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 4;
			itemValue = 5;
			stackable = true;
			meleeDamage = 0;
			throwDamage = 0;
			break;
		case "PoliceBaton":
			LoadItemSprite("PoliceBaton");
			itemType = "WeaponMelee";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 24;
			itemValue = 30;
			initCount = 100;
			stackable = true;
			meleeDamage = 8;
			throwDamage = 0;
			shadowOffset = 1;
			hitSoundType = "Normal";
			break;
		case "PowerDrill":
			LoadItemSprite("PowerDrill");
			itemType = "WeaponMelee";
			Categories.Add ("Weapons"); Categories.Add ("Supplies");
			isWeapon = true;
			hierarchy = 10;
			itemValue = 100;
			initCount = 100;
			stackable = true;
			meleeDamage = 15;
			throwDamage = 0;
			shadowOffset = 4;
			break;
		case "Sledgehammer":
			LoadItemSprite("Sledgehammer");
			itemType = "WeaponMelee";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 11;
			itemValue = 80;
			initCount = 100;
			stackable = true;
			meleeDamage = 15;
			throwDamage = 0;
			shadowOffset = 0;
			hitSoundType = "Normal";
			break;
		case "StealingGlove":
			LoadItemSprite("StealingGlove");
			itemType = "WeaponMelee";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 0;
			itemValue = 100; // How cheap is this thing?
			initCount = 100;
			meleeDamage = 5;
			throwDamage = 0;
			shadowOffset = 0;
			nonLethal = true;
			specialMeleeTexture = true;
			hitSoundType = "Normal";
			meleeNoHit = true;
			break;
		case "Sword":
			LoadItemSprite("Sword");
			itemType = "WeaponMelee";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 8;
			itemValue = 60;
			initCount = 100;
			stackable = true;
			meleeDamage = 11;
			throwDamage = 0;
			shadowOffset = 0;
			hitSoundType = "Cut";
			break;
		case "FlamingSword":
			LoadItemSprite("Sword");
			itemType = "WeaponMelee";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 9;
			itemValue = 100;
			initCount = 100;
			stackable = true;
			meleeDamage = 15;
			throwDamage = 0;
			shadowOffset = 0;
			hitSoundType = "Cut";
			break;
		case "PlasmaSword":
			LoadItemSprite("PlasmaSword");
			itemType = "WeaponMelee";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 9;
			itemValue = 60;
			initCount = 100;
			stackable = true;
			meleeDamage = 13;
			throwDamage = 0;
			shadowOffset = 0;
			hitSoundType = "Cut";
			break;
		case "BananaPeel":
			LoadItemSprite("BananaPeel");
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 36;
			itemValue = 5;
			initCount = 1;
			rewardCount = 3;
			stackable = true;
			throwDamage = 0;
			throwDistance = 4; // Can this item hit an enemy at this distance or less, if aimed at them?
			specialDamage = true;
			otherDamage = 5;
			noSoundOnAgentHit = true;
			dontAutomaticallySelect = true;
			shadowOffset = 1;
			break;
		case "BearTrap":
			LoadItemSprite("BearTrap");
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 35;
			itemValue = 30;
			initCount = 3;
			rewardCount = 5;
			stackable = true;
			throwDamage = 0;
			throwDistance = 4; // Can this item hit an enemy at this distance or less, if aimed at them?
			touchDamage = 20;
			noSoundOnAgentHit = true;
			specialDamage = true;
			statusEffect = "Slow";
			dontAutomaticallySelect = true;
			shadowOffset = 4;
			break;
		case "DartPoison":
			LoadItemSprite("WaterPistol");
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 38;
			itemValue = 20;			
			initCount = 5;			
			stackable = true;
			throwDamage = 0;
			break;
		case "Grenade":
			LoadItemSprite("Grenade");
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 31;
			itemValue = 30;
			initCount = 3;
			rewardCount = 3;
			stackable = true;
			incendiaryDamage = true;
			throwDamage = 0;
			throwDistance = 6; // Can this item hit an enemy at this distance or less, if aimed at them?
			dontAutomaticallySelect = true;
			shadowOffset = 2;
			break;
		case "GrenadeEMP":
			LoadItemSprite("GrenadeEMP");
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 32;
			itemValue = 30;
			initCount = 3;
			rewardCount = 3;
			stackable = true;
			incendiaryDamage = true;
			throwDamage = 0;
			throwDistance = 6; // Can this item hit an enemy at this distance or less, if aimed at them?
			dontAutomaticallySelect = true;
			shadowOffset = 2;
			break;
		case "GrenadeKnocker":
			LoadItemSprite("GrenadeKnocker");
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 28;
			itemValue = 30;
			initCount = 3;
			rewardCount = 6;
			stackable = true;
			incendiaryDamage = true;
			throwDamage = 0;
			throwDistance = 6; // Can this item hit an enemy at this distance or less, if aimed at them?
			dontAutomaticallySelect = true;
			shadowOffset = 2;
			break;
		case "GrenadeDizzy":
			LoadItemSprite("GrenadeDizzy");
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 28;
			itemValue = 30;
			initCount = 3;
			rewardCount = 6;
			stackable = true;
			incendiaryDamage = true;
			throwDamage = 0;
			throwDistance = 6; // Can this item hit an enemy at this distance or less, if aimed at them?
			dontAutomaticallySelect = true;
			shadowOffset = 2;
			break;
		case "LandMine":
			LoadItemSprite("LandMine");
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 35;
			itemValue = 30;
			initCount = 3;
			rewardCount = 3;
			stackable = true;
			throwDamage = 0;
			throwDistance = 4; // Can this item hit an enemy at this distance or less, if aimed at them?
			incendiaryDamage = true;
			dontAutomaticallySelect = true;
			shadowOffset = 4;
			reactOnTouch = true;
			break;
		case "MolotovCocktail":
			LoadItemSprite("NoImage");
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 19;
			itemValue = 30;
			initCount = 3;
			rewardCount = 5;
			stackable = true;
			dontAutomaticallySelect = true;
			throwDamage = 0;
			throwDistance = 6; // Can this item hit an enemy at this distance or less, if aimed at them?
			break;
		case "ParalyzerTrap":
			LoadItemSprite("ParalyzerTrap");
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 35;
			itemValue = 30;
			initCount = 3;
			rewardCount = 5;
			stackable = true;
			throwDamage = 0;
			throwDistance = 4; // Can this item hit an enemy at this distance or less, if aimed at them?
			touchDamage = 0;
			noSoundOnAgentHit = true;
			specialDamage = true;
			statusEffect = "Paralyzed";
			dontAutomaticallySelect = true;
			shadowOffset = 4;
			break;
		case "Rock":
			LoadItemSprite("Rock");
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 40;
			itemValue = 5;
			initCount = 1;
			rewardCount = 10;
			stackable = true;
			throwDamage = 0;
			throwDistance = 8; // Can this item hit an enemy at this distance or less, if aimed at them?
			dontAutomaticallySelect = true;
			shadowOffset = 4;
			break;
		case "Shuriken":
			LoadItemSprite("Shuriken");
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 18;
			itemValue = 5;
			initCount = 1;
			rewardCount = 20;			
			stackable = true;
			throwDamage = 10;
			throwDistance = 8; // Can this item hit an enemy at this distance or less, if aimed at them?
			noSoundOnAgentHit = true;
			dontAutomaticallySelect = true;
			specialDamage = true;
			shadowOffset = 4;
			break;
		case "StickyMine":
			LoadItemSprite("NoImage");
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 33;
			itemValue = 50;
			initCount = 3;
			rewardCount = 3;
			stackable = true;
			incendiaryDamage = true;
			dontAutomaticallySelect = true;
			throwDamage = 0;
			throwDistance = 4; // Can this item hit an enemy at this distance or less, if aimed at them?
			break;
		case "TripMine":
			LoadItemSprite("NoImage");
			itemType = "WeaponThrown";
			Categories.Add ("Weapons");
			isWeapon = true;
			hierarchy = 34;
			itemValue = 50;
			initCount = 3;
			rewardCount = 3;
			stackable = true;
			throwDamage = 0;
			dontAutomaticallySelect = true;
			shadowOffset = 5;
			throwDistance = 4; // Can this item hit an enemy at this distance or less, if aimed at them?
			break;

		// Unknown names load no sprite and keep every field default. They still go through the
		// defaults after the switch, so maxAmmo and rewardCount become 1.
		default:
			// The item doesn't have a scripted definition yet!
			break;
		}

		// These defaults run after every case, including unknown names. Fields still at 0 take
		// initCount: Pistol ends with maxAmmo 30 and rewardCount 30. BananaPeel keeps rewardCount
		// 3 but gets maxAmmo 1. A case that never sets initCount keeps the field default of 1, so
		// Flask ends with maxAmmo 1 and rewardCount 1.
		if (maxAmmo == 0){
			maxAmmo = initCount;
		}

		// Items whose initCount is 0, such as Joke or ChloroformHankie, end with rewardCount 0
		// unless their case sets it.
		if (rewardCount == 0){
			rewardCount = initCount;
		}
		
		// Zero means no threshold was given, so cases that set 100 keep it. The checks are not
		// chained with else, and the armor check runs last, so it decides for armor. Types not
		// listed here stay at 0.
		if (lowCountThreshold == 0){
			if (itemType == "WeaponProjectile"){
				lowCountThreshold = 10;
			} 
			
			if (itemType == "WeaponMelee"){
				lowCountThreshold = 20;
			}
			
			if (itemType == "WeaponThrown"){
				lowCountThreshold = 5;
			}
			
			if (isArmor || isArmorHead){
				lowCountThreshold = 20;
			}
		}
	}
	public void OperateItem(){
		// Clicking this item caused it to be operated
		if (agent != null){
			// The thrown-item preview is hidden first, even when the hoisting check below then
			// returns early.
			if (agent.mainGUI.invInterface.thrownItem == this){
				agent.mainGUI.invInterface.HideThrownItem();
			}
	
			// While the agent is hoisting an object, clicking an item has no other effect.
			if (agent.hoistingObject != null){
				return;
			}
		}
		
		// The flags are checked before itemType, in this order. ItemTeleporter is a Tool with
		// isWeapon set, so it is equipped rather than used. WaterPistol has isWeapon false and
		// itemType Combine, so it goes to target selection. Handcuffs are WeaponMelee without
		// isWeapon and match no branch, so clicking them does nothing here.
		if (isWeapon){
			if (!equipped){
				database.EquipWeapon (this);
			} else {
				database.UnequipWeapon();
			}
		} else if (isArmor){
			if (!equipped){
				database.EquipArmor (this);
			} else {
				database.UnequipArmor();
			}
		} else if (isArmorHead){
			if (!equipped){
				database.EquipArmorHead (this);
			} else {
				database.UnequipArmorHead();
			}
		} else if (itemType == "Consumable" || itemType == "Tool" || itemType == "Food"){
			// This is an item that you use the item on yourself
			UseItem ();
		} else if (itemType == "Combine"){
			// You showed this object to the invInterface so that you can select a target for it
			if (agent.controllerType == "Keyboard"){
				// This branch reads agent without a null check, so Combine items need an owning
				// agent. It uses this item's own invInterface field, not
				// agent.mainGUI.invInterface, and that field must already be set.
				invInterface.ShowTarget(this);
			} else {
				// Non-keyboard controllers pick the target inside the inventory screen, so the
				// screen is opened first. slotNum passes the toolbar slot, which stays -1 when the
				// item is not in one.
				if ( agent.mainGUI.openedInventory == false){ // Open the inventory screen unless it's already open
					agent.mainGUI.ShowInventory();
				}
				invInterface.CombineItem(this, slotNum);
			}
		}
	}

	public void addStatusEffect(Agent affectedAgent, Agent damagerAgent){
		// Cases that never set statusEffect pass null here.
		affectedAgent.statusEffects.AddStatusEffect(statusEffect, damagerAgent);
	}

	public void addStatusEffectFromContents(Agent affectedAgent){
		addStatusEffectFromContents(affectedAgent, null);
	}

	/// <summary>
	/// Every entry in contents is applied in order, and an empty list applies nothing. damagerAgent
	/// is passed as both source arguments; the one-argument overload passes null for both.
	/// </summary>
	public void addStatusEffectFromContents(Agent affectedAgent, Agent damagerAgent){
		foreach (string myStatus in contents){
			affectedAgent.statusEffects.AddStatusEffectSpecial(myStatus, damagerAgent, damagerAgent);
		}
	}
	public void UseItem(){
		// This is an item that you use the item on yourself
		itemFunctions.UseItem(this, agent);
	}
	public void ShowPickingUpText(Agent myAgent){
		// Show talky bubble
		
		string toSay = invItemRealName;
		// Syringe text is added before the count, so the count always comes last.
		toSay += myAgent.mainGUI.invInterface.AddSyringeText(this, true);
		// The count appears when more than one is held, and always for projectile and melee
		// weapons and Money. One Money item with invItemCount 5 gets " (5)"; one Banana gets no
		// suffix.
		if (invItemCount > 1 || itemType == "WeaponProjectile" || itemType == "WeaponMelee" 
				|| invItemName == "Money"){
			toSay = toSay + " (" + invItemCount + ")";
		}
		myAgent.gc.spawnerMain.SpawnStatusText(myAgent, "ItemPickup", toSay);
	}

	public bool TargetObject (PlayfieldObject otherObject, string combineType){
		return itemFunctions.TargetObject(this, agent, otherObject, combineType);
	}
		
	public bool CombineItems(InvItem otherItem, int slotNum, string combineType, Agent myAgent){
		return itemFunctions.CombineItems(this, myAgent, otherItem, slotNum, combineType);
	}

	public bool CanSteal (Agent myAgent){
		// Can't steal back the item you got stolen if you're in the same sector
		gc = GameController.gameController;
		// Returns false as soon as one agent shares this item's startingChunk and ownerID and is
		// Aligned with myAgent. With no match, including an empty agentList, it returns true.
		// Unlike StealFromInnocent, zero chunk and owner values are not excluded, so an item with
		// both at 0 matches any agent that also has both at 0.
		for (int i = 0; i < gc.agentList.Count; i++){
			Agent thisAgent = gc.agentList[i];
			if (thisAgent.startingChunk == startingChunk && thisAgent.ownerID == ownerID && myAgent.relationships.GetRel(thisAgent) == "Aligned"){
				return false;
			}
		}
		return true;
	}
	public bool StealFromInnocent (Agent agentGettingPoints){
		// The gate reads the trait from this item's agent field. agentGettingPoints is only passed
		// on to IsInnocent. agent must not be null. Without the trait the result is always false.
		if (agent.statusEffects.hasTrait("TheLaw")){
			// Only agents with the Law are penalized
			
			gc = GameController.gameController;
			bool foundInnocent = false;
			
			
			// Returns true at the first owner who is innocent. If owners are found but none is
			// innocent, the result is false. If no agent matches, including any item whose
			// startingChunk or ownerID is 0, the result is true.
			for (int i = 0; i < gc.agentList.Count; i++){
				Agent thisAgent = gc.agentList[i];
				if (thisAgent.startingChunk == startingChunk && startingChunk != 0 // Same chunk - not in inventory or on the ground
						&& thisAgent.ownerID == ownerID && ownerID != 0){ // Has specific owner - not public property / civilian goods
					foundInnocent = true; // Found someone that would want this item back
					if (thisAgent.statusEffects.IsInnocent(agentGettingPoints)){ // Steal punishment
						return true;
					}	
				}
			}
			if (foundInnocent){ // Stole from guilty person
				return false;
			} else { // Stole from no one
				return true;
			}
		} else {
			return false;
		}
	}
	
}
