using UnityEngine;

public class EquipMenu : MonoBehaviour
{
    public void PopulateEquipment(string equipType)
    {
    }

    public void EquipNames(CombatantFull.CatSave character)
    {
    }
}
