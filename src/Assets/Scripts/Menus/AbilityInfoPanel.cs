/*
 * Fills the ability detail panel's text and icon slots. UpdateAbility with an argument stores the
 * ability and redraws at once. ManageInfo only stores it and fires the "switch" animation trigger,
 * leaving the parameterless UpdateAbility to redraw from the stored value. PopulateInfo clears old
 * icons, then writes the title, description, effect icons, target label, stat icon, power and
 * effort.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilityInfoPanel : MonoBehaviour
{
    public GameObject Title;
    public GameObject Description;
    public GameObject Targets;
    public GameObject Uses;
    public GameObject Power;
    public GameObject Effort;
    public GameObject Applies;

    /// <summary>
    /// Ability remembered between ManageInfo and the parameterless UpdateAbility. It is unset until
    /// one of the setters runs.
    /// </summary>
    private Ability.ability AbilityToDisplay;

    public void UpdateAbility() {
        PopulateInfo(AbilityToDisplay);
    }

    public void UpdateAbility(Ability.ability abilityToDisplay) {
        AbilityToDisplay = abilityToDisplay;
        PopulateInfo(AbilityToDisplay);
    }
    public void ManageInfo(Ability.ability abilityToDisplay) {
        AbilityToDisplay = abilityToDisplay;
        GetComponent<Animator>().SetTrigger("switch");
    }

    public void PopulateInfo(Ability.ability Ability)
    {
        // GetComponentsInChildren also returns Applies itself and deeper descendants. The parent
        // test destroys only direct children, whose own children go with them.
        foreach (Transform child in Applies.GetComponentsInChildren<Transform>())
        {
            if (child.parent.transform == Applies.transform)
            {
                // Destroy is deferred to the end of the frame, so old icons still exist alongside
                // the new ones until then.
                Destroy(child.gameObject);
            }
        }
        foreach (Transform child in Uses.GetComponentsInChildren<Transform>())
        {
            if (child.parent.transform == Uses.transform)
            {
                Destroy(child.gameObject);
            }
        }
        Title.GetComponent<Text>().text = Ability.name;
        Description.GetComponent<Text>().text = Ability.description;

        foreach (StatusEffect.statusEffect StatusEffect in Ability.AddedEffects)
        {
            // Each effect's prefab is loaded by name, so an effect named Stun loads "UI
            // Prefabs/Icons/Stun".
            GameObject effect = (GameObject)Instantiate(Resources.Load("UI Prefabs/Icons/" + StatusEffect.Name));
            effect.transform.SetParent(Applies.transform, false);
        }

        // The enum name is compared as a string. Any value not listed here leaves the label empty.
        string target = string.Empty;
        if (Ability.targets.ToString() == "OneEnemy")
        {
            target = "One Enemy";
        }
        else if (Ability.targets.ToString() == "OneAlly")
        {
            target = "One Ally";
        }
        else if (Ability.targets.ToString() == "AllEnemy")
        {
            target = "All Enemies";
        }
        else if (Ability.targets.ToString() == "AllAlly")
        {
            target = "All Allies";
        }
        else if (Ability.targets.ToString() == "Self")
        {
            target = "Self";
        }
        else if (Ability.targets.ToString() == "None")
        {
            target = "None";
        }
        else if (Ability.targets.ToString() == "Any")
        {
            target = "Any";
        }

        Targets.GetComponent<Text>().text = target;

        if (Ability.stat.ToString() != null)
        {
            // The stat icon path is "UI Prefabs/Icon_" followed by the stat's enum name.
            GameObject symbol = (GameObject)Instantiate(Resources.Load("UI Prefabs/Icon_" + Ability.stat));
            symbol.transform.SetParent(Uses.transform, false);
        }
        Power.GetComponent<Text>().text = Ability.power.ToString();

        // A zero effort cost is shown as "N/A" instead of 0.
        if (Ability.effortCost != 0)
        {
            Effort.GetComponent<Text>().text = Ability.effortCost.ToString();
        } else
        {
            Effort.GetComponent<Text>().text = "N/A";
        }
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
