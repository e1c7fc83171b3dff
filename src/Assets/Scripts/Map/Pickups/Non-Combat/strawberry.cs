/*
 * Pickup whose interaction heals each saved combatant, shows one notification per heal, then
 * destroys the pickup.
 */
using UnityEngine;
using UnityEngine.UI;

public class strawberry : Interactable
{
    protected override void Start()
    {
        base.Start();
    }

    public override void Interaction()
    {
        foreach (CombatantFull.CatSave combatant in CurrentGameState.combatants)
        {
            // Integer truncation applies: max health 120 heals 2, and any max health under 50
            // heals 0.
            int healAmount = (int)(combatant.MaxHealth / 50f);
            combatant.Health += healAmount;

            GameObject notification = GameObject.Instantiate((GameObject)Resources.Load("Tools/NotificationText"));
            notification.GetComponent<Text>().text = "+" + healAmount + "HP";
            notification.transform.SetParent(GameObject.Find("NotificationCanvas").transform, false);
        }
        Destroy(gameObject);
    }
}
