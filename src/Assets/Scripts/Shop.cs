/*
 * Defines shop data behind IShop and the restock routine for every shop in CurrentGameState.
 * CheckRestock acts once enough minutes have passed since the last restock. For each shop it
 * redraws one limited item by weight and raises regular stock back to its restock level.
 * PromoShop1 runs that check and then binds its Inventory to the shared game-state dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Shop : IShop
{
    public string Name;
    public string DisplayName;
    public float PriceAdjust;
    public float SellAdjust;
    public int RestockInterval;
    public Dictionary<Item.item, int> Inventory = new Dictionary<Item.item, int>();
    public Dictionary<Item.item, int> RestockInventory = new Dictionary<Item.item, int>();

    public string getName()
    {
        return Name;
    }
    public string getDisplayName()
    {
        return DisplayName;
    }
    public float getPriceAdjust()
    {
        return PriceAdjust;
    }
    public float getSellAdjust()
    {
        return SellAdjust;
    }
    public Dictionary<Item.item, int> getInventory()
    {
        return Inventory;
    }
    public Dictionary<Item.item, int> getRestock()
    {
        return RestockInventory;
    }
    public int getRestockInterval()
    {
        return RestockInterval;
    }
    public void CheckRestock()
    {
        // Whole intervals are truncated before being passed on, e.g. 25 minutes with a 10-minute
        // interval gives 2.5 and passes 2.
        if (System.DateTime.Now.Subtract(CurrentGameState.GameStats.ShopsLastRestocked) > System.TimeSpan.FromMinutes(CurrentGameState.GameStats.RestockMinutes))
        {
            double iDifference = System.DateTime.Now.Subtract(CurrentGameState.GameStats.ShopsLastRestocked).TotalMinutes / CurrentGameState.GameStats.RestockMinutes;
            CurrentGameState.GameStats.UpdateRestockTime((int)iDifference);
            Dictionary<string, Dictionary<Item.item, int>> Inventories = CurrentGameState.Shops;
            Dictionary<string, Dictionary<Item.item, int>> NewInventories = new Dictionary<string, Dictionary<Item.item, int>>();
            foreach (KeyValuePair<string, Dictionary<Item.item, int>> Inventory in Inventories)
            {
                // Every shop's limited stock is emptied and refilled with at most one item at
                // count 1.
                CurrentGameState.ShopsSpecial[Inventory.Key].Clear();
                // Weights become consecutive ranges: weights 3 and 1 give [0,3) and [3,4), so the
                // first item is drawn about three times as often. An empty table, or a draw equal
                // to the total, matches no range and adds nothing.
                Dictionary<Item.item, float[]> Chances = new Dictionary<Item.item, float[]>();
                float i = 0;
                foreach (KeyValuePair<Item.item, int> Item in CurrentGameState.ShopsSpecialRestock[Inventory.Key])
                {
                    Chances.Add(Item.Key, new float[2] { i, Item.Value + i});
                    i += Item.Value;
                }
                float ChoiceNumber = Random.Range(0, i);
                Item.item ItemChosen = null;
                foreach (KeyValuePair<Item.item, float[]> Choice in Chances)
                {
                    if (ChoiceNumber >= Choice.Value[0] && ChoiceNumber < Choice.Value[1])
                    {
                        ItemChosen = Choice.Key;
                        break;
                    }
                }
                if (ItemChosen != null) 
                CurrentGameState.ShopsSpecial[Inventory.Key].Add(ItemChosen, 1);

                Dictionary<Item.item, int> NewInventory = new Dictionary<Item.item, int>();
                Dictionary<Item.item, int> Restock = CurrentGameState.Restock[Inventory.Key];
                // Items are matched to restock entries by name, and stock below the restock count
                // is raised to it, e.g. 1 with restock 5 becomes 5. Higher stock and restock items
                // the shop lacks stay as they are.
                foreach (KeyValuePair<Item.item, int> StockItem in Inventory.Value)
                {
                    foreach (KeyValuePair<Item.item, int> ItemR in Restock)
                    {
                        if (ItemR.Key.Name == StockItem.Key.Name)
                        {
                            if (StockItem.Value < Item.item.GetItemCountGeneral(StockItem.Key.Name, Restock))
                            {
                                NewInventory.Add(StockItem.Key, Item.item.GetItemCountGeneral(StockItem.Key.Name, Restock));
                            }
                            break;
                        }
                    }
                }
                NewInventories.Add(Inventory.Key, NewInventory);
            }
            // Adds the new inventory to the other inventory
            foreach (KeyValuePair<string, Dictionary<Item.item, int>> Inventory in NewInventories)
            {
                // Changes are written in this separate pass, so no shop dictionary is changed
                // while the loop above enumerates it.
                foreach (KeyValuePair<Item.item, int> Item in Inventory.Value)
                {
                    CurrentGameState.Shops[Inventory.Key][Item.Key] = Item.Value;
                }
            }
        }
    }
}

public class PromoShop1 : Shop
{
    public PromoShop1()
    {
        Name = "PromoShop1";
        DisplayName = "Promo's Shop";
        PriceAdjust = 1f;
        SellAdjust = 0.75f;
        // Restock runs first so the shop opens with refreshed counts. Inventory then refers to the
        // game-state dictionary itself, so changes through getInventory reach
        // CurrentGameState.Shops.
        CheckRestock();
        Inventory = CurrentGameState.Shops[Name];
    }
}
