/*
 * Steps a quantity shown in a Text field by increment when its button is clicked. The value is
 * kept between 1 and the stock count of the selected item, and the matching total price is
 * written. In "buy" mode the item and shop come from ShopBuyMenu and the stock from the shop's
 * regular or special table. In "sell" mode they come from ShopSellMenu and the player's inventory.
 * CheckVariables refreshes the shop and stock before every step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeANumber : MonoBehaviour
{
    public int increment;
    public GameObject TargetObject;
    public GameObject ManagerObjectBuy;
    public GameObject ManagerObjectSell;
    public GameObject PriceObject;
    IShop CurrentShop;
    GameObject CurrentObject;
    Dictionary<Item.item, int> CurrentInventory;
    /// <summary>
    /// Either "buy" or "sell"; any other value writes the stepped number back with no clamping and
    /// no price update.
    /// </summary>
    public string mode;

    public void ChangeNumber()
    {
        Debug.Log(mode);
        CheckVariables();
        // The displayed text must parse as an integer, since Int32.Parse throws otherwise.
        int newNumber = System.Int32.Parse(TargetObject.GetComponent<Text>().text);
        newNumber += increment;
        if (mode == "buy")
        {
            // The quantity wraps: with 5 in stock, 5 + 1 becomes 1 and 1 - 1 becomes 5.
            if (Item.item.GetItemCountGeneral(ManagerObjectBuy.GetComponent<ShopBuyMenu>().selectedItem.Name, CurrentInventory) < newNumber)
            {
                newNumber = 1;
            }
            else if (newNumber < 1)
            {
                newNumber = Item.item.GetItemCountGeneral(ManagerObjectBuy.GetComponent<ShopBuyMenu>().selectedItem.Name, CurrentInventory);
            }
            // The price is quantity times item value times the shop's buy adjustment, cast to int.
            PriceObject.GetComponent<Text>().text = ((int)(newNumber * ManagerObjectBuy.GetComponent<ShopBuyMenu>().selectedItem.ItemValue * ManagerObjectBuy.GetComponent<ShopBuyMenu>().SelectedShop.getPriceAdjust())).ToString();
        }
        else if (mode == "sell")
        {
            if (Item.item.GetItemCountGeneral(ManagerObjectSell.GetComponent<ShopSellMenu>().selectedItem.Name, CurrentInventory) < newNumber)
            {
                newNumber = 1;
            }
            else if (newNumber < 1)
            {
                newNumber = Item.item.GetItemCountGeneral(ManagerObjectSell.GetComponent<ShopSellMenu>().selectedItem.Name, CurrentInventory);
            }
            PriceObject.GetComponent<Text>().text = ((int)(newNumber * ManagerObjectSell.GetComponent<ShopSellMenu>().selectedItem.ItemValue * ManagerObjectSell.GetComponent<ShopSellMenu>().SelectedShop.getSellAdjust())).ToString();
        }

        TargetObject.GetComponent<Text>().text = newNumber.ToString();
    }

    public void CheckVariables()
    {
        if (mode == "buy")
        {
            CurrentShop = ManagerObjectBuy.GetComponent<ShopBuyMenu>().SelectedShop;
            CurrentObject = ManagerObjectBuy.GetComponent<ShopBuyMenu>().SelectedButton;
            bool CheckingLimitBool = false;

            // With no selected button, CurrentInventory keeps whatever it held before.
            if (CurrentObject != null)
            {
            foreach (Transform child in CurrentObject.transform)
            {
                // When a button's ItemName text contains " LIMITED", its stock is read from
                // CurrentGameState.ShopsSpecial under the shop's name instead of the shop's own
                // inventory.
                if (child.name == "ItemName" && child.GetComponent<Text>().text.Contains(" LIMITED"))
                {
                    CheckingLimitBool = true;
                    break;
                }
            }

            if (CheckingLimitBool)
            {
                Debug.Log("It's special");
                CurrentInventory = CurrentGameState.ShopsSpecial[CurrentShop.getName()];
            }

            else
            {
                CurrentInventory = CurrentShop.getInventory();
            }
            }
        }

        else if (mode == "sell")
        {
            CurrentShop = ManagerObjectSell.GetComponent<ShopSellMenu>().SelectedShop;
            CurrentObject = ManagerObjectSell.GetComponent<ShopSellMenu>().SelectedButton;
            CurrentInventory = CurrentGameState.inventory;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        CheckVariables();
        // Registering here makes a click run ChangeNumber alongside any listeners set on the
        // Button.
        gameObject.GetComponent<Button>().onClick.AddListener(ChangeNumber);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
