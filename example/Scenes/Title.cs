// "Title Screen": GeneralManager's buttons, the credits and the title art.
using System.Linq;
using UnityEngine;

public static partial class World
{
    [Scene("Title Screen")]
    static void TitleScreen()
    {
        GameObject manager = Obj("GeneralManager");
        GeneralManager general = manager.With<GeneralManager>();
        UIButton("Button-NewGame", null, general, "StartGame");
        UIButton("Button-Load", null, general, "LoadGame");
        // Both credits buttons call OpenCredits, with true from this one and false from the close
        // button; the credits canvas starts disabled.
        UIButton("Button-Credits", null, general, "OpenCredits", true);
        GameObject credits = Obj("CreditsCanvas");
        credits.With<Canvas>(c => c.enabled = false);
        UIButton("Button-CloseCredits", credits, general, "OpenCredits", false);
        GameObject art = Obj("TitleLevelArt");
        // Creates one child per level name (LevelArt-FortPawprint, LevelArt-WhiskerWoods,
        // LevelArt-WhiskerWoodsCave) and hands them to LevelArt in that order.
        art.With<TitleLevelArt>(t => t.LevelArt = new[] { "FortPawprint", "WhiskerWoods", "WhiskerWoodsCave" }.Select(a => Obj("LevelArt-" + a, art)).ToList());
    }
}
