// Combat: the combat area of "Fort Pawprint" (CombatStarter, its enemy and the fighters' places), the battle's
// objects brought when a battle starts ("Tools/CombatBits": CombatManager, TurnCycle, the banner, the two cats,
// "Battle Menu", the output, rewards and fader canvases) and the prefabs the battle loads.
using FMODUnity;
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
    /// <summary>
    /// This is one of several builders registered for "Fort Pawprint"; it places the dog's combat
    /// area at (6, 2).
    /// </summary>
    [Scene("Fort Pawprint")]
    static void FortPawprintCombatArea()
    {
        GameObject area = Obj("DogCombatArea").At(6, 2);
        // Here the encounter name and the enemy name are both "Noisy Dog". The ambush in Pickups
        // passes "Strays" and "Lost Dog", so the two strings need not match.
        CombatPlaces(area.With<CombatStarter>(s => s.EncounterName = "Noisy Dog"), "Noisy Dog");
    }

    // a combat area's enemy (named as CombatantFull.ProduceCombatant knows it) and the places of the fighters
    static void CombatPlaces(CombatStarter starter, string enemy)
    {
        // Every place below is made a child of the starter's own object.
        GameObject area = starter.gameObject;
        // EnemyField is assigned to the starter before the foe is created under it.
        starter.EnemyField = Obj("EnemyField", area);
        GameObject foe = Obj(enemy, starter.EnemyField).At(1, 0);
        foe.With<Animator>();
        foe.With<PlayerMobility>();
        foe.With<HitPlayer>();
        foe.With<CircleCollider2D>();
        // The player's place at (-2, 0) and the sidekick's at (-3, -1) sit left of the enemy
        // places, which are at x = 2.
        starter.PlayerPosition = Obj("PlayerPosition", area).At(-2, 0);
        starter.SidekickPosition = Obj("SidekickPosition", area).At(-3, -1);
        // The loop writes EnemyPosition[0] to EnemyPosition[2], so the starter's array must
        // already hold at least three entries.
        for (int i = 0; i < 3; i++)
        {
            // The term 1 - i stacks the slots downward: i = 0 gives (2, 1), 1 gives (2, 0) and 2
            // gives (2, -1). Names count from 1, so EnemyPosition1 is the top slot.
            starter.EnemyPosition[i] = Obj("EnemyPosition" + (i + 1), area).At(2, 1 - i);
            // Each enemy slot is a full fighter named Enemy1 to Enemy3, placed under its position,
            // with a CombatantContainer and an ExposureBar added to it.
            GameObject slot = BattleFighter("Enemy" + (i + 1), starter.EnemyPosition[i]);
            Obj("CombatantContainer", slot);
            // The bar's Fill starts with an x scale of 0, so the exposure bar begins empty.
            Obj("Fill", Obj("ExposureBar", slot)).With<BarSizeManager>().transform.localScale = new Vector3(0, 1, 1);
        }
    }

    // a fighter's place: the Combatant with its health canvas (name, HP, EP, statuses, stance) and target canvas
    static GameObject BattleFighter(string name, GameObject parent)
    {
        // Both the three enemy slots and CombatPlayer and CombatSidekick in CombatBits are built
        // here, so a change to this method reaches all five fighters.
        GameObject fighter = Obj(name, parent);
        fighter.With<Combatant>();
        fighter.With<Animator>();
        fighter.With<StudioEventEmitter>();
        // The health canvas is nested as HealthCanvas > Panel, and that panel holds the Name, HP
        // and EP texts and the Status and Stance objects.
        GameObject panel = Obj("Panel", Obj("HealthCanvas", fighter));
        UIText("Name", panel);
        UIText("HP", panel);
        UIText("EP", panel);
        // The StatusDisplay's Panel field points to a StatusPanel child, created inside the init
        // on the display's own object.
        Obj("Status", panel).With<StatusDisplay>(s => s.Panel = Obj("StatusPanel", s.gameObject));
        Obj("Stance", panel).With<Animator>();
        GameObject targetCanvas = Obj("TargetCanvas", fighter);
        // ArrowTurnOn and a SpriteRenderer share the ArrowUp object; the call returns to the
        // GameObject through .gameObject before adding the renderer.
        Obj("ArrowUp", targetCanvas).With<ArrowTurnOn>().gameObject.With<SpriteRenderer>();
        UIButton("Target", targetCanvas);
        return fighter;
    }

    [Prefab("Tools/BattleTransition")]
    static GameObject BattleTransition()
    {
        // The transition prefab is one object carrying SceneTransition and an Animator.
        GameObject transition = Obj("BattleTransition");
        transition.With<SceneTransition>();
        transition.With<Animator>();
        return transition;
    }

    [Prefab("Tools/CombatBits")]
    static GameObject CombatBits()
    {
        // One root holds the manager, the turn cycle, the title, both cat fighters, the menu and
        // the end-of-battle canvases.
        GameObject bits = Obj("CombatBits");
        Obj("CombatManager", bits).With<CombatManager>();
        Obj("TurnCycle", bits).With<TurnCycle>().gameObject.With<Animator>();
        GameObject title = Obj("EncounterTitle", bits);
        // The title's Text field points at the EncounterText child, which is created inside the
        // same lambda.
        title.With<EncounterTitle>(e => e.Text = UIText("EncounterText", title).gameObject);
        // The cat fighters differ from the enemy slots by an added Headwear sprite and by having
        // no exposure bar or container.
        Obj("Headwear", BattleFighter("CombatPlayer", bits)).With<SpriteRenderer>();
        Obj("Headwear", BattleFighter("CombatSidekick", bits)).With<SpriteRenderer>();

        GameObject menu = Obj("Battle Menu", bits);
        menu.With<Animator>();
        // The BattleMenu component gets a field for each menu button and panel built below.
        BattleMenu battleMenu = menu.With<BattleMenu>();
        battleMenu.MewgicButton = UIButton("Mewgic", menu);
        battleMenu.ItemButton = UIButton("Item", menu);
        battleMenu.ScratchButton = UIButton("Scratch", menu);
        battleMenu.BiteButton = UIButton("Bite", menu);
        battleMenu.PounceButton = UIButton("Pounce", menu);
        battleMenu.RunButton = UIButton("Run", menu);
        // Only Scratch, Bite, Pounce and Run get AbilityButton here. Mewgic and Item, built before
        // them, and Dodge, Guard and Parry, built after, do not.
        foreach (GameObject button in new[] { battleMenu.ScratchButton, battleMenu.BiteButton, battleMenu.PounceButton, battleMenu.RunButton }) button.With<AbilityButton>();
        battleMenu.DodgeButton = UIButton("Dodge", menu);
        battleMenu.GuardButton = UIButton("Guard", menu);
        battleMenu.ParryButton = UIButton("Parry", menu);
        // Cancel is the only menu button given a method to call: BattleMenu.CancelTarget.
        battleMenu.Cancel = UIButton("Cancel", menu, battleMenu, "CancelTarget");
        battleMenu.Cancel.With<Animator>();
        battleMenu.HelpButton = UIButton("HelpButton", menu);
        battleMenu.HelpContainer = Obj("HelpContainer", menu);
        battleMenu.HelpContainer.With<Animator>();
        GameObject infoHolder = Obj("AbilityInfoHolder", menu);
        infoHolder.With<Animator>();
        battleMenu.AbilityInfo = Obj("AbilityInfo", infoHolder);
        // Title, Description, Targets, Power and Effort are texts made on the panel itself. Uses
        // and Applies are plain objects, not texts.
        battleMenu.AbilityInfo.With<AbilityInfoPanel>(p =>
        {
            p.Title = UIText("Title", p.gameObject).gameObject;
            p.Description = UIText("Description", p.gameObject).gameObject;
            p.Targets = UIText("Targets", p.gameObject).gameObject;
            p.Power = UIText("Power", p.gameObject).gameObject;
            p.Effort = UIText("Effort", p.gameObject).gameObject;
            p.Uses = Obj("Uses", p.gameObject);
            p.Applies = Obj("Applies", p.gameObject);
        });
        battleMenu.ItemMewgic = Obj("ItemMewgic", menu);
        battleMenu.ItemMewgic.With<Animator>();
        // ItemOrMewgic gets the menu object. The Mewgic and Item menus are both built under
        // ItemMewgic, each with a content object for its rows.
        battleMenu.ItemMewgic.With<ItemOrMewgic>(i => i.BattleMenu = menu);
        battleMenu.MewgicMenu = Obj("MewgicMenu", battleMenu.ItemMewgic);
        Obj("Content-BattleAbilities", battleMenu.MewgicMenu);
        battleMenu.ItemMenu = Obj("ItemMenu", battleMenu.ItemMewgic);
        Obj("Content-BattleItems", battleMenu.ItemMenu);

        GameObject output = Obj("CombatOutputCanvas", bits);
        output.With<Animator>();
        // Content-Output is the object the combat output canvas holds for its lines.
        Obj("Content-Output", output);
        GameObject rewards = Obj("RewardsCanvas", bits);
        rewards.With<Animator>();
        rewards.With<GeneralFunctions>();
        UIText("ItemRewardText", rewards);
        UIText("ShiniesText", rewards);
        // Both experience counters are set to the same Type, "XP".
        UIText("NuggetExperienceNumber", rewards).gameObject.With<ExperienceCounter>(c => c.Type = "XP");
        UIText("SausageExperienceNumber", rewards).gameObject.With<ExperienceCounter>(c => c.Type = "XP");
        UIButton("ContinueButton", rewards);
        // The defeat fader belongs to the CombatBits root, next to the rewards canvas, and carries
        // CombatEndTransition with its Animator.
        GameObject fader = Obj("DefeatFader", bits);
        fader.With<Animator>();
        fader.With<CombatEndTransition>();
        return bits;
    }

    // the music a battle brings: each replaces the music that plays
    [Prefab("Tools/BattleMusic")] static GameObject BattleMusic() { return BattleMusicPlayer("event:/Music/Battle"); }
    /// <summary>
    /// Each music prefab differs only in its FMOD event string.
    /// </summary>
    [Prefab("Tools/BattleMusic Night")] static GameObject BattleMusicNight() { return BattleMusicPlayer("event:/Music/Night Battle"); }
    [Prefab("Tools/MinibossMusic")] static GameObject MinibossMusic() { return BattleMusicPlayer("event:/Music/Miniboss"); }
    [Prefab("Tools/VictoryMusic")] static GameObject VictoryMusic() { return BattleMusicPlayer("event:/Music/Victory"); }
    [Prefab("Tools/VictoryMusicMiniBoss")] static GameObject VictoryMusicMiniBoss() { return BattleMusicPlayer("event:/Music/Victory Miniboss"); }

    /// <summary>
    /// All five battle music prefabs are built here; each one is an object named "Music" with the
    /// event set on its emitter and a MusicSingleton beside it.
    /// </summary>
    static GameObject BattleMusicPlayer(string music)
    {
        GameObject player = Obj("Music");
        player.With<StudioEventEmitter>(e => e.Event = music);
        player.With<MusicSingleton>();
        return player;
    }

    // every ability's effect (Ability.cs names them), and the one of a hit without its own
    [Prefab("Tools/CombatAnimations/CombatAnimation-Default"), Prefab("Tools/CombatAnimations/CombatAnimation-Pounce"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Bite"), Prefab("Tools/CombatAnimations/CombatAnimation-Scratch"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Healing Lick"), Prefab("Tools/CombatAnimations/CombatAnimation-War Meow"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Tactical Meow"), Prefab("Tools/CombatAnimations/CombatAnimation-Impatient Meow"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Cautious Meow"), Prefab("Tools/CombatAnimations/CombatAnimation-Sultry Meow"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Brave Meow"), Prefab("Tools/CombatAnimations/CombatAnimation-SleepySong"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Gross Lick"), Prefab("Tools/CombatAnimations/CombatAnimation-Poison Nick"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Enslashen"), Prefab("Tools/CombatAnimations/CombatAnimation-Lacerate"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Lacerating Poke"), Prefab("Tools/CombatAnimations/CombatAnimation-Envenomate"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Precision Strike"), Prefab("Tools/CombatAnimations/CombatAnimation-Savage Slash"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Sink Teeth"), Prefab("Tools/CombatAnimations/CombatAnimation-Body Smash"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Group Pound"), Prefab("Tools/CombatAnimations/CombatAnimation-Fang Flash"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Self Care"), Prefab("Tools/CombatAnimations/CombatAnimation-Inspire"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Devastating Mockery"), Prefab("Tools/CombatAnimations/CombatAnimation-Renewing Groom"),
     Prefab("Tools/CombatAnimations/CombatAnimation-CreepyFace"), Prefab("Tools/CombatAnimations/CombatAnimation-Om Nom Nom"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Swat"), Prefab("Tools/CombatAnimations/CombatAnimation-Bat"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Notwithstanding Claws"), Prefab("Tools/CombatAnimations/CombatAnimation-Peck"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Toothy Nip"), Prefab("Tools/CombatAnimations/CombatAnimation-Charge"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Swipe"), Prefab("Tools/CombatAnimations/CombatAnimation-Beak Dive"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Swoop"), Prefab("Tools/CombatAnimations/CombatAnimation-Barking Orders"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Roadkiller"), Prefab("Tools/CombatAnimations/CombatAnimation-Douse Paws"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Glamourous Pose"), Prefab("Tools/CombatAnimations/CombatAnimation-Razor Scarf"),
     Prefab("Tools/CombatAnimations/CombatAnimation-Give Paw"), Prefab("Tools/CombatAnimations/CombatAnimation-Chew Toy"),
     Prefab("Tools/CombatAnimations/CombatAnimation-BALL"), Prefab("Tools/CombatAnimations/CombatAnimation-WALK"),
     Prefab("Tools/CombatAnimations/CombatAnimation-HowlC"), Prefab("Tools/CombatAnimations/CombatAnimation-HowlD")]
    static GameObject CombatAnimations() { return Obj("CombatAnimation").With<CombatAnimation>().gameObject; }

    /// <summary>
    /// Unlike the shared ability animations, this one has an Animator and three icon children,
    /// IconA to IconC, assigned to StatusAnimationController.
    /// </summary>
    [Prefab("Tools/CombatAnimations/CombatAnimation-Status")]
    static GameObject BattleStatusAnimation()
    {
        GameObject status = Obj("CombatAnimation-Status");
        status.With<Animator>();
        status.With<StatusAnimationController>(s => { s.IconA = Obj("IconA", status); s.IconB = Obj("IconB", status); s.IconC = Obj("IconC", status); });
        return status;
    }

    // the popups over a fighter: numbers, words, critical and exposed hits, and effort gained
    [Prefab("UI Prefabs/DamageText"), Prefab("UI Prefabs/DamageText-Dead"), Prefab("UI Prefabs/DamageText-Critical"), Prefab("UI Prefabs/DamageText-Exposed"), Prefab("UI Prefabs/DamageText-Word")]
    static GameObject BattleDamageText()
    {
        // All five DamageText prefab paths load this same object: a UI text with an Animator and
        // DamageText.
        GameObject text = UIText("DamageText", null).gameObject;
        text.With<Animator>();
        text.With<DamageText>();
        return text;
    }

    /// <summary>
    /// Both paths give the same bare UI text named "Text".
    /// </summary>
    [Prefab("Tools/EffortIncreaseText"), Prefab("UI Prefabs/TextOutputInScroll")]
    static GameObject BattleOutputText() { return UIText("Text", null).gameObject; }

    [Prefab("UI Prefabs/Button-AbilityInScrollBattle")]
    static GameObject BattleAbilityInScroll() { return BattleScrollButton("AbilityName", "AbilityCost"); }

    [Prefab("UI Prefabs/Button-ItemInScrollBattle")]
    static GameObject BattleItemInScroll() { return BattleScrollButton("ItemName", "ItemCost"); }

    /// <summary>
    /// Ability rows and item rows share this builder and differ only by the names of their two
    /// texts. For example, items use "ItemName" and "ItemCost".
    /// </summary>
    static GameObject BattleScrollButton(string name, string cost)
    {
        GameObject button = Obj("Button");
        button.With<Button>();
        button.With<AbilityButton>();
        UIText(name, button);
        UIText(cost, button);
        return button;
    }

    /// <summary>
    /// Both level-up paths build the same LevelUp text with LevelUpInfo on it.
    /// </summary>
    [Prefab("Tools/LevelUpNugget"), Prefab("Tools/LevelUpSidekick")]
    static GameObject BattleLevelUp() { return UIText("LevelUp", null).gameObject.With<LevelUpInfo>().gameObject; }
}
