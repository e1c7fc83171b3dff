/*
 * Defines every combat move and consumable-item action and the shared code that resolves them in
 * battle. Each concrete move is a small subclass of the nested abstract `ability` whose
 * constructor fills in power, cost, accuracy, type and side effects. A move runs through
 * `execute`, which charges effort, skips downed targets, rolls to hit and then calls the subclass
 * `ApplyEffect`. Attack-style subclasses send each hit to the static `FindDamage`. `FindDamage`
 * works out damage, weakness, the defender's chosen defense and critical hits, then spawns a
 * combat animation prefab carrying the results. The static `CombatManager` and `CurrentGameState`
 * are read and written throughout, so calls must happen while a battle scene and its Battle Menu
 * exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Outer container whose nested enums and classes make up the ability system; it carries no
/// per-instance state of its own, and the static `FindDamage`, `CheckForCritical` and
/// `PlayHitSound` live here so every nested class can share them.
/// </summary>
[System.Serializable]
public class Ability

{
    /// <summary>
    /// Damage category of a move: weakness entries on a combatant are matched against this value in
    /// both `checkHit` and `checkWeakness`, and `FindDamage` only runs its damage formula for the
    /// four damaging members.
    /// </summary>
    public enum abilityType
    {
        /// <summary>
        /// Used by `Run` and `Nothing`, so `FindDamage` computes no damage for them.
        /// </summary>
        None,
        /// <summary>
        /// Bludgeoning, Piercing and Slashing, together with the generic Damage member below, are
        /// the types that make `FindDamage` compute damage.
        /// </summary>
        Bludgeoning,
        Piercing,
        Slashing,
        /// <summary>
        /// Healing, StatusHeal, Status and Defense fall outside the damage formula, so `FindDamage`
        /// passes 0 damage and leaves the effect to the spawned animation, which receives the
        /// action itself.
        /// </summary>
        Healing,
        StatusHeal,
        Damage,
        Status,
        Defense
    }

    /// <summary>
    /// Who a move may be aimed at; this file only stores the value on each preset, and the caller
    /// builds the target list handed to `execute`.
    /// </summary>
    public enum targets
    {
        Any,
        OneEnemy,
        AllEnemy,
        OneAlly,
        AllAlly,
        Self,
        None
    }

    /// <summary>
    /// Chooses the stat pair in `FindDamage`: Strength is set against the target's Defense, and
    /// Charm against the target's Courage.
    /// </summary>
    public enum governingStat
    {
        Strength,
        Charm,
    }

    /// <summary>
    /// Only Electric changes behaviour: `FindDamage` multiplies Electric damage by the
    /// `ElectricBoost` of every status effect on the target.
    /// </summary>
    public enum element
    {
        Normal,
        Electric,
    }

    /// <summary>
    /// Kind of item action; outside combat `item.ApplyEffect` treats Boost as a permanent stat
    /// raise and every other value as healing.
    /// </summary>
    public enum itemUse
    {
        Heal,
        Damage,
        Effect,
        Boost,
        Status,
    }

    /// <summary>
    /// Contract met by the `execute` and `getName` methods of `ability`, which each concrete base
    /// class (`meleeAttack`, `mewgic`, `item`, `run`) declares.
    /// </summary>
    public interface IAbility
    {
        void execute(List<Combatant> targets);
        string getName();
    }

    public void Use(Combatant me, Combatant enemy, string attack)
    {
    }

    /// <summary>
    /// Base of every move. The constructor sets neutral defaults, and each subclass constructor
    /// then overwrites the fields that matter for that move. `execute` drives the shared turn
    /// logic, and the abstract `ApplyEffect` decides what each hit does.
    /// </summary>
    [System.Serializable]
    public abstract class ability
    {
        /// <summary>
        /// Combatant using the move. It is excluded from serialization, so a stored ability has no
        /// owner and must be rebuilt through `LoadAbilities` before it can run.
        /// </summary>
        [NonSerialized] protected Combatant me;
        /// <summary>
        /// When false, `execute` never calls `checkHit`, so `accuracy` has no effect on that move.
        /// </summary>
        public bool CanMiss;
        /// <summary>
        /// Base hit percentage before the speed ratio and weakness evade are applied in `checkHit`.
        /// </summary>
        public int accuracy;
        /// <summary>
        /// Effort deducted once per cast, before any target is processed, and only for `mewgic`
        /// moves.
        /// </summary>
        public int effortCost;
        /// <summary>
        /// Base strength of the move: `FindDamage` uses its square root, while items and the `run`
        /// animation pass it through unchanged.
        /// </summary>
        public int power;
        public string name;
        /// <summary>
        /// Percent chance for each added effect in `applyStatusEffect`: the roll is 0–99 and must
        /// be below this, so 100 always lands and 0 never does.
        /// </summary>
        public int addedEffectChance;
        /// <summary>
        /// Cost returned by `getCost`; nothing in this file spends it.
        /// </summary>
        public int abilityOrbCost;
        /// <summary>
        /// Name of the consumable behind an item action; `execute` looks it up to decide whether a
        /// downed target may still be affected.
        /// </summary>
        public string item;
        /// <summary>
        /// Resource names: `targetAnimation` names a prefab under Tools/CombatAnimations, and an
        /// empty value selects the CombatAnimation-Default prefab.
        /// </summary>
        public string abilityAnimation;
        public string targetAnimation;
        public string description;
        /// <summary>
        /// FMOD event path without the `event:/` prefix; `PlayHitSound` falls back to the user's
        /// default attack sound when this is null.
        /// </summary>
        public string soundEvent;
        public element element;
        /// <summary>
        /// When the battle view is mirrored, this asks the spawned animation to keep its sprite
        /// facing before the whole prefab is flipped.
        /// </summary>
        public bool KeepSpriteDirection = false;
        /// <summary>
        /// The setters are protected so that only subclass constructors decide a move's category,
        /// targeting, item use and governing stat.
        /// </summary>
        public abilityType type { get; protected set; }
        public itemUse itemUse { get; protected set; }
        public targets targets { get; protected set; }
        public governingStat stat { get; protected set; }

        /// <summary>
        /// Per-hit behaviour. `nextTriggered` tells the spawned animation whether another hit of
        /// the same cast has already claimed the turn advance.
        /// </summary>
        protected abstract void ApplyEffect(Combatant target, ability action, bool nextTriggered);

        /// <summary>
        /// Default preset: 90 accuracy, no effort, no added-effect chance and no orb cost. The
        /// `AddedEffects` and `RemovedEffects` lists already exist from their field initializers
        /// and start empty, so subclasses only add to them.
        /// </summary>
        public ability(Combatant me, string name) : this(me, name, 90, 0, null, 0, 0)
        {
        }
        /// <summary>
        /// Status effects that `applyStatusEffect` may place on a target, each rolled against
        /// `addedEffectChance`.
        /// </summary>
        public List<StatusEffect.statusEffect> AddedEffects = new List<StatusEffect.statusEffect>();
        /// <summary>
        /// Status effects a healing or status-healing move clears; RenewingGroom lists Down here to
        /// revive an ally.
        /// </summary>
        public List<StatusEffect.statusEffect> RemovedEffects = new List<StatusEffect.statusEffect>();

        //used to allow flexibility because this parent class is used for more than one child class
        public ability(Combatant me, string name, int accuracy, int effortCost,
                                                                    List<StatusEffect.statusEffect> AddedEffects, int addedEffectChance, int abilityOrbCost)
        {
            // Stores only the scalar settings; subclass constructors run after this body and
            // overwrite whatever they need.
            this.me = me;
            this.name = name;
            this.accuracy = accuracy;
            this.effortCost = effortCost;
            this.addedEffectChance = addedEffectChance;
            this.abilityOrbCost = abilityOrbCost;
        }

        //returns list of abilities ready to display
        public static List<ability> LoadAbilities(List<ability> abilities, Combatant combatant)
        {
            // Rebuilds each stored ability as a fresh instance bound to `combatant`, so `me` is
            // set again and every setting comes from the subclass constructor rather than from the
            // stored object.
            List<ability> theList = new List<ability>();



            // Order is kept, and duplicates stay duplicated. An entry whose type matches none of
            // the checks below is dropped, so a new move class must be added here to survive
            // loading.
            foreach (ability ab in abilities)
            {
                // `is` also matches subclasses, so a new class derived from one of these types
                // would be rebuilt as its parent; every type listed here currently derives
                // directly from `meleeAttack` or `mewgic`.
                if (ab is Scratch)
                {
                    theList.Add(new Scratch(combatant));
                }
                else if (ab is Bite)
                {
                    theList.Add(new Bite(combatant));
                }
                else if (ab is Pounce)
                {
                    theList.Add(new Pounce(combatant));
                }
                else if (ab is HealingLick)
                {
                    theList.Add(new HealingLick(combatant));
                }
                else if (ab is HealingLickPlus)
                {
                    theList.Add(new HealingLickPlus(combatant));
                }
                else if (ab is Sleepysong)
                {
                    theList.Add(new Sleepysong(combatant));
                }
                else if (ab is Enslashen)
                {
                    theList.Add(new Enslashen(combatant));
                }
                else if (ab is GrossLick)
                {
                    theList.Add(new GrossLick(combatant));
                }
                else if (ab is WarMeow)
                {
                    theList.Add(new WarMeow(combatant));
                }
                else if (ab is TacticalMeow)
                {
                    theList.Add(new TacticalMeow(combatant));
                }
                else if (ab is ImpatientMeow)
                {
                    theList.Add(new ImpatientMeow(combatant));
                }
                else if (ab is BraveMeow)
                {
                    theList.Add(new BraveMeow(combatant));
                }
                else if (ab is CautiousMeow)
                {
                    theList.Add(new CautiousMeow(combatant));
                }
                else if (ab is SultryMeow)
                {
                    theList.Add(new SultryMeow(combatant));
                }
                else if (ab is Envenomate)
                {
                    theList.Add(new Envenomate(combatant));
                }
                else if (ab is Lacerate)
                {
                    theList.Add(new Lacerate(combatant));
                }
                else if (ab is Peck)
                {
                    theList.Add(new Peck(combatant));
                }
                else if (ab is Swoop)
                {
                    theList.Add(new Swoop(combatant));
                }
                else if (ab is BeakDive)
                {
                    theList.Add(new BeakDive(combatant));
                }
                else if (ab is Swipe)
                {
                    theList.Add(new Swipe(combatant));
                }
                else if (ab is Roadkiller)
                {
                    theList.Add(new Roadkiller(combatant));
                }
                else if (ab is DousePaws)
                {
                    theList.Add(new DousePaws(combatant));
                }
                else if (ab is Charge)
                {
                    theList.Add(new Charge(combatant));
                }
                else if (ab is BarkingOrders)
                {
                    theList.Add(new BarkingOrders(combatant));
                }
                else if (ab is ToothyNip)
                {
                    theList.Add(new ToothyNip(combatant));
                }
                else if (ab is BALL)
                {
                    theList.Add(new BALL(combatant));
                }
                else if (ab is WALK)
                {
                    theList.Add(new WALK(combatant));
                }
                else if (ab is ChewToy)
                {
                    theList.Add(new ChewToy(combatant));
                }
                else if (ab is GlamourousPose)
                {
                    theList.Add(new GlamourousPose(combatant));
                }
                else if (ab is RazorScarf)
                {
                    theList.Add(new RazorScarf(combatant));
                }
                else if (ab is GivePaw)
                {
                    theList.Add(new GivePaw(combatant));
                }
                else if (ab is HowlCourage)
                {
                    theList.Add(new HowlCourage(combatant));
                }
                else if (ab is HowlDefense)
                {
                    theList.Add(new HowlDefense(combatant));
                }
                else if (ab is LaceratingPoke)
                {
                    theList.Add(new LaceratingPoke(combatant));
                }
                else if (ab is PoisonNick)
                {
                    theList.Add(new PoisonNick(combatant));
                }
                else if (ab is Obliterate)
                {
                    theList.Add(new Obliterate(combatant));
                }
                else if (ab is Spark)
                {
                    theList.Add(new Spark(combatant));
                }
                else if (ab is PrecisionStrike)
                {
                    theList.Add(new PrecisionStrike(combatant));
                }
                else if (ab is SavageSlash)
                {
                    theList.Add(new SavageSlash(combatant));
                }
                else if (ab is SinkTeeth)
                {
                    theList.Add(new SinkTeeth(combatant));
                }
                else if (ab is BodySmash)
                {
                    theList.Add(new BodySmash(combatant));
                }
                else if (ab is GroupPound)
                {
                    theList.Add(new GroupPound(combatant));
                }
                else if (ab is FangFlash)
                {
                    theList.Add(new FangFlash(combatant));
                }
                else if (ab is SelfCare)
                {
                    theList.Add(new SelfCare(combatant));
                }
                else if (ab is Inspire)
                {
                    theList.Add(new Inspire(combatant));
                }
                else if (ab is DevastatingMockery)
                {
                    theList.Add(new DevastatingMockery(combatant));
                }
                else if (ab is RenewingGroom)
                {
                    theList.Add(new RenewingGroom(combatant));
                }
                else if (ab is CreepyFace)
                {
                    theList.Add(new CreepyFace(combatant));
                }
                else if (ab is OmNomNom)
                {
                    theList.Add(new OmNomNom(combatant));
                }
                else if (ab is Swat)
                {
                    theList.Add(new Swat(combatant));
                }
                else if (ab is Bat)
                {
                    theList.Add(new Bat(combatant));
                }
                else if (ab is NotwithstandingClaws)
                {
                    theList.Add(new NotwithstandingClaws(combatant));
                }
            }

            // The result may be shorter than the input, and an empty input gives an empty list.
            return theList;

        }

        /// <summary>
        /// Builds a usable item action from a template: the template's type picks the class, and
        /// the actual `Item.item` supplies the power (`EffectSize`) and the name.
        /// </summary>
        public static ability ProduceAbility(ability Ability, Combatant Combatant, Item.item Item)
        {
            // Fallback when the template is none of the four item classes: a heal of power 50
            // under the given item name.
            ability realAbility = new BasicItemHeal(Combatant, 50, "OldFish");
            // Each branch reads `Item.EffectSize` and `Item.Name`, so a matching template needs a
            // non-null item.
            if (Ability is BasicItemHeal)
            {
                realAbility = new BasicItemHeal(Combatant, Item.EffectSize, Item.Name);
            }
            else if (Ability is BasicItemBoost)
            {
                realAbility = new BasicItemBoost(Combatant, Item.EffectSize, Item.Name);
            }
            else if (Ability is BasicItemDamage)
            {
                realAbility = new BasicItemDamage(Combatant, Item.EffectSize, Item.Name);
            }
            else if (Ability is BasicItemStatus)
            {
                realAbility = new BasicItemStatus(Combatant, Item.EffectSize, Item.Name);
            }
            // Ownership passes to the caller; the new action is tied to `Combatant`, not to the
            // template's owner.
            return realAbility;
        }

        /// <summary>
        /// Plays a one-shot FMOD event at the target; the target object must carry a
        /// StudioEventEmitter, because its `Event` field is used as scratch storage for the path.
        /// </summary>
        public void PlaySound(string sound, GameObject target)
        {
            // A null or empty `sound` gives exactly "event:/", which the next check treats as
            // nothing to play.
            target.GetComponent<FMODUnity.StudioEventEmitter>().Event = "event:/" + sound;
            if (target.GetComponent<FMODUnity.StudioEventEmitter>().Event != "event:/")
            {
                // The instance is released right after `start`, so FMOD frees it by itself once
                // playback ends and nothing here has to hold it.
                FMOD.Studio.EventInstance instance = FMODUnity.RuntimeManager.CreateInstance(target.GetComponent<FMODUnity.StudioEventEmitter>().Event);
                instance.start();
                instance.release();
            }
        }

        /// <summary>
        /// Runs one cast against every given target. In combat it handles effort, downed targets,
        /// hit rolls, turn advance and enemy stance changes. Outside combat it simply applies the
        /// effect to each target.
        /// </summary>
        public void execute(List<Combatant> targets)
        {
            // The game mode is compared as a plain string; any other value takes the simpler
            // non-combat path at the bottom.
            if (CurrentGameState.mode == "combat")
            {
                // Effort is charged once for the whole cast, before any miss check, so a mewgic
                // that misses every target still costs its full effort.
                if (this is mewgic)
                {
                    me.ReduceEffort(effortCost);
                }
                // Counts targets that were alive and missed; compared below with the number of
                // alive targets.
                int missCheck = 0;
                // False until one hit has been handed to `ApplyEffect` or the turn has been
                // advanced by an all-miss. The first applied hit gets false, and every later hit
                // gets true, so only one animation carries the turn advance.
                bool HoldTurn = false;
                int targetCounter = 1;
                foreach (Combatant target in targets)
                {
                    // Downed targets are skipped here. This assumes each combatant holds at most
                    // one Down entry, because `SingleOrDefault` throws if there are two.
                    if (target.StatusEffects.SingleOrDefault(r => r is StatusEffect.Down) == null)
                    {
                        // Stats are refreshed on both sides before the speed-based hit roll so
                        // that current buffs and debuffs count.
                        target.StatsRefresh();
                        me.StatsRefresh();
                        if (CanMiss)
                        {
                            // A miss shows the word, logs a message and plays a sound, but spawns
                            // no animation, so the turn has to be advanced here instead.
                            if (!checkHit(target))
                            {
                                target.DisplayDamage(target, "Miss");
                                missCheck++;
                                CombatManager.UpdateOutputs(me.Name + " attacks " + target.Name + " with " + name + " but misses!");
                                PlaySound("Battle/Attack/Miss", target.gameObject);

                                // Advances the turn only when every alive target has missed and no
                                // earlier hit claimed the turn. Example: with two alive targets,
                                // missing the first (1 of 2) waits, a hit on the second takes the
                                // turn, and a second miss (2 of 2) fires Next here.
                                if(!HoldTurn && missCheck == targets.Count(t => t.StatusEffects.SingleOrDefault(r => r is StatusEffect.Down) == null)) // targets already down are skipped
                                {
                                    CombatManager.TurnCycle.GetComponent<Animator>().SetTrigger("Next");
                                    HoldTurn = true;
                                }

                                
                                // A missed target gets no `ApplyEffect`, so no added effects or
                                // damage reach it.
                                continue;
                            }
                        }
                        // `HoldTurn` is read before it is set, so the first successful hit
                        // receives false.
                        ApplyEffect(target, this, HoldTurn);
                        if(!HoldTurn)
                        {
                            HoldTurn = true;
                        }
                        
                    }
                    else
                    {
                        // A downed target can only be affected by an item whose definition removes
                        // Down, which is how a revive item reaches a fallen ally.
                        if (this.item != null && this.item != string.Empty)
                        {
                            // This looks up the item by name each time; `ApplyEffect` runs once
                            // for every Down entry in the item's `RemovesStatus`.
                            foreach (StatusEffect.statusEffect se in Item.GetItemByName(this.item).RemovesStatus)
                            {
                                if (se is StatusEffect.Down)
                                {
                                    ApplyEffect(target, this, HoldTurn);
                                }
                            }
                        }
                    }
                }

                // An enemy that chose a new stance during its move switches to it after the cast,
                // and the manager flags make the turn cycle wait while the stance changes.
                if ((me.faction == Combatant._faction.Enemy) && (me.ChangingStance != me.CurrentStance))
                {
                    me.CurrentStance = me.ChangingStance;
                    CombatManager.HoldNext = true;
                    CombatManager.StanceChanging = true;
                }
            }
            else
            {
                // Outside combat there are no hit rolls or turn handling; every target receives
                // the effect with `nextTriggered` false.
                foreach (Combatant target in targets)
                {
                    Debug.Log("applying to target");
                    ApplyEffect(target, this, false);
                }
            }
        }

        /// <summary>
        /// Part of the `IAbility` contract; returns the display name given to the constructor.
        /// </summary>
        public string getName()
        {
            return name;
        }

        public int getCost()
        {
            return abilityOrbCost;
        }

        /// <summary>
        /// Rolls once against `addedEffectChance` and, on success, adds `Effect` to the target
        /// unless an immunity with the same `Name` exists. It also logs the result and spawns a
        /// status icon animation that shows whether the stat went up or down.
        /// </summary>
        public void applyStatusEffect(Combatant target, StatusEffect.statusEffect Effect, float count)
        {
            // The integer `Random.Range` excludes its upper bound, so the roll is 0–99. A chance
            // of 80 succeeds on rolls 0–79, which is 80%.
            int chance = UnityEngine.Random.Range(0, 100);

            if (chance < addedEffectChance)
            {
                bool immune = false;
                // Immunity is matched by effect name rather than by object, so any instance of the
                // same effect counts.
                foreach (StatusEffect.statusEffect Immunity in target.Immunities)
                {
                    if (Immunity.Name == Effect.Name)
                    {
                        immune = true;
                        target.DisplayWord(target, "IMMUNE!");
                        break;
                    }
                }

                if (!immune)
                {
                    // The given effect object itself is appended, and the target's list keeps a
                    // reference to it.
                    target.StatusEffects.Add(Effect);
                    CombatManager.UpdateOutputs(target.Name + Effect.EffectText);

                    // The status prefab is parented to the target and its prefab position reused
                    // as a local offset, so the icon sits at the same spot on every combatant.
                    GameObject image = UnityEngine.Object.Instantiate(Resources.Load("Tools/CombatAnimations/CombatAnimation-Status")) as GameObject;
                    Vector3 pos = image.transform.position;
                    image.transform.parent = target.transform;
                    image.transform.localPosition = pos;
                    image.GetComponent<StatusAnimationController>().SetIcons(Effect.Name);
                    // Buffing and ItemBuff effects play the upward animation, and every other
                    // effect plays the downward one.
                    if (Effect is StatusEffect.Buffing || Effect is StatusEffect.ItemBuff)
                    {
                        image.GetComponent<StatusAnimationController>().TriggerType = "up";
                    }
                    else
                    {
                        image.GetComponent<StatusAnimationController>().TriggerType = "down";
                    }

                    // `count` is handed straight to the animation timer.
                    image.GetComponent<StatusAnimationController>().Timer = count;
                }
            }
            else
            {
                // A failed roll shows FAILED!, while a blocked effect shows IMMUNE! above.
                target.DisplayWord(target, "FAILED!");
            }
        }

        /// <summary>
        /// Hit chance is the speed ratio times accuracy, scaled by the evade of matching weaknesses
        /// on non-player targets and clamped to 5–95. Example: speed 60 against 80 with accuracy
        /// 100 gives 75; an Evade of 0.8 makes 60, so rolls 0–59 hit.
        /// </summary>
        bool checkHit(Combatant target)
        {
            int kittenSpeed = me.StatsCurrent[me.getStat(Combatant._stat.Speed)];
            int targetSpeed = target.StatsCurrent[target.getStat(Combatant._stat.Speed)];
            // Division happens in double and is truncated to int afterwards, so 74.9 becomes 74.
            int hitChance = (int)((double)kittenSpeed / (double)targetSpeed * accuracy);

            // Weaknesses only apply to non-player targets; for players the speed ratio and clamp
            // alone decide.
            if (!target.Player)
            {
                foreach (Weakness weak in target.Weaknesses)
                {
                    if (weak.Type == type)
                    {
                        // Every weakness entry of the same type multiplies in, so two matching
                        // entries both apply.
                        hitChance = (int)(hitChance * weak.Evade);
                    }
                }
            }

            // The clamp keeps every attack at least 5% likely to hit and at most 95%.
            hitChance = Utils.Clamp(hitChance, 5, 95);


            int roll = UnityEngine.Random.Range(0, 100);

            if (roll < hitChance)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Scales damage down by the `Resist` of each weakness matching this move's type. When the
        /// attacker is one of the saved party combatants, it also raises the target's `Exposure`
        /// and, for melee attacks, sets the attacker's effort gain.
        /// </summary>
        public double checkWeakness(Combatant target, double damage)
        {
            //account for the fact that the damage will be affected by Exposure later
            if (!target.player)
            {
                foreach (Weakness wp in target.Weaknesses)
                {
                    if (wp.Type == type)
                    {
                        // Resist is a fraction of damage removed: Resist 0.25 turns 20 damage into
                        // 15. Several matching entries multiply, so two at 0.5 leave a quarter.
                        damage = damage * (1.0 - wp.Resist);



                        // Matching is by name against the saved party list, so Exposure and effort
                        // gain only come from party members attacking, not from enemies.
                        foreach (CombatantFull.CatSave cat in CurrentGameState.combatants)
                        {
                            if (cat.Name == me.Name)
                            {

                                // An Exposure of exactly 1.0 is the fully exposed state that
                                // `FindDamage` turns into a forced critical, and it no longer
                                // grows here.
                                if (target.Exposure != 1.0)
                                {

                                    // Exposure growth falls with the square root of level ×
                                    // Defense × Finesse and with Sturdiness, and rises with the
                                    // attacker's ExposureBonus. Example: level 2, Defense 10,
                                    // Finesse 5 gives sqrt(100) = 10; with bonus 1 and Sturdiness
                                    // 1 this is 32/10 = 3.2 before the weakness factor.
                                    double exposedChange = (1.0 / (Math.Sqrt(target.level * target.StatsCurrent[target.getStat(Combatant._stat.Defense)] * target.StatsCurrent[target.getStat(Combatant._stat.Finesse)]))) * me.ExposureBonus / target.Sturdiness * 32;
                                    // The weakness factor is ((1 − Resist) × Evade) squared, so
                                    // Resist 0.5 and Evade 1 scale the growth by 0.25.
                                    double change = ((1.0 - wp.Resist) * wp.Evade) * ((1.0 - wp.Resist) * wp.Evade) * exposedChange;

                                    target.Exposure += change;
                                }

                                // Melee attacks also refill effort. The same growth value is
                                // scaled by half of MaxEffort, with ±5% randomness.
                                if (this is meleeAttack)
                                {
                                    double exposedChange = (1.0 / (Math.Sqrt(target.level * target.StatsCurrent[target.getStat(Combatant._stat.Defense)] * target.StatsCurrent[target.getStat(Combatant._stat.Finesse)]))) * me.ExposureBonus / target.Sturdiness * 32;
                                    double change = ((1.0 - wp.Resist) * wp.Evade) * ((1.0 - wp.Resist) * wp.Evade) * exposedChange;
                                    change = me.MaxEffort * change * UnityEngine.Random.Range(0.95f, 1.05f) / 2.0;
                                    // The gain is truncated to int and never drops below 1, so any
                                    // melee hit on a matching weakness grants at least one effort
                                    // point.
                                    if ((int)change < 1)
                                    {
                                        change = 1;
                                    }

                                    // Stored on the attacker rather than applied, so it is used
                                    // later by code outside this method.
                                    me.EffortToIncrease = (int)change;
                                }

                            }
                        }
                    }
                }
            }

            return damage;
        }

        /// <summary>
        /// Rolls a dodge when the defender picked Dodge. The chance is 5 unless the attacker `me`
        /// is in the Cautious stance, in which case `me.Dodge` is used and the target is marked as
        /// having defended correctly.
        /// </summary>
        public bool checkDodge(Combatant target)
        {
            int roll = UnityEngine.Random.Range(0, 100);
            double DodgeChance = 5;
            bool dodged = false;

            // The stance checked is the one of the ability's user, matching the enemy stance
            // switch at the end of `execute`.
            if (me.CurrentStance == CombatantFull.stance.Cautious)
            {
                DodgeChance = me.Dodge;
                target.DefendingCorrectly = true;
            }
            else
            {
                target.DefendingCorrectly = false;
            }

            // Uses the same 0–99 roll as the hit check: a chance of 30 dodges on rolls 0–29.
            if (roll < DodgeChance)
            {
                CombatManager.UpdateOutputs(target.Name + " dodged " + me.Name + "'s " + name + " attack!");
                PlaySound("Battle/Attack/Miss", target.gameObject);
                dodged = true;
                target.DisplayDamage(target, "Dodge!");
            }
            else
            {
                CombatManager.UpdateOutputs(target.Name + " fails to dodge " + me.Name + "'s " + name + " attack!");
            }
            return dodged;
        }

        //Reduce damage by a percentage
        public double checkGuard(Combatant target, double damage)
        {
            // Guard always reduces damage, by a percentage: 5% by default, or `me.Guard` percent
            // when the attacker is in Balanced stance.
            double GuardChance = 5;

            if (me.CurrentStance == CombatantFull.stance.Balanced)
            {
                GuardChance = me.Guard;
                target.DefendingCorrectly = true;
                target.DisplayDamage(target, "Guard!");
            }
            else
            {
                target.DefendingCorrectly = false;
            }
            // Example: a Guard of 40 turns 20 damage into 20 × 0.6 = 12, while the default of 5
            // gives 19.
            damage = damage * (1 - (GuardChance / 100));
            // The guard message and sound are produced on every guard, whatever the stance.
            CombatManager.UpdateOutputs(target.Name + " guards " + me.Name + "'s " + name + " attack!");
            PlaySound("Battle/Attack/Miss", target.gameObject);
            return damage;
        }

        //reduce damage by half
        public bool checkParry(Combatant target)
        {
            // A parry succeeds on a roll below 5, or below `me.Parry` when the attacker is in
            // Reckless stance. On success `FindDamage` turns the attack back on its user at half
            // damage.
            int roll = UnityEngine.Random.Range(0, 100);
            double ParryChance = 5;
            bool parried = false;
            if (me.CurrentStance == CombatantFull.stance.Reckless)
            {
                ParryChance = me.Parry;
                target.DefendingCorrectly = true;

            }
            else
            {
                target.DefendingCorrectly = false;
            }

            if (roll < ParryChance)
            {
                CombatManager.UpdateOutputs(target.Name + " parries " + me.Name + "'s " + name + " attack!");
                // Both sides get parry animation triggers: the defender swings and the attacker
                // plays the hit reaction.
                target.gameObject.transform.GetComponentInChildren<Animator>().SetTrigger("IsParry1");
                target.DisplayDamage(target, "Parry!");
                me.gameObject.transform.GetComponentInChildren<Animator>().SetTrigger("IsHitParry");
                PlaySound("Battle/Attack/Miss", target.gameObject);
                parried = true;
            }
            else
            {
                CombatManager.UpdateOutputs(target.Name + " fails to parry " + me.Name + "'s " + name + " attack!");
            }
            return parried;
        }


    }

    /// <summary>
    /// Standard attack that costs no effort by default and whose every hit goes through
    /// `FindDamage`; its presets override power, accuracy, type and animation.
    /// </summary>
    [System.Serializable]
    public class meleeAttack : ability, IAbility
    {
        /// <summary>
        /// Item is set to empty so that `execute` never looks up an item for a downed target.
        /// </summary>
        public meleeAttack(Combatant me, string name) : base(me, name)
        {
            abilityAnimation = "AttackGeneric";
            element = element.Normal;
            item = string.Empty;
            targetAnimation = string.Empty;
        }

        /// <summary>
        /// `action` is always the ability itself when called from `execute`, and `FindDamage` may
        /// replace it with a Dodge or Parry action.
        /// </summary>
        protected override void ApplyEffect(Combatant target, ability action, bool nextTriggered)
        {
            FindDamage(me, target, action, nextTriggered);
        }
    }

    /// <summary>
    /// Same hit path as `meleeAttack`, but `execute` deducts `effortCost` from the user on every
    /// cast.
    /// </summary>
    [System.Serializable]
    public class mewgic : ability, IAbility
    {
        public mewgic(Combatant me, string name) : base(me, name)
        {
            abilityAnimation = "MewgicGeneric";
            element = element.Normal;
            item = string.Empty;
            targetAnimation = string.Empty;
        }

        protected override void ApplyEffect(Combatant target, ability action, bool nextTriggered)
        {
            FindDamage(me, target, action, nextTriggered);
        }
    }

    /// <summary>
    /// Consumable use. In combat it only spawns an animation carrying the item's power, and out of
    /// combat it changes stats or health directly.
    /// </summary>
    [System.Serializable]
    public class item : ability, IAbility
    {
        public item(Combatant me, string name) : base(me, name)
        {

        }

        /// <summary>
        /// The item definition, used outside combat to find which stat a Boost raises.
        /// </summary>
        public Item.item TheItem;

        protected override void ApplyEffect(Combatant target, ability action, bool nextTriggered)
        {
            // The combat branch applies no numbers itself; power, target and user go to the
            // spawned animation with critical and exposure both off.
            if (CurrentGameState.mode == "combat")
            {
                GameObject combatAnimation;
                // An empty `targetAnimation` falls back to the default prefab; the item presets
                // below always leave it empty.
                if (action.targetAnimation == string.Empty)
                {
                    combatAnimation = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Tools/CombatAnimations/CombatAnimation-Default"));
                }
                else
                {
                    combatAnimation = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Tools/CombatAnimations/" + action.targetAnimation));
                }
                GameObject adjuster = null;
                // The last child named PositionAdjuster found wins; only `FindDamage` goes on to
                // use it.
                Transform[] transforms = combatAnimation.GetComponentsInChildren<Transform>();
                foreach (Transform t in transforms)
                {
                    if (t.name == "PositionAdjuster")
                    {
                        adjuster = t.gameObject;
                    }
                }

                // The prefab's own position becomes its local offset under the target's parent,
                // which puts it beside the target in the battle layout.
                Vector3 destination = combatAnimation.transform.position;
                combatAnimation.transform.parent = target.transform.parent;
                combatAnimation.transform.localPosition = destination;

                // When the view is mirrored, the x scale is negated. KeepSpriteDirection is called
                // first so the animation can counter the flip on its sprite.
                if (CombatManager.toFlip)
                {
                    if (action.KeepSpriteDirection)
                    {
                        combatAnimation.GetComponent<CombatAnimation>().KeepSpriteDirection();
                    }
                    combatAnimation.transform.localScale = new Vector3(-combatAnimation.transform.localScale.x, combatAnimation.transform.localScale.y,
                                                                    combatAnimation.transform.localScale.z);
                }

                combatAnimation.GetComponent<CombatAnimation>().action = action;
                // Items send raw `power` as the damage value, with no stat ratio, randomness or
                // weakness.
                combatAnimation.GetComponent<CombatAnimation>().damage = power;
                combatAnimation.GetComponent<CombatAnimation>().target = target;
                combatAnimation.GetComponent<CombatAnimation>().me = me;
                combatAnimation.GetComponent<CombatAnimation>().critical = false;
                combatAnimation.GetComponent<CombatAnimation>().triggerExposed = false;
                combatAnimation.GetComponent<CombatAnimation>().NextTurn = nextTriggered;
            }
            else
            {
                Debug.Log("in item apply");
                // A Boost permanently adds `power` to the stat named by the item. Heal, Damage and
                // Status items all fall to `IncreaseHealth` here.
                if (action.itemUse == itemUse.Boost)
                    target.StatsPermaBoost[target.getStat(TheItem.StatAffected)] += action.power;
                else
                    target.IncreaseHealth(action.power);
            }
        }
    }

    /// <summary>
    /// Escape attempt. It succeeds only if every living enemy is slower than a randomly scaled copy
    /// of the runner's speed.
    /// </summary>
    [System.Serializable]
    public class run : ability, IAbility
    {
        public run(Combatant me, string name) : base(me, name)
        {
            item = string.Empty;
        }

        protected override void ApplyEffect(Combatant target, ability action, bool nextTriggered)
        {
            // Only enemies with health above zero are counted. With none left, both counters stay
            // 0 and the run succeeds.
            int enemiesStrong = 0;
            int totalEnemies = 0;
            foreach (Combatant enemy in CombatManager.enemies)
            {
                //determine if this enemy is weaker than player

                if (enemy.Health > 0)
                {
                    totalEnemies++;
                    // A fresh multiplier between 0.5 and 1.5 is drawn for each enemy. Example:
                    // runner speed 40 against enemy speed 50 needs a multiplier above 1.25, which
                    // happens about a quarter of the time.
                    if (enemy.StatsCurrent[enemy.getStat(Combatant._stat.Speed)] < (UnityEngine.Random.Range(.5f, 1.5f) * me.StatsCurrent[me.getStat(Combatant._stat.Speed)]))
                    {
                        enemiesStrong++;
                    }
                }
            }

            // Success sets the manager's running flag and spawns the animation, which also carries
            // the turn advance through `nextTriggered`.
            if (enemiesStrong == totalEnemies)
            {
                CombatManager.UpdateOutputs(me.Name + " manages to run!");
                CombatManager.running = true;

                GameObject combatAnimation;
                if (action.targetAnimation == string.Empty)
                {
                    combatAnimation = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Tools/CombatAnimations/CombatAnimation-Default"));
                }
                else
                {
                    combatAnimation = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Tools/CombatAnimations/" + action.targetAnimation));
                }
                GameObject adjuster = null;
                Transform[] transforms = combatAnimation.GetComponentsInChildren<Transform>();
                foreach (Transform t in transforms)
                {
                    if (t.name == "PositionAdjuster")
                    {
                        adjuster = t.gameObject;
                    }
                }

                Vector3 destination = combatAnimation.transform.position;
                combatAnimation.transform.parent = target.transform.parent;
                combatAnimation.transform.localPosition = destination;

                if (CombatManager.toFlip)
                {
                    if (action.KeepSpriteDirection)
                    {
                        combatAnimation.GetComponent<CombatAnimation>().KeepSpriteDirection();
                    }
                    combatAnimation.transform.localScale = new Vector3(-combatAnimation.transform.localScale.x, combatAnimation.transform.localScale.y,
                                                                    combatAnimation.transform.localScale.z);
                }

                combatAnimation.GetComponent<CombatAnimation>().action = action;
                combatAnimation.GetComponent<CombatAnimation>().damage = power;
                combatAnimation.GetComponent<CombatAnimation>().target = target;
                combatAnimation.GetComponent<CombatAnimation>().me = me;
                combatAnimation.GetComponent<CombatAnimation>().critical = false;
                combatAnimation.GetComponent<CombatAnimation>().triggerExposed = false;
                combatAnimation.GetComponent<CombatAnimation>().NextTurn = nextTriggered;
            }
            else
            {
                CombatManager.UpdateOutputs(me.Name + " fails to run!");
                PlaySound("Battle/Battle Menu/Run Fail", target.gameObject);
                // A failed run spawns no animation, so the turn is advanced directly unless an
                // earlier hit of this cast already claimed it.
                if (!nextTriggered)
                {
                    CombatManager.TurnCycle.GetComponent<Animator>().SetTrigger("Next");
                }
            }

        }
    }

    [System.Serializable]
    public class Dodge : meleeAttack
    {
        public Dodge(Combatant me) : base(me, "Dodge")
        {
            this.type = abilityType.Defense;
        }

    }

    [System.Serializable]
    public class Guard : meleeAttack
    {
        public Guard(Combatant me) : base(me, "Guard")
        {
            this.type = abilityType.Defense;
        }

    }

    [System.Serializable]
    public class Parry : meleeAttack
    {
        public Parry(Combatant me) : base(me, "Parry")
        {
            this.type = abilityType.Defense;
        }

    }

    //meleeAttack Scratch presets

    [System.Serializable]
    public class Pounce : meleeAttack
    {
        /// <summary>
        /// Basic melee moves: power 45 gives sqrt(45) ≈ 6.7 in `FindDamage`, and 100 accuracy is
        /// then scaled by the speed ratio and clamped to 95.
        /// </summary>
        public Pounce(Combatant me) : base(me, "Pounce")
        {
            this.power = 45;
            this.effortCost = 0;
            this.accuracy = 100;
            this.type = abilityType.Bludgeoning;
            this.targets = targets.OneEnemy;
            this.description = "Hit one enemy with a bludgeoning pounce.";
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Pounce";
        }
    }

    [System.Serializable]
    public class Bite : meleeAttack
    {
        public Bite(Combatant me) : base(me, "Bite")
        {
            this.power = 45;
            this.effortCost = 0;
            this.accuracy = 100;
            this.type = abilityType.Piercing;
            this.targets = targets.OneEnemy;
            this.description = "Hit one enemy with a piercing bite.";
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Bite";
        }
    }

    [System.Serializable]
    public class Scratch : meleeAttack
    {
        public Scratch(Combatant me) : base(me, "Scratch")
        {
            this.power = 45;
            this.effortCost = 0;
            this.accuracy = 100;
            this.type = abilityType.Slashing;
            this.targets = targets.OneEnemy;
            this.description = "Hit one enemy with a slashing scratch.";
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Scratch";
        }

    }

    /// <summary>
    /// Healing type, so `FindDamage` computes no damage and the animation receives this action with
    /// power 25. CanMiss is false, so it always reaches its target.
    /// </summary>
    [System.Serializable]
    public class HealingLick : mewgic
    {
        public HealingLick(Combatant me) : base(me, "Healing Lick")
        {
            this.type = abilityType.Healing;
            this.power = 25;
            this.targets = targets.OneAlly;
            this.effortCost = 5;
            this.abilityOrbCost = 150;
            this.description = "Heal one ally with a comforting lick.";
            this.stat = governingStat.Charm;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-Healing Lick";
        }
    }

    /// <summary>
    /// Same as HealingLick but aimed at all allies with power 50. `execute` charges the 10 effort
    /// once, not per ally.
    /// </summary>
    [System.Serializable]
    public class HealingLickPlus : mewgic
    {
        public HealingLickPlus(Combatant me) : base(me, "Healing Lick +")
        {
            this.type = abilityType.Healing;
            this.power = 50;
            this.targets = targets.AllAlly;
            this.effortCost = 10;
            this.abilityOrbCost = 150;
            this.description = "Heal all allies with a comforting lick.";
            this.stat = governingStat.Charm;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-Healing Lick";
        }
    }

    /// <summary>
    /// The Meow presets share one pattern: Status type, 100% added-effect chance, one buff for all
    /// allies. Each ally still goes through the immunity check in `applyStatusEffect`.
    /// </summary>
    [System.Serializable]
    public class WarMeow : mewgic
    {
        public WarMeow(Combatant me) : base(me, "War Meow")
        {
            this.type = abilityType.Status;
            this.power = 0;
            this.effortCost = 6;
            this.abilityOrbCost = 150;
            this.addedEffectChance = 100;
            this.AddedEffects.Add(new StatusEffect.StrengthUp(50));
            this.targets = targets.AllAlly;
            this.description = "Boosts all allies' Strength for a while.";
            this.stat = governingStat.Charm;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-War Meow";
        }
    }

    [System.Serializable]
    public class TacticalMeow : mewgic
    {
        public TacticalMeow(Combatant me) : base(me, "Tactical Meow")
        {
            this.type = abilityType.Status;
            this.power = 0;
            this.effortCost = 6;
            this.abilityOrbCost = 150;
            this.addedEffectChance = 100;
            this.AddedEffects.Add(new StatusEffect.FinesseUp(10));
            this.targets = targets.AllAlly;
            this.description = "Boosts all allies' Finesse for a while.";
            this.stat = governingStat.Charm;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-Tactical Meow";
        }
    }

    [System.Serializable]
    public class ImpatientMeow : mewgic
    {
        public ImpatientMeow(Combatant me) : base(me, "Impatient Meow")
        {
            this.type = abilityType.Status;
            this.power = 0;
            this.effortCost = 6;
            this.abilityOrbCost = 150;
            this.addedEffectChance = 100;
            this.AddedEffects.Add(new StatusEffect.SpeedUp(50));
            this.targets = targets.AllAlly;
            this.description = "Boosts all allies' Speed for a while.";
            this.stat = governingStat.Charm;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-Impatient Meow";
        }
    }

    [System.Serializable]
    public class CautiousMeow : mewgic
    {
        public CautiousMeow(Combatant me) : base(me, "Cautious Meow")
        {
            this.type = abilityType.Status;
            this.power = 0;
            this.effortCost = 6;
            this.abilityOrbCost = 150;
            this.addedEffectChance = 100;
            this.AddedEffects.Add(new StatusEffect.DefenseUp(50));
            this.targets = targets.AllAlly;
            this.description = "Boosts all allies' Defense for a while.";
            this.stat = governingStat.Charm;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-Cautious Meow";
        }
    }

    [System.Serializable]
    public class SultryMeow : mewgic
    {
        public SultryMeow(Combatant me) : base(me, "Sultry Meow")
        {
            this.type = abilityType.Status;
            this.power = 0;
            this.effortCost = 6;
            this.abilityOrbCost = 150;
            this.addedEffectChance = 100;
            this.AddedEffects.Add(new StatusEffect.CharmUp(50));
            this.targets = targets.AllAlly;
            this.description = "Boosts all allies' Charm for a while.";
            this.stat = governingStat.Charm;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-Sultry Meow";
        }
    }

    [System.Serializable]
    public class BraveMeow : mewgic
    {
        public BraveMeow(Combatant me) : base(me, "Brave Meow")
        {
            this.type = abilityType.Status;
            this.power = 0;
            this.effortCost = 6;
            this.addedEffectChance = 100;
            this.abilityOrbCost = 150;
            this.AddedEffects.Add(new StatusEffect.CourageUp(50));
            this.targets = targets.AllAlly;
            this.description = "Boosts all allies' Courage for a while.";
            this.stat = governingStat.Charm;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-Brave Meow";
        }
    }

    /// <summary>
    /// Power 99999 gives sqrt ≈ 316 in `FindDamage`, far above the 6.7 of a 45-power move. CanMiss
    /// is false, so the accuracy is never rolled.
    /// </summary>
    [System.Serializable]
    public class Obliterate : mewgic
    {
        public Obliterate(Combatant me) : base(me, "Obliterate")
        {
            this.power = 99999;
            this.effortCost = 1;
            this.accuracy = 100;
            this.type = abilityType.Damage;
            this.targets = targets.OneEnemy;
            this.description = "Obliterates one enemy. Testing purposes only.";
            this.stat = governingStat.Strength;
            CanMiss = false;
        }
    }

    /// <summary>
    /// CanMiss is false, so the 80 accuracy is never rolled; only the 80% added-effect chance
    /// decides whether Sleep lands.
    /// </summary>
    [System.Serializable]
    public class Sleepysong : mewgic
    {
        public Sleepysong(Combatant me) : base(me, "Sleepysong")
        {
            this.power = 0;
            this.effortCost = 5;
            this.accuracy = 80;
            this.type = abilityType.Status;
            this.addedEffectChance = 80;
            this.abilityOrbCost = 150;
            this.targets = targets.OneEnemy;
            this.AddedEffects.Add(new StatusEffect.Sleep());
            this.description = "Ease an enemy into sleep with an ancient cat lullaby.";
            this.stat = governingStat.Charm;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-SleepySong";
            this.KeepSpriteDirection = true;
        }
    }

    /// <summary>
    /// Damage type with CanMiss true: it must pass `checkHit` with accuracy 80, then Distracted
    /// lands on rolls 0–79.
    /// </summary>
    [System.Serializable]
    public class GrossLick : mewgic
    {
        public GrossLick(Combatant me) : base(me, "Gross Lick")
        {
            this.power = 20;
            this.effortCost = 7;
            this.accuracy = 80;
            this.type = abilityType.Damage;
            this.addedEffectChance = 80;
            this.AddedEffects.Add(new StatusEffect.Distracted());
            this.abilityOrbCost = 150;
            this.targets = targets.OneEnemy;
            this.description = "Distract an enemy with your sloppy saliva.";
            this.stat = governingStat.Charm;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Gross Lick";
        }
    }

    [System.Serializable]
    public class PoisonNick : mewgic
    {
        public PoisonNick(Combatant me) : base(me, "Poison Nick")
        {
            this.power = 20;
            this.effortCost = 7;
            this.accuracy = 100;
            this.type = abilityType.Damage;
            this.addedEffectChance = 80;
            this.AddedEffects.Add(new StatusEffect.Poison());
            this.abilityOrbCost = 150;
            this.targets = targets.OneEnemy;
            this.description = "Poison an enemy with a small nick.";
            this.stat = governingStat.Charm;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Poison Nick";
        }
    }

    /// <summary>
    /// Hits all enemies; each living enemy gets its own hit roll, and power 160 gives sqrt ≈ 12.6
    /// per hit.
    /// </summary>
    [System.Serializable]
    public class Enslashen : mewgic
    {
        public Enslashen(Combatant me) : base(me, "Enslashen")
        {
            this.power = 160;
            this.effortCost = 9;
            this.accuracy = 85;
            this.type = abilityType.Slashing;
            this.abilityOrbCost = 150;
            this.targets = targets.AllEnemy;
            this.description = "Damage all enemies with a multi-target scratch attack.";
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Enslashen";
        }
    }

    /// <summary>
    /// Low power 5 (sqrt ≈ 2.2) paired with a 95% Bleeding chance, so most of its value comes from
    /// the status.
    /// </summary>
    [System.Serializable]
    public class Lacerate : mewgic
    {
        public Lacerate(Combatant me) : base(me, "Lacerate")
        {
            this.power = 5;
            this.effortCost = 10;
            this.accuracy = 95;
            this.type = abilityType.Damage;
            this.abilityOrbCost = 150;
            this.targets = targets.OneEnemy;
            this.addedEffectChance = 95;
            this.AddedEffects.Add(new StatusEffect.Bleeding());
            this.description = "High chance of inflicting Bleed upon one enemy.";
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Lacerate";
        }
    }

    [System.Serializable]
    public class LaceratingPoke : mewgic
    {
        public LaceratingPoke(Combatant me) : base(me, "Lacerating Poke")
        {
            this.power = 50;
            this.effortCost = 10;
            this.accuracy = 95;
            this.type = abilityType.Damage;
            this.abilityOrbCost = 1500;
            this.targets = targets.OneEnemy;
            this.addedEffectChance = 95;
            this.AddedEffects.Add(new StatusEffect.Bleeding());
            this.description = "High chance of inflicting Bleed upon one enemy.";
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Lacerating Poke";
        }
    }

    [System.Serializable]
    public class Envenomate : mewgic
    {
        public Envenomate(Combatant me) : base(me, "Envenomate")
        {
            this.power = 10;
            this.effortCost = 6;
            this.accuracy = 95;
            this.type = abilityType.Damage;
            this.abilityOrbCost = 150;
            this.targets = targets.OneEnemy;
            this.addedEffectChance = 95;
            this.AddedEffects.Add(new StatusEffect.Poison());
            this.description = "High chance of Poisoning one enemy.";
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Envenomate";
        }
    }

    /// <summary>
    /// CanMiss is false, so `execute` skips `checkHit` entirely, whatever the speeds.
    /// </summary>
    [System.Serializable]
    public class PrecisionStrike : mewgic
    {
        public PrecisionStrike(Combatant me) : base(me, "Precision Strike")
        {
            this.CanMiss = false;
            this.accuracy = 100;
            this.effortCost = 10;
            this.power = 20;
            this.type = abilityType.Damage;
            this.addedEffectChance = 0;
            this.targets = targets.OneEnemy;
            this.stat = governingStat.Strength;
            this.description = "Using a cat's heightened senses, this precise attack is guaranteed to hit.";
            this.targetAnimation = "CombatAnimation-Precision Strike";
        }
    }

    [System.Serializable]
    public class SavageSlash : mewgic
    {
        public SavageSlash(Combatant me) : base(me, "Savage Slash")
        {
            this.CanMiss = true;
            this.accuracy = 80;
            this.effortCost = 7;
            this.power = 180;
            this.type = abilityType.Slashing;
            this.addedEffectChance = 0;
            this.targets = targets.OneEnemy;
            this.stat = governingStat.Strength;
            this.description = "Need something a little more powerful than a regular slash?";
            this.targetAnimation = "CombatAnimation-Savage Slash";
        }
    }

    [System.Serializable]
    public class SinkTeeth : mewgic
    {
        public SinkTeeth(Combatant me) : base(me, "Sink Teeth")
        {
            this.CanMiss = true;
            this.accuracy = 70;
            this.effortCost = 7;
            this.power = 90;
            this.type = abilityType.Piercing;
            this.addedEffectChance = 0;
            this.targets = targets.OneEnemy;
            this.stat = governingStat.Strength;
            this.description = "Get your teeth deep in your enemies for stinging piercing damage.";
            this.targetAnimation = "CombatAnimation-Sink Teeth";
        }
    }

    [System.Serializable]
    public class BodySmash : mewgic
    {
        public BodySmash(Combatant me) : base(me, "Body Smash")
        {
            this.CanMiss = true;
            this.accuracy = 90;
            this.effortCost = 5;
            this.power = 180;
            this.type = abilityType.Bludgeoning;
            this.addedEffectChance = 0;
            this.targets = targets.OneEnemy;
            this.stat = governingStat.Strength;
            this.description = "Smash the enemy good with your catly might!";
            this.targetAnimation = "CombatAnimation-Body Smash";
        }
    }

    [System.Serializable]
    public class GroupPound : mewgic
    {
        public GroupPound(Combatant me) : base(me, "Group Pound")
        {
            this.CanMiss = true;
            this.accuracy = 90;
            this.effortCost = 9;
            this.power = 60;
            this.type = abilityType.Bludgeoning;
            this.addedEffectChance = 0;
            this.targets = targets.AllEnemy;
            this.stat = governingStat.Strength;
            this.description = "Deliver a strong, bludgeoning pounding to all enemies!";
            this.targetAnimation = "CombatAnimation-Group Pound";
        }
    }

    [System.Serializable]
    public class FangFlash : mewgic
    {
        public FangFlash(Combatant me) : base(me, "Fang Flash")
        {
            this.CanMiss = true;
            this.accuracy = 85;
            this.effortCost = 10;
            this.power = 25;
            this.type = abilityType.Piercing;
            this.addedEffectChance = 0;
            this.targets = targets.AllEnemy;
            this.stat = governingStat.Strength;
            this.description = "Give all enemies a tour of your piercing teeth!";
            this.targetAnimation = "CombatAnimation-Fang Flash";
        }
    }

    /// <summary>
    /// Lists four statuses in `RemovedEffects` for clearing and has power 20; Healing type means
    /// `FindDamage` passes the action on without computing damage.
    /// </summary>
    [System.Serializable]
    public class SelfCare : mewgic
    {
        public SelfCare(Combatant me) : base(me, "Self Care")
        {
            this.CanMiss = false;
            this.accuracy = 100;
            this.effortCost = 9;
            this.power = 20;
            this.type = abilityType.Healing;
            this.addedEffectChance = 100;
            this.RemovedEffects.Add(new StatusEffect.Sleep());
            this.RemovedEffects.Add(new StatusEffect.Poison());
            this.RemovedEffects.Add(new StatusEffect.Bleeding());
            this.RemovedEffects.Add(new StatusEffect.Distracted());
            this.targets = targets.OneAlly;
            this.stat = governingStat.Charm;
            this.description = "Take care of yourself. Heals Sleep, Poison, Bleeding, and Distracted — plus a little HP!";
            this.targetAnimation = "CombatAnimation-Self Care";
            KeepSpriteDirection = true;
        }
    }

    /// <summary>
    /// Six buffs, each rolled separately at 100% and each checked against immunities by name.
    /// </summary>
    [System.Serializable]
    public class Inspire : mewgic
    {
        public Inspire(Combatant me) : base(me, "Inspire")
        {
            this.CanMiss = false;
            this.accuracy = 100;
            this.effortCost = 9;
            this.power = 0;
            this.type = abilityType.Status;
            this.addedEffectChance = 100;
            this.AddedEffects.Add(new StatusEffect.StrengthUp(50));
            this.AddedEffects.Add(new StatusEffect.DefenseUp(50));
            this.AddedEffects.Add(new StatusEffect.SpeedUp(50));
            this.AddedEffects.Add(new StatusEffect.FinesseUp(50));
            this.AddedEffects.Add(new StatusEffect.CharmUp(50));
            this.AddedEffects.Add(new StatusEffect.CourageUp(50));
            this.targets = targets.OneAlly;
            this.stat = governingStat.Charm;
            this.description = "Has there ever been a feline as fine as you? Give a quick boost to all stats of yourself or an ally.";
            this.targetAnimation = "CombatAnimation-Inspire";
            KeepSpriteDirection = true;
        }
    }

    /// <summary>
    /// Charm-based damage (Charm against Courage) plus six debuffs, each rolled separately at 90%.
    /// </summary>
    [System.Serializable]
    public class DevastatingMockery : mewgic
    {
        public DevastatingMockery(Combatant me) : base(me, "Devastating Mockery")
        {
            this.CanMiss = true;
            this.accuracy = 90;
            this.effortCost = 9;
            this.power = 50;
            this.type = abilityType.Damage;
            this.addedEffectChance = 90;
            this.AddedEffects.Add(new StatusEffect.StrengthDown(50));
            this.AddedEffects.Add(new StatusEffect.DefenseDown(50));
            this.AddedEffects.Add(new StatusEffect.SpeedDown(50));
            this.AddedEffects.Add(new StatusEffect.FinesseDown(50));
            this.AddedEffects.Add(new StatusEffect.CharmDown(50));
            this.AddedEffects.Add(new StatusEffect.CourageDown(50));
            this.targets = targets.OneEnemy;
            this.stat = governingStat.Charm;
            this.description = "You're known throughout the land for your (literally) biting wit. Devastate your enemy with your words, reduce all their stats, and do a little damage on top.";
            this.targetAnimation = "CombatAnimation-Devastating Mockery";
            KeepSpriteDirection = true;
        }
    }

    /// <summary>
    /// Removing Down is what lets this move target a fallen ally. `execute` itself skips downed
    /// targets unless an item that removes Down is involved, so this move relies on its
    /// `RemovedEffects` entry being handled elsewhere.
    /// </summary>
    [System.Serializable]
    public class RenewingGroom : mewgic
    {
        public RenewingGroom(Combatant me) : base(me, "Renewing Groom")
        {
            this.CanMiss = false;
            this.accuracy = 100;
            this.effortCost = 15;
            this.power = 0;
            this.type = abilityType.StatusHeal;
            this.addedEffectChance = 100;
            this.RemovedEffects.Add(new StatusEffect.Down());
            this.targets = targets.OneAlly;
            this.stat = governingStat.Charm;
            this.description = "With your caring grooming, one ally returns to the fray.";
            this.targetAnimation = "CombatAnimation-Renewing Groom";
        }
    }

    /// <summary>
    /// The hit must pass `checkHit` before the 60% Distracted roll.
    /// </summary>
    [System.Serializable]
    public class CreepyFace : mewgic
    {
        public CreepyFace(Combatant me) : base(me, "CreepyFace")
        {
            this.CanMiss = true;
            this.accuracy = 100;
            this.effortCost = 9;
            this.power = 0;
            this.type = abilityType.Status;
            this.addedEffectChance = 60;
            this.AddedEffects.Add(new StatusEffect.Distracted());
            this.targets = targets.OneEnemy;
            this.stat = governingStat.Charm;
            this.description = "With cuteness comes incredible potential for creepiness. You may even distract an enemy from attacking!";
            this.targetAnimation = "CombatAnimation-CreepyFace";
        }
    }

    /// <summary>
    /// Power 0 gives sqrt(0) = 0, so the formula yields 0 damage even on a hit; only a critical
    /// bonus, being a multiple of damage, cannot raise it either.
    /// </summary>
    [System.Serializable]
    public class OmNomNom : mewgic
    {
        public OmNomNom(Combatant me) : base(me, "Om Nom Nom")
        {
            this.CanMiss = true;
            this.accuracy = 100;
            this.effortCost = 9;
            this.power = 0;
            this.type = abilityType.Damage;
            this.addedEffectChance = 0;
            this.targets = targets.AllEnemy;
            this.stat = governingStat.Charm;
            this.description = "Go on, give each enemy a little nibble!";
            this.targetAnimation = "CombatAnimation-Om Nom Nom";
        }
    }

    [System.Serializable]
    public class Swat : mewgic
    {
        public Swat(Combatant me) : base(me, "Swat")
        {
            this.CanMiss = true;
            this.accuracy = 100;
            this.effortCost = 5;
            this.power = 60;
            this.type = abilityType.Damage;
            this.addedEffectChance = 100;
            this.AddedEffects.Add(new StatusEffect.CharmDown(50));
            this.targets = targets.OneEnemy;
            this.stat = governingStat.Charm;
            this.description = "Take that paw. Now, slowly, walk up to the enemy, stare it in the eye, and swat it. Do some damage, and lower their Charm.";
            this.targetAnimation = "CombatAnimation-Swat";
        }
    }

    [System.Serializable]
    public class Bat : mewgic
    {
        public Bat(Combatant me) : base(me, "Bat")
        {
            this.CanMiss = true;
            this.accuracy = 100;
            this.effortCost = 5;
            this.power = 45;
            this.type = abilityType.Damage;
            this.addedEffectChance = 100;
            this.AddedEffects.Add(new StatusEffect.StrengthDown(50));
            this.targets = targets.OneEnemy;
            this.stat = governingStat.Charm;
            this.description = "The enemy may not resemble a dangly, but all things can be batted. Also lowers their Strength.";
            this.targetAnimation = "CombatAnimation-Bat";
        }
    }

    [System.Serializable]
    public class NotwithstandingClaws : mewgic
    {
        public NotwithstandingClaws(Combatant me) : base(me, "Notwithstanding Claws")
        {
            this.CanMiss = true;
            this.accuracy = 100;
            this.effortCost = 5;
            this.power = 100;
            this.type = abilityType.Damage;
            this.addedEffectChance = 100;
            this.AddedEffects.Add(new StatusEffect.DefenseDown(50));
            this.AddedEffects.Add(new StatusEffect.CourageDown(50));
            this.targets = targets.OneEnemy;
            this.stat = governingStat.Charm;
            this.description = "The rules don't apply to cats! Damage and enemy, and reduce their Defense and Courage while you're at it. You're unstoppable!";
            this.targetAnimation = "CombatAnimation-Notwithstanding Claws";
        }
    }

    /// <summary>
    /// Enemy-style melee presets from here on leave `description` unset, so it stays null.
    /// </summary>
    [System.Serializable]
    public class Peck : meleeAttack
    {
        public Peck(Combatant me) : base(me, "Peck")
        {
            this.power = 80;
            this.effortCost = 0;
            this.accuracy = 100;
            this.type = abilityType.Piercing;
            this.targets = targets.OneEnemy;
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Peck";
        }
    }

    [System.Serializable]
    public class ToothyNip : meleeAttack
    {
        public ToothyNip(Combatant me) : base(me, "Toothy Nip")
        {
            this.power = 80;
            this.effortCost = 0;
            this.accuracy = 100;
            this.type = abilityType.Piercing;
            this.targets = targets.OneEnemy;
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Toothy Nip";
            KeepSpriteDirection = true;
        }
    }

    [System.Serializable]
    public class Charge : meleeAttack
    {
        public Charge(Combatant me) : base(me, "Charge")
        {
            this.power = 120;
            this.effortCost = 0;
            this.accuracy = 100;
            this.type = abilityType.Bludgeoning;
            this.targets = targets.OneEnemy;
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Charge";
        }
    }

    [System.Serializable]
    public class Swipe : meleeAttack
    {
        public Swipe(Combatant me) : base(me, "Swipe")
        {
            this.power = 80;
            this.effortCost = 0;
            this.accuracy = 100;
            this.type = abilityType.Slashing;
            this.targets = targets.OneEnemy;
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Swipe";
        }
    }

    /// <summary>
    /// Adds a 50% Bleeding chance on top of a 100-power hit; its effort cost of 1 is never charged,
    /// because only `mewgic` pays effort.
    /// </summary>
    [System.Serializable]
    public class BeakDive : meleeAttack
    {
        public BeakDive(Combatant me) : base(me, "Beak Dive")
        {
            this.power = 100;
            this.effortCost = 1;
            this.accuracy = 100;
            this.type = abilityType.Piercing;
            this.targets = targets.OneEnemy;
            this.AddedEffects.Add(new StatusEffect.Bleeding());
            this.addedEffectChance = 50;
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Beak Dive";
        }
    }

    /// <summary>
    /// Hits all enemies, each with its own hit roll.
    /// </summary>
    [System.Serializable]
    public class Swoop : meleeAttack
    {
        public Swoop(Combatant me) : base(me, "Swoop")
        {
            this.power = 120;
            this.effortCost = 1;
            this.accuracy = 100;
            this.type = abilityType.Piercing;
            this.targets = targets.AllEnemy;
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Swoop";
        }
    }

    [System.Serializable]
    public class BarkingOrders : mewgic
    {
        public BarkingOrders(Combatant me) : base(me, "Barking Orders")
        {
            this.power = 0;
            this.effortCost = 1;
            this.accuracy = 100;
            this.type = abilityType.Status;
            this.targets = targets.AllAlly;
            this.AddedEffects.Add(new StatusEffect.StrengthUp(50));
            this.addedEffectChance = 100;
            this.stat = governingStat.Charm;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-Barking Orders";
            KeepSpriteDirection = true;
        }
    }

    [System.Serializable]
    public class Roadkiller : meleeAttack
    {
        public Roadkiller(Combatant me) : base(me, "Roadkiller")
        {
            this.power = 120;
            this.effortCost = 1;
            this.accuracy = 100;
            this.type = abilityType.Bludgeoning;
            this.targets = targets.AllEnemy;
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Roadkiller";
        }
    }

    /// <summary>
    /// Targets the user only and always adds FinesseUp(10), unless the user is immune.
    /// </summary>
    [System.Serializable]
    public class DousePaws : mewgic
    {
        public DousePaws(Combatant me) : base(me, "Douse Paws")
        {
            this.power = 0;
            this.effortCost = 1;
            this.accuracy = 100;
            this.type = abilityType.Status;
            this.targets = targets.Self;
            this.AddedEffects.Add(new StatusEffect.FinesseUp(10));
            this.addedEffectChance = 100;
            this.stat = governingStat.Charm;
            this.targetAnimation = "CombatAnimation-Douse Paws";
            CanMiss = false;
        }
    }

    /// <summary>
    /// Accuracy 60 makes it the least reliable hit here: against equal speed it lands on rolls
    /// 0–59. It sets no targetAnimation, so the default prefab plays.
    /// </summary>
    [System.Serializable]
    public class TailSmack : mewgic
    {
        public TailSmack(Combatant me) : base(me, "Tail Smack")
        {
            this.power = 160;
            this.effortCost = 5;
            this.accuracy = 60;
            this.type = abilityType.Bludgeoning;
            this.targets = targets.OneEnemy;
            this.AddedEffects.Add(new StatusEffect.DefenseLock());
            this.addedEffectChance = 100;
            this.stat = governingStat.Strength;
            CanMiss = true;
        }
    }

    [System.Serializable]
    public class GlamourousPose : mewgic
    {
        public GlamourousPose(Combatant me) : base(me, "Glamourous Pose")
        {
            this.power = 0;
            this.effortCost = 6;
            this.accuracy = 100;
            this.type = abilityType.Status;
            this.abilityOrbCost = 50;
            this.targets = targets.AllEnemy;
            this.addedEffectChance = 70;
            this.AddedEffects.Add(new StatusEffect.Distracted());
            this.stat = governingStat.Charm;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-Glamourous Pose";
        }
    }

    [System.Serializable]
    public class RazorScarf : mewgic
    {
        public RazorScarf(Combatant me) : base(me, "Razor Scarf")
        {
            this.power = 70;
            this.effortCost = 6;
            this.accuracy = 95;
            this.type = abilityType.Damage;
            this.abilityOrbCost = 50;
            this.targets = targets.OneEnemy;
            this.addedEffectChance = 50;
            this.AddedEffects.Add(new StatusEffect.Bleeding());
            this.stat = governingStat.Charm;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-Razor Scarf";
        }
    }

    [System.Serializable]
    public class GivePaw : mewgic
    {
        public GivePaw(Combatant me) : base(me, "Give Paw")
        {
            this.power = 0;
            this.effortCost = 6;
            this.accuracy = 100;
            this.type = abilityType.Status;
            this.abilityOrbCost = 50;
            this.targets = targets.Self;
            this.addedEffectChance = 100;
            this.AddedEffects.Add(new StatusEffect.CharmUp(50));
            this.stat = governingStat.Charm;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-Give Paw";
        }
    }

    [System.Serializable]
    public class ChewToy : mewgic
    {
        public ChewToy(Combatant me) : base(me, "Chew Toy")
        {
            this.power = 0;
            this.effortCost = 6;
            this.accuracy = 100;
            this.type = abilityType.Status;
            this.abilityOrbCost = 50;
            this.targets = targets.Self;
            this.addedEffectChance = 100;
            this.AddedEffects.Add(new StatusEffect.StrengthUp(50));
            this.stat = governingStat.Strength;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-Chew Toy";
        }
    }

    [System.Serializable]
    public class BALL : mewgic
    {
        public BALL(Combatant me) : base(me, "BALL")
        {
            this.power = 80;
            this.effortCost = 6;
            this.accuracy = 95;
            this.type = abilityType.Bludgeoning;
            this.abilityOrbCost = 50;
            this.targets = targets.OneEnemy;
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-BALL";
            KeepSpriteDirection = true;
        }
    }

    [System.Serializable]
    public class WALK : meleeAttack
    {
        public WALK(Combatant me) : base(me, "WALK")
        {
            this.power = 70;
            this.effortCost = 6;
            this.accuracy = 95;
            this.type = abilityType.Bludgeoning;
            this.abilityOrbCost = 50;
            this.targets = targets.AllEnemy;
            this.stat = governingStat.Strength;
            CanMiss = true;
            this.targetAnimation = "CombatAnimation-WALK";
        }
    }

    /// <summary>
    /// HowlCourage and HowlDefense share the display name "Howl"; they are told apart only by
    /// class, which is how `LoadAbilities` rebuilds each.
    /// </summary>
    [System.Serializable]
    public class HowlCourage : mewgic
    {
        public HowlCourage(Combatant me) : base(me, "Howl")
        {
            this.power = 0;
            this.effortCost = 6;
            this.accuracy = 100;
            this.type = abilityType.Status;
            this.abilityOrbCost = 50;
            this.targets = targets.OneAlly;
            this.addedEffectChance = 100;
            this.AddedEffects.Add(new StatusEffect.CourageUp(50));
            this.stat = governingStat.Charm;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-HowlC";
            KeepSpriteDirection = true;
        }
    }

    [System.Serializable]
    public class HowlDefense : mewgic
    {
        public HowlDefense(Combatant me) : base(me, "Howl")
        {
            this.power = 0;
            this.effortCost = 6;
            this.accuracy = 100;
            this.type = abilityType.Status;
            this.abilityOrbCost = 50;
            this.targets = targets.OneAlly;
            this.addedEffectChance = 100;
            this.AddedEffects.Add(new StatusEffect.DefenseUp(50));
            this.stat = governingStat.Charm;
            CanMiss = false;
            this.targetAnimation = "CombatAnimation-HowlD";
            KeepSpriteDirection = true;
        }
    }

    /// <summary>
    /// Electric element, so `FindDamage` multiplies its damage by the product of the target's
    /// status `ElectricBoost` values. `stat` is never set and keeps the enum default, Strength, and
    /// CanMiss keeps its default of false.
    /// </summary>
    [System.Serializable]
    public class Spark : mewgic
    {
        public Spark(Combatant me) : base(me, "Spark")
        {
            this.power = 100;
            this.effortCost = 10;
            this.accuracy = 90;
            this.type = abilityType.Damage;
            this.abilityOrbCost = 50;
            this.element = element.Electric;
            this.targets = targets.OneEnemy;
        }

    }

    /// <summary>
    /// Item presets receive power and name from `ProduceAbility`; all four use the default
    /// animation and never miss.
    /// </summary>
    [System.Serializable]
    public class BasicItemHeal : item
    {
        public BasicItemHeal(Combatant me, int Power, string ItemName) : base(me, "Healing Item")
        {
            power = Power;
            itemUse = itemUse.Heal;
            targets = targets.OneAlly;
            item = ItemName;
            this.abilityAnimation = "MewgicGeneric";
            this.targetAnimation = string.Empty;
            // Resolves the definition by name at construction, so `TheItem` reflects the item as
            // it was when the action was built.
            this.TheItem = Item.GetItemByName(ItemName);
            CanMiss = false;
        }
    }

    /// <summary>
    /// Status items target one ally; outside combat their itemUse is not Boost, so
    /// `item.ApplyEffect` heals by `power` instead.
    /// </summary>
    [System.Serializable]
    public class BasicItemStatus : item
    {
        public BasicItemStatus(Combatant me, int Power, string ItemName) : base(me, "Status Item")
        {
            power = Power;
            itemUse = itemUse.Status;
            targets = targets.OneAlly;
            item = ItemName;
            this.abilityAnimation = "MewgicGeneric";
            this.targetAnimation = string.Empty;
            this.TheItem = Item.GetItemByName(ItemName);
            CanMiss = false;
        }
    }

    [System.Serializable]
    public class BasicItemBoost : item
    {
        public BasicItemBoost(Combatant me, int Power, string ItemName) : base(me, "Boosting Item")
        {
            power = Power;
            itemUse = itemUse.Boost;
            targets = targets.OneAlly;
            item = ItemName;
            this.abilityAnimation = "MewgicGeneric";
            this.targetAnimation = string.Empty;
            this.TheItem = Item.GetItemByName(ItemName);
            CanMiss = false;
        }
    }

    /// <summary>
    /// Damage items target one enemy. In combat they pass raw `power` to the animation, and outside
    /// combat they also heal by `power`.
    /// </summary>
    [System.Serializable]
    public class BasicItemDamage : item
    {
        public BasicItemDamage(Combatant me, int Power, string ItemName) : base(me, "Damage Item")
        {
            power = Power;
            itemUse = itemUse.Damage;
            targets = targets.OneEnemy;
            item = ItemName;
            this.abilityAnimation = "MewgicGeneric";
            this.targetAnimation = string.Empty;
            this.TheItem = Item.GetItemByName(ItemName);
            CanMiss = false;
        }
    }

    /// <summary>
    /// The escape command: targets the user, and `run.ApplyEffect` ignores the target except to
    /// place the animation and the failure sound.
    /// </summary>
    [System.Serializable]
    public class Run : run
    {
        public Run(Combatant me) : base(me, "Run")
        {
            this.abilityAnimation = "MewgicGeneric";
            this.targetAnimation = string.Empty;
            this.type = abilityType.None;
            this.targets = targets.Self;
            CanMiss = false;
        }
    }

    /// <summary>
    /// Placeholder move of type None, so `FindDamage` only logs the use and spawns the default
    /// animation with 0 damage.
    /// </summary>
    [System.Serializable]
    public class Nothing : meleeAttack
    {
        public Nothing(Combatant me) : base(me, "Nothing")
        {
            this.abilityAnimation = "MewgicGeneric";
            this.targetAnimation = string.Empty;
            this.type = abilityType.None;
            this.targets = targets.Self;
            CanMiss = false;
        }
    }

    /// <summary>
    /// Resolves one hit and hands the outcome to a spawned animation. Damage types get a stat-ratio
    /// formula, then weakness, electric boost and ±10% randomness. Next come the defender's pending
    /// defense and critical checks, and a parry reverses attacker and target. Non-damage types skip
    /// straight to the animation with 0 damage.
    /// </summary>
    public static void FindDamage(Combatant me, Combatant target, ability action, bool NextTriggered)
    {
        CombatManager.UpdateOutputs(me.Name + " uses " + action.name + " on " + target.Name + "!");



        bool parried = false;
        bool dodged = false;
        bool triggerExposed = false;
        bool isCritical = false;
        double damage = 0;

        // Only these four types compute damage; Healing, Status, StatusHeal, Defense and None keep
        // damage at 0, and no critical or defense check runs for them.
        if (action.type == abilityType.Bludgeoning || action.type == abilityType.Slashing || action.type == abilityType.Piercing
        || action.type == abilityType.Damage) //damage-based attack
        {
            //"points of damage" are not directly applying to health
            if (action.stat == governingStat.Strength)
            {
                // Math.Pow(level, 0) is 1 for any level, so the leading factor is 1.5. Example:
                // Strength 20, target Defense 10, power 45 gives 1.5 × 2 × 6.71 ≈ 20.1.
                damage = ((Math.Pow(me.level, 0)) / 2 + 1) * (me.StatsCurrent[me.getStat(Combatant._stat.Strength)] / (double)target.StatsCurrent[target.getStat(Combatant._stat.Defense)])
                    * (Math.Pow((float)action.power, 0.5));
            }
            else if (action.stat == governingStat.Charm)
            {
                // Same formula with Charm against Courage: Charm 30, Courage 15, power 60 gives
                // 1.5 × 2 × 7.75 ≈ 23.2.
                damage = ((Math.Pow(me.level, 0)) / 2 + 1) * (me.StatsCurrent[me.getStat(Combatant._stat.Charm)] / (double)target.StatsCurrent[target.getStat(Combatant._stat.Courage)])
                    * (Math.Pow((float)action.power, 0.5));
            }
            // Weakness is applied before randomness and defenses, so guard and critical scale the
            // already reduced value.
            damage = action.checkWeakness(target, damage);

            // Each status effect on the target multiplies in: effects with boosts 1.5 and 2 triple
            // the damage, and with no effects the factor stays 1.
            if(action.element == element.Electric)
            {
                float electricBoost = 1.0f;
                foreach (StatusEffect.statusEffect se in target.StatusEffects) //default valued to normalness
                {
                    electricBoost *= se.ElectricBoost;
                }
  
                Debug.Log("Adjusting for electricity by " + electricBoost);
                damage *= electricBoost;
            }

            // The float `Random.Range` includes both ends, so damage lands anywhere from 90% to
            // 110%.
            damage *= UnityEngine.Random.Range(.9f, 1.1f);

            // Keeps the original target, because a parry swaps `me` and `target` below.
            Combatant currentTarget = target; //needed for parry

            // The defense choice is read from the scene's Battle Menu, so a GameObject named
            // "Battle Menu" with a BattleMenu component must exist during combat.
            string pendingDefense = GameObject.Find("Battle Menu").GetComponent<BattleMenu>().PendingDefense;

            // Only one defense is checked per hit, and "Exposed" on the target forces a critical
            // only when no defense is pending.
            if (pendingDefense == "Dodge")
            {
                dodged = action.checkDodge(target);
            }
            else if (pendingDefense == "Guard")
            {
                // Guard changes the damage directly; dodge and parry only set flags acted on
                // below.
                damage = action.checkGuard(target, damage);
            }
            else if (pendingDefense == "Parry")
            {
                parried = action.checkParry(target);
            }
            else if (target.currentDefense == "Exposed")
            {
                // An exposed defender always takes a critical; otherwise the 5% roll below
                // decides.
                isCritical = true;
            }

            // When a critical is already forced, the random roll is skipped, so "Critical hit!" is
            // not logged for forced criticals.
            if (!isCritical)
            {
                isCritical = CheckForCritical();
            }

            // An Exposure of exactly 1.0 also forces the critical bonus, even when the roll
            // failed.
            if ((target.Exposure == 1.0) || (isCritical))
            {
                // The bonus is Finesse⁴ × damage / 4000: Finesse 5 adds 625/4000 ≈ 16% of damage,
                // and Finesse 10 adds 250%, making the hit 3.5 times as strong.
                damage += ((me.StatsCurrent[me.getStat(Combatant._stat.Finesse)]) * (me.StatsCurrent[me.getStat(Combatant._stat.Finesse)]) * (me.StatsCurrent[me.getStat(Combatant._stat.Finesse)]) * (me.StatsCurrent[me.getStat(Combatant._stat.Finesse)]) * damage) / 4000;

                isCritical = true;
            }

            // A dodged hit keeps its computed damage, but the action becomes a Dodge owned by the
            // target, so the animation shows the dodge rather than the attack.
            if (dodged && !parried)
            {
                action = new Dodge(target);
            }

            // On a parry, the user and target swap and the action becomes a Parry owned by the
            // original defender, so the riposte hits the attacker.
            if (parried)
            {
                target = me;
                me = currentTarget;
                damage *= 0.5; //riposte should not have same damage (and therefore Exposure) as original attack
                action = new Parry(me);
            }
        }



        // The prefab comes from Resources by the action's targetAnimation; Dodge and Parry
        // replacements have it empty and use the default.
        GameObject combatAnimation;
        if (action.targetAnimation == string.Empty)
        {
            combatAnimation = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Tools/CombatAnimations/CombatAnimation-Default"));
            
        }
        else
        {
            combatAnimation = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Tools/CombatAnimations/" + action.targetAnimation));
        }
        // The last child named PositionAdjuster wins; if one exists it receives the same result
        // fields below.
        GameObject adjuster = null;
        Transform[] transforms = combatAnimation.GetComponentsInChildren<Transform>();
        foreach(Transform t in transforms)
        {
            if (t.name == "PositionAdjuster")
            {
                adjuster = t.gameObject;
            }
        }

        // The prefab position becomes a local offset under the target's parent, so after a parry
        // the animation is placed at the original attacker.
        Vector3 destination = combatAnimation.transform.position;
        combatAnimation.transform.parent = target.transform.parent;
        combatAnimation.transform.localPosition = destination;

        // Mirroring negates the x scale; KeepSpriteDirection is asked for first so the sprite can
        // keep facing the right way.
        if (CombatManager.toFlip)
        {
            if (action.KeepSpriteDirection)
            {
                combatAnimation.GetComponent<CombatAnimation>().KeepSpriteDirection();
            }
            combatAnimation.transform.localScale = new Vector3(-combatAnimation.transform.localScale.x, combatAnimation.transform.localScale.y,
                                                            combatAnimation.transform.localScale.z);
        }

        // The animation receives all results and presumably applies them; nothing here changes
        // health.
        combatAnimation.GetComponent<CombatAnimation>().action = action;
        // Truncated toward zero: 20.9 becomes 20, and anything below 1 becomes 0.
        combatAnimation.GetComponent<CombatAnimation>().damage = (int)damage;
        combatAnimation.GetComponent<CombatAnimation>().target = target;
        combatAnimation.GetComponent<CombatAnimation>().me = me;
        combatAnimation.GetComponent<CombatAnimation>().critical = isCritical;
        combatAnimation.GetComponent<CombatAnimation>().triggerExposed = triggerExposed;
        combatAnimation.GetComponent<CombatAnimation>().NextTurn = NextTriggered;
        
        // The adjuster child gets its own copy of every field, which requires it to carry a
        // CombatAnimation component too.
        if (adjuster != null)
        {
            adjuster.GetComponent<CombatAnimation>().action = action;
            adjuster.GetComponent<CombatAnimation>().damage = (int)damage;
            adjuster.GetComponent<CombatAnimation>().target = target;
            adjuster.GetComponent<CombatAnimation>().me = me;
            adjuster.GetComponent<CombatAnimation>().critical = isCritical;
            adjuster.GetComponent<CombatAnimation>().triggerExposed = triggerExposed;
            adjuster.GetComponent<CombatAnimation>().NextTurn = NextTriggered;
        }

        // Refreshes the display of whoever ends up as the target, which is the attacker after a
        // parry.
        CombatManager.RefreshSingle(target, true);
    }

    /// <summary>
    /// Flat 5% chance: the 0–99 roll succeeds on 0–4, and a success logs "Critical hit!".
    /// </summary>
    public static bool CheckForCritical()
    {

        int determ = UnityEngine.Random.Range(0, 100);

        if (determ < 5)
        {
            CombatManager.UpdateOutputs("Critical hit!");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Plays up to three sounds for a landed hit: the impact (unless the target is guarding), the
    /// move's own or the user's default attack sound, and the target's hurt sound.
    /// </summary>
    public static void PlayHitSound(Combatant target, StatusEffect.statusEffect isExposed, bool isCritical, ability action, Combatant me)
    {
        if (target.currentDefense != "Guard") //don't play defense sound when absorbing attack with Guard
        {
            // Both branches currently play the same event, so exposure and criticals do not change
            // the impact sound.
            if ((isExposed != null) || isCritical)
            {
                action.PlaySound("Battle/Attack/Miss", target.gameObject);
            }
            else
            {
                action.PlaySound("Battle/Attack/Miss", target.gameObject);
            }
        }

        // A move's `soundEvent` plays on the target; without one, the user's default attack sound
        // plays on the user's own object.
        if (action.soundEvent != null)
        {
            action.PlaySound(action.soundEvent, target.gameObject);
        }
        else if (me.DefaultAttackSoundEvent != null)
        {
            action.PlaySound(me.DefaultAttackSoundEvent, me.gameObject);
        }

        // The hurt sound always plays; a null or empty value passes through `PlaySound` as
        // "event:/" and is skipped there.
        action.PlaySound(target.HurtSoundEvent, target.gameObject);
    }
}
