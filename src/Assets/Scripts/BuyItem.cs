/*
 * Handles the shop's buy button. On click it reads the selection from the ShopBuyMenu on the
 * object named "ShopMenu" and parses price and amount from the labels that ShopBuyMenu.ItemChanger
 * fills. It then charges shinies, passes the item to the player and the shop stock, and rebuilds
 * the list for that item's category.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyItem : MonoBehaviour
{
    public GameObject ManagerObject;
    GameObject CurrentObject;
    public GameObject PriceObject;
    public GameObject AmountObject;

    int Price;
    int Amount;

    Item.item ItemPurchase;

    /// <summary>
    /// Runs only when the price does not exceed the current shinies and an item is selected;
    /// int.Parse throws if either label holds non-numeric text. With Amount 1, AddItem gets +1 for
    /// the player and AddItemGeneral gets -1 with the shop name and limited flag.
    /// </summary>
    public void PurchaseItem()
    {
        CurrentObject = ManagerObject.GetComponent<ShopBuyMenu>().SelectedButton;
        Price = int.Parse(PriceObject.GetComponent<Text>().text);
        Amount = int.Parse(AmountObject.GetComponent<Text>().text);
            ItemPurchase = ManagerObject.GetComponent<ShopBuyMenu>().selectedItem;
        if (Price <= CurrentGameState.shinies && ItemPurchase != null)
        {
            CurrentGameState.shinies -= Price;
            Item.item.AddItem(ItemPurchase.Name, Amount);
            bool LIMITED = false;
            // Limited buttons carry " LIMITED" in their name label (see
            // ShopBuyMenu.CreateItemButton); this flag tells AddItemGeneral which stock to charge.
            foreach (Transform child in CurrentObject.transform)
            {
                if (child.GetComponent<Text>().text.Contains(" LIMITED"))
                {
                    LIMITED = true;
                    break;
                }
            }
            if (LIMITED)
                Item.item.AddItemGeneral(ItemPurchase.Name, Amount * -1, ManagerObject.GetComponent<ShopBuyMenu>().SelectedShop.getName(), true);
            else
                Item.item.AddItemGeneral(ItemPurchase.Name, Amount * -1, ManagerObject.GetComponent<ShopBuyMenu>().SelectedShop.getName(), false);
            // The new instance only carries a type, so the list reopens on the bought item's
            // category.
            if (ItemPurchase is Item.item.Usable)
            {
                ManagerObject.GetComponent<ShopBuyMenu>().populateItems(new Item.item.Usable());
            }
            else if (ItemPurchase is Item.item.Equipment)
            {
                ManagerObject.GetComponent<ShopBuyMenu>().populateItems(new Item.item.Equipment());
            }
            else if (ItemPurchase is Item.item.Key)
            {
                ManagerObject.GetComponent<ShopBuyMenu>().populateItems(new Item.item.Key());
            }
            else if (ItemPurchase is Item.item.CatSnap)
            {
                ManagerObject.GetComponent<ShopBuyMenu>().populateItems(new Item.item.CatSnap());
            }

        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // ShopBuyMenu.Open renames its object to "ShopMenu", so this lookup needs Open to have run
        // first.
        ManagerObject = GameObject.Find("ShopMenu");
        Price = int.Parse(GameObject.Find("Text-Price").GetComponent<Text>().text);
        Amount = int.Parse(GameObject.Find("Text-Number").GetComponent<Text>().text);
        CurrentObject = ManagerObject.GetComponent<ShopBuyMenu>().SelectedButton;
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            PurchaseItem();
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
