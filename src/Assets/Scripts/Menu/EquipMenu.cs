/*
 * Fills the equipment list for one slot type. It records the active combatant and the slot on the
 * CharCanvas CharacterMenu, clears the old entries under Content-Equipment, enables the Remove
 * button, and then lets CharacterEquipMenu build the new list. EquipNames hands a saved cat's name
 * to CharacterMenu's characterChanger.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipMenu : MonoBehaviour
{
    public void PopulateEquipment(string equipType)
    {
        CharacterMenu characterMenu = GameObject.Find("CharCanvas").GetComponent<CharacterMenu>();
        characterMenu.currentPlayer = GeneralFunctions.GetActiveExploreCombatant();
        characterMenu.selectedEquipment = equipType;
        foreach (Transform trans in GetComponentsInChildren<Transform>())
        {
            if (trans.name == "Content-Equipment")
            {
                foreach (Transform child in trans)
                {
                    Destroy(child.gameObject);
                }
            }
        }
        GameObject.Find("Button-Remove").GetComponent<Button>().interactable = true;
        GetComponent<CharacterEquipMenu>().populateEquipment(equipType);
    }

    public void EquipNames(CombatantFull.CatSave character)
    {
        GameObject.Find("CharCanvas").GetComponent<CharacterMenu>().characterChanger(character.Name);
    }
}
