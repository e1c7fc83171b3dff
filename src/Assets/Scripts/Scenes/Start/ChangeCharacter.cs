/*
 * Character switch button for the explore menu. Start finds the panels by name, fills the
 * equipment list and the button label for the active combatant, and hooks StartAnimation to the
 * click. StartAnimation only plays the button's rotation and the panels' "switch" triggers.
 * SwitchCharacter toggles CurrentGameState.ActiveCharacter and refreshes the label, equipment,
 * stats and ability list. Start must run first, because the other methods use the objects it looks
 * up.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeCharacter : MonoBehaviour
{
    Animator animator;

    GameObject CharacterPanel;

    GameObject Headwear;
    GameObject Body;
    GameObject Ability;
    GameObject Collar;

    GameObject EquipMenu;

    public GameObject AbilityPanel;

    public void UpdateMenu(string name)
    {
        // The first Text on this object or its children serves as the button label.
        gameObject.GetComponentInChildren<Text>().text = name;

        this.EquipMenu.GetComponent<EquipMenu>().EquipNames(GeneralFunctions.GetActiveExploreCombatant());

        CharacterPanel.GetComponent<CharacterStats>().PopulateStats(GeneralFunctions.GetActiveExploreCombatant());
    }

    public void StartAnimation()
    {
        // If ActiveCharacter is neither Player nor Sidekick, the button animation is skipped, but
        // the panels still get their triggers.
        if (CurrentGameState.ActiveCharacter == "Player")
        {
            this.animator.SetBool("player", false);
            this.animator.SetTrigger("r-up");
        }
        else if (CurrentGameState.ActiveCharacter == "Sidekick")
        {
            this.animator.SetBool("player", true);
            this.animator.SetTrigger("r-down");
        }

        this.CharacterPanel.GetComponent<Animator>().SetTrigger("switch");
        this.Headwear.GetComponent<Animator>().SetTrigger("switch");
        this.Ability.GetComponent<Animator>().SetTrigger("switch");
        this.Collar.GetComponent<Animator>().SetTrigger("switch");
        Body.GetComponent<Animator>().SetTrigger("switch");
    }


    public void SwitchCharacter()
    {
        // Any value other than "Player", including an unexpected one, becomes "Player".
        if (CurrentGameState.ActiveCharacter == "Player")
        {
            CurrentGameState.ActiveCharacter = "Sidekick";
        }
        else
        {
            CurrentGameState.ActiveCharacter = "Player";
        }

        // The refresh reads the combatant after the toggle, so it shows the newly active
        // character.
        this.UpdateMenu(GeneralFunctions.GetActiveExploreCombatant().Name);
        this.AbilityPanel.GetComponent<AbilityMenu>().PopulateAbilities(GeneralFunctions.GetActiveExploreCombatant());
    }


    // Start is called before the first frame update
    void Start()
    {
        CharacterPanel = GameObject.Find("CharacterPanel");
        this.Headwear = GameObject.Find("Button-Headwear");
        this.Ability = GameObject.Find("Button-Ability");
        this.Collar = GameObject.Find("CollarContainer");
        Body = GameObject.Find("Button-Body");

        this.EquipMenu = GameObject.Find("EquippedPanel");

        this.animator = GetComponent<Animator>();

        this.EquipMenu.GetComponent<EquipMenu>().EquipNames(GeneralFunctions.GetActiveExploreCombatant());

        gameObject.GetComponentInChildren<Text>().text = GeneralFunctions.GetActiveExploreCombatant().Name;

        // The click only starts the animations. SwitchCharacter is not called from this handler.
        gameObject.GetComponent<Button>().onClick.AddListener(StartAnimation);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
