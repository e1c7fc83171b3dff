/*
 * Looks up the item matching this object's name when it starts.
 */
using UnityEngine;

public class ItemButton : MonoBehaviour
{
    public Item.item ButtonItem;
    void Start()
    {
        ButtonItem = Item.GetItemByName(gameObject.name);
    }
    void Update()
    {
    }
}
