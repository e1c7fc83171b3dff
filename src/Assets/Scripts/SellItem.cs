/*
 * Handles the shop's sell button. On click it takes the item selected in the ShopSellMenu and
 * parses price and amount from the labels. It then adds the price to shinies, passes the amount
 * from the player's inventory to the shop's stock and rebuilds that item's category list.
 */
using UnityEngine;
using UnityEngine.UI;

public class SellItem : MonoBehaviour
{
    GameObject ManagerObject;
    public GameObject AmountObject;
    public GameObject PriceObject;

    int Price;
    int Amount;

    Item.item ItemPurchase;

    /// <summary>
    /// Requires only a selected item; int.Parse throws on non-numeric label text. Amount 2 passes
    /// -2 to the player's inventory and +2 to the shop, always as non-limited stock.
    /// </summary>
    public void PurchaseItem()
    {
        Price = int.Parse(PriceObject.GetComponent<Text>().text);
        Amount = int.Parse(AmountObject.GetComponent<Text>().text);
        ItemPurchase = ManagerObject.GetComponent<ShopSellMenu>().selectedItem;
        if (ItemPurchase != null)
        {
            CurrentGameState.shinies += Price;
            Item.item.AddItem(ItemPurchase.Name, Amount*-1);
        Item.item.AddItemGeneral(ItemPurchase.Name, Amount, ManagerObject.GetComponent<ShopSellMenu>().SelectedShop.getName(), false);
        if (ItemPurchase is Item.item.Usable)
            {
                ManagerObject.GetComponent<ShopSellMenu>().populateItems(new Item.item.Usable());
            }
            else if (ItemPurchase is Item.item.Equipment)
            {
                ManagerObject.GetComponent<ShopSellMenu>().populateItems(new Item.item.Equipment());
            }
            else if (ItemPurchase is Item.item.Key)
            {
                ManagerObject.GetComponent<ShopSellMenu>().populateItems(new Item.item.Key());
            }
            else if (ItemPurchase is Item.item.CatSnap)
            {
                ManagerObject.GetComponent<ShopSellMenu>().populateItems(new Item.item.CatSnap());
            }
        }
        }

    // Start is called before the first frame update
    void Start()
    {
        // Finds the sell menu by object name; Price and Amount parsed here are read again on each
        // click.
        ManagerObject = GameObject.Find("ShopSellMenu");
        Price = int.Parse(GameObject.Find("Text-Price").GetComponent<Text>().text);
        Amount = int.Parse(GameObject.Find("Text-Number").GetComponent<Text>().text);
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
