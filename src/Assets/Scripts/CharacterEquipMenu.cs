using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Lists owned items for the slot chosen in CharacterMenu and equips or removes them on the current
/// character, keeping inventory counts in step with what is equipped.
/// </summary>
public class CharacterEquipMenu : MonoBehaviour
{

    /// <summary>
    /// Found by name in Start; every other method here assumes Start has already run.
    /// </summary>
    private GameObject CharCanvas;

    /// <summary>
    /// The item to equip is read from the event system's currently selected object, so this must
    /// run from the clicked item button's own click.
    /// </summary>
    public void SelectEquip()
    {

        // Only the entry matching currentPlayer is changed; the break stops the loop right after
        // it.
        foreach (CombatantFull.CatSave character in CurrentGameState.combatants)
        {
            Item.item removedItem = null;
            if (character == CharCanvas.GetComponent<CharacterMenu>().currentPlayer)
            {

                if (CharCanvas.GetComponent<CharacterMenu>().selectedEquipment == "Headwear")
                {
                    removedItem = character.EquippedHeadwear;
                    character.SetHeadwear = EventSystem.current.currentSelectedGameObject.GetComponent<ItemButton>().ButtonItem as Item.item.Headwear;
                }
                else if (CharCanvas.GetComponent<CharacterMenu>().selectedEquipment == "Body")
                {
                    removedItem = character.EquippedBody;
                    character.SetBody = EventSystem.current.currentSelectedGameObject.GetComponent<ItemButton>().ButtonItem as Item.item.Body;
                }
                else if (CharCanvas.GetComponent<CharacterMenu>().selectedEquipment == "Collar")
                {
                    removedItem = character.EquippedCollar;
                    character.EquippedCollar = EventSystem.current.currentSelectedGameObject.GetComponent<ItemButton>().ButtonItem as Item.item.Collar;
                }
                else if (CharCanvas.GetComponent<CharacterMenu>().selectedEquipment == "Slot1")
                {
                    removedItem = character.EquippedCollar.Slot1;
                    character.EquippedCollar.Slot1 = EventSystem.current.currentSelectedGameObject.GetComponent<ItemButton>().ButtonItem as Item.item.Charm;
                }
                else if (CharCanvas.GetComponent<CharacterMenu>().selectedEquipment == "Slot2")
                {
                    removedItem = character.EquippedCollar.Slot2;
                    character.EquippedCollar.Slot2 = EventSystem.current.currentSelectedGameObject.GetComponent<ItemButton>().ButtonItem as Item.item.Charm;
                }
                else if (CharCanvas.GetComponent<CharacterMenu>().selectedEquipment == "Slot3")
                {
                    removedItem = character.EquippedCollar.Slot3;
                    character.EquippedCollar.Slot3 = EventSystem.current.currentSelectedGameObject.GetComponent<ItemButton>().ButtonItem as Item.item.Charm;
                }

                // When the slot was empty nothing goes back to inventory.
                if (removedItem != null)
                {
                    // A collar's charms are returned first, then the collar itself is counted once
                    // below.
                    if (removedItem is Item.item.Collar)
                    {
                        removedItem = EmptyCollar(removedItem as Item.item.Collar, character);
                    }

                    CurrentGameState.inventory[removedItem] += 1;
                }

                // The new item leaves inventory after the old one returns. For example, with two
                // identical hats, one equipped and a count of 1, equipping the other raises the
                // count to 2 and then drops it back to 1.
                CurrentGameState.inventory[EventSystem.current.currentSelectedGameObject.GetComponent<ItemButton>().ButtonItem] -= 1;

                // Stats are recomputed only after the slot has changed, then the character view is
                // refreshed.
                CharCanvas.GetComponent<CharacterMenu>().EquipStatsBoost(character);
                CharCanvas.GetComponent<CharacterMenu>().characterChanger(character.Name);

                // The sprite updates only while headwear stays equipped; RemoveEquip handles
                // taking it off.
                if (character.EquippedHeadwear != null)
                {
                    ChangeSprite(CharCanvas.GetComponent<CharacterMenu>().currentPlayer.Name, character.EquippedHeadwear.Name);
                }

                break;
            }
        }
        // Runs even when no character matched, rebuilding the tabs and side panel for
        // currentPlayer.
        CharCanvas.GetComponent<CharacterMenu>().populateCurrent();
        GeneralFunctions.RefreshPanelCat(CharCanvas.GetComponent<CharacterMenu>().currentPlayer.Name);

        gameObject.GetComponent<Animator>().SetTrigger("down");
    }

