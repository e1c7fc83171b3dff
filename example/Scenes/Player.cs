// The "Player" prefab (the player cat and its rig), "Tools/Dialogue Manager", "Tools/SceneTextCanvas" and the
// player cat's sprite sheet "Sprites/Cats/Nugget".
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
    /// <summary>
    /// The parts come in this order: head, body, tail, legs1 to legs4, ear1, ear2. CatMaker builds
    /// its cat from this list, and its part buttons 0 to 8 follow the same order.
    /// </summary>
    public static readonly string[] CatParts = { "head", "body", "tail", "legs1", "legs2", "legs3", "legs4", "ear1", "ear2" };

    /// <summary>A cat part: its line sprite with its "Background" and "Pattern" pieces as children.</summary>
    public static GameObject CatPart(string part, GameObject parent)
    {
        // The line sprite sits on the part object itself. Its children are named by prefixing the
        // part, such as "tailBackground" and "tailPattern".
        GameObject go = Obj(part, parent);
        go.With<SpriteRenderer>();
        Obj(part + "Background", go).With<SpriteRenderer>();
        Obj(part + "Pattern", go).With<SpriteRenderer>();
        return go;
    }

    // The sprite names CatSpriteCustomizer and PlayerSpritePicker build: line, background and pattern of each
    // part type, for both directions, within the cat maker's limits (types, patterns).
    [Prefab("Sprites/Cats/Nugget")]
    static string[] NuggetSprites()
    {
        // Each pair is {type count, pattern count}. For example, head has 1 type and 6 patterns,
        // and body has 3 types and 5 patterns.
        Dictionary<string, int[]> limits = new Dictionary<string, int[]>
        {
            { "head", new[] { 1, 6 } }, { "body", new[] { 3, 5 } }, { "tail", new[] { 3, 4 } }, { "legs1", new[] { 2, 4 } }, { "legs2", new[] { 2, 4 } },
            { "legs3", new[] { 2, 4 } }, { "legs4", new[] { 2, 4 } }, { "ear1", new[] { 4, 4 } }, { "ear2", new[] { 4, 4 } }
        };
        // Each part, type and direction (0 and 1) yields "catline", "catback" and one name per
        // pattern number, joined as kind-part-type-dir. Head gives 1 × 2 × (2 + 6) = 16 names,
        // such as "catline-head-0-1" and "5-head-0-0". Body gives 3 × 2 × 7 = 42, tail 36, each
        // leg 24 and each ear 48, which makes 286 in total.
        return limits.SelectMany(l => Enumerable.Range(0, l.Value[0]).SelectMany(type => Enumerable.Range(0, 2).SelectMany(dir =>
            new[] { "catline", "catback" }.Concat(Enumerable.Range(0, l.Value[1]).Select(p => p.ToString()))
                .Select(kind => kind + "-" + l.Key + "-" + type + "-" + dir)))).ToArray();
    }

    [Prefab("Player")]
    static GameObject Player()
    {
        GameObject player = Obj("Player");
        // The player's speed of 1 is set against the 5 used for the NormalCat and the stray.
        player.With<PlayerMobility>(m => { m.isPlayer = true; m.IsEnemy = false; m.speed = 1f; });
        player.With<MouseMove2D>();
        player.With<PlayerPosition>();
        player.With<Disruptor>(d => d.IsPlayer = true);
        player.With<TimeOfDayGate>();
        player.With<Rigidbody2D>(r => r.drag = 10f);
        player.With<BoxCollider2D>();

        GameObject container = Obj("catContainer", player);
        // The picker's Name "Nugget" matches this file's sprite sheet path, "Sprites/Cats/Nugget".
        container.With<PlayerSpritePicker>(p => { p.isPlayer = true; p.Name = "Nugget"; });
        container.With<PlayerSFX>();
        GameObject full = Obj("cat-full", container);
        full.With<Animator>();
        full.With<PlayerAnimationBody>(b => b.IsPlayer = true);

        GameObject headContainer = Obj("headContainer", full);
        headContainer.With<Animator>();
        headContainer.With<FaceAnimation>();
        headContainer.With<PlayerAnimationHead>();
        GameObject face = Obj("face", headContainer);
        // The face starts on "expression-default-0", one of the two names that
        // "Sprites/Cats/Expressions" lists.
        face.With<SpriteRenderer>(r => r.sprite = Resources.Load<Sprite>("Sprites/Cats/Expressions/expression-default-0"));
        face.With<Animator>();
        face.With<ExpressionHandler>();
        // The head and both ears sit under headContainer, so they share its Animator. Only the
        // head gets the HeadwearContainer > Headwear child.
        GameObject head = CatPart("head", headContainer);
        Obj("Headwear", Obj("HeadwearContainer", head)).With<SpriteRenderer>().gameObject.With<Headwear>();
        CatPart("ear1", Obj("ear1Container", headContainer));
        CatPart("ear2", Obj("ear2Container", headContainer));

        // The body sits inside bodyContainer with a Bodywear child. Bodywear-Back and
        // Bodywear-Tail sit directly under cat-full.
        GameObject body = CatPart("body", Obj("bodyContainer", full));
        Obj("Bodywear", body).With<SpriteRenderer>().gameObject.With<Bodywear>();
        Obj("Bodywear-Back", full).With<SpriteRenderer>();
        Obj("Bodywear-Tail", full).With<SpriteRenderer>();
        CatPart("tail", full);
        for (int i = 1; i <= 4; i++)
        {
            GameObject leg = CatPart("legs" + i, full);
            // Only legs1 and legs2 get an AudioSource.
            if (i <= 2) leg.With<AudioSource>();
        }
        // PlayerSteps, which is also marked [Prefab("Player")], looks up "catContainer/cat-full"
        // by path, so renaming either object breaks that lookup.
        return player;
    }

    [Prefab("Tools/Dialogue Manager")]
    static GameObject DialogueManager()
    {
        // The dialogue manager prefab is a bare object named "Dialogue Manager".
        return Obj("Dialogue Manager");
    }

    [Prefab("Tools/SceneTextCanvas")]
    static GameObject SceneTextCanvas()
    {
        GameObject canvas = Obj("SceneTextCanvas");
        canvas.With<Canvas>();
        // The canvas carries CameraSetter, as the NotificationCanvas does, and one text child
        // named "SceneText".
        canvas.With<CameraSetter>();
        UIText("SceneText", canvas);
        return canvas;
    }
}
