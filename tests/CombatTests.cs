// Battles in Fort Pawprint's combat area (Nugget and Sausage against a Noisy Dog, or another enemy in its place):
// the start from a touch, the turns, hits, statuses and healing, and the endings (victory, defeat, running away)
// back to the overworld.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test gets a fresh host and save folder from the Game base. It drives the battle through
/// script lines and then reads CombatManager's static lists and the objects in the scene.
/// </summary>
public class CombatTests : Game
{
    /// <summary>
    /// This is the path prefix of the battle menu inside the spawned combat clone. It ends with a
    /// slash so that a button name can be appended to make a click target.
    /// </summary>
    const string Menu = "CombatBits(Clone)/Battle Menu/";
    /// <summary>
    /// This is the target button over the first enemy slot. Clicking it after choosing an action
    /// aims the action at whatever enemy sits in Enemy1, which may be a substituted enemy.
    /// </summary>
    const string DogTarget = "DogCombatArea/EnemyPosition1/Enemy1/TargetCanvas/Target";

    // a new game, into Fort Pawprint; the dog runs into the player, the transition places the fighters and the banner starts the turns
    const string StartBattle = NewGame + @"
        touch Noisy Dog Player
        send BattleTransition(Clone) BattleTransition
        frames 2
        send EncounterTitle StartBattle";

    // hands the turn on (TurnCycle's "Next" and "Status" events) to whoever comes next
    const string NextTurn = "send TurnCycle NextCombatant\nsend TurnCycle StatusDisplay\nframes 1";

    // a battle left unfinished by another test leaves CombatManager's static lists filled
    public CombatTests() { CombatManager.ClearBattleVariables(); }

    /// <summary>
    /// Reads the first entry of CombatManager.enemies, so it only works once a battle has filled
    /// that list. After StartBattleAgainst it is the substituted enemy.
    /// </summary>
    static Combatant Dog { get { return CombatManager.enemies[0]; } }
    /// <summary>
    /// Single throws if no cat, or more than one, bears the name.
    /// </summary>
    static Combatant Cat(string name) { return CombatManager.party.Single(c => c.Name == name); }
    /// <summary>
    /// The initiative tracker's current combatant changes as TurnCycle's events are sent.
    /// </summary>
    static Combatant Current { get { return CombatManager.initiativeTracker.Current; } }
    /// <summary>
    /// Joins the texts of the battle output objects still in existence, skipping destroyed ones,
    /// one per line, so Contains finds any message shown at that moment.
    /// </summary>
    static string Output { get { return string.Join("\n", CombatManager.BattleOutputsObjects.Where(o => o != null).Select(o => o.GetComponent<UnityEngine.UI.Text>().text)); } }

    // the cat whose turn it is scratches the dog; the attack's animation event lands it, its combat animation plays a frame later
    static string Scratch(string fighter) { return "click " + Menu + "Scratch\nclick " + DogTarget + "\nsend " + fighter + " ApplyDamage\nframes 1"; }

    /// <summary>
    /// The stub Animator records every trigger in order and keeps the Status bool that the loops
    /// below poll.
    /// </summary>
    static Animator TurnCycle { get { return GameObject.Find("TurnCycle").GetComponent<Animator>(); } }
    /// <summary>
    /// A successful run (CombatManager.running) counts as an ending, as does either side having
    /// nobody above zero health.
    /// </summary>
    static bool Over { get { return CombatManager.running || !CombatManager.enemies.Any(e => e.Health > 0) || !CombatManager.party.Any(c => c.Health > 0); } }

