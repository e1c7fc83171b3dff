// Battles in Fort Pawprint's combat area (Nugget and Sausage against a Noisy Dog): the start from a touch, the
// turns, hits, statuses and healing, and the endings (victory, defeat, running away) back to the overworld.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CombatTests : Game
{
    const string Menu = "CombatBits(Clone)/Battle Menu/";
    const string DogTarget = "CombatArea/EnemyPosition1/Enemy1/TargetCanvas/Target";

    // a new game, into Fort Pawprint; the dog runs into the player, the transition places the fighters and the banner starts the turns
    const string StartBattle = @"click Button-NewGame
        frames 1
        click Button-Save
        send Fader ChangeScene
        frames 1
        send Fader Destroy
        frames 2
        touch Noisy Dog Player
        send BattleTransition(Clone) BattleTransition
        frames 2
        send EncounterTitle StartBattle";

    // hands the turn on (TurnCycle's "Next" and "Status" events) to whoever comes next
    const string NextTurn = "send TurnCycle NextCombatant\nsend TurnCycle StatusDisplay\nframes 1";

    // a battle left unfinished by another test leaves CombatManager's static lists filled
    public CombatTests() { CombatManager.ClearBattleVariables(); }

    static Combatant Dog { get { return CombatManager.enemies[0]; } }
    static Combatant Cat(string name) { return CombatManager.party.Single(c => c.Name == name); }
    static Combatant Current { get { return CombatManager.initiativeTracker.Current; } }
    static string Output { get { return string.Join("\n", CombatManager.BattleOutputsObjects.Where(o => o != null).Select(o => o.GetComponent<UnityEngine.UI.Text>().text)); } }

    // the cat whose turn it is scratches the dog; the attack's animation event lands it, its combat animation plays a frame later
    static string Scratch(string fighter) { return "click " + Menu + "Scratch\nclick " + DogTarget + "\nsend " + fighter + " ApplyDamage\nframes 1"; }

    // plays turns, the cats scratching and the dog guarded against, until the battle is over
    static void FightToTheEnd()
    {
        for (int turn = 0; turn < 40 && CurrentGameState.mode == "combat" && !CombatManager.running && CombatManager.enemies.Any(e => e.Health > 0)
            && CombatManager.party.Any(c => c.Health > 0); turn++)
        {
            Run(NextTurn);
            if (Current.Player) Run(Scratch(Current.gameObject.name));
            else Run("click " + Menu + "Guard\nsend Enemy1 ApplyDamage\nframes 1");
        }
        Run("send TurnCycle NextCombatant");
    }

    [Fact]
    public void TouchingTheDogStartsABattleOfNuggetAndSausageAgainstIt()
    {
        Run(StartBattle + "\n" + NextTurn);

        Assert.Equal("combat", CurrentGameState.mode);
        Assert.Equal(new[] { "Nugget", "Sausage" }, CombatManager.party.Select(c => c.Name));
        Assert.Equal("Noisy Dog", Dog.Name);
        Assert.Equal(90, Dog.Health);
        Assert.Equal(GameObject.Find("CombatArea"), CombatManager.CurrentCombatArea);
        Assert.Equal(GameObject.Find("PlayerPosition").transform, GameObject.Find("CombatPlayer").transform.parent);
        Assert.Equal(GameObject.Find("CombatantContainer").transform, GameObject.Find("Noisy Dog").transform.parent);
        Assert.Null(GameObject.Find("EnemyPosition2"));
        Assert.False(GameObject.Find("Player").GetComponent<PlayerMobility>().enabled);
        Assert.Contains("event:/Music/Battle", FMODUnity.RuntimeManager.Playing);
        Assert.Equal("Noisy Dog", GameObject.Find("EncounterText").GetComponent<UnityEngine.UI.Text>().text);
        // the turns go by Speed, the cats first at equal speed; Nugget's turn brings the menu
        Assert.Equal(new[] { "Nugget", "Sausage", "Noisy Dog" }, CombatManager.initiativeOrder.Select(c => c.Name));
        Assert.Equal("Nugget", Current.Name);
        Assert.Contains("PlayerTurnUp", GameObject.Find("Battle Menu").GetComponent<Animator>().triggers);
        Assert.Equal("90 / 90", GameObject.Find("CombatArea/EnemyPosition1/Enemy1/HealthCanvas/Panel/HP").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void AScratchTakesWhatTheRulesGiveFromTheDogAndHandsTheTurnOn()
    {
        Run(StartBattle + "\n" + NextTurn);
        Random.InitState(3);
        Run(Scratch("CombatPlayer"));

        // (1/2 + 1) x Strength 30 / Defense 4 x sqrt(power 45), slashing through the dog's 0.6 resistance, x 0.9 to 1.1
        double hit = 1.5 * 30 / 4 * System.Math.Sqrt(45) * 0.4;
        Assert.Contains("Nugget uses Scratch on Noisy Dog!", Output);
        Assert.DoesNotContain("Critical", Output);
        Assert.InRange(90 - Dog.Health, (int)(hit * 0.9), (int)(hit * 1.1));
        Assert.Equal(Dog.Health + " / 90", GameObject.Find("CombatArea/EnemyPosition1/Enemy1/HealthCanvas/Panel/HP").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("Next", GameObject.Find("TurnCycle").GetComponent<Animator>().triggers.Skip(1));
        Assert.Null(GameObject.Find("CombatAnimation-Scratch(Clone)"));
    }

    [Fact]
    public void OnItsTurnTheDogPicksAnAttackAndHitsACat()
    {
        Run(StartBattle + "\n" + NextTurn + "\n" + Scratch("CombatPlayer") + "\n" + NextTurn + "\n" + Scratch("CombatSidekick") + "\nsend TurnCycle NextCombatant");
        Assert.Equal("Noisy Dog", Current.Name);
        int handedOn = GameObject.Find("TurnCycle").GetComponent<Animator>().triggers.Count;
        Random.InitState(3);
        Run("send TurnCycle StatusDisplay\nclick " + Menu + "Guard\nsend Enemy1 ApplyDamage\nframes 1");

        Assert.Contains("DefenseUp", GameObject.Find("Battle Menu").GetComponent<Animator>().triggers);
        Combatant hit = CombatManager.party.Single(c => c.Health < c.MaxHealth);
        Assert.Contains("Noisy Dog uses " + CombatManager.enemyAttack.Attack.name + " on " + hit.Name + "!", Output);
        Assert.True(CombatManager.enemyAttack.Attack is Ability.meleeAttack);
        Assert.Equal(hit.Health + " / " + hit.MaxHealth, hit.transform.Find("HealthCanvas/Panel/HP").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(new[] { "Next" }, GameObject.Find("TurnCycle").GetComponent<Animator>().triggers.Skip(handedOn));
    }

    [Fact]
    public void PoisonHurtsATenthOfMaxHealthAtTheStartOfTheTurn()
    {
        Run(StartBattle);
        Cat("Nugget").StatusEffects.Add(new StatusEffect.Poison());
        Run("send TurnCycle NextCombatant\nsend TurnCycle StatusDisplay\nsend TurnCycle StatusDisplay");

        Assert.Equal(97 - 9, Cat("Nugget").Health);
        Assert.Equal(1, Cat("Nugget").StatusEffects.Single(e => e is StatusEffect.Poison).RoundTicker);
        Assert.Contains(CombatManager.BattleOutputs, o => o.EndsWith("is Poisoned!"));
        Assert.DoesNotContain("PlayerTurnUp", GameObject.Find("Battle Menu").GetComponent<Animator>().triggers);
        Run("send TurnCycle StatusDisplay");
        Assert.Contains("PlayerTurnUp", GameObject.Find("Battle Menu").GetComponent<Animator>().triggers);
        Assert.False(GameObject.Find("TurnCycle").GetComponent<Animator>().GetBool("Status"));
    }

    [Fact]
    public void AnOldFishHealsAHurtCatByItsSizeAndIsUsedUp()
    {
        Run(StartBattle);
        Cat("Sausage").ReduceHealth(60);
        Run(NextTurn + "\nclick " + Menu + "Item\nclick " + Menu + "ItemMewgic/ItemMenu/Content-BattleItems/Old Fish"
            + "\nclick CombatArea/SidekickPosition/CombatSidekick/TargetCanvas/Target\nsend CombatPlayer ApplyDamage\nframes 1");

        Assert.Equal(60 + 20, Cat("Sausage").Health);
        Assert.Equal(2, CurrentGameState.inventory[Item.GetItemByName("Old Fish")]);
        Assert.Equal("Old Fish", Cat("Nugget").LastItemUsed.Name);
        Assert.Equal("80 / 120", GameObject.Find("CombatArea/SidekickPosition/CombatSidekick/HealthCanvas/Panel/HP").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("Next", GameObject.Find("TurnCycle").GetComponent<Animator>().triggers.Skip(1));
    }
}
