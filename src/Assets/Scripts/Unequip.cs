/*
 * On click, clears one equipment slot of the character shown in the CharCanvas menu and returns
 * the removed item to the inventory. It then recomputes stat boosts and redraws the character.
 */
using UnityEngine;
using UnityEngine.UI;

public class Unequip : MonoBehaviour
{
    private GameObject CharacterMenu;

    public void UnequipItem()
    {
        CombatantFull.CatSave currentPlayer = CharacterMenu.GetComponent<CharacterMenu>().currentPlayer;
        Item.item removedItem = null;
        // The slot is chosen by the parent object's name. Charm slots need an equipped collar, and
        // slots 2 and 3 need a charm array longer than 1 or 2.
        if (transform.parent.name == "Text-CollarE")
        { removedItem = currentPlayer.EquippedCollar; currentPlayer.EquippedCollar = null; }
        else if (transform.parent.name == "Text-Slot1E" && currentPlayer.EquippedCollar != null)
        { removedItem = currentPlayer.EquippedCollar.Slot1; currentPlayer.EquippedCollar.Slot1 = null; }
        else if (transform.parent.name == "Text-Slot2E" && currentPlayer.EquippedCollar != null && currentPlayer.EquippedCollar.charm.Length > 1)
        { removedItem = currentPlayer.EquippedCollar.Slot2; currentPlayer.EquippedCollar.Slot2 = null; }
        else if (transform.parent.name == "Text-Slot3E" && currentPlayer.EquippedCollar != null && currentPlayer.EquippedCollar.charm.Length > 2)
        { removedItem = currentPlayer.EquippedCollar.Slot3; currentPlayer.EquippedCollar.Slot3 = null; }
        else if (transform.parent.name == "Text-HeadwearE")
        { removedItem = currentPlayer.EquippedHeadwear; currentPlayer.SetHeadwear = null; }
        if (removedItem != null)
        {
            // A removed collar first goes through EmptyCollar, and whatever it returns is counted
            // back. That item must already be an inventory key, or += throws KeyNotFoundException.
            if (removedItem is Item.item.Collar)
                removedItem = CharacterMenu.GetComponentInChildren<CharacterEquipMenu>().EmptyCollar(removedItem as Item.item.Collar, currentPlayer);
            CurrentGameState.inventory[removedItem] += 1;
        }
        CharacterMenu.GetComponent<CharacterMenu>().EquipStatsBoost(currentPlayer);
        CharacterMenu.GetComponent<CharacterMenu>().characterChanger(currentPlayer.Name);
    }
    void Start()
    {
        CharacterMenu = GameObject.Find("CharCanvas");
        GetComponent<Button>().onClick.AddListener(UnequipItem);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