    // plays turns, the cats scratching and the dog guarded against, until the battle is over: TurnCycle's "Next"
    // comes again at the end of a round and for a fighter who is down, and "Status" loops until the turn starts
    static void FightToTheEnd()
    {
        // The cap of forty turns keeps the loop from running forever if no ending is reached.
        for (int turn = 0; turn < 40 && !Over; turn++)
        {
            // Next events are sent, up to four, until Status is set, to pass a round's end or a
            // fighter who is down.
            for (int i = 0; i < 4 && !TurnCycle.GetBool("Status"); i++) Run("send TurnCycle NextCombatant");
            // Status events are then sent, up to four, until the bool clears and the turn proper
            // starts. The caps keep a stuck flag from looping forever.
            for (int i = 0; i < 4 && TurnCycle.GetBool("Status"); i++) Run("send TurnCycle StatusDisplay");
            // A frame lets the new turn's per-frame work run before an action is clicked.
            Run("frames 1");
            // A cat scratches using its own object's name for the animation event. On the enemy's
            // turn the cats guard, and Enemy1's event lands the enemy's attack.
            if (Current.Player) Run(Scratch(Current.gameObject.name));
            else Run("click " + Menu + "Guard\nsend Enemy1 ApplyDamage\nframes 1");
        }
        // The last action is handed on with one more Next, since the loop exits before sending
        // one. The winning and losing tests read their endings after this.
        Run("send TurnCycle NextCombatant");
    }

