// Walking, changing area, nap and day/night, music and the world's small scripts: Fort Pawprint's parts for them
// and its sidekick, "Whisker Woods" (behind Fort Pawprint's east exit, whose own exit leads back), the music players,
// the sleep canvas and the plain NPC cat ("Sprites/cat prefabs/NormalCat") that the scenes and PopSidekick place.
using FMODUnity;
using UnityEngine;

public static partial class World
{
    [Prefab("Tools/MusicPlayer")]
    static GameObject MusicPlayer()
    {
        GameObject music = Obj("MusicPlayer");
        music.With<StudioEventEmitter>();
        music.With<MusicSingleton>();
        return music;
    }

    [Prefab("Tools/Nap")]
    static GameObject NapMusic()
    {
        GameObject music = MusicPlayer();
        music.GetComponent<StudioEventEmitter>().Event = "event:/Music/Nap";
        return music;
    }

    [Prefab("Sprites/Cats/Stray")]
    static string[] StraySprites() { return new[] { "Stray-body-0", "Stray-body-1", "Stray-head-0", "Stray-head-1" }; }

    [Prefab("Sprites/Cats/Expressions")]
    static string[] ExpressionSprites() { return new[] { "expression-default-0", "expression-blink-0" }; }

    // Blank clips, named as PlayerSFX loads them.
    [Prefab("Sound/SFX/Grass/Short Walk")]
    static string[] ShortWalkClips() { return new[] { "Short Walk Grass 1", "Short Walk Grass 2", "Short Walk Grass 3" }; }

    [Prefab("Sound/SFX/Grass/Long Walk")]
    static string[] LongWalkClips() { return new[] { "Long Walk Grass 1", "Long Walk Grass 2" }; }

    // The scene's music: an instance of "Tools/MusicPlayer" with the area's event.
    static void Music(string musicEvent)
    {
        GameObject music = (GameObject)Object.Instantiate(Resources.Load("Tools/MusicPlayer"));
        music.name = "MusicPlayer";
        music.GetComponent<StudioEventEmitter>().Event = musicEvent;
    }

    // The sleep canvas; its clip's events run TakeNap's steps, and GeneralFunctions.DestroyParent ends it.
    [Prefab("UI Prefabs/SleepCanvas")]
    static GameObject SleepCanvas()
    {
        GameObject canvas = Obj("SleepCanvas");
        canvas.With<Canvas>();
        GameObject sleep = Obj("Sleep", canvas);
        sleep.With<Animator>();
        sleep.With<TakeNap>();
        sleep.With<GeneralFunctions>();
        return canvas;
    }

    // A LevelExit with its StartPoint (under child 0) and its inactive transition, whose "Fader" holds SceneTransition.
    static GameObject Exit(string name, float x, float y, string toScene, string toExit, float startX)
    {
        GameObject exit = Obj(name).At(x, y);
        exit.tag = "LevelExit";
        exit.With<BoxCollider2D>(c => c.isTrigger = true);
        exit.With<Animator>();
        Obj("StartPoint", Obj("map", exit)).At(startX, 0);
        GameObject transition = Obj(name + "Transition");
        GameObject fader = Obj("Fader", transition);
        fader.With<Animator>();
        fader.With<SceneTransition>(t => t.LevelEntry = exit);
        transition.SetActive(false);
        exit.With<LevelExit>(e => { e.PairedScene = toScene; e.PairedExit = toExit; e.SceneTransitionObject = transition; e.Fader = fader; e.ShouldFadeMusic = true; e.direction = startX < 0 ? "right" : "left"; });
        return exit;
    }

