/*
 * Runs the shop's sell window: it lists the player's owned items of one category and shows the
 * selected item's details and sell price. Start calls Open, which finds the display widgets by
 * name, looks up the shop, fills the Usable list and wires the category buttons. populateItems
 * rebuilds the list through CreateItemButton. A click goes through SelectItem to ItemChanger,
 * which refreshes the detail panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class ShopSellMenu : MonoBehaviour{

    public Item.item selectedItem;
    public string ShopName;
    public IShop SelectedShop;

    public GameObject PriceObject;
    public GameObject NumberObject;
    public GameObject SelectedButton;
    public GameObject Usable;
    public GameObject Accessory;
    public GameObject Key;
    public GameObject ScrollContent;
    public GameObject Shinies;
    public GameObject DisplayName;
    public GameObject DisplayDesc;
    public GameObject DisplayImage;

    /// <summary>
    /// i is the running pixel offset from populateItems, so only the first button (offset 0)
    /// becomes the initial selection. The object is named after the item because SelectItem looks
    /// the item up by that name.
    /// </summary>
    void CreateItemButton(KeyValuePair<Item.item, int> entry, int i)
    {

        GameObject cloneObj = (GameObject)Instantiate(Resources.Load("UI Prefabs/Button-ItemInScroll"));

        if (i == 0)
        {
            selectedItem = entry.Key;
            ItemChanger();
        }

        cloneObj.transform.SetParent(ScrollContent.transform, false);
        cloneObj.transform.localScale = new Vector3(1f, 1f, 1f);
        cloneObj.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
        cloneObj.name = entry.Key.Name;

        cloneObj.GetComponent<Button>().onClick.AddListener(SelectItem);

        foreach (Transform child in cloneObj.transform)
        {
            if (child.name == "ItemName")
            {
                child.GetComponent<Text>().text = "  " + entry.Key.Name;
            }
            else if (child.name == "ItemCount")
            {
                child.GetComponent<Text>().text = "x" + entry.Value.ToString();
            }
        }
    }

    public void EnableMovement()
    {
        GameObject.Find("Player").GetComponentInChildren<PlayerMobility>().enabled = true;
    }

    public void SetDown()
    {
        GetComponent<Animator>().SetTrigger("down");
    }

    /// <summary>
    /// Clears the list, then adds a button for each inventory item whose count is above zero and
    /// whose subclass matches ItemType. ItemType only serves as a type tag, which is why callers
    /// pass a fresh instance.
    /// </summary>
    public void populateItems(Item.item ItemType)
    {

        foreach (Transform child in ScrollContent.transform)
        {
            // The selection is cleared while old buttons are removed, so if buttons existed and no
            // matching item follows, the panel is left empty.
            selectedItem = null;
            GameObject.Destroy(child.gameObject);
            ItemChanger();
        }

        int i = 0;

        foreach (KeyValuePair<Item.item, int> entry in CurrentGameState.inventory)
        {
            if (entry.Value > 0)
            {
                if (ItemType is Item.item.Usable)
                {
                    if (entry.Key is Item.item.Usable)
                    {
                        CreateItemButton(entry, i);
                        i += 40;
                    }
                }

                else if (ItemType is Item.item.Equipment)
                {
                    if (entry.Key is Item.item.Equipment)
                    {
                        CreateItemButton(entry, i);
                        i += 40;
                    }
                }

                else if (ItemType is Item.item.Key)
                {
                    if (entry.Key is Item.item.Key)
                    {
                        CreateItemButton(entry, i);
                        i += 40;
                    }
                }

                else if (ItemType is Item.item.CatSnap)
                {
                    if (entry.Key is Item.item.CatSnap)
                    {
                        CreateItemButton(entry, i);
                        i += 40;
                    }
                }

            }
        }

        // Each button adds 40 to i, so the content height fits the list; for example, three
        // matching items give a height of 120.
        ScrollContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, i);
        Shinies.GetComponent<Text>().text = CurrentGameState.shinies.ToString();
    }

    public void SelectItem()
    {
        // Depends on the clicked button being named after its item, as set in CreateItemButton.
        selectedItem = Item.GetItemByName(EventSystem.current.currentSelectedGameObject.name);
        ItemChanger();
    }

    /// <summary>
    /// Selects ItemToUse if the player still holds one, otherwise the first owned Usable item,
    /// otherwise nothing; with nothing selected, ItemChanger shows the empty panel.
    /// </summary>
    public void SelectItem(Item.item ItemToUse)
    {

        Item.item firstItem = null;
        selectedItem = null;

        foreach (KeyValuePair<Item.item, int> entry in CurrentGameState.inventory)
        {
            if (entry.Value > 0 && entry.Key is Item.item.Usable)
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
        }
    }

    /// <summary>
    /// A null selection shows "No items found!", a zero price and count, and the Yarn sprite. Yarn
    /// is also the fallback when an item has no shop sprite of its own.
    /// </summary>
    void ItemChanger()
    {
        if (selectedItem == null)
        {
            DisplayName.GetComponent<Text>().text = string.Empty;
            DisplayDesc.GetComponent<Text>().text = "No items found!";
            PriceObject.GetComponent<Text>().text = 0.ToString();
            NumberObject.GetComponent<Text>().text = 0.ToString();
            DisplayImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Items/Shop/Yarn");

        }
        else
        {
            DisplayName.GetComponent<Text>().text = selectedItem.Name;

            DisplayDesc.GetComponent<Text>().text = selectedItem.Description;


            if (Resources.Load("Sprites/Items/Shop/" + selectedItem.Name) != null)
            {
                DisplayImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Items/Shop/" + selectedItem.Name);
            }
            else { DisplayImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Items/Shop/Yarn"); }



            // The item value is scaled by the shop's sell adjustment and truncated; for example,
            // 0.5 times a value of 25 gives 12.5, shown as 12.
            PriceObject.GetComponent<Text>().text = ((int)(SelectedShop.getSellAdjust() * selectedItem.ItemValue)).ToString();
            NumberObject.GetComponent<Text>().text = 1.ToString();
        }
    }

    public void PopulateAll()
    {

        // Each call adds one more listener to each category button; in this class the only call
        // comes from Open.
        Usable.GetComponent<Button>().onClick.AddListener(() => { populateItems(new Item.item.Usable()); });
        Accessory.GetComponent<Button>().onClick.AddListener(() => { populateItems(new Item.item.Equipment()); });
        Key.GetComponent<Button>().onClick.AddListener(() => { populateItems(new Item.item.Key()); });
    }

    public void Open(string ThisShopName)
    {


        // Widgets are matched by object name, which replaces any references set in the Inspector;
        // the search also includes this object itself.
        Transform[] ChildrenArray = GetComponentsInChildren<Transform>();
        foreach (Transform c in ChildrenArray)
        {

            if (c.name == "Content-Items")
            {
                ScrollContent = c.gameObject;
            }
            else if (c.name == "Text-Shinies")
            {
                Shinies = c.gameObject;
            }

            else if (c.name == "Text-ItemName")
            {
                DisplayName = c.gameObject;
            }

            else if (c.name == "Text-ItemDescription")
            {
                DisplayDesc = c.gameObject;
            }

            else if (c.name == "Image-Item")
            {
                DisplayImage = c.gameObject;
                DisplayImage.GetComponent<Image>().preserveAspect = true;
            }
        }

        gameObject.name = "ShopSellMenu";
        // The shop comes from the ShopName field, not the ThisShopName argument, so the field must
        // already be set. It must be resolved before populateItems runs, because ItemChanger reads
        // its sell adjustment.
        SelectedShop = new ConcreteShop().GetShop(ShopName);
        populateItems(new Item.item.Usable());
        PopulateAll();
    }

    void Start()
    {

        Open(ShopName);
        
    }
    
	void Update () 
    {

               
	}
}
