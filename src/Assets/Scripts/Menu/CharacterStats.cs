/*
 * Shows the active exploring character's level, six core stats, health, effort and experience in
 * the menu's text objects. Start looks up the text objects by name and then calls PopulateStats.
 * PopulateStats first rebuilds the character's equipment bonus array from headwear, collar and
 * collar charm effects. It then writes each stat as base plus permanent boost, followed by the
 * signed equipment bonus. The six bonus slots keep one fixed order (Strength, Finesse, Speed,
 * Defense, Charm, Courage) in both AddStatsEquipBoost and PopulateStats.
 */
using static CombatantFull;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharacterStats : MonoBehaviour
{
    private GameObject Level;
    private GameObject Strength;
    private GameObject Finesse;
    private GameObject Speed;
    private GameObject Defense;
    private GameObject Charm;
    private GameObject Courage;
    private GameObject Health;
    private GameObject Effort;
    private GameObject Experience;

    /// <summary>
    /// Replaces StatsEquipBoost with a fresh zeroed array on each call, so bonuses from earlier
    /// calls or removed gear never pile up. It then sums each status effect of the headwear, the
    /// collar and every non-null charm on the collar. An empty headwear or collar slot adds
    /// nothing.
    /// </summary>
    public void EquipStatsBoost(CatSave character)
    {
        character.StatsEquipBoost = new int[6];
        if (character.EquippedHeadwear != null)
        {
            foreach (var StatusEffect in character.EquippedHeadwear.StatusEffects)
            {
                AddStatsEquipBoost(StatusEffect, character);
            }
        }
        if (character.EquippedCollar != null)
        {
            foreach (var StatusEffect in character.EquippedCollar.StatusEffects)
            {
                AddStatsEquipBoost(StatusEffect, character);
            }
            foreach (var Charm in character.EquippedCollar.charm)
            {
                if (Charm != null)
                {
                    foreach (var StatusEffect in Charm.StatusEffects)
                    {
                        AddStatsEquipBoost(StatusEffect, character);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds one effect's buffs into slots 0 to 5 in the order Strength, Finesse, Speed, Defense,
    /// Charm, Courage. PopulateStats reads the slots by these same indexes, so both must change
    /// together. A negative buff lowers its slot.
    /// </summary>
    public void AddStatsEquipBoost(StatusEffect.statusEffect StatusEffect, CatSave character)
    {
        character.StatsEquipBoost[0] += StatusEffect.BuffStrength;
        character.StatsEquipBoost[1] += StatusEffect.BuffFinesse;
        character.StatsEquipBoost[2] += StatusEffect.BuffSpeed;
        character.StatsEquipBoost[3] += StatusEffect.BuffDefense;
        character.StatsEquipBoost[4] += StatusEffect.BuffCharm;
        character.StatsEquipBoost[5] += StatusEffect.BuffCourage;
    }

    /// <summary>
    /// Formats the equipment bonus as a suffix with the sign written apart from the magnitude: 3
    /// gives " + 3", -2 gives " - 2" through Abs, and 0 gives an empty string so no suffix appears.
    /// </summary>
    public string FindModifier(int stat)
    {
        string s = string.Empty;
        if (stat > 0)
        {
            s = " + " + stat.ToString();
        }
        else if (stat < 0)
        {
            s = " - " + Mathf.Abs(stat).ToString();
        }
        else
        {
            s = string.Empty;
        }
        return s;
    }

    public void PopulateStats(CatSave combatant)
    {
        // A null character leaves every text object as it was.
        if (combatant != null)
        {
            // Must run before the stat lines, because they read StatsEquipBoost.
            EquipStatsBoost(combatant);
            Level.GetComponent<Text>().text = combatant.Level.ToString();
            // StatsCurrent and StatsPermaBoost are indexed through getStat, while the equipment
            // bonus uses its fixed slot. For example, current 10, permanent 2 and bonus -3 shows
            // "12 - 3".
            Strength.GetComponent<Text>().text = (combatant.StatsCurrent[combatant.getStat(_stat.Strength)] + combatant.StatsPermaBoost[combatant.getStat(_stat.Strength)]).ToString() + FindModifier(combatant.StatsEquipBoost[0]);
            Finesse.GetComponent<Text>().text = (combatant.StatsCurrent[combatant.getStat(_stat.Finesse)] + combatant.StatsPermaBoost[combatant.getStat(_stat.Finesse)]).ToString() + FindModifier(combatant.StatsEquipBoost[1]);
            Speed.GetComponent<Text>().text = (combatant.StatsCurrent[combatant.getStat(_stat.Speed)] + combatant.StatsPermaBoost[combatant.getStat(_stat.Speed)]).ToString() + FindModifier(combatant.StatsEquipBoost[2]);
            Defense.GetComponent<Text>().text = (combatant.StatsCurrent[combatant.getStat(_stat.Defense)] + combatant.StatsPermaBoost[combatant.getStat(_stat.Defense)]).ToString() + FindModifier(combatant.StatsEquipBoost[3]);
            Charm.GetComponent<Text>().text = (combatant.StatsCurrent[combatant.getStat(_stat.Charm)] + combatant.StatsPermaBoost[combatant.getStat(_stat.Charm)]).ToString() + FindModifier(combatant.StatsEquipBoost[4]);
            Courage.GetComponent<Text>().text = (combatant.StatsCurrent[combatant.getStat(_stat.Courage)] + combatant.StatsPermaBoost[combatant.getStat(_stat.Courage)]).ToString() + FindModifier(combatant.StatsEquipBoost[5]);
            Health.GetComponent<Text>().text = combatant.Health + " / " + combatant.MaxHealth;
            Effort.GetComponent<Text>().text = combatant.Effort + " / " + combatant.MaxEffort;
            // Shows current experience against the LevelExp value for the next level.
            Experience.GetComponent<Text>().text = combatant.Experience + " / " + combatant.LevelExp(combatant.Level + 1);
        }
    }
    void Start()
    {
        // Each name must match an active scene object with a Text component, since GameObject.Find
        // skips inactive objects and PopulateStats reads every one of these fields.
        Level = GameObject.Find("Text-LevelS");
        Strength = GameObject.Find("Text-StrengthS");
        Finesse = GameObject.Find("Text-FinesseS");
        Speed = GameObject.Find("Text-SpeedS");
        Defense = GameObject.Find("Text-DefenseS");
        Charm = GameObject.Find("Text-CharmS");
        Courage = GameObject.Find("Text-CourageS");
        Health = GameObject.Find("Text-HealthS");
        Effort = GameObject.Find("Text-EffortS");
        Experience = GameObject.Find("Text-ExperienceS");
        PopulateStats(GeneralFunctions.GetActiveExploreCombatant());
    }
	
	// Update is called once per frame
	void Update()
    {
		
	}
}
