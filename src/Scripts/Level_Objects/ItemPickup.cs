/*
 * When interacted with, adds ItemCount of the item named ItemName to the player inventory, then
 * destroys this pickup object.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemPickup : Interactable
{
    public string ItemName;
    public int flagNumber;
    public int flagToFlip;
    public int ItemCount = 1;
    public string quest = "none";

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
    }

    public override void Interaction()
    {
        Item.item instance = null;
        foreach (KeyValuePair<Item.item, int> pair in CurrentGameState.inventory)
        {
            if (pair.Key.Name == ItemName)
            {
                instance = pair.Key;
                break;
            }
        }
        // A name with no existing key adds nothing, but the pickup is still destroyed.
        if (instance != null)
        {
            CurrentGameState.inventory[instance] += ItemCount;
        }
        Destroy(gameObject);
    }
}
