/*
 * Builds the scrollable ability list for one combatant. PopulateAbilities destroys every child of
 * the object named Content-Abilities. For each known ability it then creates a
 * Button-AbilityInScroll prefab, links its AbilityButton to this menu, the info panel and the
 * ability, and fills its name and cost labels. Passing null just empties the list. Start runs it
 * for the active explore combatant, and ChangeCharacter calls it again after a switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilityMenu : MonoBehaviour
{
    public bool MenuOut;
    public bool TopLevel;
    public bool PopUpOut;

    public GameObject AbilityInfoPanel;

    public void CloseAbility()
    {
    }

    public void PopulateAbilities(CombatantFull.CatSave currentPlayer)
    {
        //empty everything out first
        foreach (Transform child in GameObject.Find("Content-Abilities").transform)
        {
            // Destroy is deferred, so old buttons stay under Content-Abilities until the frame
            // ends, next to the newly added ones.
            Destroy(child.gameObject);
        }

        //re-add everything
        if (currentPlayer != null)
        {
            //place for all known abilities of player
            foreach (Ability.ability ability in currentPlayer.Abilities)
            {//make new ability buttons in the display
                GameObject thisAbilityButton = (GameObject)Instantiate(Resources.Load("UI Prefabs/Button-AbilityInScroll"));
                thisAbilityButton.transform.SetParent(GameObject.Find("Content-Abilities").transform, false);
                thisAbilityButton.name = ability.name;
                // Each button gets its own reference to the ability it represents.
                thisAbilityButton.GetComponent<AbilityButton>().AbilityPanel = this.gameObject;
                thisAbilityButton.GetComponent<AbilityButton>().AbilityInfoPanel = this.AbilityInfoPanel;
                thisAbilityButton.GetComponent<AbilityButton>().ability = ability;

                // Only direct children named AbilityName or AbilityCost are filled, and other
                // children keep their prefab contents.
                foreach (Transform child in thisAbilityButton.transform)
                {
                    if (child.name == "AbilityName")
                    {
                        // The two leading spaces pad the name inside the button.
                        child.GetComponent<Text>().text = "  " + ability.name;
                    }
                    else if (child.name == "AbilityCost")
                    {
                        child.GetComponent<Text>().text = ability.effortCost.ToString();
                    }
                }
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        this.PopulateAbilities(GeneralFunctions.GetActiveExploreCombatant());
    }

    // Update is called once per frame
    void Update()
    {
    }
}
