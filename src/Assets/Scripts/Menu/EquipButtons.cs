/*
 * Handles a menu button that opens either the equipment panel or the ability panel. Start
 * registers EvaluateHold on the HoldButton's release event. On release, a hold does nothing, and a
 * tap opens the panel chosen by the menu string. Opening fills the panel with data and fires the
 * "up" animation trigger on both that panel and TargetCloser.
 */
using UnityEngine;

public class EquipButtons : MonoBehaviour
{
    private GameObject EquipMenu;
    private GameObject AbilityMenu;
    public GameObject TargetOpen;
    public GameObject TargetCloser;
    public GameObject EquipInfoPanel;
    public string equipType;
    public string menu;

    public void InteractionTap()
    {
        // The menu value must be exactly "Equip" or "Ability"; any other value makes a tap do
        // nothing.
        if (menu == "Equip")
        {
            OpenEquip();
        }
        else if (menu == "Ability")
        {
            OpenAbility();
        }
    }

    public void InteractionHold()
    {
    }

    public void OpenAbility()
    {
        // Panels are looked up again on each open, so they must be active in the scene at that
        // moment.
        EquipMenu = GameObject.Find("EquippedPanel");
        AbilityMenu = GameObject.Find("AbilityPanel");
        AbilityMenu.GetComponent<AbilityMenu>().PopulateAbilities(GeneralFunctions.GetActiveExploreCombatant());
        AbilityMenu.GetComponent<Animator>().SetTrigger("up");
        TargetCloser.GetComponent<Animator>().SetTrigger("up");
    }

    public void OpenEquip()
    {
        EquipMenu = GameObject.Find("EquippedPanel");
        AbilityMenu = GameObject.Find("AbilityPanel");
        // Fills the equipment list for this button's equipType before the panel slides up.
        EquipMenu.GetComponent<EquipMenu>().PopulateEquipment(equipType);
        EquipMenu.GetComponent<Animator>().SetTrigger("up");
        TargetCloser.GetComponent<Animator>().SetTrigger("up");
    }

    public void EvaluateHold()
    {
        // Reads the HoldButton's _Hold flag at release time to choose between hold and tap.
        if (GetComponent<HoldButton>()._Hold)
        {
            InteractionHold();
        }
        else
        {
            InteractionTap();
        }
    }
    void Start()
    {
        EquipMenu = GameObject.Find("EquippedPanel");
        AbilityMenu = GameObject.Find("AbilityPanel");
        GetComponent<HoldButton>().onUp.AddListener(EvaluateHold);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
