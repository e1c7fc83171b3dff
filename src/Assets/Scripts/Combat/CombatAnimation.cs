using UnityEngine;

public class CombatAnimation : MonoBehaviour
{
    public Ability.ability action;
    public int damage;
    public Combatant target;
    public Combatant me;
    public bool critical;
    public bool triggerExposed;
    public bool NextTurn;

    public void KeepSpriteDirection()
    {
    }

    public void ApplyCritical()
    {
    }

    public void ApplyExpose()
    {
    }

    public void ApplyStatus()
    {
    }
}
