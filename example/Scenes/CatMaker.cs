// "CustomizeCat", the cat maker: the "Player" cat with CatSpriteCustomizer, the greeting, the EditCanvas with its
// part, type, pattern, colouring and save buttons, the colour buttons, and the Fader whose animation events run
// StartGameTransition.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;

public static partial class World
{
    [Scene("CustomizeCat")]
    static void CustomizeCat()
    {
        GameObject player = Obj("Player");
        foreach (string part in CatParts) CatPart(part, player);
        CatSpriteCustomizer customizer = player.With<CatSpriteCustomizer>();
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.With<Camera>();
        // The camera follows the player's transform, so the player has to be built before this
        // line.
        camera.With<Camera2DFollow>(c => c.target = player.transform);

        GameObject greetings = Obj("GreetingsCanvas");
        greetings.With<Animator>();
        GameObject edit = Obj("EditCanvas");
        edit.With<Animator>();
        edit.With<FMODUnity.StudioEventEmitter>(e => e.Event = "event:/UI/Click");
        UpdateEditCanvas editCanvas = edit.With<UpdateEditCanvas>();
        // The greeting's start button is the only one here wired to UpdateEditCanvas; every other
        // edit button calls into the player's CatSpriteCustomizer.
        UIButton("Button-StartEditing", greetings, editCanvas, "startEditing");
        UIText("EditingTextPart", edit, "NONE");
        UIText("ColourPickerText", edit, "BACKGROUND");
        string[] names = { "Head", "Body", "Tail", "Leg1", "Leg2", "Leg3", "Leg4", "Ear1", "Ear2" };
        // Each part button passes its index in names, which uses the same order as CatParts. For
        // example, "Button-Tail" passes 2 and "Button-Ear2" passes 8.
        for (int i = 0; i < names.Length; i++) UIButton("Button-" + names[i], edit, customizer, "partSelector", i);
        // Done uses partSelector with 99, a value outside the 0 to 8 range that the part buttons
        // pass.
        UIButton("Button-Done", edit, customizer, "partSelector", 99);
        // Next and Previous pass +1 and -1 to the same cycler; the pattern buttons below work the
        // same way.
        UIButton("Button-TypeNext", edit, customizer, "typeCycler", 1);
        UIButton("Button-TypePrevious", edit, customizer, "typeCycler", -1);
        UIButton("Button-PatternNext", edit, customizer, "patternCycler", 1);
        UIButton("Button-PatternPrevious", edit, customizer, "patternCycler", -1);
        UIButton("Button-Colouring", edit, customizer, "coloringSelector");
        UIButton("Button-Save", edit, customizer, "save");
        GameObject colours = Obj("PanelColourButtons", edit);
        (string name, Color color)[] palette =
        {
            ("White", Color.white), ("Black5", new Color(0.1f, 0.1f, 0.1f)), ("Orange", new Color(0.95f, 0.55f, 0.2f)), ("Grey3", new Color(0.5f, 0.5f, 0.5f))
        };
        foreach (var colour in palette)
        {
            // The colour buttons all call colourChanger with no value, unlike the part buttons.
            // They differ only by their name and by the Image colour set on the next line.
            GameObject button = UIButton("Colour-" + colour.name, colours, customizer, "colourChanger");
            button.With<Image>(img => img.color = colour.color);
            button.With<Outline>();
        }

        // Fader is nested as FadeCanvas > FadePanel > Fader. Its Animator and StartGameTransition
        // share that innermost object.
        GameObject fader = Obj("Fader", Obj("FadePanel", Obj("FadeCanvas")));
        fader.With<Animator>();
        fader.With<StartGameTransition>();
    }
}
