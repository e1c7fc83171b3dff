/*
 * Wires a debug panel's buttons, found in the scene by name, to actions on shared game state:
 * save, reload, reset, adding items, and changing health and experience of every combatant.
 * Amounts are read from InputField children of this object, matched by name. Each handler applies
 * them to CurrentGameState or through Item.item.GimmeStuff. The item dropdown is filled once at
 * Start from the names in the current inventory.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DebugMenu : MonoBehaviour {
    Dropdown ItemDropdown;
    Dropdown QuestDropdown;

	// Use this for initialization
	void Start () {
        ItemDropdown = GameObject.Find("AddItemDropdown").GetComponent<Dropdown>();
        QuestDropdown = GameObject.Find("Dropdown-Quests").GetComponent<Dropdown>();
        GameObject.Find("Button-Save").GetComponent<Button>().onClick.AddListener(delegate { GameState.SaveGame(); });
        GameObject.Find("Button-Load").GetComponent<Button>().onClick.AddListener(delegate { GameState.LoadState(); CurrentGameState.ResetGame(); GameState.LoadGame(); });
        GameObject.Find("Button-Reset").GetComponent<Button>().onClick.AddListener(Reset);
        GameObject.Find("Button-AddItem").GetComponent<Button>().onClick.AddListener(AddItemChange);
        GameObject.Find("Button-AddItems").GetComponent<Button>().onClick.AddListener(AddItemsChange);
        GameObject.Find("Button-HealthChange").GetComponent<Button>().onClick.AddListener(HealthChange);
        GameObject.Find("Button-ExperienceToChange").GetComponent<Button>().onClick.AddListener(XPChange);

        PopulateDebugItem();
    }

    public void Reset()
    {
        ResetGame.Reset();
    }

    public void HealthChange()
    {
        int amount = 0;

        // Only direct children are scanned. If several share the name, the last one's text wins,
        // and with no match the amount stays 0.
        foreach (Transform child in transform)
        {
            if (child.name == "HealthToChange")
            {
                amount = int.Parse(child.GetComponent<InputField>().text);
            }
        }

        foreach (CombatantFull.CatSave cat in CurrentGameState.combatants)
        {
            // The amount is a percentage of MaxHealth. With MaxHealth 80 and input 25, 80 / 100 =
            // 0.8 and 0.8 * 25 = 20 health added. A negative input subtracts, and the cast
            // truncates toward zero, so MaxHealth 80 with input 3 gives 2.4, which becomes 2.
            cat.Health += (int)((cat.MaxHealth / 100.0f) * amount);
        }
    }

    public void XPChange()
    {
        int amount = 0;

        foreach (Transform child in transform)
        {
            if (child.name == "ExperienceToChange")
            {
                amount = int.Parse(child.GetComponent<InputField>().text);
            }
        }

        foreach (CombatantFull.CatSave cat in CurrentGameState.combatants)
        {
            cat.AddExperience(amount, cat);
        }
    }

    public void PopulateDebugItem()
    {
        // Options are appended without clearing first, so a second call would list each inventory
        // name again.
        foreach(KeyValuePair<Item.item, int> entry in CurrentGameState.inventory)
        {
            ItemDropdown.options.Add(new Dropdown.OptionData(entry.Key.Name));
        }
    }

    public void AddItem(string name, int count)
    {
        Item.item.GimmeStuff(name, count);
    }

    /// <summary>
    /// Passes only a count, with no item name, to the single-argument GimmeStuff overload.
    /// </summary>
    public void AddItem(int count)
    {
        Item.item.GimmeStuff(count);
    }

    public void AddItemChange()
    {
        int amount = 0;
        // The item name comes from a Text object named SelectedItem found anywhere in the scene,
        // not read from ItemDropdown.
        string item = GameObject.Find("SelectedItem").GetComponent<Text>().text;

        foreach (Transform child in transform)
        {
            if (child.name == "ItemCountToAdd")
            {
                amount = int.Parse(child.GetComponent<InputField>().text);
            }
        }
        
        AddItem(item, amount);
    }

    public void AddItemsChange()
    {
        int amount = 0;

        foreach (Transform child in transform)
        {
            if (child.name == "ItemsCountToAdd")
            {
                amount = int.Parse(child.GetComponent<InputField>().text);
            }
        }

        AddItem(amount);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
