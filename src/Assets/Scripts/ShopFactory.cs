/*
 * Maps a shop name to an IShop; any name, known or not, yields a new PromoShop1.
 */
using UnityEngine;

public abstract class ShopFactory
{
    public abstract IShop GetShop(string Shop);
}

public class ConcreteShop : ShopFactory
{
    public override IShop GetShop(string Shop)
    {
        switch (Shop)
        {
            case "PromoShop1":
                return new PromoShop1();
        }
        return new PromoShop1();
    }
}
