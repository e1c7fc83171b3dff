using UnityEngine;
using UnityEngine.UI;

public class Unequip : MonoBehaviour
{
    private GameObject CharacterMenu;

    public void UnequipItem()
    {
        CombatantFull.CatSave currentPlayer = CharacterMenu.GetComponent<CharacterMenu>().currentPlayer;
        if (transform.parent.name == "Text-CurrentCollarE")
            currentPlayer.EquippedCollar = null;
        else if (transform.parent.name == "Text-Slot1E")
            currentPlayer.EquippedCollar.Slot1 = null;
        else if (transform.parent.name == "Text-Slot2E")
            currentPlayer.EquippedCollar.Slot2 = null;
        else if (transform.parent.name == "Text-Slot3E")
            currentPlayer.EquippedCollar.Slot3 = null;
        else if (transform.parent.name == "Text-HeadwearE")
            currentPlayer.SetHeadwear = null;
        CharacterMenu.GetComponent<CharacterMenu>().EquipStatsBoost(currentPlayer);
        CharacterMenu.GetComponent<CharacterMenu>().characterChanger(currentPlayer.Name);
    }
    void Start()
    {
        CharacterMenu = GameObject.Find("CharacterMenu");
        GetComponent<Button>().onClick.AddListener(UnequipItem);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