    // A plain cat that walks by itself: wanders in its tether and heads for the player when it comes within the
    // CircleCollider2D's radius (given by the scene); its rig is what PlayerSpritePicker and the animation scripts seek.
    [Prefab("Sprites/cat prefabs/NormalCat")]
    static GameObject NormalCat()
    {
        GameObject cat = Obj("NormalCat");
        cat.With<PlayerMobility>(m => { m.speed = 5; m.mode = "randomTether"; m.tetherRadius = 2; m.IsEnemy = false; });
        cat.With<Rigidbody2D>(r => r.drag = 10);
        cat.With<BoxCollider2D>();
        cat.With<StandingOrderMoving>();
        cat.With<Disruptor>();
        GameObject container = Obj("catContainer", cat);
        container.With<PlayerSpritePicker>(p => p.Name = "cat4");
        GameObject full = Obj("cat-full", container);
        full.With<Animator>();
        full.With<PlayerAnimationBody>();
        Obj("head", full).With<SpriteRenderer>();
        GameObject head = Obj("headContainer", full);
        head.With<Animator>();
        head.With<PlayerAnimationHead>();
        head.With<FaceAnimation>();
        GameObject face = Obj("face", head);
        face.With<SpriteRenderer>(r => r.sprite = new Sprite { name = "expression-default" });
        face.With<Animator>();
        face.With<ExpressionHandler>();
        Obj("TalkTrigger", cat).With<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 1.5f; }).gameObject.With<NameDisplay>();
        Obj("TalkButton", cat).With<Animator>();
        return cat;
    }

    static GameObject Cat(string name, float x, float y, float chaseRadius = 0)
    {
        GameObject cat = (GameObject)Object.Instantiate(Resources.Load("Sprites/cat prefabs/NormalCat"));
        cat.name = name;
        cat.At(x, y);
        if (chaseRadius > 0) cat.With<CircleCollider2D>(c => { c.isTrigger = true; c.radius = chaseRadius; });
        return cat;
    }

    // The player's steps on the surface under them (the body's step events) and its depth order.
    [Prefab("Player")]
    static void PlayerSteps(GameObject player)
    {
        player.With<StandingOrderMoving>();
        GameObject body = player.transform.Find("catContainer/cat-full").gameObject;
        body.With<StudioEventEmitter>(e => e.Event = "event:/SFX/Footsteps");
        body.With<PlaySoundOnStep>(s => s.ShouldPlay = true);
    }

    [Scene("Fort Pawprint")]
    static void FortPawprintOverworld()
    {
        Obj("Grass").With<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(100, 100); }).gameObject.With<WalkingSurface>(w => w.SurfaceTag = "Grass");
        Obj("Stairs").At(6, -4).With<BoxCollider2D>(c => c.isTrigger = true).gameObject.With<LayerTransition>(l => { l.BottomLayer = "Standing"; l.TopLayer = "Standing1"; });
        GameObject tree = Obj("Tree").At(-2, 2);
        tree.With<BoxCollider2D>(c => c.offset = new Vector2(0, -0.5f));
        tree.With<standingOrder>();
        Obj("Trunk", tree).With<SpriteRenderer>();
        CatPanel("sidekick", null);
        Music("event:/Music/Fort Pawprint");
        Exit("FPtoWW", 20, 0, "Whisker Woods", "WWtoFP", -2);
        Obj("PlayerBed").At(-8, 4);
        GameObject gardener = Cat("Gardener", -6, -6, 3), watch = Cat("NightWatch", 6, 6);
        Obj("DayNightGate").With<TimeOfDayGate>(g => { g.DisableAtNight.Add(gardener); g.DisableAtDay.Add(watch); });
    }

    // Whisker Woods: what its SceneSetter, exit and camera need, its water, wind and grass, and a stray that chases.
    [Scene("Whisker Woods")]
    static void WhiskerWoods()
    {
        Obj("SceneSetter").With<SceneSetter>();
        FollowCamera();
        Music("event:/Music/Whisker Woods");
        Exit("WWtoFP", -20, 0, "Fort Pawprint", "FPtoWW", 2);
        Sprite wave = new Sprite { name = "water-0" };
        Obj("Water").At(8, -6).With<SpriteRenderer>(r => r.sprite = wave).gameObject.With<Animator>().gameObject
            .With<WaveRandomizer>(w => { w.SpriteA = wave; w.SpriteB = new Sprite { name = "water-1" }; w.SpriteFlip = true; });
        Obj("Wind").At(-75, 0).With<Rigidbody2D>().gameObject.With<GustOfWind>(g => { g.ChanceOfGust = 50; g.MinimumTimeBetweenGust = 1; });
        GameObject stray = Obj("Stray").At(6, -4);
        stray.With<PlayerMobility>(m => { m.speed = 5; m.mode = "randomTether"; m.tetherRadius = 3; });
        stray.With<Rigidbody2D>(r => r.drag = 10);
        stray.With<BoxCollider2D>();
        stray.With<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 4; });
        stray.With<SpritePicker>(p => p.Name = "Stray");
        GameObject body = Obj("cat-full", stray);
        body.With<Animator>();
        body.With<PlayerAnimationBody>();
        Obj("body", body).With<SpriteRenderer>();
        Obj("head", body).With<SpriteRenderer>();
        Obj("TallGrass").At(-4, -3).With<BoxCollider2D>(c => c.isTrigger = true).gameObject.With<Animator>().gameObject.With<Disruptable>();
    }
}
