/*
 * Drives the inventory screen. Category toggles rebuild a scrolling list of buttons from
 * CurrentGameState.inventory, and clicking a button selects its item; the detail panel and the two
 * use buttons follow the selection. Start caches the detail widgets, wires the category toggles to
 * OnChange and opens the Usable tab. populateItems must run before CreateItemButton because it
 * sets Content. UseItem calls populateItems and SelectItem(Item.item) after consuming an item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InventoryMenu : MonoBehaviour
{
    private Item.item selectedItem;
    private GameObject ButtonUsePlayer;
    private GameObject ButtonUseSidekick;
    private GameObject ItemName;
    private GameObject ItemDescription;
    private GameObject Content;
    
    public void Close()
    {
    }

    /// <summary>
    /// The call with i equal to 0 is the first button and becomes the selection. The button's
    /// object name is the item name, which SelectItem() looks up, so it must match
    /// Item.GetItemByName.
    /// </summary>
    private void CreateItemButton(KeyValuePair<Item.item,int> entry, int i)
    {
        if (i==0)
        {
            selectedItem = entry.Key;
            ItemChanger();
        }

        GameObject curButton = Instantiate(Resources.Load("UI Prefabs/Button-ItemInScroll")) as GameObject;
        // Passing false keeps the prefab's local layout values under the list instead of its world
        // position.
        curButton.transform.SetParent(Content.transform, false);
        curButton.name = entry.Key.Name;
        curButton.GetComponent<Button>().onClick.AddListener(SelectItem);

        foreach (Transform child in curButton.transform)
        {
            if (child.name == "ItemName")
            {
                child.GetComponent<Text>().text = "  " + entry.Key.Name;
            }
            if (child.name == "ItemCount")
            {
                child.GetComponent<Text>().text = "x" + entry.Value.ToString();
            }
        }
    }

    /// <summary>
    /// button is a toggle's object name. Only "Button-Usable", "Button-Accessories", "Button-Key"
    /// and "Button-Catsnap" produce buttons; any other string leaves the list empty.
    /// </summary>
    public void populateItems(string button)
    {
        // Searches every descendant by name to find the list container, clear its old buttons and
        // refresh the shinies label.
        foreach (Transform ButtonContainerChild in gameObject.GetComponentsInChildren<Transform>())
        {
            if (ButtonContainerChild.name == "Content-Items")
            {
                Content = ButtonContainerChild.gameObject;
                foreach (Transform child in ButtonContainerChild)
                {
                    Destroy(child.gameObject);
                }
            }
            if (ButtonContainerChild.name == "Text-Shinies")
            {
                ButtonContainerChild.gameObject.GetComponent<Text>().text = "SHINIES: " + CurrentGameState.shinies;
            }
        }

        // i is both the first-button marker and the list height. Each button adds 40, so three
        // matches give a height of 120; only positive counts are listed.
        int i = 0;
        foreach (KeyValuePair<Item.item, int> entry in CurrentGameState.inventory)
        {
            if (entry.Value > 0)
            {
                if (button == "Button-Usable")
                {
                    if (entry.Key is Item.item.Usable)
                    {
                        CreateItemButton(entry, i);
                        i += 40;
                    }
                }
                if (button == "Button-Accessories")
                {
                    if (entry.Key is Item.item.Equipment)
                    {
                        CreateItemButton(entry, i);
                        i += 40;
                    }
                }
                if (button == "Button-Key")
                {
                    if (entry.Key is Item.item.Key)
                    {
                        CreateItemButton(entry, i);
                        i += 40;
                    }
                }
                if (button == "Button-Catsnap")
                {
                    if (entry.Key is Item.item.CatSnap)
                    {
                        CreateItemButton(entry, i);
                        i += 40;
                    }
                }
            }
        }
        // No button matched, so the detail panel is reset to its "No items found!" state.
        if (i == 0)
        {
            selectedItem = null;
            ItemChanger();
        }
        RectTransform rt = Content.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(0, i);
    }

    public void SelectItem()
    {
        selectedItem = Item.GetItemByName(EventSystem.current.currentSelectedGameObject.name);
        ItemChanger();
    }

    /// <summary>
    /// Keeps ItemToUse selected while its count is positive; otherwise it falls back to the first
    /// Usable entry with a positive count, or to none. ItemToUse must be an inventory key, or the
    /// indexer throws KeyNotFoundException.
    /// </summary>
    public void SelectItem(Item.item ItemToUse)
    {
        Item.item firstItem = null;
        selectedItem = null;
        foreach (KeyValuePair<Item.item, int> entry in CurrentGameState.inventory)
        {
            if (entry.Value > 0)
                if (entry.Key is Item.item.Usable)
                {
                    firstItem = entry.Key;
                    break;
                }

        }
        if (CurrentGameState.inventory[ItemToUse] > 0)
        {
            selectedItem = ItemToUse;
        }
        else
        {
            selectedItem = firstItem;
        }
        if (selectedItem != null)
        {
            ItemChanger();
        }
        else
        {
            ItemChanger();
            UnityEngine.Debug.Log("No items found");
        }
    }

    /// <summary>
    /// Use buttons are enabled only when the item's Menu flag is set; with no selection both are
    /// disabled.
    /// </summary>
    private void ItemChanger()
    {
        if (selectedItem == null)
        {
            ButtonUsePlayer.GetComponent<Button>().interactable = false;
            ButtonUseSidekick.GetComponent<Button>().interactable = false;
            ItemName.GetComponent<Text>().text = string.Empty;
            ItemDescription.GetComponent<Text>().text = "No items found!";
        }
        else
        {
            ButtonUsePlayer.GetComponent<Button>().interactable = selectedItem.Menu;
            ButtonUseSidekick.GetComponent<Button>().interactable = selectedItem.Menu;
            ItemName.GetComponent<Text>().text = selectedItem.Name;
            ItemDescription.GetComponent<Text>().text = selectedItem.Description;
        }
    }

    /// <summary>
    /// ColorBlock is a struct, so it is copied, edited and assigned back. Turning on stores the
    /// normal color in disabledColor and shows the pressed one; turning off restores it. E.g. with
    /// normal white and pressed grey, on gives disabled white and normal grey, and off gives normal
    /// white again.
    /// </summary>
    private void OnChange(bool on, GameObject button)
    {
        Toggle toggle = button.GetComponent<Toggle>();
        ColorBlock colors = toggle.colors;
        if (on)
        {
            colors.disabledColor = toggle.colors.normalColor;
            colors.normalColor = toggle.colors.pressedColor;
            toggle.colors = colors;
            // Only toggles in the group named "BackgroundPanel" rebuild the list.
            if (toggle.group.name == "BackgroundPanel")
            {
                populateItems(button.name);
            }
        }
        else
        {

            colors.normalColor = toggle.colors.disabledColor;
            button.GetComponent<Toggle>().colors = colors;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        GameObject DefButton = null;
        // Each delegate captures its own child, since a foreach variable is fresh per iteration.
        foreach (Transform child in GetComponentsInChildren<Transform>())
        {
            if (child.name == "Button-Usable")
            {
                DefButton = child.gameObject;
                child.gameObject.GetComponent<Toggle>().onValueChanged.AddListener(
                                                delegate (bool on) { OnChange(on, child.gameObject); });
            }
            if (child.name == "Button-Accessories")
            {
                child.gameObject.GetComponent<Toggle>().onValueChanged.AddListener(
                                                delegate (bool on) { OnChange(on, child.gameObject); });
            }
            if (child.name == "Button-Key" || child.name == "Button-Catsnap")
            {
                child.gameObject.GetComponent<Toggle>().onValueChanged.AddListener(
                                                delegate (bool on) { OnChange(on, child.gameObject); });
            }
            if (child.name == "Button-UsePlayer")
            {
                ButtonUsePlayer = child.gameObject;
            }
            if (child.name == "Button-UseSidekick")
            {
                ButtonUseSidekick = child.gameObject;
            }
            if (child.name == "Text-ItemName")
            {
                ItemName = child.gameObject;
            }
            if (child.name == "Text-ItemDescription")
            {
                ItemDescription = child.gameObject;
            }
        }
        // Called directly so the Usable tab is styled and its list built without waiting for a
        // toggle event.
        OnChange(true, DefButton);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
