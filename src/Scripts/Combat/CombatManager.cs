/*
 * Runs a turn-based battle through static methods and static state shared by the whole scene.
 * SetUp places the two party combatants and the enemies from the combat area's enemy field into
 * their position slots, fills the party, enemy and target lists, and starts battle music. Run
 * orders every combatant by current Speed into an enumerator. nextCombatant advances that
 * enumerator each turn, StatusCheck grays out menu buttons, and ShowMenu either raises the player
 * menu or lets the enemy choose and use an attack. When checkBattleState reports a finished
 * battle, battleCleanUp handles victory, defeat or fleeing; on victory EndBattle, wired to the
 * continue button, writes results back to the saved combatants, restores exploration and saves.
 * Since all state is static, ClearBattleVariables has to run before the next battle or old
 * combatants stay in the lists.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static CombatantFull;
using static Ability;
using static Item;
using FMODUnity;
using static StatusEffect;

public class CombatManager : MonoBehaviour
{
    /// <summary>
    /// Battle objects under each filled enemy slot, added by EnemySetUp and destroyed one by one in
    /// EndBattle.
    /// </summary>
    private static List<GameObject> enemyObjects = new List<GameObject>();
    /// <summary>
    /// The player and sidekick battle objects, handed to the battle menu at the start of each turn.
    /// </summary>
    private static List<GameObject> playerObjects = new List<GameObject>();
    /// <summary>
    /// Everything that can be targeted: enemies first (from EnemySetUp), then the two party objects
    /// (from SetUp). Execute filters it by faction for all-enemy and all-ally abilities, and
    /// UnMarkTargets walks it to switch markers off.
    /// </summary>
    private static List<GameObject> TargetObjects = new List<GameObject>();
    /// <summary>
    /// The ability and defense buttons found by name in SetUp; DisableButton searches only this
    /// list.
    /// </summary>
    private static List<GameObject> Buttons = new List<GameObject>();
    /// <summary>
    /// The enemy's most recent choice of attack and targets, rebuilt by ShowMenu on each enemy
    /// turn.
    /// </summary>
    public static selectAttack enemyAttack;
    /// <summary>
    /// Set by StatusCheck when a status forces a target, and cleared with pendingAttack at the
    /// start of every nextCombatant call.
    /// </summary>
    public static Combatant pendingTarget = null;
    public static ability pendingAttack = null;
    public static Item.item pendingItem = null;
    public static Dictionary<combatantFull, int> abilityOrbs = new Dictionary<combatantFull, int>();

    /// <summary>
    /// Log lines of the battle output; the objects list holds the text items UpdateOutputs creates,
    /// and both are emptied by ClearBattleVariables.
    /// </summary>
    public static List<string> BattleOutputs = new List<string>();
    public static List<GameObject> BattleOutputsObjects = new List<GameObject>();

    /// <summary>
    /// Party and enemies are the live Combatant components checked by checkBattleState;
    /// initiativeOrder is their merged turn order, built in Run.
    /// </summary>
    public static List<Combatant> party = new List<Combatant>();
    public static List<Combatant> enemies = new List<Combatant>();
    public static List<Combatant> initiativeOrder = new List<Combatant>();
    /// <summary>
    /// This instance property reads and writes a static field, so every CombatManager instance sees
    /// the same value.
    /// </summary>
    public bool MoveOn
    {
        get { return moveOn; }

        set { moveOn = value; }
    }

    /// <summary>
    /// Like MoveOn, this wraps a static field that all instances share.
    /// </summary>
    public string NextAction
    {
        get { return nextAction; }

        set { nextAction = value; }
    }

    private static Combatant target;

    /// <summary>
    /// Static backing fields. LevelMusic holds the exploration track name captured in SetUp, so
    /// EndBattle can restore it.
    /// </summary>
    public static bool moveOn = false;
    private static string LevelMusic;
    private static string nextAction;
    public static GameObject TurnCycle;
    /// <summary>
    /// Set false in SetUp. When it is true and both sides still have someone above 0 health,
    /// checkBattleState reports Running.
    /// </summary>
    public static bool running = false;
    public static bool ToDialogue = false;
    /// <summary>
    /// Outcomes of checkBattleState, which tests them in the order Victory, Defeat, Running, then
    /// Ongoing.
    /// </summary>
    private enum BattleState { Ongoing, Defeat, Victory, Running }
    /// <summary>
    /// Tallies reward item names to counts for the rewards text; emptied by ClearBattleVariables.
    /// </summary>
    private static Dictionary<string, int> itemRewards = new Dictionary<string, int>();
    /// <summary>
    /// Both flags are raised by ShowMenu when an enemy switches stance after attacking.
    /// </summary>
    public static bool HoldNext = false;
    public static bool StanceChanging = false;
    /// <summary>
    /// When true, SetUp and EnemySetUp mirror the slots' x positions so the two sides swap places,
    /// instead of mirroring the enemy containers' scale.
    /// </summary>
    public static bool toFlip = false;

    /// <summary>
    /// Components and objects of the two party characters, set in SetUp. The three position fields
    /// are slot objects that combatants get parented under.
    /// </summary>
    private static Combatant PlayerCombatant;
    private static Combatant SidekickCombatant;
    private static GameObject PlayerObject;
    private static GameObject SidekickObject;
    public static GameObject PlayerPosition;
    public static GameObject SidekickPosition;
    public static GameObject[] EnemyPosition;

    /// <summary>
    /// Each entry holds three '#'-separated parts (quest name, entry number, state), applied by
    /// EndBattle after a victory.
    /// </summary>
    public static string[] QuestEntryOnWin;
    /// <summary>
    /// Built by getReward and read by DisplayRewards.
    /// </summary>
    public static BattleReward battleReward;

    /// <summary>
    /// When false, SetUp makes the Run button non-interactable.
    /// </summary>
    public static bool CanRun = true;
    /// <summary>
    /// Object that started the battle. Its CombatStarter supplies the battle type, enemy field, win
    /// object and transition, and EndBattle destroys it.
    /// </summary>
    public static GameObject CurrentCombatArea;
    /// <summary>
    /// Re-enabled in EndBattle after a victory that had quest entries to set.
    /// </summary>
    public static GameObject EnemyField;
    public static bool RestoreEnemies = false;
    /// <summary>
    /// Copied from the combat area's CombatStarter in SetUp and activated at the very end of
    /// EndBattle.
    /// </summary>
    public static GameObject SetActiveOnWin;



    /// <summary>
    /// Adds a line to the battle log, but only while the game mode is "combat"; in other modes the
    /// text is dropped.
    /// </summary>
    public static void UpdateOutputs(string NewOutput)
    {
        if (CurrentGameState.mode == "combat")
        {
            var output = Instantiate(Resources.Load("UI Prefabs/TextOutputInScroll")) as GameObject;
            output.GetComponent<Text>().text = NewOutput;
            // Passing false keeps the prefab's local layout instead of converting its world
            // position, and SetAsFirstSibling puts the newest line at the top of the scroll
            // content.
            output.transform.SetParent(GameObject.Find("Content-Output").transform, false);
            output.transform.SetAsFirstSibling();

            BattleOutputsObjects.Add(output);
        }
    }

    /// <summary>
    /// Exploration player object found in SetUp. Defeated and EndBattle re-enable its movement and
    /// point the camera back at it, so SetUp must run before either of them.
    /// </summary>
    static GameObject player;

    /// <summary>
    /// Called by nextCombatant once the battle is no longer Ongoing. Because checkBattleState tests
    /// Victory first, a turn that drops the last enemy and the last party member together counts as
    /// a win.
    /// </summary>
    public static void battleCleanUp()
    {

        if (checkBattleState() == BattleState.Victory)
        {
            UpdateOutputs("Victory!");

            // Turns off the area's dialogue trigger and collider so the finished encounter does
            // not fire again on contact.
            if (CurrentCombatArea.GetComponent<DialogueInteract>() != null && CurrentCombatArea.GetComponent<DialogueInteract>().OnTrigger)
            {
                CurrentCombatArea.GetComponent<DialogueInteract>().OnTrigger = false;

                if (CurrentCombatArea.GetComponent<CircleCollider2D>() != null)
                {
                    CurrentCombatArea.GetComponent<CircleCollider2D>().enabled = false;
                }
            }

            // MiniBoss battles get their own victory track, other types get the regular one, and
            // "Boss" battles get none.
            if ((CurrentCombatArea.GetComponent<CombatStarter>().BattleType) == "MiniBoss")
            {
                GameObject BGMPlayer = Instantiate(Resources.Load("Tools/VictoryMusicMiniBoss")) as GameObject;
            }
            else if ((CurrentCombatArea.GetComponent<CombatStarter>().BattleType != "Boss"))
            {
                GameObject BGMPlayer = Instantiate(Resources.Load("Tools/VictoryMusic")) as GameObject;
            }



            // getReward must come first because DisplayRewards reads battleReward.
            // ClearBattleHealth then writes the party's health back, lifting anyone at 0 to 1.
            getReward();
            DisplayRewards();
            ClearBattleHealth();

        }
        else if (checkBattleState() == BattleState.Defeat)
        {
            UpdateOutputs("Defeated...");
            Defeated();
        }
        else if (checkBattleState() == BattleState.Running)
        {
            // A successful flee also disables the area's dialogue trigger and collider, the same
            // way a win does.
            if (CurrentCombatArea.GetComponent<DialogueInteract>() != null && CurrentCombatArea.GetComponent<DialogueInteract>().OnTrigger)
            {
                CurrentCombatArea.GetComponent<DialogueInteract>().OnTrigger = false;

                if (CurrentCombatArea.GetComponent<CircleCollider2D>() != null)
                {
                    CurrentCombatArea.GetComponent<CircleCollider2D>().enabled = false;
                }
            }
            ClearBattleHealth();
            UpdateOutputs("Ran away!");
            Running();
        }
    }

    /// <summary>
    /// Leaves battle by fleeing: hides the log canvas, plays the run fade, switches the mode to
    /// "explore" and saves.
    /// </summary>
    public static void Running()
    {
        GameObject.Find("CombatOutputCanvas").GetComponent<Animator>().SetTrigger("in");
        GameObject.Find("DefeatFader").GetComponent<Animator>().SetTrigger("run"); CurrentGameState.mode = "explore"; GameState.SaveGame(); ;
    }

    /// <summary>
    /// On defeat, each party member's saved record is matched by Name and restored to full health
    /// and effort with its statuses cleared. The return scene, a zeroed position and the paired
    /// exit are then set, the battle lists are cleared, the explore camera is restored, and the
    /// game is saved.
    /// </summary>
    public static void Defeated()
    {
        foreach (var combatant in party)
        {

            foreach (var combatantFull in CurrentGameState.combatants)
            {
                if (combatant.Name == combatantFull.Name)
                {
                    combatantFull.Health = combatant.MaxHealth;
                    combatantFull.Effort = combatant.MaxEffort;
                    combatantFull.statusEffects.Clear();
                }
            }
        }
        CurrentGameState.currentScene = "Fort Pawprint"; CurrentGameState.currentPosition = new float[3]; CurrentGameState.PairedExit = "TStoFP";
        ClearBattleVariables();
        player.GetComponent<PlayerMobility>().enabled = true;
        GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("ZoomOut", true);
        GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("ZoomIn", false);
        GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("CombatCamera", false);
        GameObject.Find("MainCameraPlayerFollow").GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target = player.transform;

        GameObject.Find("DefeatFader").GetComponent<Animator>().SetTrigger("Transition"); CurrentGameState.mode = "explore"; GameState.SaveGame();
    }

    /// <summary>
    /// Shows the rewards. Living party members get battleReward.experience on their counter and
    /// fallen ones get 0. Currency is added to the shinies total. Each reward item name is granted
    /// once, and only when an inventory entry with that name exists; names with no such entry are
    /// skipped.
    /// </summary>
    public static void DisplayRewards()

    {

        foreach (var combatant in party)

        {

            foreach (var combatantFull in CurrentGameState.combatants)

            {

                if (combatant.Name == combatantFull.Name)

                {

                    if (combatant.Health > 0)

                    {

                        // The counter object is found by the combatant's Name plus
                        // "ExperienceNumber", so every party member needs a matching object in the
                        // scene.
                        GameObject.Find(combatant.Name + "ExperienceNumber").GetComponent<ExperienceCounter>().player = combatantFull;

                        GameObject.Find(combatant.Name + "ExperienceNumber").GetComponent<ExperienceCounter>().Experience = battleReward.experience;

                    }

                    else

                    {

                        GameObject.Find(combatant.Name + "ExperienceNumber").GetComponent<ExperienceCounter>().Experience = 0;

                    }

                }

            }

        }



        CurrentGameState.shinies += battleReward.currency;

        GameObject.Find("ShiniesText").GetComponent<Text>().text = (battleReward.currency).ToString();



        bool already = false;

        foreach (var itemRward in battleReward.items)

        {

            // Example: items ["Fish", "Fish"] with Fish in inventory calls AddItem twice. The
            // tally then reads Fish = 2, and the text becomes "\n Fish x 2".
            foreach (var item in CurrentGameState.inventory)

            {

                if (item.Key.Name == itemRward)

                {

                    Item.item.AddItem(item.Key.Name, 1);



                    // Checks whether this name already has a tally, so it is either incremented or
                    // added; Dictionary.Add would throw on a key that already exists.
                    foreach (var reward in itemRewards)

                    {

                        if (reward.Key == item.Key.Name)

                        {

                            already = true;

                        }

                    }



                    if (already)

                    {

                        itemRewards[item.Key.Name] += 1;

                    }

                    if (!already)

                    {

                        itemRewards.Add(item.Key.Name, 1);

                    }



                    // The flag is reset for the next reward, and the break stops the inventory
                    // scan after the first match, so one reward name adds exactly one item.
                    already = false;



                    break;

                }

            }

        }

        // Each tallied item becomes its own line that starts with a newline and a space.
        string txt = string.Empty;

        foreach (var item in itemRewards)

        {

            txt += "\n " + item.Key + " x " + item.Value;

        }



        GameObject.Find("Battle Menu").GetComponent<BattleMenu>().HelpContainer.GetComponent<Animator>().SetTrigger("in");


        GameObject.Find("ItemRewardText").GetComponent<Text>().text = txt;

        GameObject.Find("CombatOutputCanvas").GetComponent<Animator>().SetTrigger("in");

        GameObject.Find("RewardsCanvas").GetComponent<Animator>().SetTrigger("up");

        // The help button stays disabled while the rewards panel is up.
        GameObject.Find("Battle Menu").GetComponent<BattleMenu>().HelpButton.GetComponent<UnityEngine.UI.Button>().enabled = false;



    }
    /// <summary>
    /// Writes each party member's health and effort back to its saved record, matched by Name. A
    /// value of exactly 0 is raised to 1 first, so nobody leaves the battle at zero; for example,
    /// Health 0 is saved as 1.
    /// </summary>
    public static void ClearBattleHealth()
    {
        foreach (var combatant in party)

        {

            foreach (var combatantFull in CurrentGameState.combatants)
            {

                if (combatant.Name == combatantFull.Name)

                {

                    if (combatant.Health == 0)

                    {

                        combatant.Health = 1;

                    }

                    if (combatant.Effort == 0)

                    {

                        combatant.Effort = 1;

                    }

                    combatantFull.Health = combatant.Health;

                    combatantFull.Effort = combatant.Effort;

                }

            }

        }

    }


    /// <summary>
    /// Empties every shared battle list so the next SetUp starts clean. The objects in these lists
    /// are not destroyed here.
    /// </summary>
    public static void ClearBattleVariables()

    {

        abilityOrbs.Clear();

        itemRewards.Clear();

        party.Clear();

        enemies.Clear();

        initiativeOrder.Clear();

        playerObjects.Clear();

        enemyObjects.Clear();

        Buttons.Clear();

        BattleOutputs.Clear();

        BattleOutputsObjects.Clear();

        TargetObjects.Clear();

    }
    /// <summary>
    /// Copies health and effort into each saved record, and replaces that record's statuses with
    /// only the ones marked PostBattle. This reads party, so it must run before
    /// ClearBattleVariables empties it.
    /// </summary>
    public static void ClearBattleStatus()
    {
        foreach (var combatant in party)
        {

            foreach (var combatantFull in CurrentGameState.combatants)
            {

                if (combatant.Name == combatantFull.Name)
                {

                    combatantFull.Health = combatant.Health;
                    combatantFull.Effort = combatant.Effort;

                    // The character panel is refreshed once for each matched party member, always
                    // for the active explore combatant.
                    GameObject.Find("CharacterPanel").GetComponent<CharacterStats>().PopulateStats(GeneralFunctions.GetActiveExploreCombatant());



                    List<statusEffect> postBattleStatuses = new List<statusEffect>();



                    foreach (var status in combatant.StatusEffects)

                    {

                        if (status.PostBattle)

                        {

                            postBattleStatuses.Add(status);

                        }

                    }



                    combatantFull.statusEffects = postBattleStatuses;



                }



            }

        }
    }


    /// <summary>
    /// Runs on each click of the continue button. If any ExperienceCounter is still counting, the
    /// click only finishes the counts and returns, so a second click is needed to actually leave
    /// the battle.
    /// </summary>
    public static void EndBattle()
    {
        GameObject.Find("Battle Menu").GetComponent<BattleMenu>().HelpContainer.GetComponent<Animator>().SetTrigger("in");



        // FindObjectsOfType scans every active object in the scene to find the counters.
        GameObject[] everything = FindObjectsOfType<GameObject>();

        bool ready = true;

        foreach (GameObject thing in everything)

        {

            if (thing.GetComponent<ExperienceCounter>() != null && thing.GetComponent<ExperienceCounter>().StillCounting)

            {

                ready = false;

                thing.GetComponent<ExperienceCounter>().EndCount();



            }

        }



        if (ready)

        {



            // Slides the rewards panel away, which only a victory showed.
            if (checkBattleState() == CombatManager.BattleState.Victory)

            {

                GameObject.Find("RewardsCanvas").GetComponent<Animator>().SetTrigger("down");

            }





            bool deleteCombat = true;

            if (checkBattleState() == CombatManager.BattleState.Victory)

            {

                // Example: "Q#2#success" splits into ["Q", "2", "success"] and sets entry 2 of
                // quest "Q" to "success". The holder has three slots, so more parts overflow it,
                // and double.Parse throws if the middle part is not a number.
                if (QuestEntryOnWin.Length != 0)

                {

                    var count = 0;

                    foreach (var entry in QuestEntryOnWin)

                    {



                        string[] chunks = QuestEntryOnWin[count].Split(new char[] { '#' });

                        string[] holder = new string[3];

                        var innercount = 0;

                        foreach (string chunk in chunks)

                        {

                            holder[innercount] = chunk.Replace("#", string.Empty);
                            innercount++;
                        }

                        QuestLog.SetQuestEntryState(holder[0], double.Parse(holder[1]), holder[2]);

                        count++;

                    }



                    // The enemy field is switched back on only when a victory applied quest
                    // entries.
                    EnemyField.SetActive(true);



                }

            }


            // A new music player is created, named "MusicPlayer" and given the track captured in
            // SetUp, which restores the exploration music.
            GameObject BGMPlayer = (GameObject)Instantiate(Resources.Load("Tools/MusicPlayer"));
            Destroy(CurrentCombatArea.GetComponent<CombatStarter>().Transition);
            BGMPlayer.name = "MusicPlayer";

            BGMPlayer.GetComponent<FMODUnity.StudioEventEmitter>().Event = LevelMusic;
            // Order matters: ClearBattleStatus reads party, and ClearBattleVariables then empties
            // it.
            ClearBattleStatus();
            ClearBattleVariables();
            // The player is moved to the combat area's position with z set to 0 before movement is
            // re-enabled.
            player.transform.position = new Vector3(CurrentCombatArea.transform.position.x, CurrentCombatArea.transform.position.y, 0);
            player.GetComponent<PlayerMobility>().enabled = true;
            GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("ZoomOut", true);
            GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("ZoomIn", false);
            GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("CombatCamera", false);
            GameObject.Find("MainCameraPlayerFollow").GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target = player.transform;

            CurrentGameState.mode = "explore";

            // The party and enemy battle objects are destroyed before saving.
            Destroy(PlayerObject);
            Destroy(SidekickObject);
            foreach (var enemyObject in enemyObjects)

            {

                Destroy(enemyObject);

            }
            GameState.SaveGame();



            // Destroying the combat area removes the encounter so it cannot start again.
            if (deleteCombat)

            {

                Destroy(CurrentCombatArea);

            }

            // Activated last, after the save, when the combat area named an object to show on win.
            if (SetActiveOnWin != null)

            {

                SetActiveOnWin.SetActive(true);

            }



        }



    }

    /// <summary>
    /// Receives every transform under the enemy field. GetComponentsInChildren also returns the
    /// field itself and nested parts, so only direct children of the field are treated as enemies.
    /// Each enemy takes the next slot in EnemyPosition and gets its stats from that slot's
    /// Combatant, and its sprite is moved into the slot.
    /// </summary>
    public static void EnemySetUp(List<Transform> ListOfEnemies)

    {



        var count = 0;

        foreach (var enemy in ListOfEnemies)

        {



            if (enemy.parent.name == CurrentCombatArea.GetComponent<CombatStarter>().EnemyField.name)

            {

                // ReturnEnemy builds the enemy from its object name. Name, Id (the slot index),
                // faction flag and full health and effort are then set on the result.
                var combatant = EnemyPosition[count].transform.GetChild(0).gameObject.GetComponent<Combatant>().ReturnEnemy(enemy.gameObject.name);

                combatant.Name = enemy.gameObject.name;
                combatant.Id = count;
                combatant.Player = false;
                combatant.Health = combatant.MaxHealth;
                combatant.Effort = combatant.MaxEffort;
                enemies.Add(combatant);



                // Stops the walking animation and turns off the movement and contact scripts, so
                // the enemy neither wanders nor triggers another encounter.
                enemy.gameObject.GetComponent<Animator>().SetBool("isWalk", false);
                enemy.gameObject.GetComponent<Animator>().SetBool("Combat", true);
                enemy.gameObject.GetComponent<PlayerMobility>().enabled = false;
                if (enemy.gameObject.GetComponent<HitPlayer>() != null)
                {
                    enemy.gameObject.GetComponent<HitPlayer>().enabled = false;
                }



                // SetParent with false keeps local values, so the scale set here and the zero
                // local position below center the sprite in CombatantContainer at its normal size.
                enemy.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                foreach (var child in EnemyPosition[count].transform.GetChild(0).GetComponentsInChildren<Transform>())

                {

                    if (child.name == "CombatantContainer")

                    {

                        enemy.SetParent(child, false);

                    }

                    if (child.name == "ExposureBar")

                    {

                        child.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                    }

                }

                enemy.localPosition = new Vector3(0, 0, 0);



                EnemyPosition[count].transform.GetChild(0).GetComponent<Animator>().SetBool("IsEnemy", true);

                EnemyPosition[count].transform.GetChild(0).GetComponent<Animator>().SetBool("flipped", false);



                // With toFlip the slot itself moves to the mirrored x. Otherwise the container's x
                // scale is negated so the enemy faces the other way, and the animator's "flipped"
                // flag is set.
                if (toFlip)

                {

                    EnemyPosition[count].transform.localPosition = new Vector3(-EnemyPosition[count].transform.localPosition.x, EnemyPosition[count].transform.localPosition.y, EnemyPosition[count].transform.localPosition.z);

                }

                else

                {

                    foreach (var child in (EnemyPosition[count].gameObject.GetComponentsInChildren<Transform>()))

                    {

                        if (child.name == "CombatantContainer")

                        {

                            Debug.Log("Found the container");

                            child.transform.localScale = new Vector3(-child.transform.localScale.x, child.transform.localScale.y, child.transform.localScale.z);

                            break;

                        }

                    }

                    EnemyPosition[count].transform.GetChild(0).GetComponent<Animator>().SetBool("flipped", true);

                }



                enemyObjects.Add(EnemyPosition[count].transform.GetChild(0).gameObject);
                TargetObjects.Add(EnemyPosition[count].transform.GetChild(0).gameObject);
                count++;
            }
        }

        // Empty slots are removed: one enemy destroys slots 1 and 2 (count goes 1, then 2), two
        // enemies destroy slot 2, and three destroy none. The destroyed entries stay in the
        // EnemyPosition array.
        if (count == 1)

        {

            Destroy(EnemyPosition[count]);

            count++;

        }

        if (count == 2)

        {
            Destroy(EnemyPosition[count]);

        }
    }
    /// <summary>
    /// Starts a battle. CurrentCombatArea and the three position fields must already be set. The
    /// exploration track is captured before the battle music spawns. Music depends on battle type
    /// and time of day: "Boss" gets none, and any time other than "Day" or "Night" also gets none.
    /// </summary>
    public static void SetUp()
    {
        GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("ZoomOut", false);
        GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("ZoomIn", false);
        GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("CombatCamera", true);

        if (!CanRun)
        {
            GameObject.Find("Run").GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
        LevelMusic = GameObject.Find("MusicPlayer").GetComponent<MusicSingleton>().original;

        if ((CurrentCombatArea.GetComponent<CombatStarter>().BattleType) == "MiniBoss")
        {
            GameObject BGMPlayer = (GameObject)Instantiate(Resources.Load("Tools/MinibossMusic"));
        }
        else if ((CurrentCombatArea.GetComponent<CombatStarter>().BattleType != "Boss"))
        {
            if (CurrentGameState.TimeOfDay == "Day")
            {
                GameObject BGMPlayer = (GameObject)Instantiate(Resources.Load("Tools/BattleMusic"));
            }
            else if (CurrentGameState.TimeOfDay == "Night")
            {
                GameObject BGMPlayer = (GameObject)Instantiate(Resources.Load("Tools/BattleMusic Night"));
            }
        }


        // GameObject.Find only finds active objects, so the player, both battle characters and the
        // menu buttons must be active at this point.
        player = GameObject.Find("Player");
        running = false;
        CurrentGameState.mode = "combat";

        PlayerObject = GameObject.Find("CombatPlayer");
        SidekickObject = GameObject.Find("CombatSidekick");

        // The battle characters are parented into their slots with local values kept, then
        // centered at local zero.
        PlayerObject.transform.SetParent(PlayerPosition.transform, false);
        PlayerObject.transform.localPosition = new Vector3(0, 0, 0);

        SidekickObject.transform.SetParent(SidekickPosition.transform, false);
        SidekickObject.transform.localPosition = new Vector3(0, 0, 0);

        PlayerObject.GetComponent<Animator>().SetBool("IsEnemy", false);
        SidekickObject.GetComponent<Animator>().SetBool("IsEnemy", false);
        PlayerObject.GetComponent<Animator>().SetBool("flipped", false);
        SidekickObject.GetComponent<Animator>().SetBool("flipped", false);


        // Mirrors both party slots to the other side and turns the sprites to match, the
        // counterpart of the enemy flip in EnemySetUp.
        if (toFlip)
        {
            PlayerObject.GetComponentInChildren<PlayerSpritePicker>().iDirection = 1;
            PlayerObject.GetComponentInChildren<PlayerSpritePicker>().flipper(1);
            SidekickObject.GetComponentInChildren<PlayerSpritePicker>().iDirection = 1;
            SidekickObject.GetComponentInChildren<PlayerSpritePicker>().flipper(0);
            PlayerPosition.transform.localPosition = new Vector3(-PlayerPosition.transform.localPosition.x, PlayerPosition.transform.localPosition.y, PlayerPosition.transform.localPosition.z);
            SidekickPosition.transform.localPosition = new Vector3(-SidekickPosition.transform.localPosition.x, SidekickPosition.transform.localPosition.y, SidekickPosition.transform.localPosition.z);
            PlayerObject.GetComponent<Animator>().SetBool("flipped", true);
            SidekickObject.GetComponent<Animator>().SetBool("flipped", true);
        }

        playerObjects.Add(PlayerObject);
        playerObjects.Add(SidekickObject);

        // CreatePlayer loads each character by name. AttachEquipment has to follow it, since it
        // reads the equipped items and uses PlayerObject and SidekickObject to find the headwear
        // sprite.
        PlayerObject.GetComponent<Combatant>().CreatePlayer("Nugget");
        PlayerCombatant = PlayerObject.GetComponent<Combatant>();
        AttachEquipment(PlayerCombatant);
        SidekickObject.GetComponent<Combatant>().CreatePlayer("Sausage");
        SidekickCombatant = SidekickObject.GetComponent<Combatant>();
        AttachEquipment(SidekickCombatant);

        Buttons.Add(GameObject.Find("Scratch"));
        Buttons.Add(GameObject.Find("Bite"));
        Buttons.Add(GameObject.Find("Pounce"));
        Buttons.Add(GameObject.Find("Mewgic"));

        Buttons.Add(GameObject.Find("Dodge"));
        Buttons.Add(GameObject.Find("Guard"));
        Buttons.Add(GameObject.Find("Parry"));

        SetActiveOnWin = CurrentCombatArea.GetComponent<CombatStarter>().SetActiveOnWin;

        // The continue button calls EndBattle, which finishes counting on the first click and
        // tears down the battle on a later one.
        GameObject.Find("ContinueButton").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(EndBattle);




        // Enemies are set up before the party is added, so TargetObjects lists enemies first and
        // the two party objects last.
        EnemySetUp(CurrentCombatArea.GetComponent<CombatStarter>().EnemyField.GetComponentsInChildren<Transform>().ToList());
        party.Add(PlayerCombatant);
        party.Add(SidekickCombatant);



        TargetObjects.Add(PlayerObject);
        TargetObjects.Add(SidekickObject);
        // Every "Target" button in the combat area runs BattleMenu.Execute on click, and each
        // starts out unclickable until a target is marked.
        foreach (var button in CurrentCombatArea.GetComponentsInChildren<UnityEngine.UI.Button>())

        {
            if (button.gameObject.name == "Target")

            {
                button.onClick.AddListener(() => { GameObject.Find("Battle Menu").GetComponent<BattleMenu>().Execute(); });
                button.interactable = false;
            }
        }
        UnMarkTargets();
        healthRefresh();
        GameObject.Find("Battle Menu").GetComponent<BattleMenu>().HelpButton.SetActive(true);

    }
    /// <summary>
    /// Builds turn order by descending current Speed. OrderByDescending is stable, so ties keep
    /// party-before-enemy order; for example, party Speeds 5 and 3 with an enemy at 5 give party 5,
    /// enemy 5, party 3. The order is fixed here and does not change when Speed changes mid-battle.
    /// </summary>
    public static void Run()
    {
        Debug.Log("running combat");
        GameObject.Find("CombatOutputCanvas").GetComponent<Animator>().SetTrigger("out");

        initiativeOrder = party.Concat(enemies).OrderByDescending(c => c.StatsCurrent[c.getStat(Combatant._stat.Speed)]).ToList();
        // A new enumerator starts before the first element, so the first MoveNext in nextCombatant
        // returns the fastest combatant.
        initiativeTracker = initiativeOrder.GetEnumerator();

        TurnCycle.GetComponent<Animator>().SetTrigger("Next");

        Debug.Log("turncycle active");

    }
    public static IEnumerator<Combatant> initiativeTracker;
    /// <summary>
    /// "AbilityCheck" re-enables every button, then lets each status of the current combatant
    /// disable what it forbids. A status with MustTarget instead fixes the target, picks Scratch,
    /// Bite or Pounce at random (Range 0 to 3 yields 0, 1 or 2) and jumps to the defense check.
    /// "DefenseCheck" re-enables every button, then disables forbidden defenses.
    /// </summary>
    public static void StatusCheck(string type)
    {
        if (type == "AbilityCheck")
        {
            foreach (var button in Buttons)
            {
                button.GetComponent<Button>().interactable = true;
            }

            // The counters add up per status, not per distinct button. One status forbidding all
            // five actions reaches 5 and skips straight to the defense check, and two statuses
            // that each forbid Scratch add 2.
            int buttons = 0, abilityTotal = 0;
            foreach (var status in initiativeTracker.Current.StatusEffects)
            {

                if (status.MustTarget != null)
                {
                    pendingTarget = status.MustTarget;
                    int rand = Random.Range(0, 3);

                    if (rand == 0) { pendingAttack = new Scratch(initiativeTracker.Current); }
                    else if (rand == 1) { pendingAttack = new Bite(initiativeTracker.Current); }
                    else if (rand == 2) { pendingAttack = new Pounce(initiativeTracker.Current); }

                    StatusCheck("DefenseCheck");
                    break;
                }

                if (!status.CanScratch)
                {
                    DisableButton("Scratch");
                    abilityTotal++;
                    buttons++;
                }
                if (!status.CanBite)
                {
                    DisableButton("Bite");
                    abilityTotal++;
                    buttons++;
                }
                if (!status.CanPounce)
                {
                    DisableButton("Pounce");
                    abilityTotal++;
                    buttons++;
                }
                if (!status.CanMewgic)
                {
                    DisableButton("Mewgic");
                    buttons++;
                }
                if (!status.CanItem)
                {
                    DisableButton("Item");
                    buttons++;
                }
            }
            if (abilityTotal == 3)
            {
                DisableButton("Attack");
            }
            if (buttons == 5)
            {
                StatusCheck("DefenseCheck");
            }
        }
        else if (type == "DefenseCheck")
        {
            foreach (var button in Buttons)
            {
                button.GetComponent<Button>().interactable = true;
            }

            foreach (var status in initiativeTracker.Current.StatusEffects)
            {

                if (!status.CanDodge)
                {
                    DisableButton("Dodge");
                }
                if (!status.CanGuard)
                {
                    DisableButton("Guard");
                }
                if (!status.CanParry)
                {
                    DisableButton("Parry");
                }
            }
        }
    }

    /// <summary>
    /// Disables the first button in Buttons with this name; names not in the list change nothing.
    /// </summary>
    public static void DisableButton(string name)
    {
        foreach (var button in Buttons)
        {
            if (button.name == name)
            {
                button.GetComponent<Button>().interactable = false;
                break;
            }
        }
    }
    /// <summary>
    /// Advances the turn. Pending choices are cleared first. At the end of a round the enumerator
    /// is reset and "Next" is triggered, so no one acts in that call. A combatant with a Down
    /// status is passed over by triggering "Next" again.
    /// </summary>
    public static void nextCombatant()
    {
        Debug.Log("In Next combatant");
        if (checkBattleState() != CombatManager.BattleState.Ongoing)
        {
            battleCleanUp();
        }
        else
        {
            pendingAttack = null;
            pendingTarget = null;
            if (!initiativeTracker.MoveNext())
            {
                initiativeTracker.Reset();
                TurnCycle.GetComponent<Animator>().SetTrigger("Next");
            }
            else if (checkBattleState() == CombatManager.BattleState.Ongoing)
            {
                bool skip = false;
                if (initiativeTracker.Current.StatusEffects.SingleOrDefault(r => r is Down) != null)
                {
                    skip = true;
                }
                if (!skip)
                {
                    // For a combatant who can act, the turn is announced, the battle menu gets the
                    // current combatant and both sides, and the camera zooms in and follows that
                    // combatant.
                    UpdateOutputs(initiativeTracker.Current.Name + "'s turn!");
                    GameObject.Find("Battle Menu").GetComponent<BattleMenu>().ReceiveInfo(initiativeTracker.Current, playerObjects, enemyObjects);
                    GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("ZoomIn", true);
                    GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("ZoomOut", false);
                    GameObject.Find("MainCameraPlayerFollow").GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target = initiativeTracker.Current.gameObject.transform;


                    TurnCycle.GetComponent<TurnCycle>().FirstTimeInCycle = true;
                    TurnCycle.GetComponent<Animator>().SetBool("Status", true);
                }
                else
                {
                    TurnCycle.GetComponent<Animator>().SetTrigger("Next");
                }
            }
        }
    }
    /// <summary>
    /// Player-side turns raise the attack menu. Enemy turns zoom out, raise the defense menu, and
    /// let selectAttack choose targets and an attack, which is used at once.
    /// </summary>
    public static void ShowMenu()
    {

        if (initiativeTracker.Current.Player)
        {
            GameObject.Find("Battle Menu").GetComponent<Animator>().SetTrigger("PlayerTurnUp");
        }
        else
        {
            GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("ZoomOut", true);
            GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("ZoomIn", false);

            GameObject.Find("Battle Menu").GetComponent<Animator>().SetTrigger("DefenseUp");
            enemyAttack = new selectAttack(party, enemies, initiativeTracker.Current);



            initiativeTracker.Current.UseAttack(enemyAttack.AllTargets, enemyAttack.Attack);

            // An enemy whose chosen stance differs from its current one switches after attacking,
            // and HoldNext and StanceChanging are raised.
            if (initiativeTracker.Current.faction == Combatant._faction.Enemy)
            {
                if (initiativeTracker.Current.ChangingStance != initiativeTracker.Current.CurrentStance)
                {
                    initiativeTracker.Current.CurrentStance = initiativeTracker.Current.ChangingStance;
                    HoldNext = true;
                    StanceChanging = true;
                }
            }
        }
    }

    /// <summary>
    /// Adds up experience and shinies from every enemy. Each reward item drops when a roll from 0
    /// to 99 falls below its value, so the value works as a percent chance: 25 drops on 25 of 100
    /// rolls, 100 always drops and 0 never does. The victory argument is always false here.
    /// </summary>
    public static void getReward()
    {
        int exp = 0;
        int gold = 0;
        List<string> items = new List<string>();

        bool victory = false;

        foreach (Combatant enemy in enemies)
        {
            exp += enemy.Experience;
            gold += enemy.shinies;
            foreach (KeyValuePair<string, int> item in enemy.Rewards)
            {
                int rand = UnityEngine.Random.Range(0, 100);

                if (rand < item.Value)
                {
                    items.Add(item.Key);
                }
            }
        }
        battleReward = new BattleReward(victory, exp, gold, items);
    }

    /// <summary>
    /// "Alive" means Health above 0. An empty enemy list also counts as Victory, since Any returns
    /// false on it.
    /// </summary>
    private static BattleState checkBattleState()
    {

        if (!enemies.Any(c => c.Health > 0))
        {
            return BattleState.Victory;
        }

        if (!party.Any(c => c.Health > 0))
        {
            return BattleState.Defeat;
        }
        if (running)
        {
            return BattleState.Running;
        }

        return BattleState.Ongoing;

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Updates one combatant's HealthCanvas by looking up elements by name: Name, HP and EP as
    /// "current / max", an optional status reset, and a stance trigger of BAL, CAU or REK.
    /// </summary>
    public static void RefreshSingle(Combatant combatant, bool StatusReset)
    {
        foreach (Transform child in combatant.gameObject.transform)
        {
            if (child.gameObject.name == "HealthCanvas")
            {

                foreach (Transform panel in child)
                {
                    foreach (Transform element in panel)
                    {
                        if (element.name == "Name")
                        {
                            element.GetComponent<Text>().text = combatant.Name;
                        }
                        if (element.name == "HP")
                        {
                            element.GetComponent<Text>().text = combatant.Health + " / " + combatant.MaxHealth;
                        }
                        if (element.name == "EP")
                        {
                            element.GetComponent<Text>().text = combatant.Effort + " / " + combatant.MaxEffort;
                        }
                        if (element.name == "Status")
                        {
                            if (StatusReset)
                            {
                                element.GetComponent<StatusDisplay>().ResetStatuses();
                            }
                        }
                        if (element.name == "Stance")
                        {
                            string st = string.Empty;
                            if (combatant.CurrentStance == CombatantFull.stance.Balanced) { st = "BAL"; }
                            else if (combatant.CurrentStance == CombatantFull.stance.Cautious) { st = "CAU"; }
                            else if (combatant.CurrentStance == CombatantFull.stance.Reckless) { st = "REK"; }

                            element.GetComponent<Animator>().SetTrigger(st);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Same refresh as RefreshSingle for each combatant in the list, except that status displays
    /// are always reset.
    /// </summary>
    public static void RefreshParty(List<Combatant> currentParty)
    {
        foreach (var combatant in currentParty)
        {
            foreach (Transform child in combatant.gameObject.transform)
            {
                if (child.gameObject.name == "HealthCanvas")
                {
                    foreach (Transform panel in child)
                    {
                        foreach (Transform element in panel)
                        {

                            if (element.name == "Name")
                            {
                                element.GetComponent<Text>().text = combatant.Name;
                            }
                            if (element.name == "HP")
                            {
                                element.GetComponent<Text>().text = combatant.Health + " / " + combatant.MaxHealth;
                            }
                            if (element.name == "EP")
                            {
                                element.GetComponent<Text>().text = combatant.Effort + " / " + combatant.MaxEffort;
                            }
                            if (element.name == "Status")
                            {
                                element.GetComponent<StatusDisplay>().ResetStatuses();
                            }

                            if (element.name == "Stance")
                            {
                                string st = string.Empty;
                                if (combatant.CurrentStance == CombatantFull.stance.Balanced) { st = "BAL"; }
                                else if (combatant.CurrentStance == CombatantFull.stance.Cautious) { st = "CAU"; }
                                else if (combatant.CurrentStance == CombatantFull.stance.Reckless) { st = "REK"; }

                                element.GetComponent<Animator>().SetTrigger(st);

                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Refreshes both sides; SetUp calls it once every combatant is in place.
    /// </summary>
    public static void healthRefresh()
    {
        RefreshParty(party);
        RefreshParty(enemies);
    }

    /// <summary>
    /// For every target object, turns off its arrow and makes its Target button unclickable,
    /// clearing any marking before a new choice.
    /// </summary>
    public static void UnMarkTargets()
    {
        foreach (var target in TargetObjects)
        {
            foreach (Transform child in target.transform)
            {
                if (child.name == "TargetCanvas")
                {
                    foreach (Transform element in child.transform)
                    {
                        if (element.name == "ArrowUp")
                        {
                            element.GetComponent<ArrowTurnOn>().TurnOn(false);
                        }
                        else if (element.name == "Target")
                        {
                            element.GetComponent<Button>().interactable = false;
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Runs the player's chosen action. The clicked target is found through the EventSystem's
    /// selected object and its parent Combatant. All-enemy and all-ally abilities target every
    /// matching faction member in TargetObjects, and single-target and self abilities use the
    /// clicked combatant.
    /// </summary>
    public static void Execute()
    {
        GameObject.Find("Battle Menu").GetComponent<BattleMenu>().Cancel.GetComponent<Animator>().SetTrigger("out");
        GameObject.Find("Battle Menu").GetComponent<BattleMenu>().AbilityInfo.transform.parent.GetComponent<Animator>().SetTrigger("in");
        List<Combatant> allTargets = new List<Combatant>();
        ability att = GameObject.Find("Battle Menu").GetComponent<BattleMenu>().PendingAttack;
        Item.item it = GameObject.Find("Battle Menu").GetComponent<BattleMenu>().PendingItem;
        Combatant targetObject = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponentInParent<Combatant>();

        UnMarkTargets();
        if (att.targets == Ability.targets.AllEnemy)
        {
            foreach (var combatant in TargetObjects)
            {
                if (combatant.GetComponent<Combatant>().faction == Combatant._faction.Enemy)
                {
                    allTargets.Add(combatant.GetComponent<Combatant>());
                }

            }
        }
        else if (att.targets == Ability.targets.AllAlly)
        {
            foreach (var combatant in TargetObjects)
            {
                if (combatant.GetComponent<Combatant>().faction == Combatant._faction.Friendly)
                {
                    allTargets.Add(combatant.GetComponent<Combatant>());
                }

            }
        }
        else if (att.targets == Ability.targets.OneAlly || att.targets == Ability.targets.OneEnemy || att.targets == Ability.targets.Self)
        {
            allTargets.Add(targetObject);
        }


        GameObject.Find("MainCameraPlayerFollow").GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target = CurrentCombatArea.transform;

        // For item abilities, the inventory item is looked up by the ability's item name, and
        // ProduceAbility turns the generic item ability into a concrete one for this combatant.
        if (att is Ability.item)
        {
            foreach (var i in CurrentGameState.inventory)
            {
                if (i.Key.Name == att.item)
                {
                    it = i.Key;
                    break;
                }
            }

        }


        // The action, the clicked target and any item are recorded on the acting combatant;
        // LastItemUsed is cleared for non-item actions.
        initiativeTracker.Current.LastAttack = att;
        initiativeTracker.Current.LastTarget = targetObject;
        if (att is Ability.item)
        {
            initiativeTracker.Current.LastItemUsed = it;
            att = ability.ProduceAbility(att, initiativeTracker.Current, it);
        }
        else
        {
            initiativeTracker.Current.LastItemUsed = null;
        }



        initiativeTracker.Current.UseAttack(allTargets, att);

    }

    /// <summary>
    /// Applies equipped item effects. Headwear also gets its sprite: "-0" when the character's x
    /// scale is 1, "-1" when it is -1, and no change for other scales. Collars add the effects of
    /// each of their non-null charms as well.
    /// </summary>
    public static void AttachEquipment(Combatant Combatant)
    {
        if (Combatant.EquippedHeadwear != null)
        {
            AddItemEffects(Combatant, Combatant.EquippedHeadwear);
            GameObject catObject = null;
            // Only the two party names map to a battle object; for any other name, catObject stays
            // null.
            if (Combatant.Name == "Nugget") { catObject = PlayerObject; }
            else if (Combatant.Name == "Sausage") { catObject = SidekickObject; }

            GameObject headwear = null;
            foreach (Transform child in catObject.GetComponentsInChildren<Transform>())
            {
                if (child.name == "Headwear") { headwear = child.gameObject; break; }
            }
            if (catObject.transform.localScale.x == 1)
            {
                headwear.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Headwear/" + Combatant.EquippedHeadwear.Name + "-0");
            }
            else if (catObject.transform.localScale.x == -1)
            {
                headwear.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Headwear/" + Combatant.EquippedHeadwear.Name + "-1");
            }

        }
        if (Combatant.EquippedBody != null)
        {
            Debug.Log(Combatant.EquippedBody);
            AddItemEffects(Combatant, Combatant.EquippedBody);
        }
        if (Combatant.EquippedCollar != null)
        {
            AddItemEffects(Combatant, Combatant.EquippedCollar);
            var col = Combatant.EquippedCollar as Item.item.Collar;
            foreach (var charm in col.charm)
            {
                if (charm != null)
                {
                    AddItemEffects(Combatant, charm);
                }
            }
        }
    }

    /// <summary>
    /// Sets FinalRound to -1 on each of the equipment's statuses. ItemBuff statuses are kept off
    /// the combatant's list, while every immunity is added.
    /// </summary>
    public static void AddItemEffects(Combatant c, Item.item.Equipment Equipment)
    {
        foreach (statusEffect stat in Equipment.StatusEffects)
        {
            stat.FinalRound = -1;

            if (!(stat is ItemBuff))
            {
                c.StatusEffects.Add(stat);
            }
        }

        foreach (statusEffect immunity in Equipment.Immunities)
        {

            c.Immunities.Add(immunity);

        }
    }
}
