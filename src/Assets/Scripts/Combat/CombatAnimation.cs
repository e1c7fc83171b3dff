/*
 * Applies one ability's effect to its target once, in Start. A heal raises health by the ability's
 * power; a hit lowers health by the precomputed damage, plays the hit sound, shows the damage or
 * the death, and may set off exposure. Then come the critical mark, the exposure status and the
 * ability's and item's statuses, in that order. After that a used item is taken from the
 * inventory, the turn cycle is told to move on unless NextTurn is set, and the object destroys
 * itself.
 */
using System.Linq;
using UnityEngine;

// the effect of an ability on one target (Tools/CombatAnimations/...): when it plays, the hit or the healing
// lands and is shown, the statuses follow, and the turn is handed on
public class CombatAnimation : MonoBehaviour
{
    public Ability.ability action;
    public int damage;
    public Combatant target;
    public Combatant me;
    public bool critical;
    public bool triggerExposed;
    public bool NextTurn;

    // the animation is mirrored with the battle, its sprites keep facing their own way
    public void KeepSpriteDirection()
    {
        foreach (Transform child in transform)
        {
            child.localScale = new Vector3(-child.localScale.x, child.localScale.y, child.localScale.z);
        }
    }

    void Start()
    {
        if (transform.parent.GetComponentInParent<CombatAnimation>() != null)
        {
            return; // the PositionAdjuster's copy: the animation itself applies the effect
        }
        Ability.item item = action as Ability.item;
        // Heals use action.power, not the damage field. An ability that neither heals nor hits
        // skips straight to the critical, exposure and status steps.
        if (action.type == Ability.abilityType.Healing || (item != null && item.itemUse == Ability.itemUse.Heal))
        {
            target.IncreaseHealth(action.power);
            target.DisplayDamage(target, action.power, gameObject);
        }
        else if (action is Ability.Parry || (item != null && item.itemUse == Ability.itemUse.Damage) || action.type == Ability.abilityType.Bludgeoning
            || action.type == Ability.abilityType.Piercing || action.type == Ability.abilityType.Slashing || action.type == Ability.abilityType.Damage)
        {
            target.ReduceHealth(damage);
            Ability.PlayHitSound(target, target.StatusEffects.SingleOrDefault(r => r is StatusEffect.Exposure), critical, action, me);
            if (target.Health > 0)
            {
                target.DisplayDamage(target, damage, gameObject);
            }
            else
            {
                target.DisplayDead(target, damage);
            }
            // Exposure fires only when it reaches 1.0 and the target has no Exposure status yet. A
            // value such as 1.3 is clamped to 1.0, so every bar below is drawn at full width.
            if (target.Exposure >= 1.0 && target.StatusEffects.SingleOrDefault(r => r is StatusEffect.Exposure) == null)
            {
                target.Exposure = 1.0;
                triggerExposed = true;
            }
            foreach (BarSizeManager bar in target.GetComponentsInChildren<BarSizeManager>())
            {
                bar.ChangeSize(target.Exposure);
            }
            me.ApplyEffortIncrease();
        }
        // ApplyExpose reads triggerExposed, which the damage branch above may have just set.
        ApplyCritical();
        ApplyExpose();
        ApplyStatus();
        if (item != null)
        {
            Item.item.LoseItem(item.TheItem.Name);
        }
        // With NextTurn set, the turn cycle gets no Next trigger here.
        if (!NextTurn)
        {
            CombatManager.TurnCycle.GetComponent<Animator>().SetTrigger("Next");
        }
        Destroy(gameObject);
    }

    public void ApplyCritical()
    {
        if (critical)
        {
            target.DisplayCritical(target, gameObject);
        }
    }

    public void ApplyExpose()
    {
        if (triggerExposed)
        {
            target.StatusEffects.Add(new StatusEffect.Exposure());
            target.DisplayExposed(target, gameObject);
        }
    }

    // the ability's statuses on the target, and the ones it or the item cures
    public void ApplyStatus()
    {
        foreach (StatusEffect.statusEffect effect in action.AddedEffects)
        {
            action.applyStatusEffect(target, effect, 1f);
        }
        // Removals run after additions, so an effect in both lists is added and then removed.
        foreach (StatusEffect.statusEffect effect in action.RemovedEffects)
        {
            target.RemoveStatus(effect);
        }
        if (action is Ability.item && ((Ability.item)action).itemUse == Ability.itemUse.Status)
        {
            foreach (StatusEffect.statusEffect effect in ((Ability.item)action).TheItem.RemovesStatus)
            {
                target.RemoveStatus(effect);
            }
        }
        // The target is refreshed once, after all additions and removals.
        CombatManager.RefreshSingle(target, true);
    }
}