    [Fact]
    public void TouchingTheDogStartsABattleOfNuggetAndSausageAgainstIt()
    {
        // StartBattle and then NextTurn reach Nugget's first turn with the menu raised.
        Run(StartBattle + "\n" + NextTurn);

        Assert.Equal("combat", CurrentGameState.mode);
        Assert.Equal(new[] { "Nugget", "Sausage" }, CombatManager.party.Select(c => c.Name));
        Assert.Equal("Noisy Dog", Dog.Name);
        // The dog starts at its full 90, which the HP label shows as 90 / 90.
        Assert.Equal(90, Dog.Health);
        Assert.Equal(GameObject.Find("DogCombatArea"), CombatManager.CurrentCombatArea);
        // The player's combat body sits under PlayerPosition, and the dog is moved into
        // CombatantContainer. With one enemy there is no second enemy slot.
        Assert.Equal(GameObject.Find("PlayerPosition").transform, GameObject.Find("CombatPlayer").transform.parent);
        Assert.Equal(GameObject.Find("CombatantContainer").transform, GameObject.Find("Noisy Dog").transform.parent);
        Assert.Null(GameObject.Find("EnemyPosition2"));
        // Overworld movement is switched off for the battle. The winning, running and losing tests
        // check that it comes back on.
        Assert.False(GameObject.Find("Player").GetComponent<PlayerMobility>().enabled);
        Assert.Contains("event:/Music/Battle", FMODUnity.RuntimeManager.Playing);
        Assert.Equal("Noisy Dog", GameObject.Find("EncounterText").GetComponent<UnityEngine.UI.Text>().text);
        // the turns go by Speed, the cats first at equal speed; Nugget's turn brings the menu
        Assert.Equal(new[] { "Nugget", "Sausage", "Noisy Dog" }, CombatManager.initiativeOrder.Select(c => c.Name));
        Assert.Equal("Nugget", Current.Name);
        // The triggers list keeps every trigger set so far, so this only asks whether the menu has
        // been raised at some point.
        Assert.Contains("PlayerTurnUp", GameObject.Find("Battle Menu").GetComponent<Animator>().triggers);
        Assert.Equal("90 / 90", GameObject.Find("DogCombatArea/EnemyPosition1/Enemy1/HealthCanvas/Panel/HP").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void AScratchTakesWhatTheRulesGiveFromTheDogAndHandsTheTurnOn()
    {
        Run(StartBattle + "\n" + NextTurn);
        // The seed makes the variance and critical rolls repeat. The range check below still holds
        // for any variance between 0.9 and 1.1.
        Random.InitState(3);
        Run(Scratch("CombatPlayer"));

        // (1/2 + 1) x Strength 30 / Defense 4 x sqrt(power 45), slashing through the dog's 0.6 resistance, x 0.9 to 1.1
        double hit = 1.5 * 30 / 4 * System.Math.Sqrt(45) * 0.4;
        Assert.Contains("Nugget uses Scratch on Noisy Dog!", Output);
        Assert.DoesNotContain("Critical", Output);
        // The damage is 90 minus the dog's health. Here hit = 11.25 x 6.708 x 0.4 = 30.19, so
        // after truncating both ends the damage must fall between 27 and 33.
        Assert.InRange(90 - Dog.Health, (int)(hit * 0.9), (int)(hit * 1.1));
        Assert.Equal(Dog.Health + " / 90", GameObject.Find("DogCombatArea/EnemyPosition1/Enemy1/HealthCanvas/Panel/HP").GetComponent<UnityEngine.UI.Text>().text);
        // Skipping the first recorded trigger means a Next set after it, by the scratch, is
        // required.
        Assert.Contains("Next", GameObject.Find("TurnCycle").GetComponent<Animator>().triggers.Skip(1));
        Assert.Null(GameObject.Find("CombatAnimation-Scratch(Clone)"));
        // the hit exposes the dog by (0.4 x 0.95)^2 x 32 / sqrt(level 4 x Defense 4 x Finesse 7) / Sturdiness 1.5; the bar shows it
        Assert.Equal(0.38 * 0.38 * 32 / System.Math.Sqrt(4 * 4 * 7) / 1.5, Dog.Exposure, 6);
        // The fill's x scale is the exposure cast to float, so the two compare exactly.
        Assert.Equal((float)Dog.Exposure, GameObject.Find("DogCombatArea/EnemyPosition1/Enemy1/ExposureBar/Fill").transform.localScale.x);
    }

    [Fact]
    public void ChoosingAnAttackMarksTheDogCancelUnmarksItAndMewgicSpendsEffortOnAllEnemies()
    {
        // Choosing Scratch without clicking a target leaves the choice pending, and that is what
        // marks the valid targets.
        Run(StartBattle + "\n" + NextTurn + "\nclick " + Menu + "Scratch");
        Assert.True(GameObject.Find("DogCombatArea/EnemyPosition1/Enemy1/TargetCanvas/ArrowUp").GetComponent<SpriteRenderer>().enabled);
        Assert.True(GameObject.Find(DogTarget).GetComponent<UnityEngine.UI.Button>().interactable);
        // Scratch aims at enemies, so Nugget's own arrow stays off.
        Assert.False(GameObject.Find("DogCombatArea/PlayerPosition/CombatPlayer/TargetCanvas/ArrowUp").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("Scratch", GameObject.Find(Menu + "AbilityInfoHolder/AbilityInfo/Title").GetComponent<UnityEngine.UI.Text>().text);

        // Cancel undoes the marking: the dog's arrow goes off and its target button stops taking
        // clicks.
        Run("click " + Menu + "Cancel");
        Assert.False(GameObject.Find("DogCombatArea/EnemyPosition1/Enemy1/TargetCanvas/ArrowUp").GetComponent<SpriteRenderer>().enabled);
        Assert.False(GameObject.Find(DogTarget).GetComponent<UnityEngine.UI.Button>().interactable);

        // the mewgic list holds the beret's abilities with their effort costs; Enslashen strikes all enemies for 9 effort
        Run("click " + Menu + "Mewgic");
        Assert.Equal("9", GameObject.Find(Menu + "ItemMewgic/MewgicMenu/Content-BattleAbilities/Enslashen/AbilityCost").GetComponent<UnityEngine.UI.Text>().text);
        Run("click " + Menu + "ItemMewgic/MewgicMenu/Content-BattleAbilities/Enslashen\nclick " + DogTarget + "\nsend CombatPlayer ApplyDamage\nframes 1");
        // Nugget starts the battle with 20 effort, and 20 - 9 = 11 are left.
        Assert.Equal(20 - 9, Cat("Nugget").Effort);
        Assert.Contains("Enslashen", Output);
    }

    [Fact]
    public void OnItsTurnTheDogPicksAnAttackAndHitsACat()
    {
        // Nugget and Sausage each scratch, and a final Next reaches the dog. Its Status event is
        // held back until after the seed is set.
        Run(StartBattle + "\n" + NextTurn + "\n" + Scratch("CombatPlayer") + "\n" + NextTurn + "\n" + Scratch("CombatSidekick") + "\nsend TurnCycle NextCombatant");
        Assert.Equal("Noisy Dog", Current.Name);
        // The trigger count is taken here so that Skip(handedOn) sees only the triggers set during
        // the dog's turn.
        int handedOn = GameObject.Find("TurnCycle").GetComponent<Animator>().triggers.Count;
        // Seeding at the dog's turn fixes its choice of attack and target.
        Random.InitState(3);
        // The Guard click is the cats' defence against the dog's move, and Enemy1's animation
        // event lands the attack.
        Run("send TurnCycle StatusDisplay\nclick " + Menu + "Guard\nsend Enemy1 ApplyDamage\nframes 1");

        Assert.Contains("DefenseUp", GameObject.Find("Battle Menu").GetComponent<Animator>().triggers);
        // Single requires exactly one cat to be hurt, which ties the output line to that cat.
        Combatant hit = CombatManager.party.Single(c => c.Health < c.MaxHealth);
        // The message names whichever attack enemyAttack holds instead of a fixed one.
        Assert.Contains("Noisy Dog uses " + CombatManager.enemyAttack.Attack.name + " on " + hit.Name + "!", Output);
        Assert.True(CombatManager.enemyAttack.Attack is Ability.meleeAttack);
        Assert.Equal(hit.Health + " / " + hit.MaxHealth, hit.transform.Find("HealthCanvas/Panel/HP").GetComponent<UnityEngine.UI.Text>().text);
        // The attack sets exactly one trigger afterwards, Next.
        Assert.Equal(new[] { "Next" }, GameObject.Find("TurnCycle").GetComponent<Animator>().triggers.Skip(handedOn));

        // the guard shut the other defences for that turn; the next round offers all three again
        Assert.False(GameObject.Find(Menu + "Dodge").GetComponent<UnityEngine.UI.Button>().interactable);
        // The extra Next closes the round, and NextTurn begins the next one with Nugget.
        Run("send TurnCycle NextCombatant\n" + NextTurn);
        Assert.Equal("Nugget", Current.Name);
        Assert.All(new[] { "Dodge", "Guard", "Parry" }, d => Assert.True(GameObject.Find(Menu + d).GetComponent<UnityEngine.UI.Button>().interactable));
    }

    // the same battle against another of the game's enemies, put in the dog's place
    static void StartBattleAgainst(string enemy)
    {
        Run(NewGame);
        // The overworld dog is renamed before the touch, so the touch line, rewritten below, names
        // the new object.
        GameObject.Find("DogCombatArea/EnemyField/Noisy Dog").name = enemy;
        // StartBattle begins with NewGame, so cutting that prefix off runs only the battle's
        // start. Every Noisy Dog in it is replaced by the new enemy's name.
        Run(StartBattle.Substring(NewGame.Length).Replace("Noisy Dog", enemy));
    }

    [Fact]
    public void AnEnemyWithOnlyMewgicAndNoEffortLeftDoesNothingAndHandsTheTurnOn()
    {
        StartBattleAgainst("Barkplug"); // Spark alone, and faster than the cats
        // Emptying its effort leaves it unable to pay for its only ability.
        Dog.ReduceEffort(Dog.MaxEffort);
        Run("send TurnCycle NextCombatant\nsend TurnCycle StatusDisplay\nsend TurnCycle StatusDisplay\nsend TurnCycle StatusDisplay"); // no effort makes it Lazy, shown before its turn
        Assert.True(CombatManager.enemyAttack.Attack is Ability.Nothing);
        int handedOn = TurnCycle.triggers.Count;
        // Even with the Nothing ability, the animation event hands the turn on with a single Next.
        Run("send Enemy1 ApplyDamage\nframes 1");
        Assert.Equal(new[] { "Next" }, TurnCycle.triggers.Skip(handedOn));
    }

    [Fact]
    public void AnAttackOnAllTheCatsThatMissesTheOneStandingHandsTheTurnOn()
    {
        StartBattleAgainst("Hungry Raccoon");
        // Sausage's full health is 120, so this downs him.
        Cat("Sausage").ReduceHealth(120);
        Run(NextTurn + "\n" + Scratch("CombatPlayer") + "\nsend TurnCycle NextCombatant\nsend TurnCycle NextCombatant"); // Sausage, down, is passed over
        // The seed is set before the Status event, where the raccoon picks and rolls its attack.
        Random.InitState(6); // the raccoon's Roadkiller, on both cats, misses Nugget
        Run("send TurnCycle StatusDisplay");
        int handedOn = TurnCycle.triggers.Count;
        Run("send Enemy1 ApplyDamage\nframes 1");
        Assert.Contains("Hungry Raccoon attacks Nugget with Roadkiller but misses!", Output);
        Assert.Equal(new[] { "Next" }, TurnCycle.triggers.Skip(handedOn));
    }

    [Fact]
    public void FabradorsRazorScarfHurtsTheCatItCuts()
    {
        StartBattleAgainst("Fabrador"); // faster than the cats
        Run("send TurnCycle NextCombatant");
        // The seed is set before the Status event in which Fabrador picks its attack and rolls.
        Random.InitState(3); // it picks Razor Scarf, and hits
        Run("send TurnCycle StatusDisplay");
        Assert.Equal("Razor Scarf", CombatManager.enemyAttack.Attack.name);
        Run("send Enemy1 ApplyDamage\nframes 1");
        Assert.Contains(CombatManager.party, c => c.Health < c.MaxHealth);
    }

    // the donuts' mewgic: a hit lowers the stats that each names
    [Theory]
    [InlineData("Chocolate Donut", "Swat", "Charm Down")]
    [InlineData("Chocolate Donut", "Bat", "Strength Down")]
    [InlineData("Strawberry Donut", "Notwithstanding Claws", "Defense Down,Courage Down")]
    public void AHitOfSwatBatOrNotwithstandingClawsLowersTheDogsStats(string body, string ability, string effects)
    {
        Run(NewGame);
        // combatants[0] is Nugget's save. Putting the donut on him before the battle gives him its
        // mewgic, which is clicked below.
        CurrentGameState.combatants[0].EquippedBody = Item.GetItemByName(body) as Item.item.Body;
        Run(StartBattle.Substring(NewGame.Length) + "\n" + NextTurn);
        Random.InitState(3);
        Run("click " + Menu + "Mewgic\nclick " + Menu + "ItemMewgic/MewgicMenu/Content-BattleAbilities/" + ability + "\nclick " + DogTarget + "\nsend CombatPlayer ApplyDamage\nframes 1");
        Assert.Contains("Nugget uses " + ability + " on Noisy Dog!", Output);
        // The names must match both the listed effects and their order, with no others.
        Assert.Equal(effects.Split(','), Dog.StatusEffects.Select(e => e.Name));
    }

    [Fact]
    public void PoisonHurtsATenthOfMaxHealthAtTheStartOfTheTurn()
    {
        Run(StartBattle);
        // The poison is added before the first Next, so it acts at the start of Nugget's first
        // turn.
        Cat("Nugget").StatusEffects.Add(new StatusEffect.Poison());
        Run("send TurnCycle NextCombatant\nsend TurnCycle StatusDisplay\nsend TurnCycle StatusDisplay");

        // Nugget's full health is 97. A tenth of that is 9.7, taken as 9, which leaves 88.
        Assert.Equal(97 - 9, Cat("Nugget").Health);
        Assert.Equal(1, Cat("Nugget").StatusEffects.Single(e => e is StatusEffect.Poison).RoundTicker);
        Assert.Contains(CombatManager.BattleOutputs, o => o.EndsWith("is Poisoned!"));
        // After two Status events the poison message is showing but the menu has not come up. The
        // third event raises it and clears Status.
        Assert.DoesNotContain("PlayerTurnUp", GameObject.Find("Battle Menu").GetComponent<Animator>().triggers);
        Run("send TurnCycle StatusDisplay");
        Assert.Contains("PlayerTurnUp", GameObject.Find("Battle Menu").GetComponent<Animator>().triggers);
        Assert.False(GameObject.Find("TurnCycle").GetComponent<Animator>().GetBool("Status"));
    }

    [Fact]
    public void SleepSkipsTheTurnAndRestoresSomeEffort()
    {
        Run(StartBattle);
        // This takes Nugget's 20 effort down to 10. The sleep's 3 then brings it to 13.
        Cat("Nugget").ReduceEffort(10);
        Cat("Nugget").StatusEffects.Add(new StatusEffect.Sleep());
        Run("send TurnCycle NextCombatant\nsend TurnCycle StatusDisplay\nsend TurnCycle StatusDisplay\nsend TurnCycle StatusDisplay");

        Assert.Equal(10 + 3, Cat("Nugget").Effort);
        // The sleeping cat's turn is skipped: the menu never came up for him, and the turn moves
        // to Sausage, who is still in his status step.
        Assert.Equal("Sausage", Current.Name);
        Assert.DoesNotContain("PlayerTurnUp", GameObject.Find("Battle Menu").GetComponent<Animator>().triggers);
        Assert.True(TurnCycle.GetBool("Status"));
    }

    [Fact]
    public void AStatusListedBeforeDownLeavesTheStatusPanelHiddenWithNothingToCycle()
    {
        Run(StartBattle + "\n" + NextTurn);
        // Sausage is at zero health with Poison listed ahead of Down. The 150 frames after the
        // scratch give the status display time to cycle.
        Cat("Sausage").Health = 0;
        Cat("Sausage").StatusEffects.AddRange(new StatusEffect.statusEffect[] { new StatusEffect.Poison(), new StatusEffect.Down() });
        Random.InitState(3);
        Run(Scratch("CombatPlayer") + "\nframes 150");
        Assert.Empty(Cat("Sausage").GetComponentInChildren<StatusDisplay>().statusEffects);
    }

    [Fact]
    public void AnOldFishHealsAHurtCatByItsSizeAndIsUsedUp()
    {
        Run(StartBattle);
        // Taking 60 from his 120 leaves 60, and the fish's 20 makes 80.
        Cat("Sausage").ReduceHealth(60);
        // Nugget uses the item on Sausage, and the item takes effect at Nugget's own ApplyDamage
        // animation event.
        Run(NextTurn + "\nclick " + Menu + "Item\nclick " + Menu + "ItemMewgic/ItemMenu/Content-BattleItems/Old Fish"
            + "\nclick DogCombatArea/SidekickPosition/CombatSidekick/TargetCanvas/Target\nsend CombatPlayer ApplyDamage\nframes 1");

        Assert.Equal(60 + 20, Cat("Sausage").Health);
        // The new game's 3 fish fall to 2.
        Assert.Equal(2, CurrentGameState.inventory[Item.GetItemByName("Old Fish")]);
        Assert.Equal("Old Fish", Cat("Nugget").LastItemUsed.Name);
        Assert.Equal("80 / 120", GameObject.Find("DogCombatArea/SidekickPosition/CombatSidekick/HealthCanvas/Panel/HP").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("Next", GameObject.Find("TurnCycle").GetComponent<Animator>().triggers.Skip(1));
    }

    [Fact]
    public void ALemonWedgeBringsADownedCatBackAndSaysWhatItCured()
    {
        Run(StartBattle);
        // Sausage is downed, and the lemon wedge must bring him back up to 25.
        Cat("Sausage").ReduceHealth(120);
        Run(NextTurn + "\nclick " + Menu + "Item\nclick " + Menu + "ItemMewgic/ItemMenu/Content-BattleItems/Lemon Wedge"
            + "\nclick DogCombatArea/SidekickPosition/CombatSidekick/TargetCanvas/Target\nsend CombatPlayer ApplyDamage\nframes 1");

        Assert.Equal(25, Cat("Sausage").Health);
        // DamageText objects are the floating texts, and one of them names the cured Down.
        Assert.Contains(Object.FindObjectsOfType<DamageText>(), t => t.GetComponent<UnityEngine.UI.Text>().text == "Down cured!");
        Assert.DoesNotContain(CombatManager.BattleOutputs, o => o.EndsWith("is exposed!"));
    }

    [Fact]
    public void WinningGivesExperienceShiniesAndTheDropLevelsTheCatsUpAndReturnsToTheOverworld()
    {
        Run(NewGame);
        // The quest entry is set on the area's CombatStarter before the touch. After the win,
        // entry 1 of Strays reads success.
        GameObject.Find("DogCombatArea").GetComponent<CombatStarter>().QuestEntryOnWin = new[] { "Strays#1#success" };
        Run(StartBattle.Substring(NewGame.Length));
        FightToTheEnd();
        Assert.Equal(0, Dog.Health);
        // The battle music must appear in FMOD's history after its first entry.
        Assert.Contains("event:/Music/Battle", FMODUnity.RuntimeManager.History.Skip(1));
        Assert.Contains("up", GameObject.Find("RewardsCanvas").GetComponent<Animator>().triggers);
        // The victory shows 10 shinies earned, which brings the new game's 10000 to 10010.
        Assert.Equal("10", GameObject.Find("ShiniesText").GetComponent<UnityEngine.UI.Text>().text);
        // Sixty frames let the rewards play out, including experience, level ups and the drop.
        Run("frames 60");

        // 25 experience each: past the 20 that level 2 asks, so both cats go up, each stat by its own constant
        CombatantFull.CatSave nugget = CurrentGameState.combatants[0];
        Assert.Equal("25 XP", GameObject.Find("NuggetExperienceNumber").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(new[] { 25, 25 }, CurrentGameState.combatants.Select(c => c.Experience));
        Assert.Equal(new[] { 2, 2 }, CurrentGameState.combatants.Select(c => c.Level));
        Assert.Equal("Nugget reached level 2!", GameObject.Find("LevelUp(Clone)").GetComponent<UnityEngine.UI.Text>().text);
        // 25 / 19 is 1 in integer division, so the stat goes from its base of 10 to 11, while
        // StatsBase stays at 10.
        Assert.Equal(10 + 25 / 19, nugget.StatsCurrent[3]);
        Assert.Equal(10, nugget.StatsBase[3]);
        Assert.Equal(10010, CurrentGameState.shinies);
        Assert.Equal(1, CurrentGameState.inventory[Item.GetItemByName("Tasty Fish")]);

        // Continue and then DestroyCombat, the fader's event, end the battle and return to
        // exploring.
        Run("click ContinueButton\nsend RewardsCanvas DestroyCombat\nframes 1");
        Assert.Equal("explore", CurrentGameState.mode);
        Assert.Equal("success", PixelCrushers.DialogueSystem.QuestLog.GetQuestEntryState("Strays", 1));
        Assert.Null(GameObject.Find("DogCombatArea"));
        Assert.Null(GameObject.Find("Noisy Dog"));
        Assert.Null(GameObject.Find("CombatBits(Clone)"));
        Assert.Null(GameObject.Find("CombatPlayer"));
        Assert.True(GameObject.Find("Player").GetComponent<PlayerMobility>().enabled);
        // The player is put back in the overworld at (6, 2, 0).
        Assert.Equal(new Vector3(6, 2, 0), GameObject.Find("Player").transform.position);
        Assert.Equal(new[] { "event:/Music/Fort Pawprint" }, FMODUnity.RuntimeManager.Playing.Where(m => m.StartsWith("event:/Music")));
        // Only status effects marked PostBattle may outlast the battle.
        Assert.All(CurrentGameState.combatants, c => Assert.DoesNotContain(c.statusEffects, e => !e.PostBattle));
        // Returning to the overworld writes the save file.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "SaveGame.cat")));
    }

    [Fact]
    public void ACatDownedAtTheVictoryTakesNoExperience()
    {
        Run(StartBattle);
        // Sausage is down from the start, so only Nugget earns the 25 experience and reaches level
        // 2.
        Cat("Sausage").ReduceHealth(120);
        FightToTheEnd();
        Run("frames 60");

        Assert.Equal("0 XP", GameObject.Find("SausageExperienceNumber").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(new[] { 25, 0 }, CurrentGameState.combatants.Select(c => c.Experience));
        Assert.Equal(new[] { 2, 1 }, CurrentGameState.combatants.Select(c => c.Level));
    }

    // Nugget runs, on himself as the Run's target; the run's roll is the first of its animation event
    const string RunAway = "click " + Menu + "Run\nclick DogCombatArea/PlayerPosition/CombatPlayer/TargetCanvas/Target\nsend CombatPlayer ApplyDamage\nframes 1";

    [Fact]
    public void RunningAwayFromASlowerDogEndsTheBattleWithoutRewardsAndLeavesNoBattleStatus()
    {
        Run(StartBattle);
        // The poison is added before the turn starts. The extra Status event passes its message,
        // and its 9 damage remains after the run.
        Cat("Nugget").StatusEffects.Add(new StatusEffect.Poison());
        Run(NextTurn + "\nsend TurnCycle StatusDisplay");
        Random.InitState(2); // the dog's Speed 10 against 1.27 x Nugget's 10
        Run(RunAway + "\nsend TurnCycle NextCombatant");

        Assert.Contains("Nugget manages to run!", Output);
        Assert.Contains("run", GameObject.Find("DefeatFader").GetComponent<Animator>().triggers);
        // The save on disk already reads explore before the fader's events run.
        Assert.Equal("explore", GameState.LoadState().Mode);
        // RunEnd and RunDestroy are the fader's run events. They tear the battle down without
        // rewards.
        Run("send DefeatFader RunEnd\nsend DefeatFader RunDestroy\nframes 1");
        Assert.Equal("explore", CurrentGameState.mode);
        Assert.Null(GameObject.Find("CombatBits(Clone)"));
        Assert.Null(GameObject.Find("Noisy Dog"));
        Assert.Equal(new[] { 0, 0 }, CurrentGameState.combatants.Select(c => c.Experience));
        Assert.Equal(10000, CurrentGameState.shinies);
        Assert.Equal(97 - 9, CurrentGameState.combatants[0].Health);
        // A run clears Nugget's statuses, the poison included.
        Assert.Empty(CurrentGameState.combatants[0].statusEffects);
        Assert.True(GameObject.Find("Player").GetComponent<PlayerMobility>().enabled);
    }

    [Fact]
    public void TheRunMarksOnlyTheCatWhoseTurnItIs()
    {
        // Choosing Run makes the current cat the only target: his arrow is on, and both the dog's
        // and Sausage's buttons stay shut.
        Run(StartBattle + "\n" + NextTurn + "\nclick " + Menu + "Run");
        Assert.True(GameObject.Find("DogCombatArea/PlayerPosition/CombatPlayer/TargetCanvas/ArrowUp").GetComponent<SpriteRenderer>().enabled);
        Assert.False(GameObject.Find("DogCombatArea/EnemyPosition1/Enemy1/TargetCanvas/ArrowUp").GetComponent<SpriteRenderer>().enabled);
        Assert.False(GameObject.Find(DogTarget).GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.False(GameObject.Find("DogCombatArea/SidekickPosition/CombatSidekick/TargetCanvas/Target").GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void ARunRolledBelowTheDogsSpeedFailsAndHandsTheTurnOn()
    {
        Run(StartBattle + "\n" + NextTurn);
        Random.InitState(1); // 0.75 x Nugget's Speed 10 does not pass the dog's 10
        Run(RunAway);

        Assert.Contains("Nugget fails to run!", Output);
        // A failed run leaves running false, so the battle goes on and the turn passes to Sausage.
        Assert.False(CombatManager.running);
        Assert.Contains("Next", TurnCycle.triggers.Skip(1));
        Run(NextTurn);
        Assert.Equal("Sausage", Current.Name);
        Assert.Equal("combat", CurrentGameState.mode);
    }

    [Fact]
    public void LosingHealsThePartyAndBringsThePlayerBackToFortPawprint()
    {
        Run(StartBattle);
        // This leaves Nugget at 0 and Sausage at 1. The dog's attacks then finish the party off.
        Cat("Nugget").ReduceHealth(97);
        Cat("Sausage").ReduceHealth(119);
        FightToTheEnd();

        Assert.Contains("Transition", GameObject.Find("DefeatFader").GetComponent<Animator>().triggers);
        // On defeat both cats are healed to their full 97 and 120.
        Assert.Equal(new[] { 97, 120 }, CurrentGameState.combatants.Select(c => c.Health));
        Assert.Equal("explore", GameState.LoadState().Mode);
        // EndBattle and Destroy are the defeat fader's events. With two frames each, they reload
        // Fort Pawprint.
        Run("send DefeatFader EndBattle\nframes 2\nsend DefeatFader Destroy\nframes 2");
        Assert.Equal("Fort Pawprint", SceneManager.GetActiveScene().name);
        Assert.Equal("explore", CurrentGameState.mode);
        Assert.Null(GameObject.Find("CombatBits(Clone)"));
        // The player comes back at the start point of the TStoFP entrance.
        Assert.Equal(GameObject.Find("TStoFP/Entrance/StartPoint").transform.position, GameObject.Find("Player").transform.position);
        // After a defeat the dog is still in Fort Pawprint, and every status effect is cleared.
        Assert.NotNull(GameObject.Find("Noisy Dog"));
        Assert.All(CurrentGameState.combatants, c => Assert.Empty(c.statusEffects));
    }
}
