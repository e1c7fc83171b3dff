// The shop of "Fort Pawprint": Promo, who keeps "PromoShop1", the buy window (ShopMenu), the sell window
// (ShopSellMenu) and the shop's entry menu (UI Prefabs/ShopOpenMenu) with its buy and sell buttons.
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
    /// <summary>
    /// Runs when the Fort Pawprint scene loads, because BuildScene invokes every builder whose
    /// Scene attribute carries that name.
    /// </summary>
    [Scene("Fort Pawprint")]
    static void FortPawprintShop()
    {
        Obj("Promo").With<ShopOpen>(s => s.ShopName = "PromoShop1");
        ShopWindow<ShopBuyMenu>("ShopMenu", "buy");
        ShopWindow<ShopSellMenu>("ShopSellMenu", "sell");
    }

    /// <summary>
    /// Builds one shop window. The mode is spliced into the button names, so "buy" yields
    /// Button-buyUsable, Button-buyMore, Button-buyLess, Button-buy and Button-buyClose.
    /// </summary>
    static void ShopWindow<T>(string name, string mode) where T : MonoBehaviour
    {
        GameObject window = Obj(name);
        window.With<Animator>();
        T menu = window.With<T>();
        Obj("Content-Items", window).With<RectTransform>();
        UIText("Text-Shinies", window);
        UIText("Text-ItemName", window);
        UIText("Text-ItemDescription", window);
        Obj("Image-Item", window).With<Image>();
        Text price = UIText("Text-Price", window, "0"), number = UIText("Text-Number", window, "0");
        GameObject usable = UIButton("Button-" + mode + "Usable", window), accessory = UIButton("Button-" + mode + "Accessory", window), key = UIButton("Button-" + mode + "Key", window);
        // Makes the two quantity buttons. Step 1 gives the More button with increment 1, and step
        // -1 gives the Less button with increment -1; each lambda captures its own step.
        foreach (int step in new[] { 1, -1 })
            UIButton("Button-" + mode + (step > 0 ? "More" : "Less"), window).With<ChangeANumber>(c =>
            {
                c.increment = step; c.mode = mode; c.TargetObject = number.gameObject; c.PriceObject = price.gameObject;
                // Only the manager field that matches the mode points back at the window; the
                // other one stays unset.
                if (mode == "buy") c.ManagerObjectBuy = window; else c.ManagerObjectSell = window;
            });
        GameObject deal = UIButton("Button-" + mode, window);
        // The menu fields and the deal button are wired only for these two menu types; any other T
        // leaves them bare.
        if (menu is ShopBuyMenu buy)
        {
            buy.PriceObject = price.gameObject; buy.NumberObject = number.gameObject;
            buy.Usable = usable; buy.Accessory = accessory; buy.Key = key;
            deal.With<BuyItem>(b => { b.PriceObject = price.gameObject; b.AmountObject = number.gameObject; });
        }
        else if (menu is ShopSellMenu sell)
        {
            sell.PriceObject = price.gameObject; sell.NumberObject = number.gameObject;
            sell.Usable = usable; sell.Accessory = accessory; sell.Key = key;
            deal.With<SellItem>(b => { b.PriceObject = price.gameObject; b.AmountObject = number.gameObject; });
        }
        // One click runs both SetDown and EnableMovement on the same menu, the second through the
        // listener added just below.
        GameObject close = UIButton("Button-" + mode + "Close", window, menu, "SetDown");
        close.GetComponent<Button>().onClick.AddPersistentListener(menu, "EnableMovement");
    }

    /// <summary>
    /// RegisterPrefabs maps this path to the builder, so Resources.Load of it builds a fresh menu.
    /// </summary>
    [Prefab("UI Prefabs/ShopOpenMenu")]
    static GameObject ShopOpenMenu()
    {
        GameObject open = Obj("ShopOpenMenu");
        open.With<Animator>();
        // These MenuToOpen names match the window objects that ShopWindow builds.
        UIButton("Button-ShopBuy", open).With<OpenMenu>(o => o.MenuToOpen = "ShopMenu");
        UIButton("Button-ShopSell", open).With<OpenMenu>(o => o.MenuToOpen = "ShopSellMenu");
        return open;
    }
}
