/*
 * Runs the start-of-turn status phase for the combatant the initiative tracker marks as current,
 * one step per call to StatusDisplay. The first call, with FirstTimeInCycle true, updates that
 * combatant's effects and stats. It then queues one effect per Name among those with the TurnCycle
 * flag. Each later call shows and applies the first queued effect and removes it. When the queue
 * is empty, it clears the Animator's "Status" bool and either opens the menu or passes the turn
 * on, depending on whether any effect forbade acting. FirstTimeInCycle must be set to true before
 * each new turn.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TurnCycle : MonoBehaviour
{
    public bool FirstTimeInCycle;
    /// <summary>
    /// Holds the effects still to show for the current turn; it is cleared when each cycle starts.
    /// </summary>
    public List<StatusEffect.statusEffect> StatusEffects = new List<StatusEffect.statusEffect>();
    private bool Proceed;
    private bool canAct = true;

    public void NextCombatant()
    {
        CombatManager.nextCombatant();
    }

    public void StatusDisplay()
    {
        if (FirstTimeInCycle)
        {
            StatusEffects.Clear();
            FirstTimeInCycle = false;
            // These calls on Current run in this order before the effect list is read below, so
            // the list already reflects this round's changes.
            CombatManager.initiativeTracker.Current.StatusTicker();
            CombatManager.initiativeTracker.Current.StatusChange();
            //Have to call this a second time to remove nonturncycle effects that expire this round
            CombatManager.initiativeTracker.Current.StatsRefresh();
            CombatManager.healthRefresh();
            canAct = true;
            if(CombatManager.initiativeTracker.Current.StatusEffects.Any())
            {
                foreach (StatusEffect.statusEffect status in CombatManager.initiativeTracker.Current.StatusEffects)
                {
                    if (status is StatusEffect.Down)
                    {
                        NextCombatant();
                        return;
                    }
                    if (status.CanAct == false)
                    {
                        canAct = false;
                    }

                    // Comparing by Name keeps one queue entry per effect name, so two Poison
                    // effects give a single -10 percent step.
                    bool Has = false;
                    foreach (StatusEffect.statusEffect otherStat in StatusEffects)
                    {
                        if (otherStat.Name == status.Name)
                        {
                            Has = true;
                            break;
                        }
                    }
                    if (!Has && status.TurnCycle)
                    {
                        StatusEffects.Add(status);
                    }
                }

            }
            else
            {
                // With no effects at all, Proceed is set here and the check at the end of this
                // same call opens the menu at once.
                Proceed = true;
            }
        }
        else if(StatusEffects.Count>0)
        {
            StatusEffect.statusEffect Status = StatusEffects.First();

            int healthChange=0;
            int effortChange=0;

            if(Status.HealthPercentChange != 0)
            {
                healthChange += Status.HealthPercentChange;
            }
            if (Status.EffortPercentChange != 0)
            {
                effortChange += Status.EffortPercentChange;
            }

            CombatManager.initiativeTracker.Current.DisplayDamage(CombatManager.initiativeTracker.Current, Status.BattleText);
            if (healthChange != 0)
            {
                // Dividing by 100f keeps the arithmetic in float; with an integer 100, -15 / 100
                // would give 0. For MaxHealth 50 the product is -7.5, the cast gives -7, and
                // DisplayDamage is passed the absolute value, 7.
                CombatManager.initiativeTracker.Current.IncreaseHealth((int)((healthChange / 100f) * CombatManager.initiativeTracker.Current.MaxHealth));
                CombatManager.initiativeTracker.Current.DisplayDamage(CombatManager.initiativeTracker.Current, (int)Mathf.Abs((healthChange / 100f) * CombatManager.initiativeTracker.Current.MaxHealth));
                
            }
            if (effortChange != 0)
            {
                CombatManager.initiativeTracker.Current.IncreaseEffort((int)((effortChange / 100f) * CombatManager.initiativeTracker.Current.MaxEffort));
            }
            StatusEffects.Remove(StatusEffects.First());
            // If health ends at 0 or below, the turn passes on at once, even if effects are still
            // queued.
            if (CombatManager.initiativeTracker.Current.Health <= 0)
            {
                this.GetComponent<Animator>().SetBool("Status", false);
                NextCombatant();
            }
        }
        else
        {
            Proceed = true;
        }
        if(Proceed && canAct)
        {
            Proceed  = false;
            this.GetComponent<Animator>().SetBool("Status", false);
            CombatManager.ShowMenu();
        }
        else if (Proceed && !canAct)
        {
            Proceed = false;
            // Reset so that the next combatant's cycle starts with canAct true.
            canAct = true;
            this.GetComponent<Animator>().SetBool("Status", false);
            NextCombatant();
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
