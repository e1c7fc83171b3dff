/*
 * Defines the game's item catalogue and the static helpers that read and change item quantities.
 * Each concrete item is a nested subclass of the abstract item, and its constructor fills in name,
 * price, description and the ability, status and immunity lists it carries. Quantities are not
 * stored on the objects. They are the int values of CurrentGameState.inventory and of the per-shop
 * dictionaries in Shops and ShopsSpecial, keyed by item instance. InitializeInventory seeds the
 * player inventory with one instance per item name. Every lookup by name, GetItemByName included,
 * scans those keys for an exact, case-sensitive string match and takes the first hit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the abstract item hierarchy as nested classes, plus the static GetItemByName and
/// InitializeInventory that work on the player inventory.
/// </summary>
[System.Serializable] public class Item {
	
	/// <summary>
	/// Abstract base for all items. Subclasses are nested inside it, which is why their
	/// constructors can write the private ability and description fields directly. Equality is not
	/// overridden here, so dictionaries keyed by item compare instances by reference: two
	/// separately constructed Old Fish objects would be two distinct keys.
	/// </summary>
	[System.Serializable] public abstract class item
	{
		string name;
		/// <summary>
		/// This is not the quantity the static helpers change. Those helpers read and write the int
		/// values of the inventory dictionaries instead.
		/// </summary>
		int count;
		int itemValue;
		int effectSize;
		string description;
		/// <summary>
		/// These lists are created by field initializers, so they already exist when a subclass
		/// constructor body runs and calls Add on them. Each new instance gets its own lists.
		/// </summary>
		public List<StatusEffect.statusEffect> RemovesStatus = new List<StatusEffect.statusEffect> ();
		public List<StatusEffect.statusEffect> Immunities = new List<StatusEffect.statusEffect> ();
		/// <summary>
		/// Only the six treat items assign this. It is left at the enum's default value for every
		/// other item.
		/// </summary>
		public Combatant._stat StatAffected;
		string thingAffected;
		public List<StatusEffect.statusEffect> StatusEffects = new List<StatusEffect.statusEffect> ();
		public List<Ability.ability> Abilities =  new List<Ability.ability>();
		bool menu;
		int id;

		Ability.ability ability;

		public enum SubType{Healing, Status,Throwing, StatIncrease, Buff, Headwear, Body, CollarCharm, Cat, Dog,Raccoon,Bird,  Prop, None};
        public enum Type { Consumable, Accessory, KeyItem, CatSnap};
        public string Name{ get{ return name; } set { name = value; }}
		public string Description{ get{ return description; } set{ description = value; }}
		public int Count{ get{ return count; } set{ count = value; }}
		public int ItemValue{ get{ return itemValue; } set{ itemValue = value; }}
		public int EffectSize{ get{ return effectSize; } set{ effectSize = value; }}
		public bool Menu{ get{ return menu; } set{ menu = value; }}
		public Ability.ability Ability{ get{ return ability; } set{ ability = value; }}
        /// <summary>
        /// Adds count to every entry in the player inventory. For example, Old Fish at 3 with count
        /// 2 becomes 5, and Tasty Fish at 0 becomes 2.
        /// </summary>
        public static void GimmeStuff(int count)
        {
            Dictionary<item, int> temp = new Dictionary<item, int>();
            foreach(KeyValuePair<item, int> pair in CurrentGameState.inventory)
            {
                temp.Add(pair.Key, count + pair.Value);
            }
            // The loop reads the current dictionary while filling a new one, and the new one is
            // swapped in only afterwards, so nothing writes to the collection being enumerated.
            // Code still holding the old dictionary keeps the old counts.
            CurrentGameState.inventory = temp;
        }
        /// <summary>
        /// Sets, rather than adds to, the count of the named item: Old Fish at 3 with count 7 ends
        /// at 7. It compares the private name field, which the Name property wraps, so it matches
        /// the same items as the other helpers.
        /// </summary>
        public static void GimmeStuff(string name, int count)
        {
            item theItem = null;
            foreach (KeyValuePair<item, int> pair in CurrentGameState.inventory)
            {
                if(pair.Key.name == name)
                {
                    theItem = pair.Key;
                    break;
                }
            }
            if(theItem != null)
            {
                CurrentGameState.inventory[theItem] = count;
            }
            else
            {
                // The fallback gets its instance from GetItemByName, which scans this same player
                // inventory and does not construct an item.
                CurrentGameState.inventory.Add(GetItemByName(name), count);
            }
        }
        /// <summary>
        /// Adds count to the named item's current quantity, so Lemon Wedge at 2 with count 3
        /// becomes 5, and a negative count subtracts. The first key in enumeration order whose Name
        /// matches wins.
        /// </summary>
        public static void AddItem(string name, int count)
        {
            item theItem = null;
            foreach (KeyValuePair<item, int> pair in CurrentGameState.inventory)
            {
                if (pair.Key.Name == name)
                {
                    theItem = pair.Key;
                    break;
                }
            }
            if (theItem != null)
            {
                CurrentGameState.inventory[theItem] += count;
            }
            else
            {
                CurrentGameState.inventory.Add(GetItemByName(name), count);
            }
        }
        /// <summary>
        /// Adds count of the named item to one shop's stock. When special is true it uses the table
        /// ShopsSpecial[inventory], otherwise Shops[inventory]. The inventory key must already
        /// exist in the chosen table, because it is read through the indexer.
        /// </summary>
        public static void AddItemGeneral(string name, int count, string inventory, bool special)
        {
            // This empty dictionary is always replaced by one of the two branches below. tempinv
            // is used only for the search.
            Dictionary<item, int> tempinv = new Dictionary<item, int>();
            if (special)
            {
                tempinv = CurrentGameState.ShopsSpecial[inventory];
            }
            else
            {
                tempinv = CurrentGameState.Shops[inventory];
            }
            item theItem = null;
            foreach (KeyValuePair<item, int> pair in tempinv)
            {
                if (pair.Key.Name == name)
                {
                    theItem = pair.Key;
                    break;
                }
            }
            // special is tested a second time so the write goes to the same shop table the search
            // used. A found item gets count added, so a stock of 4 plus 2 becomes 6.
            if (special)
            {
                if (theItem != null)
                {
                    CurrentGameState.ShopsSpecial[inventory][theItem] += count;
                }
                else
                {
                    // A new shop entry takes the instance held in the player inventory, found
                    // through GetItemByName. The shop and the player dictionaries then share that
                    // key object.
                    CurrentGameState.ShopsSpecial[inventory].Add(GetItemByName(name), count);
                }
            }
            else
            {
                if (theItem != null)
                {
                    CurrentGameState.Shops[inventory][theItem] += count;
                }
                else
                {
                    CurrentGameState.Shops[inventory].Add(GetItemByName(name), count);
                }
            }
        }
        /// <summary>
        /// Returns the quantity stored for the named item in whatever item-to-count dictionary is
        /// passed, or 0 when no key has that Name. An absent item and an item stocked at 0
        /// therefore give the same result.
        /// </summary>
        public static int GetItemCountGeneral(string name, Dictionary<item, int> inventory)
        {
            item theItem = null;
            foreach (KeyValuePair<item, int> pair in inventory)
            {
                if (pair.Key.Name == name)
                {
                    theItem = pair.Key;
                    break;
                }
            }
            return theItem != null ? inventory[theItem] : 0;
        }
        /// <summary>
        /// Decrements the named item's count by exactly one, so Old Fish at 3 becomes 2. The name
        /// must already be a key in the player inventory, because the decrement goes straight
        /// through the indexer with whatever the scan found.
        /// </summary>
        public static void LoseItem(string name)
        {
            item theItem = null;
            foreach (KeyValuePair<item, int> pair in CurrentGameState.inventory)
            {
                if (pair.Key.Name == name)
                {
                    theItem = pair.Key;
                    break;
                }
            }
            CurrentGameState.inventory[theItem]--;
        }
    /// <summary>
    /// reusable starts false. Radio is the only subclass here that sets it to true.
    /// </summary>
    [System.Serializable] public class Usable : item
	{
		public bool reusable = false;
		public Usable()
		{
			
			
		}
	}
	/// <summary>
	/// Base of the items whose constructors set ItemValue to 0 and Menu to false.
	/// </summary>
	[System.Serializable] public class Key : item
	{
		public Key()
		{
		
		}
	}
	/// <summary>
	/// ShouldFlip starts true. Most headwear constructors set it explicitly, while bodies, collars
	/// and charms keep the default.
	/// </summary>
	[System.Serializable] public class Equipment : item
	{
        public bool ShouldFlip = true;
        public Equipment()
		{
			
		
		}
	}
    [System.Serializable]
    public class CatSnap : item
    {
        public CatSnap()
        {


        }
    }
    [System.Serializable] public class Collar : Equipment
	{
		public int charmSlots;
		/// <summary>
		/// Each slot indexes charm directly. NuggetsWornCollar allocates 1 element, so only Slot1
		/// maps to one; the two Nice collars allocate 2, covering Slot1 and Slot2.
		/// </summary>
		public Charm Slot1 {
			get { return charm [0]; }
			set{ charm [0] = value; }
		}
		public Charm Slot2 {
			get { return charm [1]; }
			set{ charm [1] = value; }
		}
		public Charm Slot3 {
			get { return charm [2]; }
			set{ charm [2] = value; }
		}
		/// <summary>
		/// Its length decides how many Slot properties map to an element. It stays null until a
		/// subclass constructor allocates it.
		/// </summary>
		public Charm[] charm; 

		public Collar()
		{
			
		
		}


	}
	[System.Serializable] public class Charm : Equipment
	{
		
		public Charm()
		{
			
		
		}

	}
	[System.Serializable] public class Headwear : Equipment
	{
		
		public Headwear()
		{
			
			
		}
	}
	[System.Serializable] public class Body : Equipment
	{
		
		public Body()
		{
			
			
		}
		
	}
	#region Headwear

	/// <summary>
	/// Each concrete item sets its fixed data in its constructor, so every new instance is a
	/// complete copy of that item, with its own Abilities and StatusEffects entries.
	/// </summary>
	[System.Serializable] public class LimeHelmet : Headwear
	{
		
		public LimeHelmet()
		{
			Name = "Lime Helmet";
			ItemValue = 500;
			Abilities.Add (new Ability.BraveMeow (null));
			Abilities.Add (new Ability.SultryMeow (null));
			Description = "This fashionable lime helmet can make any cat more charming";
			ShouldFlip = false;
		}
		
	}


	[System.Serializable] public class PinkBunnyEars : Headwear
	{
		
		public PinkBunnyEars()
		{
			Name = "Pink Bunny Ears";
			ItemValue = 500;
			Abilities.Add (new Ability.GrossLick(null));
			Abilities.Add (new Ability.Inspire (null));
			Description = "Imitate the noble bunny with these cute pink ears.";
			ShouldFlip = true;
		}

	}
	[System.Serializable] public class WhiteBunnyEars : Headwear
	{
		
		public WhiteBunnyEars()
		{
			Name = "White Bunny Ears";
			ItemValue = 500;
			Abilities.Add (new Ability.Sleepysong (null));
			Abilities.Add (new Ability.CreepyFace (null));
			Description = "Imitate the noble bunny with these regal white ears.";
			ShouldFlip = true;
		}

	}
	[System.Serializable] public class RedBow : Headwear
	{
		
		public RedBow()
		{
			Name = "Red Bow";
			ItemValue = 500;
			Abilities.Add (new Ability.Lacerate(null));
			Abilities.Add (new Ability.OmNomNom (null));
			Description = "In cat culture, only the strongest of cats are allowed the honour of distinguishing themselves with a red bow.";
			ShouldFlip = false;
		}
		
	}
	[System.Serializable] public class AppleHat : Headwear
	{
		public AppleHat()
		{
			Name = "Apple Hat";
			ItemValue = 500;
			Abilities.Add (new Ability.WarMeow (null));
			Abilities.Add (new Ability.TacticalMeow (null));
			Description = "Cry 'Havoc!,' and let slip the cats of war.";
			ShouldFlip = false;
		}
	}
	[System.Serializable] public class LionMane : Headwear
	{
		
		public LionMane()
		{
			Name = "Lion Mane";
			ItemValue = 500;

		}
	}
	[System.Serializable] public class UnicornHorn : Headwear
	{
		
		public UnicornHorn()
		{
			Name = "Unicorn Horn";
			ItemValue = 500;
			Abilities.Add (new Ability.PoisonNick (null));
			Abilities.Add (new Ability.LaceratingPoke (null));
			ShouldFlip = true;
			Description = "Live the legend of Liam: a glorious cat with a single horn.";
		}
		
	}
	[System.Serializable] public class NuggetsBeret : Headwear
	{
		public NuggetsBeret()
		{
			Name = "Nugget's Beret";
			ItemValue = 100;
			Abilities.Add (new Ability.Enslashen (null));
			Abilities.Add (new Ability.SinkTeeth (null));
			ShouldFlip = false;
			Description = "Every Catmando is issued one of these berets.";
		}
	}
	[System.Serializable] public class Beret : Headwear
	{
		public Beret()
		{
			Name = "Catmando Beret";
			ItemValue = 100;
			Abilities.Add (new Ability.BodySmash (null));
			Abilities.Add (new Ability.GroupPound (null));
			ShouldFlip = false;
			Description = "Every Catmando is issued one of these berets.";
		}
	}
	[System.Serializable] public class FluffleBeret : Headwear
	{
		public FluffleBeret()
		{
			Name = "Sergeant Beret";
			ItemValue = 500;
			Abilities.Add (new Ability.FangFlash (null));
			Abilities.Add (new Ability.SavageSlash (null));
			ShouldFlip = false;
			Description = "A beret issued to Catmando sergeants. Just don't tell anyone about this, okay?";
		}
	}
	#endregion
	#region Body
	[System.Serializable] public class BananaSuit : Body
	{
		public BananaSuit()
		{
			Name = "Banana Suit";
			ItemValue = 500;
			Abilities.Add (new Ability.CautiousMeow (null));
			Abilities.Add (new Ability.ImpatientMeow (null));
			Description = "A fierce banana suit worn by Fort Pawprints most brilliant tacticians!";
		}
		
	}
	[System.Serializable] public class RubberArmour : Body
	{
		
		public RubberArmour()
		{
			Name = "Rubber Armour";
			ItemValue = 500;
			StatusEffects.Add(new StatusEffect.SpeedPlus(-5));
			StatusEffects.Add(new StatusEffect.ElectricShield());
			Description = "Heavy, but this should reduce the damage from electricity.";
		}
		
	}
	[System.Serializable] public class ChocolateDonut : Body
	{
		public ChocolateDonut()
		{
			Name = "Chocolate Donut";
			ItemValue = 500;
			Abilities.Add (new Ability.Bat (null));
			Abilities.Add (new Ability.Swat (null));
			Description = "Probably not a flotation device.";
		}	
	}
	[System.Serializable] public class StrawberryDonut : Body
	{
		public StrawberryDonut()
		{
			Name = "Strawberry Donut";
			ItemValue = 500;
			Abilities.Add (new Ability.NotwithstandingClaws (null));
			Abilities.Add (new Ability.DevastatingMockery (null));
			Description = "Definitely not a flotation device.";
		}
	}
	[System.Serializable] public class ShrimpNigiri : Body
	{
		
		public ShrimpNigiri()
		{
			Name = "Shrimp Nigiri";
			ItemValue = 500;
			Abilities.Add (new Ability.PrecisionStrike (null));
			Abilities.Add (new Ability.HealingLickPlus (null));
			Description = "Embody the mighty shrimp.";
		}
		
	}
	[System.Serializable] public class SalmonNigiri : Body
	{
		
		public SalmonNigiri()
		{
			Name = "Salmon Nigiri";
			ItemValue = 500;
			Abilities.Add (new Ability.RenewingGroom (null));
			Abilities.Add (new Ability.SelfCare (null));
			Description = "Any cat possessing the combat acumen to not eat the salmon is rewarded with unmatched utility in combat.";
		}
		
	}
	[System.Serializable] public class TamagoNigiri : Body
	{
		public TamagoNigiri()
		{
			Name = "Tamago Nigiri";
			ItemValue = 500;
			Abilities.Add (new Ability.HealingLick (null));
			Abilities.Add (new Ability.Envenomate (null));
			Description = "Mmm. Eggy.";
		}
	}

	#endregion
	/// <summary>
	/// Carries 31 abilities, four immunities and four status effects, on a single charm slot.
	/// </summary>
	[System.Serializable] public class NuggetsGodCollar : Collar
	{
		
		public NuggetsGodCollar()
		{
			Name = "Nugget's God Collar";
			charm = new Charm [1];
			ItemValue = 500;
			Abilities.Add (new Ability.Obliterate (null));
			Abilities.Add (new Ability.PoisonNick (null));
			Abilities.Add (new Ability.Lacerate (null));
			Abilities.Add (new Ability.Sleepysong (null));
			Abilities.Add (new Ability.HealingLick (null));
			Abilities.Add (new Ability.HealingLickPlus (null));
			Abilities.Add (new Ability.WarMeow (null));
			Abilities.Add (new Ability.TacticalMeow (null));
			Abilities.Add (new Ability.CautiousMeow (null));
			Abilities.Add (new Ability.SultryMeow (null));
			Abilities.Add (new Ability.BraveMeow (null));
			Abilities.Add (new Ability.ImpatientMeow (null));
			Abilities.Add (new Ability.GrossLick (null));
			Abilities.Add (new Ability.Enslashen (null));
			Abilities.Add (new Ability.LaceratingPoke (null));
			Abilities.Add (new Ability.Envenomate (null));
			Abilities.Add (new Ability.PrecisionStrike (null));
			Abilities.Add (new Ability.SavageSlash (null));
			Abilities.Add (new Ability.SinkTeeth (null));
			Abilities.Add (new Ability.BodySmash (null));
			Abilities.Add (new Ability.GroupPound (null));
			Abilities.Add (new Ability.FangFlash (null));
			Abilities.Add (new Ability.SelfCare (null));
			Abilities.Add (new Ability.Inspire (null));
			Abilities.Add (new Ability.DevastatingMockery (null));
			Abilities.Add (new Ability.RenewingGroom (null));
			Abilities.Add (new Ability.CreepyFace (null));
			Abilities.Add (new Ability.OmNomNom (null));
			Abilities.Add (new Ability.Swat (null));
			Abilities.Add (new Ability.Bat (null));
			Abilities.Add (new Ability.NotwithstandingClaws (null));
			Immunities.Add (new StatusEffect.Sleep ());
			Immunities.Add (new StatusEffect.Bleeding ());
			Immunities.Add (new StatusEffect.Distracted ());
			Immunities.Add (new StatusEffect.Poison ());
			StatusEffects.Add (new StatusEffect.StrengthPlus (5));
			StatusEffects.Add (new StatusEffect.DefenseMinus (-5));
			StatusEffects.Add (new StatusEffect.SpeedPlus (5));
			StatusEffects.Add (new StatusEffect.FinessePlus (5));
			Description = "This magnificent collar is for testing only.";
		}

	}



	[System.Serializable] public class NuggetsWornCollar : Collar
	{
		
		public NuggetsWornCollar()
		{
			Name = "Nugget's Worn Collar";
			charm = new Charm [1];
			ItemValue = 500;
			Description = "Nugget's had this old thing for a long time.";
		}
		
	}
	/// <summary>
	/// The Nice collars differ from the Worn ones by a second charm slot and a Sleep immunity.
	/// </summary>
	[System.Serializable] public class NuggetsNiceCollar : Collar
	{
		
		public NuggetsNiceCollar()
		{
			Name = "Nugget's Nice Collar";
			charm = new Charm [2];
			Immunities.Add (new StatusEffect.Sleep ());
			ItemValue = 500;
			Description = "Pretty good. It's comfy and a little shiny.";
		}
		
	}
	[System.Serializable] public class SausagesWornCollar : Collar
	{
		
		public SausagesWornCollar()
		{
			Name = "Sausage's Worn Collar";
			charm = new Charm [1];
			ItemValue = 100;
			Description = "So ratty you worry it's going to fall right off and disintegrate";
		}
		
	}
	[System.Serializable] public class SausagesNiceCollar : Collar
	{
		
		public SausagesNiceCollar()
		{
			Name = "Sausage's Nice Collar";
			charm = new Charm [2];
            Immunities.Add(new StatusEffect.Sleep());
			ItemValue = 100;
			Description = "Tough and... squeaky? Just the way Sausage likes it.";
		}
		
	}
	#region Charm
	/// <summary>
	/// Charms write the description field directly rather than going through Description. Both
	/// reach the same field.
	/// </summary>
	[System.Serializable] public class SharkCharm : Charm
	{
		public SharkCharm()
		{
			Name = "Shark Charm";
			description = "Has six rows of teeth. Slight boost to Strength.";
			StatusEffects.Add (new StatusEffect.StrengthPlus (5));
			ItemValue = 500;
		}
	}
	[System.Serializable] public class KnifefishCharm : Charm
	{
		public KnifefishCharm()
		{
			Name = "Knifefish Charm";
			description = "Is this thing electric? Slight boost to Finesse.";
			StatusEffects.Add (new StatusEffect.FinessePlus (1));
			ItemValue = 500;
		}
	}
	[System.Serializable] public class SailfishCharm : Charm
	{
		public SailfishCharm()
		{
			Name = "Sailfish Charm";
			description = "By the spirit of the sailfish, enjoy a slight boost to Speed.";
			StatusEffects.Add (new StatusEffect.SpeedPlus (5));
			ItemValue = 500;
		}
	}
	[System.Serializable] public class TunaCharm : Charm
	{
		
		public TunaCharm()
		{
			Name = "Tuna Charm";
			description = "Smells delicious. Slight boost to Defense.";
			StatusEffects.Add (new StatusEffect.DefensePlus (5));
			ItemValue = 500;
		}
		
	}
	[System.Serializable] public class PufferfishCharm : Charm
	{
		
		public PufferfishCharm()
		{
			Name = "Pufferfish Charm";
			description = "Increases in size when danger's near! Slight boost to Charm.";
			StatusEffects.Add (new StatusEffect.CharmPlus (5));
			ItemValue = 500;
		}
		
	}
	[System.Serializable] public class SalmonCharm : Charm
	{
		
		public SalmonCharm()
		{
			Name = "Salmon Charm";
			description = "Smells slightly smokey. Slight boost to Courage.";
			StatusEffects.Add (new StatusEffect.CouragePlus (5));
			ItemValue = 500;
		}
		
	}
	#endregion
	#region Usable
	[System.Serializable] public class OldFish : Usable
	{
		public OldFish()     
		{
			Name = "Old Fish";
			ItemValue = 10;
			EffectSize = 20;
			// EffectSize is assigned first because its current value is copied into the ability as
			// an int argument. Changing EffectSize after this line would not change the amount the
			// ability was built with.
			ability = new Ability.BasicItemHeal (null,EffectSize,"Old Fish");
			// The description repeats the 20 from EffectSize as plain text, so changing the heal
			// amount means editing both.
			Description = "It's old, but it's edible. Heals 20 HP.";
			Menu = true;
			Count = 0;
		}
	}
	[System.Serializable] public class TastyFish : Usable
	{
		public TastyFish()
		{
			Name = "Tasty Fish";
			ItemValue = 50;
			EffectSize = 50;
			ability = new Ability.BasicItemHeal (null,EffectSize,"Tasty Fish");
			Description = "Looks pretty good! Heals 50 HP.";
			Menu = true;
			Count = 0;
		}
	}

    [System.Serializable]
    public class Stick: Usable
    {
        public Stick()
        {
            Name = "Stick";
            ItemValue = 50;
            EffectSize = 30;
            // Builds BasicItemDamage where the fish build BasicItemHeal, keeping the same
            // EffectSize-first order. Count is not assigned, which leaves it at the int default of
            // 0.
            ability = new Ability.BasicItemDamage(null, EffectSize, "Stick");
            Description = "Throw it far enough, and say goodbye to those pesky dogs!";
            Menu = false;
        }
    }

    [System.Serializable]
    public class TeaPot : Key
    {
        public TeaPot()
        {
            Name = "Tea Pot";
            ItemValue = 0;
            Description = "A hot pot of tea made for Sergeant Fluffles by Coriander.";
            Menu = false;
        }
    }
    [System.Serializable]
    public class RubberTire : Key
    {
        public RubberTire()
        {
            Name = "Rubber Tire";
            ItemValue = 0;
            Description = "Found near an abandoned vehicle. Springy.";
            Menu = false;
        }
    }
    [System.Serializable]
    public class Saw : Key
    {
        public Saw()
        {
            Name = "Saw";
            ItemValue = 0;
            Description = "A saw. This could be used to cut stuff.";
            Menu = false;
        }
    }
    [System.Serializable]
    public class Rope : Key
    {
        public Rope()
        {
            Name = "Rope";
            ItemValue = 0;
            Description = "A length of rope. Tie stuff together!";
            Menu = false;
        }
    }
    [System.Serializable]
    public class Planks : Key
    {
        public Planks()
        {
            Name = "Planks";
            ItemValue = 0;
            Description = "Water is yucky. Traverse it with these planks.";
            Menu = false;
        }
    }
    [System.Serializable]
    public class Jackhammer : Key
    {
        public Jackhammer()
        {
            Name = "Jackhammer";
            ItemValue = 0;
            Description = "This mystical artifact can smash some boulders!";
            Menu = false;
        }
    }
    /// <summary>
    /// Apart from names and text, StatAffected is the only field that differs between the six
    /// treats. Each one builds a BasicItemBoost with EffectSize 1.
    /// </summary>
    [System.Serializable] public class SharkTreat : Usable
	{
		public SharkTreat()
		{
			Name = "Shark Treat";
			ItemValue = 500;
			EffectSize = 1;
			ability = new Ability.BasicItemBoost (null, EffectSize, "Shark Treat");
			Description = "By the power of the Shark, enjoy a permanent boost to Strength.";
			Menu = true;
			Count = 0;
			StatAffected = Combatant._stat.Strength;
		}
	}
	[System.Serializable] public class KnifefishTreat : Usable
	{
		public KnifefishTreat()
		{
			Name = "Knifefish Treat";
			ItemValue = 500;
			EffectSize = 1;
			ability = new Ability.BasicItemBoost (null, EffectSize, "Knifefish Treat");
			Description = "Channel the Knifefish, enjoy a permanent boost to Finesse.";
			Menu = true;
			Count = 0;
			StatAffected = Combatant._stat.Finesse;
		}
	}
	[System.Serializable] public class SailfishTreat : Usable
	{
		public SailfishTreat()
		{
			Name = "Sailfish Treat";
			ItemValue = 500;
			EffectSize = 1;
			ability = new Ability.BasicItemBoost (null, EffectSize, "Sailfish Treat");
			Description = "Absorb the swiftness of the Sailfish, enjoy a permanent boost to Speed.";
			Menu = true;
			Count = 0;
			StatAffected = Combatant._stat.Speed;
		}
	}
	[System.Serializable] public class TunaTreat : Usable
	{
		
		public TunaTreat()
		{
			Name = "Tuna Treat";
			ItemValue = 500;
			EffectSize = 1;
			ability = new Ability.BasicItemBoost (null, EffectSize, "Tuna Treat");
			Description = "A scrap of the hardy tuna, enjoy a permanent boost to Defense.";
			Menu = true;
			Count = 0;
			StatAffected = Combatant._stat.Defense;
		}
		
	}
	[System.Serializable] public class PufferfishTreat : Usable
	{
		
		public PufferfishTreat()
		{
			Name = "Pufferfish Treat";
			ItemValue = 500;
			EffectSize = 1;
			ability = new Ability.BasicItemBoost (null, EffectSize, "Pufferfish Treat");
			Description = "Bloat up and enjoy a permanent boost to Charm.";
			Menu = true;
			Count = 0;
			StatAffected = Combatant._stat.Charm;
		}
		
	}
	[System.Serializable] public class SalmonTreat : Usable
	{
		
		public SalmonTreat()
		{
			Name = "Salmon Treat";
			ItemValue = 500;
			EffectSize = 1;
			ability = new Ability.BasicItemBoost (null, EffectSize, "Salmon Treat");
			Description = "Good for you and tasty to boot, enjoy a permanent boost to Courage.";
			Menu = true;
			Count = 0;
			StatAffected = Combatant._stat.Courage;
		}
		
	}
	[System.Serializable] public class LemonWedge : Usable
	{
		
		/// <summary>
		/// The only usable that fills RemovesStatus, here with a fresh Down instance.
		/// </summary>
		public LemonWedge()
		{
			Name = "Lemon Wedge";
			ItemValue = 200;
			EffectSize = 1;
			ability = new Ability.BasicItemStatus (null, EffectSize, "Lemon Wedge");
			RemovesStatus.Add (new StatusEffect.Down());
			Description = "Eurgh. One squirt of this is enough to get you back up from Down.";
			Menu = false;
			Count = 0;
		}
		
	}
	[System.Serializable] public class Radio : Usable
	{

		/// <summary>
		/// No ability is assigned, so Ability stays null for this item.
		/// </summary>
		public Radio()
		{
			Name = "Radio";
			ItemValue = 0;
			EffectSize = 1;
			Description = "A mysterious radio from a broken vehicle. May distract Barkplug.";
			Menu = false;
			Count = 0;
			reusable = true;
		}

	}




    #endregion
    }
    /// <summary>
    /// Returns the first item in the player inventory whose Name equals name exactly, or null when
    /// none does. It never constructs an item, so it can only hand back instances already placed
    /// there. AddItem, GimmeStuff and AddItemGeneral rely on it for their add branches.
    /// </summary>
    public static item GetItemByName(string name)
    {
        item itemToReturn = null;
        foreach (KeyValuePair<item, int> pair in CurrentGameState.inventory)
        {
            if (pair.Key.Name == name)
            {
                itemToReturn = pair.Key;
                break;
            }
        }
        return itemToReturn;
    }
    /// <summary>
    /// Seeds the player inventory with one new instance per item: 3 Old Fish, 2 Lemon Wedges, one
    /// of each Worn collar, and 0 of everything else. The zero-count entries matter because the
    /// name lookups in this file and in ItemPickup only find items already present as keys. It uses
    /// Add, and the lookups elsewhere assume one key per name, so call it on an inventory that does
    /// not yet hold these items.
    /// </summary>
    public static void InitializeInventory()
    {
        CurrentGameState.inventory.Add(new Item.item.OldFish(),3);
        CurrentGameState.inventory.Add(new Item.item.TastyFish(),0);
        CurrentGameState.inventory.Add(new Item.item.LemonWedge(),2);
        CurrentGameState.inventory.Add(new Item.item.NuggetsWornCollar(),1);
        CurrentGameState.inventory.Add(new Item.item.SausagesWornCollar(),1);
        CurrentGameState.inventory.Add(new Item.item.SharkTreat(),0);
        CurrentGameState.inventory.Add(new Item.item.KnifefishTreat(),0);
        CurrentGameState.inventory.Add(new Item.item.SailfishTreat(),0);
        CurrentGameState.inventory.Add(new Item.item.TunaTreat(),0);
        CurrentGameState.inventory.Add(new Item.item.PufferfishTreat(),0);
        CurrentGameState.inventory.Add(new Item.item.SalmonTreat(),0);
        CurrentGameState.inventory.Add(new Item.item.SharkCharm(),0);
        CurrentGameState.inventory.Add(new Item.item.KnifefishCharm(),0);
        CurrentGameState.inventory.Add(new Item.item.SailfishCharm(),0);
        CurrentGameState.inventory.Add(new Item.item.TunaCharm(),0);
        CurrentGameState.inventory.Add(new Item.item.PufferfishCharm(),0);
        CurrentGameState.inventory.Add(new Item.item.SalmonCharm(),0);
        CurrentGameState.inventory.Add(new Item.item.Stick(), 0);
        CurrentGameState.inventory.Add(new Item.item.NuggetsNiceCollar(), 0);
        CurrentGameState.inventory.Add(new Item.item.SausagesNiceCollar(), 0);
        CurrentGameState.inventory.Add(new Item.item.TeaPot(), 0);
        CurrentGameState.inventory.Add(new Item.item.LimeHelmet(), 0);
        CurrentGameState.inventory.Add(new Item.item.PinkBunnyEars(), 0);
        CurrentGameState.inventory.Add(new Item.item.WhiteBunnyEars(), 0);
        CurrentGameState.inventory.Add(new Item.item.RedBow(), 0);
        CurrentGameState.inventory.Add(new Item.item.AppleHat(), 0);
        CurrentGameState.inventory.Add(new Item.item.LionMane(), 0);
        CurrentGameState.inventory.Add(new Item.item.UnicornHorn(), 0);
        CurrentGameState.inventory.Add(new Item.item.Beret(), 0);
        CurrentGameState.inventory.Add(new Item.item.NuggetsBeret(), 0);
        CurrentGameState.inventory.Add(new Item.item.FluffleBeret(), 0);
        CurrentGameState.inventory.Add(new Item.item.BananaSuit(), 0);
        CurrentGameState.inventory.Add(new Item.item.Planks(), 0);
        CurrentGameState.inventory.Add(new Item.item.ChocolateDonut(), 0);
        CurrentGameState.inventory.Add(new Item.item.StrawberryDonut(), 0);
        CurrentGameState.inventory.Add(new Item.item.ShrimpNigiri(), 0);
        CurrentGameState.inventory.Add(new Item.item.SalmonNigiri(), 0);
        CurrentGameState.inventory.Add(new Item.item.TamagoNigiri(), 0);
        CurrentGameState.inventory.Add(new Item.item.Jackhammer(), 0);
        CurrentGameState.inventory.Add(new Item.item.NuggetsGodCollar(), 0);
        CurrentGameState.inventory.Add(new Item.item.RubberTire(), 0);
        CurrentGameState.inventory.Add(new Item.item.Rope(), 0);
        CurrentGameState.inventory.Add(new Item.item.Saw(), 0);
        CurrentGameState.inventory.Add(new Item.item.RubberArmour(), 0);
        CurrentGameState.inventory.Add(new Item.item.Radio(), 0);


    }


}
