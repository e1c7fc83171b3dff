/*
 * Runs the buy screen for one shop. Open caches the display widgets and renames this object to
 * "ShopMenu" so BuyItem can find it. It then gets the shop from ConcreteShop and shows its Usable
 * stock. populateItems merges the shop's limited and regular stock and builds one button per
 * matching entry. Selecting a button fills the name, description, image, price and amount labels
 * that BuyItem parses when buying.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopBuyMenu : MonoBehaviour
{
    public Item.item selectedItem;
    private string ShopName;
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

    public void EnableMovement()
    {
        // Re-enables the PlayerMobility component under the object named "Player".
        GameObject.Find("Player").GetComponentInChildren<PlayerMobility>().enabled = true;
    }
    public void SetDown()
    {
        GetComponent<Animator>().SetTrigger("down");
    }
    /// <summary>
    /// The call with i equal to 0 is the first button and becomes the selection, so the price
    /// labels start filled. Button object names are item names, read back by SelectItem().
    /// </summary>
    private void CreateItemButton(KeyValuePair<Item.item, int> entry, int i, bool special)
    {
        GameObject curButton = Instantiate(Resources.Load("UI Prefabs/Button-ItemInScroll")) as GameObject;
        if (i == 0)
        {
            selectedItem = entry.Key;
            SelectedButton = curButton;
            ItemChanger();
        }
        curButton.transform.SetParent(ScrollContent.transform);
        // SetParent keeps world-space values by default, so the scale is reset to 1 after
        // parenting.
        curButton.transform.localScale = new Vector3(1, 1, 1);
        curButton.transform.rotation = new Quaternion(0, 0, 0, 0);
        curButton.name = entry.Key.Name;
        // Limited entries are tinted green and their label prefixed with "LIMITED", which BuyItem
        // checks to charge the limited stock.
        if (special)
        {
            curButton.GetComponent<Image>().color = new Color(0f, 0.8f, 0f);
        }
        curButton.GetComponent<Button>().onClick.AddListener(SelectItem);

        foreach (Transform child in curButton.transform)
        {
            if (child.name == "ItemName")
            {
                    if (special)
                    {
                        child.GetComponent<Text>().text = "  LIMITED " + entry.Key.Name;
                    }
                    else
                    {
                        child.GetComponent<Text>().text = "  " + entry.Key.Name;
                    }
            }
            if (child.name == "ItemCount")
            {
                    child.GetComponent<Text>().text = "x" + entry.Value.ToString();
            }
        }
    }
    /// <summary>
    /// ItemType is a throwaway instance used only for its runtime type, and entries with a count of
    /// zero or less are skipped. i is passed by reference so the caller gets the final height, 40
    /// per button.
    /// </summary>
    public void stockInventory(List<Triple<Item.item, int, bool>> inventory, Item.item ItemType, ref int i)
    {
        foreach (var entry in inventory)
        {
            if (entry.Second > 0)
            {
                if (ItemType is Item.item.Usable)
                {
                    if (entry.First is Item.item.Usable)
                    {
                        CreateItemButton(new KeyValuePair<Item.item, int>(entry.First, entry.Second), i, entry.Third);
                        i += 40;
                    }
                }
                if (ItemType is Item.item.Equipment)
                {
                    if (entry.First is Item.item.Equipment)
                    {
                        CreateItemButton(new KeyValuePair<Item.item, int>(entry.First, entry.Second), i, entry.Third);
                        i += 40;
                    }
                }
                if (ItemType is Item.item.Key)
                {
                    if (entry.First is Item.item.Key)
                    {
                        CreateItemButton(new KeyValuePair<Item.item, int>(entry.First, entry.Second), i, entry.Third);
                        i += 40;
                    }
                }
                if (ItemType is Item.item.CatSnap)
                {
                    if (entry.First is Item.item.CatSnap)
                    {
                        CreateItemButton(new KeyValuePair<Item.item, int>(entry.First, entry.Second), i, entry.Third);
                        i += 40;
                    }
                }
            }
        }
    }

    public void populateItems(Item.item ItemType)
    {
        // Each old button clears the selection before it is destroyed; an empty list resets
        // nothing here.
        foreach (Transform child in ScrollContent.transform)
        {
            SelectedButton = null;
            selectedItem = null;
            ItemChanger();
            Destroy(child.gameObject);
        }

        List<Triple<Item.item, int, bool>> InventoryTemp = new List<Triple<Item.item, int, bool>>();
        Debug.Log(ShopName);
        foreach (KeyValuePair<string, Dictionary<Item.item, int>> inventory in CurrentGameState.ShopsSpecial)
        {
            Debug.Log(inventory.Key + "" + inventory.Value);
        }
        // Limited entries go first, so one of them becomes the selected first button when any
        // match the category. ShopsSpecial must hold a key for ShopName.
        foreach (KeyValuePair<Item.item, int> entry in CurrentGameState.ShopsSpecial[ShopName])
        {
            InventoryTemp.Add(new Triple<Item.item, int, bool>(entry.Key, entry.Value, true));
        }
        foreach (KeyValuePair<Item.item, int> entry in SelectedShop.getInventory())
        {
            InventoryTemp.Add(new Triple<Item.item, int, bool>(entry.Key, entry.Value, false));
        }

        int i = 0;
        stockInventory(InventoryTemp, ItemType, ref i);
        // Two matching entries give a content height of 80.
        ScrollContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, i);
        Shinies.GetComponent<Text>().text = CurrentGameState.shinies.ToString();
    }

    public void SelectItem()
    {
        selectedItem = Item.GetItemByName(EventSystem.current.currentSelectedGameObject.name);
        SelectedButton = EventSystem.current.currentSelectedGameObject;
        ItemChanger();
    }

    /// <summary>
    /// With no selection the panel shows "No items found!", the Yarn sprite and a zero price and
    /// amount.
    /// </summary>
    private void ItemChanger()
    {
        if (selectedItem == null)
        {
            DisplayName.GetComponent<Text>().text = string.Empty;
            DisplayDesc.GetComponent<Text>().text = "No items found!";
            DisplayImage.GetComponent<Image>().sprite =
                            Resources.Load<Sprite>("Sprites/Items/Shop/" + "Yarn");
            PriceObject.GetComponent<Text>().text = "0";
            NumberObject.GetComponent<Text>().text = "0";
        }
        else
        {
            DisplayName.GetComponent<Text>().text = selectedItem.Name;
            DisplayDesc.GetComponent<Text>().text = selectedItem.Description;
            // Falls back to the Yarn sprite when no resource is named after the item.
            if (Resources.Load("Sprites/Items/Shop/" + selectedItem.Name) != null)
            {
                Debug.Log("image found");
                DisplayImage.GetComponent<Image>().sprite =
                                Resources.Load<Sprite>("Sprites/Items/Shop/" + selectedItem.Name);
            }
            else
            {
                Debug.Log("image not found");
                DisplayImage.GetComponent<Image>().sprite =
                                Resources.Load<Sprite>("Sprites/Items/Shop/" + "Yarn");
            }
            // The price is truncated to an int, e.g. adjust 1.5 with value 15 gives 22.5, shown as
            // 22; the amount starts at 1.
            PriceObject.GetComponent<Text>().text = ((int)(SelectedShop.getPriceAdjust() * selectedItem.ItemValue)).ToString();
            NumberObject.GetComponent<Text>().text = 1.ToString();
        }
    }

    /// <summary>
    /// Mutable value type bundling an item, its count and whether it is limited stock.
    /// </summary>
    public struct Triple<X, Y, Z>
    {
        public X First;
        public Y Second;
        public Z Third;
        public Triple(X x, Y y, Z z)
        {
            this.First = x;
            this.Second = y;
            this.Third = z;
        }
    }

    /// <summary>
    /// Must run before any populateItems call and before BuyItem looks up "ShopMenu", since it sets
    /// ShopName, the widgets and SelectedShop.
    /// </summary>
    public void Open(string ThisShopName)
    {
        ShopName = ThisShopName;
        foreach (Transform child in GetComponentsInChildren<Transform>())
        {
            if (child.name == "Content-Items")
            {
                ScrollContent = child.gameObject;
            }
            if (child.name == "Text-Shinies")
            {
                Shinies = child.gameObject;
            }
            if (child.name == "Text-ItemName")
            {
                DisplayName = child.gameObject;
            }
            if (child.name == "Text-ItemDescription")
            {
                DisplayDesc = child.gameObject;
            }
            if (child.name == "Image-Item")
            {
                DisplayImage = child.gameObject;
                DisplayImage.GetComponent<Image>().preserveAspect = true;
            }
        }
        gameObject.name = "ShopMenu";

        // Puts the inventory of the shop into the shop menu
        SelectedShop = new ConcreteShop().GetShop(ShopName);

        populateItems(new Item.item.Usable());

        // Each category button rebuilds the list with a type marker for its category.
        Usable.GetComponent<Button>().onClick.AddListener(() =>
        {
            populateItems(new Item.item.Usable());
        });
        Accessory.GetComponent<Button>().onClick.AddListener(() =>
        {
            populateItems(new Item.item.Equipment());
        });
        Key.GetComponent<Button>().onClick.AddListener(() =>
        {
            populateItems(new Item.item.Key());
        });
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
