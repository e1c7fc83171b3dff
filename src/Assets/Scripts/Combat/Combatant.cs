/*
 * Holds one fighter's battle state as a Unity component, with its stats, health, effort, status
 * effects, abilities, stance and sound events. One of CreatePlayer, CreateEnemy or ReturnEnemy
 * must run first. Each copies a CombatantFull record into the fields, gathers the abilities and
 * ends with StatsRefresh, which computes the current stats. In battle, UseAttack either starts an
 * animation, whose events later reach ApplyDamage, or executes the ability at once. Health and
 * effort changes go through the Reduce and Increase methods, which clamp the values, add or remove
 * the Down and Lazy statuses and drive the faint and revive animations. The Display methods spawn
 * floating text, log it to CombatManager.BattleOutputs, and SaveToCatSave writes the lasting
 * values back to the matching save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Xml.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using FMODUnity;

[Serializable]
public class Combatant : MonoBehaviour
{

    /// <summary>
    /// The order of these members matches the array indices 0 to 5 that StatsRefresh uses, so
    /// Strength is slot 0 and Courage slot 5; reordering them would shift every stat lookup.
    /// </summary>
    public enum _stat
    {
        Strength,
        Finesse,
        Speed,
        Defense,
        Charm,
        Courage
    };

    public enum _faction { Friendly, Enemy };

    public enum stance { Cautious, Balanced, Reckless };

    /// <summary>
    /// Each stat array has one entry per _stat member, in enum order; StatsRefresh rebuilds
    /// StatsCurrent from the others, so a direct write to StatsCurrent lasts only until the next
    /// refresh.
    /// </summary>
    public int[] StatsBase = new int[6];
    public int[] StatsCurrent = new int[6];
    public int[] StatsEquipBoost = new int[6];
    public int[] StatsPermaBoost = new int[6];
    /// <summary>
    /// StatsBuffBoost holds percentages summed from the status effects, not flat points;
    /// StatsRefresh scales the stat by them.
    /// </summary>
    public int[] StatsBuffBoost = new int[6];
    public int[] StatIncreaseConstant = new int[6];
    public int MaxHealth = 10;
    public int MaxEffort = 10;
    public double Exposure;
    public double ExposureBonus;
    public double Sturdiness;
    public bool haltConvert = false;

    /// <summary>
    /// Writes through Health and Effort are clamped, but the Create methods assign these fields
    /// directly, so loaded values skip the clamp.
    /// </summary>
    int health = 10;
    int effort = 10;
    public int level = 1;

    public List<Ability.ability> abilities = new List<Ability.ability>();
    public List<StatusEffect.statusEffect> StatusEffects = new List<StatusEffect.statusEffect>();
    public List<StatusEffect.statusEffect> Immunities = new List<StatusEffect.statusEffect>();

    public bool player = false;
    public string Name;
    public string currentDefense;
    public double dodge;
    public double guard;
    public double parry;
    public Weakness[] Weaknesses;
    /// <summary>
    /// The record this combatant was built from; LoadAbilities reads its equipment, so it must be
    /// set by a Create method before that call.
    /// </summary>
    public CombatantFull.combatantFull c;
    public Ability.ability LastAttack;
    public Combatant LastTarget;
    public string LastDefense;
    public Item.item LastItemUsed;
    /// <summary>
    /// TriggerHitAnimation reads CurrentTarget, so it must be set before the animation event that
    /// calls it fires.
    /// </summary>
    public Combatant CurrentTarget;
    /// <summary>
    /// allTargets and CurrentAttack carry the pending attack from UseAttack to ApplyDamage, which
    /// may run later from an animation event.
    /// </summary>
    public List<Combatant> allTargets = new List<Combatant>();
    public Ability.ability CurrentAttack;
    public double CurrentDamage;

    public string output = "";
    int id = 0;
    public int Experience = 0;
    public _faction faction;
    /// <summary>
    /// Pending effort gain; ApplyEffortIncrease grants it and sets it back to 0.
    /// </summary>
    public int EffortToIncrease = 0;
    public CombatantFull.stance PreferredStance;
    public CombatantFull.stance CurrentStance;
    public CombatantFull.stance ChangingStance;
    public List<CombatantFull.stance> Stances = new List<CombatantFull.stance>();
    /// <summary>
    /// Every floating text this combatant spawns uses the "shine" trigger when this is true and
    /// "normal" otherwise.
    /// </summary>
    public bool DefendingCorrectly;
    public CombatantFull.animalType Type;

    public Dictionary<string, int> Rewards = new Dictionary<string, int>();
    public string DefaultAttackSoundEvent;
    public string FaintSoundEvent;
    public string GeneralSoundEvent;
    public string HurtSoundEvent;

    public Item.item.Equipment EquippedHeadwear;
    public Item.item.Equipment EquippedCollar;
    public Item.item.Equipment EquippedBody;

    public int shinies; //equivalent of gold coins in pok√©mon

    /// <summary>
    /// Returns the stat's position in the enum, not the stat's value: Speed gives 2, which can then
    /// index StatsCurrent and the other stat arrays.
    /// </summary>
    public int getStat(Combatant._stat stat)
    {

        return (int)stat;
    }

    public string Output
    {
        get
        {
            return output;
        }
        set
        {
            output = value;
        }
    }

    public int Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public bool Player
    {
        get
        {
            return player;
        }
        set
        {
            player = value;
        }
    }

    public double Dodge
    {
        get
        {
            return dodge;
        }
        set
        {
            dodge = value;
        }
    }

    public double Guard
    {
        get
        {
            return guard;
        }
        set
        {
            guard = value;
        }
    }

    public double Parry
    {
        get
        {
            return parry;
        }
        set
        {
            parry = value;
        }

    }

    /// <summary>
    /// With MaxEffort 10, setting -3 stores 0 and setting 14 stores 10; the bound is read at write
    /// time, so lowering MaxEffort later does not shrink a stored value.
    /// </summary>
    public int Effort
    {
        get
        {
            return effort;
        }
        set
        {
            effort = Utils.Clamp(value, 0, MaxEffort);
        }
    }

    /// <summary>
    /// Health is clamped to 0..MaxHealth, so the later checks for Health &lt;= 0 only ever see 0.
    /// </summary>
    public int Health
    {
        get
        {
            return health;
        }
        set
        {
            health = Utils.Clamp(value, 0, MaxHealth);
        }
    }

    /// <summary>
    /// For the two player names it takes the matching save from CurrentGameState.combatants and
    /// marks the combatant friendly; for any other name it builds a fresh record and marks it
    /// enemy. If no save matches, c keeps whatever it held before. It passes c.Abilities to the
    /// static Ability.ability.LoadAbilities rather than calling the instance LoadAbilities, which
    /// is the method that gathers equipment and charm abilities.
    /// </summary>
    public void CreatePlayer(string Name)
    {
        EffortToIncrease = 0;
        // The non-short-circuit | evaluates both comparisons but gives the same result as || for
        // bools.
        if (Name == "Nugget" | Name == "Sausage")
        {
            foreach (CombatantFull.CatSave save in CurrentGameState.combatants)
            {
                if (save.Name == Name)
                {
                    c = save;
                    break;
                }
            }

            faction = _faction.Friendly;
        }
        else
        {
            c = CombatantFull.combatantFull.ProduceCombatant(Name);
            faction = _faction.Enemy;
        }

        StatsBase = c.StatsCurrent;
        for (int i = 0; i > StatsBase.Length; i++)
        {
            StatsBase[i] += c.StatsPermaBoost[i];
        }
        StatsPermaBoost = c.StatsPermaBoost;
        StatsEquipBoost = c.StatsEquipBoost;

        Exposure = c.Exposure;
        ExposureBonus = c.ExposureBonus;
        Sturdiness = c.Sturdiness;

        MaxHealth = c.MaxHealth;
        MaxEffort = c.MaxEffort;
        health = c.Health;
        effort = c.Effort;
        level = c.Level;
        this.Name = c.Name;
        Weaknesses = c.Weaknesses;
        StatusEffects = c.statusEffects;

        dodge = c.Dodge;
        guard = c.Guard;
        parry = c.Parry;

        Experience = c.Experience;
        Rewards = c.Rewards;
        shinies = c.shinies;
        Stances = c.Stances;
        PreferredStance = c.PreferredStance;
        // The current and changing stances both start equal to the preferred one.
        CurrentStance = PreferredStance;
        ChangingStance = PreferredStance;


        Type = c.Type;
        DefaultAttackSoundEvent = c.DefaultAttackSoundEvent;
        FaintSoundEvent = c.FaintSoundEvent;
        GeneralSoundEvent = c.GeneralSoundEvent;
        HurtSoundEvent = c.HurtSoundEvent;

        // Abilities are appended to the existing list, so a second Create call on the same
        // component keeps the abilities from the first.
        foreach (Ability.ability a in c.Abilities)
        {
            abilities.Add(a);
        }

        // Only player characters copy their equipment onto this component's Equipped fields;
        // enemies leave those fields as they were.
        if (Name == "Nugget" | Name == "Sausage")
        {
            player = true;
            EquippedHeadwear = c.EquippedHeadwear;
            EquippedCollar = c.EquippedCollar;
            EquippedBody = c.EquippedBody;
        }
        else
        {
            player = false;
        }

        Output = c.OutputName;
        abilities = Ability.ability.LoadAbilities(abilities, this);
        // StatsRefresh comes last because it needs StatsBase, the boosts and StatusEffects all
        // loaded.
        StatsRefresh();
    }

    public string CleanUpEnemyName(string EnemyName)
    {
        //this function turns a string like "foxtrot(Clone)" into "foxtrot"
        //or "foxyclone (42)(clone)" into "foxyclone"
        Debug.Log("Original Enemy Name = " + EnemyName + "End");
        // Keeps the characters up to the first '(' and drops at most one space just before it. A
        // name with no '(' comes back unchanged, and one starting with '(' becomes empty. With two
        // spaces, "fox  (1)" becomes "fox " with one space left.
        List<char> newName = new List<char>();
        foreach (char c in EnemyName.ToList())
        {
            if (c == '(')
            {
                // The Any() check stops a leading '(' from reading index -1 of an empty list.
                if (newName.Any() && newName[newName.Count - 1] == ' ')
                {
                    newName.RemoveAt(newName.Count - 1); //this removes the space before the bracket
                }
                break;
            }
            else
            {
                newName.Add(c);
            }
        }
        EnemyName = string.Empty;
        foreach (char c in newName)
        {
            EnemyName = EnemyName + c;
        }
        Debug.Log("Clean Enemy Name = " + EnemyName + "End");
        return EnemyName;
    }

    /// <summary>
    /// Unity names cloned objects with a "(Clone)" suffix, so the name is cleaned before the record
    /// lookup. The instance LoadAbilities merges the record's equipment and charm abilities with
    /// the base ones. The sound events are set after StatsRefresh, which does not read them.
    /// </summary>
    public void CreateEnemy(string EnemyName)
    {
        EnemyName = CleanUpEnemyName(EnemyName);
        c = CombatantFull.combatantFull.ProduceCombatant(EnemyName);
        faction = _faction.Enemy;

        StatsBase = c.StatsCurrent;
        for (int i = 0; i > StatsBase.Length; i++)
        {
            StatsBase[i] += c.StatsPermaBoost[i];
        }

        StatsPermaBoost = c.StatsPermaBoost;
        StatsEquipBoost = c.StatsEquipBoost;

        Exposure = c.Exposure;
        ExposureBonus = c.ExposureBonus;
        Sturdiness = c.Sturdiness;

        MaxHealth = c.MaxHealth;
        MaxEffort = c.MaxEffort;
        health = c.Health;
        effort = c.Effort;
        level = c.Level;
        Name = c.Name;
        Weaknesses = c.Weaknesses;
        StatusEffects = c.statusEffects;

        dodge = c.Dodge;
        guard = c.Guard;
        parry = c.Parry;

        Experience = c.Experience;
        Rewards = c.Rewards;
        shinies = c.shinies;
        Stances = c.Stances;
        PreferredStance = c.PreferredStance;
        CurrentStance = PreferredStance;
        ChangingStance = PreferredStance;

        Type = c.Type;

        foreach (Ability.ability a in c.abilities)
        {
            abilities.Add(a);
        }

        Output = c.OutputName;
        LoadAbilities();
        StatsRefresh();

        DefaultAttackSoundEvent = c.DefaultAttackSoundEvent;
        FaintSoundEvent = c.FaintSoundEvent;
        GeneralSoundEvent = c.GeneralSoundEvent;
        HurtSoundEvent = c.HurtSoundEvent;
    }

    /// <summary>
    /// Same steps as CreateEnemy, but it returns this, so a caller can build an enemy and use it in
    /// one expression.
    /// </summary>
    public Combatant ReturnEnemy(string EnemyName)
    {
        EnemyName = CleanUpEnemyName(EnemyName);
        c = CombatantFull.combatantFull.ProduceCombatant(EnemyName);
        faction = _faction.Enemy;

        StatsBase = c.StatsCurrent;
        for (int i = 0; i > StatsBase.Length; i++)
        {
            StatsBase[i] += c.StatsPermaBoost[i];
        }

        StatsPermaBoost = c.StatsPermaBoost;
        StatsEquipBoost = c.StatsEquipBoost;

        Exposure = c.Exposure;
        ExposureBonus = c.ExposureBonus;
        Sturdiness = c.Sturdiness;

        MaxHealth = c.MaxHealth;
        MaxEffort = c.MaxEffort;
        health = c.Health;
        effort = c.Effort;
        level = c.Level;
        Name = c.Name;
        Weaknesses = c.Weaknesses;
        StatusEffects = c.statusEffects;

        dodge = c.Dodge;
        guard = c.Guard;
        parry = c.Parry;

        Experience = c.Experience;
        Rewards = c.Rewards;
        shinies = c.shinies;
        Stances = c.Stances;
        PreferredStance = c.PreferredStance;
        CurrentStance = PreferredStance;
        ChangingStance = PreferredStance;

        Type = c.Type;

        foreach (Ability.ability a in c.abilities)
        {
            abilities.Add(a);
        }

        Output = c.OutputName;
        LoadAbilities();
        StatsRefresh();

        DefaultAttackSoundEvent = c.DefaultAttackSoundEvent;
        FaintSoundEvent = c.FaintSoundEvent;
        GeneralSoundEvent = c.GeneralSoundEvent;
        HurtSoundEvent = c.HurtSoundEvent;

        return this;
    }

    void Start()
    {

    }

    /// <summary>
    /// Builds the full ability list in a fixed order: own abilities, then headwear, body, the
    /// collar's passive abilities, and charm slots 1 to 3. The combined list goes through
    /// Ability.ability.LoadAbilities. It reads equipment from c, not from this component's Equipped
    /// fields.
    /// </summary>
    public void LoadAbilities()
    {
        // The copy is needed because abilities is cleared before the rebuild; passing the same
        // list object would hand LoadAbilities an empty list.
        List<Ability.ability> AbilitiesToLoad = new List<Ability.ability>();
        foreach (var a in abilities)
        {
            AbilitiesToLoad.Add(a);
        }

        if (c.EquippedHeadwear != null)
        {
            foreach (var a in c.EquippedHeadwear.Abilities)
            {
                AbilitiesToLoad.Add(a);
            }
        }

        if (c.EquippedBody != null)
        {
            foreach (var a in c.EquippedBody.Abilities)
            {
                AbilitiesToLoad.Add(a);
            }
        }

        if (c.EquippedCollar != null)
        { //not npcs

            foreach (var a in c.EquippedCollar.Abilities) //this is the passive abilities of the collar
            {
                AbilitiesToLoad.Add(a);
            }
            if (c.EquippedCollar.Slot1 != null)
            {
                foreach (var a in c.EquippedCollar.Slot1.Abilities) //this is the abilities of the first charm
                {
                    AbilitiesToLoad.Add(a);
                }
            }

            // charmSlots gates the later slots: with charmSlots 2, Slot3 is skipped even if it
            // holds a charm, while Slot1 is read whenever it is not null.
            if (c.EquippedCollar.charmSlots > 1)
            {
                if (c.EquippedCollar.Slot2 != null)
                {
                    foreach (var a in c.EquippedCollar.Slot2.Abilities) //second charm
                    {
                        AbilitiesToLoad.Add(a);
                    }
                }
                if (c.EquippedCollar.charmSlots > 2)
                {
                    if (c.EquippedCollar.Slot3 != null)
                    {
                        foreach (var a in c.EquippedCollar.Slot3.Abilities) //third charm
                        {
                            AbilitiesToLoad.Add(a);
                        }
                    }
                }
            }
        }
        // The old list object is emptied and then replaced, so any outside reference to it is left
        // with an empty list.
        abilities.Clear();
        abilities = Ability.ability.LoadAbilities(AbilitiesToLoad, this);
    }

    /// <summary>
    /// Recomputes each current stat as base plus permanent plus equipment boost, then scales it by
    /// the summed buff percentage. Example: base 10, perma 2 and equip 3 give 15; buffs of +20 and
    /// -10 sum to 10, and 10/100*15 = 1.5 truncates to 1, giving 16.
    /// </summary>
    public void StatsRefresh()
    {
        // Both arrays are replaced on every call, so buffs from status effects that have since
        // been removed do not linger.
        StatsBuffBoost = new int[6];
        StatsCurrent = new int[6];

        foreach (StatusEffect.statusEffect StatusEffect in StatusEffects)
        {
            StatsBuffBoost[0] += StatusEffect.BuffStrength;
            StatsBuffBoost[1] += StatusEffect.BuffFinesse;
            StatsBuffBoost[2] += StatusEffect.BuffSpeed;
            StatsBuffBoost[3] += StatusEffect.BuffDefense;
            StatsBuffBoost[4] += StatusEffect.BuffCharm;
            StatsBuffBoost[5] += StatusEffect.BuffCourage;
        }

        for (int i = 0; i < 6; i++)
        {
            StatsCurrent[i] = StatsBase[i] + StatsPermaBoost[i] + StatsEquipBoost[i];
            if (StatsBuffBoost[i] != 0)
            {
                // The cast truncates toward zero: a -30 buff on 15 gives -4.5, which becomes -4,
                // so the stat is 11.
                StatsCurrent[i] += (int)(StatsBuffBoost[i] / 100f * StatsCurrent[i]);
            }
        }
    }

    /// <summary>
    /// Rolls each status effect's chance to turn into its ChangeToEffect, optionally dropping the
    /// original. Results are gathered in side lists and applied after the loop, because adding to
    /// or removing from a List&lt;T&gt; during its foreach throws.
    /// </summary>
    public void StatusChange()
    {

        List<StatusEffect.statusEffect> effectsToAdd = new List<StatusEffect.statusEffect>();
        List<StatusEffect.statusEffect> effectsToRemove = new List<StatusEffect.statusEffect>();

        foreach (StatusEffect.statusEffect effect in StatusEffects)
        {

            if (effect.ChangeToEffect != null)
            {

                // The int overload of Random.Range excludes the maximum, so the roll is 0..98; a
                // chance of 50 passes on 50 of 99 values.
                if (UnityEngine.Random.Range(0, 99) < effect.ChangeToEffectChance)
                {
                    effectsToAdd.Add(effect.ChangeToEffect);
                    if (effect.RemoveEffectOnChange == true)
                    {
                        effectsToRemove.Add(effect);
                    }
                }
            }
        }

        // The == check skips an effect already present and also one queued twice in the same pass,
        // since the first copy is added before the second is checked.
        foreach (StatusEffect.statusEffect effect in effectsToAdd)
        {
            bool found = false;
            foreach (StatusEffect.statusEffect existing in StatusEffects)
            {

                if (existing == effect)
                {
                    found = true;
                    break;
                }
            }
            if (found == false)
            {
                StatusEffects.Add(effect);
            }
            else
            {
                continue;
            }
        }

        // Removals run after the additions.
        foreach (StatusEffect.statusEffect effect in effectsToRemove)
        {
            StatusEffects.Remove(effect);
        }
    }

    /// <summary>
    /// Advances each status effect's round counter and removes an effect when the counter equals
    /// its FinalRound. With FinalRound 3, the effect goes on the third call. The counter is reset
    /// to 0 so the same effect object starts fresh if it is applied again.
    /// </summary>
    public void StatusTicker()
    {
        List<StatusEffect.statusEffect> RemoveStatus = new List<StatusEffect.statusEffect>();
        foreach (StatusEffect.statusEffect effect in StatusEffects)
        {
            effect.RoundTicker++;
            if (effect.FinalRound == effect.RoundTicker)
            {
                effect.RoundTicker = 0;
                RemoveStatus.Add(effect);
            }
        }
        foreach (StatusEffect.statusEffect effect in RemoveStatus)
        {
            StatusEffects.Remove(effect);
            // Losing the Exposure effect also zeroes the Exposure value and resizes every child
            // bar to match.
            if (effect is StatusEffect.Exposure)
            {
                Exposure = 0;
                Debug.Log("removing exposure");
                foreach (BarSizeManager childsizemanager in gameObject.GetComponentsInChildren<BarSizeManager>())
                {
                    childsizemanager.ChangeSize(Exposure);
                }
            }
        }

    }


    /// <summary>
    /// In combat mode it stores the attack and targets and fires the ability's animation trigger;
    /// if no child Animator exists, damage is applied at once. Outside combat the ability executes
    /// immediately with no animation.
    /// </summary>
    public void UseAttack(List<Combatant> AllTargets, Ability.ability attack)
    {//this is targetted by buttons and tells which attack to use and which target
        if (CurrentGameState.mode == "combat")
        {
            Animator anim = gameObject.GetComponentInChildren<Animator>();
            //animation events then proceed to deal the damage
            CurrentAttack = attack;
            // allTargets shares the caller's list object, and ApplyDamage clears it, so the list
            // passed in ends up empty once damage is applied.
            allTargets = AllTargets;
            if (anim != null)
            {
                anim.SetTrigger(attack.abilityAnimation);
            }
            else
            {
                ApplyDamage();
            }
        }
        else
        {
            Debug.Log(" about to execute");
            attack.execute(AllTargets);
        }
    }

    /// <summary>
    /// Executes the stored CurrentAttack against the stored targets, then clears the target list so
    /// the next UseAttack starts fresh.
    /// </summary>
    public void ApplyDamage()
    {
        Debug.Log("I DONT THINK THIS SHOULD HAPPEN ANYMORE"); 

        CurrentAttack.execute(allTargets);

        allTargets.Clear();
    }

    /// <summary>
    /// Updates every save whose Name matches, writing only health, effort, status effects and
    /// permanent boosts; experience, shinies and abilities are not written back.
    /// </summary>
    public void SaveToCatSave()
    {
        foreach (CombatantFull.CatSave save in CurrentGameState.combatants)
        {
            if (save.Name == Name)
            {
                save.Health = Health;
                save.Effort = Effort;
                save.statusEffects = StatusEffects;
                save.StatsPermaBoost = StatsPermaBoost;
            }
        }
    }

    /// <summary>
    /// Destroy(this) removes only this component; the GameObject and its other components remain.
    /// </summary>
    public void DestroySelf()
    {
        Destroy(this);
    }

    /// <summary>
    /// Uses the first Animator found under the current target; a null CurrentTarget or a target
    /// with no Animator throws.
    /// </summary>
    public void TriggerHitAnimation()
    {
        CurrentTarget.gameObject.transform.GetComponentInChildren<Animator>().SetTrigger("IsHit");
    }

    /// <summary>
    /// Spawns a damage number inside a new canvas at the target's position, logs it to the battle
    /// output and refreshes the target's bars. Each call loads and instantiates both prefabs again.
    /// </summary>
    public void DisplayDamage(Combatant target, int damage)
    {
        GameObject newDamageText = (GameObject)Instantiate((GameObject)Resources.Load("UI Prefabs/DamageText"));
        GameObject DamageCanvas = (GameObject)Instantiate((GameObject)Resources.Load("UI Prefabs/DamageCanvas"));
        newDamageText.GetComponent<Text>().text = damage.ToString();
        newDamageText.transform.SetParent(DamageCanvas.transform);
        // target.name is the Unity GameObject name, which may carry a "(Clone)" suffix, not the
        // Name field.
        CombatManager.BattleOutputs.Add(target.name + " takes " + damage + " damage!");
        CombatManager.RefreshSingle(target, true);

        // DefendingCorrectly is read from this combatant, the one calling, not from the target.
        if (DefendingCorrectly)
        {
            newDamageText.GetComponent<Animator>().SetTrigger("shine");
        }
        else
        {
            newDamageText.GetComponent<Animator>().SetTrigger("normal");
        }
        // z is forced to 0 while x and y follow the target.
        DamageCanvas.transform.position = new Vector3(target.transform.position.x, target.transform.position.y, 0);
    }

    /// <summary>
    /// Same as the plain overload, but it hands associatedObject to the text's DamageText component
    /// as its linked animation.
    /// </summary>
    public void DisplayDamage(Combatant target, int damage, GameObject associatedObject)
    {
        GameObject newDamageText = (GameObject)Instantiate((GameObject)Resources.Load("UI Prefabs/DamageText"));
        newDamageText.GetComponent<DamageText>().AssociatedAnimation = associatedObject;

        GameObject DamageCanvas = (GameObject)Instantiate((GameObject)Resources.Load("UI Prefabs/DamageCanvas"));
        newDamageText.GetComponent<Text>().text = damage.ToString();
        newDamageText.transform.SetParent(DamageCanvas.transform);
        CombatManager.BattleOutputs.Add(target.name + " takes " + damage + " damage!");
        CombatManager.RefreshSingle(target, true);

        if (DefendingCorrectly)
        {
            newDamageText.GetComponent<Animator>().SetTrigger("shine");
        }
        else
        {
            newDamageText.GetComponent<Animator>().SetTrigger("normal");
        }

        DamageCanvas.transform.position = new Vector3(target.transform.position.x, target.transform.position.y, 0);
    }

    /// <summary>
    /// Same flow as DisplayDamage, but it uses the dead-variant text prefab.
    /// </summary>
    public void DisplayDead(Combatant target, int damage)
    {
        GameObject newDamageText = (GameObject)Instantiate((GameObject)Resources.Load("UI Prefabs/DamageText-Dead"));
        GameObject DamageCanvas = (GameObject)Instantiate((GameObject)Resources.Load("UI Prefabs/DamageCanvas"));
        newDamageText.GetComponent<Text>().text = damage.ToString();
        newDamageText.transform.SetParent(DamageCanvas.transform);
        CombatManager.BattleOutputs.Add(target.name + " takes " + damage + " damage!");
        CombatManager.RefreshSingle(target, true);

        if (DefendingCorrectly)
        {
            newDamageText.GetComponent<Animator>().SetTrigger("shine");
        }
        else
        {
            newDamageText.GetComponent<Animator>().SetTrigger("normal");
        }
        DamageCanvas.transform.position = new Vector3(target.transform.position.x, target.transform.position.y, 0);
    }

    /// <summary>
    /// Shows a word instead of a number one unit above the target and, unlike the numeric
    /// overloads, does not refresh the target's bars.
    /// </summary>
    public void DisplayDamage(Combatant target, string word)
    {
        GameObject newDamageText = (GameObject)Instantiate((GameObject)Resources.Load("UI Prefabs/DamageText"));
        GameObject DamageCanvas = (GameObject)Instantiate((GameObject)Resources.Load("UI Prefabs/DamageCanvas"));
        newDamageText.GetComponent<Text>().text = word;
        newDamageText.transform.SetParent(DamageCanvas.transform);
        CombatManager.BattleOutputs.Add(target.name + " is " + word);

        if (DefendingCorrectly)
        {
            newDamageText.GetComponent<Animator>().SetTrigger("shine");
        }
        else
        {
            newDamageText.GetComponent<Animator>().SetTrigger("normal");
        }
        DamageCanvas.transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 1, 0);
    }

    /// <summary>
    /// No text is set here, so the shown wording comes from the critical prefab itself.
    /// </summary>
    public void DisplayCritical(Combatant target, GameObject associatedObject)
    {
        GameObject newDamageText = (GameObject)Instantiate((GameObject)Resources.Load("UI Prefabs/DamageText-Critical"));
        newDamageText.GetComponent<DamageText>().AssociatedAnimation = associatedObject;

        GameObject DamageCanvas = (GameObject)Instantiate((GameObject)Resources.Load("UI Prefabs/DamageCanvas"));
        newDamageText.transform.SetParent(DamageCanvas.transform);
        CombatManager.BattleOutputs.Add(target.name + " is critically hit!");

        if (DefendingCorrectly)
        {
            newDamageText.GetComponent<Animator>().SetTrigger("shine");
        }
        else
        {
            newDamageText.GetComponent<Animator>().SetTrigger("normal");
        }
        DamageCanvas.transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 1, 0);
    }

    /// <summary>
    /// Same as DisplayCritical, with the exposed prefab and log line.
    /// </summary>
    public void DisplayExposed(Combatant target, GameObject associatedObject)
    {
        GameObject newDamageText = Instantiate(Resources.Load<GameObject>("UI Prefabs/DamageText-Exposed"));
        newDamageText.GetComponent<DamageText>().AssociatedAnimation = associatedObject;

        GameObject DamageCanvas = (GameObject)Instantiate((GameObject)Resources.Load("UI Prefabs/DamageCanvas"));
        newDamageText.transform.SetParent(DamageCanvas.transform);
        CombatManager.BattleOutputs.Add(target.name + " is exposed!");

        if (DefendingCorrectly)
        {
            newDamageText.GetComponent<Animator>().SetTrigger("shine");
        }
        else
        {
            newDamageText.GetComponent<Animator>().SetTrigger("normal");
        }
        DamageCanvas.transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 1, 0);
    }

    /// <summary>
    /// The log line joins the target's name and the word with a colon, and the text sits one unit
    /// above the target.
    /// </summary>
    public void DisplayWord(Combatant target, string word)
    {
        GameObject newDamageText = (GameObject)Instantiate((GameObject)Resources.Load("UI Prefabs/DamageText-Word"));

        GameObject DamageCanvas = (GameObject)Instantiate((GameObject)Resources.Load("UI Prefabs/DamageCanvas"));
        newDamageText.GetComponent<Text>().text = word;
        newDamageText.transform.SetParent(DamageCanvas.transform);
        CombatManager.BattleOutputs.Add(target.name + ": " + word);

        if (DefendingCorrectly)
        {
            newDamageText.GetComponent<Animator>().SetTrigger("shine");
        }
        else
        {
            newDamageText.GetComponent<Animator>().SetTrigger("normal");
        }
        DamageCanvas.transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 1, 0);
    }

    void UseMagic(GameObject target, string spell)
    {

    }

    /// <summary>
    /// Matches by Name, keeping the last match if several share a name, and shows a cured message
    /// only in combat mode.
    /// </summary>
    public void RemoveStatus(StatusEffect.statusEffect EffectToCheck) //remove specific status effect
    {
        StatusEffect.statusEffect ObjectToRemove = null;
        foreach (StatusEffect.statusEffect status in StatusEffects)
        {

            if (status.Name == EffectToCheck.Name)
            {
                ObjectToRemove = status;
            }
        }

        if (ObjectToRemove != null)
        {
            // Removing Down first heals 25. IncreaseHealth runs CheckForDown, which already takes
            // Down off the list and plays the revive when health ends above 0, so the following
            // Remove then finds nothing.
            if (ObjectToRemove is StatusEffect.Down)
            {
                IncreaseHealth(25);
            }
            StatusEffects.Remove(ObjectToRemove);

            if (CurrentGameState.mode == "combat")
            {
                DisplayWord(this, ObjectToRemove.Name + " cured!");
            }
        }
    }

    /// <summary>
    /// Grants the pending effort and shows a floating "+N EP" text. The pending amount is reset
    /// even when it was already zero.
    /// </summary>
    public void ApplyEffortIncrease()
    {
        if (EffortToIncrease != 0)
        {
            Debug.Log("INCREASING EFFORT");
            IncreaseEffort(EffortToIncrease);
            GameObject EPUpText = (GameObject)Instantiate((GameObject)Resources.Load("Tools/EffortIncreaseText"));
            EPUpText.GetComponent<Text>().text = ("+" + EffortToIncrease + "EP");
            // The text is parented to the last child named TargetCanvas; with none, it stays at
            // the scene root.
            foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
            {
                if (child.gameObject.name == "TargetCanvas")
                {
                    EPUpText.transform.SetParent(child);
                }
            }
        }
        EffortToIncrease = 0;
    }

    /// <summary>
    /// Points the target's StudioEventEmitter at "event:/" plus the given name and plays a one-shot
    /// instance from that path; the target must have that component.
    /// </summary>
    public void PlaySound(string sound, GameObject target)
    {
        target.GetComponent<StudioEventEmitter>().Event = "event:/" + sound;
        FMOD.Studio.EventInstance instance = FMODUnity.RuntimeManager.CreateInstance(target.GetComponent<StudioEventEmitter>().Event);
        instance.start();
        // Releasing right after start lets FMOD free the instance once it finishes playing.
        instance.release();
    }

    /// <summary>
    /// Keeps the Down status in step with health. At 0 health it adds Down once and plays the faint
    /// effects; above 0 it removes an existing Down and plays the revive. Enemies and players are
    /// handled through different child objects.
    /// </summary>
    public void CheckForDown()
    {
        if (Health <= 0)
        {
            // SingleOrDefault throws if more than one Down is in the list.
            StatusEffect.statusEffect hascondition = StatusEffects.SingleOrDefault(r => r is StatusEffect.Down);
            if (hascondition == null)
            {
                // Fainting wipes every other status effect before Down is added.
                StatusEffects.Clear();
                StatusEffects.Add(new StatusEffect.Down());

                if (faction == _faction.Enemy)
                {
                    gameObject.transform.GetComponentInChildren<Animator>().SetBool("IsDefeated", true);
                    if (FaintSoundEvent != null)
                    {
                        Debug.Log(FaintSoundEvent);
                        PlaySound(FaintSoundEvent, gameObject);
                    }
                    // Only grandchildren named TargetCanvas or HealthCanvas are hidden; deeper
                    // descendants are not searched.
                    foreach (Transform child in gameObject.transform)
                    {
                        foreach (Transform c in child)
                        {
                            if (c.name == "TargetCanvas" || c.name == "HealthCanvas")
                            {
                                c.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    // Player characters are matched by child object name: the "cat-full" animator
                    // gets the Down trigger and the "face" object squints.
                    foreach (Animator childAnimators in gameObject.transform.GetComponentsInChildren<Animator>())//set animator is player defeated here
                    {
                        if (childAnimators.gameObject.name == "cat-full")
                        {
                            childAnimators.SetTrigger("Down");
                        }
                        else if (childAnimators.gameObject.name == "face")
                        {
                            childAnimators.gameObject.GetComponent<ExpressionHandler>().ChangeExpression("squint");
                        }
                    }
                    if (FaintSoundEvent != null)
                    {
                        PlaySound(FaintSoundEvent, gameObject);
                    }
                }
            }
            //no need to do anything if the monster already has the down condition
        }
        else
        {
            StatusEffect.statusEffect hascondition = StatusEffects.SingleOrDefault(r => r is StatusEffect.Down);
            if (hascondition != null)
            {
                StatusEffects.Remove(hascondition);
                if (faction == _faction.Enemy)
                {
                    gameObject.transform.GetComponentInChildren<Animator>().SetBool("IsDefeated", false);
                    foreach (Transform child in gameObject.transform)
                    {
                        // Reviving an enemy activates every direct child, not only the two
                        // canvases.
                        child.gameObject.SetActive(true);
                        foreach (Transform c in child)
                        {
                            if (c.name == "TargetCanvas" || c.name == "HealthCanvas")
                            {
                                c.gameObject.SetActive(true);
                            }
                        }
                    }
                }
                else
                {
                    foreach (Animator childAnimators in gameObject.transform.GetComponentsInChildren<Animator>())//set animator is player defeated here
                    {
                        if (childAnimators.gameObject.name == "cat-full")
                        {
                            childAnimators.SetTrigger("Revive");
                        }
                        else if (childAnimators.gameObject.name == "face")
                        {
                            childAnimators.gameObject.GetComponent<ExpressionHandler>().ChangeExpression("default");
                        }
                    }
                }
            }


            //if the monster has the condition remove it
        }
    }

    /// <summary>
    /// The bars refresh only when an object named CombatManager exists; CheckForDown then applies
    /// or clears Down.
    /// </summary>
    public void ReduceHealth(int value)
    {
        Health -= value;
        if (GameObject.Find("CombatManager") != null)
        {
            CombatManager.healthRefresh();
        }
        CheckForDown();
    }

    /// <summary>
    /// Unlike ReduceHealth, the bar refresh here also requires combat mode.
    /// </summary>
    public void IncreaseHealth(int value)
    {
        Debug.Log("increasing health" + this.name);
        Debug.Log(Health + " " + value);
        Health += value;
        Debug.Log((Health));
        if (CurrentGameState.mode == "combat" && GameObject.Find("CombatManager") != null)
        {
            CombatManager.healthRefresh();
        }
        CheckForDown();
    }

    /// <summary>
    /// Effort is clamped at 0, so reaching 0 adds Lazy once and any value above 0 removes it. A
    /// negative value raises effort.
    /// </summary>
    public void ReduceEffort(int value)
    {
        Effort -= value;
        if (Effort <= 0)
        {
            StatusEffect.statusEffect hasLazy = StatusEffects.SingleOrDefault(r => r is StatusEffect.Lazy);
            if (hasLazy == null)
            {
                StatusEffects.Add(new StatusEffect.Lazy());
            }
        }
        else
        {
            StatusEffect.statusEffect hasLazy = StatusEffects.SingleOrDefault(r => r is StatusEffect.Lazy);
            if (hasLazy != null)
            {
                StatusEffects.Remove(hasLazy);
            }
        }
    }

    /// <summary>
    /// Mirrors ReduceEffort in the other direction, so a gain that lifts effort above 0 also
    /// removes Lazy.
    /// </summary>
    public void IncreaseEffort(int value)
    {
        Effort += value;
        if (Effort <= 0)
        {
            StatusEffect.statusEffect hasLazy = StatusEffects.SingleOrDefault(r => r is StatusEffect.Lazy);
            if (hasLazy == null)
            {
                StatusEffects.Add(new StatusEffect.Lazy());
            }
        }
        else
        {
            StatusEffect.statusEffect hasLazy = StatusEffects.SingleOrDefault(r => r is StatusEffect.Lazy);
            if (hasLazy != null)
            {
                StatusEffects.Remove(hasLazy);
            }
        }
    }


}
