/*
 * Defines the battle combatant model: an abstract combatantFull that holds stats, health, effort,
 * equipment and ability lists, with player cats and enemy dogs, birds and raccoons built from
 * fixed numbers. ProduceCombatant maps a display name to a new instance. Cats are built by filling
 * a CatSave and copying it into a Cat. Enemies set their values in constructors that run after a
 * family constructor (Dog, Bird or Raccoon). Progression runs AddExperience → LevelUpCheck →
 * StatsCurrentAdjust, which recomputes maximums and stats from level and refills health and
 * effort. The abilities list is derived state, rebuilt from baseAbilities and equipped items each
 * time Abilities is read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CombatantFull
{
    void Start()
    {

    }

    void Update()
    {

    }



    /// <summary>
    /// Cats are set to Friendly by CatSave and Cat; the Dog, Bird and Raccoon constructors set
    /// Enemy.
    /// </summary>
    public enum _faction
    {
        Friendly, Enemy
    }

    /// <summary>
    /// getStat casts a member to its int position, so this declaration order must match the
    /// six-slot arrays below and the literal arrays in every constructor; for example, Defense is
    /// 3, so StatsBase[3] holds defense.
    /// </summary>
    public enum _stat //indexes for stat arrays
    {
        Strength,
        Finesse,
        Speed,
        Defense,
        Charm,
        Courage
    }

    /// <summary>
    /// Type is set to Cat by CatSave and to Dog, Bird or Raccoon by the family constructors.
    /// </summary>
    public enum animalType
    {
        Cat,
        Dog,
        Bird,
        Raccoon,
        Squirrel,
        Skunk,
        Fox,
        Jackrabbit,
        Boss,
        Object
    }

    /// <summary>
    /// Each enemy family constructor adds two of these to Stances and picks one as PreferredStance;
    /// the cat constructors add none.
    /// </summary>
    public enum stance
    {
        Cautious,
        Balanced,
        Reckless
    }

    /// <summary>
    /// Base for every combatant; the constructor is protected, so only derived classes in this file
    /// create instances.
    /// </summary>
    [Serializable]
    public abstract class combatantFull
    {
        public int[] StatsBase = new int[6]; //Base Stat Array (Strength, Finesse, Speed, Defense, Charm, Courage) order matters!!!
        public int[] StatsCurrent = new int[6]; //Current Stat Array (Strength, Finesse, Speed, Defense, Charm, Courage) Automatically calculated.
        /// <summary>
        /// StatsCurrentAdjust does not read StatsEquipBoost, StatsPermaBoost or StatsBuffBoost, so
        /// StatsCurrent reflects only base stats and level growth.
        /// </summary>
        public int[] StatsEquipBoost = new int[6]; //Stats boost from Equipment (Strength, Finesse, Speed, Defense, Charm, Courage) 
        public int[] StatsPermaBoost = new int[6]; //Added by Item using Item's SO Script (Strength, Finesse, Speed, Defense, Charm, Courage)
        public int[] StatsBuffBoost = new int[6]; //Added by Event and Buffs (Strength, Finesse, Speed, Defense, Charm, Courage)

        /// <summary>
        /// Integer math, multiplied before dividing: Nugget's Strength constant 18 at level 11 of
        /// 20 adds 18*10/19 = 9, and at level 2 adds 18*1/19 = 0.
        /// </summary>
        public int[] StatIncreaseConstant = new int[6]; //This constant times (Level - 1) / (MaxLevel - 1) is added to the base stat.
        public double Exposure = 0;
        public double ExposureBonus; //How much extra barf it gets
        public double Sturdiness;
        public int MaxHealth;
        public int MaxEffort;
        /// <summary>
        /// health and effort are the raw backing fields behind Health and Effort; enemy
        /// constructors write them directly and skip the clamp.
        /// </summary>
        public int health;
        public int effort;

        /// <summary>
        /// HealthBase/HealthConstant and EffortBase/EffortConstant feed the MaxHealth and MaxEffort
        /// formulas in StatsCurrentAdjust and CatSave; enemies leave all four at zero and set fixed
        /// maximums instead.
        /// </summary>
        public int HealthConstant;
        public int HealthBase;

        public int EffortConstant;
        public int EffortBase;
        /// <summary>
        /// Name is the exact string that selects the level-up prefab and the scene objects in
        /// SetHeadwear and SetBody; OutputName is stored separately.
        /// </summary>
        public string Name;
        public double Dodge;
        public double Guard;
        public double Parry;
        /// <summary>
        /// Left null for cats; each enemy family constructor fills three entries.
        /// </summary>
        public Weakness[] Weaknesses;
        public stance PreferredStance;
        /// <summary>
        /// Initialized here so the family constructors can Add without allocating.
        /// </summary>
        public List<stance> Stances = new List<stance>();
        /// <summary>
        /// abilities is rebuilt by RefreshAbilities; baseAbilities is its permanent source;
        /// canLearn holds the entries PurchaseAbility can move into baseAbilities.
        /// </summary>
        public List<Ability.ability> abilities = new List<Ability.ability>(); //Current ability array
        public List<Ability.ability> baseAbilities = new List<Ability.ability>(); //Gained at certain levels immediately
        public List<Ability.ability> canLearn = new List<Ability.ability>();//Gained through Item SO
        public List<StatusEffect.statusEffect> statusEffects = new List<StatusEffect.statusEffect>();
        public int Level;
        public _faction faction;
        public bool player;
        public animalType Type;

        /// <summary>
        /// Experience is cumulative and never reduced on level up; LevelExp returns cumulative
        /// totals to compare it against.
        /// </summary>
        public int Experience; //The amount of experience the player has
        public int AbilityOrbs; //Abilities cost orbs
        /// <summary>
        /// Must be above 1 for StatsCurrentAdjust, whose integer stat lines divide by MaxLevel - 1.
        /// </summary>
        public int MaxLevel; //The max level for any given animal
        public string OutputName; //Name to output to viewer
        public Item.item.Collar EquippedCollar; //Currently equipped collar
        public Item.item.Headwear EquippedHeadwear;
        public Item.item.Body EquippedBody;
        public int shinies;
        /// <summary>
        /// Maps an item name to an int; each enemy constructor adds its entries after the base
        /// constructor has created the empty dictionary.
        /// </summary>
        public Dictionary<string, int> Rewards = new Dictionary<string, int>();
        /// <summary>
        /// Sound event paths are set per enemy; birds never set HurtSoundEvent, so it stays null
        /// for them.
        /// </summary>
        public string DefaultAttackSoundEvent;
        public string FaintSoundEvent;
        public string GeneralSoundEvent;
        public string HurtSoundEvent;

        //CHANGE EXPERIENCE ALGORITHM HERE 
        public int LevelExp(int Level)
        {
            // Returns the total experience needed to reach Level by adding each level's increment
            // to the result for Level - 1. Level 2: 10^0.4 * 50/6 ≈ 20.93 → 20. Level 3: 10^0.6 *
            // 50/7 ≈ 28.44, plus 20 → 48. Level 4: ≈ 39.43 + 48 → 87.
            int EXP = 0;

            // Level 1 or below returns 0, which ends the recursion; a cat at level 1 therefore
            // needs no experience for its current level.
            if (Level > 1) //check cases
            {
                // The int cast applies to the sum with the previous total, so the fractional part
                // is dropped once per level rather than carried forward.
                EXP = (int)(Math.Pow(10, (Level / 5.0)) * (50.0 / (Level + 4)) + LevelExp(Level - 1));
            }

            return EXP;
        }

        /// <summary>
        /// Turns a _stat into its array index; the index is valid only while _stat keeps its six
        /// members in array order.
        /// </summary>
        public int getStat(_stat stat)
        {
            return (int)stat;
        }



        /// <summary>
        /// Writes to the combatant passed in, not to this instance, so callers pass the object to
        /// update. Nugget at level 2: MaxHealth = 97 + 100*1/2/19 ≈ 99.63 → 99; at level 20: 97 +
        /// 100*361/2/19 = 1047.
        /// </summary>
        public void StatsCurrentAdjust(combatantFull player)
        {
            // Math.Pow makes this double arithmetic, so the quadratic growth keeps its fraction
            // until the final cast.
            player.MaxHealth = (int)(player.HealthBase + player.HealthConstant * Math.Pow((player.Level - 1), 2) / 2 / (player.MaxLevel - 1));
            player.MaxEffort = (int)(player.EffortBase + player.EffortConstant * Math.Pow((player.Level - 1), 2) / 2 / (player.MaxLevel - 1));
            // These run after the maximums are recomputed because the clamping setters read
            // MaxHealth and MaxEffort; a level up therefore fully refills health and effort.
            player.Health = player.MaxHealth;
            player.Effort = player.MaxEffort;

            // Each stat is StatsBase plus StatIncreaseConstant scaled by level progress in integer
            // division, so it reaches base + constant exactly at MaxLevel.
            player.StatsCurrent[getStat(_stat.Strength)] = player.StatsBase[getStat(_stat.Strength)] + player.StatIncreaseConstant[getStat(_stat.Strength)] * (player.Level - 1) / (player.MaxLevel - 1);
            player.StatsCurrent[getStat(_stat.Finesse)] = player.StatsBase[getStat(_stat.Finesse)] + player.StatIncreaseConstant[getStat(_stat.Finesse)] * (player.Level - 1) / (player.MaxLevel - 1);
            player.StatsCurrent[getStat(_stat.Speed)] = player.StatsBase[getStat(_stat.Speed)] + player.StatIncreaseConstant[getStat(_stat.Speed)] * (player.Level - 1) / (player.MaxLevel - 1);
            player.StatsCurrent[getStat(_stat.Defense)] = player.StatsBase[getStat(_stat.Defense)] + player.StatIncreaseConstant[getStat(_stat.Defense)] * (player.Level - 1) / (player.MaxLevel - 1);
            player.StatsCurrent[getStat(_stat.Charm)] = player.StatsBase[getStat(_stat.Charm)] + player.StatIncreaseConstant[getStat(_stat.Charm)] * (player.Level - 1) / (player.MaxLevel - 1);
            player.StatsCurrent[getStat(_stat.Courage)] = player.StatsBase[getStat(_stat.Courage)] + player.StatIncreaseConstant[getStat(_stat.Courage)] * (player.Level - 1) / (player.MaxLevel - 1);
        }

        /// <summary>
        /// Spends orbs on an ability and moves it from canLearn into baseAbilities; it appears in
        /// abilities only after the next RefreshAbilities or Abilities read.
        /// </summary>
        public void PurchaseAbility(Ability.ability ability)
        {
            // A cost equal to the current AbilityOrbs is accepted and leaves zero.
            if (AbilityOrbs >= ability.abilityOrbCost)
            {
                AbilityOrbs -= ability.abilityOrbCost;
                // Matches with ==, and only the first matching entry is moved.
                foreach (Ability.ability currAbility in canLearn)
                {
                    if (ability == currAbility)
                    {
                        // The break right after Remove stops the foreach before it advances over
                        // the modified list, which would otherwise throw
                        // InvalidOperationException.
                        canLearn.Remove(currAbility);
                        baseAbilities.Add(ability);
                        break;
                    }

                }

            }
        }

        /// <summary>
        /// Levels up as long as cumulative Experience reaches the next level's total, once per
        /// recursive call. Experience 50 at level 1: 50 ≥ LevelExp(2)=20 → level 2; 50 ≥
        /// LevelExp(3)=48 → level 3; 50 &lt; LevelExp(4)=87 → stop, so two popups are spawned.
        /// </summary>
        public void LevelUpCheck(combatantFull player)
        {
            bool levelUp = false;
            // Compares against LevelExp(Level + 1), the cumulative total for the next level, not
            // an increment.
            if (player.Experience >= LevelExp(player.Level + 1))
            {
                player.Level++;
                StatsCurrentAdjust(player);
                levelUp = true;
                GameObject levelUpPrefab;
                // "Nugget" uses its own popup prefab; every other name, enemies included, uses the
                // sidekick prefab.
                if (player.Name == "Nugget")
                {
                    // The prefab is loaded by path from a Resources folder and instantiated into
                    // the scene each time a level is gained.
                    levelUpPrefab = UnityEngine.Object.Instantiate(Resources.Load("Tools/LevelUpNugget")) as GameObject;
                }
                else
                {
                    levelUpPrefab = UnityEngine.Object.Instantiate(Resources.Load("Tools/LevelUpSidekick")) as GameObject;
                }
                // The LevelUpInfo component in the popup's children receives the name and the new
                // level as text.
                levelUpPrefab.GetComponentInChildren<LevelUpInfo>().SetInfo(player.Name, player.Level.ToString());
            }
            // Recursing after each single level lets one large experience gain produce several
            // level ups, each with its own stat recalculation and popup.
            if (levelUp)
            {
                LevelUpCheck(player);
            }
        }
        /// <summary>
        /// Adds to the combatant passed in, not this instance; a negative amount lowers the count.
        /// </summary>
        public void AddAbilityOrbs(int abilityOrbs, combatantFull player)
        {
            player.AbilityOrbs += abilityOrbs;
        }

        /// <summary>
        /// Adds first and then runs LevelUpCheck, so any level ups and popups happen inside this
        /// call.
        /// </summary>
        public void AddExperience(int experience, combatantFull player)
        {
            player.Experience += experience;
            LevelUpCheck(player);
        }

        // Cannot be less than zero
        public int Effort//gets the player's effort which is clamped between 0 and MaxEffort
        {
            get
            {
                return effort;
            }
            set
            {
                // Utils.Clamp uses MaxEffort as read at assignment time; raising MaxEffort later
                // does not raise effort, so set the maximum first.
                effort = Utils.Clamp(value, 0, MaxEffort);
            }
        }

        // Cannot be less than zero
        public int Health//gets the unit's health which is clamped between 0 and MaxHealth
        {
            get
            {
                return health;
            }
            set
            {
                // Same rule as Effort: with MaxHealth still 0, any assigned value clamps to 0.
                health = Utils.Clamp(value, 0, MaxHealth);
            }
        }

        //function to initiate abilities when the object is created or when a unit levels up
        //this uses the existing database to copy abilities into the combatants ability array
        public void RefreshAbilities()
        {
            // Clearing first keeps repeated calls from piling up entries; anything assigned to
            // abilities directly, such as an enemy's constructor list, is replaced by what
            // baseAbilities and equipment provide.
            abilities.Clear();
            //Add Base abilities
            foreach(Ability.ability ability in baseAbilities)
            {
                // Build order is base abilities, headwear, body, collar, Slot1, Slot2, Slot3; the
                // same ability from two sources appears twice.
                abilities.Add(ability);
            }
            //Add abilities from headwear
            if (EquippedHeadwear != null)
            {
                foreach (Ability.ability ability in EquippedHeadwear.Abilities)
                {
                    abilities.Add(ability);
                }
            }
            //Add abilities from body
            if (EquippedBody != null)
            {
                foreach (Ability.ability ability in EquippedBody.Abilities)
                {
                    abilities.Add(ability);
                }
            }
            //Add abilities from collar
            if(EquippedCollar != null)
            {
                foreach(Ability.ability ability in EquippedCollar.Abilities)
                {
                    abilities.Add(ability);
                }
                //Add from Slot1, the only protected slot
                if(EquippedCollar.Slot1 != null)
                {
                    foreach(Ability.ability ability in EquippedCollar.Slot1.Abilities)
                    {
                        abilities.Add(ability);
                    }
                }
                //Add from slot2 and 3 depending on if they are unlocked
                if(EquippedCollar.charmSlots > 1)
                {
                    // Reached only when charmSlots is above 1: a value of 2 adds Slot2 alone, 3 or
                    // more also adds Slot3, and at 1 or below a filled Slot2 or Slot3 contributes
                    // nothing.
                    if(EquippedCollar.Slot2 != null)
                    {
                        foreach (Ability.ability ability in EquippedCollar.Slot2.Abilities)
                        {
                            abilities.Add(ability);
                        }
                    }
                    if (EquippedCollar.charmSlots > 2)
                    {
                        if (EquippedCollar.Slot3 != null)
                        {
                            foreach (Ability.ability ability in EquippedCollar.Slot3.Abilities)
                            {
                                abilities.Add(ability);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Assigning through this property also updates the visible headwear on the scene objects
        /// for Nugget or Sausage; assigning EquippedHeadwear directly changes only the field.
        /// </summary>
        public Item.item.Headwear SetHeadwear
        {
            get
            {
                return EquippedHeadwear;
            }
            set
            {
                // The field is stored before the scene work, so the getter and RefreshAbilities
                // see the new item even when no scene object is found.
                EquippedHeadwear = value;
                GameObject player = null;
                GameObject playerPanel = null;
                // Only these two names have scene objects; for any other combatant the setter only
                // stores the item.
                if (Name == "Nugget")
                {
                    // GameObject.Find returns only active objects, so an inactive or missing
                    // Player or sidekick object skips the visual update, panel included.
                    player = GameObject.Find("Player");
                    playerPanel = GameObject.Find("playerCatPanel");
                } else if (Name == "Sausage")
                {
                    player = GameObject.Find("sidekick");
                    playerPanel = GameObject.Find("sidekickPanel");

                }

                if (player != null)
                {
                    string headWearName;
                    if (EquippedHeadwear == null)
                    {
                        // An empty name is sent when unequipping, so the Headwear component
                        // receives a name in both cases.
                        headWearName = String.Empty;
                    }
                    else
                    {
                        headWearName = EquippedHeadwear.Name;
                    }
                    // The name is written before SetHeadwearNoGet is called, so that call sees the
                    // new value.
                    player.GetComponentInChildren<Headwear>().EquippedHeadwear = headWearName;
                    player.GetComponentInChildren<Headwear>().SetHeadwearNoGet();
                    if (playerPanel != null)
                    {
                        // Passing true lets GetComponentInChildren find the Headwear component
                        // even when it is inactive under the panel.
                        playerPanel.GetComponentInChildren<Headwear>(true).EquippedHeadwear = headWearName;
                        playerPanel.GetComponentInChildren<Headwear>(true).SetHeadwearNoGet();
                    }
                }

            }
        }

        /// <summary>
        /// Mirrors SetHeadwear for body items, driving the Bodywear components on the same scene
        /// objects.
        /// </summary>
        public Item.item.Body SetBody
        {
            get
            {
                return EquippedBody;
            }
            set
            {
                EquippedBody = value;
                GameObject player = null;
                GameObject playerPanel = null;
                if (Name == "Nugget")
                {
                    player = GameObject.Find("Player");
                    playerPanel = GameObject.Find("playerCatPanel");
                }
                else if (Name == "Sausage")
                {
                    player = GameObject.Find("sidekick");
                    playerPanel = GameObject.Find("sidekickPanel");

                }

                if (player != null)
                {
                    string bodywearName;
                    if (EquippedBody == null)
                    {
                        // Logs to the Unity console each time a body item is removed from a Nugget
                        // or Sausage.
                        Debug.Log("Removing");
                        bodywearName = String.Empty;
                    }
                    else
                    {
                        bodywearName = EquippedBody.Name;
                    }
                    player.GetComponentInChildren<Bodywear>().EquippedBodywear = bodywearName;
                    player.GetComponentInChildren<Bodywear>().SetBodyNoGet();
                    if (playerPanel != null)
                    {
                        // As with headwear, true includes inactive children so a hidden panel
                        // still updates.
                        playerPanel.GetComponentInChildren<Bodywear>(true).EquippedBodywear = bodywearName;
                        playerPanel.GetComponentInChildren<Bodywear>(true).SetBodyNoGet();
                    }
                }

            }
        }

        // check for unit //lookup for initializing things w strings and returning a enemy or whatever.
        public static combatantFull ProduceCombatant(string name)
        {
            // Creates a new instance on every call, by exact, case-sensitive name. Both player cat
            // names go through CatSave then Cat. The non-short-circuit | evaluates both
            // comparisons, with the same result as ||.
            if ((name == "Nugget") | (name == "Sausage"))
            {
                return (new Cat(new CatSave(name)));
            }
            else if (name == "Lost Dog")
            {
                return new LostDog();
            }
            else if (name == "Noisy Dog")
            {
                return new NoisyDog();
            }
            else if (name == "Vicious Mutt")
            {
                return new ViciousMutt();
            }
            else if (name == "Mean Magpie")
            {
                return new MeanMagpie();
            }
            else if (name == "Scavenging Pigeon")
            {
                return new ScavengingPigeon();
            }
            else if (name == "Ornery Owl")
            {
                return new OrneryOwl();
            }
            else if (name == "Hungry Raccoon")
            {
                return new HungryRaccoon();
            }
            else if (name == "Labradolt")
            {
                return new Labradolt();
            }
            else if (name == "Fabrador")
            {
                return new Fabrador();
            }
            else if (name == "Harambe")
            {
                return new Harambe();
            }
            else if (name == "Barkplug")
            {
                return new Barkplug();
            }
            else if (name == "LabradoltV2")
            {
                // The key "LabradoltV2" yields an object whose Name is "Labradolt", so passing
                // that Name back in produces the level 2 variant; the same holds for FabradorV2.
                return new LabradoltV2();
            }
            else if (name == "FabradorV2")
            {
                return new FabradorV2();
            }
            else
            {
                // Any name not listed returns null, so callers must check the result.
                return null;
            }
        }

        /// <summary>
        /// Every read rebuilds the list through RefreshAbilities, so values placed through the
        /// setter last only until the next read.
        /// </summary>
        public List<Ability.ability> Abilities {
            get { RefreshAbilities(); return abilities; }
            set { abilities = value; }
        }

        protected combatantFull() { }
    }

    /************************************************************
    *
    *	INHERITED COMBATANT STATS
    *
    ************************************************************/


    [Serializable]
    public class CatSave : combatantFull
    {
        /// <summary>
        /// Fills a cat's starting values for "Nugget" or "Sausage"; any other name leaves the field
        /// defaults, with zero-filled stat arrays and a null Name.
        /// </summary>
        public CatSave(string name)
        {
            if (name == "Nugget")
            {
                Name = "Nugget";
                Type = animalType.Cat;
                // Values follow _stat order: Strength 30, Finesse 7, Speed 10, Defense 10, Charm
                // 10, Courage 10.
                StatsBase = new int[] { 30, 7, 10, 10, 10, 10 };
                StatIncreaseConstant = new int[] { 18, 3, 10, 25, 15, 30 };
                // Clone gives StatsCurrent its own array, so later changes to current stats leave
                // StatsBase untouched.
                StatsCurrent = (int[])StatsBase.Clone();
                Exposure = 0;
                Sturdiness = 0;
                ExposureBonus = 1;
                Level = 1;
                MaxLevel = 20;
                HealthBase = 97;
                HealthConstant = 100;
                // At level 1 the squared term is 0, so MaxHealth is just HealthBase, 97; MaxEffort
                // likewise starts at 20.
                MaxHealth = (int)(HealthBase + HealthConstant * Math.Pow((Level - 1), 2) / 2 / (MaxLevel - 1));
                EffortBase = 20;
                EffortConstant = 20;
                MaxEffort = (int)(EffortBase + EffortConstant * Math.Pow((Level - 1), 2) / 2 / (MaxLevel - 1));
                // Assigned after the maximums so the clamping setters fill both to the top.
                Health = MaxHealth;
                Effort = MaxEffort;
                Weaknesses = null;
                Dodge = 0.0;
                Guard = 0.0;
                Parry = 0.0;
                faction = _faction.Friendly;
                Experience = 0;
                AbilityOrbs = 0;
                // These three are the source that RefreshAbilities copies into abilities.
                baseAbilities = new List<Ability.ability>()
                {
                    new Ability.Scratch(null)//Level 1
                    ,new Ability.Bite(null)//Level 1
                    ,new Ability.Pounce(null)//Level 1
                };
                // The "as" cast leaves EquippedHeadwear null if the lookup returns nothing or a
                // non-headwear item; it is set through the field, so no scene objects are touched.
                EquippedHeadwear = Item.GetItemByName("Nugget's Beret") as Item.item.Headwear;
                OutputName = "Player";
            }
            else if (name == "Sausage")
            {
                // Sausage differs from Nugget in Finesse, growth constants, a larger health pool
                // (base 120, constant 200) and a smaller effort pool (10 and 12).
                Name = "Sausage";
                Type = animalType.Cat;
                StatsBase = new int[] { 30, 5, 10, 10, 10, 10 };
                StatIncreaseConstant = new int[] { 25, 1, 10, 25, 15, 30 };
                StatsCurrent = (int[])StatsBase.Clone();
                Exposure = 0;
                Sturdiness = 0;
                ExposureBonus = 1;
                Level = 1;
                MaxLevel = 20;
                HealthBase = 120;
                HealthConstant = 200;
                // At level 1 this gives MaxHealth 120 and MaxEffort 10.
                MaxHealth = (int)(HealthBase + HealthConstant * Math.Pow((Level - 1), 2) / 2 / (MaxLevel - 1));
                EffortBase = 10;
                EffortConstant = 12;
                MaxEffort = (int)(EffortBase + EffortConstant * Math.Pow((Level - 1), 2) / 2 / (MaxLevel - 1));
                Health = MaxHealth;
                Effort = MaxEffort;
                Weaknesses = null;
                Dodge = 0.0;
                Guard = 0.0;
                Parry = 0.0;
                faction = _faction.Friendly;
                Experience = 0;
                AbilityOrbs = 0;
                baseAbilities = new List<Ability.ability>()
                {
                    new Ability.Scratch(null)//Level 1
                    ,new Ability.Bite(null)//Level1
                    ,new Ability.Pounce(null)
                };
                // Like Nugget's beret, stored through the field only, and looked up with the same
                // "as" cast.
                EquippedHeadwear = Item.GetItemByName("Catmando Beret") as Item.item.Headwear;
                OutputName = "Player";
            }
        }
    }

    [Serializable]
    public class Cat : combatantFull
    {
        /// <summary>
        /// Copies the battle-relevant fields from a CatSave; arrays and lists are assigned by
        /// reference, so the Cat and its CatSave share StatsBase, StatsCurrent,
        /// StatIncreaseConstant, StatsEquipBoost and baseAbilities.
        /// </summary>
        public Cat(CatSave cat)
        {
            // Fields not copied here, such as EquippedHeadwear, Type, Experience, AbilityOrbs and
            // OutputName, keep their defaults on the Cat.
            Name = cat.Name;
            StatsBase = cat.StatsBase;
            StatsCurrent = cat.StatsCurrent;
            // MaxHealth and MaxEffort are copied before Health and Effort so the clamps there use
            // the cat's real maximums.
            MaxHealth = cat.MaxHealth;
            MaxEffort = cat.MaxEffort;
            Health = cat.Health;
            Effort = cat.Effort;
            Level = cat.Level;
            MaxLevel = cat.MaxLevel;
            HealthBase = cat.HealthBase;
            HealthConstant = cat.HealthConstant;
            EffortBase = cat.EffortBase;
            EffortConstant = cat.EffortConstant;
            StatIncreaseConstant = cat.StatIncreaseConstant;
            Weaknesses = null;
            Dodge = cat.Dodge;
            Guard = cat.Guard;
            Parry = cat.Parry;
            faction = _faction.Friendly;
            abilities = cat.abilities;
            baseAbilities = cat.baseAbilities;
            // Runs after baseAbilities is assigned; with no equipment copied, the rebuilt list
            // holds only the base abilities.
            RefreshAbilities();
            // Cats are the only combatants in this file that set player to true.
            player = true;
            StatsEquipBoost = cat.StatsEquipBoost;
        }
    }

    [Serializable]
    public class Dog : combatantFull
    {
        /// <summary>
        /// This constructor runs before any derived constructor, so the values set here are
        /// defaults that LostDog, Harambe and the rest may overwrite.
        /// </summary>
        public Dog()
        {
            faction = _faction.Enemy;
            StatIncreaseConstant = new int[] { 10, 10, 10, 10, 10, 10 };
            StatsEquipBoost = new int[6];
            // MaxHealth and MaxEffort are still 0 at this point, so health and effort start at 0
            // until the derived constructor sets them again.
            health = MaxHealth;
            effort = MaxEffort;
            Dodge = 85;
            Guard = 60;
            Parry = 40;

            // Each Weakness pairs an ability type with two numbers; all three Dog subclasses and
            // their variants share these entries.
            Weaknesses = new Weakness[] {
				new Weakness(Ability.abilityType.Bludgeoning, 0.9, 0.7)
				, new Weakness(Ability.abilityType.Piercing, 0.5, 0.6)
				, new Weakness(Ability.abilityType.Slashing, 0.6, 0.95)
			};
            // Derived constructors that do not clear this list keep Balanced and Reckless.
            Stances.Add(stance.Balanced);
            Stances.Add(stance.Reckless);
            PreferredStance = stance.Balanced;
            Type = animalType.Dog;
        }
    }

    [Serializable]
    public class Bird : combatantFull
    {
        /// <summary>
        /// Family defaults for birds, set before MeanMagpie, ScavengingPigeon or OrneryOwl fill in
        /// their own values.
        /// </summary>
        public Bird()
        {
            faction = _faction.Enemy;
            StatIncreaseConstant = new int[] { 10, 10, 10, 10, 10, 10 };
            StatsEquipBoost = new int[6];
            health = MaxHealth;
            effort = MaxEffort;
            Dodge = 55;
            Guard = 90;
            Parry = 60;

            Weaknesses = new Weakness[] {
				new Weakness(Ability.abilityType.Bludgeoning, 0.7, 0.5)
				,	new Weakness(Ability.abilityType.Piercing, 0.4, 0.9)
				,	new Weakness(Ability.abilityType.Slashing, 0.9, 0.9)
			};
            Stances.Add(stance.Cautious);
            Stances.Add(stance.Balanced);
            PreferredStance = stance.Cautious;
            Type = animalType.Bird;
        }
    }

    [Serializable]
    public class Raccoon : combatantFull
    {
        /// <summary>
        /// Family defaults for raccoons, set before HungryRaccoon fills in its own values.
        /// </summary>
        public Raccoon()
        {
            faction = _faction.Enemy;
            StatIncreaseConstant = new int[] { 10, 10, 10, 10, 10, 10 };
            StatsEquipBoost = new int[6];
            health = MaxHealth;
            effort = MaxEffort;
            Dodge = 80;
            Guard = 50;
            Parry = 90;

            Weaknesses = new Weakness[] {
				new Weakness(Ability.abilityType.Bludgeoning, 0.5, 0.9)
				, new Weakness(Ability.abilityType.Piercing, 0.4, 0.5)
				, new Weakness(Ability.abilityType.Slashing, 0.8, 0.9)
			};
            Stances.Add(stance.Reckless);
            Stances.Add(stance.Cautious);
            PreferredStance = stance.Reckless;
            Type = animalType.Raccoon;
        }
    }

    [Serializable]
    public class Harambe : Dog
    {
        /// <summary>
        /// Overrides the Dog defaults with its own stats, a fixed health pool and a single Scratch
        /// ability.
        /// </summary>
        public Harambe()
        {
            Name = "Harambe";
            StatsBase = new int[] { 10, 7, 10, 10, 10, 10 };
            // This assigns the same array, so StatsCurrent and StatsBase are one object and a
            // change to either shows in both; the other enemies below, except Barkplug, do the
            // same.
            StatsCurrent = StatsBase;
            Exposure = 0;
            Sturdiness = 1;
            // Enemy maximums are fixed numbers rather than the HealthBase formula; health and
            // effort are then set to them directly.
            MaxHealth = 250;
            MaxEffort = 100;
            health = MaxHealth;
            effort = MaxEffort;
            Level = 1;
            Dodge = 80;
            Guard = 50;
            Parry = 90;
            Experience = 5;
            // Adds to the dictionary the base class created, so the entry is present on every new
            // instance.
            Rewards.Add("Tasty Fish", 100);
            shinies = 10;
            OutputName = "Harambe";
            Stances.Clear(); // the dog's own stances give way to Harambe's
            Stances.Add(stance.Reckless);
            Stances.Add(stance.Cautious);
            PreferredStance = stance.Reckless;
            abilities = new List<Ability.ability>
			{
				new Ability.Scratch(null)
			};
        }
    }

    [Serializable]
    public class LostDog : Dog
    {
        /// <summary>
        /// Dog variant at level 2 with 150 health and the shared dog sound events.
        /// </summary>
        public LostDog()
        {
            Name = "Lost Dog";
            StatsBase = new int[] { 8, 7, 10, 4, 10, 10 };
            StatsCurrent = StatsBase;
            Exposure = 0;
            Sturdiness = 1;
            MaxHealth = 150;
            MaxEffort = 10;
            health = MaxHealth;
            effort = MaxEffort;
            Level = 2;
            Experience = 5;
            Rewards.Add("Tasty Fish", 100);
            shinies = 10;

            abilities = new List<Ability.ability>
			{
				new Ability.ToothyNip(null)
				, new Ability.Charge(null)
				, new Ability.BarkingOrders(null)
			};
            OutputName = "Lost Dog";
            DefaultAttackSoundEvent = "Battle/Doggos/Attack Doggo";
            FaintSoundEvent = "Battle/Doggos/Doggo";
            GeneralSoundEvent = "Battle/Doggos/Angry Doggo";
            HurtSoundEvent = "Battle/Doggos/Hurt Doggo";
        }
    }

    [Serializable]
    public class NoisyDog : Dog
    {
        /// <summary>
        /// Same stats and abilities as LostDog, but level 4, 90 health and higher sturdiness and
        /// experience.
        /// </summary>
        public NoisyDog()
        {
            Name = "Noisy Dog";
            StatsBase = new int[] { 8, 7, 10, 4, 10, 10 };
            StatsCurrent = StatsBase;
            Exposure = 0;
            Sturdiness = 1.5;
            MaxHealth = 90;
            MaxEffort = 10;
            health = MaxHealth;
            effort = MaxEffort;
            Level = 4;
            Experience = 25;
            Rewards.Add("Tasty Fish", 100);
            shinies = 10;

            abilities = new List<Ability.ability>
			{
				new Ability.ToothyNip(null)
				, new Ability.Charge(null)
				, new Ability.BarkingOrders(null)
			};
            OutputName = "Noisy Dog";
            DefaultAttackSoundEvent = "Battle/Doggos/Attack Doggo";
            FaintSoundEvent = "Battle/Doggos/Doggo";
            GeneralSoundEvent = "Battle/Doggos/Angry Doggo";
            HurtSoundEvent = "Battle/Doggos/Hurt Doggo";
        }
    }

    [Serializable]
    public class ViciousMutt : Dog
    {
        /// <summary>
        /// Identical to NoisyDog except for its name, its OutputName and level 6.
        /// </summary>
        public ViciousMutt()
        {
            Name = "Vicious Mutt";
            StatsBase = new int[] { 8, 7, 10, 4, 10, 10 };
            StatsCurrent = StatsBase;
            Exposure = 0;
            Sturdiness = 1.5;
            MaxHealth = 90;
            MaxEffort = 10;
            health = MaxHealth;
            effort = MaxEffort;
            Level = 6;
            Experience = 25;
            Rewards.Add("Tasty Fish", 100);
            shinies = 10;

            abilities = new List<Ability.ability>
			{
				new Ability.ToothyNip(null)
				, new Ability.Charge(null)
				, new Ability.BarkingOrders(null)
			};
            OutputName = "Vicious Mutt";
            DefaultAttackSoundEvent = "Battle/Doggos/Attack Doggo";
            FaintSoundEvent = "Battle/Doggos/Doggo";
            GeneralSoundEvent = "Battle/Doggos/Angry Doggo";
            HurtSoundEvent = "Battle/Doggos/Hurt Doggo";
        }
    }

    [Serializable]
    public class Labradolt : Dog
    {

        /// <summary>
        /// Boss dog at level 2 with five abilities and a large effort pool; its OutputName is "Lab
        /// Boss", the same as the Fabrador variants.
        /// </summary>
        public Labradolt()
        {
            Name = "Labradolt";
            StatsBase = new int[] { 10, 5, 8, 14, 8, 8 };
            StatsCurrent = StatsBase;
            Exposure = 0;
            Sturdiness = 2;
            MaxHealth = 125;
            MaxEffort = 400;
            health = MaxHealth;
            effort = MaxEffort;
            Level = 2;
            Experience = 25;
            Rewards.Add("Shark Treat", 100);
            shinies = 110;

            abilities = new List<Ability.ability>
			{
				new Ability.BALL(null)
				, new Ability.WALK(null)
				, new Ability.ChewToy(null)
				, new Ability.HowlCourage(null)
				, new Ability.HowlDefense(null)
			};

            OutputName = "Lab Boss";
            DefaultAttackSoundEvent = "Battle/Doggos/Attack Doggo";
            FaintSoundEvent = "Battle/Doggos/Doggo";
            GeneralSoundEvent = "Battle/Doggos/Angry Doggo";
            HurtSoundEvent = "Battle/Doggos/Hurt Doggo";
        }
    }

    [Serializable]
    public class Fabrador : Dog
    {

        /// <summary>
        /// Boss dog at level 3 with 95 health and 700 effort; it shares OutputName "Lab Boss" with
        /// Labradolt.
        /// </summary>
        public Fabrador()
        {
            Name = "Fabrador";
            StatsBase = new int[] { 10, 6, 11, 10, 12, 12 };
            StatsCurrent = StatsBase;
            Exposure = 0;
            Sturdiness = 1.5;
            MaxHealth = 95;
            MaxEffort = 700;
            health = MaxHealth;
            effort = MaxEffort;
            Level = 3;
            Experience = 30;
            Rewards.Add("Tea Pot", 100);
            shinies = 150;

            abilities = new List<Ability.ability>
			{
				new Ability.GlamourousPose(null)
				, new Ability.RazorScarf(null)
				, new Ability.GivePaw(null)
				, new Ability.HowlCourage(null)
				, new Ability.HowlDefense(null)
            };

            OutputName = "Lab Boss";
            DefaultAttackSoundEvent = "Battle/Doggos/Attack Doggo";
            FaintSoundEvent = "Battle/Doggos/Doggo";
            GeneralSoundEvent = "Battle/Doggos/Angry Doggo";
            HurtSoundEvent = "Battle/Doggos/Hurt Doggo";
        }
    }
    [Serializable]
    public class LabradoltV2 : Dog
    {
        /// <summary>
        /// Differs from Labradolt only in Level, 6 instead of 2.
        /// </summary>
        public LabradoltV2()
        {
            Name = "Labradolt";
            StatsBase = new int[] { 10, 5, 8, 14, 8, 8 };
            StatsCurrent = StatsBase;
            Exposure = 0;
            Sturdiness = 2;
            MaxHealth = 125;
            MaxEffort = 400;
            health = MaxHealth;
            effort = MaxEffort;
            Level = 6;
            Experience = 25;
            Rewards.Add("Shark Treat", 100);
            shinies = 110;

            abilities = new List<Ability.ability>
            {
                new Ability.BALL(null)
                , new Ability.WALK(null)
                , new Ability.ChewToy(null)
                , new Ability.HowlCourage(null)
                , new Ability.HowlDefense(null)
            };

            OutputName = "Lab Boss";
            DefaultAttackSoundEvent = "Battle/Doggos/Attack Doggo";
            FaintSoundEvent = "Battle/Doggos/Doggo";
            GeneralSoundEvent = "Battle/Doggos/Angry Doggo";
            HurtSoundEvent = "Battle/Doggos/Hurt Doggo";
        }
    }

    [Serializable]
    public class FabradorV2 : Dog
    {

        /// <summary>
        /// Differs from Fabrador in Level, 7 instead of 3, and in adding Scratch to its abilities.
        /// </summary>
        public FabradorV2()
        {
            Name = "Fabrador";
            StatsBase = new int[] { 10, 6, 11, 10, 12, 12 };
            StatsCurrent = StatsBase;
            Exposure = 0;
            Sturdiness = 1.5;
            MaxHealth = 95;
            MaxEffort = 700;
            health = MaxHealth;
            effort = MaxEffort;
            Level = 7;
            Experience = 30;
            Rewards.Add("Tea Pot", 100);
            shinies = 150;

            abilities = new List<Ability.ability>
            {
                new Ability.GlamourousPose(null)
                , new Ability.RazorScarf(null)
                , new Ability.GivePaw(null)
                , new Ability.Scratch(null)
                , new Ability.HowlCourage(null)
                , new Ability.HowlDefense(null)
            };

            OutputName = "Lab Boss";
            DefaultAttackSoundEvent = "Battle/Doggos/Attack Doggo";
            FaintSoundEvent = "Battle/Doggos/Doggo";
            GeneralSoundEvent = "Battle/Doggos/Angry Doggo";
            HurtSoundEvent = "Battle/Doggos/Hurt Doggo";
        }
    }
    [Serializable]
    public class Barkplug : Dog
    {

        public Barkplug()
        {
            Name = "Barkplug";
            StatsBase = new int[] { 10, 6, 11, 10, 12, 12 };
            // A separate array from StatsBase with the same values, so here current and base stats
            // do not share storage.
            StatsCurrent = new int[] { 10, 6, 11, 10, 12, 12 };
            Exposure = 0;
            Sturdiness = 1.5;
            MaxHealth = 500;
            MaxEffort = 700;
            health = MaxHealth;
            effort = MaxEffort;
            Level = 10;
            Experience = 30;
            Rewards.Add("Tea Pot", 100);
            shinies = 150;

            abilities = new List<Ability.ability>
            {
                new Ability.Spark(null)
            };

            OutputName = "Barkplug";
            DefaultAttackSoundEvent = "Battle/Doggos/Attack Doggo";
            FaintSoundEvent = "Battle/Doggos/Doggo";
            GeneralSoundEvent = "Battle/Doggos/Angry Doggo";
            HurtSoundEvent = "Battle/Doggos/Hurt Doggo";
        }
    }

    [Serializable]
    public class MeanMagpie : Bird
    {
        /// <summary>
        /// Bird variant; it sets attack, faint and general sounds but no hurt sound.
        /// </summary>
        public MeanMagpie()
        {
            Name = "Mean Magpie";
            StatsBase = new int[] { 6, 7, 8, 3, 10, 10 };
            StatsCurrent = StatsBase;
            Exposure = 0;
            Sturdiness = 1;
            MaxHealth = 100;
            MaxEffort = 10;
            health = MaxHealth;
            effort = MaxEffort;
            Level = 2;
            Experience = 5;
            Rewards.Add("Lemon Wedge", 100);
            Rewards.Add("Stick", 100);
            shinies = 15;

            abilities = new List<Ability.ability>
			{
				new Ability.Peck(null)
				, new Ability.BeakDive(null)
				, new Ability.Swoop(null)
			};
            OutputName = "Mean Magpie";
            DefaultAttackSoundEvent = "Battle/Magpie/Magpie Attack";
            FaintSoundEvent = "Battle/Magpie/Magpie Faint";
            GeneralSoundEvent = "Battle/Magpie/Magpie Caw";
        }
    }

    [Serializable]
    public class ScavengingPigeon : Bird
    {
        /// <summary>
        /// Same stats, abilities and sounds as MeanMagpie, with 50 health.
        /// </summary>
        public ScavengingPigeon()
        {
            Name = "Scavenging Pigeon";
            StatsBase = new int[] { 6, 7, 8, 3, 10, 10 };
            StatsCurrent = StatsBase;
            Exposure = 0;
            Sturdiness = 1;
            MaxHealth = 50;
            MaxEffort = 10;
            health = MaxHealth;
            effort = MaxEffort;
            Level = 2;
            Experience = 5;
            Rewards.Add("Lemon Wedge", 100);
            Rewards.Add("Stick", 100);
            shinies = 15;

            abilities = new List<Ability.ability>
			{
				new Ability.Peck(null)
				, new Ability.BeakDive(null)
				, new Ability.Swoop(null)
			};
            OutputName = "Scavenging Pigeon";
            DefaultAttackSoundEvent = "Battle/Magpie/Magpie Attack";
            FaintSoundEvent = "Battle/Magpie/Magpie Faint";
            GeneralSoundEvent = "Battle/Magpie/Magpie Caw";

        }
    }

    [Serializable]
    public class OrneryOwl : Bird
    {
        /// <summary>
        /// Identical to ScavengingPigeon except for its name and OutputName.
        /// </summary>
        public OrneryOwl()
        {
            Name = "Ornery Owl";
            StatsBase = new int[] { 6, 7, 8, 3, 10, 10 };
            StatsCurrent = StatsBase;
            Exposure = 0;
            Sturdiness = 1;
            MaxHealth = 50;
            MaxEffort = 10;
            health = MaxHealth;
            effort = MaxEffort;
            Level = 2;
            Experience = 5;
            Rewards.Add("Lemon Wedge", 100);
            Rewards.Add("Stick", 100);
            shinies = 15;

            abilities = new List<Ability.ability>
			{
				new Ability.Peck(null)
				, new Ability.BeakDive(null)
				, new Ability.Swoop(null)
			};
            OutputName = "Ornery Owl";
            DefaultAttackSoundEvent = "Battle/Magpie/Magpie Attack";
            FaintSoundEvent = "Battle/Magpie/Magpie Faint";
            GeneralSoundEvent = "Battle/Magpie/Magpie Caw";

        }
    }

    [Serializable]
    public class HungryRaccoon : Raccoon
    {
        /// <summary>
        /// Raccoon variant at level 2 with 125 health; its OutputName is the plain "Raccoon".
        /// </summary>
        public HungryRaccoon()
        {
            Name = "Hungry Raccoon";
            StatsBase = new int[] { 10, 7, 10, 8, 10, 10 };
            StatsCurrent = StatsBase;
            Exposure = 0;
            Sturdiness = 1;
            MaxHealth = 125;
            MaxEffort = 10;
            health = MaxHealth;
            effort = MaxEffort;
            Level = 2;
            Experience = 5;
            Rewards.Add("Old Fish", 100);
            shinies = 15;

            abilities = new List<Ability.ability>
			{
				new Ability.Swipe(null)
				, new Ability.DousePaws(null)
				,new Ability.Roadkiller(null)
			};
            OutputName = "Raccoon";
            DefaultAttackSoundEvent = "Battle/Raccoons/Raccoon Attack";
            FaintSoundEvent = "Battle/Raccoons/Raccoon Faint";
            GeneralSoundEvent = "Battle/Raccoons/Raccoon Chirp";
            HurtSoundEvent = "Battle/Raccoons/Raccoon Hurt";
        }
    }
}
