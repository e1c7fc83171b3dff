/*
 * Uses the selected inventory item from the inventory screen, then refreshes the list, the
 * selection and the stats panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UseItem : MonoBehaviour
{
    public CharacterStats characterStats;

    private void Awake()
    {
        // The button label names the target: "Nugget" for Button-UsePlayer, "Sausage" for any
        // other.
        if (gameObject.name == "Button-UsePlayer")
            gameObject.GetComponentInChildren<Text>().text = "Nugget";
        else
            gameObject.GetComponentInChildren<Text>().text = "Sausage";
    }

    public void Use()
    {
        // An empty item label means InventoryMenu has no selection, so nothing happens.
        if (GameObject.Find("Text-ItemName").GetComponent<Text>().text != string.Empty)
        {
            string sidekick = GetComponent<Combatant>().Name;
            Item.item item = Item.GetItemByName(GameObject.Find("Text-ItemName").GetComponent<Text>().text);
            // The ability is built while this Combatant holds "Nugget"'s data. The same component
            // is then reloaded as the combatant named on entry and becomes the target.
            GetComponent<Combatant>().CreatePlayer("Nugget");
            Combatant player = GetComponent<Combatant>();
            Ability.ability ability = Ability.ability.ProduceAbility(item.Ability, player, item);
            List<Combatant> combatants = new List<Combatant>();
            GetComponent<Combatant>().CreatePlayer(sidekick);
            combatants.Add(GetComponent<Combatant>());
            player.UseAttack(combatants, ability);
            // The count drops before the list is rebuilt, so a used-up item disappears and
            // SelectItem falls back to another Usable item.
            CurrentGameState.inventory[item]--;
            GameObject.Find("InvCanvas").GetComponent<InventoryMenu>().populateItems("Button-Usable");
            GameObject.Find("InvCanvas").GetComponent<InventoryMenu>().SelectItem(item);
            foreach (Combatant Member in combatants)
            {
                Member.SaveToCatSave();
            }
            characterStats.PopulateStats(GeneralFunctions.GetActiveExploreCombatant());
        }
    }

    // Start is called before the first frame update
    void Start()
    {

        gameObject.GetComponent<Button>().onClick.AddListener(Use);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
