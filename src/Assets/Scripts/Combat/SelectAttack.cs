/*
 * Decides one enemy's turn: the constructor first runs InitTurn to turn the enemy's status effects
 * into limits, then RandomAttack picks an ability within those limits, targets are chosen by the
 * ability's target kind, StanceChange may queue a new stance, and boss rules for Labradolt and
 * Fabrador can swap the ability or retarget howls. Callers read the outcome through Attack and
 * AllTargets. RandomAttack and RandomTarget depend on the flags InitTurn sets, so InitTurn must
 * run before them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class selectAttack
{


    /// <summary>
    /// The ability this turn will use; Nothing when no permitted ability is drawn.
    /// </summary>
    Ability.ability ChosenAbility;
    List<Combatant> allTargets = new List<Combatant>();
    List<Combatant> ForbiddenTargets = new List<Combatant>();
    // used when statuseffects stipulate it such as provoked
    bool canMewgic;
    bool canMelee;
    /// <summary>
    /// Set by a status effect; when present, RandomTarget returns it without checking health or
    /// party.
    /// </summary>
    Combatant MustTarget;
    Combatant Me;



    public selectAttack(List<Combatant> PlayerParty, List<Combatant> EnemyParty, Combatant CurrentEnemy)
    {
        Me = CurrentEnemy;
        InitTurn(CurrentEnemy);

        // choose random attack from the enemy
        ChosenAbility = RandomAttack(CurrentEnemy);
        allTargets = new List<Combatant>();



        // choose (random) target from whatever the enemy is made to/allowed to target on that turn
        if (ChosenAbility.targets == Ability.targets.OneEnemy)
        {
            // OneEnemy targets the player party and OneAlly the enemy's own party; RandomTarget
            // may return null if no one there is alive and no MustTarget is set.
            allTargets.Add(RandomTarget(PlayerParty));
        }
        else if (ChosenAbility.targets == Ability.targets.OneAlly)
        {
            allTargets.Add(RandomTarget(EnemyParty));
        }
        else if (ChosenAbility.targets == Ability.targets.Self)
        {
            allTargets.Add(Me);
        }
        else if (ChosenAbility.targets == Ability.targets.AllAlly)
        {
            foreach (Combatant t in EnemyParty)
            {
                // Downed allies are skipped; the caster is included unless it is downed.
                if (t.StatusEffects.SingleOrDefault(r => r is StatusEffect.Down) == null) // if they aren't downed, then they are valid targets
                {
                    allTargets.Add(t);
                }
            }
        }
        else if (ChosenAbility.targets == Ability.targets.AllEnemy)
        {
            // Every player party member is added, with no health or downed check.
            foreach (Combatant t in PlayerParty)
            {
                allTargets.Add(t);
            }
        }

        // Stance selection does not depend on the chosen ability; the boss rules below run after
        // targeting, so an ability they swap in keeps the targets already chosen for the original.
        StanceChange(); // this occurs before the enemy specific turn logic
        // character specific Boss choices
        if (CurrentEnemy.Name == "Labradolt") 
        {
            if (ChosenAbility is Ability.ChewToy)
            {  
                // ChewToy is replaced only when the caster is downed: i of 0 picks WALK and 1
                // picks BALL, each only if that ability is in the caster's list; otherwise ChewToy
                // stays.
                if (CurrentEnemy.StatusEffects.SingleOrDefault(r => r is StatusEffect.Down) != null)
                {
                    int i = UnityEngine.Random.Range(0, 2);
                    foreach (Ability.ability a in CurrentEnemy.abilities)
                    {
                        if (a is Ability.WALK && i == 0)
                        {
                            ChosenAbility = a;
                        }
                        else if (a is Ability.BALL && i == 1)
                        {
                            ChosenAbility = a;
                        }              
                    }
                }
            }

            // howls target every ally except the caster
            if(ChosenAbility is Ability.HowlCourage | ChosenAbility is Ability.HowlDefense)
            {
                // Discards the targets chosen above and uses every party member except the caster,
                // downed or not.
                allTargets.Clear();
                foreach(Combatant c in EnemyParty)
                {
                    if(c != Me)
                    {
                        allTargets.Add(c);
                    }
                }
            }


        } else if(CurrentEnemy.Name == "Fabrador") 
        {
            if (ChosenAbility is Ability.GivePaw)
            {
                // Same rule as Labradolt's: a downed caster swaps GivePaw for RazorScarf (i 0) or
                // GlamourousPose (i 1) when present.
                if (CurrentEnemy.StatusEffects.SingleOrDefault(r => r is StatusEffect.Down) != null)
                {
                    int i = UnityEngine.Random.Range(0, 2);
                    foreach (Ability.ability a in CurrentEnemy.abilities)
                    {
                        if (a is Ability.RazorScarf && i == 0)
                        {
                            ChosenAbility = a;
                        }
                        else if (a is Ability.GlamourousPose && i == 1)
                        {
                            ChosenAbility = a;
                        }
                    }
                }
            }


            // howls target every ally except the caster
            if (ChosenAbility is Ability.HowlCourage | ChosenAbility is Ability.HowlDefense)
            {
                
                allTargets.Clear();
                foreach (Combatant c in EnemyParty)
                {
                    if (c != Me)
                    {
                        allTargets.Add(c);
                    }
                }
            }
        }

    }
    // this must be run at the beginning of each turn by the enemy
    public void InitTurn(Combatant enemy)
    {
        MustTarget = null;
        AllTargets.Clear(); // the targets aren't supposed to carry over from last turn, so they are cleared here
        ForbiddenTargets.Clear();
        canMewgic = true;
        canMelee = true;

        // Effects combine: any one effect can switch off mewgic or melee, every NoTarget is
        // collected, and when several give a MustTarget the last one in the list wins.
        foreach(StatusEffect.statusEffect s in enemy.StatusEffects)
        {
            if(s.NoTarget != null)
            {
                ForbiddenTargets.Add(s.NoTarget);
            }

            if (!s.CanMewgic)
            {
                canMewgic = false;
            }

            if (!s.CanMelee)
            {
                canMelee = false;
            }

            if (s.MustTarget != null)
            {
                MustTarget = s.MustTarget;
            }
        }
    }

    public Ability.ability RandomAttack(Combatant Enemy)
    {
        Ability.ability ChosenAbility = new Ability.Nothing(Enemy);
        // Picks i in [0, Count) and walks the list to the i-th ability; with 3 abilities and i = 1
        // the second is examined. With no abilities the loop never runs and Nothing is returned.
        int i = UnityEngine.Random.Range(0, Enemy.abilities.Count);
        int c = 0;
        foreach(Ability.ability ability in Enemy.abilities)
        {
            if (c == i)
            {
                // When both kinds are barred the turn is Nothing, whatever was drawn.
                if (!canMelee && !canMewgic) // if they can't melee or magic, they do nothing
                {
                    break;
                }
                
                if (ability is Ability.mewgic && !canMewgic)
                {
                    // A barred mewgic draw re-rolls by recursion only if some non-mewgic ability
                    // exists; otherwise the turn stays Nothing.
                    if (Enemy.abilities.Any(a => !(a is Ability.mewgic))) ChosenAbility = RandomAttack(Enemy); // with no other kind of ability, it does nothing
                }
                else if (ability is Ability.mewgic && Enemy.Effort < 1)
                {
                    // Mewgic also needs at least 1 effort; below that the same re-roll rule
                    // applies.
                    if (Enemy.abilities.Any(a => !(a is Ability.mewgic))) ChosenAbility = RandomAttack(Enemy);
                } 
                else if (ability is Ability.meleeAttack && !canMelee)
                {
                    // prevent charge spam
                    if(Enemy.Effort > 0 && Enemy.abilities.Any(a => !(a is Ability.meleeAttack))) {
                        // Re-rolls only with effort above 0 and some non-melee ability to draw;
                        // otherwise the turn is Nothing.
                        ChosenAbility = RandomAttack(Enemy);
                    } else
                    {
                        ChosenAbility = new Ability.Nothing(Enemy);
                    }
                }
                else
                {
                    ChosenAbility = ability;
                }

                break;
            }
            c++;
        }
        return ChosenAbility;
    }

    public Combatant RandomTarget(List<Combatant> party)
    {
        // A forced target is returned as is, even from outside the given party or at zero health.
        if(MustTarget != null)
        {
            return MustTarget;
        }
        else
        {
            List<Combatant> allTargets = new List<Combatant>(); // combatants an enemy can target
            Combatant attackMe = null;



            foreach (Combatant c in party)
            {
                
                if (c.Health > 0)
                {
                    allTargets.Add(c);
                }
                
            }
            // Forbidden targets are removed only if someone else remains: with living A, B, C and
            // B forbidden the pool is A and C, but if B alone lives B is still chosen.
            if (allTargets.Any(c => !ForbiddenTargets.Contains(c))) allTargets.RemoveAll(c => ForbiddenTargets.Contains(c)); // a status's forbidden target, while another stands

            // An empty pool gives Range(0, 0) = 0 and no loop pass, so the method returns null.
            int i = UnityEngine.Random.Range(0, allTargets.Count);
            int g = 0;


            foreach (Combatant c in allTargets)
            {
                if (g == i)
                {
                    attackMe = c;
                    break;
                }
                g++;
            }

            return attackMe;
        }

        
    }

    public void StanceChange()
    {
        List<CombatantFull.animalType> animalTypes = new List<CombatantFull.animalType>();

        // Collects the distinct animal types among living enemies from CombatManager.enemies, not
        // from this enemy's own party list.
        foreach (Combatant c in CombatManager.enemies)
        {
            if (c.Health > 0)
            {
                bool addAnimalCandidate = true;

                foreach (CombatantFull.animalType a in animalTypes)
                {
                    if (a == c.Type)
                    {
                        addAnimalCandidate = false;
                    }
                }
                if (addAnimalCandidate)
                {
                    animalTypes.Add(c.Type);
                }
            }
                
        }

        foreach(CombatantFull.animalType t in animalTypes)
        {
            Debug.Log(t);
        }

        // A stance change is considered only when all living enemies share one type; with several
        // types or none nothing happens.
        if (animalTypes.Count > 1)
        {
            Debug.Log("There is more than one animal type");
        }
        else if (animalTypes.Count == 1)
        {
            
            Debug.Log("There is only one animal type");
            // Rolls a stance index; if it equals the current stance no change is queued. The new
            // stance is recorded in ChangingStance and CurrentStance is left as is.
            int r = UnityEngine.Random.Range(0, Me.Stances.Count);
            int g = 0;
            foreach (CombatantFull.stance c in Me.Stances)
            {
                if (g == r)
                {
                    if (c != Me.CurrentStance)
                    {
                        Debug.Log("Should be changing stance");
                        Me.ChangingStance = c;
                    }
                    break;
                }
                g++;
            }
        }

        animalTypes.Clear();

    }



    public Ability.ability Attack {
        get { return ChosenAbility; }
        set { ChosenAbility = value; }
    }
    public List<Combatant> AllTargets {
        get { return allTargets; }
        set { allTargets = value; }
    }

    void Start()
    {

    }

    void Update()
    {

    }

}
