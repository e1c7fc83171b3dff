/*
 * Opens the PromoShop1 shop from a new game and drives its buy and sell menus with Run clicks.
 * Results are read from the inventory, the shop's stock dictionaries and the menu texts. Each test
 * starts from the constructor's state: 10000 shinies, three Old Fish carried, ten in stock and the
 * restock clock just reset. Old Fish sell here for 10 shinies each.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Game
{
    // A new game from the title screen, ending in "Fort Pawprint".

    static int Count(string item) { return CurrentGameState.inventory[Item.GetItemByName(item)]; }
    /// <summary>
    /// Counts an item in PromoShop1's regular stock, not in its special stock.
    /// </summary>
    static int Stock(string item) { return Item.item.GetItemCountGeneral(item, CurrentGameState.Shops["PromoShop1"]); }
    static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    public ShopTests()
    {
        Run(NewGame);
        // Marking the stock as just restocked keeps the shop from refilling when it opens, so
        // every count starts from a known value.
        CurrentGameState.GameStats.ShopsLastRestocked = DateTime.Now;
        Run("click Promo\nframes 1");
    }

    [Fact]
    public void BuyingTwoOldFishTakesTheShiniesAndMovesThemFromTheStockIntoTheInventory()
    {
        Assert.Equal("MenuHolderC", GameObject.Find("ShopOpenMenu").transform.parent.name);
        Assert.Equal("PromoShop1", CurrentGameState.GameStats.LastShopOpened);
        Run("click Button-ShopBuy\nframes 1");
        Assert.Contains("up", GameObject.Find("ShopMenu").GetComponent<Animator>().triggers);
        Assert.Contains("ItemCount: x10", Host.Show("ShopMenu/Content-Items/Old Fish"));

        // Picking the fish sets the quantity to 1 and buyMore raises it to 2: 2 × 10 = 20 shinies,
        // inventory 3 + 2 = 5, stock 10 − 2 = 8.
        Run("click ShopMenu/Content-Items/Old Fish\nclick Button-buyMore\nclick Button-buy\nframes 1");
        Assert.Equal(10000 - 20, CurrentGameState.shinies);
        Assert.Equal(5, Count("Old Fish"));
        Assert.Equal(8, Stock("Old Fish"));
        Assert.Contains("ItemCount: x8", Host.Show("ShopMenu/Content-Items/Old Fish"));
    }

    [Fact]
    public void TheQuantityStaysWithinTheStockAndThePriceFollowsIt()
    {
        // The quantity wraps: buyLess from 1 goes to the stock of 10 (price 100), and buyMore from
        // 10 goes back to 1 (price 10).
        Run("click Button-ShopBuy\nframes 1\nclick ShopMenu/Content-Items/Old Fish\nclick Button-buyLess");
        Assert.Equal("10", Text("ShopMenu/Text-Number"));
        Assert.Equal("100", Text("ShopMenu/Text-Price"));
        Run("click Button-buyMore");
        Assert.Equal("1", Text("ShopMenu/Text-Number"));
        Assert.Equal("10", Text("ShopMenu/Text-Price"));
    }

    [Fact]
    public void TheListIsAsTallAsItsItems()
    {
        Run("click Button-ShopBuy\nframes 1");
        Transform content = GameObject.Find("ShopMenu/Content-Items").transform;
        // Each row adds 40 units to the content's height.
        Assert.Equal(40 * content.Cast<Transform>().Count(), content.GetComponent<RectTransform>().sizeDelta.y);
    }

    [Fact]
    public void APurchaseThatTheShiniesDoNotReachIsRefused()
    {
        CurrentGameState.shinies = 15;
        // Two fish cost 20, more than the 15 held, so shinies, inventory and stock all stay as
        // they were.
        Run("click Button-ShopBuy\nframes 1\nclick ShopMenu/Content-Items/Old Fish\nclick Button-buyMore\nclick Button-buy\nframes 1");
        Assert.Equal(15, CurrentGameState.shinies);
        Assert.Equal(3, Count("Old Fish"));
        Assert.Equal(10, Stock("Old Fish"));
    }

    [Fact]
    public void TheSpecialStockIsMarkedLimitedAndBuyingItTakesItFromTheSpecialStock()
    {
        // Single fails unless the special stock holds exactly one entry.
        string special = CurrentGameState.ShopsSpecial["PromoShop1"].Keys.Single().Name;
        Run("click Button-ShopBuy\nframes 1\nclick Button-buyAccessory\nframes 1");
        Assert.Contains("ItemName:   LIMITED " + special, Host.Show("ShopMenu/Content-Items"));
        Run("click ShopMenu/Content-Items/" + special + "\nclick Button-buy\nframes 1");
        Assert.Equal(1, Count(special));
        // The entry stays after the purchase, with its count at 0.
        Assert.Equal(0, CurrentGameState.ShopsSpecial["PromoShop1"].Values.Single());
        Assert.Equal(10000 - Item.GetItemByName(special).ItemValue, CurrentGameState.shinies);
    }

    [Fact]
    public void SellingPaysByTheSellAdjustmentAndMovesTheItemsIntoTheStock()
    {
        // Selling two of the three Old Fish pays 15 in all, less than the 20 they cost to buy, and
        // adds both to the stock: 10 + 2 = 12.
        Run("click Button-ShopSell\nframes 1\nclick ShopSellMenu/Content-Items/Old Fish\nclick Button-sellMore\nclick Button-sell\nframes 1");
        Assert.Equal(10000 + 15, CurrentGameState.shinies);
        Assert.Equal(1, Count("Old Fish"));
        Assert.Equal(12, Stock("Old Fish"));
    }

    [Fact]
    public void AfterTheRestockIntervalTheStockAndTheSpecialStockComeBack()
    {
        Run("click Button-ShopBuy\nframes 1\nclick ShopMenu/Content-Items/Old Fish\nclick Button-buy\nframes 1");
        Assert.Equal(9, Stock("Old Fish"));
        // Pushing the timestamp one minute past RestockMinutes makes the next opening of the buy
        // menu restock and reset the clock.
        CurrentGameState.GameStats.ShopsLastRestocked = DateTime.Now.AddMinutes(-CurrentGameState.GameStats.RestockMinutes - 1);
        Run("click Button-ShopBuy\nframes 1");
        Assert.Equal(10, Stock("Old Fish"));
        Assert.Equal(10, Stock("Lemon Wedge"));
        Assert.Equal(1, Stock("Lime Helmet"));
        Assert.Single(CurrentGameState.ShopsSpecial["PromoShop1"]);
        Assert.True(DateTime.Now - CurrentGameState.GameStats.ShopsLastRestocked < TimeSpan.FromMinutes(CurrentGameState.GameStats.RestockMinutes));
    }
}
