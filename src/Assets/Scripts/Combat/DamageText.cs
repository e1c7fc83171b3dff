using UnityEngine;

public class DamageText : MonoBehaviour
{

    // the combat animation whose effects are applied from this damage text's animation events
    public GameObject AssociatedAnimation; 



    /// <summary>
    /// Only friendly combatants gain effort here; on an enemy's turn this event does nothing.
    /// </summary>
    public void ApplyEffort()
    {
        if(CombatManager.initiativeTracker.Current.faction == Combatant._faction.Friendly)
        {
            CombatManager.initiativeTracker.Current.ApplyEffortIncrease();
        }       
    }

    public void ApplyCritical()
    {
        // Each forwarded effect is skipped when no combat animation is linked, so these events can
        // fire harmlessly on plain damage text.
        if (AssociatedAnimation != null)
        {
            AssociatedAnimation.GetComponent<CombatAnimation>().ApplyCritical();
        }
        
    }

    public void ApplyExposed()
    {
        if (AssociatedAnimation!= null)
        { 
            AssociatedAnimation.GetComponent<CombatAnimation>().ApplyExpose(); 
        }
    }

    public void ApplyStatus()
    {
        if (AssociatedAnimation != null)
        {
            AssociatedAnimation.GetComponent<CombatAnimation>().ApplyStatus();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Destroys the parent, so the container goes together with the text.
    /// </summary>
    public void DestroyParent()
    {
        GameObject.Destroy(transform.parent.gameObject);
    }


}