    /// <summary>
    /// Nugget maps to the Player object; any other name updates the Headwear component under
    /// sidekickPanel.
    /// </summary>
    public void ChangeSprite(string Name, string Headwear)
    {
        if (Name == "Nugget")
        {
            GameObject.Find("Player").GetComponentInChildren<Headwear>().EquippedHeadwear = Headwear;
            GameObject.Find("Player").GetComponentInChildren<Headwear>().SetHeadwearNoGet();
        }
        else
        {
            Debug.Log("should be changing sidekick");
            GameObject.Find("sidekickPanel").GetComponentInChildren<Headwear>().EquippedHeadwear = Headwear;
            GameObject.Find("sidekickPanel").GetComponentInChildren<Headwear>().SetHeadwearNoGet();
        }
    }

    /// <summary>
    /// Returns each filled charm slot to inventory and empties it, then hands back the same collar
    /// so the caller can count it. Slot1 is checked whatever charm.Length is.
    /// </summary>
    public Item.item EmptyCollar(Item.item.Collar CollarToRemove, CombatantFull.CatSave character)
    {
        if (CollarToRemove.Slot1 != null)
        {
            CurrentGameState.inventory[CollarToRemove.Slot1] += 1;
            CollarToRemove.Slot1 = null;
        }
        // charm.Length gates the later slots. A length of 1 clears only Slot1, 2 also clears
        // Slot2, and 3 clears all three.
        if (CollarToRemove.charm.Length > 1)
        {
            if (CollarToRemove.Slot2 != null)
            {
                CurrentGameState.inventory[CollarToRemove.Slot2] += 1;
                CollarToRemove.Slot2 = null;
            }


            if (CollarToRemove.charm.Length > 2)
            {
                if (CollarToRemove.Slot3 != null)
                {
                    CurrentGameState.inventory[CollarToRemove.Slot3] += 1;
                    CollarToRemove.Slot3 = null;
                }
            }

        }
        return CollarToRemove;

    }
    /// <summary>
    /// Unequips the selected slot for currentPlayer and returns the item, plus any charms on a
    /// removed collar, to inventory.
    /// </summary>
    public void RemoveEquip()
    {
        //Run through the list of possible items
        foreach (CombatantFull.CatSave character in CurrentGameState.combatants)
        {
            Item.item removedItem = null;
            //find which character matches the person that needs to change equipment
            if (character == CharCanvas.GetComponent<CharacterMenu>().currentPlayer)
            {
                //This series of if statments decides which item needs to be removed from the character
                if (CharCanvas.GetComponent<CharacterMenu>().selectedEquipment == "Headwear")
                {
                    removedItem = character.EquippedHeadwear;
                    character.SetHeadwear = null;
                }
                else if (CharCanvas.GetComponent<CharacterMenu>().selectedEquipment == "Body")
                {
                    removedItem = character.EquippedBody;
                    character.SetBody = null;
                }
                else if (CharCanvas.GetComponent<CharacterMenu>().selectedEquipment == "Collar")
                {
                    removedItem = character.EquippedCollar;
                    character.EquippedCollar = null;
                }
                else if (CharCanvas.GetComponent<CharacterMenu>().selectedEquipment == "Slot1")
                {
                    removedItem = character.EquippedCollar.Slot1;
                    character.EquippedCollar.Slot1 = null;
                }
                else if (CharCanvas.GetComponent<CharacterMenu>().selectedEquipment == "Slot2")
                {
                    removedItem = character.EquippedCollar.Slot2;
                    character.EquippedCollar.Slot2 = null;
                }
                else if (CharCanvas.GetComponent<CharacterMenu>().selectedEquipment == "Slot3")
                {
                    removedItem = character.EquippedCollar.Slot3;
                    character.EquippedCollar.Slot3 = null;
                }
                //If something has been removed, let's see if we need to empty the slots
                if (removedItem != null)
                {
                    if (removedItem is Item.item.Collar)
                    {

                        removedItem = EmptyCollar(removedItem as Item.item.Collar, character);
                    }

                    //give the item back to the inventory
                    CurrentGameState.inventory[removedItem] += 1;
                }
                CharCanvas.GetComponent<CharacterMenu>().EquipStatsBoost(character);
                CharCanvas.GetComponent<CharacterMenu>().characterChanger(character.Name);

                break;
            }

        }
        //It will then fill all the categories (tabs), change stats, and fill the item display
        CharCanvas.GetComponent<CharacterMenu>().populateCurrent();
        GeneralFunctions.RefreshPanelCat(CharCanvas.GetComponent<CharacterMenu>().currentPlayer.Name);

        // Only headwear has a visible sprite to update; the other slots change nothing on screen.
        if (CharCanvas.GetComponent<CharacterMenu>().selectedEquipment == "Headwear")
            ChangeSprite(CharCanvas.GetComponent<CharacterMenu>().currentPlayer.Name, string.Empty);


        gameObject.GetComponent<Animator>().SetTrigger("down");
    }
    /// <summary>
    /// Fills Content-Equipment with one button per owned item of the requested type. EquipType is
    /// Headwear, Body, Collar or Slot1 to Slot3. Remove is greyed out when the slot is already
    /// empty.
    /// </summary>
    public void populateEquipment(string EquipType)
    {
        int iterator = 0;

        //The bool decides if it should show the remove button or not
        bool RemoveButton = true;

        //firstly, we need to find the content section again so that we can load 'a bunch of buttons'
        GameObject ButtonHolder = gameObject;
        // The last descendant named Content-Equipment wins; if none exists, the buttons go under
        // this object itself.
        foreach (Transform trans in gameObject.GetComponentsInChildren<Transform>())
        {
            if (trans.name == "Content-Equipment")
            {
                ButtonHolder = trans.gameObject;
            }
        }

        if (EquipType == "Collar")
        {

            if (CharCanvas.GetComponent<CharacterMenu>().currentPlayer.EquippedCollar == null)
            {
                RemoveButton = false;
            }

            foreach (var item in CurrentGameState.inventory)
            {
                // Only items with a positive count get a button, so an item whose every copy is
                // equipped drops out of the list.
                if (item.Key is Item.item.Collar && item.Value > 0)
                {
                    //we're going to start by instantiating the prefab
                    GameObject AbilityButton = (GameObject)Instantiate(Resources.Load("UI Prefabs/Button-EquipInScroll"));
                    //We're going to make it a child of equipment
                    AbilityButton.transform.SetParent(ButtonHolder.transform, false);
                    //We will then need to change its name
                    AbilityButton.name = item.Key.Name;
                    //We need to add an event listener to it that will equip the selected item
                    AbilityButton.GetComponent<Button>().onClick.AddListener(SelectEquip);
                    //Next it needs to find that the children so we can fill out the blanks.
                    foreach (Transform trans in AbilityButton.transform)
                    {
                        //the specific child name is a literal in the ability button prefab
                        if (trans.name == "EquipName")
                        {
                            trans.GetComponent<Text>().text = "  " + item.Key.Name;
                        }
                        else if (trans.name == "EquipCount")
                        {
                            trans.GetComponent<Text>().text = item.Value.ToString();
                        }

                    }
                    iterator += 40;
                }
            }
        }
        else if (EquipType.StartsWith("Slot"))
        {
            // Substring(4) strips the Slot prefix, so Slot2 gives 2.
            if (EquipType.Substring(4) == "1")
            {
                // Reads the equipped collar's slot, so a collar must be equipped before a Slot tab
                // is opened.
                if (CharCanvas.GetComponent<CharacterMenu>().currentPlayer.EquippedCollar.Slot1 == null)
                {
                    RemoveButton = false;
                }
            }
            else if (EquipType.Substring(4) == "2")
            {
                if (CharCanvas.GetComponent<CharacterMenu>().currentPlayer.EquippedCollar.Slot2 == null)
                {
                    RemoveButton = false;
                }
            }
            else if (EquipType.Substring(4) == "3")
            {
                if (CharCanvas.GetComponent<CharacterMenu>().currentPlayer.EquippedCollar.Slot3 == null)
                {
                    RemoveButton = false;
                }
            }
            foreach (var item in CurrentGameState.inventory)
            {
                // Any charm can go in any slot; the slot number only affects the Remove button.
                if (item.Key is Item.item.Charm && item.Value > 0)
                {
                    //we're going to start by instantiating the prefab
                    GameObject AbilityButton = (GameObject)Instantiate(Resources.Load("UI Prefabs/Button-EquipInScroll"));
                    //We're going to make it a child of equipment
                    AbilityButton.transform.SetParent(ButtonHolder.transform, false);
                    //We will then need to change its name
                    AbilityButton.name = item.Key.Name;
                    //We need to add an event listener to it that will equip the selected item
                    AbilityButton.GetComponent<Button>().onClick.AddListener(SelectEquip);
                    //Next it needs to find that the children so we can fill out the blanks.
                    foreach (Transform trans in AbilityButton.transform)
                    {
                        //the specific child name is a literal in the ability button prefab
                        if (trans.name == "EquipName")
                        {
                            trans.GetComponent<Text>().text = "  " + item.Key.Name;
                        }
                        else if (trans.name == "EquipCount")
                        {
                            trans.GetComponent<Text>().text = item.Value.ToString();
                        }

                    }
                    iterator += 40;
                }
            }
        }
        else if (EquipType == "Headwear" || EquipType == "Body")
        {

            //This if statement decides if we show the remove button or not
            //If nothing is equiped there should be no removing
            if ((EquipType == "Headwear" ? (Item.item)CharCanvas.GetComponent<CharacterMenu>().currentPlayer.EquippedHeadwear : CharCanvas.GetComponent<CharacterMenu>().currentPlayer.EquippedBody) == null)
            {
                RemoveButton = false;
            }
            //This will go through what is in the inventory and find the headwear
            foreach (var item in CurrentGameState.inventory)
            {
                if ((EquipType == "Headwear" ? item.Key is Item.item.Headwear : item.Key is Item.item.Body) && item.Value > 0)
                {
                    //we're going to start by instantiating the prefab
                    GameObject AbilityButton = (GameObject)Instantiate(Resources.Load("UI Prefabs/Button-EquipInScroll"));
                    //We're going to make it a child of equipment
                    AbilityButton.transform.SetParent(ButtonHolder.transform, false);
                    //We will then need to change its name
                    AbilityButton.name = item.Key.Name;
                    //We need to add an event listener to it that will equip the selected item
                    AbilityButton.GetComponent<Button>().onClick.AddListener(SelectEquip);
                    //Next it needs to find that the children so we can fill out the blanks.
                    foreach (Transform trans in AbilityButton.transform)
                    {
                        //the specific child name is a literal in the ability button prefab
                        if (trans.name == "EquipName")
                        {
                            trans.GetComponent<Text>().text = "  " + item.Key.Name;
                        }
                        else if (trans.name == "EquipCount")
                        {
                            trans.GetComponent<Text>().text = item.Value.ToString();
                        }

                    }
                    iterator += 40;
                }
            }
        }
        //This decides if the remove button is interactable or not.
        if (!RemoveButton)
        {
            GameObject.Find("Button-Remove").GetComponent<Button>().interactable = false;
        }

    }
    // Start is called before the first frame update
    void Start()
    {
        //Setup the Canvas
        CharCanvas = GameObject.Find("CharCanvas");

        //We then need to add an event listener to the remove button
        GameObject.Find("Button-Remove").GetComponent<Button>().onClick.AddListener(RemoveEquip);

        //Next we need to populate the category so we can fill it with buttons so the player can decide what to equip
        CharCanvas.GetComponent<CharacterMenu>().characterChanger(CharCanvas.GetComponent<CharacterMenu>().currentPlayer.Name);

        // Runs last, after CharCanvas is set and characterChanger has refreshed the current
        // player, so the list reflects that player's slots.
        populateEquipment(CharCanvas.GetComponent<CharacterMenu>().selectedEquipment);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
