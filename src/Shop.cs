using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shop. This is an interface for Shop objects.
/// </summary>
public interface IShop
{

    string getName();
    string getDisplayName();
    Dictionary<Item.item, int> getInventory();
    Dictionary<Item.item, int> getRestock();
    float getPriceAdjust();
    /// <summary>
    /// Multiplier on an item's ItemValue when selling. ShopSellMenu truncates the product to int.
    /// </summary>
    float getSellAdjust();
    int getRestockInterval();
}
