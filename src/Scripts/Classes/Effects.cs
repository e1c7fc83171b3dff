/*
 * Defines the status effects a combatant can hold in battle, as plain serializable data objects
 * nested in StatusEffect. The abstract statusEffect holds every field. Seven category classes
 * (Skipping, Buffing, ItemBuff, Damaging, Disabling, Executing, Targeting) fill in defaults, and
 * each named effect derives from one category and overrides only what it needs. Because C# runs
 * the base constructor before the derived one, a named effect's own assignments win over its
 * category's. The nested classes hold only constructors. TurnCycle reads the flags, names, texts
 * and percent changes to queue and apply effects when a turn starts.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Audio;
using System.Linq;

[Serializable]public class StatusEffect
{
    public StatusEffect()
    {

    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Abstract base holding every field an effect can set. It has no constructor of its own, so
    /// any field no constructor in the chain assigns keeps the C# default of 0, false or null.
    /// </summary>
    [Serializable]public abstract class statusEffect
    {
        public string Name;
        /// <summary>
        /// Only Lazy sets this, to a Sleep it builds itself; every other effect here leaves it
        /// null.
        /// </summary>
        public statusEffect ChangeToEffect;
        /// <summary>
        /// Every EffectText here opens with a space or an apostrophe, as in " is bleeding!" or "'s
        /// Strength rises!", so any text joined in front of it must supply the subject and end
        /// without a trailing space.
        /// </summary>
        public string EffectText;
        /// <summary>
        /// True only for Skipping and Damaging and their subclasses. TurnCycle.StatusDisplay queues
        /// only effects with this flag, then shows and applies them one per call at the start of
        /// the combatant's turn.
        /// </summary>
        public bool TurnCycle;
        /// <summary>
        /// The chance fields in this file are only ever set to 0, 50 or 100. Lazy and Distracted
        /// use 50 for EffectChance, and every other effect that sets it uses 100.
        /// </summary>
        public int ChangeToEffectChance;
        public bool RemoveEffectOnChange;
        public int RoundTicker;
        /// <summary>
        /// Most effects set 3, Poison sets 5 and Exposure sets 2. Down, Lazy and Electric Shield
        /// all end with 0, the value Down's own comment ties to lasting the whole battle.
        /// </summary>
        public int FinalRound;
        public int EffectChance;
        /// <summary>
        /// Percent of the combatant's MaxHealth. StatusDisplay turns it into (int)(percent / 100f *
        /// MaxHealth) and passes that to IncreaseHealth, so a negative value removes health. For
        /// example, -15 with MaxHealth 50 gives -7.5, and the cast truncates it to -7.
        /// </summary>
        public int HealthPercentChange;
        /// <summary>
        /// Percent of MaxEffort, converted the same way as HealthPercentChange and passed to
        /// IncreaseEffort.
        /// </summary>
        public int EffortPercentChange;
        public int StopEffortIf;
        /// <summary>
        /// Buff values are stored exactly as given. For the classes that take an Amount, neither
        /// the class name nor the constructor changes its sign, so a Minus or Down effect holds a
        /// negative number only if the caller passes one.
        /// </summary>
        public int BuffStrength;
        public int BuffDefense;
        public int BuffSpeed;
        public int BuffFinesse;
        public int BuffCharm;
        public int BuffCourage;
        public int BuffEffort;
        public int BuffHealth;
        /// <summary>
        /// If any effect on the current combatant has this false, StatusDisplay ends the turn with
        /// NextCombatant instead of showing the menu, once the queued effects have been shown.
        /// </summary>
        public bool CanAct;
        public bool CanScratch;
        public bool CanBite;
        public bool CanPounce;
        public bool CanDodge;
        public bool CanGuard;
        public bool CanParry;
        public bool CanMewgic;
        public bool CanMelee;
        /// <summary>
        /// No constructor in this file assigns CanItem, so every effect built here holds false for
        /// it.
        /// </summary>
        public bool CanItem;
        /// <summary>
        /// [NonSerialized] keeps these Combatant references out of serialized data. Only the Afraid
        /// and Enrage constructors set one of them; every other effect leaves both null.
        /// </summary>
        [NonSerialized] public Combatant MustTarget;
        [NonSerialized] public Combatant NoTarget;
        public bool PostBattle;
        public string BattleText;
        /// <summary>
        /// Each category constructor sets this to 1, and Electric Shield is the only effect here
        /// that changes it.
        /// </summary>
        public float ElectricBoost;
    }

    /// <summary>
    /// Category for effects that can cost a turn: CanAct starts false and TurnCycle true, so its
    /// subclasses are queued for display at turn start. Each subclass sets CanAct itself, and only
    /// Lazy sets it back to true.
    /// </summary>
    [Serializable]public class Skipping : StatusEffect.statusEffect
    {
        public Skipping()
        {
            ChangeToEffectChance = 0;
            HealthPercentChange = 0;
            EffortPercentChange = 0;
            RoundTicker = 0;
            StopEffortIf = 0;
            // Only this category starts CanAct at false; every other category starts it at true.
            CanAct = false;
            CanScratch = true;
            CanBite = true;
            CanPounce = true;
            CanDodge = true;
            CanGuard = true;
            CanParry = true;
            CanMewgic = true;
            CanMelee = true;
            MustTarget = null;
            NoTarget = null;
            PostBattle = false;
            this.TurnCycle = true;
            ElectricBoost = 1f;
        }

    }

    /// <summary>
    /// Category for ability-style stat changes. Its defaults match ItemBuff's exactly, including
    /// CanAct true and TurnCycle false, so StatusDisplay never queues these effects. Only the type
    /// tells, for example, StrengthUp from StrengthPlus, apart from Name and texts.
    /// </summary>
    [Serializable]public class Buffing : StatusEffect.statusEffect
    {
        public Buffing()
        {
            ChangeToEffectChance = 0;
            HealthPercentChange = 0;
            EffortPercentChange = 0;
            RoundTicker = 0;
            StopEffortIf = 0;
            CanAct = true;
            CanScratch = true;
            CanBite = true;
            CanPounce = true;
            CanDodge = true;
            CanGuard = true;
            CanParry = true;
            CanMewgic = true;
            CanMelee = true;
            MustTarget = null;
            NoTarget = null;
            PostBattle = false;
            this.TurnCycle = false;
            ElectricBoost = 1f;
        }
    }

    /// <summary>
    /// Same defaults as Buffing; every Plus and Minus effect derives from this category.
    /// </summary>
    [Serializable]public class ItemBuff : StatusEffect.statusEffect
    {
        public ItemBuff()
        {
            ChangeToEffectChance = 0;
            HealthPercentChange = 0;
            EffortPercentChange = 0;
            RoundTicker = 0;
            StopEffortIf = 0;
            CanAct = true;
            CanScratch = true;
            CanBite = true;
            CanPounce = true;
            CanDodge = true;
            CanGuard = true;
            CanParry = true;
            CanMewgic = true;
            CanMelee = true;
            MustTarget = null;
            NoTarget = null;
            PostBattle = false;
            this.TurnCycle = false;
            ElectricBoost = 1f;
        }
    }

    /// <summary>
    /// Category for effects that change health or effort each turn: all actions stay allowed and
    /// TurnCycle is true, so StatusDisplay queues these effects and applies their percent changes.
    /// </summary>
    [Serializable]public class Damaging : StatusEffect.statusEffect
    {
        public Damaging()
        {
            ChangeToEffectChance = 0;
            HealthPercentChange = 0;
            EffortPercentChange = 0;
            RoundTicker = 0;
            StopEffortIf = 0;
            CanAct = true;
            CanScratch = true;
            CanBite = true;
            CanPounce = true;
            CanDodge = true;
            CanGuard = true;
            CanParry = true;
            CanMewgic = true;
            CanMelee = true;
            MustTarget = null;
            NoTarget = null;
            PostBattle = false;
            this.TurnCycle = true;
            ElectricBoost = 1f;
        }
    }

    /// <summary>
    /// Category for effects that block chosen actions. All Can flags start true, and each subclass
    /// turns off only the flags it names.
    /// </summary>
    [Serializable]public class Disabling : StatusEffect.statusEffect
    {
        public Disabling()
        {
            ChangeToEffectChance = 0;
            HealthPercentChange = 0;
            EffortPercentChange = 0;
            RoundTicker = 0;
            StopEffortIf = 0;
            CanAct = true;
            CanScratch = true;
            CanBite = true;
            CanPounce = true;
            CanDodge = true;
            CanGuard = true;
            CanParry = true;
            CanMewgic = true;
            CanMelee = true;
            MustTarget = null;
            NoTarget = null;
            PostBattle = false;
            this.TurnCycle = false;
            ElectricBoost = 1f;
        }
    }

    /// <summary>
    /// Defaults are the same as Disabling's: every action allowed and TurnCycle false.
    /// </summary>
    [Serializable]public class Executing : StatusEffect.statusEffect
    {
        public Executing()
        {
            ChangeToEffectChance = 0;
            HealthPercentChange = 0;
            EffortPercentChange = 0;
            RoundTicker = 0;
            StopEffortIf = 0;
            CanAct = true;
            CanScratch = true;
            CanBite = true;
            CanPounce = true;
            CanDodge = true;
            CanGuard = true;
            CanParry = true;
            CanMewgic = true;
            CanMelee = true;
            MustTarget = null;
            NoTarget = null;
            PostBattle = false;
            this.TurnCycle = false;
            ElectricBoost = 1f;
        }
    }

    /// <summary>
    /// Category for effects that steer target choice. Its defaults match Disabling's, and Enrage,
    /// its subclass here, sets MustTarget.
    /// </summary>
    [Serializable]public class Targeting : StatusEffect.statusEffect
    {
        public Targeting()
        {
            ChangeToEffectChance = 0;
            HealthPercentChange = 0;
            EffortPercentChange = 0;
            RoundTicker = 0;
            StopEffortIf = 0;
            CanAct = true;
            CanScratch = true;
            CanBite = true;
            CanPounce = true;
            CanDodge = true;
            CanGuard = true;
            CanParry = true;
            CanMewgic = true;
            CanMelee = true;
            MustTarget = null;
            NoTarget = null;
            PostBattle = false;
            this.TurnCycle = false;
            ElectricBoost = 1f;
        }

    }

    /// <summary>
    /// When StatusDisplay finds this type in the current combatant's effect list, it calls
    /// NextCombatant and returns at once. No menu is shown and no queued effect is applied that
    /// turn.
    /// </summary>
    [Serializable]public class Down : StatusEffect.Skipping
    {
        public Down()
        {
            //This status effect display the defeated animation
            Name = "Down";
            EffectText = " is down!";
            //Set finalRound to 0 so this lasts the whole battle
            FinalRound = 0;
            //Cannot act
            EffectChance = 100;
            CanAct = false;
            PostBattle = false;
            BattleText = "Down!";
        }
    }
    [Serializable]public class Lazy : StatusEffect.Skipping
    {
        public Lazy()
        {
            //This status effect can turn into Sleep
            Name = "Lazy";
            // Each Lazy builds its own Sleep, a separate object with Sleep's full settings: CanAct
            // false, FinalRound 3 and the 15 effort recovery.
            ChangeToEffect = new StatusEffect.Sleep();
            EffectText = " is getting sleepy!";
            ChangeToEffectChance = 50;
            // Lazy also leaves FinalRound at 0 and sets CanAct back to true, so it is the one
            // Skipping effect here that does not stop the combatant from acting.
            EffectChance = 50;
            //Can act
            CanAct = true;
            PostBattle = false;
            BattleText = "Lazy!";
        }
    }
    [Serializable]public class Sleep : StatusEffect.Skipping
    {
        public Sleep()
        {
            //Can wake up, be Hit, etc
            Name = "Sleep";
            //Cannot act
            CanAct = false;
            EffectText = " is snoozin'!";
            FinalRound = 3;
            EffectChance = 100;
            //Slight effort recovery
            EffortPercentChange = 15;
            StopEffortIf = 0;
            PostBattle = false;
            BattleText = "Snoozin'!";
        }
    }
    /// <summary>
    /// Blocks acting for FinalRound 3 like Sleep, but with an EffectChance of 50 instead of 100.
    /// </summary>
    [Serializable]public class Distracted : StatusEffect.Skipping
    {
        public Distracted()
        {
            Name = "Distracted";
            CanAct = false;
            EffectText = " is distracted!";
            FinalRound = 3;
            EffectChance = 50;
            PostBattle = false;
            BattleText = "Distracted!";
        }
    }
    [Serializable]public class Afraid : StatusEffect.Skipping
    {
        public Afraid(Combatant me)
        {

            //Must be set to combatant whose status effect constructor is called
            Name = "Afraid";
            CanAct = false;
            EffectText = " is afraid!";
            FinalRound = 3;
            EffectChance = 100;
            // Afraid and Enrage are the only constructors here that take a Combatant. Afraid
            // stores it in NoTarget, which keeps the default null in every other effect.
            NoTarget = me;
            PostBattle = false;
            BattleText = "Afraid!";
        }
    }
    [Serializable]public class Bleeding : StatusEffect.Damaging
    {
        public Bleeding()
        {
            Name = "Bleeding";
            CanAct = true;
            EffectText = " is bleeding!";
            FinalRound = 3;
            EffectChance = 100;
            BuffStrength = -50;
            BuffDefense = -50;
            // Damaging sets TurnCycle true, so StatusDisplay applies this -15 on each turn it is
            // queued; a combatant with MaxHealth 120 loses 18. The -50 Strength and Defense buffs
            // are stored alongside for the code that reads buff fields.
            HealthPercentChange = -15;
            CanMelee=true;
            PostBattle = false;
            BattleText = "Bleeding!";
        }
    }
    [Serializable]public class Poison : StatusEffect.Damaging
    {
        public Poison()
        {
            Name = "Poison";
            CanAct = true;
            EffectText = " is poisoned!";
            FinalRound = 5;
            EffectChance = 100;
            // Poison's FinalRound of 5 is the longest fixed length here, and it removes 10 percent
            // per StatusDisplay pass. With MaxHealth 95, -9.5 is truncated to -9.
            HealthPercentChange = -10;
            CanMelee=true;
            PostBattle = false;
            BattleText = "Poisoned!";
        }
    }
    [Serializable]public class Enrage : StatusEffect.Targeting
    {
        public Enrage(Combatant me)
        {
            //Constructor like Afraid where the combatant is determined in the constructor
            Name = "Enrage";
            CanAct = true;
            EffectText = " is enraged!";
            FinalRound = 3;
            EffectChance = 100;
            // Stores the combatant passed in as the forced target, and pairs it with +50 Strength
            // and -50 Speed.
            MustTarget = me;
            BuffStrength = 50;
            BuffSpeed = -50;
            PostBattle = false;
            BattleText = "RAAAAGE!";
        }
    }
    /// <summary>
    /// Clears only CanMewgic; every other action keeps the allowed default from Disabling.
    /// </summary>
    [Serializable]public class Nervous : StatusEffect.Disabling
    {
        public Nervous()
        {
            Name = "Nervous";
            CanAct = true;
            EffectText = " is nervous!";
            FinalRound = 3;
            EffectChance = 100;
            CanMewgic = false;
            PostBattle = false;
            BattleText = "Nervous!";
        }
    }
    /// <summary>
    /// The single-action locks for Scratch, Bite, Pounce, Dodge, Guard and Parry each clear one Can
    /// flag for FinalRound 3, and differ only in that flag and their texts.
    /// </summary>
    [Serializable]public class ScratchLock : StatusEffect.Disabling
    {
        public ScratchLock()
        {
            Name = "ScratchLock";
            CanAct = true;
            EffectText = " can't Scratch!";
            FinalRound = 3;
            EffectChance = 100;
            CanScratch = false;
            PostBattle = false;
            BattleText = "ScratchLock!";
        }
    }
    [Serializable]public class BiteLock : StatusEffect.Disabling
    {
        public BiteLock()
        {
            Name = "BiteLock";
            CanAct = true;
            EffectText = " can't Bite!";
            FinalRound = 3;
            EffectChance = 100;
            CanBite = false;
            PostBattle = false;
            BattleText = "Bitelock!";
        }
    }
    [Serializable]public class PounceLock : StatusEffect.Disabling
    {
        public PounceLock()
        {
            Name = "PounceLock";
            CanAct = true;
            EffectText = " can't Pounce!";
            FinalRound = 3;
            EffectChance = 100;
            CanPounce = false;
            PostBattle = false;
            BattleText = "PounceLock!";
        }
    }
//The Attack types are somewhat redundant but give the developer more control over which items/abilities are disabled//
    [Serializable]public class AttackLock : StatusEffect.Disabling
    {
        /// <summary>
        /// Clears all three attack flags together; DefenseLock below does the same for Dodge, Guard
        /// and Parry.
        /// </summary>
        public AttackLock()
        {
            Name = "AttackLock";
            CanAct = true;
            EffectText = " can't Attack!";
            FinalRound = 3;
            EffectChance = 100;
            CanScratch = false;
            CanBite = false;
            CanPounce = false;
            PostBattle = false;
            BattleText = "AttackLock!";
        }
    }
    /// <summary>
    /// Leaves Guard and Parry allowed; DefenseLock is the effect that clears all three defensive
    /// flags at once.
    /// </summary>
    [Serializable]public class DodgeLock : StatusEffect.Disabling
    {
        public DodgeLock()
        {
            Name = "DodgeLock";
            CanAct = true;
            EffectText = " can't Dodge!";
            FinalRound = 3;
            EffectChance = 100;
            CanDodge = false;
            PostBattle = false;
            BattleText = "DodgeLock!";
        }
    }
    [Serializable]public class GuardLock : StatusEffect.Disabling
    {
        public GuardLock()
        {
            Name = "GuardLock";
            CanAct = true;
            EffectText = " can't Guard!";
            FinalRound = 3;
            EffectChance = 100;
            CanGuard = false;
            PostBattle = false;
            BattleText = "GuardLock!";
        }
    }
    [Serializable]public class ParryLock : StatusEffect.Disabling
    {
        public ParryLock()
        {
            Name = "ParryLock";
            CanAct = true;
            EffectText = " can't Parry!";
            FinalRound = 3;
            EffectChance = 100;
            CanParry = false;
            PostBattle = false;
            BattleText = "ParryLock!";
        }
    }
    [Serializable]public class DefenseLock : StatusEffect.Disabling
    {
        public DefenseLock()
        {
            Name = "DefenseLock";
            CanAct = true;
            EffectText = " can't Defend!";
            FinalRound = 3;
            EffectChance = 100;
            CanDodge = false;
            CanGuard = false;
            CanParry = false;
            PostBattle = false;
            BattleText = "DefenseLock!";
        }
    }
    /// <summary>
    /// Each stat has four matching effects: Plus and Minus under ItemBuff, and Up and Down under
    /// Buffing. They share FinalRound 3 and EffectChance 100, and differ in category, Name and
    /// texts, such as "Strength+" against "Strength Up".
    /// </summary>
    [Serializable]public class StrengthPlus : StatusEffect.ItemBuff
    {
        public StrengthPlus(int Amount)
        {
            Name = "Strength+";
            EffectText = "'s Strength rises!";
            FinalRound = 3;
            EffectChance = 100;
            // Amount goes in unchanged, so StrengthPlus(-10) would hold -10 in BuffStrength.
            BuffStrength = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Strength+ ";
        }
    }
    [Serializable]public class StrengthMinus : StatusEffect.ItemBuff
    {
        public StrengthMinus(int Amount)
        {
            Name = "Strength-";
            EffectText = "'s Strength falls!";
            FinalRound = 3;
            EffectChance = 100;
            // StrengthMinus(5) stores +5, because no constructor here negates Amount.
            BuffStrength = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Strength-";
        }
    }
    [Serializable]public class StrengthUp : StatusEffect.Buffing
    {
        public StrengthUp(int Amount)
        {
            Name = "Strength Up";
            EffectText = "'s Strength rises!";
            FinalRound = 3;
            EffectChance = 100;
            // Same field as StrengthPlus; only the type and Name set Up apart from Plus.
            BuffStrength = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Strength+";
        }
    }
    [Serializable]public class StrengthDown : StatusEffect.Buffing
    {
        public StrengthDown(int Amount)
        {
            Name = "Strength Down";
            EffectText = "'s Strength falls!";
            FinalRound = 3;
            EffectChance = 100;
            BuffStrength = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Strength-";
        }
    }
    [Serializable]public class FinessePlus : StatusEffect.ItemBuff
    {
        public FinessePlus(int Amount)
        {
            Name = "Finesse+";
            EffectText = "'s Finesse rises!";
            FinalRound = 3;
            EffectChance = 100;
            // The Finesse effects use only BuffFinesse and follow the same Plus, Minus, Up and
            // Down pattern as Strength.
            BuffFinesse = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Finesse+";
        }
    }
    [Serializable]public class FinesseMinus : StatusEffect.ItemBuff
    {
        public FinesseMinus(int Amount)
        {
            Name = "Finesse-";
            EffectText = "'s Finesse falls!";
            FinalRound = 3;
            EffectChance = 100;
            BuffFinesse = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Finesse-";
        }
    }
    [Serializable]public class FinesseUp : StatusEffect.Buffing
    {
        public FinesseUp(int Amount)
        {
            Name = "Finesse Up";
            EffectText = "'s Finesse rises!";
            FinalRound = 3;
            EffectChance = 100;
            BuffFinesse = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Finesse+";
        }
    }
    [Serializable]public class FinesseDown : StatusEffect.Buffing
    {
        public FinesseDown(int Amount)
        {
            Name = "Finesse Down";
            EffectText = "'s Finesse falls!";
            FinalRound = 3;
            EffectChance = 100;
            BuffFinesse = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Finesse-";
        }
    }
    [Serializable]public class SpeedPlus : StatusEffect.ItemBuff
    {
        public SpeedPlus(int Amount)
        {
            Name = "Speed+";
            EffectText = "'s Speed rises!";
            FinalRound = 3;
            EffectChance = 100;
            // Enrage also writes this field, with a fixed -50 instead of a passed Amount.
            BuffSpeed = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Speed+";
        }
    }
    [Serializable]public class SpeedMinus : StatusEffect.ItemBuff
    {
        public SpeedMinus(int Amount)
        {
            Name = "Speed-";
            EffectText = "'s Speed falls!";
            FinalRound = 3;
            EffectChance = 100;
            BuffSpeed = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Speed-";
        }
    }
    [Serializable]public class SpeedUp : StatusEffect.Buffing
    {
        public SpeedUp(int Amount)
        {
            Name = "Speed Up";
            EffectText = "'s Speed rises!";
            FinalRound = 3;
            EffectChance = 100;
            BuffSpeed = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Speed+";
        }
    }
    [Serializable]public class SpeedDown : StatusEffect.Buffing
    {
        public SpeedDown(int Amount)
        {
            Name = "Speed Down";
            EffectText = "'s Speed falls!";
            FinalRound = 3;
            EffectChance = 100;
            BuffSpeed = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Speed-";
        }
    }
    [Serializable]public class DefensePlus : StatusEffect.ItemBuff
    {
        public DefensePlus(int Amount)
        {
            Name = "Defense+";
            EffectText = "'s Defense rises!";
            FinalRound = 3;
            EffectChance = 100;
            // Bleeding writes BuffDefense too, with a fixed -50.
            BuffDefense = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Defense+";
        }
    }
    [Serializable]public class DefenseMinus : StatusEffect.ItemBuff
    {
        public DefenseMinus(int Amount)
        {
            Name = "Defense-";
            EffectText = "'s Defense falls!";
            FinalRound = 3;
            EffectChance = 100;
            BuffDefense = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Defense-";
        }
    }
    [Serializable]public class DefenseUp : StatusEffect.Buffing
    {
        public DefenseUp(int Amount)
        {
            Name = "Defense Up";
            EffectText = "'s Defense rises!";
            FinalRound = 3;
            EffectChance = 100;
            BuffDefense = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Defense+";
        }
    }
    [Serializable]public class DefenseDown : StatusEffect.Buffing
    {
        public DefenseDown(int Amount)
        {
            Name = "Defense Down";
            EffectText = "'s Defense falls!";
            FinalRound = 3;
            EffectChance = 100;
            BuffDefense = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Defense-";
        }
    }
    [Serializable]public class CharmPlus : StatusEffect.ItemBuff
    {
        public CharmPlus(int Amount)
        {
            Name = "Charm+";
            EffectText = "'s Charm rises!";
            FinalRound = 3;
            EffectChance = 100;
            // Charm is changed only by these four Amount effects in this file.
            BuffCharm = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Charm+";
        }
    }
    [Serializable]public class CharmMinus : StatusEffect.ItemBuff
    {
        public CharmMinus(int Amount)
        {
            Name = "Charm-";
            EffectText = "'s Charm falls!";
            FinalRound = 3;
            EffectChance = 100;
            BuffCharm = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Charm-";
        }
    }
    [Serializable]public class CharmUp : StatusEffect.Buffing
    {
        public CharmUp(int Amount)
        {
            Name = "Charm Up";
            EffectText = "'s Charm rises!";
            FinalRound = 3;
            EffectChance = 100;
            BuffCharm = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Charm+";
        }
    }
    [Serializable]public class CharmDown : StatusEffect.Buffing
    {
        public CharmDown(int Amount)
        {
            Name = "Charm Down";
            EffectText = "'s Charm falls!";
            FinalRound = 3;
            EffectChance = 100;
            BuffCharm = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Charm-";
        }
    }
    [Serializable]public class CouragePlus : StatusEffect.ItemBuff
    {
        public CouragePlus(int Amount)
        {
            Name = "Courage+";
            EffectText = "'s Courage rises!";
            FinalRound = 3;
            EffectChance = 100;
            // Courage is likewise changed only by its four Amount effects.
            BuffCourage = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Courage+";
        }
    }
    [Serializable]public class CourageMinus : StatusEffect.ItemBuff
    {
        public CourageMinus(int Amount)
        {
            Name = "Courage-";
            EffectText = "'s Courage falls!";
            FinalRound = 3;
            EffectChance = 100;
            BuffCourage = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Courage-";
        }
    }
    [Serializable]public class CourageUp : StatusEffect.Buffing
    {
        public CourageUp(int Amount)
        {
            Name = "Courage Up";
            EffectText = "'s Courage rises!";
            FinalRound = 3;
            EffectChance = 100;
            BuffCourage = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Courage+";
        }
    }
    [Serializable]public class CourageDown : StatusEffect.Buffing
    {
        public CourageDown(int Amount)
        {
            Name = "Courage Down";
            EffectText = "'s Courage falls!";
            FinalRound = 3;
            EffectChance = 100;
            BuffCourage = Amount;
            CanAct = true;
            PostBattle = false;
            BattleText = "Courage-";
        }
    }
    /// <summary>
    /// Exposure sets no buff or percent values, and its CanMelee and CanMewgic match Buffing's
    /// defaults, so its type and Name are all that mark it. At FinalRound 2 it is the shortest
    /// fixed length here.
    /// </summary>
    [Serializable]public class Exposure : StatusEffect.Buffing
    {
        public Exposure()
        {
            Name = "Exposure";
            EffectText = " is exposed!";
            FinalRound = 2;
            EffectChance = 100;
            //Can act
            CanAct = true;
            CanMelee=true;
            CanMewgic=true;
            PostBattle = false;
            BattleText = "EXPOSED!";
        }
    }
    [Serializable]public class Regen : StatusEffect.Buffing
    {
        public Regen()
        {
            Name = "Regen";
            EffectText = " regens health!";
            FinalRound = 3;
            EffectChance = 100;
            CanAct = true;
            // Uses the same percent scale as Bleeding's -15, but positive; as a Buffing effect it
            // keeps TurnCycle false.
            HealthPercentChange = 15;
            PostBattle = false;
            BattleText = "Regen!";
        }
    }
    [Serializable]public class Buzzed : StatusEffect.Buffing
    {
        public Buzzed()
        {
            Name = "Buzzed";
            EffectText = " is buzzed!";
            FinalRound = 3;
            EffectChance = 100;
            CanAct = true;
            // Uses the same percent-of-MaxEffort scale as Sleep's 15; as a Buffing effect it keeps
            // TurnCycle false.
            EffortPercentChange = 15;
            PostBattle = false;
            BattleText = "Buzzed!";
        }
    }
    [Serializable]public class ElectricShield : StatusEffect.Buffing
    {
        //Electric Shield reduces Electric Ability power by half for whomever it's used on
        public ElectricShield()
        {
            Name = "Electric Shield";
            EffectText = " is shielded from electricity!";
            EffectChance = 100;
            CanAct = true;
            PostBattle = false;
            // Electric Shield sets no FinalRound and no BattleText, so they stay 0 and null. Every
            // other effect keeps the ElectricBoost of 1 its category set.
            ElectricBoost = .5f;
        }
    }
}
