/*
 * Lets a combatant react during battle: a defense-down trigger on the "Battle Menu" object's
 * animator, an effort increase, finishing a pending stance change and showing its message; each
 * method needs the named components on its objects.
 */
using UnityEngine;

public class DamageTrigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ApplyDamage() 
    {
        
    }

    public void DefenseDown()
    {
        GameObject.Find("Battle Menu").GetComponent<Animator>().SetTrigger("DefenseDown");
    }

    public void ApplyEffort()
    { 
        gameObject.GetComponent<Combatant>().ApplyEffortIncrease();
    }

    /// <summary>
    /// Acts only while CombatManager both holds the next turn and has a stance change pending; it
    /// then clears both flags and starts this combatant's Stance animation.
    /// </summary>
    public void NextTurn()
    {
        if (CombatManager.HoldNext)
        {
            if (CombatManager.StanceChanging)
            {
                CombatManager.StanceChanging = false;
                if (CombatManager.StanceChanging == false)
                {
                    CombatManager.HoldNext = false;
                }
                gameObject.GetComponent<Animator>().SetTrigger("Stance");
            }
            
        }
        
    }

    public void StanceMessage()
    {
        CombatManager.RefreshSingle(gameObject.GetComponent<Combatant>(), false);
        gameObject.GetComponent<Combatant>().DisplayDamage(gameObject.GetComponent<Combatant>(), "STANCE CHANGE!");
    }
}
