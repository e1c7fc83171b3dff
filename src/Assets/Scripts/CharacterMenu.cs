/*
 * Drives a character screen: choosing a character fills in its name, level, stats, health, effort,
 * experience, orbs, equipment slots and ability lists from the matching entry in
 * CurrentGameState.combatants. Every UI element is reached with GameObject.Find on a fixed object
 * name, so those objects must be active when the methods run. Clicks on ability rows, items and
 * equipment buttons are traced back through EventSystem.current.currentSelectedGameObject, whose
 * name is matched against ability, item or button names. The shared state is currentPlayer plus
 * the selected ability, item and slot. populateAbilities and populateCurrent read currentPlayer,
 * so it must be set first, as characterChanger does.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class CharacterMenu : MonoBehaviour
{
    /// <summary>
    /// Set only in Start and used for the first characterChanger call; choosing a toggle later
    /// changes currentPlayer but leaves this field as it was.
    /// </summary>
    public string selectedCharacter;
    public CombatantFull.CatSave currentPlayer;
    public Ability.ability selectedAbility;
    public Item.item selectedEquip;
    /// <summary>
    /// Holds "Headwear", "Collar", "Slot1", "Slot2" or "Slot3" as set by OpenEquipment, and keeps
    /// its old value when a clicked button matches none of these.
    /// </summary>
    public string selectedEquipment;

    /// <summary>
    /// Every label is reset to "None" and slots 2 and 3 are disabled before filling, so a character
    /// with less gear does not keep the previous character's names. Charm slot buttons unlock by
    /// the collar's charm array length: a length of 2 enables Slot1 and Slot2 while Slot3 stays
    /// disabled.
    /// </summary>
    public void populateCurrent()
    {
        GameObject.Find("Text-Slot1E").GetComponent<Text>().text = "None";
        GameObject.Find("Text-Slot2E").GetComponent<Text>().text = "None";
        GameObject.Find("Text-Slot3E").GetComponent<Text>().text = "None";
        GameObject.Find("Text-CollarE").GetComponent<Text>().text = "None";
        GameObject.Find("Text-HeadwearE").GetComponent<Text>().text = "None";

        GameObject.Find("Button-Slot2").GetComponent<Button>().interactable = false;
        GameObject.Find("Button-Slot3").GetComponent<Button>().interactable = false;

        if (currentPlayer.EquippedHeadwear != null)
        {
            GameObject.Find("Text-HeadwearE").GetComponent<Text>().text = currentPlayer.EquippedHeadwear.Name;
        }
        
        if (currentPlayer.EquippedCollar != null)
        {
            GameObject.Find("Button-Slot1").GetComponent<Button>().interactable = true;
            GameObject.Find("Text-CollarE").GetComponent<Text>().text = currentPlayer.EquippedCollar.Name;
            // The Slot1 button is already enabled even when this slot is empty, so an empty slot
            // can still be opened.
            if (currentPlayer.EquippedCollar.Slot1 != null)
                GameObject.Find("Text-Slot1E").GetComponent<Text>().text = currentPlayer.EquippedCollar.Slot1.Name;
            // charm.Length counts the collar's charm slots, filled or not.
            if (currentPlayer.EquippedCollar.charm.Length > 1)
            {
                GameObject.Find("Button-Slot2").GetComponent<Button>().interactable = true;
                if (currentPlayer.EquippedCollar.Slot2 != null)
                    GameObject.Find("Text-Slot2E").GetComponent<Text>().text = currentPlayer.EquippedCollar.Slot2.Name;
                if (currentPlayer.EquippedCollar.charm.Length > 2)
                {
                    GameObject.Find("Button-Slot3").GetComponent<Button>().interactable = true;
                    if (currentPlayer.EquippedCollar.Slot3 != null)
                        GameObject.Find("Text-Slot3E").GetComponent<Text>().text = currentPlayer.EquippedCollar.Slot3.Name;
                }
            }
        }
        else {
            // Without a collar, no charm slot can be opened.
            GameObject.Find("Button-Slot1").GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Runs only while an object named "CharacterAbility" can be found. It clears both scroll
    /// contents, then builds one button per owned ability, showing its effort cost, and one per
    /// learnable ability, showing its orb cost. Each button is named after its ability so
    /// SelectAbility can map a click back to it.
    /// </summary>
    public void populateAbilities()
    {
        Debug.Log("Populating abilities");
        if (GameObject.Find("CharacterAbility") != null)
        {
            foreach (Transform child in GameObject.Find("Content-Abilities").transform)
            {
                // Destroy takes effect at the end of the frame, so the old and new rows sit under
                // the same parent until then.
                Destroy(child.gameObject);
            }
            foreach (Transform child in GameObject.Find("Content-Learn").transform)
            {
                Destroy(child.gameObject);
            }

            // j only flags the first owned ability (0, then 40, 80, ...), which becomes selected
            // and displayed; if there are no owned abilities, selectedAbility keeps its previous
            // value.
            int j = 0;
            // Called before Abilities is read, as SelectAbility also does.
            currentPlayer.RefreshAbilities();
            foreach (Ability.ability i in currentPlayer.Abilities)
            {
                GameObject TextUI = (GameObject)Instantiate(Resources.Load("UI Prefabs/Button-AbilityInScroll"));
                // Passing false keeps the prefab's local layout instead of its world position.
                TextUI.transform.SetParent(GameObject.Find("Content-Abilities").transform, false);
                TextUI.name = i.name;
                // All rows share one listener; SelectAbility recovers the clicked row from the
                // selected object's name and its parent.
                TextUI.GetComponent<Button>().onClick.AddListener(SelectAbility);
                foreach (Transform child in TextUI.transform)
                {
                    if (child.name == "AbilityName")
                    {
                        child.GetComponent<Text>().text = "  " + i.name;
                    }
                    else if (child.name == "AbilityCost")
                    {
                        child.GetComponent<Text>().text = i.effortCost.ToString();
                    }
                }
                if (j == 0)
                {
                    selectedAbility = i;
                    DisplayAbility(true);
                }
                j = j + 40;
            }
            foreach (Ability.ability i in currentPlayer.canLearn)
            {
                GameObject TextUI = (GameObject)Instantiate(Resources.Load("UI Prefabs/Button-AbilityInScroll"));
                TextUI.transform.SetParent(GameObject.Find("Content-Learn").transform, false);
                TextUI.name = i.name;
                TextUI.GetComponent<Button>().onClick.AddListener(SelectAbility);
                foreach (Transform child in TextUI.transform)
                {
                    if (child.name == "AbilityName")
                    {
                        child.GetComponent<Text>().text = "  " + i.name;
                    }
                    else if (child.name == "AbilityCost")
                    {
                        child.GetComponent<Text>().text = i.abilityOrbCost.ToString();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The owned flag decides the purchase button. An owned ability disables the button and labels
    /// it "Owned". Otherwise the button is enabled with the cost, so a cost of 3 reads "Purchase
    /// for 3 orbs".
    /// </summary>
    public void DisplayAbility(bool owned)
    {
        GameObject.Find("Text-AbilityName").GetComponent<Text>().text = selectedAbility.name;
        GameObject.Find("Text-AbilityDescription").GetComponent<Text>().text = selectedAbility.description;
        
        if (owned)
        {
            GameObject.Find("Button-AbilityPurchase").GetComponent<Button>().interactable = false;
            GameObject.Find("Button-AbilityPurchase").GetComponentInChildren<Text>().text = "Owned";
        }
        else
        {
            GameObject.Find("Button-AbilityPurchase").GetComponent<Button>().interactable = true;
            GameObject.Find("Button-AbilityPurchase").GetComponentInChildren<Text>().text = "Purchase for " + selectedAbility.abilityOrbCost + " orbs";
        }
    }

    /// <summary>
    /// Shows whatever selectedEquip holds; nothing here clears the labels.
    /// </summary>
    public void DisplayEquip()
    {
        GameObject.Find("Text-EquipName").GetComponent<Text>().text = selectedEquip.Name;
        GameObject.Find("Text-EquipDescription").GetComponent<Text>().text = selectedEquip.Description;
    }

    /// <summary>
    /// A parent named "Content-Abilities" means the owned list, and any other parent is treated as
    /// the learnable list. The first ability whose name matches is shown; if none matches, the
    /// selection and display are left unchanged.
    /// </summary>
    public void SelectAbility()
    {
        if (EventSystem.current.currentSelectedGameObject.transform.parent.name == "Content-Abilities")
        {
            currentPlayer.RefreshAbilities();
            foreach (Ability.ability i in currentPlayer.Abilities)
            {
                if (i.name == EventSystem.current.currentSelectedGameObject.name)
                {
                    selectedAbility = i;
                    DisplayAbility(true);
                    break;
                }
            }
        }
        else
        {
            foreach(Ability.ability i in currentPlayer.canLearn)
            {
                currentPlayer.RefreshAbilities();
                if (i.name == EventSystem.current.currentSelectedGameObject.name)
                {
                    selectedAbility = i;
                    DisplayAbility(false);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Inventory maps each item to an int count; the first key whose Name equals the clicked
    /// object's name becomes selectedEquip.
    /// </summary>
    public void SelectEquip()
    {
        foreach(KeyValuePair<Item.item,int> i in CurrentGameState.inventory)
        {
            if (i.Key.Name == EventSystem.current.currentSelectedGameObject.name)
            {
                selectedEquip = i.Key;
                DisplayEquip();
                break;
            }
        }
    }

    /// <summary>
    /// Start attaches this to all five equipment buttons, and it tells them apart by the clicked
    /// object's name.
    /// </summary>
    public void OpenEquipment()
    {
        if (EventSystem.current.currentSelectedGameObject.name == "Button-Headwear")
        {
            selectedEquipment = "Headwear";
        }
        else if (EventSystem.current.currentSelectedGameObject.name == "Button-Collar")
        {
            selectedEquipment = "Collar";
        }
        else if (EventSystem.current.currentSelectedGameObject.name == "Button-Slot1")
        {
            selectedEquipment = "Slot1";
        }
        else if (EventSystem.current.currentSelectedGameObject.name == "Button-Slot2")
        {
            selectedEquipment = "Slot2";
        }
        else if (EventSystem.current.currentSelectedGameObject.name == "Button-Slot3")
        {    
            selectedEquipment = "Slot3";
        }
    }

    /// <summary>
    /// After the purchase both lists are rebuilt from currentPlayer. The rebuild also reselects the
    /// first owned ability, so the display moves off the purchased one.
    /// </summary>
    public void PurchaseAbility()
    {
        currentPlayer.PurchaseAbility(selectedAbility);
        populateAbilities();
    }

    public void CharacterEquip()
    {

    }

    /// <summary>
    /// StatsEquipBoost is replaced with a fresh six-zero array on each call, so totals are
    /// recomputed, not added onto old ones. It sums headwear effects, collar effects and those of
    /// each non-null charm. For example, headwear with +2 Strength and a charm with +1 Strength
    /// give index 0 = 3.
    /// </summary>
    public void EquipStatsBoost(CombatantFull.CatSave character)
    {
        character.StatsEquipBoost = new int[6];
        if (character.EquippedHeadwear != null)
        {
            foreach (StatusEffect.statusEffect i in character.EquippedHeadwear.StatusEffects)
            {
                AddStatsEquipBoost(i, character);
            }
        }
        if (character.EquippedCollar != null)
        {
            foreach (StatusEffect.statusEffect i in character.EquippedCollar.StatusEffects)
            {
                AddStatsEquipBoost(i, character);
            }
            foreach (Item.item.Charm i in character.EquippedCollar.charm)
            {
                // Null charm entries are empty slots and contribute nothing.
                if (i != null)
                {
                    foreach (StatusEffect.statusEffect j in i.StatusEffects)
                    {
                        AddStatsEquipBoost(j, character);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses a fixed index order, 0 Strength, 1 Finesse, 2 Speed, 3 Defense, 4 Charm, 5 Courage,
    /// which characterChanger reads back by the same numbers. The array needs six entries, as
    /// EquipStatsBoost creates.
    /// </summary>
    public void AddStatsEquipBoost(StatusEffect.statusEffect StatusEffect, CombatantFull.CatSave character)
    {
        character.StatsEquipBoost[0] += StatusEffect.BuffStrength;
        character.StatsEquipBoost[1] += StatusEffect.BuffFinesse;
        character.StatsEquipBoost[2] += StatusEffect.BuffSpeed;
        character.StatsEquipBoost[3] += StatusEffect.BuffDefense;
        character.StatsEquipBoost[4] += StatusEffect.BuffCharm;
        character.StatsEquipBoost[5] += StatusEffect.BuffCourage;
    }

    /// <summary>
    /// Searches every combatant by Name. An unknown name changes nothing, and if several combatants
    /// share a name, each is rendered in turn and the last one stays on screen. The equip bonus
    /// shown is whatever StatsEquipBoost already holds, since EquipStatsBoost is not called here.
    /// </summary>
    public void characterChanger(string Character)
    {
        foreach (CombatantFull.CatSave i in CurrentGameState.combatants)
        {
            if (i.Name == Character)
            {
                currentPlayer = i;
                populateAbilities();
                populateCurrent();

                GameObject.Find("Text-CharacterName").GetComponent<Text>().text = i.Name;
                GameObject.Find("Text-CharacterLevel").GetComponent<Text>().text = i.Level.ToString();
                // The base value is StatsCurrent plus StatsPermaBoost at the index from getStat,
                // followed by the equip bonus at the fixed index. For example, 10 current, 2 perma
                // and 3 equip display "12 + 3".
                GameObject.Find("Text-StrengthS").GetComponent<Text>().text = (i.StatsCurrent[i.getStat(CombatantFull._stat.Strength)] + i.StatsPermaBoost[i.getStat(CombatantFull._stat.Strength)]).ToString() + " + " + i.StatsEquipBoost[0].ToString();
                GameObject.Find("Text-FinesseS").GetComponent<Text>().text = (i.StatsCurrent[i.getStat(CombatantFull._stat.Finesse)] + i.StatsPermaBoost[i.getStat(CombatantFull._stat.Finesse)]).ToString() + " + " + i.StatsEquipBoost[1].ToString();
                GameObject.Find("Text-SpeedS").GetComponent<Text>().text = (i.StatsCurrent[i.getStat(CombatantFull._stat.Speed)] + i.StatsPermaBoost[i.getStat(CombatantFull._stat.Speed)]).ToString() + " + " + i.StatsEquipBoost[2].ToString();
                GameObject.Find("Text-DefenseS").GetComponent<Text>().text = (i.StatsCurrent[i.getStat(CombatantFull._stat.Defense)] + i.StatsPermaBoost[i.getStat(CombatantFull._stat.Defense)]).ToString() + " + " + i.StatsEquipBoost[3].ToString();
                GameObject.Find("Text-CharmS").GetComponent<Text>().text = (i.StatsCurrent[i.getStat(CombatantFull._stat.Charm)] + i.StatsPermaBoost[i.getStat(CombatantFull._stat.Charm)]).ToString() + " + " + i.StatsEquipBoost[4].ToString();
                GameObject.Find("Text-CourageS").GetComponent<Text>().text = (i.StatsCurrent[i.getStat(CombatantFull._stat.Courage)] + i.StatsPermaBoost[i.getStat(CombatantFull._stat.Courage)]).ToString() + " + " + i.StatsEquipBoost[5].ToString();
                GameObject.Find("Text-HealthS").GetComponent<Text>().text = i.Health + " / " + i.MaxHealth;
                GameObject.Find("Text-EffortS").GetComponent<Text>().text = i.Effort + " / " + i.MaxEffort;
                // Experience is shown against the value LevelExp returns for Level + 1.
                GameObject.Find("Text-ExperienceS").GetComponent<Text>().text = i.Experience + " / " + i.LevelExp(i.Level + 1);
                GameObject.Find("Text-AbilityOrbS").GetComponent<Text>().text = i.AbilityOrbs.ToString();
                GeneralFunctions.RefreshPanelCat(Character);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // The screen opens on the character named "Nugget"; if no combatant has that name,
        // characterChanger leaves the screen unfilled.
        selectedCharacter = "Nugget";
        characterChanger(selectedCharacter);
        // By default GetComponentsInChildren returns only active toggles, so inactive ones get no
        // listener.
        Toggle[] toggles = GetComponentsInChildren<Toggle>();

        foreach (Toggle toggle in toggles)
        {
            // Each lambda captures its own toggle because the foreach variable is fresh per
            // iteration. A toggle's GameObject name must equal a combatant's Name for the switch
            // to work.
            toggle.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
            {
                // onValueChanged also fires when a toggle turns off; this check makes only the
                // toggle turning on reload the screen.
                if (toggle.GetComponent<Toggle>().isOn == true)
                {
                    characterChanger(toggle.gameObject.name);
                }
            });
        }
        // These listeners are added once, here, and all route to OpenEquipment.
        GameObject.Find("Button-Headwear").GetComponent<Button>().onClick.AddListener(OpenEquipment);
        GameObject.Find("Button-Collar").GetComponent<Button>().onClick.AddListener(OpenEquipment);
        GameObject.Find("Button-Slot1").GetComponent<Button>().onClick.AddListener(OpenEquipment);
        GameObject.Find("Button-Slot2").GetComponent<Button>().onClick.AddListener(OpenEquipment);
        GameObject.Find("Button-Slot3").GetComponent<Button>().onClick.AddListener(OpenEquipment);
    }


    // Update is called once per frame
    void Update()
    {
    }
}
